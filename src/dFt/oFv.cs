using System;
using System.IO;
using wxDc;
using yFn;
using Lcp;
using CmB;
using Hwj;
using qoX;
using Ww8;
using cmL = global::Quaratia.Platform.ObjectPersistence;
using PVM;
using GVD;
using AppRuntime;
using ox7b;

namespace dFt
{
    public class oFv : SFf
    {
        JcW inner = null;

        public oFv(Guid siteMap, Guid package) : base(siteMap, package) { }

        /// <summary>
        /// A new page of the document with a new id and a new package id; a caller that loads a
        /// stored page gives it that package id (hmMk), as for the master (xFg.gFU).
        /// </summary>
        public oFv(wxsG.ixs8 document, lzI.xz1 cache) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            BindDocument(document, cache);
        }

        public override string TypeName
        {
            get { return $"{FxDB.bJku(13500)}"; }
        }

        public JcW SitemapInner
        {
            get { return inner; }
            set { inner = value; }
        }

        static kmo GetFolderId(object mockup, Guid id)
        {
            kmo folderId = null;

            // The stream may be null when the entry is absent; the method then returns null
            // instead of throwing.
            using (Stream xmlInfoStream
                = rwa.Rs58(((Dop)mockup).g09R(), id, Guid.Empty, FxDB.bJku(42134)))
            {
                if (xmlInfoStream != null)
                {
                    // Loads at 96 as the second argument; GetDesignType uses the same value, so
                    // both reads are read the same way.
                    folderId = (kmo)cmL.Load(xmlInfoStream, 96d, false);
                }
            }

            return folderId;
        }

        /// <summary>
        /// Same entry and loading as GetFolderId, but read through the MVi interface instead of
        /// rwa.Rs58.
        /// </summary>
        static kmo GetDesignType(object mockup, Guid id)
        {
            kmo designType = null;
            using (Stream xmlInfoStream
                = ((MVi)mockup).NC5e(EwC.Gsew(id, Guid.Empty, FxDB.bJku(42134))))
            {
                if (xmlInfoStream != null)
                {
                    designType = (kmo)cmL.Load(xmlInfoStream, 96d, false);
                }
            }

            return designType;
        }

        public override void LoadObjectData()
        {
            // The inner sitemap has to be set before base.LoadObjectData runs, because the
            // overrides below consult it.
            SitemapInner = d0xR(GetDesignType(Lmsk().omwB().Lmyx(), PackageId), LmsG(), true);

            base.LoadObjectData();
        }

        public static IImage LoadLibrarySitemap(object mockup, Guid id)
        {
            using (Stream libSiteMapStream = ((dVe)mockup).NC5e(new string[] { id.ToString(FxDB.bJku(50340)), FxDB.bJku(223802) }))
            {
                // Library and mockup sitemaps go through the same reader with the same flags; both
                // return null when the stream is missing.
                if (libSiteMapStream != null)
                    return AppHost.DebugConsole.rCxk(libSiteMapStream, false, true);
            }
            return null;
        }

        public static IImage LoadMockupSitemap(object mockup, Guid id)
        {
            using (Stream sitemapStream = rwa.Rs58(((Dop)mockup).g09R(), id, Guid.Empty, FxDB.bJku(223802)))
            {
                if (sitemapStream != null)
                    return AppHost.DebugConsole.rCxk(sitemapStream, false, true);
            }
            return null;
        }

        /// <summary>
        /// The library tile image of the page (a library document's page, as CGA lists them): the
        /// icon stored with the page (LoadMockupSitemap), or else the page drawn into a 50 by 50
        /// thumbnail, the tile size the image library (TGH.zGd) uses too. Without throwOnError a
        /// page that cannot be read gives null, as the image library's dC6l does.
        /// </summary>
        public static IImage F0xx(object mockup, Guid id, FGa.TGu library, bool throwOnError)
        {
            return LoadPageImage(mockup, id, new global::Quaratia.SizeD(50d, 50d), throwOnError);
        }

        /// <summary>
        /// F0xx for high-DPI screens: the stored icon, or else the page drawn at twice the tile
        /// size.
        /// </summary>
        public static IImage i0xg(object mockup, Guid id, bool throwOnError)
        {
            return LoadPageImage(mockup, id, new global::Quaratia.SizeD(100d, 100d), throwOnError);
        }

        private static IImage LoadPageImage(object mockup, Guid id, global::Quaratia.SizeD thumbnailSize, bool throwOnError)
        {
            try
            {
                IImage icon = LoadMockupSitemap(mockup, id);
                if (icon != null)
                {
                    return icon;
                }
                SFf page = ((Dop)mockup).a0d8(id, FxDB.bJku(13500)) as SFf;
                if (page == null)
                {
                    return null;
                }
                page.s0xj(true, false, false, true);
                return page.g0xe(thumbnailSize, true);
            }
            catch (Exception) when (!throwOnError)
            {
                return null;
            }
        }

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
        }

        public override bool sCab()
        {
            // The inner sitemap flag alone can make this true; otherwise the base result decides.
            if (SitemapInner != null && SitemapInner.IsStart)
                return true;

            return base.sCab();
        }

        public override void tCaO(bool value)
        {
            // The value is passed to the inner sitemap as well as to the base, so both stay in
            // step.
            if (SitemapInner != null)
                SitemapInner.IsStart = value;

            base.tCaO(value);
        }
    }
}
