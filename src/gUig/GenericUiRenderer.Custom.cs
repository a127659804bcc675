/*
 * Draws one custom glyph or button face, chosen by a CustomDrawType, onto the graphics surface
 * passed in. BUiW first turns the render state into a control state and derives the enabled,
 * mouse-over, pressed and selected flags from it. It can paint a plain button background through
 * PUiG, then insets the rectangle by the stroke and switches on the draw type. Each case picks its
 * colours from zUBD() and the state predicates, then either draws paths, lines, icons and text
 * itself or hands the work to eUia, VUiK, oUin, MUiv, xUiZ, nUiX, tUBL or cUi3. Every case ends
 * with return or break and no code follows the switch, so one call draws at most one glyph.
 */
using gBxl;
using gCfq;
using gEgV;
using gGIH;
using gIcV;
using gnBi;
using gUig;
using gXAR;
using gYmk;
using gYnR;
using iaad;
using io;
using jwIU;
using Newtonsoft.Json;
using System;
using System.Linq;
using static VuXD.UuXJ;
using static eAAA.SAAI;

namespace gUig
{
    public abstract partial class yUir
    {
        /// <summary>
        /// Parameters only reach the cases that read them. sz is read by Page, RoundedRect,
        /// PrimaryButton and WidgetDropDown; offset is read only by SplitButtonLeft;
        /// windowedButtonOpacity only sets a pen width in NameFilter; drawText is read only by the
        /// text cases. A draw type with no matching case draws nothing beyond the optional
        /// background. r is an ordinary value parameter, so reassigning it here never changes the
        /// caller's variable.
        /// </summary>
        public void BUiW(xAkU.PAk1 graphics, Quaratia.Platform.ButtonRenderState state, bool drawState, Quaratia.Platform.WindowlessControls.CustomDrawType dt, global::Geometry.Rect r, Quaratia.Platform.ControlSize sz, global::Geometry.Size2D stroke, string drawText, Quaratia.Platform.ControlContext controlContext, int windowedButtonOpacity, global::Geometry.Size2D offset)
        {
            
          // cs feeds every later state test. The Close case is the only one that passes the raw
          // state instead, handing it to MUiv.
          var  cs = global::Quaratia.Platform.PlatformEnumExtensions.L15r(state);
            var enabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs);
                // Mouse-over uses XOR, so it holds when exactly one of O1P6 and w1P8 holds. With
                // w1P8 alone it is true; with both true it is false, and that case becomes pressed
                // on the next line. drawPressed is therefore true only when enabled and both
                // predicates hold.
                var drawMouseOver = enabled && (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ^ global::Quaratia.Platform.PlatformEnumExtensions.w1P8(cs));
            var drawPressed = enabled && !drawMouseOver && global::Quaratia.Platform.PlatformEnumExtensions.w1P8(cs);
            // Unlike the hover and pressed flags, drawSelected is not gated by enabled, so a
            // disabled glyph can still take the selected colour.
            var drawSelected = global::Quaratia.Platform.PlatformEnumExtensions.a1PP(cs);
            // The background is painted before the switch so every glyph lands on top of it. It
            // uses the full rectangle, because the stroke inset below happens afterwards.
            if (drawState)
            {
                var buttonControl = new AUV7.yUVk();
                buttonControl.sUV4(Quaratia.Platform.ControlContext.Form);
                buttonControl.oUVC(Quaratia.Platform.ControlType.Button);
                buttonControl.State = cs;
                buttonControl.CUIN(r);
                // The text stays empty so PUiG paints only the button chrome; any label is drawn
                // later by the switch case, with its own font and alignment.
                buttonControl.Text = "";
                buttonControl.hUIs(false);
                PUiG(graphics, buttonControl);
            }
            // The rectangle shrinks by the stroke on every side. For example, r (0,0,20,20) with
            // stroke (1,2) becomes (1,2,18,16). Nothing stops a stroke larger than half the size
            // from giving a negative width.
            if (!stroke.IsEmpty())
                r = new global::Geometry.Rect(r.X + stroke.Width, r.Y + stroke.Height, r.Width - 2 * stroke.Width, r.Height - 2 * stroke.Height);
            switch (dt)
            {
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AspectRatio:
                    // Selected shows lock_ratio, otherwise unlock_ratio. The cast gives both
                    // branches of the conditional a common type.
                    var asp = drawSelected ? (EAkj.xAkT)pU1q.HU1M.lock_ratio : pU1q.HU1M.unlock_ratio;
                    (asp as SAQD.sAQ7).oAfi(s => new oABs.ColorBrush(DyRt.MtRV.BFfO));
                    // The rectangle takes the icon's own size and is then nudged: (3,0) outside a
                    // toolbar, (2,5) inside one.
                    r.Size = asp.Size;
                    r.Location += controlContext != Quaratia.Platform.ControlContext.Toolbar ? new global::Quaratia.Geometry.Vector2D(3d, 0d) : new global::Quaratia.Geometry.Vector2D(2d, 5d);
                    graphics.bFg8(asp, r);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AddPage:
                    var lineWidth1 = 1d;
                    var size1 = new global::Geometry.Size2D(12, 14);
                    // Centres a 12×14 box and floors the offset to whole pixels. For r 20×20 the
                    // offset is floor(10-6)=4 across and floor(10-7)=3 down.
                    var offsetPoint1 = new global::Quaratia.Geometry.Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(r.Width / 2d - size1.Width / 2), global::Utilities.Numerics.NumericExtensions.Floor(r.Height / 2d - size1.Height / 2));
                    var m1 = new global::Geometry.Rect(r.Location + offsetPoint1, size1);
                    // Hover or selected switches the outline to IconSelectedColor. The same rule
                    // is used by Folder, CirclePlus and CirclePlusSolid.
                    var s1 = drawMouseOver || drawSelected ? new AxShape.AxLinePen(zUBD().IconSelectedColor, lineWidth1) : new AxShape.AxLinePen(zUBD().StrongContrastUiColor, lineWidth1);
                    var path1 = new AAfl.ShapePath(lineWidth1, Quaratia.Platform.BoxModel.BorderBox);
                    path1.AddRoundedRectangle((NA5v.GA5f)m1, 2, Quaratia.Platform.Position.All);
                    graphics.nFgu(s1, path1);
                    // The plus mark is two 5-unit strokes: one horizontal from Left+2 at the
                    // floored IA4B() value, one vertical from Top+3 at the floored bA4b() value.
                    // Flooring keeps both strokes on pixel rows and columns.
                    graphics.GFgX(s1, new global::Quaratia.Geometry.Vector2D(m1.Left + 2, global::Utilities.Numerics.NumericExtensions.Floor(m1.IA4B())), new global::Quaratia.Geometry.Vector2D(m1.Left + 2 + 5, global::Utilities.Numerics.NumericExtensions.Floor(m1.IA4B())));
                    graphics.GFgX(s1, new global::Quaratia.Geometry.Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(m1.bA4b()), m1.Top + 3), new global::Quaratia.Geometry.Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(m1.bA4b()), m1.Top + 3 + 5));
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Folder:
                    var lineWidth = 1d;
                    var s = drawMouseOver || drawSelected ? new AxShape.AxLinePen(zUBD().IconSelectedColor, lineWidth) : new AxShape.AxLinePen(zUBD().StrongContrastUiColor, lineWidth);
                    var folderSize = new global::Geometry.Size2D(13, 11);
                    // Centres the 13×11 folder box with the same floor rule as AddPage.
                    var folderOffsetPoint = new global::Quaratia.Geometry.Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(r.Width / 2d - folderSize.Width / 2), global::Utilities.Numerics.NumericExtensions.Floor(r.Height / 2d - folderSize.Height / 2));
                    var m = new global::Geometry.Rect(r.Location + folderOffsetPoint, folderSize);
                    var path = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    // The outline is a list of corner-derived points with small offsets. The list
                    // repeats its first point at the end so the drawn shape closes.
                    path.AddOrthogonalLines(new global::Quaratia.Geometry.Vector2D[]
                    {
                        m.rFN8(),
                        m.rFN8() + new global::Quaratia.Geometry.Vector2D(4, 0),
                        m.rFN8() + new global::Quaratia.Geometry.Vector2D(0+6,0+2),
                        m.lFNJ() + new global::Quaratia.Geometry.Vector2D(-1,2),
                        m.WFNp() + new global::Quaratia.Geometry.Vector2D(-1,-1),
                        m.SFN2() + new global::Quaratia.Geometry.Vector2D(0,-1),
                        m.rFN8(),
                    },
                    0);
                    graphics.nFgu(s, path);
                    return;
                // Search is not centred: the ring's box starts at r.X, r.Y and is 5×5, and the
                // handle runs from 45° on a radius of 5 to (x+11, y+11). With cos 45° ≈ 0.707 the
                // handle starts near (x+3.54, y+3.54).
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Search:
                    var lineWidth8 = 1d;
                    var searchWidth = 5d;
                    var x = r.X;
                    var y = r.Y;
                    var radians = 45 * Math.PI / 180;
                    var ringPath = new AAfl.ShapePath(lineWidth8, Quaratia.Platform.BoxModel.BorderBox);
                    var handlePath = new AAfl.ShapePath(lineWidth8, Quaratia.Platform.BoxModel.BorderBox);
                    // Colour follows a1PP(cs) alone, so hover does not change the search glyph.
                    // VABz(1) gives the value passed as the stroke.
                    var searchColor = !global::Quaratia.Platform.PlatformEnumExtensions.a1PP(cs) ? zUBD().BUgJ().VABz(1) : zUBD().IconSelectedColor.VABz(1);
                    ringPath.AddEllipse(x, y, searchWidth, searchWidth);
                    handlePath.AddLine(x + (searchWidth * Math.Cos(radians)), y + (searchWidth * Math.Sin(radians)), x + 11, y + 11);
                    // Order matters: the handle goes first, then the brush pass over ringPath,
                    // then the ring stroke. The handle's start point near (3.54, 3.54) lies inside
                    // the 5×5 ring, so the ring layers sit on top of that end of the handle.
                    graphics.nFgu(searchColor, handlePath);
                    graphics.QFgk(zUBD().RL4w().pABp(), ringPath);
                    graphics.nFgu(searchColor, ringPath);
                    return;
                // Three 3×3 squares are placed at x=7 and y=0, 5 and 10 (for example, 3*2+2*2=10).
                // These are fixed coordinates that ignore r's location.
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Hamburger:
                    var size = 3;
                    var spaceW = 2;
                    var marginL = 7;
                    var s2 = drawMouseOver || drawSelected ? new AxShape.AxLinePen(zUBD().IconSelectedColor) : new AxShape.AxLinePen(zUBD().StrongContrastUiColor);
                    graphics.aFgW(s2, new global::Geometry.Rect(marginL, 0, size, size));
                    graphics.aFgW(s2, new global::Geometry.Rect(marginL, size + spaceW, size, size));
                    graphics.aFgW(s2, new global::Geometry.Rect(marginL, size * 2 + spaceW * 2, size, size));
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Page:
                    var drawAspectRatio = false;
                    var asteriskScale = 1;
                    // Page is drawn by VUiK with asterisk scale 1 and no aspect-ratio marker.
                    VUiK(graphics, r, sz, asteriskScale, drawMouseOver, drawSelected, drawAspectRatio);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.VerticalLine:
                    var lineWidth5 = 2;
                    // The vertical line always uses PrimaryBorderColor at width 2, whatever the
                    // state. The horizontal line below switches colour on hover.
                    var s5 = new AxShape.AxLinePen(zUBD().PrimaryBorderColor, lineWidth5);
                    graphics.GFgX(s5, r.AFcx(), r.wFcg());
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.HorizontalLine:
                    var lineWidth4 = 2;
                    var s4 = new AxShape.AxLinePen(!drawMouseOver ? zUBD().StrongContrastUiColor : zUBD().IconSelectedColor, lineWidth4);
                    graphics.GFgX(s4, r.NFNz(), r.aFcr());
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopLeft:
                    // Hover paints the whole r with the highlight brush before the corner icon.
                    // The same pattern repeats in the other three corner cases.
                    if (drawMouseOver) graphics.aFg7(zUBD().HighlightColor.pABp(), r);
                    // Colour precedence: disabled gives VUNN at alpha 100; otherwise selected
                    // gives IconSelectedColor; otherwise vUBR() false gives KABK.fABu.YAdx();
                    // otherwise BUgJ(). The other three corners compute the same result as a
                    // single expression.
                    var iconColor1 = zUBD().VUNN().WithAlpha(100);
                    if (enabled)
                        iconColor1 = drawSelected ? zUBD().IconSelectedColor : !vUBR() ? KABK.fABu.YAdx() : zUBD().BUgJ();
                    var brush = iconColor1.pABp();

                    // The 8×8 target uses fixed coordinates rather than r. Each corner shifts it
                    // by one unit toward its side: (3,3), (3,2), (2,3) and (2,2). The lambda
                    // ignores its argument and returns the one captured brush.
                    oUin(graphics, pU1q.HU1M.corner_top_left as SAQD.sAQ7, new global::Geometry.Rect(3, 3, 8, 8), 1, _ => brush, null);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomLeft:
                    if (drawMouseOver) graphics.aFg7(zUBD().HighlightColor.pABp(), r);
                    // iconColor1 and brush were declared in the Corner_TopLeft section. Switch
                    // sections share one scope in C#, so they are reassigned here, which is valid
                    // because each is assigned before it is read.
                    iconColor1 = enabled ? (drawSelected ? zUBD().IconSelectedColor : !vUBR() ? KABK.fABu.YAdx() : zUBD().BUgJ()) : zUBD().VUNN().WithAlpha(100);
                    brush = iconColor1.pABp();

                    oUin(graphics, pU1q.HU1M.corner_bottom_left as SAQD.sAQ7, new global::Geometry.Rect(3, 2, 8, 8), 1, _ => brush, null);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_TopRight:
                    if (drawMouseOver) graphics.aFg7(zUBD().HighlightColor.pABp(), r);
                    iconColor1 = enabled ? (drawSelected ? zUBD().IconSelectedColor : !vUBR() ? KABK.fABu.YAdx() : zUBD().BUgJ()) : zUBD().VUNN().WithAlpha(100);
                    brush = iconColor1.pABp();

                    oUin(graphics, pU1q.HU1M.corner_top_right as SAQD.sAQ7, new global::Geometry.Rect(2, 3, 8, 8), 1, _ => brush, null);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Corner_BottomRight:
                    if (drawMouseOver) graphics.aFg7(zUBD().HighlightColor.pABp(), r);
                    iconColor1 = enabled ? (drawSelected ? zUBD().IconSelectedColor : !vUBR() ? KABK.fABu.YAdx() : zUBD().BUgJ()) : zUBD().VUNN().WithAlpha(100);
                    brush = iconColor1.pABp();

                    oUin(graphics, pU1q.HU1M.corner_bottom_right as SAQD.sAQ7, new global::Geometry.Rect(2, 2, 8, 8), 1, _ => brush, null);
                    return;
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
                    // Maps dt to its arrow style by looking up the key whose value is dt in HUG4,
                    // then draws the arrow pointing left. Adding a new left-facing type needs both
                    // a case label here and an entry in HUG4.
                    eUia(graphics, HUG4.GetKeyFromValue(dt), Quaratia.Platform.Direction.Left, r, drawMouseOver, drawSelected);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NoArrow:
                    // NoArrow passes ArrowStyle.None but points right, unlike the left-facing
                    // group above.
                    eUia(graphics, Quaratia.Platform.ArrowStyle.None, Quaratia.Platform.Direction.Right, r, drawMouseOver, drawSelected);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CirclePlus:
                    var lineWidth11 = 1d;
                    var s11 = drawMouseOver || drawSelected ? new AxShape.AxLinePen(zUBD().IconSelectedColor, lineWidth11) : new AxShape.AxLinePen(zUBD().StrongContrastUiColor, lineWidth11);
                    // The rectangle is forced to 12×12 at its current origin. The frame and the
                    // inner mark, inset by 3×3 through xUiZ, both use this fixed size.
                    r = new global::Geometry.Rect(r.X, r.Y, 12, 12);

                    graphics.aFgW(s11, r);
                    xUiZ(graphics, r, s11, new BAW8.BoundingBox(3, 3));
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CirclePlusSolid:
                    var lineWidth12 = 1d;
                    // The solid variant goes to nUiX, with the hover/selected fill colour,
                    // StrongContrastTextColor for the mark and a 3×3 inset.
                    nUiX(graphics, r, drawMouseOver || drawSelected ? zUBD().IconSelectedColor : zUBD().StrongContrastUiColor, zUBD().StrongContrastTextColor, lineWidth12, new BAW8.BoundingBox(3, 3));
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.CircleCross:
                    var circle = new oABs.ColorBrush(drawMouseOver || drawSelected ? zUBD().IconSelectedColor : zUBD().StrongContrastUiColor);
                    graphics.LFgl(circle, r);
                    var s13 = new AxShape.AxLinePen(zUBD().StrongContrastTextColor, 1d);
                    var m13 = 3;
                    // Two diagonals, inset 3 from each edge and by one pen width more on the right
                    // and bottom. For r (0,0,16,16) and width 1, the lines run from (3,3) to
                    // (12,12) and from (3,12) to (12,3).
                    graphics.GFgX(s13, r.Left + m13, r.Top + m13, r.Right - m13 - s13.Width, r.Bottom - m13 - s13.Width);
                    graphics.GFgX(s13, r.Left + m13, r.Bottom - m13 - s13.Width, r.Right - m13 - s13.Width, r.Top + m13);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.TourNextButton:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.OK:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.OKAlt:
                    var path3 = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    path3.AddRoundedRectangle((NA5v.GA5f)r, 2d, Quaratia.Platform.Position.All);
                    KABK.fABu bgColor3;
                    // Each of the three types has its own colour triple. In each, n1P5 is tested
                    // first, then O1P6, then a default. TourNextButton falls through to the last
                    // triple.
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.OK)
                        bgColor3 = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().nUgv() : global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().oUge() : zUBD().VUgd();
                    else if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.OKAlt)
                        bgColor3 = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().eUgb() : global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().fUgB() : zUBD().BUgF();
                    else
                        bgColor3 = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().qL4B() : global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().hUgE() : zUBD().aUg3();
                    var m3 = new AxShape.AxLinePen(bgColor3, 1);
                    var path3Brush = new oABs.ColorBrush(bgColor3);
                    // The fill and the outline use the same colour, so the outline only adds the
                    // stroke's width around the fill.
                    graphics.QFgk(path3Brush, path3);
                    graphics.nFgu(m3, path3);
                    // The object initializer runs after the constructor, so its word trimming and
                    // centred alignment replace the Near/None values passed in. The other text
                    // formats in this method follow the same pattern.
                    var sf3 = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    var color3 = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().tUgQ() : zUBD().uUgh();
                    graphics.PFgp(drawText, iUY9(), color3.pABp(), r, sf3);
                    return;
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
                    // Right-facing twin of the left group. It looks up dt in iUG8 instead of HUG4
                    // and passes Direction.Right.
                    eUia(graphics, iUG8.GetKeyFromValue(dt), Quaratia.Platform.Direction.Right, r, drawMouseOver, drawSelected);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRect:
                    // The outline and the label share one state colour, chosen as MUVU when n1P5
                    // holds, else kUVA when O1P6 holds, else uUVq. Only the outline is drawn, at
                    // width 2 with radius 3.
                    var buttonColor = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().MUVU() : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().kUVA() : zUBD().uUVq());
                    var path2 = new AAfl.ShapePath(2d, Quaratia.Platform.BoxModel.BorderBox);
                    path2.AddRoundedRectangle((NA5v.GA5f)r, 3d, Quaratia.Platform.Position.All);
                    var color2 = new AxShape.AxLinePen(buttonColor, 2);
                    graphics.nFgu(color2, path2);
                    var fo = new FontServices.FontSpec(lLQ0.ELQe.ULf1(400826), IUi1(sz));
                    var sf2 = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    graphics.PFgp(drawText, fo, new oABs.ColorBrush(buttonColor), r, sf2);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.PrimaryButton:
                    // Y1PJ also selects the hover colour oUge here, which the OK case does not do.
                    // The path has a null width and is only filled, never stroked.
                    var buttonColor2 = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) || global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(cs) ? zUBD().oUge() : zUBD().VUgd()) : zUBD().nUgv();
                    var path4 = new AAfl.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                    path4.AddRoundedRectangle((NA5v.GA5f)r, 2d, Quaratia.Platform.Position.All);
                    graphics.QFgk(new oABs.ColorBrush(buttonColor2), path4);
                    var sf4 = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    var color4 = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().tUgQ() : zUBD().uUgh();
                    // Micro buttons use the iUY9 font; every other size uses wUYA.
                    graphics.PFgp(drawText, sz != Quaratia.Platform.ControlSize.Micro ? wUYA() : iUY9(), color4.pABp(), r, sf4);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RoundedRectPrime:
                    // Same colour scheme as RoundedRect plus the Y1PJ hover test, but filled. The
                    // label always uses uUgh, whatever the state.
                    var buttonColor3 = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().MUVU() : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) || global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(cs) ? zUBD().kUVA() : zUBD().uUVq());
                    var path5 = new AAfl.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                    path5.AddRoundedRectangle((NA5v.GA5f)r, 3d, Quaratia.Platform.Position.All);
                    graphics.QFgk(new oABs.ColorBrush(buttonColor3), path5);
                    var sf5 = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    graphics.PFgp(drawText, wUYA(), new oABs.ColorBrush(zUBD().uUgh()), r, sf5);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.AccountOption:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Login:
                    var isWelcomeScreen = controlContext == Quaratia.Platform.ControlContext.WelcomeScreen;
                    var iconColor = isWelcomeScreen ? (uABq.BrushBase)new oABs.ColorBrush(KABK.fABu.jAt1()) : zUBD().BUgJ().pABp();
                    // Only the welcome screen draws the person glyph. It is a 6.7×6.4 ellipse at
                    // (6, 5.3) from r.rFN8(), above an 11.7×4.8 shape with rounded top corners
                    // that starts 2.5 further left and 1 below the ellipse.
                    if (isWelcomeScreen)
                    {
                        var icon1 = new AAfl.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
                        var icon2 = new global::Geometry.Rect(r.rFN8() + new global::Quaratia.Geometry.Vector2D(6, 5.3), 6.7d, 6.4d);

                        icon1.AddEllipse((NA5v.GA5f)icon2);

                        graphics.QFgk(iconColor, icon1);

                        var icon3 = new AAfl.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
                        var icon4 = new global::Geometry.Rect(icon2.Left - 2.5, icon2.Bottom + 1, 11.7, 4.8);

                        icon3.AddTopRoundedRectangle((NA5v.GA5f)icon4, 3d, 0d);

                        graphics.QFgk(iconColor, icon3);
                    }


                    // Welcome screen text uses size 9 in the jAt1 colour; elsewhere it uses size
                    // 11 in PrimaryTextColor.
                    var fontSize = isWelcomeScreen ? 9 : 11;
                    var f = new FontServices.FontSpec(Current.XUBP(), fontSize);
                    var textColor = !isWelcomeScreen ? zUBD().PrimaryTextColor.pABp() : (uABq.BrushBase)new oABs.ColorBrush(KABK.fABu.jAt1());

                    var sf = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };

                    // The label starts 17 units right of r but keeps r's full size, so its box
                    // reaches 17 units past r's right edge.
                    graphics.PFgp(drawText, f, textColor, new global::Geometry.Rect(r.Location + new global::Quaratia.Geometry.Vector2D(17, 0), r.Size), sf);
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.AccountOption)
                    {
                        var path6 = new AAfl.ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                        // The chevron is a 10×5 box placed 17 units (or 7 on the welcome screen)
                        // from r.aFcr(). It is drawn as two lines through three of the box's
                        // points, in the same brush as the icon.
                        var path6arrow = !isWelcomeScreen ? new global::Geometry.Rect(r.aFcr().Offset(17, 0), new global::Geometry.Size2D(10, 5)) : new global::Geometry.Rect(r.aFcr().Offset(7, 0), new global::Geometry.Size2D(10, 5));
                        path6.AddLine(path6arrow.rFN8(), path6arrow.wFcg());
                        path6.AddLine(path6arrow.wFcg(), path6arrow.lFNJ());
                        graphics.nFgu(new AxShape.AxLinePen(iconColor), path6);
                    }
                    // break has the same effect as return here, because nothing follows the
                    // switch.
                    break;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Close:
                    var iconSVGOrPNG = pU1q.HU1M.close as SAQD.sAQ7;
                    MUiv(graphics, iconSVGOrPNG, r, state);
                    break;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.ManageAccounts:
                    var path1z = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    path1z.AddRoundedRectangle((NA5v.GA5f)r, 2d, Quaratia.Platform.Position.All);
                    var m1z = new AxShape.AxLinePen(!global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().ButtonBorderColor : zUBD().HUgS(), 1);

                    // The RL4w background appears only when O1P6 holds and n1P5 does not. Every
                    // other state uses PrimaryBackgroundColor.
                    var bgColor1z = !global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().PrimaryBackgroundColor : (!global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().RL4w() : zUBD().PrimaryBackgroundColor);
                    var path1zBrush = new oABs.ColorBrush(bgColor1z);

                    graphics.QFgk(path1zBrush, path1z);

                    graphics.nFgu(m1z, path1z);

                    var sf1z = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    var color1z = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().SecondaryButtonTextColor : zUBD().HUgS();
                    // Cancel uses the iUY9 font and ManageAccounts uses TUYB; the colours and
                    // layout are the same for both.
                    graphics.PFgp(drawText, dt != Quaratia.Platform.WindowlessControls.CustomDrawType.ManageAccounts ? iUY9() : TUYB(), new oABs.ColorBrush(color1z), r, sf1z);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimaryAlt:
                    var pathz = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    pathz.AddRoundedRectangle((NA5v.GA5f)r, 2d, Quaratia.Platform.Position.All);
                    KABK.fABu bgColorz;
                    // Uses the same colour triples as OK and OKAlt, but the label font is wUYA
                    // rather than iUY9.
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountPrimary)
                        bgColorz = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().nUgv() : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().oUge() : zUBD().VUgd());
                    else
                        bgColorz = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().eUgb() : global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().fUgB() : zUBD().BUgF();
                    var mz = new AxShape.AxLinePen(bgColorz, 1);
                    var patzhBrush = new oABs.ColorBrush(bgColorz);
                    graphics.QFgk(patzhBrush, pathz);
                    graphics.nFgu(mz, pathz);

                    var sfz = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    var colorz = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().uUgh() : zUBD().tUgQ();
                    graphics.PFgp(drawText, wUYA(), colorz.pABp(), r, sfz);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondaryAlt:
                    var sfzz = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    KABK.fABu colorzz;
                    // The secondary types draw text only, with no frame. Under n1P5 both use
                    // DisabledTextColor; otherwise each uses its own hover and default pair.
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.WebAccountSecondary)
                        colorzz = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().DisabledTextColor : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().oUge() : zUBD().VUgd());
                    else
                        colorzz = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().DisabledTextColor : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().fUgB() : zUBD().BUgF());
                    graphics.PFgp(drawText, wUYA(), colorzz.pABp(), r, sfzz);
                    // The underline is drawn only when O1P6 holds and n1P5 does not. The text is
                    // measured with a 65000 width limit so the measured width does not depend on
                    // r. For a measured width of 40, the line runs from wFcg()+(-20,-1) to
                    // wFcg()+(21,-1).
                    if (!global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs))
                    {
                        var textSize = graphics.dFNg(drawText, wUYA(), 65000, true);
                        graphics.GFgX(colorzz.VABz(2), r.wFcg() - new global::Quaratia.Geometry.Vector2D(textSize.Width / 2, 1), r.wFcg() + new global::Quaratia.Geometry.Vector2D(textSize.Width / 2 + 1, -1));
                    }
                    break;

                case Quaratia.Platform.WindowlessControls.CustomDrawType.NameFilter:
                    var color5 = drawMouseOver || drawSelected ? zUBD().PrimaryUiAccentColor : zUBD().StrongContrastUiColor;
                    // Draws a fixed resource string in the XUBP() font at size 12, coloured
                    // PrimaryUiAccentColor when hovered or selected.
                    graphics.PFgp(lLQ0.ELQe.ULf1(400844), new FontServices.FontSpec(XUBP(), 12), new oABs.ColorBrush(color5), r);
                    if (drawSelected)
                    {
                        // The 18×18 box is centred on r's size but measured from the origin, not
                        // from r.Location. For r 30×20 it starts at (6,1). The selection line is
                        // drawn 2 units in from each end, with windowedButtonOpacity as the pen
                        // width.
                        var rectangleF3 = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(r.Width / 2 - 9, r.Height / 2 - 9), new global::Geometry.Size2D(18, 18));
                        graphics.GFgX(new AxShape.AxLinePen(color5, windowedButtonOpacity), rectangleF3.rFN8() + new global::Quaratia.Geometry.Vector2D(2, 0), rectangleF3.WFNp() + new global::Quaratia.Geometry.Vector2D(-2, 0));
                    }
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown:
                    {
                        // Builds a throwaway drop-down control carrying the caller's context,
                        // state, size and rectangle, and lets tUBL paint it before any text goes
                        // on top.
                        var dropDown = new AUV7.yUVk();
                        dropDown.sUV4(controlContext);
                        dropDown.oUVC(Quaratia.Platform.ControlType.DropDownList);
                        dropDown.FUIq(true);
                        dropDown.State = cs;
                        dropDown.UUV2(sz);
                        dropDown.CUIN(r);
                        dropDown.hUIs(false);
                        tUBL(graphics, dropDown);
                        if (!string.IsNullOrEmpty(drawText))
                        {
                            // The text box drops oUEs from the right, then is adjusted with the
                            // (6,5,-6,-5) rectangle before cUi3 draws the text top-left aligned.
                            // Empty or null text skips this block.
                            var textRect = new global::Geometry.Rect(r.Location, r.Size - new global::Geometry.Size2D(oUEs, 0));
                            textRect += new global::Geometry.Rect(6, 5, -6, -5);
                            var sfDropDown = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) { HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near };
                            cUi3(graphics, drawText, iUY9(), new global::QuaratiaRP.QMc4(zUBD().PrimaryTextColor), sfDropDown, enabled, textRect, false);
                        }
                        return;
                    }

                case Quaratia.Platform.WindowlessControls.CustomDrawType.Browse:
                    var browseIcon = pU1q.HU1M.browse as SAQD.sAQ7;
                    // Recolours the shared browse icon through iAf3 before drawing it into r.
                    browseIcon.iAf3(s => s.yBHy(DfZE));
                    graphics.bFg8(browseIcon, r);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.MoreLessInfo:
                    var toggleIcon = drawSelected ? (EAkj.xAkT)pU1q.HU1M.settings_less : pU1q.HU1M.settings_more;
                    (toggleIcon as SAQD.sAQ7).oAfi(s => new oABs.ColorBrush(y5Ga));
                    // The icon is picked again instead of reusing toggleIcon, so any change to the
                    // selection rule must be made in both places. The last argument is 0.8 on
                    // hover, otherwise 1.
                    graphics.bFg8(drawSelected ? (EAkj.xAkT)pU1q.HU1M.settings_less : pU1q.HU1M.settings_more, r, drawMouseOver ? 0.8 : 1);
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceHorizontal:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SliceVertical:
                    // Selected fills r at alpha 85 and hover at alpha 34, with selected taking
                    // precedence. Neither state leaves the background unfilled by this case.
                    if (drawSelected || drawMouseOver)
                    {
                        var color7 = new AAfl.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
                        color7.AddRoundedRectangle((NA5v.GA5f)r, 2d, Quaratia.Platform.Position.All);
                        graphics.QFgk(drawSelected ? zUBD().ExtTextColor.WithAlpha(85).pABp() : zUBD().ExtTextColor.WithAlpha(34).pABp(), color7);
                    }
                    var lineWidth7 = 2;
                    var m7 = r + new global::Geometry.Rect(5, 5, -10, -10);
                    var s7 = new AxShape.AxLinePen(zUBD().ExtTextColor, lineWidth7);
                    // SliceBoth draws both lines; each single-direction type draws one. The lines
                    // use the same point pairs as HorizontalLine and VerticalLine, but on the
                    // inset rectangle m7.
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth || dt == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceHorizontal)
                        graphics.GFgX(s7, m7.NFNz(), m7.aFcr());
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceBoth || dt == Quaratia.Platform.WindowlessControls.CustomDrawType.SliceVertical)
                        graphics.GFgX(s7, m7.AFcx(), m7.wFcg());
                    return;

                case Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow:
                case Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow:
                    var drawWidth2 = 7;
                    var drawHeight2 = 11;
                    // The 7×11 arrow box is centred on r's size from the origin. For r 21×21 it
                    // sits at (7,5).
                    var drawBounds2 = new global::Geometry.Rect((r.Width - drawWidth2) / 2d, (r.Height - drawHeight2) / 2d, drawWidth2, drawHeight2);
                    // Pressed and hover share the selected icon colour. When disabled the arrow uses VUNN.
                    var color6 = !enabled ? zUBD().VUNN() : (drawPressed || drawMouseOver ? zUBD().IconSelectedColor : OUrW.oUr0.GUNC());
                    var s6 = new AxShape.AxLinePen(color6, 1d);
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.PreviousArrow)
                        graphics.DFgZ(s6, new global::Quaratia.Geometry.Vector2D[] { drawBounds2.WA4F(), drawBounds2.NFNz(), drawBounds2.LA4T().Offset(0, 1) });
                    if (dt == Quaratia.Platform.WindowlessControls.CustomDrawType.NextArrow)
                        graphics.DFgZ(s6, new global::Quaratia.Geometry.Vector2D[] { drawBounds2.rFN8().Offset(1, 0), drawBounds2.kA43().Offset(1, 0), drawBounds2.NA49().Offset(1, 1) });
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonLeft:
                    var pathsp = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    // The left half passes 270 and the right half passes 90 to
                    // AddTopRoundedRectangle. Both halves use the OK colour triple, so the pair
                    // renders as one button.
                    pathsp.AddTopRoundedRectangle((NA5v.GA5f)r, 2, 270);

                    var bgColor2sp = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().nUgv() : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().oUge() : zUBD().VUgd());
                    var msp = new AxShape.AxLinePen(bgColor2sp, 1);
                    var pathspBrush = new oABs.ColorBrush(bgColor2sp);

                    graphics.QFgk(pathspBrush, pathsp);

                    graphics.nFgu(msp, pathsp);
                    var sfsp = new EAnD.cAn7(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
                    { Trimming = Quaratia.Platform.AxStringTrimming.Word, HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near, VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center };
                    // The label box is moved by the caller's offset, left-aligned and vertically
                    // centred, so the caller controls the space left beside the text.
                    var textRectsp = new global::Geometry.Rect(r.Location + offset, r.Size);
                    var colorsp = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().tUgQ() : zUBD().uUgh();
                    graphics.PFgp(drawText, iUY9(), colorsp.pABp(), textRectsp, sfsp);
                    return;

                case Quaratia.Platform.WindowlessControls.CustomDrawType.SplitButtonRight:
                    var rsp = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    rsp.AddTopRoundedRectangle((NA5v.GA5f)r, 2, 90);
                    var bgColor2rsp = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? zUBD().nUgv() : (global::Quaratia.Platform.PlatformEnumExtensions.O1P6(cs) ? zUBD().oUge() : zUBD().VUgd());
                    var mrsp = new AxShape.AxLinePen(bgColor2rsp, 1);
                    var rspBrushsp = new oABs.ColorBrush(bgColor2rsp);

                    graphics.QFgk(rspBrushsp, rsp);
                    graphics.nFgu(mrsp, rsp);
                    var rectSizersp = new global::Geometry.Size2D(7, 4);
                    // Centres a 7×4 triangle, shifts it one unit up and left, then rounds. For r
                    // (0,0,20,24), x = Round(5.5) = 6 under C#'s round-half-to-even and y =
                    // Round(9) = 9.
                    var locationrsp = new global::Quaratia.Geometry.Vector2D(Math.Round(r.Location.X + ((r.Width - rectSizersp.Width) / 2) - 1), Math.Round(r.Location.Y + ((r.Height - rectSizersp.Height) / 2) - 1));
                    var pathrsp = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                    pathrsp.AddTriangle((NA5v.GA5f)new global::Geometry.Rect(locationrsp, rectSizersp), 180, Quaratia.Platform.Drawing.TurnDirection.None);

                    var textColorrsp = global::Quaratia.Platform.PlatformEnumExtensions.n1P5(cs) ? (zUBD().tUgQ()) : (zUBD().uUgh());

                    var mrsptri = textColorrsp.VABz(1);

                    // The triangle is stroked and filled in the label colour: tUgQ when n1P5
                    // holds, otherwise uUgh.
                    graphics.nFgu(mrsptri, pathrsp);
                    graphics.QFgk(textColorrsp.pABp(), pathrsp);


                    return;

                case Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddCol:
                    // The background is always painted first, and the CL8E overlay is added on top
                    // when pressed or hovered.
                    graphics.aFg7(zUBD().PrimaryBackgroundColor.pABp(), r);
                    if (drawPressed || drawMouseOver)
                        graphics.aFg7(zUBD().CL8E().pABp(), r);
                    // The add icon is centred in a top band twice uUG5 tall, not in the whole
                    // rectangle. It is drawn with the Default state whatever the button's state.
                    global::Geometry.Rect drawToBounds = new global::Geometry.Rect(r.Location, new global::Geometry.Size2D(r.Width, 2 * uUG5));
                    var color8 = zUBD().DL8d().VABz(1);
                    var image8 = pU1q.HU1M.datagrid_add;
                    MUiv(graphics, image8, new global::Geometry.Rect(drawToBounds.Center.Offset(-image8.Width / 2, -image8.Height / 2), image8.Size), Quaratia.Platform.ButtonRenderState.Default);
                    // Two border lines are drawn through rFN8, SFN2 and WFNp in DL8d. AddRow uses
                    // lFNJ as the middle point instead.
                    graphics.GFgX(color8, r.rFN8(), r.SFN2());
                    graphics.GFgX(color8, r.SFN2(), r.WFNp());
                    return;
                case Quaratia.Platform.WindowlessControls.CustomDrawType.RepeaterAddRow:
                    graphics.aFg7(zUBD().PrimaryBackgroundColor.pABp(), r);
                    if (drawPressed || drawMouseOver)
                        graphics.aFg7(zUBD().CL8E().pABp(), r);
                    var image9 = pU1q.HU1M.datagrid_add;
                    // The row icon sits 7 units right of r.NFNz() and is raised by half its own
                    // height. It is drawn with the Default state like the column variant.
                    MUiv(graphics, image9, new global::Geometry.Rect(r.NFNz().Offset(7, -image9.Height / 2), image9.Size), Quaratia.Platform.ButtonRenderState.Default);
                    var color9 = zUBD().DL8d().VABz(1);
                    graphics.GFgX(color9, r.rFN8(), r.lFNJ());
                    graphics.GFgX(color9, r.lFNJ(), r.WFNp());
                    return;
            }

        }
    }
}
