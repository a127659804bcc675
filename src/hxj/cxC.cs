/*
 * Wraps a TextBox through the shared text base, passing it as a PlainTextObject. Adds read-only
 * views of the box's MaxLength, MaskText and ReadOnly settings.
 */
using Ax1 = Quaratia.DocumentModel.Objects.TextBox;
using Ax2 = Quaratia.DocumentModel.Objects.PlainTextObject;

namespace hxj
{
    public class cxC : Sx4.UxL
    {
        internal cxC(Ax1 a) : base((Ax2)a)
        {
        }

        public int MaxLength
        {
            get
            {
                return this.q0F<Ax1>().MaxLength;
            }
        }

        public bool MaskText
        {
            get
            {
                return this.q0F<Ax1>().MaskText;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return this.q0F<Ax1>().ReadOnly;
            }
        }
    }
}
