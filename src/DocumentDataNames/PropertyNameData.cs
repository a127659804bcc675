namespace DocumentDataNames
{
    using System;

    public partial class PropertyNameData : MryA.pryg
    {
        private string name;
        private Guid propertyNameId;

        public PropertyNameData(SzW.rz2 document, string name, Guid propertyNameId) : base(document)
        {
            Name = name;
            PropertyNameId = propertyNameId;
        }

        /// <summary>
        /// Leaves name null and PropertyNameId as the empty Guid until assigned.
        /// </summary>
        public PropertyNameData(SzW.rz2 document, Guid id) : base(document, id)
        {
        }

        /// <summary>
        /// A new property name of the document; name and PropertyNameId are left to be assigned
        /// (DocumentDataEntry sets only the name).
        /// </summary>
        public PropertyNameData(SzW.rz2 document) : base(document)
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
            get { return fraD.xraI.qESJ(299280); }
        }
    }
}
