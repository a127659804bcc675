/*
 * Wraps a string as a String-tagged scalar, storing null as empty text, and parses that text as a
 * bool or Guid when asked.
 */
using System;
using Quaratia.Platform;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Scalars.Strings
{
	public class StringScalar : ScalarValue
	{
		private static readonly StringScalar empty;

		private readonly string text;

		public override ObjectPersistanceContext.ScalarType Type => ObjectPersistanceContext.ScalarType.String;

		protected override object Value => text;

		public static StringScalar Empty => empty;

		public StringScalar(string str)
		{
			string value = str;
			if (str == null)
			{
				value = "";
			}
			text = value;
		}

		public override bool ACEz()
		{
			// bool.Parse ignores case and surrounding spaces, so " True " parses, while "yes" or
			// the empty text throws FormatException.
			return bool.Parse(text);
		}

		public override Guid mCEk()
		{
			return new Guid(text);
		}

		public override string ToString()
		{
			return text;
		}

		static StringScalar()
		{
			empty = new StringScalar("");
		}
	}
}
