/*
 * Nested class Y9a of Dop keeps a per-package status cache, XvBG, in step with what cvWj()
 * reports, and moves package files between the document store (hvBP.g09R().bser()) and ivWS().
 * Xvma runs the full sequence: save, push newer local files (JvmZ), update, process statuses,
 * rebuild the cache, then re-sync the design document. qvmk, ovm3 and Ivm1 copy their entries out
 * of XvBG before calling cvWj(). Each of them ends with Hvmi(false) so the cache reflects the new
 * server state. Lock state lives in each entry's LockType and is mirrored to JvWY(), and Wvmc is
 * called after changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Saving.Team;
using Quaratia.Platform.Storage.RevisionTracking;

namespace qoX
{
	public partial class Dop : IDisposable
	{
		public partial class Y9a
		{
			public void Xvma()
			{
				// Order matters: local edits are saved and pushed through JvmZ before Update, so
				// the update runs against files the server already has.
				Vvs5(wxDc.FxDB.bJku(362526));
				SaveDesignDocument();
				JvmZ();
				uvmR();
				string[] sourcePath = IvBQ.Path;
				Jr9.brh<Guid> localPackageIds = VvWg(hvBP.Q09P());
				Vvs5(wxDc.FxDB.bJku(362586));
				cvWj().Update(ivWS());
				IEnumerable<cw3.twV> statuses = cvWj().GetStatus(IvBQ.Path, ivWS(), false);
				// Only statuses for which HsU5() is true are passed to ivWJ and UsSG.
				foreach (cw3.twV status in Wgh.zgc.bTuF(statuses, s => s.HsU5()))
				{
					ivWJ(status.nsU7(), sourcePath);
					cvWj().UsSG(status.vsUQ(), ivWS(), false);
				}
				// The cache is rebuilt with onlyGetUptodate true, which is passed to GetStatus as
				// its third argument.
				Hvmi(true, null);
				IEnumerable<Guid> packageIds = Wgh.zgc.Select(hvBP.Q09P().Dm0R(), p => p.PackageId);
				// The Y0ds() scope covers both the sync and the document refresh.
				using (hvBP.Y0ds())
				{
					SyncDesignDocument(localPackageIds, packageIds, null, null);
					ovm7(true, DocumentChangeAction.Refresh);
				}
				Rvm2(OvB1.Path);
				Ovmd();
			}

			private void Hvmi(bool onlyGetUptodate, bool? keepLocks = null)
			{
				Vvs5(wxDc.FxDB.bJku(362670) + onlyGetUptodate.ToString());
				IEnumerable<cw3.twV> remotePackageStatusesForUser = cvWj().GetStatus(new string[]
				{
					wxDc.FxDB.bJku(362770)
				}, ivWS(), onlyGetUptodate);
				Jr9.brh<Guid> guids = new Jr9.brh<Guid>();
				foreach (cw3.twV statusOnServerIncludeDeleted in remotePackageStatusesForUser)
				{
					if (statusOnServerIncludeDeleted.HsU5())
					{
						Guid id;
						// The id is parsed from the item name of vsUQ(). new Guid throws
						// FormatException if that name is not GUID text. When bsUF() is true, the
						// fixed id kvBk is used instead.
						if (!statusOnServerIncludeDeleted.bsUF())
						{
							id = new Guid(AwX.Lwp.GetItemName(statusOnServerIncludeDeleted.vsUQ()));
						}
						else
						{
							id = kvBk;
						}
						Guid packageId = id;
						guids.Add(packageId);
						Quaratia.Platform.TeamStatus.TeamItemStatus newEntry = new Quaratia.Platform.TeamStatus.TeamItemStatus();
						newEntry.PackageId = packageId;
						newEntry.Status = statusOnServerIncludeDeleted;
						Quaratia.Platform.TeamStatus.TeamItemStatus oldEntry;
						if (XvBG.TryGetValue(packageId, out oldEntry))
						{
							// Events fire only when DiffersFrom reports a difference, and a package that
							// became Deleted is raised as Removed rather than StatusChanged.
							if (oldEntry.DiffersFrom(newEntry))
							{
								if (newEntry.Status.csUg() != RepositoryItemState.Deleted)
								{
									rvsN(new Quaratia.Team.TeamPackageActionsEventArgs(packageId, TeamPackageAction.StatusChanged, false));
								}
								else
								{
									rvsN(new Quaratia.Team.TeamPackageActionsEventArgs(packageId, TeamPackageAction.Removed, false));
								}
							}
							// On a full refresh, the new entry takes HsU1 from the old zsU3(). If
							// the old esUd() is external, the old Locked flag and esUd() are also
							// carried over, so a server reply does not overwrite them.
							if (!onlyGetUptodate)
							{
								newEntry.Status.HsU1(oldEntry.Status.zsU3());
								if (oldEntry.Status.esUd().IsExternal)
								{
									newEntry.Status.Locked = oldEntry.Status.Locked;
									newEntry.Status.QsU9(oldEntry.Status.esUd());
								}
							}
							XvBG[packageId] = newEntry;
						}
						else
						{
							XvBG.Add(packageId, newEntry);
						}
						// When JvWY().r0Vk reports the package, it is marked Unsafe through cvmG.
						if (JvWY().r0Vk(packageId))
						{
							cvmG(packageId);
						}
					}
				}
				// A copy of the keys is enumerated, so removing from XvBG does not change the
				// collection being iterated.
				foreach (Guid packageId2 in new Jr9.brh<Guid>(XvBG.Keys).JTOa(guids))
				{
					XvBG.Remove(packageId2);
				}
				Vvs5(wxDc.FxDB.bJku(362796));
			}

			/// <summary>
			/// Only ids in OvBE that still have a descriptor in the current document are examined.
			/// The result lists the PackageId of each conflicted entry.
			/// </summary>
			public IEnumerable<Guid> uvmg()
			{
				List<Guid> list = new List<Guid>();
				foreach (Guid id in OvBE.Keys)
				{
					if (hvBP.Q09P().Wm04(id) != null)
					{
						Quaratia.Platform.TeamStatus.TeamItemStatus entry = BvsA(id);
						if (entry.IsConflicted)
						{
							list.Add(entry.PackageId);
						}
					}
				}
				return list;
			}

			public IEnumerable<Guid> nvmP(IEnumerable<Guid> packageIds, bool syncStatus)
			{
				// With syncStatus true, a full Hvmi(false) refresh runs first, so IsConflicted
				// reflects fresh server data.
				if (syncStatus)
				{
					Hvmi(false, null);
				}
				List<Guid> list = new List<Guid>();
				foreach (Guid id in packageIds)
				{
					if (hvBP.Q09P().Wm04(id) != null)
					{
						Quaratia.Platform.TeamStatus.TeamItemStatus entry = BvsA(id);
						if (entry != null && entry.IsConflicted)
						{
							list.Add(id);
						}
					}
				}
				return list;
			}

			public void qvmk(IEnumerable<Guid> packageIds)
			{
				if (Wgh.zgc.IsEmpty(packageIds))
				{
					return;
				}
				List<Quaratia.Platform.TeamStatus.TeamItemStatus> entries = new List<Quaratia.Platform.TeamStatus.TeamItemStatus>();
				foreach (Guid id in packageIds)
				{
					entries.Add(XvBG[id]);
				}
				cvWj().LsS4(IvBQ.Path, ivWS());
				VJc.ProjectDocument loaded = LoadDesignDocFromPath(IvBQ.Path, ivWS());
				VJc.ProjectDocument current = hvBP.Q09P();
				// bvWi merges the listed packages from the document loaded at IvBQ.Path into the
				// current one. The loaded copy is disposed only after the merged result has been
				// saved.
				bvWi(packageIds, loaded, current, current);
				SaveDesignDocument();
				loaded.Dispose();
				foreach (Quaratia.Platform.TeamStatus.TeamItemStatus entry in entries)
				{
					string path = AwX.Lwp.GetItemName(entry.Status.nsU7());
					string firstPathPart = Wgh.zgc.First<string>(entry.Status.nsU7());
					string firstStatusPart = Wgh.zgc.First<string>(entry.Status.vsUQ());
					// Per entry, CvWu receives the item name of nsU7() plus the first elements of
					// nsU7() and vsUQ(). Then UsSG is called with false.
					CvWu(path, firstPathPart, firstStatusPart);
					cvWj().UsSG(entry.Status.vsUQ(), ivWS(), false);
				}
				// SvmD copies the package files from ivWS() back into the store, and the cache is
				// then refreshed.
				SvmD(packageIds);
				Hvmi(false, null);
			}

			public void ovm3(IEnumerable<Guid> packageIds)
			{
				if (Wgh.zgc.IsEmpty(packageIds))
				{
					return;
				}
				List<Quaratia.Platform.TeamStatus.TeamItemStatus> entries = new List<Quaratia.Platform.TeamStatus.TeamItemStatus>();
				foreach (Guid id in packageIds)
				{
					entries.Add(XvBG[id]);
				}
				cvWj().LsS4(IvBQ.Path, ivWS());
				VJc.ProjectDocument loaded = LoadDesignDocFromPath(IvBQ.Path, ivWS());
				VJc.ProjectDocument current = hvBP.Q09P();
				bvWi(packageIds, loaded, current, current);
				SaveDesignDocument();
				loaded.Dispose();
				// Unlike qvmk, all status paths are passed to esSO in a single call rather than
				// handled one by one.
				cvWj().esSO(Wgh.zgc.Select<Quaratia.Platform.TeamStatus.TeamItemStatus, string[]>(entries, entry => entry.Status.vsUQ()), ivWS());
				SvmD(packageIds);
				Hvmi(false, null);
			}

			public void Ivm1(IEnumerable<Guid> packageIds)
			{
				if (Wgh.zgc.IsEmpty(packageIds))
				{
					return;
				}
				List<Quaratia.Platform.TeamStatus.TeamItemStatus> entries = new List<Quaratia.Platform.TeamStatus.TeamItemStatus>();
				foreach (Guid id in packageIds)
				{
					entries.Add(XvBG[id]);
				}
				foreach (Quaratia.Platform.TeamStatus.TeamItemStatus entry in entries)
				{
					// Here UsSG is called with true, where Xvma and qvmk pass false.
					cvWj().UsSG(entry.Status.vsUQ(), ivWS(), true);
					// When CanCheckIn is false, every id in packageIds is marked Unsafe, not just this
					// entry's; this runs once per such entry.
					if (!entry.CanCheckIn)
					{
						wvmE(packageIds);
					}
				}
				Hvmi(false, null);
			}

			public void XvmK(IEnumerable<Guid> packageIds, string comment, bool force = false)
			{
				Vvs5(wxDc.FxDB.bJku(362882) + Wgh.zgc.Count(packageIds).ToString());
				List<string[]> paths = new List<string[]>();
				foreach (Guid id in packageIds)
				{
					Quaratia.Platform.TeamStatus.TeamItemStatus entry = BvsA(id);
					// Entries that are missing, or for which IsNew is true, are skipped; Lock is
					// still called even if the list ends up empty.
					if (entry != null && !entry.IsNew)
					{
						string[] path = GetPackagePath(id, null);
						paths.Add(path);
					}
				}
				cvWj().Lock(paths, ivWS(), comment, force);
				Vvs5(wxDc.FxDB.bJku(362910));
			}

			public void BvmQ(IEnumerable<Guid> packageIds)
			{
				Vvs5(wxDc.FxDB.bJku(362944));
				List<string[]> paths = new List<string[]>();
				foreach (Guid id in packageIds)
				{
					Quaratia.Platform.TeamStatus.TeamItemStatus entry = BvsA(id);
					if (entry != null && !entry.IsNew)
					{
						string[] path = GetPackagePath(id, null);
						// Only entries where IsCheckedOut is true are sent to the server, but the local
						// lock is cleared for every entry that passes the check above.
						if (entry.IsCheckedOut)
						{
							paths.Add(path);
						}
						pvmI(id);
					}
				}
				if (Wgh.zgc.prs(paths))
				{
					return;
				}
				cvWj().Unlock(paths, ivWS(), false);
				Vvs5(wxDc.FxDB.bJku(362978));
			}

			public void cvmG(Guid packageId)
			{
				wvmE(new Guid[]
				{
					packageId
				});
			}

			/// <summary>
			/// Wvmc(true) is called once after the loop, however many ids were given. It is also
			/// called when the list is empty.
			/// </summary>
			public void wvmE(IEnumerable<Guid> packageIds)
			{
				foreach (Guid id in packageIds)
				{
					BvsA(id).LockType = TeamLockType.Unsafe;
					JvWY().l0V3(id);
				}
				Wvmc(true);
			}

			public void pvmI(Guid packageId)
			{
				Ivml(new Guid[]
				{
					packageId
				});
			}

			/// <summary>
			/// Only entries whose LockType is not None are reset and reported to JvWY().q0V1. Wvmc
			/// runs only if at least one entry changed.
			/// </summary>
			public void Ivml(IEnumerable<Guid> packageIds)
			{
				bool changed = false;
				foreach (Guid id in packageIds)
				{
					Quaratia.Platform.TeamStatus.TeamItemStatus entry = BvsA(id);
					if (entry.LockType != TeamLockType.None)
					{
						entry.LockType = TeamLockType.None;
						JvWY().q0V1(id);
						changed = true;
					}
				}
				if (changed)
				{
					Wvmc(true);
				}
			}

			public void JvmZ()
			{
				// The whole step runs inside a d3M.d3i.Time scope.
				using (d3M.d3i.Time(wxDc.FxDB.bJku(363020)))
				{
					Vvs5(wxDc.FxDB.bJku(363068));
					// Every package for which IsNew is false is passed with options true, so jvmC
					// copies all of them, not only modified ones.
					IEnumerable<Guid> packageIds = Wgh.zgc.Select(Wgh.zgc.bTuF(NvsX(), entry => !entry.IsNew), entry => entry.PackageId);
					jvmC(packageIds, true);
					Rvm2(OvB1.Path);
					cvWj().CsSy(ivWS());
				}
			}

			public void jvmC(IEnumerable<Guid> designPackageIds, bool options = false)
			{
				Vvs5(wxDc.FxDB.bJku(363126) + Wgh.zgc.Count(designPackageIds).ToString());
				// The copy work runs inside the ATgq() scope of ivWS().
				using (ivWS().ATgq())
				{
					SaveDesignDocument();
					hvBP.A0dm();
					hvBP.K0dU(false);
					if (!Wgh.zgc.IsEmpty(designPackageIds))
					{
						List<Guid> currentPackagesUnless;
						if (!options)
						{
							// If options is false, the packages to copy are the modified ones, and
							// designPackageIds is used only for the empty check.
							currentPackagesUnless = Wgh.zgc.ITqD(Wgh.zgc.Select(Wgh.zgc.bTuF(NvsX(), entry => entry.IsModified), entry => entry.PackageId));
						}
						else
						{
							currentPackagesUnless = Wgh.zgc.ITqD(designPackageIds);
						}
						foreach (Guid packageId in currentPackagesUnless)
						{
							foreach (ewT.ItemReference item in hvBP.g09R().Kseh(packageId))
							{
								string[] path = item.ToPath().Path;
								string[] array = AwX.Lwp.PrefixSecondRoot(path);
								DateTime writeTime = hvBP.g09R().bser().yTgo(path);
								DateTime remoteWriteTime = ivWS().yTgo(array);
								// Copying happens only when the store copy is strictly newer. For
								// example, store 10:05 against remote 10:00 copies, while equal
								// times do not. After the copy, SetPathValue clears the path's
								// value.
								if (writeTime > remoteWriteTime)
								{
									jVp.hVW.FTPI(hvBP.g09R().bser(), (VV5.HVg)path, ivWS(), (VV5.HVg)array);
									pvBD.GreetingResponse.SetPathValue((VV5.HVg)path, null);
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Returns true when key starts with every element of prefix; an empty prefix always
			/// matches. Example: prefix ["a","b"] matches key ["a","b","c"] but not ["a","x"]. A
			/// key shorter than the prefix throws IndexOutOfRangeException.
			/// </summary>
			private bool rvmb(XVU.lVX itemInfo, string[] prefix)
			{
				string[] key = itemInfo.Key.Path;
				for (int i = 0; i < prefix.Length; i++)
				{
					if (key[i] != prefix[i])
					{
						return false;
					}
				}
				return true;
			}

			public void SvmD(IEnumerable<Guid> packageIds)
			{
				Vvs5(wxDc.FxDB.bJku(363194) + Wgh.zgc.Count(packageIds).ToString());
				// Only ids that pass lvW5 are processed.
				foreach (Guid packageId in Wgh.zgc.bTuF<Guid>(packageIds, lvW5))
				{
					vzf.wzO desc = hvBP.Q09P().Wm04(packageId);
					string[] packageIdPrefix = GetPackagePath(packageId, desc);
					// parentPrefix drops the last path segment. For example, ["r","p","id"] gives
					// ["r","p"], so every ivWS() item under the parent folder is copied, not only
					// this package's.
					string[] parentPrefix = new string[packageIdPrefix.Length - 1];
					Array.Copy(packageIdPrefix, parentPrefix, parentPrefix.Length);
					Wgh.zgc.bTuF(ivWS().Items, kvp => rvmb(kvp, parentPrefix));
					// Nothing is copied unless tTgZ is true for the package's own path.
					if (ivWS().tTgZ(packageIdPrefix))
					{
						foreach (XVU.lVX entry in Wgh.zgc.bTuF(ivWS().Items, kvp => rvmb(kvp, parentPrefix)))
						{
							string[] path = entry.Key.Path;
							string[] array = AwX.Lwp.StripRootFolder(path);
							using (Stream stream = ivWS().NC5e(path))
							using (Stream libraryPackageFileStream = hvBP.g09R().bser().qTgK(array, entry.LastWriteTime))
							{
								stream.CopyTo(libraryPackageFileStream);
							}
						}
					}
				}
				// o0d9 runs once after all packages are processed, even when none were copied.
				hvBP.o0d9();
			}

			public void ovm7(bool isLocalChange, DocumentChangeAction documentChangeAction)
			{
				Vvs5(wxDc.FxDB.bJku(363266));
				// Fvmo runs before Jvm8, and the document change is applied last.
				Fvmo(ivWS(), isLocalChange);
				Jvm8(ivWS(), isLocalChange);
				hvBP.ApplyDocumentChange(documentChangeAction, true, false);
			}
		}
	}
}
