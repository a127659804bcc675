namespace norratra
{
    public abstract partial class HtN
    {
        /// <summary>
        /// Paints a push button's background: a rounded fill for its state and, unless the control
        /// is flat, a 1-unit outline. Given colours win over the theme's; pressedLook draws the
        /// pressed fill whatever the state (build A's twin is gUig.yUir.oUB1).
        /// </summary>
        public static void Bvcm(object graphics, object control, bool pressedLook, double cornerRadius, nxAg.NxAU? background, nxAg.NxAU? border, nxAg.NxAU? hover, nxAg.NxAU? pressed)
        {
            WvJ.yvk info = (WvJ.yvk)control;
            gxqi.Qxqy bounds = info.tvZw();
            Quaratia.Platform.ControlState state = info.State;
            bool enabled = !G2e.a2K.Uvix(state);
            bool hovered = enabled && G2e.a2K.GviO(state);
            bool down = enabled && (pressedLook || G2e.a2K.bvii(state) || G2e.a2K.bviR(state));
            rxAc.PathData box = rxAc.PathData.FromRoundedRectangle(bounds, new global::Quaratia.RectD(1d), Quaratia.Platform.BoxModel.BorderBox, cornerRadius);
            // Pressed beats hover, and hover beats the idle background; a flat control shows only
            // the pressed and hover fills.
            nxAg.NxAU? fill = down ? (pressed ?? hover ?? avcn().ButtonMouseoverColor)
                : hovered ? (hover ?? avcn().ButtonMouseoverColor)
                : info.vvZu() ? null : background;
            if (fill.HasValue && !fill.Value.SmVc())
            {
                ((Ix7j.jx7C)graphics).gCy3((enabled ? fill.Value : rveZ(fill.Value)).Pm7S(), box);
            }
            if (info.vvZu())
            {
                return;
            }
            nxAg.NxAU outline = border ?? (hovered || down ? avcn().ButtonMouseOverBorderColor : avcn().ButtonBorderColor);
            ((Ix7j.jx7C)graphics).tCyd((enabled ? outline : rveZ(outline)).lm7n(1d), box);
        }

        /// <summary>
        /// Outlines the focused segment of a button group with the focus colour, 1 unit wide, with
        /// the given corner radius (readable twin: MelsaVan.Definitions.ControlPainter.DrawFocusRectangle).
        /// </summary>
        private static void mvcB(object graphics, gxqi.Qxqy bounds, double cornerRadius)
        {
            rxAc.PathData outline = rxAc.PathData.FromRoundedRectangle(bounds, new global::Quaratia.RectD(1d), Quaratia.Platform.BoxModel.BorderBox, cornerRadius);
            ((Ix7j.jx7C)graphics).tCyd(avcn().FocusColor.lm7n(1d), outline);
        }
    

        /// <summary>
        /// Fills bounds with stripes rowHeight high, cycling through the theme colours named in
        /// colorNames; the last stripe may run past the bottom. The list must not be empty and
        /// rowHeight must be positive (readable twin: MelsaVan.Definitions.ControlPainter.DrawStripes).
        /// </summary>
        public void mvcy(Ix7j.jx7C graphics, gxqi.Qxqy bounds, double rowHeight, System.Collections.Generic.List<string> colorNames)
        {
            int index = 0;
            for (double y = bounds.Y; y < bounds.Bottom; y += rowHeight)
            {
                rxAc.PathData stripe = rxAc.PathData.FromRoundedRectangle(new gxqi.Qxqy(bounds.X, y, bounds.Width, rowHeight), new global::Quaratia.RectD(0d), Quaratia.Platform.BoxModel.BorderBox, 0d);
                graphics.gCy3(new bxAi.MxAy(avcn().GetColorByName(colorNames[index])), stripe);
                index = (index + 1) % colorNames.Count;
            }
        }

        /// <summary>
        /// Draws a vertical grid line down bounds after each position. Each position is an offset
        /// from the previous line plus width, not an absolute x: positions 10 and 20 with width 5
        /// put lines at x+10 and x+35 (readable twin: ControlPainter.DrawColumnLines).
        /// </summary>
        public void tvcT(Ix7j.jx7C graphics, gxqi.Qxqy bounds, System.Collections.Generic.IEnumerable<double> positions, double width)
        {
            global::Geometry.Vector2D start = bounds.wChI();
            global::Geometry.Vector2D end = bounds.LChf();
            foreach (double position in positions)
            {
                start.X += position;
                end.X += position;
                graphics.oCyy(avcn().SCeS().lm7n(1d), start, end);
                start.X += width;
                end.X += width;
            }
        }

        /// <summary>
        /// Paints a drop-down list through vveQ (readable twin: ControlPainter.DrawDropDownList).
        /// The control description of this build has no edit-all flag, so editAll is not passed on.
        /// </summary>
        public void ivc0(Ix7j.jx7C graphics, gxqi.Qxqy bounds, Quaratia.Platform.ButtonRenderState state, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, bool editAll)
        {
            vveQ(graphics, ListControl(Quaratia.Platform.ControlType.DropDownList, bounds, state, size, context));
        }

        /// <summary>
        /// Paints an editable combo box through vveQ (readable twin: ControlPainter.DrawComboBox);
        /// editAll is not passed on, as in ivc0.
        /// </summary>
        public void Cvcv(Ix7j.jx7C graphics, gxqi.Qxqy bounds, Quaratia.Platform.ButtonRenderState state, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, bool editAll)
        {
            vveQ(graphics, ListControl(Quaratia.Platform.ControlType.ComboBox, bounds, state, size, context));
        }

        private static WvJ.yvk ListControl(Quaratia.Platform.ControlType type, gxqi.Qxqy bounds, Quaratia.Platform.ButtonRenderState state, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context)
        {
            WvJ.yvk control = new WvJ.yvk();
            control.pvl6(context);
            control.MvlN(type);
            control.State = G2e.a2K.WviK(state);
            control.evlX(size);
            control.KvZt(bounds);
            // The list draws no label of its own; the selected item is painted by the box.
            control.Text = "";
            return control;
        }

        /// <summary>
        /// Paints a team button: a fill for its team state clipped to a rounded box of radius 2,
        /// and the centred text. Operation keeps its colours whatever the render state; otherwise
        /// disabled beats hover (build B's twin is hOX.TOf.lqMb).
        /// </summary>
        public static void PvcW(object graphics, Quaratia.Platform.WindowlessControls.TeamButtonState teamState, gxqi.Qxqy bounds, object text, Quaratia.Platform.ButtonRenderState state)
        {
            Ix7j.jx7C target = (Ix7j.jx7C)graphics;
            // Any state not listed keeps a transparent fill.
            nxAg.NxAU fill = default(nxAg.NxAU);
            switch (teamState)
            {
                case Quaratia.Platform.WindowlessControls.TeamButtonState.Create:
                case Quaratia.Platform.WindowlessControls.TeamButtonState.Finished:
                    fill = avcn().SuccessColor;
                    break;
                case Quaratia.Platform.WindowlessControls.TeamButtonState.Operation:
                    fill = avcn().InfoColor;
                    break;
                case Quaratia.Platform.WindowlessControls.TeamButtonState.Save:
                    fill = avcn().PrimaryUiAccentColor;
                    break;
            }
            bool dims = teamState != Quaratia.Platform.WindowlessControls.TeamButtonState.Operation;
            if (dims && G2e.a2K.Disabled(state))
                fill = avcn().Lighten(fill);
            else if (dims && G2e.a2K.MouseOver(state))
                fill = avcn().Darken(fill);
            rxAc.PathData clip = new rxAc.PathData(new global::Quaratia.RectD?(), Quaratia.Platform.BoxModel.BorderBox);
            clip.AddRoundedRectangle((nxqb.IPointQuad)bounds, 2d, Quaratia.Platform.Position.All);
            // The clip is intersected with the current one and left set afterwards.
            target.UCx7(clip, Quaratia.Platform.Drawing.CombineMode.Intersect);
            target.tCym(fill.Pm7S(), bounds);
            nxAg.NxAU textColor = dims && G2e.a2K.Disabled(state) ? avcn().ButtonDisabledTextColor : avcn().PrimaryButtonTextColor;
            bxAt.VxAv format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
            target.fCxL((string)text, Current.BvNx(), textColor.Pm7S(), bounds, format);
        }

        /// <summary>
        /// Draws a check box's tick in a square of side bounds.Width centred in bounds; strokes
        /// scale in 14ths of the width (14 wide gives a 3-wide pen). The fill's colour wins over
        /// nvUu/xvUq (readable twins: WindowlessControlRenderer.DrawCheckmark,
        /// CoreGraphicsHelper.RenderCheckMark).
        /// </summary>
        public void sUBx(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool disabled, GxQJ.NxQk fill = null)
        {
            double unit = bounds.Width / 14d;
            double width = unit * 3d;
            global::Strokes.StrokePen pen = new global::Strokes.StrokePen(fill != null ? fill.Color : (disabled ? nvUu : xvUq), width);
            gxqi.Qxqy box = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, new global::Quaratia.SizeD(bounds.Width, bounds.Width)), bounds);
            global::Geometry.Vector2D center = box.Center;
            graphics.ICyx(pen, new global::Geometry.Vector2D[]
            {
                new global::Geometry.Vector2D(box.X + width, center.Y),
                new global::Geometry.Vector2D(center.X - unit, box.Bottom - width - unit),
                new global::Geometry.Vector2D(box.Right - width, box.Y + width)
            });
        }

        /// <summary>
        /// Fills a radio button's mark: a square of side bounds.Width centred in bounds, inset by a
        /// quarter of the width (readable twins: WindowlessControlRenderer.DrawCheckFill,
        /// CoreGraphicsHelper.RenderFilledMark).
        /// </summary>
        public void DrawRadioButton(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool disabled, GxQJ.NxQk fill = null)
        {
            double inset = 2d * bounds.Width / 8d;
            yxAb.GxAR brush = fill != null ? fill.MCx1((nxqb.IPointQuad)bounds, false) : (disabled ? nvUu : xvUq).Pm7S();
            gxqi.Qxqy box = exQj.dxQC.Center(new gxqi.Qxqy(bounds.Location, new global::Quaratia.SizeD(bounds.Width, bounds.Width)), bounds);
            graphics.tCym(brush, box - inset);
        }
    }
}
