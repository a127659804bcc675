/*
 * Describes one relationship by an ID, a path and a RelationType, and maps that type to a name
 * through a static table filled once by the type initializer.
 */
namespace DocumentRelations
{
    using System;
    using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;
    using wxDc;
    
    public class DocumentRelationship
    {
        private static readonly string[] typeNames;
        
        private string id;
        
        private string path;
        
        private RelationType type;

        public string ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }
        
        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.path = value;
            }
        }
        
        public RelationType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        
        /// <summary>
        /// Uses the enum's integer value as an index into typeNames, so only values 0 to 3 work;
        /// any other value throws IndexOutOfRangeException.
        /// </summary>
        public string TypeName()
        {
            return typeNames[((int)(this.Type))];
        }
        
        static DocumentRelationship()
        {
            // Entry order must follow the RelationType values.
            typeNames = new string[] {
                    FxDB.bJku(198898), FxDB.bJku(273508), FxDB.bJku(273126), FxDB.bJku(273530)};
        }
    }
}
