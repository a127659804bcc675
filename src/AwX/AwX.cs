/*
 * Defines small context classes for Lwp that each hold the state one step needs: upload,
 * pre-upload, restore, download, approval or decompression. Their methods run as callbacks over
 * that state. The upload and pre-upload contexts project their tuple lists through delegates that
 * are built on first use from the shared bis instance, cached in its static fields, and then
 * passed to owner methods. The download and restore contexts apply revision records to a store one
 * at a time, and the approval context copies archive entries into three store locations. Also adds
 * an object-to-Version extension and a message type with sorted properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using PreUploadInfo = global::Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo;

namespace AwX
{
    public partial class Lwp
    {
        private sealed partial class bis
        {
            // The one instance whose methods the cached selectors below point at.
            public static readonly bis msd = new bis();

            /// <summary>
            /// Cached selector for UploadAll. It stays null until the first call builds it from
            /// msd.msy, and later calls reuse the same delegate.
            /// </summary>
            public static YgM.igb<(string[] Path, string Url, string Checksum), (string[] Path, string Url, string Checksum)> msl;

            /// <summary>
            /// Cached path selector for RunPreUpload, filled on first use from msd.GetPath.
            /// </summary>
            public static YgM.igb<(string[] Path, PreUploadInfo File), string[]> msn;

            /// <summary>
            /// Cached file selector for RunPreUpload, filled on first use from msd.GetFile.
            /// </summary>
            public static YgM.igb<(string[] Path, PreUploadInfo File), PreUploadInfo> mso;

            internal (string[] Path, string Url, string Checksum) msy((string[] Path, string Url, string Checksum) a)
            {
                // Identity projection: it rebuilds the tuple from the same three fields, so the
                // Path array reference is shared with the input rather than cloned.
                return (a.Path, a.Url, a.Checksum);
            }

            internal string[] GetPath((string[] Path, PreUploadInfo File) x)
            {
                return x.Path;
            }

            internal PreUploadInfo GetFile((string[] Path, PreUploadInfo File) x)
            {
                return x.File;
            }

            internal bool HasMarkerSuffix(string k)
            {
                // Uses the single-string EndsWith overload, which compares by the current culture.
                // A null k throws before any comparison.
                return k.EndsWith(wxDc.FxDB.bJku(202394));
            }

            internal string[] ToPath(string x)
            {
                return Lwp.SplitPath(x);
            }

            internal KeyValuePair<Guid, ExCv> ToResourceEntry(KeyValuePair<Guid, ValueTypes.ValuePair<string, Guid>?> x)
            {
                // A null Value still yields an entry, with wBtk null and rBtP Guid.Empty, so every
                // input key appears in the output.
                var entry = new ExCv();
                entry.wBtk = x.Value?.First;
                entry.rBtP = x.Value?.Second ?? Guid.Empty;
                return new KeyValuePair<Guid, ExCv>(x.Key, entry);
            }

            internal string[] GetItemPath(XVU.lVX item)
            {
                return item.Key.Path;
            }
        }

        private sealed class UploadFilesContext
        {
            public Lwp owner;

            public string tempDir;

            public List<(string[] Path, string Url, string Checksum)> toUpload;

            public GVD.dVe tempStore;

            internal bool UploadAll()
            {
                // The null check and store are unsynchronised. Concurrent first calls may each
                // build a delegate, but all of them target the same method.
                var selector = bis.msl;
                if (selector == null)
                {
                    selector = new YgM.igb<(string[] Path, string Url, string Checksum), (string[] Path, string Url, string Checksum)>(bis.msd.msy);
                    bis.msl = selector;
                }
                var items = Wgh.zgc.ITqD<(string[] Path, string Url, string Checksum)>(
                    Wgh.zgc.Select<(string[] Path, string Url, string Checksum), (string[] Path, string Url, string Checksum)>(toUpload, selector));
                // The projected list goes to msSJ together with this context's temp directory and
                // store.
                return owner.msSJ(tempDir, items, tempStore, true, 1);
            }
        }

        private sealed class PreUploadContext
        {
            public Lwp owner;

            public List<(string[] Path, PreUploadInfo File)> toUpload;

            public string tempDir;

            public GVD.dVe tempStore;

            public bool calledByUserCommit;

            internal Exception RunPreUpload()
            {
                var pathSelector = bis.msn;
                if (pathSelector == null)
                {
                    pathSelector = new YgM.igb<(string[] Path, PreUploadInfo File), string[]>(bis.msd.GetPath);
                    bis.msn = pathSelector;
                }
                // Paths and files come from the same toUpload list in the same order, so index i
                // of paths matches index i of the file list passed below.
                List<string[]> paths = Wgh.zgc.ITqD<string[]>(
                    Wgh.zgc.Select<(string[] Path, PreUploadInfo File), string[]>(toUpload, pathSelector));

                var fileSelector = bis.mso;
                if (fileSelector == null)
                {
                    fileSelector = new YgM.igb<(string[] Path, PreUploadInfo File), PreUploadInfo>(bis.msd.GetFile);
                    bis.mso = fileSelector;
                }
                // Returns the pre-upload outcome as an Exception value instead of throwing, which
                // leaves OnPreUploadCompleted to decide whether to throw it.
                return owner.PreUpload(paths, tempDir, tempStore,
                    Wgh.zgc.ITqD<PreUploadInfo>(Wgh.zgc.Select<(string[] Path, PreUploadInfo File), PreUploadInfo>(toUpload, fileSelector)), true);
            }

            internal void OnPreUploadCompleted(Task<Exception> currentTask)
            {
                currentTask.Dispose();
                if (!calledByUserCommit)
                {
                    // Temp copies are removed only when the run was not started by a user commit.
                    foreach (var item in toUpload)
                    {
                        tempStore.Delete(item.Path, true);
                    }
                }
                // A single file not marked Uploaded evicts every path of this batch from Sessions,
                // not only its own, so the batch stays all-or-nothing in that cache.
                foreach (var item in toUpload)
                {
                    if (!item.File.Uploaded)
                    {
                        foreach (var other in toUpload)
                        {
                            PreUploadInfo removed;
                            Lwp.Sessions.TryRemove(Lwp.JoinPath(other.Path), out removed);
                        }
                        // The throw sits inside the loop, so it fires on the first non-uploaded
                        // file. If the run was not a user commit or no exception was returned, the
                        // loop keeps going and the batch eviction simply repeats for each further
                        // failure.
                        if (currentTask.Result != null && calledByUserCommit)
                        {
                            throw currentTask.Result;
                        }
                    }
                }
            }
        }

        private sealed class RestoreBinariesContext
        {
            public string prefix;

            public Lwp owner;

            public GVD.dVe store;

            public bool connectToRepository;

            internal bool PathStartsWithPrefix(XVU.lVX info)
            {
                // Compares only the first path segment, using string equality, which is ordinal
                // and case-sensitive. Deeper segments are ignored.
                return Wgh.zgc.First<string>(info.Key.Path) == prefix;
            }

            internal cw3.twV RestoreItem(XVU.lVX item)
            {
                return owner.GetNewItem(item.Key.Path, store, connectToRepository);
            }
        }

        private sealed class ManifestRestoreContext
        {
            public KxC2 currentManifest;

            public GVD.dVe store;

            internal void RestoreIfNewer(cxC9 info)
            {
                cxC9 existing = currentManifest.hBwL(info.Path);
                // Restores when the path is missing from the manifest or its revision is strictly
                // lower. With an existing revision of 5, an incoming 6 is restored and an incoming
                // 5 is skipped.
                if (existing == null || existing.Revision < info.Revision)
                {
                    // Passes null for the repository info, unlike
                    // DownloadChangesContext.ApplyChange, which passes its repoInfo.
                    Lwp.EsSC(store, info, null);
                }
            }
        }

        private sealed class DownloadChangesContext
        {
            public Lg5.Ogg reportProgress;

            public GVD.dVe store;

            public jwP.uwl repoInfo;

            public bool updateRepoInfo;

            public Hvl.kvr login;

            public string shortcut;

            internal void ApplyChange(cxC9 info)
            {
                // Progress is reported before and after the change, so each record produces two
                // ticks.
                reportProgress?.Invoke();
                Lwp.EsSC(store, info, repoInfo);
                if (updateRepoInfo)
                {
                    // When repoInfo is null, the visibility update is skipped even if
                    // updateRepoInfo is true.
                    repoInfo?.Lsnp().SetVariableVisibility(info.Path, info.Revision, info.Checksum);
                }
                reportProgress?.Invoke();
            }

            internal void ApplyPackage(KeyValuePair<Guid, List<cxC9>> package)
            {
                reportProgress?.Invoke();
                // The whole package is applied in a single call keyed by its Guid. Per-record
                // visibility is then updated only after that call returns.
                Lwp.HsSb(login, store, shortcut, package.Key, package.Value, repoInfo);
                foreach (cxC9 info in package.Value)
                {
                    if (updateRepoInfo)
                    {
                        repoInfo?.Lsnp().SetVariableVisibility(info.Path, info.Revision, info.Checksum);
                    }
                }
                reportProgress?.Invoke();
            }
        }

        private sealed class ApproveChangesContext
        {
            public List<cxC9> keyinfos;

            public jwP.uwl currentRepoInfo;

            public GVD.dVe store;

            public DateTime writeTime;

            internal void ExtractApproved(Stream stream)
            {
                aVu.hVq archive;
                // The archive is opened once for the whole batch. Each key info then reads its own
                // entry by key, with segments joined by '/'.
                aVu.hVq.prt(stream, out archive, out _);
                foreach (cxC9 info in keyinfos)
                {
                    var firstKey = new VV5.HVg(Lwp.PrefixThirdRoot(info.Path));
                    var secondKey = new VV5.HVg(Lwp.PrefixFirstRoot(info.Path));
                    var thirdKey = new VV5.HVg(Lwp.PrefixSecondRoot(info.Path));
                    // Without a current repository info, nothing is extracted, but the Url is
                    // still cleared below.
                    if (currentRepoInfo != null)
                    {
                        using (AppRuntime.AppHost.Time(wxDc.FxDB.bJku(557992), true, Array.Empty<object>()))
                        using (Stream source = archive.NC5e(VV5.HVg.ETkm(info.Key, '/')))
                        {
                            using (Stream target = store.sC5h(firstKey.Path, writeTime))
                            {
                                source.CopyTo(target);
                            }
                            // Each copy leaves the source at its end, so it is rewound before the
                            // next target. The entry stream therefore has to support seeking.
                            source.Seek(0L, SeekOrigin.Begin);
                            using (Stream target = store.sC5h(secondKey.Path, writeTime))
                            {
                                source.CopyTo(target);
                            }
                            source.Seek(0L, SeekOrigin.Begin);
                            using (Stream target = store.sC5h(thirdKey.Path, writeTime))
                            {
                                source.CopyTo(target);
                            }
                            // The checksum is recorded only after all three copies have completed.
                            currentRepoInfo.Lsnp().SetPathValue((VV5.HVg)info.Path, info.Checksum);
                        }
                    }
                    // Runs for every key info, whether or not it was extracted.
                    info.Url = null;
                }
            }
        }

        private sealed class DecompressionContext
        {
            public MemoryStream destStream;

            internal void ReadDecompressedResponse(HttpWebRequest request)
            {
                using (WebResponse response = request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                {
                    if (responseStream == null)
                    {
                        // A missing response stream leaves destStream null, so callers must check
                        // it before reading.
                        destStream = null;
                        return;
                    }
                    using (var gzip = new GZipStream(responseStream, CompressionMode.Decompress))
                    {
                        destStream = new MemoryStream();
                        gzip.CopyTo(destStream);
                        // Rewinds so the caller reads from the first decompressed byte. The
                        // MemoryStream is not disposed here and passes to whoever reads
                        // destStream.
                        destStream.Position = 0L;
                    }
                }
            }
        }
    }
}
namespace gwg
{
    public static class VersionExtensions
    {
        /// <summary>
        /// Because it extends object, it shows up on every type. A non-string argument throws
        /// InvalidCastException on the cast, and a malformed string fails inside the Version
        /// constructor.
        /// </summary>
        public static Version Version(this object versionString)
        {
            return new Version((string)versionString);
        }
    }
}
namespace Dwr
{
    public class ProviderMessage
    {
        private readonly string text;
        /// <summary>
        /// Keys are kept in order by the default string comparer, so enumerating Properties lists
        /// them sorted.
        /// </summary>
        private readonly SortedDictionary<string, object> properties;
        private readonly Quaratia.Platform.Storage.RevisionTracking.ProviderMessageType type;

        /// <summary>
        /// A message of the given type with no extra properties.
        /// </summary>
        public ProviderMessage(Quaratia.Platform.Storage.RevisionTracking.ProviderMessageType type, string text)
        {
            this.type = type;
            this.text = text;
            this.properties = new SortedDictionary<string, object>();
        }

        public Quaratia.Platform.Storage.RevisionTracking.ProviderMessageType Type
        {
            get { return type; }
        }

        public string Text
        {
            get { return text; }
        }

        public IDictionary<string, object> Properties
        {
            // Hands out the live dictionary, so callers can add or change entries even though the
            // field itself is readonly.
            get { return properties; }
        }
    }
}
