/*
 * Keeps the application's license state in static members: it reads a licensee and key pair from
 * files and settings, decodes the key against each edition's decryptor, and publishes the result
 * through Info, IsLicensed and the edition set in Configurations. Refresh is the central step: it
 * clears Info, reads the trial end from encrypted copies in isolated storage and a hidden file,
 * decodes the stored key and recomputes CanStartTrial. ApplyKey stores a new pair and calls
 * Refresh, then raises LicenseChanged, and LicenseActivated on first activation. FetchLicenseInfo
 * queries the server under SyncRoot and leaves the reply in LastResponse, which
 * ApplyServerResponse merges with the stored key through PickBetter. ComputeStatus turns beta,
 * subscription, server and trial dates into LicenseStatusMessage flags, and GetStatus and
 * ShowLicenseWarnings map those flags to messages and buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Quaratia.International;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using ErKy;
using Kdn;
using wrKK;

namespace arKb
{
    public abstract partial class wrKV
    {
        private partial class Frvb
        {
            /// <summary>
            /// Null when no key was decoded; Equals and GetHashCode treat a null edition as
            /// different from any actual edition value.
            /// </summary>
            private readonly RpEdition? edition;

            private readonly string licensee;

            private readonly string key;

            private readonly DateTime? expireDate;

            /// <summary>
            /// Set to true for every server license, while for a stored key it comes from the
            /// decoded term through Subscription.
            /// </summary>
            private readonly bool isSubscription;

            /// <summary>
            /// Decoded key details; left null when a constructor skips decoding, which makes
            /// IsValid false.
            /// </summary>
            private readonly HrKN info;

            /// <summary>
            /// Takes edition, licensee, key and expiry as the server reported them, and decodes the
            /// key only to fill Info for IsValid. A null license gives empty strings and no
            /// edition, expiry, info or subscription flag, so PickBetter rejects it on its first
            /// check.
            /// </summary>
            public Frvb(LicenseJs license)
            {
                if (license != null)
                {
                    edition = license.licenseType;
                    licensee = license.regName;
                    key = license.key;
                    expireDate = license.expireDate;
                    isSubscription = true;
                    // Decoding passes false for the legacy-monthly flag, so an old monthly key
                    // counts as perpetual only if it matches the pair stored in UqTX.
                    info = DecodeLicense(license.regName, license.key, false);
                    return;
                }
                edition = null;
                key = "";
                licensee = "";
            }

            /// <summary>
            /// Decodes only when hUM.aUs.Y2qf accepts both strings; otherwise edition, expiry and
            /// info stay at their defaults and the subscription flag stays false.
            /// </summary>
            public Frvb(string licensee, string key)
            {
                this.licensee = licensee;
                this.key = key;
                if (hUM.aUs.Y2qf(licensee) && hUM.aUs.Y2qf(key))
                {
                    info = DecodeLicense(licensee, key, false);
                    // Edition, expiry and subscription flag all come from the decoded key itself,
                    // not from any server data.
                    edition = Info.snxr();
                    expireDate = Info.nns0();
                    isSubscription = Quaratia.Platform.Configuration.Extensions.Subscription(Info.snxG());
                }
            }

            public RpEdition? Edition => edition;

            public string Licensee => licensee;

            public string Key => key;

            public DateTime? ExpireDate => expireDate;

            public bool IsSubscription => isSubscription;

            private HrKN Info => info;

            /// <summary>
            /// True only when both licensee and key are null, empty or whitespace; a key without a
            /// licensee, or a licensee without a key, is not empty.
            /// </summary>
            public bool IsEmpty
            {
                get
                {
                    if (!string.IsNullOrWhiteSpace(Licensee))
                    {
                        return false;
                    }
                    return string.IsNullOrWhiteSpace(Key);
                }
            }

            /// <summary>
            /// Needs decoded info and then defers to l50.i5Q.DqR1 on its expiration state; a
            /// blocked or undecodable key still has info, so the answer rests on that state alone.
            /// </summary>
            public bool IsValid
            {
                get
                {
                    if (Info != null)
                    {
                        return l50.i5Q.DqR1(Info.RnsD());
                    }
                    return false;
                }
            }

            /// <summary>
            /// Value equality over edition (value and presence), licensee, key and expiry; the
            /// subscription flag and decoded info are ignored, matching the fields GetHashCode
            /// mixes. ApplyServerResponse relies on this through == to tell whether the stored key
            /// won.
            /// </summary>
            public override bool Equals(object obj)
            {
                Frvb other = obj as Frvb;
                if (other == null)
                {
                    return false;
                }
                RpEdition? thisEdition = Edition;
                RpEdition? otherEdition = other.Edition;
                // Comparing GetValueOrDefault and HasValue separately keeps a null edition from
                // matching the edition whose value is the enum default.
                if (thisEdition.GetValueOrDefault() == otherEdition.GetValueOrDefault() && thisEdition.HasValue == otherEdition.HasValue
                    && string.Equals(Licensee, other.Licensee)
                    && string.Equals(Key, other.Key))
                {
                    DateTime? thisExpire = ExpireDate;
                    return thisExpire.Equals(other.ExpireDate);
                }
                return false;
            }

            /// <summary>
            /// Folds each field in with XOR and then multiplies by 397; arithmetic wraps on
            /// overflow in the default unchecked context. Null strings and null nullables hash as
            /// 0, so objects that are equal always get equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                RpEdition? thisEdition = Edition;
                int hash = thisEdition.GetHashCode() * 397;
                int licenseeHash = Licensee != null ? Licensee.GetHashCode() : 0;
                hash = (hash ^ licenseeHash) * 397;
                int keyHash = Key != null ? Key.GetHashCode() : 0;
                hash = (hash ^ keyHash) * 397;
                DateTime? thisExpire = ExpireDate;
                return hash ^ thisExpire.GetHashCode();
            }

            /// <summary>
            /// Both operators go through object.Equals, which handles null on either side before
            /// calling the override, so comparing with null never throws.
            /// </summary>
            public static bool operator ==(Frvb left, Frvb right)
            {
                return object.Equals(left, right);
            }

            public static bool operator !=(Frvb left, Frvb right)
            {
                return !object.Equals(left, right);
            }
        }

        /// <summary>
        /// Lower bound on a key's expiry: Refresh and ValidateKey reject any key that expires
        /// earlier, and PickBetter rejects perpetual keys that do.
        /// </summary>
        private static readonly DateTime MinimumKeyDate;

        private static readonly DateTime BetaEndDate;

        /// <summary>
        /// Set five days before BetaEndDate in the static constructor; once it has passed,
        /// ShowLicenseWarnings calls RqZ4(true).
        /// </summary>
        private static readonly DateTime BetaWarningDate;

        /// <summary>
        /// Guards the one-time subscription of OnSettingsChanged in Refresh; it is still false when
        /// the static constructor checks it.
        /// </summary>
        private static bool settingsHandlerAttached;

        /// <summary>
        /// Held by FetchLicenseInfo for the whole request; WaitForPendingRequest locks it only to
        /// block until that request finishes.
        /// </summary>
        private static readonly object SyncRoot;

        private static readonly EventHelpers.WeakEvent licenseChangedHandlers;

        private static readonly EventHelpers.WeakEvent licenseActivatedHandlers;

        /// <summary>
        /// Keys matched exactly, case-sensitive, by IsBlockedKey; DecodeLicense gives a match the
        /// Blocked state before any decryption. Some entries repeat, which Array.IndexOf tolerates.
        /// </summary>
        private static readonly string[] BlockedKeys;

        /// <summary>
        /// Tried in list order by DecodeLicense; the first decryptor that yields an expiry in range
        /// decides the key's edition, so two entries may map to the same edition.
        /// </summary>
        private static readonly List<ValueTypes.ValuePair<RpEdition, GrNz>> EditionDecryptors;

        /// <summary>
        /// Fractional days measured against UtcNow; positive while the beta runs and negative after
        /// BetaEndDate.
        /// </summary>
        private static double DaysUntilBetaEnd
        {
            get
            {
                TimeSpan remaining = BetaEndDate - DateTime.UtcNow;
                return remaining.TotalDays;
            }
        }

        /// <summary>
        /// Negative once TrialEndDate has passed; when ReadTrialEnd returned DateTime.MinValue it
        /// is hugely negative, so every trial check fails.
        /// </summary>
        private static double DaysLeftInTrial
        {
            get
            {
                TimeSpan remaining = TrialEndDate - DateTime.UtcNow;
                return remaining.TotalDays;
            }
        }

        /// <summary>
        /// Subtracts today's UTC date from the key's expiry date, then subtracts 6, the same offset
        /// ComputeStatus uses for its grace window. Example: expiry 10 days ahead gives 10 - 6 = 4.
        /// Reading it needs a non-null Info.
        /// </summary>
        private static int DaysUntilRenewal
        {
            get
            {
                DateTime expire = Info.nns0();
                TimeSpan remaining = expire.Date - DateTime.UtcNow.Date;
                return (int)remaining.TotalDays - 6;
            }
        }

        /// <summary>
        /// With no stored server expiry the date defaults to now, giving about 0 days. Rounding is
        /// half away from zero, so 2.5 days shows as 3 and -2.5 as -3.
        /// </summary>
        private static int DaysUntilServerExpiry
        {
            get
            {
                DateTime? serverExpire = ServerExpireDate;
                DateTime date = serverExpire.HasValue ? serverExpire.GetValueOrDefault() : DateTime.UtcNow;
                return (int)global::MathUtilities.MathExtensions.Round(global::MathUtilities.MathExtensions.DaysUntil(date, true), 0, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Same rounding as DaysUntilServerExpiry, applied to the decoded key's expiry; reading it
        /// while Info is null throws.
        /// </summary>
        private static int DaysUntilKeyExpiry
        {
            get
            {
                return (int)global::MathUtilities.MathExtensions.Round(global::MathUtilities.MathExtensions.DaysUntil(Info.nns0(), true), 0, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Recomputed by Refresh as licensed and IsTrialAvailable; StartEnterpriseTrial sets it to
        /// false.
        /// </summary>
        public static bool CanStartTrial { get; private set; }

        /// <summary>
        /// Written by FetchLicenseInfo under SyncRoot and read by ApplyServerResponse; null after a
        /// failed or skipped request.
        /// </summary>
        private static RpResponseObject<LicenseInfoResponse> LastResponse { get; set; }

        public static string LastErrorMessage { get; set; }

        /// <summary>
        /// Set only by Refresh, which nulls it first and assigns it again only for a key that
        /// passes DqR1 and the MinimumKeyDate check; IsLicensed is just Info != null.
        /// </summary>
        public static HrKN Info { get; private set; }

        /// <summary>
        /// Loaded by Refresh from ReadTrialEnd; DateTime.MinValue there means no usable trial.
        /// </summary>
        public static DateTime TrialEndDate { get; set; }

        /// <summary>
        /// A licensed user is never reported in trial even with trial days left; otherwise day 0
        /// (end today but not yet passed) still counts.
        /// </summary>
        public static bool IsInTrial
        {
            get
            {
                if (!IsLicensed)
                {
                    return DaysLeftInTrial >= 0.0;
                }
                return false;
            }
        }

        /// <summary>
        /// Unlike IsInTrial this ignores IsLicensed, needs n7l.f7j.yqZg() to be true and uses a
        /// strict &gt; 0. Refresh uses it to force the Enterprise edition while a licensed user
        /// also runs a trial.
        /// </summary>
        private static bool IsTrialRunning
        {
            get
            {
                if (!n7l.f7j.yqZg())
                {
                    return false;
                }
                return DaysLeftInTrial > 0.0;
            }
        }

        /// <summary>
        /// True only when licensed and the string from n7l.f7j.IqTN() is longer than 10 characters;
        /// ApplyKey compares this before and after a key change.
        /// </summary>
        public static bool HasAccountLicense
        {
            get
            {
                if (!IsLicensed)
                {
                    return false;
                }
                return n7l.f7j.IqTN().Length > 10;
            }
        }

        public static bool IsLicensed => Info != null;

        /// <summary>
        /// Falls back to a fixed localized text when nothing is licensed.
        /// </summary>
        public static string LicenseeName
        {
            get
            {
                if (Info == null)
                {
                    return DfF.nf1.i2JE(fraD.xraI.qESJ(414458));
                }
                return Info.Licensee;
            }
        }

        /// <summary>
        /// None when unlicensed, otherwise the decoded key's own state.
        /// </summary>
        public static LicenseExpirationState ExpirationState
        {
            get
            {
                HrKN info = Info;
                if (info == null)
                {
                    return LicenseExpirationState.None;
                }
                return info.RnsD();
            }
        }

        /// <summary>
        /// In beta a build is usable only with a licensed, non-expired key and a beta end not yet
        /// passed; the single &amp; evaluates both sides. Outside beta a licensed key is enough,
        /// else the trial must still have days left, 0 included.
        /// </summary>
        public static bool IsUsable
        {
            get
            {
                bool licensed = IsLicensed && !l50.i5Q.xqRl(ExpirationState);
                if (Configurations.IsBeta)
                {
                    return DaysUntilBetaEnd >= 0.0 & licensed;
                }
                if (licensed)
                {
                    return true;
                }
                return DaysLeftInTrial >= 0.0;
            }
        }

        /// <summary>
        /// Delegates to ShowLicenseWarnings; force shows warnings even when n7l.f7j.VqZJ() would
        /// suppress them.
        /// </summary>
        public static bool CheckLicense(bool force)
        {
            return ShowLicenseWarnings(force);
        }

        /// <summary>
        /// Returns false only when IsUsable is false; every other path returns true whether or not
        /// a message appeared, so the result reports usability.
        /// </summary>
        private static bool ShowLicenseWarnings(bool force)
        {
            if (!IsUsable)
            {
                return false;
            }
            // Beta builds skip trial and renewal messages: after the warning date, and again after
            // the end date, they call RqZ4(true) and report usable.
            if (Configurations.IsBeta)
            {
                if (DateTime.UtcNow > BetaEndDate)
                {
                    n7l.f7j.RqZ4(true);
                    return true;
                }
                if (DateTime.UtcNow > BetaWarningDate)
                {
                    n7l.f7j.RqZ4(true);
                }
                return true;
            }
            // Without force, a true n7l.f7j.VqZJ() suppresses every further warning.
            if (n7l.f7j.VqZJ() && !force)
            {
                return true;
            }
            // Unlicensed path: warns about a removed license in its grace period, or else about a
            // trial between 0 and 10 days as IsBetween decides. Example: 3.6 days left shows 4 in
            // the removed-grace text (rounded) but 3 in the trial text (truncated).
            if (!IsLicensed && !l50.i5Q.xqRl(ExpirationState))
            {
                double daysLeft = DaysLeftInTrial;
                if (ComputeStatus() == (LicenseStatusMessage.Removed | LicenseStatusMessage.GracePeriod))
                {
                    B7o.O78.oq5W(DfF.nf1.K2JI(fraD.xraI.qESJ(414482), new object[] { (int)global::MathUtilities.MathExtensions.Round(daysLeft, 0, MidpointRounding.AwayFromZero), Sf7.Kf5.F2JW }), DfF.nf1.i2JE(fraD.xraI.qESJ(414750)));
                }
                else if (global::MathUtilities.MathExtensions.IsBetween(daysLeft, 0.0, 10.0, true))
                {
                    B7o.O78.oq5W(DfF.nf1.K2JI(fraD.xraI.qESJ(414770), new object[] { (int)daysLeft, Sf7.Kf5.h2JZ }), DfF.nf1.i2JE(fraD.xraI.qESJ(414750)));
                }
                return true;
            }
            // Licensed path: only four status combinations produce a message; any other status
            // leaves the message empty and nothing is shown.
            LicenseStatusMessage status = ComputeStatus();
            string message = "";
            switch (status)
            {
                case LicenseStatusMessage.Expired | LicenseStatusMessage.GracePeriod:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(415652), new object[] { Configurations.AppendVersion(true, true), DaysUntilServerExpiry, Sf7.Kf5.F2JW });
                    break;
                case LicenseStatusMessage.Removed | LicenseStatusMessage.GracePeriod:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(414482), new object[] { (int)global::MathUtilities.MathExtensions.Round(DaysLeftInTrial, 0, MidpointRounding.AwayFromZero), Sf7.Kf5.F2JW });
                    break;
                case LicenseStatusMessage.NeedsServerRefresh | LicenseStatusMessage.Warning:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(415066), new object[] { 31, DaysUntilKeyExpiry });
                    break;
                case LicenseStatusMessage.Expired | LicenseStatusMessage.Warning:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(415292), new object[] { Configurations.AppendVersion(true, true), DaysUntilRenewal, Sf7.Kf5.F2JW });
                    // The perpetual-upgrade text is appended only when GetPerpetualUpgradeNote
                    // returns something for the stored key.
                    string upgradeNote = GetPerpetualUpgradeNote();
                    if (!hUM.aUs.D2qK(upgradeNote))
                    {
                        message = string.Concat(message, DfF.nf1.K2JI(fraD.xraI.qESJ(415490), new object[] { upgradeNote }));
                    }
                    break;
            }
            if (hUM.aUs.D2qK(message))
            {
                return true;
            }
            B7o.O78.oq5W(message, DfF.nf1.i2JE(fraD.xraI.qESJ(414750)));
            return true;
        }

        /// <summary>
        /// Works from the stored key pair in UqTX, not the active Info, and returns an empty string
        /// when that key has no edition, is a subscription or fails IsValid.
        /// </summary>
        private static string GetPerpetualUpgradeNote()
        {
            Frvb current = new Frvb(StoredKeyPair.First, StoredKeyPair.Second);
            RpEdition? edition = current.Edition;
            if (edition.HasValue && !current.IsSubscription && current.IsValid)
            {
                edition = current.Edition;
                return l50.i5Q.CqiN(edition.Value);
            }
            return "";
        }

        /// <summary>
        /// This and GracePeriod turn a condition into an optional flag so ComputeStatus can OR it
        /// onto a base status.
        /// </summary>
        private static LicenseStatusMessage Warning(bool val)
        {
            if (!val)
            {
                return LicenseStatusMessage.None;
            }
            return LicenseStatusMessage.Warning;
        }

        private static LicenseStatusMessage GracePeriod(bool val)
        {
            if (!val)
            {
                return LicenseStatusMessage.None;
            }
            return LicenseStatusMessage.GracePeriod;
        }

        /// <summary>
        /// Priority order: beta first, then subscription server expiry, then subscription key
        /// expiry, then a trial running beside a license; unlicensed users get a status stored in
        /// settings or a trial status. Flags combine, so callers switch on exact combinations.
        /// </summary>
        private static LicenseStatusMessage ComputeStatus()
        {
            if (Configurations.IsBeta)
            {
                // Example: 7 beta days left gives Beta | Warning, while 12 gives plain Beta.
                return LicenseStatusMessage.Beta | Warning(DaysUntilBetaEnd < 10.0);
            }
            if (IsLicensed)
            {
                DateTime? serverExpire = ServerExpireDate;
                // Only subscription keys are checked against server and key expiry; perpetual keys
                // go straight to the trial check.
                if (Quaratia.Platform.Configuration.Extensions.Subscription(Info.snxG()))
                {
                    if (serverExpire.HasValue)
                    {
                        // graceDays shifts server expiry by 6 days. Example: 3 days left gives -3,
                        // below -1, so Expired | GracePeriod; 8 days gives 2, under 4, so Expired
                        // | Warning unless n7l.f7j.HqZr() is true; 12 days gives 6 and falls
                        // through. Exactly 0 days matches neither branch.
                        double serverDays = global::MathUtilities.MathExtensions.DaysUntil(serverExpire.Value, true);
                        double graceDays = serverDays - 6.0;
                        if (serverDays > 0.0)
                        {
                            if (graceDays < -1.0)
                            {
                                return LicenseStatusMessage.Expired | LicenseStatusMessage.GracePeriod;
                            }
                            if (!n7l.f7j.HqZr() && graceDays < 4.0)
                            {
                                return LicenseStatusMessage.Expired | LicenseStatusMessage.Warning;
                            }
                        }
                        if (serverDays < 0.0)
                        {
                            return LicenseStatusMessage.Expired;
                        }
                    }
                    // Key expiry comes after the server check: under 5 days left gives
                    // NeedsServerRefresh | Warning, already past gives plain NeedsServerRefresh,
                    // and exactly 0 falls through.
                    double keyDays = global::MathUtilities.MathExtensions.DaysUntil(Info.nns0(), true);
                    if (keyDays > 0.0 && keyDays < 5.0)
                    {
                        return LicenseStatusMessage.NeedsServerRefresh | LicenseStatusMessage.Warning;
                    }
                    if (keyDays < 0.0)
                    {
                        return LicenseStatusMessage.NeedsServerRefresh;
                    }
                }
                // A licensed user with a running trial reports TrialExpired | Warning; otherwise
                // the licensed status is None.
                if (IsTrialRunning && DaysLeftInTrial >= 0.0)
                {
                    return LicenseStatusMessage.TrialExpired | LicenseStatusMessage.Warning;
                }
                return LicenseStatusMessage.None;
            }
            // The integer from n7l.f7j.aqZG() is cast straight to the enum, so a value that
            // GetStatus does not list makes GetStatus throw.
            LicenseStatusMessage storedStatus = (LicenseStatusMessage)n7l.f7j.aqZG();
            if (storedStatus == LicenseStatusMessage.None)
            {
                // No stored status: TrialExpired, plus Warning while trial days remain, day 0
                // included.
                return LicenseStatusMessage.TrialExpired | Warning(DaysLeftInTrial >= 0.0);
            }
            if (storedStatus != LicenseStatusMessage.Removed)
            {
                return storedStatus;
            }
            // Only Removed gets the grace-period flag added; any other stored status is returned
            // unchanged.
            return storedStatus | GracePeriod(DaysLeftInTrial >= 0.0);
        }

        /// <summary>
        /// Maps ComputeStatus to a message and button flags for a license dialog. Every flag starts
        /// false and each case turns on its own set; beta cases return their own recomputed status,
        /// and any combination not listed throws ArgumentException naming the numeric status.
        /// </summary>
        public static LicenseStatusMessage GetStatus(out string message, out bool showBuyButton, out bool showStartTrialButton, out bool showExtendTrial40Button, out bool showExtendTrial20Button, out bool showContactUsForBusiness, out bool allowCancel)
        {
            LicenseStatusMessage status = ComputeStatus();
            allowCancel = false;
            showContactUsForBusiness = false;
            showExtendTrial20Button = false;
            showStartTrialButton = false;
            showExtendTrial40Button = false;
            showBuyButton = false;
            switch (status)
            {
                case LicenseStatusMessage.None:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(415912), new object[] { LicenseeName });
                    break;
                case LicenseStatusMessage.NeedsServerRefresh:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(416558), new object[] { 31 });
                    showExtendTrial20Button = true;
                    showExtendTrial40Button = true;
                    showStartTrialButton = true;
                    break;
                case LicenseStatusMessage.Expired:
                    message = DfF.nf1.i2JE(fraD.xraI.qESJ(417302));
                    showExtendTrial20Button = true;
                    showStartTrialButton = true;
                    showExtendTrial40Button = true;
                    break;
                case LicenseStatusMessage.Removed:
                    message = DfF.nf1.i2JE(fraD.xraI.qESJ(416970));
                    showExtendTrial20Button = true;
                    showStartTrialButton = true;
                    showExtendTrial40Button = true;
                    break;
                case LicenseStatusMessage.Trial:
                case LicenseStatusMessage.TrialExpired | LicenseStatusMessage.Warning:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(416306), new object[] { (int)global::MathUtilities.MathExtensions.Round(DaysLeftInTrial, 0, MidpointRounding.AwayFromZero) });
                    showContactUsForBusiness = true;
                    showStartTrialButton = true;
                    showBuyButton = true;
                    break;
                case LicenseStatusMessage.TrialExpired:
                    message = DfF.nf1.i2JE(fraD.xraI.qESJ(416458));
                    showExtendTrial20Button = true;
                    showStartTrialButton = true;
                    showBuyButton = true;
                    break;
                case LicenseStatusMessage.Expired | LicenseStatusMessage.GracePeriod:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(417624), new object[] { Configurations.AppendVersion(true, true), DaysUntilServerExpiry });
                    showExtendTrial20Button = true;
                    showStartTrialButton = true;
                    showExtendTrial40Button = true;
                    break;
                case LicenseStatusMessage.Removed | LicenseStatusMessage.GracePeriod:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(417080), new object[] { (int)global::MathUtilities.MathExtensions.Round(DaysLeftInTrial, 0, MidpointRounding.AwayFromZero) });
                    showContactUsForBusiness = true;
                    showStartTrialButton = true;
                    showExtendTrial40Button = true;
                    break;
                case LicenseStatusMessage.NeedsServerRefresh | LicenseStatusMessage.Warning:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(416746), new object[] { 31, DaysUntilKeyExpiry });
                    showContactUsForBusiness = true;
                    showExtendTrial40Button = true;
                    showStartTrialButton = true;
                    break;
                case LicenseStatusMessage.Expired | LicenseStatusMessage.Warning:
                    message = DfF.nf1.K2JI(fraD.xraI.qESJ(417412), new object[] { Configurations.AppendVersion(true, true), DaysUntilRenewal });
                    string upgradeNote = GetPerpetualUpgradeNote();
                    if (!hUM.aUs.D2qK(upgradeNote))
                    {
                        message = string.Concat(message, DfF.nf1.K2JI(fraD.xraI.qESJ(417528), new object[] { upgradeNote }));
                    }
                    showContactUsForBusiness = true;
                    showStartTrialButton = true;
                    showExtendTrial40Button = true;
                    break;
                case LicenseStatusMessage.Beta:
                case LicenseStatusMessage.BetaExpired:
                case LicenseStatusMessage.Beta | LicenseStatusMessage.Warning:
                case LicenseStatusMessage.BetaExpired | LicenseStatusMessage.Warning:
                {
                    // An unlicensed beta user is always reported as BetaExpired | Warning with
                    // only the start-trial button.
                    if (!IsLicensed)
                    {
                        message = DfF.nf1.i2JE(fraD.xraI.qESJ(416086));
                        showStartTrialButton = true;
                        return LicenseStatusMessage.BetaExpired | LicenseStatusMessage.Warning;
                    }
                    LicenseStatusMessage betaStatus = LicenseStatusMessage.Beta;
                    // Past the end the dialog may be cancelled and reports BetaExpired; under 15
                    // whole days left (7.9 truncates to 7) it warns; otherwise it greets the
                    // licensee by name.
                    if (DaysUntilBetaEnd < 0.0)
                    {
                        message = DfF.nf1.K2JI(fraD.xraI.qESJ(415946), new object[] { Sf7.Kf5.n2JL });
                        allowCancel = true;
                        betaStatus = LicenseStatusMessage.BetaExpired;
                    }
                    else if ((int)DaysUntilBetaEnd < 15)
                    {
                        message = DfF.nf1.K2JI(fraD.xraI.qESJ(416008), new object[] { (int)DaysUntilBetaEnd, Sf7.Kf5.n2JL });
                        allowCancel = true;
                        betaStatus = LicenseStatusMessage.Beta | LicenseStatusMessage.Warning;
                    }
                    else
                    {
                        message = DfF.nf1.K2JI(fraD.xraI.qESJ(415912), new object[] { LicenseeName });
                    }
                    return betaStatus;
                }
                default:
                    throw new ArgumentException(string.Format(fraD.xraI.qESJ(417802), (uint)status));
            }
            return status;
        }

        /// <summary>
        /// Two localized texts: one for the unlicensed case, one formatted with LicenseeName.
        /// </summary>
        public static string GetLicenseDescription()
        {
            if (!IsLicensed)
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(417864));
            }
            return DfF.nf1.K2JI(fraD.xraI.qESJ(417894), new object[] { LicenseeName });
        }

        public static string GetLicenseNote()
        {
            return "";
        }

        /// <summary>
        /// Runs once before first use of any static member. The decryptor list is built before
        /// Refresh because Refresh decodes the stored key and DecodeLicense walks
        /// EditionDecryptors.
        /// </summary>
        static wrKV()
        {
            MinimumKeyDate = new DateTime(2019, 1, 1);
            BetaEndDate = new DateTime(2021, 2, 16);
            BetaWarningDate = BetaEndDate.AddDays(-5.0);
            SyncRoot = new object();
            LastErrorMessage = "";
            licenseChangedHandlers = new EventHelpers.WeakEvent();
            licenseActivatedHandlers = new EventHelpers.WeakEvent();
            BlockedKeys = new string[]
            {
                fraD.xraI.qESJ(417934), fraD.xraI.qESJ(418066), fraD.xraI.qESJ(418198), fraD.xraI.qESJ(418330), fraD.xraI.qESJ(418462), fraD.xraI.qESJ(418594), fraD.xraI.qESJ(418726), fraD.xraI.qESJ(418858), fraD.xraI.qESJ(418990), fraD.xraI.qESJ(419122),
                fraD.xraI.qESJ(419254), fraD.xraI.qESJ(419386), fraD.xraI.qESJ(419518), fraD.xraI.qESJ(419650), fraD.xraI.qESJ(419782), fraD.xraI.qESJ(419914), fraD.xraI.qESJ(420046), fraD.xraI.qESJ(420178), fraD.xraI.qESJ(418198), fraD.xraI.qESJ(420310),
                fraD.xraI.qESJ(420442), fraD.xraI.qESJ(420574), fraD.xraI.qESJ(420706), fraD.xraI.qESJ(420838), fraD.xraI.qESJ(420970), fraD.xraI.qESJ(421102), fraD.xraI.qESJ(421234), fraD.xraI.qESJ(421366), fraD.xraI.qESJ(421234), fraD.xraI.qESJ(421498),
                fraD.xraI.qESJ(421630), fraD.xraI.qESJ(421762), fraD.xraI.qESJ(421894), fraD.xraI.qESJ(422026), fraD.xraI.qESJ(422158), fraD.xraI.qESJ(422290), fraD.xraI.qESJ(422422), fraD.xraI.qESJ(422554), fraD.xraI.qESJ(422686), fraD.xraI.qESJ(422818),
                fraD.xraI.qESJ(422950), fraD.xraI.qESJ(423082), fraD.xraI.qESJ(423214), fraD.xraI.qESJ(423346), fraD.xraI.qESJ(423478), fraD.xraI.qESJ(421762), fraD.xraI.qESJ(423610), fraD.xraI.qESJ(423742), fraD.xraI.qESJ(423874), fraD.xraI.qESJ(424006),
                fraD.xraI.qESJ(424138), fraD.xraI.qESJ(424270), fraD.xraI.qESJ(424402), fraD.xraI.qESJ(424534), fraD.xraI.qESJ(424666), fraD.xraI.qESJ(424798), fraD.xraI.qESJ(424930), fraD.xraI.qESJ(425062), fraD.xraI.qESJ(425194), fraD.xraI.qESJ(425326),
                fraD.xraI.qESJ(425458), fraD.xraI.qESJ(425590), fraD.xraI.qESJ(425722), fraD.xraI.qESJ(425854), fraD.xraI.qESJ(425986), fraD.xraI.qESJ(426118), fraD.xraI.qESJ(426250), fraD.xraI.qESJ(426382), fraD.xraI.qESJ(426514), fraD.xraI.qESJ(426646),
                fraD.xraI.qESJ(426778), fraD.xraI.qESJ(426910), fraD.xraI.qESJ(427042), fraD.xraI.qESJ(427174), fraD.xraI.qESJ(427306), fraD.xraI.qESJ(427438), fraD.xraI.qESJ(427570), fraD.xraI.qESJ(427702), fraD.xraI.qESJ(427834), fraD.xraI.qESJ(427966),
                fraD.xraI.qESJ(428098), fraD.xraI.qESJ(428230), fraD.xraI.qESJ(428362), fraD.xraI.qESJ(428494), fraD.xraI.qESJ(428626), fraD.xraI.qESJ(428758), fraD.xraI.qESJ(428890), fraD.xraI.qESJ(429022), fraD.xraI.qESJ(429154), fraD.xraI.qESJ(429286),
                fraD.xraI.qESJ(429418), fraD.xraI.qESJ(429550), fraD.xraI.qESJ(429682), fraD.xraI.qESJ(429814), fraD.xraI.qESJ(429946), fraD.xraI.qESJ(430078), fraD.xraI.qESJ(430210), fraD.xraI.qESJ(430342), fraD.xraI.qESJ(430474), fraD.xraI.qESJ(430606),
                fraD.xraI.qESJ(430738), fraD.xraI.qESJ(429946), fraD.xraI.qESJ(430870), fraD.xraI.qESJ(431002), fraD.xraI.qESJ(431134), fraD.xraI.qESJ(431266), fraD.xraI.qESJ(431398), fraD.xraI.qESJ(431530), fraD.xraI.qESJ(431662), fraD.xraI.qESJ(431794),
                fraD.xraI.qESJ(431926), fraD.xraI.qESJ(432058), fraD.xraI.qESJ(432190), fraD.xraI.qESJ(432322), fraD.xraI.qESJ(432454), fraD.xraI.qESJ(432586), fraD.xraI.qESJ(432718), fraD.xraI.qESJ(432850), fraD.xraI.qESJ(432982), fraD.xraI.qESJ(433074),
                fraD.xraI.qESJ(433206), fraD.xraI.qESJ(433336), fraD.xraI.qESJ(420178), fraD.xraI.qESJ(433468), fraD.xraI.qESJ(433608), fraD.xraI.qESJ(433748), fraD.xraI.qESJ(433888), fraD.xraI.qESJ(434020), fraD.xraI.qESJ(434152), fraD.xraI.qESJ(434284),
                fraD.xraI.qESJ(434416), fraD.xraI.qESJ(434548), fraD.xraI.qESJ(434680), fraD.xraI.qESJ(434812), fraD.xraI.qESJ(434944), fraD.xraI.qESJ(435076), fraD.xraI.qESJ(435208), fraD.xraI.qESJ(435340), fraD.xraI.qESJ(435472), fraD.xraI.qESJ(435604),
                fraD.xraI.qESJ(435736), fraD.xraI.qESJ(435868), fraD.xraI.qESJ(436000), fraD.xraI.qESJ(436132), fraD.xraI.qESJ(436264), fraD.xraI.qESJ(436396), fraD.xraI.qESJ(436528), fraD.xraI.qESJ(436660), fraD.xraI.qESJ(436792), fraD.xraI.qESJ(436924),
                fraD.xraI.qESJ(437056), fraD.xraI.qESJ(437188), fraD.xraI.qESJ(437320), fraD.xraI.qESJ(437452), fraD.xraI.qESJ(437584), fraD.xraI.qESJ(437716), fraD.xraI.qESJ(437848), fraD.xraI.qESJ(437980), fraD.xraI.qESJ(438112), fraD.xraI.qESJ(438244),
                fraD.xraI.qESJ(438376), fraD.xraI.qESJ(438508), fraD.xraI.qESJ(438640), fraD.xraI.qESJ(438772), fraD.xraI.qESJ(438904), fraD.xraI.qESJ(439036)
            };
            List<ValueTypes.ValuePair<RpEdition, GrNz>> list = new List<ValueTypes.ValuePair<RpEdition, GrNz>>();
            list.Add(mdK.BdN.New<RpEdition, GrNz>(RpEdition.Team, CreateEditionDecryptor(Configurations.TeamEncryptionKey)));
            list.Add(mdK.BdN.New<RpEdition, GrNz>(RpEdition.Pro, CreateEditionDecryptor(Configurations.ProEncryptionKey)));
            list.Add(mdK.BdN.New<RpEdition, GrNz>(RpEdition.Enterprise, CreateEditionDecryptor(Configurations.EnterpriseEncryptionKey)));
            list.Add(mdK.BdN.New<RpEdition, GrNz>(RpEdition.Team, CreateEditionDecryptor(Configurations.CaltevexTeamEncryptionKey)));
            EditionDecryptors = list;
            // settingsHandlerAttached is still false on first initialization, so the stored
            // license loads during type initialization; Refresh may call ApplyKey, which calls
            // Refresh again.
            if (!settingsHandlerAttached)
            {
                Refresh(false, true);
            }
        }

        /// <summary>
        /// The empty lock returns as soon as no FetchLicenseInfo holds SyncRoot, so it only waits
        /// out a request in progress.
        /// </summary>
        public static void WaitForPendingRequest()
        {
            lock (SyncRoot)
            {
            }
        }

        /// <summary>
        /// Rebuilds license state from storage. Info is nulled first, so IsLicensed reads false
        /// until a key passes; the trial end is read before the key so IsTrialRunning is current
        /// when the edition is chosen.
        /// </summary>
        public static void Refresh(bool checkServer = false, bool wait = true)
        {
            // Subscribes OnSettingsChanged once; the flag set afterwards makes later calls skip
            // it.
            if (!settingsHandlerAttached)
            {
                n7l.f7j.oqPK(new W72.E7C(OnSettingsChanged));
            }
            settingsHandlerAttached = true;
            Info = null;
            TrialEndDate = ReadTrialEnd();
            ReadStoredKey(out string licensee, out string key);
            HrKN info = DecodeLicense(licensee, key, false);
            if (info != null)
            {
                // A valid key for the licensee name from qESJ(105570) is not kept as a license:
                // while unexpired it becomes a trial of remaining whole days plus one (2.5 days
                // left gives Days 2, so 3). Either way ApplyKey with empty strings stores an empty
                // pair, whose nested Refresh decodes nothing.
                if (l50.i5Q.DqR1(info.RnsD()) && licensee.ToLowerInvariant().Equals(fraD.xraI.qESJ(105570)))
                {
                    if (info.nns0() > DateTime.UtcNow)
                    {
                        n7l.f7j.MqZc(key);
                        n7l.f7j.HasShownTrialEnd70 = false;
                        TimeSpan remaining = info.nns0() - DateTime.UtcNow;
                        SetTrialDays(remaining.Days + 1);
                    }
                    ApplyKey("", "", null);
                    return;
                }
                // A valid key that expires before MinimumKeyDate is decoded but not accepted,
                // leaving Info null.
                if (l50.i5Q.DqR1(info.RnsD()) && MinimumKeyDate <= info.nns0())
                {
                    Info = info;
                    RpEdition edition = Info.snxr();
                    // While a trial runs the Enterprise edition is activated whatever the key's
                    // own edition.
                    if (IsTrialRunning)
                    {
                        edition = RpEdition.Enterprise;
                    }
                    Configurations.SetActiveEdition(edition);
                }
            }
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // Unlicensed with under 25 trial days left, which includes an ended or missing
                // trial, writes DateTime.MaxValue into the marker IsTrialAvailable reads, so that
                // check then fails.
                if (!IsLicensed)
                {
                    if (DaysLeftInTrial < 25.0)
                    {
                        WriteStoredDate(fraD.xraI.qESJ(439168), DateTime.MaxValue, store);
                    }
                    Configurations.ResetEdition();
                }
                // Only licensed users can start a trial, and only while the marker is absent or
                // holds a date other than MaxValue.
                CanStartTrial = IsLicensed && IsTrialAvailable(store);
                if (checkServer)
                {
                    JnxJ(wait);
                }
            }
        }

        /// <summary>
        /// Acts only when the event carries no setting id or id 0 and the user is not logged in;
        /// then it stores the qESJ(105606) string through pqT0 and refreshes with a server check
        /// without waiting. args must be a T7w.F7W or the cast throws.
        /// </summary>
        private static void OnSettingsChanged(object sender, object args)
        {
            int? settingId = ((T7w.F7W)args).NqT2();
            if (settingId.HasValue && settingId.Value != 0)
            {
                return;
            }
            if (n7l.f7j.OqZV().IsLoggedIn())
            {
                return;
            }
            n7l.f7j.pqT0(fraD.xraI.qESJ(105606));
            Refresh(true, false);
        }

        /// <summary>
        /// Returns second only when it passes every check and first fails one, or both pass and
        /// second has a strictly higher edition; all ties go to first. A candidate fails with no
        /// edition, as an expired subscription, when IsValid is false, or as a perpetual key
        /// expiring before MinimumKeyDate. A null expiry compares false and never fails a check.
        /// </summary>
        private static Frvb PickBetter(Frvb first, Frvb second)
        {
            if (!second.Edition.HasValue)
            {
                return first;
            }
            if (second.IsSubscription && second.ExpireDate < DateTime.UtcNow)
            {
                return first;
            }
            if (!second.IsValid)
            {
                return first;
            }
            if (!second.IsSubscription && second.ExpireDate < MinimumKeyDate)
            {
                return first;
            }
            if (!first.Edition.HasValue)
            {
                return second;
            }
            if (first.IsSubscription && first.ExpireDate < DateTime.UtcNow)
            {
                return second;
            }
            if (!first.IsValid)
            {
                return second;
            }
            if (!first.IsSubscription && first.ExpireDate < MinimumKeyDate)
            {
                return second;
            }
            RpEdition? firstEdition = first.Edition;
            RpEdition? secondEdition = second.Edition;
            // Nullable >= is false if either side is null, but both editions are known to have
            // values at this point.
            if (firstEdition >= secondEdition)
            {
                return first;
            }
            return second;
        }

        /// <summary>
        /// Stored as ticks through n7l.f7j, with 0 meaning none in both directions.
        /// </summary>
        private static DateTime? ServerExpireDate
        {
            get
            {
                long ticks = n7l.f7j.IqT8();
                if (ticks != 0L)
                {
                    return new DateTime(ticks);
                }
                return null;
            }
            set
            {
                n7l.f7j.cqTt(value.HasValue ? value.GetValueOrDefault().Ticks : 0L);
            }
        }

        /// <summary>
        /// Merges LastResponse into settings, then applies whichever of the stored and account keys
        /// PickBetter chooses. An account key whose server expiry, or else key expiry, is before
        /// today first gets code 2 or 1 through rqZO, followed by pqT0 with the qESJ(105606)
        /// string, zero server expiry ticks and GqZj(false).
        /// </summary>
        private static void ApplyServerResponse()
        {
            ValueTypes.ValuePair<string, string> accountPair = AccountKeyPair;
            Frvb accountKey = new Frvb(accountPair.First, accountPair.Second);
            if (accountKey.Edition.HasValue && ServerExpireDate < DateTime.UtcNow.Date)
            {
                n7l.f7j.rqZO(2);
                n7l.f7j.pqT0(fraD.xraI.qESJ(105606));
                n7l.f7j.cqTt(0L);
                n7l.f7j.GqZj(false);
            }
            else if (accountKey.Edition.HasValue && accountKey.ExpireDate < DateTime.UtcNow.Date)
            {
                n7l.f7j.rqZO(1);
                n7l.f7j.pqT0(fraD.xraI.qESJ(105606));
                n7l.f7j.cqTt(0L);
                n7l.f7j.GqZj(false);
            }
            RpResponseObject<LicenseInfoResponse> response = LastResponse;
            // The reply is used only when it exists, the server answered, and
            // n7l.f7j.OqZV().Lq4e() holds; a successful reply with a token accepted by L2ec that
            // differs from the current one replaces it.
            if (response != null && response.ErrorType != ValderoErrorType.ServerNoResponse && n7l.f7j.OqZV().Lq4e())
            {
                if (response.success && FHt.jHD.L2ec<char>(response.AuthToken) && response.AuthToken != n7l.f7j.OqZV().Token)
                {
                    n7l.f7j.OqZV().vq4G(response.AuthToken);
                }
                LicenseInfoResponse payload = response.Payload;
                LicenseJs bestLicense = payload != null ? payload.bestLicense : null;
                // Read before the branches below write a new code through rqZO.
                bool keyWasExpired = n7l.f7j.aqZG() == 1;
                // A best license from the server sets code 0 and stores its name and key joined by
                // the qESJ(105606) string as JoinKey does, plus its auto-renew flag and server
                // expiry.
                if (bestLicense != null)
                {
                    n7l.f7j.rqZO(0);
                    if (n7l.f7j.IqTN() == fraD.xraI.qESJ(105606))
                    {
                        n7l.f7j.LqZq(false);
                    }
                    n7l.f7j.pqT0(string.Concat(bestLicense.regName, fraD.xraI.qESJ(105606), bestLicense.key));
                    n7l.f7j.GqZj(bestLicense.autoRenew);
                    ServerExpireDate = bestLicense.expireDate;
                }
                else
                {
                    // No license in the reply: an existing account key whose server expiry is
                    // today or later gets code 4 and a 6-day trial; otherwise a previously stored
                    // code 1 becomes 2.
                    if (!accountKey.IsEmpty && ServerExpireDate >= DateTime.UtcNow.Date)
                    {
                        n7l.f7j.rqZO(4);
                        SetTrialDays(6);
                    }
                    else if (keyWasExpired)
                    {
                        n7l.f7j.rqZO(2);
                    }
                    n7l.f7j.pqT0(fraD.xraI.qESJ(105606));
                    n7l.f7j.cqTt(0L);
                    n7l.f7j.GqZj(false);
                }
            }
            // PickBetter favours the stored key on ties. When it wins, the server expiry becomes
            // that key's own expiry if it is a subscription, else 0.
            Frvb storedKey = new Frvb(StoredKeyPair);
            Frvb serverKey = new Frvb(AccountKeyPair);
            Frvb bestKey = PickBetter(storedKey, serverKey);
            if (bestKey == storedKey)
            {
                HrKN storedInfo = DecodeLicense(storedKey.Licensee, storedKey.Key, false);
                long expireTicks = 0L;
                if (storedInfo != null && Quaratia.Platform.Configuration.Extensions.Subscription(storedInfo.snxG()))
                {
                    expireTicks = storedInfo.nns0().Ticks;
                }
                n7l.f7j.cqTt(expireTicks);
            }
            // ApplyKey refreshes and raises LicenseChanged; a non-empty winner then sets the
            // status code back to 0.
            ApplyKey(bestKey.Licensee, bestKey.Key, null);
            if (!bestKey.IsEmpty)
            {
                n7l.f7j.rqZO(0);
            }
        }

        /// <summary>
        /// Runs one license request under SyncRoot, resetting LastResponse and LastErrorMessage
        /// first so no caller sees an older result. Credentials send the email and a transformed
        /// password as form fields; else an observer token goes escaped into the URL; with neither,
        /// nothing is sent and LastResponse stays null.
        /// </summary>
        private static void FetchLicenseInfo(gHU.FHJ onComplete, bool background)
        {
            try
            {
                try
                {
                    lock (SyncRoot)
                    {
                        LastResponse = null;
                        LastErrorMessage = "";
                        Quaratia.User account = n7l.f7j.OqZV();
                        if (account.HasCredentials())
                        {
                            string url = string.Concat(Dwz.fwl.MYWd(), fraD.xraI.qESJ(439192));
                            hdO.ydF<string, string> form = new hdO.ydF<string, string>();
                            form[fraD.xraI.qESJ(68730)] = account.Email;
                            form[fraD.xraI.qESJ(68878)] = dUb.sUV.U2qY(account.Password);
                            LastResponse = Dwz.fwl.iYWu<RpResponseObject<LicenseInfoResponse>>(url, form, null, null, true, !background, null);
                            string error;
                            // No reply yields the localized no-response text; a reply with a null
                            // errorMessage yields an empty string.
                            if (LastResponse == null)
                            {
                                error = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", "");
                            }
                            else
                            {
                                error = LastResponse.errorMessage ?? "";
                            }
                            LastErrorMessage = error;
                            // Only an AuthenticationFailed reply clears the account's credentials;
                            // other errors keep them.
                            if (LastResponse != null && LastResponse.ErrorType == ValderoErrorType.AuthenticationFailed)
                            {
                                account.ClearCredentials();
                            }
                        }
                        else if (account.HasObserverToken())
                        {
                            LastResponse = Dwz.fwl.iYWu<RpResponseObject<LicenseInfoResponse>>(string.Concat(Dwz.fwl.MYWd(), fraD.xraI.qESJ(439240), Uri.EscapeDataString(account.Token)), new hdO.ydF<string, string>(), null, null, true, !background, null);
                            string error;
                            if (LastResponse != null)
                            {
                                error = LastResponse.errorMessage ?? "";
                            }
                            else
                            {
                                error = global::Quaratia.International.MessageText.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", "");
                            }
                            LastErrorMessage = error;
                            if (LastResponse != null && LastResponse.ErrorType == ValderoErrorType.AuthenticationFailed)
                            {
                                account.ClearCredentials();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // onComplete runs after the lock is released and even when the request threw,
                // since that exception is swallowed.
                onComplete.Invoke();
            }
        }

        /// <summary>
        /// Marks the trial as used before setting its end, so IsTrialAvailable and CanStartTrial
        /// fail from then on; LqZq receives whether a license was active. Without an expiry the
        /// trial lasts 30 days, and the final Refresh loads the new end.
        /// </summary>
        public static void StartEnterpriseTrial(DateTime? expire = null)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                n7l.f7j.LqZq(IsLicensed);
                WriteStoredDate(fraD.xraI.qESJ(439168), DateTime.MaxValue, store);
                CanStartTrial = false;
                if (!expire.HasValue)
                {
                    SetTrialDays(30);
                }
                else
                {
                    SetTrialEnd(expire.Value);
                }
                Refresh(false, true);
            }
        }

        /// <summary>
        /// Checked in order: no response, success without a best license, failure, then success
        /// with a license; the success branch reads response.data directly.
        /// </summary>
        public static LicenseRetrievalMessage GetRetrievalMessage(ResponseObject<LicenseInfoResponse> response)
        {
            if (response == null)
            {
                return LicenseRetrievalMessage.ErrorConnecting;
            }
            if (response.success && response.data.bestLicense == null)
            {
                return LicenseRetrievalMessage.NoLicensesAssigned;
            }
            if (!response.success)
            {
                return LicenseRetrievalMessage.Custom;
            }
            return LicenseRetrievalMessage.None;
        }

        /// <summary>
        /// Checks a user-entered pair, decoding with legacy monthly keys treated as perpetual. Two
        /// empty strings are accepted with null info. Otherwise the first failing step sets the
        /// error: no decode, wrong licensee, DqR1 rejection (expired or invalid), then the expiry
        /// rules below.
        /// </summary>
        public static bool ValidateKey(string licensee, string key, out HrKN info, out LicenseErrorType error)
        {
            error = LicenseErrorType.None;
            info = null;
            if (licensee == "" && key == "")
            {
                return true;
            }
            info = DecodeLicense(licensee, key, true);
            if (info == null)
            {
                error = LicenseErrorType.InvalidCombination;
                return false;
            }
            if (l50.i5Q.YqRu(info.RnsD()))
            {
                error = LicenseErrorType.IncorrectLicensee;
                return false;
            }
            if (!l50.i5Q.DqR1(info.RnsD()))
            {
                if (l50.i5Q.xqRl(info.RnsD()))
                {
                    error = LicenseErrorType.LicenseKeyExpired;
                    return false;
                }
                error = LicenseErrorType.InvalidCombination;
                return false;
            }
            // The special licensee name is accepted only while its key has not expired and
            // bypasses the MinimumKeyDate check.
            if (licensee.ToLowerInvariant().Equals(fraD.xraI.qESJ(105570)))
            {
                if (info.nns0() > DateTime.UtcNow)
                {
                    return true;
                }
                error = LicenseErrorType.LicenseKeyExpired;
                return false;
            }
            if (l50.i5Q.xqRl(info.RnsD()))
            {
                error = LicenseErrorType.LicenseKeyExpired;
                return false;
            }
            if (MinimumKeyDate <= info.nns0())
            {
                return true;
            }
            error = LicenseErrorType.InvalidKeyForProduct;
            return false;
        }

        /// <summary>
        /// Machine-wide path under CommonApplicationData, shared by every user on the machine.
        /// </summary>
        private static string SharedLicenseFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fraD.xraI.qESJ(68140), fraD.xraI.qESJ(68154), fraD.xraI.qESJ(439304));

        private static string LegacyTrialFilePath => Path.Combine(B7o.O78.Dq5B().IFsA(), fraD.xraI.qESJ(439324));

        /// <summary>
        /// Copies a key file from an older location into SharedLicenseFilePath when that file does
        /// not exist yet; any I/O failure is swallowed.
        /// </summary>
        private static void MigrateSharedLicenseFile()
        {
            try
            {
                FileInfo target = new FileInfo(SharedLicenseFilePath);
                string oldFile = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fraD.xraI.qESJ(439346));
                if (!target.Exists && File.Exists(oldFile))
                {
                    if (!target.Directory.Exists)
                    {
                        target.Directory.Create();
                    }
                    // After the first older location is copied, its folder is deleted.
                    File.Copy(oldFile, SharedLicenseFilePath, true);
                    Gfg.FileHelper.DeleteDirectory(string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fraD.xraI.qESJ(215866)));
                }
                string versionFolderFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fraD.xraI.qESJ(68140), fraD.xraI.qESJ(68154), fraD.xraI.qESJ(439374), fraD.xraI.qESJ(439384));
                if (!target.Exists && File.Exists(versionFolderFile))
                {
                    if (!target.Directory.Exists)
                    {
                        target.Directory.Create();
                    }
                    File.Copy(versionFolderFile, SharedLicenseFilePath, true);
                }
                string productFolderFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fraD.xraI.qESJ(68140), fraD.xraI.qESJ(68154), fraD.xraI.qESJ(439384));
                if (!target.Exists && File.Exists(productFolderFile))
                {
                    if (!target.Directory.Exists)
                    {
                        target.Directory.Create();
                    }
                    File.Copy(productFolderFile, SharedLicenseFilePath, true);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each pair is split from a different setting: StoredKeyPair from UqTX, SharedKeyPair from
        /// lqTw and AccountKeyPair from IqTN.
        /// </summary>
        public static ValueTypes.ValuePair<string, string> StoredKeyPair => SplitKey(n7l.f7j.UqTX());

        public static ValueTypes.ValuePair<string, string> SharedKeyPair => SplitKey(n7l.f7j.lqTw());

        public static ValueTypes.ValuePair<string, string> AccountKeyPair => SplitKey(n7l.f7j.IqTN());

        /// <summary>
        /// Splits on '~' and keeps the first two parts; extra parts are dropped, and fewer than two
        /// parts, null or whitespace give two empty strings. Example: "Ann~K1~x" gives ("Ann",
        /// "K1") and "Ann" gives ("", ""). A licensee containing '~' would be split at that
        /// character.
        /// </summary>
        private static ValueTypes.ValuePair<string, string> SplitKey(string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                string[] parts = value.Split(new[] { '~' }, StringSplitOptions.None);
                if (parts.Length > 1)
                {
                    return new ValueTypes.ValuePair<string, string>(parts[0], parts[1]);
                }
            }
            return new ValueTypes.ValuePair<string, string>("", "");
        }

        /// <summary>
        /// Handlers live in a WeakEvent and are raised with typeof(wrKV) as sender, since the class
        /// has no instance.
        /// </summary>
        public static event EventHandler LicenseChanged
        {
            add
            {
                licenseChangedHandlers.Add(value, true);
            }
            remove
            {
                licenseChangedHandlers.Remove(value);
            }
        }

        private static void RaiseLicenseChanged(EventArgs args)
        {
            licenseChangedHandlers.Raise(typeof(wrKV), args);
        }

        public static event EventHandler<f5i.F5X> LicenseActivated
        {
            add
            {
                licenseActivatedHandlers.Add(value, true);
            }
            remove
            {
                licenseActivatedHandlers.Remove(value);
            }
        }

        private static void RaiseLicenseActivated(EventArgs args)
        {
            licenseActivatedHandlers.Raise(typeof(wrKV), args);
        }

        /// <summary>
        /// Decodes the key under the special licensee name and, only if its expiry lies ahead,
        /// stores it, resets HasShownTrialEnd70 and starts an Enterprise trial ending at that
        /// expiry before a silent ping.
        /// </summary>
        public static void StartTrialWithKey(string key)
        {
            HrKN info = DecodeLicense(fraD.xraI.qESJ(105570), key, false);
            if (info.nns0() > DateTime.UtcNow)
            {
                n7l.f7j.MqZc(key);
                n7l.f7j.HasShownTrialEnd70 = false;
                StartEnterpriseTrial(info.nns0());
                YOU.PingPayload.SendSilentPing();
            }
        }

        /// <summary>
        /// Stores the joined pair through VqTM, mirrors it to the shared file on PC, refreshes,
        /// then raises events; licensed state, account-license state and the previous lqTw value
        /// are captured before the write so the changes can be detected.
        /// </summary>
        public static void ApplyKey(string licensee, string key, bool? unused = null)
        {
            bool wasLicensed = IsLicensed;
            bool hadAccountLicense = wasLicensed && HasAccountLicense;
            string previousKey = n7l.f7j.lqTw();
            string combined = string.Concat(licensee, fraD.xraI.qESJ(105606), key);
            n7l.f7j.VqTM(combined);
            // Failures writing the shared file, including missing permission, are ignored; the
            // pair is still stored in settings.
            if (B7o.O78.Gqyu() == OS.PC)
            {
                try
                {
                    StreamWriter writer = new FileInfo(SharedLicenseFilePath).CreateText();
                    writer.Write(combined);
                    writer.Close();
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (Exception)
                {
                }
            }
            Refresh(false, true);
            // LicenseActivated fires only on a change from unlicensed to licensed, carrying false
            // in f5i.F5X.
            if (!wasLicensed && IsLicensed)
            {
                RaiseLicenseActivated(new f5i.F5X(false));
            }
            if (IsLicensed)
            {
                // The activation ping goes out when the joined key differs from the previous
                // value, unless an account license was active both before and after, or whenever
                // n7l.f7j.yqTD() is false; it also records AppliedKeyDate and calls uqTp(true).
                if ((combined != previousKey && (!hadAccountLicense || !HasAccountLicense)) || !n7l.f7j.yqTD())
                {
                    n7l.f7j.AppliedKeyDate = DateTime.UtcNow.Ticks;
                    n7l.f7j.uqTp(true);
                    YOU.PingPayload.SendSignInActivatePing();
                }
            }
            // LicenseChanged is raised on every call, even when nothing changed.
            RaiseLicenseChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Runs migration first so the shared file is in place, then reads a per-user file and the
        /// shared file, using lqTw for either that D2qK flags. PickBetter gets the local key first,
        /// so it wins ties.
        /// </summary>
        private static void ReadStoredKey(out string licensee, out string key)
        {
            MigrateSharedLicenseFile();
            string localKey = ReadText(Path.Combine(B7o.O78.Dq5B().IFsA(), fraD.xraI.qESJ(439384)));
            if (hUM.aUs.D2qK(localKey))
            {
                localKey = n7l.f7j.lqTw();
            }
            string sharedKey = ReadText(SharedLicenseFilePath);
            if (hUM.aUs.D2qK(sharedKey))
            {
                sharedKey = n7l.f7j.lqTw();
            }
            Frvb local = new Frvb(SplitKey(localKey));
            Frvb shared = new Frvb(SplitKey(sharedKey));
            Frvb best = PickBetter(local, shared);
            licensee = best.Licensee;
            key = best.Key;
        }

        /// <summary>
        /// Returns null when the file is missing or any read fails; callers then fall back on a
        /// setting value.
        /// </summary>
        private static string ReadText(string path)
        {
            string text = null;
            try
            {
                if (File.Exists(path))
                {
                    StreamReader reader = File.OpenText(path);
                    text = reader.ReadToEnd();
                    reader.Close();
                }
            }
            catch (Exception)
            {
            }
            return text;
        }

        /// <summary>
        /// In beta builds keys shorter than 5 characters also count as missing.
        /// </summary>
        private static bool IsMissingKey(string key)
        {
            if (hUM.aUs.D2qK(key))
            {
                return true;
            }
            if (Configurations.IsBeta)
            {
                return key.Length < 5;
            }
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match against BlockedKeys.
        /// </summary>
        private static bool IsBlockedKey(string key)
        {
            return Array.IndexOf<string>(BlockedKeys, key) > -1;
        }

        /// <summary>
        /// Every decryptor is a Rijndael GrNz with the same lnsh setting and a per-edition key from
        /// Configurations.
        /// </summary>
        private static GrNz CreateEditionDecryptor(string key)
        {
            GrNz decryptor = new GrNz(GrNz.ServiceProviderEnum.Rijndael);
            decryptor.lnsh(fraD.xraI.qESJ(439402));
            decryptor.Key = key;
            return decryptor;
        }

        /// <summary>
        /// Returns null only for an empty key; a blocked key, a non-Base64 key or one no decryptor
        /// accepts returns an HrKN holding only an expiration state, with no edition or expiry. A
        /// decrypted block holds a 16-byte check value, expiry ticks at offset 16, two version
        /// bytes at 24 and the term at 26.
        /// </summary>
        private static HrKN DecodeLicense(string licensee, string key, bool treatLegacyMonthlyAsPerpetual = false)
        {
            // An empty key means no license at all, so it yields null rather than an HrKN.
            if (key.Length == 0)
            {
                return null;
            }
            if (IsBlockedKey(key))
            {
                HrKN blocked = new HrKN();
                blocked.xnsp(LicenseExpirationState.Blocked);
                return blocked;
            }
            byte[] keyBytes;
            try
            {
                keyBytes = Convert.FromBase64String(key);
            }
            catch (FormatException)
            {
                HrKN invalid = new HrKN();
                invalid.xnsp(LicenseExpirationState.None);
                return invalid;
            }
            foreach (ValueTypes.ValuePair<RpEdition, GrNz> decryptor in EditionDecryptors)
            {
                RpEdition edition = decryptor.First;
                // A null result means this decryptor did not accept the key, so the next one is
                // tried.
                byte[] data = decryptor.Second.EF58(keyBytes);
                if (data == null)
                {
                    continue;
                }
                DateTime expireDate;
                try
                {
                    // An expiry outside the fixed range accepted here means a wrong decryptor and
                    // the loop moves on; an invalid tick count is logged and skipped the same way.
                    DateTime date = new DateTime(BitConverter.ToInt64(data, 16));
                    if (date < new DateTime(2002, 1, 1) || date > new DateTime(2050, 12, 31))
                    {
                        continue;
                    }
                    expireDate = date;
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    Rf4.Logger.LogException(ex);
                    continue;
                }
                byte[] version = new byte[2];
                Array.Copy(data, 24, version, 0, 2);
                Term term = (Term)data[26];
                // Any non-subscription term becomes Perpetual. A Monthly key expiring before a
                // fixed cutoff also becomes perpetual when the caller asks, as ValidateKey does,
                // or when it is the pair stored in UqTX.
                if (!Quaratia.Platform.Configuration.Extensions.Subscription(term))
                {
                    term = Term.Perpetual;
                }
                else if (term == Term.Monthly && expireDate < new DateTime(2021, 5, 15))
                {
                    if (treatLegacyMonthlyAsPerpetual || JoinKey(licensee, key) == n7l.f7j.UqTX())
                    {
                        term = Term.Perpetual;
                    }
                }
                HrKN info = new HrKN();
                info.Hnxj(edition);
                // The state depends on the licensee check and the normalized term, so it is
                // computed from the raw data before the other fields are set.
                info.xnsp(GetExpirationState(licensee, data, term, expireDate));
                info.VnsC(expireDate);
                info.Key = key;
                info.Licensee = licensee;
                info.Version = version;
                info.LnxO(term);
                return info;
            }
            // No decryptor produced an acceptable expiry.
            HrKN unknown = new HrKN();
            unknown.xnsp(LicenseExpirationState.None);
            return unknown;
        }

        /// <summary>
        /// Joins with the qESJ(105606) string, as ApplyKey does, so DecodeLicense can compare the
        /// result with UqTX.
        /// </summary>
        public static string JoinKey(string licensee, string key)
        {
            return string.Concat(licensee, fraD.xraI.qESJ(105606), key);
        }

        /// <summary>
        /// The licensee check comes first: a mismatched name reports IncorrectLicensee even for an
        /// expired key. Only subscription terms expire, compared by UTC date, so a subscription
        /// expiring today is still valid.
        /// </summary>
        private static LicenseExpirationState GetExpirationState(string licensee, byte[] data, Term term, DateTime expireDate)
        {
            if (!LicenseeMatches(licensee, data))
            {
                return LicenseExpirationState.Valid | LicenseExpirationState.IncorrectLicensee;
            }
            if (Quaratia.Platform.Configuration.Extensions.Subscription(term) && expireDate < DateTime.UtcNow.Date)
            {
                return LicenseExpirationState.Valid | LicenseExpirationState.Expired;
            }
            return LicenseExpirationState.Valid;
        }

        /// <summary>
        /// Hashes the trimmed, lower-cased licensee in UTF-8 followed by every decrypted byte from
        /// offset 16, using MD5 set up by mnsM, and requires the 16-byte hash to equal bytes 0 to
        /// 15. Example: " Ann " becomes "ann", 3 bytes; with 32 decrypted bytes the input is 3 + 16
        /// = 19 bytes. Case and surrounding spaces therefore never matter.
        /// </summary>
        private static bool LicenseeMatches(string licensee, byte[] data)
        {
            MrKe.yrKr hasher = new MrKe.yrKr(MrKe.yrKr.ServiceProviderEnum.MD5);
            hasher.mnsM(fraD.xraI.qESJ(439402));
            byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(licensee.Trim().ToLowerInvariant());
            // data is at least 27 bytes here, since DecodeLicense already read offset 26.
            byte[] input = new byte[nameBytes.Length + data.Length - 16];
            Array.Copy(nameBytes, 0, input, 0, nameBytes.Length);
            Array.Copy(data, 16, input, nameBytes.Length, data.Length - 16);
            byte[] hash = hasher.ynsP(input);
            for (int i = 0; i < 16; i++)
            {
                if (hash[i] != data[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Available when the marker is missing or holds any date but DateTime.MaxValue; Refresh
        /// and StartEnterpriseTrial write MaxValue to use it up. A marker that fails to decrypt or
        /// parse throws out of here.
        /// </summary>
        public static bool IsTrialAvailable(IsolatedStorageFile store)
        {
            if (!StoredFileExists(fraD.xraI.qESJ(439168), store))
            {
                return true;
            }
            return ReadStoredDate(fraD.xraI.qESJ(439168), store) != DateTime.MaxValue;
        }

        private static bool StoredFileExists(string name, IsolatedStorageFile store)
        {
            return store.FileExists(name);
        }

        /// <summary>
        /// Opens read-only; a missing file throws FileNotFoundException, which ReadTrialEnd relies
        /// on to detect first use.
        /// </summary>
        private static IsolatedStorageFileStream OpenStoredFile(string name, IsolatedStorageFile store)
        {
            return new IsolatedStorageFileStream(name, FileMode.Open, FileAccess.Read, store);
        }

        /// <summary>
        /// FileMode.Create truncates old content; the writer is flushed before the stream is
        /// disposed so the encrypted text reaches the file.
        /// </summary>
        private static void WriteStoredDate(string name, DateTime value, IsolatedStorageFile store)
        {
            using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(name, FileMode.Create, FileAccess.Write, store))
            {
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(FormatDate(value));
                writer.Flush();
            }
        }

        private static DateTime ReadStoredDate(string name, IsolatedStorageFile store)
        {
            using (IsolatedStorageFileStream stream = OpenStoredFile(name, store))
            {
                return ReadDate(stream);
            }
        }

        private static void DeleteStoredFile(string name, IsolatedStorageFile store)
        {
            store.DeleteFile(name);
        }

        /// <summary>
        /// Lives in the folder from B7o.O78.Dq5B().yFsf(), outside isolated storage, as the second
        /// copy ReadTrialEnd compares against.
        /// </summary>
        private static FileInfo GetHiddenFile(string name)
        {
            return new FileInfo(Path.Combine(B7o.O78.Dq5B().yFsf(), name));
        }

        /// <summary>
        /// Skipped on Mac, so there the hidden copy is never written. An existing file gets Normal
        /// attributes before deletion because hidden or read-only attributes can block it; the new
        /// file is marked Hidden. Errors are swallowed.
        /// </summary>
        private static void WriteHiddenDate(string name, DateTime value)
        {
            if (B7o.O78.Information.MFAA() == OS.Mac)
            {
                return;
            }
            FileInfo file = GetHiddenFile(name);
            try
            {
                if (file.Exists)
                {
                    file.Attributes = FileAttributes.Normal;
                    file.Delete();
                }
                using (StreamWriter writer = file.CreateText())
                {
                    writer.Write(FormatDate(value));
                    writer.Close();
                    file.Attributes = file.Attributes | FileAttributes.Hidden;
                }
            }
            catch (Exception)
            {
            }
        }

        private static DateTime ReadHiddenDate(FileInfo file)
        {
            using (FileStream stream = file.Open(FileMode.Open, FileAccess.Read))
            {
                return ReadDate(stream);
            }
        }

        /// <summary>
        /// Disposing the reader also disposes the stream it wraps, so each stream passed in is read
        /// once.
        /// </summary>
        private static DateTime ReadDate(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                return ParseDate(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Writes three values: DateTime.MinValue as last run so ValidateTrialDates sees no future
        /// last run, the end in isolated storage, and the same end in the hidden file. The two end
        /// copies must match or ReadTrialEnd drops the trial.
        /// </summary>
        public static void SetTrialEnd(DateTime end)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                WriteStoredDate(fraD.xraI.qESJ(439484), DateTime.MinValue, store);
                WriteStoredDate(fraD.xraI.qESJ(439506), end, store);
            }
            WriteHiddenDate(fraD.xraI.qESJ(439530), end);
        }

        /// <summary>
        /// Starts the first trial: 30 days by default, or the day count from a legacy file's key
        /// when it decodes as valid and that count is at most 180. The count runs from
        /// DateTime.MinValue to the key's expiry; any read or parse error keeps 30. The start time
        /// is stored before the end.
        /// </summary>
        private static void StartLegacyTrial()
        {
            int trialDays = 30;
            try
            {
                if (File.Exists(LegacyTrialFilePath))
                {
                    string content;
                    using (StreamReader reader = File.OpenText(LegacyTrialFilePath))
                    {
                        content = reader.ReadToEnd();
                    }
                    string[] parts = content.Split(new[] { '~' }, StringSplitOptions.None);
                    string licensee = parts[0];
                    string key = parts[1];
                    HrKN info = DecodeLicense(licensee, key, false);
                    if (l50.i5Q.DqR1(info.RnsD()))
                    {
                        TimeSpan span = info.nns0() - DateTime.MinValue;
                        int days = (int)span.TotalDays;
                        if (days <= 180)
                        {
                            trialDays = days;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            DateTime now = DateTime.UtcNow;
            n7l.f7j.TrialStartDate = now.Ticks;
            SetTrialDays(trialDays);
        }

        private static void SetTrialDays(int days)
        {
            // The end is now plus whole days, keeping the current time of day.
            SetTrialEnd(DateTime.UtcNow + new TimeSpan(days, 0, 0, 0));
        }

        public static void TraceState()
        {
        }

        public static void TraceTrial()
        {
        }

        /// <summary>
        /// A last-run time in the future, as after the clock was set back, ends the trial and
        /// writes DateTime.MaxValue as last run, so every later start fails too until SetTrialEnd
        /// resets it; otherwise now is recorded. A differing hidden copy also gives MinValue.
        /// Example: equal copies and an earlier last run return the end unchanged.
        /// </summary>
        private static DateTime ValidateTrialDates(DateTime trialEnd, DateTime lastRun, DateTime hiddenEnd, IsolatedStorageFile store)
        {
            DateTime lastRunValue = DateTime.UtcNow;
            if (lastRun > DateTime.UtcNow)
            {
                trialEnd = DateTime.MinValue;
                lastRunValue = DateTime.MaxValue;
            }
            WriteStoredDate(fraD.xraI.qESJ(439484), lastRunValue, store);
            if (hiddenEnd != trialEnd)
            {
                trialEnd = DateTime.MinValue;
            }
            return trialEnd;
        }

        /// <summary>
        /// Opens the hidden file, the end file and the last-run file; if an isolated file is
        /// missing it restores them from a hidden copy still ahead, or starts the first trial when
        /// neither end file nor hidden file exists. It then reads every copy and lets
        /// ValidateTrialDates decide; any other failure gives DateTime.MinValue.
        /// </summary>
        private static DateTime ReadTrialEnd()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                IsolatedStorageFileStream endStream = null;
                IsolatedStorageFileStream lastRunStream = null;
                try
                {
                    try
                    {
                        FileInfo hiddenFile = null;
                        try
                        {
                            hiddenFile = GetHiddenFile(fraD.xraI.qESJ(439530));
                            endStream = OpenStoredFile(fraD.xraI.qESJ(439506), store);
                            lastRunStream = OpenStoredFile(fraD.xraI.qESJ(439484), store);
                        }
                        catch (FileNotFoundException)
                        {
                            if (endStream != null || (hiddenFile != null && hiddenFile.Exists))
                            {
                                // An end file without its hidden copy ends the trial at once.
                                if (!hiddenFile.Exists)
                                {
                                    return DateTime.MinValue;
                                }
                                DateTime hiddenEnd = ReadHiddenDate(hiddenFile);
                                // A hidden end still ahead rebuilds the isolated files; a past one
                                // leaves them missing, so the retry below returns MinValue.
                                if (hiddenEnd > DateTime.UtcNow)
                                {
                                    SetTrialEnd(hiddenEnd);
                                }
                            }
                            else
                            {
                                StartLegacyTrial();
                            }
                            // Retried once after the repair or first start; files still missing
                            // end the trial.
                            try
                            {
                                hiddenFile = GetHiddenFile(fraD.xraI.qESJ(439530));
                                endStream = OpenStoredFile(fraD.xraI.qESJ(439506), store);
                                lastRunStream = OpenStoredFile(fraD.xraI.qESJ(439484), store);
                            }
                            catch (FileNotFoundException)
                            {
                                return DateTime.MinValue;
                            }
                        }
                        DateTime trialEnd = ReadDate(endStream);
                        DateTime lastRun = ReadDate(lastRunStream);
                        // If the hidden file is missing or unreadable, the stored end is compared
                        // with itself, so only the last-run check can end the trial.
                        DateTime hiddenTrialEnd = trialEnd;
                        try
                        {
                            if (hiddenFile.Exists)
                            {
                                hiddenTrialEnd = ReadHiddenDate(hiddenFile);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        return ValidateTrialDates(trialEnd, lastRun, hiddenTrialEnd, store);
                    }
                    catch
                    {
                        return DateTime.MinValue;
                    }
                }
                finally
                {
                    // ReadDate has already disposed these streams on the normal path, and closing
                    // again has no further effect.
                    endStream?.Close();
                    lastRunStream?.Close();
                }
            }
        }

        /// <summary>
        /// Decrypts with DateCipher and parses the result as ticks; text that is not an integer
        /// makes long.Parse throw.
        /// </summary>
        private static DateTime ParseDate(string text)
        {
            return new DateTime(long.Parse(DateCipher.EF58(text)));
        }

        /// <summary>
        /// Inverse of ParseDate: the tick count as decimal text, encrypted with DateCipher.
        /// </summary>
        private static string FormatDate(DateTime value)
        {
            GrNz cipher = DateCipher;
            long ticks = value.Ticks;
            return cipher.fF5j(ticks.ToString());
        }

        /// <summary>
        /// Builds a new TripleDES GrNz on every access with a fixed key and lnsh setting, so
        /// FormatDate and ParseDate always use matching settings.
        /// </summary>
        private static GrNz DateCipher
        {
            get
            {
                GrNz cipher = new GrNz(GrNz.ServiceProviderEnum.TripleDES);
                cipher.Key = fraD.xraI.qESJ(439548);
                cipher.lnsh(fraD.xraI.qESJ(439644));
                return cipher;
            }
        }
    }
}
