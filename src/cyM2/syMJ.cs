using System.Collections.Generic;

namespace cyM2
{
    /// <summary>
    /// Build A's package of one state of a dynamic panel: its diagram (a SyMy.ByMI) holds the
    /// state's widgets.
    /// </summary>
    public class syMJ : oyUQ.gyUo
    {
        public syMJ(System.Guid id, System.Guid contextId) : base(id, contextId)
        {
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(17432);
            }
        }

        /// <summary>Set when the state's diagram changes.</summary>
        public bool oyqI { get; set; }

        /// <summary>A state's diagram is a panel state diagram.</summary>
        protected override SIDp.xID2 uL6f()
        {
            return new SyMy.ByMI(this, System.Guid.NewGuid());
        }

        /// <summary>The state's diagram.</summary>
        public SyMy.ByMI nyqg()
        {
            return Diagram as SyMy.ByMI;
        }

        /// <summary>Every widget of the state, those inside containers included.</summary>
        public IEnumerable<eI6b.FI6j> AllItems()
        {
            return Diagram.XICY<eI6b.FI6j>(true, false, true);
        }
    }
}
