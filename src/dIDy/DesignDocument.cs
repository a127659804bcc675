/*
 * Keeps a design document's sitemap, package tree, settings and ordered list of package ids, plus
 * the ids of its sitemap, masters and prototypes packages. The name-based constructor builds a
 * sitemap with one home node, a package tree, default annotation fields, a global variable and
 * settings. CreateNewDocument then adds four packages through the document manager and finishes
 * with an xyml call. GetPageIds and GetPackageTreeIds walk their trees, skipping the first node,
 * and the by-name lookups build on them through gODS. ReloadMastersAndPrototypes and
 * EnsureRequiredPackages find packages by comparing fOl5 results with resource package names, and
 * the reload raises the packages-changed event for subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Platform;
using Quaratia.Platform.Annotation;
using Quaratia.Platform.Data;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Saveable.PiShelf;
using Quaratia.Platform.Saveable.Project;
using Quaratia.Platform.Saveable.Version;

using Quaratia.DocumentModel.Annotations;
using Quaratia.DocumentModel.Base;
using Quaratia.DocumentModel.Enums.OnDemand;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform.Collections;

using Quaratia.Core.ContentUpgrader.Upgraders.Vanaheim;

namespace dIDy {
    /// <summary>
    /// The id-based constructor leaves sitemap, package tree and settings null, while Dispose calls
    /// into Sitemap and the package tree, so both must be assigned before the document is disposed.
    /// </summary>
    public class DesignDocument: uODH.DOD9 {
        private IysG.pys3 settings;

        private Guid sitemapPackageId;
        private Guid mastersPackageId;
        private Guid prototypesPackageId;
        /// <summary>
        /// Order of insertion is the order GetPackageInfos yields; AddPackageId does no duplicate
        /// check, so an id added twice appears twice.
        /// </summary>
        private readonly List<Guid> packageIds;
        private ay9O.Ry9U sitemap;
        private IyyN.Byyg packageTree;
        /// <summary>
        /// Handlers are added with a second argument of true and raised only from
        /// OnPackagesChanged, which ReloadMastersAndPrototypes calls once at its end.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent packagesChangedHandlers;
        public bool IsMarked;
        /// <summary>
        /// QLCB copies ruler guides to the first adaptive view set only while this flag is true.
        /// </summary>
        private bool upgradeAdaptiveViews;
        /// <summary>
        /// Read and cleared by yLCi, so each pending name is applied at most once.
        /// </summary>
        private Dictionary<Guid, string> pendingPackageNames;

        public DesignDocument(Guid id, Guid ownerId)
            : base(id, ownerId) {
            this.packageIds = new List<Guid>();
            this.packagesChangedHandlers = new pIyO.SimpleWeakEvent();
        }

        public DesignDocument(DesignDocumentType type, string name)
            : base(type, name) {
            this.packageIds = new List<Guid>();
            this.packagesChangedHandlers = new pIyO.SimpleWeakEvent();
            // A fresh sitemap gets one node from fy9n, called with a null first argument, the
            // tree, index 0 and a new Guid; oLCM then gives that node the generated home artboard
            // name.
            ay9O.Ry9U newSitemap = new ay9O.Ry9U(this);
            byyy.NyyI homeNode = newSitemap.fy9n(null, newSitemap.Tree, 0, Guid.NewGuid());
            newSitemap.oLCM(homeNode, Resources.AppMessages.GetUIHomeArtboardGeneratedName());
            this.Sitemap = newSitemap;
            this.SetPackageTree(new IyyN.Byyg(this));
            // Both the diagram-object and page-fragment field sets receive the same text field
            // named by the transparent background color resource, with an empty default.
            this.DiagramObjectAnnotationFieldSet.kAsP()
                .yA9v(Resources.AppMessages.TransparentBackgroundColor, DocumentDataType.Text, string.Empty);
            this.PageFragmentAnnotationFieldSet.kAsP()
                .yA9v(Resources.AppMessages.TransparentBackgroundColor, DocumentDataType.Text, string.Empty);
            this.GlobalVariableSet.VOWd(Resources.AppMessages.GlobalVariableDefaultValueType, string.Empty);
            // tysS(true) is applied to the new settings before they are stored through
            // SetSettings.
            IysG.pys3 newSettings = new IysG.pys3(this);
            newSettings.tysS(true);
            this.SetSettings(newSettings);
        }

        public IysG.pys3 GetSettings() {
            return this.settings;
        }

        private void SetSettings(IysG.pys3 value) {
            this.settings = value;
        }

        public System.Guid GetSitemapPackageId() {
            return this.sitemapPackageId;
        }

        public void SetSitemapPackageId(Guid value) {
            this.sitemapPackageId = value;
        }

        public System.Guid GetMastersPackageId() {
            return this.mastersPackageId;
        }

        public void SetMastersPackageId(Guid value) {
            this.mastersPackageId = value;
        }

        public System.Guid GetPrototypesPackageId() {
            return this.prototypesPackageId;
        }

        public void SetPrototypesPackageId(Guid value) {
            this.prototypesPackageId = value;
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so callers see later adds and removals.
        /// </summary>
        public IEnumerable<Guid> GetPackageIds() {
            return this.packageIds;
        }

        // The names below are the ones the A-build callers use; each forwards to the readable member.
        public IEnumerable<Guid> fIDh() {
            return this.GetPackageIds();
        }

        public void JIDO(Guid packageId) {
            this.AddPackageId(packageId);
        }

        /// <summary>
        /// The projection is lazy: each enumeration calls gODS again for every id, which is why
        /// ReloadMastersAndPrototypes snapshots it into a list before looping.
        /// </summary>
        public IEnumerable<uOlo.mOlh> GetPackageInfos() {
            return
                this.packageIds
                    .Select((packageId) =>
                                this.gODS(packageId));
        }

        public ay9O.Ry9U Sitemap {
            get {
                return this.sitemap;
            }

            set {
                this.sitemap = value;
            }
        }

        public IyyN.Byyg GetPackageTree() {
            return this.packageTree;
        }

        private void SetPackageTree(IyyN.Byyg value) {
            this.packageTree = value;
        }

        public Guid[] GetPageIds() {
            return this.GetSitemapNodeIds();
        }

        public Guid[] GetPackageTreeIds() {
            ArrayList ids = new ArrayList();
            // The loop reads nodes[i + 1], skipping index 0; with four nodes it reads values of
            // nodes 1 to 3, and with an empty array the bound is -1 so the result is empty.
            byyy.NyyI[] nodes = this.GetPackageTree().Tree.lyyt();
            for (var i = 0; i < (nodes.Length - 1); i++) {
                byyy.NyyI node = nodes[i + 1];
                object value = this.GetPackageTree().dy9E(node);
                // Tree values are either a bare Guid or a MasterEvents.MasterRootObject entry whose PackageId is
                // taken; any other value type is left out of the result.
                if (value is Guid) {
                    ids.Add((Guid)value);
                } else if (value is MasterEvents.MasterRootObject) {
                    Guid packageId = ((MasterEvents.MasterRootObject)value).PackageId;
                    ids.Add(packageId);
                }
            }
            return (Guid[])ids.ToArray(typeof(Guid));
        }

        public void AddPackagesChangedHandler(EventHandler handler) {
            // Registration passes true as the second argument; RemovePackagesChangedHandler must
            // be given the same delegate to detach it.
            this.packagesChangedHandlers.Add(handler, true);
        }

        public void RemovePackagesChangedHandler(EventHandler handler) {
            this.packagesChangedHandlers.Remove(handler);
        }

        protected void OnPackagesChanged(EventArgs e) {
            this.packagesChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Sitemap and package tree are disposed before base.Dispose runs.
        /// </summary>
        public override void Dispose() {
            this.Sitemap.Dispose();
            this.GetPackageTree().Dispose();
            base.Dispose();
        }

        public static void CreateNewDocument(object documentManager, DesignDocumentType type, string name = null) {
            ((Jymw.IymE)documentManager).kymt();
            DesignDocument document = new DesignDocument(type, name);
            // Each package is created, registered through pODe with its resource name, recorded in
            // packageIds and passed to gymp, then disposed when its using block ends; packageIds
            // ends up ordered sitemap, masters, library, prototypes.
            using (D1Fz.b1Fp sitemapPackage = new D1Fz.b1Fp(document)) {
                document.pODe(sitemapPackage.PackageId, sitemapPackage.TypeName, Resources.AppMessages.PackageNameSitemap);
                document.SetSitemapPackageId(sitemapPackage.PackageId);
                document.AddPackageId(sitemapPackage.PackageId);
                ((Jymw.IymE)documentManager).gymp(sitemapPackage, null);
            }
            using (Q1iz.O1ip mastersPackage = new Q1iz.O1ip(document)) {
                document.pODe(mastersPackage.PackageId, mastersPackage.TypeName, Resources.AppMessages.PackageNameMasters);
                document.SetMastersPackageId(mastersPackage.PackageId);
                document.AddPackageId(mastersPackage.PackageId);
                ((Jymw.IymE)documentManager).gymp(mastersPackage, null);
            }
            // The library package gets no dedicated id field, so it can be reached only through
            // packageIds or its name.
            using (L1LY.R1LB libraryPackage = new L1LY.R1LB(document)) {
                document.pODe(libraryPackage.PackageId, libraryPackage.TypeName, Resources.AppMessages.PackageNameLibrary);
                document.AddPackageId(libraryPackage.PackageId);
                ((Jymw.IymE)documentManager).gymp(libraryPackage, null);
            }
            using (LyLG.vyL3 prototypesPackage = new LyLG.vyL3(document)) {
                document.pODe(prototypesPackage.PackageId, prototypesPackage.TypeName, Resources.AppMessages.PackageNamePrototypes);
                document.SetPrototypesPackageId(prototypesPackage.PackageId);
                document.AddPackageId(prototypesPackage.PackageId);
                ((Jymw.IymE)documentManager).gymp(prototypesPackage, null);
            }
            ((Jymw.IymE)documentManager).xyml(document, DocumentChangeAction.FileLoad, false, true);
        }

        public void AddPackageId(Guid packageId) {
            this.packageIds.Add(packageId);
        }

        public void RemovePackage(Guid packageId) {
            // List.Remove drops only the first matching id and does nothing if it is absent; WODl
            // is called either way.
            this.packageIds.Remove(packageId);
            this.WODl(packageId);
        }

        public void ReloadMastersAndPrototypes() {
            // Only packages whose fOl5 result equals the masters or prototypes resource name are
            // processed; all others are skipped.
            foreach (uOlo.mOlh info in new List<uOlo.mOlh>(this.GetPackageInfos())) {
                if (!info.fOl5().Equals(Resources.AppMessages.PackageNameMasters)
                    && !info.fOl5().Equals(Resources.AppMessages.PackageNamePrototypes)) {
                    continue;
                }
                // packageId is captured before WODl, cOl0 and yODa, while info.PackageId is read
                // again afterwards, so qy9d finds the node by the id held before the reload and
                // KL6B receives the id the info holds after it.
                Guid packageId = info.PackageId;
                this.WODl(packageId);
                info.cOl0();
                this.yODa(info);
                byyy.NyyI node = this.Sitemap.qy9d(packageId);
                this.Sitemap.KL6B(node, info.PackageId);
            }
            // The event fires once after the loop, even when no masters or prototypes package was
            // found.
            this.OnPackagesChanged(EventArgs.Empty);
        }

        public bool ContainsPage(Guid id) {
            // Rebuilds the page id array on each call and scans it linearly.
            return (Array.IndexOf(this.GetPageIds(), id) > -1);
        }

        public Guid[] GetSitemapNodeIds(bool includeFolders = false) {
            ArrayList ids = new ArrayList();
            byyy.NyyI[] nodes = this.Sitemap.Tree.lyyt();
            // Like GetPackageTreeIds, node 0 is skipped; Guid values are pages, and tyIX folder
            // entries contribute their FolderId only when includeFolders is true.
            for (var i = (0); i < (nodes.Length - 1); i++) {
                byyy.NyyI node = nodes[i + 1];
                object value = this.Sitemap.dy9E(node);
                if (value is Guid) {
                    ids.Add((Guid)value);
                } else if (includeFolders && value is NyIZ.tyIX) {
                    ids.Add(((NyIZ.tyIX)value).FolderId);
                }
            }
            return (Guid[])ids.ToArray(typeof(Guid));
        }

        public bool ContainsPackageTreeItem(Guid id) {
            return (Array.IndexOf(this.GetPackageTreeIds(), id) > -1);
        }

        /// <summary>
        /// Pages whose info returns false from ROlW(id) are skipped; keys are SOlJ results, so when
        /// two pages share a name the later one in sitemap order overwrites the earlier.
        /// </summary>
        public Dictionary<string, Guid> GetPagesByName(Guid id) {
            Dictionary<string, Guid> result = new Dictionary<string, Guid>();
            Guid[] pageIds = this.GetPageIds();
            for (var i = (0); i < pageIds.Length; i++) {
                Guid pageId = pageIds[i];
                uOlo.mOlh info = this.gODS(pageId);
                if (info.ROlW(id) == false) continue;
                result[info.SOlJ()] = pageId;
            }
            return result;
        }

        /// <summary>
        /// Same rule as GetPagesByName, applied to package tree ids: failing ROlW(id) skips an item
        /// and a repeated SOlJ name keeps the last item.
        /// </summary>
        public Dictionary<string, Guid> GetPackageTreeItemsByName(Guid id) {
            Dictionary<string, Guid> result = new Dictionary<string, Guid>();
            Guid[] itemIds = this.GetPackageTreeIds();
            for (var i = (0); i < itemIds.Length; i++) {
                Guid itemId = itemIds[i];
                uOlo.mOlh info = this.gODS(itemId);
                if (info.ROlW(id) == false) continue;
                result[info.SOlJ()] = itemId;
            }
            return result;
        }

        public override string TypeName {
            get {
                return Resources.AppMessages.DesignDocumentTypeName;
            }
        }

        public override void QLCB() {
            // Base processing runs first; guide copying then happens only when the flag is set and
            // yV7Q on the view sets returns true.
            base.QLCB();
            if (this.upgradeAdaptiveViews && this.AdaptiveViewSets.yV7Q<iOnT.AdaptiveViewSet>()) {
                iOnT.AdaptiveViewSet viewSet = this.AdaptiveViewSets.First<iOnT.AdaptiveViewSet>();
                List<MelsaVan.Project.PageGuides.RulerGuide> upgraded = new List<MelsaVan.Project.PageGuides.RulerGuide>();
                using (var enumerator = this.GetSettings().RysK().GetEnumerator()) while (enumerator.MoveNext()) {
                        MelsaVan.Project.PageGuides.RulerGuide setting = enumerator.Current;
                        // Only settings whose ViewId equals COnD.eOn7.bOeu are copied. Each copy
                        // keeps its orientation, value and IsGlobal result but takes the first view
                        // set's id.
                        if (setting.ViewId != COnD.eOn7.bOeu) continue;
                        upgraded.Add(new MelsaVan.Project.PageGuides.RulerGuide(this, setting.Orientation, setting.Value, viewSet.Id, COnD.eOn7.bOeu, setting.IsGlobal));
                    }
                // Mysf is called only when yV7Q on the copied list returns true, so the stored
                // settings are untouched otherwise.
                if (upgraded.yV7Q<MelsaVan.Project.PageGuides.RulerGuide>()) {
                    this.GetSettings().Mysf(upgraded);
                }
            }
        }

        protected override void yLCi() {
            // Names are applied through gODS(...).GOl4 only after base.yLCi has run, then the
            // dictionary is dropped.
            base.yLCi();
            if (this.pendingPackageNames != null) {
                foreach (KeyValuePair<Guid, string> entry in this.pendingPackageNames) {
                    this.gODS(entry.Key).GOl4(entry.Value);
                }
                this.pendingPackageNames = null;
            }
        }

        public void EnsureRequiredPackages(bVak.tVal<cOam.GOad> onPackageCreated) {
            // When yV7Q on the package ids returns false, the method does nothing at all.
            if (!this.GetPackageIds().yV7Q<Guid>()) {
            } else {
                if (!this.GetPackageInfos().AV7e((info) => {
                                                   return (info.fOl5() == Resources.AppMessages.PackageNameMasters);
                                               })) {
                    QuaratiaLogger.LogDebug(Resources.DebugMessages.DebugNoMastersPackageFound);
                    // A missing masters package is created, registered with pODe, added to
                    // packageIds and passed to the callback before its id is stored.
                    Q1iz.O1ip mastersPackage = new Q1iz.O1ip(this);
                    this.pODe(mastersPackage.PackageId, mastersPackage.TypeName, Resources.AppMessages.PackageNameMasters);
                    this.AddPackageId(mastersPackage.PackageId);
                    onPackageCreated.Invoke(mastersPackage);
                    this.SetMastersPackageId(mastersPackage.PackageId);
                }
                uOlo.mOlh prototypesInfo = this.GetPackageInfos().vV7G((info) => {
                                                   return (info.fOl5() == Resources.AppMessages.PackageNamePrototypes);
                                               });
                // vV7G returning null means no package is named with the prototypes resource;
                // after creating one the method returns, skipping the id check below.
                if (prototypesInfo == null) {
                    QuaratiaLogger.LogDebug(Resources.DebugMessages.DebugNoPrototypesPackageFound);
                    LyLG.vyL3 prototypesPackage = new LyLG.vyL3(this);
                    this.pODe(prototypesPackage.PackageId, prototypesPackage.TypeName, Resources.AppMessages.PackageNamePrototypes);
                    this.AddPackageId(prototypesPackage.PackageId);
                    onPackageCreated.Invoke(prototypesPackage);
                    this.SetPrototypesPackageId(prototypesPackage.PackageId);
                    return;
                }
                // When a prototypes package exists but the stored id is Guid.Empty or gODS finds
                // nothing for it, the stored id is set to the found package's id.
                if (this.GetPrototypesPackageId() == Guid.Empty || (this.gODS(this.GetPrototypesPackageId()) == null)) {
                    QuaratiaLogger.LogDebug(Resources.DebugMessages.DebugNoProductionStatusFound);
                    this.SetPrototypesPackageId(prototypesInfo.PackageId);
                }
            }
        }

        private string GetPackageName(Guid packageId) {
            return (this.gODS(packageId).SOlJ());
        }
    }
}
