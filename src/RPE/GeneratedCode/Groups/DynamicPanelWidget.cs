/*
 * Wraps a document-model DynamicPanel and builds one state per panel diagram on first use. After
 * that, the cached list is returned.
 */
using System.Collections.Generic;

namespace RPE.GeneratedCode.Groups
{
    public class DynamicPanelWidget : EgS.ogZ
    {
        /// <summary>
        /// Stays null until the first GetStates call. It is then filled once and never rebuilt, so
        /// later changes to PanelDiagrams are not seen.
        /// </summary>
        List<tgI.BgV> states;

        internal DynamicPanelWidget(Quaratia.DocumentModel.Objects.DynamicPanel panel):base(panel)
        {

        }

        public IEnumerable<tgI.BgV> GetStates()
        {
            if (states is null)
            {
                LoadStates();
            }
            return states;
        }

        /// <summary>
        /// Each state is created from one panel diagram and given the project from Tgz().MrU()
        /// before it is added, in PanelDiagrams order.
        /// </summary>
        private void LoadStates()
        {
            var owner = this.f1D<Quaratia.DocumentModel.Objects.DynamicPanel>();
            states = new List<tgI.BgV>();

            var proj = Tgz().MrU();
            foreach (var page in owner.PanelDiagrams)
            {
                var state = new tgI.BgV(page);
                state.mrO(proj);
                states.Add(state);
            }
        }

        public bool GetPanelFlag()
        {
            // Unlike the states, this flag is read from the panel again at every call.
            return this.f1D<Quaratia.DocumentModel.Objects.DynamicPanel>().pI4L();
        }

    }
}
