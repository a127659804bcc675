/*
 * Keeps the most recently added distinct items, newest first, up to capacity. Add moves a repeated
 * item to the front instead of duplicating it, and drops the oldest item from the back once the
 * list grows past capacity. Enumeration and ToString walk from front to back.
 */
namespace Collections.Recent {
    public class RecentList<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
        private readonly int capacity;
        private readonly System.Collections.Generic.LinkedList<T> items;

        public RecentList(int capacity, System.Collections.Generic.IEnumerable<T> initialItems = null) {
            Lraj.eraw.uYtZJ6();
            items = new System.Collections.Generic.LinkedList<T>();
            this.capacity = capacity;
            // Initial items are added in sequence, so the last one ends up first: capacity 2 with
            // a, b, c leaves c, b.
            if (initialItems != (System.Collections.Generic.IEnumerable<T>) null) {
                System.Collections.Generic.IEnumerator<T> enumerator = initialItems.GetEnumerator();
                try {
                    while (enumerator.MoveNext()) {
                        T current = enumerator.Current;
                        Add(current);
                    }
                } finally {
                    if (enumerator != null)
                        enumerator.Dispose();
                }
            }
        }

        public bool Add(T value) {
            // Contains and Remove scan the list using default equality.
            var flag = items.Contains(value: value);
            if(flag == true)
            {
                items.Remove(value: value);
            }
            items.AddFirst(value: value);
            if(items.Count > capacity)
            {
                items.RemoveLast();
            }
            // Returns true only when the item was not already present.
            return !flag;
        }

        public void Clear()
        {
            items.Clear();
        }

        public System.Collections.Generic.IEnumerator<T> GetEnumerator() {
            var enumerator = items.GetEnumerator();
            try {
                while (enumerator.MoveNext() == true) {
                    var item = enumerator.Current;
                    yield return item;
                }
            }
            finally {
                enumerator.Dispose();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

        /// <summary>
        /// Each item's text is followed by a separator, and trailing commas and newlines are then
        /// trimmed from the end.
        /// </summary>
        public override string ToString() => FHt.jHD.V2e0<T>(this, item => item.ToString() + fraD.xraI.qESJ(260626)).TrimEnd(new char[2]{ ',', '\n' });
    }
}
