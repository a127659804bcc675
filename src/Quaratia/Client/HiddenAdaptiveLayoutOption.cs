/*
 * Maps a set of toggles, a view combo box and two sliders onto the adaptive-view settings
 * _publisherConfig inherited from PublishingPanel. Data moves both ways: each change handler
 * writes one control's value straight into _publisherConfig, while the Configuration setter reads
 * every value back into the controls. Three toggles gate others: _always enables the whole nested
 * list, _withSameControls the combo box, and _applyToMasters two of the apply options. Handlers
 * dereference _publisherConfig, which is assigned only when Configuration is set, so that setter
 * must run before any change arrives.
 */
using System;

namespace Quaratia.Client
{
    #pragma warning disable
    internal class HiddenAdaptiveLayoutOption : PublishingPanel
    {
        /// <summary>
        /// Holds every control after _always; its active state follows _always, so turning that off
        /// deactivates the whole group.
        /// </summary>
        private VnM.jni _hiddenAdaptiveLayoutRadioButtonList;
        private Htz.utm _always;
        private Htz.utm _withSameControls;
        private P0y.H0b _viewComboBox;
        private Htz.utm _applyToMasters;
        private Htz.utm _applyToSelectedMasters;
        private Htz.utm _applyToSelectedControls;
        private Htz.utm _applyToControls;
        private Htz.utm _applyToForeground;
        private Htz.utm _applyToBackground;
        private Htz.utm _showMastersOnTop;
        private Htz.utm _showMastersOnBottom;
        private Htz.utm _referenceMastersWithDefaultView;
        /// <summary>
        /// Both sliders run from 0 to 100 on screen, while the stored settings are those values
        /// divided by 100.
        /// </summary>
        private R0q.G07 _topSlider;
        private R0q.G07 _bottomSlider;
        private Htz.utm _respectOriginalContainers;
        public HiddenAdaptiveLayoutOption()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds a two-level tree. panel1 holds _always and then
        /// _hiddenAdaptiveLayoutRadioButtonList. That list holds the remaining toggles in display
        /// order, the combo box inset 20 units on the left, two label-plus-slider rows and
        /// _respectOriginalContainers. panel1 is wrapped in a provider with padding shifted 5 units
        /// left, and the provider becomes Content. Each control gets its change handler as it is
        /// created.
        /// </summary>
        private void InitializeComponent()
        {
            #region Components

            VnM.jni panel1 = new VnM.jni(true, 0d, true, null);
            panel1.zsCZ(H4h.k4c.thXy);

            Htz.utm radioButton10 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton10.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(153734));
            _always = radioButton10;
            _always.Av6m(_always_SelectedChanged);

            VnM.jni panel2 = new VnM.jni(true, 0d, true, null);
            panel2.zsCZ(H4h.k4c.thXy);
            _hiddenAdaptiveLayoutRadioButtonList = panel2;

            Htz.utm radioButton20 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton20.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(153774));
            _withSameControls = radioButton20;
            _withSameControls.Av6m(_withSameControls_SelectedChanged);

            P0y.H0b viewComboBox0 = new P0y.H0b();
            viewComboBox0.tvjr(hVv.VV2.DT1g(wxDc.FxDB.bJku(153774)));
            viewComboBox0.MinimumWidth = 120d;
            _viewComboBox = viewComboBox0;
            _viewComboBox.qvzJ(_viewComboBox_SelectedIndexChanged);

            var lengthConstraint0 = new Tto.JnPProvider(
                Quaratia.Platform.LayoutAlignment.Start, 
                Quaratia.Platform.LayoutAlignment.Start, 
                default(global::Quaratia.RectD)
            );
            lengthConstraint0.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            lengthConstraint0.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            lengthConstraint0.Margin = new global::Quaratia.RectD(20d, 0d, 0d, 0d);
            lengthConstraint0.Content = _viewComboBox;

            Htz.utm radioButton30 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton30.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(153812));
            _applyToMasters = radioButton30;
            _applyToMasters.Av6m(_applyToMasters_SelectedChanged);

            Htz.utm radioButton40 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton40.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(153878));
            _applyToSelectedMasters = radioButton40;
            _applyToSelectedMasters.Av6m(_applyToSelectedMasters_SelectedChanged);

            Htz.utm radioButton50 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton50.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(153950));
            _applyToControls = radioButton50;
            _applyToControls.Av6m(_applyToControls_SelectedChanged);

            Htz.utm radioButton60 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton60.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154036));
            _applyToSelectedControls = radioButton60;
            _applyToSelectedControls.Av6m(_applyToSelectedControls_SelectedChanged);

            Htz.utm radioButton70 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton70.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154088));
            _applyToForeground = radioButton70;
            _applyToForeground.Av6m(_applyToForeground_SelectedChanged);

            Htz.utm radioButton80 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton80.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154188));
            _applyToBackground = radioButton80;
            _applyToBackground.Av6m(_applyToBackground_SelectedChanged);

            Htz.utm radioButton90 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton90.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154224));
            _showMastersOnTop = radioButton90;
            _showMastersOnTop.Av6m(_showMastersOnTop_SelectedChanged);

            Htz.utm radioButton100 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton100.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154272));
            _showMastersOnBottom = radioButton100;
            _showMastersOnBottom.Av6m(_showMastersOnBottom_SelectedChanged);

            Htz.utm radioButton110 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            radioButton110.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154346));
            _referenceMastersWithDefaultView = radioButton110;
            _referenceMastersWithDefaultView.Av6m(_referenceMastersWithDefaultView_SelectedChanged);

            VnM.jni panel3 = new VnM.jni(false, 6d, true, null);

            V0H.TextLabel label0 = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label0.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154410));

            R0q.G07 slider0 = new R0q.G07(true);
            slider0.jvpI(0d);
            slider0.gvpC(100d);
            slider0.Width = 30d;
            _topSlider = slider0;
            _topSlider.pvXv(_topSlider_ValueChanged);

            panel3.AddControls(new GnV.JnP[] { label0, _topSlider });

            VnM.jni panel4 = new VnM.jni(false, 6d, true, null);

            V0H.TextLabel label1 = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label1.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154486));

            R0q.G07 slider1 = new R0q.G07(true);
            slider1.jvpI(0d);
            slider1.gvpC(100d);
            slider1.Width = 30d;
            _bottomSlider = slider1;
            _bottomSlider.pvXv(_bottomSlider_ValueChanged);

            panel4.AddControls(new GnV.JnP[] { label1, _bottomSlider });

            Htz.utm checkBox0 = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            checkBox0.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(154552));
            _respectOriginalContainers = checkBox0;
            _respectOriginalContainers.Av6m(_respectOriginalContainers_SelectedChanged);

            _hiddenAdaptiveLayoutRadioButtonList.AddControls(new GnV.JnP[] { _withSameControls, lengthConstraint0, _applyToMasters, _applyToSelectedMasters, _applyToControls, _applyToSelectedControls, _applyToForeground, _applyToBackground, _showMastersOnTop, _showMastersOnBottom, _referenceMastersWithDefaultView, panel3, panel4, _respectOriginalContainers });
            panel1.AddControls(new GnV.JnP[] { _always, _hiddenAdaptiveLayoutRadioButtonList });

            var lengthConstraint1 = new Tto.JnPProvider(
                Quaratia.Platform.LayoutAlignment.Start, 
                Quaratia.Platform.LayoutAlignment.Start, 
                default(global::Quaratia.RectD)
            );
            lengthConstraint1.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            lengthConstraint1.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            lengthConstraint1.Padding = (H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d));
            lengthConstraint1.Content = panel1;
            Content = lengthConstraint1;
            #endregion
        }
        private void _always_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.G0lI(_always.Selected);
            _hiddenAdaptiveLayoutRadioButtonList.SetActive(_always.Selected);
        }
        private void _withSameControls_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.F0ld(_withSameControls.Selected);
            _viewComboBox.SetActive(_withSameControls.Selected);
        }
        /// <summary>
        /// The combo box text is stored, not its selected index.
        /// </summary>
        private void _viewComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.e0l7(_viewComboBox.Text);
        }
        /// <summary>
        /// Only _applyToSelectedMasters and _applyToControls depend on this toggle;
        /// _applyToSelectedControls stays active either way.
        /// </summary>
        private void _applyToMasters_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.F0lf(_applyToMasters.Selected);
            _applyToSelectedMasters.SetActive(_applyToMasters.Selected);
            _applyToControls.SetActive(_applyToMasters.Selected);
        }
        private void _applyToSelectedMasters_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.R0lF(_applyToSelectedMasters.Selected);
        }
        private void _applyToControls_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.E0lC(_applyToControls.Selected);
        }
        private void _applyToSelectedControls_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.z0lc(_applyToSelectedControls.Selected);
        }
        private void _applyToForeground_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.Q0l6(_applyToForeground.Selected);
        }
        private void _applyToBackground_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.x0Z2(_applyToBackground.Selected);
        }
        private void _showMastersOnTop_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.S0Ze(_showMastersOnTop.Selected);
        }
        private void _showMastersOnBottom_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.q0ZS(_showMastersOnBottom.Selected);
        }
        private void _referenceMastersWithDefaultView_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.U0E5(_referenceMastersWithDefaultView.Selected);
        }
        /// <summary>
        /// Dividing by 100 turns the slider position into a fraction, so 75 is stored as 0.75.
        /// </summary>
        private void _topSlider_ValueChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.h0lL(_topSlider.Value / 100d);
        }
        private void _bottomSlider_ValueChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.K0lX(_bottomSlider.Value / 100d);
        }
        private void _respectOriginalContainers_SelectedChanged(object sender, System.EventArgs e)
        {
            _publisherConfig.e0EN(_respectOriginalContainers.Selected);
        }
        /// <summary>
        /// The base setter must run first because it replaces _publisherConfig; otherwise the reads
        /// below would use the previous record's settings.
        /// </summary>
        public override icZ.dc4 Configuration{set{
            base.Configuration = value;
            _always.Selected = _publisherConfig.d0lE();
            _hiddenAdaptiveLayoutRadioButtonList.SetActive(_always.Selected);
            _withSameControls.Selected = _publisherConfig.f0l8();

            _viewComboBox.SetActive(_withSameControls.Selected);
            _viewComboBox.Text = _publisherConfig.m0lD();

            _applyToMasters.Selected = _publisherConfig.d0l2();

            // Active states come from the restored gate values before the gated values load,
            // matching what the handlers do on user changes.
            _applyToSelectedMasters.SetActive(_applyToMasters.Selected);
            _applyToControls.SetActive(_applyToMasters.Selected);

            _applyToSelectedMasters.Selected = _publisherConfig.w0lH();
            _applyToControls.Selected = _publisherConfig.p0lZ();
            _applyToSelectedControls.Selected = _publisherConfig.y0le();
            
            _applyToForeground.Selected = _publisherConfig.V0lY();
            _applyToBackground.Selected = _publisherConfig.B0ZV();
            _showMastersOnTop.Selected = _publisherConfig.Q0Z5();
            _showMastersOnBottom.Selected = _publisherConfig.w0ZN();
            _referenceMastersWithDefaultView.Selected = _publisherConfig.u0Ef();
            // Stored fractions are scaled back by 100 for display, so 0.25 shows as 25.
            _topSlider.Value = (_publisherConfig.U0lj() * 100d);
            _bottomSlider.Value = (_publisherConfig.a0lp() * 100d);
            _respectOriginalContainers.Selected = _publisherConfig.o0Ec();
        }}
    }
    #pragma warning restore
}
