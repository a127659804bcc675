/*
 * Keeps one design document together with the package storage it reads and writes, and announces
 * document changes through weak events. The storage, the document, the temporary package files and
 * the pending-refresh flag are handled under the lock object gyoK. xyml installs a document: when
 * the change is applied it raises a before-change event, swaps the document and raises an
 * after-change event; when a scope from nym7 suppresses it, it swaps the document silently and
 * marks a refresh as owed, which cymk delivers when the scope ends. yymS copies package entries
 * out of storage into a temporary folder, and mymu copies them back by their file names. The
 * static oymm, Xymh and symo work on a path alone and derive a version from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Saving;
using Quaratia.IO;
using Quaratia.Platform;
using B12G;
using bVak;
using BODs;
using cymc;
using cywb;
using dIDy;
using gymg;
using PackageStore.Entries;
using ICSharpCode.SharpZipLib.Zip;
using lIcW;
using lIy9;
using pIyO;
using QOEi;
using Packaging;
using rVaK;
using tV0a;
using uOlo;
using V15o;
using PackageErrors;
using YVS5;
using zVPW;
using static lLQ0.ELQe;

namespace Jymw
{
    public partial class IymE : jODF, IDisposable
    {
        /// <summary>
        /// The shared lambdas of IymE and the delegates cached from them on first use.
        /// </summary>
        private sealed class apb
        {
            /// <summary>
            /// Single instance whose methods are handed out as delegates, as with apb.iyn.iyy in
            /// oymm.
            /// </summary>
            public static readonly apb iyn = new apb();

            public static LVaf.gVah<mOlh, Guid> iyq;

            public static LVaf.gVah<agr<KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3>, bool> iyr;

            public static LVaf.gVah<agr<KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3>, KeyValuePair<yOlc.Dependency, object>> iys;

            /// <summary>A stored version entry is named by its version, the last part of its path.</summary>
            public string iyy(EntryInfo entry)
            {
                return eVaz.mVap.Last<string>((IList<string>)entry.Key.Path);
            }

            public Guid iza(mOlh package)
            {
                return package.PackageId;
            }

            /// <summary>
            /// Returns the reference carried by the pair and drops its second part.
            /// </summary>
            public KeyValuePair<yOlc.Dependency, object> izc(agr<KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3> item)
            {
                return item.reference;
            }
        }

        /// <summary>
        /// Lock taken by Dispose, xyml, cymk, kymt, yymS and mymu.
        /// </summary>
        private readonly object gyoK;
        /// <summary>
        /// Temporary folder path, built once by IyhP and reused after that.
        /// </summary>
        private string syol;
        private string Byoa;
        private readonly PVPe<Guid> Hyok;
        /// <summary>
        /// Package storage, replaced by Hymd and closed by Dispose.
        /// </summary>
        private QOEi.NOEb Kyo7;
        /// <summary>
        /// After-change event, raised through oymQ once a change is applied.
        /// </summary>
        private readonly WeakEvent<N15m<DocumentChangeAction>> UyoD;
        /// <summary>
        /// Before-change event, raised while the old document is still installed.
        /// </summary>
        private readonly WeakEvent<N15m<DocumentChangeAction>> VyoC;
        private readonly SimpleWeakEvent CyoR;
        private readonly WeakEvent<MymN> tyo6;
        private readonly SimpleWeakEvent CyoP;
        private readonly SimpleWeakEvent fyo5;
        private readonly SimpleWeakEvent Oyo4;
        private aywj ayo8;
        private DesignDocument GyoJ;
        /// <summary>
        /// Current change action, set through the scope from VymK and read by jyoc.
        /// </summary>
        private DocumentChangeAction Lyo2;
        /// <summary>
        /// True while a suppression scope from nym7 is open; Gyma then treats any action other than
        /// FileLoad as not altering.
        /// </summary>
        private bool zyop;
        /// <summary>
        /// Set when a change arrived during suppression, so cymk owes a Refresh once the scope
        /// ends.
        /// </summary>
        private bool Oyoz;
        private TV0l EyQx;
        private bool syQr;
        private bool cyQg;
        private readonly n10V iyQN;
        private List<PackageException> uyQc;
        private IEnumerable<Guid> xyQV;
        internal static IymE Ms67;

        public IymE()
        {
            dLvA.DLvO.MTTr();
            this.gyoK = new object();
            this.Byoa = "";

            Hyok = new PVPe<Guid>();

            UyoD = new WeakEvent<N15m<DocumentChangeAction>>();
            VyoC = new WeakEvent<N15m<DocumentChangeAction>>();

            CyoR = new SimpleWeakEvent();
            tyo6 = new WeakEvent<MymN>();

            CyoP = new SimpleWeakEvent();
            fyo5 = new SimpleWeakEvent();
            Oyo4 = new SimpleWeakEvent();

            this.syQr = true;

            // kymt runs before n10V is built, so storage already exists when the n10V receives
            // this instance.
            this.kymt();

            iyQN = new n10V(this);
        }

        public aywj DocumentSettings
        {
            get { return this.ayo8; }
            private set
            {
                this.ayo8 = value;
            }
        }

        public void Dispose()
        {
            // Storage is closed only when both it and the document exist and the document type is
            // not WidgetLibrary; any exception from Close is swallowed, so that step never makes
            // Dispose throw.
            lock (this.gyoK)
            {
                try
                {
                    if (this.GyhJ() != null
                        && this.gyor() != null
                        && this.gyor().IODR() != Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
                    {
                        this.GyhJ().Close();
                    }
                }
                catch (Exception)
                {
                }

                GC.SuppressFinalize(this);
            }
        }

        private Stream XymW()
        {
            return C123.O127().fLpT();
        }

        /// <summary>
        /// Opens a package's data stream, decompressed, or returns null. subPackageId defaults to
        /// Guid.Empty. A stream that is found but shorter than 22 bytes (FymZ) is closed here and
        /// null is returned; otherwise the caller owns the GZip wrapper.
        /// </summary>
        private Stream fymX(Guid packageId, Guid subPackageId = default(Guid))
        {
            Stream stream = PackageUtilities.OpenPackageStream(this.GyhJ(), packageId, subPackageId, ULf1(220468));

            if (stream == null)
            {
                return null;
            }

            if (this.FymZ(stream))
            {
                return StreamExtensions.CreateGZipInput(stream);
            }

            stream.Close();

            return null;
        }

        private bool FymZ(Stream stream)
        {
            return stream.Length >= 22;
        }

        /// <summary>
        /// Writes every stored entry of each given package to the temp folder as one file per
        /// entry, named from package id, sub-package id and file name plus a suffix; mymu reads
        /// them back. An empty collection returns before the lock is taken, and each element must
        /// be an mOlh or the cast throws.
        /// </summary>
        public void yymS(System.Collections.ICollection packages)
        {
            if (packages.Count <= 0)
            {
                return;
            }

            lock (this.gyoK)
            {
                IEnumerator enumerator = packages.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var current = (mOlh)enumerator.Current;
                        // ToList takes the full entry list before any entry stream is opened.
                        foreach (var packageID in this.GyhJ()
                            .tOEm(current.PackageId, default(Guid), null)
                            .ToList())
                        {
                            using (Stream outputStream = this.GyhJ()
                                .FOEE(packageID))
                            {
                                // An entry whose stream is null is skipped and produces no file.
                                if (outputStream != null)
                                {
                                    // mymu's search pattern uses the same Guid format string, so a
                                    // package's files are found by their id prefix.
                                    var str = packageID.PackageId.ToString(ULf1(48948))
                                        + ULf1(291128)
                                        + packageID.SubPackageId.ToString(ULf1(48948))
                                        + ULf1(291128)
                                        + packageID.FileName
                                        + ULf1(321362);

                                    // File.Create overwrites an existing file of the same name, so
                                    // exporting a package again replaces its earlier copy.
                                    using (var fs = File.Create(Path.Combine(this.IyhP(), str)))
                                    {
                                        outputStream.CopyTo(fs);
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    (enumerator as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads each temp-folder file that matches the package id prefix, strips the suffix yymS
        /// appended, splits the name on '~' and passes the parts to storage Create, then copies the
        /// file into the stream it returns. The files stay in the folder afterwards.
        /// </summary>
        public void mymu(Guid packageId)
        {
            lock (this.gyoK)
            {
                foreach (var i in Directory.GetFiles(this.IyhP(), packageId.ToString(ULf1(48948)) + ULf1(321378), SearchOption.TopDirectoryOnly))
                {
                    using (var fileStream = File.OpenRead(i))
                    {
                        var fileInfo = new FileInfo(i);
                        using (var outputStream = this.GyhJ()
                            .Create(fileInfo.Name.Replace(ULf1(321362), "")
                                .Split(new[] { '~' }, StringSplitOptions.None)))
                        {
                            fileStream.CopyTo(outputStream);
                        }
                    }
                }
            }
        }

        [SpecialName]
        public DesignDocument gyor()
        {
            return this.GyoJ;
        }

        [SpecialName]
        private void fyog(DesignDocument page)
        {
            this.GyoJ = page;
        }

        /// <summary>
        /// Hands dVSP.lVSp the setter, the current action and the new one; xyml and cymk dispose
        /// the result once the change is finished.
        /// </summary>
        private IDisposable VymK(DocumentChangeAction changeAction)
        {
            return dVSP.lVSp<DocumentChangeAction>(
                new tVal<DocumentChangeAction>(this.SetDocumentChangeAction),
                this.Lyo2,
                changeAction);
        }

        [SpecialName]
        public bool jyoc()
        {
            return this.Lyo2 == DocumentChangeAction.Refresh;
        }

        /// <summary>
        /// Example: a Refresh while a nym7 scope is open makes Gyma return false, so no events are
        /// raised, the page is still swapped and Oyoz is set; closing the scope later raises both
        /// events with Refresh. A FileLoad is always applied and clears Oyoz.
        /// </summary>
        public void xyml(DesignDocument page, DocumentChangeAction changeAction, bool isFirstPageLoad, bool fromExternalFile = false)
        {
            lock (this.gyoK)
            {
                var alteringDocument = this.Gyma(changeAction);

                this.Oyoz = !alteringDocument;

                var documentChangeLocker = alteringDocument ? this.VymK(changeAction) : null;
                try
                {
                    if (alteringDocument)
                    {
                        this.VyoC.Raise(this, new N15m<DocumentChangeAction>(changeAction));
                    }

                    this.fyog(page);

                    if (fromExternalFile)
                    {
                        this.jyhO(isFirstPageLoad);
                    }

                    // A null page skips the package check; RefreshPackage is the callback handed
                    // to EnsureRequiredPackages.
                    page?.EnsureRequiredPackages(this.RefreshPackage);

                    if (alteringDocument)
                    {
                        this.oymQ(changeAction);
                    }
                }
                finally
                {
                    documentChangeLocker?.Dispose();
                }
            }
        }

        /// <summary>
        /// FileLoad is applied even inside a suppression scope; any other action is applied only
        /// when no scope is open.
        /// </summary>
        private bool Gyma(DocumentChangeAction changeAction)
        {
            if (changeAction == DocumentChangeAction.FileLoad)
            {
                return true;
            }

            return !this.zyop;
        }

        /// <summary>
        /// Delivers the owed Refresh after suppression ends and clears the flag; it does nothing
        /// when no change was deferred.
        /// </summary>
        private void cymk()
        {
            lock (this.gyoK)
            {
                if (this.Oyoz)
                {
                    using (this.VymK(DocumentChangeAction.Refresh))
                    {
                        this.VyoC.Raise(this, new N15m<DocumentChangeAction>(DocumentChangeAction.Refresh));
                        this.oymQ(DocumentChangeAction.Refresh);
                        this.Oyoz = false;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a suppression scope. Nested calls made while zyop is set get null, so only
        /// disposing the outermost scope ends suppression. zyop is read and set here without taking
        /// gyoK.
        /// </summary>
        public dVSP nym7(bool suppressInvoke = false)
        {
            if (this.zyop)
            {
                return null;
            }

            this.zyop = true;

            var i0 = this;

            return new dVSP(
                new dVau(
                    delegate
                    {
                        // This guard turns a second run of the callback into a no-op.
                        if (!i0.zyop)
                        {
                            return;
                        }

                        i0.zyop = false;
                        i0.cymk();
                    }
                ),
                null
            );
        }

        /// <summary>
        /// Passes the id of every package in the current document to bymC.
        /// </summary>
        public void gymD()
        {
            this.bymC(
                this.gyor()
                    .GetPackageInfos().Select((mOlh package) => package.PackageId));
        }

        /// <summary>
        /// The add and remove pairs below all register handlers with their own weak event in this
        /// same way.
        /// </summary>
        [SpecialName]
        public void EyoY(EventHandler<N15m<DocumentChangeAction>> handler)
        {
            this.UyoD.Add(handler, true);
        }

        [SpecialName]
        public void Eyo3(EventHandler<N15m<DocumentChangeAction>> handler)
        {
            this.UyoD.Remove(handler);
        }

        /// <summary>
        /// Raises the after-change event; xyml and cymk call it once the document is in place.
        /// </summary>
        public void oymQ(DocumentChangeAction changeAction)
        {
            this.UyoD.Raise(this, new N15m<DocumentChangeAction>(changeAction));
        }

        [SpecialName]
        public void QyoE(EventHandler<N15m<DocumentChangeAction>> handler)
        {
            this.VyoC.Add(handler, true);
        }

        [SpecialName]
        public void lyow(EventHandler<N15m<DocumentChangeAction>> handler)
        {
            this.VyoC.Remove(handler);
        }

        [SpecialName]
        public void Byod(EventHandler handler)
        {
            this.CyoR.Add(handler, true);
        }

        [SpecialName]
        public void fyom(EventHandler handler)
        {
            this.CyoR.Remove(handler);
        }

        private void rymf(EventArgs e)
        {
            this.CyoR.Raise(this, e);
        }

        [SpecialName]
        public void Cyoo(gymr handler)
        {
            this.tyo6.Add(handler, true);
        }

        [SpecialName]
        public void WyoQ(gymr handler)
        {
            this.tyo6.Remove(handler);
        }

        public void Gymv(MymN myn)
        {
            this.tyo6.Raise(this, myn);
        }

        [SpecialName]
        public void gyov(EventHandler handler)
        {
            this.CyoP.Add(handler, true);
        }

        [SpecialName]
        public void Syon(EventHandler handler)
        {
            this.CyoP.Remove(handler);
        }

        public void Lymn()
        {
            this.CyoP.Raise(this, EventArgs.Empty);
        }

        [SpecialName]
        public void Gyo0(EventHandler handler)
        {
            this.fyo5.Add(handler, true);
        }

        [SpecialName]
        public void DyoW(EventHandler handler)
        {
            this.fyo5.Remove(handler);
        }

        private void Byme(EventArgs e)
        {
            this.fyo5.Raise(this, e);
        }

        [SpecialName]
        public void XyoZ(EventHandler handler)
        {
            this.Oyo4.Add(handler, true);
        }

        [SpecialName]
        public void tyoS(EventHandler handler)
        {
            this.Oyo4.Remove(handler);
        }

        private void tym0(EventArgs e)
        {
            this.Oyo4.Raise(this, e);
        }

        /// <summary>
        /// Creates the temp folder under the app temporary path on the first call; later calls
        /// return the cached path without checking that the folder still exists.
        /// </summary>
        [SpecialName]
        private string IyhP()
        {
            if (syol == null)
            {
                this.syol = Path.Combine(C123.n12P().AppTemporaryPath, ULf1(321272));
                if (!Directory.Exists(this.syol))
                {
                    Directory.CreateDirectory(this.syol);
                }
            }

            string result = this.syol;

            return result;
        }

        [SpecialName]
        public QOEi.NOEb GyhJ()
        {
            return this.Kyo7;
        }

        [SpecialName]
        public void Jyh2(QOEi.NOEb value)
        {
            this.Kyo7 = value;
        }

        [SpecialName]
        private string jyh4()
        {
            return this.GyhJ()
                .BOwt();
        }

        public void kymt()
        {
            lock (gyoK)
            {
                Hymd();
            }
        }

        /// <summary>
        /// Closes the old storage and ignores its errors, then sets up a new read-write NOEb with
        /// YyoA() and installs it. It takes no lock itself; kymt wraps it in gyoK.
        /// </summary>
        private void Hymd()
        {
            try
            {
                QOEi.NOEb nOEb = this.GyhJ();
                if (nOEb != null)
                {
                    nOEb.Close();
                }
            }
            catch (Exception)
            {
            }

            QOEi.NOEb storage = new QOEi.NOEb(AccessMode.ReadWrite);
            storage.sOwI(this.YyoA());
            this.Jyh2(storage);
        }

        /// <summary>
        /// Reads a version from a path passed as object and cast to string. The checks run in
        /// order, so a path that matches both regex tests takes the first branch, where the highest
        /// version named by the package entries wins. If XVJk yields a size, its width and height
        /// become the first two version parts; other paths go to symo.
        /// </summary>
        public static TV0l oymm(object source)
        {
            if (FileHelpers.FileUtils.MatchesRegex5Or7(source))
            {
                using (WIxj.HIxT hIxT = new WIxj.HIxT(File.OpenRead((string)source), AccessMode.Read, true))
                {
                    IEnumerable<EntryInfo> entries = n10V.Q1Wd(hIxT);
                    return Xymh(entries.Select(apb.iyn.iyy).ToList());
                }
            }

            if (FileHelpers.FileUtils.MatchesRegex6Or7(source))
            {
                return symo(source);
            }

            int width;
            int height;
            if (NVJl.EVJK.XVJk(source, out width, out height))
            {
                return new TV0l(width, height, 0, 0);
            }

            return symo(source);
        }

        private static TV0l Xymh(List<string> versions)
        {
            if (eVaz.mVap.owv(versions))
            {
                return new TV0l(1, 0, 0, 0);
            }

            TV0l item = TV0l.AV0J();
            foreach (string version in versions)
            {
                TV0l trH = TV0l.NV0k(version);
                if (trH > item)
                {
                    item = trH;
                }
            }

            return item;
        }

        /// <summary>
        /// For folder-style paths, the version is the file name, without extension, of the last
        /// entry found in a fixed sibling folder. Any other path is read as a zip archive.
        /// </summary>
        public static TV0l symo(object source)
        {
            string text = "";

            if (FileHelpers.FileUtils.MatchesRegex6Or7(source))
            {
                string[] entries = Directory.GetFileSystemEntries(Path.Combine(Path.GetDirectoryName((string)source), ULf1(321306)), ULf1(321340));
                text = Path.GetFileNameWithoutExtension(entries[entries.Length - 1]);
                return new TV0l(text);
            }

            ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead((string)source));

            // Every entry ending with the suffix gives a candidate, so the last such entry wins;
            // with no match, text keeps its initial value.
            for (ZipEntry nextEntry = zipInputStream.GetNextEntry(); nextEntry != null; nextEntry = zipInputStream.GetNextEntry())
            {
                if (nextEntry.Name.EndsWith(ULf1(207240)))
                {
                    text = nextEntry.Name.Replace(ULf1(207240), "");
                }
            }

            zipInputStream.Close();
            return new TV0l(text);
        }
    }
}
