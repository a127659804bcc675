/*
 * Paints one custom-drawn control onto a graphics target in a single pass. It first reduces the
 * render state to four flags (enabled, mouse-over, pressed, selected). It can paint a plain button
 * background, then trims the bounds by the padding. It then switches on the draw type to paint an
 * icon, line, arrow end or labelled button shape. Every color comes from the theme object returned
 * by avcn(), and each case chooses among a few of its colors from the derived flags. Arrow ends go
 * to Pvec after a reverse lookup in pvnX or VvnA, and page, corner, icon, plus-mark and drop-down
 * work goes to the other helpers on this class.
 */
using System;

namespace norratra
{
    public abstract partial class HtN
    {
        /// <summary>
        /// Each parameter is read only by the cases that need it. lineWidth is used only by
        /// NameFilter and textOffset only by SplitButtonLeft. context changes AspectRatio, Login,
        /// AccountOption and WidgetDropDown, and controlSize changes Page, RoundedRect,
        /// PrimaryButton and WidgetDropDown. A draw type with no case draws nothing beyond the
        /// optional background.
        /// </summary>
        public void IveH(Ix7j.jx7C graphics, Quaratia.Platform.ButtonRenderState renderState, bool drawButton, Quaratia.Platform.WindowlessControls.CustomDrawType drawType, gxqi.Qxqy bounds, Quaratia.Platform.ControlSize controlSize, global::Quaratia.SizeD padding, string text, Quaratia.Platform.ControlContext context, int lineWidth, global::Quaratia.SizeD textOffset) {
            // The render state is converted once. Every flag below is read from this one value,
            // and it is also copied into the background and drop-down parameter objects, so they
            // see the same state as the shape.
            Quaratia.Platform.ControlState state = G2e.a2K.WviK(renderState);
            // enabled is the inverse of the Uvix flag. The mouse-over and pressed flags below are
            // forced off whenever it is false.
            bool enabled = !G2e.a2K.Uvix(state);
            bool hovered = G2e.a2K.GviO(state);
            // Mouse-over is the exclusive-or of hovered and the bvii flag, and only when enabled.
            // Hovered alone or bvii alone gives true, but both together give false, so that
            // combination falls through to pressed instead.
            bool drawMouseOver = !enabled ? false : (hovered ^ G2e.a2K.bvii(state));
            // pressed is bvii only when enabled and not drawn as mouse-over. Because mouse-over is
            // hovered XOR bvii, this works out to true only when enabled, hovered and bvii are all
            // set, so pressed and drawMouseOver are never both true.
            bool pressed = enabled && !drawMouseOver ? G2e.a2K.bvii(state) : false;
            // Selection is read without checking enabled, so a disabled control can still pick its
            // selected icon or color in the cases that use this flag.
            bool drawSelected = G2e.a2K.bviR(state);
            // The background is a standard Form-context Button painted with the full bounds before
            // any padding is applied. It is drawn before the switch so the custom shape lands on
            // top of it.
            if (drawButton) {
                WvJ.yvk buttonParams = new WvJ.yvk();
                buttonParams.pvl6(Quaratia.Platform.ControlContext.Form);
                buttonParams.MvlN(Quaratia.Platform.ControlType.Button);
                buttonParams.State = state;
                buttonParams.KvZt(bounds);
                // The background gets an empty label because the cases below draw their own text.
                // With a label here it would be painted twice.
                buttonParams.Text = "";
                buttonParams.IvZq(false);
                vveQ(graphics, buttonParams);
            }
            // Padding is subtracted on both sides after the background is drawn, so it shrinks
            // only the custom shape. For example, bounds (0,0,40,20) with padding (4,2) become
            // (4,2,32,16).
            if (!padding.IsEmpty())
                bounds = new gxqi.Qxqy(bounds.X + padding.Width, bounds.Y + padding.Height, bounds.Width - 2 * padding.Width, bounds.Height - 2 * padding.Height);
            switch (drawType) {
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AspectRatio: {
                        // The locked or unlocked ratio image follows the selected flag. It is
                        // recolored through tmej with a fill of the primary text color before it
                        // is drawn.
                        PxAo.FxAY ratioIcon = drawSelected ? (PxAo.FxAY)uvO.Hv0.lock_ratio : (PxAo.FxAY)uvO.Hv0.unlock_ratio;
                        ratioIcon.tmej(p => new bxAi.MxAy(avcn().PrimaryTextColor));
                        // Bounds take the image's own size, so it is drawn at natural size and not
                        // stretched. The location is then nudged by (2,5) in a toolbar context or
                        // by (3,0) elsewhere.
                        bounds.Size = ratioIcon.Size;
                        bounds.Location += new global::Geometry.Vector2D(context == Quaratia.Platform.ControlContext.Toolbar ? 2 : 3, context == Quaratia.Platform.ControlContext.Toolbar ? 5 : 0);
                        graphics.yCxI(ratioIcon, bounds);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AddPage: {
                        // Draws a 12×14 rounded outline with two short strokes inside it.
                        // Mouse-over or selection switches the pen from the strong-contrast color
                        // to QvET.
                        double penWidth = 1.0;
                        global::Quaratia.SizeD iconSize = new global::Quaratia.SizeD(12.0, 14.0);
                        // Centering offset, floored to a whole unit: floor(w/2 − 6) and floor(h/2
                        // − 7). For bounds of 24×24 this gives (6,5), so the outline spans from 6
                        // to 18 across and from 5 to 19 down, relative to the bounds location.
                        global::Geometry.Vector2D offset = new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(bounds.Width / 2.0 - iconSize.Width / 2.0), global::Shared.Numerics.NumberExtensions.Floor(bounds.Height / 2.0 - iconSize.Height / 2.0));
                        gxqi.Qxqy iconRect = new gxqi.Qxqy(bounds.Location + offset, iconSize);
                        global::Strokes.StrokePen pen = !drawMouseOver && !drawSelected ? new global::Strokes.StrokePen(avcn().StrongContrastUiColor, penWidth) : new global::Strokes.StrokePen(avcn().QvET(), penWidth);
                        rxAc.PathData path = new rxAc.PathData(penWidth, Quaratia.Platform.BoxModel.BorderBox);
                        // The outline has a 2-unit corner radius on all four corners and is
                        // stroked with the same 1-wide pen as the two strokes that follow.
                        path.AddRoundedRectangle((nxqb.IPointQuad)iconRect, 2.0, Quaratia.Platform.Position.All);
                        graphics.tCyd(pen, path);
                        // A horizontal stroke 5 units long, from Left+2 to Left+7, at the floored
                        // y returned by fWya.
                        graphics.oCyy(pen, new global::Geometry.Vector2D(iconRect.Left + 2.0, global::Shared.Numerics.NumberExtensions.Floor(iconRect.fWya())), new global::Geometry.Vector2D(iconRect.Left + 7.0, global::Shared.Numerics.NumberExtensions.Floor(iconRect.fWya())));
                        // A vertical stroke 5 units long, from Top+3 to Top+8, at the floored x
                        // returned by fWyR. Flooring keeps both strokes on whole-unit coordinates
                        // like the outline's offset.
                        graphics.oCyy(pen, new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(iconRect.fWyR()), iconRect.Top + 3.0), new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(iconRect.fWyR()), iconRect.Top + 8.0));
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Folder: {
                        double penWidth = 1.0;
                        global::Strokes.StrokePen pen = !drawMouseOver && !drawSelected ? new global::Strokes.StrokePen(avcn().StrongContrastUiColor, penWidth) : new global::Strokes.StrokePen(avcn().QvET(), penWidth);
                        // The 13×11 shape is centered with the same floored offset as AddPage,
                        // using half of 13 and half of 11.
                        global::Quaratia.SizeD iconSize = new global::Quaratia.SizeD(13.0, 11.0);
                        global::Geometry.Vector2D offset = new global::Geometry.Vector2D(global::Shared.Numerics.NumberExtensions.Floor(bounds.Width / 2.0 - iconSize.Width / 2.0), global::Shared.Numerics.NumberExtensions.Floor(bounds.Height / 2.0 - iconSize.Height / 2.0));
                        gxqi.Qxqy iconRect = new gxqi.Qxqy(bounds.Location + offset, iconSize);
                        rxAc.PathData path = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // The outline is seven points that start and end at wChI, so it closes on
                        // itself. The first two segments step 4 units along x and then (6,2) from
                        // that start. The last three points are other corners of the rectangle
                        // pulled in by one unit.
                        path.AddLines(new[]
                        {
                            iconRect.wChI(),
                            iconRect.wChI() + new global::Geometry.Vector2D(4.0, 0.0),
                            iconRect.wChI() + new global::Geometry.Vector2D(6.0, 2.0),
                            iconRect.dCh9() + new global::Geometry.Vector2D(-1.0, 2.0),
                            iconRect.QChL() + new global::Geometry.Vector2D(-1.0, -1.0),
                            iconRect.LChf() + new global::Geometry.Vector2D(0.0, -1.0),
                            iconRect.wChI()
                        }, 0.0);
                        graphics.tCyd(pen, path);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Search: {
                        double penWidth = 1.0;
                        // The lens and handle are placed from the bounds' top-left corner and are
                        // not centered. The handle starts at the 45° point on radius 5, about
                        // (x+3.54, y+3.54), and runs to (x+11, y+11).
                        double radius = 5.0;
                        double x = bounds.X;
                        double y = bounds.Y;
                        double angle = Math.PI / 4.0;
                        rxAc.PathData lens = new rxAc.PathData(penWidth, Quaratia.Platform.BoxModel.BorderBox);
                        rxAc.PathData handle = new rxAc.PathData(penWidth, Quaratia.Platform.BoxModel.BorderBox);
                        // Only selection changes the pen (FvEt normally, QvET when selected);
                        // mouse-over has no effect on this icon.
                        global::Strokes.StrokePen pen = !drawSelected ? avcn().FvEt().lm7n(penWidth) : avcn().QvET().lm7n(penWidth);
                        lens.AddEllipse(x, y, radius, radius);
                        handle.AddLine(x + radius * Math.Cos(angle), y + radius * Math.Sin(angle), x + 11.0, y + 11.0);
                        // The handle is stroked before the lens is filled with the uCiP brush and
                        // then outlined. Any part of the handle under the lens is painted over by
                        // that fill.
                        graphics.tCyd(pen, handle);
                        graphics.gCy3(avcn().uCiP().Pm7S(), lens);
                        graphics.tCyd(pen, lens);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Hamburger: {
                        // Three 3×3 shapes stacked at x=7 and y = 0, 5 and 10 (3+2, then 2·3+2·2).
                        // These are absolute coordinates, so the bounds and padding do not move
                        // them.
                        double dotSize = 3.0;
                        int gap = 2;
                        int left = 7;
                        global::Strokes.StrokePen pen = !drawMouseOver && !drawSelected ? new global::Strokes.StrokePen(avcn().StrongContrastUiColor) : new global::Strokes.StrokePen(avcn().QvET());
                        graphics.BCyE(pen, new gxqi.Qxqy(left, 0.0, dotSize, dotSize));
                        graphics.BCyE(pen, new gxqi.Qxqy(left, dotSize + gap, dotSize, dotSize));
                        graphics.BCyE(pen, new gxqi.Qxqy(left, dotSize * 2 + gap * 2, dotSize, dotSize));
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Page:
                    // Page drawing is handed to ove5 with the padded bounds, the control size, a
                    // 1.0 value and the mouse-over and selected flags.
                    ove5(graphics, bounds, controlSize, 1.0, drawMouseOver, drawSelected, false);
                    break;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.VerticalLine: {
                        // A 2-wide border-colored line from hCho to kChp of the bounds. It ignores
                        // every state flag.
                        double penWidth = 2.0;
                        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(avcn().PrimaryBorderColor, penWidth);
                        graphics.oCyy(pen, bounds.hCho(), bounds.kChp());
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HorizontalLine: {
                        double penWidth = 2.0;
                        // The 2-wide line from eChK to yChj changes to QvET only on mouse-over;
                        // selection does not affect it.
                        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(!drawMouseOver ? avcn().StrongContrastUiColor : avcn().QvET(), penWidth);
                        graphics.oCyy(pen, bounds.eChK(), bounds.yChj());
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopLeft: {
                        // On mouse-over the whole padded bounds is filled with the highlight color
                        // behind the corner glyph.
                        if (drawMouseOver)
                            graphics.tCym(avcn().HighlightColor.Pm7S(), bounds);
                        // The faded color (FvEm at alpha 100) is the disabled default. Enabled
                        // controls replace it with FvEt, or QvET when selected, which is the same
                        // choice the other three corner cases make in a single expression.
                        nxAg.NxAU cornerColor = avcn().FvEm().WithAlpha(100);
                        if (enabled)
                            cornerColor = !drawSelected ? avcn().FvEt() : avcn().QvET();
                        yxAb.GxAR brush = cornerColor.Pm7S();
                        // The glyph goes into a fixed 8×8 rectangle at absolute (3,3), not
                        // relative to the bounds. hve8 receives a callback that returns the chosen
                        // brush for each element.
                        hve8(graphics, (PxAo.FxAY)uvO.Hv0.corner_top_left, new gxqi.Qxqy(3.0, 3.0, 8.0, 8.0), 1.0, p => brush, null);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomLeft: {
                        if (drawMouseOver)
                            graphics.tCym(avcn().HighlightColor.Pm7S(), bounds);
                        nxAg.NxAU cornerColor = !enabled ? avcn().FvEm().WithAlpha(100) : (!drawSelected ? avcn().FvEt() : avcn().QvET());
                        yxAb.GxAR brush = cornerColor.Pm7S();
                        // Same color rule as the top-left corner, with the 8×8 glyph moved up to
                        // (3,2).
                        hve8(graphics, (PxAo.FxAY)uvO.Hv0.corner_bottom_left, new gxqi.Qxqy(3.0, 2.0, 8.0, 8.0), 1.0, p => brush, null);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopRight: {
                        if (drawMouseOver)
                            graphics.tCym(avcn().HighlightColor.Pm7S(), bounds);
                        nxAg.NxAU cornerColor = !enabled ? avcn().FvEm().WithAlpha(100) : (!drawSelected ? avcn().FvEt() : avcn().QvET());
                        yxAb.GxAR brush = cornerColor.Pm7S();
                        // Same color rule, with the 8×8 glyph at (2,3).
                        hve8(graphics, (PxAo.FxAY)uvO.Hv0.corner_top_right, new gxqi.Qxqy(2.0, 3.0, 8.0, 8.0), 1.0, p => brush, null);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomRight: {
                        if (drawMouseOver)
                            graphics.tCym(avcn().HighlightColor.Pm7S(), bounds);
                        nxAg.NxAU cornerColor = !enabled ? avcn().FvEm().WithAlpha(100) : (!drawSelected ? avcn().FvEt() : avcn().QvET());
                        yxAb.GxAR brush = cornerColor.Pm7S();
                        // Same color rule, with the 8×8 glyph at (2,2). Between them the four
                        // corner cases shift the glyph one unit toward its own corner.
                        hve8(graphics, (PxAo.FxAY)uvO.Hv0.corner_bottom_right, new gxqi.Qxqy(2.0, 2.0, 8.0, 8.0), 1.0, p => brush, null);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SkinnyTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Diamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Crow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleFilledTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleHollowTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleCrossBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowHollowCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledSquare:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowSquare:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HalfReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarHollowCircle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowCrossBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowDiamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBarReverseCrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledTriangle:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowDiamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledDiamond:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SlantedBar:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CurvedReverseCrow:
                    // Left-facing end styles are converted to an ArrowStyle through pvnX. A
                    // drawType missing from that map throws InvalidOperationException.
                    Pvec(graphics, System.Linq.Enumerable.First(pvnX, pair => pair.Value == drawType).Key, Quaratia.Platform.Direction.Left, bounds, drawMouseOver, drawSelected);
                    break;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NoArrow:
                    // NoArrow is drawn by the same helper with ArrowStyle.None facing right, so it
                    // shares the arrow cases' sizing and state colors.
                    Pvec(graphics, Quaratia.Platform.ArrowStyle.None, Quaratia.Platform.Direction.Right, bounds, drawMouseOver, drawSelected);
                    break;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CirclePlus: {
                        double penWidth = 1.0;
                        // Mouse-over or selection switches the pen from the strong-contrast color
                        // to QvET, as in the other outline icons.
                        global::Strokes.StrokePen pen = !drawMouseOver && !drawSelected ? new global::Strokes.StrokePen(avcn().StrongContrastUiColor, penWidth) : new global::Strokes.StrokePen(avcn().QvET(), penWidth);
                        // Only the size is forced to 12×12; the location stays where padding left
                        // it. BCyE outlines that square, and CveV then draws inside it with the
                        // same pen and a 3×3 measure.
                        bounds = new gxqi.Qxqy(bounds.X, bounds.Y, 12.0, 12.0);
                        graphics.BCyE(pen, bounds);
                        CveV(graphics, bounds, pen, new global::Quaratia.RectD(3.0, 3.0));
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CirclePlusSolid: {
                        double penWidth = 1.0;
                        // The filled variant passes JveF two colors: the state-dependent fill and
                        // StrongContrastTextColor for the mark drawn over it.
                        JveF(graphics, bounds, !drawMouseOver && !drawSelected ? avcn().StrongContrastUiColor : avcn().QvET(), avcn().StrongContrastTextColor, penWidth, new global::Quaratia.RectD(3.0, 3.0));
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CircleCross: {
                        // The fill follows mouse-over and selection, while the cross is always
                        // stroked in StrongContrastTextColor on top of it.
                        bxAi.MxAy fillStyle = new bxAi.MxAy(!drawMouseOver && !drawSelected ? avcn().StrongContrastUiColor : avcn().QvET());
                        graphics.uCyb(fillStyle, bounds);
                        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(avcn().StrongContrastTextColor, 1.0);
                        int inset = 3;
                        // Each diagonal is inset by 3 and its right and bottom ends are pulled
                        // back by another pen width. For bounds (0,0,12,12) the two lines are
                        // (3,3)→(8,8) and (3,8)→(8,3).
                        graphics.oCyy(pen, bounds.Left + inset, bounds.Top + inset, bounds.Right - inset - pen.Width, bounds.Bottom - inset - pen.Width);
                        graphics.oCyy(pen, bounds.Left + inset, bounds.Bottom - inset - pen.Width, bounds.Right - inset - pen.Width, bounds.Top + inset);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TourNextButton:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.OK:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.OKAlt: {
                        rxAc.PathData path = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2.0, Quaratia.Platform.Position.All);
                        // Each type has its own palette of normal, hover and disabled colors. OK
                        // uses avG7, gvGV and LvGH; OKAlt uses dvGP, UvGI and vvGG; TourNextButton
                        // uses ovGZ, AvGb and HCiA. Hover here is the raw hovered flag, not
                        // drawMouseOver, so a hovered press still shows the hover color.
                        nxAg.NxAU fillColor = drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.OK ? (drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.OKAlt ? (enabled ? (!hovered ? avcn().ovGZ() : avcn().AvGb()) : avcn().HCiA()) : (enabled ? (!hovered ? avcn().dvGP() : avcn().UvGI()) : avcn().vvGG())) : (enabled ? (!hovered ? avcn().avG7() : avcn().gvGV()) : avcn().LvGH());
                        // Border and fill use the same color, so the 1-wide border only sharpens
                        // the rounded edge and adds no visible frame.
                        global::Strokes.StrokePen borderPen = new global::Strokes.StrokePen(fillColor, 1.0);
                        bxAi.MxAy fillStyle = new bxAi.MxAy(fillColor);
                        graphics.gCy3(fillStyle, path);
                        graphics.tCyd(borderPen, path);
                        // The Near/Near constructor values are overwritten on the next three
                        // lines. The final format centers the label both ways and trims at word
                        // boundaries.
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        nxAg.NxAU textColor = enabled ? avcn().PrimaryButtonTextColor : avcn().NvGd();
                        // The label uses the BvNx font and the full padded bounds. A disabled
                        // control switches the text to NvGd.
                        graphics.fCxL(text, BvNx(), textColor.Pm7S(), bounds, format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SkinnyTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleFilledTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleHollowTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.DoubleCrossBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowHollowCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.FilledSquareRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowSquareRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HalfReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrossBarHollowCircleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CrowCrossBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HollowDiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TBarReverseCrowRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledTriangleRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeHollowDiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.LargeFilledDiamondRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SlantedBarRight:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CurvedReverseCrowRight:
                    Pvec(graphics, System.Linq.Enumerable.First(VvnA, pair => pair.Value == drawType).Key, Quaratia.Platform.Direction.Right, bounds, drawMouseOver, drawSelected);
                    break;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRect: {
                        // One state color (ivlu, MvlB on hover, zvlm when disabled) is used for
                        // both the 2-wide outline and the label, and the shape is never filled.
                        nxAg.NxAU color = enabled ? (!hovered ? avcn().ivlu() : avcn().MvlB()) : avcn().zvlm();
                        rxAc.PathData path = new rxAc.PathData(2.0, Quaratia.Platform.BoxModel.BorderBox);
                        path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 3.0, Quaratia.Platform.Position.All);
                        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(color, 2.0);
                        graphics.tCyd(pen, path);
                        // The font family comes from a string resource and its size from Jvem for
                        // the given control size.
                        pxAF.gxAJ font = new pxAF.gxAJ(wxDc.FxDB.bJku(392396), Jvem(controlSize));
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        graphics.fCxL(text, font, (yxAb.GxAR)new bxAi.MxAy(color), bounds, format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.PrimaryButton: {
                        // Hover or the Rvig flag selects gvGV, which is the same palette as OK.
                        // Disabled overrides both with LvGH.
                        nxAg.NxAU fillColor = enabled ? (!hovered && !G2e.a2K.Rvig(state) ? avcn().avG7() : avcn().gvGV()) : avcn().LvGH();
                        // The path is built with a null RectD and only filled, never stroked, so
                        // this button has no separate border.
                        rxAc.PathData path = new rxAc.PathData(new global::Quaratia.RectD?(), Quaratia.Platform.BoxModel.BorderBox);
                        path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2.0, Quaratia.Platform.Position.All);
                        graphics.gCy3(new bxAi.MxAy(fillColor), path);
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        nxAg.NxAU textColor = enabled ? avcn().PrimaryButtonTextColor : avcn().NvGd();
                        // Micro controls use the smaller BvNx font; every other size uses OvNJ.
                        graphics.fCxL(text, controlSize != Quaratia.Platform.ControlSize.Micro ? OvNJ() : BvNx(), textColor.Pm7S(), bounds, format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRectPrime: {
                        // Same hover-or-Rvig rule as PrimaryButton, but with the RoundedRect
                        // palette and a 3-unit corner radius.
                        nxAg.NxAU fillColor = enabled ? (!hovered && !G2e.a2K.Rvig(state) ? avcn().ivlu() : avcn().MvlB()) : avcn().zvlm();
                        rxAc.PathData path = new rxAc.PathData(new global::Quaratia.RectD?(), Quaratia.Platform.BoxModel.BorderBox);
                        path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 3.0, Quaratia.Platform.Position.All);
                        graphics.gCy3(new bxAi.MxAy(fillColor), path);
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        // The label is always drawn in PrimaryButtonTextColor, including when the
                        // control is disabled.
                        graphics.fCxL(text, OvNJ(), (yxAb.GxAR)new bxAi.MxAy(avcn().PrimaryButtonTextColor), bounds, format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AccountOption:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Login: {
                        bool onWelcomeScreen = context == Quaratia.Platform.ControlContext.WelcomeScreen;
                        // On the welcome screen both the person icon and the label use the gmHA
                        // color. Elsewhere no icon is drawn, and the label uses the primary text
                        // color while the chevron uses FvEt.
                        yxAb.GxAR iconStyle = !onWelcomeScreen ? avcn().FvEt().Pm7S() : (yxAb.GxAR)new bxAi.MxAy(nxAg.NxAU.gmHA());
                        if (onWelcomeScreen) {
                            rxAc.PathData headPath = new rxAc.PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
                            // The head is a 6.7×6.4 ellipse at (6, 5.3) from the bounds location.
                            gxqi.Qxqy headRect = new gxqi.Qxqy(bounds.wChI() + new global::Geometry.Vector2D(6.0, 5.3), 6.7, 6.4);
                            headPath.AddEllipse((nxqb.IPointQuad)headRect);
                            graphics.gCy3(iconStyle, headPath);
                            rxAc.PathData bodyPath = new rxAc.PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
                            // The body is 11.7 wide and starts 2.5 left of the head and 1 below
                            // it, so both share a center line. With bounds at (0,0), the head
                            // spans x 6–12.7 and the body spans x 3.5–15.2, both centered at 9.35,
                            // and the body runs from y 12.7 to 17.5.
                            bodyPath.AddRoundedTop((nxqb.IPointQuad)new gxqi.Qxqy(headRect.Left - 2.5, headRect.Bottom + 1.0, 11.7, 4.8), 3.0, 0.0);
                            graphics.gCy3(iconStyle, bodyPath);
                        }
                        // The label is 9 units on the welcome screen and 11 elsewhere.
                        pxAF.gxAJ font = new pxAF.gxAJ(Current.Evcr(), onWelcomeScreen ? 9 : 11);
                        yxAb.GxAR textStyle = onWelcomeScreen ? (yxAb.GxAR)new bxAi.MxAy(nxAg.NxAU.gmHA()) : avcn().PrimaryTextColor.Pm7S();
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        // The text rectangle is moved 17 units right but keeps the full bounds
                        // size, so it reaches 17 units past the right edge of the bounds.
                        graphics.fCxL(text, font, textStyle, new gxqi.Qxqy(bounds.Location + new global::Geometry.Vector2D(17.0, 0.0), bounds.Size), format);
                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.AccountOption) {
                            rxAc.PathData chevronPath = new rxAc.PathData(new global::Quaratia.RectD?(), Quaratia.Platform.BoxModel.BorderBox);
                            // The 10×5 chevron rectangle is placed from the yChj point, 17 units
                            // out normally or 7 on the welcome screen.
                            gxqi.Qxqy chevronRect = !onWelcomeScreen ? new gxqi.Qxqy(bounds.yChj().Offset(17.0, 0.0), new global::Quaratia.SizeD(10.0, 5.0)) : new gxqi.Qxqy(bounds.yChj().Offset(7.0, 0.0), new global::Quaratia.SizeD(10.0, 5.0));
                            // The two lines go from wChI to kChp and then to dCh9, forming an open
                            // V that is stroked with a pen built from the icon brush.
                            chevronPath.AddLine(chevronRect.wChI(), chevronRect.kChp());
                            chevronPath.AddLine(chevronRect.kChp(), chevronRect.dCh9());
                            graphics.tCyd(new global::Strokes.StrokePen(iconStyle), chevronPath);
                        }
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Close: {
                        PxAo.FxAY closeIcon = uvO.Hv0.close as PxAo.FxAY;
                        // The close image is drawn by Cveo, which receives the raw render state
                        // and not the derived flags.
                        Cveo(graphics, closeIcon, bounds, renderState);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ManageAccounts: {
                        rxAc.PathData path = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2.0, Quaratia.Platform.Position.All);
                        // This is an outlined secondary button. The border is uvGf, or MvGc when
                        // disabled, and the fill changes to uCiP only while hovered and enabled.
                        nxAg.NxAU borderColor = enabled ? avcn().uvGf() : avcn().MvGc();
                        global::Strokes.StrokePen borderPen = new global::Strokes.StrokePen(borderColor, 1.0);
                        bxAi.MxAy fillStyle = new bxAi.MxAy(hovered && enabled ? avcn().uCiP() : avcn().PrimaryBackgroundColor);
                        graphics.gCy3(fillStyle, path);
                        graphics.tCyd(borderPen, path);
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        nxAg.NxAU textColor = enabled ? avcn().SecondaryButtonTextColor : avcn().MvGc();
                        // Cancel uses the BvNx font and ManageAccounts uses yvN3. Both use the
                        // same centered, word-trimmed format.
                        graphics.fCxL(text, drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.ManageAccounts ? BvNx() : yvN3(), (yxAb.GxAR)new bxAi.MxAy(textColor), bounds, format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimaryAlt: {
                        rxAc.PathData path = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2.0, Quaratia.Platform.Position.All);
                        // WebAccountPrimary uses the OK palette and WebAccountPrimaryAlt the OKAlt
                        // palette. Both use the same hover and disabled rule as those buttons.
                        nxAg.NxAU fillColor = drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary ? (enabled ? (!hovered ? avcn().dvGP() : avcn().UvGI()) : avcn().vvGG()) : (enabled ? (!hovered ? avcn().avG7() : avcn().gvGV()) : avcn().LvGH());
                        global::Strokes.StrokePen borderPen = new global::Strokes.StrokePen(fillColor, 1.0);
                        bxAi.MxAy fillStyle = new bxAi.MxAy(fillColor);
                        graphics.gCy3(fillStyle, path);
                        graphics.tCyd(borderPen, path);
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        nxAg.NxAU textColor = enabled ? avcn().PrimaryButtonTextColor : avcn().NvGd();
                        // The label always uses the OvNJ font, whatever the control size.
                        graphics.fCxL(text, OvNJ(), textColor.Pm7S(), bounds, format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondaryAlt: {
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        // There is no shape, only centered text. The two types use the OK and
                        // OKAlt normal and hover colors, and both use DisabledTextColor when
                        // disabled.
                        nxAg.NxAU textColor = drawType != Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary ? (enabled ? (!hovered ? avcn().dvGP() : avcn().UvGI()) : avcn().DisabledTextColor) : (enabled ? (!hovered ? avcn().avG7() : avcn().gvGV()) : avcn().DisabledTextColor);
                        graphics.fCxL(text, OvNJ(), textColor.Pm7S(), bounds, format);
                        // The underline is drawn only for an enabled, hovered control; every other
                        // state ends after the text.
                        if (!enabled || !hovered)
                            break;
                        // The text is measured with a very large width limit, which in effect
                        // means unlimited width, so its full single-run width sets the underline
                        // length.
                        global::Quaratia.SizeD textSize = graphics.XCxp(text, OvNJ(), 65000.0, true);
                        // Both ends of the line sit 12 units above the kChp point. They span half
                        // the text width on each side plus one unit on the right, so a 40-wide
                        // label gives x from kChp.X−20 to kChp.X+21.
                        graphics.oCyy(textColor.lm7n(2.0), bounds.kChp() - new global::Geometry.Vector2D(textSize.Width / 2.0, 12.0), bounds.kChp() + new global::Geometry.Vector2D(textSize.Width / 2.0 + 1.0, -12.0));
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NameFilter: {
                        nxAg.NxAU color = !drawMouseOver && !drawSelected ? avcn().StrongContrastUiColor : avcn().PrimaryUiAccentColor;
                        // A fixed string resource is drawn in a 12-unit Evcr font. It turns to the
                        // accent color on mouse-over or when selected.
                        graphics.fCxL(wxDc.FxDB.bJku(392414), new pxAF.gxAJ(Evcr(), 12.0), (yxAb.GxAR)new bxAi.MxAy(color), bounds);
                        if (drawSelected) {
                            // The 18×18 mark rectangle is centered on half the bounds size but not
                            // offset by the bounds location. For bounds 30×30 it sits at (6,6)
                            // from the graphics origin.
                            gxqi.Qxqy markRect = new gxqi.Qxqy(new global::Geometry.Vector2D(bounds.Width / 2.0 - 9.0, bounds.Height / 2.0 - 9.0), new global::Quaratia.SizeD(18.0, 18.0));
                            // Only this case reads the lineWidth argument, which sets the
                            // thickness of the mark stroke. The stroke runs between two corners of
                            // the mark rectangle, each moved 2 units horizontally toward the
                            // other.
                            graphics.oCyy(new global::Strokes.StrokePen(color, lineWidth), markRect.wChI() + new global::Geometry.Vector2D(2.0, 0.0), markRect.QChL() + new global::Geometry.Vector2D(-2.0, 0.0));
                        }
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown: {
                        // The drop-down keeps the caller's context and size and copies the derived
                        // state. It sets the MvZB flag and the same IvZq value as the background
                        // button before yvc4 draws it.
                        WvJ.yvk dropDownParams = new WvJ.yvk();
                        dropDownParams.pvl6(context);
                        dropDownParams.MvlN(Quaratia.Platform.ControlType.DropDownList);
                        dropDownParams.MvZB(true);
                        dropDownParams.State = state;
                        dropDownParams.evlX(controlSize);
                        dropDownParams.KvZt(bounds);
                        dropDownParams.IvZq(false);
                        yvc4(graphics, dropDownParams);
                        // An empty or null label ends the case after the drop-down frame is drawn.
                        if (string.IsNullOrEmpty(text))
                            break;
                        // The text area is the bounds narrowed by pvUR and then combined with
                        // (6,5,−6,−5) to keep the label clear of the edges. It is top-left
                        // aligned, and gveK receives the enabled flag.
                        gxqi.Qxqy textRect = new gxqi.Qxqy(bounds.Location, bounds.Size - new global::Quaratia.SizeD(pvUR, 0.0)) + new gxqi.Qxqy(6.0, 5.0, -6.0, -5.0);
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
                        gveK(graphics, text, BvNx(), new hxuX.Dxup(avcn().PrimaryTextColor), format, enabled, textRect, false);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Browse: {
                        PxAo.FxAY browseIcon = uvO.Hv0.browse as PxAo.FxAY;
                        // The browse image is recolored through dmcw with a primary-text-color pen
                        // and drawn into the padded bounds at whatever size they have.
                        browseIcon.dmcw(p => new global::Strokes.StrokePen(avcn().PrimaryTextColor));
                        graphics.yCxI((ox7b.IImage)browseIcon, bounds);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.MoreLessInfo: {
                        // The image follows selection. It is recolored before drawing, and the
                        // next line picks the same image again and passes 0.8 on mouse-over
                        // instead of 1.0.
                        ox7b.IImage infoIcon = !drawSelected ? uvO.Hv0.settings_more : uvO.Hv0.settings_less;
                        ((PxAo.FxAY)infoIcon).tmej(p => new bxAi.MxAy(avcn().PrimaryTextColor));
                        graphics.yCxI(!drawSelected ? uvO.Hv0.settings_more : uvO.Hv0.settings_less, bounds, !drawMouseOver ? 1.0 : 0.8);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceHorizontal:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceVertical: {
                        // A rounded backdrop appears only when the control is selected or under
                        // the mouse. It is ExtTextColor at alpha 85 when selected, which takes
                        // priority, or alpha 34 on mouse-over alone.
                        if (drawSelected || drawMouseOver) {
                            rxAc.PathData path = new rxAc.PathData(0.0, Quaratia.Platform.BoxModel.BorderBox);
                            path.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2.0, Quaratia.Platform.Position.All);
                            graphics.gCy3(!drawSelected ? avcn().ExtTextColor.WithAlpha(34).Pm7S() : avcn().ExtTextColor.WithAlpha(85).Pm7S(), path);
                        }
                        double penWidth = 2.0;
                        // The lines are drawn inside the bounds combined with (5,5,−10,−10) with a
                        // 2-wide ExtTextColor pen. SliceBoth meets both tests below and gets both
                        // lines.
                        gxqi.Qxqy lineRect = bounds + new gxqi.Qxqy(5.0, 5.0, -10.0, -10.0);
                        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(avcn().ExtTextColor, penWidth);
                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth ||
                            drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceHorizontal)
                            graphics.oCyy(pen, lineRect.eChK(), lineRect.yChj());
                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth ||
                            drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceVertical) {
                            // SliceBoth and SliceVertical get a line from hCho to kChp.
                            graphics.oCyy(pen, lineRect.hCho(), lineRect.kChp());
                            break;
                        }
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow: {
                        int arrowWidth = 7;
                        int arrowHeight = 11;
                        // The 7×11 arrow rectangle is centered on the bounds size but not offset
                        // by the bounds location. For 25×25 bounds it sits at (9,7).
                        gxqi.Qxqy arrowRect = new gxqi.Qxqy((bounds.Width - arrowWidth) / 2.0, (bounds.Height - arrowHeight) / 2.0, arrowWidth, arrowHeight);
                        // Disabled uses yvIM. Otherwise mouse-over or pressed uses GvEz and the
                        // normal state uses evEr, so a hovered press still gets the active color.
                        nxAg.NxAU arrowColor = !enabled ? avcn().yvIM() : (!drawMouseOver && !pressed ? avcn().evEr() : avcn().GvEz());
                        global::Strokes.StrokePen pen = new global::Strokes.StrokePen(arrowColor, 1.0);
                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow)
                            graphics.ICyx(pen, new global::Geometry.Vector2D[] { arrowRect.bWyB(), arrowRect.eChK(), arrowRect.rWy4().Offset(0.0, 1.0) });
                        if (drawType == Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow) {
                            // Next is a three-point polyline through wChI, oWyg and mWyu, each
                            // moved one unit right and the last also one unit down.
                            graphics.ICyx(pen, new global::Geometry.Vector2D[] { arrowRect.wChI().Offset(1.0, 0.0), arrowRect.oWyg().Offset(1.0, 0.0),
                                arrowRect.mWyu().Offset(1.0, 1.0) });
                            break;
                        }
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonLeft: {
                        rxAc.PathData path = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // AddRoundedTop with 270 rounds this half at a different angle from the
                        // right half (90). Fill and border share one color from the OK palette,
                        // driven by raw hover with no Rvig check.
                        path.AddRoundedTop((nxqb.IPointQuad)bounds, 2.0, 270.0);
                        nxAg.NxAU fillColor = enabled ? (!hovered ? avcn().avG7() : avcn().gvGV()) : avcn().LvGH();
                        global::Strokes.StrokePen borderPen = new global::Strokes.StrokePen(fillColor, 1.0);
                        bxAi.MxAy fillStyle = new bxAi.MxAy(fillColor);
                        graphics.gCy3(fillStyle, path);
                        graphics.tCyd(borderPen, path);
                        bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                        format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
                        format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                        format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
                        // Only this case uses textOffset. The label starts at the bounds location
                        // plus that offset, keeps the full bounds size and is left-aligned,
                        // vertically centered.
                        global::Geometry.Vector2D textLocation = bounds.Location + textOffset;
                        nxAg.NxAU textColor = enabled ? avcn().PrimaryButtonTextColor : avcn().NvGd();
                        graphics.fCxL(text, BvNx(), textColor.Pm7S(), (gxqi.Qxqy)new ValueTuple<global::Geometry.Vector2D, global::Quaratia.SizeD>(textLocation, bounds.Size), format);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonRight: {
                        rxAc.PathData path = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // The right half uses the same palette and a 90 angle for its rounded top,
                        // and draws a small triangle instead of a label.
                        path.AddRoundedTop((nxqb.IPointQuad)bounds, 2.0, 90.0);
                        nxAg.NxAU fillColor = enabled ? (!hovered ? avcn().avG7() : avcn().gvGV()) : avcn().LvGH();
                        global::Strokes.StrokePen borderPen = new global::Strokes.StrokePen(fillColor, 1.0);
                        bxAi.MxAy fillStyle = new bxAi.MxAy(fillColor);
                        graphics.gCy3(fillStyle, path);
                        graphics.tCyd(borderPen, path);
                        global::Quaratia.SizeD triangleSize = new global::Quaratia.SizeD(7.0, 4.0);
                        // The 7×4 triangle is centered and then moved up and left by one before
                        // rounding. For bounds (100,0,20,24): x = Round(100 + 6.5 − 1) =
                        // Round(105.5) = 106, since Math.Round rounds halves to even, and y =
                        // Round(10 − 1) = 9.
                        global::Geometry.Vector2D triangleLocation = new global::Geometry.Vector2D(Math.Round(bounds.Location.X + (bounds.Width - triangleSize.Width) / 2.0 - 1.0), Math.Round(bounds.Location.Y + (bounds.Height - triangleSize.Height) / 2.0 - 1.0));
                        rxAc.PathData trianglePath = new rxAc.PathData(1.0, Quaratia.Platform.BoxModel.BorderBox);
                        // The triangle is rotated 180 and both stroked and filled in the button
                        // text color, so its edges match its fill.
                        trianglePath.AddTriangle((nxqb.IPointQuad)new gxqi.Qxqy(triangleLocation, triangleSize), 180.0, Quaratia.Platform.Drawing.TurnDirection.None);
                        nxAg.NxAU triangleColor = enabled ? avcn().PrimaryButtonTextColor : avcn().NvGd();
                        graphics.tCyd(triangleColor.lm7n(1.0), trianglePath);
                        graphics.gCy3(triangleColor.Pm7S(), trianglePath);
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddCol: {
                        // The background is always repainted first. Mouse-over or pressed then
                        // lays ECeR over the whole bounds.
                        graphics.tCym(avcn().PrimaryBackgroundColor.Pm7S(), bounds);
                        if (pressed || drawMouseOver)
                            graphics.tCym(avcn().ECeR().Pm7S(), bounds);
                        // The add icon is centered in a header strip at the top of the bounds that
                        // is 2·Vvnp tall, not in the full cell.
                        gxqi.Qxqy headerRect = new gxqi.Qxqy(bounds.Location, new global::Quaratia.SizeD(bounds.Width, 2.0 * Vvnp));
                        global::Strokes.StrokePen pen = avcn().zCe6().lm7n(1.0);
                        ox7b.IImage addIcon = uvO.Hv0.datagrid_add;
                        Cveo(graphics, addIcon, new gxqi.Qxqy(headerRect.Center.Offset((-addIcon.Width / 2), (-addIcon.Height / 2)), addIcon.Size), Quaratia.Platform.ButtonRenderState.Default);
                        // The two border lines go from wChI to LChf and from LChf to QChL, sharing
                        // LChf as their common corner.
                        graphics.oCyy(pen, bounds.wChI(), bounds.LChf());
                        graphics.oCyy(pen, bounds.LChf(), bounds.QChL());
                        break;
                    }
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddRow: {
                        graphics.tCym(avcn().PrimaryBackgroundColor.Pm7S(), bounds);
                        if (pressed || drawMouseOver)
                            graphics.tCym(avcn().ECeR().Pm7S(), bounds);
                        ox7b.IImage addIcon = uvO.Hv0.datagrid_add;
                        // The add icon sits 7 units right of the eChK point, moved up by half its
                        // height so it is centered on that point's y.
                        Cveo(graphics, addIcon, new gxqi.Qxqy(bounds.eChK().Offset(7.0, -addIcon.Height / 2), addIcon.Size), Quaratia.Platform.ButtonRenderState.Default);
                        global::Strokes.StrokePen pen = avcn().zCe6().lm7n(1.0);
                        // The two border lines go from wChI to dCh9 and from dCh9 to QChL, meeting
                        // at dCh9 instead of the LChf corner the column case uses.
                        graphics.oCyy(pen, bounds.wChI(), bounds.dCh9());
                        graphics.oCyy(pen, bounds.dCh9(), bounds.QChL());
                        break;
                    }
                default:
                    // Unhandled draw types return here. At most the background button has been
                    // drawn, and the padding has no visible effect.
                    return;
            }
        }
    }
}
