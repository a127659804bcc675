/*
 * Paints small control visuals onto a drawing context: rounded check boxes with an optional check
 * mark, square boxes with an optional inner fill, direction triangles, a tab-shaped block, header
 * text with an optional badge and indicator, bordered panels and rounded fills. Colors all come
 * from avcn(), chosen by the control's state or context. Kvca and Evcg save the context first and
 * restore it last, and draw their inner marks through private helpers in between. nvc1 calls Evck
 * for its triangle indicator.
 */
using System;
using Quaratia;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using G2e;
using Ix7j;
using vxqL = global::Geometry.Vector2D;
using WvJ;

namespace norratra
{
    public abstract partial class HtN
    {
        /// <summary>
        /// Builds one rounded path from the control bounds, fills it, then strokes the same path,
        /// so the border is drawn over the fill edge.
        /// </summary>
        public static void Kvca(object a, object b)
        {
            var saved = ((jx7C)a).Save();
            // Insets the bounds by one unit on each side and rounds the corners with radius 2.
            var shape = rxAc.PathData.FromRoundedCorners(((yvk)b).tvZw() + new gxqi.Qxqy(1.0, 1.0, -1.0, -1.0), 2.0, null, BoxModel.BorderBox, Position.All);
            var state = ((yvk)b).State;
            // The first state check overrides the rest, and the WelcomeScreen context takes the
            // same color as the other two state checks.
            var borderColor = state.Uvix()
                ? avcn().AvER()
                : (state.bviR() || state.Rvig() || ((yvk)b).qvlY() == ControlContext.WelcomeScreen ? avcn().LvEu() : avcn().TvE4());
            var pen = new global::Strokes.StrokePen(borderColor, 1.0);
            nxAg.NxAU fillColor;
            // Outside WelcomeScreen, the fill is transparent unless state.bviR() is true, so only
            // the border shows.
            if(state.bviR())
                fillColor = state.Uvix() ? avcn().AvER() : avcn().LvEu();
            else if(((yvk)b).qvlY() == ControlContext.WelcomeScreen)
                fillColor = avcn().WelcomeScreenBackgroundColor;
            else
                fillColor = avcn().TRANSPARENT_COLOR;
            ((jx7C)a).gCy3(fillColor.Pm7S(), shape);
            ((jx7C)a).tCyd(pen, shape);
            // The check mark is stroked after the box so it sits on top of the fill, and before
            // kCyG restores the saved state.
            if(state.bviR())
                zvci(a, b);
            ((jx7C)a).kCyG(saved);
        }
        /// <summary>
        /// Has no Save/Restore of its own and relies on Kvca's surrounding pair.
        /// </summary>
        private static void zvci(object a, object b)
        {
            var bounds = ((yvk)b).tvZw() + new gxqi.Qxqy(1.0, 1.0, -1.0, -1.0);
            var checkSize = new global::Quaratia.SizeD(9.0, 7.0);
            var pen = (((yvk)b).qvlY() == ControlContext.WelcomeScreen ? avcn().WelcomeScreenBackgroundColor : avcn().uCiP()).lm7n(1.0);
            // Centers a 9x7 mark in the inset bounds: for 14x14 inset bounds the offsets are 2.5
            // and 3.5.
            var offsetX = ((bounds.Width - checkSize.Width) / 2.0);
            var offsetY = ((bounds.Height - checkSize.Height) / 2.0);
            var checkRect = new gxqi.Qxqy(bounds.X + offsetX, bounds.Y + offsetY, checkSize);
            var shape = new rxAc.PathData((global::Quaratia.RectD?)null, BoxModel.BorderBox);
            shape.VmNu(new global::Quaratia.RectD(0.0));
            // Builds three points from checkRect with factors 0.5, 0.4 and 1.0, then joins them
            // with AddLines and strokes them without filling.
            var first = exQj.dxQC.hmr4(checkRect.wChI(), checkRect.LChf(), 0.5);
            var second = exQj.dxQC.hmr4(checkRect.LChf(), checkRect.QChL(), 0.4);
            var third = exQj.dxQC.hmr4(checkRect.wChI(), checkRect.dCh9(), 1.0);
            shape.AddLines(new vxqL[] {first, second, third}, 0.0);
            ((jx7C)a).tCyd(pen, shape);
        }
        /// <summary>
        /// Draws a square outline of side cvnr - 2 at one unit inside the bounds' location and
        /// fills an inner square when state.bviR() is true.
        /// </summary>
        public static void Evcg(object a, object b)
        {
            var saved = ((jx7C)a).Save();
            var state = ((yvk)b).State;
            var pen = (!state.Uvix() && (state.bviR() || state.Rvig()) ? avcn().LvEu() : avcn().TvE4()).lm7n(1.0);
            var bounds = ((yvk)b).tvZw();
            // With cvnr of 14 the outline is 12 square at offset 1, and dvcP's fill is 8 square at
            // offset 3, so a two-unit gap remains on each side.
            var rect = new gxqi.Qxqy(bounds.Location + 1.0, cvnr - 2.0);
            ((jx7C)a).BCyE(pen, rect);
            if(state.bviR())
                dvcP(a, b, state.Uvix());
            ((jx7C)a).kCyG(saved);
        }
        /// <summary>
        /// Picks the inner fill brush from the state and the flag c, then fills a square inset
        /// three units from the bounds' location.
        /// </summary>
        private static void dvcP(object a, object b, bool c)
        {
            yxAb.GxAR brush = avcn().uCiP().Pm7S();
            if(((yvk)b).State.bviR())
            {
                if(c)
                    brush = new bxAi.MxAy(avcn().HCiA());
                else
                    brush = avcn().LvEu().Pm7S();
            }
            var bounds = ((yvk)b).tvZw();
            var rect = new gxqi.Qxqy(bounds.Location + 3.0, cvnr - 6.0);
            ((jx7C)a).uCyb(brush, rect);
        }

        /// <summary>
        /// Fills a 4x6 triangle centered in b, using the highlight color only when the state checks
        /// on d allow it.
        /// </summary>
        public static void Evck(object a, gxqi.Qxqy b, bool c, ControlState d = ControlState.Normal)
        {
            // c turns the triangle by 90 degrees.
            var angle = c ? 90 : 0;
            var center = exQj.dxQC.Center(new global::Quaratia.SizeD(4.0, 6.0), b);
            var shape = new rxAc.PathData(0.0, BoxModel.BorderBox);
            shape.AddTriangle((nxqb.IPointQuad)center, angle, TurnDirection.Clockwise);
            var highlighted = !d.Uvix() && (d.bvii() || d.GviO() || d.Rvig());
            var color = highlighted ? avcn().gCiH() : avcn().hvIA();
            ((jx7C)a).gCy3(color.Pm7S(), shape);
        }
        /// <summary>
        /// Fills b minus its top row, plus a 6x1 strip on that top row, giving a tab at the
        /// top-left corner.
        /// </summary>
        public static void Pvc3(object a, gxqi.Qxqy b)
        {
            var body = new gxqi.Qxqy(b.Location.X, b.Location.Y + 1, b.Size.Width, b.Size.Height - 1);
            var tab = new gxqi.Qxqy(b.Location.X, b.Location.Y, 6, 1);
            var color = avcn().Lvlh();
            ((jx7C)a).tCym(color.Pm7S(), body);
            ((jx7C)a).tCym(color.Pm7S(), tab);
        }

        public double Ivn0() => 31;
        public double ivns() => 26;
        public double ivnW() => 0;
        public static double JvnJ() => 0;
        /// <summary>
        /// Draws header text, with an optional badge before it and an optional caret or triangle
        /// after it.
        /// </summary>
        public void nvc1(Ix7j.jx7C a, string b, gxqi.Qxqy c, bool d, HeaderControlIndicatorType e, double f, pxAF.gxAJ g, yxAb.GxAR i, string j = null, ControlState k = ControlState.Normal, Y2a.I2u l = null)
        {
            var format = new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None) { VerticalAlignment = AxStringAlignment.Center };
            double badgeWidth = 0;
            double badgeMargin = 0;
            // Draws the badge only for a non-empty j. It is 16 high and 9 wider than j's measured
            // text, and is centered vertically with a ceiling: for c.Height 26 it starts 5 below
            // c.Y.
            if(!string.IsNullOrEmpty(j))
            {
                double badgeHeight = 16;
                double badgeTextWidth = a.XCxp(j, g, 65000, true).Width;
                badgeWidth = badgeTextWidth + 9.0;
                badgeMargin = 5;
                var badgeRect = new gxqi.Qxqy(c.X + f, c.Y + global::Shared.Numerics.NumberExtensions.Ceiling((c.Height - badgeHeight) / 2), badgeWidth, badgeHeight);
                // Keeps the badge at least as wide as it is tall, so a short label still gets a
                // 16x16 shape.
                badgeRect.Width = Math.Max(badgeRect.Width, badgeRect.Height);
                var badgeShape = rxAc.PathData.FromRoundedCorners(badgeRect + new vxqL(0.0, 0.0), 0.0, null, BoxModel.BorderBox, Position.All);
                a.gCy3(avcn().WarningColor.Pm7S(), badgeShape);
                // Centers j horizontally with a ceiling: for text 7 wide the badge is 16 and the
                // offset is ceil(4.5) = 5.
                a.fCxL(j, g, avcn().StrongContrastTextColor.Pm7S(), badgeRect + new vxqL(Math.Ceiling((badgeWidth - badgeTextWidth) / 2), 0.0), new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Center, AxStringTrimming.None, AxStringFormatFlags.None));
            }
            // The 5-unit margin is added only when a badge was drawn, so with no badge the text
            // starts at c.X + f.
            badgeWidth = badgeWidth + badgeMargin;

            if(l != null)
                AppRuntime.AppHost.MeasureRichText(l, Quaratia.Platform.RichTextServices.LineHeightOptions.Default).TCSv(a, c + new vxqL(f, -1), AxStringAlignment.Center, false, AxStringTrimming.Word);
            else
                a.fCxL(b, g, i, new gxqi.Qxqy(c.X + badgeWidth + f, c.Y, c.Width - badgeWidth, c.Height), format);

            // The indicator is placed after the measured width of b, the badge width and f.
            if(e == HeaderControlIndicatorType.None)
                return;
            double textWidth = a.XCxp(b, g, 65000, true).Width;
            if(e == HeaderControlIndicatorType.Arrow)
            {
                var caret = d ? uvO.Hv0.caret_closed : uvO.Hv0.caret_open;
                var caretRect = new gxqi.Qxqy(c.X + textWidth + badgeWidth + f + 3, c.Y + ((c.Height - caret.Height) / 2), caret.Size);
                // The open caret is shifted 3 left and 1 up.
                if(!d)
                    caretRect = caretRect - new vxqL(3.0, 1.0);
                a.yCxI(caret, caretRect);
            }
            else if(e == HeaderControlIndicatorType.Triangle)
            {
                var triangleSize = new global::Quaratia.SizeD(10.0, 6.0);
                var triangleRect = new gxqi.Qxqy(c.X + textWidth + badgeWidth + f + 2, c.Y + ((c.Height - triangleSize.Height) / 2) + 1, triangleSize);
                // Passes !d, so the triangle is turned 90 degrees when d is false.
                Evck(a, triangleRect, !d, k);
            }
        }
        public int Avnq() => 38;
        public int ovnO() => 200;
        public int Vvnx() => 3;
        /// <summary>
        /// Returns a color with alpha a and three channel bytes filled by vvUx.NextBytes, so each
        /// call can give a different color.
        /// </summary>
        public static nxAg.NxAU CvcK(byte a = 60)
        {
            var channels = new byte[3];
            vvUx.NextBytes(channels);
            return nxAg.NxAU.zm78(a, channels[0], channels[1], channels[2]);
        }
        /// <summary>
        /// Fills b and draws its bottom, left and right borders but no top one. The -1 keeps each
        /// one-unit line inside b.
        /// </summary>
        public void IvcQ(Ix7j.jx7C a, gxqi.Qxqy b)
        {
            ((Ix7j.jx7C)a).tCym(avcn().PrimaryBackgroundColor.Pm7S(), b);
            var pen = new global::Strokes.StrokePen(avcn().PrimaryBorderColor, 1);

            ((jx7C)a).oCyy(pen, b.X, b.Bottom - 1, b.Right - 1, b.Bottom - 1);
            ((jx7C)a).oCyy(pen, b.X, b.Top, b.X, b.Bottom - 1);
            ((jx7C)a).oCyy(pen, b.Right - 1, b.Top, b.Right - 1, b.Bottom - 1);
        }
        public int Hvni() => 21;
        public int qvnP() => 21;
        public int Rvn3() => 0;
        public int rvnK() => 50;
        public int zvnG() => 300;
        public int VvnI() => 30;
        public int CvnZ() => 5;
        public global::Quaratia.SizeD lvnb() => new global::Quaratia.SizeD(14.0, 14.0);
        /// <summary>
        /// Fills and strokes a rounded rectangle with radius 3 + c. When d is true, both colors are
        /// fixed values and the fill has alpha 215; otherwise both come from avcn().
        /// </summary>
        public void mvcG(Ix7j.jx7C a, gxqi.Qxqy b, double c = 0d, bool d = false)
        {
            rxAc.PathData shape = new rxAc.PathData(1.0, BoxModel.BorderBox);
            shape.AddRoundedRectangle((nxqb.IPointQuad)b, 3 + c, Position.All);
            ((jx7C)a).gCy3(new bxAi.MxAy(d ? nxAg.NxAU.smFS().WithAlpha(215) : avcn().GvEZ()), shape);
            ((jx7C)a).tCyd((d ? nxAg.NxAU.gmHA() : avcn().PrimaryBackgroundColor).lm7n(1.0), shape);
        }
    }
}
