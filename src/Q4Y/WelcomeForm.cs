/*
 * Builds the start screen a user sees before any document is open. It offers new and open buttons,
 * a list of recent files, product links and licence status, and opens or creates a document
 * through the client. The form subscribes to licence changes, settings changes, configuration
 * changes and host events, plus a one-minute timer, and every refresh runs through
 * UpdateLicenseMessage. That method sets LicenseRequired, which swaps the buttons panel for the
 * update panel and blocks opening files. MainWindow_Closed and Dispose remove those subscriptions
 * again.
 */
namespace Q4Y
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.Configuration;
    using Quaratia.Platform.ObjectPersistanceContext;
    using Quaratia.Platform.WindowlessControls;

    public class WelcomeForm : H4h.k4c
    {
        /// <summary>
        /// Backing field for LicenseRequired; it starts false, which matches the layout as first
        /// built, where the buttons panel is shown rather than the update panel.
        /// </summary>
        private bool m_licenseRequired;
        private V0H.TextLabel m_licenseLinkLabel;
        private V0H.TextLabel m_licenseContextLabel;
        private V0H.TextLabel m_titleLabel;
        private Eff.wfO m_newFileButton;
        private Eff.wfO m_openFileButton;
        private GnV.JnP m_recentFilesPanel;
        /// <summary>
        /// Recent file paths read in the constructor; RecentFilesListSetup builds one row per
        /// entry.
        /// </summary>
        private List<string> m_linksToDisplay;
        /// <summary>
        /// Chooses between the two layouts in CreateRightPanel; with false the right side gets a
        /// banner and a message instead of the recent files panel.
        /// </summary>
        private readonly bool m_integrateLinks = false;
        private Htz.utm m_dontShowAgainCheckBox;

        public static readonly global::Quaratia.SizeD DefaultSize;

        private string m_customCaption;
        /// <summary>
        /// When true, the next host activation is consumed without refreshing licences, and the
        /// flag is cleared.
        /// </summary>
        private bool m_skipNextActivation;

        private LO1.jO5 m_timer;

        public bool IsClosed;

        private Ppf.opO m_client;
        private VnM.jni m_licensePanel;
        private GnV.JnP m_rightSplitPanel;
        private GnV.JnP m_buttonsPanel;

        /// <summary>
        /// Texts for the update panel, loaded once by the static constructor; ShowUpdateAvailable
        /// switches between the licence pair and the update pair.
        /// </summary>
        private static readonly string m_licenseMessage;
        private static readonly string m_updateMessage;
        private static readonly string m_licenseButtonText;
        private static readonly string m_updateButtonText;

        private V0H.TextLabel m_updateLabel;
        private Eff.wfO m_updateButton;
        private VnM.jni m_updatePanel;

        /// <summary>
        /// Link target for each clickable label made by CreateLinkLabel, read back by
        /// LinkLabel_Click.
        /// </summary>
        private readonly Dictionary<GnV.JnP, string> m_stringsByControl = new Dictionary<GnV.JnP, string>();
        /// <summary>
        /// Last status read in UpdateLicenseMessage; null until the first read, and used there to
        /// skip rebuilding the panel when nothing changed.
        /// </summary>
        private LicenseStatusMessage? m_licenseStatus;
        /// <summary>
        /// Maps each recent-file row control to its full path, so RecentFileRow_Click can open the
        /// row that was clicked.
        /// </summary>
        private Dictionary<VnM.jni, string> m_recentFilesByRow;

        private List<string> LinksToDisplay
        {
            get { return this.m_linksToDisplay; }
            set { this.m_linksToDisplay = value; }
        }

        public override string Caption
        {
            get { return this.m_customCaption; }
            set { this.m_customCaption = value; }
        }

        private void MainWindow_Activated(object sender, EventArgs e)
        {
            // Consumes exactly one activation, then lets later ones refresh as usual.
            if (m_skipNextActivation)
            {
                m_skipNextActivation = false;
                return;
            }

            // Same two steps as RefreshLicenses: refresh the licence state, then store the current
            // UTC time in ticks as the last update time.
            dxAu.IxAq.JmCt(true, true);
            ets.AppSettings.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
        }

        public override void Dispose()
        {
            // Removes the handlers that the constructor and CreateLeftPanel added, so the settings
            // object and the host no longer call back into a disposed form.
            ets.AppSettings.Av2X(new svn.ActionEventHandler(LicenseSettings_Changed));
            qhp5().vhAd(new EventHandler<h2J.VariableEventArgs>(MainWindow_Closed));
            qhp5().NhAS(new EventHandler(MainWindow_Activated));
            // Clears the client before base disposal so no later handler reaches it through this
            // form.
            this.Client = null;
            base.Dispose();
        }

        private void RefreshLicenses(object sender, EventArgs e)
        {
            // Called by the timer started in the constructor; it stores the refresh time so other
            // code can see when licences were last checked.
            dxAu.IxAq.JmCt(true, true);
            ets.AppSettings.LastLicenseUpdateTime = DateTime.UtcNow.Ticks;
        }

        private void MainWindow_Closed(object sender, h2J.VariableEventArgs e)
        {
            // The timer is stopped, disposed and nulled here, so this handler expects to run once;
            // a second call would fail on the null timer.
            this.m_timer.Stop();
            this.m_timer.Dispose();
            this.m_timer = null;

            ets.AppSettings.Av2X(new svn.ActionEventHandler(LicenseSettings_Changed));
            dxAu.IxAq.CmbD(new EventHandler(Licenses_Changed));
            Configurations.ActiveChanged -= new EventHandler(Configurations_ActiveChanged);

            // Closing the start screen while a licence is still required ends the whole
            // application rather than leaving it with no document.
            if (m_licenseRequired)
            {
                AppRuntime.AppHost.Services.Exit();
            }

            IsClosed = true;

            // Runs only on the first close ever recorded in settings: the flag is set, and a ping
            // is sent with false only when bmbB() returns false.
            if (!ets.AppSettings.HadChanceToActivate)
            {
                ets.AppSettings.HadChanceToActivate = true;
                if (!dxAu.IxAq.bmbB())
                {
                    ft5.PingInfo.SendPing(false);
                }
            }
        }

        private Ppf.opO Client
        {
            get { return this.m_client; }
            set { this.m_client = value; }
        }

        /// <summary>
        /// Builds the screen for the given client. The recent files are read before the layout,
        /// which lists them, and the licence state is applied after it, since that swaps panels the
        /// layout creates. The host's close handler exits the application while a licence is still
        /// required, and the timer refreshes the licences once a minute until the host closes.
        /// </summary>
        public WelcomeForm(Ppf.opO client)
        {
            VxDz.txDm.oWct5B();
            this.Client = client;
            // Copied into a new list so later changes to the settings collection do not alter the
            // rows being built.
            this.LinksToDisplay = new List<string>(ets.AppSettings.KvF2(10));
            InitializeLayout();
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(MainWindow_Closed));
            qhp5().DialogActivated += new EventHandler(MainWindow_Activated);
            UpdateTitle();
            UpdateLicenseMessage();
            this.m_timer = AppRuntime.AppHost.TimeoutInvoke(60000.0, true, new EventHandler(RefreshLicenses), string.Empty, true);
        }

        private void InitializeLayout()
        {
            // Top-level grid: one proportional row, a left column fixed at 348 wide and a right
            // column taking the remaining width.
            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(348d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);

            grid.AddControl(CreateLeftPanel(), true);
            // Must run before CreateRightPanel, which can add m_recentFilesPanel, and before the
            // first UpdateLicenseMessage, because the LicenseRequired setter calls SetActive on
            // that panel.
            RecentFilesListSetup();
            grid.AddControl(CreateRightPanel(), true);
            Content = grid;

            // Both subscriptions are removed again in MainWindow_Closed.
            dxAu.IxAq.wmbb(new EventHandler(Licenses_Changed));
            Configurations.ActiveChanged += new EventHandler(Configurations_ActiveChanged);
        }

        private GnV.JnP CreateRightPanel()
        {
            if (m_integrateLinks)
            {
                global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                // Rows: the recent files panel takes the free height and the buttons panel, added
                // last, fits its content.
                grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                this.m_rightSplitPanel = grid;

                this.m_rightSplitPanel.AddControl(this.m_recentFilesPanel, true);
            }
            else
            {
                global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                // Three rows: the banner at half the image height (BannerPanel_Paint draws the
                // image at half size), the message panel taking the free height, and the buttons
                // panel fitted to its content.
                grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(BannerImage.Size.Height / 2d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                this.m_rightSplitPanel = grid;

                Gnl.Unr banner = new Gnl.Unr();
                banner.KeyPress += new EventHandler<rvy.pvb>(BannerPanel_Paint);
                this.m_rightSplitPanel.AddControl(banner, true);

                VnM.jni messagePanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
                messagePanel.Margin = new global::Quaratia.RectD(20d, 20d);
                messagePanel.zsCZ(20d);
                messagePanel.ksCD(true);
                messagePanel.tsC8(false);

                string titleText = hVv.VV2.DT1g(wxDc.FxDB.bJku(142594));
                pxAF.gxAJ titleFont = new pxAF.gxAJ(norratra.HtN.Current.Evcr(), 21d);
                titleFont.Bold = true;
                V0H.TextLabel title = new V0H.TextLabel(titleText, titleFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                title.SetStyleName(wxDc.FxDB.bJku(142646));
                messagePanel.AddControl(title, true);

                V0H.TextLabel message = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(142710)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                message.SetStyleName(wxDc.FxDB.bJku(142646));
                messagePanel.AddControl(message, true);

                this.m_rightSplitPanel.AddControl(messagePanel, true);
            }

            // CreateUpdatePanel only builds the update panel; it is not added here, and the
            // LicenseRequired setter later swaps it in for the buttons panel, which is the third
            // row.
            CreateButtonsPanel();
            CreateUpdatePanel();
            this.m_rightSplitPanel.AddControl(this.m_buttonsPanel, true);
            return this.m_rightSplitPanel;
        }

        private GnV.JnP CreateButtonsPanel()
        {
            VnM.jni panel = new VnM.jni(false, 18d, false, (IEnumerable<GnV.JnP>)null);
            panel.Margin = new global::Quaratia.RectD(16d);
            this.m_buttonsPanel = panel;
            // The panel is stored in the field before its buttons are made, because
            // CreateRightPanel reads the field rather than the return value.
            csDE(this.m_buttonsPanel);

            Eff.wfO openButton = new Eff.wfO();
            openButton.Qs8T(false);
            openButton.esGr(false);
            openButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(143140));
            openButton.EsQz(CustomDrawType.Cancel);
            openButton.WsGT(ControlSize.Micro);
            // Size and minimum size are both 170 by 26, so the layout cannot shrink the buttons
            // below that.
            openButton.Size = new global::Quaratia.SizeD(170d, 26d);
            openButton.MinimumSize = new global::Quaratia.SizeD(170d, 26d);
            this.m_openFileButton = openButton;
            this.m_openFileButton.osDP(new EventHandler<C20.a2t>(OpenFileButton_Click));

            Eff.wfO newButton = new Eff.wfO();
            newButton.Qs8T(false);
            newButton.esGr(false);
            newButton.Text = string.Concat(wxDc.FxDB.bJku(117736), hVv.VV2.DT1g(wxDc.FxDB.bJku(143170)));
            newButton.EsQz(CustomDrawType.PrimaryButton);
            newButton.WsGT(ControlSize.Micro);
            newButton.Size = new global::Quaratia.SizeD(170d, 26d);
            newButton.MinimumSize = new global::Quaratia.SizeD(170d, 26d);
            this.m_newFileButton = newButton;
            this.m_newFileButton.osDP(new EventHandler<C20.a2t>(NewFileButton_Click));

            this.m_buttonsPanel.AddControls(new GnV.JnP[] { this.m_openFileButton, this.m_newFileButton });
            return this.m_buttonsPanel;
        }

        private void CreateUpdatePanel()
        {
            VnM.jni panel = new VnM.jni(true, 10d, false, (IEnumerable<GnV.JnP>)null);
            panel.Margin = new global::Quaratia.RectD(16d);
            this.m_updatePanel = panel;
            csDE(this.m_updatePanel);

            // Starts with the licence wording; ShowUpdateAvailable replaces label and button text
            // together.
            V0H.TextLabel label = new V0H.TextLabel(m_licenseMessage, norratra.HtN.Current.BvNx(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.SetStyleName(wxDc.FxDB.bJku(143190));
            this.m_updateLabel = label;

            Eff.wfO button = new Eff.wfO();
            button.Qs8T(false);
            button.esGr(false);
            button.Text = m_licenseButtonText;
            button.EsQz(CustomDrawType.Cancel);
            button.WsGT(ControlSize.Micro);
            // 358 wide, wider than the two 170 buttons of the buttons panel together, since it
            // takes their place when a licence is required.
            button.Size = new global::Quaratia.SizeD(358d, 26d);
            button.MinimumSize = new global::Quaratia.SizeD(358d, 26d);
            this.m_updateButton = button;
            this.m_updateButton.osDP(new EventHandler<C20.a2t>(UpdateButton_Click));

            this.m_updatePanel.AddControls(new GnV.JnP[] { this.m_updateLabel, this.m_updateButton });
        }

        private void ShowUpdateAvailable(bool updateAvailable)
        {
            // UpdateButton_Click decides its action by comparing the button text, so label and
            // button must always be switched as a pair.
            if (updateAvailable)
            {
                this.m_updateLabel.Text = m_updateMessage;
                this.m_updateButton.Text = m_updateButtonText;
            }
            else
            {
                this.m_updateLabel.Text = m_licenseMessage;
                this.m_updateButton.Text = m_licenseButtonText;
            }
        }

        private GnV.JnP CreateLeftPanel()
        {
            // Holds the licence message and link; UpdateLicenseMessage clears and refills it
            // whenever the status changes.
            this.m_licensePanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);

            // Left empty here; UpdateLicenseMessage fills it with the status message.
            V0H.TextLabel contextLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            contextLabel.SetStyleName(wxDc.FxDB.bJku(143190));
            this.m_licenseContextLabel = contextLabel;
            this.m_licenseContextLabel.osDP(new EventHandler<C20.a2t>(LicenseContextLabel_Click));

            V0H.TextLabel linkLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            linkLabel.Margin = new global::Quaratia.RectD(0d, 15d, 0d, 3d);
            this.m_licenseLinkLabel = linkLabel;
            this.m_licenseLinkLabel.evr9(hVv.VV2.IT1i(wxDc.FxDB.bJku(143218), new object[] { wxDc.FxDB.bJku(143966) }), null, null);

            this.m_licensePanel.AddControls(new GnV.JnP[] { this.m_licenseContextLabel, this.m_licenseLinkLabel });
            // Removed in Dispose and in MainWindow_Closed.
            ets.AppSettings.rv2p(new svn.ActionEventHandler(LicenseSettings_Changed));

            Htz.utm checkBox = new Htz.utm(yV0.hVt.PTKg, ControlSize.Regular, true, false, false, true);
            checkBox.WvY9(ControlContext.WelcomeScreen);
            checkBox.Margin = new global::Quaratia.RectD(0d, 15d, 0d, 0d);
            this.m_dontShowAgainCheckBox = checkBox;
            this.m_dontShowAgainCheckBox.Av6m(new EventHandler(DontShowAgainCheckBox_Changed));

            GnV.JnP logoPanel = new GnV.JnP();
            // The logo image is shown at half its pixel size; the form's minimum size is set to
            // that same size, so the form cannot get smaller than the logo.
            global::Quaratia.SizeD logoSize = uvO.Hv0.quaratia_welcome_logo_2x.Size / 2d;
            MinimumSize = logoSize;
            logoPanel.Size = logoSize;
            logoPanel.KeyPress += new EventHandler<rvy.pvb>(LogoPanel_Paint);

            VnM.jni linksPanel = new VnM.jni(false, 7d, true, (IEnumerable<GnV.JnP>)null);
            V0H.TextLabel firstLink = CreateHtmlLink(hVv.VV2.DT1g(wxDc.FxDB.bJku(144070)), string.Concat(yV0.hVt.XTKM, wxDc.FxDB.bJku(144096)));
            V0H.TextLabel secondLink = CreateHtmlLink(hVv.VV2.DT1g(wxDc.FxDB.bJku(144116)), string.Concat(yV0.hVt.RT1N, wxDc.FxDB.bJku(144096)));
            V0H.TextLabel thirdLink = CreateHtmlLink(hVv.VV2.DT1g(wxDc.FxDB.bJku(144130)), string.Concat(yV0.hVt.iT1p, wxDc.FxDB.bJku(144096)));

            g0M.r0i firstSeparator = new g0M.r0i(true);
            firstSeparator.Xsw0(wxDc.FxDB.bJku(53518));
            firstSeparator.Padding = 2;
            g0M.r0i secondSeparator = new g0M.r0i(true);
            secondSeparator.Xsw0(wxDc.FxDB.bJku(53518));
            secondSeparator.Padding = 2;
            // Three links with a separator between each pair: five controls in total.
            linksPanel.AddControls(new GnV.JnP[] { firstLink, firstSeparator, secondLink, secondSeparator, thirdLink });

            global::MelsaVan.Models.Grid.GridTrackSizeList bottomGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // Rows: the licence panel takes the free height, and the links and the checkbox below
            // it fit their content.
            bottomGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            bottomGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            bottomGrid.Margin = new global::Quaratia.RectD(26d, 10d, 23d, 23d);
            bottomGrid.AddControls(new GnV.JnP[] { this.m_licensePanel, linksPanel, this.m_dontShowAgainCheckBox });

            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // The first row is fixed at the logo's height, so the bottom grid gets all the
            // remaining height.
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(logoPanel.Height, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.Name = wxDc.FxDB.bJku(144168);
            grid.AddControls(new GnV.JnP[] { logoPanel, bottomGrid });
            return grid;
        }

        private void LicenseContextLabel_Click(object sender, C20.a2t e)
        {
            // In beta configurations the licence label is not clickable.
            if (Configurations.IsBeta)
            {
                return;
            }

            // Setting the command value to true is how this form asks the client to show licence
            // key management; UpdateButton_Click does the same.
            Client.DCA6().ManageLicenseKey.Info.Value = (object)true;
        }

        private void SignInLabel_Click(object sender, C20.a2t e)
        {
            Client.DCA6().SignInValdeRo.Info.Value = (object)true;
        }

        private ox7b.IImage BannerImage
        {
            get { return uvO.Hv0.welcome_banner_no_recent_2x; }
        }

        private void LogoPanel_Paint(object sender, rvy.pvb e)
        {
            Ix7j.jx7C canvas = e.uvkq();
            global::Quaratia.SizeD logoSize = uvO.Hv0.quaratia_welcome_logo_2x.Size / 2d;
            // Drawn from the origin at half size, matching the size given to logoPanel in
            // CreateLeftPanel.
            canvas.yCxI(uvO.Hv0.quaratia_welcome_logo_2x, new gxqi.Qxqy(global::Geometry.Vector2D.Zero, logoSize));

            string productName = Configurations.AppendVersion(true, false);
            pxAF.gxAJ productFont = new pxAF.gxAJ(norratra.HtN.Current.Evcr(), 22.5);
            // Measured with a 10000-wide limit, so in practice the name lays out on a single line;
            // the measured size is the rectangle drawn at (130, 40).
            global::Quaratia.SizeD productSize = AppRuntime.AppHost.MeasureString(productName, productFont, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000d, true);
            canvas.fCxL(productName, productFont, nxAg.NxAU.AmFc().Pm7S(), new gxqi.Qxqy(130d, 40d, productSize));

            string editionName = GetProductDescriptor();
            global::Quaratia.SizeD editionSize = AppRuntime.AppHost.MeasureString(editionName, norratra.HtN.Current.OvNJ(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000d, true);
            // Placed at (132, 80), below the product name.
            canvas.fCxL(editionName, norratra.HtN.Current.OvNJ(), nxAg.NxAU.AmFc().Pm7S(), new gxqi.Qxqy(132d, 80d, editionSize));
        }

        private void BannerPanel_Paint(object sender, rvy.pvb e)
        {
            // Drawn at half the image size; the first row in CreateRightPanel has exactly that
            // height.
            e.uvkq().yCxI(BannerImage, new gxqi.Qxqy(global::Geometry.Vector2D.Zero, BannerImage.Size / 2d));
        }

        private void DefaultDocument_Click(object sender, C20.a2t e)
        {
            // Opening is blocked while a licence is required, as in RecentFileRow_Click.
            if (LicenseRequired)
            {
                return;
            }

            this.OpenDocument(AppRuntime.AppHost.Storage.VCYn());
        }

        private void LinkLabel_Click(object sender, C20.a2t e)
        {
            // Only labels made clickable by CreateLinkLabel subscribe this handler, and they are
            // registered in m_stringsByControl at the same time, so the lookup finds the label.
            string target = m_stringsByControl[(GnV.JnP)sender];
            AppRuntime.AppHost.Services.dClV(target);
        }

        private void Licenses_Changed(object sender, EventArgs e)
        {
            UpdateLicenseMessage();
        }

        private void Configurations_ActiveChanged(object sender, EventArgs e)
        {
            UpdateTitle();
        }

        private void UpdateTitle()
        {
            qhp5().Title = hVv.VV2.IT1i(wxDc.FxDB.bJku(144236), new object[] { Configurations.AppendVersion(true, false) });
        }

        private void LicenseSettings_Changed(object sender, Qvm.Rvw e)
        {
            int? changeKind = e.GetValue();
            // Refreshes when the event carries no value or the value 0; any other value is
            // ignored.
            if (!changeKind.HasValue || changeKind.Value == 0)
            {
                UpdateLicenseMessage();
            }
        }

        private V0H.TextLabel CreateLinkLabel(string text, string target, string toolTip = "", bool clickable = true, double? fontSize = null)
        {
            // Without fontSize the label uses lvNM() from the current theme; recent-file labels
            // pass that same size explicitly.
            V0H.TextLabel label = new V0H.TextLabel(text, new pxAF.gxAJ(norratra.HtN.Current.Evcr(), fontSize ?? norratra.HtN.Current.lvNM()), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.ToolTip = toolTip;
            // Recent-file labels pass false, so they neither register a target nor take clicks;
            // their row handles the click instead.
            if (clickable)
            {
                label.Cursor = bxT8.rxTa.OWCp();
                m_stringsByControl[(GnV.JnP)label] = target;
                label.osDP(new EventHandler<C20.a2t>(LinkLabel_Click));
            }
            return label;
        }

        private void DontShowAgainCheckBox_Changed(object sender, EventArgs e)
        {
            // The setting is written as the opposite of the checkbox, so a ticked checkbox stores
            // false.
            ets.AppSettings.UvVF(!this.m_dontShowAgainCheckBox.Selected);
        }

        public bool LicenseRequired
        {
            get { return this.m_licenseRequired; }
            set
            {
                // Panels are swapped only when the value actually changes; swapping twice in the
                // same direction would try to replace a control that is no longer in the grid.
                if (this.m_licenseRequired != value)
                {
                    this.m_licenseRequired = value;
                    if (this.m_licenseRequired)
                    {
                        this.m_rightSplitPanel.ReplaceControl(this.m_buttonsPanel, this.m_updatePanel);
                    }
                    else
                    {
                        this.m_rightSplitPanel.ReplaceControl(this.m_updatePanel, this.m_buttonsPanel);
                    }

                    // The recent files list is disabled while a licence is required;
                    // RecentFileRow_Click also checks the flag.
                    this.m_recentFilesPanel.SetActive(!LicenseRequired);
                }

                // Passed to the client on every set, even when the value is unchanged.
                Client.eCAT(value);
            }
        }

        private void UpdateLicenseMessage()
        {
            // Set first so the panel swap happens before the status text is read.
            LicenseRequired = !dxAu.IxAq.GmbR();

            LicenseStatusMessage? previousStatus = this.m_licenseStatus;
            string message;
            bool unused1, unused2, unused3, unused4, unused5, statusFlagsValid;
            this.m_licenseStatus = dxAu.IxAq.RmZj(out message, out unused1, out unused2, out unused3, out unused4, out unused5, out statusFlagsValid);
            // The message and the 302 width are applied on every call, even when the status has
            // not changed.
            this.m_licenseContextLabel.Xvrd(message);
            this.m_licenseContextLabel.Width = 302d;

            // Nullable equality: two nulls compare equal, so if no status has ever been read and
            // none is returned now, the panel is not rebuilt.
            if (previousStatus == this.m_licenseStatus)
            {
                return;
            }

            // Treated as an update only when statusFlagsValid is true and bit 16 is set; for
            // example, a status value of 17 gives 17 & 16 = 16, so updateAvailable is true.
            bool updateAvailable = statusFlagsValid && this.m_licenseStatus.HasValue && ((int)this.m_licenseStatus.Value & 16) == 16;

            // The context label is put back with zero margin ahead of the link label, in the same
            // order CreateLeftPanel used.
            this.m_licensePanel.ClearControls();
            this.m_licenseContextLabel.Margin = global::Quaratia.RectD.Zero;
            this.m_licensePanel.AddControls(new GnV.JnP[] { this.m_licenseContextLabel, this.m_licenseLinkLabel });

            // The update wording only matters when the update panel is showing, which happens only
            // while a licence is required.
            if (LicenseRequired)
            {
                ShowUpdateAvailable(updateAvailable);
            }
        }

        private static string GetProductDescriptor()
        {
            if (Configurations.IsBeta)
            {
                // Beta builds show a fixed beta label in place of the edition version; both
                // branches then append the same separator and suffix.
                return string.Concat(hVv.VV2.DT1g(wxDc.FxDB.bJku(144278)), wxDc.FxDB.bJku(3272), yV0.hVt.hT1f);
            }

            return string.Concat(Configurations.GetEditionVersionString(), wxDc.FxDB.bJku(3272), yV0.hVt.hT1f);
        }

        private static void OpenHelpLink(object sender, object e)
        {
            AppRuntime.AppHost.Services.dClV(yV0.hVt.BT1Y + wxDc.FxDB.bJku(144096));
        }

        private static void OpenSupportLink(object sender, object e)
        {
            AppRuntime.AppHost.Services.dClV(yV0.hVt.JT1n);
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            // The button's text is what ShowUpdateAvailable last set: the update wording fires
            // CheckForUpdate, and any other text opens licence key management.
            if (this.m_updateButton.Text == m_updateButtonText)
            {
                Client.DCA6().CheckForUpdate.Fire();
                return;
            }

            Client.DCA6().ManageLicenseKey.Info.Value = (object)true;
        }

        private static g0M.r0i CreateSeparator()
        {
            g0M.r0i separator = new g0M.r0i(false);
            separator.Xsw0(wxDc.FxDB.bJku(144290));
            return separator;
        }

        private static g0M.r0i CreateRowSeparator()
        {
            g0M.r0i separator = new g0M.r0i(false);
            separator.Xsw0(wxDc.FxDB.bJku(144368));
            // A minimum height of 1 keeps the line visible between rows even when the list packs
            // its items tightly.
            separator.MinimumHeight = 1d;
            return separator;
        }

        private void RecentFilesListSetup()
        {
            // Two rows: the title fits its content and the list takes the free height.
            this.m_recentFilesPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList((IEnumerable<global::MelsaVan.Models.Grid.GridTrackSize>)new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion }, (IEnumerable<global::MelsaVan.Models.Grid.GridTrackSize>)new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            V0H.TextLabel title = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(144448)), norratra.HtN.Current.SvNm(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Margin = new global::Quaratia.RectD(14d, 10d);

            QOo.LOY list = new QOo.LOY();
            list.HotTracking = true;
            list.ScrollEnabled = true;
            list.ShowBorder = false;
            list.EnableMenu = false;
            list.AllowDrag = false;
            list.ListPadding = global::Quaratia.RectD.Zero;
            list.ItemPadding = global::Quaratia.RectD.Zero;

            this.m_recentFilesPanel.AddControls(new GnV.JnP[] { title, list });
            // A separator comes first and another follows every row, so n files give 2n + 1 items;
            // for example, 3 files give 7.
            list.AddItem(CreateRowSeparator());

            this.m_recentFilesByRow = new Dictionary<VnM.jni, string>();

            foreach (string fileName in LinksToDisplay)
            {
                VnM.jni row = new VnM.jni(false, 0d, true, (IEnumerable<GnV.JnP>)null);
                row.MinimumHeight = 26d;
                row.osDP(new EventHandler<C20.a2t>(RecentFileRow_Click));
                // The keys are new row objects, so even a path listed twice gets two entries
                // without a duplicate-key error.
                this.m_recentFilesByRow.Add(row, fileName);

                // The extension is lower-cased so icon matching in CreateFileIcon ignores case.
                GnV.JnP icon = CreateFileIcon(IVT.HVG.Extension(fileName).ToLower());
                // The displayed name is cut to 45 characters, while the full path stays in
                // m_recentFilesByRow.
                V0H.TextLabel label = CreateLinkLabel(global::MelsaVan.StringExtensions.Truncate(IVT.HVG.FileName(fileName, false), 45, true), fileName, "", false, norratra.HtN.Current.lvNM());
                row.AddControls(new GnV.JnP[] { icon, label });

                list.AddItem(row);
                list.AddItem(CreateRowSeparator());
            }
        }

        private GnV.JnP CreateFileIcon(string extension)
        {
            GnV.JnP icon = new GnV.JnP();
            double iconSize = 16d;
            MinimumHeight = iconSize;
            icon.MinimumWidth = iconSize;
            // The icon is given a 16 minimum width even when no paint handler matches, so labels
            // line up across rows.
            icon.Margin = new global::Quaratia.RectD(16d, 6d, 6d, 0d);

            // Each recognised extension gets the handler for its icon; any other extension gets an
            // empty icon.
            if (extension == wxDc.FxDB.bJku(10384))
            {
                icon.KeyPress += new EventHandler<rvy.pvb>(DrawLibraryIcon);
            }
            else if (extension == wxDc.FxDB.bJku(144482) || extension == wxDc.FxDB.bJku(10400))
            {
                icon.KeyPress += new EventHandler<rvy.pvb>(DrawTeamLibraryIcon);
            }
            else if (extension == wxDc.FxDB.bJku(10366) || extension == wxDc.FxDB.bJku(144504))
            {
                icon.KeyPress += new EventHandler<rvy.pvb>(DrawTeamFileIcon);
            }
            else if (extension == wxDc.FxDB.bJku(8480))
            {
                icon.KeyPress += new EventHandler<rvy.pvb>(DrawFileIcon);
            }

            return icon;
        }

        private void DrawFileIcon(object sender, rvy.pvb e)
        {
            // Each icon handler draws its image at the origin at full size.
            e.uvkq().yCxI(uvO.Hv0.rp_file_icon, global::Geometry.Vector2D.Zero);
        }

        private void DrawTeamFileIcon(object sender, rvy.pvb e)
        {
            e.uvkq().yCxI(uvO.Hv0.team_file_icon, global::Geometry.Vector2D.Zero);
        }

        private void DrawLibraryIcon(object sender, rvy.pvb e)
        {
            e.uvkq().yCxI(uvO.Hv0.rp_lib_file_icon, global::Geometry.Vector2D.Zero);
        }

        private void DrawTeamLibraryIcon(object sender, rvy.pvb e)
        {
            e.uvkq().yCxI(uvO.Hv0.team_lib_file_icon, global::Geometry.Vector2D.Zero);
        }

        private void RecentFileRow_Click(object sender, C20.a2t e)
        {
            // The list is also made inactive while a licence is required; this check keeps clicks
            // from opening a file anyway.
            if (LicenseRequired)
            {
                return;
            }

            this.OpenDocument(this.m_recentFilesByRow[(VnM.jni)sender]);
        }

        private void OpenDocument(string fileName)
        {
            // When DCAW() returns an object, it decides whether the file is taken; the form stays
            // open if TCQG returns false.
            if (Client.DCAW() != null)
            {
                if (Client.DCAW().TCQG(fileName))
                {
                    // if we claim the file, no need to post user back to welcome screen
                    Close();
                }
                return;
            }

            // The form closes before the client opens the document.
            Close();
            Client.OpenDocument(fileName, false);
        }

        private void NewFileButton_Click(object sender, EventArgs e)
        {
            this.CreateDocument(DesignDocumentType.Standard);
        }

        private void CreateDocument(DesignDocumentType documentType)
        {
            // With no DCAW() object, the form closes and the client creates the document;
            // otherwise ICQE decides, and a false result keeps the form open.
            if (Client.DCAW() == null)
            {
                Close();
                Client.QCA8(documentType, false);
                return;
            }

            if (!Client.DCAW().ICQE(documentType))
            {
                return;
            }

            Close();
        }

        public void Close()
        {
            // All close paths in this form go through here; it cancels the host dialog, which then
            // raises the closed event handled by MainWindow_Closed.
            qhp5().Cancel();
        }

        protected internal override void OnKeyStroke(Cvq.gv7 a)
        {
            AxKeys key = a.ivPu();
            if (key == AxKeys.Enter)
            {
                // Enter is acted on only when rvPx() returns false. While a licence is required it
                // does what the update button does; otherwise it creates a standard document. The
                // stroke is then marked with RvPa(true).
                if (!a.rvPx())
                {
                    if (LicenseRequired)
                    {
                        UpdateButton_Click(null, EventArgs.Empty);
                    }
                    else
                    {
                        NewFileButton_Click(null, EventArgs.Empty);
                    }

                    a.RvPa(true);
                }
            }
            else if (key == AxKeys.Escape)
            {
                if (!a.rvPx())
                {
                    Close();
                    a.RvPa(true);
                }
            }

            // Every stroke, handled or not, is still passed to the base class.
            base.OnKeyStroke(a);
        }

        private void OpenFileButton_Click(object sender, C20.a2t e)
        {
            this.OpenDocument();
        }

        private void OpenDocument()
        {
            DxCS.ixCM dialog = new DxCS.ixCM();
            // The filter array alternates a description and a pattern. With team projects there
            // are five pairs, using XTah and TTaT; without them there are four pairs, using GTat.
            if (Configurations.Active.AllowTeamProjects)
            {
                dialog.xWXF(new string[] {
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23112)),
                    IVT.HVG.XTah,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)),
                    IVT.HVG.PTaM,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23152)),
                    IVT.HVG.TTaT,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23192)),
                    IVT.HVG.ATa0,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23240)),
                    IVT.HVG.NTav });
            }
            else
            {
                dialog.xWXF(new string[] {
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23112)),
                    IVT.HVG.GTat,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(9026)),
                    IVT.HVG.PTaM,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23152)),
                    IVT.HVG.ATa0,
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(23240)),
                    IVT.HVG.NTav });
            }

            // Any result other than OK leaves the form open and opens nothing.
            if (AppRuntime.AppHost.Services.VCtd(dialog) != AxDialogResult.OK)
            {
                return;
            }

            this.OpenDocument(dialog.FileName);
        }

        static WelcomeForm()
        {
            VxDz.txDm.oWct5B();
            // Default form size is 740 by 524.
            DefaultSize = new global::Quaratia.SizeD(740d, 524d);
            m_licenseMessage = hVv.VV2.DT1g(wxDc.FxDB.bJku(144520));
            m_updateMessage = hVv.VV2.DT1g(wxDc.FxDB.bJku(144626));
            m_licenseButtonText = hVv.VV2.DT1g(wxDc.FxDB.bJku(144710));
            m_updateButtonText = hVv.VV2.DT1g(wxDc.FxDB.bJku(144764));
        }

        internal static V0H.TextLabel CreateHtmlLink(object text, object url)
        {
            V0H.TextLabel label = new V0H.TextLabel("", norratra.HtN.Current.BvNx(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The markup is built from five parts, with the url and the text between fixed pieces;
            // both arguments are cast to string, so any other type throws InvalidCastException.
            label.evr9(string.Concat(new string[] { wxDc.FxDB.bJku(144790), (string)url, wxDc.FxDB.bJku(83594), (string)text, wxDc.FxDB.bJku(144800) }), null, null);
            return label;
        }
    }
}
