using System;
using System.Collections.Generic;
using System.Linq;
using Accounts;
using Quaratia.Platform;

namespace yUsD
{
    /// <summary>
    /// Build A's user settings: each setting is a string in the settings store of the platform
    /// services, stored under its own name. Build C's twin is ets.AppSettings, the readable one
    /// Quaratia.Desktop.QuaratiaPreferences.
    /// </summary>
    public static class YUs7
    {
        private const string ProjectHistoryKey = "LastOpenFile";

        private const string ServerKey = "PreviousServer";

        private const string ActiveServerKey = "ActiveServerId";

        private static bool modifyingServer;

        private static readonly lIy9.WeakEvent<yUsK.uUsu> serversChangedHandlers = new lIy9.WeakEvent<yUsK.uUsu>();

        private static bool isFirstRun;

        private static long? firstRunDate;

        /// <summary>
        /// The names of the settings stored here; the store copies them over from the settings of
        /// an older version.
        /// </summary>
        public static readonly string[] vUTG =
        {
            nameof(AppTemporaryPath), nameof(DefaultBrowser), nameof(DefaultViewOption), nameof(IOSBrowser),
            nameof(IOSViewOption), nameof(ShowStartupDialog), nameof(LastImportFolder), nameof(AutoSave),
            nameof(AutoSaveInterval), nameof(FirstRunDate), nameof(LastUpdateCheckTime), nameof(LastLicenseUpdateTime),
            nameof(HasShownTourPopUpDialog), nameof(HasShownSingleKeyPref), nameof(HasShownScreenRecordingWarning),
            nameof(CompletedGettingStarted), nameof(TrialStartDate), nameof(LastUpdateShown),
            nameof(LastUpdateShownTime), nameof(LastUpdateSkipped), nameof(LastUpdateSkippedTime),
            nameof(DownloadUpdateTime), nameof(RedemptionKeyFromServer), nameof(InstanceGuid),
            nameof(VersionAtLastPing), ActiveServerKey
        };

        private static zUTC.YUTD Store => B12G.C123.O127().GL2f();

        private delegate bool Parser<T>(string text, out T value);

        /// <summary>
        /// A missing value and one that does not parse both give defaultValue.
        /// </summary>
        private static T Get<T>(string name, Parser<T> parser, T defaultValue = default)
        {
            string text = Store[name];
            if (text == null || !parser(text, out T value))
                return defaultValue;
            return value;
        }

        public static string AppTemporaryPath => Store[nameof(AppTemporaryPath)];

        #region Browser and view options

        /// <summary>Stored as the enum's number.</summary>
        private static Browser DefaultBrowser
        {
            get => (Browser)Get<int>(nameof(DefaultBrowser), int.TryParse, (int)Browser.Default);
            set => Store[nameof(DefaultBrowser)] = ((int)value).ToString();
        }

        public static Browser VUH9() => DefaultBrowser;

        public static void RUHH(Browser value) => DefaultBrowser = value;

        private static PrototypeViewOptions DefaultViewOption
        {
            get => (PrototypeViewOptions)Get<int>(nameof(DefaultViewOption), int.TryParse, (int)PrototypeViewOptions.Default);
            set => Store[nameof(DefaultViewOption)] = ((int)value).ToString();
        }

        public static PrototypeViewOptions nUHj() => DefaultViewOption;

        public static void XUHb(PrototypeViewOptions value) => DefaultViewOption = value;

        /// <summary>
        /// The browser of the mobile preview; a stored None from older settings reads as Default.
        /// </summary>
        private static Browser IOSBrowser
        {
            get
            {
                Browser browser = (Browser)Get<int>(nameof(IOSBrowser), int.TryParse, (int)Browser.Default);
                return browser == Browser.None ? Browser.Default : browser;
            }
        }

        public static Browser SUHB() => IOSBrowser;

        private static PrototypeViewOptions IOSViewOption =>
            (PrototypeViewOptions)Get<int>(nameof(IOSViewOption), int.TryParse, (int)PrototypeViewOptions.Default);

        public static PrototypeViewOptions HUHG() => IOSViewOption;

        #endregion

        #region Program options

        /// <summary>Any stored text but the false text counts as true, so a missing value is true.</summary>
        private static bool ShowStartupDialog => Store[nameof(ShowStartupDialog)] != bool.FalseString;

        public static bool UUHI() => ShowStartupDialog;

        /// <summary>The folder the last image was imported from; empty when none is stored.</summary>
        private static string LastImportFolder
        {
            get => Store[nameof(LastImportFolder)] ?? "";
            set => Store[nameof(LastImportFolder)] = value;
        }

        public static string NUHU() => LastImportFolder;

        public static void AUHO(string value) => LastImportFolder = value;

        /// <summary>Auto-save is off until it is turned on.</summary>
        private static bool AutoSave => Get<bool>(nameof(AutoSave), bool.TryParse);

        public static bool zU93() => AutoSave;

        /// <summary>The auto-save interval in minutes; one minute when none is stored.</summary>
        private static int AutoSaveInterval => Get<int>(nameof(AutoSaveInterval), int.TryParse, 1);

        public static int EU9w() => AutoSaveInterval;

        /// <summary>
        /// The stored recent files, slots 1 to historyLimit; empty slots are skipped, and team
        /// project files are left out while team projects are not allowed.
        /// </summary>
        public static IEnumerable<string> EU9q(int historyLimit)
        {
            List<string> history = new List<string>(historyLimit);
            for (int i = 1; i <= historyLimit; i++)
            {
                string file = Store[ProjectHistoryKey + i];
                if (file != null && (Quaratia.Platform.Configuration.Configurations.AllowTeamProjects || !file.EndsWith(".rpteam")))
                    history.Add(file);
            }
            return history;
        }

        /// <summary>
        /// Slot i takes item i-1; slots past the end of the list, up to historyLimit, are cleared,
        /// and items beyond historyLimit are not stored.
        /// </summary>
        public static void nU9L(IEnumerable<string> projectHistory, int historyLimit)
        {
            List<string> files = projectHistory.ToList();
            for (int i = 1; i <= historyLimit; i++)
            {
                string name = ProjectHistoryKey + i;
                if (i <= files.Count)
                    Store[name] = files[i - 1];
                else if (Store[name] != null)
                    Store.Remove(name);
            }
        }

        #endregion

        #region Logins

        /// <summary>
        /// Replaces the stored logins with the given ones. Listeners get one change with a null
        /// index afterwards, even if saving throws.
        /// </summary>
        public static void gUs4(IEnumerable<LoginAccount> servers)
        {
            modifyingServer = true;
            try
            {
                // Every stored entry is removed first, so a shorter list leaves nothing behind.
                foreach (KeyValuePair<string, string> entry in Store.GetAllStrings(ServerKey).ToList())
                    Store.Remove(entry.Key);
                // Duplicates by key are dropped, keeping the first; saving packs the rest into
                // indices 0 to n-1.
                List<LoginAccount> unique = servers.GroupBy(login => login.Key).Select(group => group.First()).ToList();
                for (int i = 0; i < unique.Count; i++)
                    HU9M(unique[i], i);
            }
            finally
            {
                modifyingServer = false;
                RaiseServersChanged(new yUsK.uUsu(null));
            }
        }

        /// <summary>Only this index is removed.</summary>
        public static void SUs8(LoginAccount server)
        {
            Store.Remove(ServerKey + server.GetVersion());
        }

        /// <summary>
        /// Counts the entries from index 0 up to the first missing one; never below 1, so there is
        /// always a login.
        /// </summary>
        public static int gUsJ()
        {
            int count = 0;
            while (Store[ServerKey + count] != null)
                count++;
            return Math.Max(count, 1);
        }

        public static IEnumerable<LoginAccount> bUHt()
        {
            int count = gUsJ();
            for (int i = 0; i < count; i++)
                yield return NU9U(i);
        }

        public static LoginAccount VUHm() => NU9U(0);

        /// <summary>
        /// The stored choice counts only where several servers are allowed; otherwise the first
        /// login is the active one.
        /// </summary>
        public static Guid mUHo()
        {
            if (Store[ActiveServerKey] == null || !Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
                return VUHm().Key;
            return Guid.Parse(Store[ActiveServerKey]);
        }

        public static LoginAccount IU9x(Guid userId, bool preferLoggedIn = false) => FindServer(login => login.UserId == userId, preferLoggedIn);

        /// <summary>A stored active id that matches no login gives the first login.</summary>
        public static LoginAccount aUHv() => bUHt().FirstOrDefault(login => login.Key == mUHo()) ?? VUHm();

        /// <summary>Null selects the first login.</summary>
        public static void yUHn(LoginAccount server)
        {
            Store[ActiveServerKey] = (server != null ? server.Key : VUHm().Key).ToString();
        }

        public static int dUH0() => aUHv().GetVersion();

        /// <summary>
        /// The login whose host contains the scheme and host of the address, or is contained in
        /// it, ignoring case; null for an empty address. Callers never ask for the share host.
        /// </summary>
        public static LoginAccount wU9N(string url, bool useShareHost = false, bool preferLoggedIn = false)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            Uri address = new Uri(url);
            string host = address.Scheme + Uri.SchemeDelimiter + address.Host;
            return FindServer(login => login.Host.IndexOf(host, StringComparison.OrdinalIgnoreCase) >= 0
                                       || host.IndexOf(login.Host, StringComparison.OrdinalIgnoreCase) >= 0, preferLoggedIn);
        }

        /// <summary>
        /// The first match; with preferLoggedIn, the first signed-in match, else the first match.
        /// </summary>
        private static LoginAccount FindServer(Func<LoginAccount, bool> filter, bool preferLoggedIn)
        {
            LoginAccount fallback = null;
            foreach (LoginAccount server in bUHt().Where(filter))
            {
                if (!preferLoggedIn || server.HasLogin())
                    return server;
                if (fallback == null)
                    fallback = server;
            }
            return fallback;
        }

        /// <summary>A new login takes the next free index.</summary>
        public static LoginAccount hU9I(LoginType loginType = LoginType.Quaratia) => new LoginAccount(gUsJ(), loginType, Guid.NewGuid());

        /// <summary>
        /// The index and fields of the stored login with that key, or (-1, null).
        /// </summary>
        public static (int, string[]) aU9y(Guid key)
        {
            int count = gUsJ();
            for (int i = 0; i <= count; i++)
            {
                string[] parts = HU9O(i);
                if (parts != null && Guid.Parse(parts[1]) == key)
                    return (i, parts);
            }
            return (-1, null);
        }

        /// <summary>
        /// An index with no stored login gets a new one on the default host, saved there.
        /// </summary>
        public static LoginAccount NU9U(int index)
        {
            string[] parts = HU9O(index);
            if (parts == null)
            {
                LoginAccount created = new LoginAccount(index, LoginType.Quaratia, Guid.NewGuid());
                created.Host = Sitemap.CloudServices.CloudServiceHttp.Server;
                HU9M(created, index);
                return created;
            }
            // The email and password setters clear the token, so the token is read last.
            LoginAccount server = new LoginAccount(index, (LoginType)Enum.Parse(typeof(LoginType), parts[0]), Guid.Parse(parts[1]))
            {
                UserId = new Guid(parts[2]),
                Email = parts[3],
                Host = parts[4],
                Password = parts[5],
                Token = parts[6]
            };
            // Entries with seven fields keep the defaults of the last two.
            if (parts.Length > 7)
            {
                server.SetAnonymous(bool.Parse(parts[7]));
                server.SetLoginKey(parts.Length > 8 ? parts[8] : "");
            }
            return server;
        }

        /// <summary>The fields of the login stored at the index, or null.</summary>
        public static string[] HU9O(int index) => Store[ServerKey + index]?.Split(';');

        public static void XUTB(wUsS.MUsZ handler)
        {
            serversChangedHandlers.Add(handler, true);
        }

        public static void WUTY(wUsS.MUsZ handler)
        {
            serversChangedHandlers.Remove(handler);
        }

        /// <summary>Handlers run on the user interface thread.</summary>
        private static void RaiseServersChanged(yUsK.uUsu args)
        {
            B12G.C123.O127().gLpN(() => serversChangedHandlers.Raise(null, args), true);
        }

        /// <summary>
        /// A deleted login is never written back. The fields are stored in the order NU9U reads
        /// them.
        /// </summary>
        public static void HU9M(LoginAccount server, int index)
        {
            if (server.Deleted)
                return;
            Store[ServerKey + index] = string.Join(";", server.GetLoginType(), server.Key, server.UserId, server.Email,
                server.Host, server.Password, server.Token, server.IsAnonymous(), server.GetLoginKey());
            if (!modifyingServer)
                RaiseServersChanged(new yUsK.uUsu(index));
        }

        #endregion

        #region First run

        /// <summary>
        /// Runs once per session: with no first-run date stored, this is the first run, and now is
        /// stored as its date.
        /// </summary>
        private static void RunOneTimeOperations()
        {
            if (firstRunDate.HasValue)
                return;
            long stored = Get<long>(nameof(FirstRunDate), long.TryParse);
            isFirstRun = stored == 0L;
            if (isFirstRun)
            {
                stored = DateTime.UtcNow.Ticks;
                Store[nameof(FirstRunDate)] = stored.ToString();
            }
            firstRunDate = stored;
        }

        public static bool mUHS()
        {
            RunOneTimeOperations();
            return isFirstRun;
        }

        public static long FirstRunDate
        {
            get
            {
                RunOneTimeOperations();
                return firstRunDate.Value;
            }
        }

        /// <summary>Whether settings of an older version were found when the store was opened.</summary>
        public static bool bUHX() => Store.Legacy;

        #endregion

        #region Stored values

        /// <summary>
        /// The id of this installation: made and stored the first time it is read.
        /// </summary>
        public static Guid InstanceGuid
        {
            get
            {
                if (Guid.TryParse(Store[nameof(InstanceGuid)], out Guid id))
                    return id;
                id = Guid.NewGuid();
                Store[nameof(InstanceGuid)] = id.ToString();
                return id;
            }
        }

        /// <summary>
        /// Reading stores the running version and returns the one stored before, null the first
        /// time; a second read in the same run gives the running version.
        /// </summary>
        public static string VersionAtLastPing
        {
            get
            {
                string previous = Store[nameof(VersionAtLastPing)];
                Store[nameof(VersionAtLastPing)] = xIFu.xIFS.cIsQ.ToString();
                return previous;
            }
        }

        public static long LastUpdateCheckTime
        {
            get => Get<long>(nameof(LastUpdateCheckTime), long.TryParse);
            set => Store[nameof(LastUpdateCheckTime)] = value.ToString();
        }

        public static long LastLicenseUpdateTime
        {
            set => Store[nameof(LastLicenseUpdateTime)] = value.ToString();
        }

        public static bool HasShownTourPopUpDialog
        {
            get => Get<bool>(nameof(HasShownTourPopUpDialog), bool.TryParse);
            set => Store[nameof(HasShownTourPopUpDialog)] = value.ToString();
        }

        public static bool HasShownSingleKeyPref
        {
            get => Get<bool>(nameof(HasShownSingleKeyPref), bool.TryParse);
            set => Store[nameof(HasShownSingleKeyPref)] = value.ToString();
        }

        public static bool HasShownScreenRecordingWarning
        {
            get => Get<bool>(nameof(HasShownScreenRecordingWarning), bool.TryParse);
            set => Store[nameof(HasShownScreenRecordingWarning)] = value.ToString();
        }

        public static bool CompletedGettingStarted
        {
            set => Store[nameof(CompletedGettingStarted)] = value.ToString();
        }

        public static string RedemptionKeyFromServer
        {
            set => Store[nameof(RedemptionKeyFromServer)] = value;
        }

        public static long TrialStartDate => Get<long>(nameof(TrialStartDate), long.TryParse);

        public static int LastUpdateShown => Get<int>(nameof(LastUpdateShown), int.TryParse);

        public static long LastUpdateShownTime => Get<long>(nameof(LastUpdateShownTime), long.TryParse);

        public static int LastUpdateSkipped => Get<int>(nameof(LastUpdateSkipped), int.TryParse);

        private static long LastUpdateSkippedTime => Get<long>(nameof(LastUpdateSkippedTime), long.TryParse);

        public static long WUTL() => LastUpdateSkippedTime;

        public static long DownloadUpdateTime => Get<long>(nameof(DownloadUpdateTime), long.TryParse);

        #endregion
    }
}
