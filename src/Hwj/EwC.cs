/*
 * Manages a project kept as a package store inside a temporary working directory. Parts are
 * created, read, listed and deleted by package id, sub-package id and name, and the whole store is
 * written out as one archive file. Loading checks a file's first bytes: a zip is unpacked, through
 * its paged sub-archives, into a fresh store, and any other file goes to a loader chosen by the
 * access mode; the stored version is then read from an XML part and upgraded. Reads go through
 * cscu when it is set and otherwise through the package store. The static folder mode, set within
 * Csei scopes, sends Create into a paged archive opened by vseg or AseP and makes saving zip the
 * project directory. Location can carry a file lock, which is released around writes to that same
 * path and taken again afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Quaratia.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Hwj
{
	public class EwC
	{
		public static Guid lscT;

		private bool useFileLock;
		/// <summary>
		/// Static, so switching folder mode through Csei affects every instance at once, not just
		/// the one that made the call.
		/// </summary>
		private static bool folderMode;
		private string location;
		private string projectDirectory;
		private string tempFilePath;
		/// <summary>
		/// When this is the enum's default value, no package store is created up front, and loading
		/// a non-zip file fills cscu instead.
		/// </summary>
		private readonly AccessMode accessMode;
		private GVD.dVe packageStore;
		/// <summary>
		/// Set only by LoadFromFile in the default access mode. When it is not null, cseL and nseA
		/// send reads to it instead of the package store.
		/// </summary>
		public aVu.hVq cscu;
		private Dictionary<Guid, string> pathsById;
		/// <summary>
		/// Part names that RseM selects. The second entry is also the name ImportZip gives to one
		/// fixed archive folder.
		/// </summary>
		private static readonly string[] reservedPartNames;
		private PagedStorage.PagedArchive folderPartWriter;
		private static readonly string headerPartName;
		private static readonly string secondaryPartName;
		private static readonly string tertiaryPartName;
		private bool isUpgrading;

		static EwC()
		{
			lscT = new Guid(wxDc.FxDB.bJku(313010));
			reservedPartNames = new string[] { wxDc.FxDB.bJku(223824), wxDc.FxDB.bJku(223856) };
			headerPartName = hmT.NmG.hsAB(wxDc.FxDB.bJku(292044));
			secondaryPartName = hmT.NmG.hsAB(wxDc.FxDB.bJku(13500));
			tertiaryPartName = hmT.NmG.hsAB(wxDc.FxDB.bJku(2338));
		}

		/// <summary>
		/// Each instance gets its own temporary project directory and a GUID-named backing file
		/// inside it; only non-default modes create that file and open a store on it here.
		/// </summary>
		public EwC(AccessMode mode = AccessMode.ReadWrite)
		{
			pathsById = new Dictionary<Guid, string>();
			accessMode = mode;
			ProjectDirectory = AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
			string projDir = ProjectDirectory;
			Guid id = Guid.NewGuid();
			YseY(Path.Combine(projDir, id.ToString(wxDc.FxDB.bJku(50340)) + wxDc.FxDB.bJku(8480)));

			if (accessMode != default(AccessMode))
				Tsep(new GVD.dVe(File.Create(OseU()), AccessMode.ReadWrite, false));
		}

		public bool xseH()
		{
			return useFileLock;
		}

		public void FseF(bool value)
		{
			useFileLock = value;
		}

		public static bool vse2()
		{
			return folderMode;
		}

		private static void SetFolderMode(bool value)
		{
			folderMode = value;
		}

		public string Location
		{
			get
			{
				return location;
			}
			private set
			{
				location = value;
			}
		}

		private string ProjectDirectory
		{
			get
			{
				return projectDirectory;
			}
			set
			{
				projectDirectory = value;
			}
		}

		public string OseU()
		{
			return tempFilePath;
		}

		public void YseY(string value)
		{
			tempFilePath = value;
		}

		public GVD.dVe bser()
		{
			return packageStore;
		}

		/// <summary>
		/// Replacing the store closes the previous one first; passing the current store again is a
		/// no-op, so it is not closed under itself.
		/// </summary>
		private void Tsep(GVD.dVe value)
		{
			if (packageStore == value)
				return;

			if (packageStore != null)
				packageStore.Close(false);

			packageStore = value;
		}

		/// <summary>
		/// True only when the instance was built with the default access mode and a loader has
		/// filled cscu.
		/// </summary>
		public bool nseA()
		{
			if (accessMode != default(AccessMode))
				return false;
			return cscu != null;
		}

		/// <summary>
		/// Relies on cscu and the package store both being usable as PVM.MVi; whichever is present
		/// serves the read.
		/// </summary>
		public PVM.MVi cseL()
		{
			PVM.MVi store = cscu;
			if (store != null)
				return store;
			return bser();
		}

		public string cscM()
		{
			return ProjectDirectory;
		}

		#region Loading project

		/// <summary>
		/// Points the project at a new path and saves there. A path not recognised as a project or
		/// autosave file leaves Location changed and returns without saving or reporting an error.
		/// If the path is locked by someone else, the previous location and its lock are restored
		/// and error names the cause.
		/// </summary>
		public void Hs5j(string path, out string error)
		{
			error = null;
			string previousLocation = Location;
			ReleaseLock();
			Location = path;

			if (!IVT.HVG.DetectProjectRtpFile(path) && !IVT.HVG.DetectAutoSaveFile(path))
				return;

			FileInfo info = new FileInfo(Location);
			// A missing file needs no lock check; for an existing one, a granted lock (or locking
			// switched off) allows the save.
			if (!info.Exists || AcquireLock())
			{
				Save(null);
				return;
			}

			Location = previousLocation;
			AcquireLock();

			string s;
			// Picks the message by whether the file is read-only or simply could not be locked.
			if (!info.IsReadOnly)
				s = hVv.VV2.DT1g(wxDc.FxDB.bJku(168814));
			else
				s = hVv.VV2.DT1g(wxDc.FxDB.bJku(23890));

			error = s;
		}

		public Stream Create(gzw.qzn pkg)
		{
			return Create(ewT.ItemReference.FromItem(pkg));
		}

		public Stream Create(Guid pkgId = default(Guid), Guid subPkgId = default(Guid), string tag = null)
		{
			return Create(ewT.ItemReference.Create(pkgId, subPkgId, tag));
		}

		/// <summary>
		/// In folder mode only the reference's Name reaches the open paged archive, so vseg or AseP
		/// must be active, or folderPartWriter is null.
		/// </summary>
		public Stream Create(ewT.ItemReference key)
		{
			if (vse2())
				return folderPartWriter.CreateFile(key.Name, null);
			return bser().qTgK(key.ToPath(), null);
		}

		/// <summary>
		/// With a sub-package id the path has two GUID segments, otherwise one; this overload
		/// passes true to Delete, while the ItemReference overload passes false.
		/// </summary>
		public void Delete(Guid pkgId, Guid? subPkgId = null)
		{
			string[] path;
			if (subPkgId.HasValue)
				path = new string[] {
				pkgId.ToString(wxDc.FxDB.bJku(50340)), subPkgId.Value.ToString(wxDc.FxDB.bJku(50340))
			};
			else
				path = new string[] {
				pkgId.ToString(wxDc.FxDB.bJku(50340))
			};

			bser().Delete(path, true);
		}

		public void Delete(ewT.ItemReference key)
		{
			bser().Delete(key.ToPath().Path, false);
		}

		/// <summary>
		/// In the default access mode only cscu is closed. Otherwise the store is disposed before
		/// its backing file is deleted, and then the project directory goes to VTxX.
		/// </summary>
		public void Close()
		{
			if (accessMode == default(AccessMode))
			{
				cscu.Close(false);
				return;
			}

			bser().Dispose();

			if (File.Exists(OseU()))
				File.Delete(OseU());

			IVT.HVG.VTxX(ProjectDirectory);
		}

		/// <summary>
		/// Looks up the reference built from the two ids and the same fixed tag that ImportZip and
		/// CopyParts treat specially.
		/// </summary>
		public bool Fs5L(Guid packageId, Guid subPackageId = default(Guid))
		{
			return bser().BTgb(
				ewT.ItemReference.Create(
					packageId,
					subPackageId,
					wxDc.FxDB.bJku(215234))
				.ToPath());
		}

		public static VV5.HVg Hs5z(object key)
		{
			return ((ewT.ItemReference)key).ToPath();
		}

		public static VV5.HVg Gsew(
			Guid packageId = default(Guid),
			Guid subPackageId = default(Guid),
			string tag = null)
		{
			return Hs5z(ewT.ItemReference.Create(packageId, subPackageId, tag));
		}

		public Stream Dset(ewT.ItemReference key)
		{
			return cseL().NC5e(Hs5z(key));
		}

		public IEnumerable<ewT.ItemReference> Kseh(Guid packageId)
		{
			return Wgh.zgc.Select<VV5.HVg, ewT.ItemReference>(cseL().HC5n(packageId), x => (ewT.ItemReference)x);
		}

		/// <summary>
		/// Hands BTgb-free listing: every store entry is turned into a reference and passed to bTuF
		/// with a predicate matching the reserved names or a fixed name suffix.
		/// </summary>
		public IEnumerable<ewT.ItemReference> RseM()
		{
			IEnumerable<ewT.ItemReference> keys = Wgh.zgc.Select<VV5.HVg, ewT.ItemReference>(bser().pTgX(), x => (ewT.ItemReference)x);
			IEnumerable<ewT.ItemReference> selected = Wgh.zgc.bTuF<ewT.ItemReference>(keys,
				key => Wgh.zgc.zT4Q<string>(reservedPartNames, key.Name) || key.Name.EndsWith(wxDc.FxDB.bJku(202394)));
			foreach (ewT.ItemReference key in selected)
				yield return key;
		}

		/// <summary>
		/// Only group names exactly 32 characters long that parse as a GUID are yielded; for
		/// example, a 36-character hyphenated name is skipped by the length check.
		/// </summary>
		public IEnumerable<Guid> zsey()
		{
			Guid pkg_id;
			foreach (string key in Fsem())
			{
				if (key.Length != 32 || !Guid.TryParse(key, out pkg_id))
					continue;
				yield return pkg_id;
			}
		}

		/// <summary>
		/// The criteria are alternatives: an entry is yielded once if its first segment matches
		/// pkgId, its second matches subPkgId, or its last matches tag. With every argument left at
		/// its default, nothing is yielded.
		/// </summary>
		public IEnumerable<ewT.ItemReference> FseT(
			Guid pkgId = default(Guid),
			Guid subPkgId = default(Guid),
			string tag = null)
		{
			var pkgId_str = pkgId.ToString(wxDc.FxDB.bJku(50340));
			var subPkgId_str = subPkgId.ToString(wxDc.FxDB.bJku(50340));
			foreach (var a in csev())
			{
				if (pkgId != Guid.Empty)
					if (a.Path[0] == pkgId_str)
					{
						yield return (ewT.ItemReference)a.Path;
						continue;
					}

				if (subPkgId != Guid.Empty)
					if (a.Path.Length > 1)
						if (a.Path[1] == subPkgId_str)
						{
							yield return (ewT.ItemReference)a.Path;
							continue;
						}

				if (tag != null)
					if (a.Path[a.Path.Length - 1] == tag)
					{
						yield return (ewT.ItemReference)a.Path;
						continue;
					}
			}
		}

		/// <summary>
		/// Yields the child group names under the package's group that parse as GUIDs; a missing
		/// store, group or child table gives an empty sequence.
		/// </summary>
		public IEnumerable<Guid> Use0(Guid packageId)
		{
			if (bser() == null)
				yield break;

			cVI.aV1 group = Wgh.zgc.jT4N<string, cVI.aV1>(bser().Groups, packageId.ToString(wxDc.FxDB.bJku(50340)), null);
			if (group == null || group.ChildGroups == null)
				yield break;

			Guid id;
			foreach (string name in group.ChildGroups.Keys)
			{
				if (!Guid.TryParse(name, out id))
					continue;
				yield return id;
			}
		}

		/// <summary>
		/// Enumeration follows nseA: the loaded cscu in the default access mode, otherwise the
		/// package store.
		/// </summary>
		private IEnumerable<VV5.HVg> EnumerateEntries()
		{
			if (nseA() == true)
			{
				return cscu.PTxW();
			}
			else
			{
				return bser().pTgX();
			}
		}

		private IEnumerable<VV5.HVg> csev()
		{
			return EnumerateEntries();
		}

		public IEnumerable<ewT.ItemReference> wses()
		{
			return Wgh.zgc.Select<VV5.HVg, ewT.ItemReference>(csev(), x => (ewT.ItemReference)x);
		}

		public IEnumerable<string> Fsem()
		{
			if (nseA() == false)
			{
				return bser().Groups.Keys;
			}
			else
			{
				return cscu.Root.children.Keys;
			}
		}

		/// <summary>
		/// Collects file stats for the package group, with pTku called with true, and reduces their
		/// LastWriteTime values with rT4k; an unknown package gives null.
		/// </summary>
		public DateTime? qseW(Guid packageId)
		{
			cVI.aV1 b = Wgh.zgc.jT4N<string, cVI.aV1>(bser().Groups, packageId.ToString(wxDc.FxDB.bJku(50340)), null);
			if (b == null)
				return null;
			List<XVU.lVX> stats = b.pTku(true);
			return Wgh.zgc.rT4k<DateTime>(Wgh.zgc.Select<XVU.lVX, DateTime>(stats, x => x.LastWriteTime));
		}

		/// <summary>
		/// Location is switched before loading so that locking works on the new path; if the load
		/// returns null, the lock is released and the earlier Location comes back.
		/// </summary>
		public fXY.SXF fseB(string path, out string error)
		{
			string initial_location = Location;
			Location = path;

			// An existing directory is always read as a folder, even if its name looks like a
			// project file.
			if (!new DirectoryInfo(path).Exists && (IVT.HVG.DetectProjectRtpFile(path) || IVT.HVG.DetectAutoSaveFile(path)))
			{
				fXY.SXF version = LoadFromFile(path, out error);
				if (version == null)
				{
					ReleaseLock();
					Location = initial_location;
				}

				return version;
			}

			fXY.SXF folderVersion = LoadFromFolder(path, out error);
			if (folderVersion == null)
			{
				ReleaseLock();
				Location = initial_location;
			}

			return folderVersion;
		}

		/// <summary>
		/// Copies the directory tree into the current store and reads the version; unlike
		/// LoadFromFile, no upgrade follows.
		/// </summary>
		private fXY.SXF LoadFromFolder(string path, out string error)
		{
			fXY.SXF ret;
			DirectoryInfo info = new DirectoryInfo(path);
			ImportFolder(info, default(Guid));

			bseC(out ret, out error);

			return ret;
		}

		/// <summary>
		/// Only two levels of nesting survive in the keys. For root/A/B/f, files in A are keyed
		/// (root, A) and f is keyed (A, B), because each call passes only its own id down.
		/// </summary>
		private void ImportFolder(DirectoryInfo directory, Guid parentId = default(Guid))
		{
			Guid folderId;
			// A directory name that is not a GUID gives Guid.Empty.
			Guid.TryParse(directory.Name, out folderId);
			FileSystemInfo[] entries = directory.GetFileSystemInfos();
			int i = 0;
			while (i < entries.Length)
			{
				var ent = entries[i];
				switch (ent)
				{
				case FileInfo x:
					ImportFile(x, folderId, parentId);
					break;
				case DirectoryInfo y:
					ImportFolder(y, folderId);
					break;
				}

				i++;
			}
		}

		private void ImportFile(FileInfo file, Guid folderId = default(Guid), Guid parentId = default(Guid))
		{
			// Files of a top-level folder (no parent) become (folder, Empty, name); deeper files
			// become (parent, folder, name).
			ewT.ItemReference key = ewT.ItemReference.Create(
				parentId == Guid.Empty ? folderId : parentId,
				parentId == Guid.Empty ? Guid.Empty : folderId,
				file.Name);

			using (FileStream input = file.Open(FileMode.Open))
			{
				using (Stream stream = Create(key))
				{
					input.CopyTo(stream);
				}
			}
		}

		public void Save(Func<string, bool> saveFilter)
		{
			SaveTo(Location, saveFilter);
		}

		/// <summary>
		/// In folder mode, files with the fixed suffix are deleted except the current version file.
		/// Their attributes are reset first so that read-only files can be removed too. The version
		/// file is then rewritten, and the standard folders are created. In store mode, version
		/// parts other than the current one are deleted, and the current part is written only if it
		/// is missing.
		/// </summary>
		private void PrepareSave()
		{
			if (vse2())
			{
				DirectoryInfo directory = new DirectoryInfo(ProjectDirectory);
				string versionPath = Path.Combine(ProjectDirectory, string.Format(wxDc.FxDB.bJku(364174), iNq.lN7.wTbA));

				foreach (FileInfo file in Wgh.zgc.ITqD<FileInfo>(IVT.HVG.XTxY(directory, wxDc.FxDB.bJku(202394), false)))
				{
					if (file.FullName == versionPath)
						continue;
					file.Attributes = FileAttributes.Normal;
					file.Delete();
				}

				StreamWriter writer = new StreamWriter(versionPath);
				writer.Write(iNq.lN7.sTbj);
				writer.Close();

				foreach (string folder in zzz.yzm.hmyN)
				{
					directory = new DirectoryInfo(Path.Combine(ProjectDirectory, folder.Replace(wxDc.FxDB.bJku(364428), "")));
					if (!directory.Exists)
						directory.Create();
				}

				return;
			}

			// This format call uses iNq.lN7.PTbY, while the folder branch uses wTbA.
			string partName = string.Format(wxDc.FxDB.bJku(364174), iNq.lN7.PTbY);
			List<string> versionParts = bser().hTgE();
			if (versionParts != null)
			{
				foreach (string name in Wgh.zgc.bTuF<string>(versionParts, x => x != partName))
					bser().Delete(new string[] { name }, false);

				if (versionParts.Contains(partName))
					return;
			}

			using (var writer = new StreamWriter(KVB.pVo.pT3d(bser().jTg1(partName, null))))
			{
				writer.Write(iNq.lN7.OTbX);
			}
		}

		public void MseO(string filePath, bool flag, Func<string, bool> filter)
		{
			SaveTo(filePath, filter);
		}

		/// <summary>
		/// Releasing the lock when the target is the current Location lets the copy overwrite a
		/// file this instance holds locked; the lock is taken again afterwards.
		/// </summary>
		private void SaveTo(string filePath, Func<string, bool> filter)
		{
			PrepareSave();

			bool isEqual = Location == filePath;

			if (isEqual) ReleaseLock();

			WriteArchive(filePath, filter);

			if (isEqual) AcquireLock();
		}

		/// <summary>
		/// The archive is first built in a GUID-named file beside the project directory, so the
		/// target is overwritten only once a complete archive exists. Failing to delete that
		/// temporary file is ignored.
		/// </summary>
		private void WriteArchive(string filePath, Func<string, bool> filter)
		{
			var output = Path.Combine(new DirectoryInfo(ProjectDirectory).Parent.FullName,
				Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340)) + wxDc.FxDB.bJku(8480));
			if (File.Exists(output))
				File.Delete(output);

			if (vse2() == true)
			{
				ZipProjectDirectory(output);
			}
			else
			{
				using (var dstFile = File.Create(output))
					GVD.dVe.rTgH(dstFile, bser(), filter);
			}

			File.Copy(output, filePath, true);
			try
			{
				File.Delete(output);
			}
			catch (IOException)
			{
			}
		}

		/// <summary>
		/// FastZip is called with recursion on and an empty filter, so the whole project directory
		/// goes in. The written zip is then reopened and its first entry read before closing.
		/// </summary>
		private void ZipProjectDirectory(string zipPath)
		{
			new FastZip().CreateZip(zipPath, ProjectDirectory, true, "");

			ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipPath));
			zipStream.GetNextEntry();
			zipStream.Close();
		}

		#endregion

		/// <summary>
		/// Folder mode and the project directory are swapped for a fresh temporary one until the
		/// returned object is disposed, which restores both values.
		/// </summary>
		public IDisposable Csei()
		{
			bool oldFolderMode = vse2();
			string oldProjDir = ProjectDirectory;
			SetFolderMode(true);
			ProjectDirectory = AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
			return new Disposables.DisposableAction(new Lg5.Ogg(() =>
			{
				ProjectDirectory = oldProjDir;
				SetFolderMode(oldFolderMode);
			}), null);
		}

		/// <summary>
		/// Builds ProjectDirectory, folder (with one fixed substring removed), the last two
		/// characters of the id string, the id, and id plus suffix, joined with a fixed separator.
		/// Substring(30, 2) needs an id string of at least 32 characters, so a 32-character id
		/// ending in "ab" lands in bucket "ab". Disposing closes the writer and clears it.
		/// </summary>
		public IDisposable vseg(Guid partId, string folder)
		{
			string key = partId.ToString(wxDc.FxDB.bJku(50340));
			string partPathStr = string.Concat(new string[] {
				ProjectDirectory,
				wxDc.FxDB.bJku(29814), folder.Replace(wxDc.FxDB.bJku(364428), ""),
				wxDc.FxDB.bJku(29814), key.Substring(30, 2),
				wxDc.FxDB.bJku(29814), key,
				wxDc.FxDB.bJku(29814), key, wxDc.FxDB.bJku(313590)
			});
			var partDirectory = new FileInfo(partPathStr).Directory;
			if (!partDirectory.Exists)
			{
				partDirectory.Create();
			}
			folderPartWriter = new PagedStorage.PagedArchive(File.Create(partPathStr), AccessMode.Write);
			return new Disposables.DisposableAction(new Lg5.Ogg(CloseFolderPartWriter), null);
		}

		/// <summary>
		/// Needs an outer vseg or AseP scope, since on dispose the buffered archive is written into
		/// the previous folderPartWriter as a file named by partId. Creates made meanwhile go into
		/// the temporary stream.
		/// </summary>
		public IDisposable AseP(Guid partId)
		{
			PagedStorage.PagedArchive oldStore = folderPartWriter;
			string partName = partId.ToString(wxDc.FxDB.bJku(50340));
			Stream temp = AppRuntime.AppHost.Services.WClT();
			folderPartWriter = new PagedStorage.PagedArchive(temp, AccessMode.Write);

			return new Disposables.DisposableAction(new Lg5.Ogg(() =>
			{
				// The temporary stream is rewound and read after this close, so the close must
				// leave it usable; it is closed last.
				folderPartWriter.Close(true);
				folderPartWriter = oldStore;
				Stream packingStream = oldStore.CreateFile(partName, null);
				temp.Seek(0, SeekOrigin.Begin);
				temp.CopyTo(packingStream);
				packingStream.Close();
				temp.Close();
			}), null);
		}

		#region internal

		/// <summary>
		/// Any existing lock is dropped first. With locking off the result is true, and an
		/// exception from the lock service counts as failure.
		/// </summary>
		protected bool AcquireLock()
		{
			ReleaseLock();
			if (!xseH())
				return true;

			try
			{
				return AppRuntime.AppHost.Services.mCt3(Location);
			}
			catch
			{
				return false;
			}
		}

		protected void ReleaseLock()
		{
			if (Location != null)
				AppRuntime.AppHost.Services.gCtm(Location);
		}

		/// <summary>
		/// A writable file must be lockable or loading stops with an error; read-only files load
		/// without a lock. The lock is dropped again while the file is read, and is taken again
		/// only after a successful load.
		/// </summary>
		private fXY.SXF LoadFromFile(string path, out string error)
		{
			ReleaseLock();
			if (new FileInfo(path).IsReadOnly == false)
			{
				if (!AcquireLock())
				{
					error = hVv.VV2.DT1g(wxDc.FxDB.bJku(168814));
					return null;
				}
			}

			// The new directory is created up front and removed through VTxX if loading fails, so
			// a failed load keeps the old ProjectDirectory.
			string newProjDir = AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
			string oldProjDir = ProjectDirectory;
			string storePath = Path.Combine(oldProjDir, Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340)) + wxDc.FxDB.bJku(8480));

			ReleaseLock();

			FileStream stream = new FileStream(path, FileMode.Open,
				FileAccess.Read, FileShare.ReadWrite);

			bool result;
			try
			{
				// The previous loaded content is handed to MTRL and cleared before any branch
				// runs, so it is gone even when this load fails.
				if (cscu != null)
					cscu.MTRL();
				cscu = null;

				// Zip input always gets a new store, whatever the access mode; non-zip input is
				// loaded into cscu only in the default mode.
				if (IsZipStream(stream) == true)
				{
					Tsep(new GVD.dVe(File.Open(storePath, FileMode.OpenOrCreate, FileAccess.ReadWrite),
						AccessMode.ReadWrite, false));
					ImportZip(stream, bser());

					error = null;
					result = true;
				}
				else if (accessMode == default(AccessMode))
				{
					result = aVu.hVq.Load(path, out cscu, out error);
				}
				else
				{
					Tsep(new GVD.dVe(File.Open(storePath, FileMode.OpenOrCreate, FileAccess.ReadWrite),
						AccessMode.ReadWrite, false));
					// The autosave check on the path is passed to lTgd as its flag.
					result = GVD.dVe.lTgd(stream, bser(), IVT.HVG.DetectAutoSaveFile(path), out error);
				}
			}
			finally
			{
				stream.Dispose();
			}

			if (!result)
			{
				IVT.HVG.VTxX(newProjDir);
				return null;
			}

			// Only on success do the project directory and backing-file path switch to the new
			// values, and then the version is read and upgraded.
			AcquireLock();
			ProjectDirectory = newProjDir;
			YseY(storePath);

			return ReadVersion(out error);
		}

		/// <summary>
		/// Reads four bytes and rewinds, so the stream must be seekable. The bytes are compared, in
		/// machine byte order, with a fixed constant.
		/// </summary>
		private static bool IsZipStream(Stream stream)
		{
			byte[] numArray = new byte[4];
			stream.Read(numArray, 0, 4);
			stream.Seek(0, SeekOrigin.Begin);
			return BitConverter.ToUInt32(numArray, 0) == 67324752U;
		}

		/// <summary>
		/// False for missing files and names that are neither project nor autosave files; otherwise
		/// the zip check decides.
		/// </summary>
		public static bool JseQ(object path)
		{
			FileInfo file = new FileInfo((string)path);
			if (!file.Exists)
				return false;

			if (!IVT.HVG.DetectProjectRtpFile(path) && !IVT.HVG.DetectAutoSaveFile(path))
				return false;

			using (var fileStream = file.OpenRead())
			{
				return IsZipStream(fileStream);
			}
		}

		/// <summary>
		/// Only file entries whose names match one of three fixed patterns are imported. The first
		/// path segment names the target part, and the last segment, minus its suffix, must parse
		/// as the package GUID, or Guid.Parse throws.
		/// </summary>
		private void ImportZip(FileStream archive, GVD.dVe target)
		{
			using (var zip = new ZipFile(archive))
			{
				foreach (ZipEntry entry in zip)
				{
					if (entry.IsFile == false)
						continue;

					if (!entry.Name.EndsWith(wxDc.FxDB.bJku(313590))
						&& !entry.Name.Contains(wxDc.FxDB.bJku(202394))
						&& !entry.Name.Contains(wxDc.FxDB.bJku(399622)))
						continue;

					var name_parts = entry.Name.Split('/');
					string part_path_str = name_parts[0];
					string file_name = name_parts.Length <= 1 ? null : Wgh.zgc.Last<string>(name_parts);
					Guid pkg_id = file_name == null
						? Guid.Empty
						: Guid.Parse(file_name.Replace(wxDc.FxDB.bJku(313590), ""));

					using (var stream = zip.GetInputStream(entry))
					{
						// Entries of these two kinds are copied whole as a single part, without
						// being opened as paged archives.
						if (part_path_str.Contains(wxDc.FxDB.bJku(202394)))
						{
							ewT.ItemReference tempKey = new ewT.ItemReference();
							tempKey.Name = part_path_str;
							using (var toStream = KVB.pVo.pT3d(target.qTgK(tempKey.ToPath(), null)))
								stream.CopyTo(toStream);
							continue;
						}

						if (part_path_str == wxDc.FxDB.bJku(399644))
						{
							ewT.ItemReference tempKey = new ewT.ItemReference();
							tempKey.Name = wxDc.FxDB.bJku(223856);
							using (var toStream = KVB.pVo.pT3d(target.qTgK(tempKey.ToPath(), null)))
								stream.CopyTo(toStream);
							continue;
						}

						// The entry is buffered in memory; buffers under 1000 bytes are skipped.
						MemoryStream tempMem = KVB.pVo.ET3H(stream);
						if (tempMem.Length < 1000)
							continue;

						using (var server = new PagedStorage.PagedArchive(tempMem, AccessMode.Read))
						{
							// An archive holding the fixed part is copied directly with an empty
							// sub-package. Otherwise each inner file must be named by a GUID and
							// is opened as a nested archive.
							if (Wgh.zgc.zT4Q<string>(server.FileNames, wxDc.FxDB.bJku(215234)))
							{
								CopyParts(target, server, part_path_str, pkg_id, Guid.Empty);
								continue;
							}

							foreach (var partName in server.FileNames)
							{
								var groupId = Guid.Parse(partName);
								// A nested group equal to the package id maps to Guid.Empty, so
								// its parts land at package level.
								if (groupId == pkg_id)
									groupId = Guid.Empty;
								using (var ss = new PagedStorage.PagedArchive(server.OpenFile(partName), AccessMode.Read))
									CopyParts(target, ss, part_path_str, pkg_id, groupId);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The fixed part name is replaced by its folder name only when that folder is in
		/// hmT.NmG.DsA4; every other name passes through.
		/// </summary>
		private static string ResolvePartName(string partName, string folder)
		{
			if (partName == wxDc.FxDB.bJku(215234) && hmT.NmG.DsA4.Contains(folder))
				return folder;

			return partName;
		}

		/// <summary>
		/// Each part goes to the writer under the package and sub-package ids. The header folder is
		/// the exception: it is stored with an empty package id under headerPartName. Only the
		/// fixed part's stream is wrapped through pT3d. An exception skips that part and the loop
		/// goes on.
		/// </summary>
		private static void CopyParts(
			GVD.dVe writer,
			PagedStorage.PagedArchive reader,
			string part_path_str,
			Guid pkg_id,
			Guid subPkgId)
		{
			foreach (var partName in reader.FileNames)
			{
				try
				{
					using (pxHW.oxHD fr = reader.OpenFile(partName))
					{
						var key = new ewT.ItemReference();

						key.PackageId = pkg_id;
						key.SubPackageId = subPkgId;

						if (part_path_str == headerPartName)
						{
							key.PackageId = Guid.Empty;
							key.Name = headerPartName;
						}
						else
							key.Name = ResolvePartName(partName, part_path_str);

						Stream fw = writer.qTgK(key.ToPath(), null);
						if (partName == wxDc.FxDB.bJku(215234)) fw = KVB.pVo.pT3d(fw);
						using (fw)
							fr.CopyTo(fw);
					}
				}
				catch
				{ }
			}
		}

		/// <summary>
		/// A failed read returns null with the message; after a successful read, Upgrade may change
		/// the version and message before it is returned.
		/// </summary>
		private fXY.SXF ReadVersion(out string message)
		{
			fXY.SXF v;
			if (!bseC(out v, out message))
				return null;

			Upgrade(ref v, ref message);
			GC.Collect();

			return v;
		}

		private (Guid, Guid, string) ParsePartPath(string path)
		{
			int i = path.IndexOf('/');
			int j = path.IndexOf('/', i + 1);
			int k = path.IndexOf('/', j + 1);
			var partName = path.Substring(0, i);
			var subPkgId = Guid.Parse(path.Substring(i + 1, j - i - 1));
			var pkgId = Guid.Parse(path.Substring(j + 1, k - j - 1));
			return (subPkgId, pkgId, partName);
		}

		public bool bseC(out fXY.SXF version, out string message)
		{
			List<string> partNames;
			if (nseA())
				partNames = cscu.STRz();
			else
				partNames = bser().hTgE();

			if (Wgh.zgc.prs(partNames))
			{
				version = new fXY.SXF(1, 0, 0, 0);
				message = null;
				return true;
			}

			fXY.SXF maxVersion = fXY.SXF.kTvc();
			string partName = partNames[0];
			foreach (var name in partNames)
			{
				var parsed = fXY.SXF.HTv8(name);
				if (parsed > maxVersion)
				{
					maxVersion = parsed;
					partName = name;
				}
			}

			using (Stream input = KVB.pVo.jT39(cseL().NC5e(new string[] { partName })))
				return Gseb(input, false, out message, out version);
		}

		/// <summary>
		/// Scans elements in order. The status element sets result to the negation of one boolean
		/// attribute (true if absent or unparseable) and reads the hasText and isNewer flags;
		/// bool.TryParse leaves them false on failure. The version element's text becomes version.
		/// The first message element for the chosen mode returns, with its text when hasText is set
		/// and otherwise a formatted comparison.
		/// </summary>
		public static bool Gseb(object stream, bool alternate, out string message, out fXY.SXF version)
		{
			XmlTextReader xml = new XmlTextReader((Stream)stream);
			// With the resolver null, no external resources are fetched while parsing.
			xml.XmlResolver = null;
			xml.NameTable.Add(wxDc.FxDB.bJku(399110));
			xml.NameTable.Add(wxDc.FxDB.bJku(399144));
			xml.NameTable.Add(wxDc.FxDB.bJku(4998));
			xml.NameTable.Add(wxDc.FxDB.bJku(399160));
			xml.NameTable.Add(wxDc.FxDB.bJku(74150));
			xml.NameTable.Add(wxDc.FxDB.bJku(399184));

			bool result = true;
			bool hasText = false;
			bool isNewer = false;
			version = fXY.SXF.kTvc();

			while (xml.Read())
			{
				if (xml.NodeType != XmlNodeType.Element)
					continue;

				string name = xml.Name;
				if (name == wxDc.FxDB.bJku(399110))
					continue;

				if (name == wxDc.FxDB.bJku(399144))
				{
					bool flag;
					if (bool.TryParse(xml.GetAttribute(wxDc.FxDB.bJku(215032)), out flag))
						result = !flag;
					else
						result = true;

					bool.TryParse(xml.GetAttribute(wxDc.FxDB.bJku(399160)), out hasText);
					bool.TryParse(xml.GetAttribute(wxDc.FxDB.bJku(399210)), out isNewer);
				}
				else if (name == wxDc.FxDB.bJku(4998))
				{
					xml.Read();
					version = new fXY.SXF(xml.ReadContentAsString());

					// A version not newer than TTb0 skips the reader ahead to the end of the
					// status element, past any message elements inside it.
					if (version <= iNq.lN7.TTb0())
					{
						while (xml.NodeType != XmlNodeType.EndElement || xml.Name != wxDc.FxDB.bJku(399144))
							xml.Read();
					}
				}
				else if (name == wxDc.FxDB.bJku(74150))
				{
					if (alternate)
						continue;

					if (hasText)
					{
						xml.Read();
						message = xml.ReadContentAsString();
						return result;
					}

					message = global::Quaratia.Export.Messages.ExportMessages.FormatComparison(version, isNewer);
					return result;
				}
				else if (name == wxDc.FxDB.bJku(399184))
				{
					if (!alternate)
						continue;

					if (hasText)
					{
						xml.Read();
						message = xml.ReadContentAsString();
						return result;
					}

					// KTvH chooses the precision, and both versions are formatted at that
					// precision for the message.
					int precision = version.KTvH(iNq.lN7.TTb0());
					message = hVv.VV2.IT1i(wxDc.FxDB.bJku(399682), new object[] {
						version.iTvd(precision),
						iNq.lN7.TTb0().iTvd(precision),
						isNewer ? yV0.hVt.aT1r : yV0.hVt.aT16
					});
					return result;
				}
			}

			// Reaching the end with no message element gives an empty message and true, whatever
			// the status attribute set.
			message = "";
			return true;
		}

		/// <summary>
		/// Calls made while isUpgrading is set return at once. The guard scope is built from
		/// SetUpgrading and the current flag, and only versions below LTbc go on to UpgradeLegacy.
		/// </summary>
		private void Upgrade(ref fXY.SXF version, ref string message)
		{
			if (isUpgrading)
				return;

			using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpgrading), isUpgrading))
			{
				if (version < iNq.lN7.LTbc)
					UpgradeLegacy(ref version, ref message);
			}
		}

		private void UpgradeLegacy(ref fXY.SXF version, ref string message)
		{
		}

		/// <summary>
		/// For every directory two levels below root, each file with the fixed suffix is moved into
		/// a new subdirectory named after the file name minus its last six characters. A file named
		/// N plus that six-character ending ends up as b/N/N followed by the suffix.
		/// </summary>
		private static void MoveItemFiles(string root)
		{
			DirectoryInfo[] dirList = new DirectoryInfo(root).GetDirectories();
			for (int i = 0; i < dirList.Length; i++)
			{
				DirectoryInfo[] dirList2 = dirList[i].GetDirectories();
				for (int a_i = 0; a_i < dirList2.Length; a_i++)
				{
					DirectoryInfo b = dirList2[a_i];
					foreach (FileInfo file in Wgh.zgc.ITqD<FileInfo>(IVT.HVG.XTxY(b, wxDc.FxDB.bJku(313590), false)))
					{
						string j = file.Name.Substring(0, file.Name.Length - 6);
						string k = string.Concat(b.FullName, wxDc.FxDB.bJku(29814), j);
						Directory.CreateDirectory(k);

						file.MoveTo(string.Concat(k, wxDc.FxDB.bJku(29814), j, wxDc.FxDB.bJku(313590)));
					}
				}
			}
		}

		#endregion internal

		/// <summary>
		/// The scope end set up by vseg; it needs an open writer, then clears the field so later
		/// folder-mode Creates cannot reach a closed archive.
		/// </summary>
		private void CloseFolderPartWriter()
		{
			folderPartWriter.Close(false);
			folderPartWriter = null;
		}

		private void SetUpgrading(bool value)
		{
			isUpgrading = value;
		}
	}
}
