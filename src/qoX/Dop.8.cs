/*
 * Merges three project documents during a team sync: a local working copy and a base copy, both
 * loaded from the package store returned by ivWS(), and the latest server document held by hvBP,
 * which is changed in place. SyncDesignDocument drives the run. It reconciles node positions,
 * additions and removals in the sitemap tree and the DefaultConfiguration tree, and reports each
 * result list through lvmH. It then reconciles DocumentFolderIds and three library folder ids,
 * runs further merges including ruler guides, copies checked-out updated packages over, and saves
 * and reloads the merged document. The static tree helpers share id-to-node maps from wYl.r0Kv and
 * node-to-id maps from wYl.e0Ks, and they move or add nodes directly in the tree passed as
 * latestDoc.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel.Saving;
using CF1;
using CFP;
using GVD;
using iFk;
using Jr9;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using pxsC;
using rYS;
using TYi;
using Quaratia.Platform.TeamStatus;
using VJc;
using VV5;
using vzf;
using wxDc;
using wYP;
using XVU;
using yYg;
using zzz;

namespace qoX
{
    public partial class Dop
    {
        public partial class Y9a
        {
            #region Public Methods and Operators

            public bool RvW4(System.Guid packageId)
            {
                return true;
            }


            public IEnumerable<Guid> wvWO()
            {
                return null;
            }


            public static void wvWx(object document, object label)
            {
            }

            #endregion

            #region Methods

            /// <summary>
            /// Collects package paths whose master no longer exists in the current document. Names
            /// matched by zT4Q against kmTt, and paths whose last segment ends with the suffix, are
            /// skipped. The Guid constructor throws FormatException if GetItemName does not return a Guid
            /// string.
            /// </summary>
            private List<string[]> IvWW()
            {
                var pkgPathsToDelete = new List<string[]>();

                foreach (var item in this.ivWS().Items)
                {
                    // The zT4Q test uses the last path segment with a fixed prefix from bJku,
                    // while the suffix check below uses the bare segment.
                    var fileName = wxDc.FxDB.bJku(364428) + item.Key.Path.Last();
                    if (Wgh.zgc.zT4Q(zzz.yzm.kmTt, fileName))
                    {
                        continue;
                    }

                    if (item.Key.Path.Last().EndsWith(wxDc.FxDB.bJku(202394)))
                    {
                        continue;
                    }

                    // GetItemName gives the item name from the package path, which is parsed as
                    // the master id for the Wm04 lookup in the document currently held by hvBP.
                    var masterId = new Guid(AwX.Lwp.GetItemName(item.Key.Path));
                    var docMaster = this.hvBP.Q09P().Wm04(masterId);

                    if (docMaster != null)
                    {
                        continue;
                    }

                    pkgPathsToDelete.Add(item.Key.Path);
                }

                return pkgPathsToDelete;
            }
            /// <summary>
            /// KvWB passes only the two keys' Path arrays on; ivWJ converts them back to HVg with
            /// the explicit conversions and hands them to jVp.hVW.pTPl together with the store from
            /// ivWS().
            /// </summary>
            private void KvWB(VV5.HVg key, VV5.HVg value)
            {
                this.ivWJ(key.Path, value.Path);
            }
            private void ivWJ(string[] keyPath, string[] valuePath)
            {
                jVp.hVW.pTPl(this.ivWS(), (VV5.HVg)keyPath, (VV5.HVg)valuePath);
            }
            /// <summary>
            /// Forwards the three path strings, with the same store from ivWS(), to AwX.Lwp.ssSd.
            /// </summary>
            private void CvWu(string keyPath, string newKeyPath, string paramPath)
            {
                AwX.Lwp.ssSd(keyPath, newKeyPath, paramPath, this.ivWS());
            }

            /// <summary>
            /// False when any of IsContentModified, IsNew or IsDeleted holds; otherwise the result of Status.XsU6().
            /// </summary>
            private static bool tvWR(TeamItemStatus paramPath) => paramPath.IsContentModified || paramPath.IsNew || paramPath.IsDeleted
                                                           ? false
                                                           : paramPath.Status.XsU6();

            /// <summary>
            /// Three-way merge of the local document (tempDoc), the server document (latestDoc) and
            /// the base (designDocEpoch); passing workingDoc or refDoc skips loading that side from
            /// the store. All changes land in latestDoc, which is then saved and used to refresh
            /// hvBP.
            /// </summary>
            private void SyncDesignDocument(brh<Guid> checkedOutPagesMasters, IEnumerable<Guid> updatedPackages,
                VJc.ProjectDocument workingDoc = null, VJc.ProjectDocument refDoc = null)
            {
                // Paired with the end marker passed to Vvs5 as the last step of this method.
                this.Vvs5("startsyncwithremotedocuments");

                // latestDoc is edited in place by every merge step below and finally handed to
                // B0dT for a refresh.
                var latestDoc = this.hvBP.Q09P();

                // Snapshots of the server sitemap and master tree, taken before EvWP adds local
                // nodes to latestDoc. IvW3 and RemoveDeletedNodes receive them as the pre-merge
                // server trees, and IvW3 builds its P9V placement filter from them together with
                // the base tree.
                SiteTreeMap latestSitemap = (SiteTreeMap)latestDoc.Sitemap.Copy();
                CFP.ProjectDocument latestMasters = (CFP.ProjectDocument)latestDoc.DefaultConfiguration.Copy();

                // Get current file in doc set branch
                var tempDoc = workingDoc ?? this.LoadDesignDocFromPath(IvBQ.Path, this.ivWS());

                // Get ref copy file in doc set branch
                var designDocEpoch = refDoc ?? this.LoadDesignDocFromPath(LvBK.Path, this.ivWS());

                // --------------------- Sitemap ---------------------
                var statusChangedSitemap = EvWP(tempDoc.Sitemap, latestDoc.Sitemap, designDocEpoch.Sitemap);
                // isSitemap stays at its default false in both IvW3 calls, so the sitemap pass
                // also runs the avWQ restore step and the HasPlacementChanged check.
                var addedItemsSitemap = IvW3(tempDoc.Sitemap, latestDoc.Sitemap, latestSitemap, designDocEpoch.Sitemap, checkedOutPagesMasters);
                // ToList runs RemoveDeletedNodes at this point, before the master pass and the
                // lvmH reports, rather than on a later enumeration.
                var movedItemsSitemap =
                    RemoveDeletedNodes(tempDoc.Sitemap, latestDoc.Sitemap, latestSitemap, designDocEpoch.Sitemap, checkedOutPagesMasters)
                    .ToList();
                var renamedItemsSitemap = MergeRenames(tempDoc.Sitemap, latestDoc.Sitemap, designDocEpoch.Sitemap);

                // --------------------- Masters ---------------------
                var statusChangedMasters = EvWP(tempDoc.DefaultConfiguration, latestDoc.DefaultConfiguration, designDocEpoch.DefaultConfiguration);
                var addedItemsMasters = IvW3(tempDoc.DefaultConfiguration, latestDoc.DefaultConfiguration, latestMasters, designDocEpoch.DefaultConfiguration, checkedOutPagesMasters);
                var movedItemsMasters = RemoveDeletedNodes(tempDoc.DefaultConfiguration, latestDoc.DefaultConfiguration, latestMasters, designDocEpoch.DefaultConfiguration, checkedOutPagesMasters).ToList();
                var renamedItemsMasters = MergeRenames(tempDoc.DefaultConfiguration, latestDoc.DefaultConfiguration, designDocEpoch.DefaultConfiguration);

                // lvmH is called once per result list with the TeamPackageAction written at that
                // call; the first call passes an empty list with StatusChanged.
                this.lvmH(new List<Guid>(), TeamPackageAction.StatusChanged);
                this.lvmH(statusChangedSitemap, TeamPackageAction.Added);
                this.lvmH(addedItemsSitemap, TeamPackageAction.Moved);
                this.lvmH(movedItemsSitemap, TeamPackageAction.Removed);
                this.lvmH(renamedItemsSitemap, TeamPackageAction.Rename);
                this.lvmH(statusChangedMasters, TeamPackageAction.Added);
                this.lvmH(addedItemsMasters, TeamPackageAction.Moved);
                this.lvmH(movedItemsMasters, TeamPackageAction.Removed);
                this.lvmH(renamedItemsMasters, TeamPackageAction.Rename);

                // Resync sitemap (add, remove, update sitemap)
                var newSitemapIds = new brh<Guid>(tempDoc.DocumentFolderIds);
                // Together with newSitemapIds, built from tempDoc just above, these are the local,
                // server and base folder id sets; the two loops below compare membership across
                // all three.
                var oldSitemapIds = new brh<Guid>(latestDoc.DocumentFolderIds);
                var ancestorsIds = new brh<Guid>(designDocEpoch.DocumentFolderIds);

                // checkoutPages gathers each library folder id that differs from the base on
                // either side. Such an id is taken from the local copy when the server lacks it
                // and is never removed below. Example: base LibrarySourcePackageId A, server B,
                // local A puts B in the set.
                var checkoutPages = new brh<Guid>();
                if (latestDoc.LibrarySourcePackageId != designDocEpoch.LibrarySourcePackageId)
                {
                    checkoutPages.Add(latestDoc.LibrarySourcePackageId);
                }

                if (latestDoc.StickyIconLibraryFolderId != designDocEpoch.StickyIconLibraryFolderId)
                {
                    checkoutPages.Add(latestDoc.StickyIconLibraryFolderId);
                }

                if (latestDoc.RibbonWidgetLibraryFolderId != designDocEpoch.RibbonWidgetLibraryFolderId)
                {
                    checkoutPages.Add(latestDoc.RibbonWidgetLibraryFolderId);
                }

                if (tempDoc.LibrarySourcePackageId != designDocEpoch.LibrarySourcePackageId)
                {
                    checkoutPages.Add(tempDoc.LibrarySourcePackageId);
                }

                if (tempDoc.StickyIconLibraryFolderId != designDocEpoch.StickyIconLibraryFolderId)
                {
                    checkoutPages.Add(tempDoc.StickyIconLibraryFolderId);
                }

                if (tempDoc.RibbonWidgetLibraryFolderId != designDocEpoch.RibbonWidgetLibraryFolderId)
                {
                    checkoutPages.Add(tempDoc.RibbonWidgetLibraryFolderId);
                }

                foreach (var pkg in newSitemapIds)
                {
                    // Three-way rule for each local id. If it is neither on the server nor in the
                    // base, the designer added it, so it is copied in. If it is not on the server
                    // but is in the base, the local copy is restored only for a start-setting page
                    // or when BvsA reports IsContentModified. If it is present on the server, it is left to
                    // the merges further down.
                    var addNewPkg = !oldSitemapIds.Contains(pkg) && !ancestorsIds.Contains(pkg);
                    if (addNewPkg)
                    {
                        latestDoc.AddDocumentFolder(pkg);
                        // The id is registered with AddDocumentFolder first; the copy is then made
                        // against latestDoc and stored there by im0a.
                        var pkgCopy = (wzO)tempDoc.Wm04(pkg).Copy(latestDoc);
                        latestDoc.im0a(pkgCopy);
                        continue;
                    }

                    var setPkg = !oldSitemapIds.Contains(pkg) && ancestorsIds.Contains(pkg);
                    if (!setPkg)
                    {
                        continue;
                    }

                    var designPkg = (wzO)tempDoc.Wm04(pkg).Copy(latestDoc);
                    if (checkoutPages.Contains(pkg))
                    {
                        latestDoc.AddDocumentFolder(pkg);
                        latestDoc.im0a(designPkg);
                        continue;
                    }

                    // BvsA gives the package's team status; without IsContentModified the server's
                    // removal of the package stands.
                    var ancestorPkg = this.BvsA(pkg);
                    if (ancestorPkg.IsContentModified)
                    {
                        latestDoc.AddDocumentFolder(pkg);
                        latestDoc.im0a(designPkg);
                    }
                }

                // A server id is removed only when the local copy lacks it, the base has it (so it
                // was deleted locally), and it is in neither checkedOutPagesMasters nor
                // checkoutPages. An id on the server but not in the base is a server addition and
                // stays.
                foreach (var pkg in oldSitemapIds)
                {
                    // remove old package id
                    if (newSitemapIds.Contains(pkg))
                    {
                        continue;
                    }

                    if (!ancestorsIds.Contains(pkg))
                    {
                        continue;
                    }

                    if (checkedOutPagesMasters.Contains(pkg))
                    {
                        continue;
                    }

                    if (checkoutPages.Contains(pkg))
                    {
                        continue;
                    }

                    latestDoc.RemoveDocumentFolder(pkg);
                }

                // Each library folder id takes the local value only while the server value still
                // equals the base. Example: base A, server A, local C gives C; base A, server B,
                // local C keeps B.
                if (latestDoc.LibrarySourcePackageId == designDocEpoch.LibrarySourcePackageId)
                {
                    latestDoc.LibrarySourcePackageId = tempDoc.LibrarySourcePackageId;
                }

                if (latestDoc.StickyIconLibraryFolderId == designDocEpoch.StickyIconLibraryFolderId)
                {
                    latestDoc.StickyIconLibraryFolderId = tempDoc.StickyIconLibraryFolderId;
                }

                if (latestDoc.RibbonWidgetLibraryFolderId == designDocEpoch.RibbonWidgetLibraryFolderId)
                {
                    latestDoc.RibbonWidgetLibraryFolderId = tempDoc.RibbonWidgetLibraryFolderId;
                }

                // Each remaining merge takes local, server and base in that order; HvWa runs after
                // MergeAdaptiveViewSets and looks up each new guide's view set and view in
                // latestDoc.
                this.OvWo(tempDoc, latestDoc, designDocEpoch);
                this.SvW9(tempDoc, latestDoc, designDocEpoch);
                this.svWd(tempDoc, latestDoc, designDocEpoch);
                this.MergeAdaptiveViewSets(tempDoc, latestDoc, designDocEpoch);
                this.HvWa(tempDoc, latestDoc, designDocEpoch);

                Y9a.wvWx(designDocEpoch, "end.latest");

                // Only updated packages that are also in checkedOutPagesMasters are copied from
                // the local document over the server copy; the Where is lazy and is enumerated
                // inside bvWi.
                var updateMasters = updatedPackages.Where(p => checkedOutPagesMasters.Contains(p));
                this.bvWi(updateMasters, tempDoc, latestDoc, designDocEpoch);

                // The merged latestDoc is passed to nvmF with HvB3.Path before the reload below.
                this.nvmF(latestDoc, HvB3.Path, this.hvBP.g09R().bser());

                // reload original branch
                var saveName = this.hvBP.Q09P().Name;
                // The name read before the Refresh is written back to whatever Q09P() returns
                // after B0dT.
                this.hvBP.B0dT(
                    latestDoc,
                    DocumentChangeAction.Refresh,
                    true,
                    false);
                this.hvBP.Q09P().Name = saveName;

                // The local and base documents are disposed here even when the caller supplied
                // them as workingDoc or refDoc, so a caller must not use them after this call.
                tempDoc.Dispose();
                designDocEpoch.Dispose();

                this.Vvs5("endsyncwithremotedocuments");
            }

            /// <summary>
            /// Merges ruler guides from the local DefaultViewDefinitions into the server's. A guide
            /// that only the local copy has is added, guides in the base follow the rule in the
            /// second loop, and a guide that only the server has is left alone.
            /// </summary>
            private void HvWa(VJc.ProjectDocument tempDoc, VJc.ProjectDocument latestDoc, VJc.ProjectDocument designDocEpoch)
            {
                var rulerGuidesMap = tempDoc.DefaultViewDefinitions;
                var originalRulerGuidesMap = latestDoc.DefaultViewDefinitions;
                var designRulerGuidesMap = designDocEpoch.DefaultViewDefinitions;

                // Get the new ruler guides
                var newRGs = new List<RulerGuideInfo>();
                foreach (var tempRuler in rulerGuidesMap.RulerGuides)
                {
                    if (originalRulerGuidesMap.HasRulerGuide(tempRuler.RulerGuideId))
                    {
                        continue;
                    }

                    if (designRulerGuidesMap.HasRulerGuide(tempRuler.RulerGuideId))
                    {
                        continue;
                    }

                    // The new guide is rebuilt against latestDoc's view set and view, found by the
                    // local guide's AdaptiveViewSetId and ViewId, so it refers to objects of the
                    // server document.
                    var adaptiveViewSet = latestDoc.KmTz(tempRuler.AdaptiveViewSetId);
                    var adaptiveView = latestDoc.qm0h(tempRuler.AdaptiveViewSetId, tempRuler.ViewId, null);
                    newRGs.Add(
                        new RulerGuideInfo(
                            tempRuler.RulerGuideId,
                            adaptiveViewSet,
                            adaptiveView,
                            tempRuler.Orientation,
                            tempRuler.Value,
                            tempRuler.Locked,
                            true));
                }

                // add the new ruler guides to the original document's ruler guide collection
                if (newRGs.Count > 0)
                {
                    originalRulerGuidesMap.CreateAndAddRulerGuides(newRGs);
                }

                var updatedRGs = new List<RulerGuide>();
                // For guides the base also has, the local side decides while the server value
                // still equals the base. A guide the local copy no longer has goes to RemoveRulerGuides;
                // otherwise the local value is taken. If the server changed the value, the server
                // value stays. Guides added above are skipped because the base lacks them.
                foreach (var origRuler in originalRulerGuidesMap.RulerGuides)
                {
                    if (!designRulerGuidesMap.HasRulerGuide(origRuler.RulerGuideId))
                    {
                        continue;
                    }

                    var designRuler = designRulerGuidesMap.GetRulerGuideById(origRuler.RulerGuideId);
                    // Example: base value 100, server 100, local 120 sets the server guide to 120;
                    // base 100, server 150, local 120 keeps 150.
                    if (origRuler.Value == designRuler.Value)
                    {
                        if (!rulerGuidesMap.HasRulerGuide(origRuler.RulerGuideId))
                        {
                            // Guides to delete are only collected here and removed in one
                            // RemoveRulerGuides call after the loop, not while RulerGuides is
                            // being enumerated.
                            updatedRGs.Add(origRuler);
                        }
                        else
                        {
                            var tempRuler = rulerGuidesMap.GetRulerGuideById(origRuler.RulerGuideId);
                            origRuler.Value = tempRuler.Value;
                        }
                    }
                }

                if (updatedRGs.Count > 0)
                {
                    originalRulerGuidesMap.RemoveRulerGuides(updatedRGs);
                }
            }

            /// <summary>
            /// Copies each given package from dDocSrc over dDocTarget, skipping ids dDocSrc has no
            /// package for (build A's CopyUpdatedPackages filters the same way). If the server's
            /// rmhH() differs from the base, the server's name properties are kept on the copy, so
            /// a server-side rename survives local edits. Returns the
            /// source packages that were copied.
            /// </summary>
            private IEnumerable<wzO> bvWi(
                IEnumerable<Guid> packageIds,
                VJc.ProjectDocument dDocSrc,
                VJc.ProjectDocument dDocTarget,
                VJc.ProjectDocument designDocOfEpoch)
            {
                // Each id is paired with its local package; an id the local document lacks gets a
                // null val and is dropped by the Where. ToList evaluates this once, so the foreach
                // and the returned value share the same packages.
                var packagesSrc = packageIds.Select(pkgId => new {key = pkgId, val = dDocSrc.Wm04(pkgId)});
                var packages =
                    packagesSrc
                        .Select(kvp => new
                            {
                                kvp,
                                serverDoc = dDocTarget.Wm04(kvp.key),
                            })
                        .Where(pkg => pkg.kvp.val != null)
                        .Select(pkg => pkg.kvp.val)
                        .ToList();

                foreach (var pkg in packages)
                {
                    // Xmsh builds the copy for dDocTarget; im0a at the end of the loop stores it
                    // in the target.
                    var newPackage = (wzO)pkg.Xmsh(dDocTarget, false);
                    var designDoc = designDocOfEpoch.Wm04(pkg.PackageId);
                    // When the base has no such package, the copy keeps the local name properties
                    // without any comparison.
                    if (designDoc != null)
                    {
                        var serverDoc = dDocTarget.Wm04(pkg.PackageId);
                        if (!serverDoc.rmhH()
                                .Equals(designDoc.rmhH()))
                        {
                            // use server copy name properties
                            newPackage.QmhF(
                                serverDoc.rmhH());
                        }
                    }

                    dDocTarget.im0a(newPackage);
                }

                return packages;
            }


            /// <summary>
            /// Gathers ids from the local sitemap children, the master children and DocumentFolderIds whose
            /// BvsA entry reports IsCheckedOut or IsUnsafeOrConflicted.
            /// </summary>
            private brh<Guid> VvWg(VJc.ProjectDocument tempDoc)
            {
                var modifiedServerPages = new brh<Guid>();
                // The same status test is applied in three passes: top-level sitemap ids,
                // top-level master ids, then DocumentFolderIds.
                foreach (var ancestorChildId in tempDoc.Sitemap.GetTopLevelIds())
                {
                    var ancestorNode = this.BvsA(ancestorChildId);
                    if (ancestorNode.IsCheckedOut || ancestorNode.IsUnsafeOrConflicted)
                    {
                        modifiedServerPages.Add(ancestorChildId);
                    }
                }

                foreach (var ancestorChildId in tempDoc.DefaultConfiguration.GetTopLevelIds())
                {
                    var ancestorNode = this.BvsA(ancestorChildId);
                    if (ancestorNode.IsCheckedOut || ancestorNode.IsUnsafeOrConflicted)
                    {
                        modifiedServerPages.Add(ancestorChildId);
                    }
                }

                foreach (var deleteId in tempDoc.DocumentFolderIds)
                {
                    var ancestorNode = this.BvsA(deleteId);
                    if (ancestorNode.IsCheckedOut || ancestorNode.IsUnsafeOrConflicted)
                    {
                        modifiedServerPages.Add(deleteId);
                    }
                }

                return modifiedServerPages;
            }

            /// <summary>
            /// Reads a document from the package at curPkgPath in store: NC5e opens the package
            /// stream, KVB.pVo.jT39 turns it into a document stream, and hvBP.e0dd parses it, all
            /// inside a timing scope. Parsing must finish inside the using block because both
            /// streams are disposed when it exits. If e0dd returns a gxsT that is not a
            /// VJc.ProjectDocument, the as cast yields null.
            /// </summary>
            private VJc.ProjectDocument LoadDesignDocFromPath(string[] curPkgPath, dVe store)
            {
                gxsT document;
                using (d3M.d3i.Time(wxDc.FxDB.bJku(364580)))
                using (var packageStream = store.NC5e(curPkgPath))
                using (var documentStream = KVB.pVo.jT39(packageStream))
                {
                    document = this.hvBP.e0dd(documentStream, null, false, null);
                }

                return document as VJc.ProjectDocument;
            }
            #endregion
            #region Static Methods

            /// <summary>
            /// Same as EvWk with an empty exclusion list.
            /// </summary>
            private static List<Guid> EvWP(object a, object b, object c) =>
                Y9a.EvWk(a, b, c, new List<System.Guid>());

            /// <summary>
            /// Adds to the latestDoc tree every id that is in the local tree but in none of the
            /// server tree, the base tree and excludeNodes, and returns those ids. Example: local
            /// {A, B, C}, server {A, B}, base {A, B} adds only C. Each node goes under the server
            /// node that FindMatchingAncestor matches to its local parent.
            /// </summary>
            private static List<Guid> EvWk(object tempDoc, object latestDoc, object designDocAncestorCopy, IEnumerable<Guid> excludeNodes)
            {
                var tempSitemap = cvmf(tempDoc);
                var latestSitemap = new brh<Guid>(cvmf(latestDoc));
                var ancestorSitemap = new brh<Guid>(cvmf(designDocAncestorCopy));
                var movedPackages = new brh<Guid>(excludeNodes);

                var unmovedPackages = tempSitemap.Except(latestSitemap).Except(ancestorSitemap).Except(movedPackages).ToList();
                var elementNodes = wYl.r0Kv(tempDoc);
                foreach (var pkg in unmovedPackages)
                {
                    var tempNode = elementNodes[pkg];
                    var tempParentNode = Y9a.FindMatchingAncestor(tempDoc, latestDoc, tempNode);
                    // A node that was not first in its local parent is attached at CreateChild() of the
                    // resolved parent. A first child is attached at CreateChildAt(0).
                    var nextParentNode =
                        tempNode.IndexInParent != 0 ? tempParentNode.CreateChild() : tempParentNode.CreateChildAt(0);

                    var workingUIDoc = (VJc.ProjectDocument)((gxsT)latestDoc).uCEn();
                    var tempUIDoc = (VJc.ProjectDocument)((gxsT)tempDoc).uCEn();
                    // An MF5 item is recreated in latestDoc as a new MF5 with the local Name and
                    // FolderId set to the id. Any other item is attached by id, and its package is
                    // copied from the local document into the server document through the uCEn()
                    // views.
                    if (((wYl)tempDoc).J01S(tempNode) is MF5 ojFile)
                    {
                        ((wYl)latestDoc).WCa1(
                            nextParentNode,
                            new MF5(((gxsT)latestDoc).Vmsi(), ojFile.Name) {FolderId = pkg});
                    }
                    else
                    {
                        ((wYl)latestDoc).WCa1(nextParentNode, pkg);

                        var currentWorkingNode = tempUIDoc.Wm04(pkg);
                        var newWorkingNode = (wzO)currentWorkingNode.Xmsh(workingUIDoc, false);
                        workingUIDoc.im0a(newWorkingNode);
                    }
                }

                return unmovedPackages;
            }

            /// <summary>
            /// Reconciles the server positions of nodes present in both the local tree and the base
            /// tree, and returns ids that were restored or moved. In non-sitemap mode the avWQ ids
            /// come first, and only ids for which HasPlacementChanged returns false against the P9V
            /// filter are considered. In sitemap mode every id also in the base is considered.
            /// </summary>
            private static List<Guid> IvW3(
                object tempDoc,
                object latestDoc,
                object designDocWorking,
                object designDocAncestorCopy,
                brh<Guid> checkedoutIds,
                bool isSitemap = false)
            {
                var tempSitemap = cvmf(tempDoc);
                var tempSitemapSet = new brh<Guid>(tempSitemap);
                var ancestorSitemap = new brh<Guid>(cvmf(designDocAncestorCopy));
                // tempElements and latestElements map ids to nodes; parents and
                // latestObjectParents map nodes back to ids in the local and server trees.
                var tempElements = wYl.r0Kv(tempDoc);
                var latestElements = wYl.r0Kv(latestDoc);
                var parents = wYl.e0Ks(tempDoc);
                var latestObjectParents = wYl.e0Ks(latestDoc);

                var movedPackages = new List<Guid>();
                var addPackages = new List<Guid>();

                if (!isSitemap)
                {
                    addPackages.AddRange(
                        Y9a.avWQ(
                            tempDoc,
                            latestDoc,
                            designDocAncestorCopy,
                            checkedoutIds,
                            tempSitemapSet,
                            ancestorSitemap,
                            latestElements,
                            parents,
                            latestObjectParents));
                }

                // create node filter
                var nodeFilter = new P9V((wYl)designDocWorking, (wYl)designDocAncestorCopy);

                foreach (var tempSitemapId in tempSitemap)
                {
                    if (isSitemap)
                    {
                        if (ancestorSitemap.Contains(tempSitemapId))
                        {
                            movedPackages.Add(tempSitemapId);
                        }
                    }
                    else if (ancestorSitemap.Contains(tempSitemapId) && !HasPlacementChanged(tempSitemapId, nodeFilter))
                    {
                        movedPackages.Add(tempSitemapId);
                    }
                }

                foreach (var tSId in movedPackages)
                {
                    var tempElement = tempElements[tSId];
                    var latestElement = latestElements[tSId];
                    var tempElementParent = tempElement.ParentNode;
                    var latestElementParent = latestElement.ParentNode;
                    // The parent counts as unchanged when both parents are roots, or when neither
                    // is and both map to the same id; then wvW1 only adjusts the sibling order.
                    // Otherwise xvWK moves the node and its id is always returned. Example: local
                    // parent P with server parent P takes the first path; a local root parent with
                    // server parent Q takes the second.
                    if (tempElementParent.IsRoot() == latestElementParent.IsRoot()
                        && (tempElementParent.IsRoot() && latestElementParent.IsRoot()
                            || parents[tempElementParent] == latestObjectParents[latestElementParent]))
                    {
                        addPackages.AddRange(wvW1(tSId, tempSitemapSet, tempElements, latestElements, parents, latestObjectParents));
                        continue;
                    }

                    xvWK(tSId, tempDoc, latestDoc, tempSitemapSet, tempElements, latestElements, parents, latestObjectParents);
                    addPackages.Add(tSId);
                }

                return addPackages;
            }

            /// <summary>
            /// Reorders a node within its unchanged server parent, guided by the local order. It
            /// returns WTqS(id) only when it moves the node after a sibling, and an empty list
            /// otherwise.
            /// </summary>
            private static IEnumerable<Guid> wvW1(
                Guid id,
                brh<Guid> tempSitemap,
                Dictionary<Guid, TreeMapNode> tempElements,
                Dictionary<Guid, TreeMapNode> latestElements,
                Dictionary<TreeMapNode, Guid> parents,
                Dictionary<TreeMapNode, Guid> idMapping)
            {
                var tElement = tempElements[id];
                var lElement = latestElements[id];

                var tparent = tElement.ParentNode;
                var lparent = lElement.ParentNode;

                var tIndex = tElement.IndexInParent;
                var lIndex = lElement.IndexInParent;

                if (tIndex == 0 && lIndex == 0)
                {
                    return new List<Guid>();
                }

                // The local first child has a non-first server position: the server parent's
                // children are scanned for the first one present locally, and only when none is
                // found is the node moved, to an index equal to the child count.
                if (tIndex == 0)
                {
                    int myNewIndex;

                    for (myNewIndex = 0; myNewIndex < lparent.GetChildrenCount(); myNewIndex++)
                    {
                        var myTargetId = idMapping[lparent.Children[myNewIndex]];
                        if (tempSitemap.Contains(myTargetId))
                        {
                            break;
                        }
                    }

                    if (myNewIndex == lparent.GetChildrenCount())
                    {
                        lElement.MoveTo(lparent, myNewIndex);
                    }
                }
                else
                {
                    // Find the preceding sibling in tempelement's parent
                    for (var mySiblingIndex = tIndex - 1; mySiblingIndex >= 0; 
                        mySiblingIndex--)
                    {
                        // parents maps the local sibling node to its id, which is then looked up
                        // in the server tree.
                        var myId = parents[tparent.Children[mySiblingIndex]];
                        if (latestElements.TryGetValue(myId, out _))
                        {
                            // We found a sibling that exists in the local branch

                            var sib = latestElements[myId];
                            // If that sibling is no longer in the same parent, check the next sibling backwards
                            if (sib.ParentNode != lElement.ParentNode)
                            {
                                continue;
                            }

                            var sibIndex = sib.IndexInParent;
                            // Example: local order [S, N] and server order [N, S]. For N, tIndex
                            // is 1, sibling S is at server index 1 and lIndex 0 is less, so N
                            // moves to index 2, after S. If the node already sits after the
                            // sibling, the loop breaks without a move.
                            if (lIndex < sibIndex)
                            {
                                // we found that we actually are before our original index after a move, Set index to index after the sibling
                                lElement.MoveTo(lparent, sibIndex + 1);

                                return Wgh.zgc.WTqS(id);
                            }

                            break;
                        }
                    }
                }
                return new List<Guid>();
            }

            /// <summary>
            /// Moves a node under the server parent matched to its local parent, or under the
            /// server root when the local parent is the root, and places it by the local order. An
            /// empty target gets index 0. A local first child, or one with no earlier local sibling
            /// present on the server, goes just before the target's first child that exists
            /// locally, or at the end if none does. Otherwise it goes right after the nearest such
            /// sibling.
            /// </summary>
            private static void xvWK(
                Guid id,
                object tempDoc,
                object latestDoc,
                brh<Guid> tempSitemap,
                Dictionary<Guid, TreeMapNode> tempElements,
                Dictionary<Guid, TreeMapNode> latestElements,
                Dictionary<TreeMapNode, Guid> tempParents,
                Dictionary<TreeMapNode, Guid> idMapping)
            {
                var tElement = tempElements[id];
                var lElement = latestElements[id];
                var tparent = tElement.ParentNode;
                var tIndex = tElement.IndexInParent;

                TreeMapNode nextParentNode;
                if (!tparent.IsRoot())
                {
                    nextParentNode = Y9a.FindMatchingAncestor(tempDoc, latestDoc, tElement);
                }
                else
                {
                    nextParentNode = lElement.Tree;
                }

                if (nextParentNode.GetChildrenCount() == 0)
                {
                    lElement.MoveTo(nextParentNode, 0);
                    return;
                }

                if (tIndex == 0)
                {
                    if (nextParentNode.GetChildrenCount() == 0)
                    {
                        lElement.MoveTo(nextParentNode, 0);
                        return;
                    }

                    int myNewIndex;

                    // Example: target children [X, Y], where only Y exists in the local tree,
                    // gives index 1, just before Y; with neither present the index equals the
                    // child count.
                    for (myNewIndex = 0; myNewIndex < nextParentNode.GetChildrenCount(); myNewIndex++)
                    {
                        var myTargetId = idMapping[nextParentNode.Children[myNewIndex]];
                        if (tempSitemap.Contains(myTargetId))
                        {
                            break;
                        }
                    }

                    lElement.MoveTo(nextParentNode, myNewIndex);

                    return;
                }

                TreeMapNode siblingElement = null;
                int myPositionInParentIndex;
                // Walks backward through earlier local siblings until TryGetValue finds one in the
                // server tree; siblingElement then holds that server node, and the index reaches
                // -1 when none is found.
                for (myPositionInParentIndex = tIndex - 1;
                    myPositionInParentIndex >= 0
                    && !latestElements.TryGetValue(tempParents[tparent.Children[myPositionInParentIndex]], out siblingElement);
                    myPositionInParentIndex--)
                {
                }

                if (myPositionInParentIndex == -1)
                {
                    int myNewIndex;

                    for (myNewIndex = 0; myNewIndex < nextParentNode.GetChildrenCount(); myNewIndex++)
                    {
                        var myTargetId = idMapping[nextParentNode.Children[myNewIndex]];
                        if (tempSitemap.Contains(myTargetId))
                        {
                            break;
                        }
                    }

                    lElement.MoveTo(nextParentNode, myNewIndex);

                    return;
                }

                if (siblingElement != null)
                {
                    // Example: a sibling at index 2 puts the node at index 3.
                    lElement.MoveTo(nextParentNode, siblingElement.IndexInParent + 1);
                }
            }

            /// <summary>
            /// Restore step for the non-sitemap mode. Starting from the JTOa result of the base ids
            /// against the local ids, it collects the ids of every node in their server subtrees
            /// and narrows them with OTqZ against checkedoutIds and JTOa. Each resulting server
            /// node is moved to index 0 under a parent resolved through the local tree. The moved
            /// ids are returned.
            /// </summary>
            private static List<Guid> avWQ(
                object tempDoc,
                object latestDoc,
                object designDocAncestorCopy,
                brh<Guid> checkedoutIds,
                brh<Guid> tempSitemap,
                brh<Guid> ancestorSitemap,
                Dictionary<Guid, TreeMapNode> elements,
                Dictionary<TreeMapNode, Guid> tempParents,
                Dictionary<TreeMapNode, Guid> latestParents)
            {
                var restoredPackageIds = new List<Guid>();

                var ancestorIdsInTemp = ancestorSitemap.JTOa(tempSitemap);

                var siblingNodesWithSubItems = new brh<Guid>();
                foreach (var id in ancestorIdsInTemp)
                {
                    // Ids absent from the server tree have no server subtree to collect and are
                    // skipped.
                    if (!elements.ContainsKey(id))
                    {
                        continue;
                    }

                    var element = elements[id];
                    // Subtree nodes are server nodes, so they are mapped to ids through
                    // latestParents, the server node-to-id map.
                    var myObjectElements = element.GetAllNodesInSubTree();
                    foreach (var myChildElement in myObjectElements)
                    {
                        siblingNodesWithSubItems.Add(latestParents[myChildElement]);
                    }
                }

                var candidateIds = Wgh.zgc.OTqZ(ancestorIdsInTemp, checkedoutIds);
                var newObjects = siblingNodesWithSubItems.JTOa(candidateIds);

                // The server tree is walked in cvmf order, and selected ids are moved in that
                // order.
                foreach (var position in cvmf(latestDoc))
                {
                    if (Wgh.zgc.zT4Q(newObjects, position))
                    {
                        var myElement = elements[position];

                        // The arguments run server then local here, the reverse of the other
                        // FindMatchingAncestor calls, so the result is a node of the local tree. A
                        // non-root result is turned into its id with tempParents and back into a
                        // server node through elements; a root result stands for the server root.
                        var newParentParentElement = Y9a.FindMatchingAncestor(latestDoc, tempDoc, myElement);

                        TreeMapNode newParentParentElement2;
                        if (!newParentParentElement.IsRoot())
                        {
                            newParentParentElement2 = elements[tempParents[newParentParentElement]];
                        }
                        else
                        {
                            newParentParentElement2 = ((wYl)latestDoc).Tree;
                        }

                        // Index 0 makes the node the first child of the resolved parent.
                        myElement.MoveTo(newParentParentElement2, 0);

                        restoredPackageIds.Add(position);
                    }
                }

                return restoredPackageIds;
            }


            #endregion
        }
    }
}
