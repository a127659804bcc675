using System;
using System.Collections.Generic;

namespace ets
{
    /// <summary>
    /// The accessors of AppSettings under the names build C's callers use; each one reads or
    /// writes the setting of the same meaning in AppSettings.cs.
    /// </summary>
    public abstract partial class AppSettings
    {
        /// <summary>Adds a listener of login changes (LoginChanged).</summary>
        public static void rv2p(svn.ActionEventHandler handler)
        {
            _loginChangedListeners.Add(handler, true);
        }

        /// <summary>Removes a listener of login changes (LoginChanged).</summary>
        public static void Av2X(svn.ActionEventHandler handler)
        {
            _loginChangedListeners.Remove(handler);
        }

        /// <summary>The auto-save interval in minutes (AutoSaveInterval).</summary>
        public static int UvFj()
        {
            return AutoSaveInterval;
        }

        /// <summary>The stored list entries, at most count of them (GetLoginsRaw).</summary>
        public static IEnumerable<string> KvF2(int count)
        {
            return GetLoginsRaw(count);
        }

        /// <summary>Stores the list entries in slots 1 to count (SetLoginsRaw).</summary>
        public static void SvFf(IEnumerable<string> values, int count)
        {
            SetLoginsRaw(values, count);
        }

        /// <summary>Every stored login, in index order (Logins).</summary>
        public static IEnumerable<Hvl.kvr> Jv2h()
        {
            return Logins;
        }

        /// <summary>The selected login, or the default one (SelectedLogin).</summary>
        public static Hvl.kvr Tv2m()
        {
            return SelectedLogin;
        }

        /// <summary>Selects the login; null selects the default login (SelectedLogin).</summary>
        public static void ov2W(Hvl.kvr login)
        {
            SelectedLogin = login;
        }

        /// <summary>The index of the selected login (SelectedLoginIndex).</summary>
        public static int Rv2J()
        {
            return SelectedLoginIndex;
        }

        /// <summary>The login at the index, created and saved if the index has none (GetLogin).</summary>
        public static Hvl.kvr wvF9(int index)
        {
            return GetLogin(index);
        }

        /// <summary>The login of the user, or null (FindLoginByUserId).</summary>
        public static Hvl.kvr BvFC(Guid userId)
        {
            return FindLoginByUserId(userId);
        }

        /// <summary>The login whose host matches the host of the address, or null (GetServerfromHost).</summary>
        public static Hvl.kvr YvFD(object host, bool isOcWorkspaceUrl = false)
        {
            return GetServerfromHost((string)host, isOcWorkspaceUrl);
        }

        /// <summary>The login at index 0, the Quaratia cloud login (DefaultLogin).</summary>
        public static Hvl.kvr Tv2y()
        {
            return DefaultLogin;
        }

        /// <summary>Whether settings of an older version were found when the store was opened (HasStoredSettings).</summary>
        public static bool mv2q()
        {
            return HasStoredSettings;
        }

        /// <summary>Whether this is the first run of the program on this machine (IsFirstRun).</summary>
        public static bool fv2O()
        {
            return IsFirstRun;
        }

        /// <summary>
        /// Whether the welcome screen is shown at start-up. The key is the name build A's settings
        /// (yUsD.YUs7) store it under; build C's own key is a hidden string that no caller gives.
        /// </summary>
        private static bool ShowStartupDialog
        {
            set { Store[nameof(ShowStartupDialog)] = value.ToString(); }
        }

        /// <summary>Turns the welcome screen at start-up on or off (ShowStartupDialog).</summary>
        public static void UvVF(bool show)
        {
            ShowStartupDialog = show;
        }

        /// <summary>
        /// The filter entry (file type) last chosen in the export-image dialog, 1 for the first, so
        /// the next dialog starts on the same type. The key is named here, since build C's own key
        /// would be a hidden string that no caller gives.
        /// </summary>
        private static int ImageExportFilterIndex
        {
            get
            {
                int index;
                return int.TryParse(Store[nameof(ImageExportFilterIndex)], out index) ? index : 1;
            }
            set { Store[nameof(ImageExportFilterIndex)] = value.ToString(); }
        }

        /// <summary>The filter entry last chosen in the export-image dialog (ImageExportFilterIndex).</summary>
        public static int dvVe()
        {
            return ImageExportFilterIndex;
        }

        /// <summary>Stores the filter entry chosen in the export-image dialog (ImageExportFilterIndex).</summary>
        public static void YvVc(int index)
        {
            ImageExportFilterIndex = index;
        }

        /// <summary>
        /// Runs once per session: with no first-run date stored, this run is the first one and now
        /// is stored as its date. The key is the name build A's settings (yUsD.YUs7) use.
        /// </summary>
        private static void hvF5()
        {
            if (_firstRunDate.HasValue)
            {
                return;
            }
            long stored;
            if (!long.TryParse(Store[nameof(FirstRunDate)], out stored))
            {
                stored = 0L;
            }
            _isFirstRun = stored == 0L;
            if (_isFirstRun)
            {
                stored = DateTime.UtcNow.Ticks;
                Store[nameof(FirstRunDate)] = stored.ToString();
            }
            _firstRunDate = stored;
        }

        // The stored licence state that the licence logic (dxAu.IxAq) reads and writes. Build C's
        // keys for these settings are hidden strings that no file holds, so each is stored under
        // its own name, as ShowStartupDialog above is. A missing value reads as no licence.

        /// <summary>The account licence from the server, licensee, separator and key.</summary>
        private static string AccountLicense
        {
            get { return Store[nameof(AccountLicense)] ?? ""; }
            set { Store[nameof(AccountLicense)] = value; }
        }

        /// <summary>The licence key applied on this machine, licensee, separator and key.</summary>
        private static string AppliedLicense
        {
            get { return Store[nameof(AppliedLicense)] ?? ""; }
            set { Store[nameof(AppliedLicense)] = value; }
        }

        /// <summary>The licence key the user entered, licensee, separator and key.</summary>
        private static string EnteredLicense
        {
            get { return Store[nameof(EnteredLicense)] ?? ""; }
            set { Store[nameof(EnteredLicense)] = value; }
        }

        public static string OvVB()
        {
            return AccountLicense;
        }

        public static void YvVJ(string value)
        {
            AccountLicense = value;
        }

        public static string SvVw()
        {
            return AppliedLicense;
        }

        public static void yvVt(string value)
        {
            AppliedLicense = value;
        }

        public static string fvVs()
        {
            return EnteredLicense;
        }

        public static void QvVm(string value)
        {
            EnteredLicense = value;
        }

        /// <summary>The server's expiry date of the account licence in ticks, 0 for none.</summary>
        public static long bvVq()
        {
            return Get<long>(nameof(bvVq), long.TryParse);
        }

        public static void WvV4(long ticks)
        {
            Store[nameof(bvVq)] = ticks.ToString();
        }

        /// <summary>Whether the account licence renews by itself.</summary>
        public static bool hvVR()
        {
            return Get<bool>(nameof(hvVR), bool.TryParse);
        }

        public static void NvVx(bool value)
        {
            Store[nameof(hvVR)] = value.ToString();
        }

        /// <summary>The stored licence status, a Quaratia.Platform.LicenseStatusMessage number.</summary>
        public static int xvVi()
        {
            return Get<int>(nameof(xvVi), int.TryParse);
        }

        public static void uvVg(int status)
        {
            Store[nameof(xvVi)] = status.ToString();
        }

        /// <summary>Whether a trial was started on top of the licence.</summary>
        public static bool AvVk()
        {
            return Get<bool>(nameof(AvVk), bool.TryParse);
        }

        public static void VvV3(bool value)
        {
            Store[nameof(AvVk)] = value.ToString();
        }

        /// <summary>Stores the trial key.</summary>
        public static void cvVQ(object key)
        {
            Store[nameof(cvVQ)] = (string)key;
        }

        /// <summary>Whether the licence notice is kept back unless it is forced; nothing sets it.</summary>
        public static bool cvVH()
        {
            return Get<bool>(nameof(cvVH), bool.TryParse);
        }

        /// <summary>Whether the applied key has been reported.</summary>
        public static bool RvVT()
        {
            return Get<bool>(nameof(RvVT), bool.TryParse);
        }

        public static void LvV0(bool value)
        {
            Store[nameof(RvVT)] = value.ToString();
        }
    }
}
