/*
 * Shows a panel where the user picks one of four configurations for the client's document, a
 * browser and a view option, and writes those choices back. The constructor builds every control
 * through InitializeLayout, then selects the options that match the stored app settings and
 * subscribes OnSettingsApplied to an event from qhp5(). When that event fires, ApplySettings
 * stores the selected configuration's Guid in the document settings and the chosen browser and
 * view in app settings. ConfigId turns the selector's position into a Guid and is shared by
 * ApplySettings and the manage link handler.
 */
using System;
using System.Collections.Generic;

namespace mZ4 {
	/// <summary>
	/// Derives from H4h.k4c and hands it the grid built in InitializeLayout through Content.
	/// </summary>
	public class OZL : H4h.k4c {
		/// <summary>
		/// Keys 0 to 3 are selector positions; any other position makes the indexer in ConfigId
		/// throw KeyNotFoundException.
		/// </summary>
		readonly Dictionary<int, Guid> configIds;
		readonly Ppf.opO client;
		/// <summary>
		/// Created in InitializeLayout, like every control field below, so they are null until that
		/// method has run.
		/// </summary>
		VnM.jni configStack;
		Qf6.QfZ configSelector;
		Eff.wfO manageLink;
		R02.d09 optionsGroup;
		/// <summary>
		/// Each of the six browser options stands for one Browser value, both when selected at
		/// construction and when read back in ApplySettings.
		/// </summary>
		ctw.ltn defaultBrowserOption;
		ctw.ltn chromeOption;
		ctw.ltn edgeOption;
		ctw.ltn firefoxOption;
		ctw.ltn internetExplorerOption;
		ctw.ltn safariOption;
		/// <summary>
		/// The three view options do the same for PrototypeViewOptions values.
		/// </summary>
		ctw.ltn defaultViewOption;
		ctw.ltn pagesOpenViewOption;
		ctw.ltn playerMinimizedViewOption;

		/// <summary>
		/// Builds the panel for the client's document. The configuration ids are the four that
		/// build B's twin (o4E.i4T) keys by selector position; the browser and view options start
		/// on the stored choices, and the choices are stored when the dialog closes.
		/// </summary>
		public OZL( Ppf.opO client ) {
			VxDz.txDm.oWct5B();
			this.client = client;
			configIds = new Dictionary<int, Guid> {
				{ 0, Guid.Parse( "f87b8340-da69-4c66-aa19-81f44e2f4f70" ) },
				{ 1, Guid.Parse( "5990dfb7-5c92-4eea-b573-26f3bc0a295f" ) },
				{ 2, Guid.Parse( "c93b0b03-6645-473d-9c17-b81c1a1a4035" ) },
				{ 3, Guid.Parse( "6bc77db2-c248-42ca-8756-39b842f1a0a2" ) }
			};
			// Must run before the lines below, which set Selected on option fields that this call
			// creates.
			InitializeLayout();

			Quaratia.Platform.Browser browser = ets.AppSettings.LastBrowser;
			// An option is selected only when it equals the stored value; a stored Firefox, for
			// example, leaves only firefoxOption selected, and a value outside these six leaves
			// none selected.
			defaultBrowserOption.Selected = browser == Quaratia.Platform.Browser.Default;
			internetExplorerOption.Selected = browser == Quaratia.Platform.Browser.InternetExplorer;
			firefoxOption.Selected = browser == Quaratia.Platform.Browser.Firefox;
			safariOption.Selected = browser == Quaratia.Platform.Browser.Safari;
			chromeOption.Selected = browser == Quaratia.Platform.Browser.Chrome;
			edgeOption.Selected = browser == Quaratia.Platform.Browser.Edge;

			Quaratia.Platform.PrototypeViewOptions view = ets.AppSettings.LastViewOptions;
			defaultViewOption.Selected = view == Quaratia.Platform.PrototypeViewOptions.Default;
			pagesOpenViewOption.Selected = view == Quaratia.Platform.PrototypeViewOptions.PagesOpen;
			playerMinimizedViewOption.Selected = view == Quaratia.Platform.PrototypeViewOptions.PlayerMinimized;

			// Ties ApplySettings to an event from qhp5(), so the document and app settings are
			// written when that event fires.
			qhp5().VhA8( new EventHandler<h2J.VariableEventArgs>( OnSettingsApplied ) );
		}

		/// <summary>
		/// Ignores sender and arguments and just runs ApplySettings.
		/// </summary>
		void OnSettingsApplied( object sender, h2J.VariableEventArgs e ) {
			ApplySettings();
		}

		public Ppf.opO Client {
			get {
				return client;
			}
		}

		/// <summary>
		/// Reads the selector position on every call, so it follows the current pick; position 2,
		/// for instance, returns the third Guid in configIds.
		/// </summary>
		public Guid ConfigId {
			get {
				return configIds[configSelector.sskJ()];
			}
		}

		void ApplySettings() {
			// Runs first, so if ConfigId throws for an unmapped position, the app settings below
			// are left unchanged.
			Client.PCAU().DocumentSettings.W075( ConfigId );

			// The chain checks options in its own order, not the layout order, and the first
			// selected one wins; with none selected LastBrowser keeps its old value. Adding a
			// browser needs a field, a layout entry, a constructor line and a branch here.
			if ( defaultBrowserOption.Selected ) {
				ets.AppSettings.LastBrowser = Quaratia.Platform.Browser.Default;
			} else if ( internetExplorerOption.Selected ) {
				ets.AppSettings.LastBrowser = Quaratia.Platform.Browser.InternetExplorer;
			} else if ( firefoxOption.Selected ) {
				ets.AppSettings.LastBrowser = Quaratia.Platform.Browser.Firefox;
			} else if ( safariOption.Selected ) {
				ets.AppSettings.LastBrowser = Quaratia.Platform.Browser.Safari;
			} else if ( chromeOption.Selected ) {
				ets.AppSettings.LastBrowser = Quaratia.Platform.Browser.Chrome;
			} else if ( edgeOption.Selected ) {
				ets.AppSettings.LastBrowser = Quaratia.Platform.Browser.Edge;
			}

			// Same rule for the view: the first selected option wins, and none selected leaves
			// LastViewOptions as it was.
			if ( defaultViewOption.Selected ) {
				ets.AppSettings.LastViewOptions = Quaratia.Platform.PrototypeViewOptions.Default;
			} else if ( pagesOpenViewOption.Selected ) {
				ets.AppSettings.LastViewOptions = Quaratia.Platform.PrototypeViewOptions.PagesOpen;
			} else if ( playerMinimizedViewOption.Selected ) {
				ets.AppSettings.LastViewOptions = Quaratia.Platform.PrototypeViewOptions.PlayerMinimized;
			}
		}

		/// <summary>
		/// Passes the client and the current ConfigId to DHZ.nH4.rl3, so the link acts on whichever
		/// configuration the selector shows at click time.
		/// </summary>
		void OnManageLinkClicked( object sender, C20.a2t e ) {
			Icq.SpecSettings result;
			DHZ.nH4.rl3( Client, ConfigId, out result, true, null );
		}

		/// <summary>
		/// Builds the tree bottom-up: option stacks go into groups, the groups into optionsRow and
		/// then optionsGroup, the selector and link into configRow and then configStack, and both
		/// halves into rootLayout, which becomes Content.
		/// </summary>
		void InitializeLayout() {
			global::MelsaVan.Models.Grid.GridTrackSizeList rootLayout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			// rootLayout gets two Fit tracks from nshJ and one OneProportion track from Oshq; it
			// later holds two children, configStack and optionsGroup.
			rootLayout.nshJ( new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit } );
			rootLayout.Oshq( new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion } );
			rootLayout.eshP( 2d );

			configStack = new VnM.jni( true, 0d, true, (IEnumerable<GnV.JnP>) null );

			V0H.TextLabel configLabel = new V0H.TextLabel( "", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true );
			// Label texts come from numbered lookups in wxDc.FxDB.bJku passed through
			// hVv.VV2.DT1g; the other labels, the link and the group title follow the same
			// pattern.
			configLabel.Text = hVv.VV2.DT1g( wxDc.FxDB.bJku( 146084 ) );

			global::MelsaVan.Models.Grid.GridTrackSizeList configRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			configRow.Margin = new global::Quaratia.RectD( 10d, 5d, 0d, 10d ) ;
			configRow.eshP( 10d );
			configRow.Oshq( new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit } );
			configRow.nshJ( new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit } );

			configSelector = new Qf6.QfZ();
			configSelector.zskA( false );
			configSelector.ys3i( true );

			manageLink = new Eff.wfO();
			manageLink.Link = true;
			manageLink.Qs8T( true );
			manageLink.Text = hVv.VV2.DT1g( wxDc.FxDB.bJku( 146168 ) );
			manageLink.Margin = new global::Quaratia.RectD( 0d, 0d, 10d, 0d ) ;
			// Wires the link's event to OnManageLinkClicked, which reads ConfigId at that moment.
			manageLink.osDP( new EventHandler<C20.a2t>( OnManageLinkClicked ) );

			optionsGroup = new R02.d09();
			optionsGroup.Text = hVv.VV2.DT1g( wxDc.FxDB.bJku( 146190 ) );
			optionsGroup.SetShown( true );

			global::MelsaVan.Models.Grid.GridTrackSizeList optionsRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			optionsRow.nshJ( new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit } );
			optionsRow.Oshq( new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion } );
			optionsRow.eshP( 10d );

			x0G.g08 browserGroup = new x0G.g08();

			VnM.jni browserStack = new VnM.jni( true, 0d, true, (IEnumerable<GnV.JnP>) null );
			browserStack.zsCZ( 5d );

			V0H.TextLabel browserLabel = new V0H.TextLabel( "", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true );
			browserLabel.Text = hVv.VV2.DT1g( wxDc.FxDB.bJku( 146212 ) );

			defaultBrowserOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			// The text is produced from the enum value by G2e.a2K.OvR2, so each label follows the
			// Browser value the option stands for; the view options use pvau the same way.
			defaultBrowserOption.Text = G2e.a2K.OvR2( Quaratia.Platform.Browser.Default );

			chromeOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			chromeOption.Text = G2e.a2K.OvR2( Quaratia.Platform.Browser.Chrome );

			edgeOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			edgeOption.Text = G2e.a2K.OvR2( Quaratia.Platform.Browser.Edge );

			firefoxOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			firefoxOption.Text = G2e.a2K.OvR2( Quaratia.Platform.Browser.Firefox );

			internetExplorerOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			internetExplorerOption.Text = G2e.a2K.OvR2( Quaratia.Platform.Browser.InternetExplorer );

			safariOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			safariOption.Text = G2e.a2K.OvR2( Quaratia.Platform.Browser.Safari );

			x0G.g08 viewGroup = new x0G.g08();

			VnM.jni viewStack = new VnM.jni( true, 0d, true, (IEnumerable<GnV.JnP>) null );
			viewStack.zsCZ( 5d );

			V0H.TextLabel viewLabel = new V0H.TextLabel( "", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true );
			viewLabel.Text = hVv.VV2.DT1g( wxDc.FxDB.bJku( 146230 ) );

			defaultViewOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			defaultViewOption.Text = G2e.a2K.pvau( Quaratia.Platform.PrototypeViewOptions.Default );

			pagesOpenViewOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			pagesOpenViewOption.Text = G2e.a2K.pvau( Quaratia.Platform.PrototypeViewOptions.PagesOpen );

			playerMinimizedViewOption = new ctw.ltn( "", Quaratia.Platform.ControlSize.Regular, true, false, false, true );
			playerMinimizedViewOption.Text = G2e.a2K.pvau( Quaratia.Platform.PrototypeViewOptions.PlayerMinimized );

			// Each stack lists its label first and then its options, and each group holds one
			// stack.
			viewStack.AddControls( new GnV.JnP[] { viewLabel, defaultViewOption, pagesOpenViewOption, playerMinimizedViewOption } );
			viewGroup.AddControl( viewStack, true );

			browserStack.AddControls( new GnV.JnP[] { browserLabel, defaultBrowserOption, chromeOption, edgeOption, firefoxOption, internetExplorerOption, safariOption } );
			browserGroup.AddControl( browserStack, true );

			// optionsRow pairs its two children, browserGroup and viewGroup, with the two
			// OneProportion tracks set through Oshq.
			optionsRow.AddControls( new GnV.JnP[] { browserGroup, viewGroup } );
			optionsGroup.AddControl( optionsRow, true );

			configRow.AddControls( new GnV.JnP[] { configSelector, manageLink } );
			configStack.AddControls( new GnV.JnP[] { configLabel, configRow } );

			rootLayout.AddControls( new GnV.JnP[] { configStack, optionsGroup } );
			// Assigning Content last hands the finished tree to the base class once every child
			// has been added.
			Content = rootLayout;
		}
	}
}
