using System.Collections.Generic;
using DINx;
using nIFf;
using pIcB;
using PackageStore.Entries;
using PackageStore.Keys;

namespace rINE
{
    // Package store header: the root item group and the free page ranges.
    public class fING
    {
        private ItemGroup root = new ItemGroup();

        public ItemGroup Root
        {
            get { return root; }
            set { root = value; }
        }

        private PageRangeList heap = new PageRangeList();

        public PageRangeList Heap
        {
            get { return heap; }
            set { heap = value; }
        }

        public static readonly string[] YINJ = new string[0];

        private readonly List<KIFQ> freedRanges = new List<KIFQ>();

        private bool blockFreeId;

        public IEnumerable<KeyData> ItemKeys => eVaz.mVap.Select<EntryInfo, KeyData>(Root.GetItems(true), x => x.Key);

        // Stops one step short of the full path, since the last segment names the item inside
        // the group; for path ["a","b","c"] this returns group "a/b".
        private ItemGroup GetGroup(KeyData key, bool create)
        {
            return fINh(key.Path, create, key.Path.Length - 1);
        }

        // A negative limit walks the whole path, which makes the last segment a group name too.
        public ItemGroup fINh(string[] path, bool create, int limitStep = -1)
        {
            if (limitStep < 0)
            {
                limitStep = path.Length;
            }
            var current = Root;
            for (var i = 0; i < limitStep; i++)
            {
                if (current.ChildGroups == null)
                {
                    if (!create)
                    {
                        return null;
                    }
                    current.ChildGroups = new Dictionary<string, ItemGroup>();
                }
                if (!current.ChildGroups.TryGetValue(path[i], out var child))
                {
                    if (!create)
                    {
                        return null;
                    }
                    current.ChildGroups.Add(path[i], child = new ItemGroup { Name = path[i] });
                }
                current = child;
            }
            return current;
        }

        // True when the item's parent group exists, even if no item with the last segment's name
        // is in it.
        public bool XINo(KeyData key)
        {
            return GetGroup(key, false) != null;
        }

        public void fINf(KeyData key)
        {
            qINn(key.Path);
        }

        // While blocking is on, freed ranges are only collected; fINt hands them to the heap in
        // one call.
        private void AfterRemoveItem(EntryInfo item)
        {
            if (blockFreeId)
            {
                freedRanges.AddRange(item.PageRanges);
            }
            else
            {
                Heap.AddRange(item.PageRanges);
            }
        }

        // Removes the item with this path, or the whole group of that name when no item has it,
        // then detaches every group along the path that the removal left empty (never Root).
        public void qINn(string[] keys)
        {
            var childs = new List<ItemGroup>();
            var current = Root;
            childs.Add(current);
            for (int i = 0; i < keys.Length - 1; i++)
            {
                current = current.ChildGroups[keys[i]];
                childs.Add(current);
            }
            var key = keys[keys.Length - 1];
            EntryInfo item = null;
            if (current.Items != null && current.Items.TryGetValue(key, out item))
            {
                current.Items.Remove(key);
                AfterRemoveItem(item);
            }
            else
            {
                foreach (var x in current.ChildGroups[key].GetItems(true))
                {
                    AfterRemoveItem(x);
                }
                current.ChildGroups.Remove(key);
            }
            for (int j = childs.Count - 2; j >= 0; j--)
            {
                var x = childs[j + 1];
                if (!x.IsEmpty)
                {
                    break;
                }
                childs[j].ChildGroups.Remove(x.Name);
            }
        }

        public EntryInfo SINe(KeyData key)
        {
            var group = GetGroup(key, false);
            if (group == null || group.Items == null)
            {
                return null;
            }
            group.Items.TryGetValue(key.Path[key.Path.Length - 1], out var item);
            return item;
        }

        public EntryInfo this[KeyData key]
        {
            get => SINe(key);
            set
            {
                // Compared by reference, so only the shared YINJ array (the header's own key) is
                // skipped.
                if (key.Path == YINJ)
                {
                    return;
                }
                var group = GetGroup(key, true);
                if (group.Items == null)
                {
                    group.Items = new Dictionary<string, EntryInfo>();
                }
                var name = key.Path[key.Path.Length - 1];
                if (group.Items.TryGetValue(name, out var ori))
                {
                    AfterRemoveItem(ori);
                }
                group.Items[name] = value;
            }
        }

        public void QINw()
        {
            blockFreeId = true;
        }

        public void fINt()
        {
            Heap.AddRange(freedRanges);
            freedRanges.Clear();
            blockFreeId = false;
        }
    }
}
