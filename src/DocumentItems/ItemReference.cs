/*
 * Holds a reference to an item as three independent strings (name, id and type), each a plain
 * get/set property over its own field with no checks, so any of them may be null or empty.
 */
namespace DocumentItems
{
    using System;
    
    public class ItemReference
    {
        private string name;
        
        private string id;
        
        private string type;

        public ItemReference()
        {
        }
        
        /// <summary>
        /// Assigns through the properties rather than the fields; null arguments are stored as
        /// given.
        /// </summary>
        public ItemReference(string name, string id, string type)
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
