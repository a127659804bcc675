using System;
using Quaratia.DocumentModel.Objects;

namespace yYd
{
    /// <summary>
    /// Build C's diagram of one dynamic panel state; it knows the panel it belongs to.
    /// The readable twin is PanelStateDiagram.
    /// </summary>
    public class cYx : pJE.tJh
    {
        private DynamicPanel panel;

        public cYx(gzw.qzn owner, Guid id) : base(owner, id)
        {
        }

        /// <summary>The dynamic panel this state belongs to.</summary>
        public DynamicPanel j0gK()
        {
            return panel;
        }

        public void SetPanel(DynamicPanel value)
        {
            panel = value;
        }
    }
}
