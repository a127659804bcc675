using System.Collections;
using System.Collections.Generic;

namespace LzU
{
    /// <summary>
    /// Build B's stored list value: an ordered list of values (dryh.Vryk), itself a value, so it
    /// can sit in a persist map (ElI.PersistMap) or in another list. Add appends every value it
    /// is given, in order, so a key and its value added together lie side by side.
    /// </summary>
    public class lzJ : dryh.Vryk, IEnumerable<dryh.Vryk>
    {
        private readonly List<dryh.Vryk> items;

        public lzJ()
        {
            Lraj.eraw.uYtZJ6();
            this.items = new List<dryh.Vryk>();
        }

        public lzJ(IEnumerable<dryh.Vryk> items)
        {
            Lraj.eraw.uYtZJ6();
            this.items = new List<dryh.Vryk>(items);
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public dryh.Vryk this[int index]
        {
            get { return this.items[index]; }
            set { this.items[index] = value; }
        }

        /// <summary>Appends the values in the order given.</summary>
        public void Add(params dryh.Vryk[] values)
        {
            this.items.AddRange(values);
        }

        /// <summary>Appends one value.</summary>
        public void PYzA(dryh.Vryk value)
        {
            this.items.Add(value);
        }

        public IEnumerator<dryh.Vryk> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
