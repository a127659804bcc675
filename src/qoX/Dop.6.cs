/*
 * Keeps an item store reached through hvBP.g09R() in step with a separate dVe storage. GvmN opens
 * a file as that storage and points the document at the file name. It then removes stored items
 * the storage lacks (Fvmo), copies the storage's items in (Jvm8), and either applies a file-load
 * change or loads a model from the storage. Finally it checks the version, and on failure restores
 * the earlier saver/loader and name. Wvmc and nvmF go the other way, writing a model into storage.
 * evme sets a flag that makes Wvmc only record a pending request instead of saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel.Saving;
using Quaratia.International;
using Quaratia.IO;
using AwX;
using d3M;
using ewT;
using fXY;
using GVD;
using gzw;
using hVv;
using Hwj;
using Jr9;
using jVp;
using KVB;
using Lg5;
using Lv5;
using MF2;
using OVE = global::Quaratia.Export.Messages.ExportMessages;
using OBr;
using oP8;
using pxsa;
using qBP;
using Qoi;
using VJc;
using cmL = global::Quaratia.Platform.ObjectPersistence;
using VV5;
using vzf;
using wxDc;
using wYP;
using XVU;
using zzz;

namespace qoX
{
	public partial class Dop : ixsu, IDisposable
	{
		public partial class Y9a
		{
			private void Fvmo(dVe source, bool keepReserved)
			{
				using (IEnumerator<ItemReference> enumerator = this.hvBP.V0dS().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ItemReference item = enumerator.Current;
						HVg key = item.ToPath();
						string[] path = Lwp.PrefixSecondRoot(key.Path);
						// With keepReserved, items whose last path segment equals jvBa are never
						// deleted, even when the storage has no matching path.
						if (keepReserved && path.Last<string>() == jvBa)
						{
							continue;
						}
						// Deletes a stored item only when the storage has no entry at its prefixed
						// path.
						if (!source.tTgZ(path))
						{
							this.hvBP.g09R().Delete(item);
						}
					}
				}
			}

			public void Jvm8(dVe source, bool excludeReserved)
			{
				// The working and reference design-document paths are not copied (build B's eDa.tFx.CqYi).
				List<string[]> paths = source.Items.Where((lVX x) => !x.Key.Path.SequenceEqual(IvBQ.Path) && !x.Key.Path.SequenceEqual(LvBK.Path)).Select(delegate(lVX x)
				{
					string[] result;
					// A null key path becomes a one-segment path, so the later Last() call and the
					// copy still have a name to use.
					if ((result = x.Key.Path) == null)
					{
						result = new string[]
						{
							FxDB.bJku(358041)
						};
					}
					return result;
				}).ToList<string[]>();
				if (excludeReserved)
				{
					// Removes reserved items after the path list is built, so they are neither
					// read from the storage nor overwritten.
					paths.RemoveAll((string[] x) => x.Last<string>() == jvBa);
				}
				foreach (string[] path in paths)
				{
					// Paths from the storage are written with their root folder stripped. KvmV and
					// Fvmo build storage paths from item paths with Lwp.PrefixSecondRoot instead.
					string[] targetPath = Lwp.StripRootFolder(path);
					using (Stream input = source.NC5e(path))
					{
						using (Stream output = this.hvBP.g09R().bser().qTgK(targetPath, null))
						{
							input.CopyTo(output);
						}
					}
				}
			}

			public void SaveDesignDocument()
			{
				using (d3i.Time(FxDB.bJku(363328), new object[0]))
				{
					this.hvBP.W0dY();
					// Copies the item with empty package and item ids named jvBa into the storage
					// at OvB1.Path. The package id is recorded only after that copy succeeds.
					this.Rvm2(OvB1.Path);
					this.kvBk = this.hvBP.Q09P().PackageId;
				}
			}

			private void Ovmd()
			{
				// Writes the IvBQ path to the storage only when the current package is marked
				// modified. The hVW.pTPl call with both paths runs in every case.
				if (this.BvsA(this.hvBP.Q09P().PackageId).IsModified)
				{
					this.cvWj().LsS4(IvBQ.Path, this.ivWS());
				}
				dVe storage = this.ivWS();
				hVW.pTPl(storage, (HVg)IvBQ.Path, (HVg)LvBK.Path);
			}

			private void Jvm9()
			{
				// Runs the copy only when the LvBK entry is missing from the storage.
				if (!this.ivWS().BTgb(LvBK))
				{
					this.cvWj().LsS4(IvBQ.Path, this.ivWS());
					this.KvWB(IvBQ, LvBK);
				}
			}

			private void lvmH(IEnumerable<Guid> ids, TeamPackageAction action)
			{
				foreach (Guid id in ids)
				{
					this.vvBI.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(id, action));
				}
			}

			private void nvmF(qzn package, string[] path, dVe storage)
			{
				// Unlike Wvmc, this model is built with nmyP(true) and passed to hvBP.I09v before
				// it is saved.
				using (Stream stream = pVo.pT3d(storage.qTgK(path, null)))
				{
					yzm model = new yzm(package, null);
					model.nmya(storage);
					model.nmyP(true);
					model.fmMN();
					this.hvBP.I09v(model, package);
					cmL.Save(model, stream);
				}
			}

			private void KvmV()
			{
				using (IEnumerator<ItemReference> enumerator = this.hvBP.V0dS().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						ItemReference item = enumerator.Current;
						HVg key = item.ToPath();
						string[] pathNames = Lwp.PrefixSecondRoot(key.Path);
						using (Stream input = this.hvBP.g09R().Dset(item))
						{
							using (Stream output = this.ivWS().qTgK(pathNames, null))
							{
								input.CopyTo(output);
							}
						}
					}
				}
			}

			private void Rvm2(string[] path)
			{
				EwC saverLoader = this.hvBP.g09R();
				using (Stream input = saverLoader.Dset(ItemReference.Create(Guid.Empty, Guid.Empty, jvBa)))
				{
					using (Stream output = this.ivWS().qTgK(path, null))
					{
						input.CopyTo(output);
					}
				}
			}

			private static List<Guid> cvmf(object state)
			{
				// Throws InvalidCastException if state is not an NF9.
				return ((NF9)state).GetTopLevelIds();
			}

			public Disposables.DisposableAction evme()
			{
				aov state = new aov();
				state.jdo = this;
				// While yvBS is set, Wvmc only sets PvBn. Disposing the returned action runs
				// state.jdp, which owns the transaction begun here.
				this.yvBS = true;
				state.transaction = this.ivWS().ATgq();
				return new Disposables.DisposableAction(new Ogg(state.jdp), null);
			}

			public void Wvmc(bool runFromOriginalDocument = true)
			{
				if (this.yvBS)
				{
					this.PvBn = true;
					return;
				}
				// The file lock is released for the write and renewed after ivWS().Save().
				this.hvBP.ReleaseFileLock();
				if (runFromOriginalDocument)
				{
					this.JvWY().DocumentSettings = this.hvBP.DocumentSettings;
				}
				using (Stream stream = pVo.pT3d(this.ivWS().qTgK(hvBN, null)))
				{
					yzm model = new yzm(this.JvWY(), null);
					model.nmyP(false);
					model.nmya(this.ivWS());
					model.fmMN();
					cmL.Save(model, stream);
				}
				this.ivWS().Save();
				this.hvBP.RenewFileLock();
			}

			public bool GvmN(string fileName, out string errorMessage, bool runFromOriginalDocument = true)
			{
				dVe storage = new dVe(File.Open(fileName, FileMode.Open), AccessMode.ReadWrite, true);
				errorMessage = FxDB.bJku(177191);
				// If the check reports the file, the method fails with the read-only message
				// before any document state changes.
				if (AppExtensions.AppHostExtensions.Exists(new FileInfo(fileName)))
				{
					errorMessage = OVE.GetValderoErrorMessage(ValderoErrorType.OpenFileReadOnly, FxDB.bJku(278233), FxDB.bJku(278236));
					return false;
				}
				coy openArgs = new coy(fileName);
				this.hvBP.G08j(openArgs);
				// A handler that cancels the open supplies the error text through l08d().
				if (openArgs.Cancel)
				{
					errorMessage = openArgs.l08d();
					return false;
				}
				// The previous saver/loader and name are kept so a failed version check can put
				// them back.
				EwC previousSaverLoader = this.hvBP.g09R();
				string previousName = this.hvBP.textValue;
				this.hvBP.ReleaseFileLock();
				this.hvBP.FileName = fileName;
				this.hvBP.S08U();
				using (Stream input = storage.NC5e(OvB1.Path))
				{
					using (Stream output = this.hvBP.g09R().bser().jTg1(FxDB.bJku(223824), null))
					{
						input.CopyTo(output);
					}
				}
				// Deletion runs before copying, so items absent from the file are gone and the
				// rest are overwritten.
				this.Fvmo(storage, true);
				this.Jvm8(storage, true);
				if (!runFromOriginalDocument)
				{
					this.hvBP.ApplyDocumentChange(DocumentChangeAction.FileLoad, true, false);
				}
				else
				{
					this.hvBP.o0d9();
					this.hvBP.o098(false);
					using (Stream input = pVo.jT39(storage.NC5e(hvBN)))
					{
						// The model read from hvBN is attached to the current package before its
						// settings are applied.
						yzm model = (yzm)cmL.Load(input, 72d, false);
						model.smMX(this.hvBP.Q09P());
						yzm.nmML(model, false);
						model.fmMA();
						model.ImMj();
						this.TvW6((SBl)model.pmyo());
					}
					this.hvBP.LoadDocumentSettings(true);
					this.hvBP.y08X(DocumentChangeAction.FileLoad);
				}
				SXF version;
				string versionError;
				RvmS(storage, out version, out versionError);
				// A null version means failure. versionError is dropped, so errorMessage keeps the
				// default set near the top.
				if (version == null)
				{
					this.hvBP.O09x(previousSaverLoader);
					this.hvBP.textValue = previousName;
					this.hvBP.RenewFileLock();
					return false;
				}
				this.hvBP.s09G(version);
				if (runFromOriginalDocument)
				{
					this.DvBg = fileName;
					this.KvWn(storage);
					this.hvBP.RenewFileLock();
				}
				else
				{
					// When not running from the original document, the storage is closed rather
					// than kept in DvBg and KvWn.
					storage.Close(false);
				}
				return true;
			}

			public string[] tvmn(IEnumerable<Guid> ids, ProjectDocument lookup)
			{
				List<string> names = new List<string>();
				foreach (Guid id in ids)
				{
					wzO item = lookup.Wm04(id);
					// Unknown ids get a placeholder name, so the result has one entry per id in
					// input order.
					names.Add((item != null) ? item.rmhH() : FxDB.bJku(31236));
				}
				return names.ToArray();
			}

			public void DvmU(IEnumerable<Guid> ids, out ChangeSet result)
			{
				this.Vvs5(FxDB.bJku(363446) + ids.Count<Guid>().ToString());
				List<Guid> collected = new List<Guid>();
				result = this.MergeDocuments(ids);
				collected.AddRange(result.ChangedIds);
				brh<Guid> remaining = new brh<Guid>(collected);
				remaining.ExceptWith(ids);
				// ChangedIds becomes the merge's changed ids minus the requested ones. For
				// example, ids {A,B} with changes {B,C} leave {C}.
				result.ChangedIds = remaining;
			}
		}
	}
}
