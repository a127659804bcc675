/*
 * Drives a find-and-replace window over the authoring project. One shared form (_mainBox) moves
 * between the Find and Replace tabs, and a third tab lists Find All results. Find Next and Replace
 * step through the current document with the client's find/replace engine. They restart the
 * engine's search whenever the options, the search text or the project content changed since the
 * last run, tracked by _UpdateFromUi and _lastSearchText. Find All and Replace All build a query
 * from the scope selector and option boxes; Replace All first offers check-out of team packages
 * and runs inside a project batch. Client must be set before any search, since its events keep
 * button state and the results list in step with the project.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Client.Dialogs;
using Quaratia.Component;
using Quaratia.Component.Dialogs;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.Collections;
using Quaratia.Platform.Configuration;
using MelsaVan.Constants;
using MelsaVan.UI.Client;
using MelsaVan.UI.Components.Win;
using MelsaVan.UI.Dialogs;
using Size = global::Geometry.Size2D;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using StackPanel = global::Quaratia.Platform.StackPanel;
using Padding = global::Quaratia.Platform.Thickness;
using AxKeyEventArgs = global::Cvq.gv7;

namespace MelsaVan.UI.Authoring.Windows
{
	public partial class FindReplaceWindow : AxBaseWindow
	{
		private TextBox _findTextBox;

		private TextBox _replacementTextBox;

		/// <summary>
		/// Two segments: index 0 means the current page and index 1 the whole project (see
		/// IsCurrentPageScope and IsProjectScope).
		/// </summary>
		private SegmentedControl _scopeSelector;

		private CheckBox _matchCaseCheckBox;

		private CheckBox _includeMastersCheckBox;

		private CheckBox _includePanelStatesCheckBox;

		/// <summary>
		/// Stays null unless Configurations.Active.AllowAnnotations is set, so every read is paired
		/// with that flag.
		/// </summary>
		private CheckBox _annotationsCheckbox;

		/// <summary>
		/// Stays null unless Configurations.Active.AllowPageNotes is set; readers check that flag
		/// before touching it.
		/// </summary>
		private CheckBox _pageNotesCheckbox;

		/// <summary>
		/// Holds Find Next and Find All; placed in row 4 of _mainBox while in a search mode.
		/// </summary>
		private Panel _findButtonsPanel;

		private Button _findNextButton;

		/// <summary>
		/// Holds the replace buttons; placed in the same row 4 of _mainBox while in Replace mode.
		/// </summary>
		private Panel _replaceButtonsPanel;

		private Button _replaceFindNextButton;

		private Button _replaceButton;

		private Panel _findTabPanel;

		private Panel _replaceTabPanel;

		private Panel _resultsTabPanel;

		private ListGrid _resultsGrid;

		/// <summary>
		/// Replacement text row, shown only in Replace mode.
		/// </summary>
		private Control _replaceActionPanel;

		private TabView _tabView;

		/// <summary>
		/// The single form shared by the Find and Replace tabs; UpdateSearchReplaceMode moves it to
		/// whichever tab is active.
		/// </summary>
		private TableLayout _mainBox;

		private FindReplaceMode _searchReplaceMode;

		private AxClientController _client;

		/// <summary>
		/// Text used for the last engine restart; a different current text forces a new search
		/// before stepping.
		/// </summary>
		private string _lastSearchText;

		/// <summary>
		/// True when the engine's running search is stale and must be restarted before the next
		/// step. Set by option changes and outside content changes, cleared by StartSearch.
		/// </summary>
		private bool _UpdateFromUi;

		/// <summary>
		/// Cached result of UpdateButtons; single-step actions return at once when it is false.
		/// </summary>
		private bool _canSearch;

		/// <summary>
		/// Maps each results-grid row to the match it shows, so activating a row can navigate to
		/// that match.
		/// </summary>
		private readonly Dictionary<Control, SearchMatch> _matchesByRow;

		/// <summary>
		/// Static and backed by FindReplaceState, so the flag is shared by every instance.
		/// Client_ContentChanged reads it to tell edits made by this window's own find/replace
		/// apart from other edits.
		/// </summary>
		private static bool FindInProgress
		{
			get
			{
				return FindReplaceState.IsRunning;
			}
			set
			{
				FindReplaceState.IsRunning = value;
			}
		}

		/// <summary>
		/// Controls must exist before any setup call, so AddContents runs first. The results tab
		/// stays disabled until Find All fills it. Selecting the page scope and applying the
		/// initial mode place _mainBox on a tab before UpdateButtons reads the find text.
		/// </summary>
		public FindReplaceWindow(AxProject a) : base(a)
		{
			_UpdateFromUi = true;
			_matchesByRow = new Dictionary<Control, SearchMatch>();

			AddContents();
			_tabView.SetPageEnabled(_resultsTabPanel, false);
			_scopeSelector.SetSelectedIndex(0);
			UpdateSearchReplaceMode();
			UpdateButtons();
			GetWindow().SetMinimizeBox(false);
			GetWindow().SetMaximizeBox(false);
			GetWindow().SetMinimumSize(new Size(540.0, 350.0));
			GetWindow().SetSize(new Size(540.0, 320.0));
			GetWindow().Shown += Window_Shown;
			GetWindow().CloseRequested += Window_CloseRequested;
			GetWindow().SetDefaultButton(DialogButton.None);
			Padding = new Padding(0.0);
		}

		/// <summary>
		/// A close request hides the window, so the instance and its option settings remain for the
		/// next time it is shown.
		/// </summary>
		private void Window_CloseRequested(object sender, CloseRequestedEventArgs e)
		{
			HideWindow();
		}

		/// <summary>
		/// Each time the window appears, the find text is selected so typing replaces the previous
		/// search.
		/// </summary>
		private void Window_Shown(object sender, EventArgs e)
		{
			SelectAllinFindTextBox();
		}

		/// <summary>
		/// Builds every control and wires its events. The find, replace and scope rows and the
		/// options group fill rows 0–3 of _mainBox; both button panels carry row index 4 and are
		/// placed later by UpdateSearchReplaceMode. The annotations and page-notes boxes are
		/// created only when the active configuration allows them.
		/// </summary>
		public void AddContents()
		{
			_findTextBox = new TextBox();
			_findTextBox.TextChanged += FindTextBox_TextChanged;
			Label findLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			findLabel.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133224));
			TableLayout findRow = new TableLayout();
			findRow.SetSpacing(5.0);
			findRow.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
			findRow.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
			findRow.AddControl(findLabel, true);
			findRow.AddControl(_findTextBox, true);

			_replacementTextBox = new TextBox();
			Label replaceLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			replaceLabel.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(67778));
			TableLayout replaceRow = new TableLayout();
			replaceRow.SetSpacing(5.0);
			replaceRow.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
			replaceRow.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
			_replaceActionPanel = replaceRow;
			_replaceActionPanel.AddControl(replaceLabel, true);
			_replaceActionPanel.AddControl(_replacementTextBox, true);

			SegmentedControl scopeSelector = new SegmentedControl();
			scopeSelector.SetStretch(true);
			scopeSelector.SetItems(new string[]
			{
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133248)),
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133282))
			});
			scopeSelector.SetShowBorder(true);
			scopeSelector.SetAllowDeselect(false);
			scopeSelector.SetEqualWidths(true);
			_scopeSelector = scopeSelector;
			_scopeSelector.SelectedIndexChanged += ScopeSelector_SelectedIndexChanged;
			Label scopeLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			scopeLabel.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133316));
			TableLayout scopeRow = new TableLayout();
			scopeRow.SetSpacing(5.0);
			scopeRow.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
			scopeRow.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
			scopeRow.AddControl(scopeLabel, true);
			scopeRow.AddControl(_scopeSelector, true);

			_matchCaseCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
			_matchCaseCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133336));
			_matchCaseCheckBox.CheckedChanged += MatchCaseCheckBox_CheckedChanged;
			_includePanelStatesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
			_includePanelStatesCheckBox.Selected = true;
			_includePanelStatesCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133360));
			_includeMastersCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
			_includeMastersCheckBox.Selected = true;
			_includeMastersCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133440));

			StackPanel searchInOptions = new StackPanel(true, 0.0, true, (IEnumerable<Control>)null);
			searchInOptions.SetSpacing(AxBaseWindow.DefaultSpacing);
			StackPanel scopeOptions = new StackPanel(true, 0.0, true, (IEnumerable<Control>)null);
			scopeOptions.SetSpacing(AxBaseWindow.DefaultSpacing);
			searchInOptions.AddControl(_matchCaseCheckBox, true);
			if (Configurations.Active.AllowAnnotations)
			{
				CheckBox annotationsCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
				annotationsCheckBox.Selected = true;
				annotationsCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133512));
				_annotationsCheckbox = annotationsCheckBox;
				_annotationsCheckbox.CheckedChanged += AnnotationsCheckBox_CheckedChanged;
				searchInOptions.AddControl(_annotationsCheckbox, true);
			}
			if (Configurations.Active.AllowPageNotes)
			{
				CheckBox pageNotesCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
				pageNotesCheckBox.Selected = true;
				pageNotesCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133556));
				_pageNotesCheckbox = pageNotesCheckBox;
				_pageNotesCheckbox.CheckedChanged += PageNotesCheckBox_CheckedChanged;
				searchInOptions.AddControl(_pageNotesCheckbox, true);
			}
			scopeOptions.AddRange(new Control[] { _includePanelStatesCheckBox, _includeMastersCheckBox });

			TableLayout optionsLayout = new TableLayout();
			optionsLayout.SetRowSpacing(AxBaseWindow.DefaultSpacing);
			optionsLayout.SetColumnSpacing(25.0);
			optionsLayout.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto });
			optionsLayout.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
			optionsLayout.AddControl(searchInOptions, true);
			optionsLayout.AddControl(scopeOptions, true);
			GroupBox optionsGroup = new GroupBox();
			optionsGroup.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133596));
			optionsGroup.Content = optionsLayout;
			optionsGroup.SetMargin(new Padding(0.0, AxBaseWindow.GroupTopPadding, 0.0, 0.0));

			StackPanel findButtons = new StackPanel(true, 0.0, true, (IEnumerable<Control>)null);
			findButtons.SetSpacing(10.0);
			findButtons.Vertical = false;
			Button findNextButton = new Button();
			findNextButton.SetMinimumWidth(100.0);
			findNextButton.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133624));
			_findNextButton = findNextButton;
			_findNextButton.Click += FindNextButton_Click;
			Button findAllButton = new Button();
			findAllButton.SetMinimumWidth(100.0);
			findAllButton.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133646));
			findAllButton.Click += FindAllButton_Click;
			findButtons.AddRange(new Control[] { _findNextButton, findAllButton });
			Panel findButtonsPanel = new Panel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			findButtonsPanel.Padding = new Padding(0.0, 0.0, 0.0, 1.0);
			findButtonsPanel.VerticalAlignment = LayoutAlignment.Far;
			findButtonsPanel.HorizontalAlignment = LayoutAlignment.Far;
			findButtonsPanel.Content = findButtons;
			_findButtonsPanel = findButtonsPanel;
			AttachedProperty.SetValue<int>(_findButtonsPanel, TableLayoutProperties.Row, 4);

			// Invisible button kept in the replace button row.
			Button hiddenButton = new Button();
			hiddenButton.SetMinimumWidth(100.0);
			hiddenButton.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133666));
			hiddenButton.Visible = false;
			Button replaceAllButton = new Button();
			replaceAllButton.SetMinimumWidth(100.0);
			replaceAllButton.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(67852));
			replaceAllButton.Click += ReplaceAllButton_Click;
			Button replaceFindNextButton = new Button();
			replaceFindNextButton.SetMinimumWidth(100.0);
			replaceFindNextButton.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133624));
			_replaceFindNextButton = replaceFindNextButton;
			_replaceFindNextButton.Click += ReplaceFindNextButton_Click;
			Button replaceButton = new Button();
			replaceButton.SetMinimumWidth(100.0);
			replaceButton.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(26998));
			_replaceButton = replaceButton;
			_replaceButton.Click += ReplaceButton_Click;
			StackPanel replaceButtons = new StackPanel(true, 0.0, true, (IEnumerable<Control>)null);
			replaceButtons.Vertical = false;
			replaceButtons.SetSpacing(10.0);
			replaceButtons.AddRange(new Control[] { _replaceFindNextButton, _replaceButton, hiddenButton, replaceAllButton });
			Panel replaceButtonsPanel = new Panel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			replaceButtonsPanel.Padding = new Padding(0.0, 0.0, 0.0, 1.0);
			replaceButtonsPanel.VerticalAlignment = LayoutAlignment.Far;
			replaceButtonsPanel.HorizontalAlignment = LayoutAlignment.Far;
			replaceButtonsPanel.Content = replaceButtons;
			_replaceButtonsPanel = replaceButtonsPanel;
			AttachedProperty.SetValue<int>(_replaceButtonsPanel, TableLayoutProperties.Row, 4);

			TableLayout mainBox = new TableLayout();
			mainBox.SetRows(new GridSizing.GridSize[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
			mainBox.SetColumns(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
			mainBox.SetSpacing(AxBaseWindow.DefaultSpacing);
			mainBox.SetMargin(AxBaseWindow.DefaultRowPadding + new Padding(0.0, 0.0, 0.0, 5.0));
			_mainBox = mainBox;
			_mainBox.AddControl(findRow, true);
			_mainBox.AddControl(_replaceActionPanel, true);
			_mainBox.AddControl(scopeRow, true);
			_mainBox.AddControl(optionsGroup, true);

			ListGrid resultsGrid = new ListGrid();
			resultsGrid.SetMargin(AxBaseWindow.DefaultRowPadding + new Padding(0.0, 0.0, 0.0, 5.0));
			resultsGrid.SetFullRowSelect(true);
			_resultsGrid = resultsGrid;
			_resultsGrid.RowActivated += ResultsGrid_RowActivated;
			_resultsTabPanel = new Panel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			_resultsTabPanel.AddControl(_resultsGrid, true);
			_findTabPanel = new Panel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			_replaceTabPanel = new Panel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));

			// Tab order matters: index 0 is Find, 1 is Replace and 2 is Results, as
			// TabView_SelectedPageChanged expects.
			TabView tabView = new TabView(double.MinValue, true, LayoutAlignment.Center);
			tabView.SetTabTitles(new string[]
			{
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(26986)),
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(26998)),
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133694))
			});
			tabView.Pages = new Control[] { _findTabPanel, _replaceTabPanel, _resultsTabPanel };
			tabView.SetSelectedIndex(0);
			_tabView = tabView;
			_tabView.SelectedPageChanged += TabView_SelectedPageChanged;
			Content = _tabView;
		}

		/// <summary>
		/// Switching to Find or Replace goes through SearchReplaceMode, so the shared form and
		/// button panel move with the tab. The Results tab only changes the window title.
		/// </summary>
		private void TabView_SelectedPageChanged(object sender, EventArgs e)
		{
			switch (_tabView.GetSelectedIndex())
			{
				case 0:
					SearchReplaceMode = FindReplaceMode.Search;
					break;
				case 1:
					SearchReplaceMode = FindReplaceMode.Replace;
					break;
				case 2:
					GetWindow().Title = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133712));
					break;
			}
		}

		private void FindTextBox_TextChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Search needs non-empty find text and either project scope or an open document, because
		/// page-scope searches read the current document. With no find text the &amp;&amp; stops
		/// before Client is read, which matters while Client is still unset.
		/// </summary>
		private void UpdateButtons()
		{
			_canSearch = _findTextBox.Text.Length > 0 && (IsProjectScope || Client.GetCurrentDocument() != null);
			_findButtonsPanel.SetEnabled(_canSearch);
			_replaceButtonsPanel.SetEnabled(_canSearch);
		}

		/// <summary>
		/// Detaches handlers from the old client before attaching to the new one, so a replaced
		/// client no longer drives this window. Setting null only detaches.
		/// </summary>
		public AxClientController Client
		{
			get
			{
				return _client;
			}
			set
			{
				UnsubscribeClient(_client);
				_client = value;
				SubscribeClient(_client);
			}
		}

		/// <summary>
		/// Clearing Client removes every event handler this window added to the client and its
		/// project.
		/// </summary>
		public override void Dispose()
		{
			Client = null;
			base.Dispose();
		}

		/// <summary>
		/// Project DocumentChanged is hooked through the client's current project;
		/// UnsubscribeClient removes it through the same call.
		/// </summary>
		private void SubscribeClient(AxClientController client)
		{
			if (client != null)
			{
				client.ProjectClosing += Client_ProjectClosing;
				client.ContentChanged += Client_ContentChanged;
				client.CurrentDocumentChanged += Client_CurrentDocumentChanged;
				client.GetProject().DocumentChanged += Project_DocumentChanged;
			}
		}

		private void UnsubscribeClient(AxClientController client)
		{
			if (client != null)
			{
				client.ProjectClosing -= Client_ProjectClosing;
				client.ContentChanged -= Client_ContentChanged;
				client.CurrentDocumentChanged -= Client_CurrentDocumentChanged;
				client.GetProject().DocumentChanged -= Project_DocumentChanged;
			}
		}

		private void Client_ProjectClosing(object sender, ProjectEventArgs e)
		{
			HideWindow();
		}

		/// <summary>
		/// Edits made during this window's own find or replace leave the search running. Any other
		/// content change marks it stale, so the next step restarts it.
		/// </summary>
		private void Client_ContentChanged(object sender, EventArgs e)
		{
			if (!FindInProgress)
			{
				_UpdateFromUi = true;
			}
		}

		private void Client_CurrentDocumentChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Any project document change empties the results list, since its rows may point at
		/// outdated matches.
		/// </summary>
		private void Project_DocumentChanged(object sender, EventArgs e)
		{
			using (_resultsGrid.SuspendUpdates(true))
			{
				_resultsGrid.ClearRows();
			}
		}

		public void SelectAllinFindTextBox()
		{
			_findTextBox.Focus();
			_findTextBox.SelectAll();
		}

		public bool IsCurrentPageScope
		{
			get
			{
				return _scopeSelector.GetSelectedIndex() == 0;
			}
		}

		public bool IsProjectScope
		{
			get
			{
				return _scopeSelector.GetSelectedIndex() == 1;
			}
		}

		/// <summary>
		/// Setting the mode rebuilds the layout at once through UpdateSearchReplaceMode.
		/// </summary>
		public FindReplaceMode SearchReplaceMode
		{
			get
			{
				return _searchReplaceMode;
			}
			set
			{
				_searchReplaceMode = value;
				UpdateSearchReplaceMode();
			}
		}

		/// <summary>
		/// SearchAll is a search mode that also forces project scope. Both search modes put the
		/// find buttons in row 4 and move _mainBox to the Find tab. Replace shows the replacement
		/// row, puts the replace buttons in row 4 and moves _mainBox to the Replace tab. The option
		/// boxes are relabelled for each mode.
		/// </summary>
		private void UpdateSearchReplaceMode()
		{
			FindReplaceMode searchReplaceMode = SearchReplaceMode;
			if (searchReplaceMode == FindReplaceMode.SearchAll)
			{
				_scopeSelector.SetSelectedIndex(1);
			}
			switch (searchReplaceMode)
			{
				case FindReplaceMode.Search:
				case FindReplaceMode.SearchAll:
					GetWindow().Title = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133740));
					_replaceActionPanel.Visible = false;
					_mainBox.AddControl(_findButtonsPanel, true);
					_replaceTabPanel.RemoveControl(_mainBox);
					_findTabPanel.Content = _mainBox;
					_includePanelStatesCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133776));
					_includeMastersCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133440));
					_tabView.SelectPage(_findTabPanel);
					break;
				case FindReplaceMode.Replace:
					GetWindow().Title = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133740));
					_replaceActionPanel.Visible = true;
					_mainBox.AddControl(_replaceButtonsPanel, true);
					_findTabPanel.RemoveControl(_mainBox);
					_replaceTabPanel.Content = _mainBox;
					_includePanelStatesCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133868));
					_includeMastersCheckBox.Text = AxLocalizer.Strings.GetLocalizedText(StringPool.Get(133966));
					_tabView.SelectPage(_replaceTabPanel);
					break;
			}
			_findTextBox.Focus();
		}

		/// <summary>
		/// Yields zero or one item, so a missing selection gives the query an empty object list.
		/// </summary>
		private IEnumerable<IObjectOfInterest> SingleOrEmpty(IObjectOfInterest item)
		{
			if (item != null)
			{
				yield return item;
			}
		}

		/// <summary>
		/// Restarts the engine on the current document. _UpdateFromUi is cleared before the
		/// document check, so with no document nothing is restarted, yet the search no longer
		/// counts as stale. A document that is not an AxDiagram must be an AxDocument, and its
		/// Diagram is searched. Panel states are always left out of this single-step query,
		/// whatever the checkbox shows.
		/// </summary>
		private void StartSearch()
		{
			_UpdateFromUi = false;
			if (Client.GetCurrentDocument() == null)
			{
				return;
			}
			Client.GetFindReplaceEngine().Reset(EventArgs.Empty);
			SearchQuery query = new SearchQuery();
			IAxDiagram diagram = Client.GetCurrentDocument() as AxDiagram;
			if (diagram == null)
			{
				diagram = ((AxDocument)Client.GetCurrentDocument()).Diagram;
			}
			query.SetDiagram(diagram);
			query.SetObjects(SingleOrEmpty(Client.GetSelectedObject() as IObjectOfInterest));
			query.SetSearchText(_findTextBox.Text);
			// The configuration flag is checked first, so the checkbox is only read when it was
			// created.
			query.SetIncludeAnnotations(Configurations.Active.AllowAnnotations && _annotationsCheckbox.Selected);
			query.SetIncludePageNotes(Configurations.Active.AllowPageNotes && _pageNotesCheckbox.Selected);
			query.SetIncludePanelStates(false);
			query.SetMatchWholeWord(false);
			query.SetMatchCase(_matchCaseCheckBox.Selected);
			Client.GetFindReplaceEngine().Start(query);
		}

		/// <summary>
		/// Builds the query used by Find All and Replace All from GetObjectTypeFilter. In project
		/// scope the object-package and diagram-id lists stay empty and only the package list
		/// restricts the search.
		/// </summary>
		private SearchQuery CreateReplaceStringQuery()
		{
			GetObjectTypeFilter(out List<Guid> includePackageIds, out List<Guid> widgetFilter, out List<Guid> diagramIds);
			SearchQuery query = new SearchQuery();
			query.SetObjectPackageIds(widgetFilter);
			query.SetPackageIds(includePackageIds);
			query.SetDiagramIds(diagramIds);
			query.SetSearchedDiagramIds(CollectionHelper.ToArray<Guid>(diagramIds));
			query.SetSearchText(_findTextBox.Text);
			query.SetIncludeAnnotations(Configurations.Active.AllowAnnotations && _annotationsCheckbox.Selected);
			query.SetIncludePageNotes(Configurations.Active.AllowPageNotes && _pageNotesCheckbox.Selected);
			query.SetIncludePanelStates(_includePanelStatesCheckBox.Selected);
			query.SetMatchWholeWord(false);
			query.SetMatchCase(_matchCaseCheckBox.Selected);
			return query;
		}

		/// <summary>
		/// Commits pending edits, restarts the search if it is stale or the text changed, then
		/// steps the engine once. When no match remains, a message is shown and the search
		/// restarts, so the next click begins again from the start.
		/// </summary>
		private void FindNextAction()
		{
			if (!_canSearch)
			{
				return;
			}
			FindInProgress = true;
			Client.CommitPendingEdits();
			if (_UpdateFromUi || _findTextBox.Text != _lastSearchText)
			{
				StartSearch();
				_lastSearchText = _findTextBox.Text;
			}
			FindReplaceEngine engine = Client.GetFindReplaceEngine();
			engine.Next();
			if (engine.GetCurrentMatch() == null || engine.GetCurrentMatch().IsEndOfSearch())
			{
				Client.CommitPendingEdits();
				Focus();
				AxPlatform.ShowMessage(AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134044)), AxLocalizer.Strings.GetLocalizedText(StringPool.Get(26986)));
				StartSearch();
			}
			FindInProgress = false;
			Focus();
		}

		private void FindNextButton_Click(object sender, EventArgs e)
		{
			FindNextAction();
		}

		private void ReplaceFindNextButton_Click(object sender, EventArgs e)
		{
			FindNextAction();
		}

		private void ReplaceButton_Click(object sender, EventArgs e)
		{
			ReplaceAction();
		}

		/// <summary>
		/// Replaces the engine's current match with the replacement text, restarting the search
		/// first if it is stale. In a team project the match's package must be checked out. If it
		/// is not, the user may check it out, but nothing is replaced on this click, so the next
		/// click performs the replacement. A null current match skips the team check.
		/// </summary>
		private void ReplaceAction()
		{
			if (!_canSearch)
			{
				return;
			}
			FindInProgress = true;
			Client.CommitPendingEdits();
			if (_UpdateFromUi || _findTextBox.Text != _lastSearchText)
			{
				StartSearch();
				_lastSearchText = _findTextBox.Text;
			}
			FindReplaceEngine engine = Client.GetFindReplaceEngine();
			TeamInfo team = Client.GetProject().Team;
			if (!team.IsTeamProject() || engine.GetCurrentMatch() == null)
			{
				engine.Replace(_replacementTextBox.Text, Client);
			}
			else
			{
				PackageStatus status = team.GetPackageStatus(engine.GetCurrentMatch().GetPackageId());
				if (status.IsCheckedOut())
				{
					engine.Replace(_replacementTextBox.Text, Client);
				}
				else
				{
					Package package = Client.GetPackageManager().GetPackage(status.PackageId);
					if (AxPlatform.Confirm(AxLocalizer.Strings.GetLocalizedFormat(StringPool.Get(134076), new object[] { package.GetName() }), AxPlatform.YesNoButtons))
					{
						List<Guid> packageIds = new List<Guid>();
						packageIds.Add(status.PackageId);
						TeamPackages.CheckOut(Client, packageIds);
					}
				}
			}
			// After the last match has been handled, the user is told and the search restarts from
			// the beginning.
			if (engine.GetCurrentMatch() == null || engine.GetCurrentMatch().IsEndOfSearch())
			{
				Client.CommitPendingEdits();
				Focus();
				AxPlatform.ShowMessage(AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134216)), AxLocalizer.Strings.GetLocalizedText(StringPool.Get(26998)));
				StartSearch();
			}
			FindInProgress = false;
			Focus();
		}

		/// <summary>
		/// Enter runs the all-matches action in project scope and the single-step action in page
		/// scope, choosing find or replace from the current mode. The other key combinations only
		/// switch the mode. base.OnKeyDown runs in every case, handled or not.
		/// </summary>
		protected internal override void OnKeyDown(AxKeyEventArgs a)
		{
			if (!a.IsHandled())
			{
				if (AxPlatform.GetKeyboard().IsShortcut(a.GetKeyData(), AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
				{
					SearchReplaceMode = FindReplaceMode.Replace;
					a.SetHandled(true);
				}
				AxKeys keys = a.GetKeyData();
				if (keys == AxKeys.Enter)
				{
					if (IsProjectScope)
					{
						if (SearchReplaceMode == FindReplaceMode.Replace)
						{
							ReplaceAllAction();
						}
						else
						{
							FindAllAction();
						}
					}
					else if (SearchReplaceMode == FindReplaceMode.Replace)
					{
						ReplaceAction();
					}
					else
					{
						FindNextAction();
					}
					a.SetHandled(true);
				}
				else if (keys == (AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
				{
					SearchReplaceMode = FindReplaceMode.Search;
					a.SetHandled(true);
				}
				else if (keys == (AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control))
				{
					SearchReplaceMode = FindReplaceMode.SearchAll;
					a.SetHandled(true);
				}
			}
			base.OnKeyDown(a);
		}

		/// <summary>
		/// Yields at most count items. The source is read one item past the limit before stopping:
		/// with count 2, the third item makes count-- see 0 and ends the loop. A count of zero or
		/// less yields nothing.
		/// </summary>
		private IEnumerable<T> TakeFirst<T>(int count, IEnumerable<T> values)
		{
			foreach (T value in values)
			{
				if (count-- <= 0)
				{
					yield break;
				}
				yield return value;
			}
		}

		private string GetPackageName(Guid packageId)
		{
			return Client.GetPackageManager().GetPackage(packageId).GetName();
		}

		private string GetMatchTypeText(SearchMatchType matchType)
		{
			switch (matchType)
			{
				case SearchMatchType.Annotation:
					return AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134258));
				case SearchMatchType.TextObject:
					return AxLocalizer.Strings.GetLocalizedText(StringPool.Get(79646));
				case SearchMatchType.Label:
					return AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134284));
				case SearchMatchType.PageNote:
					return AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134308));
				default:
					return "";
			}
		}

		private string GetObjectName(IObjectOfInterest source)
		{
			return source.GetName();
		}

		/// <summary>
		/// Cuts the target text to a window around the match and adds StringPool.Get(30980) on a
		/// cut side. Example: start index 25 in a 100-character text gives num 15 and num2 min(85,
		/// 45) = 45, so characters 15–59 are kept; 15 &gt; 0 adds the prefix and 60 &lt; 100 adds
		/// the suffix.
		/// </summary>
		private string GetFormattedShortenSearchResultMatch(SearchMatch match)
		{
			string quote = ((ITextObject)match.GetTarget()).Text;
			int num = Math.Max(0, match.GetStartIndex() - 10);
			int num2 = Math.Min(quote.Length - num, num + 30);
			string text = quote.Substring(num, num2);
			if (num > 0)
			{
				text = StringPool.Get(30980) + text;
			}
			if (num + num2 < quote.Length)
			{
				text = text + StringPool.Get(30980);
			}
			return text;
		}

		/// <summary>
		/// Rebuilds the results grid from at most 200 Find All matches under a busy cursor. The
		/// grid is cleared first, so each new row's index equals its match's position in the list,
		/// which is how _matchesByRow pairs rows with matches. This relies on CreateMatchIterator
		/// yielding one cell set per match, in order.
		/// </summary>
		private void FillResults()
		{
			_resultsGrid.BeginUpdate();
			_resultsGrid.ClearRows();
			_resultsGrid.SetSelectedIndex(-1);
			_resultsGrid.Header = new string[]
			{
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(95358)),
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(73560)),
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134330)),
				AxLocalizer.Strings.GetLocalizedText(StringPool.Get(132252))
			};
			Client.CommitOuterObject(true);
			using (new BusyCursor())
			{
				List<SearchMatch> matches = CollectionHelper.ToList<SearchMatch>(TakeFirst<SearchMatch>(200, Client.GetFindReplaceEngine().FindAll(CreateReplaceStringQuery(), Client.GetProject())));
				foreach (IEnumerable<string> cells in CreateMatchIterator(matches))
				{
					StackPanel row = _resultsGrid.AddRow(cells, false);
					_matchesByRow[row] = matches[_resultsGrid.IndexOf(row)];
				}
			}
			_resultsGrid.EndUpdate();
		}

		private void FindAllButton_Click(object sender, EventArgs e)
		{
			FindAllAction();
		}

		/// <summary>
		/// Unlike the single-step actions, this runs without checking _canSearch and does not touch
		/// the engine's running search.
		/// </summary>
		private void FindAllAction()
		{
			Client.CommitPendingEdits();
			FillResults();
			_tabView.SetPageEnabled(_resultsTabPanel, true);
			_tabView.SelectPage(_resultsTabPanel);
			_resultsGrid.Focus();
		}

		/// <summary>
		/// Pending edits are committed before navigating, so the engine moves to the match with the
		/// latest content.
		/// </summary>
		private void ResultsGrid_RowActivated(object sender, ItemEventArgs<Control> e)
		{
			Client.CommitPendingEdits();
			Client.GetFindReplaceEngine().GoTo(_matchesByRow[e.GetItem()]);
		}

		/// <summary>
		/// Options and single-step buttons that need a current page are enabled only in page scope.
		/// Switching to project scope also ticks Include masters and, where page notes are allowed,
		/// page notes. UpdateButtons runs last, because the scope changes whether an open document
		/// is required.
		/// </summary>
		private void ScopeSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool currentPageOnly = IsCurrentPageScope;
			_includeMastersCheckBox.SetEnabled(currentPageOnly);
			_includePanelStatesCheckBox.SetEnabled(currentPageOnly);
			_findNextButton.SetEnabled(currentPageOnly);
			_replaceFindNextButton.SetEnabled(currentPageOnly);
			_replaceButton.SetEnabled(currentPageOnly);
			if (IsProjectScope)
			{
				_includeMastersCheckBox.Selected = true;
				if (Configurations.Active.AllowPageNotes)
				{
					_pageNotesCheckbox.Selected = true;
				}
			}
			UpdateButtons();
		}

		/// <summary>
		/// Fills three filter lists by scope. A current diagram or page in page scope adds its
		/// package and diagram id, plus panel-state diagrams and referenced masters when those
		/// boxes are ticked. Another document in page scope adds only its package and, optionally,
		/// its masters. Project scope adds every page and master id and leaves the other two lists
		/// empty.
		/// </summary>
		private void GetObjectTypeFilter(out List<Guid> includePackageIds, out List<Guid> widgetFilter, out List<Guid> diagramIds)
		{
			includePackageIds = new List<Guid>();
			diagramIds = new List<Guid>();
			widgetFilter = new List<Guid>();
			if ((Client.GetCurrentDocument() is AxDiagram || Client.GetCurrentDocument() is AxPage) && IsCurrentPageScope)
			{
				// A page is resolved to its diagram so both document kinds share the code below.
				AxDiagram axDiagram = Client.GetCurrentDocument() as AxDiagram ?? (AxDiagram)((AxPage)Client.GetCurrentDocument()).Diagram;
				includePackageIds.Add(axDiagram.GetPackageId());
				widgetFilter.Add(axDiagram.GetPackageId());
				diagramIds.Add(axDiagram.GetId());
				if (_includePanelStatesCheckBox.Selected)
				{
					foreach (DynamicPanel dynamicPanel in axDiagram.GetObjectsOfType<DynamicPanel>(true, false, false))
					{
						foreach (AxPanelDiagram panelDiagram in dynamicPanel.PanelDiagrams)
						{
							diagramIds.Add(panelDiagram.GetId());
						}
					}
				}
				if (_includeMastersCheckBox.Selected)
				{
					foreach (Guid masterId in axDiagram.DiagramObjects.GetReferencedMasterIds(true, true))
					{
						includePackageIds.Add(masterId);
					}
				}
			}
			else if (IsCurrentPageScope)
			{
				AxDocument axDocument = (AxDocument)Client.GetCurrentDocument();
				includePackageIds.Add(axDocument.GetPackageId());
				if (_includeMastersCheckBox.Selected)
				{
					includePackageIds.AddRange(CollectionHelper.Cast<Guid>(axDocument.Diagram.DiagramObjects.GetReferencedMasterIds(true, true)));
				}
			}
			else
			{
				includePackageIds.AddRange((IEnumerable<Guid>)Client.GetPackageManager().GetPageIds());
				includePackageIds.AddRange((IEnumerable<Guid>)Client.GetPackageManager().GetMasterIds());
			}
		}

		private void ReplaceAllButton_Click(object sender, EventArgs e)
		{
			ReplaceAllAction();
		}

		/// <summary>
		/// Runs only with an open document in page scope, or in project scope, and only after the
		/// user confirms. Inside one project batch, a first Find All pass collects the distinct
		/// package ids that contain matches. In a team project the user must confirm check-out, and
		/// the query is narrowed to the checked-out packages. The packages are then prepared,
		/// replaced and refreshed.
		/// </summary>
		private void ReplaceAllAction()
		{
			if (!((Client.GetCurrentDocument() != null && IsCurrentPageScope) || IsProjectScope))
			{
				return;
			}
			if (!AxPlatform.Confirm(AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134376)), null))
			{
				return;
			}
			using (Client.GetProject().BeginBatch(true))
			{
				SearchQuery query = CreateReplaceStringQuery();
				Client.CommitOuterObject(true);
				UniqueList<Guid> packageIds = new UniqueList<Guid>();
				using (new BusyCursor())
				{
					foreach (SearchMatch match in Client.GetFindReplaceEngine().FindAll(query, Client.GetProject()))
					{
						packageIds.Add(match.GetPackageId());
					}
				}
				if (Client.GetProject().Team.IsTeamProject())
				{
					IEnumerable<Guid> checkedOutIds;
					if (TeamPackages.ShowCheckOutDialog(Client, packageIds, true, out checkedOutIds) != AxDialogResult.OK)
					{
						return;
					}
					query.SetPackageIds(CollectionHelper.Intersect<Guid>(packageIds, checkedOutIds));
				}
				using (new BusyCursor())
				{
					// Prepares every package that had a match, including any left out of the
					// narrowed query.
					Client.PrepareForChange(packageIds);
					Client.GetFindReplaceEngine().ReplaceAll(query, _replacementTextBox.Text, Client.GetProject());
				}
				Client.RefreshAfterChange();
			}
			AxPlatform.ShowMessage(AxLocalizer.Strings.GetLocalizedText(StringPool.Get(134526)), AxLocalizer.Strings.GetLocalizedText(StringPool.Get(67726)));
		}

		/// <summary>
		/// Changing these options marks the running search as stale, so the next Find Next or
		/// Replace restarts it with the new settings.
		/// </summary>
		private void MatchCaseCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateFromUi = true;
		}

		private void AnnotationsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateFromUi = true;
		}

		private void PageNotesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_UpdateFromUi = true;
		}
	}
}
