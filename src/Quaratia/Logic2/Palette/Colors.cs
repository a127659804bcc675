/*
 * Defines a theme palette. Each concrete theme supplies a fixed set of base colors through
 * abstract properties. Many public derived colors are built from those base colors or from fixed
 * named colors, sometimes by changing alpha or blending with black, white or a theme-chosen blend
 * color. Callers can also fetch any public color property by its name through GlobalColor, which
 * caches each answer per instance. Temporary colors registered under generated keys live in a
 * static table shared by every instance. Static helpers pick contrast text colors from the current
 * appearance's dark or light palette, based on a given background color.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Quaratia.Attributes;
using Quaratia.Render;
using Quaratia.Configuration.Palette;
using Quaratia.Palette;
using Quaratia.Utils;
using System.Windows.Forms;
using Quaratia.Facade;

using System.Diagnostics.CodeAnalysis;
using StringHelper = global::MelsaVan.StringExtensions;

namespace Quaratia.Logic2.Palette
{
    /// <summary>
    /// Base of every palette. A subclass overrides the abstract members, and all derived members
    /// then follow from those overrides. Several derived members read
    /// GlobalAppearance.GetCurrentColors() instead of this instance, so on an instance that is not
    /// the current palette they can return another palette's values.
    /// </summary>
    public abstract class Colors
    {
        #region Abstract methods

        /// <summary>
        /// Base colors that each concrete palette must supply. Nearly every derived color below is
        /// a direct alias of one of these, or is computed from one of them.
        /// </summary>
        public abstract Color PrimaryBackgroundColor { get; }
        public abstract Color MediumUiColor { get; }
        public abstract Color LightUiColor { get; }

        public abstract Color PrimaryTextColor { get; }
        public abstract Color MediumTextColor { get; }
        public abstract Color StrongContrastTextColor { get; }
        public abstract Color DisabledTextColor { get; }
        public abstract Color SecondaryBackgroundColor { get; }

        public abstract Color PrimaryBorderColor { get; }
        public abstract Color SecondaryBorderColor { get; }
        public abstract Color WeakContrastUiColor { get; }

        public abstract Color SoftContrastUiColor { get; }
        public abstract Color StrongContrastUiColor { get; }

        public abstract Color ToolbarBackgroundColor { get; }
        public abstract Color ToolbarTextColor { get; }
        public abstract Color ToolbarAccountSeparatorColor { get; }
        public abstract Color PopupBorderColor { get; }
        public abstract Color PopupBackgroundColor { get; }
        public abstract Color PopupTextColor { get; }
        public abstract Color PopupHeaderColor { get; }
        public abstract Color PopupHeaderTextColor { get; }
        public abstract Color PopupSeparatorColor { get; }

        public abstract Color HighlightColor { get; }
        public abstract Color GroupHighlightColor { get; }
        public abstract Color HighlightBorderColor { get; }

        public abstract Color ToolboxBorderColor { get; }
        public abstract Color ToolboxBackgroundColor { get; }
        public abstract Color ButtonMouseOverBackgroundColor { get; }
        public abstract Color ButtonPushedBackgroundColor { get; }

        public abstract Color TextBoxActiveBackgroundColor { get; }
        public abstract Color TextBoxEditBackgroundColor { get; }
        public abstract Color TextBoxBorderColor { get; }
        public abstract Color TextBoxFocusBorderColor { get; }
        public abstract Color TextBoxHintColor { get; }
        public abstract Color TextBoxTextColor { get; }

        public abstract Color TabGroupSelectedTabColor { get; }
        public abstract Color ContrastBackgroundColor { get; }
        public abstract Color ContrastBorderColor { get; }
        public abstract Color SecondaryContrastTextColor { get; }
        public abstract Color TextBoxDisabledColor { get; }
        public abstract Color TextBoxDisabledBorderColor { get; }
        public abstract Color PrimaryContrastTextColor { get; }

        public abstract Color AnnotationChunkBackColor { get; }
        public abstract Color AnnotationLabelTextColor { get; }
        public abstract Color AnnotationSelectListTextColor { get; }
        public abstract Color AnnotationHeaderBackColor { get; }
        public abstract Color AnnotationHeaderTextColor { get; }
        public abstract Color AnnotationBorderColor { get; }
        public abstract Color AnnotationFieldBackColor { get; }
        public abstract Color AnnotationFieldTextColor { get; }
        public abstract Color AnnotationHintTextColor { get; }
        public abstract Color SelectListBackColor { get; }

        public abstract Color SelectListInfoSectionBackColor { get; }

        public abstract Color PrimaryUiAccentColor { get; }

        public abstract Color ButtonBorderColor { get; }
        public abstract Color ButtonMouseOverBorderColor { get; }
        public abstract Color ButtonTextColor { get; }
        public abstract Color ButtonDisabledTextColor { get; }
        public abstract Color ButtonDisabledBackgroundColor { get; }
        public abstract Color ButtonPushedBorderColor { get; }
        public abstract Color ButtonFocusBorderColor { get; }
        public abstract Color CheckBoxBorderColor { get; }
        public abstract Color CheckBoxBackgroundColor { get; }

        public abstract Color PanelUIColor { get; }
        public abstract Color PanelBorderColor { get; }
        public abstract Color PanelHeaderColor { get; }
        public abstract Color DataGridTextColor { get; }
        public abstract Color DataGridHeaderColor { get; }
        public abstract Color DataGridHeaderTextColor { get; }
        public abstract Color DataGridLineColor { get; }

        public abstract Color DataGridHeaderMouseOverColor { get; }
        public abstract Color DataGridHeaderBorderColor { get; }

        public abstract Color DataGridRowColor { get; }
        public abstract Color DataGridRowAltColor { get; }
        public abstract Color DataGridSelectedRowColor { get; }
        public abstract Color DataGridSelectedRowTextColor { get; }
        public abstract Color DataGridBackgroundColor { get; }

        public abstract Color FloatingEditorContainerMouseOverColor { get; }
        public abstract Color DataGridFullHighlightColor { get; }
        public abstract Color DataGridPartialHighlightColor { get; }
        public abstract Color DataGridHighlightColor { get; }
        public abstract Color ScrollBarBackColor { get; }
        public abstract Color ScrollBarThumbColor { get; }
        public abstract Color ScrollBarThumbHoverColor { get; }
        public abstract Color IxToolboxBorderColor { get; }

        public abstract Color IxToolboxBackColor { get; }
        public abstract Color IxToolboxHeaderColor { get; }
        public abstract Color IxToolboxTextColor { get; }
        public abstract Color IxTreeNodeBackColor { get; }

        public abstract Color IxTreeNodeTextColor { get; }
        public abstract Color IxTreeNodeSelectedColor { get; }
        public abstract Color IxTreeNodeSelectedTextColor { get; }
        public abstract Color IxTreeNodeHoverColor { get; }
        public abstract Color IxTreeLineColor { get; }
        public abstract Color IxActionTextColor { get; }
        public abstract Color IxEventTextColor { get; }
        public abstract Color IxCaseTextColor { get; }
        public abstract Color IxConditionTextColor { get; }

        public abstract Color WelcomeScreenLeftBackgroundColor { get; }
        public abstract Color WelcomeScreenBackgroundColor { get; }
        public abstract Color WelcomeScreenRightColumnSeparatorColor { get; }
        public abstract Color WelcomeStrongContrastTextColor { get; }

        /// <summary>
        /// Used only by PushedColor as the blend partner. Each theme chooses what a pressed control
        /// tints toward, while the blend amount stays fixed at PushedBlendAmount.
        /// </summary>
        protected abstract Color PushedBlendColor { get; }

        #endregion

        #region Derived colors

        public Color SelectionColor
        {
            // Also reached through FocusColor, CursorColor, PopupMenuItemSelectColor,
            // SearchOverlayBorderColor and CommentPlacardColor, so they all resolve to this one
            // named color.
            get { return Color.Selection; }
        }

        public Color InfoColor
        {
            // KeyDownBorderColor aliases this property, so a change here also changes that border.
            get { return Color.Info; }
        }

        public Color WarningColor
        {
            // PlayingStateColor returns this property, so the playing-state color follows any
            // change here.
            get { return Color.Crimson; }
        }
        public Color SuccessColor
        {
            get { return Color.MediumSeaGreen; }
        }

        public Color GrayUiColor
        {
            // Alias of StrongContrastUiColor. IconOverColor passes through here, which makes it
            // equal to IconColor for every palette.
            get { return StrongContrastUiColor; }
        }

        public Color HotColor
        {
            get
            {
                // Hover color for clickable items. It shares PrimaryUiAccentColor with
                // LinkMouseoverColor, the primary and secondary buttons, badges and selected
                // icons.
                return PrimaryUiAccentColor;
            }
        }

        public Color LinkColor
        {
            get
            {
                // Links share PrimaryTextColor with node text, pin selection, coach-mark text and
                // publishing status, so they are not visually set apart.
                return PrimaryTextColor;
            }
        }

        public Color FocusColor
        {
            // Goes through SelectionColor rather than straight to Color.Selection, so it follows
            // any change made to SelectionColor.
            get { return SelectionColor; }
        }

        /// <summary>
        /// Link Mouseover color, eg: buttons
        /// </summary>
        public Color LinkMouseoverColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color ButtonMouseoverColor
        {
            get { return ButtonMouseOverBackgroundColor; }
        }
        /// <summary>
        /// Reads PrimaryBorderColor from the current global palette, not from this instance. On a
        /// non-current palette it can differ from this.PrimaryBorderColor.
        /// </summary>
        public Color NodeTextBackgroundColor => GlobalAppearance.GetCurrentColors().PrimaryBorderColor;

        public Color NodeTextColor
        {
            get { return PrimaryTextColor; }
        }
        public Color NodeTextEditingColor
        {
            get { return MediumTextColor; }
        }

        public Color NodeHighlightColor
        {
            get { return Color.LightBlue; }
        }

        public Color NodeSelectedTextColor
        {
            get { return PrimaryTextColor; }
        }

        public Color NodeSelectedBackgroundColor
        {
            get { return Color.AliceBlue; }
        }

        public Color FloatingToolboxBackgroundColor
        {
            get { return SecondaryBackgroundColor; }
        }

        public Color FloatingToolboxHeaderColor
        {
            get { return PrimaryBorderColor; }
        }

        public Color TagColor
        {
            get { return Color.Orange; }
        }

        public Color LightButtonColor
        {
            // Resolves through PrimaryButtonTextColor to plain white. LightButtonPushedColor is
            // therefore white passed through PushedColor.
            get { return PrimaryButtonTextColor; }
        }

        /// <summary>
        /// Computed again on every read through PushedColor, so it depends on the subclass's
        /// PushedBlendColor.
        /// </summary>
        public Color LightButtonPushedColor => PushedColor(LightButtonColor);

        public Color TagPushedColor => PushedColor(TagColor);

        /// <summary>
        /// HoverColor blends with black at the fixed amount 0.1. The result is the same for every
        /// palette.
        /// </summary>
        public Color TagHoverColor => HoverColor(TagColor);

        public Color FailureButtonColor
        {
            get {
                return Color.Red;
            }
        }

        public Color FailureButtonHoverColor => HoverColor(FailureButtonColor);

        /// <summary>
        /// ARGB literal passed as an unsigned value. The leading 0xFF byte fills the alpha
        /// position.
        /// </summary>
        public Color CalloutTagColor => Color.FromArgb(0xFF51D0BEu);

        public Color PrimaryButtonColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color PrimaryButtonTextColor
        {
            get { return Color.White; }
        }

        /// <summary>
        /// The pushed variant of white text. It changes with each theme's PushedBlendColor even
        /// though the base color is fixed.
        /// </summary>
        public Color PrimaryButtonTextPushedColor => PushedColor(PrimaryButtonTextColor);

        public Color PrimaryButtonPushedColor => PushedColor(PrimaryButtonColor);

        public Color PrimaryButtonHoverColor => HoverColor(PrimaryButtonColor);

        public Color SecondaryButtonColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color SecondaryButtonTextColor
        {
            // The secondary button uses the accent color for both its fill and its text. Callers
            // must draw one of them differently to keep the text readable.
            get { return PrimaryUiAccentColor; }
        }

        public Color SecondaryButtonPushedColor => PushedColor(SecondaryButtonColor);

        public Color PinSelectedColor
        {
            get { return PrimaryTextColor; }
        }

        public Color DismissedPinColor
        {
            get
            {
                // Taken from the current global palette instead of this instance, so every palette
                // object returns the active theme's accent here.
                Color color = GlobalAppearance.GetCurrentColors().PrimaryUiAccentColor;
                // Uses the alpha value 150 on the accent color, so the dismissed pin draws as a
                // partly transparent accent.
                return color.WithAlpha(150);
            }
        }

        public Color ButtonGroupSelectedColor
        {
            // Also reads the active global palette rather than this instance.
            get { return GlobalAppearance.GetCurrentColors().PrimaryUiAccentColor; }
        }

        public Color GroupButtonSelectedColorUnfocused
        {
            get
            {
                Color color = GlobalAppearance.GetCurrentColors().PrimaryUiAccentColor;
                // The same accent as ButtonGroupSelectedColor, but with the much lower alpha value
                // 40, to mark a selection in a group that does not have focus.
                return color.WithAlpha(40);
            }
        }

        public Color ActiveIndicatorColor
        {
            get { return Color.FromArgb(0xFF1AB542u); }
        }

        public Color InactiveIndicatorColor
        {
            get { return Color.Gray; }
        }

        public Color ButtonBackgroundColor
        {
            get
            {
                return Color.WhiteSmoke;
            }
        }

        public Color IconColor
        {
            get { return StrongContrastUiColor; }
        }

        public Color IconOverColor
        {
            // GrayUiColor is itself StrongContrastUiColor, so the hover icon color matches
            // IconColor.
            get { return GrayUiColor; }
        }

        public Color IconSelectedColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color IconUnfocusedColor
        {
            get { return SoftContrastUiColor; }
        }

        public Color IconUnfocusedBackgroundColor
        {
            get { return SoftContrastUiColor; }
        }

        public Color OverlayColor
        {
            // Resolves to the static ShadeColor, black, which is the same color HoverColor blends
            // toward.
            get { return ShadeColor; }
        }

        public Color BadgeBackgroundColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color BadgeBorderColor
        {
            get { return SoftContrastUiColor; }
        }

        /// <summary>
        /// The badge's pushed state comes from the accent through PushedColor, so it follows both
        /// the accent and the theme's blend color.
        /// </summary>
        public Color BadgePushedColor => PushedColor(BadgeBackgroundColor);

        public Color RichTextBoxBackgroundColor
        {
            get { return Color.White; }
        }

        public Color RichTextBoxBorderColor
        {
            get { return TextBoxHintColor; }
        }

        public Color DefaultTextBoxBackgroundColor
        {
            get { return Color.White; }
        }

        public Color DefaultTextBoxBorderColor
        {
            get { return Color.WhiteSmoke; }
        }

        public Color CoachMarkTextColor
        {
            get { return PrimaryTextColor; }
        }

        public Color KeyDownBorderColor
        {
            get { return InfoColor; }
        }

        public Color CoachMarkBackgroundColor
        {
            // Chained: PublishPopupBackgroundColor takes SecondaryBackgroundColor and applies
            // alpha 230. The coach mark therefore inherits both the theme color and that alpha
            // value.
            get { return PublishPopupBackgroundColor; }
        }

        public Color CoachMarkFrameColor
        {
            // Resolves through DefaultTextBoxBackgroundColor to white, no matter which theme is
            // active.
            get { return DefaultTextBoxBackgroundColor; }
        }

        public Color SearchOverlayBackgroundColor
        {
            get
            {
                Color color = SoftContrastUiColor;
                // A newly computed color is returned on each read, with alpha 215 applied to
                // SoftContrastUiColor.
                return color.WithAlpha(215);
            }
        }

        public Color PaletteTabTextColor
        {
            get { return MediumUiColor; }
        }

        public Color SimulationActiveColor
        {
            get { return Color.MediumSeaGreen; }
        }

        public Color CoachMarkShadowColor
        {
            get
            {
                Color color = ShadeColor;
                // Black with the alpha value 50, a faint version of the overlay shade.
                return color.WithAlpha(50);
            }
        }

        public Color PopupMenuItemSelectColor
        {
            get { return SelectionColor; }
        }

        public Color SearchOverlayBorderColor
        {
            get { return SelectionColor; }
        }

        public Color CommentPlacardColor
        {
            get { return SelectionColor; }
        }

        public Color CommentPlacardCollapsedColor
        {
            get
            {
                Color color = CommentPlacardColor;
                // Starts from CommentPlacardColor, which is SelectionColor, and sets alpha 50 for
                // the collapsed placard.
                return color.WithAlpha(50);
            }
        }

        public Color ExtDroppableBackColor
        {
            get { return Color.LightSkyBlue; }
        }

        public Color ExtSelectedBackColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color ExtBackColor
        {
            get { return Color.SkyBlue; }
        }

        public Color ExtTextColor
        {
            get { return Color.White; }
        }

        public Color ExtBorderColor
        {
            get { return Color.SteelBlue; }
        }

        /// <summary>
        /// Static, so it can be read without a palette instance. GlobalColor still finds it through
        /// reflection, because GetProperty also matches public static properties.
        /// </summary>
        public static Color FoldoutColor
        {
            get { return Color.Purple; }
        }

        /// <summary>
        /// Static as well: purple with alpha 100. The instance property FoldoutUnfocusedColor
        /// returns this same value.
        /// </summary>
        public static Color FoldoutCollapsedColor
        {
            get
            {
                Color color = FoldoutColor;
                return color.WithAlpha(100);
            }
        }

        public Color FoldoutUnfocusedColor
        {
            get { return FoldoutCollapsedColor; }
        }

        public Color FoldoutLightColor
        {
            get
            {
                Color color = FoldoutColor;
                // Blends purple with white using amount 0.2 to make the lighter foldout variant.
                return color.Blend(Color.White, 0.2);
            }
        }

        public Color FoldoutBorderColor
        {
            get { return FoldoutColor; }
        }

        public Color FoldoutLineColor
        {
            get { return Color.FromArgb(0xFFC9C9C9u); }
        }

        public Color HandleBackColorDefault
        {
            get { return Color.Gainsboro; }
        }

        public Color HandleBackColorClick
        {
            get
            {
                Color color = HandleBackColorDefault;
                // Gainsboro blended with the black ShadeColor at 0.25, a stronger blend than the
                // 0.1 that HoverColor uses.
                return color.Blend(ShadeColor, 0.25);
            }
        }

        public Color PanelExtBackColor
        {
            get
            {
                Color color = Color.SkyBlue;
                // SkyBlue with alpha 185. ExtBackColor uses SkyBlue with no alpha change.
                return color.WithAlpha(185);
            }
        }

        public Color PanelUnfocusedColor
        {
            get { return PanelUIColor; }
        }

        public Color PanelSelectedColor
        {
            get { return HighlightColor; }
        }

        public Color PanelCellSelectColor
        {
            get { return Color.Selection; }
        }

        public Color PanelCellHeaderColor
        {
            get { return Color.White; }
        }

        public Color HandleBorderColorDefault
        {
            get { return Color.Gray; }
        }

        public Color SlideRowColor
        {
            get { return Color.LightGray; }
        }

        public Color SlideRowUnFocusedColor
        {
            get
            {
                Color color = SlideRowColor;
                // The unfocused slide row keeps the LightGray hue and applies alpha 128.
                return color.WithAlpha(128);
            }
        }

        public Color SlideInOutRowColor
        {
            get { return Color.Silver; }
        }

        public Color SlideInOutRowUnFocusedColor
        {
            get
            {
                Color color = SlideInOutRowColor;
                // Silver with alpha 102 for the unfocused in/out slide row.
                return color.WithAlpha(102);
            }
        }

        public Color SliceExtBackColor
        {
            get { return Color.Violet; }
        }

        public Color CursorColor
        {
            get { return SelectionColor; }
        }

        public Color ExpandText
        {
            get { return Color.FromArgb(0xFFC2FE36u); }
        }

        public Color ExpandBorder
        {
            get { return Color.FromArgb(0xFFF8E71Cu); }
        }

        public Color ExpandBackground
        {
            get { return Color.FromArgb(0xFF9BDBFFu); }
        }

        public Color FrozenTableColumnHeaderColor
        {
            get { return Color.SkyBlue; }
        }

        public Color PlayingStateColor
        {
            get { return WarningColor; }
        }

        public Color PlayingStateHoverColor
        {
            get { return Color.Gold; }
        }

        public Color PlayingStateTextColor
        {
            get { return Color.FromArgb(0xFF63D540u); }
        }

        public Color DataGridSortIndicatorColor
        {
            get { return Color.DarkOrange; }
        }

        public Color DataGridInactiveColor
        {
            get { return Color.DimGray; }
        }

        public Color DataGridRowNumberTextColor
        {
            get { return DataGridTextColor; }
        }

        public Color DataGridRowNumberBackColor
        {
            // Computed through HoverColor, so row-number cells show the header color blended with
            // black at 0.1.
            get { return HoverColor(DataGridHeaderColor); }
        }

        public Color FloatingEditorContainerBorder
        {
            get { return PrimaryBorderColor; }
        }

        public Color FloatingEditorContainerHoverBorder
        {
            get
            {
                Color color = FloatingEditorContainerBorder;
                // The border color with alpha 80. When PrimaryBorderColor changes in a theme, this
                // changes with it.
                return color.WithAlpha(80);
            }
        }

        public Color FloatingEditorContainerBackColor
        {
            get { return PrimaryBackgroundColor; }
        }

        public Color AnnotationsMarkerBackgroundColor
        {
            // Reads the current global palette instead of this instance, like the other
            // GetCurrentColors-based members.
            get { return GlobalAppearance.GetCurrentColors().PrimaryUiAccentColor; }
        }

        public Color AnnotationsMarkerBorderColor
        {
            // Goes through the global palette's GrayUiColor, which is that palette's
            // StrongContrastUiColor.
            get { return GlobalAppearance.GetCurrentColors().GrayUiColor; }
        }

        public Color AnnotationsPopupItemHighlightBackgroundColor
        {
            get { return SoftContrastUiColor; }
        }

        public Color FootnoteTextColor
        {
            get { return Color.Charcoal; }
        }

        public Color PublishPopupCantGoBackTextColor
        {
            get { return Color.FromArgb(0xFFFFEB37u); }
        }

        public Color PublishPopupBackgroundColor
        {
            get
            {
                Color color = SecondaryBackgroundColor;
                return color.WithAlpha(230);
            }
        }

        public Color InvitationEditSelectionColor
        {
            get { return PrimaryUiAccentColor; }
        }

        public Color InvitationBackgroundColor
        {
            get { return Color.FromArgb(0xFFD47474u); }
        }

        public Color PublishingStatusTextColor
        {
            get { return PrimaryTextColor; }
        }

        public Color WelcomeScreenLeftColumnSeparatorColor
        {
            get { return Color.FromArgb(0xFFD7D7D7u); }
        }

        public Color WelcomeScreenTileColor
        {
            // Shares the low three bytes with the hover and button colors below. Tile and hover
            // differ only in the leading byte, 0xAA versus 0xDD.
            get { return Color.FromArgb(0xAA3C3C3Cu); }
        }

        public Color WelcomeScreenTileHoverColor
        {
            get { return Color.FromArgb(0xDD3C3C3Cu); }
        }

        public Color WelcomeScreenButtonColor
        {
            get { return Color.FromArgb(0xFF3C3C3Cu); }
        }

        public Color WelcomeScreenButtonBorderColor
        {
            get { return Color.FromArgb(0xFF353535u); }
        }

        public Color WelcomeScreenButtonHoverColor
        {
            get { return Color.FromArgb(0xFF464646u); }
        }

        public Color WelcomeScreenButtonPushedColor
        {
            get { return Color.FromArgb(0xDD464646u); }
        }

        public Color WelcomeScreenLinkColor
        {
            get { return Color.FromArgb(0xAA2B6260u); }
        }

        public Color DefaultTextColor
        {
            get { return Color.Charcoal; }
        }

        public Color DefaultTextBoxActiveBackgroundColor
        {
            get { return Color.White;
            }
        }

        protected Color DefaultColor
        {
            get { return Color.Charcoal; }
        }

        protected Color BrightColor
        {
            get { return Color.WhiteSmoke; }
        }

        /// <summary>
        /// Public, so GlobalColor can return it when called by name. GlobalColor also returns it
        /// for names that match no public property.
        /// </summary>
        public Color TRANSPARENT_COLOR
        {
            get
            {
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Private, so GlobalColor's reflection lookup does not find it and returns transparent for
        /// this name. The protected DefaultColor, BrightColor and PushedBlendColor get the same
        /// result.
        /// </summary>
        private Color SearchResultsBackgroundColor
        {
            get { return Color.Ivory; }
        }

        public Color ArchivedStyleColor
        {
            get
            {
                return Color.DimGray;
            }
        }

        public Color TourPopUpHeader
        {
            get { return Color.Charcoal; }
        }

        public Color TourPopUpHeaderTextColor
        {
            get { return Color.White; }
        }

        public Color TourPopUpBodyColor
        {
            get { return Color.White; }
        }

        public Color TourPopUpTextColor
        {
            get { return Color.Charcoal; }
        }

        public Color TourPopUpPrevTextColor
        {
            get { return Color.Gray; }
        }

        public Color TourPopUpBorderColor
        {
            get { return Color.Ivory; }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Per-instance cache for GlobalColor, keyed by property name. Created in the protected
        /// constructor, so each palette keeps its own cached values.
        /// </summary>
        private readonly Dictionary<string, Color> lookup;
        /// <summary>
        /// Static store for TemporaryGlobalColor entries, shared by every palette instance and
        /// created by the static constructor.
        /// </summary>
        private static readonly Dictionary<string, Color> tempMap;
        /// <summary>
        /// Palette returned by GetDefaultInstance. It is not assigned in this class, so it stays
        /// null until other code sets it.
        /// </summary>
        internal static Colors defaultInstance;

        /// <summary>
        /// Blend target for hovering, for HandleBackColorClick and for the overlay and shadow
        /// colors. It is the same for every theme.
        /// </summary>
        private static Color ShadeColor => Color.Black;
        private static double HoverBlendAmount => 0.1;
        private static double PushedBlendAmount => 0.7;

        #endregion

        #region TakingBackgroundColor
        /// <summary>
        /// The base version returns a new, empty dictionary on each read, so TakingBackgroundColor
        /// returns its input unchanged unless a subclass overrides this table.
        /// </summary>
        protected virtual Dictionary<Color, Color> LookupTableForTakingBackgroundColor => new();
        #endregion
        

        /// <summary>
        /// A new map is built on every read, with WhiteSmoke, Gray and Charcoal each mapped to
        /// DarkGray. Subclasses can override it to supply a different table.
        /// </summary>
        public virtual OrderedMap<Color, Color> MappingTable
        {
            get
            {
                var map = new OrderedMap<Color, Color>();
                map.Add(Color.WhiteSmoke, Color.DarkGray);
                map.Add(Color.Gray, Color.DarkGray);
                map.Add(Color.Charcoal, Color.DarkGray);
                return map;
            }
        }
        /// <summary>
        /// Swaps a color through LookupTableForTakingBackgroundColor. With the base empty table,
        /// passing WhiteSmoke returns WhiteSmoke.
        /// </summary>
        public Color TakingBackgroundColor(Color originalColor)
        {
            Color newColor = default;
            // The table is read once per call. A subclass that builds a new dictionary in its
            // getter therefore builds it once for each lookup.
            var isMatched = LookupTableForTakingBackgroundColor.TryGetValue(originalColor, out newColor);
            if (isMatched)
            {
                return newColor;
            }
            return originalColor;
        }

        public Color HoverColor(Color originalColor)
        {
            // Blends with the fixed black shade at amount 0.1, the same for all themes. For
            // example, HoverColor(TagColor) is orange blended with black at 0.1.
            return originalColor.Blend(ShadeColor, HoverBlendAmount);
        }

        public Color PushedColor(Color originalColor)
        {
            // Unlike HoverColor, the blend partner here comes from the subclass's
            // PushedBlendColor, with the fixed amount 0.7.
            return originalColor.Blend(PushedBlendColor, PushedBlendAmount);
        }

        /// <summary>
        /// Resolves a color from a string name. It checks the instance cache first, then the shared
        /// temporary keys, then a public property of the runtime type found by reflection. Only
        /// reflection results are added to the cache.
        /// </summary>
        public Color GlobalColor(string property)
        {
            // A blank name returns transparent right away, before any dictionary or reflection
            // lookup.
            if (StringHelper.IsBlank(property))
            {
                return Color.Transparent;
            }

            Color exportColor;
            // A cached name is answered from the first lookup. A property that reads the global
            // palette keeps the value it had at that first call.
            if (lookup.TryGetValue(property, out exportColor))
            {
                return exportColor;
            }
            // Keys made by TemporaryGlobalColor are found here. Because the static map is shared,
            // a key made through one palette also resolves through any other.
            if (tempMap.TryGetValue(property, out exportColor))
            {
                return exportColor;
            }

            // GetProperty uses the runtime subclass type and matches only public properties.
            // Protected and private colors are not found and fall through to transparent.
            PropertyInfo globalPropInfo = this.GetType().GetProperty(property);
            if (globalPropInfo == null)
            {
                return TRANSPARENT_COLOR;
            }

            // Unboxing to Color requires the property's value to be a Color, so only color
            // properties can be fetched this way.
            exportColor = (Color)globalPropInfo.GetValue(this);
            // Adds the name to the cache only after a successful reflection read. Unknown names
            // are not cached and are looked up again on each call.
            lookup.Add(property, exportColor);
            return exportColor;
        }

        /// <summary>
        /// Stores a color under the caller's key followed by a new GUID string. The same key can
        /// then be registered more than once without a clash, and the returned key is what
        /// GlobalColor expects.
        /// </summary>
        public string TemporaryGlobalColor(string key, Color val)
        {
            Guid rawUniqueKey = Guid.NewGuid();
            string uniqueKey = key + rawUniqueKey.ToString();
            // Written to the static map, so the entry is visible from every palette instance.
            tempMap.Add(uniqueKey, val);
            return uniqueKey;
        }

        /// <summary>
        /// Picks the primary contrast text color suited to a background. Transparent input, unless
        /// ignored, uses the active palette. Otherwise a dark color selects the dark palette's
        /// value and any other color the light palette's.
        /// </summary>
        public static Color BrightenColor(Color color, bool ignoreTransparency)
        {
            // With ignoreTransparency set to true, a transparent color skips this branch and is
            // classified only by IsDark.
            if (!ignoreTransparency && color.IsTransparent())
            {
                return GlobalAppearance.GetCurrentColors().PrimaryContrastTextColor;
            }
            if (color.IsDark())
            {
                return GlobalAppearance.Current.DarkColors.PrimaryContrastTextColor;
            }
            return GlobalAppearance.Current.LightColors.PrimaryContrastTextColor;
        }

        /// <summary>
        /// Same decision order as BrightenColor, but it returns SecondaryContrastTextColor from the
        /// chosen palette.
        /// </summary>
        public static Color ObscureColor(Color color, bool ignoreTransparency)
        {
            if (!ignoreTransparency && color.IsTransparent())
            {
                return GlobalAppearance.GetCurrentColors().SecondaryContrastTextColor;
            }
            if (color.IsDark())
            {
                return GlobalAppearance.Current.DarkColors.SecondaryContrastTextColor;
            }
            return GlobalAppearance.Current.LightColors.SecondaryContrastTextColor;
        }



        #region Construction

        /// <summary>
        /// Calls PrimaryResourceManager.EnsureInitialized before the cache is created, so that step
        /// runs before any subclass constructor body.
        /// </summary>
        protected Colors()
        {
            PrimaryResourceManager.EnsureInitialized();

            lookup = new Dictionary<string, Color>();
        }

        /// <summary>
        /// Runs once before any static member or instance is used. This ensures tempMap exists
        /// before TemporaryGlobalColor or GlobalColor reads it.
        /// </summary>
        static Colors()
        {
            PrimaryResourceManager.EnsureInitialized();

            tempMap = new Dictionary<string, Color>();
        }

        internal static bool IsDefaultInstanceMissing()
        {
            // Lets callers test for null before relying on GetDefaultInstance, which returns the
            // field as it is, including null.
            return defaultInstance == null;
        }

        internal static Colors GetDefaultInstance()
        {
            return defaultInstance;
        }

        #endregion
    }
}
