/*
 * Holds the process-wide licence and trial state in static fields and answers whether the
 * application may run: a decoded licence cached in Info, a trial end date, and, in beta builds, a
 * fixed beta cutoff that overrides the trial. The static constructor fills the blocked-key and
 * edition-decryptor lists and then calls the partial hooks AddEditionDecryptors and
 * LoadStoredLicense in that order. QueryLicenseServer fetches licence data for the signed-in
 * account while holding SyncRoot, and invokes its callback whatever happens. Trial dates are
 * stored as TripleDES-encrypted tick counts in isolated storage and in a hidden data file, and
 * ResolveTrialEnd cross-checks these copies. Keys are tied to a licensee through an MD5-based
 * check in MatchesLicensee, and GetExpirationState turns that check and the term into a state.
 */
namespace dxAu {
    public abstract partial class IxAq {
        private static readonly System.DateTime MinimumLicenseDate;
        /// <summary>
        /// Fixed cutoff for beta builds: once it passes, GmbR reports not licensed even with a
        /// valid key.
        /// </summary>
        private static readonly System.DateTime BetaExpirationDate;
        /// <summary>
        /// Set in the static constructor to five days before BetaExpirationDate.
        /// </summary>
        private static readonly System.DateTime BetaWarningDate;
        private static bool settingHandlerRegistered;
        /// <summary>
        /// Lock taken by QueryLicenseServer for the whole server round trip and briefly by QmCw.
        /// </summary>
        private static readonly object SyncRoot;
        private static bool trialKeyFlag;
        /// <summary>
        /// Last server reply. It is reset to null at the start of each query, so a failed or
        /// skipped query leaves null rather than a stale reply.
        /// </summary>
        private static Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> licenseResponse;
        /// <summary>
        /// Starts empty and is rewritten by every query that reaches the server; a reply without an
        /// errorMessage stores "" rather than null.
        /// </summary>
        private static string licenseErrorMessage;
        /// <summary>
        /// Backing field of Info; bmbB treats any non-null value as licensed.
        /// </summary>
        private static XxA7.txAQ cachedInfo;
        /// <summary>
        /// Read through Lmbh and written through MmbM; FmbT and GmbR compare it with the current
        /// UTC time.
        /// </summary>
        private static System.DateTime trialEndDate;
        /// <summary>
        /// Handlers are raised with typeof(IxAq) as sender, because the class has only static
        /// members and no instance to pass.
        /// </summary>
        private static readonly rVz.qVm LicenseChangedHandlers;
        private static readonly rVz.qVm LicenseActivatedHandlers;
        /// <summary>
        /// Keys refused by IsBlockedKey through an exact, case-sensitive lookup; an entry that
        /// appears twice has no extra effect.
        /// </summary>
        private static readonly string[] BlockedKeys;
        /// <summary>
        /// Each entry pairs an edition with the cipher that decodes keys for it; only
        /// AddEditionDecryptors adds entries.
        /// </summary>
        private static readonly System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>> EditionDecryptors;
        [System.Runtime.CompilerServices.SpecialName]
        private static double DaysUntilBetaExpiration() {
            // Positive before the beta cutoff and negative after it; for example, half a day
            // before the cutoff gives 0.5.
            System.TimeSpan remaining = BetaExpirationDate - System.DateTime.UtcNow;
            return remaining.TotalDays;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static double DaysUntilTrialEnd() {
            // While trialEndDate still has its default value (DateTime.MinValue), the result is
            // hugely negative, so the trial counts as over.
            System.TimeSpan remaining = Lmbh() - System.DateTime.UtcNow;
            return remaining.TotalDays;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static int DaysPastExpiration() {
            // Only calendar dates are compared, so the time of day drops out and TotalDays is a
            // whole number. Info must be non-null here, or this throws.
            System.DateTime date = Info.BmZ7().Date;
            System.TimeSpan remaining = date - System.DateTime.UtcNow.Date;
            // Worked example: if the date from Info.BmZ7() is 10 days after today this returns 4;
            // if it is today it returns -6.
            return (int)remaining.TotalDays - 6;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static int LicenseDaysRemaining() {
            // Rounds half away from zero, so 2.5 days gives 3 and -2.5 gives -3. Info must be
            // non-null.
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
            // The setter casts through SetCachedInfo, so assigning an object that is not a txAQ
            // throws InvalidCastException.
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
            // An installation with a decoded licence is never reported as being in trial, even if
            // a trial end date lies ahead.
            if (bmbB()) {
                return false;
            }
            // The boundary counts as in trial: exactly zero days left still returns true.
            return DaysUntilTrialEnd() >= 0d;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static bool bmbB() {
            // This only says that a licence was decoded; whether it has expired or names the wrong
            // licensee is judged separately through ymb4.
            return Info != null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static string rmbu() {
            if (Info != null) {
                return Info.Licensee;
            }
            // Fallback text from the resource table, used when no licence is cached.
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(414536));
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static Quaratia.Platform.LicenseExpirationState ymb4() {
            // Reads Info once into a local, so the null check and the call see the same object.
            XxA7.txAQ info = Info;
            if (info != null) {
                return info.HmZE();
            }
            // None means no licence is cached; a cached licence reports its own state.
            return Quaratia.Platform.LicenseExpirationState.None;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static bool GmbR() {
            // A licence counts only if one is cached and G2e.a2K.Kvx7 returns false for its
            // expiration state.
            bool isValidLicense = bmbB() && !G2e.a2K.Kvx7(ymb4());
            // Beta builds ignore the trial entirely: they need both a counting licence and a
            // cutoff that has not yet passed. The non-short-circuit & evaluates both sides.
            if (Quaratia.Platform.Configuration.Configurations.IsBeta) {
                return DaysUntilBetaExpiration() >= 0d & isValidLicense;
            }
            // Outside beta, a counting licence wins; otherwise the trial decides, with zero days
            // left still allowed.
            if (isValidLicense) {
                return true;
            }
            return DaysUntilTrialEnd() >= 0d;
        }
        private static Quaratia.Platform.LicenseStatusMessage Warning(bool val) {
            // Maps true to the Warning flag and false to None, so callers can OR the results
            // together.
            if (val) {
                return Quaratia.Platform.LicenseStatusMessage.Warning;
            }
            return Quaratia.Platform.LicenseStatusMessage.None;
        }
        private static Quaratia.Platform.LicenseStatusMessage GracePeriodFlag(bool value) {
            // Same mapping as Warning, but for the GracePeriod flag.
            if (value) {
                return Quaratia.Platform.LicenseStatusMessage.GracePeriod;
            }
            return Quaratia.Platform.LicenseStatusMessage.None;
        }
        public static string cmZL() {
            // With no licence cached, a fixed resource text is returned; otherwise a resource
            // format string is filled with the licensee from rmbu.
            if (!bmbB()) {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(417942));
            }
            return hVv.VV2.IT1i(wxDc.FxDB.bJku(417972), rmbu());
        }
        public static string ymZz() {
            return "";
        }
        static IxAq() {
            // Called before any field is assigned, so it runs ahead of every resource lookup
            // below.
            VxDz.txDm.oWct5B();
            MinimumLicenseDate = new System.DateTime(2019, 1, 1);
            BetaExpirationDate = new System.DateTime(2021, 3, 1);
            // The warning date is derived rather than stored: five days before the beta cutoff.
            BetaWarningDate = BetaExpirationDate.AddDays(-5d);
            SyncRoot = new object();
            licenseErrorMessage = "";
            LicenseChangedHandlers = new rVz.qVm();
            LicenseActivatedHandlers = new rVz.qVm();
            // Entries are fetched by number from the resource table; repeated numbers yield
            // repeated entries.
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
            EditionDecryptors = new System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>>();
            // Runs before LoadStoredLicense, so the loader already has every decryptor the hook
            // adds.
            AddEditionDecryptors(EditionDecryptors);
            // A partial method, so it compiles to nothing when no implementing declaration exists,
            // and Info then stays null.
            LoadStoredLicense();
        }
        static partial void LoadStoredLicense();
        /// <summary>
        /// Takes and immediately releases SyncRoot. The only effect is to block until a server
        /// query running on another thread has finished.
        /// </summary>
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
        /// <summary>
        /// The callback must be an Lg5.Ogg. It runs in the outer finally, so it fires after
        /// success, after a swallowed exception and when the account has no credentials at all.
        /// </summary>
        private static void QueryLicenseServer(object callback, bool quiet) {
            try {
                try {
                    bool lockTaken = false;
                    try {
                        System.Threading.Monitor.Enter(SyncRoot, ref lockTaken);
                        // Clears the previous reply and message first, so readers never mix old
                        // and new results.
                        SetLicenseResponse(null);
                        CmCL("");
                        Hvl.kvr account = ets.AppSettings.Tv2y();
                        // Two ways to authenticate: email and password posted as form fields, or a
                        // token placed in the URL. If neither applies, no request is made and the
                        // reply stays null.
                        if (account.nvKl()) {
                            string url = string.Concat(Ewx.Rws.AppUrl, wxDc.FxDB.bJku(439270));
                            sPO.LPv<string, string> fields = new sPO.LPv<string, string>();
                            fields[wxDc.FxDB.bJku(69118)] = account.Email;
                            // The stored password is decrypted just before it is sent.
                            fields[wxDc.FxDB.bJku(69266)] = global::MelsaVan.Crypto.StringEncryption.Decrypt(account.Password);
                            // The quiet flag is passed negated as the sixth argument of Upload.
                            SetLicenseResponse(Ewx.Rws.Upload<Quaratia.Platform.Configuration.RpResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse>>(url, fields, null, null, true, !quiet, null));
                            // Records the server's errorMessage (empty if absent), or the
                            // server-no-response message when no reply came back at all.
                            CmCL(GetLicenseResponse() != null ? GetLicenseResponse().errorMessage ?? "" : global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(Quaratia.International.ValderoErrorType.ServerNoResponse, "", ""));
                            // An authentication failure triggers account.HvKK; other errors leave
                            // the account untouched.
                            if (GetLicenseResponse() != null && GetLicenseResponse().ErrorType == Quaratia.International.ValderoErrorType.AuthenticationFailed) {
                                account.HvKK();
                            }
                        }
                        else if (account.hvKZ()) {
                            // EscapeDataString keeps characters such as '+' or '/' in the token
                            // from changing the URL.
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
        /// null gives ErrorConnecting; success without a bestLicense gives NoLicensesAssigned; any
        /// failure gives Custom; success with a licence gives None.
        /// </summary>
        public static Quaratia.Platform.LicenseRetrievalMessage PmCv(Quaratia.Platform.Configuration.ResponseObject<Quaratia.Platform.Configuration.LicenseInfoResponse> a) {
            if (a == null) {
                return Quaratia.Platform.LicenseRetrievalMessage.ErrorConnecting;
            }
            if (a.success && a.data.bestLicense == null) {
                return Quaratia.Platform.LicenseRetrievalMessage.NoLicensesAssigned;
            }
            return !a.success ? Quaratia.Platform.LicenseRetrievalMessage.Custom : Quaratia.Platform.LicenseRetrievalMessage.None;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static string SharedKeyFilePath() {
            // Path under the machine-wide common application data folder, two folder levels deep.
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), wxDc.FxDB.bJku(68528), wxDc.FxDB.bJku(68542), wxDc.FxDB.bJku(439382));
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static string LegacyKeyFilePath() {
            // Same file name scheme, but under the application's own storage folder.
            return System.IO.Path.Combine(AppRuntime.AppHost.Storage.bCY4(), wxDc.FxDB.bJku(439402));
        }
        /// <summary>
        /// Tries to recreate the shared key file from three other locations in turn, copying from
        /// one only when the shared file was reported missing. Any IO or permission failure is
        /// swallowed, leaving the file as it was.
        /// </summary>
        private static void RestoreSharedKeyFile() {
            try {
                System.IO.FileInfo target = new System.IO.FileInfo(SharedKeyFilePath());
                string legacyPath = string.Concat(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), wxDc.FxDB.bJku(439424));
                // Before copying, the directory is created if absent, because File.Copy does not
                // create folders.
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
        /// <summary>
        /// Splits on '~' and keeps the first two parts; "abc~def~x" gives ("abc", "def"). A blank
        /// value, or one without '~', gives two empty strings.
        /// </summary>
        private static ValueTypes.ValuePair<string, string> SplitKey(object value) {
            if (!string.IsNullOrWhiteSpace((string)value)) {
                string[] parts = ((string)value).Split('~');
                if (parts.Length > 1) {
                    return new ValueTypes.ValuePair<string, string>(parts[0], parts[1]);
                }
            }
            return new ValueTypes.ValuePair<string, string>("", "");
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void wmbb(object a) {
            // The argument is cast to Delegate, so any other object throws InvalidCastException.
            LicenseChangedHandlers.Add((System.Delegate)a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void CmbD(object a) {
            LicenseChangedHandlers.Remove((System.Delegate)a);
        }
        private static void RaiseLicenseChanged(object args) {
            // Passes the args cast to EventArgs to the handlers added through wmbb.
            LicenseChangedHandlers.Raise(typeof(IxAq), (System.EventArgs)args);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void Mmbo(System.EventHandler<h2J.VariableEventArgs> a) {
            // Handlers added here are raised by RaiseLicenseActivated.
            LicenseActivatedHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void nmb8(System.EventHandler<h2J.VariableEventArgs> a) {
            LicenseActivatedHandlers.Remove(a);
        }
        private static void RaiseLicenseActivated(object args) {
            LicenseActivatedHandlers.Raise(typeof(IxAq), (System.EventArgs)args);
        }
        /// <summary>
        /// Returns null, not empty, when the file is missing or reading fails.
        /// </summary>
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
        /// <summary>
        /// In beta builds values shorter than five characters also count as missing; "abcd" is
        /// missing in beta but present otherwise.
        /// </summary>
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
            // Array.IndexOf uses string equality, so only an exact, case-sensitive match is
            // blocked.
            return System.Array.IndexOf<string>(BlockedKeys, (string)key) > -1;
        }
        static partial void AddEditionDecryptors(System.Collections.Generic.List<ValueTypes.ValuePair<Quaratia.Platform.RpEdition, Encryption.SymmetricCipher>> decryptors);
        /// <summary>
        /// Each call builds a fresh Rijndael cipher with the shared salt and the given key string.
        /// </summary>
        private static Encryption.SymmetricCipher CreateDecryptor(object key) {
            Encryption.SymmetricCipher decryptor = new Encryption.SymmetricCipher(Encryption.SymmetricCipher.ServiceProviderEnum.Rijndael);
            decryptor.SetSalt(wxDc.FxDB.bJku(439480));
            decryptor.Key = (string)key;
            return decryptor;
        }
        public static string mmCg(object licensee, object key) {
            // Joins licensee and key with a fixed separator from the resource table.
            return string.Concat((string)licensee, wxDc.FxDB.bJku(105956), (string)key);
        }
        private static Quaratia.Platform.LicenseExpirationState GetExpirationState(object licensee, object data, Quaratia.Platform.Configuration.Term term, System.DateTime expiration) {
            // The licensee check comes first, so a key that is both expired and issued to another
            // name reports only IncorrectLicensee. Valid is set in every result.
            if (!MatchesLicensee(licensee, data)) {
                return Quaratia.Platform.LicenseExpirationState.Valid | Quaratia.Platform.LicenseExpirationState.IncorrectLicensee;
            }
            // Only subscription terms can expire. The expiration is compared with today's UTC
            // date, so an expiration dated today still counts as valid.
            if (Quaratia.Platform.Configuration.Extensions.IsSubscription(term) && expiration < System.DateTime.UtcNow.Date) {
                return Quaratia.Platform.LicenseExpirationState.Valid | Quaratia.Platform.LicenseExpirationState.Expired;
            }
            return Quaratia.Platform.LicenseExpirationState.Valid;
        }
        private static bool MatchesLicensee(object licensee, object data) {
            // Layout: the first 16 bytes are a stored hash, the rest is the payload. Data shorter
            // than 16 bytes makes the copies below throw.
            byte[] keyData = (byte[])data;
            yxAA.txAH hasher = new yxAA.txAH(yxAA.txAH.ServiceProviderEnum.MD5);
            // Salted with the same resource string that CreateDecryptor uses.
            hasher.SmZ1(wxDc.FxDB.bJku(439480));
            // The name is trimmed and lower-cased first, so " Some Name " and "some name" hash the
            // same.
            byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(((string)licensee).Trim().ToLowerInvariant());
            // Hash input is the UTF-8 name bytes followed by the payload bytes, skipping the
            // 16-byte stored hash.
            byte[] input = new byte[nameBytes.Length + keyData.Length - 16];
            System.Array.Copy(nameBytes, 0, input, 0, nameBytes.Length);
            System.Array.Copy(keyData, 16, input, nameBytes.Length, keyData.Length - 16);
            byte[] hash = hasher.ImZP(input);
            // Compares only the first 16 bytes of the computed hash, which is the full length of
            // an MD5 digest.
            for (int index = 0; index < 16; index++) {
                if (hash[index] != keyData[index]) {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns true when the marker file is absent; otherwise returns true unless the date
        /// stored in it is DateTime.MaxValue.
        /// </summary>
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
            // Read-only open with FileMode.Open, so a missing file throws.
            return new System.IO.IsolatedStorage.IsolatedStorageFileStream((string)name, System.IO.FileMode.Open, System.IO.FileAccess.Read, (System.IO.IsolatedStorage.IsolatedStorageFile)store);
        }
        private static void WriteStoreDate(object name, System.DateTime date, object store) {
            // FileMode.Create truncates any earlier content; the stream is disposed even if
            // encryption throws.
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
            // The stream is disposed in the finally, while a decryption or parse failure still
            // propagates to the caller.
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
            // On Mac nothing is written, so only the isolated-storage copies exist there.
            if (AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.Mac) {
                return;
            }
            System.IO.FileInfo file = GetDataFile(name);
            try {
                // Attributes are reset before deleting, because a hidden or read-only file may
                // refuse deletion.
                if (file.Exists) {
                    file.Attributes = System.IO.FileAttributes.Normal;
                    file.Delete();
                }
                var writer = file.CreateText();
                try {
                    writer.Write(EncryptDate(date));
                    writer.Close();
                    // The file is hidden only after a successful write; any failure along the way
                    // is swallowed.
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
            // Opens the file read-only; a missing file throws.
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
                // Decrypts the whole stream content and parses it back to ticks; text that is not
                // numeric throws FormatException.
                return DecryptDate(reader.ReadToEnd());
            }
            finally {
                reader?.Dispose();
            }
        }
        /// <summary>
        /// Sets the trial end in three places: one store file is reset to MinValue, a second gets
        /// the date, and the hidden data file gets the date too.
        /// </summary>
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
        private static void ExtendTrial(int days) {
            // Counts from the current UTC time; 30 gives a trial end 30 days from now.
            emCb(System.DateTime.UtcNow + new System.TimeSpan(days, 0, 0, 0, 0));
        }
        public static void BmCo() {
        }
        public static void mmC8() {
        }
        private static System.DateTime ResolveTrialEnd(System.DateTime trialEnd, System.DateTime lastRun, System.DateTime backupEnd, object store) {
            System.DateTime stamp = System.DateTime.UtcNow;
            // A last-run time in the future means the clock was moved back. The trial end is then
            // wiped and MaxValue is stored as the stamp.
            if (lastRun > System.DateTime.UtcNow) {
                trialEnd = System.DateTime.MinValue;
                stamp = System.DateTime.MaxValue;
            }
            // Stamp goes to the same store file that emCb resets to MinValue. Normally it holds
            // the current time.
            WriteStoreDate(wxDc.FxDB.bJku(439562), stamp, store);
            // Any mismatch between the backup copy and the primary trial end also wipes the trial.
            // For example, if the two ends differ by one tick, the result is MinValue.
            if (backupEnd != trialEnd) {
                trialEnd = System.DateTime.MinValue;
            }
            return trialEnd;
        }
        private static System.DateTime DecryptDate(object text) {
            // Round-trips the tick count exactly, but the result always has
            // DateTimeKind.Unspecified.
            return new System.DateTime(long.Parse(CreateDateCipher().Decrypt((string)text)));
        }
        private static string EncryptDate(System.DateTime date) {
            // Stores the tick count as a decimal string before encrypting.
            return CreateDateCipher().Encrypt(date.Ticks.ToString());
        }
        [System.Runtime.CompilerServices.SpecialName]
        private static Encryption.SymmetricCipher CreateDateCipher() {
            // A new TripleDES cipher with a fixed key and salt is built on every call, so writer
            // and reader always agree.
            Encryption.SymmetricCipher cipher = new Encryption.SymmetricCipher(Encryption.SymmetricCipher.ServiceProviderEnum.TripleDES);
            cipher.Key = wxDc.FxDB.bJku(439626);
            cipher.SetSalt(wxDc.FxDB.bJku(439722));
            return cipher;
        }
    }
}
