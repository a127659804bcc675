/*
 * Turns a drop of elements onto a parent element at child slot c into an edit command: GCRQ picks
 * the insert index and returns an nE3.eEV command when source and destination diagrams match, a
 * command from DiagramEditor.mMc5 when they differ, or null to refuse the drop. Before any object
 * move, at9f works out the destination diagram and looks for a reference object, screenshot or
 * repeater that fails its chain check there; it shows a message at that object and blocks the
 * drop. WCRW chooses what the editor previews while hovering. The nested de9 classes paint a
 * scaled preview of a diagram, a dynamic panel's diagram or a single object.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace Bay
{
    public partial class Uab : fQd.wQx
    {
        protected override global::MelsaVanLib.Edits.CommandEditBase GCRQ(List<tQX.ElementBase> a, tQX.ElementBase b, int c)
        {
            // With OtHs() true, the index is c with negatives raised to 0, so -1 gives 0 and 3
            // gives 3; no parent or null check is made on this path.
            if (OtHs())
            {
                int index = 0;
                if (c > 0)
                {
                    index = c;
                }
                return rt9B(a, index);
            }
            if (b == null)
            {
                return null;
            }
            // Only the first element's type picks the branch, and a must be non-empty here because
            // a[0] throws on an empty list.
            tQX.ElementBase first = a[0];
            if (first is kaM.Kai)
            {
                // Kai elements can only be reordered inside their current parent; any other target
                // refuses the drop.
                if (!ReferenceEquals(first.GetParent(), b))
                {
                    return null;
                }
                int position;
                // The position is one past the StateIndex of the sibling before slot c: c = 2 with
                // that sibling's StateIndex 4 gives 5, and slot 0 gives 0.
                if (c > 0)
                {
                    position = ((kaM.Kai)b.GetChild(c - 1)).gtHj().StateIndex + 1;
                }
                else
                {
                    position = 0;
                }
                return rt9B(a, position);
            }
            if (BCR6(a, b))
            {
                // Each element is mapped through ot9F and the results pass through Wgh.zgc helpers
                // into a list, and PTqx on that list decides whether an object move is tried at
                // all.
                List<YJv.oJ2> objects = Wgh.zgc.ITqD<YJv.oJ2>(Wgh.zgc.ATuf<YJv.oJ2>(Wgh.zgc.Select<tQX.ElementBase, YJv.oJ2>(a, ot9F)));
                if (Wgh.zgc.PTqx<YJv.oJ2>(objects))
                {
                    // The cycle check comes before any index work, so a refused drop has already
                    // shown its message when null is returned.
                    if (at9f(a, b))
                    {
                        return null;
                    }
                    int index;
                    if (c > 0)
                    {
                        // With Ht9Z false the index is one past Ct92 of the preceding sibling;
                        // with it true, the preceding sibling's own U0TJ value is used with
                        // nothing added.
                        if (!Ht9Z())
                        {
                            index = Ct92(b.GetChild(c - 1)) + 1;
                        }
                        else
                        {
                            index = ot9F(b.GetChild(c - 1)).U0TJ();
                        }
                    }
                    else if (Ht9Z())
                    {
                        // At slot 0 with Ht9Z true, a Repeater target puts the objects after its
                        // current contents (3 objects gives index 3); any other target uses one
                        // past Ct92(b).
                        Repeater repeater = ot9F(b) as Repeater;
                        if (repeater != null)
                        {
                            index = Wgh.zgc.Count(repeater.DiagramObjects);
                        }
                        else
                        {
                            index = Ct92(b) + 1;
                        }
                    }
                    else
                    {
                        // At slot 0 with Ht9Z false, a null or Repeater target gives index 0;
                        // otherwise the index is one past the target's U0TJ value.
                        YJv.oJ2 target = ot9F(b);
                        if (target == null || target is Repeater)
                        {
                            index = 0;
                        }
                        else
                        {
                            index = target.U0TJ() + 1;
                        }
                    }
                    // The destination is looked up in order: a Layer's M0TD, a Kai's ztHX, a gaj's
                    // Diagram, then for za6 the diagram reached from the first moved object; it
                    // stays null if b matches none of these.
                    pJE.tJh sourceDiagram = Vt9V(a);
                    Layer layer = ot9F(b) as Layer;
                    pJE.tJh destDiagram = null;
                    if (layer != null)
                    {
                        destDiagram = layer.M0TD();
                    }
                    else if (b is kaM.Kai kai)
                    {
                        destDiagram = kai.ztHX();
                    }
                    else if (b is iaL.gaj gaj)
                    {
                        destDiagram = gaj.Diagram;
                    }
                    else if (b is haR.za6)
                    {
                        destDiagram = RFO.SF0.X0xG(Wgh.zgc.First<YJv.oJ2>(objects)).Diagram;
                    }
                    // One diagram on both sides means an eEV command, whose flag is true when the
                    // parent changes; otherwise mMc5 gets the destination, which may be null.
                    if (destDiagram == sourceDiagram)
                    {
                        return new nE3.eEV(sourceDiagram, objects, index, !ReferenceEquals(first.GetParent(), b), layer);
                    }
                    return DiagramEditor.mMc5(objects, destDiagram, layer, index);
                }
            }
            // Also reached when BCR6 or PTqx turns the drop down.
            return null;
        }

        private bool at9f(List<tQX.ElementBase> a, tQX.ElementBase b)
        {
            ks closure = new ks();
            if (b == null)
            {
                return false;
            }
            closure.srcDiagram = Vt9V(a);
            // The set to check is built from the same ot9F mapping that GCRQ uses for the objects
            // it moves.
            nF8.qFa references = LJz.DiagramObjectExtensions.ToObjectSet(Wgh.zgc.Select<tQX.ElementBase, YJv.oJ2>(a, ot9F));
            dxdh.jxdc destDiagram;
            // The destination diagram comes from a Kai's XtHz, then a gaj's Diagram, then ft95; if
            // all give null, the check passes and the drop is not blocked here.
            if (b is kaM.Kai kai)
            {
                destDiagram = kai.XtHz();
            }
            else
            {
                destDiagram = null;
            }
            if (destDiagram == null)
            {
                if (b is iaL.gaj gaj)
                {
                    destDiagram = gaj.Diagram;
                }
                else
                {
                    destDiagram = null;
                }
                if (destDiagram == null)
                {
                    destDiagram = ft95(b);
                }
            }
            closure.destDiagram = destDiagram;
            if (closure.destDiagram == null)
            {
                return false;
            }

            // dvt refreshes each candidate's check before testing it against the destination, and
            // the first candidate it accepts is kept in the closure so dvu can read its chain.
            closure.badRdo = Wgh.zgc.dTqq<ReferenceDiagramObject>(
                Wgh.zgc.ATu5<ReferenceDiagramObject>(LJz.DiagramObjectExtensions.FlattenObjects(references, false, true, false, true, false, false, null)),
                closure.dvt);
            if (closure.badRdo != null)
            {
                // An object holding an inner repeater gets the QT3p message; any other offender
                // gets OT36 with the chain ids turned into names by dvu. The message appears 10
                // units to the right of the object's screen location.
                if (closure.badRdo.ContainsInnerRepeater)
                {
                    g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.QT3p, hVv.VV2.DT1g(wxDc.FxDB.bJku(68268)),
                        DiagramEditor.PointToScreen(closure.badRdo.Location + new global::Geometry.Vector2D(10d, 0d)), true);
                }
                else
                {
                    g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.OT36,
                        global::Quaratia.Export.Messages.ExportMessages.FormatNameList(Wgh.zgc.Select<Guid, string>(closure.badRdo.CircularChainIds, closure.dvu), false),
                        DiagramEditor.PointToScreen(closure.badRdo.Location + new global::Geometry.Vector2D(10d, 0d)), true);
                }
                // True makes GCRQ return null, so the move never starts.
                return true;
            }

            // Screenshots get the same check through dvv and dvw, with FormatNameList called with
            // true here but false for reference objects.
            closure.badScreenshot = Wgh.zgc.dTqq<Screenshot>(
                Wgh.zgc.ATu5<Screenshot>(LJz.DiagramObjectExtensions.FlattenObjects(references, false, true, false, true, false, false, null)),
                closure.dvv);
            if (closure.badScreenshot != null)
            {
                g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.CT3r,
                    global::Quaratia.Export.Messages.ExportMessages.FormatNameList(Wgh.zgc.Select<Guid, string>(closure.badScreenshot.CircularChainIds, closure.dvw), true),
                    DiagramEditor.PointToScreen(closure.badScreenshot.Location + new global::Geometry.Vector2D(10d, 0d)), true);
                return true;
            }

            // Repeaters are flattened with a different set of flags; a failing repeater has its
            // check invalidated again before the message is shown.
            Repeater badRepeater = Wgh.zgc.dTqq<Repeater>(
                Wgh.zgc.ATu5<Repeater>(LJz.DiagramObjectExtensions.FlattenObjects(references, false, true, true, false, true, false, null)),
                closure.dvx);
            if (badRepeater != null)
            {
                badRepeater.InvalidateInnerRepeaterCheck();
                g0X.r0p.VswQ(global::Quaratia.Export.Messages.ExportMessages.QT3p, hVv.VV2.DT1g(wxDc.FxDB.bJku(68268)),
                    DiagramEditor.PointToScreen(badRepeater.Location + new global::Geometry.Vector2D(10d, 0d)), true);
                return true;
            }

            return false;
        }

        private pJE.tJh ft95(tQX.ElementBase a)
        {
            YJv.oJ2 item = null;
            // Only an aa4 widget can yield a diagram here: its nC6p must be a Layer whose parent
            // layer is non-null.
            if (a is WaZ.aa4 widget)
            {
                item = widget.nC6p();
            }

            pJE.tJh diagram = null;
            if (item is Layer layer)
            {
                Layer parentLayer = layer.W0T2();
                if (parentLayer != null)
                {
                    diagram = parentLayer.M0TD();
                }
            }

            // A cYx diagram is returned as is; anything else is returned only if it is a yYH,
            // otherwise null.
            if (diagram is yYd.cYx)
            {
                return diagram;
            }
            return diagram as zYA.yYH;
        }

        public override void ExecuteDropCommand(global::MelsaVanLib.Edits.CommandEditBase a)
        {
            RCQS(a);
        }

        public override void WCRW(tQX.ElementBase a)
        {
            // Nothing is previewed while OtHs() is true or WtHO() is null, and the base call is
            // then skipped as well.
            if (OtHs() || WtHO() == null)
            {
                return;
            }

            YJv.oJ2 previewTarget = null;
            kaa.Pau page = a as kaa.Pau;
            if (page != null)
            {
                // A page already shown in the editor gets no preview; any other page previews its
                // own object.
                if (DiagramEditor.zMzx() == page.nC6p())
                {
                    previewTarget = null;
                }
                else
                {
                    previewTarget = page.nC6p();
                }
            }
            else
            {
                kaM.Kai kai = a as kaM.Kai;
                if (kai != null)
                {
                    // A Kai previews the j0gK of its diagram, and when that is already the
                    // editor's object, the panel is told to show the Kai's diagram through
                    // PreviewSelectionDiagramOverride.
                    previewTarget = kai.ztHX().j0gK();
                    if (DiagramEditor.zMzx() == previewTarget)
                    {
                        ((DynamicPanel)previewTarget).PreviewSelectionDiagramOverride = kai.ztHX();
                    }
                }
            }

            // Elements that are neither page nor Kai pass null here.
            DiagramEditor.QMro(previewTarget);
            base.WCRW(a);
        }

        /// <summary>
        /// What the cycle checks of at9f share: the diagrams the nodes come from and go to, and
        /// the first offending objects, whose chains the warnings name.
        /// </summary>
        private sealed class ks
        {
            public pJE.tJh srcDiagram;
            public dxdh.jxdc destDiagram;
            public ReferenceDiagramObject badRdo;
            public Screenshot badScreenshot;

            /// <summary>
            /// The check is made sure of before the test, so the result is for the destination's
            /// page rather than a cached one.
            /// </summary>
            internal bool dvt(ReferenceDiagramObject rdo)
            {
                rdo.EnsureBadReferenceCheck();
                return rdo.IsBadMaster(((pJE.tJh)destDiagram).Vmsi(), (pJE.tJh)destDiagram, rdo.ReferredPage);
            }

            /// <summary>
            /// Valid only after badRdo is set, since each chain id is resolved through that object.
            /// </summary>
            internal string dvu(Guid id)
            {
                return badRdo.uCEn().Wm04(id).rmhH();
            }

            internal bool dvv(Screenshot ss)
            {
                ss.EnsureBadReferenceCheck();
                return ss.IsBadScreenshot(((pJE.tJh)destDiagram).Vmsi(), (pJE.tJh)destDiagram, ss.ReferredPackageInfo);
            }

            /// <summary>
            /// Valid only after badScreenshot is set, for the same reason as dvu.
            /// </summary>
            internal string dvw(Guid id)
            {
                return badScreenshot.uCEn().Wm04(id).rmhH();
            }

            internal bool dvx(Repeater repeater)
            {
                // The cached result is dropped first so CheckInnerRepeater runs again rather than
                // reading a stale value.
                repeater.InvalidateInnerRepeaterCheck();
                return repeater.CheckInnerRepeater(true);
            }
        }

        internal static global::Geometry.Vector2D Tt9e(object a)
        {
            // Returns the element's screen center, so location (100, 50) and size 40 x 20 give
            // (120, 60); a that is not a JnP throws on the cast.
            GnV.JnP element = (GnV.JnP)a;
            global::Geometry.Vector2D location = element.PointToScreen(element.Location);
            global::Quaratia.SizeD size = element.Size;
            return location + size.ToPoint() * 0.5;
        }

        private void zt9c(bool a)
        {
            stateFlag = a;
        }

        private void at9N(bool a)
        {
            stateFlag = a;
        }

        private void ht9S()
        {
            // The flag is cleared before hVH.xyDb(true) runs.
            deferredFlag = false;
            hVH.xyDb(true);
        }

        public abstract class de9 : y0m.v0w
        {
            public abstract gxqi.Qxqy Bounds { get; }

            [System.Runtime.CompilerServices.SpecialName]
            public abstract IxxO.hxx0 rCSt();

            public abstract void zCSl(Ix7j.jx7C p0);

            /// <summary>
            /// Each subclass constructor must call this only after its state is set, because Csmq
            /// and JCSG read Bounds and Content.
            /// </summary>
            public void vy9o()
            {
                Bsmm(false);
                Csmq(exQj.dxQC.Xmra(Bounds.Size, 256d, 16d));
                zssn(false);
                Wsmt(false);
                JCSG();
            }

            protected override void PaintContent(object a, rvy.pvb b)
            {
                // Drawing is scaled by Content over Bounds, so content 200 wide over bounds 400
                // wide gives 0.5; then it is shifted by minus the bounds location so the bounds'
                // corner lines up with the content origin.
                Ix7j.jx7C graphics = ixuW.hxuD.LWuE(b.uvkq(), rCSt(), Xxsz.fxsm.QmWR(rCSt()));
                gxqi.Qxqy bounds = Bounds;
                graphics.LCxJ(Content.Width / bounds.Width, Content.Height / bounds.Height);
                graphics.BCxN(-bounds.Location);
                using (lvt.gvv.bvC6())
                {
                    zCSl(graphics);
                }
            }

            private void JCSG()
            {
                // The minimum size can only grow, to the content plus the margin on each side:
                // content 200 x 100 with margin 4 gives 208 x 108.
                double margin = norratra.HtN.Current.gvSZ();
                double width = Content.Width + margin * 2d;
                double height = Content.Height + margin * 2d;
                if (width > MinimumWidth)
                {
                    MinimumWidth = width;
                }
                if (height > MinimumHeight)
                {
                    MinimumHeight = height;
                }
            }

            protected static IDisposable My98(IEnumerable<Repeater> a)
            {
                // Each guard is given a setter for ShouldCache and that repeater's value at this
                // moment; disposing the returned object disposes every guard.
                List<Disposables.DisposableAction> traps = Wgh.zgc.ITqD<Disposables.DisposableAction>(Wgh.zgc.Select<Repeater, Disposables.DisposableAction>(a, repeater =>
                    Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => repeater.ShouldCache = value), repeater.ShouldCache)));
                return new Disposables.DisposableAction(new Lg5.Ogg(() =>
                {
                    foreach (Disposables.DisposableAction trap in Wgh.zgc.ATuf<Disposables.DisposableAction>(traps))
                    {
                        trap.Dispose();
                    }
                }), null);
            }

            public override void OnPaint(rvy.pvb a)
            {
                Ix7j.jx7C graphics = a.uvkq();
                gxqi.Qxqy content = Content.ClientRectangle;
                rxAc.PathData frame = rxAc.PathData.FromRoundedRectangle(exQj.dxQC.Center(content.Size, ClientRectangle),
                    new global::Quaratia.RectD(0d), Quaratia.Platform.BoxModel.BorderBox, 0d);
                nxAg.NxAU background;
                // An inactive preview fills with the rich text background at alpha 51 instead of
                // the full color.
                if (!IsEffectivelyActive())
                {
                    background = norratra.HtN.avcn().RichTextBoxBackgroundColor.WithAlpha(51d);
                }
                else
                {
                    background = norratra.HtN.avcn().RichTextBoxBackgroundColor;
                }
                graphics.gCy3(background.Pm7S(), frame);
                base.OnPaint(a);
                // The border is drawn after base.OnPaint, on top of the content, with the same
                // gvSZ width that JCSG uses as a margin.
                nxAg.NxAU border = norratra.HtN.avcn().FCiE();
                graphics.JCyH(border.lm7n(norratra.HtN.Current.gvSZ()), base.Bounds);
            }

            protected de9()
            {
            }
        }

        public class ge2 : de9
        {
            protected readonly pJE.tJh diagram;

            public ge2(pJE.tJh a)
            {
                diagram = a;
                // The diagram is updated for preview before vy9o, because vy9o sizes the panel
                // from Bounds.
                diagram.Update(Qwt.awv.Preview(null, true, false, false));
                vy9o();
            }

            public override gxqi.Qxqy Bounds
            {
                get { return diagram.b0wT(false); }
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override IxxO.hxx0 rCSt()
            {
                return RFO.SF0.X0xG(diagram).f0aU();
            }

            public override void zCSl(Ix7j.jx7C a)
            {
                // The frame is drawn with Q0wR first; t0wi then renders through a RenderContext
                // with l0u6(true), inside the cache-permission scope.
                using (lvt.gvv.bvC6())
                {
                    diagram.Q0wR(a, Bounds, true);
                    global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext graphicsLock = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(a, false, false, null);
                    graphicsLock.l0u6(true);
                    using (GuardShouldCache())
                    {
                        diagram.t0wi(graphicsLock, false);
                    }
                }
            }

            private IDisposable GuardShouldCache()
            {
                return RepeaterFunctions.WithTemporaryCachePermission(diagram);
            }
        }

        public class Rev : ge2
        {
            private DynamicPanel GetDynamicPanel()
            {
                return ((yYd.cYx)diagram).j0gK();
            }

            public Rev(yYd.cYx a) : base(a)
            {
            }

            public override gxqi.Qxqy Bounds
            {
                get
                {
                    // A panel set to fit its content uses the diagram's b0wT bounds passed through
                    // pWMe.
                    if (GetDynamicPanel().FitToContent)
                    {
                        return diagram.b0wT(false).pWMe();
                    }
                    // Otherwise the diagram bounds are combined by Em6r with the panel rectangle
                    // in editor coordinates, and the result is made relative to the panel by
                    // subtracting its location.
                    gxqi.Qxqy bounds = diagram.Bounds;
                    gxqi.Qxqy panelRect = GetDynamicPanel().Rect + GetDynamicPanel().OffsetToEditorDiagram(null);
                    return exQj.dxQC.Em6r(bounds, panelRect, true) - panelRect.Location;
                }
            }
        }

        public partial class @get : de9
        {
            private readonly YJv.oJ2 diagramObject;

            public @get(YJv.oJ2 a)
            {
                diagramObject = a;
                diagramObject.Update(Qwt.awv.Preview(null, true, false, false));
                vy9o();
            }

            public override gxqi.Qxqy Bounds
            {
                get
                {
                    // The bounds are read while TrapPreviewStyle(10) is in effect; when Q0Tn() is
                    // false the plain Rect is used.
                    using (diagramObject.TrapPreviewStyle(10))
                    {
                        if (!diagramObject.Q0Tn())
                        {
                            return diagramObject.Rect;
                        }
                        return diagramObject.w0h9(true, true, false, true, true);
                    }
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            public override IxxO.hxx0 rCSt()
            {
                return RFO.SF0.X0xG(diagramObject).f0aU();
            }

            protected virtual global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext eCSE(Ix7j.jx7C a)
            {
                // Sets up the same RenderContext with l0u6(true) as ge2.zCSl; subclasses can
                // override it.
                global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext graphicsLock = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(a, false, false, null);
                graphicsLock.l0u6(true);
                return graphicsLock;
            }
        }
    }
}
