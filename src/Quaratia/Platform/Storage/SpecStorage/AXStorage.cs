/*
 * Downloads repository content from a remote project service into a spec store and handles the
 * related service calls: approved client version checks, project and folder info, and login
 * details for automatic generation. A Manifest maps joined path strings to KeyInfo entries, each
 * with a revision, a download URL and checksums. GetSpecArchiveByDependencies sorts those entries.
 * Some are fetched one by one through GetSpecArchiveEntry. Others are grouped by an ID that
 * GetIDFromChecksum derives from the key, and each group is fetched as one zip through
 * GetPagesByZip. Both paths write into the same ISpecStorage, which is saved at the end even when
 * a download fails.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.Platform.BusinessLogic;
using Quaratia.Platform.Client.Log;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Io;
using Quaratia.Platform.Io.Compression;
using Quaratia.Platform.PlatformSupport;
using Quaratia.Platform.Security;
using Quaratia.Platform.Spec;
using Quaratia.Platform.Spec.Interfaces;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.Platform.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaratia.International;
using Quaratia.Platform.Common;
using Quaratia.Platform.Storage.RP;
using Quaratia.Platform.BusinessLogic.Interfaces;
using System.Net;
using System.Threading.Tasks;

namespace Quaratia.Platform.Storage.SpecStorage
{
    public partial class AXStorage
    {
        /// <summary>
        /// One manifest entry: where a stored item lives (Key), which revision it belongs to, where
        /// to download it from, and its checksums.
        /// </summary>
        public class KeyInfo
        {
            private string _key;
            public string Key { get { return _key; } set { _key = value; } }

            private int _revision;
            public int Revision { get { return _revision; } set { _revision = value; } }

            private string _url;
            public string Url { get { return _url; } set { _url = value; } }

            private string _checksum;
            public string Checksum { get { return _checksum; } set { _checksum = value; } }

            private string _zipChecksum;
            public string ZipChecksum { get { return _zipChecksum; } set { _zipChecksum = value; } }

            private string _preUploadKey;
            public string PreUploadKey { get { return _preUploadKey; } set { _preUploadKey = value; } }

            /// <summary>
            /// Recomputed from Key by SplitPath on every read rather than cached, and null when Key
            /// is null.
            /// </summary>
            public string[] Path
            {
                get
                {
                    if (Key == null)
                        return null;

                    return SplitPath(Key);
                }
            }

            public bool IsDdoc
            {
                get
                {
                    // An entry without a key is never treated as a design document.
                    if (Path == null)
                        return false;
                    return RepositoryPathUtility.IsDesignDocument(Path);
                }
            }

            public bool IsVersion
            {
                get
                {
                    return RepositoryPathUtility.IsVersionDocument(Path);
                }
            }
        }

        /// <summary>
        /// Server description of one repository revision; KeyInfos is keyed by the joined path
        /// string, so lookups must use the same joined form.
        /// </summary>
        public class Manifest
        {
            public string ServerVersion { get; set; }
            public string CommitAuthor { get; set; }
            public Guid CommitAuthorId { get; set; }
            public Guid RepositoryId { get; set; }
            public int Revision { get; set; }
            public Dictionary<string, KeyInfo> KeyInfos { get; set; }
            public bool OutDate { get; set; }
            /// <summary>
            /// Returns null when the path has no entry, because TryGetValue leaves the out value at
            /// its default; KeyInfos must already be set or this throws.
            /// </summary>
            public KeyInfo GetKeyInfo(string path)
            {

                KeyInfo keyInfo;
                KeyInfos.TryGetValue(path, out keyInfo);
                return keyInfo;
            }
            /// <summary>
            /// Joins the segments with JoinPath first, so this overload only finds keys stored in
            /// exactly that joined form.
            /// </summary>
            public KeyInfo GetKeyInfo(string[] path)
            {
                KeyInfo keyInfo;
                KeyInfos.TryGetValue(JoinPath(path), out keyInfo);
                return keyInfo;
            }
            /// <summary>
            /// Splits every key again on each enumeration; nothing is cached.
            /// </summary>
            public IEnumerable<string[]> Paths
            {
                get
                {
                    return KeyInfos.Select(x => SplitPath(x.Key));
                }
            }
        }

        public class LockInfo
        {
            public Guid Id;
            public string UserEmail;
            public Guid UserId;
        }

        private partial class PathComparer : IEqualityComparer<string[]>
        {
            /// <summary>
            /// Paths are equal only when they hold the same segments in the same order under
            /// default string equality; SequenceEqual throws when either array is null.
            /// </summary>
            public bool Equals(string[] x, string[] y)
            {
                return x.SequenceEqual(y);
            }
        }

        /// <summary>
        /// Runs once before the class is first used and sets up the static fields shared by all
        /// instances: a fixed array of resource paths, two plain objects, a dictionary of optional
        /// byte-array and time pairs, and a concurrent dictionary of PreUploadInfo.
        /// </summary>
        static AXStorage()
        {
            TOmd = new string[] { "QuaratiaRP/Widgets/SketchFlow/Guide_University.png", "www/assets/loadingicon.gif", "quaratia/resources/image/localshare_header_logo_new.png", "quaratia/resources/image/onlineshare_header_logo.png" };
            yOmo = new object();
            FOmf = new object();
            FOm0 = new NotifyDataDictionary<string, ValueTuple<byte[], DateTime>?>();
            BOmW = new ConcurrentDictionary<string, PreUploadInfo>();
        }

        /// <summary>
        /// Content is fetched in two steps: a service post returns a download URL, then that URL is
        /// read fully into memory. Returns null when not logged in. The MemoryStream is returned
        /// positioned at its end after CopyTo, so readers must seek back to zero.
        /// </summary>
        public Stream GetFileStream(string key, string acceptEncoding)
        {
            if (!EnsureLoggedIn(true))
                return null;
            var url = $"/api/projects/{GetRepositoryState().GetRepoInfo().Shortcut}/files/content/?key={key}&accept_encoding={acceptEncoding}";
            var dic = new NotifyDataDictionary<string, string>();
            dic.Add(ShortcutKey, GetRepositoryState().GetRepoInfo().Shortcut);
            dic.Add("token", GetLogin().Token);
            dic.Add("key", key);
            // The legacy encoding value is swapped for the default in the form data, while the
            // query string above still carries the caller's original value.
            dic.Add("accept_encoding", acceptEncoding.Equals(LegacyAcceptEncoding) ? DefaultAcceptEncoding : acceptEncoding);
            // The payload of this post is the download URL string used below.
            var downloadUrl = WebUtility.ExecSyncServicePost<string>(url, dic, GetLogin(), ServiceArea, true, true, false, null, false, null).Payload;
            var stream = new MemoryStream() as Stream;
            WebRequestUtility.Send(downloadUrl, (request) =>
            {
                request.GetResponse().GetResponseStream().CopyTo(stream);
            }, true);
            ReleaseConnection();
            return stream;
        }

        /// <summary>
        /// Both out values are cleared first so every return path assigns them. The result is false
        /// with an error message when login validation fails, or when the service returns a blank
        /// payload, in which case its LocalMessage becomes the error. Otherwise newVersion holds
        /// the payload.
        /// </summary>
        public static bool EnsureApprovedClientVersion(IInternetLogin login, string shortcut, string option, ShortcutFileType shortcutFileType, string machineId, out string newVersion, out string errorMessage)
        {
            newVersion = null;
            errorMessage = null;

            if (!TryValidateLogin(login, out errorMessage))
                return false;

            var serviceResult = GetApprovedClientVersion(login, shortcut, option, shortcutFileType, machineId);

            if (string.IsNullOrWhiteSpace(serviceResult.Payload))
            {
                errorMessage = serviceResult.LocalMessage;
                return false;
            }
            newVersion = serviceResult.Payload;
            return true;
        }

        private static RpResponseObject<string> GetApprovedClientVersion(IInternetLogin login, string shortcut, string option, ShortcutFileType shortcutFileType, string machineId)
        {
            var def = $"api/configuration/valdero/newShareVersion/";
            var dic = new NotifyDataDictionary<string, string>();
            dic.Add("token", login.Token);
            dic.Add("option1", option ?? "");
            dic.Add(ShortcutParameterName, shortcut);
            // The enum goes over the wire as its integer value, formatted with the invariant
            // culture so the digits never depend on the local culture.
            dic.Add("option2", ((int)shortcutFileType).ToString(System.Globalization.CultureInfo.InvariantCulture));
            dic.Add("masterKey", machineId);
            dic.Add("axVersionType", LogUtils.GetVersionType().ToString());

            return WebUtility.ExecSyncServicePost<string>(def, dic, login, ServiceArea, true, false, false, null, false, null);
        }

        public static RpResponseObject<ValueTuple<string, ShortcutFileType>?> GetRpProjectInfo(IInternetLogin login, string urlShortCut)
        {
            var def = $"api/projects/{urlShortCut}/filesystem/projectinfo/";
            var dic = new NotifyDataDictionary<string, string>();
            dic.Add(ShortcutKey, urlShortCut);
            dic.Add("token", login.Token);

            return WebUtility.ExecSyncServicePost<ValueTuple<string, ShortcutFileType>?>(def, dic, login, ServiceArea, true, false, false, null, false, null);
        }

        public static RpResponseObject<FilesystemFolderInfo> GetFsFolderInfo(IInternetLogin login, string fsTokenID)
        {
            // Unlike the other calls, this one takes the shortcut from the login itself and posts
            // to FolderServiceArea.
            var def = $"api/projects/{login.Shortcut}/filesystem/folderinfo/";
            var dic = new NotifyDataDictionary<string, string>();
            dic.Add("token", login.Token);
            dic.Add("folderTokenId", fsTokenID);
            return WebUtility.ExecSyncServicePost<FilesystemFolderInfo>(def, dic, login, FolderServiceArea, true, false, false, null, false, null);
        }

        /// <summary>
        /// Only TeamRp and TeamLib have names. Any other value throws, and the parameter name given
        /// is "option2", the form field that carries this enum in GetApprovedClientVersion.
        /// </summary>
        public static string GetShortcutFileTypeName(ShortcutFileType shortcutFileType)
        {
            if (shortcutFileType == ShortcutFileType.TeamRp)
                return TeamRpFileTypeName;
            if (shortcutFileType == ShortcutFileType.TeamLib)
                return TeamLibFileTypeName;
            throw new ArgumentOutOfRangeException("option2", string.Format(UnknownFileTypeFormat, shortcutFileType));
        }

        private void SetLoggedIn(bool loggedIn)
        {
            lOmt = loggedIn;
        }

        /// <summary>
        /// Reads the project endpoint and deserializes an AutoGenInfo. AutoGenUrl is copied only
        /// when it is not blank, and IsUserOnly only when it has a value, so repo info keeps its
        /// earlier values otherwise. Any failure is traced and rethrown with its original stack.
        /// </summary>
        private AutoGenInfo Login()
        {
            try
            {
                var login = GetLogin();
                var url = login.Host + "/api/projects/" + GetRepoInfo().Shortcut;
                AutoGenInfo autoGenInfo = null;
                WebRequestUtility.Send(url, (request) =>
                {
                    using (var reader = new StreamReader(request.GetResponse().GetResponseStream()))
                    {
                        autoGenInfo = JsonConvert.DeserializeObject<AutoGenInfo>(reader.ReadToEnd());
                    }
                }, false);
                if (!string.IsNullOrWhiteSpace(autoGenInfo.AutoGenUrl))
                    GetRepoInfo().AutoGenUrl = autoGenInfo.AutoGenUrl;

                if (autoGenInfo.IsUserOnly != null)
                    GetRepoInfo().IsUserOnly = autoGenInfo.IsUserOnly.Value;

                return autoGenInfo;
            }
            catch (Exception ex)
            {
                // The null-conditional keeps the trace itself from throwing when no repo info is
                // available.
                LogAndLeaveTracesService.LeaveTrace($"Login to {GetRepoInfo()?.Shortcut} failed. Details: {ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// Only the last path segment identifies the resource.
        /// </summary>
        private ResourceId GetResourceId(string[] path)
        {
            return new ResourceId(GetResourceKey(path.Last()));
        }

        /// <summary>
        /// Splits the manifest into single-entry downloads and grouped zip downloads, runs both in
        /// parallel, and always saves the store afterwards. Repo info checksums are updated only
        /// when updateRepoInfo is true and a RepositoryState is passed.
        /// </summary>
        private static void GetSpecArchiveByDependencies(IInternetLogin login, Manifest manifest, ISpecStorage store, string shortcut, bool updateRepoInfo = false, RepositoryState repoInfo = null, NotifyProgressActionProgress reportProgress = null)
        {
            Dictionary<Guid, List<KeyInfo>> groups = new Dictionary<Guid, List<KeyInfo>>();
            List<KeyInfo> oldKeyList = new List<KeyInfo>();
            // A missing ServerVersion yields null, and null compares as lower than 9.0.1. So
            // "9.0.0" or no version sends every entry down the single-download path, while "9.0.1"
            // enables grouping.
            Version version = manifest.ServerVersion?.Version();
            if (version >= new Version("9.0.1"))
            {
                foreach (KeyInfo keyInfo in manifest.KeyInfos.Values)
                {
                    // Entries whose key yields no ID fall back to a single download even on newer
                    // servers.
                    var checksumId = GetIDFromChecksum(keyInfo.Key);
                    if (checksumId == null)
                    {
                        oldKeyList.Add(keyInfo);
                        continue;
                    }
                    if (!groups.TryGetValue(checksumId.Value, out var newKeyList))
                    {
                        // Creates the group list on first sight of an ID, so every group holds at
                        // least one entry, which GetPagesByZip relies on.
                        groups[checksumId.Value] = newKeyList = new List<KeyInfo>();
                    }
                    newKeyList.Add(keyInfo);
                }
            }
            else
            {
                oldKeyList.AddRange(manifest.KeyInfos.Values);
            }

            try
            {
                // Up to 20 downloads run at once. Parallel.ForEach blocks, so all single entries
                // finish before any zip group starts.
                Parallel.ForEach(oldKeyList, new ParallelOptions { MaxDegreeOfParallelism = 20 }, x =>
                {
                    GetSpecArchiveEntry(store, x, updateRepoInfo ? repoInfo : null);
                });

                if (groups.Count > 0)
                {
                    PerformanceExtensions.PerformanceLog();
                    Parallel.ForEach(groups, new ParallelOptions { MaxDegreeOfParallelism = 20 }, x =>
                    {
                        // The repo info is forwarded only when the caller asked for updates, as in
                        // the single-entry loop.
                        GetPagesByZip(login, store, shortcut, x.Key, x.Value, updateRepoInfo ? repoInfo : null);
                    });
                    PerformanceExtensions.RecordPerformanceLog();
                }
            }
            catch (AggregateException ex)
            {
                // Callers get the first inner exception rather than the AggregateException; other
                // parallel failures are not reported.
                var innerEx = ex.InnerException ?? ex;
                LogAndLeaveTracesService.LeaveTrace("ValderoError: " + innerEx.Message);
                throw innerEx;
            }
            finally
            {
                // Saving in finally persists whatever entries were written before a failure.
                store.Save();
            }
        }

        /// <summary>
        /// Downloads one entry into a pooled stream and writes it under its entry path. When repo
        /// info is given, it also writes the same bytes under the JSON and zip checksum paths and
        /// records the entry's checksum.
        /// </summary>
        private static void GetSpecArchiveEntry(ISpecStorage store, KeyInfo keyinfo, RepositoryState currentRepoInfo = null)
        {
            bool noRepoInfo = currentRepoInfo == null;
            var entryPath = new EntryPath(GetEntryPath(keyinfo.Path));
            var jsonPath = new EntryPath(GetChecksumPathByJson(keyinfo.Path));
            var zipPath = new EntryPath(GetChecksumPathByZip(keyinfo.Path));

            using (var downloadStream = PerformanceExtensions.StreamManager().GetStream())
            {
                // A failed download throws a DownloadFailed ServiceException with an empty
                // message, which stops this entry before anything is written.
                if (!WebUtility.TryToDownload(keyinfo.Url, downloadStream, null, false, null, 5, 200))
                {
                    string msg = "";
                    throw new ServiceException(ValderoErrorType.DownloadFailed, msg, null, "");
                }

                // One timestamp is shared by all copies of this entry so they carry the same write
                // time.
                DateTime writeTime = DateTime.Now;
                using (var stream = store.SaveEntry(entryPath, writeTime))
                {
                    downloadStream.CopyTo(stream);
                }

                if (!noRepoInfo)
                {
                    // Each copy leaves the stream at its end, so it is rewound before every
                    // further copy; without this the later entries would be empty.
                    downloadStream.Seek(0L, SeekOrigin.Begin);
                    using (var stream = store.SaveEntry(jsonPath, writeTime))
                    {
                        downloadStream.CopyTo(stream);
                    }

                    downloadStream.Seek(0L, SeekOrigin.Begin);
                    using (var stream = store.SaveEntry(zipPath, writeTime))
                    {
                        downloadStream.CopyTo(stream);
                    }

                    currentRepoInfo.GetRepoInfo().UpdateChecksum((EntryPath)keyinfo.Path, keyinfo.Checksum);
                }
            }

            // The URL is cleared only after a successful download; a thrown exception skips this
            // and leaves it set.
            keyinfo.Url = null;
        }

        /// <summary>
        /// Fetches a whole group of pages as one zip and hands the response to ExtractPagesZip. The
        /// revision comes from the first entry, so the list must not be empty. In the URL, the
        /// projects segment is ServiceArea, the key parameter is the shortcut, and the ids
        /// parameter is the group ID.
        /// </summary>
        private static void GetPagesByZip(IInternetLogin login, ISpecStorage store, string shortcut, Guid key, List<KeyInfo> keyinfos, RepositoryState currentRepoInfo = null)
        {
            var revision = keyinfos[0].Revision;
            var url = string.Format("{0}/api/projects/{1}/files/pages/zip?key={2}&$revision={3}&action=none&ids={4}", login.Host, ServiceArea, shortcut, revision, key.ToString());

            DateTime writeTime = DateTime.Now;
            // ExtractPagesZip runs inside the download callback with the shared write time. A
            // false result from TryToDownload becomes a DownloadFailed exception.
            if (!WebUtility.TryToDownload(url, null, x =>
            {
                ExtractPagesZip(x, store, keyinfos, currentRepoInfo, writeTime);
            }, false, login, 5, 200))
            {
                string msg = "";
                throw new ServiceException(ValderoErrorType.DownloadFailed, msg, null, "");
            }
        }

    }
}
