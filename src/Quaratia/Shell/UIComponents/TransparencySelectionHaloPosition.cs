#region Imports

using System;

using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using PaintEventArgs = global::N7s.v7P;

#endregion

namespace Quaratia.Shell.UIComponents
{
    /// <summary>Ring-shaped thumb marking the selected position on a transparency strip</summary>
    internal class TransparencySelectionHaloPosition : TrackingControlBase
    {
        /// <summary>Creates a new instance of <see cref="TransparencySelectionHaloPosition"/></summary>
        public TransparencySelectionHaloPosition() : base()
        {
            // An 11-by-11 square; the 2.5-wide pen draws the ring inside these bounds.
            Width = 11;
            Height = 11;
        }

        private Color TrackColor 
        { 
            get 
            {
                // Assumes the parent is a TransparencyCanvasControl. Any other parent makes this
                // cast throw.
                Color color = ((TransparencyCanvasControl)Parent).Color;
                // Blends toward white by 1 divided by the parent value, with the divisor floored
                // at 1. A value of 0 or 1 gives factor 1, and a value of 4 gives 0.25.
                return color.Blend(Color.White, 1.0 / Math.Max(Parent.Value, 1.0));
            } 
        }

        /// <summary>Paints the halo</summary>
        /// <param name="e">Framework-provided paint event args defining the state of the control</param>
        public override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            IRenderTarget canvas = e.OqSN();

            Boundary bounds = new Boundary(0, BoxModel.BorderBox);
            bounds.SetRectangle(this.ClientBounds);

            using (canvas.AcquireRenderingContext(default(Point), double.NaN, double.NaN))
            {
                // The black shadow keeps the white ring visible over light and checkered
                // backgrounds.
                canvas.SetShadow(0, 0, 4, Color.Black, true);
                canvas.DrawnBoundary(new Pen(Color.White, 2.5), bounds);
            }
        }
    }
}
