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
using GAS;

namespace Abw
{
	public class NbW : IDisposable
	{
		private readonly Nnt.PnD libraryList;
		private LibraryLoadTask loadTask;
		private bool isConverting;
		private static readonly object syncRoot;
		private static bool isEnabled;
		private FileSystemWatcher cacheWatcher;
		private ConcurrentDictionary<string, (CZ3, FAn)> libraries;
		private ConcurrentDictionary<string, object> pendingNames;
		public static readonly string hjYp;
		public static readonly string kjYv;
		public static readonly string KjYX;
		public static readonly string ijYB;
		public static readonly string djYb;
		public static readonly string OjYN;
		public static readonly string HjY0;
		public static readonly List<string> vjYC;
		private static readonly string defaultNamePattern;
		private readonly WeakEvents.WeakEvent<wb2.ItemEventArgs> libraryLoaded;
		private readonly WeakEvents.WeakEvent<EventArgs> loadCompleted;
		private readonly Dictionary<string, OAr.PAy> fileWatchers;
		private readonly WeakEvents.WeakEvent<EventArgs> librariesChanged;

		static NbW()
		{
			syncRoot = new object();
			hjYp = Path.Combine(B7o.O78.Dq5B().AppTemporaryPath, fraD.xraI.qESJ(51142));
			kjYv = Path.Combine(hjYp, fraD.xraI.qESJ(51158));
			KjYX = DfF.nf1.i2JE(fraD.xraI.qESJ(51176));
			ijYB = DfF.nf1.i2JE(fraD.xraI.qESJ(51206));
			djYb = DfF.nf1.i2JE(fraD.xraI.qESJ(51224));
			OjYN = DfF.nf1.i2JE(fraD.xraI.qESJ(51236));
			HjY0 = DfF.nf1.i2JE(fraD.xraI.qESJ(51250));
			vjYC = new List<string> { KjYX, ijYB, djYb, OjYN, HjY0 };
			defaultNamePattern = string.Concat(new string[]
			{
				fraD.xraI.qESJ(51290), ijYB, fraD.xraI.qESJ(51384), djYb, fraD.xraI.qESJ(51384), OjYN, fraD.xraI.qESJ(51384), HjY0, fraD.xraI.qESJ(51390)
			});
		}

		public Nnt.PnD tjYS()
		{
			return libraryList;
		}

		public static bool zjYy()
		{
			return isEnabled;
		}

		private static void SetEnabled(bool value)
		{
			isEnabled = value;
		}

		public IEnumerable<FAn> BjYd()
		{
			IEnumerable<FAn> loaded = FHt.jHD.Select<(CZ3, FAn), FAn>(libraries.Values, x => x.Item2);
			return FHt.jHD.G2Em<FAn>(loaded, x => x != null);
		}

		public void kjYU(PHd.dHq<object, wb2.ItemEventArgs> handler)
		{
			libraryLoaded.Add(handler, true);
		}

		public void DjYQ(PHd.dHq<object, wb2.ItemEventArgs> handler)
		{
			libraryLoaded.Remove(handler);
		}

		public NbW()
		{
			libraryList = new Nnt.PnD();
			libraries = new ConcurrentDictionary<string, (CZ3, FAn)>();
			pendingNames = new ConcurrentDictionary<string, object>();
			libraryLoaded = new WeakEvents.WeakEvent<wb2.ItemEventArgs>();
			loadCompleted = new WeakEvents.WeakEvent<EventArgs>();
			fileWatchers = new Dictionary<string, OAr.PAy>();
			librariesChanged = new WeakEvents.WeakEvent<EventArgs>();
			if (!Directory.Exists(hjYp))
			{
				Directory.CreateDirectory(hjYp);
			}
			if (!Directory.Exists(B76.u7H.DefaultLibraryPath))
			{
				Directory.CreateDirectory(B76.u7H.DefaultLibraryPath);
			}
		}

		public void Dispose()
		{
			LibraryLoadTask task = loadTask;
			if (task != null)
			{
				task.Cancel();
			}
			gjqs();
		}

		public void gjqs()
		{
			libraries.Clear();
			pendingNames.Clear();
			foreach (OAr.PAy watcher in fileWatchers.Values)
			{
				watcher.Dispose();
			}
			fileWatchers.Clear();
			StopCacheWatcher();
		}

		private IEnumerable<(string, string)> LoadingLibraries
		{
			get
			{
				if (loadTask == null)
				{
					return new (string, string)[0];
				}
				List<(string, string)> list = new List<(string, string)>();
				foreach (string path in loadTask.PendingPaths)
				{
					CZ3 info = HjqL(path);
					string name = info?.xOhG;
					if (name == null)
					{
						name = Path.GetFileName(info?.qOhj ?? path).Replace(fraD.xraI.qESJ(10384), "");
					}
					list.Add((path, name));
				}
				return list;
			}
		}

		public IEnumerable<(string, string)> kjqx()
		{
			IEnumerable<(string, string)> loaded = FHt.jHD.Select<FAn, (string, string)>(BjYd(), x => (x.zjXH(), x.ejXC()));
			IEnumerable<(string, string)> pending = FHt.jHD.Select<string, (string, string)>(pendingNames.Keys, x => ((string)null, x));
			return FHt.jHD.c2ed<(string, string)>(FHt.jHD.b2e3<(string, string)>(loaded, pending));
		}

		public FAn ejq9(string name, out bool pending)
		{
			pending = FHt.jHD.b2eI<(string, string)>(LoadingLibraries, x => x.Item2 == name);
			return FHt.jHD.i2e2<FAn>(BjYd(), library => library.ejXC() == name);
		}

		public (CZ3, FAn) fjqm(string path, out bool pending)
		{
			pending = FHt.jHD.b2eI<(string, string)>(LoadingLibraries, x => x.Item1 == path);
			return FHt.jHD.i2e2<(CZ3, FAn)>(libraries.Values, x => x.Item1?.qOhj == path);
		}

		public FAn fjqU(string path, out bool pending)
		{
			pending = FHt.jHD.b2eI<(string, string)>(LoadingLibraries, x => x.Item1 == path);
			return FHt.jHD.i2e2<FAn>(BjYd(), library => library != null && library.zjXH().Equals(path));
		}

		public CZ3 ijqQ(string path)
		{
			return libraries[path].Item1;
		}

		/// <summary>
		/// Ready only when no load task, pending name or conversion is in progress. WjY9 throws
		/// otherwise.
		/// </summary>
		public bool JjYs()
		{
			if (loadTask != null)
			{
				return false;
			}
			if (pendingNames.Count != 0)
			{
				return false;
			}
			return !isConverting;
		}

		public IEnumerable<FAn> WjY9()
		{
			lock (this)
			{
				if (!JjYs())
				{
					throw new Exception(fraD.xraI.qESJ(49894));
				}
				List<FAn> all = FHt.jHD.c2ed<FAn>(BjYd());
				// Result lists the libraries matching ajBg first, then the others, each group
				// ordered by name.
				List<FAn> result = FHt.jHD.c2ed<FAn>(FHt.jHD.u2Et<FAn, string>(FHt.jHD.G2Em<FAn>(all, l => l.ajBg()), l => l.Name));
				result.AddRange(FHt.jHD.u2Et<FAn, string>(FHt.jHD.G2Em<FAn>(all, l => !l.ajBg()), l => l.Name));
				return result;
			}
		}

		public CZ3 HjqL(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return new CZ3();
			}
			FileInfo fileInfo = new FileInfo(path);
			return new CZ3
			{
				qOhj = path,
				xOhG = fileInfo.Name.Replace(fraD.xraI.qESJ(10384), "")
			};
		}

		public static bool gjqh(object cacheInfo)
		{
			CZ3 info = (CZ3)cacheInfo;
			if (info.zOL8())
			{
				return false;
			}
			if (info.IOh7)
			{
				return !Directory.Exists(info.qOhj);
			}
			return !File.Exists(info.qOhj);
		}

		public static IEnumerable<(string, CZ3)> gjqo(bool cleanInvalidCaches = true)
		{
			List<(string, CZ3)> list = new List<(string, CZ3)>();
			string[] files = Directory.GetFiles(hjYp, fraD.xraI.qESJ(49960));
			foreach (string infoFile in files)
			{
				try
				{
					CZ3 info = Bjq8(infoFile);
					// Shortcut caches are never judged invalid here, because gjqh returns false
					// for them before checking any path. Only local sources whose file or folder
					// is gone are cleaned up.
					if (!gjqh(info))
					{
						// For a folder library the key is the source folder. For a file library it
						// is the cache file path, which is the info path minus its extension.
						string path = info.IOh7 ? info.qOhj : infoFile.Replace(fraD.xraI.qESJ(3522), "");
						list.Add((path, info));
					}
					else if (cleanInvalidCaches)
					{
						try
						{
							// Both deletes share one try, so if the cached copy cannot be deleted,
							// its info file stays and is found again on the next scan.
							File.Delete(infoFile.Replace(fraD.xraI.qESJ(3522), ""));
							File.Delete(infoFile);
						}
						catch (Exception)
						{
						}
					}
				}
				catch (Exception ex)
				{
					LogException(ex);
				}
			}
			if (cleanInvalidCaches)
			{
				RemoveDuplicateCaches(list);
			}
			return list;
		}

		private static void RemoveDuplicateCaches(List<(string, CZ3)> caches)
		{
			// Duplicates are grouped separately: local caches by source path and shortcut caches
			// by shortcut id. Within each group the first entry is kept, and every later one has
			// its file and info deleted and is removed from the list.
			IEnumerable<(string, CZ3)> localCaches = FHt.jHD.G2Em<(string, CZ3)>(caches, x => !x.Item2.zOL8());
			IEnumerable<xGZ.GGQ<string, (string, CZ3)>> localGroups = FHt.jHD.G2Em<xGZ.GGQ<string, (string, CZ3)>>(
				FHt.jHD.v2er<(string, CZ3), string>(localCaches, x => x.Item2.qOhj),
				group => group.Key != null && FHt.jHD.Count(group) > 1);
			List<IEnumerable<(string, CZ3)>> localDuplicates = FHt.jHD.c2ed<IEnumerable<(string, CZ3)>>(
				FHt.jHD.Select<xGZ.GGQ<string, (string, CZ3)>, IEnumerable<(string, CZ3)>>(localGroups, x => x.Group));

			IEnumerable<(string, CZ3)> shortcutCaches = FHt.jHD.G2Em<(string, CZ3)>(caches, x => x.Item2.zOL8());
			IEnumerable<xGZ.GGQ<string, (string, CZ3)>> shortcutGroups = FHt.jHD.G2Em<xGZ.GGQ<string, (string, CZ3)>>(
				FHt.jHD.v2er<(string, CZ3), string>(shortcutCaches, x => x.Item2.COh2),
				group => group.Key != null && FHt.jHD.Count(group) > 1);
			List<IEnumerable<(string, CZ3)>> shortcutDuplicates = FHt.jHD.c2ed<IEnumerable<(string, CZ3)>>(
				FHt.jHD.Select<xGZ.GGQ<string, (string, CZ3)>, IEnumerable<(string, CZ3)>>(shortcutGroups, x => x.Group));

			foreach (IEnumerable<(string, CZ3)> group in FHt.jHD.b2e3<IEnumerable<(string, CZ3)>>(localDuplicates, shortcutDuplicates))
			{
				string kept = null;
				foreach ((string, CZ3) cache in group)
				{
					// Kept is set after the first entry, so exactly one cache per group survives.
					// The order comes from Directory.GetFiles and is not sorted.
					if (kept != null)
					{
						try
						{
							File.Delete(cache.Item1);
							File.Delete(cache.Item1 + fraD.xraI.qESJ(3522));
						}
						catch (Exception)
						{
						}
						caches.Remove(cache);
					}
					kept = cache.Item1;
				}
			}
		}

		private void StoreDownloadedLibrary(string downloadPath, string name, Guid userId, string shortcutId, Guid prototypeId, ShortcutFileType projectType, string url)
		{
			(string, CZ3) existing = FHt.jHD.i2e2<(string, CZ3)>(
				FHt.jHD.c2ed<(string, CZ3)>(FHt.jHD.Select<KeyValuePair<string, (CZ3, FAn)>, (string, CZ3)>(libraries, x => (x.Key, x.Value.Item1))),
				x => x.Item2?.COh2 == shortcutId);
			wjqT(downloadPath, false, existing.Item1, existing.Item2, out bool needsConversion, (path, cache) =>
			{
				cache.qOhj = url;
				cache.COh2 = shortcutId;
				cache.gOhg = prototypeId;
				cache.cOhq = userId;
				cache.xOhG = name;
				cache.WOhO = projectType;
				libraries.AddOrUpdate(path, (cache, null), (key, old) => (cache, null));
			});
			// A downloaded file that could be cached directly is deleted from kjYv. One that needs
			// conversion stays there with its info so the conversion run can pick it up.
			if (!needsConversion)
			{
				File.Delete(downloadPath);
				return;
			}
			CZ3 info = HjqL("");
			info.qOhj = url;
			info.COh2 = shortcutId;
			info.gOhg = prototypeId;
			info.cOhq = userId;
			info.xOhG = name;
			info.WOhO = projectType;
			string infoPath = Path.Combine(kjYv, Path.GetFileName(downloadPath) + fraD.xraI.qESJ(3522));
			WriteCacheInfo(info, infoPath);
			isConverting = true;
			xeq.peu.AYg().ForkChildProcessAsync(new string[] { fraD.xraI.qESJ(3354) }).ContinueWith(task => isConverting = false);
		}

		/// <summary>
		/// Copies source into the cache only when the source is newer than the info file. With no
		/// cacheInfo, the comparison time is DateTime.MinValue, so any existing source is copied.
		/// When cachedFile is null, a new file named from a fresh Guid is created under the cache
		/// folder.
		/// </summary>
		public static (string, CZ3) wjqT(object source, bool convert, object cachedFile, object cacheInfo, out bool needsConversion, Action<string, CZ3> onCached = null)
		{
			needsConversion = false;
			object target = cachedFile;
			if (cachedFile == null)
			{
				target = Path.Combine(hjYp, Guid.NewGuid().ToString(fraD.xraI.qESJ(49976)) + fraD.xraI.qESJ(10384));
			}
			string sourcePath = (string)source;
			string cachePath = (string)target;
			string infoPath = cachePath + fraD.xraI.qESJ(3522);
			DateTime cachedTime = DateTime.MinValue;
			if (cacheInfo != null)
			{
				cachedTime = File.GetLastWriteTimeUtc(infoPath);
			}
			// Only the info file's write time counts, so touching the cached copy itself does not
			// prevent a recopy.
			if (File.GetLastWriteTimeUtc(sourcePath) > cachedTime)
			{
				bool updated = false;
				// Only a file this check accepts is copied as is. Otherwise it is converted when
				// convert is set, or just flagged through needsConversion, and the info file is
				// left untouched.
				if (Ofb.tfV.V2la(source, out int _, out int _))
				{
					File.Copy(sourcePath, cachePath, true);
					string sourceInfo = sourcePath + fraD.xraI.qESJ(3522);
					try
					{
						if (File.Exists(sourceInfo))
						{
							// A stale info file beside the source is removed after copying, so the
							// source folder does not keep a second, outdated description.
							File.Delete(sourceInfo);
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
					ConvertFile(source, cachePath);
					needsConversion = true;
				}
				else
				{
					needsConversion = true;
				}
				if (updated)
				{
					cacheInfo = new CZ3 { qOhj = sourcePath };
					// The callback runs before WriteCacheInfo, so fields it sets, such as the url
					// and shortcut id in StoreDownloadedLibrary, are part of what gets written.
					onCached?.Invoke(cachePath, (CZ3)cacheInfo);
					WriteCacheInfo(cacheInfo, infoPath);
				}
			}
			// Returns (null, null) when nothing reached the cache, for example when conversion was
			// only flagged. Callers treat a null path as "not cached".
			if (!File.Exists(cachePath))
			{
				return (null, null);
			}
			return (cachePath, (CZ3)cacheInfo);
		}

		private void RegisterFolderLibrary(string path, List<(string, CZ3)> existingInfos, bool updateFileContents)
		{
			(string cachedFile, CZ3 existing) = FHt.jHD.i2e2<(string, CZ3)>(existingInfos, x => x.Item2?.qOhj == path);
			if (existing == null)
			{
				CZ3 info = HjqL(path);
				string id = Guid.NewGuid().ToString(fraD.xraI.qESJ(49976));
				string infoPath = cachedFile ?? Path.Combine(hjYp, id + fraD.xraI.qESJ(3522));
				string name = new DirectoryInfo(path).Name;
				info.IOh7 = true;
				info.xOhG = name;
				libraries.AddOrUpdate(path, (info, null), (key, old) => (info, null));
				WriteCacheInfo(info, infoPath);
				return;
			}
			if (updateFileContents)
			{
				WriteCacheInfo(existing, existing.DOhn);
			}
		}

		/// <summary>
		/// Builds the cache map from three sources in order: existing info files, the default
		/// library folder, and the pending folder kjYv. Later sources overwrite earlier ones with
		/// the same key.
		/// </summary>
		public static List<(string, CZ3)> CjqP(bool convert, out bool needsConversion)
		{
			List<(string, CZ3)> cached = FHt.jHD.c2ed<(string, CZ3)>(gjqo(true));
			Dictionary<string, CZ3> result = new Dictionary<string, CZ3>();
			FHt.jHD.n21h<string, CZ3>(result, FHt.jHD.Select<(string, CZ3), KeyValuePair<string, CZ3>>(cached, x => new KeyValuePair<string, CZ3>(x.Item1, x.Item2)));
			needsConversion = false;
			List<string> files = new List<string>();
			try
			{
				files = Directory.Exists(B76.u7H.DefaultLibraryPath)
					? FHt.jHD.c2ed<string>(Gfg.FileHelper.GetFilesByExtension(B76.u7H.DefaultLibraryPath, fraD.xraI.qESJ(10384), false))
					: new List<string>();
			}
			catch (UnauthorizedAccessException ex)
			{
				Rf4.Logger.LogException(ex);
			}
			foreach (string file in files)
			{
				try
				{
					(string, CZ3) existing = FHt.jHD.i2e2<(string, CZ3)>(cached, x => x.Item2?.qOhj == file);
					// Folder libraries are carried over unchanged, because wjqT would attempt a
					// file copy of a folder.
					if (existing.Item2 != null && existing.Item2.IOh7)
					{
						result[existing.Item2.qOhj] = existing.Item2;
					}
					else
					{
						(string, CZ3) cache = wjqT(file, convert, existing.Item1, existing.Item2, out bool mismatch);
						if (cache.Item1 != null)
						{
							result[cache.Item1] = cache.Item2;
						}
						if (mismatch && !convert)
						{
							needsConversion = true;
						}
					}
				}
				catch (Exception ex)
				{
					Rf4.Logger.LogException(ex);
				}
			}
			if (Directory.Exists(kjYv))
			{
				foreach (string file in FHt.jHD.c2ed<string>(Gfg.FileHelper.GetFilesByExtension(kjYv, fraD.xraI.qESJ(10384), false)))
				{
					string infoPath = file + fraD.xraI.qESJ(3522);
					// A pending file without its info cannot be attributed to a source, so it is
					// deleted instead of cached.
					if (!File.Exists(infoPath))
					{
						try
						{
							File.Delete(file);
						}
						catch (Exception ex)
						{
							WriteLog(zXg.RXS.T2dI(ex));
						}
						continue;
					}
					CZ3 info = Bjq8(infoPath);
					(string, CZ3) existing = FHt.jHD.i2e2<(string, CZ3)>(cached, x => x.Item2?.qOhj == info.qOhj);
					(string, CZ3) cache = wjqT(file, convert, existing.Item1, existing.Item2, out bool mismatch, (cachedFile, newInfo) =>
					{
						newInfo.qOhj = info.qOhj;
						newInfo.COh2 = info.COh2;
						newInfo.gOhg = info.gOhg;
						newInfo.cOhq = info.cOhq;
						newInfo.xOhG = info.xOhG;
						newInfo.WOhO = info.WOhO;
					});
					if (cache.Item1 != null)
					{
						result[cache.Item1] = cache.Item2;
						// Pending files are removed only once they have reached the cache.
						// Otherwise they stay in kjYv for the next run.
						try
						{
							File.Delete(file);
							File.Delete(infoPath);
						}
						catch (Exception ex)
						{
							WriteLog(zXg.RXS.T2dI(ex));
						}
					}
					if (mismatch && !convert)
					{
						needsConversion = true;
					}
				}
			}
			return FHt.jHD.c2ed<(string, CZ3)>(FHt.jHD.Select<KeyValuePair<string, CZ3>, (string, CZ3)>(result, x => (x.Key, x.Value)));
		}

		private static void ConvertFile(object source, object target)
		{
			string sourcePath = (string)source;
			gD8.eDa document = new gD8.eDa();
			document.UseFileLock = false;
			if (!document.Load(sourcePath, out string error, true, Quaratia.IO.AccessMode.ReadWrite))
			{
				return;
			}
			document.agK7().Name = Path.GetFileName(sourcePath.Replace(fraD.xraI.qESJ(10384), ""));
			document.SaveAs((string)target, out error);
		}

		public void rjqw(string lprPath = null)
		{
			foreach (string file in FHt.jHD.c2ed<string>(Gfg.FileHelper.GetFilesByExtension(B7o.O78.Dq5B().YFsW(), fraD.xraI.qESJ(10384), false)))
			{
				libraries.TryAdd(file, (null, null));
			}
			loadTask = new LibraryLoadTask
			{
				Owner = this
			};
			ThreadPool.QueueUserWorkItem(LoadLibrariesCallback);
		}

		private void ReportLoadError(Exception ex)
		{
			LogException(ex);
			B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(49982)));
		}

		private void LoadLibraries()
		{
			try
			{
				loadTask.uFI7();
			}
			catch (Exception ex)
			{
				// Load errors are reported on the UI thread. The worker thread is not allowed to
				// show a message there.
				B7o.O78.jq5V().MF7g(new gHU.FHJ(() => ReportLoadError(ex)), true);
			}
		}

		public void rjYh(PHd.dHq<object, EventArgs> handler)
		{
			loadCompleted.Add(handler, true);
		}

		public void ljYo(PHd.dHq<object, EventArgs> handler)
		{
			loadCompleted.Remove(handler);
		}

		private void OnLoadCompleted()
		{
			// loadTask is cleared before the event is raised, so handlers already see JjYs report
			// ready.
			loadTask = null;
			loadCompleted.Raise(this, EventArgs.Empty);
		}

		private static void LogException(object error)
		{
			try
			{
				Exception exception = (Exception)error;
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendLine(exception.Message);
				stringBuilder.AppendLine(exception.StackTrace);
				int level = 0;
				for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
				{
					stringBuilder.AppendLine(fraD.xraI.qESJ(50046) + level.ToString());
					stringBuilder.AppendLine(inner.ToString());
					level++;
				}
				WriteLog(stringBuilder.ToString());
			}
			catch
			{
			}
		}

		private static void WriteLog(object message)
		{
			try
			{
				StreamWriter streamWriter = new StreamWriter(Path.Combine(B7o.O78.jq5V().CFRU().AppTemporaryPath, fraD.xraI.qESJ(50084)), true);
				streamWriter.Write(fraD.xraI.qESJ(2700) + DateTime.Now.Ticks.ToString() + fraD.xraI.qESJ(2700));
				streamWriter.Write((string)message);
				streamWriter.Flush();
				streamWriter.Close();
			}
			catch
			{
			}
		}

		private static FAn LoadFolderLibrary(object path)
		{
			xAN.AAe library = new xAN.AAe((string)path);
			if (library.LoadLibrary())
			{
				return library;
			}
			return null;
		}

		private void OnLibraryFileChanged(object sender, C5a.j5B<string> e)
		{
			if (!B7o.O78.jq5V().aFR5())
			{
				return;
			}
			(CZ3 info, FAn library) = fjqm(e.Value, out bool _);
			// No cache entry means the library was removed, so its watcher is detached and
			// dropped. That way later changes to the source are ignored.
			if (info == null)
			{
				if (fileWatchers.TryGetValue(e.Value, out OAr.PAy watcher))
				{
					if (watcher != null)
					{
						watcher.PjXc(OnLibraryFileChanged);
						watcher.Dispose();
					}
					fileWatchers.Remove(e.Value);
				}
			}
			else if (library != null)
			{
				if (library.fjXt())
				{
					RpResponseObject<Tuple<string, Guid, string>> response = EjYG(info, out string _);
					// A shortcut library is re-cached only when the service returns a download
					// url.
					if (response != null && response.Payload.Item1 != null)
					{
						zjYr(info, library.Name, false, true, false);
					}
				}
				else if ((library.mjBr() && Directory.Exists(library.zjXH())) || File.Exists(library.zjXH()))
				{
					zjYr(info, library.Name, true, false, library.mjBr());
				}
				else
				{
					UnloadLibrary(library);
				}
			}
			if (info != null && info.xOhG != null)
			{
				pendingNames.TryRemove(info.xOhG, out object _);
			}
		}

		private static FAn LoadLibraryFile(object path, object refPath, bool canEdit = true, bool disabled = false, bool isDisabledFile = false, ShortcutFileType projectType = ShortcutFileType.Unknown, string name = null, string shortcutId = null)
		{
			gD8.eDa document = new gD8.eDa();
			document.UseFileLock = false;
			bool loaded = document.Load((string)path, out string error, false, Quaratia.IO.AccessMode.Read);
			if (!string.IsNullOrEmpty(error))
			{
				if (!isDisabledFile)
				{
					B7o.O78.fq5Z(error, null);
				}
				return null;
			}
			if (!loaded)
			{
				return null;
			}
			if (name != null)
			{
				document.agK7().Name = name;
			}
			uAV.uAK library = new uAV.uAK(canEdit, disabled, (string)path, (string)refPath);
			library.Name = hUM.aUs.Y2qf(name) ? name : FAn.PjXT(path.ToString());
			library.RjBu = projectType;
			library.pjBl = shortcutId;
			if (disabled)
			{
				library.Name = DfF.nf1.i2JE(library.Name);
			}
			library.LoadLibrary(document);
			return library;
		}

		private FAn LoadLibraryAt(string path, bool isDisabledFile = false)
		{
			CZ3 info = GetCacheInfo(path);
			if (info == null)
			{
				return LoadLibraryFile(path, path, false, true, true);
			}
			if (info.IOh7)
			{
				if (!Directory.Exists(path))
				{
					return null;
				}
				return LoadFolderLibrary(path);
			}
			string name = info.xOhG;
			if (hUM.aUs.D2qK(name))
			{
				name = Path.GetFileName(info.qOhj).Replace(fraD.xraI.qESJ(10384), "");
			}
			// Shortcut libraries and libraries matching the default name pattern are loaded
			// read-only.
			bool canEdit = !info.zOL8() && !info.IOLz();
			return LoadLibraryFile(path, info.qOhj, canEdit, info.IOLz(), isDisabledFile, info.WOhO, name, info.COh2);
		}

		private CZ3 GetCacheInfo(string path)
		{
			libraries.TryGetValue(path, out (CZ3, FAn) entry);
			return entry.Item1;
		}

		private bool IsShortcutLibrary(string path)
		{
			CZ3 info = GetCacheInfo(path);
			if (info == null)
			{
				return false;
			}
			return info.zOL8();
		}

		private bool CanReload(string path)
		{
			return true;
		}

		private static void WriteCacheInfo(object info, object infoFile)
		{
			CZ3 cacheInfo = (CZ3)info;
			string infoPath = (string)infoFile;
			// Field order here must match the indexes read in Bjq8. Reordering either side
			// corrupts every info file already in the cache.
			string content = string.Format(fraD.xraI.qESJ(50116), cacheInfo.qOhj, cacheInfo.xOhG, (int)cacheInfo.WOhO, cacheInfo.COh2, cacheInfo.gOhg, cacheInfo.IOh7, cacheInfo.cOhq);
			string directory = new FileInfo(infoPath).DirectoryName;
			if (!Directory.Exists(directory))
			{
				Directory.CreateDirectory(directory);
			}
			// Records where the info lives so that OnCacheFileDeleted and UnloadLibrary can match
			// an entry by its info path later.
			cacheInfo.DOhn = infoPath;
			using (StreamWriter streamWriter = File.CreateText(infoPath))
			{
				streamWriter.Write(content);
			}
		}

		public static CZ3 Bjq8(object infoFile)
		{
			string path = (string)infoFile;
			// The info file holds tab-separated fields: 0 source path, 1 name, 2 project type, 3
			// shortcut id, 4 prototype id, 5 folder flag, 6 user id. Files with fewer than five
			// fields keep only the source path, and fields 5 and 6 are read only when present, so
			// older short files still parse.
			string[] parts = File.ReadAllText(path).Split('\t');
			CZ3 info = new CZ3
			{
				qOhj = parts[0]
			};
			if (parts.Length >= 5)
			{
				if (parts.Length >= 6)
				{
					info.IOh7 = bool.Parse(parts[5]);
					if (parts.Length >= 7)
					{
						info.cOhq = Guid.Parse(parts[6]);
					}
				}
				info.xOhG = parts[1];
				// The value is parsed as long and then narrowed to int, so the same text that
				// WriteCacheInfo writes with (int) is read back.
				info.WOhO = (ShortcutFileType)(int)long.Parse(parts[2]);
				info.COh2 = parts[3];
				info.gOhg = Guid.Parse(parts[4]);
			}
			// The timestamp comes from the info file's write time, not the library file. HjYj and
			// OnCacheFileChanged compare against this value to decide whether the cache is stale.
			info.QOhY = File.GetLastWriteTimeUtc(path);
			info.DOhn = path;
			return info;
		}

		private static void ShowLoadWarning()
		{
			B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(50174)));
		}

		public static bool Wjqz(object name)
		{
			return Regex.IsMatch((string)name, defaultNamePattern);
		}

		public void zjYr(CZ3 info, string name, bool writeCache, bool updateFileContent, bool symbolicLink = false)
		{
			HjYj(info.qOhj, name, info.WOhO, info.COh2, info.cOhq, writeCache, updateFileContent, symbolicLink);
		}

		public void HjYj(string sourceUri, string name, ShortcutFileType projectType = ShortcutFileType.Unknown, string shortcutId = null, Guid userId = default(Guid), bool writeCache = false, bool updateFileContent = false, bool symbolicLink = false)
		{
			// Only local file paths are checked for existence. Cache rewrites and shortcut types
			// pass on, since their source is a url.
			if (!writeCache && projectType == ShortcutFileType.Unknown && !File.Exists(sourceUri))
			{
				B7o.O78.fq5Z(DfF.nf1.i2JE(fraD.xraI.qESJ(50334) + sourceUri + fraD.xraI.qESJ(50356)), null);
				return;
			}
			// A name already pending means a load for it is under way. Returning here keeps one
			// library from being queued twice.
			if (pendingNames.ContainsKey(name))
			{
				return;
			}
			if (!updateFileContent)
			{
				IEnumerable<(CZ3, FAn)> cachedLibraries = FHt.jHD.G2Em<(CZ3, FAn)>(FHt.jHD.c2ed<(CZ3, FAn)>(libraries.Values), x => x.Item1 != null);
				foreach (var (_, library) in cachedLibraries)
				{
					if (library != null && library.fjXt() && library.pjBl == shortcutId)
					{
						return;
					}
				}
			}
			if (sourceUri.StartsWith(fraD.xraI.qESJ(50500)))
			{
				pendingNames.TryAdd(name, new object());
				ThreadPool.QueueUserWorkItem(state =>
				{
					// On failure the pending name is released so a later attempt is not blocked.
					// On success it stays until the downloaded library is loaded.
					if (!ojY2(sourceUri, projectType, shortcutId, userId, null, out string _))
					{
						pendingNames.TryRemove(name, out object _);
					}
				});
				return;
			}
			if (Directory.Exists(sourceUri))
			{
				pendingNames.TryAdd(name, new object());
				List<(string, CZ3)> infos = FHt.jHD.c2ed<(string, CZ3)>(FHt.jHD.Select<KeyValuePair<string, (CZ3, FAn)>, (string, CZ3)>(libraries, x => (x.Key, x.Value.Item1)));
				RegisterFolderLibrary(sourceUri, infos, symbolicLink);
				return;
			}
			DateTime lastWrite = File.GetLastWriteTimeUtc(sourceUri);
			CZ3 current = fjqm(sourceUri, out bool _).Item1;
			// The cache is newer than the source, so reloading it would gain nothing.
			if (current != null && current.QOhY > lastWrite)
			{
				return;
			}
			// The name stays pending until LoadAndRegister or OnLibraryFileChanged removes it
			// after the cache watcher picks up the new info file.
			pendingNames.TryAdd(name, new object());
			if (Ofb.tfV.V2la(sourceUri, out int _, out int _))
			{
				(string, CZ3) existing = FHt.jHD.i2e2<(string, CZ3)>(
					FHt.jHD.c2ed<(string, CZ3)>(FHt.jHD.Select<KeyValuePair<string, (CZ3, FAn)>, (string, CZ3)>(libraries, x => (x.Key, x.Value.Item1))),
					x => x.Item2?.qOhj == sourceUri);
				wjqT(sourceUri, false, existing.Item1, existing.Item2, out bool _, (file, cache) => libraries.AddOrUpdate(file, (cache, null), (key, old) => (cache, null)));
				return;
			}
			CZ3 info = HjqL(sourceUri);
			Guid id = Guid.NewGuid();
			string fileName = id.ToString(fraD.xraI.qESJ(49976)) + fraD.xraI.qESJ(10384);
			string pendingPath = Path.Combine(kjYv, fileName);
			string infoPath = pendingPath + fraD.xraI.qESJ(3522);
			if (!Directory.Exists(kjYv))
			{
				Directory.CreateDirectory(kjYv);
			}
			// File.Copy without overwrite is used here; the target is unique because its name
			// comes from a fresh Guid.
			File.Copy(sourceUri, pendingPath);
			WriteCacheInfo(info, infoPath);
			isConverting = true;
			xeq.peu.AYg().ForkChildProcessAsync(new string[] { fraD.xraI.qESJ(3354) }).ContinueWith(task =>
			{
				isConverting = false;
			});
		}

		public bool ojY7(string sourceUri)
		{
			return FHt.jHD.b2eI<(CZ3, FAn)>(libraries.Values, x => x.Item1 != null && x.Item1.qOhj.Equals(sourceUri));
		}

		public static RpResponseObject<Tuple<string, Guid, string>> EjYG(object cacheInfo, out string error)
		{
			CZ3 info = (CZ3)cacheInfo;
			return ojYO(info.qOhj, info.cOhq, info.COh2, info.gOhg, info.WOhO, out error);
		}

		public static RpResponseObject<Tuple<string, Guid, string>> ojYO(object url, Guid userId, object shortcutId, Guid prototypeId, ShortcutFileType type, out string error)
		{
			J73.F7G uri = new J73.F7G((string)url);
			string host = uri.Uqd3() + fraD.xraI.qESJ(50512) + uri.Host;
			Quaratia.User session = userId != Guid.Empty ? n7l.f7j.bqTl(userId) : n7l.f7j.xqTi(url, false);
			if (session == null)
			{
				error = DfF.nf1.K2JI(fraD.xraI.qESJ(50522), new object[] { host });
				return null;
			}
			hdO.ydF<string, string> postData = new hdO.ydF<string, string>();
			postData[fraD.xraI.qESJ(50600)] = session.Token;
			postData[fraD.xraI.qESJ(50614)] = (string)shortcutId;
			postData[fraD.xraI.qESJ(50634)] = prototypeId.ToString();
			postData[fraD.xraI.qESJ(50664)] = ((int)type).ToString(CultureInfo.InvariantCulture);
			RpResponseObject<Tuple<string, Guid, string>> response = Dwz.fwl.BYW5<Tuple<string, Guid, string>>(fraD.xraI.qESJ(50696), postData, session, fraD.xraI.qESJ(50746), false, false, false, null, false, null);
			if (response == null || !response.success)
			{
				if (response == null)
				{
					error = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", "");
				}
				else if (response.ErrorType == ValderoErrorType.ShortcutTypeMissMatch)
				{
					error = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.ShortcutTypeMissMatch, DfF.nf1.i2JE(fraD.xraI.qESJ(50768)), (string)shortcutId);
				}
				else
				{
					error = response.LocalMessage;
				}
				return null;
			}
			error = null;
			return response;
		}

		public bool ojY2(string url, ShortcutFileType type, string shortcutId, Guid userId, Action onCompleted, out string error)
		{
			error = "";
			string sessionName = "";
			CZ3 existing = FHt.jHD.i2e2<(CZ3, FAn)>(libraries.Values, x => x.Item1?.COh2 == shortcutId).Item1;
			Guid prototypeId = existing?.gOhg ?? Guid.Empty;
			if (type != ShortcutFileType.Unknown)
			{
				J73.F7G uri = new J73.F7G(url);
				string host = uri.Uqd3() + fraD.xraI.qESJ(50512) + uri.Host;
				string downloadPath = Path.Combine(kjYv, string.Format(fraD.xraI.qESJ(50786), Gfg.FileHelper.UrlFileName(url, false), DateTime.Now.Ticks, fraD.xraI.qESJ(10384)));
				if (type != ShortcutFileType.Lib && type != ShortcutFileType.TeamLib)
				{
					error = DfF.nf1.i2JE(fraD.xraI.qESJ(50970));
					onCompleted?.Invoke();
					return false;
				}
				RpResponseObject<Tuple<string, Guid, string>> response = ojYO(url, userId, shortcutId, prototypeId, type, out error);
				if (response == null)
				{
					if (!string.IsNullOrEmpty(error))
					{
						WriteLog(error);
					}
					onCompleted?.Invoke();
					return false;
				}
				sessionName = response.Payload.Item3;
				string downloadUrl = response.Payload.Item1;
				if (downloadUrl == null)
				{
					onCompleted?.Invoke();
					return false;
				}
				CookieContainer cookieContainer = null;
				if (type == ShortcutFileType.TeamLib)
				{
					Quaratia.User session = userId != Guid.Empty ? n7l.f7j.bqTl(userId) : n7l.f7j.xqTi(url, false);
					if (session != null)
					{
						cookieContainer = new CookieContainer();
						Dwz.fwl.jYWG(cookieContainer, session);
					}
				}
				try
				{
					if (!Dwz.fwl.NYWR(downloadUrl, downloadPath, false, cookieContainer))
					{
						error = DfF.nf1.i2JE(fraD.xraI.qESJ(50810));
						onCompleted?.Invoke();
						return false;
					}
				}
				catch (WebException ex)
				{
					Rf4.Logger.Write(fraD.xraI.qESJ(50906));
					Rf4.Logger.LogException(ex);
					error = DfF.nf1.i2JE(fraD.xraI.qESJ(50810));
					onCompleted?.Invoke();
					return false;
				}
				if (!string.IsNullOrEmpty(error))
				{
					WriteLog(error);
					onCompleted?.Invoke();
					return false;
				}
				prototypeId = response.Payload.Item2;
				StoreDownloadedLibrary(downloadPath, sessionName, userId, shortcutId, prototypeId, type, host + fraD.xraI.qESJ(29808) + shortcutId);
				onCompleted?.Invoke();
				// Returns false even after a successful download, so callers cannot tell this
				// apart from failure by the return value alone.
				return false;
			}
			if (Gfg.FileHelper.K2RJ(url))
			{
				onCompleted?.Invoke();
				error = DfF.nf1.i2JE(fraD.xraI.qESJ(51036));
				return false;
			}
			if (Directory.Exists(url))
			{
				onCompleted?.Invoke();
				return true;
			}
			onCompleted?.Invoke();
			return false;
		}

		public void gjYg(IEnumerable<FAn> items, bool start = false)
		{
			List<string> oldPaths = FHt.jHD.c2ed<string>(FHt.jHD.Select<FAn, string>(FHt.jHD.n2EQ<FAn>(tjYS().KjUI(), c => c.ajBg()), c => c.cjXD()));
			List<string> newPaths = FHt.jHD.c2ed<string>(FHt.jHD.Select<FAn, string>(FHt.jHD.n2EQ<FAn>(items, c => c.ajBg()), c => c.zjXH()));
			// Watchers are only stopped for libraries no longer in the list; they are kept in
			// fileWatchers for reuse by StartWatchers.
			foreach (string path in FHt.jHD.i2ET<string>(oldPaths, newPaths))
			{
				if (fileWatchers.TryGetValue(path, out OAr.PAy watcher))
				{
					watcher.IFIX();
				}
			}
			tjYS().WjUE(items);
			StartWatchers(start);
		}

		private void StartWatchers(bool start)
		{
			foreach (FAn library in FHt.jHD.n2EQ<FAn>(tjYS().KjUI(), c => c.ajBg()))
			{
				// Folder libraries are watched at their own path. File libraries are watched at
				// the source recorded in their cache info, not at the cached copy.
				string path = library.mjBr() ? library.cjXD() : libraries[library.zjXH()].Item1.qOhj;
				if (!fileWatchers.TryGetValue(path, out OAr.PAy watcher))
				{
					watcher = OAr.PAy.HjXq(path);
					watcher.qjXn(OnLibraryFileChanged);
					fileWatchers[path] = watcher;
				}
				watcher.Start(start);
			}
		}

		public void zjYY()
		{
		}

		private void LoadAndRegister(string path, CZ3 cache)
		{
			FAn library = LoadLibraryAt(path, true);
			if (library == null)
			{
				string name = cache?.xOhG ?? Path.GetFileNameWithoutExtension(path);
				if (hUM.aUs.Y2qf(name))
				{
					pendingNames.TryRemove(name, out object _);
				}
				return;
			}
			// Folder libraries are stored under their source folder, as in OnCacheFileChanged, so
			// both places update the same entry.
			string key = cache != null && cache.IOh7 ? cache.qOhj : path;
			libraries.AddOrUpdate(key, (cache, library), (k, old) => (cache, library));
			pendingNames.TryRemove(library.Name, out object _);
			// Listeners run on the UI thread, because this is called from the load task's worker
			// thread.
			B7o.O78.jq5V().MF7g(new gHU.FHJ(() => libraryLoaded.Raise(this, new wb2.ItemEventArgs(library))), false);
		}

		private void StartCacheWatcher()
		{
			cacheWatcher = new FileSystemWatcher(hjYp, fraD.xraI.qESJ(49960));
			cacheWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
			cacheWatcher.Deleted += OnCacheFileDeleted;
			cacheWatcher.Changed += OnCacheFileChanged;
			cacheWatcher.EnableRaisingEvents = true;
		}

		private void StopCacheWatcher()
		{
			if (cacheWatcher == null)
			{
				return;
			}
			cacheWatcher.EnableRaisingEvents = false;
			cacheWatcher.Deleted -= OnCacheFileDeleted;
			cacheWatcher.Changed -= OnCacheFileChanged;
			cacheWatcher.Dispose();
			cacheWatcher = null;
		}

		private void OnCacheFileChanged(object sender, FileSystemEventArgs e)
		{
			try
			{
				// Three retries one second apart give the writer of the info file about three
				// seconds to release it before the failure is logged and the change is dropped.
				Retry(new Action(() =>
				{
					DateTime lastWrite = File.GetLastWriteTimeUtc(e.FullPath);
					string cachePath = e.FullPath.Replace(fraD.xraI.qESJ(3522), "");
					CZ3 cache;
					// The cached entry is reused only when its timestamp is not older than the
					// file on disk. Otherwise the info file is parsed again, so an outside edit
					// replaces the cached fields.
					if (libraries.TryGetValue(cachePath, out (CZ3, FAn) entry) && entry.Item1.QOhY >= lastWrite)
					{
						// Moves the timestamp forward so the next Changed event for the same
						// write, which FileSystemWatcher often raises twice, takes the reuse
						// branch.
						entry.Item1.QOhY = DateTime.UtcNow;
						cache = entry.Item1;
					}
					else
					{
						cache = Bjq8(e.FullPath);
						// Folder libraries are keyed by their source folder, not by the cache
						// path, because no cached copy of a folder exists. Every lookup into
						// libraries must use the same rule.
						string key = cache.IOh7 ? cache.qOhj : cachePath;
						libraries.AddOrUpdate(key, (cache, null), (k, old) => (cache, null));
					}
					string toLoad = cache.IOh7 ? cache.qOhj : cachePath;
					LoadAndRegister(toLoad, cache);
					B7o.O78.jq5V().MF7g(new gHU.FHJ(() => libraryLoaded.Raise(this, new wb2.ItemEventArgs(fjqU(toLoad, out bool _)))), true);
				}), 3, 1000);
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		/// <summary>
		/// Runs the action up to retryCount + 1 times in all: with the default 3 that is four
		/// attempts. A failure once retryCount reaches zero is rethrown to the caller, and delay is
		/// the pause in milliseconds between attempts, so 0 retries at once.
		/// </summary>
		private static void Retry(object action, int retryCount = 3, int delay = 0)
		{
			if (action == null)
			{
				throw new ArgumentNullException(fraD.xraI.qESJ(51126));
			}
			while (true)
			{
				try
				{
					((Action)action)();
					return;
				}
				catch
				{
					if (retryCount <= 0)
					{
						throw;
					}
					if (delay > 0)
					{
						Thread.Sleep(delay);
					}
				}
				retryCount--;
			}
		}

		private void OnCacheFileDeleted(object sender, FileSystemEventArgs e)
		{
			// First throws when no entry owns the deleted info file, and the handler has no try
			// around it. Deleting an info file that was never registered therefore raises from the
			// watcher thread.
			CZ3 info = FHt.jHD.First<(CZ3, FAn)>(libraries.Values, x => x.Item1?.DOhn == e.FullPath).Item1;
			string key = info.IOh7 ? info.qOhj : e.FullPath.Replace(fraD.xraI.qESJ(3522), "");
			// A failed TryRemove means another path has already dropped this entry, so no change
			// event is raised and nothing is disposed twice.
			if (!libraries.TryRemove(key, out (CZ3, FAn) entry))
			{
				return;
			}
			RaiseLibrariesChangedOnUi();
			entry.Item2?.Dispose();
			try
			{
				// Key is the cached copy for a file library, but for a folder library it is the
				// source folder. File.Exists is false for a folder, so the source folder itself is
				// never deleted here.
				if (File.Exists(key))
				{
					File.Delete(key);
				}
				OAr.PAy watcher = FHt.jHD.G21f<string, OAr.PAy>(fileWatchers, entry.Item1.qOhj, null);
				// When no watcher is registered, the lookup yields null and the call throws. The
				// empty catch swallows this, so the fileWatchers.Remove on the next lines is
				// skipped too.
				watcher.IFIX();
				watcher.Dispose();
				fileWatchers.Remove(info.qOhj);
			}
			catch
			{
			}
		}

		public void VjYf(PHd.dHq<object, EventArgs> handler)
		{
			librariesChanged.Add(handler, true);
		}

		public void IjYT(PHd.dHq<object, EventArgs> handler)
		{
			librariesChanged.Remove(handler);
		}

		private void RaiseLibrariesChangedOnUi()
		{
			B7o.O78.jq5V().MF7g(new gHU.FHJ(RaiseLibrariesChanged), true);
		}

		public void UnloadLibrary(FAn customLib)
		{
			string path = customLib.zjXH();
			if (!libraries.TryGetValue(path, out (CZ3, FAn) _))
			{
				return;
			}
			string infoPath = customLib.mjBr() ? libraries[path].Item1.DOhn : path + fraD.xraI.qESJ(3522);
			try
			{
				if (File.Exists(infoPath))
				{
					File.Delete(infoPath);
				}
			}
			catch
			{
			}
		}

		public void FjYl(CRD.DesignDocument cacheDoc)
		{
			lock (this)
			{
				foreach (FAn library in BjYd())
				{
					library.DesignDocument = cacheDoc;
				}
			}
		}

		public void IjYR(string localPath)
		{
		}

		public void GjYi(string localPath)
		{
		}

		private void LoadLibrariesCallback(object state)
		{
			LoadLibraries();
		}

		private void RaiseLibrariesChanged()
		{
			librariesChanged.Raise(this, EventArgs.Empty);
		}

		public class CZ3
		{
			public string qOhj;
			public bool IOh7;
			public string xOhG;
			public ShortcutFileType WOhO = ShortcutFileType.Unknown;
			public string COh2;
			public Guid gOhg;
			public Guid cOhq;
			public DateTime QOhY = DateTime.UtcNow;
			public string DOhn;

			public bool zOL8()
			{
				// A shortcut needs both a non-empty shortcut id and a Lib or TeamLib type. Either
				// one alone counts as a local cache.
				if (!hUM.aUs.Y2qf(COh2))
				{
					return false;
				}
				return WOhO == ShortcutFileType.Lib || WOhO == ShortcutFileType.TeamLib;
			}

			public bool IOLz()
			{
				return Wjqz(qOhj);
			}
		}

		private class LibraryLoadTask : Dgq.Cgu
		{
			public IEnumerable<string> PendingPaths = new string[0];
			public NbW Owner;
			internal readonly List<string> Processed = new List<string>();

			protected override void bFIV()
			{
				List<string> libraryFiles = FHt.jHD.c2ed<string>(Gfg.FileHelper.GetFilesByExtension(B7o.O78.Dq5B().YFsW(), fraD.xraI.qESJ(10384), false));
				List<(string, CZ3)> cached = CjqP(false, out bool needsConversion);
				foreach ((string, CZ3) item in cached)
				{
					Owner.libraries.TryAdd(item.Item1, (item.Item2, null));
				}
				List<(string, CZ3)> toLoad = new List<(string, CZ3)>();
				// Files from the library folder come first, with no cache info, so LoadLibraryAt
				// loads them as read-only, disabled libraries.
				toLoad.AddRange(FHt.jHD.Select<string, (string, CZ3)>(libraryFiles, x => (x, (CZ3)null)));
				toLoad.AddRange(cached);
				for (int i = 0; i < toLoad.Count; i++)
				{
					if (kjDJ())
					{
						return;
					}
					// PendingPaths holds the items not yet processed, starting with the current
					// one. LoadingLibraries reports from it, so pending flags drop as the loop
					// advances.
					PendingPaths = FHt.jHD.c2ed<string>(FHt.jHD.Select<(string, CZ3), string>(FHt.jHD.b2ev<(string, CZ3)>(toLoad, i), x => x.Item1));
					(string, CZ3) item = toLoad[i];
					qjDR(DfF.nf1.K2JI(fraD.xraI.qESJ(40894), new object[] { item }));
					string path = item.Item2 == null || !item.Item2.IOh7 ? item.Item1 : item.Item2.qOhj;
					Owner.LoadAndRegister(path, item.Item2);
				}
				// A cancelled task returns before the cache watcher starts and before
				// OnLoadCompleted, so loadTask is not cleared and JjYs stays false.
				if (kjDJ())
				{
					return;
				}
				Owner.StartCacheWatcher();
				// When some sources still need conversion, completion waits for the conversion
				// run, so listeners see the converted libraries.
				if (needsConversion)
				{
					xeq.peu.AYg().ForkChildProcessAsync(new string[] { fraD.xraI.qESJ(3354) }).ContinueWith(OnConversionFinished);
					return;
				}
				B7o.O78.jq5V().MF7g(new gHU.FHJ(Owner.OnLoadCompleted), true);
			}

			public override void Cancel()
			{
				base.Cancel();
			}

			private void OnConversionFinished(Task<int> task)
			{
				B7o.O78.jq5V().MF7g(new gHU.FHJ(Owner.OnLoadCompleted), true);
			}
		}
	}
}
