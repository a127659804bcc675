/*
 * Handles a project's connection to a source-control server: creating a connected shortcut or
 * team-project file, committing chosen packages, queuing and uploading file batches in the
 * background, and updating packages from the server. Package status always comes from BvsA or the
 * HvBV lookup, and the design document (IvBQ, with LvBK as the reference copy) is saved or pushed
 * before server calls, so its file matches the model. Background uploads flow from fvmJ into the
 * XvB5 queue, which wvmq drains on a worker thread through wvm4 and pvmu, with the QvBc flag
 * marking that a drain is running. gvmO chains uvmR, Jvmx, the server update and
 * SyncDesignDocument in a fixed order, and Cvmm with nvmW grows a package set through the sitemap
 * tree and package references.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.IO;

namespace qoX
{
    public partial class Dop : pxsa.ixsu, IDisposable
    {
        public partial class Y9a
        {
            public (Guid, TtF.CommunityLoginForQuaratia) TvmT(Guid packageId)
            {
                // A status already in HvBV is reused; otherwise BvsA computes it for this package.
                if (!HvBV.TryGetValue(packageId, out var status))
                {
                    status = BvsA(packageId);
                }

                Guid id;
                TtF.CommunityLoginForQuaratia info;
                // The two branches read the project id and fallback email from different parts of
                // the status: a conflicted status exposes them through nsUx and fsU4, any other
                // through esUd.
                if (status.IsConflicted)
                {
                    id = status.Status.nsUx();
                    info = DvI.Yv1.Xv14(id);
                    // When Xv14 knows no login for the id, a new login carrying only the status
                    // email is returned, so the caller never receives null.
                    if (info == null)
                    {
                        info = new TtF.CommunityLoginForQuaratia();
                        info.email = status.Status.fsU4();
                    }
                }
                else
                {
                    id = status.Status.esUd().TeamProjectId;
                    info = DvI.Yv1.Xv14(id);
                    if (info == null)
                    {
                        info = new TtF.CommunityLoginForQuaratia();
                        info.email = status.Status.esUd().Email;
                    }
                }

                // The file is marked changed with the login's lastCheckedDate before returning,
                // including for a newly built login.
                cvWj().MarkFileChanged(id, info.lastCheckedDate);
                return (id, info);
            }

            /// <summary>
            ///     Creates a shortcut file on disk
            /// </summary>
            /// <param name="projectName">Name of the project.</param>
            /// <param name="workspaceName">The name of the workspace.</param>
            /// <param name="filePath">The folder where the shortcut file is written.</param>
            /// <param name="fileType">Type (extension) of the shortcut file.</param>
            /// <param name="login">The login to use for connecting to the server</param>
            /// <param name="shortcut">The shortcut used for connecting to the server.</param>
            /// <returns>The full path and name of the shortcut file.</returns>
            public string Fvm0(string projectName, string workspaceName, string filePath, Quaratia.Platform.ShortcutFileType fileType, Hvl.kvr login, string shortcut = null)
            {
                // The settings start from the current document (Q09P) and are handed to TvW6
                // before the file exists, so the new shortcut is written with the given name,
                // workspace and type.
                qBP.SBl settings = new qBP.SBl(hvBP.Q09P());
                settings.t0VQ(projectName);
                settings.WorkspaceName = workspaceName;
                settings.v0V2(fileType);
                TvW6(settings);

                string result;
                try
                {
                    // DvBg holds the full path while the method runs; for example, if psS9
                    // returned ".ext", a filePath of C:\work and projectName Site give
                    // C:\work\Site.ext. File.Create overwrites any file already at that path.
                    DvBg = Path.Combine(filePath, projectName + AwX.Lwp.psS9(fileType));
                    GVD.dVe document = new GVD.dVe(File.Create(DvBg), AccessMode.ReadWrite, true);
                    // KvWn registers the new document for the calls below; the finally block
                    // unregisters it and clears DvBg whether or not the steps succeed.
                    KvWn(document);
                    using (document)
                    {
                        // Every server step runs inside one progress task, which ends when the
                        // using block exits, after Wvmc.
                        using (Disposables.DisposableAction x = cvWj().CreateProgressTask())
                        {
                            // The steps must keep this order: connect, copy the document settings,
                            // save the design document, sync resources, then commit, so the commit
                            // holds the saved content.
                            cvWj().Connect(ivWS(), login, shortcut);
                            hvBP.RaiseThirdEvent(EventArgs.Empty);

                            JvWY().DocumentSettings = hvBP.DocumentSettings;
                            hvBP.h0d5();
                            SaveDesignDocument();
                            hvBP.K0dU(true);

                            hvBP.A0dm();
                            SyncResources();
                            KvmV();

                            // The commit message is formatted with the project name and a second
                            // argument that is non-empty only for the TeamLib file type.
                            cvWj().Commit(ivWS(), hVv.VV2.IT1i(wxDc.FxDB.bJku(361836), new object[] { projectName, fileType == Quaratia.Platform.ShortcutFileType.TeamLib ? wxDc.FxDB.bJku(361912) : "" }));
                            Wvmc(true);
                        }
                    }

                    // The path is copied into result before the finally block clears DvBg; on an
                    // exception nothing is returned and the exception propagates.
                    result = DvBg;
                }
                finally
                {
                    DvBg = null;
                    KvWn(null);
                }

                return result;
            }

            /// <summary>
            ///     Creates a team project file and connects it to the server.
            /// </summary>
            /// <param name="projectName">Name of the project.</param>
            /// <param name="workspaceName">The name of the workspace where the project file is located. Can be null.</param>
            /// <param name="filePath">The path and name of the file to create.</param>
            /// <param name="login">The login to use for connecting to the server</param>
            /// <param name="shortcut">The shortcut used for connecting to the server.</param>
            /// <param name="fileType">Type (extension) of the shortcut file.</param>
            public static void GetTeamProject(
                object projectName,
                object workspaceName,
                object filePath,
                Hvl.kvr login = null,
                string shortcut = null,
                Quaratia.Platform.ShortcutFileType fileType = Quaratia.Platform.ShortcutFileType.Unknown)
            {
                // The arguments are cast to string, so anything other than a string or null throws
                // InvalidCastException. The settings are not tied to any existing document.
                qBP.SBl settings = new qBP.SBl((gzw.qzn) null);
                settings.t0VQ((string) projectName);
                settings.WorkspaceName = (string) workspaceName;
                settings.v0V2(fileType);

                // The target file is created or overwritten, and the document stays open until
                // pTPl has run at the end of the using block.
                using (GVD.dVe tempDoc = new GVD.dVe(File.Create((string) filePath), AccessMode.ReadWrite, true))
                {
                    // The settings are persisted into the stream pT3d obtains for hvBN; the
                    // finally block disposes the stream even when saving fails, before any server
                    // call.
                    Stream stream = KVB.pVo.pT3d(tempDoc.qTgK(hvBN, null));
                    try
                    {
                        // The writer flags must be set and the document attached before fmMN and
                        // Save, which write the settings.
                        zzz.yzm writer = new zzz.yzm(settings, null);
                        writer.nmyP(false);
                        writer.nmya(tempDoc);
                        writer.fmMN();
                        global::Quaratia.Platform.ObjectPersistence.Save(writer, stream);
                    }
                    finally
                    {
                        stream?.Dispose();
                    }

                    // A fresh client is used, and its progress task covers only the connection.
                    AwX.Lwp client = new AwX.Lwp();
                    using (Disposables.DisposableAction remoteLock = client.CreateProgressTask())
                    {
                        client.Connect(tempDoc, login, shortcut);
                    }

                    jVp.hVW.pTPl(tempDoc, IvBQ, OvB1);
                }
            }

            /// <summary>
            ///     Commits the given packages to the server.
            /// </summary>
            /// <param name="commitIds">The package identifiers whose files are committed.</param>
            /// <param name="logMessage">Message describing the commit.</param>
            public void Commit(IEnumerable<Guid> commitIds, string logMessage, OBr.ChangeSet dDocSyncReport, bool releaseLocalLocks)
            {
                // The design document is saved before the file list is built, so the committed
                // file holds the current model.
                Vvs5(wxDc.FxDB.bJku(361934));
                SaveDesignDocument();
                var files = uvmv(commitIds);
                // dDocSyncReport must not be null. The design-document path is added to the
                // committed files only when that report has changes.
                if (dDocSyncReport.HasChanges)
                {
                    files.Add(IvBQ.Path);
                }

                // UpdateRepository runs before the commit and Ovmd after it; Hvmi and Ivml then
                // run for the committed package ids.
                UpdateRepository();
                cvWj().Commit(files, ivWS(), logMessage, releaseLocalLocks);
                Ovmd();

                Hvmi(false, null);
                Ivml(commitIds);
                Vvs5(wxDc.FxDB.bJku(361980));
            }

            /// <summary>
            ///     Gets the files to commit for the given packages.
            /// </summary>
            /// <param name="packageIds">The package ids.</param>
            private List<string[]> uvmv(IEnumerable<Guid> packageIds)
            {
                // Only items whose key has a path are eligible; each is matched by the package id
                // read from its path (Lwp.GetItemName). A file matching more than one package is
                // added once per match.
                Vvs5(wxDc.FxDB.bJku(362034));
                // An empty packageIds yields an empty list; a file whose item name does not parse
                // as a Guid is never returned.
                List<string[]> result = new List<string[]>();
                // ToList reads the workspace items once, so the per-package loop below scans a
                // fixed list.
                List<string[]> updatableFiles = ivWS().Items.Where((item) => item.Key.Path != null)
                    .Select((item) => item.Key.Path).ToList();
                foreach (var packageId in packageIds)
                {
                    result.AddRange(updatableFiles.Where((file) => Guid.TryParse(AwX.Lwp.GetItemName(file), out Guid id) && id == packageId));
                }
                Vvs5(wxDc.FxDB.bJku(362096));
                return result;
            }

            /// <summary>
            /// Builds the node lookups from the sitemap and then DefaultConfiguration; entries from DefaultConfiguration overwrite
            /// sitemap entries with the same key.
            /// </summary>
            private IEnumerable<Guid> Cvmm(List<Guid> packageIds)
            {
                // nodeIds maps each tree node to its package id and nodes maps each id to its
                // node; both merged maps are passed on to nvmW for the upward walk.
                var nodeIds = wYP.wYl.e0Ks(hvBP.Q09P().Sitemap);

                foreach (var item in wYP.wYl.e0Ks(hvBP.Q09P().DefaultConfiguration))
                {
                    nodeIds[item.Key] = item.Value;
                }

                var nodes = wYP.wYl.r0Kv(hvBP.Q09P().Sitemap);
                foreach (var item in wYP.wYl.r0Kv(hvBP.Q09P().DefaultConfiguration))
                {
                    nodes[item.Key] = item.Value;
                }

                // Packages of the first kind are also checked below: a new one whose sitemap node
                // has a child that can be checked out or is checked out by another user is
                // appended to the caller's packageIds list, which this method therefore modifies.
                Jr9.brh<Guid> candidates = new Jr9.brh<Guid>();
                // Candidates are packages of either of two kinds whose status passes IsNew.
                foreach (var package in hvBP.Q09P().Dm0R())
                {
                    if (package.gmh8() == wxDc.FxDB.bJku(13500) || package.gmh8() == wxDc.FxDB.bJku(2338))
                    {
                        if (BvsA(package.PackageId).IsNew)
                        {
                            candidates.Add(package.PackageId);
                        }
                    }
                }

                Jr9.brh<Guid> result = new Jr9.brh<Guid>();
                foreach (var package in hvBP.Q09P().Dm0R())
                {
                    if (package.gmh8() == wxDc.FxDB.bJku(13500))
                    {
                        var status = BvsA(package.PackageId);
                        if (status.IsNew)
                        {
                            var node = hvBP.Q09P().Sitemap.C016(package.PackageId);
                            if (node != null)
                            {
                                foreach (var child in node.Children)
                                {
                                    var childId = hvBP.Q09P().Sitemap.SCay(child);
                                    var childStatus = BvsA(childId);
                                    if (childStatus.CanCheckOut || childStatus.IsCheckedOutByOther)
                                    {
                                        packageIds.Add(status.PackageId);
                                        // One such child is enough; the loop stops at the first
                                        // match so the package is added once per call.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // nvmW then fills result with candidates reachable from the extended list; result
                // starts empty here.
                nvmW(packageIds, result, candidates, nodes, nodeIds);
                return result;
            }

            /// <summary>
            /// Adds to result each listed id that is a candidate, each candidate ancestor up the
            /// sitemap tree, and each candidate the package references, then repeats for what it
            /// added. Ids missing from nodes are skipped, references included.
            /// </summary>
            private void nvmW(IEnumerable<Guid> packageIds, Jr9.brh<Guid> result, Jr9.brh<Guid> candidates, Dictionary<Guid, iFk.TreeMapNode> nodes, Dictionary<iFk.TreeMapNode, Guid> nodeIds)
            {
                List<Guid> added = new List<Guid>();
                foreach (var id in packageIds)
                {
                    if (nodes.ContainsKey(id))
                    {
                        var parent = nodes[id].ParentNode;
                        // The id itself only goes in if it is a candidate; its ancestors and
                        // references are still walked when it is not.
                        if (candidates.Contains(id))
                        {
                            result.Add(id);
                        }

                        // The walk stops at the root, or earlier at a parent already in result,
                        // whose ancestors an earlier walk has handled; non-candidate parents are
                        // passed over, not stopping the walk.
                        while (!parent.IsRoot())
                        {
                            var parentId = nodeIds[parent];
                            if (result.Contains(parentId))
                            {
                                break;
                            }
                            if (candidates.Contains(parentId))
                            {
                                result.Add(parentId);
                                added.Add(parentId);
                            }

                            parent = parent.ParentNode;
                        }

                        var package = hvBP.Q09P().Wm04(id);
                        if (package != null)
                        {
                            foreach (var reference in package.wmhY())
                            {
                                var referenceId = reference.Emhw();
                                // The Contains check keeps each id from being added twice, so the
                                // recursion ends once a pass adds nothing.
                                if (!result.Contains(referenceId) && candidates.Contains(referenceId))
                                {
                                    result.Add(referenceId);
                                    added.Add(referenceId);
                                }
                            }
                        }
                    }
                }

                // Example: A under candidate parent B under the root, with A referencing candidate
                // C, adds B and C; the next call walks up from B and C and follows their
                // references.
                if (added.Count > 0)
                {
                    nvmW(added, result, candidates, nodes, nodeIds);
                }
            }

            /// <summary>
            ///     Wait for all background uploads task to complete.
            /// </summary>
            public void lvmB()
            {
                // While QvBc is set the caller polls every 250 ms, calling
                // AppRuntime.AppHost.Flush between checks; if no drain is running it returns at
                // once.
                while (QvBc)
                {
                    Thread.Sleep(250);
                    AppRuntime.AppHost.Flush();
                }
            }

            public void fvmJ(IReadOnlyList<string[]> files, GVD.dVe source)
            {
                try
                {
                    // Each batch gets its own temporary document in the ivBe folder with a new
                    // Guid file name, so batches never share a file.
                    var tempDoc = new GVD.dVe(File.Create(Path.Combine(ivBe, Guid.NewGuid().ToString(wxDc.FxDB.bJku(50340)) + wxDc.FxDB.bJku(313590))), AccessMode.ReadWrite, false);
                    foreach (var file in files)
                    {
                        // Each file keeps the same path in the temporary document as in source.
                        jVp.hVW.FTPI(source, file, tempDoc, file);
                    }

                    // Queuing does not start an upload; wvmq starts a drain when it next runs and
                    // finds the queue non-empty.
                    XvB5.Enqueue((files, tempDoc));
                }
                catch (Exception ex)
                {
                    UVR.EV6.nTiJ(wxDc.FxDB.bJku(362166));
                    UVR.EV6.RTi4(ex);
                }
            }

            /// <summary>
            /// Runs on a worker thread. Uploads each file, paired with the package id read from its
            /// path, waits for the upload, then disposes and deletes the temporary document.
            /// </summary>
            private void pvmu(IReadOnlyList<string[]> files, GVD.dVe tempDoc)
            {
                // The path is read before Dispose because it is needed to delete the file
                // afterwards.
                var uapNam = tempDoc.ITPt();

                var file = new List<(string[] local, string remote)>();
                // Each local path is paired with its item name as the remote name.
                file.AddRange(files.Select(x => (local: x, remote: AwX.Lwp.GetItemName(x))));
                var task = cvWj().jsSB(file, null, tempDoc, false);
                // jsSB may return null, in which case there is nothing to wait for and cleanup
                // runs at once.
                task?.Wait();
                tempDoc.Dispose();
                File.Delete(uapNam);
            }

            /// <summary>
            /// Starts at most one drain at a time: it does nothing while QvBc is set or the queue
            /// is empty.
            /// </summary>
            private void wvmq(object sender, EventArgs e)
            {
                if (QvBc)
                {
                    return;
                }

                if (Wgh.zgc.IsEmpty(XvB5))
                {
                    return;
                }

                QvBc = true;
                Task.Factory.StartNew(wvm4);
            }

            private void wvm4()
            {
                while (true)
                {
                    // Each pass first drops finished tasks from QvBf, so the count below counts
                    // only running uploads.
                    Wgh.zgc.pTqe(QvBf, task => task.IsCompleted);
                    // This limits uploads to ten at once: at ten, the loop blocks until one task
                    // finishes and removes that task before starting another.
                    if (QvBf.Count >= 10)
                    {
                        int index = Task.WaitAny(QvBf.ToArray());
                        QvBf.RemoveAt(index);
                    }

                    // Only one batch is dequeued per pass, so the limit is checked before each new
                    // upload.
                    if (XvB5.TryDequeue(out var uploadParams))
                    {
                        var task = Task.Run(() => { pvmu(uploadParams.Item1, uploadParams.Item2); });

                        QvBf.Add(task);
                    }

                    // QvBc is cleared in the same pass that finds the queue empty, which lets wvmq
                    // start a new drain and lvmB return.
                    if (Wgh.zgc.IsEmpty(XvB5))
                    {
                        QvBc = false;
                        return;
                    }
                }
            }

            /// <summary>
            /// Updates the given packages: pushes local design-document changes, updates from the
            /// server, syncs the design document, then reports which of the requested packages pass
            /// IsConflicted. Always returns true.
            /// </summary>
            public bool gvmO(IEnumerable<Guid> packageIds, out IEnumerable<Guid> updatedIds, out IEnumerable<vzf.wzO> updatedPackages)
            {
                string lg = wxDc.FxDB.bJku(362220) + Wgh.zgc.Count(packageIds);
                Vvs5(lg);
                // Hvmi(true, null) here is paired with Hvmi(false, null) after the sync steps
                // below.
                Hvmi(true, null);
                var updated = new List<Guid>();

                // uvmR runs before the original design document is captured, so local
                // design-document changes are pushed first.
                uvmR();

                // dDocOrig is captured before Jvmx may update from the server, and is used as the
                // base for SyncDesignDocument.
                var dDocOrig = VvWg(hvBP.Q09P());

                var (pkgIds, dDocNewUpdatedList, dDocRefUpdatedList, dDocNew, dDocRef) = Jvmx();

                var pkgIdSet = new Jr9.brh<Guid>(packageIds);
                // updatedList keeps only requested packages found in the reference copy and
                // missing from the updated copy.
                var updatedList = dDocRefUpdatedList.Where(x => pkgIdSet.Contains(x.PackageId));
                // The server update runs if either design-document copy has updated packages or
                // any requested package passes IsConflicted, and only when Jvmx did not already update.
                if (!(Wgh.zgc.IsEmpty(dDocNewUpdatedList) && Wgh.zgc.IsEmpty(dDocRefUpdatedList)) || pkgIdSet.Any(x => BvsA(x).IsConflicted))
                {
                    Vvs5(wxDc.FxDB.bJku(362284));
                    // The Update result replaces pkgIds only when qTOt holds for the ids from
                    // Jvmx.
                    if (Wgh.zgc.qTOt(pkgIds))
                    {
                        pkgIds = cvWj().Update(ivWS());
                    }

                    Vvs5(wxDc.FxDB.bJku(362310));
                }

                // When qTOt holds for pkgIds, the requested ids are synced instead of the ids from
                // the server.
                var syncIds = Wgh.zgc.qTOt(pkgIds) ? packageIds : pkgIds;
                // The design document is synced only when Jvmx loaded at least one copy.
                if (dDocNew != null || dDocRef != null)
                {
                    SyncDesignDocument(dDocOrig, syncIds, dDocNew, dDocRef);
                }

                Rvm2(OvB1.Path);
                Ovmd();
                // p starts with the ids of packages present only in the updated copy (empty when
                // PTqx is false for that list), then gains the conflicted ids among pkgIds.
                var p = !Wgh.zgc.PTqx(dDocNewUpdatedList) ? new List<Guid>() : dDocNewUpdatedList.Select(n1 => n1.PackageId).ToList();
                if (!Wgh.zgc.qTOt(pkgIds))
                {
                    p.AddRange(Wgh.zgc.bTuF(pkgIds, (id) => BvsA(id).IsConflicted));
                }

                if (Wgh.zgc.PTqx(p))
                {
                    SvmD(p);
                }

                Hvmi(false, null);
                // The reported ids are the requested packages that pass IsConflicted after all the
                // steps above.
                foreach (var packageId in pkgIdSet)
                {
                    var status = BvsA(packageId);
                    if (status != null && status.IsConflicted)
                    {
                        updated.Add(packageId);
                    }
                }

                updatedIds = updated;
                updatedPackages = updatedList;
                Vvs5(wxDc.FxDB.bJku(362344));
                return true;
            }

            private void uvmR()
            {
                // The design document is pushed with LsS4 only when its own package status is
                // IsModified.
                if (BvsA(hvBP.Q09P().PackageId).IsModified)
                {
                    cvWj().LsS4(IvBQ.Path, ivWS());
                }
            }

            /// <summary>
            /// Updates from the server when the design-document status passes IsContentModified. Both documents
            /// are loaded only if that update ran or the updated copy is newer than the reference;
            /// otherwise empty lists and null documents are returned.
            /// </summary>
            private (IEnumerable<Guid> pkgIds, IEnumerable<vzf.wzO> updatedList, IEnumerable<vzf.wzO> updatedListRef, VJc.ProjectDocument _dDocNew, VJc.ProjectDocument _dDocRef)
                Jvmx()
            {
                Vvs5(wxDc.FxDB.bJku(362414));

                IEnumerable<Guid> pkgIds = null;
                // When the design document passes IsContentModified it is pushed first and then
                // the workspace is updated; pkgIds stays null otherwise.
                if (BvsA(hvBP.Q09P().PackageId).IsContentModified)
                {
                    cvWj().LsS4(IvBQ.Path, ivWS());
                    pkgIds = cvWj().Update(ivWS());
                }

                // Each design-document status passing HsU5 is passed to KvWB together with IvBQ
                // before the copies are compared.
                var coll = cvWj().GetStatus(IvBQ.Path, ivWS(), false).Where(status => status.HsU5());
                foreach (var item in coll)
                {
                    KvWB((VV5.HVg) item.nsU7(), IvBQ);
                }

                var designDocUpdate = ivWS().LTgI(IvBQ);
                var designDocOrg = ivWS().LTgI(LvBK);
                // The copies are compared by last write time; a null pkgIds with an updated copy
                // no newer than the reference returns the empty result.
                if (pkgIds != null || designDocUpdate.LastWriteTime > designDocOrg.LastWriteTime)
                {
                    var dDocNew = LoadDesignDocFromPath(IvBQ.Path, ivWS());
                    var dDocRef = LoadDesignDocFromPath(LvBK.Path, ivWS());

                    // For example, an updated copy holding A and B and a reference holding B and C
                    // give updatedList A and updatedListRef C. Both are deferred queries,
                    // evaluated each time they are enumerated.
                    var updatedList = dDocNew.Dm0R().Where(n1 => dDocRef.Wm04(n1.PackageId) == null);
                    var updatedListRef = dDocRef.Dm0R().Where(n1 => dDocNew.Wm04(n1.PackageId) == null);
                    Vvs5(wxDc.FxDB.bJku(362466));
                    return (pkgIds, updatedList, updatedListRef, dDocNew, dDocRef);
                }

                Vvs5(wxDc.FxDB.bJku(362466));
                return (pkgIds, new vzf.wzO[0], new vzf.wzO[0], null, null);
            }
        }
    }
}
