/*
 * Paints a horizontal slider as a thin rounded track with a fill, then lets the base class paint
 * over both. CO95 picks the track colour from the theme. The fill is drawn only when CO95 holds
 * and HOAF is set, and it starts at HOAF's CLCo fraction of JOAc.
 */
namespace tOAt
{
    using System;
    using fOO0;
    using xAkU;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using AAfl;
    using oABs;
    using NA5v;
    using Size2D = global::Geometry.Size2D;
    using pA5n = global::Geometry.Rect;
    using Quaratia.Platform;
    using BAW8;
    using KABK;
    using OUrW;
    using f1JK;
    using Utilities.Numerics;

    public class JOAw : eOOe
    {
        /// <summary>A horizontal slider: the track and its fill run along the width.</summary>
        public JOAw(EOAm.MOAd thumb) : base(false, thumb)
        {
        }

        public override void OnPaint(i1Ju e)
        {
            PAk1 graphics = e.a1Jl();
            oUr0 theme = gUig.yUir.zUBD();

            ShapePath track = new ShapePath(null, BoxModel.BorderBox);
            track.XAvW(new BoundingBox(0));
            // The track is 3 high and vertically centred: for Height 20, 20/2 - 1.5 = 8.5, which
            // rounds away from zero to 9.
            track.AddRoundedRectangle(new pA5n(new dAPE(0, NumericExtensions.Round((this.Height / 2d) - 1.5, 0, MidpointRounding.AwayFromZero)), new Size2D(this.Width - 1, 3)), 2, Position.All);

            fABu trackColor = (this.CO95()) ? theme.qUNQ() : theme.qL4B();
            ColorBrush brush = new ColorBrush(trackColor);
            graphics.QFgk(brush, track);

            if (this.CO95() && this.HOAF != null)
            {
                ShapePath fill = new ShapePath(null, BoxModel.BorderBox);
                fill.XAvW(new BoundingBox(0));
                // For CLCo 0.5 and JOAc 100 the fill starts at 50; the start is capped at JOAc -
                // 6, here 94, and the fill always runs to the right edge.
                Double fillStart = Math.Min(this.HOAF.CLCo() * this.JOAc(), this.JOAc() - 6);
                fill.AddRoundedRectangle(new pA5n(new dAPE(fillStart, NumericExtensions.Round((this.Height / 2d) - 1.5, 0, MidpointRounding.AwayFromZero)), new Size2D(this.Width - fillStart, 3)), 2, Position.All);
                brush = new ColorBrush(theme.StrongContrastUiColor);
                graphics.QFgk(brush, fill);
            }

            // The base paint comes last, so whatever it draws lands on top of the track and fill.
            base.OnPaint(e);
        }
    }
}
