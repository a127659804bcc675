/*
 * Models a workspace container that tracks its package identity, name, target framework and
 * package type, along with the tree of file references and diagram packages it holds. Raw package
 * nodes are merged into that tree by SetDiagramPackages and the mutually recursive AddPackageNode
 * and AddReferenceNode, which reuse existing objects through two id-keyed maps; OnLoadComplete
 * rebuilds those maps after loading. A stored serial version decides how external packages are
 * found: newer data walks the RDO and screenshot id lists of the workspace and every nested
 * package, older data reads a flat dependency list. Setting the target framework or package type
 * raises a change event only when the value actually differs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaratia;
using Quaratia.Platform.Compatibility;
using Quaratia.Logging;
using Quaratia.Utils;
using Quaratia.Utils.Winforms;
using Quaratia.Serialization;
using Quaratia.Serialization.Raw;
using Quaratia.Platform.Interactions.Dependencies;
using Newtonsoft.Json;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Web.Api.Versioning;
using Quaratia.Utils.ValueObjects;
using System.Diagnostics.CodeAnalysis;

using ContainerNode = Quaratia.Platform.Data.Container;

namespace Quaratia.Platform.Data
{
    /// <summary>
    /// A workspace is itself a container node whose TypeName is always WorkspaceTypeName; the
    /// debugger shows its package name, type name and package id.
    /// </summary>
    [DebuggerDisplay("{PackageName} - {TypeName} - {PackageId}")]
    public class Workspace : ContainerNode
    {
        /// <summary>
        /// Returned by TypeName, so every workspace reports the same type name.
        /// </summary>
        private const string WorkspaceTypeName = "TYPE_NAME";
        /// <summary>
        /// A raw node carrying this type name is never taken as the workspace root in
        /// SetDiagramPackages, even when its package id matches.
        /// </summary>
        private const string RootPackageTypeName = "PACKAGE_TYPE_NAME";

        private readonly List<ObjectDependency> dependencies;
        /// <summary>
        /// Index from diagram or sub-diagram id to the package object, used by GetDiagramById and
        /// by AddReferenceNode to reuse an existing package instead of creating a duplicate.
        /// </summary>
        private readonly Dictionary<Guid, DiagramPackage> diagramPackagesById;
        /// <summary>
        /// Index from file reference id to its object, letting AddPackageNode update an existing
        /// reference in place when the same node arrives again.
        /// </summary>
        private readonly Dictionary<Guid, QualifiedFileReference> fileReferencesById;
        /// <summary>
        /// Top-level file references of this workspace; the roots for every tree walk in this
        /// class.
        /// </summary>
        private readonly List<QualifiedFileReference> fileReferences;

        /// <summary>
        /// Compared with Serial.KnownVersions.ReferencePackages to pick between the nested-package
        /// lookup and the flat dependency list; SetDiagramPackages raises it to the latest version.
        /// </summary>
        Serial.SerialVersion currentVersion;

        XEventHandler TargetFrameworkChangedInternal;
        XEventHandler PackageTypeChangedInternal;

        List<Guid> loadedScreenshotPackages;
        public IEnumerable<Guid> LoadedScreenshotPackages
        {
            get => loadedScreenshotPackages;
            // ToList copies the incoming sequence, so later changes to the caller's collection are
            // not seen here, and a null value throws from ToList.
            set => loadedScreenshotPackages = value.ToList(); 
        }

        List<Guid> loadedRdoPackages;
        public IEnumerable<Guid> LoadedRdoPackages {
            get => loadedRdoPackages;
            set => loadedRdoPackages = value.ToList();
        }

        /// <summary>
        /// Reader-based construction path; it starts from the same empty state as the context
        /// constructor.
        /// </summary>
        public Workspace(IObjectReader r) : base(r)
        {
            this.dependencies = new List<ObjectDependency>();
            this.diagramPackagesById = new Dictionary<Guid, DiagramPackage>();
            this.fileReferencesById = new Dictionary<Guid, QualifiedFileReference>();
            this.fileReferences = new List<QualifiedFileReference>(0);
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
            this.currentVersion = Serial.SerialVersion.CurrentDevelopmentVersion();
        }

        /// <summary>
        /// Context-based construction path for a workspace with a given id; collections start empty
        /// and the version starts at the current development version.
        /// </summary>
        public Workspace(IObjectContext context, Guid id) : base(context, id)
        {
            this.dependencies = new List<ObjectDependency>();
            this.diagramPackagesById = new Dictionary<Guid, DiagramPackage>();
            this.fileReferencesById = new Dictionary<Guid, QualifiedFileReference>();
            this.fileReferences = new List<QualifiedFileReference>(0);
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
            this.currentVersion = Serial.SerialVersion.CurrentDevelopmentVersion();
        }

        public event EventHandler TargetFrameworkChanged
        {
            add
            {
                // The handler holder is created on the first subscription, so a workspace with no
                // subscribers keeps the field null.
                if ( this.TargetFrameworkChangedInternal == null ) {
                    this.TargetFrameworkChangedInternal = new XEventHandler();
                }

                this.TargetFrameworkChangedInternal.Add( value, true /* strongly reference the target */ );
            }
            
            remove
            {
                // Removing a handler before anything has subscribed is a no-op rather than an
                // error.
                if(this.TargetFrameworkChangedInternal != null)
                {
                    this.TargetFrameworkChangedInternal.Remove(value);
                }
            }
        }

        void OnTargetFrameworkChanged(EventArgs e)
        {
            // Raising with no subscribers does nothing.
            if(this.TargetFrameworkChangedInternal != null)
            {
                this.TargetFrameworkChangedInternal.TriggerEvent(this, e);
            }
        }

        public event EventHandler PackageTypeChanged
        {
            add
            {
                if ( this.PackageTypeChangedInternal == null ) {
                    this.PackageTypeChangedInternal = new XEventHandler();
                }

                this.PackageTypeChangedInternal.Add( value, true /* strongly reference the target */ );
            }
            
            remove
            {
                if(this.PackageTypeChangedInternal != null)
                {
                    this.PackageTypeChangedInternal.Remove(value);
                }
            }
        }

        void OnPackageTypeChanged(EventArgs e)
        {
            if ( this.PackageTypeChangedInternal != null ) {
                this.PackageTypeChangedInternal.TriggerEvent(this, e);
            }
        }

        public Guid PackageId { get; set; }
        public string PackageIdString {
            get {
                return PackageIdFormatter.Format(PackageId, 36u);
            }
        }

        public string PackageName { get; set; }

        string targetFramework = null;

        /// <summary>
        /// The change event fires only on an actual change, so assigning the current value again
        /// raises nothing.
        /// </summary>
        public string TargetFramework {
            get => targetFramework;

            set {
                if(targetFramework!=value) {
                    targetFramework = value;
                    OnTargetFrameworkChanged(EventArgs.Empty);
                }
            }
        }

        DiagramType packageType;

        /// <summary>
        /// Derived from PackageType rather than from the target framework field: flow package types
        /// give "DS", all others "PR".
        /// </summary>
        public string ShortTargetFramework {
            get {
                if (DiagramTypes.Flow(PackageType)) {
                    return "DS";
                }

                return "PR";
            }
        }

        /// <summary>
        /// Like TargetFramework, the event fires only when the new value differs from the stored
        /// one.
        /// </summary>
        public DiagramType PackageType {
            get => packageType;

            set {
                if(packageType!=value) {
                    packageType = value;
                    OnPackageTypeChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// This recursive function adds the RDO and screenshot packages loaded by a package
        /// and by all packages nested below it to the supplied hashset.
        /// </summary>
        void AddRdoPackageIdsFromDiagramPackage( DiagramPackage diag,
                                                 HashSet<Guid> hashSetReference,
                                                 bool includeRdo,
                                                 bool includeScreenshots)
        {
            if(includeRdo) {
                hashSetReference.UnionWith(diag.LoadedRdoPackages);
            }
            if (includeScreenshots) {
                hashSetReference.UnionWith(diag.LoadedScreenshotPackages);
            }

            foreach (DiagramPackage c in diag.FileReferences.SelectMany(x => x.Packages)) {
                AddRdoPackageIdsFromDiagramPackage(c, hashSetReference, includeRdo, includeScreenshots);
            }
        }

        /// <summary>
        /// In newer data the result is the union of this workspace's own lists and those of every
        /// package nested under its file references; the flags pick which lists are merged. In
        /// older data the flags are ignored and the strong external ids from the dependency list
        /// are returned instead.
        /// </summary>
        public HashSet<Guid> GetKnownRdoPackageIds(
            bool includeRdo = true,
            bool includeScreenshots = true
        ) {
            if(currentVersion >= Serial.KnownVersions.ReferencePackages) {
                HashSet<Guid> results = new HashSet<Guid>();
                if ( includeRdo ) {
                    results.UnionWith(LoadedRdoPackages);
                }

                if(includeScreenshots) {
                    results.UnionWith(LoadedScreenshotPackages);
                }

                foreach (var diag in fileReferences.SelectMany(x => x.Packages)) {
                    AddRdoPackageIdsFromDiagramPackage(diag, results, includeRdo, includeScreenshots);
                }

                return results;
            } else {
                return new HashSet<Guid>(AllExternalPackageIds);
            }
        }

        /// <summary>
        /// Follows external package ids across workspaces transitively, collecting every id reached
        /// from this workspace.
        /// </summary>
        public HashSet<Guid> TryingToFixLoop( 
            bool includeRdo = true,
            bool includeScreenshots = true
        ) {
            HashSet<Guid> results = new HashSet<Guid>();
            AddExternalPackages(this, results, includeRdo, includeScreenshots);
            return results;
        }

        /// <summary>
        /// The results set doubles as the visited set: an id is expanded only the first time it is
        /// added, so a cycle such as A referencing B and B referencing A ends after both ids are
        /// recorded. Ids with no matching workspace in Workspaces are still recorded in newer data.
        /// </summary>
        private void AddExternalPackages(Workspace self, HashSet<Guid> results,
            bool includeRdo,
            bool includeScreenshots) {
            if(currentVersion >= Serial.KnownVersions.ReferencePackages) {


                foreach (var id in self.GetKnownRdoPackageIds(includeRdo, includeScreenshots)) {
                    if (!results.Contains(id)) {
                        results.Add(id);

                        Workspace child = Workspaces.FindWorkspace(id);
                        if( child != null ) {
                            AddExternalPackages( child,
                                                 results,
                                                 includeRdo,
                                                 includeScreenshots);
                        }
                    }
                }
            } 
            else {
                // In the older branch an id is recorded only when Workspaces.FindWorkspace finds a
                // workspace for it, so unresolved ids never appear in the result.
                foreach (var id in self.AllExternalPackageIds) {
                    var child = Workspaces.FindWorkspace(id);
                    if (!results.Contains(id) && (child != null)) {
                        results.Add(id);
                        AddExternalPackages(child, 
                                            results,
                                            includeRdo,
                                            includeScreenshots);
                    }
                }

            }
        }

        /// <summary>
        /// Keeps only the dependencies marked Strong and yields their object ids.
        /// </summary>
        public IEnumerable<Guid> AllExternalPackageIds {
            get {
                return AllExternalNodes.Where(dep => dep.Strong).Select(dep => dep.ObjectId);
            }
        }

        /// <summary>
        /// Yields only dependencies of type StrongPackage whose workspace resolves to a
        /// ReferenceWorkspace; ids that resolve to nothing or to another workspace type are
        /// skipped.
        /// </summary>
        public IEnumerable<Workspace> StronglyReferencedWorkspaces {
            get {
                foreach (var dep in AllExternalNodes) {
                    if (dep.DependencyType != ObjectDependencyType.StrongPackage) {
                        continue;
                    }

                    Workspace workspace = Workspaces.FindWorkspace(dep.ObjectId);
                    if (workspace is ReferenceWorkspace) {
                        yield return workspace;
                    }
                }
            }
        }

        /// <summary>
        /// In newer data every RDO id becomes a StrongPackage dependency and every screenshot id a
        /// WeakPackage dependency, so an id in both lists appears twice, once with each type.
        /// </summary>
        public IEnumerable<ObjectDependency> AllExternalNodes {
            get {
                if (currentVersion >= Serial.KnownVersions.ReferencePackages) {
                
                    // If this file has the "new" file version, we need to use RDO packages for looking up
                    // external references
                    var rdo = GetKnownRdoPackageIds(true, false).Select(x => new ObjectDependency(x, ObjectDependencyType.StrongPackage));
                    var ss = GetKnownRdoPackageIds(false, true).Select(x => new ObjectDependency(x, ObjectDependencyType.WeakPackage));

                    return rdo.Concat(ss);
                }
                else {
                    return dependencies;
                }
            }
        }

        /// <summary>
        /// Gives the workspace a freshly generated package id on each call.
        /// </summary>
        public void EnsureCurrentFileVersion() {
            PackageId = Guid.NewGuid();
        }

        /// <summary>
        /// Newer data checks only the RDO ids of this workspace and its nested packages; older data
        /// checks for a strong dependency with that id.
        /// </summary>
        public bool ReferencesPackage(Guid masterId) {
            if (currentVersion >= Serial.KnownVersions.ReferencePackages) {
                return GetKnownRdoPackageIds(true, false).Contains(masterId);
            }
            else {
                return AllExternalNodes.Any(dep => dep.Strong && dep.ObjectId == masterId);
            }
        }

        /// <summary>
        /// Rewrites the loaded id lists of every package under the file reference, then descends
        /// into each package's own file references so the whole subtree is remapped.
        /// </summary>
        void MapNewPackageIds(QualifiedFileReference p, Dictionary<Guid, Guid> swapOldIdToNewId) {
            foreach (var package in p.Packages) {
                    package.LoadedRdoPackages = package.LoadedRdoPackages.Select(x => swapOldIdToNewId.ContainsKey(x) ? swapOldIdToNewId[x] : x);
                    package.LoadedScreenshotPackages = package.LoadedScreenshotPackages.Select(x => swapOldIdToNewId.ContainsKey(x) ? swapOldIdToNewId[x] : x).ToList();

                foreach (var c in package.FileReferences) {
                    MapNewPackageIds(c, swapOldIdToNewId);
                }
            }
        }

        /// <summary>
        /// Ids found in the map are replaced and all others are kept: with the map {A→B}, the list
        /// [A, C] becomes [B, C]. The workspace lists, the nested package tree and the dependency
        /// list are all remapped, the dependencies in place.
        /// </summary>
        public void ReplaceIdsWith(Dictionary<Guid, Guid> swapOldIdToNewId) {
            loadedRdoPackages = loadedRdoPackages.Select(x => swapOldIdToNewId.ContainsKey(x) ? swapOldIdToNewId[x] : x).ToList();
            loadedScreenshotPackages = loadedScreenshotPackages.Select(x => swapOldIdToNewId.ContainsKey(x) ? swapOldIdToNewId[x] : x).ToList();
            foreach( var p in fileReferences ) {
                MapNewPackageIds(p, swapOldIdToNewId);
            }

            foreach(var n in dependencies ) {
                if(swapOldIdToNewId.ContainsKey(n.ObjectId)) {
                    n.ObjectId = swapOldIdToNewId[n.ObjectId];
                }
            }
        }

        public IEnumerable<QualifiedFileReference> Diagrams {
            get {
                return fileReferences;
            }
        }

        /// <summary>
        /// Returns null for an id not yet registered through OnLoadComplete or AddReferenceNode.
        /// </summary>
        public DiagramPackage GetDiagramById(Guid id) {
            return diagramPackagesById.TryGetValue(id, out var package) ? package : null;
        }

        public void SetDiagramPackages(RawPackageNode rawNode, bool setSub = false) {
            // A node whose package id differs from this workspace's, or that carries the root
            // package type name, is merged only as a nested package and leaves the top-level state
            // unchanged.
            if (rawNode.PackageId != PackageId || rawNode.TypeName == RootPackageTypeName) {
                AddReferenceNode(rawNode, setSub);
                return;
            }

            // Splits the node's data into child reference nodes and package references, then
            // splits those references into RDO and screenshot id lists.
            rawNode.GetReferenceData(out var children, out var references);
            PackageReferences.Split(references, out var rdoPackages, out var screenshotPackages);

            // The top-level list is replaced, not merged, though AddPackageNode still reuses
            // objects already known by id.
            fileReferences.Clear();
            fileReferences.AddRange(children.Select(n => AddPackageNode(n, setSub)));

            loadedRdoPackages = rdoPackages;
            loadedScreenshotPackages = screenshotPackages;
            // From here on, the version-dependent members use the nested RDO and screenshot
            // lookup.
            currentVersion = Serial.KnownVersions.Latest();
        }

        /// <summary>
        /// Looks up an existing file reference by the node's unique identifier and updates it, so
        /// repeated loads keep the same object; its packages are built through AddReferenceNode,
        /// which in turn builds file references through this method, following the raw tree to any
        /// depth.
        /// </summary>
        public QualifiedFileReference AddPackageNode(RawReferenceNode rawNode, bool setSub) {
            QualifiedFileReference result = null;
            var id = rawNode.UniqueIdentifier;
            if (fileReferencesById.ContainsKey(id)) {
                result = fileReferencesById[id];
            }

            if (result == null) {
                result = new QualifiedFileReference(VersionControlProvider);
                fileReferencesById[id] = result;
            }

            result.Id = id;
            result.Name = rawNode.Name;
            result.ReferencedTypeName = rawNode.TypeName;
            // Every sub-diagram goes through AddReferenceNode, so nested packages also land in
            // diagramPackagesById.
            result.Packages = rawNode.SubDiagrams.Select(n => AddReferenceNode(n, setSub));
            return result;
        }

        /// <summary>
        /// Finds or creates the package registered under the node's package id and refreshes its
        /// name, loaded id lists and child file references from the raw node.
        /// </summary>
        DiagramPackage AddReferenceNode(RawPackageNode rawNode, bool setSub) {
            DiagramPackage result = null;
            var id = rawNode.PackageId;
            if (diagramPackagesById.ContainsKey(id)) {
                result = diagramPackagesById[id];
            }

            if (result == null) {
                result = new DiagramPackage(VersionControlProvider);
                diagramPackagesById[id] = result;
            }

            // The sub-package flag is copied only when asked for; otherwise a reused package keeps
            // its earlier value.
            if (setSub) {
                result.IsSubPackage = rawNode.IsSubPackage;
            }

            result.SubPackageId = id;
            if (result.Name != rawNode.Name) {
                result.Name = rawNode.Name;
            }

            rawNode.GetReferenceData(out var children, out var references);
            PackageReferences.Split(references, out var loadedRdoPackages, out var loadedScreenshotPackages);

            result.LoadedRdoPackages = loadedRdoPackages;
            result.LoadedScreenshotPackages = loadedScreenshotPackages;
            result.FileReferences = children.Select(n => AddPackageNode(n, setSub));

            return result;
        }

        /// <summary>
        /// Fields are compared in order and the first difference returns false; the file reference
        /// trees are compared last. A null argument is never equal.
        /// </summary>
        public virtual bool IsSameAs(Workspace other) {
            if (other == null) {
                return false;
            }

            if (PackageName != other.PackageName) {
                return false;
            }

            if (PackageId != other.PackageId) {
                return false;
            }

            if (TargetFramework != other.TargetFramework) {
                return false;
            }

            // Compares the dependency sets from AllExternalNodes, so it follows each workspace's
            // own version-dependent lookup.
            if (!ObjectDependency.AreEqual(AllExternalNodes, other.AllExternalNodes)) {
                return false;
            }

            return QualifiedFileReference.AreEqual(Diagrams, other.Diagrams);
        }

        public bool IsDifferentFrom(Workspace other) {
            return !IsSameAs(other);
        }

        public override string TypeName {
            get {
                return WorkspaceTypeName;
            }
        }

        public Stream SourceStream { get; set; }

        /// <summary>
        /// After loading, both id maps are cleared and rebuilt by walking every top-level file
        /// reference, so GetDiagramById and node reuse reflect the loaded tree before the base
        /// class finishes.
        /// </summary>
        protected override void OnLoadComplete() {
            this.fileReferencesById.Clear();
            this.diagramPackagesById.Clear();
            foreach (var d in fileReferences) {
                RegisterFileReference(d);
            }

            base.OnLoadComplete();
        }

        /// <summary>
        /// Registers the reference and then every package under it; together with
        /// PopulatePackageMap this walks the full tree, and a repeated id keeps the last object
        /// visited.
        /// </summary>
        void RegisterFileReference(QualifiedFileReference fileReference) {
            fileReferencesById[fileReference.Id] = fileReference;
            foreach (var p in fileReference.Packages) {
                PopulatePackageMap(p);
            }
        }

        /// <summary>
        /// This is a map of diagram / sub diagram id to diagram package.
        /// We populate this on load to speed up searching objects.
        /// </summary>
        void PopulatePackageMap(DiagramPackage p) {
            // Indexed by SubPackageId, the same key that AddReferenceNode assigns from the raw
            // node's package id.
            diagramPackagesById[p.SubPackageId] = p; 

            foreach(var fr in p.FileReferences) {
                RegisterFileReference(fr);
            }
        }

        /// <summary>
        /// Visits each package of the file reference in order and appends its ids to the shared
        /// list.
        /// </summary>
        void DoFileReferencePackageIds(QualifiedFileReference fileReference, List<Guid> all, bool includeSubs) {
            foreach(var p in fileReference.Packages) {
                DoPackageIds(p, all, includeSubs);
            }
        }

        /// <summary>
        /// With includeSubs true every package id is added; with false only packages flagged as sub
        /// packages are. Children are visited after their parent, giving a depth-first,
        /// parent-first order.
        /// </summary>
        void DoPackageIds(DiagramPackage p, List<Guid> all, bool includeSubs) {
            if(includeSubs || p.IsSubPackage) {
                all.Add(p.SubPackageId);
            }

            foreach(var sub in p.FileReferences) {
                DoFileReferencePackageIds(sub, all, includeSubs);
            }
        }

        /// <summary>
        /// Returns a new list built from the top-level file references; the same id can appear more
        /// than once if it occurs at several places in the tree.
        /// </summary>
        public IEnumerable<Guid> GetAllPackageIds(bool includeSubs = true) {
            List<Guid> all = new List<Guid>();
            foreach(var p in fileReferences) {
                DoFileReferencePackageIds(p, all, includeSubs);
            }

            return all;
        }
    }
}
