/*
 * PanelState is a sub-package that builds its own diagram as yYd.cYx and reaches it through
 * StateDiagram. The state name and the owning DynamicPanel are kept on that diagram rather than in
 * fields of this class. StateIndex asks the panel for this state's position on every read, so a
 * panel must be set before it is used.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Utility;

namespace Quaratia.Diagram.Interface
{
    /// <summary>
    /// One state of a dynamic panel; its diagram is always a yYd.cYx (build C's panel state
    /// diagram), which StateDiagram casts to.
    /// </summary>
    public partial class PanelState : yFn.SFf, Azv.Yz2
    {
        public bool IsExpanded;

        public DynamicPanel DynamicPanel
        {
            get { return StateDiagram.j0gK(); }
            set
            {
                // SetPanel runs before value.WCEd() is called, so a null value would already have
                // reached SetPanel when the WCEd call throws.
                StateDiagram.SetPanel(value);
                hmMk(value.WCEd());
            }
        }

        /// <summary>
        /// The cast throws if Diagram is of another type.
        /// </summary>
        public yYd.cYx StateDiagram { get { return (yYd.cYx)Diagram; } }

        public PanelState(Guid id, Guid parentPackageId) : base(id, parentPackageId)
        {
        }

        public override bool IsSubPackage { get { return true; } }

        protected override pJE.tJh CreateDiagram()
        {
            return new yYd.cYx(this);
        }

        public override string TypeName { get { return StringTable.Get(18378); } }

        public override string Name
        {
            get { return StateDiagram.Name; }
            set { StateDiagram.Name = value; }
        }

        /// <summary>
        /// The index is never cached, so it reflects the panel's current order and throws when no
        /// panel is set.
        /// </summary>
        public int StateIndex { get { return DynamicPanel.GetPanelStateIndex(this); } }
    }
}
