using System;

namespace UxsM
{
    /// <summary>
    /// A stored object id (build B's Kryp.iryM): order and equality come from the id.
    /// </summary>
    public class lxsi : uxsR.yxs6
    {
        private readonly Guid value;

        public lxsi(Guid value)
        {
            this.value = value;
        }

        public Guid Value
        {
            get
            {
                return this.value;
            }
        }

        public override IComparable uCEl()
        {
            return this.value;
        }
    }
}
