using System;

namespace uxsR
{
    /// <summary>
    /// Comparable stored value whose order and equality come from the underlying value (build B's
    /// Yry4.WryE).
    /// </summary>
    public abstract class yxs6 : QxsL.kxsj, IComparable
    {
        public abstract IComparable uCEl();

        /// <summary>
        /// Cross-type rank: a value whose type comes earlier sorts first. Types not listed get
        /// index -1 and sort before all listed ones.
        /// </summary>
        private static readonly Type[] typeOrder =
        {
            typeof(string), typeof(double), typeof(float), typeof(int), typeof(long), typeof(Guid), typeof(bool),
            typeof(Uz4.TzL), typeof(hzT.FzG), typeof(xxsx.axss)
        };

        public int CompareTo(object obj)
        {
            // Non-comparable or null objects sort after this one.
            if (!(obj is yxs6 other)) { return -1; }
            IComparable left = this.uCEl();
            IComparable right = other.uCEl();
            // Same runtime type compares by value; otherwise by the type's rank.
            if (left.GetType() == right.GetType()) { return left.CompareTo(right); }
            return Array.IndexOf(typeOrder, left.GetType()).CompareTo(Array.IndexOf(typeOrder, right.GetType()));
        }

        public override bool Equals(object obj)
        {
            return obj is yxs6 other && other.uCEl().Equals(this.uCEl());
        }

        public override int GetHashCode()
        {
            return this.uCEl().GetHashCode();
        }
    }
}
