/*
 * Represents a straight SVG line between two stored endpoints. OAlT gives those endpoints with the
 * shape's combined transform applied. NAlj writes them untransformed into an SVG element and emits
 * the transform as a separate attribute. Stroke settings come from the SvgShape base.
 */
using SvgElements;
using EVXj;
using kVK3 = global::Geometry.Matrix;
using lLQ0;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Utilities.Numerics;
using dAPE = global::Quaratia.Geometry.Vector2D;
using SvgShapes;

namespace AAlH
{
    public class jAl9 : SvgShape
    {
        /// <summary>
        /// Start and end points in the shape's own coordinates; no transform is ever folded into
        /// them.
        /// </summary>
        public dAPE vAlb;
        public dAPE rAli;

        /// <summary>
        /// A line has no fill; only the stroke is kept besides the two endpoints.
        /// </summary>
        public jAl9(dAPE start, dAPE end, double strokeWidth = double.NaN, oMML.kMMq stroke = null, double[] dashes = null)
            : base(strokeWidth, stroke, dashes, null, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
        {
            vAlb = start;
            rAli = end;
        }

        public void OAlT(out dAPE start, out dAPE end)
        {
            if (Transform == null)
            {
                start = vAlb;
                end = rAli;
                return;
            }
            // With a transform present, the combined matrix is applied to both points.
            kVK3 transform = Transform.GetCombinedMatrix();
            start = transform * vAlb;
            end = transform * rAli;
        }

        public XElement NAlj(out XElement secondary)
        {
            XElement element = new XElement(SvgElement.SvgNamespace + ELQe.ULf1(429322));
            // The stroke attribute map is the starting point, and the secondary element from the
            // base is handed straight back to the caller.
            Dictionary<string, string> attributes = GetStrokeAttributes(out secondary);
            // Invariant formatting keeps the decimal separator independent of the current culture.
            attributes[ELQe.ULf1(429334)] = StringExtensions.ToInvariantString(vAlb.X);
            attributes[ELQe.ULf1(429342)] = StringExtensions.ToInvariantString(vAlb.Y);
            attributes[ELQe.ULf1(429350)] = StringExtensions.ToInvariantString(rAli.X);
            attributes[ELQe.ULf1(429358)] = StringExtensions.ToInvariantString(rAli.Y);
            // Stroke details are skipped when the scaled width is within 0.00001 of zero, so a
            // width of 0.000005 writes none.
            if (!NumericExtensions.IsZero(ScaledStrokeWidth, 0.00001))
            {
                WriteStrokeDetails(element);
            }
            // The transform is added to the map before writing, so it lands on the same element.
            AddTransformAttribute(attributes);
            WriteAttributes(attributes, element);
            return element;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, ELQe.ULf1(429366), vAlb, rAli);
        }
    }
}
