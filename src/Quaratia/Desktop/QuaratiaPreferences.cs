/*
 * Exposes application preferences as static typed properties over a string key-value preference
 * store, which is fetched from the auth service on every access. Values are stored as text:
 * booleans through ToString, enums as integer text. Getters supply a default when a key is absent.
 * Server logins are kept as semicolon-separated records under "PreviousServer" plus an index.
 * GetServer reads them back, first copying legacy "Server" records over, and writes a fresh
 * default record when an index has none. Each saved record raises PreviousServersChanged unless
 * modifyingServer marks a batch, which raises one event at its end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml;
using System.Xml.XPath;
using Quaratia.Core.Hosts;
using Quaratia.Core.IO;
using Quaratia.Core.Licensing;
using Quaratia.Core.Network;
using Quaratia.Core.URL;
using Quaratia.Desktop.API;
using Quaratia.Desktop.Application;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Configuration.Default;
using Quaratia.Platform.Network;
using Quaratia.Platform.Network.HTTP;
using Quaratia.Platform.Network.HTTP.Extension;
using Quaratia.Platform.OS;
using Quaratia.Platform.Log;
using Quaratia.Platform.Security.Cryptography;
using Quaratia.Platform.Sharing;
using Quaratia.Platform.UserAgent;
using UrlReference = Quaratia.Core.Network.UrlReference;

namespace Quaratia.Desktop
{
    /// <summary>
    ///     Shared Application settings
    /// </summary>
    public abstract partial class QuaratiaPreferences
    {
        #region Global

        public static readonly string[] KnownIds;

        /// <summary>
        /// Starts true so the first GetServer call runs legacy migration. MigrateLegacyServers
        /// returns early without clearing it when the ServersMigrated key exists, so every later
        /// GetServer repeats that key check.
        /// </summary>
        private static bool migrationPending = true;
        /// <summary>
        /// While true, SaveServer writes records without raising its per-index change event.
        /// UpdateServersList and MigrateLegacyServers set it around their loops.
        /// </summary>
        private static bool modifyingServer;
        /// <summary>
        /// Holds the subscribers of PreviousServersChanged. RaiseServersChanged invokes them
        /// through the auth service's Dispatch.
        /// </summary>
        private static readonly WeakEventCollection<ServersChangedEventArgs> serversChangedHandlers = new WeakEventCollection<ServersChangedEventArgs>();
        /// <summary>
        /// Both fields are read only after RunOneTimeOperations. FirstRunDate calls .Value, so it
        /// throws if firstRunDate is still null at that point.
        /// </summary>
        private static bool isFirstRun;
        private static long? firstRunDate;

        /// <summary>
        /// Resolved on every access rather than cached, so each getter and setter works on whatever
        /// store the auth service returns at that moment.
        /// </summary>
        private static PreferenceStore Store => ApplicationServiceManager.AuthService.GetPreferenceStore();

        /// <summary>
        /// Returns defaultValue both when the key is missing and when parsing fails. For example, a
        /// stored "abc" read with int.TryParse and a default of 15 yields 15 instead of throwing.
        /// </summary>
        private static T GetValue<T>(string key, TryParseHandler<T> parser, T defaultValue = default)
        {
            string value = Store[key];
            if (value == null)
            {
                return defaultValue;
            }

            if (!parser(value, out T result))
            {
                return defaultValue;
            }
            return result;
        }

        public static string AppTemporaryPath => Store[nameof(AppTemporaryPath)];

        public static bool DeleteIntermediateFiles
        {
            // Defaults to true. Any stored text other than exactly "False" reads as true,
            // including a missing key and a lowercase "false", because the comparison is ordinal
            // and case-sensitive.
            get { return Store[nameof(DeleteIntermediateFiles)] != bool.FalseString; }
            set { Store[nameof(DeleteIntermediateFiles)] = value.ToString(); }
        }

        public static bool ExpandCallouts
        {
            get { return Store[nameof(ExpandCallouts)] != bool.FalseString; }
            set { Store[nameof(ExpandCallouts)] = value.ToString(); }
        }

        public static bool ProcessPDGenvData
        {
            // A missing key reads as true. Otherwise bool.Parse accepts "true"/"false" in any case
            // and throws FormatException on other text.
            get { return Store[nameof(ProcessPDGenvData)] == null || bool.Parse(Store[nameof(ProcessPDGenvData)]); }
            set { Store[nameof(ProcessPDGenvData)] = value.ToString(); }
        }

        public static int PublishTimeOut
        {
            // Defaults to 15 when absent. int.Parse throws on non-numeric stored text.
            get { return Store[nameof(PublishTimeOut)] != null ? int.Parse(Store[nameof(PublishTimeOut)]) : 15; }
            set { Store[nameof(PublishTimeOut)] = value.ToString(); }
        }

        public static bool EnableDiagnostics
        {
            // Unlike the default-true flags, only the exact text "True" reads as true. Absent or
            // any other text reads false.
            get { return Store[nameof(EnableDiagnostics)] != null && Store[nameof(EnableDiagnostics)].Equals(bool.TrueString); }
            set { Store[nameof(EnableDiagnostics)] = value.ToString(); }
        }

        public static string UpdateInfoAPIHost
        {
            // Absent string preferences read as an empty string, never null, so callers can use
            // them without null checks.
            get { return Store[nameof(UpdateInfoAPIHost)] ?? ""; }
            set { Store[nameof(UpdateInfoAPIHost)] = value; }
        }

        public static string LastWebPublishHost
        {
            get { return Store[nameof(LastWebPublishHost)] ?? ""; }
            set { Store[nameof(LastWebPublishHost)] = value; }
        }

        public static string LastPublishPath
        {
            get { return Store[nameof(LastPublishPath)] ?? ""; }
            set { Store[nameof(LastPublishPath)] = value; }
        }

        public static string LastDesignFileName
        {
            get { return Store[nameof(LastDesignFileName)] ?? ""; }
            set { Store[nameof(LastDesignFileName)] = value; }
        }

        public static long LastDesignFileSize
        {
            // Defaults to 0 when nothing has been stored.
            get { return Store[nameof(LastDesignFileSize)] != null ? long.Parse(Store[nameof(LastDesignFileSize)]) : 0; }
            set { Store[nameof(LastDesignFileSize)] = value.ToString(); }
        }

        public static bool IsIosBrowserInstalled
        {
            // Defaults to false when absent. Once any value is stored, everything except exactly
            // "False" reads true.
            get { return Store[nameof(IsIosBrowserInstalled)] != null && Store[nameof(IsIosBrowserInstalled)] != bool.FalseString; }
            set { Store[nameof(IsIosBrowserInstalled)] = value.ToString(); }
        }

        public static int LastSelectedTabIndex
        {
            get { return Store[nameof(LastSelectedTabIndex)] != null ? int.Parse(Store[nameof(LastSelectedTabIndex)]) : 0; }
            set { Store[nameof(LastSelectedTabIndex)] = value.ToString(); }
        }

        public static string LastLoginEmail
        {
            get { return Store[nameof(LastLoginEmail)] ?? ""; }
            set { Store[nameof(LastLoginEmail)] = value; }
        }

        public static string LastExportFolder
        {
            get { return Store[nameof(LastExportFolder)] ?? ""; }
            set { Store[nameof(LastExportFolder)] = value; }
        }

        public static bool ChromeBrowserCheckedForInstallation
        {
            get { return Store[nameof(ChromeBrowserCheckedForInstallation)] != null && Store[nameof(ChromeBrowserCheckedForInstallation)] != bool.FalseString; }
            set { Store[nameof(ChromeBrowserCheckedForInstallation)] = value.ToString(); }
        }

        public static bool ShowStartupDialog
        {
            get { return Store[nameof(ShowStartupDialog)] != bool.FalseString; }
            set { Store[nameof(ShowStartupDialog)] = value.ToString(); }
        }

        public static string DefaultFontName
        {
            // Falls back to the DefaultSettings value only while the user has not stored a font
            // name.
            get { return Store[nameof(DefaultFontName)] ?? DefaultSettings.Instance.GetString("DefaultFontName"); }
            set { Store[nameof(DefaultFontName)] = value; }
        }

        public static bool ShowPageNotes
        {
            get { return Store[nameof(ShowPageNotes)] != bool.FalseString; }
            set { Store[nameof(ShowPageNotes)] = value.ToString(); }
        }

        public static int LastSelectedSettingsPage
        {
            get { return Store[nameof(LastSelectedSettingsPage)] != null ? int.Parse(Store[nameof(LastSelectedSettingsPage)]) : 0; }
            set { Store[nameof(LastSelectedSettingsPage)] = value.ToString(); }
        }

        public static int DefaultPortNumber
        {
            // Defaults to 1 when absent.
            get { return Store[nameof(DefaultPortNumber)] != null ? int.Parse(Store[nameof(DefaultPortNumber)]) : 1; }
            set { Store[nameof(DefaultPortNumber)] = value.ToString(); }
        }

        public static bool ValdeRoLinkWithoutSitemap
        {
            // Defaults to false when absent. A present value goes through bool.Parse, which throws
            // on non-boolean text.
            get { return Store[nameof(ValdeRoLinkWithoutSitemap)] != null && bool.Parse(Store[nameof(ValdeRoLinkWithoutSitemap)]); }
            set { Store[nameof(ValdeRoLinkWithoutSitemap)] = value.ToString(); }
        }

        public static Browser DefaultBrowser
        {
            get
            {
                // Stored as the enum's integer value. The cast does not check that the number is a
                // defined Browser member.
                return Store[nameof(DefaultBrowser)] != null
                    ? (Browser)int.Parse(Store[nameof(DefaultBrowser)])
                    : Browser.Default;
            }
            set
            {
                Store[nameof(DefaultBrowser)] = ((int)value).ToString();
            }
        }

        public static PrototypeViewOptions DefaultViewOption
        {
            get
            {
                return Store[nameof(DefaultViewOption)] != null
                    ? (PrototypeViewOptions)int.Parse(Store[nameof(DefaultViewOption)])
                    : PrototypeViewOptions.Default;
            }
            set
            {
                Store[nameof(DefaultViewOption)] = ((int)value).ToString();
            }
        }

        #region Mobile Preview

        public static Browser IOSBrowser
        {
            get
            {
                // Reads go through MapLegacyBrowser, so a stored Browser.None reads back as
                // Browser.Default. The setter still writes None if given it.
                return Store[nameof(IOSBrowser)] != null
                    ? MapLegacyBrowser(int.Parse(Store[nameof(IOSBrowser)]))
                    : Browser.Default;
            }
            set
            {
                Store[nameof(IOSBrowser)] = ((int)value).ToString();
            }
        }

        /// <summary>
        /// Converts a stored integer to Browser, turning None into Default and passing every other
        /// value through unchanged.
        /// </summary>
        private static Browser MapLegacyBrowser(int a)
        {
            var browser = (Browser)a;
            if (browser == Browser.None)
            {
                return Browser.Default;
            }
            return browser;
        }

        public static PrototypeViewOptions IOSViewOption
        {
            get
            {
                return Store[nameof(IOSViewOption)] != null
                    ? (PrototypeViewOptions)int.Parse(Store[nameof(IOSViewOption)])
                    : PrototypeViewOptions.Default;
            }
            set
            {
                Store[nameof(IOSViewOption)] = ((int)value).ToString();
            }
        }

        #endregion

        /// <summary>
        /// Replaces the saved server list with the specified servers.
        /// </summary>
        /// <param name="servers">The list of servers.</param>
        public static void UpdateServersList(IEnumerable<Server> servers)
        {
            // Suppresses per-record events for the batch. The finally block clears the flag and
            // raises one event with a null index even if a write throws.
            modifyingServer = true;
            try
            {
                // Clears every existing record first, so no stale entries remain at indices beyond
                // the new list. For example, with five records saved and three given, indices 3
                // and 4 are removed.
                foreach (var kv in Store.GetEntriesStartingWith("PreviousServer"))
                {
                    Store.Remove(kv.Key);
                }

                var serverList = servers.ToList();
                // Keeps the first server for each UniqueId and renumbers from 0 with no gaps.
                // GetServerCount depends on that, because it stops at the first missing index.
                var uniqueServers = serverList.GroupBy(login => login.UniqueId).Select(group => group.First()).ToList();

                for (int i = 0; i < uniqueServers.Count; i++)
                {
                    SaveServer(uniqueServers[i], i);
                }
            }
            finally
            {
                modifyingServer = false;
                RaiseServersChanged(new ServersChangedEventArgs(default(int?)));
            }
        }

        public static void RemoveServer(Server server)
        {
            // Deletes only this index's key. It does not renumber or raise an event, so a gap at
            // index k makes GetServerCount and GetRawServerEntries stop at k.
            Store.Remove("PreviousServer" + server.Index);
        }

        public static int GetServerCount()
        {
            int count = 0;
            // Counts contiguous records from index 0.
            while (Store["PreviousServer" + count] != null)
            {
                count++;
            }
            // Never returns less than 1, so Servers always yields at least index 0. With no
            // records, GetServer(0) then creates and saves a default server.
            return Math.Max(count, 1);
        }

        private static void MigrateLegacyServers()
        {
            if (Store["ServersMigrated"] != null)
            {
                return;
            }

            modifyingServer = true;
            int i = 0;
            // Walks contiguous legacy "Server" keys and rewrites each under "PreviousServer" at
            // the same index. The legacy keys themselves are left in place.
            while (Store["Server" + i] != null)
            {
                MigrateLegacyServer(i);
                i++;
            }
            modifyingServer = false;
            migrationPending = false;
        }

        private static void MigrateLegacyServer(int index)
        {
            var server = ReadLegacyServer(index);
            // Legacy entries that ReadLegacyServer cannot produce are skipped, leaving that index
            // without a new record.
            if (server == null)
            {
                return;
            }
            SaveServer(server, index);
        }

        public static IEnumerable<string> GetRawServerEntries()
        {
            // Unlike Servers, this yields nothing when no records exist and never creates or
            // migrates entries.
            for (int i = 0; Store["PreviousServer" + i] != null; i++)
            {
                yield return Store["PreviousServer" + i];
            }
        }

        public static IEnumerable<Server> Servers
        {
            get
            {
                // The count is taken once when enumeration starts. Each GetServer call inside may
                // write to the store, through migration or default creation.
                int count = GetServerCount();
                for (int i = 0; i < count; i++)
                {
                    yield return GetServer(i);
                }
            }
        }

        public static Server FirstServer => GetServer(0);

        public static Guid ActiveServerId
        {
            get
            {
                // Falls back to the first server's id when nothing is stored or the active
                // configuration disallows multiple servers. A stored value that is not a GUID
                // makes Guid.Parse throw.
                if (Store["ActiveServerId"] == null || !Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
                {
                    return FirstServer.UniqueId;
                }
                return Guid.Parse(Store["ActiveServerId"]);
            }
            private set
            {
                Store["ActiveServerId"] = value.ToString();
            }
        }

        public static Server GetServerByUserId(Guid userId, bool preferLoggedIn = false)
        {
            return FindServer(login => login.UserId == userId, preferLoggedIn);
        }

        public static IEnumerable<Server> GetServersByUserId(Guid userId)
        {
            return Servers.Where(l => l.UserId == userId);
        }

        public static Server GetServerById(Guid loginId)
        {
            return Servers.FirstOrDefault(login => login.UniqueId == loginId);
        }

        public static Server ActiveServer
        {
            get
            {
                // A stored id matching no current server also falls back to the first server.
                return Servers.FirstOrDefault(l => l.UniqueId == ActiveServerId) ?? FirstServer;
            }
            set
            {
                // Assigning null points the active id back at the first server.
                ActiveServerId = value != null ? value.UniqueId : FirstServer.UniqueId;
            }
        }

        public static int ActiveServerIndex => ActiveServer.Index;

        public static Server GetServerByUrl(string url, bool useShareHost = false, bool preferLoggedIn = false)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            var reference = new UrlReference(url);
            string host = !useShareHost || !IsShareHost(reference.Host)
                ? string.Concat(reference.Scheme, "://", reference.Host)
                : CloudHosts.Current.ShareHost;

            return FindServer(login => login.Host.Contains(host, StringComparison.OrdinalIgnoreCase)
                                       || host.Contains(login.Host, StringComparison.OrdinalIgnoreCase), preferLoggedIn);
        }

        /// <summary>
        /// Returns the first matching server. With preferLoggedIn it returns the first logged-in
        /// match, else the first match seen, and null when nothing matches.
        /// </summary>
        private static Server FindServer(Predicate<Server> filter, bool preferLoggedIn)
        {
            Server fallback = null;
            foreach (var server in Servers.Where(l => filter(l)))
            {
                if (!preferLoggedIn || server.IsLoggedIn)
                {
                    return server;
                }

                if (fallback == null)
                {
                    fallback = server;
                }
            }
            return fallback;
        }

        private static bool IsShareHost(string host)
        {
            return host.Contains("share.example", StringComparison.OrdinalIgnoreCase);
        }

        public static Server CreateServer(LoginType loginType = LoginType.Quaratia)
        {
            // The new server takes index GetServerCount() but is not saved. With no stored records
            // that count is 1, so the index is 1.
            return new Server(GetServerCount(), loginType, Guid.NewGuid());
        }

        public static (int, string[]) FindServerEntry(Guid uniqueId)
        {
            int count = GetServerCount();
            // Scans indices 0 through count inclusive. Missing records return null parts and are
            // skipped. A malformed id field makes Guid.Parse throw. Returns (-1, null) when no
            // record matches.
            for (int i = 0; i <= count; i++)
            {
                string[] parts = GetServerParts(i);
                if (parts != null && Guid.Parse(parts[1]) == uniqueId)
                {
                    return (i, parts);
                }
            }
            return (-1, null);
        }

        public static Server ReadLegacyServer(int index)
        {
            string previousServer = Store["Server" + index];
            if (previousServer == null)
            {
                return null;
            }

            // StringSplitOptions.None keeps empty fields, so positions stay fixed. Fields 0
            // through 4 must exist or indexing throws.
            var parts = previousServer.Split(";".AsArray(), StringSplitOptions.None);
            // Legacy records with "null" in the user id field get a fixed all-zero GUID string, so
            // the field parses as a GUID downstream.
            string userId = parts[2].Contains("null") ? "00000000-0000-0000-0000-000000000000" : parts[2];

            // Fields 5 (a boolean) and 6 are optional in legacy records and default to false and
            // null.
            return Server.FromLegacyEntry(index, parts[0], parts[1], userId, parts[3], parts[4],
                parts.Length > 5 && bool.Parse(parts[5]),
                parts.Length > 6 ? parts[6] : null);
        }

        public static Server GetServer(int index)
        {
            if (migrationPending)
            {
                MigrateLegacyServers();
            }

            var parts = GetServerParts(index);
            if (parts == null)
            {
                // An index with no record gets a new server on the default cloud host. It is saved
                // immediately and raises a change event unless a batch is in progress.
                var newServer = new Server(index, LoginType.Quaratia, Guid.NewGuid());
                newServer.Host = CloudHosts.Current.DefaultHost;
                SaveServer(newServer, index);
                return newServer;
            }

            // Field order mirrors the SaveServer format. Field 0 is the LoginType name, which
            // Enum.Parse reads back, and fields 0 through 6 are required.
            var server = new Server(index, (LoginType)Enum.Parse(typeof(LoginType), parts[0]), Guid.Parse(parts[1]))
            {
                UserId = new Guid(parts[2]),
                Email = parts[3],
                Host = parts[4],
                Password = parts[5],
                Token = parts[6]
            };

            // Records written with only seven fields leave Active and GroupId at the Server
            // defaults.
            if (parts.Length > 7)
            {
                server.Active = bool.Parse(parts[7]);
                // A record with exactly eight fields gets an empty GroupId.
                server.GroupId = parts.Length <= 8 ? "" : parts[8];
            }

            return server;
        }

        public static string[] GetServerParts(int index)
        {
            string previousServer = Store["PreviousServer" + index];
            if (previousServer == null)
            {
                return null;
            }
            return previousServer.Split(";".AsArray(), StringSplitOptions.None);
        }

        public static event EventHandler<ServersChangedEventArgs> PreviousServersChanged
        {
            // Subscriptions go into the weak collection rather than an ordinary delegate field.
            add { serversChangedHandlers.Add(value, true); }
            remove { serversChangedHandlers.Remove(value); }
        }

        private static void RaiseServersChanged(ServersChangedEventArgs args)
        {
            // Passes a null sender, and a null index for batch changes.
            ApplicationServiceManager.AuthService.Dispatch(() => serversChangedHandlers.Raise(null, args), true);
        }

        public static void SaveServer(Server server, int index)
        {
            // Deleted servers are never written. A warning with the current stack trace is logged
            // instead.
            if (server.Deleted)
            {
                Logger.Warn(string.Format("Tried to save a deleted server. {0}", new StackTrace()));
                return;
            }

            // Writes nine semicolon-separated fields in the order GetServer reads them. Active is
            // written as "True"/"False" for bool.Parse.
            Store["PreviousServer" + index] = string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8}",
                server.LoginType,
                server.UniqueId,
                server.UserId,
                server.Email,
                server.Host,
                server.Password,
                server.Token,
                server.Active,
                server.GroupId
                );

            // During a batch the caller raises a single event afterwards, so per-record events are
            // skipped here.
            if (modifyingServer)
            {
                return;
            }

            RaiseServersChanged(new ServersChangedEventArgs(index));
        }

        public static IEnumerable<string> GetProjectHistory(int historyLimit)
        {
            var historyList = new List<string>(historyLimit);
            // Slots are 1-based, "LastOpenFile1" through "LastOpenFileN". Empty slots are skipped
            // rather than ending the scan.
            for (int i = 1; i <= historyLimit; i++)
            {
                string storedVal = Store[string.Format("LastOpenFile{0}", i)];
                if (storedVal != null)
                {
                    // Team project entries are hidden, not deleted, when team projects are
                    // disabled.
                    if (!Quaratia.Platform.Configuration.Configurations.AllowTeamProjects
                        && storedVal.EndsWith(".rpteam"))
                    {
                        continue;
                    }

                    historyList.Add(storedVal);
                }
            }

            // On Windows, three cache locations are appended, duplicates are removed ignoring
            // case, and the result is capped at 20 regardless of historyLimit. If any step throws,
            // the list is returned as it stands, possibly including some of the appended paths.
            if (Platforms.Platform.IsWindows)
            {
                try
                {
                    historyList.Add(ApplicationServiceManager.Cache.GetCachePath().FormatProjectHistoryString());
                    historyList.Add(Path.Combine(ApplicationServiceManager.AuthService.GetCachePath(), "AxCloud").FormatProjectHistoryString());
                    historyList.Add(Path.Combine(ApplicationServiceManager.AuthService.GetCachePath(), "Renders").FormatProjectHistoryString());
                    return historyList.DistinctIgnoreCase().Take(20);
                }
                catch (Exception)
                {
                }
            }

            return historyList;
        }

        public static void SetProjectHistory(IEnumerable<String> projectHistory, int historyLimit)
        {
            var projectHistoryAsList = projectHistory.ToList();
            // Slot i takes list entry i-1, and slots past the list's end are removed. For example,
            // with a limit of 10 and three entries, slots 1 through 3 are written and 4 through 10
            // cleared. Entries beyond the limit are not stored.
            for (int i = 1; i <= historyLimit; i++)
            {
                string prefStoreName = string.Format("LastOpenFile{0}", i);
                if (i > projectHistoryAsList.Count) //Remove the old values
                {
                    if (Store[prefStoreName] != null)
                    {
                        Store.Remove(prefStoreName);
                    }
                    continue;
                }
                Store[prefStoreName] = projectHistoryAsList[i - 1];
            }
        }

        public static bool Locking
        {
            // Reflects the underlying store's lock state directly.
            get { return Store.IsLocked; }
        }

        public static bool IsFirstRun
        {
            get
            {
                // Runs the one-time operations on every read so the flag is populated before it is
                // returned.
                RunOneTimeOperations();
                return isFirstRun;
            }
        }

        public static long FirstRunDate
        {
            get
            {
                RunOneTimeOperations();
                return firstRunDate.Value;
            }
        }

        /// <summary>
        /// Write-only setters follow the same storage convention, text from ToString under the
        /// property name.
        /// </summary>
        public static bool HadChanceToActivate { set { Store[nameof(HadChanceToActivate)] = value.ToString(); } }

        public static long TrialStartDate { set { Store[nameof(TrialStartDate)] = value.ToString(); } }

        public static bool HasShownTrialEnd70 { set { Store[nameof(HasShownTrialEnd70)] = value.ToString(); } }

        public static bool HasShownSingleKeyPref { set { Store[nameof(HasShownSingleKeyPref)] = value.ToString(); } }

        public static bool HasShownTourPopUpDialog { set { Store[nameof(HasShownTourPopUpDialog)] = value.ToString(); } }

        public static string VersionAtLastPing
        {
            get
            {
                // Reading has a side effect: it returns the previously stored version and records
                // the current one. A second read in the same run returns the current version, and
                // the first read on a fresh store returns null.
                string previousVersion = Store[nameof(VersionAtLastPing)];
                Store[nameof(VersionAtLastPing)] = AssemblyVersion.CurrentVersion.ToString();
                return previousVersion;
            }
        }

        public static bool CheckForUpdate { set { Store[nameof(CheckForUpdate)] = value.ToString(); } }

        public static bool IncludeBetaChannelUpdates { set { Store[nameof(IncludeBetaChannelUpdates)] = value.ToString(); } }

        public static long LastLicenseUpdateTime { set { Store[nameof(LastLicenseUpdateTime)] = value.ToString(); } }

        public static long LicenseActivated { set { Store[nameof(LicenseActivated)] = value.ToString(); } }

        public static int CurrentLicenseGracePeriod { set { Store[nameof(CurrentLicenseGracePeriod)] = value.ToString(); } }

        public static long LastUpdateCheckTime { set { Store[nameof(LastUpdateCheckTime)] = value.ToString(); } }

        public static int LastUpdateShown { set { Store[nameof(LastUpdateShown)] = value.ToString(); } }

        public static long LastUpdateShownTime { set { Store[nameof(LastUpdateShownTime)] = value.ToString(); } }

        public static int LastUpdateSkipped { set { Store[nameof(LastUpdateSkipped)] = value.ToString(); } }

        public static long LastUpdateSkippedTime { set { Store[nameof(LastUpdateSkippedTime)] = value.ToString(); } }

        public static long DownloadUpdateTime { set { Store[nameof(DownloadUpdateTime)] = value.ToString(); } }

        public static bool CompletedGettingStarted { set { Store[nameof(CompletedGettingStarted)] = value.ToString(); } }

        public static bool HasShownScreenRecordingWarning { set { Store[nameof(HasShownScreenRecordingWarning)] = value.ToString(); } }
        #endregion

        /// <summary>
        /// Matches the shape of the framework TryParse methods, such as int.TryParse, so they can
        /// be passed to GetValue directly.
        /// </summary>
        private delegate bool TryParseHandler<T>(string input, out T output);
    }
}
