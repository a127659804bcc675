/*
 * Builds and relates points that sit on the curves of two shapes, each point holding an optional
 * curve and parameter per shape. bn00 and xn0C turn closed chains of shape-1 or shape-2 curves
 * into one point per curve start, and record the curve that ends there. Ln0t and En0z then test
 * whether a given curve touches such a point on its shape. En0N orders the four exit directions of
 * a point and fills the cyclic next and previous tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform.Drawing;
using Trxu;
using irxv;
using vrx0;

namespace Trbo
{
    [DebuggerDisplay("{_Location} - {_Curve1.SegmentID}")]
    public partial class Rrb8
    {
        private readonly Dictionary<ExitDirection, int> Tn8J;
        private readonly Dictionary<ExitDirection, int> Kn84;
        private bool qn8d;
        private bool pn8k;
        private Rrb8 Ln8A;
        private readonly Dictionary<ExitDirection, bool> Pn86;
        private readonly Dictionary<ExitDirection, RelativeOrientation> Dn8s;
        private readonly Dictionary<ExitDirection, Rrb8> cn8x;
        private readonly Dictionary<ExitDirection, CrxQ> Bn89;
        /// <summary>
        /// Vn8m is the parameter on mn8Q; xn8U is the parameter on vn8L; NaN means the point has no
        /// curve on that shape.
        /// </summary>
        private double Vn8m;
        private double xn8U;
        private CrxQ mn8Q;
        private CrxQ vn8L;
        private CrxQ Un8h;
        private CrxQ bn8o;
        internal srxh ln8K;
        /// <summary>
        /// zn8f and Qn8T mark points made at a curve start for shape 1 or shape 2, where the curve
        /// ending there (Un8h or bn8o) also counts as touching the point.
        /// </summary>
        private bool zn8f;
        private bool Qn8T;
        /// <summary>
        /// nn8Z maps each exit direction to the next one in sorted order, and ln8P maps it to the
        /// previous one, both wrapping around.
        /// </summary>
        private readonly Dictionary<ExitDirection, ExitDirection> nn8Z;
        private readonly Dictionary<ExitDirection, ExitDirection> ln8P;
        private readonly Dictionary<ExitDirection, int> Wn8W;
        internal static readonly Dictionary<ExitDirection, ExitDirection> Mn8w;
        internal static readonly List<ExitDirection> mn8M;
        internal static readonly List<ExitDirection> Rn8a;

        /// <summary>
        /// Needs both mn8Q and vn8L, because all four directions are built from them.
        /// </summary>
        private void En0N()
        {
            xrx6 curve1Higher;
            xrx6 curve2Higher;
            xrx6 curve2Lower;
            xrx6 curve1Lower;
            curve1Higher = new xrx6(mn8Q, Vn8m, srxh.TcjZ);
            curve2Higher = new xrx6(vn8L, xn8U, srxh.TcjZ);
            // Each lower direction is built from the VFQb() curve with the mirrored parameter, so
            // xn8U = 0.25 gives 0.75.
            curve2Lower = new xrx6(vn8L.VFQb(), 1 - xn8U, srxh.TcjZ);
            curve1Lower = new xrx6(mn8Q.VFQb(), 1 - Vn8m, srxh.TcjZ);
            var directions = new Dictionary<xrx6, ExitDirection>() { { curve1Lower, ExitDirection.Shape1Lower }, { curve1Higher, ExitDirection.Shape1Higher }, { curve2Lower, ExitDirection.Shape2Lower }, { curve2Higher, ExitDirection.Shape2Higher } };
            var sorted = FHt.jHD.c2ed<xrx6>(directions.Keys);
            sorted.Sort(new zrvp());
            // Starting from the last sorted item closes the cycle, so the first item's previous is
            // the last.
            var previous = FHt.jHD.Last<xrx6>(sorted);
            foreach (var current in sorted)
            {
                // For sorted [A, B, C, D] this gives nn8Z[D]=A, nn8Z[A]=B and so on, with ln8P as
                // the exact inverse.
                ln8P[directions[current]] = directions[previous];
                nn8Z[directions[previous]] = directions[current];
                previous = current;
            }
            // Null maps to itself, so stepping from Null finds an entry and stays at Null.
            ln8P[ExitDirection.Null] = ExitDirection.Null;
            nn8Z[ExitDirection.Null] = ExitDirection.Null;
        }

        /// <summary>
        /// Adds one point per curve at its start (Vn8m = 0), appended to result in chain order.
        /// </summary>
        private static void bn00<TCurve>(List<List<TCurve>> chains, List<Rrb8> result) where TCurve : CrxQ
        {
            foreach (var chain in chains)
            {
                // The first curve's predecessor is the chain's last curve, so each chain is
                // treated as a closed loop.
                var previous = FHt.jHD.Last<TCurve>(chain);
                foreach (var curve in chain)
                {
                    var point = new Rrb8();
                    point.ln8K = curve.ucO7;
                    point.mn8Q = curve;
                    point.Un8h = previous;
                    point.Vn8m = 0;
                    point.xn8U = Double.NaN;
                    point.qn8d = false;
                    point.zn8f = true;
                    point.Qn8T = false;
                    result.Add(point);
                    previous = curve;
                }
            }
        }

        /// <summary>
        /// Shape-2 mirror of bn00: it fills vn8L, bn8o and xn8U, leaves Vn8m as NaN and sets Qn8T
        /// instead of zn8f.
        /// </summary>
        private static void xn0C<TCurve>(List<List<TCurve>> chains, List<Rrb8> result)
        where TCurve : CrxQ
        {
            foreach (var chain in chains)
            {
                var previous = FHt.jHD.Last<TCurve>(chain);
                foreach (var curve in chain)
                {
                    var point = new Rrb8();
                    point.ln8K = curve.ucO7;
                    point.vn8L = curve;
                    point.bn8o = previous;
                    point.xn8U = 0;
                    point.Vn8m = Double.NaN;
                    point.qn8d = false;
                    point.zn8f = false;
                    point.Qn8T = true;
                    result.Add(point);
                    previous = curve;
                }
            }
        }

        /// <summary>
        /// True only for Shape1Higher and Shape1Lower, so Null and both shape-2 directions give
        /// false.
        /// </summary>
        internal static bool sn08(ExitDirection direction)
        {
            if (direction == ExitDirection.Shape1Higher)
            {
                return true;
            }

            return direction == ExitDirection.Shape1Lower;
        }

        /// <summary>
        /// Private, so points come from the factory methods, which fill the fields. Every
        /// dictionary starts empty.
        /// </summary>
        private Rrb8()
        {
            Bn89 = new Dictionary<ExitDirection, CrxQ>();
            Dn8s = new Dictionary<ExitDirection, RelativeOrientation>();
            cn8x = new Dictionary<ExitDirection, Rrb8>();
            Pn86 = new Dictionary<ExitDirection, bool>();
            nn8Z = new Dictionary<ExitDirection, ExitDirection>();
            ln8P = new Dictionary<ExitDirection, ExitDirection>();
            Tn8J = new Dictionary<ExitDirection, int>();
            Kn84 = new Dictionary<ExitDirection, int>();
            Wn8W = new Dictionary<ExitDirection, int>();
        }

        /// <summary>
        /// Reference comparison, so an equal but separate curve object does not match. Un8h is only
        /// checked for points made by bn00.
        /// </summary>
        private bool Ln0t(CrxQ curve)
        {
            if ((object)curve == (object)mn8Q)
            {
                return true;
            }

            if (!zn8f)
            {
                return false;
            }

            if ((object)curve == (object)Un8h)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shape-2 counterpart of Ln0t, checking vn8L and, when Qn8T is set, bn8o.
        /// </summary>
        private bool En0z(CrxQ curve)
        {
            if ((object)curve == (object)vn8L)
            {
                return true;
            }

            if (!Qn8T)
            {
                return false;
            }

            if ((object)curve == (object)bn8o)
            {
                return true;
            }

            return false;
        }
    }
}
