/*
 * Runs a browser-style sign-in by appending this dialog's requestId and the escaped identifier to
 * a URL, handing it to TLpL and starting a repeating poll timer. Each tick, or a check-now, calls
 * the authorize endpoint with the same requestId unless a request is pending. A successful reply
 * updates the account and accepts the dialog, while enough unsuccessful ticks cancel it.
 */
namespace ggJy
{
	using System;
	using System.IO;
	using System.Net;
	using System.Threading.Tasks;
	using Quaratia.Platform;
	using Quaratia.Platform.Configuration;
	using Newtonsoft.Json;

	public class EnvironmentSelectionDialog : CNUY.lNUB
	{
		private zUR5.xURP pollTimer;

		private readonly Guid requestId;

		private readonly Accounts.LoginAccount user;

		private int pollCount;

		private bool requestPending;

		private void OnCancelClicked(object sender, b14t.c14w e)
		{
			TNUd().Cancel();
		}

		private void OnCheckNow(object sender, EventArgs e)
		{
			if (!requestPending)
			{
				RequestAuthorization();
			}
		}

		private void OnClosed(object sender, O155.J15P e)
		{
			StopPolling();
		}

		public AxDialogResult ShowLogin(string url, string identifier)
		{
			// Both values are appended with '&', so url must already carry a query string;
			// EscapeDataString keeps spaces or '&' in identifier from splitting it.
			url = url + "&requestId=" + requestId.ToString();
			url = url + "&identifier=" + Uri.EscapeDataString(identifier);
			B12G.C123.O127().TLpL(url);
			pollTimer = B12G.C123.h12m(10000d, true, new EventHandler(OnPollTimer), "FwqD_DopbQTmr_QuCPc_DmajFfyd", false);
			pollTimer.Start();
			return cNUw();
		}

		private void OnPollTimer(object sender, EventArgs e)
		{
			if (!requestPending)
			{
				RequestAuthorization();
			}
			// The test uses the value before the increment: ticks 1 to 61 see 0 to 60, so Cancel
			// is first reached on the 62nd tick.
			int previousCount = pollCount;
			pollCount = previousCount + 1;
			if (previousCount > 60)
			{
				TNUd().Cancel();
			}
		}

		private void RequestAuthorization()
		{
			using (YVS5.dVSP pendingScope = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetRequestPending), requestPending))
			{
				Networking.WebRequestRunner.Execute($"{user.Host}api/v1/sso/authorize?requestId={requestId}", new Action<HttpWebRequest>(HandleAuthorizationResponse), true);
			}
		}

		private void HandleAuthorizationResponse(HttpWebRequest request)
		{
			try
			{
				using WebResponse webResponse = request.GetResponse();
				using Stream stream = webResponse.GetResponseStream();
				if (stream == null)
				{
					return;
				}
				string value = new StreamReader(stream).ReadToEnd();
				SsoResponse response = JsonConvert.DeserializeObject<SsoResponse>(value);
				// A null stream, a null deserialized body or success false returns quietly,
				// leaving the timer running so the next tick tries again.
				if (response == null || !response.success)
				{
					return;
				}
				Task.Factory.StartNew(() => yUET.bUEH.OUEb(response));
				pollTimer.Dispose();
				pollTimer = null;
				user.Update(response.userEmail, HVW7.qVWk.yVWC(lLQ0.ELQe.ULf1(132068)), response.authToken, new Guid?(response.userId), new bool?(true), "", null, null);
				TNUd().Accept();
			}
			catch (Exception ex)
			{
				// Only the exception message is logged, and a failure before the timer is disposed
				// leaves polling running.
				global::Logging.Logger.zVzF("RP Exception: " + ex.Message);
			}
		}

		public void StopPolling()
		{
			if (pollTimer != null)
			{
				pollTimer.Dispose();
				pollTimer = null;
			}
		}

		public override void Dispose()
		{
			StopPolling();
			base.Dispose();
		}

		private void SetRequestPending(bool value)
		{
			requestPending = value;
		}
	}
}
