/*
 * Commits a set of store items to the remote project service. Items are staged in batches into a
 * temporary store, and background pre-upload tasks are started for each batch. One
 * UploadChangesJson request then carries a JSON record per file and a deletion list, and the
 * manifest it returns is folded into the local, unpublished and published manifests. Commit drives
 * UploadFilesForUserCommit for each batch, which hands files to AnyPreUploadLarge or to
 * PreUploadFiles; PreUploadFiles reuses in-flight entries kept in BOmW, and PreUpload runs the
 * actual transfer. State shared across these calls is this.projectManifest, BOmW and the task list
 * owned by Commit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Quaratia.Platform.Storage.RevisionTracking
{
public partial class RevisionTracker
{
/// <summary>
/// Commits every item of the store that is not itself a store, and releases locks afterwards.
/// </summary>
public void Commit(ProjectStore projectStore, string message, int? newMajorVersion = null, string changesetJson = null)
{
Commit(projectStore.Items.Where(item => !item.IsStore).ToList().ConvertAll(item => item.Path), projectStore, message, true, newMajorVersion, changesetJson);
}

public void Commit(List<string[]> commitPaths, ProjectStore projectStore, string message, bool releaseLocks, int? newMajorVersion = null, string changesetJson = null)
{
// uploadSuccess turns true once the first uploaded item is copied back into projectStore, and
// committed turns true only after every manifest is saved. Together they mark a commit that
// stopped partway through being applied, which the outer finally logs.
bool uploadSuccess = false;
bool committed = false;
try
{
try
{
// A scratch folder holds the uniquely named .rp temporary store and the conflicts subfolder that
// is passed to the upload helpers.
var tempDir = TempHelper.getTemp(null);
var conflictsDir = Path.Combine(tempDir, ("conflicts"));
		// create a temp project
		var tempStore = new ProjectStore(File.Create(Path.Combine(tempDir, string.Format("{0}.rp", Guid.NewGuid()))), Quaratia.IO.AccessMode.ReadWrite, false);
		try
		{
		    // An empty list returns before any network call; the finally below still disposes the
		    // temporary store.
		    if (commitPaths.Count() == 0)
                return;
            
		    // The manifest is loaded lazily on the first commit.
		    if (this.projectManifest == null)
		        SetProjectManifest(AddRequiredFile(projectStore));

		    // Revision 0 means the project was never committed. That skips validation and selects
		    // the first-time upload path and its fixed delete marker.
		    var isFirstTime = this.projectManifest.ProjectManifest.Revision == 0;
		    if (!isFirstTime && !CheckValidation(true))
				return;
            Dictionary<string, string> query_string = new Dictionary<string, string>();
            query_string.Add(("prj"), this.projectManifest.UnPublishManifest.Shortcut);
            query_string.Add(("ut"), this.getToken().Token);
            query_string.Add(("Msg"), Escape(message));
            query_string.Add(("oldrv"), this.projectManifest.ProjectManifest.Revision.ToString());
            // HostID is the text after the last backslash of XAppPath, so a path ending in
            // "\Tools\Host" gives "Host".
            query_string.Add(("HostID"), Quaratia.Utils.Uis.AxSettings.XAppPath.Substring(Quaratia.Utils.Uis.AxSettings.XAppPath.LastIndexOf(("\\"), StringComparison.Ordinal) + 1));
            query_string.Add(("ReleaseLock"), releaseLocks.ToString());
            query_string.Add(("Term"), Quaratia.Utils.Security.CodeSigningHelper.TenantIdSHA1Hex);
            query_string.Add(("ChangeSet"), changesetJson);
            var args = query_string;
		    // The major entry is sent only when a new major version is requested.
		    if (newMajorVersion != null) args[("major")] = newMajorVersion.Value.ToString();
		    // A batch is flushed when it reaches 150 keys, when its summed length exceeds
		    // 10,000,000 bytes, or at the last key. For example, 400 small files give batches of
		    // 150, 150 and 100.
		    const int MaxFileCountForOnceUpload = 150, MaxSizeForOnceUpload = 10000000, MaxTaskCount = 10;
		    int count = 0;
		    // The uploaded set is shared with UploadFilesForUserCommit so a key is staged at most
		    // once across all batches, and later it drives the copy-back loop.
		    var uploaded = new HashSet<string[]>(new KeyPathComparer());
            var tasks = new List<Task>();
		    try
		    {
		        var size = 0L;
		        var tempList = new List<string[]>();
		        for (var i = 0; i < commitPaths.Count; ++i)
		        {
		            var key = commitPaths[i];
		            // Every path must exist in the store; a missing one aborts the commit before
		            // any request is posted.
		            if (!projectStore.Exists(key))
		                throw new ArgumentException(("Path '") + string.Join("/", key));

		            var header = projectStore.Header.ItemHeader(new ItemKey(key));
		            tempList.Add(key);
		            size += header.Length;
		            if (tempList.Count >= MaxFileCountForOnceUpload || size > MaxSizeForOnceUpload || i == commitPaths.Count - 1)
		            {
		                // The index of SendRecordList keeps running across batches, so batches of
		                // 150 and 3 records fill indices 0 to 152.
		                foreach (var t in (this.UploadFilesForUserCommit(conflictsDir, tempList, projectStore, tempStore, uploaded, tasks, isFirstTime)))
		                    args[(("SendRecordList[")) + ((count++)) + ("]")] = t;

		                // Once ten tasks are outstanding, the loop waits for any one of them,
		                // rethrows its failure and drops it. This keeps at most ten running after
		                // each flush.
		                if (tasks.Count >= MaxTaskCount) // limit the max thread to 10
		                {
		                    int index = Task.WaitAny(tasks.ToArray());
		                    if (tasks[index]?.Exception != null)
		                        throw tasks[index].Exception;

		                    tasks.RemoveAt(index);
		                }

		                tempList = new List<string[]>();
		                size = 0;
		            }
		        }

		        // A foreground thread waits at most ten minutes (10 * 60 * 1000 ms) for the
		        // remaining uploads, while a background thread waits without a limit.
		        if (tasks.Any())
		        {
		            if (!Thread.CurrentThread.IsBackground)
		                Task.WaitAll(tasks.ToArray(), 10 * 60 * 1000);
		            else
		                Task.WaitAll(tasks.ToArray());
		        }
		    }
		    catch (AggregateException aggregate)
		    {
		        // Unwrapping the AggregateException lets the outer catch see the first inner
		        // exception, for example a ValderoException with its reason code.
		        throw aggregate.InnerException;
		    }
		    IEnumerable<string[]> deletekeys = new List<string[]>();
		    if (isFirstTime)
		    {
		        // A first commit sends a single fixed marker in place of delete keys.
		        args[("DeleteRecordList[0]")] = ("uploadnewcommitfirsttime");
		    }
		    else
		    {
		        count = 0;
		        // On later commits, each key still listed in the unpublished manifest is sent for
		        // deletion as a string built by Unflat and KeyToString.
		        deletekeys = this.projectManifest.UnPublishManifest.GetKeys();
		        foreach (var key in deletekeys)
		            args[(("DeleteRecordList[")) + ((count++)) + ("]")] = KeyToString(Unflat(key));
		    }
		    // A null payload is reported as an InvalidToken error, and none of the local state
		    // changes.
		    var manifest = Quaratia.IO.HttpHelper.Post<Manifest>(("services/ProjectService.asmx/UploadChangesJson"), args, this.getToken(), ("application/json"), true, true).Payload;
		    if (manifest == null)
                throw new Quaratia.International.ValderoException(Quaratia.International.ValderoErrorType.InvalidToken, "", null, "");
		    // For each uploaded key, the staged copy is written to its flattened path and to its
		    // backup key, and the unpublished entry takes the server's revision and checksum.
		    foreach (var key in uploaded)
		    {
                var targetPath = Flat(key);
		        if (this.projectManifest.UnPublishManifest.ContainsKey(key))
                    this.projectManifest.UnPublishManifest.Remove(key);

                // rename and copy to target store
		        StoreHelper.CopyItem(tempStore, new ItemKey(key), projectStore, new ItemKey(targetPath));
		        uploadSuccess = true;
		        StoreHelper.CopyItem(tempStore, new ItemKey(key), projectStore, new ItemKey(BackupKey(key)));
                var remote = manifest.GetKeyInfo(key);
                this.projectManifest.UnPublishManifest.Set(key, remote.Revision, remote.Checksum);

		        // Only node files carry locks. On a non-first commit that releases locks, the node
		        // id from the target path is dropped from Locks and flagged through
		        // SetFailedWhenReleaseNodeLock.
		        if (releaseLocks && !isFirstTime && isNodeFile(targetPath)) {
		            var nodeId = NodeIdFromKey(targetPath);
                    this.projectManifest.UnPublishManifest.SetFailedWhenReleaseNodeLock(nodeId);
                    this.projectManifest.Locks.Remove(Guid.Parse(nodeId));
                }
		    }

            // Each deleted key is removed from the local store if it is still there, and then from
            // the unpublished manifest.
            foreach (var path in deletekeys)
            {
                var newpath = Flat(Unflat(path));
                if (projectStore.Exists(newpath))
                    projectStore.Delete(newpath, false);
                this.projectManifest.UnPublishManifest.RemoveDeleted(path);
            }
		    // When either side is out of date, a remote entry that was not uploaded here takes the
		    // local info if the remote revision is newer, and takes revision -1 if there is no
		    // local entry. For example, local revision 3 against remote revision 5 stores revision
		    // 3, and either case sets OutDate on the returned manifest.
		    var publishOutDate = manifest.OutDate || this.projectManifest.ProjectManifest.OutDate;
            if (publishOutDate)
            {
                foreach (var remoteInfo in manifest.KeyInfos.Values.ToList())
                {
                    var path = remoteInfo.Path;
                    var localInfo = this.projectManifest.ProjectManifest.GetKeyInfo(path);
                    if (!uploaded.Contains(path) && localInfo != null && remoteInfo.Revision > localInfo.Revision)
                    {
                        manifest.KeyInfos[remoteInfo.Key] = localInfo;
                        if (!manifest.OutDate)
                            manifest.OutDate = true;
                    }
                    else if (!uploaded.Contains(path) && localInfo == null)
                    {
                        manifest.KeyInfos[remoteInfo.Key].Revision = -1;
                        if (!manifest.OutDate)
                            manifest.OutDate = true;
                    }
                }
            }
            // The same reconciled manifest becomes the unpublished, published and project manifest
            // before both are saved.
            this.projectManifest.SetUnPublishManifest(manifest);
            this.projectManifest.SetPublishManifest(manifest);
            this.projectManifest.ProjectManifest = manifest;
            this.projectManifest.SaveProjectManifestToUserStore();
            this.projectManifest.UnPublishManifest.Save();
            this.CleanUpConflicts();
            committed = true;
		}
		finally
		{
		    // The temporary store is disposed even when the commit fails or returns early.
		    if (tempStore != null)
			    ((IDisposable) tempStore).Dispose();
		}
		
		// This line runs only after the inner block finishes without returning or throwing.
		tempDir.clearTemp();
		}
		catch (Exception ex)
		{
		    // A pre-upload save failure clears the recorded pre-upload state before the exception
		    // is rethrown.
		    if (ex is Quaratia.International.ValderoException cast && cast.ReasonCode == Quaratia.International.ValderoErrorType.SaveFromPreuploadFailed)
                this.projectManifest.UnPublishManifest.ClearPreUpload();
		    throw;
		}
}
		finally
		{
		    if (uploadSuccess && !committed)
		        this.LogCommitFailure(("commitfailnotfirsttime"));
		}
    }

    /// <summary>
    /// Deletes conflict copies under /conflicts in the user store whose names are not keys of the
    /// published manifest, keeping manifest.json, and then saves the user store.
    /// </summary>
    private void CleanUpConflicts()
    {
        DeleteStaleConflicts(this.projectManifest.PublishManifest, this.projectManifest.UserStore, ("/conflicts"));
        this.projectManifest.UserStore.Save();
    }

    private static void DeleteStaleConflicts(object manifest, object store, object conflictsDir)
    {
        var allConflicts =
            ((ProjectStore) store).Header.Enumerate(new string[] {(string) conflictsDir}, false, -1).GetItems(true);
        // ToDictionary throws if two conflict items share a name.
        var conflictedFiles = allConflicts.Select(i => (i.Name, i.Path)).ToDictionary(p => p.Item1, p => p.Item2);

        var manifestFiles = ((Manifest) manifest).KeyInfos;
        conflictedFiles.Remove(("manifest.json"));
        conflictedFiles.RemoveKeys(manifestFiles.Keys);
        foreach (var keyPair in conflictedFiles)
        {
            ((ProjectStore) store).Delete(keyPair.Value, false);
        }
    }

    private bool isNodeFile(string[] key)
    {
        // Any last segment that contains ".meta.json" or ".png" is not a node file, so ["pages",
        // "a.png"] gives false.
        bool isAppendName = key.Last().Contains(".meta.json");
        bool isAppendSize = key.Last().Contains(".png");
        return !(isAppendName | isAppendSize);
    }

    /// <summary>
    /// Writes a log entry holding the current and published revision and outdate flags, followed by
    /// the frames of the current stack trace.
    /// </summary>
    private void LogCommitFailure(string type)
    {
        string manifestInfo;
        if (this.projectManifest == null)
        {
            manifestInfo = "project manifest is null";
        }
        else
        {
            string revisionInfo = this.projectManifest.ProjectManifest?.Revision.ToString() ?? "null";
            string outDate = this.projectManifest.ProjectManifest?.OutDate.ToString() ?? "null";
            string publishRevisionInfo = this.projectManifest.PublishManifest?.Revision.ToString() ?? "null";
            string publishOutDate = this.projectManifest.PublishManifest?.OutDate.ToString() ?? "null";
            manifestInfo = "current revision is " + revisionInfo + "\toutdate is " + outDate + "\npublish revision is " + publishRevisionInfo + "\tpublish outdate is " + publishOutDate + "\\";
        }

        var trace = new StackTrace();
        var message = "crash_" + type + "\n" + manifestInfo + "\n";
        var frames = trace.GetFrames();
        // i advances twice per frame, so frames are numbered 1, 3, 5 and so on. The break fires on
        // the 501st frame, and numbers up to 9 get an extra padding space.
        int i = 0;
        for (int k = 0; k < frames.Length; k++)
        {
            var f = frames[k];
            if (i++ == 1000)
                break;

            var number = i++;
            var line = number + ": " + (i >= 11 ? "" : " ") + f.GetMethod().DeclaringType?.ToString() + "\\" + f.ToString();
            message = message + line + "\n";
        }

        Quaratia.Utils.Tools.logInstance.saveLog(message);
    }

    /// <summary>
    /// For each key not yet staged, copies the item into the temporary store under its Unflat key,
    /// computes the zip and part checksums, and derives the pre-upload key as Base64 of the zip
    /// checksum's hex. It emits HTML-encoded KeyInfo JSON that carries the old revision, or -1 for
    /// a new key. It then queues one upload task for the batch.
    /// </summary>
    private IEnumerable<string> UploadFilesForUserCommit(string tempDir, List<string[]> keys, ProjectStore store, ProjectStore tempStore, HashSet<string[]> uploaded, List<Task> tasks, bool isFirstTime = false)
    {
        var records = new List<string>();
        var toUpload = new List<(string[], string, string)>();
        for (int i = 0; i < keys.Count; i++)
        {
            var key = keys[i];
            var uploadKey = Unflat(key);
            if (!uploaded.Contains(uploadKey))
            {
                uploaded.Add(uploadKey);
                StoreHelper.CopyItem(store, new ItemKey(key), tempStore, new ItemKey(uploadKey));
                var zipChecksum = GetZipChecksum(key, store);
                var checksum = GetPartChecksum(key, store);
                var hexValue = ChecksumToHex(zipChecksum);
                var preUploadKey = HexToBase64(hexValue);
                toUpload.Add((uploadKey, preUploadKey, hexValue));
                var oldInfo = this.projectManifest.ProjectManifest.GetKeyInfo(uploadKey);
                var info = new KeyInfo();
                info.Key = KeyToString(uploadKey);
                info.Checksum = checksum;
                info.ZipChecksum = zipChecksum;
                info.Revision = oldInfo == null ? -1 : oldInfo.Revision;
                info.PreUploadKey = preUploadKey;
                records.Add(WebUtility.HtmlEncode(JsonConvert.SerializeObject(info)));
            }
        }

        // OnFilesStaged is raised even when every key in the batch was already staged.
        OnFilesStaged();
        if (isFirstTime)
        {
            // A first commit uploads the whole batch directly, without the pre-upload bookkeeping.
            Task<bool> uploadTask = Task.Run(() => AnyPreUploadLarge(tempDir, toUpload, tempStore, false, -1));
            tasks.Add(uploadTask);
        }
        else
        {
            var preUploadTask = PreUploadFiles(toUpload.Select(t => (t.Item1, t.Item3)).ToList(), tempDir, tempStore, true);
            if (preUploadTask != null)
                tasks.Add(preUploadTask);
        }
        return records;
    }

    /// <summary>
    /// Starts one background pre-upload for the files whose content is not already in flight or
    /// already pre-uploaded. The new entries are registered in BOmW and in the unpublished
    /// manifest, and the task is returned.
    /// </summary>
    public Task PreUploadFiles(List<(string[], string)> files, string tempDir, ProjectStore tempStore, bool calledByUserCommit)
    {
        var toUpload = new List<(string[], PreUploadInfo)>();
        var pendingTasks = new List<Task>();
        foreach (var file in files)
        {
            var hexValue = file.Item2 ?? ChecksumToHex(GetZipChecksum(file.Item1, tempStore));
            var keyString = KeyToString(file.Item1);
            // The same hex already in flight is reused: a user commit waits on that task, and any
            // other caller drops its staged copy. A different hex marks the old entry as trashed
            // so its PreUpload skips it.
            if (BOmW.TryGetValue(keyString, out var existing))
            {
                if (existing.HexValue == hexValue)
                {
                    if (calledByUserCommit)
                    {
                        pendingTasks.Add(existing.UploadTask);
                        continue;
                    }
                    tempStore.Delete(file.Item1, true);
                    continue;
                }
                existing.Trashed = true;
            }
            else if (this.projectManifest.UnPublishManifest.IsPreUploaded(file.Item1, hexValue))
            {
                if (calledByUserCommit)
                    continue;
                tempStore.Delete(file.Item1, true);
                continue;
            }

            var info = new PreUploadInfo();
            info.HexValue = hexValue;
            info.Uploaded = false;
            info.CreateTime = DateTime.UtcNow;
            info.Trashed = false;
            toUpload.Add((file.Item1, info));
        }

        // Blocks the caller until the matching in-flight uploads finish, so their content is sent
        // before the commit request.
        if (pendingTasks.Count > 0)
            Task.WaitAll(pendingTasks.ToArray());

        // PreUpload returns its error instead of throwing, and the continuation hands the task and
        // the entries to OnPreUploadFinished.
        Task uploadTask = Task.Run(() => PreUpload(toUpload.Select(t => t.Item1).ToList(), tempDir, tempStore, toUpload.Select(t => t.Item2).ToList()))
            .ContinueWith(t => OnPreUploadFinished(t, toUpload, calledByUserCommit));
        foreach (var (key, info) in toUpload)
        {
            info.UploadTask = uploadTask;
            BOmW[KeyToString(key)] = info;
            this.projectManifest.UnPublishManifest.AddPreUpload(key, info);
        }
        return uploadTask;
    }

    /// <summary>
    /// Sends the non-trashed entries by their Base64 keys. On success it records each key's hex as
    /// pre-uploaded and returns null; on failure it returns a ValderoException, and other
    /// exceptions propagate.
    /// </summary>
    private Exception PreUpload(List<string[]> keys, string tempDir, ProjectStore store, List<PreUploadInfo> currentUploadInfo, bool logPost = false)
    {
        try
        {
            var filesInfo = new List<(string[], string, string)>();
            for (int i = 0; i < keys.Count; i++)
            {
                // Trashed entries were superseded by newer content in a later PreUploadFiles call.
                if (!currentUploadInfo[i].Trashed)
                    filesInfo.Add((keys[i], HexToBase64(currentUploadInfo[i].HexValue), null));
            }

            if (AnyPreUploadLarge(tempDir, filesInfo, store, logPost, -1))
            {
                for (int i = 0; i < keys.Count; i++)
                {
                    var key = keys[i];
                    this.projectManifest.UnPublishManifest.SetPreUploadKey(key, currentUploadInfo[i].HexValue);
                }
                return null;
            }
            return new Quaratia.International.ValderoException(Quaratia.International.ValderoErrorType.UnKnown, ("50kChunkFileats"));
        }
        catch (Quaratia.International.ValderoException ex)
        {
            return ex;
        }
    }
}
}
