/*
 * Plain data holder pairing a name, an id and a type string, with no validation or derived state.
 */
namespace Quaratia.Generators.FormattedDocument.Generators.DocxGenerator
{
    public class NamedItem
    {
        private string name;
        private string id;
        private string type;

        /// <summary>
        /// Leaves all three values null until they are set through the properties.
        /// </summary>
        public NamedItem()
        {
        }

        /// <summary>
        /// Assigns through the property setters rather than the backing fields.
        /// </summary>
        public NamedItem(string name, string id, string type)
        {
            this.Name = name;
            this.Id = id;
            this.Type = type;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Id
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

        public string Type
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
    }
}
