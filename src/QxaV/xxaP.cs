/*
 * Serialises an inner-shadow effect as an InnerShadowEffect XML element with a BlurRadius value
 * and a KeepInnerColors flag written as "True" or "False", then hands the element to the inherited
 * AWi8.
 */
using uxa5;

namespace QxaV
{
    public class xxaP : gxag
    {
        internal bool TWic;

        internal double AWiN;

        internal static xxaP RdfO;

        public override System.Xml.Linq.XElement qChn()
        {
            var ele = new System.Xml.Linq.XElement(sxQR.CWidgetBase.PrimaryNamespace + "InnerShadowEffect");
            Nxuv.vxu2.JWRy(ele, "BlurRadius", AWiN);
            Nxuv.vxu2.DWRv(ele, "KeepInnerColors", TWic ? "True" : "False");
            AWi8(ele);
            return ele;
        }

        internal static bool cdf1()
        {
            return RdfO == null;
        }

        internal static xxaP cdfa()
        {
            return RdfO;
        }
    }
}
