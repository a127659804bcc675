/*
 * Writes widget actions through a UVpG.nVp3 writer for an OutputGeneration.HtmlOutputGenerator
 * context. Each action method casts its untyped arguments, writes a key taken from lLQ0.ELQe.ULf1,
 * and then writes the action's per-widget data. Most action methods pass the action's
 * ActualPathInfoMap, two keys and a per-entry callback to OIux. Each per-entry method either
 * builds a closure holding the writer, the info and the context and hands one of its methods to
 * nVp0, or writes its fields directly inside a writer scope. Panel-state and image-state actions
 * walk their maps by hand and skip entries whose target cannot be resolved, and every writer scope
 * or map is disposed in a finally so nesting closes even when writing throws.
 */
namespace yIS3
{
    using System;
    using System.Collections.Generic;
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform.ObjectPersistanceContext;

    public static partial class XISY
    {
        /// <summary>
        /// Walks the X1UK map rather than ActualPathInfoMap and writes one nested entry for each
        /// panel that can be used. The outer map from tVpX stays open for the whole loop and is
        /// closed in the finally even if an entry throws.
        /// </summary>
        private static void pIuy(this object action, object writer, object context)
        {
            ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(294200), false);
            UVpG.nVp3.HIHp map = ((UVpG.nVp3)writer).tVpX();
            try
            {
                foreach (KeyValuePair<iygO.AygU, SetPanelStateInfo> entry in ((IxPathInfoMapAction<SetPanelStateInfo>)action).X1UK)
                {
                    DynamicPanel panel = ((IxSetPanelStateAction)action).WidgetListElement(entry.Key);
                    SetPanelStateInfo stateInfo = entry.Value;
                    // An entry is kept when the panel resolves and either SetStateType differs
                    // from its default or the panel has a diagram for DiagramId. For example, a
                    // default SetStateType with GetPanelDiagram returning null skips the entry,
                    // while a non-default SetStateType is written even when no such diagram
                    // exists. A null panel is always skipped, and because of && short-circuiting
                    // GetPanelDiagram is never called on it.
                    if (panel != null && (stateInfo.SetStateType != default || panel.GetPanelDiagram(stateInfo.DiagramId) != null))
                    {
                        // Each kept entry gets its own scope, which opens before its keys and
                        // closes after OIu1 returns, so the key, the path and the state data stay
                        // grouped together.
                        UVpG.nVp3.uIHJ scope = ((UVpG.nVp3)writer).aVpW();
                        try
                        {
                            ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(294232), false);
                            ((UVpG.nVp3)writer).YVpa(((IxAction)action).r1xa(entry.Key).jygQ());
                            ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(294254), false);
                            // The state data comes last, after the path from
                            // r1xa(entry.Key).jygQ() and the second key, and OIu1 writes it into
                            // the scope opened above.
                            OIu1(stateInfo, panel, writer, context);
                        }
                        finally
                        {
                            scope.Dispose();
                        }
                    }
                }
            }
            finally
            {
                map.Dispose();
            }
        }

        /// <summary>
        /// Copies the cast arguments into a closure and hands nVp0 a delegate to the closure's hqa
        /// method. All four fields are set before the delegate is created, so hqa finds them filled
        /// whenever nVp0 invokes it. A wrong argument type throws InvalidCastException here, before
        /// anything is written.
        /// </summary>
        private static void OIu1(this object stateInfo, object panel, object writer, object context)
        {
            XISY.ahn closure = new XISY.ahn();
            closure.writer = (UVpG.nVp3)writer;
            closure.stateInfo = (SetPanelStateInfo)stateInfo;
            closure.dObj = (DynamicPanel)panel;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.nVp0(new rVaK.dVau(closure.hqa));
        }

        /// <summary>
        /// Writes the action's key, then lets OIux write ActualPathInfoMap using the 294308 and
        /// 294332 keys, with the closure's hqe as the per-entry callback. This closure holds only
        /// the writer and the context.
        /// </summary>
        private static void QIuU(this object action, object writer, object context)
        {
            XISY.aho closure = new XISY.aho();
            closure.writer = (UVpG.nVp3)writer;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294276), false);
            OIux(closure.writer, ((IxPathInfoMapAction<FadeWidgetInfo>)action).ActualPathInfoMap, lLQ0.ELQe.ULf1(294308), lLQ0.ELQe.ULf1(294332), new bVak.tVal<FadeWidgetInfo>(closure.hqe));
        }

        /// <summary>
        /// Per-fade counterpart built like OIu1: the closure also holds the FadeWidgetInfo, and hqh
        /// is the delegate passed to nVp0.
        /// </summary>
        private static void TIuO(this object fadeInfo, object writer, object context)
        {
            XISY.ahp closure = new XISY.ahp();
            closure.writer = (UVpG.nVp3)writer;
            closure.fadeInfo = (FadeWidgetInfo)fadeInfo;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.nVp0(new rVaK.dVau(closure.hqh));
        }

        /// <summary>
        /// Follows the QIuU pattern for MoveWidgetInfo, then writes one extra value after the map:
        /// the action's y1x7().EventType mapped through pIuk under the 294404 key. Because of this
        /// order, that value follows the map in the output.
        /// </summary>
        private static void VIuA(this object action, object writer, object context)
        {
            XISY.ahq closure = new XISY.ahq();
            closure.writer = (UVpG.nVp3)writer;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294352), false);
            OIux(closure.writer, ((IxPathInfoMapAction<MoveWidgetInfo>)action).ActualPathInfoMap, lLQ0.ELQe.ULf1(294308), lLQ0.ELQe.ULf1(294384), new bVak.tVal<MoveWidgetInfo>(closure.hqk));
            closure.writer.DVp7(lLQ0.ELQe.ULf1(294404), pIuk(((IxAction)action).y1x7().EventType), false, false);
        }

        /// <summary>
        /// Builds the move closure and, like the other closure-based per-info methods, defers all
        /// writing to hqn through nVp0.
        /// </summary>
        private static void nIuM(this object moveInfo, object writer, object context)
        {
            XISY.ahr closure = new XISY.ahr();
            closure.writer = (UVpG.nVp3)writer;
            closure.moveInfo = (MoveWidgetInfo)moveInfo;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.nVp0(new rVaK.dVau(closure.hqn));
        }

        /// <summary>
        /// Rotation actions follow the QIuU pattern, with hqq as the per-entry callback.
        /// </summary>
        private static void dIuq(this object action, object writer, object context)
        {
            XISY.ahs closure = new XISY.ahs();
            closure.writer = (UVpG.nVp3)writer;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294438), false);
            OIux(closure.writer, ((IxPathInfoMapAction<RotateWidgetInfo>)action).ActualPathInfoMap, lLQ0.ELQe.ULf1(294308), lLQ0.ELQe.ULf1(294472), new bVak.tVal<RotateWidgetInfo>(closure.hqq));
        }

        /// <summary>
        /// Captures the RotateWidgetInfo with the writer and the context, so that hqt can write it
        /// when nVp0 calls it.
        /// </summary>
        private static void FIuL(this object rotateInfo, object writer, object context)
        {
            XISY.ahu closure = new XISY.ahu();
            closure.writer = (UVpG.nVp3)writer;
            closure.rotateInfo = (RotateWidgetInfo)rotateInfo;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.nVp0(new rVaK.dVau(closure.hqt));
        }

        /// <summary>
        /// Unlike the fade, move, rotate, size and opacity methods, this one passes OIux the 294232
        /// key as its third argument, the same key pIuy writes before a panel path, not 294308.
        /// </summary>
        private static void iIuF(this object action, object writer, object context)
        {
            XISY.ahv closure = new XISY.ahv();
            closure.writer = (UVpG.nVp3)writer;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294496), false);
            OIux(closure.writer, ((IxPathInfoMapAction<SetPanelOrderInfo>)action).ActualPathInfoMap, lLQ0.ELQe.ULf1(294232), lLQ0.ELQe.ULf1(294520), new bVak.tVal<SetPanelOrderInfo>(closure.hqv));
        }

        /// <summary>
        /// Writes an order entry directly rather than through a closure: a single BringToFront
        /// value inside its own scope, closed in the finally.
        /// </summary>
        private static void lIus(this object orderInfo, object writer, object context)
        {
            UVpG.nVp3.uIHJ scope = ((UVpG.nVp3)writer).aVpW();
            try
            {
                ((UVpG.nVp3)writer).BVp6(lLQ0.ELQe.ULf1(294548), ((SetPanelOrderInfo)orderInfo).BringToFront, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Size actions follow the QIuU pattern, with hqw as the per-entry callback.
        /// </summary>
        private static void vIu9(this object action, object writer, object context)
        {
            XISY.ahw closure = new XISY.ahw();
            closure.writer = (UVpG.nVp3)writer;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)context;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294576), false);
            OIux(closure.writer, ((IxPathInfoMapAction<SetWidgetSizeInfo>)action).ActualPathInfoMap, lLQ0.ELQe.ULf1(294308), lLQ0.ELQe.ULf1(294610), new bVak.tVal<SetWidgetSizeInfo>(closure.hqw));
        }

        /// <summary>
        /// Public per-size-entry method with positional parameters: a is the SetWidgetSizeInfo, b
        /// the writer and c the HtmlOutputGenerator. It defers writing to hqx through nVp0.
        /// </summary>
        public static void RIuH(this object a, object b, object c)
        {
            XISY.ahx closure = new XISY.ahx();
            closure.writer = (UVpG.nVp3)b;
            closure.sizeInfo = (SetWidgetSizeInfo)a;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            closure.writer.nVp0(new rVaK.dVau(closure.hqx));
        }

        /// <summary>
        /// Opacity actions, where a is the action, b the writer and c the context. The entries go
        /// through OIux with hqy as the callback.
        /// </summary>
        public static void GIuT(this object a, object b, object c)
        {
            XISY.ahy closure = new XISY.ahy();
            closure.writer = (UVpG.nVp3)b;
            closure.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            closure.writer.vLDT(lLQ0.ELQe.ULf1(294630), false);
            OIux(closure.writer, ((IxPathInfoMapAction<SetOpacityInfo>)a).ActualPathInfoMap, lLQ0.ELQe.ULf1(294308), lLQ0.ELQe.ULf1(294672), new bVak.tVal<SetOpacityInfo>(closure.hqy));
        }

        /// <summary>
        /// Writes one opacity entry directly inside a scope: the 80054 key, then the Opacity value
        /// through hIKx, then Easing mapped by pIuk, then Duration through MVpR. All three values
        /// land in the same scope in this order, and the finally closes it even if a write throws.
        /// </summary>
        public static void xIuj(this object a, object b, object c)
        {
            UVpG.nVp3.uIHJ scope = ((UVpG.nVp3)b).aVpW();
            try
            {
                ((UVpG.nVp3)b).vLDT(lLQ0.ELQe.ULf1(80054), false);
                hIKx(((SetOpacityInfo)a).Opacity, b, c);
                ((UVpG.nVp3)b).DVp7(lLQ0.ELQe.ULf1(294698), pIuk(((SetOpacityInfo)a).Easing), false, false);
                ((UVpG.nVp3)b).MVpR(lLQ0.ELQe.ULf1(294714), ((SetOpacityInfo)a).Duration, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Writes the action's key, then passes the wrapped IxExprAction.Action to VIu6 with the
        /// same writer and context, so the inner action is written immediately after the key.
        /// </summary>
        private static void hIub(this object action, object writer, object context)
        {
            ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(294734), false);
            VIu6(((IxExprAction)action).Action, writer, context);
        }

        /// <summary>
        /// Writes image-state actions. Locals are declared up front and each enumerator is disposed
        /// by hand in a finally, which matches what a foreach loop would do.
        /// </summary>
        private static void NIui(this object action, object writer, object context)
        {
            ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(294746), false);
            IEnumerator<KeyValuePair<iygO.AygU, SetImageStatesInfo>> entries;
            UVpG.nVp3.uIHJ statesScope;
            IEnumerator<COnD.eOn7> views;
            COnD.eOn7 view;
            string viewKey;
            UVpG.nVp3.uIHJ entryScope;
            System.Guid viewId;
            KeyValuePair<iygO.AygU, SetImageStatesInfo> entry;
            UVpG.nVp3.uIHJ viewScope;
            UVpG.nVp3.HIHp map = ((UVpG.nVp3)writer).tVpX();
            try
            {
                entries = ((IxPathInfoMapAction<SetImageStatesInfo>)action).ActualPathInfoMap.GetEnumerator();
                try
                {
                    while (entries.MoveNext())
                    {
                        entry = entries.Current;
                        // An entry is skipped without writing anything when its key does not
                        // resolve through fygi(null) to an ImageBox, because the as-cast yields
                        // null for any other type.
                        ImageBox image = entry.Key.fygi(null) as ImageBox;
                        if (!(image is null))
                        {
                            entryScope = ((UVpG.nVp3)writer).aVpW();
                            try
                            {
                                ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(294308), false);
                                ((UVpG.nVp3)writer).YVpa(entry.Key.jygQ());
                                ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(271890), false);
                                // The first scope holds the base states with a null view. YIuB
                                // runs once for each style state, in the fixed order Normal,
                                // MouseOver, MouseDown, Selected, Disabled, and the per-view block
                                // below repeats that order.
                                statesScope = ((UVpG.nVp3)writer).aVpW();
                                try
                                {
                                    YIuB(writer, context, image, lLQ0.ELQe.ULf1(291236), entry.Value, IxStyleState.Normal, null);
                                    YIuB(writer, context, image, lLQ0.ELQe.ULf1(291722), entry.Value, IxStyleState.MouseOver, null);
                                    YIuB(writer, context, image, lLQ0.ELQe.ULf1(291744), entry.Value, IxStyleState.MouseDown, null);
                                    YIuB(writer, context, image, lLQ0.ELQe.ULf1(289674), entry.Value, IxStyleState.Selected, null);
                                    YIuB(writer, context, image, lLQ0.ELQe.ULf1(289636), entry.Value, IxStyleState.Disabled, null);
                                }
                                finally
                                {
                                    statesScope.Dispose();
                                }

                                ((UVpG.nVp3)writer).vLDT(lLQ0.ELQe.ULf1(98638), false);
                                // statesScope is reused for the per-view block. The first scope
                                // has already been disposed at this point, so the two blocks are
                                // siblings rather than nested.
                                statesScope = ((UVpG.nVp3)writer).aVpW();
                                try
                                {
                                    // Writes one nested block for each adaptive view of the
                                    // action, repeating the five states for that view. For
                                    // example, with three views each image entry makes 5 + 3 × 5 =
                                    // 20 YIuB calls. With no views, only the 98638 key and an
                                    // empty scope are written.
                                    views = lyUF.QyUL.AdaptiveViews(action).GetEnumerator();
                                    try
                                    {
                                        while (views.MoveNext())
                                        {
                                            view = views.Current;
                                            string key;
                                            // The view key comes from the context unless PFrl() is
                                            // a MasterRootObject. In that case the view's Guid is formatted
                                            // with the given format string instead.
                                            if (!(((wORE.RORG)action).PFrl() is MasterEvents.MasterRootObject))
                                            {
                                                key = ((OutputGeneration.HtmlOutputGenerator)context).AdaptiveViewId(view);
                                            }
                                            else
                                            {
                                                viewId = view.Id;
                                                key = viewId.ToString(lLQ0.ELQe.ULf1(48948));
                                            }

                                            viewKey = key;
                                            ((UVpG.nVp3)writer).vLDT(viewKey, false);
                                            // Each view's scope closes before the next view's key
                                            // is written, which keeps each view's five states
                                            // under its own key.
                                            viewScope = ((UVpG.nVp3)writer).aVpW();
                                            try
                                            {
                                                YIuB(writer, context, image, lLQ0.ELQe.ULf1(291236), entry.Value, IxStyleState.Normal, view);
                                                YIuB(writer, context, image, lLQ0.ELQe.ULf1(291722), entry.Value, IxStyleState.MouseOver, view);
                                                YIuB(writer, context, image, lLQ0.ELQe.ULf1(291744), entry.Value, IxStyleState.MouseDown, view);
                                                YIuB(writer, context, image, lLQ0.ELQe.ULf1(289674), entry.Value, IxStyleState.Selected, view);
                                                YIuB(writer, context, image, lLQ0.ELQe.ULf1(289636), entry.Value, IxStyleState.Disabled, view);
                                            }
                                            finally
                                            {
                                                viewScope.Dispose();
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (views != null)
                                        {
                                            views.Dispose();
                                        }
                                    }
                                }
                                finally
                                {
                                    statesScope.Dispose();
                                }
                            }
                            finally
                            {
                                entryScope.Dispose();
                            }
                        }
                    }
                }
                finally
                {
                    if (entries != null)
                    {
                        entries.Dispose();
                    }
                }
            }
            finally
            {
                map.Dispose();
            }
        }
    }
}
