/*
 * Resolves a ValdeRo server configuration, logs in, builds server URLs, syncs an autogen manifest
 * into a cache file, creates a tracked project by downloading its files, and rebuilds key-info
 * dictionaries when a provider is removed. Instance state centres on TrackingProvider, which
 * SetProvider or CreateValdeRoProject sets and Reset clears. Members such as GetValdeRoDomain,
 * SetValdeRoServerFromPackage and DeleteProvider dereference it, so one of those setters must run
 * first. An explicit ValdeRoServer takes precedence over the credential stored on the provider.
 * Static helpers build "/"-joined paths and prefixed path arrays for cache, group and
 * local-storage keys.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Quaratia.HttpHelp;
using Quaratia.International;
using Quaratia.IO;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage.RevisionTracking;
using Newtonsoft.Json;
using Quaratia.Utils;
using S2p;

namespace Quaratia.ValdeRo.Core
{
    public partial class ValdeRo
    {
        /// <summary>
        /// Marker path segments; GetKeyList drops every segment up to and including the first one
        /// found here.
        /// </summary>
        public static readonly string[] FileLocations;
        private static readonly object LoginLock;
        private static Task<bool> _sharedLoginTask;
        private static readonly object SharedLock;
        private static readonly Dictionary<string, Pair<byte[], DateTime>?> ChecksumCache;
        private static readonly ConcurrentDictionary<string, PreUploadInfo> PreUploadInfos;

        private readonly NamedEventSource<RevisionProviderMessageEventArgs> _messageEvent;
        private bool _isDisposed;
        private bool _isChecking;
        private Task<bool> _loginTask;
        private readonly NamedEventSource<ValueEventArgs<int>> _progressEvent;
        private int _messageDelay;
        private bool? _isCloud;

        public ValdeRo()
        {
            _messageEvent = new NamedEventSource<RevisionProviderMessageEventArgs>();
            _progressEvent = new NamedEventSource<ValueEventArgs<int>>();
            _messageDelay = 30000;
        }

        private RevisionTrackingProvider _provider;

        /// <summary>
        /// A null value means no project is attached; IsLoggedIn reads nothing else.
        /// </summary>
        private RevisionTrackingProvider TrackingProvider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public ProviderConfiguration Provider
        {
            // Null when no tracking provider is set, so callers of Provider must handle null.
            get { return TrackingProvider?.GetProvider(); }
        }

        private ValdeRoConfiguration _valdeRoServer;

        public virtual ValdeRoConfiguration ValdeRoServer
        {
            get { return _valdeRoServer; }
            set { _valdeRoServer = value; }
        }

        public string GetValdeRoDomain()
        {
            // Needs a tracking provider; with none set, this access throws NullReferenceException.
            return TrackingProvider.GetProvider().ValdeRoServer;
        }

        public ValdeRoConfiguration CheckValdeRoConfiguration()
        {
            // An explicitly assigned server wins; otherwise the credential saved under the
            // provider's default shortcut is loaded, and the result is null when there is no
            // provider either.
            var valdeRoServer = ValdeRoServer;
            if (valdeRoServer != null)
            {
                return valdeRoServer;
            }

            var provider = Provider;
            return provider?.LoadCredentialFromDefaultShortcut();
        }

        public bool Login(bool includeClassic = true)
        {
            // Resolves the configuration first, so an explicitly assigned ValdeRoServer is what
            // gets logged in.
            return Login(CheckValdeRoConfiguration(), includeClassic);
        }

        /// <summary>
        /// The server argument is typed object and cast inside the method. A non-null value that is
        /// not an ValdeRoConfiguration throws InvalidCastException.
        /// </summary>
        private static bool Login(object valdeRoServer, bool includeClassic)
        {
            // An already authenticated configuration returns true without contacting anything;
            // when includeClassic is false, no further login is attempted.
            if (valdeRoServer != null && ((ValdeRoConfiguration)valdeRoServer).IsAuthenticated())
            {
                return true;
            }

            if (!includeClassic)
            {
                return false;
            }

            // With no configuration at all, the default Quaratia login provider is used instead.
            var loginProvider = valdeRoServer ?? QuaratiaLoginProvider.Get(LoginType.Quaratia);

            // Either the given configuration or the default provider goes to LoginWith, and its
            // result is the login result.
            return LoginWith(loginProvider);
        }

        public bool Login(out string valdeRoWarningMessage)
        {
            return Login(CheckValdeRoConfiguration(), out valdeRoWarningMessage);
        }

        public static bool Login(object valdeRoServer, out string valdeRoWarningMessage)
        {
            // This overload does not authenticate; it only compares versions. A null argument
            // passes the cast but throws on the HasServerVersion call.
            var valdeRoConfiguration = (ValdeRoConfiguration)valdeRoServer;
            if (!valdeRoConfiguration.HasServerVersion())
            {
                valdeRoWarningMessage = "";
                return true;
            }

            // A server reporting no version counts as supported. With a version, it must be at
            // least the current product version: an equal version gives true and an empty message,
            // and a lower one gives false with the FileTooNew message.
            var isSupported = valdeRoConfiguration.GetServerVersion() >= ProductVersion.GetCurrent();
            valdeRoWarningMessage = isSupported
                ? ""
                : ValdeRoErrorMessages.GetMessage(ValderoErrorType.FileTooNew, "", "");
            return isSupported;
        }

        public void Reset()
        {
            TrackingProvider = null;
        }

        public void SetProvider(StorageFile provider)
        {
            TrackingProvider = CreateProvider(provider);
        }

        public bool IsLoggedIn
        {
            // True as soon as a provider exists, even if no server authentication has happened.
            get { return TrackingProvider != null; }
        }

        public static string GetPath(object path)
        {
            // Joins segments with "/", so {"a","b"} becomes "a/b"; SplitPath reverses it.
            return string.Join("/", (IEnumerable<string>)path);
        }

        public static string[] SplitPath(object p)
        {
            // StringSplitOptions.None keeps empty segments, so "a//b" splits into {"a","","b"}.
            return ((string)p).Split(new[] { '/' }, StringSplitOptions.None);
        }


        public event MessageHandler Message
        {
            add => _messageEvent.Add(value, true);
            remove => _messageEvent.Remove(value);
        }


        protected void OnMessage(RevisionProviderMessageEventArgs e)
        {
            // After disposal, messages are dropped silently instead of reaching subscribers.
            if (_isDisposed)
            {
                return;
            }

            _messageEvent.Invoke(this, e);
        }

        public OperationTimer GetReportMessageTimer()
        {
            // The disposed flag is a bool, so the timer gets its value at the moment of the call,
            // not later changes.
            return OperationTimer.Start(new Func<bool>(CheckMessageDelay), _isDisposed);
        }

        private void ReportProgress()
        {
            // Sends a progress-type message with empty text; CreateValdeRoProject passes this as
            // the download progress callback.
            OnMessage(new RevisionProviderMessageEventArgs(
                new RevisionProviderMessage(ProviderMessageType.ProgressMessage, "")));
        }

        /// <summary>
        /// XORs each of the 16 bytes of guid with the byte at the same position in key; i and pos
        /// advance together. For example, 0x0F ^ 0xFF gives 0xF0. Applying it twice with the same
        /// key restores the original bytes.
        /// </summary>
        private static string TransformGuid(Guid guid, Guid key)
        {
            var src = guid.ToByteArray();
            var array = new byte[16];
            var pos = 0;
            var bytes = key.ToByteArray();
            for (var i = 0; pos < array.Length; i++, pos++)
            {
                array[pos] = (byte)(src[pos] ^ bytes[i]);
            }

            return new Guid(array).ToString();
        }

        public Task<AutoGenInfo> CheckAutoGeneratedParameters()
        {
            // Returns null rather than a task when there is no provider, when the configuration is
            // not already authenticated (Login(false) never falls back to classic login), or when
            // the shortcut is empty. Callers must check for null.
            if (Provider != null && Login(false) &&
                !string.IsNullOrEmpty(Provider.Shortcut))
            {
                // The lookup runs on the thread pool; the caller awaits or polls the returned
                // task.
                var task = Task<AutoGenInfo>.Factory.StartNew(GetAutoGeneratedInfoTask);
                return task;
            }

            return null;
        }

        private static AutoGenInfo GetAutoGeneratedInfoRequest(object webRequest, object valdeRoServer)
        {
            var ag = new AutoGenInfo();

            var httpWebRequest = (HttpWebRequest)webRequest;
            // A container is created when missing so ApplyApiVersioning has somewhere to place its
            // cookies before the request is sent.
            httpWebRequest.CookieContainer ??= new CookieContainer();

            ValdeRoServerClient.ApplyApiVersioning(httpWebRequest.CookieContainer, valdeRoServer);

            using var response = httpWebRequest.GetResponse();
            using var stream = response.GetResponseStream();

            if (stream == null) return ag;
            var responseObject =
                JsonConvert.DeserializeObject<ResponseObject<Dictionary<string, object>>>(new StreamReader(stream)
                    .ReadToEnd());

            // A null stream or missing data yields a default AutoGenInfo. Otherwise all four keys
            // must be present, because the dictionary indexer throws on a missing key.
            if (!(responseObject?.data is { } data)) return ag;
            // IsUserOnly is cast directly and throws if the value is not a bool; the string fields
            // use "as" and become null on a type mismatch.
            ag.IsUserOnly = (bool)data["IsUserOnly"];
            ag.AutoGenUrl = data["AutoGenUrl"] as string;
            ag.ProjectName = data["ProjectName"] as string;
            ag.WorkspaceName = data["WorkspaceName"] as string;

            return ag;
        }

        public bool SetValdeRoServerFromPackage(ValdeRoConfiguration a, out string warningMsg)
        {
            warningMsg = "";

            // Validates the candidate configuration against the current project's shortcut before
            // anything is stored.
            var response = GetJsonInfo(a, TrackingProvider.GetProvider().Shortcut);

            if (!response.success)
            {
                // A server-supplied error text is preferred; otherwise a message is built from the
                // error type. On this path nothing is written to the provider.
                warningMsg = response.errorMessage ??
                             ValdeRoErrorMessages.GetMessage(response.ErrorType, "",
                                 TrackingProvider.GetProvider().Shortcut);
                return false;
            }

            // Host, login email and the full configuration are stored on the provider, then
            // persisted by Save.
            TrackingProvider.GetProvider().ValdeRoServer = a.Host;
            TrackingProvider.GetProvider().ValdeRoLoginEmail = a.Email;
            TrackingProvider.GetProvider().SetValdeRoServerConfiguration(a);
            TrackingProvider.GetProvider().Save();
            return true;
        }

        public string BaseURL
        {
            // For host "H" and shortcut "abc" this gives "H/abc/". It throws if either the
            // configuration or Provider is null.
            get { return CheckValdeRoConfiguration().Host + "/" + Provider.Shortcut + "/"; }
        }

        public string ProjectURL
        {
            get { return CheckValdeRoConfiguration().Host + "/" + Provider.Shortcut + HttpActions.HttpUrlFrameMain; }
        }

        public string ShortcutURL
        {
            get { return CheckValdeRoConfiguration().Host + HttpActions.HttpUrlShortcutPrefix + Provider.Shortcut; }
        }

        public void CheckForNewerRevision(Guid projectId, DateTime? revisionTime)
        {
        }

        private static RevisionTrackingProvider CreateProvider(object providerInfo)
        {
            // A non-StorageFile argument throws InvalidCastException; the loaded credential's
            // return value is not kept here.
            var trackingProvider = new RevisionTrackingProvider((StorageFile)providerInfo);

            trackingProvider.CreateProvider();
            trackingProvider.GetProvider().LoadCredentialFromDefaultShortcut();

            return trackingProvider;
        }

        public static bool DownloadAutoGenInfo(object valdeRoServer, object shortcut, object cachePath,
            bool includeClassic, out string message, out string errorMessage)
        {
            message = "";
            errorMessage = "";
            try
            {
                // The using declaration disposes the cache storage on every return path, including
                // the catch.
                using var cache = new StorageFile(File.Create((string)cachePath), AccessMode.ReadWrite, false);
                // Login happens before any request; on failure both messages stay empty.
                if (!Login(valdeRoServer, includeClassic)) return false;
                var manifestNames = new[] { ".autogen" };
                Manifest localFileList;
                if (cache.HaveFile(manifestNames, false))
                {
                    localFileList = RevisionTrackingProvider.GetManifest(manifestNames, cache);
                }
                else
                {
                    localFileList = null;
                }


                var nameValueItems = new Dictionary<string, string>();
                nameValueItems.Add(ApiConstants.ApiKey, (string)shortcut);
                nameValueItems.Add(ApiConstants.Token, ((ValdeRoConfiguration)valdeRoServer).Token);
                // With no local manifest, the request sends NullRevision and an out-of-date flag
                // of true. A local revision 5 that is current would send "5" and "False".
                nameValueItems.Add(ApiConstants.InRevision,
                    localFileList?.Revision.ToString() ?? ApiConstants.NullRevision);
                nameValueItems.Add(ApiConstants.IsOutDate,
                    (localFileList?.OutDate ?? true).ToString());
                nameValueItems.Add(ApiConstants.UseGzip,
                    true.ToString());

                var httpResult =
                    ValdeRoServerClient.ValdeRoHttpCall<
                        Pair<Manifest, string>?>(ApiConstants.AutoGenGetManifestFile, nameValueItems,
                        valdeRoServer, HttpMethods.HttpPostMethod, includeClassic, true, false, null, false, null);

                // A failed call or an empty payload returns the client's message and false.
                if (!httpResult.success || !httpResult.Payload.HasValue)
                {
                    message = httpResult.message;
                    return false;
                }

                var result = httpResult.Payload.Value;
                var remoteFileList = result.First;
                errorMessage = result.Second;
                // A null remote manifest counts as success with nothing changed, though
                // errorMessage may still hold server text.
                if (remoteFileList == null)
                {
                    return true;
                }

                if (localFileList != null)
                {
                    // Same revision and not flagged out of date means the cache is current, so
                    // nothing is changed or rewritten.
                    if (remoteFileList.Revision == localFileList.Revision && !localFileList.OutDate)
                    {
                        return true;
                    }

                    ComputeDiff(cache, remoteFileList, localFileList);

                    // Paths listed locally but absent from the remote manifest are deleted from
                    // the cache.
                    foreach (var ii in localFileList.Paths.ExceptPaths(remoteFileList.Paths))
                    {
                        cache.Delete(ii, false);
                    }
                }
                else
                {
                    // Without a local manifest, every file in the remote manifest is downloaded,
                    // with no tracking provider or progress callback.
                    DownloadFiles(valdeRoServer, remoteFileList, cache, shortcut, false, null, null);
                }

                // The manifest is written last, so it records the new revision only after the
                // files have been updated.
                RevisionTrackingProvider.WriteManifest(remoteFileList, manifestNames, cache);
                return true;
            }
            catch (Exception e)
            {
                // A ValdeRoHttpException message always replaces message. Other exceptions fill it
                // only if it is still empty, using the inner message of an AggregateException when
                // there is one.
                if (e is ValdeRoHttpException exception)
                    message = exception.Message;
                else if (string.IsNullOrEmpty(message))
                {
                    message = e is AggregateException exception1 ? exception1.InnerException?.Message ?? e.Message : e.Message;
                }

                return false;
            }
        }

        public void CreateValdeRoProject(StorageFile hard, ValdeRoConfiguration valdeRoServer = null,
            string shortcut = null)
        {
            // Both the server and the shortcut are required; a missing one throws before any state
            // changes.
            if (valdeRoServer == null || shortcut == null)
            {
                throw new Exception(Resources.GetString(Resources.HttpCallReturnNull));
            }

            // The server is set temporarily so that CheckValdeRoConfiguration uses it during
            // creation, and it is cleared at the end.
            ValdeRoServer = valdeRoServer;
            var manifest = CreateRevisionTracking(true, valdeRoServer, shortcut, ApiConstants.NullRevision);

            // A null manifest returns early. In that case ValdeRoServer stays set and no provider
            // is created.
            if (manifest == null)
            {
                return;
            }

            // The list, history and filter are built from the manifest before the provider is
            // assigned. DownloadFiles then reads its cache storage and receives it for tracking.
            var trackingProvider = new RevisionTrackingProvider(hard);
            trackingProvider.CreateInitialList(manifest);
            trackingProvider.GenInitialHistory(manifest);
            trackingProvider.UpdateFilter(manifest);
            TrackingProvider = trackingProvider;

            DownloadFiles(valdeRoServer, manifest, TrackingProvider.GetCacheStorage(), shortcut, true,
                TrackingProvider, ReportProgress);

            // A fresh random project id is assigned on every creation.
            TrackingProvider.GetProvider().SetProjectId(Guid.NewGuid());
            TrackingProvider.GetProvider().Shortcut = shortcut;
            TrackingProvider.GetProvider().ValdeRoServer = valdeRoServer.Host;
            TrackingProvider.GetProvider().ValdeRoLoginEmail = valdeRoServer.Email;
            TrackingProvider.GetProvider().Save();
            TrackingProvider.SaveTrackingData();
            TrackingProvider.GetProvider().SetValdeRoServerConfiguration(valdeRoServer);
            // Clearing the server makes later CheckValdeRoConfiguration calls fall back to the
            // credential saved on the provider.
            ValdeRoServer = null;
        }

        public void DeleteProvider(StorageFile hard)
        {
            // The same two-step rebuild runs on both the cache and the local tracking data.
            // UpdateFilter(null) runs between them, and one save follows.
            TrackingProvider.GetCacheTrackingData().KeyInfos.Remove(RevisionTrackingProvider.ProjectInfoKey);
            TrackingProvider.GetCacheTrackingData().KeyInfos =
                DeleteKeyInfoFromDictionary(TrackingProvider.GetCacheTrackingData().KeyInfos,
                    ApiConstants.ValdeRoCacheGroupStart, hard);
            TrackingProvider.UpdateFilter(null);
            TrackingProvider.GetLocalTrackingData().KeyInfos.Remove(RevisionTrackingProvider.ProjectInfoKey);
            TrackingProvider.GetLocalTrackingData().KeyInfos =
                DeleteKeyInfoFromDictionary(TrackingProvider.GetLocalTrackingData().KeyInfos,
                    ApiConstants.LocalStorageProjectInfo, hard);
            TrackingProvider.SaveTrackingData();
        }

        private Dictionary<string, KeyInfo> DeleteKeyInfoFromDictionary(Dictionary<string, KeyInfo> keyInfos,
            string prefix, StorageFile hard)
        {
            var newKeyInfos = new Dictionary<string, KeyInfo>();
            // Entries are grouped by the Guid that GetId returns for each key.
            foreach (var keyGroup in from info in keyInfos.Values
                                     let key = GetId(info.Key)
                                     group info by key)
            {
                // Entries whose id is Guid.Empty are copied unchanged under their original keys.
                if (keyGroup.Key == Guid.Empty)
                {
                    newKeyInfos.AddRange(
                        from info in keyGroup select new KeyValuePair<string, KeyInfo>(info.Key, info));
                    continue;
                }

                // Each non-empty group collapses into one entry whose key is
                // prefix/id/ProjectInfoFileName after GetKeyList trimming. Its checksum is read
                // from hard, and its revision comes from the group's first entry.
                var keyParts = new[]
                {
                    prefix, keyGroup.Key.ToString("D"), RevisionTrackingProvider.ProjectInfoFileName
                };
                var keyList = GetKeyList(keyParts);
                var checksum = GetPartChecksum(keyParts, hard);

                var keyInfo = new KeyInfo { Key = GetPath(keyList), Checksum = checksum };
                var keyInfo2 = keyGroup.First();
                keyInfo.Revision = keyInfo2.Revision;

                newKeyInfos.Add(keyInfo.Key, keyInfo);
            }

            return newKeyInfos;
        }

        /// <summary>
        /// Intersect yields matches in the order of parts, so the cut is at the earliest marker.
        /// With "loc" in FileLocations, {"x","loc","a","b"} becomes {"a","b"}; a marker in last
        /// place gives an empty array, and no marker returns the input array itself.
        /// </summary>
        public static string[] GetKeyList(object e)
        {
            var parts = (string[])e;
            var ee = parts.Intersect(FileLocations);
            var pos = 0;
            if (ee.Any())
            {
                pos = Array.IndexOf(parts, ee.First());
                var ret = new string[parts.Length - (pos + 1)];
                Array.Copy(parts, pos + 1, ret, 0, ret.Length);
                return ret;
            }

            return parts;
        }

        /// <summary>
        /// Prepends a to the segments, so ("p", {"a","b"}) gives {"p","a","b"}; the three wrappers
        /// below differ only in that prefix.
        /// </summary>
        private static string[] GetLocalCachePath(object a, object b)
        {
            var ret = new string[((string[])b).Length + 1];
            ret[0] = (string)a;
            Array.Copy((string[])b, 0, ret, 1, ((string[])b).Length);
            return ret;
        }

        public static string[] GetValdeRoCachePath(object a)
        {
            return GetLocalCachePath(ApiConstants.ValdeRoCacheGroupStart, a);
        }

        public static string[] GetValdeRoGroupStart(object a)
        {
            return GetLocalCachePath(RevisionTrackingProvider.ValdeRoGroupStart, a);
        }

        public static string[] GetLocalStoragePath(object a)
        {
            return GetLocalCachePath(ApiConstants.LocalStorageProjectInfo, a);
        }
    }
}
