using System.Globalization;
using System.Xml.Linq;
using EVXj;

namespace oM1j
{
    /// <summary>
    /// Build A's SVG render target. Build B holds the same class as MrnF.Trn1; the readable
    /// Quaratia.Platform.SVGRenderer is its twin with the same string ids. This part holds the
    /// attribute helpers that SVG writers call without an instance.
    /// </summary>
    public partial class fM1T
    {
        public static void FM1S(object element, object name, double value)
        {
            ((XContainer)element).Add(new XAttribute((string)name, value.ToInvariantString()));
        }

        /// <summary>Writes the value with the pixel unit after it.</summary>
        internal static void QM1u(object element, object name, double value)
        {
            eM1l(element, name, value.ToInvariantStringWithUnit());
        }

        internal static void UM1K(object element, object name, double value)
        {
            eM1l(element, name, value.ToString(lLQ0.ELQe.ULf1(518198), CultureInfo.InvariantCulture));
        }

        public static void eM1l(object element, object name, object value)
        {
            ((XContainer)element).Add(new XAttribute((string)name, value));
        }
    }
}
