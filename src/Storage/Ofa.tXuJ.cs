/*
 * Represents a tree of named groups, each holding named file entries and further groups in
 * dictionaries that may be null. GetItems and ForEachItem share one recursive walk that visits a
 * group's own items before descending into its children.
 */
namespace Storage
{
    using System.Collections.Generic;
    using FHt;
    using sHu;
    using kHp;

    public class FileGroup
    {
        private string name;

        private Dictionary<string, FileGroup> childGroups;

        private Dictionary<string, FileEntry> items;

        public string Name
        {
            get => name;

            set => name = value;
        }

        public Dictionary<string, FileGroup> ChildGroups
        {
            get => childGroups;
            set => childGroups = value;
        }

        public Dictionary<string, FileEntry> Items
        {
            get => items;
            set => items = value;
        }

        /// <summary>
        /// The non-recursive path reads Items directly and throws on a null Items, whereas the
        /// recursive walk skips null dictionaries.
        /// </summary>
        public List<FileEntry> GetItems(bool recursive = false)
        {
            if (!recursive)
                return Items.Values.c2ed();

            var result = new List<FileEntry>();
            ForEachItem(x => { result.Add(x); });
            return result;
        }

        public void ForEachItem(JHH<FileEntry> action)
        {
            VisitItems(this, action);
        }

        private static void VisitItems(object group, JHH<FileEntry> action)
        {
            if ((group as FileGroup).Items != null)
                foreach (var item in (group as FileGroup).Items.Values)
                    action(item);

            if ((group as FileGroup).ChildGroups != null)
                foreach (var child in (group as FileGroup).ChildGroups.Values)
                    VisitItems(child, action);
        }

        /// <summary>
        /// Null and empty dictionaries both count as empty. Only direct contents are checked, so a
        /// group holding one empty child group is not empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                var groups = ChildGroups;
                if (!(groups != null ? groups.IsEmpty() : true))
                    return false;
                var entries = Items;
                if (!(entries != null ? entries.IsEmpty() : true))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The predicate matches a child whose key equals the name or whose own subtree contains
        /// it; a null ChildGroups gives false.
        /// </summary>
        public bool ContainsGroup(string group)
        {
            if (ChildGroups != null)
                return ChildGroups.b2eI(child => child.Key == group || child.Value.ContainsGroup(group));
            return false;
        }
    }
}
