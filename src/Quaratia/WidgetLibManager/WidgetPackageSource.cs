/*
 * Keeps one read-write package object open and moves widget blobs between it and a temporary
 * folder on disk. Reload closes any current package and opens a new one. SaveWidgets writes each
 * blob of each given widget to a file whose name holds the package id, sub-package id and
 * extension, and UpdateWidgets reads a package id's files back into the package from those name
 * parts. Static helpers work out a package version from history entries, a ".history" folder of
 * ".v" files, a major/minor pattern or ".v" entries in a zip. One lock object serialises reload,
 * save, update and dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Quaratia.IO;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;

using ICSharpCode.SharpZipLib.Zip;

namespace gD8
{
    public partial class eDa : fryx.hryb, IDisposable
    {
        public eDa()
            : base()
        {
            // Must be set before Reload below, because Reload enters a monitor on this object and
            // a null lock target would throw.
            wgKT = new object();
            lgKP = "";
            TgKW = new BGc.IGt<Guid>();
            documentChanged = new WeakEvents.WeakEvent<C5a.j5B<DocumentChangeAction>>();
            agKa = new WeakEvents.WeakEvent<C5a.j5B<DocumentChangeAction>>();
            reloaded = new EventHelpers.WeakEvent();
            widgetsUpdated = new WeakEvents.WeakEvent<UDM.VDs>();
            widgetsSaved = new EventHelpers.WeakEvent();
            widgetsImported = new EventHelpers.WeakEvent();
            IgK0 = true;
            // Reload runs before fgK8 is assigned, so nothing reached from Reload may rely
            // on fgK8.
            Reload();
            fgK8 = new tFx(this);
        }

        #region Members

        /// <summary>
        /// Shared lock taken by Reload, SaveWidgets, UpdateWidgets and Dispose, so a package swap
        /// never overlaps a blob copy or a close.
        /// </summary>
        private readonly object wgKT;

        private string lgKP;
        private readonly BGc.IGt<Guid> TgKW;
        private Tjk.RjA docPackage;
        private readonly WeakEvents.WeakEvent<C5a.j5B<DocumentChangeAction>> documentChanged;
        private readonly WeakEvents.WeakEvent<C5a.j5B<DocumentChangeAction>> agKa;
        private readonly EventHelpers.WeakEvent reloaded;
        private readonly WeakEvents.WeakEvent<UDM.VDs> widgetsUpdated;
        private readonly EventHelpers.WeakEvent widgetsSaved;
        private readonly EventHelpers.WeakEvent widgetsImported;
        private bool isLoaded;
        private bool isLoading;
        private global::Platform.Versioning.VersionNumber ugKN;
        private bool IgK0;
        private bool isReadOnly;
        private readonly tFx fgK8;
        private List<sUP.cU4> filters;
        private IEnumerable<Guid> pendingWidgetIds;
        private static eDa instance;

        string widgetLibraryDirectory;
        string WidgetLibraryDirectory
        {
            get
            {
                // Built on first use and then cached. With an app temporary path of "T" the folder
                // is "T/wpsDir", created if it is missing. The shown callers reach this only while
                // holding the lock.
                if (widgetLibraryDirectory == null)
                {
                    widgetLibraryDirectory = Path.Combine(B7o.O78.Dq5B().AppTemporaryPath, "wpsDir");

                    if (!System.IO.Directory.Exists(widgetLibraryDirectory))
                        System.IO.Directory.CreateDirectory(widgetLibraryDirectory);
                }

                return widgetLibraryDirectory;
            }
        }

        private string PackageKey
        {
            get
            {
                // Reads DocPackage, so it depends on Reload having set a package first.
                return DocPackage.YYM4();
            }
        }

        public Tjk.RjA DocPackage
        {
            get
            {
                return docPackage;
            }
            set
            {
                docPackage = value;
            }
        }

        public Quaratia.Core.Document DocumentSettings { get; private set; }

        private CRD.DesignDocument designDocument;

        public CRD.DesignDocument agK7()
        {
            return designDocument;
        }

        private void dgKG(CRD.DesignDocument value)
        {
            designDocument = value;
        }
        #endregion

        #region Events
        public event EventHandler<C5a.j5B<DocumentChangeAction>> DocumentChanged
        {
            add { documentChanged.Add(value, true); }
            remove { documentChanged.Remove(value); }
        }

        /// <summary>
        /// Wraps the action in the event argument type and raises it through the weak event holder
        /// to every handler still registered.
        /// </summary>
        public void OnDocumentChanged(DocumentChangeAction action)
        {
            documentChanged.Raise(this, new C5a.j5B<DocumentChangeAction>(action));
        }

        public event EventHandler<C5a.j5B<DocumentChangeAction>> DocumentChangeReceived
        {
            add { agKa.Add(value, true); }
            remove { agKa.Remove(value); }
        }

        public event EventHandler Reloaded
        {
            add { reloaded.Add(value, true); }
            remove { reloaded.Remove(value); }
        }

        private void OnReloaded(EventArgs e)
        {
            reloaded.Raise(this, e);
        }

        public event zDP.TD4 WidgetsUpdated
        {
            add { widgetsUpdated.Add(value, true); }
            remove { widgetsUpdated.Remove(value); }
        }

        public void OnWidgetsUpdated(UDM.VDs e)
        {
            widgetsUpdated.Raise(this, e);
        }

        public event EventHandler WidgetsSaved
        {
            add { widgetsSaved.Add(value, true); }
            remove { widgetsSaved.Remove(value); }
        }

        private void OnWidgetsSaved(EventArgs e)
        {
            widgetsSaved.Raise(this, e);
        }

        public event EventHandler WidgetsImported
        {
            add { widgetsImported.Add(value, true); }
            remove { widgetsImported.Remove(value); }
        }

        private void OnWidgetsImported(EventArgs e)
        {
            widgetsImported.Raise(this, e);
        }
        #endregion

        #region Package
        /// <summary>
        /// Monitor.Enter with a ref flag lets the finally block release the lock only if it was
        /// actually taken, even when entering or reopening throws.
        /// </summary>
        public void Reload()
        {
            bool locked = false;
            try
            {
                Monitor.Enter(wgKT, ref locked);

                ReopenDocPackage();
            }
            finally
            {
                if (locked)
                    Monitor.Exit(wgKT);
            }
        }

        private void ReopenDocPackage()
        {
            // Any error while closing the old package is swallowed, so a broken previous package
            // cannot stop a fresh one from being opened.
            try
            {
                var dp = DocPackage;
                if (dp != null)
                    dp.Close();
            }
            catch (Exception)
            {
            }

            // A new package is built on each reload. It is published to DocPackage only after EYM7
            // has been called with UseFileLock.
            var newPackage = new Tjk.RjA(AccessMode.ReadWrite);
            newPackage.EYM7(UseFileLock);
            DocPackage = newPackage;
        }

        /// <summary>
        /// The checks run in order: history entries inside the file, then GetPackageVersion for the
        /// second file check, then a major/minor pattern giving "major.minor.0.0", and
        /// GetPackageVersion as the last resort. The argument is cast to string, so anything but a
        /// path string throws.
        /// </summary>
        public static global::Platform.Versioning.VersionNumber LoadPackageVersion(object filepath)
        {
            if (Gfg.FileHelper.K2RJ(filepath))
            {
                using (var package = new UfB.If0(File.OpenRead((string)filepath), AccessMode.Read, true))
                {
                    IEnumerable<Kfo.Rf8> histories = tFx.GqYZ(package);
                    // Each history is turned into a version string, the strings are gathered into
                    // a list and the highest one is returned.
                    return HighestPackageVersion(FHt.jHD.c2ed<string>(FHt.jHD.Select<Kfo.Rf8, string>(histories, history => SrW.Instance.D40(history).KWel())));
                }
            }

            if (Gfg.FileHelper.w2Rd(filepath))
                return GetPackageVersion(filepath);

            int major, minor;
            if (Ofb.tfV.V2la(filepath, out major, out minor))
                return new global::Platform.Versioning.VersionNumber(major, minor, 0, 0);

            return GetPackageVersion(filepath);
        }

        /*
         *  Returns the version that has the highest number.
         *
         */
        private static global::Platform.Versioning.VersionNumber HighestPackageVersion(List<string> versions)
        {
            if (FHt.jHD.pqo(versions)) return new global::Platform.Versioning.VersionNumber(1, 0, 0, 0);

            // Starts from the value B2gK gives, parses each string with B2g6 and keeps a value
            // only when it compares greater than the current best.
            global::Platform.Versioning.VersionNumber f = global::Platform.Versioning.VersionNumber.B2gK();
            foreach (var version in versions)
            {
                var v = global::Platform.Versioning.VersionNumber.B2g6(version);

                if (v > f) f = v;
            }

            return f;
        }

        /*
         *  Returns the version based on the filename pattern (.v).
         */
        public static global::Platform.Versioning.VersionNumber GetPackageVersion(object o)
        {
            string versionFileName = "";

            if (Gfg.FileHelper.w2Rd(o))
            {
                // Looks in a ".history" folder next to the given file. The last entry returned has
                // its extension removed, so "2.3.v" yields "2.3". A folder with no ".v" entries
                // makes the index -1, which throws.
                string[] versionFiles = Directory.GetFileSystemEntries(Path.Combine(Path.GetDirectoryName((string)o), ".history"), "*.v");

                versionFileName = Path.GetFileNameWithoutExtension(versionFiles[versionFiles.Length - 1]);
            }
            else
            {
                var zip = new ZipInputStream(File.OpenRead((string)o));
                ZipEntry currEntry = zip.GetNextEntry();

                while (currEntry != null)
                {
                    // Every ".v" entry overwrites the name, so the last one in the zip wins.
                    // Replace removes each ".v", so "1.4.v" becomes "1.4".
                    if (currEntry.Name.EndsWith(".v"))
                        versionFileName = currEntry.Name.Replace(".v", "");

                    currEntry = zip.GetNextEntry();
                }

                zip.Close();
            }

            return new global::Platform.Versioning.VersionNumber(versionFileName);
        }

        private Stream OpenDefaultLibraryStream()
        {
            return B7o.O78.jq5V().uF7r();
        }

        private Stream OpenProductBlobStream(Guid packageId, Guid subPackageId = default)
        {
            // Extracts the blob stored for this package and sub-package id into memory. A null
            // result means there was nothing to extract.
            Stream stream = mjn.CaptureExtensionClass.ExtractProjectFileInMemory(DocPackage, packageId, subPackageId, fraD.xraI.qESJ(214878));
            if (stream == null)
                return null;

            // A short stream is closed and reported as null, so callers treat it the same as a
            // missing blob.
            if (!HasMinimumZipLength(stream))
            {
                stream.Close();
                return null;
            }

            return HfI.sf9.F2yx(stream);
        }

        /// <summary>
        /// 22 bytes is the size of a zip end-of-central-directory record, the smallest valid zip
        /// archive, so any shorter stream cannot be a zip.
        /// </summary>
        private bool HasMinimumZipLength(Stream stream)
        {
            return stream.Length >= 22L;
        }
        #endregion

        #region Widgets
        public void SaveWidgets(ICollection widgets)
        {
            // An empty collection returns before the lock is taken. Each element is cast to
            // MzC.xzO, so any other type throws InvalidCastException.
            if (widgets.Count <= 0)
                return;

            lock (wgKT)
            {
                foreach (MzC.xzO widget in widgets)
                {
                    // Queries every blob of the widget's package with an empty sub-package id and
                    // a null filter, and turns the result into a list before the loop.
                    foreach (mjn.ProjectFileQueryRequest blob in FHt.jHD.c2ed<mjn.ProjectFileQueryRequest>(DocPackage.vYwk(widget.PackageId, default(Guid), null)))
                    {
                        using (Stream outStream = DocPackage.pYwy(blob))
                        {
                            if (outStream != null)
                            {
                                // For package p, sub-package s and extension "xml" the name is
                                // "p~s~xml.", with each id as 32 hex digits and a trailing dot.
                                // UpdateWidgets splits names of this form.
                                string fileName = string.Concat(blob.PackageId.ToString("N"), "~", blob.SubPackageId.ToString("N"), "~", blob.ProjectFileExtension, ".");

                                // File.Create overwrites an existing file, so saving the same blob
                                // again replaces the older copy.
                                using (FileStream fs = File.Create(Path.Combine(WidgetLibraryDirectory, fileName)))
                                    outStream.CopyTo(fs);
                            }
                        }
                    }
                }
            }
        }

        public void UpdateWidgets(Guid packageId)
        {
            lock (wgKT)
            {
                // Picks every top-level file whose name starts with the package id in "N" form,
                // which matches the names SaveWidgets writes.
                foreach (string file in Directory.GetFiles(WidgetLibraryDirectory, packageId.ToString("N") + "*", SearchOption.TopDirectoryOnly))
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fs == null)
                            continue;
                        // Removing all dots and splitting on '~' turns "p~s~xml." into {"p", "s",
                        // "xml"}. An extension that contains a dot loses it.
                        string[] IdAndFormatString = fi.Name.Replace(".", "").Split('~');

                        // The package entry is created from the id and format parts, and the
                        // file's bytes are copied into it.
                        using (Stream packageStream = DocPackage.Create(IdAndFormatString))
                            fs.CopyTo(packageStream);
                    }
                }
            }
        }
        #endregion

        public void Dispose()
        {
            lock (wgKT)
            {
                try
                {
                    // The package is closed only when a design document is set and it is not a
                    // WidgetLibrary document. Otherwise the package stays open.
                    if (DocPackage != null
                        && agK7() != null
                        && agK7().DocumentType != Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
                    {
                        DocPackage.Close();
                    }
                }
                catch (Exception)
                {
                }

                // Runs whether or not closing succeeded, since any close error is swallowed above.
                GC.SuppressFinalize(this);
            }
        }
    }
}
