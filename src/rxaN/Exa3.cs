/*
 * Serialises a rectangular shadow effect as a RectangularShadowEffect element, writing the RWiS
 * vector through Kxaq.nxa7.hWaC under the "Shadow" names before passing the element to the
 * inherited AWi8.
 */
using System.Xml.Linq;
using uxa5;

namespace rxaN
{
    public class Exa3 : gxag
    {
        internal global::Geometry.Vector2D RWiS;

        internal static Exa3 odfG;

        public override XElement qChn()
        {
            var m = new XElement(sxQR.CWidgetBase.PrimaryNamespace + "RectangularShadowEffect");
            Kxaq.nxa7.hWaC(m, RWiS, "Shadow", "Shadow");
            AWi8(m);
            return m;
        }

        internal static bool xdfe()
        {
            return odfG == null;
        }

        internal static Exa3 Udft()
        {
            return odfG;
        }
    }
}
