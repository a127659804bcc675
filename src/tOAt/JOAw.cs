namespace tOAt
{
    using System;
    using fOO0;
    using xAkU;
    using xAPw;
    using AAfl;
    using oABs;
    using NA5v;
    using lMNp;
    using QA5e;
    using Quaratia.Platform;
    using BAW8;
    using KABK;
    using OUrW;
    using f1JK;
    using tVuE;

    public class JOAw : eOOe
    {
        public override void OnPaint(i1Ju e)
        {
            PAk1 graphics = e.a1Jl();
            oUr0 theme = gUig.yUir.zUBD();

            fAfK track = new fAfK(null, BoxModel.BorderBox);
            track.XAvW(new OAW4(0));
            // A 3-pixel bar centred vertically: with Height 20 it starts at y = round(10 - 1.5) =
            // 9.
            track.rAvT(new pA5n(new dAPE(0, XVuG.CVuK((this.Height / 2d) - 1.5, 0, MidpointRounding.AwayFromZero)), new XMN2(this.Width - 1, 3)), 2, Position.All);

            fABu trackColor = (this.CO95()) ? theme.qUNQ() : theme.qL4B();
            RABF brush = new RABF(trackColor);
            graphics.QFgk(brush, track);

            // The filled part is drawn only when enabled and a thumb exists.
            if (this.CO95() && this.HOAF != null)
            {
                fAfK fill = new fAfK(null, BoxModel.BorderBox);
                fill.XAvW(new OAW4(0));
                // The fill begins at the thumb's share of the length, but at least 6 pixels short
                // of the end so a sliver always shows.
                Double fillStart = Math.Min(this.HOAF.CLCo() * this.JOAc(), this.JOAc() - 6);
                // The fill runs from that start to the right edge.
                fill.rAvT(new pA5n(new dAPE(fillStart, XVuG.CVuK((this.Height / 2d) - 1.5, 0, MidpointRounding.AwayFromZero)), new XMN2(this.Width - fillStart, 3)), 2, Position.All);
                brush = new RABF(theme.StrongContrastUiColor);
                graphics.QFgk(brush, fill);
            }

            base.OnPaint(e);
        }
    }
}
