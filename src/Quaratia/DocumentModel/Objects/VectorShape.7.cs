using System;
using System.Collections.Generic;
using System.Linq;
using pA5n = gxqi.Qxqy;
using dAPE = global::Geometry.Vector2D;
using BoundingBox = global::Quaratia.RectD;
using kVK3 = global::Geometry.AffineTransform;
using Quaratia.Constants;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        public override void Dispose()
        {
            // Links are detached unless FmMK reports true.
            if (!uCEn().FmMK())
                dyzG();

            base.Dispose();
        }

        private Guid a1xE;

        public Guid ReferencePageOrFolderId
        {
            get => a1xE;
            set
            {
                // Assigning the current id does nothing, which avoids detaching and reattaching
                // the same target.
                if (a1xE == value) return;
                // Detaching must happen while the old id is still set, because the reference
                // getters resolve through it.
                dyzG();
                a1xE = value;
                Myz3();
            }
        }


        public bool HasReferencePageOrFolder =>
            ReferencePagePackageInfo != null
            || ReferenceFolder != null;

        public string ReferencePageOrFolderName
        {
            get
            {
                // A page takes precedence over a folder. An empty string is returned when neither
                // resolves.
                return ReferencePagePackageInfo != null
                    ? ReferencePagePackageInfo.rmhH()
                    : ReferenceFolder != null
                        ? ReferenceFolder.Name
                        : string.Empty;
            }
        }

        public vzf.wzO ReferencePagePackageInfo =>
            ReferencePageOrFolderId != Guid.Empty && uCEn().Jm0O(ReferencePageOrFolderId)
                ? uCEn().Wm04(ReferencePageOrFolderId)
                : null;

        private CF1.MF5 ReferenceFolder => 
            ReferencePageOrFolderId != Guid.Empty && Array.IndexOf(((VJc.ProjectDocument) uCEn()).GetPageFolderIds(true), ReferencePageOrFolderId) > -1 
                ? ((VJc.ProjectDocument)uCEn()).Sitemap.e01r(ReferencePageOrFolderId) as CF1.MF5
                : null;

        private void Myz3()
        {
            // At most one target is followed, and a page is preferred over a folder.
            if (ReferencePagePackageInfo != null)
            {
                UpdateBrokenLinkFolder();
                ReferencePagePackageInfo.AmhL(FolderOnNameChanged);
            }
            else if (ReferenceFolder != null)
            {
                UpdateBrokenLinkFolder();
                ReferenceFolder.AddChangedHandler(FolderOnNameChanged);
            }
        }

        /// <summary>
        /// The reverse of Myz3: the change handler is removed from the page or folder that the
        /// current id resolves to.
        /// </summary>
        private void dyzG()
        {
            if (ReferencePagePackageInfo != null)
            {
                ReferencePagePackageInfo.Jmhz(FolderOnNameChanged);
            }
            else if (ReferenceFolder != null)
            {
                ReferenceFolder.RemoveChangedHandler(FolderOnNameChanged);
            }
        }

        // from VectorShape.12.cs (the readable twins of build A's GyzE and myzw)
        private void FolderOnNameChanged(object sender, System.EventArgs eventArgs)
        {
            UpdateBrokenLinkFolder();
        }

        private void UpdateBrokenLinkFolder()
        {
            Text = ReferencePageOrFolderName;
            // The readable version cleared its render cache here (ClearRenderCache), which has no
            // twin on C's model; the area is repainted instead.
            InvalidateArea();
        }
    }
}
