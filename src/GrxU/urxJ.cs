using System;
using System.Collections.Generic;
using System.Linq;
using irxv;
using Quaratia.Platform.Drawing;

#pragma warning disable 1591

namespace GrxU
{
    /// <summary>
    /// Base for the straight and arc segments of an outline.
    /// </summary>
    public abstract class urxJ : vrx0.CrxQ
    {
        internal int dcOi;

        internal bool acO3;

        internal virtual urxJ[] NFW6(double tolerance)
        {
            return null;
        }

        public virtual List<Trxu.xrx6[]> MFWZ(urxJ other, bool extendThis, bool extendOther, bool includeAll = false)
        {
            return null;
        }

        /// <summary>
        /// Arcs given as beziers never count as intersecting, whatever their position. The exact
        /// test runs first, and subdivision at the given tolerance is only a fallback when it finds
        /// nothing.
        /// </summary>
        internal bool WcOn(urxJ other, double tolerance, bool extend = false)
        {
            if (HFW8() == PathDataType.Bezier)
            {
                return false;
            }
            if (other.HFW8() == PathDataType.Bezier)
            {
                return false;
            }
            if (MFWZ(other, extend, false).Any())
            {
                return true;
            }
            foreach (urxJ part in NFW6(tolerance))
            {
                foreach (urxJ otherPart in other.NFW6(tolerance))
                {
                    if (part.MFWZ(otherPart, extend, false).Any())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new list in reverse order, with each element reversed by VFQb; the input
        /// list itself is left unchanged.
        /// </summary>
        public static List<T> EcOc<T>(List<T> segments) where T : vrx0.CrxQ
        {
            List<T> list = new List<T>();
            for (int i = segments.Count - 1; i >= 0; i--)
            {
                list.Add((T)segments[i].VFQb());
            }
            return list;
        }

        internal IEnumerable<urxJ> ycOI(srxh point)
        {
            switch (HFW8())
            {
                case PathDataType.Line:
                    return ((BrxG.Trxq)this).TcOs(point);
                case PathDataType.TrueArc:
                    return ((Vrxd.Qrx3)this).UcOD(point, double.NaN);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a closed outline in which each point is joined from the one before it, and the
        /// first segment starts at the last point. An empty list throws from Last().
        /// </summary>
        internal static List<urxJ> wcOE(List<srxh> points)
        {
            srxh previous = points.Last();
            List<urxJ> list = new List<urxJ>();
            foreach (srxh item in points)
            {
                list.Add(new BrxG.Trxq(previous, item));
                previous = item;
            }
            return list;
        }

        public virtual urxJ jFWb(double distance, bool reverse)
        {
            return null;
        }

        internal virtual double XFWi(srxh point)
        {
            return double.NaN;
        }
    }
}
