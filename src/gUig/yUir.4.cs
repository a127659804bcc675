/*
 * Paints several control kinds by casting the untyped painter and control arguments to their
 * concrete types and issuing fill, stroke and line calls in a fixed order, with colours taken from
 * zUBD(). QUBA draws a segmented button group or tab strip, OUBM a split button with an arrow
 * area, QUBq a text box frame, and tUBL a combo box frame with its drop-down glyph. VUBI fills a
 * new control description from loose parameters and passes it to tUBL. OUBM and tUBL use sUio for
 * the glyph, and QUBA uses DUBO for focus outlines.
 */
namespace gUig
{
    public abstract partial class yUir
    {
        public static void QUBA(object painter, object control)
        {
            // bounds supplies the top and height of every segment and the final outline; segment x
            // positions come from offset instead, which starts at 0 rather than bounds.X.
            global::Geometry.Rect bounds = ((AUV7.yUVk)control).AUIg();
            bool isTab = ((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.Tab;
            KABK.fABu selectionColor = KABK.fABu.Selection;
            // Separators and the outline use MediumUiColor when the control is enabled and VUgg()
            // when it is not; the next line overrides both with Selection for an adaptive bar in
            // edit-all mode.
            KABK.fABu lineColor = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(((AUV7.yUVk)control).State) ? zUBD().MediumUiColor : zUBD().VUgg();
            if (((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.AdaptiveBar && ((OUIl.hUIK)control).EditAllAdaptive) lineColor = KABK.fABu.Selection;
            // widths and states are read by the same index, so states needs an entry for every
            // width.
            var widths = eVaz.mVap.lVD1<double>(((OUIl.hUIK)control).ButtonWidths);
            var states = eVaz.mVap.lVD1<Quaratia.Platform.ControlState>(((OUIl.hUIK)control).ButtonStates);
            double offset = 0;
            // lastIndex is compared with index to pick out the final segment, which gets a
            // one-unit narrower edge rectangle and hover rectangle and no trailing separator.
            int lastIndex = eVaz.mVap.CV6u(widths);
            System.Collections.Generic.List<global::Geometry.Rect> focusRects = new System.Collections.Generic.List<global::Geometry.Rect>();
            global::Geometry.Rect hoverRect = global::Geometry.Rect.Empty;
            AAfl.ShapePath selectedBorder = null;
            global::Geometry.Rect selectedRect = global::Geometry.Rect.Empty;
            // offset grows in the loop increment, so each segment starts where the previous one
            // ended: widths 40 and 30 give cells starting at 0 and 40.
            for (int index = 0; index < widths.Count; offset += widths[index], index++)
            {
                Quaratia.Platform.ControlState
                itemState = states[index];
                bool
                enabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(itemState);
                bool
                marked = global::Quaratia.Platform.PlatformEnumExtensions.a1PP(itemState);
                bool
                hovered = enabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(itemState);
                // cell is one unit wider than its width, so neighbours overlap by one; with widths
                // 40 and 30, cell 0 spans 0 to 41 and cell 1 spans 40 to 71. innerCell adds (1, 0,
                // -1, 0) only for segments after the first.
                global::Geometry.Rect
                cell = new global::Geometry.Rect(offset, bounds.Top, widths[index] + 1, bounds.Height),
                innerCell = cell + new global::Geometry.Rect(index == 0 ? 0 : 1, 0, -1, 0);
                AAfl.ShapePath
                cellBorder = AAfl.ShapePath.CreateRoundedRectangle(innerCell, new BAW8.BoundingBox(0d), Quaratia.Platform.BoxModel.BorderBox, 0);
                // The selection fill needs an enabled segment, SUyI false, and either a tab strip
                // with a single segment or a marked segment outside an AlignmentControl context.
                if (enabled && ((isTab && widths.Count == 1) || (marked && ((AUV7.yUVk)control).sUV5() != Quaratia.Platform.ControlContext.AlignmentControl)) && !((OUIl.hUIK)control).SUyI())
                {
                    uABq.BrushBase fill;
                    // Adaptive bars fill with the raw selection colour; other controls use the
                    // group-selected colour when zUyN is set, else the tab colour, else the
                    // control's own MUyU colour.
                    if (((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.AdaptiveBar)
                        fill = selectionColor.pABp();
                    else
                        fill = (((OUIl.hUIK)control).zUyN() ? zUBD().ButtonGroupSelectedColor : isTab ? zUBD().mL40() : ((OUIl.hUIK)control).MUyU()).pABp();
                    ((xAkU.PAk1)painter).QFgk(fill, cellBorder);
                }
                else if ((isTab || ((OUIl.hUIK)control).zUyN()) && !((OUIl.hUIK)control).SUyI())
                {
                    // Segments that are not filled as selected still get a background in tab
                    // strips or when zUyN is set; the edit-all highlight takes precedence, then
                    // the enabled or disabled mouse-over colours.
                    KABK.fABu fillColor;
                    if (((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.AdaptiveBar && ((OUIl.hUIK)control).EditAllAdaptive)
                        fillColor = zUBD().GroupHighlightColor;
                    else if (!isTab)
                        fillColor = enabled ? zUBD().ButtonMouseoverColor : zUBD().HL47();
                    else
                        fillColor = zUBD().SL4W();
                    ((xAkU.PAk1)painter).QFgk(fillColor.pABp(), cellBorder);
                }
                // Overlay bookkeeping runs only for tab strips or zUyN controls; the rectangles
                // collected here are drawn after the loop, on top of the outline.
                if (isTab || ((OUIl.hUIK)control).zUyN())
                {
                    // edgeCell is taken before the widening below, and on the last segment it is
                    // one unit narrower so the selection border stays inside the control.
                    global::Geometry.Rect
                    edgeCell = index != lastIndex ? cell : new global::Geometry.Rect(cell.X, cell.Y, cell.Width - 1, cell.Height);
                    if (index != 0)
                    {
                        // Widening moves the left edge one unit left, so the separator drawn from
                        // cell at the end of this iteration sits on the shared boundary; innerCell
                        // was computed earlier and is unaffected.
                        cell.X--;
                        cell.Width++;
                    }
                    // A focus rectangle is kept only while the whole control is in the Y1PJ state
                    // and this segment's index equals VUI2().
                    if (enabled && global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(((AUV7.yUVk)control).State) && index == ((OUIl.hUIK)control).VUI2())
                        focusRects.Add(innerCell);
                    // Only the segment whose index equals eUyx() and is enabled supplies the
                    // selection border; a disabled selected segment leaves selectedBorder null.
                    if (enabled && index == ((OUIl.hUIK)control).eUyx())
                    {
                        selectedBorder = AAfl.ShapePath.CreateRoundedRectangle(edgeCell, null, Quaratia.Platform.BoxModel.BorderBox, 0);
                        selectedRect = edgeCell;
                    }
                    // The selected segment never gets a hover rectangle; the size subtracted is 1
                    // wide on the last segment and 1 high for tabs, otherwise 0.
                    if (index != ((OUIl.hUIK)control).eUyx() && hovered)
                        hoverRect = innerCell - new global::Geometry.Size2D(index != lastIndex ? 0 : 1, isTab ? 1 : 0);
                }
                // Plain groups stop after the fills; they get no separators, outline or overlays.
                if (!isTab && !((OUIl.hUIK)control).zUyN()) continue;
                if (index != lastIndex)
                {
                    // No separator follows the last segment, and SUIF suppresses every separator.
                    if (((AUV7.yUVk)control).SUIF()) continue;
                    ((xAkU.PAk1)painter).GFgX(lineColor.VABz(1), cell.lFNJ() - new global::Quaratia.Geometry.Vector2D(1, -1), cell.WFNp() - new global::Quaratia.Geometry.Vector2D(1, 1));
                }
            }
            if (!isTab && !((OUIl.hUIK)control).zUyN()) return;
            // The outline comes after all segment fills so the fills cannot cover it; SUIF
            // suppresses it, matching the separators.
            if (!((AUV7.yUVk)control).SUIF())
            {
                var outline = AAfl.ShapePath.CreateRoundedRectangle(bounds, new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox, 0);
                ((xAkU.PAk1)painter).nFgu(lineColor.VABz(1), outline);
            }
            // Focus outlines are drawn with square corners, after the outline so they stay
            // visible.
            foreach (var focusRect in focusRects)
                DUBO(painter, focusRect, 0);
            if (selectedBorder != null)
            {
                // Tabs mark the selection with a 2-wide accent line between the NA49 and LA4T
                // points of the adjusted rectangle, moved down one unit; other groups stroke the
                // saved border instead.
                if (isTab)
                {
                    selectedRect += new global::Geometry.Size2D(1, -1);
                    ((xAkU.PAk1)painter).GFgX(zUBD().PrimaryUiAccentColor.VABz(2), selectedRect.NA49() + new global::Quaratia.Geometry.Vector2D(0, 1), selectedRect.LA4T() + new global::Quaratia.Geometry.Vector2D(0, 1));
                }
                else
                {
                    // Adaptive bars outline the selected segment in the raw selection colour,
                    // matching their fill.
                    var selectedColor = ((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.AdaptiveBar ? selectionColor : zUBD().ButtonGroupSelectedColor;
                    ((xAkU.PAk1)painter).nFgu(selectedColor.VABz(1), selectedBorder);
                }
            }
            // hoverRect starts as Rect.Empty and is set only for a hovered, unselected segment;
            // BA4o decides whether it is drawn, with the same accent line as the selection for
            // tabs and a rounded border otherwise.
            if (!hoverRect.BA4o())
            {
                if (isTab)
                    ((xAkU.PAk1)painter).GFgX(zUBD().PrimaryUiAccentColor.VABz(2), hoverRect.NA49() + new global::Quaratia.Geometry.Vector2D(0, 1), hoverRect.LA4T() + new global::Quaratia.Geometry.Vector2D(0, 1));
                else
                {
                    var hoverBorder = AAfl.ShapePath.CreateRoundedRectangle(hoverRect, new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox, 0);
                    ((xAkU.PAk1)painter).nFgu(zUBD().ButtonMouseOverBorderColor.VABz(1), hoverBorder);
                }
            }
        }
        public static void OUBM(object painter, object control)
        {
            var
            bounds = ((AUV7.yUVk)control).AUIg();
            // The base painting from oUB1 comes first, so everything below is layered over it.
            oUB1(painter, control, false, 2, null, null, null, null);
            Quaratia.Platform.ControlState state = ((AUV7.yUVk)control).State;
            // hovered also requires the w1P8 state to be absent, so that state suppresses the
            // hover outline at the end.
            bool enabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state), hovered = enabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state) && !global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state);
            // The arrow area is the rightmost 14 units, measured from x = 0: a width of 100 gives
            // an area from 86 to 100, and textBorder, 87 wide, overlaps it by one unit.
            double splitX = bounds.Width - 14;
            global::Geometry.Rect
            arrowArea = new global::Geometry.Rect(splitX, bounds.Y, 14, bounds.Height);
            AAfl.ShapePath
            arrowBorder = AAfl.ShapePath.CreateRoundedRectangle(arrowArea, null, Quaratia.Platform.BoxModel.BorderBox, 0),
            fullBorder = AAfl.ShapePath.CreateRoundedRectangle(bounds, null, Quaratia.Platform.BoxModel.BorderBox, 0),
            textBorder = AAfl.ShapePath.CreateRoundedRectangle(new global::Geometry.Rect(bounds.X, bounds.Y, splitX + 1, bounds.Height), null, Quaratia.Platform.BoxModel.BorderBox, 0);
            AxShape.AxLinePen
            separatorColor = zUBD().PrimaryBorderColor.VABz(1);
            // The separator uses O1P6 directly rather than hovered, so it is still drawn in the
            // w1P8 state; it is skipped when NUyK is set.
            if (!((JUye.hUyn)control).NUyK() && enabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state))
                ((xAkU.PAk1)painter).GFgX(separatorColor, new global::Quaratia.Geometry.Vector2D(splitX, arrowArea.Top), new global::Quaratia.Geometry.Vector2D(splitX, arrowArea.Bottom));
            // With RUyZ set, the whole button or only the arrow area, depending on NUyK, is
            // stroked in the primary border colour and then filled with the xL4f colour.
            if (((JUye.hUyn)control).RUyZ())
            {
                if (((JUye.hUyn)control).NUyK())
                {
                    ((xAkU.PAk1)painter).nFgu(zUBD().PrimaryBorderColor.VABz(1), fullBorder);
                    ((xAkU.PAk1)painter).QFgk(zUBD().xL4f().pABp(), fullBorder);
                }
                else
                {
                    ((xAkU.PAk1)painter).nFgu(zUBD().PrimaryBorderColor.VABz(1), arrowBorder);
                    ((xAkU.PAk1)painter).QFgk(zUBD().xL4f().pABp(), arrowBorder);
                }
            }
            else if (((JUye.hUyn)control).rUy0())
            {
                // With rUy0 set, the fill covers the whole button or only the text part, with a
                // soft-contrast border; RUyZ takes precedence over this branch.
                if (((JUye.hUyn)control).NUyK())
                {
                    ((xAkU.PAk1)painter).nFgu(zUBD().SoftContrastUiColor.VABz(1), fullBorder);
                    ((xAkU.PAk1)painter).QFgk(zUBD().xL4f().pABp(), fullBorder);
                }
                else
                {
                    ((xAkU.PAk1)painter).nFgu(zUBD().SoftContrastUiColor.VABz(1), textBorder);
                    ((xAkU.PAk1)painter).QFgk(zUBD().xL4f().pABp(), textBorder);
                }
            }
            else if (hovered)
                ((xAkU.PAk1)painter).nFgu(zUBD().SoftContrastUiColor.VABz(1), fullBorder);
            // The glyph box is 6 by 8, 12 units from the right and vertically centred: a height of
            // 24 gives y from 8 to 16, so the chevron tip sits at 16.
            double arrowX = bounds.Width - 12, arrowY = bounds.Height / 2 - 4;
            sUio(painter, new global::Geometry.Rect(arrowX, arrowY, 6, 8), ((AUV7.yUVk)control).sUV5(), enabled, false, false, false);
        }
        public static void QUBq(object painter, object control)
        {
            var
            bounds = ((AUV7.yUVk)control).AUIg();
            Quaratia.Platform.ControlState state = ((AUV7.yUVk)control).State;
            bool
            enabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state);
            global::Quaratia.Platform.PlatformEnumExtensions.IsError(state);
            bool
            hovered = enabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state),
            focused = global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(state);
            // These contexts, and controls with SUIF set, get no background or border at all.
            if (((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.PlainScrollableTextBox || ((AUV7.yUVk)control).SUIF() || ((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.Footnote)
                return;
            var
            border = new AAfl.ShapePath(1, Quaratia.Platform.BoxModel.BorderBox);
            // One rectangular path serves as the border in both palette branches below.
            border.AddRectangle((NA5v.GA5f)bounds);
            // AnnEditor uses its own palette: when focused it takes the LL81 background and LL4R
            // border.
            if (((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.AnnEditor)
            {
                if (focused)
                {
                    ((xAkU.PAk1)painter).aFg7(zUBD().LL81().pABp(), bounds);
                    ((xAkU.PAk1)painter).nFgu(zUBD().LL4R().VABz(1), border);
                }
                else
                {
                    // An unfocused AnnEditor picks its background by precedence sUIH, then hover,
                    // then default, and gets a border only while hovered.
                    if (((AUV7.yUVk)control).sUIH()) ((xAkU.PAk1)painter).aFg7(zUBD().DL4k().pABp(), bounds);
                    else if (hovered) ((xAkU.PAk1)painter).aFg7(zUBD().HL8y().pABp(), bounds);
                    else ((xAkU.PAk1)painter).aFg7(zUBD().sL8I().pABp(), bounds);
                    if (hovered)
                        ((xAkU.PAk1)painter).nFgu(zUBD().hL46().VABz(1), border);
                }
            }
            else
            {
                // Other text boxes always get a background and a border; border colour precedence
                // is focused, hovered, enabled, then disabled.
                if (focused)
                    ((xAkU.PAk1)painter).aFg7(zUBD().TextBoxActiveBackgroundColor.pABp(), bounds);
                else
                    ((xAkU.PAk1)painter).aFg7((enabled ? zUBD().DL4k() : zUBD().HL47()).pABp(), bounds);
                var
                borderColor = focused ? zUBD().LL4R() : hovered ? zUBD().hL46() : enabled ? zUBD().DL4k() : zUBD().HL47();
                ((xAkU.PAk1)painter).nFgu(borderColor.VABz(1), border);
            }
        }
        public static void tUBL(object painter, object control)
        {
            bool
            isToolbar = Quaratia.Platform.ControlContext.MainToolbar == ((AUV7.yUVk)control).sUV5(),
            isIconList = ((AUV7.yUVk)control).sUV5() == Quaratia.Platform.ControlContext.IconSelectList;
            global::Geometry.Rect
            bounds = ((AUV7.yUVk)control).AUIg();
            Quaratia.Platform.ControlState state = ((AUV7.yUVk)control).State;
            bool
            enabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state),
            focused = global::Quaratia.Platform.PlatformEnumExtensions.Y1PJ(state),
            hovered = enabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state),
            marked = enabled && global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state);
            AAfl.ShapePath
            border = new AAfl.ShapePath(1, Quaratia.Platform.BoxModel.BorderBox);
            // Toolbar combo boxes get corners of radius 2 on all sides; every other context gets a
            // square rectangle.
            if (isToolbar)
                border.AddRoundedRectangle((NA5v.GA5f)bounds, 2, Quaratia.Platform.Position.All);
            else
                border.AddRectangle((NA5v.GA5f)bounds);
            // Precedence is focused, then hovered, then idle, with separate hover and idle colours
            // for the toolbar.
            AxShape.AxLinePen
            borderColor = (focused ? zUBD().LL4R() : hovered ? (isToolbar ? zUBD().BL8s() : zUBD().hL46()) : (isToolbar ? zUBD().SL8F() : zUBD().DL4k())).VABz(1);
            // Icon lists and SUIF controls skip background and border, and a PublishDialog box
            // gets them only while hovered.
            if (!isIconList && !((AUV7.yUVk)control).SUIF() && (((AUV7.yUVk)control).sUV5() != Quaratia.Platform.ControlContext.PublishDialog || hovered))
            {
                // An unfocused toolbar box draws no background, so the toolbar behind it shows
                // through.
                if (focused)
                    ((xAkU.PAk1)painter).aFg7(zUBD().TextBoxActiveBackgroundColor.pABp(), bounds);
                else if (!isToolbar)
                    ((xAkU.PAk1)painter).aFg7((enabled ? zUBD().DL4k() : zUBD().HL47()).pABp(), bounds);
                // A hovered PublishDialog box gets a background but never a border.
                if (((AUV7.yUVk)control).sUV5() != Quaratia.Platform.ControlContext.PublishDialog)
                    ((xAkU.PAk1)painter).nFgu(borderColor, border);
            }
            // SUIF also suppresses the glyph, so such a control paints nothing in this method.
            if (((AUV7.yUVk)control).SUIF()) return;
            global::Geometry.Size2D
            glyphSize = new global::Geometry.Size2D(oUEs, 3);
            double
            glyphTop = bounds.IA4B() - 2;
            // The glyph is right-aligned with an inset of 15 for regular double-tall sizes outside
            // PublishDialog, otherwise 8: a width of 120 and a glyph width of 7 give 104, or 97
            // with the larger inset.
            double glyphLeft = bounds.Width - glyphSize.Width - 1
                - (global::Quaratia.Platform.PlatformEnumExtensions.IsRegularDoubleTall(((AUV7.yUVk)control).TUVJ()) && ((AUV7.yUVk)control).sUV5() != Quaratia.Platform.ControlContext.PublishDialog ? 15 : 8);
            global::Geometry.Rect
            glyphRect = new global::Geometry.Rect(glyphLeft, glyphTop, glyphSize);
            // Icon select lists get the filled bar instead of a chevron and never the highlight
            // colour, even when marked.
            sUio(painter, glyphRect, ((AUV7.yUVk)control).sUV5(), enabled, false, marked && ((AUV7.yUVk)control).sUV5() != Quaratia.Platform.ControlContext.IconSelectList, isIconList);
        }

        /// <summary>
        /// Paints an editable combo box through tUBL (readable twin: ControlPainter.DrawComboBox).
        /// The control description of this build has no edit-all flag, so f is not passed on.
        /// </summary>
        public void VUBI(xAkU.PAk1 a, global::Geometry.Rect b, Quaratia.Platform.ButtonRenderState c, Quaratia.Platform.ControlSize d, Quaratia.Platform.ControlContext e, bool f)
        {
            // A new description is built on each call, so no state carries over between paints;
            // L15r turns the render state c into the control state that tUBL reads.
            AUV7.yUVk control = new AUV7.yUVk();
            control.sUV4(e);
            control.oUVC(Quaratia.Platform.ControlType.ComboBox);
            control.State = global::Quaratia.Platform.PlatformEnumExtensions.L15r(c);
            control.UUV2(d);
            control.CUIN(b);
            // The box draws no label of its own; the control paints its text itself.
            control.Text = "";
            tUBL(a, control);
        }

        /// <summary>
        /// Draws a drop-down chevron, 3 units tall, whose tip sits at the bottom centre of b. With
        /// e set, a mirrored chevron is also drawn at the top; with g set, a 4-high bar is filled
        /// instead, starting 3 units above the bottom. f draws it in the highlight colour.
        /// </summary>
        private static void sUio(object a, global::Geometry.Rect b, Quaratia.Platform.ControlContext c, bool d = true, bool e = false, bool f = false, bool g = false)
        {
            // The first path argument is 0 for the filled bar and 1 for the chevron strokes.
            AAfl.ShapePath path = new AAfl.ShapePath(g ? 0d : 1d, Quaratia.Platform.BoxModel.BorderBox);
            if (g)
            {
                // The bar's area begins 3 units above b.Bottom and is 4 high, so it reaches one
                // unit below b.
                global::Geometry.Rect bar = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(b.Left, b.Bottom - 3d), new global::Geometry.Size2D(b.Width, 4d));
                path.AddTriangle((NA5v.GA5f)bar, 180d, Quaratia.Platform.Drawing.TurnDirection.None);
                ((xAkU.PAk1)a).QFgk((d ? f ? zUBD().PrimaryUiAccentColor : zUBD().LL4z() : zUBD().MediumUiColor).pABp(), path);
                return;
            }
            // The tip is the bottom centre of b: b at (88, 8) sized 6 by 8 gives a tip of (91, 16)
            // and arm ends at (88, 13) and (94, 13).
            global::Quaratia.Geometry.Vector2D tip = new global::Quaratia.Geometry.Vector2D(b.X + b.Width / 2d, b.Bottom);
            // Chevrons are stroked 1.5 wide, in the highlight colour when f is set, the normal
            // colour when enabled and VUNN() when disabled.
            AxShape.AxLinePen pen = (d ? f ? zUBD().LL4R() : zUBD().LL4z() : zUBD().VUNN()).VABz(1.5);
            path.AddLine(new global::Quaratia.Geometry.Vector2D(b.Left, tip.Y - 3d), tip);
            path.AddLine(tip, new global::Quaratia.Geometry.Vector2D(b.Right, tip.Y - 3d));
            if (e)
            {
                // The upper chevron mirrors the lower one, with its tip at b.Top and its arms 3
                // units below, and is stroked before the lower one.
                AAfl.ShapePath upper = new AAfl.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
                global::Quaratia.Geometry.Vector2D upperTip = new global::Quaratia.Geometry.Vector2D(tip.X, b.Top);
                upper.AddLine(new global::Quaratia.Geometry.Vector2D(b.Left, upperTip.Y + 3d), upperTip);
                upper.AddLine(upperTip, new global::Quaratia.Geometry.Vector2D(b.Right, upperTip.Y + 3d));
                ((xAkU.PAk1)a).nFgu(pen, upper);
            }
            ((xAkU.PAk1)a).nFgu(pen, path);
        }

        /// <summary>Outlines a focused segment in the focus colour, 1 unit wide, with corner radius c.</summary>
        private static void DUBO(object a, global::Geometry.Rect b, double c)
        {
            // QUBA always passes 0 for c, so its focus outlines have square corners.
            AAfl.ShapePath outline = AAfl.ShapePath.CreateRoundedRectangle(b, new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox, c);
            ((xAkU.PAk1)a).nFgu(zUBD().StrongContrastUiColor.VABz(1d), outline);
        }
    }
}
