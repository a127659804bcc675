/*
 * Presents a publish dialog whose header drop-down chooses a target: index 0 is bound to the first
 * stored login, index 1 is local export, later entries are extra servers, and a trailing entry
 * opens server management. The dialog shows the panel that matches the target and publish type. On
 * an OK close it does one of three things: validates and prepares a local folder, hands off to
 * team publishing, or saves a temporary copy of the document and posts it with login and prototype
 * parameters to the selected login's host. loginsByIndex ties drop-down positions to logins, and
 * SelectedLogin, the prototype browser and the close handler all read through it. The ShowPanel
 * override keeps the split button's publish type in step with whichever panel is visible. In team
 * mode a timer and login-change events re-query auto-gen info asynchronously. The result is
 * marshalled back through the shell, and it switches between the two team panels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Quaratia.International;
using Localizer = Quaratia.Localization.Localizer;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Storage.RevisionTracking;
using Quaratia.Platform.WindowlessControls;
using Newtonsoft.Json;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;

namespace Quaratia.Client.UI.Dialogs
{
    /// <summary>
    /// The publish dialog.
    /// </summary>
    public sealed class PublishDialog : QReferenceDialog, IPublishDialog
    {
        /// <summary>
        /// Characters that CreatePrototype rejects in a prototype name. The first one found becomes
        /// the argument of the error message, and nothing is posted.
        /// </summary>
        private static readonly char[] ForbiddenCharacters = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// Set when the caller forces the dialog open expanded. In that case Expand and Collapse
        /// leave the user's saved expansion preference untouched.
        /// </summary>
        private readonly bool expanded;
        /// <summary>
        /// Fixed in the constructor. It chooses the initial panel and, when Local, keeps later
        /// rebuilds of the target list in export-only mode.
        /// </summary>
        private PublishType publishType;
        private CreatePrototypePanel createPanel;
        private UpdatePrototypePanel updatePanel;
        private OverwritePrototypePanel overwritePanel;
        private LocalPublishPanel localPanel;
        private TeamAutoGenPanel teamAutoGenPanel;
        private TeamPublishPanel teamPanel;
        private DropDownList targetDropDown;
        /// <summary>
        /// Two-way map from drop-down index to login. Key 0 holds logins[0] and keys 2 onward hold
        /// logins[1..]. The local entry (index 1) and the manage entry have no login, so
        /// SelectedLogin is null there.
        /// </summary>
        private readonly BiDictionary<int, Login> loginsByIndex = new BiDictionary<int, Login>();
        /// <summary>
        /// Stays -1 unless multiple servers are allowed. Then it holds the index of the trailing
        /// manage entry.
        /// </summary>
        private int manageIndex = -1;
        /// <summary>
        /// Index restored when the manage entry is picked, so that entry never stays selected.
        /// </summary>
        private int lastSelectedIndex;
        /// <summary>
        /// Re-entrancy guard. OnTargetSelectionChanged and ManageServers set SelectedIndex
        /// themselves, and without this flag each of those assignments would run the handler again.
        /// </summary>
        private bool isChangingSelection;
        /// <summary>
        /// Only created in team mode with a live connection. OnDialogClosing stops and disposes it.
        /// </summary>
        private readonly TimerHelper networkChangedTimer;
        private bool isSharedAutoGen;
        /// <summary>
        /// Configuration seen last, so repeated ActiveChanged events for the same configuration are
        /// ignored.
        /// </summary>
        private InterfaceConfiguration lastConfiguration;
        private ActionButton localButton;
        private PublishSplitButton publishButton;
        private PagesSettingsPanel pagesSettingsPanel;
        private NotesSettingsPanel notesSettingsPanel;
        private InteractionsSettingsPanel interactionsSettingsPanel;
        private MoreSettingsPanel moreSettingsPanel;
        /// <summary>
        /// Prototype id captured at construction. PrototypeId returns it for Update publishes even
        /// if the document settings change later.
        /// </summary>
        private readonly string documentPrototypeId;
        private string folderPath;
        private Popup notificationPopup;
        /// <summary>
        /// True once the prototype browser was initialized for the current login.
        /// UpdatePrototypeBrowser clears it whenever the login may have changed.
        /// </summary>
        private bool loginChecked;
        private readonly PrototypeBrowser prototypeBrowser;

        protected override string LocTypeName
        {
            get { return StringTable.Get(28190); }
        }

        #region Constructors

        /// <summary>
        /// Initialize PublishDialog.
        /// </summary>
        public PublishDialog(Publisher publisher, Guid windowId, bool exportOnly, bool expanded) : base(publisher, windowId, true, 0d)
        {
            this.expanded = expanded;
            Window.Resizable = false;
            Window.Title = Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(147682));
            lastConfiguration = Configurations.Active;
            documentPrototypeId = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId;
            // Example: exportOnly gives Local. Otherwise a document with a prototype id gives
            // Update, and one without gives Initial.
            publishType = exportOnly ? PublishType.Local : (documentPrototypeId.HasText() ? PublishType.Update : PublishType.Initial);

            CloudService.Initialize();
            // The buttons must exist before any ShowPanel call in this constructor, because the
            // ShowPanel override writes publishButton.PublishType.
            CreatePublishButtons(documentPrototypeId.HasText());

            prototypeBrowser = new PrototypeBrowser();
            prototypeBrowser.ItemSelected += OnPrototypeBrowserItemSelected;

            targetDropDown = new DropDownList
            {
                IsEditable = false,
                ShowBorder = true,
                Context = ControlContext.PublishDialog,
                ControlSize = ControlSize.RegularDoubleTall,
                Padding = new Thickness(5d, 5d, 25d, 5d),
                Trimming = AxStringTrimming.EllipsisCharacter
            };
            // Attached before InitTargets, so its final SelectedIndex assignment can run this
            // handler and show the first panel.
            targetDropDown.SelectedIndexChanged += OnTargetSelectionChanged;
            SetHeaderControl(targetDropDown);
            AddDisposables(new IDisposable[] { prototypeBrowser, targetDropDown });

            InitTargets(exportOnly);

            if (IsTeam)
            {
                TeamConnection connection = hdw.Xdn.kxd().PCAU().Team.cvWj();

                if (connection != null)
                {
                    // The first element of the returned tuple is discarded. Only the auto-gen URL
                    // and the user-only flag are used here.
                    var (_, autoGenUrl, isUserOnly) = hdw.Xdn.kxd().PCAU().Team.dvsV();

                    AutoGenInfo autoGenInfo = new AutoGenInfo();
                    autoGenInfo.AutoGenUrl = autoGenUrl;
                    autoGenInfo.IsUserOnly = isUserOnly;

                    SetupAutoGenInfo(autoGenInfo);
                    // Starts an asynchronous refresh of the auto-gen info. It may later override
                    // the values just applied from the team settings.
                    CheckAutoGen(connection);

                    // Re-runs the auto-gen check every 10000 ms while the dialog is open, so a
                    // change on the server side can switch the team panel.
                    networkChangedTimer = PlatformServices.CreateTimer(10000d, true, OnNetworkChangedTimerTick, StringTable.Get(147716), true);

                    teamPanel.ProjectId = hdw.Xdn.kxd().PCAU().Team.cvWj().ProjectId;
                    teamAutoGenPanel.ProjectId = hdw.Xdn.kxd().PCAU().Team.cvWj().ProjectId;
                }
            }

            ContentReset += OnContentReset;
            RegisterEvents();

            // For Update, the prototype is loaded from the selected login and the update panel is
            // shown explicitly. This wins over whatever the selection handler chose.
            if (publishType == PublishType.Update)
            {
                updatePanel.Prototype = SelectedLogin.GetPrototype(PrototypeId);
                ShowPanel(updatePanel);
            }

            // Expansion waits until the window is shown.
            Window.Shown += OnWindowShown;
        }
        #endregion

        private void OnWindowShown(object sender, EventArgs e)
        {
            // Expands when either the saved preference or the constructor flag asks for it.
            if (ClientSettings.PublishDialogExpanded || expanded)
            {
                Expand(true);
            }
        }

        protected override void Expand(bool center = false)
        {
            base.Expand(center);
            // Only a user-driven expansion is persisted. A forced expansion leaves the stored
            // preference alone.
            if (!expanded)
            {
                ClientSettings.PublishDialogExpanded = true;
            }
        }

        protected override void Collapse()
        {
            base.Collapse();
            // Mirrors Expand: collapsing records the preference only when expansion was not
            // forced.
            if (!expanded)
            {
                ClientSettings.PublishDialogExpanded = false;
            }
        }

        /// <summary>
        /// The publish configuration shown in the dialog.
        /// </summary>
        public PublishConfiguration PublishConfig { get; private set; }

        protected override void LoadConfiguration(BaseConfiguration configuration)
        {
            var publishConfiguration = (PublishConfiguration)configuration;
            // An existing configuration is reset before being replaced. The first load skips the
            // reset.
            if (PublishConfig != null)
            {
                ResetSettings();
            }

            PublishConfig = publishConfiguration;
            // Every settings panel and the local panel read from the same PublishConfig instance.
            // ValidateLocalLocation later writes back into it.
            pagesSettingsPanel.LoadConfiguration(PublishConfig);
            notesSettingsPanel.LoadConfiguration(PublishConfig);
            interactionsSettingsPanel.LoadConfiguration(PublishConfig);
            moreSettingsPanel.LoadConfiguration(PublishConfig);
            localPanel.LoadConfiguration(PublishConfig);
        }

        /// <summary>
        /// Rebuilds the items and the index map. Example with logins [A, B, C] and multiple servers
        /// allowed: items are [first entry, local, B, C, manage], the map is {0:A, 2:B, 3:C} and
        /// manageIndex is 4. Without multiple servers only the first two items exist. It needs at
        /// least one stored login, since logins[0] is read unconditionally.
        /// </summary>
        private void InitTargets(bool exportOnly)
        {
            loginsByIndex.Clear();
            var items = new List<string>();

            bool allowMultipleServers = Configurations.Active.AllowMultipleServers;
            List<Login> logins = LoginStore.GetLogins().ToList();
            items.Add(Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(147788)));
            // The first item is always bound to the first stored login, whatever its host.
            loginsByIndex.Add(0, logins[0]);
            items.Add(StringTable.Get(147836));

            if (allowMultipleServers)
            {
                // Starts at 1 because logins[0] already sits at index 0. Index i maps to item i +
                // 1 because the local entry occupies index 1.
                for (int i = 1; i < logins.Count; i++)
                {
                    items.Add(FormatLoginName(logins[i]));
                    loginsByIndex.Add(i + 1, logins[i]);
                }

                items.Add(StringTable.Get(147870));
                manageIndex = items.IndexOf(StringTable.Get(147870));
            }

            targetDropDown.SetItems(items);

            Login lastUsedLogin = GetLastUsedLogin();
            int lastUsedIndex = GetLoginIndex(lastUsedLogin);
            // Export-only selects the local entry. Otherwise the last used login's index is
            // selected, and a missing login (-1) or the first login (0) both fall back to index 0.
            targetDropDown.SelectedIndex = exportOnly ? items.IndexOf(StringTable.Get(147836)) : (lastUsedIndex <= 0 ? 0 : lastUsedIndex);
        }

        /// <summary>
        /// Resolves the last used login in priority order: the stored id, then the stored host,
        /// then the stored address, then the team connection's login, then the store default. The
        /// team login is fetched first but only used when the three stored lookups all return null.
        /// </summary>
        private Login GetLastUsedLogin()
        {
            Login teamLogin = null;
            var team = hdw.Xdn.kxd().PCAU().Team;
            if (team != null)
            {
                TeamConnection connection = team.cvWj();
                if (connection != null)
                {
                    teamLogin = connection.GetLogin();
                }
            }

            var settings = hdw.Xdn.kxd().PCAU().DocumentSettings;
            Login loginById = settings.LastUsedLoginId != Guid.Empty ? LoginStore.FindById(settings.LastUsedLoginId) : null;
            // The host and address lookups differ only in the second flag passed to
            // LoginStore.Find. Empty settings skip the lookup entirely.
            Login loginByHost = settings.LastUsedPublishHost.HasNoText() ? null : LoginStore.Find(settings.LastUsedPublishHost, false, false);
            Login loginByAddress = settings.LastUsedPublishAddress.HasNoText() ? null : LoginStore.Find(settings.LastUsedPublishAddress, true, false);

            return loginById ?? loginByHost ?? loginByAddress ?? teamLogin ?? LoginStore.GetDefault();
        }

        private int GetLoginIndex(Login lastUsedLogin)
        {
            // A login matches only when Host, Email and Token are all equal, so the same host with
            // another account is treated as a different entry.
            KeyValuePair<int, Login> match = loginsByIndex.FirstOrDefault(pair =>
                pair.Value.Host == lastUsedLogin.Host && pair.Value.Email == lastUsedLogin.Email && pair.Value.Token == lastUsedLogin.Token);

            // When nothing matches, FirstOrDefault yields a default pair whose Value is null, and
            // that is reported as -1.
            if (match.Value != null)
            {
                return match.Key;
            }

            return -1;
        }

        private static string FormatLoginName(Login login)
        {
            string name;
            try
            {
                // Keeps just the host part of an absolute URI. A value that Uri cannot parse falls
                // to the catch and is shown raw.
                name = new Uri(login.Host).Host;
            }
            catch
            {
                name = login.Host;
            }

            // The email is appended after a separator only when it has visible text.
            if (!string.IsNullOrWhiteSpace(login.Email))
            {
                name = string.Concat(name, StringTable.Get(34912), login.Email);
            }

            return name;
        }

        /// <summary>
        /// The login of the selected publish target.
        /// </summary>
        public Login SelectedLogin
        {
            // Indexes with no mapped login, such as the local entry or the manage entry, give
            // null.
            get { return loginsByIndex.GetValueOrDefault(targetDropDown.SelectedIndex, null); }
            // Reverse lookup from login to index. Selecting it triggers the usual selection
            // handling.
            set { targetDropDown.SelectedIndex = loginsByIndex.GetKeyFromValue(value); }
        }

        private bool IsLocalPanelShown
        {
            get { return CurrentPanel == localPanel; }
        }

        /// <summary>
        /// Decides which panel follows a target change. Index 1 shows the local panel, and the
        /// manage index opens server management. Any other index shows the update panel when the
        /// document has a prototype, the create panel outside team mode, and otherwise the team
        /// panel variant chosen by the shared auto-gen flag.
        /// </summary>
        private void OnTargetSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChangingSelection)
            {
                return;
            }

            isChangingSelection = true;
            int previousIndex = lastSelectedIndex;
            int index = targetDropDown.SelectedIndex;

            if (index == 1)
            {
                ShowPanel(localPanel);
            }
            else if (index == manageIndex)
            {
                // Reverts to the previous target before the management dialog opens. The guard
                // flag stops this assignment from re-entering the handler.
                targetDropDown.SelectedIndex = previousIndex;
                targetDropDown.CloseDropDown();
                // After a successful management session, ManageServers has already selected the
                // last login, so that index is recorded. Otherwise the previous index is kept.
                index = ManageServers() ? targetDropDown.SelectedIndex : previousIndex;
            }
            else
            {
                bool hasPrototype = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId.HasText();
                Qw3.kwG teamTargetPanel = IsSharedAutoGen ? (Qw3.kwG)teamAutoGenPanel : teamPanel;

                if (hasPrototype)
                {
                    ShowPanel(updatePanel);
                }
                else if (!IsTeam)
                {
                    ShowPanel(createPanel);
                }
                else
                {
                    ShowPanel(teamTargetPanel);
                }
            }

            // The local panel gets the plain action button. Every other panel gets the split
            // button, re-enabled even if a panel had disabled it.
            if (IsLocalPanelShown)
            {
                SetPublishButton(localButton);
            }
            else
            {
                SetPublishButton(publishButton);
                publishButton.Enabled = true;
            }

            // Recorded only after any restore above, so the next manage request can return here.
            lastSelectedIndex = index;
            isChangingSelection = false;
            // Points the browser at the new login and forces a fresh initialization on the next
            // browse.
            UpdatePrototypeBrowser();
            Content.Focus();
        }

        /// <summary>
        /// The publish type of the panel currently shown.
        /// </summary>
        public PublishType CurrentPublishType
        {
            // Assumes the current panel derives from PublishPanel. Every panel this dialog shows
            // is created in CreatePanels.
            get { return ((PublishPanel)CurrentPanel).PublishType; }
        }

        /// <summary>
        /// Returns true only when the management dialog closes with OK. Then the target list is
        /// rebuilt from the store and the login with the last map key is selected.
        /// </summary>
        private bool ManageServers()
        {
            if (new ManageServersDialog().ShowDialog() == AxDialogResult.OK)
            {
                InitTargets(false);
                UpdatePrototypeBrowser();
                targetDropDown.SelectedIndex = loginsByIndex.Last().Key;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Timer callback. It does nothing outside team mode or without a connection, and otherwise
        /// re-queries auto-gen info.
        /// </summary>
        private void OnNetworkChangedTimerTick(object sender, EventArgs e)
        {
            if (!IsTeam)
            {
                return;
            }

            TeamConnection connection = hdw.Xdn.kxd().PCAU().Team.cvWj();
            if (connection != null)
            {
                CheckAutoGen(connection);
            }
        }

        /// <summary>
        /// Reacts only to changes of the login that the current team connection uses. Changes to
        /// other logins are ignored.
        /// </summary>
        private void OnLoginChanged(object sender, LoginChangedEventArgs e)
        {
            if (!IsTeam)
            {
                return;
            }

            TeamConnection connection = hdw.Xdn.kxd().PCAU().Team.cvWj();
            if (connection == null)
            {
                return;
            }

            Login login = connection.GetLogin();
            if (login == null)
            {
                return;
            }

            if (e.LoginId == login.Id)
            {
                CheckAutoGen(connection);
            }
        }

        /// <summary>
        /// Builds a fresh configuration from the factory and carries over only the name, file
        /// location flags and open-after-publish setting. Every other field takes whatever
        /// ConfigurationFactory.Create produces.
        /// </summary>
        public override void SaveConfiguration()
        {
            string name = PublishConfig.Name;
            string fileLocation = PublishConfig.FileLocation;
            bool hasFileLocation = PublishConfig.HasFileLocation;
            bool useFileLocation = PublishConfig.UseFileLocation;
            bool openAfterPublish = PublishConfig.OpenAfterPublish;

            var configuration = (PublishConfiguration)ConfigurationFactory.Create(hdw.Xdn.kxd(), Configuration.PackageId);
            configuration.FileLocation = fileLocation;
            configuration.HasFileLocation = hasFileLocation;
            configuration.UseFileLocation = useFileLocation;
            configuration.Name = name;
            configuration.OpenAfterPublish = openAfterPublish;
            Configuration = configuration;
        }

        /// <summary>
        /// Setting this also forwards the value to the local panel, which keeps the panel's state
        /// in step with the dialog's.
        /// </summary>
        public override bool SaveInFile
        {
            get { return base.SaveInFile; }
            set
            {
                base.SaveInFile = value;
                localPanel.SaveInFile = value;
            }
        }

        /// <summary>
        /// Fire-and-forget query. A null task is ignored, and any exception thrown while starting
        /// it is swallowed, so auto-gen state simply stays unchanged. The result arrives through
        /// OnAutoGenInfoLoaded.
        /// </summary>
        private void CheckAutoGen(TeamConnection connection)
        {
            try
            {
                Task<AutoGenInfo> task = connection.GetAutoGenInfoAsync();
                if (task != null)
                {
                    task.ContinueWith(OnAutoGenInfoLoaded);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Drives the choice between the two team panels. Setting the same value does nothing. A
        /// change updates the split button and swaps panels only when one of the two team panels is
        /// currently visible.
        /// </summary>
        private bool IsSharedAutoGen
        {
            get { return isSharedAutoGen; }
            set
            {
                if (value == isSharedAutoGen)
                {
                    return;
                }

                isSharedAutoGen = value;
                publishButton.IsShared = value;

                if (value)
                {
                    if (CurrentPanel == teamPanel)
                    {
                        ShowPanel(teamAutoGenPanel);
                    }
                }
                else if (CurrentPanel == teamAutoGenPanel)
                {
                    ShowPanel(teamPanel);
                }
            }
        }

        /// <summary>
        /// Applies each field only when it is present, so partial info leaves the earlier values in
        /// place. The project name goes to both team panels and to the team state, together with
        /// whatever workspace name came with it.
        /// </summary>
        private void SetupAutoGenInfo(AutoGenInfo autoGenInfo)
        {
            if (autoGenInfo.AutoGenUrl != null)
            {
                teamAutoGenPanel.AutoGenUrl = autoGenInfo.AutoGenUrl;
            }

            if (autoGenInfo.ProjectName != null)
            {
                teamAutoGenPanel.SetProject(autoGenInfo.ProjectName, autoGenInfo.WorkspaceName);
                teamPanel.SetProject(autoGenInfo.ProjectName, autoGenInfo.WorkspaceName);
                hdw.Xdn.kxd().PCAU().Team.JvWY().t0VQ(autoGenInfo.ProjectName);
            }

            if (autoGenInfo.WorkspaceName != null)
            {
                hdw.Xdn.kxd().PCAU().Team.JvWY().WorkspaceName = autoGenInfo.WorkspaceName;
            }

            // A user-only auto-gen is not shared, so the flag is the inverse. Without a value the
            // current mode is kept.
            if (autoGenInfo.IsUserOnly.HasValue)
            {
                IsSharedAutoGen = !autoGenInfo.IsUserOnly.Value;
            }
        }

        /// <summary>
        /// Ignores events for an unchanged active configuration. Otherwise it rebuilds the targets,
        /// staying export-only when the dialog started in Local mode, and re-points the browser.
        /// </summary>
        private void Configurations_ActiveChanged(object sender, EventArgs e)
        {
            if (lastConfiguration == Configurations.Active)
            {
                return;
            }

            lastConfiguration = Configurations.Active;
            InitTargets(publishType == PublishType.Local);
            UpdatePrototypeBrowser();
        }

        /// <summary>
        /// Clears loginChecked so that BrowsePrototypes initializes the browser again for the newly
        /// selected login.
        /// </summary>
        private void UpdatePrototypeBrowser()
        {
            loginChecked = false;
            prototypeBrowser.SetLogin(SelectedLogin);
        }

        /// <summary>
        /// Both buttons share OnPublishClicked. Only the split button reports publish-type changes,
        /// which OnPublishTypeChanged turns into panel switches.
        /// </summary>
        private void CreatePublishButtons(bool hasPrototype)
        {
            localButton = new ActionButton();
            localButton.Text = Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(147836));
            localButton.Height = 26d;
            localButton.Width = 228d;
            localButton.Click += OnPublishClicked;

            publishButton = new PublishSplitButton(hdw.Xdn.kxd().PCAU().Team.FvBh());
            publishButton.Height = 26d;
            publishButton.Width = 228d;
            publishButton.Click += OnPublishClicked;
            publishButton.PublishTypeChanged += OnPublishTypeChanged;
            publishButton.HasPrototype = hasPrototype;

            AddDisposables(new IDisposable[] { localButton, publishButton });
        }

        /// <summary>
        /// Builds all publish panels and the settings pages. The team panels exist only in team
        /// mode, and every team code path is guarded by IsTeam. The update panel's title falls back
        /// from the stored prototype name to its id, then to an empty string.
        /// </summary>
        protected override void CreatePanels()
        {
            createPanel = new CreatePrototypePanel();
            createPanel.PrototypeName = hdw.Xdn.kxd().PCAU().f09C();
            createPanel.BrowseRequested += OnCreateBrowseRequested;
            createPanel.NameChanged += OnCreateNameChanged;

            localPanel = new LocalPublishPanel(IsTeam);

            string prototypeName = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeName ?? hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId ?? "";
            string workspaceName = hdw.Xdn.kxd().PCAU().DocumentSettings.WorkspaceName ?? "";
            updatePanel = new UpdatePrototypePanel(prototypeName, workspaceName);
            updatePanel.LastUsedAddress = hdw.Xdn.kxd().PCAU().DocumentSettings.LastUsedPublishAddress;

            overwritePanel = new OverwritePrototypePanel();
            overwritePanel.BrowseRequested += OnOverwriteBrowseRequested;
            overwritePanel.PrototypeChanged += OnOverwritePrototypeChanged;

            AddDisposables(new IDisposable[] { createPanel, updatePanel, overwritePanel, localPanel });

            if (IsTeam)
            {
                teamPanel = new TeamPublishPanel(hdw.Xdn.kxd().PCAU().Team.JvWY().H0VK(), hdw.Xdn.kxd().PCAU().Team.JvWY().WorkspaceName ?? "");
                teamAutoGenPanel = new TeamAutoGenPanel(hdw.Xdn.kxd().PCAU().Team.JvWY().H0VK(), hdw.Xdn.kxd().PCAU().Team.JvWY().WorkspaceName ?? "");
                // Starts an auto-gen refresh as soon as the team panels exist, without waiting for
                // the timer's first tick.
                CheckAutoGen(hdw.Xdn.kxd().PCAU().Team.cvWj());
                AddDisposables(new IDisposable[] { teamPanel, teamAutoGenPanel });
            }

            CreateSettingsPanels();
        }

        /// <summary>
        /// Every panel switch also updates the split button's publish type, so CurrentPublishType
        /// and the button never disagree.
        /// </summary>
        protected override void ShowPanel(Qw3.kwG panel)
        {
            base.ShowPanel(panel);
            publishButton.PublishType = CurrentPublishType;
        }

        /// <summary>
        /// Switches panels when the user picks a type on the split button. Update reloads the
        /// prototype from the selected login. Overwrite keeps the button disabled until a prototype
        /// URL is chosen. Team refreshes both team panels' project id before choosing between them.
        /// </summary>
        private void OnPublishTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            publishButton.Enabled = true;
            PublishType selectedType = publishButton.PublishType;

            switch (selectedType)
            {
                case PublishType.Initial:
                    ShowPanel(createPanel);
                    break;
                case PublishType.Update:
                    updatePanel.Prototype = SelectedLogin.GetPrototype(PrototypeId);
                    ShowPanel(updatePanel);
                    break;
                case PublishType.Overwrite:
                    ShowPanel(overwritePanel);
                    publishButton.Enabled = !overwritePanel.PrototypeUrl.HasNoText();
                    break;
                case PublishType.Local:
                    ShowPanel(localPanel);
                    break;
                case PublishType.Team:
                    teamPanel.ProjectId = hdw.Xdn.kxd().PCAU().Team.cvWj().ProjectId;
                    teamAutoGenPanel.ProjectId = hdw.Xdn.kxd().PCAU().Team.cvWj().ProjectId;
                    Qw3.kwG teamTargetPanel = isSharedAutoGen ? (Qw3.kwG)teamAutoGenPanel : teamPanel;
                    ShowPanel(teamTargetPanel);
                    break;
            }
        }

        /// <summary>
        /// The sender panel serves as the browser's anchor. The true flag puts the browser in
        /// create mode, for picking a folder.
        /// </summary>
        private void OnCreateBrowseRequested(object sender, EventArgs e)
        {
            BrowsePrototypes((Qw3.kwG)sender, true);
        }

        private void OnCreateNameChanged(object sender, EventArgs e)
        {
            // Publishing a new prototype needs a non-empty name.
            publishButton.Enabled = !createPanel.PrototypeName.HasNoText();
        }

        private void OnOverwriteBrowseRequested(object sender, EventArgs e)
        {
            // Opens the browser in non-create mode, for picking an existing prototype to
            // overwrite.
            BrowsePrototypes((Qw3.kwG)sender, false);
        }

        private void OnOverwritePrototypeChanged(object sender, EventArgs e)
        {
            // Overwrite needs a chosen prototype URL before the publish button is enabled.
            publishButton.Enabled = !overwritePanel.PrototypeUrl.HasNoText();
        }

        private void CreateSettingsPanels()
        {
            pagesSettingsPanel = new PagesSettingsPanel();
            notesSettingsPanel = new NotesSettingsPanel();
            interactionsSettingsPanel = new InteractionsSettingsPanel();
            moreSettingsPanel = new MoreSettingsPanel();

            // The ordered map keeps insertion order, so the pages appear as pages, notes,
            // interactions, then more. Its keys are the translated page titles.
            var pages = new OrderedMap<string, Qw3.kwG>();
            pages[Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(36764))] = pagesSettingsPanel;
            pages[Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(34360))] = notesSettingsPanel;
            pages[Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(35432))] = interactionsSettingsPanel;
            pages[Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(147928))] = moreSettingsPanel;
            SetSettingsPages(pages);
        }

        private void OnContentReset(object sender, EventArgs e)
        {
            // A content reset drops the chosen folder, so an Initial publish then sends no folder
            // parameter.
            FolderId = "";
        }

        /// <summary>
        /// The name of the prototype to create.
        /// </summary>
        public string Filename
        {
            get { return createPanel.PrototypeName; }
        }

        /// <summary>
        /// The full local file path of the exported document.
        /// </summary>
        public string LocalFilePath { get; private set; }

        /// <summary>
        /// Whether the publish type is a Create new prototype.
        /// </summary>
        public bool Create
        {
            get { return CurrentPublishType == PublishType.Initial; }
        }

        /// <summary>
        /// The prototype id.
        /// </summary>
        public string PrototypeId
        {
            // Update always uses the id captured at construction. Every other type, including
            // Initial, reads the overwrite panel's id.
            get { return CurrentPublishType == PublishType.Update ? documentPrototypeId : overwritePanel.PrototypeId; }
        }

        /// <summary>
        /// The id of the selected folder.
        /// </summary>
        public string FolderId { get; private set; }

        public bool IsNewProject { get; private set; }

        /// <summary>
        /// The note that associated with a revision.
        /// </summary>
        public string PublishNote
        {
            get
            {
                var ltPanel = CurrentPanel as LocationTrackingPublishPanel;
                // Only location-tracking panels carry a note. Any other panel gives null.
                return ltPanel == null ? null : ltPanel.PublishNote;
            }
        }

        /// <summary>
        /// The local directory name which is going to be published.
        /// </summary>
        public string LocationFolderName
        {
            get { return localPanel.Location; }
            private set { localPanel.Location = value; }
        }

        /// <summary>
        /// The password for publishing the document.
        /// </summary>
        public string Password
        {
            get { return createPanel.Password; }
            private set { createPanel.Password = value; }
        }

        /// <summary>
        /// Whether write an empty password or not.
        /// </summary>
        public bool ShouldWriteEmptyPassword
        {
            get { return createPanel.ShouldWriteEmptyPassword; }
        }

        /// <summary>
        /// Workspace name.
        /// </summary>
        public string WorkspaceName
        {
            // Only Initial and Overwrite supply a workspace. Update, Local and Team give null, so
            // OnDialogClosing keeps the stored workspace for them.
            get
            {
                if (CurrentPublishType == PublishType.Initial)
                {
                    return createPanel.WorkspaceName;
                }

                if (CurrentPublishType == PublishType.Overwrite)
                {
                    return overwritePanel.WorkspaceName;
                }

                return null;
            }
        }

        /// <summary>
        /// The path of the selected folder.
        /// </summary>
        public string FolderPath
        {
            get { return folderPath; }
            // Also pushed into the create panel so the chosen folder appears there.
            private set
            {
                folderPath = value;
                createPanel.FolderPath = folderPath;
            }
        }

        /// <summary>
        /// The team panel bypasses the base publish flow and opens the shell's team project
        /// publish. In beta builds a non-local publish to an on-premises login is refused with a
        /// message.
        /// </summary>
        protected override void OnPublishClicked(object sender, EventArgs e)
        {
            if (CurrentPanel == teamPanel)
            {
                PlatformServices.Shell.ShowTeamProjectPublish(hdw.Xdn.kxd().PCAU().Team.cvWj().ProjectId);
                return;
            }

            if (CurrentPanel != localPanel && Configurations.IsBeta)
            {
                Login login = SelectedLogin;
                bool isOnprem = login != null && login.LoginType == LoginType.Onprem;
                if (isOnprem)
                {
                    PlatformServices.ShowMessage(Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(147942)), Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(148214)));
                    return;
                }
            }

            base.OnPublishClicked(sender, e);
        }

        /// <summary>
        /// Runs the publish on an OK close. Setting e.Cancel keeps the dialog open, either with an
        /// error notification or, for the team panel, because the shell took over the publish. The
        /// team timer is stopped first, even when the result is not OK.
        /// </summary>
        public override void OnDialogClosing(object sender, DialogClosingEventArgs e)
        {
            if (IsTeam)
            {
                networkChangedTimer.Stop();
                networkChangedTimer.Tick -= OnNetworkChangedTimerTick;
                networkChangedTimer.Dispose();
            }

            base.OnDialogClosing(sender, e);

            if (Window.DialogResult != AxDialogResult.OK)
            {
                return;
            }

            if (CurrentPublishType == PublishType.Team)
            {
                // The plain team panel already handed off through the shell in OnPublishClicked,
                // so the dialog stays open. The auto-gen panel instead flags the publisher and the
                // team state for a team publish.
                if (CurrentPanel == teamPanel)
                {
                    e.Cancel = true;
                    return;
                }

                GetPublisher().SetPublishToTeam(true);
                hdw.Xdn.kxd().PCAU().Team.Wvmc(true);
                return;
            }

            // The prototype name and workspace are written to the document settings before
            // validation, so they are saved even if the publish is then cancelled.
            if (CurrentPublishType == PublishType.Initial)
            {
                hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeName = createPanel.PrototypeName;
            }
            else if (CurrentPublishType == PublishType.Overwrite)
            {
                hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeName = overwritePanel.PrototypeName;
            }

            if (WorkspaceName.HasText())
            {
                hdw.Xdn.kxd().PCAU().DocumentSettings.WorkspaceName = WorkspaceName;
            }

            // Commits and saves the document settings before the file is exported, so the exported
            // copy carries them.
            hdw.Xdn.kxd().CommitOuterObject(true);
            hdw.Xdn.kxd().PCAU().SaveDocumentSettings();

            string error;
            if (CurrentPublishType == PublishType.Local)
            {
                // A local failure keeps the dialog open. A null error, as when the user declines
                // folder creation, cancels without a notification.
                if (!ValidateLocalLocation(out error))
                {
                    e.Cancel = true;
                    if (error != null)
                    {
                        ShowNotification(error, false);
                    }
                }

                return;
            }

            // A login check failure cancels the close without a message of its own here.
            if (!ClientSettings.CheckLogin(SelectedLogin, false))
            {
                e.Cancel = true;
                return;
            }

            // Must run before building the parameters, since the file length is read from
            // LocalFilePath.
            ExportTemporaryFile();

            var parameters = new OrderedMap<string, string>();
            parameters[StringTable.Get(73434)] = SelectedLogin.Email;
            parameters[StringTable.Get(148284)] = new FileInfo(LocalFilePath).Length.ToString();
            parameters[StringTable.Get(4998)] = AppInfo.Version.ToString();
            // The password is sent only in encoded form.
            parameters[StringTable.Get(73572)] = PasswordEncoder.Encode(SelectedLogin.Password);
            parameters[StringTable.Get(73482)] = SelectedLogin.GetUserId();
            parameters[StringTable.Get(68244)] = Localization.Current.LanguageCode;
            parameters[StringTable.Get(73528)] = (CurrentPublishType == PublishType.Initial).ToString();

            // Token-based logins also send their token alongside the other credentials.
            if (SelectedLogin.UsesToken())
            {
                parameters[StringTable.Get(73544)] = SelectedLogin.Token;
            }

            // Initial sends the new name and, if one was picked, the folder id. Update sends the
            // document's stored prototype id. Overwrite sends the chosen prototype's id plus the
            // same name value that the create panel was seeded with.
            switch (CurrentPublishType)
            {
                case PublishType.Initial:
                    parameters[StringTable.Get(148308)] = createPanel.PrototypeName;
                    if (!string.IsNullOrEmpty(FolderId))
                    {
                        parameters[StringTable.Get(73626)] = FolderId;
                    }
                    break;
                case PublishType.Update:
                    parameters[StringTable.Get(73646)] = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId;
                    break;
                case PublishType.Overwrite:
                    parameters[StringTable.Get(73646)] = PrototypeId;
                    parameters[StringTable.Get(148308)] = hdw.Xdn.kxd().PCAU().f09C();
                    break;
            }

            // True lets the dialog close. Otherwise the close is cancelled and any error is shown
            // as a warning.
            if (CreatePrototype(parameters, out error))
            {
                return;
            }

            e.Cancel = true;
            if (error != null)
            {
                ShowNotification(error, false);
            }
        }

        /// <summary>
        /// Returns true when the dialog may close. The name check reads the create panel's name
        /// whatever the publish type; for example, "a/b" yields an error formatted with '/' and
        /// nothing is posted. Otherwise the configuration id is stored, earlier cloud errors are
        /// cleared, and the parameters are posted to the login's host.
        /// </summary>
        private bool CreatePrototype(OrderedMap<string, string> parameters, out string error)
        {
            error = null;
            IsNewProject = false;

            string name = createPanel.PrototypeName;
            for (int i = 0; i < name.Length; i++)
            {
                char character = name[i];
                if (ForbiddenCharacters.Contains(character))
                {
                    error = Quaratia.Localization.Localizer.Current.Format(StringTable.Get(148328), new object[] { character });
                    return false;
                }
            }

            hdw.Xdn.kxd().PCAU().DocumentSettings.ValderoPrototypeConfigId = GetConfigurationId();
            CloudService.ResetErrors();
            OrderedMap<string, object> response = CloudService.Post(string.Concat(SelectedLogin.Host, StringTable.Get(148408)), parameters, null, null, null);

            if (!(bool)response[StringTable.Get(68096)])
            {
                // An expired login is invalidated in the store, so the next CheckLogin call asks
                // for credentials again, and the server's message becomes the error.
                if (HandleExpiredLogin(response))
                {
                    error = (string)response[StringTable.Get(68132)];
                    return false;
                }

                string existing = (string)response[StringTable.Get(50270)];
                object errorType = response[StringTable.Get(68160)];
                if (errorType != null)
                {
                    // A typed error is turned into a localized message with the prototype id. An
                    // untyped one uses the server's message text.
                    error = ErrorMessages.Current.GetMessage((ValderoErrorType)errorType, "", PrototypeId);
                }
                else
                {
                    error = (string)response[StringTable.Get(68132)];
                }

                // An Overwrite whose response names an existing item still counts as success. The
                // caller then closes without showing the error.
                return existing != null && CurrentPublishType == PublishType.Overwrite;
            }

            return true;
        }

        /// <summary>
        /// Saves a copy of the document into a new subfolder of a fixed folder under the temp path.
        /// The extension depends on whether the document is a library. LocalFilePath is set for the
        /// file-size parameter.
        /// </summary>
        private void ExportTemporaryFile()
        {
            string tempRoot = Path.Combine(PlatformServices.Paths.TempFolder, StringTable.Get(73006));
            Directory.CreateDirectory(tempRoot);
            // GenerateFolderName uses the current tick count, so each export normally gets its own
            // folder.
            string folder = Path.Combine(tempRoot, GenerateFolderName());
            Directory.CreateDirectory(folder);

            string extension = hdw.Xdn.kxd().rCA5().IsLibrary() ? StringTable.Get(23154) : StringTable.Get(23180);
            LocalFilePath = Path.Combine(folder, string.Concat(hdw.Xdn.kxd().rCA5().Name, StringTable.Get(1512), extension));
            hdw.Xdn.kxd().PCAU().SaveCopy(LocalFilePath, false);
        }

        private bool HandleExpiredLogin(OrderedMap<string, object> response)
        {
            // The flag may be absent from the response. Only an explicit true invalidates the
            // login.
            if (response.ContainsKey(StringTable.Get(73084)) && (bool)response[StringTable.Get(73084)])
            {
                SelectedLogin.Invalidate();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Prepares the local export folder and returns false with an error, or with a null error
        /// when the user declines. Example: " C:\Out\Proto\ " becomes "C:\Out\Proto" with parent
        /// "C:\Out". If that parent is missing and is not the default path, the user is asked to
        /// confirm; then the target folder itself is created.
        /// </summary>
        private bool ValidateLocalLocation(out string error)
        {
            error = null;

            if (EnumerableHelper.IsNullOrEmpty(hdw.Xdn.kxd().rCA5().Sitemap.Tree.Children))
            {
                error = Messages.Current.NoPagesToPublish;
                return false;
            }

            // With a saved file location in use, that location replaces what the panel shows.
            if (PublishConfig.HasFileLocation && SaveInFile)
            {
                LocationFolderName = PublishConfig.FileLocation;
            }

            // Whitespace and trailing separators are dropped. An input of only separators becomes
            // empty and is rejected below.
            LocationFolderName = LocationFolderName.Trim().TrimEnd(new char[] { '\\', '/' });

            // The cleaned path is written back to whichever field it came from, file location or
            // plain location.
            if (PublishConfig.HasFileLocation && SaveInFile)
            {
                PublishConfig.FileLocation = LocationFolderName;
            }
            else
            {
                PublishConfig.Location = LocationFolderName;
            }

            if (LocationFolderName.Length == 0)
            {
                error = Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(148462));
                return false;
            }

            // Both separator styles are treated alike. A separator at position 0, or none at all,
            // makes the whole path count as its own parent.
            int separatorIndex = LocationFolderName.Replace('/', '\\').LastIndexOf('\\');
            string parentFolder = separatorIndex <= 0 ? LocationFolderName : LocationFolderName.Substring(0, separatorIndex);

            if (parentFolder != PublishDefaults.DefaultPrototypePath && !Directory.Exists(parentFolder))
            {
                var confirmDialog = new FolderConfirmDialog(
                    Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(148598)),
                    Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(148660)),
                    Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(73528)),
                    Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(67902)),
                    Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(145496)),
                    new AxSize(350d, 120d));
                confirmDialog.Confirmed += OnCreateFolderConfirmed;
                // Declining returns false with a null error, so the caller cancels without a
                // notification.
                if (confirmDialog.ShowDialog() != AxDialogResult.OK)
                {
                    return false;
                }
            }

            if (!Directory.Exists(LocationFolderName))
            {
                try
                {
                    // Any creation failure, such as a bad path or denied access, becomes one
                    // generic translated error.
                    Directory.CreateDirectory(LocationFolderName);
                }
                catch (Exception)
                {
                    error = Quaratia.Localization.Localizer.Current.Translate(StringTable.Get(17910));
                    return false;
                }
            }

            // Records whether the file location was actually used for this publish.
            PublishConfig.UseFileLocation = PublishConfig.HasFileLocation && SaveInFile;
            return true;
        }

        private void OnCreateFolderConfirmed(object sender, EventArgs e)
        {
            // Re-reads the plain Location rather than FileLocation, cleans it the same way, then
            // closes the confirmation dialog.
            LocationFolderName = PublishConfig.Location.Trim().TrimEnd(new char[] { '\\', '/' });
            PublishConfig.Location = LocationFolderName;
            ((FolderConfirmDialog)sender).Window.Close();
        }

        /// <summary>
        /// Keeps at most one notification visible by hiding the previous popup. The popup sits near
        /// the bottom-right of the main window, shifted by the editor's right edge minus the window
        /// width, plus 16 on PC, then offset by -10 on both axes.
        /// </summary>
        private void ShowNotification(string message, bool isNotice = false)
        {
            string title = isNotice ? StringTable.Get(148846) : StringTable.Get(148798);
            var popup = new NotificationPopup(title, message, false);

            var editor = (DiagramEditorView)hdw.Xdn.kxd().DiagramEditor;
            AxPoint editorLocation = editor.Location;
            double offset = editorLocation.X + editor.Bounds.Width - ((MainWindowView)hdw.Xdn.kxd().RCAD()).Rect.Width;
            if (PlatformServices.Information.OperatingSystem == OS.PC)
            {
                offset = offset + 16d;
            }

            popup.Placement.SetOwner(hdw.Xdn.kxd().RCAD());
            popup.Placement.StartupLocation = StartupLocationMode.BottomRightOwner;
            popup.Placement.Offset = new AxPoint(offset - 10d, -10d);

            if (notificationPopup != null)
            {
                notificationPopup.Hide();
            }

            notificationPopup = popup;
            popup.Show(AxPoint.Zero);
        }

        /// <summary>
        /// The name of the last generated temporary folder.
        /// </summary>
        public string GeneratedFolderName { get; private set; }

        /// <summary>
        /// The name is a fixed prefix followed by the current tick count. It is also kept in
        /// GeneratedFolderName so callers can locate the export.
        /// </summary>
        private string GenerateFolderName()
        {
            string name = string.Concat(StringTable.Get(148894), DateTime.Now.Ticks.ToString());
            GeneratedFolderName = name;
            return name;
        }

        /// <summary>
        /// A folder pick feeds the create panel: path with a fixed fragment removed, folder id and
        /// workspace. Any other item feeds the overwrite panel with its id, resolved URL, name and
        /// workspace.
        /// </summary>
        private void OnPrototypeBrowserItemSelected(object sender, ItemEventArgs e)
        {
            var item = e.Item as PrototypeBrowser.BrowserItem;
            if (item == null)
            {
                return;
            }

            if (item.Type == BrowserItemType.Folder)
            {
                FolderPath = item.Path.Replace(StringTable.Get(148908), "");
                FolderId = item.Id;
                createPanel.WorkspaceName = item.WorkspaceName;
                return;
            }

            overwritePanel.PrototypeId = item.Id;
            overwritePanel.PrototypeUrl = GetPrototypeUrl(item.Id);
            overwritePanel.PrototypeName = item.Name;
            overwritePanel.WorkspaceName = item.WorkspaceName;
        }

        /// <summary>
        /// Asks the host for the prototype's project URL through a synchronous request callback. If
        /// that yields no text, or throws (which is logged as a warning), it builds a fallback URL
        /// from the host, a fixed path and the id.
        /// </summary>
        private string GetPrototypeUrl(string prototypeId)
        {
            try
            {
                string url = string.Concat(SelectedLogin.Host, StringTable.Get(148934), prototypeId);
                string projectUrl = null;
                WebRequests.Get(url, request => projectUrl = ReadProjectUrl(request), false);
                if (projectUrl.HasText())
                {
                    return projectUrl;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(string.Concat(StringTable.Get(148994), prototypeId, StringTable.Get(149086), ex.Message));
            }

            return string.Concat(SelectedLogin.Host, StringTable.Get(28644), prototypeId);
        }

        /// <summary>
        /// Sends the login's cookies with the request, reads the whole body as JSON and returns the
        /// string under one key of its data map. A missing stream, result or data map, or a
        /// non-string value, gives null.
        /// </summary>
        private string ReadProjectUrl(HttpWebRequest request)
        {
            if (request.CookieContainer == null)
            {
                request.CookieContainer = new CookieContainer();
            }

            CloudService.AddCookies(request.CookieContainer, SelectedLogin);

            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                if (stream == null)
                {
                    return null;
                }

                var result = JsonConvert.DeserializeObject<ResponseObject<OrderedMap<string, object>>>(new StreamReader(stream).ReadToEnd());
                OrderedMap<string, object> data = result != null ? result.data : null;
                if (data == null)
                {
                    return null;
                }

                return data[StringTable.Get(149112)] as string;
            }
        }

        /// <summary>
        /// Checks the login first. After the first successful initialization for a login the
        /// browser is only re-shown. Otherwise it is initialized for the two shortcut file types,
        /// and any error appears as a notice rather than a warning.
        /// </summary>
        private void BrowsePrototypes(Qw3.kwG anchor, bool isCreate)
        {
            if (!ClientSettings.CheckLogin(SelectedLogin, false))
            {
                return;
            }

            if (loginChecked)
            {
                prototypeBrowser.Show(isCreate, anchor);
                return;
            }

            string error;
            loginChecked = prototypeBrowser.Initialize(isCreate, anchor, out error, false, new ShortcutFileType[] { ShortcutFileType.Rp, ShortcutFileType.Lib });
            if (error != null)
            {
                ShowNotification(error, true);
            }
        }

        /// <summary>
        /// Removes the static event subscriptions before the base disposes the registered
        /// disposables, so the store and configuration events no longer reach this dialog.
        /// </summary>
        public override void Dispose()
        {
            UnregisterEvents();
            base.Dispose();
        }

        /// <summary>
        /// Login changes matter only in team mode, so that subscription mirrors IsTeam.
        /// UnregisterEvents removes exactly the same set.
        /// </summary>
        private void RegisterEvents()
        {
            Configurations.ActiveChanged += Configurations_ActiveChanged;
            if (IsTeam)
            {
                LoginStore.LoginChanged += OnLoginChanged;
            }
        }

        private void UnregisterEvents()
        {
            Configurations.ActiveChanged -= Configurations_ActiveChanged;
            if (IsTeam)
            {
                LoginStore.LoginChanged -= OnLoginChanged;
            }
        }

        /// <summary>
        /// Builds "folder, separator, name" and shortens it to fit maxWidth. While the measured
        /// width is too large, it drops the folder's last character and rejoins with a different
        /// separator. Once the folder is three characters or fewer, the whole text is truncated by
        /// width instead. A missing folder yields just the name, or an empty string when the name
        /// is null.
        /// </summary>
        public static string FormatLocation(object name, object folder, double maxWidth, object font)
        {
            string prototypeName = (string)name;
            string folderName = (string)folder;

            string text = folderName.HasText() ? string.Concat(folderName, StringTable.Get(28650), prototypeName) : (prototypeName ?? "");
            double width = Qw3.kwG.cYUn(text, font, 10000d, true).Width;

            while (width > maxWidth)
            {
                if (folderName.Length <= 3)
                {
                    return Qw3.kwG.mYUc(text, maxWidth, font, true, true);
                }

                folderName = folderName.Remove(folderName.Length - 1).Trim();
                text = string.Concat(folderName, StringTable.Get(149140), prototypeName);
                width = Qw3.kwG.cYUn(text, font, 10000d, true).Width;
            }

            // Leading backslashes are removed from the final text, though not from the truncated
            // fallback.
            return text.TrimStart('\\');
        }

        /// <summary>
        /// Runs as a task continuation, so the result is applied through Shell.Invoke rather than
        /// directly. Faulted lookups are ignored.
        /// </summary>
        private void OnAutoGenInfoLoaded(Task<AutoGenInfo> task)
        {
            if (task.IsCompleted && !task.IsFaulted)
            {
                PlatformServices.Shell.Invoke(() => SetupAutoGenInfo(task.Result), true);
            }
        }
    }
}
