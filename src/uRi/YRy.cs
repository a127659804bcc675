/*
 * Builds a panel with two option groups: a pair of box-model radio buttons, and a resolution group
 * with three fixed DPI radios plus a custom radio beside a spinner. Editing the spinner selects
 * the custom radio. ApplySelection turns the radio and spinner state into the BoxModel property
 * and the stored dpi, and AMaN returns that dpi. The spinner takes its starting value from AMaN.
 */
using System;
using Quaratia.Platform;

namespace uRi
{
    public class yRy : H4h.k4c
    {
        private ctw.ltn standardRadio;
        private ctw.ltn retinaRadio;
        private R02.d09 resolutionGroup;
        private ctw.ltn dpi72Radio;
        private ctw.ltn dpi96Radio;
        private ctw.ltn dpi120Radio;
        private ctw.ltn customDpiRadio;
        private R0q.G07 customDpiSpinner;
        private int dpi;
        private BoxModel boxModel;

        #region Ctors
        private void InitializeControls()
        {
            var layout = new VnM.jni();
            layout.Vertical = true;

            var boxModelGroup = new R02.d09();
            boxModelGroup.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166996));
            boxModelGroup.Margin = new global::Quaratia.RectD(10d);

            var boxModelFrame = new x0G.g08();

            var boxModelList = new VnM.jni();
            boxModelList.zsCZ(5);
            boxModelList.Vertical = true;

            standardRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167032)) };
            retinaRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167106)) };

            resolutionGroup = new R02.d09();
            resolutionGroup.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167198));
            resolutionGroup.Margin = new global::Quaratia.RectD(10d, 0d);

            var resolutionPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            resolutionPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            resolutionPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            resolutionPanel.eshP(10);

            var resolutionFrame = new x0G.g08();

            var resolutionList = new VnM.jni();
            resolutionList.zsCZ(5);

            dpi72Radio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167224)) };
            dpi96Radio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167268)) };
            dpi120Radio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167276)) };

            var customRow = new VnM.jni();
            customRow.Vertical = false;
            customRow.zsCZ(5);

            // Custom starts selected, so unless a fixed radio gets selected, ApplySelection takes
            // the spinner value.
            customDpiRadio = new ctw.ltn("", ControlSize.Regular, true, false, false, true) { Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(167286)), Selected = true };

            // The spinner gets 60 through jvpI and 300 through gvpC. The handler passed to pvXv
            // selects the custom radio.
            customDpiSpinner = new R0q.G07(true); customDpiSpinner.Width = 50; customDpiSpinner.jvpI(60); customDpiSpinner.gvpC(300);
            customDpiSpinner.pvXv(OnCustomDpiChanged);
            // AMaN returns the dpi field, so the spinner starts at whatever SetDpi last stored.
            customDpiSpinner.Value = AMaN();

            customRow.AddControls(customDpiRadio, customDpiSpinner);

            // The resolution controls nest from the inside out: list, frame, grid panel, group.
            // The box-model group below follows the same pattern without a grid panel.
            resolutionList.AddControls(dpi72Radio, dpi96Radio, dpi120Radio, customRow);
            resolutionFrame.AddControl(resolutionList, true);
            resolutionPanel.AddControl(resolutionFrame, true);
            resolutionGroup.AddControl(resolutionPanel, true);

            boxModelList.AddControls(standardRadio, retinaRadio);
            boxModelFrame.AddControl(boxModelList, true);
            boxModelGroup.AddControl(boxModelFrame, true);

            layout.AddControls(boxModelGroup, resolutionGroup);

            Content = layout;
        }
        #endregion

        /// <summary>
        /// Retina is chosen when retinaRadio is selected, and Standard otherwise. The DPI chain
        /// tests the 72, 96 and 120 radios in that order and falls back to the spinner value cast
        /// to int. For example, with no fixed radio selected and the spinner at 150, dpi becomes
        /// 150.
        /// </summary>
        private void ApplySelection(object sender, EventArgs e)
        {
            BoxModel = retinaRadio.Selected ? BoxModel.Retina : BoxModel.Standard;
            SetDpi(dpi72Radio.Selected ? 72 : dpi96Radio.Selected ? 96 : dpi120Radio.Selected ? 120 : (int)customDpiSpinner.Value);
        }

        /// <summary>
        /// Editing the spinner selects the custom radio. ApplySelection still tests the three fixed
        /// radios before it reads the spinner.
        /// </summary>
        void OnCustomDpiChanged(object sender, EventArgs e)
        {
            customDpiRadio.Selected = true;
        }

        /// <summary>
        /// The field is read back through AMaN.
        /// </summary>
        private void SetDpi(int value) { dpi = value; }

        public int AMaN()
        {
            return dpi;
        }

        /// <summary>
        /// The setter is private, and the only assignment in this class is in ApplySelection.
        /// </summary>
        public BoxModel BoxModel
        {
            get { return boxModel; }
            private set { boxModel = value; }
        }
    }
}
