/*
 * Gradient fill holding bounds, a sequence of color stops and a public array of points. Its color
 * is the Color of the stop that jHD.First picks from the stops. Center and Edge scale a value
 * derived from the bounds by the first and second point. Equality checks points exactly and in
 * order, then stops pairwise through YnNZ, then bounds width and height within 1E-05. The hash
 * folds points, stops and bounds together with the multiplier 397.
 */
using FHt;

using Fills;

using irxv;

using jrVc;

using MathUtilities;

using qrxm;

using System.Collections.Generic;

using XrKJ;

namespace GradientFills
{
    public abstract class GradientFill : Fill
    {
        public Irxp GetBounds()
        {
            return bounds;
        }

        public void SetBounds(Irxp value)
        {
            bounds = value;
        }

        public IEnumerable<SrVL> GetStops()
        {
            return stops;
        }

        public void SetStops(IEnumerable<SrVL> value)
        {
            stops = value;
        }

        public override WrKo Color => jHD.First<SrVL>(GetStops()).Color;

        /// <summary>
        /// Needs Points to hold at least one entry; Edge needs two, or indexing throws.
        /// </summary>
        public srxh Center()
        {
            return GetBounds().qFWI() * Points[0];
        }

        public srxh Edge()
        {
            return GetBounds().qFWI() * Points[1];
        }

        public override bool Equals(object obj)
        {
            GradientFill other = obj as GradientFill;
            if (other == null)
            {
                return false;
            }
            // If either side has no points, the fills are unequal.
            if (Points == null || other.Points == null)
            {
                return false;
            }
            if (Points.Length != other.Points.Length)
            {
                return false;
            }
            for (int i = 0; i < Points.Length; i++)
            {
                if (Points[i] != other.Points[i])
                {
                    return false;
                }
            }
            if (GetStops() == null || other.GetStops() == null)
            {
                return false;
            }
            // T2ep yields arrays, so stops are matched by position and their order matters.
            SrVL[] ownStops = jHD.T2ep<SrVL>(GetStops());
            SrVL[] otherStops = jHD.T2ep<SrVL>(other.GetStops());
            if (ownStops.Length != otherStops.Length)
            {
                return false;
            }
            for (int i = 0; i < ownStops.Length; i++)
            {
                if (!ownStops[i].YnNZ(otherStops[i]))
                {
                    return false;
                }
            }
            // Of the bounds, only width and height are compared, each within 1E-05.
            if (!MathExtensions.IsClose(GetBounds().Width, other.GetBounds().Width, 1E-05))
            {
                return false;
            }
            return MathExtensions.IsClose(GetBounds().Height, other.GetBounds().Height, 1E-05);
        }

        public override int GetHashCode()
        {
            int hash = 0;
            if (Points != null)
            {
                // Each step multiplies the running value by 397 and XORs in the next element's
                // hash, starting from 0.
                hash = jHD.Q2et<srxh, int>(Points, hash, (current, point) => current * 397 ^ point.GetHashCode());
            }
            if (GetStops() != null)
            {
                hash = jHD.Q2et<SrVL, int>(GetStops(), hash, (current, stop) => current * 397 ^ stop.GetHashCode());
            }
            // The bounds hash is mixed in last, after points and stops.
            return hash * 397 ^ GetBounds().GetHashCode();
        }

        protected GradientFill()
        {
        }

        private Irxp bounds;

        private IEnumerable<SrVL> stops;

        /// <summary>
        /// Center reads index 0 and Edge reads index 1.
        /// </summary>
        public srxh[] Points;
    }
}
