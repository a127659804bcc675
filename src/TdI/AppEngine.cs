/*
 * Static shell entry point: Start stores the main window and brings up storage, and ActiveView and
 * GetDocWithLocation read that window, so Start must run first. The private login handler answers
 * a request through a browser dialog or a modal form, and reports back by setting Cancel or
 * filling in credentials on the event arguments.
 */
using Quaratia.Platform;
using CRT;
using Cw6;
using EO3;
using fFo;
using HMu;
using Lg5;
using mZd;
using AppRuntime;
using nxAg;
using pdN;
using PM6;
using vxqL = global::Geometry.Vector2D;
using Wzu;
using Ydv;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TdI
{
    public abstract class AppEngine
    {
        public static MainForm MainWindow { get; private set; }

        private static void Initialize()
        {
            MessageFilters.Add(new Throttler());
        }

        public static void EnsureInitialized()
        {
        }

        /// <summary>
        /// On the browser path, Cancel is set inside the callback handed to AClZ rather than by
        /// this method, which returns right after queuing it.
        /// </summary>
        private static void OnLoginRequested(object sender, object e)
        {
            var args = (LoginRequestEventArgs)e;
            if (args.UseBrowserLogin())
            {
                AppHost.Services.AClZ(new Ogg(() =>
                {
                    bool cancel;
                    // A non-OK result cancels when the request reports an error; with no error it
                    // cancels only if the user is not signed in, so closing the dialog after a
                    // successful sign-in still proceeds.
                    if (LoginDialogs.Show(args.GetLoginRequest(), false, false, false) != AxDialogResult.OK)
                    {
                        if (args.GetLoginRequest().GetError() == LoginError.None)
                        {
                            cancel = !args.GetLoginRequest().IsSignedIn();
                        }
                        else
                        {
                            cancel = true;
                        }
                    }
                    else
                    {
                        cancel = false;
                    }
                    args.Cancel = cancel;
                }), true);
                return;
            }

            // A non-OK form result cancels; otherwise the user name, password and save choice are
            // copied back to the request.
            var loginForm = new LoginForm(args.GetServerUrl(), args.GetUserName(), args.GetMessage());
            if (loginForm.ShowModal() != AxDialogResult.OK)
            {
                args.Cancel = true;
                return;
            }
            args.SetUserName(loginForm.GetUserName());
            args.Password = loginForm.Password;
            args.Save = loginForm.Save;
        }

        public static void Start(object mainWindow)
        {
            MainWindow = (MainForm)mainWindow;
            // Storage start and startup tasks run on the calling thread, and Preload is queued on
            // a background task only after both have returned.
            AppHost.Storage.Start();
            StartupTasks.Run();
            Task.Run(() => AppHost.Storage.Preload());
        }

        private static mZd.YZx dialogService;

        /// <summary>
        /// The shared dialog service (np5.Epg) that shows the welcome screen, find and replace,
        /// and the other dialogs; it is created on first use, so it is there even before Start.
        /// </summary>
        public static mZd.YZx esm()
        {
            if (dialogService == null)
            {
                dialogService = new np5.Epg();
            }
            return dialogService;
        }

        public static DocumentView ActiveView
        {
            get
            {
                return MainWindow.GetActiveView();
            }
        }

        #region Helper 

        public static DocLocation? GetDocWithLocation(ScreenPoint p)
        {
            // Returns the location from the first view whose node rectangle contains the point, or
            // null when none does; the node and editor are cast, so a view of another type throws.
            foreach (var view in MainWindow.GetViews())
            {
                var adaptiveView = (AdaptiveViewNode)(view.GetNode());
                var bounds = adaptiveView.Rect;
                if (bounds.Contains(p))
                {
                    return ((DiagramEditor)view.DiagramEditor).GetDocLocation(p);
                }
            }
            return null;
        }
        #endregion
    }
}
