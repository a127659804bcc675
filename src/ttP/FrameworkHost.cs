namespace ttP
{
    /// <summary>
    /// Dark colour scheme of build C (twin of build A's hUyR.kUyC); each member fills one slot of Themes.ColorTheme.
    /// </summary>
    public class FrameworkHost : global::Themes.ColorTheme
    {
        public override nxAg.NxAU PrimaryBackgroundColor => nxAg.NxAU.ymFA();

        public override nxAg.NxAU PrimaryBorderColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU MediumBorderColor => nxAg.NxAU.vm72(4279900698u);

        public override nxAg.NxAU LightBorderColor => nxAg.NxAU.vm72(4281677109u);

        public override nxAg.NxAU LightUiColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU PrimaryTextColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU MediumTextColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU StrongContrastTextColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU DisabledTextColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU SecondaryBackgroundColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU MediumUiColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU StrongContrastUiColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU SoftContrastUiColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU PrimaryUiAccentColor => nxAg.NxAU.EmVG();

        public override nxAg.NxAU ToolbarBackgroundColor => nxAg.NxAU.vmFL();

        public override nxAg.NxAU ToolbarBorderColor => nxAg.NxAU.YmVw();

        public override nxAg.NxAU ToolbarAccountSeparatorColor => StrongContrastUiColor;

        public override nxAg.NxAU PreviewToolbarBorderColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU PreviewToolbarBackgroundColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU PreviewToolbarTextColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU PreviewToolbarIconBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU PopupBorderColor => MediumUiColor;

        public override nxAg.NxAU TabGroupSelectedTabColor => MediumUiColor.WithAlpha(75);

        public override nxAg.NxAU TabGroupBackgroundColor => PrimaryBackgroundColor;

        public override nxAg.NxAU PopupBackgroundColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU MenuBackgroundColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU MenuTextColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU MenuSeparatorColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU MenuHighlightColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU HighlightColor => nxAg.NxAU.EmVP();

        public override nxAg.NxAU GroupHighlightColor => nxAg.NxAU.pmV3();

        public override nxAg.NxAU PanelUIColor => nxAg.NxAU.wmVK();

        public override nxAg.NxAU ToolboxBackgroundColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU DataGridSelectedRowColor => SelectionColor;

        public override nxAg.NxAU ToolboxBorderColor => PrimaryBorderColor;

        public override nxAg.NxAU ToolboxHeaderColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU ButtonBorderColor => norratra.HtN.avcn().MediumUiColor;

        public override nxAg.NxAU ButtonMouseOverBorderColor => norratra.HtN.avcn().StrongContrastUiColor;

        public override nxAg.NxAU ButtonPressedBorderColor => nxAg.NxAU.NmVi();

        public override nxAg.NxAU ButtonHoverBackgroundColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU ButtonPressedColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU TextBoxDisabledColor => PrimaryBackgroundColor;

        public override nxAg.NxAU TextBoxActiveBackgroundColor => nxAg.NxAU.ymFA();

        public override nxAg.NxAU TextBoxEditBackgroundColor => PrimaryBackgroundColor;

        public override nxAg.NxAU TextBoxFocusBorderColor => PrimaryUiAccentColor;

        public override nxAg.NxAU TextBoxBorderColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU TextBoxHintColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU TextBoxTextColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU ButtonTextColor => PrimaryTextColor;

        public override nxAg.NxAU ButtonDisabledTextColor => nxAg.NxAU.gmHA().WithAlpha(170);

        public override nxAg.NxAU DataGridHeaderColor => PrimaryBackgroundColor;

        public override nxAg.NxAU DataGridHeaderTextColor => PrimaryTextColor;

        public override nxAg.NxAU DataGridHeaderBorderColor => PrimaryBackgroundColor;

        public override nxAg.NxAU DataGridGridLineColor => MediumUiColor;

        public override nxAg.NxAU DataGridHeaderSelectedColor => DataGridHeaderColor.imoM(nxAg.NxAU.gmHA(), 0.1);

        public override nxAg.NxAU RulerBackgroundColor => nxAg.NxAU.vm72(4281282351u);

        public override nxAg.NxAU ScrollBarColor => nxAg.NxAU.vm72(4281150765u);

        public override nxAg.NxAU AnnotationChunkBackColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU AnnotationLabelTextColor => MediumTextColor;

        public override nxAg.NxAU AnnotationSelectListTextColor => StrongContrastTextColor;

        public override nxAg.NxAU AnnotationBorderColor => AnnotationChunkBackColor.imoM(nxAg.NxAU.gmHA(), 0.5);

        public override nxAg.NxAU AnnotationSelectedBackColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU SelectListBackColor => AnnotationChunkBackColor;

        public override nxAg.NxAU SelectListHighlightColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU AnnotationSelectedTextColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU SelectListBorderColor => MediumUiColor;

        public override nxAg.NxAU IxTreeNodeSelectedColor => nxAg.NxAU.NmVi();

        public override nxAg.NxAU IxTreeNodeHoverColor => GroupHighlightColor;

        public override nxAg.NxAU SelectListTextColor => nxAg.NxAU.vm72(4288716960u);

        public override nxAg.NxAU IxToolboxBackColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU IxToolboxBorderColor => nxAg.NxAU.YmVw().WithAlpha(200);

        public override nxAg.NxAU IxToolboxHeaderColor => nxAg.NxAU.YmVw().WithAlpha(200);

        public override nxAg.NxAU IxTreeNodeBackColor => nxAg.NxAU.YmVw();

        public override nxAg.NxAU IxTreeNodeTextColor => PrimaryTextColor;

        public override nxAg.NxAU IxTreeNodeSelectedTextColor => nxAg.NxAU.vm72(4282174257u);

        public override nxAg.NxAU ContrastBackgroundColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU CanvasBorderColor => nxAg.NxAU.YmVw();

        protected override nxAg.NxAU LightenTargetColor => LightUiColor;

        public override nxAg.NxAU WelcomeScreenLeftBackgroundColor => PrimaryBackgroundColor;

        public override nxAg.NxAU WelcomeScreenBackgroundColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU WelcomeScreenRightColumnSeparatorColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU WelcomeStrongContrastTextColor => nxAg.NxAU.AmFc();

        public override nxAg.NxAU ScrollBarThumbColor => ScrollBarColor.imoM(nxAg.NxAU.gmHA(), 0.1);

        public override nxAg.NxAU ContrastingSurfaceColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU ContrastingTextColor => nxAg.NxAU.smFS();

        public override nxAg.NxAU SelectListInfoSectionBackColor => ToolbarBackgroundColor;

        public override nxAg.NxAU DataGridTextColor => nxAg.NxAU.gmHA();

        public override nxAg.NxAU PanelHeaderColor => nxAg.NxAU.dmFp();

        public override nxAg.NxAU PanelBorderColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU FloatingEditorBorderColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU DataGridRowAltColor => nxAg.NxAU.YmVw();

        public override nxAg.NxAU SplitterColor => nxAg.NxAU.EmVP();

        public override nxAg.NxAU DataGridBackgroundColor => nxAg.NxAU.vmFL();

        public override nxAg.NxAU DataGridRowColor => nxAg.NxAU.ymFA();

        public override nxAg.NxAU DataGridHeaderMouseOverColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU FloatingEditorContainerMouseOverColor => nxAg.NxAU.KmF6();

        public override nxAg.NxAU FloatingEditorContainerColor => nxAg.NxAU.BmFU();

        public override nxAg.NxAU TooltipBackgroundColor => nxAg.NxAU.vm72(2284596268u);

        public override nxAg.NxAU TooltipBorderColor => nxAg.NxAU.Lmoe();

        public override nxAg.NxAU DataGridFullHighlightColor => nxAg.NxAU.Edit;

        public override nxAg.NxAU DataGridPartialHighlightColor => nxAg.NxAU.pmV3();

        public override nxAg.NxAU DataGridHighlightColor => nxAg.NxAU.EmVP().WithAlpha(128);

        public override nxAg.NxAU TooltipTextColor => nxAg.NxAU.tmV8();

        protected override System.Collections.Generic.Dictionary<nxAg.NxAU, nxAg.NxAU> ColorOverrides => new System.Collections.Generic.Dictionary<nxAg.NxAU, nxAg.NxAU>
        {
            { nxAg.NxAU.vm72(4292401368u), nxAg.NxAU.KmF6() },
            { nxAg.NxAU.vm72(4284045657u), IconColor },
            { nxAg.NxAU.rmV0(), nxAg.NxAU.EmVG() },
            { nxAg.NxAU.umVh(), nxAg.NxAU.wmVK() },
        };

        public override sPO.LPv<nxAg.NxAU, nxAg.NxAU> ColorReplacements => new sPO.LPv<nxAg.NxAU, nxAg.NxAU>
        {
            { nxAg.NxAU.BmFU(), nxAg.NxAU.EmVG() },
            { nxAg.NxAU.smFS(), nxAg.NxAU.EmVG() },
            { nxAg.NxAU.KmF6(), nxAg.NxAU.EmVG() },
        };

        public FrameworkHost()
        {
            VxDz.txDm.oWct5B();
        }
    }
}
