/*
 * Drives a publish dialog that sends the current document to a server or to a local folder. A
 * server drop-down is filled from LoginStore, and choosing an entry swaps the visible publish area
 * and the footer button; the split button can also switch between create, update, overwrite, local
 * and team areas. For team documents, publish info is requested asynchronously, again on a
 * ten-second timer, and applied on the shell thread to the team areas. When the dialog closes with
 * OK, OnDialogClosing stores names and settings. It then either prepares the local folder, or
 * saves an upload copy and builds a request map that is posted for new prototypes; on errors it
 * cancels the close and shows a notification.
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
using Quaratia.Platform.WindowlessControls;
using Newtonsoft.Json;
using StringUtil = global::MelsaVan.StringExtensions;
using AxControl = global::Qw3.kwG;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxThickness = global::NrVy.prKz;

namespace Quaratia
{
    public sealed class PublishDialog : RPDialog, ISupportLanguageChanged
    {
        /// <summary>
        /// Characters rejected in a new prototype name by RequestPublish; the first one found in
        /// the name is put into the error message.
        /// </summary>
        private static readonly char[] InvalidNameChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// When set, the dialog always opens expanded, and Expand/Collapse stop writing the
        /// remembered AppState.PublishDialogExpanded flag.
        /// </summary>
        private readonly bool _forceExpanded;
        private PublishType _initialPublishType;
        private CreatePublishArea _createArea;
        private UpdatePublishArea _updateArea;
        private OverwritePublishArea _overwriteArea;
        private LocalPublishArea _localArea;
        private TeamProjectPublishArea _teamProjectArea;
        private TeamPublishArea _teamArea;
        private DropDown _serverComboBox;
        private DropDown _spareComboBox;
        private LinkButton _spareLink;
        private PublishDialogConfig _publishConfig;
        /// <summary>
        /// Maps drop-down item index to login. Index 0 holds logins[0], index 1 is the local entry
        /// and has no login, and login i (from 1) sits at index i + 1. With three logins and
        /// multiple servers allowed, indices 0, 2 and 3 map to logins 0, 1 and 2, and the
        /// add-server entry lands at index 4.
        /// </summary>
        private readonly BiDictionary<int, Login> _loginsByIndex = new BiDictionary<int, Login>();
        /// <summary>
        /// Position of the add-server entry, set by LoadServers only when multiple servers are
        /// allowed; the starting value of -1 matches no drop-down index.
        /// </summary>
        private int _addServerIndex = -1;
        /// <summary>
        /// Index that was selected before the current change; OnServerSelectionChanged restores it
        /// when the add-server prompt is cancelled.
        /// </summary>
        private int _lastServerIndex;
        /// <summary>
        /// Re-entrancy guard: OnServerSelectionChanged sets SelectedIndex itself, and this flag
        /// makes the handler ignore the change it caused.
        /// </summary>
        private bool _changingServer;
        /// <summary>
        /// Assigned only in the constructor for a team document with a team project, otherwise
        /// null, which OnDialogClosing checks before stopping it.
        /// </summary>
        private readonly AppTimer _teamRefreshTimer;
        private bool _isTeamProject;
        private InterfaceConfiguration _lastConfiguration;
        private FooterButton _localPublishButton;
        private PublishSplitButton _publishButton;
        private GeneralOptionsTab _generalTab;
        private PagesOptionsTab _pagesTab;
        private NotesOptionsTab _notesTab;
        private AdvancedOptionsTab _advancedTab;
        private string _localFilePath;
        /// <summary>
        /// Prototype id read once at construction; PrototypeId returns this value for updates,
        /// whatever the document settings hold later.
        /// </summary>
        private readonly string _originalPrototypeId;
        private string _folderId;
        private bool _publishFlag;
        private string _selectedProjectPath;
        private Notification _notification;
        private string _tempFolderName;
        /// <summary>
        /// True while the project picker is open, so TogglePicker closes it instead of opening it
        /// again; RefreshPicker resets it when the login changes.
        /// </summary>
        private bool _pickerOpen;
        private readonly ProjectPicker _projectPicker;

        protected override string DialogKey => StringPool.Get(29354);

        /// <summary>
        /// The buttons are created before LoadServers because a handled selection change puts
        /// _publishButton or _localPublishButton in the footer and sets _publishButton.Enabled.
        /// </summary>
        public PublishDialog(DialogHost host, Guid dialogId, bool publishLocally, bool forceExpanded) : base(host, dialogId, true, 0d)
        {
            _forceExpanded = forceExpanded;
            Form.ShowInTaskbar = false;
            Form.Title = Quaratia.Localization.Localizer.GetText(StringPool.Get(149622));
            _lastConfiguration = Configurations.Active;
            _originalPrototypeId = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId;
            // Local when asked for; otherwise Update if the document already stores a prototype
            // id, else Initial. For example, publishLocally false with a stored id gives Update.
            _initialPublishType = publishLocally
                ? PublishType.Local
                : StringUtil.HasText(_originalPrototypeId) ? PublishType.Update : PublishType.Initial;
            ShareApi.Initialize();
            CreatePublishButtons(StringUtil.HasText(_originalPrototypeId));
            _projectPicker = new ProjectPicker();
            _projectPicker.AddItemPickedHandler(OnProjectPicked);
            _serverComboBox = new DropDown
            {
                Editable = false,
                Borderless = true,
                ControlContext = ControlContext.PublishDialog,
                ControlSize = ControlSize.RegularDoubleTall,
                Padding = new AxThickness(5d, 5d, 25d, 5d),
                Trimming = AxStringTrimming.EllipsisCharacter
            };
            // The handler is attached before LoadServers, so the selection LoadServers makes goes
            // through OnServerSelectionChanged like a user choice.
            _serverComboBox.AddSelectionChangedHandler(OnServerSelectionChanged);
            AddHeaderControl(_serverComboBox);
            AddDisposables(new IDisposable[] { _projectPicker, _serverComboBox });
            // Selects the local entry when publishLocally is set, otherwise the last used login.
            LoadServers(publishLocally);
            if (IsTeamDocument)
            {
                var teamProject = hdw.Xdn.kxd().PCAU().Team.cvWj();
                if (teamProject != null)
                {
                    var publishState = hdw.Xdn.kxd().PCAU().Team.GetPublishState();
                    // Item2 and Item3 of the cached team publish state fill the team areas at
                    // once, before RequestTeamPublishInfo brings back fresher data.
                    var autoGenUrl = publishState.Item2;
                    var isUserOnly = publishState.Item3;
                    ApplyTeamPublishInfo(new TeamPublishInfo
                    {
                        AutoGenUrl = autoGenUrl,
                        IsUserOnly = isUserOnly
                    });
                    RequestTeamPublishInfo(teamProject);
                    // Requests publish info again every 10000 ms while the dialog is open;
                    // OnDialogClosing stops, unhooks and disposes the timer.
                    _teamRefreshTimer = App.CreateTimer(10000d, true, OnTeamRefreshTick, StringPool.Get(149656), true);
                    _teamArea.LoadProject(hdw.Xdn.kxd().PCAU().Team.cvWj().GetProjectId());
                    _teamProjectArea.LoadProject(hdw.Xdn.kxd().PCAU().Team.cvWj().GetProjectId());
                }
            }

            AddPublishTargetChangedHandler(OnPublishTargetChanged);
            SubscribeEvents();
            // Update is only chosen when publishLocally is false, so a server entry is selected
            // here and SelectedLogin can build the URL of the stored prototype.
            if (_initialPublishType == PublishType.Update)
            {
                _updateArea.SetUrl(SelectedLogin.GetPrototypeUrl(PrototypeId));
                SetArea(_updateArea);
            }

            Form.AddShownHandler(OnFormShown);
        }

        /// <summary>
        /// Expansion waits until the form is shown and restores the remembered state unless
        /// expansion is forced.
        /// </summary>
        private void OnFormShown(object sender, EventArgs e)
        {
            if (AppState.PublishDialogExpanded || _forceExpanded)
                Expand(true);
        }

        protected override void Expand(bool center = false)
        {
            base.Expand(center);
            if (!_forceExpanded)
                AppState.PublishDialogExpanded = true;
        }

        protected override void Collapse()
        {
            base.Collapse();
            if (!_forceExpanded)
                AppState.PublishDialogExpanded = false;
        }

        public PublishDialogConfig PublishConfig
        {
            get { return _publishConfig; }
            private set { _publishConfig = value; }
        }

        /// <summary>
        /// The outgoing config is saved with StoreConfiguration before it is replaced; on the first
        /// call PublishConfig is null and nothing is stored. Every option tab and the local area
        /// then load from the new config.
        /// </summary>
        protected override void ApplyConfiguration(DialogConfig configuration)
        {
            var config = (PublishDialogConfig)configuration;
            if (PublishConfig != null)
                StoreConfiguration();
            PublishConfig = config;
            _generalTab.LoadConfiguration(PublishConfig);
            _pagesTab.LoadConfiguration(PublishConfig);
            _notesTab.LoadConfiguration(PublishConfig);
            _advancedTab.LoadConfiguration(PublishConfig);
            _localArea.LoadConfiguration(PublishConfig);
        }

        /// <summary>
        /// Builds the drop-down list: the default login label, the local entry, then (with multiple
        /// servers allowed) one label per further login and an add-server entry. logins must hold
        /// at least one login, since logins[0] is always mapped. If multiple servers are not
        /// allowed, only logins[0] is mapped, so a last used login beyond it is not found.
        /// </summary>
        private void LoadServers(bool selectLocal)
        {
            _loginsByIndex.Clear();
            var items = new List<string>();
            var allowMultipleServers = Configurations.Active.AllowMultipleServers;
            var logins = LoginStore.GetLogins().ToList();
            var defaultServerText = Quaratia.Localization.Localizer.GetText(StringPool.Get(149728));
            items.Add(defaultServerText);
            _loginsByIndex.Add(0, logins[0]);
            items.Add(StringPool.Get(149776));
            if (allowMultipleServers)
            {
                if (logins.Count > 1)
                {
                    for (var i = 1; i < logins.Count; i++)
                    {
                        var login = logins[i];
                        var label = FormatLoginLabel(login);
                        items.Add(label);
                        _loginsByIndex.Add(i + 1, login);
                    }
                }

                items.Add(StringPool.Get(149810));
                _addServerIndex = items.IndexOf(StringPool.Get(149810));
            }

            _serverComboBox.SetItems(items);
            var lastUsedLogin = FindLastUsedLogin();
            var lastUsedIndex = GetLoginIndex(lastUsedLogin);
            // A found index greater than 0 is used; 0 and the not-found value -1 both select the
            // default entry at 0.
            _serverComboBox.SelectedIndex = selectLocal
                ? items.IndexOf(StringPool.Get(149776))
                : lastUsedIndex > 0 ? lastUsedIndex : 0;
        }

        /// <summary>
        /// Precedence: login with the stored id, then the one matched by the stored host, then by
        /// the stored address, then the team project's active account, then LoginStore's default.
        /// </summary>
        private Login FindLastUsedLogin()
        {
            var team = hdw.Xdn.kxd().PCAU().Team;
            var teamLogin = team?.cvWj()?.GetActiveAccount();
            var settings = hdw.Xdn.kxd().PCAU().DocumentSettings;
            var loginById = settings.LastUsedLoginId != Guid.Empty ? LoginStore.FindById(settings.LastUsedLoginId) : null;
            var loginByHost = StringUtil.IsEmpty(settings.LastUsedPublishHost) ? null : LoginStore.Find(settings.LastUsedPublishHost, false);
            var loginByAddress = StringUtil.IsEmpty(settings.LastUsedPublishAddress) ? null : LoginStore.Find(settings.LastUsedPublishAddress, true);
            return loginById ?? loginByHost ?? loginByAddress ?? teamLogin ?? LoginStore.GetDefault();
        }

        /// <summary>
        /// Swaps a host containing the pooled marker text (compared ignoring case) for ShareApi's
        /// default host; any other host is returned unchanged.
        /// </summary>
        private string NormalizeHost(string host)
        {
            if (host.Contains(StringPool.Get(149842), StringComparison.OrdinalIgnoreCase))
                return ShareApi.GetDefaultHost();
            return host;
        }

        /// <summary>
        /// A login matches only when host, email and token are all equal. With no match
        /// FirstOrDefault yields a default pair whose Value is null, reported as -1.
        /// </summary>
        private int GetLoginIndex(Login lastUsedLogin)
        {
            var match = _loginsByIndex.FirstOrDefault(pair =>
                pair.Value.Host == lastUsedLogin.Host
                && pair.Value.Email == lastUsedLogin.Email
                && pair.Value.Token == lastUsedLogin.Token);
            if (match.Value == null)
                return -1;
            return match.Key;
        }

        /// <summary>
        /// Uses the host part of login.Host when it parses as an absolute URI, otherwise the raw
        /// text; an email that is not blank is appended after a pooled separator.
        /// </summary>
        private static string FormatLoginLabel(Login login)
        {
            string label;
            try
            {
                label = new Uri(login.Host).Host.ToString();
            }
            catch
            {
                label = login.Host;
            }

            if (!string.IsNullOrWhiteSpace(login.Email))
                label = string.Concat(label, StringPool.Get(36058), login.Email);
            return label;
        }

        /// <summary>
        /// Null when the local entry or the add-server entry is selected, because neither index has
        /// a login in _loginsByIndex.
        /// </summary>
        public Login SelectedLogin
        {
            get { return _loginsByIndex.TryGetValue(_serverComboBox.SelectedIndex, out var login) ? login : null; }
            set { _serverComboBox.SelectedIndex = _loginsByIndex.GetKeyFromValue(value); }
        }

        private bool IsLocalAreaShown => ReferenceEquals(CurrentArea, _localArea);

        /// <summary>
        /// Index 1 shows the local area. The add-server entry reverts the selection and prompts.
        /// Any other entry shows the update area when the document has a prototype id, the team or
        /// team-project area for team documents, and the create area otherwise. The footer button
        /// is then chosen to match the area.
        /// </summary>
        private void OnServerSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_changingServer)
                return;
            _changingServer = true;
            var previousIndex = _lastServerIndex;
            var index = _serverComboBox.SelectedIndex;
            if (index == 1)
            {
                SetArea(_localArea);
            }
            else if (index == _addServerIndex)
            {
                // This revert happens while _changingServer is true, so the selection change it
                // raises is ignored.
                _serverComboBox.SelectedIndex = previousIndex;
                _serverComboBox.CloseDropDown();
                // On success PromptAddServer has already reloaded the list and selected the new
                // login, so that index is recorded; on cancel the previous one is kept.
                index = PromptAddServer() ? _serverComboBox.SelectedIndex : previousIndex;
            }
            else
            {
                var hasPrototype = StringUtil.HasText(hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId);
                var teamArea = IsTeamProject ? (AxControl)_teamProjectArea : _teamArea;
                SetArea(hasPrototype ? _updateArea : IsTeamDocument ? teamArea : _createArea);
            }

            if (IsLocalAreaShown)
            {
                SetFooterControl(_localPublishButton);
            }
            else
            {
                SetFooterControl(_publishButton);
                _publishButton.Enabled = true;
            }

            // Remembered so a later cancelled add-server prompt can go back to this entry.
            _lastServerIndex = index;
            _changingServer = false;
            RefreshPicker();
            Content.Focus();
        }

        /// <summary>
        /// Every area passed to SetArea must implement IPublishArea, or this cast fails.
        /// </summary>
        public PublishType PublishType => ((IPublishArea)CurrentArea).PublishType;

        private bool PromptAddServer()
        {
            if (new AddServerDialog().ShowModal() != AxDialogResult.OK)
                return false;
            LoadServers(false);
            RefreshPicker();
            // Selects the key of the last pair in the freshly reloaded _loginsByIndex.
            _serverComboBox.SelectedIndex = _loginsByIndex.Last().Key;
            return true;
        }

        /// <summary>
        /// Timer tick: requests fresh publish info only while the document is a team document with
        /// a team project.
        /// </summary>
        private void OnTeamRefreshTick(object sender, EventArgs e)
        {
            if (!IsTeamDocument)
                return;
            var teamProject = hdw.Xdn.kxd().PCAU().Team.cvWj();
            if (teamProject != null)
                RequestTeamPublishInfo(teamProject);
        }

        /// <summary>
        /// Only reacts when the changed login is the team project's active account.
        /// </summary>
        private void OnTeamLoginChanged(object sender, LoginChangedEventArgs e)
        {
            if (!IsTeamDocument)
                return;
            var teamProject = hdw.Xdn.kxd().PCAU().Team.cvWj();
            if (teamProject == null)
                return;
            var login = teamProject.GetActiveAccount();
            if (login == null)
                return;
            if (e.LoginId == login.Id)
                RequestTeamPublishInfo(teamProject);
        }

        /// <summary>
        /// Carries five values (description, project folder, its use flag, the
        /// published-to-project-folder flag and open-after-publish) into a fresh config for the
        /// package; any other settings come from the factory. The values are read before
        /// Configuration is replaced.
        /// </summary>
        public override void SaveConfiguration()
        {
            var description = PublishConfig.Description;
            var projectFolder = PublishConfig.ProjectFolder;
            var useProjectFolder = PublishConfig.UseProjectFolder;
            var publishedToProjectFolder = PublishConfig.PublishedToProjectFolder;
            var openAfterPublish = PublishConfig.OpenAfterPublish;
            var config = (PublishDialogConfig)DialogConfigFactory.Create(hdw.Xdn.kxd(), Configuration.PackageId);
            config.ProjectFolder = projectFolder;
            config.UseProjectFolder = useProjectFolder;
            config.PublishedToProjectFolder = publishedToProjectFolder;
            config.Description = description;
            config.OpenAfterPublish = openAfterPublish;
            Configuration = config;
        }

        /// <summary>
        /// Keeps the local area's project-folder choice in step with the base property.
        /// </summary>
        public override bool PublishToProjectFolder
        {
            get { return base.PublishToProjectFolder; }
            set
            {
                base.PublishToProjectFolder = value;
                _localArea.UseProjectFolder = value;
            }
        }

        /// <summary>
        /// Exceptions from starting the request are caught and ignored. A returned task gets
        /// OnTeamPublishInfoReceived as continuation, which moves the result onto the shell thread.
        /// </summary>
        private void RequestTeamPublishInfo(TeamProject teamProject)
        {
            try
            {
                var task = teamProject.GetPublishInfoAsync();
                if (task != null)
                    task.ContinueWith(OnTeamPublishInfoReceived);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Setting the same value does nothing. A change updates the split button and swaps between
        /// _teamArea and _teamProjectArea only if one of them is currently shown.
        /// </summary>
        private bool IsTeamProject
        {
            get { return _isTeamProject; }
            set
            {
                if (value == _isTeamProject)
                    return;
                _isTeamProject = value;
                _publishButton.SetTeamProject(value);
                if (value)
                {
                    if (ReferenceEquals(CurrentArea, _teamArea))
                        SetArea(_teamProjectArea);
                }
                else if (ReferenceEquals(CurrentArea, _teamProjectArea))
                {
                    SetArea(_teamArea);
                }
            }
        }

        /// <summary>
        /// Each field is applied only when present. IsUserOnly false means a team project: for
        /// example, false sets IsTeamProject to true, which replaces a shown _teamArea with
        /// _teamProjectArea.
        /// </summary>
        private void ApplyTeamPublishInfo(TeamPublishInfo info)
        {
            if (info.AutoGenUrl != null)
                _teamProjectArea.SetAutoGenUrl(info.AutoGenUrl);
            if (info.ProjectId != null)
            {
                _teamProjectArea.SetProject(info.ProjectId, info.WorkspaceName);
                _teamArea.SetProject(info.ProjectId, info.WorkspaceName);
                hdw.Xdn.kxd().PCAU().Team.JvWY().t0VQ(info.ProjectId);
            }

            if (info.WorkspaceName != null)
                hdw.Xdn.kxd().PCAU().Team.JvWY().WorkspaceName = info.WorkspaceName;
            if (info.IsUserOnly.HasValue)
                IsTeamProject = !info.IsUserOnly.Value;
        }

        /// <summary>
        /// Ignores the event when the active configuration is unchanged; otherwise it reloads the
        /// servers, keeping the local selection if the dialog was opened for local publishing, and
        /// points the picker at the selected login.
        /// </summary>
        private void OnActiveConfigurationChanged(object sender, EventArgs e)
        {
            if (_lastConfiguration == Configurations.Active)
                return;
            _lastConfiguration = Configurations.Active;
            LoadServers(_initialPublishType == PublishType.Local);
            RefreshPicker();
        }

        /// <summary>
        /// The picker follows SelectedLogin and is marked closed, so the next browse opens it
        /// fresh.
        /// </summary>
        private void RefreshPicker()
        {
            _pickerOpen = false;
            _projectPicker.SetLogin(SelectedLogin);
        }

        /// <summary>
        /// Both buttons are 228 by 26 and share OnPublishClicked; only the split button reports
        /// publish-type changes. hasPrototype tells it whether an update target exists.
        /// </summary>
        private void CreatePublishButtons(bool hasPrototype)
        {
            _localPublishButton = new FooterButton
            {
                Text = Quaratia.Localization.Localizer.GetText(StringPool.Get(149776)),
                Height = 26d,
                Width = 228d
            };
            _localPublishButton.AddClickHandler(OnPublishClicked);
            _publishButton = new PublishSplitButton(hdw.Xdn.kxd().PCAU().Team.FvBh())
            {
                Height = 26d,
                Width = 228d
            };
            _publishButton.AddClickHandler(OnPublishClicked);
            _publishButton.AddTypeChangedHandler(OnPublishTypeSelected);
            _publishButton.HasPrototype = hasPrototype;
            AddDisposables(new IDisposable[] { _localPublishButton, _publishButton });
        }

        /// <summary>
        /// Team areas exist only for team documents, so paths that touch _teamArea or
        /// _teamProjectArea run only when IsTeamDocument holds. The option tabs are created last;
        /// ApplyConfiguration needs them and _localArea.
        /// </summary>
        protected override void CreateControls()
        {
            _createArea = new CreatePublishArea();
            _createArea.SetDocumentName(hdw.Xdn.kxd().PCAU().f09C());
            _createArea.AddBrowseHandler(OnCreateAreaBrowse);
            _createArea.AddNameChangedHandler(OnCreateAreaNameChanged);
            _localArea = new LocalPublishArea(IsTeamDocument);
            // Shows the stored prototype name, falling back to its id, then to an empty string.
            var prototypeName = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeName
                                ?? hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId
                                ?? "";
            var workspaceName = hdw.Xdn.kxd().PCAU().DocumentSettings.WorkspaceName ?? "";
            _updateArea = new UpdatePublishArea(prototypeName, workspaceName)
            {
                LastPublishAddress = hdw.Xdn.kxd().PCAU().DocumentSettings.LastUsedPublishAddress
            };
            _overwriteArea = new OverwritePublishArea();
            _overwriteArea.AddBrowseHandler(OnOverwriteAreaBrowse);
            _overwriteArea.AddUrlChangedHandler(OnOverwriteUrlChanged);
            AddDisposables(new IDisposable[] { _createArea, _updateArea, _overwriteArea, _localArea });
            if (IsTeamDocument)
            {
                var teamSettings = hdw.Xdn.kxd().PCAU().Team.JvWY();
                _teamArea = new TeamPublishArea(teamSettings.H0VK(), hdw.Xdn.kxd().PCAU().Team.JvWY().WorkspaceName ?? "");
                _teamProjectArea = new TeamProjectPublishArea(hdw.Xdn.kxd().PCAU().Team.JvWY().H0VK(), hdw.Xdn.kxd().PCAU().Team.JvWY().WorkspaceName ?? "");
                RequestTeamPublishInfo(hdw.Xdn.kxd().PCAU().Team.cvWj());
                AddDisposables(new IDisposable[] { _teamArea, _teamProjectArea });
            }

            CreateOptionTabs();
        }

        /// <summary>
        /// Keeps the split button's type in step with the area just shown; PublishType is read from
        /// that area.
        /// </summary>
        protected override void SetArea(AxControl area)
        {
            base.SetArea(area);
            _publishButton.PublishType = PublishType;
        }

        /// <summary>
        /// The button is enabled first; Overwrite then disables it again until a prototype URL has
        /// been picked.
        /// </summary>
        private void OnPublishTypeSelected(object sender, SelectionChangedEventArgs e)
        {
            _publishButton.Enabled = true;
            var selectedType = _publishButton.SelectedType;
            switch (selectedType)
            {
                case PublishType.Initial:
                    SetArea(_createArea);
                    return;
                case PublishType.Update:
                    _updateArea.SetUrl(SelectedLogin.GetPrototypeUrl(PrototypeId));
                    SetArea(_updateArea);
                    return;
                case PublishType.Overwrite:
                    SetArea(_overwriteArea);
                    _publishButton.Enabled = !StringUtil.IsEmpty(_overwriteArea.PrototypeUrl);
                    return;
                case PublishType.Local:
                    SetArea(_localArea);
                    return;
                case PublishType.Team:
                    _teamArea.LoadProject(hdw.Xdn.kxd().PCAU().Team.cvWj().GetProjectId());
                    _teamProjectArea.LoadProject(hdw.Xdn.kxd().PCAU().Team.cvWj().GetProjectId());
                    SetArea(IsTeamProject ? (AxControl)_teamProjectArea : _teamArea);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// The create area browses for a folder (forFolder true); the overwrite area browses for a
        /// project (false).
        /// </summary>
        private void OnCreateAreaBrowse(object sender, EventArgs e)
        {
            TogglePicker((AxControl)sender, true);
        }

        /// <summary>
        /// A new prototype needs a non-empty name before it can be published.
        /// </summary>
        private void OnCreateAreaNameChanged(object sender, EventArgs e)
        {
            _publishButton.Enabled = !StringUtil.IsEmpty(_createArea.PrototypeName);
        }

        private void OnOverwriteAreaBrowse(object sender, EventArgs e)
        {
            TogglePicker((AxControl)sender, false);
        }

        private void OnOverwriteUrlChanged(object sender, EventArgs e)
        {
            _publishButton.Enabled = !StringUtil.IsEmpty(_overwriteArea.PrototypeUrl);
        }

        /// <summary>
        /// OrderedMap keeps insertion order, so the tabs appear as general, pages, notes, advanced.
        /// The keys are localized titles, so two equal titles would replace each other.
        /// </summary>
        private void CreateOptionTabs()
        {
            _generalTab = new GeneralOptionsTab();
            _pagesTab = new PagesOptionsTab();
            _notesTab = new NotesOptionsTab();
            _advancedTab = new AdvancedOptionsTab();
            var tabs = new OrderedMap<string, AxControl>();
            var generalTitle = Quaratia.Localization.Localizer.GetText(StringPool.Get(37910));
            tabs[generalTitle] = _generalTab;
            var pagesTitle = Quaratia.Localization.Localizer.GetText(StringPool.Get(35506));
            tabs[pagesTitle] = _pagesTab;
            var notesTitle = Quaratia.Localization.Localizer.GetText(StringPool.Get(36578));
            tabs[notesTitle] = _notesTab;
            var advancedTitle = Quaratia.Localization.Localizer.GetText(StringPool.Get(149868));
            tabs[advancedTitle] = _advancedTab;
            SetOptionTabs(tabs);
        }

        /// <summary>
        /// Any change of target clears the chosen folder id, so a folder picked for one target is
        /// not sent with another.
        /// </summary>
        private void OnPublishTargetChanged(object sender, EventArgs e)
        {
            FolderId = "";
        }

        public string Filename => _createArea.PrototypeName;

        public string LocalFilePath
        {
            get { return _localFilePath; }
            private set { _localFilePath = value; }
        }

        public bool Create => PublishType == PublishType.Initial;

        /// <summary>
        /// Update returns the id stored at construction; every other type returns the overwrite
        /// area's picked id.
        /// </summary>
        public string PrototypeId
        {
            get
            {
                if (PublishType == PublishType.Update)
                    return _originalPrototypeId;
                return _overwriteArea.PrototypeId;
            }
        }

        public string FolderId
        {
            get { return _folderId; }
            private set { _folderId = value; }
        }

        public bool PublishFlag
        {
            get { return _publishFlag; }
            private set { _publishFlag = value; }
        }

        /// <summary>
        /// Null when the current area does not implement IPublishNoteArea.
        /// </summary>
        public string PublishNote
        {
            get
            {
                var noteArea = CurrentArea as IPublishNoteArea;
                if (noteArea == null)
                    return null;
                return noteArea.PublishNote;
            }
        }

        public string LocalFolder
        {
            get { return _localArea.Folder; }
            private set { _localArea.Folder = value; }
        }

        public string Password
        {
            get { return _createArea.Password; }
            private set { _createArea.Password = value; }
        }

        public bool IsPasswordProtected => _createArea.IsPasswordProtected;

        /// <summary>
        /// The create area's workspace for Initial, the overwrite area's for Overwrite, and null
        /// for all other types, so OnDialogClosing leaves the stored workspace alone in those
        /// cases.
        /// </summary>
        public string WorkspaceName
        {
            get
            {
                if (PublishType == PublishType.Initial)
                    return _createArea.WorkspaceName;
                if (PublishType != PublishType.Overwrite)
                    return null;
                return _overwriteArea.WorkspaceName;
            }
        }

        /// <summary>
        /// The setter also shows the path in the create area.
        /// </summary>
        public string SelectedProjectPath
        {
            get { return _selectedProjectPath; }
            private set
            {
                _selectedProjectPath = value;
                _createArea.SetFolderPath(_selectedProjectPath);
            }
        }

        /// <summary>
        /// The plain team area hands off to the shell and skips the base handler. In beta builds,
        /// server publishing with an on-premises login is blocked with a message; local publishing
        /// is not affected.
        /// </summary>
        protected override void OnPublishClicked(object sender, EventArgs e)
        {
            if (ReferenceEquals(CurrentArea, _teamArea))
            {
                App.GetShell().PublishTeamProject(hdw.Xdn.kxd().PCAU().Team.cvWj().GetProjectId());
                return;
            }

            if (!ReferenceEquals(CurrentArea, _localArea) && Configurations.IsBeta)
            {
                var login = SelectedLogin;
                var isOnPremises = login != null && login.LoginType == LoginType.Onprem;
                if (isOnPremises)
                {
                    App.ShowMessage(Quaratia.Localization.Localizer.GetText(StringPool.Get(149882)), Quaratia.Localization.Localizer.GetText(StringPool.Get(150154)));
                    return;
                }
            }

            base.OnPublishClicked(sender, e);
        }

        /// <summary>
        /// The team refresh timer is stopped whatever the result; only an OK result goes on. Team
        /// publishing either keeps the dialog open (plain team area) or marks publishing as
        /// started. Other types store names, commit and save settings, then prepare the local
        /// folder or, for server types, check sign-in, save an upload copy and build the request
        /// map.
        /// </summary>
        public override void OnDialogClosing(object sender, DialogClosingEventArgs e)
        {
            if (IsTeamDocument && _teamRefreshTimer != null)
            {
                _teamRefreshTimer.Stop();
                _teamRefreshTimer.RemoveTickHandler(OnTeamRefreshTick);
                _teamRefreshTimer.Dispose();
            }

            base.OnDialogClosing(sender, e);
            if (Form.DialogResult != AxDialogResult.OK)
                return;

            if (PublishType == PublishType.Team)
            {
                // The plain team area was already handed to the shell in OnPublishClicked, so the
                // close is cancelled.
                if (ReferenceEquals(CurrentArea, _teamArea))
                {
                    e.Cancel = true;
                    return;
                }

                GetPublishController().SetPublishing(true);
                hdw.Xdn.kxd().PCAU().Team.Wvmc(true);
                return;
            }

            if (PublishType == PublishType.Initial)
                hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeName = _createArea.PrototypeName;
            else if (PublishType == PublishType.Overwrite)
                hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeName = _overwriteArea.PrototypeName;

            if (StringUtil.HasText(WorkspaceName))
                hdw.Xdn.kxd().PCAU().DocumentSettings.WorkspaceName = WorkspaceName;

            hdw.Xdn.kxd().CommitOuterObject(true);
            hdw.Xdn.kxd().PCAU().SaveDocumentSettings();

            // Local publishing ends here: success lets the dialog close; failure cancels the close
            // and shows any error.
            string error;
            if (PublishType == PublishType.Local)
            {
                if (PrepareLocalFolder(out error))
                    return;
                e.Cancel = true;
                if (error != null)
                    ShowNotification(error, false);
                return;
            }

            // Server publishing needs a signed-in selected login; otherwise the close is
            // cancelled.
            if (!AppState.EnsureSignedIn(SelectedLogin))
            {
                e.Cancel = true;
                return;
            }

            SaveUploadCopy();
            var data = new OrderedMap<string, string>();
            data[StringPool.Get(74350)] = SelectedLogin.Email;
            // The size is read from the copy SaveUploadCopy just wrote, so that call must come
            // first.
            data[StringPool.Get(150224)] = new FileInfo(LocalFilePath).Length.ToString();
            data[StringPool.Get(4998)] = AppInfo.BuildNumber.ToString();
            data[StringPool.Get(74488)] = PasswordCodec.Encode(SelectedLogin.Password);
            data[StringPool.Get(74398)] = SelectedLogin.GetClientKey();
            data[StringPool.Get(69328)] = Localization.LanguageCode;
            // Overwrite counts as new together with Initial; Update does not.
            var isNewPrototype = PublishType == PublishType.Initial || PublishType == PublishType.Overwrite;
            data[StringPool.Get(74444)] = isNewPrototype.ToString();
            // The token is sent only for logins that use one.
            if (SelectedLogin.UsesToken())
                data[StringPool.Get(74460)] = SelectedLogin.Token;

            switch (PublishType)
            {
                case PublishType.Initial:
                    data[StringPool.Get(150248)] = _createArea.PrototypeName;
                    if (!string.IsNullOrEmpty(FolderId))
                        data[StringPool.Get(74542)] = FolderId;
                    break;
                case PublishType.Update:
                    data[StringPool.Get(74562)] = hdw.Xdn.kxd().PCAU().DocumentSettings.PrototypeId;
                    break;
                case PublishType.Overwrite:
                    data[StringPool.Get(74562)] = PrototypeId;
                    data[StringPool.Get(150248)] = hdw.Xdn.kxd().PCAU().f09C();
                    break;
            }

            // Only Initial posts from here; for the other types the dialog closes at this point.
            if (PublishType != PublishType.Initial)
                return;
            if (RequestPublish(data, out error))
                return;
            e.Cancel = true;
            if (error != null)
                ShowNotification(error, false);
        }

        /// <summary>
        /// Checks the create area's name for any character in InvalidNameChars, then stores the
        /// prototype config id and posts the map to the selected host. For example, a name
        /// containing '/' fails with that character in the message. On failure, an expired session
        /// clears the login's session and returns the server's message. Otherwise the error comes
        /// from the error type if one is given, else from the message.
        /// </summary>
        private bool RequestPublish(OrderedMap<string, string> data, out string error)
        {
            error = null;
            PublishFlag = false;
            var name = _createArea.PrototypeName;
            for (var i = 0; i < name.Length; i++)
            {
                var ch = name[i];
                if (InvalidNameChars.Contains(ch))
                {
                    error = Quaratia.Localization.Localizer.Format(StringPool.Get(150268), new object[] { ch });
                    return false;
                }
            }

            hdw.Xdn.kxd().PCAU().DocumentSettings.ValderoPrototypeConfigId = GetPrototypeConfigId();
            ShareApi.PrepareRequest();
            var response = ShareApi.Post(string.Concat(SelectedLogin.Host, StringPool.Get(150348)), data, null, null, null);
            // The response must carry a boolean success value under this key; false leads to the
            // error handling below.
            if (!(bool)response[StringPool.Get(69180)])
            {
                if (HandleSessionExpired(response))
                {
                    error = (string)response[StringPool.Get(69216)];
                    return false;
                }

                var redirect = (string)response[StringPool.Get(50978)];
                var errorType = response[StringPool.Get(69244)];
                error = errorType != null
                    ? ValderoErrors.GetMessage((ValderoErrorType)errorType, "", PrototypeId)
                    : (string)response[StringPool.Get(69216)];
                // Even with an error set, true is returned when the response carries a redirect
                // and the type is Overwrite.
                return redirect != null && PublishType == PublishType.Overwrite;
            }

            return true;
        }

        /// <summary>
        /// Saves a copy under the temp directory in a pooled subfolder, then in a folder named by
        /// CreateTempFolderName. The file name joins the document's name with a pooled string and
        /// an extension chosen by IsLibrary. LocalFilePath records where the copy went.
        /// </summary>
        private void SaveUploadCopy()
        {
            var uploadRoot = Path.Combine(App.GetPaths().TempDirectory, StringPool.Get(73922));
            Directory.CreateDirectory(uploadRoot);
            var uploadFolder = Path.Combine(uploadRoot, CreateTempFolderName());
            Directory.CreateDirectory(uploadFolder);
            var extension = hdw.Xdn.kxd().rCA5().IsLibrary() ? StringPool.Get(24116) : StringPool.Get(24142);
            LocalFilePath = Path.Combine(uploadFolder, string.Concat(hdw.Xdn.kxd().rCA5().Name, StringPool.Get(1512), extension));
            hdw.Xdn.kxd().PCAU().SaveCopy(LocalFilePath, false);
        }

        /// <summary>
        /// True only when the expired-session key is present and true; the selected login's session
        /// is cleared so the user must sign in again.
        /// </summary>
        private bool HandleSessionExpired(OrderedMap<string, object> response)
        {
            if (response.ContainsKey(StringPool.Get(74000)) && (bool)response[StringPool.Get(74000)])
            {
                SelectedLogin.ClearSession();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fails on an empty sitemap. With the project folder in use, that folder replaces the
        /// typed one. The path is trimmed and stripped of trailing slashes, then written back to
        /// ProjectFolder or LastFolder. An empty result fails. The parent is the text before the
        /// last separator, so "C:\out\site" gives "C:\out"; a path with no separator, or one only
        /// at index 0, is its own parent.
        /// </summary>
        private bool PrepareLocalFolder(out string error)
        {
            error = null;
            if (EnumerableUtil.IsNullOrEmpty(hdw.Xdn.kxd().rCA5().Sitemap.Tree.Children))
            {
                error = Messages.EmptySitemap;
                return false;
            }

            if (PublishConfig.UseProjectFolder && PublishToProjectFolder)
                LocalFolder = PublishConfig.ProjectFolder;
            LocalFolder = LocalFolder.Trim().TrimEnd('\\', '/');
            if (PublishConfig.UseProjectFolder && PublishToProjectFolder)
                PublishConfig.ProjectFolder = LocalFolder;
            else
                PublishConfig.LastFolder = LocalFolder;

            if (LocalFolder.Length == 0)
            {
                error = Quaratia.Localization.Localizer.GetText(StringPool.Get(150402));
                return false;
            }

            var separatorIndex = LocalFolder.Replace('/', '\\').LastIndexOf('\\');
            var parentFolder = separatorIndex > 0 ? LocalFolder.Substring(0, separatorIndex) : LocalFolder;
            // A missing parent, other than the default prototype path, asks for confirmation; the
            // alternate choice switches to the last folder through OnUseLastFolder, and any result
            // other than OK stops without an error message.
            if (parentFolder != PathDefaults.DefaultPrototypePath && !Directory.Exists(parentFolder))
            {
                var confirmDialog = new ConfirmDialog(
                    Quaratia.Localization.Localizer.GetText(StringPool.Get(150538)),
                    Quaratia.Localization.Localizer.GetText(StringPool.Get(150600)),
                    Quaratia.Localization.Localizer.GetText(StringPool.Get(74444)),
                    Quaratia.Localization.Localizer.GetText(StringPool.Get(68986)),
                    Quaratia.Localization.Localizer.GetText(StringPool.Get(147436)),
                    new AxSize(350d, 120d));
                confirmDialog.AddAlternateHandler(OnUseLastFolder);
                if (confirmDialog.ShowModal() != AxDialogResult.OK)
                    return false;
            }

            // Creation failures are reported with a localized message instead of being thrown.
            if (!Directory.Exists(LocalFolder))
            {
                try
                {
                    Directory.CreateDirectory(LocalFolder);
                }
                catch (Exception)
                {
                    error = Quaratia.Localization.Localizer.GetText(StringPool.Get(18856));
                    return false;
                }
            }

            // Recorded as published to the project folder only when that folder is in use.
            PublishConfig.PublishedToProjectFolder = PublishConfig.UseProjectFolder ? PublishToProjectFolder : false;
            return true;
        }

        /// <summary>
        /// Alternate button of the confirmation: replaces the target with the trimmed last folder
        /// and closes the confirmation.
        /// </summary>
        private void OnUseLastFolder(object sender, EventArgs e)
        {
            LocalFolder = PublishConfig.LastFolder.Trim().TrimEnd('\\', '/');
            PublishConfig.LastFolder = LocalFolder;
            ((ConfirmDialog)sender).Form.Close();
        }

        /// <summary>
        /// Title is picked by whether the message came from the picker. The window sits at the
        /// owner's bottom-right, shifted by the editor's right edge minus the main window width,
        /// plus 16 on PC, then 10 more left and 10 up. For example, an editor right edge of 1200 in
        /// a 1250-wide window gives -50, -34 on PC, and an X offset of -44. Any previous
        /// notification is hidden so only one shows.
        /// </summary>
        private void ShowNotification(string message, bool fromPicker = false)
        {
            var title = fromPicker ? StringPool.Get(150786) : StringPool.Get(150738);
            var notification = new PublishNotification(title, message, false);
            var editor = (DiagramEditorView)hdw.Xdn.kxd().DiagramEditor;
            var editorLocation = editor.Location;
            var editorRight = editorLocation.X + editor.Size.Width;
            var offsetX = editorRight - ((MainWindow)hdw.Xdn.kxd().RCAD()).Rect.Width;
            if (App.Information.OperatingSystem == OS.PC)
                offsetX = offsetX + 16d;
            notification.Window.SetOwner(hdw.Xdn.kxd().RCAD());
            notification.Window.StartupLocation = StartupLocationMode.BottomRightOwner;
            notification.Window.Offset = new AxPoint(offsetX - 10d, -10d);
            _notification?.Hide();
            _notification = notification;
            notification.Show(AxPoint.Empty);
        }

        public string TempFolderName
        {
            get { return _tempFolderName; }
            private set { _tempFolderName = value; }
        }

        /// <summary>
        /// Joins a pooled prefix with the current local tick count, which changes every 100 ns, so
        /// repeated publishes get separate folders; the name is also kept in TempFolderName.
        /// </summary>
        private string CreateTempFolderName()
        {
            var folderName = string.Concat(StringPool.Get(150834), DateTime.Now.Ticks.ToString());
            TempFolderName = folderName;
            return folderName;
        }

        /// <summary>
        /// A picked folder sets the create area's path (with a pooled prefix removed), folder id
        /// and workspace. Any other item fills the overwrite area with its id, resolved URL, name
        /// and workspace.
        /// </summary>
        private void OnProjectPicked(object sender, PickedEventArgs e)
        {
            var item = e.SelectedItem as ProjectPicker.PickedItem;
            if (item == null)
                return;
            if (item.Type == PickedItemType.Folder)
            {
                SelectedProjectPath = item.Path.Replace(StringPool.Get(150848), "");
                FolderId = item.Id;
                _createArea.WorkspaceName = item.WorkspaceName;
                return;
            }

            _overwriteArea.PrototypeId = item.Id;
            _overwriteArea.PrototypeUrl = GetPrototypeUrl(item.Id);
            _overwriteArea.PrototypeName = item.Name;
            _overwriteArea.WorkspaceName = item.WorkspaceName;
        }

        /// <summary>
        /// Asks the selected host for the project's URL. If the request throws, the failure is
        /// logged; if it throws or returns no text, the URL is built from the host, a pooled path
        /// and the id.
        /// </summary>
        private string GetPrototypeUrl(string prototypeId)
        {
            try
            {
                var requestUrl = string.Concat(SelectedLogin.Host, StringPool.Get(150874), prototypeId);
                string projectUrl = null;
                HttpUtil.Execute(requestUrl, request => projectUrl = ReadProjectUrl(request), false);
                if (StringUtil.HasText(projectUrl))
                    return projectUrl;
            }
            catch (Exception ex)
            {
                Log.Write(string.Concat(StringPool.Get(150934), prototypeId, StringPool.Get(151026), ex.Message));
            }

            return string.Concat(SelectedLogin.Host, StringPool.Get(29808), prototypeId);
        }

        /// <summary>
        /// Adds the selected login's auth cookies, creating a container if the request has none,
        /// then parses the JSON reply. Returns the value under the pooled key when it is a string,
        /// and null when the stream, the parsed result or its data is missing.
        /// </summary>
        private string ReadProjectUrl(HttpWebRequest request)
        {
            if (request.CookieContainer == null)
                request.CookieContainer = new CookieContainer();
            ShareApi.AddAuthCookies(request.CookieContainer, SelectedLogin);
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            {
                if (stream == null)
                    return null;
                var result = JsonConvert.DeserializeObject<ResponseObject<OrderedMap<string, object>>>(new StreamReader(stream).ReadToEnd());
                var data = result != null ? result.data : null;
                if (data == null)
                    return null;
                return data[StringPool.Get(151052)] as string;
            }
        }

        /// <summary>
        /// The selected login must be signed in. While the picker is open, a second browse closes
        /// it. Otherwise Open reports whether it opened, limited to the two shortcut file types,
        /// and any error is shown with the picker title.
        /// </summary>
        private void TogglePicker(AxControl area, bool forFolder)
        {
            if (!AppState.EnsureSignedIn(SelectedLogin))
                return;
            if (_pickerOpen)
            {
                _projectPicker.Close(forFolder, area);
                return;
            }

            _pickerOpen = _projectPicker.Open(forFolder, area, out var error, false, new[] { ShortcutFileType.Rp, ShortcutFileType.Lib });
            if (error != null)
                ShowNotification(error, true);
        }

        /// <summary>
        /// Static event handlers are removed before base disposal so Configurations.ActiveChanged
        /// no longer reaches this dialog.
        /// </summary>
        public override void Dispose()
        {
            UnsubscribeEvents();
            base.Dispose();
        }

        private void SubscribeEvents()
        {
            Configurations.ActiveChanged += OnActiveConfigurationChanged;
            if (IsTeamDocument)
                LoginStore.AddLoginChangedHandler(OnTeamLoginChanged);
        }

        private void UnsubscribeEvents()
        {
            Configurations.ActiveChanged -= OnActiveConfigurationChanged;
            if (IsTeamDocument)
                LoginStore.RemoveLoginChangedHandler(OnTeamLoginChanged);
        }

        /// <summary>
        /// Builds "prefix, separator, name", or the name alone without a prefix. While the width
        /// from AxControl.cYUn exceeds maxWidth, the prefix loses its last character and is
        /// trimmed, and the text is rebuilt with a second pooled separator. Once the prefix is 3
        /// characters or fewer, AxControl.mYUc handles the text instead. A 6-character prefix that
        /// never fits is tried at 5, 4 and 3 characters before that fallback. Leading backslashes
        /// are trimmed from the loop's result.
        /// </summary>
        public static string FitText(object name, object prefix, double maxWidth, object font)
        {
            var text = StringUtil.HasText((string)prefix)
                ? string.Concat((string)prefix, StringPool.Get(29814), (string)name)
                : (string)(name ?? "");
            var width = AxControl.cYUn(text, font, 10000d, true).Width;
            const int minPrefixLength = 3;
            while (width > maxWidth)
            {
                if ((((string)prefix)?.Length ?? 0) <= minPrefixLength)
                    return AxControl.mYUc(text, maxWidth, font, true, true);
                prefix = ((string)prefix).Remove(((string)prefix).Length - 1).Trim();
                text = string.Concat((string)prefix, StringPool.Get(151080), (string)name);
                width = AxControl.cYUn(text, font, 10000d, true).Width;
            }

            return text.TrimStart('\\');
        }

        /// <summary>
        /// Faulted results are ignored; otherwise the result is applied on the shell through
        /// Invoke, since the continuation may run off the UI thread.
        /// </summary>
        private void OnTeamPublishInfoReceived(Task<TeamPublishInfo> task)
        {
            if (task.IsCompleted && !task.IsFaulted)
                App.GetShell().Invoke(() => ApplyTeamPublishInfo(task.Result), true);
        }
    }
}
