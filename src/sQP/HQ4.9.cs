/*
 * Handles clipboard commands, deferred refresh work, client and document event wiring, and diagram
 * switching for the grid. Copy and Paste give the editors in TGzz the first chance, then pass to
 * LGz8 for the selection. UpdateEditors, lGD5 and SGDy set a pending flag and return when
 * Client.rFYh() is true, and uGDS later runs each pending action and clears its flag. The Client
 * and Diagram setters detach handlers from the old value before storing the new one and attaching
 * to it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Saving;
using FRF;
using mRL;

namespace sQP
{
public partial class HQ4 : GridDefinitions.GridDefinition
{
    /// <summary>
    /// When nGNa() is true nothing is copied, not even by an editor. The first editor whose fFjb()
    /// and Copy() both return true ends the search. LGz8 copies only when the selection is
    /// non-empty.
    /// </summary>
    public bool Copy(bool copyText = false)
    {
        if (nGNa())
        {
            return false;
        }
        foreach (E0G.Q0q editor in TGzz)
        {
            if (editor.fFjb() && editor.Copy())
            {
                return true;
            }
        }
        if (Selection.Count != 0)
        {
            return LGz8.Copy(copyText);
        }
        return false;
    }
    public bool Paste(bool fromContextMenu = false)
    {
        // Unlike Copy, the editors are offered the paste before the nGNa() check, so a paste can
        // go to an editor even when nGNa() is true.
        if (FHt.jHD.b2eI<E0G.Q0q>(TGzz, editor => editor.fFjb() && editor.Paste()))
        {
            return true;
        }
        if (nGNa())
        {
            return false;
        }
        // A context-menu paste passes the position from IG8s(); other pastes pass null.
        return LGz8.Paste(fromContextMenu ? IG8s() : (irxv.srxh?)null);
    }
    public void nGD3(IEnumerable<sR1> a)
    {
        ((BNr.nNy)Client.jF3w()).oyk(a);
    }
    public void PasteAsTable()
    {
        LGz8.PasteAsTable();
    }
    public void PasteAsImage(bool fromContextMenu)
    {
        LGz8.PasteAsImage(fromContextMenu ? IG8s() : (irxv.srxh?)null);
    }
    public void PasteAsPlainText(bool fromContextMenu)
    {
        // When TG8Q() returns an object, the plain-text paste goes only to it and LGz8 is not
        // called.
        if (TG8Q() != null)
        {
            TG8Q().CFSV();
            return;
        }
        LGz8.PasteAsPlainText(fromContextMenu ? IG8s() : (irxv.srxh?)null);
    }
    /// <summary>
    /// Applies flag a through iq1l, using one of two paths that return different results.
    /// </summary>
    public bool FGDF(bool a)
    {
        yLB.CompositeEdit obj;
        long num;
        long num2;
        if (TG8Q() != null)
        {
            // Saves the current selection range so it can be selected again after the text is
            // replaced.
            num = TG8Q().IFS5();
            num2 = TG8Q().jFSQ();
            P5x.t5b a2 = TG8Q().HFSW();
            // The value from HFSW() is used when it is not blank, otherwise the whole
            // AttributedString. If both are blank the text is left as it is, but true is still
            // returned.
            if (aFR.InlineExtensions.IsNotBlank(a2))
            {
                a2.iq1l(a);
                TG8Q().AFSH(a2);
            }
            else
            {
                P5x.t5b attributedString = TG8Q().AttributedString;
                if (aFR.InlineExtensions.IsNotBlank(attributedString))
                {
                    attributedString.iq1l(a);
                    TG8Q().AttributedString = attributedString;
                }
            }
            TG8Q().Select(num, num2);
            return true;
        }
        // With no text editor, each IHasText object with non-blank text adds one edit to a single
        // composite, so the change is applied through SGpA as one edit.
        obj = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
        using var enumerator = FHt.jHD.S2Eh<IHasText>(tG0S()).GetEnumerator();
        while (enumerator.MoveNext())
        {
            IHasText current = enumerator.Current;
            P5x.t5b attributedString2 = current.AttributedString;
            if (aFR.InlineExtensions.IsNotBlank(attributedString2))
            {
                // The change is made on the value returned by Tq1O, not on the stored
                // AttributedString, and the edit assigns it to the object.
                P5x.t5b aSq = attributedString2.Tq1O();
                aSq.iq1l(a);
                obj.Add(oBY.zBi.hOdR((sR1)current, aSq));
            }
        }
        // Objects with blank text are skipped. If every object is skipped, SGpA still receives an
        // empty composite.
        return SGpA(obj, false);
    }
    public void PasteAsAnnotation()
    {
        LGz8.PasteAsAnnotation();
    }
    public void PasteIncludingLocked(bool fromContextMenu = false)
    {
        LGz8.PasteIncludingLocked(fromContextMenu ? IG8s() : (irxv.srxh?)null);
    }
    public void PasteStyle()
    {
        LGz8.PasteStyle();
    }
    public iej.eew Client
    {
        get
        {
            return qOrF;
        }
        // Handlers are removed from the old client first, so its document events stop reaching
        // this grid. Setting the same client again leaves exactly one set of subscriptions.
        private set
        {
            if (qOrF != null)
            {
                qOrF.MF3x().DocumentChanged -= GGDd;
                qOrF.MF3x().DocumentChangeReceived -= XGD4;
                qOrF.GF3z().m2gu(NGDJ);
            }
            qOrF = value;
            if (qOrF != null)
            {
                qOrF.MF3x().DocumentChanged += GGDd;
                qOrF.MF3x().DocumentChangeReceived += XGD4;
                qOrF.GF3z().g2g1(NGDJ);
            }
        }
    }
    /// <summary>
    /// Runs the work that was deferred while rFYh() was true. The order of the steps is kept.
    /// </summary>
    public void uGDS()
    {
        if (pGzs)
        {
            qGHe();
            pGzs = false;
        }
        gGzC.lOpY(!cGzZ);
        // A full refresh (cGzZ) replaces the per-item work, so cGzw, NGzT and xGzf are cleared
        // without being processed. Otherwise uGVd runs once for each queued item.
        if (cGzZ)
        {
            PGVJ(wGzP);
            cGzZ = false;
            wGzP = false;
            cGzw.Clear();
            NGzT.Clear();
            xGzf = false;
        }
        else if (FHt.jHD.F2en<DrxM.prxs>(cGzw))
        {
            foreach (DrxM.prxs item in cGzw)
            {
                uGVd(item);
            }
            cGzw.Clear();
        }
        // xGzf makes a single WGV5(null) call replace the per-item calls for the items in NGzT.
        if (xGzf)
        {
            WGV5(null);
        }
        else
        {
            foreach (DrxM.prxs item in NGzT)
            {
                WGV5(item);
            }
        }
        NGzT.Clear();
        xGzf = false;
        if (UOrJ)
        {
            lGD5();
            UOrJ = false;
        }
        if (rGzh)
        {
            EGHZ();
            rGzh = false;
        }
        if (oGzM)
        {
            vGVs();
            oGzM = false;
        }
        // When zOr4 and NOry are both set, only SGDy runs and both flags are cleared.
        if (zOr4)
        {
            SGDy(EventArgs.Empty);
            zOr4 = false;
            NOry = false;
        }
        else if (NOry)
        {
            UpdateEditors();
            NOry = false;
        }
        if (YO77)
        {
            oGX8();
            YO77 = false;
        }
    }
    public void UpdateEditors()
    {
        // When rFYh() is true, the update is recorded in NOry and uGDS fires it later.
        if (Client.rFYh())
        {
            NOry = true;
            return;
        }
        Client.KF3R().UpdateEditors.Fire();
    }
    public void lGD5()
    {
        if (Client.rFYh())
        {
            UOrJ = true;
            return;
        }
        PGzb.WYUT(false, false);
        jGzB.WYUT(false, false);
    }
    public void SGDy(EventArgs a)
    {
        if (Client.rFYh())
        {
            zOr4 = true;
            return;
        }
        // Runs in the scope returned by WGps() and raises uOr2 last, after the layer, view and
        // FGDn updates.
        using (WGps())
        {
            // With an empty selection, the layer comes from nGt7() and the diagram from BG8H().
            // tGtf() also forces BG8H() for the diagram.
            Layer from = (Selection.IsEmpty() ? nGt7() : CRj.LogicExtensions.CommonLayer(Selection));
            NRt pageViews = ((Selection.IsEmpty() || tGtf()) ? BG8H() : CRj.LogicExtensions.CommonDiagram(Selection));
            jGXQ(pageViews, from);
            if (!qOjO && q0Y.U0i.Shape(dGCA()))
            {
                yGpn();
            }
            KGbb().jOSq = null;
            FGDn(false);
            uOr2.Raise(this, a);
        }
    }
    private void NGDJ(object a, EventArgs b)
    {
        PGv3(null, false, true);
    }
    /// <summary>
    /// Change events from both sources act only when bF35() is non-null. Received changes use sn2H
    /// and Tn2w, and local changes use Gn2a and Bn2W, each with iGDk.
    /// </summary>
    private void XGD4(object a, C5a.j5B<DocumentChangeAction> b)
    {
        if (Client.bF35() != null)
        {
            Client.bF35().sn2H(iGDk);
            Client.bF35().Tn2w(iGDk);
        }
    }
    private void GGDd(object a, C5a.j5B<DocumentChangeAction> b)
    {
        if (Client.bF35() != null)
        {
            Client.bF35().Gn2a(iGDk);
            Client.bF35().Bn2W(iGDk);
        }
    }
    public E92.f9C HGNR()
    {
        return (E92.f9C)Diagram.FFVG();
    }

    public NRt JGN3()
    {
        return HGNR().Diagram;
    }
    private olb.ElV HGNS()
    {
        return Client.bF35().Cn2r();
    }
    internal dln.ulx UGNy()
    {
        return Client.bF35().CurrentAdaptiveView;
    }

    /// <summary>
    /// Rebuilds the diagram view within a Client.mRo scope, then runs PGVJ(true) and updates the
    /// placed part of the selection.
    /// </summary>
    private void iGDk(object a, EventArgs b)
    {
        if (Diagram == null)
        {
            return;
        }
        using (Client.mRo(false, null))
        {
            lj5.pjF SFyq = new lj5.pjF(UGNy(), Diagram, true, false, false, MGta(), false, false);
            HGNR().Update(SFyq);
            WGbh().mO5m();
            eGbK().CO2I();
            PGVJ(true);
            TGvF(CRj.LogicExtensions.Placed(Selection), false, true);
        }
    }

    public IEnumerable<sR1> DiagramObjects
    {
        get
        {
            if (Diagram == null)
            {
                return FHt.jHD.h210<sR1>();
            }
            IEnumerable<sR1> source;
            if (nG8B() != null && hGC7())
            {
                source = BG8H().DiagramObjects;
            }
            else if (MGta())
            {
                source = FHt.jHD.D2EN<EIy.G9z, sR1>(yGtZ().PanelDiagrams, (EIy.G9z m) => m.VyuD, false);
            }
            else
            {
                source = Diagram.DiagramObjects;
            }
            return WGDA(source, eGXx());
        }
    }

    public IEnumerable<sR1> WGNd()
    {
        if (Diagram == null)
        {
            return FHt.jHD.h210<sR1>();
        }
        if (nG8B() != null && hGC7())
        {
            return BG8H().u2tX();
        }
        if (MGta())
        {
            return FHt.jHD.B2eT<DynamicPanel>(yGtZ());
        }
        return Diagram.u2tX();
    }
    public IEnumerable<sR1> AGNA()
    {
        return Diagram.i2z8();
    }
    private IEnumerable<sR1> EGNs()
    {
        if (BG8H() == null)
        {
            return CRj.LogicExtensions.InLayer(DiagramObjects, nGt7(), false);
        }
        return CRj.LogicExtensions.InLayer(BG8H().DiagramObjects, nGt7(), false);
    }
    public NRt Diagram
    {
        get
        {
            return uOrd;
        }
        set
        {
            pGNQ(true);
            using (WGps())
            {
                if (Diagram != null)
                {
                    Diagram.d2zP(false);
                    Diagram.KgrI(fGDo);
                }
                RepeaterFunctions.AllowEveryCache(value, true);
                SGD6();
                uOrd = value;
                eGbK().MO2S();
                gGba().LOOH();
                if (Diagram != null)
                {
                    Diagram.d2zP(true);
                    Diagram.Wgrc(fGDo);
                    FGDQ();
                    lGpj();
                    // Every included Screenshot in the flattened object tree of the new diagram
                    // has its image state invalidated.
                    foreach (Screenshot screenshot in FHt.jHD.S2Eh<Screenshot>(CRj.LogicExtensions.Included(CRj.LogicExtensions.Flattened(uOrd.DiagramObjects, false, true, true, true, false, false, null))))
                    {
                        screenshot.InvalidateImageState();
                    }
                }
                qGHe();
                PGVJ(true);
                bGDf();
            }
            // oGX8 runs after the WGps() scope has ended.
            oGX8();
        }
    }
    public bool CGNU()
    {
        return iOrk;
    }
    public void pGNQ(bool a)
    {
        iOrk = a;
    }
}
}
