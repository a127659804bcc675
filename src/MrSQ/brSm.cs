/*
 * Defines the paint contract: subclasses build a drawing object, report one color, scale their
 * alpha and export to a dictionary. Static helpers compare values that may be null, scale alpha
 * and map an external object to a paint.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using GrVi;
using XrKJ;
using zrxP;
namespace MrSQ
{
    public abstract class brSm
    {
        public abstract drVX pFWS(Erx4 context);
        public abstract WrKo VFW5();
        internal abstract void vFWQ(double factor);
        internal abstract Dictionary<string, string> IFWV(bool primary, out XElement definition);
        public static bool PciS(object first, object second)
        {
            bool firstIsNull = first == null; bool secondIsNull = second == null;
            if (firstIsNull && secondIsNull) { return true; }
            // Reached only when both values are non-null, and mixed nulls give false.
            if (!(firstIsNull ^ secondIsNull)) { return first.Equals(second); }
            return false;
        }
        /// <summary>
        /// The cast truncates, so alpha 200 at factor 0.333 becomes 66.
        /// </summary>
        protected static WrKo kci5(double factor, WrKo color) { return color.WithAlpha((int) (color.A * factor)); }
        internal static brSm iciy(object source)
        {
            FrK8.RadialGradient candidate = source as FrK8.RadialGradient;
            if (candidate != null) { return erSs.MrSP.nciI(candidate); }
            crKZ.LinearGradient alternative = source as crKZ.LinearGradient;
            if (alternative != null) { return OrSp.lrSM.MciR(alternative); }
            // Any other type is cast to xrK4 and throws if the cast fails.
            return new ArSa.PrSZ(((PrKP.xrK4) source).Color);
        }
    }
}
