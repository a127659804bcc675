/*
 * A widget holding a string, an image, an integer, a Bxac value and an overflow mode. kmX8 turns
 * overflow text into that mode.
 */
using Quaratia.Platform.Drawing;
using ox7b;
using sxQR;
using wxDc;
using yxah;

namespace fxQU
{
    public class exQX : CWidgetBase
    {
        public string pmXd;

        public IImage dmX9;

        public int xmXH;

        public Bxac RmXF;

        public Overflow XmXV;

        internal void kmX8(string value)
        {
            // Resetting to Hidden first means null or unrecognised text always ends as Hidden;
            // matching is exact.
            XmXV = Overflow.Hidden;
            if (value == null) return;
            if (value == FxDB.bJku(283786)) XmXV = Overflow.Visible;
            else if (value == FxDB.bJku(317394)) XmXV = Overflow.Hidden;
            else if (value == FxDB.bJku(317748)) XmXV = Overflow.Scroll;
            else if (value == FxDB.bJku(207838)) XmXV = Overflow.Auto;
            else if (value == FxDB.bJku(316490)) XmXV = Overflow.Inherit;
        }

        public exQX()
        {
        }
    }
}
