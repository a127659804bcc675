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
    }
}
