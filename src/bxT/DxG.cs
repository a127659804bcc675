/*
 * Wraps a TextArea, passes it to the text base as a PlainTextObject, and exposes the area's
 * ReadOnly flag.
 */
using Ax1 = Quaratia.DocumentModel.Objects.TextArea;
using Ax2 = Quaratia.DocumentModel.Objects.PlainTextObject;
namespace bxT
{
    public class DxG : Sx4.UxL
    {
        internal DxG(Ax1 a) : base((Ax2)a)
        {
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
