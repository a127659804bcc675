/*
 * Labelled Guid value whose current Value lnqr can change. wFVy keeps returning the Guid given to
 * the constructor, so WryE ordering, equality and hashing follow that first Guid.
 */
using System;

using dryh;
using Yry4;

namespace zrys
{
    public class TryP : WryE
    {
        private Guid currentValue;
        public Guid Value
        {
            get { return currentValue; }
            private set { currentValue = value; }
        }
        private readonly string label;
        private readonly Guid initialValue;
        public TryP(Guid id, string label)
        {
            // Both fields start from the same id and only Value moves later, so the object's hash
            // and sort position stay the same after lnqr.
            Value = id;
            initialValue = id;
            this.label = label;
        }
        
        public string enqG() { return this.label; }
        public override IComparable wFVy() { return initialValue; }

        public void lnqr(Guid id)
        {
            this.Value = id;
        }
    }
}
