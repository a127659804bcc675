/*
 * Builds a status ping describing this installation, serializes it to a string map and posts it to
 * the ping URL from ServiceUrls. Create fills the installation, version, trial and update-history
 * fields from the platform singletons. CollectPayload adds sign-in and, on request, license
 * fields. The three Send methods set EventType and hand the payload to WebRequests on a background
 * task, with WriteRequest as the callback. ToPostData turns the payload into the request body and
 * is called on that background task.
 */
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Localization = global::Quaratia.Localization.Localizer;

namespace YOU
{

    /// <summary>
    /// Plain property bag with no validation; any field can be left at its default, and ToPostData
    /// still emits a key for it.
    /// </summary>
    public class PingPayload
    {

        /// <summary>
        /// Set only by the Send methods after collection, never by Create or CollectPayload.
        /// </summary>
        public string EventType { get; set; }
        public Guid InstanceGuid { get; set; }
        public string ClientVersion { get; set; }
        public string ClientEdition { get; set; }
        public string ClientOS { get; set; }
        public string ClientLangFile { get; set; }
        public string DotNetRelease { get; set; }
        public long FirstRunTicks { get; set; }
        public long LastUpdateCheckTicks { get; set; }
        public string VersionAtLastPing { get; set; }
        public string LicenseState { get; set; }
        public long TrialStartTicks { get; set; }
        public long TrialExpirationTicks { get; set; }
        public int LastUpdateShown { get; set; }
        public long LastUpdateShownTicks { get; set; }
        public int LastUpdateSkipped { get; set; }
        public long LastUpdateSkippedTicks { get; set; }
        public long LastUpdateDownloadTicks { get; set; }
        public bool IncludeBeta { get; set; }
        public bool ManualCheck { get; set; }
        public bool ForDebug { get; set; }
        /// <summary>
        /// DoSignInActivate and the license fields up to AppliedKeyDate are filled only when
        /// CollectPayload runs with doSignIn true; DoSignInCreate and IgnoreSignInTrial are set
        /// only by SendSignInPing.
        /// </summary>
        public bool DoSignInActivate { get; set; }
        public bool DoSignInCreate { get; set; }
        public bool IgnoreSignInTrial { get; set; }
        public string Licensee { get; set; }
        public string Key { get; set; }
        public string Token { get; set; }
        public string Email { get; set; }
        public bool IsSubscription { get; set; }
        public long AppliedKeyDate { get; set; }


        /// <summary>
        /// Sign-in, license and event-type fields stay at their defaults here; CollectPayload and
        /// the Send methods fill them.
        /// </summary>
        public static PingPayload Create(bool manualCheck = false, bool includeBeta = false)
        {
            PingPayload payload = new PingPayload();

            payload.InstanceGuid = Environments.Instance.InstanceGuid;
            payload.ClientVersion = AssemblyConstants.AssemblyVersionWithBuild.ToString();
            payload.ClientEdition = Configurations.Active.Edition.ToString();
            // Hands the OS description and a string-table fallback to Formatting.OrDefault, which
            // picks the value to store.
            payload.ClientOS = Formatting.Instance.OrDefault(PlatformInfo.Instance.Information.GetOSDescription(), StringTable.Instance.Get(51384));
            payload.ClientLangFile = Localization.Instance.LanguageFile;
            payload.DotNetRelease = PlatformInfo.Instance.Information.DotNetRelease.ToString();
            payload.FirstRunTicks = Environments.Instance.FirstRunDate;
            payload.LastUpdateCheckTicks = Environments.Instance.LastUpdateCheckTime;
            payload.VersionAtLastPing = Environments.Instance.VersionAtLastPing;
            payload.LicenseState = Licensing.Instance.GetExpirationState().ToString();
            payload.TrialStartTicks = Environments.Instance.TrialStartDate;
            payload.TrialExpirationTicks = Licensing.Instance.GetTrialExpirationDate().Ticks;
            payload.LastUpdateShown = Environments.Instance.LastUpdateShown;
            payload.LastUpdateShownTicks = Environments.Instance.LastUpdateShownTime;
            payload.LastUpdateSkipped = Environments.Instance.LastUpdateSkipped;
            payload.LastUpdateSkippedTicks = Environments.Instance.GetLastUpdateSkippedTime();
            payload.LastUpdateDownloadTicks = Environments.Instance.DownloadUpdateTime;

            payload.IncludeBeta = includeBeta;
            payload.ManualCheck = manualCheck;
            // Any non-empty DebugOverride setting marks the ping as a debug ping.
            payload.ForDebug = !String.IsNullOrEmpty(DebugSettings.Instance.DebugOverride);

            return payload;
        }

        public static void SendSignInActivatePing()
        {
            // Unactivated installs send nothing, because this ping carries the license key.
            if (!Licensing.Instance.IsActivated())
                return;

            try
            {
                // doSignIn true makes CollectPayload attach the licensee, key, applied-key date
                // and subscription flag.
                var payload = CollectPayload(includeBeta: false, manualCheck: false, doSignIn: true);
                payload.EventType = StringTable.Instance.Get(385324);
                // The payload is captured by the lambda and reaches WriteRequest as its untyped
                // parameter. The try block covers only collection and task start; an exception
                // thrown while sending is raised inside the task, not caught here.
                Task.Run(() => WebRequests.Instance.Send(ServiceUrls.Instance.GetPingUrl(), request => WriteRequest(request, payload), false));
            }
            catch (Exception ex)
            {
                Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// With doSignIn false the result is the Create payload plus a token and email when signed
        /// in. With doSignIn true it also sets DoSignInActivate and the license fields.
        /// </summary>
        public static PingPayload CollectPayload(bool manualCheck = false, bool includeBeta = false, bool doSignIn = false)
        {
            PingPayload pingPayload = PingPayload.Create(manualCheck: manualCheck, includeBeta: includeBeta);

            var signInInfo = Environments.Instance.GetSignInInfo();
            // Token and Email stay null when not signed in, and ToPostData then sends them as
            // empty strings.
            if (signInInfo.IsSignedIn())
            {
                pingPayload.Token = signInInfo.Token;
                pingPayload.Email = signInInfo.Email;
            }

            if (!doSignIn)
                return pingPayload;

            pingPayload.DoSignInActivate = true;
            // GetLicense is called once per part: First gives the licensee and GetSecond the key.
            pingPayload.Licensee = Licensing.Instance.GetLicense().First;
            pingPayload.Key = Licensing.Instance.GetLicense().GetSecond();
            pingPayload.AppliedKeyDate = Environments.Instance.AppliedKeyDate;
            pingPayload.IsSubscription = Licensing.Instance.IsSubscription();
            return pingPayload;
        }

        /// <summary>
        /// Both arguments arrive as object and are cast back, so targetWebRequest must be a
        /// WebRequest and parameter a PingPayload; any other type throws InvalidCastException.
        /// </summary>
        private static void WriteRequest(object targetWebRequest, object parameter)
        {
            WebRequest request = (WebRequest)targetWebRequest;
            request.Method = StringTable.Instance.Get(69096);
            request.ContentType = StringTable.Instance.Get(202400);
            using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                // The serialized map from ToPostData is passed as the argument of a format string
                // from the string table, and the result is the whole body.
                streamWriter.Write(StringTable.Instance.Get(202470), (object)((PingPayload)parameter).ToPostData());
                streamWriter.Flush();
                streamWriter.Close();
            }

            // GetResponse sends the request and waits for the server's reply; the reply itself is
            // not read.
            request.GetResponse();
        }

        public static void SendPing(bool silent = false)
        {
            try
            {
                var payload = CollectPayload(includeBeta: false, manualCheck: false, doSignIn: false);
                // silent picks which of two event-type strings is sent; all other fields are
                // collected the same way.
                payload.EventType = silent ? StringTable.Instance.Get(385368) : StringTable.Instance.Get(385344);
                Task.Run(() => WebRequests.Instance.Send(ServiceUrls.Instance.GetPingUrl(), request => WriteRequest(request, payload), false));
            }
            catch (Exception ex)
            {
                Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Shorthand for SendPing(true).
        /// </summary>
        public static void SendSilentPing()
        {
            SendPing(true);
        }

        public static void SendSignInPing(bool ignoreSignInTrial, bool doSignInCreate)
        {
            // Unlike SendSignInActivatePing, this one is gated on being signed in rather than on
            // activation.
            if (!Environments.Instance.GetSignInInfo().IsSignedIn())
                return;

            try
            {
                // License fields are attached only for activated, non-subscription licenses. For
                // example, activated plus subscription gives false, so no key is sent; not
                // activated also gives false.
                bool doSignIn = Licensing.Instance.IsActivated() ? !Licensing.Instance.IsSubscription() : false;
                var payload = CollectPayload(includeBeta: false, manualCheck: false, doSignIn: doSignIn);
                payload.EventType = StringTable.Instance.Get(385394);
                // Both flags are copied as given from the caller after collection, so they are
                // sent whatever doSignIn was.
                payload.IgnoreSignInTrial = ignoreSignInTrial;
                payload.DoSignInCreate = doSignInCreate;
                Task.Run(() => WebRequests.Instance.Send(ServiceUrls.Instance.GetPingUrl(), request => WriteRequest(request, payload), false));
            }
            catch (Exception ex)
            {
                Logger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// Every field is written under a key from the string table. Dictionary.Add throws
        /// ArgumentException if two lookups return the same key, and that exception would escape
        /// this method.
        /// </summary>
        public string ToPostData()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add(StringTable.Instance.Get(385410), EventType);
            values.Add(StringTable.Instance.Get(384638), InstanceGuid.ToString());
            values.Add(StringTable.Instance.Get(385432), ClientVersion);
            values.Add(StringTable.Instance.Get(385462), ClientEdition);
            values.Add(StringTable.Instance.Get(385492), ClientOS);
            values.Add(StringTable.Instance.Get(385512), ClientLangFile);
            values.Add(StringTable.Instance.Get(385544), DotNetRelease);
            // Tick and integer values go through Formatting helpers rather than ToString, so their
            // text form is whatever those helpers produce.
            values.Add(StringTable.Instance.Get(385574), Formatting.Instance.LongToString(FirstRunTicks));
            values.Add(StringTable.Instance.Get(385604), Formatting.Instance.LongToString(LastUpdateCheckTicks));
            values.Add(StringTable.Instance.Get(384666), VersionAtLastPing);
            values.Add(StringTable.Instance.Get(385648), LicenseState);
            values.Add(StringTable.Instance.Get(385676), Formatting.Instance.LongToString(TrialStartTicks));
            values.Add(StringTable.Instance.Get(385710), Formatting.Instance.LongToString(TrialExpirationTicks));
            values.Add(StringTable.Instance.Get(384882), Formatting.Instance.IntToString(LastUpdateShown));
            values.Add(StringTable.Instance.Get(385754), Formatting.Instance.LongToString(LastUpdateShownTicks));
            values.Add(StringTable.Instance.Get(384958), Formatting.Instance.IntToString(LastUpdateSkipped));
            values.Add(StringTable.Instance.Get(385798), Formatting.Instance.LongToString(LastUpdateSkippedTicks));
            values.Add(StringTable.Instance.Get(385846), Formatting.Instance.LongToString(LastUpdateDownloadTicks));
            values.Add(StringTable.Instance.Get(385896), Formatting.Instance.BoolToString(IncludeBeta));
            values.Add(StringTable.Instance.Get(385922), Formatting.Instance.BoolToString(ManualCheck));
            values.Add(StringTable.Instance.Get(385948), Formatting.Instance.BoolToString(ForDebug));
            values.Add(StringTable.Instance.Get(385968), Formatting.Instance.BoolToString(DoSignInActivate));
            values.Add(StringTable.Instance.Get(386004), Formatting.Instance.BoolToString(DoSignInCreate));
            values.Add(StringTable.Instance.Get(386036), Formatting.Instance.BoolToString(IgnoreSignInTrial));
            values.Add(StringTable.Instance.Get(117976), Licensee);
            values.Add(StringTable.Instance.Get(117996), Key);
            values.Add(StringTable.Instance.Get(386074), Token);
            values.Add(StringTable.Instance.Get(73962), Email);
            values.Add(StringTable.Instance.Get(386088), Formatting.Instance.BoolToString(IsSubscription));
            values.Add(StringTable.Instance.Get(383226), Formatting.Instance.LongToString(AppliedKeyDate));

            // The keys are copied to a list first because changing values[key] while enumerating
            // values.Keys itself would invalidate the enumerator.
            foreach (string key in CollectionUtils.Instance.ToList<string>(values.Keys))
            {
                // Null fields become empty strings, so every key reaches the serializer with a
                // string value; for example, a payload that is not signed in sends Token and Email
                // as "".
                if (values[key] == null)
                    values[key] = "";
            }

            return Serialization.Instance.Serialize(values);
        }
    }
}
