/*
 * Wraps a single scalar of one of seven types (string, int, long, float, double, Guid, bool)
 * behind an abstract base whose subclasses supply Type and the boxed Value. Values come in through
 * the typed Create overloads, which the implicit conversions call. TryCreate and Create(object)
 * route a boxed object through those same conversions by its runtime type. Each overload sends its
 * type's default (empty string, zero, empty Guid), and both bool values, to a static method of the
 * subclass instead of the constructor. Values go out through GetValue, ToString, As<T> and
 * explicit conversions backed by per-type members of the base.
 */
using System;
using System.Runtime.Versioning;
using Wintellect.PowerCollections;
using Quaratia.Platform.ObjectPersistanceContext;
using ScalarType = Quaratia.Platform.ObjectPersistanceContext.ScalarType;
namespace Dryden.Expressions
{
    public abstract class ExpressionValue : Yry4.WryE
    {
        public abstract ScalarType Type { get; }

        /// <summary>
        /// Throws when TryCreate yields null, which happens for a null argument and for any boxed
        /// type outside the seven handled ones, such as short or decimal; those are not widened to
        /// int or double.
        /// </summary>
        public static ExpressionValue Create(
          object val)
        {
            ExpressionValue expressionValue = ExpressionValue.TryCreate(val);
            if (expressionValue == null)
                throw new Exception(fraD.xraI.qESJ(407536));
            return expressionValue;
        }

        protected abstract object Value { get; }

        public object GetValue()
        {
            return this.Value;
        }

        /// <summary>
        /// At or below the version in xiV.HiK.D2mU, the four numeric targets go through the
        /// per-type conversion members; every other case, including any T for a later version,
        /// falls through to a plain cast of the boxed Value.
        /// </summary>
        public T As<T>(Platform.Versioning.VersionNumber a)
        {
            if (a <= xiV.HiK.D2mU)
            {
                if ((typeof(T) == typeof(double)))
                    return (T)(object)this.SF5L();
                if ((typeof(T) == typeof(float)))
                    return (T)(object)this.tF5D();
                if ((typeof(T) == typeof(long)))
                    return (T)(object)this.PF59();
                if ((typeof(T) == typeof(int)))
                    return (T)(object)this.TF5l();
            }
            // Unboxing needs the exact stored type: a stored int 5 requested as As<double> with a
            // later version throws InvalidCastException, while at or below the threshold it goes
            // through SF5L instead.
            return (T)this.Value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override IComparable wFVy()
        {
            // The seven supported types all implement IComparable, so the cast holds for values of
            // those types.
            return (IComparable)this.Value;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        public static ExpressionValue Create(
          string val)
        {
            // A null string is not equal to "", so it reaches the constructor rather than the
            // empty-string path.
            if (val != "")
                return (ExpressionValue)new VryQ.urym(val);
            return VryQ.urym.inqe();
        }

        public static ExpressionValue Create(
          int val)
        {
            if (val != 0)
                return (ExpressionValue)new RryB.wry0(val);
            return RryB.wry0.mnqR();
        }

        public static ExpressionValue Create(
          long val)
        {
            if (val != 0L)
                return (ExpressionValue)new Krya.fryZ(val);
            return Krya.fryZ.ynqS();
        }

        public static ExpressionValue Create(
          float val)
        {
            // The widened comparison treats negative zero as zero, so -0.0f also takes the default
            // path, while NaN compares unequal and is wrapped.
            if ((double)val != 0.0)
                return (ExpressionValue)new oryo.Gry8(val);
            return oryo.Gry8.jnq4();
        }

        public static ExpressionValue Create(double val)
        {
            if (val != 0.0)
                return (ExpressionValue)new vryU.MryJ(val);
            return vryU.MryJ.mnq6();
        }

        public static ExpressionValue Create(Guid val)
        {
            // new Guid() equals Guid.Empty, which is the only value that takes the default path.
            if (val != new Guid())
                return (ExpressionValue)new iry6.zryH(val);
            return iry6.zryH.hnqm();
        }

        public static ExpressionValue Create(bool val)
        {
            if (val)
                return fryq.Tryu.Gnqh();
            return fryq.Tryu.MnqK();
        }

        public static ExpressionValue TryCreate(object a)
        {
            // The seven cases match disjoint types, so their order does not matter; each casts
            // through the matching implicit operator into the typed Create.
            switch (a)
            {
                case string _:
                    return (ExpressionValue)(a as string);
                case int num1:
                    return (ExpressionValue)num1;
                case long num2:
                    return (ExpressionValue)num2;
                case double num3:
                    return (ExpressionValue)num3;
                case Guid guid:
                    return (ExpressionValue)guid;
                case bool flag:
                    return (ExpressionValue)flag;
                case float num4:
                    return (ExpressionValue)num4;
                default:
                    return (ExpressionValue)null;
            }
        }

        public static implicit operator ExpressionValue(
          string a)
        {
            return ExpressionValue.Create(a);
        }

        public static implicit operator ExpressionValue(int a)
        {
            return ExpressionValue.Create(a);
        }

        public static implicit operator ExpressionValue(long a)
        {
            return ExpressionValue.Create(a);
        }

        public static implicit operator ExpressionValue(
          float a)
        {
            return ExpressionValue.Create(a);
        }

        public static implicit operator ExpressionValue(
          double a)
        {
            return ExpressionValue.Create(a);
        }

        public static implicit operator ExpressionValue(
          Guid a)
        {
            return ExpressionValue.Create(a);
        }

        public static implicit operator ExpressionValue(
          bool a)
        {
            return ExpressionValue.Create(a);
        }

        public static explicit operator string(ExpressionValue a)
        {
            // Goes through ToString, so a null argument throws NullReferenceException, and float
            // and double values are formatted with the current culture.
            return a.ToString();
        }

        public static explicit operator int(ExpressionValue a)
        {
            return a.TF5l();
        }

        public static explicit operator long(
          ExpressionValue a)
        {
            return a.PF59();
        }

        public static explicit operator float(
          ExpressionValue a)
        {
            return a.tF5D();
        }

        public static explicit operator double(
          ExpressionValue a)
        {
            return a.SF5L();
        }

        public static explicit operator Guid(ExpressionValue a)
        {
            return a.sF51();
        }

        public static explicit operator bool(ExpressionValue a)
        {
            return a.BF5c();
        }

        /// <summary>
        /// Must list the same seven types that TryCreate switches on, or a type reported as
        /// supported would make Create(object) throw.
        /// </summary>
        public static bool IsSupportedType(Type a)
        {
            if (!(a == typeof(string)) && !(a == typeof(int)) && (!(a == typeof(long)) && !(a == typeof(double))) && (!(a == typeof(float)) && !(a == typeof(Guid))))
                return a == typeof(bool);
            return true;
        }
    }
}
