/*
 * Runs an HTTP request for a URL, either directly or through the configured proxy, and hands the
 * prepared HttpWebRequest to a caller-supplied callback that does the actual work with it. On the
 * proxy path, a 407 answer leads to a realm being taken from a response header and to new
 * credentials being asked for, and the request is retried until it succeeds or the prompt is
 * cancelled. A static credential and the ProxyAuthenticationCancelled flag carry state from one
 * call to the next. After a cancel, a later Execute call with retryAfterCancel false fails at
 * once.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace Networking
{
	public class WebRequestRunner
	{
		/// <summary>
		/// Shared by every proxied request and created empty in the static constructor. Its user
		/// name persists between calls and is prefilled in the prompt.
		/// </summary>
		private static readonly NetworkCredential proxyCredential;
		/// <summary>
		/// Gets or sets a value indicating whether the Proxy authentication cancelled).
		/// </summary>
		/// <value>
		/// 	<c>true</c> if Proxy authentication cancelled; otherwise, <c>false</c>.
		/// </value>
		public static bool ProxyAuthenticationCancelled;
		private static bool proxyAuthenticationRequested;

		/// <summary>
		/// Exceptions from configureRequest propagate to the caller. With retryAfterCancel false, a
		/// proxied call throws immediately if an earlier prompt was cancelled, instead of prompting
		/// again.
		/// </summary>
		public static void Execute(object url, Action<HttpWebRequest> configureRequest, bool retryAfterCancel = true)
		{
			if (DebugTools.DebugSettings.FlagSetting4)
			{
				return;
			}
			B12G.C123.Information.zLJa((string)url);
			try
			{
				if (Y1pD.T1p7.ProxyEnabled)
				{
					_ = DebugTools.DebugSettings.Switch14;
					if (!retryAfterCancel && ProxyAuthenticationCancelled)
					{
						// The message puts the proxy server name between two fixed texts.
						throw new Exception(string.Concat(lLQ0.ELQe.ULf1(409690), Y1pD.T1p7.ProxyServer, lLQ0.ELQe.ULf1(409792)));
					}
					ExecuteThroughProxy(url, configureRequest, Y1pD.T1p7.ProxyServer, Y1pD.T1p7.ProxyUser);
					_ = DebugTools.DebugSettings.Switch14;
				}
				else
				{
					_ = DebugTools.DebugSettings.Switch14;
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create((string)url);
					// The limit is set on the ServicePoint that requests to the same host share,
					// so it affects more than this one request.
					httpWebRequest.ServicePoint.ConnectionLimit = 20;
					ApplyUserAgent(httpWebRequest);
					configureRequest.Invoke(httpWebRequest);
					_ = DebugTools.DebugSettings.Switch14;
				}
			}
			catch (WebException ex)
			{
				_ = DebugTools.DebugSettings.Switch14;
				// When the failure carries an HTTP response with a non-empty value for the
				// looked-up header, the value and the URL are written to both logger methods. The
				// original exception is then rethrown unchanged.
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response != null)
				{
					string value = response.Headers[lLQ0.ELQe.ULf1(409898)];
					if (!string.IsNullOrEmpty(value))
					{
						global::Logging.Logger.zVzF(string.Concat(lLQ0.ELQe.ULf1(409930), value, lLQ0.ELQe.ULf1(3272), (string)url));
						global::Logging.Logger.nVzi(string.Concat(lLQ0.ELQe.ULf1(409930), value, lLQ0.ELQe.ULf1(3272), (string)url));
					}
				}
				throw;
			}
		}

		private static void ExecuteThroughProxy(object url, Action<HttpWebRequest> configureRequest, object proxyServer, object proxyUser)
		{
			if (DebugTools.DebugSettings.FlagSetting4)
			{
				return;
			}
			// A different non-empty proxy user replaces the cached name and clears the password,
			// so the old password is not sent for another account.
			if (EVXj.StringExtensions.IsNotNullOrEmpty(proxyUser) && (string)proxyUser != proxyCredential.UserName)
			{
				proxyCredential.UserName = (string)proxyUser;
				proxyCredential.Password = null;
			}
			ProxyAuthenticationCancelled = false;
			// A new request is created on each pass, because a sent HttpWebRequest cannot be sent
			// again.
			while (true)
			{
				try
				{
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create((string)url);
					httpWebRequest.ServicePoint.ConnectionLimit = 20;
					httpWebRequest.Proxy = B12G.C123.Information.MLJk((string)proxyServer, false);
					httpWebRequest.Proxy.Credentials = proxyCredential;
					ApplyUserAgent(httpWebRequest);
					configureRequest.Invoke(httpWebRequest);
					// After success, the working user name is saved back to the settings and both
					// flags are reset.
					Y1pD.T1p7.ProxyUser = proxyCredential.UserName;
					ProxyAuthenticationCancelled = false;
					proxyAuthenticationRequested = false;
					break;
				}
				catch (WebException ex)
				{
					// realm stays null unless the error is a 407, and any other error is rethrown.
					// For a 407, realm starts as the default text and becomes the first regex
					// group when the header value matches.
					string realm = null;
					if (IsProxyAuthenticationRequired(ex))
					{
						WebResponse response = ex.Response;
						realm = GetDefaultRealm();
						string text = response.Headers[lLQ0.ELQe.ULf1(409968)];
						if (text != null)
						{
							Match match = new Regex(lLQ0.ELQe.ULf1(410008)).Match(text);
							if (match.Success)
							{
								realm = match.Groups[1].Value;
							}
						}
					}
					if (realm != null)
					{
						proxyAuthenticationRequested = true;
						// A true result means credentials were entered, so the request is retried.
						// Otherwise the loop ends without throwing, and
						// ProxyAuthenticationCancelled stays set.
						if (PromptForCredentials(realm))
						{
							continue;
						}
						break;
					}
					throw;
				}
			}
		}

		/// <summary>
		/// Formats a realm text around the configured proxy server name, or returns a fixed text
		/// when no server is set.
		/// </summary>
		private static string GetDefaultRealm()
		{
			if (EVXj.StringExtensions.IsNotNullOrEmpty(Y1pD.T1p7.ProxyServer))
			{
				return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(410076), new object[] { Y1pD.T1p7.ProxyServer });
			}
			return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(410048));
		}

		/// <summary>
		/// The prompt starts with the cached user name and an empty password. updated becomes true
		/// only when the prompt is not cancelled, and only then is the shared credential
		/// overwritten.
		/// </summary>
		private static bool PromptForCredentials(object realmName)
		{
			string realm = (string)realmName;
			bool updated = false;
			B12G.C123.O127().gLpN(new rVaK.dVau(() =>
			{
				OOwz.eOwp dialog = new OOwz.eOwp();
				dialog.VOtr(realm);
				dialog.xOtc(proxyCredential.UserName);
				dialog.Password = "";
				dialog.POtM(false);
				MOtd.ROtt.mOtm(dialog);
				if (dialog.Cancel)
				{
					ProxyAuthenticationCancelled = true;
					return;
				}
				proxyCredential.UserName = dialog.XOtN();
				proxyCredential.Password = dialog.Password;
				updated = true;
			}), true);
			return updated;
		}

		private static string UserAgent
		{
			get
			{
				// Recomputed on every request from four values placed into a fixed format, one of
				// them the current culture.
				return string.Format(lLQ0.ELQe.ULf1(410112), new object[] { Quaratia.Platform.Configuration.Configurations.AppendVersion(true, true), xIFu.xIFS.cIsQ, System.Globalization.CultureInfo.CurrentCulture, B12G.C123.G1pF() });
			}
		}

		private static void ApplyUserAgent(object request)
		{
			((HttpWebRequest)request).UserAgent = UserAgent;
		}

		/// <summary>
		/// An HttpRequestException exposes no status code here, so it counts only if its message
		/// contains "407". A WebException counts only when its response is an HttpWebResponse with
		/// status 407. Any other object gives false.
		/// </summary>
		public static bool IsProxyAuthenticationRequired(object exception)
		{
			HttpRequestException httpRequestException = exception as HttpRequestException;
			if (httpRequestException != null)
			{
				return httpRequestException.Message.Contains(((int)HttpStatusCode.ProxyAuthenticationRequired).ToString());
			}
			WebException webException = exception as WebException;
			if (webException == null)
			{
				return false;
			}
			HttpWebResponse httpWebResponse = webException.Response as HttpWebResponse;
			if (httpWebResponse == null)
			{
				return false;
			}
			return (int)httpWebResponse.StatusCode == 407;
		}

		public WebRequestRunner()
		{
			dLvA.DLvO.MTTr();
		}

		static WebRequestRunner()
		{
			dLvA.DLvO.MTTr();
			proxyCredential = new NetworkCredential();
		}
	}
}
