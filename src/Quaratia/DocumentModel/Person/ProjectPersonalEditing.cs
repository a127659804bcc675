/*
 * Opens, loads and copies the package documents of a project, all under the wgKT lock. It also
 * reads and writes the project's document settings in the package storage, and it can collect open
 * errors instead of throwing them. OpenDocument and the copy loop in CopyPackagesFrom add each
 * caught sUP.cU4 to the XgKt list while a BeginCollectErrors scope is open, and EndCollectErrors
 * raises the list when the scope is disposed. SgKz holds the used-id filter that IsUsedEntry reads
 * while a BeginUsedPackageFilter scope is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel.Saving;

namespace gD8
{
    public partial class eDa : fryx.hryb, IDisposable
    {
        /// <summary>
        /// Callback entry point: owner must be an eDa and package an MzC.xzO,
        /// otherwise the casts throw InvalidCastException.
        /// </summary>
        public static void ProcessPackage(object owner, object package)
        {
            var editing = (eDa)owner;
            var info = (MzC.xzO)package;

            // OpenDocument returns null when the open failed and the error was collected, so the
            // callback then does nothing.
            SzW.rz2 document = editing.OpenDocument(info.PackageId, info.fnrt());
            if (document == null)
            {
                return;
            }

            Stream stream = null;
            // Only an E92.f9C document supplies a stream and receives the YgR9 call after
            // handling; other documents are handled with a null stream.
            var packageDocument = document as E92.f9C;
            if (packageDocument != null)
            {
                stream = packageDocument.GgRU();
                if (packageDocument.bgif() != null)
                {
                    Gryj.sryw.knYf(packageDocument.bgif());
                }
            }

            // The yngD value is compared with xiV.HiK.B2mk: when it is lower, the document itself
            // goes to Kghz; otherwise the result of pFsp(true) goes to cgh8.
            if (document.yngD() < xiV.HiK.B2mk)
            {
                editing.Kghz(document, stream);
            }
            else
            {
                editing.cgh8(document.pFsp(true), stream);
            }

            if (packageDocument != null)
            {
                packageDocument.YgR9();
            }

            // The document is disposed after whichever branch ran.
            document.Dispose();
        }

        private void Reload(DocumentChangeAction action, bool b = false, bool c = false)
        {
            // Clearing IsTemporary before loading means the reload leaves it false; Refresh saves
            // and restores it around this call.
            IsTemporary = false;
            MarkDirty(Load(false), action, b, c);
        }

        public void SaveDocumentSettings()
        {
            // When gYMi reports true, the settings are not written at all.
            if (DocPackage.gYMi())
            {
                return;
            }

            lock (wgKT)
            {
                // The settings are wrapped in an ezw, and Gn7W(false) and Dn7n run before Save, so
                // the serialized form reflects both calls.
                var settings = new Qzj.ezw(DocumentSettings, null);
                settings.Gn7W(false);
                settings.Dn7n();

                var storage = DocPackage;
                // The entry key uses two empty Guids and the same qESJ(223500) name that
                // LoadDocumentSettings reads back; the b2ys wrapper here pairs with the F2yx
                // wrapper used when loading.
                using (Stream stream = HfI.sf9.b2ys(storage.Create(Guid.Empty, Guid.Empty, fraD.xraI.qESJ(223500))))
                {
                    vlv.Wlh.Save(settings, stream);
                }
            }
        }

        private void LoadDocumentSettings(bool useTeamSettings = false)
        {
            // By default settings come from the project's own package entry; with useTeamSettings
            // they are copied from the team's settings instead.
            if (!useTeamSettings)
            {
                var storage = DocPackage;
                Stream source = storage.pYwy(mjn.ProjectFileQueryRequest.Create(Guid.Empty, Guid.Empty, fraD.xraI.qESJ(223500)));
                // A project without a stored settings entry gets fresh settings bound to agK7().
                if (source == null)
                {
                    DocumentSettings = new Quaratia.Core.Document(agK7());
                    return;
                }

                Qzj.ezw settings;
                using (Stream stream = HfI.sf9.F2yx(source))
                {
                    // These Load arguments match the ones CopyPackagesFrom uses when re-reading
                    // settings entries.
                    settings = (Qzj.ezw)vlv.Wlh.Load(stream, 96d, false);
                }

                // The loaded settings are first bound to the current agK7(), then pass through
                // pn7F, jn7i and Jn73 before Rn78 produces the Document that is kept.
                settings.sn7R(agK7());
                Qzj.ezw.pn7F(settings, false);
                settings.jn7i();
                settings.Jn73();
                DocumentSettings = (Quaratia.Core.Document)settings.Rn78();
                return;
            }

            var documentSettings = Team.Dqnm().DocumentSettings;
            // When the team has no settings, this falls back to new settings, as on the
            // missing-entry path above.
            if (documentSettings != null)
            {
                DocumentSettings = (Quaratia.Core.Document)documentSettings.Copy(agK7());
            }
            else
            {
                DocumentSettings = new Quaratia.Core.Document(agK7());
            }
        }

        public UrNA.QrNg UpdatePackage(Guid packageId, Guid newId, Tz6.xzH context = null)
        {
            return null;
        }

        public DateTime? GetLastWriteTime(Guid packageId)
        {
            lock (wgKT)
            {
                return DocPackage.iYw9(packageId);
            }
        }

        private bool IsCollectingErrors
        {
            // A non-null XgKt list is what marks an active collection scope.
            get => XgKt != null;
        }

        public IDisposable BeginCollectErrors(bool throwEx = true)
        {
            // A nested call, or one made while the I2kc debug setting is on, returns null and
            // starts no scope; a using block accepts null, so errors then go to the outer scope or
            // are thrown directly.
            if (IsCollectingErrors || OXk.DebugSettings.I2kc())
            {
                return null;
            }

            XgKt = new List<sUP.cU4>();
            // Disposing the returned object runs EndCollectErrors with the throwEx given here.
            return new Disposal.DisposableAction(new gHU.FHJ(() => EndCollectErrors(throwEx)), null);
        }

        public IReadOnlyList<sUP.cU4> GetCollectedErrors()
        {
            // Returns null when no collection scope is open.
            return XgKt;
        }

        private void EndCollectErrors(bool throwEx)
        {
            // When throwEx is set and L2ec reports true for the list, a single error is passed to
            // Dqyw unchanged, while two or more are wrapped together in one UUT.
            if (throwEx && FHt.jHD.L2ec(XgKt))
            {
                if (FHt.jHD.Count<sUP.cU4>(XgKt) == 1)
                {
                    i7U.c7J.Dqyw(FHt.jHD.First<sUP.cU4>(XgKt));
                }
                else
                {
                    i7U.c7J.Dqyw(new eUE.UUT(XgKt));
                }
            }

            XgKt = null;
        }

        public SzW.rz2 OpenDocument(Guid packageId, bool option = true, Tz6.xzH context = null, Guid targetId = default, SzW.rz2 template = null)
        {
            lock (wgKT)
            {
                try
                {
                    // When the lock is already held by another thread, opens wait for it, and the
                    // same lock guards settings, refresh, close and copy.
                    return GgoM(packageId, targetId, option, context, template);
                }
                catch (sUP.cU4 error)
                {
                    // The error is tagged with the package id and the result of jnjj on the
                    // package found in agK7(); the null-conditional calls pass null when agK7() or
                    // the package is missing.
                    error.PackageId = packageId;
                    error.A2q3(agK7()?.UnOh(packageId)?.jnjj());
                    if (IsCollectingErrors)
                    {
                        XgKt.Add(error);
                        // A collected error yields null rather than an exception, so callers
                        // inside a collection scope must check for null.
                        return null;
                    }

                    throw;
                }
            }
        }

        public SzW.rz2 OpenDocument(Guid packageId, string version)
        {
            return OpenDocument(packageId, true, null, Guid.Empty, null);
        }

        public MryA.pryg LoadDocument(Stream stream, SzW.rz2 owner, bool option, Tz6.xzH context = null)
        {
            // bgow receives the same arguments plus a null final argument.
            return bgow(stream, owner, option, context, null);
        }

        public void Refresh()
        {
            lock (wgKT)
            {
                // The IsTemporary state and the project name are saved before Reload and put back
                // afterwards, because reloading resets them.
                var state = IsTemporary;
                var name = agK7().Name;
                Reload(DocumentChangeAction.Refresh, false, false);
                IsTemporary = state;
                agK7().Name = name;
            }
        }

        public void Close()
        {
            lock (wgKT)
            {
                // MarkDirty with null content runs first, then the file lock is released and the
                // package closed, leaving FileName empty.
                MarkDirty(null, DocumentChangeAction.FileLoad, false, false);
                ReleaseFileLock();
                DocPackage.Close();
                FileName = "";
            }
        }

        public void RemovePackageIds(IEnumerable<Guid> packageIds)
        {
            lock (wgKT)
            {
                foreach (var id in packageIds)
                {
                    TgKW.Remove(id);
                }
            }
        }

        public void CopyPackagesFrom(eDa source, ICollection packages, IDictionary<Guid, Guid> idMap, Dictionary<Guid, Guid> pageMap)
        {
            lock (wgKT)
            {
                // Load errors raised during the copy are gathered, and on dispose they are raised
                // together because throwEx is true.
                using (BeginCollectErrors(true))
                {
                    foreach (MzC.xzO package in packages)
                    {
                        var entries = FHt.jHD.c2ed<mjn.ProjectFileQueryRequest>(source.DocPackage.vYwk(package.PackageId, Guid.Empty, null));
                        foreach (var entry in entries)
                        {
                            var target = entry;
                            // When idMap has an entry for the package, the new entry is written
                            // under the mapped id; otherwise it keeps the source key.
                            if (idMap.ContainsKey(package.PackageId))
                            {
                                target = entry.Copy(idMap[package.PackageId]);
                            }

                            using (Stream input = source.DocPackage.pYwy(entry))
                            {
                                // An entry whose extension equals qESJ(214878) and that passes
                                // JghW is parsed, so ids inside it can be remapped; every other
                                // entry is copied byte for byte below.
                                if (entry.ProjectFileExtension == fraD.xraI.qESJ(214878) && JghW(input))
                                {
                                    using (Stream reader = HfI.sf9.F2yx(input))
                                    using (Stream writer = HfI.sf9.b2ys(DocPackage.Create(target)))
                                    {
                                        Qzj.ezw settings;
                                        try
                                        {
                                            settings = (Qzj.ezw)vlv.Wlh.Load(reader, 96d, false);
                                        }
                                        catch (sUP.cU4 error)
                                        {
                                            error.PackageId = package.PackageId;
                                            error.A2q3(package.jnjj());
                                            if (IsCollectingErrors)
                                            {
                                                XgKt.Add(error);
                                                // A collected load error skips only this entry, and
                                                // the loop moves on to the next one.
                                                continue;
                                            }

                                            throw;
                                        }

                                        // When the id returned by Pn7D is in idMap, it is replaced
                                        // through Ln7p, and Wn76 then applies pageMap to the
                                        // settings.
                                        if (idMap.ContainsKey(settings.Pn7D()))
                                        {
                                            settings.Ln7p(idMap[settings.Pn7D()]);
                                            Qzj.ezw.Wn76(settings, pageMap);
                                        }

                                        vlv.Wlh.Save(settings, writer);
                                        // This continue skips the raw copy, which would otherwise
                                        // write the entry a second time.
                                        continue;
                                    }
                                }

                                using (Stream output = DocPackage.Create(target))
                                {
                                    input.CopyTo(output);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void CopyStream(object source, object target)
        {
            var input = (Stream)source;
            var output = (Stream)target;
            var buffer = new byte[4096];
            // Copies in 4096-byte chunks until Read returns 0.
            int read = input.Read(buffer, 0, buffer.Length);
            while (read > 0)
            {
                output.Write(buffer, 0, read);
                read = input.Read(buffer, 0, buffer.Length);
            }
        }

        private static string[] GetEntryNameParts(Guid packageId, object name)
        {
            // A name equal to qESJ(291694) maps to a single part from rYNm; any other name gives
            // the package id, formatted with qESJ(49976), plus the qESJ(214878) extension checked
            // in CopyPackagesFrom.
            if ((string)name == fraD.xraI.qESJ(291694))
            {
                return new string[] { llg.GlS.rYNm(name) };
            }

            return new string[] { packageId.ToString(fraD.xraI.qESJ(49976)), fraD.xraI.qESJ(214878) };
        }

        public void RemoveUnusedPackages()
        {
            var usedIds = GetUsedPackageIds();
            var packages = agK7().qnOK();
            // Each package id is projected and combined with usedIds through i2ET, and every
            // resulting id is removed with bnOf.
            var unusedIds = FHt.jHD.c2ed<Guid>(FHt.jHD.i2ET<Guid>(FHt.jHD.Select<MzC.xzO, Guid>(packages, package => package.PackageId), usedIds));
            foreach (var id in unusedIds)
            {
                agK7().bnOf(id);
            }
        }

        private IEnumerable<Guid> GetUsedPackageIds()
        {
            if (agK7() == null)
            {
                // Without a current project, no id counts as used.
                return new BGc.IGt<Guid>();
            }

            var ids = new BGc.IGt<Guid>();
            // Linkable page ids, region link ids and libraries are the ids that count as used.
            ids.Add((IEnumerable<Guid>)agK7().LinkablePageIds);
            ids.Add((IEnumerable<Guid>)agK7().RegionLinkIds);
            ids.Add(agK7().Libraries);
            return ids;
        }

        private Disposal.DisposableAction BeginUsedPackageFilter()
        {
            // SgKz stays set until the returned object is disposed and ugoX runs.
            SgKz = GetUsedPackageIds();
            return new Disposal.DisposableAction(new gHU.FHJ(ugoX), null);
        }

        private bool IsUsedEntry(string name)
        {
            // With no filter active, every entry counts as used.
            if (SgKz == null)
            {
                return true;
            }

            // Names that do not parse as a Guid are always kept, for example a fixed entry name;
            // only Guid names are checked against SgKz with D21i.
            if (!Guid.TryParse(name, out var id))
            {
                return true;
            }

            return FHt.jHD.D21i<Guid>(SgKz, id);
        }

        public bool IsOtherPackage(Guid packageId)
        {
            // True only for ids that are neither Quaratia.Core.Document.DocumentTypeId nor the current package id.
            return packageId != Quaratia.Core.Document.DocumentTypeId && packageId != agK7().PackageId;
        }
    }
}
