/*
 * Supplies a fixed colour scheme by overriding the colour properties of the Quaratia Theme class
 * with expression-bodied getters, so nothing is cached and every read builds its value afresh.
 * Most properties return a WrKo factory result or a QnQG or rnQO literal. The rest read other
 * properties of this class, so changing one source colour changes every property that reads it. A
 * few getters read the theme returned by TOf.Uqam() at call time, so their result depends on that
 * object rather than on this class alone.
 */
using hOX;
using XrKJ;

namespace nOG
{
    /// <summary>
    /// This class maps UI elements to their colors.
    /// </summary>
    public class EOq : global::Quaratia.RP.Core.Theme
    {
        /// <summary>
        /// Read by TextBoxEditBackgroundColor, ToolbarBackgroundColor,
        /// WelcomeScreenBackgroundColor, DataGridRowColor, SelectListBackColor and
        /// DataGridEditCellColor. These reads go through the virtual property, so a subclass
        /// overriding it moves all of them at once.
        /// </summary>
        public override WrKo PrimaryBackgroundColor => WrKo.WnfR();
		public override WrKo PrimaryBorderColor => WrKo.NnTn();
		/// <summary>
		/// Protected, so only this class hierarchy can read it. It returns the same WnfR() result
		/// as PrimaryBackgroundColor but does not read that property, so overriding one leaves the
		/// other unchanged.
		/// </summary>
		protected override WrKo FadeTargetColor => WrKo.WnfR();
		public override WrKo HighlightColor => WrKo.QnTh();
		public override WrKo GroupHighlightColor => WrKo.BnTK();
        public override WrKo TextBoxActiveBackgroundColor => DefaultTextBoxActiveBackgroundColor;
        public override WrKo TextBoxEditBackgroundColor => PrimaryBackgroundColor;

        public override WrKo TextBoxTextColor => DefaultTextColor;
		public override WrKo TextBoxHintColor => WrKo.InTI();
        /// <summary>
        /// PrimaryTextColor in turn feeds IxTreeNodeTextColor, AnnotationSelectListTextColor,
        /// IxConditionTextColor and DataGridTextColor, so these text colours all trace back to
        /// DefaultTextColor.
        /// </summary>
        public override WrKo PrimaryTextColor => DefaultTextColor;
		public override WrKo MediumTextColor => WrKo.InTI();
		public override WrKo DisabledTextColor => WrKo.NnTn();
		public override WrKo StrongContrastTextColor => WrKo.WnfR();
        /// <summary>
        /// Source for ToolboxBorderColor and SelectListBorderColor, and through ToolboxBorderColor
        /// also for PopupBorderColor, a two-step chain. IxToolboxBorderColor reads it through
        /// WithAlpha(100).
        /// </summary>
        public override WrKo MediumUiColor => WrKo.NnTn();
        public override WrKo StrongContrastUiColor => WrKo.BnTe();
		public override WrKo SoftContrastUiColor => WrKo.InTI();
		public override WrKo PrimaryUiAccentColor => WrKo.onTk();
		public override WrKo ToolbarBackgroundColor => PrimaryBackgroundColor;
		public override WrKo ToolboxBorderColor => MediumUiColor;
		public override WrKo IxTreeNodeTextColor => PrimaryTextColor;
		public override WrKo ContrastBackgroundColor => WrKo.NnTn();
		public override WrKo WelcomeScreenBackgroundColor => PrimaryBackgroundColor;
		public override WrKo WelcomeStrongContrastTextColor => WrKo.BnTe();
		public override WrKo WelcomeScreenLeftBackgroundColor => WrKo.xnTq();
		public override WrKo WelcomeScreenRightColumnSeparatorColor => WrKo.NnTn();
        public override WrKo AnnotationLabelTextColor => MediumTextColor;
        public override WrKo AnnotationSelectListTextColor => PrimaryTextColor;
        public override WrKo AnnotationChunkBackColor => TRANSPARENT_COLOR;
        public override WrKo DataGridBackgroundColor => WrKo.xnTq();
        /// <summary>
        /// Returns the same xnTq() result as DataGridBackgroundColor, so alternate rows are built
        /// no differently from the grid background.
        /// </summary>
        public override WrKo DataGridRowAltColor => WrKo.xnTq();
        public override WrKo DataGridRowColor => PrimaryBackgroundColor;
        public override WrKo DataGridHeaderMouseOverColor => WrKo.QnQG(4289513727u);
        public override WrKo DataGridFullHighlightColor => WrKo.Edit;
        public override WrKo DataGridPartialHighlightColor => WrKo.QnTh();
        /// <summary>
        /// Unlike DataGridFullHighlightColor, this passes WrKo.Edit through WithAlpha(128).
        /// DataGridEditBorderColor and IxActionTextColor use WrKo.Edit unchanged.
        /// </summary>
        public override WrKo DataGridHighlightColor => WrKo.Edit.WithAlpha(128);
        public override WrKo PanelUIColor => WrKo.inTy();
        public override WrKo IxToolboxBackColor => WrKo.WnfR();
        public override WrKo PreviewToolbarIconBackgroundColor => TRANSPARENT_COLOR;
        public override WrKo PopupBorderColor => ToolboxBorderColor;
        /// <summary>
        /// Selected tabs are derived from SecondaryBackgroundColor through unQJ, so changing
        /// SecondaryBackgroundColor also changes the selected tab colour.
        /// </summary>
        public override WrKo TabGroupSelectedTabColor => ToolbarBorderColor;
        public override WrKo FloatingEditorContainerMouseOverColor => WrKo.xnTq();
        public override WrKo SelectListInfoSectionBackColor => WrKo.QnQG(4294638330u);

        public override WrKo SecondaryBorderColor => WrKo.QnQG(4293848814u);
        public override WrKo StrongBorderColor => WrKo.QnQG(4294309365u);
        public override WrKo MediumPlusUiColor => WrKo.NnTn();
        /// <summary>
        /// Also read directly by AnnotationHeaderColor, which therefore moves with this value.
        /// </summary>
        public override WrKo SecondaryBackgroundColor => WrKo.xnTq();
        /// <summary>
        /// Computed on every read from SecondaryBackgroundColor, so the two stay tied together.
        /// </summary>
        public override WrKo ToolbarBorderColor => SecondaryBackgroundColor.unQJ(WrKo.Black, 0.06);
        public override WrKo FloatingButtonBackgroundColor => PrimaryBorderColor;
        public override WrKo PreviewToolbarBorderColor => WrKo.NnTn();
        public override WrKo PreviewToolbarBackgroundColor => WrKo.xnTq();
        public override WrKo PreviewToolbarTextColor => WrKo.InTI();
        public override WrKo TabGroupBackgroundColor => WrKo.WnfR();
        public override WrKo PopupBackgroundColor => WrKo.xnTq();
        public override WrKo FloatingButtonMouseoverColor => WrKo.SnT3();
        public override WrKo FloatingToolboxBackgroundColor => WrKo.InTI();
        public override WrKo FloatingContainerBorderColor => WrKo.NnTn();
        public override WrKo FloatingDraggingHeaderColor => TRANSPARENT_COLOR;
        public override WrKo ToolboxBackgroundColor => WrKo.WnfR();
        /// <summary>
        /// Built from SelectionColor with alpha 128, so it follows whatever the base returns there.
        /// </summary>
        public override WrKo DataGridSelectedRowColor => SelectionColor.WithAlpha(128);
        public override WrKo ToolboxHeaderColor => WrKo.WnfR();
        /// <summary>
        /// Reads MediumUiColor from the object TOf.Uqam() returns on each access, not from this
        /// instance. If that object is a different theme, the accent need not match this class's
        /// own MediumUiColor. TertiaryUiAccentColor below works the same way with
        /// SoftContrastUiColor.
        /// </summary>
        public override WrKo SecondaryUiAccentColor => TOf.Uqam().MediumUiColor;
        public override WrKo TertiaryUiAccentColor => TOf.Uqam().SoftContrastUiColor;
        public override WrKo DataGridEditBorderColor => WrKo.Edit;
        public override WrKo ScrollbarTrackColor => MediumPlusUiColor;
        public override WrKo ButtonMouseoverBackgroundColor => WrKo.xnTq();
        public override WrKo ButtonPressedBackgroundColor => WrKo.xnTq();
        public override WrKo TextBoxActiveBorderColor => PrimaryUiAccentColor;
        public override WrKo TextBoxBorderColor => WrKo.NnTn();
        public override WrKo DataGridCellTextColor => WrKo.BnTe();
        public override WrKo IxConditionTextColor => PrimaryTextColor;
        /// <summary>
        /// TabGroupTextColor uses the same QnQG literal as a separate copy. DataGridBorderColor
        /// reads this property, so editing the literal here changes the border but not the tab
        /// text.
        /// </summary>
        public override WrKo DataGridHeaderBackColor => WrKo.QnQG(4294177779u);
        public override WrKo DataGridHeaderForeColor => WrKo.Black;
        public override WrKo DataGridLineColor => WrKo.fnfz();
        /// <summary>
        /// Derived from DataGridHeaderBackColor with a factor of 0.1; it follows DataGridHeaderBackColor whenever that is changed.
        /// </summary>
        public override WrKo DataGridBorderColor => DataGridHeaderBackColor.unQJ(WrKo.Black, 0.1);
        public override WrKo TabGroupTextColor => WrKo.QnQG(4294177779u);
        public override WrKo ScrollbarColor => WrKo.QnQG(4294375158u);
        public override WrKo AnnotationBorderColor => WrKo.NnTn();
        public override WrKo AnnotationHeaderColor => SecondaryBackgroundColor;
        public override WrKo SelectListBackColor => PrimaryBackgroundColor;
        /// <summary>
        /// Resolves through ButtonMouseoverBackgroundColor to xnTq(), so list hover and button
        /// mouse-over stay equal unless one of them is overridden.
        /// </summary>
        public override WrKo SelectListHoverColor => ButtonMouseoverBackgroundColor;
        public override WrKo SelectListSelectedColor => TextBoxActiveBackgroundColor;
        public override WrKo SelectListBorderColor => MediumUiColor;
        public override WrKo IxTreeNodeSelectedColor => WrKo.jnTx();
        /// <summary>
        /// Follows GroupHighlightColor, which is BnTK(), so case text changes together with group
        /// highlighting.
        /// </summary>
        public override WrKo IxCaseTextColor => GroupHighlightColor;
        public override WrKo SelectListTextColor => WrKo.BnTe();
        public override WrKo IxToolboxBorderColor => MediumUiColor.WithAlpha(100);
        public override WrKo IxToolboxHeaderColor => StrongContrastUiColor.WithAlpha(100);
        public override WrKo IxTreeNodeBackColor => SoftContrastUiColor;
        public override WrKo IxEventTextColor => WrKo.QnQG(4279014400u);
        /// <summary>
        /// Takes PrimaryBorderColor, currently NnTn(), through WithAlpha(175). IxToolboxHeaderColor
        /// above does the same with StrongContrastUiColor and 100.
        /// </summary>
        public override WrKo TabGroupBorderColor => PrimaryBorderColor.WithAlpha(175);
        /// <summary>
        /// Forwards ScrollbarColor, so the thumb and the scrollbar share one colour, while
        /// ScrollbarTrackColor follows MediumPlusUiColor instead.
        /// </summary>
        public override WrKo ScrollbarThumbColor => ScrollbarColor;
        public override WrKo IconFillColor => WrKo.WnfR();
        public override WrKo IconStrokeColor => WrKo.InTI();
        public override WrKo DataGridTextColor => PrimaryTextColor;
        public override WrKo PanelHeaderColor => WrKo.xnT6();
        public override WrKo PanelBorderColor => WrKo.jnTx();
        public override WrKo DataGridHeaderBorderColor => WrKo.InTI();
        public override WrKo IxActionTextColor => WrKo.Edit;
        /// <summary>
        /// Calls GetAlternateThemeColor on the TOf.Uqam() result, passing this class's
        /// PrimaryBackgroundColor. The result therefore depends on both objects and is recomputed
        /// on every read.
        /// </summary>
        public override WrKo DataGridEditCellColor => TOf.Uqam().GetAlternateThemeColor(PrimaryBackgroundColor);
        /// <summary>
        /// Built with rnQO rather than QnQG, as is IxTreeLineColor below.
        /// </summary>
        public override WrKo IxTargetTextColor => WrKo.rnQO(859717182);
        public override WrKo IxTreeLineColor => WrKo.rnQO(9868950);
    }
}
