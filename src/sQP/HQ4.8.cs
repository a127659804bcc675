/*
 * Draws the selection frame, cached overlay image and snap guides for a diagram view, and resolves
 * which handle or diagram object lies under a point. Hit-test results are cached per point in zOrR
 * (ordinary hits) and DOr3 (connector hits), and the visible-object lists are cached lazily in
 * cOru and HOrl; FGDn clears these caches. eOrr acts as an override: once set through lGDI it is
 * returned by AGDY and EGDc before any search runs. Snap lines come from the two collections xO7S
 * and iO7F, which DGDG, uGDO, LGD2 and aGDg each read.
 */
namespace sQP
{
    using System;
    using System.Collections.Generic;

    public partial class HQ4
    {
        private void DGDj(lrbk.FrbA gfx)
        {
            // The same four-way test guards the dashed frame below, so the image and the frame
            // appear together.
            if (TGNO() || IGtS() || LGNj() || tGCN())
            {
                if (ROj6 == null)
                {
                    // ROj6 is built only on first use and then reused on later draws.
                    ROj6 = B7o.O78.jq5V().eF7n(uOrd.l2tt(false, vO7r, new DrxM.prxs?(QOjx + EG8k())));
                }

                DrxM.prxs bounds = nG87();
                if (!l50.i5Q.Cql5(Diagram.pFVH().BoxModel))
                {
                    // When Cql5 rejects the diagram's box model, the target size grows by one
                    // unit.
                    bounds.Size = bounds.Size + 1d;
                }

                try
                {
                    // Full opacity only when LGNj alone holds among the last three tests; for
                    // example, LGNj and tGCN both true gives 0.2.
                    double opacity = LGNj() && !IGtS() && !tGCN() ? 1d : 0.2;
                    // Any exception from this draw is caught here, so the frame and snap lines
                    // below are still painted.
                    gfx.YFQM(ROj6, bounds, opacity);
                }
                catch
                {
                }
            }

            // The frame rectangle is derived from iG8O through gfx.
            DrxM.prxs area = lrVk.hrVA.VnXy(iG8O(), gfx);
            List<BrxG.Trxq> snapLines = DGDG(gfx);
            using (eGVt(gfx, false))
            {
                if (TGNO() || IGtS() || LGNj() || tGCN())
                {
                    Rendering.Stroke pen = Rendering.Stroke.CreateDashed(hOX.TOf.Uqam().SelectionBorderColor, 1d);
                    ShapeGeometry.ShapePath brush = ShapeGeometry.ShapePath.PlainRectangle(area.Vcjt(0), 1d, Quaratia.Platform.BoxModel.BorderBox);
                    gfx.yF5q(pen, brush);
                }

                foreach (BrxG.Trxq line in snapLines)
                {
                    gfx.dF52(new Rendering.Stroke(Gei.deX.ObjectSnapLineColor, 1d, Quaratia.Platform.AxDashStyle.Dash), line.ucO7, line.UcOj);
                }

                // pGDq has an empty body.
                pGDq();
            }
        }

        /// <summary>
        /// Draws guides to the nearest aligned rectangle, first from iO7F, then from xO7S.
        /// </summary>
        private void AGD7(lrbk.FrbA gfx, DrxM.prxs bounds)
        {
            DrxM.prxs vertical = uGDO(bounds);
            if (vertical.Sc7D())
            {
                // If the first search finds nothing, the method stops before the horizontal
                // search, so neither guide is drawn.
                return;
            }

            FGHB(gfx, bounds, vertical, true, false);
            DrxM.prxs horizontal = LGD2(bounds);
            if (horizontal.Sc7D())
            {
                return;
            }

            FGHB(gfx, bounds, horizontal, false, true);
        }

        /// <summary>
        /// Maps every xO7S entry and then every iO7F entry to a line, in that order.
        /// </summary>
        internal List<BrxG.Trxq> DGDG(lrbk.FrbA gfx)
        {
            HQ4.ta closure = new HQ4.ta();
            closure.gfx = gfx;
            List<BrxG.Trxq> lines = new List<BrxG.Trxq>();
            // With no graphics context the static selectors are used; otherwise the closure
            // methods, which hold gfx, do the mapping.
            if (closure.gfx == null)
            {
                lines.AddRange(FHt.jHD.Select<r9L.u9t.u1l, BrxG.Trxq>(xO7S, new kHp.VHP<r9L.u9t.u1l, BrxG.Trxq>(HQ4.sq.ezj.fbw)));
                lines.AddRange(FHt.jHD.Select<r9L.u9t.E1z, BrxG.Trxq>(iO7F, new kHp.VHP<r9L.u9t.E1z, BrxG.Trxq>(HQ4.sq.ezj.fbx)));
            }
            else
            {
                lines.AddRange(FHt.jHD.Select<r9L.u9t.u1l, BrxG.Trxq>(xO7S, new kHp.VHP<r9L.u9t.u1l, BrxG.Trxq>(closure.feh)));
                lines.AddRange(FHt.jHD.Select<r9L.u9t.E1z, BrxG.Trxq>(iO7F, new kHp.VHP<r9L.u9t.E1z, BrxG.Trxq>(closure.fei)));
            }

            return lines;
        }

        /// <summary>
        /// Returns tc7z when no rectangle lies closer than 10000.
        /// </summary>
        private DrxM.prxs uGDO(DrxM.prxs bounds)
        {
            DrxM.prxs target = new DrxM.prxs(0d, bounds.Y, bounds.Width, bounds.Height);
            DrxM.prxs nearest = DrxM.prxs.tc7z;
            double nearestDistance = 10000d;
            foreach (r9L.u9t.E1z line in iO7F)
            {
                foreach (DrxM.prxs rect in line.yqgh)
                {
                    // Only lines whose Xqgm sits within 1e-05 of the left edge, centre or right
                    // edge of bounds count; with bounds.X = 50 and Xqgm = 50.000001 the line is
                    // kept.
                    if (!global::MathUtilities.MathExtensions.IsClose(line.Xqgm, bounds.X, 1e-05)
                        && !global::MathUtilities.MathExtensions.IsClose(line.Xqgm, bounds.Center.X, 1e-05)
                        && !global::MathUtilities.MathExtensions.IsClose(line.Xqgm, bounds.Right, 1e-05))
                    {
                        continue;
                    }

                    // X is zeroed on both rectangles, so the distance depends only on Y, width and
                    // height, not on horizontal position.
                    DrxM.prxs candidate = new DrxM.prxs(0d, rect.Y, rect.Width, rect.Height);
                    double fromStart = Math.Min(lrVk.hrVA.snXx(target.OFWM(), candidate.OFWM()), lrVk.hrVA.snXx(target.OFWM(), candidate.GFWh()));
                    double fromEnd = Math.Min(lrVk.hrVA.snXx(target.GFWh(), candidate.OFWM()), lrVk.hrVA.snXx(target.GFWh(), candidate.GFWh()));
                    // Of the four endpoint pairings, the smallest distance is kept.
                    double distance = Math.Min(fromStart, fromEnd);
                    // Strict less-than means that when two rectangles tie, the first one found is
                    // kept.
                    if (distance < nearestDistance)
                    {
                        nearest = rect;
                        nearestDistance = distance;
                    }
                }
            }

            return nearest;
        }

        /// <summary>
        /// Mirrors uGDO with the axes swapped: it reads xO7S and bqgA, tests Y, centre Y and
        /// Bottom, and zeroes Y instead of X.
        /// </summary>
        private DrxM.prxs LGD2(DrxM.prxs bounds)
        {
            DrxM.prxs target = new DrxM.prxs(bounds.X, 0d, bounds.Width, bounds.Height);
            DrxM.prxs nearest = DrxM.prxs.tc7z;
            double nearestDistance = 10000d;
            foreach (r9L.u9t.u1l line in xO7S)
            {
                foreach (DrxM.prxs rect in line.Uqg9)
                {
                    if (!global::MathUtilities.MathExtensions.IsClose(line.bqgA, bounds.Y, 1e-05)
                        && !global::MathUtilities.MathExtensions.IsClose(line.bqgA, bounds.Center.Y, 1e-05)
                        && !global::MathUtilities.MathExtensions.IsClose(line.bqgA, bounds.Bottom, 1e-05))
                    {
                        continue;
                    }

                    DrxM.prxs candidate = new DrxM.prxs(rect.X, 0d, rect.Width, rect.Height);
                    double fromStart = Math.Min(lrVk.hrVA.snXx(target.OFWM(), candidate.OFWM()), lrVk.hrVA.snXx(target.OFWM(), candidate.lFWF()));
                    double fromEnd = Math.Min(lrVk.hrVA.snXx(target.lFWF(), candidate.OFWM()), lrVk.hrVA.snXx(target.lFWF(), candidate.lFWF()));
                    double distance = Math.Min(fromStart, fromEnd);
                    if (distance < nearestDistance)
                    {
                        nearest = rect;
                        nearestDistance = distance;
                    }
                }
            }

            return nearest;
        }

        private void aGDg(lrbk.FrbA gfx)
        {
            HQ4.td closure = new HQ4.td();
            closure.gfx = gfx;
            List<DrxM.prxs> rects;
            using (eGVt(closure.gfx, true))
            {
                // The rectangles are collected inside eGVt(gfx, true), and the lines are drawn
                // afterwards inside eGVt(gfx, false).
                rects = FHt.jHD.c2ed<DrxM.prxs>(FHt.jHD.Select<r9L.u9t.u1l, DrxM.prxs>(xO7S, new kHp.VHP<r9L.u9t.u1l, DrxM.prxs>(closure.fej)));
                rects.AddRange(FHt.jHD.Select<r9L.u9t.E1z, DrxM.prxs>(iO7F, new kHp.VHP<r9L.u9t.E1z, DrxM.prxs>(closure.fek)));
            }

            using (eGVt(closure.gfx, false))
            {
                Rendering.Stroke pen = new Rendering.Stroke(Gei.deX.ObjectSnapLineColor);
                // The pen is created solid and switched to dashed before any line is drawn.
                pen.jnH1(Quaratia.Platform.AxDashStyle.Dash);
                foreach (DrxM.prxs rect in rects)
                {
                    // Each rectangle becomes one dashed line from OFWM to YFWe.
                    closure.gfx.dF52(pen, rect.OFWM(), rect.YFWe());
                }

                pGDq();
            }
        }

        private void pGDq()
        {
        }

        /// <summary>
        /// Returns the handle under the point if one is usable, otherwise the diagram object, and
        /// otherwise the first lockable handle found.
        /// </summary>
        internal object AGDY(irxv.srxh point)
        {
            if (eOrr != null)
            {
                return eOrr;
            }

            s02.u0C fallback = null;
            IEnumerable<E0G.Q0q> tools = FHt.jHD.G2Em<E0G.Q0q>(TGzz, new kHp.VHP<E0G.Q0q, bool>(HQ4.sq.ezj.fby));
            IEnumerable<IEnumerable<s02.u0C>> handleSets = FHt.jHD.Select<E0G.Q0q, IEnumerable<s02.u0C>>(tools, new kHp.VHP<E0G.Q0q, IEnumerable<s02.u0C>>(HQ4.sq.ezj.fbz));
            foreach (IEnumerable<s02.u0C> handles in handleSets)
            {
                s02.u0C handle = u05.c0F.MOSU(handles, point);
                if (handle == null)
                {
                    continue;
                }

                kQu.YQ6.u8Q lockable = handle as kQu.YQ6.u8Q;
                // A lockable handle is blocked when it is locked or when yOrN is set.
                bool blocked = lockable != null && (yOrN || lockable.IsLocked);
                if (!blocked && !(handle is bQH.RQU.e8m))
                {
                    BQY.HQi hitHandle = handle as BQY.HQi;
                    if (hitHandle == null || !hitHandle.cFja())
                    {
                        return handle;
                    }

                    // For handles where cFja holds, the handle wins only if cgqD accepts its NOgC
                    // together with the object hit at the point.
                    FRF.sR1 hit = EGDc(point, false) as FRF.sR1;
                    if (dRW.BR2.cgqD(hitHandle.NOgC(), hit))
                    {
                        return hitHandle;
                    }
                }

                if (fallback == null)
                {
                    // Only the first non-null lockable is kept, so a blocked handle is returned
                    // only when EGDc finds no object at the point.
                    fallback = lockable;
                }
            }

            return EGDc(point, false) ?? fallback;
        }

        /// <summary>
        /// Clearing only zOrR keeps the object lists and connector cache; clearAll also forces SGNI
        /// and PGNe to rebuild on their next call.
        /// </summary>
        internal void FGDn(bool clearAll = true)
        {
            zOrR.Clear();
            if (!clearAll)
            {
                return;
            }

            cOru = null;
            HOrl = null;
            KGbb().uOSY.Clear();
            EOri.Clear();
            DOr3.Clear();
        }

        internal BGc.IGt<FRF.sR1> SGNI()
        {
            if (cOru == null)
            {
                HQ4.te closure = new HQ4.te();
                // The filter threshold is oGCf() plus a margin of 10.
                closure.visible = oGCf() + 10d;
                cOru = FHt.jHD.I2eH<FRF.sR1>(FHt.jHD.G2Em<FRF.sR1>(CRj.LogicExtensions.ExpandContainers(DiagramObjects), new kHp.VHP<FRF.sR1, bool>(closure.fel)));
            }

            return cOru;
        }

        internal BGc.IGt<FRF.sR1> PGNe()
        {
            if (HOrl == null)
            {
                // When a master is found, its objects are combined with SGNI() through o2Ea;
                // otherwise the result is the same list.
                mRL.NRt page = BG8H();
                XIe.CIr master = page is null ? null : t9w.e9W.ag3W(page);
                if (master != null)
                {
                    IEnumerable<FRF.sR1> masterObjects = WGDA(master.DiagramObjects, eGXx());
                    HOrl = FHt.jHD.I2eH<FRF.sR1>(FHt.jHD.o2Ea<FRF.sR1>(masterObjects, SGNI()));
                }
                else
                {
                    HOrl = SGNI();
                }
            }

            return HOrl;
        }

        private object EGDc(irxv.srxh point, bool forConnectors = false)
        {
            if (!forConnectors)
            {
                if (eOrr != null)
                {
                    return eOrr;
                }

                // Cached misses return null without a new search because the value stored for the
                // point is null.
                if (zOrR.ContainsKey(point))
                {
                    return zOrR[point];
                }
            }

            object hit = null;
            foreach (FRF.sR1 candidate in FHt.jHD.m214<FRF.sR1>(SGNI()))
            {
                // Connector searches skip objects that disallow connector points and take the
                // first match without looking inside containers.
                if (forConnectors && !candidate.AllowConnectorPoints())
                {
                    continue;
                }

                if (!candidate.IsAtPoint(point, forConnectors))
                {
                    continue;
                }

                hit = candidate;
                if (forConnectors)
                {
                    break;
                }

                Quaratia.DocumentModel.Objects.DiagramObjectContainer container = hit as Quaratia.DocumentModel.Objects.DiagramObjectContainer;
                // For an ordinary hit, the search walks down nested containers to the innermost
                // child at the point, using EGtg().
                while (container != null)
                {
                    FRF.sR1 child = CRj.LogicExtensions.IncludedAtPoint(container.DiagramObjects, point, EGtg());
                    if (child == null)
                    {
                        break;
                    }

                    hit = child;
                    container = child as Quaratia.DocumentModel.Objects.DiagramObjectContainer;
                }

                // Only the first object at the point from the m214 sequence is used.
                break;
            }

            if (!forConnectors)
            {
                // Ordinary results, including null, are cached per point; connector results are
                // cached by pGDe instead.
                zOrR[point] = hit;
            }

            return hit;
        }

        public void lGDI(s02.u0C a)
        {
            eOrr = a;
        }

        public void OGDE(s02.u0C a)
        {
            // Clears the override only when the caller is the one that set it, so a later override
            // stays.
            if (ReferenceEquals(eOrr, a))
            {
                eOrr = null;
            }
        }

        private FRF.sR1 pGDe(irxv.srxh point)
        {
            if (DOr3.ContainsKey(point))
            {
                return DOr3[point];
            }

            // Misses are stored as null too, so repeated misses skip the search until FGDn clears
            // DOr3.
            FRF.sR1 hit = EGDc(point, true) as FRF.sR1;
            DOr3[point] = hit;
            return hit;
        }

        internal FRF.sR1 cGD1(irxv.srxh a)
        {
            return KGbb().tOFd(a);
        }

        public void PGDu(FRF.sR1 a, bool b = false)
        {
            KGbb().qOSe(a, b);
        }

        public bool kGDl()
        {
            return FHt.jHD.b2eI<E0G.Q0q>(TGzz, new kHp.VHP<E0G.Q0q, bool>(HQ4.sq.ezj.fca));
        }

        public bool MGDR()
        {
            return FHt.jHD.b2eI<E0G.Q0q>(TGzz, new kHp.VHP<E0G.Q0q, bool>(HQ4.sq.ezj.fcb));
        }

        public bool Cut()
        {
            // When nGNa() holds, nothing is cut.
            if (nGNa())
            {
                return false;
            }

            foreach (E0G.Q0q tool in TGzz)
            {
                // The first tool with fFjb() set that reports a cut ends the operation.
                if (tool.fFjb() && tool.Cut())
                {
                    return true;
                }
            }

            if (Selection.Count == 0)
            {
                return false;
            }

            LGz8.Copy(false);
            // The selection is always copied, but it is deleted only when wFjP() holds, and true
            // is returned either way.
            if (wFjP())
            {
                Delete(true, null);
            }

            return true;
        }

        internal eIb.YIV eGDi(mRL.NRt a, IEnumerable<FRF.sR1> b, bool c, out Guid[] d, bool e, bool f = false)
        {
            string unused;
            // The final string output of BODg is discarded, and false is passed for its extra
            // flag.
            return HQ4.r8E.BODg(Client, a, b, c, out d, e, f, false, out unused);
        }
    }
}
