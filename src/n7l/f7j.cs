using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace n7l
{
    /// <summary>
    /// Build B's user settings: each setting is a string in the settings store of the platform
    /// services, stored under its own name. Build A's twin is yUsD.YUs7, build C's ets.AppSettings,
    /// the readable one Quaratia.Desktop.QuaratiaPreferences (whose store names are used here).
    /// The licence values (keys, status, expiry) are not kept here: their store names are not known.
    /// </summary>
    public abstract class f7j
    {
        private const string ProjectHistoryKey = "LastOpenFile";

        private const string ServerKey = "PreviousServer";

        private const string ActiveServerKey = "ActiveServerId";

        private static bool modifyingServer;

        private static readonly WeakEvents.WeakEvent<T7w.F7W> serversChangedHandlers = new WeakEvents.WeakEvent<T7w.F7W>();

        private static IPreferenceStore Store => B7o.O78.jq5V().GetPreferenceStore();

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

        #region Browser and view options

        /// <summary>Stored as the enum's number.</summary>
        private static Browser DefaultBrowser
        {
            get => (Browser)Get<int>(nameof(DefaultBrowser), int.TryParse, (int)Browser.Default);
            set => Store[nameof(DefaultBrowser)] = ((int)value).ToString();
        }

        public static Browser gqZQ() => DefaultBrowser;

        public static void BqZL(Browser value) => DefaultBrowser = value;

        private static PrototypeViewOptions DefaultViewOption
        {
            get => (PrototypeViewOptions)Get<int>(nameof(DefaultViewOption), int.TryParse, (int)PrototypeViewOptions.Default);
            set => Store[nameof(DefaultViewOption)] = ((int)value).ToString();
        }

        public static PrototypeViewOptions yqZo() => DefaultViewOption;

        public static void fqZK(PrototypeViewOptions value) => DefaultViewOption = value;

        /// <summary>The browser of the mobile preview, stored as the enum's number.</summary>
        private static Browser IOSBrowser
        {
            set => Store[nameof(IOSBrowser)] = ((int)value).ToString();
        }

        public static void kqZZ(Browser value) => IOSBrowser = value;

        private static PrototypeViewOptions IOSViewOption
        {
            get => (PrototypeViewOptions)Get<int>(nameof(IOSViewOption), int.TryParse, (int)PrototypeViewOptions.Default);
            set => Store[nameof(IOSViewOption)] = ((int)value).ToString();
        }

        public static PrototypeViewOptions pqZW() => IOSViewOption;

        public static void gqZw(PrototypeViewOptions value) => IOSViewOption = value;

        #endregion

        #region Program options

        /// <summary>The filter entry (file type) last chosen in the export-image dialog, 1 for the first.</summary>
        private static int ImageExportFilterIndex
        {
            get => Get<int>(nameof(ImageExportFilterIndex), int.TryParse, 1);
            set => Store[nameof(ImageExportFilterIndex)] = value.ToString();
        }

        public static int fqZs() => ImageExportFilterIndex;

        public static void pqZx(int value) => ImageExportFilterIndex = value;

        /// <summary>Auto-save is off until it is turned on.</summary>
        private static bool AutoSave => Get<bool>(nameof(AutoSave), bool.TryParse);

        public static bool lqTK() => AutoSave;

        /// <summary>The auto-save interval in minutes; one minute when none is stored.</summary>
        private static int AutoSaveInterval => Get<int>(nameof(AutoSaveInterval), int.TryParse, 1);

        public static int EqTZ() => AutoSaveInterval;

        /// <summary>
        /// The stored recent files, slots 1 to historyLimit; empty slots are skipped, and team
        /// project files are left out while team projects are not allowed.
        /// </summary>
        public static IEnumerable<string> wqTk(int historyLimit)
        {
            List<string> history = new List<string>(historyLimit);
            for (int i = 1; i <= historyLimit; i++)
            {
                string file = Store[ProjectHistoryKey + i];
                if (file == null)
                    continue;
                if (!Quaratia.Platform.Configuration.Configurations.AllowTeamProjects && file.EndsWith(".rpteam"))
                    continue;
                history.Add(file);
            }
            return history;
        }

        /// <summary>
        /// Slot i takes item i-1; slots past the end of the list, up to historyLimit, are cleared,
        /// and items beyond historyLimit are not stored.
        /// </summary>
        public static void fqTA(IEnumerable<string> projectHistory, int historyLimit)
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
        public static void WqTc(IEnumerable<Quaratia.User> servers)
        {
            modifyingServer = true;
            try
            {
                // Every stored entry is removed first, so a shorter list leaves nothing behind.
                foreach (KeyValuePair<string, string> entry in Store.GetEntriesStartingWith(ServerKey).ToList())
                    Store.Remove(entry.Key);
                // Duplicates by key are dropped, keeping the first; saving packs the rest into
                // indices 0 to n-1.
                List<Quaratia.User> unique = servers.GroupBy(login => login.GetSid()).Select(group => group.First()).ToList();
                for (int i = 0; i < unique.Count; i++)
                    dqTd(unique[i], i);
            }
            finally
            {
                modifyingServer = false;
                RaiseServersChanged(new T7w.F7W(null));
            }
        }

        /// <summary>Only this index is removed.</summary>
        public static void xqTI(Quaratia.User server)
        {
            Store.Remove(ServerKey + server.GetId());
        }

        /// <summary>
        /// Counts the entries from index 0 up to the first missing one; never below 1, so there is
        /// always a login.
        /// </summary>
        public static int WqTE()
        {
            int count = 0;
            while (Store[ServerKey + count] != null)
                count++;
            return Math.Max(count, 1);
        }

        public static IEnumerable<Quaratia.User> hqZa()
        {
            int count = WqTE();
            for (int i = 0; i < count; i++)
                yield return dqTy(i);
        }

        public static Quaratia.User OqZV() => dqTy(0);

        /// <summary>
        /// The stored choice counts only where several servers are allowed; otherwise the first
        /// login is the active one.
        /// </summary>
        public static Guid KqZp()
        {
            if (Store[ActiveServerKey] == null || !Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
                return OqZV().GetSid();
            return Guid.Parse(Store[ActiveServerKey]);
        }

        public static Quaratia.User bqTl(Guid userId) => hqZa().FirstOrDefault(login => login.UserId == userId);

        public static Quaratia.User DqTR(Guid loginId) => hqZa().FirstOrDefault(login => login.GetSid() == loginId);

        /// <summary>A stored active id that matches no login gives the first login.</summary>
        public static Quaratia.User QqZB() => hqZa().FirstOrDefault(login => login.GetSid() == KqZp()) ?? OqZV();

        /// <summary>Null selects the first login.</summary>
        public static void nqZb(Quaratia.User server)
        {
            Store[ActiveServerKey] = (server != null ? server.GetSid() : OqZV().GetSid()).ToString();
        }

        public static int fqZ0() => QqZB().GetId();

        /// <summary>
        /// The first login whose host contains the scheme and host of the address, or is contained
        /// in it, ignoring case; null for an empty address.
        /// </summary>
        public static Quaratia.User xqTi(string url, bool isOcWorkspaceUrl = false)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            Uri address = new Uri(url);
            string host = address.Scheme + Uri.SchemeDelimiter + address.Host;
            return hqZa().FirstOrDefault(login => login.Host.IndexOf(host, StringComparison.OrdinalIgnoreCase) >= 0
                                                  || host.IndexOf(login.Host, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>A new login takes the next free index.</summary>
        public static Quaratia.User YqTF() => new Quaratia.User(WqTE(), LoginType.Quaratia, Guid.NewGuid());

        /// <summary>
        /// The index and fields of the stored login with that key, or (-1, null).
        /// </summary>
        public static (int, string[]) SqTS(Guid key)
        {
            int count = WqTE();
            for (int i = 0; i <= count; i++)
            {
                string[] parts = DqTJ(i);
                if (parts != null && Guid.Parse(parts[1]) == key)
                    return (i, parts);
            }
            return (-1, null);
        }

        /// <summary>
        /// An index with no stored login gets a new one on the default host, saved there.
        /// </summary>
        public static Quaratia.User dqTy(int index)
        {
            string[] parts = DqTJ(index);
            if (parts == null)
            {
                Quaratia.User created = new Quaratia.User(index, LoginType.Quaratia, Guid.NewGuid());
                created.Host = Dwz.fwl.PYWy();
                dqTd(created, index);
                return created;
            }
            // The email and password setters clear the token, so the token is read last.
            Quaratia.User server = new Quaratia.User(index, (LoginType)Enum.Parse(typeof(LoginType), parts[0]), Guid.Parse(parts[1]))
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
                server.SetObserverMode(bool.Parse(parts[7]));
                server.SetObserverCode(parts.Length > 8 ? parts[8] : "");
            }
            return server;
        }

        /// <summary>The fields of the login stored at the index, or null.</summary>
        public static string[] DqTJ(int index) => Store[ServerKey + index]?.Split(';');

        public static void oqPK(W72.E7C handler)
        {
            serversChangedHandlers.Add(handler, true);
        }

        public static void VqPf(W72.E7C handler)
        {
            serversChangedHandlers.Remove(handler);
        }

        /// <summary>Handlers run on the user interface thread.</summary>
        private static void RaiseServersChanged(T7w.F7W args)
        {
            B7o.O78.jq5V().MF7g(() => serversChangedHandlers.Raise(null, args), true);
        }

        /// <summary>
        /// A deleted login is never written back. The fields are stored in the order dqTy reads
        /// them.
        /// </summary>
        public static void dqTd(Quaratia.User server, int index)
        {
            if (server.Deleted)
                return;
            Store[ServerKey + index] = string.Join(";", server.GetLoginType(), server.GetSid(), server.UserId, server.Email,
                server.Host, server.Password, server.Token, server.GetObserverMode(), server.GetObserverCode());
            if (!modifyingServer)
                RaiseServersChanged(new T7w.F7W(index));
        }

        #endregion

        #region Stored values

        public static bool HasShownSingleKeyPref
        {
            get => Get<bool>(nameof(HasShownSingleKeyPref), bool.TryParse);
            set => Store[nameof(HasShownSingleKeyPref)] = value.ToString();
        }

        public static bool HasShownTrialEnd70
        {
            set => Store[nameof(HasShownTrialEnd70)] = value.ToString();
        }

        public static long TrialStartDate
        {
            set => Store[nameof(TrialStartDate)] = value.ToString();
        }

        public static long LastLicenseUpdateTime
        {
            set => Store[nameof(LastLicenseUpdateTime)] = value.ToString();
        }

        /// <summary>Updates are looked for unless this was turned off.</summary>
        public static bool CheckForUpdate
        {
            get => Get<bool>(nameof(CheckForUpdate), bool.TryParse, true);
            set => Store[nameof(CheckForUpdate)] = value.ToString();
        }

        public static bool IncludeBetaChannelUpdates
        {
            get => Get<bool>(nameof(IncludeBetaChannelUpdates), bool.TryParse);
            set => Store[nameof(IncludeBetaChannelUpdates)] = value.ToString();
        }

        public static long LastUpdateCheckTime
        {
            set => Store[nameof(LastUpdateCheckTime)] = value.ToString();
        }

        public static int LastUpdateShown
        {
            set => Store[nameof(LastUpdateShown)] = value.ToString();
        }

        public static long LastUpdateShownTime
        {
            set => Store[nameof(LastUpdateShownTime)] = value.ToString();
        }

        public static int LastUpdateSkipped
        {
            set => Store[nameof(LastUpdateSkipped)] = value.ToString();
        }

        private static long LastUpdateSkippedTime
        {
            set => Store[nameof(LastUpdateSkippedTime)] = value.ToString();
        }

        public static void gqPx(long value) => LastUpdateSkippedTime = value;

        public static long DownloadUpdateTime
        {
            set => Store[nameof(DownloadUpdateTime)] = value.ToString();
        }

        #endregion
    }
}
