/*
 * Shows a print dialog that either prints the client's current item with default scaling or lets
 * the user pick, create and edit stored print settings packages, then print or export the pages
 * and masters they select. The constructor builds the layout and, outside current-only mode, fills
 * the configuration dropdown. Picking a dropdown entry loads a settings package into
 * Configuration. Its setter saves the previous package and hands the new one to the active tab
 * page. Print and export both save first, then collect printables from the pages and masters
 * selections and pass them, with the scaling settings, to the main window's print service.
 */
namespace H6X
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class PrintDialog : H4h.k4c, rQu.ILayoutNode
    {
        private y6P.P6l _scalingPage;
        private B6W.t6D _pagesTab;
        private B6W.t6D _mastersTab;
        private Gfl.ffr _printButton;
        /// <summary>
        /// Fixed at construction. When true, no dropdown, tabs or name row are built, so
        /// SaveConfiguration and the tab steps of the Configuration setter return early on this
        /// flag.
        /// </summary>
        private readonly bool _printCurrentOnly;
        private Ppf.opO _client;
        private Qf6.QfZ _configurationDropdown;
        private inW.lnD _tabs;
        private global::MelsaVan.Models.Grid.GridTrackSizeList _configurationPanel;
        private VnM.jni _newConfigurationRow;
        private P0y.H0b _newConfigurationName;
        private Eff.wfO _addConfigurationButton;
        /// <summary>
        /// Maps a dropdown position to the package id of the settings folder shown there;
        /// LoadConfigurations writes keys 0 to n-1 on each rebuild.
        /// </summary>
        private readonly sPO.LPv<int, Guid> _configurationIds;
        /// <summary>
        /// Dropdown position of the new-configuration entry, or -2 when there is none (team
        /// projects, or before loading); -2 never equals a list index, so the comparison in
        /// OnConfigurationSelected never matches.
        /// </summary>
        private int _newConfigurationIndex;
        private int _manageConfigurationsIndex;
        /// <summary>
        /// Re-entrancy guard: while set, a nested selection event raised by OnConfigurationSelected
        /// resetting the dropdown is ignored.
        /// </summary>
        private bool _changingSelection;
        /// <summary>
        /// Last position that loaded a real configuration; the dropdown is set back to it when the
        /// new or manage entry is picked.
        /// </summary>
        private int _selectedIndex;
        private PrintSettingsModel.PrintSettings _configuration;
        private sQ7.KQQ _accessoryControl;
        private bool _locked;

        public Ppf.opO Client
        {
            get { return _client; }
            set { _client = value; }
        }

        /// <summary>
        /// Builds the dialog for the given client; with printCurrentOnly only the scaling page is
        /// shown, otherwise the stored print configurations are listed.
        /// </summary>
        public PrintDialog(Ppf.opO client, bool printCurrentOnly)
        {
            VxDz.txDm.oWct5B();
            _configurationIds = new sPO.LPv<int, Guid>();
            // -2 marks the new and manage entries as absent until LoadConfigurations finds their
            // positions; -1 for _selectedIndex means no configuration has been chosen yet.
            _newConfigurationIndex = -2;
            _manageConfigurationsIndex = -2;
            _selectedIndex = -1;
            _client = client;
            _printCurrentOnly = printCurrentOnly;
            Margin = H4h.k4c.ehXM;
            // Must run before LoadConfigurations, which fills the dropdown that this call creates.
            CreateLayout();
            if (!printCurrentOnly)
            {
                LoadConfigurations();
            }
            // The chosen settings are written back when the dialog closes.
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnSaving));
        }

        private void CreateLayout()
        {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // One fixed 400-unit column; the three rows hold the content (taking the spare
            // height), a spacer and the button row.
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(400d, double.MinValue) });
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            GnV.JnP content = CreateContent();

            var buttonRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            buttonRow.cshi(10d);
            buttonRow.Margin = new global::Quaratia.RectD(15d);
            buttonRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // Three columns with the first stretching, so the first control takes the spare width
            // and the two buttons follow at their fitted sizes.
            buttonRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

            _printButton = new Gfl.ffr();
            _printButton.GsKX(true);
            _printButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(158614));
            _printButton.osDP(new EventHandler<C20.a2t>(OnPrintClicked));

            var cancelButton = new afV.SfP();
            cancelButton.GsKX(true);
            cancelButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
            cancelButton.osDP(new EventHandler<C20.a2t>(OnCancelClicked));

            var exportLink = new nfy.Dfb(hVv.VV2.DT1g(wxDc.FxDB.bJku(133496)));
            exportLink.osDP(new EventHandler<C20.a2t>(OnExportClicked));

            var exportPanel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
            exportPanel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            exportPanel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            exportPanel.Padding = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
            exportPanel.Content = exportLink;

            // Order depends on the platform: on PC the export link fills the stretching column and
            // Print precedes Cancel; elsewhere an empty control fills it, Cancel comes before
            // Print and no export link is added.
            if (AppRuntime.AppHost.Options.wCns() == Quaratia.Platform.OS.PC)
            {
                buttonRow.AddControls(new GnV.JnP[] { exportPanel, _printButton, cancelButton });
            }
            else
            {
                buttonRow.AddControls(new GnV.JnP[] { new GnV.JnP(), cancelButton, _printButton });
            }

            layout.AddControls(new GnV.JnP[] { content, new VnI.zn1(new global::Quaratia.RectD(0d, 0d)), buttonRow });
            Content = layout;
        }

        private GnV.JnP CreateContent()
        {
            if (_printCurrentOnly)
            {
                return CreateScalingPage();
            }
            else
            {
                return CreateConfigurationLayout();
            }
        }

        private y6P.P6l CreateScalingPage()
        {
            _scalingPage = new y6P.P6l(Client);
            // Current-only printing uses the default scaling settings, the same default that
            // OnPrintClicked and OnExportClicked pick in this mode.
            _scalingPage.PrintScalingConfig = pdN.Yd3.DefaultPrintScaling;
            _scalingPage.MinimumSize = new global::Quaratia.SizeD(378d, 335d);
            return _scalingPage;
        }

        private global::MelsaVan.Models.Grid.GridTrackSizeList CreateConfigurationLayout()
        {
            var layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(400d, double.MinValue) });
            // Rows: the configuration panel at its fitted height, then the tab control taking the
            // rest.
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            // Row for naming a new configuration
            _newConfigurationRow = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            _newConfigurationRow.Vertical = false;
            _newConfigurationRow.zsCZ(10d);
            _newConfigurationRow.Margin = new global::Quaratia.RectD(0d, 6d, 0d, 6d);

            _newConfigurationName = new P0y.H0b();
            _newConfigurationName.MinimumWidth = 170d;
            _newConfigurationName.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(146976)));
            _newConfigurationName.Margin = new global::Quaratia.RectD(0d, 0d, 10d, 0d);
            _newConfigurationName.qvzJ(new EventHandler(OnNameTextChanged));
            _newConfigurationName.KeyStroke += new EventHandler<Cvq.gv7>(OnNameKeyDown);

            var cancelLink = new nfy.Dfb(hVv.VV2.DT1g(wxDc.FxDB.bJku(68986)));
            cancelLink.osDP(new EventHandler<C20.a2t>(OnCancelNewConfigurationClicked));

            _addConfigurationButton = new Eff.wfO();
            _addConfigurationButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(20960));
            _addConfigurationButton.CornerRadius = 2d;
            _addConfigurationButton.esGr(true);
            _addConfigurationButton.MinimumSize = new global::Quaratia.SizeD(60d, 16d);
            // Starts disabled; OnNameTextChanged enables it only while the name box has text.
            _addConfigurationButton.SetActive(false);
            _addConfigurationButton.osDP(new EventHandler<C20.a2t>(OnAddConfigurationClicked));

            _newConfigurationRow.AddControls(new GnV.JnP[] { _newConfigurationName, cancelLink, _addConfigurationButton });

            // Configuration selection
            _configurationDropdown = new Qf6.QfZ();
            _configurationDropdown.zskA(false);
            _configurationDropdown.Cs1s(true);
            _configurationDropdown.MinimumWidth = 90d;
            _configurationDropdown.Mskh(Quaratia.Platform.ControlContext.PublishDialog);
            _configurationDropdown.ksk8(Quaratia.Platform.ControlSize.RegularDoubleTall);
            _configurationDropdown.Fsku(0);
            _configurationDropdown.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
            _configurationDropdown.Margin = new global::Quaratia.RectD(0d, 5d, 0d, 5d);

            _configurationPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            _configurationPanel.Margin = new global::Quaratia.RectD(5d, 0d, 0d, 0d);
            // A single row whose height is fixed at norratra.HtN.Current.bvNL() plus 10. The
            // dropdown goes in the fitted first column, and AccessoryControl later appends its
            // panel after it.
            _configurationPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(norratra.HtN.Current.bvNL() + 10d, double.MinValue) });
            _configurationPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            _configurationPanel.AddControl(_configurationDropdown, true);
            _configurationDropdown.Bs1I(new EventHandler<tvx.evs>(OnConfigurationSelected));

            // Tabs
            _scalingPage = new y6P.P6l(Client);
            _pagesTab = new B6W.t6D(new QaQ.maA());
            _mastersTab = new B6W.t6D(new uuw.Oun());
            _tabs = new inW.lnD(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Near);
            _tabs.ksbr(new EventHandler(OnTabChanged));
            // The three titles match the three pages below by position: scaling, pages, masters.
            _tabs.asbR(new string[]
            {
                wxDc.FxDB.bJku(158644),
                wxDc.FxDB.bJku(37910),
                wxDc.FxDB.bJku(33984)
            });
            // Each page receives the current settings through its Configuration property, set by
            // the Configuration setter and again by OnTabChanged when the active page changes.
            _tabs.Pages = new List<F61.T65>
            {
                (F61.T65)_scalingPage,
                (F61.T65)_pagesTab,
                (F61.T65)_mastersTab
            };

            layout.AddControls(new GnV.JnP[] { _configurationPanel, _tabs });
            return layout;
        }

        private qoX.Dop File
        {
            get { return Client.PCAU(); }
        }

        private VJc.ProjectDocument Project
        {
            get { return File.Q09P(); }
        }

        private void OnPrintClicked(object sender, C20.a2t e)
        {
            // Saves first so the stored package matches the settings being printed; in team
            // projects that save only happens when the package is new, checked out or
            // unsafe/conflicted.
            SaveConfiguration();
            List<pJE.tJh> printables = GetPrintables();
            // Current-only mode has no Configuration, so it falls back to the default scaling
            // settings.
            PrintScaling.ScalingConfig scaling = _printCurrentOnly ? pdN.Yd3.DefaultPrintScaling : Configuration.PrintScalingConfig;

            // Printing goes ahead only when T6e.e6K.yMBg accepts the scaling settings; otherwise
            // the click does nothing further.
            if (T6e.e6K.yMBg(scaling))
            {
                TdI.AppEngine.MainWindow.Print.uCvq(Client, printables, scaling, File.DocumentSettings, qhp5());
            }
        }

        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            // A return key triggers the print button
            if (e.ivPu() == Quaratia.Constants.AxKeys.Enter)
            {
                e.RvPa(true);
                _printButton.PerformClick();
            }
            else
            {
                base.OnKeyStroke(e);
            }
        }

        private void OnCancelClicked(object sender, C20.a2t e)
        {
            // Does not call SaveConfiguration itself.
            qhp5().Cancel();
        }

        private void OnExportClicked(object sender, C20.a2t e)
        {
            SaveConfiguration();
            List<pJE.tJh> printables = GetPrintables();
            PrintScaling.ScalingConfig scaling = _printCurrentOnly ? pdN.Yd3.DefaultPrintScaling : Configuration.PrintScalingConfig;

            // Export, unlike print, stops with a warning when nothing is selected, for example
            // when neither the pages nor the masters selection matches any id.
            if (printables.Count == 0)
            {
                AppRuntime.AppHost.Services.dCth(
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(158662)),
                    hVv.VV2.DT1g(wxDc.FxDB.bJku(158746)),
                    Quaratia.Platform.AxMessageBoxButtons.OK,
                    Quaratia.Platform.AxMessageBoxIcon.Exclamation);
                return;
            }

            if (T6e.e6K.yMBg(scaling))
            {
                TdI.AppEngine.MainWindow.Print.WCvT(Client, printables, scaling, File.DocumentSettings, qhp5());
            }
        }

        private List<pJE.tJh> GetPrintables()
        {
            // Current-only mode prints exactly one item, the one returned by Client.ICAd().
            if (_printCurrentOnly)
            {
                var current = new List<pJE.tJh>();
                current.Add(Client.ICAd());
                return current;
            }

            PrintSelection.SelectionConfig pagesConfig = Configuration.PrintPagesConfig;
            PrintSelection.SelectionConfig mastersConfig = Configuration.PrintMastersConfig;
            List<Guid> pageIds = Project.Sitemap.PageIds;
            // Pages come first. Intersect keeps the sitemap order and drops repeats: pageIds [A,
            // B, C] with IdsToPrint [C, A, X] gives [A, C], and X is ignored because it is not a
            // page.
            var idsToPrint = new List<Guid>(pagesConfig.PrintAll ? pageIds : pageIds.Intersect(pagesConfig.IdsToPrint));
            List<Guid> masterIds = Project.DefaultConfiguration.GetTopLevelIds();
            // Masters come from the top-level ids of the project's default configuration and are
            // appended after the pages, so idsToPrint holds all selected pages, then all selected
            // masters.
            idsToPrint.AddRange(mastersConfig.PrintAll ? masterIds : masterIds.Intersect(mastersConfig.IdsToPrint));

            // Each item is turned into a fragment; items without a usable fragment give null and
            // are dropped before their Diagram is taken.
            List<pJE.tJh> printables = ((IEnumerable<oBS.QBM>)new SBe.qBK(File, idsToPrint))
                .Select(GetFragment)
                .Where(fragment => fragment != null)
                .Select(fragment => fragment.Diagram)
                .ToList();

            foreach (pJE.tJh printable in printables)
            {
                // Turns on caching through RepeaterFunctions.AllowEveryCache for each printable
                // before it reaches the print or export call.
                Quaratia.DocumentModel.Objects.RepeaterFunctions.AllowEveryCache(printable, true);
            }

            return printables;
        }

        /// <summary>
        /// Returns the item's own fragment when it has one. Otherwise it builds a fresh one from
        /// the item's package, for two package types only and picking the class by type. It returns
        /// null for a null item or any other type.
        /// </summary>
        private yFn.SFf GetFragment(oBS.QBM item)
        {
            if (item == null)
            {
                return null;
            }

            var fragment = item.D0Hr() as yFn.SFf;
            if (fragment is not null)
            {
                return fragment;
            }

            vzf.wzO package = File.Q09P().Wm04(item.PackageId);
            // Any other package type yields null, and GetPrintables skips the item.
            if (package.gmh8() != wxDc.FxDB.bJku(2338) && package.gmh8() != wxDc.FxDB.bJku(13500))
            {
                return null;
            }

            if (package.gmh8() == wxDc.FxDB.bJku(13500))
            {
                fragment = new dFt.oFv((wxsG.ixs8)File.Q09P(), (lzI.xz1)null);
            }
            else
            {
                fragment = new xFg.gFU((wxsG.ixs8)File.Q09P(), (lzI.xz1)null);
            }

            fragment.hmMk(item.PackageId);
            return fragment;
        }

        private void OnTabChanged(object sender, EventArgs e)
        {
            ((F61.T65)_tabs.jsbF()).Configuration = Configuration;
        }

        /// <summary>
        /// Rebuilds the dropdown from the client's document folders, listing only folders of one
        /// settings package type. The library source folder gets a formatted label and becomes the
        /// default, and the document's stored id wins over it when found. Example: three settings
        /// folders in a non-team project give [c0, c1, c2, new, manage], with new at 3 and manage
        /// at 4. A team project omits new, giving [c0, c1, c2, manage] with manage at 3.
        /// </summary>
        private void LoadConfigurations()
        {
            var items = new List<string>();
            int selectedIndex = -1;
            Guid documentConfigurationId = Client.PCAU().DocumentSettings.ValderoPrototypeConfigId;
            int defaultIndex = 0;
            int index = 0;

            foreach (Guid id in Client.rCA5().DocumentFolderIds)
            {
                vzf.wzO package = Client.rCA5().Wm04(id);
                if (package.gmh8() != wxDc.FxDB.bJku(29644))
                {
                    continue;
                }

                string name = package.rmhH();
                if (id == Client.rCA5().LibrarySourcePackageId)
                {
                    name = hVv.VV2.IT1i(wxDc.FxDB.bJku(131038), new object[] { name });
                    // defaultIndex stays 0 when no listed folder is the library source package.
                    defaultIndex = index;
                }

                if (id == documentConfigurationId)
                {
                    selectedIndex = index;
                }

                items.Add(name);
                _configurationIds[index] = id;
                index++;
            }

            // Team projects get no new-configuration entry, so settings packages cannot be created
            // from this list there.
            if (Client.PCAU().Team.FvBh())
            {
                _newConfigurationIndex = -2;
            }
            else
            {
                items.Add(wxDc.FxDB.bJku(130348));
                _newConfigurationIndex = items.IndexOf(wxDc.FxDB.bJku(130348));
            }

            items.Add(wxDc.FxDB.bJku(147028));
            _manageConfigurationsIndex = items.IndexOf(wxDc.FxDB.bJku(147028));

            _configurationDropdown.Ms3A(items);
            // If the stored id matched no listed folder, selectedIndex is still -1 and the default
            // entry is chosen instead.
            _configurationDropdown.Fsku(selectedIndex == -1 ? defaultIndex : selectedIndex);
        }

        private void OnConfigurationSelected(object sender, tvx.evs e)
        {
            if (_changingSelection)
            {
                return;
            }

            _changingSelection = true;
            int index = _configurationDropdown.sskJ();

            // The new entry is an action, not a configuration: the dropdown goes back to the
            // previous real selection, the name row is shown, and the guard is released before
            // returning.
            if (index == _newConfigurationIndex)
            {
                _configurationDropdown.Fsku(_selectedIndex);
                ShowNewConfigurationRow();
                _changingSelection = false;
                return;
            }

            // Manage also goes back to the previous selection first. The guard is cleared before
            // the modal view opens, and the list is rebuilt only when the view returns Cancel.
            if (index == _manageConfigurationsIndex)
            {
                _configurationDropdown.Fsku(_selectedIndex);
                _changingSelection = false;
                if (new Quaratia.ProjectManagerViewer.SpecManager.SpecView(Client).Khp2() == Quaratia.Platform.AxDialogResult.Cancel)
                {
                    LoadConfigurations();
                }
                return;
            }

            // Any other position is a real configuration: its package id is loaded and assigned
            // through the Configuration setter, which saves the previously selected one first.
            Guid id = _configurationIds[index];
            Configuration = (PrintSettingsModel.PrintSettings)DHZ.nH4.Ilg(Client, id);
            _selectedIndex = index;
            _changingSelection = false;

            // After the switch, the accessory control, if one has been set, is told through w2l.
            sQ7.KQQ accessory = AccessoryControl;
            if (accessory != null)
            {
                accessory.w2l();
            }
        }

        /// <summary>
        /// Disables the tabs while a name is typed, swaps the dropdown out for the name row,
        /// repaints the panel and focuses the name box.
        /// </summary>
        private void ShowNewConfigurationRow()
        {
            _tabs.SetActive(false);
            _newConfigurationName.Clear();
            _configurationPanel.ReplaceControl(_configurationDropdown, _newConfigurationRow);
            _configurationPanel.Invalidate(false, false);
            _newConfigurationName.Focus();
        }

        /// <summary>
        /// Reverses ShowNewConfigurationRow; the typed name stays in the box, and AddConfiguration
        /// reads it after calling this.
        /// </summary>
        private void HideNewConfigurationRow()
        {
            _tabs.SetActive(true);
            _configurationPanel.ReplaceControl(_newConfigurationRow, _configurationDropdown);
            _configurationPanel.Invalidate(false, false);
        }

        /// <summary>
        /// Enter adds the configuration and Escape abandons it, both marking the key with
        /// e.RvPa(true); other keys pass through untouched.
        /// </summary>
        private void OnNameKeyDown(object sender, Cvq.gv7 e)
        {
            Quaratia.Constants.AxKeys key = e.ivPu();

            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                AddConfiguration();
                e.RvPa(true);
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                HideNewConfigurationRow();
                e.RvPa(true);
            }
        }

        private void OnNameTextChanged(object sender, EventArgs e)
        {
            _addConfigurationButton.SetActive(global::MelsaVan.StringExtensions.IsNotEmpty(_newConfigurationName.Text));
        }

        private void OnCancelNewConfigurationClicked(object sender, EventArgs e)
        {
            HideNewConfigurationRow();
        }

        private void OnAddConfigurationClicked(object sender, EventArgs e)
        {
            AddConfiguration();
        }

        /// <summary>
        /// The row is hidden, then the package is created. Creating it reloads the list and
        /// recomputes _newConfigurationIndex, so _newConfigurationIndex - 1 is the last
        /// configuration entry. Example: with three configurations before, the reloaded list holds
        /// four, new sits at 4, and position 3 is selected.
        /// </summary>
        private void AddConfiguration()
        {
            HideNewConfigurationRow();
            CreateConfiguration(_newConfigurationName.Text);
            _configurationDropdown.Fsku(_newConfigurationIndex - 1);
        }

        /// <summary>
        /// Creates a settings package of the same type LoadConfigurations filters on, registers it
        /// under the given name, imports it into the file, adds it as a document folder and calls
        /// Client.UCAX(). The dropdown is reloaded last so the new folder is listed.
        /// </summary>
        private void CreateConfiguration(string name)
        {
            Icq.SpecSettings configuration = DHZ.nH4.Plk(wxDc.FxDB.bJku(29644), Client.rCA5());
            Guid packageId = configuration.PackageId;
            Client.rCA5().Am0W(packageId, configuration.TypeName, name);
            Client.PCAU().ImportPackage(configuration, null);
            Client.rCA5().AddDocumentFolder(packageId);
            Client.UCAX();
            LoadConfigurations();
        }

        public Guid PackageId
        {
            get
            {
                PrintSettingsModel.PrintSettings configuration = Configuration;
                if (configuration is not null)
                {
                    return configuration.PackageId;
                }

                // Falls back to the project's RibbonWidgetLibraryFolderId while no configuration
                // has been assigned.
                return Client.PCAU().Q09P().RibbonWidgetLibraryFolderId;
            }
        }

        /// <summary>
        /// The assigned value must not be null, because the setter writes its OutputFolderName
        /// straight away.
        /// </summary>
        public PrintSettingsModel.PrintSettings Configuration
        {
            get { return _configuration; }
            set
            {
                // Saves the outgoing configuration before replacing it; on the first assignment
                // there is nothing to save.
                if (_configuration != null)
                {
                    SaveConfiguration();
                }

                _configuration = value;
                // OutputFolderName is overwritten from Client.PCAU().f09C() on every assignment,
                // replacing any value set on the incoming object.
                _configuration.OutputFolderName = Client.PCAU().f09C();

                // Current-only mode has no tabs, so the remaining steps are skipped.
                if (_printCurrentOnly)
                {
                    return;
                }

                ((F61.T65)_tabs.jsbF()).Configuration = _configuration;

                // In team projects every tab page is enabled only when the package is new, checked
                // out or unsafe/conflicted, the same test SaveConfiguration applies before
                // writing; otherwise the pages are left as they are.
                if (IsTeamProject)
                {
                    Quaratia.Platform.TeamStatus.TeamItemStatus access = Client.PCAU().Team.BvsA(_configuration.PackageId);
                    bool enabled = access.IsNew || access.IsCheckedOut || access.IsUnsafeOrConflicted;

                    foreach (GnV.JnP page in _tabs.Pages)
                    {
                        page.SetActive(enabled);
                    }
                }
            }
        }

        /// <summary>
        /// Each assignment appends a new right-aligned panel after the dropdown, at least as large
        /// as the Size of the first element of value.rs7e(). It needs the configuration panel, so
        /// it works only when the dialog was built without printCurrentOnly, and value must not be
        /// null.
        /// </summary>
        public sQ7.KQQ AccessoryControl
        {
            get { return _accessoryControl; }
            set
            {
                _accessoryControl = value;

                var panel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
                panel.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
                panel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
                panel.Margin = new global::Quaratia.RectD(10d, 0d, 0d, 0d);
                panel.MinimumSize = value.rs7e().First().Size;
                panel.Content = value;

                _configurationPanel.AddControl(panel, true);
            }
        }

        public void ReloadConfiguration()
        {
            // Re-reads the current package's stored settings and assigns them through the setter,
            // which saves the current settings before replacing them.
            string state = Configuration.OutputFolderName;
            var configuration = (PrintSettingsModel.PrintSettings)DHZ.nH4.Ilg(Client, Configuration.PackageId);
            configuration.OutputFolderName = state;
            Configuration = configuration;
        }

        public bool Locked
        {
            get { return _locked; }
            set
            {
                // Locking disables every tab page and unlocking enables them all; in current-only
                // mode there are no tabs and only the flag is stored.
                _locked = value;

                if (_tabs == null)
                {
                    return;
                }

                foreach (GnV.JnP page in _tabs.Pages)
                {
                    page.SetActive(!_locked);
                }
            }
        }

        private bool IsTeamProject
        {
            get { return Client.PCAU().Team.FvBh(); }
        }

        private void OnSaving(object sender, h2J.VariableEventArgs e)
        {
            SaveConfiguration();
        }

        public void SaveConfiguration()
        {
            // Writes Configuration back by importing it into the file as a package, then calls
            // Client.UCAX(); it does nothing in current-only mode.
            if (_printCurrentOnly)
            {
                return;
            }

            // In team projects the write is skipped unless the package is new, checked out or
            // unsafe/conflicted.
            if (IsTeamProject)
            {
                Quaratia.Platform.TeamStatus.TeamItemStatus access = File.Team.BvsA(Configuration.PackageId);
                if (!(access.IsNew || access.IsCheckedOut || access.IsUnsafeOrConflicted))
                {
                    return;
                }
            }

            File.ImportPackage(Configuration, null);
            Client.UCAX();
        }

        // The layout-node interface (rQu.ILayoutNode) under its declared names, joined to this
        // dialog's members (build C's other layout node, JZb.cZR, does the same).
        Guid rQu.ILayoutNode.GetId() => PackageId;
        /// <summary>
        /// Initialize re-reads the selected settings through ReloadConfiguration.
        /// </summary>
        void rQu.ILayoutNode.Initialize() => ReloadConfiguration();
        /// <summary>
        /// Invalidate writes the settings back, following SaveConfiguration's current-only and
        /// team-project rules.
        /// </summary>
        void rQu.ILayoutNode.Invalidate() => SaveConfiguration();
        bool rQu.ILayoutNode.GetIsDirty() => Locked;
        void rQu.ILayoutNode.SetIsDirty(bool isDirty) => Locked = isDirty;
        sQ7.KQQ rQu.ILayoutNode.GetProperties() => AccessoryControl;
        /// <summary>
        /// Setting properties through the interface appends another accessory panel, as the
        /// AccessoryControl setter does.
        /// </summary>
        void rQu.ILayoutNode.SetProperties(sQ7.KQQ properties) => AccessoryControl = properties;
    }
}
