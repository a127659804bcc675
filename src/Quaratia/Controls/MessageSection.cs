/*
 * Builds an inspector section whose whole content is one localized text label. It has no state or
 * event handling.
 */
using Quaratia.Platform;
using Quaratia.Localization;
using V0H;

namespace Quaratia.Controls
{
    public class MessageSection : InspectorSection
    {
        public MessageSection()
        {
            var label = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = Localizer.Translate(ResourceStrings.Get(181102));
            Content = label;
        }
    }
}
