/*
 * Sends form posts, file uploads and downloads to a configurable cloud server through
 * HttpWebRequest, and works out which server and URLs to use from debug settings and a persisted
 * settings file. Posts run from PostForm or Post through WebRequestRunner.Execute into
 * SendMultipart, which starts BeginGetRequestStream and then blocks on an UploadState event while
 * OnRequestStream writes the body and OnResponse reads the reply on callback threads. Downloads
 * follow the same pattern with DownloadState and either OnDownloadResponse or OnStreamResponse.
 * Stages are bounded by static timeouts fixed in the static constructor, and a state object's
 * Aborted flag lets the waiting thread stop callbacks that are still running. CallApi adds token
 * refresh and one re-login retry on top of Post.
 */
using Quaratia.International;
using Quaratia.Platform.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Sitemap.CloudServices {
	public static class CloudServiceHttp {
		
		/// <summary>
		/// Login account whose credentials are cleared whenever Server changes to a different
		/// value.
		/// </summary>
		private readonly static Accounts.LoginAccount account;
		
		/// <summary>
		/// Backing value for Server; empty until InitializeServer or the setter fills it.
		/// </summary>
		private static string server;
		
		/// <summary>
		/// Running counter written into each WriteLog line; StartLog resets it to zero.
		/// </summary>
		private static int logLineNumber;
		
		/// <summary>
		/// Limit in milliseconds for starting BeginGetRequestStream in SendMultipart; 15000 ms
		/// unless overridden.
		/// </summary>
		private readonly static int requestStreamTimeout;
		
		/// <summary>
		/// Response limit for URIs recognised as the backup server: 240000 ms (4 minutes), with no
		/// debug override.
		/// </summary>
		private readonly static int backupServerResponseTimeout;
		
		/// <summary>
		/// Response limit for posts without files and for starting file downloads: 120000 ms (2
		/// minutes) by default.
		/// </summary>
		private readonly static int responseTimeout;
		
		/// <summary>
		/// Response limit used once a post with files has been written: 900000 ms (15 minutes) by
		/// default.
		/// </summary>
		private readonly static int uploadResponseTimeout;
		
		/// <summary>
		/// Limit for starting DownloadStream responses: 1500000 ms (25 minutes) by default.
		/// </summary>
		private readonly static int streamResponseTimeout;
		
		/// <summary>
		/// How long OnResponse waits on its async handle for backup-server requests: 45000 ms.
		/// </summary>
		private readonly static int backupServerWaitTimeout;
		
		/// <summary>
		/// How long each completion callback waits on its async handle before treating the
		/// operation as timed out: 15000 ms by default.
		/// </summary>
		private readonly static int callbackWaitTimeout;
		
		/// <summary>
		/// Per-request ReadWriteTimeout and the limit for writing a whole body or copying a whole
		/// download: 3600000 ms (1 hour) by default.
		/// </summary>
		private readonly static int readWriteTimeout;
		
		/// <summary>
		/// Limit for writing a single 512 KiB chunk in WriteFormAsync: 300000 ms (5 minutes) by
		/// default.
		/// </summary>
		private readonly static int chunkWriteTimeout;
		
		/// <summary>
		/// Overall limit a caller waits on a state's Completed event, also set as
		/// HttpWebRequest.Timeout: 7200000 ms (2 hours) by default.
		/// </summary>
		private readonly static int requestTimeout;
		
		/// <summary>
		/// Debug NumberN settings are given in seconds and multiplied by 1000; for example Number4
		/// = 30 gives a 30000 ms request-stream limit, and an unset Number4 gives 15000 ms.
		/// </summary>
		static CloudServiceHttp() {
			dLvA.DLvO.MTTr();
			account = yUsD.YUs7.VUHm();
			requestStreamTimeout = DebugTools.DebugSettings.Number4.HasValue ? DebugTools.DebugSettings.Number4.Value * 1000 : 15000;
			backupServerResponseTimeout = 240000;
			responseTimeout = DebugTools.DebugSettings.Number5.HasValue ? DebugTools.DebugSettings.Number5.Value * 1000 : 120000;
			uploadResponseTimeout = DebugTools.DebugSettings.Number8.HasValue ? DebugTools.DebugSettings.Number8.Value * 1000 : 900000;
			streamResponseTimeout = DebugTools.DebugSettings.Number6.HasValue ? DebugTools.DebugSettings.Number6.Value * 1000 : 1500000;
			backupServerWaitTimeout = 45000;
			callbackWaitTimeout = DebugTools.DebugSettings.Number1.HasValue ? DebugTools.DebugSettings.Number1.Value * 1000 : 15000;
			readWriteTimeout = DebugTools.DebugSettings.Number2.HasValue ? DebugTools.DebugSettings.Number2.Value * 1000 : 3600000;
			chunkWriteTimeout = DebugTools.DebugSettings.Number3.HasValue ? DebugTools.DebugSettings.Number3.Value * 1000 : 300000;
			requestTimeout = DebugTools.DebugSettings.Number7.HasValue ? DebugTools.DebugSettings.Number7.Value * 1000 : 7200000;
			// A zero DNS refresh timeout stops resolved host addresses from being reused across
			// connections, and turning off Expect100Continue makes bodies go out without waiting
			// for a 100-Continue reply.
			ServicePointManager.DnsRefreshTimeout = 0;
			ServicePointManager.Expect100Continue = false;
			// TLS 1.0 and 1.2 are enabled only when the reported runtime release value is at least
			// 378389; otherwise the platform default protocols stay in force.
			if (B12G.C123.Information.DotNetRelease >= 378389) {
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls12;
			}
			eVaz.mVap.lVD1<string>(eVaz.mVap.Select<string, string>(eVaz.mVap.CVkx<string>(new string[] {
				AccountServiceUrl,
				CustomServerUrl
			}, url => !string.IsNullOrEmpty(url)), url => new Uri(url).Host.ToLower()));
		}
		
		/// <summary>
		/// A non-empty StringSetting1 always wins, even over a server that is already set;
		/// otherwise an existing value is kept and only an empty one gets the default server name.
		/// </summary>
		public static void InitializeServer() {
			if (!EVXj.StringExtensions.IsNullOrEmpty(DebugTools.DebugSettings.StringSetting1)) {
				server = EVXj.StringExtensions.IfEmpty(DebugTools.DebugSettings.StringSetting1, lLQ0.ELQe.ULf1(39502));
				return;
			}
			if (!EVXj.StringExtensions.IsNullOrEmpty(server)) {
				return;
			}
			server = lLQ0.ELQe.ULf1(39502);
		}
		
		/// <summary>
		/// Reading lazily initialises the server. Setting a new value clears the account's
		/// credentials, so a token issued by one server is not sent to another.
		/// </summary>
		public static string Server {
			get {
				if (EVXj.StringExtensions.IsNullOrEmpty(server)) {
					InitializeServer();
				}
				return server;
			}
			set {
				if (server == value) {
					return;
				}
				server = value;
				account.ClearCredentials();
				// Persisting happens only when a settings file path is configured and the file
				// exists; otherwise the change lives only in memory.
				if (EVXj.StringExtensions.IsNullOrEmpty(DebugTools.DebugSettings.SettingsFilePath)) {
					return;
				}
				if (!File.Exists(DebugTools.DebugSettings.SettingsFilePath)) {
					return;
				}
				// Updating StringSetting1 as well means a later InitializeServer call keeps the
				// new server instead of going back to the default.
				DebugTools.DebugSettings.StringSetting1 = server;
				string line = lLQ0.ELQe.ULf1(406386) + server;
				List<string> lines = eVaz.mVap.lVD1<string>(File.ReadAllLines(DebugTools.DebugSettings.SettingsFilePath));
				// BV7w searches for the first line with the looked-up prefix; a negative index is
				// treated as no match, so the setting line is appended rather than replaced.
				int index = eVaz.mVap.BV7w<string>(lines, l => l.StartsWith(lLQ0.ELQe.ULf1(545822)));
				if (index < 0) {
					lines.Add(line);
				}
				else {
					lines[index] = line;
				}
				File.WriteAllLines(DebugTools.DebugSettings.SettingsFilePath, lines);
			}
		}
		
		/// <summary>
		/// The two known server names map to fixed URLs; any other name falls back to
		/// CustomServerUrl, which StringSetting3 can override.
		/// </summary>
		public static string ServerUrl {
			get {
				string current = Server;
				if (current == lLQ0.ELQe.ULf1(39502)) {
					return lLQ0.ELQe.ULf1(406422);
				}
				if (current == lLQ0.ELQe.ULf1(39552)) {
					return lLQ0.ELQe.ULf1(406468);
				}
				return CustomServerUrl;
			}
		}
		
		/// <summary>
		/// The first known server and any unrecognised server share the same code, and only the
		/// second known server gets its own.
		/// </summary>
		public static string ServerCode {
			get {
				string current = Server;
				if (current == lLQ0.ELQe.ULf1(39502)) {
					return lLQ0.ELQe.ULf1(406534);
				}
				if (current == lLQ0.ELQe.ULf1(39552)) {
					return lLQ0.ELQe.ULf1(406602);
				}
				return lLQ0.ELQe.ULf1(406534);
			}
		}
		
		/// <summary>
		/// Unrecognised servers get an empty suffix, so BuildHostUrl leaves their host unchanged
		/// apart from the prefix check.
		/// </summary>
		public static string ServerSuffix {
			get {
				string current = Server;
				if (current == lLQ0.ELQe.ULf1(39502)) {
					return lLQ0.ELQe.ULf1(377724);
				}
				if (current == lLQ0.ELQe.ULf1(39552)) {
					return lLQ0.ELQe.ULf1(406684);
				}
				return "";
			}
		}
		
		/// <summary>
		/// Hosts that already start with either of the two looked-up prefixes are kept as they are;
		/// all others get a prefix added. Both paths append the current ServerSuffix.
		/// </summary>
		public static string BuildHostUrl(object host) {
			string text = (string)host;
			if (text.StartsWith(lLQ0.ELQe.ULf1(114794)) || text.StartsWith(lLQ0.ELQe.ULf1(114808))) {
				return text + ServerSuffix;
			}
			return lLQ0.ELQe.ULf1(73848) + text + ServerSuffix;
		}
		
		/// <summary>
		/// Returns the text that begins two characters after the first occurrence of the opening
		/// marker and ends just before the first occurrence of the closing marker.
		/// </summary>
		public static string ExtractBetweenMarkers(object text) {
			string value = (string)text;
			int start = value.IndexOf(lLQ0.ELQe.ULf1(146104)) + 2;
			int length = value.IndexOf(lLQ0.ELQe.ULf1(1512)) - start;
			return value.Substring(start, length);
		}
		
		/// <summary>
		/// The path part depends on Configurations.IsBeta, and IfEmpty chooses between a configured
		/// StringSetting4 value and the built ServerUrl plus path.
		/// </summary>
		public static string ServiceUrl {
			get {
				string configured = DebugTools.DebugSettings.StringSetting4;
				string serverUrl = ServerUrl;
				string path;
				if (!Configurations.IsBeta) {
					path = lLQ0.ELQe.ULf1(406716);
				}
				else {
					path = lLQ0.ELQe.ULf1(406746);
				}
				return EVXj.StringExtensions.IfEmpty(configured, serverUrl + path);
			}
		}
		
		public static string DefaultServiceUrl {
			get {
				return lLQ0.ELQe.ULf1(406786);
			}
		}
		
		public static string ServerDocumentPath {
			get {
				return Server + lLQ0.ELQe.ULf1(406850);
			}
		}
		
		/// <summary>
		/// AccountServiceUrl and LoginServiceUrl use the same expression, so they always return the
		/// same value.
		/// </summary>
		public static string AccountServiceUrl {
			get {
				return EVXj.StringExtensions.IfEmpty(DebugTools.DebugSettings.StringSetting2, lLQ0.ELQe.ULf1(406896));
			}
		}
		
		public static string LoginServiceUrl {
			get {
				return EVXj.StringExtensions.IfEmpty(DebugTools.DebugSettings.StringSetting2, lLQ0.ELQe.ULf1(406896));
			}
		}
		
		public static string CustomServerUrl {
			get {
				return EVXj.StringExtensions.IfEmpty(DebugTools.DebugSettings.StringSetting3, lLQ0.ELQe.ULf1(406468));
			}
		}
		
		/// <summary>
		/// The cookie carries the login's token and is scoped to the login's Host; a Host that is
		/// not an absolute URI makes the Uri constructor throw.
		/// </summary>
		public static void AddTokenCookie(this object container, object login) {
			((CookieContainer)container).Add(new Uri(((Accounts.LoginAccount)login).Host), new Cookie(lLQ0.ELQe.ULf1(73544), ((Accounts.LoginAccount)login).Token));
		}
		
		/// <summary>
		/// The result dictionary starts with a false flag and an empty message, and is replaced by
		/// the parsed server reply when the request succeeds. The two extra parameters are added to
		/// the caller's dictionary, so the caller sees them afterwards.
		/// </summary>
		public static VVJB.cVJj<string, object> PostForm(object url, VVJB.cVJj<string, string> parameters, VVJB.cVJj<string, string> files = null, Func<long, long, bool> update = null, CookieContainer cookieContainer = null) {
			VVJB.cVJj<string, object> retVal = new VVJB.cVJj<string, object>();
			retVal.Add(lLQ0.ELQe.ULf1(68096), false);
			retVal.Add(lLQ0.ELQe.ULf1(68132), "");
			try {
				parameters.Add(lLQ0.ELQe.ULf1(406946), lLQ0.ELQe.ULf1(406956));
				parameters.Add(lLQ0.ELQe.ULf1(406978), CultureInfo.CurrentUICulture.Name);
				// The true argument is the retry flag passed to WebRequestRunner.Execute; the
				// callback receives the built request and overwrites retVal.
				Networking.WebRequestRunner.Execute(url, request => {
					retVal = PostForDictionary(request, parameters, files, update, cookieContainer);
				}, true);
			}
			catch (Exception ex) {
				global::Logging.Logger.zVzF(nIy6.ExceptionExtensions.ToDetailedString(nIy6.ExceptionExtensions.Wrap(ex, new StackTrace())));
				// The default failure message is the server-no-response text. It is swapped for
				// RIVj when the reply status is 403 Forbidden or the exception message contains
				// the looked-up marker.
				string msg = SIc5.eIcP.AIc8(ValderoErrorType.ServerNoResponse, "", "");
				WebException webException = ex as WebException;
				if (webException != null) {
					HttpWebResponse response = webException.Response as HttpWebResponse;
					if ((response != null && response.StatusCode == HttpStatusCode.Forbidden) || webException.Message.Contains(lLQ0.ELQe.ULf1(407004))) {
						msg = SIc5.eIcP.RIVj;
					}
				}
				VVJB.cVJj<string, object> failure = new VVJB.cVJj<string, object>();
				failure.Add(lLQ0.ELQe.ULf1(68096), false);
				failure.Add(lLQ0.ELQe.ULf1(68132), msg);
				return failure;
			}
			return retVal;
		}
		
		/// <summary>
		/// Builds the whole multipart body in memory, including every file's bytes, then sends it
		/// asynchronously and blocks until a callback signals the shared UploadState. It returns
		/// the raw reply text with a null dictionary on success, or a null text with a failure
		/// dictionary.
		/// </summary>
		private static ValueTuple<string, VVJB.cVJj<string, object>> SendMultipart(object url, VVJB.cVJj<string, string> fields, VVJB.cVJj<string, string> files, Func<long, long, bool> update, Action progressUpdate = null, bool logPost = true, CookieContainer cookieContainer = null, WIxj.HIxT fileStore = null) {
			HttpWebRequest request = (HttpWebRequest)url;
			progressUpdate?.Invoke();
			using (MultipartFormDataContent form = new MultipartFormDataContent()) {
				_ = DebugTools.DebugSettings.Switch14;
				_ = DebugTools.DebugSettings.Switch14;
				foreach (KeyValuePair<string, string> field in fields) {
					// Null field values are sent as empty strings so StringContent never receives
					// null.
					form.Add(new StringContent(field.Value ?? "", Encoding.UTF8), field.Key);
					progressUpdate?.Invoke();
				}
				if (files != null) {
					_ = DebugTools.DebugSettings.Switch14;
					// Each file entry's value is both the source path and the file name sent in
					// the part. With a fileStore it is opened through EIxe instead of the file
					// system.
					if (fileStore == null) {
						foreach (KeyValuePair<string, string> file in files) {
							using (FileStream fileStream = new FileStream(file.Value, FileMode.Open, FileAccess.Read)) {
								byte[] bytes = lIcW.StreamExtensions.ToByteArray(fileStream);
								form.Add(new ByteArrayContent(bytes, 0, bytes.Length), file.Key, file.Value);
							}
						}
					}
					else {
						foreach (KeyValuePair<string, string> file in files) {
							using (Stream stream = fileStore.EIxe(file.Value)) {
								byte[] bytes = lIcW.StreamExtensions.ToByteArray(stream);
								form.Add(new ByteArrayContent(bytes, 0, bytes.Length), file.Key, file.Value);
							}
						}
					}
				}
				request.Method = lLQ0.ELQe.ULf1(68400);
				// With write buffering turned off, HttpWebRequest needs ContentLength ahead of
				// time, which is why it is taken from the fully built form headers.
				request.AllowWriteStreamBuffering = false;
				request.ContentType = form.Headers.ContentType.ToString();
				request.ContentLength = form.Headers.ContentLength.Value;
				request.KeepAlive = false;
				request.Credentials = CredentialCache.DefaultCredentials;
				request.ReadWriteTimeout = readWriteTimeout;
				request.Timeout = requestTimeout;
				if (cookieContainer != null) {
					request.CookieContainer = cookieContainer;
				}
				UploadState state = new UploadState {
					Request = request,
					Form = form,
					Files = files,
					Update = update,
					ProgressUpdate = progressUpdate,
					LogPost = logPost,
					IsBackupServer = request.RequestUri.ToString().Contains(lLQ0.ELQe.ULf1(407040))
				};
				_ = DebugTools.DebugSettings.Switch14;
				Exception error;
				// TryBegin must both start BeginGetRequestStream and see it complete within
				// requestStreamTimeout. Aborting on failure sets Aborted so a late OnRequestStream
				// call returns at once. A null error means a plain timeout.
				if (!TryBegin(() => request.BeginGetRequestStream(OnRequestStream, state), requestStreamTimeout, out error)) {
					_ = DebugTools.DebugSettings.Switch14;
					state.Abort();
					throw error ?? new WebException(string.Format(lLQ0.ELQe.ULf1(407060), request.RequestUri), WebExceptionStatus.Timeout);
				}
				_ = DebugTools.DebugSettings.Switch14;
				// OnRequestStream and OnResponse set Completed through Complete or Fail; waiting
				// longer than requestTimeout aborts the request.
				if (!state.Completed.WaitOne(requestTimeout)) {
					state.Abort();
					throw new WebException(string.Format(lLQ0.ELQe.ULf1(407216), request.RequestUri), WebExceptionStatus.Timeout);
				}
				_ = DebugTools.DebugSettings.Switch14;
				// Fail(Exception) records Error before signalling, so a callback exception reaches
				// the caller here, while Fail(string) leaves Error null and produces a null-text
				// result.
				if (state.Error != null) {
					throw state.Error;
				}
				ValueTuple<string, VVJB.cVJj<string, object>>? result = state.Result;
				if (!result.HasValue) {
					VVJB.cVJj<string, object> response = new VVJB.cVJj<string, object>();
					response[lLQ0.ELQe.ULf1(68096)] = false;
					response[lLQ0.ELQe.ULf1(68132)] = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(407320));
					return new ValueTuple<string, VVJB.cVJj<string, object>>(null, response);
				}
				return result.GetValueOrDefault();
			}
		}
		
		/// <summary>
		/// Completion callback for BeginGetRequestStream. It writes the form into the request
		/// stream, then starts BeginGetResponse with OnResponse. Any exception is logged and passed
		/// to Fail so the waiting SendMultipart thread wakes up.
		/// </summary>
		private static void OnRequestStream(object asyncResult) {
			IAsyncResult result = (IAsyncResult)asyncResult;
			UploadState state = (UploadState)result.AsyncState;
			HttpWebRequest request = state.Request;
			// Aborted is checked again after each slow step because SendMultipart may give up and
			// abort on its own thread at any point.
			if (state.Aborted) {
				return;
			}
			_ = DebugTools.DebugSettings.Switch14;
			try {
				result.AsyncWaitHandle.WaitOne(callbackWaitTimeout);
				_ = DebugTools.DebugSettings.Switch14;
				if (!result.IsCompleted) {
					_ = DebugTools.DebugSettings.Switch14;
					if (state.LogPost) {
						WriteLog(string.Format(lLQ0.ELQe.ULf1(407466), request.RequestUri, callbackWaitTimeout / 1000));
					}
					throw new WebException(string.Format(lLQ0.ELQe.ULf1(407566), request.RequestUri), WebExceptionStatus.Timeout);
				}
				if (state.Aborted) {
					return;
				}
				using (Stream requestStream = request.EndGetRequestStream(result)) {
					_ = DebugTools.DebugSettings.Switch14;
					if (state.LogPost) {
						WriteLog(lLQ0.ELQe.ULf1(407650));
					}
					// Posts with files are streamed in chunks with progress and cancellation;
					// posts without files are read into one byte array and written in a single
					// call. Both are bounded by readWriteTimeout.
					if (state.Files != null) {
						_ = DebugTools.DebugSettings.Switch14;
						Task<bool> writeTask = WriteFormAsync(state, requestStream);
						if (!writeTask.Wait(readWriteTimeout)) {
							_ = DebugTools.DebugSettings.Switch14;
							if (state.LogPost) {
								WriteLog(string.Format(lLQ0.ELQe.ULf1(407696), request.RequestUri, readWriteTimeout / 1000));
							}
							throw new WebException(string.Format(lLQ0.ELQe.ULf1(407786), request.RequestUri), WebExceptionStatus.Timeout);
						}
						_ = DebugTools.DebugSettings.Switch14;
						// A false result means the upload was aborted or the Update callback asked
						// to stop; this becomes a failure result rather than an exception.
						if (!writeTask.Result) {
							_ = DebugTools.DebugSettings.Switch14;
							state.Fail(lLQ0.ELQe.ULf1(407930));
							return;
						}
					}
					else {
						_ = DebugTools.DebugSettings.Switch14;
						if (!Task.Factory.StartNew(() => {
							if (state.Aborted) {
								return;
							}
							Task<byte[]> readTask = state.Form.ReadAsByteArrayAsync();
							readTask.Wait();
							_ = DebugTools.DebugSettings.Switch14;
							byte[] bytes = readTask.Result;
							requestStream.Write(bytes, 0, bytes.Length);
						}).Wait(readWriteTimeout)) {
							_ = DebugTools.DebugSettings.Switch14;
							if (state.LogPost) {
								WriteLog(string.Format(lLQ0.ELQe.ULf1(407964), request.RequestUri, readWriteTimeout / 1000));
							}
							throw new WebException(string.Format(lLQ0.ELQe.ULf1(408050), request.RequestUri), WebExceptionStatus.Timeout);
						}
					}
					state.ProgressUpdate?.Invoke();
				}
				_ = DebugTools.DebugSettings.Switch14;
				if (state.LogPost) {
					WriteLog(lLQ0.ELQe.ULf1(408140));
				}
				if (state.Aborted) {
					return;
				}
				// Example: a non-backup post for which jV7v reports true on Files waits up to
				// 900000 ms for its reply, one without files 120000 ms, and any backup-server post
				// 240000 ms.
				int timeout;
				if (!state.IsBackupServer) {
					if (!eVaz.mVap.jV7v<KeyValuePair<string, string>>(state.Files)) {
						timeout = responseTimeout;
					}
					else {
						timeout = uploadResponseTimeout;
					}
				}
				else {
					timeout = backupServerResponseTimeout;
				}
				Exception error;
				// TryBegin also waits on the response's async handle here, so this callback thread
				// stays blocked until OnResponse has run or the timeout passes.
				if (!TryBegin(() => request.BeginGetResponse(OnResponse, state), timeout, out error)) {
					_ = DebugTools.DebugSettings.Switch14;
					if (state.LogPost) {
						WriteLog(string.Format(lLQ0.ELQe.ULf1(408194), request.RequestUri, timeout / 1000));
					}
					throw error ?? new WebException(string.Format(lLQ0.ELQe.ULf1(408284), request.RequestUri), WebExceptionStatus.Timeout);
				}
			}
			catch (Exception ex) {
				if (state.LogPost) {
					WriteLog(string.Format(lLQ0.ELQe.ULf1(408402), request.RequestUri, ex));
				}
				state.Fail(ex);
			}
		}
		
		/// <summary>
		/// Completion callback for BeginGetResponse. It reads the entire reply body as a string and
		/// hands it to Complete, or records a failure so SendMultipart can return.
		/// </summary>
		private static void OnResponse(object asyncResult) {
			IAsyncResult result = (IAsyncResult)asyncResult;
			UploadState state = (UploadState)result.AsyncState;
			HttpWebRequest request = state.Request;
			if (state.Aborted) {
				return;
			}
			_ = DebugTools.DebugSettings.Switch14;
			try {
				// Backup-server requests get the 45000 ms wait; all others use
				// callbackWaitTimeout.
				result.AsyncWaitHandle.WaitOne(state.IsBackupServer ? backupServerWaitTimeout : callbackWaitTimeout);
				_ = DebugTools.DebugSettings.Switch14;
				if (!result.IsCompleted) {
					_ = DebugTools.DebugSettings.Switch14;
					if (state.LogPost) {
						WriteLog(string.Format(lLQ0.ELQe.ULf1(408466), request.RequestUri, callbackWaitTimeout / 1000));
					}
					throw new WebException(string.Format(lLQ0.ELQe.ULf1(408554), request.RequestUri), WebExceptionStatus.Timeout);
				}
				if (state.Aborted) {
					return;
				}
				using (WebResponse response = request.EndGetResponse(result)) {
					_ = DebugTools.DebugSettings.Switch14;
					using (Stream responseStream = response.GetResponseStream()) {
						_ = DebugTools.DebugSettings.Switch14;
						if (state.LogPost) {
							WriteLog(lLQ0.ELQe.ULf1(408626));
						}
						// A missing response stream is reported as a failure result with a
						// message, not as an exception, so SendMultipart returns it instead of
						// throwing.
						if (responseStream == null) {
							_ = DebugTools.DebugSettings.Switch14;
							if (state.LogPost) {
								WriteLog(lLQ0.ELQe.ULf1(408676));
							}
							state.Fail(lLQ0.ELQe.ULf1(408724));
							return;
						}
						if (state.Aborted) {
							return;
						}
						using (StreamReader reader = new StreamReader(responseStream)) {
							_ = DebugTools.DebugSettings.Switch14;
							string responseFromServer = reader.ReadToEnd();
							if (state.Aborted) {
								return;
							}
							state.Complete(responseFromServer);
							_ = DebugTools.DebugSettings.Switch14;
						}
					}
				}
			}
			catch (Exception ex) {
				if (state.LogPost) {
					WriteLog(string.Format(lLQ0.ELQe.ULf1(408836), request.RequestUri, ex));
				}
				state.Fail(ex);
			}
		}
		
		/// <summary>
		/// The url argument is the HttpWebRequest supplied by WebRequestRunner.Execute. A null
		/// reply text returns the failure dictionary unchanged; otherwise the text is parsed by
		/// sO3f.
		/// </summary>
		private static VVJB.cVJj<string, object> PostForDictionary(object url, VVJB.cVJj<string, string> parameters, VVJB.cVJj<string, string> files, Func<long, long, bool> update, CookieContainer cookieContainer = null) {
			ValueTuple<string, VVJB.cVJj<string, object>> response = SendMultipart(url, parameters, files, update, null, true, cookieContainer, null);
			string text = response.Item1;
			VVJB.cVJj<string, object> failure = response.Item2;
			if (text == null) {
				return failure;
			}
			return jO3Q.OO3o.sO3f(text);
		}
		
		/// <summary>
		/// Copies the form into the request stream through a 512 KiB buffer on a background task.
		/// Example: a 1,200,000-byte form goes out in chunks of 524288, 524288 and 151424 bytes,
		/// and Update sees 524288, 1048576 and 1200000 written.
		/// </summary>
		private static Task<bool> WriteFormAsync(object state, object requestStream) {
			UploadState upload = (UploadState)state;
			Stream target = (Stream)requestStream;
			_ = DebugTools.DebugSettings.Switch14;
			return Task.Factory.StartNew(() => {
				int read;
				long written = 0L;
				byte[] buffer = new byte[524288];
				_ = DebugTools.DebugSettings.Switch14;
				Task<Stream> readTask = upload.Form.ReadAsStreamAsync();
				readTask.Wait();
				using (Stream content = readTask.Result) {
					_ = DebugTools.DebugSettings.Switch14;
					while ((read = content.Read(buffer, 0, buffer.Length)) > 0) {
						if (upload.Aborted) {
							return false;
						}
						written += read;
						_ = DebugTools.DebugSettings.Switch14;
						// Each chunk must finish writing within chunkWriteTimeout; the
						// WebException thrown here reaches OnRequestStream wrapped in an
						// AggregateException when it waits on the task.
						if (!target.WriteAsync(buffer, 0, read).Wait(chunkWriteTimeout)) {
							_ = DebugTools.DebugSettings.Switch14;
							throw new WebException(lLQ0.ELQe.ULf1(545852), WebExceptionStatus.Timeout);
						}
						target.Flush();
						upload.ProgressUpdate?.Invoke();
						// Update receives bytes written so far and the total content length;
						// returning true cancels the upload and makes the task return false.
						if (upload.Update != null && upload.Update(written, content.Length)) {
							_ = DebugTools.DebugSettings.Switch14;
							return false;
						}
					}
				}
				_ = DebugTools.DebugSettings.Switch14;
				return true;
			});
		}
		
		/// <summary>
		/// Returns true only when the begin call finishes within timeout without throwing and its
		/// async handle is signalled within a second timeout, so the total wait can reach twice the
		/// value. On failure, error holds the begin call's exception, or null for a plain timeout.
		/// </summary>
		private static bool TryBegin(Func<IAsyncResult> begin, int timeout, out Exception error) {
			error = null;
			Task<IAsyncResult> task = Task.Factory.StartNew(begin);
			bool finished;
			try {
				finished = task.Wait(timeout);
			}
			catch (AggregateException) {
				finished = true;
			}
			if (!finished || task.Exception != null || !task.Result.AsyncWaitHandle.WaitOne(timeout)) {
				AggregateException exception = task.Exception;
				error = exception?.InnerException;
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Resets the line counter and writes a header stamped with the UTC time.
		/// </summary>
		public static void StartLog() {
			logLineNumber = 0;
			global::Logging.Logger.nVzi(string.Format(lLQ0.ELQe.ULf1(408902), DateTime.UtcNow, Environment.NewLine));
		}
		
		public static void EndLog() {
			global::Logging.Logger.nVzi(string.Format(lLQ0.ELQe.ULf1(409056), DateTime.UtcNow, Environment.NewLine, Environment.NewLine));
		}
		
		/// <summary>
		/// Each entry carries the next line number and the current UTC time before the message.
		/// </summary>
		private static void WriteLog(object msg) {
			global::Logging.Logger.nVzi(string.Format(lLQ0.ELQe.ULf1(409212), logLineNumber++, DateTime.UtcNow, msg, Environment.NewLine));
		}
		
		/// <summary>
		/// Each byte is formatted with the looked-up format string and appended to a running string
		/// that starts empty; an empty sequence gives an empty string.
		/// </summary>
		public static string ToHex(IEnumerable<byte> answer) {
			return eVaz.mVap.NVCd<byte, string>(answer, "", (current, b) => current + string.Format(lLQ0.ELQe.ULf1(267428), b));
		}
		
		/// <summary>
		/// Sets the two extra parameters by indexer, so repeated calls with the same dictionary
		/// overwrite them instead of adding duplicates. Every failure, including a reply that
		/// cannot be deserialized, is logged and swallowed, and default(TOut) is returned.
		/// </summary>
		public static TOut Post<TOut>(object url, VVJB.cVJj<string, string> parameters, VVJB.cVJj<string, string> files = null, Func<long, long, bool> update = null, bool logPost = true, bool allowRetry = true, WIxj.HIxT fileStore = null) {
			TOut retVal = default(TOut);
			try {
				parameters[lLQ0.ELQe.ULf1(406946)] = lLQ0.ELQe.ULf1(406956);
				parameters[lLQ0.ELQe.ULf1(406978)] = CultureInfo.CurrentUICulture.Name;
				_ = DebugTools.DebugSettings.Switch14;
				Networking.WebRequestRunner.Execute(url, request => {
					retVal = PostAndDeserialize<TOut>(request, parameters, files, update, null, logPost, fileStore);
				}, allowRetry);
				_ = DebugTools.DebugSettings.Switch14;
			}
			catch (Exception ex) {
				// The inner try keeps a failure while logging from escaping the method.
				try {
					global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(409284) + (string)url + lLQ0.ELQe.ULf1(2700) + nIy6.ExceptionExtensions.ToDetailedString(nIy6.ExceptionExtensions.Wrap(ex, new StackTrace())));
					_ = DebugTools.DebugSettings.Switch14;
				}
				catch {
				}
			}
			return retVal;
		}
		
		/// <summary>
		/// A null reply text or a JSON deserialization error both give default(TOut), so callers
		/// cannot tell a transport failure from an unreadable reply.
		/// </summary>
		private static TOut PostAndDeserialize<TOut>(object url, VVJB.cVJj<string, string> fields, VVJB.cVJj<string, string> files, Func<long, long, bool> update, Action progressUpdate = null, bool logPost = true, WIxj.HIxT fileStore = null) {
			_ = DebugTools.DebugSettings.Switch14;
			string text = SendMultipart(url, fields, files, update, progressUpdate, logPost, null, fileStore).Item1;
			_ = DebugTools.DebugSettings.Switch14;
			TOut result = default(TOut);
			if (text != null) {
				try {
					_ = DebugTools.DebugSettings.Switch14;
					result = JsonConvert.DeserializeObject<TOut>(text);
				}
				catch {
					_ = DebugTools.DebugSettings.Switch14;
				}
				return result;
			}
			_ = DebugTools.DebugSettings.Switch14;
			return result;
		}

		/// <summary>
		/// Returns true on success; on any failure it logs and rethrows, so it never returns false.
		/// </summary>
		public static bool DownloadFile(object url, object destPath, bool decompress, CookieContainer cookie = null) {
			string address = (string)url;
			string path = (string)destPath;
			try {
				_ = DebugTools.DebugSettings.Switch14;
				Networking.WebRequestRunner.Execute(address, request => {
					request.ReadWriteTimeout = readWriteTimeout;
					if (cookie != null) {
						request.CookieContainer = cookie;
					}
					DownloadState state = new DownloadState {
						Request = request,
						FilePath = path,
						Decompress = decompress
					};
					_ = DebugTools.DebugSettings.Switch14;
					Exception error;
					// The response has to start within responseTimeout, and the whole download
					// must then signal Completed within requestTimeout; either timeout aborts the
					// request through the state.
					if (!TryBegin(() => request.BeginGetResponse(OnDownloadResponse, state), responseTimeout, out error)) {
						_ = DebugTools.DebugSettings.Switch14;
						state.Abort();
						throw error ?? new WebException(lLQ0.ELQe.ULf1(545992) + address, WebExceptionStatus.Timeout);
					}
					_ = DebugTools.DebugSettings.Switch14;
					if (!state.Completed.WaitOne(requestTimeout)) {
						state.Abort();
						throw new WebException(lLQ0.ELQe.ULf1(546060) + address, WebExceptionStatus.Timeout);
					}
					_ = DebugTools.DebugSettings.Switch14;
					if (state.Error != null) {
						throw state.Error;
					}
				}, true);
				return true;
			}
			catch (Exception ex) {
				global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(409284) + address + lLQ0.ELQe.ULf1(409298) + path + lLQ0.ELQe.ULf1(409326) + nIy6.ExceptionExtensions.ToDetailedString(nIy6.ExceptionExtensions.Wrap(ex, new StackTrace())));
				throw;
			}
		}

		/// <summary>
		/// Deletes any existing file at the target path and creates missing parent directories
		/// before writing. The body is optionally gunzipped and copied within readWriteTimeout, and
		/// the outcome is reported through the DownloadState.
		/// </summary>
		private static void OnDownloadResponse(object asyncResult) {
			IAsyncResult result = (IAsyncResult)asyncResult;
			DownloadState state = (DownloadState)result.AsyncState;
			HttpWebRequest request = state.Request;
			_ = DebugTools.DebugSettings.Switch14;
			if (state.Aborted) {
				return;
			}
			try {
				result.AsyncWaitHandle.WaitOne(callbackWaitTimeout);
				_ = DebugTools.DebugSettings.Switch14;
				if (!result.IsCompleted) {
					throw new WebException(lLQ0.ELQe.ULf1(409334) + state.FilePath, WebExceptionStatus.Timeout);
				}
				_ = DebugTools.DebugSettings.Switch14;
				using (WebResponse response = request.EndGetResponse(result)) {
					_ = DebugTools.DebugSettings.Switch14;
					using (Stream responseStream = response.GetResponseStream()) {
						if (responseStream == null) {
							throw new Exception(state.FilePath + lLQ0.ELQe.ULf1(409400));
						}
						FileInfo file = new FileInfo(state.FilePath);
						if (file.Exists) {
							file.Delete();
						}
						if (file.Directory != null && !file.Directory.Exists) {
							file.Directory.Create();
						}
						using (FileStream fileStream = File.Create(state.FilePath))
						using (Stream source = state.Decompress ? new GZipStream(responseStream, CompressionMode.Decompress) : responseStream) {
							Task copyTask = source.CopyToAsync(fileStream);
							if (!copyTask.Wait(readWriteTimeout)) {
								throw new WebException(lLQ0.ELQe.ULf1(409438) + state.FilePath, WebExceptionStatus.Timeout);
							}
						}
					}
				}
				_ = DebugTools.DebugSettings.Switch14;
				state.Complete();
			}
			catch (Exception ex) {
				state.Fail(ex);
			}
		}

		/// <summary>
		/// Tries up to retry + 1 times: with the default retry of 5 there are six attempts and five
		/// 200 ms pauses. Retries log only the message, and the final failure logs full details and
		/// returns false instead of throwing.
		/// </summary>
		public static bool DownloadStream(object url, object stream, Action<Stream> storeAction, bool decompress, Accounts.LoginAccount login = null, int retry = 5, int wait = 200) {
			string address = (string)url;
			Stream target = (Stream)stream;
			do {
				try {
					_ = DebugTools.DebugSettings.Switch14;
					Networking.WebRequestRunner.Execute(address, request => {
						if (login != null) {
							// When a login is given, its token is sent in a request header under
							// the looked-up name.
							request.Headers.Add(lLQ0.ELQe.ULf1(546160), login.Token);
						}
						request.ReadWriteTimeout = readWriteTimeout;
						DownloadState state = new DownloadState {
							Request = request,
							Stream = target,
							StoreAction = storeAction,
							Decompress = decompress
						};
						_ = DebugTools.DebugSettings.Switch14;
						Exception error;
						if (!TryBegin(() => request.BeginGetResponse(OnStreamResponse, state), streamResponseTimeout, out error)) {
							_ = DebugTools.DebugSettings.Switch14;
							state.Abort();
							throw error ?? new WebException(lLQ0.ELQe.ULf1(545992) + address, WebExceptionStatus.Timeout);
						}
						_ = DebugTools.DebugSettings.Switch14;
						if (!state.Completed.WaitOne(requestTimeout)) {
							state.Abort();
							throw new WebException(lLQ0.ELQe.ULf1(546060) + address, WebExceptionStatus.Timeout);
						}
						if (state.Error != null) {
							// The callback's error is wrapped in a new exception, so the retry
							// loop below catches it like any other failure.
							throw new Exception(lLQ0.ELQe.ULf1(546190), state.Error);
						}
					}, true);
					return true;
				}
				catch (Exception ex) {
					_ = DebugTools.DebugSettings.Switch14;
					if (retry > 0) {
						global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(409504) + address + lLQ0.ELQe.ULf1(409526) + ex.Message);
						Thread.Sleep(wait);
					}
					else {
						global::Logging.Logger.zVzF(lLQ0.ELQe.ULf1(409284) + address + lLQ0.ELQe.ULf1(409326) + nIy6.ExceptionExtensions.ToDetailedString(nIy6.ExceptionExtensions.Wrap(ex, new StackTrace())));
					}
				}
			} while (retry-- > 0);
			return false;
		}

		/// <summary>
		/// Returns a new array with item first and the key's path after it; for example item "a"
		/// and path ["b","c"] give ["a","b","c"].
		/// </summary>
		private static string[] PrependPath(object item, PackageStore.Keys.KeyData paths) {
			string[] path = paths.Path;
			string[] result = new string[path.Length + 1];
			result[0] = (string)item;
			Array.Copy(path, 0, result, 1, path.Length);
			return result;
		}

		private static void OnStreamResponse(object asyncResult) {
			IAsyncResult result = (IAsyncResult)asyncResult;
			DownloadState state = (DownloadState)result.AsyncState;
			HttpWebRequest request = state.Request;
			if (state.Aborted) {
				return;
			}
			_ = DebugTools.DebugSettings.Switch14;
			try {
				result.AsyncWaitHandle.WaitOne(callbackWaitTimeout);
				_ = DebugTools.DebugSettings.Switch14;
				if (!result.IsCompleted) {
					throw new WebException(string.Format(lLQ0.ELQe.ULf1(409546), request.RequestUri), WebExceptionStatus.Timeout);
				}
				using (WebResponse response = request.EndGetResponse(result)) {
					using (Stream responseStream = response.GetResponseStream()) {
						if (responseStream == null) {
							throw new Exception(request.RequestUri?.ToString() + lLQ0.ELQe.ULf1(409400));
						}
						// With no caller stream, the body goes into a stream obtained from
						// B12G.C123.O127().fLpT(), which is handed to StoreAction and disposed
						// afterwards. A caller stream is left open.
						Stream output = state.Stream ?? B12G.C123.O127().fLpT();
						try {
							using (Stream source = state.Decompress ? new GZipStream(responseStream, CompressionMode.Decompress) : responseStream) {
								Task copyTask = source.CopyToAsync(output);
								if (!copyTask.Wait(readWriteTimeout)) {
									throw new WebException(string.Format(lLQ0.ELQe.ULf1(409618), request.RequestUri), WebExceptionStatus.Timeout);
								}
							}
							// Rewinding to the start lets StoreAction or the caller read the
							// downloaded content from its beginning; this needs a seekable output
							// stream.
							output.Seek(0L, SeekOrigin.Begin);
							if (state.Stream == null) {
								state.StoreAction(output);
							}
						}
						finally {
							if (state.Stream == null) {
								output.Dispose();
							}
						}
					}
				}
				_ = DebugTools.DebugSettings.Switch14;
				state.Complete();
			}
			catch (Exception ex) {
				state.Fail(ex);
			}
		}
		
		/// <summary>
		/// The API URL is Host, apiPath and endpoint joined by the same looked-up separator, and
		/// logging is turned off when sensitive is true. Token refresh and re-login each retry at
		/// most once, because the recursive calls pass isRetry as true.
		/// </summary>
		public static RpResponseObject<TPayload> CallApi<TPayload>(object endpoint, VVJB.cVJj<string, string> parameters, object login, object apiPath, bool allowRetry = true, bool throwOnFailure = true, bool sensitive = false, VVJB.cVJj<string, string> files = null, bool isRetry = false, WIxj.HIxT fileStore = null) {
			Accounts.LoginAccount user = (Accounts.LoginAccount)login;
			RpResponseObject<TPayload> apiResponse = Post<RpResponseObject<TPayload>>(user.Host + lLQ0.ELQe.ULf1(28644) + (string)apiPath + lLQ0.ELQe.ULf1(28644) + (string)endpoint, parameters, files, null, !sensitive, allowRetry, fileStore);
			// A null response covers both a failed post and an unreadable reply, since Post
			// swallows errors.
			if (apiResponse == null) {
				if (throwOnFailure) {
					throw new sVXr.wVXx(ValderoErrorType.ServerNoResponse, "", (Guid?)null, "");
				}
				return new RpResponseObject<TPayload> {
					success = false,
					Payload = default(TPayload),
					ErrorType = ValderoErrorType.ServerNoResponse
				};
			}
			bool authenticationFailed = apiResponse.ErrorType == ValderoErrorType.AuthenticationFailed;
			// Copies one request parameter onto the response so that errors thrown below can carry
			// it.
			apiResponse.XMmk = parameters[lLQ0.ELQe.ULf1(50270)];
			if (apiResponse.ErrorType == ValderoErrorType.TokenExpired) {
				string token = apiResponse.AuthToken;
				// An expired token is replaced by the response's AuthToken. When that is empty,
				// and this is the first attempt and the account allows it, a fresh token is
				// requested instead.
				if (EVXj.StringExtensions.IsNullOrEmpty(token) && !isRetry && user.CanTryLogin()) {
					VVJB.cVJj<string, object> relogin = Accounts.LoginAccount.RequestToken(login);
					if ((bool)relogin[lLQ0.ELQe.ULf1(68096)]) {
						token = (string)relogin[lLQ0.ELQe.ULf1(377580)];
					}
				}
				user.UpdateToken(token ?? "");
				// The retry runs only if the account now holds a non-empty token, which is also
				// written into the shared parameters dictionary; otherwise the call falls through
				// as an authentication failure.
				if (!isRetry && eVaz.mVap.jV7v<char>(user.Token)) {
					parameters[lLQ0.ELQe.ULf1(50256)] = user.Token;
					return CallApi<TPayload>(endpoint, parameters, login, apiPath, allowRetry, throwOnFailure, sensitive, files, true, null);
				}
				authenticationFailed = true;
			}
			if (authenticationFailed) {
				user.ClearCredentials();
				// After credentials are cleared, one retry is made when retries are allowed and
				// EOdB returns true for the user; the updated token is written into the parameters
				// first.
				if (!isRetry && allowRetry && JOtS.NOtZ.EOdB(user)) {
					parameters[lLQ0.ELQe.ULf1(50256)] = user.Token;
					return CallApi<TPayload>(endpoint, parameters, login, apiPath, true, throwOnFailure, sensitive, files, true, null);
				}
				if (throwOnFailure) {
					throw new sVXr.wVXx(ValderoErrorType.AuthenticationFailed, "", (Guid?)null, "");
				}
				return apiResponse;
			}
			if (!apiResponse.success) {
				if (throwOnFailure) {
					// The thrown error carries the server's error type, message and copied
					// parameter, plus the exception id when the server sent one.
					if (!apiResponse.ExceptionId.HasValue) {
						throw new sVXr.wVXx(apiResponse.ErrorType, apiResponse.message, (Guid?)null, apiResponse.XMmk);
					}
					throw new sVXr.wVXx(apiResponse.ErrorType, apiResponse.message, apiResponse.ExceptionId, apiResponse.XMmk);
				}
				return apiResponse;
			}
			return apiResponse;
		}
		
		/// <summary>
		/// State shared between SendMultipart's waiting thread and the upload callbacks. Completed
		/// is signalled exactly by Complete or Fail, and Aborted tells callbacks that are still
		/// running to stop.
		/// </summary>
		private class UploadState {
			
			public HttpWebRequest Request { get; set; }

			public MultipartFormDataContent Form { get; set; }

			public VVJB.cVJj<string, string> Files { get; set; }
			
			public Func<long, long, bool> Update { get; set; }
			
			public Action ProgressUpdate { get; set; }

			public bool LogPost { get; set; }

			public bool IsBackupServer { get; set; }

			public ValueTuple<string, VVJB.cVJj<string, object>>? Result { get; set; }

			public Exception Error { get; set; }

			public bool Aborted { get; private set; }

			public ManualResetEvent Completed { get; }

			public UploadState() {
				dLvA.DLvO.MTTr();
				Completed = new ManualResetEvent(false);
			}

			/// <summary>
			/// Aborting the request makes any pending Begin or End call on it fail, which ends up
			/// in the callbacks' catch blocks.
			/// </summary>
			public void Abort() {
				Aborted = true;
				Request.Abort();
			}

			/// <summary>
			/// Stores a failure result with a null reply text, aborts the request, and then signals
			/// the waiter, so Result is set before SendMultipart reads it.
			/// </summary>
			public void Fail(string reason) {
				VVJB.cVJj<string, object> response = new VVJB.cVJj<string, object>();
				response[lLQ0.ELQe.ULf1(68096)] = false;
				response[lLQ0.ELQe.ULf1(68132)] = AIVB.sIVi.UIVh(reason);
				Result = new ValueTuple<string, VVJB.cVJj<string, object>>(null, response);
				Abort();
				Completed.Set();
			}

			/// <summary>
			/// Logs the exception, then records it as Error before delegating, so SendMultipart
			/// sees it once Completed is signalled and rethrows it.
			/// </summary>
			public void Fail(Exception exception) {
				DebugTools.DebugSettings.WriteLog(nIy6.ExceptionExtensions.ToDetailedString(exception), false);
				Error = exception;
				Fail(exception.Message);
			}

			/// <summary>
			/// Stores the reply text with a null failure dictionary, then signals the waiting
			/// thread.
			/// </summary>
			public void Complete(string response) {
				ProgressUpdate?.Invoke();
				Result = new ValueTuple<string, VVJB.cVJj<string, object>>(response, null);
				Completed.Set();
			}
		}


		/// <summary>
		/// State shared between a download's waiting thread and its response callback. Only Fail
		/// sets Error, and it does so before signalling Completed, so the waiter can check Error
		/// right after the wait.
		/// </summary>
		private class DownloadState {
			
			public HttpWebRequest Request { get; set; }

			public Stream Stream { get; set; }
			
			public Action<Stream> StoreAction { get; set; }
			
			public string FilePath { get; set; }
			
			public bool Decompress { get; set; }
			
			public Exception Error { get; private set; }
			
			public ManualResetEvent Completed { get; }
			
			public bool Aborted { get; private set; }
			
			public DownloadState() {
				dLvA.DLvO.MTTr();
				Completed = new ManualResetEvent(false);
			}
			
			/// <summary>
			/// Sets the flag first so a callback that is still running sees it before the request
			/// is torn down.
			/// </summary>
			public void Abort() {
				Aborted = true;
				Request.Abort();
			}
			
			/// <summary>
			/// Aborts the request as well as recording the error, so no further data is read once a
			/// download has failed.
			/// </summary>
			public void Fail(Exception exception) {
				Error = exception;
				Abort();
				Completed.Set();
			}
			
			public void Complete() {
				Completed.Set();
			}
		}
	}
}
