using System;
using System.Collections.Generic;
using System.Linq;
using GxQJ;
using QxQ9;
using Vector2D = global::Geometry.Vector2D;

namespace LxQh
{
    /// <summary>
    /// Gradient paint (build C; build B's GrVt.WrVD): its stops stay sorted by offset, and its
    /// control points start with the center at index 0 and the second point at index 1.
    /// </summary>
    public abstract class JxQc : NxQk
    {
        /// <summary>Stops sorted by offset; stops at the same offset keep the order they came in.</summary>
        private readonly List<WxQE> stops = new List<WxQE>();

        public readonly Vector2D[] SmA3;

        /// <summary>
        /// The point array is sized by a virtual call from the constructor, so an override must not
        /// rely on subtype fields being set yet.
        /// </summary>
        protected JxQc()
        {
            SmA3 = new Vector2D[CCxh()];
        }

        /// <summary>Fits the control points to the stops' span.</summary>
        public abstract void DCxH();

        protected virtual int CCxh()
        {
            return 2;
        }

        /// <summary>
        /// Adds a copy of the stop, so later changes to the caller's stop do not reach the gradient.
        /// </summary>
        public void KmAB(WxQE stop)
        {
            Insert(stop.ImAK());
        }

        public IEnumerable<WxQE> DmA4()
        {
            return stops;
        }

        /// <summary>Replaces all stops; they are re-sorted by offset and duplicates are kept.</summary>
        public void cmAO(IEnumerable<WxQE> newStops)
        {
            List<WxQE> list = newStops.ToList();
            stops.Clear();
            foreach (WxQE stop in list)
            {
                Insert(stop);
            }
        }

        private void Insert(WxQE stop)
        {
            int index = stops.FindIndex(s => s.umAQ() > stop.umAQ());
            stops.Insert(index < 0 ? stops.Count : index, stop);
        }

        /// <summary>
        /// The colour of the lowest-offset stop; throws when there are no stops. Setting has no
        /// effect.
        /// </summary>
        public override nxAg.NxAU Color
        {
            get { return stops[0].Color; }
            set { }
        }

        public virtual void pCxd(Vector2D[] points)
        {
            Center = points[0];
            GmAg(points[1]);
        }

        /// <summary>Maps every control point through the transform.</summary>
        public void NAlu(global::Geometry.AffineTransform transform)
        {
            for (int i = 0; i < SmA3.Length; i++)
            {
                SmA3[i] = transform * SmA3[i];
            }
        }

        public override bool wCxn()
        {
            return false;
        }

        public override bool IsTransparent
        {
            get { return false; }
        }

        public override bool pCxt()
        {
            return false;
        }

        public override bool uCxl()
        {
            return false;
        }

        /// <summary>
        /// Divides each stop's alpha (0 to 255) by the largest stop opacity (0 to 1) and returns that
        /// divisor, as build A's zAl0.aFNZ and build B's WrVD.gFQt do; a divisor of zero gives NaN alpha.
        /// </summary>
        public override double Evaluate(out NxQk result)
        {
            double opacity = stops.Max(stop => stop.Color.cmok());
            JxQc copy = (JxQc)yCxE();
            copy.cmAO(copy.DmA4().Select(stop => new WxQE(stop.umAQ(), stop.Color.WithAlpha(stop.Color.A / opacity))).ToList());
            result = copy;
            return opacity;
        }

        public Vector2D Center
        {
            get { return SmA3[0]; }
            set { SmA3[0] = value; }
        }

        public Vector2D ImAi()
        {
            return SmA3[1];
        }

        public void GmAg(Vector2D value)
        {
            SmA3[1] = value;
        }

        /// <summary>
        /// The colour at a fraction: a stop within 0.01 wins outright; otherwise the nearest stops
        /// below and above are blended (stops 0.2 and 0.6 at 0.3 give weight 0.25), and outside the
        /// stop range the nearest end colour is used. With no stops at all this dereferences null.
        /// </summary>
        public nxAg.NxAU AmAJ(double fraction)
        {
            WxQE exact = stops.FirstOrDefault(stop => Math.Abs(fraction - stop.umAQ()) < 0.01);
            if (exact != null)
            {
                return exact.Color;
            }
            WxQE lower = stops.Where(stop => fraction - stop.umAQ() > 0.0).OrderBy(stop => fraction - stop.umAQ()).FirstOrDefault();
            WxQE upper = stops.Where(stop => fraction - stop.umAQ() < 0.0).OrderBy(stop => fraction - stop.umAQ()).LastOrDefault();
            if (lower == null)
            {
                return upper.Color;
            }
            if (upper == null)
            {
                return lower.Color;
            }
            return lower.Color.imoM(upper.Color, (fraction - lower.umAQ()) / (upper.umAQ() - lower.umAQ()));
        }

        /// <summary>
        /// Stops already spanning 0 to 1, or all at one offset, leave everything unchanged and
        /// return true. Otherwise the end points are moved to the outermost stops and the stops are
        /// rescaled to 0..1 (stops 0.2 and 0.6 become 0 and 1, 0.4 becomes 0.5); the new points
        /// come out and false is returned.
        /// </summary>
        protected bool MmAu(out Vector2D center, out Vector2D end)
        {
            double max = stops.Max(stop => stop.umAQ());
            double min = stops.Min(stop => stop.umAQ());
            center = Center;
            end = ImAi();
            if (Math.Abs(max - 1.0) < 1E-05 && Math.Abs(min) < 1E-05)
            {
                return true;
            }
            if (Math.Abs(max - min) < 1E-05)
            {
                return true;
            }
            Vector2D start = Center;
            Vector2D span = ImAi() - start;
            center = start + span * min;
            end = start + span * max;
            double range = max - min;
            foreach (WxQE stop in stops)
            {
                stop.QmAG((stop.umAQ() - min) / range);
            }
            return false;
        }
    }
}
