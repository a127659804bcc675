using System;

namespace QxsL
{
    /// <summary>
    /// Base of stored values (build B's dryh.Vryk). Implicit conversions wrap raw values as
    /// scalars; explicit conversions call a virtual accessor that throws InvalidCastException
    /// unless a subtype overrides it.
    /// </summary>
    public abstract class kxsj
    {
        public static implicit operator kxsj(string value) => (Scalars.ScalarValue)value;
        public static implicit operator kxsj(int value) => (Scalars.ScalarValue)value;
        public static implicit operator kxsj(long value) => (Scalars.ScalarValue)value;
        public static implicit operator kxsj(float value) => (Scalars.ScalarValue)value;
        public static implicit operator kxsj(double value) => (Scalars.ScalarValue)value;
        public static implicit operator kxsj(Guid value) => (Scalars.ScalarValue)value;
        public static implicit operator kxsj(bool value) => (Scalars.ScalarValue)value;

        /// <summary>
        /// Only the string conversion accepts null.
        /// </summary>
        public static explicit operator string(kxsj value) => value == null ? null : value.ToString();
        public static explicit operator int(kxsj value) => value.lCEO();
        public static explicit operator long(kxsj value) => value.DCE3();
        public static explicit operator float(kxsj value) => value.cCEm();
        public static explicit operator double(kxsj value) => value.KCE8();
        public static explicit operator Guid(kxsj value) => value.mCEk();
        public static explicit operator bool(kxsj value) => value.ACEz();

        public virtual int lCEO() { throw new InvalidCastException(); }
        public virtual long DCE3() { throw new InvalidCastException(); }
        public virtual float cCEm() { throw new InvalidCastException(); }
        public virtual double KCE8() { throw new InvalidCastException(); }
        public virtual Guid mCEk() { throw new InvalidCastException(); }
        public virtual bool ACEz() { throw new InvalidCastException(); }

        /// <summary>
        /// The referenced object of a stored reference; throws InvalidCastException unless this is
        /// a reference to an object of type T.
        /// </summary>
        public T rmso<T>() where T : pxsC.gxsT { return (T)((Uz4.TzL)this).vCE1(); }

        /// <summary>
        /// Converts only when this already is the target type; subtypes may override to convert
        /// further.
        /// </summary>
        public virtual TTarget ConvertTo<TTarget>() where TTarget : kxsj
        {
            if (this is TTarget) { return (TTarget)this; }
            throw new InvalidCastException();
        }
    }
}
