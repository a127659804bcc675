/*
 * Holds one tagged document value: a DataType kind plus a payload that is a string, a page Guid, a
 * Guid-and-name pair, an ImageAsset-and-name pair, or a StringLiteral. The constructors and ITA6
 * pick a setter by argument type, and each setter writes Type and Value together. The readers
 * return the payload by kind, or an empty string, Guid.Empty, ImageAsset.Empty or null when the
 * kind differs.
 */
namespace NJk
{
	using Quaratia.DocumentModel;
	using Quaratia.DocumentModel.Expressions;
	using BmV;
	using JJr;
	using oP8;
	using System;

	public struct BJN
	{
		/// <summary>
		/// Sentinel with Type cast from -1 and a null Value, built in the static constructor.
		/// </summary>
		public static readonly BJN CTjm;

		private DataType type;

		private object value;

		public DataType Type
		{
			readonly get => type;
			private set => type = value;
		}

		public string jTjT() => RJI.oTAZ(Type);

		public object Value
		{
			readonly get => value;
			private set => this.value = value;
		}

		static BJN()
		{
			VxDz.txDm.oWct5B();

			var empty = default(BJN);
			empty.Type = (DataType)(-1);
			empty.Value = null;
			CTjm = empty;

			UJo.BJY.uTL2 = new BJN("");
		}

		public BJN(string text)
		{
			// A struct constructor must assign every field before it can call an instance method,
			// so the struct is zeroed before qTAr runs.
			this = default;

			VxDz.txDm.oWct5B();
			qTAr(text);
		}

		public BJN(Guid pageId)
		{
			VxDz.txDm.oWct5B();
			this = default;
			nTAp(pageId);
		}

		public BJN(Guid pageId, string name)
		{
			this = default;

			VxDz.txDm.oWct5B();
			nTAX(pageId, name);
		}

		public BJN(ImageAsset image, string name)
		{
			VxDz.txDm.oWct5B();
			this = default;
			NTAA(image, name);
		}

		public BJN(StringLiteral stringLiteral)
		{
			this = default;

			VxDz.txDm.oWct5B();
			rTAj(stringLiteral);
		}

		public void ITA6(object item)
		{
			// Null, or any type not listed here, matches no branch and leaves Type and Value
			// unchanged.
			if (!(item is string text))
			{
				if (!(item is StringLiteral literal))
				{
					if (item is ValueTypes.ValuePair<ImageAsset, string> imagePair)
					{
						NTAA(imagePair.First, imagePair.Second);
					}
					else if (item is ValueTypes.ValuePair<Guid, string> pagePair)
					{
						nTAX(pagePair.First, pagePair.Second);
					}
					else if (item is Guid pageId)
					{
						nTAp(pageId);
					}
				}
				else
				{
					rTAj(literal);
				}
			}
			else
			{
				qTAr(text);
			}
		}

		public void qTAr(string text)
		{
			Type = DataType.Text;
			Value = text;
		}

		public void nTAp(Guid pageId)
		{
			Type = DataType.Page;
			Value = pageId;
		}

		/// <summary>
		/// A page is stored either as a bare Guid (nTAp) or as a Guid-and-name pair, so the page
		/// readers below check both shapes.
		/// </summary>
		public void nTAX(Guid pageId, string name)
		{
			Type = DataType.Page;
			Value = new ValueTypes.ValuePair<Guid, string>(pageId, name);
		}

		public void NTAA(ImageAsset image, string name)
		{
			Type = DataType.Image;
			Value = new ValueTypes.ValuePair<ImageAsset, string>(image, name);
		}

		public void rTAj(StringLiteral literal)
		{
			Type = DataType.Literal;
			Value = literal;
		}

		public string PTAL()
		{
			if (Type == DataType.Literal) return ((StringLiteral)Value).LiteralTextValue;
			if (Type == DataType.Text) return (string)Value;
			// A page set with a bare Guid has no name, so it yields "" here.
			if (Type == DataType.Page)
			{
				var value = Value;
				string key2;
				if (value is ValueTypes.ValuePair<Guid, string> pair2)
				{
					key2 = pair2.Second;
				}
				else
				{
					key2 = "";
				}
				return key2;
			}
			if (Type == DataType.Image) return ((ValueTypes.ValuePair<ImageAsset, string>)Value).Second;
			return "";
		}

		public Guid cTAz()
		{
			Guid result;
			if (Type == DataType.Page)
			{
				if (Value is ValueTypes.ValuePair<Guid, string> pair2)
					result = pair2.First;
				else if (Value is Guid key2)
					result = key2;
				else result = Guid.Empty;
			}
			else result = Guid.Empty;
			return result;
		}

		public ImageAsset aTjw() => Type == DataType.Image ? ((ValueTypes.ValuePair<ImageAsset, string>)Value).First : ImageAsset.Empty;

		/// <summary>Only text can be empty, and both null and "" count as empty.</summary>
		public bool IsEmpty() => Type == DataType.Text && string.IsNullOrEmpty(Value as string);

		public StringLiteral gTjt() => Type == DataType.Literal ? (StringLiteral)Value : null;

		/// <summary>
		/// Returns the Guid for either page shape, the name rather than the asset for images, and
		/// the stored object for every other kind.
		/// </summary>
		public object BTjh()
		{
			object result;
			if (Type == DataType.Page)
			{
				if (Value is ValueTypes.ValuePair<Guid, string> pair2)
					result = pair2.First;
				else result = Value;
			}
			else if (Type == DataType.Image)
				result = ((ValueTypes.ValuePair<ImageAsset, string>)Value).Second;
			else result = Value;
			return result;
		}

	}

}
