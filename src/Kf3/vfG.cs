/*
 * Keeps a tree of named groups (TfH), reached by the string path of a FileKey, whose leaf entries
 * are Rf8 items, along with a map from item id to item and a set of ids that have been handed out
 * but not yet attached. Items are added through O254, the key indexer or the Items setter, all of
 * which register them in the id map. Removing or replacing an item hands its page ranges to the
 * heap at once, or queues them while U25y is in effect until x25J passes them on. Removal also
 * prunes groups left empty along the path.
 */
using sHu;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using BGc;
using NfR;
using CiN;
using hf6;
using Kfo;
using Storage;

namespace Kf3 {
    [DataContract]
    public class vfG
    {
        public static readonly string[] a25X = new string[] { fraD.xraI.qESJ(223816) };

        /// <summary>
        /// Page ranges queued by ReleaseItem while _deferFree is set, then handed to the heap
        /// together by x25J.
        /// </summary>
        private readonly List<Kie> _pendingFreeRanges;
        private bool _deferFree;
        private TfH _root;
        private Dictionary<long, Rf8> _idToItem;
        private IGt<long> _reservedIds;
        private PfY _heap;
        private long _lastId;

        public void U25y()
        {
            _deferFree = true;
        }

        public void x25J()
        {
            // Flushes every range queued since U25y in one call, then clears the queue and turns
            // deferral off so later releases go straight to the heap.
            Heap.c2y3(_pendingFreeRanges);
            _pendingFreeRanges.Clear();
            _deferFree = false;
        }

        [DataMember]
        public TfH Root
        {
            get
            {
                return _root;
            }
            set
            {
                _root = value;
            }
        }

        [DataMember]
        internal Dictionary<long, Rf8> IdToItem
        {
            get
            {
                return _idToItem;
            }
            set
            {
                _idToItem = value;
            }
        }

        [DataMember]
        internal IGt<long> ReservedIds
        {
            get
            {
                return _reservedIds;
            }
            set
            {
                _reservedIds = value;
            }
        }

        [DataMember]
        public PfY Heap
        {
            get
            {
                return _heap;
            }
            set
            {
                _heap = value;
            }
        }

        [DataMember]
        public IEnumerable<Rf8> Items
        {
            get
            {
                return Root.C25O(true);
            }
            set
            {
                // Each item goes through O254, so a second item with the same final path segment
                // in the same group makes Dictionary.Add throw.
                foreach (var item in value)
                {
                    O254(item);
                }
            }
        }

        public vfG()
        {
            _pendingFreeRanges = new List<Kie>();
            _root = new TfH();
            _idToItem = new Dictionary<long, Rf8>();
            _reservedIds = new IGt<long>();
            _heap = new PfY();
        }

        [DataMember]
        public IEnumerable<FileKey> ItemKeys
        {
            get
            {
                return Items.Select((x) => x.Key);
            }
        }

        public void O254(Rf8 item)
        {
            // v25d returns the parent group of the leaf, creating any missing groups on the way;
            // the last path segment becomes the item's name within it.
            TfH group = v25d(item.Key, true);
            if (group.Items == null)
            {
                group.Items = new Dictionary<string, Rf8>();
            }
            group.Items.Add(item.Key.Path.Last(), item);
            RegisterItem(item);
        }

        public TfH v25d(FileKey key, bool create)
        {
            // Stops one segment short of the end: for path ["a","b","c"] it walks "a" and "b" and
            // returns group "b".
            return M25k(key.Path, create, (key.Path.Length) - 1);
        }

        public TfH M25k(string[] path, bool create, int depth = -1)
        {
            // A negative depth means walk the whole path, returning the group named by the last
            // segment itself.
            if (depth < 0)
            {
                depth = path.Length;
            }
            TfH group = Root;
            for (int index = 0; index < depth; index++)
            {
                string name = path[index];
                if (group.ChildGroups == null)
                {
                    if (!create)
                    {
                        return null;
                    }
                    group.ChildGroups = new Dictionary<string, TfH>();
                }
                TfH child = FHt.jHD.G21f<string, TfH>(group.ChildGroups, name, null);
                if (child == null)
                {
                    if (!create)
                    {
                        return null;
                    }
                    child = new TfH();
                    child.Name = name;
                    group.ChildGroups[name] = child;
                }
                group = child;
            }
            return group;
        }

        public bool I25A(FileKey key)
        {
            // True when the item's containing group exists, whether or not an item with the final
            // name is in it.
            return v25d(key, false) != null;
        }

        public void M256(Rf8 item)
        {
            R25s(item.Key);
        }

        public void R25s(FileKey key)
        {
            S259(key.Path);
        }

        private void ReleaseItem(Rf8 item)
        {
            if (_deferFree)
            {
                _pendingFreeRanges.AddRange(item.PageRanges);
            }
            else
            {
                Heap.c2y3(item.PageRanges);
            }
            IdToItem.Remove(item.Id);
        }

        public void S259(string[] path)
        {
            List<TfH> chain = new List<TfH>();
            TfH group = Root;
            chain.Add(group);
            // Records every group from the root to the leaf's parent so empty ones can be pruned
            // afterwards. Each segment is read with the dictionary indexer, so a missing group
            // throws.
            for (int index = 0; index < path.Length - 1; index++)
            {
                group = group.ChildGroups[path[index]];
                chain.Add(group);
            }

            string name = path[path.Length - 1];
            Rf8 item = FHt.jHD.G21f<string, Rf8>(group.Items, name, null);
            // No item has the final name, so it is taken to name a child group: every item beneath
            // it is released and the whole subtree is dropped.
            if (item == null)
            {
                foreach (Rf8 child in group.ChildGroups[name].C25O(true))
                {
                    ReleaseItem(child);
                }
                group.ChildGroups.Remove(name);
            }
            else
            {
                group.Items.Remove(name);
                ReleaseItem(item);
            }

            // Walks back toward the root and drops each child group left empty. For ["a","b","c"]
            // the chain is [root,a,b]: "b" is removed from "a" if empty, then "a" from the root if
            // empty.
            for (int index = chain.Count - 2; index >= 0; index--)
            {
                TfH parent = chain[index];
                TfH child = chain[index + 1];
                if (child.IsEmpty)
                {
                    parent.ChildGroups.Remove(child.Name);
                }
            }
        }

        public Rf8 u25m(FileKey key)
        {
            TfH group;
            return FindItem(key, out group);
        }

        private Rf8 FindItem(FileKey key, out TfH group)
        {
            group = v25d(key, false);
            if (group == null || group.Items == null)
            {
                return null;
            }
            return FHt.jHD.G21f<string, Rf8>(group.Items, key.Path.Last(), null);
        }

        public Rf8 this[FileKey key]
        {
            get
            {
                return u25m(key);
            }
            set
            {
                // Reference comparison on the array, so only a key holding that exact array
                // instance is ignored; an equal but separate array is stored.
                if (key.Path == a25X)
                {
                    return;
                }
                TfH group = v25d(key, true);
                string name = key.Path.Last();
                if (group.Items == null)
                {
                    group.Items = new Dictionary<string, Rf8>();
                }
                else
                {
                    Rf8 existing = FHt.jHD.G21f<string, Rf8>(group.Items, name, null);
                    if (existing != null)
                    {
                        // The old item is released before the new one is registered, so its id is
                        // dropped from IdToItem first. If both items share an id, RegisterItem
                        // then adds the new one back instead of losing it.
                        ReleaseItem(existing);
                    }
                }
                group.Items[name] = value;
                RegisterItem(value);
            }
        }

        private void RegisterItem(Rf8 item)
        {
            IdToItem[item.Id] = item;
            // Once an id is attached to an item it no longer needs to be held in the reserved set.
            ReservedIds.Remove(item.Id);
        }

        public void p25L()
        {
            // Passes RegisterItem to Root.X252 wrapped in JHH, rebuilding the id map and reserved
            // set from the items held in the tree.
            Root.X252(new JHH<Rf8>(RegisterItem));
        }

        public Rf8 this[int id]
        {
            get
            {
                // The int id widens to long for the lookup. A null result means no item has that
                // id.
                return FHt.jHD.G21f<long, Rf8>(IdToItem, id, null);
            }
        }

        public long t25h()
        {
            long id;
            do
            {
                // Keeps counting up past ids already used by an item or reserved. With _lastId at
                // 4, id 5 in IdToItem and 6 free, it returns 6 and leaves _lastId at 6.
                _lastId = _lastId + 1;
                id = _lastId;
            }
            while (IdToItem.ContainsKey(id) || ReservedIds.Contains(id));
            // Reserving the id keeps a second call from returning it before an item carrying it is
            // registered.
            ReservedIds.Add(id);
            return id;
        }
    }
}
