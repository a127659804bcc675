namespace dxAu {
    /// <summary>
    /// The members of IxAq that read or write the licence settings of ets.AppSettings (the stored
    /// keys, the account licence, the server expiry, the trial and status flags: AvVk, OvVB, SvVw,
    /// fvVs, ...), whose setting keys are hidden strings that no caller gives, and the members that
    /// call them. This half stays out of the build until those settings are back; without it no
    /// licence is loaded or accepted (IxAq.bmbB() stays false) and no trial is running.
    /// </summary>
    public abstract partial class IxAq {
        static partial void LoadStoredLicense() {
            if (!settingHandlerRegistered) {
                JmCt(false, true);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static int ServerDaysRemaining() {
            System.Nullable<System.DateTime> serverExpiration = GetServerExpiration();
            System.DateTime date = serverExpiration.HasValue ? serverExpiration.GetValueOrDefault() : System.DateTime.UtcNow;
            return (int)global::Shared.Numerics.NumberExtensions.Round(global::Shared.Numerics.NumberExtensions.DaysUntil(date, true), 0, System.MidpointRounding.AwayFromZero);
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static bool IsTrialActive() {
            if (ets.AppSettings.AvVk()) {
                return DaysUntilTrialEnd() > 0d;
            }
            return false;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static bool zmbm() {
            if (bmbB()) {
                return ets.AppSettings.OvVB().Length > 10;
            }
            return false;
        }
        public static bool LmZ6(bool force) {
            return ShowLicenseNotice(force);
        }
        private static bool ShowLicenseNotice(bool force) {
            if (!GmbR()) {
                return false;
            }
            if (Quaratia.Platform.Configuration.Configurations.IsBeta) {
                if (System.DateTime.UtcNow > BetaExpirationDate) {
                    ets.AppSettings.UvVF(true);
                    return true;
                }
                if (System.DateTime.UtcNow > BetaWarningDate) {
                    ets.AppSettings.UvVF(true);
                }
                return true;
            }
            if (ets.AppSettings.cvVH() && !force) {
                return true;
            }
            if (!bmbB() && !G2e.a2K.Kvx7(ymb4())) {
                double days = DaysUntilTrialEnd();
                if (GetStatus() == (Quaratia.Platform.LicenseStatusMessage.Removed | Quaratia.Platform.LicenseStatusMessage.GracePeriod)) {
                    AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(414560), (int)global::Shared.Numerics.NumberExtensions.Round(days, 0, System.MidpointRounding.AwayFromZero), yV0.hVt.BT1Y), hVv.VV2.DT1g(wxDc.FxDB.bJku(414828)));
                    return true;
                }
                if (global::Shared.Numerics.NumberExtensions.IsBetween(days, 0d, 10d, true)) {
                    AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.IT1i(wxDc.FxDB.bJku(414848), (int)days, yV0.hVt.JT1n), hVv.VV2.DT1g(wxDc.FxDB.bJku(414828)));
                }
                return true;
            }
            Quaratia.Platform.LicenseStatusMessage status = GetStatus();
            string message = "";
            if (status == (Quaratia.Platform.LicenseStatusMessage.Expired | Quaratia.Platform.LicenseStatusMessage.GracePeriod)) {
                message = hVv.VV2.IT1i(wxDc.FxDB.bJku(415730), Quaratia.Platform.Configuration.Configurations.AppendVersion(true, true), ServerDaysRemaining(), yV0.hVt.BT1Y);
            }
            else if (status == (Quaratia.Platform.LicenseStatusMessage.Removed | Quaratia.Platform.LicenseStatusMessage.GracePeriod)) {
                message = hVv.VV2.IT1i(wxDc.FxDB.bJku(414560), (int)global::Shared.Numerics.NumberExtensions.Round(DaysUntilTrialEnd(), 0, System.MidpointRounding.AwayFromZero), yV0.hVt.BT1Y);
            }
            else if (status == (Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh | Quaratia.Platform.LicenseStatusMessage.Warning)) {
                message = hVv.VV2.IT1i(wxDc.FxDB.bJku(415144), 31, LicenseDaysRemaining());
            }
            else if (status == (Quaratia.Platform.LicenseStatusMessage.Expired | Quaratia.Platform.LicenseStatusMessage.Warning)) {
                message = hVv.VV2.IT1i(wxDc.FxDB.bJku(415370), Quaratia.Platform.Configuration.Configurations.AppendVersion(true, true), DaysPastExpiration(), yV0.hVt.BT1Y);
                string edition = GetEditionNotice();
                if (!global::MelsaVan.StringExtensions.IsEmpty(edition)) {
                    message = string.Concat(message, hVv.VV2.IT1i(wxDc.FxDB.bJku(415568), edition));
                }
            }
            if (!global::MelsaVan.StringExtensions.IsEmpty(message)) {
                AppRuntime.AppHost.ShowErrorMessage(message, hVv.VV2.DT1g(wxDc.FxDB.bJku(414828)));
            }
            return true;
        }
        private static string GetEditionNotice() {
            ValueTypes.ValuePair<string, string> key = umbK();
            IxAq.LicenseCandidate candidate = new IxAq.LicenseCandidate(key.First, key.Second);
            System.Nullable<Quaratia.Platform.RpEdition> edition = candidate.GetEdition();
            if (!edition.HasValue || candidate.IsSubscription || !candidate.IsValid()) {
                return "";
            }
            edition = candidate.GetEdition();
            return G2e.a2K.Eviq(edition.Value);
        }
        private static Quaratia.Platform.LicenseStatusMessage GetStatus() {
            if (Quaratia.Platform.Configuration.Configurations.IsBeta) {
                return Quaratia.Platform.LicenseStatusMessage.Beta | Warning(DaysUntilBetaExpiration() < 10d);
            }
            if (!bmbB()) {
                Quaratia.Platform.LicenseStatusMessage stored = (Quaratia.Platform.LicenseStatusMessage)ets.AppSettings.xvVi();
                if (stored == Quaratia.Platform.LicenseStatusMessage.None) {
                    return Quaratia.Platform.LicenseStatusMessage.TrialExpired | Warning(DaysUntilTrialEnd() >= 0d);
                }
                if (stored != Quaratia.Platform.LicenseStatusMessage.Removed) {
                    return stored;
                }
                return stored | GracePeriodFlag(DaysUntilTrialEnd() >= 0d);
            }
            System.Nullable<System.DateTime> serverExpiration = GetServerExpiration();
            if (Quaratia.Platform.Configuration.Extensions.IsSubscription(Info.FmZ2())) {
                if (serverExpiration.HasValue) {
                    double serverDays = global::Shared.Numerics.NumberExtensions.DaysUntil(serverExpiration.Value, true);
                    double graceDays = serverDays - 6d;
                    if (serverDays > 0d) {
                        if (graceDays < -1d) {
                            return Quaratia.Platform.LicenseStatusMessage.Expired | Quaratia.Platform.LicenseStatusMessage.GracePeriod;
                        }
                        if (!ets.AppSettings.hvVR() && graceDays < 4d) {
                            return Quaratia.Platform.LicenseStatusMessage.Expired | Quaratia.Platform.LicenseStatusMessage.Warning;
                        }
                    }
                    else if (serverDays < 0d) {
                        return Quaratia.Platform.LicenseStatusMessage.Expired;
                    }
                }
                double licenseDays = global::Shared.Numerics.NumberExtensions.DaysUntil(Info.BmZ7(), true);
                if (licenseDays > 0d && licenseDays < 5d) {
                    return Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh | Quaratia.Platform.LicenseStatusMessage.Warning;
                }
                if (licenseDays < 0d) {
                    return Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh;
                }
            }
            if (IsTrialActive() && DaysUntilTrialEnd() >= 0d) {
                return Quaratia.Platform.LicenseStatusMessage.TrialExpired | Quaratia.Platform.LicenseStatusMessage.Warning;
            }
            return Quaratia.Platform.LicenseStatusMessage.None;
        }
        public static Quaratia.Platform.LicenseStatusMessage RmZj(out string message, out bool showBuyButton, out bool showNotice, out bool showRenewButton, out bool isError, out bool isWarning, out bool showDownloadLink) {
            Quaratia.Platform.LicenseStatusMessage status = GetStatus();
            showBuyButton = false;
            showNotice = false;
            showRenewButton = false;
            isError = false;
            isWarning = false;
            showDownloadLink = false;
            switch (status) {
                case Quaratia.Platform.LicenseStatusMessage.None:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(415990), rmbu());
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(416636), 31);
                    showNotice = true;
                    showRenewButton = true;
                    isError = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Expired:
                    message = hVv.VV2.DT1g(wxDc.FxDB.bJku(417380));
                    showNotice = true;
                    showRenewButton = true;
                    isError = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Removed:
                    message = hVv.VV2.DT1g(wxDc.FxDB.bJku(417048));
                    showNotice = true;
                    showRenewButton = true;
                    isError = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Trial:
                case Quaratia.Platform.LicenseStatusMessage.TrialExpired | Quaratia.Platform.LicenseStatusMessage.Warning:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(416384), (int)global::Shared.Numerics.NumberExtensions.Round(DaysUntilTrialEnd(), 0, System.MidpointRounding.AwayFromZero));
                    showBuyButton = true;
                    showNotice = true;
                    isWarning = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.TrialExpired:
                    message = hVv.VV2.DT1g(wxDc.FxDB.bJku(416536));
                    showBuyButton = true;
                    showNotice = true;
                    isError = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Expired | Quaratia.Platform.LicenseStatusMessage.GracePeriod:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(417702), Quaratia.Platform.Configuration.Configurations.AppendVersion(true, true), ServerDaysRemaining());
                    showNotice = true;
                    showRenewButton = true;
                    isError = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Removed | Quaratia.Platform.LicenseStatusMessage.GracePeriod:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(417158), (int)global::Shared.Numerics.NumberExtensions.Round(DaysUntilTrialEnd(), 0, System.MidpointRounding.AwayFromZero));
                    showNotice = true;
                    showRenewButton = true;
                    isWarning = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.NeedsServerRefresh | Quaratia.Platform.LicenseStatusMessage.Warning:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(416824), 31, LicenseDaysRemaining());
                    showNotice = true;
                    showRenewButton = true;
                    isWarning = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Expired | Quaratia.Platform.LicenseStatusMessage.Warning:
                    message = hVv.VV2.IT1i(wxDc.FxDB.bJku(417490), Quaratia.Platform.Configuration.Configurations.AppendVersion(true, true), DaysPastExpiration());
                    string edition = GetEditionNotice();
                    if (!global::MelsaVan.StringExtensions.IsEmpty(edition)) {
                        message = string.Concat(message, hVv.VV2.IT1i(wxDc.FxDB.bJku(417606), edition));
                    }
                    showNotice = true;
                    showRenewButton = true;
                    isWarning = true;
                    return status;

                case Quaratia.Platform.LicenseStatusMessage.Beta:
                case Quaratia.Platform.LicenseStatusMessage.BetaExpired:
                case Quaratia.Platform.LicenseStatusMessage.Beta | Quaratia.Platform.LicenseStatusMessage.Warning:
                case Quaratia.Platform.LicenseStatusMessage.BetaExpired | Quaratia.Platform.LicenseStatusMessage.Warning:
                    if (!bmbB()) {
                        message = hVv.VV2.DT1g(wxDc.FxDB.bJku(416164));
                        showNotice = true;
                        return Quaratia.Platform.LicenseStatusMessage.BetaExpired | Quaratia.Platform.LicenseStatusMessage.Warning;
                    }
                    Quaratia.Platform.LicenseStatusMessage result = Quaratia.Platform.LicenseStatusMessage.Beta;
                    if (DaysUntilBetaExpiration() < 0d) {
                        message = hVv.VV2.IT1i(wxDc.FxDB.bJku(416024), yV0.hVt.hT1f);
                        showDownloadLink = true;
                        result = Quaratia.Platform.LicenseStatusMessage.BetaExpired;
                    }
                    else if ((int)DaysUntilBetaExpiration() < 15) {
                        message = hVv.VV2.IT1i(wxDc.FxDB.bJku(416086), (int)DaysUntilBetaExpiration(), yV0.hVt.hT1f);
                        showDownloadLink = true;
                        result = Quaratia.Platform.LicenseStatusMessage.Beta | Quaratia.Platform.LicenseStatusMessage.Warning;
                    }
                    else {
                        message = hVv.VV2.IT1i(wxDc.FxDB.bJku(415990), rmbu());
                    }
                    zmbm();
                    return result;

                default:
                    throw new System.ArgumentException(string.Format(wxDc.FxDB.bJku(417880), (uint)status));
            }
        }
        public static void JmCt(bool a = false, bool b = true) {
            if (!settingHandlerRegistered) {
                ets.AppSettings.rv2p(new svn.ActionEventHandler(OnSettingChanged));
            }
            settingHandlerRegistered = true;
            Info = null;
            MmbM(LoadTrialEnd());
            ReadStoredKey(out string licensee, out string key);
            XxA7.txAQ info = DecodeLicense(licensee, key, false);
            if (info != null) {
                if (G2e.a2K.dvxb(info.HmZE()) && licensee.ToLowerInvariant().Equals(wxDc.FxDB.bJku(105920))) {
                    if (info.BmZ7() > System.DateTime.UtcNow) {
                        ets.AppSettings.cvVQ(key);
                        ets.AppSettings.HasShownTrialEnd70 = false;
                        System.TimeSpan remaining = info.BmZ7() - System.DateTime.UtcNow;
                        ExtendTrial(remaining.Days + 1);
                    }
                    string emptyLicensee = "";
                    string emptyKey = "";
                    bool? nullable = null;
                    omCq(emptyLicensee, emptyKey, nullable);
                    return;
                }
                if (G2e.a2K.dvxb(info.HmZE()) && MinimumLicenseDate <= info.BmZ7()) {
                    Info = info;
                    Quaratia.Platform.RpEdition edition = Info.omZH();
                    if (IsTrialActive()) {
                        edition = Quaratia.Platform.RpEdition.Enterprise;
                    }
                    Quaratia.Platform.Configuration.Configurations.SetActiveEdition(edition);
                }
            }
            var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
            try {
                if (!bmbB()) {
                    if (DaysUntilTrialEnd() < 25d) {
                        WriteStoreDate(wxDc.FxDB.bJku(439246), System.DateTime.MaxValue, store);
                    }
                    Quaratia.Platform.Configuration.Configurations.ResetEdition();
                }
                SetTrialKeyFlag(bmbB() ? XmC3(store) : false);
                if (a) {
                    YmCM(b);
                }
            }
            finally {
                store?.Dispose();
            }
        }
        private static void OnSettingChanged(object sender, object e) {
            System.Nullable<int> setting = ((Qvm.Rvw)e).GetValue();
            if (setting.HasValue && setting != 0) {
                return;
            }
            if (ets.AppSettings.Tv2y().HvQv()) {
                return;
            }
            ets.AppSettings.YvVJ(wxDc.FxDB.bJku(105956));
            JmCt(true, false);
        }
        private static IxAq.LicenseCandidate PickPreferredLicense(object a, object b) {
            IxAq.LicenseCandidate first = (IxAq.LicenseCandidate)a;
            IxAq.LicenseCandidate second = (IxAq.LicenseCandidate)b;
            System.Nullable<System.DateTime> expiration;
            if (!second.GetEdition().HasValue) {
                return first;
            }
            if (second.IsSubscription) {
                expiration = second.GetExpiration();
                if (expiration.HasValue && expiration.GetValueOrDefault() < System.DateTime.UtcNow) {
                    return first;
                }
            }
            if (!second.IsValid()) {
                return first;
            }
            if (!second.IsSubscription) {
                expiration = second.GetExpiration();
                if (expiration.HasValue && expiration.GetValueOrDefault() < MinimumLicenseDate) {
                    return first;
                }
            }
            if (!first.GetEdition().HasValue) {
                return second;
            }
            if (first.IsSubscription) {
                expiration = first.GetExpiration();
                if (expiration.HasValue && expiration.GetValueOrDefault() < System.DateTime.UtcNow) {
                    return second;
                }
            }
            if (!first.IsValid()) {
                return second;
            }
            if (!first.IsSubscription) {
                expiration = first.GetExpiration();
                if (expiration.HasValue && expiration.GetValueOrDefault() < MinimumLicenseDate) {
                    return second;
                }
            }
            System.Nullable<Quaratia.Platform.RpEdition> firstEdition = first.GetEdition();
            System.Nullable<Quaratia.Platform.RpEdition> secondEdition = second.GetEdition();
            if (firstEdition >= secondEdition) {
                return first;
            }
            return second;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static System.Nullable<System.DateTime> GetServerExpiration() {
            long ticks = ets.AppSettings.bvVq();
            if (ticks != 0L) {
                return new System.DateTime(ticks);
            }
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetServerExpiration(System.Nullable<System.DateTime> value) {
            ets.AppSettings.WvV4(value.HasValue ? value.GetValueOrDefault().Ticks : 0L);
        }
        private static void RefreshFromServerResponse() {
            ValueTypes.ValuePair<string, string> serverKey = cmbI();
            IxAq.LicenseCandidate serverLicense = new IxAq.LicenseCandidate(serverKey.First, serverKey.Second);
            System.Nullable<System.DateTime> expiration;
            bool cleared = false;
            if (serverLicense.GetEdition().HasValue) {
                expiration = GetServerExpiration();
                if (expiration.HasValue && expiration.GetValueOrDefault() < System.DateTime.UtcNow.Date) {
                    ets.AppSettings.uvVg(2);
                    ets.AppSettings.YvVJ(wxDc.FxDB.bJku(105956));
                    ets.AppSettings.WvV4(0L);
                    ets.AppSettings.NvVx(false);
                    cleared = true;
                }
            }
            if (!cleared && serverLicense.GetEdition().HasValue) {
                expiration = serverLicense.GetExpiration();
                if (expiration.HasValue && expiration.GetValueOrDefault() < System.DateTime.UtcNow.Date) {
                    ets.AppSettings.uvVg(1);
                    ets.AppSettings.YvVJ(wxDc.FxDB.bJku(105956));
                    ets.AppSettings.WvV4(0L);
                    ets.AppSettings.NvVx(false);
                }
            }
            Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> response = GetLicenseResponse();
            if (response != null && response.ErrorType != Quaratia.International.ValderoErrorType.ServerNoResponse && ets.AppSettings.Tv2y().dvKC()) {
                if (response.success && Wgh.zgc.tTqa<char>(response.AuthToken) && response.AuthToken != ets.AppSettings.Tv2y().Token) {
                    ets.AppSettings.Tv2y().OvKk(response.AuthToken);
                }
                Quaratia.Platform.Configuration.LicenseJs bestLicense = response.Payload?.bestLicense;
                bool wasRemoved = ets.AppSettings.xvVi() == 1;
                if (bestLicense != null) {
                    ets.AppSettings.uvVg(0);
                    if (ets.AppSettings.OvVB() == wxDc.FxDB.bJku(105956)) {
                        ets.AppSettings.VvV3(false);
                    }
                    ets.AppSettings.YvVJ(string.Concat(bestLicense.regName, wxDc.FxDB.bJku(105956), bestLicense.key));
                    ets.AppSettings.NvVx(bestLicense.autoRenew);
                    SetServerExpiration(bestLicense.expireDate);
                }
                else {
                    expiration = GetServerExpiration();
                    if (!serverLicense.IsEmpty() && expiration.HasValue && expiration.GetValueOrDefault() >= System.DateTime.UtcNow.Date) {
                        ets.AppSettings.uvVg(4);
                        ExtendTrial(6);
                    }
                    else if (wasRemoved) {
                        ets.AppSettings.uvVg(2);
                    }
                    ets.AppSettings.YvVJ(wxDc.FxDB.bJku(105956));
                    ets.AppSettings.WvV4(0L);
                    ets.AppSettings.NvVx(false);
                }
            }
            IxAq.LicenseCandidate localLicense = new IxAq.LicenseCandidate(umbK());
            IxAq.LicenseCandidate accountLicense = new IxAq.LicenseCandidate(cmbI());
            IxAq.LicenseCandidate preferred = PickPreferredLicense(localLicense, accountLicense);
            if (IxAq.LicenseCandidate.AreEqual(preferred, localLicense)) {
                XxA7.txAQ localInfo = DecodeLicense(localLicense.Licensee, localLicense.Key, false);
                long ticks;
                if (localInfo == null || !Quaratia.Platform.Configuration.Extensions.IsSubscription(localInfo.FmZ2())) {
                    ticks = 0L;
                }
                else {
                    ticks = localInfo.BmZ7().Ticks;
                }
                ets.AppSettings.WvV4(ticks);
            }
            omCq(preferred.Licensee, preferred.Key, null);
            if (!preferred.IsEmpty()) {
                ets.AppSettings.uvVg(0);
            }
        }
        /// <summary>
        /// Asks the licence server for the account's licences and applies the answer. With wait
        /// set the request runs here and errors are shown; otherwise it runs in the background,
        /// quietly, and the answer is applied on the UI thread. A request that fails (no
        /// response) leaves the stored licence state as it is.
        /// </summary>
        private static void YmCM(bool wait) {
            if (wait) {
                QueryLicenseServer(new Lg5.Ogg(RefreshFromServerResponse), false);
                return;
            }
            System.Threading.Tasks.Task.Run(() => QueryLicenseServer(new Lg5.Ogg(() => AppRuntime.AppHost.Services.AClZ(new Lg5.Ogg(RefreshFromServerResponse), false)), true));
        }
        public static void StartEnterpriseTrial(System.Nullable<System.DateTime> expire = null) {
            var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
            try {
                ets.AppSettings.VvV3(bmbB());
                WriteStoreDate(wxDc.FxDB.bJku(439246), System.DateTime.MaxValue, store);
                SetTrialKeyFlag(false);
                if (!expire.HasValue) {
                    ExtendTrial(30);
                }
                else {
                    emCb(expire.Value);
                }
                JmCt(false, true);
            }
            finally {
                store?.Dispose();
            }
        }
        public static bool GmCs(object licensee, object key, out XxA7.txAQ info, out Quaratia.International.LicenseErrorType error) {
            error = Quaratia.International.LicenseErrorType.None;
            info = null;
            if ((string)licensee == "" && (string)key == "") {
                return true;
            }
            info = DecodeLicense(licensee, key, true);
            if (info == null) {
                error = Quaratia.International.LicenseErrorType.InvalidCombination;
                return false;
            }
            if (G2e.a2K.xvxD(info.HmZE())) {
                error = Quaratia.International.LicenseErrorType.IncorrectLicensee;
                return false;
            }
            if (!G2e.a2K.dvxb(info.HmZE())) {
                if (G2e.a2K.Kvx7(info.HmZE())) {
                    error = Quaratia.International.LicenseErrorType.LicenseKeyExpired;
                    return false;
                }
                error = Quaratia.International.LicenseErrorType.InvalidCombination;
                return false;
            }
            if (((string)licensee).ToLowerInvariant().Equals(wxDc.FxDB.bJku(105920))) {
                if (info.BmZ7() > System.DateTime.UtcNow) {
                    return true;
                }
                error = Quaratia.International.LicenseErrorType.LicenseKeyExpired;
                return false;
            }
            if (G2e.a2K.Kvx7(info.HmZE())) {
                error = Quaratia.International.LicenseErrorType.LicenseKeyExpired;
                return false;
            }
            if (MinimumLicenseDate <= info.BmZ7()) {
                return true;
            }
            error = Quaratia.International.LicenseErrorType.InvalidKeyForProduct;
            return false;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static ValueTypes.ValuePair<string, string> umbK() {
            return SplitKey(ets.AppSettings.fvVs());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static ValueTypes.ValuePair<string, string> smbG() {
            return SplitKey(ets.AppSettings.SvVw());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static ValueTypes.ValuePair<string, string> cmbI() {
            return SplitKey(ets.AppSettings.OvVB());
        }
        public static void WmCu(object key) {
            XxA7.txAQ info = DecodeLicense(wxDc.FxDB.bJku(105920), key, false);
            if (info.BmZ7() > System.DateTime.UtcNow) {
                ets.AppSettings.cvVQ(key);
                ets.AppSettings.HasShownTrialEnd70 = false;
                StartEnterpriseTrial(info.BmZ7());
                ft5.PingInfo.SendAlternatePing();
            }
        }
        public static void omCq(object licensee, object key, System.Nullable<bool> c = null) {
            bool wasLicensed = bmbB();
            bool hadAccountKey = wasLicensed ? zmbm() : false;
            string previousKey = ets.AppSettings.SvVw();
            string combinedKey = string.Concat((string)licensee, wxDc.FxDB.bJku(105956), (string)key);
            ets.AppSettings.yvVt(combinedKey);
            if (AppRuntime.AppHost.OperatingSystem == Quaratia.Platform.OS.PC) {
                try {
                    System.IO.StreamWriter writer = new System.IO.FileInfo(SharedKeyFilePath()).CreateText();
                    writer.Write(combinedKey);
                    writer.Close();
                }
                catch (System.UnauthorizedAccessException) {
                }
                catch (System.Exception) {
                }
            }
            JmCt(false, true);
            if (!wasLicensed && bmbB()) {
                RaiseLicenseActivated(new h2J.VariableEventArgs(false));
            }
            if (bmbB() && ((combinedKey != previousKey && (!hadAccountKey || !zmbm())) || !ets.AppSettings.RvVT())) {
                System.DateTime now = System.DateTime.UtcNow;
                ets.AppSettings.AppliedKeyDate = now.Ticks;
                ets.AppSettings.LvV0(true);
                ft5.PingInfo.SendLicensePing();
            }
            RaiseLicenseChanged(System.EventArgs.Empty);
        }
        private static void ReadStoredKey(out string licensee, out string key) {
            RestoreSharedKeyFile();
            string localKey = ReadFileText(System.IO.Path.Combine(AppRuntime.AppHost.Storage.bCY4(), wxDc.FxDB.bJku(439462)));
            if (global::MelsaVan.StringExtensions.IsEmpty(localKey)) {
                localKey = ets.AppSettings.SvVw();
            }
            string sharedKey = ReadFileText(SharedKeyFilePath());
            if (global::MelsaVan.StringExtensions.IsEmpty(sharedKey)) {
                sharedKey = ets.AppSettings.SvVw();
            }
            IxAq.LicenseCandidate localLicense = new IxAq.LicenseCandidate(SplitKey(localKey));
            IxAq.LicenseCandidate sharedLicense = new IxAq.LicenseCandidate(SplitKey(sharedKey));
            IxAq.LicenseCandidate preferred = PickPreferredLicense(localLicense, sharedLicense);
            licensee = preferred.Licensee;
            key = preferred.Key;
        }
        private static XxA7.txAQ DecodeLicense(object licensee, object key, bool acceptLegacyMonthly = false) {
            if (((string)key).Length == 0) {
                return null;
            }
            if (IsBlockedKey(key)) {
                XxA7.txAQ blocked = new XxA7.txAQ();
                blocked.HmZI(Quaratia.Platform.LicenseExpirationState.Blocked);
                return blocked;
            }
            byte[] keyBytes;
            try {
                keyBytes = System.Convert.FromBase64String((string)key);
            }
            catch (System.FormatException) {
                XxA7.txAQ invalid = new XxA7.txAQ();
                invalid.HmZI(Quaratia.Platform.LicenseExpirationState.None);
                return invalid;
            }
            foreach (ValueTypes.ValuePair<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher> pair in EditionDecryptors) {
                Quaratia.Platform.RpEdition edition = pair.First;
                byte[] data = pair.Second.Decrypt(keyBytes);
                if (data == null) {
                    continue;
                }
                System.DateTime expiration;
                try {
                    System.DateTime stamp = new System.DateTime(System.BitConverter.ToInt64(data, 16));
                    if (stamp < new System.DateTime(2002, 1, 1) || stamp > new System.DateTime(2050, 12, 31)) {
                        continue;
                    }
                    expiration = stamp;
                }
                catch (System.ArgumentOutOfRangeException ex) {
                    UVR.EV6.RTi4(ex);
                    continue;
                }
                byte[] version = new byte[2];
                System.Array.Copy(data, 24, version, 0, 2);
                Quaratia.Platform.Configuration.Term term = (Quaratia.Platform.Configuration.Term)data[26];
                if (!Quaratia.Platform.Configuration.Extensions.IsSubscription(term)) {
                    term = Quaratia.Platform.Configuration.Term.Perpetual;
                }
                else if (term == Quaratia.Platform.Configuration.Term.Monthly && expiration < new System.DateTime(2021, 5, 15)) {
                    if (acceptLegacyMonthly || mmCg(licensee, key) == ets.AppSettings.fvVs()) {
                        term = Quaratia.Platform.Configuration.Term.Perpetual;
                    }
                }
                XxA7.txAQ info = new XxA7.txAQ();
                info.gmZF(edition);
                info.HmZI(GetExpirationState(licensee, data, term, expiration));
                info.AmZo(expiration);
                info.Key = (string)key;
                info.Licensee = (string)licensee;
                info.Version = version;
                info.jmZf(term);
                return info;
            }
            XxA7.txAQ unknown = new XxA7.txAQ();
            unknown.HmZI(Quaratia.Platform.LicenseExpirationState.None);
            return unknown;
        }
        private static void InitializeTrialDates() {
            int days = 30;
            try {
                if (System.IO.File.Exists(LegacyKeyFilePath())) {
                    string[] parts;
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(LegacyKeyFilePath())) {
                        parts = reader.ReadToEnd().Split('~');
                    }
                    string licensee = parts[0];
                    string key = parts[1];
                    XxA7.txAQ info = DecodeLicense(licensee, key, false);
                    if (G2e.a2K.dvxb(info.HmZE())) {
                        System.TimeSpan span = info.BmZ7() - System.DateTime.MinValue;
                        int remaining = (int)span.TotalDays;
                        if (remaining <= 180) {
                            days = remaining;
                        }
                    }
                }
            }
            catch (System.Exception) {
            }
            System.DateTime now = System.DateTime.UtcNow;
            ets.AppSettings.TrialStartDate = now.Ticks;
            ExtendTrial(days);
        }
        private static System.DateTime LoadTrialEnd() {
            var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
            try {
                System.IO.IsolatedStorage.IsolatedStorageFileStream endStream = null;
                System.IO.IsolatedStorage.IsolatedStorageFileStream lastRunStream = null;
                try {
                    System.IO.FileInfo backupFile = null;
                    try {
                        backupFile = GetDataFile(wxDc.FxDB.bJku(439608));
                        endStream = OpenStoreFile(wxDc.FxDB.bJku(439584), store);
                        lastRunStream = OpenStoreFile(wxDc.FxDB.bJku(439562), store);
                    }
                    catch (System.IO.FileNotFoundException) {
                        if (endStream == null && (backupFile == null || !backupFile.Exists)) {
                            InitializeTrialDates();
                        }
                        else if (backupFile.Exists) {
                            System.DateTime backupEnd = ReadDataFileDate(backupFile);
                            if (backupEnd > System.DateTime.UtcNow) {
                                emCb(backupEnd);
                            }
                        }
                        else {
                            return System.DateTime.MinValue;
                        }
                        try {
                            backupFile = GetDataFile(wxDc.FxDB.bJku(439608));
                            endStream = OpenStoreFile(wxDc.FxDB.bJku(439584), store);
                            lastRunStream = OpenStoreFile(wxDc.FxDB.bJku(439562), store);
                        }
                        catch (System.IO.FileNotFoundException) {
                            return System.DateTime.MinValue;
                        }
                    }
                    System.DateTime trialEnd = ReadDate(endStream);
                    System.DateTime lastRun = ReadDate(lastRunStream);
                    System.DateTime backupDate = trialEnd;
                    try {
                        if (backupFile.Exists) {
                            backupDate = ReadDataFileDate(backupFile);
                        }
                    }
                    catch (System.Exception) {
                    }
                    return ResolveTrialEnd(trialEnd, lastRun, backupDate, store);
                }
                catch {
                    return System.DateTime.MinValue;
                }
                finally {
                    endStream?.Close();
                    lastRunStream?.Close();
                }
            }
            finally {
                store?.Dispose();
            }
        }
        private partial class LicenseCandidate {
            private readonly System.Nullable<Quaratia.Platform.RpEdition> edition;
            private readonly string licensee;
            private readonly string key;
            private readonly System.Nullable<System.DateTime> expiration;
            private readonly bool isSubscription;
            private readonly XxA7.txAQ info;
            public LicenseCandidate(Quaratia.Platform.Configuration.LicenseJs a) {
                VxDz.txDm.oWct5B();
                if (a != null) {
                    this.edition = new System.Nullable<Quaratia.Platform.RpEdition>(a.licenseType);
                    this.licensee = a.regName;
                    this.key = a.key;
                    this.expiration = a.expireDate;
                    this.isSubscription = true;
                    this.info = IxAq.DecodeLicense(a.regName, a.key, false);
                    return;
                }
                this.edition = new System.Nullable<Quaratia.Platform.RpEdition>();
                this.key = this.licensee = string.Empty;
            }
            /// <summary>
            /// A candidate from a stored licensee and key pair.
            /// </summary>
            public LicenseCandidate(ValueTypes.ValuePair<string, string> a)
                : this(a.First, a.Second) {
            }
            public LicenseCandidate(string a, string b) {
                VxDz.txDm.oWct5B();
                this.licensee = a;
                this.key = b;
                if (!global::MelsaVan.StringExtensions.IsNotEmpty(a) || !global::MelsaVan.StringExtensions.IsNotEmpty(b)) {
                    return;
                }
                this.info = IxAq.DecodeLicense(a, b, false);
                this.edition = new System.Nullable<Quaratia.Platform.RpEdition>(Info.omZH());
                this.expiration = new System.Nullable<System.DateTime>(Info.BmZ7());
                this.isSubscription = Quaratia.Platform.Configuration.Extensions.IsSubscription(Info.FmZ2());
            }
            [System.Runtime.CompilerServices.SpecialName]
            public System.Nullable<Quaratia.Platform.RpEdition> GetEdition() {
                return edition;
            }
            public string Licensee
            {
                get
                {
                    return this.licensee;
                }
            }
            public string Key
            {
                get { return this.key; }
            }
            [System.Runtime.CompilerServices.SpecialName]
            public System.Nullable<System.DateTime> GetExpiration() {
                return this.expiration;
            }
            public bool IsSubscription
            {
                get { return this.isSubscription; }
            }
            private XxA7.txAQ Info
            {
                get
                {
                    return info;
                }
            }
            [System.Runtime.CompilerServices.SpecialName]
            public bool IsEmpty() {
                return string.IsNullOrWhiteSpace(this.Licensee) && string.IsNullOrWhiteSpace(this.Key);
            }
            public override bool Equals(object a) {
                IxAq.LicenseCandidate other = a as IxAq.LicenseCandidate;
                if (AreEqual(other, null)) {
                    return false;
                }
                if (GetEdition() != other.GetEdition()) {
                    return false;
                }
                if (!string.Equals(Licensee, other.Licensee)) {
                    return false;
                }
                if (!string.Equals(Key, other.Key)) {
                    return false;
                }
                return GetExpiration().Equals(other.GetExpiration());
            }
            public override int GetHashCode() {
                int hash = GetEdition().GetHashCode() * 397;
                hash = (hash ^ (Licensee == null ? 0 : Licensee.GetHashCode())) * 397;
                hash = (hash ^ (Key == null ? 0 : Key.GetHashCode())) * 397;
                return hash ^ GetExpiration().GetHashCode();
            }
            [System.Runtime.CompilerServices.SpecialName]
            public bool IsValid() {
                if (this.Info == null) {
                    return false;
                }
                return G2e.a2K.dvxb(this.Info.HmZE());
            }
            public static bool AreEqual(object a, object b) {
                return object.Equals(a, b);
            }
            public static bool AreNotEqual(object a, object b) {
                return !object.Equals(a, b);
            }
        }
    }
}
