/*
 * Drives mouse and drag-and-drop movement of diagram objects in this grid definition. Drag-over
 * events prepare the drag bounds and a preview from the dragged data, and every drag-over then
 * computes a rounded drag location that can be snapped and constrained to one axis before
 * publishing the moved bounds. Drops take one of two branches, chosen by AGbt() and TGNO(), and
 * report a Move or Copy effect; after a completed drop the preview held in ROj6 is released.
 * Mouse-down handling resolves the hit object, tracks it as the hover target and as the previous
 * hit rOjM, and decides whether it consumes the click, while CanStartMove records the candidate
 * object in COja. The fields mOj3 (current drag point), AOjF (resolved location) and dOjS carry
 * state between these steps.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        internal irxv.srxh DragStartLocation => mOji;

        internal irxv.srxh DragLocation => mOj3;

        internal irxv.srxh SnapOffset
        {
            get => aOjU;
            private set => aOjU = value;
        }

        public bool TrackHover { get; private set; }

        public bool IsDragActive
        {
            get => HOjo;
            private set => HOjo = value;
        }

        /// <summary>
        /// The setter logs the old and new target when PGX4(null) is true, then stores the value,
        /// so every assignment through the property passes that check.
        /// </summary>
        private s02.u0C HoverTarget
        {
            get => mOjP;
            set
            {
                if (PGX4(null))
                {
                    Rf4.Logger.Write(string.Format(fraD.xraI.qESJ(189486), HoverTarget, hUM.aUs.l2q0(value)));
                }
                mOjP = value;
            }
        }

        /// <summary>
        /// Sets the drag bounds QOjx and fOj9 in one of two ways. When AGbt() is true they come
        /// from the objects already being dragged; otherwise they come from a diagram carried in
        /// the drag data, and the preview ROj6 is built as well.
        /// </summary>
        private void PrepareDragFromData(b5T.p5v data)
        {
            if (AGbt())
            {
                if (cOjk)
                {
                    NOjz?.pqrs();
                }
                DrxM.prxs bounds = GetDraggedBounds();
                // Only the part of the dragged bounds inside uOjA goes into QOjx, so the two
                // bounds differ when objects extend past it; QOjx is then offset by EG8k() and
                // fOj9 by IG8s().
                DrxM.prxs visibleBounds = uOjA.Intersection(bounds);
                QOjx = visibleBounds - EG8k();
                fOj9 = bounds - IG8s();
                return;
            }

            bool isItemData = false;
            // The data may carry a diagram directly; otherwise the diagram is read from an item in
            // the data, and the item's type decides isItemData.
            mRL.NRt diagram = (mRL.NRt)data.Aquv(typeof(mRL.NRt));
            if (diagram == null)
            {
                E92.f9C itemData = (E92.f9C)data.Aquv(typeof(E92.f9C));
                isItemData = itemData is P9J.f9o;
                diagram = itemData.Diagram;
            }
            Quaratia.DocumentModel.Objects.RepeaterFunctions.SetShouldCache(diagram, true);
            // Preview and bounds are computed while the source diagram carries the target's
            // styles, and disposing the returned object at the end of the block runs the callback
            // bound to the saved originals.
            using (AdoptTargetStyles(diagram))
            {
                ROj6 = B7o.O78.jq5V().eF7n(diagram.t2zr(false, isItemData));
                // Item data uses a different bounds transformation chain than a whole diagram;
                // both drag bounds start out equal here.
                DrxM.prxs dragBounds = isItemData
                    ? diagram.Bounds.YFWe().qcjG().CcIg()
                    : diagram.Bounds.Jc7W();
                QOjx = dragBounds;
                fOj9 = dragBounds;
            }
        }

        private DrxM.prxs GetDraggedBounds()
        {
            // When HOjJ is set, the combined rectangle also covers objects of vO7r chosen by the
            // G2Em filter, joined to the placed ones by b2e3; otherwise only placed objects count.
            if (HOjJ)
            {
                IEnumerable<FRF.sR1> placed = CRj.LogicExtensions.Placed(vO7r);
                return CRj.LogicExtensions.CombinedSizingRect(FHt.jHD.b2e3<FRF.sR1>(placed, FHt.jHD.G2Em<FRF.sR1>(vO7r, sq.ezj.fdv)));
            }
            return CRj.LogicExtensions.CombinedSizingRect(CRj.LogicExtensions.Placed(vO7r));
        }

        private void SetDraggedObjectsFlag(bool value)
        {
            // The closure carries value into its fgq callback, which y21F receives together with
            // vO7r.
            ui closure = new ui();
            closure.val = value;
            FHt.jHD.y21F<FRF.sR1>(vO7r, closure.fgq);
        }

        /// <summary>
        /// Saves the source sheet's default style, custom styles and wnJQ in state, then points the
        /// sheet at the target's default style, the custom styles mapped through fgr, and the
        /// target's wnJQ.
        /// </summary>
        private IDisposable AdoptTargetStyles(mRL.NRt sourceDiagram)
        {
            uj state = new uj();
            List<FRF.sR1> objects = FHt.jHD.c2ed<FRF.sR1>(CRj.LogicExtensions.Flattened(sourceDiagram.DiagramObjects, true, true, true, true, false, false, null));
            state.repeaters = FHt.jHD.S2Eh<Quaratia.DocumentModel.Objects.Repeater>(objects);
            state.sourceSheet = sourceDiagram.pFVH().StyleSheet;
            state.targetSheet = Diagram.pFVH().StyleSheet;
            state.originalDefaultStyle = state.sourceSheet.DefaultStyle;
            state.originalCustomStyles = state.sourceSheet.JnJm;
            state.originalIdToDuplicate = state.sourceSheet.wnJQ;
            state.sourceSheet.DefaultStyle = state.targetSheet.DefaultStyle;
            state.sourceSheet.JnJm = FHt.jHD.c2ed<Err8.rrra>(FHt.jHD.Select<Err8.rrra, Err8.rrra>(state.originalCustomStyles, state.fgr));
            state.sourceSheet.wnJQ = state.targetSheet.wnJQ;
            state.sourceSheet.onJl();
            state.dict = new Dictionary<FRF.sR1, Guid>();
            // Each included object whose style yields an id accepted by Kn5y has that id recorded
            // in state.dict and its style reloaded through AfterLoad(null).
            foreach (FRF.sR1 obj in CRj.LogicExtensions.Included(objects))
            {
                Trex.GreV<Guid> styleId = obj.MyStyle.nncl();
                if (vrr2.wrrC.Kn5y(styleId))
                {
                    state.dict[obj] = styleId.Value;
                    obj.MyStyle.AfterLoad(null);
                }
            }
            sourceDiagram.I2tH(new mrrd.brr3(true));
            // Translate runs on the included objects only when the source sheet's On2s() returns
            // true.
            if (sourceDiagram.pFVH().On2s())
            {
                foreach (FRF.sR1 obj in CRj.LogicExtensions.Included(objects))
                {
                    obj.Translate();
                }
            }
            return new Disposal.DisposableAction(new gHU.FHJ(state.fgs), null);
        }

        private irxv.srxh ConstrainToAxis(irxv.srxh point)
        {
            return ConstrainToAxis(point, out bool _);
        }

        /// <summary>
        /// Compares the horizontal and vertical distances between EG8k() and mOj3. The axis with
        /// the larger distance keeps point's coordinate, and the other coordinate comes from
        /// IG8s(). Example: with EG8k()=(0,0) and mOj3=(3,10), deltaX is 3, which is less than 10,
        /// so verticalMove is true and the result is (IG8s().X, point.Y). Equal distances count as
        /// horizontal.
        /// </summary>
        private irxv.srxh ConstrainToAxis(irxv.srxh point, out bool verticalMove)
        {
            double deltaX = Math.Abs(EG8k().X - mOj3.X);
            if (deltaX < Math.Abs(EG8k().Y - mOj3.Y))
            {
                verticalMove = true;
                return new irxv.srxh(IG8s().X, point.Y);
            }
            verticalMove = false;
            return new irxv.srxh(point.X, IG8s().Y);
        }

        private void UpdateDragLocation(lrbk.FrbA args, GeometryEditType editType = GeometryEditType.Drag)
        {
            xGB2();
            DrxM.prxs bounds = lG8g();
            bool constrain = Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2());
            // Snapping is skipped when gFR4 returns true for yFAY()'s value or when all three snap
            // options are off. In that case the location is mOj3 rounded to whole units, with .5
            // rounded away from zero, and the snap state is reset.
            if (B7o.O78.jq5V().gFR4(B7o.O78.tqy7().yFAY()) || !(SnapToGrid || SnapToGuides || SnapToObjects))
            {
                AOjF = mOj3.kcrv(0, MidpointRounding.AwayFromZero);
                if (constrain)
                {
                    AOjF = ConstrainToAxis(AOjF);
                }
                ResetSnapping();
            }
            else
            {
                bool verticalMove = false;
                if (constrain)
                {
                    // Holding Shift shifts the bounds on the locked axis by the same amount
                    // ConstrainToAxis moves the point, so snapping is tested at the constrained
                    // position.
                    irxv.srxh locked = ConstrainToAxis(mOj3, out verticalMove);
                    if (verticalMove)
                    {
                        bounds.X = bounds.X + (locked.X - mOj3.X);
                    }
                    else
                    {
                        bounds.Y = bounds.Y + (locked.Y - mOj3.Y);
                    }
                }
                Position position = default;
                if ((object)HoverTarget is VBe.pBr.a82 anchor)
                {
                    position = (Position)l50.i5Q.PqRM(anchor.Position);
                }
                // The last two arguments enable snapping per axis. An unconstrained drag enables
                // both, a constrained vertical drag enables only the first, and a constrained
                // horizontal drag enables only the second.
                irxv.srxh snapped = mOj3 + DGv9(bounds, position, args, !constrain | verticalMove, !constrain || !verticalMove);
                AOjF = snapped.kcrv(0, MidpointRounding.AwayFromZero);
                if (constrain)
                {
                    // Constraining again after rounding keeps the snapped result on the locked
                    // axis.
                    AOjF = ConstrainToAxis(AOjF);
                }
            }
            irxv.srxh target = lrVk.hrVA.mnXs(AOjF, args);
            // zGB1 runs only when the mapped target differs from dOjS, before dOjS is replaced.
            if (dOjS != target)
            {
                zGB1();
                dOjS = target;
            }
            GGVb(new C5a.j5B<(DrxM.prxs, GeometryEditType)>((iG8O() + pGtr(), editType)));
        }

        public void ResetSnapping()
        {
            // Replaces iO7F and xO7S with new empty lists rather than clearing the existing ones,
            // between zGB1 and pGDq.
            zGB1();
            iO7F = new List<r9L.u9t.E1z>();
            xO7S = new List<r9L.u9t.u1l>();
            pGDq();
        }

        /// <summary>
        /// Setup runs only while TGNO() is false. CGN2(true) is called even when the data lacks the
        /// expected format, in which case no bounds or preview are prepared, but the location
        /// update still runs.
        /// </summary>
        private void OnDragOver(lrbk.FrbA args, G7N.I7e dragArgs)
        {
            if (!TGNO())
            {
                CGN2(true);
                if (dragArgs.Data.mqub(fraD.xraI.qESJ(66266)))
                {
                    PrepareDragFromData(dragArgs.Data);
                }
            }
            UpdateDragLocation(args, GeometryEditType.Drag);
        }

        private void OnDrop(mRL.NRt diagram, G7N.I7e dragArgs)
        {
            // Exceptions are logged and not rethrown; if one is thrown before DisposeDragPreview,
            // the preview remains in ROj6.
            try
            {
                aGzN.jYQP(false);
                if (AGbt())
                {
                    hGXv();
                    dragArgs.UqFf(AxDragDropEffects.Move);
                    COja = null;
                }
                else if (TGNO())
                {
                    YGvK(diagram, null);
                    dragArgs.UqFf(AxDragDropEffects.Copy);
                }
                DisposeDragPreview();
            }
            catch (Exception ex)
            {
                Rf4.Logger.LogException(ex);
            }
        }

        private void DisposeDragPreview()
        {
            // Clearing ROj6 after disposal lets this run repeatedly, and the null-conditional
            // skips disposal when no preview exists.
            ROj6?.Dispose();
            ROj6 = null;
        }

        private void OnOperationFinished(object sender, EventArgs e)
        {
            DGvf((cgi.ygX)sender);
        }

        private void CompleteAfterOperation(cgi.ygX operation)
        {
            // Locking the operation stops other code that locks it from acting between the bjDi()
            // check and the Finished subscription. When bjDi() is true, DGvf runs later from
            // OnOperationFinished; otherwise it runs immediately.
            lock (operation)
            {
                if (operation.bjDi())
                {
                    operation.Finished += OnOperationFinished;
                }
                else
                {
                    DGvf(operation);
                }
            }
            DisposeDragPreview();
        }

        private bool AnyControllerHandles(K7T.C7v e, lrbk.FrbA args)
        {
            // Returns at the first controller in TGzz whose eFjT accepts the event; an empty TGzz
            // gives false.
            foreach (E0G.Q0q controller in TGzz)
            {
                if (controller.eFjT(e, args))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A miss clears both HoverTarget and rOjM. With TrackHover set, an F81 hit whose CF83() is
        /// true is handed to an A0p handler from dGCA(). A repeat hit on the object in rOjM returns
        /// CF83() without updating any state.
        /// </summary>
        private bool HandleObjectMouseDown(K7T.C7v e)
        {
            s02.u0C hit = AGDY(EG8k()) as s02.u0C;
            if (hit == null)
            {
                HoverTarget = null;
                rOjM = null;
                return false;
            }
            if (!SGNW() && hit.xF80())
            {
                return false;
            }
            COja = null;
            if (TrackHover)
            {
                if (hit is Q0M.v0s.F81)
                {
                    if (hit.CF83())
                    {
                        M0m.A0p handler = (object)dGCA() as M0m.A0p;
                        if (handler != null)
                        {
                            handler.yORy();
                            return true;
                        }
                    }
                }
                else if (ReferenceEquals(hit, rOjM))
                {
                    return hit.CF83();
                }
            }
            HoverTarget = hit;
            AOjW = hit.gF8P();
            // The left button counts when qFjv accepts the point or MF8J() is nonzero; failing
            // that, the right button counts when BFjr accepts it. rOjM is updated in both cases.
            bool handled = l50.i5Q.Left(e.CqSd()) && (hit.qFjv(EG8k()) || hit.MF8J() != 0);
            if (!handled)
            {
                handled = l50.i5Q.Right(e.CqSd()) && hit.BFjr(EG8k());
            }
            rOjM = hit;
            return handled;
        }

        private bool CanStartMove(K7T.C7v e, lrbk.FrbA args)
        {
            if (!l50.i5Q.Left(e.CqSd()))
            {
                return false;
            }
            // COja is set on every left press, even when the object found is locked, in which case
            // false is returned.
            COja = RGXn(EG8k());
            if (COja != null)
            {
                return !COja.IsLocked;
            }
            return false;
        }
    }
}
