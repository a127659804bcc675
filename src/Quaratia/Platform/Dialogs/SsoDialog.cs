/*
 * Runs a browser-based single sign-on: ShowSsoDialog opens a URL carrying a challenge id and the
 * escaped title, then polls the publisher host for that challenge every 10 seconds until sign-in
 * succeeds, the user cancels or the poll limit is reached. Timer ticks and OnCheckNow both start a
 * status request only when _requestPending is false. A successful JSON response raises an SSO
 * event on a background task, disposes the timer, signs the publisher in with the returned email,
 * token and user id, and accepts the dialog. Closing or disposing the dialog stops the timer.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Newtonsoft.Json;
using ClickEventArgs = global::C20.a2t;

namespace Quaratia.Platform.Dialogs
{
    public class SsoDialog : DialogWindow
    {
        private PlatformTimer visibleTimer;
        private readonly Guid _challengeId;
        private readonly Publisher.Config _publisher;
        private int _visibleTimerCount;
        private bool _requestPending;

        private void OnCancelClick(Object sender, ClickEventArgs e)
        {
            GetWindow().Close();
        }

        private void OnCheckNow(Object sender, EventArgs e)
        {
            if (!_requestPending)
            {
                CheckSsoStatus();
            }
        }

        private void OnDialogClosed(Object sender, ClosedEventArgs e)
        {
            StopTimer();
        }

        public AxDialogResult ShowSsoDialog(string text, string title)
        {
            // The challenge id and the URL-escaped title are appended, each after a string-table
            // piece, to the caller's base URL before it is opened.
            text += StringTable.Get(133140) + _challengeId.ToString();

            text += StringTable.Get(133170) + Uri.EscapeDataString(title);

            PlatformInfo.GetPlatform().OpenUrl(text);
            
            // Created only here, so StopTimer and Dispose have no timer to stop before
            // ShowSsoDialog is called.
            visibleTimer = PlatformInfo.CreateTimer(10000d, true, new EventHandler(OnVisibleTimerTick), StringTable.Get(133186), false);

            visibleTimer.Start();

            return ShowDialog();
        }
        
        private void OnVisibleTimerTick(Object sender, EventArgs e)
        {
            if (!_requestPending)
            {
                CheckSsoStatus();
            }

            // The post-increment compares the old count, so the window closes on the 62nd tick,
            // about 620 seconds after the start, after that tick's status check has been issued.
            if (_visibleTimerCount++ > 60)
            {
                GetWindow().Close();
            }
        }

        private void CheckSsoStatus()
        {
            // SetRequestPending, the only shown writer of _requestPending, is handed to the flag
            // scope along with the current value for the duration of this send.
            using (FlagScope.Set(new ugr.Callback<bool>(SetRequestPending), _requestPending))
            {
                WebRequests.Send(string.Format(StringTable.Get(133222), _publisher.Host, _challengeId), new Action<HttpWebRequest>(HandleSsoResponse), true);
            }
        }

        private void HandleSsoResponse(HttpWebRequest request)
        {
            try
            {
                using (WebResponse webResponse = request.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    // A missing response stream ends the check quietly, leaving the timer to try
                    // again on its next tick.
                    if (stream == null)
                    {
                        return;
                    }

                    string json = new StreamReader(stream).ReadToEnd();
                    SsoResponse response = JsonConvert.DeserializeObject<SsoResponse>(json);

                    if (response != null && response.success)
                    {
                        // Notification runs on a separate task so that listeners do not hold up
                        // the sign-in and dialog accept that follow.
                        Task.Factory.StartNew(() => SsoEvents.Notify(response));

                        // The timer is disposed before signing in, so no further polls start; the
                        // later StopTimer from the close handler then finds null and does nothing.
                        visibleTimer.Dispose();
                        visibleTimer = null;

                        _publisher.SignIn(response.userEmail, Credentials.Encode(StringTable.Get(133312)), response.authToken, response.userId, true, "", null, null);

                        GetWindow().Accept();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether a network error, an HTTP error response or bad JSON, is
                // only logged, and polling continues on the next tick.
                Log.Error(StringTable.Get(133336) + ex.Message);
            }
        }

        public void StopTimer()
        {
            if (visibleTimer != null)
            {
                visibleTimer.Dispose();
                visibleTimer = null;
            }
        }

        public override void Dispose()
        {
            StopTimer();
            base.Dispose();
        }
        
        private void SetRequestPending(bool pending)
        {
            _requestPending = pending;
        }
    }
}
