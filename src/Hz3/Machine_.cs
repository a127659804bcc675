using System;
using System.Collections.Generic;

namespace Hz3 {
    /// <summary>
    /// A pair of identifiers.  Behaves like a tuple&lt;Guid,Guid&gt;.
    /// </summary>
    public struct Machine_ {
        private readonly Guid key;
        private readonly Guid value;

        public Guid Key {
            get { return this.key; }
        }

        public Guid Value {
            get { return this.value; }
        }

        public Machine_(Guid key, Guid value) {
            this.key = key;
            this.value = value;
        }

        /// <summary>
        /// Tests two pairs for equality (for two pairs to test equal, their <c>Key</c> and <c>Value</c> properties must be equal).
        /// </summary>
        public static bool operator ==(Machine_ a, Machine_ b) {
            return System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(a.Key, b.Key) && System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(a.Value, b.Value);
        }


        /// <summary>
        /// Tests two pairs for inequality (for two pairs to test inequal, their <c>Key</c> or <c>Value</c> properties must be inequal).
        /// </summary>
        public static bool operator !=(Machine_ a, Machine_ b) {
            return !(a == b);
        }


        /// <summary>
        /// Tests two pairs for equality (see equality operator).
        /// </summary>
        public bool Equals(Machine_ a) {
            // Routing through the operator keeps Equals and == in agreement.
            return this == a;
        }


        /// <summary>
        /// Tests two objects for equality.
        /// </summary>
        public override bool Equals(object a) {
            // Null or any other type yields false rather than throwing.
            return a is Machine_ b && this.Equals(b);
        }


        /// <summary>
        /// Provides a suitable value for a hash-keyed dictionary.
        /// </summary>
        public override int GetHashCode() {
            // Overflow from the multiply must wrap; a checked build would otherwise throw.
            unchecked {
                // Scaling Key by 397 before the XOR stops swapped pairs from colliding and pairs
                // with equal halves from always hashing to zero.
                return (this.Key.GetHashCode() * 397) ^ this.Value.GetHashCode();
            }
        }
    }
}
