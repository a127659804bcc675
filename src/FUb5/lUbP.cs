/*
 * Supplies a theme's colors by overriding the color members of OUrW.oUr0, each returning a
 * KABK.fABu from a factory member, a literal passed to OABP or wAB5, or another override in this
 * class. Many members delegate to others, so a subclass that overrides a member such as
 * PrimaryBackgroundColor, MediumUiColor or RL4w also changes every member here that reads it. A
 * few members read colors from the object returned by gUig.yUir.zUBD() instead, so they follow
 * that object rather than this one. Every member is an expression body, so this class recomputes
 * its value on each access and caches nothing.
 */
namespace FUb5
{
    public class lUbP : OUrW.oUr0
    {
        /// <summary>
        /// ToolbarBackgroundColor, TextBoxEditBackgroundColor, sL8I, WelcomeScreenBackgroundColor,
        /// DataGridRowColor and CL8E all read this value, so changing it moves all six together.
        /// </summary>
        public override KABK.fABu PrimaryBackgroundColor => KABK.fABu.jAt1();

        /// <summary>
        /// ToolbarAccountSeparatorColor returns this value and HL4J derives from it.
        /// </summary>
        public override KABK.fABu PrimaryBorderColor => KABK.fABu.YAdx();

        public override KABK.fABu aL4d() => KABK.fABu.OABP(4293848814u);

        public override KABK.fABu LL4m() => KABK.fABu.OABP(4294309365u);

        /// <summary>
        /// TextBoxDisabledColor returns this method's result, so the two stay equal unless one of
        /// them is overridden.
        /// </summary>
        public override KABK.fABu qL4B() => KABK.fABu.YAdx();

        /// <summary>
        /// Reuses the inherited DefaultTextColor; tL8x, AnnotationSelectListTextColor,
        /// IxTreeNodeTextColor and TL83 in turn return this value.
        /// </summary>
        public override KABK.fABu PrimaryTextColor => DefaultTextColor;

        public override KABK.fABu MediumTextColor => KABK.fABu.IAdg();

        public override KABK.fABu StrongContrastTextColor => KABK.fABu.jAt1();

        public override KABK.fABu DisabledTextColor => KABK.fABu.YAdx();

        /// <summary>
        /// xL4f and eL8V are built on this value, so TabGroupSelectedTabColor also depends on it
        /// through xL4f.
        /// </summary>
        public override KABK.fABu RL4w() => KABK.fABu.kAtp();

        /// <summary>
        /// ToolboxBorderColor, PopupBorderColor through ToolboxBorderColor, PL8U and VL8K read this
        /// member on this instance; ButtonBorderColor does not, because it reads MediumUiColor from
        /// zUBD()'s result.
        /// </summary>
        public override KABK.fABu MediumUiColor => KABK.fABu.YAdx();

        public override KABK.fABu StrongContrastUiColor => KABK.fABu.Charcoal;

        public override KABK.fABu SoftContrastUiColor => KABK.fABu.IAdg();

        public override KABK.fABu PrimaryUiAccentColor => KABK.fABu.rAd9();

        public override KABK.fABu ToolbarBackgroundColor => PrimaryBackgroundColor;

        /// <summary>
        /// Passes RL4w(), Black and 0.06 to hAYq, and the result is what TabGroupSelectedTabColor
        /// returns.
        /// </summary>
        public override KABK.fABu xL4f() => RL4w().hAYq(KABK.fABu.Black, 0.06);

        public override KABK.fABu ToolbarAccountSeparatorColor => PrimaryBorderColor;

        public override KABK.fABu SL8F() => KABK.fABu.YAdx();

        public override KABK.fABu WL89() => KABK.fABu.kAtp();

        public override KABK.fABu BL8s() => KABK.fABu.IAdg();

        /// <summary>
        /// IL8H and lL4K both return the inherited TRANSPARENT_COLOR.
        /// </summary>
        public override KABK.fABu IL8H() => TRANSPARENT_COLOR;

        public override KABK.fABu PopupBorderColor => ToolboxBorderColor;

        public override KABK.fABu TabGroupSelectedTabColor => xL4f();

        public override KABK.fABu mL40() => KABK.fABu.jAt1();

        public override KABK.fABu SL4W() => KABK.fABu.kAtp();

        public override KABK.fABu pL4X() => KABK.fABu.DAdU();

        public override KABK.fABu xL4Z() => KABK.fABu.IAdg();

        public override KABK.fABu IL4e() => KABK.fABu.YAdx();

        public override KABK.fABu lL4K() => TRANSPARENT_COLOR;

        public override KABK.fABu HighlightColor => KABK.fABu.OAdE();

        public override KABK.fABu GroupHighlightColor => KABK.fABu.LAdt();

        public override KABK.fABu PanelUIColor => KABK.fABu.tAdq();

        public override KABK.fABu iL8B() => KABK.fABu.jAt1();

        /// <summary>
        /// HUcs is inherited here, and its result is passed through WithAlpha(128).
        /// </summary>
        public override KABK.fABu oL8Y() => HUcs().WithAlpha(128);

        public override KABK.fABu ToolboxBorderColor => MediumUiColor;

        public override KABK.fABu aL4a() => KABK.fABu.jAt1();

        /// <summary>
        /// Reads from the object returned by gUig.yUir.zUBD() rather than this instance, so a
        /// subclass override of MediumUiColor leaves this unchanged unless zUBD() returns that
        /// subclass; ButtonMouseOverBorderColor works the same way with SoftContrastUiColor.
        /// </summary>
        public override KABK.fABu ButtonBorderColor => gUig.yUir.zUBD().MediumUiColor;

        public override KABK.fABu ButtonMouseOverBorderColor => gUig.yUir.zUBD().SoftContrastUiColor;

        public override KABK.fABu GL42() => KABK.fABu.Edit;

        public override KABK.fABu TextBoxDisabledColor => qL4B();

        public override KABK.fABu DL4k() => KABK.fABu.kAtp();

        public override KABK.fABu HL47() => KABK.fABu.kAtp();

        public override KABK.fABu TextBoxActiveBackgroundColor => DefaultTextBoxActiveBackgroundColor;

        public override KABK.fABu TextBoxEditBackgroundColor => PrimaryBackgroundColor;

        public override KABK.fABu LL4R() => PrimaryUiAccentColor;

        public override KABK.fABu hL46() => KABK.fABu.YAdx();

        public override KABK.fABu TextBoxHintColor => KABK.fABu.IAdg();

        public override KABK.fABu TextBoxTextColor => DefaultTextColor;

        public override KABK.fABu LL4z() => KABK.fABu.Charcoal;

        public override KABK.fABu tL8x() => PrimaryTextColor;

        /// <summary>
        /// hL8C and YL85 are built from the same literal, but only hL8C feeds lL8R, which passes it
        /// with Black and 0.1 to hAYq, so changing hL8C alone changes lL8R as well.
        /// </summary>
        public override KABK.fABu hL8C() => KABK.fABu.OABP(4294177779u);

        public override KABK.fABu jL86() => KABK.fABu.Black;

        public override KABK.fABu bL8P() => KABK.fABu.jAt1();

        public override KABK.fABu gL8D() => KABK.fABu.OAtR();

        public override KABK.fABu lL8R() => hL8C().hAYq(KABK.fABu.Black, 0.1);

        public override KABK.fABu YL85() => KABK.fABu.OABP(4294177779u);

        /// <summary>
        /// eL8T returns this method's result.
        /// </summary>
        public override KABK.fABu JL84() => KABK.fABu.OABP(4294375158u);

        public override KABK.fABu AnnotationChunkBackColor => TRANSPARENT_COLOR;

        public override KABK.fABu AnnotationLabelTextColor => MediumTextColor;

        public override KABK.fABu AnnotationSelectListTextColor => PrimaryTextColor;

        public override KABK.fABu eL8c() => KABK.fABu.YAdx();

        public override KABK.fABu eL8V() => RL4w();

        public override KABK.fABu sL8I() => PrimaryBackgroundColor;

        /// <summary>
        /// HL8y follows DL4k and LL81 follows TextBoxActiveBackgroundColor, so each tracks any
        /// override of the member it reads.
        /// </summary>
        public override KABK.fABu HL8y() => DL4k();

        public override KABK.fABu LL81() => TextBoxActiveBackgroundColor;

        public override KABK.fABu PL8U() => MediumUiColor;

        public override KABK.fABu EL8O() => KABK.fABu.aAdb();

        public override KABK.fABu BL8Z() => GroupHighlightColor;

        public override KABK.fABu TL8S() => KABK.fABu.Charcoal;

        public override KABK.fABu IxToolboxBackColor => KABK.fABu.jAt1();

        /// <summary>
        /// VL8K and fL8l apply WithAlpha(100) to MediumUiColor and StrongContrastUiColor as read on
        /// this instance.
        /// </summary>
        public override KABK.fABu VL8K() => MediumUiColor.WithAlpha(100);

        public override KABK.fABu fL8l() => StrongContrastUiColor.WithAlpha(100);

        public override KABK.fABu qL8a() => SoftContrastUiColor;

        public override KABK.fABu IxTreeNodeTextColor => PrimaryTextColor;

        public override KABK.fABu oL87() => KABK.fABu.OABP(4279014400u);

        public override KABK.fABu ContrastBackgroundColor => KABK.fABu.YAdx();

        /// <summary>
        /// Applies WithAlpha(175) to PrimaryBorderColor.
        /// </summary>
        public override KABK.fABu HL4J() => PrimaryBorderColor.WithAlpha(175);

        /// <summary>
        /// Protected, so it is readable only from this class hierarchy.
        /// </summary>
        protected override KABK.fABu wL8z() => KABK.fABu.jAt1();

        public override KABK.fABu WelcomeScreenLeftBackgroundColor => KABK.fABu.kAtp();

        public override KABK.fABu WelcomeScreenBackgroundColor => PrimaryBackgroundColor;

        public override KABK.fABu WelcomeScreenRightColumnSeparatorColor => KABK.fABu.YAdx();

        public override KABK.fABu WelcomeStrongContrastTextColor => KABK.fABu.Charcoal;

        public override KABK.fABu eL8T() => JL84();

        public override KABK.fABu yL8j() => KABK.fABu.jAt1();

        public override KABK.fABu CL8b() => KABK.fABu.IAdg();

        public override KABK.fABu SelectListInfoSectionBackColor => KABK.fABu.OABP(4294638330u);

        public override KABK.fABu TL83() => PrimaryTextColor;

        public override KABK.fABu ML8G() => KABK.fABu.lAdT();

        public override KABK.fABu RL8w() => KABK.fABu.aAdb();

        public override KABK.fABu DL8d() => KABK.fABu.IAdg();

        public override KABK.fABu DataGridRowAltColor => KABK.fABu.kAtp();

        public override KABK.fABu KL8o() => KABK.fABu.Edit;

        public override KABK.fABu DataGridBackgroundColor => KABK.fABu.kAtp();

        public override KABK.fABu DataGridRowColor => PrimaryBackgroundColor;

        public override KABK.fABu DataGridHeaderMouseOverColor => KABK.fABu.OABP(4289513727u);

        public override KABK.fABu FloatingEditorContainerMouseOverColor => KABK.fABu.kAtp();

        /// <summary>
        /// PrimaryBackgroundColor is read on this instance and handed to HUrZ on the object zUBD()
        /// returns, so the result depends on both.
        /// </summary>
        public override KABK.fABu CL8E() => gUig.yUir.zUBD().HUrZ(PrimaryBackgroundColor);

        /// <summary>
        /// Uses wAB5 with an int literal, unlike the OABP calls above, which take uint literals.
        /// </summary>
        public override KABK.fABu VL8W() => KABK.fABu.wAB5(859717182);

        public override KABK.fABu oL8X() => KABK.fABu.wAB5(9868950);

        public override KABK.fABu DataGridFullHighlightColor => KABK.fABu.Edit;

        public override KABK.fABu DataGridPartialHighlightColor => KABK.fABu.OAdE();

        /// <summary>
        /// Edit is also returned by DataGridFullHighlightColor, GL42 and KL8o; here it goes through
        /// WithAlpha(128).
        /// </summary>
        public override KABK.fABu DataGridHighlightColor => KABK.fABu.Edit.WithAlpha(128);

        public override KABK.fABu lL8Q() => KABK.fABu.LAda();

        /// <summary>
        /// The base constructor runs first; this body only calls dLvA.DLvO.MTTr() and sets no state
        /// of its own.
        /// </summary>
        public lUbP()
        {
            dLvA.DLvO.MTTr();
        }
    }
}
