/*
 * Abstract comparable value whose ordering, equality and hash all come from the IComparable that
 * wFVy returns. Its implicit conversions wrap primitives, Guid and bool by casting to Dry3.BryG
 * and returning that result as WryE.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using dryh;

namespace Yry4
{
    public abstract class WryE : Vryk, IComparable
    {
        public abstract IComparable wFVy();


        public static implicit operator WryE(string value) => (Dry3.BryG)value;
        public static implicit operator WryE(int value) => (Dry3.BryG)value;
        public static implicit operator WryE(long value) => (Dry3.BryG)value;
        public static implicit operator WryE(float value) => (Dry3.BryG)value;
        public static implicit operator WryE(double value) => (Dry3.BryG)value;
        public static implicit operator WryE(Guid value) => (Dry3.BryG)value;
        public static implicit operator WryE(bool value) => (Dry3.BryG)value;
        

        /// <summary>
        /// Ranks values whose runtime types differ. A type not listed gets index -1 from
        /// Array.IndexOf and so sorts before every listed type.
        /// </summary>
        private static readonly Type[] typeOrder =
        {
            typeof(string),
            typeof(double),
            typeof(float),
            typeof(int),
            typeof(long),
            typeof(Guid),
            typeof(Boolean),
            typeof(Vzv.Ezh),
            typeof(uzg.SzS),
            typeof(izz.rzl)
        };


        public int CompareTo(object obj)
        {
            // Any object that isn't a WryE, null included, makes this instance sort first.
            if (!(obj is WryE other)) { return -1; }
            var left = this.wFVy();
            var right = other.wFVy();

            var leftType = left.GetType();
            var rightType = right.GetType();

            // Values of the same runtime type compare by value; for example, two boxed Guids use
            // Guid.CompareTo.
            if (leftType == rightType) { return left.CompareTo(right); }

            var leftIndex = Array.IndexOf(typeOrder, leftType);
            var rightIndex = Array.IndexOf(typeOrder, rightType);

            // Otherwise the table position decides: a string key (index 0) sorts before a long key
            // (index 4).
            return leftIndex.CompareTo(rightIndex);
        }
        public override bool Equals(object obj)
        {
            // Equality uses only the wFVy values, so instances of different subclasses with equal
            // keys are equal; a null from wFVy throws here.
            return obj is WryE other ? other.wFVy().Equals(this.wFVy()) : false;
        }
        public override int GetHashCode()
        {
            return this.wFVy().GetHashCode();
        }
    }
}
