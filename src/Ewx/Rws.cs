/*
 * Sends multipart form posts and downloads over HttpWebRequest using the Begin/End asynchronous
 * pattern, with each stage bounded by a timeout taken from configuration. The public entry points
 * PostForm, Upload, SendApiRequest, DownloadFile and DownloadStream pass a lambda to
 * mw7.WebRequestHelper.Send, which hands that lambda the HttpWebRequest. The lambda starts the
 * asynchronous call and then blocks on the ManualResetEvent of an UploadState or DownloadState
 * object. The callbacks fill that state with a result or an exception, set Done where work must
 * stop, and signal the event, after which the waiting thread returns or rethrows. A token held for
 * the whole process in rpToken selects the server URL, mode and suffix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Quaratia.International;
using Quaratia.Platform.Configuration;
using Newtonsoft.Json;
using sPO;

namespace Ewx
{
    public static class Rws
    {
        /// <summary>
        /// Login object created once by the static constructor; the RpToken setter calls HvKK on it
        /// whenever the token changes to a different value.
        /// </summary>
        private static readonly Hvl.kvr currentLogin;
        /// <summary>
        /// Backing value for RpToken; it stays empty until LoadToken or the setter assigns it, and
        /// the getter loads it lazily on the first read that finds it empty.
        /// </summary>
        private static string rpToken;

        /// <summary>
        /// Sequence number written into each LogDebug line; StartLogSession resets it to zero, and
        /// each LogDebug call uses the value and then increments it.
        /// </summary>
        private static int logCounter;

        /// <summary>
        /// All timeout fields are in milliseconds. connectTimeout bounds the wait for
        /// BeginGetRequestStream to start and complete.
        /// </summary>
        private static readonly int connectTimeout;
        /// <summary>
        /// Fixed at 240 seconds; it replaces responseTimeout for uploads whose
        /// UploadState.UseExtendedTimeout is set.
        /// </summary>
        private static readonly int extendedResponseTimeout;
        /// <summary>
        /// Bounds the wait for BeginGetResponse in uploads and in DownloadFile.
        /// </summary>
        private static readonly int responseTimeout;
        /// <summary>
        /// Bounds BeginGetResponse for DownloadStream only; its default of 1500 seconds is far
        /// longer than the other response timeouts.
        /// </summary>
        private static readonly int streamTimeout;
        /// <summary>
        /// Fixed at 45 seconds; it replaces callbackTimeout in ResponseCallback when
        /// UseExtendedTimeout is set.
        /// </summary>
        private static readonly int extendedCallbackTimeout;
        /// <summary>
        /// Time each callback waits on the IAsyncResult wait handle before it treats the operation
        /// as timed out.
        /// </summary>
        private static readonly int callbackTimeout;
        /// <summary>
        /// Bounds writing the whole request body and copying a download to its destination, and is
        /// also used as the request's ReadWriteTimeout.
        /// </summary>
        private static readonly int transferTimeout;
        /// <summary>
        /// Bounds each single chunk write in WriteContentAsync, independently of the overall
        /// transferTimeout.
        /// </summary>
        private static readonly int chunkWriteTimeout;
        /// <summary>
        /// Upper limit for a caller's wait on DoneEvent, and the HttpWebRequest.Timeout set for
        /// uploads.
        /// </summary>
        private static readonly int requestTimeout;

        /// <summary>
        /// Runs once before Rws is first used. It reads the configured timeouts and sets
        /// ServicePointManager options that apply to every HttpWebRequest in the process, not only
        /// to requests made here.
        /// </summary>
        static Rws()
        {
            VxDz.txDm.oWct5B();

            currentLogin = ets.AppSettings.Tv2y();

            // Each configured value is in seconds, and null means it is unset, so the default
            // applies: with nothing configured, 15 becomes 15000 ms.
            connectTimeout = (a3j.f3C.ATGN() ?? 15) * 1000;

            extendedResponseTimeout = 240000;

            responseTimeout = (a3j.f3C.STGU() ?? 120) * 1000;

            streamTimeout = (a3j.f3C.dTGr() ?? 1500) * 1000;

            extendedCallbackTimeout = 45000;

            callbackTimeout = (a3j.f3C.PTG9() ?? 15) * 1000;

            transferTimeout = (a3j.f3C.lTGV() ?? 3600) * 1000;

            chunkWriteTimeout = (a3j.f3C.KTG5() ?? 300) * 1000;

            requestTimeout = (a3j.f3C.STGA() ?? 7200) * 1000;

            // A DNS refresh timeout of zero keeps resolved addresses from being reused, so a
            // change in a host's address takes effect on the next connection.
            ServicePointManager.DnsRefreshTimeout = 0;

            // Turning off the 100-Continue handshake sends the body right after the headers
            // instead of waiting for the server's interim reply.
            ServicePointManager.Expect100Continue = false;

            // TLS 1.2 is added beside TLS 1.0 only when the runtime reports a release number at or
            // above this threshold; otherwise the platform's default protocols stay in effect.
            if (AppRuntime.AppHost.Options.DotNetRelease >= 378389)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls;

            new[] { IdeUrl, ShareUrl }
                .Where(url => !string.IsNullOrEmpty(url)).Select(url => new Uri(url).Host.ToLower()).ToList();
        }

        /// <summary>
        /// A non-empty configured UTEx wins and replaces the current token on every call. Without
        /// it, the current token is kept, and only an empty one falls back to the bJku(40752)
        /// value.
        /// </summary>
        public static void LoadToken()
        {
            if (!global::MelsaVan.StringExtensions.IsEmpty(a3j.f3C.UTEx))
            {
                rpToken = global::MelsaVan.StringExtensions.IfEmptyUse(a3j.f3C.UTEx, wxDc.FxDB.bJku(40752));
                return;
            }

            if (global::MelsaVan.StringExtensions.IsEmpty(rpToken))
            {
                rpToken = wxDc.FxDB.bJku(40752);
            }
        }

        public static string RpToken
        {
            get
            {
                if (global::MelsaVan.StringExtensions.IsEmpty(rpToken))
                {
                    LoadToken();
                }

                return rpToken;
            }
            // Assigning an equal value does nothing. Otherwise the login is reset through HvKK.
            // When the file named by kTEQ exists, the token is also copied into UTEx and written
            // into that file: the first line starting with the bJku(557510) prefix is replaced, or
            // a new line is appended. The whole file is read and then rewritten.
            set
            {
                if (rpToken == value) return;

                rpToken = value;
                currentLogin.HvKK();

                // The in-memory token and the login reset have already taken effect here; only the
                // persistence is skipped when no file is configured or it does not exist.
                if (global::MelsaVan.StringExtensions.IsEmpty(a3j.f3C.kTEQ) || !File.Exists(a3j.f3C.kTEQ)) return;

                a3j.f3C.UTEx = rpToken;

                string tokenLog = string.Concat(wxDc.FxDB.bJku(395308), rpToken);

                List<string> authLog = File.ReadAllLines(a3j.f3C.kTEQ).ToList();

                // FindIndex returns -1 when no line matches, and that value selects the append
                // branch.
                int lineIndex = authLog.FindIndex(line => line.StartsWith(wxDc.FxDB.bJku(557510)));
                if (lineIndex < 0)
                {
                    authLog.Add(tokenLog);
                }
                else
                {
                    authLog[lineIndex] = tokenLog;
                }

                File.WriteAllLines(a3j.f3C.kTEQ, authLog);
            }
        }

        /// <summary>
        /// The two recognised token values map to fixed server addresses. Any other token, such as
        /// a custom one, falls back to ShareUrl, which configuration can override.
        /// </summary>
        public static string ServerUrl
        {
            get
            {
                string token = RpToken;

                if (token == wxDc.FxDB.bJku(40752))
                {
                    return wxDc.FxDB.bJku(395344);
                }

                if (token == wxDc.FxDB.bJku(40802))
                {
                    return wxDc.FxDB.bJku(395390);
                }

                return ShareUrl;
            }
        }

        /// <summary>
        /// Uses the same token comparison as ServerUrl; an unrecognised token gets the same mode
        /// string as the first recognised token.
        /// </summary>
        public static string ServerMode
        {
            get
            {
                string token = RpToken;

                if (token == wxDc.FxDB.bJku(40752))
                {
                    return wxDc.FxDB.bJku(395458);
                }

                if (token == wxDc.FxDB.bJku(40802))
                {
                    return wxDc.FxDB.bJku(395526);
                }

                return wxDc.FxDB.bJku(395458);
            }
        }

        /// <summary>
        /// Unrecognised tokens get an empty suffix, so CompleteUrl then appends nothing.
        /// </summary>
        public static string ServerSuffix
        {
            get
            {
                string token = RpToken;

                if (token == wxDc.FxDB.bJku(40752))
                {
                    return wxDc.FxDB.bJku(395608);
                }

                if (token == wxDc.FxDB.bJku(40802))
                {
                    return wxDc.FxDB.bJku(395636);
                }

                return "";
            }
        }

        /// <summary>
        /// A URL that already starts with either recognised prefix only gets ServerSuffix appended;
        /// any other URL also gets the bJku(74764) prefix in front. The result depends on the
        /// current RpToken through ServerSuffix. url must not be null.
        /// </summary>
        public static string CompleteUrl(string url)
        {
            if (url.StartsWith(wxDc.FxDB.bJku(115686)) || url.StartsWith(wxDc.FxDB.bJku(115700)))
            {
                return string.Concat(url, ServerSuffix);
            }

            return string.Concat(wxDc.FxDB.bJku(74764), url, ServerSuffix);
        }

        /// <summary>
        /// start is two characters past the first occurrence of the opening marker, and the value
        /// runs up to the first occurrence of the closing marker. If the opening marker is absent,
        /// IndexOf gives -1 and start becomes 1. If the closing marker is absent or comes before
        /// start, length is negative and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ExtractValue(string text)
        {
            int start = text.IndexOf(wxDc.FxDB.bJku(148044)) + 2;
            int length = text.IndexOf(wxDc.FxDB.bJku(1512)) - start;
            return text.Substring(start, length);
        }

        /// <summary>
        /// A non-empty configured RTEg replaces the whole result. Otherwise ServerUrl gets a beta
        /// or a non-beta path appended, depending on Configurations.IsBeta.
        /// </summary>
        public static string AppUrl
        {
            get
            {
                return global::MelsaVan.StringExtensions.IfEmptyUse(a3j.f3C.RTEg,
                    ServerUrl + (Configurations.IsBeta ? wxDc.FxDB.bJku(395698) : wxDc.FxDB.bJku(395668)));
            }
        }

        public static string ServicePath
        {
            get { return wxDc.FxDB.bJku(395738); }
        }

        /// <summary>
        /// A non-empty configured LTEa wins; the fixed string is the fallback.
        /// </summary>
        public static string IdeUrl
        {
            get { return global::MelsaVan.StringExtensions.IfEmptyUse(a3j.f3C.LTEa, wxDc.FxDB.bJku(395802)); }
        }

        /// <summary>
        /// The fallback is the same address that ServerUrl returns for the second recognised token.
        /// </summary>
        public static string ShareUrl
        {
            get { return global::MelsaVan.StringExtensions.IfEmptyUse(a3j.f3C.bTEi, wxDc.FxDB.bJku(395390)); }
        }

        /// <summary>
        /// Adds the login token as a cookie scoped to login.Host; login.Host must be an absolute
        /// URI, or the Uri constructor throws.
        /// </summary>
        public static void AddTokenCookie(this CookieContainer cookie, Hvl.kvr login)
        {
            cookie.Add(new Uri(login.Host), new Cookie(wxDc.FxDB.bJku(74460), login.Token));
        }

        /// <summary>
        /// Returns a result map holding the success flag bJku(69180) and the message bJku(69216).
        /// Exceptions from sending are caught and come back as a map with the flag set to false.
        /// The two extra form fields are added to the caller's own fields object, so the call
        /// changes it.
        /// </summary>
        public static LPv<string, object> PostForm(string url, LPv<string, string> fields, LPv<string, string> files = null,
            Func<long, long, bool> update = null, CookieContainer cookie = null)
        {
            // Starting value that the lambda replaces once SendForm runs.
            var retVal = new LPv<string, object>();
            retVal.Add(wxDc.FxDB.bJku(69180), false);
            retVal.Add(wxDc.FxDB.bJku(69216), "");
            try
            {
                fields.Add(wxDc.FxDB.bJku(395852), wxDc.FxDB.bJku(395862));
                fields.Add(wxDc.FxDB.bJku(395884), CultureInfo.CurrentUICulture.Name);

                // The lambda assigns to retVal, so if Send invokes it more than once, the last
                // SendForm result is returned.
                mw7.WebRequestHelper.Send(url, request => retVal = SendForm(request, fields, files, update, cookie), true);
            }
            catch (Exception ex)
            {
                UVR.EV6.nTiJ(Errors.ExceptionExtensions.ToDetailedString(Errors.ExceptionExtensions.Wrap(ex, new StackTrace())));
                string strError = global::Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(ValderoErrorType.ServerNoResponse, "", "");
                // A 403 response, or a message that contains the bJku(395910) marker, is reported
                // with the VT1B message instead of the generic no-response message.
                if (ex is WebException webException
                    && (webException.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Forbidden
                        || webException.Message.Contains(wxDc.FxDB.bJku(395910))))
                {
                    strError = global::Quaratia.Export.Messages.ExportMessages.VT1B;
                }

                var error = new LPv<string, object>();
                error.Add(wxDc.FxDB.bJku(69180), false);
                error.Add(wxDc.FxDB.bJku(69216), strError);
                return error;
            }

            return retVal;
        }

        /// <summary>
        /// Builds the multipart body, configures the request, starts BeginGetRequestStream and then
        /// blocks on upload.DoneEvent until the callbacks finish. On success, retValue holds the
        /// raw response text. On a failure recorded through Fail, retValue is null and retVal holds
        /// the failure map. Exceptions recorded by the callbacks are rethrown here, so callers see
        /// them as exceptions rather than as a map.
        /// </summary>
        private static (string retValue, LPv<string, object> retVal) SendRequest(HttpWebRequest request,
            LPv<string, string> fields, LPv<string, string> files, Func<long, long, bool> update, Action start = null,
            bool logPost = true, CookieContainer cookie = null, GVD.dVe fileStore = null)
        {
            // start is invoked repeatedly as work progresses: here, after each field, after the
            // body or each chunk is written, and again in Complete.
            start?.Invoke();

            var httpContent = new MultipartFormDataContent();
            try
            {
                a3j.f3C.CTGz();
                a3j.f3C.CTGz();
                foreach (KeyValuePair<string, string> keyValuePair in fields)
                {
                    // Null field values are sent as empty strings rather than left out.
                    httpContent.Add(new StringContent(keyValuePair.Value ?? "", Encoding.UTF8), keyValuePair.Key);

                    start?.Invoke();
                }

                // Files maps form field names to sources: a path on disk when fileStore is null,
                // otherwise a key passed to fileStore.ITgQ. The same value also becomes the part's
                // file name. Each file is read into a byte array in full before anything is sent.
                if (files != null)
                {
                    a3j.f3C.CTGz();
                    if (fileStore == null)
                    {
                        foreach (KeyValuePair<string, string> keyValuePair in files)
                        {
                            using (var stream = new FileStream(keyValuePair.Value, FileMode.Open, FileAccess.Read))
                            {
                                byte[] bytes = KVB.pVo.oT3o(stream);
                                httpContent.Add(new ByteArrayContent(bytes, 0, bytes.Length), keyValuePair.Key, keyValuePair.Value);
                            }
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<string, string> keyValuePair in files)
                        {
                            using (Stream stream = fileStore.ITgQ(keyValuePair.Value))
                            {
                                byte[] bytes = KVB.pVo.oT3o(stream);
                                httpContent.Add(new ByteArrayContent(bytes, 0, bytes.Length), keyValuePair.Key, keyValuePair.Value);
                            }
                        }
                    }
                }

                request.Method = wxDc.FxDB.bJku(69484);
                // With write buffering off, HttpWebRequest streams the body directly and needs
                // ContentLength set in advance, so the length is taken from the multipart content
                // headers.
                request.AllowWriteStreamBuffering = false;
                request.ContentType = httpContent.Headers.ContentType.ToString();
                // Nullable.Value throws InvalidOperationException if the multipart content reports
                // no length.
                request.ContentLength = httpContent.Headers.ContentLength.Value;
                request.KeepAlive = false;
                request.Credentials = CredentialCache.DefaultCredentials;
                request.ReadWriteTimeout = transferTimeout;
                request.Timeout = requestTimeout;
                if (cookie != null)
                {
                    request.CookieContainer = cookie;
                }

                // State shared between this thread and the callbacks: the callbacks write Result
                // or Error and set DoneEvent, and this thread reads them after the wait.
                // UseExtendedTimeout is chosen by a substring test on the full request URI.
                var upload = new UploadState
                {
                    Request = request,
                    Content = httpContent,
                    Files = files,
                    Update = update,
                    Start = start,
                    LogPost = logPost,
                    UseExtendedTimeout = request.RequestUri.ToString().Contains(wxDc.FxDB.bJku(395946))
                };

                a3j.f3C.CTGz();
                // On failure, the request is aborted before the throw, which also marks the state
                // as Done so that a late callback returns without writing.
                if (!WaitForAsync(() => request.BeginGetRequestStream(RequestStreamCallback, upload), connectTimeout, out var asyncEx))
                {
                    a3j.f3C.CTGz();
                    upload.Abort();
                    throw asyncEx ?? new WebException(string.Format(wxDc.FxDB.bJku(395966), request.RequestUri), WebExceptionStatus.Timeout);
                }

                a3j.f3C.CTGz();
                // This wait of up to requestTimeout comes on top of the connect wait; on timeout,
                // the same abort-then-throw applies.
                if (!upload.DoneEvent.WaitOne(requestTimeout))
                {
                    upload.Abort();
                    throw new WebException(string.Format(wxDc.FxDB.bJku(396122), request.RequestUri), WebExceptionStatus.Timeout);
                }

                a3j.f3C.CTGz();
                // Error is set only by OnException, which has also stored a failure map; the
                // exception takes precedence over that map.
                if (upload.Error != null) throw upload.Error;

                if (!upload.Result.HasValue)
                {
                    var retVal = new LPv<string, object>();
                    retVal[wxDc.FxDB.bJku(69180)] = false;
                    retVal[wxDc.FxDB.bJku(69216)] = hVv.VV2.DT1g(wxDc.FxDB.bJku(396226));
                    return (null, retVal);
                }

                return upload.Result.Value;
            }
            finally
            {
                // In the normal path, the callbacks have finished reading the content before it is
                // disposed here.
                httpContent?.Dispose();
            }
        }

        /// <summary>
        /// Second stage of an upload: it obtains the request stream, writes the body, closes the
        /// stream, and then starts BeginGetResponse with ResponseCallback as the third stage. Any
        /// exception is logged and passed to upload.OnException, which records it and releases the
        /// waiting thread. The repeated Done checks let an abort from the waiting thread stop the
        /// work between steps.
        /// </summary>
        private static void RequestStreamCallback(IAsyncResult result)
        {
            var upload = (UploadState)result.AsyncState;
            HttpWebRequest request = upload.Request;
            if (upload.Done) return;

            a3j.f3C.CTGz();
            try
            {
                // The callback normally runs after completion, so this wait usually returns at
                // once; it only matters when the result is not yet complete.
                result.AsyncWaitHandle.WaitOne(callbackTimeout);
                a3j.f3C.CTGz();
                if (!result.IsCompleted)
                {
                    a3j.f3C.CTGz();
                    if (upload.LogPost)
                    {
                        LogDebug(string.Format(wxDc.FxDB.bJku(396372), request.RequestUri, callbackTimeout / 1000));
                    }

                    throw new WebException(string.Format(wxDc.FxDB.bJku(396472), request.RequestUri), WebExceptionStatus.Timeout);
                }

                if (upload.Done) return;

                // Disposing the request stream before BeginGetResponse is required, because
                // HttpWebRequest only gets the response after the request stream is closed.
                using (Stream requestStream = request.EndGetRequestStream(result))
                {
                    a3j.f3C.CTGz();
                    if (upload.LogPost)
                    {
                        LogDebug(wxDc.FxDB.bJku(396556));
                    }

                    // Requests with files are written in chunks with progress reports, while
                    // requests with only fields are read into one array and written in a single
                    // call.
                    if (upload.Files != null)
                    {
                        a3j.f3C.CTGz();
                        Task<bool> writeTask = WriteContentAsync(upload, requestStream);
                        if (!writeTask.Wait(transferTimeout))
                        {
                            a3j.f3C.CTGz();
                            if (upload.LogPost)
                            {
                                LogDebug(string.Format(wxDc.FxDB.bJku(396602), request.RequestUri, transferTimeout / 1000));
                            }

                            throw new WebException(string.Format(wxDc.FxDB.bJku(396692), request.RequestUri), WebExceptionStatus.Timeout);
                        }

                        a3j.f3C.CTGz();
                        // A false result means Update asked to stop or the state was already Done;
                        // the upload then ends as a failure map, not as an exception.
                        if (!writeTask.Result)
                        {
                            a3j.f3C.CTGz();
                            upload.Fail(wxDc.FxDB.bJku(396836));
                            return;
                        }
                    }
                    else
                    {
                        a3j.f3C.CTGz();
                        if (!Task.Factory.StartNew(() =>
                            {
                                if (upload.Done) return;

                                Task<byte[]> bodyTask = upload.Content.ReadAsByteArrayAsync();
                                bodyTask.Wait();
                                a3j.f3C.CTGz();
                                byte[] body = bodyTask.Result;
                                requestStream.Write(body, 0, body.Length);
                            }).Wait(transferTimeout))
                        {
                            a3j.f3C.CTGz();
                            if (upload.LogPost)
                            {
                                LogDebug(string.Format(wxDc.FxDB.bJku(396870), request.RequestUri, transferTimeout / 1000));
                            }

                            throw new WebException(string.Format(wxDc.FxDB.bJku(396956), request.RequestUri), WebExceptionStatus.Timeout);
                        }
                    }

                    upload.Start?.Invoke();
                }

                a3j.f3C.CTGz();
                if (upload.LogPost)
                {
                    LogDebug(wxDc.FxDB.bJku(397046));
                }

                if (upload.Done) return;

                // The extended response timeout applies only when the URI matched the marker while
                // SendRequest set the state up.
                int timeout = upload.UseExtendedTimeout ? extendedResponseTimeout : responseTimeout;
                if (!WaitForAsync(() => request.BeginGetResponse(ResponseCallback, upload), timeout, out var asyncEx))
                {
                    a3j.f3C.CTGz();
                    if (upload.LogPost)
                    {
                        LogDebug(string.Format(wxDc.FxDB.bJku(397100), request.RequestUri, responseTimeout / 1000));
                    }

                    throw asyncEx ?? new WebException(string.Format(wxDc.FxDB.bJku(397190), request.RequestUri), WebExceptionStatus.Timeout);
                }
            }
            catch (Exception e)
            {
                if (upload.LogPost)
                {
                    LogDebug(string.Format(wxDc.FxDB.bJku(397308), request.RequestUri, e));
                }

                upload.OnException(e);
            }
        }

        /// <summary>
        /// Final upload stage: it reads the whole response body as text and hands it to
        /// upload.Complete. A null response stream ends as a failure map through Fail. Any
        /// exception, such as the WebException that EndGetResponse throws for an HTTP error status,
        /// goes to OnException.
        /// </summary>
        private static void ResponseCallback(IAsyncResult result)
        {
            var upload = (UploadState)result.AsyncState;
            HttpWebRequest request = upload.Request;
            if (upload.Done) return;

            a3j.f3C.CTGz();
            try
            {
                // Waits the 45-second extended time instead of callbackTimeout when
                // UseExtendedTimeout is set.
                result.AsyncWaitHandle.WaitOne(upload.UseExtendedTimeout ? extendedCallbackTimeout : callbackTimeout);
                a3j.f3C.CTGz();
                if (!result.IsCompleted)
                {
                    a3j.f3C.CTGz();
                    if (upload.LogPost)
                    {
                        LogDebug(string.Format(wxDc.FxDB.bJku(397372), request.RequestUri, callbackTimeout / 1000));
                    }

                    throw new WebException(string.Format(wxDc.FxDB.bJku(397460), request.RequestUri), WebExceptionStatus.Timeout);
                }

                if (upload.Done) return;

                using (WebResponse response = request.EndGetResponse(result))
                {
                    a3j.f3C.CTGz();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        a3j.f3C.CTGz();
                        if (upload.LogPost)
                        {
                            LogDebug(wxDc.FxDB.bJku(397532));
                        }

                        if (responseStream == null)
                        {
                            a3j.f3C.CTGz();
                            if (upload.LogPost)
                            {
                                LogDebug(wxDc.FxDB.bJku(397582));
                            }

                            upload.Fail(wxDc.FxDB.bJku(397630));
                            return;
                        }

                        if (upload.Done) return;

                        // StreamReader detects the encoding from a byte order mark and otherwise
                        // decodes as UTF-8.
                        using (var respStr = new StreamReader(responseStream))
                        {
                            a3j.f3C.CTGz();
                            string responseString = respStr.ReadToEnd();
                            // Checked again after a read that may be long, so that an aborted
                            // upload does not overwrite the Result already stored by Fail.
                            if (upload.Done) return;
                            upload.Complete(responseString);
                            a3j.f3C.CTGz();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (upload.LogPost)
                {
                    LogDebug(string.Format(wxDc.FxDB.bJku(397742), request.RequestUri, e));
                }

                upload.OnException(e);
            }
        }

        /// <summary>
        /// A failure map from SendRequest is returned as it is; otherwise the raw response text is
        /// converted by enz.lnm.rsfZ.
        /// </summary>
        private static LPv<string, object> SendForm(HttpWebRequest request, LPv<string, string> fields,
            LPv<string, string> files, Func<long, long, bool> update, CookieContainer cookie = null)
        {
            var ret = SendRequest(request, fields, files, update, null, true, cookie, null);
            if (ret.retValue == null)
            {
                return ret.retVal;
            }

            return enz.lnm.rsfZ(ret.retValue);
        }

        /// <summary>
        /// Copies the multipart content to the request stream in 512 KiB chunks on a pool task.
        /// After each write it flushes, calls Start, and calls Update with the bytes sent so far
        /// and stream.Length. It returns false when the state becomes Done or Update returns true,
        /// and true once all content is written. For a body of 1,200,000 bytes read in full
        /// buffers, Update sees 524288, 1048576 and 1200000.
        /// </summary>
        private static Task<bool> WriteContentAsync(UploadState upload, Stream requestStream)
        {
            a3j.f3C.CTGz();
            return Task.Factory.StartNew(() =>
            {
                long uploadedLength = 0;
                byte[] chunk = new byte[524288];
                a3j.f3C.CTGz();
                Task<Stream> streamTask = upload.Content.ReadAsStreamAsync();
                streamTask.Wait();
                using (Stream stream = streamTask.Result)
                {
                    a3j.f3C.CTGz();
                    int writeCount;
                    while ((writeCount = stream.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        if (upload.Done)
                        {
                            return false;
                        }

                        uploadedLength += writeCount;
                        a3j.f3C.CTGz();
                        // A chunk that does not finish writing within chunkWriteTimeout throws,
                        // which faults the task; the callback's catch block then reports the error
                        // through OnException.
                        if (!requestStream.WriteAsync(chunk, 0, writeCount).Wait(chunkWriteTimeout))
                        {
                            a3j.f3C.CTGz();
                            throw new WebException(wxDc.FxDB.bJku(557540), WebExceptionStatus.Timeout);
                        }

                        requestStream.Flush();
                        upload.Start?.Invoke();

                        if (upload.Update != null && upload.Update(uploadedLength, stream.Length))
                        {
                            a3j.f3C.CTGz();
                            return false;
                        }
                    }
                }

                a3j.f3C.CTGz();
                return true;
            });
        }

        /// <summary>
        /// Calls begin on a pool task and waits up to timeout for it to return, then up to timeout
        /// again for the returned IAsyncResult to signal completion, so the total wait can come
        /// close to twice timeout. It returns false when either wait runs out or the task records
        /// an exception. exception then holds the task's inner exception, if any, and callers fall
        /// back to a timeout WebException when it is null.
        /// </summary>
        private static bool WaitForAsync(Func<IAsyncResult> begin, int timeout, out Exception exception)
        {
            exception = null;
            Task<IAsyncResult> task = Task.Factory.StartNew(begin);
            if (!task.Wait(timeout) || task.Exception != null || !task.Result.AsyncWaitHandle.WaitOne(timeout))
            {
                exception = task.Exception?.InnerException;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Restarts the LogDebug numbering at 0 and writes a session header stamped with the UTC
        /// time.
        /// </summary>
        public static void StartLogSession()
        {
            logCounter = 0;
            UVR.EV6.KTia(string.Format(wxDc.FxDB.bJku(397808), DateTime.UtcNow, Environment.NewLine));
        }

        public static void LogSeparator()
        {
            UVR.EV6.KTia(string.Format(wxDc.FxDB.bJku(397962), DateTime.UtcNow, Environment.NewLine, Environment.NewLine));
        }

        /// <summary>
        /// Each entry carries the counter value from before the increment, so the first entry after
        /// StartLogSession is numbered 0.
        /// </summary>
        private static void LogDebug(object o)
        {
            UVR.EV6.KTia(string.Format(wxDc.FxDB.bJku(398118), logCounter++, DateTime.UtcNow, o, Environment.NewLine));
        }

        /// <summary>
        /// Formats each byte in sequence order with the same format string and joins the pieces; an
        /// empty sequence returns "".
        /// </summary>
        public static string ToHexString(IEnumerable<byte> bs)
        {
            return bs.Aggregate("", (current, b) => current + string.Format(wxDc.FxDB.bJku(260968), b));
        }

        /// <summary>
        /// Posts the form and deserializes the JSON reply into T. A failure map or unparsable JSON
        /// makes SendAndParse return default(T). An exception from the send is logged and
        /// swallowed, leaving retVal as last assigned, which is default(T) if the lambda never
        /// completed. A failure while logging is swallowed as well.
        /// </summary>
        public static T Upload<T>(string url, LPv<string, string> fields, LPv<string, string> files = null,
            Func<long, long, bool> update = null, bool logPost = true, bool allowReauth = true, GVD.dVe fileStore = null)
        {
            T retVal = default(T);
            try
            {
                // The indexer is used here, whereas PostForm calls Add, on the caller's fields
                // object.
                fields[wxDc.FxDB.bJku(395852)] = wxDc.FxDB.bJku(395862);
                fields[wxDc.FxDB.bJku(395884)] = CultureInfo.CurrentUICulture.Name;
                a3j.f3C.CTGz();
                mw7.WebRequestHelper.Send(url, request => retVal = SendAndParse<T>(request, fields, files, update, null, logPost, fileStore), allowReauth);
                a3j.f3C.CTGz();
            }
            catch (Exception ex)
            {
                try
                {
                    UVR.EV6.nTiJ(string.Concat(wxDc.FxDB.bJku(398190), url, wxDc.FxDB.bJku(2700),
                        Errors.ExceptionExtensions.ToDetailedString(Errors.ExceptionExtensions.Wrap(ex, new StackTrace()))));
                    a3j.f3C.CTGz();
                }
                catch
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Passes no cookie container and uses only the raw text from SendRequest; a null text,
        /// meaning failure, gives default(T).
        /// </summary>
        private static T SendAndParse<T>(HttpWebRequest request, LPv<string, string> fields,
            LPv<string, string> files, Func<long, long, bool> update, Action start = null, bool logPost = true,
            GVD.dVe fileStore = null)
        {
            a3j.f3C.CTGz();
            string value = SendRequest(request, fields, files, update, start, logPost, null, fileStore).retValue;
            a3j.f3C.CTGz();

            T result = default(T);
            if (value != null)
            {
                try
                {
                    a3j.f3C.CTGz();
                    result = JsonConvert.DeserializeObject<T>(value);
                }
                catch
                {
                    a3j.f3C.CTGz();
                }

                return result;
            }

            a3j.f3C.CTGz();
            return result;
        }

        /// <summary>
        /// Downloads url into destPath, decompressing with GZip if requested, by waiting on a
        /// DownloadState that FileResponseCallback fills. Every exception is logged and rethrown,
        /// so the method either returns true or throws, and never returns false.
        /// </summary>
        public static bool DownloadFile(string url, string destPath, bool decompress, CookieContainer cookie = null)
        {
            try
            {
                a3j.f3C.CTGz();
                mw7.WebRequestHelper.Send(url, request =>
                {
                    request.ReadWriteTimeout = transferTimeout;
                    if (cookie != null)
                    {
                        request.CookieContainer = cookie;
                    }

                    var state = new DownloadState
                    {
                        Request = request,
                        FilePath = destPath,
                        Decompress = decompress
                    };

                    a3j.f3C.CTGz();
                    // Only the start of the response is bounded by responseTimeout; the body copy
                    // is bounded by transferTimeout inside the callback, and the whole exchange by
                    // requestTimeout.
                    if (!WaitForAsync(() => request.BeginGetResponse(FileResponseCallback, state), responseTimeout, out var asyncEx))
                    {
                        a3j.f3C.CTGz();
                        state.Abort();
                        throw asyncEx ?? new WebException(string.Concat(wxDc.FxDB.bJku(557680), url), WebExceptionStatus.Timeout);
                    }

                    a3j.f3C.CTGz();
                    if (!state.DoneEvent.WaitOne(requestTimeout))
                    {
                        state.Abort();
                        throw new WebException(string.Concat(wxDc.FxDB.bJku(557748), url), WebExceptionStatus.Timeout);
                    }

                    a3j.f3C.CTGz();
                    if (state.Error != null)
                    {
                        throw state.Error;
                    }
                }, true);
                return true;
            }
            catch (Exception ex)
            {
                UVR.EV6.nTiJ(string.Concat(
                    string.Concat(new[] { wxDc.FxDB.bJku(398190), url, wxDc.FxDB.bJku(398204), destPath, wxDc.FxDB.bJku(398232) }),
                    Errors.ExceptionExtensions.ToDetailedString(Errors.ExceptionExtensions.Wrap(ex, new StackTrace()))));
                throw;
            }
        }

        /// <summary>
        /// Replaces any existing file at FilePath, creating its directory if needed, and copies the
        /// response body into it, decompressing when Decompress is set. The old file is deleted
        /// only once the response stream is open, so a failure after that point leaves no file or a
        /// partial one. Errors go to state.OnException, which signals the waiting thread.
        /// </summary>
        private static void FileResponseCallback(IAsyncResult result)
        {
            var state = (DownloadState)result.AsyncState;
            HttpWebRequest request = state.Request;
            a3j.f3C.CTGz();
            if (state.Done) return;

            try
            {
                result.AsyncWaitHandle.WaitOne(callbackTimeout);
                a3j.f3C.CTGz();
                if (!result.IsCompleted)
                    throw new WebException(string.Concat(wxDc.FxDB.bJku(398240), state.FilePath), WebExceptionStatus.Timeout);

                a3j.f3C.CTGz();
                using (WebResponse response = request.EndGetResponse(result))
                {
                    a3j.f3C.CTGz();
                    using (Stream stream = response.GetResponseStream())
                    {
                        if (stream == null)
                            throw new Exception(string.Concat(state.FilePath, wxDc.FxDB.bJku(398306)));

                        var fileInfo = new FileInfo(state.FilePath);
                        if (fileInfo.Exists)
                        {
                            fileInfo.Delete();
                        }

                        if (fileInfo.Directory != null && !fileInfo.Directory.Exists)
                        {
                            fileInfo.Directory.Create();
                        }

                        using (FileStream fileStream = File.Create(state.FilePath))
                        {
                            bool copied;
                            if (state.Decompress)
                            {
                                using (var zipStream = new GZipStream(stream, CompressionMode.Decompress))
                                {
                                    copied = zipStream.CopyToAsync(fileStream).Wait(transferTimeout);
                                }
                            }
                            else
                            {
                                copied = stream.CopyToAsync(fileStream).Wait(transferTimeout);
                            }

                            // A copy that does not finish within transferTimeout is reported as a
                            // timeout WebException.
                            if (!copied)
                                throw new WebException(string.Concat(wxDc.FxDB.bJku(398344), state.FilePath), WebExceptionStatus.Timeout);
                        }
                    }
                }

                a3j.f3C.CTGz();
                state.Complete();
            }
            catch (Exception exception)
            {
                state.OnException(exception);
            }
        }

        /// <summary>
        /// Downloads url into the caller's stream or, when stream is null, into a stream from
        /// AppRuntime.AppHost.Services.WClT() that is passed to storeAction and then disposed.
        /// Failed attempts are retried after sleeping delay milliseconds, with retry extra
        /// attempts: the default of 5 gives six attempts and five sleeps of 200 ms, after which
        /// false is returned, while retry 0 gives a single attempt. A non-null login adds its token
        /// as a request header.
        /// </summary>
        public static bool DownloadStream(string url, Stream stream, Action<Stream> storeAction, bool decompress,
            Hvl.kvr login = null, int retry = 5, int delay = 200)
        {
            do
            {
                try
                {
                    a3j.f3C.CTGz();
                    mw7.WebRequestHelper.Send(url, request =>
                    {
                        if (login != null)
                        {
                            request.Headers.Add(wxDc.FxDB.bJku(557848), login.Token);
                        }

                        request.ReadWriteTimeout = transferTimeout;

                        var state = new DownloadState
                        {
                            Request = request,
                            Stream = stream,
                            ReturnAction = storeAction,
                            Decompress = decompress
                        };

                        a3j.f3C.CTGz();
                        // Uses streamTimeout rather than responseTimeout for the start of the
                        // response.
                        if (!WaitForAsync(() => request.BeginGetResponse(StreamResponseCallback, state), streamTimeout, out var asyncEx))
                        {
                            a3j.f3C.CTGz();
                            state.Abort();
                            throw asyncEx ?? new WebException(string.Concat(wxDc.FxDB.bJku(557680), url), WebExceptionStatus.Timeout);
                        }

                        a3j.f3C.CTGz();
                        if (!state.DoneEvent.WaitOne(requestTimeout))
                        {
                            state.Abort();
                            throw new WebException(string.Concat(wxDc.FxDB.bJku(557748), url), WebExceptionStatus.Timeout);
                        }

                        if (state.Error != null)
                        {
                            // The state's error is wrapped, so the retry log shows the outer
                            // message, and the original stays as the inner exception.
                            throw new Exception(wxDc.FxDB.bJku(557878), state.Error);
                        }
                    }, true);
                    return true;
                }
                catch (Exception ex)
                {
                    a3j.f3C.CTGz();
                    // retry is tested before the loop condition decrements it, so only the last
                    // attempt logs the full detailed error.
                    if (retry > 0)
                    {
                        UVR.EV6.nTiJ(string.Concat(wxDc.FxDB.bJku(398410), url, wxDc.FxDB.bJku(398432), ex.Message));
                        Thread.Sleep(delay);
                    }
                    else
                    {
                        UVR.EV6.nTiJ(string.Concat(wxDc.FxDB.bJku(398190), url, wxDc.FxDB.bJku(398232),
                            Errors.ExceptionExtensions.ToDetailedString(Errors.ExceptionExtensions.Wrap(ex, new StackTrace()))));
                    }
                }
            } while (retry-- > 0);

            return false;
        }

        /// <summary>
        /// Returns a new array with first at index 0 followed by item.Path; for first "a" and a
        /// Path of {"b","c"}, the result is {"a","b","c"}. item.Path itself is left unchanged.
        /// </summary>
        private static string[] PrependPath(string first, VV5.HVg item)
        {
            string[] path = item.Path;
            var result = new string[path.Length + 1];
            result[0] = first;
            Array.Copy(path, 0, result, 1, path.Length);
            return result;
        }

        /// <summary>
        /// Copies the response body, decompressed if requested, into the target stream and then
        /// rewinds it. Errors go to state.OnException, while success is signalled through Complete.
        /// </summary>
        private static void StreamResponseCallback(IAsyncResult result)
        {
            var state = (DownloadState)result.AsyncState;
            HttpWebRequest request = state.Request;
            if (state.Done) return;

            a3j.f3C.CTGz();
            try
            {
                result.AsyncWaitHandle.WaitOne(callbackTimeout);
                a3j.f3C.CTGz();
                if (!result.IsCompleted)
                    throw new WebException(string.Format(wxDc.FxDB.bJku(398452), request.RequestUri), WebExceptionStatus.Timeout);

                using (WebResponse response = request.EndGetResponse(result))
                {
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        if (responseStream == null)
                            throw new Exception(string.Concat(request.RequestUri?.ToString(), wxDc.FxDB.bJku(398306)));

                        // On ownership, the caller's stream is written and rewound but left open,
                        // and ReturnAction is not called. A stream obtained here is passed to
                        // ReturnAction and disposed in the finally block.
                        Stream storeStream = state.Stream ?? AppRuntime.AppHost.Services.WClT();
                        try
                        {
                            bool copied;
                            if (state.Decompress)
                            {
                                using (var zipStream = new GZipStream(responseStream, CompressionMode.Decompress))
                                {
                                    copied = zipStream.CopyToAsync(storeStream).Wait(transferTimeout);
                                }
                            }
                            else
                            {
                                copied = responseStream.CopyToAsync(storeStream).Wait(transferTimeout);
                            }

                            if (!copied)
                                throw new WebException(string.Format(wxDc.FxDB.bJku(398524), request.RequestUri), WebExceptionStatus.Timeout);

                            // The target must be seekable; after the rewind, a reader starts at
                            // the first downloaded byte.
                            storeStream.Seek(0, SeekOrigin.Begin);
                            if (state.Stream == null)
                                state.ReturnAction(storeStream);
                        }
                        finally
                        {
                            if (state.Stream == null) storeStream.Dispose();
                        }
                    }
                }

                a3j.f3C.CTGz();
                state.Complete();
            }
            catch (Exception exception)
            {
                state.OnException(exception);
            }
        }

        /// <summary>
        /// Posts to login.Host, section and action joined by the bJku(29808) separator, and reads
        /// the JSON reply as RpResponseObject&lt;T&gt;. An expired token is refreshed or replaced
        /// and the call repeated once. An authentication failure resets the login and also repeats
        /// once when allowReauth holds and AwX.Lwp.KsST succeeds. Every retry passes isRetry as
        /// true, and both retry paths need it false, so at most two requests are sent. With
        /// throwOnError, a null reply, a final authentication failure or an unsuccessful reply
        /// becomes a ValderoException.
        /// </summary>
        public static RpResponseObject<T> SendApiRequest<T>(string action, LPv<string, string> fields, Hvl.kvr login,
            string section, bool allowReauth = true, bool throwOnError = true, bool suppressLog = false,
            LPv<string, string> files = null, bool isRetry = false, GVD.dVe fileStore = null)
        {
            RpResponseObject<T> response = Upload<RpResponseObject<T>>(
                string.Concat(new[] { login.Host, wxDc.FxDB.bJku(29808), section, wxDc.FxDB.bJku(29808), action }),
                fields, files, null, !suppressLog, allowReauth, fileStore);

            // Upload returns null after a failed send or unparsable reply, and that null is mapped
            // to ServerNoResponse.
            if (response == null)
            {
                if (throwOnError)
                {
                    throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.ServerNoResponse, "", null, "");
                }

                return new RpResponseObject<T>
                {
                    success = false,
                    Payload = default(T),
                    ErrorType = ValderoErrorType.ServerNoResponse
                };
            }

            bool authFailed = response.ErrorType == ValderoErrorType.AuthenticationFailed;
            // Copies the project id the caller sent in fields onto the response, since the reply
            // does not supply it.
            response.ProjectId = fields[wxDc.FxDB.bJku(50978)];

            if (response.ErrorType == ValderoErrorType.TokenExpired)
            {
                string token = response.AuthToken;
                // A refresh through Hvl.kvr.IvKG is tried only when the reply carried no new
                // token, this is the first attempt and login.nvKl() returns true.
                if (global::MelsaVan.StringExtensions.IsEmpty(token) && !isRetry && login.nvKl())
                {
                    LPv<string, object> refreshed = Hvl.kvr.IvKG(login);
                    if ((bool)refreshed[wxDc.FxDB.bJku(69180)])
                    {
                        token = (string)refreshed[wxDc.FxDB.bJku(369458)];
                    }
                }

                // The login receives the token through OvKk, or "" when none was obtained. The
                // retry runs only if login.Token is non-empty afterwards; otherwise the request
                // falls through to the authentication-failure path.
                login.OvKk(token ?? "");
                if (!isRetry && login.Token.Any())
                {
                    fields[wxDc.FxDB.bJku(50964)] = login.Token;
                    return SendApiRequest<T>(action, fields, login, section, allowReauth, throwOnError, suppressLog, files, true, null);
                }

                authFailed = true;
            }

            if (authFailed)
            {
                login.HvKK();
                // The retry sends the refreshed login.Token in field bJku(50964) and passes
                // allowReauth as true.
                if (!isRetry & allowReauth && AwX.Lwp.KsST(login))
                {
                    fields[wxDc.FxDB.bJku(50964)] = login.Token;
                    return SendApiRequest<T>(action, fields, login, section, true, throwOnError, suppressLog, files, true, null);
                }

                if (throwOnError)
                {
                    throw new global::MelsaVan.Valdero.ValderoException(ValderoErrorType.AuthenticationFailed, "", null, "");
                }

                return response;
            }

            if (!response.success && throwOnError)
            {
                throw new global::MelsaVan.Valdero.ValderoException(response.ErrorType, response.message, response.ExceptionId, response.ProjectId);
            }

            return response;
        }

        /// <summary>
        /// State shared between the thread in SendRequest and the two callbacks. Result or Error is
        /// written before DoneEvent is set, so the waiting thread reads them only after the signal.
        /// Done becomes true through Abort and tells the callbacks to stop; Fail and OnException
        /// set it, and Complete does not.
        /// </summary>
        private class UploadState
        {
            public UploadState()
            {
                VxDz.txDm.oWct5B();
                DoneEvent = new ManualResetEvent(false);
            }

            public HttpWebRequest Request { get; set; }

            public MultipartFormDataContent Content { get; set; }

            public LPv<string, string> Files { get; set; }

            public Func<long, long, bool> Update { get; set; }

            public Action Start { get; set; }

            public bool LogPost { get; set; }

            public bool UseExtendedTimeout { get; set; }

            /// <summary>
            /// Null until Complete or Fail runs: Complete stores the text with a null map, and Fail
            /// stores a null text with a failure map.
            /// </summary>
            public (string retValue, LPv<string, object> retVal)? Result { get; set; }

            public Exception Error { get; set; }

            public bool Done { get; private set; }

            public ManualResetEvent DoneEvent { get; }

            /// <summary>
            /// Done is set before aborting, so callbacks that check it return early instead of
            /// working on an aborted request.
            /// </summary>
            public void Abort()
            {
                Done = true;
                Request.Abort();
            }

            /// <summary>
            /// Result is stored before DoneEvent is set, so the waiting thread never sees the
            /// signal without a result.
            /// </summary>
            public void Fail(string message)
            {
                var retVal = new LPv<string, object>();
                retVal[wxDc.FxDB.bJku(69180)] = false;
                retVal[wxDc.FxDB.bJku(69216)] = hVv.VV2.DT1g(message);
                Result = (null, retVal);
                Abort();
                DoneEvent.Set();
            }

            /// <summary>
            /// Passes the details to a3j.f3C.CTQ7, records the exception for SendRequest to
            /// rethrow, and also stores its message as a failure map through Fail.
            /// </summary>
            public void OnException(Exception ex)
            {
                a3j.f3C.CTQ7(Errors.ExceptionExtensions.ToDetailedString(ex), false);
                Error = ex;
                Fail(ex.Message);
            }

            /// <summary>
            /// Leaves Done false; Start is invoked once more before the result is published.
            /// </summary>
            public void Complete(string retValue)
            {
                Start?.Invoke();
                Result = (retValue, null);
                DoneEvent.Set();
            }
        }

        /// <summary>
        /// State shared between a download method and its callback: FileResponseCallback uses
        /// FilePath, and StreamResponseCallback uses Stream and ReturnAction. Error is set only
        /// through OnException, before DoneEvent is set.
        /// </summary>
        private class DownloadState
        {
            public DownloadState()
            {
                VxDz.txDm.oWct5B();
                DoneEvent = new ManualResetEvent(false);
            }

            public HttpWebRequest Request { get; set; }

            public Stream Stream { get; set; }

            public Action<Stream> ReturnAction { get; set; }

            public string FilePath { get; set; }

            public bool Decompress { get; set; }

            public Exception Error { get; private set; }

            public ManualResetEvent DoneEvent { get; }

            public bool Done { get; private set; }

            public void Abort()
            {
                Done = true;
                Request.Abort();
            }

            /// <summary>
            /// The event is signalled after the abort, so the waiter sees Error already set.
            /// </summary>
            public void OnException(Exception ex)
            {
                Error = ex;
                Abort();
                DoneEvent.Set();
            }

            /// <summary>
            /// Only signals; Done stays false and Error stays null, which the waiting method reads
            /// as success.
            /// </summary>
            public void Complete()
            {
                DoneEvent.Set();
            }
        }
    }
}
