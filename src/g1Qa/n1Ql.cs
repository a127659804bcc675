/*
 * Adds to D1wy a flag that X1Qk reads and D1Q7 sets; it is false until set.
 */
using R1w1;

namespace g1Qa
{
    public abstract class n1Ql : D1wy
    {
        private bool alwaysListObjects;
        public bool X1Qk() { return alwaysListObjects; }
        public void D1Q7(bool value) { alwaysListObjects = value; }

        protected n1Ql() : base(true)
        {
        }
    }
}
