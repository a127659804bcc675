/*
 * Three classes work together here: mTI keeps a map from ids to a bool value, a separate set of
 * marked ids and a list of change listeners. VTP<TElement> is an abstract node that tracks a hover
 * flag and builds its margins and heights from overridable hooks. ATN<TElement> is an abstract
 * view over such a node. Pointer movement in ATN hit-tests a point, pushes the hover result into
 * its VTP and redraws through the element. ATN can also show one optional control, which takes
 * pointer handling away from the view while the pointer is over it.
 */
using System;
using System.Collections.Generic;

namespace WTr
{
    public class mTI
    {
        /// <summary>
        /// Whether an id is a key here is what jhmp tests; the stored bool is what zhmz returns.
        /// </summary>
        private readonly Dictionary<Guid, bool> _entries;

        /// <summary>
        /// Kept apart from _entries: uhmr with present false removes an id from both, but Jhm6 can
        /// mark an id that has no entry.
        /// </summary>
        private readonly Jr9.brh<Guid> _marked;

        /// <summary>
        /// Handlers are added and removed through khmK and invoked together by vhmA.
        /// </summary>
        private readonly rVz.qVm _changedListeners;

        public IEnumerable<Guid> mhWt()
        {
            return _entries.Keys;
        }

        /// <summary>
        /// The value and the mark each move from oldId to newId only if oldId holds them, and an
        /// existing entry for newId is overwritten. Example: entries {A:true}, marked {A};
        /// thmY(A,B) leaves entries {B:true}, marked {B}.
        /// </summary>
        public void thmY(Guid oldId, Guid newId)
        {
            bool value;
            if (_entries.TryGetValue(oldId, out value))
            {
                // Removing before assigning means a call with oldId equal to newId still ends with
                // the entry present.
                _entries.Remove(oldId);
                _entries[newId] = value;
            }
            if (_marked.Remove(oldId))
            {
                _marked.Add(newId);
            }
        }

        public void Jhm6(Guid id, bool marked)
        {
            if (!marked)
            {
                _marked.Remove(id);
            }
            else
            {
                _marked.Add(id);
            }
        }

        /// <summary>
        /// With present true the value is set (false by default) and the mark is left as it is;
        /// with present false the id loses both.
        /// </summary>
        public void uhmr(Guid id, bool present, bool value = false)
        {
            if (!present)
            {
                _entries.Remove(id);
                _marked.Remove(id);
            }
            else
            {
                _entries[id] = value;
            }
        }

        public bool jhmp(Guid id)
        {
            return _entries.ContainsKey(id);
        }

        public bool jhmX(Guid id)
        {
            return _marked.Contains(id);
        }

        public event EventHandler khmK
        {
            add
            {
                _changedListeners.Add(value, true);
            }
            remove
            {
                _changedListeners.Remove(value);
            }
        }

        public void vhmA()
        {
            _changedListeners.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each entry key is resolved to a node through element.y9g, and GC4Z(false,false) is
        /// called on it inside the scope returned by G9n. Ids whose node is missing or is not an
        /// ETU.jTp&lt;TNode&gt; are skipped.
        /// </summary>
        public void mhmj<TNode>(fQd.wQx element, bool notify = true) where TNode : fQd.wQx
        {
            using (var suspension = element.G9n())
            {
                foreach (var id in Wgh.zgc.ITqD<Guid>(mhWt()))
                {
                    var node = element.y9g(id) as ETU.jTp<TNode>;
                    if (node == null) continue;
                    node.GC4Z(false, false);
                }
            }
            // The change is raised once, after the using block has disposed the scope, and only
            // when notify is true.
            if (notify)
            {
                vhmA();
            }
        }

        /// <summary>
        /// Both collections are emptied, but listeners are kept and no change is raised.
        /// </summary>
        public void XhmL()
        {
            _entries.Clear();
            _marked.Clear();
        }

        /// <summary>
        /// Returns false both for an id with no entry and for one stored as false.
        /// </summary>
        public bool zhmz(Guid id)
        {
            return _entries.TryGetValue(id, out var value) && value;
        }

        public bool uhWw(IEnumerable<Guid> ids)
        {
            return Wgh.zgc.rTqk<Guid>(_entries.Keys, ids);
        }

        /// <summary>
        /// The same VxDz.txDm.oWct5B call also opens the VTP and ATN constructors.
        /// </summary>
        public mTI()
        {
            VxDz.txDm.oWct5B();
            _entries = new Dictionary<System.Guid, bool>();
            _marked = new Jr9.brh<System.Guid>();
            _changedListeners = new rVz.qVm();
        }
    }
}

namespace gT3
{
    public abstract class VTP<TElement> : Ou9.euE where TElement : fQd.wQx
    {
        /// <summary>
        /// Written only through xhWR, which ATN.KhWc calls. It is read by QC4w and by the hover
        /// filter in ATN.uhWD.
        /// </summary>
        private bool _hovered;

        public TElement phWW()
        {
            return (TElement)GetController();
        }

        public VTP<TElement> ehWJ()
        {
            return (VTP<TElement>)GetParent();
        }

        public bool EhWq()
        {
            return phWW() is Pb1.Nb5;
        }

        public bool shWO()
        {
            return _hovered;
        }

        public void xhWR(bool hovered)
        {
            _hovered = hovered;
        }

        /// <summary>
        /// Adds 3 when oC4v holds. phWa does the same for NC4r, so chWg is 0, 3 or 6.
        /// </summary>
        public virtual int IC4q()
        {
            if (oC4v())
            {
                return 3;
            }
            return 0;
        }

        public int phWa()
        {
            if (NC4r())
            {
                return 3;
            }
            return 0;
        }

        public int chWg()
        {
            return IC4q() + phWa();
        }

        /// <summary>
        /// Either 23 or 26; the same 23 is the base height used in ATN.JhWo.
        /// </summary>
        public int nhWk()
        {
            return 23 + IC4q();
        }

        public virtual int QC40()
        {
            return 16;
        }

        public virtual int fC4W()
        {
            return 15;
        }

        public virtual int nC4g()
        {
            return 0;
        }

        /// <summary>
        /// bhW1, ShWQ and mhWE build on one another. Example: nC4g 0, oC4v true, NC4r true and zC4I
        /// 4 give bhW1 3, ShWQ 7 and mhWE 10.
        /// </summary>
        public int bhW1()
        {
            return nC4g() + IC4q();
        }

        public int ShWQ()
        {
            return phWa() + zC4I();
        }

        public int mhWE()
        {
            return bhW1() + ShWQ();
        }

        /// <summary>
        /// With the default hooks this is 16 + 15 = 31.
        /// </summary>
        public int dhWl()
        {
            return QC40() + fC4W();
        }

        public virtual bool NC4r()
        {
            return false;
        }

        public virtual bool oC4v()
        {
            return false;
        }

        public virtual bool cC4u()
        {
            return false;
        }

        public virtual int zC4I()
        {
            return 0;
        }

        /// <summary>
        /// zC4I serves as the top margin and is also subtracted in shWm.
        /// </summary>
        public override int GetTopMargin()
        {
            return zC4I();
        }

        public virtual bool QC4w()
        {
            if (shWO())
            {
                // Hover counts only while neither IsHidden nor IsDisposed holds.
                if (!IsHidden()) return !IsDisposed();
            }
            return false;
        }

        /// <summary>
        /// Either IsHidden or IsDisposed rules it out first; after that, Current is enough, and otherwise IsAncestorCurrent
        /// decides.
        /// </summary>
        public virtual bool JC4X()
        {
            if (IsHidden())
            {
                return false;
            }
            if (IsDisposed())
            {
                return false;
            }
            if (Current)
            {
                return true;
            }
            return IsAncestorCurrent();
        }

        /// <summary>
        /// Needs a non-null parent. It compares this node with what Wgh.zgc.cTq1 picks from the
        /// parent's children, and fC4Q does the same with RTqu.
        /// </summary>
        public virtual bool eC4A()
        {
            return Wgh.zgc.cTq1<tQX.ElementBase>(GetParent().GetChildren()) == this;
        }

        public virtual bool fC4Q()
        {
            return Wgh.zgc.RTqu<tQX.ElementBase>(GetParent().GetChildren()) == this;
        }

        /// <summary>
        /// Nothing happens unless the controller's OCUj returns true. Oh0k is then called only when
        /// the controller is a uTC.ETT and not a Pb1.Nb5.
        /// </summary>
        public override void OnToggle()
        {
            if (!GetController().OCUj())
            {
                return;
            }
            var element = GetController() as uTC.ETT;
            if (element != null && !EhWq())
            {
                element.Oh0k();
            }
        }

        /// <summary>
        /// Example: bounds with Bottom 40 and zC4I 4 give (0, 36); if q9i returns null the result
        /// is (0, 0).
        /// </summary>
        public global::Geometry.Vector2D shWm()
        {
            var bounds = ((fQd.wQx)phWW()).q9i(this);
            if (bounds == null)
            {
                return new global::Geometry.Vector2D(0d, 0d);
            }
            double offset = bounds.Bottom - zC4I();
            return new global::Geometry.Vector2D(0d, offset);
        }

        protected VTP()
        {
            VxDz.txDm.oWct5B();
        }
    }
}

namespace OTJ
{
    public abstract class ATN<TElement> : EQe.wQK where TElement : fQd.wQx
    {
        /// <summary>
        /// Set only by ShWn, which creates or disposes ShW6 to match it.
        /// </summary>
        private bool _showingControl;
        /// <summary>
        /// Bounds of this control are excluded from hover in mCRh, and points inside it are kept
        /// from base handling in VCRx.
        /// </summary>
        public kGL.FGj ShW6;

        /// <summary>
        /// Subclasses draw with the given pen for the nodes the filter accepts; uhWD passes the
        /// 2-wide pen and a Current filter.
        /// </summary>
        protected abstract void FC4p(Ix7j.jx7C canvas, global::Strokes.StrokePen pen, HgT.ag8<gT3.VTP<TElement>> filter);

        public gT3.VTP<TElement> jhWd()
        {
            return (gT3.VTP<TElement>)Aes();
        }

        public TElement UhWH()
        {
            return jhWd().phWW();
        }

        protected ATN(tQX.ElementBase owner) : base(owner)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// ShWV gives a 1-wide pen and shWf a 2-wide pen.
        /// </summary>
        public global::Strokes.StrokePen ShWV()
        {
            return norratra.HtN.avcn().MvIp().lm7n(1d);
        }

        public global::Strokes.StrokePen shWf()
        {
            return norratra.HtN.avcn().VvI6().lm7n(2d);
        }

        public bool ohWe()
        {
            return jhWd().shWO();
        }

        /// <summary>
        /// Acts only when the hover state changes, so repeated calls with the same value do
        /// nothing. Entering calls PC4M and leaving calls CC42, then the element is asked to
        /// refresh through j9l.
        /// </summary>
        public void KhWc(bool hovered)
        {
            if (jhWd().shWO() != hovered)
            {
                jhWd().xhWR(hovered);
                if (jhWd().shWO())
                {
                    PC4M();
                }
                else
                {
                    CC42();
                }
                if (UhWH() is fQd.wQx element) element.j9l(Aes(), true);
            }
        }

        public virtual void PC4M()
        {
        }

        protected virtual void CC42()
        {
        }

        /// <summary>
        /// The view counts as hovered when the point lies in its hit area but not inside ShW6. The
        /// hit area is qC4o for a YCI.PC1 node and ClientRectangle otherwise.
        /// </summary>
        internal override void mCRh(global::Geometry.Vector2D point)
        {
            base.mCRh(point);
            gxqi.Qxqy hitArea = default;
            if (Aes() is YCI.PC1)
            {
                hitArea = qC4o();
            }
            else
            {
                hitArea = ClientRectangle;
            }
            KhWc(hitArea.Contains(point) && !(ShW6 != null && ShW6.Bounds.Contains(point)));
        }

        /// <summary>
        /// Leaving always clears hover, through the same change check in KhWc.
        /// </summary>
        internal override void GCRd()
        {
            base.GCRd();
            KhWc(false);
        }

        public virtual gxqi.Qxqy qC4o()
        {
            return ClientRectangle;
        }

        public void ehWb(Ix7j.jx7C canvas)
        {
            // Nothing is drawn while IsHidden or IsDisposed holds, matching the checks in JC4X.
            if (Aes().IsDisposed() || Aes().IsHidden())
            {
                return;
            }
            cC4j(canvas);
        }

        public virtual void cC4j(Ix7j.jx7C canvas)
        {
        }

        /// <summary>
        /// With byHover set, VC4C paints according to each node's hover flag; otherwise FC4p draws
        /// Current nodes with the 2-wide pen.
        /// </summary>
        public void uhWD(Ix7j.jx7C canvas, bool byHover = false)
        {
            if (byHover)
            {
                VC4C(canvas, new HgT.ag8<gT3.VTP<TElement>>(node => node.shWO()));
            }
            else
            {
                FC4p(canvas, shWf(), new HgT.ag8<gT3.VTP<TElement>>(node => node.Current));
            }
        }

        /// <summary>
        /// The painted rectangle is qC4o shifted by Location when the node is active, and the whole
        /// Bounds otherwise.
        /// </summary>
        protected virtual void VC4C(Ix7j.jx7C canvas, HgT.ag8<gT3.VTP<TElement>> isActive)
        {
            canvas.tCym(norratra.HtN.avcn().aCen().Pm7S(), isActive(jhWd()) ? qC4o() + Location : Bounds);
        }

        /// <summary>
        /// Top and left lines are inset by half the pen width, rounded down: width 2 gives 1 and
        /// width 1 gives 0. The middle and right lines use fWym and RWyv without that inset.
        /// </summary>
        protected void XhW7(Ix7j.jx7C canvas, global::Strokes.StrokePen pen, gxqi.Qxqy bounds, bool top, bool middle, bool left = true, bool right = true)
        {
            double i = global::Shared.Numerics.NumberExtensions.Floor(pen.Width / 2d);
            if (top)
            {
                canvas.oCyy(pen, new global::Geometry.Vector2D(bounds.Left, bounds.Top + i), new global::Geometry.Vector2D(bounds.Right, bounds.Top + i));
            }
            if (middle)
            {
                canvas.oCyy(pen, new global::Geometry.Vector2D(bounds.Left, bounds.fWym()), new global::Geometry.Vector2D(bounds.Right, bounds.fWym()));
            }
            if (left)
            {
                canvas.oCyy(pen, new global::Geometry.Vector2D(bounds.Left + i, bounds.Bottom), new global::Geometry.Vector2D(bounds.Left + i, bounds.Top));
            }
            if (right)
            {
                canvas.oCyy(pen, new global::Geometry.Vector2D(bounds.RWyv(), bounds.Bottom), new global::Geometry.Vector2D(bounds.RWyv(), bounds.Top));
            }
        }

        /// <summary>
        /// Example: height 15 and bhW1 3 give ceil(4 + 3) + 1 = 8; height 14 and bhW1 0 give
        /// ceil(4.5) + 1 = 6.
        /// </summary>
        public double JhWo(double height)
        {
            return global::Shared.Numerics.NumberExtensions.Ceiling((23d - height) / 2d + jhWd().bhW1()) + 1d;
        }

        /// <summary>
        /// The editor starts visible only while the node is hovered.
        /// </summary>
        public Eff.wfO jhW8(string a)
        {
            Eff.wfO editor = new Eff.wfO(a, Quaratia.Platform.ControlSize.Micro, true, true, Quaratia.Platform.ControlContext.Panel);
            editor.Visible = this.ohWe();
            return editor;
        }

        public bool LhWS()
        {
            return _showingControl;
        }

        /// <summary>
        /// The control is created through jC4K and added when shown. When hidden it is removed with
        /// cC2p, disposed and cleared.
        /// </summary>
        public void ShWn(bool show)
        {
            if (_showingControl == show)
            {
                return;
            }
            _showingControl = show;
            if (_showingControl)
            {
                ShW6 = jC4K();
                AddControl(ShW6, true);
            }
            else if (ShW6 != null)
            {
                cC2p(ShW6);
                ShW6.Dispose();
                ShW6 = null;
            }
        }

        public virtual kGL.FGj jC4K()
        {
            return null;
        }

        /// <summary>
        /// Points inside ShW6 stop here, so base.VCRx only sees points outside the control.
        /// </summary>
        internal override void VCRx(global::Geometry.Vector2D point)
        {
            gxqi.Qxqy b = default;
            if (ShW6 != null)
            {
                b = ShW6.Bounds;
                if (b.Contains(point))
                {
                    return;
                }
            }
            base.VCRx(point);
        }
    }
}
