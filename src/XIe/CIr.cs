using System;
using Quaratia.DocumentModel.Objects;

#pragma warning disable 1591

namespace XIe
{
    /// <summary>
    /// Diagram that holds the item template of a Repeater widget; it is a page resource with no
    /// package of its own.
    /// </summary>
    public class CIr : E9l.U9j
    {
        private Repeater repeater;

        private mRL.NRt orderedPanelParent;

        public CIr(SzW.rz2 a) : base(a)
        {
        }

        public CIr(SzW.rz2 a, Guid id) : base(a, id)
        {
        }

        public Repeater Repeater
        {
            get
            {
                return repeater;
            }
            set
            {
                // Before the old repeater is dropped, its diagram is kept as the owning diagram,
                // so cFsC still answers after the repeater is cleared; once a new repeater is set
                // the kept diagram is cleared again.
                if (repeater != value)
                {
                    if (repeater != null)
                    {
                        orderedPanelParent = repeater.GetContainingDesign();
                    }
                    repeater = value;
                    if (repeater != null)
                    {
                        orderedPanelParent = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the diagram kept from the previously assigned repeater, or null while a repeater
        /// is attached or none was ever set.
        /// </summary>
        protected override mRL.NRt cFsC()
        {
            return orderedPanelParent;
        }

        public override FRF.sR1 EFsg()
        {
            return Repeater;
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(18328);
            }
        }

        public override bool MFbl()
        {
            return false;
        }

        /// <summary>
        /// Shows as the repeater's own name.
        /// </summary>
        public override string rFsu()
        {
            return EFsg().Name;
        }
    }
}
