/*
 * Defines an abstract base in which concrete subclasses supply base colours through abstract
 * properties, and the base class derives the remaining colours from them. Derived colours are
 * computed on every read. Each one comes from a fixed nxAg.NxAU value, from another member, from
 * the Darken and Lighten helpers, or from the object that norratra.HtN.avcn() returns.
 * GetColorByName finds a colour by string in this order: a per-instance cache, then a static table
 * that RegisterColor fills under generated names and that all instances share, then reflection
 * over the runtime type's public properties. ResolveColor and kvQc map one colour to another
 * through overridable tables, and two static helpers pick contrasting text or surface colours from
 * objects reached through norratra.HtN.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Themes
{
    /// <summary>
    /// Subclasses must implement every abstract colour plus LightenTargetColor. The protected
    /// constructor does nothing, so no setup call has to come before properties can be read.
    /// </summary>
    public abstract class ColorTheme
    {
        /// <summary>
        /// Per-instance cache for GetColorByName, keyed by property name. It is filled only after a
        /// reflection lookup succeeds, so a name that matches no property is looked up again on
        /// every call. Once a name is cached, later calls return the stored value even if the
        /// property would now compute something different, for example a property that reads
        /// norratra.HtN.avcn().
        /// </summary>
        private readonly Dictionary<string, nxAg.NxAU> colorCache = new Dictionary<string, nxAg.NxAU>();
        /// <summary>
        /// Static, so a name added through RegisterColor on any instance is visible to
        /// GetColorByName on every instance. The shown code never removes entries.
        /// </summary>
        private static readonly Dictionary<string, nxAg.NxAU> registeredColors = new Dictionary<string, nxAg.NxAU>();

        /// <summary>
        /// Base colours each subclass must supply. Many derived members below read them, so
        /// changing one base value changes every member that returns it, directly or through
        /// WithAlpha, Darken or Lighten.
        /// </summary>
        public abstract nxAg.NxAU PrimaryBackgroundColor { get; }
        public abstract nxAg.NxAU MediumUiColor { get; }
        public abstract nxAg.NxAU LightUiColor { get; }
        public abstract nxAg.NxAU PrimaryTextColor { get; }
        public abstract nxAg.NxAU MediumTextColor { get; }
        public abstract nxAg.NxAU StrongContrastTextColor { get; }
        public abstract nxAg.NxAU DisabledTextColor { get; }
        public abstract nxAg.NxAU SecondaryBackgroundColor { get; }
        public abstract nxAg.NxAU PrimaryBorderColor { get; }
        public abstract nxAg.NxAU MediumBorderColor { get; }
        public abstract nxAg.NxAU LightBorderColor { get; }
        public abstract nxAg.NxAU SoftContrastUiColor { get; }
        public abstract nxAg.NxAU StrongContrastUiColor { get; }
        public abstract nxAg.NxAU ToolbarBackgroundColor { get; }
        public abstract nxAg.NxAU ToolbarBorderColor { get; }
        public abstract nxAg.NxAU ToolbarAccountSeparatorColor { get; }
        public abstract nxAg.NxAU PopupBorderColor { get; }
        public abstract nxAg.NxAU PopupBackgroundColor { get; }
        public abstract nxAg.NxAU MenuBackgroundColor { get; }
        public abstract nxAg.NxAU MenuTextColor { get; }
        public abstract nxAg.NxAU MenuHighlightColor { get; }
        public abstract nxAg.NxAU MenuSeparatorColor { get; }
        public abstract nxAg.NxAU HighlightColor { get; }
        public abstract nxAg.NxAU GroupHighlightColor { get; }
        public abstract nxAg.NxAU ToolboxBackgroundColor { get; }
        public abstract nxAg.NxAU ToolboxBorderColor { get; }
        public abstract nxAg.NxAU ToolboxHeaderColor { get; }
        public abstract nxAg.NxAU ButtonHoverBackgroundColor { get; }
        public abstract nxAg.NxAU ButtonPressedColor { get; }
        public abstract nxAg.NxAU TextBoxDisabledColor { get; }
        public abstract nxAg.NxAU TextBoxActiveBackgroundColor { get; }
        public abstract nxAg.NxAU TextBoxEditBackgroundColor { get; }
        public abstract nxAg.NxAU TextBoxBorderColor { get; }
        public abstract nxAg.NxAU TextBoxFocusBorderColor { get; }
        public abstract nxAg.NxAU TextBoxHintColor { get; }
        public abstract nxAg.NxAU TextBoxTextColor { get; }
        public abstract nxAg.NxAU TabGroupSelectedTabColor { get; }
        public abstract nxAg.NxAU ContrastBackgroundColor { get; }
        public abstract nxAg.NxAU TabGroupBackgroundColor { get; }
        public abstract nxAg.NxAU ContrastingSurfaceColor { get; }
        public abstract nxAg.NxAU CanvasBorderColor { get; }
        public abstract nxAg.NxAU RulerBackgroundColor { get; }
        public abstract nxAg.NxAU ContrastingTextColor { get; }
        public abstract nxAg.NxAU AnnotationChunkBackColor { get; }
        public abstract nxAg.NxAU AnnotationLabelTextColor { get; }
        public abstract nxAg.NxAU AnnotationSelectListTextColor { get; }
        public abstract nxAg.NxAU AnnotationBorderColor { get; }
        public abstract nxAg.NxAU AnnotationSelectedBackColor { get; }
        public abstract nxAg.NxAU AnnotationSelectedTextColor { get; }
        public abstract nxAg.NxAU SelectListBackColor { get; }
        public abstract nxAg.NxAU SelectListTextColor { get; }
        public abstract nxAg.NxAU SelectListHighlightColor { get; }
        public abstract nxAg.NxAU SelectListBorderColor { get; }
        public abstract nxAg.NxAU SelectListInfoSectionBackColor { get; }
        /// <summary>
        /// Read directly by LinkColor, LinkMouseoverColor, PrimaryButtonColor, both
        /// secondary-button colours, CheckBoxCheckedColor, ToggleOnColor, SnapGuideColor,
        /// PublishPopupAccentColor and IconSelectedColor. The primary button's pressed and disabled
        /// colours are Darken and Lighten of it.
        /// </summary>
        public abstract nxAg.NxAU PrimaryUiAccentColor { get; }
        public abstract nxAg.NxAU ButtonBorderColor { get; }
        public abstract nxAg.NxAU ButtonMouseOverBorderColor { get; }
        public abstract nxAg.NxAU ButtonPressedBorderColor { get; }
        public abstract nxAg.NxAU ButtonTextColor { get; }
        public abstract nxAg.NxAU ButtonDisabledTextColor { get; }
        public abstract nxAg.NxAU PreviewToolbarIconBackgroundColor { get; }
        public abstract nxAg.NxAU PreviewToolbarBackgroundColor { get; }
        public abstract nxAg.NxAU PreviewToolbarTextColor { get; }
        public abstract nxAg.NxAU PreviewToolbarBorderColor { get; }
        public abstract nxAg.NxAU PanelUIColor { get; }
        public abstract nxAg.NxAU PanelBorderColor { get; }
        public abstract nxAg.NxAU PanelHeaderColor { get; }
        public abstract nxAg.NxAU DataGridHeaderTextColor { get; }
        public abstract nxAg.NxAU DataGridHeaderColor { get; }
        public abstract nxAg.NxAU DataGridHeaderBorderColor { get; }
        public abstract nxAg.NxAU DataGridGridLineColor { get; }
        public abstract nxAg.NxAU DataGridHeaderMouseOverColor { get; }
        public abstract nxAg.NxAU DataGridHeaderSelectedColor { get; }
        public abstract nxAg.NxAU DataGridRowColor { get; }
        public abstract nxAg.NxAU DataGridRowAltColor { get; }
        public abstract nxAg.NxAU DataGridTextColor { get; }
        public abstract nxAg.NxAU DataGridSelectedRowColor { get; }
        public abstract nxAg.NxAU DataGridBackgroundColor { get; }
        public abstract nxAg.NxAU FloatingEditorContainerMouseOverColor { get; }
        public abstract nxAg.NxAU DataGridFullHighlightColor { get; }
        public abstract nxAg.NxAU DataGridPartialHighlightColor { get; }
        public abstract nxAg.NxAU DataGridHighlightColor { get; }
        public abstract nxAg.NxAU FloatingEditorContainerColor { get; }
        public abstract nxAg.NxAU FloatingEditorBorderColor { get; }
        public abstract nxAg.NxAU ScrollBarColor { get; }
        public abstract nxAg.NxAU ScrollBarThumbColor { get; }
        public abstract nxAg.NxAU IxToolboxBackColor { get; }
        public abstract nxAg.NxAU IxToolboxBorderColor { get; }
        public abstract nxAg.NxAU IxToolboxHeaderColor { get; }
        public abstract nxAg.NxAU IxTreeNodeBackColor { get; }
        public abstract nxAg.NxAU IxTreeNodeTextColor { get; }
        public abstract nxAg.NxAU IxTreeNodeSelectedColor { get; }
        public abstract nxAg.NxAU IxTreeNodeSelectedTextColor { get; }
        public abstract nxAg.NxAU IxTreeNodeHoverColor { get; }
        public abstract nxAg.NxAU SplitterColor { get; }
        public abstract nxAg.NxAU TooltipBackgroundColor { get; }
        public abstract nxAg.NxAU TooltipTextColor { get; }
        public abstract nxAg.NxAU TooltipBorderColor { get; }
        public abstract nxAg.NxAU WelcomeScreenLeftBackgroundColor { get; }
        public abstract nxAg.NxAU WelcomeScreenBackgroundColor { get; }
        public abstract nxAg.NxAU WelcomeScreenRightColumnSeparatorColor { get; }
        public abstract nxAg.NxAU WelcomeStrongContrastTextColor { get; }
        /// <summary>
        /// Only Lighten reads this. It is the colour passed to imoM with 0.7, so every
        /// Lighten-derived member, such as the disabled button colours and ToggleDisabledColor,
        /// depends on what the subclass returns here.
        /// </summary>
        protected abstract nxAg.NxAU LightenTargetColor { get; }

        /// <summary>
        /// From here on, members are expression-bodied and evaluated on each read rather than
        /// stored. Declaration order therefore does not matter when one refers to another declared
        /// further down.
        /// </summary>
        public nxAg.NxAU SelectionColor => nxAg.NxAU.Selection;
        public nxAg.NxAU InfoColor => nxAg.NxAU.qmFZ();
        public nxAg.NxAU WarningColor => nxAg.NxAU.JmVI();
        public nxAg.NxAU SuccessColor => nxAg.NxAU.AmFI();
        /// <summary>
        /// Chained aliases: CheckBoxMouseOverBorderColor returns FocusColor, which returns
        /// StrongContrastUiColor. A subclass changes all three by overriding that one base
        /// property.
        /// </summary>
        public nxAg.NxAU FocusColor => StrongContrastUiColor;
        public nxAg.NxAU LinkColor => PrimaryUiAccentColor;
        public nxAg.NxAU LabelTextColor => PrimaryTextColor;
        public nxAg.NxAU LinkSelectedColor => SelectionColor;
        public nxAg.NxAU LinkMouseoverColor => PrimaryUiAccentColor;
        public nxAg.NxAU ButtonMouseoverColor => ButtonHoverBackgroundColor;
        /// <summary>
        /// Reads PrimaryBorderColor from the object norratra.HtN.avcn() returns, not from this
        /// instance, so every instance yields that object's value. The same holds for the
        /// button-group colours, CurrentAccentColor and CurrentFocusColor.
        /// </summary>
        public nxAg.NxAU CurrentThemeBorderColor => norratra.HtN.avcn().PrimaryBorderColor;
        public nxAg.NxAU NodeTextColor => PrimaryTextColor;
        public nxAg.NxAU NodeTextEditingColor => MediumTextColor;
        public nxAg.NxAU NodeTextSelectedColor => nxAg.NxAU.kmFW();
        public nxAg.NxAU NodeIconColor => PrimaryTextColor;
        public nxAg.NxAU NodeTextDisabledColor => nxAg.NxAU.AmF8();
        public nxAg.NxAU FloatingToolboxBackgroundColor => SecondaryBackgroundColor;
        public nxAg.NxAU FloatingToolboxHeaderColor => PrimaryBorderColor;
        public nxAg.NxAU DestructiveButtonColor => nxAg.NxAU.lmFP();
        /// <summary>
        /// Two-step chain: this returns PrimaryButtonTextColor, which returns nxAg.NxAU.gmHA(). The
        /// disabled text colour on the next line is Lighten of that, that is
        /// gmHA().imoM(LightenTargetColor, 0.7).
        /// </summary>
        public nxAg.NxAU DestructiveButtonTextColor => PrimaryButtonTextColor;
        public nxAg.NxAU DestructiveButtonDisabledTextColor => Lighten(DestructiveButtonTextColor);
        public nxAg.NxAU DestructiveButtonDisabledColor => Lighten(DestructiveButtonColor);
        /// <summary>
        /// Pressed variants use Darken, which passes ShadeColor and 0.1 to imoM. Disabled variants
        /// use Lighten, which passes LightenTargetColor and 0.7.
        /// </summary>
        public nxAg.NxAU DestructiveButtonPressedColor => Darken(DestructiveButtonColor);
        public nxAg.NxAU ConfirmButtonColor => nxAg.NxAU.imV2();
        public nxAg.NxAU ConfirmButtonPressedColor => Darken(ConfirmButtonColor);
        public nxAg.NxAU PrimaryButtonColor => PrimaryUiAccentColor;
        public nxAg.NxAU PrimaryButtonTextColor => nxAg.NxAU.gmHA();
        public nxAg.NxAU PrimaryButtonDisabledTextColor => Lighten(PrimaryButtonTextColor);
        public nxAg.NxAU PrimaryButtonDisabledColor => Lighten(PrimaryButtonColor);
        public nxAg.NxAU PrimaryButtonPressedColor => Darken(PrimaryButtonColor);
        public nxAg.NxAU SecondaryButtonBorderColor => PrimaryUiAccentColor;
        public nxAg.NxAU SecondaryButtonTextColor => PrimaryUiAccentColor;
        public nxAg.NxAU SecondaryButtonDisabledBorderColor => Lighten(SecondaryButtonBorderColor);
        public nxAg.NxAU ButtonGroupTextColor => PrimaryTextColor;
        /// <summary>
        /// The three button-group colours all start from the accent of the object
        /// norratra.HtN.avcn() returns and differ only in the WithAlpha call: 150 on mouse-over,
        /// none when selected, and 40 as background.
        /// </summary>
        public nxAg.NxAU ButtonGroupMouseOverColor => norratra.HtN.avcn().PrimaryUiAccentColor.WithAlpha(150);
        public nxAg.NxAU ButtonGroupSelectedColor => norratra.HtN.avcn().PrimaryUiAccentColor;
        public nxAg.NxAU ButtonGroupBackgroundColor => norratra.HtN.avcn().PrimaryUiAccentColor.WithAlpha(40);
        /// <summary>
        /// Built from a packed uint literal through nxAg.NxAU.vm72, so it does not depend on any
        /// subclass colour. The same applies to the other vm72 members below.
        /// </summary>
        public nxAg.NxAU BadgeColor => nxAg.NxAU.vm72(4279940418u);
        public nxAg.NxAU BadgeTextColor => nxAg.NxAU.smFS();
        public nxAg.NxAU BadgeBorderColor => nxAg.NxAU.BmFU();
        public nxAg.NxAU CheckBoxBorderColor => StrongContrastUiColor;
        public nxAg.NxAU CheckBoxMouseOverBorderColor => FocusColor;
        public nxAg.NxAU CheckBoxCheckedColor => PrimaryUiAccentColor;
        public nxAg.NxAU CheckBoxBackgroundColor => SoftContrastUiColor;
        public nxAg.NxAU CheckBoxDisabledColor => SoftContrastUiColor;
        /// <summary>
        /// CheckMarkColor and ShadowColor both read the private static ShadeColor, which is
        /// nxAg.NxAU.Black; ShadowColor adds WithAlpha(50).
        /// </summary>
        public nxAg.NxAU CheckMarkColor => ShadeColor;
        public nxAg.NxAU ToggleOnColor => PrimaryUiAccentColor;
        public nxAg.NxAU ToggleOffColor => SoftContrastUiColor;
        public nxAg.NxAU ToggleDisabledColor => Lighten(ToggleOnColor);
        public nxAg.NxAU RichTextBoxBackgroundColor => nxAg.NxAU.gmHA();
        public nxAg.NxAU RichTextBoxHintColor => TextBoxHintColor;
        public nxAg.NxAU CoachMarkHeaderTextColor => nxAg.NxAU.gmHA();
        public nxAg.NxAU CoachMarkBorderColor => nxAg.NxAU.BmFU();
        public nxAg.NxAU CoachMarkTextColor => PrimaryTextColor;
        public nxAg.NxAU CoachMarkAccentColor => InfoColor;
        /// <summary>
        /// Returns PublishPopupBackgroundColor, declared further down as
        /// SecondaryBackgroundColor.WithAlpha(230), so coach marks follow the subclass's secondary
        /// background.
        /// </summary>
        public nxAg.NxAU CoachMarkBackgroundColor => PublishPopupBackgroundColor;
        public nxAg.NxAU CoachMarkButtonTextColor => CoachMarkHeaderTextColor;
        public nxAg.NxAU ModalOverlayColor => SoftContrastUiColor.WithAlpha(215);
        public nxAg.NxAU ProgressBarBackgroundColor => MediumUiColor;
        public nxAg.NxAU ProgressBarColor => nxAg.NxAU.AmFI();
        public nxAg.NxAU ShadowColor => ShadeColor.WithAlpha(50);
        public nxAg.NxAU SelectionBorderColor => SelectionColor;
        public nxAg.NxAU SelectionHandleColor => SelectionColor;
        public nxAg.NxAU SelectionFillBaseColor => SelectionColor;
        /// <summary>
        /// Goes SelectionFillBaseColor, then SelectionColor, then nxAg.NxAU.Selection, and finally
        /// applies WithAlpha(50).
        /// </summary>
        public nxAg.NxAU SelectionFillColor => SelectionFillBaseColor.WithAlpha(50);
        public nxAg.NxAU GuideColor => nxAg.NxAU.jmFw();
        public nxAg.NxAU SnapGuideColor => PrimaryUiAccentColor;
        public nxAg.NxAU GridColor => nxAg.NxAU.AmFc();
        public nxAg.NxAU ExtTextColor => nxAg.NxAU.gmHA();
        public nxAg.NxAU ExtBackColor => nxAg.NxAU.umVh();
        public nxAg.NxAU ExtBorderColor => nxAg.NxAU.vm72(4291277048u);
        public nxAg.NxAU ExtHighlightColor => nxAg.NxAU.vm72(4293583356u);
        /// <summary>
        /// Passes gmHA() and 0.2 to imoM on ExtBackColor. MasterDarkColor below uses the same call
        /// shape with ShadeColor and 0.25, a larger amount than the 0.1 that Darken uses.
        /// </summary>
        public nxAg.NxAU ExtLightBackColor => ExtBackColor.imoM(nxAg.NxAU.gmHA(), 0.2);
        public nxAg.NxAU ExtAccentColor => ExtBackColor;
        public nxAg.NxAU MasterBorderColor => nxAg.NxAU.vm72(4291414473u);
        public nxAg.NxAU MasterColor => nxAg.NxAU.mmFG();
        public nxAg.NxAU MasterDarkColor => MasterColor.imoM(ShadeColor, 0.25);
        /// <summary>
        /// Starts from nxAg.NxAU.AmFc(), the same value GridColor and RepeaterColor return, then
        /// applies WithAlpha(185).
        /// </summary>
        public nxAg.NxAU PanelExtBackColor => nxAg.NxAU.AmFc().WithAlpha(185);
        public nxAg.NxAU PanelBackColor => PanelUIColor;
        public nxAg.NxAU PanelHighlightColor => HighlightColor;
        public nxAg.NxAU PanelSelectionColor => nxAg.NxAU.Selection;
        public nxAg.NxAU PanelTextColor => nxAg.NxAU.gmHA();
        public nxAg.NxAU PanelBorderDarkColor => nxAg.NxAU.smFS();
        public nxAg.NxAU SliceColor => nxAg.NxAU.omVy();
        public nxAg.NxAU SliceFillColor => SliceColor.WithAlpha(128);
        public nxAg.NxAU SliceExtBackColor => nxAg.NxAU.KmF3();
        public nxAg.NxAU HotspotBorderColor => SelectionColor;
        public nxAg.NxAU HotspotColor => nxAg.NxAU.vm72(4290969142u);
        public nxAg.NxAU InteractionColor => nxAg.NxAU.vm72(4294502172u);
        public nxAg.NxAU DynamicPanelColor => nxAg.NxAU.vm72(4288404479u);
        public nxAg.NxAU RepeaterColor => nxAg.NxAU.AmFc();
        public nxAg.NxAU WarningBorderColor => WarningColor;
        public nxAg.NxAU ErrorColor => nxAg.NxAU.omVb();
        public nxAg.NxAU DisabledBorderColor => nxAg.NxAU.vm72(4284732736u);
        public nxAg.NxAU LinkedColor => nxAg.NxAU.Rm8y();
        public nxAg.NxAU InactiveColor => nxAg.NxAU.ImHq();
        public nxAg.NxAU DataGridRowNumberTextColor => DataGridHeaderTextColor;
        /// <summary>
        /// DataGridHeaderPressedColor is Darken of the subclass's DataGridHeaderColor.
        /// DataGridLightBorderColor goes through DataGridBorderColor to PrimaryBorderColor and then
        /// applies WithAlpha(80).
        /// </summary>
        public nxAg.NxAU DataGridHeaderPressedColor => Darken(DataGridHeaderColor);
        public nxAg.NxAU DataGridBorderColor => PrimaryBorderColor;
        public nxAg.NxAU DataGridLightBorderColor => DataGridBorderColor.WithAlpha(80);
        public nxAg.NxAU DataGridEmptyBackgroundColor => PrimaryBackgroundColor;
        public nxAg.NxAU CurrentAccentColor => norratra.HtN.avcn().PrimaryUiAccentColor;
        public nxAg.NxAU CurrentFocusColor => norratra.HtN.avcn().FocusColor;
        public nxAg.NxAU FootnoteBackgroundColor => SoftContrastUiColor;
        public nxAg.NxAU FootnoteTextColor => nxAg.NxAU.KmF6();
        public nxAg.NxAU NoteColor => nxAg.NxAU.vm72(4294961975u);
        public nxAg.NxAU PublishPopupBackgroundColor => SecondaryBackgroundColor.WithAlpha(230);
        public nxAg.NxAU PublishPopupAccentColor => PrimaryUiAccentColor;
        public nxAg.NxAU PublishPopupBorderColor => nxAg.NxAU.vm72(4292113524u);
        public nxAg.NxAU PublishPopupTextColor => PrimaryTextColor;
        public nxAg.NxAU WelcomeScreenLeftColumnSeparatorColor => nxAg.NxAU.vm72(4292335575u);
        public nxAg.NxAU WelcomeTileOverlayColor => nxAg.NxAU.vm72(2856074300u);
        public nxAg.NxAU WelcomeTileOverlayHoverColor => nxAg.NxAU.vm72(3711712316u);
        public nxAg.NxAU WelcomeTileBackgroundColor => nxAg.NxAU.vm72(4282137660u);
        public nxAg.NxAU WelcomeTileBorderColor => nxAg.NxAU.vm72(4281677109u);
        public nxAg.NxAU WelcomeTileHoverColor => nxAg.NxAU.vm72(4282795590u);
        public nxAg.NxAU WelcomeTileHoverOverlayColor => nxAg.NxAU.vm72(3712370246u);
        public nxAg.NxAU WelcomeTileShadowColor => nxAg.NxAU.vm72(2854969952u);
        public nxAg.NxAU DefaultTextColor => nxAg.NxAU.KmF6();
        public nxAg.NxAU DefaultTextBoxActiveBackgroundColor => nxAg.NxAU.gmHA();
        protected nxAg.NxAU DefaultBorderColor => nxAg.NxAU.KmF6();
        protected nxAg.NxAU DefaultDarkBorderColor => nxAg.NxAU.BmFU();
        /// <summary>
        /// GetColorByName returns this for a name with no matching property. An empty name gets
        /// nxAg.NxAU.Lmoe() directly, which is the same expression.
        /// </summary>
        public nxAg.NxAU TRANSPARENT_COLOR => nxAg.NxAU.Lmoe();
        public nxAg.NxAU ArchivedStyleColor => nxAg.NxAU.ImHq();
        public nxAg.NxAU TourPopUpHeader => nxAg.NxAU.dmFp();
        public nxAg.NxAU TourPopUpHeaderTextColor => nxAg.NxAU.gmHA();
        public nxAg.NxAU TourPopUpBodyColor => nxAg.NxAU.vm72(4293980657u);
        public nxAg.NxAU TourPopUpTextColor => nxAg.NxAU.AmF8();
        public nxAg.NxAU TourPopUpPrevTextColor => nxAg.NxAU.wmF2();
        public nxAg.NxAU TourPopUpDotColor => nxAg.NxAU.bmd3();

        /// <summary>
        /// The three icon colours reuse base colours, and the accessors below return them several
        /// times each.
        /// </summary>
        public nxAg.NxAU IconColor => StrongContrastUiColor;
        public nxAg.NxAU IconSelectedColor => PrimaryUiAccentColor;
        public nxAg.NxAU IconUnfocusedColor => SoftContrastUiColor;

        // Build C's callers reach the colours through these obfuscated accessors.
        public nxAg.NxAU QvET() => IconSelectedColor;
        /// <summary>
        /// Each accessor here returns a member of this instance with no logic of its own, and
        /// several return the same member: FvEt, wvIt and hvIA give IconColor; dvIi and ACeQ give
        /// RepeaterColor; PCer and nCet give CanvasBorderColor. Removing or renaming a target
        /// property affects every accessor that returns it.
        /// </summary>
        public nxAg.NxAU FvEt() => IconColor;
        public nxAg.NxAU FvEm() => IconUnfocusedColor;
        public nxAg.NxAU wvIt() => IconColor;
        public nxAg.NxAU hvIA() => IconColor;
        public nxAg.NxAU GvEz() => IconSelectedColor;
        public nxAg.NxAU yvIM() => IconUnfocusedColor;
        public nxAg.NxAU evEr() => DynamicPanelColor;
        public nxAg.NxAU dvIi() => RepeaterColor;
        public nxAg.NxAU ACeQ() => RepeaterColor;
        public nxAg.NxAU uvEc() => HotspotColor;
        public nxAg.NxAU EvE9() => SelectionColor;
        public nxAg.NxAU lvEF() => SelectionHandleColor;
        public nxAg.NxAU pvE2() => SelectionBorderColor;
        public nxAg.NxAU tvIJ() => SelectionBorderColor;
        public nxAg.NxAU dvGt() => LinkSelectedColor;
        public nxAg.NxAU ivGT() => LinkSelectedColor;
        public nxAg.NxAU Lvlh() => ButtonGroupSelectedColor;
        public nxAg.NxAU avG7() => PrimaryButtonColor;
        public nxAg.NxAU gvGV() => PrimaryButtonPressedColor;
        public nxAg.NxAU LvGH() => PrimaryButtonDisabledColor;
        public nxAg.NxAU NvGd() => PrimaryButtonDisabledTextColor;
        public nxAg.NxAU dvGP() => ConfirmButtonColor;
        public nxAg.NxAU UvGI() => ConfirmButtonPressedColor;
        /// <summary>
        /// vvGG, AvGb and MvlB build values that no named property holds: Lighten of
        /// ConfirmButtonColor, Darken of TourPopUpHeader and Darken of SecondaryButtonBorderColor.
        /// </summary>
        public nxAg.NxAU vvGG() => Lighten(ConfirmButtonColor);
        public nxAg.NxAU ovGZ() => TourPopUpHeader;
        public nxAg.NxAU AvGb() => Darken(TourPopUpHeader);
        public nxAg.NxAU ivlu() => SecondaryButtonBorderColor;
        public nxAg.NxAU MvlB() => Darken(SecondaryButtonBorderColor);
        public nxAg.NxAU zvlm() => SecondaryButtonDisabledBorderColor;
        public nxAg.NxAU uvGf() => ButtonBorderColor;
        public nxAg.NxAU MvGc() => DisabledBorderColor;
        public nxAg.NxAU AvER() => CheckBoxCheckedColor;
        public nxAg.NxAU LvEu() => CheckBoxMouseOverBorderColor;
        public nxAg.NxAU TvE4() => CheckBoxBorderColor;
        public nxAg.NxAU GvEZ() => ModalOverlayColor;
        public nxAg.NxAU ovGu() => NodeTextDisabledColor;
        public nxAg.NxAU zvGR() => NodeTextSelectedColor;
        public nxAg.NxAU rvG4() => NodeTextEditingColor;
        public nxAg.NxAU fvEB() => NodeIconColor;
        public nxAg.NxAU fvEi() => RichTextBoxHintColor;
        public nxAg.NxAU kvEX() => SuccessColor;
        public nxAg.NxAU evEj() => ArchivedStyleColor;
        public nxAg.NxAU YvGm() => InactiveColor;
        public nxAg.NxAU OvIx() => SliceColor;
        public nxAg.NxAU MvIp() => SnapGuideColor;
        public nxAg.NxAU VvI6() => GuideColor;
        public nxAg.NxAU GvIv() => GridColor;
        public nxAg.NxAU JvGU() => CurrentFocusColor;
        public nxAg.NxAU HvE8() => PanelBackColor;
        public nxAg.NxAU tvGS() => LinkColor;
        public nxAg.NxAU lvEM() => PanelBorderDarkColor;
        public nxAg.NxAU NvIz() => FootnoteBackgroundColor;
        public nxAg.NxAU Wvl0() => DataGridHeaderPressedColor;
        public nxAg.NxAU HCiA() => LightUiColor;
        public nxAg.NxAU gCeJ() => TextBoxDisabledColor;
        public nxAg.NxAU aCeP() => TextBoxEditBackgroundColor;
        public nxAg.NxAU uCiP() => SecondaryBackgroundColor;
        public nxAg.NxAU YCi5() => ToolbarBorderColor;
        public nxAg.NxAU qCiy() => ToolbarBorderColor;
        public nxAg.NxAU ICeq() => PreviewToolbarBackgroundColor;
        public nxAg.NxAU pCeB() => PreviewToolbarBorderColor;
        public nxAg.NxAU UCeT() => PreviewToolbarTextColor;
        public nxAg.NxAU ECib() => LightBorderColor;
        public nxAg.NxAU ACeN() => ButtonTextColor;
        public nxAg.NxAU ECie() => ButtonDisabledTextColor;
        public nxAg.NxAU gCiH() => SelectListHighlightColor;
        public nxAg.NxAU bCeC() => SelectListBackColor;
        public nxAg.NxAU HCeM() => DataGridTextColor;
        public nxAg.NxAU PCer() => CanvasBorderColor;
        public nxAg.NxAU nCet() => CanvasBorderColor;
        public nxAg.NxAU aCen() => RulerBackgroundColor;
        public nxAg.NxAU pCix() => PopupBackgroundColor;
        public nxAg.NxAU sCii() => TabGroupBackgroundColor;
        public nxAg.NxAU EvGr() => ButtonGroupSelectedColor;
        public nxAg.NxAU aCiY() => TabGroupSelectedTabColor;
        public nxAg.NxAU nCin() => MenuTextColor;
        public nxAg.NxAU XCia() => MenuSeparatorColor;
        public nxAg.NxAU SCeS() => DataGridGridLineColor;
        public nxAg.NxAU ACeh() => DataGridHeaderBorderColor;
        public nxAg.NxAU yCed() => DataGridHeaderColor;
        public nxAg.NxAU qCeb() => DataGridHeaderTextColor;
        public nxAg.NxAU qCeH() => DataGridHeaderSelectedColor;
        public nxAg.NxAU zCe6() => FloatingEditorBorderColor;
        public nxAg.NxAU ECeR() => FloatingEditorContainerColor;
        public nxAg.NxAU FCeg() => ScrollBarColor;
        public nxAg.NxAU xCeW() => ScrollBarThumbColor;
        public nxAg.NxAU VCeA() => SplitterColor;
        public nxAg.NxAU wCep() => PanelBorderColor;
        public nxAg.NxAU ACeL() => PanelHeaderColor;
        public nxAg.NxAU fCef() => TabGroupBackgroundColor;
        public nxAg.NxAU fCe2() => ToolboxBackgroundColor;
        public nxAg.NxAU FCiE() => ToolboxHeaderColor;
        public nxAg.NxAU NCej() => AnnotationSelectedTextColor;
        public nxAg.NxAU QCeo() => IxToolboxHeaderColor;
        public nxAg.NxAU pCeK() => IxToolboxBorderColor;
        public nxAg.NxAU RCex() => IxTreeNodeSelectedTextColor;
        public nxAg.NxAU PCei() => IxTreeNodeSelectedColor;
        public nxAg.NxAU hCee() => IxTreeNodeHoverColor;
        public nxAg.NxAU ICi1() => TextBoxFocusBorderColor;
        /// <summary>
        /// CvQn and KvQS forward to GetColorByName and ResolveColor, so they follow the same lookup
        /// order and the same override table.
        /// </summary>
        public nxAg.NxAU CvQn(string name) => GetColorByName(name);
        public nxAg.NxAU KvQS(nxAg.NxAU color) => ResolveColor(color);

        /// <summary>
        /// Maps a colour through ColorReplacements and returns it unchanged when there is no entry.
        /// ColorReplacements builds a new table on each read, so every call allocates and fills
        /// one. With the default table, BmFU(), smFS() and KmF6() come back as rmV0(), and any
        /// other colour comes back as passed.
        /// </summary>
        public nxAg.NxAU kvQc(nxAg.NxAU color)
        {
            nxAg.NxAU replacement;
            if (ColorReplacements.TryGetValue(color, out replacement))
            {
                return replacement;
            }
            return color;
        }

        /// <summary>
        /// Black is the target Darken passes to imoM, and it also feeds CheckMarkColor, ShadowColor
        /// and MasterDarkColor.
        /// </summary>
        private static nxAg.NxAU ShadeColor => nxAg.NxAU.Black;
        /// <summary>
        /// Amounts passed to imoM: 0.1 toward ShadeColor in Darken, and 0.7 toward
        /// LightenTargetColor in Lighten.
        /// </summary>
        private static double DarkenAmount => 0.1;
        private static double LightenAmount => 0.7;

        /// <summary>
        /// Empty by default and rebuilt on each read, so ResolveColor returns its argument
        /// unchanged unless a subclass overrides this. An override that builds its table inside the
        /// getter will rebuild it on every ResolveColor call.
        /// </summary>
        protected virtual Dictionary<nxAg.NxAU, nxAg.NxAU> ColorOverrides => new Dictionary<nxAg.NxAU, nxAg.NxAU>();

        /// <summary>
        /// Public and virtual, so subclasses can replace the three default mappings. In the shown
        /// code, kvQc is the only reader.
        /// </summary>
        public virtual sPO.LPv<nxAg.NxAU, nxAg.NxAU> ColorReplacements
        {
            get
            {
                sPO.LPv<nxAg.NxAU, nxAg.NxAU> replacements = new sPO.LPv<nxAg.NxAU, nxAg.NxAU>();
                replacements.Add(nxAg.NxAU.BmFU(), nxAg.NxAU.rmV0());
                replacements.Add(nxAg.NxAU.smFS(), nxAg.NxAU.rmV0());
                replacements.Add(nxAg.NxAU.KmF6(), nxAg.NxAU.rmV0());
                return replacements;
            }
        }

        /// <summary>
        /// Looks the colour up in ColorOverrides, the protected table, not in ColorReplacements,
        /// which kvQc uses. A miss returns the input as passed.
        /// </summary>
        public nxAg.NxAU ResolveColor(nxAg.NxAU color)
        {
            nxAg.NxAU resolved;
            if (ColorOverrides.TryGetValue(color, out resolved))
            {
                return resolved;
            }
            return color;
        }

        /// <summary>
        /// Example: ConfirmButtonPressedColor is ConfirmButtonColor.imoM(Black, 0.1). The target
        /// and amount are fixed, so the result depends only on the input colour.
        /// </summary>
        public nxAg.NxAU Darken(nxAg.NxAU color)
        {
            return color.imoM(ShadeColor, DarkenAmount);
        }

        /// <summary>
        /// Same shape as Darken, but the target comes from the subclass's LightenTargetColor, so
        /// the same input can give different results in different subclasses.
        /// </summary>
        public nxAg.NxAU Lighten(nxAg.NxAU color)
        {
            return color.imoM(LightenTargetColor, LightenAmount);
        }

        /// <summary>
        /// Example: the first call with "ToolbarBorderColor" misses both tables, finds the
        /// subclass's public property, stores its value in colorCache and returns it; a second call
        /// returns the stored value. A name that matches no public property returns
        /// TRANSPARENT_COLOR and is not cached.
        /// </summary>
        public nxAg.NxAU GetColorByName(string name)
        {
            // This check runs before the dictionary lookups, since Dictionary.TryGetValue throws
            // ArgumentNullException on a null key.
            if (global::MelsaVan.StringExtensions.IsEmpty(name))
            {
                return nxAg.NxAU.Lmoe();
            }
            nxAg.NxAU color;
            if (colorCache.TryGetValue(name, out color))
            {
                return color;
            }
            // Registered names are checked after the cache but before reflection, and they are not
            // copied into colorCache.
            if (registeredColors.TryGetValue(name, out color))
            {
                return color;
            }
            // GetType() returns the runtime subclass, so overridden abstract properties are found.
            // GetProperty(string) matches public properties by exact, case-sensitive name.
            PropertyInfo property = GetType().GetProperty(name);
            if (property == null)
            {
                return TRANSPARENT_COLOR;
            }
            // The cast requires the property to be of type nxAg.NxAU. A name such as
            // ColorReplacements refers to a property of another type, so the cast throws
            // InvalidCastException.
            color = (nxAg.NxAU)property.GetValue(this);
            colorCache.Add(name, color);
            return color;
        }

        /// <summary>
        /// Stores the colour in the static table under the prefix plus a new GUID in its default
        /// hyphenated form. Repeated calls with the same prefix and colour therefore create
        /// separate entries instead of colliding in Dictionary.Add. Callers must keep the returned
        /// name to look the colour up through GetColorByName. A null prefix concatenates as an
        /// empty string.
        /// </summary>
        public string RegisterColor(string prefix, nxAg.NxAU color)
        {
            System.Guid id = System.Guid.NewGuid();
            string name = prefix + id.ToString();
            registeredColors.Add(name, color);
            return name;
        }

        /// <summary>
        /// Chooses among three sources. If ignoreCurrentTheme is false and background.SmVc() is
        /// true, it reads the object from norratra.HtN.avcn(). Otherwise it reads hvnz from
        /// norratra.HtN.Current when background.cmVp() is true, and vvnL when it is false. With
        /// ignoreCurrentTheme true, the &amp;&amp; short-circuits and SmVc() is never called.
        /// </summary>
        public static nxAg.NxAU GetContrastingTextColor(nxAg.NxAU background, bool ignoreCurrentTheme)
        {
            if (!ignoreCurrentTheme && background.SmVc())
            {
                return norratra.HtN.avcn().ContrastingTextColor;
            }
            if (background.cmVp())
            {
                return norratra.HtN.Current.hvnz.ContrastingTextColor;
            }
            return norratra.HtN.Current.vvnL.ContrastingTextColor;
        }

        /// <summary>
        /// Makes the same three-way choice as GetContrastingTextColor but reads
        /// ContrastingSurfaceColor, so the two methods pick from the same object for any given
        /// background and flag.
        /// </summary>
        public static nxAg.NxAU GetContrastingSurfaceColor(nxAg.NxAU background, bool ignoreCurrentTheme)
        {
            if (!ignoreCurrentTheme && background.SmVc())
            {
                return norratra.HtN.avcn().ContrastingSurfaceColor;
            }
            if (background.cmVp())
            {
                return norratra.HtN.Current.hvnz.ContrastingSurfaceColor;
            }
            return norratra.HtN.Current.vvnL.ContrastingSurfaceColor;
        }

        /// <summary>
        /// Both dictionaries are set by their field initialisers before this empty body runs, so
        /// subclasses need no base-class setup.
        /// </summary>
        protected ColorTheme()
        {
        }
    }
}
