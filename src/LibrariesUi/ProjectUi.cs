/*
 * Implements a toolbox panel that lists libraries in a combo box, shows the chosen library's
 * contents in a tree and drives a LibraryManager to load them. A selection flows from
 * OnLibrarySelectionChanged into SelectLibrary, which either loads a library the manager already
 * has through LoadLibrary, or records pendingLibraryName or allLibrariesPending and shows a
 * loading panel until OnLibrariesChanged or OnLibraryLoaded completes the request.
 * RefreshLibraryList rebuilds the combo box and the libraryPaths map from display names to paths,
 * which the lookups and loads then rely on. A search header lets typing in the tree start a
 * filtered search. BuildMenus builds an options menu whose extra diagnostic, testing and server
 * commands appear only when DebugSettings.RunDebug is set, and static helpers download pages over
 * HTTP and write generated files.
 */
using Localizer = global::Quaratia.Localization.Localizer;
namespace LibrariesUi
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.DocumentModel.Saving;
    using Quaratia.GarbageCollection;
    using Quaratia.Platform;
    using Quaratia.Platform.Component.Menus;
    using Quaratia.Platform.WindowlessControls;
    using Icons = global::t7O.c77;

    public class ProjectUi : ToolBoxItem
    {
        /// <summary>
        /// Base address read once from the string table; WriteFontPages writes it into its header
        /// and BuildFontEntry builds every replacement reference from it.
        /// </summary>
        private static readonly string ResourceBaseUrl;
        /// <summary>
        /// RegexOptions.RightToLeft makes Match scan from the end of the input, so BuildFontEntry
        /// gets the last occurrence in a page rather than the first.
        /// </summary>
        private static readonly Regex ValueRegex;
        /// <summary>
        /// Every match of this pattern in a page's HTML is replaced by BuildFontEntry with a
        /// reference built from ResourceBaseUrl and the resolved name.
        /// </summary>
        private static readonly Regex ReplaceRegex;
        /// <summary>
        /// BuildFontEntry returns null for any key that contains one of these strings, so
        /// WriteFontPages writes no line for that page.
        /// </summary>
        private static readonly string[] SkippedKeywords;
        /// <summary>
        /// Maps a resolved font name to the name used in the generated reference; all six keys map
        /// to the same value, and names not listed are used unchanged.
        /// </summary>
        private static readonly Dictionary<string, string> NameAliases;

        /// <summary>
        /// Tree showing the selected library's contents; the key handlers move focus between it and
        /// the search box.
        /// </summary>
        public LibraryTreeControl LibraryTree;
        /// <summary>
        /// SwapControls exchanges this panel with loadingPanel: LoadLibrary and ShowAllLibraries
        /// show it, and ShowLoading puts the loading panel in the tree's place.
        /// </summary>
        public PanelControl ContentPanel;
        private LoadingPanel loadingPanel;
        private Label statusLabel;
        private SearchBox searchBox;
        protected Label SearchLabel;
        /// <summary>
        /// Two-way map between the display name shown in the list and the library path;
        /// RefreshLibraryList rebuilds it, ShowLoading and FindLibrary look up by name, and
        /// SelectLibraryInList looks up by path.
        /// </summary>
        private readonly BiDictionary<string, string> libraryPaths;

        /// <summary>
        /// Each command gets its name from the string table in the constructor; the menus built in
        /// BuildMenus hold them, and ShowLoading and UpdateCommandStates switch their enabled
        /// state.
        /// </summary>
        private readonly Command editLibraryCommand;
        private readonly Command removeLibraryCommand;
        private readonly Command refreshLibraryCommand;
        private readonly Command debugCommand;
        private readonly Command loadTestSuiteCommand;
        private readonly Command runTestSuiteCommand;
        private readonly Command runTestSuiteFolderCommand;
        private readonly Command crashCommand;
        private readonly Command crashCountdownCommand;
        private readonly Command crashOnTextCommand;
        private readonly Command countObjectsCommand;
        private readonly Command collectGarbageCommand;
        private readonly Command traceCommandsCommand;
        private readonly Command traceEventsCommand;
        private readonly Command leakTestCommand;
        private readonly Command leakReportCommand;
        private readonly Command inspectTreeCommand;
        private readonly Command dumpStateCommand;
        private readonly Command profileCommand;
        private readonly Command showRedrawCommand;
        private readonly Command showLayoutCommand;
        private readonly Command showHitTestCommand;
        private readonly Command renderStatsCommand;
        private readonly Command documentStatsCommand;
        private readonly Command versionHistoryCommand;
        private readonly Command diagnosticsCommand;
        private readonly Command resetRenderStatsCommand;
        private readonly Command systemInfoCommand;
        private readonly Command experimentalFeaturesCommand;
        private readonly Command legacyRenderingCommand;
        private readonly Command exportStringsCommand;
        private readonly Command validateDiagramsCommand;
        private readonly Command createImageLibraryCommand;
        private readonly Command showPanelCommand;
        private readonly Command productionServerCommand;
        private readonly Command stagingServerCommand;
        private readonly Command customServerCommand;
        private readonly Command updateWikiCommand;
        private readonly Command logWindowCommand;
        private readonly Command addLibraryFolderCommand;
        private readonly Command checkUpdatesCommand;
        private readonly Command openFolderCommand;
        private readonly Command libraryMenuCommand;
        private readonly Command optionsMenuCommand;
        private readonly Command searchCommand;
        private readonly Command loadLibraryCommand;

        private LibraryComboBox libraryList;
        private ToolBoxItem.ToolBoxHeader header;
        private ToolBarButton optionsButton;
        /// <summary>
        /// Re-entry guard for OnLibrarySelectionChanged; it is set only through the scope that
        /// SuppressSelectionChanged returns.
        /// </summary>
        private bool suppressSelectionChanged;
        /// <summary>
        /// Set when all libraries are requested before the manager has loaded; OnLibrariesChanged
        /// then calls ShowAllLibraries and SelectLibrary clears it.
        /// </summary>
        private bool allLibrariesPending;
        /// <summary>
        /// Name of a library requested before it could be found; OnLibraryLoaded compares each
        /// loaded library's name against it and loads the match.
        /// </summary>
        private string pendingLibraryName;
        /// <summary>
        /// Keeps the search text while search is toggled off so OnSearchToggled can restore it;
        /// starting a search by typing in the tree clears it.
        /// </summary>
        private string savedSearchText;
        /// <summary>
        /// Decremented once per OnEditorTextChanged call; the message box appears once it has
        /// reached zero.
        /// </summary>
        private int crashCountdown;

        /// <summary>
        /// Builds the hidden search label and every command; toggle commands start off except the
        /// experimental features toggle, which starts from the current FeatureFlags value.
        /// </summary>
        public ProjectUi()
        {
            this.SearchLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.SearchLabel.SetControlSize(ControlSize.Small);
            this.SearchLabel.Font = Platform.FontManager.SmallFont;
            this.SearchLabel.SetMargins(HeaderMargins);
            this.SearchLabel.SetText(StringTable.Get(31572));
            this.SearchLabel.HorizontalAlignment = AxStringAlignment.Center;
            // The label stays hidden until UpdateSearchInfo finds a non-blank search with no
            // results.
            this.SearchLabel.Visible = false;
            this.libraryPaths = new BiDictionary<string, string>();
            this.editLibraryCommand = CreateButtonCommand(46770);
            this.removeLibraryCommand = CreateButtonCommand(46796);
            this.refreshLibraryCommand = CreateButtonCommand(46822);
            this.debugCommand = CreateButtonCommand(46852);
            this.loadTestSuiteCommand = CreateButtonCommand(46902);
            this.runTestSuiteCommand = CreateButtonCommand(46960);
            this.runTestSuiteFolderCommand = CreateButtonCommand(46960);
            this.crashCommand = CreateButtonCommand(47002);
            this.crashCountdownCommand = CreateButtonCommand(47054);
            this.crashOnTextCommand = CreateButtonCommand(47124);
            this.countObjectsCommand = CreateButtonCommand(47160);
            this.collectGarbageCommand = CreateButtonCommand(47196);
            this.traceCommandsCommand = CreateToggleCommand(47238, false);
            this.traceEventsCommand = CreateToggleCommand(47238, false);
            this.leakTestCommand = CreateButtonCommand(47274);
            this.leakReportCommand = CreateButtonCommand(47310);
            this.inspectTreeCommand = CreateButtonCommand(47346);
            this.dumpStateCommand = CreateButtonCommand(47380);
            this.profileCommand = CreateButtonCommand(47424);
            this.showRedrawCommand = CreateToggleCommand(47466, false);
            this.showLayoutCommand = CreateToggleCommand(47466, false);
            this.showHitTestCommand = CreateToggleCommand(47528, false);
            this.renderStatsCommand = CreateButtonCommand(47572);
            this.documentStatsCommand = CreateButtonCommand(47604);
            this.versionHistoryCommand = CreateButtonCommand(47648);
            this.diagnosticsCommand = CreateButtonCommand(47688);
            this.resetRenderStatsCommand = CreateButtonCommand(47742);
            this.systemInfoCommand = CreateButtonCommand(47786);
            this.experimentalFeaturesCommand = CreateToggleCommand(47810, FeatureFlags.ExperimentalFeatures);
            this.legacyRenderingCommand = CreateToggleCommand(47848, false);
            this.exportStringsCommand = CreateButtonCommand(47892);
            this.validateDiagramsCommand = CreateButtonCommand(47926);
            this.createImageLibraryCommand = CreateButtonCommand(47974);
            this.showPanelCommand = CreateButtonCommand(48016);
            this.productionServerCommand = CreateToggleCommand(48060, false);
            this.stagingServerCommand = CreateToggleCommand(48102, false);
            this.customServerCommand = CreateToggleCommand(48140, false);
            this.updateWikiCommand = CreateButtonCommand(48186);
            this.logWindowCommand = CreateButtonCommand(48206);
            this.addLibraryFolderCommand = CreateButtonCommand(48246);
            this.checkUpdatesCommand = CreateButtonCommand(48272);
            this.openFolderCommand = CreateButtonCommand(48316);
            this.libraryMenuCommand = CreateMenuCommand(48342);
            this.optionsMenuCommand = CreateMenuCommand(48372);
            this.searchCommand = CreateToggleCommand(48404, false);
            this.loadLibraryCommand = CreateButtonCommand(48434);
            this.savedSearchText = "";
            // Starting value for the countdown; OnStartCrashCountdown resets it to 50.
            this.crashCountdown = 25;
        }

        /// <summary>
        /// Fills the static lookup data used by the page download and font generation helpers
        /// before any instance exists.
        /// </summary>
        static ProjectUi()
        {
            ResourceBaseUrl = StringTable.Get(48468);
            ValueRegex = new Regex(StringTable.Get(48494), RegexOptions.RightToLeft);
            ReplaceRegex = new Regex(StringTable.Get(48538));
            SkippedKeywords = new string[] { StringTable.Get(48576), StringTable.Get(48600), StringTable.Get(48622), StringTable.Get(48644), StringTable.Get(48662), StringTable.Get(48674), StringTable.Get(48686) };
            NameAliases = new Dictionary<string, string>
            {
                { StringTable.Get(48698), StringTable.Get(48736) },
                { StringTable.Get(48782), StringTable.Get(48736) },
                { StringTable.Get(48810), StringTable.Get(48736) },
                { StringTable.Get(48842), StringTable.Get(48736) },
                { StringTable.Get(48872), StringTable.Get(48736) },
                { StringTable.Get(48906), StringTable.Get(48736) }
            };
        }

        /// <summary>
        /// Makes a plain button command with the looked-up name, no icons and no shortcuts.
        /// </summary>
        private static Command CreateButtonCommand(int nameId)
        {
            return new Command(StringTable.Get(nameId), new ButtonCommandInfo(null, null, Array.Empty<Shortcut>()), null, null, null, null);
        }

        /// <summary>
        /// Makes a toggle command whose initial state is value; the handlers read the state back by
        /// unboxing Info.Value to bool.
        /// </summary>
        private static Command CreateToggleCommand(int nameId, bool value)
        {
            return new Command(StringTable.Get(nameId), new ToggleCommandInfo(value, null, null, Array.Empty<Shortcut>()), null, null, null, null);
        }

        /// <summary>
        /// Makes a command whose MenuCommandInfo starts without a menu; BuildMenus attaches one, so
        /// it must run before OnOptionsButtonClick reads it.
        /// </summary>
        private static Command CreateMenuCommand(int nameId)
        {
            return new Command(StringTable.Get(nameId), new MenuCommandInfo(), null, null, null, null);
        }

        /// <summary>
        /// Library manager that does the loading; every library operation in this class goes
        /// through it, and Dispose disposes it.
        /// </summary>
        private LibraryManager Manager { get; set; }

        /// <summary>
        /// Places the panel among the interface-control tools of the toolbox.
        /// </summary>
        public override ToolBoxContext ToolBoxContext
        {
            get
            {
                return ToolBoxContext.InterfaceControl;
            }
        }

        /// <summary>
        /// Label text is translated on each read, so it follows the current language.
        /// </summary>
        public override string LabelText
        {
            get
            {
                return Localizer.Translate(StringTable.Get(4154));
            }
        }

        public override string ToolBoxSectionName
        {
            get
            {
                return StringTable.Get(7872);
            }
        }

        /// <summary>
        /// Position of this item inside its toolbox section relative to the other items.
        /// </summary>
        public override int ToolBoxSortOrder
        {
            get
            {
                return 500;
            }
        }

        /// <summary>
        /// The manager is disposed before the base, so Manager must be set by then or this throws.
        /// </summary>
        public override void Dispose()
        {
            this.Manager.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// From here on, every document change points the manager at the client's current design
        /// document.
        /// </summary>
        public override void InitializeUI()
        {
            this.Client.LocalClient.DocumentChanged += this.OnDocumentChanged;
        }

        /// <summary>
        /// Shows or hides a centered "no results" message under the search header, built from the
        /// selected library's name and the search text.
        /// </summary>
        private void UpdateSearchInfo(string searchText)
        {
            bool noSearch = StringHelpers.IsBlank(searchText);
            // Either condition hides the label: any results at all, or a blank search (blank as
            // StringHelpers.IsBlank defines it).
            if (this.LibraryTree.GetResultCount() > 0 | noSearch)
            {
                this.SearchLabel.Visible = false;
                return;
            }

            if (this.LibraryTree.GetResultCount() != 0)
            {
                return;
            }

            string libraryName = this.libraryList.GetSelectedDisplayText();
            // Regex.Escape makes the table string match literally, and IgnoreCase accepts any
            // casing; only names that do not already contain it get the suffix appended.
            if (!Regex.IsMatch(libraryName, Regex.Escape(StringTable.Get(37034)), RegexOptions.IgnoreCase))
            {
                libraryName = libraryName + StringTable.Get(37050);
            }

            // Three runs: the translated lead text with the library name embedded, the search text
            // in bold italic and primary color, and the translated trailing text.
            var runs = new TextRun[]
            {
                new TextRun(Localizer.Translate(StringTable.Get(37070) + libraryName + StringTable.Get(37102)), null)
                {
                    Typeface = this.SearchLabel.Font.Bold(), Color = UiHelpers.Colors.MediumTextColor
                },
                new TextRun(searchText ?? "", null)
                {
                    Typeface = this.SearchLabel.Font.Italic().Bold(), Color = UiHelpers.Colors.PrimaryTextColor
                },
                new TextRun(Localizer.Translate(StringTable.Get(37130)), null)
                {
                    Typeface = this.SearchLabel.Font.Bold(), Color = UiHelpers.Colors.MediumTextColor
                }
            };
            // One centered paragraph with no indent and default spacing replaces whatever the
            // label showed before.
            this.SearchLabel.AttributedString = new AttributedString(new[] { new Paragraph(runs, AxStringAlignment.Center, 0d, default(ParagraphSpacing)) });
            this.SearchLabel.Visible = true;
        }

        /// <summary>
        /// Builds the search header: a hidden, borderless search box wired to the search handlers
        /// and paired with searchCommand, plus a button that opens the options menu.
        /// </summary>
        private ControlBase CreateHeaderControl()
        {
            var box = new SearchBox(false, true);
            box.SetControlSize(ControlSize.Regular);
            box.Visible = false;
            box.SetBorderVisible(false);
            this.searchBox = box;
            this.searchBox.TextChanged += this.OnSearchTextChanged;
            this.searchBox.KeyDown += this.OnSearchBoxKeyDown;
            this.searchBox.LostFocus += this.OnSearchBoxLostFocus;
            // The header ties the search box to searchCommand, whose toggle value is what
            // IsSearchMode reads.
            this.header = new ToolBoxItem.ToolBoxHeader(this.searchBox, this.searchCommand);
            this.header.Control.ToolTip = Localizer.Translate(StringTable.Get(36368));
            this.optionsButton = new MenuButton
            {
                Image = Icons.kabob,
                ToolTip = Localizer.Translate(StringTable.Get(37136))
            };
            this.optionsButton.Click += this.OnOptionsButtonClick;
            return CreateLayout(this.header, new ToolBarItem[] { this.optionsButton });
        }

        /// <summary>
        /// Casts the command info back to MenuCommandInfo and shows the menu BuildMenus attached,
        /// so BuildMenus must run first.
        /// </summary>
        private void OnOptionsButtonClick(object sender, ClickEventArgs e)
        {
            this.optionsButton.ShowMenu(((MenuCommandInfo)this.optionsMenuCommand.Info).GetMenu());
        }

        /// <summary>
        /// Reloads libraries, optionally only the given path, rebuilds the list and then chooses a
        /// selection.
        /// </summary>
        public void ReloadLibraries(string path = null)
        {
            this.Manager.Reload(path);
            this.RefreshLibraryList();
            if (path != null)
            {
                // After a path reload, the library is selected under the display name
                // Library.GetDisplayName derives from the path.
                this.SelectLibrary(Library.GetDisplayName(path), false);
            }
            else if (!this.SelectLibrary(UserSettings.CurrentLibraryName, false)
                     && !this.SelectLibrary(LibraryManager.DefaultLibraryName, false))
            {
                this.SelectLibrary(LibraryManager.AllLibrariesName, false);
            }
        }

        /// <summary>
        /// Search mode is the toggle value of searchCommand; the cast assumes Info.Value is a boxed
        /// bool.
        /// </summary>
        private bool IsSearchMode
        {
            get
            {
                return (bool)this.searchCommand.Info.Value;
            }
        }

        /// <summary>
        /// Filters the library view with the trimmed text only while search mode is on; the message
        /// is updated either way, with the untrimmed text.
        /// </summary>
        private void OnSearchTextChanged(object sender, EventArgs e)
        {
            string text = this.searchBox.Text;
            if (this.IsSearchMode)
            {
                this.Manager.LibraryView.Search(text.Trim());
            }

            this.UpdateSearchInfo(text);
        }

        /// <summary>
        /// Keyboard navigation out of the search box into the tree.
        /// </summary>
        private void OnSearchBoxKeyDown(object sender, AxKeyEventArgs e)
        {
            AxKeys key = e.GetKey();
            // The split depends on the numeric order of AxKeys: only keys above Return reach the
            // Down check and the combined-value check.
            if (key > AxKeys.Return)
            {
                if (key == AxKeys.Down)
                {
                    // Down selects the first tree item and moves focus there so arrow keys
                    // continue in the tree.
                    this.LibraryTree.SelectFirst();
                    this.LibraryTree.Focus();
                    e.SetHandled(true);
                }
                else if (key == (AxKeys.Cancel | AxKeys.Back | AxKeys.Shift))
                {
                    e.SetHandled(true);
                }

                return;
            }

            if (key == AxKeys.Tab)
            {
                this.LibraryTree.Focus();
                e.SetHandled(true);
            }
            else if (key == AxKeys.Escape)
            {
                // Escape hides the header control and returns focus to the tree.
                this.header.Control.SetVisible(false);
                this.LibraryTree.Focus();
                e.SetHandled(true);
            }
        }

        /// <summary>
        /// Lets the tree hand keys to the search box: Up at the top edge and printable characters
        /// move focus into search.
        /// </summary>
        private void OnLibraryTreeKeyDown(object sender, AxKeyEventArgs e)
        {
            // Keys already handled elsewhere are left alone, so the tree's own handling takes
            // priority.
            if (e.IsHandled())
            {
                return;
            }

            AxKeys key = e.GetKey();
            if (key > AxKeys.Return)
            {
                if (key == AxKeys.Up)
                {
                    // Up returns to the search box only in search mode and only when the tree is
                    // scrolled to its very top (offset 0).
                    if (this.IsSearchMode && this.LibraryTree.Host.ScrollLocation.Y == 0d)
                    {
                        this.searchBox.Focus();
                        e.SetHandled(true);
                    }
                }
                else if (key == (AxKeys.Cancel | AxKeys.Back | AxKeys.Shift))
                {
                    if (this.IsSearchMode)
                    {
                        this.searchBox.Focus();
                    }

                    e.SetHandled(true);
                }
            }
            else if (key == AxKeys.Tab)
            {
                e.SetHandled(true);
            }
            else if (key == AxKeys.Escape)
            {
                // Escape is handled exactly as in the search box.
                this.OnSearchBoxKeyDown(sender, e);
            }

            if (e.IsHandled())
            {
                return;
            }

            // The modifier state is read from the platform, not from the event, so Ctrl or Alt
            // shortcuts never start a search.
            if (KeyboardState.IsAlt(Platform.UI.GetModifierKeys()) || KeyboardState.IsControl(Platform.UI.GetModifierKeys()))
            {
                return;
            }

            char keyChar = e.GetKeyChar();
            // Only letters, digits, symbols and punctuation start a search; spaces and control
            // keys fall through unhandled.
            if (!char.IsLetterOrDigit(keyChar) && !char.IsSymbol(keyChar) && !char.IsPunctuation(keyChar))
            {
                return;
            }

            // Outside search mode the saved text is dropped and the header shown, so typing "a" in
            // the tree shows the box holding just "a".
            if (!this.IsSearchMode)
            {
                this.savedSearchText = "";
                this.header.Control.SetVisible(true);
            }

            // Setting Text raises TextChanged, so OnSearchTextChanged runs the search for the
            // appended character.
            this.searchBox.Text = this.searchBox.Text + e.GetKeyText();
            this.searchBox.Focus();
            e.SetHandled(true);
        }

        /// <summary>
        /// Rebuilds the combo box and libraryPaths from the manager, giving each visible library a
        /// display name unique in the list.
        /// </summary>
        private void RefreshLibraryList()
        {
            // Cleared first so paths of libraries that are no longer present do not linger.
            this.libraryPaths.Clear();
            List<(string Path, string Name)> libraries = this.Manager.GetLibraries(false).ToList();
            // The update scope batches the list changes; the previous text is read before clearing
            // so it can be restored at the end.
            using (this.libraryList.BeginUpdate(true))
            {
                string selected = this.libraryList.Text;
                this.libraryList.ClearItems();
                this.libraryList.SetSelectedItem(null);
                // Default names come first and are reserved in usedNames, so a library with a
                // matching name gets a different display name.
                this.libraryList.AddItems(LibraryManager.DefaultLibraryNames.Select(name => new LibraryListItem(name)));
                var usedNames = new List<string>(LibraryManager.DefaultLibraryNames);
                foreach (var (path, name) in libraries)
                {
                    string displayName = name;
                    // Libraries with a path that LibraryManager.IsHidden reports are not listed,
                    // but their path is still recorded below under their own name.
                    if (path == null || !LibraryManager.IsHidden(path))
                    {
                        if (usedNames.Contains(name))
                        {
                            // A repeated name is replaced with UiHelpers.MakeUniqueName's variant,
                            // so two libraries named the same appear as two distinct entries.
                            displayName = UiHelpers.MakeUniqueName(name, usedNames, false, true);
                        }

                        usedNames.Add(displayName);
                        // Details are fetched only for libraries with a path; entries without one
                        // get null.
                        LibraryManager.LibraryDetails details = path == null ? null : this.Manager.GetLibraryDetails(path);
                        this.libraryList.AddLibrary(displayName, path, details);
                    }

                    if (path != null)
                    {
                        // Keyed by the name the entry actually got, so looking up the list text
                        // finds the right path.
                        this.libraryPaths[displayName] = path;
                    }
                }

                this.libraryList.EndAdd();
                if (!StringHelpers.IsBlank(selected))
                {
                    // Restores the previously selected entry by text; a blank previous text leaves
                    // the list with no selection.
                    this.libraryList.SelectText(selected);
                }
            }
        }

        /// <summary>
        /// Counts live tracked objects per runtime type name; weak references whose target has been
        /// collected yield null and are dropped.
        /// </summary>
        private static void CountLiveObjects(object sender, object e)
        {
            var counts = new Dictionary<string, int>();
            IEnumerable<object> liveObjects = Enumerables.WhereNotNull(ObjectTracker.TrackedObjects.Select(weak => weak.TryGetTarget(out object target) ? target : null));
            foreach (object liveObject in liveObjects)
            {
                string typeName = liveObject.GetType().ToString();
                // First sighting of a type stores 1; each later sighting adds 1 to the stored
                // count.
                counts[typeName] = counts.TryGetValue(typeName, out int count) ? count + 1 : 1;
            }
        }

        /// <summary>
        /// Forces a full collection through MemoryHelper.
        /// </summary>
        private static void CollectGarbage(object sender, object e)
        {
            MemoryHelper.FullCollect();
        }

        /// <summary>
        /// Builds the library menu and the options menu, adds the debug, tools, testing and server
        /// submenus only when DebugSettings.RunDebug is set, and puts the library button on the
        /// menu bar.
        /// </summary>
        private void BuildMenus()
        {
            var libraryMenu = new Menu(null) { Name = StringTable.Get(37180) };
            var optionsMenu = new Menu(null) { Name = StringTable.Get(37212) };
            // Items in the base options menu carry translated labels; the debug-only items below
            // use the table strings as they are.
            optionsMenu.Add(new MenuItem(this.addLibraryFolderCommand, Localizer.Translate(StringTable.Get(37256)), null));
            optionsMenu.Add(new MenuItem(this.loadLibraryCommand, Localizer.Translate(StringTable.Get(37296)), null));
            optionsMenu.Add(new MenuItem(this.checkUpdatesCommand, Localizer.Translate(StringTable.Get(37340)), null));
            optionsMenu.Add(new MenuItem(this.editLibraryCommand, Localizer.Translate(StringTable.Get(37378)), null));
            optionsMenu.Add(MenuItem.Separator);
            optionsMenu.Add(new MenuItem(this.refreshLibraryCommand, Localizer.Translate(StringTable.Get(37408)), null));
            if (DebugSettings.RunDebug)
            {
                optionsMenu.Add(new MenuItem(this.debugCommand, StringTable.Get(37442), null));

                var toolsMenu = new MenuItem(null, StringTable.Get(37504), null);
                toolsMenu.SetItems(new MenuItem[]
                {
                    new MenuItem(this.documentStatsCommand, StringTable.Get(37538), null),
                    MenuItem.Separator,
                    new MenuItem(this.versionHistoryCommand, StringTable.Get(37604), null),
                    new MenuItem(this.diagnosticsCommand, StringTable.Get(37656), null),
                    MenuItem.Separator,
                    new MenuItem(this.renderStatsCommand, StringTable.Get(37724), null),
                    new MenuItem(this.resetRenderStatsCommand, StringTable.Get(37782), null),
                    new MenuItem(this.systemInfoCommand, StringTable.Get(37844), null),
                    new MenuItem(this.validateDiagramsCommand, StringTable.Get(37884), null),
                    MenuItem.Separator,
                    new MenuItem(this.exportStringsCommand, StringTable.Get(37940), null),
                    MenuItem.Separator,
                    new MenuItem(this.experimentalFeaturesCommand, StringTable.Get(37982), null),
                    new MenuItem(this.legacyRenderingCommand, StringTable.Get(38030), null),
                    MenuItem.Separator,
                    new MenuItem(this.createImageLibraryCommand, StringTable.Get(38094), null),
                    new MenuItem(this.showPanelCommand, StringTable.Get(38144), null),
                    MenuItem.Separator,
                    new MenuItem(this.updateWikiCommand, StringTable.Get(38196), null),
                    new MenuItem(this.logWindowCommand, StringTable.Get(38268), null)
                });
                optionsMenu.Add(toolsMenu);

                var debugMenu = new MenuItem(null, StringTable.Get(38346), null);
                debugMenu.SetItems(new MenuItem[]
                {
                    new MenuItem(this.countObjectsCommand, StringTable.Get(38384), null),
                    new MenuItem(this.collectGarbageCommand, StringTable.Get(38428), null),
                    MenuItem.Separator,
                    new MenuItem(this.traceCommandsCommand, StringTable.Get(38478), null),
                    new MenuItem(this.traceEventsCommand, StringTable.Get(38522), null),
                    MenuItem.Separator,
                    new MenuItem(this.leakTestCommand, StringTable.Get(38572), null),
                    new MenuItem(this.leakReportCommand, StringTable.Get(38618), null),
                    new MenuItem(this.inspectTreeCommand, StringTable.Get(38670), null),
                    new MenuItem(this.dumpStateCommand, StringTable.Get(38730), null),
                    new MenuItem(this.profileCommand, StringTable.Get(38802), null),
                    MenuItem.Separator,
                    new MenuItem(this.showRedrawCommand, StringTable.Get(38854), null),
                    new MenuItem(this.showLayoutCommand, StringTable.Get(38926), null),
                    new MenuItem(this.showHitTestCommand, StringTable.Get(38986), null)
                });
                optionsMenu.Add(debugMenu);

                var testingMenu = new MenuItem(null, StringTable.Get(39038), null);
                testingMenu.SetItems(new MenuItem[]
                {
                    new MenuItem(this.loadTestSuiteCommand, StringTable.Get(39080), null),
                    new MenuItem(this.runTestSuiteCommand, StringTable.Get(39152), null),
                    new MenuItem(this.runTestSuiteFolderCommand, StringTable.Get(39214), null),
                    MenuItem.Separator,
                    new MenuItem(this.crashCommand, StringTable.Get(39304), null),
                    new MenuItem(this.crashCountdownCommand, StringTable.Get(39378), null),
                    new MenuItem(this.crashOnTextCommand, StringTable.Get(39458), null)
                });
                optionsMenu.Add(testingMenu);

                // Exactly one server toggle starts on: production or staging when the current
                // server matches its string, otherwise custom.
                string server = ServerSettings.GetCurrentServer();
                if (server == StringTable.Get(39502))
                {
                    this.productionServerCommand.Info.SetValue(true);
                }
                else if (server == StringTable.Get(39552))
                {
                    this.stagingServerCommand.Info.SetValue(true);
                }
                else
                {
                    this.customServerCommand.Info.SetValue(true);
                }

                var serverMenu = new MenuItem(null, StringTable.Get(39610), null);
                serverMenu.SetItems(new MenuItem[]
                {
                    new MenuItem(this.productionServerCommand, StringTable.Get(39666), null),
                    new MenuItem(this.stagingServerCommand, StringTable.Get(39786), null),
                    new MenuItem(this.customServerCommand, StringTable.Get(39918) + ServerSettings.GetCustomServer() + StringTable.Get(39938) + ServerSettings.GetCustomPort() + StringTable.Get(39938) + ServerSettings.GetCustomPath(), null)
                });
                optionsMenu.Add(serverMenu);
            }

            // Attaching the menus to their command infos is what lets OnOptionsButtonClick find
            // the options menu.
            this.GetMenuBar().AddMenu(libraryMenu);
            ((MenuCommandInfo)this.libraryMenuCommand.Info).SetMenu(libraryMenu);
            ((MenuCommandInfo)this.optionsMenuCommand.Info).SetMenu(optionsMenu);
            var libraryItem = new MenuItem(null, null, null);
            libraryItem.Text = Localizer.Translate(StringTable.Get(39946));
            // This item is bound to libraryMenuCommand; the CurrentLibraryName setter finds it by
            // that command's Name and writes the selected library's name into it.
            libraryItem.SetCommand(this.libraryMenuCommand);
            MenuItem[] items = new[] { libraryItem };
            MenuBar menuBar = this.GetMenuBar();
            var menuButton = new MenuBarButton(Localizer.Translate(StringTable.Get(39978)), items);
            menuButton.Location = MenuItemLocation.Owner;
            menuButton.SetShowsText(true);
            menuButton.SetShowsIcon(false);
            menuButton.SetShowsArrow(false);
            menuButton.SetShowsBorder(false);
            menuBar.Add(menuButton);
        }

        /// <summary>
        /// Points the manager at the new design document; for a widget library document the default
        /// library is selected with an update check.
        /// </summary>
        private void OnDocumentChanged(object sender, DocumentEventArgs<DocumentChangeAction> e)
        {
            this.Manager.SetDocument(this.Client.DesignDocument);
            if (this.GetDocumentType() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            {
                this.SelectLibrary(LibraryManager.DefaultLibraryName, true);
            }
        }

        /// <summary>
        /// Sets the guard and returns a scope that restores the previous value, so nesting works:
        /// an inner scope restores true and the outer one restores false.
        /// </summary>
        private IDisposable SuppressSelectionChanged()
        {
            bool oldValue = this.suppressSelectionChanged;
            this.suppressSelectionChanged = true;
            return new Scope(() => this.suppressSelectionChanged = oldValue, null);
        }

        /// <summary>
        /// Turns a list selection into a library load, first registering server and shared-link
        /// entries with the manager.
        /// </summary>
        private void OnLibrarySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selecting text or rebuilding the list inside this handler raises the selection event
            // again; the guard stops that nested call.
            if (this.suppressSelectionChanged)
            {
                return;
            }

            using (this.SuppressSelectionChanged())
            {
                var item = e.GetSelectedItem() as LibraryListItem;
                // Null or disabled entries are ignored, leaving the selection unchanged.
                if (item == null || item.Disabled)
                {
                    return;
                }

                if (item.IsServerLibrary())
                {
                    // A server library is registered under the current server followed by a
                    // separator and its project id; the list is rebuilt, then selected by display
                    // name.
                    this.Manager.AddLibrary(ServerSettings.GetCurrentServer() + StringTable.Get(28644) + item.ProjectId, item.DisplayName, item.FileType, item.ProjectId, item.UserId, false, false, false);
                    this.RefreshLibraryList();
                    this.SelectLibrary(item.DisplayName, false);
                    return;
                }

                if (item.IsSharedLink())
                {
                    var link = item.GetLink();
                    // Only a link whose file type is still Unknown is resolved; after a successful
                    // resolve the stored type skips this on later selections.
                    if (item.FileType == ShortcutFileType.Unknown && link != null)
                    {
                        var (resolvedPath, fileType) = SharedLinkResolver.Resolve(link, item.ProjectId, out string error);
                        // Resolve reports failure through the error text; any text is shown and
                        // the item is left unchanged, so a later selection tries again.
                        if (StringHelpers.HasText(error))
                        {
                            Platform.ShowError(error);
                            return;
                        }

                        // Only library and team library links are accepted; any other resolved
                        // type shows a not-a-library error and stops.
                        switch (fileType)
                        {
                            case ShortcutFileType.Lib:
                            case ShortcutFileType.TeamLib:
                                item.FileType = fileType;
                                item.ResolvedPath = resolvedPath;
                                break;
                            default:
                                Platform.ShowError(Messages.NotALibrary(item.ProjectId));
                                return;
                        }
                    }

                    // A shared link is registered under the link's host, a separator and the
                    // project id; a null link contributes nothing before the separator.
                    this.Manager.AddLibrary(link?.Host + StringTable.Get(28644) + item.ProjectId, item.DisplayName, item.FileType, item.ProjectId, item.UserId, false, false, false);
                    this.RefreshLibraryList();
                    this.SelectLibrary(item.DisplayName, false);
                    return;
                }

                // Plain entries are selected directly; the update check runs only for entries that
                // are not built in and not flagged to suppress it.
                this.SelectLibrary(item.DisplayName, !item.IsBuiltIn && !item.SuppressUpdateCheck);
            }
        }

        /// <summary>
        /// Write-only: it renames the library menu item and raises the title-changed event so the
        /// panel title follows the selection.
        /// </summary>
        private string CurrentLibraryName
        {
            set
            {
                this.GetMenuBar().FindItem(this.libraryMenuCommand.Name).Text = value;
                this.OnTitleChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Selects a library by display name, loading it now if found or showing the loading panel
        /// and remembering it as pending.
        /// </summary>
        private bool SelectLibrary(string name, bool checkForUpdates = false)
        {
            // Any earlier pending request is dropped first so a late load event cannot replace
            // this newer selection.
            this.allLibrariesPending = false;
            this.pendingLibraryName = null;
            this.libraryList.SelectText(name);
            if (LibraryManager.AllLibrariesName == name)
            {
                // All libraries are shown at once only if the manager has finished loading;
                // otherwise OnLibrariesChanged completes it later.
                if (this.Manager.AreLibrariesLoaded())
                {
                    this.ShowAllLibraries(true);
                    return true;
                }

                this.allLibrariesPending = true;
                this.ShowLoading(name);
                return true;
            }

            // A null result means the manager does not have this library yet; the name is kept for
            // OnLibraryLoaded to match.
            Library library = this.FindLibrary(name, out _);
            if (library == null)
            {
                this.pendingLibraryName = name;
                this.LibraryTree.SelectFirst();
                this.ShowLoading(name);
                return true;
            }

            this.LoadLibrary(name, library, checkForUpdates);
            // Every path returns true, including the ones that only show the loading panel.
            return true;
        }

        /// <summary>
        /// Puts the loading panel in place of the tree, disables the commands that need a loaded
        /// library and asks the manager to load it.
        /// </summary>
        private void ShowLoading(string name)
        {
            bool loaded = this.Manager.AreLibrariesLoaded();
            // The message depends on whether the manager reports libraries as loaded; both formats
            // take the library name as their only argument.
            this.statusLabel.Text = loaded
                ? Localizer.Format(StringTable.Get(40032), new object[] { name })
                : Localizer.Format(StringTable.Get(40006), new object[] { name });
            this.SwapControls(this.LibraryTree, this.loadingPanel);
            this.openFolderCommand.SetEnabled(false);
            this.editLibraryCommand.SetEnabled(false);
            this.removeLibraryCommand.SetEnabled(false);
            // Refresh stays available only when libraries are loaded; folder, edit and remove are
            // always disabled while loading.
            this.refreshLibraryCommand.SetEnabled(loaded);
            this.CurrentLibraryName = name;
            // When libraries are already loaded, the pending state is cleared and no load is
            // requested.
            if (loaded)
            {
                this.allLibrariesPending = false;
                this.pendingLibraryName = null;
                return;
            }

            // A name in libraryPaths is loaded by its path; otherwise the manager looks it up by
            // name.
            if (this.libraryPaths.TryGetValue(name, out string path))
            {
                this.Manager.LoadLibraryFromPath(path);
            }
            else
            {
                this.Manager.LoadLibraryByName(name);
            }
        }

        /// <summary>
        /// Shows one library: loads it, leaves all-libraries mode, updates the title and saved
        /// setting, then swaps in the content panel.
        /// </summary>
        private void LoadLibrary(string libraryName, Library lib, bool checkForUpdates = false)
        {
            this.LoadLibraries(new[] { lib }, checkForUpdates);
            this.LibraryTree.SetShowAllLibraries(false);
            this.CurrentLibraryName = libraryName;
            // The saved setting must change before UpdateCommandStates, which compares it against
            // the all-libraries name.
            UserSettings.CurrentLibraryName = libraryName;
            this.UpdateCommandStates(lib);
            this.pendingLibraryName = null;
            this.SwapControls(this.loadingPanel, this.ContentPanel);
        }

        /// <summary>
        /// Shows every library in the tree; the manager must already report libraries as loaded, or
        /// this throws.
        /// </summary>
        private void ShowAllLibraries(bool checkForUpdates = false)
        {
            string name = LibraryManager.AllLibrariesName;
            this.LibraryTree.SetShowAllLibraries(true);
            if (!this.Manager.AreLibrariesLoaded())
            {
                throw new Exception(StringTable.Get(40084));
            }

            this.LoadLibraries(this.Manager.GetAllLibraries(true).ToList(), checkForUpdates);
            this.CurrentLibraryName = name;
            // Saving the all-libraries name before UpdateCommandStates(null) makes it take the
            // branch that never reads a library.
            UserSettings.CurrentLibraryName = name;
            this.UpdateCommandStates(null);
            this.allLibrariesPending = false;
            this.SwapControls(this.loadingPanel, this.ContentPanel);
        }

        /// <summary>
        /// Enables the library commands to match the selected library, then refreshes the
        /// no-results message.
        /// </summary>
        private void UpdateCommandStates(Library lib = null)
        {
            if (LibraryManager.AllLibrariesName == UserSettings.CurrentLibraryName)
            {
                this.openFolderCommand.SetEnabled(false);
                this.editLibraryCommand.SetEnabled(false);
                this.removeLibraryCommand.SetEnabled(false);
                this.refreshLibraryCommand.SetEnabled(false);
            }
            else
            {
                // Without an argument the first selected library is used, so at least one must be
                // selected when lib is null.
                Library library = lib ?? this.Manager.LibraryView.GetSelectedLibraries().First();
                if (this.Manager.AreLibrariesLoaded())
                {
                    this.editLibraryCommand.SetEnabled(library.IsLocalFile());
                    // Refresh applies to local files, team projects and cloud projects, but only
                    // once libraries are loaded.
                    this.refreshLibraryCommand.SetEnabled(library.IsLocalFile() || library.IsTeamProject() || library.IsCloudProject());
                }
                else
                {
                    this.editLibraryCommand.SetEnabled(false);
                    this.refreshLibraryCommand.SetEnabled(false);
                }

                this.openFolderCommand.SetEnabled(library.IsLocalFile());
                // Remove is disabled for the default library and for libraries reported missing.
                this.removeLibraryCommand.SetEnabled(!library.IsDefaultLibrary() && !library.IsMissing());
            }

            this.UpdateSearchInfo(this.searchBox.Text);
        }

        /// <summary>
        /// Reacts to changes in the manager's library set: finishes a pending all-libraries
        /// request, or updates the commands, then rebuilds the list.
        /// </summary>
        private void OnLibrariesChanged(object sender, EventArgs e)
        {
            // Once the client is closed the manager is stopped and the panel is not touched.
            if (this.Client.IsClosed)
            {
                this.Manager?.Stop();
                return;
            }

            if (this.allLibrariesPending)
            {
                this.ShowAllLibraries(false);
            }
            else if (!string.IsNullOrEmpty(this.pendingLibraryName))
            {
                // A name still pending gets the same message ShowLoading uses when libraries are
                // loaded, with refresh enabled and edit disabled.
                this.statusLabel.Text = Localizer.Format(StringTable.Get(40032), new object[] { this.pendingLibraryName });
                this.editLibraryCommand.SetEnabled(false);
                this.refreshLibraryCommand.SetEnabled(true);
            }
            else
            {
                this.UpdateCommandStates(null);
            }

            // The list is rebuilt on every path past the closed check.
            this.RefreshLibraryList();
        }

        /// <summary>
        /// Routes a finished load: the pending library is selected and shown, an unlisted one
        /// triggers a list rebuild, and the one on display is reloaded.
        /// </summary>
        private void OnLibraryLoaded(object sender, LibraryLoadedEventArgs e)
        {
            if (this.Client.IsClosed)
            {
                return;
            }

            if (!string.IsNullOrEmpty(this.pendingLibraryName) && e.GetLibrary().Name == this.pendingLibraryName)
            {
                this.libraryList.SelectText(this.pendingLibraryName);
                this.LoadLibrary(this.pendingLibraryName, e.GetLibrary(), false);
            }
            else if (!this.libraryList.GetItemTexts().Contains(e.GetLibrary().Name))
            {
                this.RefreshLibraryList();
            }
            else if (this.libraryList.Text == e.GetLibrary().Name)
            {
                this.LoadLibrary(e.GetLibrary().Name, e.GetLibrary(), false);
            }

            // Runs for every load past the closed check, so the unlisted-library branch rebuilds
            // the list twice.
            this.RefreshLibraryList();
        }

        /// <summary>
        /// Rebuilds the list while keeping the selection near where it was.
        /// </summary>
        private void OnLibraryListChanged(object sender, EventArgs e)
        {
            string text = this.libraryList.Text;
            int oldIndex = this.libraryList.GetSelectedIndex();
            this.RefreshLibraryList();
            int index = Enumerables.IndexOf(this.libraryList.GetItemTexts(), text);
            if (!this.libraryList.ContainsText(text))
            {
                // If the old text is gone, the entry before the old position is chosen: removing
                // entry 3 selects 2, and removing entry 0 gives -1, which falls back to 0.
                index = oldIndex - 1;
            }

            this.libraryList.SelectIndex(index >= 0 && index < this.libraryList.Items.Count() ? index : 0);
        }

        /// <summary>
        /// Looks a library up by its mapped path when libraryPaths gives one, otherwise by name;
        /// isLoading comes from the manager.
        /// </summary>
        private Library FindLibrary(string name, out bool isLoading)
        {
            string path = this.libraryPaths[name];
            if (path != null)
            {
                return this.Manager.FindLibraryByPath(path, out isLoading);
            }

            return this.Manager.FindLibraryByName(name, out isLoading);
        }

        /// <summary>
        /// Asks the manager to check every library for updates.
        /// </summary>
        private void OnCheckForUpdates(object sender, EventArgs e)
        {
            this.Manager.CheckForUpdates();
        }

        /// <summary>
        /// Capitalizes the first letter and each letter after a hyphen, turning hyphens into
        /// spaces: "drop-down-list" becomes "Drop Down List".
        /// </summary>
        private string ToTitleCase(string text)
        {
            char[] chars = new char[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                if (i == 0)
                {
                    chars[i] = char.ToUpper(text[i]);
                }
                else if (text[i] != '-')
                {
                    chars[i] = text[i];
                }
                else
                {
                    chars[i] = ' ';
                    chars[i + 1] = char.ToUpper(text[i + 1]);
                    // The character after the hyphen is written here, so the loop skips it.
                    i++;
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// Builds a widget library document with one page per matching image file in a fixed folder
        /// and saves it to a fixed path.
        /// </summary>
        private void OnCreateImageLibrary(object sender, EventArgs e)
        {
            var documentManager = new DocumentManager();
            DesignDocument.Initialize(documentManager, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, null);
            DesignDocument document = documentManager.GetDocument();
            // The page list is copied first because removing pages while enumerating the live list
            // would change it mid-loop; each removal also drops the page's sitemap node.
            foreach (PageInfo page in document.GetPages().ToList())
            {
                if (page.GetName() == StringTable.Get(12554))
                {
                    document.RemovePage(page.PackageId);
                    SitemapNode node = document.Sitemap.FindNode(page.PackageId);
                    document.Sitemap.RemoveNode(node);
                }
            }

            // Counts only matching files, so the new sitemap nodes sit at positions 0, 1, 2 and so
            // on without gaps.
            int index = 0;
            foreach (FileInfo file in new DirectoryInfo(StringTable.Get(41294)).GetFiles())
            {
                string fileName = file.Name;
                if (file.Extension == StringTable.Get(2606))
                {
                    Guid packageId = Guid.NewGuid();
                    SitemapNode node = document.Sitemap.AddNode(null, document.Sitemap.Tree, index, packageId);
                    document.Sitemap.SetName(node, fileName);
                    // Each page gets the id of its sitemap node, so the node and the page refer to
                    // each other.
                    var page = new WidgetPage(document, this.Client.Settings);
                    page.SetPackageId(packageId);
                    List<TextRectObject> imageObjects = ImageImporter.Import(file.FullName, page);
                    page.Diagram.DiagramObjects.AddRange(imageObjects);
                    documentManager.AddPage(page, page.GetPackage());
                    index++;
                }
            }

            // The document is saved and closed here; nothing else keeps it.
            documentManager.Save(StringTable.Get(41378), out string _);
            documentManager.Close();
        }

        /// <summary>
        /// Unloads the first selected library; nothing happens when none is selected or the library
        /// is permanent.
        /// </summary>
        private void OnRemoveLibrary(object sender, EventArgs e)
        {
            Library library = this.Manager.LibraryView.GetSelectedLibraries().FirstOrDefault();
            if (library == null || library.IsPermanent())
            {
                return;
            }

            this.Manager.UnloadLibrary(library);
        }

        /// <summary>
        /// Only file-backed libraries have a folder to open; the as cast yields null for other
        /// kinds, which are skipped.
        /// </summary>
        private void OnOpenLibraryFolder(object sender, EventArgs e)
        {
            var library = this.Manager.LibraryView.GetSelectedLibraries().First() as FileLibrary;
            if (library != null)
            {
                this.OpenInFileBrowser(library.GetFilePath());
            }
        }

        /// <summary>
        /// Opens the selected library's web page; team projects are skipped, and any exception from
        /// the lookup or browser call is shown as an error.
        /// </summary>
        private void OnOpenLibraryLink(object sender, EventArgs e)
        {
            Library library = this.Manager.LibraryView.GetSelectedLibraries().First();
            if (library.IsTeamProject())
            {
                return;
            }

            try
            {
                LibraryManager.LibraryDetails details = LibraryDetailsProvider.Get(library, this.Manager);
                Platform.UI.OpenInBrowser(details.Url);
            }
            catch (Exception ex)
            {
                Platform.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Reveals the path in the system file browser: through the shell on macOS, otherwise by
        /// starting the platform's explorer program.
        /// </summary>
        private void OpenInFileBrowser(string path)
        {
            if (Platform.Information.IsMac())
            {
                this.Client.Shell.RevealInFinder(path);
                return;
            }

            var startInfo = new ProcessStartInfo();
            // The path is wrapped between two table strings to form the argument list.
            startInfo.Arguments = StringTable.Get(37130) + path + StringTable.Get(41498);
            startInfo.FileName = Platform.GetShell().ExplorerPath;
            // With UseShellExecute off, FileName is started directly as an executable rather than
            // opened through the shell.
            startInfo.UseShellExecute = false;
            Process.Start(startInfo);
        }

        /// <summary>
        /// Loads the given libraries into the view unless they are already the selected set; the
        /// comparison ignores order.
        /// </summary>
        private void LoadLibraries(IReadOnlyCollection<Library> libraries, bool checkForUpdates)
        {
            if (!Enumerables.SetEquals(libraries, this.Manager.LibraryView.GetSelectedLibraries(), true))
            {
                foreach (Library library in libraries)
                {
                    // Each library gets the client's design document before the manager loads it.
                    this.AttachDesignDocument(library);
                }

                // The tree's first item is selected before loading and focus moves to the tree
                // afterwards.
                this.LibraryTree.SelectFirst();
                this.Manager.LoadLibraries(libraries, checkForUpdates);
                this.LibraryTree.Focus();
            }
        }

        /// <summary>
        /// Opens or creates a widget library document, keeps one page with a given name and removes
        /// the others, and returns the open manager for the caller to save and close.
        /// </summary>
        public static DocumentManager CreateWidgetLibraryDocument(object fileName)
        {
            var documentManager = new DocumentManager();
            // fileName must be a string or null, since it is cast directly.
            DesignDocument.Initialize(documentManager, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary, (string)fileName);
            DesignDocument document = documentManager.GetDocument();
            SitemapNode firstNode = document.Sitemap.Tree.Children.FirstOrDefault();
            // With an empty sitemap the id is Guid.Empty, so no real page matches and every page
            // with that name is removed.
            Guid firstPageId = firstNode == null ? Guid.Empty : document.Sitemap.GetPackageId(firstNode);
            foreach (PageInfo page in document.GetPages().ToList())
            {
                if (page.GetName() != StringTable.Get(12554))
                {
                    continue;
                }

                // Of the pages with that name, only the one behind the first top-level sitemap
                // node survives; it is renamed with a translated title.
                if (page.PackageId != firstPageId)
                {
                    document.RemovePage(page.PackageId);
                    SitemapNode node = document.Sitemap.FindNode(page.PackageId);
                    document.Sitemap.RemoveNode(node);
                }
                else
                {
                    page.SetName(Localizer.Translate(StringTable.Get(13062)));
                }
            }

            return documentManager;
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0; each write uses the count actually
        /// read, since the last chunk is usually shorter.
        /// </summary>
        private void CopyStream(Stream source, Stream destination)
        {
            byte[] buffer = new byte[4096];
            int read = source.Read(buffer, 0, buffer.Length);
            while (read > 0)
            {
                destination.Write(buffer, 0, read);
                read = source.Read(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Shows or hides the search box when searchCommand toggles, saving and restoring the text
        /// between uses.
        /// </summary>
        private void OnSearchToggled(object sender, EventArgs e)
        {
            if ((bool)this.searchCommand.Info.Value)
            {
                this.searchBox.SetSelection(this.searchBox.GetTextRange().All());
                this.searchBox.Visible = true;
                // Restoring the text raises TextChanged, so the saved search runs again on
                // re-entry.
                this.searchBox.Text = this.savedSearchText;
                this.searchBox.Focus();
            }
            else
            {
                this.savedSearchText = this.searchBox.Text;
                this.searchBox.Visible = false;
                this.searchBox.Text = "";
                // Clearing the filter brings back the full library view when search is turned off.
                this.Manager.LibraryView.Search("");
                this.LibraryTree.Focus();
            }

            // The tree relayouts in both cases because the header's height changes.
            this.LibraryTree.UpdateLayout(false, false);
        }

        /// <summary>
        /// Asks for a project file and runs it as a testing suite.
        /// </summary>
        private void OnLoadTestSuite(object sender, EventArgs e)
        {
            var dialog = new FilePickerDialog();
            dialog.Title = StringTable.Get(41518);
            dialog.SetFilters(new string[] { Localizer.Translate(StringTable.Get(22150)), FileFilters.ProjectFilter });
            if (DialogResults.IsOk(dialog.ShowDialog()))
            {
                this.Client.DebugRunTestingSuite(dialog.FileName);
            }
        }

        private void OnRunCurrentTestSuite(object sender, EventArgs e)
        {
            // Runs the suite from the file currently open in the client.
            this.Client.DebugRunTestingSuite(this.Client.LocalClient.FileName);
        }

        /// <summary>
        /// Runs the suite from a fixed path.
        /// </summary>
        private void OnRunDefaultTestSuite(object sender, EventArgs e)
        {
            this.Client.DebugRunTestingSuite(StringTable.Get(13394));
        }

        /// <summary>
        /// Throws an exception with a fixed message from a menu command.
        /// </summary>
        private void OnCrash(object sender, EventArgs e)
        {
            throw new Exception(StringTable.Get(41616));
        }

        /// <summary>
        /// The shell must implement IShellDiagnostics, or the cast throws InvalidCastException.
        /// </summary>
        private void OnDumpShellState(object sender, EventArgs e)
        {
            ((IShellDiagnostics)this.Client.Shell).DumpState();
        }

        /// <summary>
        /// Creates and closes a new document 20 times, with full collections, so leaked objects
        /// show up as growth between runs.
        /// </summary>
        private void OnNewDocumentLeakTest(object sender, EventArgs e)
        {
            Platform.UI.ReleaseCaches();
            for (int i = 0; i < 20; i++)
            {
                using (Platform.UI.CollectGarbage(GCLevel.Normal))
                {
                    // Snapshot of the clients before the new document, so only clients created in
                    // this iteration are closed below.
                    var startClients = ClientRegistry.Instance.GetClients().ToSet();
                    this.Client.NewDocument(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
                    MemoryHelper.FullCollect();
                    foreach (ClientInstance client in ClientRegistry.Instance.GetClients().Where(x => !startClients.Contains(x)))
                    {
                        client.CloseClient();
                    }
                }

                // Collecting and releasing caches after each scope keeps the iterations
                // independent of each other.
                MemoryHelper.FullCollect();
                Platform.UI.ReleaseCaches();
            }
        }

        /// <summary>
        /// Runs the test suite folder from debug settings, or from the folder of a file the user
        /// picks; cancelling the picker runs nothing.
        /// </summary>
        private void OnRunTestSuiteFolder(object sender, EventArgs e)
        {
            string path = DebugSettings.GetTestSuitePath();
            if (StringHelpers.IsBlank(path))
            {
                var dialog = new FilePickerDialog();
                dialog.Title = StringTable.Get(41680);
                dialog.SetFilters(new string[] { Localizer.Translate(StringTable.Get(22150)), FileFilters.ProjectFilter });
                if (DialogResults.IsOk(dialog.ShowDialog()))
                {
                    path = FileFilters.Folder(dialog.FileName);
                }
            }

            if (!StringHelpers.IsBlank(path))
            {
                this.Client.DebugRunTestingSuite(path);
            }
        }

        /// <summary>
        /// Opens the control inspector on the library tree.
        /// </summary>
        private void OnInspectTree(object sender, EventArgs e)
        {
            this.Client.InspectControl(this.LibraryTree);
        }

        /// <summary>
        /// Resets the countdown to 50 before continuing it.
        /// </summary>
        private void OnStartCrashCountdown(object sender, EventArgs e)
        {
            this.crashCountdown = 50;
            this.ContinueCrashCountdown();
        }

        /// <summary>
        /// Writes the leak tracker's report.
        /// </summary>
        private void OnLeakReport(object sender, EventArgs e)
        {
            LeakTracker.Report();
        }

        private void ContinueCrashCountdown()
        {
        }

        /// <summary>
        /// Handles text changes in a TextEditor; sender must be one. Text containing either of two
        /// table strings throws at once.
        /// </summary>
        private void OnEditorTextChanged(object sender, EventArgs e)
        {
            var editor = (TextEditor)sender;
            Platform.UI.FlushPendingChanges();
            string text = editor.GetText();
            if (text.Contains(StringTable.Get(41802)) || text.Contains(StringTable.Get(12198)))
            {
                throw new Exception(StringTable.Get(41818));
            }

            // remaining holds the value before the decrement: at 1 it continues; at 0 it shows the
            // message box, and every later change does too as the field keeps going negative.
            int remaining = this.crashCountdown;
            this.crashCountdown = remaining - 1;
            if (remaining > 0)
            {
                this.ContinueCrashCountdown();
                return;
            }

            Platform.UI.ShowMessageBox(StringTable.Get(41874), StringTable.Get(41958), AxMessageBoxButtons.OK, AxMessageBoxIcon.None);
        }

        /// <summary>
        /// Counts the objects on the current page by kind and image memory use, and shows the
        /// totals in a text window.
        /// </summary>
        private void OnDocumentStatistics(object sender, EventArgs e)
        {
            // A current diagram that is not a DiagramBase is replaced by its owner page; the
            // direct cast below throws for a non-null value of any other type.
            DiagramBase current = this.Client.CurrentDiagram as DiagramBase ?? this.Client.CurrentDiagram.GetOwnerPage();
            var page = (DiagramPage)current;
            if (page == null)
            {
                return;
            }

            List<DiagramObject> objects = DiagramObjectQuery.GetAll(page.Diagram.DiagramObjects, false, true, true, true, false, false, null).ToList();
            List<InlineLink> inlineLinks = Enumerables.Flatten(objects, o => o.InlineLinks, false).ToList();
            List<DynamicPanel> panels = objects.OfType<DynamicPanel>().ToList();
            List<PanelState> panelStates = Enumerables.Flatten(panels, p => p.PanelStates, false).ToList();
            List<ReferenceDiagramObject> references = objects.OfType<ReferenceDiagramObject>().ToList();
            // Objects inside references are collected with different GetAll flags than the page's
            // own objects.
            List<DiagramObject> referencedObjects = Enumerables.Flatten(references, r => DiagramObjectQuery.GetAll(r.DiagramObjects, false, true, false, true, false, false, null), false).ToList();
            List<Layer> layers = objects.OfType<Layer>().ToList();
            IEnumerable<DiagramObject> layerChildren = DiagramObjectQuery.GetLayerDescendants(layers, true);
            List<ImageBox> images = objects.OfType<ImageBox>().ToList();
            long imageBytes = images.Where(box => box.Image.HasStream()).Sum(box => box.Image.GetMemorySize());
            // The total is image memory plus inline frame custom images plus repeater images: 2
            // MB, 1 MB and 0.5 MB give 3.5 MB.
            long totalBytes = imageBytes;
            totalBytes = totalBytes + objects.OfType<InlineFrame>().Where(frame => frame.CustomImage.HasStream()).Sum(frame => frame.CustomImage.GetMemorySize());
            int repeaterRows = 0;
            int repeaterColumns = 0;
            long repeaterBytes = 0L;
            List<Repeater> repeaters = objects.OfType<Repeater>().ToList();
            // Rows, columns and image memory are summed over every repeater on the page.
            foreach (RepeaterData data in repeaters.Select(rep => rep.Data))
            {
                repeaterBytes = repeaterBytes + data.Images().Where(image => image.HasStream()).Sum(image => image.GetMemorySize());
                repeaterRows = repeaterRows + data.GetRowCount();
                repeaterColumns = repeaterColumns + data.GetColumnCount();
            }

            totalBytes = totalBytes + repeaterBytes;
            List<Table> tables = objects.OfType<Table>().ToList();
            int tableRows = tables.Sum(table => table.Rows);
            int tableColumns = tables.Sum(table => table.Columns);
            int tableCells = tables.Sum(table => table.AllTableCells.Count());
            List<TreeNodeObject> trees = objects.OfType<TreeNodeObject>().ToList();
            int treeNodes = trees.Sum(tree => tree.Descendants.Count());
            List<MenuObject> menus = objects.OfType<MenuObject>().ToList();
            int subMenus = Enumerables.Flatten(menus, menu => menu.SubMenuObjectsRecursive, false).Count();
            int menuItems = Enumerables.Flatten(menus, menu => menu.ItemsRecursive, false).Count();
            var bounds = page.Diagram.DiagramObjects.GetBounds();
            // The format string must have placeholders {0} to {30} in this exact order; the first
            // value counts objects plus inline links.
            Platform.ShowText(
                string.Format(StringTable.Get(41980), new object[]
                {
                    objects.Count + inlineLinks.Count,
                    objects.OfType<VectorShape>().Count(),
                    images.Count,
                    StringHelpers.FormatBytes(imageBytes, true),
                    objects.OfType<ImageMapRegion>().Count(),
                    objects.OfType<PlainTextObject>().Count(),
                    objects.OfType<RadioButton>().Count(),
                    objects.OfType<Checkbox>().Count(),
                    inlineLinks.Count,
                    panels.Count,
                    panelStates.Count,
                    references.Count,
                    referencedObjects.Count,
                    repeaters.Count,
                    repeaterRows,
                    repeaterColumns,
                    StringHelpers.FormatBytes(repeaterBytes, true),
                    layers.Count,
                    layerChildren.Count(),
                    objects.OfType<Screenshot>().Count(),
                    tables.Count,
                    tableRows,
                    tableColumns,
                    tableCells,
                    trees.Count,
                    treeNodes,
                    menus.Count,
                    subMenus,
                    menuItems,
                    StringHelpers.FormatBytes(totalBytes, true),
                    bounds
                }),
                string.Format(StringTable.Get(43330), AppInfo.Version));
        }

        /// <summary>
        /// Sorts both version lists in place, which changes the stored document settings, then
        /// shows them in one dialog.
        /// </summary>
        private void OnVersionHistory(object sender, EventArgs e)
        {
            this.Client.DocumentSettings.FileVersionHistory.Sort();
            this.Client.DocumentSettings.AssemblyVersionHistory.Sort();
            new TextDialog(
                StringTable.Get(43370) + Enumerables.ToLines(this.Client.DocumentSettings.FileVersionHistory, true)
                + StringTable.Get(43402) + Enumerables.ToLines(this.Client.DocumentSettings.AssemblyVersionHistory, true),
                StringTable.Get(43446)).ShowDialog();
        }

        /// <summary>
        /// Copies the toggle state into the debug settings; the handlers below do the same for
        /// their own flags.
        /// </summary>
        private void OnTraceCommandsToggled(object sender, EventArgs e)
        {
            DebugSettings.SetTraceCommands((bool)this.traceCommandsCommand.Info.Value);
        }

        private void OnTraceEventsToggled(object sender, EventArgs e)
        {
            DebugSettings.TraceEvents = (bool)this.traceEventsCommand.Info.Value;
        }

        /// <summary>
        /// In developer mode caches are released first, so the report reflects the state after
        /// release.
        /// </summary>
        private void OnSystemInfo(object sender, EventArgs e)
        {
            if (Platform.IsDeveloperMode())
            {
                Platform.UI.ReleaseCaches();
            }

            Platform.ShowText(DiagnosticsReport.Build(true), StringTable.Get(43480));
        }

        /// <summary>
        /// Shows the platform's debug panel.
        /// </summary>
        private static void OnShowPanel(object sender, object e)
        {
            Platform.UI.ShowDebugPanel();
        }

        /// <summary>
        /// Collection is turned off while the dialog is open and turned on afterwards, whatever its
        /// state was before.
        /// </summary>
        private static void OnRenderStats(object sender, object e)
        {
            DebugSettings.RenderStatsEnabled = false;
            new TextDialog(
                string.Format(StringTable.Get(43508), new object[]
                {
                    RenderStats.TotalTicks,
                    RenderStats.TotalCalls,
                    Enumerables.FormatCounts(Enumerables.SortByValueDescending(RenderStats.PropertyTicks).ToList()),
                    Enumerables.FormatCounts(Enumerables.SortByValueDescending(RenderStats.StyleTicks).ToList()),
                    Enumerables.FormatCounts(Enumerables.SortByValueDescending(RenderStats.PropertyCalls).ToList()),
                    Enumerables.FormatCounts(Enumerables.SortByValueDescending(RenderStats.StyleCalls).ToList())
                }),
                StringTable.Get(43874)).ShowDialog();
            DebugSettings.RenderStatsEnabled = true;
        }

        /// <summary>
        /// Zeroes both totals and empties all four per-property and per-style tables.
        /// </summary>
        private static void OnResetRenderStats(object sender, object e)
        {
            RenderStats.TotalTicks = 0L;
            RenderStats.TotalCalls = 0L;
            RenderStats.PropertyTicks.Clear();
            RenderStats.StyleTicks.Clear();
            RenderStats.PropertyCalls.Clear();
            RenderStats.StyleCalls.Clear();
        }

        /// <summary>
        /// Starts the profiler, times the current page lookup inside a timing scope, then stops it.
        /// </summary>
        private void OnProfile(object sender, EventArgs e)
        {
            Platform.StartProfiling();
            using (Platform.Time("", true, Array.Empty<object>()))
            {
                DiagramBase page = this.Client.CurrentDiagram as DiagramBase ?? this.Client.CurrentDiagram.GetOwnerPage();
                _ = page != null;
            }

            Platform.StopProfiling();
        }

        private void OnShowRedrawToggled(object sender, EventArgs e)
        {
            DebugSettings.ShowRedraw = (bool)this.showRedrawCommand.Info.Value;
        }

        private void OnShowLayoutToggled(object sender, EventArgs e)
        {
            DebugSettings.ShowLayout = (bool)this.showLayoutCommand.Info.Value;
        }

        private void OnShowHitTestToggled(object sender, EventArgs e)
        {
            DebugSettings.ShowHitTest = (bool)this.showHitTestCommand.Info.Value;
        }

        /// <summary>
        /// Runs the validator on the client's diagrams.
        /// </summary>
        private void OnValidateDiagrams(object sender, EventArgs e)
        {
            new DiagramValidator(this.Client).Run();
        }

        /// <summary>
        /// Exports missing strings first, then reloads translations.
        /// </summary>
        private void OnExportStrings(object sender, EventArgs e)
        {
            Localizer.ExportMissingStrings();
            Localizer.LoadTranslations();
        }

        private void OnDiagnostics(object sender, EventArgs e)
        {
            new DiagnosticsDialog(true).ShowDialog();
        }

        /// <summary>
        /// Production and staging use their fixed server strings; the custom choice uses the
        /// configured custom server.
        /// </summary>
        private void OnProductionServerSelected(object sender, EventArgs e)
        {
            this.SelectServer(this.productionServerCommand, StringTable.Get(39502));
        }

        private void OnStagingServerSelected(object sender, EventArgs e)
        {
            this.SelectServer(this.stagingServerCommand, StringTable.Get(39552));
        }

        private void OnCustomServerSelected(object sender, EventArgs e)
        {
            this.SelectServer(this.customServerCommand, ServerSettings.GetCustomServer());
        }

        /// <summary>
        /// Switches the server; when the toggle reads false it is set on and only the server
        /// changes.
        /// </summary>
        private void SelectServer(Command command, string server)
        {
            if (!(bool)command.Info.Value)
            {
                command.Info.SetValue(true);
                ServerSettings.SetServer(server);
                return;
            }

            // When the toggle already reads true, the other two toggles are switched off and a
            // 300-wide popup shows the resulting server addresses at the header.
            ServerSettings.SetServer(server);
            foreach (Command other in new[] { this.productionServerCommand, this.stagingServerCommand, this.customServerCommand }.Where(c => !ReferenceEquals(c, command)))
            {
                other.Info.SetValue(false);
            }

            new InfoPopup(
                StringTable.Get(43932),
                StringTable.Get(43966) + ServerSettings.GetCurrentServer() + StringTable.Get(43990) + ServerSettings.GetApiServer()
                + StringTable.Get(44022) + ServerSettings.GetCustomPath() + StringTable.Get(44050) + ServerSettings.GetAccountServer()
                + StringTable.Get(44076),
                300d,
                PopupShape.Normal).Show(this.header.Control.PointToScreen(this.header.Control.Location));
        }

        private void OnExperimentalFeaturesToggled(object sender, EventArgs e)
        {
            FeatureFlags.ExperimentalFeatures = (bool)this.experimentalFeaturesCommand.Info.Value;
        }

        private void OnLegacyRenderingToggled(object sender, EventArgs e)
        {
            DebugSettings.SetLegacyRendering((bool)this.legacyRenderingCommand.Info.Value);
        }

        /// <summary>
        /// Menu entry point for adding library files.
        /// </summary>
        private void OnLoadLibrary(object sender, EventArgs e)
        {
            this.LoadLibraryFiles();
        }

        /// <summary>
        /// The path's mapped display name is preferred because RefreshLibraryList may have made it
        /// unique; otherwise the library's own display name is used.
        /// </summary>
        private void SelectLibraryInList(Library library)
        {
            string displayName = this.libraryPaths.GetKeyFromValue(library.GetPath()) ?? library.GetDisplayName();
            this.SelectLibraryByDisplayName(displayName);
        }

        /// <summary>
        /// Selects the entry with this display name; when there is none and nothing is selected,
        /// the first entry is selected instead.
        /// </summary>
        private void SelectLibraryByDisplayName(string displayName)
        {
            int index = Enumerables.FindIndex(this.libraryList.GetLibraryItems(), item => item.DisplayName == displayName);
            if (index < 0)
            {
                if (this.libraryList.GetSelectedIndex() < 0)
                {
                    this.libraryList.SelectIndex(0);
                }

                return;
            }

            // Scope.SetTemporarily drives the item's SuppressUpdateCheck flag around the
            // selection, and OnLibrarySelectionChanged reads that flag to decide on an update
            // check.
            using (Scope.SetTemporarily(value => ((LibraryListItem)this.libraryList.Items.ElementAt(index)).SuppressUpdateCheck = value, false))
            {
                this.libraryList.SelectText(displayName);
            }
        }

        /// <summary>
        /// Adds the chosen folder as a library named after its last path segment, then rebuilds the
        /// list and selects it.
        /// </summary>
        private void OnAddLibraryFolder(object sender, EventArgs e)
        {
            var dialog = new FolderPickerDialog();
            dialog.Description = Localizer.Translate(StringTable.Get(44084));
            if (dialog.ShowDialog() != AxDialogResult.OK)
            {
                return;
            }

            string name = new DirectoryInfo(dialog.GetSelectedPath()).Name;
            this.Manager.AddLibrary(dialog.GetSelectedPath(), name, ShortcutFileType.None, null, default(Guid), true, false, false);
            this.RefreshLibraryList();
            this.SelectLibrary(name, false);
        }

        private void OnShowLogWindow(object sender, EventArgs e)
        {
            Platform.UI.ShowPanel(Panels.Log);
        }

        /// <summary>
        /// Adds each chosen library file in turn; each call selects its library, so the last file
        /// ends up selected.
        /// </summary>
        private void LoadLibraryFiles()
        {
            var dialog = new FilePickerDialog();
            dialog.SetMultiselect(true);
            dialog.SetFilters(new string[] { Localizer.Translate(StringTable.Get(22190)), FileFilters.LibraryFilter });
            if (Platform.UI.ShowDialog(dialog) != AxDialogResult.OK)
            {
                return;
            }

            foreach (string file in dialog.GetFileNames())
            {
                this.AddLibraryFile(file, false);
            }
        }

        /// <summary>
        /// The library name is the file name without its extension: a path ending in Forms.lib
        /// gives "Forms".
        /// </summary>
        public void AddLibraryFile(string path, bool select = false)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            this.Manager.AddLibrary(path, name, ShortcutFileType.None, null, default(Guid), false, false, false);
            this.RefreshLibraryList();
            this.SelectLibrary(name, false);
        }

        /// <summary>
        /// Reports whether the manager has a library open at this path.
        /// </summary>
        public bool IsLibraryOpen(string path)
        {
            return this.Manager.IsLibraryOpen(path);
        }

        /// <summary>
        /// Downloads the pages, then writes two files from them: one with every page and one with
        /// the font pages.
        /// </summary>
        private void OnUpdateWiki(object sender, EventArgs e)
        {
            var (pages, pageNames) = DownloadWikiPages();
            WriteWikiPages(pages);
            WriteFontPages(pages, pageNames);
        }

        /// <summary>
        /// Downloads an index page, reads section names and entries from it, downloads each entry's
        /// page and returns the pages keyed by section name and suffix, plus the section names.
        /// </summary>
        private static (Dictionary<string, string>, List<string>) DownloadWikiPages()
        {
            string space = StringTable.Get(44236);
            string page = StringTable.Get(44250);
            string indexUrl = StringTable.Get(44332) + space + StringTable.Get(44442) + page;
            var pages = new Dictionary<string, string>();
            var pageNames = new List<string>();
            var prefixes = new Dictionary<string, string>
            {
                { StringTable.Get(44456), StringTable.Get(44466) },
                { StringTable.Get(44478), StringTable.Get(44488) },
                { StringTable.Get(44512), StringTable.Get(44522) },
                { StringTable.Get(44536), StringTable.Get(44546) },
                { StringTable.Get(44562), StringTable.Get(44572) },
                { StringTable.Get(44592), StringTable.Get(44602) },
                { StringTable.Get(44614), StringTable.Get(44624) },
                { StringTable.Get(44646), StringTable.Get(44656) }
            };
            using (var client = new WebClient())
            {
                string index = client.DownloadString(indexUrl);
                // The text is cut to start at the first occurrence of a marker string; everything
                // before it is ignored.
                string body = index.Substring(index.IndexOf(StringTable.Get(44670)));
                string content = body.Substring(body.IndexOf(StringTable.Get(44670)));
                string current = "";
                string[] lines = content.Split(new[] { '\n' }, StringSplitOptions.None);
                for (int k = 0; k < lines.Length; k++)
                {
                    string line = lines[k];
                    // A line with this marker starts a section: current is taken from between the
                    // first and last quotes after the colon, keeping the opening quote.
                    if (line.Contains(StringTable.Get(44676)))
                    {
                        string value = line.Substring(line.IndexOf(':'));
                        current = value.Substring(value.IndexOf('"'), value.LastIndexOf('"') - value.IndexOf('"')).Replace(StringTable.Get(3172), "");
                        pageNames.Add(current.Replace(StringTable.Get(37130), ""));
                    }

                    // From a start-marker line, every line up to the end marker is an entry,
                    // except lines with a skip marker, which are stepped over.
                    if (line.Contains(StringTable.Get(44698)))
                    {
                        while (!line.Contains(StringTable.Get(44902)))
                        {
                            if (line.Contains(StringTable.Get(44724)))
                            {
                                line = lines[++k];
                            }
                            else
                            {
                                string entry = StringHelpers.Clean(line).Replace(StringTable.Get(3172), "").Replace(StringTable.Get(37130), "");
                                string pageUrl = StringTable.Get(44730) + current.Replace(StringTable.Get(37130), "").Replace(' ', '+') + StringTable.Get(162) + entry + StringTable.Get(37130);
                                string pageContent = client.DownloadString(pageUrl.Replace(StringTable.Get(37130), ""));
                                string suffix = "";
                                // The first three characters of the entry pick an extra suffix
                                // from prefixes when one is listed.
                                string prefix = entry.Substring(0, 3);
                                if (prefixes.ContainsKey(prefix))
                                {
                                    suffix = suffix + StringTable.Get(3272) + prefixes[prefix];
                                }

                                if (entry.Contains(StringTable.Get(44816)))
                                {
                                    suffix = suffix + StringTable.Get(44832);
                                }

                                // The marker uses current without its first character, and the
                                // page content gets the suffix appended after every occurrence of
                                // it.
                                string marker = StringTable.Get(44850) + current.Substring(1);
                                pageContent = pageContent.Replace(marker, marker + suffix);
                                // This suffix part is added after the content replacement, so it
                                // shows in the dictionary key but not in the page text.
                                if (entry.Contains(StringTable.Get(40166)))
                                {
                                    suffix = suffix + StringTable.Get(44882);
                                }

                                // Dictionary.Add throws ArgumentException if two entries produce
                                // the same key.
                                pages.Add(current + suffix + StringTable.Get(37130), pageContent.TrimEnd('\n'));
                                line = lines[++k];
                            }
                        }
                    }
                }
            }

            return (pages, pageNames);
        }

        /// <summary>
        /// Writes a dated header, one wrapped line per page, and closing lines; StreamWriter
        /// overwrites any existing file.
        /// </summary>
        private static void WriteWikiPages(Dictionary<string, string> pages)
        {
            using (var writer = new StreamWriter(StringTable.Get(44908)))
            {
                writer.WriteLine(string.Format(StringTable.Get(45014), DateTime.Now));
                writer.WriteLine(StringTable.Get(45054));
                writer.WriteLine(StringTable.Get(45126));
                writer.WriteLine(StringTable.Get(45190));
                writer.WriteLine(StringTable.Get(45246));
                foreach (KeyValuePair<string, string> pair in pages)
                {
                    writer.WriteLine(StringTable.Get(44670) + pair.Key + StringTable.Get(45438) + pair.Value + StringTable.Get(45450));
                }

                writer.WriteLine(StringTable.Get(45460));
                writer.WriteLine(StringTable.Get(45470));
                writer.WriteLine(StringTable.Get(45470));
            }
        }

        /// <summary>
        /// Writes the font file: a dated header with the resource base, a line for each page whose
        /// key contains a web font name, then one line per section name.
        /// </summary>
        private static void WriteFontPages(Dictionary<string, string> pages, List<string> pageNames)
        {
            using (var writer = new StreamWriter(StringTable.Get(45476)))
            {
                writer.WriteLine(string.Format(StringTable.Get(45014), DateTime.Now));
                writer.WriteLine(StringTable.Get(45054));
                writer.WriteLine(StringTable.Get(45576));
                writer.WriteLine(StringTable.Get(45650));
                writer.WriteLine(StringTable.Get(45720) + ResourceBaseUrl + StringTable.Get(45810));
                IEnumerable<KeyValuePair<string, string>> fontPages = pages.Where(pair => FontCatalog.WebFonts.Any(font => pair.Key.Contains(font)));
                writer.WriteLine(StringTable.Get(45820));
                writer.WriteLine(StringTable.Get(46352));
                foreach (KeyValuePair<string, string> pair in fontPages)
                {
                    // BuildFontEntry gets the key with a table string removed; a null result means
                    // the page is skipped.
                    string entry = BuildFontEntry(pair.Key.Replace(StringTable.Get(37130), ""), pair.Value);
                    if (entry != null)
                    {
                        writer.WriteLine(StringTable.Get(44670) + pair.Key + StringTable.Get(45438) + entry + StringTable.Get(45450));
                    }
                }

                writer.WriteLine(StringTable.Get(45460));
                writer.WriteLine(StringTable.Get(46548));
                foreach (string name in pageNames)
                {
                    writer.WriteLine(StringTable.Get(37130) + name + StringTable.Get(46696));
                }

                writer.WriteLine(StringTable.Get(45460));
                writer.WriteLine(StringTable.Get(45470));
                writer.WriteLine(StringTable.Get(45470));
            }
        }

        /// <summary>
        /// Rewrites a page's HTML so every ReplaceRegex match points at a resource named from the
        /// page, or returns null for skipped keys.
        /// </summary>
        private static string BuildFontEntry(string key, string html)
        {
            if (SkippedKeywords.Any(key.Contains))
            {
                return null;
            }

            Match match = ValueRegex.Match(html);
            // The value comes from the match's last group; for a failed match every group value is
            // empty, so the key-based fallback is used.
            int groupIndex = Enumerables.LastIndex(match.Groups);
            string value = match.Groups[groupIndex].ToString();
            if (value.Contains(StringTable.Get(46706)))
            {
                value = value.Replace(StringTable.Get(44466), StringTable.Get(46718));
            }

            string fallback = key.Replace(StringTable.Get(3272), StringTable.Get(18804));
            // A non-blank value wins; otherwise the name comes from the key with one table string
            // replaced by another.
            string name = !StringHelpers.IsBlank(value) ? value : fallback;
            // Names absent from NameAliases give null, and ?? falls back to the name itself.
            string alias = (NameAliases.TryGetValue(name, out var found1799) ? found1799 : null) ?? name;
            string replacement = StringTable.Get(46738) + ResourceBaseUrl + StringTable.Get(28644) + alias + StringTable.Get(46752);
            return ReplaceRegex.Replace(html, replacement);
        }

        /// <summary>
        /// Points the library at the client's current design document; LoadLibraries calls this
        /// before loading.
        /// </summary>
        private void AttachDesignDocument(Library library)
        {
            library.DesignDocument = this.Client.DesignDocument;
        }
    }
}
