using System;
using System.Collections.Generic;
using System.IO;
using System.Net;


namespace Quaratia.RP.Types.Envelopes
{
    /// <summary>
    /// Usage report posted to the server. Build one with Create or CreateWithAccount, set
    /// EventType, then serialise it with ToJson. Every property is a plain field wrapper with no
    /// checks.
    /// </summary>
    public class AppEvent
    {
        public string EventType
        {
            get => eventType; 
            set
            {
                eventType = (value);
            }
        }

        public Guid InstanceGuid
        {
            get => instanceGuid;
            set
            {
                instanceGuid = (value);
            }
        }

        public string ClientVersion
        {
            get => clientVersion;
            set
            {
                clientVersion = (value);
            }
        }

        public string ClientEdition
        {
            get => clientEdition;
            set
            {
                clientEdition = (value);
            }
        }

        public string ClientOS
        {
            get => clientOS;
            set
            {
                clientOS = (value);
            }
        }

        public string ClientLangFile
        {
            get => clientLangFile;
            set
            {
                clientLangFile = (value);
            }
        }

        public string DotNetRelease
        {
            get => dotNetRelease;
            set
            {
                dotNetRelease = (value);
            }
        }

        public long FirstRunTicks
        {
            get => firstRunTicks;
            set
            {
                firstRunTicks = (value);
            }
        }

        public long LastUpdateCheckTicks
        {
            get => lastUpdateCheckTicks;
            set
            {
                lastUpdateCheckTicks = (value);
            }
        }

        public string VersionAtLastPing
        {
            get => versionAtLastPing;
            set
            {
                versionAtLastPing = (value);
            }
        }

        public string LicenseState
        {
            get => licenseState;
            set
            {
                licenseState = (value);
            }
        }

        public long TrialStartTicks
        {
            get => trialStartTicks;
            set
            {
                trialStartTicks = (value);
            }
        }

        public long TrialExpirationTicks
        {
            get => trialExpirationTicks;
            set
            {
                trialExpirationTicks = (value);
            }
        }

        public int LastUpdateShown
        {
            get => lastUpdateShown;
            set
            {
                lastUpdateShown = (value);
            }
        }

        public long LastUpdateShownTicks
        {
            get => lastUpdateShownTicks; 
            set
            {
                lastUpdateShownTicks = (value);
            }
        }

        public int LastUpdateSkipped
        {
            get => lastUpdateSkipped;
            set
            {
                lastUpdateSkipped = (value);
            }
        }

        public long LastUpdateSkippedTicks
        {
            get => lastUpdateSkippedTicks;
            set
            {
                lastUpdateSkippedTicks = (value);
            }
        }

        public long LastUpdateDownloadTicks
        {
            get => lastUpdateDownloadTicks;
            set
            {
                lastUpdateDownloadTicks = (value);
            }
        }

        public bool IncludeBeta
        {
            get => includeBeta;
            set {
                includeBeta = (value);
            }
        }

        public bool ManualCheck
        {
            get => manualCheck;
            set
            {
                manualCheck = (value);
            }
        }

        public bool ForDebug
        {
            get => forDebug;
            set
            {
                forDebug = (value);
            }
        }

        public bool DoSignInActivate
        {
            get => doSignInActivate;
            set
            {
                doSignInActivate = (value);
            }
        }

        public bool DoSignInCreate
        {
            get => doSignInCreate;
            set
            {
                doSignInCreate = (value);
            }
        }

        public string Licensee
        {
            get => licensee;
            set
            {
                licensee = (value);
            }
        }

        public string Key
        {
            get => key;
            set {
                key = (value);
            }
        }

        public string Token
        {
            get => token;
            set {
                token = (value);
            }
        }

        public string Email
        {
            get => email;
            set
            {
                email = (value);
            }
        }

        public long AppliedKeyDate
        {
            get => appliedKeyDate;
            set
            {
                appliedKeyDate = (value);
            }
        }

        /// <summary>
        /// Snapshots the stored install, update and trial state into a new report. EventType, the
        /// account fields, Licensee, Key and AppliedKeyDate are left unset here: string fields stay
        /// null and AppliedKeyDate stays 0.
        /// </summary>
        public static AppEvent Create(bool manualCheck = false, bool includeBeta = false)
        {
            var info = new AppEvent();
            info.InstanceGuid = yUsD.YUs7.InstanceGuid;
            info.ClientVersion = xIFu.xIFS.cIsQ.ToString();
            var edition = Quaratia.Platform.Configuration.Configurations.Active.Edition;
            info.ClientEdition = edition.ToString();
            info.ClientOS = EVXj.StringExtensions.ReplaceNewLines(global::B12G.C123.Information.hLJv(),lLQ0.ELQe.ULf1(50154));
            info.ClientLangFile = AIVB.sIVi.IIVW;
            info.DotNetRelease = global::B12G.C123.Information.DotNetRelease.ToString();
            info.FirstRunTicks = yUsD.YUs7.FirstRunDate;
            info.LastUpdateCheckTicks = yUsD.YUs7.LastUpdateCheckTime;
            info.VersionAtLastPing = yUsD.YUs7.VersionAtLastPing;
            var expirationState = AATQ.QATo.iAjz();
            info.LicenseState = expirationState.ToString();
            info.TrialStartTicks = yUsD.YUs7.TrialStartDate;
            var expDate = AATQ.QATo.RAjD();
            // The expiry is stored as DateTime ticks, like the other *Ticks fields, and converted
            // back only in ToJson.
            info.TrialExpirationTicks = expDate.Ticks;
            info.LastUpdateShown = yUsD.YUs7.LastUpdateShown;
            info.LastUpdateShownTicks = yUsD.YUs7.LastUpdateShownTime;
            info.LastUpdateSkipped = yUsD.YUs7.LastUpdateSkipped;
            info.LastUpdateSkippedTicks = yUsD.YUs7.WUTL();
            info.LastUpdateDownloadTicks = yUsD.YUs7.DownloadUpdateTime;
            info.IncludeBeta = includeBeta;
            info.ManualCheck = manualCheck;
            // ForDebug is true whenever that value is non-empty. Null and "" both give false.
            info.ForDebug = !string.IsNullOrEmpty(DebugTools.DebugSettings.StringSetting4);
            return info;
        }

        /// <summary>
        /// Sends only when the AATQ.QATo.mAj8 check passes. Building the report happens
        /// synchronously and any failure there is logged. The post itself runs on a pool thread, so
        /// the caller never waits on the network.
        /// </summary>
        public static void SendAppStarted()
        {
            if (AATQ.QATo.mAj8() == false)
                return;
            try
            {
                // The third argument is true, so this report always sets DoSignInActivate and
                // carries Licensee.
                AppEvent info = CreateWithAccount(false, false, true);
                info.EventType = lLQ0.ELQe.ULf1(393850);
                // info is built before Task.Run and captured, so the report reflects the state at
                // the time of the call, not at the time it is sent.
                System.Threading.Tasks.Task.Run(() =>
                {
                    Networking.WebRequestRunner.Execute(Sitemap.CloudServices.CloudServiceHttp.eOGj(), (HttpWebRequest webRequest) =>
                    {
                        WriteRequest(webRequest, info);
                    }, false);
                });
            }
            catch (Exception e)
            {
                global::Logging.Logger.cVzH(e);
            }
        }

        /// <summary>
        /// Adds the signed-in account to a base report. Token and Email are filled only when
        /// account.HasCredentials() holds; otherwise they stay null and become "" in ToJson.
        /// </summary>
        public static AppEvent CreateWithAccount(bool manualCheck = false, bool includeBeta = false, bool includeLicensee = false)
        {
            var info = AppEvent.Create(manualCheck, includeBeta);
            Accounts.LoginAccount account = yUsD.YUs7.VUHm();
            if (account.HasCredentials())
            {
                info.Token = account.Token;
                info.Email = account.Email;
            }
            // Licensee is taken from AATQ.QATo.Info only on request, together with the
            // DoSignInActivate flag.
            if (includeLicensee)
            {
                info.DoSignInActivate = true;
                info.Licensee = AATQ.QATo.Info.Licensee;
            }
            return info;
        }

        /// <summary>
        /// Runs inside the Task.Run of each Send method, so it is off the UI thread. Both arguments
        /// are taken as object and cast with "as". Passing anything other than an HttpWebRequest
        /// and an AppEvent gives a NullReferenceException rather than an InvalidCastException.
        /// </summary>
        private static void WriteRequest(object webRequest, object obj)
        {
            var hwr = webRequest as HttpWebRequest;
            hwr.Method = lLQ0.ELQe.ULf1(68400);
            hwr.ContentType = lLQ0.ELQe.ULf1(207596);
            // The writer wraps the request stream. It is flushed and closed before GetResponse, so
            // the body is complete when the request is sent.
            var sw = new StreamWriter(hwr.GetRequestStream());
            var info = obj as AppEvent;
            sw.Write(lLQ0.ELQe.ULf1(207666), info.ToJson());
            sw.Flush();
            sw.Close();
            // The response is requested but never read or disposed. Any exception thrown here
            // happens on the background task, outside the Send method's try/catch.
            hwr.GetResponse();
        }

        /// <summary>
        /// With recheck false and true, this produces two different EventType values for the same
        /// report. The account is included, but the licensee is not, because CreateWithAccount is
        /// called with its defaults.
        /// </summary>
        public static void SendUpdateCheck(bool recheck = false)
        {
            try
            {
                var info = AppEvent.CreateWithAccount();
                // ManualCheck and IncludeBeta stay false here, because CreateWithAccount is called
                // without arguments.
                info.EventType = recheck ? (lLQ0.ELQe.ULf1(393894)): (lLQ0.ELQe.ULf1(393870)); 
                System.Threading.Tasks.Task.Run(() =>
                {
                    Networking.WebRequestRunner.Execute(Sitemap.CloudServices.CloudServiceHttp.eOGj(), (HttpWebRequest webRequest) => {
                        WriteRequest(webRequest, info);
                    }, false);
                });
            }
            catch (Exception e)
            {
                global::Logging.Logger.cVzH(e);
            }
        }

        public static void SendUpdateRecheck()
        {
            SendUpdateCheck(true);
        }

        /// <summary>
        /// Returns before building anything when the account check fails, so a signed-out state
        /// never sends this event.
        /// </summary>
        public static void SendLoggedIn(bool logIn)
        {
            if (!yUsD.YUs7.VUHm().HasCredentials())
                return;
            try
            {
                // Licensee is included only when the same check that gates SendAppStarted passes.
                AppEvent info = AppEvent.CreateWithAccount(false, false, AATQ.QATo.mAj8());
                info.EventType = lLQ0.ELQe.ULf1(393920);
                // The logIn argument is carried in DoSignInCreate.
                info.DoSignInCreate = logIn;
                System.Threading.Tasks.Task.Run(() => {
                    Networking.WebRequestRunner.Execute( Sitemap.CloudServices.CloudServiceHttp.eOGj(), (HttpWebRequest webRequest) =>
                    {
                        WriteRequest(webRequest, info);
                    }, false);
                });
            }
            catch (Exception e)
            {
                global::Logging.Logger.cVzH(e);
            }
        }

        /// <summary>
        /// Flattens every field into string pairs. Ticks and ints go through the EVXj.StringExtensions
        /// formatters rather than ToString, and bools through kVZx.
        /// </summary>
        public string ToJson()
        {
            var dict = new Dictionary<string, string>()
            {
                [lLQ0.ELQe.ULf1(393936)] = this.EventType,
                [lLQ0.ELQe.ULf1(393018)] = this.InstanceGuid.ToString(),
                [lLQ0.ELQe.ULf1(393958)] = this.ClientVersion,
                [lLQ0.ELQe.ULf1(393988)] = this.ClientEdition,
                [lLQ0.ELQe.ULf1(394018)] = this.ClientOS,
                [lLQ0.ELQe.ULf1(394038)] = this.ClientLangFile,
                [lLQ0.ELQe.ULf1(394070)] = this.DotNetRelease,
                [lLQ0.ELQe.ULf1(394100)] = EVXj.StringExtensions.ToInvariantString(this.FirstRunTicks),
                [lLQ0.ELQe.ULf1(394130)] = EVXj.StringExtensions.ToInvariantString(this.LastUpdateCheckTicks),
                [lLQ0.ELQe.ULf1(393046)] = this.VersionAtLastPing,
                [lLQ0.ELQe.ULf1(394174)] = this.LicenseState,
                [lLQ0.ELQe.ULf1(394202)] = EVXj.StringExtensions.ToInvariantString(this.TrialStartTicks),
                [lLQ0.ELQe.ULf1(394236)] = EVXj.StringExtensions.ToInvariantString(this.TrialExpirationTicks),
                [lLQ0.ELQe.ULf1(393316)] = EVXj.StringExtensions.ToInvariantString(this.LastUpdateShown),
                [lLQ0.ELQe.ULf1(394280)] = EVXj.StringExtensions.ToInvariantString(this.LastUpdateShownTicks),
                [lLQ0.ELQe.ULf1(393392)] = EVXj.StringExtensions.ToInvariantString(this.LastUpdateSkipped),
                [lLQ0.ELQe.ULf1(394324)] = EVXj.StringExtensions.ToInvariantString(this.LastUpdateSkippedTicks),
                [lLQ0.ELQe.ULf1(394372)] = EVXj.StringExtensions.ToInvariantString(this.LastUpdateDownloadTicks),
                [lLQ0.ELQe.ULf1(394422)] = EVXj.StringExtensions.ToInvariantString(this.IncludeBeta),
                [lLQ0.ELQe.ULf1(394448)] = EVXj.StringExtensions.ToInvariantString(this.ManualCheck),
                [lLQ0.ELQe.ULf1(394474)] = EVXj.StringExtensions.ToInvariantString(this.ForDebug),
                [lLQ0.ELQe.ULf1(394494)] = EVXj.StringExtensions.ToInvariantString(this.DoSignInActivate),
                [lLQ0.ELQe.ULf1(394530)] = EVXj.StringExtensions.ToInvariantString(this.DoSignInCreate),
                [lLQ0.ELQe.ULf1(394562)] = this.Licensee,
                [lLQ0.ELQe.ULf1(229482)] = this.Key,
                [lLQ0.ELQe.ULf1(394582)] = this.Token,
                [lLQ0.ELQe.ULf1(73434)] = this.Email,
                [lLQ0.ELQe.ULf1(394596)] = EVXj.StringExtensions.ToInvariantString(this.AppliedKeyDate)
            };
            // The keys are copied into a separate sequence first, so the dictionary can be written
            // to inside the loop without changing the collection being enumerated.
            foreach (var key in eVaz.mVap.lVD1<string>(dict.Keys))
            {
                // Null string properties go out as "" rather than null. For example, a report for
                // a signed-out user has Token and Email set to "".
                if (dict[key] == null)
                    dict[key] = "";
            }
            return fO3E.FO3G.HO3m(dict);
        }

        string eventType;
        Guid instanceGuid;
        string clientVersion;
        string clientEdition;
        string clientOS;
        string clientLangFile;
        string dotNetRelease;
        long firstRunTicks;
        long lastUpdateCheckTicks;
        string versionAtLastPing;
        string licenseState;
        long trialStartTicks;
        long trialExpirationTicks;
        int lastUpdateShown;
        long lastUpdateShownTicks;
        int lastUpdateSkipped;
        long lastUpdateSkippedTicks;
        long lastUpdateDownloadTicks;
        bool includeBeta;
        bool manualCheck;
        bool forDebug;
        bool doSignInActivate;
        bool doSignInCreate;
        string licensee;
        string key;
        string token;
        string email;
        long appliedKeyDate;
    }
}
