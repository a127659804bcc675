using System.Collections.Generic;

namespace AVV
{
    /// <summary>
    /// A store's header: the root group of its file tree, the free page ranges, and an index of
    /// the files by id. Build B holds it as Kf3.vfG.
    /// </summary>
    public class qVP
    {
        private cVI.aV1 root = new cVI.aV1();
        private Quaratia.Collections.PageRangeList heap = new Quaratia.Collections.PageRangeList();
        private readonly Dictionary<long, XVU.lVX> idToItem = new Dictionary<long, XVU.lVX>();

        public cVI.aV1 Root
        {
            get { return root; }
            set { root = value; }
        }

        public Quaratia.Collections.PageRangeList Heap
        {
            get { return heap; }
            set { heap = value; }
        }

        /// <summary>
        /// Rebuilds the id index from every file in the tree, as after loading. A group's files
        /// come before its child groups'; a later file with the same id replaces the earlier one.
        /// </summary>
        public void dTkf()
        {
            idToItem.Clear();
            IndexGroup(root);
        }

        private void IndexGroup(cVI.aV1 group)
        {
            // Null Items or ChildGroups are skipped, as the reader leaves them null when absent.
            if (group.Items != null)
            {
                foreach (XVU.lVX item in group.Items.Values)
                {
                    idToItem[item.Id] = item;
                }
            }
            if (group.ChildGroups != null)
            {
                foreach (cVI.aV1 child in group.ChildGroups.Values)
                {
                    IndexGroup(child);
                }
            }
        }
    }
}
