/*
 * Builds a non-modal find and replace panel with find, replace and results tabs, and runs searches
 * through the client given in Client. The find and replace tabs show one shared layout, which
 * ApplyMode moves between them whenever FhcX sets a mode. Find Next and Replace step through
 * matches on Client.VCAy(). They start a new search only when the find text changed or
 * searchInvalidated was set by an option change or an outside content change. Find All and Replace
 * All build id-based parameters from CollectScope instead. Find All fills a grid whose rows map
 * back to matches through resultMatches.
 */
using System;
using System.Collections.Generic;

namespace uLn
{
	/// <summary>
	/// Summary description for FindReplaceForm.
	/// </summary>
	public partial class HLf : H4h.k4c
	{
		/// <summary>
		/// Its text changes re-evaluate canSearch. FindNext and ReplaceCurrent restart the search
		/// when it differs from lastSearchText.
		/// </summary>
		private P0y.H0b findTextBox;

		private P0y.H0b replaceTextBox;

		/// <summary>
		/// Holds two entries. ohcU tests index 0 and Ohc6 tests index 1; the constructor starts at
		/// 0 and SearchAll mode moves it to 1.
		/// </summary>
		private Qf6.QfZ scopeSelector;

		/// <summary>
		/// Passed to DTYS by both parameter builders. Toggling it makes the next step start a fresh
		/// search.
		/// </summary>
		private Htz.utm optionCheckBox;

		/// <summary>
		/// At scope index 0, CollectScope adds the ids from DiagramObjects.t0Wg when this is
		/// selected. At index 1 it is disabled and forced on.
		/// </summary>
		private Htz.utm mastersCheckBox;

		/// <summary>
		/// At scope index 0, adds the diagram ids of each DynamicPanel's PanelDiagrams.
		/// CreateScopedParameters also passes it to rTYY.
		/// </summary>
		private Htz.utm panelStatesCheckBox;

		/// <summary>
		/// Assigned only when the active configuration allows annotations. Every read tests that
		/// flag first, so this field may stay null.
		/// </summary>
		private Htz.utm annotationsCheckBox;

		/// <summary>
		/// Assigned only when page notes are allowed. As with annotationsCheckBox, every read is
		/// guarded by the configuration flag.
		/// </summary>
		private Htz.utm pageNotesCheckBox;

		/// <summary>
		/// Holds Find Next and Find All. ApplyMode adds it to sharedLayout in Search and SearchAll
		/// modes, and UpdateSearchEnabled activates it as a whole.
		/// </summary>
		private Tto.JnPProvider findButtonsPanel;

		private Eff.wfO findNextButton;

		/// <summary>
		/// Holds the replace-side buttons and is added to sharedLayout only in Replace mode.
		/// </summary>
		private Tto.JnPProvider replaceButtonsPanel;

		private Eff.wfO replaceFindNextButton;

		private Eff.wfO replaceButton;

		private Tto.JnPProvider findPage;

		private Tto.JnPProvider replacePage;

		private Tto.JnPProvider resultsPage;

		private k0J.s0k resultsGrid;

		/// <summary>
		/// Row with the replacement text, visible only in Replace mode.
		/// </summary>
		private GnV.JnP replaceRow;

		private inW.lnD tabs;

		/// <summary>
		/// One grid of the find, replace, scope and options rows plus the active button panel.
		/// ApplyMode hands it between findPage and replacePage rather than building it twice.
		/// </summary>
		private global::MelsaVan.Models.Grid.GridTrackSizeList sharedLayout;

		/// <summary>
		/// Read through Qhcp and written through FhcX, so ApplyMode runs after every change.
		/// </summary>
		private Quaratia.Platform.FindReplaceMode mode;

		private Ppf.opO client;

		/// <summary>
		/// Text of the search last started by FindNext or ReplaceCurrent. It is null until then, so
		/// the first step always starts a search.
		/// </summary>
		private string lastSearchText;

		/// <summary>
		/// Starts true so the first step always builds parameters. The option handlers set it, and
		/// so do content changes made outside a step.
		/// </summary>
		private bool searchInvalidated;

		/// <summary>
		/// Cached by UpdateSearchEnabled. FindNext and ReplaceCurrent return at once when it is
		/// false, while FindAll and ReplaceAll do not read it.
		/// </summary>
		private bool canSearch;

		/// <summary>
		/// Maps each results-grid row to the match it shows, so OnResultSelected can jump to it.
		/// </summary>
		private readonly Dictionary<GnV.JnP, SearchMatches.SearchMatchInfo> resultMatches;

		/// <summary>
		/// The property is static and stored in tn0.Vnt.Psfw, so every instance reads and writes
		/// the same flag.
		/// </summary>
		private static bool IsSearchInProgress
		{
			get
			{
				return tn0.Vnt.Psfw;
			}
			set
			{
				tn0.Vnt.Psfw = value;
			}
		}

		/// <summary>
		/// Sets up the host: not modal, no host buttons, a 540 by 350 start size and 540 by 320
		/// minimum, and no default button.
		/// </summary>
		public HLf(h49.O4E a)
			: base(a)
		{
			searchInvalidated = true;
			resultMatches = new Dictionary<GnV.JnP, SearchMatches.SearchMatchInfo>();
			// Must run before the following lines, which all read controls that ohcW assigns.
			ohcW();
			// The results page starts with qsCz false. FindAll calls it with true before switching
			// to that tab.
			tabs.qsCz(resultsPage, false);
			scopeSelector.Fsku(0);
			ApplyMode();
			// Gives the button panels an initial active state before the first text change.
			UpdateSearchEnabled();
			qhp5().Modal = false;
			qhp5().ShowButtons = false;
			qhp5().DialogSize = new global::Quaratia.SizeD(540.0, 350.0);
			qhp5().MinSize = new global::Quaratia.SizeD(540.0, 320.0);
			// Shown refocuses the find text through ihci each time the host appears.
			qhp5().Shown += OnHostActivated;
			qhp5().VhA8(OnHostChanged);
			qhp5().DefaultButton = Quaratia.Client.Dialogs.DialogButton.None;
			Padding = new global::Quaratia.RectD(0.0);
		}

		/// <summary>
		/// A host change blurs the panel, as a client view change does.
		/// </summary>
		private void OnHostChanged(object a, h2J.VariableEventArgs b)
		{
			Blur();
		}

		/// <summary>
		/// Focuses and selects the find text, so typing replaces the previous search text.
		/// </summary>
		private void OnHostActivated(object a, EventArgs b)
		{
			ihci();
		}

		/// <summary>
		/// Builds each control and wires its handlers, then sets the tab control as Content. Each
		/// labelled row is a grid with a Fit column for the label and a OneProportion column for
		/// the field, using 5.0 spacing.
		/// </summary>
		public void ohcW()
		{
			findTextBox = new P0y.H0b();
			findTextBox.qvzJ(OnFindTextChanged);
			V0H.TextLabel findLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			findLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134468));
			global::MelsaVan.Models.Grid.GridTrackSizeList findRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			findRow.eshP(5.0);
			findRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			findRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			findRow.AddControl(findLabel, true);
			findRow.AddControl(findTextBox, true);
			replaceTextBox = new P0y.H0b();
			V0H.TextLabel replaceLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			replaceLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68862));
			global::MelsaVan.Models.Grid.GridTrackSizeList h = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			h.eshP(5.0);
			h.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			h.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			replaceRow = h;
			h.AddControl(replaceLabel, true);
			h.AddControl(replaceTextBox, true);
			Qf6.QfZ qfZ = new Qf6.QfZ();
			qfZ.Cs1s(true);
			qfZ.Ms3A(new string[2]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(134492)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(134526))
			});
			qfZ.yskr(true);
			qfZ.zskA(false);
			qfZ.ys3i(true);
			scopeSelector = qfZ;
			scopeSelector.Ns1g(OnScopeChanged);
			V0H.TextLabel scopeLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			scopeLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134560));
			global::MelsaVan.Models.Grid.GridTrackSizeList scopeRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			scopeRow.eshP(5.0);
			scopeRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			scopeRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			scopeRow.AddControl(scopeLabel, true);
			scopeRow.AddControl(scopeSelector, true);
			// The option checkbox starts unselected. Panel states, masters, annotations and page
			// notes start selected.
			Htz.utm utm = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			utm.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134580));
			optionCheckBox = utm;
			optionCheckBox.Av6m(OnOptionChanged);
			Htz.utm utm2 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			utm2.Selected = true;
			utm2.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134604));
			panelStatesCheckBox = utm2;
			Htz.utm utm3 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
			utm3.Selected = true;
			utm3.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134684));
			mastersCheckBox = utm3;
			// jni stacks the option, annotations and page notes checkboxes. jni2 stacks panel
			// states and masters, and the two sit in optionsLayout's two columns.
			VnM.jni jni = new VnM.jni(true, 0.0, true, null);
			jni.zsCZ(H4h.k4c.thXy);
			VnM.jni jni2 = new VnM.jni(true, 0.0, true, null);
			jni2.zsCZ(H4h.k4c.thXy);
			jni.AddControl(optionCheckBox, true);
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations)
			{
				Htz.utm utm4 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
				utm4.Selected = true;
				utm4.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134756));
				annotationsCheckBox = utm4;
				annotationsCheckBox.Av6m(OnAnnotationsChanged);
				jni.AddControl(annotationsCheckBox, true);
			}
			if (Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes)
			{
				Htz.utm utm5 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
				utm5.Selected = true;
				utm5.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134800));
				pageNotesCheckBox = utm5;
				pageNotesCheckBox.Av6m(OnPageNotesChanged);
				jni.AddControl(pageNotesCheckBox, true);
			}
			jni2.AddControls(new GnV.JnP[2] { panelStatesCheckBox, mastersCheckBox });
			global::MelsaVan.Models.Grid.GridTrackSizeList optionsLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			optionsLayout.NshR(H4h.k4c.thXy);
			optionsLayout.cshi(25.0);
			optionsLayout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			optionsLayout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			optionsLayout.AddControl(jni, true);
			optionsLayout.AddControl(jni2, true);
			R02.d09 optionsGroup = new R02.d09();
			optionsGroup.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134840));
			optionsGroup.Content = optionsLayout;
			optionsGroup.Margin = new global::Quaratia.RectD(0.0, H4h.k4c.lhXT, 0.0, 0.0);
			VnM.jni jni3 = new VnM.jni(true, 0.0, true, null);
			jni3.zsCZ(10.0);
			jni3.Vertical = false;
			Eff.wfO wfO = new Eff.wfO();
			wfO.MinimumWidth = 100.0;
			wfO.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134868));
			findNextButton = wfO;
			findNextButton.osDP(OnFindNextClick);
			Eff.wfO wfO2 = new Eff.wfO();
			wfO2.MinimumWidth = 100.0;
			wfO2.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134890));
			wfO2.osDP(OnFindAllClick);
			jni3.AddControls(new GnV.JnP[2] { findNextButton, wfO2 });
			// A default RectD reused by every JnPProvider constructor below.
			global::Quaratia.RectD s = default(global::Quaratia.RectD);
			findButtonsPanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, s);
			findButtonsPanel.Padding = new global::Quaratia.RectD(0.0, 0.0, 0.0, 1.0);
			findButtonsPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
			findButtonsPanel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
			findButtonsPanel.Content = jni3;
			// Row 4 is sharedLayout's fifth row, the only OneProportion one. With Far alignment,
			// the buttons sit at the bottom right under the options.
			fnN.xn3.TsF3(findButtonsPanel, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 4);
			Eff.wfO wfO3 = new Eff.wfO();
			wfO3.MinimumWidth = 100.0;
			wfO3.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134910));
			wfO3.Visible = false;
			Eff.wfO wfO4 = new Eff.wfO();
			wfO4.MinimumWidth = 100.0;
			wfO4.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68936));
			wfO4.osDP(OnReplaceAllClick);
			Eff.wfO wfO5 = new Eff.wfO();
			wfO5.MinimumWidth = 100.0;
			wfO5.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134868));
			replaceFindNextButton = wfO5;
			replaceFindNextButton.osDP(OnReplaceFindNextClick);
			Eff.wfO wfO6 = new Eff.wfO();
			wfO6.MinimumWidth = 100.0;
			wfO6.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28162));
			replaceButton = wfO6;
			replaceButton.osDP(OnReplaceClick);
			VnM.jni jni4 = new VnM.jni(true, 0.0, true, null);
			jni4.Vertical = false;
			jni4.zsCZ(10.0);
			// Left to right: find next, replace, the hidden button, replace all.
			jni4.AddControls(new GnV.JnP[4] { replaceFindNextButton, replaceButton, wfO3, wfO4 });
			replaceButtonsPanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, s);
			replaceButtonsPanel.Padding = new global::Quaratia.RectD(0.0, 0.0, 0.0, 1.0);
			replaceButtonsPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
			replaceButtonsPanel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
			replaceButtonsPanel.Content = jni4;
			fnN.xn3.TsF3(replaceButtonsPanel, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 4);
			global::MelsaVan.Models.Grid.GridTrackSizeList h2 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// Four Fit rows for find, replace, scope and options, then the stretching row 4 that
			// takes a button panel.
			h2.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[5]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			h2.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			h2.eshP(H4h.k4c.thXy);
			h2.Margin = H4h.k4c.ehXM + new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
			sharedLayout = h2;
			sharedLayout.AddControl(findRow, true);
			sharedLayout.AddControl(replaceRow, true);
			sharedLayout.AddControl(scopeRow, true);
			sharedLayout.AddControl(optionsGroup, true);
			resultsGrid = new k0J.s0k();
			resultsGrid.Margin = H4h.k4c.ehXM + new global::Quaratia.RectD(0.0, 0.0, 0.0, 5.0);
			resultsGrid.vsy1(true);
			// Choosing a row jumps to its match through OnResultSelected.
			resultsGrid.js0C += OnResultSelected;
			resultsPage = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, s);
			resultsPage.AddControl(resultsGrid, true);
			findPage = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, s);
			replacePage = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, s);
			inW.lnD lnD = new inW.lnD(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Center);
			// The order here fixes the indices OnTabChanged switches on: 0 find, 1 replace, 2
			// results.
			lnD.asbR(new string[3]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(28150)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(28162)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(134938))
			});
			lnD.Pages = new GnV.JnP[3] { findPage, replacePage, resultsPage };
			lnD.esb9(0);
			tabs = lnD;
			tabs.ksbr(OnTabChanged);
			Content = tabs;
		}

		private void OnTabChanged(object a, EventArgs b)
		{
			// Indices 0 and 1 change the mode through FhcX. Index 2 only sets the title and leaves
			// the mode as it was, so Enter keeps its previous meaning on the results tab.
			switch (tabs.osbd())
			{
			case 0:
				FhcX(Quaratia.Platform.FindReplaceMode.Search);
				break;
			case 1:
				FhcX(Quaratia.Platform.FindReplaceMode.Replace);
				break;
			case 2:
				qhp5().Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(134956));
				break;
			}
		}

		private void OnFindTextChanged(object a, EventArgs b)
		{
			UpdateSearchEnabled();
		}

		private void UpdateSearchEnabled()
		{
			// Needs non-empty find text and either scope index 1 or a non-null Client.cCAx(). For
			// example, text "a" at index 0 with cCAx() null disables both panels.
			canSearch = findTextBox.Text.Length > 0 && (Ohc6() || Client.cCAx() != null);
			findButtonsPanel.SetActive(canSearch);
			replaceButtonsPanel.SetActive(canSearch);
		}

		/// <summary>
		/// The setter detaches this panel's handlers from the old client before attaching them to
		/// the new one. Setting null, as Dispose does, only detaches.
		/// </summary>
		public Ppf.opO Client
		{
			get
			{
				return client;
			}
			set
			{
				DetachClient(client);
				client = value;
				AttachClient(client);
			}
		}

		public override void Dispose()
		{
			Client = null;
			base.Dispose();
		}

		private void AttachClient(Ppf.opO a)
		{
			if (a != null)
			{
				a.dCAI(OnClientViewChanged);
				a.gCvO(OnClientContentChanged);
				a.yCvh(OnActiveDiagramChanged);
				a.PCAU().X09V(OnDocumentChanged);
			}
		}

		private void DetachClient(Ppf.opO a)
		{
			if (a != null)
			{
				a.vCA9(OnClientViewChanged);
				a.pCv3(OnClientContentChanged);
				a.mCvd(OnActiveDiagramChanged);
				a.PCAU().V092(OnDocumentChanged);
			}
		}

		private void OnClientViewChanged(object a, L2v.n22 b)
		{
			Blur();
		}

		private void OnClientContentChanged(object a, EventArgs b)
		{
			// Changes made while a step runs come from that step and are ignored. Any other change
			// makes the next step start a fresh search.
			if (!IsSearchInProgress)
			{
				searchInvalidated = true;
			}
		}

		private void OnActiveDiagramChanged(object a, EventArgs b)
		{
			UpdateSearchEnabled();
		}

		private void OnDocumentChanged(object a, EventArgs b)
		{
			// Empties the results grid inside an update scope when the client's document changes.
			using (resultsGrid.BeginUpdateScope(true))
			{
				resultsGrid.esyw();
			}
		}

		public void ihci()
		{
			findTextBox.Focus();
			findTextBox.SelectAll();
		}

		public bool ohcU()
		{
			// True only for scope index 0; Ohc6 is true only for index 1.
			return scopeSelector.sskJ() == 0;
		}

		public bool Ohc6()
		{
			return scopeSelector.sskJ() == 1;
		}

		public Quaratia.Platform.FindReplaceMode Qhcp()
		{
			return mode;
		}

		/// <summary>
		/// Always re-applies the layout, even when the mode is unchanged.
		/// </summary>
		public void FhcX(Quaratia.Platform.FindReplaceMode a)
		{
			mode = a;
			ApplyMode();
		}

		private void ApplyMode()
		{
			Quaratia.Platform.FindReplaceMode current = Qhcp();
			// SearchAll differs from Search only by moving the scope to index 1 first.
			if (current == Quaratia.Platform.FindReplaceMode.SearchAll)
			{
				scopeSelector.Fsku(1);
			}
			switch (current)
			{
			case Quaratia.Platform.FindReplaceMode.Search:
			case Quaratia.Platform.FindReplaceMode.SearchAll:
				qhp5().Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(134984));
				replaceRow.Visible = false;
				// Each branch adds its own button panel to sharedLayout and calls cC2p with it on
				// the other page before assigning it as Content here.
				sharedLayout.AddControl(findButtonsPanel, true);
				replacePage.cC2p(sharedLayout);
				findPage.Content = sharedLayout;
				panelStatesCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(135020));
				mastersCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(134684));
				tabs.EsbV(findPage);
				break;
			case Quaratia.Platform.FindReplaceMode.Replace:
				qhp5().Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(134984));
				replaceRow.Visible = true;
				sharedLayout.AddControl(replaceButtonsPanel, true);
				findPage.cC2p(sharedLayout);
				replacePage.Content = sharedLayout;
				panelStatesCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(135112));
				mastersCheckBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(135210));
				tabs.EsbV(replacePage);
				break;
			}
			findTextBox.Focus();
		}

		/// <summary>
		/// Yields nothing for null and the single object otherwise, so a missing selection becomes
		/// an empty sequence.
		/// </summary>
		private IEnumerable<YJv.oJ2> AsSequence(YJv.oJ2 a)
		{
			if (a != null)
			{
				yield return a;
			}
		}

		/// <summary>
		/// Builds step-search parameters for one diagram and passes them to BT0L, after calling
		/// nT0X on the same VCAy() object.
		/// </summary>
		private void StartSearch()
		{
			// Cleared before the null check, so with no cCAx() the flag is cleared and nothing is
			// searched.
			searchInvalidated = false;
			if (Client.cCAx() == null)
			{
				return;
			}
			Client.VCAy().nT0X(EventArgs.Empty);
			xJ7.PJQ findParameters = new xJ7.PJQ();
			// Uses cCAx() itself when it is an oFz, and otherwise the Diagram of cCAx() cast to
			// SFf. Any other type throws InvalidCastException here.
			pJE.tJh diagram = Client.cCAx() as OYs.oFz;
			if (diagram == null)
			{
				diagram = ((yFn.SFf)Client.cCAx()).Diagram;
			}
			findParameters.uTYb(diagram);
			findParameters.gTY2(AsSequence(Client.lCAh() as YJv.oJ2));
			findParameters.cTYe(findTextBox.Text);
			findParameters.DTYj(Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations && annotationsCheckBox.Selected);
			findParameters.DT6M(Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes && pageNotesCheckBox.Selected);
			// Unlike CreateScopedParameters, rTYY is always false here, whatever the panel states
			// checkbox says.
			findParameters.rTYY(false);
			findParameters.jT6w(false);
			findParameters.DTYS(optionCheckBox.Selected);
			Client.VCAy().BT0L(findParameters);
		}

		private xJ7.PJQ CreateScopedParameters()
		{
			// Fills the three id lists by scope, then copies them into new parameters along with
			// the text and option flags. WTYp gets PTqx of the diagram ids.
			CollectScope(out var packageIds, out var pageIds, out var diagramIds);
			xJ7.PJQ parameters = new xJ7.PJQ();
			parameters.fTYH(pageIds);
			parameters.PTYo(packageIds);
			parameters.CTYd(diagramIds);
			parameters.WTYp(Wgh.zgc.PTqx(diagramIds));
			parameters.cTYe(findTextBox.Text);
			parameters.DTYj(Quaratia.Platform.Configuration.Configurations.Active.AllowAnnotations && annotationsCheckBox.Selected);
			parameters.DT6M(Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes && pageNotesCheckBox.Selected);
			parameters.rTYY(panelStatesCheckBox.Selected);
			parameters.jT6w(false);
			parameters.DTYS(optionCheckBox.Selected);
			return parameters;
		}

		/// <summary>
		/// Runs one Find Next step. IsSearchInProgress is set around it so the step's own content
		/// changes do not invalidate the search.
		/// </summary>
		private void FindNext()
		{
			if (!canSearch)
			{
				return;
			}
			IsSearchInProgress = true;
			Client.ECA2();
			// Starts a new search only when the text or options changed. Otherwise the existing
			// search keeps its position.
			if (searchInvalidated || findTextBox.Text != lastSearchText)
			{
				StartSearch();
				lastSearchText = findTextBox.Text;
			}
			FXl.YXr selection = Client.VCAy();
			selection.Next();
			// When there is no current match, or the search has reached its end, the user is told and the
			// search restarts. The next click then begins again from the start.
			if (selection.dTvq() == null || selection.dTvq().Finish())
			{
				Client.ECA2();
				Focus();
				AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(135288)), hVv.VV2.DT1g(wxDc.FxDB.bJku(28150)));
				StartSearch();
			}
			IsSearchInProgress = false;
			Focus();
		}

		private void OnFindNextClick(object a, EventArgs b)
		{
			FindNext();
		}

		private void OnReplaceFindNextClick(object a, EventArgs b)
		{
			FindNext();
		}

		private void OnReplaceClick(object a, EventArgs b)
		{
			ReplaceCurrent();
		}

		/// <summary>
		/// Replaces the current match, then handles the end of the search the same way FindNext
		/// does. It uses the same restart rule before replacing.
		/// </summary>
		private void ReplaceCurrent()
		{
			if (!canSearch)
			{
				return;
			}
			IsSearchInProgress = true;
			Client.ECA2();
			if (searchInvalidated || findTextBox.Text != lastSearchText)
			{
				StartSearch();
				lastSearchText = findTextBox.Text;
			}
			FXl.YXr selection = Client.VCAy();
			qoX.Dop.Y9a team = Client.PCAU().Team;
			// Replaces without checking when Team.FvBh() is false or there is no current match.
			// Otherwise CanSubmit on the match owner's status decides.
			if (!team.FvBh())
			{
				selection.Replace(replaceTextBox.Text, Client);
			}
			else if (selection.dTvq() == null)
			{
				selection.Replace(replaceTextBox.Text, Client);
			}
			else
			{
				Quaratia.Platform.TeamStatus.TeamItemStatus packageState = team.BvsA(selection.dTvq().GetOwnerId());
				if (packageState.CanSubmit)
				{
					selection.Replace(replaceTextBox.Text, Client);
				}
				else
				{
					// When the owner cannot be submitted, asks a yes question formatted with that
					// master's rmhH. On yes, it passes only that package id to yyIU and makes no
					// replacement this time.
					vzf.wzO master = Client.rCA5().Wm04(packageState.PackageId);
					if (AppRuntime.AppHost.AskYesQuestion(hVv.VV2.IT1i(wxDc.FxDB.bJku(135320), new object[] { master.rmhH() }), AppRuntime.AppHost.DefaultCaption))
					{
						List<Guid> theMasterIDs = new List<Guid> { packageState.PackageId };
						le7.feQ.yyIU(Client, theMasterIDs);
					}
				}
			}
			// Same end-of-search handling as FindNext, with the replace message and caption.
			if (selection.dTvq() == null || selection.dTvq().Finish())
			{
				Client.ECA2();
				Focus();
				AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(135460)), hVv.VV2.DT1g(wxDc.FxDB.bJku(28162)));
				StartSearch();
			}
			IsSearchInProgress = false;
			Focus();
		}

		protected internal override void OnKeyStroke(Cvq.gv7 a)
		{
			// Keys are handled only when rvPx() is false. The PCnC combination switches to
			// Replace, and two fixed combinations switch to Search and SearchAll.
			if (!a.rvPx())
			{
				// Each handled key is marked handled, but base.OnKeyStroke still runs for every key.
				if (AppRuntime.AppHost.SitePageFileLookup.PCnC(a.ivPu(), Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
				{
					FhcX(Quaratia.Platform.FindReplaceMode.Replace);
					a.RvPa(true);
				}
				Quaratia.Constants.AxKeys key = a.ivPu();
				if (key == Quaratia.Constants.AxKeys.Enter)
				{
					// Enter at scope index 1 runs FindAll, or ReplaceAll in Replace mode. At index
					// 0 it runs FindNext or ReplaceCurrent. Search and SearchAll both count as
					// find modes.
					if (Ohc6())
					{
						if (Qhcp() != Quaratia.Platform.FindReplaceMode.Replace)
						{
							FindAll();
						}
						else
						{
							ReplaceAll();
						}
					}
					else if (Qhcp() != Quaratia.Platform.FindReplaceMode.Replace)
					{
						FindNext();
					}
					else
					{
						ReplaceCurrent();
					}
					a.RvPa(true);
				}
				else if (key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
				{
					FhcX(Quaratia.Platform.FindReplaceMode.Search);
					a.RvPa(true);
				}
				else if (key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
				{
					FhcX(Quaratia.Platform.FindReplaceMode.SearchAll);
					a.RvPa(true);
				}
			}
			base.OnKeyStroke(a);
		}

		/// <summary>
		/// Yields at most n values. With n = 2 and a, b, c, it yields a and b, then pulls c before
		/// stopping. With n of zero or less it yields nothing.
		/// </summary>
		private IEnumerable<T> Take<T>(int n, IEnumerable<T> values)
		{
			foreach (T value in values)
			{
				if (n <= 0)
				{
					yield break;
				}
				yield return value;
				n--;
			}
		}

		private string Phcl(Guid a)
		{
			// Looks up the owner id through rCA5().Wm04 and returns its rmhH.
			return Client.rCA5().Wm04(a).rmhH();
		}

		private string mhcZ(Quaratia.Component.SearchMatchType a)
		{
			// Only these four match types get a label; any other type gets an empty cell.
			switch (a)
			{
			case Quaratia.Component.SearchMatchType.Annotation:
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(135502));
			case Quaratia.Component.SearchMatchType.Label:
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(135528));
			case Quaratia.Component.SearchMatchType.TextObject:
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(80562));
			case Quaratia.Component.SearchMatchType.PageNote:
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(135552));
			default:
				return "";
			}
		}

		private string vhcC(YJv.oJ2 a)
		{
			return a.b0Tp();
		}

		private string Uhcb(SearchMatches.SearchMatchInfo a)
		{
			// Takes a window starting 10 characters before the match, clamped at 0, with length
			// min(text.Length - num, num + 30). For example, with a 100-character text and start
			// 25: num 15, num2 min(85, 45) = 45, covering 15 to 59. Markers go on both ends
			// because 15 > 0 and 60 < 100.
			string text = ((YJv.oJ2)a.GetSource()).Text;
			int num = Math.Max(0, a.GetStart() - 10);
			int num2 = Math.Min(text.Length - num, num + 30);
			string text2 = text.Substring(num, num2);
			if (num > 0)
			{
				text2 = wxDc.FxDB.bJku(32214) + text2;
			}
			if (num + num2 < text.Length)
			{
				text2 += wxDc.FxDB.bJku(32214);
			}
			return text2;
		}

		/// <summary>
		/// One row of four cells a match, in the order of the matches: the page it is on (Phcl),
		/// the widget it is in (vhcC), what kind of text matched (mhcZ), and the text around the
		/// match (the widget's name for a label match).
		/// </summary>
		private IEnumerable<IEnumerable<string>> ohcD(IEnumerable<SearchMatches.SearchMatchInfo> a)
		{
			foreach (SearchMatches.SearchMatchInfo match in a)
			{
				YJv.oJ2 widget = match.GetSource() as YJv.oJ2;
				yield return new string[4]
				{
					Phcl(match.GetOwnerId()),
					widget != null ? vhcC(widget) : "",
					mhcZ(match.GetMatchType()),
					match.IsTextObject() ? Uhcb(match) : (widget != null ? widget.Name : "")
				};
			}
		}

		/// <summary>
		/// Clears the grid, sets four headers matching ohcD's four cells, and commits the outer
		/// object before searching. Then it adds one row per match and calls YsMz once all rows are
		/// in.
		/// </summary>
		private void FillResults()
		{
			resultsGrid.isML();
			resultsGrid.esyw();
			resultsGrid.LsTg(-1);
			resultsGrid.Header = new string[4]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(96274)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(74476)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(135574)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(133496))
			};
			Client.CommitOuterObject(true);
			using (new DalvoBex.LxHj.Dxj7())
			{
				// Take(200) caps the results before ITqD makes the list that rows index into.
				List<SearchMatches.SearchMatchInfo> matches = Wgh.zgc.ITqD(Take(200, Client.VCAy().dTvW(CreateScopedParameters(), Client.PCAU())));
				foreach (IEnumerable<string> cells in ohcD(matches))
				{
					VnM.jni row = resultsGrid.fsMq(cells, false);
					// Relies on asyM returning the row's position. That position lines up with
					// matches because rows are added in match order.
					resultMatches[row] = matches[resultsGrid.asyM(row)];
				}
			}
			resultsGrid.YsMz();
		}

		private void OnFindAllClick(object a, EventArgs b)
		{
			FindAll();
		}

		/// <summary>
		/// Does not check canSearch. It fills the grid, turns the results tab on, switches to it
		/// and calls csh2 on the grid.
		/// </summary>
		private void FindAll()
		{
			Client.ECA2();
			FillResults();
			tabs.qsCz(resultsPage, true);
			tabs.EsbV(resultsPage);
			resultsGrid.csh2();
		}

		private void OnResultSelected(object a, k2n.VariableEventArgs<GnV.JnP> b)
		{
			// Hands the chosen row's stored match to qTvw on VCAy() after calling ECA2.
			Client.ECA2();
			Client.VCAy().qTvw(resultMatches[b.nvgd()]);
		}

		private void OnScopeChanged(object a, EventArgs b)
		{
			// Index 0 activates masters, panel states and the three step buttons. Index 1
			// deactivates them and forces masters, and page notes when allowed, on.
			bool enabled = ohcU();
			mastersCheckBox.SetActive(enabled);
			panelStatesCheckBox.SetActive(enabled);
			findNextButton.SetActive(enabled);
			replaceFindNextButton.SetActive(enabled);
			replaceButton.SetActive(enabled);
			if (Ohc6())
			{
				mastersCheckBox.Selected = true;
				if (Quaratia.Platform.Configuration.Configurations.Active.AllowPageNotes)
				{
					pageNotesCheckBox.Selected = true;
				}
			}
			// canSearch depends on the scope, so it is recomputed after each change.
			UpdateSearchEnabled();
		}

		/// <summary>
		/// Any scope other than index 0 gives only all page and master folder ids. At index 0, a
		/// page or panel state contributes its page's ids, and another cCAx() object is cast to SFf
		/// and contributes its own WCEd.
		/// </summary>
		private void CollectScope(out List<Guid> packageIds, out List<Guid> pageIds, out List<Guid> diagramIds)
		{
			packageIds = new List<Guid>();
			diagramIds = new List<Guid>();
			pageIds = new List<Guid>();
			if (!ohcU())
			{
				packageIds.AddRange(Client.rCA5().AllPageFolderIds);
				packageIds.AddRange(Client.rCA5().AllMasterFolderIds);
				return;
			}
			OYs.oFz page;
			if (Client.cCAx() is OYs.oFz)
			{
				page = (OYs.oFz)Client.cCAx();
			}
			else if (Client.cCAx() is global::Quaratia.Diagram.Interface.PanelState)
			{
				// A panel state is searched through the page given by its Diagram, cast to oFz.
				page = (OYs.oFz)((global::Quaratia.Diagram.Interface.PanelState)Client.cCAx()).Diagram;
			}
			else
			{
				yFn.SFf component = (yFn.SFf)Client.cCAx();
				packageIds.Add(component.WCEd());
				if (mastersCheckBox.Selected)
				{
					// For the SFf case, pageIds and diagramIds stay empty, and the master ids come
					// from its Diagram.
					packageIds.AddRange(Wgh.zgc.dTqw<Guid>(component.Diagram.DiagramObjects.t0Wg(true, true)));
				}
				return;
			}
			packageIds.Add(page.WCEd());
			// The page's WCEd goes into both the package list and the page list. Its EmsJ starts
			// the diagram list.
			pageIds.Add(page.WCEd());
			diagramIds.Add(page.EmsJ());
			if (panelStatesCheckBox.Selected)
			{
				foreach (Quaratia.DocumentModel.Objects.DynamicPanel panel in page.T0wv<Quaratia.DocumentModel.Objects.DynamicPanel>(true, false, false))
				{
					foreach (yYd.cYx panelDiagram in panel.PanelDiagrams)
					{
						diagramIds.Add(panelDiagram.EmsJ());
					}
				}
			}
			if (mastersCheckBox.Selected)
			{
				foreach (Guid id in page.DiagramObjects.t0Wg(true, true))
				{
					packageIds.Add(id);
				}
			}
		}

		private void OnReplaceAllClick(object a, EventArgs b)
		{
			ReplaceAll();
		}

		/// <summary>
		/// Runs only with a cCAx() at scope index 0, or at scope index 1, and only after a yes to
		/// the confirmation. The work runs inside the W0db(true) scope, and the completion message
		/// is shown after that scope closes.
		/// </summary>
		private void ReplaceAll()
		{
			if (!((Client.cCAx() != null && ohcU()) || Ohc6()))
			{
				return;
			}
			if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(135620)), null))
			{
				return;
			}
			using (Client.PCAU().W0db(true))
			{
				xJ7.PJQ replaceParameters = CreateScopedParameters();
				Client.CommitOuterObject(true);
				// Gathers the owner id of every match in a first pass, so team handling and sCAz
				// know which packages the replace touches.
				Jr9.brh<Guid> packageIds = new Jr9.brh<Guid>();
				using (new DalvoBex.LxHj.Dxj7())
				{
					foreach (SearchMatches.SearchMatchInfo item in Client.VCAy().dTvW(replaceParameters, Client.PCAU()))
					{
						packageIds.Add(item.GetOwnerId());
					}
				}
				if (Client.PCAU().Team.FvBh())
				{
					// Cancelling here leaves the using block, which also skips the completion
					// message. On OK, the replace is narrowed to the packages Intersect returns from
					// the collected ids and the chosen masters.
					if (le7.feQ.OylM(Client, packageIds, true, out var masters) != Quaratia.Platform.AxDialogResult.OK)
					{
						return;
					}
					// Only the package parameters are narrowed here. sCAz below still receives
					// every collected owner id.
					replaceParameters.PTYo(Wgh.zgc.ITqD(Wgh.zgc.Intersect(packageIds, masters)));
				}
				using (new DalvoBex.LxHj.Dxj7())
				{
					Client.sCAz(packageIds);
					Client.VCAy().fTvu(replaceParameters, replaceTextBox.Text, Client.PCAU());
				}
				Client.NCQB();
			}
			AppRuntime.AppHost.ShowErrorMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(135770)), hVv.VV2.DT1g(wxDc.FxDB.bJku(68810)));
		}

		private void OnOptionChanged(object a, EventArgs b)
		{
			// This handler and the two below only mark the search stale, so the next step rebuilds
			// parameters with the new options.
			searchInvalidated = true;
		}

		private void OnAnnotationsChanged(object a, EventArgs b)
		{
			searchInvalidated = true;
		}

		private void OnPageNotesChanged(object a, EventArgs b)
		{
			searchInvalidated = true;
		}
	}
}
