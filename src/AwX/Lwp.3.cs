/*
 * Commits local project files to the server in batches and then brings the local copy in line with
 * the header the server returns. The public Commit overloads all lead into one worker. It copies
 * each file into a throwaway temp store and has PrepareCommitFiles describe the file as JSON and
 * start its upload task. It then posts one commit request and, from the returned CenterHeader,
 * copies files back, rewrites the local index, releases locks and saves the headers.
 * PreUploadFiles, PreUpload and SendPreUpload send the file contents; pending uploads are shared
 * through the ksna map, keyed by path key, so a repeated request for the same content waits on the
 * existing task instead of sending it again.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.IO;
using System.Diagnostics;
using Quaratia.International;
using Newtonsoft.Json;
using StringUtils = global::MelsaVan.StringExtensions;

namespace AwX
{
    public partial class Lwp
    {
        public void Commit(ProjectStore projectStore, string message)
        {
            // Every project item except those whose FileName is exactly "UserStore" (a
            // case-sensitive comparison) is committed, and locks are released afterwards.
            var all = from obj in projectStore.Items where !"UserStore".Equals(obj.FileName) select obj;
            Commit(CollectionUtils.ToList<ProjectItem>(all).ConvertAll<string[]>(a => a.Path), projectStore, message, true);
        }
        public void Commit(PathKey key, ProjectStore projectStore, string message)
        {
            Commit(new List<string[]> { key.Path }, projectStore, message, true);
        }
        /// <summary>
        /// Worker behind both overloads: uploads the listed paths, posts the commit and then
        /// updates projectStore, the local index and the headers from the server's reply.
        /// </summary>
        public void Commit(List<string[]> commitPaths, ProjectStore projectStore, string message, bool releaseLocks)
        {
            // continueUpload turns true once the first committed file has been written back into
            // projectStore, and committed turns true only after the headers and the index are
            // saved; the finally block uses the pair to detect a half-applied commit.
            bool continueUpload = false;
            bool committed = false;
            try
            {
                string shortTempName2 = PathHelper.GetShortTempName(null);
                string tempDir = Path.Combine(shortTempName2, LpsTp.SL.fpn);
                // The temp store is a new file named with a fresh GUID inside its own short temp
                // directory, so concurrent commits do not share staging files.
                ProjectStore tempStore = new ProjectStore(System.IO.File.Create(Path.Combine(shortTempName2, string.Format(LpsTp.SL.fpw, Guid.NewGuid()))), AccessMode.ReadWrite, false);
                try
                {
                    // With nothing to commit, it returns before contacting the server.
                    if (CollectionUtils.IsEmpty(commitPaths))
                    {
                        return;
                    }
                    if (this.GetProject() == null)
                    {
                        this.SetProject(this.LoadProject(projectStore));
                    }
                    // Revision 0 means the server holds no revision yet; such a commit skips
                    // EnsureLatest and later uploads through CommitUploadState instead of the
                    // shared pre-upload path.
                    bool isFirstCommit = this.GetProject().GetCenterHeader().Revision == 0;
                    // When EnsureLatest(true) reports false, the commit is dropped silently rather
                    // than thrown.
                    if (!isFirstCommit && !this.EnsureLatest(true))
                    {
                        return;
                    }
                    PostType<string, string> pt = new PostType<string, string>();
                    pt.Add("shortcut", this.GetProject().GetLocalIndex().Shortcut);
                    pt.Add("token", this.GetSession().Token);
                    pt.Add("message", this.EncodeMessage(message));
                    int commitBaseRevision = this.GetProject().GetCenterHeader().Revision;
                    pt.Add("baseRevision", commitBaseRevision.ToString());
                    // The executor value is the text after the last underscore of FgnY; with no
                    // underscore, LastIndexOf gives -1 and the whole string is sent.
                    pt.Add("executor", LpsTp.SL.FgnY.Substring(LpsTp.SL.FgnY.LastIndexOf("_", StringComparison.Ordinal) + 1));
                    pt.Add("releaseLocks", releaseLocks.ToString());
                    PostType<string, string> keyValuePair = pt;
                    int partCount = 0;
                    // Holds temp paths compared by content, so a path listed twice is staged once
                    // even across batches; it later drives the copy-back loop.
                    HashSet<string[]> commitedToCenter = new HashSet<string[]>(new PathArrayComparer());
                    List<Task> tasks = new List<Task>();
                    long sum = 0L;
                    List<string[]> filesToTmp = new List<string[]>();
                    for (int i = 0; i < commitPaths.Count; i++)
                    {
                        string[] commitPath = commitPaths[i];
                        if (!projectStore.Exists(commitPath))
                        {
                            throw new ArgumentException("Commit fild not exist : " + StringUtils.Join(commitPath, '/'));
                        }
                        ProjectItem item = projectStore.Header.GetItem(new PathKey(commitPath));
                        filesToTmp.Add(commitPath);
                        sum += item.Length;
                        // A batch closes at 150 files, once its byte total passes 10,000,000, or
                        // at the last path. For example, 400 small files go out as batches of 150,
                        // 150 and 100.
                        if (filesToTmp.Count >= 150 || sum > 10000000L || i == (commitPaths.Count -1))
                        {
                            // Part numbers continue across batches, so the names formatted from
                            // fpZ run 0, 1, 2 and so on with no gaps in one request.
                            foreach (string upInfos in this.PrepareCommitFiles(tempDir, filesToTmp, projectStore, tempStore, commitedToCenter, tasks, isFirstCommit))
                            {
                                PostType<string, string> postType = keyValuePair;
                                string format = LpsTp.SL.fpZ;
                                int partIndex = partCount;
                                partCount = partIndex + 1;
                                postType[string.Format(format, partIndex)] = upInfos;
                            }
                            // Each batch adds at most one task, so waiting for one to finish here
                            // keeps no more than nine pending; a faulted task rethrows its
                            // AggregateException at once.
                            if (tasks.Count >= 10)
                            {
                                int index = Task.WaitAny(tasks.ToArray());
                                Task task = tasks[index];
                                if (((task != null) ? task.Exception : null) != null)
                                {
                                    throw tasks[index].Exception;
                                }
                                tasks.RemoveAt(index);
                            }
                            filesToTmp = new List<string[]>();
                            sum = 0L;
                        }
                    }
                    try
                    {
                        if (CollectionUtils.NotEmpty<Task>(tasks))
                        {
                            // With the setting on, the wait for the remaining uploads is capped at
                            // 600,000 ms (ten minutes) before the commit request is built.
                            if (AppSettings.LimitUploadWait())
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
                        // Unwraps the first inner exception so callers and the outer catch see the
                        // upload's own error type.
                        throw ex.InnerException;
                    }
                    IEnumerable<string[]> deletedPaths = new List<string[]>();
                    if (isFirstCommit)
                    {
                        // On a first commit a fixed value under fgK is sent in place of the list
                        // of deleted paths.
                        keyValuePair[LpsTp.SL.fgK] = LpsTp.IN.fgW;
                    }
                    else
                    {
                        // Deleted entries use their own indexed names (fhc), so their numbering
                        // restarts at 0 without clashing with the file parts.
                        partCount = 0;
                        deletedPaths = this.GetProject().GetLocalIndex().GetDeletedPaths();
                        foreach (string[] os in deletedPaths)
                        {
                            keyValuePair[string.Format(LpsTp.SL.fhc, partCount++)] = this.ToKey(this.ToTempPath(os));
                        }
                    }

                    CenterHeader result = UploadHelper.upload<CenterHeader>(LpsTp.SL.fhx, keyValuePair, this.GetSession(), LpsTp.SL.fgF, true, true, false, null, false, null).Payload;
                    // A reply without a header is treated as an unknown error before anything
                    // local is changed.
                    if (result == null)
                    {
                        throw new ValderoException(ValderoErrorType.UnKnown, "", null, "");
                    }
                    // For each staged file, the old index entry is dropped and the temp copy is
                    // written to both the working path and the committed path. The entry is then
                    // re-added with the revision and checksum the server reported for it.
                    foreach (string[] tempName in commitedToCenter)
                    {
                        string[] path = this.FromTempPath(tempName);
                        if (this.GetProject().GetLocalIndex().Contains(tempName))
                        {
                            this.GetProject().GetLocalIndex().Remove(tempName);
                        }
                        ProjectStoreUtils.CopyFile(tempStore, tempName, projectStore, path);
                        // Set after the first write into projectStore, so any failure from here on
                        // is logged as an incomplete commit.
                        continueUpload = true;
                        ProjectStoreUtils.CopyFile(tempStore, tempName, projectStore, this.ToCommittedPath(tempName));
                        KeyInfo entry = result.GetKeyInfo(tempName);
                        this.GetProject().GetLocalIndex().Add(tempName, entry.Revision, entry.Checksum);
                        // Locks are released only when the caller asked for it, never on a first
                        // commit, and not for names that ShouldReleaseLock rejects.
                        if (releaseLocks && !isFirstCommit && this.ShouldReleaseLock(path))
                        {
                            string id = this.GetLockId(path);
                            this.GetProject().GetLocalIndex().RemoveLock(id);
                            // The lock id must be a valid GUID string; otherwise Guid.Parse throws
                            // a FormatException.
                            this.GetProject().GetLocks().Remove(Guid.Parse(id));
                        }
                    }
                    foreach (string[] fileName in deletedPaths)
                    {
                        // The round trip through ToTempPath and FromTempPath yields the same
                        // working-copy path form used for committed files.
                        string[] r = this.FromTempPath(this.ToTempPath(fileName));
                        if (projectStore.Exists(r))
                        {
                            projectStore.Delete(r, false);
                        }
                        this.GetProject().GetLocalIndex().RemoveDeleted(fileName);
                    }
                    // Entries the server returned but this commit did not upload keep the local
                    // view when that view is older. If the center header has revision 4 and the
                    // reply has 7, the reply is reset to the revision-4 entry and marked OutDate,
                    // so a later update still fetches it. An entry unknown locally gets revision
                    // -1.
                    if (result.OutDate || this.GetProject().GetCenterHeader().OutDate)
                    {
                        using (List<KeyInfo>.Enumerator enumerator = CollectionUtils.ToList<KeyInfo>(result.KeyInfos.Values).GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                KeyInfo info = enumerator.Current;
                                string[] infoPath = info.Path;
                                KeyInfo centerInfo = this.GetProject().GetCenterHeader().GetKeyInfo(infoPath);
                                if (!commitedToCenter.Contains(infoPath))
                                {
                                    if (centerInfo != null && info.Revision > centerInfo.Revision)
                                    {
                                        result.KeyInfos[info.Key] = centerInfo;
                                        if (!result.OutDate)
                                        {
                                            result.OutDate = true;
                                        }
                                    }
                                    else if (centerInfo == null)
                                    {
                                        result.KeyInfos[info.Key].Revision = -1;
                                        if (!result.OutDate)
                                        {
                                            result.OutDate = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // All three headers now refer to the same CenterHeader object, so a later
                    // change through one is seen through the others.
                    this.GetProject().CurrentHeader = this.GetProject().CommittedHeader = this.GetProject().LatestHeader = result;
                    this.GetProject().SaveHeaders();
                    this.GetProject().GetLocalIndex().Save();
                    committed = true;
                }
                finally
                {
                    if (tempStore != null)
                    {
                        tempStore.Dispose();
                    }
                }
                // Reached only when the inner block neither returns early nor throws.
                FileSystemHelper.DeleteDirectory(shortTempName2);
            }
            catch (Exception ex2)
            {
                // A failed save from pre-uploads clears the recorded pre-uploads, so the next
                // commit sends the file contents again.
                if (ex2 is ValderoException valderoException && valderoException.ErrorType == ValderoErrorType.SaveFromPreuploadFailed)
                {
                    this.GetProject().GetLocalIndex().ClearPreUploads();
                }
                throw;
            }
            finally
            {
                if (continueUpload && !committed)
                {
                    this.LogIncompleteCommit(LpsTp.SL.fhh);
                }
            }
        }

        /// <summary>
        /// Returns false when the last path segment contains ".resource" or frM; both checks run
        /// because of the non-short-circuit |.
        /// </summary>
        private bool ShouldReleaseLock(string[] path)
        {
            bool flag = CollectionUtils.Last<string>(path).Contains(".resource");
            bool endsWith = CollectionUtils.Last<string>(path).Contains(LpsTp.r.frM);
            return !(flag | endsWith);
        }

        /// <summary>
        /// Writes an extended log entry with the caller's label, the center and server revision and
        /// OutDate values, and the current stack trace.
        /// </summary>
        private void LogIncompleteCommit(string a)
        {
            string state;
            if (this.GetProject() == null)
            {
                state = LpsTp.SL.PM_x;
            }
            else
            {
                CenterHeader centerHeader = this.GetProject().GetCenterHeader();
                // "number" stands in for any value whose header is missing.
                string revision = centerHeader?.Revision.ToString() ?? "number";
                CenterHeader serverHeader = this.GetProject().GetServerHeader();
                string enterRevision = serverHeader?.Revision.ToString() ?? "number";
                CenterHeader centerHeader2 = this.GetProject().GetCenterHeader();
                string currentStatus = centerHeader2?.OutDate.ToString() ?? "number";
                CenterHeader serverHeader2 = this.GetProject().GetServerHeader();
                string centerRevision = serverHeader2?.OutDate.ToString() ?? "number";
                state = LpsTp.yK.CenterRevisionLabel + revision + LpsTp.yK.CenterOutDateLabel + currentStatus + LpsTp.yK.ServerRevisionLabel + enterRevision + LpsTp.yK.ServerOutDateLabel + centerRevision + LpsTp.yK.fhS;
            }
            StackTrace stackTrace = new StackTrace();
            string log = LpsTp.yK.LogTitle + a + "\r\n" + state + "\r\n";
            int count = 0;
            StackFrame[] frames = stackTrace.GetFrames();
            // count rises twice per frame, so frames are numbered 1, 3, 5 and so on. The check
            // against 1000 stops the loop at the 501st frame, so at most 500 frames are written.
            for (int index = 0; index < frames.Length; index++)
            {
                StackFrame stackFrame = frames[index];
                if (count++ == 1000)
                {
                    break;
                }
                int number = count++;
                // Padding is added while count is below 11, which covers the one-digit numbers 1
                // to 9 and keeps the columns aligned.
                string line = number.ToString() + LpsTp.yK.FrameSeparator + (count >= 11 ? "" : LpsTp.yK.FramePadding) + stackFrame.GetMethod().DeclaringType?.ToString() + LpsTp.yK.fhS + stackFrame?.ToString();
                log += line + "\r\n";
            }
            DebugLog.WriteExtLog(log);
        }

        /// <summary>
        /// Stages one batch in the temp store and starts its upload task, which is added to tasks.
        /// It returns the HTML-encoded JSON KeyInfo for each newly staged file, in input order, for
        /// the commit request.
        /// </summary>
        private IEnumerable<string> PrepareCommitFiles(string tempDir, List<string[]> commitPaths, ProjectStore store, ProjectStore tempStore, HashSet<string[]> commitedToCenter, List<Task> tasks, bool logPost = false)
        {
            CommitUploadState state = new CommitUploadState();
            state.owner = this;
            state.tempDir = tempDir;
            state.tempStore = tempStore;
            List<string> filesToUploadList = new List<string>();
            state.toUpload = new List<(string[] Path, string PreUploadKey, string FileSHA1)>();
            for (int i = 0; i < commitPaths.Count; i++)
            {
                string[] key2 = commitPaths[i];
                string[] k = this.ToTempPath(key2);
                // Paths already staged in earlier batches are skipped, so their JSON is not sent
                // twice.
                if (!commitedToCenter.Contains(k))
                {
                    commitedToCenter.Add(k);
                    ProjectStoreUtils.CopyFile(store, key2, state.tempStore, k);
                    string zipChecksum = this.GetZipChecksum(key2, store);
                    string partChecksum = this.GetPartChecksum(key2, store);
                    // The file SHA is derived from the zip checksum, and the pre-upload key from
                    // that SHA, so identical contents give identical keys.
                    string fileSHA = this.ToFileSha1(zipChecksum);
                    string preUploadKey = this.GetPreUploadKey(fileSHA);
                    state.toUpload.Add((k, preUploadKey, fileSHA));
                    KeyInfo centerInfo = this.GetProject().GetCenterHeader().GetKeyInfo(k);
                    // The revision is the one in the local center header, or -1 for a file the
                    // server has not seen.
                    KeyInfo info = new KeyInfo
                    {
                        Key = this.ToKey(k),
                        Checksum = partChecksum,
                        ZipChecksum = zipChecksum,
                        Revision = ((centerInfo == null) ? -1 : centerInfo.Revision),
                        PreUploadKey = preUploadKey
                    };
                    filesToUploadList.Add(System.Net.WebUtility.HtmlEncode(JsonConvert.SerializeObject(info)));
                }
            }
            this.OnFilesPrepared();
            // logPost carries isFirstCommit: a first commit uploads the whole batch through
            // CommitUploadState. Other commits go through PreUploadFiles, which can reuse uploads
            // already pending or done.
            if (logPost)
            {
                tasks.Add(Task.Run<bool>(state.Upload));
            }
            else
            {
                Task task = this.PreUploadFiles(CollectionUtils.ToList(CollectionUtils.Select(state.toUpload, a => (Path: a.Path, FileSHA1: a.FileSHA1))), state.tempDir, state.tempStore, true);
                if (task != null)
                {
                    tasks.Add(task);
                }
            }
            return filesToUploadList;
        }

        /// <summary>
        /// Starts one background task for every file not already uploaded with the same SHA, and
        /// registers it in ksna and the local index. It blocks first on any pending uploads of
        /// identical content and returns the new task.
        /// </summary>
        public Task PreUploadFiles(List<(string[] Path, string FileSHA1)> files, string tempDir, ProjectStore tempStore, bool calledByUserCommit)
        {
            PreUploadState state = new PreUploadState();
            state.owner = this;
            state.tempDir = tempDir;
            state.tempStore = tempStore;
            state.calledByUserCommit = calledByUserCommit;
            state.toUpload = new List<(string[] Path, PreUploadInfo Info)>();
            List<Task> simultanList = new List<Task>();
            foreach ((string[] Path, string FileSHA1) file in files)
            {
                string hexValue = file.FileSHA1;
                if (hexValue == null)
                {
                    // When the caller gave no SHA, it is computed from the copy in the temp store.
                    hexValue = this.ToFileSha1(this.GetZipChecksum(file.Path, state.tempStore));
                }
                string key = this.ToKey(file.Path);
                PreUploadInfo existing;
                if (ksna.TryGetValue(key, out existing))
                {
                    // The same content is already being uploaded. A user commit waits on that
                    // task; any other caller drops its temp copy, since nothing new needs sending.
                    if (existing.HexValue == hexValue)
                    {
                        if (state.calledByUserCommit)
                        {
                            simultanList.Add(existing.GetTask());
                            continue;
                        }
                        state.tempStore.Delete(file.Path, true);
                        continue;
                    }
                    // Different content under the same key marks the older entry obsolete, so its
                    // PreUpload run leaves it out of the request.
                    existing.SetObsolete(true);
                }
                else if (this.GetProject().GetLocalIndex().IsPreUploaded(file.Path, hexValue))
                {
                    if (state.calledByUserCommit)
                    {
                        continue;
                    }
                    state.tempStore.Delete(file.Path, true);
                    continue;
                }
                PreUploadInfo info = new PreUploadInfo();
                info.HexValue = hexValue;
                info.Uploaded = false;
                info.CreateTime = DateTime.UtcNow;
                info.SetObsolete(false);
                state.toUpload.Add((file.Path, info));
            }
            if (simultanList.Count > 0)
            {
                Task.WaitAll(simultanList.ToArray());
            }
            // One task covers every new file in this call, and it is started even when the list is
            // empty.
            Task uploadTask = Task.Run<Exception>(state.Run).ContinueWith(state.Complete);
            foreach ((string[] Path, PreUploadInfo Info) item in state.toUpload)
            {
                item.Info.SetTask(uploadTask);
                // A later call for the same key finds this entry in ksna and either waits on this
                // task or marks the entry obsolete.
                ksna[this.ToKey(item.Path)] = item.Info;
                this.GetProject().GetLocalIndex().SetPreUpload(item.Path, item.Info);
            }
            return uploadTask;
        }

        /// <summary>
        /// Sends the non-obsolete entries and then marks every key as pre-uploaded with its SHA. A
        /// ValderoException is returned instead of thrown; null means success.
        /// </summary>
        private Exception PreUpload(List<string[]> keys, string tempDir, ProjectStore store, List<PreUploadInfo> currentUploadInfo, bool logPost = false)
        {
            try
            {
                List<(string[] Path, string PreUploadKey, string FileSHA1)> toUpload = new List<(string[], string, string)>();
                for (int i = 0; i < keys.Count; i++)
                {
                    if (!currentUploadInfo[i].IsObsolete())
                    {
                        toUpload.Add((keys[i], this.GetPreUploadKey(currentUploadInfo[i].HexValue), null));
                    }
                }
                if (!this.SendPreUpload(tempDir, toUpload, store, logPost, -1))
                {
                    throw new ValderoException(ValderoErrorType.UnKnown, LpsTp.SL.fhm);
                }
                for (int j = 0; j < keys.Count; j++)
                {
                    string[] key = keys[j];
                    this.GetProject().GetLocalIndex().MarkPreUploaded(key, currentUploadInfo[j].HexValue);
                }
                return null;
            }
            catch (ValderoException ex)
            {
                return ex;
            }
        }

        private bool SendPreUpload(string tempDir, List<(string[] Path, string PreUploadKey, string FileSHA1)> partKeys, ProjectStore store, bool logPost = false, int logStart = -1)
        {
            PostType<string, string> parameters = new PostType<string, string>();
            parameters.Add("token", this.GetSession().Token);
            parameters.Add("shortcut", this.GetProject().GetLocalIndex().Shortcut);
            // A logStart above 0 adds logFrom and each part's SHA; the default -1 leaves both out.
            if (logStart > 0)
            {
                parameters["logFrom"] = logStart.ToString();
            }
            PostType<string, string> extraParams = new PostType<string, string>();
            ProjectStore tStore = store;
            for (int i = 0; i < partKeys.Count; i++)
            {
                (string[] Path, string PreUploadKey, string FileSHA1) part = partKeys[i];
                PathKey path = new PathKey(part.Path);
                string value = path.ToString();
                parameters[string.Format(LpsTp.SL.fhE, i)] = part.PreUploadKey;
                // Pre-upload keys go into the main parameters, and the matching path strings into
                // extraParams under the same index.
                extraParams[string.Format(LpsTp.SL.fhf, i)] = value;
                if (logStart > 0)
                {
                    parameters[string.Format(LpsTp.SL.fhq, i)] = part.FileSHA1;
                }
            }
            // The loop makes up to six attempts: uploadRetry runs from 5 down to 0 and stops after
            // the attempt made at 0. Exceptions are logged, followed by a 200 ms pause, for the
            // first five; a false or empty reply retries at once. Running out of attempts throws.
            int uploadRetry = 5;
            int num;
            do
            {
                try
                {
                    bool? flag = UploadHelper.upload<bool?>(LpsTp.SL.fhu, parameters, this.GetSession(), LpsTp.SL.fgF, false, true, logPost, extraParams, false, tStore).Payload;
                    if (flag.HasValue && flag.Value)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    if (uploadRetry > 0)
                    {
                        DebugLog.WriteExtLog(LpsTp.SL.fho + ex.Message);
                        Thread.Sleep(200);
                    }
                }
                num = uploadRetry;
                uploadRetry = num - 1;
            }
            while (num > 0);
            throw new ValderoException(ValderoErrorType.UnKnown, LpsTp.SL.fhm);
        }

        /// <summary>
        /// Expects an IEnumerable&lt;string&gt;; any other argument fails the cast.
        /// </summary>
        private static string JoinPath(object a)
        {
            return StringUtils.Join((IEnumerable<string>)a, '_');
        }

        /// <summary>
        /// Splits on '_', the same separator JoinPath uses.
        /// </summary>
        private PathKey SplitPath(string a)
        {
            return PathKey.Parse(a, '_');
        }
    }
}
