/*
 * Serialises a gradient-map effect into a GradientMapEffect XML element holding one ColorPoint
 * child per stored filter result, in list order, each with a Color attribute. NdfM and pdfh report
 * whether the shared static instance is unset and return it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using FilterResults;
using uxa5;

namespace FxaB
{
    public class Gxao : gxag
    {
        internal readonly List<FilterResult> fWiX = new List<FilterResult>();

        internal static Gxao mdfK;

        public override XElement qChn()
        {
            var m = new XElement(sxQR.CWidgetBase.PrimaryNamespace + "GradientMapEffect");
            foreach (var gradientStop in fWiX)
            {
                var item = new XElement(sxQR.CWidgetBase.PrimaryNamespace + "ColorPoint");
                item.Add(gradientStop.ToAttribute("Color"));
                m.Add(item);
            }

            return m;
        }

        internal static bool NdfM()
        {
            return mdfK == null;
        }

        internal static Gxao pdfh()
        {
            return mdfK;
        }
    }
}
