using System.Collections.Generic;
using hOX;
using Quaratia.Icons.Shared;
using XrKJ;

namespace U71
{
    /// <summary>
    /// Dark colour scheme of build B; each member fills one slot of Quaratia.RP.Core.Theme (values as in
    /// build C's dark twin ttP.FrameworkHost).
    /// </summary>
    public class P7c : global::Quaratia.RP.Core.Theme
    {
        public override WrKo PrimaryBackgroundColor => WrKo.enTR();
        public override WrKo MediumUiColor => WrKo.InTI();
        public override WrKo MediumPlusUiColor => WrKo.InTu();
        public override WrKo PrimaryTextColor => WrKo.NnTn();
        public override WrKo MediumTextColor => WrKo.InTI();
        public override WrKo StrongContrastTextColor => WrKo.NnTn();
        public override WrKo DisabledTextColor => WrKo.BnTe();
        public override WrKo SecondaryBackgroundColor => WrKo.InTu();
        public override WrKo PrimaryBorderColor => WrKo.BnTe();
        public override WrKo SecondaryBorderColor => WrKo.QnQG(4279900698u);
        public override WrKo StrongBorderColor => WrKo.QnQG(4281677109u);
        public override WrKo SoftContrastUiColor => WrKo.InTI();
        public override WrKo StrongContrastUiColor => WrKo.NnTn();
        public override WrKo ToolbarBackgroundColor => WrKo.SnT3();
        public override WrKo ToolbarBorderColor => WrKo.SnTS();
        public override WrKo PopupBackgroundColor => WrKo.BnTe();
        public override WrKo PopupBorderColor => MediumUiColor;
        public override WrKo FloatingButtonBackgroundColor => StrongContrastUiColor;
        public override WrKo FloatingButtonMouseoverColor => WrKo.xnTq();
        public override WrKo FloatingToolboxBackgroundColor => WrKo.InTI();
        public override WrKo FloatingDraggingHeaderColor => WrKo.WnfR();
        public override WrKo FloatingContainerBorderColor => WrKo.InTu();
        public override WrKo HighlightColor => WrKo.TnTP();
        public override WrKo GroupHighlightColor => WrKo.EnTw();
        public override WrKo ToolboxBackgroundColor => WrKo.WnfR();
        public override WrKo ToolboxBorderColor => PrimaryBorderColor;
        public override WrKo ToolboxHeaderColor => WrKo.BnTe();
        public override WrKo ButtonMouseoverBackgroundColor => WrKo.BnTe();
        public override WrKo ButtonPressedBackgroundColor => WrKo.InTu();
        public override WrKo TextBoxActiveBackgroundColor => WrKo.enTR();
        public override WrKo TextBoxEditBackgroundColor => PrimaryBackgroundColor;
        public override WrKo TextBoxBorderColor => WrKo.InTI();
        public override WrKo TextBoxActiveBorderColor => PrimaryUiAccentColor;
        public override WrKo TextBoxHintColor => WrKo.InTI();
        public override WrKo TextBoxTextColor => WrKo.NnTn();
        public override WrKo TabGroupSelectedTabColor => MediumUiColor.WithAlpha(75);
        public override WrKo ContrastBackgroundColor => WrKo.InTu();
        public override WrKo TabGroupBackgroundColor => PrimaryBackgroundColor;
        public override WrKo IconFillColor => WrKo.BnTe();
        public override WrKo TabGroupBorderColor => WrKo.SnTS();
        public override WrKo TabGroupTextColor => WrKo.QnQG(4281282351u);
        public override WrKo IconStrokeColor => WrKo.NnTn();
        public override WrKo AnnotationChunkBackColor => WrKo.NnTn();
        public override WrKo AnnotationLabelTextColor => MediumTextColor;
        public override WrKo AnnotationSelectListTextColor => StrongContrastTextColor;
        public override WrKo AnnotationBorderColor => AnnotationChunkBackColor.unQJ(WrKo.WnfR(), 0.5);
        public override WrKo AnnotationHeaderColor => WrKo.BnTe();
        public override WrKo SelectListBackColor => AnnotationChunkBackColor;
        public override WrKo SelectListTextColor => WrKo.QnQG(4288716960u);
        public override WrKo SelectListHoverColor => WrKo.xnTq();
        public override WrKo SelectListSelectedColor => WrKo.xnTq();
        public override WrKo SelectListBorderColor => MediumUiColor;
        public override WrKo SelectListInfoSectionBackColor => ToolbarBackgroundColor;
        public override WrKo PrimaryUiAccentColor => WrKo.SnTV();
        public override WrKo SecondaryUiAccentColor => TOf.Uqam().MediumUiColor;
        public override WrKo TertiaryUiAccentColor => TOf.Uqam().StrongContrastUiColor;
        public override WrKo ScrollbarColor => WrKo.QnQG(4281150765u);
        public override WrKo ScrollbarThumbColor => ScrollbarColor.unQJ(WrKo.WnfR(), 0.1);
        public override WrKo ScrollbarTrackColor => MediumPlusUiColor;
        public override WrKo PreviewToolbarIconBackgroundColor => WrKo.xnTq();
        public override WrKo PreviewToolbarBackgroundColor => WrKo.BnTe();
        public override WrKo PreviewToolbarBorderColor => WrKo.InTI();
        public override WrKo PreviewToolbarTextColor => WrKo.NnTn();
        public override WrKo PanelUIColor => WrKo.KnTa();
        public override WrKo PanelBorderColor => WrKo.BnTe();
        public override WrKo PanelHeaderColor => WrKo.InTu();
        public override WrKo DataGridTextColor => WrKo.WnfR();
        public override WrKo DataGridBorderColor => DataGridHeaderBackColor.unQJ(WrKo.WnfR(), 0.1);
        public override WrKo DataGridHeaderBackColor => PrimaryBackgroundColor;
        public override WrKo DataGridHeaderForeColor => PrimaryTextColor;
        public override WrKo DataGridHeaderMouseOverColor => WrKo.InTI();
        public override WrKo DataGridHeaderBorderColor => WrKo.InTI();
        public override WrKo DataGridRowColor => WrKo.enTR();
        public override WrKo DataGridRowAltColor => WrKo.SnTS();
        public override WrKo DataGridSelectedRowColor => SelectionColor;
        public override WrKo DataGridBackgroundColor => WrKo.SnT3();
        public override WrKo FloatingEditorContainerMouseOverColor => WrKo.BnTe();
        public override WrKo DataGridFullHighlightColor => WrKo.Edit;
        public override WrKo DataGridPartialHighlightColor => WrKo.EnTw();
        public override WrKo DataGridHighlightColor => WrKo.TnTP().WithAlpha(128);
        public override WrKo DataGridEditCellColor => WrKo.InTI();
        public override WrKo DataGridEditBorderColor => WrKo.inTT();
        public override WrKo DataGridLineColor => MediumUiColor;
        public override WrKo DataGridCellTextColor => PrimaryTextColor;
        public override WrKo IxToolboxBackColor => WrKo.BnTe();
        public override WrKo IxToolboxBorderColor => WrKo.SnTS().WithAlpha(200);
        public override WrKo IxToolboxHeaderColor => WrKo.SnTS().WithAlpha(200);
        public override WrKo IxTreeNodeBackColor => WrKo.SnTS();
        public override WrKo IxTreeNodeTextColor => PrimaryTextColor;
        public override WrKo IxTreeNodeSelectedColor => WrKo.inTT();
        public override WrKo IxTreeLineColor => TRANSPARENT_COLOR;
        public override WrKo IxEventTextColor => WrKo.QnQG(4282174257u);
        public override WrKo IxActionTextColor => WrKo.TnTP();
        public override WrKo IxCaseTextColor => GroupHighlightColor;
        public override WrKo IxConditionTextColor => WrKo.WnfR().WithAlpha(170);
        public override WrKo IxTargetTextColor => WrKo.QnQG(2284596268u);
        public override WrKo WelcomeScreenLeftBackgroundColor => PrimaryBackgroundColor;
        public override WrKo WelcomeScreenBackgroundColor => WrKo.InTu();
        public override WrKo WelcomeScreenRightColumnSeparatorColor => WrKo.InTI();
        public override WrKo WelcomeStrongContrastTextColor => WrKo.xnTq();
        protected override WrKo FadeTargetColor => MediumPlusUiColor;
        protected override Dictionary<WrKo, WrKo> AlternateColors => new Dictionary<WrKo, WrKo>
        {
            { WrKo.QnQG(4292401368u), WrKo.BnTe() },
            { WrKo.QnQG(4284045657u), StrongContrastUiColor },
            { WrKo.onTk(), WrKo.SnTV() },
            { WrKo.inTy(), WrKo.KnTa() },
        };
        public override ColorMap<WrKo, WrKo> IconColorReplacements => new ColorMap<WrKo, WrKo>
        {
            { WrKo.InTI(), WrKo.SnTV() },
            { WrKo.NnTn(), WrKo.SnTV() },
            { WrKo.BnTe(), WrKo.SnTV() },
        };
    }
}
