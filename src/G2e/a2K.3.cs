namespace G2e
{
    /// <summary>
    /// The helpers of a2K whose signatures use build C's pen, brush, cursor and size types; kept
    /// apart so the rest of a2K builds while those types are still out of the build.
    /// </summary>
    public static partial class a2K
    {
        /// <summary>
        /// The pen must be a Strokes.StrokePen, or the cast throws. None and Solid leave the pen as
        /// it is; the other styles round the dash caps and set the named or custom dash pattern.
        /// </summary>
        public static void bvxH(this object pen, Quaratia.Platform.LineStyle lineStyle)
        {
            if (lineStyle == Quaratia.Platform.LineStyle.None || lineStyle == Quaratia.Platform.LineStyle.Solid)
            {
                return;
            }
            ((global::Strokes.StrokePen)pen).DashCap = Quaratia.Platform.AxDashCap.Round;
            // The indexer throws for any style that is not a key in mvic.
            object dash = mvic[lineStyle];
            if (dash is Quaratia.Platform.AxDashStyle)
            {
                ((global::Strokes.StrokePen)pen).DashStyle = (Quaratia.Platform.AxDashStyle)dash;
                return;
            }
            ((global::Strokes.StrokePen)pen).DashStyle = Quaratia.Platform.AxDashStyle.Custom;
            ((global::Strokes.StrokePen)pen).DashPattern = (double[])dash;
        }

        /// <summary>
        /// Width and height of a paper size: inches for Letter, Legal and Tabloid, millimetres for
        /// A4 to B4 (ivxn tells the two groups apart). Custom gives negative infinity on both axes
        /// and any other value gives zero.
        /// </summary>
        public static global::Quaratia.SizeD Size(this Quaratia.Platform.PaperSize size)
        {
            switch (size)
            {
                case Quaratia.Platform.PaperSize.Letter:
                    return new global::Quaratia.SizeD(8.5, 11.0);
                case Quaratia.Platform.PaperSize.Legal:
                    return new global::Quaratia.SizeD(8.5, 14.0);
                case Quaratia.Platform.PaperSize.Tabloid:
                    return new global::Quaratia.SizeD(11.0, 17.0);
                case Quaratia.Platform.PaperSize.A4:
                    return new global::Quaratia.SizeD(210.0, 297.0);
                case Quaratia.Platform.PaperSize.A3:
                    return new global::Quaratia.SizeD(297.0, 420.0);
                case Quaratia.Platform.PaperSize.B5:
                    return new global::Quaratia.SizeD(176.0, 250.0);
                case Quaratia.Platform.PaperSize.B4:
                    return new global::Quaratia.SizeD(250.0, 353.0);
            }
            if (size == Quaratia.Platform.PaperSize.Custom)
            {
                return new global::Quaratia.SizeD(double.NegativeInfinity, double.NegativeInfinity);
            }
            return global::Quaratia.SizeD.Zero;
        }

        /// <summary>
        /// The resize cursor for a handle at the position: sides get the two-way arrows along their
        /// axis, corners the diagonal ones, and anything else the default cursor.
        /// </summary>
        public static bxT8.rxTa Cursor(this Quaratia.Platform.Position position)
        {
            switch (position)
            {
                case Quaratia.Platform.Position.Left:
                case Quaratia.Platform.Position.Right:
                    return bxT8.rxTa.mWbh();
                case Quaratia.Platform.Position.Top:
                case Quaratia.Platform.Position.Bottom:
                    return bxT8.rxTa.uWCL();
                case Quaratia.Platform.Position.TopLeft:
                case Quaratia.Platform.Position.BottomRight:
                    return bxT8.rxTa.xWCA();
                case Quaratia.Platform.Position.TopRight:
                case Quaratia.Platform.Position.BottomLeft:
                    return bxT8.rxTa.DWbw();
                default:
                    return bxT8.rxTa.Default;
            }
        }

        /// <summary>
        /// A solid brush of the disabled colour when the state is disabled, of the hover colour on
        /// mouse-over, and of the normal colour otherwise.
        /// </summary>
        public static yxAb.GxAR Qvik(this Quaratia.Platform.ButtonRenderState state, nxAg.NxAU normal, nxAg.NxAU hover, nxAg.NxAU disabled)
        {
            nxAg.NxAU color;
            if (Disabled(state))
            {
                color = disabled;
            }
            else if (MouseOver(state))
            {
                color = hover;
            }
            else
            {
                color = normal;
            }
            return new bxAi.MxAy(color);
        }
    }
}
