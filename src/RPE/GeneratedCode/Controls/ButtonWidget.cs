/*
 * Wraps a document-model Button as a text widget and adds nothing beyond the base class.
 */
namespace RPE.GeneratedCode.Controls
{
    public class ButtonWidget : DIY.TextWidget
    {
        internal ButtonWidget(Quaratia.DocumentModel.Objects.Button button):base(button)
        {
        }
    }
}
