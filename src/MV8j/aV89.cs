using System.Collections.Generic;

namespace MV8j
{
    /// <summary>
    /// A pair of values, build A's own value tuple. The second value is read with BV8v(). Build C
    /// has the same type as oP8.sPq.
    /// </summary>
    public struct aV89<T1, T2>
    {
        private T1 firstValue;
        private T2 secondValue;

        public aV89(T1 first, T2 second)
        {
            firstValue = first;
            secondValue = second;
        }

        /// <summary>The first value of the pair.</summary>
        public T1 First
        {
            get { return firstValue; }
            set { firstValue = value; }
        }

        /// <summary>The second value of the pair.</summary>
        public T2 Second
        {
            get { return secondValue; }
            set { secondValue = value; }
        }

        /// <summary>The second value of the pair.</summary>
        public T2 BV8v()
        {
            return secondValue;
        }

        /// <summary>The first value, read as the key of a key/value pair.</summary>
        public T1 Key
        {
            get { return firstValue; }
        }

        /// <summary>The second value, read as the value of a key/value pair.</summary>
        public T2 Value
        {
            get { return secondValue; }
        }

        /// <summary>A new pair of the two values.</summary>
        public static aV89<T1, T2> New(T1 first, T2 second)
        {
            return new aV89<T1, T2>(first, second);
        }

        /// <summary>
        /// Both items are compared with their default comparers, so null items compare equal.
        /// </summary>
        public static bool operator ==(aV89<T1, T2> left, aV89<T1, T2> right)
        {
            return EqualityComparer<T1>.Default.Equals(left.firstValue, right.firstValue)
                && EqualityComparer<T2>.Default.Equals(left.secondValue, right.secondValue);
        }

        public static bool operator !=(aV89<T1, T2> left, aV89<T1, T2> right)
        {
            return !(left == right);
        }

        public bool Equals(aV89<T1, T2> other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is aV89<T1, T2> other && Equals(other);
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
