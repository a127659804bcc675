/*
 * Draws drag and snap feedback for this GridDefinition subclass and answers snapping and hit-test
 * queries. Horizontal guides in Qc3L give a Y through J1nJ, and vertical guides in Lc3q give an X
 * through H1eg. vcOW and acOS turn these guides into dashed lines. jcOX and ccOZ search the
 * guides' targets for the one nearest to given bounds, and kcO0 passes that target to ycUw. lcOK
 * picks the object under a point, and acsz caches the snappable items in qcBO until wcOl(true)
 * clears it.
 */
namespace Lc1K
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AAfl;
    using acE5.MasterOverlayManager;
    using Quaratia.Client;
    using Quaratia.Platform;
    using B12G;
    using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
    using eAZd;
    using ecly;
    using eI6b;
    using eIpl;
    using EAkj;
    using eVaz;
    using gUig;
    using hAJm;
    using JcwA.mcwO;
    using AxShape;
    using pA5n = global::Geometry.Rect;
    using qIpQ;
    using QcKz;
    using Utilities.Numerics;
    using wcdI;
    using WUWq;
    using wyy6.eyyR;
    using xAkU;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using xcSS;
    using zVPW;

    public partial class Mc1u : GridDefinition
    {
        /// <summary>
        /// Draws KcYY into the drag bounds when any of the four state checks holds, then the
        /// selection outline and each guide line, with the last two inside one vcOf(graphics,
        /// false) scope.
        /// </summary>
        private void ycOe(PAk1 graphics)
        {
            if (rcsP() || zcbO() || AcsC() || CcTX())
            {
                if (KcYY == null)
                {
                    // Built once and kept in KcYY, so later calls reuse it.
                    KcYY = C123.O127().oLpM(AcBj.UICt(false, ScY5, EcYG + ScjF()));
                }

                pA5n dragBounds = PcTR();
                // When y1RF is false for the diagram's box model, the size grows by 1.0.
                if (!l1RN.y1RF(Diagram.rFrX().BoxModel))
                {
                    dragBounds.Size = dragBounds.Size + 1.0;
                }

                try
                {
                    // The last argument is 1.0 only when AcsC() holds and neither zcbO() nor
                    // CcTX() does, and 0.2 otherwise. An exception from this draw is caught and
                    // dropped, so the outline and guides below are still drawn.
                    graphics.bFg8(KcYY, dragBounds, !AcsC() || zcbO() || CcTX() ? 0.2 : 1.0);
                }
                catch
                {
                }
            }

            pA5n selectionBounds = PAZt.WAZz(PcTP(), graphics);
            List<XAJd> list = vcOW(graphics);
            using (IDisposable ignored = vcOf(graphics, false))
            {
                if (rcsP() || zcbO() || AcsC() || CcTX())
                {
                    AxLinePen outlinePen = AxLinePen.sAnr(yUir.zUBD().PUNe(), 1.0);
                    ShapePath outline = ShapePath.CreateRectangle(selectionBounds.lA5l(0), 1.0, BoxModel.BorderBox);
                    graphics.nFgu(outlinePen, outline);
                }

                foreach (XAJd line in list)
                {
                    graphics.GFgX(new AxLinePen(ClientSettings.ObjectSnapLineColor, 1.0, AxDashStyle.Dash), line.mAJg, line.SAJr);
                }

                scOu();
            }
        }

        /// <summary>
        /// For each axis whose search finds a target, calls ycUw with the flag pair for that axis.
        /// </summary>
        private void kcO0(PAk1 graphics, pA5n bounds)
        {
            pA5n verticalTarget = jcOX(bounds);
            // jcOX and ccOZ return pA5n.NaN when no target qualifies.
            if (!verticalTarget.xA4n())
            {
                ycUw(graphics, bounds, verticalTarget, true, false);
            }

            pA5n horizontalTarget = ccOZ(bounds);
            if (!horizontalTarget.xA4n())
            {
                ycUw(graphics, bounds, horizontalTarget, false, true);
            }
        }

        /// <summary>
        /// Builds one XAJd per guide, pairing a zero-thickness rect 20 units long at each end of
        /// the line.
        /// </summary>
        internal List<XAJd> vcOW(PAk1 graphics)
        {
            List<XAJd> list = new List<XAJd>();
            switch (graphics)
            {
                // With a graphics context, the ends sit 10 units outside dFgj(). For example, with
                // Left=100 the first end rect starts at X=90.
                default:
                    list.AddRange(from h in Qc3L
                        select new XAJd(new pA5n(graphics.dFgj().Left - 10f, h.J1nJ, 20.0, 0.0), new pA5n(graphics.dFgj().Right + 10f, h.J1nJ, 20.0, 0.0)));
                    list.AddRange(from v in Lc3q
                        select new XAJd(new pA5n(v.H1eg, graphics.dFgj().Top - 10f, 0.0, 20.0), new pA5n(v.H1eg, graphics.dFgj().Bottom + 10f, 0.0, 20.0)));
                    break;
                // With no graphics context, fixed ends at -10000 and 10000 are used.
                case null:
                    list.AddRange(
                        from h in Qc3L
                        select new XAJd(new pA5n(-10000.0, h.J1nJ, 20000.0, 0.0), new pA5n(10000.0, h.J1nJ, 20000.0, 0.0)));
                    list.AddRange(
                        from v in Lc3q
                        select new XAJd(new pA5n(v.H1eg, -10000.0, 0.0, 20000.0), new pA5n(v.H1eg, 10000.0, 0.0, 20000.0)));
                    break;
            }

            return list;
        }

        private pA5n jcOX(pA5n bounds)
        {
            // Moving both rects to X=0 removes horizontal offset, so the distance depends only on
            // Y position and size.
            pA5n source = new pA5n(0.0, bounds.Y, bounds.Width, bounds.Height);
            pA5n nearest = pA5n.NaN;
            // A target whose distance is 10000 or more is never picked.
            double minDistance = 10000.0;
            foreach (f1er guide in Lc3q)
            {
                foreach (pA5n target in guide.o1eI)
                {
                    // A guide counts only if its X is within 1e-05 of the left edge, centre or
                    // right edge of bounds. A guide that fails this test skips all its targets.
                    if (!NumericExtensions.IsNear(guide.H1eg, bounds.X, 1e-05)
                        && !NumericExtensions.IsNear(guide.H1eg, bounds.Center.X, 1e-05)
                        && !NumericExtensions.IsNear(guide.H1eg, bounds.Right, 1e-05))
                    {
                        continue;
                    }

                    pA5n candidate = new pA5n(0.0, target.Y, target.Width, target.Height);
                    // The distance is the smallest CASy over the four pairings of rFN8 and SFN2
                    // between source and candidate.
                    double distance = Math.Min(
                        Math.Min(PAZt.CASy(source.rFN8(), candidate.rFN8()), PAZt.CASy(source.rFN8(), candidate.SFN2())),
                        Math.Min(PAZt.CASy(source.SFN2(), candidate.rFN8()), PAZt.CASy(source.SFN2(), candidate.SFN2())));
                    // Because the comparison is strict, the first of several equally near targets
                    // is kept.
                    if (distance < minDistance)
                    {
                        nearest = target;
                        minDistance = distance;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Works like jcOX for horizontal guides: it matches J1nJ against the top, centre Y and
        /// bottom, sets Y to zero and compares the rFN8 and lFNJ pairs.
        /// </summary>
        private pA5n ccOZ(pA5n bounds)
        {
            pA5n source = new pA5n(bounds.X, 0.0, bounds.Width, bounds.Height);
            pA5n nearest = pA5n.NaN;
            double minDistance = 10000.0;
            foreach (h1n8 guide in Qc3L)
            {
                foreach (pA5n target in guide.M1ex)
                {
                    if (!NumericExtensions.IsNear(guide.J1nJ, bounds.Y, 1e-05)
                        && !NumericExtensions.IsNear(guide.J1nJ, bounds.Center.Y, 1e-05)
                        && !NumericExtensions.IsNear(guide.J1nJ, bounds.Bottom, 1e-05))
                    {
                        continue;
                    }

                    pA5n candidate = new pA5n(target.X, 0.0, target.Width, target.Height);
                    double distance = Math.Min(
                        Math.Min(PAZt.CASy(source.rFN8(), candidate.rFN8()), PAZt.CASy(source.rFN8(), candidate.lFNJ())),
                        Math.Min(PAZt.CASy(source.lFNJ(), candidate.rFN8()), PAZt.CASy(source.lFNJ(), candidate.lFNJ())));
                    if (distance < minDistance)
                    {
                        nearest = target;
                        minDistance = distance;
                    }
                }
            }

            return nearest;
        }

        private void acOS(PAk1 graphics)
        {
            List<pA5n> list;
            using (IDisposable ignored = vcOf(graphics, true))
            {
                // The extents are read while the vcOf(graphics, true) scope is active, but the
                // lines are drawn under vcOf(graphics, false).
                list = Qc3L.Select(h => new pA5n(graphics.dFgj().Left, h.J1nJ, graphics.dFgj().Right - graphics.dFgj().Left, 0.0)).ToList();
                list.AddRange(Lc3q.Select(v => new pA5n(v.H1eg, graphics.dFgj().Top, 0.0, graphics.dFgj().Bottom - graphics.dFgj().Top)));
            }

            using (IDisposable ignored2 = vcOf(graphics, false))
            {
                AxLinePen pen = new AxLinePen(ClientSettings.ObjectSnapLineColor);
                pen.qAnw(AxDashStyle.Dash);
                foreach (pA5n guide in list)
                {
                    graphics.GFgX(pen, guide.rFN8(), guide.WFNp());
                }

                scOu();
            }
        }

        /// <summary>
        /// Empty. Both drawing scopes call it last, before their vcOf scope is disposed.
        /// </summary>
        private void scOu()
        {
        }

        internal object lcOK(dAPE point)
        {
            // A non-null xciJ is returned before any hit testing.
            if (xciJ != null)
            {
                return xciJ;
            }

            jclI fallback = null;
            // Locked entries of Eci8 are skipped. Each remaining entry yields candidates from
            // OKGA, and Kclx picks at most one hit from them.
            foreach (IEnumerable<jclI> items in Eci8.Where(c => !c.IsLocked).Select(c => c.OKGA(point)))
            {
                jclI hit = KcKp.Kclx(items, point);
                if (hit == null)
                {
                    continue;
                }

                RVTZ item = hit as RVTZ;
                // These hits are not returned directly: a locked RVTZ, any RVTZ while jcBD is set,
                // and an eVTf. Only the first such RVTZ becomes the fallback, because for an eVTf
                // that is not an RVTZ, item is null.
                if ((item != null && (jcBD || item.IsLocked)) || hit is eVTf)
                {
                    if (fallback == null)
                    {
                        fallback = item;
                    }

                    continue;
                }

                zcdV shape = hit as zcdV;
                // A hit that is not a zcdV, or whose wLkV() is false, is returned at once.
                if (shape == null || !shape.wLkV())
                {
                    return hit;
                }

                // Any other zcdV wins only when NIpn holds for its HcdF() and the FI6j that tcOa
                // finds at point.
                FI6j target = tcOa(point, false) as FI6j;
                if (WidgetTreeExtensions.NIpn(shape.HcdF(), target))
                {
                    return shape;
                }

                if (fallback == null)
                {
                    fallback = item;
                }
            }

            // After the loop, a non-null tcOa result takes priority over the fallback.
            object result = tcOa(point, false);
            return result ?? fallback;
        }

        /// <summary>
        /// With full set, the method also drops the qcBO cache, so the next acsz call rebuilds it.
        /// </summary>
        internal void wcOl(bool full = true)
        {
            this.scBA.Clear();
            this.RcsS().TcuK();
            if (full)
            {
                this.qcBO = null;
                this.BcBM.Clear();
                this.ecBq.Clear();
            }
        }

        /// <summary>Gets the page items which can be snapped.</summary>
        internal PVPe<FI6j> acsz()
        {
            // lcFO runs on every call, before the cache is checked.
            this.lcFO();
            if (this.qcBO == null)
            {
                // The threshold for WAr1 is ycT3() plus 10. For example, if ycT3() returns 5, each
                // item's DAiC is tested against 15.
                double C5Y1 = this.ycT3() + 10.0;
                // Keeps items from FlattenContainers(DiagramObjects) whose IAD0 is false and whose
                // DAiC passes WAr1.
                this.qcBO = eVaz.mVap.hVCN(
                    eVaz.mVap.CVkx(eIpl.DiagramObjectExtensions.FlattenContainers(this.DiagramObjects), fi6j => !fi6j.IAD0 && fi6j.DAiC.WAr1(C5Y1)));
            }

            return this.qcBO;
        }
    }
}
