/*
 * Represents a design document that holds a sitemap tree, a region tree, a document reference and
 * an ordered list of library package ids. CreateNew builds a fresh document, registers four
 * library packages with both the document and the host, and only then hands the document to the
 * host. UpgradeControlLibraries adds missing packages to a document that already has libraries.
 * The link queries walk the sitemap or region tree, collect the Guid values stored at its nodes,
 * and map them back to package infos through UnOh. During loading, PreLoadComplete queues
 * base-view slices and OnLoadComplete applies cached type names once.
 */
namespace CRD {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Quaratia.DocumentModel;
    using Quaratia.DocumentModel.Saving;

    using DesignDocumentType = Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType;

    public class DesignDocument : mryS.bryn {
        #region Fields

        private FIZ.BIB documentReference;

        private Guid hiFidelityMasterId;
        private Guid loFidelityMasterId;
        private Guid offlineLibraryId;
        /// <summary>
        /// Package ids in the order they were added; AddPackage does not check for duplicates, and
        /// List.Remove in RemovePackage drops only the first match.
        /// </summary>
        private readonly List<Guid> libraries;

        private KIJ.gIo sitemap;

        private a9G.P9q region;

        private readonly EventHandlerSet controlLibraryChangedHandlers;
        
        public bool IsMarked;

        /// <summary>
        /// When set, PreLoadComplete copies base-view slices from the document reference into the
        /// first adaptive view set.
        /// </summary>
        private bool upgradeBaseViewSlices;

        /// <summary>
        /// Type names keyed by package id, applied by OnLoadComplete and then set to null so they
        /// are applied only once.
        /// </summary>
        private Dictionary<Guid, string> pendingTypeNames;
        #endregion

        #region Properties

        public FIZ.BIB DocumentReference {
            get { return documentReference; }
            private set {
                documentReference = value;
            }
        }

        public Guid HiFidelityMasterId {
            get { return hiFidelityMasterId; }
            set {
                hiFidelityMasterId = value;
            }
        }

        public Guid LoFidelityMasterId {
            get { return loFidelityMasterId; }
            set {
                loFidelityMasterId = value;
            }
        }

        public Guid OfflineLibraryId {
            get { return offlineLibraryId; }
            set {
                offlineLibraryId = value;
            }
        }

        /// <summary>
        /// Enumerates the IDs of the library packages
        /// </summary>
        public IEnumerable<Guid> Libraries {
            get { return this.libraries; }
        }

        public IEnumerable<MzC.xzO> LibraryInfos {
            // Lazy projection: each enumeration looks every id up again through UnOh, so a query
            // made after AddPackage sees the new package.
            get { return this.Libraries.Select(UnOh); }
        }

        public KIJ.gIo Sitemap {
            get { return sitemap; }
            set {
                sitemap = value;
            }
        }

        public a9G.P9q Region {
            get { return region; }
            private set {
                region = value;
            }
        }

        /// <summary>
        /// Page ids referenced in the site map
        /// </summary>
        public Guid[] LinkablePageIds {
            get { return GetLinkableGuids(false); }
        }

        /// <summary>
        /// Ids referenced in the region tree
        /// </summary>
        public Guid[] RegionLinkIds {
            get {
                var linkIds = new ArrayList();
                s9X.g9f[] childNodes = this.Region.Tree.RguZ();
                // The loop reads childNodes[1] through childNodes[Length-1] and skips the first
                // node RguZ returns; with four nodes it reads indexes 1, 2 and 3, and with zero or
                // one node it reads none. Plain Guid values are kept as they are, region folder
                // summaries contribute their PackageId, and other values are ignored. The array is
                // rebuilt on every access.
                for (var i = 0; i < childNodes.Length - 1; i++) {
                    var obj = this.Region.agJs(childNodes[i + 1]);
                    if (obj is Guid) {
                        linkIds.Add((Guid)obj);
                    } else if (obj is RegionFolderSummary folderSummary) {
                        linkIds.Add(folderSummary.PackageId);
                    }
                }
                return (Guid[])linkIds.ToArray(typeof(Guid));
            }
        }

        public override string TypeName {
            get { return fraD.xraI.qESJ(291694); }
        }

        #endregion

        #region ctors
        /// <summary>
        /// Sets up only the library list and the handler set; the sitemap, region and document
        /// reference are not created by this constructor.
        /// </summary>
        public DesignDocument(Guid supportId, Guid id)
            : base(supportId, id) {
            
            this.libraries = new List<Guid>();
            this.controlLibraryChangedHandlers = new EventHandlerSet();
        }

        /// <param name="doc">Type of document, see constructors of specific doc types</param>
        /// <param name="file">File to load, null means Untitled document</param>
        public DesignDocument(DesignDocumentType doc, string file)
            : base(doc, file) {
            
            this.libraries = new List<Guid>();
            this.controlLibraryChangedHandlers = new EventHandlerSet();

            // The new sitemap gets one root node with a fresh Guid, labelled with the resource
            // string for a missing sitemap file.
            KIJ.gIo sitemap = new KIJ.gIo(this);
            var root = sitemap.SgJf(null, sitemap.Tree, 0, Guid.NewGuid());
            sitemap.dFZx(root, Quaratia.Resources.Strings.No_SiteMapFile);
            this.Sitemap = sitemap;

            Region = new a9G.P9q(this);

            // Registers the ID annotation fields and the ID global variable, each as text with an
            // empty default value.
            DiagramObjectAnnotationFieldSet.Create().AddIfAbsent(Quaratia.Resources.Strings.ID_ANNOTATION, Quaratia.Platform.DocumentDataType.Text, string.Empty);
            PageFragmentAnnotationFieldSet.Create().AddIfAbsent(Quaratia.Resources.Strings.REUSE_ID_ANNOTATION, Quaratia.Platform.DocumentDataType.Text, string.Empty);
            GlobalVariableSet.AddIfAbsent(Quaratia.Resources.Strings.ID_GLOBAL_VARIABLE, string.Empty);

            // The document reference is filled through GenerateDefault before it is assigned to
            // the property.
            var lib = new FIZ.BIB(this);
            lib.GenerateDefault(true);

            DocumentReference = lib;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates a new document with the default libraries and makes it the host's document.
        /// </summary>
        public static void CreateNew(object host, DesignDocumentType type, string file = null) {
            ((DocumentHost)host).CloseDocument();
            // Each of the four library blocks follows the same order: register the package with
            // YnO9, store its id in the matching field where there is one, add it to the library
            // list, then open it in the host. The sketch library's id is kept only in the list.
            // The host's old document is closed before this point, and the new one is set on the
            // host only after all four packages are open.
            var doc = new DesignDocument(type, file);

            using (var hiFidelityLibrary = new HumanInterfaceLibraryInfo(doc)) {
                doc.YnO9(hiFidelityLibrary.PackageId, hiFidelityLibrary.TypeName, DfF.nf1.i2JE(fraD.xraI.qESJ(291608)));
                doc.HiFidelityMasterId = hiFidelityLibrary.PackageId;
                doc.AddPackage(hiFidelityLibrary.PackageId);
                ((DocumentHost)host).OpenPackage(hiFidelityLibrary, null);
            }

            using (var liteLibrary = new LiteLibraryInfo(doc)) {
                doc.YnO9(liteLibrary.PackageId, liteLibrary.TypeName, DfF.nf1.i2JE(fraD.xraI.qESJ(291624)));
                doc.LoFidelityMasterId = liteLibrary.PackageId;
                doc.AddPackage(liteLibrary.PackageId);
                ((DocumentHost)host).OpenPackage(liteLibrary, null);
            }

            using (var sketchLibrary = new SketchLibraryInfo(doc)) {
                doc.YnO9(sketchLibrary.PackageId, sketchLibrary.TypeName, DfF.nf1.i2JE(fraD.xraI.qESJ(291648)));
                doc.AddPackage(sketchLibrary.PackageId);
                ((DocumentHost)host).OpenPackage(sketchLibrary, null);
            }

            using (var offlineLibrary = new OfflineLibraryInfo(doc)) {
                doc.YnO9(offlineLibrary.PackageId, offlineLibrary.TypeName, DfF.nf1.i2JE(fraD.xraI.qESJ(291676)));
                doc.OfflineLibraryId = offlineLibrary.PackageId;
                doc.AddPackage(offlineLibrary.PackageId);
                ((DocumentHost)host).OpenPackage(offlineLibrary, null);
            }

            ((DocumentHost)host).SetDocument(doc, DocumentChangeAction.FileLoad, false, true);
        }

        public void AddPackage(Guid packageId) {
            libraries.Add(packageId);
        }

        /// <summary>
        /// Removes the id from the list first and then passes it to bnOf; an id that is not in the
        /// list still reaches bnOf.
        /// </summary>
        public void RemovePackage(Guid toRemove) {
            libraries.Remove(toRemove);
            bnOf(toRemove);
        }

        /// <summary>
        /// Gives the control library packages new ids and relinks them in the sitemap.
        /// </summary>
        public void RefreshControlLibraries() {
            // Iterates a copy of qnOK() so that the bnOf and GnOT calls inside the loop change the
            // source collection and not the sequence being enumerated. Only infos whose fnrt()
            // equals one of the two strings from fraD.xraI.qESJ are processed.
            foreach (var info in new List<MzC.xzO>(qnOK())) {
                if (!info.fnrt().Equals(fraD.xraI.qESJ(13500)) && !info.fnrt().Equals(fraD.xraI.qESJ(2338))) {
                    continue;
                }
                // The old id is captured before RegenerateId so the sitemap node can still be
                // found by it; LFif then points that node at the new id.
                var packageId = info.PackageId;
                bnOf(packageId);
                info.RegenerateId();
                GnOT(info);
                var node = this.Sitemap.TgJU(packageId);
                this.Sitemap.LFif(node, info.PackageId);
            }
            // Raised once after the loop, even when no package matched.
            OnControlLibraryChanged(EventArgs.Empty);
        }

        public event EventHandler ControlLibraryChanged {
            add {
                this.controlLibraryChangedHandlers.Add(value, true);
            }
            remove {
                this.controlLibraryChangedHandlers.Remove(value);
            }
        }

        protected void OnControlLibraryChanged(EventArgs e) {
            this.controlLibraryChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Disposes the sitemap and region before the base object.
        /// </summary>
        public override void Dispose() {
            this.Sitemap.Dispose();
            this.Region.Dispose();
            base.Dispose();
        }
        #endregion

        /// <summary>
        /// Returns true if the specified library id is being used in the sitemap
        /// </summary>
        /// <param name="libraryId"></param>
        /// <returns></returns>
        public bool IsArtifactLibraryInUse(Guid libraryId) {
            // Checks page ids only, because LinkablePageIds leaves folder ids out.
            return Array.IndexOf(LinkablePageIds, libraryId) > -1;
        }

        /// <summary>
        /// Returns the page or folder ids that are referenced in the site map
        /// </summary>
        /// <param name="includeFolders">If set true then folder ids are returned as well</param>
        public Guid[] GetLinkableGuids(bool includeFolders = false) {
            var linkIds = new ArrayList();
            s9X.g9f[] childNodes = Sitemap.Tree.RguZ();
            // Uses the same traversal as RegionLinkIds and also skips the first node from RguZ.
            // Folder summaries are added as their FolderId only when includeFolders is true.
            for (var i = 0; i < childNodes.Length - 1; i++) {
                var obj = Sitemap.agJs(childNodes[i + 1]);
                if (obj is Guid) {
                    linkIds.Add((Guid)obj);
                } else if (includeFolders && obj is PageFolderSummaryInfo folderSummary) {
                    linkIds.Add(folderSummary.FolderId);
                }
            }
            return (Guid[])linkIds.ToArray(typeof(Guid));
        }

        /// <summary>
        /// Returns true if the specified id is referenced in the region tree
        /// </summary>
        public bool IsIdInRegion(Guid pageId) {
            return Array.IndexOf(RegionLinkIds, pageId) > -1;
        }

        /// <summary>
        /// Returns the site map ids whose package holds the page,
        /// as a dictionary of package name and id
        /// </summary>
        public Dictionary<string, Guid> GetSitemapPageLinkIds(Guid pageId) {
            Dictionary<string, Guid> dictionary = new Dictionary<string, Guid>();
            // Read once into a local because LinkablePageIds rebuilds its array on each access.
            // Keys are package names from jnjj(), so if two linked packages with the same name
            // both hold the page, the id that comes later in tree order replaces the earlier one.
            Guid[] linkableGuids = LinkablePageIds;
            for (int i = 0; i < linkableGuids.Length; i++) {
                Guid guid = linkableGuids[i];
                MzC.xzO fileInfo = UnOh(guid);
                if (fileInfo.HasPage(pageId)) {
                    dictionary[fileInfo.jnjj()] = guid;
                }
            }
            
            return dictionary;
        }

        /// <summary>
        /// Returns the region tree ids whose package holds the page,
        /// as a dictionary of package name and id.
        /// </summary>
        public Dictionary<string, Guid> GetRegionPageLinkIds(Guid pageId) {
            Dictionary<string, Guid> dictionary = new Dictionary<string, Guid>();
            // Mirrors GetSitemapPageLinkIds over the region tree, including the rule that a later
            // id with the same package name overwrites an earlier one.
            Guid[] array = RegionLinkIds;
            for (int i = 0; i < array.Length; i++) {
                Guid guid = array[i];
                MzC.xzO fileInfo = UnOh(guid);
                if (fileInfo.HasPage(pageId)) {
                    dictionary[fileInfo.jnjj()] = guid;
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Attaches the adaptive image slices to the document during the load operation
        /// </summary>
        public override void PreLoadComplete() {
            base.PreLoadComplete();
            // Returns early unless the upgrade flag is set and at least one adaptive view set
            // exists; only the first view set receives slices.
            if (!this.upgradeBaseViewSlices || !this.AdaptiveViewSets.Any()) {
                return;
            }
            var viewSet = this.AdaptiveViewSets.First();
            var slices = new List<DocumentReferenceView>();
            foreach (var slice in this.DocumentReference.GetAdaptiveViewSlices()) {
                // Copies only base-view slices, each rebuilt as a DocumentReferenceView with its
                // orientation, value and content.
                if (slice.ViewId == AdaptiveView.BaseViewId) {
                    slices.Add(new DocumentReferenceView(this, slice.Orientation, slice.Value, viewSet.Id, AdaptiveView.BaseViewId, slice.GetContent()));
                }
            }
            // Pending slices are added only when at least one base-view slice was found.
            if (slices.Any()) {
                this.DocumentReference.AddPendingAdaptiveViewSlices(slices);
            }
        }

        /// <summary>
        /// Called at the end of the file load operation to connect cached data
        /// </summary>
        protected override void OnLoadComplete() {
            base.OnLoadComplete();
            // Null means there is nothing to apply. After each cached name is passed through fnrz
            // to the package info for its id, the cache is cleared.
            if (this.pendingTypeNames != null) {
                foreach (KeyValuePair<Guid, string> keyValuePair in this.pendingTypeNames) {
                    this.UnOh(keyValuePair.Key).fnrz(keyValuePair.Value);
                }
                this.pendingTypeNames = null;
            }
        }

        public void UpgradeControlLibraries(sHu.JHH<SzW.rz2> addPackage) {
            // A document with no libraries is left unchanged.
            if (this.Libraries.Any()) {
                // When no library's fnrt() equals DJPacksName, adds a lite library and makes it
                // the low-fidelity master; its id enters the list before the addPackage callback
                // runs.
                if (!this.LibraryInfos.Any((MzC.xzO info) => info.fnrt() == Quaratia.Resources.Strings.DJPacksName)) {
                    Log.Verbose("DJPacks upgrade");
                    var liteLibraryInfo = new LiteLibraryInfo(this);
                    this.YnO9(liteLibraryInfo.PackageId, liteLibraryInfo.TypeName, DfF.nf1.i2JE(fraD.xraI.qESJ(292440)));
                    this.AddPackage(liteLibraryInfo.PackageId);
                    addPackage(liteLibraryInfo);
                    this.LoFidelityMasterId = liteLibraryInfo.PackageId;
                }
                // This query runs after any lite library has been added, because LibraryInfos is
                // evaluated lazily.
                MzC.xzO sitemapFileInfo = this.LibraryInfos.FirstOrDefault((MzC.xzO info) => info.fnrt() == Quaratia.Resources.Strings.UXLibraryName);
                // Without a library named UXLibraryName, adds a new offline library, makes it
                // OfflineLibraryId, and returns.
                if (sitemapFileInfo == null) {
                    Log.Verbose("Sketch upgrade");
                    var offlineLibraryInfo = new OfflineLibraryInfo(this);
                    this.YnO9(offlineLibraryInfo.PackageId, offlineLibraryInfo.TypeName, DfF.nf1.i2JE(fraD.xraI.qESJ(291676)));
                    this.AddPackage(offlineLibraryInfo.PackageId);
                    addPackage(offlineLibraryInfo);
                    this.OfflineLibraryId = offlineLibraryInfo.PackageId;
                    return;
                }
                // Otherwise, an unset OfflineLibraryId, or one that UnOh cannot resolve, is
                // pointed at the found library; a resolvable id is left unchanged.
                if (this.OfflineLibraryId == Guid.Empty || this.UnOh(this.OfflineLibraryId) == null) {
                    Log.Verbose("UX upgrade");
                    this.OfflineLibraryId = sitemapFileInfo.PackageId;
                }
            }
        }

        /// <summary>
        /// Returns what jnjj() gives for the package info that UnOh finds for the id.
        /// </summary>
        private string GetLibraryName(Guid id) {
            return UnOh(id).jnjj();
        }
    }
}
