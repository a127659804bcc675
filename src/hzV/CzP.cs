using System;

namespace hzV
{
    /// <summary>
    /// A package key and sub-key (build C's twin of Auxiliary.Lib.GuidPair). Pairs with the same
    /// key and sub-key are equal, so the pair can key dictionaries and be found on stacks.
    /// </summary>
    public struct CzP : IEquatable<CzP>
    {
        private readonly Guid key;

        private readonly Guid subKey;

        public CzP(Guid key, Guid subKey = default(Guid))
        {
            this.key = key;
            this.subKey = subKey;
        }

        public Guid Key
        {
            get
            {
                return this.key;
            }
        }

        /// <summary>The sub-key; Guid.Empty when the pair names a main package.</summary>
        public Guid Fmtu()
        {
            return this.subKey;
        }

        public bool Equals(CzP other)
        {
            return this.key == other.key && this.subKey == other.subKey;
        }

        public override bool Equals(object obj)
        {
            return obj is CzP && this.Equals((CzP)obj);
        }

        public override int GetHashCode()
        {
            // Scaling the first hash keeps pairs with swapped keys apart.
            return (this.key.GetHashCode() * 397) ^ this.subKey.GetHashCode();
        }
    }
}
