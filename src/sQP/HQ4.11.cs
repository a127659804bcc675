/*
 * Guide, snapping and related flags are read from and written to the shared Gei.deX object. Most
 * setters also keep a local copy, apply a change when either copy differs, and then refresh
 * through zGDB, FGDn or the settings object from eGbK. The zoom and scroll code works together:
 * HGD0, HGDC and YGD8 compute a zoom or scroll position from page or selection bounds, sGCJ
 * applies a zoom while keeping the view center in place, and lGpj rescales sizes, the grid and the
 * stored bounds in jOjj to the current zoom. After a zoom change, kGpO disposes two cached objects
 * and calls PGVJ, unless BOjG is set. Event handlers for yOj2 and a few plain field accessors
 * complete the file.
 */
using System;

namespace sQP;

public partial class HQ4 : GridDefinitions.GridDefinition
{
    public bool RenderGuidesInBack
    {
        get
        {
            return Gei.deX.RenderGuidesInBack;
        }

        set
        {
            // Work is skipped only when both the shared setting and the local field yOrN already
            // hold the value, so a shared value changed elsewhere is still re-applied here.
            if (Gei.deX.RenderGuidesInBack == value && this.yOrN == value)
            {
                return;
            }

            this.yOrN = value;
            Gei.deX.RenderGuidesInBack = value;
            this.zGDB(true);
        }
    }

    public bool ShowGuideLocations
    {
        get
        {
            return Gei.deX.ShowGuideLocations;
        }

        set
        {
            if (Gei.deX.ShowGuideLocations == value && this.IOr0 == value)
            {
                return;
            }

            this.IOr0 = value;
            Gei.deX.ShowGuideLocations = value;
            this.zGDB(false);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool hGC7()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void rGCG(bool value)
    {
        // This uses the same double check as the properties above, on VEb and the field TOrC. On a
        // change it calls FGDn(true) and HGV6(null) rather than zGDB.
        if (Gei.deX.VEb == value && this.TOrC == value)
        {
            return;
        }

        this.TOrC = value;
        Gei.deX.VEb = value;
        this.FGDn(true);
        this.HGV6(null);
    }

    public bool SnapToGuides
    {
        get
        {
            return Gei.deX.SnapToGuides;
        }

        set
        {
            // There is no change check and no refresh here; the value is only stored in the shared
            // settings.
            Gei.deX.SnapToGuides = value;
        }
    }

    public bool LockGuides
    {
        get
        {
            return Gei.deX.LockGuides;
        }

        set
        {
            // Unlike the other guide flags, there is no local copy, so only the shared value
            // decides whether anything happens.
            if (Gei.deX.LockGuides == value)
            {
                return;
            }

            Gei.deX.LockGuides = value;
            this.eGbK().qO2n(true);
            this.zGDB(false);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public XrKJ.WrKo TGCn()
    {
        return Gei.deX.GlobalGuideColor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void NGCc(XrKJ.WrKo color)
    {
        // The color is written to three places: the local field nOr8, the shared settings and the
        // settings object from eGbK. A difference in either of the first two is enough to rewrite
        // all three.
        if (Gei.deX.GlobalGuideColor != color || this.nOr8 != color)
        {
            kQu.YQ6 settings = this.eGbK();
            this.nOr8 = color;
            Gei.deX.GlobalGuideColor = color;
            settings.GlobalGuideColor = color;
            this.zGDB(false);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public XrKJ.WrKo PGCE()
    {
        return Gei.deX.PageGuideColor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void GGCe(XrKJ.WrKo color)
    {
        // This works the same as NGCc, but for page guides, with HOrt as the local copy.
        if (Gei.deX.PageGuideColor != color || this.HOrt != color)
        {
            kQu.YQ6 settings = this.eGbK();
            this.HOrt = color;
            Gei.deX.PageGuideColor = color;
            settings.PageGuideColor = color;
            this.zGDB(false);
        }
    }

    public bool SnapToObjects
    {
        get
        {
            return Gei.deX.SnapToObjects;
        }

        set
        {
            Gei.deX.SnapToObjects = value;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool VGCR()
    {
        return Gei.deX.NEZ;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void tGCi(bool enabled)
    {
        // The flag is mirrored into r9L.u9t.Ygl0 only when the shared value actually changes.
        if (Gei.deX.NEZ != enabled)
        {
            Gei.deX.NEZ = enabled;
            r9L.u9t.Ygl0 = enabled;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public double gGCF()
    {
        return this.jOrz;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void YGCS(double value)
    {
        this.jOrz = value;
    }

    public void zGDb()
    {
        this.xGX5(true);
        this.DGv1(true, false);
        // The scroll is reset through uGDz when either coordinate of the cGCU offset is negative.
        // cGCU is read again before Y is checked.
        irxv.srxh offset = this.cGCU();
        if (offset.X >= 0.0)
        {
            offset = this.cGCU();
            if (offset.Y < 0.0)
            {
                this.uGDz();
            }
        }
        else
        {
            this.uGDz();
        }

        // Sizes and grid are rescaled to the current zoom after any reset.
        this.lGpj();
        this.wGbV().KOeN();
    }

    public void HGD0(bool selectionOnly = false)
    {
        if (MryA.pryg.op_Equality(Diagram, null))
        {
            return;
        }

        // With nothing selected there are no bounds to fit, so the view is left as it is.
        if (selectionOnly && this.dG0k() == 0)
        {
            return;
        }

        DrxM.prxs bounds = selectionOnly ? Selection.YgnU() : Diagram.H2tB(false);
        if (!selectionOnly)
        {
            xrnm.wrnp pageSize = N9O.N97.hgRl(Diagram).Size;
            dln.ulx adaptiveView = Client.bF35().CurrentAdaptiveView;
            // When the page reports egiC() and an adaptive view is active, that view's width and
            // height replace the page size.
            if (MryA.pryg.op_Inequality(adaptiveView, null) && N9O.N97.hgRl(Diagram).egiC())
            {
                pageSize.Width = adaptiveView.Width;
                pageSize.Height = adaptiveView.Height;
            }

            DrxM.prxs pageBounds = pageSize.CcIg();
            // For a whole-diagram fit, the diagram bounds are combined through YnXc with the page
            // rectangle, so the page area counts toward what must fit.
            bounds = lrVk.hrVA.YnXc(bounds, pageBounds.Xcj0(xrnm.wrnp.qcIZ), true);
        }

        // The offsets (15, 15, -30, -30) are added to the viewport to leave a margin; HGDC uses
        // the same margin.
        DrxM.prxs available = this.KGCZ() + new DrxM.prxs(15.0, 15.0, -30.0, -30.0);
        // The smaller of the two ratios is taken so that both width and height fit, then clamped
        // to 0.1–10. For example, available 970×570 and bounds 1940×570 give ratios 0.5 and 1.0,
        // so the zoom is 0.5.
        double zoom = this.AGpr(Math.Min(available.Width / bounds.Width, available.Height / bounds.Height));
        DrxM.prxs viewport = this.KGCZ();
        DrxM.prxs centered = lrVk.hrVA.Center(bounds * zoom, viewport.Jc7W());
        DrxM.prxs scaled = bounds * zoom;
        // The scroll is the scaled bounds' location minus the location Center gives them inside
        // the viewport, which places the content centered. It is applied after sGCJ has set the
        // zoom.
        irxv.srxh scrollPosition = -centered.Location + scaled.Location;
        this.sGCJ(zoom);
        this.WGb9().XFxe(scrollPosition);
        this.PGVJ(true);
    }

    public void HGDC(double width, System.Nullable<double> top = default)
    {
        DrxM.prxs available = this.KGCZ() + new DrxM.prxs(15.0, 15.0, -30.0, -30.0);
        // The zoom makes the given width fill the available width, clamped to 0.1–10. For example,
        // an available width of 970 and a width of 1940 give 0.5.
        double value = this.AGpr(available.Width / width);
        this.sGCJ(value);
        // YGD8 positions the page first. A supplied top then replaces only the vertical scroll and
        // keeps the horizontal position YGD8 chose.
        this.YGD8(false);
        if (top.HasValue == false)
        {
            return;
        }

        this.WGb9().XFxe(new irxv.srxh(this.WGb9().yFxh().X, top.Value));
    }

    public void YGD8(bool selectionOnly = false)
    {
        if (selectionOnly)
        {
            if (this.dG0k() == 0)
            {
                return;
            }

            // The selection bounds are scaled by the current zoom without changing it. The scroll
            // is then chosen so the selection sits centered in the viewport.
            DrxM.prxs selectionBounds = Selection.YgnU() * this.xGCy();
            DrxM.prxs selectionViewport = this.KGCZ();
            DrxM.prxs centeredSelection = lrVk.hrVA.Center(selectionBounds, selectionViewport.Jc7W());
            this.WGb9().XFxe(new irxv.srxh(selectionBounds.X - centeredSelection.X, selectionBounds.Y - centeredSelection.Y));
            return;
        }

        xrnm.wrnp pageSize = N9O.N97.hgRl(Diagram).Size;
        dln.ulx adaptiveView = Client.bF35().CurrentAdaptiveView;
        if (MryA.pryg.op_Inequality(adaptiveView, null) && N9O.N97.hgRl(Diagram).egiC())
        {
            pageSize.Width = adaptiveView.Width;
            pageSize.Height = adaptiveView.Height;
        }

        // A zero page width leaves nothing to center, so the scroll goes to BcjK.
        if (pageSize.Width == 0.0)
        {
            this.WGb9().XFxe(irxv.srxh.BcjK);
            return;
        }

        DrxM.prxs page = pageSize.CcIg() * this.xGCy();
        DrxM.prxs viewport = this.KGCZ();
        // Centering uses the viewport moved down by 15 and shortened by 15. A negative X is
        // clamped to 0, so the horizontal scroll written below is never positive.
        page = lrVk.hrVA.Center(page, viewport.Jc7W() + new DrxM.prxs(0.0, 15.0, 0.0, -15.0));
        page.X = Math.Max(0.0, page.X);
        // The vertical scroll is -15 for a page with height, which leaves a gap at the top, and 0
        // otherwise. The centered Y is not used.
        this.WGb9().XFxe(new irxv.srxh(-page.X, page.Height != 0.0 ? -15 : 0));
    }

    private void KGDt()
    {
        // The zoom is set to 1 while the point at the old view's center is kept at the center of
        // the resized view.
        DrxM.prxs view = this.oGCf();
        irxv.srxh center = view.Center;
        this.sGCJ(1.0);
        this.jGCQ(center - this.oGCf().Size.zcIi() / 2.0);
    }

    public void uGDz()
    {
        irxv.srxh target;
        // When MGta() holds, the target is BcjK. Otherwise pGtr() plus (10, 30), if pGtr() is not
        // BcjK, is subtracted from BcjK.
        if (this.MGta())
        {
            target = irxv.srxh.BcjK;
        }
        else
        {
            irxv.srxh margin = this.pGtr() != irxv.srxh.BcjK ? this.pGtr() + new irxv.srxh(10.0, 30.0) : irxv.srxh.BcjK;
            target = irxv.srxh.BcjK - margin;
        }

        this.jGCQ(target);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public double xGCy()
    {
        mRL.NRt diagram = this.Diagram;
        if (diagram is null)
        {
            // Without a diagram, the zoom is reported as 1.
            return 1.0;
        }

        return diagram.j2zN();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void sGCJ(double zoom)
    {
        // While yOjr is set, zoom requests are ignored.
        if (this.yOjr)
        {
            return;
        }

        // A zoom within 1e-5 of the current one is not reapplied. kGpO still runs if the zoom
        // differs from the last recorded zoom JOj7, and JOj7 is updated in either case.
        if (global::MathUtilities.MathExtensions.IsClose(this.xGCy(), zoom, 1e-05))
        {
            if (!global::MathUtilities.MathExtensions.IsClose(JOj7, zoom, 1e-05))
            {
                this.kGpO();
            }

            JOj7 = zoom;
            return;
        }

        // The view center is taken before zooming, so the same point can be placed at the center
        // of the new view.
        DrxM.prxs view = this.oGCf();
        irxv.srxh center = view.Center;
        this.xGX5(true);
        if (MryA.pryg.op_Inequality(this.Diagram, null))
        {
            ((E92.f9C)(object)this.Diagram.FFVG()).Diagram.w2z0(zoom);
        }

        this.lGpj();
        this.jGCQ(center - this.oGCf().Size.zcIi() / 2.0);
        this.kGpO();
        // sGVN is called only after sizes, scroll and caches have been updated.
        this.sGVN(System.EventArgs.Empty);
        JOj7 = zoom;
    }

    private double AGpr(double zoom)
    {
        // Every computed zoom from HGD0 and HGDC passes through here, so fitted zooms stay between
        // 0.1 and 10.
        return global::MathUtilities.MathExtensions.Clamp(zoom, 0.1, 10.0);
    }

    private void lGpj()
    {
        double zoom = this.xGCy();
        this.WGb9().rYZQ(this.sGb1() * zoom);
        this.WGb9().SYZP(OGza * zoom);
        Qw3.kwG grid = this.aGzN;
        xrnm.wrnp canvasSize = this.cGbd();
        grid.BYLA(canvasSize.hcIq(this.sGb1()) * zoom);
        // The ratio must be read from jGzB before eOyc sets its new zoom. For example, an old zoom
        // of 0.5 and a new one of 1.0 give 2, so stored bounds of 100×50 become 200×100.
        double ratio = zoom / this.jGzB.SOyn();
        this.jGzB.eOyc(zoom);
        this.PGzb.eOyc(zoom);
        this.QGpG(this.jOjj * ratio);
    }

    private void kGp7()
    {
        // The cGCU offset is scaled to the current zoom and passed to both jGzB and PGzb.
        irxv.srxh offset = this.cGCU() * this.xGCy();
        jGzB.NF8m(offset);
        PGzb.NF8m(offset);
    }

    private void QGpG(DrxM.prxs bounds)
    {
        // Negative sizes are clamped to 0 before the bounds are stored, and the offsets are
        // refreshed on every call.
        if (bounds.Width < 0.0)
        {
            bounds.Width = 0.0;
        }

        if (bounds.Height < 0.0)
        {
            bounds.Height = 0.0;
        }

        this.jOjj = bounds;
        this.kGp7();
    }

    private void kGpO()
    {
        // While BOjG is set, this refresh does nothing.
        if (this.BOjG)
        {
            return;
        }

        this.WGH6();
        this.cGH9();
        // Both cached Jrb4 objects are disposed and cleared; a null field is skipped.
        BrbP.Jrb4 first = this.kGzo;
        if (first != null)
        {
            first.Dispose();
        }

        this.kGzo = null;
        BrbP.Jrb4 second = this.KGzK;
        if (second != null)
        {
            second.Dispose();
        }

        this.KGzK = null;
        this.PGVJ(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool PGCd()
    {
        return q0Y.U0i.KOFR(this.dGCA());
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void rGzi(System.EventHandler handler)
    {
        // Handlers are kept in yOj2, and oGp2 raises them with this as the sender and empty
        // arguments.
        this.yOj2.Add(handler, true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void mGz3(System.EventHandler handler)
    {
        this.yOj2.Remove(handler);
    }

    internal void oGp2()
    {
        this.yOj2.Raise(this, System.EventArgs.Empty);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public P09.T0R dGCA()
    {
        return this.NOjg;
    }

    [System.Runtime.CompilerServices.SpecialName]
    private void dGC6(P09.T0R value)
    {
        this.NOjg = value;
    }

    public System.IDisposable rGpg()
    {
        // Returns the IDisposable from Disposal.DisposableAction.Set, built from a delegate over
        // UGBp and the value UOjq.
        return Disposal.DisposableAction.Set(new sHu.JHH<bool>(this.UGBp), this.UOjq);
    }
}
