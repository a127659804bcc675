/*
 * Keeps the screenshot property editors and the screenshots in owner.Screenshots in step in both
 * directions. Pan and zoom change events from a screenshot copy its values into the editors, and
 * editor changes are written to every screenshot through the owner's ApplyToObjects. Zoom is shown
 * as a percentage and stored as a fraction.
 */
using System;
using System.Collections.Generic;
using Hg3;
using Jqt;
using VnM;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using YgM;

namespace wuW
{
    public partial class NuD : Jqv
    {
        private partial class aeh : jni
        {
            private void OnScreenshotPanChanged(object sender, EventArgs e)
            {
                // The sender must be a Screenshot, otherwise the cast throws InvalidCastException.
                Quaratia.DocumentModel.Objects.Screenshot screenshot = (Quaratia.DocumentModel.Objects.Screenshot)sender;
                panXEditor.Value = screenshot.PanX;
                panYEditor.Value = screenshot.PanY;
            }

            private void OnScreenshotZoomChanged(object sender, EventArgs e)
            {
                Quaratia.DocumentModel.Objects.Screenshot screenshot = (Quaratia.DocumentModel.Objects.Screenshot)sender;
                // Stored zoom is a fraction, so 1.5 shows in the editor as 150.
                zoomEditor.Value = screenshot.Zoom * 100.0;
            }

            private void OnToggleSelectedChanged(object sender, EventArgs e)
            {
                bool selected = ((Htz.utm)sender).Selected;
                // The value from Host.GCG9 is taken before the NtXH call and handed to Host.NCGf
                // after it, so this order must be kept.
                vxqL objectFromSelection = Host.GCG9();
                hGr.jGI.NtXH(owner.DiagramEditor, owner.Screenshots, selected);
                Host.NCGf(objectFromSelection);
            }

            private void OnPanXValueChanged(object sender, EventArgs e)
            {
                // The value is applied to the screenshots first, and only then is the event passed
                // to hGr.jGI.UtXF with the same editor.
                SetPanX(((R0q.G07)sender).Value);
                hGr.jGI.UtXF(e, (R0q.G07)sender);
            }

            private void SetPanX(double value)
            {
                IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> screenshots = owner.Screenshots;
                // The write is skipped when every screenshot already holds this X pan. So if
                // setting the editor from OnScreenshotPanChanged raises this handler again, the
                // value is not written back.
                if (!zgc.All(screenshots, new igb<Quaratia.DocumentModel.Objects.Screenshot, bool>(screenshot => screenshot.PanX == value)))
                {
                    NuD nuD = owner;
                    igb<Quaratia.DocumentModel.Objects.Screenshot, double> getter = new igb<Quaratia.DocumentModel.Objects.Screenshot, double>(obj => obj.PanX);
                    agl<Quaratia.DocumentModel.Objects.Screenshot, double> setter = new agl<Quaratia.DocumentModel.Objects.Screenshot, double>((obj, val) => obj.PanX = val);
                    // The getter and setter let ApplyToObjects read and write PanX without knowing
                    // the property; the last argument is false.
                    nuD.ApplyToObjects<double, Quaratia.DocumentModel.Objects.Screenshot>(screenshots, value, getter, setter, false);
                }
            }

            private void OnPanYValueChanged(object sender, EventArgs e)
            {
                SetPanY(((R0q.G07)sender).Value);
                hGr.jGI.UtXF(e, (R0q.G07)sender);
            }

            private void SetPanY(double value)
            {
                IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> screenshots = owner.Screenshots;
                // Same rule as SetPanX but for PanY: nothing is written when all screenshots
                // already match.
                if (!zgc.All(screenshots, new igb<Quaratia.DocumentModel.Objects.Screenshot, bool>(screenshot => screenshot.PanY == value)))
                {
                    NuD nuD = owner;
                    igb<Quaratia.DocumentModel.Objects.Screenshot, double> getter = new igb<Quaratia.DocumentModel.Objects.Screenshot, double>(obj => obj.PanY);
                    agl<Quaratia.DocumentModel.Objects.Screenshot, double> setter = new agl<Quaratia.DocumentModel.Objects.Screenshot, double>((obj, val) => obj.PanY = val);
                    nuD.ApplyToObjects<double, Quaratia.DocumentModel.Objects.Screenshot>(screenshots, value, getter, setter, false);
                }
            }

            private void OnZoomValueChanged(object sender, EventArgs e)
            {
                SetZoom(((R0q.G07)sender).Value);
                hGr.jGI.UtXF(e, (R0q.G07)sender);
            }

            private void SetZoom(double value)
            {
                IEnumerable<Quaratia.DocumentModel.Objects.Screenshot> screenshots = owner.Screenshots;
                // The editor value is a percentage, so it is divided by 100 before being compared
                // with stored zoom; 150 matches a stored 1.5.
                if (!zgc.All(screenshots, new igb<Quaratia.DocumentModel.Objects.Screenshot, bool>(screenshot => screenshot.Zoom == value / 100.0)))
                {
                    NuD nuD = owner;
                    // For example, 250 in the editor becomes a stored zoom of 2.5 on each
                    // screenshot.
                    double zoom = value / 100.0;
                    igb<Quaratia.DocumentModel.Objects.Screenshot, double> getter = new igb<Quaratia.DocumentModel.Objects.Screenshot, double>(obj => obj.Zoom);
                    agl<Quaratia.DocumentModel.Objects.Screenshot, double> setter = new agl<Quaratia.DocumentModel.Objects.Screenshot, double>((obj, val) => obj.Zoom = val);
                    nuD.ApplyToObjects<double, Quaratia.DocumentModel.Objects.Screenshot>(screenshots, zoom, getter, setter, false);
                }
            }
        }
    }
}
