/*
 * Base text widget that wraps either a plain text object or a text rect object, and sends Text
 * reads and writes to the PlainTextObject when one is available, otherwise to the TextRectObject.
 */
using Quaratia.DocumentModel.Objects;

namespace TextApi
{
    public abstract class TextWidget : pX.Lp
    {
        internal TextWidget(PlainTextObject plainTextObject) : base(plainTextObject)
        {
        }

        internal TextWidget(TextRectObject textRectObject) : base(textRectObject)
        {
        }

        public string Text
        {
            get
            {
                PlainTextObject plainTextObject = q0F<PlainTextObject>();
                // A null plain-text object is the signal to fall back to the rect object.
                return plainTextObject != null ? plainTextObject.Text : q0F<TextRectObject>().Text;
            }
            set
            {
                PlainTextObject plainTextObject = q0F<PlainTextObject>();
                if (plainTextObject == null)
                {
                    q0F<TextRectObject>().Text = value;
                    return;
                }
                plainTextObject.Text = value;
            }
        }
    }
}
