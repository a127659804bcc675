/*
 * Nested partial class tFx holds team-sync helpers around the current design document from
 * Uqc7.agK7(), the revision provider from HqnK() and the store from Eqns(). SyncDesignDocument
 * does a three-way merge: it compares a working document and a reference document against the
 * current one, then applies page, master, library, special-id, ruler-guide and package-content
 * changes to the current document. Local edits win where current already differs from reference.
 * FqYD snapshots package lists around a provider Update, uses gqYp to reject a bad merge, and then
 * deletes stale file entries. TqYH exports a saved copy of the document to a chosen path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.DocumentModel.Saving;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Storage.RevisionTracking;

namespace gD8
{
	public partial class eDa
	{
		public partial class tFx
		{
			/// <summary>
			/// Splits packageIds by pqqo(id).JgZD(): ids where it is true go to matching and the
			/// rest are returned, each list in input order. packageIds is enumerated exactly once.
			/// </summary>
			public IEnumerable<Guid> QqYw(IEnumerable<Guid> packageIds, out IEnumerable<Guid> matching)
			{
				List<Guid> list = new List<Guid>();
				List<Guid> collection = new List<Guid>();
				foreach (Guid item in packageIds)
				{
					if (pqqo(item).JgZD())
					{
						collection.Add(item);
					}
					else
					{
						list.Add(item);
					}
				}
				matching = collection;
				return list;
			}

			/// <summary>
			/// Only the Online and ReadOnly states give true; every other provider state gives
			/// false.
			/// </summary>
			private bool GqYM()
			{
				RevisionProviderState revisionProviderState = HqnK().nYHH();
				if (revisionProviderState == RevisionProviderState.Online)
				{
					return true;
				}
				return revisionProviderState == RevisionProviderState.ReadOnly;
			}

			/// <summary>
			/// Passing package skips the lookup by packageId. The result is built from the
			/// package's own PackageId and fnrt(), not from the packageId argument.
			/// </summary>
			private string[] jqYa(Guid packageId, MzC.xzO package = null)
			{
				if (package == null)
				{
					package = Uqc7.agK7().UnOh(packageId);
				}
				return Aj8.tja.BYHY(eDa.tgo4(package.PackageId, package.fnrt()));
			}

			public string TqYH(string name, string kind, string targetPath, ShortcutFileType fileType = ShortcutFileType.Unknown)
			{
				// YFs2 here pairs with KFst in the finally block, so KFst runs even when saving or
				// copying throws.
				B7o.O78.jq5V().CFRU().YFs2();
				try
				{
					// When this is false, the temporary folder comes from wq5Q and is deleted
					// after the copy. When it is true, the document's folder is used and left in
					// place.
					bool useDocumentFolder = kind == fraD.xraI.qESJ(23094);
					string folder;
					if (useDocumentFolder)
					{
						folder = Uqc7.Hgo0();
					}
					else
					{
						folder = B7o.O78.wq5Q(null);
					}
					Guid guid = Guid.NewGuid();
					// A new Guid names the temporary file, so repeated exports into the same
					// folder get distinct names.
					string tempFile = Path.Combine(folder, guid.ToString(fraD.xraI.qESJ(49976)) + fraD.xraI.qESJ(8480));
					bool changeExtension;
					if (kind == fraD.xraI.qESJ(23094))
					{
						// znOW() is read before saving; when true, the extension of targetPath is
						// replaced, and the changed path is the one copied to and returned.
						changeExtension = Uqc7.agK7().znOW();
						Uqc7.SaveCopy(tempFile, false);
					}
					else
					{
						throw new NotImplementedException(fraD.xraI.qESJ(364138));
					}
					if (changeExtension)
					{
						targetPath = Path.ChangeExtension(targetPath, fraD.xraI.qESJ(10384));
					}
					// An existing file at targetPath is overwritten. The temporary file is deleted
					// only after the copy returns.
					File.Copy(tempFile, targetPath, true);
					File.Delete(tempFile);
					if (!useDocumentFolder)
					{
						Gfg.FileHelper.DeleteDirectory(folder);
					}
					return targetPath;
				}
				finally
				{
					B7o.O78.jq5V().CFRU().KFst();
				}
			}

			public Platform.Versioning.VersionNumber NqYV()
			{
				return HqnK().zYHK(Eqns());
			}

			/// <summary>
			/// Returns early unless F2en holds for the stale entries from KqYv. The second and
			/// third tuple items from eqqt() are captured before and after Update, so gqYp can
			/// compare them. If gqYp returns true, KYHh runs for Xqcq.Path and the error is thrown,
			/// skipping the deletes. KqYv is evaluated again after Update, so the deleted keys
			/// reflect the updated store.
			/// </summary>
			private void FqYD()
			{
				if (!FHt.jHD.F2en(KqYv()))
				{
					return;
				}
				ValueTuple<IEnumerable<Guid>, IEnumerable<MzC.xzO>, IEnumerable<MzC.xzO>, CRD.DesignDocument, CRD.DesignDocument> valueTuple = eqqt();
				IEnumerable<MzC.xzO> item = valueTuple.Item2;
				IEnumerable<MzC.xzO> item2 = valueTuple.Item3;
				HqnK().Update(Eqns());
				ValueTuple<IEnumerable<Guid>, IEnumerable<MzC.xzO>, IEnumerable<MzC.xzO>, CRD.DesignDocument, CRD.DesignDocument> valueTuple2 = eqqt();
				IEnumerable<MzC.xzO> item3 = valueTuple2.Item2;
				IEnumerable<MzC.xzO> item4 = valueTuple2.Item3;
				if (gqYp(item, item3, item2, item4))
				{
					HqnK().KYHh(Xqcq.Path, Eqns());
					throw new uUv.SUh(ValderoErrorType.MergedDesignDocIsNotWellFormed, "", null, "");
				}
				foreach (string[] item5 in KqYv())
				{
					HqnK().Delete(item5, Eqns());
				}
			}

			/// <summary>
			/// Checks run in order. It returns false when y2e4 holds for both a,b and c,d. It
			/// returns true when F2en holds for a and d, or for c and b. Otherwise it returns true
			/// when a and b both pass F2en and y2e4 fails for them. Failing that, it returns true
			/// only when c and d both pass F2en and y2e4 fails for them.
			/// </summary>
			private static bool gqYp(IEnumerable<MzC.xzO> a, IEnumerable<MzC.xzO> b, IEnumerable<MzC.xzO> c, IEnumerable<MzC.xzO> d)
			{
				if (FHt.jHD.y2e4(a, b, false) && FHt.jHD.y2e4(c, d, false))
				{
					return false;
				}
				if (FHt.jHD.F2en(a) && FHt.jHD.F2en(d) || FHt.jHD.F2en(c) && FHt.jHD.F2en(b))
				{
					return true;
				}
				if (!FHt.jHD.F2en(a) || !FHt.jHD.F2en(b) || FHt.jHD.y2e4(a, b, false))
				{
					if (FHt.jHD.F2en(c) && FHt.jHD.F2en(d))
					{
						return !FHt.jHD.y2e4(c, d, false);
					}
					return false;
				}
				return true;
			}

			/// <summary>
			/// Scans store items whose key path starts with "files". A key is kept when its
			/// prefixed last segment fails D21i, the segment lacks the suffix, and the current
			/// document has no package with the id SYHI derives from the path. new Guid throws
			/// FormatException if that value is not a GUID.
			/// </summary>
			private List<string[]> KqYv()
			{
				List<string[]> list = new List<string[]>();
				foreach (Kfo.Rf8 item in from entry in Eqns().Items
					where entry.Key.Path.First() == "files"
					select entry)
				{
					string path = fraD.xraI.qESJ(364264) + item.Key.Path.Last();
					if (!FHt.jHD.D21i(Qzj.ezw.vnGy, path) && !item.Key.Path.Last().EndsWith(fraD.xraI.qESJ(202044)))
					{
						Guid packageId = new Guid(Aj8.tja.SYHI(item.Key.Path));
						if (Uqc7.agK7().UnOh(packageId) == null)
						{
							list.Add(item.Key.Path);
						}
					}
				}
				return list;
			}

			/// <summary>
			/// Unwraps both FileKeys to their paths; TqYB casts them back and calls V2S5 against
			/// the store.
			/// </summary>
			private void qqYX(global::Storage.FileKey source, global::Storage.FileKey target)
			{
				TqYB(source.Path, target.Path);
			}

			private void TqYB(string[] source, string[] target)
			{
				Ofa.hfZ.V2S5(Eqns(), (global::Storage.FileKey)source, (global::Storage.FileKey)target);
			}

			private void qqYb(string a, string b, string c)
			{
				Aj8.tja.gYHz(a, b, c, Eqns());
			}

			public IEnumerable<otd.Pt3> cqYN()
			{
				return PqYW(CqYC());
			}

			public bool fqY0(Guid packageId)
			{
				return true;
			}

			public IEnumerable<Guid> CqYC()
			{
				return null;
			}

			/// <summary>
			/// Casts a to otd.Pt3, so any other type throws InvalidCastException. It gives false
			/// when agZH, JgZD or WgZZ is true; otherwise it returns zgPI().LYp1().
			/// </summary>
			private static bool jqY8(object a)
			{
				otd.Pt3 package = (otd.Pt3)a;
				if (package.agZH())
				{
					return false;
				}
				if (package.JgZD())
				{
					return false;
				}
				if (package.WgZZ())
				{
					return false;
				}
				return package.zgPI().LYp1();
			}

			public static void YqYt(object a, object b)
			{
			}

			private void SyncDesignDocument(BGc.IGt<Guid> checkedOutPagesMasters, IEnumerable<Guid> updatedPackages, CRD.DesignDocument workingDoc = null, CRD.DesignDocument refDoc = null)
			{
				qqqd(fraD.xraI.qESJ(364280));
				CRD.DesignDocument currentDoc = Uqc7.agK7();
				// The sitemap and region are copied before any change below, so uqnO and MqnY also
				// see them as they were on entry.
				KIJ.gIo sitemapCopy = (KIJ.gIo)currentDoc.Sitemap.Copy();
				a9G.P9q mastersCopy = (a9G.P9q)currentDoc.Region.Copy();
				// Missing documents load from Xqcq.Path and bqcg.Path. Both documents are disposed
				// near the end, including ones the caller passed in.
				CRD.DesignDocument working = workingDoc ?? LoadDesignDocFromPath(Xqcq.Path, Eqns());
				CRD.DesignDocument reference = refDoc ?? LoadDesignDocFromPath(bqcg.Path, Eqns());
				IEnumerable<Guid> addedPages = hqn7(working.Sitemap, currentDoc.Sitemap, reference.Sitemap);
				IEnumerable<Guid> movedPages = uqnO(working.Sitemap, currentDoc.Sitemap, sitemapCopy, reference.Sitemap, checkedOutPagesMasters, false);
				List<Guid> removedPages = new List<Guid>(MqnY(working.Sitemap, currentDoc.Sitemap, sitemapCopy, reference.Sitemap, checkedOutPagesMasters));
				IEnumerable<Guid> renamedPages = zqnc(working.Sitemap, currentDoc.Sitemap, reference.Sitemap);
				IEnumerable<Guid> addedMasters = hqn7(working.Region, currentDoc.Region, reference.Region);
				IEnumerable<Guid> movedMasters = uqnO(working.Region, currentDoc.Region, mastersCopy, reference.Region, checkedOutPagesMasters, false);
				List<Guid> removedMasters = new List<Guid>(MqnY(working.Region, currentDoc.Region, mastersCopy, reference.Region, checkedOutPagesMasters));
				IEnumerable<Guid> renamedMasters = zqnc(working.Region, currentDoc.Region, reference.Region);
				// iqYS is first called with an empty list for StatusChanged, then once per
				// computed change set, pages before masters.
				iqYS(new List<Guid>(), TeamPackageAction.StatusChanged);
				iqYS(addedPages, TeamPackageAction.Added);
				iqYS(movedPages, TeamPackageAction.Moved);
				iqYS(removedPages, TeamPackageAction.Removed);
				iqYS(renamedPages, TeamPackageAction.Rename);
				iqYS(addedMasters, TeamPackageAction.Added);
				iqYS(movedMasters, TeamPackageAction.Moved);
				iqYS(removedMasters, TeamPackageAction.Removed);
				iqYS(renamedMasters, TeamPackageAction.Rename);
				BGc.IGt<Guid> workingIds = new BGc.IGt<Guid>(working.Libraries);
				BGc.IGt<Guid> currentIds = new BGc.IGt<Guid>(currentDoc.Libraries);
				BGc.IGt<Guid> referenceIds = new BGc.IGt<Guid>(reference.Libraries);
				BGc.IGt<Guid> changedIds = new BGc.IGt<Guid>();
				// changedIds gathers the hi/lo fidelity master and offline library ids that
				// current or working changed relative to reference. These ids are never removed
				// below, and an id removed locally is copied back when it is one of them.
				if (currentDoc.HiFidelityMasterId != reference.HiFidelityMasterId)
				{
					changedIds.Add(currentDoc.HiFidelityMasterId);
				}
				if (currentDoc.LoFidelityMasterId != reference.LoFidelityMasterId)
				{
					changedIds.Add(currentDoc.LoFidelityMasterId);
				}
				if (currentDoc.OfflineLibraryId != reference.OfflineLibraryId)
				{
					changedIds.Add(currentDoc.OfflineLibraryId);
				}
				if (working.HiFidelityMasterId != reference.HiFidelityMasterId)
				{
					changedIds.Add(working.HiFidelityMasterId);
				}
				if (working.LoFidelityMasterId != reference.LoFidelityMasterId)
				{
					changedIds.Add(working.LoFidelityMasterId);
				}
				if (working.OfflineLibraryId != reference.OfflineLibraryId)
				{
					changedIds.Add(working.OfflineLibraryId);
				}
				foreach (Guid id in workingIds)
				{
					// A package that is new in working (absent from both current and reference) is
					// always copied in. AddPackage lists the id first.
					if (!currentIds.Contains(id) && !referenceIds.Contains(id))
					{
						currentDoc.AddPackage(id);
						MzC.xzO copy = (MzC.xzO)working.UnOh(id).Copy(currentDoc);
						currentDoc.GnOT(copy);
					}
					else if (!currentIds.Contains(id) && referenceIds.Contains(id))
					{
						// An id present in reference but missing from current was removed locally.
						// It is restored only when it is in changedIds or pqqo(id).agZH() is true.
						// The copy is made before that check either way.
						MzC.xzO copy2 = (MzC.xzO)working.UnOh(id).Copy(currentDoc);
						if (changedIds.Contains(id))
						{
							currentDoc.AddPackage(id);
							currentDoc.GnOT(copy2);
						}
						else if (pqqo(id).agZH())
						{
							currentDoc.AddPackage(id);
							currentDoc.GnOT(copy2);
						}
					}
				}
				// currentIds was built before packages were added, so packages just copied in are
				// not considered here. A package dropped in working is removed unless it is
				// checked out or in changedIds.
				foreach (Guid id in currentIds)
				{
					if (!workingIds.Contains(id) && referenceIds.Contains(id) && !checkedOutPagesMasters.Contains(id) && !changedIds.Contains(id))
					{
						currentDoc.RemovePackage(id);
					}
				}
				// Each special id takes working's value only if current still matches reference.
				// Example: with reference X and current X, working Y makes current Y; if current
				// is Z, it stays Z.
				if (currentDoc.HiFidelityMasterId == reference.HiFidelityMasterId)
				{
					currentDoc.HiFidelityMasterId = working.HiFidelityMasterId;
				}
				if (currentDoc.LoFidelityMasterId == reference.LoFidelityMasterId)
				{
					currentDoc.LoFidelityMasterId = working.LoFidelityMasterId;
				}
				if (currentDoc.OfflineLibraryId == reference.OfflineLibraryId)
				{
					currentDoc.OfflineLibraryId = working.OfflineLibraryId;
				}
				JqnR(working, currentDoc, reference);
				XqnF(working, currentDoc, reference);
				Hqn3(working, currentDoc, reference);
				fqnu(working, currentDoc, reference);
				TqYz(working, currentDoc, reference);
				YqYt(reference, fraD.xraI.qESJ(364320));
				// Checked-out packages are filtered out, so Mqnr never overwrites their content.
				IEnumerable<Guid> packagesToSync = FHt.jHD.G2Em(updatedPackages, (Guid packageId) => !checkedOutPagesMasters.Contains(packageId));
				Mqnr(packagesToSync, working, currentDoc, reference);
				xqY5(currentDoc, lqcO.Path, Uqc7.DocPackage.lYMu());
				// The name is read before MarkDirty and written back after it, so the refresh
				// keeps the current name.
				string name = Uqc7.agK7().Name;
				Uqc7.MarkDirty(currentDoc, DocumentChangeAction.Refresh, true, false);
				Uqc7.agK7().Name = name;
				working.Dispose();
				reference.Dispose();
				qqqd(fraD.xraI.qESJ(364368));
			}

			/// <summary>
			/// Three-way merge of ruler guides. Guides new in working, absent from both target and
			/// reference, are added in one batch. A target guide that is also in reference with the
			/// same Value is unchanged locally: it takes working's Value if working still has it,
			/// or is removed otherwise. Guides whose Value changed locally, or that are not in
			/// reference, stay as they are. Removals are collected and applied after the loop.
			/// </summary>
			private void TqYz(CRD.DesignDocument working, CRD.DesignDocument target, CRD.DesignDocument reference)
			{
				global::FIZ.BIB workingGuides = working.DocumentReference;
				global::FIZ.BIB targetGuides = target.DocumentReference;
				global::FIZ.BIB referenceGuides = reference.DocumentReference;
				List<RulerGuides.RulerGuideInfo> addedGuides = new List<RulerGuides.RulerGuideInfo>();
				foreach (RulerGuides.RulerGuide guide in workingGuides.vgyC())
				{
					if (targetGuides.wgyv(guide.RulerGuideId) || referenceGuides.wgyv(guide.RulerGuideId))
					{
						continue;
					}
					olb.ElV viewSet = target.CnOS(guide.AdaptiveViewSetId);
					dln.ulx guideTarget = target.xnOJ(guide.AdaptiveViewSetId, guide.ViewId, null);
					addedGuides.Add(new RulerGuides.RulerGuideInfo(guide.RulerGuideId, viewSet, guideTarget, guide.Orientation, guide.Value, guide.Locked, true));
				}
				if (addedGuides.Count > 0)
				{
					targetGuides.YgyM(addedGuides);
				}
				List<RulerGuides.RulerGuide> removedGuides = new List<RulerGuides.RulerGuide>();
				foreach (RulerGuides.RulerGuide guide in targetGuides.vgyC())
				{
					if (!referenceGuides.wgyv(guide.RulerGuideId))
					{
						continue;
					}
					RulerGuides.RulerGuide referenceGuide = referenceGuides.JgyX(guide.RulerGuideId);
					if (guide.Value != referenceGuide.Value)
					{
						continue;
					}
					if (workingGuides.wgyv(guide.RulerGuideId))
					{
						RulerGuides.RulerGuide workingGuide = workingGuides.JgyX(guide.RulerGuideId);
						guide.Value = workingGuide.Value;
					}
					else
					{
						removedGuides.Add(guide);
					}
				}
				if (removedGuides.Count > 0)
				{
					targetGuides.LgyV(removedGuides);
				}
			}

			/// <summary>
			/// ToList materializes the source packages present in both documents before GnOT
			/// changes targetDoc. Each copy replaces the target package, but when reference has the
			/// package and target's jnjj() differs from reference's, the copy keeps target's
			/// jnjj(). The source packages are returned, not the copies.
			/// </summary>
			private IEnumerable<MzC.xzO> Mqnr(IEnumerable<Guid> packageIds, CRD.DesignDocument sourceDoc, CRD.DesignDocument targetDoc, CRD.DesignDocument referenceDoc)
			{
				List<MzC.xzO> list = (from packageId in packageIds
					let source = sourceDoc.UnOh(packageId)
					let existing = targetDoc.UnOh(packageId)
					where source != null && existing != null
					select source).ToList();
				foreach (MzC.xzO current in list)
				{
					MzC.xzO copy = (MzC.xzO)current.KngJ(targetDoc, false);
					MzC.xzO referencePackage = referenceDoc.UnOh(current.PackageId);
					if (referencePackage != null)
					{
						MzC.xzO targetPackage = targetDoc.UnOh(current.PackageId);
						if (!targetPackage.jnjj().Equals(referencePackage.jnjj()))
						{
							copy.inj7(targetPackage.jnjj());
						}
					}
					targetDoc.GnOT(copy);
				}
				return list;
			}

			/// <summary>
			/// Collects ids from the sitemap, region and libraries whose pqqo state has MgZB or
			/// PgZM true.
			/// </summary>
			private BGc.IGt<Guid> jqnj(CRD.DesignDocument doc)
			{
				BGc.IGt<Guid> result = new BGc.IGt<Guid>();
				foreach (Guid id in doc.Sitemap.lglz())
				{
					otd.Pt3 state = pqqo(id);
					if (state.MgZB() || state.PgZM())
					{
						result.Add(id);
					}
				}
				foreach (Guid id in doc.Region.lglz())
				{
					otd.Pt3 state = pqqo(id);
					if (state.MgZB() || state.PgZM())
					{
						result.Add(id);
					}
				}
				foreach (Guid id in doc.Libraries)
				{
					otd.Pt3 state = pqqo(id);
					if (state.MgZB() || state.PgZM())
					{
						result.Add(id);
					}
				}
				return result;
			}
		}
	}
}
