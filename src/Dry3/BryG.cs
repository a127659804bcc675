using System;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Dry3
{
    /// <summary>
    /// Build B's stored scalar: a string, number, Guid or bool value kept in a stored object's data
    /// (build C's Scalars.ScalarValue, build A's YOPF.mOPL). The long, double, single, Guid and
    /// bool kinds are Krya.fryZ, vryU.MryJ, oryo.Gry8, iry6.zryH and fryq.Tryu; text and int are
    /// the nested classes below.
    /// </summary>
    public abstract class BryG : Yry4.WryE
    {
        public abstract ObjectPersistanceContext.ScalarType Type { get; }

        protected abstract object Value { get; }

        /// <summary>Like JnqW, but a value of a type that cannot be stored throws.</summary>
        public static BryG Create(object value)
        {
            BryG scalar = JnqW(value);
            if (scalar == null)
            {
                throw new ArgumentException(null, nameof(value));
            }
            return scalar;
        }

        /// <summary>
        /// A text scalar; the value must be a string or null. Empty text gives the shared empty
        /// value; null is stored as empty text.
        /// </summary>
        public static BryG pqr(object value)
        {
            if ((string)value != "")
            {
                return new StringValue((string)value);
            }
            return StringValue.Empty;
        }

        public static BryG Create(int value)
        {
            if (value == 0)
            {
                return IntegerValue.Zero;
            }
            return new IntegerValue(value);
        }

        public static BryG Create(long value)
        {
            if (value != 0L)
            {
                return new Krya.fryZ(value);
            }
            return Krya.fryZ.ynqS();
        }

        public static BryG Create(float value)
        {
            if (value != 0f)
            {
                return new oryo.Gry8(value);
            }
            return oryo.Gry8.jnq4();
        }

        public static BryG Create(double value)
        {
            if (value != 0.0)
            {
                return new vryU.MryJ(value);
            }
            return vryU.MryJ.mnq6();
        }

        public static BryG Create(Guid value)
        {
            if (value != default(Guid))
            {
                return new iry6.zryH(value);
            }
            return iry6.zryH.hnqm();
        }

        public static BryG Create(bool value)
        {
            return value ? fryq.Tryu.Gnqh() : fryq.Tryu.MnqK();
        }

        /// <summary>
        /// The scalar for a string, int, long, float, double, Guid or bool; null for anything
        /// else, null included (nothing is widened, so a boxed short gives null).
        /// </summary>
        public static BryG JnqW(object value)
        {
            string text = value as string;
            if (text != null)
            {
                return pqr(text);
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

        public static implicit operator BryG(string value)
        {
            return pqr(value);
        }

        public static implicit operator BryG(int value)
        {
            return Create(value);
        }

        public static implicit operator BryG(long value)
        {
            return Create(value);
        }

        public static implicit operator BryG(float value)
        {
            return Create(value);
        }

        public static implicit operator BryG(double value)
        {
            return Create(value);
        }

        public static implicit operator BryG(Guid value)
        {
            return Create(value);
        }

        public static implicit operator BryG(bool value)
        {
            return Create(value);
        }

        public override IComparable wFVy()
        {
            return (IComparable)Value;
        }

        /// <summary>The boxed value.</summary>
        public object nnqw()
        {
            return Value;
        }

        /// <summary>
        /// At or below version 50.0.0.0 (Version9Placeholder), numeric targets convert through the
        /// subclass overrides: a long of 5 read as double gives 5.0. Otherwise the boxed value is
        /// unboxed directly, so T must match the stored type exactly.
        /// </summary>
        public T AnqM<T>(global::Platform.Versioning.VersionNumber version)
        {
            if (version <= global::Versioning.ProductVersions.Version9Placeholder)
            {
                if (typeof(T) == typeof(double))
                {
                    return (T)(object)SF5L();
                }
                if (typeof(T) == typeof(float))
                {
                    return (T)(object)tF5D();
                }
                if (typeof(T) == typeof(long))
                {
                    return (T)(object)PF59();
                }
                if (typeof(T) == typeof(int))
                {
                    return (T)(object)TF5l();
                }
            }
            return (T)Value;
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        private sealed class StringValue : BryG
        {
            public static readonly StringValue Empty = new StringValue("");

            private readonly string text;

            public StringValue(string value)
            {
                text = value ?? "";
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.String;

            protected override object Value => text;

            /// <summary>The text read as true or false, as build A's eO6m and build C's StringScalar parse it.</summary>
            public override bool BF5c() { return bool.Parse(text); }

            public override Guid sF51() { return new Guid(text); }
        }

        private sealed class IntegerValue : BryG
        {
            public static readonly IntegerValue Zero = new IntegerValue(0);

            private readonly int number;

            public IntegerValue(int value)
            {
                number = value;
            }

            public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.Integer;

            protected override object Value => number;

            public override int TF5l() { return number; }

            public override long PF59() { return number; }

            public override float tF5D() { return number; }

            public override double SF5L() { return number; }
        }
    }
}
