/*
 * Sends HTTP requests for the application by building an HttpWebRequest for each call and passing
 * it to a caller-supplied handler, which performs the exchange. Send either makes a direct request
 * or goes through SendThroughProxy, depending on the proxy setting. On a WebException it logs one
 * header value from the error response and then rethrows. SendThroughProxy loops and prompts for
 * proxy credentials, then retries, when the proxy asks for authentication or, on Mac, on other web
 * errors. The last accepted user and password, and the ProxyLoginCancelled and credentialsPending
 * flags, are static state shared across all calls.
 */
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using System;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

namespace mw7
{
	public class WebRequestHelper
	{
		/// <summary>
		/// The handler gets a ready-to-send request and must carry out the exchange itself, and its
		/// exceptions propagate. With allowAfterCancelledLogin false, a proxied send fails at once
		/// if an earlier proxy prompt was cancelled.
		/// </summary>
		public static void Send(object url, Action<HttpWebRequest> handler, bool allowAfterCancelledLogin = true)
		{
			AppRuntime.AppHost.Options.NCn1((string)url);
			try
			{
				if (DvI.Yv1.ProxyEnabled)
				{
					a3j.f3C.CTGz();
					if (!allowAfterCancelledLogin && WebRequestHelper.ProxyLoginCancelled)
					{
						throw new Exception("Cannot communicate with servers because Quaratia RP cannot connect to the Proxy Server at " + DvI.Yv1.ProxyServer + ". Check your Proxy Settings in Global Preferences.");
					}
					WebRequestHelper.SendThroughProxy(url, handler, DvI.Yv1.ProxyServer, DvI.Yv1.ProxyUser);
					a3j.f3C.CTGz();
				}
				else
				{
					a3j.f3C.CTGz();
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create((string)url);
					// Allows up to 20 concurrent connections to the request's host.
					httpWebRequest.ServicePoint.ConnectionLimit = 20;
					WebRequestHelper.ApplyUserAgent(httpWebRequest);
					handler.Invoke(httpWebRequest);
					a3j.f3C.CTGz();
				}
			}
			catch (WebException ex)
			{
				a3j.f3C.CTGz();
				HttpWebResponse httpWebResponse = ex.Response as HttpWebResponse;
				if (httpWebResponse != null)
				{
					// If the error response carries a non-empty value under this header, it is
					// logged with the URL through both loggers; the exception is rethrown either
					// way.
					string text = httpWebResponse.Headers[wxDc.FxDB.bJku(398804)];
					if (!string.IsNullOrEmpty(text))
					{
						UVR.EV6.nTiJ("support-error-guid: " + text + " - " + (string)url);
						UVR.EV6.KTia("support-error-guid: " + text + " - " + (string)url);
					}
				}
				throw;
			}
		}

		private static void SendThroughProxy(object url, Action<HttpWebRequest> handler, object proxyServer, object proxyUser)
		{
			string server = (string)proxyServer;
			// The cached password is reused only when the user matches the last successful proxy
			// login; otherwise it starts null, so the proxy may challenge and the prompt below
			// collects a password.
			string activePassword = ((string)proxyUser == WebRequestHelper.lastProxyUser) ? WebRequestHelper.lastProxyPassword : null;
			string activeUser = (string)proxyUser;
			WebRequestHelper.ProxyLoginCancelled = false;
			// Counts non-407 Mac errors that have been logged, capping the log entries at two per
			// call.
			int num = 0;

			// Builds the realm label shown in the prompt, including the server name when one is
			// set.
			string GetDefaultRealm()
			{
				if (global::MelsaVan.StringExtensions.IsNotEmpty(server))
				{
					return hVv.VV2.IT1i(wxDc.FxDB.bJku(557956), new object[] { server });
				}
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(557928));
			}

			while (true)
			{
				try
				{
					HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create((string)url);
					httpWebRequest.ServicePoint.ConnectionLimit = 20;
					httpWebRequest.Proxy = AppRuntime.AppHost.Options.HCnG(server);
					httpWebRequest.Proxy.Credentials = new NetworkCredential(activeUser, activePassword);
					WebRequestHelper.ApplyUserAgent(httpWebRequest);
					handler.Invoke(httpWebRequest);
					// The credentials only reach the cache, and the ProxyUser setting, after the
					// handler has succeeded.
					WebRequestHelper.lastProxyUser = (DvI.Yv1.ProxyUser = activeUser);
					WebRequestHelper.lastProxyPassword = activePassword;
					WebRequestHelper.ProxyLoginCancelled = false;
					WebRequestHelper.credentialsPending = false;
					break;
				}
				catch (WebException ex)
				{
					string realm = null;
					if (WebRequestHelper.IsProxyAuthenticationRequired(ex))
					{
						WebResponse response = ex.Response;
						realm = GetDefaultRealm();
						string text = response.Headers[wxDc.FxDB.bJku(398874)];
						if (text != null)
						{
							// For example, a header of Basic realm="corp" yields the realm corp;
							// without a match the default realm is kept.
							Match match = new Regex("Basic realm=\"([^\"]*)\"").Match(text);
							if (match.Success)
							{
								realm = match.Groups[1].Value;
							}
						}
					}
					else if (AppRuntime.AppHost.Options.wCns() == OS.Mac && !ex.Message.Contains("(407) Proxy authentication required") && !ex.Message.Contains("(407) Proxy Authentication Required"))
					{
						if (num < 2)
						{
							num++;
							string str = "Proxy returned a {0} error: {1}. ";
							object status = ex.Status;
							HttpWebResponse httpWebResponse = ex.Response as HttpWebResponse;
							object obj = (httpWebResponse != null) ? new HttpStatusCode?(httpWebResponse.StatusCode) : null;
							string str2 = string.Format(str, status, obj);
							UVR.EV6.KTia(Errors.ExceptionExtensions.ToDetailedString(ex) + str2);
						}
						realm = GetDefaultRealm();
					}
					// A null realm means neither case applied, so the exception is rethrown.
					if (realm != null)
					{
						WebRequestHelper.credentialsPending = true;
						bool flag = false;
						a3j.f3C.CTGz();
						// If the prompt sets flag, the loop retries with the new credentials.
						// Otherwise it breaks without rethrowing, so Send returns normally even
						// though the handler never succeeded.
						AppRuntime.AppHost.Services.AClZ(delegate()
						{
							CredentialRequests.CredentialRequestEventArgs login = new CredentialRequests.CredentialRequestEventArgs();
							login.SetServer(realm);
							login.SetUserName(activeUser);
							login.Password = activePassword;
							login.SetRememberPassword(false);
							CredentialPrompts.CredentialRequestBroker.RaiseCredentialRequested(login);
							if (!login.Cancel)
							{
								WebRequestHelper.credentialsPending = false;
								activeUser = login.GetUserName();
								activePassword = login.Password;
								flag = true;
								return;
							}
							// credentialsPending may already be cleared by another success that
							// shares the static flag. In that case a cancel retries with the
							// cached credentials instead of marking the login cancelled.
							if (WebRequestHelper.credentialsPending)
							{
								WebRequestHelper.ProxyLoginCancelled = true;
								return;
							}
							activeUser = WebRequestHelper.lastProxyUser;
							activePassword = WebRequestHelper.lastProxyPassword;
							flag = true;
						}, true);
						if (flag)
						{
							continue;
						}
						break;
					}
					throw;
				}
			}
		}

		private static void ApplyUserAgent(object request)
		{
			((HttpWebRequest)request).UserAgent = string.Format("{0} (Product {1}; Culture {2}; {3})", new object[]
			{
				Configurations.AppendVersion(true, true),
				iNq.lN7.PTbY,
				CultureInfo.CurrentCulture,
				AppRuntime.AppHost.OperatingSystem
			});
		}

		/// <summary>
		/// Returns true only for a WebException whose HTTP response has status 407; null and other
		/// errors give false.
		/// </summary>
		public static bool IsProxyAuthenticationRequired(object error)
		{
			WebException ex;
			HttpWebResponse httpWebResponse;
			if ((ex = (error as WebException)) == null)
			{
				return false;
			}
			if ((httpWebResponse = (ex.Response as HttpWebResponse)) == null)
			{
				return false;
			}
			return httpWebResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired;
		}

		public WebRequestHelper()
		{
		}

		private static string lastProxyUser;

		private static string lastProxyPassword;

		public static bool ProxyLoginCancelled;

		private static bool credentialsPending;
	}
}
