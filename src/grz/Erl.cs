/*
 * Immutable identifier wrapping a Guid with value equality: two instances are equal when their
 * Guids match, and the hash code comes from the Guid so it agrees with Equals.
 */
using System;

namespace grz
{
    public class Erl
    {
        private readonly Guid id;

        internal Erl(Guid id)
        {
            this.id = id;
        }

        public Guid Value
        {
            get { return id; }
        }

        public override bool Equals(object obj)
        {
            if (obj is Erl)
            {
                return ((Erl)obj).Value == Value;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public static bool operator ==(Erl left, Erl right)
        {
            // The object casts force a reference check, so this does not recurse into the
            // operator; two nulls are equal, and null versus non-null is not.
            if ((object)left == null)
            {
                return (object)right == null;
            }
            return left.Equals(right);
        }

        public static bool operator !=(Erl left, Erl right)
        {
            return !(left == right);
        }
    }
}
