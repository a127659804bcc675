/*
 * Event handlers that keep screenshot pan and zoom values in step with numeric spin boxes. Each
 * spin box handler casts its sender and passes the value to an Apply method, which writes it to
 * oOKR.Screenshots through oOKR.gj6M. The handler then forwards the event to fAG.eAq.Qj0S. Zoom is
 * shown in the spin box as a percentage and stored on screenshots as a factor.
 */
namespace gn8
{
    public partial class Nna : yxO.zx7
    {
        private partial class iZt : cwp.AwM
        {
            private void OnScreenshotZoomChanged(object sender, System.EventArgs e) {
                Quaratia.DocumentModel.Objects.Screenshot screenshot = (Quaratia.DocumentModel.Objects.Screenshot)sender;
                // The model zoom is a factor and the spin box shows a percentage, so a Zoom of 1.5
                // displays as 150.
                LOKl.Value = screenshot.Zoom * 100;
            }

            private void OnOptionSelectedChanged(object sender, System.EventArgs e) {
                bool selected = ((LOj.XOw)sender).Selected;
                // State is taken from Host before fAG.eAq.Uj0F runs and handed back to Host
                // afterwards, so the call is bracketed by these two steps.
                irxv.srxh state = Host.yFxh();
                fAG.eAq.Uj0F(oOKR.DiagramEditor, oOKR.Screenshots, selected);
                Host.XFxe(state);
            }

            private void OnPanXValueChanged(object sender, System.EventArgs e) {
                // The new value is applied to the screenshots before the event is passed on to
                // Qj0S.
                ApplyPanX(((Quaratia.NumericSpinBox)sender).Value);
                fAG.eAq.Qj0S(e, (Quaratia.NumericSpinBox)sender);
            }

            private void ApplyPanX(double value) {
                System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> screenshots = oOKR.Screenshots;
                // When this check holds for the current PanX values, the method returns early and
                // gj6M is not called.
                if (FHt.jHD.All(screenshots, screenshot => screenshot.PanX == value)) {
                    return;
                }
                oOKR.gj6M<double, Quaratia.DocumentModel.Objects.Screenshot>(
                    screenshots,
                    value,
                    screenshot => screenshot.PanX,
                    (screenshot, newValue) => screenshot.PanX = newValue,
                    false);
            }

            private void OnPanYValueChanged(object sender, System.EventArgs e) {
                ApplyPanY(((Quaratia.NumericSpinBox)sender).Value);
                fAG.eAq.Qj0S(e, (Quaratia.NumericSpinBox)sender);
            }

            private void ApplyPanY(double value) {
                System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> screenshots = oOKR.Screenshots;
                // Same early exit as in ApplyPanX, here tested on PanY.
                if (FHt.jHD.All(screenshots, screenshot => screenshot.PanY == value)) {
                    return;
                }
                oOKR.gj6M<double, Quaratia.DocumentModel.Objects.Screenshot>(
                    screenshots,
                    value,
                    screenshot => screenshot.PanY,
                    (screenshot, newValue) => screenshot.PanY = newValue,
                    false);
            }

            private void OnZoomValueChanged(object sender, System.EventArgs e) {
                ApplyZoom(((Quaratia.NumericSpinBox)sender).Value);
                fAG.eAq.Qj0S(e, (Quaratia.NumericSpinBox)sender);
            }

            private void ApplyZoom(double value) {
                System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> screenshots = oOKR.Screenshots;
                // The comparison uses value / 100 because screenshots hold the factor, so a spin
                // box value of 250 matches a Zoom of 2.5.
                if (FHt.jHD.All(screenshots, screenshot => screenshot.Zoom == value / 100)) {
                    return;
                }
                oOKR.gj6M<double, Quaratia.DocumentModel.Objects.Screenshot>(
                    screenshots,
                    value / 100,
                    screenshot => screenshot.Zoom,
                    (screenshot, newValue) => screenshot.Zoom = newValue,
                    false);
            }
        }
    }
}
