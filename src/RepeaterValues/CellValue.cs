/*
 * Stores one cell payload as a DataType tag plus an object whose shape the tag decides. Text keeps
 * a string, Page keeps a Guid or a Guid-and-text pair, Image keeps an image-and-title pair, and
 * Literal keeps a StringLiteral. Each Set method writes the tag and the payload together. The
 * getters check the tag before casting, and fall back to an empty string, Guid.Empty,
 * CacheableImageSource.Empty or null.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;

namespace RepeaterValues
{
	public struct CellValue
	{
		public static readonly CellValue Empty;

		static CellValue()
		{
			dLvA.DLvO.MTTr();
			var empty = default(CellValue);
			// Tag -1 matches none of the known types, so Empty gives "" from GetText, Guid.Empty
			// from GetPageId, and false from IsEmpty.
			empty.Type = (DataType)(-1);
			empty.Value = null;
			Empty = empty;
		}

		private DataType dataType;

		private object data;

		public DataType Type
		{
			readonly get
			{
				return dataType;
			}
			private set
			{
				dataType = value;
			}
		}

		[SpecialName]
		public string GetTypeDisplayName()
		{
			return DataTypeConverter.ToTypeString(Type);
		}

		public object Value
		{
			readonly get
			{
				return data;
			}
			private set
			{
				data = value;
			}
		}

		public CellValue(string str)
		{
			dLvA.DLvO.MTTr();
			// A struct constructor must assign every field before it calls instance methods, so
			// the value is cleared first.
			this = default(CellValue);
			SetText(str);
		}

		public CellValue(Guid id)
		{
			dLvA.DLvO.MTTr();
			this = default(CellValue);
			SetPage(id);
		}

		public CellValue(Guid id, string str)
		{
			dLvA.DLvO.MTTr();
			this = default(CellValue);
			SetPage(id, str);
		}

		public CellValue(SOWk.CacheableImageSource img, string title)
		{
			dLvA.DLvO.MTTr();
			this = default(CellValue);
			SetImage(img, title);
		}

		public CellValue(StringLiteral str)
		{
			dLvA.DLvO.MTTr();
			this = default(CellValue);
			SetLiteral(str);
		}

		public void SetValue(object val)
		{
			// Types not listed here, including null, leave the tag and payload as they were; for
			// example, SetValue(5) changes nothing.
			if (val is string text)
			{
				SetText(text);
			}
			else if (val is Guid id)
			{
				SetPage(id);
			}
			else if (val is ValueTypes.ValuePair<Guid, string> page)
			{
				SetPage(page.First, page.Second);
			}
			else if (val is ValueTypes.ValuePair<SOWk.CacheableImageSource, string> image)
			{
				SetImage(image.First, image.Second);
			}
			else if (val is StringLiteral stringLiteral)
			{
				SetLiteral(stringLiteral);
			}
		}

		public void SetText(string str)
		{
			Type = DataType.Text;
			Value = str;
		}

		public void SetPage(Guid id)
		{
			Type = DataType.Page;
			Value = id;
		}

		public void SetPage(Guid pageId, string text)
		{
			Type = DataType.Page;
			Value = new ValueTypes.ValuePair<Guid, string>(pageId, text);
		}

		public void SetImage(SOWk.CacheableImageSource img, string title)
		{
			Type = DataType.Image;
			Value = new ValueTypes.ValuePair<SOWk.CacheableImageSource, string>(img, title);
		}

		public void SetLiteral(StringLiteral str)
		{
			Type = DataType.Literal;
			Value = str;
		}

		public string GetText()
		{
			if (Type == DataType.Text)
			{
				return (string)Value;
			}
			// A page set from a bare Guid fails this test and falls through to the final "".
			if (Type == DataType.Page && Value is ValueTypes.ValuePair<Guid, string> page)
			{
				return page.Second;
			}
			if (Type == DataType.Image)
			{
				return ((ValueTypes.ValuePair<SOWk.CacheableImageSource, string>)Value).Second;
			}
			if (Type == DataType.Literal)
			{
				return ((StringLiteral)Value).LiteralTextValue;
			}
			return "";
		}

		public Guid GetPageId()
		{
			if (Type == DataType.Page)
			{
				if (Value is Guid id)
				{
					return id;
				}
				if (Value is ValueTypes.ValuePair<Guid, string> page)
				{
					return page.First;
				}
			}
			return Guid.Empty;
		}

		public SOWk.CacheableImageSource GetImage()
		{
			if (Type == DataType.Image)
			{
				return ((ValueTypes.ValuePair<SOWk.CacheableImageSource, string>)Value).First;
			}
			// Cells that are not images return SOWk.CacheableImageSource.oOXu.
			return SOWk.CacheableImageSource.Empty;
		}

		public StringLiteral GetLiteral()
		{
			if (Type == DataType.Literal)
			{
				return (StringLiteral)Value;
			}
			return null;
		}

		public object GetComparisonValue()
		{
			// Pages compare by id in both forms: a pair yields its Guid here, and a bare Guid is
			// returned as Value below. Images compare by title.
			if (Type == DataType.Page && Value is ValueTypes.ValuePair<Guid, string> page)
			{
				return page.First;
			}
			if (Type == DataType.Image)
			{
				return ((ValueTypes.ValuePair<SOWk.CacheableImageSource, string>)Value).Second;
			}
			return Value;
		}

		public bool IsEmpty()
		{
			if (Type == DataType.Text)
			{
				// Only Text can count as empty, and only when it is null or "": SetText("") gives
				// true, while a Page holding Guid.Empty gives false.
				return string.IsNullOrEmpty(Value as string);
			}
			return false;
		}

		public CellValue Copy()
		{
			CellValue result = default(CellValue);
			// A literal is rebuilt with its own copy of the scope, so the two values don't share
			// it; every other payload is passed back through SetValue. A payload that SetValue
			// ignores, such as Empty's null, yields default(CellValue) rather than Empty.
			StringLiteral stringLiteral = Value as StringLiteral;
			if (stringLiteral != null)
			{
				var gOad = stringLiteral.Vmsi();
				string rawValue = stringLiteral.RawValue;
				lyIT.IyIH scope = stringLiteral.Scope;
				lyIT.IyIH scopeCopy;
				if (scope == null)
				{
					scopeCopy = null;
				}
				else
				{
					scopeCopy = scope.Copy();
				}
				result.SetLiteral(new StringLiteral(gOad, rawValue, scopeCopy, stringLiteral.RepeaterScope, stringLiteral.TargetRepeaterScope));
			}
			else
			{
				result.SetValue(Value);
			}
			return result;
		}
	}
}
