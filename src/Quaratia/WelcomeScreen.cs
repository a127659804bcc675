/*
 * Builds the start window shown before any document is open and turns its clicks and keys into
 * open, create, link and license actions on the owning ApplicationClient. RebuildOnLoad assembles
 * the layout in a fixed order: the shared open-example button first, then the side panel, the
 * recent-files panel, and finally the main area, which also builds the button stack and the
 * license panel. A lock state backed by m_hideLogo swaps the document buttons for a license button
 * and blocks opening documents, and it is recomputed whenever license events fire. Static event
 * subscriptions made while building are removed again in Dispose or when the host window closes.
 */
using System;
using System.Collections.Generic;



using System.Linq;

using System.Xml.Serialization;


using System.Drawing;

using System.Security;



using System.Windows.Forms;
using System.Reflection.Emit;





using Quaratia.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Ux8.Layouts;
using Quaratia.Localization;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxFont = global::orKY.DrKi;
using GridLayout = global::Quaratia.Platform.GridPanel;
using AxGraphics = global::lrbk.FrbA;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxImage = global::BrbP.Jrb4;
using Theme = global::Quaratia.RP.Core.Theme;
using StackLayout = global::Quaratia.Platform.StackPanel;
using AlignLayout = global::sO9.UIBase;


namespace Quaratia
{
    /// <summary>
    /// The Mac and non-Mac layouts are chosen by m_isMac; all other state is kept in the fields
    /// below.
    /// </summary>
    public class WelcomeScreen : Quaratia.Ux8.Controls.BaseWindowlessControl
    {
        /// <summary>
        /// Backing field for IsLocked; true while the license is not valid, and read directly in
        /// HostWindow_Closed to decide whether the whole application exits.
        /// </summary>
        private bool m_hideLogo;
        private Ux8.Controls.RichText m_disabledDocumentButton;
        private Ux8.Controls.Button m_banner;
        private Ux8.Controls.Button m_sorry;
        /// <summary>
        /// Recent-files panel built by CreateRecentFiles; IsLocked calls VYLW on it with the
        /// inverse of the lock state.
        /// </summary>
        private Qw3.kwG m_panel;
        private List<string> m_recentFiles;
        private readonly bool m_isMac;
        private Ux8.Controls.CheckBox m_checkbox;
        /// <summary>
        /// Fixed dialog size of 740 by 524 units, exposed for callers that size the host window.
        /// </summary>
        public static readonly AxSize DLGSIZE = new AxSize(740d, 524d);
        private string m_title;
        private bool m_IsExpanded;
        public bool goToBeta;
        private ApplicationClient m_ownerWindow;
        private StackLayout m_learnMoreLinkinSorry;
        /// <summary>
        /// Root grid of the main area; IsLocked swaps children inside it, so it must exist before
        /// the lock state is first changed.
        /// </summary>
        private Qw3.kwG stackPanelLinksLine;
        private Qw3.kwG welcomeButtonsStack;
        /// <summary>
        /// These strings are translated once, when the class is first initialized, so they keep the
        /// language in effect at that moment.
        /// </summary>
        static readonly string SupportText = Localizer.Translate(StringTable.Get(142592));
        static readonly string PrivacyText = Localizer.Translate(StringTable.Get(142698));
        static readonly string LicenseButtonText = Localizer.Translate(StringTable.Get(142782));
        static readonly string CheckForUpdateText = Localizer.Translate(StringTable.Get(142824));
        /// <summary>
        /// Width 348 matches the fixed first column of the main grid in RebuildOnLoad, so the
        /// gradient and logo fill the side column exactly.
        /// </summary>
        private Ux8.Controls.RichText m_statusText;
        private Ux8.Controls.Button m_licenseButton;
        private StackLayout m_licensePanel;
        private static readonly AxSize LogoPanelSize = new AxSize(348d, 138d);
        /// <summary>
        /// Maps each clickable label made by CreateLabel to the URL that Link_Click opens; keys are
        /// the control instances themselves.
        /// </summary>
        private readonly Dictionary<Qw3.kwG, string> m_linkUrls;
        /// <summary>
        /// Maps each recent-file row to its full path so RecentFile_Click can look up the file from
        /// the clicked row.
        /// </summary>
        private Dictionary<StackLayout, string> m_recentFileMap;
        private Ux8.Controls.Button m_openExampleButton;
        /// <summary>
        /// Icon images are drawn at 11 by 14 inside a 16 by 16 box, leaving the remaining space
        /// empty to the right and bottom.
        /// </summary>
        private static readonly AxSize FileIconSize = new AxSize(11d, 14d);

        /// <summary>
        /// Must be assigned before CreateRecentFiles runs, since that method enumerates it and a
        /// null list makes the foreach throw.
        /// </summary>
        private List<string> RecentFiles
        {
            get { return m_recentFiles; }
            set { m_recentFiles = value; }
        }
        #region Properties

        public override string ProjectName
        {
            get { return m_title; }
            set { m_title = value; }
        }

        /// <summary>
        /// Setting this relies on RebuildOnLoad having created stackPanelLinksLine, the two button
        /// panels, m_panel and m_openExampleButton.
        /// </summary>
        public bool IsLocked
        {
            get { return m_hideLogo; }
            set
            {
                // The layout swap only happens on a real change, so setting the same value twice
                // never replaces a control that is no longer in the grid.
                if (m_hideLogo != value)
                {
                    m_hideLogo = value;
                    if (m_hideLogo)
                    {
                        // Locked: the open and new-document buttons are replaced by the single
                        // license button panel.
                        stackPanelLinksLine.ReplaceControl(welcomeButtonsStack, m_licensePanel);
                    }
                    else
                    {
                        stackPanelLinksLine.ReplaceControl(m_licensePanel, welcomeButtonsStack);
                    }
                    m_panel.VYLW(!IsLocked);
                }
                // These two lines run even when the value did not change, so the example button
                // and the client stay in step with every refresh.
                m_openExampleButton.Enabled = !IsLocked;
                Client.SetLocked(value);
            }
        }

        #endregion

        private ApplicationClient Client
        {
            get { return m_ownerWindow; }
            set { m_ownerWindow = value; }
        }

        private AxImage BannerImage
        {
            get { return Images.welcome_banner_no_recent_2x; }
        }

        /// <summary>
        /// Clears m_IsExpanded each time this handler runs; Dispose removes it from the host
        /// window's Activated event.
        /// </summary>
        private void WelcomeScreen_Load(object sender, EventArgs e)
        {
            if (m_IsExpanded)
            {
                m_IsExpanded = false;
            }
        }

        /// <summary>
        /// Unsubscribing needs GetHostWindow, so this must run while the host window is still
        /// reachable; Client is cleared before the base class is disposed.
        /// </summary>
        public override void Dispose()
        {
            AppStartup.LicenseChanged -= Startup_LicenseChanged;
            GetHostWindow().Closed -= HostWindow_Closed;
            GetHostWindow().Activated -= WelcomeScreen_Load;
            Client = null;
            base.Dispose();
        }

        /// <summary>
        /// Removes the static license and configuration subscriptions so a closed welcome screen no
        /// longer receives those events.
        /// </summary>
        private void HostWindow_Closed(object sender, Ux8.WindowClosedEventArgs e)
        {
            AppStartup.LicenseChanged -= Startup_LicenseChanged;
            LicenseState.Changed -= LicenseState_Changed;
            Quaratia.Platform.Configuration.Configurations.ActiveChanged -= Client_ActiveInstanceChanged;
            // When the screen is still locked on close, there is no usable license, so the whole
            // application is asked to exit.
            if (m_hideLogo)
            {
                App.Host().Exit();
            }
            goToBeta = true;
            // HadChanceToActivate is a flag on AppStartup, so the activation prompt is offered at
            // most once, on the first close where it is still false, and only if the license is
            // not activated.
            if (!AppStartup.HadChanceToActivate)
            {
                AppStartup.HadChanceToActivate = true;
                if (!LicenseState.IsActivated())
                {
                    ActivationPrompt.Show(false);
                }
            }
        }

        /// <summary>
        /// Order matters: m_openExampleButton must exist before CreateSidePanel and CreateMainArea
        /// place it, and CreateRecentFiles must run before CreateMainArea because the Mac layout
        /// adds m_panel to its grid.
        /// </summary>
        private void RebuildOnLoad()
        {
            GridLayout main = new GridLayout();
            main.SetRows(new[] { GridSizing.GridSize.Auto });
            // The first column is fixed at 348, the same width as LogoPanelSize, and the second
            // column takes the main area at its natural width.
            main.SetColumns(new[] { GridSizing.GridSize.Fixed(348d, double.MinValue), GridSizing.GridSize.Auto });
            main.Margin = new Thickness(0d, 0d, 0d, 0d);

            // A single button instance is shared: on Mac it is placed in the side panel, otherwise
            // in the example block of the main area, never in both.
            m_openExampleButton = new Ux8.Controls.Button(Localizer.Translate(StringTable.Get(141282)), ControlSize.Regular, false, true, ControlContext.Panel);
            m_openExampleButton.TextSize = ControlSize.Micro;
            m_openExampleButton.AutoWidth = true;
            m_openExampleButton.StyleName = StringTable.Get(141318);
            m_openExampleButton.Click += OpenExample_Click;

            main.AddControl(CreateSidePanel(), true);
            CreateRecentFiles();
            main.AddControl(CreateMainArea(), true);
            Content = main;
            // These subscriptions are undone in HostWindow_Closed, not in Dispose.
            LicenseState.Changed += LicenseState_Changed;
            Quaratia.Platform.Configuration.Configurations.ActiveChanged += Client_ActiveInstanceChanged;
        }

        /// <summary>
        /// Both branches assign stackPanelLinksLine before adding children, and both end by
        /// appending the welcome button stack, so IsLocked always finds welcomeButtonsStack in this
        /// grid at first.
        /// </summary>
        private Qw3.kwG CreateMainArea()
        {
            // On Mac the main area holds the recent-files panel above the buttons; otherwise it
            // holds a clickable banner and an example block.
            if (m_isMac)
            {
                GridLayout grid = new GridLayout();
                grid.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
                grid.SetColumns(new[] { GridSizing.GridSize.Auto });
                stackPanelLinksLine = grid;
                stackPanelLinksLine.AddControl(m_panel, true);
            }
            else
            {
                GridLayout grid = new GridLayout();
                // The banner image is a double-resolution asset drawn at half size, so the row
                // height is half the image height; an image 600 pixels tall gives a 300-unit row.
                grid.SetRows(new[] { GridSizing.GridSize.Fixed(BannerImage.Size.Height / 2d, double.MinValue), GridSizing.GridSize.Auto, GridSizing.GridSize.Fill });
                grid.SetColumns(new[] { GridSizing.GridSize.Auto });
                stackPanelLinksLine = grid;

                Ux8.Controls.HotSpot banner = new Ux8.Controls.HotSpot();
                // Clicking the banner opens the example document, the same action as the example
                // button, and is ignored while locked.
                banner.Click += OpenExample_Click;
                banner.Paint += Banner_Paint;
                stackPanelLinksLine.AddControl(banner, true);

                GridLayout content = new GridLayout();
                content.SetRows(new[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Auto });
                content.SetColumns(new[] { GridSizing.GridSize.Auto });
                content.Margin = new Thickness(20d, 20d);
                content.Spacing = 20d;

                AxFont titleFont = new AxFont(Theme.Current.FontFamily(), 21d);
                titleFont.Bold = true;
                Ux8.Controls.RichText title = new Ux8.Controls.RichText(Localizer.Translate(StringTable.Get(141382)), titleFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                title.StyleName = StringTable.Get(141318);
                content.AddControl(title, true);

                GridLayout example = new GridLayout();
                example.SetRows(new[] { GridSizing.GridSize.Auto });
                // The first column is half the example image width, matching the half-size drawing
                // in ExampleImage_Paint.
                example.SetColumns(new[] { GridSizing.GridSize.Fixed(Images.welcome_prototype_example_2x.Size.Width / 2d, double.MinValue), GridSizing.GridSize.Auto });
                example.Spacing = 23d;
                example.Margin = new Thickness(0d, 0d, 15d, 0d);

                AxSize exampleSize = Images.welcome_prototype_example_2x.Size / 2d;
                Ux8.Controls.HotSpot exampleImage = new Ux8.Controls.HotSpot();
                exampleImage.MinSize = exampleSize;
                exampleImage.Size = exampleSize;
                exampleImage.Paint += ExampleImage_Paint;
                example.AddControl(exampleImage, true);

                Ux8.Controls.RichText exampleText = new Ux8.Controls.RichText(Localizer.Translate(StringTable.Get(141424)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                exampleText.StyleName = StringTable.Get(141318);

                AlignLayout exampleLink = new AlignLayout(LayoutAlignment.Near, LayoutAlignment.Center, default(Thickness));
                exampleLink.Content = m_openExampleButton;

                StackLayout exampleStack = new StackLayout(true, 14d, true, new Qw3.kwG[] { exampleText, exampleLink });
                exampleStack.Margin = new Thickness(0d, 1d, 0d, 0d);
                example.AddControl(exampleStack, true);

                content.AddControl(example, true);
                stackPanelLinksLine.AddControl(content, true);
            }

            // CreateLicensePanel only builds the license panel here; it enters the layout later
            // when IsLocked swaps it in.
            CreateWelcomeButtonsStack();
            CreateLicensePanel();
            stackPanelLinksLine.AddControl(welcomeButtonsStack, true);
            return stackPanelLinksLine;
        }

        private void ExampleImage_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            e.Graphics.DrawImage(Images.welcome_prototype_example_2x, new AxRect(AxPoint.Zero, Images.welcome_prototype_example_2x.Size / 2d));
        }

        /// <summary>
        /// Builds two fixed 170 by 26 buttons: m_sorry shows the file dialog through
        /// OpenFile_Click, and m_banner creates a standard document. The result is also stored in
        /// welcomeButtonsStack, which is what callers use.
        /// </summary>
        private Qw3.kwG CreateWelcomeButtonsStack()
        {
            StackLayout buttons = new StackLayout(false, 18d, false, null);
            buttons.Margin = new Thickness(16d);
            welcomeButtonsStack = buttons;
            RegisterControl(welcomeButtonsStack);

            m_sorry = new Ux8.Controls.Button();
            m_sorry.Focusable = false;
            m_sorry.AutoWidth = false;
            m_sorry.Text = Localizer.Translate(StringTable.Get(141544));
            m_sorry.DrawType = Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel;
            m_sorry.TextSize = ControlSize.Micro;
            m_sorry.Size = new AxSize(170d, 26d);
            m_sorry.MinSize = new AxSize(170d, 26d);
            m_sorry.Click += OpenFile_Click;

            m_banner = new Ux8.Controls.Button();
            m_banner.Focusable = false;
            m_banner.AutoWidth = false;
            // The label is a fixed table string followed by the translated caption, joined without
            // a separator.
            m_banner.Text = string.Concat(StringTable.Get(117668), Localizer.Translate(StringTable.Get(141574)));
            m_banner.DrawType = Quaratia.Platform.WindowlessControls.CustomDrawType.PrimaryButton;
            m_banner.TextSize = ControlSize.Micro;
            m_banner.Size = new AxSize(170d, 26d);
            m_banner.MinSize = new AxSize(170d, 26d);
            m_banner.Click += NewDocument_Click;

            welcomeButtonsStack.AddControls(new Qw3.kwG[] { m_sorry, m_banner });
            return welcomeButtonsStack;
        }

        /// <summary>
        /// Builds a 358-wide button whose click is routed by its current text in
        /// LicenseButton_Click; the panel stays out of the layout until the screen is locked.
        /// </summary>
        private void CreateLicensePanel()
        {
            m_licensePanel = new StackLayout(true, 10d, false, null);
            m_licensePanel.Margin = new Thickness(16d);
            RegisterControl(m_licensePanel);

            m_licenseButton = new Ux8.Controls.Button();
            m_licenseButton.Focusable = false;
            m_licenseButton.AutoWidth = false;
            m_licenseButton.Text = LicenseButtonText;
            m_licenseButton.DrawType = Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel;
            m_licenseButton.TextSize = ControlSize.Micro;
            m_licenseButton.Size = new AxSize(358d, 26d);
            m_licenseButton.MinSize = new AxSize(358d, 26d);
            m_licenseButton.Click += LicenseButton_Click;

            m_licensePanel.AddControl(m_licenseButton, true);
        }

        /// <summary>
        /// Creates the side column: a logo panel of fixed height above a body grid of intro text,
        /// help links and the don't-show-again checkbox.
        /// </summary>
        private Qw3.kwG CreateSidePanel()
        {
            m_learnMoreLinkinSorry = new StackLayout(true, 0d, true, null);
            m_learnMoreLinkinSorry.Margin = new Thickness(0d, 15d, 0d, 0d);

            // On Mac the intro shows a trial heading only during a trial, then the example text
            // and the shared example button; elsewhere a headline chosen by trial state with a
            // subline below it.
            if (m_isMac)
            {
                if (LicenseState.IsTrial())
                {
                    Ux8.Controls.RichText trial = new Ux8.Controls.RichText(Localizer.Translate(StringTable.Get(141594)), App.Fonts().Heading(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                    trial.Margin = new Thickness(0d, 0d, 0d, 13d);
                    m_learnMoreLinkinSorry.AddControl(trial, true);
                }

                Ux8.Controls.RichText exampleText = new Ux8.Controls.RichText(Localizer.Translate(StringTable.Get(141662)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                exampleText.StyleName = StringTable.Get(141318);
                exampleText.Margin = new Thickness(0d, 0d, 0d, 15d);

                AlignLayout exampleLink = new AlignLayout(LayoutAlignment.Near, LayoutAlignment.Center, default(Thickness));
                exampleLink.Content = m_openExampleButton;

                m_learnMoreLinkinSorry.AddControls(new Qw3.kwG[] { exampleText, exampleLink });
            }
            else
            {
                string headline;
                if (!LicenseState.IsTrial())
                {
                    headline = Localizer.Translate(StringTable.Get(141768));
                }
                else
                {
                    headline = Localizer.Translate(StringTable.Get(141594));
                }

                Ux8.Controls.RichText headlineText = new Ux8.Controls.RichText(headline, App.Fonts().Heading(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
                headlineText.Margin = new Thickness(0d, 0d, 0d, 13d);

                Ux8.Controls.RichText subline = new Ux8.Controls.RichText(Localizer.Translate(StringTable.Get(141816)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

                m_learnMoreLinkinSorry.AddControls(new Qw3.kwG[] { headlineText, subline });
            }

            // Subscribed here and removed in both Dispose and HostWindow_Closed.
            AppStartup.LicenseChanged += Startup_LicenseChanged;

            // The checkbox stores the inverse of its state as the show-welcome-screen setting in
            // CheckBox_SelectedChanged.
            m_checkbox = new Ux8.Controls.CheckBox(ProductInfo.DontShowAgainText, ControlSize.Regular, true, false, false, true);
            m_checkbox.SetContext(ControlContext.WelcomeScreen);
            m_checkbox.Margin = new Thickness(0d, 15d, 0d, 0d);
            m_checkbox.SelectedChanged += CheckBox_SelectedChanged;

            Qw3.kwG logoPanel = new Qw3.kwG();
            // LYL7 and the Size property both receive LogoPanelSize, and SYhT receives
            // LogoPanel_Paint, which draws the whole 348 by 138 area.
            logoPanel.LYL7(LogoPanelSize);
            logoPanel.Size = LogoPanelSize;
            logoPanel.SYhT(LogoPanel_Paint);

            StackLayout links = new StackLayout(false, 7d, true, null);
            // Each help link URL gets the same table suffix appended; ReleaseNotes uses the same
            // suffix in OpenReleaseNotes.
            Ux8.Controls.RichText gettingStarted = CreateLink(Localizer.Translate(StringTable.Get(142152)), string.Concat(ProductInfo.GettingStartedUrl, StringTable.Get(142178)));
            Ux8.Controls.RichText documentation = CreateLink(Localizer.Translate(StringTable.Get(142198)), string.Concat(ProductInfo.DocumentationUrl, StringTable.Get(142178)));
            Ux8.Controls.RichText forum = CreateLink(Localizer.Translate(StringTable.Get(142212)), string.Concat(ProductInfo.ForumUrl, StringTable.Get(142178)));

            Ux8.Controls.Separator firstSeparator = new Ux8.Controls.Separator(true);
            firstSeparator.ColorName = StringTable.Get(33088);
            firstSeparator.Padding = 2;
            Ux8.Controls.Separator secondSeparator = new Ux8.Controls.Separator(true);
            secondSeparator.ColorName = StringTable.Get(33088);
            secondSeparator.Padding = 2;

            // Links and separators alternate, giving five controls for three links in one row.
            links.AddControls(new Qw3.kwG[] { gettingStarted, firstSeparator, documentation, secondSeparator, forum });

            GridLayout body = new GridLayout();
            body.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Fill, GridSizing.GridSize.Fill });
            body.SetColumns(new[] { GridSizing.GridSize.Auto });
            body.Margin = new Thickness(26d, 10d, 23d, 23d);
            body.AddControls(new Qw3.kwG[] { m_learnMoreLinkinSorry, links, m_checkbox });

            GridLayout side = new GridLayout();
            // The logo row is fixed to the logo panel height so the body below starts right after
            // the gradient.
            side.SetRows(new[] { GridSizing.GridSize.Fixed(logoPanel.Height, double.MinValue), GridSizing.GridSize.Auto });
            side.SetColumns(new[] { GridSizing.GridSize.Auto });
            side.ProjectName = StringTable.Get(142250);
            side.AddControls(new Qw3.kwG[] { logoPanel, body });
            return side;
        }

        /// <summary>
        /// In beta configurations the click does nothing; otherwise it sets the manage-license-key
        /// command's Info.Value to true.
        /// </summary>
        private void ManageLicense_Click(object sender, Ux8.Controls.ClickEventArgs e)
        {
            if (!Quaratia.Platform.Configuration.Configurations.IsBeta)
            {
                Client.GetCommands().ManageLicenseKey.Info.Value = true;
            }
        }

        private void SignIn_Click(object sender, Ux8.Controls.ClickEventArgs e)
        {
            Client.GetCommands().SignInValdeRo.Info.Value = true;
        }

        /// <summary>
        /// Paints the side header: a gradient between two fixed colors across the full panel, the
        /// logo at 27,25 in an 84 by 84 box, then the product name and version text in white.
        /// </summary>
        private void LogoPanel_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            AxGraphics graphics = e.Graphics;
            graphics.FFQD(new AxLinearGradientBrush(new AxRect(AxPoint.Zero, LogoPanelSize), AxColor.FromArgb(0xFF8D38D5), AxColor.FromArgb(0xFF3E43C7), 0d), new AxRect(AxPoint.Zero, LogoPanelSize));
            graphics.YFQM(Images.rp_logo, new AxRect(27d, 25d, 84d, 84d));

            string productName = Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false);
            AxFont titleFont = new AxFont(Theme.Current.FontFamily(), 22.5);
            // The text is measured first so the drawing rectangle at 130,33 is exactly as large as
            // the rendered name.
            AxSize titleSize = App.MeasureText(productName, titleFont, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000d, true);
            graphics.FFQe(productName, titleFont, AxColor.White.ToBrush(), new AxRect(130d, 33d, titleSize));

            string version = GetVersionText();
            AxSize versionSize = App.MeasureText(version, Theme.Current.SmallFont(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000d, true);
            graphics.FFQe(version, Theme.Current.SmallFont(), AxColor.White.ToBrush(), new AxRect(132d, 73d, versionSize));
        }

        private void Banner_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            e.Graphics.DrawImage(BannerImage, new AxRect(AxPoint.Zero, BannerImage.Size / 2d));
        }

        /// <summary>
        /// Does nothing while locked, so the banner and example button cannot bypass the license
        /// lock.
        /// </summary>
        private void OpenExample_Click(object sender, Ux8.Controls.ClickEventArgs e)
        {
            if (!IsLocked)
            {
                OpenDocument(App.Samples().ExampleFilePath());
            }
        }

        private void Link_Click(object sender, Ux8.Controls.ClickEventArgs e)
        {
            // The sender must be a control registered in m_linkUrls; an unregistered sender makes
            // the dictionary lookup throw KeyNotFoundException.
            string url = m_linkUrls[(Qw3.kwG)sender];
            App.Host().OpenUrl(url);
        }

        private void LicenseState_Changed(object sender, EventArgs e)
        {
            RefreshLicenseState();
        }

        private void Client_ActiveInstanceChanged(object sender, EventArgs e)
        {
            Caption();
        }
        /// <summary>
        /// Sets the window title from a localized format string filled with the product name and
        /// version, refreshed when the active configuration changes.
        /// </summary>
        private void Caption()
        {
            GetHostWindow().Title = Localizer.Format(StringTable.Get(142318), new object[] { Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false) });
        }

        /// <summary>
        /// Refreshes the lock only when the days-left value is unknown or zero; for example 5 days
        /// left leaves the state as it is, while 0 or null re-evaluates IsLocked.
        /// </summary>
        private void Startup_LicenseChanged(object sender, LicenseChangedEventArgs e)
        {
            int? daysLeft = e.GetDaysLeft();
            if (!daysLeft.HasValue || e.GetDaysLeft() == 0)
            {
                RefreshLicenseState();
            }
        }

        /// <summary>
        /// A null fontSize falls back to the theme's default size. With isLink false the URL is not
        /// stored and no click handler is attached, so the caller handles clicks itself.
        /// </summary>
        private Ux8.Controls.RichText CreateLabel(string text, string url, string toolTip = "", bool isLink = true, double? fontSize = null)
        {
            double size = fontSize.HasValue ? fontSize.GetValueOrDefault() : Theme.Current.DefaultFontSize();
            Ux8.Controls.RichText label = new Ux8.Controls.RichText(text, new AxFont(Theme.Current.FontFamily(), size), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.ToolTip = toolTip;
            if (isLink)
            {
                label.Cursor = Ux8.Navigation.UIGestureCursors.Hand();
                m_linkUrls[label] = url;
                label.Click += Link_Click;
            }
            return label;
        }

        private void CheckBox_SelectedChanged(object sender, EventArgs e)
        {
            // Checked means do not show again, so the setting receives the inverse of the checkbox
            // state.
            AppStartup.SetShowWelcomeScreen(!m_checkbox.Selected);
        }

        /// <summary>
        /// Goes through the IsLocked setter, so a change of validity also swaps panels and updates
        /// the client.
        /// </summary>
        private void RefreshLicenseState()
        {
            IsLocked = !LicenseState.IsValid();
        }

        /// <summary>
        /// Beta builds show a translated beta label, other builds the edition string; both are
        /// followed by a table separator and the version number.
        /// </summary>
        private static string GetVersionText()
        {
            if (Quaratia.Platform.Configuration.Configurations.IsBeta)
            {
                return string.Concat(Localizer.Translate(StringTable.Get(142350)), StringTable.Get(3272), ProductInfo.VersionNumber);
            }
            return string.Concat(Quaratia.Platform.Configuration.Configurations.GetEditionVersionString(), StringTable.Get(3272), ProductInfo.VersionNumber);
        }

        private static void OpenReleaseNotes(object sender, object e)
        {
            App.Host().OpenUrl(ProductInfo.ReleaseNotesUrl + StringTable.Get(142178));
        }

        private static void OpenSupport(object sender, object e)
        {
            App.Host().OpenUrl(ProductInfo.SupportUrl);
        }

        /// <summary>
        /// The action depends on the button's current text: when it equals CheckForUpdateText the
        /// update command fires, any other text opens license key management.
        /// </summary>
        private void LicenseButton_Click(object sender, EventArgs e)
        {
            if (m_licenseButton.Text == CheckForUpdateText)
            {
                Client.GetCommands().CheckForUpdate.Fire();
            }
            else
            {
                Client.GetCommands().ManageLicenseKey.Info.Value = true;
            }
        }

        /// <summary>
        /// A non-vertical separator colored by a table entry, without the fixed height the list
        /// separator sets.
        /// </summary>
        private static Ux8.Controls.Separator CreateSeparator()
        {
            Ux8.Controls.Separator separator = new Ux8.Controls.Separator(false);
            separator.ColorName = StringTable.Get(142362);
            return separator;
        }

        /// <summary>
        /// Fixed at height 1 so the rows of the recent-files list are divided by thin lines.
        /// </summary>
        private static Ux8.Controls.Separator CreateListSeparator()
        {
            Ux8.Controls.Separator separator = new Ux8.Controls.Separator(false);
            separator.ColorName = StringTable.Get(142440);
            separator.Height = 1d;
            return separator;
        }

        /// <summary>
        /// Builds m_panel with a header above a scrolling list. The list starts with a separator
        /// and each file adds a row and a separator, so three files give seven list items.
        /// </summary>
        private void CreateRecentFiles()
        {
            m_panel = new GridLayout(new[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Auto }, new[] { GridSizing.GridSize.Auto });

            Ux8.Controls.RichText header = new Ux8.Controls.RichText(Localizer.Translate(StringTable.Get(142520)), Theme.Current.HeaderFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            header.Margin = new Thickness(14d, 10d);

            ListLayout list = new ListLayout();
            list.AutoScroll = true;
            list.StretchItems = true;
            list.ShowBorder = false;
            list.SelectionEnabled = false;
            list.HoverHighlight = false;
            list.Padding = Thickness.Empty;
            list.ItemPadding = Thickness.Empty;

            m_panel.AddControls(new Qw3.kwG[] { header, list });
            list.Add(CreateListSeparator());

            // The map is rebuilt on each call, so rows from an earlier build no longer resolve.
            m_recentFileMap = new Dictionary<StackLayout, string>();
            foreach (string path in RecentFiles)
            {
                StackLayout row = new StackLayout(false, 0d, true, null);
                row.Height = 26d;
                row.Click += RecentFile_Click;
                m_recentFileMap.Add(row, path);

                // The extension is lowercased before matching, so differing letter case still
                // finds the same icon.
                Qw3.kwG icon = CreateFileIcon(FileUtils.Extension(path).ToLower());
                // Names longer than 45 characters are shortened by TextUtils.Ellipsize; the full
                // path is passed but not used for clicks because isLink is false.
                Ux8.Controls.RichText name = CreateLabel(TextUtils.Ellipsize(FileUtils.FileName(path, false), 45, true), path, "", false, Theme.Current.DefaultFontSize());
                row.AddControls(new Qw3.kwG[] { icon, name });

                list.Add(row);
                list.Add(CreateListSeparator());
            }
        }

        /// <summary>
        /// Picks a paint handler by comparing the extension to table strings; an extension matching
        /// none of them leaves a blank 16 by 16 spacer with no paint handler.
        /// </summary>
        private Qw3.kwG CreateFileIcon(string extension)
        {
            Qw3.kwG icon = new Qw3.kwG();
            icon.Height = 16d;
            icon.Width = 16d;
            icon.Margin = new Thickness(16d, 6d, 6d, 0d);

            if (extension == StringTable.Get(10466))
            {
                icon.SYhT(LibraryIcon_Paint);
            }
            else if (extension == StringTable.Get(142554) || extension == StringTable.Get(10482))
            {
                icon.SYhT(TeamLibraryIcon_Paint);
            }
            else if (extension == StringTable.Get(10448) || extension == StringTable.Get(142576))
            {
                icon.SYhT(TeamFileIcon_Paint);
            }
            else if (extension == StringTable.Get(8570))
            {
                icon.SYhT(FileIcon_Paint);
            }
            return icon;
        }

        private void FileIcon_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            e.Graphics.DrawImage(Images.rp_file_icon, new AxRect(0d, 0d, FileIconSize));
        }

        private void TeamFileIcon_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            e.Graphics.DrawImage(Images.team_file_icon, new AxRect(0d, 0d, FileIconSize));
        }

        private void LibraryIcon_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            e.Graphics.DrawImage(Images.rp_lib_file_icon, new AxRect(0d, 0d, FileIconSize));
        }

        private void TeamLibraryIcon_Paint(object sender, Ux8.Controls.DrawEventArgs e)
        {
            e.Graphics.DrawImage(Images.team_lib_file_icon, new AxRect(0d, 0d, FileIconSize));
        }

        /// <summary>
        /// Ignored while locked; otherwise the row is looked up in m_recentFileMap, so only rows
        /// built by CreateRecentFiles may call this.
        /// </summary>
        private void RecentFile_Click(object sender, Ux8.Controls.ClickEventArgs e)
        {
            if (IsLocked)
            {
                return;
            }
            OpenDocument(m_recentFileMap[(StackLayout)sender]);
        }

        /// <summary>
        /// With no active instance the welcome window closes before the client opens the file; with
        /// one, the window closes only if TryOpenDocument reports success, so a failed open leaves
        /// the screen up.
        /// </summary>
        private void OpenDocument(string fileName)
        {
            if (Client.GetActiveInstance() == null)
            {
                Close();
                Client.OpenDocument(fileName, false);
                return;
            }
            if (Client.GetActiveInstance().TryOpenDocument(fileName))
            {
                Close();
            }
        }

        private void NewDocument_Click(object sender, EventArgs e)
        {
            CreateDocument(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard);
        }

        /// <summary>
        /// Follows the same pattern as OpenDocument: close first when there is no active instance,
        /// otherwise close only when TryCreateDocument succeeds.
        /// </summary>
        private void CreateDocument(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType type)
        {
            if (Client.GetActiveInstance() == null)
            {
                Close();
                Client.CreateDocument(type, false);
                return;
            }
            if (Client.GetActiveInstance().TryCreateDocument(type))
            {
                Close();
            }
        }

        public void Close()
        {
            GetHostWindow().Close();
        }

        /// <summary>
        /// Enter creates a new document, or runs the license button action while locked; Escape
        /// closes the window. Already-handled keys are left alone, and the base class always sees
        /// the key afterwards.
        /// </summary>
        protected internal override void OnKeyDown(Ux8.Controls.KeyEventArgs e)
        {
            Quaratia.Constants.AxKeys key = e.KeyCode;
            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                if (!e.Handled)
                {
                    if (!IsLocked)
                    {
                        NewDocument_Click(null, EventArgs.Empty);
                    }
                    else
                    {
                        LicenseButton_Click(null, EventArgs.Empty);
                    }
                    e.Handled = true;
                }
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                if (!e.Handled)
                {
                    Close();
                    e.Handled = true;
                }
            }
            base.OnKeyDown(e);
        }

        private void OpenFile_Click(object sender, Ux8.Controls.ClickEventArgs e)
        {
            OpenDocument();
        }

        /// <summary>
        /// Filters are passed as alternating label and pattern pairs: five pairs when team projects
        /// are allowed, four otherwise with the local-documents pattern as the first entry.
        /// </summary>
        private void OpenDocument()
        {
            AxOpenFileDialog dialog = new AxOpenFileDialog();
            if (Quaratia.Platform.Configuration.Configurations.Active.AllowTeamProjects)
            {
                dialog.SetFilters(new string[]
                {
                    Localizer.Translate(StringTable.Get(22150)), FileUtils.AllDocumentsPattern,
                    Localizer.Translate(StringTable.Get(9116)), FileUtils.DocumentPattern,
                    Localizer.Translate(StringTable.Get(22190)), FileUtils.TeamDocumentPattern,
                    Localizer.Translate(StringTable.Get(22230)), FileUtils.LibraryPattern,
                    Localizer.Translate(StringTable.Get(22278)), FileUtils.TeamLibraryPattern
                });
            }
            else
            {
                dialog.SetFilters(new string[]
                {
                    Localizer.Translate(StringTable.Get(22150)), FileUtils.LocalDocumentsPattern,
                    Localizer.Translate(StringTable.Get(9116)), FileUtils.DocumentPattern,
                    Localizer.Translate(StringTable.Get(22190)), FileUtils.LibraryPattern,
                    Localizer.Translate(StringTable.Get(22278)), FileUtils.TeamLibraryPattern
                });
            }

            // Any result other than OK, such as a cancelled dialog, leaves the welcome screen
            // open.
            if (App.Host().ShowDialog(dialog) != AxDialogResult.OK)
            {
                return;
            }
            OpenDocument(dialog.FileName);
        }

        /// <summary>
        /// Builds link markup by joining table fragments around the URL and text; both arguments
        /// are cast to string, so passing any other non-null type throws InvalidCastException.
        /// </summary>
        internal static Ux8.Controls.RichText CreateLink(object text, object url)
        {
            Ux8.Controls.RichText link = new Ux8.Controls.RichText("", Theme.Current.LinkFont(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            link.SetRichText(string.Concat(new string[] { StringTable.Get(142850), (string)url, StringTable.Get(82678), (string)text, StringTable.Get(142860) }), null, null);
            return link;
        }
    }
}
