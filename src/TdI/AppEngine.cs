using Quaratia.Platform;
using CredentialRequests;
using CRT;
using EO3;
using HMu;
using Lg5;
using mZd;
using AppRuntime;
using nxAg;
using pdN;
using PM6;
using vxqL = global::Geometry.Vector2D;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace TdI
{
    public abstract class AppEngine
    {
        public static MainForm MainWindow { get; private set; }

        static AppEngine()
        {
            Initialize();
        }

        /// <summary>
        /// Sets the stored-object factory (the first version's MessageFilters.Add(new Throttler()),
        /// the only line its using Wzu could serve; build A's twin, ClientApp.AppHost, sets
        /// UyyK.Pyyu at this place) and makes OnLoginRequested the handler of credential requests.
        /// </summary>
        private static void Initialize()
        {
            Wzu.ezq.ObjectFactory = new Wzu.StoredObjectFactory().CreateObject;
            CredentialPrompts.CredentialRequestBroker.AddCredentialRequested(OnLoginRequested);
        }

        /// <summary>
        /// Does nothing itself: calling it runs the static constructor, and so Initialize, once.
        /// </summary>
        public static void EnsureInitialized()
        {
        }

        /// <summary>
        /// The handler's only output is what it sets on args: Cancel, or the user name, password
        /// and save choice.
        /// </summary>
        private static void OnLoginRequested(object sender, object e)
        {
            var args = (CredentialRequestEventArgs)e;
            if (args.UseBrowserLogin())
            {
                // The browser sign-in dialog is shown on the UI thread, with the invoke's second
                // argument set to true.
                AppHost.Services.AClZ(new Ogg(() =>
                {
                    bool cancel;
                    if (TMq.kMfY(args.GetContext(), false, false, false) != AxDialogResult.OK)
                    {
                        // When the dialog is not confirmed, a Quaratia login still proceeds if it is
                        // signed in already; any other login type cancels.
                        if (args.GetContext().NvK2() == LoginType.Quaratia)
                        {
                            cancel = !args.GetContext().HvQv();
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

            var loginForm = new GRG(args.GetServer(), args.GetUserName(), args.GetRememberPassword());
            // Closing the credentials form without OK cancels the request and leaves the user name
            // and password unset.
            if (loginForm.Khp2() != AxDialogResult.OK)
            {
                args.Cancel = true;
                return;
            }
            args.SetUserName(loginForm.fMxd());
            args.Password = loginForm.Password;
            args.Save = loginForm.Save;
        }

        public static void Start(object mainWindow)
        {
            // Must come before the other steps, since ActiveView and GetDocWithLocation read
            // MainWindow.
            MainWindow = (MainForm)mainWindow;
            AppHost.Storage.Start();
            Yd3.qs1();
            // Preload runs in the background and is not awaited, so Start returns before it
            // finishes.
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

        public static Ppf.opO ActiveView
        {
            get
            {
                return MainWindow.GetActiveView();
            }
        }

        #region Helper 

        /// <summary>
        /// Returns the colour at the screen point from the diagram editor of the first client whose
        /// window bounds contain it, or null when no window contains it.
        /// </summary>
        public static NxAU? GetDocWithLocation(vxqL p)
        {
            foreach (var view in MainWindow.LCvR())
            {
                // Every client's window is assumed to be a kOV window; any other window type
                // makes this cast throw.
                var adaptiveView = (kOV)(view.RCAD());
                var bounds = adaptiveView.Rect;
                if (bounds.Contains(p))
                {
                    return ((RMZ)view.DiagramEditor).pMS4(p);
                }
            }
            return null;
        }
        #endregion
    }
}
