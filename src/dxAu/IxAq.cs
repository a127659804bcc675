namespace dxAu {
    public abstract partial class IxAq {
        private static readonly System.DateTime MinimumLicenseDate;
        private static readonly System.DateTime BetaExpirationDate;
        private static readonly System.DateTime BetaWarningDate;
        private static bool settingHandlerRegistered;
        private static readonly object SyncRoot;
        private static bool trialKeyFlag;
        private static Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> licenseResponse;
        private static string licenseErrorMessage;
        private static XxA7.txAQ cachedInfo;
        private static System.DateTime trialEndDate;
        private static readonly rVz.qVm LicenseChangedHandlers;
        private static readonly rVz.qVm LicenseActivatedHandlers;
        private static readonly string[] BlockedKeys;
        private static readonly System.Collections.Generic.List<oP8.sPq<Quaratia.Platform.RpEdition, bxAd.uxAx>> EditionDecryptors;
        [System.Runtime.CompilerServices.SpecialName]
        private static double DaysUntilBetaExpiration() {
            System.TimeSpan remaining = BetaExpirationDate - System.DateTime.UtcNow;
            return remaining.TotalDays;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static double DaysUntilTrialEnd() {
            System.TimeSpan remaining = Lmbh() - System.DateTime.UtcNow;
            return remaining.TotalDays;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static int DaysPastExpiration() {
            System.DateTime date = Info.BmZ7().Date;
            System.TimeSpan remaining = date - System.DateTime.UtcNow.Date;
            return (int)remaining.TotalDays - 6;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static int ServerDaysRemaining() {
            System.Nullable<System.DateTime> serverExpiration = GetServerExpiration();
            System.DateTime date = serverExpiration.HasValue ? serverExpiration.GetValueOrDefault() : System.DateTime.UtcNow;
            return (int)global::Shared.Numerics.NumberExtensions.Round(global::Shared.Numerics.NumberExtensions.DaysUntil(date, true), 0, System.MidpointRounding.AwayFromZero);
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static int LicenseDaysRemaining() {
            return (int)global::Shared.Numerics.NumberExtensions.Round(global::Shared.Numerics.NumberExtensions.DaysUntil(Info.BmZ7(), true), 0, System.MidpointRounding.AwayFromZero);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static bool fmCY() {
            return trialKeyFlag;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetTrialKeyFlag(bool value) {
            trialKeyFlag = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> GetLicenseResponse() {
            return licenseResponse;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetLicenseResponse(Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> value) {
            licenseResponse = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static string YmCj() {
            return licenseErrorMessage;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void CmCL(object value) {
            licenseErrorMessage = (string)value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static XxA7.txAQ Rmbw() {
            return cachedInfo;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static void SetCachedInfo(object value) {
            cachedInfo = (XxA7.txAQ)value;
        }
        /// <summary>
        /// The decoded licence in force; null while no valid key is stored.
        /// </summary>
        private static XxA7.txAQ Info {
            get { return Rmbw(); }
            set { SetCachedInfo(value); }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static System.DateTime Lmbh() {
            return trialEndDate;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void MmbM(System.DateTime value) {
            trialEndDate = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static bool FmbT() {
            if (bmbB()) {
                return false;
            }
            return DaysUntilTrialEnd() >= 0d;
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
        [System.Runtime.CompilerServices.SpecialName]
        public static bool bmbB() {
            return Info != null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static string rmbu() {
            if (Info != null) {
                return Info.Licensee;
            }
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(414536));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static Quaratia.Platform.LicenseExpirationState ymb4() {
            XxA7.txAQ info = Info;
            if (info != null) {
                return info.HmZE();
            }
            return Quaratia.Platform.LicenseExpirationState.None;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static bool GmbR() {
            bool isValidLicense = bmbB() && !G2e.a2K.Kvx7(ymb4());
            if (Quaratia.Platform.Configuration.Configurations.IsBeta) {
                return DaysUntilBetaExpiration() >= 0d & isValidLicense;
            }
            if (isValidLicense) {
                return true;
            }
            return DaysUntilTrialEnd() >= 0d;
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
            oP8.sPq<string, string> key = umbK();
            IxAq.LicenseCandidate candidate = new IxAq.LicenseCandidate(key.First, key.OTRD());
            System.Nullable<Quaratia.Platform.RpEdition> edition = candidate.GetEdition();
            if (!edition.HasValue || candidate.IsSubscription || !candidate.IsValid()) {
                return "";
            }
            edition = candidate.GetEdition();
            return G2e.a2K.Eviq(edition.Value);
        }
        private static Quaratia.Platform.LicenseStatusMessage Warning(bool val) {
            if (val) {
                return Quaratia.Platform.LicenseStatusMessage.Warning;
            }
            return Quaratia.Platform.LicenseStatusMessage.None;
        }
        private static Quaratia.Platform.LicenseStatusMessage GracePeriodFlag(bool value) {
            if (value) {
                return Quaratia.Platform.LicenseStatusMessage.GracePeriod;
            }
            return Quaratia.Platform.LicenseStatusMessage.None;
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
        public static string cmZL() {
            if (!bmbB()) {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(417942));
            }
            return hVv.VV2.IT1i(wxDc.FxDB.bJku(417972), rmbu());
        }
        public static string ymZz() {
            return "";
        }
        static IxAq() {
            VxDz.txDm.oWct5B();
            MinimumLicenseDate = new System.DateTime(2019, 1, 1);
            BetaExpirationDate = new System.DateTime(2021, 3, 1);
            BetaWarningDate = BetaExpirationDate.AddDays(-5d);
            SyncRoot = new object();
            licenseErrorMessage = "";
            LicenseChangedHandlers = new rVz.qVm();
            LicenseActivatedHandlers = new rVz.qVm();
            BlockedKeys = new string[]{
                wxDc.FxDB.bJku(418012),
                wxDc.FxDB.bJku(418144),
                wxDc.FxDB.bJku(418276),
                wxDc.FxDB.bJku(418408),
                wxDc.FxDB.bJku(418540),
                wxDc.FxDB.bJku(418672),
                wxDc.FxDB.bJku(418804),
                wxDc.FxDB.bJku(418936),
                wxDc.FxDB.bJku(419068),
                wxDc.FxDB.bJku(419200),
                wxDc.FxDB.bJku(419332),
                wxDc.FxDB.bJku(419464),
                wxDc.FxDB.bJku(419596),
                wxDc.FxDB.bJku(419728),
                wxDc.FxDB.bJku(419860),
                wxDc.FxDB.bJku(419992),
                wxDc.FxDB.bJku(420124),
                wxDc.FxDB.bJku(420256),
                wxDc.FxDB.bJku(418276),
                wxDc.FxDB.bJku(420388),
                wxDc.FxDB.bJku(420520),
                wxDc.FxDB.bJku(420652),
                wxDc.FxDB.bJku(420784),
                wxDc.FxDB.bJku(420916),
                wxDc.FxDB.bJku(421048),
                wxDc.FxDB.bJku(421180),
                wxDc.FxDB.bJku(421312),
                wxDc.FxDB.bJku(421444),
                wxDc.FxDB.bJku(421312),
                wxDc.FxDB.bJku(421576),
                wxDc.FxDB.bJku(421708),
                wxDc.FxDB.bJku(421840),
                wxDc.FxDB.bJku(421972),
                wxDc.FxDB.bJku(422104),
                wxDc.FxDB.bJku(422236),
                wxDc.FxDB.bJku(422368),
                wxDc.FxDB.bJku(422500),
                wxDc.FxDB.bJku(422632),
                wxDc.FxDB.bJku(422764),
                wxDc.FxDB.bJku(422896),
                wxDc.FxDB.bJku(423028),
                wxDc.FxDB.bJku(423160),
                wxDc.FxDB.bJku(423292),
                wxDc.FxDB.bJku(423424),
                wxDc.FxDB.bJku(423556),
                wxDc.FxDB.bJku(421840),
                wxDc.FxDB.bJku(423688),
                wxDc.FxDB.bJku(423820),
                wxDc.FxDB.bJku(423952),
                wxDc.FxDB.bJku(424084),
                wxDc.FxDB.bJku(424216),
                wxDc.FxDB.bJku(424348),
                wxDc.FxDB.bJku(424480),
                wxDc.FxDB.bJku(424612),
                wxDc.FxDB.bJku(424744),
                wxDc.FxDB.bJku(424876),
                wxDc.FxDB.bJku(425008),
                wxDc.FxDB.bJku(425140),
                wxDc.FxDB.bJku(425272),
                wxDc.FxDB.bJku(425404),
                wxDc.FxDB.bJku(425536),
                wxDc.FxDB.bJku(425668),
                wxDc.FxDB.bJku(425800),
                wxDc.FxDB.bJku(425932),
                wxDc.FxDB.bJku(426064),
                wxDc.FxDB.bJku(426196),
                wxDc.FxDB.bJku(426328),
                wxDc.FxDB.bJku(426460),
                wxDc.FxDB.bJku(426592),
                wxDc.FxDB.bJku(426724),
                wxDc.FxDB.bJku(426856),
                wxDc.FxDB.bJku(426988),
                wxDc.FxDB.bJku(427120),
                wxDc.FxDB.bJku(427252),
                wxDc.FxDB.bJku(427384),
                wxDc.FxDB.bJku(427516),
                wxDc.FxDB.bJku(427648),
                wxDc.FxDB.bJku(427780),
                wxDc.FxDB.bJku(427912),
                wxDc.FxDB.bJku(428044),
                wxDc.FxDB.bJku(428176),
                wxDc.FxDB.bJku(428308),
                wxDc.FxDB.bJku(428440),
                wxDc.FxDB.bJku(428572),
                wxDc.FxDB.bJku(428704),
                wxDc.FxDB.bJku(428836),
                wxDc.FxDB.bJku(428968),
                wxDc.FxDB.bJku(429100),
                wxDc.FxDB.bJku(429232),
                wxDc.FxDB.bJku(429364),
                wxDc.FxDB.bJku(429496),
                wxDc.FxDB.bJku(429628),
                wxDc.FxDB.bJku(429760),
                wxDc.FxDB.bJku(429892),
                wxDc.FxDB.bJku(430024),
                wxDc.FxDB.bJku(430156),
                wxDc.FxDB.bJku(430288),
                wxDc.FxDB.bJku(430420),
                wxDc.FxDB.bJku(430552),
                wxDc.FxDB.bJku(430684),
                wxDc.FxDB.bJku(430816),
                wxDc.FxDB.bJku(430024),
                wxDc.FxDB.bJku(430948),
                wxDc.FxDB.bJku(431080),
                wxDc.FxDB.bJku(431212),
                wxDc.FxDB.bJku(431344),
                wxDc.FxDB.bJku(431476),
                wxDc.FxDB.bJku(431608),
                wxDc.FxDB.bJku(431740),
                wxDc.FxDB.bJku(431872),
                wxDc.FxDB.bJku(432004),
                wxDc.FxDB.bJku(432136),
                wxDc.FxDB.bJku(432268),
                wxDc.FxDB.bJku(432400),
                wxDc.FxDB.bJku(432532),
                wxDc.FxDB.bJku(432664),
                wxDc.FxDB.bJku(432796),
                wxDc.FxDB.bJku(432928),
                wxDc.FxDB.bJku(433060),
                wxDc.FxDB.bJku(433152),
                wxDc.FxDB.bJku(433284),
                wxDc.FxDB.bJku(433414),
                wxDc.FxDB.bJku(420256),
                wxDc.FxDB.bJku(433546),
                wxDc.FxDB.bJku(433686),
                wxDc.FxDB.bJku(433826),
                wxDc.FxDB.bJku(433966),
                wxDc.FxDB.bJku(434098),
                wxDc.FxDB.bJku(434230),
                wxDc.FxDB.bJku(434362),
                wxDc.FxDB.bJku(434494),
                wxDc.FxDB.bJku(434626),
                wxDc.FxDB.bJku(434758),
                wxDc.FxDB.bJku(434890),
                wxDc.FxDB.bJku(435022),
                wxDc.FxDB.bJku(435154),
                wxDc.FxDB.bJku(435286),
                wxDc.FxDB.bJku(435418),
                wxDc.FxDB.bJku(435550),
                wxDc.FxDB.bJku(435682),
                wxDc.FxDB.bJku(435814),
                wxDc.FxDB.bJku(435946),
                wxDc.FxDB.bJku(436078),
                wxDc.FxDB.bJku(436210),
                wxDc.FxDB.bJku(436342),
                wxDc.FxDB.bJku(436474),
                wxDc.FxDB.bJku(436606),
                wxDc.FxDB.bJku(436738),
                wxDc.FxDB.bJku(436870),
                wxDc.FxDB.bJku(437002),
                wxDc.FxDB.bJku(437134),
                wxDc.FxDB.bJku(437266),
                wxDc.FxDB.bJku(437398),
                wxDc.FxDB.bJku(437530),
                wxDc.FxDB.bJku(437662),
                wxDc.FxDB.bJku(437794),
                wxDc.FxDB.bJku(437926),
                wxDc.FxDB.bJku(438058),
                wxDc.FxDB.bJku(438190),
                wxDc.FxDB.bJku(438322),
                wxDc.FxDB.bJku(438454),
                wxDc.FxDB.bJku(438586),
                wxDc.FxDB.bJku(438718),
                wxDc.FxDB.bJku(438850),
                wxDc.FxDB.bJku(438982),
                wxDc.FxDB.bJku(439114)
            };
            // The edition decryptors need the licence keys of Configurations.2.cs, whose decryption
            // (Shaggy) is lost; they are added in IxAq.2.cs. While that half is out of the build the
            // list stays empty, so DecodeLicense refuses every key (state None, never licensed).
            EditionDecryptors = new System.Collections.Generic.List<oP8.sPq<Quaratia.Platform.RpEdition, bxAd.uxAx>>();
            AddEditionDecryptors(EditionDecryptors);
            if (!settingHandlerRegistered) {
                JmCt(false, true);
            }
        }
        public static void QmCw() {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(SyncRoot, ref lockTaken);
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(SyncRoot);
                }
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
            oP8.sPq<string, string> serverKey = cmbI();
            IxAq.LicenseCandidate serverLicense = new IxAq.LicenseCandidate(serverKey.First, serverKey.OTRD());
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
        private static void QueryLicenseServer(object callback, bool quiet) {
            try {
                try {
                    bool lockTaken = false;
                    try {
                        System.Threading.Monitor.Enter(SyncRoot, ref lockTaken);
                        SetLicenseResponse(null);
                        CmCL("");
                        Hvl.kvr account = ets.AppSettings.Tv2y();
                        if (account.nvKl()) {
                            string url = string.Concat(Ewx.Rws.AppUrl, wxDc.FxDB.bJku(439270));
                            sPO.LPv<string, string> fields = new sPO.LPv<string, string>();
                            fields[wxDc.FxDB.bJku(69118)] = account.Email;
                            fields[wxDc.FxDB.bJku(69266)] = global::MelsaVan.Crypto.StringEncryption.Decrypt(account.Password);
                            SetLicenseResponse(Ewx.Rws.Upload<Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse>>(url, fields, null, null, true, !quiet, null));
                            CmCL(GetLicenseResponse() != null ? GetLicenseResponse().errorMessage ?? "" : global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ServerNoResponse, "", ""));
                            if (GetLicenseResponse() != null && GetLicenseResponse().ErrorType == Quaratia.International.ValderoErrorType.AuthenticationFailed) {
                                account.HvKK();
                            }
                        }
                        else if (account.hvKZ()) {
                            SetLicenseResponse(Ewx.Rws.Upload<Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse>>(string.Concat(Ewx.Rws.AppUrl, wxDc.FxDB.bJku(439318), System.Uri.EscapeDataString(account.Token)), new sPO.LPv<string, string>(), null, null, true, !quiet, null));
                            CmCL(GetLicenseResponse() != null ? GetLicenseResponse().errorMessage ?? "" : global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ServerNoResponse, "", ""));
                            if (GetLicenseResponse() != null && GetLicenseResponse().ErrorType == Quaratia.International.ValderoErrorType.AuthenticationFailed) {
                                account.HvKK();
                            }
                        }
                    }
                    finally {
                        if (lockTaken) {
                            System.Threading.Monitor.Exit(SyncRoot);
                        }
                    }
                }
                catch (System.Exception) {
                }
            }
            finally {
                ((Lg5.Ogg)callback).Invoke();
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
        public static Quaratia.Platform.LicenseRetrievalMessage PmCv(Quaratia.Platform.Configuration.ResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> a) {
            if (a == null) {
                return Quaratia.Platform.LicenseRetrievalMessage.ErrorConnecting;
            }
            if (a.success && a.data.bestLicense == null) {
                return Quaratia.Platform.LicenseRetrievalMessage.NoLicensesAssigned;
            }
            return !a.success ? Quaratia.Platform.LicenseRetrievalMessage.Custom : Quaratia.Platform.LicenseRetrievalMessage.None;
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
        private static string SharedKeyFilePath() {
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), wxDc.FxDB.bJku(68528), wxDc.FxDB.bJku(68542), wxDc.FxDB.bJku(439382));
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static string LegacyKeyFilePath() {
            return System.IO.Path.Combine(AppRuntime.AppHost.Storage.bCY4(), wxDc.FxDB.bJku(439402));
        }
        private static void RestoreSharedKeyFile() {
            try {
                System.IO.FileInfo target = new System.IO.FileInfo(SharedKeyFilePath());
                string legacyPath = string.Concat(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), wxDc.FxDB.bJku(439424));
                if (!target.Exists && System.IO.File.Exists(legacyPath)) {
                    if (!target.Directory.Exists) {
                        target.Directory.Create();
                    }
                    System.IO.File.Copy(legacyPath, SharedKeyFilePath(), true);
                    IVT.HVG.VTxX(string.Concat(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), wxDc.FxDB.bJku(216222)));
                }
                string backupPath = System.IO.Path.Combine(new string[] {
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                    wxDc.FxDB.bJku(68528),
                    wxDc.FxDB.bJku(68542),
                    wxDc.FxDB.bJku(439452),
                    wxDc.FxDB.bJku(439462)
                });
                if (!target.Exists && System.IO.File.Exists(backupPath)) {
                    if (!target.Directory.Exists) {
                        target.Directory.Create();
                    }
                    System.IO.File.Copy(backupPath, SharedKeyFilePath(), true);
                }
                string fallbackPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), wxDc.FxDB.bJku(68528), wxDc.FxDB.bJku(68542), wxDc.FxDB.bJku(439462));
                if (!target.Exists && System.IO.File.Exists(fallbackPath)) {
                    if (!target.Directory.Exists) {
                        target.Directory.Create();
                    }
                    System.IO.File.Copy(fallbackPath, SharedKeyFilePath(), true);
                }
            }
            catch (System.Exception) {
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static oP8.sPq<string, string> umbK() {
            return SplitKey(ets.AppSettings.fvVs());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static oP8.sPq<string, string> smbG() {
            return SplitKey(ets.AppSettings.SvVw());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static oP8.sPq<string, string> cmbI() {
            return SplitKey(ets.AppSettings.OvVB());
        }
        private static oP8.sPq<string, string> SplitKey(object value) {
            if (!string.IsNullOrWhiteSpace((string)value)) {
                string[] parts = ((string)value).Split('~');
                if (parts.Length > 1) {
                    return new oP8.sPq<string, string>(parts[0], parts[1]);
                }
            }
            return new oP8.sPq<string, string>("", "");
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void wmbb(object a) {
            LicenseChangedHandlers.Add((System.Delegate)a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void CmbD(object a) {
            LicenseChangedHandlers.Remove((System.Delegate)a);
        }
        private static void RaiseLicenseChanged(object args) {
            LicenseChangedHandlers.Raise(typeof(IxAq), (System.EventArgs)args);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void Mmbo(System.EventHandler<h2J.VariableEventArgs> a) {
            LicenseActivatedHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void nmb8(System.EventHandler<h2J.VariableEventArgs> a) {
            LicenseActivatedHandlers.Remove(a);
        }
        private static void RaiseLicenseActivated(object args) {
            LicenseActivatedHandlers.Raise(typeof(IxAq), (System.EventArgs)args);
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
        private static string ReadFileText(object path) {
            string text = null;
            try {
                if (System.IO.File.Exists((string)path)) {
                    System.IO.StreamReader reader = System.IO.File.OpenText((string)path);
                    text = reader.ReadToEnd();
                    reader.Close();
                }
            }
            catch (System.Exception) {
            }
            return text;
        }
        private static bool IsMissingText(object value) {
            if (global::MelsaVan.StringExtensions.IsEmpty((string)value)) {
                return true;
            }
            if (Quaratia.Platform.Configuration.Configurations.IsBeta) {
                return ((string)value).Length < 5;
            }
            return false;
        }
        private static bool IsBlockedKey(object key) {
            return System.Array.IndexOf<string>(BlockedKeys, (string)key) > -1;
        }
        static partial void AddEditionDecryptors(System.Collections.Generic.List<oP8.sPq<Quaratia.Platform.RpEdition, bxAd.uxAx>> decryptors);
        private static bxAd.uxAx CreateDecryptor(object key) {
            bxAd.uxAx decryptor = new bxAd.uxAx(bxAd.uxAx.ServiceProviderEnum.Rijndael);
            decryptor.QmZO(wxDc.FxDB.bJku(439480));
            decryptor.Key = (string)key;
            return decryptor;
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
            foreach (oP8.sPq<Quaratia.Platform.RpEdition, bxAd.uxAx> pair in EditionDecryptors) {
                Quaratia.Platform.RpEdition edition = pair.First;
                byte[] data = pair.OTRD().dCyM(keyBytes);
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
        public static string mmCg(object licensee, object key) {
            return string.Concat((string)licensee, wxDc.FxDB.bJku(105956), (string)key);
        }
        private static Quaratia.Platform.LicenseExpirationState GetExpirationState(object licensee, object data, Quaratia.Platform.Configuration.Term term, System.DateTime expiration) {
            if (!MatchesLicensee(licensee, data)) {
                return Quaratia.Platform.LicenseExpirationState.Valid | Quaratia.Platform.LicenseExpirationState.IncorrectLicensee;
            }
            if (Quaratia.Platform.Configuration.Extensions.IsSubscription(term) && expiration < System.DateTime.UtcNow.Date) {
                return Quaratia.Platform.LicenseExpirationState.Valid | Quaratia.Platform.LicenseExpirationState.Expired;
            }
            return Quaratia.Platform.LicenseExpirationState.Valid;
        }
        private static bool MatchesLicensee(object licensee, object data) {
            byte[] keyData = (byte[])data;
            yxAA.txAH hasher = new yxAA.txAH(yxAA.txAH.ServiceProviderEnum.MD5);
            hasher.SmZ1(wxDc.FxDB.bJku(439480));
            byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(((string)licensee).Trim().ToLowerInvariant());
            byte[] input = new byte[nameBytes.Length + keyData.Length - 16];
            System.Array.Copy(nameBytes, 0, input, 0, nameBytes.Length);
            System.Array.Copy(keyData, 16, input, nameBytes.Length, keyData.Length - 16);
            byte[] hash = hasher.ImZP(input);
            for (int index = 0; index < 16; index++) {
                if (hash[index] != keyData[index]) {
                    return false;
                }
            }
            return true;
        }
        public static bool XmC3(object store) {
            if (!StoreFileExists(wxDc.FxDB.bJku(439246), store)) {
                return true;
            }
            return ReadStoreDate(wxDc.FxDB.bJku(439246), store) != System.DateTime.MaxValue;
        }
        private static bool StoreFileExists(object name, object store) {
            return ((System.IO.IsolatedStorage.IsolatedStorageFile)store).FileExists((string)name);
        }
        private static System.IO.IsolatedStorage.IsolatedStorageFileStream OpenStoreFile(object name, object store) {
            return new System.IO.IsolatedStorage.IsolatedStorageFileStream((string)name, System.IO.FileMode.Open, System.IO.FileAccess.Read, (System.IO.IsolatedStorage.IsolatedStorageFile)store);
        }
        private static void WriteStoreDate(object name, System.DateTime date, object store) {
            var stream = new System.IO.IsolatedStorage.IsolatedStorageFileStream((string)name, System.IO.FileMode.Create, System.IO.FileAccess.Write, (System.IO.IsolatedStorage.IsolatedStorageFile)store);
            try {
                var writer = new System.IO.StreamWriter(stream);
                writer.Write(EncryptDate(date));
                writer.Flush();
            }
            finally {
                stream?.Dispose();
            }
        }
        private static System.DateTime ReadStoreDate(object name, object store) {
            System.IO.IsolatedStorage.IsolatedStorageFileStream stream = OpenStoreFile(name, store);
            try {
                return ReadDate(stream);
            }
            finally {
                stream?.Dispose();
            }
        }
        private static void DeleteStoreFile(object name, object store) {
            ((System.IO.IsolatedStorage.IsolatedStorageFile)store).DeleteFile((string)name);
        }
        private static System.IO.FileInfo GetDataFile(object name) {
            return new System.IO.FileInfo(System.IO.Path.Combine(AppRuntime.AppHost.Storage.NCYl(), (string)name));
        }
        private static void WriteDataFileDate(object name, System.DateTime date) {
            if (AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.Mac) {
                return;
            }
            System.IO.FileInfo file = GetDataFile(name);
            try {
                if (file.Exists) {
                    file.Attributes = System.IO.FileAttributes.Normal;
                    file.Delete();
                }
                var writer = file.CreateText();
                try {
                    writer.Write(EncryptDate(date));
                    writer.Close();
                    file.Attributes |= System.IO.FileAttributes.Hidden;
                }
                finally {
                    writer?.Dispose();
                }
            }
            catch (System.Exception) {
            }
        }
        private static System.DateTime ReadDataFileDate(object file) {
            var stream = ((System.IO.FileInfo)file).Open(System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.DateTime date;
            try {
                date = ReadDate(stream);
            }
            finally {
                stream?.Dispose();
            }
            return date;
        }
        private static System.DateTime ReadDate(object stream) {
            var reader = new System.IO.StreamReader((System.IO.Stream)stream);
            try {
                return DecryptDate(reader.ReadToEnd());
            }
            finally {
                reader?.Dispose();
            }
        }
        public static void emCb(System.DateTime a) {
            var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
            try {
                WriteStoreDate(wxDc.FxDB.bJku(439562), System.DateTime.MinValue, store);
                WriteStoreDate(wxDc.FxDB.bJku(439584), a, store);
            }
            finally {
                store?.Dispose();
            }
            WriteDataFileDate(wxDc.FxDB.bJku(439608), a);
        }
        private static void InitializeTrialDates() {
            int days = 30;
            try {
                if (System.IO.File.Exists(LegacyKeyFilePath())) {
                    string[] parts = System.IO.File.OpenText(LegacyKeyFilePath()).ReadToEnd().Split('~');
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
        private static void ExtendTrial(int days) {
            emCb(System.DateTime.UtcNow + new System.TimeSpan(days, 0, 0, 0, 0));
        }
        public static void BmCo() {
        }
        public static void mmC8() {
        }
        private static System.DateTime ResolveTrialEnd(System.DateTime trialEnd, System.DateTime lastRun, System.DateTime backupEnd, object store) {
            System.DateTime stamp = System.DateTime.UtcNow;
            if (lastRun > System.DateTime.UtcNow) {
                trialEnd = System.DateTime.MinValue;
                stamp = System.DateTime.MaxValue;
            }
            WriteStoreDate(wxDc.FxDB.bJku(439562), stamp, store);
            if (backupEnd != trialEnd) {
                trialEnd = System.DateTime.MinValue;
            }
            return trialEnd;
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
        private static System.DateTime DecryptDate(object text) {
            return new System.DateTime(long.Parse(CreateDateCipher().dCyM((string)text)));
        }
        private static string EncryptDate(System.DateTime date) {
            return CreateDateCipher().aCyQ(date.Ticks.ToString());
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static bxAd.uxAx CreateDateCipher() {
            bxAd.uxAx cipher = new bxAd.uxAx(bxAd.uxAx.ServiceProviderEnum.TripleDES);
            cipher.Key = wxDc.FxDB.bJku(439626);
            cipher.QmZO(wxDc.FxDB.bJku(439722));
            return cipher;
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
            public LicenseCandidate(oP8.sPq<string, string> a)
                : this(a.First, a.OTRD()) {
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
