/*
 * Supplies the UI's colour palette: subclasses fill in the abstract colours, and the concrete
 * members derive the rest from them by aliasing, by changing alpha, or through Fade and Darken.
 * Static accessors hand out ThemePool's active theme. GetThemeColor resolves a colour from a name
 * string in three steps: a per-instance cache, then a static registry filled by
 * GetUniqueThemeColorName, then reflection over public properties. The icon helpers choose a
 * stroke or fill colour from the active, dark or light theme based on the background colour. A few
 * derived members read ThemePool.ActiveTheme instead of the instance they are called on.
 */
using System;
using System.Collections.Generic;
using Quaratia.Icons.Shared;
using ThemeColor = global::XrKJ.WrKo;
using Quaratia.RP.Core;
using StringUtils = global::MelsaVan.StringExtensions;
using Quaratia.RP.Core.Style.Properties;

namespace Quaratia.RP.Core
{
    /// <summary>
    /// A concrete theme overrides every abstract getter plus FadeTargetColor. It may also override
    /// AlternateColors and IconColorReplacements, which changes what GetAlternateThemeColor and
    /// SqdA return.
    /// </summary>
    public abstract class Theme
    {
        /// <summary>
        /// Per-instance memo of reflection results from GetThemeColor. Blank names, unknown names
        /// and registry names are never stored here.
        /// </summary>
        private readonly Dictionary<String, ThemeColor> _themeColorCache = new Dictionary<String, ThemeColor>();
        /// <summary>
        /// Static, so it is shared by every Theme instance. Only GetUniqueThemeColorName adds to
        /// it, and GetThemeColor reads it on any theme.
        /// </summary>
        private static readonly Dictionary<String, ThemeColor> ThemeColors = new Dictionary<String, ThemeColor>();

        /// <summary>The theme in use: the pool's active theme, read again on each call.</summary>
        public static Theme Current => ThemePool.ActiveTheme;

        /// <summary>The colours of the theme in use; a theme is its own colour set.</summary>
        public static Theme GetColors()
        {
            // The reference is not refreshed. A caller that keeps it keeps reading the theme that
            // was active at the call, while Current and GetCurrent re-read the pool on each
            // access.
            return ThemePool.ActiveTheme;
        }

        /// <summary>The theme in use, as Current (the name several readable callers use).</summary>
        public static Theme GetCurrent() => Current;

        // The readable callers reach the fonts of this build's UI renderer, hOX.TOf (whose colour
        // theme this class is, see TOf.Uqam), through the theme. These forward to TOf's member
        // that build C's twins use at the same place under norratra.HtN.

        /// <summary>
        /// The medium (9) default font, TOf.uqHr: the font of a Regular-size control (TOf.sqwB),
        /// norratra.HtN.BvNx in build C, whose labels and links use it.
        /// </summary>
        public orKY.DrKi GetDefaultFont() => global::hOX.TOf.Current.uqHr();

        /// <summary>Same font as GetDefaultFont, under the property name other callers use.</summary>
        public orKY.DrKi DefaultFont => global::hOX.TOf.Current.uqHr();

        /// <summary>
        /// Each theme supplies these abstract colours from here down to
        /// WelcomeStrongContrastTextColor. The concrete members below are built on them, so
        /// changing one shifts every alias that uses it; PrimaryUiAccentColor alone feeds
        /// AccentColor, SliderColor, CheckBoxCheckedColor and SnapGuideColor.
        /// </summary>
        public abstract ThemeColor PrimaryBackgroundColor { get; }
        public abstract ThemeColor MediumUiColor { get; }

        public abstract ThemeColor MediumPlusUiColor { get; }

        public abstract ThemeColor PrimaryTextColor { get; }

        public abstract ThemeColor MediumTextColor { get; }

        public abstract ThemeColor StrongContrastTextColor { get; }

        public abstract ThemeColor DisabledTextColor { get; }

        public abstract ThemeColor SecondaryBackgroundColor { get; }

        public abstract ThemeColor PrimaryBorderColor { get; }

        public abstract ThemeColor SecondaryBorderColor { get; }
        public abstract ThemeColor StrongBorderColor { get; }

        public abstract ThemeColor SoftContrastUiColor { get; }

        public abstract ThemeColor StrongContrastUiColor { get; }

        public abstract ThemeColor ToolbarBackgroundColor { get; }

        public abstract ThemeColor ToolbarBorderColor { get; }

        public abstract ThemeColor PopupBackgroundColor { get; }

        public abstract ThemeColor PopupBorderColor { get; }

        public abstract ThemeColor FloatingButtonBackgroundColor { get; }
        public abstract ThemeColor FloatingButtonMouseoverColor { get; }

        public abstract ThemeColor FloatingToolboxBackgroundColor { get; }

        public abstract ThemeColor FloatingDraggingHeaderColor { get; }

        public abstract ThemeColor FloatingContainerBorderColor { get; }

        public abstract ThemeColor HighlightColor { get; }

        public abstract ThemeColor GroupHighlightColor { get; }

        public abstract ThemeColor ToolboxBackgroundColor { get; }

        public abstract ThemeColor ToolboxBorderColor { get; }

        public abstract ThemeColor ToolboxHeaderColor { get; }

        public abstract ThemeColor ButtonMouseoverBackgroundColor { get; }

        public abstract ThemeColor ButtonPressedBackgroundColor { get; }

        public abstract ThemeColor TextBoxActiveBackgroundColor { get; }
        public abstract ThemeColor TextBoxEditBackgroundColor { get; }

        public abstract ThemeColor TextBoxBorderColor { get; }
        public abstract ThemeColor TextBoxActiveBorderColor { get; }

        public abstract ThemeColor TextBoxHintColor { get; }
        public abstract ThemeColor TextBoxTextColor { get; }

        public abstract ThemeColor TabGroupSelectedTabColor { get; }

        public abstract ThemeColor ContrastBackgroundColor { get; }

        public abstract ThemeColor TabGroupBackgroundColor { get; }
        public abstract ThemeColor IconFillColor { get; }

        public abstract ThemeColor TabGroupBorderColor { get; }

        public abstract ThemeColor TabGroupTextColor { get; }
        public abstract ThemeColor IconStrokeColor { get; }

        public abstract ThemeColor AnnotationChunkBackColor { get; }
        public abstract ThemeColor AnnotationLabelTextColor { get; }
        public abstract ThemeColor AnnotationSelectListTextColor { get; }

        public abstract ThemeColor AnnotationBorderColor { get; }
        public abstract ThemeColor AnnotationHeaderColor { get; }
        public abstract ThemeColor SelectListBackColor { get; }
        public abstract ThemeColor SelectListTextColor { get; }

        public abstract ThemeColor SelectListHoverColor { get; }
        public abstract ThemeColor SelectListSelectedColor { get; }

        public abstract ThemeColor SelectListBorderColor { get; }
        public abstract ThemeColor SelectListInfoSectionBackColor { get; }

        public abstract ThemeColor PrimaryUiAccentColor { get; }

        public abstract ThemeColor SecondaryUiAccentColor { get; }
        public abstract ThemeColor TertiaryUiAccentColor { get; }

        public abstract ThemeColor ScrollbarColor { get; }

        public abstract ThemeColor ScrollbarThumbColor { get; }
        public abstract ThemeColor ScrollbarTrackColor { get; }

        public abstract ThemeColor PreviewToolbarIconBackgroundColor { get; }

        public abstract ThemeColor PreviewToolbarBackgroundColor { get; }

        public abstract ThemeColor PreviewToolbarBorderColor { get; }
        public abstract ThemeColor PreviewToolbarTextColor { get; }

        public abstract ThemeColor PanelUIColor { get; }

        public abstract ThemeColor PanelBorderColor { get; }
        public abstract ThemeColor PanelHeaderColor { get; }

        public abstract ThemeColor DataGridTextColor { get; }
        public abstract ThemeColor DataGridBorderColor { get; }

        public abstract ThemeColor DataGridHeaderBackColor { get; }
        public abstract ThemeColor DataGridHeaderForeColor { get; }
        public abstract ThemeColor DataGridHeaderMouseOverColor { get; }

        public abstract ThemeColor DataGridHeaderBorderColor { get; }
        public abstract ThemeColor DataGridRowColor { get; }
        public abstract ThemeColor DataGridRowAltColor { get; }

        public abstract ThemeColor DataGridSelectedRowColor { get; }
        public abstract ThemeColor DataGridBackgroundColor { get; }

        public abstract ThemeColor FloatingEditorContainerMouseOverColor { get; }

        public abstract ThemeColor DataGridFullHighlightColor { get; }
        public abstract ThemeColor DataGridPartialHighlightColor { get; }
        public abstract ThemeColor DataGridHighlightColor { get; }

        public abstract ThemeColor DataGridEditCellColor { get; }
        public abstract ThemeColor DataGridEditBorderColor { get; }
        public abstract ThemeColor DataGridLineColor { get; }
        public abstract ThemeColor DataGridCellTextColor { get; }

        public abstract ThemeColor IxToolboxBackColor { get; }

        public abstract ThemeColor IxToolboxBorderColor { get; }
        public abstract ThemeColor IxToolboxHeaderColor { get; }
        public abstract ThemeColor IxTreeNodeBackColor { get; }
        public abstract ThemeColor IxTreeNodeTextColor { get; }

        public abstract ThemeColor IxTreeNodeSelectedColor { get; }

        public abstract ThemeColor IxTreeLineColor { get; }
        public abstract ThemeColor IxEventTextColor { get; }
        public abstract ThemeColor IxActionTextColor { get; }
        public abstract ThemeColor IxCaseTextColor { get; }

        public abstract ThemeColor IxConditionTextColor { get; }
        public abstract ThemeColor IxTargetTextColor { get; }

        public abstract ThemeColor WelcomeScreenLeftBackgroundColor { get; }
        public abstract ThemeColor WelcomeScreenBackgroundColor { get; }

        public abstract ThemeColor WelcomeScreenRightColumnSeparatorColor { get; }

        public abstract ThemeColor WelcomeStrongContrastTextColor { get; }

        /// <summary>
        /// Only Fade reads this, mixing it in with FadeAmount 0.7. Each theme therefore decides
        /// what its disabled and faded colours move toward.
        /// </summary>
        protected abstract ThemeColor FadeTargetColor { get; }

        /// <summary>
        /// Members that return ThemeColor static values give the same colour whatever subclass the
        /// theme is.
        /// </summary>
        public ThemeColor SelectionColor => ThemeColor.Selection;

        public ThemeColor SecondarySelectionColor => ThemeColor.knfX();

        public ThemeColor WarningColor => ThemeColor.BnTp();

        public ThemeColor SuccessColor => ThemeColor.Rnfp();

        public ThemeColor EmphasisColor => StrongContrastUiColor;

        public ThemeColor AccentColor => PrimaryUiAccentColor;

        public ThemeColor LabelTextColor => PrimaryTextColor;

        public ThemeColor ActiveSelectionColor => SelectionColor;

        public ThemeColor LinkMouseoverColor => PrimaryUiAccentColor;

        public ThemeColor ButtonMouseoverColor => ButtonMouseoverBackgroundColor;

        /// <summary>
        /// Reads the pool's active theme, not this instance. On a dark theme object, while a light
        /// theme is active, it returns the light theme's PrimaryBorderColor.
        /// </summary>
        public ThemeColor GlobalBorderColor => ThemePool.ActiveTheme.PrimaryBorderColor;

        public ThemeColor NodeTextColor => PrimaryTextColor;

        public ThemeColor NodeTextEditingColor => MediumTextColor;

        public ThemeColor InfoColor => ThemeColor.unfx();

        public ThemeColor FloatingButtonBorderColor => PrimaryTextColor;

        public ThemeColor FloatingButtonTextColor => ThemeColor.Hnf8();

        public ThemeColor FloatingPanelBackgroundColor => SecondaryBackgroundColor;

        public ThemeColor FloatingToolboxHeaderColor => PrimaryBorderColor;

        public ThemeColor PrimaryButtonColor => ThemeColor.RnfP();

        public ThemeColor PrimaryButtonForegroundColor => PrimaryButtonTextColor;

        /// <summary>
        /// Trace: PrimaryButtonForegroundColor is PrimaryButtonTextColor, which is White(). The
        /// result is Fade(White()), so it differs by theme only through FadeTargetColor.
        /// </summary>
        public ThemeColor ButtonDisabledTextColor => Fade(PrimaryButtonForegroundColor);

        public ThemeColor PrimaryButtonDisabledColor => Fade(PrimaryButtonColor);

        /// <summary>
        /// Darken always mixes with black by 0.1, so this result is the same for every theme.
        /// </summary>
        public ThemeColor PrimaryButtonPressedColor => Darken(PrimaryButtonColor);

        public ThemeColor DangerButtonColor => ThemeColor.qnTz();

        public ThemeColor DangerButtonPressedColor => Darken(DangerButtonColor);

        public ThemeColor AccentButtonColor => PrimaryUiAccentColor;

        public ThemeColor PrimaryButtonTextColor => ThemeColor.White();

        public ThemeColor AccentButtonDisabledTextColor => Fade(PrimaryButtonTextColor);

        public ThemeColor AccentButtonDisabledColor => Fade(AccentButtonColor);

        public ThemeColor AccentButtonPressedColor => Darken(AccentButtonColor);

        public ThemeColor SecondaryButtonBorderColor => PrimaryUiAccentColor;

        public ThemeColor SecondaryButtonTextColor => PrimaryUiAccentColor;

        public ThemeColor SecondaryButtonDisabledBorderColor => Fade(SecondaryButtonBorderColor);

        public ThemeColor ButtonHighlightColor => PrimaryTextColor;

        /// <summary>
        /// All three button-group colours use the active theme's accent, not this instance's.
        /// Mouseover gets alpha 150, highlight alpha 40, and selected keeps the colour as it is.
        /// </summary>
        public ThemeColor ButtonGroupMouseoverColor => ThemePool.ActiveTheme.PrimaryUiAccentColor.WithAlpha(150);

        public ThemeColor ButtonGroupSelectedColor => ThemePool.ActiveTheme.PrimaryUiAccentColor;

        public ThemeColor ButtonGroupHighlightColor => ThemePool.ActiveTheme.PrimaryUiAccentColor.WithAlpha(40);

        public ThemeColor ToggleOnColor => ThemeColor.FromArgb(4279940418u);

        public ThemeColor ToggleOffColor => ThemeColor.NnTn();

        public ThemeColor ToggleKnobColor => ThemeColor.InTI();

        public ThemeColor TextBoxLinkMouseOverColor => StrongContrastUiColor;

        public ThemeColor LinkEmphasisColor => EmphasisColor;

        public ThemeColor CheckBoxCheckedColor => PrimaryUiAccentColor;

        public ThemeColor CheckBoxBackgroundColor => SoftContrastUiColor;

        public ThemeColor RadioButtonBackgroundColor => SoftContrastUiColor;

        /// <summary>
        /// ShadeBaseColor is the static ThemeColor.Black, so the check mark is the same in every
        /// theme.
        /// </summary>
        public ThemeColor CheckMarkColor => ShadeBaseColor;

        public ThemeColor SliderColor => PrimaryUiAccentColor;

        public ThemeColor SliderTrackColor => SoftContrastUiColor;

        public ThemeColor SliderDisabledColor => Fade(SliderColor);

        public ThemeColor RichTextBoxBackgroundColor => ThemeColor.White();

        public ThemeColor RichTextBoxHintColor => TextBoxHintColor;

        public ThemeColor TooltipTextColor => ThemeColor.White();

        public ThemeColor TooltipBackgroundColor => ThemeColor.InTI();

        public ThemeColor CoachMarkTextColor => PrimaryTextColor;

        public ThemeColor CoachMarkAccentColor => SecondarySelectionColor;

        /// <summary>
        /// Chain: PublishPopupBackgroundColor, which is this theme's SecondaryBackgroundColor with
        /// alpha 230.
        /// </summary>
        public ThemeColor CoachMarkBackgroundColor => PublishPopupBackgroundColor;

        public ThemeColor CoachMarkButtonTextColor => TooltipTextColor;

        /// <summary>
        /// Alpha 215 is applied to this instance's SoftContrastUiColor.
        /// </summary>
        public ThemeColor OverlayBackgroundColor => SoftContrastUiColor.WithAlpha(215);

        public ThemeColor OverlayTextColor => MediumUiColor;

        public ThemeColor ValidColor => ThemeColor.Rnfp();

        /// <summary>
        /// Black with alpha 50, the same for every theme.
        /// </summary>
        public ThemeColor ShadowColor => ShadeBaseColor.WithAlpha(50);

        public ThemeColor SelectionBorderColor => SelectionColor;

        public ThemeColor SelectionHandleColor => SelectionColor;

        public ThemeColor SelectionFillBaseColor => SelectionColor;

        /// <summary>
        /// Chain: SelectionFillBaseColor to SelectionColor to ThemeColor.Selection, then alpha 50.
        /// </summary>
        public ThemeColor SelectionFillColor => SelectionFillBaseColor.WithAlpha(50);

        public ThemeColor GuideColor => ThemeColor.JnfS();

        public ThemeColor SnapGuideColor => PrimaryUiAccentColor;

        public ThemeColor ExtBackColor => ThemeColor.xnTq();

        public ThemeColor ExtTextColor => ThemeColor.White();

        public ThemeColor ComponentColor => ThemeColor.inTy();

        public ThemeColor ComponentLightColor => ThemeColor.FromArgb(4291277048u);

        public ThemeColor ComponentBackgroundColor => ThemeColor.FromArgb(4293583356u);

        /// <summary>
        /// Calls unQJ directly with White and 0.2 instead of going through Fade, so FadeTargetColor
        /// has no effect here.
        /// </summary>
        public ThemeColor ComponentFadedColor => ComponentColor.unQJ(ThemeColor.White(), 0.2);

        public ThemeColor ComponentBorderColor => ComponentColor;

        public ThemeColor DynamicPanelColor => ThemeColor.FromArgb(4291414473u);

        public ThemeColor RepeaterColor => ThemeColor.LnfV();

        /// <summary>
        /// Mixes with black by 0.25, a larger amount than the 0.1 Darken uses.
        /// </summary>
        public ThemeColor RepeaterDarkColor => RepeaterColor.unQJ(ShadeBaseColor, 0.25);

        /// <summary>
        /// Same base as ExtBackColor but with alpha 185. PanelExtPressedColor darkens this value.
        /// </summary>
        public ThemeColor PanelExtBackColor => ThemeColor.xnTq().WithAlpha(185);

        public ThemeColor PanelBackColor => PanelUIColor;

        public ThemeColor ToolboxDragHintBackgroundColor => HighlightColor;

        public ThemeColor PanelSelectionColor => ThemeColor.Selection;

        public ThemeColor SliceTextColor => ThemeColor.White();

        public ThemeColor SliceBorderColor => ThemeColor.NnTn();

        public ThemeColor SliceColor => ThemeColor.ynT4();

        public ThemeColor SliceFillColor => SliceColor.WithAlpha(128);

        public ThemeColor SliceExtBackColor => ThemeColor.rnfw();

        public ThemeColor HotspotBorderColor => SelectionColor;

        public ThemeColor ErrorColor => ThemeColor.FromArgb(4290969142u);

        public ThemeColor AlertColor => ThemeColor.FromArgb(4294502172u);

        public ThemeColor NoticeColor => ThemeColor.FromArgb(4288404479u);

        public ThemeColor ExtHighlightColor => ThemeColor.xnTq();

        public ThemeColor ValidationWarningColor => WarningColor;

        public ThemeColor ValidationErrorColor => ThemeColor.OnTb();

        public ThemeColor ValidationNeutralColor => ThemeColor.FromArgb(4284732736u);

        public ThemeColor ValidationInfoColor => ThemeColor.qnL4();

        public ThemeColor ArchivedTextColor => ThemeColor.GnKQ();

        public ThemeColor DataGridRowNumberTextColor => DataGridTextColor;

        public ThemeColor DataGridBorderPressedColor => Darken(DataGridBorderColor);

        public ThemeColor DataGridSelectedRowFadedColor => DataGridSelectedRowColor.WithAlpha(100);

        public ThemeColor DividerColor => PrimaryBorderColor;

        public ThemeColor DividerFadedColor => DividerColor.WithAlpha(80);

        public ThemeColor DataGridLastColumnColor => PrimaryBackgroundColor;

        /// <summary>
        /// Like GlobalBorderColor, both canvas colours follow the active theme. CanvasEmphasisColor
        /// resolves to the active theme's StrongContrastUiColor through EmphasisColor.
        /// </summary>
        public ThemeColor CanvasAccentColor => ThemePool.ActiveTheme.PrimaryUiAccentColor;

        public ThemeColor CanvasEmphasisColor => ThemePool.ActiveTheme.EmphasisColor;

        public ThemeColor CanvasGridColor => SoftContrastUiColor;

        public ThemeColor FootnoteTextColor => ThemeColor.BnTe();

        public ThemeColor FootnoteBackgroundColor => ThemeColor.FromArgb(4294961975u);

        /// <summary>
        /// CoachMarkBackgroundColor also resolves here, so both change together.
        /// </summary>
        public ThemeColor PublishPopupBackgroundColor => SecondaryBackgroundColor.WithAlpha(230);

        public ThemeColor PublishPopupAccentColor => PrimaryUiAccentColor;

        public ThemeColor PublishPopupBorderColor => ThemeColor.FromArgb(4292113524u);

        public ThemeColor PublishPopupTextColor => PrimaryTextColor;

        public ThemeColor WelcomeScreenLeftColumnSeparatorColor => ThemeColor.FromArgb(4292335575u);

        public ThemeColor WelcomeScreenOverlayColor => ThemeColor.FromArgb(2856074300u);

        public ThemeColor WelcomeScreenShadeColor => ThemeColor.FromArgb(3711712316u);

        public ThemeColor WelcomeScreenTileColor => ThemeColor.FromArgb(4282137660u);

        public ThemeColor WelcomeScreenTileTextColor => ThemeColor.FromArgb(4281677109u);

        public ThemeColor WelcomeScreenTileBorderColor => ThemeColor.FromArgb(4282795590u);

        public ThemeColor WelcomeScreenTileHoverColor => ThemeColor.FromArgb(3712370246u);

        public ThemeColor WelcomeScreenTileShadowColor => ThemeColor.FromArgb(2854969952u);

        public ThemeColor DefaultTextColor => ThemeColor.BnTe();

        public ThemeColor DefaultTextBoxActiveBackgroundColor => ThemeColor.White();

        protected ThemeColor BaseTextColor => ThemeColor.BnTe();

        protected ThemeColor BaseBackgroundColor => ThemeColor.InTI();

        /// <summary>
        /// Transparent white, ThemeColor.znLg(). GetThemeColor returns it for unknown names.
        /// </summary>
        public ThemeColor TRANSPARENT_COLOR => ThemeColor.znLg();

        private ThemeColor DefaultUnsetColor => ThemeColor.NnLO();

        public ThemeColor ArchivedStyleColor => ThemeColor.GnKQ();

        public ThemeColor TourPopUpHeader => ThemeColor.InTu();

        public ThemeColor TourPopUpHeaderTextColor => ThemeColor.White();

        public ThemeColor TourPopUpBodyColor => ThemeColor.FromArgb(4293980657u);

        public ThemeColor TourPopUpTextColor => ThemeColor.Hnf8();

        public ThemeColor TourPopUpPrevTextColor => ThemeColor.anTG();

        public ThemeColor UnsetColor => ThemeColor.NnLO();

        // Build B's callers name the colours below by these names only; the values follow build C's
        // twin (norratra.HtN and Themes.ColorTheme) where a twin call site was found.
        public ThemeColor BqkY() => Fade(DangerButtonColor);

        /// <summary>
        /// These aliases are methods, not properties. GetThemeColor cannot find them by name and
        /// returns TRANSPARENT_COLOR for them.
        /// </summary>
        public ThemeColor Hqk1() => Darken(TourPopUpHeader);

        public ThemeColor Eq6b() => Darken(SecondaryButtonBorderColor);

        public ThemeColor bqAT() => PrimaryUiAccentColor;

        public ThemeColor vqAP() => StrongContrastUiColor;

        public ThemeColor QqAw() => SoftContrastUiColor;

        public ThemeColor Yqk0() => StrongContrastUiColor;

        public ThemeColor mqk8() => MediumPlusUiColor;

        public ThemeColor bq6z() => WarningColor;

        public ThemeColor Aqsj() => Darken(WarningColor);

        public ThemeColor PqsG() => Fade(WarningColor);

        public ThemeColor Bqdb() => ThemeColor.Hnf8();

        public ThemeColor iqdp() => MediumPlusUiColor;

        public ThemeColor dqAC() => SoftContrastUiColor;

        public ThemeColor hqkw() => PrimaryBorderColor;

        public ThemeColor Qq6S() => StrongContrastUiColor;

        public ThemeColor vq6y() => PrimaryUiAccentColor;

        public ThemeColor Mq6P() => HighlightColor;

        public ThemeColor Lq6L() => PrimaryUiAccentColor;

        public ThemeColor qq6o() => MediumTextColor;

        public ThemeColor Lq6A() => HighlightColor;

        public ThemeColor Jq6f() => MediumUiColor;

        public ThemeColor GqkX() => PrimaryUiAccentColor;

        public ThemeColor kqAt() => SecondaryBackgroundColor;

        public ThemeColor jqAB() => StrongContrastUiColor;

        public ThemeColor Xq6I() => PrimaryBorderColor;

        public ThemeColor RqdP() => TabGroupSelectedTabColor;

        public ThemeColor MqAh() => PrimaryUiAccentColor;

        public ThemeColor DqAK() => SecondaryUiAccentColor;

        public ThemeColor Gq6D() => PrimaryTextColor;

        public ThemeColor Aqda() => PopupBackgroundColor;

        /// <summary>
        /// Trace: ButtonMouseoverColor is this theme's ButtonMouseoverBackgroundColor, which is
        /// then mixed toward FadeTargetColor by 0.7.
        /// </summary>
        public ThemeColor ButtonDisabledColor() => Fade(ButtonMouseoverColor);

        /// <summary>
        /// Trace: Darken(xnTq() with alpha 185), which mixes in black by 0.1.
        /// </summary>
        public ThemeColor PanelExtPressedColor() => Darken(PanelExtBackColor);

        public ThemeColor PanelExtHoverColor() => ExtHighlightColor;

        public ThemeColor SelectedPressedTextColor() => PrimaryButtonTextColor;

        public ThemeColor TeamCreateColor() => SuccessColor;

        public ThemeColor TeamOperationColor() => InfoColor;

        public ThemeColor TeamSaveColor() => PrimaryUiAccentColor;

        /// <summary>
        /// Returns the colour IconColorReplacements maps the input to, or the input itself.
        /// </summary>
        public ThemeColor SqdA(ThemeColor color)
        {
            ThemeColor replacement;

            // Each call reads IconColorReplacements, which in the base class builds a new
            // three-entry map. InTI, NnTn and BnTe come back as onTk, and any other colour is
            // returned unchanged.
            return IconColorReplacements.TryGetValue(color, out replacement) ? replacement : color;
        }

        /// <summary>
        /// Static, so Darken, CheckMarkColor and ShadowColor share this black value across all
        /// themes.
        /// </summary>
        private static ThemeColor ShadeBaseColor => ThemeColor.Black;

        /// <summary>
        /// Passed to unQJ as the third argument by Darken.
        /// </summary>
        private static double DarkenAmount => 0.1;

        /// <summary>
        /// Passed to unQJ as the third argument by Fade, together with FadeTargetColor.
        /// </summary>
        private static double FadeAmount => 0.7;

        protected virtual Dictionary<ThemeColor, ThemeColor> AlternateColors
        {
            // The base class returns a fresh empty dictionary on every read.
            // GetAlternateThemeColor therefore returns its input unchanged unless a subclass
            // overrides this, and edits to a returned dictionary do not reach the next read.
            get { return new Dictionary<ThemeColor, ThemeColor>(); }
        }

        public virtual ColorMap<ThemeColor, ThemeColor> IconColorReplacements
        {
            get
            {
                // Built anew on each access, so a caller that edits the returned map does not
                // affect later lookups.
                var replacements = new ColorMap<ThemeColor, ThemeColor>();
                replacements.Add(ThemeColor.InTI(), ThemeColor.onTk());
                replacements.Add(ThemeColor.NnTn(), ThemeColor.onTk());
                replacements.Add(ThemeColor.BnTe(), ThemeColor.onTk());
                return replacements;
            }
        }

        public ThemeColor GetAlternateThemeColor(ThemeColor themeColor)
        {
            ThemeColor alternate;

            // A colour that is absent from AlternateColors comes back as itself, so the method
            // never fails on an unmapped colour.
            return AlternateColors.TryGetValue(themeColor, out alternate) ? alternate : themeColor;
        }

        public ThemeColor Darken(ThemeColor c)
        {
            // Darken(c) equals c.unQJ(Black, 0.1) for every theme.
            return c.unQJ(ShadeBaseColor, DarkenAmount);
        }

        public ThemeColor Fade(ThemeColor c)
        {
            // Fade(c) equals c.unQJ(FadeTargetColor, 0.7), so the result depends on the theme the
            // call is made on.
            return c.unQJ(FadeTargetColor, FadeAmount);
        }

        public ThemeColor GetThemeColor(string colorName)
        {
            // Blank names return znLg, the same value as TRANSPARENT_COLOR, before any lookup, so
            // they never reach the cache or reflection.
            if (StringUtils.IsBlank(colorName))
            {
                return ThemeColor.znLg();
            }

            ThemeColor color;
            // The instance cache is checked first, so a name resolved once through reflection is
            // not looked up again on this theme.
            if (_themeColorCache.TryGetValue(colorName, out color))
            {
                return color;
            }

            // Second step: names registered by GetUniqueThemeColorName resolve on every theme,
            // because the registry is static.
            if (ThemeColors.TryGetValue(colorName, out color))
            {
                return color;
            }

            // GetType() is the runtime subclass, so properties declared there are found too. The
            // name must match a public property exactly, with the same case.
            var property = GetType().GetProperty(colorName);
            if (property == null)
            {
                // Unknown names are not cached, so each repeat lookup runs reflection again.
                return TRANSPARENT_COLOR;
            }

            // The value is read once and then frozen in the cache.
            // GetThemeColor("GlobalBorderColor") keeps the border colour of the theme that was
            // active at the first call, even after the pool's active theme changes.
            color = (ThemeColor)property.GetValue(this);
            _themeColorCache.Add(colorName, color);
            return color;
        }

        public string GetUniqueThemeColorName(String baseName, ThemeColor colorValue)
        {
            var guid = Guid.NewGuid();
            // Guid.ToString() gives the 36-character hyphenated form. A baseName of "Fill" becomes
            // "Fill" followed by those 36 characters.
            var name = baseName + guid.ToString();
            // Stored in the static registry, so the name resolves through GetThemeColor on any
            // theme, not only on this one.
            ThemeColors.Add(name, colorValue);
            return name;
        }

        public static ThemeColor GetIconStrokeColor(ThemeColor backgroundColor, bool forceContrast)
        {
            // With forceContrast false and InZG() true on the background, the active theme's
            // colour is used. With forceContrast true this test is skipped and the choice rests on
            // RnZI() alone.
            if (!forceContrast && backgroundColor.InZG())
            {
                return ThemePool.ActiveTheme.IconStrokeColor;
            }

            // RnZI() picks the pool's dark theme. Otherwise the light theme is used, so the method
            // always returns some theme's IconStrokeColor.
            if (backgroundColor.RnZI())
            {
                return ThemePool.Current.DarkTheme.IconStrokeColor;
            }

            return ThemePool.Current.LightTheme.IconStrokeColor;
        }

        public static ThemeColor GetIconFillColor(ThemeColor backgroundColor, bool forceContrast)
        {
            // Uses the same three-way choice as GetIconStrokeColor, but returns IconFillColor.
            if (!forceContrast && backgroundColor.InZG())
            {
                return ThemePool.ActiveTheme.IconFillColor;
            }

            if (backgroundColor.RnZI())
            {
                return ThemePool.Current.DarkTheme.IconFillColor;
            }

            return ThemePool.Current.LightTheme.IconFillColor;
        }
    }
}
