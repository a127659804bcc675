/*
 * Scales a point per axis by a factor pair, stored in Factors and also written into the inherited
 * LocalMatrix. The one- and two-double constructors build the pair and forward to the main
 * constructor. Apply multiplies X by Width and Y by Height, so factors (2, 3) map (4, 5) to (8,
 * 15).
 */
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Numerics;
using System.ServiceModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SvgImport.Transforms;

namespace SvgImport.Scaling
{
    public class ScaleTransform : Transform
    {
        /// <summary>
        /// Apply reads this field rather than LocalMatrix, so reassigning it later leaves the two
        /// out of step.
        /// </summary>
        public xrnm.wrnp Factors;

        public ScaleTransform(xrnm.wrnp factors, Transform parent = null)
            : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            NU7.LU5 lU = default(NU7.LU5);
            lU.L2Ij(factors.Width);
            lU.W2Ic(factors.Height);
            LocalMatrix = lU;
            Factors = factors;
        }

        /// <summary>Scales both axes by the same factor.</summary>
        public ScaleTransform(double factor, Transform parent = null)
            : this(new xrnm.wrnp(factor, factor), parent)
        {
        }

        public ScaleTransform(double scaleX, double scaleY, Transform parent = null)
            : this(new xrnm.wrnp(scaleX, scaleY), parent)
        {
        }

        protected override string Describe()
        {
            // Invariant culture keeps the decimal separator the same in every locale.
            return string.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(534238), Factors.Width, Factors.Height);
        }

        public override irxv.srxh Apply(irxv.srxh point)
        {
            return new irxv.srxh(Factors.Width * point.X, Factors.Height * point.Y);
        }

        public override Transform Clone()
        {
            return new ScaleTransform(Factors, CloneParent());
        }
    }
}
