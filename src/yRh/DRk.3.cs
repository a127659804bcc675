/*
 * Writes interaction-action data into a ufv.Qfh writer, using an NtI.rt9 context that is passed
 * along to the helpers. Most action methods share one pattern. They write a string through OF6y,
 * then pass the action's ActualPathInfoMap to v2Bn along with two more strings and a callback
 * bound to a closure holding the writer and context. The per-info methods each open a writer scope
 * with h2ix and dispose it in finally, so the scope is closed even when a write throws. C2Bs and
 * i2Bx write image states per widget, first without a view and then per adaptive view, and i2Bx
 * falls back through other views and the Normal state when a state has no image of its own.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace yRh
{
    public static partial class DRk
    {
        /// <summary>
        /// Builds a closure that holds the writer and context so that the per-entry callback
        /// closure.hxh can reach both when v2Bn walks the rotate-info map. The OF6y write must come
        /// before the v2Bn call, because everything v2Bn emits follows it.
        /// </summary>
        private static void n2BS(this object action, object writer, object context)
        {
            aie closure = new aie();
            closure.writer = (ufv.Qfh)writer;
            closure.hrc = (NtI.rt9)context;
            closure.writer.OF6y(fraD.xraI.qESJ(286280), false);
            v2Bn<RotateWidgetInfo>(closure.writer, ((IxPathInfoMapAction<RotateWidgetInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286150), fraD.xraI.qESJ(286314), new sHu.JHH<RotateWidgetInfo>(closure.hxh));
        }

        /// <summary>
        /// Writes one RotateWidgetInfo. The info, writer and context are captured in a closure, and
        /// h2is is given closure.hxj, so the content written is decided by hxj.
        /// </summary>
        private static void Q2B5(this object action, object writer, object context)
        {
            aif closure = new aif();
            closure.writer = (ufv.Qfh)writer;
            closure.rotateInfo = (RotateWidgetInfo)action;
            closure.hrc = (NtI.rt9)context;
            closure.writer.h2is(new gHU.FHJ(closure.hxj));
        }

        /// <summary>
        /// Follows the same pattern as n2BS, but for SetPanelOrderInfo. Its first string to v2Bn is
        /// 286074, where the rotate, size and opacity methods pass 286150.
        /// </summary>
        private static void x2By(this object action, object writer, object context)
        {
            aig closure = new aig();
            closure.writer = (ufv.Qfh)writer;
            closure.hrc = (NtI.rt9)context;
            closure.writer.OF6y(fraD.xraI.qESJ(286338), false);
            v2Bn<SetPanelOrderInfo>(closure.writer, ((IxPathInfoMapAction<SetPanelOrderInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286074), fraD.xraI.qESJ(286362), new sHu.JHH<SetPanelOrderInfo>(closure.hxm));
        }

        /// <summary>
        /// Writes the BringToFront flag of one SetPanelOrderInfo inside its own scope. The finally
        /// block closes the scope even if the cast or the write throws.
        /// </summary>
        private static void j2BJ(this object action, object writer, object context)
        {
            ufv.Qfh.fi0 scope = ((ufv.Qfh)writer).h2ix();
            try
            {
                ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(286390), ((SetPanelOrderInfo)action).BringToFront, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Follows the same closure and v2Bn pattern as n2BS for SetWidgetSizeInfo maps, with
        /// closure.hxn as the per-entry callback.
        /// </summary>
        private static void E2B4(this object action, object writer, object context)
        {
            aii closure = new aii();
            closure.writer = (ufv.Qfh)writer;
            closure.hrc = (NtI.rt9)context;
            closure.writer.OF6y(fraD.xraI.qESJ(286418), false);
            v2Bn<SetWidgetSizeInfo>(closure.writer, ((IxPathInfoMapAction<SetWidgetSizeInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286150), fraD.xraI.qESJ(286452), new sHu.JHH<SetWidgetSizeInfo>(closure.hxn));
        }

        /// <summary>
        /// The SetWidgetSizeInfo counterpart of Q2B5: the writer, size info and context are
        /// captured, and the content comes from closure.hxo through h2is.
        /// </summary>
        public static void C2Bd(this object a, object b, object c)
        {
            aij closure = new aij();
            closure.writer = (ufv.Qfh)b;
            closure.sizeInfo = (SetWidgetSizeInfo)a;
            closure.hrc = (NtI.rt9)c;
            closure.writer.h2is(new gHU.FHJ(closure.hxo));
        }

        /// <summary>
        /// Follows the same v2Bn pattern for SetOpacityInfo maps, with closure.hxp writing each
        /// entry.
        /// </summary>
        public static void G2Bk(this object a, object b, object c)
        {
            aik closure = new aik();
            closure.writer = (ufv.Qfh)b;
            closure.hrc = (NtI.rt9)c;
            closure.writer.OF6y(fraD.xraI.qESJ(286472), false);
            v2Bn<SetOpacityInfo>(closure.writer, ((IxPathInfoMapAction<SetOpacityInfo>)a).ActualPathInfoMap, fraD.xraI.qESJ(286150), fraD.xraI.qESJ(286514), new sHu.JHH<SetOpacityInfo>(closure.hxp));
        }

        /// <summary>
        /// Writes one SetOpacityInfo in a single scope, in this order: the Opacity value through
        /// P2bq (the helper i2Bx also uses for image literals), then the Easing converted by I2Bb,
        /// then the Duration.
        /// </summary>
        public static void H2BA(this object a, object b, object c)
        {
            SetOpacityInfo opacityInfo = (SetOpacityInfo)a;
            ufv.Qfh.fi0 scope = ((ufv.Qfh)b).h2ix();
            try
            {
                ((ufv.Qfh)b).OF6y(fraD.xraI.qESJ(80582), false);
                P2bq(opacityInfo.Opacity, b, c);
                ((ufv.Qfh)b).f2iK(fraD.xraI.qESJ(286540), I2Bb(opacityInfo.Easing), false, false);
                ((ufv.Qfh)b).s2iZ(fraD.xraI.qESJ(286556), opacityInfo.Duration, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Writes a string, then hands the nested IxExprAction.Action to l2Bt. Whatever l2Bt writes
        /// for the inner action therefore follows this string.
        /// </summary>
        private static void G2B6(this object action, object writer, object context)
        {
            ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(286576), false);
            l2Bt(((IxExprAction)action).Action, writer, context);
        }

        /// <summary>
        /// Writes the image-state settings of every ImageBox in the action's path map. For each
        /// widget it writes the path, a block with the five states without a view, and a block with
        /// one entry per adaptive view of the action.
        /// </summary>
        private static void C2Bs(this object action, object writer, object context)
        {
            ufv.Qfh output = (ufv.Qfh)writer;
            output.OF6y(fraD.xraI.qESJ(286588), false);
            // This scope from s2i9 spans all widgets, so each per-widget scope opened below sits
            // inside it.
            ufv.Qfh.FiB arrayScope = output.s2i9();
            try
            {
                foreach (KeyValuePair<J9E.k9T, SetImageStatesInfo> entry in ((IxPathInfoMapAction<SetImageStatesInfo>)action).ActualPathInfoMap)
                {
                    // Entries whose path resolves through vgct(null) to something other than an
                    // ImageBox write nothing at all, not even their path.
                    ImageBox imageBox = entry.Key.vgct(null) as ImageBox;
                    if (imageBox == null)
                    {
                        continue;
                    }
                    ufv.Qfh.fi0 widgetScope = output.h2ix();
                    try
                    {
                        output.OF6y(fraD.xraI.qESJ(286150), false);
                        output.w2ih(entry.Key.sgIc());
                        output.OF6y(fraD.xraI.qESJ(265080), false);
                        ufv.Qfh.fi0 statesScope = output.h2ix();
                        try
                        {
                            // The base states are written with a null view. Each i2Bx call may
                            // return without writing, so an entry for one of the five states can
                            // be absent.
                            i2Bx(writer, context, imageBox, fraD.xraI.qESJ(285044), entry.Value, IxStyleState.Normal, null);
                            i2Bx(writer, context, imageBox, fraD.xraI.qESJ(286614), entry.Value, IxStyleState.MouseOver, null);
                            i2Bx(writer, context, imageBox, fraD.xraI.qESJ(286636), entry.Value, IxStyleState.MouseDown, null);
                            i2Bx(writer, context, imageBox, fraD.xraI.qESJ(283454), entry.Value, IxStyleState.Selected, null);
                            i2Bx(writer, context, imageBox, fraD.xraI.qESJ(283416), entry.Value, IxStyleState.Disabled, null);
                        }
                        finally
                        {
                            statesScope.Dispose();
                        }
                        output.OF6y(fraD.xraI.qESJ(99204), false);
                        statesScope = output.h2ix();
                        try
                        {
                            foreach (dln.ulx view in N9O.N97.AdaptiveViews(action))
                            {
                                string viewKey;
                                // Chooses how each view is keyed. If FFVG on the action returns a
                                // P9J.f9o, the view's Id is formatted with a qESJ format string;
                                // otherwise the key comes from the context's TgW8.
                                if (!(((MryA.pryg)action).FFVG() is P9J.f9o))
                                {
                                    viewKey = ((NtI.rt9)context).TgW8(view);
                                }
                                else
                                {
                                    viewKey = view.Id.ToString(fraD.xraI.qESJ(49976));
                                }
                                // The view key and its scope are written even when all five i2Bx
                                // calls below write nothing, which leaves an empty block for that
                                // view.
                                output.OF6y(viewKey, false);
                                ufv.Qfh.fi0 viewScope = output.h2ix();
                                try
                                {
                                    i2Bx(writer, context, imageBox, fraD.xraI.qESJ(285044), entry.Value, IxStyleState.Normal, view);
                                    i2Bx(writer, context, imageBox, fraD.xraI.qESJ(286614), entry.Value, IxStyleState.MouseOver, view);
                                    i2Bx(writer, context, imageBox, fraD.xraI.qESJ(286636), entry.Value, IxStyleState.MouseDown, view);
                                    i2Bx(writer, context, imageBox, fraD.xraI.qESJ(283454), entry.Value, IxStyleState.Selected, view);
                                    i2Bx(writer, context, imageBox, fraD.xraI.qESJ(283416), entry.Value, IxStyleState.Disabled, view);
                                }
                                finally
                                {
                                    viewScope.Dispose();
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
                        widgetScope.Dispose();
                    }
                }
            }
            finally
            {
                arrayScope.Dispose();
            }
        }

        /// <summary>
        /// Writes one image state under stateName. A non-empty state info is written directly. For
        /// an empty one, the style image found by On5s for this state decides whether to skip the
        /// state or to write the Normal state's info in its place. An empty Normal state is always
        /// skipped.
        /// </summary>
        private static void i2Bx(object writer, object context, object imageBox, object stateName, object statesInfo, IxStyleState state, dln.ulx view = null)
        {
            ail closure = new ail();
            closure.view = view;
            SetImageStateInfo stateInfo = ((SetImageStatesInfo)statesInfo).GetSetImageStateInfo(state);
            if (stateInfo.IsEmpty())
            {
                if (state == IxStyleState.Normal)
                {
                    return;
                }
                hrem.zrep style = ((FRF.sR1)imageBox).AdaptiveStyle(closure.view).XnIH();
                Err8.rrra styleImage = vrr2.wrrC.On5s(style, state);
                // While anYc holds for the style image and a view is still set, the view is
                // replaced by the result of i2E2 over the widget's adaptive views and the lookup
                // is repeated. The loop ends only when anYc fails or the chosen view becomes null.
                while (Gryj.sryw.anYc(styleImage) && closure.view != null)
                {
                    IEnumerable<dln.ulx> views = N9O.N97.AdaptiveViews(imageBox);
                    // The delegate is created at most once per call and then reused on later
                    // iterations.
                    if (closure.hxr == null)
                    {
                        closure.hxr = new rHg.wHn<dln.ulx>(closure.hxs);
                    }
                    closure.view = FHt.jHD.i2e2<dln.ulx>(views, closure.hxr);
                    style = ((FRF.sR1)imageBox).AdaptiveStyle(closure.view).XnIH();
                    styleImage = vrr2.wrrC.On5s(style, state);
                }
                if (Gryj.sryw.anYc(styleImage))
                {
                    return;
                }
                // If Jn55 holds for the style image's vnIo value, the state is skipped.
                if (vrr2.wrrC.Jn55(styleImage.vnIo()))
                {
                    return;
                }
                // For MouseDown only, the state is also skipped when a MouseOver style image
                // exists (anYc fails) and Jn55 holds for it.
                if (state == IxStyleState.MouseDown)
                {
                    stateInfo = ((SetImageStatesInfo)statesInfo).GetSetImageStateInfo(state);
                    if (stateInfo.IsEmpty())
                    {
                        Err8.rrra mouseOverImage = vrr2.wrrC.On5s(style, IxStyleState.MouseOver);
                        if (!Gryj.sryw.anYc(mouseOverImage) && vrr2.wrrC.Jn55(mouseOverImage.vnIo()))
                        {
                            return;
                        }
                    }
                }
                // Falls back to the Normal state info. For example, an empty Selected state whose
                // style image passes the checks above is written with the Normal image under the
                // Selected name, or skipped if Normal is empty too.
                if (stateInfo.IsEmpty())
                {
                    stateInfo = ((SetImageStatesInfo)statesInfo).GetSetImageStateInfo(IxStyleState.Normal);
                    if (stateInfo.IsEmpty())
                    {
                        return;
                    }
                }
            }
            ((ufv.Qfh)writer).OF6y((string)stateName, false);
            ufv.Qfh.fi0 scope = ((ufv.Qfh)writer).h2ix();
            try
            {
                // For a static image, one entry is written per key in the context's uga1, each
                // with Sgwi's result for the image key and that key. If uga1 is empty, the scope
                // stays empty.
                if (stateInfo.IsStaticImage)
                {
                    foreach (string key in ((NtI.rt9)context).uga1)
                    {
                        Yl3.ImageAsset staticImage = stateInfo.StaticImage;
                        ((ufv.Qfh)writer).f2iK(key, ((NtI.rt9)context).Sgwi(staticImage.GetKey(), key), false, false);
                    }
                }
                else
                {
                    ((ufv.Qfh)writer).OF6y(fraD.xraI.qESJ(286658), false);
                    // Otherwise a string is written, then the ImageLiteral through the same P2bq
                    // helper that H2BA uses for opacity.
                    P2bq(stateInfo.ImageLiteral, writer, context);
                }
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Writes nothing when the action has no TargetWidgetPath, or when the resolved path's
        /// vgct(null) yields null. Otherwise it writes a string, the path from sgIc and another
        /// string, then defers the remaining content to closure.hxt through h2is.
        /// </summary>
        private static void w2B9(this object action, object writer, object context)
        {
            aim closure = new aim();
            closure.writer = (ufv.Qfh)writer;
            closure.action = (IxScrollToWidgetAction)action;
            if (closure.action.TargetWidgetPath == null)
            {
                return;
            }
            J9E.k9T targetPath = closure.action.GetActualPath(closure.action.TargetWidgetPath);
            if (targetPath.vgct(null) == null)
            {
                return;
            }
            closure.writer.OF6y(fraD.xraI.qESJ(286150), false);
            closure.writer.w2ih(targetPath.sgIc());
            closure.writer.OF6y(fraD.xraI.qESJ(286676), false);
            closure.writer.h2is(new gHU.FHJ(closure.hxt));
        }

        /// <summary>
        /// Writes the script short id only when GetScriptShortId returns non-null; otherwise the
        /// action adds nothing.
        /// </summary>
        private static void P2Bm(this object action, object writer, object context)
        {
            string scriptShortId = ((IxSetAdaptiveViewAction)action).GetScriptShortId();
            if (scriptShortId != null)
            {
                ((ufv.Qfh)writer).f2iK(fraD.xraI.qESJ(286694), scriptShortId, false, false);
            }
        }

        /// <summary>
        /// Follows the v2Bn pattern for EnableDisableWidgetsInfo maps. It writes the same leading
        /// string, 286732, as e2Bo.
        /// </summary>
        private static void A2BU(this object action, object writer, object context)
        {
            ain closure = new ain();
            closure.writer = (ufv.Qfh)writer;
            closure.hrc = (NtI.rt9)context;
            closure.writer.OF6y(fraD.xraI.qESJ(286732), false);
            v2Bn<EnableDisableWidgetsInfo>(closure.writer, ((IxPathInfoMapAction<EnableDisableWidgetsInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286150), fraD.xraI.qESJ(286756), new sHu.JHH<EnableDisableWidgetsInfo>(closure.hxu));
        }

        /// <summary>
        /// Writes EnableAction as its enum member name from Enum.GetName. That call gives null for
        /// a numeric value that matches no defined member.
        /// </summary>
        public static void K2BQ(this object a, object b, object c)
        {
            ufv.Qfh.fi0 scope = ((ufv.Qfh)b).h2ix();
            try
            {
                ((ufv.Qfh)b).f2iK(fraD.xraI.qESJ(286794), Enum.GetName(typeof(EnableActionType), ((EnableDisableWidgetsInfo)a).EnableAction), false, false);
            }
            finally
            {
                scope.Dispose();
            }
        }

        /// <summary>
        /// Writes the target paths through t2Bh first, then the SelectTextOnFocus flag after them.
        /// </summary>
        private static void m2BL(this object action, object writer, object context)
        {
            t2Bh(action, writer, context);
            ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(286822), ((IxSetFocusOnWidgetAction)action).SelectTextOnFocus, false);
        }

        /// <summary>
        /// Turns the action's diagram-object paths into a filtered path list in three steps. Each
        /// path is mapped to an ahm pair by ahr.hux.hvs, the pairs are filtered by hvt, and each
        /// surviving pair is mapped back to its path by hvu. A2im then writes each path with
        /// closure.hxv.
        /// </summary>
        private static void t2Bh(object action, object writer, object context)
        {
            aio closure = new aio();
            closure.writer = (ufv.Qfh)writer;
            closure.writer.OF6y(fraD.xraI.qESJ(265448), false);
            IEnumerable<J9E.k9T> diagramObjectPaths = ((IxDiagramObjectPathsAction)action).ActualDiagramObjectPaths;
            // The three delegates are stored in the static fields ahr.hve, hvf and hvg the first
            // time they are needed, and reused on later calls.
            kHp.VHP<J9E.k9T, ahm<J9E.k9T, FRF.sR1>> toPathAndObject = ahr.hve;
            if (toPathAndObject == null)
            {
                toPathAndObject = new kHp.VHP<J9E.k9T, ahm<J9E.k9T, FRF.sR1>>(ahr.hux.hvs);
                ahr.hve = toPathAndObject;
            }
            IEnumerable<ahm<J9E.k9T, FRF.sR1>> pathsAndObjects = FHt.jHD.Select<J9E.k9T, ahm<J9E.k9T, FRF.sR1>>(diagramObjectPaths, toPathAndObject);
            kHp.VHP<ahm<J9E.k9T, FRF.sR1>, bool> predicate = ahr.hvf;
            if (predicate == null)
            {
                predicate = new kHp.VHP<ahm<J9E.k9T, FRF.sR1>, bool>(ahr.hux.hvt);
                ahr.hvf = predicate;
            }
            IEnumerable<ahm<J9E.k9T, FRF.sR1>> filtered = FHt.jHD.G2Em<ahm<J9E.k9T, FRF.sR1>>(pathsAndObjects, predicate);
            kHp.VHP<ahm<J9E.k9T, FRF.sR1>, J9E.k9T> toPath = ahr.hvg;
            if (toPath == null)
            {
                toPath = new kHp.VHP<ahm<J9E.k9T, FRF.sR1>, J9E.k9T>(ahr.hux.hvu);
                ahr.hvg = toPath;
            }
            IEnumerable<J9E.k9T> targetPaths = FHt.jHD.Select<ahm<J9E.k9T, FRF.sR1>, J9E.k9T>(filtered, toPath);
            closure.writer.A2im<J9E.k9T>(targetPaths, new sHu.JHH<J9E.k9T>(closure.hxv));
        }

        /// <summary>
        /// Follows the v2Bn pattern for ExpandCollapseTreeInfo maps, with its own strings 286846
        /// and 286874 and closure.hxw as the callback.
        /// </summary>
        private static void e2Bo(this object action, object writer, object context)
        {
            aip closure = new aip();
            closure.writer = (ufv.Qfh)writer;
            closure.hrc = (NtI.rt9)context;
            closure.writer.OF6y(fraD.xraI.qESJ(286732), false);
            v2Bn<ExpandCollapseTreeInfo>(closure.writer, ((IxPathInfoMapAction<ExpandCollapseTreeInfo>)action).ActualPathInfoMap, fraD.xraI.qESJ(286846), fraD.xraI.qESJ(286874), new sHu.JHH<ExpandCollapseTreeInfo>(closure.hxw));
        }

        /// <summary>
        /// Writes the Expand flag of one ExpandCollapseTreeInfo inside a scope that finally always
        /// closes.
        /// </summary>
        private static void Q2BK(this object action, object writer, object context)
        {
            ufv.Qfh.fi0 scope = ((ufv.Qfh)writer).h2ix();
            try
            {
                ((ufv.Qfh)writer).w2iP(fraD.xraI.qESJ(286914), ((ExpandCollapseTreeInfo)action).Expand, false);
            }
            finally
            {
                scope.Dispose();
            }
        }
    }
}
