using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quaratia.Platform;

namespace hdw
{
    /// <summary>
    /// The concrete desktop client shown in the main window: build C's port of build A's
    /// VVdl.IVdK. It binds itself to the window, and once the window has loaded it shows the
    /// welcome screen, which applies the licence checks.
    /// </summary>
    public class DesktopClient : Xdn
    {
        public DesktopClient(WXG.XX8 window)
            : base(window, null, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard)
        {
            VxDz.txDm.oWct5B();
            window.Load += new EventHandler(OnWindowLoad);
            vHC.rHT bridge = new vHC.rHT();
            bridge.Client = this;
            Bridge = bridge;
        }

        public WXG.XX8 Window
        {
            get { return RCAD(); }
        }

        public override double GetScaleFactor()
        {
            return Window.ContentScale;
        }

        protected override void InitializeComponents()
        {
        }

        protected override void InitializeMenus()
        {
        }

        protected override void InitializeToolbars()
        {
        }

        /// <summary>
        /// The window is made visible first, then the welcome screen is shown; no stored document
        /// is reopened at load.
        /// </summary>
        private void OnWindowLoad(object sender, EventArgs e)
        {
            ((Control)Window).Visible = true;
            TdI.AppEngine.esm().tCsR(this);
        }

        /// <summary>
        /// The active editor of the main window, or null when the active host holds none.
        /// </summary>
        public override gXH.XXd GetReporter()
        {
            return CCAr();
        }

        /// <summary>
        /// Runs first in Start: builds the client's layout grid (two rows sized to their content
        /// above one row that fills the rest, in one filling column) and the main-form controller
        /// on it, which the rest of startup reaches through fxV.
        /// </summary>
        protected override void BeforeStartup()
        {
            Host = new global::MelsaVan.Models.Grid.GridTrackSizeList((IEnumerable<global::MelsaVan.Models.Grid.GridTrackSize>)new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion }, (IEnumerable<global::MelsaVan.Models.Grid.GridTrackSize>)new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            kRs(new cd9.ydE(Host, this));
            ((sxLR.dxL6)Window).CommandKeyPressed += new EventHandler<Cvq.gv7>(OnCommandKeyPressed);
        }

        /// <summary>
        /// Keys the main window does not handle itself go to the client's shortcut handling.
        /// </summary>
        private void OnCommandKeyPressed(object sender, Cvq.gv7 e)
        {
            kRj(e);
        }

        /// <summary>
        /// Floats the tool box container in its own child window at the bounds moved back by the
        /// offset (build A: IVdK.SLv5), and gives it the focus. The flag is the restore-location
        /// flag (Xdn.6's iCve passes it): without it the container shows its header, with it the
        /// container starts a floating move from the anchor, as A's SLv5 does.
        /// </summary>
        public override void ShowPopup(v7X.A7p content, gxqi.Qxqy anchor, bool modal = false, global::Geometry.Vector2D offset = default)
        {
            if (!modal)
                content.Ltwy(true);
            Ep3.kpV child = Ep3.kpV.prr(content, Bridge, new gxqi.Qxqy(anchor.Location - offset, anchor.Size));
            using (child.BeginContentScope())
            {
                child.Show();
                child.Focus();
            }
            if (modal)
                content.AtwZ(anchor.Location);
        }

        /// <summary>
        /// Shows the repeater data view in its own child window at the bounds (build A: IVdK.fLv4);
        /// unlike a tool box, the focus goes back to the diagram editor.
        /// </summary>
        public override void ShowCallout(IKm.vKw content, gxqi.Qxqy anchor)
        {
            Ep3.kpV child = Ep3.kpV.Create(content, Bridge, anchor);
            using (child.BeginContentScope())
            {
                child.Show();
            }
            Editor.Focus();
        }

        // The members below have no build C counterpart of the build A client's behaviour in the
        // tree yet (its stored session and test runner use build A types), so they do nothing for
        // now.

        protected override void LoadContent()
        {
        }

        public override Task FCA7()
        {
            return Task.CompletedTask;
        }

        public override void DebugRunTestingSuite(string file)
        {
        }

        public override void RunOnUiThread(qoX.Dop action)
        {
        }

        public override Jr9.brh<Guid> GetOpenDocumentIds()
        {
            return new Jr9.brh<Guid>();
        }

        public override void HandleMessage(object message)
        {
        }

        protected override void ShowMessage(string title, string text)
        {
            AppRuntime.AppHost.Services.dCth(text, title, AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// Downloads the remote document to a temporary file and returns its path, or an empty
        /// string if anything in the download fails. Each download gets its own GUID-named folder,
        /// so two documents with the same file name never overwrite each other.
        /// </summary>
        protected override string ResolvePath(string path)
        {
            string folder = Path.Combine(AppRuntime.AppHost.Storage.AppTemporaryPath, Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string name = Path.Combine(folder, Path.GetFileName(path));
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Credentials = CredentialCache.DefaultCredentials;
                    client.DownloadFile(path, name);
                }
            }
            catch
            {
                name = "";
            }
            return name;
        }
    }
}
