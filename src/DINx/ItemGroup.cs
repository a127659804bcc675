/*
 * Models a tree of named groups in which each ItemGroup keeps child groups and EntryInfo items in
 * string-keyed dictionaries, either of which may be null. Read methods treat a null dictionary as
 * empty rather than throwing. ForEachItem, GetItems with includeChildGroups and ContainsGroup walk
 * ChildGroups recursively. HasItem and GetFirstItem look only at this group's own Items.
 */
using PackageStore.Entries;
using bVak;
using pVaY;
using eVaz;
using LVaf;
using System.Collections.Generic;

namespace DINx
{
    // Group
    public class ItemGroup
    {
        // name
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        // child groups
        private Dictionary<string, ItemGroup> childGroups;

        public Dictionary<string, ItemGroup> ChildGroups
        {
            get { return childGroups; }
            set { childGroups = value; }
        }

        // items
        private Dictionary<string, EntryInfo> items;

        public Dictionary<string, EntryInfo> Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// With the default false, only this group's own Items are returned, and a null Items gives
        /// a fresh empty list. With true, the list is filled through ForEachItem, so it holds this
        /// group's items followed by each descendant's, in dictionary enumeration order.
        /// </summary>
        public List<EntryInfo> GetItems(bool includeChildGroups = false)
        {
            // Get Items
            // includeChildGroups:true : include childgroup's items

            if (!includeChildGroups)
            {
                if (Items == null)
                {
                    return new List<EntryInfo>();
                }

                return mVap.lVD1<EntryInfo>(Items.Values);
            }
            else
            {
                var result = new List<EntryInfo>();
                ForEachItem(x => result.Add(x));

                return result;
            }
        }

        public void ForEachItem(tVal<EntryInfo> action)
        {
            // Get items of this group and its descendant groups.

            VisitItems(this, action);
        }

        /// <summary>
        /// Pre-order walk: a group's own items go to action before any child group is entered, and
        /// a null Items or ChildGroups simply skips that part. For a root holding items a and b and
        /// one child holding c, action sees a, b, c.
        /// </summary>
        private static void VisitItems(object group, tVal<EntryInfo> action)
        {
            if (((ItemGroup)(group)).Items != null)
            {
                foreach (var item in ((ItemGroup)(group)).Items.Values)
                {
                    action(item);
                }
            }

            if (((ItemGroup)(group)).ChildGroups != null)
            {
                foreach (var child in ((ItemGroup)(group)).ChildGroups.Values)
                {
                    VisitItems(child, action);
                }
            }
        }

        /// <summary>
        /// Only this group's own Items count, and only entries whose IsPackage is true, so a group
        /// whose packages all sit in child groups returns false.
        /// </summary>
        public bool HasItem()
        {
            return GetFirstItem() != null;
        }

        public EntryInfo GetFirstItem()
        {
            // Get the first item

            var items = Items;
            if (items == null)
            {
                return null;
            }

            // Returns the first item that is a package entry, so an item that fails that check is
            // never returned even if it comes first.
            return mVap.vV7G<EntryInfo>(items.Values, new jVai<EntryInfo>(item => item.IsPackage));
        }

        /// <summary>
        /// Any child group, even one that is itself empty, makes the group non-empty, so IsEmpty
        /// and HasItem can both be false for the same group. A null dictionary counts the same as
        /// an empty one here.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (ChildGroups != null && !mVap.IsEmpty(ChildGroups))
                {
                    return false;
                }

                if (Items is Dictionary<string, EntryInfo> items && !mVap.IsEmpty(items))
                {
                    return false;
                }

                return true;
            }
        }

        public bool ContainsGroup(string key)
        {
            // Does any descendant group have the given key?

            if (ChildGroups == null)
            {
                return false;
            }

            // Matches a key at any depth, not just among direct children: each child is tested by
            // its key and also searched through its own ContainsGroup.
            return mVap.AV7e<KeyValuePair<string, ItemGroup>>(ChildGroups, new gVah<KeyValuePair<string, ItemGroup>, bool>(child => child.Key == key || child.Value.ContainsGroup(key)));
        }

        // constructor
        public ItemGroup()
        { }
        }
}
