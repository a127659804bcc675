using System;
using System.Collections.Generic;

namespace xFg
{
    /// <summary>
    /// Build C's master as its callers know it: the master diagram (Masters.MasterDiagram) made
    /// for a document. A caller that loads a stored master gives it that package id (hmMk).
    /// </summary>
    public class gFU : Masters.MasterDiagram
    {
        /// <summary>A new master with a new id and a new package id.</summary>
        public gFU(wxsG.ixs8 document, lzI.xz1 cache) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            BindDocument(document, cache);
        }

        /// <summary>The events this master raises (GetRaisedEvents).</summary>
        public IEnumerable<Quaratia.DocumentModel.Interaction.IxRaisedEventInfo> r0O0()
        {
            return GetRaisedEvents();
        }
    }
}
