/*
 * Paints small UI pieces onto a graphics surface: a triangle glyph, rounded-top header cells with
 * text, a cross, filled backgrounds, a plus/minus expander, tree node text, status badges and
 * hover-aware vector icons. Colours are fetched from avcn() on each call. Methods that alter
 * graphics state take a Save() token and pass it back to kCyG once drawing ends. Vector icons are
 * recoloured by registering a transform whose inputs are captured in the nested state classes,
 * then drawn inside a km68 scope at the icon's own size.
 */
using System;
using Quaratia.Platform.Drawing;
using Quaratia.Platform;
namespace norratra
{
    public abstract partial class HtN
    {
        /// <summary>
        /// Fills a small triangle centred on bounds, turned by angle plus 180 degrees, in a colour
        /// chosen by highlighted and a brush chosen by active.
        /// </summary>
        private void DvcE(Ix7j.jx7C graphics, bool active, bool highlighted, gxqi.Qxqy bounds, double angle)
        {
            rxAc.PathData path;
            yxAb.GxAR brush;
            global::Quaratia.RectD? corners = new global::Quaratia.RectD?();
            nxAg.NxAU color;
            global::Geometry.Vector2D center;
            global::Geometry.Vector2D rounded;
            path = new rxAc.PathData(corners, BoxModel.BorderBox);
            center = bounds.Center;
            // Snaps the centre to whole units so the 9 by 5 triangle lands on the pixel grid;
            // AwayFromZero turns 12.5 into 13 and -12.5 into -13.
            rounded = center.Round(0, MidpointRounding.AwayFromZero);
            // Example: bounds (10, 20, 20, 10) has centre (20, 25), so the triangle box is (14,
            // 23, 9, 5).
            path.AddTriangle(new SxqS.SxqM(new gxqi.Qxqy(rounded.X - 6d, rounded.Y - 2d, 9d, 5d), angle + 180d), 0d, TurnDirection.None);
            if (!highlighted)
                color = avcn().StrongContrastUiColor;
            else
                color = avcn().fvEB();
            brush = color.Pm7S();
            yxAb.GxAR fill;
            // When inactive, the highlight colour from above is dropped and the fill uses the HCiA
            // colour instead.
            if (!active)
                fill = new bxAi.MxAy(avcn().HCiA());
            else
                fill = brush;
            graphics.gCy3(fill, path);
        }
        public void lvcI(Ix7j.jx7C graphics, bool highlighted, gxqi.Qxqy bounds)
        {
            this.DvcE(graphics, true, highlighted, bounds, 0d);
        }
        public pxAF.gxAJ vvn7() { return ovNQ(); }
        /// <summary>
        /// Paints a header cell: a rounded-top background in the selected or normal colour, then
        /// the text inset by CvnZ() on the left and VvnI() on the right, ellipsis-trimmed and
        /// centred vertically.
        /// </summary>
        public void yvcl(Ix7j.jx7C graphics, string text, bool selected, bool hovered, gxqi.Qxqy bounds)
        {
            bxAt.VxAv format;
            gxqi.Qxqy textBounds, frame;
            rxAc.PathData path;
            global::Quaratia.RectD? corners = new global::Quaratia.RectD?();
            bxAi.MxAy selectedBrush, normalBrush;
            nxAg.NxAU textColor;
            // Selected and hovered share the same text colour, so only the background tells them
            // apart.
            if (selected | hovered)
                textColor = avcn().ECie();
            else
                textColor = avcn().nCin();
            format = new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
            {
                Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter,
                VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
            };
            // Example: bounds (0, 0, 100, 20) with CvnZ() 4 and VvnI() 6 gives text bounds (4, 0,
            // 90, 20).
            textBounds = new gxqi.Qxqy(bounds.X + this.CvnZ(), bounds.Y, bounds.Width - this.CvnZ() - this.VvnI(), bounds.Height);
            frame = new gxqi.Qxqy(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            path = new rxAc.PathData(corners, BoxModel.BorderBox);
            path.VmNu(new global::Quaratia.RectD(0d));
            path.AddRoundedTop((nxqb.IPointQuad)(frame - new global::Quaratia.SizeD(1d, 1d)), 0d, 0d);
            if (selected)
            {
                selectedBrush = new bxAi.MxAy(avcn().aCiY());
                graphics.gCy3(selectedBrush, path);
            }
            else
            {
                normalBrush = new bxAi.MxAy(avcn().sCii());
                graphics.gCy3(normalBrush, path);
            }
            // The nudge happens after the background is drawn, so only the text moves: the example
            // above becomes (7, -1, 90, 20).
            textBounds = textBounds + new global::Geometry.Vector2D(3d, -1d);
            graphics.fCxL(text, this.vvn7(), new bxAi.MxAy(textColor), textBounds, format);
        }
        /// <summary>
        /// Draws an X from two diagonals inset 4 units from each edge, in the ECie colour when
        /// highlighted and nCin otherwise.
        /// </summary>
        public void ovcZ(Ix7j.jx7C graphics, bool highlighted, gxqi.Qxqy bounds)
        {
            nxAg.NxAU color;
            global::Strokes.StrokePen pen;
            if (highlighted)
                color = avcn().ECie();
            else
                color = avcn().nCin();
            pen = new global::Strokes.StrokePen(color.Pm7S(), 1d);
            // Example: bounds (0, 0, 16, 16) gives lines (4, 4) to (12, 12) and (12, 4) to (4,
            // 12).
            graphics.oCyy(pen, bounds.X + 4d, bounds.Y + 4d, bounds.Right - 4d, bounds.Bottom - 4d);
            graphics.oCyy(pen, bounds.Right - 4d, bounds.Y + 4d, bounds.X + 4d, bounds.Bottom - 4d);
            pen.HmNl();
        }
        public void hvcC(Ix7j.jx7C graphics, gxqi.Qxqy bounds)
        {
            bxAi.MxAy brush;
            // The using block disposes the brush right after the fill.
            using (brush = new bxAi.MxAy(avcn().PrimaryBackgroundColor))
                graphics.tCym(brush, bounds);
            new global::Strokes.StrokePen(avcn().PrimaryBorderColor).HmNl();
        }
        /// <summary>
        /// Fills bounds with the XCia colour; the brush is disposed by the using block.
        /// </summary>
        public void Mvcb(Ix7j.jx7C graphics, gxqi.Qxqy bounds)
        {
            nxAg.NxAU color;
            yxAb.GxAR brush;
            color = avcn().XCia();
            using (brush = color.Pm7S())
                graphics.tCym(brush, bounds);
        }
        /// <summary>
        /// These sizes are fixed and do not depend on any bounds.
        /// </summary>
        public global::Quaratia.SizeD gvn8() { return new global::Quaratia.SizeD(14d, 10d); }
        public global::Quaratia.SizeD Hvn9() { return new global::Quaratia.SizeD(12d, 12d); }
        public int rvnF() { return 1; }
        /// <summary>
        /// Describes a regular-size plus/minus button in a panel context and hands it to vveQ to
        /// draw, with enabled and expanded mapped onto the control state.
        /// </summary>
        public void NvcD(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool expanded, bool enabled)
        {
            Quaratia.Platform.ControlState state;
            WvJ.yvk control;
            state = Quaratia.Platform.ControlState.Normal;
            if (!enabled)
                state |= Quaratia.Platform.ControlState.Disabled;
            // A collapsed node is marked Selected; for example enabled false and expanded false
            // give Normal plus Disabled plus Selected.
            if (!expanded)
                state |= Quaratia.Platform.ControlState.Selected;
            control = new WvJ.yvk();
            control.pvl6(Quaratia.Platform.ControlContext.Panel);
            control.evlX(Quaratia.Platform.ControlSize.Regular);
            control.MvlN(Quaratia.Platform.ControlType.PlusMinusButton);
            control.MvZB(true);
            control.State = state;
            control.KvZt(bounds);
            control.Text = "";
            this.vveQ(graphics, control);
        }
        /// <summary>
        /// Draws a control's rich text into its bounds, with colour set by the control state and
        /// trimming set by fit.
        /// </summary>
        public void dvc7(Ix7j.jx7C graphics, WvJ.yvk control, Quaratia.Platform.TreeNodeFit fit, Quaratia.Platform.AxStringAlignment alignment)
        {
            gxqi.Qxqy textBounds;
            Qx74.Nx7L saved;
            bool enabled;
            gxqi.Qxqy bounds;
            y2G.f28 text;
            YwE.hwh layout;
            // With no fit, width is replaced by 3000 so the text is measured without a practical
            // horizontal limit, while x, y and height keep the control's values.
            if (fit == Quaratia.Platform.TreeNodeFit.None)
            {
                bounds = control.tvZw();
                double x = bounds.X;
                bounds = control.tvZw();
                double y = bounds.Y;
                double width = 3000d;
                bounds = control.tvZw();
                textBounds = exQj.dxQC.Cmr0(new gxqi.Qxqy(x, y, width, bounds.Height), graphics);
            }
            else
            {
                textBounds = exQj.dxQC.Cmr0(control.tvZw(), graphics);
            }
            saved = graphics.Save();
            graphics.jCyk();
            text = control.RenderString;
            // Uvix on the state marks the control as disabled here; the next branch picks rvG4 or
            // zvGR when RviP holds, otherwise ovGu only when disabled, and else the text keeps its
            // own colour.
            enabled = !G2e.a2K.Uvix(control.State);
            if (G2e.a2K.RviP(control.State))
            {
                if (enabled)
                    text.Color = avcn().rvG4();
                else
                    text.Color = avcn().zvGR();
            }
            else if (!enabled)
            {
                text.Color = avcn().ovGu();
            }
            layout = AppRuntime.AppHost.RichTextMeasureString(text, Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
            // Trim fit cuts with an ellipsis; every other fit, None included, trims at word
            // boundaries.
            layout.TCSv(graphics, textBounds, alignment, false, fit == Quaratia.Platform.TreeNodeFit.Trim ? Quaratia.Platform.AxStringTrimming.EllipsisCharacter : Quaratia.Platform.AxStringTrimming.Word);
            graphics.kCyG(saved);
        }
        /// <summary>
        /// Draws the badge for modifier with its top-left at location and at the image's own size;
        /// nothing is drawn when Ovc8 has no image.
        /// </summary>
        public void Lvco(Ix7j.jx7C graphics, global::Geometry.Vector2D location, Quaratia.Platform.IconModifierType modifier)
        {
            ox7b.IImage icon;
            if ((icon = this.Ovc8(modifier)) != null)
                graphics.yCxI(icon, new gxqi.Qxqy(location, icon.Size));
        }
        public ox7b.IImage Ovc8(Quaratia.Platform.IconModifierType modifier)
        {
            // Maps each of the six handled modifier types to its team image; any other value
            // yields null.
            switch (modifier)
            {
                case Quaratia.Platform.IconModifierType.CheckedIn:
                    return uvO.Hv0.team_checkedin;
                case Quaratia.Platform.IconModifierType.CheckedOut:
                    return uvO.Hv0.team_checkedout;
                case Quaratia.Platform.IconModifierType.Conflict:
                    return uvO.Hv0.team_conflict;
                case Quaratia.Platform.IconModifierType.NewLocal:
                    return uvO.Hv0.team_new;
                case Quaratia.Platform.IconModifierType.UnsafeCheckOut:
                    return uvO.Hv0.team_unsafe;
                case Quaratia.Platform.IconModifierType.ExternalCheckedOut:
                    return uvO.Hv0.team_externalcheckedout;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Places size at the left edge, centred vertically: bounds (0, 0, 100, 20) and size (12,
        /// 12) give (0, 4, 12, 12).
        /// </summary>
        gxqi.Qxqy Fvcd(global::Quaratia.SizeD size, gxqi.Qxqy bounds) { return new gxqi.Qxqy(bounds.X, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height); }
        /// <summary>
        /// Places size at the top-right corner: the same inputs give (88, 0, 12, 12).
        /// </summary>
        gxqi.Qxqy xvc9(global::Quaratia.SizeD size, gxqi.Qxqy bounds) { return new gxqi.Qxqy(bounds.X + bounds.Width - size.Width, bounds.Y, size.Width, size.Height); }
        public void avcH(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool highlighted)
        {
            Qx74.Nx7L saved;
            saved = graphics.Save();
            // Uses the triangle drawing with the box moved 1 unit right, always active and
            // unrotated.
            this.DvcE(graphics, true, highlighted, new gxqi.Qxqy(bounds.Location.X + 1, bounds.Location.Y, bounds.Size.Width, bounds.Size.Height), 0);
            graphics.kCyG(saved);
        }
        /// <summary>
        /// Strokes a closed five-point outline, 2 units wide, built from offsets around the dCh9
        /// and LChf points of bounds; the pen colour is pvE2 when highlighted, otherwise
        /// StrongContrastUiColor.
        /// </summary>
        public void ovcF(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool highlighted)
        {
            Qx74.Nx7L saved;
            global::Strokes.StrokePen pen;
            rxAc.PathData path;
            if (highlighted)
                pen = new global::Strokes.StrokePen(avcn().pvE2(), 2d);
            else
                pen = new global::Strokes.StrokePen(avcn().StrongContrastUiColor, 2d);
            path = new rxAc.PathData(2d, Quaratia.Platform.BoxModel.BorderBox);
            path.AddLines(new global::Geometry.Vector2D[] { bounds.dCh9() + new global::Geometry.Vector2D(-3, 0), bounds.LChf() + new global::Geometry.Vector2D(2, -5), bounds.LChf() + new global::Geometry.Vector2D(1, -1), bounds.LChf() + new global::Geometry.Vector2D(6, -3), bounds.dCh9() + new global::Geometry.Vector2D(0, 3) }, 0d);
            path.ClosePath();
            saved = graphics.Save();
            graphics.tCyd(pen, path);
            graphics.kCyG(saved);
        }
        /// <summary>
        /// Draws the show or hide layer icon at bounds offset by (1, 1), recoloured through a pen
        /// transform that depends only on mouseOver.
        /// </summary>
        public void evcV(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool mouseOver, bool hidden)
        {
            ox7b.IImage icon;
            PxAo.FxAY vectorIcon;
            HtN.bfw state;
            state = new HtN.bfw();
            state.mouseOver = mouseOver;
            if (!hidden)
                icon = uvO.Hv0.show_layer;
            else
                icon = uvO.Hv0.hide_layer;
            vectorIcon = icon as PxAo.FxAY;
            // Only vector icons can be recoloured and drawn here; any other image type leaves the
            // call without drawing.
            if (vectorIcon == null)
            {
                return;
            }
            vectorIcon.dmcw(new Func<global::Strokes.StrokePen, global::Strokes.StrokePen>(state.mfg));
            // The NaN arguments are passed straight to km68 with the offset location; the icon is
            // drawn at icon.Size inside that scope.
            using (exQj.dxQC.km68(graphics, bounds.Location + new global::Geometry.Vector2D(1, 1), double.NaN, double.NaN))
                vectorIcon.FmeY(graphics, icon.Size);
        }
        /// <summary>
        /// Same pattern for the add-state icon, but the transform replaces brushes (tmej) instead
        /// of pens (dmcw), and the offset is (1, 0).
        /// </summary>
        public void yvc2(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool mouseOver)
        {
            ox7b.IImage icon;
            PxAo.FxAY vectorIcon;
            HtN.bfx state;
            state = new HtN.bfx();
            state.mouseOver = mouseOver;
            icon = uvO.Hv0.add_state;
            vectorIcon = icon as PxAo.FxAY;
            if (vectorIcon == null)
                return;
            vectorIcon.tmej(new Func<yxAb.GxAR, yxAb.GxAR>(state.mfh));
            using (exQj.dxQC.km68(graphics, bounds.Location + new global::Geometry.Vector2D(1, 0), double.NaN, double.NaN))
                vectorIcon.FmeY(graphics, icon.Size);
        }
        public nxAg.NxAU uvcf(Quaratia.Platform.ButtonRenderState renderState)
        {
            // Unpacks the render-state flags into the three booleans svc5 needs, leaving primary
            // at its default true.
            return this.svc5(G2e.a2K.MouseOver(renderState), G2e.a2K.Disabled(renderState), G2e.a2K.Selected(renderState));
        }
        /// <summary>
        /// Picks a colour by priority: disabled wins over everything, then hover or selection, then
        /// primary; a disabled, hovered button gets FvEm.
        /// </summary>
        public nxAg.NxAU svc5(bool mouseOver, bool disabled, bool selected, bool primary = true)
        {
            if (disabled)
                return avcn().FvEm();
            if (mouseOver | selected)
                return avcn().QvET();
            if (primary)
                return avcn().evEr();
            return avcn().PanelUIColor;
        }
        /// <summary>
        /// Draws the duplicate icon at bounds offset by offset, with each brush replaced by the
        /// svc5 colour for the captured flags.
        /// </summary>
        public void rvce(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool mouseOver, global::Geometry.Vector2D offset, bool disabled = false, bool isCanvas = true)
        {
            PxAo.FxAY vectorIcon;
            ox7b.IImage icon;
            HtN.bfy state;
            state = new HtN.bfy();
            // The state keeps this instance because its transform calls svc5 on it.
            state.mfi = this;
            state.mouseOver = mouseOver;
            state.disabled = disabled;
            state.isCanvas = isCanvas;
            icon = uvO.Hv0.duplicate;
            vectorIcon = icon as PxAo.FxAY;
            if (vectorIcon == null)
                return;
            vectorIcon.tmej(new Func<yxAb.GxAR, yxAb.GxAR>(state.mfk));
            using (exQj.dxQC.km68(graphics, bounds.Location + offset, double.NaN, double.NaN))
                vectorIcon.FmeY(graphics, icon.Size);
        }
        /// <summary>
        /// Same as the duplicate icon drawing above, for the trash icon.
        /// </summary>
        public void ovcc(Ix7j.jx7C graphics, gxqi.Qxqy bounds, bool mouseOver, global::Geometry.Vector2D offset, bool disabled = false, bool isCanvas = true)
        {
            ox7b.IImage icon;
            PxAo.FxAY vectorIcon;
            HtN.bfz state;
            state = new HtN.bfz();
            state.mfl = this;
            state.mouseOver = mouseOver;
            state.disabled = disabled;
            state.isCanvas = isCanvas;
            icon = uvO.Hv0.trash;
            vectorIcon = icon as PxAo.FxAY;
            if (vectorIcon == null)
                return;
            vectorIcon.tmej(new Func<yxAb.GxAR, yxAb.GxAR>(state.mfm));
            using (exQj.dxQC.km68(graphics, bounds.Location + offset, double.NaN, double.NaN))
                vectorIcon.FmeY(graphics, icon.Size);
        }
    

        // The state the icon colour transforms above capture: bfw and bfx colour the layer and
        // add-state icons by hover alone, bfy and bfz the duplicate and trash icons through svc5.
        sealed class bfw
        {
            public bool mouseOver;
            internal global::Strokes.StrokePen mfg(global::Strokes.StrokePen p)
            {
                // Hover gives the accent colour and otherwise FvEt, the same pair bfx uses for
                // brushes.
                return (mouseOver ? avcn().PrimaryUiAccentColor : avcn().FvEt()).lm7n(1d);
            }
        }
        sealed class bfx
        {
            public bool mouseOver;
            internal yxAb.GxAR mfh(yxAb.GxAR brush)
            {
                return (mouseOver ? avcn().PrimaryUiAccentColor : avcn().FvEt()).Pm7S();
            }
        }
        sealed class bfy
        {
            public HtN mfi;
            public bool mouseOver;
            public bool disabled;
            public bool isCanvas;
            internal yxAb.GxAR mfk(yxAb.GxAR brush)
            {
                // Selection is always passed as false, and isCanvas fills the primary argument, so
                // an idle non-canvas icon falls through to PanelUIColor.
                return mfi.svc5(mouseOver, disabled, false, isCanvas).Pm7S();
            }
        }
        sealed class bfz
        {
            public HtN mfl;
            public bool mouseOver;
            public bool disabled;
            public bool isCanvas;
            internal yxAb.GxAR mfm(yxAb.GxAR brush)
            {
                return mfl.svc5(mouseOver, disabled, false, isCanvas).Pm7S();
            }
        }
    }
}
