/*
 * Keeps the open design document and a cached per-package status map (qqcY) in step with a
 * revision-tracked store, and runs queued uploads in the background. RqYr rebuilds qqcY from
 * HqnK().GetStatus and raises a change event for each known package whose status differs. eqqC,
 * Gqqz, tqYG and lqYO pull repository state into local files, merge it into the document through
 * SyncDesignDocument or Mqnr, and then call RqYr again so the cache matches the result. gqqB
 * copies each upload's data into a temporary file and enqueues it on Qqcd; dqqN starts
 * ProcessUploadQueue while YqcA is set, and sqqX blocks until that flag clears. Sqqp with
 * DoneNeedView works out, from a set of active folders, which retained packages are reachable
 * through ancestors and interaction targets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aj8;
using Quaratia.DocumentModel.Saving;
using Quaratia.IO;
using Quaratia.Platform.Storage.RevisionTracking;
using B7o;
using BGc;
using CRD;
using dDZ;
using fIG;
using FHt;
using fraD;
using MzC;
using Ofa;
using otd;
using Rf4;
using UfB;

namespace gD8
{
    public partial class eDa : fryx.hryb, IDisposable
    {
        public partial class tFx
        {
            /// <summary>
            /// Adds folders to the caller's activeFolderIds list, so the list passed in is changed.
            /// It returns the retained packages reached by DoneNeedView from those folders and from
            /// any folders already in the list.
            /// </summary>
            private IEnumerable<Guid> Sqqp(List<Guid> activeFolderIds)
            {
                var server2Local = OIq.LgJD(Uqc7.agK7().Sitemap);
                foreach (var (k, v) in OIq.LgJD(Uqc7.agK7().Region))
                {
                    // Entries from Region overwrite Sitemap entries with the same key, so the later
                    // source wins on duplicates.
                    server2Local[k] = v;
                }

                // This is the reverse lookup used by DoneNeedView to climb from a folder id to its
                // tree node.
                var local2Server = OIq.XgJV(Uqc7.agK7().Sitemap);
                foreach (var (k, v) in OIq.XgJV(Uqc7.agK7().Region))
                {
                    local2Server[k] = v;
                }

                // A package is retained when its fnrt() matches either of two type strings and
                // pqqo reports JgZD for it. Only retained ids can end up in the result.
                var retainedPkgIds = new IGt<Guid>();
                foreach (var pkg in Uqc7.agK7().qnOK())
                {
                    if (pkg.fnrt() == xraI.qESJ(13500) || pkg.fnrt() == xraI.qESJ(2338))
                    {
                        if (pqqo(pkg.PackageId).JgZD())
                        {
                            retainedPkgIds.Add(pkg.PackageId);
                        }
                    }
                }

                // This set starts empty and is filled only by DoneNeedView, which shares it across
                // its recursive calls.
                var needViewEditPkgIds = new IGt<Guid>();
                foreach (var pkg in Uqc7.agK7().qnOK())
                {
                    // Only the first of the two types is a folder candidate. Such a folder becomes
                    // active when at least one direct child satisfies sgZv or OgZN.
                    if (pkg.fnrt() == xraI.qESJ(13500))
                    {
                        var p = pqqo(pkg.PackageId);
                        if (p.JgZD())
                        {
                            var currItem = Uqc7.agK7().Sitemap.TgJU(pkg.PackageId);
                            if (currItem != null)
                            {
                                foreach (var childItem in currItem.Children)
                                {
                                    var childGuid = Uqc7.agK7().Sitemap.bFit(childItem);
                                    var childInfo = pqqo(childGuid);
                                    if (childInfo.sgZv() || childInfo.OgZN())
                                    {
                                        activeFolderIds.Add(p.PackageId);
                                        // One qualifying child is enough, so the scan stops there
                                        // to avoid adding the folder again.
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }

                DoneNeedView(activeFolderIds, needViewEditPkgIds, retainedPkgIds, local2Server, server2Local);

                return needViewEditPkgIds;
            }

            /// <summary>
            /// Works through the folders breadth-first. Each round adds retained ancestors and
            /// retained interaction targets to allNeedPkgIds, and then recurses on just the ids
            /// newly added in that round. An id goes into newAddActiveFolderIds only when it is
            /// first added to allNeedPkgIds, so the set only grows and the recursion ends. Example:
            /// folder F is retained under parent P (retained) and grandparent G (not retained).
            /// Round one adds F and P and queues P. Round two walks from G to the root, adds
            /// nothing, and the recursion stops.
            /// </summary>
            private void DoneNeedView(IEnumerable<Guid> activeFolderIds, IGt<Guid> allNeedPkgIds, IGt<Guid> allRetainedPkgIds,
                Dictionary<Guid, s9X.g9f> local2Server, Dictionary<s9X.g9f, Guid> server2Local)
            {
                var newAddActiveFolderIds = new List<Guid>();
                foreach (var activeFolderId in activeFolderIds)
                {
                    // Ids with no tree node cannot be walked and are skipped.
                    if (!local2Server.ContainsKey(activeFolderId))
                    {
                        continue;
                    }

                    var activeItem = local2Server[activeFolderId].ParentNode;
                    // The folder itself counts when retained, but it is not queued again because
                    // this pass already handles its ancestors and targets.
                    if (allRetainedPkgIds.Contains(activeFolderId))
                    {
                        allNeedPkgIds.Add(activeFolderId);
                    }

                    while (!activeItem.Rgux())
                    {
                        var activeGuid = server2Local[activeItem];
                        // An ancestor that is already needed had its own chain walked in an
                        // earlier step, so the climb stops there.
                        if (allNeedPkgIds.Contains(activeGuid))
                        {
                            break;
                        }

                        if (allRetainedPkgIds.Contains(activeGuid))
                        {
                            allNeedPkgIds.Add(activeGuid);
                            newAddActiveFolderIds.Add(activeGuid);
                        }

                        activeItem = activeItem.ParentNode;
                    }

                    // Interaction targets of the folder's shape are pulled in the same way, so
                    // packages linked to an active folder are kept too.
                    var activeShape = Uqc7.agK7().UnOh(activeFolderId);
                    if (activeShape != null)
                    {
                        foreach (var interactionTarget in activeShape.Wnje())
                        {
                            var targetGuid = interactionTarget.PackageId;
                            if (allNeedPkgIds.Contains(targetGuid) || !allRetainedPkgIds.Contains(targetGuid))
                            {
                                continue;
                            }

                            allNeedPkgIds.Add(targetGuid);
                            newAddActiveFolderIds.Add(targetGuid);
                        }
                    }
                }

                if (newAddActiveFolderIds.Count > 0)
                {
                    DoneNeedView(newAddActiveFolderIds, allNeedPkgIds, allRetainedPkgIds, local2Server, server2Local);
                }
            }

            /// <summary>
            /// Polls every 250 ms while the upload worker flag is set, calling O78.Bq5s() between
            /// sleeps.
            /// </summary>
            public void sqqX()
            {
                while (YqcA)
                {
                    Thread.Sleep(250);
                    O78.Bq5s();
                }
            }

            /// <inheritdoc />
            public void gqqB(IReadOnlyList<string[]> addOrUpdateList, If0 dRMS)
            {
                // Failures are logged and swallowed, and in that case nothing is enqueued for this
                // call.
                try
                {
                    var logDir = Xqck;
                    If0 newDRMS;

                    // 先复制一份，因为外侧引用计数变为0后会释放该filestream
                    var name = Guid.NewGuid();
                    // The copy lives in the Xqck directory under a fresh GUID name, so concurrent
                    // calls never share a file.
                    newDRMS = new If0(File.Create(System.IO.Path.Combine(logDir, name.ToString(xraI.qESJ(49976)) + xraI.qESJ(313426))), AccessMode.ReadWrite, false);
                    foreach (var addOrUpdateParams in addOrUpdateList)
                    {
                        hfZ.h2SS(dRMS, addOrUpdateParams, newDRMS, addOrUpdateParams);
                    }

                    // The copy, not the caller's dRMS, is queued, and ownership passes to
                    // UploadDefineUpdate.
                    Qqcd.Enqueue((addOrUpdateList, newDRMS));
                }
                catch (Exception ex)
                {
                    Logger.Write(xraI.qESJ(362002));
                    Logger.LogException(ex);
                }
            }

            /// <summary>
            /// Runs on a pool thread. It pairs each entry with its tja.SYHI value as the task id
            /// and hands the batch to HqnK().qYHm.
            /// </summary>
            private void UploadDefineUpdate(IReadOnlyList<string[]> addOrUpdateList, If0 dRMS)
            {
                var path = dRMS.v2FB();
                var flags = new List<(string[] stream, string taskId)>();
                flags.AddRange(addOrUpdateList.Select(item => (item, tja.SYHI(item))));
                var task = HqnK().qYHm(flags, null, dRMS, false);

                // A null task is tolerated. In that case the copy is cleaned up straight away.
                task?.Wait();

                // The queued copy is disposed and its temporary file removed only after any upload
                // task has finished with it.
                dRMS.Dispose();
                File.Delete(path);
            }

            /// <summary>
            /// Returns without doing anything while a worker is already draining the queue or when
            /// there is nothing to send.
            /// </summary>
            private void dqqN(object sender, EventArgs eventArgs)
            {
                if (YqcA || Qqcd.IsEmpty)
                {
                    return;
                }

                YqcA = true;
                Task.Factory.StartNew(ProcessUploadQueue);
            }

            /// <summary>
            /// Keeps at most ten uploads in flight. After completed tasks are pruned, every task
            /// left in yqc4 is still running. ToArray keeps the list order, so the index returned
            /// by WaitAny can be removed from yqc4 directly.
            /// </summary>
            private void ProcessUploadQueue()
            {
                do
                {
                    yqc4.RemoveAll(task => task.IsCompleted);
                    if (yqc4.Count >= 10)
                    {
                        var finished = Task.WaitAny(yqc4.ToArray());
                        yqc4.RemoveAt(finished);
                    }

                    if (Qqcd.TryDequeue(out var uploadParams))
                    {
                        var task = Task.Run(() => UploadDefineUpdate(uploadParams.Item1, uploadParams.Item2));
                        yqc4.Add(task);
                    }
                } while (!Qqcd.IsEmpty);

                // The flag clears as soon as the queue is empty, even though up to ten tasks in
                // yqc4 may still be running.
                YqcA = false;
            }

            /// <inheritdoc />
            public bool eqqC(IEnumerable<Guid> pkgIdList, out IEnumerable<Guid> updatedPkgIdList, out IEnumerable<xzO> notMergedConflicts)
            {
                // Refreshes the status cache first, so the conflict and deletion checks below see
                // the current repository state.
                qqqd(xraI.qESJ(362056) + pkgIdList.Count().ToString());
                RqYr(true);
                var ret = new List<Guid>();
                UpdateNextRevisionState();

                var localSiteMapToGuidMap = jqnj(Uqc7.agK7());
                var getFromServeReturnArray = GetLocalAndServerState();
                var (item1, item2, item3, item4, item5) = getFromServeReturnArray;
                var updatedPkgs = item1;
                var conflict_localPkgs = item2;
                var deleted_localPkgs = item3;
                var dDocNew = item4;
                var dDocRef = item5;
                var pkgIdSet = new IGt<Guid>(pkgIdList);
                // This is deferred, so it is re-evaluated from deleted_localPkgs each time it is
                // enumerated, including by the caller through notMergedConflicts.
                var deletedPages = deleted_localPkgs.Where(deleteShape => deleteShape.fnrt() == xraI.qESJ(2338));
                if (conflict_localPkgs.Any() || deleted_localPkgs.Any()
                                             || pkgIdSet.Any(pkgId => deletedPages.Any(deletedPage => deletedPage.PackageId == pkgId)))
                {
                    qqqd(xraI.qESJ(362120));
                    // HqnK().Update runs here only when GetLocalAndServerState has not already
                    // produced an update result that jHD.g21B rejects.
                    if (jHD.g21B(updatedPkgs))
                    {
                        updatedPkgs = HqnK().Update(Eqns());
                    }

                    qqqd(xraI.qESJ(362146));
                }

                // The update result is preferred, and the requested ids are used only when
                // jHD.g21B rejects it.
                var retPkg = !jHD.g21B(updatedPkgs) ? updatedPkgs : pkgIdList;

                // Both documents are null when neither an update ran nor the local file was newer
                // than the reference, and in that case no sync is needed.
                if (dDocNew != null || dDocRef != null)
                {
                    SyncDesignDocument(localSiteMapToGuidMap, retPkg, dDocNew, dDocRef);
                }

                TqYJ(Jqc2.Path);
                BqY3();

                List<Guid> updatedExtraPages;
                if (!conflict_localPkgs.Any())
                {
                    updatedExtraPages = new List<Guid>();
                }
                else
                {
                    updatedExtraPages = conflict_localPkgs
                        .Select(package => package.PackageId).ToList();
                }

                // Updated packages whose status reports RgZW are added to the conflicting packages
                // before AqYu handles them.
                if (!jHD.g21B(updatedPkgs))
                {
                    updatedExtraPages.AddRange(updatedPkgs.Where(pkgId => pqqo(pkgId).RgZW()));
                }

                if (updatedExtraPages.Any())
                {
                    AqYu(updatedExtraPages);
                }

                // The cache is rebuilt without refresh, so bYDM and external lock data from the
                // earlier refresh are kept.
                RqYr(false);

                // The result holds only requested ids whose cached status is RgZW after the sync.
                // Ids missing from the cache are dropped.
                foreach (var pkgId in pkgIdSet)
                {
                    var pkg = pqqo(pkgId);
                    if (pkg != null && pkg.RgZW())
                    {
                        ret.Add(pkgId);
                    }
                }

                updatedPkgIdList = ret;
                notMergedConflicts = deletedPages;
                qqqd(xraI.qESJ(362180));
                // This always returns true, and the outcome is carried in the two out values.
                return true;
            }

            /// <summary>
            /// Runs KYHh against the Xqcq file only while the root package reports IsModified.
            /// </summary>
            private void UpdateNextRevisionState()
            {
                if (pqqo(Uqc7.agK7().PackageId).IsModified)
                {
                    HqnK().KYHh(Xqcq.Path, Eqns());
                }
            }

            /// <summary>
            /// Returns null documents and empty package lists when no update ran and the local file
            /// is not newer than the reference file.
            /// </summary>
            private (IEnumerable<Guid> updatedPkgs, IEnumerable<xzO> conflict_localPkgs, IEnumerable<xzO> deleted_localPkgs,
                DesignDocument dDocNew, DesignDocument dDocRef) GetLocalAndServerState()
            {
                qqqd(xraI.qESJ(362250));
                IEnumerable<Guid> updatedPkgs = null;
                if (pqqo(Uqc7.agK7().PackageId).agZH())
                {
                    HqnK().KYHh(Xqcq.Path, Eqns());
                    updatedPkgs = HqnK().Update(Eqns());
                }

                var allBookManagedPkgs = HqnK().GetStatus(Xqcq.Path, Eqns(), false).Where(pkg => pkg.wYpg());
                foreach (var pkg in allBookManagedPkgs)
                {
                    // Each managed status revision is applied to the Xqcq target through qqYX
                    // before the file times are compared.
                    qqYX(pkg.hYDC(), Xqcq);
                }

                var localInfo = Eqns().S2FS(Xqcq);
                var refDocInfo = Eqns().S2FS(bqcg);
                if (updatedPkgs != null ||
                    localInfo.LastWriteTime > refDocInfo.LastWriteTime)
                {
                    var dDocNew = LoadDesignDocFromPath(Xqcq.Path, Eqns());
                    var dDocRef = LoadDesignDocFromPath(bqcg.Path, Eqns());
                    // Conflicts exclude the type used for deleted pages below. They are packages
                    // of the new document that satisfy both bzBK and zzBU.
                    var conflict_localPkgs = dDocNew.qnOK().Where(pkg => pkg.fnrt() != xraI.qESJ(2338)
                                                                         && pkg.bzBK() && pkg.zzBU());
                    // Deletions are taken from the reference document, so they are packages that
                    // existed there but now fail both NgZA and qgZx.
                    var deleted_localPkgs = dDocRef.qnOK().Where(pkg => !pkg.NgZA() && !pkg.qgZx());
                    qqqd(xraI.qESJ(362302));
                    return (updatedPkgs, conflict_localPkgs, deleted_localPkgs, dDocNew, dDocRef);
                }

                qqqd(xraI.qESJ(362302));
                return (updatedPkgs, Array.Empty<xzO>(), Array.Empty<xzO>(), null, null);
            }

            /// <summary>
            /// Saves local edits before pulling, and then replaces the document with the repository
            /// state for every page.
            /// </summary>
            public void Gqqz()
            {
                qqqd(xraI.qESJ(362362));
                SaveDesignDocument();
                VqYE();
                UpdateNextRevisionState();
                var cunvertPath = Xqcq.Path;

                var localSiteMapToGuidMap = jqnj(Uqc7.agK7());
                qqqd(xraI.qESJ(362422));
                HqnK().Update(Eqns());
                var allBookManagedPkgs = HqnK().GetStatus(Xqcq.Path, Eqns(), false).Where(pkg => pkg.wYpg());
                foreach (var pkg in allBookManagedPkgs)
                {
                    // Each managed revision is written to the converted path and then recorded
                    // through oYHD, in that order.
                    TqYB(pkg.hYDC(), cunvertPath);
                    HqnK().oYHD(pkg.OYDV(), Eqns(), false);
                }

                // The cache is refreshed before the sync, so the sync works against the new
                // statuses.
                RqYr(true);
                var serverPageIds = Uqc7.agK7().qnOK().Select(pkg => pkg.PackageId);
                // Change tracking is suspended while the document is rebuilt and refreshed, so the
                // bulk sync is not recorded as user edits.
                using (var SitemapudOp = Uqc7.SuspendChangeTracking())
                {
                    SyncDesignDocument(localSiteMapToGuidMap, serverPageIds, null, null);
                    lqYl(true, DocumentChangeAction.Refresh);
                }

                TqYJ(Jqc2.Path);
                BqY3();
            }

            /// <summary>
            /// The option parameter is not read in this body.
            /// </summary>
            private void RqYr(bool refresh, bool? option = null)
            {
                qqqd(xraI.qESJ(362506) + refresh.ToString());
                var statuses = HqnK().GetStatus(new[] { xraI.qESJ(362606) }, Eqns(), refresh);
                var foundPkgIds = new IGt<Guid>();
                foreach (var status in statuses)
                {
                    if (!status.wYpg())
                    {
                        continue;
                    }

                    // Status entries flagged wYp7 map to the fixed id qqcG. Every other entry
                    // needs tja.SYHI(status.OYDV()) to be a GUID string, because otherwise the
                    // Guid constructor throws FormatException.
                    var pkgId = status.wYp7() ? qqcG : new Guid(tja.SYHI(status.OYDV()));
                    foundPkgIds.Add(pkgId);
                    var info = new Pt3 { PackageId = pkgId };
                    info.RgPE(status);
                    // Only packages already in the cache can raise a change event. A package seen
                    // for the first time is added silently.
                    if (qqcY.TryGetValue(pkgId, out var oldInfo))
                    {
                        if (oldInfo.ygZK(info))
                        {
                            YDB change;
                            // A status whose state is Deleted is reported as Removed, and any
                            // other difference is reported as StatusChanged.
                            if (info.zgPI().WYDP() != RepositoryItemState.Deleted)
                            {
                                change = new YDB(pkgId, TeamPackageAction.StatusChanged, false);
                            }
                            else
                            {
                                change = new YDB(pkgId, TeamPackageAction.Removed, false);
                            }

                            xqq6(change);
                        }

                        // Without refresh, the previous bYDM value is carried over, and the lock
                        // data too when qYDz IsExternal.
                        if (!refresh)
                        {
                            info.zgPI().JYDa(oldInfo.zgPI().bYDM());
                            if (oldInfo.zgPI().qYDz().IsExternal)
                            {
                                info.zgPI().Locked = oldInfo.zgPI().Locked;
                                info.zgPI().IYpr(oldInfo.zgPI().qYDz());
                            }
                        }

                        qqcY[pkgId] = info;
                    }
                    else
                    {
                        qqcY.Add(pkgId, info);
                    }

                    if (Dqnm().HgZG(pkgId))
                    {
                        KqYY(pkgId);
                    }
                }

                // Cache entries whose package no longer appears in the status list are dropped, so
                // qqcY mirrors exactly the last status read.
                foreach (var removedPkgId in new IGt<Guid>(qqcY.Keys).V2uc(foundPkgIds))
                {
                    qqcY.Remove(removedPkgId);
                }

                qqqd(xraI.qESJ(362632));
            }

            /// <summary>
            /// Lists packages from vqcn that still have a shape in the document and whose cached
            /// status is RgZW.
            /// </summary>
            public IEnumerable<Guid> yqYj()
            {
                var ret = new List<Guid>();
                foreach (var pkgId in vqcn.Keys)
                {
                    if (Uqc7.agK7().UnOh(pkgId) != null)
                    {
                        var pkg = pqqo(pkgId);
                        if (pkg.RgZW())
                        {
                            ret.Add(pkg.PackageId);
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// With needSync set, the cache is rebuilt without refresh before filtering, so recent
            /// local changes are reflected.
            /// </summary>
            public IEnumerable<Guid> CqY7(IEnumerable<Guid> retPkg, bool needSync)
            {
                if (needSync)
                {
                    RqYr(false);
                }

                var ret = new List<Guid>();
                foreach (var pkgId in retPkg)
                {
                    if (Uqc7.agK7().UnOh(pkgId) != null)
                    {
                        var pkg = pqqo(pkgId);
                        if (pkg != null && pkg.RgZW())
                        {
                            ret.Add(pkgId);
                        }
                    }
                }

                return ret;
            }

            /// <summary>
            /// Every id must be a key of qqcY, or the indexer throws KeyNotFoundException.
            /// </summary>
            public void tqYG(IEnumerable<Guid> fromSourcePkg)
            {
                if (!fromSourcePkg.Any())
                {
                    return;
                }

                // The cached infos are captured before RqYr replaces them at the end, so the
                // revision values below are the pre-merge ones.
                var passedPkgs = new List<Pt3>();
                foreach (var pkgId in fromSourcePkg)
                {
                    passedPkgs.Add(qqcY[pkgId]);
                }

                HqnK().KYHh(Xqcq.Path, Eqns());

                var serverDesignDocument = LoadDesignDocFromPath(Xqcq.Path, Eqns());
                var allPkgs = Uqc7.agK7();
                // Merges the listed packages from the freshly fetched document into the open one,
                // which is passed for both of the last two arguments.
                Mqnr(fromSourcePkg, serverDesignDocument, allPkgs, allPkgs);
                SaveDesignDocument();
                serverDesignDocument.Dispose();

                foreach (var pkg in passedPkgs)
                {
                    // Uses the first element of hYDC as the new version and the first element of
                    // OYDV as the previous one.
                    var pkgRevision = tja.SYHI(pkg.zgPI().hYDC());
                    var ver = pkg.zgPI().hYDC().First();
                    var preVer = pkg.zgPI().OYDV().First();
                    qqYb(pkgRevision, ver, preVer);

                    // 刷新完成 ref 的版本号会变，把本地 ref 的版本改成最新版本号
                    HqnK().oYHD(pkg.zgPI().OYDV(), Eqns(), false);
                }

                AqYu(fromSourcePkg);
                RqYr(false);
            }

            /// <summary>
            /// Same flow as tqYG, but every id must be a cached key, and the merged revisions are
            /// recorded in a single xYHo call instead of one qqYb and oYHD pair per package.
            /// </summary>
            public void lqYO(IEnumerable<Guid> mergedPkgs)
            {
                if (!mergedPkgs.Any())
                {
                    return;
                }

                var pkgs = new List<Pt3>();
                foreach (var pkgId in mergedPkgs)
                {
                    pkgs.Add(qqcY[pkgId]);
                }

                HqnK().KYHh(Xqcq.Path, Eqns());

                var dDocSave = LoadDesignDocFromPath(Xqcq.Path, Eqns());
                var allPkgs = Uqc7.agK7();

                Mqnr(mergedPkgs,
                    dDocSave,
                    allPkgs,
                    allPkgs);
                SaveDesignDocument();
                dDocSave.Dispose();

                HqnK().xYHo(pkgs.Select(pkg => pkg.zgPI().hYDC()), Eqns());
                AqYu(mergedPkgs);
                RqYr(false);
            }
        }
    }
}
