/*
 * Holds one named, typed document data entry: its value is one text, and its name lives in a
 * separate PropertyNameData object, so Name reads whatever that object currently holds. The first
 * constructor builds the name object and sets an empty value. The second constructor only passes
 * its id to the base. GetValueLines splits the stored text into lines, and HasSameContent compares
 * name, type and value.
 */
namespace DocumentDataItems
{
    using System;
    using Quaratia.Platform;
    using System.Collections.Generic;
    using System.Linq;

    public class DocumentDataEntry : MryA.pryg
    {
        private Quaratia.Platform.DocumentDataType dataType;
        private DocumentDataNames.PropertyNameData propertyName;
        private string valueText;

        public DocumentDataEntry(SzW.rz2 document, string name, Quaratia.Platform.DocumentDataType type) : base(document)
        {
            // Starts the value as an empty string rather than null, so GetValue and GetValueLines
            // work before any SetValue call.
            SetValue("");
            // The name object gets only its Name here; its PropertyNameId is not assigned by this
            // constructor.
            var data = new DocumentDataNames.PropertyNameData(document);
            data.Name = name;
            this.SetPropertyName(data);
            this.Type = type;
        }

        public DocumentDataEntry(SzW.rz2 document, Guid id) : base(document, id)
        {
        }

        public DocumentDataType Type
        {
            get { return this.dataType; }
            private set { this.dataType = value; }
        }

        public string Name
        {
            get { return this.GetPropertyName().Name; }
        }

        public DocumentDataNames.PropertyNameData GetPropertyName()
        {
            return propertyName;
        }

        private void SetPropertyName(DocumentDataNames.PropertyNameData data)
        {
            this.propertyName = data;
        }

        public IEnumerable<string> GetValueLines()
        {
            // Splitting on '\n' and '\r' separately means a "\r\n" pair yields an empty piece
            // between them; the Where call keeps only pieces for which that predicate returns
            // true.
            return this.GetValue().Split(new[] {'\n', '\r'}).Where(s => hUM.aUs.Y2qf(s));
        }

        public string GetValue()
        {
            return valueText;
        }

        public void SetValue(string value)
        {
            this.valueText = value;
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(299320); }
        }

        public bool HasSameContent(DocumentDataEntry other)
        {
            // Names are compared first, and type and value only when they match; a null other
            // throws NullReferenceException at other.Name.
            if (this.Name == other.Name)
                return this.Type == other.Type && this.GetValue() == other.GetValue();
            return false;

        }

        // Build B's callers know the members below by these names.

        /// <summary>The property name object that holds this entry's name and id.</summary>
        public DocumentDataNames.PropertyNameData Cnsl()
        {
            return this.GetPropertyName();
        }

        /// <summary>The value text.</summary>
        public string KnsS()
        {
            return this.GetValue();
        }

        /// <summary>Same as HasSameContent.</summary>
        public bool WnsE(DocumentDataEntry other)
        {
            return this.HasSameContent(other);
        }
    }
}
