using System;
using System.Collections.Generic;
using System.Linq;

namespace gzw
{
    public abstract partial class qzn
    {
        private lzI.xz1 packageCache;
        private fXY.SXF storedVersion;

        /// <summary>
        /// Raised by LmMi with (package id, diagram id) pairs for the diagrams that left the
        /// package (build A: GOad's ids-changed event).
        /// </summary>
        public event EventHandler<uv8.Tvu<KeyValuePair<Guid, Guid>>> DiagramsRemoved;

        /// <summary>The package cache the package was made with; null when none was given.</summary>
        public lzI.xz1 aCAs()
        {
            return packageCache;
        }

        /// <summary>Binds a package made for a document to that document and its package cache.</summary>
        protected void BindDocument(wxsG.ixs8 document, lzI.xz1 cache)
        {
            SmMg(document);
            packageCache = cache;
        }

        /// <summary>
        /// The file format version the package was stored with: the one its stored data was last
        /// attached with, kept once the data is taken away (build A's RORG.LORJ, set by OORn). A
        /// package never loaded or saved reports the current one (lN7.TTb0).
        /// </summary>
        public override fXY.SXF LmsG()
        {
            return storedVersion ?? iNq.lN7.TTb0();
        }

        public override void AttachStoredData(Wzu.ezq data)
        {
            base.AttachStoredData(data);
            if (data != null)
            {
                storedVersion = data.smwu();
            }
        }

        /// <summary>
        /// Tells listeners that the diagrams with the given ids left this package (a removed
        /// repeater's diagrams); each id is paired with the owner's id (build A: GOad.bOaQ).
        /// </summary>
        public void LmMi(IEnumerable<Guid> diagramIds)
        {
            Guid packageId = Vmsi().WCEd();
            DiagramsRemoved?.Invoke(this, new uv8.Tvu<KeyValuePair<Guid, Guid>>(diagramIds.Select(id => new KeyValuePair<Guid, Guid>(packageId, id))));
        }

        /// <summary>The document's entry for this package; null without a document or entry.</summary>
        public vzf.wzO VmMZ()
        {
            return document?.Wm04(PackageId);
        }
    }
}
