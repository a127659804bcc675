/*
 * Saves, loads and rewrites the document through a file-access object returned by GyhJ(), with
 * most public operations holding the lock on gyoK. Because Monitor locks can be re-entered by the
 * same thread, nested calls such as vymz into Save, gymp into TymJ and Load into Fyhg take the
 * same lock again without blocking. Save prepares state, stamps the current version into the
 * settings history, and then either writes through the file access or hands off to Team. Loading
 * installs a new file access, reads the version, and on failure puts back the previous access and
 * file name via ryhc. Files older than xIFS.gIsG are upgraded by SyhV, which rewrites every
 * package it enumerates.
 */
using Quaratia.DocumentModel.Saving;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using cOam;
using eVaz;
using OOa2;
using uOlo;
using yOlc;
using zVPW;
using Quaratia.IO;
using Jymw;
using lIcW;
using tV0a;
using xIFu;
using xOEy;
using bAqV;
using VOPp;
using wORE;
using fO0g;
using EVXj;
using B12G;
using cymc;
using cywb;
using oyUQ;
using YVS5;

namespace Jymw
{
	public partial class IymE : BODs.jODF, IDisposable
	{
		/// <summary>
		/// Writes an empty page entry through MymR only for ids where GyhJ().xOEY(id, Guid.Empty)
		/// returns false.
		/// </summary>
		private void bymC(IEnumerable<Guid> ids)
		{
			foreach (Guid current in ids)
			{
				if (!GyhJ().xOEY(current, default(Guid)))
				{
					MymR(current);
				}
			}
		}

		private void MymR(Guid id)
		{
			// The entry is "_Root/Page.xml" under the id with an empty parent; disposing the GZip
			// wrapper flushes and closes it after the single zero byte is written.
			using (Stream stream = StreamExtensions.CreateGZipOutput(GyhJ().Create(id, default(Guid), "_Root/Page.xml")))
			{
				stream.WriteByte(0);
			}
		}

		public IEnumerable<Guid> iyoI()
		{
			return this.Hyok;
		}

		public void fym6()
		{
			// The flag from Monitor.Enter(obj, ref flag) makes the finally block call Exit only
			// when the lock was actually taken; the same pattern is used throughout.
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				this.Nyhh();
				// Save and Fyhg also clear Hyok once they finish.
				this.Hyok.Clear();
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public TV0l Fyo1()
		{
			return this.EyQx;
		}

		public void xyoU(TV0l version)
		{
			this.EyQx = version;
		}

		public bool YyoA()
		{
			return this.syQr;
		}

		public void nyoM(bool value)
		{
			this.syQr = value;
		}

		public string VyoL()
		{
			return Jymw.IymE.uymP(this.FileName);
		}

		/// <summary>
		/// Returns the input unchanged when it is null, empty or an existing directory; otherwise
		/// it returns the text between the last slash and the last ".rp". For example,
		/// "C:\docs\plan.rp" becomes "C:/docs/plan.rp", start is 8 and ".rp" is at 12, so
		/// Substring(8, 4) gives "plan".
		/// </summary>
		public static string uymP(object fileName)
		{
			if (StringExtensions.IsNullOrEmpty(fileName) || Directory.Exists((string)fileName))
			{
				return (string)fileName;
			}
			string path = ((string)fileName).Replace("\\", "/");
			int start = path.LastIndexOf("/", StringComparison.Ordinal) + 1;
			// The name must contain ".rp" after its last slash; otherwise the computed length is
			// negative and Substring throws. A non-string argument already fails at the cast.
			return path.Substring(start, path.LastIndexOf(".rp", StringComparison.Ordinal) - start);
		}

		public string FileName
		{
			get
			{
				return this.Byoa;
			}
			set
			{
				// The change event is raised only on a real change. The methods below assign Byoa
				// directly and so bypass it, calling Byme themselves where needed.
				if (this.Byoa != value)
				{
					this.Byoa = value;
					this.Byme(EventArgs.Empty);
				}
			}
		}

		public bool FyoH()
		{
			return this.cyQg;
		}

		public void zyoT(bool value)
		{
			this.cyQg = value;
		}

		public IymE.n10V Team
		{
			get
			{
				return this.iyQN;
			}
		}

		/// <summary>
		/// Called to save the document
		/// </summary>
		public void Save()
		{
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Captured before the save hooks run; the branch below uses this value even if
				// those calls change the team state.
				bool isTeamProject = this.Team.O1XW();
				this.tym0(EventArgs.Empty);
				this.UyhY();
				this.Nyhh();
				this.Oyhm(false);
				// The new version is set first so that Fyo1 returns it for the history entry. Each
				// save appends to both history lists, even when the version has not changed.
				this.xyoU(xIFS.rIFl());
				this.DocumentSettings.FileVersionHistory.Add(this.Fyo1());
				this.DocumentSettings.AssemblyVersionHistory.Add(xIFS.cIsQ);
				if (!isTeamProject)
				{
					using (dVSP scope = this.yyhG())
					{
						// The document properties are written into the store before GyhJ().Save
						// runs, with LyhE passed as the predicate.
						this.KyhU();
						this.GyhJ().Save(new Func<string, bool>(this.LyhE));
					}
				}
				else
				{
					this.Team.c102();
					this.Team.C1WL(true);
				}
				GC.Collect();
				this.Hyok.Clear();
				this.rymf(EventArgs.Empty);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public IDisposable Qym5()
		{
			// The caller owns the returned disposable.
			return this.GyhJ().sOEl();
		}

		public void cym4(string path, bool option = false)
		{
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				using (this.yyhG())
				{
					this.GyhJ().OOEZ(path, option, new Func<string, bool>(this.LyhE));
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void Yym8()
		{
			bool flag;
			object obj = this.gyoK;
			flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Runs the same two preparation steps as Save, but in the opposite order.
				this.Oyhm(false);
				this.Nyhh();
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void TymJ(IEnumerable<GOad> items, Stream stream = null)
		{
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// The sequence goes through mVap.lVD1 before SavePackages sees it. The caller's
				// stream is passed on unchanged.
				items = mVap.lVD1<GOad>(items);
				Dictionary<Dependency, object> dictionary;
				this.SavePackages(items, out dictionary, stream);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void Jym2(ICollection packageIds)
		{
			bool flag;
			object obj = this.gyoK;
			flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				foreach (object current in packageIds)
				{
					// Each element must be a Guid; any other type throws at this cast.
					Guid packageId = (Guid)current;
					mOlh package = this.gyor().gODS(packageId);
					GOad goad = this.Lyhs(package.PackageId, true, null, default(Guid), null);
					if (goad != null)
					{
						Stream stream = null;
						// Only gyUo items supply a stream; other items are saved with a null
						// stream.
						gyUo glyph = goad as gyUo;
						if (glyph != null)
						{
							stream = glyph.kyUe();
						}
						this.gymp(goad, stream);
						// The item is disposed only when gymp returns normally.
						goad.Dispose();
					}
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void gymp(GOad item, Stream stream = null)
		{
			bool flag;
			object obj = this.gyoK;
			flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Wraps the single item in a one-element array so that both paths share TymJ.
				this.TymJ(new GOad[]
				{
					item
				}, stream);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public bool vymz(string fileName, out string errorMessage)
		{
			bool result;
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Acts as a save-as. The old name is kept so that a failed UOEB check can restore
				// it, and in that case no change event is raised. The zyoT(false) reset is not
				// undone on failure.
				string previousFileName = this.Byoa;
				this.Byoa = fileName;
				this.zyoT(false);
				this.GyhJ().UOEB(this.Byoa, out errorMessage);
				if (errorMessage != null)
				{
					this.Byoa = previousFileName;
					result = false;
				}
				else
				{
					this.Byme(EventArgs.Empty);
					// Save re-enters the lock that is already held.
					this.Save();
					result = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}

		public void Xyhx()
		{
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				C123.O127().CL22(this.Byoa);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		private bool byhr()
		{
			this.Xyhx();
			// When YyoA() is false, success is reported without calling NL2J. Otherwise any
			// exception from NL2J becomes false.
			if (!this.YyoA())
			{
				return true;
			}
			bool result;
			try
			{
				result = C123.O127().NL2J(this.Byoa);
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Load this document.
		/// </summary>
		/// <param name="fileName">The name of the file to open.</param>
		/// <param name="errorMessage">Error message of inability to load file.</param>
		/// <param name="fullConvert">Whether or not the file being loaded is being converted to the most recent version.</param>
		/// <returns>True if ok, false if not.</returns>
		public bool Load(string fileName, out string errorMessage, bool fullConvert = true, AccessMode mode = AccessMode.ReadWrite)
		{
			object obj = this.gyoK;
			bool flag = false;
			bool result;
			try
			{
				Monitor.Enter(obj, ref flag);
				QOEi.NOEb fileAccess = new QOEi.NOEb(mode);
				// The new access object takes the current YyoA() setting before Fyhg installs it.
				fileAccess.sOwI(this.YyoA());
				result = this.Fyhg(fileAccess, fileName, fullConvert, out errorMessage);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}

		private bool Fyhg(QOEi.NOEb fileAccess, string fileName, bool fullConvert, out string errorMessage)
		{
			object obj = this.gyoK;
			bool flag = false;
			bool result;
			try
			{
				Monitor.Enter(obj, ref flag);
				MymN loadingArgs = new MymN(fileName);
				// A handler can cancel the load; its message from Wym1 is returned and nothing is
				// swapped.
				this.Gymv(loadingArgs);
				if (loadingArgs.Cancel)
				{
					errorMessage = loadingArgs.Wym1();
					result = false;
				}
				else
				{
					// The previous access and name are kept until the load succeeds, so that ryhc
					// can reinstate them.
					QOEi.NOEb previousAccess = this.GyhJ();
					this.Jyh2(fileAccess);
					string previousFileName = this.Byoa;
					this.Byoa = fileName;
					try
					{
						TV0l version = this.GyhJ().WOEn(this.Byoa, out errorMessage);
						// A null version means the read failed and errorMessage was set by WOEn.
						// Returning from inside the try still releases the lock through the
						// finally block.
						if (version == null)
						{
							this.ryhc(previousAccess, previousFileName);
							return false;
						}
						this.xyoU(version);
						this.Eyh1(DocumentChangeAction.FileLoad, false, true);
						if (fullConvert)
						{
							this.SyhV(this.Fyo1());
						}
					}
					catch
					{
						// Any exception restores the previous state and is then rethrown to the
						// caller.
						this.ryhc(previousAccess, previousFileName);
						throw;
					}
					// Only a previous name that matches MatchesRegex5Or7 gets the CL22 call.
					if (FileHelpers.FileUtils.MatchesRegex5Or7(previousFileName))
					{
						C123.O127().CL22(previousFileName);
					}
					// The old access is closed only after the new file has loaded.
					previousAccess.Close();
					this.Byme(EventArgs.Empty);
					this.Hyok.Clear();
					GC.Collect();
					result = true;
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}

		public bool eyhN(string fileName, out string errorMessage)
		{
			bool result;
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Unlike Fyhg, this loads into the current access without swapping it or changing
				// Byoa. WOEn's returned version is ignored, and success depends only on
				// errorMessage being empty.
				this.Hymd();
				this.GyhJ().WOEn(fileName, out errorMessage);
				this.Eyh1(DocumentChangeAction.FileLoad, false, false);
				result = StringExtensions.IsNullOrEmpty(errorMessage);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}

		private void ryhc(QOEi.NOEb fileAccess, string fileName)
		{
			// Any exception from closing the failed access is discarded so that the restore below
			// always runs. The name is restored directly, without a change event.
			try
			{
				this.GyhJ().Close();
			}
			catch (Exception)
			{
			}
			this.Jyh2(fileAccess);
			this.Byoa = fileName;
		}

		private void SyhV(TV0l version)
		{
			// Packages are rewritten only for files older than xIFS.gIsG. The stamp afterwards
			// makes the next Save record the current version.
			if (version < xIFS.gIsG)
			{
				foreach (mOlh item in EyhI(mVap.lVD1<mOlh>(this.gyor().GetPackageInfos()), new List<Guid>()))
				{
					vyhy(this, item);
				}
				this.xyoU(xIFS.rIFl());
			}
		}

		public static void vyhy(object document, object package)
		{
			// The parameters are typed as object and cast here, so passing other types throws
			// InvalidCastException.
			IymE owner = (IymE)document;
			mOlh item = (mOlh)package;
			GOad goad = owner.jyh9(item.PackageId, item.fOl5());
			if (goad == null)
			{
				// A package that jyh9 cannot load is skipped.
				return;
			}
			Stream stream = null;
			gyUo glyph = goad as gyUo;
			if (glyph != null)
			{
				stream = glyph.kyUe();
				if (glyph.nyOu() != null)
				{
					oOP2.WO5R(glyph.nyOu());
				}
			}
			// Items below xIFS.LIsH are saved as a single item; newer ones save the item set from
			// UL6n(true) together through TymJ.
			if (goad.LORJ() < xIFS.LIsH)
			{
				owner.gymp(goad, stream);
			}
			else
			{
				owner.TymJ(goad.UL6n(true), stream);
			}
			if (glyph != null)
			{
				// jyUv runs only after the item has been saved, and the item is disposed last.
				glyph.jyUv();
			}
			goad.Dispose();
		}

		private void Eyh1(DocumentChangeAction action, bool option1 = false, bool option2 = false)
		{
			// Clears the cyQg flag, then passes the result of the single-argument Load overload to
			// xyml together with the action and options.
			this.zyoT(false);
			bool flag = this.Load(false);
			this.xyml(flag, action, option1, option2);
		}

		public void KyhU()
		{
			// The method returns without locking or writing when EOwi() is true.
			if (this.GyhJ().EOwi())
			{
				return;
			}
			object obj = this.gyoK;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				PackageContext props = new PackageContext(this.DocumentSettings, null);
				props.lOke(false);
				props.QOkN();
				// jyhO reads this same entry, which uses an empty id and an empty parent.
				using (Stream stream = StreamExtensions.CreateGZipOutput(this.GyhJ().Create(default(Guid), default(Guid), "_Root/DocumentProps.xml")))
				{
					YO0r.Save(props, stream);
				}
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		private void jyhO(bool fromTeam = false)
		{
			// Team settings are copied against gyor(); when the team has none, fresh settings are
			// created.
			if (fromTeam)
			{
				aywj teamSettings = this.Team.e1Xt().DocumentSettings;
				aywj settings;
				if (teamSettings != null)
				{
					settings = (aywj)teamSettings.Copy(this.gyor());
				}
				else
				{
					settings = new aywj(this.gyor());
				}
				this.DocumentSettings = settings;
				return;
			}
			Stream source = this.GyhJ().FOEE(AOEI.Create(default(Guid), default(Guid), "_Root/DocumentProps.xml"));
			// A file without a properties entry gets default settings instead of failing.
			if (source == null)
			{
				this.DocumentSettings = new aywj(this.gyor());
				return;
			}
			PackageContext props;
			using (Stream stream = StreamExtensions.CreateGZipInput(source))
			{
				props = (PackageContext)YO0r.Load(stream, 96.0, false);
			}
			// The remaining steps run on the loaded context after its stream has been closed, and
			// the settings come from jOk6 at the end.
			props.GOkA(this.gyor());
			PackageContext.ResolveReferences(props, false);
			props.xOkM();
			props.kOkq();
			this.DocumentSettings = (aywj)props.jOk6();
		}

		public bAqV.FAqc ByhA(Guid id, Guid parentId, eOKA.DOKO options = null)
		{
			return null;
		}

		public DateTime? GyhM(Guid id)
		{
			object obj = this.gyoK;
			bool flag = false;
			DateTime? result;
			try
			{
				Monitor.Enter(obj, ref flag);
				// Returns the value from gOEv for the id while the lock is held; the result is
				// nullable.
				result = this.GyhJ().gOEv(id);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			return result;
		}

		private bool kyoi()
		{
			return this.uyQc != null;
		}
	}
}
