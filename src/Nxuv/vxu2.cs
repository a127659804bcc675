using System.Globalization;
using System.Xml.Linq;
using MelsaVan;

namespace Nxuv
{
    /// <summary>
    /// Attribute writers for SVG elements (build B keeps them on its SVG renderer, MrnF.Trn1).
    /// Each adds a new attribute, so writing a name the element already has throws.
    /// </summary>
    public partial class vxu2
    {
        public static void JWRy(object element, object name, double value)
        {
            ((XContainer)element).Add(new XAttribute((string)name, value.ToCultureString()));
        }

        /// <summary>A length in user units, with the unit suffix.</summary>
        public static void fWRT(object element, object name, double value)
        {
            DWRv(element, name, value.ToUnitString());
        }

        /// <summary>A fraction written as a percentage: -0.5 gives -50%.</summary>
        public static void bWR0(object element, object name, double value)
        {
            DWRv(element, name, (value * 100.0).ToString(CultureInfo.InvariantCulture) + CultureInfo.InvariantCulture.NumberFormat.PercentSymbol);
        }

        public static void DWRv(object element, object name, object value)
        {
            ((XContainer)element).Add(new XAttribute((string)name, value));
        }
    }
}
