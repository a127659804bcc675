/*
 * Builds a transform whose local matrix is given directly, either as six numbers or as a ready
 * NU7.LU5 value, and formats a matrix as text.
 */
using System;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Numerics;
using System.ServiceModel;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SvgImport.Transforms;

namespace SvgImport.MatrixTransforms
{
    public class MatrixTransform : Transform
    {
        public MatrixTransform(Transform parent = null)
            : base(parent)
        {
            Lraj.eraw.uYtZJ6();
            LocalMatrix = default(NU7.LU5);
        }

        public MatrixTransform(double[] values, Transform parent = null)
            : this(parent)
        {
            Lraj.eraw.uYtZJ6();
            // values must be non-null with exactly six entries; they are written in order through
            // L2Ij, e2Iq, U2IO, W2Ic, A2Ie and q2Il onto a default NU7.LU5.
            if (values == null)
            {
                throw new ArgumentNullException(fraD.xraI.qESJ(290750));
            }

            if (values.Length != 6)
            {
                throw new ArgumentException(DfF.nf1.i2JE(fraD.xraI.qESJ(534024)));
            }

            NU7.LU5 lU = default(NU7.LU5);
            lU.L2Ij(values[0]);
            lU.e2Iq(values[1]);
            lU.U2IO(values[2]);
            lU.W2Ic(values[3]);
            lU.A2Ie(values[4]);
            lU.q2Il(values[5]);
            LocalMatrix = lU;
        }

        public MatrixTransform(NU7.LU5 matrix, Transform parent = null)
            : this(parent)
        {
            Lraj.eraw.uYtZJ6();
            LocalMatrix = matrix;
        }

        protected override string Describe()
        {
            return string.Format(CultureInfo.InvariantCulture, fraD.xraI.qESJ(534078));
        }

        public override Transform Clone()
        {
            // The clone copies LocalMatrix and gets its own copy of the parent chain through
            // CloneParent.
            return new MatrixTransform(CloneParent())
            {
                LocalMatrix = LocalMatrix
            };
        }

        public static string FormatMatrix(NU7.LU5 matrix)
        {
            // The six accessor results fill the format in the order n2Ir, d2Ig, d2IG, M2In, a2IE,
            // F2Iu.
            return hUM.aUs.p2YG(fraD.xraI.qESJ(534104), matrix.n2Ir(), matrix.d2Ig(), matrix.d2IG(), matrix.M2In(), matrix.a2IE(), matrix.F2Iu());
        }
    }
}
