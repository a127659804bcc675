using System.Collections.Generic;

namespace bVY
{
    /// <summary>
    /// The free page ranges of a store's paged file, ordered by descending start page. Readable
    /// copy: Quaratia.Collections.PageRangeList.
    /// </summary>
    public class gVF
    {
        private List<VNQ.sNA> ranges = new List<VNQ.sNA>();

        public IEnumerable<VNQ.sNA> Ranges
        {
            get { return ranges; }
        }

        /// <summary>
        /// Takes the list as given, with no sorting or merging, as when it is read back from a saved
        /// header.
        /// </summary>
        internal void UT3k(List<VNQ.sNA> a)
        {
            ranges = a;
        }
    }
}
