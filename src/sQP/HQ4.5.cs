using System.Collections.Generic;
using System;
using System.Linq;

using Quaratia.DocumentModel.Objects;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        private double tGVY()
        {
            // Composites the color from WGHo() over opaque white by its alpha, then takes a
            // weighted luma (0.299, 0.587, 0.114) scaled by 1/256, with the lnQH() value used as
            // green. Opaque black gives 0 and opaque white gives 255/256 ≈ 0.996. A fully
            // transparent color also gives 0.996, because only the white remains.
            XrKJ.WrKo color = WGHo();
            double alpha = color.A / 255d;
            double inverseAlpha = 1d - alpha;
            double red = color.R * alpha + 255d * inverseAlpha;
            double green = color.lnQH() * alpha + 255d * inverseAlpha;
            double blue = color.B * alpha + 255d * inverseAlpha;
            return (red * 0.299 + green * 0.587 + blue * 0.114) / 256d;
        }

        /// <summary>
        /// Passes each item of type VBe.pBr that S2Eh yields from u05.c0F.iOSQ(TGzz) to iGVu. The
        /// five methods that follow do the same for one other item type each.
        /// </summary>
        private void uGVn(lrbk.FrbA context, System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> deferredZones)
		{
            foreach (VBe.pBr item in FHt.jHD.S2Eh<VBe.pBr>(u05.c0F.iOSQ(TGzz)))
            {
                HQ4.iGVu(deferredZones, item, context);
            }
        }

        private void cGVc(lrbk.FrbA context, System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> deferredZones)
		{
            foreach (D08.S0a item in FHt.jHD.S2Eh<D08.S0a>(u05.c0F.iOSQ(TGzz)))
            {
                HQ4.iGVu(deferredZones, item, context);
            }
        }

        private void hGVI(lrbk.FrbA context, System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> deferredZones)
		{
            foreach (mQM.WQs item in FHt.jHD.S2Eh<mQM.WQs>(u05.c0F.iOSQ(TGzz)))
            {
                HQ4.iGVu(deferredZones, item, context);
            }
        }

        private void hGVE(lrbk.FrbA context, System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> deferredZones)
		{
            foreach (kQu.YQ6 item in FHt.jHD.S2Eh<kQu.YQ6>(u05.c0F.iOSQ(TGzz)))
            {
                HQ4.iGVu(deferredZones, item, context);
            }
        }

        private void LGVe(lrbk.FrbA context, System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> deferredZones)
		{
            foreach (bQH.RQU item in FHt.jHD.S2Eh<bQH.RQU>(u05.c0F.iOSQ(TGzz)))
            {
                HQ4.iGVu(deferredZones, item, context);
            }
        }

        private void UGV1(lrbk.FrbA context, System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> deferredZones)
		{
            foreach (CBv.JBh item in FHt.jHD.S2Eh<CBv.JBh>(u05.c0F.iOSQ(TGzz)))
            {
                HQ4.iGVu(deferredZones, item, context);
            }
        }

        /// <summary>
        /// Renders hot zones with qFjB() of at most 1 at once and buckets the others in a by their
        /// qFjB() value, creating a list the first time a key is seen. b must be an E0G.Q0q and c
        /// an lrbk.FrbA, or the casts throw. A zone is rendered or bucketed only when
        /// fOSb().ScGc(...) accepts the context's GF5b() value.
        /// </summary>
        private static void iGVu(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> a, object b, object c)
        {
            foreach (s02.u0C hotZone in FHt.jHD.B21A<s02.u0C>(((E0G.Q0q)b).HotZones))
            {
                // An invisible zone with qFjB() of 1 or less fails this test and is bucketed under
                // its key.
                if (hotZone.qFjB() <= 1 && hotZone.Visible)
                {
                    // Visible x0X.p0f zones are neither rendered nor bucketed, but invisible ones
                    // still reach the else branch.
                    if (hotZone is x0X.p0f)
                    {
						continue;
                    }
                    if (hotZone.fOSb().ScGc(((lrbk.FrbA)c).GF5b()))
                    {
                        hotZone.Render((lrbk.FrbA)c);
                    }
                }
                else if (hotZone.fOSb().ScGc(((lrbk.FrbA)c).GF5b()))
                {
                    if (a.ContainsKey(hotZone.qFjB()))
                    {
                        a[hotZone.qFjB()].Add(hotZone);
                    }
                    else
                    {
                        a[hotZone.qFjB()] = new System.Collections.Generic.List<s02.u0C>
                        {
                            hotZone
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Works like iGVu, but drops every x0X.p0f zone up front, visible or not, and skips the
        /// ScGc check, so all remaining zones are either rendered or bucketed.
        /// </summary>
        private static void AGVl(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<s02.u0C>> a, object b, object c)
        {
            foreach (s02.u0C hotZone in FHt.jHD.B21A<s02.u0C>(FHt.jHD.G2Em<s02.u0C>(((E0G.Q0q)b).HotZones, (s02.u0C o) => !(o is x0X.p0f))))
            {
                if (hotZone.qFjB() <= 1 && hotZone.Visible)
                {
                    hotZone.Render((lrbk.FrbA)c);
                }
                else if (a.ContainsKey(hotZone.qFjB()))
                {
                    a[hotZone.qFjB()].Add(hotZone);
                }
                else
                {
                    a[hotZone.qFjB()] = new System.Collections.Generic.List<s02.u0C>
                    {
                        hotZone
                    };
                }
            }
        }

        /// <summary>
        /// Builds a chain that starts at a, then the diagram objects that strictly enclose the last
        /// chain entry, in the order v2eb returns them. A candidate that does not strictly enclose
        /// the last entry is skipped. The colors are then reversed so the outermost comes first and
        /// folded into one color.
        /// </summary>
        private XrKJ.WrKo rGVR(FRF.sR1 a)
        {
            FRF.sR1 selectedObject = a;
            var containers = new List<FRF.sR1> { selectedObject };
            bool flag = true;
            foreach (FRF.sR1 candidate in FHt.jHD.B21A<FRF.sR1>(FHt.jHD.v2eb<FRF.sR1>(Diagram.DiagramObjects, o => (o as Quaratia.DocumentModel.Objects.DiagramObject)?.Id == selectedObject.GetId())))
            {
                FRF.sR1 innermost = FHt.jHD.Last<FRF.sR1>(containers);
                if (innermost.X > candidate.X && innermost.Y > candidate.Y && innermost.Right < candidate.Right && innermost.Bottom < candidate.Bottom)
                {
                    containers.Add(candidate);
                    // When rFQH() returns false for an enclosing object's Fill, that object ends
                    // the chain, and WGHo() is not added as a base color.
                    if (!candidate.Fill.rFQH())
                    {
                        flag = false;
                        break;
                    }
                }
            }
            List<XrKJ.WrKo> topToBottom = FHt.jHD.c2ed<XrKJ.WrKo>(FHt.jHD.Select<FRF.sR1, XrKJ.WrKo>(containers, o => o.APf()));
            if (flag)
            {
                topToBottom.Add(WGHo());
            }
            topToBottom.Reverse();
            // The fold is seeded with the outermost color. Each step keeps the accumulator's
            // alpha, red and lnQH() value and takes only the blue from the next color.
            var list2 = FHt.jHD.b2ev<XrKJ.WrKo>(topToBottom, 1);
            var first = FHt.jHD.First<XrKJ.WrKo>(topToBottom);
            return FHt.jHD.Q2et<XrKJ.WrKo, XrKJ.WrKo>(list2, first, (o, p) => new XrKJ.WrKo(o.A, o.R, o.lnQH(), p.B));
        }

        /// <summary>
        /// Sends the invalidation to the host only when one is attached; with no host the request
        /// is dropped.
        /// </summary>
        private void pGVi(brxk.DrxA a, System.Nullable<DrxM.prxs> b = null)
        {
            iw7.tw5 host = aGzN.Host;
            if (host == null)
			{
                return;
			}
            host.gF8K(a, b);
        }

        /// <summary>
        /// Makes one host invalidation per rectangle, all with the same target a.
        /// </summary>
        public void OGV3(brxk.DrxA a, System.Collections.Generic.IReadOnlyCollection<DrxM.prxs> b)
        {
            foreach (DrxM.prxs nodeDirty in FHt.jHD.B21A<DrxM.prxs>(b))
			{
                pGVi(a, nodeDirty);
            }
		}

        private void aGVF()
        {
            PGVJ(true);
        }

        public void kGVS()
        {
            PGVJ(true);
        }

        /// <summary>
        /// The rectangle argument is ignored, so the call always targets qGz6 as a whole.
        /// </summary>
        public void WGV5(System.Nullable<DrxM.prxs> a = null)
        {
            qGVy();
        }

        public void qGVy()
        {
            pGVi(qGz6);
        }

        /// <summary>
        /// While Client.JFYe() is true, the work is only recorded. cGzZ is set, and wGzP is ORed
        /// with a, so one deferred request with true keeps wGzP set until it is cleared elsewhere.
        /// </summary>
        public void PGVJ(bool a = false)
        {
            if (Client.JFYe())
            {
                cGzZ = true;
                wGzP = wGzP | a;
                return;
            }
            // Invalidates VGzk over the default bounds before the optional HGV6 pass.
            hGVk(null);
            if (a)
            {
                HGV6();
            }
            if (!this.lGt9())
            {
                EGHZ();
            }
            // lGt9() is tested again after EGHZ() may have run, rather than reusing the first
            // result.
            if (!this.lGt9())
            {
                zGB1();
            }
            qGVy();
        }

        /// <summary>
        /// Sets zGzW and returns a scope. Disposing it runs Update() when a is true, while zGzW is
        /// still set, and then clears the flag. The flag is a single bool, so disposing any scope
        /// clears it even if another scope is still open.
        /// </summary>
        public IDisposable xGV4(bool a)
        {
            var state = new
            {
                doUpdate = a
            };
            zGzW = true;
            return new Disposal.DisposableAction(new gHU.FHJ(delegate
            {
                if (state.doUpdate)
                {
                    Update();
                }
                zGzW = false;
            }), null);
        }

        /// <summary>
        /// While Client.JFYe() is true, the rectangle is queued in cGzw; otherwise it is handled at
        /// once by HGV6.
        /// </summary>
        private void uGVd(DrxM.prxs a)
        {
            if (Client.JFYe())
            {
                cGzw.Add(a);
            }
            else
            {
                HGV6(a);
            }
        }

        internal void hGVk(System.Nullable<DrxM.prxs> a = null)
        {
            DrxM.prxs bounds = a ?? WGb9().hYZf();
            pGVi(VGzk, bounds);
        }

        /// <summary>
        /// The rectangle argument is ignored. A deferred call sets both cGzZ and wGzP, and an
        /// immediate one reruns HGV6 over the default bounds.
        /// </summary>
        public void TGVA(System.Nullable<DrxM.prxs> a = null)
        {
            if (Client.JFYe())
            {
                wGzP = (cGzZ = true);
            }
            else
            {
                HGV6();
            }
        }

        /// <summary>
        /// Invalidates cGzA over the given or default bounds. It then compares, for each edit
        /// container except layers, its current scaled fit bounds with its LastBoundsRendered and
        /// invalidates the regions that changed.
        /// </summary>
        private void HGV6(System.Nullable<DrxM.prxs> a = null)
        {
            DrxM.prxs bounds = a ?? WGb9().hYZf();
            pGVi(cGzA, bounds);
            List<Quaratia.DocumentModel.Objects.IEditContainer> source = eGXx();
            if (MGta())
            {
                source.AddRange(yGtZ().PanelDiagrams);
            }
            using (IEnumerator<Quaratia.DocumentModel.Objects.IEditContainer> enumerator = Enumerable.Where(FHt.jHD.I2eH(source), delegate (Quaratia.DocumentModel.Objects.IEditContainer o)
            {
                return !(o is Quaratia.DocumentModel.Objects.Layer);
            }).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Quaratia.DocumentModel.Objects.IEditContainer editContainer = enumerator.Current;
                    DrxM.prxs rect = editContainer.FitBoundingRectInEditor() * xGCy();
                    // The | binds tighter than &&, so DGbE() must be true and the container must
                    // be either a DynamicPanel or a G9z.
                    if (DGbE() && editContainer is Quaratia.DocumentModel.Objects.DynamicPanel | editContainer is EIy.G9z)
					{
                        rect = lrVk.hrVA.YnXc(rect, nG87() * xGCy(), true);
					}
                    DrxM.prxs lastBoundsRendered = editContainer.LastBoundsRendered * xGCy();
                    // Containers whose scaled bounds are unchanged produce no invalidation.
                    if (lastBoundsRendered != rect)
                    {
                        var updateRects = new List<DrxM.prxs>();
                        // Full-bounds containers get one rectangle, combined from the old and new
                        // bounds by YnXc.
                        if (editContainer.ShouldInvalidateFullBounds)
                        {
                            updateRects.Add(lrVk.hrVA.YnXc(lastBoundsRendered, rect, true));
                        }
                        else if (editContainer.HasBackgroundToRender)
                        {
                            var rect2 = lrVk.hrVA.YnXc(lastBoundsRendered, rect, true);
                            if (rect.Y != lastBoundsRendered.Y)
                            {
                                updateRects.Add(new DrxM.prxs(rect2.X, rect2.Y, rect2.Width, Math.Abs(rect.Y - lastBoundsRendered.Y)));
                            }
                            if (rect.Bottom != lastBoundsRendered.Bottom)
                            {
                                var num2 = Math.Abs(rect.Bottom - lastBoundsRendered.Bottom);
                                updateRects.Add(new DrxM.prxs(rect2.X, rect2.Bottom - num2, rect2.Width, num2));
                            }
                            if (rect.X != lastBoundsRendered.X)
                            {
                                updateRects.Add(new DrxM.prxs(rect2.X, rect2.Y, Math.Abs(rect.X - lastBoundsRendered.X), rect2.Height));
                            }
                            if (rect.Right != lastBoundsRendered.Right)
                            {
                                var num3 = Math.Abs(rect.Right - lastBoundsRendered.Right);
                                updateRects.Add(new DrxM.prxs(rect2.Right - num3, rect2.Y, num3, rect2.Height));
                            }
                        }
                        if (FHt.jHD.F2en(updateRects))
                        {
                            EIy.G9z pd = editContainer as EIy.G9z;
                            // For a G9z whose NgF3() is true, every strip keeps its X and Width,
                            // but takes its Y and Height from the panel's scaled fit bounds.
                            if (pd != null && pd.NgF3() == true)
                            {
                                OGV3(cGzA, FHt.jHD.c2ed(FHt.jHD.Select<DrxM.prxs, DrxM.prxs>(updateRects, o => new DrxM.prxs(o.X, pd.FitBoundingRectInEditor().Y * xGCy(), o.Width, pd.FitBoundingRectInEditor().Height * xGCy()))));
                            }
                            else
                            {
                                OGV3(cGzA, updateRects);
                            }
                        }
                    }
                }
            }
            // After the containers are processed, QGpG receives VGV2(false), but only when nG8B()
            // is not null.
            if (nG8B() != null)
            {
                QGpG(VGV2(false));
            }
        }
    }
}
