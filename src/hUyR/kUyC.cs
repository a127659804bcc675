/*
 * Supplies one fixed colour scheme by overriding the colour members of OUrW.oUr0. Each override
 * returns a named KABK.fABu member, a value built by KABK.fABu.OABP from a literal, or the result
 * of another override in this class. Many members read others, such as PrimaryBackgroundColor,
 * MediumUiColor, PrimaryTextColor, AnnotationChunkBackColor and JL84, so editing one of those also
 * changes every colour that reads it. Two lookup tables, xLJx and TLJr, pair colours with colours
 * and are rebuilt on each call. The button border colours are read from whatever gUig.yUir.zUBD()
 * returns when the getter runs, not from this instance.
 */
using System.Collections.Generic;


namespace hUyR
{
	/// <summary>
	/// Holds no fields: every value is worked out inside its getter or method, so nothing is stored
	/// on the instance between reads.
	/// </summary>
	public class kUyC : OUrW.oUr0
	{
		/// <summary>
		/// Builds a new Dictionary on every call, so a caller can change the result without
		/// affecting later calls. The collection initializer adds entries through Dictionary.Add,
		/// which throws ArgumentException on a repeated key. If mUV3() ever equals one of the other
		/// four keys, this method throws instead of returning. The keys mUV3() and
		/// OABP(4284045657u) both map to BUgJ().
		/// </summary>
		protected override Dictionary<KABK.fABu, KABK.fABu> xLJx() {  return new Dictionary<KABK.fABu, KABK.fABu>()
			{
				{ mUV3(), BUgJ() },
				{ KABK.fABu.OABP(4292401368u), KABK.fABu.Charcoal },
				{ KABK.fABu.OABP(4284045657u), BUgJ() },
				{ KABK.fABu.rAd9(), KABK.fABu.fAd0() },
				{ KABK.fABu.tAdq(), KABK.fABu.rAdn() },
			};
		}

		/// <summary>
		/// Returns a new VVJB.cVJj on each call, filled through that type's Add method in the
		/// listed order. Three different keys, IAdg(), YAdx() and Charcoal, all map to the same
		/// value, fAd0().
		/// </summary>
		public override VVJB.cVJj<KABK.fABu, KABK.fABu> TLJr()
		{ return new VVJB.cVJj<KABK.fABu, KABK.fABu>()
				{
					{ KABK.fABu.IAdg(), KABK.fABu.fAd0() },
					{ KABK.fABu.YAdx(), KABK.fABu.fAd0() },
					{ KABK.fABu.Charcoal, KABK.fABu.fAd0() },
				};
		}

		/// <summary>
		/// Read by mL40, hL8C, bL8P, TextBoxDisabledColor, TextBoxEditBackgroundColor and
		/// WelcomeScreenLeftBackgroundColor. Through hL8C it also feeds lL8R, so changing it shifts
		/// all of these.
		/// </summary>
		public override KABK.fABu PrimaryBackgroundColor { get { return KABK.fABu.VAdy(); } }
		public override KABK.fABu PrimaryBorderColor { get { return KABK.fABu.Charcoal; } }

		public override KABK.fABu aL4d() {  return KABK.fABu.OABP(4279900698u); }

		public override KABK.fABu LL4m() {  return KABK.fABu.OABP(4281677109u); }

		public override KABK.fABu qL4B() {  return KABK.fABu.rAdV(); }

		/// <summary>
		/// Read by LL4z, jL86 and IxTreeNodeTextColor, which follow any change made here.
		/// </summary>
		public override KABK.fABu PrimaryTextColor { get { return KABK.fABu.YAdx(); } }
		public override KABK.fABu MediumTextColor { get { return KABK.fABu.IAdg(); } }
		public override KABK.fABu StrongContrastTextColor { get { return KABK.fABu.YAdx(); } }
		public override KABK.fABu DisabledTextColor { get { return KABK.fABu.Charcoal; } }

		public override KABK.fABu RL4w() {  return KABK.fABu.rAdV(); }

		/// <summary>
		/// Read by PopupBorderColor, TabGroupSelectedTabColor, gL8D and PL8U. ButtonBorderColor
		/// does not read it from this instance.
		/// </summary>
		public override KABK.fABu MediumUiColor { get { return KABK.fABu.IAdg(); } }
		public override KABK.fABu StrongContrastUiColor { get { return KABK.fABu.YAdx(); } }
		public override KABK.fABu SoftContrastUiColor { get { return KABK.fABu.IAdg(); } }
		public override KABK.fABu PrimaryUiAccentColor { get { return KABK.fABu.fAd0(); } }
		public override KABK.fABu ToolbarBackgroundColor { get { return KABK.fABu.DAdU(); } }

		public override KABK.fABu xL4f() {  return KABK.fABu.LAdA(); }

		/// <summary>
		/// Returns the StrongContrastUiColor override rather than calling YAdx() directly. Through
		/// virtual dispatch, the two stay equal even when a subclass overrides
		/// StrongContrastUiColor.
		/// </summary>
		public override KABK.fABu ToolbarAccountSeparatorColor { get { return StrongContrastUiColor; } }

		public override KABK.fABu SL8F() {  return KABK.fABu.IAdg(); }

		public override KABK.fABu WL89() {  return KABK.fABu.Charcoal; }

		public override KABK.fABu BL8s() {  return KABK.fABu.YAdx(); }

		public override KABK.fABu IL8H() {  return KABK.fABu.kAtp(); }

		public override KABK.fABu PopupBorderColor { get { return MediumUiColor; } }
		/// <summary>
		/// Uses the same base as PopupBorderColor, passed through WithAlpha(75). A subclass that
		/// overrides MediumUiColor therefore changes both.
		/// </summary>
		public override KABK.fABu TabGroupSelectedTabColor { get { return MediumUiColor.WithAlpha(75); } }

		public override KABK.fABu mL40() {  return PrimaryBackgroundColor; }

		public override KABK.fABu SL4W() {  return KABK.fABu.Charcoal; }

		public override KABK.fABu pL4X() {  return KABK.fABu.kAtp(); }

		public override KABK.fABu xL4Z() {  return KABK.fABu.IAdg(); }

		public override KABK.fABu IL4e() {  return KABK.fABu.rAdV(); }

		public override KABK.fABu HighlightColor { get { return KABK.fABu.rAdo(); } }
		public override KABK.fABu GroupHighlightColor { get { return KABK.fABu.GAdf(); } }
		public override KABK.fABu PanelUIColor { get { return KABK.fABu.rAdn(); } }

		public override KABK.fABu iL8B() {  return KABK.fABu.jAt1(); }

		public override KABK.fABu oL8Y() {  return HUcs(); }

		public override KABK.fABu lL4K() {  return KABK.fABu.jAt1(); }

		public override KABK.fABu ToolboxBorderColor { get { return PrimaryBorderColor; } }

		public override KABK.fABu aL4a() {  return KABK.fABu.Charcoal; }

		/// <summary>
		/// Both getters go through gUig.yUir.zUBD() instead of this instance, so these borders
		/// follow whatever object that call returns at read time. Only when it returns an instance
		/// of this class do they equal MediumUiColor and StrongContrastUiColor here.
		/// </summary>
		public override KABK.fABu ButtonBorderColor { get { return gUig.yUir.zUBD().MediumUiColor; } }
		public override KABK.fABu ButtonMouseOverBorderColor { get { return gUig.yUir.zUBD().StrongContrastUiColor; } }

		public override KABK.fABu GL42() {  return KABK.fABu.dMitevex(); }

		public override KABK.fABu TextBoxDisabledColor { get { return PrimaryBackgroundColor; } }

		public override KABK.fABu DL4k() {  return KABK.fABu.Charcoal; }

		public override KABK.fABu HL47() {  return KABK.fABu.rAdV(); }

		public override KABK.fABu TextBoxActiveBackgroundColor { get { return KABK.fABu.VAdy(); } }
		public override KABK.fABu TextBoxEditBackgroundColor { get { return PrimaryBackgroundColor; } }

		public override KABK.fABu LL4R() {  return PrimaryUiAccentColor; }

		public override KABK.fABu hL46() {  return KABK.fABu.IAdg(); }

		public override KABK.fABu TextBoxHintColor { get { return KABK.fABu.IAdg(); } }
		public override KABK.fABu TextBoxTextColor { get { return KABK.fABu.YAdx(); } }

		public override KABK.fABu LL4z() {  return PrimaryTextColor; }

		public override KABK.fABu tL8x() {  return KABK.fABu.jAt1().WithAlpha(170); }

		public override KABK.fABu hL8C() {  return PrimaryBackgroundColor; }

		public override KABK.fABu jL86() {  return PrimaryTextColor; }

		public override KABK.fABu bL8P() {  return PrimaryBackgroundColor; }

		public override KABK.fABu gL8D() {  return MediumUiColor; }

		/// <summary>
		/// Starts from hL8C(), which is PrimaryBackgroundColor, and applies hAYq with jAt1() and
		/// 0.1. Changing PrimaryBackgroundColor therefore also changes this value.
		/// </summary>
		public override KABK.fABu lL8R() {  return hL8C().hAYq(KABK.fABu.jAt1(), 0.1); }

		public override KABK.fABu YL85() {  return KABK.fABu.OABP(4281282351u); }

		public override KABK.fABu JL84() {  return KABK.fABu.OABP(4281150765u); }

		public override KABK.fABu AnnotationChunkBackColor { get { return KABK.fABu.YAdx(); } }
		public override KABK.fABu AnnotationLabelTextColor { get { return MediumTextColor; } }
		public override KABK.fABu AnnotationSelectListTextColor { get { return StrongContrastTextColor; } }

		/// <summary>
		/// Starts from AnnotationChunkBackColor (YAdx()) and applies hAYq with jAt1() and a factor
		/// of 0.5, against 0.1 in lL8R and eL8T. Overriding AnnotationChunkBackColor moves this
		/// value, and sL8I, with it.
		/// </summary>
		public override KABK.fABu eL8c() {  return AnnotationChunkBackColor.hAYq(KABK.fABu.jAt1(), 0.5); }

		public override KABK.fABu eL8V() {  return KABK.fABu.Charcoal; }

		public override KABK.fABu sL8I() {  return AnnotationChunkBackColor; }

		public override KABK.fABu LL81() {  return KABK.fABu.kAtp(); }

		public override KABK.fABu HL8y() {  return KABK.fABu.kAtp(); }

		public override KABK.fABu PL8U() {  return MediumUiColor; }

		public override KABK.fABu EL8O() {  return KABK.fABu.dMitevex(); }

		public override KABK.fABu BL8Z() {  return GroupHighlightColor; }

		public override KABK.fABu TL8S() {  return KABK.fABu.OABP(4288716960u); }

		public override KABK.fABu IxToolboxBackColor { get { return KABK.fABu.Charcoal; } }

		public override KABK.fABu VL8K() {  return KABK.fABu.LAdA().WithAlpha(200); }

		public override KABK.fABu fL8l() {  return KABK.fABu.LAdA().WithAlpha(200); }

		public override KABK.fABu qL8a() {  return KABK.fABu.LAdA(); }

		public override KABK.fABu IxTreeNodeTextColor { get { return PrimaryTextColor; } }

		public override KABK.fABu oL87() {  return KABK.fABu.OABP(4282174257u); }

		public override KABK.fABu ContrastBackgroundColor { get { return KABK.fABu.rAdV(); } }

		public override KABK.fABu HL4J() {  return KABK.fABu.LAdA(); }

		/// <summary>
		/// Forwards to qL4B(), so both return rAdV() unless a subclass overrides qL4B.
		/// </summary>
		protected override KABK.fABu wL8z() {  return qL4B(); }

		public override KABK.fABu WelcomeScreenLeftBackgroundColor { get { return PrimaryBackgroundColor; } }
		public override KABK.fABu WelcomeScreenBackgroundColor { get { return KABK.fABu.rAdV(); } }
		public override KABK.fABu WelcomeScreenRightColumnSeparatorColor { get { return KABK.fABu.IAdg(); } }
		public override KABK.fABu WelcomeStrongContrastTextColor { get { return KABK.fABu.kAtp(); } }

		/// <summary>
		/// Starts from JL84() (OABP(4281150765u)) and applies hAYq with jAt1() and 0.1, so editing
		/// JL84's literal also moves this colour.
		/// </summary>
		public override KABK.fABu eL8T() {  return JL84().hAYq(KABK.fABu.jAt1(), 0.1); }

		public override KABK.fABu yL8j() {  return KABK.fABu.Charcoal; }

		public override KABK.fABu CL8b() {  return KABK.fABu.YAdx(); }

		public override KABK.fABu SelectListInfoSectionBackColor { get { return ToolbarBackgroundColor; } }

		public override KABK.fABu TL83() {  return KABK.fABu.jAt1(); }

		public override KABK.fABu ML8G() {  return KABK.fABu.rAdV(); }

		public override KABK.fABu RL8w() {  return KABK.fABu.Charcoal; }

		public override KABK.fABu DL8d() {  return KABK.fABu.IAdg(); }

		public override KABK.fABu DataGridRowAltColor { get { return KABK.fABu.LAdA(); } }

		public override KABK.fABu KL8o() {  return KABK.fABu.rAdo(); }

		public override KABK.fABu DataGridBackgroundColor { get { return KABK.fABu.DAdU(); } }
		public override KABK.fABu DataGridRowColor { get { return KABK.fABu.VAdy(); } }
		public override KABK.fABu DataGridHeaderMouseOverColor { get { return KABK.fABu.IAdg(); } }
		public override KABK.fABu FloatingEditorContainerMouseOverColor { get { return KABK.fABu.Charcoal; } }

		public override KABK.fABu CL8E() {  return KABK.fABu.IAdg(); }

		public override KABK.fABu VL8W() {  return KABK.fABu.OABP(2284596268u); }

		public override KABK.fABu oL8X() {  return KABK.fABu.kAY5(); }

		public override KABK.fABu DataGridFullHighlightColor { get { return KABK.fABu.Edit; } }
		public override KABK.fABu DataGridPartialHighlightColor { get { return KABK.fABu.GAdf(); } }
		/// <summary>
		/// Uses the same rAdo() as HighlightColor and KL8o, passed through WithAlpha(128). It calls
		/// rAdo() directly, so overriding HighlightColor does not change it.
		/// </summary>
		public override KABK.fABu DataGridHighlightColor { get { return KABK.fABu.rAdo().WithAlpha(128); } }

		public override KABK.fABu lL8Q() {  return KABK.fABu.xAd7(); }

		/// <summary>
		/// Each construction calls dLvA.DLvO.MTTr(), so creating several instances calls it once
		/// per instance.
		/// </summary>
		public kUyC()
		{
			dLvA.DLvO.MTTr();
		}
	}
}
