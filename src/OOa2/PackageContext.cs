/*
 * Builds the set of packages for a root object and for every object it reaches through internal
 * references, then runs passes over the value trees of those packages. CollectDependencies or
 * Reload registers the root as a package and walks it recursively. The walk registers sub-objects
 * as packages and records weak, strong and external dependencies by id; Packages is then rebuilt
 * from the registered packages. The static passes take the context as a plain object and walk
 * every package: AssignNewPackageIds and ResolveReferences renew ids and rewrite references
 * through an old-to-new map, BindStrongReferences attaches documents, and RemapStrongReferences
 * rewrites strong and weak ids. Most walkers skip leaf kinds, recurse into lists and maps, and
 * throw on any other node kind.
 */
using NamedReference = ValueTypes.ValuePair<string, MO7T.DO7H>;
using NamedReferenceList = System.Collections.Generic.List<ValueTypes.ValuePair<string, MO7T.DO7H>>;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
namespace OOa2 {
/// <summary>
/// RootObjectTypeName reads rootPackage, so this display only evaluates once a root package exists.
/// </summary>
[DebuggerDisplay("{RootObjectTypeName} - {RootObjectPackageId}")]
public class PackageContext {
public static readonly string[] PrimaryTypeNames = new string[] { lLQ0.ELQe.ULf1(304838), lLQ0.ELQe.ULf1(28092), lLQ0.ELQe.ULf1(299776), lLQ0.ELQe.ULf1(304926), lLQ0.ELQe.ULf1(28190), lLQ0.ELQe.ULf1(304890), lLQ0.ELQe.ULf1(28276) };
public static readonly string[] SecondaryTypeNames = new string[] { lLQ0.ELQe.ULf1(28092), lLQ0.ELQe.ULf1(299776), lLQ0.ELQe.ULf1(28190), lLQ0.ELQe.ULf1(2338), lLQ0.ELQe.ULf1(12554), lLQ0.ELQe.ULf1(28276), lLQ0.ELQe.ULf1(28378) };
public static readonly string[] AdditionalTypeNames = new string[] { lLQ0.ELQe.ULf1(299776), lLQ0.ELQe.ULf1(304748) };
/// <summary>
/// Maps each registered object to its package; the walk checks it before creating a package, which
/// stops cycles and duplicates.
/// </summary>
private readonly Hashtable packagesByObject = new Hashtable();
/// <summary>
/// Holds the external references found by the walk; BuildDependencies looks up external
/// dependencies in it by id.
/// </summary>
private List<EO07.QO0k> externalReferences = new List<EO07.QO0k>(0);
/// <summary>
/// Maps each package to its object; after a build its keys become Packages.
/// </summary>
private readonly VVJB.cVJj<hOS0.ProjectObjectReference, wORE.RORG> objectsByPackage = new VVJB.cVJj<hOS0.ProjectObjectReference, wORE.RORG>();
/// <summary>
/// Set by BuildDependencies or by CreatePackage with isRoot; CreatePackage throws if it is already
/// set.
/// </summary>
private hOS0.ProjectObjectReference rootPackage;
private eOKA.DOKO settings;
private RIxs.VIxF owner;
/// <summary>
/// When true, shape references never bring their target object in as a package; the constructor
/// sets it to true.
/// </summary>
private bool isIsolated = false;
private readonly tV0a.TV0l services;
private Guid ownerPackageId = Guid.Empty;
private Guid rootObjectPackageId = Guid.Empty;
/// <summary>
/// Starts empty, so every pass over Packages does nothing until CollectDependencies or SetPackages
/// runs.
/// </summary>
private IEnumerable<hOS0.ProjectObjectReference> packages = new hOS0.ProjectObjectReference[0];
private wORE.RORG rootObject;
private Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling subPackageHandling;
/// <summary>
/// Every package except the root, compared by reference and recomputed on each enumeration.
/// </summary>
private IEnumerable<hOS0.ProjectObjectReference> OtherPackages => eVaz.mVap.CVkx<hOS0.ProjectObjectReference>(Packages, x => !ReferenceEquals(x, rootPackage));
public PackageContext(wORE.RORG root, tV0a.TV0l services = null) { IsIsolated = true; this.services = services ?? xIFu.xIFS.rIFl(); SetRootObject(root); }
public eOKA.DOKO Settings { get => settings; set => settings = value; }
public RIxs.VIxF Owner { get => owner; set => owner = value; }
/// <summary>
/// A null root leaves both ids as they were; OwnerPackageId changes only when the root is a
/// cOam.GOad document.
/// </summary>
public void SetRootObject(wORE.RORG root) {
RootObject = root;
if (root != null) {
RootObjectPackageId = root.bORZ();
var document = root as cOam.GOad;
if (document != null) OwnerPackageId = document.PackageId;
}
}
public bool IsIsolated { get => isIsolated; set => isIsolated = value; }
public string RootObjectTypeName => rootPackage.GetTypeName();
public tV0a.TV0l Services => services;
public Guid OwnerPackageId { get => ownerPackageId; set => ownerPackageId = value; }
public Guid RootObjectPackageId { get => rootObjectPackageId; set => rootObjectPackageId = value; }
/// <summary>
/// The id of the root package as it is saved; after loading, the id the file named the root by.
/// </summary>
public Guid RootObjectId => rootPackage != null ? rootPackage.GetId() : RootObject != null ? RootObject.bORZ() : Guid.Empty;
public IEnumerable<hOS0.ProjectObjectReference> Packages { get => packages; private set => packages = value; }
public wORE.RORG RootObject { get => rootObject; private set => rootObject = value; }
/// <summary>
/// The setter copies the sequence, so later additions made by the walk never touch the caller's
/// collection; a null value makes the List constructor throw.
/// </summary>
public IEnumerable<EO07.QO0k> ExternalReferences { get => externalReferences; set => externalReferences = new List<EO07.QO0k>(value); }
/// <summary>
/// Rebuilt on every read: each distinct, non-null strong reference in all packages, in walk order.
/// </summary>
public ArrayList StrongReferences { get {
var result = new ArrayList();
foreach (var package in Packages) CollectStrongReferences(package, result);
return result; } }
public Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling SubPackageHandling { get => subPackageHandling; set => subPackageHandling = value; }
// The names below are the ones the A-build callers use; each forwards to the readable member.
public void DOkh(eOKA.DOKO value) { Settings = value; }
public void pOkf(RIxs.VIxF value) { Owner = value; }
public void lOke(bool value) { IsIsolated = value; }
public void YOkK(Guid value) { OwnerPackageId = value; }
public Guid SOka() { return RootObjectId; }
public wORE.RORG jOk6() { return RootObject; }
public void TOkr(out Dictionary<yOlc.Dependency, object> dependencies) { CollectDependencies(out dependencies); }
public void QOkN() { Reload(); }
public void GOkA(cOam.GOad document) { SetDocument(document); }
public void gOkU() { SetDocumentFromRoot(); }
public void xOkM() { Attach(); }
public void kOkq() { ResetObjects(); }
public static void cOk9(object context) { BindStrongReferences(context); }
public static void HOkB(object context, Dictionary<Guid, Guid> idMap) { RemapStrongReferences(context, idMap); }
/// <summary>
/// A strong reference found directly gets a null name. One stored as the value of a map entry whose
/// key is a name-typed mOPL gets that key's text instead.
/// </summary>
public IEnumerable<NamedReference> GetNamedStrongReferences() {
var result = new NamedReferenceList();
foreach (var package in Packages) CollectNamedReferences(package, result);
return result; }
private void CollectNamedReferences(jO6I.xO6V node, NamedReferenceList result) {
// Leaves and the other reference kinds add nothing.
if (node is YOPF.mOPL || node is vOe8.LOe4 || node is UO6F.pO6L || node is fOuV.WeakObjectReference || node is nOuU.ShapeReference || node is DO63.TO6Y) return;
// Internal references are not followed, so each package is walked only on its own.
if (node is QOuy.InternalObjectReference) return;
{ var reference = node as MO7T.DO7H; if (reference != null) { result.Add(new NamedReference(null, reference)); return; } }
{ var list = node as ValueModel.ValueList;
if (list != null) { foreach (var item in list) CollectNamedReferences(item, result); return; } }
{ var map = node as qOZB.iOZi;
// The key is walked first and, being a leaf, adds nothing. A name key with a strong value adds one
// named pair and the value is not walked again; for example, key "a" with reference r yields ("a",
// r) once, never (null, r) as well.
if (map != null) { foreach (var entry in map) { var key = entry.Key; CollectNamedReferences(key, result); var name = key as YOPF.mOPL; var value = entry.Value; if (name != null && name.Type == YOPF.mOPL.fOPH.name && value is MO7T.DO7H) { result.Add(new NamedReference((string)name, (MO7T.DO7H)value)); } else { CollectNamedReferences(entry.Value, result); } } return; } }
// Any node kind not handled above is rejected.
throw new Exception(lLQ0.ELQe.ULf1(417278)); }
public void CollectDependencies(out Dictionary<yOlc.Dependency, object> dependencies) => CollectDependencies(null, out dependencies);
/// <summary>
/// The parent is passed on to the walk; Packages is then replaced from the keys of
/// objectsByPackage.
/// </summary>
public void CollectDependencies(yOlc.Dependency parent, out Dictionary<yOlc.Dependency, object> dependencies) { BuildDependencies(parent, out dependencies); Packages = eVaz.mVap.lVD1<hOS0.ProjectObjectReference>(objectsByPackage.Keys); }
/// <summary>
/// Rebuilds the packages and discards the dependency map.
/// </summary>
public void Reload() { Dictionary<yOlc.Dependency, object> dependencies; CollectDependencies(out dependencies); }
/// <summary>
/// Hashtable.Add throws on a key already present, so RootObject must not yet be registered in
/// packagesByObject when this runs.
/// </summary>
private void BuildDependencies(yOlc.Dependency parent, out Dictionary<yOlc.Dependency, object> dependencies) {
Dictionary<Guid, cOam.GOad> documents; Dictionary<Guid, yOlc.Dependency> dependencyMap; Dictionary<Guid, EO07.QO0k> externals;
// The root must be set, since it is dereferenced at once; the same connect, OORn, TLCO, VORe
// sequence is used for every package the walk creates.
rootPackage = new hOS0.ProjectObjectReference(this);
rootPackage.SetConnectedBlob(RootObject);
RootObject.OORn(rootPackage);
RootObject.TLCO();
RootObject.VORe();
objectsByPackage.Add(rootPackage, RootObject);
packagesByObject.Add(RootObject, rootPackage);
documents = new Dictionary<Guid, cOam.GOad>();
dependencyMap = new Dictionary<Guid, yOlc.Dependency>();
// The walk fills documents with the document for each strong id and dependencyMap with one
// dependency per id.
CollectPackageDependencies(rootPackage, parent, documents, dependencyMap);
externals = new Dictionary<Guid, EO07.QO0k>();
// This includes references added during the walk; Dictionary.Add throws if two share an RO04() id.
foreach (var external in externalReferences) externals.Add(external.RO04(), external);
dependencies = new Dictionary<yOlc.Dependency, object>();
// Weak dependencies get a fresh placeholder object, strong ones their recorded document, and
// external ones their external reference. A missing id makes the indexer throw
// KeyNotFoundException.
foreach (var entry in dependencyMap) {
var dependency = entry.Value; switch (dependency.Kind) {
case Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.WeakPackage: dependencies[dependency] = new object(); break;
case Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.StrongPackage: dependencies[dependency] = documents[dependency.PackageId]; break;
case Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.ExternalObject: dependencies[dependency] = externals[dependency.PackageId]; break;
default: throw new Exception(lLQ0.ELQe.ULf1(417336)); } }
}
/// <summary>
/// Only a root package is remembered here; any other package must reach Packages through
/// SetPackages.
/// </summary>
public hOS0.ProjectObjectReference CreatePackage(Guid id, string name, bool isRoot) {
var package = new hOS0.ProjectObjectReference(this, id, name);
if (isRoot) {
if (rootPackage != null) throw new Exception(lLQ0.ELQe.ULf1(417396));
rootPackage = package;
}
return package; }
/// <summary>
/// With keepAsIs the sequence is stored as given; otherwise it goes through eVaz.mVap.lVD1 first,
/// the same call CollectDependencies applies to its keys.
/// </summary>
public void SetPackages(IEnumerable<hOS0.ProjectObjectReference> packages, bool keepAsIs = false) { Packages = keepAsIs ? packages : eVaz.mVap.lVD1<hOS0.ProjectObjectReference>(packages); }
private void CollectPackageDependencies(jO6I.xO6V node, yOlc.Dependency parent, Dictionary<Guid, cOam.GOad> documents, Dictionary<Guid, yOlc.Dependency> dependencies) {
// Every visited node calls MOlH(false) on the parent dependency, so a flag set to true below is
// reset as soon as that dependency is used as a parent.
if (parent != null) parent.MOlH(false);
if (node is YOPF.mOPL || node is vOe8.LOe4 || node is fOuV.WeakObjectReference || node is DO63.TO6Y) return;
{ var external = node as nOuU.ShapeReference; if (external != null) {
// The dependency is stored under MOuq(), replacing any entry already there for that id, including
// a strong one.
externalReferences.Add(external.mOus());
yOlc.Dependency dependency = new yOlc.Dependency(external.MOuq(), Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.ExternalObject);
dependency.MOlH(true);
dependencies[external.MOuq()] = dependency;
// The target becomes a package only when the context is not isolated and its FORD() equals the
// root's, and only if it is not yet registered.
if (IsIsolated || !(external.mOus().NOWr().FORD() == RootObject.FORD())) return;
else if (packagesByObject.Contains(external.mOus().NOWr())) return;
// A pulled-in target is registered like the root and then walked with its own dependency as
// parent.
hOS0.ProjectObjectReference package = new hOS0.ProjectObjectReference(this);
package.SetConnectedBlob(external.mOus().NOWr());
external.mOus().NOWr().OORn(package);
external.mOus().NOWr().TLCO();
external.mOus().NOWr().VORe();
objectsByPackage.Add(package, external.mOus().NOWr());
packagesByObject.Add(external.mOus().NOWr(), package);
dependency.MOlH(false);
CollectPackageDependencies(package, dependency, documents, dependencies); return; } }
{ var weak = node as UO6F.pO6L; if (weak != null) { if (!(weak.Value != Guid.Empty) || dependencies.ContainsKey(weak.Value)) return;
// Only a non-empty id that is absent under every kind is recorded, so an earlier strong or
// external entry for the same id wins.
yOlc.Dependency dependency = new yOlc.Dependency(weak.Value, Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.WeakPackage);
dependencies.Add(weak.Value, dependency);
return; } }
{ var subPackage = node as QOuy.InternalObjectReference; if (subPackage != null) {
// Null references and objects that already have a package stop here.
if (subPackage.IsNull() || packagesByObject.Contains(subPackage.GetBlob())) return;
hOS0.ProjectObjectReference package = new hOS0.ProjectObjectReference(this);
package.SetConnectedBlob(subPackage.GetBlob());
subPackage.GetBlob().OORn(package);
subPackage.GetBlob().TLCO();
subPackage.GetBlob().VORe();
objectsByPackage.Add(package, subPackage.GetBlob());
packagesByObject.Add(subPackage.GetBlob(), package);
// The sub-package is walked under the same parent, so its dependencies count as the parent's own.
CollectPackageDependencies(package, parent, documents, dependencies); return; } }
{ var strong = node as MO7T.DO7H; if (strong != null) { if (strong.IsNull()) return; yOlc.Dependency existing = dependencies.ContainsKey(strong.hO73()) ? dependencies[strong.hO73()] : null;
// An existing strong entry is kept; otherwise a strong one replaces it. Weak id G seen first and
// strong G later ends as strong with its document; strong first then weak is also strong, because
// the weak case skips known ids.
if (existing != null && existing.IsStrong) return;
else { dependencies[strong.hO73()] = new yOlc.Dependency(strong.hO73(), Quaratia.Platform.ObjectPersistanceContext.ObjectDependencyType.StrongPackage); documents[strong.hO73()] = strong.rO7i(); return; } } }
{ var list = node as ValueModel.ValueList; if (list != null) { foreach (var item in list) CollectPackageDependencies(item, parent, documents, dependencies); return; } }
{ var map = node as qOZB.iOZi; if (map != null) { foreach (var item in map.VOZX()) CollectPackageDependencies(item, parent, documents, dependencies); return; } }
throw new Exception(string.Format(lLQ0.ELQe.ULf1(417474), node)); }
/// <summary>
/// Duplicates are removed with ArrayList.Contains, which compares each new reference against all
/// earlier ones.
/// </summary>
private void CollectStrongReferences(jO6I.xO6V node, ArrayList result) {
if (node is YOPF.mOPL || node is vOe8.LOe4) return;
if (node is QOuy.InternalObjectReference) return;
if (node is nOuU.ShapeReference) return;
if (node is UO6F.pO6L) return;
if (node is fOuV.WeakObjectReference) return;
if (node is DO63.TO6Y) return;
var reference = node as MO7T.DO7H; if (reference != null) { if (reference.IsNull() || result.Contains(reference)) return; result.Add(reference); return; }
var list = node as ValueModel.ValueList; if (list != null) { foreach (var item in list) CollectStrongReferences(item, result); return; }
var map = node as qOZB.iOZi; if (map != null) { foreach (var item in map.VOZX()) CollectStrongReferences(item, result); return; }
throw new Exception(lLQ0.ELQe.ULf1(417278)); }
/// <summary>
/// Throws InvalidCastException if the root is not a cOam.GOad document.
/// </summary>
public void SetDocumentFromRoot() { SetDocument((cOam.GOad)RootObject); }
public cOam.GOad[] GetDocuments() {
var result = new ArrayList();
// Keeps only packages whose object is a cOam.GOad, in Packages order.
foreach (var package in Packages) if (package.GetBlob() is cOam.GOad) result.Add(package.GetBlob()); return (cOam.GOad[])result.ToArray(typeof(cOam.GOad)); }
public void SetDocument(cOam.GOad document) {
// Requires a root package from a build or from CreatePackage.
if (rootPackage == null) throw new Exception(lLQ0.ELQe.ULf1(417540));
// The root package gets the document argument as passed, even null; only the other packages get
// the root document as the fallback.
rootPackage.EnsureBlobHasNonEmptyId(document);
var root = rootPackage.GetBlob();
if (document == null) document = root as cOam.GOad;
SetRootObject(root);
// The indexers overwrite existing entries, so re-registering packages does not throw the way Add
// would.
foreach (var package in OtherPackages) { package.EnsureBlobHasNonEmptyId(document); packagesByObject[package.GetBlob()] = package; objectsByPackage[package] = package.GetBlob(); } }
public void Attach() {
// The root is linked before the other packages.
rootPackage.GetBlob().OORn(rootPackage);
rootPackage.GetBlob().sLCA();
foreach (var package in OtherPackages) { package.GetBlob().OORn(package); package.GetBlob().sLCA(); } }
/// <summary>
/// Each phase runs over the other packages first and over the root last.
/// </summary>
public void ResetObjects() {
foreach (var package in OtherPackages) package.GetBlob().QLCB();
rootPackage.GetBlob().QLCB();
foreach (var package in OtherPackages) { package.GetBlob().iOR0(); package.GetBlob().VORe(); }
rootPackage.GetBlob().iOR0();
rootPackage.GetBlob().VORe(); }
/// <summary>
/// Same as the overload below with the id map discarded.
/// </summary>
public static void ResolveReferences(object context, bool renewIds) => ResolveReferences(context, renewIds, out _);
/// <summary>
/// Each package gets a new Guid, and references are then rewritten through the map. For example,
/// with packages A and B, an internal reference to B becomes B', and one to an id outside the map
/// is cleared.
/// </summary>
public static void AssignNewPackageIds(object context, out Dictionary<Guid, Guid> idMap) {
var map = new Dictionary<Guid, Guid>();
idMap = map;
var packageContext = (PackageContext)context;
foreach (var package in packageContext.Packages) {
var oldId = package.GetId();
var newId = Guid.NewGuid();
map[oldId] = newId;
package.SetPkgId(newId);
}
foreach (var package in packageContext.Packages)
RemapReference(package, map);
// Throws KeyNotFoundException if RootObjectPackageId is not the id of one of the packages.
packageContext.RootObjectPackageId = map[packageContext.RootObjectPackageId];
}
public static void ResolveReferences(object context, bool renewIds, out Dictionary<Guid, Guid> idMap) {
var map = new Dictionary<Guid, Guid>();
idMap = map;
var packageContext = (PackageContext)context;
var objectsById = new VVJB.cVJj<Guid, wORE.RORG>();
foreach (var package in packageContext.Packages) {
if (renewIds) {
// Each object renews its own id through UORt(); reading bORZ() before and after gives the map
// entry.
var oldId = package.GetBlob().bORZ();
package.GetBlob().UORt();
var newId = package.GetBlob().bORZ();
map[oldId] = newId;
package.SetPkgId(newId);
}
// Keyed after renewal, so the keys match the rewritten references.
objectsById.Add(package.GetId(), package.GetBlob());
}
// Rewriting must come before resolving, or references would still carry old ids that have no entry
// in objectsById. RootObjectPackageId is not changed here.
if (renewIds)
foreach (var package in packageContext.Packages)
RemapReference(package, map);
foreach (var package in packageContext.Packages)
ResolvePackageReference(package, objectsById);
}
public static void BindStrongReferences(object context) {
var documents = new Hashtable();
var packageContext = (PackageContext)context;
{ var document = packageContext.RootObject as cOam.GOad; if (document != null) documents[packageContext.OwnerPackageId] = document; }
foreach (var package in packageContext.Packages)
BindStrongReference(package, documents);
}
private static void BindStrongReference(object node, object documents) {
if (node is YOPF.mOPL) return;
if (node is vOe8.LOe4) return;
if (node is QOuy.InternalObjectReference) return;
if (node is UO6F.pO6L) return;
if (node is fOuV.WeakObjectReference) return;
if (node is nOuU.ShapeReference) return;
if (node is DO63.TO6Y) return;
{ var reference = node as MO7T.DO7H; if (reference != null) { reference.NO7b((cOam.GOad)((Hashtable)documents)[reference.hO73()]); return; } }
{ var map = node as qOZB.iOZi;
if (map != null) { foreach (var item in map.VOZX()) BindStrongReference(item, documents); return; } }
{ var list = node as ValueModel.ValueList;
if (list != null) { foreach (var item in list) BindStrongReference(item, documents); return; } }
throw new Exception(string.Format(lLQ0.ELQe.ULf1(417474), node)); }
private static void ResolvePackageReference(object node, VVJB.cVJj<Guid, wORE.RORG> objectsById, bool includeExternals = true) {
if (node is YOPF.mOPL) return;
if (node is vOe8.LOe4) return;
if (node is MO7T.DO7H) return;
if (node is UO6F.pO6L) return;
if (node is DO63.TO6Y) return;
if (node is fOuV.WeakObjectReference && !includeExternals) return;
// Internal and weak object references are pointed at the object registered under their stored id.
if (node is QOuy.InternalObjectReference || node is fOuV.WeakObjectReference) {
var reference = (zOuB.ObjectReference)node;
reference.UnsafeSetBlobDoNotCall(objectsById[reference.GetBlobId_Internal()]); return; }
{ var map = node as qOZB.iOZi; if (map != null) { foreach (var item in map.VOZX()) ResolvePackageReference(item, objectsById); return; } }
{ var list = node as ValueModel.ValueList; if (list != null) { foreach (var item in list) ResolvePackageReference(item, objectsById); return; } }
throw new Exception(string.Format(lLQ0.ELQe.ULf1(417474), node)); }
public IEnumerable<wORE.RORG> GetReferencedObjects(jO6I.xO6V node) {
var packagesById = eVaz.mVap.QVRl<hOS0.ProjectObjectReference, Guid, hOS0.ProjectObjectReference>(Packages, x => new KeyValuePair<Guid, hOS0.ProjectObjectReference>(x.GetBlob().bORZ(), x), false);
var found = new zVPW.PVPe<hOS0.ProjectObjectReference>();
CollectReferencedPackages(node, packagesById, found, true);
return eVaz.mVap.Select<hOS0.ProjectObjectReference, wORE.RORG>(found, x => x.GetBlob()); }
private void CollectReferencedPackages(jO6I.xO6V node, Dictionary<Guid, hOS0.ProjectObjectReference> packagesById, zVPW.PVPe<hOS0.ProjectObjectReference> found, bool followSpecial) {
if (node is QOuy.InternalObjectReference) {
var subPackage = (QOuy.InternalObjectReference)node;
// A package whose type name matches is still included, but the walk inside it runs with
// followSpecial off. For example, root to S (matching) to T to S2 (matching) collects S and T but
// not S2.
var isSpecial = subPackage.GetBlob()?.TypeName == lLQ0.ELQe.ULf1(17342);
if (!followSpecial && isSpecial) return;
// Ids with no package are ignored; found keeps each package once and stops cycles.
var package = eVaz.mVap.bV6M<Guid, hOS0.ProjectObjectReference>(packagesById, subPackage.GetBlobId_Internal(), null);
if (package != null && !found.Contains(package)) {
found.Add(package);
CollectReferencedPackages(package, packagesById, found, followSpecial && !isSpecial);
}
return;
}
// Unlike the other walkers, this one ignores any node that is not an internal reference, map or
// list and never throws.
var map = node as qOZB.iOZi;
if (map != null) {
foreach (var item in map.VOZX()) {
CollectReferencedPackages(item, packagesById, found, followSpecial);
}
return;
}
var list = node as ValueModel.ValueList;
if (list != null) {
foreach (var item in list) {
CollectReferencedPackages(item, packagesById, found, followSpecial);
}
return;
}
}
private static void RemapReference(object node, Dictionary<Guid, Guid> idMap) {
if (node is YOPF.mOPL || node is vOe8.LOe4 || node is MO7T.DO7H || node is UO6F.pO6L) return;
if (node is QOuy.InternalObjectReference || node is fOuV.WeakObjectReference) {
var reference = (zOuB.ObjectReference)node;
// Null references are left as they are; a reference to an id outside the map is cleared to null.
if (reference.IsNull()) return;
else if (!idMap.ContainsKey(reference.GetBlobId_Internal())) { reference.UnsafeSetBlobDoNotCall(null); return; } reference.SetBlobId_Unsafe(idMap[reference.GetBlobId_Internal()]); return; }
{ var external = node as nOuU.ShapeReference; if (external != null) { if (!idMap.ContainsKey(external.MOuq())) return;
external.oOuO(idMap[external.MOuq()]); return; } }
{ var target = node as DO63.TO6Y; if (target != null) { if (!idMap.ContainsKey(target.Value)) return;
target.MO6G(idMap[target.Value]); return; } }
{ var list = node as ValueModel.ValueList;
if (list != null) { foreach (var item in list) RemapReference(item, idMap); return; } }
{ var map = node as qOZB.iOZi;
if (map != null) { foreach (var item in map.VOZX()) RemapReference(item, idMap); return; } }
throw new Exception(string.Format(lLQ0.ELQe.ULf1(417474), node)); }
/// <summary>
/// Rewrites strong ids and weak package ids through the map and leaves unmapped ids unchanged.
/// </summary>
public static void RemapStrongReferences(object context, Dictionary<Guid, Guid> idMap) {
foreach (var package in ((PackageContext)context).Packages) RemapStrongReference(package, idMap); }
private static void RemapStrongReference(object node, Dictionary<Guid, Guid> idMap) {
if (node is YOPF.mOPL) return;
if (node is vOe8.LOe4) return;
if (node is QOuy.InternalObjectReference) return;
if (node is fOuV.WeakObjectReference) return;
if (node is DO63.TO6Y) return;
var strong = node as MO7T.DO7H; if (strong != null) { if (!idMap.ContainsKey(strong.hO73())) return; strong.uO7j(idMap[strong.hO73()]); return; }
var weak = node as UO6F.pO6L; if (weak != null) { if (!idMap.ContainsKey(weak.Value)) return; weak.QO6s(idMap[weak.Value]); return; }
var list = node as ValueModel.ValueList; if (list != null) { foreach (var item in list) RemapStrongReference(item, idMap); return; }
var map = node as qOZB.iOZi; if (map != null) { foreach (var item in map.VOZX()) RemapStrongReference(item, idMap); return; }
throw new Exception(string.Format(lLQ0.ELQe.ULf1(417474), node)); }
/// <summary>
/// Only value lists and maps count as containers.
/// </summary>
private static bool IsContainer(object node) { if (node is ValueModel.ValueList) return true; if (node is qOZB.iOZi) return true; return false; }
/// <summary>
/// Walks in pre-order: a container yields itself and then its contents, and a map yields each key
/// before its value. For example, list [a, [b], c] yields the list, a, the inner list, b, c.
/// </summary>
private static IEnumerable<jO6I.xO6V> Flatten(object node) {
var list = node as ValueModel.ValueList;
if (list != null) {
yield return list;
foreach (var item in list) { if (IsContainer(item)) foreach (var inner in Flatten(item)) yield return inner; else yield return item; }
yield break;
}
var map = node as qOZB.iOZi;
if (map != null) {
yield return map;
foreach (var entry in map) {
var key = entry.Key;
if (IsContainer(key)) foreach (var inner in Flatten(key)) yield return inner; else yield return key;
var value = entry.Value;
if (IsContainer(value)) foreach (var inner in Flatten(value)) yield return inner; else yield return value;
}
yield break;
}
yield return (jO6I.xO6V)node; }
/// <summary>
/// Lazy: Packages is read only when enumeration starts.
/// </summary>
public static IEnumerable<jO6I.xO6V> EnumerateNodes(object context) { var packageContext = (PackageContext)context; foreach (var package in packageContext.Packages) { foreach (var node in Flatten(package)) { yield return node; } } yield break; }
}
}
