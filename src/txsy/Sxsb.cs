using System;

namespace txsy
{
    /// <summary>
    /// A stored package id with the type name of its package (build B's zrys.TryP, A's pO6L): order
    /// and equality come from the id given at construction, so SetValue does not move it.
    /// </summary>
    public class Sxsb : uxsR.yxs6
    {
        private readonly Guid initialValue;

        private Guid value;

        private readonly string typeName;

        public Sxsb(Guid value, string typeName)
        {
            this.value = value;
            this.initialValue = value;
            this.typeName = typeName;
        }

        public Guid Value
        {
            get
            {
                return this.value;
            }
        }

        public string LmsV()
        {
            return this.typeName;
        }

        public override IComparable uCEl()
        {
            return this.initialValue;
        }

        /// <summary>Points the value at another package id (B's TryP.lnqr, A's pO6L.QO6s).</summary>
        public void SetValue(Guid id)
        {
            this.value = id;
        }
    }
}
