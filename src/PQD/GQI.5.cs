/*
 * Provides editor handles for the connector points of a shape. U8U turns a click on a vector
 * shape's outline into a new connector point and then selects the matching handle. Each d8H handle
 * is bound to one connector point by Id: it draws itself, reacts to hover, press and click, and
 * drags, nudges or deletes the selected points. During a drag, kOqe.YOYI is created on the first
 * step and cleared in Moved. a86 mirrors added items in a list and refreshes when its connector's
 * data changes.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;

namespace PQD {
    public partial class GQI : E0G.Q0q {
        public partial class U8U : BQY.HQi {
            /// <summary>
            /// ClosestPath returns a point that the code offsets by shape.Location, so it is
            /// treated as shape-relative. If wOXI still reports Kcjm() after this, the base handler
            /// runs. Otherwise a point is added at wOXI and its handle is selected.
            /// </summary>
            public override bool MFjQ(AxMouseButtons button = AxMouseButtons.Left) {
                VectorShape shape = NOgC() as VectorShape;
                if (shape != null) {
                    irxv.srxh closest = shape.ClosestPath(wOXI, Editor.xGCy());
                    if (!closest.Kcjm()) {
                        wOXI = closest + shape.Location;
                    }
                }
                if (wOXI.Kcjm()) {
                    return base.MFjQ(button);
                }
                Guid id;
                // igr8 runs inside the jOgN(true) scope and returns the new point's Guid through
                // id.
                using (jOgN(true)) {
                    NOgC().igr8(wOXI, out id);
                }
                // The new point's handle is looked up only after igr8, because id is assigned
                // there.
                kOqe.NOqy();
                kOqe.nOq4(FHt.jHD.i2e2<GQI.d8H>(kOqe.POqp(), zone => zone.Id == id), false, false, false);
                return true;
            }

            /// <summary>
            /// Draws nothing.
            /// </summary>
            public override void Render(lrbk.FrbA graphics) {
            }
        }

        /// <summary>
        /// One handle per connector point. Update binds it to an Id and a ConnectorPoint, and CFjV
        /// keeps it valid only while that Id is still a key of the shape's ConnectorPoints.
        /// </summary>
        public class d8H : BQY.HQi {
            private Guid id;

            private ConnectorPoint connectorPoint;

            private bool hovered;

            private bool selected;

            internal Guid Id {
                get {
                    return id;
                }
                set {
                    id = value;
                }
            }

            private ConnectorPoint Point {
                get {
                    return connectorPoint;
                }
                set {
                    connectorPoint = value;
                }
            }

            internal bool Selected {
                get {
                    return selected;
                }
                set {
                    // gF8K runs only when the value actually changes, so setting the same value
                    // twice does nothing.
                    if (selected != value) {
                        selected = value;
                        gF8K();
                    }
                }
            }

            public d8H(FRF.sR1 shape, GQI owner) : base(shape, owner) {
                vOSX(1296);
            }

            protected override ScalingMode qFj3() {
                return ScalingMode.FixedSize | ScalingMode.FixedCenter;
            }

            public override int qFjB() {
                return 2;
            }

            /// <summary>
            /// The object is bound before Id and Point, and the parameterless Update runs last, so
            /// the refresh sees the new values.
            /// </summary>
            public void Update(FRF.sR1 obj, KeyValuePair<Guid, ConnectorPoint> point) {
                vOg8(obj);
                Id = point.Key;
                Point = point.Value;
                Update();
            }

            public override bool CFjV() {
                // An empty Guid means the handle was never bound, and the dictionary is not
                // consulted.
                if (!(Id != Guid.Empty)) {
                    return false;
                }
                return NOgC().ConnectorPoints.ContainsKey(Id);
            }

            protected override void RFjx() {
                // In EditConnectorPoints mode the handle can move in all directions. Otherwise it
                // is fixed and kFjH gets null. In both cases it is placed at ngjr(Id) with
                // HandleSize.
                if (q0Y.U0i.EditConnectorPoints(HOSa())) {
                    SF8B(MovementFreedom.All);
                    qFj5(M0m.A0p.yORm());
                    kFjH(LQ5.rQF.wOeK);
                }
                else {
                    SF8B(MovementFreedom.None);
                    qFj5(o0H.D0U.jOiH());
                    kFjH(null);
                }
                LOSZ(EOg0(NOgC().ngjr(Id), HandleSize));
            }

            private double HandleSize {
                get {
                    DrxM.prxs bounds = NOgC().SizingRect.BoundingRect;
                    // Uses the shorter side minus 2, times Editor.xGCy(), clamped to 11 to 19. For
                    // example, a 100x50 shape at factor 0.3 gives 48 * 0.3 = 14.4, and at factor
                    // 0.2 gives 9.6, which becomes 11.
                    return global::MathUtilities.MathExtensions.Clamp((Math.Min(bounds.Width, bounds.Height) - 2d) * Editor.xGCy(), 11d, 19d);
                }
            }

            public override bool fF8Y() {
                // In Connector mode the shape and Id are published on hover. qF8v clears them with
                // null and Guid.Empty.
                if (q0Y.U0i.Connector(HOSa())) {
                    nOFO().aO3w().OOSJ.LO3q(NOgC());
                    nOFO().aO3w().OOSJ.yO3c(Id);
                }
                hovered = true;
                gF8K();
                return base.fF8Y();
            }

            public override bool qF8v() {
                if (q0Y.U0i.Connector(HOSa())) {
                    nOFO().aO3w().OOSJ.LO3q(null);
                    nOFO().aO3w().OOSJ.yO3c(Guid.Empty);
                }
                hovered = false;
                gF8K();
                return base.qF8v();
            }

            /// <summary>
            /// Always returns true. In Connector mode it passes the shape, Id and a zero offset to
            /// OOSJ; otherwise it passes this handle to nOq4.
            /// </summary>
            public override bool qFjv(irxv.srxh location) {
                if (q0Y.U0i.Connector(HOSa())) {
                    nOFO().aO3w().OOSJ.IOi0(NOgC());
                    nOFO().aO3w().OOSJ.TOit(Id);
                    nOFO().aO3w().OOSJ.FOiP(new irxv.srxh(0.0, 0.0));
                }
                else {
                    kOqe.nOq4(this, B7o.O78.cqyg(), false, false);
                }
                return true;
            }

            /// <summary>
            /// Hidden handles ignore the call and return false.
            /// </summary>
            public override bool BFjr(irxv.srxh location) {
                if (!Visible) {
                    return false;
                }
                kOqe.nOq4(this, B7o.O78.cqyg(), true, false);
                return true;
            }

            public override bool EFjN() {
                if (q0Y.U0i.Connector(HOSa())) {
                    nOFO().aO3w().OOSJ.uO3j(NOgC());
                    nOFO().aO3w().OOSJ.xO3O(Id);
                }
                // Always returns false, even after notifying OOSJ in Connector mode.
                return false;
            }

            public override bool MFjQ(AxMouseButtons button = AxMouseButtons.Left) {
                if (!Visible) {
                    return false;
                }
                // A right click passes true to nOq4 and returns false. A left click returns true
                // unless the editor is in Connector mode.
                kOqe.nOq4(this, B7o.O78.cqyg(), l50.i5Q.Right(button), true);
                if (l50.i5Q.Right(button)) {
                    return false;
                }
                return !q0Y.U0i.Connector(HOSa());
            }

            public override bool CF83() {
                return true;
            }

            public ConnPointEdit Edit {
                get {
                    return (ConnPointEdit)nOFO().aOFG;
                }
            }

            public override CL3.EditBase aFjX() {
                // Gathers the selected point Ids into a set and keeps diagram connectors attached
                // to this shape at one of them, at either end. The Edit property later casts
                // nOFO().aOFG to ConnPointEdit, so it depends on the object returned here.
                BGc.IGt<Guid> points = FHt.jHD.I2eH<Guid>(kOqe.cOq0());
                IEnumerable<Connector> connectors = FHt.jHD.G2Em<Connector>(
                    FHt.jHD.S2Eh<Connector>(kOqe.Diagram.DiagramObjects),
                    conn => (conn.StartObj == NOgC() && points.Contains(conn.StartConnectorName))
                        || (conn.EndObj == NOgC() && points.Contains(conn.EndConnectorName)));
                kOqe.rOYE.Add(kOqe.KOqb());
                return new ConnPointEdit(NOgC(), connectors);
            }

            public override void EFjY(double offsetX, double offsetY, irxv.srxh location, lrbk.FrbA context) {
                // YOYI is created only when VOgb() holds, and it is reused for later steps until
                // Moved clears it.
                if (VOgb()) {
                    kOqe.YOYI = new tIn.DIx(NOgC(), kOqe.cOq0());
                }
                location = location - SOqj();
                VectorShape vectorShape = NOgC() as VectorShape;
                double dx = 0.0;
                double dy = 0.0;
                bool snapped = false;
                irxv.srxh target = irxv.srxh.BcjK;
                if (vectorShape != null) {
                    target = vectorShape.ClosestPath(location, Editor.xGCy());
                    if (!target.Kcjm()) {
                        target = target + vectorShape.Location;
                        // Snaps when pnXl accepts location and target with 5.0. The delta is then
                        // the exact gap: location (10,10) with target (12,9) gives dx 2 and dy -1.
                        if (lrVk.hrVA.pnXl(location, target, 5.0)) {
                            dx = target.X - location.X;
                            dy = target.Y - location.Y;
                            snapped = true;
                        }
                    }
                }
                // Without a snap, YOYI supplies the offset, and the incoming offsets are added to
                // it.
                if (!snapped) {
                    xrnm.wrnp offset = kOqe.YOYI.LgSo(location, NOgC().Location, context, false);
                    dx = offset.Width + offsetX;
                    dy = offset.Height + offsetY;
                    target = location + offset;
                }
                // Moves every selected point to target, refreshes Edit, then lets the base apply
                // dx and dy.
                NOgC().IgrN(kOqe.cOq0(), target, Id);
                Edit.hqGF();
                base.EFjY(dx, dy, location);
            }

            public override void Moved(double dx, double dy) {
                uFjy(true);
                // Clearing YOYI makes the next drag build a new one on its first step.
                kOqe.YOYI = null;
                base.Moved(dx, dy);
            }

            public void HOXE(Direction direction, bool large) {
                // A large step multiplies the direction's unit step by 10. The step is applied to
                // every selected point at once.
                irxv.srxh step = irxv.srxh.ycjP[direction];
                if (large) {
                    step = step * 10.0;
                }
                using (jOgN(true)) {
                    NOgC().ugr0(kOqe.cOq0(), step);
                }
            }

            public void cOXe() {
                // The selected points are removed inside the jOgN scope, and YgrV runs only after
                // that scope ends.
                using (jOgN(true)) {
                    NOgC().hgrC(kOqe.cOq0());
                }
                NOgC().YgrV(false, null);
            }

            public override void Render(lrbk.FrbA graphics) {
                DrxM.prxs bounds = oOSw(graphics);
                using (lrVk.hrVA.vnvN(graphics, default(irxv.srxh))) {
                    // In edit mode only snXa draws, and the early return still disposes the using
                    // scope.
                    if (q0Y.U0i.EditConnectorPoints(HOSa())) {
                        lrVk.hrVA.snXa(graphics, bounds, false, Selected);
                        return;
                    }
                    // The rectangle shrinks by 4, gets a 2.0-wide outline when hovered, then
                    // shrinks by 2 more before two 1.0-wide lines are drawn between its point
                    // pairs.
                    DrxM.prxs rect = bounds - 4.0;
                    if (hovered) {
                        graphics.uF54(hOX.TOf.Uqam().vq6y().cnQc(2.0), rect + xrnm.wrnp.qcIZ);
                    }
                    rect = rect - 2.0;
                    graphics.dF52(hOX.TOf.Uqam().Qq6S().cnQc(1.0), rect.OFWM(), rect.YFWe());
                    graphics.dF52(hOX.TOf.Uqam().Qq6S().cnQc(1.0), rect.GFWh(), rect.lFWF());
                }
            }
        }

        public partial class a86 : LQX.cQf {
            internal readonly Connector connector;

            /// <summary>
            /// Each item passed to AddItem is given to hOgf().dO3m and also kept here.
            /// </summary>
            private readonly List<GQI.s8G> items;

            public void YOXA() {
                Update();
            }

            private void OnConnectorChanged(object sender, C5a.j5B<object> e) {
                Update();
            }

            private void AddItem(GQI.s8G item) {
                hOgf().dO3m(item);
                items.Add(item);
            }

            public override void Clear() {
                base.Clear();
                // Detaching the handler stops connector DataChanged events from calling Update
                // after clearing.
                connector.DataChanged -= OnConnectorChanged;
            }
        }
    }
}
