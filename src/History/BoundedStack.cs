/*
 * Keeps at most Limit items in last-in-first-out order. Pushing onto a full stack discards the
 * oldest item, Peek and Pop work on the newest item, and enumeration runs from newest to oldest.
 */
using System.Collections.Generic;

namespace History
{
    public class BoundedStack<T> : IEnumerable<T>
    {
        public readonly int Limit;
        private readonly List<T> items;

        public BoundedStack(int limit)
        {
            Limit = limit;
            items = new List<T>(limit);
        }

        public void Push(T item)
        {
            // When the stack is full, the oldest item at index 0 is dropped first. With Limit 3
            // holding a,b,c, pushing d leaves b,c,d.
            if (items.Count == Limit) items.RemoveAt(0);
            items.Add(item);
        }

        public T Peek()
        {
            // The newest item sits at the end of the list, so an empty stack throws here.
            return items[items.Count - 1];
        }

        // This may throw an exception if count == 0.
        public void Pop()
        {
            items.RemoveAt(items.Count - 1);
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Walking backwards yields the most recently pushed item first.
            for (int index = items.Count - 1; index >= 0; --index)
            {
                yield return items[index];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            items.Clear();
        }
    }
}
