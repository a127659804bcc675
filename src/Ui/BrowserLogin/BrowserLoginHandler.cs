/*
 * Drives a browser-based sign-in. ShowDialogue opens the sign-in page with the issuing authority
 * id and an escaped caption added to the URL, starts a repeating poll timer and shows a modal
 * waiting dialog. Each tick requests the sign-in result for the same authority id, and
 * HandleSsoResponse parses the JSON reply. A successful reply signs the server in, raises the
 * success event and completes the dialog. Closing or disposing releases the timer through
 * CancelSignIn.
 */
namespace UI.BrowserLogin
{
    using System;
    using System.Net;
    using System.IO;
    using System.Threading.Tasks;
    using Quaratia.Platform;
    using Quaratia.Platform.Configuration;
    using Newtonsoft.Json;
    using ClickEventArgs = global::C20.a2t;

    // Handles signing in through the web browser.
    public class BrowserLoginHandler : DialogHandler
    { 

        #region Private variables
        private AxTimer signInTimer = null;
        /// <summary>
        /// Sent both in the browser URL and in every poll request, so the page and the poll refer
        /// to the same sign-in attempt.
        /// </summary>
        private readonly Guid issuingAuthority;
        private readonly ShareServer server;
        /// <summary>
        /// Counts poll ticks; OnPollTimerTick dismisses the dialog once the count passes 60.
        /// </summary>
        private int numLoginAttempts;
        private bool cancelLogin;
        #endregion

        #region Constructor and Disposer
        private void OnCancelClicked(object sender, ClickEventArgs e)
        {
            GetDialog().Dismiss();
        }

        private void SignInTimer_Tick(object sender, System.EventArgs e)
        {
            if (cancelLogin) return;
            PollSignInResult();
        }

        private void SignInDialog_Closed(object sender, ClosedEventArgs e)
        {
            CancelSignIn();
        }

        /// <summary>
        /// Opens the sign-in page in the browser and shows the waiting dialog.
        /// </summary>
        /// <param name="loginUrl">The sign-in page address.</param>
        /// <param name="caption">A value passed on to the sign-in page.</param>
        /// <returns>A popup result.</returns>
		public AxDialogResult ShowDialogue(string loginUrl, string caption)
		{
            loginUrl += EncryptedStrings.Get(132790) + issuingAuthority.ToString();
            // The authority id is appended as is, but the caption is escaped with
            // Uri.EscapeDataString so spaces or & in it cannot break the query string.
            loginUrl += EncryptedStrings.Get(132820) + Uri.EscapeDataString(caption);
            PlatformInfo.Current.DefaultBrowserNavigate(loginUrl);
			// A new repeating timer is created on each call; HandleSsoResponse or CancelSignIn
			// disposes it later.
			signInTimer = PlatformInfo.CreateTimer(10000, true, this.OnPollTimerTick, EncryptedStrings.Get(132836), false);

			signInTimer.Start();
			return ShowModal();
		}

		private void OnPollTimerTick(object sender, System.EventArgs e)
		{
			if (!cancelLogin)
			{
				PollSignInResult();
			}
			// The post-increment compares the old count, so the check first succeeds when the
			// count is 61, on the 62nd tick. The dialog is dismissed even when polling was skipped
			// because of cancelLogin.
			if (this.numLoginAttempts++ > 60)
			{
                GetDialog().Dismiss();
			}
		}

        private void PollSignInResult()
        {
            using (StateGuard.Create(new ValueSetter<bool>(SetCancelLogin), cancelLogin))
            {
                string suitable = String.Format(EncryptedStrings.Get(132872), server.Host, issuingAuthority);
                WebRequests.Send(suitable, new Action<HttpWebRequest>(HandleSsoResponse), true);
            }
        }

        /// <summary>
        /// Handles the single sign-on result request.
        /// </summary>
        /// <param name="request">The HTTP request for the sign-on result.</param>
        private void HandleSsoResponse(HttpWebRequest request)
        {
            try
            {
                using (WebResponse webResponse = request.GetResponse())
                {
                    using (Stream responseStream = webResponse.GetResponseStream())
                    {
						if (responseStream == null) 
						{
							return;
						}
                        {                         
                            // The whole body is read as text and parsed as SsoResponse. A null
                            // result or a false success leaves the timer running, so the next tick
                            // polls again.
                            string html = new StreamReader(responseStream).ReadToEnd();
                            var rsp = JsonConvert.DeserializeObject<SsoResponse>(html);
                            if (rsp != null && rsp.success)
                            {
                                   // The success event is raised on a background task, so its
                                   // handlers do not hold up the sign-in and dialog completion
                                   // below.
                                   Task.Factory.StartNew(() =>
                                   {
                                       LoginEvents.SignInSuccess(rsp);
                                   });
                                // The timer is released before signing in, so no further polls
                                // follow a successful result.
                                signInTimer.Dispose();
                                signInTimer = null;
                                server.SignIn(rsp.userEmail, Crypto.Hash(EncryptedStrings.Get(132962)), rsp.authToken, rsp.userId, true, "", null, null);
                                GetDialog().Complete();
							}
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a network error or malformed JSON, is only logged with its
                // message; the timer keeps running and the next tick retries.
                PingerLog.Write(EncryptedStrings.Get(132986) + ex.Message);
            }
        }

        /// <summary>
        /// A method to cancel login.
        /// </summary>
        public void CancelSignIn()
        {
			// The null check means a second call, or a call after success has already released the
			// timer, does nothing more.
			if (signInTimer != null)
			{
				signInTimer.Dispose();
			}
			signInTimer = null;
		}

		/// <summary>
		/// Cancels sign-in and releases resources.
		/// </summary>
		public override void Dispose()

        {
            CancelSignIn();
			base.Dispose();
		}
		#endregion

        private void SetCancelLogin(bool value)
        {
            cancelLogin = value;
        }
    }
}
