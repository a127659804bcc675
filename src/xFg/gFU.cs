using System;
using System.Collections.Generic;

namespace xFg
{
    /// <summary>
    /// Build C's master as its callers know it: the master diagram (Masters.MasterDiagram) made
    /// for a document. Callers give it its package id (hmMk) right after making it.
    /// </summary>
    public class gFU : Masters.MasterDiagram
    {
        /// <summary>A new master with a new id and no package id yet.</summary>
        public gFU(wxsG.ixs8 document, lzI.xz1 cache) : base(Guid.NewGuid(), Guid.Empty)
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
