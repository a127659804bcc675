/*
 * Builds a grid panel of local publish options: an output folder box with a browse button and a
 * reset link, an optional local-copy section, and an open-in-browser checkbox. The constructor
 * fills the view-option name map and calls BuildLayout, which creates the controls and wires their
 * handlers. UMtj must attach a qca.fcu settings object before the text-change, reset and
 * local-copy handlers run, because they write to or read from publishSettings, which stays null
 * until then. When constructed with online true, the main folder row starts inactive and the
 * local-copy section exists. Browser and view-option choices go to ets.AppSettings, not to the
 * settings object.
 */
using System;
using System.Collections.Generic;

namespace pZS {
    public class bZM : global::MelsaVan.Models.Grid.GridTrackSizeList, QZc.OZB {
        private P0y.H0b folderBox;
        private Eff.wfO folderBrowseButton;
        private Htz.utm openInBrowserCheck;
        private V0H.TextLabel projectLabel;
        /// <summary>
        /// Two-way map between Browser values and their display strings. Only CreateBrowserSelector
        /// fills it, and BrowserSelectionChanged uses it to turn the selected string back into a
        /// Browser.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Browser, string> browserNames;
        private readonly global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.PrototypeViewOptions, string> viewOptionNames;
        /// <summary>
        /// Fixed at construction. It decides whether the folder row starts active, whether the
        /// local-copy section is built, and which text box kMtY and yMt6 use.
        /// </summary>
        private bool online;
        /// <summary>
        /// The local-copy fields are assigned only by BuildLocalCopySection, which runs only when
        /// online is true. Every member that touches them first checks online.
        /// </summary>
        private Htz.utm localCopyCheck;
        private P0y.H0b localCopyFolderBox;
        private QfU.efX localCopyBrowseButton;
        private VnM.jni localCopyRow;
        /// <summary>
        /// Holds the folder row and the reset link so that gMtn can toggle both together. The
        /// project label is not included.
        /// </summary>
        private readonly List<GnV.JnP> folderControls;
        private bool folderHidden;
        private qca.fcu publishSettings;

        public bZM(bool online) {
            browserNames = new global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Browser, string>();
            // The three entries are added in the order Default, PagesOpen, PlayerMinimized.
            // CreateViewOptionSelector passes the setting cast to int as the starting position, so
            // this order must match the enum's numeric values.
            global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.PrototypeViewOptions, string> rpy = new global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.PrototypeViewOptions, string>();
            rpy.Add(Quaratia.Platform.PrototypeViewOptions.Default, G2e.a2K.pvau(Quaratia.Platform.PrototypeViewOptions.Default));
            rpy.Add(Quaratia.Platform.PrototypeViewOptions.PagesOpen, G2e.a2K.pvau(Quaratia.Platform.PrototypeViewOptions.PagesOpen));
            rpy.Add(Quaratia.Platform.PrototypeViewOptions.PlayerMinimized, G2e.a2K.pvau(Quaratia.Platform.PrototypeViewOptions.PlayerMinimized));
            viewOptionNames = rpy;
            folderControls = new List<GnV.JnP>();
            this.online = online;
            this.Margin = H4h.k4c.ehXM;
            this.BuildLayout();
        }

        /// <summary>
        /// Returns Local whether or not the panel is in online mode.
        /// </summary>
        public Quaratia.Platform.WindowlessControls.PublishType hCsS() {
            return Quaratia.Platform.WindowlessControls.PublishType.Local;
        }

        private void BuildLayout() {
            this.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            this.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            VnM.jni outputSection = new VnM.jni(true, 0.0, true, null);
            this.projectLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            VnM.jni folderRow = new VnM.jni(true, 0.0, true, null);
            folderRow.zsCZ(8.0);
            folderRow.Vertical = false;
            // Offline, the folder row gets a top margin of 5 and stays active. Online, it gets no
            // margin and starts inactive.
            double top;
            if (this.online) {
                top = 0.0;
            } else {
                top = 5.0;
            }
            folderRow.Margin = new global::Quaratia.RectD(0.0, top, 0.0, 0.0);
            folderRow.SetActive(!this.online);

            this.folderBox = new P0y.H0b();
            this.folderBox.Width = 196.0;
            // Every edit to the folder box is passed to publishSettings through T0YP.
            this.folderBox.qvzJ(new EventHandler(this.FolderTextChanged));
            this.folderBrowseButton = new QfU.efX();
            Tto.JnPProvider browseHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD)) {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Content = this.folderBrowseButton
            };
            this.folderBrowseButton.osDP(new EventHandler<C20.a2t>(this.BrowseFolderClicked));
            folderRow.AddControls(new GnV.JnP[] { this.folderBox, browseHost });

            // The reset link puts the Y0YM value back into the folder box. UMtj uses the same
            // value when the stored folder is empty.
            nfy.Dfb resetLink = new nfy.Dfb(hVv.VV2.DT1g(wxDc.FxDB.bJku(147436)));
            resetLink.osDP(new EventHandler<C20.a2t>(this.ResetFolderClicked));
            outputSection.AddControls(new GnV.JnP[] { this.projectLabel, folderRow, resetLink });
            this.AddControl(outputSection, true);

            if (this.online) {
                this.BuildLocalCopySection();
            }
            // An empty control is added after the output and local-copy sections and before the
            // browser section.
            this.AddControl(new GnV.JnP(), true);

            VnM.jni browserSection = new VnM.jni(true, 0.0, true, null);
            this.openInBrowserCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.openInBrowserCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147462));
            // The checkbox starts selected whenever the last-publish browser is anything other
            // than None.
            this.openInBrowserCheck.Selected = ets.AppSettings.BrowserOnLastPublish != Quaratia.Platform.Browser.None;
            this.openInBrowserCheck.Av6m(new EventHandler(this.OpenInBrowserClicked));
            browserSection.AddControls(new GnV.JnP[] { this.openInBrowserCheck });
            this.AddControl(browserSection, true);

            // The controls are registered only after they have been added to the layout, so that
            // gMtn can deactivate them as a group.
            this.folderControls.AddRange(new GnV.JnP[] { folderRow, resetLink });
        }

        private void ResetFolderClicked(object sender, C20.a2t e) {
            this.folderBox.Text = this.publishSettings.Y0YM();
        }

        private Qf6.QfZ CreateBrowserSelector() {
            // The names are added in a fixed order: Default first, then each entry from PClq, then
            // None last. The selector lists them in that order.
            Dictionary<Quaratia.Platform.Browser, string> dictionary = AppRuntime.AppHost.Services.PClq();
            this.browserNames.Add(Quaratia.Platform.Browser.Default, G2e.a2K.OvR2(Quaratia.Platform.Browser.Default));
            foreach (KeyValuePair<Quaratia.Platform.Browser, string> keyValuePair in dictionary) {
                this.browserNames.Add(keyValuePair.Key, G2e.a2K.OvR2(keyValuePair.Key));
            }
            this.browserNames.Add(Quaratia.Platform.Browser.None, G2e.a2K.OvR2(Quaratia.Platform.Browser.None));
            Qf6.QfZ selector = new Qf6.QfZ();
            selector.Cs1s(true);
            selector.Ms3A(this.browserNames.Values);
            selector.zskA(false);
            selector.ys3i(true);
            selector.ksk8(Quaratia.Platform.ControlSize.Small);
            selector.MinimumWidth = 115.0;
            // The starting item is found by looking up the display name of BrowserOnLastPublish
            // and finding its position in the selector's item list.
            selector.Fsku(Wgh.zgc.ITqD<string>(selector.ls3X()).IndexOf(G2e.a2K.OvR2(ets.AppSettings.BrowserOnLastPublish)));
            selector.Ns1g(new EventHandler(this.BrowserSelectionChanged));
            return selector;
        }

        private void BrowserSelectionChanged(object sender, EventArgs e) {
            // The selected display string is mapped back to its Browser key and saved as the
            // last-publish browser.
            ets.AppSettings.BrowserOnLastPublish = this.browserNames.GetKeyFromValue(((Qf6.QfZ) sender).bskG());
        }

        private Qf6.QfZ CreateViewOptionSelector() {
            Qf6.QfZ selector = new Qf6.QfZ();
            selector.Cs1s(true);
            selector.Ms3A(this.viewOptionNames.Values);
            selector.zskA(false);
            selector.ys3i(true);
            selector.ksk8(Quaratia.Platform.ControlSize.Small);
            selector.MinimumWidth = 115.0;
            // Unlike the browser selector, this one uses the enum's integer value directly as the
            // position and does no lookup by name.
            selector.Fsku((int) ets.AppSettings.PrototypeViewOptions);
            selector.Ns1g(new EventHandler(this.ViewOptionSelectionChanged));
            return selector;
        }

        private void ViewOptionSelectionChanged(object sender, EventArgs e) {
            // The selected display string is mapped back to a PrototypeViewOptions value and saved
            // in the app settings.
            ets.AppSettings.PrototypeViewOptions = this.viewOptionNames.GetKeyFromValue(((Qf6.QfZ) sender).bskG());
        }

        private void BuildLocalCopySection() {
            VnM.jni section = new VnM.jni(true, 0.0, true, null);
            section.Margin = new global::Quaratia.RectD(0.0, 20.0, 0.0, 0.0);
            V0H.TextLabel heading = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            heading.JvrU(Quaratia.Platform.ControlSize.RegularTall);
            heading.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147524));

            VnM.jni row = new VnM.jni(true, 0.0, true, null);
            row.zsCZ(8.0);
            row.Vertical = false;
            row.Margin = new global::Quaratia.RectD(0.0, 8.0, 0.0, 0.0);
            // The local-copy folder row starts inactive. Only LocalCopyCheckClicked and UMtj
            // activate it, and only when the local-copy checkbox is selected.
            row.SetActive(false);
            this.localCopyRow = row;

            this.localCopyFolderBox = new P0y.H0b();
            // Set to 197 wide, where the main folder box is 196.
            this.localCopyFolderBox.Width = 197.0;
            this.localCopyFolderBox.qvzJ(new EventHandler(this.LocalCopyFolderTextChanged));

            this.localCopyBrowseButton = new QfU.efX();
            Tto.JnPProvider browseHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(global::Quaratia.RectD));
            browseHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            browseHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            browseHost.Content = this.localCopyBrowseButton;
            this.localCopyBrowseButton.osDP(new EventHandler<C20.a2t>(this.BrowseLocalCopyFolderClicked));

            this.localCopyCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            this.localCopyCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147564));
            this.localCopyCheck.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
            this.localCopyCheck.Av6m(new EventHandler(this.LocalCopyCheckClicked));

            this.localCopyRow.AddControls(new GnV.JnP[] { this.localCopyFolderBox, browseHost });
            section.AddControls(new GnV.JnP[] { heading, this.localCopyRow, this.localCopyCheck });
            this.AddControl(section, true);
        }

        public bool iMtS() => this.folderHidden;

        /// <summary>
        /// Has an effect only in online mode. Offline, the flag stays false and the folder controls
        /// are left as they are. Passing true deactivates the folder row and the reset link;
        /// passing false reactivates them.
        /// </summary>
        public void gMtn(bool value) {
            if (this.online) {
                this.folderHidden = value;
                this.folderControls.ForEach(control => control.SetActive(!value));
            }
        }

        private void LocalCopyCheckClicked(object sender, EventArgs e) {
            // The flag is stored in the settings first, and then the folder row is shown or hidden
            // to match the checkbox.
            this.publishSettings.Y0Y1(this.localCopyCheck.Selected);
            this.localCopyRow.SetActive(this.localCopyCheck.Selected);
        }

        private void FolderTextChanged(object sender, EventArgs e) {
            this.publishSettings.T0YP(this.folderBox.Text);
        }

        private void LocalCopyFolderTextChanged(object sender, EventArgs e) {
            this.publishSettings.x0YG(this.localCopyFolderBox.Text);
        }

        /// <summary>
        /// Online with e0Y3 true, this returns the local-copy box text; in every other case it
        /// returns the main folder box text. Because of short-circuiting, offline calls never reach
        /// publishSettings and so work before UMtj has run.
        /// </summary>
        public string kMtY() {
            if (this.online && this.publishSettings.e0Y3()) {
                return this.localCopyFolderBox.Text;
            }
            return this.folderBox.Text;
        }

        /// <summary>
        /// Mirrors kMtY: the value goes to whichever box kMtY would read.
        /// </summary>
        public void yMt6(string value) {
            if (this.online && this.publishSettings.e0Y3()) {
                this.localCopyFolderBox.Text = value;
            } else {
                this.folderBox.Text = value;
            }
        }

        private void BrowseFolderClicked(object sender, C20.a2t e) {
            vxCe.XxCK dialog = new vxCe.XxCK();
            dialog.Description = hVv.VV2.DT1g(wxDc.FxDB.bJku(147610));
            // The folder box changes only when the dialog returns OK. Cancelling leaves the
            // current text in place.
            if (dialog.gWXf() == Quaratia.Platform.AxDialogResult.OK) {
                this.folderBox.Text = dialog.gWAI();
            }
        }

        private void BrowseLocalCopyFolderClicked(object sender, C20.a2t e) {
            vxCe.XxCK dialog = new vxCe.XxCK();
            // Uses the same dialog description as the main folder browse button.
            dialog.Description = hVv.VV2.DT1g(wxDc.FxDB.bJku(147610));
            if (dialog.gWXf() == Quaratia.Platform.AxDialogResult.OK) {
                this.localCopyFolderBox.Text = dialog.gWAI();
            }
        }

        /// <summary>
        /// Selecting the checkbox sets the browser to Default and clearing it sets None. Either way
        /// it replaces any specific browser saved by BrowserSelectionChanged.
        /// </summary>
        private void OpenInBrowserClicked(object sender, EventArgs e) {
            Quaratia.Platform.Browser browser;
            if (this.openInBrowserCheck.Selected) {
                browser = Quaratia.Platform.Browser.Default;
            } else {
                browser = Quaratia.Platform.Browser.None;
            }
            ets.AppSettings.BrowserOnLastPublish = browser;
        }

        private void UpdateProjectLabel(string projectName) {
            if (this.online) {
                this.projectLabel.Text = wxDc.FxDB.bJku(147730);
            }
            string shown = projectName;
            // Measures the name with a maximum width of 10000, so it is measured as a single line
            // without wrapping.
            global::Quaratia.SizeD size = GnV.JnP.AsDf(projectName, this.projectLabel.Font, 10000.0, true);
            double width = size.Width;
            int length = shown.Length;
            // Drops one trailing character at a time and re-measures until the text is 70 wide or
            // less. For example, a name measuring 90 loses characters until it fits. The limit
            // applies before the suffix is added, so the final label can be wider than 70.
            while (width > 70.0) {
                length = length - 1;
                shown = shown.Substring(0, length);
                size = GnV.JnP.AsDf(shown, this.projectLabel.Font, 10000.0, true);
                width = size.Width;
            }
            // The suffix is added only when at least one character was removed.
            if (shown != projectName) {
                shown = shown + wxDc.FxDB.bJku(32214);
            }
            // This assignment runs in both modes, so it replaces any text set earlier in this
            // method.
            this.projectLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(147774) + shown + wxDc.FxDB.bJku(147802));
        }

        public qca.fcu RMtA() => this.publishSettings;

        /// <summary>
        /// Stores the settings, then refreshes the project label and the folder box. In online mode
        /// it also refreshes the local-copy box, the checkbox and the row's visibility. The row is
        /// activated from the checkbox's selected state, the same way LocalCopyCheckClicked does
        /// it.
        /// </summary>
        public void UMtj(qca.fcu value) {
            this.publishSettings = value;
            this.UpdateProjectLabel(this.publishSettings.M0Yw());
            string text;
            // An empty stored folder i0Yg falls back to Y0YM, the value the reset link restores. A
            // non-empty value is shown as it is.
            if (global::MelsaVan.StringExtensions.IsEmpty(this.publishSettings.i0Yg())) {
                text = this.publishSettings.Y0YM();
            } else {
                text = this.publishSettings.i0Yg();
            }
            this.folderBox.Text = text;
            if (this.online) {
                this.localCopyFolderBox.Text = this.publishSettings.f0YQ();
                this.localCopyCheck.Selected = this.publishSettings.e0Y3();
                this.localCopyRow.SetActive(this.localCopyCheck.Selected);
            }
        }
    }
}
