/*
 * Builds a multi-stop gradient paint on the CxAe.sxAK base from a quad's first point and a list of
 * colour stops. bCy2 clones it with each stop colour passed through nm7U(saturation).
 */
using System.Collections.Generic;
using System.Linq;

using nxAg;
using static exQj.dxQC;

namespace gxAW
{
    public class VxAD : CxAe.sxAK
    {
        public VxAD()
        { }

        /// <summary>
        /// Gets points p and c from tm6f, then maps them through the inverse of km7k().RChr(), so
        /// the stored points are untransformed. Because it reads km7k(), it is called after Vm73.
        /// </summary>
        private void InitializePoints(double saturation)
        {
            global::Geometry.Vector2D p, c;
            this.jm7l = new global::Geometry.Vector2D[2];
            tm6f(this.km7k(), saturation, out p, out c);

            global::Geometry.AffineTransform m;

            m = this.km7k().RChr().Invert();
            this.jm7l[0] = m * p;
            this.jm7l[1] = m * c;
        }

        public VxAD(nxqb.IPointQuad a, double saturation, params QxQ9.WxQE[] stops) : this()
        {
            this.Vm73(a.gChW(0));
            this.om7Q(stops);

            this.InitializePoints(saturation);
        }

        /// <summary>
        /// A two-colour gradient across the quad at the angle in degrees: the first colour at
        /// offset 0 and the second at offset 1.
        /// </summary>
        public VxAD(nxqb.IPointQuad a, NxAU start, NxAU end, double angle)
            : this(a, angle, new QxQ9.WxQE(0d, start), new QxQ9.WxQE(1d, end))
        {
        }

        /// <summary>
        /// Stores the given points as they are, without the inverse mapping that InitializePoints
        /// applies.
        /// </summary>
        public VxAD(nxqb.IPointQuad a, IEnumerable<QxQ9.WxQE> stops, IEnumerable<global::Geometry.Vector2D> points)
          : this()
        {
            this.Vm73(a.gChW(0));
            this.om7Q(stops);

            this.jm7l = Wgh.zgc.vTqL(points);
        }

        /// <summary>
        /// The paint's single colour is taken from the first stop.
        /// </summary>
        public override NxAU Color => Wgh.zgc.First(this.cm7K()).Color;

        protected override yxAb.GxAR bCy2(double saturation)
        {
            var result = new VxAD();

            result.Vm73(this.km7k());
            result.om7Q(Wgh.zgc.ITqD(this.cm7K().Select(x =>
                new QxQ9.WxQE(x.umAQ(), x.Color.nm7U(saturation))
                )));
            result.jm7l = Wgh.zgc.vTqL(this.jm7l);

            return result;
        }
    }
}
