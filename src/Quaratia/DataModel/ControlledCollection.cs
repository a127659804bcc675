using System.Collections.Generic;

namespace Quaratia.DataModel
{
    /// <summary>
    /// A named collection of items; derived collections (DiagramNodeCollection,
    /// SelectableCollection) pass the name up and read the items through Items.
    /// </summary>
    public class ControlledCollection<T>
    {
        private readonly List<T> items = new List<T>();

        public ControlledCollection()
        {
        }

        public ControlledCollection(string name)
        {
            Name = name;
        }

        /// <summary>The name given at construction; null for an unnamed collection.</summary>
        public string Name { get; }

        public IEnumerable<T> Items
        {
            get { return items; }
        }
    }
}
