/*
 * Presets ButtonGroup for plain zOIq buttons: the first two constructors give non-exclusive
 * selection, the minButtonWidth one gives exclusive selection, and FromTexts builds a segmented
 * exclusive group from captions.
 */
namespace POUh
{
    using System.Collections.Generic;
    using KOUv;
    using oOIL;

    public class SimpleButtonGroup : ButtonGroup<zOIq>
    {
        public SimpleButtonGroup(Quaratia.Platform.ControlSize size, bool autoSizeButtons = true, params zOIq[] buttons) : base(buttons, size,  false, autoSizeButtons, double.MinValue)
        {
        }
        public SimpleButtonGroup(bool autoSizeButtons = true, params zOIq[] buttons) : base(buttons, Quaratia.Platform.ControlSize.Regular,  false, autoSizeButtons, double.MinValue)
        {
        }
        public SimpleButtonGroup(double minButtonWidth, bool autoSizeButtons = true, params zOIq[] buttons) : base(buttons, Quaratia.Platform.ControlSize.Regular,  true, autoSizeButtons, minButtonWidth)
        {
        }
        public static SimpleButtonGroup FromTexts(params string[] buttonsText)
        {
            List<zOIq> buttons = new List<zOIq>();
            foreach (string text in buttonsText)
            {
                buttons.Add(new zOIq(text, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel));
            }
            // autoSizeButtons false gives each button a Proportional size with MinButtonWidth left
            // at double.MinValue.
            SimpleButtonGroup group = new SimpleButtonGroup(Quaratia.Platform.ControlSize.Regular,  false, buttons.ToArray());
            // Set after construction, so the group was built with ExclusiveSelection false.
            group.ExclusiveSelection = true;
            // Applied once the buttons exist, so it reaches each of them.
            group.ButtonStyleKey = lLQ0.ELQe.ULf1(62358);
            group.IsSegmented = true;
            return group;
        }
    }
}
