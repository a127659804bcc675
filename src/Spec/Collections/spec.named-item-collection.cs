/*
 * Holds dyTl.xyTK items and finds one either by position or by name, where a name lookup scans the
 * list in order.
 */
using System.Collections;

namespace Spec.Collections
{
    public class NamedItemCollection : CollectionBase
    {
        public dyTl.xyTK this[string name]
        {
            get
            {
                // Linear scan using case-sensitive ordinal string.Equals; with duplicate names the
                // first one added wins, and an unmatched name returns null rather than throwing.
                foreach (dyTl.xyTK item in List)
                {
                    if (item.Name.Equals(name))
                    {
                        return item;
                    }
                }

                return null;
            }
        }

        public dyTl.xyTK this[int index]
        {
            get { return (dyTl.xyTK)InnerList[index]; }
        }

        public void Add(dyTl.xyTK item)
        {
            InnerList.Add(item);
        }

        public void AddRange(IList items)
        {
            // Each element is cast to dyTl.xyTK, so a list holding any other type throws
            // InvalidCastException partway through, leaving the earlier items already added.
            foreach (dyTl.xyTK item in items)
            {
                Add(item);
            }
        }
    }
}
