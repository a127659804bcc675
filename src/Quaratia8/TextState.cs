/*
 * Stores the object's attributed string at construction. Apply calls RgjJ, writes the saved string
 * back, sets links visible and calls YgrV(false, null).
 */
namespace Quaratia8
{
    public class TextState : ML7.bL5
    {
        private readonly P5x.t5b attributedString;

        public TextState(FRF.sR1 obj) : base(obj)
        {
            attributedString = xqr3.AttributedString;
        }

        #region public methods
        public override void Apply()
        {
            xqr3.RgjJ();
            xqr3.AttributedString = attributedString;
            xqr3.LinksVisible = true;
            xqr3.YgrV(false, null);
        }
        #endregion
    }
}
