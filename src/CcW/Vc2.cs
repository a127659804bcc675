/*
 * Keeps each object's IsLocked value from when GetState runs and writes it back to xqr3 when Apply
 * is called.
 */
namespace CcW
{
    public class Vc2 : Quaratia8.ObjectStateEdit
    {
        public Vc2(System.Collections.Generic.IEnumerable<FRF.sR1> a) : base(a, false)
        {
        }

        public override tLR.hLY GetState(FRF.sR1 a)
        {
            return new LockState(a);
        }

        private class LockState : qLL.yLD<FRF.sR1>
        {
            /// <summary>
            /// Read once in the constructor, so later lock changes do not alter what Apply writes.
            /// </summary>
            private readonly bool _isLocked;

            public LockState(FRF.sR1 a) : base(a)
            {
                _isLocked = a.IsLocked;
            }

            public override void Apply()
            {
                xqr3.IsLocked = _isLocked;
            }
        }
    }
}
