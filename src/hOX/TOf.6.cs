/*
 * Supplies fixed layout metrics and several drawing routines for controls. The metric members
 * return constants, some chosen by ControlSize; fqMm, GqMo and MqMK build on the checkbox size
 * from uqM9, so changing uqM9 also changes combobox, box and box-plus-label sizes. The drawing
 * methods take a surface of type lrbk.FrbA and pick their colors from the palette returned by
 * Uqam(). IqMx draws a short horizontal line with an arrow end, and OqMP draws a looked-up text
 * string. CqMW lays out and paints a button: highlight fill, image, text, then outline. mqMw
 * paints link text, and jqMM strokes a three-point polyline.
 */
#pragma warning disable RS0016
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using i5Q = l50.i5Q;
using NrK3 = lrVk;


namespace hOX {
	public abstract partial class TOf {

        /// <summary>
        /// Parameter a must be an lrbk.FrbA at runtime. The cast for the background fill sits
        /// outside the try block, so a wrong type throws there when e is true. The stroke also
        /// takes its bounds from d through qrxm.Irxp.
        /// </summary>
        static void IqMx(object a, ArrowStyle b, Direction c, DrxM.prxs d, bool e, bool f)
        {
            // The optional background is a rectangle over d with radius 2 in the primary border
            // color. It is filled before the stroke is drawn, so the line appears on top of it.
            if (e)
            {
                ((lrbk.FrbA)a).kFQ9(
                    Uqam().PrimaryBorderColor.mnQn(),
                    ShapeGeometry.ShapePath.Rectangle(d, 2, null, Quaratia.Platform.BoxModel.BorderBox, Position.All)
                );
            }

            var stroke = new drnJ.trno { kce4 = new qrxm.Irxp(d, 0), Uced = Quaratia.Platform.BoxModel.BorderBox };

            // Only the start of the line carries the arrow style b, and the far end has none.
            stroke.Icee().LineEnds = new Rrkv.frkh(b, ArrowStyle.None);

            bool direction_right = i5Q.Right(c);

            // The line starts just outside d: 6 units right of the point from vFWO() when pointing
            // right, otherwise 5 units left of the point from mFWP().
            var rightEdge = direction_right ? d.vFWO() + new irxv.srxh(6, 0) : d.mFWP() + new irxv.srxh(-5, 0);

            // Snapping Y to a half-pixel centers the 1-wide stroke on a single pixel row. For
            // example, 10.7 becomes 10.5.
            rightEdge.Y = Math.Floor(rightEdge.Y) + 0.5;

            // Styles for which GqlF(b) is true get a 16-unit line, and all others get 12.
            double lineLength = i5Q.GqlF(b) ? 16 : 12;

            // The line extends away from d. For example, pointing right with the anchor at x=106
            // and a length of 12 gives an endpoint at x=118, and pointing left gives 94.
            var rightEndpoint = rightEdge + new irxv.srxh(direction_right ? lineLength : -lineLength, 0);

            // The path runs to the anchor and back over the same two points. The return segment
            // has KnDi cleared.
            var path = new List<LrK2.ErKC>{
                new LrK2.ErKC(rightEndpoint, rightEdge, 0),
                new LrK2.ErKC(rightEdge, rightEndpoint, 1) { KnDi = false }
            };

            stroke.bceJ = new List<List<LrK2.ErKC>> { path };

            // The color choice depends only on f: the accent color when f is true, otherwise the
            // strong-contrast color. The width is 1 in both cases.
            stroke.ycek = new Rendering.Stroke(f ? Uqam().PrimaryUiAccentColor : Uqam().StrongContrastUiColor, 1);

            try
            {
                stroke.jcE2(0, true);
                stroke.xcEU((lrbk.FrbA)a);
            }
            catch (Exception)
            {
                // Drawing errors are swallowed, so the arrow is simply missing, unless debug
                // running is on, in which case they are rethrown.
                if (OXk.DebugSettings.RunDebug) throw;
            }
        }

        #region CalloutRectangle
        public double oqH9 => 20;
        public double tqHU => 20;
        public double mqHL => 104;
        public double sqHo() => 36;
        #endregion

        #region CalloutLine
        public double OqHf => 30;
        #endregion

        #region CheckBoxStyle
        public double tqHZ() => 26;
        public double cqHW() => 24;
        public double GqHM() => 20;
        /// <summary>
        /// Returns the checkbox size per control size: Small 24, Mini and Micro 20, RegularTall 30
        /// (shared with the callout line value), RegularDoubleTall 36, and 26 for everything else.
        /// </summary>
        public double uqM9(ControlSize a)
        {
            // Every case of the inner switch returns, including default, so this loop never runs a
            // second pass. The same holds for the other size methods built this way.
            for (;;)
            {
                switch (a)
                {
                    case ControlSize.Small:
                        return cqHW();

                    case ControlSize.Mini:
                    case ControlSize.Micro:
                        return GqHM();

                    case ControlSize.RegularTall:
                        return OqHf;

                    case ControlSize.RegularDoubleTall:
                        return sqHo();

                    default:
                        return tqHZ();
                }
            }
        }
        #endregion

        #region ComboboxRectangle
        public double sqHH => 26;
        /// <summary>
        /// Combobox height differs from the checkbox size only for Small, 26 instead of 24. Every
        /// other size defers to uqM9, so Mini gives 20 and RegularTall gives 30.
        /// </summary>
        public double fqMm(ControlSize a)
        {
            for (;;)
            {
                switch (a)
                {
                    case ControlSize.Small:
                        return sqHH;
                    default:
                        return uqM9(a);
                }
            }
        }
        #endregion

        #region HorizontalLine

        public double YqHD => 4;
        public double bqHv => 3;
        public double iqHB => 2;
        /// <summary>
        /// Horizontal line spacing is 6 for RegularTall and 17 for RegularDoubleTall. All other
        /// sizes get YqHD, which is 4.
        /// </summary>
        public double SqMU(ControlSize a)
        {
            for (;;)
            {
                switch (a)
                {
                    case ControlSize.RegularTall:
                        return 6;
                    case ControlSize.RegularDoubleTall:
                        return 17;
                    default:
                        return YqHD;
                }
            }
        }
        #endregion

        #region HorizontalLineSidebackground
        public double WqHN() => 7;
        public double bqHC() => 0;
        public double AqHt => 4;
        public double uqVr => 3;
        public double wqV7 => 2;
        /// <summary>
        /// Unlike SqMU, this also distinguishes RegularDoubleTallRegularFont, at 10, and Micro, at
        /// 3. Everything else falls back to AqHt.
        /// </summary>
        public double FqMQ(ControlSize a)
        {
            for (;;)
            {
                switch (a)
                {
                    case ControlSize.Micro:
                        return 3;
                    case ControlSize.RegularDoubleTall:
                        return 7;
                    case ControlSize.RegularDoubleTallRegularFont:
                        return 10;
                    default:
                        return AqHt;
                }
            }
        }
        #endregion

        #region link
        /// <summary>
        /// Both double-tall sizes give 15, and every other size gives 5.
        /// </summary>
        public double VqML(ControlSize a)
        {
            for (;;)
            {
                switch (a)
                {
                    case ControlSize.RegularDoubleTall:
                    case ControlSize.RegularDoubleTallRegularFont:
                        return 15;
                    default:
                        return 5;
                }
            }
        }

        /// <summary>
        /// Small and Mini give 10, the two double-tall sizes give 15, and the rest give 12.
        /// </summary>
        public double sqMh(ControlSize a)
        {
            for (;;)
            {
                switch (a)
                {
                    case ControlSize.Small:
                    case ControlSize.Mini:
                        return 10;
                    case ControlSize.RegularDoubleTall:
                    case ControlSize.RegularDoubleTallRegularFont:
                        return 15;
                    default:
                        return 12;
                }
            }
        }
        #endregion

        /// <summary>
        /// The box is a square of side uqM9(a), except RegularWide. For RegularWide, uqM9 hits its
        /// default of 26, so the box is 37 by 26.
        /// </summary>
        public xrnm.wrnp GqMo(ControlSize a)
        {
            var size = uqM9(a);

            if (a == ControlSize.RegularWide)
                return new xrnm.wrnp(37, size);

            return new xrnm.wrnp(size, size);
        }

        /// <summary>
        /// Width adds 2 plus the 13 from rqVO() to the box width, and the height stays the checkbox
        /// size. For example, Small gives 24+2+13=39 by 24, and RegularWide gives 52 by 26.
        /// </summary>
        public xrnm.wrnp MqMK(ControlSize a)
        {
            var box = GqMo(a);
            return new xrnm.wrnp(box.Width + 2 + rqVO(), uqM9(a));
        }

        public double rqVO() => 13;

        /// <summary>
        /// Only RegularDoubleTall gets 20; every other size, including
        /// RegularDoubleTallRegularFont, gets 7.
        /// </summary>
        public double tqMf(ControlSize a)
        {
            switch (a)
            {
                case ControlSize.RegularDoubleTall:
                    return 20;
                default:
                    return 7;
            }
        }

        public xrnm.wrnp XqVg => new xrnm.wrnp(8, 0);
        public xrnm.wrnp sqVY => new xrnm.wrnp(12, 0);

        /// <summary>
        /// The offset is 1 only for Mini and 0 for every other size.
        /// </summary>
        public double UqMT(ControlSize a)
        {
            return a == ControlSize.Mini ? 1 : 0;
        }

        public double XqVc() => 12;
        public double DqVE() => 4;
        public double pqV1() => 5;

        public static int xqVl() => 200;
        public static int xqVi() => 300;
        public static int VqVF() => 300;

        /// <summary>
        /// The result is capped at 300: whatever gFAs() reports, values above VqVF() are clipped.
        /// </summary>
        public static int xqMZ()
        {
            return Math.Min(B7o.O78.Information.gFAs(), VqVF());
        }

        public static int jqV5() => 25;
        public static int XqVJ() => 200;
        public static int jqVd() => 200;

        public NrVy.prKz aqVA() => new NrVy.prKz(0, 14, 0, 14);
        public NrVy.prKz UqVs() => new NrVy.prKz(0, 14, 0, 14);
        public NrVy.prKz bqV9() => new NrVy.prKz(0, 10, 0, 0);
        public NrVy.prKz rqVU() => new NrVy.prKz(0, 0, 0, 5);

        public double RqVL => 5;
        public double fqVo() => 15;
        public double YqVf() => 15;

        #region Shape (flow)

        /// <summary>
        /// The text color switches to strong contrast only when the state is selected and the
        /// context is Tab. The drawing rectangle comes from c via BcjX, using lFWF() minus the bqVM
        /// offset of (9, -5).
        /// </summary>
        public void OqMP(lrbk.FrbA a, ButtonRenderState b, DrxM.prxs c, ControlContext d)
        {
            var font_color = Uqam().PrimaryTextColor;

            if (i5Q.Selected(b) && d == ControlContext.Tab)
            {
                font_color = Uqam().StrongContrastTextColor;
            }

            a.FFQe(fraD.xraI.qESJ(81498), Current.EqHg(), font_color.mnQn(), c.BcjX(c.lFWF() - this.bqVM));
        }

        #endregion

        #region AxHeaderStyle
        public Quaratia.Platform.HeaderControlIndicatorType dqVZ() => Quaratia.Platform.HeaderControlIndicatorType.Triangle;

        /// <summary>
        /// Delegates to uqHr, so this returns whatever that member provides.
        /// </summary>
        public orKY.DrKi qqVW() => uqHr();
        #endregion

        #region AxStyles

        /// <summary>
        /// Flags o and p both enable the hover/selected fill, but only o adds the outline at the
        /// end. Parameter i chooses where the image sits relative to the text, and j is the gap
        /// between them. The image area is f.Size grown by g.
        /// </summary>
        public void CqMW(lrbk.FrbA a, ButtonRenderState b, string c, bool d, orKY.DrKi e, BrbP.Jrb4 f,
            xrnm.wrnp g, Position i, double j, irxv.srxh k, DrxM.prxs l, ControlSize m, ControlContext n, bool o,
            bool p, XrKJ.WrKo r, double s = 0, bool t = false, Func<PrKP.xrK4, PrKP.xrK4> v = null,
            Func<Rendering.Stroke, Rendering.Stroke> w = null)
        {

            var total_size = f.Size + g;

            // Both operands are plain bools, so the non-short-circuit | evaluates both and gives
            // the same result as ||.
            if (o | p)
            {
                if (i5Q.MouseOver(b) || i5Q.Selected(b))
                {
                    if (!i5Q.Disabled(b))
                    {
                        // The Panel context fills on hover or selection. Toggle fills only while
                        // hovered, so a selected but unhovered toggle gets no fill here.
                        if (n == ControlContext.Panel ||
                            (n == ControlContext.Toggle && i5Q.MouseOver(b) && !i5Q.Disabled(b)))
                        {
                            var hoverBorder = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                            hoverBorder.RoundedRectangle((zrxP.Erx4)l, 2, Position.All);
                            a.kFQ9(Uqam().ButtonMouseoverColor.mnQn(), hoverBorder);
                        }
                        else if (n == ControlContext.PanelExt)
                        {
                            var extBorder = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                            extBorder.RoundedRectangle((zrxP.Erx4)l, 2, Position.All);
                            a.kFQ9(Uqam().PanelExtBackColor.mnQn(), extBorder);
                        }
                    }
                }
            }

            // A selected PanelExt button is filled even when o and p are both false or the state
            // is disabled. The fill still happens before the image and text are drawn.
            if (n == ControlContext.PanelExt && i5Q.Selected(b))
            {
                var selectedBorder = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
                selectedBorder.RoundedRectangle((zrxP.Erx4)l, 2, Position.All);
                a.kFQ9(Uqam().PanelExtBackColor.mnQn(), selectedBorder);
            }

            DrxM.prxs imageRect;
            DrxM.prxs textRect;
            TextFormatting.TextFormat textFormat;
            // Splits l into image and text areas. For Left with l at x=0 and width 100, an image
            // width of 24 and j=4, the image covers 0 to 24 and the text starts at 28 with width
            // 72. The Right case places its text rectangle at the origin rather than at l.
            switch (i)
            {
                case Position.Left:
                    imageRect = new DrxM.prxs(l.Location, new xrnm.wrnp(total_size.Width, l.Height));
                    textRect = new DrxM.prxs(imageRect.Right + j, l.Y, l.Width - imageRect.Right - j, l.Height);
                    textFormat = TextFormatting.TextFormat.MiddleLeft();
                    break;

                case Position.Top:
                    imageRect = new DrxM.prxs(l.Location, new xrnm.wrnp(l.Width, total_size.Height));
                    var textLeft = new irxv.srxh(l.X, imageRect.Bottom + j);
                    textRect = new DrxM.prxs(textLeft, l.Width, l.Height - textLeft.Y);
                    textFormat = TextFormatting.TextFormat.TopCenter();
                    break;

                case Position.Right:
                    imageRect = new DrxM.prxs(new irxv.srxh(l.Right - total_size.Width, l.Y),
                        new xrnm.wrnp(total_size.Width, l.Height));
                    textRect = new DrxM.prxs(0, 0, l.Width - imageRect.Width - j, l.Height);
                    textFormat = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near,
                        Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None,
                        Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    {
                        HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Far,
                        VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                        Trimming = Quaratia.Platform.AxStringTrimming.Word
                    };
                    break;

                case Position.Bottom:
                    imageRect = new DrxM.prxs(new irxv.srxh(l.X, l.Height - total_size.Height),
                        new xrnm.wrnp(l.Width, total_size.Height));
                    textRect = new DrxM.prxs(l.Location, l.Width, l.Height - imageRect.Top - j);
                    textFormat = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near,
                        Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None,
                        Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    {
                        HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                        VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far,
                        Trimming = Quaratia.Platform.AxStringTrimming.Word
                    };
                    break;

                default:
                    // Any Position other than the four edges, such as a combined value, raises
                    // ArgumentOutOfRangeException before anything is drawn beyond the background.
                    throw new ArgumentOutOfRangeException(nameof(i));
            }

            // The descriptor passed to OqM3 carries the context, size, Button type, derived state,
            // bounds and an empty text, with t set through jqxY. OqM3 then draws image f into
            // imageRect using k and the optional color and stroke transforms v and w.
            var q = new g7i.Q7X();
            q.PqsL(n);
            q.nqsK(m);
            q.Pqsx(ControlType.Button);
            q.State = i5Q.gq3g(b);
            q.Jqsb(true);
            q.Iqsw(l);
            q.Text = "";
            q.jqxY(t);

            OqM3(0, b, imageRect, a, f, k, q, v, w);

            // Text is drawn only when Y2qf accepts c; otherwise the button ends with the image and
            // optional outline.
            if (hUM.aUs.Y2qf(c))
            {
                // When d is set, the text is styled as a link. In the WelcomeScreen context a
                // looked-up suffix is appended and the UnWP() font with the accent color is used.
                // Otherwise the gnWw() font is used with rq3G choosing the link mouseover color or
                // the disabled text color by state.
                if (d)
                {
                    if (n == ControlContext.WelcomeScreen)
                    {
                        a.FFQe((c + fraD.xraI.qESJ(392422)), e.UnWP(), Uqam().AccentColor.mnQn(), textRect, textFormat);
                    }
                    else
                    {
                        a.FFQe(c, e.gnWw(),
                            i5Q.rq3G(b, Uqam().LinkMouseoverColor, Uqam().LinkMouseoverColor,
                                Uqam().DisabledTextColor), textRect, textFormat);
                    }
                }
                else
                {
                    // Plain text uses color r, except in PanelExt, which uses the ext text color.
                    // A disabled state overrides either with the disabled text color.
                    PrKP.xrK4 textColor;
                    if (n != ControlContext.PanelExt)
                        textColor = r.mnQn();
                    else
                        textColor = Uqam().ExtTextColor.mnQn();

                    a.FFQe(c, e, (!i5Q.Disabled(b) ? textColor : Uqam().DisabledTextColor.mnQn()), textRect,
                        textFormat);
                }
            }

            // The outline is a 1-wide stroke around l with corner radius s, which defaults to 0.
            // It is drawn last, so it lies over the image and text.
            if (o)
            {
                var outline = new ShapeGeometry.ShapePath(1, Quaratia.Platform.BoxModel.BorderBox);
                outline.RoundedRectangle((zrxP.Erx4)l, s, Position.All);
                a.yF5q(Uqam().hqkw().cnQc(1), outline);
            }
        }

        /// <summary>
        /// Draws link text whose style depends on context f. AdaptiveRemove, WelcomeScreen,
        /// PanelExt and WelcomeScreenWarning each draw and return early. Every other context
        /// reaches the final draw, where underline mode g decides the font. Only the vertical
        /// alignment is taken from i.
        /// </summary>
        public void mqMw(lrbk.FrbA a, ButtonRenderState b, string c, orKY.DrKi d, DrxM.prxs e, ControlContext f,
            Quaratia.Platform.WindowlessControls.LinkUnderlineMode g, Quaratia.Platform.AxStringAlignment i)
        {
            var q = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near,
                Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
            {
                VerticalAlignment = i
            };

            if (f != ControlContext.AdaptiveRemove)
            {
                if (f == ControlContext.WelcomeScreen)
                {
                    a.FFQe((c + fraD.xraI.qESJ(392422)), d.UnWP(),
                        i5Q.cq3O(b, Uqam().AccentColor, Uqam().LinkMouseoverColor, Uqam().DisabledTextColor),
                        e, q);
                    return;
                }

                if (f == ControlContext.PanelExt)
                {
                    a.FFQe(c, d,
                        i5Q.cq3O(b, Uqam().AccentColor, Uqam().LinkMouseoverColor, Uqam().MediumTextColor), e,
                        q);
                    return;
                }

                if (f == ControlContext.WelcomeScreenWarning)
                {
                    a.FFQe(c, d.gnWw(),
                        i5Q.rq3G(b, Uqam().bq6z(), Uqam().Aqsj(), Uqam().PqsG()), e, q);
                    return;
                }
            }
            else
            {
                // In AdaptiveRemove the color stays medium text in every state. Only the font
                // changes, to gnWw() while the control is enabled and hovered.
                a.FFQe(c, !i5Q.Disabled(b) && i5Q.MouseOver(b) ? d.gnWw() : d,
                    Uqam().MediumTextColor.mnQn(), e, q);
                return;
            }

            // Because && binds tighter than ||, the plain font d is used when the mode is Never,
            // or when it is Mouseover and the control is disabled or not hovered. Any other case
            // uses gnWw(). For example, Mouseover while enabled and hovered gives gnWw().
            a.FFQe(c,
                g == Quaratia.Platform.WindowlessControls.LinkUnderlineMode.Mouseover &&
                    (i5Q.Disabled(b) || !i5Q.MouseOver(b)) ||
                    g == Quaratia.Platform.WindowlessControls.LinkUnderlineMode.Never
                    ? d
                    : d.gnWw(),
                i5Q.cq3O(b, Uqam().AccentColor, Uqam().LinkMouseoverColor, Uqam().MediumTextColor),
                e, q);
        }
        #endregion

        #region DrawText16EM
                  
        /// <summary>
        /// Subtracted from the rectangle point in OqMP, which moves its text 9 units left and 5
        /// down before BcjX rebuilds the rectangle.
        /// </summary>
        protected irxv.srxh bqVM => new irxv.srxh(9, -5);
        #endregion

        #region PinnedExTreeNodes



        /// <summary>
        /// Strokes a three-point polyline inside a square of side b.Width that is centered within
        /// b. An explicit d supplies the color; otherwise c picks primaryStyle or secondaryStyle.
        /// </summary>
        public void jqMM(lrbk.FrbA a, DrxM.prxs b, bool c, GrVi.drVX d = null)
        {
            // The unit is one fourteenth of the width, and the stroke width is three units. For
            // example, a width of 14 gives a unit of 1 and a stroke of 3. The points are then
            // (x+3, center Y), (center X-1, bottom-4) and (right-3, y+3).
            var dotSize = b.Width / 14;
            var dotLocation = dotSize * 3;

            var color = d == null ? (c ? primaryStyle : secondaryStyle) : d.Color;
            var dotStroke = new Rendering.Stroke(color, dotLocation);

            var dotRect = new DrxM.prxs(b.Location, b.Width, b.Width);
            dotRect = NrK3.hrVA.Center(dotRect, b);

            var center = dotRect.Center;
            var a2 = new irxv.srxh(dotRect.X + dotLocation, center.Y);
            var a3 = new irxv.srxh(center.X - dotSize, dotRect.Bottom - dotLocation - dotSize);
            var a4 = new irxv.srxh(dotRect.Right - dotLocation, dotRect.Y + dotLocation);

            a.qF5t(dotStroke, new irxv.srxh[] { a2, a3, a4 });
        }


        #endregion
    }
}
