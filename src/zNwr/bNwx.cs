/*
 * Builds and runs a print dialog with two modes chosen by printCurrentOnly. In one mode a single
 * scaling page prints the client's current diagram with default scaling. In the other, a
 * configuration picker and three tabbed pages decide which pages and masters get printed.
 * BuildLayout places the mode's settings content above a platform-specific row of print and close
 * controls. Selecting a combo entry loads a configuration through the Configuration setter, which
 * saves the previous one via RLXC and pushes the new one into the selected tab page; both print
 * handlers save first, collect diagrams with GetDiagramsToPrint, then call the app's print
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace zNwr
{
    public class bNwx : CNUY.lNUB, pl4.pl5
    {
        FNtC.uNtD scalingPage;
        lNE6.JNER pageListPage, masterListPage;
        NOVQ.nOVo printButton;
        /// <summary>
        /// Chooses the mode: when true only the scaling page is built, so tabs, configurationCombo
        /// and configurationRow stay null, and RLXC and the Configuration setter return early.
        /// </summary>
        readonly bool printCurrentOnly;
        rVnT.aVnH client;

        public rVnT.aVnH Client
        {
            set
            {
                client = value;
            }
            get
            {
                return client;
            }
        }

        Quaratia.Components.ComboBox configurationCombo;

        hOq9.YOqs tabs;

        WUWq.GridDefinition configurationRow;

        hOM0.wOMe newConfigurationPanel;

        KUQl.PUQK newConfigurationTextBox;

        oOIL.zOIq addConfigurationButton;

        /// <summary>
        /// Maps each combo position of a configuration entry to its package id; filled by
        /// LoadConfigurations and read by OnConfigurationSelected.
        /// </summary>
        readonly VVJB.cVJj<int, Guid> configurationIds;
        /// <summary>
        /// Combo positions of the two extra entries appended after the configurations;
        /// newConfigurationIndex is -2 in team files, where that entry is not added, so no list
        /// position can match it.
        /// </summary>
        int newConfigurationIndex, manageConfigurationsIndex;
        /// <summary>
        /// Set while OnConfigurationSelected runs, so a selection event arriving meanwhile, such as
        /// one from its own MOrh calls, returns at once.
        /// </summary>
        bool handlingSelection;
        /// <summary>
        /// Last position that loaded a configuration; picking either special entry restores it, so
        /// the combo never stays on them.
        /// </summary>
        int lastConfigurationIndex;

        LyLG.vyL3 configuration;

        mlw.OlE accessory;

        bool locked;

        private void BuildLayout()
        {
            // One fixed 400-wide column with three rows: settings content, a spacer, and the
            // button row.
            var rootPanel = new WUWq.GridDefinition();
            rootPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(400, double.MinValue) });
            rootPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy });

            XOFN.YOFg settingsContent = CreateSettingsContent();

            var buttonPanel = new WUWq.GridDefinition();
            buttonPanel.PUWJ(10d);
            buttonPanel.KO99(new BAW8.BoundingBox(15d));
            buttonPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            buttonPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy });

            printButton = new NOVQ.nOVo();
            printButton.POVd(true);
            printButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156642));
            printButton.GOLJ(OnPrintClicked);

            var closeButton = new OOVv.SOVf();
            closeButton.POVd(true);
            closeButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56218));
            closeButton.GOLJ(OnCloseClicked);

            var printLink = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(132252)));
            printLink.GOLJ(OnPrintLinkClicked);

            var printLinkHolder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, new BAW8.BoundingBox());
            printLinkHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            printLinkHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            printLinkHolder.Padding = new BAW8.BoundingBox(0, 0, 0, 0);
            printLinkHolder.Content = printLink;

            // Button order depends on platform: off PC an empty placeholder fills the first slot
            // and close comes before print; on PC the link takes the first slot and print comes
            // before close.
            if (B12G.C123.Information.oLJQ() != Quaratia.Platform.OS.PC)
            {
                buttonPanel.WOFX(new XOFN.YOFg[] { new XOFN.YOFg(), closeButton, printButton });
            }
            else
            {
                buttonPanel.WOFX(new XOFN.YOFg[] { printLinkHolder, printButton, closeButton });
            }

            rootPanel.WOFX(new XOFN.YOFg[] { settingsContent, new oOL0.rOLe(new BAW8.BoundingBox(0, 0)), buttonPanel });

            Content = rootPanel;
        }

        XOFN.YOFg CreateSettingsContent()
        {
            if (printCurrentOnly)
            {
                return CreateScalingPage();
            }

            return CreateConfigurationContent();
        }

        FNtC.uNtD CreateScalingPage()
        {
            scalingPage = new FNtC.uNtD(Client);
            // Current-only mode starts from the default print scaling, the same scaling the print
            // handlers use in that mode.
            scalingPage.PrintScalingConfig = Quaratia.Client.ClientSettings.DefaultPrintScaling;
            scalingPage.BO9L(new global::Geometry.Size2D(378, 335));

            return scalingPage;
        }

        WUWq.GridDefinition CreateConfigurationContent()
        {
            var content = new WUWq.GridDefinition();
            content.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(400, double.MinValue) });
            content.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });

            // Kept out of the layout until ShowNewConfigurationEditor swaps it into
            // configurationRow in place of the combo.
            newConfigurationPanel = new hOM0.wOMe(true, 0, true);
            newConfigurationPanel.Vertical = false;
            newConfigurationPanel.IOM4(10);
            newConfigurationPanel.KO99(new BAW8.BoundingBox(0, 6, 0, 6));

            newConfigurationTextBox = new KUQl.PUQK();
            newConfigurationTextBox.RO9Q(170);
            newConfigurationTextBox.xUfe(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145036)));
            newConfigurationTextBox.KO99(new BAW8.BoundingBox(0, 0, 10, 0));
            newConfigurationTextBox.FUv8(OnNewConfigurationTextChanged);
            newConfigurationTextBox.yOjF(OnNewConfigurationKeyDown);

            var cancelLink = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902)));
            cancelLink.GOLJ(OnCancelNewConfigurationClicked);

            addConfigurationButton = new oOIL.zOIq();
            addConfigurationButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20014));
            addConfigurationButton.CornerRadius = 2;
            addConfigurationButton.JOyk(true);
            addConfigurationButton.BO9L(new global::Geometry.Size2D(60, 16));
            // Starts disabled; OnNewConfigurationTextChanged enables it only while the text box
            // holds non-empty text.
            addConfigurationButton.nO94(false);
            addConfigurationButton.GOLJ(OnAddConfigurationClicked);

            newConfigurationPanel.WOFX(new XOFN.YOFg[] { newConfigurationTextBox, cancelLink, addConfigurationButton });

            configurationCombo = new Quaratia.Components.ComboBox();
            configurationCombo.IsEditable = false;
            configurationCombo.AutoSizeDropDownWidth = true;
            configurationCombo.RO9Q(90);
            configurationCombo.OOrb(Quaratia.Platform.ControlContext.PublishDialog);
            configurationCombo.DOr8(Quaratia.Platform.ControlSize.RegularDoubleTall);
            configurationCombo.MOrh(0);
            configurationCombo.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
            configurationCombo.KO99(new BAW8.BoundingBox(0, 5, 0, 5));

            configurationRow = new WUWq.GridDefinition();
            configurationRow.KO99(new BAW8.BoundingBox(5, 0, 0, 0));
            // Row height is the value of QUY2() with 10 added.
            configurationRow.bUWD(new iU02.GridSize[] { iU02.GridSize.Fixed(gUig.yUir.Current.QUY2() + 10, double.MinValue) });
            configurationRow.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            configurationRow.vOFS(configurationCombo, true);

            configurationCombo.nON7(OnConfigurationSelected);

            scalingPage = new FNtC.uNtD(Client);
            pageListPage = new lNE6.JNER(new urKz.OrKp());
            masterListPage = new lNE6.JNER(new XrSz.trSp());

            tabs = new hOq9.YOqs(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Near);
            tabs.fOL3(OnSelectedTabChanged);
            // The three titles pair in order with the three pages set on the next line.
            tabs.hOq7(new string[] { lLQ0.ELQe.ULf1(156672), lLQ0.ELQe.ULf1(36764), lLQ0.ELQe.ULf1(32758) });
            tabs.Pages = new List<cNw5.fNwP>() { scalingPage, pageListPage, masterListPage };

            content.WOFX(new XOFN.YOFg[] { configurationRow, tabs });

            return content;
        }

        Jymw.IymE File => Client.QLna();

        dIDy.DesignDocument Database => File.gyor();

        void OnPrintClicked(object a, b14t.c14w b)
        {
            // Calls RLXC first, which writes the selected configuration to the file unless
            // current-only mode or the team state check stops it.
            RLXC();

            List<SIDp.xID2> diagrams = GetDiagramsToPrint();

            // Current-only mode ignores Configuration, which may never be assigned in that mode.
            EyLl.LyLK scaling = printCurrentOnly ? Quaratia.Client.ClientSettings.DefaultPrintScaling : Configuration.PrintScalingConfig;

            // Printing goes ahead only when kNEl.gNEk accepts the scaling; unlike
            // OnPrintLinkClicked, an empty diagram list is passed on without a message.
            if (bNEa.kNEl.gNEk(scaling))
            {
                ClientApp.AppHost.GetInstance().Print.lLvm(Client, diagrams, scaling, File.DocumentSettings, TNUd());
            }
        }

        protected internal override void OL0r(S18i.p18b a)
        {
            // Enter is marked handled and routed to printButton.POLP, so it never reaches the base
            // handler; other keys do.
            if (a.Q18m() == Quaratia.Constants.AxKeys.Enter)
            {
                a.J18n(true);
                printButton.POLP();
                return;
            }

            base.OL0r(a);
        }

        void OnCloseClicked(object a, b14t.c14w b)
        {
            TNUd().Cancel();
        }

        void OnPrintLinkClicked(object a, b14t.c14w b)
        {
            RLXC();

            List<SIDp.xID2> diagrams = GetDiagramsToPrint();

            EyLl.LyLK scaling = printCurrentOnly ? Quaratia.Client.ClientSettings.DefaultPrintScaling : Configuration.PrintScalingConfig;

            // An empty selection shows an exclamation message box and stops before the scaling
            // check.
            if (diagrams.Count == 0)
            {
                B12G.C123.O127().aL26(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156690)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156774)), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Exclamation);
                return;
            }

            if (bNEa.kNEl.gNEk(scaling))
            {
                ClientApp.AppHost.GetInstance().Print.rLvd(Client, diagrams, scaling, File.DocumentSettings, TNUd());
            }
        }

        List<SIDp.xID2> GetDiagramsToPrint()
        {
            // Current-only mode prints just the one diagram returned by Client.VLeN().
            if (printCurrentOnly)
            {
                return new List<SIDp.xID2> { Client.VLeN() };
            }

            zyLn.GyLv pagesConfig = Configuration.PrintPagesConfig;

            zyLn.GyLv mastersConfig = Configuration.PrintMastersConfig;

            List<Guid> pageIds = Database.Sitemap.Gy9A();

            // Pages come first, then masters. Intersect keeps the document's order and drops
            // configured ids absent from it: sitemap ids [A, B, C] with IdsToPrint {C, X} give
            // [C].
            var ids = new List<Guid>(pagesConfig.PrintAll ? pageIds : pageIds.Intersect(pagesConfig.IdsToPrint));

            List<Guid> masterIds = Database.GetPackageTree().ly1J();

            ids.AddRange(mastersConfig.PrintAll ? masterIds : masterIds.Intersect(mastersConfig.IdsToPrint));

            // Ids that LoadFragment cannot turn into a fragment yield null and are filtered out
            // before each Diagram is taken.
            var diagrams = new MyfS.FyfZ(File, ids)
                .Select<ryfv.Lyff, oyUQ.gyUo>(LoadFragment)
                .Where(fragment => fragment != null)
                .Select(fragment => fragment.Diagram)
                .ToList();

            foreach (var diagram in diagrams)
            {
                Quaratia.DocumentModel.Objects.RepeaterFunctions.GyPh(diagram, true);
            }

            return diagrams;
        }

        oyUQ.gyUo LoadFragment(ryfv.Lyff a)
        {
            if (a == null)
            {
                return null;
            }

            // A result of Nyfe() that is already a gyUo is used as is; otherwise one is built from
            // the package's type.
            var fragment = (object)a.Nyfe() as oyUQ.gyUo;

            if ((object)fragment != null)
            {
                return fragment;
            }

            uOlo.mOlh package = File.gyor().gODS(a.PackageId);

            // Only the two package types with string ids 2338 and 12554 are handled; any other
            // type yields null and that id is dropped.
            if (package.fOl5() != lLQ0.ELQe.ULf1(2338) && package.fOl5() != lLQ0.ELQe.ULf1(12554))
            {
                return null;
            }

            // Type 12554 builds an IyUx and type 2338 a MasterRootObject; both are then tied to
            // the package through sOan.
            if (package.fOl5() == lLQ0.ELQe.ULf1(12554))
            {
                fragment = new qyUr.IyUx((uODH.DOD9)File.gyor(), (eOKA.DOKO)null);
            }
            else
            {
                fragment = new MasterEvents.MasterRootObject((uODH.DOD9)File.gyor(), (eOKA.DOKO)null);
            }

            fragment.sOan(a.PackageId);

            return fragment;
        }

        /// <summary>
        /// The Configuration setter updates only the page selected at that time, so each tab switch
        /// hands the current configuration to the newly selected page.
        /// </summary>
        void OnSelectedTabChanged(object a, EventArgs b)
        {
            ((cNw5.fNwP)tabs.KOLM()).Configuration = Configuration;
        }

        void LoadConfigurations()
        {
            var items = new List<string>();
            int selectedIndex = -1;
            Guid prototypeConfigId = Client.QLna().DocumentSettings.ValderoPrototypeConfigId;
            int currentIndex = 0;
            int index = 0;

            // Only packages whose fOl5() equals the string with id 28480 are listed; index counts
            // listed entries only, so it matches combo positions.
            foreach (Guid id in Client.hLn7().fIDh())
            {
                uOlo.mOlh package = Client.hLn7().gODS(id);

                if (package.fOl5() != lLQ0.ELQe.ULf1(28480))
                {
                    continue;
                }

                string name = package.SOlJ();

                // The sitemap package's entry gets a formatted name and becomes the fallback
                // selection.
                if (id == Client.hLn7().GetSitemapPackageId())
                {
                    name = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(129802), new object[] { name });
                    currentIndex = index;
                }

                if (id == prototypeConfigId)
                {
                    selectedIndex = index;
                }

                items.Add(name);
                configurationIds[index] = id;
                index++;
            }

            if (Client.QLna().Team.O1XW())
            {
                newConfigurationIndex = -2;
            }
            else
            {
                items.Add(lLQ0.ELQe.ULf1(129112));
                newConfigurationIndex = items.IndexOf(lLQ0.ELQe.ULf1(129112));
            }

            items.Add(lLQ0.ELQe.ULf1(145088));
            manageConfigurationsIndex = items.IndexOf(lLQ0.ELQe.ULf1(145088));

            configurationCombo.PONF(items);

            // The prototype configuration is preferred; without it the sitemap entry is chosen, or
            // position 0 when neither is found.
            configurationCombo.MOrh(selectedIndex == -1 ? currentIndex : selectedIndex);
        }

        void OnConfigurationSelected(object a, B148.r144 b)
        {
            if (handlingSelection)
            {
                return;
            }

            handlingSelection = true;

            int index = configurationCombo.cOrm();

            // Both special entries revert the combo to lastConfigurationIndex before acting, so
            // the shown choice stays a real configuration.
            if (index == newConfigurationIndex)
            {
                configurationCombo.MOrh(lastConfigurationIndex);
                ShowNewConfigurationEditor();
                handlingSelection = false;
                return;
            }

            if (index == manageConfigurationsIndex)
            {
                configurationCombo.MOrh(lastConfigurationIndex);
                // The flag is cleared before the dialog opens; the list is reloaded only when the
                // dialog returns Cancel.
                handlingSelection = false;

                if (new fg5u.Lg5S(Client).cNUw() == Quaratia.Platform.AxDialogResult.Cancel)
                {
                    LoadConfigurations();
                }

                return;
            }

            // Assigning through the setter saves the previous configuration via RLXC before
            // switching.
            Configuration = (LyLG.vyL3)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(Client, configurationIds[index]);

            lastConfigurationIndex = index;

            handlingSelection = false;

            // After switching, an accessory set through zLX5, if any, gets Flm called.
            mlw.OlE current = JLXP();

            if (current != null)
            {
                current.Flm();
            }
        }

        void ShowNewConfigurationEditor()
        {
            // Tabs stay disabled while a name is entered; HideNewConfigurationEditor re-enables
            // them.
            tabs.nO94(false);
            newConfigurationTextBox.XUQk();
            // nOF7 takes the control to remove first and the one to insert second;
            // HideNewConfigurationEditor passes them the other way round.
            configurationRow.nOF7(configurationCombo, newConfigurationPanel);
            configurationRow.COF6(false, false);
            newConfigurationTextBox.Focus();
        }

        void HideNewConfigurationEditor()
        {
            tabs.nO94(true);
            configurationRow.nOF7(newConfigurationPanel, configurationCombo);
            configurationRow.COF6(false, false);
        }

        void OnNewConfigurationKeyDown(object a, S18i.p18b b)
        {
            Quaratia.Constants.AxKeys key = b.Q18m();

            if (key == Quaratia.Constants.AxKeys.Enter)
            {
                AddConfiguration();
                b.J18n(true);
            }
            else if (key == Quaratia.Constants.AxKeys.Escape)
            {
                HideNewConfigurationEditor();
                b.J18n(true);
            }
        }

        void OnNewConfigurationTextChanged(object a, EventArgs b)
        {
            addConfigurationButton.nO94(EVXj.StringExtensions.IsNotNullOrEmpty(newConfigurationTextBox.Text));
        }

        void OnCancelNewConfigurationClicked(object a, EventArgs b) => HideNewConfigurationEditor();

        void OnAddConfigurationClicked(object a, EventArgs b) => AddConfiguration();

        void AddConfiguration()
        {
            HideNewConfigurationEditor();
            CreateConfiguration(newConfigurationTextBox.Text);
            // LoadConfigurations has just recomputed newConfigurationIndex, and the entry before
            // it is the last configuration listed: with configurations at 0 to 2 and the new entry
            // at 3, position 2 is selected.
            configurationCombo.MOrh(newConfigurationIndex - 1);
        }

        void CreateConfiguration(string a)
        {
            // The new package has the type string LoadConfigurations filters on, so it appears in
            // the reloaded list.
            l1FS.R1FZ package = PublishGeneration.CtxMenuGroupsForDocOperations.CreateConfiguration(lLQ0.ELQe.ULf1(28480), Client.hLn7());
            Guid packageId = package.PackageId;

            // The steps run in order: name the package, hand it to QLna().gymp, pass its id to
            // JIDO, call DLnw, then rebuild the combo list.
            Client.hLn7().pODe(packageId, package.TypeName, a);
            Client.QLna().gymp(package, null);
            Client.hLn7().JIDO(packageId);
            Client.DLnw();

            LoadConfigurations();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Guid DLX7()
        {
            // Falls back to the prototypes package id while no configuration has been assigned.
            LyLG.vyL3 current = Configuration;

            if ((object)current != null)
            {
                return current.PackageId;
            }

            return Client.QLna().gyor().GetPrototypesPackageId();
        }

        public LyLG.vyL3 Configuration
        {
            set
            {
                // Skipped on the first assignment, when there is nothing earlier to save.
                if (configuration != null)
                {
                    RLXC();
                }

                configuration = value;
                configuration.R1FC(Client.QLna().VyoL());

                // In current-only mode tabs is never built, so the setter stops before touching
                // pages.
                if (printCurrentOnly)
                {
                    return;
                }

                ((cNw5.fNwP)tabs.KOLM()).Configuration = configuration;

                // Outside team files pages keep their enabled state; in team files they are
                // enabled only when one of the three state checks on the configuration's package
                // holds.
                if (!IsTeamFile)
                {
                    return;
                }

                CyeG.Rye3 state = Client.QLna().Team.J10B(configuration.PackageId);

                bool editable = state.Gyee() || state.iyeZ() || state.LyeQ();

                foreach (var page in tabs.Pages)
                {
                    page.nO94(editable);
                }
            }

            get
            {
                return configuration;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public mlw.OlE JLXP() => accessory;

        [System.Runtime.CompilerServices.SpecialName]
        public void zLX5(mlw.OlE a)
        {
            accessory = a;

            var holder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, new BAW8.BoundingBox());
            holder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            holder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            holder.KO99(new BAW8.BoundingBox(10, 0, 0, 0));
            // The holder takes the size of the first element from mOsB() before being added to
            // configurationRow.
            holder.BO9L(a.mOsB().First<XOFN.YOFg>().Size);
            holder.Content = a;

            configurationRow.vOFS(holder, true);
        }

        public void tLXD()
        {
            // Captures n1FD() from the current configuration, loads a fresh copy by the same
            // package id, applies the captured value with R1FC, then assigns it, so the setter
            // saves the old one first.
            string state = Configuration.n1FD();

            var reloaded = (LyLG.vyL3)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(Client, Configuration.PackageId);

            reloaded.R1FC(state);

            Configuration = reloaded;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool nLXR() => locked;

        [System.Runtime.CompilerServices.SpecialName]
        public void oLX6(bool a)
        {
            // The flag is stored even when tabs does not exist yet; pages are enabled exactly when
            // not locked.
            locked = a;

            if (tabs == null)
            {
                return;
            }

            foreach (var page in tabs.Pages)
            {
                page.nO94(!locked);
            }
        }

        bool IsTeamFile => Client.QLna().Team.O1XW();

        void OnFormEvent(object a, O155.J15P b)
        {
            RLXC();
        }

        public void RLXC()
        {
            // Nothing is written in current-only mode. In team files the write happens only when
            // one of the three state checks holds, the same test the setter uses to enable pages.
            if (printCurrentOnly)
            {
                return;
            }

            if (IsTeamFile)
            {
                CyeG.Rye3 state = File.Team.J10B(Configuration.PackageId);

                if (!state.Gyee() && !state.iyeZ() && !state.LyeQ())
                {
                    return;
                }
            }

            File.gymp(Configuration, null);
            Client.DLnw();
        }
    }
}
