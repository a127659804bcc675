/*
 * Keeps a tree of items addressed by string paths, where the last segment of a path names an item
 * and the earlier segments name nested groups. Alongside the tree it holds an id-to-item index and
 * a set of reserved ids. Adding an item creates any missing groups on its path, indexes the item
 * by id and drops that id from the reserved set. Removing an item frees its page ranges in the
 * heap, or queues them while freeing is blocked, and prunes groups left empty. GenerateId hands
 * out increasing ids that are neither in use nor reserved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuaratiaRP;
namespace QuaratiaRP
{
    [DataContract]
    public class ProjectItems
    {
        /// <summary>
        /// The indexer setter compares against this array by reference, so only this exact instance
        /// skips assignment, not any zero-length path.
        /// </summary>
        public static readonly string[] Empty = new string[0];

        /// <summary>
        /// Page ranges of items removed while BlockFreeId is set; EndBlockFreeId passes them to the
        /// heap in one call.
        /// </summary>
        private readonly List<PageRange> freedIdRanges = new List<PageRange>();

        private bool BlockFreeId = false;

        private ItemGroup root = new ItemGroup();

        private Dictionary<long, Item> idToItem = new Dictionary<long, Item>();

        /// <summary>
        /// Ids returned by GenerateId that no added item carries yet; AfterAddItem removes an id
        /// once an item with it is added.
        /// </summary>
        private PHashSet<long> reservedIds = new PHashSet<long>();

        private Heap heap = new Heap();

        private long sequenceCounter;

        [DataMember]
        public ItemGroup Root {
            get => root; set => root = value;
        }
        [DataMember]
        internal Dictionary<long, Item> IdToItem { get => idToItem; set => idToItem = value; }

        [DataMember]
        internal PHashSet<long> ReservedIds { get => reservedIds; set => reservedIds = value; }

        [DataMember]
        public Heap Heap {
            get => heap; set => heap = value;
        }

        [DataMember]
        public IEnumerable<Item> Items {
            get => Root.GetItems(true);
            set {
                // Each item goes through Add, so the group tree and the id index are filled
                // together.
                foreach (var x in value)
                {
                    Add(x);
                }
            }
        }

        public ProjectItems()
        {
        }
        [DataMember]
        public IEnumerable<ItemKey> ItemKeys
        {
            get =>
            Items.Select(x => x.Key);
        }


        public void Add(Item item)
        {
            // Creates groups for every segment except the last; for example, path ["a","b","c"]
            // yields group a/b holding item "c".
            var parent = GetOrCreateGroup(item.Key, true);
            if (parent.Items == null)
            {
                parent.Items = new Dictionary<string, Item>();
            }
            // Dictionary.Add throws if this group already holds an item with the same last
            // segment; the indexer setter replaces instead.
            parent.Items.Add(item.Key.Path.Last(), item);
            AfterAddItem(item);
        }


        public ItemGroup GetOrCreateGroup(ItemKey key, bool create)
        {
            // Passing Length - 1 stops the walk at the item's parent group.
            return GetOrCreateGroup(key.Path, create, key.Path.Length - 1);
        }

        public ItemGroup GetOrCreateGroup(string[] path, bool create, int limitStep = -1)
        {
            // A negative limitStep walks the whole path, returning the group the full path names.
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
                    if (create)
                    {
                        current.ChildGroups.Add(path[i], child = new ItemGroup { Name = path[i] });
                    }
                    else
                    {
                        return null;
                    }

                }
                current = child;
            }
            return current;
        }

        public bool ContainsKey(ItemKey key)
        {
            // Returns true when the group path leading to the key exists; the item under the last
            // segment is not looked up.
            return GetOrCreateGroup(key, false) != null;
        }

        public void Remove(Item item)
        {
            Remove(item.Key);
        }

        public void Remove(ItemKey key)
        {
            RemoveKey(key.Path);
        }

        void AfterAddItem(Item item)
        {
            ReservedIds.Remove(item.Id);
            IdToItem[item.Id] = item;
        }

        void AfterRemoveItem(Item item)
        {
            // While blocked, ranges are only queued, and EndBlockFreeId hands them to the heap
            // later.
            if (BlockFreeId)
            {
                freedIdRanges.AddRange(item.PageRanges);
            }
            else
            {
                Heap.FreeMemory(item.PageRanges);
            }
            IdToItem.Remove(item.Id);
        }

        public void RemoveKey(string[] keys)
        {
            // Records every group from Root down to the parent of the last segment, so emptied
            // groups can be pruned bottom-up afterwards.
            var childs = new List<ItemGroup>();

            var current = Root;
            childs.Add(current);
            for (int i = 0; i < keys.Length - 1; i++)
            {
                // The indexer throws KeyNotFoundException if a group on the path is missing.
                current = current.ChildGroups[keys[i]];
                childs.Add(current);
            }

            var key = keys.Last();
            // The last segment is tried first as an item name, and this call throws if the parent
            // has no Items dictionary.
            var item = current.Items.GetValueOrDefault(key);
            if (item != null)
            {
                current.Items.Remove(key);
                AfterRemoveItem(item);
                // Walks upward from the deepest group, detaching each empty group from its parent
                // and stopping at the first non-empty one; removing a/b/c when b holds nothing
                // else removes b from a, then checks a.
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
            else
            {
                // Here the last segment names a group: every item beneath it has its pages freed
                // and its id unindexed before the group is detached.
                foreach (var x in current.ChildGroups[key].GetItems(true))
                {
                    AfterRemoveItem(x);
                }
                current.ChildGroups.Remove(key);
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
        }

        public Item GetItem(ItemKey key)
        {
            return GetItem(key, out _);
        }

        Item GetItem(ItemKey key, out ItemGroup p)
        {
            p = GetOrCreateGroup(key, false);
            if (p == null)
            {
                return null;
            }
            if (p.Items == null)
            {
                return null;
            }
            return p.Items.GetValueOrDefault(key.Path.Last());
        }

        public Item this[ItemKey key]
        {
            get => GetItem(key);
            set
            {
                if (key.Path == Empty)
                {
                    return;
                }
                var item = GetOrCreateGroup(key, true);
                if (item.Items == null)
                {
                    item.Items = new Dictionary<string, Item>();
                }
                var name = key.Path.Last();
                // An existing item is released first, which frees its pages and unindexes its id,
                // before the new value is indexed.
                if (item.Items.TryGetValue(name, out var ori))
                {
                    AfterRemoveItem(ori);
                    item.Items[name] = value;
                }
                else
                {
                    item.Items.Add(name, value);
                }
                AfterAddItem(value);
            }
        }

        public void BeginBlockFreeId()
        {
            BlockFreeId = true;
        }

        public void EndBlockFreeId()
        {
            // Releases all queued ranges at once and resumes immediate freeing.
            Heap.FreeMemory(freedIdRanges);
            freedIdRanges.Clear();
            BlockFreeId = false;
        }

        public void RebuildIdToItem()
        {
            // Refills IdToItem from the tree through AfterAddItem, which also drops each item's id
            // from ReservedIds.
            Root.ForEachItem(AfterAddItem);
        }

        public Item this[int key]
        {
            get
            {
                // Returns null when no item has this id.
                return (IdToItem.TryGetValue(key, out var found290) ? found290 : default);
            }

        }

        public long GenerateId()
        {
            while (true)
            {
                // Pre-increment skips ids already used or reserved; with the counter at 4, item 5
                // present and 6 reserved, the call returns 7 and reserves it.
                var v = ++sequenceCounter;
                if (IdToItem.ContainsKey(v))
                {
                    continue;
                }
                if (reservedIds.Contains(v))
                {
                    continue;
                }
                // Reserving the id keeps a later call from returning it again before an item
                // carrying it is added.
                reservedIds.Add(v);
                return v;
            }
        }
    }
}
