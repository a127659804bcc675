using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace zzz
{
    /// <summary>
    /// Build C's package context: a root object with the stored data (Wzu.ezq) of every object
    /// that saving it takes along, or, after Quaratia.Platform.ObjectPersistence.Load, the stored
    /// data read back, which fmMA and ImMj hand to the objects and take away again. Build B holds
    /// the same class as Qzj.ezw, build A as OOa2.PackageContext.
    /// </summary>
    public partial class yzm
    {
        private readonly Dictionary<pxsC.gxsT, Wzu.ezq> packagesByObject = new Dictionary<pxsC.gxsT, Wzu.ezq>();
        private readonly Dictionary<Wzu.ezq, pxsC.gxsT> objectsByPackage = new Dictionary<Wzu.ezq, pxsC.gxsT>();
        private Wzu.ezq rootPackage;
        private PVM.MVi owner;
        private lzI.xz1 settings;
        private bool isIsolated;
        private readonly fXY.SXF version;
        private Guid rootObjectId = Guid.Empty;
        private Guid rootObjectPackageId = Guid.Empty;
        private IEnumerable<Wzu.ezq> packages = new Wzu.ezq[0];
        private pxsC.gxsT rootObject;
        private SubPackageHandling subPackageHandling;
        private IEnumerable<Wzu.ezq> OtherPackages => packages.Where(x => !ReferenceEquals(x, rootPackage));

        /// <summary>
        /// A context made here starts isolated. Without a version it is the one this program
        /// writes.
        /// </summary>
        public yzm(pxsC.gxsT root, fXY.SXF version = null)
        {
            isIsolated = true;
            this.version = version ?? iNq.lN7.TTb0();
            SetRootObject(root);
        }

        private void SetRootObject(pxsC.gxsT root)
        {
            rootObject = root;
            // The package id of a package root (build A's OwnerPackageId, B's ownerPackageId);
            // any other root keeps the id read from the file.
            var package = root as gzw.qzn;
            if (package != null)
            {
                rootObjectPackageId = package.PackageId;
            }
        }

        /// <summary>The file version the data was written in (or is to be written in).</summary>
        public fXY.SXF JmyK() => version;

        /// <summary>
        /// The id of the root object as it is saved: the root's stored data, else the root object,
        /// else the id the file named the root by (XmyZ).
        /// </summary>
        public Guid amyl() => rootPackage != null ? rootPackage.xmw4() : rootObject != null ? rootObject.EmsJ() : rootObjectId;

        public void XmyZ(Guid value) => rootObjectId = value;

        public Guid jmyG() => rootObjectPackageId;

        public void zmyE(Guid value) => rootObjectPackageId = value;

        public IEnumerable<Wzu.ezq> Gmyb() => packages;

        /// <summary>
        /// Unless keepAsIs is set (a lazy load), the sequence is read at once into a list, so later
        /// changes to it do not show through Gmyb.
        /// </summary>
        public void BmMU(IEnumerable<Wzu.ezq> value, bool keepAsIs = false)
        {
            packages = keepAsIs ? value : value.ToList();
        }

        /// <summary>
        /// Stored data for the loader to read into. Only one root is allowed; data that is not the
        /// root is returned without being registered.
        /// </summary>
        public Wzu.ezq nmMn(Guid id, string name, bool isRoot)
        {
            var package = new Wzu.ezq(this, id, name);
            if (isRoot)
            {
                if (rootPackage != null) throw new InvalidOperationException();
                rootPackage = package;
            }
            return package;
        }

        public void nmyP(bool value) => isIsolated = value;

        /// <summary>The project store the context was saved from or is saved into.</summary>
        public PVM.MVi Lmyx() => owner;

        public void nmya(PVM.MVi value) => owner = value;

        public void Kmy5(SubPackageHandling value) => subPackageHandling = value;

        /// <summary>The packages already loaded for the document.</summary>
        public void amyO(lzI.xz1 value) => settings = value;

        public pxsC.gxsT pmyo() => rootObject;

        /// <summary>The name the root object's type is stored under.</summary>
        public string Umy3() => rootPackage.hmwi();

        /// <summary>
        /// Builds the stored data afresh from the root object: each object is attached to its data
        /// while it writes into it (CommitObjectData) and is detached again. The root is registered
        /// before the walk, so an internal reference back to it counts as already there. The maps
        /// are not cleared first, so a second call adds the root again and Add throws on the
        /// duplicate key.
        /// </summary>
        public void fmMN()
        {
            rootPackage = new Wzu.ezq(this, rootObject);
            AddPackage(rootPackage, rootObject);
            CollectPackages(rootPackage);
            packages = objectsByPackage.Keys.ToList();
        }

        /// <summary>
        /// Builds the stored data afresh (fmMN) and hands back what it refers to outside itself
        /// (build A's CollectDependencies, the readable twin's ProtoBreader.CollectObjects): a
        /// package reference gives a strong dependency on that package, with the package it points
        /// at; a stored package id gives a weak one, with a placeholder object; a reference to an
        /// object outside gives an external one, with that reference. A strong dependency replaces
        /// a weak one on the same package; a weak one never replaces anything.
        /// </summary>
        public void CollectObjects(out Dictionary<UzB.xzo, object> objects)
        {
            fmMN();
            var dependencies = new Dictionary<Guid, UzB.xzo>();
            var targets = new Dictionary<Guid, object>();
            foreach (var package in packages)
            {
                CollectDependencies(package, dependencies, targets);
            }
            objects = new Dictionary<UzB.xzo, object>();
            foreach (var entry in dependencies)
            {
                objects[entry.Value] = targets[entry.Key];
            }
        }

        private void CollectDependencies(QxsL.kxsj node, Dictionary<Guid, UzB.xzo> dependencies, Dictionary<Guid, object> targets)
        {
            var reference = node as Uz4.TzL;
            if (reference != null)
            {
                // Internal references are packages of this context already; weak ones are leaves.
                if (reference.Type != ObjectReferenceType.Package || reference.pmw5() == Guid.Empty) return;
                UzB.xzo existing;
                if (dependencies.TryGetValue(reference.pmw5(), out existing) && existing.IsStrong) return;
                dependencies[reference.pmw5()] = new UzB.xzo(reference.pmw5(), ObjectDependencyType.StrongPackage);
                targets[reference.pmw5()] = reference.vCE1();
                return;
            }
            var packageId = node as txsy.Sxsb;
            if (packageId != null)
            {
                if (packageId.Value == Guid.Empty || dependencies.ContainsKey(packageId.Value)) return;
                dependencies.Add(packageId.Value, new UzB.xzo(packageId.Value, ObjectDependencyType.WeakPackage));
                targets[packageId.Value] = new object();
                return;
            }
            var external = node as tzj.izC;
            if (external != null)
            {
                dependencies[external.WmwZ()] = new UzB.xzo(external.WmwZ(), ObjectDependencyType.ExternalObject);
                targets[external.WmwZ()] = external;
                return;
            }
            var list = node as yz5.Azg;
            if (list != null) { foreach (var item in list) CollectDependencies(item, dependencies, targets); return; }
            var map = node as CmB.kmo;
            if (map != null) { foreach (var entry in map) CollectDependencies(entry.Value, dependencies, targets); }
        }

        private void AddPackage(Wzu.ezq package, pxsC.gxsT value)
        {
            value.AttachStoredData(package);
            value.CommitObjectData();
            value.AttachStoredData(null);
            objectsByPackage.Add(package, value);
            packagesByObject.Add(value, package);
        }

        /// <summary>
        /// Internal references bring their objects in, each walked in turn; objects already
        /// registered are skipped, which ends cycles. Other values are leaves here.
        /// </summary>
        private void CollectPackages(QxsL.kxsj node)
        {
            var reference = node as Uz4.TzL;
            if (reference != null)
            {
                var target = reference.vCE1();
                if (reference.Type != ObjectReferenceType.Internal || target == null || packagesByObject.ContainsKey(target)) return;
                var package = new Wzu.ezq(this, target);
                AddPackage(package, target);
                CollectPackages(package);
                return;
            }
            var list = node as yz5.Azg;
            if (list != null) { foreach (var item in list) CollectPackages(item); return; }
            var map = node as CmB.kmo;
            if (map != null) { foreach (var entry in map) CollectPackages(entry.Value); }
        }

        /// <summary>Attaches every object to its stored data and has it read it (the root first).</summary>
        public void fmMA()
        {
            rootPackage.VmwR().AttachStoredData(rootPackage);
            rootPackage.VmwR().LoadObjectData();
            foreach (var package in OtherPackages)
            {
                package.VmwR().AttachStoredData(package);
                package.VmwR().LoadObjectData();
            }
        }

        /// <summary>
        /// Runs every object's PreLoadComplete, then ends every object's load (OnLoadComplete) and
        /// detaches it from its stored data: in both passes the other packages before the root,
        /// which comes last, after everything that depends on it.
        /// </summary>
        public void ImMj()
        {
            foreach (var package in OtherPackages)
            {
                package.VmwR().PreLoadComplete();
            }
            rootPackage.VmwR().PreLoadComplete();
            foreach (var package in OtherPackages)
            {
                package.VmwR().EndLoad();
                package.VmwR().AttachStoredData(null);
            }
            rootPackage.VmwR().EndLoad();
            rootPackage.VmwR().AttachStoredData(null);
        }
    }
}
