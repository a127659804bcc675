/*
 * Abstract base for variant-like values. Implicit conversions wrap primitives, Guid and bool by
 * casting to BryG. Explicit conversions back call one virtual accessor per target type. The base
 * accessors all throw InvalidCastException, so a subclass supports only the conversions it
 * overrides.
 */
using System;
using Dry3;
using Quaratia.Platform;
using MryA;

namespace dryh
{
    public abstract class Vryk
    {
        public static implicit operator Vryk(string value) => (BryG)value;
        public static implicit operator Vryk(int value) => (BryG)value;
        public static implicit operator Vryk(long value) => (BryG)value;
        public static implicit operator Vryk(float value) => (BryG)value;
        public static implicit operator Vryk(double value) => (BryG)value;
        public static implicit operator Vryk(Guid value) => (BryG)value;
        public static implicit operator Vryk(bool value) => (BryG)value;

        /// <summary>
        /// Only the string conversion checks for null and returns null; the others call an accessor
        /// and so throw NullReferenceException on a null value.
        /// </summary>
        public static explicit operator string(Vryk value) => value == null ? null : value.ToString();
        public static explicit operator int(Vryk value) => value.TF5l();
        public static explicit operator long(Vryk value) => value.PF59();
        public static explicit operator float(Vryk value) => value.tF5D();
        public static explicit operator double(Vryk value) => value.SF5L();
        public static explicit operator Guid(Vryk value) => value.sF51();
        public static explicit operator bool(Vryk value) => value.BF5c();

        /// <summary>
        /// Each default throws, so converting to a type the subclass doesn't override fails at run
        /// time rather than at compile time.
        /// </summary>
        public virtual int TF5l() { throw new InvalidCastException(); }
        public virtual long PF59() { throw new InvalidCastException(); }
        public virtual float tF5D() { throw new InvalidCastException(); }
        public virtual double SF5L() { throw new InvalidCastException(); }
        public virtual Guid sF51() { throw new InvalidCastException(); }
        public virtual bool BF5c() { throw new InvalidCastException(); }

        /// <summary>
        /// Casts this to Vzv.Ezh and the result of cFVa to T; either cast throws
        /// InvalidCastException when the runtime types don't match.
        /// </summary>
        public T Ing8<T>() where T : pryg { return (T)((Vzv.Ezh)this).cFVa(); }

        /// <summary>
        /// Works only when this is a Kryp.iryM, and returns its current Value rather than the value
        /// used for comparison.
        /// </summary>
        public Guid Wngt() { return ((Kryp.iryM)this).Value; }

        public virtual TTarget ConvertTo<TTarget>() where TTarget : Vryk
        {
            // Succeeds only when this already is TTarget; the base performs no value conversion.
            if (this is TTarget) { return (TTarget)this; }
            throw new InvalidCastException("No conversion for MASKVIRTUAL");
        }
    }
}
