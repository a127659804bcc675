/*
 * Holds one package relationship entry: an ID, a target path and a kind. The kind is mapped to the
 * name that RelationCollection appends to the relationship-type URI when it writes the .rels file.
 */
namespace Quaratia.Generators.FormattedDocument.Generators.DocxGenerator
{
    public class Relation
    {
        private static readonly string[] relation_Type = { "image", "hyperlink", "numbering", "aFChunk" };
        private string id;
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

        private string path;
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

        private RelationType type;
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
        /// Casts Type to int and uses it as an index into relation_Type, so RelationType members
        /// must follow the array's order. A value outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        public string GetTypeName()
        {
            return relation_Type[(int)Type];
        }

    }
}
