/*
 * Keeps a local cache of library files under the app's temporary folder and loads them into
 * library objects that the rest of the app looks up by name or by path. A file library is cached
 * as a copy of its source plus an info file beside it that records the source, name, type and
 * cloud ids. A folder library has only an info file and is keyed by its directory. A background
 * worker reads the info files and copies or flags libraries from the default and download folders,
 * then loads each one. After that, a FileSystemWatcher on the cache folder loads or drops
 * libraries as info files are written or deleted. cachedLibraries holds the info and the loaded
 * library for each key, and loadingLibraries holds the names still in flight; IsIdle and the
 * lookup methods read both.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;

namespace AxfCommonLib
{
    /// <summary>
    /// 数据加载游离类，用于进行全局部件、组建等的加载与query。
    /// </summary>
    public class LibraryManager : IDisposable
    {
        /// <summary>
        /// 缓存的文件类型.
        /// </summary>
        public class LibraryCacheInfo
        {
            /// <summary>
            /// 文件的路径.
            /// </summary>
            public string SourcePath;
            /// <summary>
            /// 是否为文件夹.
            /// </summary>
            public bool IsFolder;
            /// <summary>
            /// 名称.
            /// </summary>
            public string Name;

            /// <summary>
            /// 文件类型.
            /// </summary>
            public ShortcutFileType FileType;

            /// <summary>
            /// 团队视图id.
            /// </summary>
            public string ShortcutId;

            /// <summary>
            /// 原型唯一id.
            /// </summary>
            public Guid PrototypeId;

            private Guid userId;

            /// <summary>
            /// 用户唯一id.
            /// </summary>
            public Guid UserId
            {
                get => userId;
                set => userId = value;
            }

            /// <summary>
            /// 最新文件修改时间.
            /// </summary>
            public DateTime LastWriteTime;

            /// <summary>
            /// 缓存信息文件的地址.
            /// </summary>
            public string CacheFilePath;

            /// <summary>
            /// 获取一个值，该值指示此实例是否表示云端库文件.
            /// </summary>
            public bool IsCloudLibrary
            {
                get
                {
                    // A cloud library needs a non-empty ShortcutId and a type of Lib or TeamLib. A
                    // file with a ShortcutId but an Unknown type is therefore not treated as
                    // cloud.
                    if (!EVXj.StringExtensions.IsNotNullOrEmpty(ShortcutId))
                        return false;
                    if (FileType == ShortcutFileType.Lib)
                        return true;
                    return FileType == ShortcutFileType.TeamLib;
                }
            }

            /// <summary>
            /// Decided only by UserId through IsHostLib. It can be true even when IsCloudLibrary is
            /// false.
            /// </summary>
            public bool IsCloudUser => yrjO.CloudLibsPool.IsHostLib(UserId);

            /// <summary>
            /// Tests SourcePath against builtInLibraryPattern, which the static constructor builds
            /// from built-in names 2 to 6 only.
            /// </summary>
            private bool IsBuiltInPath => IsBuiltInLibraryPath(SourcePath);

            /// <summary>
            /// True for a host-library user or a built-in source path. LoadCachedLibrary passes
            /// this value to OpenLibrary as isReadOnly.
            /// </summary>
            public bool IsReadOnly
            {
                get
                {
                    if (IsCloudUser) return true;
                    else return IsBuiltInPath;
                }
            }

            /// <summary>
            /// LastWriteTime starts at construction time. ReadCacheInfo replaces it with the info
            /// file's write time, and OnCacheChanged and LocateLibrary compare it with file times.
            /// </summary>
            public LibraryCacheInfo()
            {
                FileType = ShortcutFileType.Unknown;
                LastWriteTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// 加载缓存、库文件的后台线程。可取消.
        /// </summary>
        private class LibraryLoadWorker : Rr2y.or2I
        {
            /// <summary>
            /// The paths the worker has not loaded yet. It starts empty, so LoadingNames returns
            /// nothing before the first pass, and WLuP rebuilds it on each pass.
            /// </summary>
            public IEnumerable<string> Files = new string[0];
            /// <summary>
            /// Set by StartLoading. The worker writes into this manager's dictionaries and calls
            /// its LoadAndRegister and OnWorkerCompleted.
            /// </summary>
            public LibraryManager Owner;

            /// <summary>
            /// 后台线程开始执行.
            /// </summary>
            protected override void WLuP()
            {
                ///加载缓存文件.
                var libraryFiles = eVaz.mVap.lVD1(FileHelpers.FileUtils.EnumerateFiles(B12G.C123.n12P().sL5Z(), LibraryExtension, false));
                // With convert false, files that can be cached as they are get copied now. Files
                // that would need conversion only set changed, and changed picks the completion
                // branch at the end.
                var localLibraries = LibraryManager.LoadLocalLibraries(false, out var changed);
                foreach (var item in localLibraries)
                {
                    // TryAdd keeps any (null, null) placeholder that StartLoading already put
                    // under the same key, so existing entries are not replaced here.
                    Owner.cachedLibraries.TryAdd(item.Item1, (item.Item2, null));
                }

                // Loose library files come first with no cache info, followed by the entries from
                // LoadLocalLibraries with their info.
                var pending = new List<(string path, LibraryCacheInfo cache)>();
                pending.AddRange(eVaz.mVap.Select(libraryFiles, x => (x, (LibraryCacheInfo)null)));
                pending.AddRange(localLibraries);

                ///加载库文件.
                for (var index = 0; index < pending.Count; index = index + 1)
                {
                    // Checked before each item, so the worker stops between libraries and never in
                    // the middle of one load.
                    if (Gr24()) return;

                    // Files is recomputed from pending at the current index on every pass, and
                    // LoadingNames reads it to answer lookups while the load runs.
                    Files = eVaz.mVap.lVD1(eVaz.mVap.Select(eVaz.mVap.qVCM(pending, index), x => x.Item1));
                    var item = pending[index];
                    // Reports the current item through vr27, using a resource string formatted
                    // with the item.
                    vr27(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(40006), new object[] { item }));

                    // A folder library is opened and keyed by its source directory rather than by
                    // the path its info entry came from.
                    var path = item.cache != null && item.cache.IsFolder ? item.cache.SourcePath : item.path;
                    Owner.LoadAndRegister(path, item.cache);
                }

                if (Gr24()) return;
                // The cache watcher starts only after the loop ends, so the libraries loaded above
                // do not also arrive as watcher events.
                Owner.StartCacheWatcher();

                // If some files still need conversion, completion waits for the ELvl call with
                // RefreshKey to finish. Otherwise completion is posted through gLpN straight away.
                if (changed)
                {
                    ClientApp.AppHost.GetInstance().ELvl(new[] { RefreshKey }).ContinueWith(new Action<Task<int>>(OnRefreshed));
                }
                else
                {
                    B12G.C123.O127().gLpN(new rVaK.dVau(Owner.OnWorkerCompleted), true);
                }
            }

            /// <summary>
            /// 取消正在进行的任务.
            /// </summary>
            public override void Cancel()
            {
                base.Cancel();
            }

            /// <summary>
            /// Ignores the task result and posts completion exactly as the no-change path does.
            /// </summary>
            private void OnRefreshed(Task<int> task)
            {
                B12G.C123.O127().gLpN(new rVaK.dVau(Owner.OnWorkerCompleted), true);
            }
        }

        /// <summary>
        /// These keys resolve to strings at run time through ULf1. Info files are named by
        /// appending CacheInfoExtension to a library path, and Replace strips it to get the path
        /// back.
        /// </summary>
        private static string LibraryExtension => lLQ0.ELQe.ULf1(10466);

        private static string CacheInfoExtension => lLQ0.ELQe.ULf1(3522);

        private static string CacheInfoPattern => lLQ0.ELQe.ULf1(48932);

        private static string GuidFormat => lLQ0.ELQe.ULf1(48948);

        private static string RefreshKey => lLQ0.ELQe.ULf1(3354);

        private readonly GrXf.WidgetSearch libraryGroup;

        /// <summary>
        /// Non-null from StartLoading until OnWorkerCompleted. IsIdle and LoadingNames depend on
        /// it.
        /// </summary>
        private LibraryLoadWorker loadWorker;

        /// <summary>
        /// 是否在进行库文件操作.
        /// </summary>
        private bool isRefreshing;

        /// <summary>
        /// Created by StartCacheWatcher after the worker's pass and removed by StopCacheWatcher
        /// when Clear runs.
        /// </summary>
        private FileSystemWatcher cacheWatcher;

        /// <summary>
        /// 与缓存相关的字典
        /// </summary>
        private readonly ConcurrentDictionary<string, (LibraryCacheInfo, ugrv.zgrf)> cachedLibraries;

        /// <summary>
        /// 正在加载的库
        /// </summary>
        private readonly ConcurrentDictionary<string, object> loadingLibraries;

        /// <summary>
        /// Set once in the static constructor under AppTemporaryPath. It holds the cached library
        /// copies and their info files, and it is the folder the cache watcher observes.
        /// </summary>
        public static readonly string CacheFolder;

        /// <summary>
        /// A subfolder of CacheFolder for downloads and for files awaiting conversion, each with
        /// its info file. The watcher does not include subdirectories, so writes here raise no
        /// events; LoadLocalLibraries moves these files into the cache.
        /// </summary>
        public static readonly string DownloadFolder;

        /// <summary>
        /// Six localized names. IsBuiltInLibrary checks all six, while builtInLibraryPattern uses
        /// only names 2 to 6.
        /// </summary>
        public static readonly string BuiltInLibraryName1;

        public static readonly string BuiltInLibraryName2;

        public static readonly string BuiltInLibraryName3;

        public static readonly string BuiltInLibraryName4;

        public static readonly string BuiltInLibraryName5;

        public static readonly string BuiltInLibraryName6;

        public static readonly List<string> BuiltInLibraryNames;

        private static readonly string builtInLibraryPattern;

        private readonly lIy9.WeakEvent<hrA2.frAJ> libraryLocatedHandlers;

        private readonly lIy9.WeakEvent<EventArgs> librariesLoadedHandlers;

        /// <summary>
        /// 文档加载监控.
        /// </summary>
        private readonly Dictionary<string, egxJ.pgx8> fileWatchers;

        private readonly lIy9.WeakEvent<EventArgs> libraryRemovedHandlers;

        public GrXf.WidgetSearch LibraryGroup => libraryGroup;

        public static bool GlobalFlag { get; private set; }

        /// <summary>
        /// 获取当前已加载的库.
        /// </summary>
        public IEnumerable<ugrv.zgrf> Libraries => eVaz.mVap.CVkx(eVaz.mVap.Select(cachedLibraries.Values, x => x.Item2), x => x != null);

        /// <summary>
        /// Casts the argument to string, so a non-string argument throws InvalidCastException. It
        /// compares against all six built-in names.
        /// </summary>
        public static bool IsBuiltInLibrary(object name)
        {
            return BuiltInLibraryNames.Contains((string)name);
        }

        /// <summary>
        /// 文档定位事件
        /// </summary>
        public event JVaR.kVa7<object, hrA2.frAJ> LibraryLocated
        {
            add => libraryLocatedHandlers.Add(value, true);
            remove => libraryLocatedHandlers.Remove(value);
        }

        /// <summary>
        /// 所有库加载完毕事件.
        /// </summary>
        public event JVaR.kVa7<object, EventArgs> LibrariesLoaded
        {
            add => librariesLoadedHandlers.Add(value, true);
            remove => librariesLoadedHandlers.Remove(value);
        }

        /// <summary>
        /// 库移除事件.
        /// </summary>
        public event JVaR.kVa7<object, EventArgs> LibraryRemoved
        {
            add => libraryRemovedHandlers.Add(value, true);
            remove => libraryRemovedHandlers.Remove(value);
        }

        /// <summary>
        /// Runs before the type is first used, so the folders and names are set before any instance
        /// constructor creates directories.
        /// </summary>
        static LibraryManager()
        {
            CacheFolder = Path.Combine(B12G.C123.n12P().AppTemporaryPath, lLQ0.ELQe.ULf1(49868));
            DownloadFolder = Path.Combine(CacheFolder, lLQ0.ELQe.ULf1(49884));
            BuiltInLibraryName1 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49902));
            BuiltInLibraryName2 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49932));
            BuiltInLibraryName3 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49950));
            BuiltInLibraryName4 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49962));
            BuiltInLibraryName5 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49976));
            BuiltInLibraryName6 = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(50016));
            BuiltInLibraryNames = new List<string>
            {
                BuiltInLibraryName1,
                BuiltInLibraryName2,
                BuiltInLibraryName3,
                BuiltInLibraryName4,
                BuiltInLibraryName5,
                BuiltInLibraryName6
            };
            // Places built-in names 2 to 6 between resolved strings, with the same string between
            // each pair. The result is used as a regular expression by IsBuiltInLibraryPath.
            builtInLibraryPattern = string.Concat(new[]
            {
                lLQ0.ELQe.ULf1(50060), BuiltInLibraryName2,
                lLQ0.ELQe.ULf1(50154), BuiltInLibraryName3,
                lLQ0.ELQe.ULf1(50154), BuiltInLibraryName4,
                lLQ0.ELQe.ULf1(50154), BuiltInLibraryName5,
                lLQ0.ELQe.ULf1(50154), BuiltInLibraryName6,
                lLQ0.ELQe.ULf1(50160)
            });
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LibraryManager" /> class.
        /// </summary>
        public LibraryManager()
        {
            // The constructor also creates the cache folder and the default library folder up
            // front; Directory.CreateDirectory creates any missing parent folders too.
            libraryGroup = new GrXf.WidgetSearch();
            // Keys are a cached library file path, or the source directory for a folder. Each
            // value pairs the cache info with the loaded library, which stays null until
            // LoadAndRegister succeeds. StartLoading can insert (null, null) placeholders.
            cachedLibraries = new ConcurrentDictionary<string, (LibraryCacheInfo, ugrv.zgrf)>();
            // Keyed by library name, and only the presence of a key matters. An entry marks a
            // locate or load in progress; LoadAndRegister or a failure path clears it.
            loadingLibraries = new ConcurrentDictionary<string, object>();
            libraryLocatedHandlers = new lIy9.WeakEvent<hrA2.frAJ>();
            librariesLoadedHandlers = new lIy9.WeakEvent<EventArgs>();
            // Keyed by the path each watcher observes, as chosen in StartWatching.
            fileWatchers = new Dictionary<string, egxJ.pgx8>();
            libraryRemovedHandlers = new lIy9.WeakEvent<EventArgs>();
            if (!Directory.Exists(CacheFolder)) Directory.CreateDirectory(CacheFolder);
            if (!Directory.Exists(Y1pD.T1p7.DefaultLibraryPath)) Directory.CreateDirectory(Y1pD.T1p7.DefaultLibraryPath);
        }

        /// <summary>
        /// 析构.
        /// </summary>
        public void Dispose()
        {
            // Cancels the worker before clearing. The worker checks for cancellation only between
            // items, so a load already running can still finish.
            loadWorker?.Cancel();
            Clear();
        }

        /// <summary>
        /// 清空资源项.
        /// </summary>
        public void Clear()
        {
            cachedLibraries.Clear();
            ///清空加载信息.
            loadingLibraries.Clear();

            // Disposes every library watcher before the dictionary is emptied, so none of them
            // keeps running after Clear.
            foreach (var watcher in fileWatchers.Values)
            {
                watcher.Dispose();
            }

            fileWatchers.Clear();

            StopCacheWatcher();
        }

        /// <summary>
        /// 获取名称列表
        /// </summary>
        private IEnumerable<(string key, string name)> LoadingNames
        {
            get
            {
                // Returns an empty sequence when no worker is running. Otherwise each remaining
                // path is named with LibraryExtension removed from its file name.
                if (loadWorker == null)
                    return new (string key, string name)[0];

                var names = new List<(string key, string name)>();
                foreach (var path in loadWorker.Files)
                {
                    var info = CreateCacheInfo(path);
                    var name = info?.Name;
                    // CreateCacheInfo leaves Name null only for an empty path. In that case the
                    // fallback takes the file name of an empty string.
                    if (name == null)
                    {
                        var source = info?.SourcePath ?? path;
                        name = Path.GetFileName(source).Replace(LibraryExtension, "");
                    }
                    names.Add((path, name));
                }

                return names;
            }
        }

        /// <summary>
        /// 获取资源列表
        /// </summary>
        public IEnumerable<(string key, string name)> GetLibraryNames(bool includeLocal)
        {
            // Loaded libraries come as (kgrl(), Pgr4()) pairs. Names still in loadingLibraries are
            // added with a null key after passing through vV7r keyed on the name, and IV74 joins
            // the two.
            var libraries = eVaz.mVap.Select(GetLibraries(includeLocal), x => (x.kgrl(), x.Pgr4()));
            var loading = eVaz.mVap.Select((IEnumerable<string>)loadingLibraries.Keys, name => ((string)null, name));
            return eVaz.mVap.IV74(libraries, eVaz.mVap.vV7r(loading, l => l.Item2));
        }

        /// <summary>
        /// 通过名称获取库.
        /// </summary>
        public ugrv.zgrf FindLibraryByName(string name, out bool exists)
        {
            // exists reflects only the worker's remaining queue, not loadingLibraries or the
            // returned library. A caller can get exists false with a non-null library, or exists
            // true with null.
            exists = eVaz.mVap.AV7e(LoadingNames, x => x.name == name);
            return eVaz.mVap.vV7G(GetLibraries(true), library => library.Pgr4() == name);
        }

        /// <summary>
        /// 通过路径获取库与缓存.
        /// </summary>
        public (LibraryCacheInfo, ugrv.zgrf) FindByPath(string path, out bool exists)
        {
            // Searches every cache entry, including those whose library is still null, by
            // SourcePath. Entries with no info are skipped through the null-conditional access.
            exists = eVaz.mVap.AV7e(LoadingNames, x => x.key == path);
            return eVaz.mVap.vV7G(cachedLibraries.Values, x => x.Item1?.SourcePath == path);
        }

        /// <summary>
        /// 通过路径获取库.
        /// </summary>
        public ugrv.zgrf FindLibraryByPath(string path, out bool exists)
        {
            exists = eVaz.mVap.AV7e(LoadingNames, x => x.key == path);
            // Compares each loaded library's kgrl() with the path. exists again comes only from
            // the worker's queue.
            return eVaz.mVap.vV7G(Libraries, library => library != null && library.kgrl().Equals(path));
        }

        /// <summary>
        /// 通过key获取缓存资源.
        /// </summary>
        public LibraryCacheInfo GetCache(string key)
        {
            // Throws KeyNotFoundException for an unknown key, unlike GetCacheInfo, which returns
            // null.
            return cachedLibraries[key].Item1;
        }

        /// <summary>
        /// 没有正在加载的库.
        /// </summary>
        public bool IsIdle
        {
            get
            {
                // Idle means three things at once: no worker is set, no name is marked as loading,
                // and no refresh started by RegisterDownloadedLibrary or LocateLibrary is pending.
                if (loadWorker != null)
                    return false;
                if (loadingLibraries.Count != 0)
                    return false;
                return !isRefreshing;
            }
        }

        /// <summary>
        /// 获取库列表
        /// </summary>
        public IEnumerable<ugrv.zgrf> GetLibraries(bool includeLocal)
        {
            // Builds three groups from Libraries with the predicates DggO, eggM without the
            // built-in names, and !Wggc. Each group passes through vV7r keyed on Name, and the
            // groups are joined in that order. With includeLocal false, the first group is empty.
            var local = !includeLocal
                ? eVaz.mVap.TV64<ugrv.zgrf>()
                : eVaz.mVap.vV7r(eVaz.mVap.CVkx(Libraries, l => l.DggO()), l => l.Name);

            var builtIn = eVaz.mVap.vV7r(eVaz.mVap.CVkx(Libraries, l => l.eggM() && !IsBuiltInLibrary(l.Name)), l => l.Name);

            var others = eVaz.mVap.vV7r(eVaz.mVap.CVkx(Libraries, l => !l.Wggc()), l => l.Name);

            return eVaz.mVap.IV74(eVaz.mVap.IV74(local, builtIn), others);
        }

        /// <summary>
        /// 由文件创建缓存的资源
        /// </summary>
        public LibraryCacheInfo CreateCacheInfo(string path)
        {
            // An empty path gives a default info with SourcePath and Name null and FileType
            // Unknown.
            if (string.IsNullOrEmpty(path))
            {
                return new LibraryCacheInfo();
            }

            // FileInfo is used here only to read the file name.
            var file = new FileInfo(path);

            var info = new LibraryCacheInfo
            {
                SourcePath = path,
                Name = file.Name.Replace(LibraryExtension, ""),
            };

            return info;
        }

        /// <summary>
        /// 源文件是否已不存在.
        /// </summary>
        public static bool IsMissing(object cacheInfo)
        {
            // Cloud libraries are never reported missing, because their SourcePath holds the URL
            // set in RegisterDownloadedLibrary rather than a local path.
            var cache = (LibraryCacheInfo)cacheInfo;
            if (cache.IsCloudLibrary)
                return false;
            if (cache.IsFolder)
                return !Directory.Exists(cache.SourcePath);
            return !File.Exists(cache.SourcePath);
        }

        /// <summary>
        /// 读取缓存文件.
        /// </summary>
        public static IEnumerable<(string, LibraryCacheInfo)> LoadCacheInfos(bool cleanUp = true)
        {
            var caches = new List<(string path, LibraryCacheInfo cache)>();
            // Reads every info file that sits directly in CacheFolder and matches
            // CacheInfoPattern.
            foreach (var file in Directory.GetFiles(CacheFolder, CacheInfoPattern))
            {
                try
                {
                    // ReadCacheInfo throws on malformed fields. The outer catch logs the error and
                    // moves on to the next file.
                    var cache = ReadCacheInfo(file);

                    if (!IsMissing(cache))
                    {
                        // For a file library, the key is the info path with CacheInfoExtension
                        // removed, which is the cached copy beside it. For a folder, the key is
                        // the source directory.
                        var path = !cache.IsFolder ? file.Replace(CacheInfoExtension, "") : cache.SourcePath;
                        caches.Add((path, cache));
                    }
                    else if (cleanUp)
                    {
                        // Deletes the cached copy first and then its info file. Failures are
                        // ignored, and the same pair comes up again on the next load.
                        try
                        {
                            File.Delete(file.Replace(CacheInfoExtension, ""));
                            File.Delete(file);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                }
            }
            // Removing duplicates deletes files, so it runs only when cleanUp allows deleting.
            if (cleanUp) RemoveDuplicateCaches(caches);
            return caches;
        }

        /// <summary>
        /// 移除重复的缓存文件.
        /// </summary>
        private static void RemoveDuplicateCaches(List<(string path, LibraryCacheInfo cache)> caches)
        {
            // Non-cloud entries are grouped by SourcePath and cloud entries by ShortcutId. Only
            // groups with a non-null key and more than one entry count as duplicates.
            var localDuplicates = eVaz.mVap.lVD1(eVaz.mVap.Select(
                eVaz.mVap.CVkx(
                    eVaz.mVap.RV7y(eVaz.mVap.CVkx(caches, x => !x.cache.IsCloudLibrary), x => x.cache.SourcePath),
                    group => group.Key != null && eVaz.mVap.Count((object)group) > 1),
                group => (IEnumerable<(string path, LibraryCacheInfo cache)>)group.Group));

            var cloudDuplicates = eVaz.mVap.lVD1(eVaz.mVap.Select(
                eVaz.mVap.CVkx(
                    eVaz.mVap.RV7y(eVaz.mVap.CVkx(caches, x => x.cache.IsCloudLibrary), x => x.cache.ShortcutId),
                    group => group.Key != null && eVaz.mVap.Count((object)group) > 1),
                group => (IEnumerable<(string path, LibraryCacheInfo cache)>)group.Group));

            foreach (var group in eVaz.mVap.IV74(localDuplicates, cloudDuplicates))
            {
                // previous only marks that the first entry has been seen. The first entry of each
                // group is kept, and every later one is deleted from disk and from caches.
                string previous = null;

                foreach (var item in group)
                {
                    if (previous != null)
                    {
                        try
                        {
                            File.Delete(item.path);
                            File.Delete(item.path + CacheInfoExtension);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                        // Removing from caches changes the list that LoadCacheInfos returns, so
                        // its callers never see the deleted duplicates.
                        caches.Remove(item);
                    }

                    previous = item.path;
                }
            }
        }

        /// <summary>
        /// 登记下载的库.
        /// </summary>
        private void RegisterDownloadedLibrary(string path, string name, Guid userId, string shortcutId, Guid prototypeId, ShortcutFileType type, string url)
        {
            // Looks for an entry with the same ShortcutId so a repeated download overwrites that
            // copy. If there is none, both items are null and CopyToCache picks a new GUID-named
            // path.
            var existing = eVaz.mVap.vV7G(
                eVaz.mVap.lVD1(eVaz.mVap.Select(cachedLibraries, x => (x.Key, x.Value.Item1))),
                x => x.Item2?.ShortcutId == shortcutId);

            // convert is false, so a file that needs conversion is not converted here and
            // CopyToCache reports converted true. The callback runs only when the file is copied:
            // it fills in the cloud fields before the info file is written and registers the
            // entry.
            CopyToCache(path, false, existing.Item1, existing.Item2, out var converted, (cachedFile, cache) =>
            {
                cache.SourcePath = url;
                cache.ShortcutId = shortcutId;
                cache.PrototypeId = prototypeId;
                cache.UserId = userId;
                cache.Name = name;
                cache.FileType = type;
                cachedLibraries.AddOrUpdate(cachedFile, (cache, null), (_, __) => (cache, null));
            });

            // converted false means the download was copied into the cache, or the cache was
            // already newer. Either way the downloaded file is no longer needed.
            if (!converted)
            {
                File.Delete(path);
                return;
            }

            // A file that needs conversion gets an info file next to it in DownloadFolder,
            // carrying the cloud fields. LoadLocalLibraries later reads that info and moves the
            // file into the cache.
            var info = CreateCacheInfo("");
            info.SourcePath = url;
            info.ShortcutId = shortcutId;
            info.PrototypeId = prototypeId;
            info.UserId = userId;
            info.Name = name;
            info.FileType = type;

            var infoFile = Path.Combine(DownloadFolder, Path.GetFileName(path) + CacheInfoExtension);
            WriteCacheInfo(info, infoFile);

            // IsIdle reports false until the ELvl task with RefreshKey completes and its
            // continuation clears the flag.
            isRefreshing = true;

            ClientApp.AppHost.GetInstance().ELvl(new[] { RefreshKey }).ContinueWith(t => isRefreshing = false);
        }

        /// <summary>
        /// 拷贝文件到缓存.
        /// </summary>
        public static (string, LibraryCacheInfo) CopyToCache(object path, bool convert, object cacheFile, object cache, out bool converted, Action<string, LibraryCacheInfo> onCached = null)
        {
            // converted tells callers that the file needed conversion. With convert true the file
            // was converted; with convert false it was left as it is.
            converted = false;

            // Without cacheFile, a new GUID-named path in CacheFolder is used, so each call for an
            // unregistered source creates a fresh slot.
            var target = (string)(cacheFile ?? Path.Combine(CacheFolder, Guid.NewGuid().ToString(GuidFormat) + LibraryExtension));
            var source = (string)path;
            var infoFile = target + CacheInfoExtension;
            var cachedTime = DateTime.MinValue;

            // With no cache info, cachedTime stays MinValue and the source always counts as newer.
            // With cache info, the info file's write time stands for when the copy was made.
            // Example: a source written at 10:05 with an info file from 10:00 is copied again;
            // with an info file from 10:10 nothing is copied and the existing target is returned.
            if (cache != null) cachedTime = File.GetLastWriteTimeUtc(infoFile);

            if (File.GetLastWriteTimeUtc(source) > cachedTime)
            {
                var cached = false;

                // When XVJk returns true, the file is copied as it is; its two out values are
                // discarded.
                if (NVJl.EVJK.XVJk(path, out _, out _))
                {
                    File.Copy(source, target, true);

                    // Any info file lying beside the source is deleted. A failure is only logged
                    // and does not stop the caching.
                    var oldInfoFile = source + CacheInfoExtension;

                    try
                    {
                        if (File.Exists(oldInfoFile)) File.Delete(oldInfoFile);
                    }
                    catch (Exception ex)
                    {
                        LogException(ex);
                    }

                    cached = true;
                }
                else if (convert)
                {
                    cached = true;
                    ConvertLibrary(source, target);
                    converted = true;
                }
                else
                {
                    // With convert false, nothing is written. converted true lets
                    // LoadLocalLibraries set changed.
                    converted = true;
                }

                if (cached)
                {
                    // The new info carries only SourcePath, so fields of the passed cache are
                    // dropped unless onCached fills them. onCached runs before WriteCacheInfo, so
                    // its changes are written to disk.
                    var info = new LibraryCacheInfo
                    {
                        SourcePath = source
                    };
                    cache = info;

                    onCached?.Invoke(target, info);

                    WriteCacheInfo(info, infoFile);
                }
            }

            // Returns the target only if it exists on disk. A conversion that wrote nothing, or a
            // new slot that was never filled, yields (null, null).
            return File.Exists(target) ? (target, (LibraryCacheInfo)cache) : ((string)null, (LibraryCacheInfo)null);
        }

        /// <summary>
        /// 登记库文件夹.
        /// </summary>
        private void RegisterFolder(string dir, List<(string path, LibraryCacheInfo cache)> items, bool reset)
        {
            // Finds an existing registration whose SourcePath equals the directory.
            var (path, info) = eVaz.mVap.vV7G(items, x => x.cache?.SourcePath == dir);

            // A new folder entry gets a GUID-named info file in CacheFolder and is keyed by the
            // directory, with no library yet. Writing that file raises a change that the cache
            // watcher, once started, loads through OnCacheChanged.
            if (info == null)
            {
                var newInfo = CreateCacheInfo(dir);

                var id = Guid.NewGuid().ToString(GuidFormat);
                var cacheName = path ?? Path.Combine(CacheFolder, id + CacheInfoExtension);
                var name = new DirectoryInfo(dir).Name;
                newInfo.IsFolder = true;
                newInfo.Name = name;

                cachedLibraries.AddOrUpdate(dir, (newInfo, null), (_, __) => (newInfo, null));
                WriteCacheInfo(newInfo, cacheName);
                return;
            }

            // An already registered folder is written again only on reset, which rewrites its info
            // file in place and so raises another change.
            if (reset)
            {
                WriteCacheInfo(info, info.CacheFilePath);
            }
        }

        /// <summary>
        /// 加载默认库文件夹与下载文件夹中的库.
        /// </summary>
        public static List<(string, LibraryCacheInfo)> LoadLocalLibraries(bool convert, out bool changed)
        {
            // Starts from the cleaned-up info files in CacheFolder, keyed as LoadCacheInfos
            // returns them. The later steps overwrite entries by key.
            var caches = eVaz.mVap.lVD1(LoadCacheInfos(true));
            var result = new Dictionary<string, LibraryCacheInfo>();
            eVaz.mVap.QV6r(result, eVaz.mVap.Select(caches, x => new KeyValuePair<string, LibraryCacheInfo>(x.Item1, x.Item2)));

            changed = false;

            var files = new List<string>();
            // If the default folder cannot be read, the error is logged and the list stays empty,
            // so the download pass still runs.
            try
            {
                files = !Directory.Exists(Y1pD.T1p7.DefaultLibraryPath)
                    ? new List<string>()
                    : eVaz.mVap.lVD1(FileHelpers.FileUtils.EnumerateFiles(Y1pD.T1p7.DefaultLibraryPath, LibraryExtension, false));
            }
            catch (UnauthorizedAccessException ex)
            {
                global::Logging.Logger.cVzH(ex);
            }

            foreach (var file in files)
            {
                try
                {
                    // Matches an existing cache by source path, so CopyToCache reuses its slot and
                    // compares write times.
                    var found = eVaz.mVap.vV7G(caches, x => x.Item2?.SourcePath == file);

                    // A folder entry is kept under its source directory and is never copied.
                    if (found.Item2 != null && found.Item2.IsFolder)
                    {
                        result[found.Item2.SourcePath] = found.Item2;
                    }
                    else
                    {
                        var (key, info) = CopyToCache(file, convert, found.Item1, found.Item2, out var converted, null);
                        if (key != null)
                        {
                            result[key] = info;
                        }

                        // changed is set only when a file was left unconverted, which is the case
                        // that makes the worker request a refresh.
                        if (converted && !convert) changed = true;
                    }
                }
                catch (Exception ex)
                {
                    global::Logging.Logger.cVzH(ex);
                }
            }

            if (Directory.Exists(DownloadFolder))
            {
                foreach (var file in eVaz.mVap.lVD1(FileHelpers.FileUtils.EnumerateFiles(DownloadFolder, LibraryExtension, false)))
                {
                    var infoFile = file + CacheInfoExtension;

                    // A download without its info file cannot be registered, so it is deleted.
                    if (!File.Exists(infoFile))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(nIy6.ExceptionExtensions.ToDetailedString(ex));
                        }

                        continue;
                    }

                    var downloaded = ReadCacheInfo(infoFile);

                    // Looks up an existing cache by the recorded source, a URL for downloads, so
                    // the same slot is refreshed.
                    var found = eVaz.mVap.vV7G(caches, x => x.Item2?.SourcePath == downloaded.SourcePath);

                    // The callback copies the cloud fields from the download's info onto the new
                    // cache info before it is written.
                    var (key, value) = CopyToCache(file, convert, found.Item1, found.Item2, out var converted, (cachedFile, cache) =>
                    {
                        cache.SourcePath = downloaded.SourcePath;
                        cache.ShortcutId = downloaded.ShortcutId;
                        cache.PrototypeId = downloaded.PrototypeId;
                        cache.UserId = downloaded.UserId;
                        cache.Name = downloaded.Name;
                        cache.FileType = downloaded.FileType;
                    });

                    // The download and its info file are deleted only once a cache copy exists.
                    // Otherwise they stay in place for a later pass, such as one with convert
                    // true.
                    if (key != null)
                    {
                        result[key] = value;

                        try
                        {
                            File.Delete(file);
                            File.Delete(infoFile);
                        }
                        catch (Exception ex)
                        {
                            WriteLog(nIy6.ExceptionExtensions.ToDetailedString(ex));
                        }
                    }

                    if (converted && !convert) changed = true;
                }
            }

            return eVaz.mVap.lVD1(eVaz.mVap.Select(result, x => (x.Key, x.Value)));
        }

        /// <summary>
        /// 转换库文件并另存.
        /// </summary>
        private static void ConvertLibrary(string path, string target)
        {
            // Opens the source read-write and returns without writing target if the load fails.
            // The project name is taken from the file name with LibraryExtension removed, then
            // vymz writes to target and its message is not checked.
            var project = new Jymw.IymE();
            project.nyoM(false);
            if (!project.Load(path, out var message, true, Quaratia.IO.AccessMode.ReadWrite)) return;
            project.gyor().Name = Path.GetFileName(path.Replace(LibraryExtension, ""));
            project.vymz(target, out message);
        }

        /// <summary>
        /// 使用线程加载库.
        /// </summary>
        public void StartLoading(string libraryPath = null)
        {
            // Adds (null, null) placeholders for every library file in the folder from sL5Z(). The
            // worker's TryAdd then keeps them, and LoadAndRegister replaces each one when its
            // library loads.
            foreach (var file in eVaz.mVap.lVD1(FileHelpers.FileUtils.EnumerateFiles(B12G.C123.n12P().sL5Z(), LibraryExtension, false)))
            {
                cachedLibraries.TryAdd(file, (null, null));
            }

            // loadWorker is set before the work item is queued, so IsIdle turns false at once.
            loadWorker = new LibraryLoadWorker { Owner = this };
            ThreadPool.QueueUserWorkItem(_ => RunWorker());
        }

        /// <summary>
        /// 加载出现异常.
        /// </summary>
        private void OnLoadFailed(Exception exception)
        {
            // Logs the full exception chain and then shows a resource message through u12S.
            LogException(exception);
            B12G.C123.u12S(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(48954)));
        }

        /// <summary>
        /// 执行后台线程加载.
        /// </summary>
        private void RunWorker()
        {
            try
            {
                // An exception escaping the worker is posted through gLpN to OnLoadFailed, so the
                // failure is reported through the same gLpN dispatch as completion.
                loadWorker.WLuC();
            }
            catch (Exception e)
            {
                B12G.C123.O127().gLpN(new rVaK.dVau(() => OnLoadFailed(e)), true);
            }
        }

        private void OnWorkerCompleted()
        {
            // Clearing loadWorker here is what lets IsIdle become true and LoadingNames go empty.
            loadWorker = null;
            librariesLoadedHandlers.Raise(this, EventArgs.Empty);
        }

        private static void LogException(Exception exception)
        {
            try
            {
                // Writes the message and stack trace, then each inner exception in full with a
                // level counter starting at 0. Any failure while logging is swallowed, so logging
                // never throws to callers.
                var builder = new StringBuilder();
                builder.AppendLine(exception.Message);
                builder.AppendLine(exception.StackTrace);
                var inner = exception.InnerException;
                var level = 0;
                while (inner != null)
                {
                    builder.AppendLine(lLQ0.ELQe.ULf1(49018) + level.ToString());
                    builder.AppendLine(inner.ToString());
                    level = level + 1;
                    inner = inner.InnerException;
                }
                WriteLog(builder.ToString());
            }
            catch
            {
                // ignored
            }
        }

        private static void WriteLog(string text)
        {
            try
            {
                // Opens the log in append mode, so entries accumulate. Each entry starts with the
                // current tick count wrapped in two copies of the same resolved marker.
                using (var writer = new StreamWriter(Path.Combine(B12G.C123.O127().HL2Q().AppTemporaryPath, lLQ0.ELQe.ULf1(49056)), true))
                {
                    writer.Write(lLQ0.ELQe.ULf1(2700) + DateTime.Now.Ticks.ToString() + lLQ0.ELQe.ULf1(2700));
                    writer.Write(text);
                    writer.Flush();
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// 加载库文件夹.
        /// </summary>
        private static ugrv.zgrf LoadFolderLibrary(string path)
        {
            // Returns null when LoadLibrary reports false, and LoadAndRegister then treats the
            // load as failed.
            var library = new OgrV.lgrc(path);
            if (!library.LoadLibrary()) return null;
            return library;
        }

        /// <summary>
        /// 库文件变化.
        /// </summary>
        private void OnLibraryFileChanged(object sender, V15o.N15m<string> e)
        {
            // The change is ignored unless NL2X() is true.
            if (!B12G.C123.O127().NL2X()) return;

            var (cache, library) = FindByPath(e.Value, out _);
            if (cache == null)
            {
                // A change for a path with no cache entry unhooks and disposes its watcher and
                // removes it from the map, so that path is no longer watched.
                if (fileWatchers.TryGetValue(e.Value, out var watcher))
                {
                    if (watcher != null)
                    {
                        watcher.ygrx(new EventHandler<V15o.N15m<string>>(OnLibraryFileChanged));
                        watcher.Dispose();
                    }
                    fileWatchers.Remove(e.Value);
                }
            }
            else if (library != null)
            {
                // When sggy() is true, the source is queried again. The library is relocated with
                // reload true, which skips the already-loaded check in LocateLibrary, only if a
                // download URL comes back.
                if (library.sggy())
                {
                    var response = RequestLibrarySource(cache, out _);
                    if (response != null && response.Payload.Item1 != null)
                    {
                        Locate(cache, library.Name, false, true, false);
                    }
                }
                else if (library.Hgrp() && Directory.Exists(library.kgrl()) || File.Exists(library.kgrl()))
                {
                    // This reads as (Hgrp() and the directory exists) or the file exists, since &&
                    // binds tighter than ||. A source that still exists is relocated as local with
                    // reload false, and folders are reset.
                    Locate(cache, library.Name, true, false, library.Hgrp());
                }
                else
                {
                    // When the source is gone, UnloadLibrary deletes the info file, and the cache
                    // watcher's Deleted handler handles the rest.
                    UnloadLibrary(library);
                }
            }

            if (cache != null && cache.Name != null)
            {
                // The loading mark keyed by cache.Name is removed after any Locate call above has
                // run.
                loadingLibraries.TryRemove(cache.Name, out _);
            }
        }

        /// <summary>
        /// 打开库.
        /// </summary>
        private static ugrv.zgrf OpenLibrary(
            string uri,
            string path,
            bool isCloud = true,
            ///是否为只读.
            bool isReadOnly = false,
            bool silent = false,
            ShortcutFileType fileType = ShortcutFileType.Unknown,
            string name = null,
            string shortcutId = null)
        {
            // Loads the project read-only. Any non-empty message aborts the open even when Load
            // returned true, and the message is shown unless silent is set.
            var project = new Jymw.IymE();
            project.nyoM(false);
            var loaded = project.Load(uri, out var message, false, Quaratia.IO.AccessMode.Read);

            if (!string.IsNullOrEmpty(message))
            {
                if (!silent)
                {
                    B12G.C123.X12Z(message, null);
                }
                return null;
            }

            if (!loaded)
            {
                return null;
            }

            if (name != null)
            {
                project.gyor().Name = name;
            }

            // The library is built with the read-only and cloud flags and with both uri and path.
            // rggg gets true only for a local, writable library.
            var library = new OgrL.Fgrq(isReadOnly, isCloud, uri, path);

            library.rggg(!isCloud && !isReadOnly);

            // Name falls back to Vgr0(uri) when none is given.
            library.Name = EVXj.StringExtensions.IsNotNullOrEmpty(name) ? name : ugrv.zgrf.Vgr0(uri);
            library.pggj = fileType;
            library.lggb = shortcutId;

            if (isReadOnly)
            {
                // A read-only library's name is passed through UIVh after the fallback above.
                library.Name = AIVB.sIVi.UIVh(library.Name);
            }

            library.LoadLibrary(project);
            return library;
        }

        /// <summary>
        /// 加载缓存的库文件.
        /// </summary>
        private ugrv.zgrf LoadCachedLibrary(string path, bool silent = false)
        {
            // With no cache info, as for a placeholder, the file is opened as local, read-only and
            // silent, using path as both uri and source.
            var cache = GetCacheInfo(path);
            if (cache == null)
            {
                ///无资源项的情况如缓存文件损坏等情况.
                return OpenLibrary(path, path, false, true, true);
            }

            if (cache.IsFolder)
            {
                // A folder whose directory no longer exists yields null instead of an attempt to
                // load it.
                return Directory.Exists(path) ? LoadFolderLibrary(path) : null;
            }

            var name = cache.Name;
            if (EVXj.StringExtensions.IsNullOrEmpty(name))
            {
                // With no recorded name, the name comes from the source file name with
                // LibraryExtension removed.
                name = Path.GetFileName(cache.SourcePath).Replace(LibraryExtension, "");
            }

            // The cached copy at path is what gets loaded. SourcePath is passed along as the
            // library's source, together with the cloud flag, read-only flag and shortcut id from
            // the cache.
            return OpenLibrary(path, cache.SourcePath, cache.IsCloudLibrary, cache.IsReadOnly, silent, cache.FileType, name, cache.ShortcutId);
        }

        /// <summary>
        /// 获取缓存信息.
        /// </summary>
        private LibraryCacheInfo GetCacheInfo(string path)
        {
            // When the key is missing, TryGetValue leaves value at its default, so Item1 is null
            // instead of throwing.
            cachedLibraries.TryGetValue(path, out var value);
            return value.Item1;
        }

        /// <summary>
        /// 记录缓存.
        /// </summary>
        private static void WriteCacheInfo(LibraryCacheInfo cache, string path)
        {
            // The argument order matches the indices ReadCacheInfo reads: 0 SourcePath, 1 Name, 2
            // FileType as int, 3 ShortcutId, 4 PrototypeId, 5 IsFolder, 6 UserId. Change both
            // methods together.
            var content = string.Format(lLQ0.ELQe.ULf1(49088), new object[]
            {
                cache.SourcePath, cache.Name, (int)cache.FileType, cache.ShortcutId, cache.PrototypeId, cache.IsFolder, cache.UserId
            });

            var dir = new FileInfo(path).DirectoryName;

            // Creates the target folder when needed, so DownloadFolder can be written before it
            // exists.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);

            // CacheFilePath is set before writing, so OnCacheDeleted and UnloadLibrary can later
            // find the entry by this path.
            cache.CacheFilePath = path;

            // File.CreateText overwrites an existing info file, which is what the reset in
            // RegisterFolder relies on.
            using (var writer = File.CreateText(path))
            {
                writer.Write(content);
            }
        }

        /// <summary>
        /// 获取缓存明细.
        /// </summary>
        public static LibraryCacheInfo ReadCacheInfo(object file)
        {
            // Splits on tab and reads the fields by position. bool.Parse, long.Parse and
            // Guid.Parse throw on malformed text; LoadCacheInfos logs that per file and
            // OnCacheChanged retries.
            var parts = File.ReadAllText((string)file).Split('\t');

            var cache = new LibraryCacheInfo
            {
                SourcePath = parts[0],
            };

            // With fewer than five fields only SourcePath is set, leaving Name null and FileType
            // Unknown. A sixth field adds IsFolder, and UserId is read only when VV6S(parts, 6) is
            // true.
            if (parts.Length >= 5)
            {
                if (parts.Length >= 6)
                {
                    cache.IsFolder = bool.Parse(parts[5]);

                    if (eVaz.mVap.VV6S(parts, 6))
                    {
                        cache.UserId = Guid.Parse(parts[6]);
                    }
                }

                cache.Name = parts[1];
                // FileType is parsed as a long and narrowed to int before the enum cast.
                cache.FileType = (ShortcutFileType)(int)long.Parse(parts[2]);
                cache.ShortcutId = parts[3];
                cache.PrototypeId = Guid.Parse(parts[4]);
            }

            // LastWriteTime becomes the info file's own write time, which is the value
            // OnCacheChanged compares to decide whether to read the file again.
            cache.LastWriteTime = File.GetLastWriteTimeUtc((string)file);
            cache.CacheFilePath = (string)file;

            return cache;
        }

        /// <summary>
        /// 是内置库文件.
        /// </summary>
        public static bool IsBuiltInLibraryPath(object path)
        {
            // Casts to string, so a non-string argument throws InvalidCastException.
            return Regex.IsMatch((string)path, builtInLibraryPattern);
        }

        /// <summary>
        /// 定位文件.
        /// </summary>
        public void Locate(LibraryCacheInfo cache, string name, bool local, bool reload, bool reset = false)
        {
            // Forwards the cache's source, type, shortcut id and user id, with the caller choosing
            // local, reload and reset.
            LocateLibrary(cache.SourcePath, name, cache.FileType, cache.ShortcutId, cache.UserId, local, reload, reset);
        }

        /// <summary>
        /// 通过文件定位.
        /// </summary>
        public void LocateLibrary(string sourceUri, string name, ShortcutFileType projectType = ShortcutFileType.Unknown, string shortcutId = null, Guid userId = default(Guid), bool local = false, bool reload = false, bool reset = false)
        {
            // Only non-local calls with an Unknown type check that the source file exists; the
            // message they show includes the path.
            if (!local && projectType == ShortcutFileType.Unknown)
            {
                if (!File.Exists(sourceUri))
                {
                    B12G.C123.X12Z(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49306) + sourceUri + lLQ0.ELQe.ULf1(49328)), null);
                    return;
                }
            }

            // A name already in loadingLibraries makes the call do nothing, so repeated locates of
            // one name are dropped until the mark is cleared.
            if (loadingLibraries.ContainsKey(name))
            {///加载中.
                return;
            }

            if (!reload)
            {
                // Without reload, the call stops when a cloud cache, or a library with sggy()
                // true, already has the same shortcut id.
                foreach (var (cache, library) in eVaz.mVap.CVkx(eVaz.mVap.lVD1(cachedLibraries.Values), x => x.Item1 != null))
                {
                    if (cache.IsCloudLibrary && cache.ShortcutId == shortcutId)
                    {
                        return;
                    }

                    if (library != null && library.sggy() && library.lggb == shortcutId)
                    {
                        return;
                    }
                }
            }

            // Sources starting with the resolved prefix are downloaded on a thread-pool thread.
            // The loading mark is removed when DownloadLibrary returns false.
            if (sourceUri.StartsWith(lLQ0.ELQe.ULf1(49472)))
            {
                loadingLibraries.TryAdd(name, new object());
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    if (!DownloadLibrary(sourceUri, projectType, shortcutId, userId, null, out _))
                    {
                        loadingLibraries.TryRemove(name, out _);
                    }
                });
                return;
            }

            if (Directory.Exists(sourceUri))
            {//库文件夹
                // A directory is marked as loading and registered through RegisterFolder. The mark
                // is cleared when the watcher loads it or the load fails.
                loadingLibraries.TryAdd(name, new object());

                var items = eVaz.mVap.lVD1(eVaz.mVap.Select(cachedLibraries, x => (x.Key, x.Value.Item1)));
                RegisterFolder(sourceUri, items, reset);
                return;
            }

            // A cached entry whose LastWriteTime is later than the source file's means the cache
            // is current. Nothing is done, and no loading mark is added.
            var lastWrite = File.GetLastWriteTimeUtc(sourceUri);
            var existing = FindByPath(sourceUri, out _).Item1;
            if (existing != null && existing.LastWriteTime > lastWrite)
            {
                return;
            }

            loadingLibraries.TryAdd(name, new object());

            // Files that need no conversion are copied straight into CacheFolder, reusing the slot
            // of any cache with the same source. The callback registers the entry, and the info
            // file write lets the cache watcher load it.
            if (NVJl.EVJK.XVJk(sourceUri, out _, out _))
            {
                var found = eVaz.mVap.vV7G(
                    eVaz.mVap.lVD1(eVaz.mVap.Select(cachedLibraries, x => (x.Key, x.Value.Item1))),
                    x => x.Item2?.SourcePath == sourceUri);

                CopyToCache(sourceUri, false, found.Item1, found.Item2, out _, (file, cache) =>
                {
                    cachedLibraries.AddOrUpdate(file, (cache, null), (_, __) => (cache, null));
                });
                return;
            }

            ///需要转换的文件.
            var info = CreateCacheInfo(sourceUri);

            // Other files are copied under a new GUID name into DownloadFolder, with an info file
            // holding only the source path and name. They are handled on a later
            // LoadLocalLibraries pass, not here.
            var cacheFile = Guid.NewGuid().ToString(GuidFormat) + LibraryExtension;

            var cachedFile = Path.Combine(DownloadFolder, cacheFile);

            var cacheInfoFile = cachedFile + CacheInfoExtension;

            if (!Directory.Exists(DownloadFolder)) Directory.CreateDirectory(DownloadFolder);

            File.Copy(sourceUri, cachedFile);

            WriteCacheInfo(info, cacheInfoFile);

            // IsIdle stays false until the ELvl refresh task completes.
            isRefreshing = true;

            ClientApp.AppHost.GetInstance().ELvl(new[] { RefreshKey }).ContinueWith(t => { isRefreshing = false; });
        }

        /// <summary>
        /// 是否已缓存该源文件.
        /// </summary>
        public bool Contains(string sourceUri)
        {
            // Matches by exact string equality against SourcePath, ignoring entries that have no
            // cache info.
            return eVaz.mVap.AV7e(cachedLibraries.Values, x => x.Item1 != null && x.Item1.SourcePath.Equals(sourceUri));
        }

        /// <summary>
        /// 查询源文件.
        /// </summary>
        public static RpResponseObject<Tuple<string, Guid, string>> RequestLibrarySource(object cacheInfo, out string msg)
        {
            var cache = (LibraryCacheInfo)cacheInfo;
            // Casts its argument to LibraryCacheInfo and passes the cache's source, user,
            // shortcut, prototype and type fields.
            return QueryLibrarySource(cache.SourcePath, cache.UserId, cache.ShortcutId, cache.PrototypeId, cache.FileType, out msg);
        }

        /// <summary>
        /// 请求源文件.
        /// </summary>
        public static RpResponseObject<Tuple<string, Guid, string>> QueryLibrarySource(object path, Guid userId, object shortcutId, Guid prototypeId, ShortcutFileType projectType, out string msg)
        {
            // Host-library users go to the cloud endpoint. All others go to the team endpoint for
            // the path's host.
            var rsp = !yrjO.CloudLibsPool.IsHostLib(userId)
                ? RequestTeamLibrarySource(path, userId, shortcutId, prototypeId, projectType)
                : RequestCloudLibrarySource(shortcutId, prototypeId, projectType);

            // On failure, msg gets a no-response text, a type-mismatch text naming the shortcut
            // id, or the server's LocalMessage, and null is returned. On success msg is null.
            if (rsp == null || !rsp.success)
            {
                if (rsp == null)
                {
                    msg = SIc5.eIcP.AIc8(ValderoErrorType.ServerNoResponse, "", "");
                }
                else if (rsp.ErrorType == ValderoErrorType.ShortcutTypeMissMatch)
                {
                    msg = SIc5.eIcP.AIc8(ValderoErrorType.ShortcutTypeMissMatch, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49484)), (string)shortcutId);
                }
                else
                {
                    msg = rsp.LocalMessage;
                }

                return null;
            }

            msg = null;
            return rsp;
        }

        /// <summary>
        /// 下载云端库.
        /// </summary>
        public bool DownloadLibrary(string sourceUri, ShortcutFileType type, string shortcutId, Guid userId, Action onFinished, out string message)
        {
            message = "";
            var name = "";

            // The prototype id of any existing cache with the same ShortcutId is sent with the
            // query. With no such cache, Guid.Empty is sent.
            var existing = eVaz.mVap.vV7G(cachedLibraries.Values, x => x.Item1?.ShortcutId == shortcutId).Item1;
            var prototypeId = existing != null ? existing.PrototypeId : Guid.Empty;

            // An Unknown type never downloads: a match of MatchesRegex5Or7 returns false with a
            // message, an existing directory returns true, and anything else returns false.
            // onFinished is invoked before every return.
            if (type == ShortcutFileType.Unknown)
            {
                if (FileHelpers.FileUtils.MatchesRegex5Or7(sourceUri))
                {
                    onFinished?.Invoke();
                    message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49762));
                    return false;
                }

                if (Directory.Exists(sourceUri))
                {
                    onFinished?.Invoke();
                    return true;
                }

                onFinished?.Invoke();
                return false;
            }

            var uri = new tUrH.yUr9(sourceUri);
            // Built from the scheme part returned by NUrd() and the host. The same host value
            // prefixes the source recorded for the download.
            var host = uri.NUrd() + lLQ0.ELQe.ULf1(49502) + uri.Host;

            // The file name joins the URL's file name, the current tick count and
            // LibraryExtension, so repeated downloads of one URL do not overwrite each other.
            var cacheFile = Path.Combine(DownloadFolder, string.Format(lLQ0.ELQe.ULf1(49512), FileHelpers.FileUtils.UrlFileName(sourceUri, false), DateTime.Now.Ticks, LibraryExtension));

            // Only Lib and TeamLib types are downloaded. Other known types return false with a
            // message.
            if (type != ShortcutFileType.Lib && type != ShortcutFileType.TeamLib)
            {
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49696));
                onFinished?.Invoke();
                return false;
            }

            var response = QueryLibrarySource(sourceUri, userId, shortcutId, prototypeId, type, out message);
            if (response == null)
            {
                if (!string.IsNullOrEmpty(message))
                {
                    WriteLog(message);
                }
                onFinished?.Invoke();
                return false;
            }

            // The payload is read as Item1 the download URL, Item2 the prototype id and Item3 the
            // library name.
            name = response.Payload.Item3;
            var downloadUrl = response.Payload.Item1;
            if (downloadUrl == null)
            {
                onFinished?.Invoke();
                return false;
            }

            CookieContainer cookies = null;
            // TeamLib downloads carry the account token as a cookie. The account is found by
            // userId, or by the source URI when userId is empty. Lib downloads send no cookies.
            if (type == ShortcutFileType.TeamLib)
            {
                var account = userId == Guid.Empty
                    ? yUsD.YUs7.wU9N(sourceUri, false, true)
                    : yUsD.YUs7.IU9x(userId, true);
                if (account != null)
                {
                    cookies = new CookieContainer();
                    Sitemap.CloudServices.CloudServiceHttp.AddTokenCookie(cookies, account);
                }
            }

            // A false result and a WebException produce the same message. Exceptions of other
            // types propagate to the caller.
            try
            {
                if (!Sitemap.CloudServices.CloudServiceHttp.DownloadFile(downloadUrl, cacheFile, false, cookies))
                {
                    message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49536));
                    onFinished?.Invoke();
                    return false;
                }
            }
            catch (WebException ex)
            {
                global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(49632));
                global::Logging.Logger.cVzH(ex);
                message = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49536));
                onFinished?.Invoke();
                return false;
            }

            if (!string.IsNullOrEmpty(message))
            {
                WriteLog(message);
                onFinished?.Invoke();
                return false;
            }

            // The prototype id returned by the server replaces the cached one, and the recorded
            // source becomes host plus a resolved separator plus shortcutId.
            prototypeId = response.Payload.Item2;
            RegisterDownloadedLibrary(cacheFile, name, userId, shortcutId, prototypeId, type, host + lLQ0.ELQe.ULf1(28644) + shortcutId);
            onFinished?.Invoke();
            return false;
        }

        /// <summary>
        /// 更新已打开的库并重新监听.
        /// </summary>
        public void UpdateOpenedLibraries(IEnumerable<ugrv.zgrf> libraries, bool restart = false)
        {
            // Collects sgrk() of the current group members and kgrl() of the new libraries, both
            // filtered with DggO. ULu2 is then called on the watcher of each path that wVks
            // returns for the two lists.
            var current = eVaz.mVap.lVD1(eVaz.mVap.Select(eVaz.mVap.gVkc(LibraryGroup.orXl(), c => c.DggO()), c => c.sgrk()));
            var updated = eVaz.mVap.lVD1(eVaz.mVap.Select(eVaz.mVap.gVkc(libraries, c => c.DggO()), c => c.kgrl()));

            foreach (var path in eVaz.mVap.wVks(current, updated))
            {
                if (fileWatchers.TryGetValue(path, out var watcher))
                {
                    watcher.ULu2();
                }
            }

            // The group is replaced through CrXa before StartWatching runs, so watchers are set up
            // for the new members.
            LibraryGroup.CrXa(libraries);
            StartWatching(restart);
        }

        /// <summary>
        /// 开启库文件监听.
        /// </summary>
        private void StartWatching(bool restart)
        {
            foreach (var library in eVaz.mVap.gVkc(LibraryGroup.orXl(), c => c.DggO()))
            {
                // Hgrp() libraries are watched at sgrk(). Others are watched at the SourcePath of
                // their cache entry, looked up by kgrl() with the indexer, which throws when the
                // key is absent.
                var path = library.Hgrp() ? library.sgrk() : cachedLibraries[library.kgrl()].Item1.SourcePath;

                // Each path gets one watcher, which is created once and reused. Start runs on
                // every call and receives restart unchanged.
                if (!fileWatchers.TryGetValue(path, out var watcher))
                {
                    watcher = egxJ.pgx8.Kgx2(path);
                    watcher.ggxz(new EventHandler<V15o.N15m<string>>(OnLibraryFileChanged));
                    fileWatchers[path] = watcher;
                }

                watcher.Start(restart);
            }
        }

        public void Refresh()
        {
        }

        /// <summary>
        /// 加载库并登记.
        /// </summary>
        private void LoadAndRegister(string path, LibraryCacheInfo cache)
        {
            // Loaded silently, so errors during the background load show no message.
            var library = LoadCachedLibrary(path, true);

            if (library == null)
            {
                // On failure, the loading mark is cleared by the cache name or by the file name
                // without extension, so a later locate of that name is not blocked.
                var name = cache?.Name ?? Path.GetFileNameWithoutExtension(path);
                if (EVXj.StringExtensions.IsNotNullOrEmpty(name))
                {
                    loadingLibraries.TryRemove(name, out _);
                }
                return;
            }

            // The key matches the one RegisterFolder and CopyToCache use: the source directory for
            // folders, the cached file path otherwise.
            var key = (cache?.IsFolder ?? false) ? cache.SourcePath : path;

            // AddOrUpdate replaces any placeholder under the key with the cache info and its
            // loaded library.
            cachedLibraries.AddOrUpdate(key, (cache, library), (_, __) => (cache, library));

            // The mark is removed by the library's Name.
            loadingLibraries.TryRemove(library.Name, out _);

            // LibraryLocated is raised through gLpN with false, while the completion and removal
            // notifications pass true.
            B12G.C123.O127().gLpN(new rVaK.dVau(() => libraryLocatedHandlers.vIyi(this, new hrA2.frAJ(library))), false);
        }

        /// <summary>
        /// 开启缓存文件监听.
        /// </summary>
        private void StartCacheWatcher()
        {
            // Watches only files matching CacheInfoPattern directly in CacheFolder. Created is not
            // handled, so a new info file is picked up through the Changed event that writing it
            // raises.
            cacheWatcher = new FileSystemWatcher(CacheFolder, CacheInfoPattern);
            cacheWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
            cacheWatcher.Deleted += OnCacheDeleted;
            cacheWatcher.Changed += OnCacheChanged;
            cacheWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// 关闭缓存文件监听.
        /// </summary>
        private void StopCacheWatcher()
        {
            // Safe to call repeatedly, because it returns when no watcher is set.
            if (cacheWatcher == null) return;
            cacheWatcher.EnableRaisingEvents = false;
            cacheWatcher.Deleted -= OnCacheDeleted;
            cacheWatcher.Changed -= OnCacheChanged;
            cacheWatcher.Dispose();
            cacheWatcher = null;
        }

        /// <summary>
        /// 修改文件事件，重新读取.
        /// </summary>
        private void OnCacheChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Retry with 3 retries and a 1000 ms delay runs the action up to four times, about
                // a second apart, so a read that throws while the file is still being written is
                // tried again. The last failure reaches the catch below and is logged.
                Retry(() =>
                {
                    LibraryCacheInfo cache;

                    var lastWrite = File.GetLastWriteTimeUtc(e.FullPath);
                    // The library key is the info path with CacheInfoExtension removed, which is
                    // the cached copy beside it.
                    var path = e.FullPath.Replace(CacheInfoExtension, "");

                    ///校验库文件是否已经修改.
                    if (cachedLibraries.TryGetValue(path, out var existing) && existing.Item1.LastWriteTime >= lastWrite)
                    {
                        // If the known entry is at least as new as the info file, the file is not
                        // read again. Setting LastWriteTime to now keeps the entry newer than this
                        // write for later events.
                        existing.Item1.LastWriteTime = DateTime.UtcNow;
                        cache = existing.Item1;
                    }
                    else
                    {
                        // Otherwise the info is read again and registered with no library, under
                        // the source directory for folders.
                        cache = ReadCacheInfo(e.FullPath);
                        var key = cache.IsFolder ? cache.SourcePath : path;
                        cachedLibraries.AddOrUpdate(key, (cache, null), (_, __) => (cache, null));
                    }

                    var toLoad = cache.IsFolder ? cache.SourcePath : path;

                    // Both branches load and register the library again, so every handled change
                    // reloads it.
                    LoadAndRegister(toLoad, cache);

                    // LoadAndRegister has already raised LibraryLocated on success. This raises it
                    // once more with the FindLibraryByPath result, which is null when the load
                    // failed.
                    B12G.C123.O127().gLpN(new rVaK.dVau(() => libraryLocatedHandlers.vIyi(this, new hrA2.frAJ(FindLibraryByPath(toLoad, out _)))), true);
                }, 3, 1000);
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
        }

        private static void Retry(Action action, int retries = 3, int delay = 0)
        {
            if (action == null)
            {
                // A null action throws at once instead of being retried.
                throw new ArgumentNullException(lLQ0.ELQe.ULf1(49852));
            }

            while (true)
            {
                try
                {
                    action();
                    return;
                }
                catch
                {
                    // retries counts the attempts left after the first. With retries 3, the fourth
                    // failure is rethrown with throw; so the original stack trace is kept.
                    if (retries <= 0)
                    {
                        throw;
                    }

                    if (delay > 0)
                    {
                        Thread.Sleep(delay);
                    }
                }

                retries = retries - 1;
            }
        }

        /// <summary>
        /// 文件移除.
        /// </summary>
        private void OnCacheDeleted(object sender, FileSystemEventArgs e)
        {
            // Finds the entry by CacheFilePath, so only info files registered through
            // ReadCacheInfo or WriteCacheInfo are matched.
            var info = eVaz.mVap.vV7G(cachedLibraries.Values, x => x.Item1?.CacheFilePath == e.FullPath).Item1;
            if (info == null) return;

            // Uses the same key rule as the load paths: source directory for folders, cached copy
            // path otherwise.
            var path = info.IsFolder ? info.SourcePath : e.FullPath.Replace(CacheInfoExtension, "");

            // TryRemove makes a second delete event for the same file do nothing.
            if (!cachedLibraries.TryRemove(path, out var removed)) return;

            // Handlers are notified first, then the library is disposed, then the cached copy is
            // deleted. For a folder the path is a directory, for which File.Exists returns false,
            // so the directory itself is never deleted.
            RaiseLibraryRemoved();
            removed.Item2?.Dispose();

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                // Stops and disposes the watcher for the source path and drops it from the map.
                // Failures here are swallowed.
                var watcher = eVaz.mVap.bV6M(fileWatchers, removed.Item1.SourcePath, null);
                watcher.ULu2();
                watcher.Dispose();
                fileWatchers.Remove(info.SourcePath);
            }
            catch
            {
                // ignored
            }
        }

        private void RaiseLibraryRemoved()
        {
            // Raised through gLpN with true, like the completion notification.
            B12G.C123.O127().gLpN(new rVaK.dVau(NotifyLibraryRemoved), true);
        }

        private void NotifyLibraryRemoved()
        {
            libraryRemovedHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// 移除库的缓存文件.
        /// </summary>
        public void UnloadLibrary(ugrv.zgrf customLib)
        {
            // Deletes only the info file: for non-folders it is the key plus CacheInfoExtension,
            // for folders the recorded CacheFilePath. When the cache watcher is running, its
            // Deleted handler then removes the entry, disposes the library and deletes the cached
            // copy.
            var key = customLib.kgrl();
            if (cachedLibraries.TryGetValue(key, out _))
            {
                var cacheFile = !customLib.Hgrp() ? key + CacheInfoExtension : cachedLibraries[key].Item1.CacheFilePath;

                try
                {
                    if (File.Exists(cacheFile))
                    {
                        File.Delete(cacheFile);
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// 设置库所属的文档.
        /// </summary>
        public void SetDesignDocument(dIDy.DesignDocument document)
        {
            // Locks the manager instance while assigning the document to each loaded library.
            lock (this)
            {
                foreach (var library in Libraries)
                {
                    library.DesignDocument = document;
                }
            }
        }

        public void BeginTask(string task)
        {
        }

        public void EndTask(string task)
        {
        }

        internal static RpResponseObject<Tuple<string, Guid, string>> RequestTeamLibrarySource(object path, Guid userId, object shortcutId, Guid prototypeId, ShortcutFileType type)
        {
            var uri = new tUrH.yUr9((string)path);
            var host = uri.NUrd() + lLQ0.ELQe.ULf1(49502) + uri.Host;

            // The account is looked up by userId when one is given, otherwise by the path.
            var account = userId != Guid.Empty
                ? yUsD.YUs7.IU9x(userId, true)
                : yUsD.YUs7.wU9N(path, false, true);

            // With no account, a failed response naming the host is returned instead of null, so
            // QueryLibrarySource reports its LocalMessage.
            if (account == null)
            {
                var failed = new RpResponseObject<Tuple<string, Guid, string>>();
                failed.message = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(50184), new object[] { host });
                failed.success = false;
                return failed;
            }

            // Sends the token, shortcut id, prototype id and the type as an invariant-culture
            // integer.
            var parameters = new VVJB.cVJj<string, string>();
            parameters[lLQ0.ELQe.ULf1(50256)] = account.Token;
            parameters[lLQ0.ELQe.ULf1(50270)] = (string)shortcutId;
            parameters[lLQ0.ELQe.ULf1(50290)] = prototypeId.ToString();
            parameters[lLQ0.ELQe.ULf1(50320)] = ((int)type).ToString(CultureInfo.InvariantCulture);

            return Sitemap.CloudServices.CloudServiceHttp.CallApi<Tuple<string, Guid, string>>(lLQ0.ELQe.ULf1(50352), parameters, account, lLQ0.ELQe.ULf1(50402), false, false, false, null, false, null);
        }

        internal static RpResponseObject<Tuple<string, Guid, string>> RequestCloudLibrarySource(object shortcutId, Guid prototypeId, ShortcutFileType type)
        {
            // Sends the same shortcut, prototype and type fields as the team request, but without
            // a token.
            var parameters = new VVJB.cVJj<string, string>();
            parameters[lLQ0.ELQe.ULf1(50270)] = (string)shortcutId;
            parameters[lLQ0.ELQe.ULf1(50290)] = prototypeId.ToString();
            parameters[lLQ0.ELQe.ULf1(50320)] = ((int)type).ToString(CultureInfo.InvariantCulture);

            var response = Sitemap.CloudServices.CloudServiceHttp.Post<RpResponseObject<Tuple<string, Guid, string>>>(Sitemap.CloudServices.CloudServiceHttp.Server + lLQ0.ELQe.ULf1(50424), parameters, null, null, true, false, null);
            // A null response becomes a failure with ServerNoResponse, so QueryLibrarySource never
            // gets null from this path and reports the response's LocalMessage.
            if (response == null)
            {
                response = new RpResponseObject<Tuple<string, Guid, string>>();
                response.success = false;
                response.Payload = null;
                response.ErrorType = ValderoErrorType.ServerNoResponse;
            }

            return response;
        }
    }
}
