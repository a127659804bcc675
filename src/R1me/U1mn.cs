/*
 * Holds a source row, which is passed to the base as Row, and a target, and lets N1ds derive the
 * selection's start and end. Commit applies uI7U from source to target, and vLCy applies it back
 * from target to source.
 */
using Quaratia.Components.Table2;
using Quaratia.Platform;
using hUXG;
using MV8j;
using RIkh;

namespace R1me
{
    public class U1mn : O1mE.b1mG
    {
        private readonly int target;

        public int M1m0()
        {
            return target;
        }

        public int a1mX()
        {
            return Row;
        }

        public U1mn(RIkh.WIkm data, TUXY<YUlT.KUlH>.KMJB selection, int source, int target, int column) : base(data, source, column, true)
        {
            this.target = target;
            // Direction follows the order of the two: source 2 with target 5 picks Direction.Up,
            // and a target at or below the source picks Down.
            M1dF.M1dL.N1ds(selection, out ValueTypes.ValuePair<int, int>? start, out ValueTypes.ValuePair<int, int>? end, target > source ? Direction.Up : Direction.Down);
            z1db(start);
            G1di(end);
        }

        public override void Commit()
        {
            Data.uI7U(a1mX(), M1m0(), g1dt);

            base.Commit();
        }

        public override void vLCy()
        {
            Data.uI7U(M1m0(), a1mX(), g1dt);

            base.vLCy();
        }
    }
}
