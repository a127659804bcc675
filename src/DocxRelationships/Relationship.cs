/*
 * Holds one relationship's id, target path and relation type, and turns the type into its schema
 * URI by using the enum's integer value as an index into a fixed three-entry table.
 */
namespace DocxRelationships
{
    /// <summary>
    /// Acts sonewhat like a POD class.
    /// Holds the Id and the relation type of a relationship
    /// </summary>
    public class Relationship
    {
        private string id;
        string path;
        Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType relationType;
            
        public string ID { get => id; set => id = value; }
        public string Path { get => path; set => path = value; }
        public Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType RelationType { get => relationType; set => relationType = value; }

        public string getRelationTypeStringRepresentation()
        {
            // The type is cast to int and used directly as the index, so its numeric value must be
            // 0, 1 or 2; any other value throws IndexOutOfRangeException.
            return RelationTypesStrings[(int)RelationType];
        }

        private static readonly string[] RelationTypesStrings = new string[3] {
            "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image",
            "http://schemas.openxmlformats.org/officeDocument/2006/relationships/aFChunk",
            "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink",
          } ;
    }
}
