/*
 * Plain holder pairing an edge with a curve and a reversal flag.
 */
namespace EdgeCurves {
    internal class EdgeCurve {
        internal nA0X.BA0W Edge;
        internal bool IsReversed;
        internal CAed.aAet Curve;

        public EdgeCurve() {
        }
    }
}
