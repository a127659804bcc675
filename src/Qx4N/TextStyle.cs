/*
 * Holds one set of text formatting values, from font and color through decorations, spacing,
 * alignment, list style and baseline. Each value is read and written through a plain accessor that
 * stores it as given. Instances start from the constructor defaults and are copied either whole
 * through Clone or field by field onto an existing object through CopyTo.
 */
using Quaratia.Platform;
using TextLists;
using nxAg;
using txLv;
using VxDz;
using xxAk;
using Shared.Numerics;
using DirectWrite = SharpDX.DirectWrite;

namespace Qx4N
{
	public class TextStyle
	{
		private string fontFamily;

		private double fontSize;

		private DirectWrite.FontWeight fontWeight;

		private DirectWrite.FontStretch fontStretch;

		private DirectWrite.FontStyle fontStyle;

		private NxAU color;

		/// <summary>
		/// Typed as object, so any value, including null, can be stored here.
		/// </summary>
		private object hyperlink;

		private bool underline;

		private bool strikethrough;

		private double characterSpacing;

		private DirectWrite.TextAlignment horizontalAlignment;

		private double lineSpacing;

		private global::TextLists.TextListStyle listInfo;

		private Baseline textBaseline;

		public string GetFontFamily()
		{
			return fontFamily;
		}

		public void SetFontFamily(string a)
		{
			fontFamily = a;
		}

		public double FontSize
		{
			get
			{
				return fontSize;
			}
			set
			{
				fontSize = value;
			}
		}

		public DirectWrite.FontWeight FontWeight
		{
			get
			{
				return fontWeight;
			}
			set
			{
				fontWeight = value;
			}
		}

		public DirectWrite.FontStretch FontStretch
		{
			get
			{
				return fontStretch;
			}
			set
			{
				fontStretch = value;
			}
		}

		public DirectWrite.FontStyle FontStyle
		{
			get
			{
				return fontStyle;
			}
			set
			{
				fontStyle = value;
			}
		}

		public NxAU Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		public object Hyperlink
		{
			get
			{
				return hyperlink;
			}
			set
			{
				hyperlink = value;
			}
		}

		public bool GetUnderline()
		{
			return underline;
		}

		public void SetUnderline(bool a)
		{
			underline = a;
		}

		public bool GetStrikethrough()
		{
			return strikethrough;
		}

		public void SetStrikethrough(bool a)
		{
			strikethrough = a;
		}

		public double CharacterSpacing
		{
			get
			{
				return characterSpacing;
			}
			set
			{
				characterSpacing = value;
			}
		}

		public DirectWrite.TextAlignment HorizontalAlignment
		{
			get
			{
				return horizontalAlignment;
			}
			set
			{
				horizontalAlignment = value;
			}
		}

		public double LineSpacing
		{
			get
			{
				return lineSpacing;
			}
			set
			{
				lineSpacing = value;
			}
		}

		public global::TextLists.TextListStyle ListInfo
		{
			get
			{
				return listInfo;
			}
			set
			{
				listInfo = value;
			}
		}

		public Baseline TextBaseline
		{
			get
			{
				return textBaseline;
			}
			set
			{
				textBaseline = value;
			}
		}

		/// <summary>
		/// MemberwiseClone makes a shallow copy: reference-typed fields such as ListInfo and
		/// Hyperlink end up shared between the original and the clone, while numbers, flags and
		/// enums are copied by value.
		/// </summary>
		public TextStyle Clone()
		{
			return (TextStyle)MemberwiseClone();
		}

		/// <summary>
		/// The target must not be null, or the first call throws before anything is copied; each
		/// value goes through the target's public setters in the order listed.
		/// </summary>
		public void CopyTo(TextStyle a)
		{
			a.SetFontFamily(GetFontFamily());
			a.FontSize = FontSize;
			a.FontWeight = FontWeight;
			a.FontStretch = FontStretch;
			a.FontStyle = FontStyle;
			a.Color = Color;
			a.Hyperlink = Hyperlink;
			a.SetUnderline(GetUnderline());
			a.SetStrikethrough(GetStrikethrough());
			a.CharacterSpacing = CharacterSpacing;
			a.HorizontalAlignment = HorizontalAlignment;
			a.LineSpacing = LineSpacing;
			a.TextBaseline = TextBaseline;
		}

		/// <summary>
		/// Fields not assigned below keep their type defaults: no underline or strikethrough, zero
		/// character and line spacing, a null hyperlink and list style, and the default values of
		/// the alignment and baseline types.
		/// </summary>
		public TextStyle()
		{
			txDm.oWct5B();
			fontFamily = dxAN.smfz;
			// The size is derived from 9.75 through NumberExtensions.PointsToPixels rather than stored directly.
			fontSize = NumberExtensions.PointsToPixels(9.75);
			fontWeight = DirectWrite.FontWeight.Normal;
			fontStretch = DirectWrite.FontStretch.Normal;
			fontStyle = FxL2.RBx4(AxFontStyle.Normal);
			color = NxAU.Black;
		}
	}
}
