/*
 * Builds a settings panel for a background layer. It has a header, a row of link actions that
 * open, import or pick a template for the image file at
 * Configuration.x0Lh().BackgroundLayerImageFilePath(), a grid of nine labelled text boxes, and two
 * buttons that fill those boxes with preset text. The Configuration setter keeps the
 * configuration's BackgroundLayerData in the settings field and loads its nine values into the
 * boxes. Change handlers on eight of the nine boxes write each edit back into settings, so
 * Configuration must be set before any subscribed box changes. Import and template both check that
 * the file is available and ask before overwriting it.
 */
#pragma warning disable 1591

namespace I68
{
    using System;
    using System.ServiceModel;
    
    
    /// <summary>
    /// The panel sets its own Content to a layout tree built once in the constructor. The settings
    /// field and the nine text box fields connect that tree to the configuration data.
    /// </summary>
    public class J6a : global::Quaratia.Client.PublishingPanel
    {
        
        /// <summary>
        /// Each of the nine text box fields is created by CreateTextBox in the constructor and
        /// filled from settings in the Configuration setter. Declaration order differs from grid
        /// order: thirdTextBox is declared after eighthTextBox, but the grid adds the boxes first
        /// through ninth.
        /// </summary>
        private P0y.H0b firstTextBox;
        
        private P0y.H0b secondTextBox;
        
        private P0y.H0b fourthTextBox;
        
        private P0y.H0b fifthTextBox;
        
        private P0y.H0b sixthTextBox;
        
        private P0y.H0b seventhTextBox;
        
        private P0y.H0b eighthTextBox;
        
        private P0y.H0b thirdTextBox;
        
        private P0y.H0b ninthTextBox;
        
        /// <summary>
        /// Assigned only in the Configuration setter and null until then. Every change handler
        /// dereferences it.
        /// </summary>
        private goT.RoG settings;
        
        /// <summary>
        /// Read by rX4 and fXq.
        /// </summary>
        internal static J6a gXm;

        /// <summary>
        /// Builds the layout in this order: header, file action row, settings block and button row
        /// go into mainStack, which is wrapped in rootHolder and becomes this.Content. Text boxes
        /// are created and handlers attached here, before any configuration exists.
        /// </summary>
        public J6a() {
                VnM.jni mainStack = new VnM.jni(true, 0, true, null);
                mainStack.zsCZ(H4h.k4c.thXy);
                V0H.TextLabel headerLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                headerLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156218));
                headerLabel.Qs8T(true);
                // A caption label followed by three link-styled controls whose clicks go to
                // OnOpenClicked, OnImportClicked and OnTemplateClicked.
                VnM.jni fileActions = new VnM.jni(false, 10, true, null);
                V0H.TextLabel fileLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                fileLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156496));
                Eff.wfO openLink = new Eff.wfO();
                openLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(83952));
                openLink.Link = true;
                openLink.Qs8T(true);
                openLink.osDP(new System.EventHandler<C20.a2t>(OnOpenClicked));
                Eff.wfO importLink = new Eff.wfO();
                importLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(93746));
                importLink.Link = true;
                importLink.Qs8T(true);
                importLink.osDP(new System.EventHandler<C20.a2t>(OnImportClicked));
                Eff.wfO templateLink = new Eff.wfO();
                templateLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156542));
                templateLink.Link = true;
                templateLink.Qs8T(true);
                templateLink.osDP(new System.EventHandler<C20.a2t>(OnTemplateClicked));
                fileActions.AddControls(new GnV.JnP[] {
                            fileLabel,
                            openLink,
                            importLink,
                            templateLink});
                // A description text sits above the grid of label and text box pairs. The
                // description's top margin comes from H4h.k4c.lhXT.
                VnM.jni settingsStack = new VnM.jni(true, 5, true, null);
                d0Q.UpperCaseTextControl descriptionText = new d0Q.UpperCaseTextControl("");
                descriptionText.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156570));
                descriptionText.Margin = new global::Quaratia.RectD(0, H4h.k4c.lhXT, 0, 0);
                global::MelsaVan.Models.Grid.GridTrackSizeList settingsGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                settingsGrid.cshi(13);
                settingsGrid.NshR(10);
                // The two tracks here match the two controls added per pair, and the nine tracks
                // in the next call match the nine pairs added below. Adding another setting row
                // needs another Fit entry there. The second of the two tracks is fixed at 215.
                settingsGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] {
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fixed(215, double.MinValue)});
                settingsGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] {
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                            global::MelsaVan.Models.Grid.GridTrackSize.Fit});
                settingsStack.AddControls(new GnV.JnP[] {
                            descriptionText,
                            settingsGrid});
                // Each block below creates a label and a text box, usually subscribes the box's
                // change handler, and appends label then box to the grid. The pairs are appended
                // in first-to-ninth order.
                V0H.TextLabel firstLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                firstLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156612));
                firstTextBox = CreateTextBox();
                firstTextBox.qvzJ(new System.EventHandler(OnFirstTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            firstLabel,
                            firstTextBox});
                V0H.TextLabel secondLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                secondLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156634));
                secondTextBox = CreateTextBox();
                secondTextBox.qvzJ(new System.EventHandler(OnSecondTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            secondLabel,
                            secondTextBox});
                V0H.TextLabel thirdLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                thirdLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156656));
                thirdTextBox = CreateTextBox();
                thirdTextBox.qvzJ(new System.EventHandler(OnThirdTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            thirdLabel,
                            thirdTextBox});
                V0H.TextLabel fourthLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                fourthLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156678));
                fourthTextBox = CreateTextBox();
                fourthTextBox.qvzJ(new System.EventHandler(OnFourthTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            fourthLabel,
                            fourthTextBox});
                V0H.TextLabel fifthLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                fifthLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156700));
                fifthTextBox = CreateTextBox();
                fifthTextBox.qvzJ(new System.EventHandler(OnFifthTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            fifthLabel,
                            fifthTextBox});
                V0H.TextLabel sixthLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                sixthLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156730));
                sixthTextBox = CreateTextBox();
                sixthTextBox.qvzJ(new System.EventHandler(OnSixthTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            sixthLabel,
                            sixthTextBox});
                V0H.TextLabel seventhLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                seventhLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156744));
                seventhTextBox = CreateTextBox();
                settingsGrid.AddControls(new GnV.JnP[] {
                            seventhLabel,
                            seventhTextBox});
                V0H.TextLabel eighthLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                eighthLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156772));
                eighthTextBox = CreateTextBox();
                eighthTextBox.qvzJ(new System.EventHandler(OnEighthTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            eighthLabel,
                            eighthTextBox});
                V0H.TextLabel ninthLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                ninthLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(137856));
                ninthTextBox = CreateTextBox();
                ninthTextBox.qvzJ(new System.EventHandler(OnNinthTextChanged));
                settingsGrid.AddControls(new GnV.JnP[] {
                            ninthLabel,
                            ninthTextBox});
                // Two preset buttons sit in a row inside their own holder. Their handlers only
                // assign Text on the boxes and do not call settings directly.
                Eff.wfO defaultsButton = new Eff.wfO();
                defaultsButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156806));
                defaultsButton.Qs8T(true);
                defaultsButton.osDP(new System.EventHandler<C20.a2t>(OnDefaultsClicked));
                Eff.wfO alternateButton = new Eff.wfO();
                alternateButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156850));
                alternateButton.Qs8T(true);
                alternateButton.osDP(new System.EventHandler<C20.a2t>(OnAlternateDefaultsClicked));
                VnM.jni buttonRow = new VnM.jni(false, 10, true, null);
                buttonRow.Qs8T(true);
                buttonRow.AddControls(new GnV.JnP[] {
                            defaultsButton,
                            alternateButton});
                // The holder is built with Fill alignment, which is then overridden to Near
                // horizontally and FitCenter vertically, so the button row does not stretch.
                Tto.JnPProvider buttonHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
                buttonHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
                buttonHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
                buttonHolder.Content = buttonRow;
                mainStack.AddControls(new GnV.JnP[] {
                            headerLabel,
                            fileActions,
                            settingsStack,
                            buttonHolder});
                Tto.JnPProvider rootHolder = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
                rootHolder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
                rootHolder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
                // The padding is the shared H4h.k4c.ehXM value plus a RectD whose first component
                // is -5 and whose other components are 0.
                rootHolder.Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5, 0, 0, 0);
                rootHolder.Content = mainStack;
                // Assigned last, after the whole tree under rootHolder is assembled.
                this.Content = rootHolder;
        }
        
        /// <summary>
        /// Link handler; the sender and event arguments are not used.
        /// </summary>
        private void OnOpenClicked(object a, C20.a2t b) {
            OpenFile();
        }
        
        /// <summary>
        /// Passes the image file path to Services.dClV. Any exception, from fetching the path or
        /// from the call itself, is caught and shown as a warning message instead. Both the open
        /// link and the template action use this.
        /// </summary>
        private void OpenFile() {
            try {
                AppRuntime.AppHost.Services.dClV(Configuration.x0Lh().BackgroundLayerImageFilePath());
            } catch {
                AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(156894)), null);
            }
        }
        
        /// <summary>
        /// Steps run in a fixed order: availability check, file dialog, overwrite confirmation,
        /// then copy. A missing file, a non-OK dialog result or a "no" answer each return before
        /// anything is written. The copy passes overwrite true, so it replaces the file at the
        /// image path.
        /// </summary>
        private void OnImportClicked(object a, C20.a2t b) {
            if (!IsFileAvailable()) {
                ShowMissingFileMessage();
                return;
            }
            DxCS.ixCM dialog = new DxCS.ixCM();
            // The dialog receives two strings. Only the first goes through DT1g; the second is
            // passed as bJku returns it.
            dialog.xWXF(new string[] {
                        hVv.VV2.DT1g(wxDc.FxDB.bJku(154786)),
                        wxDc.FxDB.bJku(154818)});
            if (dialog.gWXf() != Quaratia.Platform.AxDialogResult.OK) {
                return;
            }
            if (!ConfirmOverwrite()) {
                return;
            }
            System.IO.File.Copy(dialog.FileName, Configuration.x0Lh().BackgroundLayerImageFilePath(), true);
        }
        
        /// <summary>
        /// Uses the same guard order as import, but the source comes from the qRY dialog. After a
        /// confirmed choice, J0EA is called with RMPT() whether or not the template file exists.
        /// </summary>
        private void OnTemplateClicked(object a, C20.a2t b) {
            if (!IsFileAvailable()) {
                ShowMissingFileMessage();
                return;
            }
            VRo.qRY dialog = new VRo.qRY();
            if (dialog.Khp2() != Quaratia.Platform.AxDialogResult.OK) {
                return;
            }
            if (!ConfirmOverwrite()) {
                return;
            }
            // The template path is built from three parts: the storage root from bCY4(), a
            // localized folder name, then XMPs() from the dialog. For example, root R, folder F
            // and name N combine to R/F/N on a system that uses '/'.
            string text = System.IO.Path.Combine(AppRuntime.AppHost.Storage.bCY4(), hVv.VV2.DT1g(wxDc.FxDB.bJku(157004)));
            text = System.IO.Path.Combine(text, dialog.XMPs());
            // When the file exists, it is copied over the image with overwrite true and then
            // opened through OpenFile. When it does not exist, neither the copy nor the open
            // happens.
            if (System.IO.File.Exists(text)) {
                System.IO.File.Copy(text, Configuration.x0Lh().BackgroundLayerImageFilePath(), true);
                OpenFile();
            }
            _publisherConfig.J0EA(dialog.RMPT());
        }
        
        /// <summary>
        /// Availability is decided by Services.iCt8 for the image path. Import and template both
        /// require it before showing a dialog.
        /// </summary>
        private bool IsFileAvailable() {
            return AppRuntime.AppHost.Services.iCt8(Configuration.x0Lh().BackgroundLayerImageFilePath());
        }
        
        /// <summary>
        /// Returns the user's answer. False cancels import or template before any copy.
        /// </summary>
        private bool ConfirmOverwrite() {
            return AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(157034)), null);
        }
        
        /// <summary>
        /// Shown when IsFileAvailable returns false. The calling action then returns without
        /// opening a dialog.
        /// </summary>
        private void ShowMissingFileMessage() {
            AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(157310)));
        }
        
        /// <summary>
        /// Each change handler passes its box's current text to one setter on settings; this one
        /// uses y0Dx. Each handler throws NullReferenceException if it runs before Configuration
        /// has set settings.
        /// </summary>
        private void OnFirstTextChanged(object a, System.EventArgs b) {
            settings.y0Dx(firstTextBox.Text);
        }
        
        private void OnSecondTextChanged(object a, System.EventArgs b) {
            settings.U0Dg(secondTextBox.Text);
        }
        
        private void OnThirdTextChanged(object a, System.EventArgs b) {
            settings.b0D3(thirdTextBox.Text);
        }
        
        private void OnFourthTextChanged(object a, System.EventArgs b) {
            settings.m0DQ(fourthTextBox.Text);
        }
        
        private void OnFifthTextChanged(object a, System.EventArgs b) {
            settings.K0DI(fifthTextBox.Text);
        }
        
        private void OnSixthTextChanged(object a, System.EventArgs b) {
            settings.M0Dd(sixthTextBox.Text);
        }
        
        private void OnEighthTextChanged(object a, System.EventArgs b) {
            settings.u0Df(eighthTextBox.Text);
        }
        
        private void OnNinthTextChanged(object a, System.EventArgs b) {
            settings.I0Dc(ninthTextBox.Text);
        }
        
        /// <summary>
        /// Resets the first through fifth boxes and the ninth box. The sixth, seventh and eighth
        /// boxes keep their text. The first to fourth and ninth values use the same keys as their
        /// labels, so those boxes get the same text their labels show. The fifth uses key 157420,
        /// while its label uses 156700.
        /// </summary>
        private void OnDefaultsClicked(object a, C20.a2t b) {
            firstTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156612));
            secondTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156634));
            thirdTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156656));
            fourthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(156678));
            fifthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157420));
            ninthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(137856));
        }
        
        /// <summary>
        /// Fills all nine boxes. The ninth gets key 137856, the same key used by OnDefaultsClicked
        /// and by its label.
        /// </summary>
        private void OnAlternateDefaultsClicked(object a, C20.a2t b) {
            firstTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157442));
            secondTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157474));
            thirdTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157506));
            fourthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157538));
            fifthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157570));
            sixthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157608));
            seventhTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157642));
            eighthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157686));
            ninthTextBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(137856));
        }
        
        /// <summary>
        /// All nine boxes are created here, so a setting shared by every box belongs in this
        /// method.
        /// </summary>
        private static P0y.H0b CreateTextBox() {
            return new P0y.H0b();
        }
        
        /// <summary>
        /// Only the setter is overridden, so reads of Configuration go to the inherited getter. The
        /// base value is assigned first because the next line reads it back through that getter to
        /// fetch BackgroundLayerData.
        /// </summary>
        public override icZ.dc4 Configuration {
            set {
                base.Configuration = value;
                settings = Configuration.x0Lh().BackgroundLayerData;
                // Loads all nine boxes from settings getters. For example, the first box is read
                // from T0DR here and written back through y0Dx in OnFirstTextChanged.
                firstTextBox.Text = settings.T0DR();
                secondTextBox.Text = settings.L0Di();
                thirdTextBox.Text = settings.F0Dk();
                fourthTextBox.Text = settings.b0DK();
                fifthTextBox.Text = settings.K0DE();
                sixthTextBox.Text = settings.r0D8();
                seventhTextBox.Text = settings.c0DH();
                eighthTextBox.Text = settings.v0D2();
                ninthTextBox.Text = settings.K0De();
            }
        }
        
        /// <summary>
        /// True while gXm is null.
        /// </summary>
        internal static bool rX4() {
            return gXm == null;
        }
        
        /// <summary>
        /// Returns gXm, which may be null; rX4 reports that case.
        /// </summary>
        internal static J6a fXq() {
            return gXm;
        }
    }
}
