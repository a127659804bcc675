/*
 * Saves, loads, reloads and copies a document through a swappable store object (read with g09R,
 * replaced with O09x), with textValue holding the current file name, and imports or converts
 * packages into it. Every public operation except BeginBatch and the static helpers takes the
 * monitor on syncRoot. Load and SaveAs set the new name and store first, then restore the old ones
 * if the store reports an error. The second event is raised only once a name change has stuck.
 * changedIds is cleared after each successful Save or load, and older files are converted package
 * by package in dependency order.
 */
namespace qoX
{
using System;


using System.Collections;

using System.Collections.Generic;


using System.Windows.Forms;

using System.IO;

using Quaratia;

using Quaratia.IO;

using Quaratia.DocumentModel;

public partial class Dop : global::pxsa.ixsu, global::System.IDisposable
{
	/// <summary>
	/// The name is normalised by replacing one marker with another. The result is the text after
	/// the last normalised marker and before the last occurrence of a third marker. Empty input and
	/// existing directory paths are returned unchanged.
	/// </summary>
	public static global::System.String GetFileTitle(object path)
	{
		if (global::MelsaVan.StringExtensions.IsEmpty(path))
		{
			return (string)path;
		}
		if (global::System.IO.Directory.Exists((string)path))
		{
			return (string)path;
		}
		path = ((string)path).Replace(wxDc.FxDB.bJku(29814), wxDc.FxDB.bJku(29808));
		int start = ((string)path).LastIndexOf(wxDc.FxDB.bJku(29808), global::System.StringComparison.Ordinal) + 1;
		return ((string)path).Substring(start, ((string)path).LastIndexOf(wxDc.FxDB.bJku(1512), global::System.StringComparison.Ordinal) - start);
	}

	public string FileName
	{
		get
		{
			return textValue;
		}
		set
		{
			// The event is raised only on a real change. SaveAs and LoadCore write textValue
			// directly and raise it themselves, so a rolled-back name change raises nothing.
			if (textValue != value)
			{
				textValue = value;
				RaiseSecondEvent(global::System.EventArgs.Empty);
			}
		}
	}

	private bool s0HO;

	/// <summary>
	/// This is a bare flag with no event. ApplyDocumentChange and SaveAs clear it, and Save never
	/// reads it.
	/// </summary>
	public bool IsModified
	{
		get
		{
			return s0HO;
		}
		set
		{
			s0HO = value;
		}
	}

	public global::qoX.Dop.Y9a Team
	{
		get
		{
			return helper;
		}
	}

	public void Save()
	{
		global::System.Boolean lockTaken = false;
		try
		{
			// All public members take the same monitor on this.syncRoot; Monitor is reentrant, so SaveAs
			// calling Save, or ImportPackage calling ImportPackages, on the same thread does not
			// deadlock.
			global::System.Threading.Monitor.Enter(this.syncRoot, ref lockTaken);
			// This is evaluated once at entry, before any event handler runs, so the storage
			// branch below follows the state at that moment.
			global::System.Boolean isTeamProject = Team.FvBh();
			RaiseThirdEvent(global::System.EventArgs.Empty);
			h0d5();
			W0dY();
			K0dU(false);
			// The file version is stamped and both version histories are appended on every save,
			// team or not.
			s09G(iNq.lN7.TTb0());
			DocumentSettings.FileVersionHistory.Add(Q09Q());
			DocumentSettings.AssemblyVersionHistory.Add(iNq.lN7.PTbY);
			if (!isTeamProject)
			{
				// The settings item and the store save are written inside one unit of work, with
				// the same j0dN callback that SaveCopy passes.
				using (global::Disposables.DisposableAction unitOfWork = e0dc())
				{
					SaveDocumentSettings();
					g09R().Save(new global::System.Func<string, bool>(j0dN));
				}
			}
			else
			{
				Team.JvmZ();
				Team.Wvmc(true);
			}
			// Bookkeeping runs only if every step above returned. An exception leaves changedIds
			// intact and skips the first event.
			global::System.GC.Collect();
			changedIds.Clear();
			RaiseFirstEvent(global::System.EventArgs.Empty);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(this.syncRoot);
			}
		}
	}

	public global::System.IDisposable BeginBatch()
	{
		// No lock is taken here; the returned disposable comes straight from the current store.
		return g09R().Csei();
	}

	public void SaveCopy(string fileName, bool option = false)
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			using (global::Disposables.DisposableAction unitOfWork = e0dc())
			{
				// The current store writes to fileName, but textValue, changedIds and the events
				// are left untouched, so the document keeps its own name.
				g09R().MseO(fileName, option, new global::System.Func<string, bool>(j0dN));
			}
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	public void FlushPending()
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			// These are the same two steps Save runs, in the opposite order: K0dU first, then
			// W0dY.
			K0dU(false);
			W0dY();
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	public void ImportPackages(global::System.Collections.Generic.IEnumerable<gzw.qzn> packages, global::System.IO.Stream stream = null)
	{
		var syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			packages = Wgh.zgc.ITqD<gzw.qzn>(packages);
			global::System.Collections.Generic.Dictionary<global::UzB.xzo, object> results;
			// The results dictionary is filled by d0dA and then discarded.
			d0dA(packages, out results, stream);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit((object)syncRoot);
			}
		}
	}

	public void RefreshPackages(System.Collections.ICollection packageIds)
	{
		var syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			global::System.Collections.IEnumerator enumerator = packageIds.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					// Each element must be a boxed Guid, or the unboxing cast throws.
					System.Guid id = (global::System.Guid)enumerator.Current;
					var info = Q09P().Wm04(id);
					// Ids whose package cannot be obtained are skipped. Each package that is
					// obtained is disposed after its import.
					gzw.qzn package = i0do(info.PackageId, true, null, default(global::System.Guid), null);
					if (package != null)
					{
						System.IO.Stream stream = null;
						var streamPackage = package as global::yFn.SFf;
						if (!(streamPackage == null))
						{
							stream = streamPackage.e0x5();
						}
						ImportPackage(package, stream);
						package.Dispose();
					}
				}
			}
			finally
			{
				// This mirrors what foreach does for a non-generic enumerator: it is disposed only
				// if it implements IDisposable.
				var disposable = enumerator as global::System.IDisposable;
				if (!(disposable == null))
				{
					disposable.Dispose();
				}
			}
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit((object)syncRoot);
			}
		}
	}

	public void ImportPackage(global::gzw.qzn package, global::System.IO.Stream stream = null)
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			// A single package goes through the batch path as a one-element array. The monitor is
			// reentrant, so the nested lock does not block.
			ImportPackages(new gzw.qzn[] { package }, stream);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	public bool SaveAs(string fileName, out string errorMessage)
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			var previousFileName = textValue;
			// The new name is set before Hs5j so the store call receives it. IsModified is cleared
			// at the same time.
			textValue = fileName;
			IsModified = false;
			g09R().Hs5j(textValue, out errorMessage);
			if (errorMessage == null)
			{
				RaiseSecondEvent(global::System.EventArgs.Empty);
				// A null errorMessage means success, and Save runs under the lock this method
				// already holds.
				Save();
				return true;
			}
			// On failure only the name is put back, and no event is raised.
			textValue = previousFileName;
			return false;
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	public void ReleaseFileLock()
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			AppRuntime.AppHost.Services.gCtm(textValue);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	/// <summary>
	/// The current lock is always released first. When I09I() is false no new lock is taken and the
	/// result is still true. Any exception from the lock call counts as failure.
	/// </summary>
	private bool RenewFileLock()
	{
		ReleaseFileLock();
		if (!I09I())
		{
			return true;
		}
		bool locked;
		try
		{
			locked = AppRuntime.AppHost.Services.mCt3(textValue);
		}
		catch
		{
			locked = false;
		}
		return locked;
	}

	public bool Load(string fileName, out string errorMessage, bool fullConvert = true, global::Quaratia.IO.AccessMode mode = global::Quaratia.IO.AccessMode.ReadWrite)
	{
		var syncRoot = this.syncRoot;
		var lockTaken = false;
		bool loaded;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			var store = new global::Hwj.EwC(mode);
			// The new store is told the I09I() result before LoadCore swaps it in.
			store.FseF(I09I());
			loaded = LoadCore(store, fileName, fullConvert, out errorMessage);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit((object)syncRoot);
			}
		}
		return loaded;
	}

	private bool LoadCore(global::Hwj.EwC store, string fileName, bool fullConvert, out string errorMessage)
	{
		var syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			var loadingArgs = new global::Qoi.coy(fileName);
			G08j(loadingArgs);
			// A cancelled load returns before the store or name is touched, with the message taken
			// from the event args.
			if (loadingArgs.Cancel)
			{
				errorMessage = loadingArgs.l08d();
				return false;
			}
			var previousStore = g09R();
			O09x(store);
			string previousFileName = textValue;
			textValue = fileName;
			try
			{
				global::fXY.SXF fileVersion;
				// A null version means the store failed to open the file. The new store is then
				// closed and the old store and name are reinstated.
				fileVersion = g09R().fseB(textValue, out errorMessage);
				if (fileVersion == null)
				{
					RestorePrevious(previousStore, previousFileName);
					return false;
				}
				s09G(fileVersion);
				ApplyDocumentChange(Quaratia.DocumentModel.Saving.DocumentChangeAction.FileLoad, false, true);
				if (fullConvert)
				{
					ConvertFromVersion(Q09Q());
				}
			}
			catch
			{
				// On an exception the same rollback runs before rethrowing, so the document never
				// keeps a half-opened store.
				RestorePrevious(previousStore, previousFileName);
				throw;
			}
			// The old file's lock is released and the old store closed only after the new file has
			// loaded, so a failed load keeps both.
			if (global::IVT.HVG.kTxC(previousFileName))
			{
				AppRuntime.AppHost.Services.gCtm(previousFileName);
			}
			previousStore.Close();
			RaiseSecondEvent(global::System.EventArgs.Empty);
			changedIds.Clear();
			global::System.GC.Collect();
			return true;
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit((object)syncRoot);
			}
		}
	}

	public bool Reload(string fileName, out string errorMessage)
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		bool succeeded;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			ReopenPackageFile();
			// Unlike LoadCore, this keeps the current store and textValue. Success is judged only
			// by an empty errorMessage, and the returned version is ignored.
			g09R().fseB(fileName, out errorMessage);
			ApplyDocumentChange(Quaratia.DocumentModel.Saving.DocumentChangeAction.FileLoad, false, false);
			succeeded = global::MelsaVan.StringExtensions.IsEmpty(errorMessage);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
		return succeeded;
	}

	private void RestorePrevious(global::Hwj.EwC previousStore, string previousFileName)
	{
		// A failure while closing the new store is swallowed so that the previous store and name
		// are still restored.
		try
		{
			g09R().Close();
		}
		catch (global::System.Exception)
		{
		}
		O09x(previousStore);
		textValue = previousFileName;
	}

	private void ConvertFromVersion(global::fXY.SXF fileVersion)
	{
		// Only files older than LTbc are converted. The version is then restamped, so a second
		// call does nothing.
		if (fileVersion < global::iNq.lN7.LTbc)
		{
			// Packages are converted masters first. For example, if B strongly links to A, A is
			// converted before B, and each package is converted once.
			foreach (global::vzf.wzO package in y0dQ(Wgh.zgc.ITqD<global::vzf.wzO>(Q09P().Dm0R()), new global::System.Collections.Generic.List<System.Guid>()))
			{
				ConvertPackage(this, package);
			}
			s09G(iNq.lN7.TTb0());
		}
	}

	/// <summary>
	/// The packages of infos, each after the masters it links to strongly (post-order), every
	/// package id once: ids already in convertedIds are skipped and each yielded id is added to it
	/// (build A's EyhI). The check comes after a package's masters are walked, so a package also
	/// reachable deeper down is yielded at its first post-order place.
	/// </summary>
	public static global::System.Collections.Generic.IEnumerable<global::vzf.wzO> y0dQ(global::System.Collections.Generic.IEnumerable<global::vzf.wzO> infos, global::System.Collections.Generic.List<System.Guid> convertedIds)
	{
		// Example: for infos [B, C], where B and C both strongly link to A, the walk yields A, B,
		// C. The visit to A under C finds A's id already in the list.
		foreach (global::vzf.wzO info in infos)
		{
			// The same list is passed down, so the whole walk shares one duplicate filter.
			foreach (global::vzf.wzO master in y0dQ(GetLinkedMasters(info), convertedIds))
			{
				yield return master;
			}
			if (!convertedIds.Contains(info.PackageId))
			{
				convertedIds.Add(info.PackageId);
				yield return info;
			}
		}
	}

	/// <summary>
	/// The masters the package links to strongly, looked up in the package's document (build A's
	/// mOlh.mOaI); links to anything else, or to nothing, are skipped.
	/// </summary>
	private static global::System.Collections.Generic.IEnumerable<global::vzf.wzO> GetLinkedMasters(global::vzf.wzO info)
	{
		foreach (global::UzB.xzo dependency in info.wmhY())
		{
			if (!dependency.IsStrong)
			{
				continue;
			}
			// The dependency's target id is resolved in the package's own document. Results of any
			// other type are dropped by the as-cast.
			global::czA.DzH master = info.uCEn().Wm04(dependency.Emhw()) as global::czA.DzH;
			if (master == null)
			{
				continue;
			}
			yield return master;
		}
	}

	public static void ConvertPackage(object owner, object packageInfo)
	{
		// Both arguments are cast without checks, so the wrong types throw InvalidCastException.
		var document = (global::qoX.Dop)owner;
		var info = (global::vzf.wzO)packageInfo;
		gzw.qzn package = document.a0d8(info.PackageId, info.gmh8());
		if (package == null)
		{
			return;
		}
		global::System.IO.Stream stream = null;
		global::yFn.SFf streamPackage = package as global::yFn.SFf;
		if (streamPackage != null)
		{
			stream = streamPackage.e0x5();
			// When the stream package reports a non-null f0aU value, that value is passed to amWx
			// before importing.
			if ((object)streamPackage.f0aU() != null)
			{
				global::Xxsz.fxsm.amWx(streamPackage.f0aU());
			}
		}
		// Packages older than eTb9 are imported whole. Newer ones are imported as the list
		// WCaz(true) returns, sharing the same stream.
		if (package.LmsG() < global::iNq.lN7.eTb9)
		{
			document.ImportPackage(package, stream);
		}
		else
		{
			document.ImportPackages(package.WCaz(true), stream);
		}
		if (streamPackage != null)
		{
			// g0x2 runs only for stream packages, after the import, and the package is disposed
			// last.
			streamPackage.g0x2();
		}
		package.Dispose();
	}

	private void ApplyDocumentChange(Quaratia.DocumentModel.Saving.DocumentChangeAction action, bool flag = false, bool secondaryFlag = false)
	{
		IsModified = false;
		// IsModified is cleared before B0dT runs, so B0dT sees an unmodified document.
		B0dT(Load(false), action, flag, secondaryFlag);
	}

	public void SaveDocumentSettings()
	{
		// When nseA() is true the method returns before taking the lock and writes nothing.
		if (g09R().nseA())
		{
			return;
		}
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			var settings = new global::zzz.yzm(DocumentSettings, null);
			settings.nmyP(false);
			settings.fmMN();
			// The settings are written to a store item created with empty ids and the same key
			// that LoadDocumentSettings reads.
			using (global::System.IO.Stream stream = global::KVB.pVo.pT3d(g09R().Create(default(global::System.Guid), default(global::System.Guid), wxDc.FxDB.bJku(223856))))
			{
				global::Quaratia.Platform.ObjectPersistence.Save(settings, stream);
			}
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	private void LoadDocumentSettings(bool fromTeam = false)
	{
		if (fromTeam)
		{
			// Team settings are copied against this document's Q09P() object rather than shared.
			// Without team settings, fresh defaults are built.
			doj.UoC teamSettings = Team.JvWY().DocumentSettings;
			if (teamSettings == null)
			{
				DocumentSettings = new doj.UoC((gzw.qzn)this.Q09P());
			}
			else
			{
				DocumentSettings = (doj.UoC)teamSettings.Copy((gzw.qzn)this.Q09P());
			}
			return;
		}
		global::System.IO.Stream rawStream = g09R().Dset(global::ewT.ItemReference.Create(default(global::System.Guid), default(global::System.Guid), wxDc.FxDB.bJku(223856)));
		if (rawStream != null)
		{
			global::zzz.yzm settings;
			using (var stream = global::KVB.pVo.jT39(rawStream))
			{
				// The loaded object must be a yzm, or the cast throws. It is then bound to Q09P()
				// and prepared by these calls before pmyo yields the settings.
				settings = (global::zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(stream, 96d, false);
			}
			settings.smMX(this.Q09P());
			global::zzz.yzm.nmML(settings, false);
			settings.fmMA();
			settings.ImMj();
			DocumentSettings = (global::doj.UoC)settings.pmyo();
			return;
		}
		// A missing settings item is not an error; fresh defaults are built instead.
		DocumentSettings = new doj.UoC((gzw.qzn)this.Q09P());
	}

	public wxHC.IxHT FindItem(global::System.Guid firstId, global::System.Guid secondId, lzI.xz1 options = null)
	{
		return null;
	}

	public global::System.DateTime? GetModifiedTime(global::System.Guid id)
	{
		object syncRoot = this.syncRoot;
		var lockTaken = false;
		global::System.DateTime? modified;
		try
		{
			global::System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
			// The lookup is done entirely by the current store.
			modified = g09R().qseW(id);
		}
		finally
		{
			if (lockTaken)
			{
				global::System.Threading.Monitor.Exit((object)syncRoot);
			}
		}
		return modified;
	}

	private bool HasCollectedItems
	{
		get
		{
			// This is true once entryList has been assigned, even if the list is empty.
			return entryList != null;
		}
	}
}
}
