/*
 * Wraps a group of edits. After the base class has committed them, it refreshes each given dynamic
 * panel against the diagram's current adaptive view, using the same pjF.Normal arguments for every
 * panel.
 */
using System.Collections.Generic;

namespace Quaratia8
{
    public class DynamicPanelUpdateEdit : ucr.kcy
    {
        private readonly List<Quaratia.DocumentModel.Objects.DynamicPanel> dynamicPanels;

        public DynamicPanelUpdateEdit(IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> dynamicPanels, mRL.NRt editor, sHu.JHH<dln.ulx> callback, params CL3.EditBase[] edits) : base(editor, callback, edits)
        {
            this.dynamicPanels = FHt.jHD.c2ed<Quaratia.DocumentModel.Objects.DynamicPanel>(dynamicPanels);
        }

        #region public methods
        public override void CommitJustEdits()
        {
            // The base edits run first, so each panel's Update call sees the content after the
            // wrapped edits.
            base.CommitJustEdits();
            foreach (Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel in dynamicPanels)
            {
                dynamicPanel.Update(lj5.pjF.Normal(Diagram.pFVH().CurrentAdaptiveView, true, false, false, true));
            }
        }
        #endregion
    }
}
