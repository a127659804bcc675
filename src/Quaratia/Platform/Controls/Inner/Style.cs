/*
 * Style is a property holder for one visual style. Each attribute is a typed prop that the indexer
 * looks up by PName, and most convenience properties fall back to the shared DefaultInstance when
 * PropHelpers.Fm3h rejects this style's own prop. The four font props are combined into a Typeface
 * value, and the bold and italic props are folded into it for rendering or written back through
 * the Typeface setter. A base style is linked by id through the BASE_STYLE prop and resolved
 * against the style sheet. RecompileReferences caches a StyleInfo snapshot of the base style, so
 * CascadeChanges can re-point that link once the base style is gone or removed. The static
 * constructor fills CalculatedProps before it creates DefaultInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Collections;
using Quaratia.Constants;
using Quaratia.Data.Inner;
using Quaratia.DrawingOverlay;
using Quaratia.DrawingOverlay.Rendering;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Props.Inner;
using Quaratia.Platform.RichTextServices;
using Quaratia.Resources;
using AxRect = global::Geometry.Rect;
using TextUtil = global::MelsaVan.StringExtensions;
using AxColor = global::XrKJ.WrKo;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using yxda;
using PropHelpers = global::Jxxn.nxxf;
namespace Quaratia.Platform.Controls.Inner
{
	/// <summary>
	/// In the debugger, a style shows as its ToString text followed by its Id and LibraryName.
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("{ToString()} -ID:{Id} -Lib:{LibraryName}")]
	public class Style : Quaratia.Platform.Controls.Inner.GenericStyle, Quaratia.Platform.Controls.Inner.IPlatformStyle
	{
		/// <summary>
		/// Names of the props that ClearCalculatedProperties resets. The static constructor fills
		/// it once: StyleProperties.Common first, then the names added there, in that order.
		/// </summary>
		public static readonly OrderedSet<PName> CalculatedProps;
		/// <summary>
		/// Shared fallback style that every shortcut getter consults when this style's own prop is
		/// rejected. It is built once in the static constructor with isDefault true and Overrides
		/// set.
		/// </summary>
		public static readonly Style DefaultInstance;
		string libraryName;
		System.Guid libraryId;
		string legacyName;
		/// <summary>
		/// Snapshot of the resolved base style, taken by RecompileReferences. CascadeChanges uses
		/// it to find a matching replacement when the base style id no longer resolves.
		/// </summary>
		StyleInfo baseStyleInfo;
		/// <summary>
		/// These three pending colors are turned into fills by OnPropsLoaded, but only when they
		/// are non-null.
		/// </summary>
		AxColor pendingBorderColor;
		AxColor pendingFillColor;
		AxColor pendingForeGroundColor;
		/// <summary>
		/// CascadeChanges looks up a replacement base style by this name when no baseStyleInfo
		/// snapshot exists.
		/// </summary>
		protected string baseStyleName;
		public Style(Quaratia.Data.Inner.StagingProvider owner, string name, bool isDefault = false) : base(owner, name, isDefault)
		{
		}
		public Style(Quaratia.Data.Inner.StagingProvider owner, System.Guid id) : base(owner, id)
		{
		}
		/// <summary>
		/// Does nothing unless IsCalculated. Otherwise each name in CalculatedProps is overridden
		/// with its GenericStyle.DefaultValues entry, and each override is labelled with a resource
		/// string followed by this style's Name.
		/// </summary>
		public override void ClearCalculatedProperties()
		{
			if (!IsCalculated) return;
			foreach (var name in CalculatedProps)
			{
				OverrideProperty(Prop.Create(name, GenericStyle.DefaultValues[name], ResourceStrings.Get(418722) + Name));
			}
			// The loop above also covers IMAGE, BACK_IMAGE and IX_STYLES, so after it runs these
			// three are explicitly marked not overridden.
			ImageProp().Overridden = false;
			BackImageProp().Overridden = false;
			IxStylesProp().Overridden = false;
		}
		public override Quaratia.Platform.Controls.Inner.GenericStyle DefaultStyle { get { return DefaultInstance; } }
		public Quaratia.Constants.BaseStyleSheet StyleSheet { get { return Variables.StyleSheet; } }
		/// <summary>
		/// Delegates entirely to Variables.IsStoredInLibrary, so the answer depends on where the
		/// style is stored, not on any field of this class.
		/// </summary>
		public override bool IsLibraryOverride
		{
			get { return Variables.IsStoredInLibrary(); }
		}
		internal string LibraryName
		{
			get { return libraryName; }
			set { libraryName = value; }
		}
		internal System.Guid LibraryId
		{
			get { return libraryId; }
			set { libraryId = value; }
		}
		/// <summary>
		/// Wraps the other style and the optional master view in a StyleInfo and defers to the
		/// StyleInfo overload.
		/// </summary>
		public bool IsVariantOf(Quaratia.Platform.Controls.Inner.Style x, System.Nullable<System.Guid> masterView)
		{
			return IsVariantOf(new Quaratia.DrawingOverlay.Rendering.StyleInfo(x, masterView));
		}
		/// <summary>
		/// A matching Id wins outright. Otherwise the names must match. For a style that is not a
		/// library override, the library must also agree on id or name. For example, with the same
		/// Name and the same LibraryName but a different LibraryId, the result is still true.
		/// </summary>
		public bool IsVariantOf(Quaratia.DrawingOverlay.Rendering.StyleInfo styleInfo)
		{
			if (Id == styleInfo.Id) return true;
			// Returns false only when both LibraryId and LibraryName differ; a match on either one
			// is enough to fall through to the name test.
			if (!IsLibraryOverride && LibraryId != styleInfo.LibraryId && LibraryName != styleInfo.LibraryName) return false;
			return Name == styleInfo.Name;
		}
		/// <summary>
		/// A null first argument matches only a null second argument. Otherwise both arguments are
		/// cast to Style, so any other type throws InvalidCastException. The variant check runs
		/// before the prop-by-prop comparison.
		/// </summary>
		public static bool AreEquivalent(object a, object b)
		{
			if (a == null) return b == null;
			if (!((Style)a).IsVariantOf((Style)b, null)) return false;
			return ((GenericStyle)a).HasEqualProps((IPropHolder)b);
		}
		/// <summary>
		/// The name argument is cast to string, so it must be a string or null. Props are attached
		/// only when the sequence is non-null, and Capabilities is set after they are attached.
		/// </summary>
		public static Quaratia.Platform.Controls.Inner.Style Create(System.Collections.Generic.IEnumerable<Quaratia.Platform.Props.Inner.Prop> props, object name, Quaratia.Data.Inner.StagingProvider owner = null, Quaratia.Platform.Controls.Capabilities capabilities = Capabilities.All)
		{
			var a = new Quaratia.Platform.Controls.Inner.Style(owner, (string)name);
			if (props != null) a.AttachProps(props, false, true);
			a.Capabilities = capabilities;
			return a;
		}
		/// <summary>
		/// Passes the current Props, Owner and Capabilities to Create. A null name keeps this
		/// style's Name.
		/// </summary>
		public Quaratia.Platform.Controls.Inner.Style Clone(string name)
		{
			return Style.Create(Props, name ?? Name, Owner, Capabilities);
		}
		public override string TypeName { get { return ResourceStrings.Get(307674); } }
		#region Shortcuts
		/// <summary>
		/// Returns null instead of the prop's value whenever PropHelpers.Fm3h rejects the prop.
		/// </summary>
		public object ValueAsObject(Quaratia.Constants.PName name)
		{
			return PropHelpers.Fm3h(this[name]) ? this[name].LCyV() : null;
		}
		/// <summary>
		/// Every accessor of this kind casts the indexer result to its typed prop. A prop stored
		/// under that name with a different runtime type throws InvalidCastException.
		/// </summary>
		public Cxdq<System.Guid> BaseStyleProp()
		{
			return (Cxdq<System.Guid>)this[PName.BASE_STYLE];
		}
		/// <summary>
		/// Name and size come from the raw prop values, without the DefaultInstance fallback.
		/// Typeface data is copied from TypefaceForRender, and underline counts only when the
		/// underline prop is overridden.
		/// </summary>
		public FontDescriptor Font
		{
			get { var a = new FontDescriptor(FontNameProp().Value, FontSizeProp().Value); a.CopyTypefaceDataFrom(TypefaceForRender); a.Underline = UnderlineProp().Overridden ? UnderlineProp().Value : false; return a; }
		}
		public Cxdq<string> FontNameProp()
		{
			return (Cxdq<string>)this[PName.FONT_NAME];
		}
		/// <summary>
		/// This getter pattern repeats for every shortcut property below. It returns the prop's
		/// value when PropHelpers.Fm3h accepts the prop, and DefaultInstance's property otherwise.
		/// The setter always writes the prop through SetProperty.
		/// </summary>
		public string FontName
		{
			get { if (PropHelpers.Fm3h(FontNameProp())) return FontNameProp().Value; return DefaultInstance.FontName; }
			set { SetProperty(Quaratia.Constants.PName.FONT_NAME, value); }
		}
		public Quaratia.DrawingOverlay.Rendering.Typeface Typeface
		{
			// The getter builds a fresh Typeface from the four font props on every call, so
			// changing the returned value does not touch the props until it is assigned back.
			get { return new Quaratia.DrawingOverlay.Rendering.Typeface(FontNameProp(), FontWeightProp(), FontStyleProp(), FontStretchProp()); }
			set
			{
				// All four writes happen inside one BeginPropertyOverriding scope.
				using (BeginPropertyOverriding())
				{
					// Each component is written, with its explicit flag, only when the typeface
					// marks it overridden. Otherwise the matching prop is cleared, so assigning a
					// Typeface whose family is not overridden removes FONT_NAME.
					if (value.FamilyOverridden) SetProperty(Quaratia.Constants.PName.FONT_NAME, value.Family, value.IsExplicitFamily);
					else ClearProperty(Quaratia.Constants.PName.FONT_NAME);
					if (value.WeightOverridden) SetProperty(Quaratia.Constants.PName.FONT_WEIGHT, value.Weight, value.HasExplicitWeight());
					else ClearProperty(Quaratia.Constants.PName.FONT_WEIGHT);
					if (value.StyleOverridden) SetProperty(Quaratia.Constants.PName.FONT_STYLE, value.Style, value.IsExplicitStyle);
					else ClearProperty(Quaratia.Constants.PName.FONT_STYLE);
					if (value.StretchOverridden) SetProperty(Quaratia.Constants.PName.FONT_STRETCH, value.Stretch, value.IsExplicitStretch);
					else ClearProperty(Quaratia.Constants.PName.FONT_STRETCH);
				}
			}
		}
		/// <summary>
		/// Starts from Typeface. If PropHelpers.Xm3y accepts either the bold or the italic prop,
		/// both are applied and the result is made explicit; otherwise the plain Typeface is
		/// returned unchanged.
		/// </summary>
		public Quaratia.DrawingOverlay.Rendering.Typeface TypefaceForRender
		{
			get
			{
				var a = Typeface;
				if (PropHelpers.Xm3y(BoldProp()) || PropHelpers.Xm3y(ItalicProp()))
				{
					a.ApplyBold(BoldProp());
					a.ApplyItalic(ItalicProp());
					a.MakeExplicit();
				}
				return a;
			}
		}
		/// <summary>
		/// Builds a font through FontBuilder from a resource string and this style. It wraps that
		/// font in a TinyFont with default line-height options and measures the height against this
		/// style.
		/// </summary>
		public double TinyFontHeight()
		{
			return Quaratia.Platform.RichTextServices.TinyFont.Create(Quaratia.Platform.RichTextServices.FontBuilder.getFont(ResourceStrings.Get(288158), this), Quaratia.Platform.RichTextServices.LineHeightOptions.Default).GetHeight(this);
		}
		/// <summary>
		/// True as soon as any one of the six font-related props (name, weight, style, stretch,
		/// bold, italic) passes PropHelpers.Fm3h.
		/// </summary>
		public bool MustGenerateTypeface
		{
			get
			{
				return PropHelpers.Fm3h(FontNameProp()) || PropHelpers.Fm3h(FontWeightProp()) || PropHelpers.Fm3h(FontStyleProp())
					|| PropHelpers.Fm3h(FontStretchProp()) || PropHelpers.Fm3h(BoldProp()) || PropHelpers.Fm3h(ItalicProp());
			}
		}
		public bool GetTextDecoration(out bool underline, out bool strikethrough)
		{
			return Quaratia.Platform.Controls.Inner.Style.GetTextDecoration(this[PName.UNDERLINE], this[PName.STRIKETHROUGH], out underline, out strikethrough);
		}
		/// <summary>
		/// Both outputs start false. The return value reports whether at least one of the two props
		/// counted as set.
		/// </summary>
		public static bool GetTextDecoration(object underlineProp, object strikethroughProp, out bool underline, out bool strikethrough)
		{
			var a = false;
			underline = false;
			strikethrough = false;
			ReadDecoration(underlineProp, ref a, ref underline);
			ReadDecoration(strikethroughProp, ref a, ref strikethrough);
			return a;
		}
		/// <summary>
		/// A null prop or a null prop value leaves both refs untouched. The value is copied even
		/// when Fm3h rejects the prop, but isSet is raised only when Fm3h accepts it. For example,
		/// an underline prop holding true but rejected yields underline true with a false return.
		/// </summary>
		static void ReadDecoration(object prop, ref bool isSet, ref bool value)
		{
			if (prop == null) return;
			// The object must be a Prop and its value a boxed bool; anything else throws
			// InvalidCastException.
			var propValue = ((Quaratia.Platform.Props.Inner.Prop)prop).GetValue();
			if (propValue == null) return;
			value = (bool)propValue;
			if (PropHelpers.Fm3h(prop)) isSet = true;
		}
		/// <summary>
		/// Uses the raw Value of the location and size props. Unlike Location and Size, it never
		/// falls back to DefaultInstance.
		/// </summary>
		public AxRect Bounds
		{
			get { return new AxRect(LocationProp().Value, SizeProp().Value); }
		}
		public Cxdq<AxPoint> LocationProp() { return (Cxdq<AxPoint>)this[PName.LOCATION]; }
		public Cxdq<AxSize> SizeProp() { return (Cxdq<AxSize>)this[PName.SIZE]; }
		public Cxdq<double> ButtonSizeProp() { return (Cxdq<double>)this[PName.BUTTON_SIZE]; }
		public Cxdq<Quaratia.Platform.Position> PinHorizontalProp() { return (Cxdq<Quaratia.Platform.Position>)this[PName.PIN_HORIZONTAL]; }
		public Cxdq<Quaratia.Platform.Position> PinVerticalProp() { return (Cxdq<Quaratia.Platform.Position>)this[PName.PIN_VERTICAL]; }
		public Cxdq<bool> FixedHeightProp() { return (Cxdq<bool>)this[PName.FIXED_HEIGHT]; }
		public Cxdq<bool> FixedWidthProp() { return (Cxdq<bool>)this[PName.FIXED_WIDTH]; }
		public Cxdq<bool> VisibleProp() { return (Cxdq<bool>)this[PName.VISIBLE]; }
		public BoolOverrideProp PlacedProp() { return (BoolOverrideProp)this[PName.PLACED]; }
		public Cxdq<int> FontWeightProp() { return (Cxdq<int>)this[PName.FONT_WEIGHT]; }
		public Cxdq<Quaratia.Platform.AxFontStyle> FontStyleProp() { return (Cxdq<Quaratia.Platform.AxFontStyle>)this[PName.FONT_STYLE]; }
		public Cxdq<int> FontStretchProp() { return (Cxdq<int>)this[PName.FONT_STRETCH]; }
		public Cxdq<double> FontSizeProp() { return (Cxdq<double>)this[PName.FONT_SIZE]; }
		public BoolOverrideProp BoldProp() { return (BoolOverrideProp)this[PName.BOLD]; }
		public BoolOverrideProp ItalicProp() { return (BoolOverrideProp)this[PName.ITALIC]; }
		public Cxdq<bool> UnderlineProp() { return (Cxdq<bool>)this[PName.UNDERLINE]; }
		public Cxdq<double> CharacterSpacingProp() { return (Cxdq<double>)this[PName.CHARACTER_SPACING]; }
		public Cxdq<Quaratia.Platform.Baseline> TextBaselineProp() { return (Cxdq<Quaratia.Platform.Baseline>)this[PName.TEXT_BASELINE]; }
		public Cxdq<Quaratia.Platform.LetterCasing> LetterCaseProp() { return (Cxdq<Quaratia.Platform.LetterCasing>)this[PName.LETTER_CASE]; }
		public Cxdq<bool> StrikethroughProp() { return (Cxdq<bool>)this[PName.STRIKETHROUGH]; }
		public Cxdq<System.Guid> MasterViewProp() { return (Cxdq<System.Guid>)this[PName.MASTER_VIEW]; }
		public Cxdq<LinearGradientFill> ForeGroundFillProp() { return (Cxdq<LinearGradientFill>)this[PName.FORE_GROUND_FILL]; }
		public Cxdq<LinearGradientFill> FillProp() { return (Cxdq<LinearGradientFill>)this[PName.FILL]; }
		public Cxdq<LinearGradientFill> BorderFillProp() { return (Cxdq<LinearGradientFill>)this[PName.BORDER_FILL]; }
		public Cxdq<double> OpacityProp() { return (Cxdq<double>)this[PName.OPACITY]; }
		public Cxdq<double> CornerRadiusProp() { return (Cxdq<double>)this[PName.CORNER_RADIUS]; }
		public Cxdq<Quaratia.Platform.AxStringAlignment> HorizontalAlignmentProp() { return (Cxdq<Quaratia.Platform.AxStringAlignment>)this[PName.HORIZONTAL_ALIGNMENT]; }
		public Cxdq<Quaratia.Platform.AxStringAlignment> VerticalAlignmentProp() { return (Cxdq<Quaratia.Platform.AxStringAlignment>)this[PName.VERTICAL_ALIGNMENT]; }
		public Cxdq<double> PaddingLeftProp() { return (Cxdq<double>)this[PName.PADDING_LEFT]; }
		public Cxdq<double> PaddingTopProp() { return (Cxdq<double>)this[PName.PADDING_TOP]; }
		public Cxdq<double> PaddingRightProp() { return (Cxdq<double>)this[PName.PADDING_RIGHT]; }
		public Cxdq<double> PaddingBottomProp() { return (Cxdq<double>)this[PName.PADDING_BOTTOM]; }
		public Cxdq<double> BorderWidthProp() { return (Cxdq<double>)this[PName.BORDER_WIDTH]; }
		public Cxdq<Quaratia.Platform.LineStyle> LinePatternProp() { return (Cxdq<Quaratia.Platform.LineStyle>)this[PName.LINE_PATTERN]; }
		public Cxdq<IDashPattern> LineEndsProp() { return (Cxdq<IDashPattern>)this[PName.LINE_ENDS]; }
		public Cxdq<double> LineSpacingProp() { return (Cxdq<double>)this[PName.LINE_SPACING]; }
		public Cxdq<ListInfo> ListInfoProp() { return (Cxdq<ListInfo>)this[PName.BULLETED_LIST]; }
		public Cxdq<ImageInfo> ImageProp() { return (Cxdq<ImageInfo>)this[PName.IMAGE]; }
		public Cxdq<ImageInfo> BackImageProp() { return (Cxdq<ImageInfo>)this[PName.BACK_IMAGE]; }
		public Cxdq<Quaratia.Platform.ImageAlignment> ImageAlignmentProp() { return (Cxdq<Quaratia.Platform.ImageAlignment>)this[PName.IMAGE_ALIGNMENT]; }
		public Cxdq<Quaratia.Platform.ImageRepeat> ImageRepeatProp() { return (Cxdq<Quaratia.Platform.ImageRepeat>)this[PName.IMAGE_REPEAT]; }
		public Cxdq<ColorFilter> ImageFilterProp() { return (Cxdq<ColorFilter>)this[PName.IMAGE_FILTER]; }
		public InteractionStylesProp IxStylesProp() { return (InteractionStylesProp)this[PName.IX_STYLES]; }
		public Cxdq<double> RotationProp() { return (Cxdq<double>)this[PName.ROTATION]; }
		public Cxdq<IShadow> OuterShadowProp() { return (Cxdq<IShadow>)this[PName.OUTER_SHADOW]; }
		public Cxdq<IShadow> InnerShadowProp() { return (Cxdq<IShadow>)this[PName.INNER_SHADOW]; }
		public Cxdq<IShadow> TextShadowProp() { return (Cxdq<IShadow>)this[PName.TEXT_SHADOW]; }
		public Cxdq<Quaratia.Platform.Position> BorderVisibilityProp() { return (Cxdq<Quaratia.Platform.Position>)this[PName.BORDER_VISIBILITY]; }
		public Cxdq<Quaratia.Platform.Position> CornerVisibilityProp() { return (Cxdq<Quaratia.Platform.Position>)this[PName.CORNER_VISIBILITY]; }
		public Quaratia.Platform.AxPoint Location
		{
			get { if (PropHelpers.Fm3h(LocationProp())) return LocationProp().Value; return DefaultInstance.Location; }
			set { SetProperty(Quaratia.Constants.PName.LOCATION, value); }
		}
		public Quaratia.Platform.AxSize Size
		{
			get { if (PropHelpers.Fm3h(SizeProp())) return SizeProp().Value; return DefaultInstance.Size; }
			set { SetProperty(Quaratia.Constants.PName.SIZE, value); }
		}
		public double ButtonSize
		{
			get { if (PropHelpers.Fm3h(ButtonSizeProp())) return ButtonSizeProp().Value; return DefaultInstance.ButtonSize; }
			set { SetProperty(Quaratia.Constants.PName.BUTTON_SIZE, value); }
		}
		public Quaratia.Platform.Position PinHorizontal
		{
			get { if (PropHelpers.Fm3h(PinHorizontalProp())) return PinHorizontalProp().Value; return DefaultInstance.PinHorizontal; }
			set { SetProperty(Quaratia.Constants.PName.PIN_HORIZONTAL, value); }
		}
		public Quaratia.Platform.Position PinVertical
		{
			get { if (PropHelpers.Fm3h(PinVerticalProp())) return PinVerticalProp().Value; return DefaultInstance.PinVertical; }
			set { SetProperty(Quaratia.Constants.PName.PIN_VERTICAL, value); }
		}
		public bool FixedHeight
		{
			get { if (PropHelpers.Fm3h(FixedHeightProp())) return FixedHeightProp().Value; return DefaultInstance.FixedHeight; }
			set { SetProperty(Quaratia.Constants.PName.FIXED_HEIGHT, value); }
		}
		public bool FixedWidth
		{
			get { if (PropHelpers.Fm3h(FixedWidthProp())) return FixedWidthProp().Value; return DefaultInstance.FixedWidth; }
			set { SetProperty(Quaratia.Constants.PName.FIXED_WIDTH, value); }
		}
		public bool Visible
		{
			get { if (PropHelpers.Fm3h(VisibleProp())) return VisibleProp().Value; return DefaultInstance.Visible; }
			set { SetProperty(Quaratia.Constants.PName.VISIBLE, value); }
		}
		public Quaratia.Constants.BoolOverride Placed
		{
			get { if (PropHelpers.Fm3h(PlacedProp())) return PlacedProp().Value; return DefaultInstance.Placed; }
			set { SetProperty(Quaratia.Constants.PName.PLACED, value); }
		}
		public int FontWeight
		{
			get { if (PropHelpers.Fm3h(FontWeightProp())) return FontWeightProp().Value; return DefaultInstance.FontWeight; }
			set { SetProperty(Quaratia.Constants.PName.FONT_WEIGHT, value); }
		}
		public Quaratia.Platform.AxFontStyle FontStyle
		{
			get { if (PropHelpers.Fm3h(FontStyleProp())) return FontStyleProp().Value; return DefaultInstance.FontStyle; }
			set { SetProperty(Quaratia.Constants.PName.FONT_STYLE, value); }
		}
		public int FontStretch
		{
			get { if (PropHelpers.Fm3h(FontStretchProp())) return FontStretchProp().Value; return DefaultInstance.FontStretch; }
			set { SetProperty(Quaratia.Constants.PName.FONT_STRETCH, value); }
		}
		public double FontSize
		{
			get { if (PropHelpers.Fm3h(FontSizeProp())) return FontSizeProp().Value; return DefaultInstance.FontSize; }
			set { SetProperty(Quaratia.Constants.PName.FONT_SIZE, value); }
		}
		/// <summary>
		/// Bold and Italic hold a BoolOverride rather than a bool. IgnoreConflictingBoldItalic sets
		/// them to IGNORE.
		/// </summary>
		public Quaratia.Constants.BoolOverride Bold
		{
			get { if (PropHelpers.Fm3h(BoldProp())) return BoldProp().Value; return DefaultInstance.Bold; }
			set { SetProperty(Quaratia.Constants.PName.BOLD, value); }
		}
		public Quaratia.Constants.BoolOverride Italic
		{
			get { if (PropHelpers.Fm3h(ItalicProp())) return ItalicProp().Value; return DefaultInstance.Italic; }
			set { SetProperty(Quaratia.Constants.PName.ITALIC, value); }
		}
		public bool Underline
		{
			get { if (PropHelpers.Fm3h(UnderlineProp())) return UnderlineProp().Value; return DefaultInstance.Underline; }
			set { SetProperty(Quaratia.Constants.PName.UNDERLINE, value); }
		}
		public double CharacterSpacing
		{
			get { if (PropHelpers.Fm3h(CharacterSpacingProp())) return CharacterSpacingProp().Value; return DefaultInstance.CharacterSpacing; }
			set { SetProperty(Quaratia.Constants.PName.CHARACTER_SPACING, value); }
		}
		public Quaratia.Platform.Baseline TextBaseline
		{
			get { if (PropHelpers.Fm3h(TextBaselineProp())) return TextBaselineProp().Value; return DefaultInstance.TextBaseline; }
			set { SetProperty(Quaratia.Constants.PName.TEXT_BASELINE, value); }
		}
		public Quaratia.Platform.LetterCasing LetterCase
		{
			get { if (PropHelpers.Fm3h(LetterCaseProp())) return LetterCaseProp().Value; return DefaultInstance.LetterCase; }
			set { SetProperty(Quaratia.Constants.PName.LETTER_CASE, value); }
		}
		public bool Strikethrough
		{
			get { if (PropHelpers.Fm3h(StrikethroughProp())) return StrikethroughProp().Value; return DefaultInstance.Strikethrough; }
			set { SetProperty(Quaratia.Constants.PName.STRIKETHROUGH, value); }
		}
		public System.Guid MasterView
		{
			get { if (PropHelpers.Fm3h(MasterViewProp())) return MasterViewProp().Value; return DefaultInstance.MasterView; }
			set { SetProperty(Quaratia.Constants.PName.MASTER_VIEW, value); }
		}
		public Quaratia.Platform.LinearGradientFill ForeGroundFill
		{
			get { if (PropHelpers.Fm3h(ForeGroundFillProp())) return ForeGroundFillProp().Value; return DefaultInstance.ForeGroundFill; }
			set { SetProperty(Quaratia.Constants.PName.FORE_GROUND_FILL, value); }
		}
		public Quaratia.Platform.LinearGradientFill Fill
		{
			get { if (PropHelpers.Fm3h(FillProp())) return FillProp().Value; return DefaultInstance.Fill; }
			set { SetProperty(Quaratia.Constants.PName.FILL, value); }
		}
		public Quaratia.Platform.LinearGradientFill BorderFill
		{
			get { if (PropHelpers.Fm3h(BorderFillProp())) return BorderFillProp().Value; return DefaultInstance.BorderFill; }
			set { SetProperty(Quaratia.Constants.PName.BORDER_FILL, value); }
		}
		public double Opacity
		{
			get { if (PropHelpers.Fm3h(OpacityProp())) return OpacityProp().Value; return DefaultInstance.Opacity; }
			set { SetProperty(Quaratia.Constants.PName.OPACITY, value); }
		}
		public double CornerRadius
		{
			get { if (PropHelpers.Fm3h(CornerRadiusProp())) return CornerRadiusProp().Value; return DefaultInstance.CornerRadius; }
			set { SetProperty(Quaratia.Constants.PName.CORNER_RADIUS, value); }
		}
		public Quaratia.Platform.AxStringAlignment HorizontalAlignment
		{
			get { if (PropHelpers.Fm3h(HorizontalAlignmentProp())) return HorizontalAlignmentProp().Value; return DefaultInstance.HorizontalAlignment; }
			set { SetProperty(Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT, value); }
		}
		public Quaratia.Platform.AxStringAlignment VerticalAlignment
		{
			get { if (PropHelpers.Fm3h(VerticalAlignmentProp())) return VerticalAlignmentProp().Value; return DefaultInstance.VerticalAlignment; }
			set { SetProperty(Quaratia.Constants.PName.VERTICAL_ALIGNMENT, value); }
		}
		public double PaddingLeft
		{
			get { if (PropHelpers.Fm3h(PaddingLeftProp())) return PaddingLeftProp().Value; return DefaultInstance.PaddingLeft; }
			set { SetProperty(Quaratia.Constants.PName.PADDING_LEFT, value); }
		}
		public double PaddingTop
		{
			get { if (PropHelpers.Fm3h(PaddingTopProp())) return PaddingTopProp().Value; return DefaultInstance.PaddingTop; }
			set { SetProperty(Quaratia.Constants.PName.PADDING_TOP, value); }
		}
		public double PaddingRight
		{
			get { if (PropHelpers.Fm3h(PaddingRightProp())) return PaddingRightProp().Value; return DefaultInstance.PaddingRight; }
			set { SetProperty(Quaratia.Constants.PName.PADDING_RIGHT, value); }
		}
		public double PaddingBottom
		{
			get { if (PropHelpers.Fm3h(PaddingBottomProp())) return PaddingBottomProp().Value; return DefaultInstance.PaddingBottom; }
			set { SetProperty(Quaratia.Constants.PName.PADDING_BOTTOM, value); }
		}
		public double BorderWidth
		{
			get { if (PropHelpers.Fm3h(BorderWidthProp())) return BorderWidthProp().Value; return DefaultInstance.BorderWidth; }
			set { SetProperty(Quaratia.Constants.PName.BORDER_WIDTH, value); }
		}
		public Quaratia.Platform.LineStyle LinePattern
		{
			get { if (PropHelpers.Fm3h(LinePatternProp())) return LinePatternProp().Value; return DefaultInstance.LinePattern; }
			set { SetProperty(Quaratia.Constants.PName.LINE_PATTERN, value); }
		}
		public Quaratia.DrawingOverlay.IDashPattern LineEnds
		{
			get { if (PropHelpers.Fm3h(LineEndsProp())) return LineEndsProp().Value; return DefaultInstance.LineEnds; }
			set { SetProperty(Quaratia.Constants.PName.LINE_ENDS, value); }
		}
		public double LineSpacing
		{
			get { if (PropHelpers.Fm3h(LineSpacingProp())) return LineSpacingProp().Value; return DefaultInstance.LineSpacing; }
			set { SetProperty(Quaratia.Constants.PName.LINE_SPACING, value); }
		}
		public Quaratia.Platform.ListInfo ListInfo
		{
			get { if (PropHelpers.Fm3h(ListInfoProp())) return ListInfoProp().Value; return DefaultInstance.ListInfo; }
			set { SetProperty(Quaratia.Constants.PName.BULLETED_LIST, value); }
		}
		public Quaratia.Platform.ImageInfo Image
		{
			get { if (PropHelpers.Fm3h(ImageProp())) return ImageProp().Value; return DefaultInstance.Image; }
			set { SetProperty(Quaratia.Constants.PName.IMAGE, value); }
		}
		public Quaratia.Platform.ImageInfo BackImage
		{
			get { if (PropHelpers.Fm3h(BackImageProp())) return BackImageProp().Value; return DefaultInstance.BackImage; }
			set { SetProperty(Quaratia.Constants.PName.BACK_IMAGE, value); }
		}
		public Quaratia.Platform.ImageAlignment ImageAlignment
		{
			get { if (PropHelpers.Fm3h(ImageAlignmentProp())) return ImageAlignmentProp().Value; return DefaultInstance.ImageAlignment; }
			set { SetProperty(Quaratia.Constants.PName.IMAGE_ALIGNMENT, value); }
		}
		public Quaratia.Platform.ImageRepeat ImageRepeat
		{
			get { if (PropHelpers.Fm3h(ImageRepeatProp())) return ImageRepeatProp().Value; return DefaultInstance.ImageRepeat; }
			set { SetProperty(Quaratia.Constants.PName.IMAGE_REPEAT, value); }
		}
		public Quaratia.Platform.ColorFilter ImageFilter
		{
			get { if (PropHelpers.Fm3h(ImageFilterProp())) return ImageFilterProp().Value; return DefaultInstance.ImageFilter; }
			set { SetProperty(Quaratia.Constants.PName.IMAGE_FILTER, value); }
		}
		public Quaratia.DrawingOverlay.IXStyles IxStyles
		{
			get { if (PropHelpers.Fm3h(IxStylesProp())) return IxStylesProp().Value; return DefaultInstance.IxStyles; }
			set { SetProperty(Quaratia.Constants.PName.IX_STYLES, value); }
		}
		public double Rotation
		{
			get { if (PropHelpers.Fm3h(RotationProp())) return RotationProp().Value; return DefaultInstance.Rotation; }
			set { SetProperty(Quaratia.Constants.PName.ROTATION, value); }
		}
		public Quaratia.DrawingOverlay.IShadow OuterShadow
		{
			get { if (PropHelpers.Fm3h(OuterShadowProp())) return OuterShadowProp().Value; return DefaultInstance.OuterShadow; }
			set { SetProperty(Quaratia.Constants.PName.OUTER_SHADOW, value); }
		}
		public Quaratia.DrawingOverlay.IShadow InnerShadow
		{
			get { if (PropHelpers.Fm3h(InnerShadowProp())) return InnerShadowProp().Value; return DefaultInstance.InnerShadow; }
			set { SetProperty(Quaratia.Constants.PName.INNER_SHADOW, value); }
		}
		public Quaratia.DrawingOverlay.IShadow TextShadow
		{
			get { if (PropHelpers.Fm3h(TextShadowProp())) return TextShadowProp().Value; return DefaultInstance.TextShadow; }
			set { SetProperty(Quaratia.Constants.PName.TEXT_SHADOW, value); }
		}
		public Quaratia.Platform.Position BorderVisibility
		{
			get { if (PropHelpers.Fm3h(BorderVisibilityProp())) return BorderVisibilityProp().Value; return DefaultInstance.BorderVisibility; }
			set { SetProperty(Quaratia.Constants.PName.BORDER_VISIBILITY, value); }
		}
		public Quaratia.Platform.Position CornerVisibility
		{
			get { if (PropHelpers.Fm3h(CornerVisibilityProp())) return CornerVisibilityProp().Value; return DefaultInstance.CornerVisibility; }
			set { SetProperty(Quaratia.Constants.PName.CORNER_VISIBILITY, value); }
		}
		/// <summary>
		/// Falls back to DefaultInstance's BaseStyleId when the BASE_STYLE prop is rejected.
		/// </summary>
		public System.Guid BaseStyleId
		{
			get { if (PropHelpers.Fm3h(BaseStyleProp())) return BaseStyleProp().Value; return DefaultInstance.BaseStyleId; }
			set { SetProperty(Quaratia.Constants.PName.BASE_STYLE, value); }
		}
		#endregion
		/// <summary>
		/// Resolved again on every access through GetBaseStyle; nothing is cached here.
		/// </summary>
		public override Quaratia.Platform.Controls.Inner.GenericStyle BaseStyle { get { return GetBaseStyle(); } }
		/// <summary>
		/// Returns null when PropHelpers.Fm3h rejects the BASE_STYLE prop or its id equals
		/// BaseStyleSheet.EMPTY_ID. Otherwise the id is looked up in the style sheet.
		/// </summary>
		public Quaratia.Platform.Controls.Inner.Style GetBaseStyle()
		{
			var a = BaseStyleProp();
			if (!PropHelpers.Fm3h(a)) return null;
			if (a.Value == BaseStyleSheet.EMPTY_ID) return null;
			return this.StyleSheet.GetById(a.Value, true);
		}
		/// <summary>
		/// For each of bold and italic, when the source's prop passes Xm3y and this style's weight
		/// or style prop is indeterminate or differs from the value the source flag implies, the
		/// flag is set to IGNORE. For example, a source with bold set and an indeterminate own
		/// weight gives Bold = IGNORE. Returns this so calls can be chained.
		/// </summary>
		public Quaratia.Platform.Controls.Inner.Style IgnoreConflictingBoldItalic(ITextStyle source)
		{
			var bold = source.BoldProp();
			var weight = FontWeightProp();
			if (PropHelpers.Xm3y(bold) && (weight.Indeterminate || weight.Value != Typeface.WeightFor(bold.ToBool())))
				Bold = Quaratia.Constants.BoolOverride.IGNORE;
			var italic = source.ItalicProp();
			var style = FontStyleProp();
			if (PropHelpers.Xm3y(italic) && (style.Indeterminate || style.Value != Typeface.StyleFor(italic.ToBool())))
				Italic = Quaratia.Constants.BoolOverride.IGNORE;
			return this;
		}
		/// <summary>
		/// Folds the bold and italic props into the four font props, by way of a Typeface copy that
		/// is written back at the end.
		/// </summary>
		public void ApplyBoldItalicToTypeface()
		{
			var typeface = Typeface;
			var bold = BoldProp();
			// An overridden bold that is also Ignore leaves the weight alone but still marks it
			// overridden. The explicit-weight flag follows whether the bold prop is indeterminate.
			if (PropHelpers.Overridden(bold))
			{
				if (!PropHelpers.Ignore(bold)) typeface.Bold = bold.ToBool();
				typeface.SetWeightOverridden(true);
				typeface.SetExplicitWeight(bold.Indeterminate);
			}
			else
			{
				// A bold that is not overridden marks the weight not overridden, so the Typeface
				// setter below clears FONT_WEIGHT.
				typeface.SetWeightOverridden(false);
			}
			var italic = ItalicProp();
			if (PropHelpers.Overridden(italic))
			{
				if (!PropHelpers.Ignore(italic)) typeface.Italic = italic.ToBool();
				typeface.StyleOverridden = true;
				typeface.IsExplicitStyle = italic.Indeterminate;
			}
			else
			{
				// Likewise, an italic that is not overridden leads the setter to clear FONT_STYLE.
				typeface.StyleOverridden = false;
			}
			// The getter returned a fresh Typeface, so the edits above reach the props only
			// through this setter.
			Typeface = typeface;
		}
		/// <summary>
		/// Checks only the prop for null before invalidating its value.
		/// </summary>
		public void InvalidateInteractionStyles()
		{
			if (IxStylesProp() != null) IxStylesProp().Value.Invalidate();
		}
		public string LegacyName { get { return legacyName; } set { legacyName = value; } }
		/// <summary>
		/// Replaces the snapshot only when a base style currently resolves, so an earlier snapshot
		/// survives a failed lookup.
		/// </summary>
		public override void RecompileReferences()
		{
			var baseStyle = GetBaseStyle();
			if (baseStyle != null) baseStyleInfo = new StyleInfo(baseStyle, null);
		}
		/// <summary>
		/// The pending colors are converted to fills before base.OnPropsLoaded runs.
		/// </summary>
		protected override void OnPropsLoaded()
		{
			if (pendingBorderColor != null) BorderFill = FillFactory.FromColor(pendingBorderColor, null);
			if (pendingFillColor != null) Fill = FillFactory.FromColor(pendingFillColor, null);
			if (pendingForeGroundColor != null) ForeGroundFill = FillFactory.FromColor(pendingForeGroundColor, null);
			base.OnPropsLoaded();
		}
		/// <summary>
		/// Leaves the link alone when the capability check fails, when there is no BASE_STYLE prop,
		/// or when the base style resolves and is not removed.
		/// </summary>
		public override void CascadeChanges(Quaratia.Platform.Controls.Inner.GenericState state)
		{
			if (!CapabilityChecks.StyleName(Capabilities)) return;
			var baseStyleProp = BaseStyleProp();
			if (baseStyleProp == null) return;
			var baseStyle = StyleSheet.GetById(baseStyleProp.Value, true);
			if (baseStyle != null && !StyleHelpers.IsRemoved(baseStyle)) return;
			if (baseStyleInfo != null)
			{
				// With a snapshot, the style sheet is searched for a match. State is passed unless
				// StyleHelpers.IsRemoved reports the base style removed. The result falls back to
				// the looked-up base style, and the link becomes EMPTY_ID when neither exists.
				var match = StyleSheet.FindStyle(baseStyleInfo, StyleHelpers.IsRemoved(baseStyle) ? null : state) ?? baseStyle;
				baseStyleProp.Value = match != null ? match.Id : BaseStyleSheet.EMPTY_ID;
				return;
			}
			// Without a snapshot, a non-empty baseStyleName is looked up by name, with the same
			// fallbacks to the looked-up base style and then EMPTY_ID.
			Quaratia.Platform.Controls.Inner.Style replacement = null;
			if (TextUtil.HasText(baseStyleName)) replacement = StyleSheet.GetByName(baseStyleName) ?? baseStyle;
			baseStyleProp.Value = replacement != null ? replacement.Id : BaseStyleSheet.EMPTY_ID;
		}
		/// <summary>
		/// A null source means DefaultInstance. Every prop not excluded by the filter takes the
		/// source's value, and is removed when the source has none.
		/// </summary>
		public void ApplyStyle(Quaratia.Platform.Controls.Inner.Style style, Quaratia.Platform.Controls.Capabilities filter)
		{
			if (style == null) style = DefaultInstance;
			// ToList takes a snapshot so RemoveProperty can change Props while the loop runs.
			foreach (var p in Props.Where(prop => !prop.IsExcludedBy(filter)).ToList())
			{
				var value = style[p.Name];
				if (value == null) RemoveProperty(p.Name);
				else p.SetValue(value, false, false, null);
			}
		}
		/// <summary>
		/// Returns at once for a null style.
		/// </summary>
		public void loadComplexStyle(Quaratia.Data.Inner.StagingProvider.FontStyle style, ITextStyle parent = null)
		{
			if (style == null) return;
			// The font part runs only when the FontFamily capability check passes and the style is
			// present. Font props not overridden here are first inherited from the parent, if one
			// is given.
			if (CapabilityChecks.FontFamily(Capabilities) && StyleHelpers.IsPresent(style))
			{
				if (parent != null)
				{
					if (!PropHelpers.Overridden(FontNameProp())) FontName = parent.FontName;
					if (!PropHelpers.Overridden(FontWeightProp())) FontWeight = parent.FontWeight;
					if (!PropHelpers.Overridden(FontStyleProp())) FontStyle = parent.FontStyle;
					if (!PropHelpers.Overridden(FontStretchProp())) FontStretch = parent.FontStretch;
				}
				// The family from the style is written twice: once as FontName, then again through
				// a typeface that is made explicit before it is assigned back.
				FontName = style.GetValue().Value;
				var typeface = Typeface;
				typeface.Family = style.GetValue().Value;
				Typeface = typeface.MakeExplicit();
			}
			// The fill part needs the FontFill capability and a present style.
			if (!CapabilityChecks.FontFill(Capabilities) || !StyleHelpers.IsPresent(style)) return;
			// A foreground fill that is not overridden is cloned from the parent's fill before the
			// saturation is applied.
			if (parent != null && !PropHelpers.Overridden(ForeGroundFillProp()))
				ForeGroundFill = parent.ForeGroundFill.CloneWithAssignments();
			ForeGroundFill.AssignNewColorSaturation(StyleHelpers.ColorSaturation(style));
		}
		/// <summary>
		/// CalculatedProps is assigned before DefaultInstance is built, so both static fields are
		/// set once this constructor finishes.
		/// </summary>
		static Style()
		{
			var names = new OrderedSet<PName>(StyleProperties.Common);
			names.Add(PName.LOCATION);
			names.Add(PName.SIZE);
			names.Add(PName.BUTTON_SIZE);
			names.Add(PName.PIN_HORIZONTAL);
			names.Add(PName.PIN_VERTICAL);
			names.Add(PName.FIXED_HEIGHT);
			names.Add(PName.FIXED_WIDTH);
			names.Add(PName.VISIBLE);
			names.Add(PName.PLACED);
			names.Add(PName.BASE_STYLE);
			names.Add(PName.BOLD);
			names.Add(PName.ITALIC);
			names.Add(PName.FILL);
			names.Add(PName.BORDER_FILL);
			names.Add(PName.BORDER_WIDTH);
			names.Add(PName.LINE_PATTERN);
			names.Add(PName.LINE_ENDS);
			names.Add(PName.OPACITY);
			names.Add(PName.CORNER_RADIUS);
			names.Add(PName.BORDER_VISIBILITY);
			names.Add(PName.CORNER_VISIBILITY);
			names.Add(PName.VERTICAL_ALIGNMENT);
			names.Add(PName.PADDING_LEFT);
			names.Add(PName.PADDING_TOP);
			names.Add(PName.PADDING_RIGHT);
			names.Add(PName.PADDING_BOTTOM);
			names.Add(PName.IX_STYLES);
			names.Add(PName.IMAGE);
			names.Add(PName.BACK_IMAGE);
			names.Add(PName.IMAGE_ALIGNMENT);
			names.Add(PName.IMAGE_REPEAT);
			names.Add(PName.IMAGE_FILTER);
			names.Add(PName.ROTATION);
			names.Add(PName.TEXT_ROTATION);
			names.Add(PName.OUTER_SHADOW);
			names.Add(PName.INNER_SHADOW);
			names.Add(PName.TEXT_SHADOW);
			names.Add(PName.MASTER_VIEW);
			CalculatedProps = names;
			// The default style has no owner, takes its name from a resource string, and is
			// created with isDefault true and Overrides set.
			var defaultStyle = new Style(null, ResourceStrings.Get(419034), true);
			defaultStyle.Overrides = true;
			DefaultInstance = defaultStyle;
		}
	}
}
