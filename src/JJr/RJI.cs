/*
 * Converts between DataType values and strings from FxDB.bJku under four fixed keys, one key per
 * listed type; oTAZ also falls back to a fifth key for other types.
 */
using System;
using Quaratia.DocumentModel;
using wxDc;

namespace JJr
{
	public abstract class RJI
	{
		public static string oTAZ(DataType type)
		{
			switch (type)
			{
			case DataType.Text:
				return FxDB.bJku(80906);
			case DataType.Page:
				return FxDB.bJku(265768);
			case DataType.Image:
				return FxDB.bJku(198898);
			case DataType.Literal:
				return FxDB.bJku(287008);
			default:
				return FxDB.bJku(290850);
			}
		}

		public static DataType mTAC(object value)
		{
			// The cast throws unless value is a string, and the lowercased copy is what gets
			// compared. Unmatched strings give Text, so a type that oTAZ sends to the fifth key
			// reads back as Text.
			string a = ((string)value).ToLowerInvariant();
			if (a == FxDB.bJku(80906))
			{
				return DataType.Text;
			}
			if (a == FxDB.bJku(265768))
			{
				return DataType.Page;
			}
			if (a == FxDB.bJku(198898))
			{
				return DataType.Image;
			}
			if (a == FxDB.bJku(287008))
			{
				return DataType.Literal;
			}
			return DataType.Text;
		}
	}
}
