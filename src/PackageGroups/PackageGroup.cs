/*
 * Models a tree of named package groups, each holding child groups and named entries.
 * `ForEachItem` walks the tree depth-first through the static `VisitItems`, and `GetItems(true)`
 * collects entries that way. `IsEmpty` and `ContainsGroup` inspect the same two dictionaries,
 * treating a null one as absent.
 */
using ugr;
using Wgh;
using PackageEntries;
using System.Collections.Generic;
using System;

namespace PackageGroups
{
    public class PackageGroup
    {
        string _Name;
        Dictionary<String, PackageGroup> _ChildGroups;
        Dictionary<String, PackageEntry> _Items;

		public string Name { get => _Name; set => _Name = value; }
		
        public Dictionary<string, PackageGroup> ChildGroups { get => _ChildGroups; set => _ChildGroups = value; }
        public Dictionary<string, PackageEntry> Items { get => _Items; set => _Items = value; }
        /// <summary>
        /// Without `recursive` only this group's own items are returned; with it, entries from all
        /// descendants are included.
        /// </summary>
        public List<PackageEntry> GetItems( bool recursive = false )
        {
            if (!recursive)
            {
                return Items.Values.ITqD();
            }
            else
            {
                var result = new List<PackageEntry>();

                ForEachItem(x =>
                {
                    result.Add(x);
                });

                return result;
            }
        }

        /// <summary>
        /// Recursively iterator for all items
        /// </summary>
        /// <param name="callback">Callback</param>
        public void ForEachItem(Callback<PackageEntry> callback )
        {
           VisitItems(this, callback);
        }
		
        /// <summary>
        /// Visits a group's own items before descending into child groups, so parents' entries
        /// precede their children's; null dictionaries are skipped.
        /// </summary>
        static void VisitItems( object a, Callback<PackageEntry> b )
        {
            if (( a as PackageGroup ).Items != null )
            {
                foreach (var current in ( a as PackageGroup ).Items.Values )
                {
                    b(current);
                }
            }

            if ( ( a as PackageGroup ).ChildGroups != null )
            {
                foreach ( var current in ( a as PackageGroup ).ChildGroups.Values )
                {
                    VisitItems( current, b );
                }
            }
        }

        /// <summary>
        /// A group holding only empty child groups still counts as non-empty, because only this
        /// level's dictionaries are checked.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if ((ChildGroups != null && !CollectionUtil.IsEmpty(ChildGroups)) || (Items != null && !CollectionUtil.IsEmpty(Items)))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Searches child group keys at every depth, not just direct children.
        /// </summary>
        public bool ContainsGroup(string name)
        {
            if ( ( ChildGroups != null ) && ( CollectionUtil.Any(ChildGroups, child => ( child.Key == name ) || child.Value.ContainsGroup(name) ) ) )
            {
                return true;
            }
            
            return false;
        }
    }
}
