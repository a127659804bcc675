/*
 * An icon-text button that paints a small filled arc near its right edge and manages a separate
 * progress host. A click while the progress host is hidden moves the host to screen coordinates
 * beside the button and marks the click handled before the base handler runs. The progress host is
 * hidden whenever this button becomes invisible, or when the outer host's change handler finds the
 * outer host not visible.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Layout;
using Quaratia.Platform.Drawing;
using Quaratia.Client.Drawing;
using Quaratia.Client;
using ClickEventArgs = global::C20.a2t;

namespace Twilight
{
    public class Shell : IconTextButton
    {
        private readonly ControlHost _progress;
        private readonly ControlHost _progressHost;

        private void ThinkingChanged(object sender, EventArgs e)
        {
            // The outer host is shown exactly when the sender is hidden, so the two alternate.
            _progressHost.IsShown = !((Control)sender).IsShown;
        }

        private void ProgressHostChanged(object sender, EventArgs e)
        {
            if (!_progressHost.Visible)
            {
                HideAndSeek();
            }
        }

        public override void OnPaint(RenderEventArgs e)
        {
            base.OnPaint(e);

            var textSize = new DrawingSize(10d, 5d);
            // A 10 by 5 rectangle sits 10 units left of Right and is centered vertically. For
            // Right 100 and Height 30, it spans x 80 to 90 and y 12.5 to 17.5.
            var circleRectangle = new DrawingRectangle(new DrawingVector(Right - textSize.Width - 10d, Height / 2d - textSize.Height / 2d), textSize);
            var circlePath = new PathGeometry(0d, BoxModel.BorderBox);
            circlePath.AddArc(new ArcSegment(circleRectangle, 90d), 0d, TurnDirection.None);
            circlePath.Close();
            var graphics = e.Graphics;
            DrawingColor color;
            if (!IsHighlighted)
            {
                color = FlatUIPalette.Current.PrimaryTextColor;
            }
            else
            {
                color = FlatUIPalette.Current.StrongContrastTextColor;
            }
            graphics.FillPath(new SolidFill(color), circlePath);
        }

        protected override void OnClick(ClickEventArgs e)
        {
            if (!_progress.Visible)
            {
                UpdateProgressLocation();
                e.Handled = true;
            }
            base.OnClick(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                HideAndSeek();
            }
        }


        public void UpdateProgressLocation()
        {
            if (!_progress.Visible)
            {
                // The anchor is the button's right edge, raised by a third of the progress host's
                // minimum height and converted to screen coordinates.
                var barLocation = this.PointToScreen(new DrawingVector(Right, Top - _progress.GetMinimumSize().Height / 3d));
                Application.Toolkit.SetBounds(_progress, barLocation, null);
            }

        }

        #region methods 
        public void HideAndSeek()
        {
            if (_progress.Visible)
            {
                _progress.Hide();
            }
        }
        #endregion
    }
}
