using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel.Saving;

namespace qoX
{
    // Members of Dop (moved out of Dop.3.cs) that wait on something lost, so this half stays out
    // of the build until those exist:
    // - the team settings type qBP.SBl (HvBC, JvWY, TvW6; Dop.4.cs and tHQ.iHA use it too);
    // - zzz.yzm.CollectObjects(out objects), the package context's build step that also hands back
    //   the objects it refers to (the readable twin's ProtoBreader.CollectObjects), used by d0dA
    //   (and so E0dX, f09h and W0dY);
    // - ProjectDocument.Gm0l(), the document's legacy DPI passed to ObjectPersistence.Load (build
    //   A's gyor().sOD2()), used by I09M (and so e0dd, R09y, i0do, a0d8) and M09T;
    // - zzz.yzm.smMX/fmMr/nmML/Tmyt, the package context's owner, detach, reference resolving and
    //   root steps (build A's PackageContext GOkA, gOkU, ResolveReferences), used by I09M and z090.
    public partial class Dop : pxsa.ixsu, IDisposable
    {
        public partial class Y9a
        {
            private qBP.SBl HvBC;

            public qBP.SBl JvWY()
            {
                return HvBC;
            }

            private void TvW6(qBP.SBl value)
            {
                HvBC = value;
            }
        }

        /// <summary>
        /// True for the two package type names that get their own package lock in the folder form
        /// (the readable twin's NeedSave, build A's tyho); Cvmm in Dop.4 tests the same two names.
        /// </summary>
        private bool K0d6(string typeName)
        {
            if (typeName == wxDc.FxDB.bJku(13500))
            {
                return true;
            }
            return typeName == wxDc.FxDB.bJku(2338);
        }

        private IDisposable D0dL(gzw.qzn document)
        {
            // Returns null when the check fails; callers must accept a null disposable.
            if (!Hwj.EwC.vse2())
            {
                return null;
            }
            gzw.qzn package = document.qCEh();
            bool isTyped = K0d6(package.TypeName);
            // Typed packages use their own package id and type name; otherwise the document's id
            // from WCEd is used.
            Guid input = isTyped ? package.PackageId : document.WCEd();
            string value;
            if (isTyped)
            {
                value = package.TypeName;
            }
            else if (document.IsSubPackage)
            {
                value = Q09P().Wm04(input).gmh8();
            }
            else
            {
                value = document.TypeName;
            }
            return g09R().vseg(input, value);
        }

        private IDisposable e0dz(gzw.qzn document)
        {
            if (!Hwj.EwC.vse2() || !K0d6(document.qCEh().TypeName))
            {
                return null;
            }
            // A sub-package is keyed by its own package id, any other document by the id from
            // WCEd.
            return g09R().AseP(document.IsSubPackage ? document.PackageId : document.WCEd());
        }

        /// <summary>
        /// A sub-package whose own part is not in the store yet; other packages never count (the
        /// readable twin's IsMissingSubPackage, build A's dyhf).
        /// </summary>
        private bool IsMissingSubPackage(gzw.qzn package)
        {
            lock (syncRoot)
            {
                if (package.IsSubPackage)
                {
                    return !g09R().Fs5L(package.WCEd(), package.PackageId);
                }
                return false;
            }
        }

        private void E0dX(gzw.qzn package, out Dictionary<UzB.xzo, object> objects, Stream iconStream = null)
        {
            d0dA(new gzw.qzn[] { package }, out objects, iconStream);
        }

        /// <summary>
        /// Writes the packages (the readable twin's SavePackages, build A's SavePackages): the
        /// root comes from the first package, so the sequence must not be empty. Sub-packages of
        /// the root that have no part in the store yet are written with them. The objects every
        /// package refers to are handed back in one dictionary.
        /// </summary>
        private void d0dA(IEnumerable<gzw.qzn> packages, out Dictionary<UzB.xzo, object> objects, Stream iconStream = null)
        {
            Jr9.brh<gzw.qzn> list = new Jr9.brh<gzw.qzn>(packages);
            gzw.qzn root = list[0].qCEh();
            vzf.wzO rootEntry = root.VmMZ();
            objects = new Dictionary<UzB.xzo, object>();
            lock (syncRoot)
            {
                list.UnionWith(root.WCaz(false).Where(IsMissingSubPackage));
                Guid packageId = root.PackageId;
                // The icon is stored under the root's id with an empty sub-package id, before any
                // package is written.
                if (iconStream != null)
                {
                    using (Stream stream = g09R().Create(packageId, default(Guid), wxDc.FxDB.bJku(223802)))
                    {
                        iconStream.CopyTo(stream);
                    }
                }
                yFn.SFf diagramPackage = root as yFn.SFf;
                if (diagramPackage != null)
                {
                    rootEntry.omhg(diagramPackage.Diagram, false);
                }
                using (D0dL(list[0]))
                {
                    foreach (gzw.qzn package in list)
                    {
                        using (e0dz(package))
                        {
                            // The folder form writes the 8.1 form's version without compression;
                            // the archive passes no version and wraps the output in GZip.
                            fXY.SXF version = Hwj.EwC.vse2() ? iNq.lN7.gTbq() : null;
                            zzz.yzm writer = new zzz.yzm(package, version);
                            writer.nmya(g09R().cseL());
                            writer.CollectObjects(out Dictionary<UzB.xzo, object> packageObjects);
                            Wgh.zgc.kT45<UzB.xzo, object>(objects, packageObjects);
                            I09v(writer, package);
                            using (Stream stream = g09R().Create(package))
                            using (Stream output = Hwj.EwC.vse2() ? stream : new ICSharpCode.SharpZipLib.GZip.GZipOutputStream(stream))
                            {
                                global::Quaratia.Platform.ObjectPersistence.Save(writer, output);
                            }
                            package.tCaO(false);
                        }
                    }
                    // Stale sub-packages are removed only after every package of the list is
                    // written, and only for diagram roots.
                    if (root is yFn.SFf)
                    {
                        DeleteStaleSubPackages(root);
                    }
                }
                // The saved root id is recorded even when the team is not told.
                changedIds.Add(packageId);
                // Shared conditions are never sent to the team; other roots send the path of
                // each of their stored parts.
                if (Team != null && Team.FvBh() && root.TypeName != wxDc.FxDB.bJku(292044))
                {
                    IEnumerable<ewT.ItemReference> files = g09R().Kseh(root.PackageId);
                    Team.fvmJ(files.Select(file => i0df(file.PackageId, file.Name)).ToList(), g09R().bser());
                }
            }
        }

        /// <summary>
        /// Deletes every stored sub-package of the package that is no longer among its children.
        /// The stored ids are read into a list first, so deleting does not change the sequence.
        /// </summary>
        private void DeleteStaleSubPackages(gzw.qzn package)
        {
            Jr9.brh<Guid> currentIds = new Jr9.brh<Guid>(package.WCaz(false).Select(child => child.PackageId));
            Guid packageId = package.PackageId;
            foreach (Guid storedId in Wgh.zgc.ITqD<Guid>(g09R().Use0(packageId)))
            {
                if (!currentIds.Contains(storedId))
                {
                    g09R().Delete(packageId, storedId);
                }
            }
        }

        private void f09h(IEnumerable<KeyValuePair<UzB.xzo, object>> entries, Hashtable visited)
        {
            using IEnumerator<gzw.qzn> enumerator = (from entry in entries
                where entry.Value is gzw.qzn
                select entry.Value as gzw.qzn).GetEnumerator();
            while (enumerator.MoveNext())
            {
                gzw.qzn current = enumerator.Current;
                // The visited table stops the walk from loading a package twice and from looping
                // forever when packages reference each other.
                if (!visited.ContainsKey(current))
                {
                    E0dX(current, out Dictionary<UzB.xzo, object> children, null);
                    // The package is marked visited before its children are walked, so a cycle
                    // back to it is skipped.
                    visited.Add(current, new object());
                    f09h(children, visited);
                }
            }
        }

        /// <summary>
        /// Saves the document package and then every package it references. While team sharing is
        /// on, only the references whose team entry (s09J) is not null are followed.
        /// </summary>
        private void W0dY()
        {
            lock (syncRoot)
            {
                Hashtable visited = new Hashtable();
                E0dX(Q09P(), out Dictionary<UzB.xzo, object> entries, null);
                visited.Add(Q09P(), new object());
                if (Team.FvBh())
                {
                    f09h(entries.Select(s09J).Where(pair => pair.State != null).Select(pair => pair.Entry), visited);
                }
                else
                {
                    f09h(entries, visited);
                }
            }
        }

        /// <summary>Loads a document or fragment from the stream (closing it); nothing owns it.</summary>
        public pxsC.gxsT e0dd(Stream stream, gzw.qzn parent, bool flag, lzI.xz1 settings = null)
        {
            return I09M(stream, parent, flag, settings, null);
        }

        private pxsC.gxsT I09M(Stream stream, gzw.qzn parent, bool flag, lzI.xz1 settings, gzw.qzn owner)
        {
            zzz.yzm reader = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(stream, Q09P().Gm0l(), false);
            // The stream is closed as soon as loading ends; callers must not reuse it afterwards.
            stream.Close();
            if (reader == null)
            {
                return null;
            }
            reader.amyO(settings);
            reader.nmya(g09R().cseL());
            // An explicit parent wins; otherwise two reserved type names attach to the project
            // root, and everything else is detached.
            if (parent != null)
            {
                reader.smMX(parent);
            }
            else if (reader.Umy3() == wxDc.FxDB.bJku(297158) || reader.Umy3() == wxDc.FxDB.bJku(301504))
            {
                reader.smMX(Q09P());
            }
            else
            {
                reader.fmMr();
            }
            gzw.qzn package = reader.pmyo() as gzw.qzn;
            // A sub-package takes its owner's id and keeps a reference to the owner, so owner must
            // not be null when a sub-package is loaded.
            if (package != null && package.IsSubPackage)
            {
                package.tmMx(owner.WCEd());
                package.KmMd = owner;
            }
            zzz.yzm.nmML(reader, flag);
            // The loaded object is read again after the finishing call, since that call runs
            // between the two reads.
            gzw.qzn loaded = reader.pmyo() as gzw.qzn;
            if (loaded != null)
            {
                loaded.SmMg(Q09P());
            }
            reader.fmMA();
            reader.ImMj();
            return reader.pmyo();
        }

        /// <summary>
        /// Loads a package under the lock (build A's Lyhs, the readable twin's CreateDocumentHtml):
        /// a load error gets the package id and name and is rethrown, unless errors are being
        /// collected, when it is recorded and null is returned.
        /// </summary>
        public gzw.qzn i0do(Guid packageId, bool flag, lzI.xz1 settings, Guid versionId, gzw.qzn owner)
        {
            lock (syncRoot)
            {
                try
                {
                    return R09y(packageId, versionId, flag, settings, owner);
                }
                catch (MelsaVan.Packages.PackageException ex)
                {
                    ex.PackageId = packageId;
                    ex.SetFriendlyMessage(Q09P()?.Wm04(packageId)?.rmhH());
                    if (!HasCollectedItems)
                    {
                        throw;
                    }
                    entryList.Add(ex);
                    return null;
                }
            }
        }

        private gzw.qzn R09y(Guid packageId, Guid versionId, bool flag, lzI.xz1 settings, gzw.qzn owner)
        {
            using Stream stream = OpenPackageStream(packageId, versionId);
            if (stream == null)
            {
                return null;
            }
            // When no settings are given, a fresh settings object bound to this document is
            // created with the given flag.
            settings = settings ?? new Oog.BoU(this, flag);
            gzw.qzn package = I09M(stream, null, false, settings, owner) as gzw.qzn;
            // Only successful loads are added to the version history, and only when document
            // settings exist.
            if (package != null && DocumentSettings != null)
            {
                DocumentSettings.FileVersionHistory.Add(package.LmsG());
            }
            // Only the default settings type caches the loaded package, keyed by package id and
            // version id; a null result is cached too.
            if (settings is Oog.BoU)
            {
                settings[packageId, versionId] = package;
            }
            return package;
        }

        /// <summary>
        /// Loads the current version of the package; the type name is not used.
        /// </summary>
        public gzw.qzn a0d8(Guid packageId, string typeName)
        {
            return i0do(packageId, true, null, default(Guid), null);
        }

        public zzz.yzm M09T(Guid packageId, Guid versionId = default(Guid))
        {
            // Loading is serialized on one lock so concurrent callers do not read storage at the
            // same time.
            lock (syncRoot)
            {
                zzz.yzm reader = null;
                using (Stream stream = OpenPackageStream(packageId, versionId))
                {
                    if (stream == null)
                    {
                        return null;
                    }
                    try
                    {
                        reader = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(stream, Q09P().Gm0l(), false);
                    }
                    catch (MelsaVan.Packages.PackageException ex)
                    {
                        ex.PackageId = packageId;
                        ex.SetFriendlyMessage(Q09P()?.Wm04(packageId)?.rmhH());
                        // When the check allows it, the load error is collected and a null reader
                        // is returned instead of throwing; otherwise the error is rethrown with
                        // the package id attached.
                        if (HasCollectedItems)
                        {
                            entryList.Add(ex);
                            return reader;
                        }
                        throw;
                    }
                }
                if (reader != null)
                {
                    reader.nmya(g09R().cseL());
                }
                return reader;
            }
        }

        private static zzz.yzm z090(object source, bool flag, object target, Guid annotationId = default(Guid))
        {
            // Loading here uses a fixed value of 96.0 instead of the project value used elsewhere.
            zzz.yzm obj = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(source, 96.0, false);
            if (obj.Umy3() == wxDc.FxDB.bJku(292044))
            {
                obj.fmMr();
            }
            else
            {
                obj.smMX((gzw.qzn)target);
            }
            zzz.yzm.nmML(obj, flag);
            Guid id = obj.jmyG();
            string value = obj.Umy3();
            // Each known type name assigns its object to the matching slot on the target, and only
            // when the target accepts the id.
            if (value == wxDc.FxDB.bJku(292044))
            {
                zzz.yzm.Tmyt(obj);
            }
            else if (value == wxDc.FxDB.bJku(297194))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    ((wxsG.ixs8)target).GlobalVariableSet = (dml.smr)obj.pmyo();
                }
            }
            else if (value == wxDc.FxDB.bJku(297158))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    ((wxsG.ixs8)target).StyleSheet = (nxde.UxdK)obj.pmyo();
                }
            }
            else if (value == wxDc.FxDB.bJku(301504))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    ((wxsG.ixs8)target).PageStyleSheet = (exsH.dxsd)obj.pmyo();
                }
            }
            else if (value == wxDc.FxDB.bJku(297106))
            {
                if (((wxsG.ixs8)target).Jm0O(id))
                {
                    // An annotation set goes to the page fragment slot when its own id or the
                    // value from amyl matches the given annotation id; otherwise it goes to the
                    // diagram object slot.
                    if (id == annotationId || obj.amyl() == annotationId)
                    {
                        ((wxsG.ixs8)target).PageFragmentAnnotationFieldSet = (wxHE.VxHh)obj.pmyo();
                    }
                    else
                    {
                        ((wxsG.ixs8)target).DiagramObjectAnnotationFieldSet = (wxHE.VxHh)obj.pmyo();
                    }
                }
            }
            obj.fmMA();
            obj.ImMj();
            return obj;
        }
    }
}
