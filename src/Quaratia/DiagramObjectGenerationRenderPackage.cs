/*
 * Holds a diagram package's pages, their nested sub-packages and the ids of the packages each
 * level loads, and answers dependency queries over that tree. The mode is set by _formatVersion:
 * at NestedPages or later, dependencies are worked out by walking pages and sub-packages, and
 * below it they come from the flat _dependencies list. FindReferencedPages rebuilds the tree from
 * a PackageReference through the mutually recursive PageByReloadRdo and RpFileReadyDiagram,
 * reusing Page and SubPackage objects held in two id-keyed caches. OnLoadComplete refills those
 * caches from the loaded tree, and ReplacePackageIds rewrites referenced ids at every level.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaratia.Platform;

#pragma warning disable 1591

namespace Quaratia {
    [DebuggerDisplay("{PackageName} - {TypeName} - {PackageId}")]
    public class DiagramObjectGenerationRenderPackage : RenderPackage {
        /// <summary>
        /// The format starts at Initial, so until FindReferencedPages sets it to Current, every
        /// dependency query reads the flat _dependencies list.
        /// </summary>
        public DiagramObjectGenerationRenderPackage(RenderContext context, Guid id) : base(context, id) {
            this._formatVersion = FileFormatVersion.Initial();
        }

        /// <summary>
        /// Dependencies returns this list as-is below NestedPages; ReplacePackageIds rewrites its
        /// entries' ids in place.
        /// </summary>
        private readonly List<ObjectDependency> _dependencies = new List<ObjectDependency>();
        
        /// <summary>
        /// Keyed by SubPackageId, so a reload that meets a known package id updates the same
        /// SubPackage instance instead of creating another; OnLoadComplete clears and refills both
        /// caches.
        /// </summary>
        private readonly Dictionary<Guid, SubPackage> _subPackageCache = new Dictionary<Guid, SubPackage>();
        private readonly Dictionary<Guid, Page> _pageCache = new Dictionary<Guid, Page>(); // Key is page/masterId, not package id
        
        /// <summary>
        /// Top-level pages only; deeper pages sit under sub-packages, and FindReferencedPages
        /// replaces this list wholesale.
        /// </summary>
        private readonly List<Page> _pages = new List<Page>(0);

        /// <summary>
        /// The setters copy the given sequence with ToList, so later changes to the caller's
        /// collection do not reach these lists.
        /// </summary>
        private List<Guid> _loadedScreenshotPackages = new List<Guid>();
        private List<Guid> _loadedRdoPackages = new List<Guid>();

        private FileFormatVersion _formatVersion;

        public IEnumerable<Guid> LoadedScreenshotPackages {
            get { return this._loadedScreenshotPackages; }
            set { this._loadedScreenshotPackages = value.ToList(); }
        }

        public IEnumerable<Guid> LoadedRdoPackages {
            get { return this._loadedRdoPackages; }
            set { this._loadedRdoPackages = value.ToList(); }
        }

        private global::pIyO.SimpleWeakEvent _packageNameChanged;

        /// <summary>
        /// The handler store is created on the first add; a remove before any add does nothing.
        /// </summary>
        public event EventHandler PackageNameChanged {
            add {
                if (this._packageNameChanged == null)
                    this._packageNameChanged = new global::pIyO.SimpleWeakEvent();
                this._packageNameChanged.Add(value, true);
            }
            remove {
                if (this._packageNameChanged is { } h)
                    h.Remove(value);
            }
        }

        /// <summary>
        /// With no subscriber ever added the store is still null and nothing is raised.
        /// </summary>
        private void OnPackageNameChanged(EventArgs e) {
            if (this._packageNameChanged is { } h)
                h.Raise(this, e);
        }

        private global::pIyO.SimpleWeakEvent _diagramTypeChanged;

        public event EventHandler DiagramTypeChanged {
            add {
                if (this._diagramTypeChanged == null)
                    this._diagramTypeChanged = new global::pIyO.SimpleWeakEvent();
                this._diagramTypeChanged.Add(value, true);
            }
            remove {
                if (this._diagramTypeChanged is { } h)
                    h.Remove(value);
            }
        }

        private void OnDiagramTypeChanged(EventArgs e) {
            if (this._diagramTypeChanged is { } h)
                h.Raise(this, e);
        }

        Guid _packageId;

        public Guid PackageId {
            get => this._packageId;
            set => this._packageId = value;
        }

        /// <summary>
        /// Computed from PackageId on every read, so it changes whenever ReloadPackage assigns a
        /// new id.
        /// </summary>
        public string CompactPackageId => GuidText.Encode(this.PackageId, 36u);

        public string Title { get; set; }

        string _packageName;

        public string PackageName {
            get => this._packageName;
            set {
                // The event is raised only on a real change: setting the same name twice raises it
                // once.
                if (this._packageName != value) {
                    this._packageName = value;
                    this.OnPackageNameChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Chooses between two label strings according to whether the diagram type counts as a flow
        /// type.
        /// </summary>
        public string TypeLabel => DiagramTypes.Flow(this.DiagramType) ? EncryptedStrings.Get(51224) : EncryptedStrings.Get(207158);

        DiagramType diagramType;

        public DiagramType DiagramType {
            get => this.diagramType;
            set {
                if (this.diagramType == value)
                    return;
                this.diagramType = value;
                this.OnDiagramTypeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds this sub-package's id lists, then recurses into the sub-packages of each of its
        /// pages, so ids from every depth end up in one collection.
        /// </summary>
        private void GatherPackageDependencies(SubPackage subPackage, BitMapCollection<Guid> results, 
                                               bool includeRdoPackages, bool includeScreenshotPackages)
        {
            if (includeRdoPackages) {
                results.Add(subPackage.LoadedRdoPackages);
            }
            if (includeScreenshotPackages) {
                results.Add(subPackage.LoadedScreenshotPackages);
            }

            foreach (var nested in subPackage.GetPages().SelectMany(p => p.GetSubPackages())) {
                this.GatherPackageDependencies(nested, results, includeRdoPackages, includeScreenshotPackages);
            }
        }

        /// <summary>
        /// Example in the nested format: the root loads RDO {A} and screenshot {S}, and one page
        /// holds a sub-package loading RDO {B}; GetPackageDependencies(true, false) yields {A, B},
        /// and the defaults yield {A, S, B}.
        /// </summary>
        public BitMapCollection<Guid> GetPackageDependencies(bool includeRdoPackages = true, bool includeScreenshotPackages = true) {
            if (this._formatVersion >= FileFormatVersions.NestedPages) {
                var results = new BitMapCollection<Guid>();
                if (includeRdoPackages) {
                    results.Add(LoadedRdoPackages);
                }
                if (includeScreenshotPackages) {
                    results.Add(LoadedScreenshotPackages);
                }

                foreach(var package in this._pages.SelectMany(p => p.GetSubPackages())) {
                    this.GatherPackageDependencies(package, results, includeRdoPackages, includeScreenshotPackages);
                }
                return results;
            }

            // The include flags play no part here; the legacy ids come from the package-type
            // entries of Dependencies.
            return new BitMapCollection<Guid>(this.DependencyIds);
        }

        /// <summary>
        /// Builds the transitive closure: each direct dependency is looked up in the package store
        /// and its own dependencies are followed. The result set also records what has been
        /// visited, so a package reached twice is expanded once and cycles end.
        /// </summary>
        public BitMapCollection<Guid> GetAllPackageDependencies(bool includeRdoPackages = true, bool includeScreenshotPackages = true) {
            var result = new BitMapCollection<Guid>();
            this.GatherAllPackageDependencies(this, result, includeRdoPackages, includeScreenshotPackages);
            return result;
        }

        private void GatherAllPackageDependencies(DiagramObjectGenerationRenderPackage package, BitMapCollection<Guid> results, 
                                                 bool includeRdoPackages, bool includeScreenshotPackages) {
            // In this branch an id is added even when the store holds no package for it; in the
            // legacy branch below, ids without a stored package are left out.
            if (this._formatVersion >= FileFormatVersions.NestedPages) {
                foreach (var packageId in package.GetPackageDependencies(includeRdoPackages, includeScreenshotPackages)) {
                    if (results.Contains(packageId))
                        continue;
                    results.Add(packageId);
                    var referencedPackage = this.GetPackageStore().FindDiagramPackage(packageId);
                    if (referencedPackage != null)
                        this.GatherAllPackageDependencies(referencedPackage, results, includeRdoPackages, includeScreenshotPackages);
                }
                return;
            }

            foreach (var packageId in package.DependencyIds) {
                var referencedPackage = this.GetPackageStore().FindDiagramPackage(packageId);
                if (!results.Contains(packageId) && referencedPackage != null) {
                    results.Add(packageId);
                    this.GatherAllPackageDependencies(referencedPackage, results, includeRdoPackages, includeScreenshotPackages);
                }
            }
        }

        /// <summary>
        /// Keeps only dependencies flagged as packages, whichever format is in use.
        /// </summary>
        public IEnumerable<Guid> DependencyIds {
            get { return this.Dependencies.Where(dep => dep.IsPackage).Select(dep => dep.Id); }
        }

        /// <summary>
        /// Lazy: store lookups run during enumeration, and only strong-package dependencies that
        /// resolve to a SharedDiagramPackage are yielded.
        /// </summary>
        public IEnumerable<DiagramObjectGenerationRenderPackage> SubPackages {
            get {
                foreach (var dep in this.Dependencies) {
                    if (dep.DependencyType != Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.StrongPackage)
                        continue;
                    var package = this.GetPackageStore().FindDiagramPackage(dep.Id);
                    if (package is SharedDiagramPackage)
                        yield return package;
                }
            }
        }

        /// <summary>
        /// In the nested format, new ObjectDependency objects are built on every read, RDO ids
        /// first as StrongPackage and then screenshot ids as WeakPackage.
        /// </summary>
        public IEnumerable<ObjectDependency> Dependencies {
            get {
                if (this._formatVersion >= FileFormatVersions.NestedPages) {
                    var strong = this.GetPackageDependencies(true, false)
                        .Select(id => new ObjectDependency(id, Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.StrongPackage));
                    return strong.Concat(this.GetPackageDependencies(false, true)
                        .Select(id => new ObjectDependency(id, Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.WeakPackage)));
                }

                return this._dependencies;
            }
        }

        /// <summary>
        /// A fresh random id makes IsSameAs fail against any copy taken before the call.
        /// </summary>
        public void ReloadPackage() => this.PackageId = Guid.NewGuid();

        /// <summary>
        /// In the nested format only RDO ids count, so a package referenced only as a screenshot
        /// returns false.
        /// </summary>
        public bool PackageHasDependency(Guid packageId) {
            if (this._formatVersion >= FileFormatVersions.NestedPages) {
                return this.GetPackageDependencies(true, false).Contains(packageId);
            }

            return this.Dependencies.Any(dep => dep.IsPackage && dep.Id == packageId);
        }

        /// <summary>
        /// Ids missing from the map are kept: with map {A→B}, the list [A, C] becomes [B, C]. The
        /// recursion alternates page → sub-package → page down the whole tree.
        /// </summary>
        private void ReplaceReferenceIds(Page page, Dictionary<Guid, Guid> swapOldIdToNewId) {
            foreach (var subPackage in page.GetSubPackages()) {
                subPackage.LoadedRdoPackages = subPackage.LoadedRdoPackages
                    .Select(old => swapOldIdToNewId.ContainsKey(old) ? swapOldIdToNewId[old] : old);
                subPackage.LoadedScreenshotPackages = subPackage.LoadedScreenshotPackages
                    .Select(old => swapOldIdToNewId.ContainsKey(old) ? swapOldIdToNewId[old] : old).ToList();
                foreach (var subPage in subPackage.GetPages()) {
                    this.ReplaceReferenceIds(subPage, swapOldIdToNewId);
                }
            }
        }

        /// <summary>
        /// Applies the same mapping at every level: this package's own lists, every nested
        /// sub-package, and the legacy dependency entries, so the tree-walk and legacy queries both
        /// see the new ids.
        /// </summary>
        public void ReplacePackageIds(Dictionary<Guid, Guid> swapOldIdToNewId) {
            this._loadedRdoPackages = this._loadedRdoPackages.Select(old => swapOldIdToNewId.ContainsKey(old) ? swapOldIdToNewId[old] : old).ToList();
            this._loadedScreenshotPackages = this._loadedScreenshotPackages.Select(old => swapOldIdToNewId.ContainsKey(old) ? swapOldIdToNewId[old] : old).ToList();

            foreach (var page in this._pages) {
                this.ReplaceReferenceIds(page, swapOldIdToNewId);
            }
            foreach (var dep in this._dependencies) {
                if (swapOldIdToNewId.ContainsKey(dep.Id)) {
                    dep.ReplaceId(swapOldIdToNewId[dep.Id]);
                }
            }
        }

        public IEnumerable<Page> Pages => this._pages;

        public SubPackage SubPackageById(Guid id) {
            return this._subPackageCache.TryGetValue(id, out var subPackage) ? subPackage : null;
        }

        /// <summary>
        /// A reference to another package, or one whose type name matches the given constant, is
        /// only stored as a cached sub-package. A reference to this package replaces the top-level
        /// pages and own id lists and sets the format to Current, which switches all later
        /// dependency queries to the tree walk.
        /// </summary>
        public void FindReferencedPages(PackageReference rdoPackage, bool setSub = false) {
            if (rdoPackage.PackageId != this.PackageId
                || ((RenderPackage)rdoPackage).TypeName == EncryptedStrings.Get(18288)) {
                this.RpFileReadyDiagram(rdoPackage, setSub);
                return;
            }

            rdoPackage.GetContents(out var pages, out var widgetInfo);
            WidgetReferences.SplitPackages(widgetInfo, out var dependencyPackages, out var screenImagePackages);
            this._pages.Clear();
            // Pages go through the page cache, so a page id seen before gets its existing Page
            // object updated.
            this._pages.AddRange(pages.Select(page => this.PageByReloadRdo(page, setSub)));
            this._loadedRdoPackages = dependencyPackages;
            this._loadedScreenshotPackages = screenImagePackages;
            this._formatVersion = FileFormatVersions.Current();
        }

        /// <summary>
        /// Whether the page is cached or new, its id, name, type and sub-packages are always
        /// overwritten from the input; setSub is passed down to every nested sub-package.
        /// </summary>
        public Page PageByReloadRdo(PageSource input, bool setSub) {
            Page page = null;

            if (this._pageCache.ContainsKey(input.UniqueIdentifier))
                page = this._pageCache[input.UniqueIdentifier];
            if (page == null) {
                page = new Page(this.GetContext());
                this._pageCache[input.UniqueIdentifier] = page;
            }

            page.SetId(input.UniqueIdentifier);
            page.Name = input.Name;
            page.SetTypeName(input.TypeName);
            page.SetSubPackages(input.SubDiagrams.Select(sub => this.RpFileReadyDiagram(sub, setSub)));

            return page;
        }

        /// <summary>
        /// The same cache-or-create pattern for sub-packages, keyed by package id. IsSubPackage is
        /// copied only when setSub is true, so otherwise a cached instance keeps its earlier flag.
        /// </summary>
        SubPackage RpFileReadyDiagram(PackageReference input, bool setSub) {
            SubPackage rpFile = null;
            var packageId = input.PackageId;

            if (this._subPackageCache.ContainsKey(packageId))
                rpFile = this._subPackageCache[packageId];
            if (rpFile == null) {
                rpFile = new SubPackage(this.GetContext());
                this._subPackageCache[packageId] = rpFile;
            }
            if (setSub)
                rpFile.IsSubPackage = input.IsSubPackage;
            rpFile.SubPackageId = packageId;
            if (rpFile.Name != input.Name)
                rpFile.Name = input.Name;

            input.GetContents(out var subdiagrams, out var widgetInfo);
            WidgetReferences.SplitPackages(widgetInfo, out var dependencyPackages, out var screenImagePackages);
            rpFile.LoadedRdoPackages = dependencyPackages;
            rpFile.LoadedScreenshotPackages = screenImagePackages;
            // Recursing back into PageByReloadRdo carries the rebuild through every nested level
            // of the reference.
            rpFile.SetPages(subdiagrams.Select(sub => this.PageByReloadRdo(sub, setSub)));

            return rpFile;
        }

        /// <summary>
        /// Compares title, id, name, dependencies and pages, the last two in order; DiagramType and
        /// the loaded id lists are not compared on their own.
        /// </summary>
        public virtual bool IsSameAs(DiagramObjectGenerationRenderPackage other) {
            if (other == null)
                return false;
            if (this.Title != other.Title)
                return false;
            if (this.PackageId != other.PackageId)
                return false;
            if (this.PackageName != other.PackageName)
                return false;
            if (!ObjectDependency.SequenceEquals(this.Dependencies, other.Dependencies))
                return false;
            return Page.SequenceEquals(this.Pages, other.Pages);
        }

        public bool DiffersFrom(DiagramObjectGenerationRenderPackage other) => !this.IsSameAs(other);

        public override string TypeName => EncryptedStrings.Get(299886);

        Stream fileStream = null;

        public Stream PackageFileStream { get => this.fileStream; set => this.fileStream = value; }

        /// <summary>
        /// The caches are cleared and rebuilt from the tree that was just loaded, before the base
        /// completion runs, so later reloads reuse the loaded objects rather than stale ones.
        /// </summary>
        protected override void OnLoadComplete() {
            this._pageCache.Clear();
            this._subPackageCache.Clear();
            foreach(var master in this._pages) {
                this.InitializeLoadedPages(master);
            }

            base.OnLoadComplete();
        }

        /// <summary>
        /// Works with InitializeLoadedRpFile by mutual recursion to register every page and
        /// sub-package in the tree.
        /// </summary>
        private void InitializeLoadedPages(Page page) {
            this._pageCache[page.GetId()] = page;
            foreach(var rpDiagram in page.GetSubPackages()) {
                this.InitializeLoadedRpFile(rpDiagram);
            }
        }

        private void InitializeLoadedRpFile(SubPackage rpFile) {
            this._subPackageCache[rpFile.SubPackageId] = rpFile;
            foreach (var page in rpFile.GetPages()) {
                this.InitializeLoadedPages(page);
            }
        }

        /// <summary>
        /// A page adds no id of its own; only the sub-packages under it are collected.
        /// </summary>
        private void GetSubPackages(Page page, List<Guid> subPackages, bool includeMasters) {
            foreach (var subRp in page.GetSubPackages()) {
                this.GetSubPackages(subRp, subPackages, includeMasters);
            }
        }

        /// <summary>
        /// With includeMasters false only sub-packages flagged IsSubPackage are listed, but the
        /// walk still descends through the pages of unflagged ones.
        /// </summary>
        private void GetSubPackages(SubPackage rpFile, List<Guid> subPackages, bool includeMasters) {
            if(includeMasters || rpFile.IsSubPackage) {
                subPackages.Add(rpFile.SubPackageId);
            }
            foreach (var page in rpFile.GetPages()) {
                this.GetSubPackages(page, subPackages, includeMasters);
            }
        }

        /// <summary>
        /// Ids come out in depth-first order; an id found under more than one page appears once for
        /// each place.
        /// </summary>
        public IEnumerable<Guid> GetNestedSubPackageIds(bool includeMasters = true) {
            var result = new List<Guid>();
            foreach (var page in this._pages) {
                this.GetSubPackages(page, result, includeMasters);
            }

            return result;
        }
    }
}
