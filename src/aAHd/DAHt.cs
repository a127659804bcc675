using System;

namespace aAHd
{
    /// <summary>
    /// Build A's stored name of a document property (an annotation field or a raised event). Build
    /// B holds the same class as DocumentDataNames.PropertyNameData.
    /// </summary>
    public class DAHt : wORE.RORG
    {
        private string name;
        private Guid propertyNameId;

        public DAHt(cOam.GOad owner, string name, Guid propertyNameId) : base(owner, Guid.NewGuid())
        {
            Name = name;
            PropertyNameId = propertyNameId;
        }

        /// <summary>Leaves the name null and PropertyNameId empty until assigned.</summary>
        public DAHt(cOam.GOad owner, Guid id) : base(owner, id)
        {
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public Guid PropertyNameId
        {
            get { return this.propertyNameId; }
            set { this.propertyNameId = value; }
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(307362); }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }
    }
}
