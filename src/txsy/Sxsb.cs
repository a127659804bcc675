using System;

namespace txsy
{
    /// <summary>
    /// A stored package id with the type name of its package (build B's zrys.TryP): order and
    /// equality come from the id.
    /// </summary>
    public class Sxsb : uxsR.yxs6
    {
        private readonly Guid value;

        private readonly string typeName;

        public Sxsb(Guid value, string typeName)
        {
            this.value = value;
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
            return this.value;
        }
    }
}
