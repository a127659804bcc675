/*
 * Drives the pointer interaction for the anchor points of a vector path (cWv) and for the handle
 * markers (CWt) drawn beside them. Scaled selects points through SyXE and drags every point in
 * SyXi().uyR8() by the same offset. HandlesButton is the click path: it picks points and then
 * consumes the LyXp flag that a drag sets. BCSX, FyXC and vyXb toggle a point between having no
 * handles and having handles derived from its neighbours. kyXo, wyX8 and LyXd are where handle
 * positions are written. CWt reads those handles back through the point it is built with.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace OSb
{
    public partial class VSR : fM3.UMV
    {
        public partial class cWv : SW9
        {
            public override void Scaled(double x, double y, global::Geometry.Vector2D point, Ix7j.jx7C view)
            {
                // byOR() runs on every drag step; its result only decides, together with gyvd(),
                // whether the setup block runs.
                bool pathSelected = SyXi().byOR();
                if (gyvd() || pathSelected)
                {
                    // The setup block adjusts the selection, records each moving point's Mm7B into
                    // NyXr as its start position, and sets LyXp. HandlesButton then ignores the
                    // next button event that ends this drag.
                    SyXE();
                    SyXi().syOa(view);
                    foreach (cWv item in SyXi().uyR8())
                    {
                        item.NyXr = item.pyXS.Mm7B;
                    }
                    LyXp = true;
                }
                global::Geometry.Vector2D f = new global::Geometry.Vector2D(x, y);
                // One offset from oyO3 is added for all points, so every moving point is placed
                // relative to the same pointer position and they keep their spacing.
                global::Quaratia.SizeD offset = SyXi().oyO3(view, f);
                foreach (cWv item2 in SyXi().uyR8())
                {
                    item2.zyXG(f + offset);
                    item2.Update();
                }
                // fyRR(false) runs inside the Edit.cvyZ scope for this document, once per drag
                // step and after all points have been placed.
                using (Edit.cvyZ(SyvF(), true))
                {
                    SyXi().fyRR(false);
                }
                Oyvo();
                base.Scaled(x, y, point);
            }

            /// <summary>
            /// Dragging an unselected point makes it the selection with flag false. Shift-dragging
            /// a selected point calls RyRy with true. A selected point dragged without Shift leaves
            /// the selection unchanged.
            /// </summary>
            private void SyXE()
            {
                if (!Selected)
                {
                    SyXi().RyRy(this, false);
                    return;
                }
                if (AppRuntime.AppHost.IsShiftKeyDown)
                {
                    SyXi().RyRy(this, true);
                }
            }

            public override void Moved(double dx, double dy)
            {
                // Clearing NyXr to NaN for every moving point discards the drag start positions
                // stored in Scaled.
                SyXi().ryRU.Reset();
                foreach (cWv item in SyXi().uyR8())
                {
                    item.NyXr = global::Geometry.Vector2D.NaN;
                }
                ECUl(true);
                base.Moved(dx, dy);
            }

            public override bool vCUg()
            {
                return true;
            }

            /// <summary>
            /// A right button, a hidden point or a pending LyXp refuses the event. In each of these
            /// cases LyXp is cleared, so only one event after a drag is consumed.
            /// </summary>
            public override bool HandlesButton(AxMouseButtons buttons = AxMouseButtons.Left)
            {
                if (G2e.a2K.Right(buttons) || !Visible || LyXp)
                {
                    LyXp = false;
                    return false;
                }
                KyXl();
                if (Selected)
                {
                    SyXi().cyOZ();
                }
                return true;
            }

            public override bool fCUq(global::Geometry.Vector2D point)
            {
                SyXi().eyxh = this;
                SyXi().yyRc.SetStyle(OSi.xSy.PyxB());
                return base.fCUq(point);
            }

            internal void tyXI(bool higherSegmentExists)
            {
                CxA6.lxAZ lxAZ2 = new CxA6.lxAZ(pyXS.Mm7B, pyXS.Gm7u, pyXS.ym7J, higherSegmentExists);
                ayX1(lxAZ2, IyXY);
            }

            /// <summary>
            /// Without Shift, the point becomes the selection (RyRy with false). With Shift, an
            /// unselected point is added (RyRy with true) and a selected one is deselected, which
            /// raises RaiseHotZonesChanged.
            /// </summary>
            private void KyXl()
            {
                if (!AppRuntime.AppHost.IsShiftKeyDown)
                {
                    SyXi().RyRy(this, false);
                    return;
                }
                if (!Selected)
                {
                    SyXi().RyRy(this, true);
                    return;
                }
                Selected = false;
                SyXi().Wyv3().RaiseHotZonesChanged();
            }

            /// <summary>
            /// Acts as a toggle. When pyXS.Rm7m() is true, both handles are cleared through TyXZ.
            /// Otherwise FyXC(3) derives handles from the neighbours. The handle change and
            /// fyRR(false) both run inside the Vyv9(true) scope.
            /// </summary>
            public override bool BCSX()
            {
                SyXi().byOR();
                using (Vyv9(true))
                {
                    if (pyXS.Rm7m())
                    {
                        TyXZ();
                    }
                    else
                    {
                        FyXC(3);
                    }
                    using (Edit.cvyZ(SyvF(), true))
                    {
                        SyXi().fyRR(false);
                    }
                }
                Update();
                return true;
            }

            /// <summary>
            /// Writes NaN into both handles. Render and vyXb treat NaN as a missing handle.
            /// </summary>
            internal bool TyXZ()
            {
                kyXo(global::Geometry.Vector2D.NaN, global::Geometry.Vector2D.NaN);
                return true;
            }

            /// <summary>
            /// With more than two points, handles come from vyXb using lyOj's anchor as previous
            /// and syOX's tyX9() as next. With exactly two points, they come from
            /// AddHandlesTwoPoints. With fewer than two points, changed stays false and nothing is
            /// written.
            /// </summary>
            internal bool FyXC(int pointType)
            {
                bool changed = false;
                CxA6.lxAZ lxAZ3 = CxA6.lxAZ.Im74;
                CxA6.lxAZ lxAZ4 = SyXi().lyOj(this).pyXS;
                if (Wgh.zgc.Count(SyXi().dyRb()) > 2)
                {
                    global::Geometry.Vector2D vxqL = SyXi().syOX(this).tyX9();
                    lxAZ3 = vyXb(pyXS, lxAZ4.Mm7B, vxqL, pointType, out changed);
                }
                else if (Wgh.zgc.Count(SyXi().dyRb()) == 2)
                {
                    lxAZ3 = VectorShape.AddHandlesTwoPoints(pyXS, lxAZ4);
                    lxAZ3.HigherSegmentExists = HigherSegmentExists;
                    changed = lxAZ3 != pyXS;
                }
                if (!changed)
                {
                    return false;
                }
                kyXo(lxAZ3.ym7J, lxAZ3.Gm7u);
                return changed;
            }

            /// <summary>
            /// When exactly one handle is missing, it is mirrored through the anchor. For example,
            /// Mm7B (10,10) and Gm7u (14,10) give ym7J (6,10). Only when both or neither handle is
            /// missing does pointType choose the shape.
            /// </summary>
            private static CxA6.lxAZ vyXb(CxA6.lxAZ point, global::Geometry.Vector2D previous, global::Geometry.Vector2D next, int pointType, out bool changed)
            {
                bool firstMissing = point.ym7J.HasNaN();
                bool secondMissing = point.Gm7u.HasNaN();
                if (firstMissing && !secondMissing)
                {
                    point.ym7J = point.Mm7B * 2.0 - point.Gm7u;
                    changed = true;
                    return point;
                }
                if (!firstMissing && secondMissing)
                {
                    point.Gm7u = point.Mm7B * 2.0 - point.ym7J;
                    changed = true;
                    return point;
                }
                global::Geometry.Vector2D first;
                global::Geometry.Vector2D second;
                if (pointType == 1)
                {
                    // The sign of the ^ product of the offsets to previous and next picks the
                    // side. The two VyXD calls receive opposite flip values, so the handles bend
                    // to opposite sides.
                    bool turnsRight = (previous - point.Mm7B ^ next - point.Mm7B) < 0.0;
                    second = VyXD(point, next, turnsRight);
                    first = VyXD(point, previous, !turnsRight);
                }
                else
                {
                    global::Geometry.Vector2D toFirst;
                    global::Geometry.Vector2D toSecond;
                    LxAn.xxAf.GmnZ(point.Mm7B, previous, next, out toFirst, out toSecond);
                    if (pointType == 3)
                    {
                        first = point.Mm7B + toFirst;
                        second = point.Mm7B + toSecond;
                    }
                    else
                    {
                        // Scales both directions from GmnZ to one length, the root mean square of
                        // their lengths. For example, lengths 2 and 4 give num2 = 10, and both
                        // handles end up sqrt(10) ≈ 3.16 from the anchor.
                        double n = toFirst.LengthSquared();
                        double num = toSecond.LengthSquared();
                        double num2 = 0.5 * (n + num);
                        double num3 = Math.Sqrt(num2 / n);
                        double num4 = Math.Sqrt(num2 / num);
                        first = point.Mm7B + toFirst * num3;
                        second = point.Mm7B + toSecond * num4;
                    }
                }
                changed = point.ym7J != first || point.Gm7u != second;
                return new CxA6.lxAZ(point.Mm7B, first, second, point.HigherSegmentExists);
            }

            /// <summary>
            /// Finds the midpoint between the anchor and target, then turns the midpoint-to-target
            /// vector perpendicular. For example, anchor (0,0) and target (4,0) give midpoint (2,0)
            /// and e = (2,±2), with the sign set by flip. The anchor, e and 0.56 are passed to
            /// hmr4.
            /// </summary>
            private static global::Geometry.Vector2D VyXD(CxA6.lxAZ point, global::Geometry.Vector2D target, bool flip)
            {
                global::Geometry.Vector2D vxqL = (point.Mm7B + target) * 0.5;
                global::Geometry.Vector2D vxqL2 = target - vxqL;
                global::Geometry.Vector2D e = vxqL2.Perpendicular(!flip) + vxqL;
                return exQj.dxQC.hmr4(point.Mm7B, e, 0.56);
            }

            /// <summary>
            /// A handle within Manhattan distance 10 of tyX9() clears both handles. The negated
            /// test also clears them when that distance is NaN. For example, offset (3,4) sums to 7
            /// and clears, while (8,5) sums to 13 and is kept. With mirror set, that offset also
            /// places the first handle at tyX9() minus (8,5).
            /// </summary>
            internal void ryX7(global::Geometry.Vector2D handle, bool mirror)
            {
                global::Geometry.Vector2D vxqL = handle - tyX9();
                if (!(vxqL.ManhattanLength() > 10.0))
                {
                    TyXZ();
                    return;
                }
                if (mirror)
                {
                    wyX8(tyX9() - vxqL);
                }
                LyXd(handle);
                HyXX = handle;
            }

            internal void kyXo(global::Geometry.Vector2D firstHandle, global::Geometry.Vector2D secondHandle)
            {
                wyX8(firstHandle);
                LyXd(secondHandle);
            }

            /// <summary>
            /// Assigns and refreshes uyXU only when the value differs, so repeated writes of the
            /// same handle skip the Update.
            /// </summary>
            internal void wyX8(global::Geometry.Vector2D handle)
            {
                if (handle != pyXS.ym7J)
                {
                    pyXS.ym7J = handle;
                    uyXU.Update();
                }
            }

            internal void LyXd(global::Geometry.Vector2D handle)
            {
                if (handle != pyXS.Gm7u)
                {
                    pyXS.Gm7u = handle;
                    DyXn.Update();
                }
            }

            /// <summary>
            /// While HyXX holds NaN, only the point marker is drawn. Otherwise a line is drawn
            /// through CWt.uyXj from Location to HyXX plus pyve(), both converted by emru.
            /// </summary>
            public override void Render(Ix7j.jx7C view)
            {
                if (HyXX.HasNaN())
                {
                    exQj.dxQC.hmrE(view, GetDeviceRect(view), false, Selected);
                    return;
                }
                CWt.uyXj(view, exQj.dxQC.emru(Location, view), exQj.dxQC.emru(HyXX + pyve(), view));
            }
        }

        internal partial class CWt : SW9
        {
            private readonly cWv WyA0;

            private readonly bool eyAv;

            private bool AyAs;

            private bool SyAm = false;

            internal static CWt PyA9;

            private CxA6.lxAZ ayXL()
            {
                return WyA0.pyXS;
            }

            /// <summary>
            /// Chooses Gm7u for a second-handle marker and ym7J otherwise, shifted by pyve(). The
            /// position is read live from the point on every access.
            /// </summary>
            public global::Geometry.Vector2D Location
            { 
                get
                {
                    if (VyAt())
                    {
                        return ayXL().Gm7u + pyve();
                    }
                    return ayXL().ym7J + pyve();
                }
            }

            private bool VyAt()
            {
                return eyAv;
            }

            /// <summary>
            /// isSecondHandle is fixed for the marker's lifetime and decides which handle it reads.
            /// The marker is given order 256 and free movement.
            /// </summary>
            public CWt(VSR owner, cWv point, bool isSecondHandle)
                : base(owner)
            {
                WyA0 = point;
                eyAv = isSecondHandle;
                SetStyle(OSi.xSy.tyxR());
                SetOrder(256);
                SetMovementFreedom(MovementFreedom.All);
            }

            public override int GetPriority()
            {
                return 2;
            }

            public override bool WCUw()
            {
                return true;
            }

            protected override ScalingMode GetScalingMode()
            {
                return ScalingMode.FixedSize | ScalingMode.FixedCenter;
            }

            /// <summary>
            /// The marker is offered only when the base check passes, the diagram context is in Pen
            /// mode, and iyXA agrees.
            /// </summary>
            public override bool SCUa()
            {
                if (!base.SCUa())
                {
                    return false;
                }
                if (!jSk.DiagramModeExtMethods.Pen(GetContext()))
                {
                    return false;
                }
                return iyXA();
            }

            private bool iyXA()
            {
                if (WyA0.Hidden)
                {
                    return false;
                }
                // A second-handle marker pairs its point with syOX. Its segment's
                // HigherSegmentExists flag is read from the point itself. A first-handle marker
                // pairs with lyOj and reads the flag from that neighbour.
                cWv cWv3 = (VyAt() ? SyXi().syOX(WyA0) : SyXi().lyOj(WyA0));
                cWv segmentOwner = (VyAt() ? WyA0 : cWv3);
                if (!segmentOwner.pyXS.HigherSegmentExists)
                {
                    return false;
                }
                // Once that segment exists, the marker is shown if either its own point or the
                // paired point reports ByX5().
                if (WyA0.ByX5())
                {
                    return true;
                }
                return cWv3.ByX5();
            }
        }
    }
}
