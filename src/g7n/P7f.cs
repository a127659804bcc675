/*
 * Maintains an on-disk cache of custom libraries and loads them into memory. A local file, a
 * folder or a remote shortcut URL each gets a cache entry in btmT: a GUID-named copy of the
 * library plus a tab-separated info file written by WriteCacheInfo and read back by ytsu. Folders
 * get only the info file. The libraries map, keyed by cache-file path or folder path, pairs that
 * info with the loaded library, and pendingLibraries holds the names of imports still in progress.
 * Ptvz runs a LibraryLoader on the thread pool that reconciles the cache through Btvj, loads each
 * entry through LoadCachedLibrary, starts the cache watcher and then calls OnLoadFinished. Later
 * imports go through NtsR, and per-library file watchers plus the cache watcher keep entries
 * current.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Quaratia.Platform;
using System.Diagnostics;
using Ewx;
using Quaratia.IO;
using ets;
using UVR;
using Quaratia.Platform.Configuration;
using S2p;
using System.Globalization;
using Quaratia;
using Quaratia.International;

namespace g7n
{
    public class P7f : IDisposable
    {
        #region Object Model

        /// <summary>
        /// Raised by LoadCachedLibrary and OnCacheFileChanged with the loaded library wrapped in
        /// W7O.Q70, marshalled through AppRuntime.AppHost.Services.AClZ; ztsS and Vtsn add and
        /// remove handlers.
        /// </summary>
        private readonly global::Events.WeakEvent<W7O.Q70> libraryLoaded;
        private readonly global::Events.WeakEvent<EventArgs> loadFinished;
        /// <summary>
        /// Keyed by the watched path: the At6m path for folder libraries, otherwise the source path
        /// (xy8v) of the cache entry. Entries are created in StartFileWatchers and dropped in
        /// OnLibraryFileChanged, OnCacheFileDeleted and Mtv5.
        /// </summary>
        private readonly Dictionary<string, CGx.YGs> fileWatchers;
        private readonly global::Events.WeakEvent<EventArgs> librariesChanged;

        public void ztsS(Hg3.agl<object, W7O.Q70> value)
        {
            libraryLoaded.Add(value, true);
        }
        public void Vtsn(Hg3.agl<object, W7O.Q70> value)
        {
            libraryLoaded.Remove(value);
        }

        #endregion

        #region Fields and Properties
        /// <summary>
        /// Every cache directory below is a subdirectory of the application's temporary storage
        /// path.
        /// </summary>
        public static readonly string ctmv = AppRuntime.AppHost.Storage.AppTemporaryPath;
        /// <summary>
        /// Holds the GUID-named cache copies and their info files; htv6 scans it for "*.json" and
        /// StartCacheWatcher watches it.
        /// </summary>
        public static readonly string btmT = Path.Combine(ctmv, "library_cache");
        public static readonly string Dtms = Path.Combine(ctmv, "custom_librares");
        public static readonly string qtmm = Path.Combine(ctmv, "download_cache");
        /// <summary>
        /// Staging area for files that still need conversion, namely downloads from dtsg and copies
        /// made by NtsR, each next to its own info file; Btvj moves them into the cache.
        /// </summary>
        public static readonly string gtm0 = Path.Combine(ctmv, "temp_cache");
        public static readonly string jtmW;
        public static readonly string JtmB;
        public static readonly List<string> xtmJ = new List<string>() {
            Path.Combine(AppRuntime.AppHost.Storage.bCY4(), "Resources", "Libraries"),
            DvI.Yv1.DefaultLibraryPath,
            Path.Combine(AppRuntime.AppHost.Storage.bCY4(), "Resources", "Libraries", "Default.rplib"),
        };
        /// <summary>
        /// Matches any single character from the bracketed set (space, slash, backslash, colon,
        /// percent and others) or a run of two or more dots. For example "My Lib" matches because
        /// of the space, while "MyLib" does not.
        /// </summary>
        private static readonly string InvalidPathPattern = @"([&/+,:;=?@<>[\]{}|\\^~%# ])|[.]{2,}";

        public RuB.yuo Ltso()
        {
            return repository;
        }
        private readonly RuB.yuo repository;
        public static bool ttsd()
        {
            return enabled;
        }

        private static void SetEnabled(bool a)
        {
            enabled = a;
        }

        /// <summary>
        /// Entries whose library slot is still null are skipped, so cached or built-in files that
        /// are not yet loaded do not appear.
        /// </summary>
        public IEnumerable<FGa.TGu> PtsF()
        {
            return libraries.Values.Select(value => value.Item2).Where(value => value != null);
        }
        static bool enabled;
        private P7f.LibraryLoader loader;
        private bool isConverting;
        private static readonly object syncRoot = new();
        private FileSystemWatcher cacheWatcher;
        /// <summary>
        /// Each value is (cache info, loaded library). Either part may be null: built-ins start as
        /// (null, null) and newly cached files as (info, null) until LoadCachedLibrary fills the
        /// library.
        /// </summary>
        private ConcurrentDictionary<string, (EeV, FGa.TGu)> libraries;
        /// <summary>
        /// Keyed by library display name; the object value is only a placeholder. NtsR adds names,
        /// and LoadCachedLibrary, OnLibraryFileChanged and a failed download in NtsR remove them.
        /// </summary>
        private ConcurrentDictionary<string, object> pendingLibraries;

        /// <summary>
        /// Loading counts as finished only when no loader is running, no import is pending and no
        /// conversion task is outstanding.
        /// </summary>
        public bool pts5()
        {
            if (loader == null && pendingLibraries.Count == 0 && !isConverting)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Throws while pts5 is false. Otherwise returns the libraries for which St6Q is true,
        /// sorted by name, followed by the rest, also sorted by name.
        /// </summary>
        public IEnumerable<FGa.TGu> Ttsc()
        {
            lock (this)
            {
                if (!pts5())
                {
                    throw new Exception("Libraries are not loaded");
                }

                var allLibs = PtsF().ToList();
                var result = allLibs.Where(value => value.St6Q()).OrderBy(value => value.Name).ToList();

                result.AddRange(allLibs.Where(value => !value.St6Q()).OrderBy(value => value.Name));
                return result;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the library cache folder and the default library folder up front, so later scans
        /// and copies can assume they exist.
        /// </summary>
        public P7f()
        {
            repository = new RuB.yuo();
            libraries = new();
            pendingLibraries = new();
            libraryLoaded = new();
            loadFinished = new();
            fileWatchers = new();
            librariesChanged = new();

            if (!Directory.Exists(btmT))
            {
                Directory.CreateDirectory(btmT);
            }

            if (!Directory.Exists(DvI.Yv1.DefaultLibraryPath))
            {
                Directory.CreateDirectory(DvI.Yv1.DefaultLibraryPath);
            }
        }

        public void Dispose()
        {
            // Cancels a running loader, if any, before Mtv5 clears the maps it writes into.
            loader?.Cancel();
            Mtv5();
        }

        /// <summary>
        /// Tears down the cache watcher and every per-library watcher, then empties both maps.
        /// Loaded library objects are only dropped from the map here, not disposed.
        /// </summary>
        public void Mtv5()
        {
            StopCacheWatcher();
            foreach (var value in fileWatchers.Values)
            {
                value.Dispose();
            }
            fileWatchers.Clear();
            pendingLibraries.Clear();
            libraries.Clear();
        }

        /// <summary>
        /// Pairs each file the loader still has queued with its display name; it is empty once
        /// OnLoadFinished has cleared the loader.
        /// </summary>
        IEnumerable<(string, string)> LoadingEntries
        {
            get
            {
                if (loader == null)
                {
                    return Array.Empty<(string, string)>();
                }

                var files = new List<(string, string)>();
                foreach (var file in loader.RemainingFiles)
                {
                    var info = BtvU(file);
                    // BtvU never returns null, so the name is normally the file name with the
                    // library extension removed, e.g. "C:\libs\Pumps" plus the extension gives
                    // "Pumps"; for an empty path dy8m is null and the raw file name is used.
                    var dirName = info?.dy8m ?? Path.GetFileName(info?.xy8v ?? file).Replace(Quaratia.Define.CustomLibExtensionName, "");
                    files.Add((file, dirName));
                }

                return files;
            }
        }

        /// <summary>
        /// Loaded libraries come with their path and name; pending imports have no library yet, so
        /// their path slot is null.
        /// </summary>
        public IEnumerable<(string path, string name)> etve()
        {
            var currentLibs = PtsF()
                .Select(r => (r.wt6v(), r.Dt6R()));

            var oldLibs = pendingLibraries.Keys.Select(value => ((string)null, value));
            return currentLibs.Concat(oldLibs).ToList();
        }

        /// <summary>
        /// Looks the library up by display name; fileExists reports whether the loader still has a
        /// queued file with that name, even when nothing is loaded yet.
        /// </summary>
        public FGa.TGu Ntvc(string name, out bool fileExists)
        {
            fileExists = LoadingEntries.Any(v => v.Item2 == name);
            return PtsF().FirstOrDefault(library => library.Dt6R() == name);
        }

        /// <summary>
        /// Matches on the source path stored in the cache info, not on the map key. With no match
        /// the result is the default tuple (null, null).
        /// </summary>
        public (EeV cache, FGa.TGu custLib) KtvN(string path, out bool fileExists)
        {
            fileExists = LoadingEntries.Any(v => v.Item1 == path);
            return libraries.Values.FirstOrDefault(value => value.Item1?.xy8v == path);
        }

        public FGa.TGu PtvS(string path, out bool fileExists)
        {
            fileExists = LoadingEntries.Any(v => v.Item1 == path);
            return PtsF().FirstOrDefault(library => library.wt6v().Equals(path));
        }

        /// <summary>
        /// Uses the indexer, so an unknown path throws KeyNotFoundException instead of returning
        /// null.
        /// </summary>
        public EeV utvn(string filePath)
        {
            return libraries[filePath].Item1;
        }

        /// <summary>
        /// Builds an info object without touching the disk, because FileInfo does not require the
        /// file to exist. The name strips every occurrence of the library extension, not only a
        /// trailing one.
        /// </summary>
        public EeV BtvU(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return new EeV();
            }

            var fileInfo = new FileInfo(filePath);
            return new EeV()
            {
                xy8v = filePath,
                dy8m = fileInfo.Name.Replace(Quaratia.Define.CustomLibExtensionName, "")
            };
        }

        /// <summary>
        /// Decides whether a cache entry is stale. Shared entries (Ry8M) are never stale, folder
        /// entries are stale when the folder is gone, and file entries are stale when their source
        /// file at xy8v no longer exists.
        /// </summary>
        public static bool btvY(object info)
        {
            if (((EeV)info).Ry8M())
            {
                return false;
            }

            if (((EeV)info).uy8s)
            {
                return !Directory.Exists(((EeV)info).xy8v);
            }

            return !File.Exists(((EeV)info).xy8v);
        }

        /// <summary>
        /// Reads every info file in the cache folder and returns (map key, info) for the valid
        /// ones. When removeInvalidLib is true it also deletes stale entries and duplicates from
        /// disk.
        /// </summary>
        public static IEnumerable<(string path, EeV info)> htv6(bool removeInvalidLib = true)
        {
            var tempInfos = new List<(string, EeV)>();
            var cachedLibs = Directory.GetFiles(btmT, "*.json");
            foreach (var libInfo in cachedLibs)
            {
                try
                {
                    var info = ytsu(libInfo);
                    if (!btvY(info))
                    {
                        // Folder entries are keyed by their folder path; file entries by the cache
                        // copy, which is the info path with the info extension removed.
                        var filePath = info.uy8s ? info.xy8v : libInfo.Replace(Define.strFPCachedFileInfoExt, string.Empty);
                        tempInfos.Add((filePath, info));
                    }
                    else if (removeInvalidLib)
                    {
                        // Delete failures are ignored; the stale entry is left out of the result
                        // either way.
                        try
                        {
                            File.Delete(libInfo.Replace(Define.strFPCachedFileInfoExt, string.Empty));
                            File.Delete(libInfo);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                catch (Exception ex)
                {
                    // An info file that cannot be read or parsed is logged and skipped, but it is
                    // not deleted.
                    LogException(ex);
                }
            }

            if (removeInvalidLib)
            {
                RemoveDuplicatedCache(tempInfos);
            }

            return tempInfos;
        }

        /// <summary>
        /// Groups non-shared entries by source path and shared entries by shortcut id. In every
        /// group with more than one member, the first is kept and the others are deleted from disk
        /// and from val.
        /// </summary>
        private static void RemoveDuplicatedCache(List<(string filePath, EeV info)> val)
        {
            var candDelCaches = val.Where(info => !info.info.Ry8M())
                                   .GroupBy(info => info.info.xy8v)
                                   .Where(group => group.Key != null && group.Count() > 1)
                                   .Select(group => group.AsEnumerable())
                                   .ToList();

            candDelCaches.AddRange(val.Where(info => info.info.Ry8M())
                                      .GroupBy(info => info.info.ry8B)
                                      .Where(group => group.Key != null && group.Count() > 1)
                                      .Select(group => group.AsEnumerable())
                                      .ToList());

            // firstFound only marks that one member has been seen. With three entries for the same
            // source, the first survives and the other two are removed.
            candDelCaches.ForEach(groupedCaches =>
            {
                string firstFound = null;
                foreach (var file in groupedCaches)
                {
                    if (firstFound != null)
                    {
                        try
                        {
                            File.Delete(file.filePath);
                            File.Delete(file.filePath + Define.strFPCachedFileInfoExt);
                        }
                        catch (Exception)
                        {

                        }
                        val.Remove(file);
                    }

                    firstFound = file.filePath;
                }
            });
        }

        /// <summary>
        /// Takes a file downloaded by dtsg and either caches it at once or stages it for
        /// conversion, reusing the cache slot of any entry with the same shortcut id.
        /// </summary>
        private void RegisterDownload(string downloadedFile, string name, Guid userId, string shortcutId, Guid prototypeId, ShortcutFileType projectType, string url)
        {
            var existing = libraries.Select(value => (value.Key, value.Value.Item1)).ToList()
                .FirstOrDefault(value => value.Item2?.ry8B == shortcutId);

            // With no matching entry, existing is the default tuple, so btvX generates a new
            // GUID-named cache file. The callback stamps the download's metadata onto the info
            // before it is written.
            btvX(downloadedFile, false, existing.Key, existing.Item2, out bool needsConversion, (path, cache) =>
            {
                cache.xy8v = url;
                cache.ry8B = shortcutId;
                cache.Ky8J = prototypeId;
                cache.Ry8u = userId;
                cache.dy8m = name;
                cache.Ny8W = projectType;
                // The library slot is left null; the cache watcher or the next load fills it.
                libraries.AddOrUpdate(path, (cache, null), (key, value) => (cache, null));
            });

            // When no conversion is needed, btvX has already dealt with the download, so the
            // downloaded file itself can go.
            if (!needsConversion)
            {
                File.Delete(downloadedFile);
                return;
            }

            // Conversion case: the download stays in the staging folder with an info file next to
            // it, which Btvj later picks up through newFile plus the info extension.
            var info = BtvU("");
            info.xy8v = url;
            info.ry8B = shortcutId;
            info.Ky8J = prototypeId;
            info.Ry8u = userId;
            info.dy8m = name;
            info.Ny8W = projectType;
            var infoFile = Path.Combine(gtm0, Path.GetFileName(downloadedFile) + Define.strFPCachedFileInfoExt);
            WriteCacheInfo(info, infoFile);
            // isConverting keeps pts5 false until the conversion task started through the main
            // window completes.
            isConverting = true;
            TdI.AppEngine.MainWindow.TCvs(Runtime.sl_SourceSafe.x4f).ContinueWith(_ => isConverting = false);
        }

        /// <summary>
        /// Brings one source file into the cache and returns (cache file, info), or (null, null)
        /// when no cache copy exists. needsConversion is set when the source could not be copied as
        /// it is.
        /// </summary>
        public static (string, EeV) btvX(object sourceFile, bool convert, object cachedFile, object cachedInfo, out bool needsConversion, Action<string, EeV> onCached = null)
        {
            needsConversion = false;
            // Reuses the given cache path or makes a new GUID-named file in the cache folder.
            var cacheFile = (string)(cachedFile ?? Path.Combine(btmT, Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340)) + Define.CustomLibExtensionName));
            var infoFile = cacheFile + Define.strFPCachedFileInfoExt;
            var lastCachedTime = DateTime.MinValue;
            if (cachedInfo != null)
            {
                // For an existing entry, freshness is measured by the info file's last write time;
                // a new entry starts at DateTime.MinValue, so its source always counts as newer.
                lastCachedTime = File.GetLastWriteTimeUtc(infoFile);
            }

            // Example: if the source was saved after the info file was last written, the entry is
            // refreshed; if it is older, the cached copy and the passed-in info are returned
            // unchanged.
            if (File.GetLastWriteTimeUtc((string)sourceFile) > lastCachedTime)
            {
                var updated = false;
                // When aVu.hVq.eTRp accepts the source, it is copied over the cache file and any
                // info file sitting beside the source is removed.
                if (aVu.hVq.eTRp(sourceFile, out _, out _))
                {
                    File.Copy((string)sourceFile, cacheFile, true);
                    var staleInfoFile = (string)sourceFile + Define.strFPCachedFileInfoExt;
                    try
                    {
                        if (File.Exists(staleInfoFile))
                        {
                            File.Delete(staleInfoFile);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }
                    updated = true;
                }
                else if (convert)
                {
                    updated = true;
                    ConvertLibrary(sourceFile, cacheFile);
                    // needsConversion is also set after converting here; Btvj only raises its own
                    // flag when convert is false.
                    needsConversion = true;
                }
                else
                {
                    needsConversion = true;
                }

                if (updated)
                {
                    // The fresh info holds only the source path. The callback runs before the
                    // write, so any fields it sets are saved to disk.
                    cachedInfo = new EeV()
                    {
                        xy8v = (string)sourceFile
                    };
                    onCached?.Invoke(cacheFile, (EeV)cachedInfo);
                    WriteCacheInfo(cachedInfo, infoFile);
                }
            }

            // A source that was not accepted and not converted on its first visit leaves no cache
            // file, so (null, null) comes back.
            if (!File.Exists(cacheFile))
            {
                return (null, null);
            }
            return (cacheFile, (EeV)cachedInfo);
        }

        /// <summary>
        /// Registers a folder library by info file only. An unknown folder gets a new GUID-named
        /// info file and a (info, null) map entry; a known one is rewritten only when rewrite is
        /// true.
        /// </summary>
        private void RegisterFolder(string dir, List<(string, EeV)> existingInfos, bool rewrite)
        {
            // A match needs a non-null source equal to dir, so info is null only when nothing
            // matched. The tuple is then default, infoFile is null, and a new file name is
            // generated.
            var (infoFile, info) = existingInfos.FirstOrDefault(value => value.Item2?.xy8v == dir);
            if (info == null)
            {
                var folderInfo = BtvU(dir);
                var id = Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340));
                var targetInfoFile = infoFile ?? Path.Combine(btmT, id + Define.strFPCachedFileInfoExt);
                var folderName = new DirectoryInfo(dir).Name;
                folderInfo.uy8s = true;
                folderInfo.dy8m = folderName;
                libraries.AddOrUpdate(dir, (folderInfo, null), (key, value) => (folderInfo, null));
                WriteCacheInfo(folderInfo, targetInfoFile);
                return;
            }

            // Rewrites the existing info to the path recorded in yy84, refreshing its write time.
            if (rewrite)
            {
                WriteCacheInfo(info, info.yy84);
            }
        }

        /// <summary>
        /// Reconciles the cache at startup and returns (map key, info) pairs. It covers valid
        /// cached entries, library files in the default folder and staged files in the temp folder,
        /// and sets needsConversion when any of them still needs converting and convert is false.
        /// </summary>
        public static List<(string, EeV)> Btvj(bool convert, out bool needsConversion)
        {
            var cachedInfos = htv6(true).ToList();
            var result = new Dictionary<string, EeV>();
            foreach (var (path, info) in cachedInfos)
            {
                result[path] = info;
            }

            needsConversion = false;
            var files = new List<string>();
            try
            {
                files = Directory.Exists(DvI.Yv1.DefaultLibraryPath)
                    ? IVT.HVG.pTx6(DvI.Yv1.DefaultLibraryPath, Define.CustomLibExtensionName, false).ToList()
                    : new List<string>();
            }
            catch (UnauthorizedAccessException ex)
            {
                // A folder that cannot be read is logged and the scan continues with an empty file
                // list.
                UVR.EV6.RTi4(ex);
            }

            foreach (var libraryFile in files)
            {
                try
                {
                    var existing = cachedInfos.FirstOrDefault(value => value.Item2?.xy8v == libraryFile);
                    // A folder entry is kept as it is under its folder path; every other file goes
                    // through btvX so that newer sources refresh their cache copy.
                    if (existing.Item2 != null && existing.Item2.uy8s)
                    {
                        result[existing.Item2.xy8v] = existing.Item2;
                    }
                    else
                    {
                        var (cacheFile, cacheInfo) = btvX(libraryFile, convert, existing.Item1, existing.Item2, out bool needs);
                        if (cacheFile != null)
                        {
                            result[cacheFile] = cacheInfo;
                        }
                        if (needs && !convert)
                        {
                            needsConversion = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    UVR.EV6.RTi4(ex);
                }
            }

            if (Directory.Exists(gtm0))
            {
                // Staged files come from RegisterDownload and NtsR; each should have an info file
                // named after it.
                foreach (var newFile in IVT.HVG.pTx6(gtm0, Define.CustomLibExtensionName, false).ToList())
                {
                    var infoFile = newFile + Define.strFPCachedFileInfoExt;
                    // A staged file without its info file cannot be attributed to a source, so it
                    // is deleted.
                    if (!File.Exists(infoFile))
                    {
                        try
                        {
                            File.Delete(newFile);
                            continue;
                        }
                        catch (Exception ex)
                        {
                            WriteLog(Errors.ExceptionExtensions.ToDetailedString(ex));
                            continue;
                        }
                    }

                    var newInfo = ytsu(infoFile);
                    var existing = cachedInfos.FirstOrDefault(value => value.Item2?.xy8v == newInfo.xy8v);
                    // The callback copies the staged metadata (source, shortcut, prototype, user,
                    // name, type) into the new cache info, so it survives the move.
                    var (cacheFile, cacheInfo) = btvX(newFile, convert, existing.Item1, existing.Item2, out bool needs, (cachedPath, cache) =>
                    {
                        cache.xy8v = newInfo.xy8v;
                        cache.ry8B = newInfo.ry8B;
                        cache.Ky8J = newInfo.Ky8J;
                        cache.Ry8u = newInfo.Ry8u;
                        cache.dy8m = newInfo.dy8m;
                        cache.Ny8W = newInfo.Ny8W;
                    });
                    if (cacheFile != null)
                    {
                        result[cacheFile] = cacheInfo;
                        try
                        {
                            // Staging files are removed only once a cache copy exists; otherwise
                            // they stay for a later pass.
                            File.Delete(newFile);
                            File.Delete(infoFile);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(Errors.ExceptionExtensions.ToDetailedString(ex));
                        }
                    }
                    if (needs && !convert)
                    {
                        needsConversion = true;
                    }
                }
            }

            return result.Select(value => (value.Key, value.Value)).ToList();
        }

        /// <summary>
        /// Loads the library read-write, names it after the source file without its extension and
        /// saves it to the target. If the load fails, nothing is written.
        /// </summary>
        static void ConvertLibrary(object fileToReload, object targetFile)
        {
            var customLibrary = new qoX.Dop();
            customLibrary.v09l(false);
            if (!customLibrary.Load((string)fileToReload, out string _, true, AccessMode.ReadWrite))
            {
                return;
            }
            customLibrary.Q09P().Name = Path.GetFileName(((string)fileToReload).Replace(Quaratia.Define.CustomLibExtensionName, ""));

            customLibrary.SaveAs((string)targetFile, out string _);
        }

        /// <summary>
        /// Seeds the map with built-in library files as (null, null), so LoadLibrary later treats
        /// them as built-ins, then runs a new loader on the thread pool. pts5 stays false until
        /// OnLoadFinished.
        /// </summary>
        public void Ptvz(string userProjectSourceFile = null)
        {
            foreach (var builtInFile in IVT.HVG.pTx6(AppRuntime.AppHost.Storage.nCYY(), Define.CustomLibExtensionName, false).ToList())
            {
                libraries.TryAdd(builtInFile, (null, null));
            }

            loader = new P7f.LibraryLoader
            {
                Owner = this,
            };
            System.Threading.ThreadPool.QueueUserWorkItem(RunLoaderCallback);
        }

        void ReportLoadError(Exception ex)
        {
            LogException(ex);
            AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(50346)));
        }
        /// <summary>
        /// Runs on the thread pool. A failure is handed to ReportLoadError through AClZ, which logs
        /// it and shows a message.
        /// </summary>
        private void RunLoader()
        {
            try
            {
                loader.JC6U();
            }
            catch (Exception ex)
            {
                AppRuntime.AppHost.Services.AClZ(() =>
                {
                    ReportLoadError(ex);
                }, true);
            }
        }

        public void YtsY(Hg3.agl<object, EventArgs> value)
        {
            loadFinished.Add(value, true);
        }

        public void Pts6(Hg3.agl<object, EventArgs> value)
        {
            loadFinished.Remove(value);
        }

        /// <summary>
        /// Clearing loader lets pts5 become true and empties LoadingEntries before listeners are
        /// told.
        /// </summary>
        void OnLoadFinished()
        {
            loader = null;
            loadFinished.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the message, the stack trace and the full inner-exception chain to the crash log.
        /// Any failure while logging is swallowed.
        /// </summary>
        static void LogException(object ex)
        {
            try
            {
                var bldr = new StringBuilder();

                bldr.AppendLine(((Exception)ex).Message);
                bldr.AppendLine(((Exception)ex).StackTrace);
                var inner = ((Exception)ex).InnerException;
                var depth = 0;
                while (inner != null)
                {
                    // Inner exceptions are numbered from zero: the direct inner exception is
                    // "Inner exception is 0", its own inner one is 1, and so on.
                    bldr.AppendLine("Inner exception is " + depth.ToString());
                    bldr.AppendLine(inner.ToString());
                    depth++;
                    inner = inner.InnerException;
                }

                WriteLog(bldr.ToString());
            }
            catch { }
        }
        /// <summary>
        /// Appends to crashLog.txt in the services' temporary path, with each entry opened by a
        /// separator that holds the current tick count. Errors are swallowed.
        /// </summary>
        static void WriteLog(object exLog)
        {
            try
            {
                var tj = new StreamWriter(Path.Combine(AppRuntime.AppHost.Services.eCt4().AppTemporaryPath, "crashLog.txt"), true);
                var separator = "\r\t--------------";
                tj.Write(separator + DateTime.Now.Ticks + separator);
                tj.Write(((string)exLog));
                tj.Flush();
                tj.Close();
            }
            catch { }
        }

        private static FGa.TGu LoadFolderLibrary(object path)
        {
            var customLibrary = new TGH.zGd((string)path);
            if (customLibrary.LoadLibrary())
            {
                return customLibrary;
            }
            return null;
        }

        /// <summary>
        /// Handles a change reported by a library file watcher and decides whether to re-import,
        /// unload or drop the watcher. Nothing happens while RCta returns false.
        /// </summary>
        private void OnLibraryFileChanged(object sender, S2p.ValueEventArgs<string> e)
        {
            if (!AppRuntime.AppHost.Services.RCta())
            {
                return;
            }

            var (cache, library) = KtvN(e.Value, out bool _);
            // A path with no cache entry has nothing left to watch, so its watcher is detached,
            // disposed and removed.
            if (cache == null)
            {
                if (fileWatchers.TryGetValue(e.Value, out var fileWatcher))
                {
                    if (fileWatcher != null)
                    {
                        fileWatcher.BE -= OnLibraryFileChanged;
                        fileWatcher.Dispose();
                    }
                    fileWatchers.Remove(e.Value);
                }
            }
            else if (library != null)
            {
                // For Bt6a libraries the server is asked again. A returned URL triggers a
                // re-import with copy off and relocate on, which skips NtsR's existing-shortcut
                // check.
                if (library.Bt6a())
                {
                    var ownedSourceFile = ftsa(cache, out var _);
                    if (ownedSourceFile != null && ownedSourceFile.Payload.Item1 != null)
                    {
                        dtsO(cache, library.Name, false, true, false);
                    }
                }
                else if ((library.jt6g() && System.IO.Directory.Exists(library.wt6v())) || System.IO.File.Exists(library.wt6v()))
                {
                    dtsO(cache, library.Name, true, false, library.jt6g());
                }
                else
                {
                    // The source is gone, so the library is unloaded by deleting its info file.
                    UnloadLibrary(library);
                }
            }

            // Whatever the branch, a pending import under this entry's name is cleared.
            if (cache != null && cache.dy8m != null)
            {
                pendingLibraries.TryRemove(cache.dy8m, out _);
            }
        }

        /// <summary>
        /// Loads a library file read-only into a wrapper object. It returns null when the load
        /// reports an error text (shown unless silent) or fails, and name, when given, overrides
        /// the stored name.
        /// </summary>
        private static FGa.TGu LoadLibraryFile(object path, object sourcePath, bool editable = true, bool localizeName = false, bool silent = false, ShortcutFileType projectType = ShortcutFileType.Unknown, string name = null, string shortcutId = null)
        {
            var library = new qoX.Dop();
            library.v09l(false);
            var loaded = library.Load((string)path, out string error, false, AccessMode.Read);
            if (!string.IsNullOrEmpty(error))
            {
                if (!silent)
                {
                    AppRuntime.AppHost.ShowWarningMessage(error, null);
                }
                return null;
            }

            if (!loaded)
            {
                return null;
            }

            if (name != null)
            {
                library.Q09P().Name = name;
            }

            // Without an explicit name, the wrapper's name comes from FGa.TGu.Ht6w of the path.
            var customLibrary = new BGQ.CGA(editable, localizeName, (string)path, (string)sourcePath)
            {
                Name = global::MelsaVan.StringExtensions.IsNotEmpty(name) ? name : FGa.TGu.Ht6w(path.ToString()),
                yt67 = projectType,
                Kt6o = shortcutId
            };

            if (localizeName)
            {
                customLibrary.Name = hVv.VV2.DT1g(customLibrary.Name);
            }

            customLibrary.LoadLibrary(library);
            return customLibrary;
        }

        /// <summary>
        /// Chooses how to load a map key from its cache info: no info means a built-in file, a
        /// folder flag means a folder library, and anything else is a cached file with stored
        /// metadata.
        /// </summary>
        private FGa.TGu LoadLibrary(string libReference, bool fromValdero = false)
        {
            var cachedProjectInfo = GetCacheInfo(libReference);
            if (cachedProjectInfo == null)
            {
                // Built-ins load read-only, with a localized name and no warning dialogs.
                return LoadLibraryFile(libReference, libReference, false, true, true);
            }

            if (cachedProjectInfo.uy8s)
            {
                if (!Directory.Exists(libReference))
                {
                    return null;
                }
                return LoadFolderLibrary(libReference);
            }

            string name = cachedProjectInfo.dy8m;
            if (global::MelsaVan.StringExtensions.IsEmpty(name))
            {
                // With no stored name, the source file name without the library extension is used.
                name = Path.GetFileName(cachedProjectInfo.xy8v).Replace(Define.CustomLibExtensionName, "");
            }

            // The library is editable only when it is neither shared nor has a source path
            // matching InvalidPathPattern; that same pattern test turns on name localization.
            // fromValdero silences warnings.
            return LoadLibraryFile(libReference, cachedProjectInfo.xy8v, !cachedProjectInfo.Ry8M() && !cachedProjectInfo.ky8T(), cachedProjectInfo.ky8T(), fromValdero,
                cachedProjectInfo.Ny8W, name, cachedProjectInfo.ry8B);
        }

        /// <summary>
        /// A missing key leaves the default tuple, so this returns null for unknown paths as well
        /// as for built-ins.
        /// </summary>
        private EeV GetCacheInfo(string path)
        {
            libraries.TryGetValue(path, out var libInfo);
            return libInfo.Item1;
        }

        private bool IsSharedLibrary(string value)
        {
            var cachedProjectInfo = GetCacheInfo(value);
            if (cachedProjectInfo == null)
            {
                return false;
            }

            return cachedProjectInfo.Ry8M();
        }

        private bool CanLoad(string value)
        {
            return true;
        }
        /// <summary>
        /// Saves an info object as seven tab-separated fields: source, name, type as an integer,
        /// shortcut id, prototype id, folder flag and user id. ytsu reads them back in this order.
        /// </summary>
        static void WriteCacheInfo(object exInfo, object file)
        {
            // Null strings are written as empty text, so they read back as empty strings, not
            // null. A tab inside any value would shift the fields on reading.
            var orderedValue = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}",
            ((EeV)exInfo).xy8v,
            ((EeV)exInfo).dy8m,
            (int)((EeV)exInfo).Ny8W,
            ((EeV)exInfo).ry8B,
            ((EeV)exInfo).Ky8J,
            ((EeV)exInfo).uy8s,
            ((EeV)exInfo).Ry8u);
            var directoryPath = new FileInfo((string)file).DirectoryName;
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            ((EeV)exInfo).yy84 = (string)file;
            using StreamWriter outputFile = File.CreateText((string)file);
            {
                outputFile.Write(orderedValue);
            }
        }

        /// <summary>
        /// Parses an info file written by WriteCacheInfo. Missing trailing fields keep their
        /// defaults, and malformed numbers, GUIDs or booleans throw.
        /// </summary>
        public static EeV ytsu(object fileInfo)
        {
            var content = File.ReadAllText((string)fileInfo).Split('\t');

            var info = new EeV()
            {
                xy8v = content[0]
            };
            // Fewer than five fields set only the source, e.g. "a\tb" yields xy8v "a" with the
            // name still null.
            if (content.Length >= 5)
            {
                info.dy8m = content[1];
                // The type is written as an int and parsed as a long before the cast to the enum.
                info.Ny8W = (Quaratia.Platform.ShortcutFileType)long.Parse(content[2]);
                info.ry8B = content[3];
                info.Ky8J = Guid.Parse(content[4]);
            }
            if (content.Length >= 6)
            {
                info.uy8s = bool.Parse(content[5]);
            }

            if (content.Length >= 7)
            {
                info.Ry8u = Guid.Parse(content[6]);
            }

            info.yy84 = (string)fileInfo;
            // uy8q takes the info file's write time; NtsR and OnCacheFileChanged compare against
            // it to skip work that is already done.
            info.uy8q = File.GetLastWriteTimeUtc((string)fileInfo);
            return info;
        }

        private static void ShowCacheError()
        {
            AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(50538)));
        }

        /// <summary>
        /// True when the path contains any character or dot run matched by InvalidPathPattern;
        /// EeV.ky8T applies it to source paths.
        /// </summary>
        public static Boolean mts4(object filePath)
        {
            return (Boolean)System.Text.RegularExpressions.Regex.IsMatch(((string)filePath), InvalidPathPattern);
        }

        /// <summary>
        /// Re-imports a cached entry with its stored source, type, shortcut id and user id.
        /// </summary>
        public void dtsO(EeV cache, string name, bool copy, bool relocate, bool editable = false)
        {
            NtsR(cache.xy8v, name, cache.Ny8W, cache.ry8B, cache.Ry8u, copy, relocate, editable);
        }

        /// <summary>
        /// Imports a library from a remote URL, a folder or a local file. Duplicate names already
        /// pending, shortcuts already loaded and sources no newer than their cache are ignored, and
        /// everything else is either cached directly or staged for conversion.
        /// </summary>
        public void NtsR(string sourceUri, string name, Quaratia.Platform.ShortcutFileType projectType = ShortcutFileType.Unknown, string shortcutId = null, System.Guid userId = default, bool copy = false, bool relocate = false, bool editable = false)
        {
            // Only plain local imports check that the file exists; copy and typed (remote) imports
            // skip this.
            if (!copy && projectType == ShortcutFileType.Unknown)
            {
                if (!System.IO.File.Exists(sourceUri))
                {
                    AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(string.Concat(wxDc.FxDB.bJku(50698), sourceUri, wxDc.FxDB.bJku(50720))), null);
                    return;
                }
            }

            // A name already pending is ignored, so repeated change events do not start a second
            // import.
            if (pendingLibraries.ContainsKey(name))
            {
                return;
            }

            // Unless relocating, the import is dropped when a loaded Bt6a library already has this
            // shortcut id.
            if (!relocate)
            {
                foreach (var entry in libraries.Values.ToList().Where(value => value.Item1 != null))
                {
                    var library = entry.Item2;
                    if (library != null && library.Bt6a() && library.Kt6o == shortcutId)
                    {
                        return;
                    }
                }
            }

            // Remote URLs are downloaded on the thread pool; if dtsg reports false, the pending
            // name is released.
            if (sourceUri.StartsWith(LibraryDownloader.remoteFileURL))
            {
                pendingLibraries.TryAdd(name, new object());
                System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                {
                    if (!dtsg(sourceUri, projectType, shortcutId, userId, null, out string _))
                    {
                        pendingLibraries.TryRemove(name, out _);
                    }
                });
                return;
            }

            // Folders are registered at once, and editable decides whether an already known
            // folder's info file is rewritten.
            if (System.IO.Directory.Exists(sourceUri))
            {
                pendingLibraries.TryAdd(name, new object());
                RegisterFolder(sourceUri, libraries.Select(value => (value.Key, value.Value.Item1)).ToList(), editable);
                return;
            }

            // uy8q holds the info file's write time, so a cache entry written after the source's
            // last change means there is nothing new to import.
            DateTime lastWriteTime = System.IO.File.GetLastWriteTimeUtc(sourceUri);
            var cachedInfo = KtvN(sourceUri, out var fileExists).cache;
            if (cachedInfo != null && cachedInfo.uy8q > lastWriteTime)
            {
                return;
            }

            pendingLibraries.TryAdd(name, new object());

            // When aVu.hVq.eTRp accepts the file, it is cached directly, reusing the slot of an
            // entry with the same source.
            if (aVu.hVq.eTRp(sourceUri, out _, out _))
            {
                var existing = libraries.Select(value => (value.Key, value.Value.Item1)).ToList()
                    .FirstOrDefault(value => value.Item2?.xy8v == sourceUri);
                btvX(sourceUri, false, existing.Key, existing.Item2, out _, (cachedFile, newCache) =>
                {
                    libraries.AddOrUpdate(cachedFile, (newCache, null), (key, value) => (newCache, null));
                });
                return;
            }

            // Otherwise the file is copied to a GUID-named file in the staging folder with its
            // info, and a conversion task is started; Btvj later moves it into the cache.
            var newInfo = BtvU(sourceUri);
            var newFileName = Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340)) + Define.CustomLibExtensionName;
            var copiedFile = Path.Combine(gtm0, newFileName);
            var infoFile = copiedFile + Define.strFPCachedFileInfoExt;
            if (!Directory.Exists(gtm0))
            {
                Directory.CreateDirectory(gtm0);
            }
            File.Copy(sourceUri, copiedFile);
            WriteCacheInfo(newInfo, infoFile);
            isConverting = true;
            TdI.AppEngine.MainWindow.TCvs(Runtime.sl_SourceSafe.x4f).ContinueWith(_ =>
            {
                isConverting = false;
            });
        }

        /// <summary>
        /// True when any cache entry records exactly this source URL.
        /// </summary>
        public bool btsx(string srcValderoUrl)
        {
            if (libraries.Values.Any(info => info.Item1 != null && info.Item1.xy8v.Equals(srcValderoUrl)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the server about a cached shortcut entry using its stored source, user, shortcut,
        /// prototype and type.
        /// </summary>
        public static Quaratia.Platform.Configuration.RpResponseObject<Tuple<string, Guid, string>> ftsa(object cache, out string failureMessage)
        {
            return htsi(((EeV)cache).xy8v, ((EeV)cache).Ry8u, ((EeV)cache).ry8B, ((EeV)cache).Ky8J, ((EeV)cache).Ny8W, out failureMessage);
        }

        /// <summary>
        /// Requests download details for a shortcut. It returns null and a message when no account
        /// is found, the server does not answer or the request fails; on success the payload is
        /// (download URL, prototype id, name).
        /// </summary>
        public static Quaratia.Platform.Configuration.RpResponseObject<Tuple<string, Guid, string>> htsi(object sourceUri, Guid userId, object shortcutId, Guid prototypeId, Quaratia.Platform.ShortcutFileType projectType, out string failureMessage)
        {
            failureMessage = null;
            var uri = new vvV.MvP((string)sourceUri);
            string currentDomain = uri.HvQd() + wxDc.FxDB.bJku(50876) + uri.Host;

            // A known user id selects that account; otherwise the account is looked up by the
            // source URI.
            var eu = (userId != Guid.Empty) ? ets.AppSettings.BvFC(userId) : ets.AppSettings.YvFD(sourceUri, false);
            if (eu == null)
            {
                failureMessage = hVv.VV2.IT1i("Please login to your {0} account.", new object[] { currentDomain });
                return null;
            }
            // The type goes out as an integer string in the invariant culture, so the format does
            // not depend on locale.
            var queryString = new sPO.LPv<string, string>
            {
                ["sessionToken"] = eu.Token,
                ["shortcutId"] = (string)shortcutId,
                ["prototypeId"] = prototypeId.ToString(),
                [SpsOnlineProject.strShortcutType] = ((int)projectType).ToString(CultureInfo.InvariantCulture)
            };

            var response = Ewx.Rws.SendApiRequest<System.Tuple<string, Guid, string>>(LibraryDownloader.tpNoPermissionStorageLib, queryString, eu,
                LibraryDownloader.tokenName, false, false, false, null, false, null);

            if (response == null || !response.success)
            {
                if (response == null)
                {
                    failureMessage = global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", "");
                }
                else
                {
                    // A type mismatch gets a specific message carrying the shortcut id; other
                    // failures use the server's local message.
                    if (response.ErrorType == ValderoErrorType.ShortcutTypeMissMatch)
                    {
                        failureMessage = global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.ShortcutTypeMissMatch, hVv.VV2.DT1g("This shortcut is the {0} type. Please login with the appropriate account."), (string)shortcutId);
                    }
                    else
                    {
                        failureMessage = response.LocalMessage;
                    }
                }
                return null;
            }
            failureMessage = null;
            return response;
        }

        /// <summary>
        /// Downloads a Lib or TeamLib shortcut into the staging folder and passes it to
        /// RegisterDownload. The only true result comes from the branch where the source is an
        /// existing local folder; every other path, including a completed download, ends in false
        /// after actAfterler runs.
        /// </summary>
        public bool dtsg(string sourceUri, Quaratia.Platform.ShortcutFileType projectType, string shortcutId, System.Guid userId, Action actAfterler, out string strError)
        {
            strError = "";
            var cachedFile = "";
            // The prototype id is taken from an existing entry with the same shortcut, or
            // Guid.Empty, and replaced by the server's value before registering.
            var prototypeId = libraries.Values.FirstOrDefault(value =>
                        value.Item1?.ry8B == shortcutId).Item1?.Ky8J ?? Guid.Empty;

            if (projectType != Quaratia.Platform.ShortcutFileType.Unknown)
            {
                var uri = new vvV.MvP(sourceUri);
                string currentDomain = uri.HvQd() + wxDc.FxDB.bJku(50876) + uri.Host;
                // Ticks are added to the name, so repeated downloads of the same URI get distinct
                // staging files.
                string localFilePath = Path.Combine(gtm0, IVT.HVG.zTxe(sourceUri.ToString(), false) + "." + DateTime.Now.Ticks + ".rplib");

                switch (projectType)
                {
                    case Quaratia.Platform.ShortcutFileType.Lib:
                    case Quaratia.Platform.ShortcutFileType.TeamLib:
                        {
                            var response = htsi(sourceUri, userId, shortcutId, prototypeId, projectType, out strError);
                            if (response == null)
                            {
                                if (!string.IsNullOrEmpty(strError))
                                {
                                    WriteLog(strError);
                                }
                                break;
                            }

                            // The third payload item is passed on as the library's display name.
                            cachedFile = response.Payload.Item3;
                            var url = response.Payload.Item1;
                            if (url != null)
                            {
                                System.Net.CookieContainer cc = null;
                                // TeamLib downloads also send the account token as a cookie; plain
                                // Lib downloads use no cookie container.
                                if (projectType == Quaratia.Platform.ShortcutFileType.TeamLib)
                                {
                                    var eu = (userId != Guid.Empty) ? ets.AppSettings.BvFC(userId) : ets.AppSettings.YvFD(sourceUri, false);
                                    if (eu != null)
                                    {
                                        cc = new System.Net.CookieContainer();
                                        Ewx.Rws.AddTokenCookie(cc, eu);
                                    }
                                }

                                try
                                {
                                    bool success = Ewx.Rws.DownloadFile(url, localFilePath, false, cc);
                                    if (!success)
                                    {
                                        strError = hVv.VV2.DT1g("Error occurred while downloading library packages.");

                                        actAfterler?.Invoke();
                                        return false;
                                    }
                                }
                                catch (System.Net.WebException ex)
                                {
                                    UVR.EV6.nTiJ("Error occurred while downloading library packages.");
                                    UVR.EV6.RTi4(ex);
                                    strError = hVv.VV2.DT1g("Error occurred while downloading library packages.");

                                    actAfterler?.Invoke();
                                    return false;
                                }

                                if (!string.IsNullOrEmpty(strError))
                                {
                                    WriteLog(strError);
                                    actAfterler?.Invoke();
                                    return false;
                                }

                                prototypeId = response.Payload.Item2;
                                // The stored source is built from the domain and the shortcut id,
                                // which is what NtsR's remote-URL check and btsx later match
                                // against.
                                RegisterDownload(localFilePath, cachedFile, userId, shortcutId, prototypeId, projectType, currentDomain + wxDc.FxDB.bJku(29808) + shortcutId);
                            }

                            break;
                        }
                    default:
                        {
                            strError = hVv.VV2.DT1g("Project type is not implemented for download.");
                            actAfterler?.Invoke();
                            return false;
                        }
                }
            }
            else
            {
                if (IVT.HVG.kTxC(sourceUri))
                {
                    //file not exists
                    actAfterler?.Invoke();
                    strError = hVv.VV2.DT1g("File does not exists");
                    return false;
                }
                else if (System.IO.Directory.Exists(sourceUri))
                {
                    //Local Folder.
                    actAfterler?.Invoke();

                    return true;
                }
            }

            actAfterler?.Invoke();
            return false;
        }
        /// <summary>
        /// For libraries both already loaded in the repository and in the update set, the existing
        /// watcher gets NC6e first. Then the repository receives the new set and the watchers are
        /// (re)started.
        /// </summary>
        public void ltsP(IEnumerable<FGa.TGu> libraries, bool relocateFiles = false)
        {
            var newLoadedFileNames = Ltso().etbZ().Where(c => c.St6Q())
                .Select(c => c.At6m()).ToList();
            var toUpdateFileNames = libraries.Where(c => c.St6Q()).Select(c => c.wt6v()).ToList();

            foreach (var name in newLoadedFileNames.Intersect(toUpdateFileNames))
            {
                if (fileWatchers.TryGetValue(name, out var fileWatcher))
                {
                    fileWatcher.NC6e();
                }
            }

            Ltso().qtbC(libraries);
            StartFileWatchers(relocateFiles);
        }

        /// <summary>
        /// Makes sure every repository library with St6Q true has one watcher, creating it on first
        /// sight, and calls Start on each, so existing watchers restart too.
        /// </summary>
        private void StartFileWatchers(bool relocate)
        {
            var newLoadedFileNames = Ltso().etbZ().Where(c => c.St6Q());
            foreach (var library in newLoadedFileNames)
            {
                // Folder libraries watch their own path and file libraries watch their source; the
                // indexer throws if the library's path is not in the map.
                var fileName = library.jt6g() ? library.At6m() : libraries[library.wt6v()].Item1.xy8v;
                if (!fileWatchers.TryGetValue(fileName, out var fileWatcher))
                {
                    fileWatcher = CGx.YGs.YtYG(fileName);
                    fileWatcher.BE += OnLibraryFileChanged;
                    fileWatchers[fileName] = fileWatcher;
                }

                fileWatcher.Start(relocate);
            }
        }
        public void uts3()
        {
        }

        /// <summary>
        /// Loads one map entry, stores the loaded library under its key, clears its pending name
        /// and raises libraryLoaded on the UI side. A failed load only clears the pending name.
        /// </summary>
        private void LoadCachedLibrary(string file, EeV cache)
        {
            var libraryName = cache?.dy8m ?? Path.GetFileNameWithoutExtension(file);

            // fromValdero is true here, so load errors are not shown as dialogs.
            var library = LoadLibrary(file, true);

            if (library == null)
            {
                if (global::MelsaVan.StringExtensions.IsNotEmpty(libraryName))
                {
                    pendingLibraries.TryRemove(libraryName, out var _);
                }
                return;
            }

            // Folder libraries are keyed by folder path, matching RegisterFolder and htv6; files
            // by the cache path.
            var key = cache != null && cache.uy8s ? cache.xy8v : file;
            libraries.AddOrUpdate(key, (cache, library), (filePath, info) => (cache, library));
            // The success path clears the pending name by the loaded library's Name, which can
            // differ from libraryName.
            pendingLibraries.TryRemove(library.Name, out _);

            AppRuntime.AppHost.Services.AClZ(() => libraryLoaded.Raise(this, new W7O.Q70(library)), false);
        }

        /// <summary>
        /// Watches only info files in the cache folder, for writes and name changes; Deleted and
        /// Changed drive removal and reload.
        /// </summary>
        private void StartCacheWatcher()
        {
            cacheWatcher = new FileSystemWatcher(btmT, "*.json");

            cacheWatcher.NotifyFilter = NotifyFilters.LastWrite
                                           | NotifyFilters.FileName;

            cacheWatcher.Deleted += OnCacheFileDeleted;
            cacheWatcher.Changed += OnCacheFileChanged;

            cacheWatcher.EnableRaisingEvents = true;
        }
        void StopCacheWatcher()
        {
            if (cacheWatcher != null)
            {
                cacheWatcher.EnableRaisingEvents = false;
                cacheWatcher.Deleted -= OnCacheFileDeleted;
                cacheWatcher.Changed -= OnCacheFileChanged;
                cacheWatcher.Dispose();
                cacheWatcher = null;
            }
        }
        /// <summary>
        /// Reloads a library when its info file changes, retrying up to three more times one second
        /// apart while the file may still be locked.
        /// </summary>
        private void OnCacheFileChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                Retry(() =>
                {
                    var lastWriteTime = File.GetLastWriteTimeUtc(e.FullPath);
                    var filePath = e.FullPath.Replace(Define.strFPCachedFileInfoExt, "");
                    EeV cacheInfo;
                    // If the stored info is at least as new as the file, it is not re-read; its
                    // timestamp is moved to now and it is reused.
                    if (libraries.TryGetValue(filePath, out var entry) && entry.Item1.uy8q >= lastWriteTime)
                    {
                        entry.Item1.uy8q = DateTime.UtcNow;
                        cacheInfo = entry.Item1;
                    }
                    else
                    {
                        var reloadedInfo = ytsu(e.FullPath);
                        var key = reloadedInfo.uy8s ? reloadedInfo.xy8v : filePath;
                        libraries.AddOrUpdate(key, (reloadedInfo, null), (k, v) => (reloadedInfo, null));
                        cacheInfo = reloadedInfo;
                    }

                    var toLoad = cacheInfo.uy8s ? cacheInfo.xy8v : filePath;
                    // LoadCachedLibrary already raises libraryLoaded; the extra raise below
                    // carries the entry found by path through PtvS.
                    LoadCachedLibrary(toLoad, cacheInfo);
                    AppRuntime.AppHost.Services.AClZ(() => libraryLoaded.Raise(this, new W7O.Q70(PtvS(toLoad, out bool _))), true);
                }, 3, 1000);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }
        /// <summary>
        /// Runs the action and, after a failure, waits and tries again until retryCount is used up,
        /// then rethrows. With retryCount 3 that is up to four attempts, e.g. 3 waits of 1000 ms
        /// before the last error propagates.
        /// </summary>
        private static void Retry(object act, int retryCount = 3, int waitMillisecondsOnError = 0)
        {
            if (act == null) throw new ArgumentNullException(nameof(act));
            while (true)
            {
                try
                {
                    ((Action)act)();
                    break;
                }
                catch
                {
                    if (retryCount <= 0) throw;
                    if (waitMillisecondsOnError > 0)
                    {
                        System.Threading.Thread.Sleep(waitMillisecondsOnError);
                    }
                    retryCount--;
                }
            }
        }
        /// <summary>
        /// Removes the library whose info file was deleted, disposes it, deletes its cache copy and
        /// tears down its file watcher.
        /// </summary>
        private void OnCacheFileDeleted(object sender, FileSystemEventArgs e)
        {
            // First throws when no entry recorded this info path in yy84.
            var pair = libraries.Values.First(value => value.Item1?.yy84 == e.FullPath);
            var filePath = pair.Item1.uy8s ? pair.Item1.xy8v : e.FullPath.Replace(Quaratia.Define.strFPCachedFileInfoExt, "");
            if (libraries.TryRemove(filePath, out var info))
            {
                // Listeners are notified as soon as the entry leaves the map, before the file and
                // watcher cleanup below.
                NotifyLibrariesChanged();

                info.Item2?.Dispose();
                try
                {
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                    var watcher = (fileWatchers.TryGetValue(info.Item1.xy8v, out var found1398) ? found1398 : default);
                    watcher.NC6e();
                    watcher.Dispose();
                    fileWatchers.Remove(pair.Item1.xy8v);
                }
                catch
                {
                }
            }
        }

        public void itsp(Hg3.agl<object, EventArgs> value)
        {
            librariesChanged.Add(value, true);
        }

        public void mtsX(Hg3.agl<object, EventArgs> value)
        {
            librariesChanged.Remove(value);
        }

        void NotifyLibrariesChanged()
        {
            AppRuntime.AppHost.Services.AClZ(RaiseLibrariesChanged, true);
        }

        /// <summary>
        /// Only deletes the entry's info file; removal from the map and disposal happen in
        /// OnCacheFileDeleted once the cache watcher reports the deletion.
        /// </summary>
        public void UnloadLibrary(FGa.TGu customLib)
        {
            var path = customLib.wt6v();
            if (!libraries.TryGetValue(path, out _))
            {
                return;
            }

            // Folder libraries use their recorded info path; file libraries have theirs beside the
            // cache copy.
            var cachedInfoFile = customLib.jt6g() ? libraries[path].Item1.yy84 : path + Define.strFPCachedFileInfoExt;
            try
            {
                if (System.IO.File.Exists(cachedInfoFile))
                {
                    System.IO.File.Delete(cachedInfoFile);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hands the same project document to every loaded library while holding the lock on this
        /// instance.
        /// </summary>
        public void ktsZ(VJc.ProjectDocument message)
        {
            lock (this)
            {
                foreach (var value in PtsF())
                {
                    value.DesignDocument = message;
                }
            }
        }

        #endregion
        #region Design Document Invoke
        public void VtsC(string library)
        {
        }
        public void Ftsb(string library)
        {
        }
        #endregion
        private void RunLoaderCallback(object a)
        {
            RunLoader();
        }
        private void RaiseLibrariesChanged()
        {
            librariesChanged.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cache metadata for one library, saved by WriteCacheInfo and read by ytsu.
        /// </summary>
        public class EeV
        {
            /// <summary>
            /// Source of the library: local file path, folder path or remote URL.
            /// </summary>
            public string xy8v;
            /// <summary>
            /// Set for folder libraries, which have no cache copy and are keyed by their folder
            /// path.
            /// </summary>
            public bool uy8s;
            public string dy8m;
            public Quaratia.Platform.ShortcutFileType Ny8W = Quaratia.Platform.ShortcutFileType.Unknown;

            /// <summary>
            /// Shortcut id for downloaded libraries; Ry8M and duplicate removal group on it.
            /// </summary>
            public string ry8B;
            public Guid Ky8J;
            public Guid Ry8u;
            /// <summary>
            /// Starts at creation time and is overwritten with the info file's write time when read
            /// from disk.
            /// </summary>
            public DateTime uy8q = System.DateTime.UtcNow;
            /// <summary>
            /// Path of the info file this object was last written to or read from.
            /// </summary>
            public string yy84;

            /// <summary>
            /// Shared means TeamLib, or Lib with a shortcut id; all other types are not shared.
            /// </summary>
            public bool Ry8M()
            {
                switch (Ny8W)
                {
                    case Quaratia.Platform.ShortcutFileType.TeamLib:
                        {
                            return true;
                        }
                    case Quaratia.Platform.ShortcutFileType.Lib:
                        {
                            if (ry8B != null)
                            {
                                return true;
                            }

                            return false;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            public bool ky8T()
            {
                return P7f.mts4(xy8v);
            }
        }

        /// <summary>
        /// Background job started by Ptvz that reconciles the cache, loads every entry and then
        /// signals completion.
        /// </summary>
        private class LibraryLoader : o8I.SynchronousOperation
        {
            /// <summary>
            /// Snapshot of the files still to load, replaced on each step; LoadingEntries reads it.
            /// </summary>
            public IEnumerable<string> RemainingFiles = new string[0];
            public P7f Owner;
            internal readonly List<string> queuedFiles = new List<string>();

            /// <summary>
            /// Loads the built-in files first (with null info), then the cached entries from Btvj,
            /// stopping when itSf reports true. Afterwards it starts the cache watcher and finishes
            /// through OnLoadFinished, after the conversion task when Btvj reported pending
            /// conversions.
            /// </summary>
            protected override void fC6F()
            {
                var files = Wgh.zgc.ITqD(IVT.HVG.pTx6(AppRuntime.AppHost.Storage.nCYY(), Define.CustomLibExtensionName, false));
                var customLibs = P7f.Btvj(false, out bool found);
                foreach (var customLib in customLibs)
                {
                    // TryAdd keeps any entry already in the map, such as the built-in placeholders
                    // from Ptvz.
                    Owner.libraries.TryAdd(customLib.Item1, (customLib.Item2, null));
                }

                var infoAndFile = new List<(string, P7f.EeV)>();
                infoAndFile.AddRange(files.Select(x => (x, (P7f.EeV)null)));
                infoAndFile.AddRange(customLibs);

                for (int i = 0; i < infoAndFile.Count; i++)
                {
                    if (itSf())
                    {
                        return;
                    }

                    RemainingFiles = Wgh.zgc.fTqz(infoAndFile, i).Select(x => x.Item1).ToList();

                    (var cachedFilePath, var cachedInfo) = infoAndFile[i];
                    ftS8(hVv.VV2.IT1i("Loading library {0}", new object[] { infoAndFile[i] }));
                    // Folder entries load from their folder path; everything else from the map
                    // key.
                    var fileToLoad = cachedInfo?.uy8s == true ? cachedInfo.xy8v : cachedFilePath;
                    Owner.LoadCachedLibrary(fileToLoad, cachedInfo);
                }

                if (itSf())
                {
                    return;
                }

                Owner.StartCacheWatcher();

                // found means staged or default-folder files were left unconverted, so the
                // conversion task runs before the finish is signalled.
                if (found)
                {
                    TdI.AppEngine.MainWindow.TCvs(Runtime.sl_SourceSafe.x4f).ContinueWith(_ =>
                    {
                        AppRuntime.AppHost.Services.AClZ(Owner.OnLoadFinished, true);
                    });
                }
                else
                {
                    AppRuntime.AppHost.Services.AClZ(Owner.OnLoadFinished, true);
                }
            }

            public override void Cancel()
            {
                base.Cancel();
            }
        }
    }
}
