#region Imports

using System;

using Quaratia.Platform.Drawing;
using Quaratia.Platform;
using PaintEventArgs = global::N7s.v7P;

#endregion

namespace Quaratia.Shell.UIComponents
{
    /// <summary>
    ///   Control that represents the specified color with a transparency checkerbox overlay 
    /// </summary>
    /// <remarks>
    ///   The control can be used as a transparency slider for showing the opacity level of
    ///   an element.
    /// </remarks>
    public class TransparencyCanvasControl : ControlBase
    {
        private Color color;

        /// <summary>
        ///   Gets or sets the base <see cref="Color"/> of the gradient
        /// </summary>
        public Color Color
        {
            get
            {
                // The base color that both the gradient and the halo thumb derive from.
                return color;
            }
            set
            {
                color = value;
                // Repaints only this control without bubbling to the parent, because only the
                // strip's gradient depends on this color.
                InvalidateVisual(true, bubble: false);
            }
        }

        /// <summary>
        ///   Paints the checkerbox and the transparency gradient
        /// </summary>
        public override void OnPaint(PaintEventArgs paintEventArgs)
        {
            IRenderTarget renderTarget = paintEventArgs.OqSN();

            Boundary border = new Boundary(0, BoxModel.BorderBox);
            border.SetRoundedRectangle(this.ClientBounds, 3, Position.All);

            using (renderTarget.AcquireRenderingContext(default(Point), double.NaN, double.NaN))
            {
                // Clipping to the rounded border keeps both the checkerbox and the gradient inside
                // the 3-pixel corners.
                renderTarget.ClipTo(border, CombineMode.Replace);

                // Runs from the opaque base color to a partly transparent color at 180 degrees, so
                // the checkerbox shows through more toward one end.
                LinearGradientBrush gradient = new LinearGradientBrush(
                    this.ClientBounds,
                    Color.WithAlpha(255),
                    Color.Transparent.WithAlpha(120),
                    180);

                // The checkerbox is drawn first so the gradient fill on top shows it through where
                // alpha is low.
                renderTarget.DrawnImage(
                    Patterns.transparency_checkerbox, this.ClientBounds);

                renderTarget.Fill(gradient, border);
            }
            
            base.OnPaint(paintEventArgs);
        }
    }
}
