/*
 * Handles content being dragged into this diagram and the widget under the pointer. Ecqu runs ecqv
 * once, when rcsP() is false; ecqv fills EcYG and AcYE with offsets or bounds and, for a foreign
 * source, stores a preview object in KcYY. Every call to Ecqu then runs fcqZ, which snaps and
 * axis-locks the point wcYq into JcYL, updates McYF and reports the rectangle. tcqK ends the drop
 * with a Move when lcsk() is true or a Copy when rcsP() is true. Ecql, called by tcqK and Vcqk,
 * disposes KcYY. RcqC picks the widget at ScjF() and records it in pcYn and IcYW.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace Lc1K
{
    public partial class Mc1u
    {
        /// <summary>
        /// When lcsk() is true, no preview is built: the bounds of the placed objects become
        /// offsets from the points ScjF() and ccjH(). Otherwise the source diagram comes from data,
        /// or from a gyUo item's Diagram, and both bounds fields get the source's full bounds.
        /// </summary>
        private void ecqv(G1Ch.m1Cm data)
        {
            if (lcsk())
            {
                if (vcYi)
                {
                    var tracker = KcYP;
                    if (tracker != null) tracker.n1tk();
                }

                // EcYG holds only the part that lies inside hcYB, while AcYE holds the full placed
                // bounds.
                var placedBounds = Mcqn();
                var visibleBounds = hcYB.Intersection(placedBounds);
                EcYG = visibleBounds - ScjF();
                AcYE = placedBounds - ccjH();
                return;
            }

            bool isItemSource = false;
            var sourceDiagram = (SIDp.xID2)data.g1CQ(typeof(SIDp.xID2));
            if (sourceDiagram == null)
            {
                var source = (oyUQ.gyUo)data.g1CQ(typeof(oyUQ.gyUo));
                isItemSource = source is MasterEvents.MasterRootObject;
                sourceDiagram = source.Diagram;
            }

            RepeaterFunctions.GyPh(sourceDiagram, true);
            // mcq0 changes the source style sheet, so the preview must be built inside this using
            // block.
            using (mcq0(sourceDiagram))
            {
                KcYY = B12G.C123.O127().oLpM(sourceDiagram.nICm(false, isItemSource));
                // A MasterRootObject source is measured by its size alone, so its position is not
                // part of the rectangle.
                global::Geometry.Rect bounds = isItemSource
                    ? sourceDiagram.Bounds.WFNp().ToSize().ToRect()
                    : sourceDiagram.Bounds.mA4m();
                EcYG = bounds;
                AcYE = bounds;
            }
        }

        /// <summary>
        /// Returns the outline of ScY5's placed objects; when DcYT is set, the placed set is first
        /// combined through IV74 with the ScY5 items that CVkx selects using sh.eyr.fdg.
        /// </summary>
        private global::Geometry.Rect Mcqn()
        {
            if (!DcYT) return eIpl.DiagramObjectExtensions.OutlineBounds(eIpl.DiagramObjectExtensions.Placed(ScY5));

            var placed = eIpl.DiagramObjectExtensions.Placed(ScY5);
            return eIpl.DiagramObjectExtensions.OutlineBounds(eVaz.mVap.IV74<eI6b.FI6j>(placed, eVaz.mVap.CVkx<eI6b.FI6j>(ScY5, sh.eyr.fdg)));
        }

        /// <summary>
        /// Stores value on a ua state object so that its fgk callback can apply it to each item of
        /// ScY5 through OVRL.
        /// </summary>
        private void Jcqe(bool value)
        {
            var state = new ua();
            state.val = value;
            eVaz.mVap.OVRL<eI6b.FI6j>(ScY5, state.fgk);
        }

        /// <summary>
        /// Gives the source diagram the target's default style and NAAL, plus a copy of its custom
        /// styles mapped through fgl. It saves the original values on state first, and the returned
        /// object, which ecqv disposes, wraps state.fgm.
        /// </summary>
        private IDisposable mcq0(SIDp.xID2 sourceDiagram)
        {
            var state = new ub();
            var objects = eVaz.mVap.lVD1<eI6b.FI6j>(eIpl.DiagramObjectExtensions.Descendants(sourceDiagram.DiagramObjects, true, true, true, true, false, false, null));
            state.repeaters = eVaz.mVap.qVk1<Repeater>(objects);
            state.sourceSheet = sourceDiagram.rFrX().StyleSheet;
            state.targetSheet = Diagram.rFrX().StyleSheet;
            state.originalDefaultStyle = state.sourceSheet.DefaultStyle;
            state.originalCustomStyles = state.sourceSheet.WAAM;
            state.originalIdToDuplicate = state.sourceSheet.NAAL;
            state.sourceSheet.DefaultStyle = state.targetSheet.DefaultStyle;
            state.sourceSheet.WAAM = eVaz.mVap.lVD1<UO8i.zO8b>(eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>(state.originalCustomStyles, state.fgl));
            state.sourceSheet.NAAL = state.targetSheet.NAAL;
            state.sourceSheet.KAOP();
            state.dict = new Dictionary<eI6b.FI6j, Guid>();

            // Each visible item whose style id passes eA1T has that id saved in state.dict before
            // its style is cleared, so state.fgm can find the id later.
            foreach (var item in eIpl.DiagramObjectExtensions.Visible(objects))
            {
                var styleId = item.MyStyle.cO8X();
                if (XA19.eA1s.eA1T(styleId))
                {
                    state.dict[item] = styleId.Value;
                    item.MyStyle.KFgr(null);
                }
            }

            sourceDiagram.VICs(new DArE.VArG(true));
            if (sourceDiagram.rFrX().kOCv())
            {
                foreach (var item in eIpl.DiagramObjectExtensions.Visible(objects))
                {
                    item.HLRc();
                }
            }

            return new YVS5.dVSP(new rVaK.dVau(state.fgm), null);
        }

        private global::Quaratia.Geometry.Vector2D KcqW(global::Quaratia.Geometry.Vector2D point)
        {
            return pcqX(point, out _);
        }

        /// <summary>
        /// Fixes one axis of point to ccjH(), picked by comparing how far ScjF() lies from wcYq on
        /// each axis. Example: ScjF()=(10,50), wcYq=(0,0) gives 10 &lt; 50, so lockX is true and X
        /// becomes ccjH().X. A tie fixes Y instead.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D pcqX(global::Quaratia.Geometry.Vector2D point, out bool lockX)
        {
            var current = ScjF();
            double deltaX = Math.Abs(current.X - wcYq.X);
            current = ScjF();
            if (deltaX < Math.Abs(current.Y - wcYq.Y))
            {
                lockX = true;
                return new global::Quaratia.Geometry.Vector2D(ccjH().X, point.Y);
            }

            lockX = false;
            return new global::Quaratia.Geometry.Vector2D(point.X, ccjH().Y);
        }

        internal global::Quaratia.Geometry.Vector2D FcTJ()
        {
            return DcYM;
        }

        internal global::Quaratia.Geometry.Vector2D BcTp()
        {
            return wcYq;
        }

        internal global::Quaratia.Geometry.Vector2D ocjx()
        {
            return VcYt;
        }

        private void acjr(global::Quaratia.Geometry.Vector2D value)
        {
            VcYt = value;
        }

        /// <summary>
        /// Called for each drag step. Holding Shift locks the axis, and snapping is on when bL27
        /// does not block it and at least one snap mode is enabled.
        /// </summary>
        private void fcqZ(xAkU.PAk1 dataObject, GeometryEditType editType = GeometryEditType.Drag)
        {
            KcLD();
            var bounds = JcT4();
            bool lockAxis = global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(B12G.C123.O127().UL2D());
            bool snapping = !B12G.C123.O127().bL27(B12G.C123.D1pg().CLJF())
                            && (SnapToGrid || SnapToGuides || SnapToObjects);

            if (snapping)
            {
                bool lockX = false;
                if (lockAxis)
                {
                    // Moves bounds by the same offset that locking applies to wcYq, so snapping
                    // starts from the locked position.
                    var locked = pcqX(wcYq, out lockX);
                    if (lockX)
                        bounds.X = bounds.X + (locked.X - wcYq.X);
                    else
                        bounds.Y = bounds.Y + (locked.Y - wcYq.Y);
                }

                var widget = dcjU() as Mcac.YcaN.bVGD;
                var position = widget == null
                    ? default(Position)
                    : (Position)global::Quaratia.Platform.PlatformEnumExtensions.m160(widget.Position);

                // The last two arguments choose the axes to snap: both when unlocked, only X after
                // lockX, only Y otherwise. Locking is applied again after snapping, so snapping
                // cannot move the point off the locked axis.
                JcYL = (wcYq + ycqO(bounds, position, dataObject, !lockAxis || lockX, !lockAxis || !lockX))
                    .Round(0, MidpointRounding.AwayFromZero);
                if (lockAxis) JcYL = KcqW(JcYL);
            }
            else
            {
                JcYL = wcYq.Round(0, MidpointRounding.AwayFromZero);
                if (lockAxis) JcYL = KcqW(JcYL);
                // Without snapping, TcqS clears the snap lists.
                TcqS();
            }

            var location = eAZd.PAZt.RASI(JcYL, dataObject);
            // kcL2 runs only when the location changes, before McYF is updated.
            if (McYF != location)
            {
                kcL2();
                McYF = location;
            }

            ucOd(new V15o.N15m<(global::Geometry.Rect, GeometryEditType)>((PcTP() + bcjC(), editType)));
        }

        /// <summary>
        /// Replaces Lc3q and Qc3L with new empty lists, with kcL2 before and scOu after.
        /// </summary>
        public void TcqS()
        {
            kcL2();
            Lc3q = new List<wyy6.eyyR.f1er>();
            Qc3L = new List<wyy6.eyyR.h1n8>();
            scOu();
        }

        /// <summary>
        /// Sets up drag state on the first call only; xcs5(true) makes later calls skip this block,
        /// and every call goes on to fcqZ.
        /// </summary>
        private void Ecqu(xAkU.PAk1 dataObject, k18N.u18g args)
        {
            if (!rcsP())
            {
                xcs5(true);
                if (args.Data.X1CW(lLQ0.ELQe.ULf1(65678)))
                {
                    ecqv(args.Data);
                }
            }

            fcqZ(dataObject);
        }

        /// <summary>
        /// Exceptions are logged and not passed to the caller; an exception before Ecql leaves KcYY
        /// undisposed.
        /// </summary>
        private void tcqK(SIDp.xID2 diagram, k18N.u18g args)
        {
            try
            {
                HciR.iOs5(false);
                if (lcsk())
                {
                    jcLf();
                    args.P18L(AxDragDropEffects.Move);
                    mcYX = null;
                }
                else if (rcsP())
                {
                    ycqj(diagram, null);
                    args.P18L(AxDragDropEffects.Copy);
                }

                Ecql();
            }
            catch (Exception ex)
            {
                global::Logging.Logger.cVzH(ex);
            }
        }

        /// <summary>
        /// Clears KcYY after disposing it, so a second call does nothing.
        /// </summary>
        private void Ecql()
        {
            var temp = KcYY;
            if (temp != null)
            {
                temp.Dispose();
            }
            KcYY = null;
        }

        private void tcqa(object sender, EventArgs e)
        {
            scqb((Mr2o.jr2h)sender);
        }

        /// <summary>
        /// The check of wr2D and the Finished subscription happen under a lock on the operation. If
        /// wr2D() is true, tcqa later calls scqb; otherwise scqb runs here and now.
        /// </summary>
        private void Vcqk(Mr2o.jr2h operation)
        {
            lock (operation)
            {
                if (operation.wr2D())
                    operation.Finished += tcqa;
                else
                    scqb(operation);
            }

            Ecql();
        }

        public bool McjN()
        {
            return ScYh;
        }

        private void qcjc(bool value)
        {
            ScYh = value;
        }

        public bool zcjI()
        {
            return tcYo;
        }

        private void jcjy(bool value)
        {
            tcYo = value;
        }

        private ecly.jclI dcjU()
        {
            return pcYn;
        }

        /// <summary>
        /// Before storing the new widget, writes a log line with the old and new values when
        /// WcL1(null) returns true.
        /// </summary>
        private void vcjO(ecly.jclI value)
        {
            if (WcL1(null))
            {
                global::Logging.Logger.zVzF(string.Format(lLQ0.ELQe.ULf1(195636), dcjU(), EVXj.StringExtensions.ToStringOrDefault(value)));
            }
            pcYn = value;
        }

        /// <summary>
        /// Does nothing unless TcbS() is true and the fgn predicate, which holds the given point,
        /// finds a panel diagram other than the current one. Switching happens inside the rcAk()
        /// scope.
        /// </summary>
        public void Rcq7(global::Quaratia.Geometry.Vector2D point)
        {
            var state = new uc();
            state.atMouseDownWorldPoint = point;
            if (!TcbS()) return;

            var targetDiagram = eVaz.mVap.vV7G<SyMy.ByMI>(zcbQ().PanelDiagrams, state.fgn);
            if (targetDiagram == null || zcbQ().CurrentPanelDiagram == targetDiagram) return;

            using (rcAk())
            {
                RcLH(targetDiagram, null);
            }
        }

        /// <summary>
        /// Returns true as soon as any Eci8 entry accepts the drawable; an empty Eci8 gives false.
        /// </summary>
        private bool bcqD(q1JU.P1J1 drawable, xAkU.PAk1 dataObject)
        {
            foreach (var item in Eci8)
                if (item.OLam(drawable, dataObject))
                    return true;
            return false;
        }

        /// <summary>
        /// Handles a press on the widget at ScjF(). With no widget, both pcYn and IcYW are cleared.
        /// When McjN() is true, an oVYz widget for which JLke() is true gives the editor qcXb() and
        /// ends here; pressing the widget already in IcYW returns JLke().
        /// </summary>
        private bool RcqC(q1JU.P1J1 args)
        {
            var widget = lcOK(ScjF()) as ecly.jclI;
            if (widget == null)
            {
                vcjO(null);
                IcYW = null;
                return false;
            }

            if (!Jc9d() && widget.JLkd()) return false;

            mcYX = null;
            if (McjN())
            {
                if (widget is sc0H.Yc09.oVYz)
                {
                    if (widget.JLke())
                    {
                        var editor = McTM() as vcX9.pcXs;
                        if (editor != null)
                        {
                            editor.qcXb();
                            return true;
                        }
                    }
                }
                else if (ReferenceEquals(widget, IcYW))
                {
                    return widget.JLke();
                }
            }

            vcjO(widget);
            ccYe = widget.OLkm();

            bool handled;
            // A left press is handled when FLae accepts the point or KLkQ() is not zero; otherwise
            // a right press is tried through ILa0.
            if (global::Quaratia.Platform.PlatformEnumExtensions.Left(args.J1JM()))
                handled = widget.FLae(ScjF()) || widget.KLkQ() != 0;
            else
                handled = false;

            if (!handled)
                handled = global::Quaratia.Platform.PlatformEnumExtensions.Right(args.J1JM()) && widget.ILa0(ScjF());

            // IcYW keeps this widget so that the next press on it goes through the ReferenceEquals
            // branch.
            IcYW = widget;
            return handled;
        }
    }
}
