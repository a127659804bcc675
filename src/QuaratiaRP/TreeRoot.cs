using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace QuaratiaRp
{
    [DataContract]
    public class TreeRoot
    {
        /// <summary>
        /// Path instance for which assignments through the key indexer are ignored.
        /// </summary>
        public static readonly string[] NullPath = new string[] { "" };

        // page ranges collected while freeing is deferred
        private readonly List<PageRange> freeIndexes = new List<PageRange>();
        /// <summary>
        /// While set, removed items' page ranges go to freeIndexes instead of the heap;
        /// EndDeferredFree hands them over in one call.
        /// </summary>
        private bool deferFree;
        private long LastID;

        [DataMember]
        public TreeNode Root { get; set; } = new TreeNode();

        [DataMember]
        internal Dictionary<long, XAxContainerItem> IdToItem { get; set; } = new Dictionary<long, XAxContainerItem>();

        [DataMember]
        internal HashMap<long> ReservedIds { get; set; } = new HashMap<long>();

        [DataMember]
        public FractionalHeap Heap { get; set; } = new FractionalHeap();

        /// <summary>
        /// Collect page ranges of removed items instead of freeing them at once.
        /// </summary>
        public void BeginDeferredFree() {
            this.deferFree = true;
        }

        /// <summary>
        /// Free the page ranges collected since BeginDeferredFree.
        /// </summary>
        public void EndDeferredFree() {
            // Hands all collected ranges to the heap together, then clears the list and stops
            // deferring, so the next removal frees at once.
            Heap.FreeIndexLater(this.freeIndexes);
            this.freeIndexes.Clear();
            this.deferFree = false;
        }

        [DataMember]
        public IEnumerable<XAxContainerItem> Items {
            get {
                return Root.EnumerateItems(true);
            }
            // Setting Items adds each item, so ids are registered as items arrive; Add throws when
            // a name already holds an item.
            set {
                foreach (XAxContainerItem item in value) {
                    Add(item);
                }
            }
        }

        [DataMember]
        public IEnumerable<HmmFileIndex> ItemKeys { get => Items.Select(x => x.Key); }

        /// <summary>
        /// Add item to hmm data hierarchy container.
        /// </summary>
        /// <param name="item">hmm container item</param>
        public void Add(XAxContainerItem item) {
            HmmFileIndex key = item.Key;
            var parent = FindAndCreateParent(item.Key, true);

            if (parent.Items == null) {
                parent.Items = new Dictionary<string, XAxContainerItem>();
            }
            // The last path name is the item's name within its parent group; earlier names are
            // group names.
            parent.Items.Add(key.Path.Last(), item);
            RegisterItem(item);
        }

        /// <summary>
        /// Get file parent group node from root by using hmm key Path
        /// Method try to find group and create group if not exist.
        /// </summary>
        /// <param name="key">hmm file index key</param>
        public TreeNode FindAndCreateParent(HmmFileIndex key, bool isCreateGroup) {
            // Depth excludes the last name, so this walks only to the group that holds the item.
            return FindAndCreateParent(key.Path, isCreateGroup, key.Path.Length - 1);
        }

        /// <summary>
        /// Walk the first depth names of path from root (the whole path when depth is negative).
        /// Missing groups are created when isCreateGroup is set, otherwise null is returned.
        /// </summary>
        public TreeNode FindAndCreateParent(string[] path, bool isCreateGroup, int depth = -1) {
            // A negative depth walks the whole path, treating every name as a group.
            if (depth < 0) {
                depth = path.Length;
            }
            TreeNode res = Root;
            for (int i = 0; i < depth; i++) {
                var name = path[i];
                if (res.ChildGroups == null) {
                    if (!isCreateGroup) {
                        return null;
                    }
                    res.ChildGroups = new Dictionary<string, TreeNode>();
                }
                var tmp = res.ChildGroups.GetValueOrDefault(name);
                if (tmp == null) {
                    if (!isCreateGroup) {
                        return null;
                    }
                    else {
                        tmp = new TreeNode() { Name = name };
                        res.ChildGroups[name] = tmp;
                    }
                }
                res = tmp;
            }
            return res;
        }

        /// <summary>
        /// Check File Index key is contained in Root group.
        /// </summary>
        /// <param name="key">hmm file index key to find from root</param>
        public bool Contains(HmmFileIndex key) {
            // True once the parent group exists, whether or not an item of that name is in it.
            return FindAndCreateParent(key, false) != null;
        }

        /// <summary>
        /// Remove from root by using XHmmContainerItem
        /// </summary>
        /// <param name="item">hmm container file to remove</param>
        public void Remove(XAxContainerItem item) {
            Remove(item.Key);
        }

        /// <summary>
        /// Remove from root by using XFileIndex
        /// </summary>
        /// <param name="key">hmm file index key to remove from root</param>
        public void Remove(HmmFileIndex key) {
            Remove(key.Path);
        }


        /// <summary>
        /// Free page ranges of the item and forget its id.
        /// While freeing is deferred the page ranges are collected for later.
        /// </summary>
        void DoRemove(XAxContainerItem item) {
            if (deferFree) {
                freeIndexes.AddRange(item.PageRanges);
            }
            else {
                Heap.FreeIndexLater(item.PageRanges);
            }

            // Forgetting the id lets the id indexer stop finding the item; the id becomes usable
            // again only through a later registration.
            IdToItem.Remove(item.Id);
        }

        /// <summary>
        /// Remove from root by using file path.
        /// Method also try to find parent group.
        /// </summary>
        /// <param name="path">hmm file path without group.</param>
        public void Remove(string[] path) {
            // collect groups along the path
            List<TreeNode> groups = new List<TreeNode>();
            TreeNode parent = Root;
            groups.Add(parent);
            foreach (var name in path.Take(path.Length - 1)) {
                // Each group on the path must already exist; a missing one throws instead of
                // returning.
                parent = parent.ChildGroups[name];
                groups.Add(parent);
            }
            var last = path[path.Length - 1];
            var item = parent.Items.GetValueOrDefault(last);
            if (item != null) {
                parent.Items.Remove(last);
                DoRemove(item);
            }
            else {
                // path names a group: free all items below it
                foreach (var child in parent.ChildGroups[last].EnumerateItems(true)) {
                    DoRemove(child);
                }
                parent.ChildGroups.Remove(last);
            }

            // remove empty file tree groups
            for (int i = groups.Count - 2; i >= 0; --i) {
                var group = groups[i + 1];
                if (group.IsEmpty) {
                    var pgroup = groups[i];
                    pgroup.ChildGroups.Remove(group.Name);
                }
            }
        }

        /// <summary>
        /// Find containter item from hmm tree root.
        /// Group creation does not occur when find operation is performed
        /// </summary>
        /// <param name="key">HmmFileKey</param>
        public XAxContainerItem Find(HmmFileIndex key) {
            TreeNode parent;
            return Find(key, out parent);
        }

        /// <summary>
        /// Find container item from hmm Tree root.
        /// Group creation does not occurr when find operation is performed
        /// </summary>
        /// <param name="key">hmm file key</param>
        /// <param name="parent">TreeNode of file</param>
        XAxContainerItem Find(HmmFileIndex key, out TreeNode parent) {
            parent = FindAndCreateParent(key, false);
            // Find never creates groups, so an absent group or item returns null.
            if (parent == null || parent.Items == null) {
                return null;
            }
            return parent.Items.GetValueOrDefault(key.Path.Last());
        }

        public XAxContainerItem this[HmmFileIndex key] {
            get {
                return Find(key);
            }
            set {
                TreeNode parent;
                XAxContainerItem old;

                // Compared by reference: only the NullPath array itself is skipped, not another
                // array holding the same single empty name.
                if (key.Path == NullPath) {
                    return;
                }

                // Missing groups are created, so assignment works on a new path.
                parent = FindAndCreateParent(key, true);
                var name = key.Path.Last();
                old = null;
                if (parent.Items == null) {
                    parent.Items = new Dictionary<string, XAxContainerItem>();
                }
                else {
                    old = parent.Items.GetValueOrDefault(name);
                }
                // A replaced item's page ranges are freed and its id forgotten before the new item
                // takes its name.
                if (old != null) {
                    DoRemove(old);
                }

                // A replacing item gets its id registered and its reservation released like any
                // added item.
                parent.Items[name] = value;
                RegisterItem(value);
            }
        }

        /// <summary>
        /// Register item by id and release its id reservation.
        /// </summary>
        private void RegisterItem(XAxContainerItem item) {
            IdToItem[item.Id] = item;
            ReservedIds.Remove(item.Id);
        }

        /// <summary>
        /// Get container item by id.
        /// </summary>
        /// <param name="id">hmm file id</param>
        public XAxContainerItem this[int id]
        {
            get
            {
                // An unknown id returns null instead of throwing.
                return (IdToItem.TryGetValue(id, out var found296) ? found296 : default);
            }
        }

        /// <summary>
        /// find file index of free hmm file
        /// </summary>
        public long FindFreeHmmFileID() {
            long res;
            while (true) {
                // LastID only grows, so an id freed by a removal is not handed out again by this
                // method; the loop ends at the first id neither registered nor reserved.
                res = ++LastID;
                if (!IdToItem.ContainsKey(res) && !ReservedIds.Contains(res)) { // ensure not used now and not reserved
                    // The id is reserved until an item carrying it is registered, so two callers
                    // asking before adding never get the same id.
                    ReservedIds.Add(res);
                    return res;
                }
            }
        }

        // register the ids of all container items
        public void SetAllIdsToContainerItem() {
            // Rebuilds the id map from the tree and drops any reservation for those ids.
            Root.TraverseItemsOrSubGroups(item => RegisterItem(item));
        }
    }
}
