/*
 * Tracks whether the loaded design document has unsaved changes and drives saving, copying,
 * loading and reloading of its package storage, with every public entry point serialized on the
 * shared wgKT lock. MarkDirty and CommitPendingChange coordinate through the kgKb flag: while
 * SuspendChangeTracking has set KgKB, ordinary changes are recorded as pending instead of raising
 * notifications, and CommitPendingChange later raises a single Refresh. Save appends the new save
 * version to the document settings before writing the package filtered by IsUsedEntry. LoadFrom
 * swaps in a new provider and file name, restores both when reading fails, and only then releases
 * the previous file and provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel.Saving;
using Quaratia.IO;

namespace gD8
{
    public partial class eDa
    {
        /// <summary>
        /// Raises the change event before handing the data to dgKG, reloading settings (only when
        /// updateProjectLabel is true, passing isOn) and upgrading control libraries;
        /// OnDocumentChanged runs last. A null data skips the library upgrade.
        /// </summary>
        public void MarkDirty(CRD.DesignDocument data, DocumentChangeAction action, bool isOn, bool updateProjectLabel = false)
        {
            lock (wgKT)
            {
                var isDirty = Dirty(action);
                // A change reported while tracking is suspended, other than a file load, leaves
                // kgKb set so CommitPendingChange can raise one Refresh later; a change that
                // counts as dirty clears any pending one.
                kgKb = !isDirty;

                if (isDirty)
                {
                    agKa.Raise(this, new C5a.j5B<DocumentChangeAction>(action));
                }

                dgKG(data);

                if (updateProjectLabel)
                {
                    LoadDocumentSettings(isOn);
                }

                data?.UpgradeControlLibraries(new sHu.JHH<SzW.rz2>(ngop));

                if (isDirty)
                {
                    OnDocumentChanged(action);
                }
            }
        }

        private bool Dirty(DocumentChangeAction action)
        {
            // File loads count as dirty even while change tracking is suspended.
            if (action == DocumentChangeAction.FileLoad)
            {
                return true;
            }

            return !KgKB;
        }

        /// <summary>
        /// Does nothing unless a change was deferred. Any number of deferred changes collapse into
        /// one notification that carries Refresh rather than their original actions.
        /// </summary>
        private void CommitPendingChange()
        {
            lock (wgKT)
            {
                if (!kgKb)
                {
                    return;
                }

                agKa.Raise(this, new C5a.j5B<DocumentChangeAction>(DocumentChangeAction.Refresh));
                OnDocumentChanged(DocumentChangeAction.Refresh);
                kgKb = false;
            }
        }

        public Disposal.DisposableAction SuspendChangeTracking()
        {
            // Only the outermost caller gets a disposable; nested callers get null, which a using
            // statement accepts.
            if (KgKB)
            {
                return null;
            }

            KgKB = true;
            return new Disposal.DisposableAction(new gHU.FHJ(Kgov), null);
        }

        public void EnsurePackageEntries()
        {
            IEnumerable<MzC.xzO> packages = agK7().qnOK();
            EnsureEntries(FHt.jHD.Select<MzC.xzO, Guid>(packages, package => package.PackageId));
        }

        /// <summary>
        /// Lookups and new entries both use an empty secondary Guid, so entries created here are
        /// the ones the check looks for.
        /// </summary>
        private void EnsureEntries(IEnumerable<Guid> guids)
        {
            foreach (var guid in guids)
            {
                if (!DocPackage.kYwF(guid, default(Guid)))
                {
                    CreateEmptyEntry(guid);
                }
            }
        }

        private void CreateEmptyEntry(Guid guid)
        {
            using (Stream stream = HfI.sf9.b2ys(DocPackage.Create(guid, default(Guid), fraD.xraI.qESJ(214878))))
            {
                // The entry is given one zero byte of content.
                stream.WriteByte(0);
            }
        }

        public IEnumerable<Guid> AffectedGuids
        {
            // Returns the field itself rather than a copy, so callers see later additions and
            // Clear calls.
            get { return TgKW; }
        }

        public void ClearAffectedGuids()
        {
            lock (wgKT)
            {
                ogom();
                TgKW.Clear();
            }
        }

        public global::Platform.Versioning.VersionNumber CurrentSaveVersion
        {
            get { return ugKN; }
            set { ugKN = value; }
        }

        public bool UseFileLock
        {
            get { return IgK0; }
            set { IgK0 = value; }
        }

        public string BaseName
        {
            get { return GetBaseName(FileName); }
        }

        /// <summary>
        /// A path for which D2qK is true, or that names an existing directory, is returned
        /// unchanged. Otherwise the text after the last separator and before the last occurrence of
        /// the third marker is returned. With no separator, start is -1 + 1 = 0. A non-string
        /// argument throws InvalidCastException, and a missing end marker makes the length
        /// negative, so Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetBaseName(object path)
        {
            if (hUM.aUs.D2qK(path) || Directory.Exists((string)path))
            {
                return (string)path;
            }

            var fileName = ((string)path).Replace(fraD.xraI.qESJ(29814), fraD.xraI.qESJ(29808));
            var start = fileName.LastIndexOf(fraD.xraI.qESJ(29808), StringComparison.Ordinal) + 1;
            return fileName.Substring(start, fileName.LastIndexOf(fraD.xraI.qESJ(1512), StringComparison.Ordinal) - start);
        }

        public string FileName
        {
            get { return lgKP; }
            set
            {
                // Hghf fires only on a real change; SaveAs and LoadFrom write lgKP directly and
                // raise Hghf themselves.
                if (lgKP != value)
                {
                    lgKP = value;
                    Hghf(EventArgs.Empty);
                }
            }
        }

        public bool IsTemporary
        {
            get { return AgKC; }
            set { AgKC = value; }
        }

        public tFx Team
        {
            get { return fgK8; }
        }

        public void Save()
        {
            lock (wgKT)
            {
                // Read before any pre-save step runs; this value alone decides which branch is
                // taken.
                var requestedToDisableReviewOnSave = Team.NqnW();

                UghT(EventArgs.Empty);

                Cgod();

                ogom();

                jgo9(false);

                CurrentSaveVersion = xiV.HiK.V29b();

                // Appended before SaveDocumentSettings runs, so the saved settings include this
                // save's versions.
                DocumentSettings.FileVersionHistory.Add(CurrentSaveVersion);
                DocumentSettings.AssemblyVersionHistory.Add(xiV.HiK.c2mf);

                if (requestedToDisableReviewOnSave)
                {
                    Team.VqYE();
                    Team.OqYA(true);
                }
                else
                {
                    // The used-package filter stays active while both the settings and the package
                    // are written, and IsUsedEntry is passed as the name predicate.
                    using (BeginUsedPackageFilter())
                    {
                        SaveDocumentSettings();
                        DocPackage.Save(new Func<string, bool>(IsUsedEntry));
                    }
                }

                GC.Collect();

                TgKW.Clear();

                Sgho(EventArgs.Empty);
            }
        }

        public IDisposable OpenProviderScope()
        {
            return DocPackage.TYwZ();
        }

        /// <summary>
        /// Writes to another file through the same filter without changing FileName or raising the
        /// save events.
        /// </summary>
        public void SaveCopy(string fileName, bool option = false)
        {
            lock (wgKT)
            {
                using (BeginUsedPackageFilter())
                {
                    DocPackage.kYwo(fileName, option, new Func<string, bool>(IsUsedEntry));
                }
            }
        }

        /// <summary>
        /// Runs the same clean-up steps Save runs before writing, without writing anything.
        /// </summary>
        public void MarkClean()
        {
            lock (wgKT)
            {
                jgo9(false);
                ogom();
            }
        }

        public void SaveItems(IEnumerable<SzW.rz2> items, Stream stream = null)
        {
            lock (wgKT)
            {
                items = FHt.jHD.c2ed<SzW.rz2>(items);
                Dictionary<OzI.Nz9, object> results;
                // The results Pgoo produces are discarded.
                Pgoo(items, out results, stream);
            }
        }

        public void SavePackages(ICollection guids)
        {
            lock (wgKT)
            {
                // The non-generic collection is cast element by element, so an element that is not
                // a Guid throws InvalidCastException. Packages for which agoR returns null are
                // skipped.
                foreach (Guid guid in guids)
                {
                    var package = agK7().UnOh(guid);
                    var item = agoR(package.PackageId, true, null, default(Guid), null);
                    if (item != null)
                    {
                        Stream stream = null;
                        // Only f9C items supply their own stream; other items are saved with a
                        // null stream.
                        if (item is E92.f9C source)
                        {
                            stream = source.GgRU();
                        }

                        SaveItem(item, stream);
                        item.Dispose();
                    }
                }
            }
        }

        public void SaveItem(SzW.rz2 item, Stream stream = null)
        {
            lock (wgKT)
            {
                // Re-entering the lock is allowed because C# lock is reentrant on the same thread.
                SaveItems(new[] { item }, stream);
            }
        }

        public bool SaveAs(string fileName, out string errorMessage)
        {
            lock (wgKT)
            {
                var previousFileName = lgKP;
                // Set before LYw3 runs, and put back only when LYw3 reports an error message.
                lgKP = fileName;
                IsTemporary = false;
                DocPackage.LYw3(lgKP, out errorMessage);
                if (errorMessage == null)
                {
                    Hghf(EventArgs.Empty);
                    Save();
                    return true;
                }

                lgKP = previousFileName;
                return false;
            }
        }

        public void ReleaseFileLock()
        {
            lock (wgKT)
            {
                B7o.O78.jq5V().BF7L(lgKP);
            }
        }

        /// <summary>
        /// The lock is always released first. With locking disabled, the result is true; any
        /// exception while acquiring counts as failure.
        /// </summary>
        private bool RenewFileLock()
        {
            ReleaseFileLock();
            if (!UseFileLock)
            {
                return true;
            }

            try
            {
                return B7o.O78.jq5V().hF7D(lgKP);
            }
            catch
            {
                return false;
            }
        }

        public bool Load(string fileName, out string errorMessage, bool fullConvert = true, AccessMode mode = AccessMode.ReadWrite)
        {
            lock (wgKT)
            {
                var loader = new Tjk.RjA(mode);
                loader.EYM7(UseFileLock);
                return LoadFrom(loader, fileName, fullConvert, out errorMessage);
            }
        }

        private bool LoadFrom(Tjk.RjA newProvider, string fileName, bool fullConvert, out string errorMessage)
        {
            lock (wgKT)
            {
                var loader = new UDM.VDs(fileName);
                OnWidgetsUpdated(loader);
                // A cancelled load returns the loader's message before any provider or file-name
                // state has changed.
                if (loader.Cancel)
                {
                    errorMessage = loader.Mgh3();
                    return false;
                }

                var previousProvider = DocPackage;
                // The provider and name are swapped before VYwm runs because it reads lgKP; both
                // are restored on a null version or an exception.
                DocPackage = newProvider;
                var previousFileName = lgKP;
                lgKP = fileName;

                try
                {
                    var version = DocPackage.VYwm(lgKP, out errorMessage);
                    if (version == null)
                    {
                        RestoreProvider(previousProvider, previousFileName);
                        return false;
                    }

                    CurrentSaveVersion = version;
                    // FileLoad makes MarkDirty treat this as dirty even if tracking is suspended.
                    Reload(DocumentChangeAction.FileLoad, false, true);
                    if (fullConvert)
                    {
                        UpgradePackages(CurrentSaveVersion);
                    }
                }
                catch
                {
                    RestoreProvider(previousProvider, previousFileName);
                    throw;
                }

                // The previous file and provider are released only after the new file has loaded.
                if (Gfg.FileHelper.K2RJ(previousFileName))
                {
                    B7o.O78.jq5V().BF7L(previousFileName);
                }

                previousProvider.Close();
                Hghf(EventArgs.Empty);
                TgKW.Clear();
                GC.Collect();
                return true;
            }
        }

        /// <summary>
        /// Reads into the current provider and keeps FileName. The error message from VYwm is not
        /// checked before reloading; it only decides the return value.
        /// </summary>
        public bool Reload(string fileName, out string errorMessage)
        {
            lock (wgKT)
            {
                qghm();
                DocPackage.VYwm(fileName, out errorMessage);
                Reload(DocumentChangeAction.FileLoad, false, false);
                return hUM.aUs.D2qK(errorMessage);
            }
        }

        private void RestoreProvider(Tjk.RjA provider, string fileName)
        {
            // Close errors are swallowed so the restore always completes and LoadFrom rethrows the
            // original exception.
            try
            {
                DocPackage.Close();
            }
            catch (Exception)
            {
            }

            DocPackage = provider;
            lgKP = fileName;
        }

        private void UpgradePackages(global::Platform.Versioning.VersionNumber version)
        {
            // Packages are converted only for files older than p2mQ, after which
            // CurrentSaveVersion takes the current version.
            if (version < xiV.HiK.p2mQ)
            {
                foreach (var package in Bgoq(FHt.jHD.c2ed<MzC.xzO>(agK7().qnOK()), new List<Guid>()))
                {
                    agoY(this, package);
                }

                CurrentSaveVersion = xiV.HiK.V29b();
            }
        }
    }
}
