using System;
using System.Collections.Generic;
using Quaratia.Platform.ObjectPersistanceContext;

namespace zzz
{
    /// <summary>
    /// The steps of yzm that bind loaded data to objects again (build A's PackageContext
    /// SetDocument, ResolveReferences and BindStrongReferences; build B's Qzj.ezw sn7R and pn7F).
    /// They need members the tree does not hold yet: Wzu.ezq.CreateObject(document) and
    /// Wzu.ezq.SetId(id) (A's EnsureBlobHasNonEmptyId and SetPkgId), pxsC.gxsT.RenewId() (A's
    /// UORt), Uz4.TzL.SetTarget(value) and SetTargetId(id) (A's UnsafeSetBlobDoNotCall and
    /// SetBlobId_Unsafe), tzj.izC.SetId(id) and UxsM.lxsi.SetValue(id) (A's ShapeReference.oOuO
    /// and TO6Y.MO6G).
    /// </summary>
    public partial class yzm
    {
        /// <summary>
        /// Makes the objects for the data read back, for document (build A's GOkA, SetDocument):
        /// the root's first; with null, the document is the root's own object. The lookup maps
        /// follow the objects the data now holds.
        /// </summary>
        public void smMX(gzw.qzn document)
        {
            if (rootPackage == null) throw new InvalidOperationException();
            rootPackage.CreateObject(document);
            var root = rootPackage.VmwR();
            if (document == null) document = root as gzw.qzn;
            SetRootObject(root);
            foreach (var package in OtherPackages)
            {
                package.CreateObject(document);
                packagesByObject[package.VmwR()] = package;
                objectsByPackage[package] = package.VmwR();
            }
        }

        /// <summary>The same, for the root object as the document (build A's gOkU, SetDocumentFromRoot).</summary>
        public void fmMr()
        {
            smMX((gzw.qzn)rootObject);
        }

        /// <summary>
        /// Points the internal and weak references at the loaded objects (build A's
        /// ResolveReferences). With renewIds, every object first gets a fresh id, its data takes
        /// it, and the references are remapped: in two passes, since a reference to an object not
        /// yet renewed would find no entry. A reference whose target is not among the objects (a
        /// null one, or one cleared by the remap) points at nothing, as build A's default-giving map.
        /// </summary>
        public static void nmML(yzm context, bool renewIds)
        {
            var map = new Dictionary<Guid, Guid>();
            var objectsById = new Dictionary<Guid, pxsC.gxsT>();
            foreach (var package in context.packages)
            {
                if (renewIds)
                {
                    var oldId = package.VmwR().EmsJ();
                    package.VmwR().RenewId();
                    var newId = package.VmwR().EmsJ();
                    map[oldId] = newId;
                    package.SetId(newId);
                }
                objectsById.Add(package.xmw4(), package.VmwR());
            }
            if (renewIds)
                foreach (var package in context.packages)
                    RemapReference(package, map);
            foreach (var package in context.packages)
                ResolveReference(package, objectsById);
        }

        private static void ResolveReference(QxsL.kxsj node, Dictionary<Guid, pxsC.gxsT> objectsById)
        {
            var reference = node as Uz4.TzL;
            if (reference != null)
            {
                pxsC.gxsT target;
                if (reference.Type != ObjectReferenceType.Package) { objectsById.TryGetValue(reference.pmw5(), out target); reference.SetTarget(target); }
                return;
            }
            var map = node as CmB.kmo;
            if (map != null) { foreach (var entry in map) ResolveReference(entry.Value, objectsById); return; }
            var list = node as yz5.Azg;
            if (list != null) { foreach (var item in list) ResolveReference(item, objectsById); }
        }

        /// <summary>
        /// A reference whose target is not among the renewed objects is cleared, because a copy
        /// must not point at the source's objects.
        /// </summary>
        private static void RemapReference(QxsL.kxsj node, Dictionary<Guid, Guid> idMap)
        {
            var reference = node as Uz4.TzL;
            if (reference != null)
            {
                if (reference.Type == ObjectReferenceType.Package || reference.pmw5() == Guid.Empty) return;
                if (!idMap.ContainsKey(reference.pmw5())) { reference.SetTarget(null); return; }
                reference.SetTargetId(idMap[reference.pmw5()]);
                return;
            }
            var external = node as tzj.izC;
            if (external != null) { if (idMap.ContainsKey(external.WmwZ())) external.SetId(idMap[external.WmwZ()]); return; }
            var id = node as UxsM.lxsi;
            if (id != null) { if (idMap.ContainsKey(id.Value)) id.SetValue(idMap[id.Value]); return; }
            var list = node as yz5.Azg;
            if (list != null) { foreach (var item in list) RemapReference(item, idMap); return; }
            var map = node as CmB.kmo;
            if (map != null) { foreach (var entry in map) RemapReference(entry.Value, idMap); }
        }

        /// <summary>
        /// Moves the package references and package ids (txsy.Sxsb, such as page links) found in
        /// idMap to their new ids, for data copied under another package id (build B's
        /// Qzj.ezw.Wn76, A's RemapStrongReferences; used by qoX.Dop.w0dF). Object ids are left.
        /// </summary>
        public static void RemapPackageIds(yzm context, Dictionary<Guid, Guid> idMap)
        {
            foreach (var package in context.packages)
                RemapPackageReference(package, idMap);
        }

        private static void RemapPackageReference(QxsL.kxsj node, Dictionary<Guid, Guid> idMap)
        {
            var reference = node as Uz4.TzL;
            if (reference != null) { if (reference.Type == ObjectReferenceType.Package && idMap.ContainsKey(reference.pmw5())) reference.SetTargetId(idMap[reference.pmw5()]); return; }
            var packageId = node as txsy.Sxsb;
            if (packageId != null) { if (idMap.ContainsKey(packageId.Value)) packageId.SetValue(idMap[packageId.Value]); return; }
            var list = node as yz5.Azg;
            if (list != null) { foreach (var item in list) RemapPackageReference(item, idMap); return; }
            var map = node as CmB.kmo;
            if (map != null) { foreach (var entry in map) RemapPackageReference(entry.Value, idMap); }
        }

        /// <summary>
        /// Points the package references at the root object, when it is a package, by the id of
        /// the package that owns it (build A's cOk9, BindStrongReferences); references to any
        /// other package are left pointing at nothing, with their package id kept.
        /// </summary>
        public static void Tmyt(yzm context)
        {
            var documents = new Dictionary<Guid, gzw.qzn>();
            var document = context.rootObject as gzw.qzn;
            if (document != null) documents[context.rootObjectPackageId] = document;
            foreach (var package in context.packages)
                BindPackageReference(package, documents);
        }

        private static void BindPackageReference(QxsL.kxsj node, Dictionary<Guid, gzw.qzn> documents)
        {
            var reference = node as Uz4.TzL;
            if (reference != null)
            {
                if (reference.Type == ObjectReferenceType.Package)
                {
                    gzw.qzn document;
                    Guid packageId = reference.pmw5();
                    documents.TryGetValue(packageId, out document);
                    reference.SetTarget(document);
                    // As A's DO7H.NO7b: the reference keeps a package id, not the object's id, and
                    // keeps its own when the package is not found.
                    reference.SetTargetId(document != null ? document.PackageId : packageId);
                }
                return;
            }
            var map = node as CmB.kmo;
            if (map != null) { foreach (var entry in map) BindPackageReference(entry.Value, documents); return; }
            var list = node as yz5.Azg;
            if (list != null) { foreach (var item in list) BindPackageReference(item, documents); }
        }
    }
}
