using System;
using System.Collections.Generic;
using System.Linq;
using mAlW;
using pA5n = gxqi.Qxqy;
using UO8i;
using NA5v;
using dAPE = global::Geometry.Vector2D;
using BoundingBox = global::Quaratia.RectD;
using COnD;
using tA1v;
using kVK3 = global::Geometry.AffineTransform;
using iOnT;
using Quaratia.Constants;
using VOPp;
using gAg0;
using uOlo;
using NyIZ;
using dIDy;

namespace Quaratia.DocumentModel.Objects
{
    public partial class VectorShape : TextRectObject
    {
        public override void Dispose()
        {
            // Links are detached unless XOaW reports true.
            if (!uCEn().XOaW())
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

        private tyIX ReferenceFolder => 
            ReferencePageOrFolderId != Guid.Empty && Array.IndexOf(((DesignDocument) uCEn()).GetSitemapNodeIds(true), ReferencePageOrFolderId) > -1 
                ? ((DesignDocument)uCEn()).Sitemap.oy9h(ReferencePageOrFolderId) as tyIX
                : null;

        private void Myz3()
        {
            // At most one target is followed, and a page is preferred over a folder.
            if (ReferencePagePackageInfo != null)
            {
                myzw();
                ReferencePagePackageInfo.AmhL(GyzE);
            }
            else if (ReferenceFolder != null)
            {
                myzw();
                ReferenceFolder.TyIk(GyzE);
            }
        }
    }
}
