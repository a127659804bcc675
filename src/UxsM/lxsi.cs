using System;

namespace UxsM
{
    /// <summary>
    /// A stored object id (build B's Kryp.iryM): order and equality come from the id.
    /// </summary>
    public class lxsi : uxsR.yxs6
    {
        private readonly Guid initialValue;

        private Guid value;

        public lxsi(Guid value)
        {
            this.value = value;
            this.initialValue = value;
        }

        public Guid Value
        {
            get
            {
                return this.value;
            }
        }

        /// <summary>
        /// Order and equality keep the id given at construction, so SetValue does not move the
        /// value in a sorted list or a hash set (build B's Kryp.iryM, A's TO6Y).
        /// </summary>
        public override IComparable uCEl()
        {
            return this.initialValue;
        }

        public void SetValue(Guid id)
        {
            this.value = id;
        }
    }
}
