namespace Cv2
{
    /// <summary>
    /// Light colour scheme of build C (twin of build A's FUb5.lUbP); each member fills one slot of Themes.ColorTheme.
    /// </summary>
    public class AppNotifications : global::Themes.ColorTheme
    {
        public override nxAg.NxAU PrimaryBackgroundColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU PrimaryBorderColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU MediumBorderColor => nxAg.NxAU.vm72(4293848814u);

        public override nxAg.NxAU LightBorderColor => nxAg.NxAU.vm72(4294309365u);

        public override nxAg.NxAU LightUiColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU PrimaryTextColor => DefaultTextColor;

        public override nxAg.NxAU MediumTextColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU StrongContrastTextColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU DisabledTextColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU SecondaryBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU MediumUiColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU StrongContrastUiColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU SoftContrastUiColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU PrimaryUiAccentColor => nxAg.NxAU.rmV0();

        public override nxAg.NxAU ToolbarBackgroundColor => PrimaryBackgroundColor;

        public override nxAg.NxAU ToolbarBorderColor => SecondaryBackgroundColor.imoM(nxAg.NxAU.Black, 0.06);

        public override nxAg.NxAU ToolbarAccountSeparatorColor => PrimaryBorderColor;

        public override nxAg.NxAU PreviewToolbarBorderColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU PreviewToolbarBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU PreviewToolbarTextColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU PreviewToolbarIconBackgroundColor => TRANSPARENT_COLOR;

        public override nxAg.NxAU PopupBorderColor => ToolboxBorderColor;

        public override nxAg.NxAU TabGroupSelectedTabColor => ToolbarBorderColor;

        public override nxAg.NxAU TabGroupBackgroundColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU PopupBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU MenuBackgroundColor => nxAg.NxAU.vmFL();

        public override nxAg.NxAU MenuTextColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU MenuSeparatorColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU MenuHighlightColor => TRANSPARENT_COLOR;

        public override nxAg.NxAU HighlightColor => nxAg.NxAU.zmVO();

        public override nxAg.NxAU GroupHighlightColor => nxAg.NxAU.BmVx();

        public override nxAg.NxAU PanelUIColor => nxAg.NxAU.umVh();

        public override nxAg.NxAU ToolboxBackgroundColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU DataGridSelectedRowColor => SelectionColor.WithAlpha(128);

        public override nxAg.NxAU ToolboxBorderColor => MediumUiColor;

        public override nxAg.NxAU ToolboxHeaderColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU ButtonBorderColor => norratra.HtN.avcn().MediumUiColor;

        public override nxAg.NxAU ButtonMouseOverBorderColor => norratra.HtN.avcn().SoftContrastUiColor;

        public override nxAg.NxAU ButtonPressedBorderColor => nxAg.NxAU.Edit;

        public override nxAg.NxAU ButtonHoverBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU ButtonPressedColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU TextBoxDisabledColor => HCiA();

        public override nxAg.NxAU TextBoxActiveBackgroundColor => DefaultTextBoxActiveBackgroundColor;

        public override nxAg.NxAU TextBoxEditBackgroundColor => PrimaryBackgroundColor;

        public override nxAg.NxAU TextBoxFocusBorderColor => PrimaryUiAccentColor;

        public override nxAg.NxAU TextBoxBorderColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU TextBoxHintColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU TextBoxTextColor => DefaultTextColor;

        public override nxAg.NxAU ButtonTextColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU ButtonDisabledTextColor => PrimaryTextColor;

        public override nxAg.NxAU DataGridHeaderColor => nxAg.NxAU.vm72(4294177779u);

        public override nxAg.NxAU DataGridHeaderTextColor => nxAg.NxAU.Black;

        public override nxAg.NxAU DataGridHeaderBorderColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU DataGridGridLineColor => nxAg.NxAU.mmF9();

        public override nxAg.NxAU DataGridHeaderSelectedColor => DataGridHeaderColor.imoM(nxAg.NxAU.Black, 0.1);

        public override nxAg.NxAU RulerBackgroundColor => nxAg.NxAU.vm72(4294177779u);

        public override nxAg.NxAU ScrollBarColor => nxAg.NxAU.vm72(4294375158u);

        public override nxAg.NxAU AnnotationChunkBackColor => TRANSPARENT_COLOR;

        public override nxAg.NxAU AnnotationLabelTextColor => MediumTextColor;

        public override nxAg.NxAU AnnotationSelectListTextColor => PrimaryTextColor;

        public override nxAg.NxAU AnnotationBorderColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU AnnotationSelectedBackColor => SecondaryBackgroundColor;

        public override nxAg.NxAU SelectListBackColor => PrimaryBackgroundColor;

        public override nxAg.NxAU SelectListHighlightColor => ButtonHoverBackgroundColor;

        public override nxAg.NxAU AnnotationSelectedTextColor => TextBoxActiveBackgroundColor;

        public override nxAg.NxAU SelectListBorderColor => MediumUiColor;

        public override nxAg.NxAU IxTreeNodeSelectedColor => nxAg.NxAU.Kmdb();

        public override nxAg.NxAU IxTreeNodeHoverColor => GroupHighlightColor;

        public override nxAg.NxAU SelectListTextColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU IxToolboxBackColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU IxToolboxBorderColor => MediumUiColor.WithAlpha(100);

        public override nxAg.NxAU IxToolboxHeaderColor => StrongContrastUiColor.WithAlpha(100);

        public override nxAg.NxAU IxTreeNodeBackColor => SoftContrastUiColor;

        public override nxAg.NxAU IxTreeNodeTextColor => PrimaryTextColor;

        public override nxAg.NxAU IxTreeNodeSelectedTextColor => nxAg.NxAU.vm72(4279014400u);

        public override nxAg.NxAU ContrastBackgroundColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU CanvasBorderColor => PrimaryBorderColor.WithAlpha(175);

        protected override nxAg.NxAU LightenTargetColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU WelcomeScreenLeftBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU WelcomeScreenBackgroundColor => PrimaryBackgroundColor;

        public override nxAg.NxAU WelcomeScreenRightColumnSeparatorColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU WelcomeStrongContrastTextColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU ScrollBarThumbColor => ScrollBarColor;

        public override nxAg.NxAU ContrastingSurfaceColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU ContrastingTextColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU SelectListInfoSectionBackColor => nxAg.NxAU.vm72(4294638330u);

        public override nxAg.NxAU DataGridTextColor => PrimaryTextColor;

        public override nxAg.NxAU PanelHeaderColor => nxAg.NxAU.bmVs();

        public override nxAg.NxAU PanelBorderColor => nxAg.NxAU.Kmdb();

        public override nxAg.NxAU FloatingEditorBorderColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU DataGridRowAltColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU SplitterColor => nxAg.NxAU.Edit;

        public override nxAg.NxAU DataGridBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU DataGridRowColor => PrimaryBackgroundColor;

        public override nxAg.NxAU DataGridHeaderMouseOverColor => nxAg.NxAU.vm72(4289513727u);

        public override nxAg.NxAU FloatingEditorContainerMouseOverColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU FloatingEditorContainerColor => norratra.HtN.avcn().ResolveColor(PrimaryBackgroundColor);

        public override nxAg.NxAU TooltipBackgroundColor => nxAg.NxAU.Um7f(859717182);

        public override nxAg.NxAU TooltipBorderColor => nxAg.NxAU.Um7f(9868950);

        public override nxAg.NxAU DataGridFullHighlightColor => nxAg.NxAU.Edit;

        public override nxAg.NxAU DataGridPartialHighlightColor => nxAg.NxAU.zmVO();

        public override nxAg.NxAU DataGridHighlightColor => nxAg.NxAU.Edit.WithAlpha(128);

        public override nxAg.NxAU TooltipTextColor => nxAg.NxAU.GmV7();

        public AppNotifications()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
