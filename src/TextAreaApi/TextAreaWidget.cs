/*
 * Text widget over a TextArea that also reports the area's ReadOnly flag.
 */
using Quaratia.DocumentModel.Objects;

namespace TextAreaApi
{
    public class TextAreaWidget : TextApi.TextWidget
    {
        internal TextAreaWidget(TextArea textArea) : base((PlainTextObject) textArea)
        {
        }

        public bool IsReadOnly() => q0F<TextArea>().ReadOnly;
    }
}
