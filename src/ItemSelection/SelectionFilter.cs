/*
 * Decides per page and per item whether content is included. Pages absent from the filtered set
 * let every item through, while on a filtered page only items in the included set pass. The
 * constructor starts all three collections empty, so by default everything is included. Each
 * setter copies the incoming sequence into a fresh collection. Settings, Items, Name and the
 * option flags are only carried alongside and play no part in either check.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;
using pJE;
using YJv;
using DiagramObject = global::Quaratia.DocumentModel.Objects.DiagramObject;

namespace ItemSelection
{
    /// <summary>
    /// Selects which pages and items are included.
    /// </summary>
    public class SelectionFilter
    {
        /// <summary>
        /// Exposed only through PageIds and not consulted by IsIncluded or IsFiltered.
        /// </summary>
        private List<Guid> pageIds;
        private List<Guid> filteredPageIds;
        private OrderedSet<Guid> includedItemIds;

        public SelectionFilter()
        {
            pageIds = new List<Guid>(0);
            filteredPageIds = new List<Guid>(0);
            // OrderedSet drops duplicate ids and gives set-based lookup for IsIncluded.
            includedItemIds = new OrderedSet<Guid>();
        }

        public OutputSettings Settings { get; set; }

        public IEnumerable<Guid> PageIds
        {
            get { return pageIds; }
            set { pageIds = new List<Guid>(value); }
        }

        public IEnumerable<Guid> IncludedItemIds
        {
            // Write-only. The sequence is copied, so later changes to the caller's sequence do not
            // affect this filter.
            set { includedItemIds = new OrderedSet<Guid>(value); }
        }

        public IEnumerable<Guid> FilteredPageIds
        {
            set { filteredPageIds = new List<Guid>(value); }
        }

        /// <summary>
        /// Example: if pageId is not in filteredPageIds, the result is true whatever itemId is; if
        /// the page is filtered, the result depends only on whether itemId was supplied to
        /// IncludedItemIds.
        /// </summary>
        public bool IsIncluded(Guid pageId, Guid itemId)
        {
            if (!filteredPageIds.Contains(pageId))
            {
                return true;
            }
            return includedItemIds.Contains(itemId);
        }

        public bool IsFiltered(Guid pageId)
        {
            return filteredPageIds.Contains(pageId);
        }

        public IEnumerable<DiagramObject> Items { get; set; }

        public string Name { get; set; }

        public bool Option1 { get; set; }

        public bool Option2 { get; set; }

        public bool Option3 { get; set; }

        public bool Option4 { get; set; }

        public bool Option5 { get; set; }

        public bool Option6 { get; set; }
    }
}
