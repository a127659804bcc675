using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Qzj
{
    /// <summary>
    /// Build B's package context: a root object with every package record (nzb.TzV) that saving
    /// it takes along, or, after vlv.Wlh.Load, the records read back, which sn7R, pn7F, jn7i and
    /// Jn73 bind to live objects again. Build A holds the same class as OOa2.PackageContext.
    /// </summary>
    public class ezw
    {
        private readonly Dictionary<MryA.pryg, nzb.TzV> packagesByObject = new Dictionary<MryA.pryg, nzb.TzV>();
        private readonly Dictionary<nzb.TzV, MryA.pryg> objectsByPackage = new Dictionary<nzb.TzV, MryA.pryg>();
        private nzb.TzV rootPackage;
        private Qfp.BfM owner;
        private bool isIsolated;
        private readonly Platform.Versioning.VersionNumber version;
        private Guid ownerPackageId = Guid.Empty;
        private IEnumerable<nzb.TzV> packages = new nzb.TzV[0];
        private MryA.pryg rootObject;
        private SubPackageHandling subPackageHandling;
        private IEnumerable<nzb.TzV> OtherPackages => packages.Where(x => !ReferenceEquals(x, rootPackage));

        /// <summary>
        /// A context made here starts isolated, so collecting it never pulls in external objects
        /// as packages. Without a version it is the one this program writes.
        /// </summary>
        public ezw(MryA.pryg root, Platform.Versioning.VersionNumber version = null)
        {
            isIsolated = true;
            this.version = version ?? xiV.HiK.V29b();
            SetRootObject(root);
        }

        private void SetRootObject(MryA.pryg root)
        {
            rootObject = root;
            if (root != null)
            {
                RootObjectPackageId = root.vngU();
                var package = root as SzW.rz2;
                if (package != null) ownerPackageId = package.PackageId;
            }
        }

        public Guid RootObjectPackageId { get; set; }

        /// <summary>
        /// The id of the root package as it is saved; after loading, the id the file named the root by.
        /// </summary>
        public Guid RootObjectId => rootPackage != null ? rootPackage.OYth() : rootObject != null ? rootObject.vngU() : Guid.Empty;

        public IEnumerable<nzb.TzV> Packages => packages;

        /// <summary>
        /// A record for vlv.Wlh to read into. Only one root package is allowed; packages that are
        /// not root are returned without being registered.
        /// </summary>
        public nzb.TzV CreatePackage(Guid id, string name, bool isRoot)
        {
            var package = new nzb.TzV(this, id, name);
            if (isRoot)
            {
                if (rootPackage != null) throw new InvalidOperationException();
                rootPackage = package;
            }
            return package;
        }

        /// <summary>
        /// Unless keepAsIs is set (a lazy load), the sequence is read at once into a list, so later
        /// changes to it do not show through Packages.
        /// </summary>
        public void SetPackages(IEnumerable<nzb.TzV> value, bool keepAsIs = false)
        {
            packages = keepAsIs ? value : value.ToList();
        }

        /// <summary>The file version the records were written in (or are to be written in).</summary>
        public Platform.Versioning.VersionNumber Qn7H() => version;

        /// <summary>The id of the package that owns the root object.</summary>
        public Guid Pn7D() => ownerPackageId;

        public void Ln7p(Guid value) => ownerPackageId = value;

        public void Gn7W(bool value) => isIsolated = value;

        public void znGg(SubPackageHandling value) => subPackageHandling = value;

        /// <summary>The project store the context was saved from or is saved into.</summary>
        public Qfp.BfM Fn7f() => owner;

        public void kn7T(Qfp.BfM value) => owner = value;

        public MryA.pryg Rn78() => rootObject;

        /// <summary>
        /// Builds the package set afresh from the root object: each object gets its record while it
        /// writes its data into it (CommitObjectData) and loses it again. The root is registered
        /// before the walk, so a sub-package that points back to it counts as already there. The
        /// maps are not cleared first, so a second call adds the root again and Add throws on the
        /// duplicate key.
        /// </summary>
        public void Dn7n()
        {
            rootPackage = new nzb.TzV(this);
            rootPackage.iYtk(rootObject);
            AddPackage(rootPackage, rootObject);
            CollectPackages(rootPackage);
            packages = objectsByPackage.Keys.ToList();
        }

        private void AddPackage(nzb.TzV package, MryA.pryg value)
        {
            value.SetRecord(package);
            value.CommitObjectData();
            value.SetRecord(null);
            objectsByPackage.Add(package, value);
            packagesByObject.Add(value, package);
        }

        /// <summary>
        /// Internal references bring their objects in as packages, each walked in turn; objects
        /// already registered are skipped, which ends cycles. Other values are leaves here.
        /// </summary>
        private void CollectPackages(dryh.Vryk node)
        {
            var reference = node as Vzv.Ezh;
            if (reference != null)
            {
                if (reference.Type != ObjectReferenceType.Internal || reference.KFVf() || packagesByObject.ContainsKey(reference.cFVa())) return;
                var package = new nzb.TzV(this);
                package.iYtk(reference.cFVa());
                AddPackage(package, reference.cFVa());
                CollectPackages(package);
                return;
            }
            var list = node as LzU.lzJ;
            if (list != null) { foreach (var item in list) CollectPackages(item); return; }
            var map = node as ElI.PersistMap;
            if (map != null) { foreach (var item in map.GetChildValues()) CollectPackages(item); }
        }

        /// <summary>
        /// Binds the records to objects made for document (the root's record first); with null, the
        /// document is the root record's own object. The lookup maps follow the new objects.
        /// </summary>
        public void sn7R(SzW.rz2 document)
        {
            rootPackage.OYtd(document);
            var root = rootPackage.BYtK();
            if (document == null) document = root as SzW.rz2;
            SetRootObject(root);
            foreach (var package in OtherPackages)
            {
                package.OYtd(document);
                packagesByObject[package.BYtK()] = package;
                objectsByPackage[package] = package.BYtK();
            }
        }

        /// <summary>Gives every object its record and has it read its data (the root first).</summary>
        public void jn7i()
        {
            rootPackage.BYtK().SetRecord(rootPackage);
            rootPackage.BYtK().LoadObjectData();
            foreach (var package in OtherPackages)
            {
                package.BYtK().SetRecord(package);
                package.BYtK().LoadObjectData();
            }
        }

        /// <summary>
        /// Ends the load of every object and takes its record away: the other packages before the
        /// root, which comes last, after everything that depends on it.
        /// </summary>
        public void Jn73()
        {
            foreach (var package in OtherPackages)
            {
                package.BYtK().EndLoad();
                package.BYtK().SetRecord(null);
            }
            rootPackage.BYtK().EndLoad();
            rootPackage.BYtK().SetRecord(null);
        }

        /// <summary>
        /// Points the internal and weak references at the loaded objects. With renewIds, every
        /// object first gets a fresh id, its record takes it, and the references are remapped: in
        /// two passes, since a reference to a package not yet renewed would find no entry. Every
        /// reference target must be among the packages, or the lookup throws.
        /// </summary>
        public static void pn7F(object context, bool renewIds)
        {
            var map = new Dictionary<Guid, Guid>();
            var packageContext = (ezw)context;
            var objectsById = new Dictionary<Guid, MryA.pryg>();
            foreach (var package in packageContext.packages)
            {
                if (renewIds)
                {
                    var oldId = package.BYtK().vngU();
                    package.BYtK().RenewId();
                    var newId = package.BYtK().vngU();
                    map[oldId] = newId;
                    package.RYt4(newId);
                }
                objectsById.Add(package.OYth(), package.BYtK());
            }
            if (renewIds)
                foreach (var package in packageContext.packages)
                    RemapReference(package, map);
            foreach (var package in packageContext.packages)
                ResolveReference(package, objectsById);
        }

        private static void ResolveReference(dryh.Vryk node, Dictionary<Guid, MryA.pryg> objectsById)
        {
            var reference = node as Vzv.Ezh;
            if (reference != null)
            {
                if (reference.Type != ObjectReferenceType.Package) reference.rYz7(objectsById[reference.qYzg()]);
                return;
            }
            var map = node as ElI.PersistMap;
            if (map != null) { foreach (var item in map.GetChildValues()) ResolveReference(item, objectsById); return; }
            var list = node as LzU.lzJ;
            if (list != null) { foreach (var item in list) ResolveReference(item, objectsById); }
        }

        /// <summary>
        /// A reference whose target is not among the renewed packages is cleared, because a copy
        /// must not point at the source's objects.
        /// </summary>
        private static void RemapReference(dryh.Vryk node, Dictionary<Guid, Guid> idMap)
        {
            var reference = node as Vzv.Ezh;
            if (reference != null)
            {
                if (reference.Type == ObjectReferenceType.Package || reference.KFVf()) return;
                if (!idMap.ContainsKey(reference.qYzg())) { reference.rYz7(null); return; }
                reference.FYzj(idMap[reference.qYzg()]);
                return;
            }
            var external = node as pzk.HzA;
            if (external != null) { if (idMap.ContainsKey(external.fYtB())) external.bYtp(idMap[external.fYtB()]); return; }
            var id = node as Kryp.iryM;
            if (id != null) { if (idMap.ContainsKey(id.Value)) id.xnqY(idMap[id.Value]); return; }
            var list = node as LzU.lzJ;
            if (list != null) { foreach (var item in list) RemapReference(item, idMap); return; }
            var map = node as ElI.PersistMap;
            if (map != null) { foreach (var item in map.GetChildValues()) RemapReference(item, idMap); }
        }

        /// <summary>Moves the package references and package ids found in idMap to their new ids.</summary>
        public static void Wn76(object context, Dictionary<Guid, Guid> idMap)
        {
            foreach (var package in ((ezw)context).packages) RemapPackageReference(package, idMap);
        }

        private static void RemapPackageReference(dryh.Vryk node, Dictionary<Guid, Guid> idMap)
        {
            var reference = node as Vzv.Ezh;
            if (reference != null) { if (reference.Type == ObjectReferenceType.Package && idMap.ContainsKey(reference.qYzg())) reference.FYzj(idMap[reference.qYzg()]); return; }
            var packageId = node as zrys.TryP;
            if (packageId != null) { if (idMap.ContainsKey(packageId.Value)) packageId.lnqr(idMap[packageId.Value]); return; }
            var list = node as LzU.lzJ;
            if (list != null) { foreach (var item in list) RemapPackageReference(item, idMap); return; }
            var map = node as ElI.PersistMap;
            if (map != null) { foreach (var item in map.GetChildValues()) RemapPackageReference(item, idMap); }
        }
    }
}
