/*
 * A VectorShape for a straight line between two stored points, built from stroke width, color and
 * dash pattern with no fill. inN1 returns the endpoints as they look after any effects transform.
 * lnNu writes the raw endpoints into an XML element in the standard namespace, along with the line
 * attributes, the stroke and the transform.
 */
using Quaratia.Platform.Drawing;
using Quaratia.View.Core;
using fraD;
using hUM;
using Quaratia.View.Core;
using irxv;
using MrSQ;
using NU7;
using MathUtilities;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace prV5
{
    public class wrVd : VectorShape
    {
        public wrVd(srxh startPoint, srxh endPoint, double lineWidth, brSm lineColor, double[] lineDashPattern) : base(lineWidth, lineColor, lineDashPattern, null, FillRuleSvg.Unspecified)
        {
            this.vnNR = endPoint;
            this.anNl = startPoint;
        }

        /// <summary>
        /// Without Effects, the stored points come back unchanged. With Effects, both points go
        /// through one combined matrix.
        /// </summary>
        public void inN1(out srxh startPoint, out srxh endPoint)
        {
            startPoint = this.anNl;
            endPoint = this.vnNR;
            if (this.Effects != null)
            {
                LU5 lu = this.Effects.GetCombinedMatrix();
                startPoint = lu * this.anNl;
                endPoint = lu * this.vnNR;
            }
        }

        public XElement lnNu(out XElement extraElement)
        {
            XElement xelement = new XElement(VectorElement.StandardNamespace + xraI.qESJ(442722));
            // GetLineAttributes also yields extraElement, which is passed straight out to the
            // caller.
            Dictionary<string, string> attributes = this.GetLineAttributes(out extraElement);
            attributes[xraI.qESJ(442734)] = aUs.f2Y2(this.anNl.X);
            attributes[xraI.qESJ(442742)] = aUs.f2Y2(this.anNl.Y);
            attributes[xraI.qESJ(442750)] = aUs.f2Y2(this.vnNR.X);
            attributes[xraI.qESJ(442758)] = aUs.f2Y2(this.vnNR.Y);
            // Stroke is written only when the scaled width is more than 1E-05 from zero, so a zero
            // width produces no stroke.
            if (!MathExtensions.IsZero(this.ScaledStrokeWidth, 1E-05))
            {
                this.WriteStroke(xelement);
            }
            // The raw points are written and the transform goes into an attribute, unlike inN1,
            // which applies the matrix itself.
            this.AddTransformAttribute(attributes);
            // Runs after every attribute has been added, so all of them reach the element.
            VectorShape.SetAttributes(attributes, xelement);
            return xelement;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, xraI.qESJ(442766), this.anNl, this.vnNR);
        }

        /// <summary>
        /// Start point, stored untransformed; vnNR is the end point.
        /// </summary>
        public srxh anNl;

        public srxh vnNR;
    }
}
