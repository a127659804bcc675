using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace qAHq
{
    /// <summary>
    /// Build A's named, typed entry of a field set (RA9f.tA9Q) whose text value may span several
    /// lines; its name lives in a separate aAHd.DAHt. Build B holds the same class as
    /// DocumentDataItems.DocumentDataEntry.
    /// </summary>
    public class TAHM : wORE.RORG
    {
        private DocumentDataType dataType;
        private aAHd.DAHt propertyName;
        private string valueText;

        /// <summary>The name object is created here with only its name set.</summary>
        public TAHM(cOam.GOad owner, string name, DocumentDataType type) : base(owner, Guid.NewGuid())
        {
            SetValue("");
            propertyName = new aAHd.DAHt(owner, Guid.NewGuid());
            propertyName.Name = name;
            Type = type;
        }

        /// <summary>Leaves type, name and value unset; Name throws until a name is assigned.</summary>
        public TAHM(cOam.GOad owner, Guid id) : base(owner, id)
        {
        }

        public DocumentDataType Type
        {
            get { return this.dataType; }
            private set { this.dataType = value; }
        }

        public string Name
        {
            get { return this.propertyName.Name; }
        }

        /// <summary>The key under which three-way merges match this entry: its own id.</summary>
        public Guid TargetId
        {
            get { return this.bORZ(); }
        }

        public aAHd.DAHt GetPropertyName()
        {
            return propertyName;
        }

        /// <summary>The value split at line breaks, empty pieces left out.</summary>
        public IEnumerable<string> GetValueLines()
        {
            return this.RAHB().Split(new[] { '\n', '\r' }).Where(s => EVXj.StringExtensions.IsNotNullOrEmpty(s));
        }

        public string RAHB()
        {
            return valueText;
        }

        public void SetValue(string value)
        {
            this.valueText = value;
        }

        /// <summary>Equal only when name, type and value all match.</summary>
        public bool MAHL(TAHM other)
        {
            if (this.Name == other.Name)
                return this.Type == other.Type && this.RAHB() == other.RAHB();
            return false;
        }

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(307402); }
        }

        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }
    }
}
