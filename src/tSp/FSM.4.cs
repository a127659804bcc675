/*
 * Provides drag-and-drop handling and preview rendering for a diagram editor. ejfJ resolves a
 * destination diagram for a drop target and reports the first offending reference, screenshot or
 * repeater found among the dragged objects. WFdN picks the widget whose preview the editor should
 * show when an item is hovered. The nested nZc hierarchy draws that preview: each subclass
 * supplies Bounds, FF8y and YF8a, and the base class scales and translates the graphics so those
 * bounds fill the preview content. Drawing runs inside disposable guards that set caching or style
 * state and restore it afterwards.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.DocumentModel.Objects;

namespace tSp
{
    public partial class FSM : eVe.AVr
    {
        /// <summary>
        /// Returns true only after one of the three checks below has found an object and shown its
        /// message. It returns false when there is no target, when no destination diagram can be
        /// resolved, or when no object is flagged.
        /// </summary>
        private bool ejfJ(List<jVJ.OVo> selection, jVJ.OVo target)
        {
            FSM.ky ky = new FSM.ky();
            if (target == null)
            {
                return false;
            }
            // srcDiagram and destDiagram are stored on ky before the searches, because the
            // predicates passed below are methods of that same object.
            ky.srcDiagram = this.ujf5(selection);
            // Each selected item is mapped through RjfS and collected as a set, so the searches
            // below look at each object once.
            q9n.i9x objects = CRj.LogicExtensions.AsSet(FHt.jHD.Select<jVJ.OVo, FRF.sR1>(selection, new kHp.VHP<jVJ.OVo, FRF.sR1>(this.RjfS)));
            Mret.DreD destDiagram = null;
            // The destination diagram is resolved in order of preference: a state's own diagram
            // first, then a page's Diagram, then the layer lookup in gjf4. Each later step runs
            // only if the earlier ones gave null.
            KSQ.eSm state = target as KSQ.eSm;
            if (state != null)
            {
                destDiagram = state.sjTf();
            }
            if (destDiagram == null)
            {
                iST.TSv page = target as iST.TSv;
                if (page != null)
                {
                    destDiagram = page.Diagram;
                }
                if (destDiagram == null)
                {
                    destDiagram = this.gjf4(target);
                }
            }
            ky.destDiagram = destDiagram;
            if (ky.destDiagram == null)
            {
                return false;
            }
            // The Flattened call takes the same flags here and for screenshots, and different
            // flags for the repeater search further down.
            ky.badRdo = FHt.jHD.i2e2<ReferenceDiagramObject>(FHt.jHD.S2Eh<ReferenceDiagramObject>(CRj.LogicExtensions.Flattened(objects, false, true, false, true, false, false, null)), new rHg.wHn<ReferenceDiagramObject>(ky.dvw));
            if (ky.badRdo != null)
            {
                // An inner-repeater problem shows the fixed message that is also used for
                // repeaters. Otherwise the message lists the circular chain by mapping each id in
                // CircularChainIds through ky.dvx.
                if (ky.badRdo.ContainsInnerRepeater)
                {
                    // The message is anchored 10 units to the right of the object's location,
                    // converted by HYUR. Every message in this method uses the same offset.
                    dC8.FCa.lqzn(rfc.RfL.H2ya, DfF.nf1.i2JE(fraD.xraI.qESJ(67880)), DiagramEditor.HYUR(ky.badRdo.Location + new irxv.srxh(10.0, 0.0)), true);
                }
                else
                {
                    dC8.FCa.lqzn(rfc.RfL.u2yw, global::Quaratia.International.MessageText.BuildTrace(FHt.jHD.Select<Guid, string>(ky.badRdo.CircularChainIds, new kHp.VHP<Guid, string>(ky.dvx)), false), DiagramEditor.HYUR(ky.badRdo.Location + new irxv.srxh(10.0, 0.0)), true);
                }
                return true;
            }
            // Screenshots are checked only when no reference object was flagged, so at most one
            // message is shown per call.
            ky.badScreenshot = FHt.jHD.i2e2<Screenshot>(FHt.jHD.S2Eh<Screenshot>(CRj.LogicExtensions.Flattened(objects, false, true, false, true, false, false, null)), new rHg.wHn<Screenshot>(ky.dvy));
            if (ky.badScreenshot != null)
            {
                // The second argument to BuildTrace is true here but false for reference objects.
                dC8.FCa.lqzn(rfc.RfL.r2yM, global::Quaratia.International.MessageText.BuildTrace(FHt.jHD.Select<Guid, string>(ky.badScreenshot.CircularChainIds, new kHp.VHP<Guid, string>(ky.dvz)), true), DiagramEditor.HYUR(ky.badScreenshot.Location + new irxv.srxh(10.0, 0.0)), true);
                return true;
            }
            Repeater repeater = FHt.jHD.i2e2<Repeater>(FHt.jHD.S2Eh<Repeater>(CRj.LogicExtensions.Flattened(objects, false, true, true, false, true, false, null)), new rHg.wHn<Repeater>(ky.dwa));
            if (repeater != null)
            {
                // The repeater's inner-repeater check is invalidated before its message is posted.
                repeater.InvalidateInnerRepeaterCheck();
                dC8.FCa.lqzn(rfc.RfL.H2ya, DfF.nf1.i2JE(fraD.xraI.qESJ(67880)), DiagramEditor.HYUR(repeater.Location + new irxv.srxh(10.0, 0.0)), true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a diagram only when the item resolves to a Layer whose referenced layer has a
        /// containing design of type G9z or CIr. Any other case gives null, including an item that
        /// is not an rSE.
        /// </summary>
        private mRL.NRt gjf4(jVJ.OVo item)
        {
            tS4.rSE source = item as tS4.rSE;
            FRF.sR1 widget = source != null ? source.xFIJ() : null;
            mRL.NRt diagram = null;
            Layer layer = widget as Layer;
            if (layer != null)
            {
                Layer parent = layer.GetReferencedLayer();
                if (parent != null)
                {
                    diagram = parent.GetContainingDesign();
                }
            }
            if (diagram is EIy.G9z)
            {
                return diagram;
            }
            return diagram as XIe.CIr;
        }

        /// <summary>
        /// Passes the edit arguments straight to WFYV.
        /// </summary>
        public override void iFd6(CL3.EditBase args)
        {
            this.WFYV(args);
        }

        /// <summary>
        /// Nothing happens while cjfV() is true or when yjf0() is null. Otherwise a preview widget
        /// is chosen and passed to eGb7 before the base handler runs.
        /// </summary>
        public override void WFdN(jVJ.OVo item)
        {
            if (this.cjfV())
            {
                return;
            }
            if (this.yjf0() == null)
            {
                return;
            }
            // widget stays null for items that are neither LSn nor eSm, and for a link whose
            // widget is yGtZ(). In those cases null is passed to eGb7.
            FRF.sR1 widget = null;
            qSS.LSn link = item as qSS.LSn;
            if (link != null)
            {
                if (!object.ReferenceEquals(DiagramEditor.yGtZ(), link.xFIJ()))
                {
                    widget = link.xFIJ();
                }
            }
            else
            {
                KSQ.eSm state = item as KSQ.eSm;
                if (state != null)
                {
                    widget = state.HjTL().PgFn();
                    // When the state's panel is the widget yGtZ() returns, that panel is told to
                    // preview this state's diagram through PreviewSelectionDiagramOverride.
                    if (object.ReferenceEquals(DiagramEditor.yGtZ(), widget))
                    {
                        ((DynamicPanel)widget).PreviewSelectionDiagramOverride = state.HjTL();
                    }
                }
            }
            DiagramEditor.eGb7(widget);
            base.WFdN(item);
        }

        /// <summary>
        /// Returns the centre of item: its converted location plus half its size. For example, a
        /// location that converts to (100, 40) with size 60×20 gives (130, 50).
        /// </summary>
        internal static irxv.srxh jjfd(object item)
        {
            irxv.srxh location = ((Qw3.kwG)item).HYUR(((Qw3.kwG)item).Location);
            xrnm.wrnp size = ((Qw3.kwG)item).Size;
            return location + size.zcIi() * 0.5;
        }

        /// <summary>
        /// djfk and UjfA both store value in cjT7 and differ in nothing else.
        /// </summary>
        private void djfk(bool value)
        {
            this.cjT7 = value;
        }

        private void UjfA(bool value)
        {
            this.cjT7 = value;
        }

        /// <summary>
        /// Clears OjTs, then calls mPA.QOUA(true).
        /// </summary>
        private void ajf6()
        {
            this.OjTs = false;
            mPA.QOUA(true);
        }

        /// <summary>
        /// Subclasses supply Bounds in source coordinates, FF8y for the graphics setup, and YF8a to
        /// draw. The code here sizes the content and maps those bounds onto it.
        /// </summary>
        public abstract class nZc : pCw.ECW
        {
            public abstract DrxM.prxs Bounds
            {
                get;
            }

            public abstract KrrO.Orr7 FF8y();

            public abstract void YF8a(lrbk.FrbA graphics);

            /// <summary>
            /// Reads Bounds, so each subclass constructor calls this only after storing the object
            /// Bounds depends on.
            /// </summary>
            public void iOKx()
            {
                this.mYqX(false);
                DrxM.prxs bounds = this.Bounds;
                // The content size is derived from bounds.Size by anXL using the constants 256 and
                // 16.
                this.VYqC(lrVk.hrVA.anXL(bounds.Size, 256.0, 16.0));
                this.EYqm(false);
                this.HYqw(false);
                this.rF84();
            }

            protected override void MF8f(object sender, N7s.v7P e)
            {
                lrbk.FrbA frb = qrnZ.BrnB.YcIM(e.OqSN(), this.FF8y(), Gryj.sryw.unYK(this.FF8y()));
                DrxM.prxs bounds = this.Bounds;
                // Scales by content/bounds per axis. For example, 128 content width over 256
                // bounds width gives 0.5. The translate by -bounds.Location then lines up the
                // bounds' corner with the content's origin.
                frb.NFQp(this.Content.Width / bounds.Width, this.Content.Height / bounds.Height);
                frb.jFQu(-bounds.Location);
                // YF8a runs inside the trap from Gq9L. The trap is disposed even if drawing
                // throws.
                Disposal.DisposableAction trap = U75.t7F.Gq9L();
                try
                {
                    this.YF8a(frb);
                }
                finally
                {
                    if (trap != null)
                    {
                        ((IDisposable)trap).Dispose();
                    }
                }
            }

            /// <summary>
            /// Grows the size only when content plus a border on each side exceeds it, and never
            /// shrinks it. For example, content width 200 with border 2 needs 204, so eYL5(204) is
            /// called only if OYLS() is below 204.
            /// </summary>
            protected override void rF84()
            {
                double border = hOX.TOf.Current.pqV1();
                double width = this.Content.Width + border * 2.0;
                double height = this.Content.Height + border * 2.0;
                if (width > this.OYLS())
                {
                    this.eYL5(width);
                }
                if (height > this.fYLJ())
                {
                    this.uYL4(height);
                }
            }

            /// <summary>
            /// Records each repeater's current ShouldCache in a trap and keeps the traps in a list.
            /// Disposing the returned object disposes every trap, which writes each saved value
            /// back through its setter.
            /// </summary>
            protected static System.IDisposable jOK9(IEnumerable<Repeater> repeaters)
            {
                List<Disposal.DisposableAction> traps = FHt.jHD.c2ed<Disposal.DisposableAction>(FHt.jHD.Select<Repeater, Disposal.DisposableAction>(repeaters, new kHp.VHP<Repeater, Disposal.DisposableAction>(repeater => Disposal.DisposableAction.Set(new sHu.JHH<bool>(value => { repeater.ShouldCache = value; }), repeater.ShouldCache))));
                return new Disposal.DisposableAction(new gHU.FHJ(() =>
                {
                    foreach (Disposal.DisposableAction trap in FHt.jHD.O2EL<Disposal.DisposableAction>(traps))
                    {
                        trap.Dispose();
                    }
                }), null);
            }

            public override void OnPaint(N7s.v7P e)
            {
                lrbk.FrbA frb = e.OqSN();
                DrxM.prxs content = this.Content.CYQ8();
                // Builds a rectangle with zero corner radius, centred on the control, to fill
                // behind the content.
                ShapeGeometry.ShapePath rrKI = ShapeGeometry.ShapePath.Rectangle(lrVk.hrVA.Center(content.Size, this.CYQ8()), new NrVy.prKz?(new NrVy.prKz(0.0)), Quaratia.Platform.BoxModel.BorderBox, 0.0);
                XrKJ.WrKo background;
                // Uses the full rich-text background while yYLP() is true. Otherwise it uses the
                // same colour with alpha 51.
                if (this.yYLP())
                {
                    background = hOX.TOf.Uqam().RichTextBoxBackgroundColor;
                }
                else
                {
                    XrKJ.WrKo color = hOX.TOf.Uqam().RichTextBoxBackgroundColor;
                    background = color.WithAlpha(51.0);
                }
                // The background is filled before base.OnPaint draws the content, and the border
                // is stroked afterwards, so the border sits on top.
                frb.kFQ9(background.mnQn(), rrKI);
                base.OnPaint(e);
                XrKJ.WrKo border = hOX.TOf.Uqam().ToolboxHeaderColor;
                frb.rF5z(border.cnQc(hOX.TOf.Current.pqV1()), this.xYLk());
            }
        }

        public class yZ1 : FSM.nZc
        {
            /// <summary>
            /// Set once in the constructor. Bounds, FF8y and YF8a all read it.
            /// </summary>
            protected readonly mRL.NRt aOKU;

            public yZ1(mRL.NRt diagram)
            {
                this.aOKU = diagram;
                // The diagram is updated with preview options before iOKx, which reads Bounds.
                this.aOKU.Update(lj5.pjF.Preview(null, true, false, false));
                this.iOKx();
            }

            public override DrxM.prxs Bounds
            {
                get
                {
                    return this.aOKU.H2tB(false);
                }
            }

            public override KrrO.Orr7 FF8y()
            {
                return N9O.N97.hgRl(this.aOKU).bgif();
            }

            public override void YF8a(lrbk.FrbA graphics)
            {
                Disposal.DisposableAction trap = U75.t7F.Gq9L();
                try
                {
                    // M2zO receives the same Bounds that MF8f used for its transform. The diagram
                    // is then drawn through N2zq while GuardDiagramCache is in force.
                    this.aOKU.M2zO(graphics, this.Bounds, true);
                    p9P.e94 context = new p9P.e94(graphics, false, false, null);
                    context.YgEZ(true);
                    System.IDisposable disposable;
                    disposable = this.GuardDiagramCache();
                    try
                    {
                        this.aOKU.N2zq(context, false);
                    }
                    finally
                    {
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
                finally
                {
                    if (trap != null)
                    {
                        ((IDisposable)trap).Dispose();
                    }
                }
            }

            private System.IDisposable GuardDiagramCache()
            {
                return Quaratia.DocumentModel.Objects.RepeaterFunctions.GuardShouldCache(this.aOKU);
            }
        }

        /// <summary>
        /// Used for G9z diagrams, whose owning DynamicPanel decides how Bounds is computed.
        /// </summary>
        public class EZF : FSM.yZ1
        {
            private DynamicPanel GetPanel()
            {
                return ((EIy.G9z)this.aOKU).PgFn();
            }

            public EZF(EIy.G9z diagram) : base(diagram)
            {
            }

            public override DrxM.prxs Bounds
            {
                get
                {
                    // With FitToContent, the base bounds are passed through Yc77.
                    if (this.GetPanel().FitToContent)
                    {
                        DrxM.prxs bounds = base.Bounds;
                        return bounds.Yc77();
                    }
                    DrxM.prxs diagramBounds = this.aOKU.Bounds;
                    // Otherwise the panel rectangle is moved into editor-diagram coordinates with
                    // OffsetToEditorDiagram. It is combined with the diagram bounds by YnXc and
                    // shifted so the panel's corner becomes the origin.
                    DrxM.prxs panelRect = this.GetPanel().Rect + this.GetPanel().OffsetToEditorDiagram(null);
                    return lrVk.hrVA.YnXc(diagramBounds, panelRect, true) - panelRect.Location;
                }
            }
        }

        public partial class fZ5 : FSM.nZc
        {
            /// <summary>
            /// The widget being previewed. It is set once, before iOKx reads Bounds.
            /// </summary>
            private readonly FRF.sR1 IOKo;

            public fZ5(FRF.sR1 widget)
            {
                this.IOKo = widget;
                this.IOKo.Update(lj5.pjF.Preview(null, true, false, false));
                this.iOKx();
            }

            public override DrxM.prxs Bounds
            {
                get
                {
                    // Bounds are measured with TrapPreviewStyle(10) in effect. The measurement
                    // uses QgjA when dgOK() is true and Rect otherwise.
                    System.IDisposable disposable = this.IOKo.TrapPreviewStyle(10);
                    DrxM.prxs bounds;
                    try
                    {
                        if (this.IOKo.dgOK())
                        {
                            bounds = this.IOKo.QgjA(true, true, false, true, true);
                        }
                        else
                        {
                            bounds = this.IOKo.Rect;
                        }
                    }
                    finally
                    {
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    return bounds;
                }
            }

            public override KrrO.Orr7 FF8y()
            {
                return N9O.N97.hgRl(this.IOKo).bgif();
            }

            /// <summary>
            /// Virtual so a subclass can change the render context. The base version only calls
            /// YgEZ(true) on a fresh e94.
            /// </summary>
            protected virtual p9P.e94 wF82(lrbk.FrbA graphics)
            {
                p9P.e94 context = new p9P.e94(graphics, false, false, null);
                context.YgEZ(true);
                return context;
            }

            /// <summary>
            /// Three guards are nested: the cache guard from AOKh is outermost, then the preview
            /// style, then the Gq9L trap. They are disposed in reverse order, even on failure.
            /// </summary>
            public override void YF8a(lrbk.FrbA graphics)
            {
                System.IDisposable cacheGuard = this.AOKh();
                try
                {
                    System.IDisposable disposable = this.IOKo.TrapPreviewStyle(10);
                    try
                    {
                        Disposal.DisposableAction trap = U75.t7F.Gq9L();
                        try
                        {
                            this.IOKo.Lg79(this.wF82(graphics), true);
                        }
                        finally
                        {
                            if (trap != null)
                            {
                                ((IDisposable)trap).Dispose();
                            }
                        }
                    }
                    finally
                    {
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
                finally
                {
                    if (cacheGuard != null)
                    {
                        cacheGuard.Dispose();
                    }
                }
            }

            /// <summary>
            /// Chooses a guard by the widget's runtime type, checked in this order: DynamicPanel,
            /// Repeater, ReferenceDiagramObject, TableCell. Any other widget gets null, which YF8a
            /// skips.
            /// </summary>
            private System.IDisposable AOKh()
            {
                FSM.fZ5.kq k = new FSM.fZ5.kq();
                FRF.sR1 widget = this.IOKo;
                DynamicPanel dynamicPanel = widget as DynamicPanel;
                if (dynamicPanel != null)
                {
                    return RepeaterFunctions.GuardShouldCache(dynamicPanel.CurrentPanelDiagram);
                }
                Repeater repeater = widget as Repeater;
                if (repeater != null)
                {
                    return repeater.PushShouldCache();
                }
                ReferenceDiagramObject referenceDiagramObject = widget as ReferenceDiagramObject;
                if (referenceDiagramObject != null)
                {
                    return RepeaterFunctions.GuardShouldCache(referenceDiagramObject.Diagram);
                }
                k.dug = widget as TableCell;
                if (k.dug != null)
                {
                    // A TableCell's current SoloDraw is captured together with setter k.duh, so
                    // that disposal restores it.
                    return Disposal.DisposableAction.Set(new sHu.JHH<bool>(k.duh), k.dug.SoloDraw);
                }
                return null;
            }
        }
    }
}
