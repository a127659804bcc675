/*
 * Builds and runs a windowless welcome screen with a side panel (logo, license status, help links,
 * a "don't show again" checkbox) and a content area holding either a banner with an intro or a
 * scrollable list of recent files, plus buttons to open or create a document. InitializeContent
 * builds the whole widget tree once, and later license events only update or swap parts of it.
 * License state drives the layout: UpdateLicenseStatus sets RequiresLicense, which swaps the
 * document buttons for a license panel and hides the recent files, and while a license is
 * required, document actions are blocked and closing the window exits the shell. Opening or
 * creating a document goes through the active workspace when there is one, and otherwise closes
 * the form and hands the request to the client.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Core;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;
using Quaratia.Platform.WindowlessControls;
using Quaratia.ThreadSafeUICollections;
using Quaratia.Utilities;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using PointD = global::Quaratia.Geometry.Vector2D;
using PaintEventArgs = global::N7s.v7P;
using TextHelper = global::MelsaVan.StringExtensions;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;
using Theme = global::Quaratia.RP.Core.Theme;
using StackPanel = global::Quaratia.Platform.StackPanel;

namespace Quaratia.Client
{
    using RectD = global::Geometry.Rect;
    using SizeD = global::Geometry.Size2D;
    public class WelcomeForm : WindowlessForm
    {
	public static readonly SizeD kBackgroundImageSize = new SizeD(740d, 524d);
	private static readonly string LicenseRequiredMessage = Localizer.GetString(EncryptedStrings.Get(144170));
	private static readonly string UpdateAvailableMessage = Localizer.GetString(EncryptedStrings.Get(144276));
	private static readonly string ManageLicenseButtonText = Localizer.GetString(EncryptedStrings.Get(144360));
	private static readonly string CheckForUpdateButtonText = Localizer.GetString(EncryptedStrings.Get(144414));

	private bool _requiresLicense;
	private Label _licenseHelpLabel;
	private Label _licenseStatusLabel;
	private Label _messageLabel;
	private CustomButton _newDocumentButton;
	private CustomButton _openDocumentButton;
	private Grid _recentFilesGrid;
	private List<string> _recentFiles;
	private readonly bool _hasRecentFiles;
	private CustomCheckBox _dontShowAgainCheckBox;
	private string _name;
	private bool _ignoreNextActivation;
	private UiTimer _updateTimer;
	public bool IsClosing;
	private ClientApplication _client;
	private StackPanel _licenseStatusPanel;
	private Grid _contentGrid;
	private StackPanel _documentButtonsPanel;
	private Label _licenseMessageLabel;
	private CustomButton _licenseButton;
	private StackPanel _licensePanel;
	/// <summary>
	/// Maps each clickable label made by CreateLinkLabel to the URL that LinkLabel_Click opens for
	/// it.
	/// </summary>
	private readonly Dictionary<Widget, string> _linkUrls = new Dictionary<Widget, string>();
	/// <summary>
	/// Null until the first UpdateLicenseStatus call; kept so later calls can skip rebuilding the
	/// status panel when the status has not changed.
	/// </summary>
	private LicenseStatusMessage? _currentLicenseStatus;
	/// <summary>
	/// Maps each recent-file row to the full path it opens, because the row shows only a shortened
	/// file name.
	/// </summary>
	private Dictionary<StackPanel, string> _recentFileLookup;

	private List<string> RecentFiles
	{
	    get { return _recentFiles; }
	    set { _recentFiles = value; }
	}

	public override string Name
	{
	    get { return _name; }
	    set { _name = value; }
	}

	private void HostWindow_Activated(object sender, EventArgs e)
	{
	    // A one-shot flag: a set flag swallows exactly one activation and is then cleared, so the
	    // following activation refreshes again.
	    if (_ignoreNextActivation)
	    {
		_ignoreNextActivation = false;
		return;
	    }

	    // Each counted activation forces a license refresh and stores the current UTC time in
	    // ticks as the last update time.
	    LicenseStatus.RequestRefresh(true, true);
	    DateTime now = DateTime.UtcNow;
	    Persistence.LastLicenseUpdateTime = now.Ticks;
	}

	public override void Dispose()
	{
	    // Only these two handlers and the client are released here; the license and configuration
	    // handlers are detached in HostWindow_Closing.
	    Persistence.Changed -= Persistence_Changed;
	    GetHostWindow().Closing -= HostWindow_Closing;
	    GetHostWindow().Activated -= HostWindow_Activated;
	    Client = null;

	    base.Dispose();
	}

	private void UpdateTimer_Tick(object sender, EventArgs e)
	{
	    LicenseStatus.RequestRefresh(true, true);
	    DateTime now = DateTime.UtcNow;
	    Persistence.LastLicenseUpdateTime = now.Ticks;
	}

	private void HostWindow_Closing(object sender, WindowClosingEventArgs e)
	{
	    // Stopped before disposing so no tick fires against a released timer; the field is then
	    // nulled.
	    _updateTimer.Stop();
	    _updateTimer.Dispose();
	    _updateTimer = null;
	    Persistence.Changed -= Persistence_Changed;
	    LicenseStatus.LicenseStatusChanged -= LicenseStatus_LicenseStatusChanged;
	    Configurations.ActiveChanged -= Configurations_ActiveChanged;

	    // Closing the welcome window while no valid license is present ends the whole application
	    // rather than returning to a workspace.
	    if (_requiresLicense)
	    {
		Platform.GetShell().Exit();
	    }

	    IsClosing = true;
	    // HadChanceToActivate is persisted and set on the first pass, so the sign-in prompt can
	    // only appear on the first close and only when nobody is signed in.
	    if (Persistence.HadChanceToActivate)
	    {
		return;
	    }

	    Persistence.HadChanceToActivate = true;
	    if (!LicenseStatus.IsSignedIn())
	    {
		SignInPrompt.Show(false);
	    }
	}

	private ClientApplication Client
	{
	    get { return _client; }
	    set { _client = value; }
	}

	private void InitializeContent()
	{
	    Grid mainGrid = new Grid();
	    mainGrid.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
	    // The side panel sits in a fixed 348-wide first column and the content takes the remaining
	    // width.
	    mainGrid.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(348d, double.MinValue), GridSizing.GridSize.Star };
	    mainGrid.Margin = new Thickness(0d, 0d, 0d, 0d);
	    mainGrid.AddChild(CreateSidePanel(), true);
	    // Must run before CreateContentGrid, which adds _recentFilesGrid directly when there are
	    // recent files.
	    CreateRecentFilesGrid();
	    mainGrid.AddChild(CreateContentGrid(), true);
	    Content = mainGrid;

	    // Subscribed last because UpdateLicenseStatus and the RequiresLicense setter touch
	    // _contentGrid, _licensePanel and _recentFilesGrid, which only exist after the calls
	    // above.
	    LicenseStatus.LicenseStatusChanged += LicenseStatus_LicenseStatusChanged;
	    Configurations.ActiveChanged += Configurations_ActiveChanged;
	}

	private Widget CreateContentGrid()
	{
	    if (!_hasRecentFiles)
	    {
		_contentGrid = new Grid();
		// Three rows: the banner at half the height of the 2x background image, the intro panel
		// taking the remaining space, and an Auto row sized to its content.
		_contentGrid.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(BackgroundImage.Size.Height / 2d, double.MinValue), GridSizing.GridSize.Star, GridSizing.GridSize.Auto };
		_contentGrid.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Star };

		PaintWidget banner = new PaintWidget();
		banner.Paint += Banner_Paint;
		_contentGrid.AddChild(banner, true);

		StackPanel welcomePanel = new StackPanel(true, 0d, true, null);
		welcomePanel.Margin = new Thickness(20d, 20d);
		welcomePanel.LineSpacing = 20d;
		welcomePanel.StretchChildren = true;
		welcomePanel.ClipChildren = false;

		FontInfo headingFont = new FontInfo(global::hOX.TOf.Current.kqah(), 21d);
		headingFont.Bold = true;
		Label headingLabel = new Label(Localizer.GetString(EncryptedStrings.Get(142244)), headingFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		headingLabel.StyleKey = EncryptedStrings.Get(142296);
		welcomePanel.AddChild(headingLabel, true);

		Label introLabel = new Label(Localizer.GetString(EncryptedStrings.Get(142360)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		introLabel.StyleKey = EncryptedStrings.Get(142296);
		welcomePanel.AddChild(introLabel, true);

		_contentGrid.AddChild(welcomePanel, true);
	    }
	    else
	    {
		// With recent files there is no banner: the recent list takes the Star row and the Auto
		// row is left to the buttons panel.
		_contentGrid = new Grid();
		_contentGrid.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto };
		_contentGrid.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
		_contentGrid.AddChild(_recentFilesGrid, true);
	    }

	    CreateDocumentButtonsPanel();
	    // The license panel is built here but not added; the RequiresLicense setter later swaps it
	    // in place of the buttons panel.
	    CreateLicensePanel();
	    // The buttons panel is added last, after the banner and intro or the recent list, so it
	    // follows them in the grid.
	    _contentGrid.AddChild(_documentButtonsPanel, true);
	    return _contentGrid;
	}

	private Widget CreateDocumentButtonsPanel()
	{
	    _documentButtonsPanel = new StackPanel(false, 18d, false, null);
	    _documentButtonsPanel.Margin = new Thickness(16d);
	    RegisterWidget(_documentButtonsPanel);

	    _openDocumentButton = new CustomButton();
	    _openDocumentButton.AutoSize = false;
	    _openDocumentButton.UsesMnemonic = false;
	    _openDocumentButton.Text = Localizer.GetString(EncryptedStrings.Get(142790));
	    _openDocumentButton.CustomDrawType = CustomDrawType.Cancel;
	    _openDocumentButton.ControlSize = ControlSize.Micro;
	    // Size and MinimumSize are equal and AutoSize is off, so both buttons stay 170 by 26
	    // whatever their text length.
	    _openDocumentButton.Size = new SizeD(170d, 26d);
	    _openDocumentButton.MinimumSize = new SizeD(170d, 26d);
	    _openDocumentButton.Click += OpenDocumentButton_Click;

	    _newDocumentButton = new CustomButton();
	    _newDocumentButton.AutoSize = false;
	    _newDocumentButton.UsesMnemonic = false;
	    _newDocumentButton.Text = EncryptedStrings.Get(117386) + Localizer.GetString(EncryptedStrings.Get(142820));
	    _newDocumentButton.CustomDrawType = CustomDrawType.PrimaryButton;
	    _newDocumentButton.ControlSize = ControlSize.Micro;
	    _newDocumentButton.Size = new SizeD(170d, 26d);
	    _newDocumentButton.MinimumSize = new SizeD(170d, 26d);
	    _newDocumentButton.Click += NewDocumentButton_Click;

	    _documentButtonsPanel.SetChildren(new Widget[] { _openDocumentButton, _newDocumentButton });
	    return _documentButtonsPanel;
	}

	private void CreateLicensePanel()
	{
	    // Created off-screen; only the RequiresLicense setter places it into the content grid.
	    _licensePanel = new StackPanel(true, 10d, false, null);
	    _licensePanel.Margin = new Thickness(16d);
	    RegisterWidget(_licensePanel);

	    _licenseMessageLabel = new Label(LicenseRequiredMessage, global::hOX.TOf.Current.uqHr(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
	    _licenseMessageLabel.StyleKey = EncryptedStrings.Get(142840);

	    _licenseButton = new CustomButton();
	    _licenseButton.AutoSize = false;
	    _licenseButton.UsesMnemonic = false;
	    _licenseButton.Text = ManageLicenseButtonText;
	    _licenseButton.CustomDrawType = CustomDrawType.Cancel;
	    _licenseButton.ControlSize = ControlSize.Micro;
	    // The license button is 358 wide, wider than the document buttons, and likewise kept from
	    // shrinking by an equal minimum size.
	    _licenseButton.Size = new SizeD(358d, 26d);
	    _licenseButton.MinimumSize = new SizeD(358d, 26d);
	    _licenseButton.Click += LicenseButton_Click;

	    _licensePanel.SetChildren(new Widget[] { _licenseMessageLabel, _licenseButton });
	}

	private void UpdateLicensePanel(bool updateAvailable)
	{
	    // The button text doubles as the button's mode: LicenseButton_Click compares it with
	    // CheckForUpdateButtonText to choose between checking for updates and managing the
	    // license.
	    if (updateAvailable)
	    {
		_licenseMessageLabel.Text = UpdateAvailableMessage;
		_licenseButton.Text = CheckForUpdateButtonText;
	    }
	    else
	    {
		_licenseMessageLabel.Text = LicenseRequiredMessage;
		_licenseButton.Text = ManageLicenseButtonText;
	    }
	}

	private Widget CreateSidePanel()
	{
	    _licenseStatusPanel = new StackPanel(true, 0d, true, null);

	    // Starts empty; UpdateLicenseStatus fills it with the current status message.
	    _licenseStatusLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
	    _licenseStatusLabel.StyleKey = EncryptedStrings.Get(142840);
	    _licenseStatusLabel.Click += LicenseStatusLabel_Click;

	    _licenseHelpLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
	    _licenseHelpLabel.Margin = new Thickness(0d, 15d, 0d, 3d);
	    _licenseHelpLabel.SetRichText(Localizer.Format(EncryptedStrings.Get(142868), new object[] { EncryptedStrings.Get(143616) }), null, null);

	    _licenseStatusPanel.SetChildren(new Widget[] { _licenseStatusLabel, _licenseHelpLabel });
	    // Persistence changes are routed to Persistence_Changed, which refreshes the license
	    // status for a subset of setting ids.
	    Persistence.Changed += Persistence_Changed;

	    _dontShowAgainCheckBox = new CustomCheckBox(AppConstants.DontShowAgainText, ControlSize.Regular, true, false, false, true);
	    _dontShowAgainCheckBox.ControlContext = ControlContext.WelcomeScreen;
	    _dontShowAgainCheckBox.Margin = new Thickness(0d, 15d, 0d, 0d);
	    _dontShowAgainCheckBox.SelectedChanged += DontShowAgainCheckBox_SelectedChanged;

	    // The logo resource is a 2x bitmap, so halving gives its display size; a 200 by 100 bitmap
	    // would yield a 100 by 50 widget.
	    SizeD logoSize = Resources.quaratia_welcome_logo_2x.Size / 2d;
	    Widget logo = new Widget();
	    logo.MinimumSize = logoSize;
	    logo.Size = logoSize;
	    logo.Paint += Logo_Paint;

	    StackPanel linksPanel = new StackPanel(false, 7d, true, null);
	    Label documentationLink = CreateHyperlinkLabel(Localizer.GetString(EncryptedStrings.Get(143766)), AppConstants.DocumentationUrl + EncryptedStrings.Get(143746));
	    Label forumLink = CreateHyperlinkLabel(Localizer.GetString(EncryptedStrings.Get(143780)), AppConstants.ForumUrl + EncryptedStrings.Get(143746));
	    SeparatorLine linkSeparator = new SeparatorLine(true);
	    linkSeparator.StyleKey = EncryptedStrings.Get(53154);
	    linkSeparator.Padding = 2;
	    linksPanel.SetChildren(new Widget[] { documentationLink, linkSeparator, forumLink });

	    Grid bodyGrid = new Grid();
	    // The status panel takes the Star row so the links and checkbox in the Auto rows sit below
	    // it at their natural height.
	    bodyGrid.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto };
	    bodyGrid.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
	    bodyGrid.Margin = new Thickness(26d, 10d, 23d, 23d);
	    bodyGrid.SetChildren(new Widget[] { _licenseStatusPanel, linksPanel, _dontShowAgainCheckBox });

	    Grid sideGrid = new Grid();
	    // The first row is fixed to the logo's display height so Logo_Paint always has exactly
	    // that space above the body.
	    sideGrid.Rows = new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(logo.Height, double.MinValue), GridSizing.GridSize.Star };
	    sideGrid.Columns = new GridSizing.GridSize[] { GridSizing.GridSize.Star };
	    sideGrid.Name = EncryptedStrings.Get(143818);
	    sideGrid.SetChildren(new Widget[] { logo, bodyGrid });
	    return sideGrid;
	}

	private void LicenseStatusLabel_Click(object sender, ClickEventArgs e)
	{
	    // In beta configurations the status label is not clickable; otherwise it triggers the same
	    // manage-license command as the license button.
	    if (Configurations.IsBeta) { return; }

	    Client.GetCommands().ManageLicenseKey.Info.Value = true;
	}

	private void SignIn_Click(object sender, ClickEventArgs e)
	{
	    Client.GetCommands().SignInValdeRo.Info.Value = true;
	}

	private BitmapResource BackgroundImage => Resources.welcome_banner_no_recent_2x;

	private void Logo_Paint(object sender, PaintEventArgs e)
	{
	    DrawingContext context = e.OqSN();
	    SizeD logoSize = Resources.quaratia_welcome_logo_2x.Size / 2d;
	    // Drawn at half the 2x bitmap size from the origin, matching the widget size set in
	    // CreateSidePanel.
	    context.DrawImage(Resources.quaratia_welcome_logo_2x, new RectD(PointD.Zero, logoSize));

	    string productName = Configurations.AppendVersion(true, false);
	    FontInfo productFont = new FontInfo(global::hOX.TOf.Current.kqah(), 22.5);
	    // Each text is measured first so its draw rectangle matches the text size; the product
	    // name is placed at (130, 40) and the edition two pixels further right at (132, 80).
	    SizeD productNameSize = Platform.MeasureText(productName, productFont, LineHeightOptions.Default, 10000d, true);
	    context.DrawText(productName, productFont, ThemeColors.GetCurrent().GetTextColor(), new RectD(130d, 40d, productNameSize));

	    string editionText = GetEditionText();
	    SizeD editionSize = Platform.MeasureText(editionText, global::hOX.TOf.Current.BqaN(), LineHeightOptions.Default, 10000d, true);
	    context.DrawText(editionText, global::hOX.TOf.Current.BqaN(), ThemeColors.GetCurrent().GetTextColor(), new RectD(132d, 80d, editionSize));
	}

	private void Banner_Paint(object sender, PaintEventArgs e)
	{
	    // The banner also draws the 2x image at half size from the origin, matching the row height
	    // chosen in CreateContentGrid.
	    e.OqSN().YFQM(BackgroundImage, new RectD(PointD.Zero, BackgroundImage.Size / 2d));
	}

	private void OpenLastDocument_Click(object sender, ClickEventArgs e)
	{
	    // Document opening is blocked while a license is required.
	    if (RequiresLicense) { return; }

	    OpenDocument(Platform.GetLauncher().GetLastFileName());
	}

	private void LinkLabel_Click(object sender, ClickEventArgs e)
	{
	    // Only labels registered by CreateLinkLabel with isLink true have an entry here.
	    string url = _linkUrls[(Widget)sender];
	    Platform.GetShell().OpenUrl(url);
	}

	private void LicenseStatus_LicenseStatusChanged(object sender, EventArgs e)
	{
	    UpdateLicenseStatus();
	}

	private void Configurations_ActiveChanged(object sender, EventArgs e)
	{
	    UpdateTitle();
	}

	private void UpdateTitle()
	{
	    GetHostWindow().Title = Localizer.Format(EncryptedStrings.Get(143886), new object[] { Configurations.AppendVersion(true, false) });
	}

	private void Persistence_Changed(object sender, PersistenceChangedEventArgs e)
	{
	    int? settingId = e.GetSettingId();
	    // A missing setting id or id 0 refreshes the license status; every other id is ignored, so
	    // unrelated setting changes leave the panel alone.
	    if (!settingId.HasValue || settingId.Value == 0)
	    {
		UpdateLicenseStatus();
	    }
	}

	private Label CreateLinkLabel(string text, string url, string toolTip = "", bool isLink = true, double? fontSize = null)
	{
	    // Without an explicit size the font uses the same default size the recent-file rows pass
	    // in explicitly.
	    FontInfo font = new FontInfo(global::hOX.TOf.Current.kqah(), fontSize ?? global::hOX.TOf.Current.dqaa());
	    Label label = new Label(text, font, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
	    label.ToolTip = toolTip;

	    // Non-link labels get no hand cursor, no URL entry and no click handler, so a click on
	    // them reaches the enclosing widget, as the recent-file rows rely on.
	    if (isLink)
	    {
		label.Cursor = CursorProvider.Hand();
		_linkUrls[label] = url;
		label.Click += LinkLabel_Click;
	    }

	    return label;
	}

	private void DontShowAgainCheckBox_SelectedChanged(object sender, EventArgs e)
	{
	    // The stored flag is the inverse of the checkbox: checked means the welcome screen is not
	    // shown again.
	    Persistence.SetShowWelcomeScreen(!_dontShowAgainCheckBox.Selected);
	}

	public bool RequiresLicense
	{
	    get { return _requiresLicense; }
	    set
	    {
		// Layout changes only happen on an actual change, which keeps ReplaceChild from being
		// asked to swap a panel that is already out of the grid.
		if (_requiresLicense != value)
		{
		    _requiresLicense = value;

		    if (!_requiresLicense)
		    {
			_contentGrid.ReplaceChild(_licensePanel, _documentButtonsPanel);
		    }
		    else
		    {
			_contentGrid.ReplaceChild(_documentButtonsPanel, _licensePanel);
		    }

		    // Recent files are hidden while a license is required, matching the guard in
		    // RecentFile_Click.
		    _recentFilesGrid.Visible = !RequiresLicense;
		}

		// Forwarded to the client on every assignment, even when the value is unchanged.
		Client.SetRequiresLicense(value);
	    }
	}

	private void UpdateLicenseStatus()
	{
	    // Set first so the panel swap is done before the status text and license panel texts are
	    // refreshed.
	    RequiresLicense = !LicenseStatus.HasValidLicense();

	    LicenseStatusMessage? previousStatus = _currentLicenseStatus;
	    _currentLicenseStatus = LicenseStatus.GetLicenseStatus(out string message, out bool isEvaluation, out bool isExpired, out bool isFree, out bool canManageLicense, out bool isTeam, out bool checkForUpdates);
	    // The status message and width are applied on every call, even when the status value is
	    // unchanged.
	    _licenseStatusLabel.SetWrappedText(message);
	    _licenseStatusLabel.Width = 302d;

	    // An unchanged status, including null on both sides, skips the panel rebuild and the
	    // license panel update below.
	    if (previousStatus == _currentLicenseStatus)
	    {
		return;
	    }

	    // The status is a flag set, so UpdateAvailable is tested with a bitwise AND; it counts
	    // only when the status call also reports checkForUpdates as true.
	    bool updateAvailable = checkForUpdates && _currentLicenseStatus.HasValue
		&& (_currentLicenseStatus.Value & LicenseStatusMessage.UpdateAvailable) == LicenseStatusMessage.UpdateAvailable;

	    // The status panel is cleared and refilled with the same two labels, with the status
	    // label's margin reset to empty.
	    _licenseStatusPanel.ClearChildren();
	    _licenseStatusLabel.Margin = Thickness.Empty;
	    _licenseStatusPanel.SetChildren(new Widget[] { _licenseStatusLabel, _licenseHelpLabel });

	    // The license panel texts only matter while that panel is shown, so they are updated only
	    // when a license is required.
	    if (RequiresLicense)
	    {
		UpdateLicensePanel(updateAvailable);
	    }
	}

	private static string GetEditionText()
	{
	    if (Configurations.IsBeta)
	    {
		// Beta builds show a localized label in place of the edition string; both forms end with
		// the same separator and AppConstants.Version.
		return Localizer.GetString(EncryptedStrings.Get(143928)) + EncryptedStrings.Get(3272) + AppConstants.Version;
	    }

	    return Configurations.GetEditionVersionString() + EncryptedStrings.Get(3272) + AppConstants.Version;
	}

	private static void HomeLink_Clicked(object sender, object e)
	{
	    Platform.GetShell().OpenUrl(AppConstants.HomeUrl + EncryptedStrings.Get(143746));
	}

	private static void ReleaseNotesLink_Clicked(object sender, object e)
	{
	    Platform.GetShell().OpenUrl(AppConstants.ReleaseNotesUrl);
	}

	private void LicenseButton_Click(object sender, EventArgs e)
	{
	    // The mode is read back from the text written by UpdateLicensePanel, so those two methods
	    // must use the same strings.
	    if (_licenseButton.Text == CheckForUpdateButtonText)
	    {
		Client.GetCommands().CheckForUpdate.Fire();
		return;
	    }

	    Client.GetCommands().ManageLicenseKey.Info.Value = true;
	}

	private static SeparatorLine CreateSeparator()
	{
	    SeparatorLine separator = new SeparatorLine(false);
	    separator.StyleKey = EncryptedStrings.Get(143940);
	    return separator;
	}

	private static SeparatorLine CreateRowSeparator()
	{
	    SeparatorLine separator = new SeparatorLine(false);
	    separator.StyleKey = EncryptedStrings.Get(144018);
	    // Row separators are fixed at one pixel high so they do not take up space in the 26-high
	    // rows.
	    separator.FixedHeight = 1d;
	    return separator;
	}

	private void CreateRecentFilesGrid()
	{
	    _recentFilesGrid = new Grid(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star }, new GridSizing.GridSize[] { GridSizing.GridSize.Star });

	    Label headerLabel = new Label(Localizer.GetString(EncryptedStrings.Get(144098)), global::hOX.TOf.Current.YqaX(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
	    headerLabel.Margin = new Thickness(14d, 10d);

	    ScrollListPanel recentList = new ScrollListPanel();
	    recentList.VerticalScroll = true;
	    recentList.AutoHideScrollBars = true;
	    recentList.HorizontalScroll = false;
	    recentList.ShowBorder = false;
	    recentList.Selectable = false;
	    recentList.ContentPadding = Thickness.Empty;
	    recentList.ScrollBarMargin = Thickness.Empty;

	    _recentFilesGrid.SetChildren(new Widget[] { headerLabel, recentList });
	    // A separator goes before the first row and after each row, so N recent files give N+1
	    // separators.
	    recentList.Add(CreateRowSeparator());

	    _recentFileLookup = new Dictionary<StackPanel, string>();
	    foreach (string fileName in RecentFiles)
	    {
		// Each row gets its own dictionary entry keyed by the new row, so a path listed twice
		// still gives two distinct rows.
		StackPanel row = new StackPanel(false, 0d, true, null);
		row.FixedHeight = 26d;
		row.Click += RecentFile_Click;
		_recentFileLookup.Add(row, fileName);

		// The extension is lowercased here so CreateFileIcon can compare it case-sensitively.
		Widget icon = CreateFileIcon(FileHelper.Extension(fileName).ToLower());
		// The shown name is the file name passed through TextHelper.Truncate with a limit of 45,
		// and the label is made without link behaviour so clicks reach the row.
		Label nameLabel = CreateLinkLabel(TextHelper.Truncate(FileHelper.FileName(fileName, false), 45, true), fileName, "", false, global::hOX.TOf.Current.dqaa());
		row.SetChildren(new Widget[] { icon, nameLabel });

		recentList.Add(row);
		recentList.Add(CreateRowSeparator());
	    }
	}

	private Widget CreateFileIcon(string extension)
	{
	    Widget icon = new Widget();
	    icon.FixedHeight = 16d;
	    icon.FixedWidth = 16d;
	    icon.Margin = new Thickness(16d, 6d, 6d, 0d);

	    // An extension matching none of the branches gets no paint handler, leaving a blank 16 by
	    // 16 widget that keeps the names aligned.
	    if (extension == EncryptedStrings.Get(10384))
	    {
		icon.Paint += RpLibFileIcon_Paint;
	    }
	    else if (extension == EncryptedStrings.Get(144132) || extension == EncryptedStrings.Get(10400))
	    {
		icon.Paint += TeamLibFileIcon_Paint;
	    }
	    else if (extension == EncryptedStrings.Get(10366) || extension == EncryptedStrings.Get(144154))
	    {
		icon.Paint += TeamFileIcon_Paint;
	    }
	    else if (extension == EncryptedStrings.Get(8480))
	    {
		icon.Paint += RpFileIcon_Paint;
	    }

	    return icon;
	}

	private void RpFileIcon_Paint(object sender, PaintEventArgs e)
	{
	    e.OqSN().YFQM(Resources.rp_file_icon, PointD.Zero);
	}

	private void TeamFileIcon_Paint(object sender, PaintEventArgs e)
	{
	    e.OqSN().YFQM(Resources.team_file_icon, PointD.Zero);
	}

	private void RpLibFileIcon_Paint(object sender, PaintEventArgs e)
	{
	    e.OqSN().YFQM(Resources.rp_lib_file_icon, PointD.Zero);
	}

	private void TeamLibFileIcon_Paint(object sender, PaintEventArgs e)
	{
	    e.OqSN().YFQM(Resources.team_lib_file_icon, PointD.Zero);
	}

	private void RecentFile_Click(object sender, ClickEventArgs e)
	{
	    // Clicks are ignored while a license is required, as with the other document actions.
	    if (!RequiresLicense)
	    {
		OpenDocument(_recentFileLookup[(StackPanel)sender]);
	    }
	}

	private void OpenDocument(string fileName)
	{
	    // With an active workspace the document is opened there and the form closes only if that
	    // succeeds, so a failed open leaves the welcome screen up.
	    if (Client.GetActiveWorkspace() != null)
	    {
		if (Client.GetActiveWorkspace().TryOpenDocument(fileName))
		{
		    Close();
		}
		return;
	    }

	    // Without a workspace the form is closed before the client opens the document.
	    Close();
	    Client.OpenDocument(fileName, false);
	}

	private void NewDocumentButton_Click(object sender, EventArgs e)
	{
	    CreateDocument(DesignDocumentType.Standard);
	}

	private void CreateDocument(DesignDocumentType documentType)
	{
	    // Follows the same pattern as OpenDocument(string): use the workspace if there is one and
	    // close only on success, otherwise close and let the client create it.
	    if (Client.GetActiveWorkspace() != null)
	    {
		if (Client.GetActiveWorkspace().TryCreateDocument(documentType))
		{
		    Close();
		}
		return;
	    }

	    Close();
	    Client.CreateDocument(documentType, false);
	}

	public void Close()
	{
	    GetHostWindow().Close();
	}

	protected internal override void OnKeyDown(KeyEventArgs e)
	{
	    AxKeys key = e.KeyCode;

	    // Enter without Alt runs the screen's main action: the license button while a license is
	    // required, otherwise new document.
	    if (key == AxKeys.Enter && !e.Alt)
	    {
		if (RequiresLicense)
		{
		    LicenseButton_Click(null, EventArgs.Empty);
		}
		else
		{
		    NewDocumentButton_Click(null, EventArgs.Empty);
		}
		e.Handled = true;
	    }
	    else if (key == AxKeys.Escape && !e.Alt)
	    {
		Close();
		e.Handled = true;
	    }

	    // The base handler runs for every key, including ones marked handled above.
	    base.OnKeyDown(e);
	}

	private void OpenDocumentButton_Click(object sender, ClickEventArgs e)
	{
	    OpenDocument();
	}

	private void OpenDocument()
	{
	    OpenFileDialog dialog = new OpenFileDialog();

	    // Filters are label and pattern pairs; the team project filter is offered only when the
	    // active configuration allows team projects, and the all-documents filter changes with it.
	    if (Configurations.Active.AllowTeamProjects)
	    {
		dialog.SetFilters(new string[]
		{
		    Localizer.GetString(EncryptedStrings.Get(23112)), FileHelper.AllDocumentsFilter,
		    Localizer.GetString(EncryptedStrings.Get(9026)), FileHelper.PrototypeFilter,
		    Localizer.GetString(EncryptedStrings.Get(23152)), FileHelper.TeamProjectFilter,
		    Localizer.GetString(EncryptedStrings.Get(23192)), FileHelper.LibraryFilter,
		    Localizer.GetString(EncryptedStrings.Get(23240)), FileHelper.AllFilesFilter
		});
	    }
	    else
	    {
		dialog.SetFilters(new string[]
		{
		    Localizer.GetString(EncryptedStrings.Get(23112)), FileHelper.AllLocalDocumentsFilter,
		    Localizer.GetString(EncryptedStrings.Get(9026)), FileHelper.PrototypeFilter,
		    Localizer.GetString(EncryptedStrings.Get(23152)), FileHelper.LibraryFilter,
		    Localizer.GetString(EncryptedStrings.Get(23240)), FileHelper.AllFilesFilter
		});
	    }

	    // Anything other than OK, such as a cancelled dialog, returns without opening anything.
	    if (Platform.GetShell().ShowOpenFileDialog(dialog) != AxDialogResult.OK)
	    {
		return;
	    }

	    OpenDocument(dialog.FileName);
	}

	internal static Label CreateHyperlinkLabel(object text, object url)
	{
	    Label label = new Label("", global::hOX.TOf.Current.uqHr(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
	    // Builds rich-text markup around the URL and text; both object arguments are cast to
	    // string, and these labels do not use _linkUrls or LinkLabel_Click.
	    label.SetRichText(EncryptedStrings.Get(144440) + (string)url + EncryptedStrings.Get(83206) + (string)text + EncryptedStrings.Get(144450), null, null);
	    return label;
	}
    }
}
