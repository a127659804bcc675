/*
 * Builds the preferences dialog from five titled panes and keeps one shared configuration object.
 * That configuration is handed to whichever pane LMw7() returns, both when a new configuration
 * arrives through uCsc and when ICs5 runs. ACRS swaps in a fresh default configuration but keeps
 * the current output folder name.
 */
namespace Preferences {
	public partial class PreferencesDialog : JZb.cZR {
		private OutputFiles.OutputFilesPane outputFilesPane;
		private R6i.u6y optionsPane;
		private PageSelection.PageSelectionPane pageSelectionPane;
		private ItemList.ItemListPane itemListPane;
		private v6S.i6M extraPane;
		private jcQ.vcA currentConfiguration;

		public PreferencesDialog(Ppf.opO owner, System.Guid id) : base(owner, id, false, 630d) {
			VxDz.txDm.oWct5B();
			Fhpj(true);
			qhp5().Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(157730));
			qhp5().ShowButtons = true;
			qhp5().OkText = hVv.VV2.DT1g(wxDc.FxDB.bJku(157772));
			qhp5().CancelText = hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
		}

		protected override string OC44() {
			return wxDc.FxDB.bJku(29256);
		}

		/// <summary>
		/// Creates each pane once and registers it under its translated title. Only the
		/// output-files pane's Changed event is wired to the dialog, through ACsY.
		/// </summary>
		protected override void ACsF() {
			outputFilesPane = new OutputFiles.OutputFilesPane();
			outputFilesPane.Changed += ACsY;
			optionsPane = new R6i.u6y();
			pageSelectionPane = new PageSelection.PageSelectionPane();
			itemListPane = new ItemList.ItemListPane();
			extraPane = new v6S.i6M();
			sPO.LPv<string, GnV.JnP> panes = new sPO.LPv<string, GnV.JnP>();
			var outputFilesTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(155022));
			panes[outputFilesTitle] = outputFilesPane;
			var optionsTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(37910));
			panes[optionsTitle] = optionsPane;
			var pageSelectionTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(33984));
			panes[pageSelectionTitle] = pageSelectionPane;
			var itemListTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(149384));
			panes[itemListTitle] = itemListPane;
			var extraTitle = hVv.VV2.DT1g(wxDc.FxDB.bJku(149156));
			panes[extraTitle] = extraPane;
			uMwb(panes);
		}

		protected override void ICs5() {
			base.ICs5();
			((PreferencePanes.PreferencePane)LMw7()).Configuration = currentConfiguration;
		}

		protected override void uCsc(Icq.SpecSettings configuration) {
			base.uCsc(configuration);
			// The incoming settings must be a jcQ.vcA, or the cast throws. The configuration is
			// stored before it is pushed, so later calls to ICs5 hand the same object to panes.
			currentConfiguration = (jcQ.vcA)configuration;
			((PreferencePanes.PreferencePane)LMw7()).Configuration = currentConfiguration;
		}

		/// <summary>
		/// Reads the folder name before replacing the configuration, then copies it into the
		/// defaults. That way a reset keeps the output folder name while every other setting
		/// returns to the package defaults from DHZ.nH4.Ilg.
		/// </summary>
		public override void ACRS() {
			string name = Configuration.OutputFolderName;
			jcQ.vcA defaults = (jcQ.vcA)DHZ.nH4.Ilg(Client, Configuration.PackageId);
			defaults.OutputFolderName = name;
			Configuration = defaults;
		}
	}
}
