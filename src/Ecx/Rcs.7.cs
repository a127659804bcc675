/*
 * Writes tree nodes, layers and dynamic panels through the cBB.QBo writer passed in as context.
 * Each routine opens an element with p0cz or d0cL and sets its frame and style through k0es. It
 * then writes its children through w0SC or g0SZ and closes the element with a matching h0Nw, so
 * these calls must stay nested in this order. Dynamic panels also get a touch entry chosen from
 * their drag and swipe handlers, plus one state element and one content element per panel state.
 * Small helpers build state attributes, fill/border/radius style and repeater border size.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Constants;


namespace Ecx
{
    public static partial class Rcs
    {
        /// <summary>
        /// Writes a tree node's children inside their own container. The node's expanded flag goes
        /// both to d0cL and to T02A, which decides the container's style.
        /// </summary>
        private static void y0SL(object context, object node)
        {
            TreeNodeObject treeNode = (TreeNodeObject)node;
            // A node without children writes nothing, so no empty container is opened.
            if (!treeNode.HasChildNodes)
            {
                return;
            }
            cBB.QBo writer = (cBB.QBo)context;
            // The container id is the node's own id plus a fixed suffix, so it is distinct from
            // the node element's id.
            string childrenId = string.Concat(writer.a054((YJv.oJ2)node), wxDc.FxDB.bJku(323272));
            writer.k0eT().d0cL(childrenId, childrenId, ((YJv.oJ2)node).Name, treeNode.IsExpanded);
            // It starts as null and is passed by ref, so T02A may create or fill it depending on
            // the expanded flag.
            Dictionary<string, string> childrenStyle = null;
            writer.k0es().T02A(treeNode.IsExpanded, ref childrenStyle);
            writer.k0es().N02F(childrenId, gxqi.Qxqy.rWyH, 0d, 1d, null, childrenStyle, null, false, default(FrameScrollBars), false, false);
            // Each child is dispatched through w0SC while the container is still open, so the
            // child is written inside it.
            foreach (var child in treeNode.ChildNodes)
            {
                w0SC(child, context);
            }
            // Closes the container opened by d0cL above.
            writer.k0eT().h0Nw();
        }

        /// <summary>
        /// Writes a layer element sized to its children's bounds and then writes the children
        /// inside it. The scope object holds the layer so that the jlu callback can set
        /// ForceVisible on it during both Swap blocks.
        /// </summary>
        private static void e0Sz(this object layerObject, object context)
        {
            Rcs.aqu scope = new Rcs.aqu();
            scope.layer = (Layer)layerObject;
            cBB.QBo writer = (cBB.QBo)context;
            string id = writer.a054(scope.layer);
            writer.F05K(id, scope.layer, false);
            w0SU(scope.layer);
            // A 1x1 padding is added only when wvRH holds for the layer's box model; otherwise the
            // padding is zero. The padding is added to the children rectangle, followed by the
            // owner offset.
            global::Quaratia.SizeD borderPadding = G2e.a2K.wvRH(scope.layer.uCEn().BoxModel) ? new global::Quaratia.SizeD(1d, 1d) : global::Quaratia.SizeD.Zero;
            gxqi.Qxqy bounds = gxqi.Qxqy.rWyH;
            // The bounds are computed inside this scope so GetChildrenBoundingRect runs with the
            // layer's j0yY state applied through scope.jlu.
            using (Disposables.DisposableAction.Swap<bool>(new ugr.Callback<bool>(scope.jlu), scope.layer.j0yY(), true))
            {
                bounds = scope.layer.GetChildrenBoundingRect() + borderPadding + scope.layer.GetOwnerOffset();
            }
            // The four bounds values are stored as culture-formatted strings under separate keys.
            Dictionary<string, string> layerStyle = new Dictionary<string, string>();
            layerStyle[wxDc.FxDB.bJku(323294)] = global::MelsaVan.StringExtensions.ToCultureString(bounds.Left);
            layerStyle[wxDc.FxDB.bJku(323316)] = global::MelsaVan.StringExtensions.ToCultureString(bounds.Top);
            layerStyle[wxDc.FxDB.bJku(322164)] = global::MelsaVan.StringExtensions.ToCultureString(bounds.Width);
            layerStyle[wxDc.FxDB.bJku(322138)] = global::MelsaVan.StringExtensions.ToCultureString(bounds.Height);
            // The disabled entry is written only when E0fQ is true and the layer is disabled. The
            // selected flag below uses the same E0fQ gate.
            if (writer.k0es().E0fQ() && scope.layer.Disabled)
            {
                layerStyle[wxDc.FxDB.bJku(283766)] = wxDc.FxDB.bJku(283766);
            }
            bool selected = writer.k0es().E0fQ() && scope.layer.Selected;
            writer.k0eT().p0cz(id, writer.L05h(scope.layer, false, selected, false, Array.Empty<string>()), scope.layer.Name, scope.layer.ToolTip, S0n3(scope.layer), GetSelectionGroupName(context, scope.layer.SelectedStyleGroup), false, layerStyle);
            // The frame is set with the default rectangle; the real geometry goes through
            // layerStyle passed to p0cz.
            writer.k0es().N02F(id, gxqi.Qxqy.rWyH, 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
            // The same swap wraps the child loop, so children are written under the same forced
            // state as the bounds calculation.
            using (Disposables.DisposableAction.Swap<bool>(new ugr.Callback<bool>(scope.jlu), scope.layer.j0yY(), true))
            {
                foreach (var child in scope.layer.DiagramObjects)
                {
                    w0SC(child, context);
                }
            }
            writer.k0eT().h0Nw();
        }

        /// <summary>
        /// Writes a dynamic panel: the panel element and its touch entry, a layout call chosen by
        /// IsFixed and FitToContent, and then a state element holding a content element for each
        /// panel state. All of this runs inside the O0MG scope.
        /// </summary>
        private static void B0nw(this object panelObject, object context)
        {
            cBB.QBo writer = (cBB.QBo)context;
            YJv.oJ2 widget = (YJv.oJ2)panelObject;
            DynamicPanel panel = (DynamicPanel)panelObject;
            ReferenceDiagramObject reference = writer.k0er();
            // A missing reference and a default view both leave view null, so only a non-default
            // current view is applied.
            Jm8.Pma view = reference != null ? reference.CurrentView : null;
            if (view != null && view.Default)
            {
                view = null;
            }
            // O0MG's third argument is true only when Y0e9 returns no index.
            int? viewIndex = writer.Y0e9();
            using (widget.O0MG(default(Quaratia.Platform.ObjectPersistanceContext.IxStyleState), view, !viewIndex.HasValue, false))
            {
                string id = writer.a054(widget);
                writer.F05K(id, widget, false);
                w0SU(panelObject);
                Dictionary<string, string> panelStyle = new Dictionary<string, string>();
                if (writer.k0es().E0fQ() && widget.Disabled)
                {
                    panelStyle[wxDc.FxDB.bJku(283766)] = wxDc.FxDB.bJku(283766);
                }
                bool selected = writer.k0es().E0fQ() && widget.Selected;
                writer.k0eT().p0cz(id, writer.L05h(widget, false, selected, false, Array.Empty<string>()), widget.Name, widget.ToolTip, S0n3(panelObject), GetSelectionGroupName(context, widget.SelectedStyleGroup), false, panelStyle);

                Dictionary<string, string> touchStyle = new Dictionary<string, string>();
                // Drag handlers take precedence over swipe handlers. Any of the three drag events
                // sets the touch entry to the same value used when both swipe axes are present.
                bool hasDrag = Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnDragStart))
                    || Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnDrag))
                    || Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnDragDrop));
                if (hasDrag)
                {
                    touchStyle.Add(wxDc.FxDB.bJku(323336), wxDc.FxDB.bJku(271380));
                }
                else
                {
                    bool horizontalSwipe = Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnSwipeLeft))
                        || Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnSwipeRight));
                    bool verticalSwipe = Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnSwipeUp))
                        || Wgh.zgc.PTqx<IxCase>(widget.jCaS().X0qf(IxEventType.OnSwipeDown));
                    // Both flags are already computed, so the non-short-circuit & only combines
                    // them. Horizontal only and vertical only each get their own value. With no
                    // swipe or drag handlers, touchStyle stays empty.
                    if (horizontalSwipe & verticalSwipe)
                    {
                        touchStyle.Add(wxDc.FxDB.bJku(323336), wxDc.FxDB.bJku(271380));
                    }
                    else if (horizontalSwipe)
                    {
                        touchStyle.Add(wxDc.FxDB.bJku(323336), wxDc.FxDB.bJku(323364));
                    }
                    else if (verticalSwipe)
                    {
                        touchStyle.Add(wxDc.FxDB.bJku(323336), wxDc.FxDB.bJku(323378));
                    }
                }

                // Fixed panels go through A02X and pass !FitToContent. Fit-to-content panels are
                // placed at their location in the owner. All other panels get a frame from y0ft,
                // with style set by T02A from j0yY.
                if (panel.IsFixed)
                {
                    writer.k0es().A02X(id, panel, true, widget.j0yY(), !panel.FitToContent, 0d, touchStyle);
                }
                else if (panel.FitToContent)
                {
                    writer.k0es().e02r(id, widget.GetRectInOwner().Location, widget.j0yY(), touchStyle);
                }
                else
                {
                    writer.k0es().T02A(widget.j0yY(), ref touchStyle);
                    writer.k0es().N02F(id, OBk.HBN.y0ft(panelObject), 0d, 1d, null, touchStyle, null, false, default(FrameScrollBars), false, false);
                }

                // The index numbers the state ids, with the first state as 0. Only state 0 is
                // passed true to N02p and T02A, and l0nt adds an extra fragment for every other
                // state.
                int stateIndex = 0;
                foreach (global::Quaratia.Diagram.Interface.PanelState state in panel.PanelStates)
                {
                    // Each state is written inside its own M0ay scope for the chosen view.
                    using (state.M0ay(view))
                    {
                        string stateId = string.Concat(id, wxDc.FxDB.bJku(321992), stateIndex.ToString());
                        gxqi.Qxqy stateBounds;
                        if (panel.FitToContent)
                        {
                            // With FitToContent, each state is sized by its own fit size plus the
                            // panel padding.
                            global::Quaratia.SizeD fitSize = panel.GetFitSize(stateIndex, true, false, false, false, false, false) + panel.DYNAMIC_PANEL_PADDING;
                            stateBounds = fitSize.ToRect();
                            Dictionary<string, string> fitStyle = new Dictionary<string, string>();
                            E0nh(context, state.f0aU(), false, stateId, fitStyle);
                            if (panel.HasShapedOutline(state))
                            {
                                fitStyle[wxDc.FxDB.bJku(316130)] = wxDc.FxDB.bJku(317394);
                            }
                            writer.k0es().N02p(stateId, stateBounds, stateIndex == 0, fitStyle);
                        }
                        else
                        {
                            Dictionary<string, string> stateStyle = new Dictionary<string, string>();
                            // Any scrollbars add two entries. A missing horizontal scrollbar sets
                            // two keys to one value, and so does a missing vertical one. For
                            // example, vertical-only scrollbars trigger the first block and the
                            // horizontal block.
                            if (!PanelFunctions.None(panel.Scrollbars))
                            {
                                stateStyle[wxDc.FxDB.bJku(316130)] = wxDc.FxDB.bJku(207838);
                                stateStyle[wxDc.FxDB.bJku(323392)] = wxDc.FxDB.bJku(323448);
                            }
                            if (!PanelFunctions.Horizontal(panel.Scrollbars))
                            {
                                stateStyle[wxDc.FxDB.bJku(323462)] = stateStyle[wxDc.FxDB.bJku(323486)] = wxDc.FxDB.bJku(317394);
                            }
                            if (!PanelFunctions.Vertical(panel.Scrollbars))
                            {
                                stateStyle[wxDc.FxDB.bJku(323518)] = stateStyle[wxDc.FxDB.bJku(323542)] = wxDc.FxDB.bJku(317394);
                            }
                            E0nh(context, state.f0aU(), false, stateId, stateStyle);
                            // Without FitToContent, every state gets the same rectangle: the
                            // widget rectangle through WWyQ plus the panel padding.
                            stateBounds = widget.Rect.WWyQ() + panel.DYNAMIC_PANEL_PADDING;
                            writer.k0es().T02A(stateIndex == 0, ref stateStyle);
                            writer.k0es().N02F(stateId, stateBounds, 0d, 1d, null, stateStyle, null, false, default(FrameScrollBars), false, false);
                        }

                        // When E0fI is true, the class gains a separator and the state id; the
                        // content class below follows the same rule.
                        string stateClass = wxDc.FxDB.bJku(323574);
                        if (writer.k0es().E0fI())
                        {
                            stateClass = string.Concat(stateClass, wxDc.FxDB.bJku(3272), stateId);
                        }
                        // The size is passed only when E0fQ is true. Otherwise it is Undefined,
                        // and l0nt leaves the size fragment out.
                        global::Quaratia.SizeD stateSize = writer.k0es().E0fQ() ? stateBounds.Size : global::Quaratia.SizeD.Undefined;
                        Dictionary<string, string> stateAttributes = l0nt(stateIndex, stateSize);
                        writer.k0eT().p0cz(stateId, stateClass, state.Name, null, true, null, false, stateAttributes);

                        // The content element is nested inside the state element and gets the
                        // state's fill through d026 before the state diagram is written into it.
                        string contentId = string.Concat(stateId, wxDc.FxDB.bJku(323600));
                        string contentClass = wxDc.FxDB.bJku(323620);
                        if (writer.k0es().E0fI())
                        {
                            contentClass = string.Concat(contentClass, wxDc.FxDB.bJku(3272), contentId);
                        }
                        writer.k0eT().p0cz(contentId, contentClass, null, null, true, null, false, null);
                        writer.k0es().N02F(contentId, new gxqi.Qxqy(0d, 0d, 1d, 1d), 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
                        writer.k0es().d026(contentId, state.f0aU());
                        g0SZ(state.Diagram, context);
                        // The first close ends the content element and the second ends the state
                        // element, matching the two p0cz calls above.
                        writer.k0eT().h0Nw();
                        writer.k0eT().h0Nw();
                        stateIndex++;
                    }
                }
                // Closes the panel element opened by the first p0cz, after all states are written.
                writer.k0eT().h0Nw();
            }
        }

        /// <summary>
        /// Returns a single attribute holding a concatenated style string. For example, state 0
        /// with an Undefined size still yields the entry with an empty string. State 2 with a
        /// defined size gets the fixed fragment followed by the formatted width and height.
        /// </summary>
        private static Dictionary<string, string> l0nt(int stateIndex, global::Quaratia.SizeD size)
        {
            string style = "";
            if (stateIndex != 0)
            {
                style = style + wxDc.FxDB.bJku(323662);
            }
            if (!size.HasUndefined)
            {
                style = style + string.Format(wxDc.FxDB.bJku(323704), size.Width, size.Height);
            }
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            attributes.Add(wxDc.FxDB.bJku(265912), style);
            return attributes;
        }

        /// <summary>
        /// Adds the fill, border and radius entries for one background to the caller's style
        /// dictionary. E0nh writes the fill through P0fs, then maps each border and radius pair to
        /// a key and value with the jla/jlb and jlc/jld callbacks before merging them with kT45.
        /// </summary>
        private static void E0nh(object context, object background, bool isSelected, object elementId, Dictionary<string, string> style)
        {
            cBB.QBo writer = (cBB.QBo)context;
            lxxt.cxx2<Rxx1.cxx5> fill = (lxxt.cxx2<Rxx1.cxx5>)background;
            writer.k0es().P0fs<Rxx1.cxx5>(writer, fill, isSelected, false, true, (string)elementId, style, out _);
            // Border entries are always built with a solid line style, using the writer's box
            // model and a scale of 1.
            IEnumerable<ValueTypes.ValuePair<string, string>> borderEntries = OBk.HBN.G02Y(fill.dmkc().Value, Quaratia.Platform.LineStyle.Solid, fill.emkS().Value, fill.Vmk6().Value, fill.jmkU().Value, fill.smkp().Value, writer.BoxModel, 1d);
            Wgh.zgc.kT45<string, string>(style, Wgh.zgc.mT49<ValueTypes.ValuePair<string, string>, string, string>(
                borderEntries,
                new YgM.igb<ValueTypes.ValuePair<string, string>, string>(Rcs.aqo.jkm.jla),
                new YgM.igb<ValueTypes.ValuePair<string, string>, string>(Rcs.aqo.jkm.jlb)));
            IEnumerable<ValueTypes.ValuePair<string, string>> radiusEntries = OBk.HBN.H02S(fill.tmkA().LCyV(), null, 1d);
            Wgh.zgc.kT45<string, string>(style, Wgh.zgc.mT49<ValueTypes.ValuePair<string, string>, string, string>(
                radiusEntries,
                new YgM.igb<ValueTypes.ValuePair<string, string>, string>(Rcs.aqo.jkm.jlc),
                new YgM.igb<ValueTypes.ValuePair<string, string>, string>(Rcs.aqo.jkm.jld)));
        }

        /// <summary>
        /// Computes the total border thickness of a repeater per axis. Each of two visibility flags
        /// adds BorderWidth to the width and each of the other two adds it to the height. For
        /// example, BorderWidth 2 with all four flags set gives 4 by 4, and with only one width
        /// flag gives 2 by 0.
        /// </summary>
        private static global::Quaratia.SizeD r0nM(object repeaterObject)
        {
            global::Quaratia.SizeD borderSize = global::Quaratia.SizeD.Zero;
            // A non-default box model returns zero at once, before any border property is read.
            if (((pxsC.gxsT)repeaterObject).uCEn().BoxModel != default)
            {
                return borderSize;
            }
            Repeater repeater = (Repeater)repeaterObject;
            // No border style or a transparent border colour also means zero size.
            if (repeater.BorderStyle == Quaratia.Platform.LineStyle.None || repeater.BorderColor.IsTransparent)
            {
                return borderSize;
            }
            YJv.oJ2 widget = (YJv.oJ2)repeaterObject;
            if (G2e.a2K.HvxU(widget.BorderVisibility))
            {
                borderSize.Width = borderSize.Width + repeater.BorderWidth;
            }
            if (G2e.a2K.ivxp(widget.BorderVisibility))
            {
                borderSize.Width = borderSize.Width + repeater.BorderWidth;
            }
            if (G2e.a2K.Rvx6(widget.BorderVisibility))
            {
                borderSize.Height = borderSize.Height + repeater.BorderWidth;
            }
            if (G2e.a2K.HvxA(widget.BorderVisibility))
            {
                borderSize.Height = borderSize.Height + repeater.BorderWidth;
            }
            return borderSize;
        }

        /// <summary>
        /// The scope of e0Sz: the layer is forced visible while its bounds and its children are
        /// written, and put back to its own visibility afterwards.
        /// </summary>
        private sealed class aqu
        {
            /// <summary>
            /// Set by e0Sz before either Swap block, since jlu writes ForceVisible on this layer.
            /// </summary>
            public Layer layer;

            public aqu()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// The setter that Swap calls when it applies the forced value and when the scope ends.
            /// </summary>
            internal void jlu(bool value) => layer.ForceVisible = value;
        }
    }
}
