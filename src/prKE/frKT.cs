using System.Collections.Generic;
using irxv;

namespace prKE
{
    /// <summary>
    /// Build B's bezier node of a shape outline (build A's twin is zAia.PathAdjuster): the anchor
    /// onU9, the handle snUm that the curve from the previous node comes in by, the handle hnUU
    /// that the curve to the next node leaves by, and whether a curve leaves this node at all
    /// (HigherSegmentExists; false leaves a gap that opens the outline). A handle that is the
    /// "not set" point srxh.TcjZ (both coordinates NaN) is absent.
    /// </summary>
    public struct frKT
    {
        /// <summary>The anchor.</summary>
        public srxh onU9;

        /// <summary>The incoming handle.</summary>
        public srxh snUm;

        /// <summary>The outgoing handle.</summary>
        public srxh hnUU;

        private bool higherSegmentExists;

        public bool HigherSegmentExists
        {
            get { return this.higherSegmentExists; }
            set { this.higherSegmentExists = value; }
        }

        /// <summary>
        /// A node without handles: a sharp corner.
        /// </summary>
        public frKT(srxh anchor, bool higherExists)
        {
            this = default(frKT);
            this.onU9 = anchor;
            this.snUm = srxh.TcjZ;
            this.hnUU = srxh.TcjZ;
            this.HigherSegmentExists = higherExists;
        }

        public frKT(srxh anchor, srxh incoming, srxh outgoing, bool higherExists)
        {
            this = default(frKT);
            this.onU9 = anchor;
            this.snUm = incoming;
            this.hnUU = outgoing;
            this.HigherSegmentExists = higherExists;
        }

        /// <summary>
        /// The node with all three points mapped through transform; an absent handle stays absent.
        /// </summary>
        public frKT hnUu(kHp.VHP<srxh, srxh> transform)
        {
            srxh anchor = transform(this.onU9);
            srxh incoming = this.snUm.Kcjm() ? srxh.TcjZ : transform(this.snUm);
            srxh outgoing = this.hnUU.Kcjm() ? srxh.TcjZ : transform(this.hnUU);
            return new frKT(anchor, incoming, outgoing, this.HigherSegmentExists);
        }

        /// <summary>True when there is no outgoing handle, or it lies on the anchor.</summary>
        private bool HasNoOutgoing()
        {
            if (this.hnUU.Kcjm())
            {
                return true;
            }
            return this.hnUU == this.onU9;
        }

        /// <summary>True when there is no incoming handle, or it lies on the anchor.</summary>
        private bool HasNoIncoming()
        {
            if (this.snUm.Kcjm())
            {
                return true;
            }
            return this.snUm == this.onU9;
        }

        /// <summary>
        /// True for one or two nodes when none has a curve leaving it, or when exactly one has,
        /// that one has no outgoing handle and the node after it no incoming handle. More than
        /// two nodes, or two with curves, give false.
        /// </summary>
        public static bool cnU1(IList<frKT> list)
        {
            if (list.Count > 2)
            {
                return false;
            }
            int withHigher = -1;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].HigherSegmentExists)
                {
                    if (withHigher > -1)
                    {
                        return false;
                    }
                    withHigher = i;
                }
            }
            if (withHigher == -1)
            {
                return true;
            }
            if (!list[withHigher].HasNoOutgoing())
            {
                return false;
            }
            // The next index wraps to 0 only when it reaches the count.
            withHigher++;
            if (withHigher == list.Count)
            {
                withHigher = 0;
            }
            return list[withHigher].HasNoIncoming();
        }

        /// <summary>
        /// True when the two nodes sit on one anchor with no handle between them, so no curve is
        /// drawn from first to second.
        /// </summary>
        public static bool nnUi(frKT first, frKT second)
        {
            if (!(first.onU9 == second.onU9))
            {
                return false;
            }
            if (!first.HasNoOutgoing())
            {
                return false;
            }
            return second.HasNoIncoming();
        }

        /// <summary>
        /// Reads a closed outline from a flat point list: first anchor, its outgoing handle, then
        /// repeated (incoming handle, anchor, outgoing handle); the last incoming handle read
        /// belongs to the first anchor, which closes the outline. Every node has a curve leaving
        /// it.
        /// </summary>
        public static IEnumerable<frKT> anU3(IEnumerable<srxh> vertexes)
        {
            using (IEnumerator<srxh> enumerator = vertexes.GetEnumerator())
            {
                enumerator.MoveNext();
                srxh first = enumerator.Current;
                enumerator.MoveNext();
                srxh second = enumerator.Current;
                List<frKT> output = new List<frKT> { new frKT(first, srxh.TcjZ, second, true) };
                srxh corner;
                while (true)
                {
                    enumerator.MoveNext();
                    corner = enumerator.Current;
                    if (!enumerator.MoveNext())
                    {
                        break;
                    }
                    srxh vertex = enumerator.Current;
                    enumerator.MoveNext();
                    srxh next = enumerator.Current;
                    output.Add(new frKT(vertex, corner, next, true));
                }
                output[0] = new frKT(first, corner, second, true);
                return output;
            }
        }

        /// <summary>
        /// Rotates the list so that everything up to and including the last node before the final
        /// one that has no curve leaving it moves to the end; the outline then starts right after
        /// its gap. Nothing changes when all those nodes have curves.
        /// </summary>
        public static void fnU4(List<frKT> list)
        {
            int lastWithout = -1;
            for (int i = 0; i < list.Count - 1; i++)
            {
                if (!list[i].HigherSegmentExists)
                {
                    lastWithout = i;
                }
            }
            if (lastWithout < 0)
            {
                return;
            }
            List<frKT> firstPart = list.GetRange(0, lastWithout + 1);
            list.RemoveRange(0, lastWithout + 1);
            list.AddRange(firstPart);
        }
    }
}
