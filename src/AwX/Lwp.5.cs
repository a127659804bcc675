using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Quaratia.Platform;

namespace AwX
{
    public partial class Lwp
    {
        public static void ssSd(object a, object b, object c, object d)
        {
            // Enumerates entries for the data.js file under the folders taken from b then a, and
            // copies each one's path, remapped through c, within d.
            foreach (var item in EnumeratePackageEntries(new string[] { (string)b, (string)a, @"data.js" }, (GVD.dVe)d))
            {
                VV5.HVg kk = item.Key;
                string[] path = Prepend(c, StripRootFolder(kk.Path));
                {
                    jVp.hVW.pTPl(d, kk.Path, path);
                }
            }
        }
        public static string psS9(Quaratia.Platform.ShortcutFileType type)
        {
            switch (type)
            {
                case ShortcutFileType.TeamRp:
                    return @".rp";
                case ShortcutFileType.TeamLib:
                    return @".rplib";
                default:
                    // Only the two team file types have an extension; any other value throws
                    // instead of returning an empty extension.
                    throw new ArgumentOutOfRangeException(nameof(type), string.Format("未知のファイルタイプです。(value = {0})", type));
            }
        }

        private void esSH(bool a)
        {
            suppressMessages = a;
        }

        iw1.bw5 WsSF()
        {
            iw1.bw5 shareInfo = null;
            try
            {
                Hvl.kvr login = GetActiveAccount();
                string url = login.Host + @"api/Shortcuts/GetShare/" + this.GreetingResponse.Shortcut;
                iw1.bw5 share = null;
                // share is assigned inside the callback; if the callback never runs, share stays
                // null and the next line throws, which the catch logs and rethrows.
                mw7.WebRequestHelper.Send(url, request => share = ReadWorkspaceInfo(request, login), false);

                // The server's generated address only replaces the stored one when the check
                // passes, so a missing or rejected value keeps the local one.
                if (global::MelsaVan.StringExtensions.IsNotEmpty(share.AutoGenUrl))
                {
                    this.GreetingResponse.AutoGenUrl = share.AutoGenUrl;
                }

                // A null access setting from the server leaves the local setting unchanged.
                if (share.IsUserOnly.HasValue)
                {
                    this.GreetingResponse.IsUserOnly = share.IsUserOnly.Value;
                }
                shareInfo = share;
            }
            catch (Exception ex)
            {
                // The message is logged before the exception is rethrown to the caller, so callers
                // still see the original failure.
                UVR.EV6.nTiJ(@"axpr管理を解除します。(Source=""GetShortcutInfo"", Shortcut=" + this.GreetingResponse?.Shortcut + @", Error=""" + ex.Message);
                throw;
            }
            return shareInfo;
        }

        fXY.SXF wsSV(string[] a)
        {
            return new fXY.SXF(this.ksSa(a.Last()));
        }

        public class cxC9
        {
            public string Key { get; set; }
            public int Revision { get; set; }
            public string Url { get; set; }
            public string Checksum { get; set; }
            public string ZipChecksum { get; set; }
            public string PreUploadKey { get; set; }
            /// <summary>
            /// Recomputed from Key on every read; a null Key gives a null Path, which the checks
            /// below treat as false.
            /// </summary>
            public string[] Path { get { return Key == null ? null : SplitPath(Key); } }

            public bool qBwf()
            {
                if (VBwe())
                    return true;
                return rBwN();
            }

            public bool VBwe()
            {
                if (Path == null)
                    return false;
                // A data.js file counts as project data only when it is not a package dependency.
                if (Path.Last() == @"data.js")
                    return !jVp.hVW.IsPackageDependency(Path);
                return false;
            }

            public bool rBwN()
            {
                if (Path == null)
                    return false;
                return jVp.hVW.IsDesignDocument(Path);
            }

            public bool ABwn()
            {
                if (Path == null)
                    return false;
                return jVp.hVW.IsPackageDependency(Path);
            }
        }

        public class KxC2
        {
            string __hash;
            int _revCache;

            public string hBwz()
            {
                return __hash;
            }
            public void YBtw(string hash)
            {
                __hash = hash;
            }
            public string CommitAuthor { get; set; }
            public Guid CommitAuthorId { get; set; }
            public Guid RepositoryId { get; set; }
            public int Revision
            {
                get
                {
                    return _revCache;
                }
                set
                {
                    _revCache = value;
                }
            }
            public Dictionary<string, cxC9> KeyInfos { get; set; }
            public bool OutDate { get; set; }

            public cxC9 xBwj(string key)
            {
                cxC9 ret;
                // Returns null when the key is absent; KeyInfos must not be null.
                KeyInfos.TryGetValue(key, out ret);
                return ret;
            }
            public cxC9 hBwL(string[] path)
            {
                cxC9 ret;
                KeyInfos.TryGetValue(JoinPath(path), out ret);
                return ret;
            }
            public IEnumerable<string[]> Paths
            {
                get
                {
                    // Each path is rebuilt from its dictionary key, so the order follows the
                    // dictionary's enumeration.
                    return KeyInfos.Select(x => SplitPath(x.Key));
                }
            }
        }

        public class ExCv
        {
            public Guid rBtP;
            public string wBtk;
            public Guid lBt3;
        }

        /// <summary>
        /// Field names and formats of the commit and pre-upload requests. The first five are the
        /// names the readable commit half (Lwp.3.cs) spells out. The others are hidden strings of
        /// build C that no build-C code in the tree names (the readable half has them only as
        /// LpsTp.SL constants, noted beside each); they stay null until their ids are known, and
        /// Commit and msSJ post nothing while any of them is missing.
        /// </summary>
        private static class CommitForm
        {
            public static readonly string Message = "message";
            public static readonly string BaseRevision = "baseRevision";
            public static readonly string Executor = "executor";
            public static readonly string ReleaseLocks = "releaseLocks";
            public static readonly string LogFrom = "logFrom";

            public static readonly string Action = null;              // LpsTp.SL.fhx
            public static readonly string ExecutorId = null;          // LpsTp.SL.FgnY
            public static readonly string PartKeyFormat = null;       // LpsTp.SL.fpZ, one {0} for the part number
            public static readonly string DeletedKeyFormat = null;    // LpsTp.SL.fhc, one {0} for the deleted number
            public static readonly string FirstCommitKey = null;      // LpsTp.SL.fgK
            public static readonly string FirstCommitValue = null;    // LpsTp.SL.fgW
            public static readonly string PreUploadAction = null;     // LpsTp.SL.fhu
            public static readonly string PreUploadKeyFormat = null;  // LpsTp.SL.fhE
            public static readonly string PreUploadPathFormat = null; // LpsTp.SL.fhf
            public static readonly string PreUploadHashFormat = null; // LpsTp.SL.fhq

            public static bool CanPreUpload =>
                PreUploadAction != null && PreUploadKeyFormat != null && PreUploadPathFormat != null && PreUploadHashFormat != null;

            public static bool CanCommit =>
                CanPreUpload && Action != null && ExecutorId != null && PartKeyFormat != null && DeletedKeyFormat != null
                && FirstCommitKey != null && FirstCommitValue != null;
        }

        public void Commit(GVD.dVe store, string message)
        {
            // Every item is committed except the workspace's own records: the manifest entry
            // (jwP.uwl.EsnF) and the publish settings (Mwc.ProjectPublishSettings.Save).
            string[] manifestPath = new string[] { wxDc.FxDB.bJku(400118) };
            string[] settingsPath = new string[] { wxDc.FxDB.bJku(400382), wxDc.FxDB.bJku(403538) };
            List<string[]> paths = store.Items.Select(item => item.Key.Path)
                .Where(path => !path.SequenceEqual(manifestPath) && !path.SequenceEqual(settingsPath)).ToList();
            Commit(paths, store, message, true);
        }

        /// <summary>
        /// Sends the given store paths to the server as one new revision. The files are staged in a
        /// temporary store in batches (150 paths or 10000000 bytes), pre-uploaded in the background
        /// (uploaded directly on a first commit), and the commit form lists one record per file and,
        /// after a first commit, one per locally deleted item. The server's manifest then becomes
        /// all three manifests of the workspace, and the committed copies are written back.
        /// </summary>
        public void Commit(List<string[]> commitPaths, GVD.dVe store, string message, bool releaseLocks)
        {
            bool continueUpload = false;
            bool committed = false;
            try
            {
                if (commitPaths == null || commitPaths.Count == 0)
                {
                    return;
                }
                // The request names are hidden strings of build C not known here (see CommitForm):
                // nothing is staged or sent without them.
                if (!CommitForm.CanCommit)
                {
                    throw new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, "", null, "");
                }
                string tempDir = AppRuntime.AppHost.CreateTemporaryDirectoryForCurrentExecutable(null);
                GVD.dVe tempStore = new GVD.dVe(File.Create(Path.Combine(tempDir, Guid.NewGuid().ToString() + psS9(ShortcutFileType.TeamRp))), Quaratia.IO.AccessMode.ReadWrite, false);
                try
                {
                    if (CurrentAccount == null)
                    {
                        CurrentAccount = LoadAccount(store);
                    }
                    // Revision 0 marks a workspace never committed: no up-to-date check, no deleted
                    // items, and the contents go up directly instead of through pre-uploads.
                    bool isFirstCommit = CurrentAccount.isnS().Revision == 0;
                    if (!isFirstCommit && !IsLatestRevision())
                    {
                        return;
                    }
                    sPO.LPv<string, string> form = new sPO.LPv<string, string>();
                    form.Add(wxDc.FxDB.bJku(50978), CurrentAccount.Lsnp().Shortcut);
                    form.Add(wxDc.FxDB.bJku(50964), GetActiveAccount().Token);
                    form.Add(CommitForm.Message, EscapeDataStringInChunks(message));
                    form.Add(CommitForm.BaseRevision, CurrentAccount.isnS().Revision.ToString());
                    form.Add(CommitForm.Executor, CommitForm.ExecutorId.Substring(CommitForm.ExecutorId.LastIndexOf("_", StringComparison.Ordinal) + 1));
                    form.Add(CommitForm.ReleaseLocks, releaseLocks.ToString());
                    int partCount = 0;
                    HashSet<string[]> committedKeys = new HashSet<string[]>(new zxCt());
                    List<Task> tasks = new List<Task>();
                    long sum = 0L;
                    List<string[]> batch = new List<string[]>();
                    for (int i = 0; i < commitPaths.Count; i++)
                    {
                        string[] commitPath = commitPaths[i];
                        if (!store.tTgZ(commitPath))
                        {
                            throw new ArgumentException(JoinPath(commitPath), nameof(commitPaths));
                        }
                        batch.Add(commitPath);
                        sum += store.LTgI(new VV5.HVg(commitPath)).Length;
                        // A batch goes out at 150 paths, once its length passes 10000000 bytes, or
                        // at the last path; the part numbers run on across batches.
                        if (batch.Count >= 150 || sum > 10000000L || i == commitPaths.Count - 1)
                        {
                            foreach (string record in PrepareCommitFiles(tempDir, batch, store, tempStore, committedKeys, tasks, isFirstCommit))
                            {
                                form[string.Format(CommitForm.PartKeyFormat, partCount++)] = record;
                            }
                            // At most about ten uploads run at once; a faulted one stops the commit
                            // before more batches are staged.
                            if (tasks.Count >= 10)
                            {
                                int index = Task.WaitAny(tasks.ToArray());
                                if (tasks[index]?.Exception != null)
                                {
                                    throw tasks[index].Exception;
                                }
                                tasks.RemoveAt(index);
                            }
                            batch = new List<string[]>();
                            sum = 0L;
                        }
                    }
                    try
                    {
                        // A foreground thread waits at most ten minutes for the uploads still
                        // running; a background thread waits with no limit.
                        if (tasks.Count > 0)
                        {
                            if (!Thread.CurrentThread.IsBackground)
                            {
                                Task.WaitAll(tasks.ToArray(), 600000);
                            }
                            else
                            {
                                Task.WaitAll(tasks.ToArray());
                            }
                        }
                    }
                    catch (AggregateException ex)
                    {
                        throw ex.InnerException;
                    }
                    List<string[]> deletedPaths = new List<string[]>();
                    if (isFirstCommit)
                    {
                        form[CommitForm.FirstCommitKey] = CommitForm.FirstCommitValue;
                    }
                    else
                    {
                        // Deleted records are numbered again from 0 under their own key format.
                        partCount = 0;
                        deletedPaths = CurrentAccount.Lsnp().es6a().ToList();
                        foreach (string[] deleted in deletedPaths)
                        {
                            form[string.Format(CommitForm.DeletedKeyFormat, partCount++)] = JoinPath(StripRootFolder(deleted));
                        }
                    }

                    KxC2 result = Ewx.Rws.SendApiRequest<KxC2>(CommitForm.Action, form, GetActiveAccount(), wxDc.FxDB.bJku(395946), true, true, false, null, false, null).Payload;
                    if (result == null)
                    {
                        throw new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, "", null, "");
                    }
                    foreach (string[] key in committedKeys)
                    {
                        string[] path = PrefixFirstRoot(key);
                        CurrentAccount.Lsnp().RemoveFolder(key);
                        jVp.hVW.FTPI(tempStore, (VV5.HVg)key, store, (VV5.HVg)path);
                        // From here on local files have changed; if a later step throws, the
                        // commit is logged as left half done.
                        continueUpload = true;
                        jVp.hVW.FTPI(tempStore, (VV5.HVg)key, store, (VV5.HVg)PrefixSecondRoot(key));
                        cxC9 entry = result.hBwL(key);
                        CurrentAccount.Lsnp().SetVariableVisibility(key, entry.Revision, entry.Checksum);
                        // Locks are released only on a commit that is not the first, and only for
                        // items locked by name (see ShouldReleaseLock).
                        if (releaseLocks && !isFirstCommit && ShouldReleaseLock(path))
                        {
                            string id = GetItemName(path);
                            CurrentAccount.Lsnp().RemoveVariable(id);
                            CurrentAccount.rsnz()?.Remove(Guid.Parse(id));
                        }
                    }
                    foreach (string[] deleted in deletedPaths)
                    {
                        // The working copy of a deleted key sits under the first root, as its
                        // committed files do above.
                        string[] target = PrefixFirstRoot(StripRootFolder(deleted));
                        if (store.tTgZ(target))
                        {
                            store.Delete(target, false);
                        }
                        CurrentAccount.Lsnp().UnmarkFolder(deleted);
                    }
                    // When the server or the working copy's manifest is out of date, entries this
                    // commit did not send keep the working copy's info where the server has a newer
                    // revision, and get revision -1 where the working copy has none, so they still
                    // show as outdated.
                    if (result.OutDate || CurrentAccount.isnS().OutDate)
                    {
                        foreach (cxC9 info in result.KeyInfos.Values.ToList())
                        {
                            string[] infoPath = info.Path;
                            if (committedKeys.Contains(infoPath))
                            {
                                continue;
                            }
                            cxC9 localInfo = CurrentAccount.isnS().hBwL(infoPath);
                            if (localInfo != null && info.Revision > localInfo.Revision)
                            {
                                result.KeyInfos[info.Key] = localInfo;
                                result.OutDate = true;
                            }
                            else if (localInfo == null)
                            {
                                result.KeyInfos[info.Key].Revision = -1;
                                result.OutDate = true;
                            }
                        }
                    }
                    // The server's manifest becomes the working copy's, the last downloaded and the
                    // server's one; it is stored before the settings, and only then is the commit
                    // counted as done.
                    CurrentAccount.Vsnn(result);
                    CurrentAccount.ksn6(result);
                    CurrentAccount.Usnj(result);
                    CurrentAccount.EsnF();
                    CurrentAccount.Lsnp().Save();
                    committed = true;
                }
                finally
                {
                    tempStore.Dispose();
                }
                // The temp folder is removed only after a commit that did not throw.
                Directory.Delete(tempDir, true);
            }
            catch (Exception ex)
            {
                // A failed save from pre-uploads drops the pre-upload records, so the next commit
                // uploads the contents again.
                if (ex is global::MelsaVan.Valdero.ValderoException valderoException && valderoException.ErrorType == Quaratia.International.ValderoErrorType.SaveFromPreuploadFailed)
                {
                    CurrentAccount?.Lsnp().ResetImageSets();
                }
                throw;
            }
            finally
            {
                // Logged only when local files were already overwritten but the commit did not
                // reach its final save.
                if (continueUpload && !committed)
                {
                    LogIncompleteCommit();
                }
            }
        }

        /// <summary>
        /// Refreshes the server's manifest as GetStatus does and tells whether the working copy is
        /// at the server's revision; a newer or out-of-date server state means the changes must be
        /// fetched before committing.
        /// </summary>
        private bool IsLatestRevision()
        {
            if (HsNr())
            {
                SyncNow();
            }
            else
            {
                HsSi(CurrentAccount.Lsnp().Shortcut);
            }
            KxC2 server = CurrentAccount.dsnA();
            return server == null || (!server.OutDate && server.Revision <= CurrentAccount.isnS().Revision);
        }

        /// <summary>
        /// Only items whose name is a lock id (Lock and Unlock key locks by GetItemName) are
        /// unlocked, and never ".resource" parts, since Contains matches anywhere in the last
        /// segment.
        /// </summary>
        private static bool ShouldReleaseLock(string[] path)
        {
            if (path.Last().Contains(".resource"))
            {
                return false;
            }
            return Guid.TryParse(GetItemName(path), out _);
        }

        private void LogIncompleteCommit()
        {
            string state;
            if (CurrentAccount == null)
            {
                state = "project manifest is null";
            }
            else
            {
                KxC2 current = CurrentAccount.isnS();
                KxC2 server = CurrentAccount.dsnA();
                state = "current revision is " + (current?.Revision.ToString() ?? "null") + "\toutdate is " + (current?.OutDate.ToString() ?? "null")
                    + "\npublish revision is " + (server?.Revision.ToString() ?? "null") + "\tpublish outdate is " + (server?.OutDate.ToString() ?? "null");
            }
            UVR.EV6.nTiJ("commitfailnotfirsttime\n" + state + "\n" + new System.Diagnostics.StackTrace().ToString());
        }

        /// <summary>
        /// Copies each path not yet staged into the temp store under its repository key, works out
        /// its checksums and pre-upload key, and returns one HTML-encoded JSON record per file. The
        /// upload task is added to tasks: a direct upload on a first commit, else a pre-upload.
        /// </summary>
        private IEnumerable<string> PrepareCommitFiles(string tempDir, List<string[]> commitPaths, GVD.dVe store, GVD.dVe tempStore, HashSet<string[]> committedKeys, List<Task> tasks, bool isFirstCommit)
        {
            UploadFilesContext context = new UploadFilesContext();
            context.owner = this;
            context.tempDir = tempDir;
            context.tempStore = tempStore;
            context.toUpload = new List<(string[] Path, string Url, string Checksum)>();
            List<string> records = new List<string>();
            foreach (string[] path in commitPaths)
            {
                string[] key = StripRootFolder(path);
                if (committedKeys.Contains(key))
                {
                    continue;
                }
                committedKeys.Add(key);
                jVp.hVW.FTPI(store, (VV5.HVg)path, tempStore, (VV5.HVg)key);
                string zipChecksum = GetEntryChecksumString(path, store);
                string partChecksum = GetPartChecksum(path, store);
                string hexValue = ChecksumToHex(zipChecksum);
                string preUploadKey = HexToBase64(hexValue);
                context.toUpload.Add((key, preUploadKey, hexValue));
                cxC9 current = CurrentAccount.isnS().hBwL(key);
                cxC9 info = new cxC9
                {
                    Key = JoinPath(key),
                    Checksum = partChecksum,
                    ZipChecksum = zipChecksum,
                    // -1 tells the server that the file has no earlier revision.
                    Revision = current == null ? -1 : current.Revision,
                    PreUploadKey = preUploadKey
                };
                records.Add(System.Net.WebUtility.HtmlEncode(JsonConvert.SerializeObject(info)));
            }
            ReportProgress();
            if (isFirstCommit)
            {
                tasks.Add(Task.Run<bool>(new Func<bool>(context.UploadAll)));
            }
            else
            {
                Task task = jsSB(context.toUpload.Select(x => (Path: x.Path, FileSHA1: x.Checksum)).ToList(), tempDir, tempStore, true);
                if (task != null)
                {
                    tasks.Add(task);
                }
            }
            return records;
        }

        private static string HexToBase64(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Sends the pre-uploads of one batch (PreUploadContext.RunPreUpload); trashed entries are
        /// not sent, yet every path is marked uploaded afterwards. Returns the failure instead of
        /// throwing it.
        /// </summary>
        private Exception PreUpload(List<string[]> paths, string tempDir, GVD.dVe store, List<Quaratia.Platform.Storage.RevisionTracking.PreUploadInfo> uploadInfos, bool logPost = false)
        {
            try
            {
                List<(string[] Path, string Url, string Checksum)> toUpload = new List<(string[] Path, string Url, string Checksum)>();
                for (int i = 0; i < paths.Count; i++)
                {
                    if (!uploadInfos[i].Trashed)
                    {
                        toUpload.Add((paths[i], HexToBase64(uploadInfos[i].HexValue), null));
                    }
                }
                if (!msSJ(tempDir, toUpload, store, logPost, -1))
                {
                    throw new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, "", null, "");
                }
                for (int j = 0; j < paths.Count; j++)
                {
                    CurrentAccount.Lsnp().MarkImageSetUploaded(paths[j], uploadInfos[j].HexValue);
                }
                return null;
            }
            catch (global::MelsaVan.Valdero.ValderoException ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Posts one batch of files from store, each under its pre-upload key; with a positive
        /// logStart the file hashes and the start go along. Up to six attempts, 200 ms apart after
        /// an exception; throws once all have failed.
        /// </summary>
        private bool msSJ(string tempDir, List<(string[] Path, string Url, string Checksum)> parts, GVD.dVe store, bool logPost = false, int logStart = -1)
        {
            if (!CommitForm.CanPreUpload)
            {
                throw new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, "", null, "");
            }
            Hvl.kvr account = GetActiveAccount();
            sPO.LPv<string, string> parameters = new sPO.LPv<string, string>();
            parameters.Add(wxDc.FxDB.bJku(50964), account.Token);
            parameters.Add(wxDc.FxDB.bJku(50978), CurrentAccount.Lsnp().Shortcut);
            if (logStart > 0)
            {
                parameters[CommitForm.LogFrom] = logStart.ToString();
            }
            sPO.LPv<string, string> files = new sPO.LPv<string, string>();
            for (int i = 0; i < parts.Count; i++)
            {
                parameters[string.Format(CommitForm.PreUploadKeyFormat, i)] = parts[i].Url;
                files[string.Format(CommitForm.PreUploadPathFormat, i)] = new VV5.HVg(parts[i].Path).ToString();
                if (logStart > 0)
                {
                    parameters[string.Format(CommitForm.PreUploadHashFormat, i)] = parts[i].Checksum;
                }
            }
            for (int attempt = 5; attempt >= 0; attempt--)
            {
                try
                {
                    bool? result = Ewx.Rws.SendApiRequest<bool?>(CommitForm.PreUploadAction, parameters, account, wxDc.FxDB.bJku(395946), false, true, logPost, files, false, store).Payload;
                    if (result.HasValue && result.Value)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    if (attempt > 0)
                    {
                        UVR.EV6.nTiJ(ex.Message);
                        Thread.Sleep(200);
                    }
                }
            }
            throw new global::MelsaVan.Valdero.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, "", null, "");
        }

        private class zxCt : IEqualityComparer<string[]>
        {
            public bool Equals(string[] x, string[] y)
            {
                // Ordinal element-by-element comparison; paths of different length are never
                // equal.
                return x.SequenceEqual(y);
            }
            public int GetHashCode(string[] obj)
            {
                int hash = 0;
                for (int i = 0; i < obj.Length; i++)
                {
                    // Each segment's hash is XORed in, so order does not change the hash and equal
                    // segments cancel; Equals still compares in order, so reordered paths only
                    // collide in a bucket.
                    hash = hash ^ obj[i].GetHashCode();
                }
                return hash;
            }
        }
    }
}
