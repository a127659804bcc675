/*
 * Holds a string-keyed pair struct, a call that posts a user token and key to a shortcut download
 * endpoint and returns a name and file type, a small JSON reader that turns a `{key: value}` text
 * into nested dictionaries and lists, and helpers that make web requests. The JSON reader works
 * over one shared char array, and each reader returns through an out or return value the index
 * just past what it consumed, so the caller resumes there. Requests go direct or through the
 * configured proxy. On a proxy authentication failure, the proxy path prompts for credentials and
 * retries in a loop, caching the last working user and password in static fields for later calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using MwC;
using Owj;
using sjK;
namespace QwD {
    /// <summary>
    /// A small pair of a string and a value.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public struct Pair<T2> {
        /// <summary>
        /// Set only by the constructor, like Second, so a Pair cannot change after it is created.
        /// </summary>
        public readonly string First;
        public readonly T2 Second { get; }
        public Pair (String first, T2 second) {
            this.First = first;
            this.Second = second;
        }
        public override string ToString () { return $"Pair({First}, {Second})";}
    }
    }
namespace MwC {
    public class ShortcutDownloader {
        /// <summary>
        /// tp is cast to the user type and id to string, so other argument types throw
        /// InvalidCastException. On failure the result is a null name with type Unknown, and
        /// errorMessage carries the response's LocalMessage.
        /// </summary>
        public static (string BusinessToken, Quaratia.Platform.ShortcutFileType Type) LookupShortcutExchange (
            object tp, object id, out string errorMessage) {
            // Stays empty on success, so callers can test it without a null check.
            errorMessage = "";
            var parameters = new hdO.ydF<string, string> ();
            parameters["token"] = ((Quaratia.User) tp).Token;
            parameters["key"] = (string) id;
            var response =
                Dwz.fwl.BYW5<ValueTypes.ValuePair<string, Quaratia.Platform.ShortcutFileType>?> ("/mockups/shortcut/download",
                    parameters, tp, "HTTP POST Shortcut File Exchange", true, false, false, null, false, null);
            // A failed call and a successful call with no payload both take the failure path,
            // which is what makes the .Value read below safe.
            if (!response.success || response.Payload == null) {
                errorMessage = response.LocalMessage;
                return (null, Quaratia.Platform.ShortcutFileType.Unknown);
            }
            return (response.Payload.Value.First, response.Payload.Value.Second);
        }
    }
    }
namespace Owj {
    /// <summary>
    /// Simple { key : value } deserializer. This cannot handle serialization.
    /// </summary>
    public abstract class JsonDecoder {
        /// <summary>
        /// Scans forward to the first '{' and ignores anything before it. If the text holds no '{',
        /// the scan runs past the array and throws IndexOutOfRangeException.
        /// </summary>
        public static hdO.ydF<string,object> Deserialize (object json) {
            hdO.ydF<string, object> data = new hdO.ydF<string, object> ();
            char[] ca = ((string) json).ToCharArray ();
            var i = 0;
            while (ca[i] != '{') i++;
            // Parsing starts just after the brace. The end index returned is discarded, so text
            // after the closing brace is ignored.
            DeserializeObject (data, ca, i + 1);
            return data;
        }

        /// <summary>
        /// Picks the parser from the value's first character, and ri receives the index just after
        /// the value. The string s is rebuilt from the whole array on each call and is used only
        /// for the literal checks.
        /// </summary>
        static object READ_VALUE (object json, int index, out int ri) {
            char[] ca = (char[]) json;
            var s = new String (ca);
            var c = ca[index];

            if (c == '[')
                return READ_ARRAY (json, index, out ri);

            else if (c == '"')
                return DeserializeString (json, index + 1, out ri);

            else if (c == '{') {
                var d = new hdO.ydF<string, object> ();
                ri = DeserializeObject (d, json, index + 1);
                return d;
            }

            else if (s.Length >= index + 4 && s.Substring (index, 4) == "null") {
                ri = index + 4;
                return null;
            }

            else if (s.Length >= index + 4 && s.Substring (index, 4) == "true") {
                ri = index + 4;
                return true;
            }

            else if (s.Length >= index + 5 && s.Substring (index, 5) == "false") {
                ri = index + 5;
                return false;
            }
            else
                return ReadNumber (json, index, out ri);

        }

        /// <summary>
        /// Reads key/value pairs until '}' and returns the index after that brace. index + 1 steps
        /// over the key's opening quote, which the whitespace skip is expected to have landed on.
        /// </summary>
        static int DeserializeObject (hdO.ydF<string, object> data, object json, int index) {
            while (true) {
                index = SkipWhitespace (json, index);
                var key = DeserializeString (json, index + 1, out index);
                while (((char[]) json)[index] != ':') index++;
                index++;
                index = SkipWhitespace (json, index);
                data[key] = READ_VALUE (json, index, out index);
                index = SkipWhitespace (json, index);
                // A comma moves on to the next pair, and '}' ends the object.
                if (((char[]) json)[index] == ',')
                    index++;
                else if (((char[]) json)[index] == '}')
                    break;
            }
            // Steps past '}' so the caller resumes after the object.
            index++;
            return index;
        }

        /// <summary>
        /// Called with index on '['. For "[1, 2]" it reads 1, skips ", ", reads 2, stops at ']' and
        /// sets i just past it. For "[]" it returns an empty list.
        /// </summary>
        static List<object> READ_ARRAY (object json, int index, out int i) {
            var value = new List<object> ();
            index++;
            while (true) {
                index = SkipWhitespace (json, index);
                if (((char[]) json)[index] != ']') {
                    value.Add (READ_VALUE (json, index, out index));
                    index = SkipWhitespace (json, index);
                    if (((char[]) json) [index] == ',')
                        index++;
                    continue;
                }
                break;
            }
            i = index+1;
            return value;
        }

        /// <summary>
        /// index is the first character after the opening quote. A backslash makes the scan skip
        /// the next character, so an escaped quote does not end the string. i is set just past the
        /// closing quote.
        /// </summary>
        static string DeserializeString (object json, int index, out int i) {
            var pos = index;
            while (((char[]) json)[pos] != '"') {
                if (((char[]) json)[pos] == '\\')
                    pos++;
                pos++;
            }

            var str2 = new string ((char[]) json).Substring (index, pos - index);
            str2 = str2.Replace ("\\u/", "\"");
            // All backslashes are dropped, so the raw text a\"b becomes a"b.
            str2 = str2.Replace ("\\", "");
            while (str2.Contains ("message\":\"")) {
                var ind = str2.IndexOf ("message\":\"", StringComparison.OrdinalIgnoreCase);
                var str3 = str2.Substring (0, ind);
                var str4 = str2.Substring (ind + 6);
                str2 = str3 + StringFromUtf32 (str2.Substring (ind, 6)) + str4;
            }
            i = pos + 1;
            return str2;
        }

        static string StringFromUtf32 (object source) {
            return char.ConvertFromUtf32 (Convert.ToInt32 (((string) source).Substring (2, 4), 16));
        }

        /// <summary>
        /// Accepts only a run of digits with no sign, point or exponent. For "42," it builds 4 and
        /// then 42, leaving i on the ','. A non-digit start returns 0 without moving i.
        /// </summary>
        static object ReadNumber (object json, int index, out int i) {
            char[] ca = ((char[]) json);
            int value = 0;
            int charEnd;
            for (charEnd = index; Char.IsNumber (ca[charEnd]); charEnd++)
                value = value * 10 + (ca[charEnd] - '0');
            i = charEnd;
            return value;
        }

        static int SkipWhitespace (object json, int index) {
            while (char.IsWhiteSpace (((char[]) json)[index]))
                ++index;

            return index;
        }
    }
}
namespace sjK {
    /// <summary>
    /// Makes web requests, through the configured proxy when one is enabled, and asks the user for
    /// proxy credentials when the proxy requires authentication.
    /// </summary>
    public class WebRequests {
        /// <summary>
        /// The last user and password that got through the proxy. They are shared by all calls and
        /// reused only when the same user is asked for again.
        /// </summary>
        static string LastPortalUser;
        static string LastPortalPassword;
        /// <summary>
        /// Set when the user cancels the credential prompt. Request reads it to refuse further
        /// prompting when autoProcessProxySettings is false.
        /// </summary>
        public static bool ProxyAuthenticationCancelled;
        /// <summary>
        /// True from the moment a prompt is raised until credentials are accepted or a request
        /// succeeds.
        /// </summary>
        static bool CredentialsRequested;

        /// <summary>
        /// Make the given web request by invoking the action.
        /// </summary>
        public static void Request (object target, System.Action<HttpWebRequest> u,
            bool autoProcessProxySettings = true) {
            B7o.O78.Information.oFAf ((string) target);
            try {
                if (B76.u7H.ProxyEnabled) {
                    // With automatic proxy handling off and an earlier cancel on record, the call
                    // fails at once instead of prompting again.
                    if (!autoProcessProxySettings && ProxyAuthenticationCancelled)
                        throw new Exception (
                            "To avoid repeated child selection prompts (for banner and clipboard code generation), specify options based on already known output window or project that might be created instead of querying the user. Parameters passed: ProxyServer - " +
                            B76.u7H.ProxyServer + ", ProxyUser - ");

                    RequestProxy (target, u, B76.u7H.ProxyServer,
                        B76.u7H.ProxyUser);
                } else {
                    var httpWebRequest = (HttpWebRequest) WebRequest.Create ((string) target);
                    // The caller's action does the actual sending. This method only prepares the
                    // request.
                    httpWebRequest.ServicePoint.ConnectionLimit = 20;
                    SetUserAgent (httpWebRequest);
                    u ((HttpWebRequest) httpWebRequest);
                }
            } catch (WebException ex) {
                // Only responses carrying an X-Server-Exception header are logged, together with
                // the URL. The bare throw then rethrows the original exception with its stack
                // trace intact.
                if (ex.Response is HttpWebResponse httpWebResponse) {
                    var value = httpWebResponse.Headers["X-Server-Exception"];
                    if (!string.IsNullOrEmpty (value)) {
                        var str = $"X-Server-Exception={value}\nUrl={(string) target}";
                        Rf4.Logger.Write (str);
                        Rf4.Logger.Post (str);
                    }
                }

                throw;
            }
        }

        static void RequestProxy (object target, System.Action<HttpWebRequest> requestAllowed1, object proxyServer,
            object user) {
            var activeProxyServer = (string) proxyServer;
            string activePassword;
            // The cached password is paired only with the cached user. Any other user starts with
            // a null password.
            if (!((string) user == LastPortalUser)) activePassword = null;
            else
                activePassword = LastPortalPassword;

            var activeUser = (string) user;
            ProxyAuthenticationCancelled = false;
            // Counts logged failures, so at most two posts are made per RequestProxy call.
            int num = 0;

            // Builds the realm text shown in the prompt when the Proxy-Authenticate header gives
            // none.
            string GetRealm () {
                if (hUM.aUs.Y2qf (activeProxyServer))
                    return DfF.nf1.K2JI ("Quaratia.Net [{0}]", activeProxyServer);
                return DfF.nf1.i2JE ("quaratia");
            }

            // Each pass builds a fresh HttpWebRequest, because one instance cannot be sent twice.
            while (true) {
                try {
                    var httpWebRequest = (HttpWebRequest) WebRequest.Create ((string) target);
                    httpWebRequest.ServicePoint.ConnectionLimit = 20;
                    httpWebRequest.Proxy = B7o.O78.Information.UFA4 (activeProxyServer);
                    httpWebRequest.Proxy.Credentials =
                        new NetworkCredential (activeUser, activePassword);
                    SetUserAgent (httpWebRequest);
                    requestAllowed1 ((HttpWebRequest) httpWebRequest);
                    // After a success the working credentials are stored for later calls and both
                    // prompt flags are cleared.
                    var activeUser1 = activeUser;
                    LastPortalUser = activeUser1;
                    B76.u7H.ProxyUser = activeUser1;
                    LastPortalPassword = activePassword;
                    ProxyAuthenticationCancelled = false;
                    CredentialsRequested = false;
                    break;
                } catch (WebException ex) {
                    string realm = null;
                    bool @continue = false;
                    // A prompt is raised for a 407 response, or on Mac for any failure other than
                    // the two listed messages. Every other failure leaves realm null and is
                    // rethrown.
                    if (IsProxyAuthorizationException (ex)) {
                        var response = ex.Response;
                        realm = GetRealm ();
                        var str = response.Headers["Proxy-Authenticate"];
                        if (str != null) {
                            // For the header `Basic realm="proxy"`, "Basic" is followed by a
                            // space, not '=', so the match starts at realm= and group 1 is
                            // "proxy".
                            var match1 = new Regex ("(?:realm|Basic)=\"?(.*?)(?:\"|$)").Match (str);
                            if (match1.Success) realm = match1.Groups[1].Value;
                        }
                    } else if (B7o.O78.Information.MFAA () == Quaratia.Platform.OS.Mac &&
                             !ex.Message.Contains ("The server committed a protocol violation. Section=ResponseStatusLine") &&
                             !ex.Message.Contains ("The request was aborted: The request was canceled.")) {
                        if (num < 2) {
                            num = num + 1;
                            var dotNetExceptionMessage =
                                $"WebException=[Status={ex.Status},{(ex.Response as HttpWebResponse)?.StatusCode}], .Net Failure";
                            Rf4.Logger.Post (zXg.RXS.T2dI (ex) + dotNetExceptionMessage);
                        }

                        realm = GetRealm ();
                    }

                    if (realm != null) {
                        CredentialsRequested = true;
                        @continue = false;
                        // @continue is reset before the prompt and read after this call returns,
                        // to decide whether to retry.
                        B7o.O78.jq5V ().MF7g (new gHU.FHJ (() => {
                            var proxyCredentials = new cjE.CredentialsEventArgs ();
                            proxyCredentials.SetServer (realm);
                            proxyCredentials.SetUserName (activeUser);
                            proxyCredentials.Password = activePassword;
                            proxyCredentials.SetRememberMe (false);
                            hjP.aj4.yYaS (proxyCredentials);

                            // On cancel, ProxyAuthenticationCancelled is set and @continue stays
                            // false. The loop then breaks, and the method returns without an
                            // exception and without a completed request.
                            if (proxyCredentials.Cancel) {
                                if (CredentialsRequested) {
                                    ProxyAuthenticationCancelled = true;
                                    return;
                                }
                                activeUser = LastPortalUser;
                                activePassword = LastPortalPassword;
                                @continue = true;
                            } else {
                                CredentialsRequested = false;
                                activeUser = proxyCredentials.GetUserName ();
                                activePassword = proxyCredentials.Password;
                                @continue = true;
                            }
                        }), true);
                        if (@continue) continue;
                        break;
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// The third placeholder is the current culture's name, such as en-US.
        /// </summary>
        static void SetUserAgent (object request) {
            ((HttpWebRequest) request).UserAgent = string.Format ("{0} / {1} ({2}; {3})",
                Quaratia.Platform.Configuration.Configurations.AppendVersion (true, true), xiV.HiK.c2mf,
                CultureInfo.CurrentCulture, B7o.O78.Gqyu ());
        }

        /// <summary>
        /// True only for a WebException whose response is an HttpWebResponse with status 407. Any
        /// other object, or a response of another kind, gives false.
        /// </summary>
        public static bool IsProxyAuthorizationException (object exception) {

            var webException = exception as WebException;
            if (webException == null)
                return false;

            var httpWebResponse = webException.Response as HttpWebResponse;
            if (httpWebResponse == null)
                return false;

            return httpWebResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired;
        }
    }
    }
