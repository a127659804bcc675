/*
 * Builds a settings panel where the user picks one of two scale modes and, in the custom mode,
 * types a whole-number percentage, with a preview below. The percentage in scaleInput is stored in
 * the inherited _publisherConfig as a fraction through X0Ez, and the chosen mode is stored through
 * J0EA. Reading back goes the other way: y0EL is multiplied by 100 and rounded before it is shown.
 * The mode handler and the Configuration setter both end by passing _publisherConfig to
 * preview.c5j, so the preview is refreshed after a mode change or a new configuration.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

using Tto;
using GnV;
using H4h;
using hVv;
using SxQx = global::Quaratia.RectD;
using ctw;
using x0G;
using tvx;
using Shared.Numerics;
using VxDz;

using VnM;
using V0H;
using d0Q;
using R0q;
using yQb;

namespace XZt
{
    public class AZv : global::Quaratia.Client.PublishingPanel
    {
        /// <summary>
        /// Holds both mode options; its change event runs OnScaleModeChanged, which writes the mode
        /// to the configuration.
        /// </summary>
        private g08 scaleModeGroup;
        private ltn fitOption;
        private ltn customScaleOption;
        private G07 scaleInput;
        private nQR preview;
        /// <summary>
        /// Row holding the scale label and scaleInput; it is switched off whenever the stored mode
        /// is not the custom one.
        /// </summary>
        private jni scaleRow;
        private jni rootPanel;

        public AZv()
            : base()
        {
            txDm.oWct5B();

            jni root = new jni(true, 0d, true, (IEnumerable<JnP>)null);
            root.zsCZ(k4c.thXy);
            rootPanel = root;

            UpperCaseTextControl header = new UpperCaseTextControl("");
            header.Text = VV2.DT1g("AxStr_b145d2ff9f2d44e2aef3cc891f84b4e2");

            scaleModeGroup = new g08();
            scaleModeGroup.cvXz(new EventHandler<evs>(OnScaleModeChanged));

            jni modePanel = new jni(false, 10d, true, (IEnumerable<JnP>)null);

            ltn fit = new ltn("", ControlSize.Regular, true, false, false, true);
            fit.Text = VV2.DT1g("AxStr_6570174345f9417ab7f6f7a2e994d3b4");
            fitOption = fit;

            ltn customScale = new ltn("", ControlSize.Regular, true, false, false, true);
            customScale.Text = VV2.DT1g("AxStr_a0e6cbb6899d49528368ab2f6f902a4f");
            customScaleOption = customScale;

            scaleRow = new jni(false, 4d, true, (IEnumerable<JnP>)null);

            TextLabel scaleLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            scaleLabel.Text = VV2.DT1g("AxStr_52c8fe84790f4aa3a4c4a179df044f62");

            G07 scale = new G07(true);
            // Set up with 0 and 100 through jvpI and gvpC; its Value is handled elsewhere as a
            // percentage.
            scale.jvpI(0d);
            scale.gvpC(100d);
            scale.Width = 30d;
            scaleInput = scale;
            scaleInput.pvXv(new EventHandler(OnScaleValueChanged));
            scaleRow.AddControls(new JnP[] { scaleLabel, scaleInput });

            modePanel.AddControls(new JnP[] { fitOption, customScaleOption, scaleRow });
            scaleModeGroup.AddControl(modePanel, true);

            TextLabel previewLabel = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            previewLabel.Text = VV2.DT1g("AxStr_273710bb675c40a797ae1aa8d78265f7");

            nQR previewView = new nQR();
            previewView.MinimumWidth = 250d;
            previewView.MinimumHeight = 100d;
            previewView.Ws7G(true);
            preview = previewView;

            JnPProvider previewHost = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            previewHost.VerticalAlignment = LayoutAlignment.Fit;
            previewHost.HorizontalAlignment = LayoutAlignment.Fit;
            previewHost.Content = preview;

            rootPanel.AddControls(new JnP[] { header, scaleModeGroup, previewLabel, previewHost });

            JnPProvider content = new JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, new SxQx());
            content.VerticalAlignment = LayoutAlignment.FitCenter;
            content.HorizontalAlignment = LayoutAlignment.Fill;
            // Takes the shared k4c.ehXM padding and adds -5 to its first component.
            content.Padding = k4c.ehXM + new SxQx(-5d, 0d, 0d, 0d);
            content.Content = rootPanel;
            Content = content;
        }

        private void OnScaleValueChanged(object sender, EventArgs e)
        {
            // Converts the percentage to the stored fraction, e.g. 75 becomes 0.75.
            _publisherConfig.X0Ez(scaleInput.Value / 100d);
        }

        private void OnScaleModeChanged(object sender, evs e)
        {
            // Writes the mode before I0EX reads it back, so the branch below follows the stored
            // mode and not the control directly.
            _publisherConfig.J0EA(customScaleOption.Selected);

            if (_publisherConfig.I0EX())
            {
                scaleRow.SetActive(true);
                // Example: a stored 0.755 gives 75.5, which AwayFromZero rounding turns into 76,
                // so the int cast has nothing left to truncate.
                scaleInput.Value = (int)NumberExtensions.Round(_publisherConfig.y0EL() * 100d, 0, MidpointRounding.AwayFromZero);
            }
            else
            {
                scaleRow.SetActive(false);
            }

            preview.c5j(_publisherConfig);
        }

        public override icZ.dc4 Configuration
        {
            set
            {
                // Runs first, so every _publisherConfig read below happens after the base class
                // has taken the new configuration.
                base.Configuration = value;
                if (_publisherConfig.I0EX())
                {
                    // Selects the option that matches the stored mode and shows the scale with the
                    // same rounding as OnScaleModeChanged.
                    customScaleOption.Selected = true;
                    scaleInput.Value = (int)NumberExtensions.Round(_publisherConfig.y0EL() * 100d, 0, MidpointRounding.AwayFromZero);
                }
                else
                {
                    fitOption.Selected = true;
                    scaleRow.SetActive(false);
                }

                preview.c5j(_publisherConfig);
            }
        }
    }
}
