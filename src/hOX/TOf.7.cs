/*
 * Static painting routines for several control looks, all sharing one shape: each routine casts
 * its first argument to the lrbk.FrbA canvas and its second to g7i.Q7X, reads the control's bounds
 * and its ControlState flags through l50.i5Q, picks colors from the theme returned by Uqam(), then
 * fills and strokes shape paths, draws text, or delegates arrow drawing to HqMR. Calls that come
 * later paint over earlier ones, so each routine draws backgrounds first, then borders, dividers,
 * text and glyphs. The routines keep no state of their own between calls.
 */
#pragma warning disable IDE1006
#pragma warning disable IDE0066
#pragma warning disable IDE0060

namespace hOX
{
    public abstract partial class TOf
    {
        /// <summary>
        /// Draws a split button whose rightmost 14 units form the arrow part; the rest is the text
        /// part.
        /// </summary>
        public static void zqMC(object a, object b)
        {
            var control = (g7i.Q7X)b;
            DrxM.prxs rect = control.NqsW();
            // The base look from sqMB is painted first, so every fill, divider and arrow below
            // lands on top of it.
            sqMB(a, b, false, 2d, null, null);

            Quaratia.Platform.ControlState state = control.State;
            bool isEnabled = !l50.i5Q.Gqit(state);
            // True only when the control is enabled, VqiC is set and Bq3r is clear.
            bool isHoveredOnly = isEnabled && l50.i5Q.VqiC(state) && !l50.i5Q.Bq3r(state);

            // Example: for a width of 100 the divider sits at x = 86 and buttonRect covers 86 to
            // 100.
            double dividerX = rect.Width - 14d;
            DrxM.prxs buttonRect = new DrxM.prxs(dividerX, rect.Y, 14d, rect.Height);
            ShapeGeometry.ShapePath buttonPath = ShapeGeometry.ShapePath.Rectangle(buttonRect, null, Quaratia.Platform.BoxModel.BorderBox, 0d);
            ShapeGeometry.ShapePath fullPath = ShapeGeometry.ShapePath.Rectangle(rect, null, Quaratia.Platform.BoxModel.BorderBox, 0d);
            // The text part runs one unit past the divider; with a width of 100 this path is 87
            // wide.
            ShapeGeometry.ShapePath textPath = ShapeGeometry.ShapePath.Rectangle(new DrxM.prxs(rect.X, rect.Y, dividerX + 1d, rect.Height), null, Quaratia.Platform.BoxModel.BorderBox, 0d);
            Rendering.Stroke dividerPen = Uqam().PrimaryBorderColor.cnQc(1d);

            var item = (T7L.E7t)b;
            var canvas = (lrbk.FrbA)a;

            // Divider between the text part and the arrow part
            if (!item.Nq9i() && isEnabled && l50.i5Q.VqiC(state))
            {
                // The divider is drawn only when Nq9i is false and the enabled control has VqiC
                // set, because a whole-width highlight would make it meaningless.
                canvas.dF52(dividerPen, new irxv.srxh(dividerX, buttonRect.Top), new irxv.srxh(dividerX, buttonRect.Bottom));
            }

            // uq9u wins over Xq9E, and both win over plain hover, so only one highlight is
            // painted; when Nq9i is true the full rectangle is highlighted instead of one part.
            if (item.uq9u())
            {
                ShapeGeometry.ShapePath pressedPath = item.Nq9i() ? fullPath : buttonPath;
                // yF5q receives a stroke (cnQc) and kFQ9 a brush (mnQn); here the path is stroked
                // first and then filled with the toolbar border color.
                canvas.yF5q(Uqam().PrimaryBorderColor.cnQc(1d), pressedPath);
                canvas.kFQ9(Uqam().ToolbarBorderColor.mnQn(), pressedPath);
            }
            else if (item.Xq9E())
            {
                ShapeGeometry.ShapePath hotPath = item.Nq9i() ? fullPath : textPath;
                canvas.yF5q(Uqam().SoftContrastUiColor.cnQc(1d), hotPath);
                canvas.kFQ9(Uqam().ToolbarBorderColor.mnQn(), hotPath);
            }
            else if (isHoveredOnly)
            {
                canvas.yF5q(Uqam().SoftContrastUiColor.cnQc(1d), fullPath);
            }

            // The arrow box is 6 by 8 and is centred vertically: for a height of 24 its top is 8,
            // so it spans 8 to 16.
            double arrowLeft = rect.Width - 12d;
            double arrowTop = rect.Height / 2d - 4d;
            // Only the enabled flag and the control's context vary here; the other three flags are
            // always false.
            HqMR(a, new DrxM.prxs(arrowLeft, arrowTop, 6d, 8d), control.FqsQ(), isEnabled, false, false, false);
        }

        /// <summary>
        /// Paints a text-box style background and border, with a separate scheme for the AnnEditor
        /// context.
        /// </summary>
        public static void SqM8(object a, object b)
        {
            var control = (g7i.Q7X)b;
            DrxM.prxs rect = control.NqsW();
            Quaratia.Platform.ControlState state = control.State;

            bool isEnabled = !l50.i5Q.Gqit(state);
            l50.i5Q.aqiz(state);
            bool isHovered = isEnabled && l50.i5Q.VqiC(state);
            bool isActive = l50.i5Q.Mq3j(state);

            // Nothing is drawn for PlainScrollableTextBox or Footnote contexts, or when Oqs0 is
            // true.
            bool shouldDraw = control.FqsQ() != Quaratia.Platform.ControlContext.PlainScrollableTextBox
                              && !control.Oqs0()
                              && control.FqsQ() != Quaratia.Platform.ControlContext.Footnote;
            if (!shouldDraw)
            {
                return;
            }

            var borderPath = new ShapeGeometry.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
            borderPath.PlainRectangle((zrxP.Erx4)rect);

            var canvas = (lrbk.FrbA)a;

            // Every AnnEditor branch returns, so the general colors below never apply to that
            // context.
            if (control.FqsQ() == Quaratia.Platform.ControlContext.AnnEditor)
            {
                if (!isActive)
                {
                    XrKJ.WrKo fillColor;
                    // kqst is tested before hover, so its color takes priority over the hover
                    // color.
                    if (control.kqst())
                    {
                        fillColor = Uqam().ButtonMouseoverBackgroundColor;
                    }
                    else if (isHovered)
                    {
                        fillColor = Uqam().SelectListHoverColor;
                    }
                    else
                    {
                        fillColor = Uqam().SelectListBackColor;
                    }
                    canvas.FFQD(fillColor.mnQn(), rect);

                    // In a non-active AnnEditor the border appears only on hover.
                    if (isHovered)
                    {
                        canvas.yF5q(Uqam().TextBoxBorderColor.cnQc(1d), borderPath);
                    }
                    return;
                }

                // The active AnnEditor look fills with the selected color and strokes the active
                // border.
                canvas.FFQD(Uqam().SelectListSelectedColor.mnQn(), rect);
                canvas.yF5q(Uqam().TextBoxActiveBorderColor.cnQc(1d), borderPath);
                return;
            }

            XrKJ.WrKo backgroundColor;
            // Fill precedence: active, then enabled, then disabled.
            if (isActive)
            {
                backgroundColor = Uqam().TextBoxActiveBackgroundColor;
            }
            else
            {
                backgroundColor = isEnabled ? Uqam().ButtonMouseoverBackgroundColor : Uqam().ButtonPressedBackgroundColor;
            }
            canvas.FFQD(backgroundColor.mnQn(), rect);

            // When enabled, not active and not hovered, the border uses the same color as the
            // fill, so no separate outline shows.
            XrKJ.WrKo borderColor;
            if (isActive)
            {
                borderColor = Uqam().TextBoxActiveBorderColor;
            }
            else if (isHovered)
            {
                borderColor = Uqam().TextBoxBorderColor;
            }
            else if (isEnabled)
            {
                borderColor = Uqam().ButtonMouseoverBackgroundColor;
            }
            else
            {
                borderColor = Uqam().ButtonPressedBackgroundColor;
            }
            canvas.yF5q(borderColor.cnQc(1d), borderPath);
        }

        /// <summary>
        /// Paints a drop-down field: optional background and border, then an arrow through HqMR.
        /// </summary>
        public static void hqMt(object a, object b)
        {
            var control = (g7i.Q7X)b;
            bool isMainToolbar = Quaratia.Platform.ControlContext.MainToolbar == control.FqsQ();
            bool isIconSelectList = control.FqsQ() == Quaratia.Platform.ControlContext.IconSelectList;

            DrxM.prxs rect = control.NqsW();
            Quaratia.Platform.ControlState state = control.State;
            bool isEnabled = !l50.i5Q.Gqit(state);
            bool isActive = l50.i5Q.Mq3j(state);
            bool isHovered = isEnabled && l50.i5Q.VqiC(state);
            bool isFocused = isEnabled && l50.i5Q.Fqi8(state);

            var borderPath = new ShapeGeometry.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
            // Only the main toolbar gets corners rounded by 2 units on every side.
            if (!isMainToolbar)
            {
                borderPath.PlainRectangle((zrxP.Erx4)rect);
            }
            else
            {
                borderPath.RoundedRectangle((zrxP.Erx4)rect, 2d, Quaratia.Platform.Position.All);
            }

            XrKJ.WrKo borderColor;
            // Border precedence is active, then hovered, then idle; the main toolbar swaps in its
            // own preview colors for the last two.
            if (isActive)
            {
                borderColor = Uqam().TextBoxActiveBorderColor;
            }
            else if (isHovered)
            {
                borderColor = isMainToolbar ? Uqam().PreviewToolbarTextColor : Uqam().TextBoxBorderColor;
            }
            else
            {
                borderColor = isMainToolbar ? Uqam().PreviewToolbarBorderColor : Uqam().ButtonMouseoverBackgroundColor;
            }
            Rendering.Stroke borderPen = borderColor.cnQc(1d);

            // The background is skipped for IconSelectList or when Oqs0 is true; a PublishDialog
            // control is painted only while hovered.
            if (!isIconSelectList && !control.Oqs0() && (control.FqsQ() != Quaratia.Platform.ControlContext.PublishDialog || isHovered))
            {
                var canvas = (lrbk.FrbA)a;
                // A non-active main toolbar control gets no fill, leaving whatever lies beneath
                // visible.
                if (isActive)
                {
                    canvas.FFQD(Uqam().TextBoxActiveBackgroundColor.mnQn(), rect);
                }
                else if (!isMainToolbar)
                {
                    XrKJ.WrKo fillColor = isEnabled ? Uqam().ButtonMouseoverBackgroundColor : Uqam().ButtonPressedBackgroundColor;
                    canvas.FFQD(fillColor.mnQn(), rect);
                }

                // PublishDialog never gets a border stroke, even when its hover fill is drawn.
                if (control.FqsQ() != Quaratia.Platform.ControlContext.PublishDialog)
                {
                    canvas.yF5q(borderPen, borderPath);
                }
            }

            // When Oqs0 is true the arrow is also omitted.
            if (control.Oqs0())
            {
                return;
            }

            // The arrow box takes its width from sharedCount and is 3 units tall.
            var arrowSize = new xrnm.wrnp(sharedCount, 3d);
            double arrowTop = rect.Cc7L() - 2d;
            double arrowRight = rect.Width - arrowSize.Width - 1d;
            // Example: for a width of 120 and an arrow width w, arrowRight is 119 - w; a 15-unit
            // inset (when lql9 accepts Hqso() outside PublishDialog) puts arrowLeft at 104 - w,
            // otherwise it is 111 - w.
            int inset = l50.i5Q.lql9(control.Hqso()) && control.FqsQ() != Quaratia.Platform.ControlContext.PublishDialog ? 15 : 8;
            double arrowLeft = arrowRight - inset;
            DrxM.prxs arrowRect = new DrxM.prxs(arrowLeft, arrowTop, arrowSize);

            Quaratia.Platform.ControlContext context = control.FqsQ();
            // Focus is never shown for IconSelectList, which is also passed as the final flag.
            bool showFocus = isFocused && control.FqsQ() != Quaratia.Platform.ControlContext.IconSelectList;
            HqMR(a, arrowRect, context, isEnabled, false, showFocus, isIconSelectList);
        }

        /// <summary>
        /// Paints an item row: a conditional fill, an optional line, and left-aligned text starting
        /// f units from the left edge.
        /// </summary>
        public static void fqMz(object a, object b, bool c = false, bool d = false, bool e = false, double f = 3d)
        {
            var control = (g7i.Q7X)b;
            DrxM.prxs rect = control.NqsW();
            // The bounds are combined with (-1, 0, 2, 0) through the rect type's + operator before
            // the path is built.
            ShapeGeometry.ShapePath fillPath = ShapeGeometry.ShapePath.Rectangle(rect + new DrxM.prxs(-1d, 0d, 2d, 0d), new NrVy.prKz(1d), Quaratia.Platform.BoxModel.BorderBox, 0d);
            Quaratia.Platform.ControlState state = control.State;
            bool isEnabled = !l50.i5Q.Gqit(state);

            // Highlighted means exactly one of VqiC and Bq3r is set on an enabled control.
            bool isHighlighted = isEnabled
                                 && (l50.i5Q.VqiC(state) && !l50.i5Q.Bq3r(state)
                                     || l50.i5Q.Bq3r(state) && !l50.i5Q.VqiC(state));
            // Passing c as true suppresses the case where both flags are set.
            bool isPressedAndHovered = isEnabled && l50.i5Q.VqiC(state) && l50.i5Q.Bq3r(state) && !c;

            PrKP.xrK4 fillBrush;
            if (!isEnabled)
            {
                fillBrush = Uqam().Fade(Uqam().IxTreeNodeSelectedColor).mnQn();
            }
            else
            {
                // A null brush from mqsa falls back to a solid brush of IxTreeNodeSelectedColor.
                fillBrush = control.mqsa();
                if (fillBrush == null)
                {
                    fillBrush = new FrKM.ErKs(Uqam().IxTreeNodeSelectedColor);
                }
            }

            // && binds tighter than ||, so the fill is drawn whenever Oqs0 is false, and otherwise
            // only when hqxj is true and one of the two highlight cases holds.
            bool shouldFill = !control.Oqs0() || control.hqxj() && (isHighlighted | isPressedAndHovered);

            var canvas = (lrbk.FrbA)a;
            if (shouldFill)
            {
                canvas.kFQ9(fillBrush, fillPath);
            }

            // With e true, a line is drawn between the OFWM and GFWh points, each pulled one unit
            // inward vertically.
            if (e)
            {
                irxv.srxh lineStart = control.NqsW().OFWM() + new irxv.srxh(0d, 1d);
                irxv.srxh lineEnd = control.NqsW().GFWh() - new irxv.srxh(0d, 1d);
                canvas.dF52(Uqam().SoftContrastUiColor.cnQc(1d), lineStart, lineEnd);
            }

            if (!string.IsNullOrEmpty(control.Text))
            {
                // The font comes from Current; only the italic setting is copied from the control.
                var font = new orKY.DrKi(Current.kqah(), Current.dqaa());
                font.Italic = control.iqsT().Italic;

                // The alignments given to the constructor are replaced right below: near
                // horizontally, centred vertically, trimmed with an ellipsis.
                var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
                format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;

                // Example: with f = 3 and a width of 100, text starts 3 units in and is 94 wide.
                DrxM.prxs textRect = new DrxM.prxs(rect.Left + f, rect.Top, rect.Width - 6d, rect.Height);
                XrKJ.WrKo textColor = isEnabled ? Uqam().PrimaryTextColor : Uqam().DisabledTextColor;
                canvas.FFQe(control.Text, font, textColor.mnQn(), textRect, format);
            }
        }

        /// <summary>
        /// Paints a header cell: a conditional fill, a bottom line, and centred text in the font
        /// passed as c.
        /// </summary>
        public static void Pqar(object a, object b, object c, bool d = false, bool e = false, NrVy.prKz f = default)
        {
            var control = (g7i.Q7X)b;
            DrxM.prxs rect = control.NqsW();
            ShapeGeometry.ShapePath fillPath = ShapeGeometry.ShapePath.Rectangle(rect, NrVy.prKz.Enpm(), Quaratia.Platform.BoxModel.BorderBox, 0d);
            Quaratia.Platform.ControlState state = control.State;
            bool isEnabled = !l50.i5Q.Gqit(state);

            bool isHighlighted = isEnabled
                                 && (l50.i5Q.VqiC(state) && !l50.i5Q.Bq3r(state)
                                     || l50.i5Q.Bq3r(state) && !l50.i5Q.VqiC(state));
            // As in fqMz, d suppresses the case where both flags are set.
            bool isPressedAndHovered = isEnabled && l50.i5Q.VqiC(state) && l50.i5Q.Bq3r(state) && !d;

            PrKP.xrK4 fillBrush;
            if (!isEnabled)
            {
                // A disabled cell always uses MediumPlusUiColor, ignoring the brush from mqsa.
                fillBrush = Uqam().MediumPlusUiColor.mnQn();
            }
            else
            {
                fillBrush = control.mqsa();
                if (fillBrush == null)
                {
                    fillBrush = new FrKM.ErKs(Uqam().PanelBorderColor);
                }
            }

            // Same fill rule as fqMz: always when Oqs0 is false, otherwise only for hqxj with a
            // highlight.
            bool shouldFill = !control.Oqs0() || control.hqxj() && (isHighlighted | isPressedAndHovered);

            var canvas = (lrbk.FrbA)a;
            if (shouldFill)
            {
                canvas.kFQ9(fillBrush, fillPath);
            }

            // Bottom line
            canvas.dF52(Uqam().DataGridHeaderBorderColor.cnQc(1d), control.NqsW().GFWh().ocrV(0d, -1d), control.NqsW().YFWe().ocrV(0d, -1d));

            // The text is drawn after the bottom line, so it lies on top where the two overlap.
            if (!string.IsNullOrEmpty(control.Text))
            {
                var format = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                format.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;

                // The text rectangle is the bounds reduced by f through the rect type's -
                // operator.
                DrxM.prxs textRect = rect - f;
                // c is cast directly to the font type, so callers must pass that type.
                canvas.FFQe(control.Text, (orKY.DrKi)c, Uqam().DataGridTextColor.mnQn(), textRect, format);
            }
        }

        /// <summary>
        /// Fills a header background only; no border or text is drawn.
        /// </summary>
        public static void rqaj(object a, object b)
        {
            var control = (g7i.Q7X)b;
            ShapeGeometry.ShapePath fillPath = ShapeGeometry.ShapePath.Rectangle(control.NqsW(), NrVy.prKz.Enpm(), Quaratia.Platform.BoxModel.BorderBox, 0d);
            Quaratia.Platform.ControlState state = control.State;
            bool isEnabled = !l50.i5Q.Gqit(state);
            bool isHovered = isEnabled && l50.i5Q.VqiC(state);

            PrKP.xrK4 fillBrush;
            if (isEnabled)
            {
                fillBrush = control.mqsa();
                // A null brush from mqsa falls back to PanelHeaderColor.
                if (fillBrush == null)
                {
                    fillBrush = Uqam().PanelHeaderColor.mnQn();
                }
            }
            else
            {
                fillBrush = Uqam().MediumPlusUiColor.mnQn();
            }

            // Unlike fqMz, a control with Oqs0 set is filled only on hover, with no press case.
            bool shouldFill = !control.Oqs0() || control.hqxj() && isHovered;
            if (shouldFill)
            {
                ((lrbk.FrbA)a).kFQ9(fillBrush, fillPath);
            }
        }

        /// <summary>
        /// Paints a rounded check frame, fills it by state, and calls aqaG for the mark.
        /// </summary>
        public static void Eqa7(object a, object b)
        {
            var control = (g7i.Q7X)b;
            var canvas = (lrbk.FrbA)a;
            // The canvas state saved here is restored by MF5f as the last step, undoing any
            // changes made in between.
            Brbv.Jrbh savedState = canvas.Save();

            // The frame is the bounds combined with (1, 1, -1, -1), with 2-unit rounded corners on
            // every side.
            ShapeGeometry.ShapePath framePath = ShapeGeometry.ShapePath.Rectangle(control.NqsW() + new DrxM.prxs(1d, 1d, -1d, -1d), 2d, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            Quaratia.Platform.ControlState state = control.State;

            XrKJ.WrKo borderColor;
            // Gqit takes precedence for the border; Fqi8, Mq3j or the WelcomeScreen context give
            // the checked color.
            if (l50.i5Q.Gqit(state))
            {
                borderColor = Uqam().mqk8();
            }
            else if (l50.i5Q.Fqi8(state) || l50.i5Q.Mq3j(state) || control.FqsQ() == Quaratia.Platform.ControlContext.WelcomeScreen)
            {
                borderColor = Uqam().CheckBoxCheckedColor;
            }
            else
            {
                borderColor = Uqam().Yqk0();
            }
            Rendering.Stroke borderPen = new Rendering.Stroke(borderColor, 1d);

            XrKJ.WrKo fillColor;
            // Fill precedence: Fqi8 (with mqk8 when Gqit is also set), then the WelcomeScreen
            // background, otherwise transparent.
            if (l50.i5Q.Fqi8(state))
            {
                fillColor = l50.i5Q.Gqit(state) ? Uqam().mqk8() : Uqam().CheckBoxCheckedColor;
            }
            else if (control.FqsQ() == Quaratia.Platform.ControlContext.WelcomeScreen)
            {
                fillColor = Uqam().WelcomeScreenBackgroundColor;
            }
            else
            {
                fillColor = Uqam().TRANSPARENT_COLOR;
            }

            canvas.kFQ9(fillColor.mnQn(), framePath);
            canvas.yF5q(borderPen, framePath);

            // aqaG runs after the fill and stroke, so its drawing appears above the frame.
            if (l50.i5Q.Fqi8(state))
            {
                aqaG(a, b);
            }

            canvas.MF5f(savedState);
        }
    }
}
