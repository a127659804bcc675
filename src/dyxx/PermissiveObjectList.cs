using eI6b;

namespace dyxx
{
    /// <summary>
    /// A list that accepts every object.
    /// </summary>
    public class PermissiveObjectList : HIz6.TopLevelObjectList
    {
        public PermissiveObjectList()
        {
        }

        public PermissiveObjectList(FI6j obj)
        {
            // Because CanAdd always returns true, this can only fail when the list is read-only.
            Add(obj);
        }

        public PermissiveObjectList(HIz6.TopLevelObjectList objs) : base(objs)
        {
        }

        /// <summary>
        /// Every object can always be added.
        /// </summary>
        public override bool CanAdd(FI6j obj)
        {
            // Nesting and grouping rules are dropped, but TryAdd still skips duplicates and
            // rejects a read-only list.
            return true;
        }
    }
}
