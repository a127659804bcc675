using DINx;
using pIcB;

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
    }
}
