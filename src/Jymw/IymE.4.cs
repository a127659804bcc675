/*
 * Saves and loads document packages through the object returned by GyhJ(), while holding the gyoK
 * lock so that saves and public loads do not interleave. SavePackages writes a root package and
 * its sub-packages one by one, gathering their references into a single dictionary, and then
 * records the root's ID in Hyok. Reading goes through fO0g.YO0r.Load, then attaches the result to
 * an owner, resolves references, and finishes with xOkM followed by kOkq.
 * CollectReferencedPackages walks reference graphs recursively, and the nested n10V class holds
 * per-instance and static state, including a flag that is shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Jymw
{
    public partial class IymE : BODs.jODF, IDisposable
    {
        /// <summary>
        /// Element 0 of packages is treated as the start of the save, so the sequence must not be
        /// empty. The references dictionary starts out empty on each call, and the entries reported
        /// by every written package are merged into it.
        /// </summary>
        private void SavePackages(IEnumerable<cOam.GOad> packages, out Dictionary<yOlc.Dependency, object> references, Stream extraContent = null)
        {
            zVPW.PVPe<cOam.GOad> packageList = eVaz.mVap.hVCN<cOam.GOad>(packages);
            // The root is found through PFrl() on the first package. Every later decision (extra
            // content, diagram handling, pruning and the Team notification) depends on this root,
            // not on the individual packages.
            cOam.GOad root = packageList[0].PFrl();
            uOlo.mOlh rootInfo = root.zOal();
            references = new Dictionary<yOlc.Dependency, object>();

            // The whole save, from the extra content through the Hyok update and the Team call,
            // runs under gyoK.
            lock (gyoK)
            {
                // The root's UL6n(false) children that pass the dyhf filter are added to the list,
                // so they get written in the same loop as the packages the caller passed in.
                packageList.Add(eVaz.mVap.CVkx<cOam.GOad>(root.UL6n(false), new LVaf.gVah<cOam.GOad, bool>(dyhf)));
                Guid packageId = root.PackageId;

                // Extra content is optional. When it is given, it is copied as-is into an entry
                // that Create builds from the root's package ID, Guid.Empty and a fixed name from
                // ULf1. It is copied from the stream's current position.
                if (extraContent != null)
                {
                    using (Stream target = GyhJ().Create(packageId, Guid.Empty, lLQ0.ELQe.ULf1(229114)))
                    {
                        extraContent.CopyTo(target);
                    }
                }

                // When the root is a diagram package, its Diagram is handed to the root's zOal()
                // info before any package is serialized.
                if (root is oyUQ.gyUo diagramPackage)
                {
                    rootInfo.HOlZ(diagramPackage.Diagram);
                }

                // OpenPackageScope may return null, and a using block on a null resource simply
                // disposes nothing, so this is safe whether or not HOw1() is true.
                using (OpenPackageScope(packageList[0]))
                {
                    foreach (cOam.GOad package in packageList)
                    {
                        using (OpenSubPackageScope(package))
                        {
                            // HOw1() controls two things together: whether a hIFR() context is
                            // passed to the writer, and (below) whether the output is left
                            // uncompressed.
                            tV0a.TV0l context = QOEi.NOEb.HOw1() ? xIFu.xIFS.hIFR() : null;
                            OOa2.PackageContext writer = new OOa2.PackageContext(package, context);
                            writer.pOkf(GyhJ().WOwY());
                            // This package's references are read from the writer after pOkf and
                            // before serialization, and are then merged into the caller's
                            // dictionary through QV6r.
                            writer.TOkr(out Dictionary<yOlc.Dependency, object> packageReferences);
                            eVaz.mVap.QV6r<yOlc.Dependency, object>(references, packageReferences);
                            OnPackageWriting(writer, package);

                            // When HOw1() is false, the package stream is wrapped in a GZip
                            // stream. The inner using disposes that wrapper first, so its
                            // compressed trailer is written before the underlying stream is
                            // disposed.
                            using (Stream stream = GyhJ().Create(package))
                            using (Stream output = QOEi.NOEb.HOw1() ? stream : new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(stream))
                            {
                                iyhQ(writer, output);
                            }

                            package.RL6h(false);
                        }
                    }

                    // Only diagram roots have stale stored sub-packages removed. This happens
                    // after every package has been written and while the package scope is still
                    // open.
                    if (root is oyUQ.gyUo)
                    {
                        RemoveDeletedSubPackages(root);
                    }
                }

                // The root ID goes into Hyok even when there was no Team, or when the Team call
                // below is skipped.
                Hyok.Add(packageId);
                // The Team is notified only if it exists, its O1XW() check passes, and the root
                // type name differs from the ULf1(299776) string. LoadDocument uses that same
                // string for its detached case.
                if (Team != null && Team.O1XW() && root.TypeName != lLQ0.ELQe.ULf1(299776))
                {
                    Team.A100(packageId, GyhJ().NOwT());
                }
            }
        }

        /// <summary>
        /// Removes stored sub-packages that no longer match any current child. For example, if the
        /// children are A and B and the store lists A, B and C, only C is deleted.
        /// </summary>
        private void RemoveDeletedSubPackages(cOam.GOad package)
        {
            zVPW.PVPe<Guid> currentIds = eVaz.mVap.hVCN<Guid>(
                eVaz.mVap.Select<cOam.GOad, Guid>(package.UL6n(false), new LVaf.gVah<cOam.GOad, Guid>(child => child.PackageId)));
            Guid packageId = package.PackageId;

            // The stored IDs are run through lVD1 before the loop, and the loop deletes from that
            // same store by the parent's ID.
            foreach (Guid storedId in eVaz.mVap.lVD1<Guid>(GyhJ().JOEh(packageId)))
            {
                if (!currentIds.Contains(storedId))
                {
                    GyhJ().Delete(packageId, storedId);
                }
            }
        }

        /// <summary>
        /// Returns a scope only when HOw1() is true. If the root type passes tyho, both the scope
        /// ID and the type name come from the root. Otherwise the ID comes from kFra(), and the
        /// type name is looked up through gyor().gODS for a sub-package, or taken from the package
        /// itself for anything else.
        /// </summary>
        private IDisposable OpenPackageScope(cOam.GOad package)
        {
            if (!QOEi.NOEb.HOw1())
            {
                return null;
            }

            cOam.GOad root = package.PFrl();
            bool scopedByRoot = tyho(root.TypeName);
            Guid scopeId = scopedByRoot ? root.PackageId : package.kFra();

            string typeName;
            if (scopedByRoot)
            {
                typeName = root.TypeName;
            }
            else if (package.IsSubPackage)
            {
                typeName = gyor().gODS(scopeId).fOl5();
            }
            else
            {
                typeName = package.TypeName;
            }

            return GyhJ().ROEa(scopeId, typeName);
        }

        /// <summary>
        /// Per-package scopes exist only when HOw1() is true and the root type passes tyho. A
        /// sub-package uses its own ID, while any other package uses kFra().
        /// </summary>
        private IDisposable OpenSubPackageScope(cOam.GOad package)
        {
            if (!QOEi.NOEb.HOw1() || !tyho(package.PFrl().TypeName))
            {
                return null;
            }

            return GyhJ().SOEk(package.IsSubPackage ? package.PackageId : package.kFra());
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only in builds
        /// that define DEBUG.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void ValidatePackages(IEnumerable<cOam.GOad> packages)
        {
        }

        /// <summary>
        /// An empty id falls back to fallbackId. The key is that Guid formatted with a format
        /// string from ULf1.
        /// </summary>
        private void WritePackageContent(WIxj.HIxT store, Stream content, Guid fallbackId, Guid id)
        {
            if (id == Guid.Empty)
            {
                id = fallbackId;
            }

            string key = id.ToString(lLQ0.ELQe.ULf1(48948));
            Stream target = store.PIxv(key, null);
            // The content is rewound first, so it is written in full whatever its position was.
            // This means the content stream must be seekable.
            content.Seek(0L, SeekOrigin.Begin);
            content.CopyTo(target);
            target.Close();
        }

        /// <summary>
        /// Filters references down to those whose value is a package, then loads each unvisited one
        /// through jyhv and recurses into the references it reports.
        /// </summary>
        private void CollectReferencedPackages(IEnumerable<KeyValuePair<yOlc.Dependency, object>> references, Hashtable visited)
        {
            IEnumerable<KeyValuePair<yOlc.Dependency, object>> packageReferences = eVaz.mVap.CVkx<KeyValuePair<yOlc.Dependency, object>>(
                references,
                new LVaf.gVah<KeyValuePair<yOlc.Dependency, object>, bool>(reference => reference.Value is cOam.GOad));

            IEnumerable<cOam.GOad> referencedPackages = eVaz.mVap.Select<KeyValuePair<yOlc.Dependency, object>, cOam.GOad>(
                packageReferences,
                new LVaf.gVah<KeyValuePair<yOlc.Dependency, object>, cOam.GOad>(reference => (cOam.GOad)reference.Value));

            foreach (cOam.GOad referenced in referencedPackages)
            {
                if (!visited.ContainsKey(referenced))
                {
                    jyhv(referenced, out Dictionary<yOlc.Dependency, object> childReferences, null);
                    // The package is marked visited before the recursion, which stops cycles. For
                    // example, if A references B and B references A, then B is read, then A, and
                    // A's reference back to B is skipped.
                    visited.Add(referenced, new object());
                    CollectReferencedPackages(childReferences, visited);
                }
            }
        }

        /// <summary>
        /// Returns the document's root object, which need not be a package. It returns null when
        /// loading yields no document, and the input stream is closed in either case.
        /// </summary>
        private wORE.RORG ReadPackage(Stream stream, cOam.GOad owner, bool keepState, eOKA.DOKO cache, cOam.GOad parent)
        {
            OOa2.PackageContext document = (OOa2.PackageContext)fO0g.YO0r.Load(stream, gyor().sOD2(), false);
            stream.Close();

            if (document == null)
            {
                return null;
            }

            document.DOkh(cache);
            document.pOkf(GyhJ().WOwY());

            // Attachment works in order. An explicit owner wins. Otherwise, the two root types
            // from ULf1(304890) and ULf1(309236) attach to gyor(). Any other type is detached
            // through gOkU().
            if (owner != null)
            {
                document.GOkA(owner);
            }
            else if (document.RootObjectTypeName == lLQ0.ELQe.ULf1(304890) || document.RootObjectTypeName == lLQ0.ELQe.ULf1(309236))
            {
                document.GOkA(gyor());
            }
            else
            {
                document.gOkU();
            }

            cOam.GOad package = document.jOk6() as cOam.GOad;
            // A loaded sub-package takes its kFra value and SOa6 from parent, so parent must be
            // non-null whenever the stream holds a sub-package.
            if (package != null && package.IsSubPackage)
            {
                package.oOah(parent.kFra());
                package.SOa6 = parent;
            }

            // References are resolved only after the owner and the parent have been set. After
            // that, aOaf(gyor()) is called on a package root, and then xOkM and kOkq run in that
            // order.
            OOa2.PackageContext.ResolveReferences(document, keepState);

            if (document.jOk6() is cOam.GOad loaded)
            {
                loaded.aOaf(gyor());
            }

            document.xOkM();
            document.kOkq();
            return document.jOk6();
        }

        /// <summary>
        /// Returns null when fymX finds no stream for the ID and revision. When no cache is passed,
        /// a WyQI cache is built, and keepState reaches only that constructor. ReadPackage itself
        /// is always given false.
        /// </summary>
        private cOam.GOad LoadPackage(Guid packageId, Guid revisionId, bool keepState, eOKA.DOKO cache, cOam.GOad parent)
        {
            using (Stream stream = fymX(packageId, revisionId))
            {
                if (stream == null)
                {
                    return null;
                }

                if (cache == null)
                {
                    cache = new WyQy.WyQI(this, keepState);
                }

                cOam.GOad package = ReadPackage(stream, null, false, cache, parent) as cOam.GOad;

                if (package != null && DocumentSettings != null)
                {
                    DocumentSettings.FileVersionHistory.Add(package.LORJ());
                }

                // This is true both for a WyQI cache made here and for one passed in. In that case
                // the result, even a null one, is stored under the package and revision key.
                if (cache is WyQy.WyQI)
                {
                    cache[packageId, revisionId] = package;
                }

                return package;
            }
        }

        /// <summary>
        /// Public loader that returns the parsed document without attaching or resolving it. A
        /// revisionId left at default is passed to fymX as Guid.Empty.
        /// </summary>
        public OOa2.PackageContext cyhl(Guid packageId, Guid revisionId = default)
        {
            lock (gyoK)
            {
                OOa2.PackageContext document = null;

                using (Stream stream = fymX(packageId, revisionId))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    try
                    {
                        document = (OOa2.PackageContext)fO0g.YO0r.Load(stream, gyor().sOD2(), false);
                    }
                    catch (PackageErrors.PackageException ex)
                    {
                        ex.PackageId = packageId;
                        ex.SetPackageName(gyor()?.gODS(packageId)?.SOlJ());
                        // When kyoi() is true, the exception (now tagged with the package ID and
                        // name) is collected in uyQc and null is returned. Otherwise it is
                        // rethrown with its original stack trace.
                        if (kyoi())
                        {
                            uyQc.Add(ex);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                // pOkf runs only when loading succeeded.
                if (document != null)
                {
                    document.pOkf(GyhJ().WOwY());
                }

                return document;
            }
        }

        /// <summary>
        /// Any root type other than the ULf1(299776) one casts owner to cOam.GOad. The four typed
        /// branches below also cast it to uODH.DOD9, so owner must support both casts.
        /// </summary>
        private static OOa2.PackageContext LoadDocument(object source, bool keepState, object owner, Guid pageFragmentId = default)
        {
            OOa2.PackageContext document = (OOa2.PackageContext)fO0g.YO0r.Load(source, 96d, false);

            if (document.RootObjectTypeName == lLQ0.ELQe.ULf1(299776))
            {
                document.gOkU();
            }
            else
            {
                document.GOkA((cOam.GOad)owner);
            }

            OOa2.PackageContext.ResolveReferences(document, keepState);
            Guid id = document.OwnerPackageId;
            string typeName = document.RootObjectTypeName;

            // For the detached type, cOk9 is called. Each of the other four types is stored on the
            // owner only when MODu accepts the document's owner package ID.
            if (typeName == lLQ0.ELQe.ULf1(299776))
            {
                OOa2.PackageContext.cOk9(document);
            }
            else if (typeName == lLQ0.ELQe.ULf1(304926))
            {
                if (((uODH.DOD9)owner).MODu(id))
                {
                    ((uODH.DOD9)owner).GlobalVariableSet = (QOW3.iOWY)document.jOk6();
                }
            }
            else if (typeName == lLQ0.ELQe.ULf1(304890))
            {
                if (((uODH.DOD9)owner).MODu(id))
                {
                    ((uODH.DOD9)owner).StyleSheet = (vAUD.LAU7)document.jOk6();
                }
            }
            else if (typeName == lLQ0.ELQe.ULf1(309236))
            {
                if (((uODH.DOD9)owner).MODu(id))
                {
                    ((uODH.DOD9)owner).PageStyleSheet = (UO7f.QO7Q)document.jOk6();
                }
            }
            else if (typeName == lLQ0.ELQe.ULf1(304838))
            {
                if (((uODH.DOD9)owner).MODu(id))
                {
                    // An annotation field set goes to the page fragment slot when either the
                    // document's ID or SOka() equals pageFragmentId. With the default value of
                    // that ID, a match needs one of them to be Guid.Empty.
                    if (id == pageFragmentId || document.SOka() == pageFragmentId)
                    {
                        ((uODH.DOD9)owner).PageFragmentAnnotationFieldSet = (FAsQ.FAso)document.jOk6();
                    }
                    else
                    {
                        ((uODH.DOD9)owner).DiagramObjectAnnotationFieldSet = (FAsQ.FAso)document.jOk6();
                    }
                }
            }

            // The same finishing order as ReadPackage: xOkM first, then kOkq.
            document.xOkM();
            document.kOkq();
            return document;
        }

        private void OnPackageWriting(OOa2.PackageContext writer, cOam.GOad package)
        {
        }

        private void OnPackageLoaded(jO6I.xO6V reader, cOam.GOad package)
        {
        }

        private void SetDocumentChangeAction(Quaratia.DocumentModel.Saving.DocumentChangeAction action)
        {
            // The action is stored in Lyo2 without any other step.
            Lyo2 = action;
        }

        private void RefreshPackage(cOam.GOad package)
        {
            // Forwards the package to gymp with a null second argument.
            gymp(package, null);
        }

        private void ClearPendingPackageIds()
        {
            xyQV = null;
        }

        /// <summary>
        /// Pairs the reference with Team.J10B for its package ID. Team is used without a null
        /// check, so callers need a Team.
        /// </summary>
        private agr<KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3> GetReferenceStatus(KeyValuePair<yOlc.Dependency, object> reference)
        {
            return new agr<KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3>(reference, Team.J10B(reference.Key.PackageId));
        }

        public partial class n10V
        {
            /// <summary>
            /// Static, so its value is shared by every n10V instance and read and written through
            /// r1XB and x1XY.
            /// </summary>
            private static bool staticFlag;
            /// <summary>
            /// The temp path is read once, when the type is initialized, and is not refreshed
            /// afterwards.
            /// </summary>
            private static readonly string p1ZB = System.IO.Path.GetTempPath();
            private WIxj.HIxT packageStore;
            private string currentText;
            private readonly IymE owner;
            private Guid currentId;
            private static readonly PackageStore.Keys.KeyData m1ZN;
            private static readonly PackageStore.Keys.KeyData m1Zg;
            private static readonly PackageStore.Keys.KeyData t1Zr;
            private static readonly PackageStore.Keys.KeyData z1Zx;
            private Dictionary<Guid, CyeG.Rye3> A1ZV;
            private Dictionary<Guid, CyeG.Rye3> n1Zc;
            private readonly List<ValueTypes.ValuePair<Guid, Quaratia.DocumentModel.Saving.TeamPackageAction>> pendingPackageActions;
            private zUR5.xURP primaryHandle;
            private zUR5.xURP secondaryHandle;
            private FynD.Hyn7 helper;
            private bool f1ZM;
            private JOtS.NOtZ session;
            private bool O1Zj;
            private readonly lIy9.WeakEvent<kym9.zyms> firstEvent;
            private readonly lIy9.WeakEvent<EventArgs> changedEvent;
            private readonly lIy9.WeakEvent<uymb.jymj> thirdEvent;
            private readonly pIyO.SimpleWeakEvent synchronizer;
            private bool q1ZE;
            private bool X1ZO;
            private readonly Dictionary<Guid, CyeG.Rye3> cachedStatuses;
            private bool i1Z9;
            /// <summary>
            /// Static task and write queues are shared across all n10V instances. ConcurrentQueue
            /// allows enqueueing and dequeueing from several threads.
            /// </summary>
            private static readonly List<System.Threading.Tasks.Task> pendingTasks = new List<System.Threading.Tasks.Task>();
            private static readonly System.Collections.Concurrent.ConcurrentQueue<ValueTuple<IReadOnlyList<string[]>, WIxj.HIxT>> pendingWrites = new System.Collections.Concurrent.ConcurrentQueue<ValueTuple<IReadOnlyList<string[]>, WIxj.HIxT>>();
            private static readonly string N1X8;
            private bool e1ZG;
            public static readonly string[] x1Z3;
            private bool d1ZH;
            private bool t1ZY;

            /// <summary>
            /// Returns the shared static flag that x1XY sets.
            /// </summary>
            public static bool r1XB()
            {
                return staticFlag;
            }

            public static void x1XY(bool value)
            {
                staticFlag = value;
            }
        }
    }
}
