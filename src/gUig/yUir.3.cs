/*
 * Draws parts of button-like controls and supplies the fixed sizes they are laid out with. eUia
 * draws a short horizontal arrow line beside a rectangle. The size methods map a ControlSize to
 * heights, paddings and font sizes, and several are built from others: FUi7 and MUiP start from
 * kUik, and jUi5 adds IU3b to MUiP. tUip draws a whole button in layers: state-dependent
 * background, then the icon through gUif, then the text, then an optional border, so each layer
 * paints over the earlier ones. gUif places and draws the icon, and recolours vector icons through
 * HUie and xUi0 for the duration of one draw.
 */
using System;
using System.Collections.Generic;

namespace gUig
{
    public abstract partial class yUir
    {
        /// <summary>
        /// Draws a line with an arrow end beside bounds. It starts 6 units right of NFNz() when
        /// direction points right, otherwise 5 units left of aFcr(). The optional highlight, a
        /// rounded rectangle of radius 2 over bounds, is drawn first so the line lies on top of it.
        /// </summary>
        private static void eUia(object canvas, Quaratia.Platform.ArrowStyle style, Quaratia.Platform.Direction direction, global::Geometry.Rect bounds, bool highlight, bool active)
        {
            if (highlight)
            {
                ((xAkU.PAk1)canvas).QFgk(zUBD().PrimaryBorderColor.pABp(), AAfl.ShapePath.CreateRoundedCornersRectangle(bounds, 2, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All));
            }
            var shape = new QMVN.oMVg();
            shape.wMIv = new FA45.EA4P(bounds, 0);
            shape.HMIn = Quaratia.Platform.BoxModel.BorderBox;
            // Only the first member of the pair gets the requested style; the second is None.
            shape.lMIY().LineEnds = new LinkStyles.ArrowPair(style, Quaratia.Platform.ArrowStyle.None);
            bool pointsRight = global::Quaratia.Platform.PlatformEnumExtensions.Right(direction);
            global::Quaratia.Geometry.Vector2D start = pointsRight ? bounds.NFNz() + new global::Quaratia.Geometry.Vector2D(6, 0) : bounds.aFcr() + new global::Quaratia.Geometry.Vector2D(-5, 0);
            // With the 1-unit pen set below, a Y on a half coordinate keeps the line within one
            // pixel row, e.g. 10.7 becomes 10.5.
            start.Y = Math.Floor(start.Y) + 0.5;
            // Worked case: pointing right with start X = 100, the end lands at X = 116 when
            // t1Rq(style) is true, else at X = 112; pointing left it lands at 84 or 88.
            double length = global::Quaratia.Platform.PlatformEnumExtensions.t1Rq(style) ? 16 : 12;
            global::Quaratia.Geometry.Vector2D end = start + new global::Quaratia.Geometry.Vector2D(pointsRight ? length : -length, 0);
            var points = new List<CAed.aAet> { new CAed.aAet(end, start, 0), new CAed.aAet(start, end, 1) { UA0e = false } };
            // The two points form the shape's only path.
            shape.BMIf = new List<List<CAed.aAet>> { points };
            // The pen is always 1 unit wide; only its colour depends on active.
            shape.LMIe = new AxShape.AxLinePen(active ? zUBD().PrimaryUiAccentColor : zUBD().StrongContrastUiColor, 1);
            // Any exception from hMVI or QMVe is swallowed, so the arrow is simply missing and the
            // caller goes on. The exception is rethrown only when DebugSettings.RunDebug is set.
            try
            {
                shape.hMVI(0, true);
                shape.QMVe((xAkU.PAk1)canvas);
            }
            catch (Exception)
            {
                if (DebugTools.DebugSettings.RunDebug)
                    throw;
            }
        }

        /// <summary>
        /// Fixed sizes that do not depend on ControlSize. kUik returns the last five: cUY5 for
        /// RegularDoubleTall, FUY8 for RegularTall, QUY2 as default, JUYz for Small and BU3r for
        /// Mini and Micro.
        /// </summary>
        public double pUY7() { return 20; }
        public double vUYC() { return 20; }
        public double wUY6() { return 104; }
        public double cUY5() { return 36; }
        public double FUY8() { return 30; }
        public double QUY2() { return 26; }
        public double JUYz() { return 24; }
        public double BU3r() { return 20; }

        /// <summary>
        /// Control height per size. Mini and Micro share 20, Small is 24, RegularTall 30, RegularDoubleTall 36, and
        /// any other size falls back to 26.
        /// </summary>
        public double kUik(Quaratia.Platform.ControlSize a)
        {
            switch (a)
            {
                case Quaratia.Platform.ControlSize.Small:
                    return JUYz();
                case Quaratia.Platform.ControlSize.Mini:
                case Quaratia.Platform.ControlSize.Micro:
                    return BU3r();
                case Quaratia.Platform.ControlSize.RegularTall:
                    return FUY8();
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    return cUY5();
                default:
                    return QUY2();
            }
        }

        public double gU3N() { return 26; }

        /// <summary>
        /// Differs from kUik only for Small, which gets gU3N (26) instead of 24. Mini still gives
        /// 20 and RegularTall gives 30.
        /// </summary>
        public double FUi7(Quaratia.Platform.ControlSize a)
        {
            return (a == Quaratia.Platform.ControlSize.Small ? gU3N() : kUik(a));
        }

        /// <summary>
        /// jU3V is the value HUiD returns for sizes other than RegularTall and RegularDoubleTall.
        /// </summary>
        public double jU3V() { return 4; }
        public double YU3y() { return 3; }
        public double yU3U() { return 2; }

        /// <summary>
        /// Gives 6 for RegularTall and 17 for RegularDoubleTall; every other size gets jU3V, so 4.
        /// </summary>
        public double HUiD(Quaratia.Platform.ControlSize a)
        {
            switch (a)
            {
                case Quaratia.Platform.ControlSize.RegularTall:
                    return 6;
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    return 17;
                default:
                    return jU3V();
            }
        }

        /// <summary>
        /// VU3F is the default that YUiC returns.
        /// </summary>
        public double lU3A() { return 7; }
        public double EU3q() { return 0; }
        public double VU3F() { return 4; }
        public double XU39() { return 3; }
        public double BU3T() { return 2; }

        /// <summary>
        /// Micro gives 3, RegularDoubleTallRegularFont 10, RegularDoubleTall 7; any other size gets
        /// VU3F, 4.
        /// </summary>
        public double YUiC(Quaratia.Platform.ControlSize a)
        {
            switch (a)
            {
                case Quaratia.Platform.ControlSize.Micro:
                    return 3;
                case Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont:
                    return 10;
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    return 7;
                default:
                    return VU3F();
            }
        }

        /// <summary>
        /// 15 for RegularDoubleTall and RegularDoubleTallRegularFont, 5 for every other size.
        /// </summary>
        public double qUiR(Quaratia.Platform.ControlSize a)
        {
            return ((a == Quaratia.Platform.ControlSize.RegularDoubleTall || a == Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont) ? 15 : 5);
        }

        /// <summary>
        /// Font size per control size: 10 for Small and Mini, 15 for RegularDoubleTallRegularFont and RegularDoubleTall, 12
        /// otherwise.
        /// </summary>
        public double iUi6(Quaratia.Platform.ControlSize a)
        {
            switch (a)
            {
                case Quaratia.Platform.ControlSize.Small:
                case Quaratia.Platform.ControlSize.Mini:
                    return 10;
                case Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont:
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    return 15;
                default:
                    return 12;
            }
        }

        /// <summary>
        /// Square with kUik's height as its side, except RegularWide, which is 37 wide. kUik has no
        /// RegularWide case, so that size comes out 37 by 26.
        /// </summary>
        public global::Geometry.Size2D MUiP(Quaratia.Platform.ControlSize a)
        {
            double side = kUik(a);
            
            return a switch
            {
                Quaratia.Platform.ControlSize.RegularWide => new global::Geometry.Size2D(37, side),
                _ => new global::Geometry.Size2D(side, side)
            };
        }

        /// <summary>
        /// Width is MUiP's width plus 2 plus IU3b (13); height is kUik. For example, Small gives 24
        /// + 2 + 13 = 39 by 24, and RegularWide gives 37 + 2 + 13 = 52 by 26.
        /// </summary>
        public global::Geometry.Size2D jUi5(Quaratia.Platform.ControlSize a)
        {
            global::Geometry.Size2D size = MUiP(a);
            return new global::Geometry.Size2D(size.Width + 2 + IU3b(), kUik(a));
        }

        public double IU3b() { return 13; }
        /// <summary>
        /// Every branch except RegularDoubleTall yields 7; RegularDoubleTall yields 20.
        /// </summary>
        public double zUi4(Quaratia.Platform.ControlSize a)
        {
            return (a == Quaratia.Platform.ControlSize.Small) ? 7 : ((a == Quaratia.Platform.ControlSize.Mini) ? 7 : ((a == Quaratia.Platform.ControlSize.RegularDoubleTall) ? 20 : 7));
        }

        public global::Geometry.Size2D NU3B() { return new global::Geometry.Size2D(8, 0); }
        public global::Geometry.Size2D TU33() { return new global::Geometry.Size2D(12, 0); }

        /// <summary>
        /// 1 for Mini and 0 for every other size.
        /// </summary>
        public double rUi8(Quaratia.Platform.ControlSize a)
        {
            return (a == Quaratia.Platform.ControlSize.Mini ? 1 : 0);
        }

        public double iU3E() { return 12; }
        public double NU3t() { return 4; }
        public double bU3m() { return 5; }
        public static int NU3o() { return 200; }
        public static int SU3f() { return 300; }
        public static int yU3n() { return 300; }
        /// <summary>
        /// Never exceeds yU3n's 300, even when lLJm() is larger.
        /// </summary>
        public static int DUiJ() { return Math.Min(B12G.C123.Information.lLJm(), (yU3n())); }
        public static int AU30() { return 25; }
        public static int kU3X() { return 200; }
        public static int gU3S() { return 200; }

        public BAW8.BoundingBox vU3K() { return new BAW8.BoundingBox(0, 14, 0, 14); }
        public BAW8.BoundingBox XU3a() { return new BAW8.BoundingBox(0, 14, 0, 10); }
        public BAW8.BoundingBox oU37() { return new BAW8.BoundingBox(0, 10, 0, 0); }
        public BAW8.BoundingBox mU3C() { return new BAW8.BoundingBox(0, 0, 0, 5); }

        public double IU36() { return 5; }
        public double sU35() { return 15; }
        public double UU38() { return 15; }

        public Quaratia.Platform.HeaderControlIndicatorType rU32() { return Quaratia.Platform.HeaderControlIndicatorType.Triangle; }

        /// <summary>
        /// Returns whatever iUY9 returns.
        /// </summary>
        public FontServices.FontSpec YU3z() { return iUY9(); }
        
        /// <summary>
        /// xUi2 subtracts this offset from the point c.lFNJ() gives, so its text sits 9 units
        /// before that point and 5 units after it on Y.
        /// </summary>
        protected global::Quaratia.Geometry.Vector2D OUGr() { return new global::Quaratia.Geometry.Vector2D(9, -5); }

        /// <summary>
        /// Draws a fixed resource string with Current.TUYB() at a point derived from c and OUGr. A
        /// selected button in a Tab context uses StrongContrastTextColor; every other case uses
        /// PrimaryTextColor.
        /// </summary>
        public void xUi2(xAkU.PAk1 a, Quaratia.Platform.ButtonRenderState b, global::Geometry.Rect c, Quaratia.Platform.ControlContext d)
        {
            bool selected = global::Quaratia.Platform.PlatformEnumExtensions.Selected(b);
            KABK.fABu textColor = ((d == Quaratia.Platform.ControlContext.Tab && selected) ? zUBD().StrongContrastTextColor : zUBD().PrimaryTextColor);
            a.PFgp(lLQ0.ELQe.ULf1(80970), Current.TUYB(), textColor.pABp(), c.YA50(c.lFNJ() - OUGr()));
        }
        
        /// <summary>
        /// Draws one button in a fixed order: background fill, icon, text, border. Each later layer
        /// paints over the ones before it, and the icon and text rectangles are cut from l
        /// according to i.
        /// </summary>
        public void tUip(xAkU.PAk1 a, Quaratia.Platform.ButtonRenderState b, string c, bool d, FontServices.FontSpec e, EAkj.xAkT f, global::Geometry.Size2D g, Quaratia.Platform.Position i, double j, global::Quaratia.Geometry.Vector2D k, global::Geometry.Rect l, Quaratia.Platform.ControlSize m, Quaratia.Platform.ControlContext n, bool o, bool p, KABK.fABu r, double s, KABK.fABu? t = null, KABK.fABu? v = null, KABK.fABu? w = null, KABK.fABu? x = null, bool y = false, Func<uABq.BrushBase, uABq.BrushBase> z = null, Func<AxShape.AxLinePen, AxShape.AxLinePen> ae = null, global::Geometry.Size2D? ak = null)
        {
            global::Geometry.Rect iconBounds;
            global::Geometry.Rect textBounds;
            EAnD.cAn7 textFormat;
            // ak wins when given; otherwise the icon's own size is grown by g, e.g. 16x16 plus 4x4
            // gives a 20x20 icon slot.
            global::Geometry.Size2D iconSize = ak ?? (f.Size + g);
            // A state fill needs o or p, a hovered or selected state, and an enabled button. Panel
            // always fills, with v or ButtonMouseoverColor. Toggle fills only while the mouse is
            // over it, not when it is merely selected. PanelExt uses UUNh, and other contexts draw
            // nothing here. Otherwise, t alone is used as a base fill when o is set and the button
            // is enabled.
            if ((o || p) && (global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(b) || global::Quaratia.Platform.PlatformEnumExtensions.Selected(b)) && !global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b))
            {
                if (n == Quaratia.Platform.ControlContext.Panel || (n == Quaratia.Platform.ControlContext.Toggle && global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(b) && !global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b)))
                {
                    AAfl.ShapePath hoverFill = new AAfl.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                    hoverFill.AddRoundedRectangle(l, s, Quaratia.Platform.Position.All);
                    a.QFgk((v ?? zUBD().ButtonMouseoverColor).pABp(), hoverFill);
                }
                else if (n == Quaratia.Platform.ControlContext.PanelExt)
                {
                    AAfl.ShapePath extFill = new AAfl.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                    extFill.AddRoundedRectangle(l, s, Quaratia.Platform.Position.All);
                    a.QFgk(zUBD().UUNh().pABp(), extFill);
                }
            }
            else if (o && !global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b) && t != null)
            {
                a.QFgk(t.Value.pABp(), AAfl.ShapePath.CreateRoundedCornersRectangle(l, s, new BAW8.BoundingBox(0), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All));
            }
            // This PanelExt fill for a selected state does not depend on o, p or the disabled
            // flag.
            if (n == Quaratia.Platform.ControlContext.PanelExt && global::Quaratia.Platform.PlatformEnumExtensions.Selected(b))
            {
                AAfl.ShapePath selectedFill = new AAfl.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                selectedFill.AddRoundedRectangle(l, s, Quaratia.Platform.Position.All);
                a.QFgk(zUBD().UUNh().pABp(), selectedFill);
            }
            EAnD.cAn7 format;
            // The icon takes a column (Left, Right) or band (Top, Bottom) as wide or tall as
            // iconSize, and the text gets what remains minus the gap j. With l at the origin, 100
            // wide, a 20-wide icon and j = 4, Left puts the text at X = 24 and 76 wide. Right and
            // Bottom build their own word-trimming formats: Right aligns text far and vertically
            // centred, Bottom centres it horizontally and aligns it far vertically.
            switch (i)
            {
                case Quaratia.Platform.Position.Left:
                    iconBounds = new global::Geometry.Rect(l.Location, new global::Geometry.Size2D(iconSize.Width, l.Height));
                    textBounds = new global::Geometry.Rect(iconBounds.Right + j, l.Y, l.Width - iconBounds.Right - j, l.Height);
                    textFormat = EAnD.cAn7.TAnP();
                    break;
                case Quaratia.Platform.Position.Top:
                    iconBounds = new global::Geometry.Rect(l.Location, new global::Geometry.Size2D(l.Width, iconSize.Height));
                    global::Quaratia.Geometry.Vector2D textOrigin = new global::Quaratia.Geometry.Vector2D(l.X, iconBounds.Bottom + j);
                    textBounds = new global::Geometry.Rect(textOrigin, l.Width, l.Height - textOrigin.Y);
                    textFormat = EAnD.cAn7.wAnR();
                    break;
                case Quaratia.Platform.Position.Right:
                    iconBounds = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(l.Right - iconSize.Width, l.Y), new global::Geometry.Size2D(iconSize.Width, l.Height));
                    textBounds = new global::Geometry.Rect(0, 0, l.Width - iconBounds.Width - j, l.Height);
                    format = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                    format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Far;
                    format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                    format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                    textFormat = format;
                    break;
                case Quaratia.Platform.Position.Bottom:
                    iconBounds = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(l.X, l.Height - iconSize.Height), new global::Geometry.Size2D(l.Width, iconSize.Height));
                    textBounds = new global::Geometry.Rect(l.Location, l.Width, l.Height - iconBounds.Top - j);
                    format = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                    format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                    format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far;
                    format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                    textFormat = format;
                    break;
                default: throw new ArgumentOutOfRangeException(nameof(i));
            }
            // These settings reach gUif as g. There sUV5 is checked for the Toolbar context, and
            // sUIH decides whether a vector icon is recoloured.
            AUV7.yUVk settings = new AUV7.yUVk();
            settings.sUV4(n);
            settings.UUV2(m);
            settings.oUVC(Quaratia.Platform.ControlType.Button);
            settings.State = global::Quaratia.Platform.PlatformEnumExtensions.L15r(b);
            settings.FUIq(true);
            settings.CUIN(l);
            settings.Text = "";
            settings.mUIw(y);
            AUV7.yUVk renderContext = settings;
            // The first argument is 0, so no arrow column is taken off the icon rectangle before
            // centring.
            gUif(0, b, iconBounds, a, f, k, renderContext, z, ae, ak);
            // Text is drawn only when c is not null or empty. When d is set, a WelcomeScreen
            // context appends a resource string and uses GAo7 with bUgK. Other contexts use iAoC
            // with a colour picked by t1Pp from the state. Without d, a disabled state uses
            // DisabledTextColor, PanelExt uses ExtTextColor, and anything else uses r.
            if (EVXj.StringExtensions.IsNotNullOrEmpty(c))
            {
                if (d)
                {
                    if (n == Quaratia.Platform.ControlContext.WelcomeScreen)
                    {
                        a.PFgp(string.Concat(c, lLQ0.ELQe.ULf1(400930)), e.GAo7(), zUBD().bUgK().pABp(), textBounds, textFormat);
                    }
                    else
                    {
                        a.PFgp(c, e.iAoC(), global::Quaratia.Platform.PlatformEnumExtensions.t1Pp(b, zUBD().LinkMouseoverColor, zUBD().LinkMouseoverColor, zUBD().DisabledTextColor), textBounds, textFormat);
                    }
                }
                else
                {
                    uABq.BrushBase textColor = (n == Quaratia.Platform.ControlContext.PanelExt ? zUBD().ExtTextColor.pABp() : r.pABp());
                    a.PFgp(c, e, (global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b) ? zUBD().DisabledTextColor.pABp() : textColor), textBounds, textFormat);
                }
            }
            // Border colour: VUgg when disabled, x under the mouse, w otherwise. A null x or w
            // falls back to VUgp, and the pen is 1 unit wide.
            if (o)
            {
                KABK.fABu? borderColor = ((!global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b)) ? (global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(b) ? x : w) : zUBD().VUgg());
                AAfl.ShapePath border = new AAfl.ShapePath(1, Quaratia.Platform.BoxModel.BorderBox);
                border.AddRoundedRectangle(l, s, Quaratia.Platform.Position.All);
                a.nFgu((borderColor ?? zUBD().VUgp()).VABz(1), border);
            }
        }

        /// <summary>
        /// Draws the icon of a button centred in b less the arrow column a on the right, snapped
        /// down to whole pixels and moved by f. Disabled icons are drawn at 0.2 opacity, toolbar
        /// icons under the mouse at 0.8 (bitmaps only when not selected). A vector icon is
        /// recoloured with h and i (or HUie and xUi0 when they are null) unless the control is in
        /// its pressed look; its own transforms are put back after the draw.
        /// </summary>
        private void gUif(double a, Quaratia.Platform.ButtonRenderState b, global::Geometry.Rect c, xAkU.PAk1 d, EAkj.xAkT e, global::Quaratia.Geometry.Vector2D f, AUV7.yUVk g, Func<uABq.BrushBase, uABq.BrushBase> h, Func<AxShape.AxLinePen, AxShape.AxLinePen> i, global::Geometry.Size2D? j = null)
        {
            if (e == null)
            {
                return;
            }
            // The icon, sized j or else e.Size, is centred in c narrowed by a and then shifted by
            // f. For example, with c at the origin 40x24, a = 0 and a 16x16 icon, it is placed
            // around (12, 4) before Sanitize.
            global::Geometry.Rect target = (eAZd.PAZt.Center(j ?? e.Size, c - new global::Geometry.Size2D(a, 0d)) + f).Sanitize();
            SAQD.sAQ7 vector = e as SAQD.sAQ7;
            if (vector != null)
            {
                // NaN is passed unchanged to iAZm when neither the disabled case nor the
                // toolbar-hover case applies.
                double opacity = double.NaN;
                if (global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b))
                {
                    opacity = 0.2;
                }
                else if (g.sUV5() == Quaratia.Platform.ControlContext.Toolbar && global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(b))
                {
                    opacity = 0.8;
                }
                // The brush and pen transforms are set on the icon object itself, so without
                // restoring them later draws of the same object would keep this state's
                // recolouring.
                Func<uABq.BrushBase, uABq.BrushBase> previousBrush = vector.aAfb();
                Func<AxShape.AxLinePen, AxShape.AxLinePen> previousPen = vector.zAfY();
                if (!g.sUIH())
                {
                    vector.oAfi(h ?? (brush => HUie(brush, b, null)));
                    vector.iAf3(i ?? (pen => xUi0(pen, b, null)));
                }
                // The scope from iAZm ends right after TAfs, before the saved transforms are put
                // back.
                using (eAZd.PAZt.iAZm(d, target.Location, opacity))
                {
                    vector.TAfs(d, target.Size);
                }
                vector.oAfi(previousBrush);
                vector.iAf3(previousPen);
            }
            else if (global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b))
            {
                d.bFg8(e, target, 0.2);
            }
            else if (g.sUV5() == Quaratia.Platform.ControlContext.Toolbar && global::Quaratia.Platform.PlatformEnumExtensions.MouseOver(b) && !global::Quaratia.Platform.PlatformEnumExtensions.Selected(b))
            {
                d.bFg8(e, target, 0.8);
            }
            else
            {
                d.bFg8(e, target);
            }
        }

        /// <summary>
        /// Icon brush for a button state: a selected, enabled button draws the scheme's
        /// replacement (kUGS) of a solid colour that has one; otherwise c is applied, or without c
        /// the colour the scheme draws in its place (HUrZ).
        /// </summary>
        private static uABq.BrushBase HUie(uABq.BrushBase a, Quaratia.Platform.ButtonRenderState b, Func<uABq.BrushBase, uABq.BrushBase> c)
        {
            // The selected-state replacement applies only to solid ColorBrush instances whose
            // colour is a key in kUGS(); gradients or other brushes skip it.
            oABs.ColorBrush solid = a as oABs.ColorBrush;
            if (solid != null && global::Quaratia.Platform.PlatformEnumExtensions.Selected(b) && !global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b) && kUGS().ContainsKey(solid.Color))
            {
                return kUGS()[solid.Color].pABp();
            }
            // gUif's default lambdas pass null for c, so on that path any brush not replaced above
            // goes through HUrZ with a.Color.
            return c == null ? zUBD().HUrZ(a.Color).pABp() : c(a);
        }

        /// <summary>Pen counterpart of HUie; every pen it makes is 1 unit wide.</summary>
        private static AxShape.AxLinePen xUi0(AxShape.AxLinePen a, Quaratia.Platform.ButtonRenderState b, Func<AxShape.AxLinePen, AxShape.AxLinePen> c)
        {
            // The replacement is chosen from the pen's brush colour, with the same conditions HUie
            // uses for brushes.
            oABs.ColorBrush solid = a.Brush() as oABs.ColorBrush;
            if (solid != null && global::Quaratia.Platform.PlatformEnumExtensions.Selected(b) && !global::Quaratia.Platform.PlatformEnumExtensions.Disabled(b) && kUGS().ContainsKey(solid.Color))
            {
                return kUGS()[solid.Color].VABz(1d);
            }
            // As in HUie, a null c sends the pen's colour through HUrZ; a given c receives the
            // original pen unchanged.
            return c == null ? zUBD().HUrZ(a.Color).VABz(1d) : c(a);
        }
    }
}
