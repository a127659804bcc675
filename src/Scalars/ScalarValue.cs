/*
 * Provides the base for the typed scalar wrappers and the factory that picks one for a CLR value.
 * TryCreate dispatches on the runtime type to the typed Create overloads. These return shared
 * instances for zero, empty, true/false and the default Guid, and new wrappers otherwise.
 * Create(object) turns an unsupported value into an exception. Implicit operators send the seven
 * supported types through the same factories, and the explicit operators and As<T> read values
 * back through the subclasses' conversion overrides or by unboxing Value.
 */
using System;
using Quaratia.Platform;
using Scalars.Booleans;
using Scalars.Doubles;
using Scalars.Longs;
using Scalars.Singles;
using Scalars.Strings;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Scalars
{
	public abstract class ScalarValue : uxsR.yxs6
	{
		public abstract ObjectPersistanceContext.ScalarType Type { get; }

		protected abstract object Value { get; }

		protected ScalarValue()
		{
		}

		public static ScalarValue Create(object val)
		{
			ScalarValue scalar = TryCreate(val);
			if (scalar == null)
			{
				// Reached for null or for any type TryCreate does not match, such as a decimal or
				// a boxed short.
				throw new Exception(wxDc.FxDB.bJku(407614));
			}
			return scalar;
		}

		public static ScalarValue FromString(object val)
		{
			// A null argument passes this test and StringScalar stores it as empty text, so the
			// result is a new instance rather than Empty.
			if ((string)val != "")
			{
				return new StringScalar((string)val);
			}
			return StringScalar.Empty;
		}

		public static ScalarValue Create(int val)
		{
			if (val == 0)
			{
				return LxsD.kxse.wmsX();
			}
			return new LxsD.kxse(val);
		}

		public static ScalarValue Create(long val)
		{
			if (val != 0L)
			{
				return new LongScalar(val);
			}
			return LongScalar.Zero;
		}

		public static ScalarValue Create(float val)
		{
			if (val != 0f)
			{
				return new SingleScalar(val);
			}
			return SingleScalar.Zero;
		}

		public static ScalarValue Create(double val)
		{
			// -0.0 compares equal to 0.0 and maps to the shared Zero, while NaN is unequal to
			// everything and gets a new instance.
			if (val != 0.0)
			{
				return new DoubleScalar(val);
			}
			return DoubleScalar.Zero;
		}

		public static ScalarValue Create(Guid val)
		{
			if (val != default(Guid))
			{
				return new FxsI.txs1(val);
			}
			return FxsI.txs1.DmmB();
		}

		public static ScalarValue Create(bool val)
		{
			if (val)
			{
				return BooleanScalar.True;
			}
			return BooleanScalar.False;
		}

		/// <summary>
		/// Build C's name for <see cref="FromString"/>.
		/// </summary>
		public static ScalarValue prv(object val)
		{
			return FromString(val);
		}

		/// <summary>
		/// Build C's name for <see cref="TryCreate"/>.
		/// </summary>
		public static ScalarValue bmmP(object val)
		{
			return TryCreate(val);
		}

		public static ScalarValue TryCreate(object val)
		{
			// The string check comes first; null fails every test below and falls through to the
			// final null.
			string text = val as string;
			if (text != null)
			{
				return FromString(text);
			}
			// Only exact runtime types match: a boxed short or byte is not an int and ends in
			// null.
			if (val is int)
			{
				return Create((int)val);
			}
			if (val is long)
			{
				return Create((long)val);
			}
			if (val is float)
			{
				return Create((float)val);
			}
			if (val is double)
			{
				return Create((double)val);
			}
			if (val is Guid)
			{
				return Create((Guid)val);
			}
			if (val is bool)
			{
				return Create((bool)val);
			}
			return null;
		}

		public static implicit operator ScalarValue(string val)
		{
			return FromString(val);
		}

		public static implicit operator ScalarValue(int val)
		{
			return Create(val);
		}

		public static implicit operator ScalarValue(long val)
		{
			return Create(val);
		}

		public static implicit operator ScalarValue(float val)
		{
			return Create(val);
		}

		public static implicit operator ScalarValue(double val)
		{
			return Create(val);
		}

		public static implicit operator ScalarValue(Guid val)
		{
			return Create(val);
		}

		public static implicit operator ScalarValue(bool val)
		{
			return Create(val);
		}

		public static explicit operator string(ScalarValue val)
		{
			return val.ToString();
		}

		public static explicit operator int(ScalarValue val)
		{
			return ((QxsL.kxsj)val).lCEO();
		}

		public static explicit operator long(ScalarValue val)
		{
			return ((QxsL.kxsj)val).DCE3();
		}

		public static explicit operator float(ScalarValue val)
		{
			return ((QxsL.kxsj)val).cCEm();
		}

		public static explicit operator double(ScalarValue val)
		{
			return ((QxsL.kxsj)val).KCE8();
		}

		public static explicit operator Guid(ScalarValue val)
		{
			return ((QxsL.kxsj)val).mCEk();
		}

		public static explicit operator bool(ScalarValue val)
		{
			return ((QxsL.kxsj)val).ACEz();
		}

		/// <summary>
		/// Every shown subclass stores a bool, string or numeric primitive, all of which implement
		/// IComparable.
		/// </summary>
		public override IComparable uCEl()
		{
			return (IComparable)Value;
		}

		public object GetValue()
		{
			return Value;
		}

		/// <summary>
		/// Build C's name for <see cref="GetValue"/>.
		/// </summary>
		public object Rmmk()
		{
			return GetValue();
		}

		/// <summary>
		/// Build C's name for <see cref="As{T}"/>.
		/// </summary>
		public T Vmm3<T>(fXY.SXF version)
		{
			return As<T>(version);
		}

		public T As<T>(fXY.SXF version)
		{
			// When version compares at or below iNq.lN7.aTbe, numeric targets go through the
			// conversion overrides, so a LongScalar read as int gives a truncated value instead of
			// failing.
			if (fXY.SXF.op_LessThanOrEqual(version, iNq.lN7.aTbe))
			{
				if (typeof(T) == typeof(double))
				{
					return (T)(object)KCE8();
				}
				if (typeof(T) == typeof(float))
				{
					return (T)(object)cCEm();
				}
				if (typeof(T) == typeof(long))
				{
					return (T)(object)DCE3();
				}
				if (typeof(T) == typeof(int))
				{
					return (T)(object)lCEO();
				}
			}
			// This is plain unboxing: the stored type must match T exactly, so a LongScalar read
			// as int on this path throws InvalidCastException.
			return (T)Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public static bool IsSupportedType(System.Type type)
		{
			// Lists the same seven types that TryCreate accepts.
			return type == typeof(bool)
				|| type == typeof(string)
				|| type == typeof(float)
				|| type == typeof(long)
				|| type == typeof(int)
				|| type == typeof(double)
				|| type == typeof(Guid);
		}
	}
}
