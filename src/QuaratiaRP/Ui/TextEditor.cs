using Quaratia.Platform;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The text box under the name the readable callers use: build C's W0C.d0T.
    /// </summary>
    public class TextEditor : W0C.d0T
    {
        public void SetWordWrap(bool value)
        {
            SvAJ(value);
        }

        public void SetBorderStyle(BorderStyle value)
        {
            hs7F(value);
        }

        public void SetMultiline(bool value)
        {
            mvAK(value);
        }

        /// <summary>The control inside that takes the focus.</summary>
        public GnV.JnP FocusControl => FocusTarget();
    }
}
