/*
 * Paints small parts of the user interface: a centred cross over a filled box, named icons, a list
 * glyph with an optional plus, a scroll thumb, a tree expander, push buttons and team buttons.
 * Every colour that is not passed in comes from the theme returned by Uqam(), and fonts come from
 * Current. Parameters typed object are cast to lrbk.FrbA, g7i.Q7X, Rendering.Stroke or string
 * without a check, so other types throw an InvalidCastException. Within each method fills are
 * drawn before outlines, and outlines before text, so later layers land on top.
 */
namespace hOX
{
        public abstract partial class TOf
        {
            /// <summary>
            /// Fills the whole of bounds with the background colour first and then draws the cross
            /// through NqMd, so the lines land on top of the fill.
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
                // The width is read from the stroke itself, so the offsets below follow the pen
                // that was passed in rather than a separate argument.
                double width = ((Rendering.Stroke)pen).Width;
                // Only a width of exactly 1 takes this branch. A width of 1 puts each line at the
                // midpoint minus 0.5. For any other width, the +1 in the second pair of calls
                // moves the line back: width 3 gives the midpoint minus 1.5 plus 1, so minus 0.5,
                // and width 2 lands exactly on the midpoint.
                if (width == 1d)
                {
                    ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.Left + (double)inset.Left, bounds.Cc7L() - width / 2d, bounds.Right - (double)inset.Right, bounds.Cc7L() - width / 2d);
                    ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.wc7U() - width / 2d, bounds.Top + (double)inset.Top, bounds.wc7U() - width / 2d, bounds.Bottom - (double)inset.Bottom);
                    // Returning here keeps the width-1 lines from being drawn a second time by the
                    // general case below.
                    return;
                }
                ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.Left + (double)inset.Left, bounds.Cc7L() - width / 2d + 1d, bounds.Right - (double)inset.Right, bounds.Cc7L() - width / 2d + 1d);
                ((lrbk.FrbA)canvas).dF52((Rendering.Stroke)pen, bounds.wc7U() - width / 2d + 1d, bounds.Top + (double)inset.Top, bounds.wc7U() - width / 2d + 1d, bounds.Bottom - (double)inset.Bottom);
            }

            /// <summary>
            /// Compares iconName with strings returned by fraD.xraI.qESJ and draws the first
            /// matching icon in the Default render state. Each branch places its icon in its own
            /// way. A name that matches no branch draws nothing. The names and the icons chosen
            /// must be kept in step with QqMA.
            /// </summary>
            public void AqMk(lrbk.FrbA canvas, DrxM.prxs bounds, string iconName)
            {
                // This default placement is used unchanged by the first branch and by the
                // widgets_below and widgets_right branches. It is the starting box for the
                // right-aligned and the shifted placements, and the centred branches replace it.
                DrxM.prxs location = bounds.wcj8(false);
                BrbP.Jrb4 icon;
                if (iconName == fraD.xraI.qESJ(92402))
                {
                    // This branch takes its icon from the call kqf4() rather than from a member,
                    // exactly as QqMA does.
                    icon = t7O.c77.kqf4();
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(13500) || iconName == fraD.xraI.qESJ(207158))
                {
                    icon = t7O.c77.page;
                    // wqa5 places the icon against the left edge of bounds itself, not of
                    // location. With bounds.Y 10, a bounds height of 20 and an icon height of 12,
                    // the top comes out at 14.
                    XqMF(canvas, icon, wqa5(icon.Size, bounds), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(64114) || iconName == fraD.xraI.qESJ(64086))
                {
                    icon = t7O.c77.folder;
                    // The box passed to lrVk.hrVA.Center has the icon's size and sits at the
                    // top-left of bounds. Its result replaces the default location.
                    location = lrVk.hrVA.Center(new DrxM.prxs(bounds.Location, icon.Size), bounds);
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(392346))
                {
                    icon = t7O.c77.master_lock;
                    // Dqay lines the icon up with the right edge of the default location and keeps
                    // that location's top.
                    XqMF(canvas, icon, Dqay(icon.Size, location), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(51224))
                {
                    icon = t7O.c77.sitemap_flow_icon;
                    DrxM.prxs iconBounds = wqa5(icon.Size, bounds);
                    // The icon's box is first set against the left edge of bounds and centred
                    // vertically, then passed through Vcjt(0) before drawing.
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
                    // The icon is drawn at its own size, one unit lower than the default location.
                    // The case_12 branch below uses the same shift.
                    XqMF(canvas, icon, new DrxM.prxs(location.X, location.Y + 1d, icon.Size), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(92794))
                {
                    icon = t7O.c77.case_12;
                    XqMF(canvas, icon, new DrxM.prxs(location.X, location.Y + 1d, icon.Size), Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(67398))
                {
                    icon = t7O.c77.widgets_below;
                    // Unlike the other branches, this one passes the whole default location rather
                    // than a box of the icon's size.
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
                else if (iconName == fraD.xraI.qESJ(67370))
                {
                    icon = t7O.c77.widgets_right;
                    XqMF(canvas, icon, location, Quaratia.Platform.ButtonRenderState.Default);
                }
            }

            /// <summary>
            /// Holds the same name-to-icon table as AqMk, except that there is no entry for
            /// widgets_below or widgets_right. Any other name returns null. The argument is cast to
            /// string, so a non-string value throws, and null is compared as a null key.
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
            /// Draws a fixed-size list glyph anchored at the top-left of bounds: a rounded frame
            /// with three horizontal lines inside it, and a plus when asked. Only bounds.X and
            /// bounds.Y are read, so the width and height of bounds have no effect.
            /// </summary>
            private static void HqM6(object canvas, DrxM.prxs bounds, Quaratia.Platform.ControlSize size, double lineWidth, bool isHot, bool isPressed, bool drawPlus)
            {
                // A hot or a pressed state draws with the accent colour; otherwise the strong
                // contrast colour is used.
                Rendering.Stroke pen = (isHot | isPressed)
                    ? new Rendering.Stroke(Uqam().CanvasAccentColor, lineWidth)
                    : new Rendering.Stroke(Uqam().StrongContrastUiColor, lineWidth);
                // Small controls get a 9 by 11 glyph and every other size gets 12 by 14.
                xrnm.wrnp glyphSize = size == Quaratia.Platform.ControlSize.Small
                    ? new xrnm.wrnp(9d, 11d)
                    : new xrnm.wrnp(12d, 14d);
                DrxM.prxs glyphBounds = new DrxM.prxs(new irxv.srxh(bounds.X, bounds.Y), glyphSize);
                double spacing = 2.5;
                // The first line sits 4 below the glyph's top for sizes other than Small, and 2.5
                // + 1 = 3.5 below it for Small. With spacing 2.5, a regular glyph therefore has
                // lines at 4, 6.5 and 9.
                double top = size != Quaratia.Platform.ControlSize.Small
                    ? glyphBounds.Y + 4d
                    : spacing + glyphBounds.Y + 1d;
                double left = glyphBounds.X + 3d;
                // The lines keep 3 units clear on each side. On the 12-wide glyph they run from
                // X+3 to X+9, and on the 9-wide glyph from X+3 to X+6.
                double right = left + (glyphSize.Width - 6d);

                // The frame is built with a null first argument, and Snas is then given the line
                // width before the rounded rectangle of radius 1.5 is added.
                ShapeGeometry.ShapePath frame = new ShapeGeometry.ShapePath((NrVy.prKz?)null, Quaratia.Platform.BoxModel.BorderBox);
                frame.Snas(new NrVy.prKz(lineWidth));
                frame.RoundedRectangle((zrxP.Erx4)glyphBounds, 1.5, Quaratia.Platform.Position.All);
                frame.ClosePath();

                ((lrbk.FrbA)canvas).dF52(pen, left, top, right, top);
                ((lrbk.FrbA)canvas).dF52(pen, left, top + spacing, right, top + spacing);
                ((lrbk.FrbA)canvas).dF52(pen, left, top + spacing * 2d, right, top + spacing * 2d);
                ((lrbk.FrbA)canvas).yF5q(pen, frame);
                if (drawPlus)
                {
                    // The plus is centred on the point returned by glyphBounds.YFWe(), and it is
                    // drawn after the frame so that it lies on top.
                    AqMs(canvas, glyphBounds.YFWe());
                }
            }

            /// <summary>
            /// Draws a 1-wide plus in the accent colour. Both strokes run from 3 before the centre
            /// to 4 after it, so each is 7 units long and extends one unit further right and down.
            /// </summary>
            private static void AqMs(object canvas, irxv.srxh center)
            {
                XrKJ.WrKo color = Uqam().CanvasAccentColor;
                Rendering.Stroke pen = color.cnQc(1d);
                double x = center.X;
                double y = center.Y;
                ((lrbk.FrbA)canvas).dF52(pen, x, y - 3d, x, y + 4d);
                ((lrbk.FrbA)canvas).dF52(pen, x - 3d, y, x + 4d, y);
            }

            /// <summary>
            /// Places a box of the given size at the left edge of bounds, centred vertically.
            /// </summary>
            private DrxM.prxs wqa5(xrnm.wrnp size, DrxM.prxs bounds)
            {
                // With bounds.Y 10, a bounds height of 20 and a size height of 16, the top comes
                // out at 12. A size taller than bounds gives a top above bounds.Y.
                return new DrxM.prxs(bounds.X, bounds.Y + (bounds.Height - size.Height) / 2d, size.Width, size.Height);
            }

            /// <summary>
            /// Puts a box of the given size against the right edge of bounds, with its top at
            /// bounds.Y. With bounds.X 0, a width of 100 and a size width of 16, the box starts at
            /// x 84.
            /// </summary>
            private DrxM.prxs Dqay(xrnm.wrnp size, DrxM.prxs bounds)
            {
                return new DrxM.prxs(bounds.X + bounds.Width - size.Width, bounds.Y, size.Width, size.Height);
            }

            /// <summary>
            /// Draws a scroll bar thumb: a rounded box with a corner radius of 3 plus extraRadius and a
            /// 1-unit outline. onContent uses a fixed light fill at alpha 215 with a white outline
            /// instead of the theme colours.
            /// </summary>
            public void EqaI(lrbk.FrbA canvas, DrxM.prxs bounds, double extraRadius = 0d, bool onContent = false)
            {
                // One shape with a 1-unit inset serves both for the fill and for the outline, so
                // the two share the same corners.
                ShapeGeometry.ShapePath shape = new ShapeGeometry.ShapePath(new NrVy.prKz(1d), Quaratia.Platform.BoxModel.BorderBox);
                shape.RoundedRectangle((zrxP.Erx4)bounds, 3d + extraRadius, Quaratia.Platform.Position.All);
                // The fill is drawn first so that the outline drawn next is not covered by it.
                canvas.kFQ9(new FrKM.ErKs(onContent ? XrKJ.WrKo.NnTn().WithAlpha(215) : Uqam().OverlayBackgroundColor), shape);
                canvas.yF5q((onContent ? XrKJ.WrKo.WnfR() : Uqam().PrimaryBackgroundColor).cnQc(1d), shape);
            }

            /// <summary>
            /// Draws the plus/minus expander glyph of a tree row through WqMc: collapsed shows the
            /// selected (plus) look, and a disabled row the disabled look.
            /// </summary>
            public void Hqai(lrbk.FrbA canvas, DrxM.prxs bounds, bool expanded, bool enabled)
            {
                // The two flags are independent, so a collapsed, disabled row carries both
                // Disabled and Selected.
                Quaratia.Platform.ControlState state = Quaratia.Platform.ControlState.Normal;
                if (!enabled)
                    state |= Quaratia.Platform.ControlState.Disabled;
                if (!expanded)
                    state |= Quaratia.Platform.ControlState.Selected;
                // A new control description is built on each call and handed to WqMc, which does
                // the actual painting.
                g7i.Q7X control = new g7i.Q7X();
                control.PqsL(Quaratia.Platform.ControlContext.Panel);
                control.nqsK(Quaratia.Platform.ControlSize.Regular);
                control.Pqsx(Quaratia.Platform.ControlType.PlusMinusButton);
                control.Jqsb(true);
                control.State = state;
                control.Iqsw(bounds);
                control.Text = "";
                WqMc(canvas, control);
            }

            /// <summary>
            /// Paints a push button: base fill and border unless it is flat or sits in a tab,
            /// annotation editor or panel extension, the pressed and hover fills, the focus frame
            /// and the centred text. radius is the corner radius of the fills and frames;
            /// hoverColor replaces the theme's hover fill. selectionColor is not drawn.
            /// </summary>
            public static void sqMB(object canvas, object control, bool selected = false, double radius = 2d, XrKJ.WrKo? selectionColor = null, XrKJ.WrKo? hoverColor = null)
            {
                g7i.Q7X info = (g7i.Q7X)control;
                lrbk.FrbA target = (lrbk.FrbA)canvas;
                Quaratia.Platform.ControlState state = info.State;
                Quaratia.Platform.ControlContext context = info.FqsQ();
                bool enabled = !l50.i5Q.Gqit(state);
                // & binds tighter than &&, so this reads as (hqxj() & enabled) && VqiC(state). All
                // three must hold for the button to count as hovered.
                bool hovered = info.hqxj() & enabled && l50.i5Q.VqiC(state);
                bool pressed = l50.i5Q.Bq3r(state);
                // A focused button in an AlignmentControl context gets no focus frame.
                bool focused = l50.i5Q.Mq3j(state) && context != Quaratia.Platform.ControlContext.AlignmentControl;
                bool framed = !info.Oqs0() && context != Quaratia.Platform.ControlContext.Tab && context != Quaratia.Platform.ControlContext.AnnEditor && context != Quaratia.Platform.ControlContext.PanelExt;
                DrxM.prxs bounds = info.NqsW();
                // The fill shape uses radius for its corners and a zero inset, so fills cover
                // bounds exactly.
                ShapeGeometry.ShapePath box = ShapeGeometry.ShapePath.Rectangle(bounds, radius, new NrVy.prKz(0d), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
                if (framed)
                    target.kFQ9((enabled ? Uqam().ButtonMouseoverColor : Uqam().ButtonDisabledColor()).mnQn(), box);
                // The pressed fill has no enabled check; only panel extensions and image controls get one.
                if (pressed)
                {
                    if (context == Quaratia.Platform.ControlContext.PanelExt)
                        target.kFQ9(Uqam().PanelExtPressedColor().mnQn(), box);
                    if (context == Quaratia.Platform.ControlContext.ImageControl)
                        target.kFQ9(Uqam().PrimaryBorderColor.WithAlpha(175).mnQn(), box);
                }
                // Framed buttons already took the hover colour as their base fill.
                if (hovered && !framed)
                {
                    if (context == Quaratia.Platform.ControlContext.PanelExt)
                        target.kFQ9(Uqam().PanelExtHoverColor().mnQn(), box);
                    else
                        target.kFQ9((hoverColor ?? Uqam().ButtonMouseoverColor).mnQn(), box);
                }
                if (framed)
                {
                    // The border colour is chosen in order. Disabled gives the neutral colour. An
                    // unselected button takes the tertiary accent when hovered and the secondary
                    // accent otherwise. A selected button that is not pressed takes the strong
                    // contrast colour when hovered and the soft contrast colour otherwise. A
                    // button that is both selected and pressed takes the primary accent.
                    XrKJ.WrKo borderColor;
                    if (!enabled)
                        borderColor = Uqam().ValidationNeutralColor;
                    else if (!selected)
                        borderColor = hovered ? Uqam().TertiaryUiAccentColor : Uqam().SecondaryUiAccentColor;
                    else if (!pressed)
                        borderColor = hovered ? Uqam().StrongContrastUiColor : Uqam().SoftContrastUiColor;
                    else
                        borderColor = Uqam().PrimaryUiAccentColor;
                    // The border is a separate shape with a 1-unit inset, drawn with a 1-wide pen
                    // over the fills.
                    ShapeGeometry.ShapePath border = new ShapeGeometry.ShapePath(new NrVy.prKz(1d), Quaratia.Platform.BoxModel.BorderBox);
                    border.RoundedRectangle((zrxP.Erx4)bounds, radius, Quaratia.Platform.Position.All);
                    target.yF5q(borderColor.cnQc(1d), border);
                }
                // The focus frame is drawn before the text so the text stays on top.
                if (focused)
                {
                    ShapeGeometry.ShapePath frame = new ShapeGeometry.ShapePath(new NrVy.prKz(1d), Quaratia.Platform.BoxModel.BorderBox);
                    frame.RoundedRectangle((zrxP.Erx4)bounds, radius, Quaratia.Platform.Position.All);
                    target.yF5q(Uqam().EmphasisColor.cnQc(1d), frame);
                }
                // A button with empty or null text still has all its fills and frames drawn before
                // this return.
                if (string.IsNullOrEmpty(info.Text))
                    return;
                // The centred, word-trimmed format is built through an object initializer that
                // overrides the Near alignments given to the constructor.
                var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                    HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                    VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                    Trimming = Quaratia.Platform.AxStringTrimming.Word
                };
                // Disabled first, then panel extension, then selected and pressed, then the welcome
                // screen when not hovered.
                XrKJ.WrKo textColor = !enabled ? Uqam().DisabledTextColor
                    : context == Quaratia.Platform.ControlContext.PanelExt ? Uqam().ExtTextColor
                    : selected & pressed ? Uqam().SelectedPressedTextColor()
                    : context == Quaratia.Platform.ControlContext.WelcomeScreen && !hovered ? Uqam().DefaultTextColor
                    : Uqam().PrimaryTextColor;
                // Micro buttons use the small font, every other size the normal one.
                target.FFQe(info.Text, info.Hqso() != Quaratia.Platform.ControlSize.Micro ? Current.BqaN() : Current.EqHg(), textColor.mnQn(), bounds, format);
            }

            /// <summary>
            /// Paints a team button: a fill for its team state clipped to a rounded box of radius 2,
            /// and the centred text. Operation keeps its colours whatever the render state;
            /// otherwise disabled beats hover.
            /// </summary>
            public static void lqMb(object canvas, Quaratia.Platform.WindowlessControls.TeamButtonState teamState, DrxM.prxs bounds, object text, Quaratia.Platform.ButtonRenderState state)
            {
                lrbk.FrbA target = (lrbk.FrbA)canvas;
                // Any state not listed keeps a transparent fill.
                XrKJ.WrKo fill = default(XrKJ.WrKo);
                // Create and Finished share one fill colour.
                switch (teamState)
                {
                    case Quaratia.Platform.WindowlessControls.TeamButtonState.Create:
                    case Quaratia.Platform.WindowlessControls.TeamButtonState.Finished:
                        fill = Uqam().TeamCreateColor();
                        break;
                    case Quaratia.Platform.WindowlessControls.TeamButtonState.Operation:
                        fill = Uqam().TeamOperationColor();
                        break;
                    case Quaratia.Platform.WindowlessControls.TeamButtonState.Save:
                        fill = Uqam().TeamSaveColor();
                        break;
                }
                // Only states other than Operation are dimmed. A disabled Save button is faded and
                // a hovered one is darkened. A disabled Operation button keeps TeamOperationColor
                // and the primary text colour.
                bool dims = teamState != Quaratia.Platform.WindowlessControls.TeamButtonState.Operation;
                if (dims && l50.i5Q.Disabled(state))
                    fill = Uqam().Fade(fill);
                else if (dims && l50.i5Q.MouseOver(state))
                    fill = Uqam().Darken(fill);
                ShapeGeometry.ShapePath clip = new ShapeGeometry.ShapePath((NrVy.prKz?)null, Quaratia.Platform.BoxModel.BorderBox);
                clip.RoundedRectangle((zrxP.Erx4)bounds, 2d, Quaratia.Platform.Position.All);
                // The clip is intersected with the current one and left set afterwards.
                target.gFQB(clip, Quaratia.Platform.Drawing.CombineMode.Intersect);
                // The whole of bounds is filled, and the rounded clip set just before gives the
                // fill its corners.
                target.YFQo(fill.mnQn(), bounds);
                // The disabled text colour uses the same test as the fill above, so Operation
                // never gets it.
                XrKJ.WrKo textColor = dims && l50.i5Q.Disabled(state) ? Uqam().ButtonDisabledTextColor : Uqam().PrimaryButtonTextColor;
                var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                    HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                    VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                    Trimming = Quaratia.Platform.AxStringTrimming.Word
                };
                // The text is cast to string without a check and drawn with the normal font,
                // whatever the button size.
                target.FFQe((string)text, Current.BqaN(), textColor.mnQn(), bounds, format);
            }
        }
}
