using gUig;
using hUXG;
using VUXB;
using XOFN;
using YUlT;

namespace VUXB
{
    public class cUXi : TUXY<KUlH>
    {
        protected override bool hLlA()
        {
            return false;
        }

        protected override KUlH nLK5(string text, double width, int index, TUXY<KUlH> owner, bool primary)
        {
            // Each call builds a new element, so no two list items share an instance.
            KUlH element = new KUlH();
            element.JOyk(false);
            element.UO9S(false);
            element.Text = text;
            element.RO9Q(width);
            element.rUl3(owner);
            element.wUld(20);
            // The flag picks between the two styles, 3 when true and 11 otherwise.
            element.UUlo(primary ? 3 : 11);
            // Read per call, so each item takes whatever default font is current when it is built.
            element.Font = yUir.Current.wUYA();
            return element;
        }
        protected override YOFg YLlO(double width, int index)
        {
            return null;
        }

        /// <summary>
        /// Header cells are asked for only while hLlA holds, and this list has no header, so there
        /// is none to give.
        /// </summary>
        protected override YOFg ELlM(double width, int index)
        {
            return null;
        }

        /// <summary>
        /// With no header row the corner panels have nothing of their own to paint.
        /// </summary>
        protected override void cLlq(object sender, f1JK.i1Ju args)
        {
        }

        internal static bool v9lK()
        {
            return current == null;
        }

        internal static cUXi v9ll()
        {
            return current;
        }

        /// <summary>
        /// Never assigned here, so it stays null unless set elsewhere.
        /// </summary>
        static cUXi current;
    }
}
