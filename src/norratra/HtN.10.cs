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
        /// the given corner radius.
        /// </summary>
        private static void mvcB(object graphics, gxqi.Qxqy bounds, double cornerRadius)
        {
            rxAc.PathData outline = rxAc.PathData.FromRoundedRectangle(bounds, new global::Quaratia.RectD(1d), Quaratia.Platform.BoxModel.BorderBox, cornerRadius);
            ((Ix7j.jx7C)graphics).tCyd(avcn().FocusColor.lm7n(1d), outline);
        }
    }
}
