using System;

namespace DocxRelationshipData
{
    /// <summary>
    /// Contains a name and an id
    /// This class is useful for the document.xml.rels
    /// relationship manipulation
    /// </summary>
    public class RelationshipInfo
    {
        #region PROPERTIES

        public string Name { get => name; set => name = value; }
        public string Id { get => id; set => id = value; }
        public string Type { get => type; set => type = value; }
        private string name;
        private string id;
        private string type;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Leaves all three fields null until they are set through the properties.
        /// </summary>
        public RelationshipInfo()
        {

        }

        /// <summary>
        /// Values are stored as given, without checks; null is allowed for each field.
        /// </summary>
        public RelationshipInfo(string Name, string Id, string Type) { 
            this.Name = Name;
            this.Id = Id;
            this.Type = Type;

        }

        #endregion



    }
}
