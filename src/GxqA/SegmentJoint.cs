using Quaratia.Platform.Drawing;
using GxqA.wxDc;
using XxAm;

namespace GxqA
{
    internal class SegmentJoint
    {
        internal readonly rxAw Next;
        internal readonly rxAw Previous;
        internal Elbow Kind;

        public override string ToString()
        {
            return string.Format(FxDB.bJku(204060), Previous.wWTS, Next.wWTS);
        }

        internal Elbow ComputeElbow(rxAw first, rxAw second)
        {
            Vxq4.vxqL secondDirection = second.zmSA(second.SmUD), firstDirection = first.zmSA(first.UmU7);
            bool parallel = firstDirection.sWMy(secondDirection, 0.0005);
            // Parallel directions pointing the same way form no corner; opposite parallel
            // directions fall through to the turn test.
            if (parallel && firstDirection * secondDirection > 0.0)
                return Elbow.Straight;

            bool notReversed = second.umU1 != -1;
            // Parallel directions give a zero cross product, so the wCx2 vectors are compared
            // instead.
            Vxq4.vxqL secondVector = parallel ? second.wCx2(second.SmUD) : secondDirection;
            Vxq4.vxqL firstVector = parallel ? first.wCx2(first.UmU7) : firstDirection;
            // If the orientation flag umU1 is -1 the cross-product test is inverted, so the same
            // turn reads as Inner instead of Outer.
            if (notReversed ^ ((secondVector ^ firstVector) > 0.0))
                return Elbow.Outer;

            return Elbow.Inner;
        }

    }

}
