/*
 * Switches a column between two AygU values. Commit applies the new value and vLCy restores the
 * one the column had when the edit was built, each through FI7r on Data.
 */
using FuXR;
using hUXG;
using iygO;
using wORE;

namespace H1ms
{
    public class L1mF : h1mx.b1dz
    {
        private readonly AygU previousSort;
        private readonly AygU newSort;

        public AygU R1mH()
        {
            return previousSort;
        }

        public AygU V1mj()
        {
            return newSort;
        }

        public L1mF(RIkh.WIkm data, int column, AygU sort, bool refresh) : base(data, column, refresh)
        {
            var co = sort;
            newSort = co;
            // The previous value is read at construction, so it reflects the column before Commit
            // runs, not its state when vLCy later runs.
            previousSort = data.AIkC(column).YIai();
        }

        public override void Commit()
        {
            L1m9(V1mj());

            base.Commit();
        }

        public override void vLCy()
        {
            L1m9(R1mH());

            base.vLCy();
        }

        protected void L1m9(AygU sort)
        {
            Data.FI7r(sort, Column, g1dt);
        }
    }
}
