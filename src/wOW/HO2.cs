namespace wOW
{
    /// <summary>
    /// Radio button: the check box with indeterminate turned off, the round box size and the
    /// radio-button control type.
    /// </summary>
    public class HO2 : LOj.XOw
    {
        public HO2(string text = "", Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, bool autoSize = true, bool selected = false, bool contentOverBox = false, bool toggleOnSpace = true)
            : base(text, size, autoSize, selected, contentOverBox, toggleOnSpace)
        {
            Lraj.eraw.uYtZJ6();
            // These run after the base constructor, so they apply on top of what it set.
            Uqv4(false);
            yqvK(hOX.TOf.bqDh);
        }

        protected override Quaratia.Platform.ControlType MF7W()
        {
            // Reports the radio-button control type to the platform.
            return Quaratia.Platform.ControlType.RadioButton;
        }
    }
}
