using hOX;
using mbE;
using XrKJ;

namespace nOG
{
    /// <summary>
    /// This class maps UI elements to their colors.
    /// </summary>
    public class EOq : global::Quaratia.RP.Core.Theme
    {
        /// <summary>
        /// The light scheme reuses this primary background for the toolbar, the welcome screen,
        /// data grid rows and the text box edit background, so changing it moves all of them
        /// together.
        /// </summary>
        public override WrKo PrimaryBackgroundColor => WrKo.WnfR();
		public override WrKo PrimaryBorderColor => WrKo.NnTn();
		protected override WrKo DFAu()
		{
			return WrKo.WnfR();
		}
		public override WrKo HighlightColor => WrKo.QnTh();
		public override WrKo GroupHighlightColor => WrKo.BnTK();
        /// <summary>
        /// Text box colours defer to the base defaults rather than fixing values here.
        /// </summary>
        public override WrKo TextBoxActiveBackgroundColor => DefaultTextBoxActiveBackgroundColor;
        public override WrKo TextBoxEditBackgroundColor => PrimaryBackgroundColor;

        public override WrKo TextBoxTextColor => DefaultTextColor;
		public override WrKo TextBoxHintColor => WrKo.InTI();
        public override WrKo PrimaryTextColor => DefaultTextColor;
		public override WrKo MediumTextColor => WrKo.InTI();
		public override WrKo DisabledTextColor => WrKo.NnTn();
		public override WrKo StrongContrastTextColor => WrKo.WnfR();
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
        /// <summary>
        /// Annotation chunks take no fill of their own, so whatever lies behind them shows through.
        /// </summary>
        public override WrKo AnnotationChunkBackColor => TRANSPARENT_COLOR;
        public override WrKo DataGridBackgroundColor => WrKo.xnTq();
        /// <summary>
        /// Alternate rows use the same value as the grid background, so banding only shows where it
        /// differs from the plain row colour below.
        /// </summary>
        public override WrKo DataGridRowAltColor => WrKo.xnTq();
        public override WrKo DataGridRowColor => PrimaryBackgroundColor;
        public override WrKo DataGridHeaderMouseOverColor => WrKo.QnQG(4289513727u);
        public override WrKo DataGridFullHighlightColor => WrKo.Edit;
        public override WrKo DataGridPartialHighlightColor => WrKo.QnTh();
        /// <summary>
        /// Same hue as the full highlight, with alpha 128, roughly half of 255.
        /// </summary>
        public override WrKo DataGridHighlightColor => WrKo.Edit.WithAlpha(128);
        public override WrKo PanelUIColor => WrKo.inTy();
        public override WrKo IxToolboxBackColor => WrKo.WnfR();
        public override WrKo PreviewToolbarIconBackgroundColor => TRANSPARENT_COLOR;
        public override WrKo PopupBorderColor => ToolboxBorderColor;
        /// <summary>
        /// Selected tabs are derived from eFks() through unQJ, so changing eFks() also changes the
        /// selected tab colour.
        /// </summary>
        public override WrKo TabGroupSelectedTabColor => cFkx();
        public override WrKo FloatingEditorContainerMouseOverColor => WrKo.xnTq();
        public override WrKo SelectListInfoSectionBackColor => WrKo.QnQG(4294638330u);

        public override WrKo GFkU() => WrKo.QnQG(4293848814u);
        public override WrKo nFkA() => WrKo.QnQG(4294309365u);
        public override WrKo MFk8() => WrKo.NnTn();
        public override WrKo eFks() => WrKo.xnTq();
        /// <summary>
        /// Computed on every read from eFks(), so the two stay tied together.
        /// </summary>
        public override WrKo cFkx() => eFks().unQJ(WrKo.Black, 0.06);
        public override WrKo MFkV() => PrimaryBorderColor;
        public override WrKo MFUr() => WrKo.NnTn();
        public override WrKo iFUm() => WrKo.xnTq();
        public override WrKo AFUd() => WrKo.InTI();
        public override WrKo oFkW() => WrKo.WnfR();
        public override WrKo WFkH() => WrKo.xnTq();
        public override WrKo SFkX() => WrKo.SnT3();
        public override WrKo vFky() => WrKo.InTI();
        public override WrKo NFkQ() => WrKo.NnTn();
        public override WrKo aFk4() => TRANSPARENT_COLOR;
        public override WrKo rFU8() => WrKo.WnfR();
        /// <summary>
        /// Built from Tq6r() with alpha 128, so it follows whatever the base returns there.
        /// </summary>
        public override WrKo NFU6() => Tq6r().WithAlpha(128);
        public override WrKo sFkt() => WrKo.WnfR();
        /// <summary>
        /// These two read from the scheme returned by TOf.Uqam() rather than from this class, so
        /// they change when that scheme changes.
        /// </summary>
        public override WrKo TFUY() => TOf.Uqam().MediumUiColor;
        public override WrKo WFUv() => TOf.Uqam().SoftContrastUiColor;
        public override WrKo kFUu() => WrKo.Edit;
        public override WrKo sFUC() => MFk8();
        public override WrKo FFkG() => WrKo.xnTq();
        public override WrKo mFkq() => WrKo.xnTq();
        public override WrKo EFUl() => PrimaryUiAccentColor;
        public override WrKo fFU9() => WrKo.NnTn();
        public override WrKo cFUg() => WrKo.BnTe();
        public override WrKo QFUM() => PrimaryTextColor;
        public override WrKo DFUz() => WrKo.QnQG(4294177779u);
        public override WrKo uFAl() => WrKo.Black;
        public override WrKo aFUq() => WrKo.fnfz();
        /// <summary>
        /// Derived from DFUz() with a factor of 0.1; it follows DFUz() whenever that is changed.
        /// </summary>
        public override WrKo jFAo() => DFUz().unQJ(WrKo.Black, 0.1);
        public override WrKo kFA9() => WrKo.QnQG(4294177779u);
        public override WrKo bFAD() => WrKo.QnQG(4294375158u);
        public override WrKo aFUO() => WrKo.NnTn();
        /// <summary>
        /// Several members below only forward to other members, so they move together with their
        /// sources.
        /// </summary>
        public override WrKo BFU0() => eFks();
        public override WrKo cFUP() => PrimaryBackgroundColor;
        public override WrKo NFUT() => FFkG();
        public override WrKo BFUn() => TextBoxActiveBackgroundColor;
        public override WrKo DFUJ() => MediumUiColor;
        public override WrKo sFUB() => WrKo.jnTx();
        public override WrKo dFUX() => GroupHighlightColor;
        public override WrKo nFUy() => WrKo.BnTe();
        /// <summary>
        /// Alpha 100 of 255 makes these two UI colours partly transparent.
        /// </summary>
        public override WrKo WFUf() => MediumUiColor.WithAlpha(100);
        public override WrKo UFU4() => StrongContrastUiColor.WithAlpha(100);
        public override WrKo aFU2() => SoftContrastUiColor;
        public override WrKo gFUG() => WrKo.QnQG(4279014400u);
        /// <summary>
        /// Alpha 175 of 255 keeps the border mostly opaque.
        /// </summary>
        public override WrKo oFUp() => PrimaryBorderColor.WithAlpha(175);
        public override WrKo hFUI() => bFAD();
        public override WrKo KFUw() => WrKo.WnfR();
        public override WrKo bFUE() => WrKo.InTI();
        public override WrKo GFUZ() => PrimaryTextColor;
        public override WrKo VFUb() => WrKo.xnT6();
        public override WrKo UFUs() => WrKo.jnTx();
        public override WrKo XFUU() => WrKo.InTI();
        public override WrKo qFU7() => WrKo.Edit;
        /// <summary>
        /// Passes this scheme's primary background to the scheme returned by TOf.Uqam() and returns
        /// its result.
        /// </summary>
        public override WrKo TFUi() => TOf.Uqam().eqd6(PrimaryBackgroundColor);
        /// <summary>
        /// Built with rnQO rather than QnQG, unlike the packed literals above.
        /// </summary>
        public override WrKo EFUW() => WrKo.rnQO(859717182);
        public override WrKo DFUH() => WrKo.rnQO(9868950);
    }
}
