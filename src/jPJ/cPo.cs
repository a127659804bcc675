/*
 * Builds a print dialog that works in one of two modes, chosen by _currentPageOnly. In
 * current-page mode it shows only a scaling panel and prints the client's current diagram with the
 * default scaling. Otherwise a configuration chooser row sits above three tabs (scaling, pages,
 * masters) that edit one shared print configuration. The chooser lists library packages of one
 * type, plus command rows for creating a configuration (omitted in team files) and for managing
 * configurations; _configurationIds maps each configuration row back to its package id. Choosing a
 * row loads the configuration through the Configuration setter, and rFdS writes it back into the
 * file before any print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace jPJ
{
    public partial class cPo : mEc.hEL, UVn.tVx
    {
        private jPd.YP3 _scalingSettings;
        private jP8.UPa _pagesSettings;
        private jP8.UPa _mastersSettings;
        private QuaratiaRPHelper.RPComponents.Views.OkButton _printButton;
        private readonly bool _currentPageOnly;
        private doC.coO _client;
        private wWE.mWT _configurationChooser;
        private CwZ.OwB _settingsTabs;
        private GridDefinitions.GridDefinition _configurationRow;
        private cwp.AwM _configurationNamePanel;
        private nCs.HCP _configurationNameField;
        private sWC.MWO _createConfigurationButton;
        /// <summary>
        /// Maps chooser row index to configuration package id; LoadConfigurations writes rows 0, 1,
        /// 2… in library order, and ConfigurationChooser_ItemSelected reads them for non-command
        /// rows.
        /// </summary>
        private readonly hdO.ydF<int, Guid> _configurationIds;
        /// <summary>
        /// Chooser index of the "new configuration" row, or -2 in team files where that row is not
        /// added, so it never equals a valid row index.
        /// </summary>
        private int _newConfigurationIndex;
        private int _manageConfigurationsIndex;
        /// <summary>
        /// Set while ConfigurationChooser_ItemSelected resets the chooser with fYS0, so that reset
        /// is not handled as a fresh selection.
        /// </summary>
        private bool _ignoreSelection;
        /// <summary>
        /// Last configuration row really chosen; restored when a command row is picked. Starts at
        /// 0.
        /// </summary>
        private int _lastSelectedIndex;
        private NIg.PrintConfigReader _configuration;
        private bVb.TeamObjectPanel _configurationAccessory;
        private bool _isReadOnly;

        /// <summary>
        /// The value held when BuildLayout runs is the one handed to the scaling panel's
        /// constructor; later assignments through this setter don't reach that panel.
        /// </summary>
        public doC.coO Client
        {
            get { return _client; }
            set { _client = value; }
        }

        /// <summary>
        /// Lays out one fixed 400-wide column with three rows: the settings content takes the Star
        /// row, followed by an empty spacer and the button row, both sized to fit.
        /// </summary>
        private void BuildLayout()
        {
            var layout = new GridDefinitions.GridDefinition();
            layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(400d, double.MinValue) });
            layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });

            var settingsContent = CreateSettingsContent();

            var buttonLayout = new GridDefinitions.GridDefinition();
            buttonLayout.tYj7(10d);
            buttonLayout.PYL2(new NrVy.prKz(15d));
            buttonLayout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            // Button row: a Star column absorbs spare width, so the two Fit columns push the last
            // two buttons to the right edge.
            buttonLayout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });

            _printButton = new QuaratiaRPHelper.RPComponents.Views.OkButton();
            _printButton.AutoWidth = true;
            _printButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(158264));
            _printButton.eYmH(new EventHandler<P57.H55>(PrintButton_Click));

            var resetButton = new QuaratiaRPHelper.RPComponents.Views.CancelButton();
            resetButton.AutoWidth = true;
            resetButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812));
            resetButton.eYmH(new EventHandler<P57.H55>(ResetButton_Click));

            var secondaryButton = new qWs.DWP(DfF.nf1.i2JE(fraD.xraI.qESJ(133146)));
            secondaryButton.eYmH(new EventHandler<P57.H55>(SecondaryButton_Click));

            var secondaryButtonContainer =
                new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz))
                {
                    VerticalAlignment = LayoutAlignment.Center,
                    HorizontalAlignment = LayoutAlignment.Far,
                    Padding = new NrVy.prKz(0d, 0d, 0d, 0d),
                    Content = secondaryButton
                };

            // Button order depends on platform: on PC the secondary button sits in the wide left
            // cell, followed by print and reset; elsewhere the left cell is an empty placeholder,
            // followed by reset and then print.
            if (B7o.O78.Information.MFAA() == OS.PC)
                buttonLayout.LYU6(new Qw3.kwG[] { secondaryButtonContainer, _printButton, resetButton });
            else
                buttonLayout.LYU6(new Qw3.kwG[] { new Qw3.kwG(), resetButton, _printButton });

            layout.LYU6(new Qw3.kwG[] { settingsContent, new ow6.mwH(new NrVy.prKz(0d, 0d)), buttonLayout });

            Content = layout;
        }

        /// <summary>
        /// Current-page mode gets only the scaling panel; the chooser, tabs and name editor are
        /// never built, so _settingsTabs and _configurationChooser stay null in that mode.
        /// </summary>
        private Qw3.kwG CreateSettingsContent()
        {
            if (_currentPageOnly)
                return CreateScalingSettings();

            return CreateConfigurationSettings();
        }

        /// <summary>
        /// Also stored in _scalingSettings and preset with the default scaling at a fixed 378×335
        /// size.
        /// </summary>
        private jPd.YP3 CreateScalingSettings()
        {
            _scalingSettings = new jPd.YP3(Client);
            _scalingSettings.PrintScalingConfig = Gei.deX.DefaultPrintScaling;
            _scalingSettings.LYL7(new xrnm.wrnp(378d, 335d));

            return _scalingSettings;
        }

        /// <summary>
        /// Two rows: the configuration row sizes to fit and the tabs fill the rest.
        /// </summary>
        private GridDefinitions.GridDefinition CreateConfigurationSettings()
        {
            var layout = new GridDefinitions.GridDefinition();
            layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(400d, double.MinValue) });
            layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });

            // Built here but not placed; ShowConfigurationNameEditor swaps it into
            // _configurationRow in place of the chooser, and HideConfigurationNameEditor swaps it
            // back.
            _configurationNamePanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            _configurationNamePanel.Vertical = false;
            _configurationNamePanel.NYxC(10d);
            _configurationNamePanel.PYL2(new NrVy.prKz(0d, 6d, 0d, 6d));

            _configurationNameField = new nCs.HCP();
            _configurationNameField.eYL5(170d);
            _configurationNameField.nqCh(DfF.nf1.i2JE(fraD.xraI.qESJ(146626)));
            _configurationNameField.PYL2(new NrVy.prKz(0d, 0d, 10d, 0d));
            _configurationNameField.uq8N(new EventHandler(ConfigurationNameField_TextChanged));
            _configurationNameField.kYKG(new EventHandler<P7V.y7K>(ConfigurationNameField_KeyDown));

            var cancelNameButton = new qWs.DWP(DfF.nf1.i2JE(fraD.xraI.qESJ(68598)));
            cancelNameButton.eYmH(new EventHandler<P57.H55>(CancelNameButton_Click));

            _createConfigurationButton = new sWC.MWO();
            _createConfigurationButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(20960));
            _createConfigurationButton.CornerRadius = 2d;
            _createConfigurationButton.uYkm(true);
            _createConfigurationButton.LYL7(new xrnm.wrnp(60d, 16d));
            // Starts with VYLW(false); ConfigurationNameField_TextChanged later passes the result
            // of Y2qf on the typed text.
            _createConfigurationButton.VYLW(false);
            _createConfigurationButton.eYmH(new EventHandler<P57.H55>(CreateConfigurationButton_Click));

            _configurationNamePanel.LYU6(new Qw3.kwG[]
                { _configurationNameField, cancelNameButton, _createConfigurationButton });

            _configurationChooser = new wWE.mWT();
            _configurationChooser.iY5f(false);
            _configurationChooser.OYyv(true);
            _configurationChooser.eYL5(90d);
            _configurationChooser.SYSM(ControlContext.PublishDialog);
            _configurationChooser.BY5F(ControlSize.RegularDoubleTall);
            _configurationChooser.fYS0(0);
            _configurationChooser.Trimming = AxStringTrimming.EllipsisCharacter;
            _configurationChooser.PYL2(new NrVy.prKz(0d, 5d, 0d, 5d));

            _configurationRow = new GridDefinitions.GridDefinition();
            _configurationRow.PYL2(new NrVy.prKz(5d, 0d, 0d, 0d));
            // Row height follows tqHZ() of the current hOX.TOf plus 10.
            _configurationRow.qYrN(new GridSizing.GridSize[]
                { GridSizing.GridSize.Fixed(hOX.TOf.Current.tqHZ() + 10d, double.MinValue) });
            _configurationRow.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            // The chooser is the row's first child; pFdQ later adds the accessory container to the
            // same row.
            _configurationRow.lYUx(_configurationChooser, true);

            // Subscribed only after the fYS0(0) call above, so that initial index is applied
            // before ConfigurationChooser_ItemSelected is attached.
            _configurationChooser.WYJE(new EventHandler<B5z.g5l>(ConfigurationChooser_ItemSelected));

            _scalingSettings = new jPd.YP3(Client);
            _pagesSettings = new jP8.UPa(new GSV.ESK());
            _mastersSettings = new jP8.UPa(new Vnj.unw());

            _settingsTabs = new CwZ.OwB(double.MinValue, true, LayoutAlignment.Near);
            _settingsTabs.uYm3(new EventHandler(SettingsTabs_SelectionChanged));
            // Caption order matches the Pages list below: caption i labels page i.
            _settingsTabs.fY9P(new string[]
                { fraD.xraI.qESJ(158294), fraD.xraI.qESJ(37546), fraD.xraI.qESJ(33620) });
            // All three pages are DPu.yP6, which lets SettingsTabs_SelectionChanged and the
            // Configuration setter cast whatever fYmg() returns.
            _settingsTabs.Pages = new List<DPu.yP6> { _scalingSettings, _pagesSettings, _mastersSettings };

            layout.LYU6(new Qw3.kwG[] { _configurationRow, _settingsTabs });

            return layout;
        }

        /// <summary>
        /// Both properties re-read from Client on every access rather than caching.
        /// </summary>
        private gD8.eDa File => Client.MF3x();

        private CRD.DesignDocument Package => File.agK7();

        /// <summary>
        /// Saves the configuration first so the stored copy matches what is printed. Unlike the
        /// secondary button, an empty diagram list is not checked here, and printing only proceeds
        /// when vGcH accepts the scaling.
        /// </summary>
        private void PrintButton_Click(object sender, P57.H55 e)
        {
            rFdS();

            var diagrams = GetDiagramsToPrint();
            var printScaling = _currentPageOnly ? Gei.deX.DefaultPrintScaling : Configuration.PrintScalingConfig;

            if (MPZ.XPB.vGcH(printScaling))
                xeq.peu.AYg().Print.EFKI(Client, diagrams, printScaling, File.DocumentSettings, D7NI());
        }

        /// <summary>
        /// Enter is marked handled via CqFz(true) and routed to the print button through
        /// ManualDrag; all other keys go to the base handler.
        /// </summary>
        protected internal override void YFvo(P7V.y7K e)
        {
            if (e.sqFb() == AxKeys.Enter)
            {
                e.CqFz(true);
                _printButton.ManualDrag();
                return;
            }

            base.YFvo(e);
        }

        private void ResetButton_Click(object sender, P57.H55 e)
        {
            D7NI().Cancel();
        }

        /// <summary>
        /// Does the same preparation as PrintButton_Click, but shows an exclamation message box and
        /// stops when no diagrams were collected.
        /// </summary>
        private void SecondaryButton_Click(object sender, P57.H55 e)
        {
            rFdS();

            var diagrams = GetDiagramsToPrint();
            var printScaling = _currentPageOnly ? Gei.deX.DefaultPrintScaling : Configuration.PrintScalingConfig;

            if (diagrams.Count == 0)
            {
                B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(fraD.xraI.qESJ(158312)),
                    DfF.nf1.i2JE(fraD.xraI.qESJ(158396)), AxMessageBoxButtons.OK,
                    AxMessageBoxIcon.Exclamation);
                return;
            }

            if (MPZ.XPB.vGcH(printScaling))
                xeq.peu.AYg().Print.VFKN(Client, diagrams, printScaling, File.DocumentSettings, D7NI());
        }

        /// <summary>
        /// Current-page mode returns just SFY9()'s diagram. Otherwise page ids come first and
        /// master ids are appended after them. Intersect keeps the order of the package's own list
        /// and drops duplicates; for example, pages [A,B,C] with IdsToPrint [C,A,X] give A, C, and
        /// X is ignored. Items for which GetFragment returns null are dropped.
        /// </summary>
        private List<mRL.NRt> GetDiagramsToPrint()
        {
            if (_currentPageOnly)
                return new List<mRL.NRt> { Client.SFY9() };

            var pagesConfig = Configuration.PrintPagesConfig;
            var mastersConfig = Configuration.PrintMastersConfig;

            List<Guid> pageIds = Package.Sitemap.PgJF();
            var ids = new List<Guid>(pagesConfig.PrintAll ? pageIds : pageIds.Intersect(pagesConfig.IdsToPrint));

            List<Guid> masterIds = Package.Region.lglz();
            ids.AddRange(mastersConfig.PrintAll ? masterIds : masterIds.Intersect(mastersConfig.IdsToPrint));

            var diagrams = new Jt0.PtQ(File, ids)
                .Select(GetFragment)
                .Where(fragment => fragment != null)
                .Select(fragment => fragment.Diagram)
                .ToList();

            // Only diagrams gathered from a configuration get AllowEveryCache; the current-page
            // diagram skips this loop.
            foreach (var diagram in diagrams)
                RepeaterFunctions.AllowEveryCache(diagram, true);

            return diagrams;
        }

        /// <summary>
        /// Reuses the fragment already held by the item when it is an E92.f9C. Otherwise only two
        /// package type names are accepted: one builds a K95.f9F and the other a P9J.f9o, each
        /// bound to the item's package id through Jnjw. Any other type returns null, which the
        /// caller filters out.
        /// </summary>
        private E92.f9C GetFragment(dtm.ftp item)
        {
            if (item == null)
                return null;

            var fragment = item.fgfQ() as E92.f9C;

            if (fragment != null)
                return fragment;

            var info = File.agK7().UnOh(item.PackageId);
            var typeName = info.fnrt();

            if (typeName != fraD.xraI.qESJ(2338) && typeName != fraD.xraI.qESJ(13500))
                return null;

            if (typeName == fraD.xraI.qESJ(13500))
                fragment = new K95.f9F((mryS.bryn)File.agK7(), (Tz6.xzH)null);
            else
                fragment = new P9J.f9o((mryS.bryn)File.agK7(), (Tz6.xzH)null);

            fragment.Jnjw(item.PackageId);

            return fragment;
        }

        /// <summary>
        /// The setter pushes the configuration only into the active tab, so each tab switch hands
        /// it to the newly shown page.
        /// </summary>
        private void SettingsTabs_SelectionChanged(object sender, EventArgs e)
        {
            ((DPu.yP6)_settingsTabs.fYmg()).Configuration = Configuration;
        }

        /// <summary>
        /// Only packages of one type name become rows, numbered consecutively. Example: libraries
        /// [L (other type), C1, C2 = HiFidelityMasterId] give row 0 = C1 and row 1 = C2 with a
        /// formatted name, making 1 the default. If the document's prototype config id is C1, row 0
        /// wins instead. In a non-team file, "new" then lands at 2 and "manage" at 3.
        /// </summary>
        private void LoadConfigurations()
        {
            var configurations = new List<string>();
            var prototypeConfigId = Client.MF3x().DocumentSettings.ValderoPrototypeConfigId;

            var currentConfigIndex = 0;
            var configIndex = 0;
            var prototypeConfigIndex = -1;

            foreach (var configId in Client.bF35().Libraries)
            {
                var packageData = Client.bF35().UnOh(configId);

                if (packageData.fnrt() != fraD.xraI.qESJ(29644)) continue;

                var displayName = packageData.jnjj();

                if (configId == Client.bF35().HiFidelityMasterId)
                {
                    displayName = DfF.nf1.K2JI(fraD.xraI.qESJ(130688), new object[] { displayName });
                    currentConfigIndex = configIndex;
                }

                if (configId == prototypeConfigId) prototypeConfigIndex = configIndex;

                configurations.Add(displayName);
                _configurationIds[configIndex] = configId;
                configIndex++;
            }

            // Team files get no "new" row.
            if (Client.MF3x().Team.NqnW()) _newConfigurationIndex = -2;
            else
            {
                configurations.Add(fraD.xraI.qESJ(129998));
                _newConfigurationIndex = configurations.IndexOf(fraD.xraI.qESJ(129998));
            }

            // The "manage" row is always appended last.
            configurations.Add(fraD.xraI.qESJ(146678));
            _manageConfigurationsIndex = configurations.IndexOf(fraD.xraI.qESJ(146678));

            _configurationChooser.bYyf(configurations);
            _configurationChooser.fYS0(prototypeConfigIndex == -1 ? currentConfigIndex : prototypeConfigIndex);
        }

        /// <summary>
        /// Command rows never load a configuration: the chooser is put back on _lastSelectedIndex
        /// while _ignoreSelection blocks re-entry.
        /// </summary>
        private void ConfigurationChooser_ItemSelected(object sender, B5z.g5l e)
        {
            if (_ignoreSelection) return;

            _ignoreSelection = true;
            var selectedIndex = _configurationChooser.sYSN();

            if (selectedIndex == _newConfigurationIndex)
            {
                _configurationChooser.fYS0(_lastSelectedIndex);
                ShowConfigurationNameEditor();
                _ignoreSelection = false;
                return;
            }

            if (selectedIndex == _manageConfigurationsIndex)
            {
                _configurationChooser.fYS0(_lastSelectedIndex);
                _ignoreSelection = false;

                // The list is rebuilt only when the manage dialog returns Cancel.
                if (new BTm.OTp(Client).J7Nn() == AxDialogResult.Cancel)
                    LoadConfigurations();

                return;
            }

            // Assigning through the setter saves the outgoing configuration before loading the new
            // one. The accessory, if pFdQ set one, is then refreshed through TWi.
            var configId = _configurationIds[selectedIndex];
            Configuration = (NIg.PrintConfigReader)yN4.LNE.pxS(Client, configId);

            _lastSelectedIndex = selectedIndex;
            _ignoreSelection = false;

            var accessory = OFd5();
            if (accessory != null)
                accessory.TWi();
        }

        /// <summary>
        /// Clears the field so each new name starts empty, then moves focus there for typing.
        /// </summary>
        private void ShowConfigurationNameEditor()
        {
            _settingsTabs.VYLW(false);
            _configurationNameField.Clear();
            _configurationRow.VYUh(_configurationChooser, _configurationNamePanel);
            _configurationRow.WYUT(false, false);
            _configurationNameField.Focus();
        }

        private void HideConfigurationNameEditor()
        {
            _settingsTabs.VYLW(true);
            _configurationRow.VYUh(_configurationNamePanel, _configurationChooser);
            _configurationRow.WYUT(false, false);
        }

        /// <summary>
        /// Enter creates a configuration and Escape abandons the editor; both keys are marked
        /// handled through CqFz(true).
        /// </summary>
        private void ConfigurationNameField_KeyDown(object sender, P7V.y7K e)
        {
            var key = e.sqFb();

            if (key == AxKeys.Enter)
            {
                CreateConfigurationFromNameField();
                e.CqFz(true);
            }
            else if (key == AxKeys.Escape)
            {
                HideConfigurationNameEditor();
                e.CqFz(true);
            }
        }

        private void ConfigurationNameField_TextChanged(object sender, EventArgs e)
        {
            _createConfigurationButton.VYLW(hUM.aUs.Y2qf(_configurationNameField.Text));
        }

        private void CancelNameButton_Click(object sender, EventArgs e)
        {
            HideConfigurationNameEditor();
        }

        private void CreateConfigurationButton_Click(object sender, EventArgs e)
        {
            CreateConfigurationFromNameField();
        }

        /// <summary>
        /// After CreateConfiguration reloads the list, the row just before "new" is selected. For
        /// example, with two existing configurations, "new" moves to 3 and row 2 is chosen.
        /// </summary>
        private void CreateConfigurationFromNameField()
        {
            HideConfigurationNameEditor();
            CreateConfiguration(_configurationNameField.Text);
            _configurationChooser.fYS0(_newConfigurationIndex - 1);
        }

        /// <summary>
        /// Creates package info of the configuration type via Axy, names it through YnO9, stores it
        /// in the file with Kghz and adds it as a library package. BF3d then runs before the
        /// chooser is rebuilt.
        /// </summary>
        private void CreateConfiguration(string configName)
        {
            var info = yN4.LNE.Axy(fraD.xraI.qESJ(29644), Client.bF35());
            var configId = info.PackageId;
            Client.bF35().YnO9(configId, info.TypeName, configName);
            Client.MF3x().Kghz(info, null);
            Client.bF35().AddPackage(configId);

            Client.BF3d();

            LoadConfigurations();
        }

        /// <summary>
        /// Falls back to the package's OfflineLibraryId when no configuration is loaded yet.
        /// </summary>
        public Guid lFdR()
        {
            var configuration = Configuration;

            return configuration is null
                ? Client.MF3x().agK7().OfflineLibraryId
                : configuration.PackageId;
        }

        /// <summary>
        /// The first assignment skips the save, because rFdS needs an existing configuration. The
        /// value must be non-null, since AgpP is called on it. In team files, every tab page is
        /// enabled only when one of three permission checks on the configuration's package passes.
        /// </summary>
        public NIg.PrintConfigReader Configuration
        {
            get => _configuration;
            set
            {
                if (_configuration != null)
                    rFdS();

                _configuration = value;
                _configuration.AgpP(Client.MF3x().RgKe());

                if (_currentPageOnly)
                    return;

                ((DPu.yP6)_settingsTabs.fYmg()).Configuration = _configuration;

                if (!IsTeamFile)
                    return;

                var permissionLevel = Client.MF3x().Team.pqqo(_configuration.PackageId);

                var isControlsEnabled = permissionLevel.JgZD() || permissionLevel.MgZB() || permissionLevel.PgZM();

                foreach (var page in _settingsTabs.Pages)
                    page.VYLW(isControlsEnabled);
            }
        }

        /// <summary>
        /// Null until pFdQ supplies an accessory.
        /// </summary>
        public bVb.TeamObjectPanel OFd5()
        {
            return _configurationAccessory;
        }

        /// <summary>
        /// Wraps the accessory in a right-aligned container with a 10-unit left margin, sized to
        /// the Size of the first element from FYQI(). First() throws if that sequence is empty.
        /// </summary>
        public void pFdQ(bVb.TeamObjectPanel accessory)
        {
            _configurationAccessory = accessory;

            var container = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                VerticalAlignment = LayoutAlignment.Center
            };
            container.PYL2(new NrVy.prKz(10d, 0d, 0d, 0d));
            container.LYL7(accessory.FYQI().First().Size);
            container.Content = accessory;

            _configurationRow.lYUx(container, true);
        }

        /// <summary>
        /// Reads xgpZ() from the current configuration before the reload replaces it, then assigns
        /// the fresh copy; the setter saves the old one first.
        /// </summary>
        public void cFd7()
        {
            string path = Configuration.xgpZ();

            var configuration = (NIg.PrintConfigReader)yN4.LNE.pxS(Client, Configuration.PackageId);

            configuration.AgpP(path);

            Configuration = configuration;
        }

        public bool nFdx()
        {
            return _isReadOnly;
        }

        /// <summary>
        /// When _settingsTabs is null (before layout, or always in current-page mode), only the
        /// flag is stored; otherwise each tab page receives its inverse through VYLW.
        /// </summary>
        public void yFdV(bool v)
        {
            _isReadOnly = v;

            if (_settingsTabs != null)
                foreach (var page in _settingsTabs.Pages)
                    page.VYLW(!_isReadOnly);
        }

        /// <summary>
        /// The same team check LoadConfigurations uses to decide whether a "new" row is added.
        /// </summary>
        private bool IsTeamFile => Client.MF3x().Team.NqnW();

        private void HandleSaveRequest(object sender, f5i.F5X e)
        {
            rFdS();
        }

        /// <summary>
        /// Does nothing in current-page mode. In team files it saves only when one of the same
        /// three permission checks as the setter passes. Otherwise it stores Configuration in the
        /// file with Kghz and then calls BF3d, so Configuration must already be loaded.
        /// </summary>
        public void rFdS()
        {
            if (_currentPageOnly)
                return;

            if (IsTeamFile)
            {
                var permissionLevel = File.Team.pqqo(Configuration.PackageId);

                if (!(permissionLevel.JgZD() || permissionLevel.MgZB() || permissionLevel.PgZM()))
                    return;
            }

            File.Kghz(Configuration, null);
            Client.BF3d();
        }
    }
}
