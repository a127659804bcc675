namespace gUig
{
    public abstract partial class yUir
    {
        /// <summary>
        /// Paints a standard push button's background: a rounded fill for its state and, unless
        /// the control is flat, a 1-unit outline. Given colours win over the theme's; pressedLook
        /// draws the pressed fill whatever the state.
        /// </summary>
        public static void oUB1(object painter, object control, bool pressedLook, double cornerRadius, KABK.fABu? background, KABK.fABu? border, KABK.fABu? hover, KABK.fABu? pressed)
        {
            AUV7.yUVk info = (AUV7.yUVk)control;
            global::Geometry.Rect bounds = info.AUIg();
            Quaratia.Platform.ControlState state = info.State;
            bool enabled = !global::Quaratia.Platform.PlatformEnumExtensions.n1P5(state);
            bool hovered = enabled && global::Quaratia.Platform.PlatformEnumExtensions.O1P6(state);
            bool down = enabled && (pressedLook || global::Quaratia.Platform.PlatformEnumExtensions.w1P8(state) || global::Quaratia.Platform.PlatformEnumExtensions.a1PP(state));
            AAfl.ShapePath box = AAfl.ShapePath.CreateRoundedRectangle(bounds, new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox, cornerRadius);
            // Pressed beats hover, and hover beats the idle background; a flat control shows only
            // the pressed and hover fills.
            KABK.fABu? fill = down ? (pressed ?? hover ?? zUBD().ButtonMouseoverColor)
                : hovered ? (hover ?? zUBD().ButtonMouseoverColor)
                : info.SUIF() ? null : background;
            if (fill.HasValue && !fill.Value.VAd2())
            {
                ((xAkU.PAk1)painter).QFgk((enabled ? fill.Value : iUim(fill.Value)).pABp(), box);
            }
            if (info.SUIF())
            {
                return;
            }
            KABK.fABu outline = border ?? (hovered || down ? zUBD().ButtonMouseOverBorderColor : zUBD().ButtonBorderColor);
            ((xAkU.PAk1)painter).nFgu((enabled ? outline : iUim(outline)).VABz(1d), box);
        }
    }
}
