/*
 * Edits the print scaling part of the print settings and shows the current page setup. Assigning
 * Configuration or PrintScalingConfig pushes the config into the controls and refreshes the paper
 * size, orientation and margin labels. The change handlers write each edit back into the held
 * printScalingConfig. The page setup button opens a dialog on the document and refreshes the
 * labels only when the dialog returns OK.
 */
using System;
using Quaratia.Platform;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using System.Drawing.Printing;

namespace y6P
{
    public class P6l : F61.T65
    {
        private Ppf.opO document;
        private ctw.ltn fullItem;
        private ctw.ltn scaleItem;
        private R0q.G07 scaleInput;
        private VnM.jni contentPanel;
        private x0G.g08 scaleTypeMenu;
        private ctw.ltn fitWidthItem;
        private Htz.utm fitWidthScaleDownOnlyCheckBox;
        private ctw.ltn fitPageItem;
        private Htz.utm fitPageScaleDownOnlyCheckBox;
        private V0H.TextLabel paperSizeLabel;
        private V0H.TextLabel orientationLabel;
        private V0H.TextLabel marginsLabel;
        private Eff.wfO pageSetupButton;
        private Htz.utm fitPrinterCheckBox;
        
        private PrintScaling.ScalingConfig printScalingConfig;
        public PrintScaling.ScalingConfig PrintScalingConfig
        {
            get
            {
                return this.printScalingConfig;
            }
            set
            {
                this.printScalingConfig = value;
                // A scale of zero or less is shown as 100. For example, Scale -5 shows 100, while
                // Scale 75 shows 75.
                this.scaleInput.Value = this.printScalingConfig.Scale <= 0 ? 100 : this.printScalingConfig.Scale;
                // Both fit modes share one ScaleDownOnly flag, so both check boxes start with the
                // same value.
                bool scaleDownOnly = this.printScalingConfig.ScaleDownOnly;
                this.fitPageScaleDownOnlyCheckBox.Selected = scaleDownOnly;
                this.fitWidthScaleDownOnlyCheckBox.Selected = scaleDownOnly;
                // The fit-to-printer setting is loaded only on PC; on other systems the check box
                // keeps its current state.
                if (AppRuntime.AppHost.OperatingSystem == OS.PC)
                {
                    this.fitPrinterCheckBox.Selected = this.printScalingConfig.FitPrinter;
                }
                ScaleType type = this.printScalingConfig.Type;
                switch (type)
                {
                    case ScaleType.Full:
                        this.fullItem.Selected = true;
                        break;
                    case ScaleType.Scale:
                        this.scaleItem.Selected = true;
                        break;
                    case ScaleType.FitWidth:
                        this.fitWidthItem.Selected = true;
                        // Activates the scale-down-only check box that belongs to the selected fit
                        // mode.
                        this.fitWidthScaleDownOnlyCheckBox.SetActive(true);
                        break;
                    case ScaleType.FitPage:
                        this.fitPageItem.Selected = true;
                        this.fitPageScaleDownOnlyCheckBox.SetActive(true);
                        break;
                    default:
                        // Any other ScaleType value throws, after the scale input and the check
                        // boxes have already been updated.
                        throw new InvalidOperationException("Unable to determine scale type\nType provided: " + type.ToString());
                }
                this.UpdatePageInfo();
            }
        }
        
        /// <summary>
        /// Write-only; only PrintScalingConfig is taken from the settings.
        /// </summary>
        public override PrintSettingsModel.PrintSettings Configuration
        {
            set
            {
                this.PrintScalingConfig = value.PrintScalingConfig;
            }
        }
        
        private void UpdatePageInfo()
        {
            doj.UoC settings = this.document.DocumentSettings;
            global::Quaratia.SizeD printSize = settings.PrintSize;
            bool isMetric = settings.IsMetric;
            string unit = isMetric ? wxDc.FxDB.bJku(158926) : wxDc.FxDB.bJku(158918);
            string width;
            string height;
            // Array elements are evaluated left to right, so convertCoordinatesForNumber fills the
            // width and height out values before they are read into the next two slots.
            this.paperSizeLabel.Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(159576), new object[]
            {
                C6r.y6I.convertCoordinatesForNumber(printSize, isMetric, out width, out height),
                width,
                height,
                unit
            });
            this.orientationLabel.Text = settings.IsPrintPortrait ? hVv.VV2.DT1g("Portrait") : hVv.VV2.DT1g(wxDc.FxDB.bJku(158982));
            // Non-metric margins use a different unit string from the one used for paper size.
            if (!isMetric)
            {
                unit = wxDc.FxDB.bJku(38276);
            }
            global::Quaratia.RectD margins = settings.PrintMargins;
            // The format arguments are passed in the order top, unit, left, bottom, right.
            this.marginsLabel.Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(159610), new object[]
            {
                margins.Top,
                unit,
                margins.Left,
                margins.Bottom,
                margins.Right
            });
        }

        private void OnScaleValueChanged(object sender, EventArgs e)
        {
            this.printScalingConfig.Scale = (int)this.scaleInput.Value;
        }
        
        private void OnFitWidthScaleDownOnlyChanged(object sender, EventArgs e)
        {
            this.printScalingConfig.ScaleDownOnly = this.fitWidthScaleDownOnlyCheckBox.Selected;
        }
        
        private void OnFitPageScaleDownOnlyChanged(object sender, EventArgs e)
        {
            this.printScalingConfig.ScaleDownOnly = this.fitPageScaleDownOnlyCheckBox.Selected;
        }
        
        /// <summary>
        /// Maps the selected menu item to a ScaleType. For a fit mode it also copies that mode's
        /// own check box into ScaleDownOnly, because the user may have toggled the two boxes
        /// differently. Afterwards only the controls of the selected mode stay active: the scale
        /// input for Scale, and each check box for its own fit mode.
        /// </summary>
        private void OnScaleTypeChanged(object sender, tvx.evs e)
        {
            ctw.ltn selectedItem = this.scaleTypeMenu.xvXp();
            if (selectedItem == this.fullItem)
            {
                this.printScalingConfig.Type = ScaleType.Full;
            }
            else if (selectedItem == this.scaleItem)
            {
                this.printScalingConfig.Type = ScaleType.Scale;
            }
            else if (selectedItem == this.fitWidthItem)
            {
                this.printScalingConfig.Type = ScaleType.FitWidth;
                this.printScalingConfig.ScaleDownOnly = this.fitWidthScaleDownOnlyCheckBox.Selected;
            }
            else if (selectedItem == this.fitPageItem)
            {
                this.printScalingConfig.Type = ScaleType.FitPage;
                this.printScalingConfig.ScaleDownOnly = this.fitPageScaleDownOnlyCheckBox.Selected;
            }
            this.fitWidthScaleDownOnlyCheckBox.SetActive(this.fitWidthItem.Selected);
            this.fitPageScaleDownOnlyCheckBox.SetActive(this.fitPageItem.Selected);
            this.scaleInput.SetActive(this.scaleItem.Selected);
        }
        
        private void OnFitPrinterChanged(object sender, EventArgs e)
        {
            this.printScalingConfig.FitPrinter = this.fitPrinterCheckBox.Selected;
        }
        
        private void OnPageSetupClicked(object sender, C20.a2t e)
        {
            C6r.y6I dialog = new C6r.y6I(this.document);
            // The changes are saved and the labels refreshed only when the dialog returns OK.
            if (dialog.Khp2() == AxDialogResult.OK)
            {
                dialog.SaveChanges();
                this.UpdatePageInfo();
            }
        }
    }
}
