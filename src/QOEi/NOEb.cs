/*
 * Manages a package of parts, each keyed by a package id, an optional subpackage id and a tag. The
 * parts live in a store file inside a working directory, or, in Write access mode, in a reader
 * that GOw0 loads. WOEn opens a package file or imports a directory tree, and then reads the
 * package version from the newest version part. Saving runs PrepareForSave and then WritePackage,
 * which writes a temp file beside the working directory and copies it over the target. While the
 * static savingRp8 flag set by sOEl is on, Create writes through writeStore, and saving zips the
 * whole working directory instead of serialising the store.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace QOEi {
    public class NOEb {
        /// <summary>
        /// Public and not readonly, so any code can reassign it; the Guid constructor throws during
        /// type initialisation if the looked-up string is not in a Guid format.
        /// </summary>
        public static System.Guid LOwm = new System.Guid (lLQ0.ELQe.ULf1 (320782));
        /// <summary>
        /// Read through YOwV; when it is false, SOE7 reports the package writable without calling
        /// NL2J.
        /// </summary>
        bool saveAsRp8;
        /// <summary>
        /// Static, so it is shared by every instance: while it is true, Create writes into
        /// writeStore, and PrepareForSave and WritePackage take their directory and zip branches.
        /// </summary>
        static bool savingRp8;
        string location;
        string projectDirectory;
        string storeFilePath;
        /// <summary>
        /// Fixed by the constructor; Write mode never creates a store file and lists parts through
        /// GOw0 instead.
        /// </summary>
        readonly Quaratia.IO.AccessMode accessMode;
        /// <summary>
        /// Owned by this instance; SetStore closes the previous value when replacing it, and Close
        /// disposes it.
        /// </summary>
        WIxj.HIxT store;
        /// <summary>
        /// In the code shown it is filled only by EVJK.Load in OpenPackageFile's Write-mode branch,
        /// and it is released with AVJR before the next open.
        /// </summary>
        public NVJl.EVJK GOw0;
        Dictionary<Guid, string> pathMap;
        /// <summary>
        /// POEt lists keys whose FileName is one of these two names; the second is also the name
        /// given to the gzipped copy of one particular legacy zip folder.
        /// </summary>
        static readonly string[] rootPartNames = new[] { lLQ0.ELQe.ULf1 (229136), lLQ0.ELQe.ULf1 (229168) };
        /// <summary>
        /// Only non-null between ROEa or SOEk and the matching dispose; Create dereferences it
        /// whenever savingRp8 is true.
        /// </summary>
        tAL8.hAL4 writeStore;
        /// <summary>
        /// CopyParts compares the legacy source folder name against this value and, on a match,
        /// stores the part under this name with an empty package id.
        /// </summary>
        static readonly string legacyPartName = bOe7.NOek.KOeC (lLQ0.ELQe.ULf1 (299776));
        static readonly string reservedPartName = bOe7.NOek.KOeC (lLQ0.ELQe.ULf1 (12554));
        static readonly string defaultPartName = bOe7.NOek.KOeC (lLQ0.ELQe.ULf1 (2338));
        /// <summary>
        /// Re-entry guard for Migrate: while it is true, Migrate returns at once.
        /// </summary>
        bool migrating = false;

        /// <summary>
        /// Whether to save as an RP 8 file.
        /// </summary>
        public bool YOwV () {
            return this.saveAsRp8;
        }

        /// <summary>
        /// Whether to save as an RP 8 file.
        /// </summary>
        public void sOwI (bool value) {
            this.saveAsRp8 = value;
        }

        /// <summary>
        /// True while saving an RP 8 file.
        /// </summary>
        public static bool HOw1 () {
            return savingRp8;
        }

        /// <summary>
        /// True while saving an RP 8 file.
        /// </summary>
        static void SetSavingRp8 (bool value) {
            savingRp8 = value;
        }

        /// <summary>
        /// Path of the package on disk.
        /// </summary>
        public string Location { get {
            return this.location;
        } private set {
            this.location = value;
        } }

        /// <summary>
        /// Working directory of the package.
        /// </summary>
        string GetProjectDirectory () {
            return this.projectDirectory;
        }

        /// <summary>
        /// Working directory of the package.
        /// </summary>
        void SetProjectDirectory (string value) {
            projectDirectory = value;
        }
        public string NOws () {
            return this.storeFilePath;
        }
        public void iOw9 (string value) {
            storeFilePath = value;
        }
        public WIxj.HIxT NOwT () {
            return this.store;
        }
        void SetStore (WIxj.HIxT value) {
            // Without this check, assigning the current store again would close it and then keep
            // the closed instance.
            if (store == value)
                return;
            // The old store is closed with false before being dropped; the null-conditional covers
            // the first assignment from the constructor.
            store?.Close (false);
            store = value;
        }
        /// <summary>
        /// True only for a Write-mode instance that has loaded GOw0; GetPartKeys, POEf and mOE2 use
        /// it to pick GOw0 over the store.
        /// </summary>
        public bool EOwi () {
            if (this.accessMode == Quaratia.IO.AccessMode.Write)
                return this.GOw0 != null;
            else
                return false;
        }
        /// <summary>
        /// Prefers the loaded GOw0 as the reader and falls back to the store, so reads work in both
        /// access modes.
        /// </summary>
        public RIxs.VIxF WOwY () {
            RIxs.VIxF reader = this.GOw0;
            return reader ?? this.NOwT ();
        }

        /// <summary>
        /// Returns the working directory of the package.
        /// </summary>
        public string BOwt () {
            return GetProjectDirectory ();
        }
        /// <summary>
        /// Each instance gets its own fresh working directory from s12f and a store file in it
        /// named after a new Guid.
        /// </summary>
        public NOEb (Quaratia.IO.AccessMode mode = Quaratia.IO.AccessMode.ReadWrite) {
            pathMap = new Dictionary<Guid, string> ();
            accessMode = mode;
            SetProjectDirectory (B12G.C123.s12f (null));
            var directory = GetProjectDirectory ();
            var id = Guid.NewGuid ();
            iOw9 (System.IO.Path.Combine (directory, id.ToString (lLQ0.ELQe.ULf1 (48948)) + lLQ0.ELQe.ULf1 (8570)));
            // In Write mode the store stays null, so members that call NOwT directly (Delete,
            // POEt, JOEh, gOEv, PrepareForSave) need a non-Write instance.
            if (mode == Quaratia.IO.AccessMode.Write)
                return;
            // File.Create truncates or creates the store file, and the stream is handed to the
            // store in ReadWrite mode.
            SetStore (new WIxj.HIxT (System.IO.File.Create (NOws ()), Quaratia.IO.AccessMode.ReadWrite, false));
        }

        /// <summary>
        /// Changes the location and saves the package there when it is writable.
        /// </summary>
        public void UOEB (string path, out string message) {
            // Location is changed even when the path matches neither pattern; in that case nothing
            // is saved and no message is set.
            message = null;
            var previous = Location;

            // CL22 is called on the old location before the new one replaces it.
            VOED ();

            Location = path;

            if (!FileHelpers.FileUtils.MatchesRegex3Or6 (path) && !FileHelpers.FileUtils.MatchesRegex4Or6 (path))
                return;

            var fi = new System.IO.FileInfo (Location);

            // A path that does not exist yet is saved without checking; an existing file is saved
            // only when SOE7 reports it writable.
            if (!fi.Exists || SOE7 ()) {
                Save (null);
                return;
            }

            // On refusal the previous location is restored and SOE7 runs on it again, because the
            // SOE7 call in the condition had already run VOED on the new path.
            Location = previous;
            SOE7 ();

            // The message depends only on the file's read-only attribute, with one text for
            // read-only files and another for every other refusal.
            message = fi.IsReadOnly ? AIVB.sIVi.UIVh (lLQ0.ELQe.ULf1 (22928)) : AIVB.sIVi.UIVh (lLQ0.ELQe.ULf1 (172934));
        }

        /// <summary>
        /// Add a new part
        /// </summary>
        public System.IO.Stream Create (cOam.GOad pkg) {
            return Create (xOEy.AOEI.FromDescriptor (pkg));
        }

        /// <summary>
        /// Add a new part
        /// </summary>
        public System.IO.Stream Create (System.Guid pkgId = default, System.Guid subPkgId = default, string tag = null) {
            return Create (xOEy.AOEI.Create (pkgId, subPkgId, tag));
        }

        /// <summary>
        /// Add a new part
        /// </summary>
        public System.IO.Stream Create (xOEy.AOEI key) {
            // Routes on the static flag: during an sOEl scope the part goes into writeStore under
            // its FileName alone, and otherwise into the store under the full key path.
            if (HOw1 ())
                return writeStore.BAL2 (key.FileName, null);
            else
                return NOwT ().lLDG (key.ToPath(), null);
        }

        /// <summary>
        /// Deletes a file by id.
        /// </summary>
        public void Delete (System.Guid pkgId, System.Guid? subPkgId = null) {
            // The ids are formatted the same way as everywhere else in the class, so the segments
            // match the store's group names.
            string[] path;
            if (subPkgId.HasValue)
                path = new[] { pkgId.ToString (lLQ0.ELQe.ULf1 (48948)), subPkgId.Value.ToString (lLQ0.ELQe.ULf1 (48948)) };
            else
                path = new[] { pkgId.ToString (lLQ0.ELQe.ULf1 (48948)) };
            NOwT ().Delete (path, true);
        }

        /// <summary>
        /// Deletes a file by key
        /// </summary>
        public void Delete (xOEy.AOEI key) {
            NOwT ().Delete (key.ToPath().Path, false);
        }

        /// <summary>
        /// Closes an RPLIBS file
        /// </summary>
        public void Close () {
            // Write mode only closes GOw0, which must have been loaded; otherwise the store is
            // disposed before its file and the working directory are deleted.
            if (accessMode == Quaratia.IO.AccessMode.Write) {
                GOw0.Close (false);
                return;
            }

            NOwT ().Dispose ();

            if (File.Exists (NOws ()))
                File.Delete (NOws ());

            FileHelpers.FileUtils.DeleteDirectory (GetProjectDirectory ());
        }

        /// <summary>
        /// Returns whether a file exists.
        /// </summary>
        public bool xOEY (System.Guid pkgId, System.Guid subPkgId = default) {
            // The existence check always uses the same fixed tag, so it finds only that one part
            // of the package or subpackage.
            return NOwT ().FIxa (xOEy.AOEI.Create (pkgId, subPkgId, lLQ0.ELQe.ULf1 (220468)).ToPath(), false);
        }

        /// <summary>
        /// The object must be an AOEI; casting from object uses no user-defined conversion, so any
        /// other type fails the cast.
        /// </summary>
        public static PackageStore.Keys.KeyData EOE3 (object key) {
            return ((xOEy.AOEI) key).ToPath();
        }
        public static PackageStore.Keys.KeyData rOEG (System.Guid pkgId = default, System.Guid subPkgId = default, string tag = null) {
            return NOEb.EOE3 (xOEy.AOEI.Create (pkgId, subPkgId, tag));
        }

        /// <summary>
        /// Returns a stream that contains the contents of the file
        /// </summary>
        public System.IO.Stream FOEE (xOEy.AOEI key) {
            return WOwY ().gLD9 (NOEb.EOE3 (key));
        }

        /// <summary>
        /// Returns all files in a package
        /// </summary>
        public System.Collections.Generic.IEnumerable<xOEy.AOEI> iOEw (System.Guid pkgId) {
            // zLDH selects the keys of one package on whichever reader WOwY picks, and each
            // KeyData is then cast to an AOEI key.
            return eVaz.mVap.Select<PackageStore.Keys.KeyData, xOEy.AOEI> (WOwY ().zLDH (pkgId), x => (xOEy.AOEI) x);
        }

        /// <summary>
        /// Returns the package files and the root parts.
        /// </summary>
        public System.Collections.Generic.IEnumerable<xOEy.AOEI> POEt () {
            // Reads the store directly; the filter runs lazily, so the store is only enumerated
            // when the caller iterates.
            var keys = eVaz.mVap.Select<PackageStore.Keys.KeyData, xOEy.AOEI> (NOwT ().YIrs (), x => (xOEy.AOEI) x);
            foreach (var key in eVaz.mVap.CVkx<xOEy.AOEI> (keys, x => eVaz.mVap.IVRU<string> (rootPartNames, x.FileName) || x.FileName.EndsWith (lLQ0.ELQe.ULf1 (207240)))) {
                yield return key;
            }

            yield break;
        }
        /// <summary>
        /// Returns all packages
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> MOEd () {
            // Only 32-character names are accepted, which lets through the undashed hex form of a
            // Guid and drops the dashed 36-character form along with non-Guid names.
            foreach (var name in POEf ()) {
                if (name.Length == 32 && System.Guid.TryParse (name, out var id))
                    yield return id;
            }

            yield break;
        }

        /// <summary>
        /// Returns the files matching the package, the subpackage or the tag.
        /// </summary>
        public System.Collections.Generic.IEnumerable<xOEy.AOEI> tOEm (System.Guid pkgId = default, System.Guid subPkgId = default, string tag = null) {
            // The three criteria are OR-ed, a default value disables a criterion, and so calling
            // it with all defaults yields nothing.
            var pkgName = pkgId.ToString (lLQ0.ELQe.ULf1 (48948));
            var subPkgName = subPkgId.ToString (lLQ0.ELQe.ULf1 (48948));
            foreach (var key in GetPartKeys ()) {
                // Each continue makes sure a key that matches several criteria is yielded only
                // once; Path[0] assumes every key has at least one segment.
                if (pkgId != System.Guid.Empty && key.Path [0] == pkgName) {
                    yield return (xOEy.AOEI) key.Path;
                    continue;
                }

                if (subPkgId != System.Guid.Empty && key.Path.Length > 1 && key.Path [1] == subPkgName) {
                    yield return (xOEy.AOEI) key.Path;
                    continue;
                }

                // The tag is compared against the last path segment, so for a two-segment key it
                // matches the subpackage segment.
                if (tag != null && key.Path [key.Path.Length - 1] == tag)
                    yield return (xOEy.AOEI) key.Path;
            }

            yield break;
        }

        /// <summary>
        /// Returns all subpackages
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> JOEh (System.Guid pkgId) {
            // With no store, for example in Write mode, there are no subpackages to report.
            if (NOwT () == null)
                yield break;

            // Looks up the group of the package by its formatted id, with null as the fallback.
            var group = eVaz.mVap.bV6M<string, DINx.ItemGroup> (NOwT ().Groups, pkgId.ToString (lLQ0.ELQe.ULf1 (48948)), null);
            if (group == null || group.ChildGroups == null)
                yield break;

            // Child group names that do not parse as a Guid are skipped.
            foreach (var name in group.ChildGroups.Keys) {
                if (System.Guid.TryParse (name, out var id))
                    yield return id;
            }
        }

        /// <summary>
        /// Returns all part keys in the file.
        /// </summary>
        System.Collections.Generic.IEnumerable<PackageStore.Keys.KeyData> GetPartKeys () {
            // Write-mode instances list keys from the loaded GOw0, and all others list them from
            // the store.
            if (EOwi ()) {
                return this.GOw0.hV2g ();
            } else {
                return NOwT ().YIrs ();
            }
        }

        /// <summary>
        /// Returns all the files in the file.
        /// </summary>
        public System.Collections.Generic.IEnumerable<xOEy.AOEI> tOEQ () {
            return eVaz.mVap.Select<PackageStore.Keys.KeyData, xOEy.AOEI> (GetPartKeys (), x => (xOEy.AOEI) x);
        }

        /// <summary>
        /// Returns all package ids in the file.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> POEf () {
            // Top-level names come from GOw0's root children or from the store's groups, following
            // the same rule as GetPartKeys.
            if (EOwi ()) {
                return this.GOw0.Root.children.Keys;
            } else {
                return NOwT ().Groups.Keys;
            }
        }

        /// <summary>
        /// Gets the last modified date for a package
        /// </summary>
        public System.DateTime? gOEv (System.Guid pkgId) {
            // Returns null when the package has no group; otherwise kVC8 is applied to the
            // LastWriteTime of every item that GetItems(true) yields.
            var group = eVaz.mVap.bV6M<string, DINx.ItemGroup> (NOwT ().Groups, pkgId.ToString (lLQ0.ELQe.ULf1 (48948)), null);
            if (group == null)
                return null;
            return eVaz.mVap.kVC8<System.DateTime> (eVaz.mVap.Select<PackageStore.Entries.EntryInfo, System.DateTime> (group.GetItems (true), x => x.LastWriteTime));
        }

        /// <summary>
        /// Opens an existing RPLIBS
        /// </summary>
        public tV0a.TV0l WOEn (string path, out string message) {
            var previous = Location;
            // Location is set before opening so that SOE7 inside OpenPackageFile checks the new
            // path.
            Location = path;
            // Only a path that is not an existing directory and matches either pattern is opened
            // as a package file; everything else goes to directory import.
            if (!new System.IO.DirectoryInfo (path).Exists && (FileHelpers.FileUtils.MatchesRegex3Or6 (path) || FileHelpers.FileUtils.MatchesRegex4Or6 (path))) {
                var version = OpenPackageFile (path, out message);
                if (version == null) {
                    // On failure the new path is released and the previous Location is restored,
                    // so a failed open leaves the earlier location in place.
                    VOED ();
                    Location = previous;
                }
                return version;
            } else {
                var version = ImportDirectory (path, out message);
                if (version == null) {
                    VOED ();
                    Location = previous;
                }
                return version;
            }
        }
        /// <summary>
        /// Unlike OpenPackageFile, this path only reads the version with mOE2 and never runs
        /// Migrate.
        /// </summary>
        tV0a.TV0l ImportDirectory (string path, out string message) {
            var directory = new System.IO.DirectoryInfo (path);
            ImportFolder (directory);
            mOE2 (out var version, out message);
            return version;
        }
        /// <summary>
        /// A folder name that is not a Guid leaves id as Guid.Empty. For example, importing
        /// root/A/B/C with Guid folders stores files in A as (A), files in B as (A, B) and files in
        /// C as (B, C), because only one parent level is passed down.
        /// </summary>
        void ImportFolder (System.IO.DirectoryInfo directory, System.Guid parentId = default) {
            Guid.TryParse (directory.Name, out var id);
            foreach (var info in directory.GetFileSystemInfos ()) {
                var file = info as System.IO.FileInfo;
                if (file != null) {
                    ImportFile (file, id, parentId);
                    continue;
                }
                var folder = info as System.IO.DirectoryInfo;
                if (folder != null)
                    ImportFolder (folder, id);
            }
        }
        void ImportFile (System.IO.FileInfo file, System.Guid id = default, System.Guid parentId = default) {
            System.IO.FileStream fileStream;
            using (fileStream = file.Open (System.IO.FileMode.Open)) {
                System.IO.Stream stream;
                // With no parent, the folder id becomes the package; otherwise the parent is the
                // package and the folder is the subpackage. Create still follows savingRp8.
                using (stream = Create (xOEy.AOEI.Create (parentId == System.Guid.Empty ? id : parentId, parentId == System.Guid.Empty ? default : id, file.Name))) {
                    fileStream.CopyTo (stream);
                }
            }
        }

        /// <summary>
        /// Saves the data to a new .rplx file
        /// </summary>
        public void Save (System.Func<string, bool> saveFilter) {
            SaveTo (Location, saveFilter);
        }

        /// <summary>
        /// Prepares the stored parts before saving.
        /// </summary>
        void PrepareForSave () {
            // During an sOEl scope the working directory is prepared as a tree for zipping;
            // otherwise the store itself is pruned.
            if (HOw1 ()) {
                var directoryInfo = new System.IO.DirectoryInfo (GetProjectDirectory ());
                var keepFile = System.IO.Path.Combine (GetProjectDirectory (), string.Format (lLQ0.ELQe.ULf1 (372168), xIFu.xIFS.FIs0));
                foreach (var file in eVaz.mVap.lVD1<System.IO.FileInfo> (FileHelpers.FileUtils.GetFileInfos (directoryInfo, lLQ0.ELQe.ULf1 (207240), false))) {
                    // Every matching file is deleted except the one about to be rewritten.
                    if (file.FullName == keepFile)
                        continue;
                    // Clearing the attributes first lets read-only files be deleted too.
                    file.Attributes = System.IO.FileAttributes.Normal;
                    file.Delete ();
                }

                var streamWriter = new System.IO.StreamWriter (keepFile);
                streamWriter.Write (xIFu.xIFS.HIsW);
                streamWriter.Close ();

                // A subdirectory is created for every name in CO7N, with one fixed substring
                // removed, so each one exists even when it is empty.
                foreach (var name in OOa2.PackageContext.CO7N) {
                    var dir = new System.IO.DirectoryInfo (System.IO.Path.Combine (GetProjectDirectory (), name.Replace (lLQ0.ELQe.ULf1 (372490), "")));
                    if (!dir.Exists)
                        dir.Create ();
                }
                return;
            }

            // The same format string as in the zip branch builds the name of the single version
            // part that this branch keeps.
            var partName = string.Format (lLQ0.ELQe.ULf1 (372168), xIFu.xIFS.cIsQ);
            var names = NOwT ().JIxW ();
            if (names != null) {
                // Every other top-level name is deleted, so afterwards mOE2 can only find this
                // part as a version name.
                foreach (var name in eVaz.mVap.CVkx<string> (names, x => x != partName))
                    NOwT ().Delete (new[] { name }, false);
                // An existing version part is kept as it is and not rewritten.
                if (names.Contains (partName))
                    return;
            }

            // Disposing the writer disposes the gzip wrapper as well, which flushes the compressed
            // text into the new part.
            using (var streamWriter = new System.IO.StreamWriter (lIcW.StreamExtensions.CreateGZipOutput (NOwT ().PIxv (partName, null)))) {
                streamWriter.Write (xIFu.xIFS.YIse);
            }
        }


        /// <summary>
        /// Saves project to cwd
        /// </summary>
        public void OOEZ (string path, bool flag, System.Func<string, bool> saveFilter) {
            // Saves like Save but to the given path.
            SaveTo (path, saveFilter);
        }

        void SaveTo (string path, System.Func<string, bool> saveFilter) {
            PrepareForSave ();

            // The CL22/NL2J pair around the write runs only when the target is the current
            // Location; if WritePackage throws, SOE7 is not called again.
            var sameLocation = Location == path;
            if (sameLocation)
                VOED ();
            WritePackage (path, saveFilter);
            if (sameLocation)
                SOE7 ();
        }

        void WritePackage (string path, System.Func<string, bool> saveFilter) {
            // The temp file goes in the parent of the working directory, so the zip branch does
            // not pack its own output.
            var c = new System.IO.DirectoryInfo (GetProjectDirectory ()).Parent.FullName;
            var temp = System.IO.Path.Combine (c, System.Guid.NewGuid ().ToString (lLQ0.ELQe.ULf1 (48948)) + lLQ0.ELQe.ULf1 (8570));
            if (System.IO.File.Exists (temp))
                System.IO.File.Delete (temp);

            if (HOw1 ()) {
                WriteZip (temp);
            } else {
                // HIxJ serialises the store into the temp file, and saveFilter is passed through
                // to it.
                using (var stream = System.IO.File.Create (temp))
                    WIxj.HIxT.HIxJ (stream, NOwT (), saveFilter);
            }

            // The target is overwritten only after the temp file has been written completely.
            System.IO.File.Copy (temp, path, true);
            // Cannot delete the file if this fails
            try {
                System.IO.File.Delete (temp);
            } catch (System.IO.IOException) { }
        }
        void WriteZip (string path) {
            // Zips the whole working directory recursively; the empty filter argument places no
            // restriction on file names.
            new ICSharpCode.SharpZipLib.Zip.FastZip ().CreateZip (path, GetProjectDirectory (), true, "");
            using (var fileStream = System.IO.File.OpenRead (path)) {
                // Reading back the first entry means a problem in the new archive shows up here,
                // before WritePackage copies it over the target.
                using (var stream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream (fileStream)) {
                    stream.GetNextEntry ();
                }
            }
        }

        /// <summary>
        /// Doesn't serialize elements (do that before calling), saves to temp directory, change save_to_8 to true, returns dispose thing that chances save_to_8 to false
        /// </summary>
        public System.IDisposable sOEl () {
            // Captures the previous flag and working directory so that nested scopes restore them
            // in reverse order.
            var oldSaveTo8 = HOw1 (); var oldProjDir = GetProjectDirectory ();
            SetSavingRp8 (true);
            // The scope gets a fresh working directory, and PrepareForSave and WriteZip then work
            // inside it.
            SetProjectDirectory (B12G.C123.s12f (null));
            // The flag is static, so every instance routes Create into writeStore until this
            // disposable is disposed.
            return new YVS5.dVSP (() => { NOEb.SetSavingRp8 (oldSaveTo8); this.SetProjectDirectory (oldProjDir); }, null);
        }

        /// <summary>
        /// Opens a write store for a package file in the working directory; disposing it closes the store.
        /// </summary>
        public System.IDisposable ROEa (System.Guid pkgId, string typeName) {
            var id = pkgId.ToString (lLQ0.ELQe.ULf1 (48948));
            // The file lands at workingDir, then the type name with a substring removed, then
            // characters 30 and 31 of the formatted id, then the id, and finally the id with a
            // suffix; the id must be at least 32 characters long.
            var path = GetProjectDirectory () + lLQ0.ELQe.ULf1 (28650) + typeName.Replace (lLQ0.ELQe.ULf1 (372490), "") + lLQ0.ELQe.ULf1 (28650) + id.Substring (30, 2) + lLQ0.ELQe.ULf1 (28650) + id + lLQ0.ELQe.ULf1 (28650) + id + lLQ0.ELQe.ULf1 (321362);
            var directory = new System.IO.FileInfo (path).Directory;
            if (!directory.Exists)
                directory.Create ();

            // Create uses this store until the returned disposable runs CloseWriteStore.
            writeStore = new tAL8.hAL4 (System.IO.File.Create (path), Quaratia.IO.AccessMode.Write);
            return new YVS5.dVSP (CloseWriteStore, null);
        }

        /// <summary>
        /// Moves serialization to a different package file.
        /// </summary>
        public System.IDisposable SOEk (System.Guid pkgId) {
            // Requires an outer writeStore, because the nested output is finally written into it
            // as a part.
            var oldStore = writeStore;
            var temp = B12G.C123.O127 ().fLpT ();
            var partName = pkgId.ToString (lLQ0.ELQe.ULf1 (48948));
            // While the scope is open, Create writes into a store over the temp stream.
            writeStore = new tAL8.hAL4 (temp, Quaratia.IO.AccessMode.Write);
            return new YVS5.dVSP (() => {
                // The temp stream is read again after this call, so the code depends on
                // Close(true) leaving it usable.
                writeStore.Close (true);
                writeStore = oldStore;
                // The nested contents become one part of the outer store, named by the formatted
                // package id.
                using (var stream = oldStore.BAL2 (partName, null)) {
                    temp.Seek (0, System.IO.SeekOrigin.Begin);
                    temp.CopyTo (stream);
                }
                temp.Close ();
            }, null);
        }
        /// <summary>
        /// Returns true if package is writable
        /// </summary>
        protected bool SOE7 () {
            // VOED runs first, so any earlier CL22/NL2J state for this location is reset before
            // the check.
            VOED ();
            if (!YOwV ())
                return true;
            try {
                // Any exception from NL2J counts as not writable.
                return B12G.C123.O127 ().NL2J (Location);
            } catch {
                return false;
            }
        }
        protected void VOED () {
            if (Location != null)
                B12G.C123.O127 ().CL22 (Location);
        }
        /// <summary>
        /// Both the temp directory and the new store file are created here, but they are only
        /// adopted as the working directory and store path once loading succeeds.
        /// </summary>
        tV0a.TV0l OpenPackageFile (string path, out string message) {
            VOED ();

            // A read-only file skips the writability check; a writable file that SOE7 rejects
            // fails with the i1pe message.
            if (!new System.IO.FileInfo (path).IsReadOnly && !SOE7 ()) {
                message = B12G.C123.i1pe;
                return null;
            }

            var temp = B12G.C123.s12f (null);

            var f = GetProjectDirectory ();
            // The new store file goes in the current working directory, not in the temp directory.
            var newDir = System.IO.Path.Combine (f, System.Guid.NewGuid ().ToString (lLQ0.ELQe.ULf1 (48948)) + lLQ0.ELQe.ULf1 (8570));
            bool loaded;
            VOED ();
            // FileShare.ReadWrite lets the file be opened even while other handles have it open
            // for writing.
            using (var fileStream = new System.IO.FileStream (path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
                this.GOw0?.AVJR ();
                this.GOw0 = null;
                // A zip file is imported as a legacy package, whatever the access mode.
                if (IsZip (fileStream)) { // old package
                    SetStore (new WIxj.HIxT (System.IO.File.Open (newDir, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite), Quaratia.IO.AccessMode.ReadWrite, false));
                    ImportLegacyPackage (fileStream, NOwT ());
                    message = null;
                    loaded = true;
                } else if (accessMode == Quaratia.IO.AccessMode.Write) {
                    // Write mode loads GOw0 from the path and does not replace the store.
                    loaded = NVJl.EVJK.Load (path, out GOw0, out message);
                } else {
                    SetStore (new WIxj.HIxT (System.IO.File.Open (newDir, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite), Quaratia.IO.AccessMode.ReadWrite, false));
                    // The third argument tells GIx6 whether the path matches the second pattern.
                    loaded = WIxj.HIxT.GIx6 (fileStream, NOwT (), FileHelpers.FileUtils.MatchesRegex4Or6 (path), out message, null);
                }
            }

            if (!loaded) {
                // Only the temp directory is removed on failure.
                FileHelpers.FileUtils.DeleteDirectory (temp);
                return null;
            }

            // SOE7 runs again on the now-open path, after the VOED call above.
            SOE7 ();
            SetProjectDirectory (temp); iOw9 (newDir);
            // The version is read and migrated only after the working directory and store path
            // have been switched.
            return ValidatePackage (out message);
        }

        /// <summary>
        /// Reads four bytes and compares them, as an unsigned integer in machine byte order,
        /// against a fixed value; the stream must be seekable because it is rewound for the next
        /// reader.
        /// </summary>
        static bool IsZip (object stream) {
            byte[] header = new byte[4];
            ((System.IO.Stream) stream).Read (header, 0, 4);
            ((System.IO.Stream) stream).Seek (0, System.IO.SeekOrigin.Begin);
            return BitConverter.ToUInt32 (header, 0) == 67324752;
        }

        /// <summary>
        /// True if an .rplx is valid.
        /// </summary>
        public static bool lOE6 (object path) {
            // The argument must be a string, and the result is true only for an existing file that
            // matches a pattern and passes the header test.
            var fi = new System.IO.FileInfo ((string) path);
            if (!fi.Exists)
                return false;
            if (!FileHelpers.FileUtils.MatchesRegex3Or6 (path) && !FileHelpers.FileUtils.MatchesRegex4Or6 (path))
                return false;
            using (var stream = fi.OpenRead ()) {
                return IsZip (stream);
            }
        }
        void ImportLegacyPackage (System.IO.FileStream source, WIxj.HIxT target) {
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile (source)) {
                foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in zip) {
                    if (!entry.IsFile)
                        continue;
                    // Entries are kept only if their names end with, or contain, one of three
                    // fixed strings.
                    if (!entry.Name.EndsWith (lLQ0.ELQe.ULf1 (321362)) && !entry.Name.Contains (lLQ0.ELQe.ULf1 (207240)) && !entry.Name.Contains (lLQ0.ELQe.ULf1 (410658)))
                        continue;

                    var parts = entry.Name.Split ('/');
                    var folder = parts [0];
                    // Arrays implement IList<string>, so the cast succeeds; a single-segment name
                    // has no id.
                    var last = parts.Length > 1 ? eVaz.mVap.Last<string> ((System.Collections.Generic.IList<string>) parts) : null;
                    // Guid.Parse throws on a last segment that is not a Guid, and that aborts the
                    // whole import.
                    var packageId = last == null ? System.Guid.Empty : System.Guid.Parse (last.Replace (lLQ0.ELQe.ULf1 (321362), ""));

                    using (var entryStream = zip.GetInputStream (entry)) {
                        // A folder with this marker is copied, gzipped, into one part named after
                        // the folder.
                        if (folder.Contains (lLQ0.ELQe.ULf1 (207240))) {
                            var key = new xOEy.AOEI ();
                            key.FileName = folder;
                            using (var st = lIcW.StreamExtensions.CreateGZipOutput (target.lLDG (key.ToPath(), null))) {
                                entryStream.CopyTo (st);
                            }
                            continue;
                        }

                        // This one folder is gzipped into the part with the second root name.
                        if (folder == lLQ0.ELQe.ULf1 (410680)) {
                            var key = new xOEy.AOEI ();
                            key.FileName = lLQ0.ELQe.ULf1 (229168);
                            using (var st = lIcW.StreamExtensions.CreateGZipOutput (target.lLDG (key.ToPath(), null))) {
                                entryStream.CopyTo (st);
                            }
                            continue;
                        }

                        // Have to be able to seek on stream
                        var temp = lIcW.StreamExtensions.ToMemoryStream (entryStream);
                        // Entries under 1000 bytes are skipped before they are opened as a nested
                        // store.
                        if (temp.Length < 1000)
                            continue;

                        using (var zStore = new tAL8.hAL4 (temp, Quaratia.IO.AccessMode.Read)) {
                            // A nested store that holds the fixed tag is one package without
                            // subpackages; otherwise each name is a subpackage id.
                            if (eVaz.mVap.IVRU<string> (zStore.GAFg (), lLQ0.ELQe.ULf1 (220468))) {
                                CopyParts (target, zStore, folder, packageId, System.Guid.Empty);
                            } else {
                                foreach (var name in zStore.GAFg ()) {
                                    var pkg = System.Guid.Parse (name);
                                    // A child that carries the package's own id maps to no
                                    // subpackage.
                                    if (pkg == packageId)
                                        pkg = System.Guid.Empty;
                                    using (var s = new tAL8.hAL4 (zStore.bALp (name), Quaratia.IO.AccessMode.Read))
                                        CopyParts (target, s, folder, packageId, pkg);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The fixed tag name is renamed to the folder name only for folders listed in tOe5.
        /// </summary>
        static string MapPartName (object name, object folder) {
            if ((string) name == lLQ0.ELQe.ULf1 (220468) && bOe7.NOek.tOe5.Contains ((string) folder)) {
                return (string) folder;
            }

            return (string) name;
        }
        static void CopyParts (object target, object source, object folder, System.Guid packageId, System.Guid subPackageId) {
            foreach (string name in ((tAL8.hAL4) source).GAFg ()) {
                try {
                    using (var bStream = ((tAL8.hAL4) source).bALp (name)) {
                        var key = new xOEy.AOEI ();
                        key.PackageId = packageId;
                        key.SubPackageId = subPackageId;
                        // Legacy-folder parts get an empty package id and a fixed name, but they
                        // keep the subpackage id.
                        if ((string) folder == legacyPartName) {
                            key.PackageId = System.Guid.Empty;
                            key.FileName = legacyPartName;
                        } else {
                            key.FileName = MapPartName (name, folder);
                        }

                        System.IO.Stream aStream = ((WIxj.HIxT) target).lLDG (key.ToPath(), null);
                        // Only parts named with the fixed tag are gzip-compressed on the way in.
                        if (name == lLQ0.ELQe.ULf1 (220468))
                            aStream = lIcW.StreamExtensions.CreateGZipOutput (aStream);
                        using (aStream) {
                            bStream.CopyTo (aStream);
                        }
                    }
                } catch {
                }
            }
        }
        tV0a.TV0l ValidatePackage (out string message) {
            if (!mOE2 (out var version, out message))
                return null;

            // GC.Collect runs after migration and before the version is returned.
            Migrate (ref version, ref message);
            System.GC.Collect ();
            return version;
        }
        public bool mOE2 (out tV0a.TV0l version, out string errorMessage) {
            System.Collections.Generic.List<string> names;

            if (EOwi ()) {
                names = this.GOw0.gVJ6 ();
            } else {
                names = NOwT ().JIxW ();
            }

            if (eVaz.mVap.owv (names)) {
                version = new tV0a.TV0l (1, 0, 0, 0);
                errorMessage = null;
                return true;
            }

            // Starts from the AV0J baseline with names[0] as the fallback. Because the comparison
            // is strict, ties keep the earlier name, and if no name parses above the baseline,
            // names[0] is read.
            var latest = tV0a.TV0l.AV0J ();
            var latestName = names [0];
            foreach (var name in names) {
                var nameVersion = tV0a.TV0l.NV0k (name);
                if (nameVersion > latest) {
                    latest = nameVersion;
                    latestName = name;
                }
            }

            // The chosen part is read gzip-decompressed through WOwY, so both access modes work.
            using (var s = lIcW.StreamExtensions.CreateGZipInput (WOwY ().gLD9 (new[] { latestName }))) {
                return XOEp (s, false, out errorMessage, out version);
            }
        }
        public static bool XOEp (object stream, bool checkSettings, out string message, out tV0a.TV0l version) {
            var xmlReader = new System.Xml.XmlTextReader ((System.IO.Stream) stream);
            // With a null resolver, external resources referenced by the XML are not fetched.
            xmlReader.XmlResolver = null;
            xmlReader.NameTable.Add (lLQ0.ELQe.ULf1 (410146));
            xmlReader.NameTable.Add (lLQ0.ELQe.ULf1 (410180));
            xmlReader.NameTable.Add (lLQ0.ELQe.ULf1 (4998));
            xmlReader.NameTable.Add (lLQ0.ELQe.ULf1 (410196));
            xmlReader.NameTable.Add (lLQ0.ELQe.ULf1 (73234));
            xmlReader.NameTable.Add (lLQ0.ELQe.ULf1 (410220));
            var result = true;
            var useElementText = false;
            var alternate = false;
            // If the XML has no version element, the baseline version is returned.
            version = tV0a.TV0l.AV0J ();
            while (xmlReader.Read ()) {
                if (xmlReader.NodeType != System.Xml.XmlNodeType.Element)
                    continue;

                var name = xmlReader.Name;
                // Elements with this name carry nothing and are skipped.
                if (name == lLQ0.ELQe.ULf1 (410146))
                    continue;

                if (name == lLQ0.ELQe.ULf1 (410180)) {
                    // A missing or unparsable attribute leaves the result as success; a parsed
                    // value of true makes the result false.
                    if (!bool.TryParse (xmlReader.GetAttribute (lLQ0.ELQe.ULf1 (220266)), out var flag))
                        result = true;
                    else
                        result = !flag;
                    // Failed TryParse calls set these flags to false.
                    bool.TryParse (xmlReader.GetAttribute (lLQ0.ELQe.ULf1 (410196)), out useElementText);
                    bool.TryParse (xmlReader.GetAttribute (lLQ0.ELQe.ULf1 (410246)), out alternate);
                    continue;
                }

                if (name == lLQ0.ELQe.ULf1 (4998)) {
                    xmlReader.Read ();
                    version = new tV0a.TV0l (xmlReader.ReadContentAsString ());
                    // When the stored version does not exceed rIFl, the reader skips to the end of
                    // the enclosing element, so later message elements are never seen and the
                    // method ends with an empty message and success.
                    if (version <= xIFu.xIFS.rIFl ()) {
                        while (xmlReader.NodeType != System.Xml.XmlNodeType.EndElement || xmlReader.Name != lLQ0.ELQe.ULf1 (410180)) {
                            if (!xmlReader.Read ())
                                break;
                        }
                    }
                    continue;
                }

                if (name == lLQ0.ELQe.ULf1 (73234)) {
                    // Message elements are ignored in settings mode, and settings elements are
                    // ignored in the other mode.
                    if (checkSettings)
                        continue;

                    if (useElementText) {
                        xmlReader.Read ();
                        message = xmlReader.ReadContentAsString ();
                        return result;
                    }

                    // Without element text, the message is a fixed prefix followed by
                    // version.ToString().
                    message = string.Concat (lLQ0.ELQe.ULf1 (10794), version.ToString ());
                    return result;
                }

                if (name == lLQ0.ELQe.ULf1 (410220)) {
                    if (!checkSettings)
                        continue;

                    if (useElementText) {
                        xmlReader.Read ();
                        message = xmlReader.ReadContentAsString ();
                        return result;
                    }

                    // aV0C picks a level from a comparison with rIFl, and both versions are then
                    // formatted at that same level for the message.
                    int level = version.aV0C (xIFu.xIFS.rIFl ());
                    var args = new object[3] { version.jV07 (level), xIFu.xIFS.rIFl ().jV07 (level), alternate ? GIVS.SharedStrings.bIIy : GIVS.SharedStrings.BIII };
                    message = AIVB.sIVi.CIVm (lLQ0.ELQe.ULf1 (410718), args);
                    return result;
                }
            }

            // Reaching the end without a message element counts as success with an empty message.
            message = "";
            return true;
        }
        void Migrate (ref tV0a.TV0l version, ref string message) {
            if (migrating)
                return;
            // The migrating flag and the SetMigrating callback are passed to QVS4, and the version
            // check runs inside that scope.
            using (YVS5.dVSP.QVS4 (new bVak.tVal<bool> (SetMigrating), migrating)) {
                // Runs only for versions below gIsG.
                if (version < xIFu.xIFS.gIsG)
                    MigrateStep (ref version, ref message);
            }
        }

        void MigrateStep (ref tV0a.TV0l version, ref string message) {
        }
        void CloseWriteStore () {
            // Requires an open writeStore; after the call Create must not run in an sOEl scope
            // until a new store is opened.
            writeStore.Close (false);
            writeStore = null;
        }
        void SetMigrating (bool value) {
            migrating = value;
        }
    }
}
