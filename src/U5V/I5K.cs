/*
 * A single run of text with its own formatting: font family, size, weight, style, stretch,
 * underline, strikethrough, color, character spacing and baseline. Setting Filter caches that
 * style's override values, and ValueAsObject then reports null for any of six formatting
 * properties that match their override. OFYx copies from another conduit only the values that
 * conduit reports as non-null, so only differences are taken over. Equality, Combine and the
 * size-stepping helpers all work on the same set of fields, and Filter is not part of equality,
 * cloning or persistence.
 */
namespace U5V
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using Quaratia.Constants;
	using Quaratia.Platform;
	using arNh;
	using fraD;
	using GrVi;
	using Gryj;
	using hOX;
	using hUM;
	using KrrO;
	using Quaratia.Model.Style;
	using NrKX;
	using MathUtilities;
	using orKY;
	using QFF;
	using qrr0;
	using Trex;
	using vrr2;
	using yF7;
	using zFC;
	using AEI = ElI.PersistMap;
	using K0 = dryh.Vryk;
	using DrD = XrKJ.WrKo;

	public class I5K : InlineElement, yF1, kF5, BrrQ
	{
		private string family = CrKf.DefaultFamily;
		private double size = 9.75;
		private int weight = 400;
		private AxFontStyle style;
		private int stretch = 5;
		private bool underline;
		private bool strikethrough;
		private DrD color = DrD.Black;
		private double characterSpacing;
		private Baseline textBaseline;
		/// <summary>
		/// These six override caches are set only by the Filter setter and are null while no filter
		/// is assigned.
		/// </summary>
		private GreV<double> sizeOverride;
		private GreV<bool> underlineOverride;
		private GreV<drVX> colorOverride;
		private GreV<bool> strikethroughOverride;
		private GreV<double> characterSpacingOverride;
		private GreV<Baseline> baselineOverride;
		private ObjectStyle filter;

		/// <summary>
		/// Text is set before the conduit's values are copied, and OFYx throws if IsReadOnly() is
		/// true.
		/// </summary>
		public I5K(string _Text = "", BrrQ Conduit = null)
		{
			Text = _Text;
			if (Conduit != null)
			{
				OFYx(Conduit);
			}
		}

		/// <summary>
		/// Font family
		/// </summary>
		public string Family
		{
			get => family;
			set => family = value;
		}

		/// <summary>
		/// Font size in points
		/// </summary>
		public double Size
		{
			get => size;
			set => size = value;
		}

		/// <summary>
		/// Font weight
		/// </summary>
		public int Weight
		{
			get => weight;
			set => weight = value;
		}

		/// <summary>
		/// Font style
		/// </summary>
		public AxFontStyle Style
		{
			get => style;
			set => style = value;
		}

		/// <summary>
		/// Font stretch
		/// </summary>
		public int Stretch
		{
			get => stretch;
			set => stretch = value;
		}

		/// <summary>
		/// Determines whether text is underlined
		/// </summary>
		public bool Underline
		{
			get => underline;
			set => underline = value;
		}

		/// <summary>
		/// Determines whether text is striked through
		/// </summary>
		public bool Strikethrough
		{
			get => strikethrough;
			set => strikethrough = value;
		}

		/// <summary>
		/// Color
		/// </summary>
		public DrD Color
		{
			get => color;
			set => color = value;
		}

		/// <summary>
		/// Character spacing
		/// </summary>
		public double CharacterSpacing
		{
			get => characterSpacing;
			set => characterSpacing = value;
		}

		/// <summary>
		/// Text baseline
		/// </summary>
		public Baseline TextBaseline
		{
			get => textBaseline;
			set => textBaseline = value;
		}

		/// <summary>
		/// Property value override filter
		/// </summary>
		public ObjectStyle Filter
		{
			get => filter;
			// Each cast is explicit, so an entry of a different GreV type throws
			// InvalidCastException, while a null entry is stored as null.
			set
			{
				filter = value;
				if (filter != null)
				{
					sizeOverride = (GreV<double>)value.dnlF(PName.FONT_SIZE, true);
					underlineOverride = (GreV<bool>)value.dnlF(PName.UNDERLINE, true);
					colorOverride = (GreV<drVX>)value.dnlF(PName.FORE_GROUND_FILL, true);
					strikethroughOverride = (GreV<bool>)value.dnlF(PName.STRIKETHROUGH, true);
					characterSpacingOverride = (GreV<double>)value.dnlF(PName.CHARACTER_SPACING, true);
					baselineOverride = (GreV<Baseline>)value.dnlF(PName.TEXT_BASELINE, true);
				}
				else
				{
					// Clearing the caches keeps ValueAsObject from comparing against overrides
					// left by an earlier filter.
					sizeOverride = null;
					underlineOverride = null;
					colorOverride = null;
					strikethroughOverride = null;
					characterSpacingOverride = null;
					baselineOverride = null;
				}
			}
		}

		/// <summary>
		/// Both accessors throw, so callers must not treat this element as a container of inlines.
		/// </summary>
		public override List<InlineElement> Inlines
		{
			get
			{
				throw new InvalidOperationException(xraI.qESJ(366356));
			}
			protected set
			{
				throw new InvalidOperationException(xraI.qESJ(366356));
			}
		}

		/// <summary>
		/// True when there is no filter or when any of the four font entries fails wrrC.Sn5A
		/// against this run's value; false only when all four pass.
		/// </summary>
		public bool MustGenerateTypeface
		{
			get
			{
				if (Filter == null)
				{
					return true;
				}
				if (!wrrC.Sn5A<string>(Filter.FontNameEntry(), Family))
				{
					return true;
				}
				if (!wrrC.Sn5A<int>(Filter.FontWeightEntry(), Weight))
				{
					return true;
				}
				if (!wrrC.Sn5A<AxFontStyle>(Filter.FontStyleEntry(), Style))
				{
					return true;
				}
				return !wrrC.Sn5A<int>(Filter.FontStretchEntry(), Stretch);
			}
		}

		/// <summary>
		/// The getter builds a new CrKf on every call and applies Filter through lnPO. The setter
		/// copies back only family, weight, style and stretch.
		/// </summary>
		public CrKf Typeface
		{
			get
			{
				CrKf result = new CrKf(Family, Weight, Style, Stretch, 0d);
				if (Filter != null)
				{
					result.lnPO(Filter);
				}
				return result;
			}
			set
			{
				Family = value.Family;
				Weight = value.Weight;
				Style = value.Style;
				Stretch = value.Stretch;
			}
		}

		public CrKf TypefaceForRender => Typeface;

		/// <summary>
		/// For a formatting property this returns null when the cached override passes wrrC.Kn5y
		/// and equals the run's value. For example, a size of 12 against an override of 12.000001
		/// is within 1E-05 and gives null. Paragraph properties come from Paragraph, and unknown
		/// properties give null.
		/// </summary>
		public object ValueAsObject(PName prop)
		{
			switch (prop)
			{
				case PName.FONT_SIZE:
					if (wrrC.Kn5y(sizeOverride) && MathExtensions.IsClose(sizeOverride.Value, Size, 1E-05))
					{
						return null;
					}
					return Size;
				case PName.UNDERLINE:
					if (wrrC.Kn5y(underlineOverride) && underlineOverride.Value == Underline)
					{
						return null;
					}
					return Underline;
				case PName.FORE_GROUND_FILL:
					// The double negation means null is returned when the override color equals
					// Color.
					if (wrrC.Kn5y(colorOverride) && !(colorOverride.Value.Color != Color))
					{
						return null;
					}
					// OFYx casts a FORE_GROUND_FILL value to drVX, so this converted value, and
					// not the raw DrD, is what conduits exchange.
					return Color.unQY();
				case PName.CHARACTER_SPACING:
					if (wrrC.Kn5y(characterSpacingOverride) && characterSpacingOverride.Value == CharacterSpacing)
					{
						return null;
					}
					return CharacterSpacing;
				case PName.TEXT_BASELINE:
					if (wrrC.Kn5y(baselineOverride) && baselineOverride.Value == TextBaseline)
					{
						return null;
					}
					return TextBaseline;
				case PName.STRIKETHROUGH:
					if (wrrC.Kn5y(strikethroughOverride) && strikethroughOverride.Value == Strikethrough)
					{
						return null;
					}
					return Strikethrough;
				case PName.HORIZONTAL_ALIGNMENT:
					return Paragraph.HorizontalAlignment;
				case PName.LINE_SPACING:
					return Paragraph.LineSpacing;
				case PName.LIST_INFO:
					return Paragraph.ListInfo;
				default:
					return null;
			}
		}

		/// <summary>
		/// Takes over every value the given conduit defines.
		/// </summary>
		/// <param name="Conduit">The conduit to receive values from</param>
		public override void OFYx(BrrQ Conduit)
		{
			if (IsReadOnly())
			{
				throw new Exception(xraI.qESJ(366020));
			}
			// Each of the four typeface fields is copied only when its matching check on the
			// conduit's typeface passes.
			CrKf conduitTypeface = Conduit.TypefaceForRender;
			if (conduitTypeface.rnPA())
			{
				Family = conduitTypeface.Family;
			}
			if (conduitTypeface.WnPK())
			{
				Weight = conduitTypeface.Weight;
			}
			if (conduitTypeface.qnPT())
			{
				Style = conduitTypeface.Style;
			}
			if (conduitTypeface.RnPP())
			{
				Stretch = conduitTypeface.Stretch;
			}
			// A null value means "not set here" and leaves the current value in place. The casts
			// expect the boxed types that ValueAsObject produces.
			object fontSize = Conduit.ValueAsObject(PName.FONT_SIZE);
			if (fontSize != null)
			{
				Size = (double)fontSize;
			}
			object underlineValue = Conduit.ValueAsObject(PName.UNDERLINE);
			if (underlineValue != null)
			{
				Underline = (bool)underlineValue;
			}
			object fill = Conduit.ValueAsObject(PName.FORE_GROUND_FILL);
			if (fill != null)
			{
				Color = ((drVX)fill).Color;
			}
			object spacing = Conduit.ValueAsObject(PName.CHARACTER_SPACING);
			if (spacing != null)
			{
				CharacterSpacing = (double)spacing;
			}
			object baseline = Conduit.ValueAsObject(PName.TEXT_BASELINE);
			if (baseline != null)
			{
				TextBaseline = (Baseline)baseline;
			}
			object strike = Conduit.ValueAsObject(PName.STRIKETHROUGH);
			if (strike != null)
			{
				Strikethrough = (bool)strike;
			}
		}

		/// <summary>
		/// This does nothing unless sryw.unYK accepts the source. A family that fails DrKi.VnW0 is
		/// replaced by the source's value and written back through UnPy. The color is then always
		/// adjusted by the source's saturation.
		/// </summary>
		public void Sqej(Orr7 source)
		{
			if (!sryw.unYK(source))
			{
				return;
			}
			CrKf typeface = Typeface;
			if (!DrKi.VnW0(typeface.Family))
			{
				typeface.Family = source.Pn52().Value;
				Typeface = typeface.UnPy();
			}
			DrD currentColor = Color;
			Color = currentColor.hnQI(sryw.ColorSaturation(source));
		}

		/// <summary>
		/// Two nulls are equal, and a null is never equal to a non-null run.
		/// </summary>
		public static bool operator ==(I5K a, I5K b)
		{
			if ((object)a != null)
			{
				return a.eqe7(b);
			}
			return (object)b == null;
		}

		public static bool operator !=(I5K a, I5K b)
		{
			return !(a == b);
		}

		public override bool Equals(object a)
		{
			return eqe7(a as I5K);
		}

		public override bool Equals(InlineElement a, bool b = false)
		{
			return eqe7(a as I5K);
		}

		/// <summary>
		/// The text is compared first, so runs with the same formatting but different text are
		/// unequal.
		/// </summary>
		public bool eqe7(I5K a)
		{
			if ((object)a == null)
			{
				return false;
			}
			if (!Text.Equals(a.Text))
			{
				return false;
			}
			return tqeG(a);
		}

		/// <summary>
		/// All ten formatting values are compared exactly, with no tolerance on Size or
		/// CharacterSpacing, and Filter is ignored.
		/// </summary>
		public bool tqeG(I5K a)
		{
			if (Family != a.Family)
			{
				return false;
			}
			if (Size != a.Size)
			{
				return false;
			}
			if (Weight != a.Weight)
			{
				return false;
			}
			if (Style != a.Style)
			{
				return false;
			}
			if (Stretch != a.Stretch)
			{
				return false;
			}
			if (Underline != a.Underline)
			{
				return false;
			}
			if (!(Color == a.Color))
			{
				return false;
			}
			if (TextBaseline != a.TextBaseline)
			{
				return false;
			}
			if (CharacterSpacing != a.CharacterSpacing)
			{
				return false;
			}
			return Strikethrough == a.Strikethrough;
		}

		/// <summary>
		/// This run is changed in place: for equally formatted runs, "ab" combined with "cd" leaves
		/// "abcd" here. It returns false and changes nothing otherwise.
		/// </summary>
		public override bool Combine(kF5 inline)
		{
			I5K a = inline as I5K;
			if ((object)a == null)
			{
				return false;
			}
			if (!tqeG(a))
			{
				return false;
			}
			Text = Text + a.Text;
			return true;
		}

		/// <summary>
		/// Hashing by text alone agrees with equality, because equal runs always have equal text.
		/// </summary>
		public override int GetHashCode()
		{
			return Text.GetHashCode();
		}

		/// <summary>
		/// Builds the persisted form: a type tag, then the text and every formatting value. Style
		/// and TextBaseline are stored as ints, and Size and Color pass through erNk helpers.
		/// </summary>
		public AEI HFZQ()
		{
			AEI aEI = new AEI();
			aEI.Add(xraI.qESJ(95924), (K0)xraI.qESJ(366434));
			aEI.Add(xraI.qESJ(79806), (K0)Text);
			aEI.Add(xraI.qESJ(366494), (K0)Family);
			aEI.Add(xraI.qESJ(62940), (K0)erNk.bndG(Size));
			aEI.Add(xraI.qESJ(366510), (K0)Weight);
			aEI.Add(xraI.qESJ(35428), (K0)(int)Style);
			aEI.Add(xraI.qESJ(366526), (K0)Stretch);
			aEI.Add(xraI.qESJ(56528), (K0)Underline);
			aEI.Add(xraI.qESJ(139294), (K0)erNk.GndU(Color));
			aEI.Add(xraI.qESJ(56550), (K0)(int)TextBaseline);
			aEI.Add(xraI.qESJ(55938), (K0)CharacterSpacing);
			aEI.Add(xraI.qESJ(56026), (K0)Strikethrough);
			return aEI;
		}

		/// <summary>
		/// The Typeface getter applies Filter before the flags are set, so whatever lnPO changes is
		/// also written back into the four font fields.
		/// </summary>
		public void HqeO(bool Bold, bool Italic)
		{
			CrKf typeface = Typeface;
			typeface.Bold = Bold;
			typeface.Italic = Italic;
			Typeface = typeface;
		}

		public override object Clone()
		{
			return CopyWithText(Text);
		}

		/// <summary>
		/// The copy takes the text and ten formatting values but not Filter, so it starts with no
		/// overrides.
		/// </summary>
		private object CopyWithText(string Text)
		{
			I5K result = new I5K(Text)
			{
				Family = Family,
				Size = Size,
				Weight = Weight,
				Style = Style,
				Stretch = Stretch,
				Underline = Underline,
				Color = Color,
				CharacterSpacing = CharacterSpacing,
				TextBaseline = TextBaseline,
				Strikethrough = Strikethrough
			};
			return result;
		}

		/// <summary>
		/// The parameterless ToUpper and ToLower use the current culture, so the result can differ
		/// between cultures.
		/// </summary>
		internal override InlineElement UFkY(bool toUpper)
		{
			string Text;
			if (toUpper)
			{
				Text = this.Text.ToUpper();
			}
			else
			{
				Text = this.Text.ToLower();
			}
			return (InlineElement)CopyWithText(Text);
		}

		/// <summary>
		/// A text run yields itself as its only run.
		/// </summary>
		public override IEnumerable<I5K> OFkl()
		{
			yield return this;
		}

		public override I5K SFk9()
		{
			return this;
		}

		public override I5K sFkB()
		{
			return this;
		}

		public override int Length => Text.Length;

		public override bool IsEmpty()
		{
			return Text.Length == 0;
		}

		public override void HFkr(StringBuilder sb)
		{
			sb.Append(Text);
		}

		/// <summary>
		/// Drops the first chars characters. Substring throws ArgumentOutOfRangeException if chars
		/// is negative or larger than Length.
		/// </summary>
		public override void MFkK(int chars)
		{
			Text = Text.Substring(chars);
		}

		/// <summary>
		/// Keeps the first Length - chars characters, with the same range rule as MFkK.
		/// </summary>
		public override void AFk3(int chars)
		{
			Text = Text.Substring(0, Length - chars);
		}

		public void Sqeg(bool toBigger)
		{
			// The new size is clamped to TOf.TqDQ when growing and to TOf.hqDU when shrinking.
			Size = toBigger ? Math.Min(NextLargerSize(Size), TOf.TqDQ) : Math.Max(NextSmallerSize(Size), TOf.hqDU);
		}

		/// <summary>
		/// Works in pixels. At 20 px the step is 2, so 22 px is truncated to a multiple of 2 and
		/// then converted back to points.
		/// </summary>
		private static double NextLargerSize(double currentPtValue)
		{
			var num = MathExtensions.PointsToPixels(currentPtValue);
			var num2 = SizeStep(num);
			var num3 = num + num2;
			return MathExtensions.PixelsToPoints(MathExtensions.TruncateToMultiple(num3, num2));
		}

		/// <summary>
		/// If the value is already a multiple of the step, one step is subtracted so the size still
		/// changes. At 20 px with a step of 2, when truncation returns 20, the result is 18.
		/// </summary>
		private static double NextSmallerSize(double currentPtValue)
		{
			double pxValue = MathExtensions.PointsToPixels(currentPtValue);
			double step = SizeStep(pxValue);
			double result = MathExtensions.TruncateToMultiple(pxValue, step);
			if (result == pxValue)
			{
				result -= step;
			}
			return MathExtensions.PixelsToPoints(result);
		}

		/// <summary>
		/// On screen, sizes below 14 px step by 1, sizes from 14 px up to just below 32 px step by
		/// 2, and larger sizes step by 4. The printing branch puts the boundaries on the other
		/// side, so 14 px steps by 1 there.
		/// </summary>
		private static double SizeStep(double px, bool Printing = false)
		{
			if (Printing)
			{
				if (px > 32.0)
				{
					return 4.0;
				}
				if (px > 14.0)
				{
					return 2.0;
				}
				return 1.0;
			}
			if (px < 14.0)
			{
				return 1.0;
			}
			if (px < 32.0)
			{
				return 2.0;
			}
			return 4.0;
		}

		/// <summary>
		/// Fills the nine slots of the format string returned by xraI.qESJ. Text, Underline and
		/// Color are first passed through helper conversions.
		/// </summary>
		public override string ToString()
		{
			var streamp = xraI.qESJ(366544);
			var obj = new object[9];
			Type type = GetType();

			obj[0] = type.Name;
			obj[1] = aUs.K2qN(Text);
			obj[2] = Family;
			obj[3] = Size;
			obj[4] = Weight;
			obj[5] = Style;
			obj[6] = Stretch;
			obj[7] = aUs.l2q8(Underline);
			obj[8] = Color.jnQF();
			return string.Format(streamp, obj);
		}
	}
}
