/*
 * Classifies the join between two consecutive paths as Straight, Outer or Inner, computing the
 * kind once in the constructor from the end direction of the previous path and the start direction
 * of the next.
 */
using Quaratia.Platform.Drawing;

namespace CornerJoins
{
    internal class Corner
    {
        internal readonly QrKw.vrKW Next;
        internal readonly QrKw.vrKW Previous;
        internal Elbow Kind;

        internal Corner(QrKw.vrKW previous, QrKw.vrKW next)
        {
            this.Previous = previous;
            this.Next = next;
            this.Kind = this.GetElbow(previous, next);
        }

        public override string ToString()
        {
            return string.Format(fraD.xraI.qESJ(203710), this.Previous.TcO2, this.Next.TcO2);
        }

        internal Elbow GetElbow(QrKw.vrKW previous, QrKw.vrKW next)
        {
            irxv.srxh nextTangent = next.mnVe(next.WnDv);
            irxv.srxh previousTangent = previous.mnVe(previous.LnDX);
            bool parallel = previousTangent.bcjS(nextTangent, 0.0005);
            // Tangents parallel within 0.0005 whose * product is positive keep the same direction,
            // so the join is straight.
            if (parallel && previousTangent * nextTangent > 0.0)
            {
                return Elbow.Straight;
            }
            bool counterClockwise = next.gnDZ != -1;
            // Parallel tangents that reach here point opposite ways, so their ^ product gives no
            // turn sign and the lFQ6 values are compared instead.
            irxv.srxh nextDirection = parallel ? next.lFQ6(next.WnDv) : nextTangent;
            irxv.srxh previousDirection = parallel ? previous.lFQ6(previous.LnDX) : previousTangent;
            bool turnsLeft = (nextDirection ^ previousDirection) > 0.0;
            if (counterClockwise ^ turnsLeft)
            {
                return Elbow.Outer;
            }
            return Elbow.Inner;
        }
    }
}
