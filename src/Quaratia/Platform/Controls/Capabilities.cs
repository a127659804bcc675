namespace Quaratia.Platform.Controls
{
    /// <summary>
    /// What a widget or style editor supports, as 64-bit flags: which style properties it
    /// offers, which interaction states it can be styled for, and a few behaviours. The "All..."
    /// members and the font, padding and state groups are ORs of single flags; Hint, Focused,
    /// Error and CustomStyleStates stand outside AllStates, as StateStyles tests them apart.
    /// </summary>
    [System.Flags]
    public enum Capabilities : long
    {
        None = 0L,
        Visible = 1L << 0,
        StyleName = 1L << 1,
        Fill = 1L << 2,
        FillWithGradient = 1L << 3,
        FillWithAlpha = 1L << 4,
        BorderWidth = 1L << 5,
        BorderFill = 1L << 6,
        BorderFillWithGradient = 1L << 7,
        BorderFillWithAlpha = 1L << 8,
        LinePattern = 1L << 15,
        LineEnds = 1L << 16,
        CornerRadius = 1L << 17,
        Opacity = 1L << 18,
        OuterShadow = 1L << 19,
        InnerShadow = 1L << 20,
        TextShadow = 1L << 21,
        FontFamily = 1L << 22,
        FontSize = 1L << 23,
        Bold = 1L << 24,
        Italic = 1L << 25,
        Underline = 1L << 26,
        Strikethrough = 1L << 27,
        FontFill = 1L << 28,
        CharacterSpacing = 1L << 29,
        LetterCase = 1L << 30,
        TextBaseline = 1L << 31,
        LineSpacing = 1L << 32,
        PaddingLeft = 1L << 33,
        PaddingTop = 1L << 34,
        PaddingRight = 1L << 35,
        PaddingBottom = 1L << 36,
        Rotation = 1L << 37,
        Pin = 1L << 38,
        FixedWidth = 1L << 39,
        FixedHeight = 1L << 40,
        AutoHeight = 1L << 41,
        Links = 1L << 42,
        ListInfo = 1L << 43,
        NumberedList = 1L << 44,
        Image = 1L << 45,
        ImageAlign = 1L << 46,
        ImageRepeat = 1L << 47,
        ImageFilter = 1L << 48,
        ButtonSize = 1L << 49,
        MasterView = 1L << 50,
        MouseOver = 1L << 51,
        MouseDown = 1L << 52,
        Selected = 1L << 53,
        Disabled = 1L << 54,
        Focused = 1L << 55,
        Hint = 1L << 56,
        Error = 1L << 57,
        CustomStyleStates = 1L << 58,
        Variations = 1L << 59,
        CanHaveChildWidgets = 1L << 60,
        CanUseVariables = 1L << 61,
        CanHaveRaisedEvents = 1L << 62,
        MasterCompatibility = 1L << 63,
        /// <summary>Horizontal alignment owns three bits (9 to 11, the mask 3584 that HasAnyHorizontalAlign tests).</summary>
        HorizontalAlign = 7L << 9,
        /// <summary>Vertical alignment owns three bits (12 to 14, the mask 28672 that HasAnyVerticalAlign tests).</summary>
        VerticalAlign = 7L << 12,
        AllHorizontalAlign = HorizontalAlign,
        AllVerticalAlign = VerticalAlign,
        /// <summary>Which sides show a border goes with the border width.</summary>
        BorderVisibility = BorderWidth,
        /// <summary>Which corners are rounded goes with the corner radius.</summary>
        CornerVisibility = CornerRadius,
        /// <summary>Text rotation is offered wherever rotation is.</summary>
        TextRotation = Rotation,
        /// <summary>Older name of Fill.</summary>
        HAS_FILL_COLOR = Fill,
        /// <summary>Older name of BorderFill.</summary>
        HAS_LINE_COLOR = BorderFill,
        /// <summary>Older name of Visible.</summary>
        Visibility = Visible,
        AllFill = Fill | FillWithGradient | FillWithAlpha,
        AllBorders = BorderWidth | BorderFill | BorderFillWithGradient | BorderFillWithAlpha | LinePattern,
        /// <summary>Background fill and outline (colour and width) only.</summary>
        BgFillStroke = Fill | BorderFill | BorderWidth,
        FontBasics = FontFamily | FontSize | FontFill,
        AllFont = FontBasics | Bold | Italic | Underline,
        PaddingAll = PaddingLeft | PaddingTop | PaddingRight | PaddingBottom,
        AllBackImage = Image | ImageAlign | ImageRepeat | ImageFilter,
        StatesNoDisabled = MouseOver | MouseDown | Selected,
        AllStates = StatesNoDisabled | Disabled,
        /// <summary>Every capability.</summary>
        All = ~0L
    }
}
