/*
 * Keeps a local workspace in step with a server: it picks the polling interval, downloads newer
 * manifests, applies their package entries to a store, and starts pre-uploads of changed files.
 * HsNr caches in fullSyncRequested whether full sync is supported. RefreshServerState posts the
 * current manifest revision and, when needed, calls BackgroundUpdate, which runs GetUpdateResult
 * on a task kept in pendingTask under SyncRoot. Update sets isSyncing, waits for or repeats that
 * task, then copies changed entries, deletes dropped packages and promotes the downloaded
 * manifest. Part checksums are MD5 hashes combined in path order and cached by last write time in
 * DownloadCache; jsSB uses the same hashes in hex to decide which files to pre-upload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.International;
using Quaratia.Platform.Configuration;
using Newtonsoft.Json;

namespace AwX
{
    public partial class Lwp
    {
        /// <summary>
        /// Returns whether full sync is available and sets UpdateInterval to match. The answer is
        /// cached after the first success. The throwing paths leave fullSyncRequested unset, so the
        /// next call asks the server again.
        /// </summary>
        public bool HsNr()
        {
            if (fullSyncRequested.HasValue)
            {
                return (bool)fullSyncRequested;
            }

            var login = GetActiveAccount();
            // A login whose host matches this configured value is treated as supporting full sync
            // without asking the server.
            if (login.Host == wxDc.FxDB.bJku(40752))
            {
                fullSyncRequested = true;
                UpdateInterval = 30000; // 30 seconds
                return true;
            }

            RpResponseObject<bool?> resultObj;
            resultObj = psSQ(login);

            // A missing reply or payload is treated like no server response: the interval backs
            // off to five minutes before throwing.
            if (resultObj is null || resultObj.Payload is null || resultObj.ErrorType == ValderoErrorType.ServerNoResponse)
            {
                UpdateInterval = 300000; // 5 minutes
                throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.ServerNoResponse, "", new Guid?(), "");
            }

            if (resultObj.success || resultObj.ErrorType == ValderoErrorType.InReadonlyMode)
            {
                if (System.Version.TryParse(resultObj.message, out var version))
                {
                    fullSyncRequested = version >= new System.Version(1, 0, 0, 179);
                }
                else
                {
                    fullSyncRequested = false;
                }
                UpdateInterval = fullSyncRequested.Value ? 30000 : 300000; // 30 seconds / 5 minutes
                return fullSyncRequested.Value;
            }

            // Any other error is rethrown with the server's local message, and the interval is
            // left unchanged.
            throw new global::MelsaVan.Valdero.ValderoException(resultObj.ErrorType, resultObj.LocalMessage);
        }

        /// <summary>
        /// Posts the account shortcut, token, manifest revision, out-of-date flag and bsUh value,
        /// then stores the manifest and dictionary that come back. Returns true only when the reply
        /// carries a payload. A failed reply sets the interval and throws. The finally block clears
        /// UpdateTask after every call, including one that throws.
        /// </summary>
        private bool RefreshServerState()
        {
            try
            {
                bool returnValue = false;
                var login = GetActiveAccount();
                var manifest = CurrentAccount.ssnY();
                var url = wxDc.FxDB.bJku(400474);
                var data = new sPO.LPv<string, string>();

                data[wxDc.FxDB.bJku(50978)] = CurrentAccount.Lsnp().Shortcut;
                data[wxDc.FxDB.bJku(50964)] = login.Token;
                data[wxDc.FxDB.bJku(400172)] = manifest.Revision.ToString();
                data[wxDc.FxDB.bJku(400200)] = manifest.OutDate.ToString();
                // The null-conditional call sends null for this field when bsUh returns null.
                data[wxDc.FxDB.bJku(400514)] = CurrentAccount.bsUh()?.ToString();
                var response = Ewx.Rws.SendApiRequest<sPO.LPv<string, string>>(url, data, login, wxDc.FxDB.bJku(395946), isSyncing, false, true);
                if (response.success)
                {
                    if (response.Payload != null)
                    {
                        var mstr = response.Payload[wxDc.FxDB.bJku(400118)];
                        // An empty manifest string keeps the manifest read before the request
                        // instead of replacing it.
                        CurrentAccount.Usnj(global::MelsaVan.StringExtensions.IsNotEmpty(mstr) ? JsonConvert.DeserializeObject<KxC2>(mstr) : manifest);
                        CurrentAccount.PsUw(JsonConvert.DeserializeObject<Dictionary<Guid, ExCv>>(response.Payload[wxDc.FxDB.bJku(400540)]));
                        // The time is parsed with the invariant culture and adjusted to UTC. An
                        // unreadable value is logged, and the previous next-update time is kept.
                        if (DateTime.TryParse(response.Payload[wxDc.FxDB.bJku(400562)], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime nextUpdateTime))
                        {
                            CurrentAccount.nsUM(nextUpdateTime);
                        }
                        else
                        {
                            UVR.EV6.nTiJ(string.Format(wxDc.FxDB.bJku(400596), response.Payload[wxDc.FxDB.bJku(400562)], CultureInfo.CurrentCulture));
                        }

                        returnValue = true;
                    }
                    else if (CurrentAccount.rsnz() == null)
                    {
                        // When the reply succeeds but has no payload, an empty dictionary is set
                        // only if none exists yet, and returnValue stays false.
                        CurrentAccount.PsUw(new Dictionary<Guid, ExCv>());
                    }

                    // The comparison uses the revision that was sent. For example, if 12 was sent
                    // and dsnA now reports 13, a background update starts with dsnA's manifest, so
                    // GetUpdateResult skips its own download.
                    if (manifest.OutDate || CurrentAccount.dsnA().Revision != manifest.Revision)
                    {
                        BackgroundUpdate(login, CurrentAccount.dsnA());
                    }

                    UpdateInterval = 30000; // 30 seconds
                }
                else
                {
                    // Only the no-response error backs off to five minutes. Other errors keep
                    // polling every 30 seconds.
                    UpdateInterval = response.ErrorType == ValderoErrorType.ServerNoResponse ? 300000 : 30000; // 5 minutes / 30 seconds
                    throw new global::MelsaVan.Valdero.ValderoException(response.ErrorType, response.message, new Guid?(), response.ProjectId);
                }

                return returnValue;
            }
            finally
            {
                Interlocked.Exchange(ref UpdateTask, null);
            }
        }


        /// <summary>
        /// When newManifest is given, the task applies it directly. When it is null, the task
        /// downloads the manifest first.
        /// </summary>
        private void BackgroundUpdate(Hvl.kvr login, KxC2 newManifest = null)
        {
            lock (SyncRoot)
            {
                // Only starts when IsIdle holds and the login passes HvQv(). Otherwise no task is
                // created and pendingTask is not changed.
                if (IsIdle && login != null && login.HvQv())
                {
                    // pendingTask is assigned inside the lock, so Update, which reads it under the
                    // same lock, sees either no task or this one.
                    pendingTask = Task.Run(() => GetUpdateResult(false, false, newManifest));
                }
            }
        }

        /// <summary>
        /// Gets a manifest, by download when newManifest is null, and applies it. jsSI runs first
        /// and receives the new and the old manifest; then ksn6 stores the new one and EsnF
        /// persists it. Returns false when the download fails. It also returns false on an
        /// exception outside a sync; during a sync the exception is rethrown. The finally block
        /// clears pendingTask.
        /// </summary>
        private bool GetUpdateResult(bool interactWithUi, bool skipLoggingPost = false, KxC2 newManifest = null)
        {
            try
            {
                var manifest = CurrentAccount.ssnY();

                if (newManifest is null)
                {
                    var login = GetActiveAccount();
                    var url = wxDc.FxDB.bJku(400138);
                    var data = new sPO.LPv<string, string>
                    {
                        { wxDc.FxDB.bJku(50978), CurrentAccount.Lsnp().Shortcut },
                        { wxDc.FxDB.bJku(50964), login.Token },
                        { wxDc.FxDB.bJku(400172), manifest.Revision.ToString(CultureInfo.InvariantCulture) },
                        { wxDc.FxDB.bJku(400200), manifest.OutDate.ToString() },
                        { wxDc.FxDB.bJku(400218), false.ToString() }
                    };
                    // interactWithUi is passed for two of the request flags, so background calls
                    // (false) run the request without UI interaction.
                    var response = Ewx.Rws.SendApiRequest<KxC2>(url, data, login, wxDc.FxDB.bJku(395946), interactWithUi, interactWithUi, skipLoggingPost);
                    if (!response.success)
                    {
                        return false;
                    }
                    newManifest = response.Payload;
                }

                // A successful download with no manifest means there is nothing to apply; this
                // still counts as success.
                if (newManifest is null)
                {
                    return true;
                }

                jsSI(CurrentAccount.xsne(), newManifest, manifest);
                CurrentAccount.ksn6(newManifest);
                CurrentAccount.EsnF();

                return true;
            }
            catch (Exception ex)
            {
                UVR.EV6.nTiJ(string.Format(wxDc.FxDB.bJku(400826), ex.Message, isSyncing));

                if (CurrentAccount != null)
                {
                    // Marking the current manifest out of date makes Update throw and makes the
                    // next RefreshServerState start another background update.
                    CurrentAccount.ssnY().OutDate = true;
                }

                if (isSyncing)
                {
                    if (ex is AggregateException && ex.InnerException != null)
                    {
                        // The inner exception of an AggregateException is thrown, so the
                        // interactive caller sees the underlying error type.
                        throw ex.InnerException;
                    }

                    throw;
                }

                return false;
            }
            finally
            {
                Interlocked.Exchange(ref pendingTask, null);
            }
        }

        /// <summary>
        /// Brings the store up to the downloaded manifest and returns the Guids of page entries
        /// whose content was copied. It returns an empty list when there is no login. It throws
        /// when the manifest could not be fetched or is still flagged out of date.
        /// </summary>
        public IEnumerable<Guid> Update(GVD.dVe store)
        {
            bool storeDirty = false, hasUpdated = false;
            List<Guid> alteredPages = new List<Guid>();
            try
            {
                if (!HasLogin(true))
                    return alteredPages;

                Task<bool> lastTask;
                lock (SyncRoot)
                {
                    // isSyncing is set under the same lock that BackgroundUpdate takes. A background
                    // task started after this point sees the interactive flag, and GetUpdateResult
                    // rethrows its errors instead of swallowing them.
                    isSyncing = true;
                    // The task is read under the lock. A later completion only clears the field
                    // and does not change this local reference.
                    lastTask = pendingTask;
                }
                bool updateResult;
                if (lastTask != null)
                {
                    // WaitAny returns without throwing when the task faulted. Result is read only
                    // after the IsFaulted check, so a faulted or false result triggers one
                    // interactive retry.
                    Task.WaitAny(lastTask);
                    updateResult = lastTask.IsFaulted || !lastTask.Result ? GetUpdateResult(true) : lastTask.Result;
                }
                else
                {
                    updateResult = GetUpdateResult(true);
                }

                // The out-of-date check also covers a background task that caught an exception and
                // flagged the manifest.
                if (!updateResult || CurrentAccount.ssnY().OutDate)
                {
                    UVR.EV6.nTiJ(wxDc.FxDB.bJku(400930));
                    CurrentAccount.ssnY().OutDate = true;
                    throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.UnKnown, wxDc.FxDB.bJku(401106));
                }

                // Entries are applied when the applied manifest is older, for example revision 5
                // against a downloaded 7, or when it was flagged out of date.
                if (CurrentAccount.isnS().Revision < CurrentAccount.ssnY().Revision || CurrentAccount.isnS().OutDate)
                {
                    // This starts from every package path in the applied manifest. Each path still
                    // listed in the downloaded manifest is removed from it below, and whatever is
                    // left gets deleted.
                    var packagePathsToDelete = CurrentAccount.isnS().Paths.Where(rGs).ToList();

                    foreach (var tempStoreKeyinfo in CurrentAccount.ssnY().KeyInfos.Values.Where(iCD))
                    {
                        // hBwL gives the info recorded for this path in the applied manifest, or
                        // null for a new entry.
                        var packageFileInfo = CurrentAccount.isnS().hBwL(tempStoreKeyinfo.Path);
                        packagePathsToDelete.RemoveAll(g => g.SequenceEqual(tempStoreKeyinfo.Path)); // as we still need this package

                        // An entry is copied only when it is new or its revision changed.
                        // Unchanged entries are left as they are.
                        if (packageFileInfo == null || tempStoreKeyinfo.Revision != packageFileInfo.Revision)
                        {
                            // The same key path is placed under three roots: the part copy, the
                            // downloaded source and the package copy.
                            var partArchivePath = PrefixSecondRoot(tempStoreKeyinfo.Path);
                            var sourceArchivePath = PrefixThirdRoot(tempStoreKeyinfo.Path);
                            var packageArchivePath = PrefixFirstRoot(tempStoreKeyinfo.Path);

                            string partStoragePath;
                            // For rBwN entries the storage name is the page Guid read from the
                            // downloaded source. Otherwise it is the item name of the path.
                            if (!tempStoreKeyinfo.rBwN())
                            {
                                partStoragePath = GetItemName(tempStoreKeyinfo.Path);
                            }
                            else
                            {
                                partStoragePath = ReadGuid(store, sourceArchivePath);
                            }

                            if (tempStoreKeyinfo.rBwN())
                            {
                                // The package copy is refreshed before the local checksum is
                                // compared, so it always matches the download.
                                jVp.hVW.pTPl(store, (VV5.HVg)sourceArchivePath, (VV5.HVg)packageArchivePath);
                            }
                            else
                            {
                                ssSd(partStoragePath, wxDc.FxDB.bJku(361778), wxDc.FxDB.bJku(400382), store);
                            }

                            hasUpdated = true;
                            // GetPartChecksum returns null when the part's base path is not in the
                            // store.
                            var tempML = GetPartChecksum(partArchivePath, store);
                            // A checksum that differs from the recorded one means the local part
                            // was changed on its own. That part is handed to the archive through
                            // SetFolderFlag/RemoveVariable, and the downloaded content is not copied over it. When
                            // there is no recorded info or no local checksum, the copy goes ahead.
                            if (packageFileInfo != null && tempML != null && tempML != packageFileInfo.Checksum)
                            {
                                var pdArchive = CurrentAccount.Lsnp();
                                pdArchive.SetFolderFlag(tempStoreKeyinfo.Path);
                                pdArchive.RemoveVariable(partStoragePath);
                            }
                            else
                            {
                                if (tempStoreKeyinfo.rBwN())
                                {
                                    jVp.hVW.pTPl(store, (VV5.HVg)sourceArchivePath, (VV5.HVg)partArchivePath);
                                }
                                else
                                {
                                    ssSd(partStoragePath, wxDc.FxDB.bJku(361778), wxDc.FxDB.bJku(362770), store);
                                }

                                // Guid.Parse requires partStoragePath to be a Guid string for
                                // these entries.
                                if (tempStoreKeyinfo.qBwf())
                                {
                                    alteredPages.Add(Guid.Parse(partStoragePath));
                                }

                                var pdArchive = CurrentAccount.Lsnp();
                                // The archive records the new revision and checksum, so the next
                                // comparison uses this download as its baseline.
                                pdArchive.SetVariableVisibility(tempStoreKeyinfo.Path, tempStoreKeyinfo.Revision, tempStoreKeyinfo.Checksum);
                            }
                        }
                    }

                    foreach (var t in packagePathsToDelete)
                    {
                        // Delete the package and all the parts it contains.
                        CurrentAccount.isnS().KeyInfos.Remove(JoinPath(t));
                        // Only the package root copy is deleted here. Its key was already removed
                        // from the applied manifest.
                        store.Delete(PrefixFirstRoot(t), false);
                    }

                    CurrentAccount.Lsnp().Save();
                    var currentManifest = CurrentAccount.ssnY();
                    // Both the applied and the current manifest are set to the downloaded one, so
                    // the revision check above no longer fires until a newer download arrives.
                    CurrentAccount.Vsnn(currentManifest);
                    CurrentAccount.Usnj(currentManifest);
                    // The swapped manifests are stored at once (as Lwp.5's commit does after setting
                    // all three): the workspace keeps one stored manifest, written by EsnF.
                    CurrentAccount.EsnF();

                    storeDirty = true;
                }

                return alteredPages;
            }
            finally
            {
                // isSyncing is reset even on failure, so later background tasks go back to
                // swallowing their errors.
                isSyncing = false;
                // This logs when parts were copied but the final manifest swap was not reached.
                if (hasUpdated && !storeDirty)
                {
                    UVR.EV6.nTiJ(wxDc.FxDB.bJku(401208));
                }
            }

        }

        // Package entries are the ones the update loop above copies: design documents and
        // project data.js files (cxC9.qBwf).
        private static bool rGs(string[] path)
        {
            // A temporary cxC9 built from the joined path reuses the same package test that iCD
            // applies to manifest entries.
            return new cxC9 { Key = JoinPath(path) }.qBwf();
        }

        private static bool iCD(cxC9 info)
        {
            return info.qBwf();
        }

        /// <summary>
        /// Opens the entry, decompresses it with jT39, parses it as a page, and formats its Guid
        /// with the configured format string.
        /// </summary>
        private string ReadGuid(GVD.dVe store, string[] path)
        {
            pxsC.gxsT page;
            using (var dataStream = store.NC5e(path))
            using (var dataStreamGz = KVB.pVo.jT39(dataStream))
            {
                page = pxsC.gxsT.amsy(dataStreamGz, null);
            }
            var guid = page.WCEd();
            return guid.ToString(wxDc.FxDB.bJku(50340));
        }

        private static string GetPartChecksum(string[] path, GVD.dVe store)
        {
            // The whole checksum step is timed under a named measurement.
            using (d3M.d3i.Time(wxDc.FxDB.bJku(401306)))
            {
                var basePath = GetPackageBasePath(path);
                return store.tTgZ(basePath) ? GetPackageHash(EnumeratePackageEntries(basePath, store), store) : null;
            }
        }

        /// <summary>
        /// Maps an entry path to the path of its package. A path that is not a dependency is
        /// returned unchanged. A metadata path keeps its length and has its last segment replaced.
        /// Any other path drops its last segment and has the new last one replaced: ["a","b","c"]
        /// becomes ["a",X], where X is the configured name. The last case needs at least two
        /// segments.
        /// </summary>
        private static string[] GetPackageBasePath(string[] path)
        {
            if (!jVp.hVW.IsPackageDependency(path))
            {
                return path;
            }

            if (jVp.hVW.IsPackageMetadata(path))
            {
                var tmpPathTab = new string[path.Length];
                Array.Copy(path, tmpPathTab, path.Length - 1);
                tmpPathTab[tmpPathTab.Length - 1] = wxDc.FxDB.bJku(215234);
                return tmpPathTab;
            }

            var tmppPathTab = new string[path.Length - 1];
            Array.Copy(path, tmppPathTab, path.Length - 2);
            tmppPathTab[tmppPathTab.Length - 1] = wxDc.FxDB.bJku(215234);
            return tmppPathTab;
        }

        /// <summary>
        /// Sorting by joined path makes the hash independent of enumeration order. The per-entry
        /// MD5 bytes are concatenated and hashed again, giving a 24-character Base64 string. An
        /// empty package hashes an empty array.
        /// </summary>
        private static string GetPackageHash(IEnumerable<XVU.lVX> packageInfos, GVD.dVe store)
        {
            using (AppRuntime.AppHost.Time(wxDc.FxDB.bJku(401340), true))
            {
                List<byte> allChecksumList = new List<byte>();
                foreach (XVU.lVX info in packageInfos.OrderBy(q => JoinPath(q.Key.Path)))
                {
                    allChecksumList.AddRange(GetEntryChecksum(info.Key.Path, store));
                }

                var checksum = Convert.ToBase64String(new MD5CryptoServiceProvider().ComputeHash(allChecksumList.ToArray()));

                return checksum;
            }
        }

        /// <summary>
        /// Returns the entry's MD5 bytes and reuses the cached value while the last write time is
        /// unchanged.
        /// </summary>
        private static byte[] GetEntryChecksum(string[] path, GVD.dVe store)
        {
            var lastModified = store.LTgI(new VV5.HVg(path)).LastWriteTime;
            var key = JoinPath(path);
            // DownloadCache caches each entry hash with the last write time of that entry. The hash is
            // worked out again only when that time changes.
            var pair = DownloadCache[key];

            if (!pair.HasValue || !lastModified.Equals(pair.Value.Second))
            {
                pair = new ValueTypes.ValuePair<byte[], DateTime>(ComputeEntryChecksum(path, store), lastModified);
                DownloadCache[key] = pair;
            }

            return pair.Value.First;
        }

        private static string GetEntryChecksumString(string[] path, GVD.dVe store)
        {
            return Convert.ToBase64String(GetEntryChecksum(path, store));
        }

        /// <summary>
        /// Reads the whole entry stream and returns its 16-byte MD5 hash.
        /// </summary>
        private static byte[] ComputeEntryChecksum(string[] path, GVD.dVe store)
        {
            using (var dataStream = store.NC5e(path))
            {
                return new MD5CryptoServiceProvider().ComputeHash(dataStream);
            }
        }

        // The zip checksum is the Base64 MD5 of the stored entry; pre-uploads know it by its hex
        // form, and the server by the Base64 form again.
        private static string ChecksumToHex(string checksum)
        {
            // The 16 decoded bytes become 32 lowercase hex characters. For example, bytes 0A FF
            // give "0AFF" from BitConverter ("0A-FF" before the dashes are removed), and that
            // becomes "0aff".
            return BitConverter.ToString(Convert.FromBase64String(checksum)).Replace("-", "").ToLowerInvariant();
        }

        /// <summary>
        /// Starts one background pre-upload of the files whose content is new. An existing
        /// pre-upload with the same hex value is reused (on a user commit its task is awaited,
        /// otherwise the staged copy is deleted); one with another value is marked Trashed and the
        /// file is sent again. The new entries are registered in Sessions and the publish settings
        /// only after the task has been created.
        /// </summary>
        public Task jsSB(List<(string[] Path, string FileSHA1)> files, string tempDir, GVD.dVe tempStore, bool calledByUserCommit)
        {
            // The context carries the store, the flag and the upload list into the background task
            // and its continuation.
            var context = new PreUploadContext();
            context.owner = this;
            context.tempDir = tempDir;
            context.tempStore = tempStore;
            context.calledByUserCommit = calledByUserCommit;
            context.toUpload = new List<(string[] Path, Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo File)>();
            var pendingTasks = new List<Task>();
            foreach (var file in files)
            {
                // A supplied FileSHA1 is used as given. Otherwise the hex value comes from the
                // cached MD5 of the staged copy.
                var hexValue = file.FileSHA1 ?? ChecksumToHex(GetEntryChecksumString(file.Path, tempStore));
                if (Sessions.TryGetValue(JoinPath(file.Path), out var existing))
                {
                    if (existing.HexValue == hexValue)
                    {
                        if (calledByUserCommit)
                        {
                            pendingTasks.Add(existing.UploadTask);
                            continue;
                        }
                        // Outside a user commit, a file already uploaded with this value just
                        // loses its staged copy.
                        tempStore.Delete(file.Path, true);
                        continue;
                    }
                    // A changed file invalidates the older session entry and then falls through to
                    // a new upload.
                    existing.Trashed = true;
                }
                else if (CurrentAccount.Lsnp().IsImageSetCurrent(file.Path, hexValue))
                {
                    // When the archive already holds this value, no upload is needed. On a user
                    // commit the staged file is kept.
                    if (calledByUserCommit)
                        continue;
                    tempStore.Delete(file.Path, true);
                    continue;
                }
                var info = new Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo();
                info.HexValue = hexValue;
                info.Uploaded = false;
                info.CreateTime = DateTime.UtcNow;
                info.Trashed = false;
                context.toUpload.Add((file.Path, info));
            }
            // Reused uploads finish before the new batch is registered, so a commit posts only
            // after all of its content is on the server.
            if (pendingTasks.Count > 0)
                Task.WaitAll(pendingTasks.ToArray());
            // The returned task is the continuation, so it completes after OnPreUploadCompleted
            // has run. RunPreUpload reports failure as a returned Exception.
            Task uploadTask = Task.Run<Exception>(context.RunPreUpload).ContinueWith(context.OnPreUploadCompleted);
            foreach (var item in context.toUpload)
            {
                item.File.UploadTask = uploadTask;
                // Each new entry replaces any trashed one under the same joined path and shares
                // the batch task, so a later commit can wait on it.
                Sessions[JoinPath(item.Path)] = item.File;
                CurrentAccount.Lsnp().SetImageSet(item.Path, item.File);
            }
            return uploadTask;
        }

        /// <summary>
        /// Page and master page paths, whose first segment is in RootFolders, keep that segment
        /// before the item name. Other paths look up the item name alone.
        /// </summary>
        private static string[] GetEntryLookupPath(string[] path, GVD.dVe store)
        {
            var metadataPath = GetItemName(path);
            var isPageOrMasterPage = RootFolders.Contains(path.First());
            if (!isPageOrMasterPage)
            {
                return new[] { metadataPath };
            }
            var secondLevelIdentifier = path.First();
            return new[] { secondLevelIdentifier, metadataPath };
        }

        /// <summary>
        /// The same RootFolders rule decides whether entries are listed under a second-level
        /// identifier or with null.
        /// </summary>
        private static IEnumerable<XVU.lVX> EnumeratePackageEntries(string[] path, GVD.dVe store)
        {
            var metadataPath = GetItemName(path);
            var isPageOrMasterPage = RootFolders.Contains(path.First());
            var secondLevelIdentifier = isPageOrMasterPage ? path.First() : null;
            return jVp.hVW.TTPd(store, metadataPath, secondLevelIdentifier);
        }

        /// <summary>
        /// Replaces the local file with the entry's content and creates missing directories. Show
        /// parts are written through the pT3d wrapper stream.
        /// </summary>
        private static void ExportEntry(string[] path, GVD.dVe store, string localFilePath, bool isShowPart)
        {
            var localFileInfo = new FileInfo(localFilePath);
            if (localFileInfo.Exists)
            {
                localFileInfo.Delete();
            }
            if (localFileInfo.Directory != null && !localFileInfo.Directory.Exists)
            {
                localFileInfo.Directory.Create();
            }


            using (var dataStream = store.NC5e(path))
            {
                using (var fileStream = localFileInfo.Create())
                {
                    using (var destinationStream = isShowPart ? KVB.pVo.pT3d(fileStream) : (Stream)fileStream)
                    {
                        dataStream.CopyTo(destinationStream);
                    }
                }
            }

        }

        /// <summary>
        /// Writes the entry to relativePath in the destination store, wrapping it with pT3d when
        /// includeCompressed is set.
        /// </summary>
        private static void CopyEntry(string[] path, GVD.dVe store, string relativePath, GVD.dVe destinationStore, bool includeCompressed)
        {
            using (var dataStream = store.NC5e(path))
            {
                using (var messageStream = destinationStore.jTg1(relativePath, new DateTime?()))
                {
                    using (var downloadResultStream = includeCompressed ? KVB.pVo.pT3d(messageStream) : (Stream)messageStream)
                    {
                        dataStream.CopyTo(downloadResultStream);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the account from the store when none is loaded, then saves its archive.
        /// </summary>
        public void CsSy(GVD.dVe store)
        {
            if (CurrentAccount == null)
            {
                CurrentAccount = LoadAccount(store);
            }
            CurrentAccount.Lsnp().Save();
        }

        /// <summary>
        /// The argument must be a Hvl.kvr, or the cast throws. Returns false when the user cancels
        /// the browser login prompt. Otherwise it returns true when the account then holds a
        /// non-empty token.
        /// </summary>
        public static bool KsST(object login)
        {
            var account = (Hvl.kvr)login;
            var dialog = new CredentialRequests.CredentialRequestEventArgs();
            dialog.SetUseBrowserLogin(true);
            dialog.SetContext(account);
            CredentialPrompts.CredentialRequestBroker.RaiseCredentialRequested(dialog);
            if (dialog.Cancel)
            {
                return false;
            }
            return !global::MelsaVan.StringExtensions.IsEmpty(account.Token);
        }

        private string BuildRepositoryPath(string path)
        {
            // Joins the repository id, the instance Guid and the path with the configured
            // separator.
            return CurrentAccount.isnS().RepositoryId + wxDc.FxDB.bJku(29808) + CurrentAccount.Lsnp().InstanceGuid + wxDc.FxDB.bJku(29808) + path;
        }

        /// <summary>
        /// Escapes the text in pieces of at most 30000 characters, so each Uri.EscapeDataString
        /// call stays under that size. For example, 65000 characters are escaped as 30000, 30000
        /// and then 5000, and an empty or null input gives "".
        /// </summary>
        private static string EscapeDataStringInChunks(string from)
        {
            if (global::MelsaVan.StringExtensions.IsEmpty(from))
            {
                return "";
            }

            var chunkLength = 30000;
            if (from.Length <= chunkLength)
            {
                return Uri.EscapeDataString(from);
            }

            var stringBuilder = new StringBuilder();
            do
            {
                var to = from.Substring(0, chunkLength);
                stringBuilder.Append(Uri.EscapeDataString(to));
                from = from.Substring(chunkLength);
                chunkLength = Math.Min(from.Length, chunkLength);
            }
            while (from.Length > 0);

            return stringBuilder.ToString();
        }
    }
}
