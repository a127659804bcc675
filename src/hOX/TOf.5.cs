/*
 * Paints small interface glyphs onto a canvas object that every method casts to lrbk.FrbA. dqM4
 * fills a rectangle with a background brush and then hands the cross drawing to NqMd. AqMk and
 * QqMA map the same set of name strings to icons from t7O.c77, where AqMk also positions and draws
 * the icon through XqMF. HqM6 strokes a rounded frame holding three horizontal lines, and it calls
 * AqMs to add a plus when asked.
 */
namespace hOX
{
        public abstract partial class TOf
        {
            /// <summary>
            /// Fills bounds first with a brush built from backgroundColor, then builds a Stroke
            /// from lineColor and lineWidth and passes it to NqMd. The fill comes first so the
            /// cross lines are drawn on top of it.
            /// </summary>
            public static void dqM4(object canvas, DrxM.prxs bounds, XrKJ.WrKo backgroundColor, XrKJ.WrKo lineColor, double lineWidth, NrVy.prKz inset)
            {
                FrKM.ErKs background = new FrKM.ErKs(backgroundColor);
                ((lrbk.FrbA)canvas).YFQo(background, bounds);
                Rendering.Stroke pen = new Rendering.Stroke(lineColor, lineWidth);
                TOf.NqMd(canvas, bounds, pen, inset);
            }

            /// <summary>
            /// Draws a horizontal and a vertical line through the middle of bounds, each shortened
            /// at its ends by the inset. The pen argument must be a Rendering.Stroke, because it is cast
            /// to one without a check.
            /// </summary>
            public static void NqMd(object canvas, DrxM.prxs bounds, object pen, NrVy.prKz inset)
            {
                // The line position is shifted by half the pen width. Widths other than exactly 1
                // get one extra unit added. For width 1 the offset is Cc7L() - 0.5. For width 3 it
                // is Cc7L() - 1.5 + 1 = Cc7L() - 0.5, so widths 1 and 3 land on the same line. For
                // width 2 it is Cc7L() - 1 + 1 = Cc7L().
                double width = ((Rendering.Stroke)pen).Width;
                // This is an exact double comparison, so a width such as 0.9999 takes the second
                // branch.
                if (width == 1d)
                {
                    ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.Left + (double)inset.Left, bounds.Cc7L() - width / 2d, bounds.Right - (double)inset.Right, bounds.Cc7L() - width / 2d);
                    ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.wc7U() - width / 2d, bounds.Top + (double)inset.Top, bounds.wc7U() - width / 2d, bounds.Bottom - (double)inset.Bottom);
                    return;
                }
                ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.Left + (double)inset.Left, bounds.Cc7L() - width / 2d + 1d, bounds.Right - (double)inset.Right, bounds.Cc7L() - width / 2d + 1d);
                ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.wc7U() - width / 2d + 1d, bounds.Top + (double)inset.Top, bounds.wc7U() - width / 2d + 1d, bounds.Bottom - (double)inset.Bottom);
            }

            /// <summary>
            /// Compares iconName against each string from fraD.xraI.qESJ in turn and draws the
            /// first match in the Default render state. A name that matches nothing draws nothing.
            /// The branches place the icon in different ways: at the wcj8 location, through wqa5,
            /// centred in bounds, through Dqay, or one unit below the location. The key list
            /// mirrors QqMA, so a new key must be added to both.
            /// </summary>
            public void AqMk(lrbk.FrbA canvas, DrxM.prxs bounds, string iconName)
            {
                DrxM.prxs location = bounds.wcj8(false);
                BrbP.Jrb4 icon;
                // The == operator on strings compares their values, ordinal and case-sensitive.
                if (iconName == fraD.xraI.qESJ(92402))
                {
                    icon = t7O.c77.kqf4();
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(13500) || iconName == fraD.xraI.qESJ(207158))
                {
                    icon = t7O.c77.page;
                    XqMF(canvas, icon, wqa5(icon.Size, bounds), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(64114) || iconName == fraD.xraI.qESJ(64086))
                {
                    icon = t7O.c77.folder;
                    // Builds a rectangle of the icon's size at the top-left of bounds, and Center
                    // moves it to the middle of bounds.
                    location = lrVk.hrVA.Center(new DrxM.prxs(bounds.Location, icon.Size), bounds);
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(392346))
                {
                    icon = t7O.c77.master_lock;
                    XqMF(canvas, icon, Dqay(icon.Size, location), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(51224))
                {
                    icon = t7O.c77.sitemap_flow_icon;
                    DrxM.prxs iconBounds = wqa5(icon.Size, bounds);
                    // Places the icon with wqa5, then passes the result through Vcjt(0) before
                    // drawing.
                    XqMF(canvas, icon, iconBounds.Vcjt(0), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(392382))
                {
                    icon = t7O.c77.master_breakaway;
                    location = lrVk.hrVA.Center(new DrxM.prxs(bounds.Location, icon.Size), bounds);
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(67426) || iconName == fraD.xraI.qESJ(2338))
                {
                    icon = t7O.c77.master_icon;
                    location = lrVk.hrVA.Center(new DrxM.prxs(bounds.Location, icon.Size), bounds);
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(16486))
                {
                    icon = t7O.c77.dynamic_panel_icon;
                    location = lrVk.hrVA.Center(new DrxM.prxs(bounds.Location, icon.Size), bounds);
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(18288))
                {
                    icon = t7O.c77.dynamic_panel_state;
                    location = lrVk.hrVA.Center(new DrxM.prxs(bounds.Location, icon.Size), bounds);
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(92918))
                {
                    icon = t7O.c77.interactions_12;
                    // Uses the wcj8 location lowered by one unit and sized to the icon.
                    XqMF(canvas, icon, new DrxM.prxs(location.X, location.Y + 1d, icon.Size), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(92794))
                {
                    icon = t7O.c77.case_12;
                    XqMF(canvas, icon, new DrxM.prxs(location.X, location.Y + 1d, icon.Size), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(67398))
                {
                    // QqMA has no entry for this key or the next one, so QqMA returns null for
                    // them even though AqMk draws them.
                    icon = t7O.c77.widgets_below;
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(67370))
                {
                    icon = t7O.c77.widgets_right;
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
            }

            /// <summary>
            /// Returns the icon for the same keys AqMk tests, except the last two AqMk branches,
            /// and returns null for any other name. The argument is cast to string, so a non-string
            /// argument throws InvalidCastException.
            /// </summary>
            public static BrbP.Jrb4 QqMA(object name)
            {
                string key = (string)name;
                if (key == fraD.xraI.qESJ(92402))
                {
                    return t7O.c77.kqf4();
                }
                if (key == fraD.xraI.qESJ(13500) || key == fraD.xraI.qESJ(207158))
                {
                    return t7O.c77.page;
                }
                if (key == fraD.xraI.qESJ(64114) || key == fraD.xraI.qESJ(64086))
                {
                    return t7O.c77.folder;
                }
                if (key == fraD.xraI.qESJ(392346))
                {
                    return t7O.c77.master_lock;
                }
                if (key == fraD.xraI.qESJ(51224))
                {
                    return t7O.c77.sitemap_flow_icon;
                }
                if (key == fraD.xraI.qESJ(392382))
                {
                    return t7O.c77.master_breakaway;
                }
                if (key == fraD.xraI.qESJ(67426) || key == fraD.xraI.qESJ(2338))
                {
                    return t7O.c77.master_icon;
                }
                if (key == fraD.xraI.qESJ(16486))
                {
                    return t7O.c77.dynamic_panel_icon;
                }
                if (key == fraD.xraI.qESJ(18288))
                {
                    return t7O.c77.dynamic_panel_state;
                }
                if (key == fraD.xraI.qESJ(92918))
                {
                    return t7O.c77.interactions_12;
                }
                if (key == fraD.xraI.qESJ(92794))
                {
                    return t7O.c77.case_12;
                }
                return null;
            }

            /// <summary>
            /// Draws the glyph anchored at the top-left of bounds rather than centred in it. The
            /// glyph is three horizontal lines inside a rounded frame, with an optional plus on
            /// top.
            /// </summary>
            private static void HqM6(object canvas, DrxM.prxs bounds, Quaratia.Platform.ControlSize size, double lineWidth, bool isHot, bool isPressed, bool drawPlus)
            {
                // The highlight colour from tqka is used when the control is hot or pressed, and
                // the strong-contrast colour is used otherwise.
                Rendering.Stroke pen = (isHot | isPressed)
                    ? new Rendering.Stroke(Uqam().tqka(), lineWidth)
                    : new Rendering.Stroke(Uqam().StrongContrastUiColor, lineWidth);
                // The glyph is 9 by 11 for ControlSize.Small and 12 by 14 for every other size.
                xrnm.wrnp glyphSize = size == Quaratia.Platform.ControlSize.Small
                    ? new xrnm.wrnp(9d, 11d)
                    : new xrnm.wrnp(12d, 14d);
                DrxM.prxs glyphBounds = new DrxM.prxs(new irxv.srxh(bounds.X, bounds.Y), glyphSize);
                // The three lines are spaced 2.5 apart. For Small with bounds at (0,0), the lines
                // sit at y = 3.5, 6 and 8.5. For other sizes they sit at y = 4, 6.5 and 9.
                double spacing = 2.5;
                double top = size != Quaratia.Platform.ControlSize.Small
                    ? glyphBounds.Y + 4d
                    : spacing + glyphBounds.Y + 1d;
                // Each line starts 3 units in from the left edge and ends 3 units in from the
                // right edge. For Small that gives x from 3 to 6, and for other sizes x from 3 to
                // 9.
                double left = glyphBounds.X + 3d;
                double right = left + (glyphSize.Width - 6d);

                // The frame path uses the border box and is given lineWidth through Snas before
                // the rounded rectangle with corner radius 1.5 is added. The path is then closed
                // so the stroke joins all the way around.
                ShapeGeometry.ShapePath frame = new ShapeGeometry.ShapePath((NrVy.prKz?)null, Quaratia.Platform.BoxModel.BorderBox);
                frame.Snas(new NrVy.prKz(lineWidth));
                frame.RoundedRectangle((zrxP.Erx4)glyphBounds, 1.5, Quaratia.Platform.Position.All);
                frame.ClosePath();

                ((lrbk.FrbA)canvas).dF52(pen, left, top, right, top);
                ((lrbk.FrbA)canvas).dF52(pen, left, top + spacing, right, top + spacing);
                ((lrbk.FrbA)canvas).dF52(pen, left, top + spacing * 2d, right, top + spacing * 2d);
                ((lrbk.FrbA)canvas).yF5q(pen, frame);
                // The plus is placed at the point YFWe gives for the glyph bounds, so it lands on
                // top of the lines already drawn.
                if (drawPlus)
                {
                    AqMs(canvas, glyphBounds.YFWe());
                }
            }

            /// <summary>
            /// Draws a plus with a 1-wide pen in the highlight colour. Each arm spans from -3 to +4
            /// around the centre, so both arms are 7 units long and reach one unit further on the
            /// positive side.
            /// </summary>
            private static void AqMs(object canvas, irxv.srxh center)
            {
                XrKJ.WrKo color = Uqam().tqka();
                Rendering.Stroke pen = color.cnQc(1d);
                double x = center.X;
                double y = center.Y;
                ((lrbk.FrbA)canvas).dF52(pen, x, y - 3d, x, y + 4d);
                ((lrbk.FrbA)canvas).dF52(pen, x - 3d, y, x + 4d, y);
            }
        }
}
