/*
 * Paints a vertical strip of one-pixel horizontal lines, one per row, clipped to a rounded
 * rectangle, and repaints itself whenever Value is set. Each line's color takes its first
 * component from the row index divided by the control height.
 */
#region Imports

using System;

using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using PaintEventArgs = global::N7s.v7P;

#endregion

namespace Quaratia.Shell.UIComponents
{
    /// <summary>Paints a vertical opacity gradient slider</summary>
    public class OpacityLevelSelector : ControlBase
    {
        /// <summary>Gets the current percent value of the trackbar slider</summary>
        /// <remarks>This value is from 0 to 1, or 0% to 100%</remarks>
        public new double Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                // Requests a repaint so the strip reflects the newly stored value.
                InvalidateVisual(true, bubble: false);
            }
        }

        /// <summary>
        ///   Paints the control
        /// </summary>
        public override void OnPaint(PaintEventArgs paintEventArgs)
        {
            IRenderTarget renderTarget = paintEventArgs.OqSN();

            Boundary border = new Boundary(default(Thickness?), BoxModel.BorderBox);
            // The three-unit corner radius on every corner becomes the clip shape below.
            border.SetRoundedRectangle(this.ClientBounds, 3, Position.All);

            using (renderTarget.AcquireRenderingContext(default(Point), double.NaN, double.NaN))
            {
                // Replace discards any earlier clip, so rows are cut only by the rounded border.
                renderTarget.ClipTo(border, CombineMode.Replace);

                // One line per row, so a height of 100 draws 100 lines.
                for (int y = 0; y < this.Height; y++)
                {
                    renderTarget.DrawnLine(
                        new Pen(Color.FromRGB(y / this.Height, 1, 1, 1)),
                        new Point(this.ClientBounds.Right, y),
                        new Point(this.ClientBounds.Left, y));
                }
            }
            // Base painting runs last, so anything it draws lands on top of the strip.
            base.OnPaint(paintEventArgs);
        }
    }
}
