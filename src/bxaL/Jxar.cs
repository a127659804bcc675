/*
 * Holds a colour matrix, applies it to single colours and serialises it to XML; row i of JWie
 * yields output channel i (R, G, B, A).
 */
using System.Text;
using System.Xml.Linq;
using nxAg;
using uxa5;

namespace bxal
{
    public class Jxar : gxag
    {
        private static Jxar instance;

        internal double[][] JWie;

        public Jxar()
        {
        }

        internal static bool jdf7()
        {
            return instance == null;
        }

        internal static Jxar Mdfr()
        {
            return instance;
        }

        internal NxAU oWif(NxAU a)
        {
            var b = default(NxAU);
            b.R = (int)ApplyMatrixRow(a, JWie[0]);
            b.rmoG((int)ApplyMatrixRow(a, JWie[1]));
            b.B = (int)ApplyMatrixRow(a, JWie[2]);
            b.A = (int)ApplyMatrixRow(a, JWie[3]);
            return b;
        }

        /// <summary>
        /// Row layout is four weights then an offset in units of 255; e.g. row {1,0,0,0,0.5} with
        /// R=100 gives 100+127.5=227.5, which oWif truncates to 227 with no clamping.
        /// </summary>
        private double ApplyMatrixRow(NxAU a, double[] b)
        {
            return a.R * b[0] + a.OmoQ() * b[1] + a.B * b[2] + a.A * b[3] + b[4] * 255.0;
        }

        public override XElement qChn()
        {
            var m = new XElement(sxQR.CWidgetBase.PrimaryNamespace + "ColorMatrix");
            Nxuv.vxu2.DWRv(m, "Type", "ColorMatrix");
            var builder = new StringBuilder();
            // Each value is followed by a space and each row by one more, so rows are separated by
            // two spaces.
            foreach (var array in JWie)
            {
                foreach (var num in array)
                {
                    builder.Append(global::MelsaVan.StringExtensions.ToCultureString(num));
                    builder.Append(" ");
                }

                builder.Append(" ");
            }

            Nxuv.vxu2.DWRv(m, "Matrix", builder.ToString());
            AWi8(m);
            return m;
        }
    }
}
