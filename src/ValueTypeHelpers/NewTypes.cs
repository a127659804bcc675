using System;
using System.Collections.Generic;

namespace ValueTypeHelpers
{
    /// <summary> Static class for utilities/helper functions regarding <see cref="ValueTypes.ValuePair{T1,T2}"/> </summary>
    public static class ValuePairHelper
    {
        /// <param name="first">First Item</param>
        /// <param name="second">Second Item</param>
        public static ValueTypes.ValuePair<T1, T2> New<T1, T2>(T1 first, T2 second) => new ValueTypes.ValuePair<T1, T2>(first, second);
    }
}

namespace ValueTypes
{
    /// <summary> Represents a value tuple (composed of pair of items) </summary>
    public struct ValuePair<T1, T2>
    {
        /// <param name="first">First Item</param>
        /// <param name="second">Second Item</param>
        public ValuePair(T1 first, T2 second)
        { this = default; First = first; Second = second; }

        /// <summary> First value of pair </summary>
        public T1 First {
            // The readonly getter lets First be read on a readonly or in-parameter pair without a
            // defensive copy.
            readonly get {
                return firstValue; }
            set {
                firstValue = value; } }
        private T1 firstValue;

        /// <summary> Second value of pair </summary>
        public T2 Second {
            // Same as First: readonly so reads do not copy the struct.
            readonly get {
                return secondValue; }
            set {
                secondValue = value; } }
        private T2 secondValue;

        /// <summary>
        /// Equality compares both items with their default comparers, so null items compare equal
        /// to each other without throwing.
        /// </summary>
        public static bool operator ==(ValuePair<T1, T2> left, ValuePair<T1, T2> right)
        {
            return EqualityComparer<T1>.Default.Equals(left.First, right.First) &&
                   EqualityComparer<T2>.Default.Equals(left.Second, right.Second);
        }
        public static bool operator !=(ValuePair<T1, T2> left, ValuePair<T1, T2> right)
        {
            return !(left == right);
        }

        public bool Equals(ValuePair<T1, T2> other)
        { return this == other; }
        public override bool Equals(object obj)
        {
            return obj is ValuePair<T1, T2> other ? Equals(other) : false;
        }
        
        /// <summary>
        /// Multiplying by 397 before the XOR keeps (a, b) and (b, a) from always hashing alike.
        /// Both calls throw if either item is null, even though equality allows nulls.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = First.GetHashCode() * 397;
            return hash ^ Second.GetHashCode();
        }

        /// <summary> Creates <b>new</b> value tuple wit the given values </summary>
        /// <param name="first">First value of tuple</param>
        /// <param name="second">Second value of tuple</param>
        public static ValuePair<T1, T2> New(T1 first, T2 second) => new ValuePair<T1, T2>(first, second);

        /// <summary> Deconstruct tuple </summary>
        /// <param name="first">First value</param>
        /// <param name="second">Second value</param>
        public void Deconstruct(out T1 first, out T2 second)
        {
            // Supports deconstruction syntax such as var (node, value) = pair.
            first = First;
            second = Second;
        }
    }
}
