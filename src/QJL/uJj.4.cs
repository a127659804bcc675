/*
 * Serializes interaction actions and their per-widget settings through a PrimitiveWriter as nested
 * named properties inside disposable scopes opened by aTaH and zTa9. Each Write...Action method
 * writes a property name and then the action's payload. Most path-keyed maps go through
 * WritePathInfoMap, which filters the entries, writes each key and hands each value to a per-type
 * callback. Several value writers (DTrQ, nTr3, WritePanelStateInfo, WriteFadeInfo, WriteMoveInfo,
 * WriteRotateInfo, nTrd) write nothing directly: they pack their arguments into a state object and
 * pass one of its methods to writer.YTad as a Lg5.Ogg delegate.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Jm8;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using RFO;
using CF6;
using cBB;
using Quaratia.Writer;
using wxDc;

namespace QJL
{
	public static partial class uJj
	{
		/// <summary>
		/// Writes one scope entry per kept map entry inside an aTaH scope. Each entry holds keyName
		/// with either a fixed marker string or the key's c0JP path, followed by valueName and
		/// whatever itemWriter emits for the value.
		/// </summary>
		private static void WritePathInfoMap<T>(PrimitiveWriter writer, IEnumerable<KeyValuePair<oFZ, T>> pathsInfoMap, string keyName, string valueName, ugr.Callback<T> itemWriter)
		{
			using (writer.aTaH())
			{
				using (IEnumerator<KeyValuePair<oFZ, T>> enumerator = pathsInfoMap.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<oFZ, T> current = enumerator.Current;
						// All four key queries run for every entry, because the non-short-circuit
						// | evaluates each operand. An entry is kept when j0JW resolves a non-null
						// object or any of the three flags is set, and is skipped silently
						// otherwise.
						YJv.oJ2 widget = current.Key.j0JW(null);
						bool invalidPath = current.Key.L0JC();
						bool inWidgetState = current.Key.R0Jd();
						bool inAdaptiveView = current.Key.d0JH();
						bool flag = widget != null | invalidPath | inWidgetState | inAdaptiveView;
						if (!flag) { continue; }
						using (writer.zTa9())
						{
							writer.oC5t(keyName, false);
							// The flags are tested in order, so when several are set only the
							// first one's marker is written. For example, L0JC and d0JH both true
							// writes the first marker. The real path from c0JP is written only
							// when no flag is set, which means the widget resolved.
							if (invalidPath)
							{
								writer.JC5l(FxDB.bJku(286226), false);
							}
							else if (inWidgetState)
							{
								writer.JC5l(FxDB.bJku(286246), false);
							}
							else if (inAdaptiveView)
							{
								writer.JC5l(FxDB.bJku(286274), false);
							}
							else
							{
								writer.bTa5(current.Key.c0JP());
							}
							writer.oC5t(valueName, false);
							// The callback writes into the same zTa9 scope right after valueName,
							// so it must emit exactly one value.
							itemWriter(current.Value);
						}
					}
				}
			}
		}

		private static void WriteLinkAction(this IxLinkAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(284038), false);
			// The target goes through DTrQ, which defers its writing to a YTad callback.
			DTrQ(a.Target, writer, hrc);
			writer.NTac(FxDB.bJku(286302), FTp0(a.CurrentLinkType), false, false);
			// The direct cast to IxLinkWindowAction assumes every Popup-type action implements it;
			// otherwise it throws InvalidCastException.
			if (a.CurrentLinkType == LinkType.Popup)
			{
				writer.oC5t(FxDB.bJku(286322), false);
				nTr3(((IxLinkWindowAction)a).Popup, writer, hrc);
			}
		}

		private static void WriteLinkFrameAction(this IxLinkAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.NTac(FxDB.bJku(286302), FTp0(a.CurrentLinkType), false, false);
			// Frame links write a frame-to-target map in place of the single target. The return
			// keeps a.Target from also being written.
			if (a.CurrentLinkType == LinkType.Frame)
			{
				writer.oC5t(FxDB.bJku(286336), false);
				WritePathInfoMap(writer, ((IxLinkFrameAction)a).FrameToTarget, FxDB.bJku(286370), FxDB.bJku(284038), delegate(IxTarget target)
				{
					DTrQ(target, writer, hrc);
				});
				return;
			}
			writer.oC5t(FxDB.bJku(284038), false);
			DTrQ(a.Target, writer, hrc);
		}

		/// <summary>
		/// Parameters are typed object and cast directly. Wrong types throw InvalidCastException,
		/// while null passes the cast and is stored in the state as null.
		/// </summary>
		public static void DTrQ(this object target, object writer, object hrc)
		{
			ahv state = new ahv { writer = (PrimitiveWriter)writer, target = (IxTarget)target, hrc = (QBo)hrc };
			state.writer.YTad(new Lg5.Ogg(state.hxk));
		}

		private static void nTr3(this IxPopup popup, PrimitiveWriter writer, QBo hrc)
		{
			// Unlike the other deferred writers, this state does not capture hrc.
			ahs state = new ahs { writer = writer, popup = popup };
			writer.YTad(new Lg5.Ogg(state.hxh));
		}

		private static void WriteSetPanelStateAction(this IxAction action, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286392), false);
			using (writer.aTaH())
			{
				// Iterates PathsInfoMap rather than ActualPathInfoMap, so the key stored in the
				// map is translated through GetActualPath only when it is written.
				Dictionary<oFZ, SetPanelStateInfo>.Enumerator enumerator = (action as IxPathInfoMapAction<SetPanelStateInfo>).PathsInfoMap.GetEnumerator();
				// The try/finally gives the explicit struct enumerator the same disposal a foreach
				// would.
				try
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<oFZ, SetPanelStateInfo> current = enumerator.Current;
						DynamicPanel panelFromPath = ((IxSetPanelStateAction)action).WidgetListElement(current.Key);
						SetPanelStateInfo value = current.Value;
						// Entries whose key resolves to no DynamicPanel are skipped.
						if (panelFromPath == null) { continue; }
						// A Diagram-type state is also dropped when its DiagramId is not found on
						// that panel, so no output points at a missing diagram.
						if (value.SetStateType == SetStateType.Diagram && panelFromPath.GetPanelDiagram(value.DiagramId) == null) { continue; }
						using (writer.zTa9())
						{
							writer.oC5t(FxDB.bJku(286424), false);
							writer.bTa5(action.GetActualPath(current.Key).c0JP());
							writer.oC5t(FxDB.bJku(286446), false);
							WritePanelStateInfo(value, panelFromPath, writer, hrc);
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
		}

		private static void WritePanelStateInfo(this SetPanelStateInfo stateInfo, DynamicPanel dObj, PrimitiveWriter writer, QBo hrc)
		{
			ahw state = new ahw { writer = writer, stateInfo = stateInfo, dObj = dObj, hrc = hrc };
			writer.YTad(new Lg5.Ogg(state.hxo));
		}

		private static void WriteFadeAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286468), false);
			WritePathInfoMap(writer, (a as IxPathInfoMapAction<FadeWidgetInfo>).ActualPathInfoMap, FxDB.bJku(286500), FxDB.bJku(286524), delegate(FadeWidgetInfo fadeInfo)
			{
				WriteFadeInfo(fadeInfo, writer, hrc);
			});
		}

		private static void WriteFadeInfo(this FadeWidgetInfo fadeInfo, PrimitiveWriter writer, QBo hrc)
		{
			ahy state = new ahy { writer = writer, fadeInfo = fadeInfo, hrc = hrc };
			writer.YTad(new Lg5.Ogg(state.hxv));
		}

		private static void WriteMoveAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286544), false);
			WritePathInfoMap(writer, (a as IxPathInfoMapAction<MoveWidgetInfo>).ActualPathInfoMap, FxDB.bJku(286500), FxDB.bJku(286576), delegate(MoveWidgetInfo moveInfo)
			{
				WriteMoveInfo(moveInfo, writer, hrc);
			});
			// The event type is written after the map, as a sibling property of it.
			writer.NTac(FxDB.bJku(286596), FTp0(a.GetIxEvent().EventType), false, false);
		}

		private static void WriteMoveInfo(this MoveWidgetInfo moveInfo, PrimitiveWriter writer, QBo hrc)
		{
			aia state = new aia { writer = writer, moveInfo = moveInfo, hrc = hrc };
			writer.YTad(new Lg5.Ogg(state.hyb));
		}

		private static void WriteRotateAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286630), false);
			WritePathInfoMap(writer, (a as IxPathInfoMapAction<RotateWidgetInfo>).ActualPathInfoMap, FxDB.bJku(286500), FxDB.bJku(286664), delegate(RotateWidgetInfo rotateInfo)
			{
				WriteRotateInfo(rotateInfo, writer, hrc);
			});
		}

		private static void WriteRotateInfo(this RotateWidgetInfo rotateInfo, PrimitiveWriter writer, QBo hrc)
		{
			aic state = new aic { writer = writer, rotateInfo = rotateInfo, hrc = hrc };
			writer.YTad(new Lg5.Ogg(state.hyh));
		}

		private static void WriteSetPanelOrderAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286688), false);
			WritePathInfoMap(writer, (a as IxPathInfoMapAction<SetPanelOrderInfo>).ActualPathInfoMap, FxDB.bJku(286424), FxDB.bJku(286712), delegate(SetPanelOrderInfo setPanelOrderInfo)
			{
				WritePanelOrderInfo(setPanelOrderInfo, writer, hrc);
			});
		}

		private static void WritePanelOrderInfo(this SetPanelOrderInfo setPanelOrderInfo, PrimitiveWriter writer, QBo hrc)
		{
			using (writer.zTa9())
			{
				// Writes a scope containing only the BringToFront flag; hrc is not used.
				writer.LTaU(FxDB.bJku(286740), setPanelOrderInfo.BringToFront, false);
			}
		}

		private static void WriteSetSizeAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286768), false);
			WritePathInfoMap(writer, (a as IxPathInfoMapAction<SetWidgetSizeInfo>).ActualPathInfoMap, FxDB.bJku(286500), FxDB.bJku(286802), delegate(SetWidgetSizeInfo sizeInfo)
			{
				nTrd(sizeInfo, writer, hrc);
			});
		}

		public static void nTrd(this SetWidgetSizeInfo sizeInfo, PrimitiveWriter writer, QBo hrc)
		{
			aif state = new aif { writer = writer, sizeInfo = sizeInfo, hrc = hrc };
			writer.YTad(new Lg5.Ogg(state.hym));
		}

		public static void YTr9(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286822), false);
			WritePathInfoMap(writer, (a as IxPathInfoMapAction<SetOpacityInfo>).ActualPathInfoMap, FxDB.bJku(286500), FxDB.bJku(286864), delegate(SetOpacityInfo opacityInfo)
			{
				MTrH(opacityInfo, writer, hrc);
			});
		}

		public static void MTrH(this SetOpacityInfo opacityInfo, PrimitiveWriter writer, QBo hrc)
		{
			using (writer.zTa9())
			{
				writer.oC5t(FxDB.bJku(80970), false);
				// Opacity goes through VTpi with hrc, while easing is converted by FTp0 and
				// duration is written directly, all in one scope.
				VTpi(opacityInfo.Opacity, writer, hrc);
				writer.NTac(FxDB.bJku(286890), FTp0(opacityInfo.Easing), false, false);
				writer.KTan(FxDB.bJku(286906), opacityInfo.Duration, false);
			}
		}

		private static void WriteExprAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286926), false);
			// KTpB serializes the action held by the expression action.
			KTpB((a as IxExprAction).Action, writer, hrc);
		}

		private static void WriteSetImageStatesAction(this IxAction a, PrimitiveWriter writer, QBo hrc)
		{
			writer.oC5t(FxDB.bJku(286938), false);
			using (writer.aTaH())
			{
				foreach (KeyValuePair<oFZ, SetImageStatesInfo> item in (a as IxPathInfoMapAction<SetImageStatesInfo>).ActualPathInfoMap)
				{
					// Only keys that resolve to an ImageBox are written; anything else, including
					// an unresolved key, is skipped.
					ImageBox imageBox = item.Key.j0JW(null) as ImageBox;
					if (imageBox == null) { continue; }
					using (writer.zTa9())
					{
						writer.oC5t(FxDB.bJku(286500), false);
						writer.bTa5(item.Key.c0JP());
						writer.oC5t(FxDB.bJku(265430), false);
						using (writer.zTa9())
						{
							// Base states are written with a null view, always in the fixed order
							// Normal, MouseOver, MouseDown, Selected, Disabled.
							PTr2(writer, hrc, imageBox, FxDB.bJku(285394), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
							PTr2(writer, hrc, imageBox, FxDB.bJku(286964), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver, null);
							PTr2(writer, hrc, imageBox, FxDB.bJku(286986), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown, null);
							PTr2(writer, hrc, imageBox, FxDB.bJku(283804), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected, null);
							PTr2(writer, hrc, imageBox, FxDB.bJku(283766), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled, null);
						}
						writer.oC5t(FxDB.bJku(99554), false);
						using (writer.zTa9())
						{
							// For each adaptive view of the action, the same five states are
							// written again inside a scope named by that view's id.
							foreach (Pma view in SF0.AdaptiveViews(a))
							{
								string id;
								// The id comes from view.Id formatted with a fixed format string
								// when qCEh returns an xFg.gFU. Otherwise hrc.q05R maps the view
								// to its id.
								if (!(((pxsC.gxsT)a).qCEh() is xFg.gFU))
								{
									id = hrc.q05R(view);
								}
								else
								{
									id = view.Id.ToString(FxDB.bJku(50340));
								}
								writer.oC5t(id, false);
								using (writer.zTa9())
								{
									PTr2(writer, hrc, imageBox, FxDB.bJku(285394), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, view);
									PTr2(writer, hrc, imageBox, FxDB.bJku(286964), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver, view);
									PTr2(writer, hrc, imageBox, FxDB.bJku(286986), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown, view);
									PTr2(writer, hrc, imageBox, FxDB.bJku(283804), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected, view);
									PTr2(writer, hrc, imageBox, FxDB.bJku(283766), item.Value, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled, view);
								}
							}
						}
					}
				}
			}
		}
	}
}
