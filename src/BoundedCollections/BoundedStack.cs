/*
 * Keeps at most Capacity items in a last-in-first-out list whose end is the top. Pushing onto a
 * full stack discards the bottom item, and enumeration runs from top to bottom.
 */
using System.Collections.Generic;

namespace BoundedCollections
{
    public class BoundedStack<T> : IEnumerable<T>
    {
        public readonly int Capacity;
        private readonly List<T> items;


        public void Push(T item)
        {
            // With Capacity 3 holding a, b, c, pushing d removes a and leaves b, c, d.
            if (items.Count == Capacity)
                items.RemoveAt(0);
            items.Add(item);
        }

        public T Peek() => items[items.Count - 1];

        public void Pop()
        {
            items.RemoveAt(items.Count-1);
        }
        public int Count => items.Count;

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                yield return items[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void Clear()
        {
            items.Clear();
        }
    }
}
