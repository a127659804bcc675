/*
 * Implements a dialog that finds text in the open diagram or across the whole project and can
 * replace it. A scope control picks the current page or the project. The find and replace tabs
 * share one form panel, which is moved between their pages, and find-all fills a results tab.
 * Stepwise find and replace give a match built by StartSearch to the client's Finder, restarting
 * it when the text or options change. Find-all and replace-all build frame lists through
 * GetSearchFrames and CreateFindMatch. A client must be attached through the Client setter, which
 * wires the events that keep the dialog in step with the project.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Constants;
using Quaratia.Control;
using Quaratia.Component;
using Quaratia.Resources;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Search;
using Quaratia.DocumentModel.Packages;
using Quaratia.Client.Dialogs;
using Size = global::Geometry.Size2D;
using Localizer = global::Quaratia.Localization.Localizer;
using Padding = global::NrVy.prKz;
using GridLength = global::GridSizing.GridSize;
using ClickEventArgs = global::P57.H55;

namespace Quaratia.IDE.Dialogs
{
	/// <summary>
	/// Find and replace dialog.
	/// </summary>
	public partial class FindReplaceDlg : DialogBase
	{
		private TextBox findTxt;
		private TextBox replaceTxt;
		/// <summary>
		/// Scope selector: index 0 is the current page and index 1 is the whole project, as read by
		/// IsCurrentPageScope and IsProjectScope.
		/// </summary>
		private SegmentedControl findToggleGroup;
		private CheckBox matchCaseChk;
		/// <summary>
		/// Created pre-checked, as is the panel-states box; in project scope both are disabled, and
		/// this one is forced back on.
		/// </summary>
		private CheckBox widgetsChk;
		private CheckBox panelStatesChk;
		/// <summary>
		/// Created only when the active configuration allows annotations, and pagenoteChk only when
		/// it allows page notes; otherwise they stay null, so every read is guarded by the same
		/// configuration flag.
		/// </summary>
		private CheckBox commentChk;
		private CheckBox pagenoteChk;
		private ComponentPanel findButtonsPanel;
		private Button findNextBtn;
		private ComponentPanel replaceButtonsPanel;
		private Button replaceFindNextBtn;
		private Button replaceBtn;
		private ComponentPanel findPage;
		private ComponentPanel replacePage;
		private ComponentPanel resultsPage;
		private ResultsTable resultsTable;
		/// <summary>
		/// Holds the replace label and text box; RefreshUIMode shows it only in replace mode.
		/// </summary>
		private Part replaceRow;
		private TabControl tabs;
		private GridPanel mainPanel;
		/// <summary>
		/// Backing value for Mode; it changes only through the Mode setter, which also rebuilds the
		/// layout.
		/// </summary>
		private FindReplaceMode findToggleMode;
		private ProjectClient client;
		/// <summary>
		/// Find text used for the last StartSearch; it starts null, so the first stepwise search
		/// with any text starts a fresh search.
		/// </summary>
		private string oldFindText;
		/// <summary>
		/// Set when the selection or a search option changes, so the next stepwise find or replace
		/// starts a new search instead of continuing the old one.
		/// </summary>
		private bool searchNeedsRefresh;
		/// <summary>
		/// Cached by UpdateEnableState; FindNext and ReplaceCurrent do nothing while it is false.
		/// </summary>
		private bool canSearch;
		/// <summary>
		/// Maps each results-table row to its match, so selecting a row can navigate to that match.
		/// </summary>
		private readonly Dictionary<Part, FindResult> resultRows;

		/// <summary>
		/// Static and backed by FindState, so the flag is shared with everything else that reads
		/// FindState.InProgress, not only this instance.
		/// </summary>
		private static bool IsSearching
		{
			get { return FindState.InProgress; }
			set { FindState.InProgress = value; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public FindReplaceDlg(Container container)
			: base(container)
		{
			// Starts stale so that the first stepwise search always builds its match.
			this.searchNeedsRefresh = true;
			this.resultRows = new Dictionary<Part, FindResult>();

			// BuildUI must run first, because every later step uses the controls it creates.
			this.BuildUI();
			// The results tab stays hidden until FindAll has something to show.
			this.tabs.SetPageVisible(this.resultsPage, false);
			this.findToggleGroup.SelectedIndex = 0;
			this.RefreshUIMode();
			this.UpdateEnableState();
			this.Dialog.Maximizable = false;
			this.Dialog.Minimizable = false;
			this.Dialog.MinSize = new Size(540d, 350d);
			this.Dialog.Size = new Size(540d, 320d);
			this.Dialog.Shown += new EventHandler(this.OnDialogShown);
			this.Dialog.Closing += new EventHandler<DialogClosingEventArgs>(this.OnDialogClosing);
			this.Dialog.Buttons = DialogButton.None;
			this.Padding = new Padding(0d);
		}

		/// <summary>
		/// Closing only hides the dialog, so its controls and state remain for the next time it is
		/// shown.
		/// </summary>
		private void OnDialogClosing(object sender, DialogClosingEventArgs e)
		{
			this.HideDialog();
		}

		private void OnDialogShown(object sender, EventArgs e)
		{
			this.FocusFindText();
		}

		/// <summary>
		/// Construct the ui
		/// </summary>
		public void BuildUI()
		{
			this.findTxt = new TextBox();
			this.findTxt.TextChanged += new EventHandler(this.findTxtTextChanged);
			var findLbl = new Lbl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			findLbl.Text = Localizer.Translate(StringTable.Get(134118));
			var findRow = new GridPanel();
			findRow.Spacing = 5d;
			findRow.Rows = new GridLength[] { GridLength.Auto };
			findRow.Columns = new GridLength[] { GridLength.Auto, GridLength.Fill };
			findRow.AddChild(findLbl, true);
			findRow.AddChild(this.findTxt, true);

			this.replaceTxt = new TextBox();
			var replaceLbl = new Lbl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			replaceLbl.Text = Localizer.Translate(StringTable.Get(68474));
			var replaceGrid = new GridPanel();
			replaceGrid.Spacing = 5d;
			replaceGrid.Rows = new GridLength[] { GridLength.Auto };
			replaceGrid.Columns = new GridLength[] { GridLength.Auto, GridLength.Fill };
			this.replaceRow = replaceGrid;
			this.replaceRow.AddChild(replaceLbl, true);
			this.replaceRow.AddChild(this.replaceTxt, true);

			var toggle = new SegmentedControl();
			toggle.StretchItems = true;
			toggle.Items = new string[] { Localizer.Translate(StringTable.Get(134142)), Localizer.Translate(StringTable.Get(134176)) };
			toggle.ShowBorder = true;
			toggle.AllowEmptySelection = false;
			toggle.EqualItemWidths = true;
			this.findToggleGroup = toggle;
			// Changing the scope re-enables or disables the options and buttons that apply only to
			// the current page.
			this.findToggleGroup.SelectedIndexChanged += new EventHandler(this.OnScopeChanged);
			var scopeLbl = new Lbl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			scopeLbl.Text = Localizer.Translate(StringTable.Get(134210));
			var scopeRow = new GridPanel();
			scopeRow.Spacing = 5d;
			scopeRow.Rows = new GridLength[] { GridLength.Auto };
			scopeRow.Columns = new GridLength[] { GridLength.Auto, GridLength.Fill };
			scopeRow.AddChild(scopeLbl, true);
			scopeRow.AddChild(this.findToggleGroup, true);

			this.matchCaseChk = new CheckBox("", ControlSize.Regular, true, false, false, true);
			this.matchCaseChk.Text = Localizer.Translate(StringTable.Get(134230));
			this.matchCaseChk.CheckedChanged += new EventHandler(this.OnMatchCaseChanged);
			this.panelStatesChk = new CheckBox("", ControlSize.Regular, true, false, false, true);
			this.panelStatesChk.Selected = true;
			this.panelStatesChk.Text = Localizer.Translate(StringTable.Get(134254));
			this.widgetsChk = new CheckBox("", ControlSize.Regular, true, false, false, true);
			this.widgetsChk.Selected = true;
			this.widgetsChk.Text = Localizer.Translate(StringTable.Get(134334));

			var leftOptions = new StackPanel(true, 0d, true, (IEnumerable<Part>)null);
			leftOptions.Spacing = DialogBase.DefaultSpacing;
			var rightOptions = new StackPanel(true, 0d, true, (IEnumerable<Part>)null);
			rightOptions.Spacing = DialogBase.DefaultSpacing;
			leftOptions.AddChild(this.matchCaseChk, true);
			if (Configurations.Active.AllowAnnotations)
			{
				this.commentChk = new CheckBox("", ControlSize.Regular, true, false, false, true);
				this.commentChk.Selected = true;
				this.commentChk.Text = Localizer.Translate(StringTable.Get(134406));
				this.commentChk.CheckedChanged += new EventHandler(this.OnCommentChkChanged);
				leftOptions.AddChild(this.commentChk, true);
			}
			if (Configurations.Active.AllowPageNotes)
			{
				this.pagenoteChk = new CheckBox("", ControlSize.Regular, true, false, false, true);
				this.pagenoteChk.Selected = true;
				this.pagenoteChk.Text = Localizer.Translate(StringTable.Get(134450));
				this.pagenoteChk.CheckedChanged += new EventHandler(this.OnPagenoteChkChanged);
				leftOptions.AddChild(this.pagenoteChk, true);
			}
			// The panel-states and widgets boxes are the options that narrow a current-page
			// search; GetSearchFrames reads them only in that scope.
			rightOptions.AddChildren(new Part[] { this.panelStatesChk, this.widgetsChk });

			var optionsGrid = new GridPanel();
			optionsGrid.RowSpacing = DialogBase.DefaultSpacing;
			optionsGrid.ColumnSpacing = 25d;
			optionsGrid.Rows = new GridLength[] { GridLength.Auto };
			optionsGrid.Columns = new GridLength[] { GridLength.Auto, GridLength.Fill };
			optionsGrid.AddChild(leftOptions, true);
			optionsGrid.AddChild(rightOptions, true);
			var optionsGroup = new GroupBox();
			optionsGroup.Text = Localizer.Translate(StringTable.Get(134490));
			optionsGroup.Content = optionsGrid;
			optionsGroup.Margin = new Padding(0d, DialogBase.GroupTopMargin, 0d, 0d);

			var findButtons = new StackPanel(true, 0d, true, (IEnumerable<Part>)null);
			findButtons.Spacing = 10d;
			findButtons.Vertical = false;
			this.findNextBtn = new Button();
			this.findNextBtn.MinWidth = 100d;
			this.findNextBtn.Text = Localizer.Translate(StringTable.Get(134518));
			this.findNextBtn.Click += new EventHandler<ClickEventArgs>(this.OnFindNextClick);
			var findAllBtn = new Button();
			findAllBtn.MinWidth = 100d;
			findAllBtn.Text = Localizer.Translate(StringTable.Get(134540));
			findAllBtn.Click += new EventHandler<ClickEventArgs>(this.OnFindAllClick);
			findButtons.AddChildren(new Part[] { this.findNextBtn, findAllBtn });
			this.findButtonsPanel = new ComponentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			this.findButtonsPanel.Padding = new Padding(0d, 0d, 0d, 1d);
			this.findButtonsPanel.VerticalAlignment = LayoutAlignment.Far;
			this.findButtonsPanel.HorizontalAlignment = LayoutAlignment.Far;
			this.findButtonsPanel.Content = findButtons;
			// Puts the button panel in row 4 of the main grid, its Fill row, where the Far
			// alignments pin it to the bottom right.
			AttachedProperties.Set<int>(this.findButtonsPanel, GridProperties.Row, 4);

			// Created invisible and with no click handler; it sits between the replace and
			// replace-all buttons.
			var hiddenBtn = new Button();
			hiddenBtn.MinWidth = 100d;
			hiddenBtn.Text = Localizer.Translate(StringTable.Get(134560));
			hiddenBtn.Visible = false;
			var replaceAllBtn = new Button();
			replaceAllBtn.MinWidth = 100d;
			replaceAllBtn.Text = Localizer.Translate(StringTable.Get(68548));
			replaceAllBtn.Click += new EventHandler<ClickEventArgs>(this.OnReplaceAllClick);
			this.replaceFindNextBtn = new Button();
			this.replaceFindNextBtn.MinWidth = 100d;
			this.replaceFindNextBtn.Text = Localizer.Translate(StringTable.Get(134518));
			this.replaceFindNextBtn.Click += new EventHandler<ClickEventArgs>(this.OnReplaceFindNextClick);
			this.replaceBtn = new Button();
			this.replaceBtn.MinWidth = 100d;
			this.replaceBtn.Text = Localizer.Translate(StringTable.Get(28162));
			this.replaceBtn.Click += new EventHandler<ClickEventArgs>(this.OnReplaceClick);
			var replaceButtons = new StackPanel(true, 0d, true, (IEnumerable<Part>)null);
			replaceButtons.Vertical = false;
			replaceButtons.Spacing = 10d;
			replaceButtons.AddChildren(new Part[] { this.replaceFindNextBtn, this.replaceBtn, hiddenBtn, replaceAllBtn });
			this.replaceButtonsPanel = new ComponentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			this.replaceButtonsPanel.Padding = new Padding(0d, 0d, 0d, 1d);
			this.replaceButtonsPanel.VerticalAlignment = LayoutAlignment.Far;
			this.replaceButtonsPanel.HorizontalAlignment = LayoutAlignment.Far;
			this.replaceButtonsPanel.Content = replaceButtons;
			// Same grid row as the find buttons; RefreshUIMode adds one panel or the other to the
			// main grid, depending on the mode.
			AttachedProperties.Set<int>(this.replaceButtonsPanel, GridProperties.Row, 4);

			var main = new GridPanel();
			// Rows 0 to 3 hold the find, replace, scope and options rows; row 4 fills the
			// remaining height and takes a button panel.
			main.Rows = new GridLength[] { GridLength.Auto, GridLength.Auto, GridLength.Auto, GridLength.Auto, GridLength.Fill };
			main.Columns = new GridLength[] { GridLength.Fill };
			main.Spacing = DialogBase.DefaultSpacing;
			main.Margin = DialogBase.ContentMargin + new Padding(0d, 0d, 0d, 5d);
			this.mainPanel = main;
			this.mainPanel.AddChild(findRow, true);
			this.mainPanel.AddChild(this.replaceRow, true);
			this.mainPanel.AddChild(scopeRow, true);
			this.mainPanel.AddChild(optionsGroup, true);

			this.resultsTable = new ResultsTable();
			this.resultsTable.Margin = DialogBase.ContentMargin + new Padding(0d, 0d, 0d, 5d);
			this.resultsTable.FullRowSelect = true;
			this.resultsTable.SelectedRowChanged += new EventHandler<ItemEventArgs<Part>>(this.OnResultSelected);
			this.resultsPage = new ComponentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			this.resultsPage.AddChild(this.resultsTable, true);
			this.findPage = new ComponentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));
			this.replacePage = new ComponentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Padding));

			var tabControl = new TabControl(double.MinValue, true, LayoutAlignment.Center);
			tabControl.Titles = new string[] { Localizer.Translate(StringTable.Get(28150)), Localizer.Translate(StringTable.Get(28162)), Localizer.Translate(StringTable.Get(134588)) };
			// The page order must match the indices handled in OnTabChanged: 0 find, 1 replace, 2
			// results.
			tabControl.Pages = new Part[] { this.findPage, this.replacePage, this.resultsPage };
			tabControl.SelectedIndex = 0;
			this.tabs = tabControl;
			this.tabs.SelectedIndexChanged += new EventHandler(this.OnTabChanged);
			this.Content = this.tabs;
		}

		/// <summary>
		/// Choosing the find or replace tab sets Mode, which moves the shared form panel onto that
		/// page; the results tab only changes the title.
		/// </summary>
		private void OnTabChanged(object sender, EventArgs e)
		{
			switch (this.tabs.SelectedIndex)
			{
				case 0:
					this.Mode = FindReplaceMode.Search;
					break;
				case 1:
					this.Mode = FindReplaceMode.Replace;
					break;
				case 2:
					this.Dialog.Title = Localizer.Translate(StringTable.Get(134606));
					break;
			}
		}

		private void findTxtTextChanged(object sender, EventArgs e)
		{
			this.UpdateEnableState();
		}

		private void UpdateEnableState()
		{
			// For example, "abc" with current-page scope and no open document gives false, while
			// the same text with project scope gives true even with no document open.
			this.canSearch = this.findTxt.Text.Length > 0 && (this.IsProjectScope || this.Client.Document != null);
			this.findButtonsPanel.Enabled = this.canSearch;
			this.replaceButtonsPanel.Enabled = this.canSearch;
		}

		public ProjectClient Client
		{
			get
			{
				return this.client;
			}
			// The old client's handlers are removed before the new one is stored, so handlers
			// never stay attached to a replaced client; null is allowed and just detaches.
			set
			{
				this.Unsubscribe(this.client);
				this.client = value;
				this.Subscribe(this.client);
			}
		}

		public override void Dispose()
		{
			// Setting the client to null removes this dialog's handlers from the client and its
			// project before disposal.
			this.Client = null;
			base.Dispose();
		}

		private void Subscribe(ProjectClient client)
		{
			if (client == null)
				return;
			client.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(this.OnDocumentClosed);
			client.SelectionChanged += new EventHandler(this.OnSelectionChanged);
			client.ActiveDocumentChanged += new EventHandler(this.OnActiveDocumentChanged);
			client.Project.Changed += new EventHandler<ValueEventArgs<DocumentChangeAction>>(this.OnProjectChanged);
		}

		private void Unsubscribe(ProjectClient client)
		{
			if (client == null)
				return;
			client.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(this.OnDocumentClosed);
			client.SelectionChanged -= new EventHandler(this.OnSelectionChanged);
			client.ActiveDocumentChanged -= new EventHandler(this.OnActiveDocumentChanged);
			client.Project.Changed -= new EventHandler<ValueEventArgs<DocumentChangeAction>>(this.OnProjectChanged);
		}

		private void OnDocumentClosed(object sender, DocumentClosedEventArgs e)
		{
			this.HideDialog();
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Selection changes that happen while a stepwise search runs are ignored, so they do
			// not mark the running search as stale.
			if (!IsSearching)
				this.searchNeedsRefresh = true;
		}

		private void OnActiveDocumentChanged(object sender, EventArgs e)
		{
			this.UpdateEnableState();
		}

		private void OnProjectChanged(object sender, EventArgs e)
		{
			// Invalidates the rows inside one deferred-layout block, so the table lays itself out
			// once instead of once per row.
			using (this.resultsTable.DeferLayout(true))
			{
				this.resultsTable.InvalidateRows();
			}
		}

		public void FocusFindText()
		{
			this.findTxt.Focus();
			this.findTxt.SelectAll();
		}

		public bool IsCurrentPageScope
		{
			get { return this.findToggleGroup.SelectedIndex == 0; }
		}

		public bool IsProjectScope
		{
			get { return this.findToggleGroup.SelectedIndex == 1; }
		}

		public FindReplaceMode Mode
		{
			get
			{
				return this.findToggleMode;
			}
			set
			{
				this.findToggleMode = value;
				this.RefreshUIMode();
			}
		}

		/// <summary>
		/// Parents the shared form panel and the matching button panel to the page for the current
		/// mode, adjusts the option labels, and selects that page.
		/// </summary>
		private void RefreshUIMode()
		{
			var mode = this.Mode;
			// Search-all forces project scope; this raises the scope-changed handling, just as a
			// user click on the scope control would.
			if (mode == FindReplaceMode.SearchAll)
				this.findToggleGroup.SelectedIndex = 1;

			if (mode == FindReplaceMode.Search || mode == FindReplaceMode.SearchAll)
			{
				this.Dialog.Title = Localizer.Translate(StringTable.Get(134634));
				this.replaceRow.Visible = false;
				this.mainPanel.AddChild(this.findButtonsPanel, true);
				// The panel is released from the other page before it is assigned here, because
				// one panel can have only one parent.
				this.replacePage.ReleaseContent(this.mainPanel);
				this.findPage.Content = this.mainPanel;
				this.panelStatesChk.Text = Localizer.Translate(StringTable.Get(134670));
				this.widgetsChk.Text = Localizer.Translate(StringTable.Get(134334));
				this.tabs.SelectPage(this.findPage);
			}
			else if (mode == FindReplaceMode.Replace)
			{
				this.Dialog.Title = Localizer.Translate(StringTable.Get(134634));
				this.replaceRow.Visible = true;
				this.mainPanel.AddChild(this.replaceButtonsPanel, true);
				this.findPage.ReleaseContent(this.mainPanel);
				this.replacePage.Content = this.mainPanel;
				this.panelStatesChk.Text = Localizer.Translate(StringTable.Get(134762));
				this.widgetsChk.Text = Localizer.Translate(StringTable.Get(134860));
				this.tabs.SelectPage(this.replacePage);
			}
			this.findTxt.Focus();
		}

		/// <summary>
		/// Yields the selected object when there is one and nothing otherwise, so the finder gets
		/// zero or one start objects.
		/// </summary>
		private IEnumerable<DiagramObject> SelectionOf(DiagramObject selected)
		{
			if (selected != null)
				yield return selected;
		}

		/// <summary>
		/// Prepares the client's Finder for stepwise searching in the active diagram, starting from
		/// the selected object; panel states and masters are always left out here.
		/// </summary>
		private void StartSearch()
		{
			this.searchNeedsRefresh = false;
			// The stale flag is cleared even when there is no document, so no search is built
			// until something marks it stale again.
			if (this.Client.Document == null)
				return;
			this.Client.Finder.Reset(EventArgs.Empty);
			Quaratia.DocumentModel.Objects.Diagram diagram = this.Client.Document as Document;
			// A document that is not a Document must be a DiagramEditor; any other type makes this
			// cast throw.
			if (diagram == null)
				diagram = ((DiagramEditor)this.Client.Document).Diagram;
			var match = new WholeProjectFindMatch
			{
				Scope = diagram,
				StartObjects = this.SelectionOf(this.Client.SelectedDiagramObject as DiagramObject),
				TextToFind = this.findTxt.Text,
				IncludeAnnotations = Configurations.Active.AllowAnnotations && this.commentChk.Selected,
				IncludePageNotes = Configurations.Active.AllowPageNotes && this.pagenoteChk.Selected,
				IncludePanelStates = false,
				IncludeMasters = false,
				MatchCase = this.matchCaseChk.Selected
			};
			this.Client.Finder.Start(match);
		}

		/// <summary>
		/// Builds the match used by find-all and replace-all from the frame and diagram lists of
		/// GetSearchFrames; unlike StartSearch, it honours the panel-states option.
		/// </summary>
		private WholeProjectFindMatch CreateFindMatch()
		{
			List<Guid> frames, pageFrames, diagramIds;
			this.GetSearchFrames(out frames, out pageFrames, out diagramIds);
			var match = new WholeProjectFindMatch
			{
				PageFrames = pageFrames,
				Frames = frames,
				DiagramIds = diagramIds,
				DiagramIdSet = Sequences.ToHashSet<Guid>(diagramIds),
				TextToFind = this.findTxt.Text,
				IncludeAnnotations = Configurations.Active.AllowAnnotations && this.commentChk.Selected,
				IncludePageNotes = Configurations.Active.AllowPageNotes && this.pagenoteChk.Selected,
				IncludePanelStates = this.panelStatesChk.Selected,
				IncludeMasters = false,
				MatchCase = this.matchCaseChk.Selected
			};
			return match;
		}

		/// <summary>
		/// Moves to the next match; once the end is reached, it shows a message and restarts the
		/// search so the next call begins again from the start.
		/// </summary>
		private void FindNext()
		{
			if (!this.canSearch)
				return;
			IsSearching = true;
			this.Client.FocusEditor();
			// A new search starts when an option or the selection changed, or when the text
			// differs from the last search text, including the first search when oldFindText is
			// still null.
			if (this.searchNeedsRefresh || this.findTxt.Text != this.oldFindText)
			{
				this.StartSearch();
				this.oldFindText = this.findTxt.Text;
			}
			var finder = this.Client.Finder;
			finder.Next();
			// Either a null result or an end marker counts as the end of the matches.
			if (finder.Current == null || finder.Current.IsEnd)
			{
				this.Client.FocusEditor();
				this.Focus();
				AppShell.ShowMessage(Localizer.Translate(StringTable.Get(134938)), Localizer.Translate(StringTable.Get(28150)));
				this.StartSearch();
			}
			// The flag is cleared before focus returns, so later selection changes mark the search
			// as stale again.
			IsSearching = false;
			this.Focus();
		}

		private void OnFindNextClick(object sender, EventArgs e)
		{
			this.FindNext();
		}

		private void OnReplaceFindNextClick(object sender, EventArgs e)
		{
			this.FindNext();
		}

		private void OnReplaceClick(object sender, EventArgs e)
		{
			this.ReplaceCurrent();
		}

		/// <summary>
		/// Replaces the current match and follows the same restart rules as FindNext; under team
		/// control, a match in an asset that is not checked out is not replaced, and the user is
		/// offered a check-out instead.
		/// </summary>
		private void ReplaceCurrent()
		{
			if (!this.canSearch)
				return;
			IsSearching = true;
			this.Client.FocusEditor();
			if (this.searchNeedsRefresh || this.findTxt.Text != this.oldFindText)
			{
				this.StartSearch();
				this.oldFindText = this.findTxt.Text;
			}
			var finder = this.Client.Finder;
			var team = this.Client.Project.Team;
			if (team.IsEnabled)
			{
				// With no current match, the replace goes straight to the finder without any
				// check-out check.
				if (finder.Current == null)
				{
					finder.Replace(this.replaceTxt.Text, this.Client);
				}
				else
				{
					var asset = team.GetAsset(finder.Current.FrameId);
					if (asset.IsCheckedOut)
					{
						finder.Replace(this.replaceTxt.Text, this.Client);
					}
					else
					{
						var item = this.Client.Package.GetAnyFromFrame(asset.PackageId);
						// Only a Yes answer checks the package out; either way nothing is replaced
						// on this call, so the user must replace again after the check-out.
						if (AppShell.Confirm(Localizer.Format(StringTable.Get(134970), item.GetScriptPath()), AppShell.YesNoButtons))
							TeamCheckout.CheckOut(this.Client, new List<Guid> { asset.PackageId });
					}
				}
			}
			else
			{
				finder.Replace(this.replaceTxt.Text, this.Client);
			}
			if (finder.Current == null || finder.Current.IsEnd)
			{
				this.Client.FocusEditor();
				this.Focus();
				AppShell.ShowMessage(Localizer.Translate(StringTable.Get(135110)), Localizer.Translate(StringTable.Get(28162)));
				this.StartSearch();
			}
			IsSearching = false;
			this.Focus();
		}

		protected internal override void OnKeyDown(KeyEventArgs e)
		{
			if (!e.Handled)
			{
				// This accelerator switches to replace mode but does not stop the key checks
				// below.
				if (AppShell.Accelerators.Match(e.Key, AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
				{
					this.Mode = FindReplaceMode.Replace;
					e.Handled = true;
				}
				AxKeys key = e.Key;
				// Enter runs the bulk operation in project scope and the stepwise one in
				// current-page scope, each matching the current mode.
				if (key == AxKeys.Enter)
				{
					if (this.IsProjectScope)
					{
						if (this.Mode == FindReplaceMode.Replace)
							this.ReplaceAll();
						else
							this.FindAll();
					}
					else
					{
						if (this.Mode == FindReplaceMode.Replace)
							this.ReplaceCurrent();
						else
							this.FindNext();
					}
					e.Handled = true;
				}
				else if (key == (AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
				{
					this.Mode = FindReplaceMode.Search;
					e.Handled = true;
				}
				else if (key == (AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control))
				{
					this.Mode = FindReplaceMode.SearchAll;
					e.Handled = true;
				}
			}
			base.OnKeyDown(e);
		}

		/// <summary>
		/// Yields at most count values; a count of zero or less yields none. When the source has
		/// more values, one value past the last one returned is pulled before the loop stops.
		/// </summary>
		private IEnumerable<T> TakeFirst<T>(int count, IEnumerable<T> values)
		{
			foreach (var value in values)
			{
				if (count-- <= 0)
					yield break;
				yield return value;
			}
		}

		private string GetFrameName(Guid frame)
		{
			return this.Client.Package.GetAnyFromFrame(frame).GetScriptPath();
		}

		private string GetTypeName(SearchMatchType type)
		{
			switch (type)
			{
				case SearchMatchType.Annotation:
					return Localizer.Translate(StringTable.Get(135152));
				case SearchMatchType.TextObject:
					return Localizer.Translate(StringTable.Get(80174));
				case SearchMatchType.Label:
					return Localizer.Translate(StringTable.Get(135178));
				case SearchMatchType.PageNote:
					return Localizer.Translate(StringTable.Get(135202));
				default:
					return "";
			}
		}

		private string GetObjectName(DiagramObject diagramObject)
		{
			return diagramObject.GetDisplayName();
		}

		/// <summary>
		/// Builds a short excerpt around a match, adding a string-table marker at each end where
		/// the text was cut. The target must implement ITextContent, or the cast throws.
		/// </summary>
		private string GetMatchIntroduce(FindResult match)
		{
			var text = ((ITextContent)match.Target).Text;
			var eachLength = 30;
			var offIndex = Math.Max(0, match.Index - 10);		//Put the keyword in the center as much as possible.
			// For example, with Index 25 in a 100-character text, offIndex is 15 and length is
			// min(85, 45) = 45. With Index 4, offIndex is 0 and length is min(text length, 30).
			var length = Math.Min(text.Length - offIndex, offIndex + eachLength);
			var hotPoint = text.Substring(offIndex, length);
			if (offIndex > 0)
				hotPoint = StringTable.Get(31940) + hotPoint;
			if (offIndex + length < text.Length)
				hotPoint = hotPoint + StringTable.Get(31940);
			return hotPoint;
		}

		/// <summary>
		/// Clears the results table, then fills it with at most 200 find-all matches and records
		/// each row's match in resultRows.
		/// </summary>
		private void AddMatchesTo()
		{
			this.resultsTable.ResetContent();
			this.resultsTable.InvalidateRows();
			this.resultsTable.ItemsPerPageCache = -1;

			this.resultsTable.Header = new string[]
			{
			    Localizer.Translate(StringTable.Get(95924)),
			    Localizer.Translate(StringTable.Get(74088)),
			    Localizer.Translate(StringTable.Get(135224)),
			    Localizer.Translate(StringTable.Get(133146))
			};

			// Pending edits are committed first, so that FindAll searches the current content.
			this.Client.CommitOuterObject(true);
			List<FindResult> matches;
			using (new BusyCursor())
			{
				matches = Sequences.ToList<FindResult>(this.TakeFirst<FindResult>(200, this.Client.Finder.FindAll(this.CreateFindMatch(), this.Client.Project)));
				foreach (var result in this.Split(matches))
				{
					var tableRow = this.resultsTable.CreateRow(result, false);
					// This relies on each new row's index matching the position of its match in
					// matches.
					this.resultRows[tableRow] = matches[this.resultsTable.GetRowIndex(tableRow)];
				}
			}
			this.resultsTable.CommitPresenters();
		}

		private void OnFindAllClick(object sender, EventArgs e)
		{
			this.FindAll();
		}

		/// <summary>
		/// Fills the results, then shows and selects the results tab, which stays hidden until the
		/// first find-all.
		/// </summary>
		private void FindAll()
		{
			this.Client.FocusEditor();
			this.AddMatchesTo();
			this.tabs.SetPageVisible(this.resultsPage, true);
			this.tabs.SelectPage(this.resultsPage);
			this.resultsTable.Focus();
		}

		private void OnResultSelected(object sender, ItemEventArgs<Part> e)
		{
			this.Client.FocusEditor();
			// The row must be in resultRows; only rows added by AddMatchesTo are there.
			this.Client.Finder.GoTo(this.resultRows[e.Item]);
		}

		/// <summary>
		/// Current-page scope enables the widget and panel-state options and the stepwise buttons;
		/// project scope disables them and checks widgets, and page notes when that box exists.
		/// </summary>
		private void OnScopeChanged(object sender, EventArgs e)
		{
			bool currentPage = this.IsCurrentPageScope;
			this.widgetsChk.Enabled = currentPage;
			this.panelStatesChk.Enabled = currentPage;
			this.findNextBtn.Enabled = currentPage;
			this.replaceFindNextBtn.Enabled = currentPage;
			this.replaceBtn.Enabled = currentPage;
			if (this.IsProjectScope)
			{
				this.widgetsChk.Selected = true;
				if (Configurations.Active.AllowPageNotes)
					this.pagenoteChk.Selected = true;
			}
			this.UpdateEnableState();
		}

		/// <summary>
		/// Fills three lists according to scope: the page's own frame, diagram id and optional
		/// panel-state and widget frames for a page, the script frame and optional widget frames
		/// for other editors, or every package and master frame for the project.
		/// </summary>
		private void GetSearchFrames(out List<Guid> frames, out List<Guid> pageFrames, out List<Guid> diagramIds)
		{
			frames = new List<Guid>();
			diagramIds = new List<Guid>();
			pageFrames = new List<Guid>();
			// Both branches for current-page scope need an open document; pageFrames and
			// diagramIds are filled only for pages.
			if ((this.Client.Document is Document || this.Client.Document is PageEditor) && this.IsCurrentPageScope)
			{
				var document = this.Client.Document as Document;
				if (document == null)
					document = (Document)((PageEditor)this.Client.Document).Diagram;
				frames.Add(document.ScriptFrame);
				pageFrames.Add(document.ScriptFrame);
				diagramIds.Add(document.DiagramId);
				if (this.panelStatesChk.Selected)
				{
					// Each dynamic panel inside the page adds the diagram id of every panel
					// diagram it holds, so panel states are searched with the page.
					foreach (var panel in document.DescendantsOfType<DynamicPanel>(true, false, false))
						foreach (var panelDiagram in panel.PanelDiagrams)
							diagramIds.Add(panelDiagram.DiagramId);
				}
				if (this.widgetsChk.Selected)
				{
					foreach (Guid frame in document.DiagramObjects.GetFrames(true, true))
						frames.Add(frame);
				}
			}
			else if (this.IsCurrentPageScope)
			{
				// Any other current-page document is cast to DiagramEditor; a different type makes
				// the cast throw.
				var editor = (DiagramEditor)this.Client.Document;
				frames.Add(editor.ScriptFrame);
				if (this.widgetsChk.Selected)
					frames.AddRange(Sequences.Cast<Guid>(editor.Diagram.DiagramObjects.GetFrames(true, true)));
			}
			else
			{
				frames.AddRange(this.Client.Package.GetFrames());
				frames.AddRange(this.Client.Package.GetMasterFrames());
			}
		}

		private void OnReplaceAllClick(object sender, EventArgs e)
		{
			this.ReplaceAll();
		}

		/// <summary>
		/// After a confirmation, collects every matching frame, gets check-outs under team control,
		/// and replaces all matches inside one project transaction.
		/// </summary>
		private void ReplaceAll()
		{
			if ((this.Client.Document != null && this.IsCurrentPageScope) || this.IsProjectScope)
			{
				// Declining the confirmation leaves the project untouched and shows no completion
				// message.
				if (!AppShell.Confirm(Localizer.Translate(StringTable.Get(135270)), null))
					return;
				using (this.Client.Project.BeginTransaction(true))
				{
					var findMatch = this.CreateFindMatch();
					this.Client.CommitOuterObject(true);
					// An OrderedSet keeps each frame once, in first-found order, even when a frame
					// has many matches.
					var frames = new OrderedSet<Guid>();
					using (new BusyCursor())
					{
						foreach (var result in this.Client.Finder.FindAll(findMatch, this.Client.Project))
							frames.Add(result.FrameId);
					}
					if (this.Client.Project.Team.IsEnabled)
					{
						IEnumerable<Guid> checkedOut;
						// Leaving the check-out dialog without OK returns from inside the
						// transaction block, so nothing is replaced and no message is shown.
						if (TeamCheckout.ConfirmCheckOut(this.Client, frames, true, out checkedOut) != AxDialogResult.OK)
							return;
						// Under team control, only the frames that were checked out stay in the
						// match, so frames the user cannot edit are skipped.
						findMatch.Frames = Sequences.Restrict<Guid>(frames, checkedOut);
					}
					using (new BusyCursor())
					{
						// PrepareFrames gets every matching frame, including any that were later
						// removed from findMatch.Frames.
						this.Client.PrepareFrames(frames);
						this.Client.Finder.ReplaceAll(findMatch, this.replaceTxt.Text, this.Client.Project);
					}
					this.Client.RefreshViews();
				}
				// The completion message is shown only after the transaction block has ended.
				AppShell.ShowMessage(Localizer.Translate(StringTable.Get(135420)), Localizer.Translate(StringTable.Get(68422)));
			}
		}

		/// <summary>
		/// Changing match case, annotation or page-note options makes the next stepwise search
		/// start over with the new options.
		/// </summary>
		private void OnMatchCaseChanged(object sender, EventArgs e)
		{
			this.searchNeedsRefresh = true;
		}

		private void OnCommentChkChanged(object sender, EventArgs e)
		{
			this.searchNeedsRefresh = true;
		}

		private void OnPagenoteChkChanged(object sender, EventArgs e)
		{
			this.searchNeedsRefresh = true;
		}
	}
}
