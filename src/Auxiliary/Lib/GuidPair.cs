/*
 * Stores two Guids as one immutable value with value equality. Two pairs are equal only when both
 * Guids match, and the hash code combines both.
 */
namespace Auxiliary.Lib
{
    public struct GuidPair
    {
        /// <summary>
        /// When secondaryKey is omitted it is Guid.Empty, so new GuidPair(k) equals new GuidPair(k,
        /// Guid.Empty).
        /// </summary>
        public GuidPair(System.Guid key, System.Guid secondaryKey = default)
        {
            this.key = key;
            this.secondaryKey = secondaryKey;
        }

        private readonly System.Guid key;
        public readonly System.Guid Key
        {
            get
            {
                return key;
            }
        }
        private readonly System.Guid secondaryKey;
        public readonly System.Guid SecondaryKey
        {
            get
            {
                return secondaryKey;
            }
        }
        public static bool operator == (GuidPair a, GuidPair b)
        {
            // The secondary key is compared only when the primary keys match.
            if (!System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(a.Key, b.Key))
            {
                return false;
            }
            return System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(a.SecondaryKey, b.SecondaryKey);
        }
        public static bool operator != (GuidPair a, GuidPair b)
        {
            return !(a == b);
        }
        public bool Equals(GuidPair other)
        {
            return this == other;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Anything that is not a GuidPair returns false; a boxed pair is unboxed and compared
            // by value.
            if (obj is GuidPair)
            {
                return Equals((GuidPair)obj);
            }
            return false;
        }
        public override int GetHashCode()
        {
            // Multiplying before the XOR means (a, b) and (b, a) usually hash differently; the
            // product wraps in an unchecked context.
            int hash = Key.GetHashCode() * 397;
            return hash ^ SecondaryKey.GetHashCode();
        }
    }
}
