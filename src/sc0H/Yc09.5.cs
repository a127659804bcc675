/*
 * Defines a draggable handle tied to one node of a vector shape, standing for either the node's
 * outgoing or incoming control point depending on the flag given at construction. The handle's
 * position is read from the node's matching point plus the offset from Ncdj(). It counts as
 * applicable only when the node is not hidden, the relevant segment exists and either adjoining
 * node reports FV3i. Dragging turns the pointer back into node space, may snap it, and hands it to
 * FcWm inside an edit scope. A press followed by a release selects the handle, and drawing joins
 * the node to the handle with a line.
 */
namespace sc0H
{
    public partial class Yc09 : dctP.uct6
    {
        internal partial class hV3Q : Yc09.VVYP
        {
            public hV3Q(Yc09 owner, Yc09.PV3x node, bool outHandle) : base(owner)
            {
                MV3K = node;
                oV3l = outHandle;
                qLaz(vcX9.pcXs.UcXm());
                LclB(256);
                dLkf(Quaratia.Platform.MovementFreedom.All);
            }

            public global::Quaratia.Geometry.Vector2D Location
            {
                get
                {
                    // An out handle reads PABU and an in handle reads HAB1; adding Ncdj() gives
                    // the handle location, and VLan subtracts the same offset to go back.
                    global::Quaratia.Geometry.Vector2D point = IsOutHandle ? mV3n().PABU : mV3n().HAB1;
                    return point + Ncdj();
                }
            }

            private bool IsOutHandle
            {
                get { return oV3l; }
            }

            public override int tLaQ()
            {
                return 2;
            }

            public override bool wLaf()
            {
                return true;
            }

            protected override Quaratia.Platform.ScalingMode gLav()
            {
                return Quaratia.Platform.ScalingMode.FixedSize | Quaratia.Platform.ScalingMode.FixedCenter;
            }

            public override bool kLap()
            {
                return base.kLap() && Bcum.mcud.mcuo(Pcl9()) && IsHandleApplicable();
            }

            private bool IsHandleApplicable()
            {
                if (MV3K.Hidden)
                    return false;
                // For an out handle the neighbour comes from dcWy and the segment is read from
                // this node; for an in handle the neighbour comes from GcWU and the segment is
                // read from that neighbour.
                Yc09.PV3x neighbour = IsOutHandle ? FVY4().dcWy(MV3K) : FVY4().GcWU(MV3K);
                Yc09.PV3x segmentNode = IsOutHandle ? MV3K : neighbour;
                if (!segmentNode.dV3G.HigherSegmentExists)
                    return false;
                // Either end reporting FV3i is enough to keep the handle.
                return MV3K.FV3i() || neighbour.FV3i();
            }

            internal bool Selected
            {
                get
                {
                    return tV3a;
                }
                set
                {
                    // Work is done only when the value actually changes; assigning the current
                    // value again does nothing.
                    if (!tV3a && value)
                    {
                        FVY4().ocWA();
                        // The node is set selected before tV3a and cleared after it, so both
                        // branches of the node's setter run while this handle ends up holding the
                        // selection.
                        MV3K.Selected = true;
                        tV3a = value;
                        MV3K.Selected = false;
                    }
                    else if (tV3a && !value)
                    {
                        tV3a = value;
                        // The node is refreshed once the handle has lost its selection.
                        MV3K.Update();
                    }
                }
            }

            protected override void oLa2()
            {
                global::Quaratia.Geometry.Vector2D location = Location;
                // A NaN location leaves the bounds unchanged.
                if (!location.HasNaN)
                    jclM(new global::Geometry.Rect(Location, global::Geometry.Size2D.Zero) + 3d);
            }

            public Quaratia.DocumentModel.Objects.VectorShapeEdit Edit
            {
                get
                {
                    return (Quaratia.DocumentModel.Objects.VectorShapeEdit)(object)ycus().Dcuq;
                }
            }

            public override R1w1.D1wy ALkN()
            {
                return new Quaratia.DocumentModel.Objects.VectorShapeEdit((eI6b.FI6j)Shape);
            }

            public override void VLan(double horizontal, double vertical, global::Quaratia.Geometry.Vector2D position, xAkU.PAk1 context)
            {
                global::Quaratia.Geometry.Vector2D point = position - Ncdj();
                bool snapping = FVY4().pc0t();
                // When wcdA() or snapping holds, vc0h gets the point and the handle is selected
                // before the move is applied.
                if (wcdA() | snapping)
                {
                    FVY4().vc0h(point);
                    Selected = true;
                }
                // ac0f may change the point in place, and it runs only when kc0k returns true for
                // the node's LV3s() value.
                if (Yc09.kc0k(ref point, MV3K.LV3s(), true))
                    FVY4().ac0f(ref point, FVY4().mcXN, context);
                // Holding Control, or the Mac control keys, sets the constrained flag passed to
                // FcWm.
                bool constrained = global::Quaratia.Constants.AxKeysExtensions.HasControlKey(B12G.C123.O127().UL2D()) || global::Quaratia.Constants.AxKeysExtensions.HasMacControlKeys(B12G.C123.O127().UL2D());
                FVY4().FcWm(MV3K, point, IsOutHandle, constrained, B12G.C123.C1p1());
                // CcWt(false) runs inside the scope returned by a1oB, which is disposed as soon as
                // it returns.
                using (Edit.a1oB(HcdF(), true))
                {
                    FVY4().CcWt(false);
                }
                base.VLan(horizontal, vertical, position);
            }

            public override bool FLae(global::Quaratia.Geometry.Vector2D position)
            {
                if (Visible)
                {
                    // The press only records that a click began; the selection change waits for
                    // oLaZ.
                    CV3k = true;
                    return true;
                }
                return false;
            }

            public override bool oLaZ()
            {
                if (Visible)
                {
                    // After a press this selects the handle. CV3k is then reset, so a release with
                    // no press before it sets Selected to false.
                    Selected = CV3k;
                    CV3k = false;
                    return true;
                }
                return false;
            }

            public override void Moved(double dx, double dy)
            {
                // kLkc(true) and vc0Q() run before the base move is applied.
                kLkc(true);
                FVY4().vc0Q();
                base.Moved(dx, dy);
            }

            public override void KLZy(xAkU.PAk1 context)
            {
                global::Quaratia.Geometry.Vector2D location = Location;
                if (location.HasNaN)
                    return;
                global::Geometry.Rect bounds = CclF(context);
                // The line runs from the node's location, converted by RASI, to the center of the
                // handle's bounds, and the marker is drawn after it so it sits on top.
                DrawHandleLine(context, eAZd.PAZt.RASI(MV3K.Location, context), bounds.Center);
                eAZd.PAZt.sASb(context, bounds, false, Selected, false);
            }

            internal static void DrawHandleLine(object context, global::Quaratia.Geometry.Vector2D from, global::Quaratia.Geometry.Vector2D to)
            {
                using (eAZd.PAZt.MAZh(context, default(global::Quaratia.Geometry.Vector2D)))
                {
                    ((xAkU.PAk1)context).GFgX(new AxShape.AxLinePen(KABK.fABu.uAGM(), 1d), from, to);
                }
            }
        }
    }
}
