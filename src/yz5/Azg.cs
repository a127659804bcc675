using System.Collections;
using System.Collections.Generic;

namespace yz5
{
    /// <summary>
    /// A list of stored values (build C), the twin of build A's <c>ValueModel.ValueList</c>: the array
    /// node of the value tree that property dictionaries (<see cref="CmB.kmo"/>) hold.
    /// </summary>
    public class Azg : QxsL.kxsj, IEnumerable<QxsL.kxsj>, IEnumerable
    {
        private readonly List<QxsL.kxsj> values;

        public Azg()
        {
            this.values = new List<QxsL.kxsj>();
        }

        public Azg(IEnumerable<QxsL.kxsj> a)
        {
            this.values = new List<QxsL.kxsj>(a);
        }

        public QxsL.kxsj this[int index]
        {
            get
            {
                return this.values[index];
            }
        }

        public int Count
        {
            get
            {
                return this.values.Count;
            }
        }

        public IEnumerator<QxsL.kxsj> GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        /// <summary>
        /// Appends a value at the end (build A: Append).
        /// </summary>
        public void kmt0(QxsL.kxsj value)
        {
            this.values.Add(value);
        }

        public void Add(QxsL.kxsj item)
        {
            this.values.Add(item);
        }
    }
}
