/*
 * Sorts the corner where one offset curve ends and the next begins into straight, outer or inner.
 * The constructor works this out once and stores it in Kind. It compares the curves' directions at
 * the end parameter of the previous curve and the start parameter of the next.
 */
using Quaratia.Platform.Drawing;
using wxDc;
using XxAm;

namespace GxqA
{
    internal class SegmentJoint
    {
        internal readonly OffsetCurve Next;
        internal readonly OffsetCurve Previous;
        internal Elbow Kind;

        /// <summary>
        /// The joint where previous ends and next starts; its kind is worked out from the two
        /// curves' directions at that point.
        /// </summary>
        internal SegmentJoint(OffsetCurve previous, OffsetCurve next)
        {
            Previous = previous;
            Next = next;
            Kind = ComputeElbow(previous, next);
        }

        public override string ToString()
        {
            return string.Format(FxDB.bJku(204060), Previous.wWTS, Next.wWTS);
        }

        internal Elbow ComputeElbow(OffsetCurve first, OffsetCurve second)
        {
            global::Geometry.Vector2D secondDirection = second.zmSA(second.StartParameter), firstDirection = first.zmSA(first.EndParameter);
            // Curves within the 0.0005 tolerance that also have a positive dot product continue in
            // the same direction, so the joint is Straight.
            bool parallel = firstDirection.IsParallelTo(secondDirection, 0.0005);
            if (parallel && firstDirection * secondDirection > 0.0)
                return Elbow.Straight;

            bool notReversed = second.side != -1;
            // For parallel but opposite directions the cross product is about zero, so the vectors
            // from wCx2 are compared instead.
            global::Geometry.Vector2D secondVector = parallel ? second.wCx2(second.StartParameter) : secondDirection;
            global::Geometry.Vector2D firstVector = parallel ? first.wCx2(first.EndParameter) : firstDirection;
            // With side 1 and a cross product of -0.3, true ^ false gives Outer. With side -1, a
            // positive cross product gives Outer.
            if (notReversed ^ ((secondVector ^ firstVector) > 0.0))
                return Elbow.Outer;

            // A zero cross product with side -1 also falls through to Inner.
            return Elbow.Inner;
        }

    }

}
