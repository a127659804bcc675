/*
 * Represents a linear gradient between two points, carrying opacity, gradient and stop offsets
 * through the CPathDataCommon base. GetTransformedPoints applies the optional Transform to the
 * endpoints for callers that need final coordinates. ToSvgElement writes the untransformed
 * endpoints and leaves the transform to a separate attribute.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using FxQy;
using SxaK;
using vxqL = global::Geometry.Vector2D;

namespace CxQN
{
    public class cxQ3 : CPathDataCommon
    {
        /// <summary>
        /// The base receives null and FillRuleSvg.Unspecified for its remaining settings, and the
        /// endpoints are stored as given, in untransformed coordinates.
        /// </summary>
        public cxQ3(vxqL start, vxqL end, double opacity, txaS grad, double[] offsets)
            : base(opacity, grad, offsets, null, FillRuleSvg.Unspecified)
        {
            this.Start = start;
            this.End = end;
        }

        public void GetTransformedPoints(out vxqL start, out vxqL end)
        {
            var transform = this.Transform;
            if (transform != null)
            {
                // Both endpoints go through the same matrix; with no Transform they are passed
                // back unchanged.
                var matrix = transform.QWa7();
                start = matrix * this.Start;
                end = matrix * this.End;
            }
            else
            {
                start = this.Start;
                end = this.End;
            }
        }

        public XElement ToSvgElement(out XElement definitions)
        {
            XElement element = new XElement(sxQR.CWidgetBase.PrimaryNamespace + "linearGradient");
            Dictionary<string, string> attributes = this.GetStrokeAttributes(out definitions);
            attributes["x1"] = global::MelsaVan.StringExtensions.ToCultureString(this.Start.X);
            attributes["y1"] = global::MelsaVan.StringExtensions.ToCultureString(this.Start.Y);
            attributes["x2"] = global::MelsaVan.StringExtensions.ToCultureString(this.End.X);
            attributes["y2"] = global::MelsaVan.StringExtensions.ToCultureString(this.End.Y);

            // The extra step is skipped only when RenderedStrokeWidth is within 1E-05 of zero, the tolerance
            // guarding against rounding noise.
            if (!global::Shared.Numerics.NumberExtensions.IsZero(base.RenderedStrokeWidth, 1E-05))
            {
                this.WriteStrokeAttributes(element);
            }

            // The transform goes into the attribute dictionary before WriteAttributes copies it to
            // the element, which is why x1 to y2 stay untransformed.
            this.AddTransformAttribute(attributes);
            CPathDataCommon.WriteAttributes(attributes, element);
            return element;
        }

        public override string ToString()
        {
            // Invariant culture keeps the text the same whatever the current locale.
            return string.Format(CultureInfo.InvariantCulture, "Start=({0}), End=({1})", new object[]
            {
                this.Start,
                this.End
            });
        }

        public vxqL Start;

        public vxqL End;
    }
}
