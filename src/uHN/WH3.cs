namespace uHN
{
    /// <summary>
    /// The outer and inner shadow button of the style panels: a popup button (aHl.GHr) whose
    /// checked state shows whether the selection has the shadow (build A's twin is nQD.KQ7,
    /// made in TNgC for OUTER_SHADOW, INNER_SHADOW and TEXT_SHADOW).
    /// </summary>
    public class WH3 : aHl.GHr
    {
        public WH3(ox7b.IImage image, THY.HHF popup, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, string toolTip, bool isToggle)
            : base(image, popup, size, context, toolTip, isToggle, true)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Shows the style's shadow value: checked when a shadow is set, and indeterminate when
        /// the selected objects differ.
        /// </summary>
        public void ebg(dxd7.PropertyValue value)
        {
            XsQZ(value.xCyo() != null, value.Indeterminate);
        }
    }
}
