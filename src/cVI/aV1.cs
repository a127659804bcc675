using System.Collections.Generic;

namespace cVI
{
    /// <summary>
    /// A named group in a store's file tree, holding child groups and files by name; either may be
    /// null. Readable copy: PackageGroups.PackageGroup.
    /// </summary>
    public class aV1
    {
        private string name;
        private Dictionary<string, aV1> childGroups;
        private Dictionary<string, XVU.lVX> items;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Dictionary<string, aV1> ChildGroups
        {
            get { return childGroups; }
            set { childGroups = value; }
        }

        public Dictionary<string, XVU.lVX> Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// This group's own files; with recursive, each group's files come before those of its
        /// nested groups, depth-first (PackageGroups.PackageGroup.GetItems).
        /// </summary>
        public List<XVU.lVX> pTku(bool recursive)
        {
            if (!recursive)
            {
                return Wgh.zgc.ITqD<XVU.lVX>(items.Values);
            }
            var result = new List<XVU.lVX>();
            CollectItems(this, result);
            return result;
        }

        private static void CollectItems(aV1 group, List<XVU.lVX> result)
        {
            if (group.items != null)
            {
                result.AddRange(group.items.Values);
            }
            if (group.childGroups != null)
            {
                foreach (aV1 child in group.childGroups.Values)
                {
                    CollectItems(child, result);
                }
            }
        }
    }
}
