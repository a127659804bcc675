using System.Collections.Generic;

namespace oP8
{
    /// <summary>
    /// A pair of values, build C's own value tuple. The second value is read with OTRD().
    /// </summary>
    public struct sPq<T1, T2>
    {
        private T1 firstValue;
        private T2 secondValue;

        public sPq(T1 first, T2 second)
        {
            firstValue = first;
            secondValue = second;
        }

        /// <summary>The first value of the pair.</summary>
        public T1 First
        {
            readonly get { return firstValue; }
            set { firstValue = value; }
        }

        /// <summary>The second value of the pair.</summary>
        public T2 Second
        {
            readonly get { return secondValue; }
            set { secondValue = value; }
        }

        /// <summary>The second value of the pair.</summary>
        public readonly T2 OTRD()
        {
            return secondValue;
        }

        /// <summary>A new pair of the two values.</summary>
        public static sPq<T1, T2> New(T1 first, T2 second)
        {
            return new sPq<T1, T2>(first, second);
        }

        /// <summary>
        /// Both items are compared with their default comparers, so null items compare equal.
        /// </summary>
        public static bool operator ==(sPq<T1, T2> left, sPq<T1, T2> right)
        {
            return EqualityComparer<T1>.Default.Equals(left.firstValue, right.firstValue)
                && EqualityComparer<T2>.Default.Equals(left.secondValue, right.secondValue);
        }

        public static bool operator !=(sPq<T1, T2> left, sPq<T1, T2> right)
        {
            return !(left == right);
        }

        public bool Equals(sPq<T1, T2> other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is sPq<T1, T2> other && Equals(other);
        }

        /// <summary>
        /// Multiplying by 397 before the XOR keeps (a, b) and (b, a) from hashing alike; null items
        /// hash as 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = EqualityComparer<T1>.Default.GetHashCode(firstValue) * 397;
            return hash ^ EqualityComparer<T2>.Default.GetHashCode(secondValue);
        }
    }
}
