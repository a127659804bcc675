/*
 * Moves files between the document's package store (Uqc7.DocPackage) and a team project store
 * returned by Eqns(), and tracks team lock state per package id. The lock methods resolve each id
 * to a project path with jqYa and send the collected paths to HqnK() in one Lock or Unlock call.
 * Local lock changes go through CgPn, are reported to Dqnm(), and are then followed by OqYA(true).
 * The update, baseline and timestamp methods copy streams in one direction or the other, and
 * several of them first write the design document into the project with TqYJ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Saving.Team;

namespace gD8
{
public partial class eDa
{
		public partial class tFx
		{
			public void KqY2(IEnumerable<Guid> packageIds)
			{
				// Returns before any lookup, so an empty list never reaches RqYr.
				if (FHt.jHD.IsEmpty(packageIds)) return;

				var packages = new List<otd.Pt3>();
				foreach (var packageId in packageIds)
				{
					// All ids are resolved through qqcY before any package is processed.
					packages.Add(qqcY[packageId]);
				}
				foreach (var package in packages)
				{
					HqnK().oYHD(package.zgPI().OYDV(), Eqns(), true);
					// For each package where rgPr is false, QqYn marks the whole id list, not only
					// that package.
					if (!package.rgPr())
					{
						QqYn(packageIds);
					}
				}

				RqYr(false, null);
			}
			
			public void AqYg(IEnumerable<Guid> packageIds, string lockMessage, bool force = false)
			{
				qqqd("Granting re-upload access for " + packageIds.Count());
				var result = new List<string[]>();
				foreach (var packageId in packageIds)
				{
					var package = pqqo(packageId);
					// Null packages and those where JgZD is true are skipped, so no path is sent
					// for them.
					if (package is null || package.JgZD())
						continue;

					var path = jqYa(packageId, null);
					result.Add(path);
				}
				// All collected paths go to HqnK() in a single Lock call with the message and
				// force flag.
				HqnK().Lock(result, Eqns(), lockMessage, force);

				qqqd("Granted re-upload access.");
			}
			
			public void aqYq(IEnumerable<Guid> packageIds)
			{
				qqqd("Revoking access/unlocking for packages.");
				var result = new List<string[]>();
				foreach (var packageId in packageIds)
				{
					var package = pqqo(packageId);
					if (package is null || package.JgZD())
						continue;

					var path = jqYa(packageId, null);
					// Only packages where MgZB is true are unlocked remotely, but every package
					// that is not skipped has its local lock cleared through nqYc.
					if (package.MgZB())
					{
						result.Add(path);
					}
					nqYc(packageId);
				}

				if (FHt.jHD.pqo(result))
					return;

				HqnK().Unlock(result, Eqns(), false);

				qqqd("Revoked for packages.");
			}
			
			public void KqYY(Guid packageId)
			{
				QqYn(new[] { packageId });
			}

			public void QqYn(IEnumerable<Guid> packageIds)
			{
				foreach (var packageId in packageIds)
				{
					pqqo(packageId).CgPn(TeamLockType.Unsafe);
					Dqnm().ugZO(packageId);
				}
				// Runs once after the loop.
				OqYA(true);
			}

			public void nqYc(Guid packageId)
			{
				GqYI(new[] { packageId });
			}
			
			public void GqYI(IEnumerable<Guid> packageIds)
			{
				var anyChanged = false;
				foreach (var packageId in packageIds)
				{
					var package = pqqo(packageId);
					var oldLockType = package.ugPY();
					// Packages already at None are skipped, so Dqnm() is not told and OqYA runs
					// only if at least one lock actually changed.
					if (oldLockType is TeamLockType.None)
						continue;

					package.CgPn(TeamLockType.None);
					Dqnm().AgZ2(packageId);
					anyChanged = true;
				}

				if (anyChanged)
					OqYA(true);
			}

			public void VqYE()
			{
				using (tXp.aXM.Time("TEAM PROJECT | MERGING PACKAGES REMOTE..."))
				{
					qqqd("Updating packages.");

					// Passing all=true makes BqYe process every package that is not JgZD, not only
					// the modified ones.
					var packageIds = Cqqh().Where(package => !package.JgZD()).Select(package => package.PackageId);
					BqYe(packageIds, true);
					TqYJ(Jqc2.Path);
					HqnK().hYHd(Eqns());
				}
			}

			public void BqYe(IEnumerable<Guid> packageIds, bool all = false)
			{
				qqqd("Updating packages for " + packageIds.Count());
				using (Eqns().c2F2())
				{
					SaveDesignDocument();
					Uqc7.Nghp();
					Uqc7.jgo9(false);
					// The design document is saved and the Uqc7 calls run before this check, so
					// they happen even when no ids are given.
					if (FHt.jHD.IsEmpty(packageIds))
					{
						return;
					}
					
					// When all is false, the ids passed in are ignored and the modified packages
					// from Cqqh are used instead. For example, BqYe([a]) with only b modified
					// processes b.
					var packageIdList = all ? packageIds.ToList() : Cqqh().Where(package => package.IsModified).Select(package => package.PackageId).ToList();
					foreach (var packageId in packageIdList)
					{
						foreach (var packageEntry in Uqc7.DocPackage.jYwJ(packageId))
						{
							var packagePath = packageEntry.ToPath().Path;
							var projectPath = Aj8.tja.BYHY(packagePath);

							var packageWriteTime = Uqc7.DocPackage.lYMu().b2FA(packagePath);
							var projectWriteTime = Eqns().b2FA(projectPath);

							// Copies only when the package file is strictly newer than the project
							// file; equal times are skipped.
							if (packageWriteTime > projectWriteTime)
							{
								Ofa.hfZ.h2SS(Uqc7.DocPackage.lYMu(), (global::Storage.FileKey)packagePath, Eqns(), (global::Storage.FileKey)projectPath);
								kqcu.eYVq().aYvZ((global::Storage.FileKey)packagePath, null);
							}
						}
					}
				}
			}

			/// <summary>
			/// Returns true when the first prefix.Length segments of the item path equal the
			/// prefix. With prefix ["a","b"], the path ["a","b","c"] matches, and an empty prefix
			/// matches every item.
			/// </summary>
			private bool iqY1(Kfo.Rf8 item, string[] prefix)
			{
				var key = item.Key;
				var keyPath = key.Path;
				for (var i = 0; i < prefix.Length; i++)
				{
					if (keyPath[i] != prefix[i])
						return (false);
				}

				return (true);
			}
			
			public void AqYu(IEnumerable<Guid> packageIds)
			{
				qqqd("Updating baseline for " + packageIds.Count());

				foreach (var packageId in packageIds.Where(aqnd))
				{
					var projectPathInfo = Uqc7.agK7().UnOh(packageId);
					var specifier = jqYa(packageId, projectPathInfo);
					// Drops the last segment, so ["p","x","f"] becomes ["p","x"] and every item in
					// that folder is copied.
					var packagePrefix = specifier.Take(specifier.Length - 1).ToArray();
					if (!Eqns().N2Fy(specifier))
						continue;

					foreach (var headItem in Eqns().Items.Where(item => iqY1(item, packagePrefix)))
					{
						var itemKey = headItem.Key;
						var projectPath = itemKey.Path;
						var packagePath = Aj8.tja.SYH2(projectPath);
						using var projectStream = Eqns().BF6H(projectPath);
						// Passes the project item's LastWriteTime, so the package copy keeps that
						// time.
						using var packageStream = Uqc7.DocPackage.lYMu().U2FR(packagePath, headItem.LastWriteTime);
						projectStream.CopyTo(packageStream);
					}
				}
				
				Uqc7.KgoF();
			}

			public void lqYl(bool skipDesignDocument, DocumentChangeAction changeAction)
			{
				qqqd("Updating timestamps.");
				// Entries missing from the source are deleted first, then every source item is
				// copied, and only then is the package reloaded.
				zqYR(Eqns(), skipDesignDocument);
				CqYi(Eqns(), skipDesignDocument);
				Uqc7.Reload(changeAction, true, false);
			}

			private void zqYR(UfB.If0 source, bool skipDesignDocument)
			{
				foreach (var packageEntry in Uqc7.Sgos())
				{
					var projectPath = Aj8.tja.BYHY(packageEntry.ToPath().Path);
					// A path whose last segment equals pqnz is the design document and is left in
					// place when skipDesignDocument is set.
					if (skipDesignDocument && projectPath[^1] == pqnz)
						continue;

					if (!source.N2Fy(projectPath))
					{
						Uqc7.DocPackage.Delete(packageEntry);
					}
				}
			}

			public void CqYi(UfB.If0 source, bool skipDesignDocument)
			{
				// The items at Xqcq and bqcg are never copied into the package.
				var projectPaths = source.Items
					.Where(item => !item.Key.Path.SequenceEqual(Xqcq.Path) && !item.Key.Path.SequenceEqual(bqcg.Path))
					.Select(item => item.Key.Path)
					.ToList();
				if (skipDesignDocument)
				{
					projectPaths.RemoveAll(path => path[^1] == pqnz);
				}

				foreach (var projectPath in projectPaths)
				{
					var packagePath = Aj8.tja.SYH2(projectPath);
					using var projectStream = source.BF6H(projectPath);
					// Unlike AqYu, no write time is passed here.
					using var packageStream = Uqc7.DocPackage.lYMu().U2FR(packagePath, null);
					projectStream.CopyTo(packageStream);
				}
			}
			
			public void SaveDesignDocument()
			{
				using (tXp.aXM.Time(fraD.xraI.qESJ(363164)))
				{
					Uqc7.ogom();
					TqYJ(Jqc2.Path);
					// Records the package id of the design document that was just saved.
					qqcG = Uqc7.agK7().PackageId;
				}
			}
			
			private void BqY3()
			{
				if (pqqo(Uqc7.agK7().PackageId).IsModified)
				{
					// KYHh is called only for a modified design package, but the copy from Xqcq to
					// bqcg below always runs.
					HqnK().KYHh(Xqcq.Path, Eqns());
				}
				Ofa.hfZ.V2S5(Eqns(), (global::Storage.FileKey)Xqcq.Path, (global::Storage.FileKey)bqcg.Path);
			}

			private void SqYF()
			{
				// Nothing is done if bqcg is already present in the project.
				if (Eqns().H2F4(bqcg))
					return;

				HqnK().KYHh(Xqcq.Path, Eqns());
				qqYX(Xqcq, bqcg);
			}
			
			private void iqYS(IEnumerable<Guid> packageIds, TeamPackageAction action)
			{
				// Adds one pair per id to gqcc, with the same action for each.
				foreach (var packageId in packageIds)
					gqcc.Add(new ValueTypes.ValuePair<Guid, TeamPackageAction>(packageId, action));
			}

			private void xqY5(SzW.rz2 design, string[] path, UfB.If0 store)
			{
				using (var stream = HfI.sf9.b2ys(store.U2FR(path, null)))
				{
					var document = new Qzj.ezw(design, null);
					document.kn7T(store);
					document.Gn7W(true);
					document.Dn7n();
					Uqc7.ggoV(document, design);
					vlv.Wlh.Save(document, stream);
				}
			}
			
			private void GqYy()
			{
				// Copies in the opposite direction to CqYi, from every package entry to its
				// project path.
				foreach (var packageEntry in Uqc7.Sgos())
				{
					var projectPath = Aj8.tja.BYHY(packageEntry.ToPath().Path);
					using var packageStream = Uqc7.DocPackage.pYwy(packageEntry);
					using var projectStream = Eqns().U2FR(projectPath, null);
					packageStream.CopyTo(projectStream);
				}
			}

			private void TqYJ(string[] path)
			{
				// Empty package and project ids with the name pqnz select the design document
				// entry.
				using var designDocumentStream = Uqc7.DocPackage.pYwy(mjn.ProjectFileQueryRequest.Create(Guid.Empty, Guid.Empty, pqnz));
				using var projectStream = Eqns().U2FR(path, null);
				designDocumentStream.CopyTo(projectStream);
			}
			
			private static List<Guid> kqY4(object state)
			{
				// Throws InvalidCastException if state is not an ActionFolder.
				return ((s91.ActionFolder)state).lglz();
			}
		}
	}
}
