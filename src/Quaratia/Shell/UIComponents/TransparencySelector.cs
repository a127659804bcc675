#region Imports

using System;

using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using PaintEventArgs = global::N7s.v7P;

#endregion

namespace Quaratia.Shell.UIComponents
{
    /// <summary>
    ///   Thumb shown on an <see cref="OpacityLevelSelector"/>
    /// </summary>
    internal class TransparencySelector : TrackingThumbBase
    {
        /// <summary>
        ///   Repaints the control when it gets the focus
        /// </summary>
        public override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repainted on focus because the ring's appearance can depend on focus state.
            InvalidateVisual(true, bubble: false);
        }

        private Color ValueColor
        {
            // Reads the parent's 0 to 1 value as the first FromRGB component. The cast requires an
            // OpacityLevelSelector parent.
            get { return Color.FromRGB(((OpacityLevelSelector)Parent).Value, 1, 1, 1); }
        }

        /// <summary>
        ///   Paints the control
        /// </summary>
        /// <remarks>
        ///   The halo is shifted right by 1.5.
        /// </remarks>
        public override void OnPaint(PaintEventArgs paintEventArgs)
        {
            base.OnPaint(paintEventArgs);

            IRenderTarget renderTarget = paintEventArgs.OqSN();

            Boundary border = new Boundary(0, BoxModel.BorderBox);

            Rectangle innerArea = ClientBounds;
            // The 1.5 shift moves the ring right by half the 2.5 pen width plus a little, so the
            // stroke is not clipped on the left edge. Width is not reduced, so the right edge
            // extends past the client bounds.
            innerArea.X += 1.5;
            border.SetRectangle(innerArea);

            using (renderTarget.AcquireRenderingContext(default(Point), double.NaN, double.NaN))
            {
                // The shadow, drawn before the ring, lets the white outline stand out against the
                // gradient beneath.
                renderTarget.SetShadow(0, 0, 4, Color.Black, true);
                renderTarget.DrawnBoundary(new Pen(Color.White, 2.5), border);
            }
        }
    }
}
