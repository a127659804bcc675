/*
 * Nested helper classes of uJj that each hold a PrimitiveWriter, the item being written and, where
 * needed, the shared QBo context, and whose methods write that item's properties as keyed values.
 * The writers for cases, targets, panel-state changes and fade effects write their scalar fields
 * directly. For a nested group, they call writer.oC5t with a key and then pass an Ogg or
 * ugr.Callback delegate to YTad or UTaF, which calls back into a sibling method on the same
 * object. Those delegates are created on first use and kept in fields, so later writes through the
 * same instance reuse them. ahu, ahx and ahz only pass each element to the matching static uJj
 * writer, along with their own writer and context.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using nxAg;
using CF6;
using QBo = cBB.QBo;
using Ogg = Lg5.Ogg;
using PrimitiveWriter = global::Quaratia.Writer.PrimitiveWriter;

namespace QJL
{
	public static partial class uJj
	{
		private sealed partial class ahp
		{
			/// <summary>
			/// Single shared instance, created when the type is initialized; Oyly hands out this
			/// object rather than allocating a new one.
			/// </summary>
			internal static readonly ahp jyWz = new ahp();

			internal static ahp Oyly() => jyWz;
		}

		private sealed class ahq
		{
			public Dictionary<oFZ, IxAction> lastCaseRefresh;

			public YgM.igb<oFZ, bool> hxc;

			public ahq()
			{
				VxDz.txDm.oWct5B();
			}

			/// <summary>
			/// Returns true when the repeater has no entry in lastCaseRefresh. lastCaseRefresh is
			/// not assigned in this class, so it must be set before this is called.
			/// </summary>
			internal bool hxd(oFZ repeater) => !lastCaseRefresh.ContainsKey(repeater);
		}

		private sealed class ahr
		{
			public PrimitiveWriter writer;

			public IxCase @case;

			public QBo hrc;

			public ugr.Callback<IxAction> actionWriter;

			public ahr()
			{
				VxDz.txDm.oWct5B();
			}

			/// <summary>
			/// Writes one case in a fixed order: the description and the default description as
			/// HTML text, the IsNewIfGroup flag and the colour through Smot. Next comes the
			/// optional condition, and last the action list, which UTaF walks by calling
			/// WriteAction for each action.
			/// </summary>
			internal void hxf()
			{
				writer.NTac(wxDc.FxDB.bJku(285880), global::HtmlExport.HtmlTextFormatter.ToHtmlText(@case.Description, true), false, false);
				writer.NTac(wxDc.FxDB.bJku(360168), global::HtmlExport.HtmlTextFormatter.ToHtmlText(@case.GetDefaultDescription(true), true), false, false);
				writer.LTaU(wxDc.FxDB.bJku(360202), @case.IsNewIfGroup, false);
				NxAU color = @case.MyColor;
				writer.NTac(wxDc.FxDB.bJku(360230), color.Smot(), false, false);
				// A null condition writes neither its key nor a body, so readers must treat the
				// condition as optional.
				if (@case.Condition != null) {
					writer.oC5t(wxDc.FxDB.bJku(287640), false);
					uJj.eTps(@case.Condition, writer, hrc);
				}

				writer.oC5t(wxDc.FxDB.bJku(290700), false);
				// The callback is built once per ahr and reused on later hxf calls.
				if (actionWriter == null) {
					actionWriter = new ugr.Callback<IxAction>(WriteAction);
				}

				writer.UTaF<IxAction>(@case.IxActions(), actionWriter);
			}

			internal void WriteAction(IxAction action)
			{
				// Hands each action to uJj.ETri with this object's writer and context, so the
				// action's output goes into the same stream, inside the list opened by hxf.
				uJj.ETri(action, writer, hrc);
			}
		}

		private sealed class ahs
		{
			public PrimitiveWriter writer;

			public IxPopup popup;

			public ahs()
			{
				VxDz.txDm.oWct5B();
			}

			/// <summary>
			/// There is no branching here, so every popup writes all twelve values: four numeric
			/// geometry values followed by eight boolean window options.
			/// </summary>
			internal void hxh()
			{
				writer.KTan(wxDc.FxDB.bJku(80928), popup.PopupLeft, false);
				writer.KTan(wxDc.FxDB.bJku(80918), popup.PopupTop, false);
				writer.KTan(wxDc.FxDB.bJku(80840), popup.PopupWidth, false);
				writer.KTan(wxDc.FxDB.bJku(80854), popup.PopupHeight, false);
				writer.LTaU(wxDc.FxDB.bJku(360258), popup.PopupShowToolbar, false);
				writer.LTaU(wxDc.FxDB.bJku(284914), popup.PopupShowScrollbars, false);
				writer.LTaU(wxDc.FxDB.bJku(313086), popup.PopupShowLocation, false);
				writer.LTaU(wxDc.FxDB.bJku(360276), popup.PopupShowStatus, false);
				writer.LTaU(wxDc.FxDB.bJku(360292), popup.PopupShowMenubar, false);
				writer.LTaU(wxDc.FxDB.bJku(360310), popup.PopupShowDirectories, false);
				writer.LTaU(wxDc.FxDB.bJku(360336), popup.PopupIsResizable, false);
				writer.LTaU(wxDc.FxDB.bJku(360358), popup.PopupCenterWindow, false);
			}
		}

		private sealed class ahu
		{
			public PrimitiveWriter writer;

			public QBo hrc;

			public ahu()
			{
				VxDz.txDm.oWct5B();
			}

			internal void hxi(IxTarget x)
			{
				// Forwards one target to uJj.DTrQ with the shared writer and context.
				uJj.DTrQ(x, writer, hrc);
			}
		}

		private sealed class ahv
		{
			public PrimitiveWriter writer;

			public IxTarget target;

			public QBo hrc;

			public ahv()
			{
				VxDz.txDm.oWct5B();
			}

			internal void hxk()
			{
				// The target type is written first, as the text that FTp0 returns for it.
				writer.NTac(wxDc.FxDB.bJku(360386), uJj.FTp0(target.TargetType), false, false);
				if (target.TargetType == default) {
					// Only a target with the default type carries a link literal, which VTpi
					// writes under its own key.
					writer.oC5t(wxDc.FxDB.bJku(360410), false);
					uJj.VTpi(target.LinkLiteral, writer, hrc);
				}
				else if (target.TargetType == IxTargetType.Page && hrc.K0eB().ContainsKey(target.TargetPagePackageId)) {
					// A page target writes the string mapped from TargetPagePackageId in
					// hrc.K0eB() plus a fixed suffix. If the id is missing from that map, nothing
					// is written for the page and only the flag below follows.
					writer.NTac(wxDc.FxDB.bJku(152), ((string)hrc.K0eB()[target.TargetPagePackageId]) + wxDc.FxDB.bJku(72180), false, false);
				}

				writer.LTaU(wxDc.FxDB.bJku(360434), target.IncludeQuerystringForPrototoype, false);
			}
		}

		private sealed class ahw
		{
			public PrimitiveWriter writer;

			public SetPanelStateInfo stateInfo;

			public DynamicPanel dObj;

			public QBo hrc;

			public Ogg exitAnimationWriter;

			public Ogg enterAnimationWriter;

			public Ogg animationWriter;

			public ahw()
			{
				VxDz.txDm.oWct5B();
			}

			internal void hxo()
			{
				writer.NTac(wxDc.FxDB.bJku(360470), uJj.FTp0(stateInfo.SetStateType), false, false);
				// The diagram index is shifted by one, so an index of 0 is written as 1.
				writer.KTaN(wxDc.FxDB.bJku(360498), dObj.GetPanelStateDiagramIndex(stateInfo.DiagramId) + 1, false);
				writer.oC5t(wxDc.FxDB.bJku(360524), false);
				uJj.VTpi(stateInfo.StateValue, writer, hrc);
				writer.LTaU(wxDc.FxDB.bJku(349644), stateInfo.Loop, false);
				writer.LTaU(wxDc.FxDB.bJku(360548), stateInfo.ShowWhenSet, false);
				// The interval and the skip-first flag are written only when Repeat is set;
				// otherwise neither key appears.
				if (stateInfo.Repeat) {
					writer.KTan(wxDc.FxDB.bJku(316768), stateInfo.RepeatInterval, false);
					writer.LTaU(wxDc.FxDB.bJku(360574), stateInfo.RepeatSkipFirst, false);
				}

				writer.oC5t(wxDc.FxDB.bJku(287026), false);
				// The animation group's delegate is created once and reused, like the exit and
				// enter delegates below.
				if (animationWriter == null) {
					animationWriter = new Ogg(WriteAnimation);
				}

				writer.YTad(animationWriter);
			}

			internal void WriteAnimation()
			{
				// The exit and enter subgroups are each written only when their easing differs
				// from the default, so an item with no easing set has no subgroup at all.
				if (stateInfo.ExitEasing != default) {
					writer.oC5t(wxDc.FxDB.bJku(360608), false);
					if (exitAnimationWriter == null) {
						exitAnimationWriter = new Ogg(WriteExitAnimation);
					}

					writer.YTad(exitAnimationWriter);
				}

				if (stateInfo.EnterEasing != default) {
					writer.oC5t(wxDc.FxDB.bJku(360632), false);
					if (enterAnimationWriter == null) {
						enterAnimationWriter = new Ogg(WriteEnterAnimation);
					}

					writer.YTad(enterAnimationWriter);
				}

				// The Compress flag is always written. When it is false, the method stops here and
				// skips every compress detail.
				writer.LTaU(wxDc.FxDB.bJku(349686), stateInfo.Compress, false);
				if (!stateInfo.Compress) {
					return;
				}

				writer.LTaU(wxDc.FxDB.bJku(284412), stateInfo.Vertical, false);
				writer.NTac(wxDc.FxDB.bJku(360654), uJj.FTp0(stateInfo.CompressEasing), false, false);
				writer.KTan(wxDc.FxDB.bJku(360686), stateInfo.CompressDuration, false);
				writer.NTac(wxDc.FxDB.bJku(360722), uJj.FTp0(stateInfo.CompressDistanceType), false, false);
				// The custom compress value is written only for the Custom distance type; other
				// distance types end the group after the type name.
				if (stateInfo.CompressDistanceType != CompressDistance.Custom) {
					return;
				}

				writer.oC5t(wxDc.FxDB.bJku(360766), false);
				uJj.VTpi(stateInfo.CustomCompressValue, writer, hrc);
			}

			internal void WriteExitAnimation()
			{
				// The exit and enter writers use the same three keys because each writes inside
				// its own subgroup, opened under a different key in WriteAnimation.
				writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(stateInfo.ExitEasing), false, false);
				writer.NTac(wxDc.FxDB.bJku(360796), uJj.FTp0(stateInfo.ExitAnimation), false, false);
				writer.KTan(wxDc.FxDB.bJku(286906), stateInfo.ExitDuration, false);
			}

			internal void WriteEnterAnimation()
			{
				writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(stateInfo.EnterEasing), false, false);
				writer.NTac(wxDc.FxDB.bJku(360796), uJj.FTp0(stateInfo.EnterAnimation), false, false);
				writer.KTan(wxDc.FxDB.bJku(286906), stateInfo.EnterDuration, false);
			}
		}

		private sealed class ahx
		{
			public PrimitiveWriter writer;

			public QBo hrc;

			public ahx()
			{
				VxDz.txDm.oWct5B();
			}

			internal void hxs(FadeWidgetInfo x)
			{
				// Forwards one fade entry to uJj.WriteFadeInfo with the shared writer and context.
				uJj.WriteFadeInfo(x, writer, hrc);
			}
		}

		private sealed class ahy
		{
			public PrimitiveWriter writer;

			public FadeWidgetInfo fadeInfo;

			public QBo hrc;

			public Ogg lightboxColorWriter;

			public Ogg effectWriter;

			public ahy()
			{
				VxDz.txDm.oWct5B();
			}

			internal void hxv()
			{
				// The action type goes before the effect group.
				writer.NTac(wxDc.FxDB.bJku(360818), uJj.FTp0(fadeInfo.FadeActionType), false, false);
				writer.oC5t(wxDc.FxDB.bJku(287026), false);
				if (effectWriter == null) {
					effectWriter = new Ogg(WriteEffect);
				}

				writer.YTad(effectWriter);
			}

			internal void WriteEffect()
			{
				// The show and hide parts are each written only when their easing is not the
				// default, and the hide part uses its own keys.
				if (fadeInfo.Easing != default) {
					writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(fadeInfo.Easing), false, false);
					writer.NTac(wxDc.FxDB.bJku(360796), uJj.FTp0(fadeInfo.AnimationShow), false, false);
					writer.KTan(wxDc.FxDB.bJku(286906), fadeInfo.Duration, false);
				}

				if (fadeInfo.EasingHide != default) {
					writer.NTac(wxDc.FxDB.bJku(360838), uJj.FTp0(fadeInfo.EasingHide), false, false);
					writer.NTac(wxDc.FxDB.bJku(360862), uJj.FTp0(fadeInfo.AnimationHide), false, false);
					writer.KTan(wxDc.FxDB.bJku(360892), fadeInfo.DurationHide, false);
				}

				writer.NTac(wxDc.FxDB.bJku(360920), uJj.FTp0(fadeInfo.ShowType), false, false);
				// The compress and vertical flags are worked out from ShowType through
				// ShowTypeExtensions, not read from stored fields. Vertical is written only when
				// ShowType compresses.
				writer.LTaU(wxDc.FxDB.bJku(349686), ShowTypeExtensions.Compress(fadeInfo.ShowType), false);
				writer.LTaU(wxDc.FxDB.bJku(286740), fadeInfo.BringToFront, false);
				if (ShowTypeExtensions.Compress(fadeInfo.ShowType)) {
					writer.LTaU(wxDc.FxDB.bJku(284412), ShowTypeExtensions.Vertical(fadeInfo.ShowType), false);
				}

				// The lightbox colour group is written only for a Show action whose ShowType is
				// Lightbox.
				if (fadeInfo.FadeActionType == FadeActionType.Show && fadeInfo.ShowType == ShowType.Lightbox) {
					writer.oC5t(wxDc.FxDB.bJku(360940), false);
					if (lightboxColorWriter == null) {
						lightboxColorWriter = new Ogg(WriteLightboxColor);
					}

					writer.YTad(lightboxColorWriter);
				}

				// Compress settings follow only when ShowType compresses, and the custom value
				// only for the Custom distance type.
				if (!ShowTypeExtensions.Compress(fadeInfo.ShowType)) {
					return;
				}

				writer.NTac(wxDc.FxDB.bJku(360654), uJj.FTp0(fadeInfo.CompressEasing), false, false);
				writer.KTan(wxDc.FxDB.bJku(360686), fadeInfo.CompressDuration, false);
				writer.NTac(wxDc.FxDB.bJku(360722), uJj.FTp0(fadeInfo.CompressDistanceType), false, false);
				if (fadeInfo.CompressDistanceType != CompressDistance.Custom) {
					return;
				}

				writer.oC5t(wxDc.FxDB.bJku(360766), false);
				uJj.VTpi(fadeInfo.CustomCompressValue, writer, hrc);
			}

			internal void WriteLightboxColor()
			{
				// Writes the four colour channels as separate numbers; the second channel comes
				// from color.OmoQ() instead of a field.
				NxAU color = fadeInfo.LightboxColor;
				writer.KTaN(wxDc.FxDB.bJku(270830), color.R, false);
				writer.KTaN(wxDc.FxDB.bJku(285628), color.OmoQ(), false);
				writer.KTaN(wxDc.FxDB.bJku(28308), color.B, false);
				writer.KTaN(wxDc.FxDB.bJku(33518), color.A, false);
			}
		}

		private sealed class ahz
		{
			public PrimitiveWriter writer;

			public QBo hrc;

			public ahz()
			{
				VxDz.txDm.oWct5B();
			}

			internal void hxy(MoveWidgetInfo x)
			{
				// Forwards one move entry to uJj.WriteMoveInfo with the shared writer and context.
				uJj.WriteMoveInfo(x, writer, hrc);
			}
		}

		private sealed partial class aia
		{
			public PrimitiveWriter writer;

			public MoveWidgetInfo moveInfo;

			public QBo hrc;

			public Ogg hxz;

			public Ogg hya;

			internal static aia Lylp;

			public aia()
			{
				VxDz.txDm.oWct5B();
			}
		}
	}
}
