using System;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace YOPF
{
    /// <summary>
    /// Build A's stored scalar: a string, number, Guid or bool value kept in a stored object's data.
    /// Build C holds the same class as Scalars.ScalarValue. Text values are rO6h.eO6m; the other
    /// kinds are the nested classes below.
    /// </summary>
    public abstract class mOPL : eO6M.RO6A
    {
        public abstract ObjectPersistanceContext.ScalarType Type { get; }

        protected abstract object Value { get; }

        /// <summary>Like xOPs, but a value of a type that cannot be stored throws.</summary>
        public static mOPL Create(object value)
        {
            mOPL scalar = xOPs(value);
            if (scalar == null)
            {
                throw new ArgumentException(null, nameof(value));
            }
            return scalar;
        }

        /// <summary>
        /// A text scalar. Empty text gives the shared empty value; null is stored as empty text.
        /// </summary>
        public static mOPL owy(string value)
        {
            if (value != "")
            {
                return new rO6h.eO6m(value);
            }
            return rO6h.eO6m.MO6o();
        }

        public static mOPL Create(int value)
        {
            return new IntegerValue(value);
        }

        public static mOPL Create(long value)
        {
            return new LongValue(value);
        }

        public static mOPL Create(float value)
        {
            return new SingleValue(value);
        }

        public static mOPL Create(double value)
        {
            return new DoubleValue(value);
        }

        public static mOPL Create(Guid value)
        {
            return new GuidValue(value);
        }

        public static mOPL Create(bool value)
        {
            return value ? BooleanValue.True : BooleanValue.False;
        }

        /// <summary>
        /// The scalar for a string, int, long, float, double, Guid or bool; null for anything
        /// else, null included (nothing is widened, so a boxed short gives null).
        /// </summary>
        public static mOPL xOPs(object value)
        {
            string text = value as string;
            if (text != null)
            {
                return owy(text);
            }
            if (value is int)
            {
                return Create((int)value);
            }
            if (value is long)
            {
                return Create((long)value);
            }
            if (value is float)
            {
                return Create((float)value);
            }
            if (value is double)
            {
                return Create((double)value);
            }
            if (value is Guid)
            {
                return Create((Guid)value);
            }
            if (value is bool)
            {
                return Create((bool)value);
            }
            return null;
        }

        public static implicit operator mOPL(string value)
        {
            return owy(value);
        }

        public static implicit operator mOPL(int value)
        {
            return Create(value);
        }

        public static implicit operator mOPL(long value)
        {
            return Create(value);
        }

        public static implicit operator mOPL(float value)
        {
            return Create(value);
        }

        public static implicit operator mOPL(double value)
        {
            return Create(value);
        }

        public static implicit operator mOPL(Guid value)
        {
            return Create(value);
        }

        public static implicit operator mOPL(bool value)
        {
            return Create(value);
        }

        /// <summary>The boxed value.</summary>
        public object NOP9()
        {
            return Value;
        }

        public override IComparable qFrS()
        {
            return (IComparable)Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        private sealed class IntegerValue : mOPL
        {
            private readonly int number;

            public IntegerValue(int value)
            {
                number = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Integer;

            protected override object Value => number;

            public override int JFrD() { return number; }

            public override long oFrC() { return number; }

            public override float xFrR() { return number; }

            public override double GFr6() { return number; }
        }

        private sealed class LongValue : mOPL
        {
            private readonly long number;

            public LongValue(long value)
            {
                number = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Long;

            protected override object Value => number;

            // Unchecked: values outside int range wrap.
            public override int JFrD() { return (int)number; }

            public override long oFrC() { return number; }

            public override float xFrR() { return number; }

            public override double GFr6() { return number; }
        }

        private sealed class SingleValue : mOPL
        {
            private readonly float number;

            public SingleValue(float value)
            {
                number = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Single;

            protected override object Value => number;

            public override int JFrD() { return (int)number; }

            public override long oFrC() { return (long)number; }

            public override float xFrR() { return number; }

            public override double GFr6() { return number; }
        }

        private sealed class DoubleValue : mOPL
        {
            private readonly double number;

            public DoubleValue(double value)
            {
                number = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Double;

            protected override object Value => number;

            // The integer reads truncate toward zero.
            public override int JFrD() { return (int)number; }

            public override long oFrC() { return (long)number; }

            public override float xFrR() { return (float)number; }

            public override double GFr6() { return number; }
        }

        private sealed class GuidValue : mOPL
        {
            private readonly Guid id;

            public GuidValue(Guid value)
            {
                id = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Guid;

            protected override object Value => id;

            public override Guid GFrP() { return id; }
        }

        private sealed class BooleanValue : mOPL
        {
            public static readonly BooleanValue True = new BooleanValue(true);
            public static readonly BooleanValue False = new BooleanValue(false);

            private readonly bool flag;

            private BooleanValue(bool value)
            {
                flag = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Boolean;

            protected override object Value => flag;

            public override bool sFr5() { return flag; }
        }
    }
}
