/*
 * Creates a skew transform along one axis from an angle and stores the angle's tangent in one
 * entry of its local matrix.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Numerics;
using System.ServiceModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SvgImport.Transforms;

namespace SvgImport.Skewing
{
    public class SkewTransform : Transform
    {
        private readonly double angle;

        private readonly bool isHorizontal;

        public SkewTransform(double angle, bool horizontal, Transform parent = null)
            : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            this.angle = angle;
            isHorizontal = horizontal;
            // LocalMatrix is a field, so the setter below acts on the stored value that s2Ii()
            // just produced.
            LocalMatrix = NU7.LU5.s2Ii();
            double tangent = Math.Tan(global::MathUtilities.MathExtensions.ToRadians(this.angle));
            // A horizontal skew writes the tangent through U2IO, the setter MatrixTransform uses
            // for values[2]; a vertical skew writes it through e2Iq, which MatrixTransform uses
            // for values[1].
            if (horizontal)
            {
                LocalMatrix.U2IO(tangent);
            }
            else
            {
                LocalMatrix.e2Iq(tangent);
            }
        }

        protected override string Describe()
        {
            CultureInfo invariantCulture = CultureInfo.InvariantCulture;
            string format = fraD.xraI.qESJ(534298);
            object arg = angle;
            // The direction text is one of two fixed strings, chosen by isHorizontal.
            return string.Format(invariantCulture, format, arg, isHorizontal ? fraD.xraI.qESJ(31706) : fraD.xraI.qESJ(31700));
        }

        public override Transform Clone()
        {
            return new SkewTransform(angle, isHorizontal, CloneParent());
        }
    }
}
