/*
 * Writes interaction actions to a ufv.Qfh writer. V2Bq writes the fields shared by all actions,
 * then uses the action's TypeName to pick a type-specific writer, then lists any conditions stored
 * for the action in Q2bi. Nesting in the output comes from the disposable scopes returned by h2ix
 * and s2i9, so each using block must wrap exactly the entries that belong together. Several
 * writers put the writer, the creator and the item into a small state object (ahw, ahx, ahy and
 * others) and pass one of its methods as a delegate, either to h2is or to v2Bn. v2Bn is the shared
 * list writer: it emits each path-keyed entry and calls back to write that entry's info.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using System.Collections.Generic;

namespace yRh
{
    public static partial class DRk {
		/// <summary>
		/// Writes one action in three parts: the common fields inside an h2ix scope, a
		/// type-specific section chosen by TypeName, and then, outside that scope, a separate scope
		/// for the conditions in Q2bi. The casts require action to implement IxAction and derive
		/// from MryA.pryg, and writer to be a ufv.Qfh; a non-null argument of any other type throws
		/// InvalidCastException.
		/// </summary>
		public static void V2Bq(this object action, object writer, object creator) {
			using (((ufv.Qfh)writer).h2ix()) {
				((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(51126), E2BY(action), false, false);
				((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(285530), ftc.utL.qgHJ(((Quaratia.DocumentModel.Interaction.IxAction)action).Description, true), false, false);
				((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(285556), ((Quaratia.DocumentModel.Interaction.IxAction)action).DisplayName, false, false);
				IEnumerable<Quaratia.DocumentModel.Interaction.ActionInfo> actionInfos = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetActionInfos();
				// The heading and the nested list are written only when FHt.jHD.L2ec returns true
				// for the infos; otherwise nothing is written for them.
				if (FHt.jHD.L2ec<Quaratia.DocumentModel.Interaction.ActionInfo>(actionInfos)) {
					((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(285582), false);
					using (((ufv.Qfh)writer).h2ix()) {
						// For each info, GetDisplayInfo is called with the result of vngU. The
						// description is written with its display markup removed, and the layout
						// or style type and component name follow as one key/value pair in a scope
						// nested under it.
						foreach (Quaratia.DocumentModel.Interaction.ActionInfo datingCyclesActionInfo in actionInfos) {
							(string description, string layoutOrStyleType, string componentName) = ((Quaratia.DocumentModel.Interaction.IxAction)action).GetDisplayInfo(datingCyclesActionInfo.vngU());
							((ufv.Qfh)writer).OF6y(Quaratia.DocumentModel.Interaction.IxAction.RemoveDisplayInfoMarkup(description), false);
							using (((ufv.Qfh)writer).h2ix()) {
								((ufv.Qfh)writer).f2iK(layoutOrStyleType, componentName, false, false);
							}
						}
					}
				}
				// TypeName is compared with ==, so matching is ordinal and case-sensitive. Each
				// case casts action to the matching interface. A TypeName that matches no case
				// adds nothing beyond the common fields.
				switch (((MryA.pryg)action).TypeName) {
					case string typeName when typeName == fraD.xraI.qESJ(58018):
						j2Bc((Quaratia.DocumentModel.Interaction.IxLinkWindowAction)action, writer, creator);
						break;
					// This type name matches a case but writes no extra section.
					case string typeName when typeName == fraD.xraI.qESJ(58368):
						break;
					case string typeName when typeName == fraD.xraI.qESJ(58442):
						l2Be((Quaratia.DocumentModel.Interaction.IxLinkFrameAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(58668):
						x2Bu((Quaratia.DocumentModel.Interaction.IxSetPanelStateAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(4638):
						l2BR((Quaratia.DocumentModel.Interaction.IxFadeWidgetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(4708):
						T2B3((Quaratia.DocumentModel.Interaction.IxMoveWidgetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(4778):
						n2BS((Quaratia.DocumentModel.Interaction.IxRotateWidgetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(59148):
						x2By((Quaratia.DocumentModel.Interaction.IxSetPanelOrderAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(4852):
						E2B4((Quaratia.DocumentModel.Interaction.IxSetWidgetSizeAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(4928):
						G2Bk((Quaratia.DocumentModel.Interaction.IxSetOpacityAction)action, writer, creator);
						break;
					// Two different type names share the IxExprAction writer G2B6.
					case string typeName when typeName == fraD.xraI.qESJ(285630) || typeName == fraD.xraI.qESJ(92418):
						G2B6((Quaratia.DocumentModel.Interaction.IxExprAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(59606):
						C2Bs((Quaratia.DocumentModel.Interaction.IxSetImageAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(59672):
						w2B9((Quaratia.DocumentModel.Interaction.IxScrollToWidgetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(59750):
						P2Bm((Quaratia.DocumentModel.Interaction.IxSetAdaptiveViewAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(59818):
						A2BU((Quaratia.DocumentModel.Interaction.IxEnableDisableWidgetsAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60062):
						m2BL((Quaratia.DocumentModel.Interaction.IxSetFocusOnWidgetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60144):
						e2Bo((Quaratia.DocumentModel.Interaction.IxExpandCollapseTreeAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(91430):
						R2Bf((Quaratia.DocumentModel.Interaction.IxModifyDataSetEditItemsAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60600):
						i2BT((Quaratia.DocumentModel.Interaction.IxAddItemsToDataSetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60684):
						a2BZ((Quaratia.DocumentModel.Interaction.IxDeleteItemsFromDataSetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60778):
						x2BP((Quaratia.DocumentModel.Interaction.IxUpdateItemsInDataSetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60876):
						h2BW((Quaratia.DocumentModel.Interaction.IxSetRepeaterToDataSetAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(60966):
						Q2Bw((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61054):
						U2BM((Quaratia.DocumentModel.Interaction.IxRemoveFilterFromRepeaterAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61152):
						u2Ba((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61236):
						G2BH((Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61330):
						j2BV((Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61414):
						l2BD((Quaratia.DocumentModel.Interaction.IxSetItemsPerRepeaterPageAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61508):
						h2Bp((Quaratia.DocumentModel.Interaction.IxRefreshRepeaterAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(2280):
						o2Bv((Quaratia.DocumentModel.Interaction.IxWaitAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61588):
						m2BX((Quaratia.DocumentModel.Interaction.IxOtherAction)action, writer, creator);
						break;
					case string typeName when typeName == fraD.xraI.qESJ(61720):
						v2BB((Quaratia.DocumentModel.Interaction.IxFireEventsAction)action, writer, creator);
						break;
				}
			}
			// This runs after the common scope has been disposed, so the conditions form a sibling
			// scope rather than part of the action's own block. Q2bi is keyed by the action, and
			// an action with no entry writes nothing here.
			if (Q2bi.ContainsKey((Quaratia.DocumentModel.Interaction.IxAction)action)) {
				using (((ufv.Qfh)writer).h2ix()) {
					((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(51126), fraD.xraI.qESJ(285688), false, false);
					((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(285530), fraD.xraI.qESJ(285722), false, false);
					((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(285828), false);
					using (((ufv.Qfh)writer).s2i9()) {
						foreach (J9E.k9T condition in Q2bi[(Quaratia.DocumentModel.Interaction.IxAction)action]) {
							// Conditions whose vgct(null) returns null are skipped; the others are
							// written by their sgIc path.
							if (condition.vgct(null) != null) {
								((ufv.Qfh)writer).w2ih(condition.sgIc());
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the type label from the runtime class name rather than from TypeName.
		/// string.Replace removes every occurrence of two fixed substrings, and the remainder is
		/// passed to r2bu.
		/// </summary>
		public static string E2BY(this object action) {
			return r2bu(action.GetType().Name.Replace(fraD.xraI.qESJ(285868), "").Replace(fraD.xraI.qESJ(92402), ""));
		}

		/// <summary>
		/// Inside one s2i9 list scope, each entry gets its own h2ix scope holding beforePath, a
		/// target description, afterPath and then whatever writeInfo writes for the entry's value.
		/// beforePath and afterPath are cast to string, so callers must pass strings. An entry with
		/// no path and none of the three flags set is skipped entirely, and writeInfo is not called
		/// for it.
		/// </summary>
		private static void v2Bn<TInfo>(object writer, IEnumerable<KeyValuePair<J9E.k9T, TInfo>> pathInfos, object beforePath, object afterPath, sHu.JHH<TInfo> writeInfo) {
			using (((ufv.Qfh)writer).s2i9()) {
				foreach (KeyValuePair<J9E.k9T, TInfo> pathInfoKVP in pathInfos) {
					FRF.sR1 path = pathInfoKVP.Key.vgct(null);
					bool allPages = pathInfoKVP.Key.HgIS();
					bool datingCyclesWidgetsOnly = pathInfoKVP.Key.OgIk();
					bool datingCyclesPagesOnly = pathInfoKVP.Key.bgI6();
					if (path != null || allPages || datingCyclesWidgetsOnly || datingCyclesPagesOnly) {
						using (((ufv.Qfh)writer).h2ix()) {
							((ufv.Qfh)writer).OF6y((string)beforePath, false);
							// The flags are checked in a fixed order, so when several are set only
							// the first counts: allPages, then OgIk, then bgI6. The real path is
							// written through sgIc only when none is set. For example, a key with
							// allPages false, OgIk true and bgI6 true writes the qESJ(285896)
							// marker.
							if (allPages) {
								((ufv.Qfh)writer).eF6a(fraD.xraI.qESJ(285876), false);
							} else if (datingCyclesWidgetsOnly) {
								((ufv.Qfh)writer).eF6a(fraD.xraI.qESJ(285896), false);
							} else if (datingCyclesPagesOnly) {
								((ufv.Qfh)writer).eF6a(fraD.xraI.qESJ(285924), false);
							} else {
								((ufv.Qfh)writer).w2ih(pathInfoKVP.Key.sgIc());
							}
							((ufv.Qfh)writer).OF6y((string)afterPath, false);
							writeInfo(pathInfoKVP.Value);
						}
					}
				}
			}
		}


		/// <summary>
		/// Writes the target first and then the link type as converted by I2Bb; a popup section
		/// follows only for LinkType.Popup. The action is cast to IxLinkAction for Target and the
		/// link type, and to IxLinkWindowAction for Popup.
		/// </summary>
		private static void j2Bc(this object action, object writer, object creator) {
			((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(283688), false);
			o2B1(((Quaratia.DocumentModel.Interaction.IxLinkAction)action).Target, writer, creator);
			((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(285952), I2Bb((System.Enum)((Quaratia.DocumentModel.Interaction.IxLinkAction)action).CurrentLinkType), false, false);
			if (((Quaratia.DocumentModel.Interaction.IxLinkAction)action).CurrentLinkType == Quaratia.DocumentModel.Interaction.LinkType.Popup) {
				((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(285972), false);
				U2BI(((Quaratia.DocumentModel.Interaction.IxLinkWindowAction)action).Popup, writer, creator);
			}
		}


		/// <summary>
		/// Stores writer and popup in an ahw instance and passes its hwj method to writer.h2is as a
		/// gHU.FHJ delegate. The popup's content is produced by that method from the captured
		/// state, not in this method body.
		/// </summary>
		private static void U2BI(this object popup, object writer, object creator) {
			DRk.ahw state = new DRk.ahw();
			state.writer = (ufv.Qfh)writer;
			state.popup = (Quaratia.DocumentModel.Interaction.IxPopup)popup;
			state.writer.h2is(new gHU.FHJ(state.hwj));
		}

		private static void F2BE(this object action, object writer, object creator) {
		}


		/// <summary>
		/// Unlike j2Bc, this writes the link type before any target. For LinkType.Frame, each entry
		/// of FrameToTarget is listed through v2Bn, with ahx.hwk writing each IxTarget; any other
		/// link type falls back to the single Target written by o2B1. creator is cast to NtI.rt9
		/// first, so a non-null creator of another type throws even on the non-frame path.
		/// </summary>
		private static void l2Be(this object action, object writer, object creator) {
			DRk.ahx state = new DRk.ahx();
			state.writer = (ufv.Qfh)writer;
			state.hrc = (NtI.rt9)creator;
			state.writer.f2iK(fraD.xraI.qESJ(285952), I2Bb((System.Enum)((Quaratia.DocumentModel.Interaction.IxLinkAction)action).CurrentLinkType), false, false);
			if (((Quaratia.DocumentModel.Interaction.IxLinkAction)action).CurrentLinkType == Quaratia.DocumentModel.Interaction.LinkType.Frame) {
				state.writer.OF6y(fraD.xraI.qESJ(285986), false);
				v2Bn<IxTarget>(state.writer, ((Quaratia.DocumentModel.Interaction.IxLinkFrameAction)action).FrameToTarget, fraD.xraI.qESJ(286020), fraD.xraI.qESJ(283688), new sHu.JHH<IxTarget>(state.hwk));
			} else {
				state.writer.OF6y(fraD.xraI.qESJ(283688), false);
				o2B1(((Quaratia.DocumentModel.Interaction.IxLinkAction)action).Target, state.writer, state.hrc);
			}
		}

		/// <summary>
		/// Uses the same captured-state pattern as U2BI: writer, target and creator go into an ahy
		/// instance, and its hwl method is passed to h2is.
		/// </summary>
		private static void o2B1(this object target, object writer, object creator) {
			DRk.ahy state = new DRk.ahy();
			state.writer = (ufv.Qfh)writer;
			state.target = (Quaratia.DocumentModel.Interaction.IxTarget)target;
			state.hrc = (NtI.rt9)creator;
			state.writer.h2is(new gHU.FHJ(state.hwl));
		}


		/// <summary>
		/// Iterates PathsInfoMap rather than ActualPathInfoMap, so this writer resolves each key
		/// itself: WidgetListElement finds the panel, and GetActualPath gives the path that is
		/// written.
		/// </summary>
		private static void x2Bu(this object action, object writer, object creator) {
			((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(286042), false);
			using (((ufv.Qfh)writer).s2i9()) {
				foreach (KeyValuePair<J9E.k9T, SetPanelStateInfo> actualPathInfoKVP in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.SetPanelStateInfo>)action).PathsInfoMap) {
					DynamicPanel datingCyclesDPanel = ((Quaratia.DocumentModel.Interaction.IxSetPanelStateAction)action).WidgetListElement(actualPathInfoKVP.Key);
					SetPanelStateInfo datingCyclesInfo = actualPathInfoKVP.Value;
					// Keys that resolve to no DynamicPanel are skipped without any output.
					if (datingCyclesDPanel != null) {
						// DiagramId is checked only when SetStateType's numeric value is 0; if
						// GetPanelDiagram returns null for it, the entry is skipped. For any other
						// state type the entry is written whatever its DiagramId.
						if ((int)datingCyclesInfo.SetStateType == 0 && datingCyclesDPanel.GetPanelDiagram(datingCyclesInfo.DiagramId) == null) {
							continue;
						}
						using (((ufv.Qfh)writer).h2ix()) {
							((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(286074), false);
							((ufv.Qfh)writer).w2ih(((Quaratia.DocumentModel.Interaction.IxAction)action).GetActualPath(actualPathInfoKVP.Key).sgIc());
							((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(286096), false);
							// D2Bl writes the state details and needs both the resolved panel and
							// the info.
							D2Bl(datingCyclesInfo, datingCyclesDPanel, writer, creator);
						}
					}
				}
			}
		}

		/// <summary>
		/// Captures stateInfo, the panel and creator in an ahz instance and passes its hwp method
		/// to h2is.
		/// </summary>
		private static void D2Bl(this object stateInfo, object panel, object writer, object creator) {
			DRk.ahz state = new DRk.ahz();
			state.writer = (ufv.Qfh)writer;
			state.stateInfo = (Quaratia.DocumentModel.Interaction.SetPanelStateInfo)stateInfo;
			state.dObj = (Quaratia.DocumentModel.Objects.DynamicPanel)panel;
			state.hrc = (NtI.rt9)creator;
			state.writer.h2is(new gHU.FHJ(state.hwp));
		}

		/// <summary>
		/// Writes the heading, then lists ActualPathInfoMap through v2Bn; each FadeWidgetInfo is
		/// written by hwu on the aia instance holding the writer and creator.
		/// </summary>
		private static void l2BR(this object action, object writer, object creator) {
			DRk.aia state = new DRk.aia();
			state.writer = (ufv.Qfh)writer;
			state.hrc = (NtI.rt9)creator;
			state.writer.OF6y(fraD.xraI.qESJ(286118), false);
			v2Bn<FadeWidgetInfo>(state.writer, ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.FadeWidgetInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286150), fraD.xraI.qESJ(286174), new sHu.JHH<FadeWidgetInfo>(state.hwu));
		}

		/// <summary>
		/// Captures one FadeWidgetInfo with the writer and creator in an aib instance and passes
		/// its hwy method to h2is.
		/// </summary>
		private static void p2Bi(this object fadeInfo, object writer, object creator) {
			DRk.aib state = new DRk.aib();
			state.writer = (ufv.Qfh)writer;
			state.fadeInfo = (Quaratia.DocumentModel.Interaction.FadeWidgetInfo)fadeInfo;
			state.hrc = (NtI.rt9)creator;
			state.writer.h2is(new gHU.FHJ(state.hwy));
		}


		/// <summary>
		/// Builds the same list shape as l2BR and shares its beforePath text qESJ(286150), but uses
		/// its own heading and afterPath. After the list, the parent event's EventType is written
		/// through I2Bb, so GetParentEvent must return non-null here.
		/// </summary>
		private static void T2B3(this object action, object writer, object creator) {
			DRk.aic state = new DRk.aic();
			state.writer = (ufv.Qfh)writer;
			state.hrc = (NtI.rt9)creator;
			state.writer.OF6y(fraD.xraI.qESJ(286194), false);
			v2Bn<MoveWidgetInfo>(state.writer, ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.MoveWidgetInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286150), fraD.xraI.qESJ(286226), new sHu.JHH<MoveWidgetInfo>(state.hxb));
			state.writer.f2iK(fraD.xraI.qESJ(286246), I2Bb((System.Enum)((Quaratia.DocumentModel.Interaction.IxAction)action).GetParentEvent().EventType), false, false);
		}

		/// <summary>
		/// Captures one MoveWidgetInfo with the writer and creator in an aid instance and passes
		/// its hxe method to h2is.
		/// </summary>
		private static void e2BF(this object moveInfo, object writer, object creator) {
			DRk.aid state = new DRk.aid();
			state.writer = (ufv.Qfh)writer;
			state.moveInfo = (Quaratia.DocumentModel.Interaction.MoveWidgetInfo)moveInfo;
			state.hrc = (NtI.rt9)creator;
			state.writer.h2is(new gHU.FHJ(state.hxe));
		}
	}

}
