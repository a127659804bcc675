/*
 * Writes interaction and styling data through a Quaratia PrimitiveWriter: fills with solid or
 * gradient colors and their per-state colors, shadow-style settings, and an event map with its
 * events, cases and actions. aTr4 walks an event map and hands each event it keeps to UTrO. UTrO
 * runs ITrR over the event's cases first and then writes each case through kTra. ITrR rebuilds the
 * shared static actionTargets table, which ETri reads after writing an action to append a repeater
 * object. ETri writes an action's common fields and then dispatches on its type name to a
 * type-specific writer.
 */
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.Constants;
using System;
using Quaratia.DocumentModel.Interaction;
using CF6;
using Quaratia.Platform.ObjectPersistanceContext;
using System.Drawing;
using System.Collections.Generic;

namespace QJL
{
    public static partial class uJj{
        /// <summary>
        /// Writes one fill object inside a zTa9 scope. The name argument is the PrimitiveWriter
        /// that receives output, and writer is cast to cBB.QBo only for the saturation check. A
        /// hxuX.Dxup writes one color. A LxQh.JxQc writes two gradient colors (LinearGradient) or
        /// three, then a States array. Any other object leaves only what zTa9 and its disposal
        /// write. When fg is true, alpha values in the 0 to 1 range are added.
        /// </summary>
        public static void wTrW(this object rect, object name, object writer, bool fg=false)
        {
            using (var scope = ((global::Quaratia.Writer.PrimitiveWriter)name).zTa9())
            {
            if(rect is hxuX.Dxup)
            {
                var roundRect=rect as hxuX.Dxup;
                var colorEffect=roundRect.Color;
                // Saturation is changed only when Xxsz.fxsm.QmWR accepts the context's h0eV value;
                // otherwise the stored color is written as it is.
                if(Xxsz.fxsm.QmWR(((cBB.QBo)writer).h0eV()))
                {
                    // The adjusted color is kept in the local colorEffect only and is not assigned
                    // back to roundRect.
                    colorEffect=colorEffect.nm7U(Xxsz.fxsm.ColorSaturation(((cBB.QBo)writer).h0eV()));
                }
                ((global::Quaratia.Writer.PrimitiveWriter)name).NTac("Fill_Color_Alpha", "fill_Alpha", false, false);
                ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Color", false);
                ((global::Quaratia.Writer.PrimitiveWriter)name).JC5l(colorEffect.rm7e(), true);
                // With fg set, fill_Alpha follows Color. Its value comes from roundRect.Color
                // rather than from colorEffect, so the saturation step does not affect it.
                if(fg)
                {
                    var color=roundRect.Color;
                    // A runs from 0 to 255, so A = 128 gives 128 / 255.0 ≈ 0.502 and A = 255 gives
                    // 1.0.
                    var alpha=(color.A/255.0);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("fill_Alpha", false);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).JC5l(alpha);
                }
            }else if(rect is LxQh.JxQc)
            {
                var containerSingle=rect as LxQh.JxQc;
                // Both gradient kinds read the shared SmA3 list. The linear case reads indexes 0
                // and 1 and the other reads 0 to 2, so SmA3 needs at least that many entries or
                // the indexing throws.
                if(rect is Gx7D.LinearGradient)
                {
                    ((global::Quaratia.Writer.PrimitiveWriter)name).NTac("Fill_Color_Alpha", "First_Border", false, false);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Color", false);
                    tTr0(containerSingle.SmA3[0],name);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Second_Border", false);
                    tTr0(containerSingle.SmA3[1],name);
                }
                else
                {
                    // Any LxQh.JxQc that is not a LinearGradient is cast to
                    // Jx7p.ThreePointGradient, so a different subtype throws InvalidCastException
                    // here.
                    var hotSpot=(Jx7p.ThreePointGradient)rect;
                    ((global::Quaratia.Writer.PrimitiveWriter)name).NTac("Fill_Color_Alpha", "Rect", false, false);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Normal", false);
                    // The three SmA3 entries map in order to Normal, Mouse_Over and Click.
                    tTr0(containerSingle.SmA3[0],name);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Mouse_Over", false);
                    tTr0(containerSingle.SmA3[1],name);
                    ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Click", false);
                    tTr0(containerSingle.SmA3[2],name);
                }
                ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("States", false);
                // States is opened with aTaH. Each state from DmA4 gets its own zTa9 scope inside
                // the loop, so one state's scope closes before the next one opens.
                using(var tmp2 = ((global::Quaratia.Writer.PrimitiveWriter)name).aTaH())
                {
                   foreach(var mState in containerSingle.DmA4())
                   {
                        using(var tmp = ((global::Quaratia.Writer.PrimitiveWriter)name).zTa9())
                        {
                            var color=mState.Color;
                            ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("Color", false);
                            ((global::Quaratia.Writer.PrimitiveWriter)name).JC5l(color.rm7e(), true);
                            ((global::Quaratia.Writer.PrimitiveWriter)name).oC5t("State_Name", false);
                            ((global::Quaratia.Writer.PrimitiveWriter)name).JC5l(mState.umAQ());
                            // Unlike the solid branch, the per-state alpha is written with a
                            // single KTan key-and-value call and comes from that state's own
                            // color.
                            if(fg)
                            {
                                var alpha=color.A/255.0;
                                ((global::Quaratia.Writer.PrimitiveWriter)name).KTan("fill_Alpha", alpha, false);
                            }
                        }
                   }
                }
            }
            }
        }
        /// <summary>
        /// Writes one object of shadow-style settings from a Uxqk.uxqN. The On flag becomes Enable,
        /// the offsets, blur radius and spread are written as numbers, and the color is written
        /// through cTrm after the Color key.
        /// </summary>
        public static void bTrB(this object @case, object writer)
        {
            using (var tmp = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9())
            {
                ((global::Quaratia.Writer.PrimitiveWriter)writer).LTaU("Enable", ((Uxqk.uxqN)@case).On, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).KTan("Offset_X", ((Uxqk.uxqN)@case).OffsetX, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).KTan("Offset_Y", ((Uxqk.uxqN)@case).OffsetY, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).KTan("Blur_Radius", ((Uxqk.uxqN)@case).BlurRadius, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).KTan("Spread", ((Uxqk.uxqN)@case).Spread, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t("Color", false);
                cTrm(((Uxqk.uxqN)@case).Color, writer);
            }
        }

        /// <summary>
        /// Both name helpers pass a platform name through jTpG, the same step HTrg uses for action
        /// class names.
        /// </summary>
        public static string bTrJ(this PName name)
        {
            return jTpG(KNC.iNT.Name(name));
        }

        public static string kTru(this IxStyleState state)
        {
            return jTpG(kmJ.Amk.Name(state));
        }
        /// <summary>
        /// Gives the same result as kTru for any state.
        /// </summary>
        public static string HTrq(this IxStyleState state)
        {
            return kTru(state);
        }
        public static void aTr4(this object eventMap, object writer, object hrc)
        {
            // Arguments arrive as object and are cast at once, so a wrong type throws
            // InvalidCastException before anything is written.
            var ixMap=(IFe.lFK)eventMap;
            var jsonWriter=(global::Quaratia.Writer.PrimitiveWriter)writer;
            var context=(cBB.QBo)hrc;
            // Each event that has cases and is not a raised event goes under its event type's
            // name. Raised events are left out here.
            jsonWriter.YTad(() =>
            {
                foreach (var ev in ixMap.T0qF())
                {
                    if (!Wgh.zgc.tTqa(ev.GetCaseEvents()) || ev.EventType == IxEventType.Raised)
                        continue;
                    // The key goes out before UTrO runs, so whatever UTrO writes becomes the value
                    // of this event-type key.
                    jsonWriter.oC5t(FTp0(ev.EventType), false);
                    UTrO(ev, jsonWriter, context);
                }
            });
        }
        /// <summary>
        /// Writes one event's cases. ITrR runs over the same case list first, so the repeater links
        /// that ETri checks belong to this event.
        /// </summary>
        public static void UTrO(this object @event, object writer, object hrc)
        {
            var jsonWriter=(global::Quaratia.Writer.PrimitiveWriter)writer;
            var ixEvent=(IxEvent)@event;
            var context=(cBB.QBo)hrc;
            // The repeater refreshes are credited before any action of the event is written.
            ITrR(ixEvent.GetCaseEvents());
            // Cases are written in the order GetCaseEvents returns them, each through kTra with
            // the same writer and context.
            jsonWriter.YTad(() =>
            {
                foreach (var @case in ixEvent.GetCaseEvents())
                {
                    @case.kTra(jsonWriter, context);
                }
            });
        }
        /// <summary>
        /// Groups each repeater's last refresh per if-group so one refresh is exported per repeater
        /// per group. Fills actionTargets, which ETri reads after writing an action, so this must run before
        /// the actions are written.
        /// </summary>
        private static void ITrR(IEnumerable<IxCase> cases)
        {
            // actionTargets is replaced on every call, so refresh links from earlier case lists are
            // dropped.
            actionTargets=new Dictionary<IxAction, List<oFZ>>();
            // Maps each repeater to the if-group number it was last refreshed in, plus every
            // action from that group that refreshed it. Both dictionaries use the comparer from
            // oFZ.s0Jq().
            var actionMap=new Dictionary<oFZ, ValueTypes.ValuePair<int, List<IxAction>>>(oFZ.s0Jq());
            // The local lastCaseRefresh is the same dictionary held on the ahq object, so clearing
            // it clears state.lastCaseRefresh. The ahq object also carries the hxc filter
            // delegate, which is built on first use.
            var state=new ahq { lastCaseRefresh=new Dictionary<oFZ, IxAction>(oFZ.s0Jq()) };
            var lastCaseRefresh=state.lastCaseRefresh;
            // caseCount numbers the if-groups. It rises by one at each case flagged IsNewIfGroup
            // and stays the same for the cases that follow in that group. Cases before the first
            // flagged case share group 0.
            int caseCount=0;
            foreach(var @case in cases)
            {
                if(@case.IsNewIfGroup)
                {
                    caseCount++;
                }
                // Actions are visited in the order Wgh.zgc.JT4o returns over the case's IxActions.
                foreach(var action in Wgh.zgc.JT4o(@case.IxActions()))
                {
                        // Only actions flagged CausesRepeaterRefresh record repeaters, and wait
                        // actions flush them; any other action is passed over.
                        if(action.CausesRepeaterRefresh)
                        {
                            var repeaters=action.RefreshedRepeaters;
                            
                            // Only repeaters with no refresh recorded yet in this case are taken.
                            foreach(var repeater in Wgh.zgc.bTuF(repeaters, state.hxc ?? (state.hxc=new YgM.igb<oFZ, bool>(state.hxd))))
                            {
                                // The filter above skips repeaters already recorded, so the first
                                // refreshing action before a wait or case end is kept.
                                lastCaseRefresh[repeater]=action;
                            }
                        }
                        else if(action is IxWaitAction)
                        {

                            // A wait splits the case. Refreshes recorded before it go straight
                            // into actionTargets without any if-group grouping, and clearing lets
                            // actions after the wait record the same repeaters again.
                            foreach(var pair in lastCaseRefresh)
                            {
                                dTrx(pair.Value,pair.Key);
                            }
                            lastCaseRefresh.Clear();
                        }
                }
                // At the end of each case, the refreshes still pending are merged into actionMap
                // under the current group number.
                foreach(var pair in lastCaseRefresh)
                {
                    if(!actionMap.ContainsKey(pair.Key))
                    {
                        actionMap[pair.Key]=new (caseCount, new());
                    }
                    var lastAction=actionMap[pair.Key];
                    // A different group number replaces the repeater's entry and drops the actions
                    // gathered for earlier groups. Trace: case 1 starts group 1 and refreshes R
                    // with A, so R maps to (1,[A]). Case 2 in the same group refreshes R with B,
                    // giving (1,[A,B]). Case 3 starts group 2 and refreshes R with C, giving
                    // (2,[C]), so only C ends up linked to R.
                    if(caseCount!=lastAction.First)
                    {
                        lastAction=new(caseCount, new());
                        actionMap[pair.Key]=lastAction;
                    }
                    // Second is a List reference, so adding through the lastAction copy updates
                    // the list stored in actionMap.
                    lastAction.Second.Add(pair.Value);
                }
                // Pending refreshes are cleared so the next case starts recording from nothing.
                lastCaseRefresh.Clear();
            }
            // Only after every case has been seen is each repeater's remaining group turned into
            // actionTargets links.
            foreach(var pair in actionMap)
            {
                var action=pair.Value;
                foreach(var iAction in action.Second)
                {
                    dTrx(iAction,pair.Key);
                }
            }
        }
        /// <summary>
        /// Appends the repeater to the action's list in actionTargets and creates the list on first
        /// use, so one action can collect several repeaters.
        /// </summary>
        private static void dTrx(object action, object value)
        {
            if(!actionTargets.ContainsKey((IxAction)action))
            {
                
                actionTargets[(IxAction)action]=new List<oFZ>();
            }
            actionTargets[(IxAction)action].Add((oFZ)value);
        }
        /// <summary>
        /// Wraps the writer, case and context in an ahr object and passes its hxf method to YTad as
        /// the Lg5.Ogg callback, so the case body is written through that callback.
        /// </summary>
        public static void kTra(this object @case, object writer, object hrc)
        {
            var jsonWriter=(global::Quaratia.Writer.PrimitiveWriter)writer;
            var ixCase=(IxCase)@case;
            var context=(cBB.QBo)hrc;
            var state=new ahr { writer=jsonWriter, @case=ixCase, hrc=context };
            jsonWriter.YTad(new Lg5.Ogg(state.hxf));
        }
        /// <summary>
        /// Writes one action object in this order: className from HTrg, Description converted by
        /// HtmlTextFormatter.ToHtmlText, displayname, the optional display_infos, then
        /// type-specific fields chosen by TypeName. If ITrR linked repeaters to this action, a
        /// second object follows once the action's scope has closed.
        /// </summary>
        public static void ETri(this object action, object writer, object hrc)
        {
            using (var tmp = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9())
            {
                ((global::Quaratia.Writer.PrimitiveWriter)writer).NTac("className", action.HTrg(), false, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).NTac("Description", global::HtmlExport.HtmlTextFormatter.ToHtmlText((action as IxAction).Description, true), false, false);
                ((global::Quaratia.Writer.PrimitiveWriter)writer).NTac("displayname", (action as IxAction).DisplayName, false, false);
                var actionInfos = (action as IxAction).GetActionInfos();
                // display_infos is written only when tTqa accepts the info list. Each info becomes
                // a key (its name with RemoveDisplayInfoMarkup applied) holding an object with one
                // pair: the display name mapped to its type.
                if (Wgh.zgc.tTqa(actionInfos))
                {
                    ((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t("display_infos", false);
                    using (var tmp2 = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9())
                    {
                        foreach (var info in actionInfos)
                        {
                            // GetDisplayInfo returns a three-part tuple, read in order as name,
                            // display name and type.
                            var markUps=(action as IxAction).GetDisplayInfo(info.EmsJ());
                            string name=markUps.Item1, displayName=markUps.Item2, desType=markUps.Item3;
                            
                            ((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t(IxAction.RemoveDisplayInfoMarkup(name), false);
                            using (var tmp3 = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9())
                            {
                                ((global::Quaratia.Writer.PrimitiveWriter)writer).NTac(displayName, desType, false, false);
                            }
                        }
                    }

                }
                var attrName=(action as pxsC.gxsT).TypeName;
                // Dispatch uses the TypeName string from pxsC.gxsT, not the runtime class. A name
                // not listed falls to default, and the action keeps only its common fields.
                switch (attrName)
                {
                    case "OpenLinkAction":
                    WriteLinkAction(action as IxLinkWindowAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "OpenLinkInFrameAction":
                    WriteLinkFrameAction(action as IxLinkFrameAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "SetPanelStateAction":
                    WriteSetPanelStateAction(action as IxSetPanelStateAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "FadeWidgetsAction":
                    WriteFadeAction(action as IxFadeWidgetAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "MoveWidgetsAction":
                    WriteMoveAction(action as IxMoveWidgetAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "RotateWidgetsAction":
                    WriteRotateAction(action as IxRotateWidgetAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "SetPanelOrderAction":
                    WriteSetPanelOrderAction(action as IxSetPanelOrderAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "ResizeWidgetsAction":
                    WriteSetSizeAction(action as IxSetWidgetSizeAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "SetWidgetOpacityAction":
                    YTr9(action as IxSetOpacityAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "ShowHideWidgetsAction":
                    WriteExprAction(action as IxExprAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "SetImageAction":
                    WriteSetImageStatesAction(action as IxSetImageAction, (global::Quaratia.Writer.PrimitiveWriter)writer, (cBB.QBo)hrc);
                    break;
                    case "ScrollToWidgetAction":
                    ETrf(action as IxScrollToWidgetAction, writer, hrc);
                    break;
                    case "SetAdaptiveViewModeAction":
                    cTr5(action as IxSetAdaptiveViewAction, writer, hrc);
                    break;
                    case "EnableDisableWidgetsAction":
                    jTre(action as IxEnableDisableWidgetsAction, writer, hrc);
                    break;
                    case "SetFocusOnWidgetAction":
                    iTrN(action as IxSetFocusOnWidgetAction, writer, hrc);
                    break;
                    case "ExpandCollapseTreeNodesAction":
                    vTrn(action as IxExpandCollapseTreeAction, writer, hrc);
                    break;
                    case "ModifyRepeaterData":
                    fTrY(action as IxModifyDataSetEditItemsAction, writer, hrc);
                    break;
                    case "AddRepeaterItems":
                    OTr6(action as IxAddItemsToDataSetAction, writer, hrc);
                    break;
                    case "DeleteRepeaterItems":
                    QTrr(action as IxDeleteItemsFromDataSetAction, writer, hrc);
                    break;
                    case "UpdateRepeaterItems":
                    iTrp(action as IxUpdateItemsInDataSetAction, writer, hrc);
                    break;
                    case "SetRepeaterAssignedData":
                    DTrX(action as IxSetRepeaterToDataSetAction, writer, hrc);
                    break;
                    case "SetRepeaterFilter":
                    lTrA(action as IxAddFilterToRepeaterAction, writer, hrc);
                    break;
                    case "RemoveRepeaterFilter":
                    EmitRemoveFilterFromRepeater(action as IxRemoveFilterFromRepeaterAction, writer, hrc);
                    break;
                    case "SetRepeaterSorting":
                    EmitAddSortToRepeater(action as IxAddSortToRepeaterAction, writer, hrc);
                    break;
                    case "RemoveRepeaterSorting":
                    EmitRemoveSortFromRepeater(action as IxRemoveSortFromRepeaterAction, writer, hrc);
                    break;
                    case "SetCurrentRepeaterItemDataSet":
                    EmitSetRepeaterToPage(action as IxSetRepeaterToPageAction, writer, hrc);
                    break;
                    case "SetRepeaterItemsPerPage":
                    EmitSetItemsPerRepeaterPage(action as IxSetItemsPerRepeaterPageAction, writer, hrc);
                    break;
                    case "SetRepeaterToRepeaterAction":
                    EmitEmptyAction(action as IxRefreshRepeaterAction, writer, hrc);
                    break;
                    case "WaitAction":
                    EmitWait(action as IxWaitAction, writer, hrc);
                    break;
                    case "GoToConditionAction":
                    EmitActionDescription(action as IxOtherAction, writer, hrc);
                    break;
                    case "RaiseEventAction":
                    EmitFireEvents(action as IxFireEventsAction, writer, hrc);
                    break;
                    default:
                    break;
                }
            }
            // This runs outside the action's zTa9 scope, so the repeater object sits after the
            // action as a separate value in whatever container the caller opened. It reads
            // actionTargets as the latest ITrR call left it.
            if(actionTargets.ContainsKey(action as IxAction))
            {
                using (var tmp = ((global::Quaratia.Writer.PrimitiveWriter)writer).zTa9())
                {
                    ((global::Quaratia.Writer.PrimitiveWriter)writer).NTac("className", "AxRepeater", false, false);
                    ((global::Quaratia.Writer.PrimitiveWriter)writer).NTac("Description", "Repeater_1", false, false);
                    ((global::Quaratia.Writer.PrimitiveWriter)writer).oC5t("items", false);
                    // items holds the c0JP value of each linked repeater. A repeater whose
                    // j0JW(null) is null is skipped, so the array can end up empty.
                    using (var tmp2 = ((global::Quaratia.Writer.PrimitiveWriter)writer).aTaH())
                    {
                        foreach(var item in actionTargets[action as IxAction])
                        {
                            if(item.j0JW(null)!=null)
                            {
                                ((global::Quaratia.Writer.PrimitiveWriter)writer).bTa5(item.c0JP());
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds a class name from the runtime type name by removing every "Ix" and "Action"
        /// substring, then applying jTpG. For example, IxWaitAction becomes "Wait" and
        /// IxFireEventsAction becomes "FireEvents" before jTpG runs.
        /// </summary>
        public static string HTrg(this object a)
        {
            return jTpG(a.GetType().Name.Replace("Ix", "").Replace("Action", ""));
        }
    }
}
