/*
 * Shows a fixed message in an inspector section: the constructor builds one text label holding the
 * inspector message resource string and sets it as the content.
 */
using SectionInspector = global::JbL.sbj;
using LabelControl = global::V0H.TextLabel;
using Quaratia.Platform;

namespace Quaratia.UIAndHtmlGeneration.Inspector.ActionInspectors
{
    public class MessageInspector : SectionInspector
    {
        public MessageInspector()
        {
            LabelControl label = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = Strings.Inspector_Message;
            Content = label;
        }
    }
}
