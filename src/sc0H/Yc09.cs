/*
 * Handles drawing a path made of PV3x vertices grouped into segments. Tc0S and Nc0a move the
 * pointer point into the offset frame of Fct4().HLkw(), optionally constrain it with kc0k, and
 * update the pending adjuster or the current vertex. Xc0l captures the current segment's start in
 * scXy, and Qc0Z draws a marker at that spot. Rc0R, Gc06, fc0P and Cc08 end the path through bc0J,
 * undoing it when it has fewer than two vertices. Shared state is rcXM (read by CcWS and stopping
 * most work), the cancel flag kcXU, scXy, ecX1 and icXA.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace sc0H
{
    public partial class Yc09 : dctP.uct6
    {
        public void Qc0Z(xAkU.PAk1 context)
        {
            if (CcWS())
            {
                return;
            }
            if (DcW0())
            {
                using (eAZd.PAZt.iAZm(context, Fct4().HLkw(), double.NaN, double.NaN))
                {
                    // Dividing by Editor.Zoom keeps the marker the same size on screen; at zoom 2
                    // the square is 7.5 units wide with a pen of 1.0.
                    double num = 1.0 / Editor.Zoom;
                    var markerBounds = scXy.zABy.SquareAt(15.0 * num, Quaratia.Platform.Position.Center);
                    AAfl.ShapePath markerBox = AAfl.ShapePath.CreateRoundedRectangle(markerBounds, default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox, 0.0);
                    context.nFgu(new AxShape.AxLinePen(KABK.fABu.nAwY(), 2.0 * num), markerBox);
                }
            }
        }

        /// <summary>
        /// kcXU is cleared here, so an earlier cancel stops forcing Gc06 to return true. When
        /// kc0k's constraint is off, ac0f adjusts the point instead, before Xc0l uses it.
        /// </summary>
        internal void Tc0S(global::Quaratia.Geometry.Vector2D point, xAkU.PAk1 context)
        {
            kcXU = false;
            point -= Fct4().HLkw();
            if (!kc0k(ref point, mcXN, false))
            {
                ac0f(ref point, mcXN, context);
            }
            Xc0l(point);
            CcWt(false);
        }

        internal void pc0u()
        {
            // Acts only when DcWD() yields exactly one item; zero or several leave everything
            // unchanged.
            if (eVaz.mVap.Count(DcWD()) != 1)
            {
                return;
            }
            Yc09.PV3x vertex = KcWP();
            // flag starts true for a vertex with no higher segment. Otherwise it becomes true only
            // if the vertex is first in its segment and the segment's last vertex has no higher
            // segment; in that case scWc also receives the segment.
            bool flag = !vertex.HigherSegmentExists;
            if (!flag)
            {
                List<Yc09.PV3x> segment = ocWr(vertex.xV3t);
                if (ReferenceEquals(vertex, segment[0]) && !eVaz.mVap.Last(segment).HigherSegmentExists)
                {
                    pc0t();
                    scWc(segment);
                    flag = true;
                }
            }
            if (flag)
            {
                pc0t();
                Fct4().rcS5().FcKC.IcXT();
                vc0h(vertex.Location);
            }
        }

        /// <summary>
        /// With resume, the given point and operation are kept. Otherwise the point is replaced by
        /// CcWv().zABy before the shared steps below.
        /// </summary>
        internal void xc0K(global::Quaratia.Geometry.Vector2D point, double value, bool resume, s1G4.ObjectsEditAction operation = null)
        {
            if (resume)
            {
                QcWJ.SetOverrideFill(global::QuaratiaRP.QMc4.iMcJ());
                lcXO = true;
                icXA = operation;
            }
            else
            {
                // With fewer than two vertices only the editors are refreshed; icXA is not
                // finished and no new VectorShapeEdit is installed.
                if (nc0D())
                {
                    Editor.UpdateEditors();
                }
                else
                {
                    OcWd(false);
                    AcWw();
                    s1G4.ObjectsEditAction previousOperation = icXA;
                    if (previousOperation != null)
                    {
                        previousOperation.n1G8();
                    }
                    mcdv.hcdf editor = Fct4();
                    Quaratia.DocumentModel.Objects.VectorShapeEdit edit = new Quaratia.DocumentModel.Objects.VectorShapeEdit(QcWJ);
                    edit.L1tP = false;
                    editor.Dcuq = edit;
                }
                CcWt(false);
                point = CcWv().zABy;
            }
            tc0p(true);
            WcWF(FcW4());
            dcWn(zAia.PathAdjuster.Empty);
            ec00(value);
            vc0h(point);
        }

        private void Xc0l(global::Quaratia.Geometry.Vector2D point)
        {
            scXy = zAia.PathAdjuster.Empty;
            global::Quaratia.Geometry.Vector2D lastPoint = global::Quaratia.Geometry.Vector2D.NaN;
            // For each vertex in the current segment FcW4(), the first one seen while scXy is
            // still reset supplies scXy and the last supplies lastPoint. Every one of them is
            // marked HigherSegmentExists.
            foreach (Yc09.PV3x vertex in kcWl())
            {
                if (vertex.xV3t == FcW4())
                {
                    if (scXy.vABN())
                    {
                        scXy = vertex.dV3G;
                    }
                    lastPoint = vertex.dV3G.Start;
                    vertex.dV3G.HigherSegmentExists = true;
                }
            }
            // ecX1 is the cAZP test of point against scXy.zABy with tolerance 15/Hctz(), the spot
            // Qc0Z marks; when it holds, the adjuster is cleared instead of following the point.
            ecX1 = eAZd.PAZt.cAZP(point, scXy.zABy, 15.0 / Hctz());
            if (ecX1)
            {
                dcWn(zAia.PathAdjuster.Empty);
                return;
            }
            dcWn(new zAia.PathAdjuster(point, false));
            // WcXV is only set, never cleared, here; a NaN lastPoint, meaning no vertex matched,
            // leaves it alone.
            if (!lastPoint.HasNaN)
            {
                if (lastPoint != point)
                {
                    WcXV = true;
                }
            }
        }

        /// <summary>
        /// Unlike Tc0S, a non-NaN mcXN overrides the anchor argument and kc0k runs with axisOnly,
        /// so only horizontal or vertical locking applies; the result moves KcWP() through qV3M.
        /// </summary>
        internal void Nc0a(global::Quaratia.Geometry.Vector2D point, global::Quaratia.Geometry.Vector2D anchor, xAkU.PAk1 context)
        {
            point -= Fct4().HLkw();
            if (!mcXN.HasNaN)
            {
                anchor = mcXN;
            }
            if (!kc0k(ref point, anchor, true))
            {
                ac0f(ref point, anchor, context);
            }
            KcWP().qV3M(point, !B12G.C123.C1p1());
            CcWt(false);
        }

        [SpecialName]
        internal static bool DcWX()
        {
            return B12G.C123.M1pI();
        }

        /// <summary>
        /// Returns false and leaves point untouched when DcWX() is off. Otherwise the larger of
        /// |dx| and |dy| is kept. The smaller becomes 0 if axisOnly is set or it is under half the
        /// larger; otherwise it takes the larger magnitude with its own sign, giving a 45-degree
        /// line. With anchor (0,0), point (3,10) becomes (0,10) and point (7,-10) becomes (10,-10).
        /// </summary>
        internal static bool kc0k(ref global::Quaratia.Geometry.Vector2D point, global::Quaratia.Geometry.Vector2D anchor, bool axisOnly)
        {
            if (!DcWX())
            {
                return false;
            }
            double y = point.Y - anchor.Y;
            double x = point.X - anchor.X;
            bool flag = x > 0.0;
            bool flag2 = y > 0.0;
            double num = flag ? x : (-x);
            double num2 = flag2 ? y : (-y);
            double offsetX;
            double offsetY;
            // Equal magnitudes take the else branch, so x is kept and y copies its magnitude
            // unless axisOnly is set.
            if (num < num2)
            {
                offsetY = y;
                if (axisOnly || num < num2 * 0.5)
                {
                    offsetX = 0.0;
                }
                else
                {
                    offsetX = flag ? num2 : (-num2);
                }
            }
            else
            {
                offsetX = x;
                if (axisOnly || num2 < num * 0.5)
                {
                    offsetY = 0.0;
                }
                else
                {
                    offsetY = flag2 ? num : (-num);
                }
            }
            point = anchor + new global::Quaratia.Geometry.Vector2D(offsetX, offsetY);
            return true;
        }

        internal bool ec07()
        {
            return !CcWv().vABN();
        }

        internal bool nc0D()
        {
            // Fewer than two vertices makes Rc0R undo the path and Gc06 return false.
            return eVaz.mVap.Count(kcWl()) < 2;
        }

        internal void qc0C(bool closed)
        {
            // HigherSegmentExists ends up true only when closed is requested and the last Xc0l set
            // ecX1.
            bc0J(!closed || !ecX1, FcW4());
            vc0Q();
        }

        /// <summary>
        /// cancel is stored in kcXU before the CcWS() check, so it is kept even when nothing else
        /// runs. An open adjuster is ended with qc0C(false), which leaves the segment's
        /// HigherSegmentExists false.
        /// </summary>
        public void Rc0R(bool cancel)
        {
            kcXU = cancel;
            if (CcWS())
            {
                return;
            }
            if (ec07())
            {
                qc0C(false);
            }
            // Only a non-cancel finish undoes a path of fewer than two vertices and sets CcWS()
            // through ccWu(true).
            if (!cancel)
            {
                if (nc0D())
                {
                    Editor.Client.Undo();
                }
                ccWu(true);
            }
        }

        /// <summary>
        /// Returns false in one case only: no cancel and no Ecdr(), ec07() true, and fewer than two
        /// vertices. With two or more vertices it first ends the path as cancelled.
        /// </summary>
        public bool Gc06()
        {
            if (kcXU || Ecdr())
            {
                return true;
            }
            if (!ec07())
            {
                return true;
            }
            if (nc0D())
            {
                return false;
            }
            Rc0R(true);
            return true;
        }

        internal void fc0P(bool closePath)
        {
            // Prefers the PV3x that WV7Y finds in GcWR(), else the first vertex of kcWl(); First
            // throws if kcWl() is empty.
            Yc09.PV3x vertex = eVaz.mVap.WV7Y<Yc09.PV3x>(GcWR()) ?? eVaz.mVap.First(kcWl());
            cc05();
            using (vertex.EVY5(true))
            {
                bc0J(closePath, vertex.xV3t);
            }
            if (closePath)
            {
                WcWF(vertex.xV3t);
                pc0u();
            }
        }

        private bool cc05()
        {
            // Calls IcXT only when the active tool is a vcX9.pcXs and CcWS() is false; the result
            // reports whether it ran, and fc0P ignores it.
            vcX9.pcXs tool = Editor.McTM() as vcX9.pcXs;
            Action action;
            if (tool == null)
            {
                action = null;
            }
            else
            {
                action = delegate
                {
                    tool.IcXT();
                };
            }
            Action action2 = action;
            if (action2 == null)
            {
                return false;
            }
            if (CcWS())
            {
                return false;
            }
            action2();
            return true;
        }

        [SpecialName]
        public bool CcWS()
        {
            return rcXM;
        }

        [SpecialName]
        public void ccWu(bool value)
        {
            // Setting the same value does nothing. Any change calls Editor.ecAl(), and switching
            // to true also calls aypQ on QcWJ when it is set.
            if (rcXM != value)
            {
                rcXM = value;
                if (rcXM)
                {
                    Quaratia.DocumentModel.Objects.VectorShape shape = QcWJ;
                    if (shape != null)
                    {
                        shape.aypQ();
                    }
                }
                Editor.ecAl();
            }
        }

        public void uc04()
        {
            ccWu(true);
            lcXO = false;
            tc0p(false);
        }

        public void Cc08()
        {
            Rc0R(false);
            // A finished shape with at least two vertices that passes wI8j, oypz, d1PB and kcXx
            // becomes a HorizontalLine. shapeAction is built before QcWJ's transform and rotation
            // are rewritten, and both actions go to ycM1 as one CompositeEdit.
            if (QcWJ.wI8j() != null && !nc0D() && QcWJ.oypz() && global::Quaratia.Platform.PlatformEnumExtensions.d1PB(QcWJ.Shape) && kcXx)
            {
                B1hG.Y1h3 shapeAction = new B1hG.Y1h3(eVaz.mVap.yVDZ<Quaratia.DocumentModel.Objects.VectorShape>(QcWJ));
                FA45.EA4P transform = QcWJ.uyzx();
                QcWJ.xI6J(transform.mFcV(), true);
                QcWJ.hI6p(transform.Rotation, transform.Rotation);
                R1w1.D1wy lineAction = Quaratia.DocumentModel.Objects.VectorShapeEdit.hypV(QcWJ, Quaratia.Platform.Shape.HorizontalLine, false);
                Editor.ycM1(new v1Gq.CompositeEdit(new R1w1.D1wy[] { shapeAction, lineAction }), true);
            }
            // Clears the editor's edit and the captured start so the next path begins empty.
            Fct4().Dcuq = null;
            scXy = zAia.PathAdjuster.Empty;
            if (xcWp != null)
            {
                xcWp.qLaz(null);
            }
        }

        private void bc0J(bool closePath, int segmentIndex)
        {
            dcWn(zAia.PathAdjuster.Empty);
            // HigherSegmentExists is the inverse of closePath for the segment given.
            ycWN(segmentIndex).dV3G.HigherSegmentExists = !closePath;
            CcWt(false);
            tc0p(true);
        }

        private Yc09.PV3x sc02()
        {
            // The new vertex is owned by this instance, appended to ncXq, then passed to Mc0T.
            Yc09.PV3x vertex = new Yc09.PV3x(this);
            ncXq.Add(vertex);
            Mc0T(vertex);
            return vertex;
        }
    }
}
