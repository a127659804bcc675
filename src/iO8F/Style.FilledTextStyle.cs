/*
 * Builds a text style from font, color, spacing and paragraph settings, either by filling every
 * field from a property bundle or by merging that bundle into an existing style. With an old style
 * given, each field is written only when the bundle's value differs from the old one or the old
 * style marks that field as indeterminate, so settled values are kept. Paragraph fields go through
 * ApplyParagraphProperties, which the text method calls only when no old style is given. BFr8
 * resolves defaults from this class first, and FL0X passes one created entry per supported
 * property to OO4b.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using QuaratiaRP;
using Quaratia;
using System.Drawing;
using Utilities.Numerics;
using CO4U;

using ListOfPName = System.Collections.Generic.List<Quaratia.Constants.PName>;
using DictOfPNameObject = System.Collections.Generic.Dictionary<Quaratia.Constants.PName, object>;

namespace iO8F
{
	public class FilledTextStyle : UO8i.zO8b
	{
		/// <summary>
		/// Hides the base list; FL0X walks it in this order, so it fixes which properties get an
		/// entry and in what sequence.
		/// </summary>
		public new static readonly ListOfPName SupportedProperties =
			new ListOfPName
			{
				PName.FONT_NAME,
				PName.FONT_SIZE,
				PName.FONT_WEIGHT,
				PName.FONT_STYLE,
				PName.FONT_STRETCH,
				PName.UNDERLINE,
				PName.FORE_GROUND_FILL,
				PName.HORIZONTAL_ALIGNMENT,
				PName.LINE_SPACING,
				PName.BULLETED_LIST,
				PName.CHARACTER_SPACING,
				PName.TEXT_BASELINE,
				PName.LETTER_CASE,
				PName.STRIKETHROUGH
			};

		/// <summary>
		/// Horizontal alignment (Near) is the only default held here; every other property is
		/// answered by the base lookup in BFr8.
		/// </summary>
		public new static readonly DictOfPNameObject DefaultProperties =
			new DictOfPNameObject
			{
				{ PName.HORIZONTAL_ALIGNMENT,AxStringAlignment.Near }
			};

		/// <summary>
		/// Gets the default FilledTextStyle.
		/// </summary>
		public override gO41 DefaultStyle => Default;

		/// <summary>
		/// Shared instance marked as default, returned through DefaultStyle.
		/// </summary>
		public static readonly FilledTextStyle Default =
			new FilledTextStyle("default", true);

		protected override object BFr8(PName property)
		{
			// Entries in this class's dictionary win over the base, so alignment resolves to Near
			// even if the base would give something else.
			if (DefaultProperties.ContainsKey(property))
			{
				return DefaultProperties[property];
			}
			return base.BFr8(property);
		}

		public override void FL0X()
		{
			// Only when JO8c is set does anything get passed to OO4b; otherwise the method does
			// nothing.
			if (JO8c)
			{
				foreach (PName property in SupportedProperties)
				{
					// Concatenating with an empty string turns a null Name into an empty string
					// instead of null.
					object description = "" + Name;
					OO4b(tA1v.lA1f.Create(property, BFr8(property), description));
				}
			}
		}

		public FilledTextStyle(string name, bool isDefault = false)
			: base(null, name, isDefault)
		{
		}
		/// <summary>
		/// Applies the bundle with no old style, so every field is set, paragraph fields included.
		/// </summary>
		public FilledTextStyle(Y1ko.g1kh styleProps, string name)
			: base(null, name)
		{
			ApplyTextProperties(styleProps);
		}

		public void ApplyTextProperties(Y1ko.g1kh styleProps, gAg0.QAge oldStyle = null)
		{
			if (oldStyle != null)
			{
				// Capabilities are taken over from the old style before any field is compared or
				// written.
				this.Capabilities = oldStyle.Capabilities;
			}

			#region Font Family

			if (oldStyle == null)
			{
				this.FontName = styleProps.Family;
			}

			else if (styleProps.Family != oldStyle.FontName || oldStyle.QAg7().Indeterminate)
			{
				this.FontName = styleProps.Family;
			}

			#endregion

			#region Font Size

			// Sizes are compared with a tolerance of 0.00001, so 12 against 12.000005 counts as
			// unchanged and is skipped unless the old size is indeterminate.
			if (oldStyle == null)
			{
				this.FontSize = styleProps.Size;
			}

			else if (!(global::Utilities.Numerics.NumericExtensions.IsNear(styleProps.Size, oldStyle.FontSize, 0.00001)) || oldStyle.hANF().Indeterminate)
			{
				this.FontSize = styleProps.Size;
			}

			#endregion

			#region FontWeight  & Style
			if (oldStyle == null)
			{
				this.FontWeight = styleProps.Weight;
				this.FontStyle = styleProps.Style;
			}
			else
			{
				if (styleProps.Weight != oldStyle.FontWeight || oldStyle.JANU().Indeterminate)
				{
					this.FontWeight = styleProps.Weight;
				}
				if (styleProps.Style != oldStyle.FontStyle || oldStyle.IANA().Indeterminate)
				{
					this.FontStyle = styleProps.Style;
				}
			}

			#endregion

			#region Stretch

			if (oldStyle == null)
			{
				this.FontStretch = styleProps.Stretch;
			}

			else if (styleProps.Stretch != oldStyle.FontStretch || oldStyle.jANq().Indeterminate)
			{
				this.FontStretch = styleProps.Stretch;
			}

			#endregion

			#region Underline

			if (oldStyle == null)
			{
				this.Underline = styleProps.Underline;
			}
			else if (styleProps.Underline != oldStyle.Underline || oldStyle.nANb().Indeterminate)
			{
				this.Underline = styleProps.Underline;
			}

			#endregion

			#region Foreground

			// The color is compared with the old fill's Color but stored as a fill converted by
			// PAB2.
			if (oldStyle == null)
			{
				this.ForeGroundFill = styleProps.Color.PAB2();
			}
			else if (styleProps.Color != oldStyle.ForeGroundFill.Color || oldStyle.LANB().Indeterminate)
			{
				this.ForeGroundFill = styleProps.Color.PAB2();
			}

			#endregion

			#region Character Spacing

			// Uses the same 0.00001 tolerance as the font size.
			if (oldStyle == null)
			{
				this.CharacterSpacing = styleProps.CharacterSpacing;
			}
			else if (!(NumericExtensions.IsNear(styleProps.CharacterSpacing, oldStyle.CharacterSpacing, 0.00001)) || oldStyle.sAc9().Indeterminate)
			{
				this.CharacterSpacing = styleProps.CharacterSpacing;
			}

			#endregion

			#region Text Baseline

			if (oldStyle == null)
			{
				this.TextBaseline = styleProps.TextBaseline;
			}
			else if (styleProps.TextBaseline != oldStyle.TextBaseline || oldStyle.lAcT().Indeterminate)
			{
				this.TextBaseline = styleProps.TextBaseline;
			}

			#endregion

			#region StrikeThrough

			if (oldStyle == null)
			{
				this.Strikethrough = styleProps.Strikethrough;
			}

			else if (styleProps.Strikethrough != oldStyle.Strikethrough || oldStyle.xAcB().Indeterminate)
			{
				this.Strikethrough = styleProps.Strikethrough;
			}

			#endregion

			#region Paragraph

			// When merging into an old style, paragraph fields are left alone here; a caller must
			// call ApplyParagraphProperties with the old style to merge them.
			if (oldStyle == null)
			{
				ApplyParagraphProperties(styleProps.Paragraph);
			}

			#endregion
		}

		public void ApplyParagraphProperties(M1kH.V1k9 paragraphProperties, gAg0.QAge oldStyle = null)
		{
			if (oldStyle == null)
			{
				this.HorizontalAlignment = paragraphProperties.HorizontalAlignment;
				this.LineSpacing = paragraphProperties.LineSpacing;
				this.ListInfo = paragraphProperties.ListInfo;
			}
			else
			{
				// The merge path copies capabilities itself, since it can be called without
				// ApplyTextProperties.
				this.Capabilities = oldStyle.Capabilities;

				if (paragraphProperties.HorizontalAlignment != oldStyle.HorizontalAlignment || oldStyle.SANo().Indeterminate)
				{
					this.HorizontalAlignment = paragraphProperties.HorizontalAlignment;
				}

				if (paragraphProperties.LineSpacing != oldStyle.LineSpacing || oldStyle.uANC().Indeterminate)
				{
					this.LineSpacing = paragraphProperties.LineSpacing;
				}

				if (paragraphProperties.ListInfo != oldStyle.ListInfo || oldStyle.YAN6().Indeterminate)
				{
					this.ListInfo = paragraphProperties.ListInfo;
				}
			}
		}

	}
}
