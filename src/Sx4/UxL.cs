/*
 * Abstract base for text wrappers built from either a PlainTextObject or a TextRectObject, giving
 * both one Text property. Both the getter and setter ask q0F for a PlainTextObject first. They
 * fall back to a TextRectObject only when that lookup returns null, so a matching plain-text
 * object always takes priority.
 */
using Ax1 = Quaratia.DocumentModel.Objects.PlainTextObject;
using Ax2 = Quaratia.DocumentModel.Objects.TextRectObject;

namespace Sx4
{
    public abstract class UxL : pX.Lp
    {
        internal UxL(Ax1 a) : base(a)
        {
        }

        internal UxL(Ax2 a) : base(a)
        {
        }

        public string Text
        {
            get
            {
                var plainTextObject = this.q0F<global::Quaratia.DocumentModel.Objects.PlainTextObject>();

                if (plainTextObject != null)
                {
                    return plainTextObject.Text;
                }

                return this.q0F<global::Quaratia.DocumentModel.Objects.TextRectObject>().Text;
            }

            set
            {
                var plainTextObject = this.q0F<global::Quaratia.DocumentModel.Objects.PlainTextObject>();

                if (plainTextObject != null)
                {
                    plainTextObject.Text = value;
                    // Returning here means only the first matching object receives the value.
                    return;
                }

                this.q0F<global::Quaratia.DocumentModel.Objects.TextRectObject>().Text = value;
            }
        }
    }
}
