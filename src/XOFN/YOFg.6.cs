using System;
using System.Collections.Generic;
using B148;
using f1JK;
using j1J6;
using k18N;
using lIy9;
using m12L;
using pIyO;
using q1JU;
using S18i;

namespace XOFN
{
    /// <summary>
    /// The element's state, construction, disposal, text and event lists (the readable twin of this
    /// part is Widgets.Widget; the C twin is GnV.JnP).
    /// </summary>
    public partial class YOFg : IDisposable
    {
        private bool readOnly;
        private string text;
        private string toolTip;
        private Quaratia.Platform.Position anchor;
        private bool acceptsInput;
        private bool focusable;
        private bool focused;
        private bool locked;
        private bool clipsChildren;
        private bool disposed;
        private static readonly IDisposable[] EmptyDisposables = new IDisposable[0];
        // Objects disposed with this element; the shared empty array until the first pOFV.
        private IEnumerable<IDisposable> disposables = EmptyDisposables;
        // Where the last mouse event happened, in root coordinates; the host sets it before
        // dispatching (twin: SharedContext).
        public static global::Quaratia.Geometry.Vector2D WOjC;
        // The control whose hint sOFA last showed.
        private static YOFg toolTipControl;
        private bool zOb9;
        private SimpleWeakEvent iObH;
        private SimpleWeakEvent tObO;
        private SimpleWeakEvent lOjp;
        private SimpleWeakEvent tOj2;
        private SimpleWeakEvent rObe;
        private SimpleWeakEvent uObf;
        private SimpleWeakEvent VObv;
        private SimpleWeakEvent sObC;
        private SimpleWeakEvent PObR;
        private SimpleWeakEvent NObi;
        private SimpleWeakEvent locationChanged;
        private SimpleWeakEvent requestedSizeChanged;
        private WeakEvent<X12q> resized;
        private WeakEvent<P1J1> mouseDown;
        private WeakEvent<P1J1> mObc, gObV, rObU, HObI, oOby, iObs, SOb1, xObA, UObM, WObq, tObL, BObF;
        private WeakEvent<u18g> CObT, lObj, BObb, SObB, lObY, kOb3, XObG;
        private WeakEvent<i1Ju> hObg;
        private WeakEvent<p18b> oObP, COb5, wOb8;
        private WeakEvent<r1JR> bOb4;
        private WeakEvent<r144> HObp;
        protected Quaratia.UI.Controls.ControlHost sObE;
        private YUp2.JUpJ KObw;
        private YOFg pObt;
        private global::Geometry.Size2D RObd;
        private global::Geometry.Size2D hObm;
        private BAW8.BoundingBox GObh;
        private global::Quaratia.Geometry.Vector2D iObo;
        private bool JObQ;
        private bool GObu;
        private bool oObn;
        private bool hOb0;
        private bool UObW;
        private bool wObX;
        private bool VObZ;
        private int XObS;
        private double kObK;
        private FontServices.FontSpec CObl;
        private string YOba, nObk, JOb7;
        private bool jObD;
        private bool zOb2;
        private BMwZ.mMwX NOb6;
        // The text an inline edit started from, attached to the edited element (read by AFrF).
        public static readonly global::Prototype.Library.PropertyKey<string> XObJ = new global::Prototype.Library.PropertyKey<string>(nameof(XObJ), null);
        internal readonly VVJB.cVJj<object, object> jObz;

        public YOFg()
        {
            dLvA.DLvO.MTTr();
            // Minus one in both dimensions marks the requested size as not yet set.
            hObm = new global::Geometry.Size2D(-1d, -1d);
            oObn = true;
            UObW = true;
            CObl = B12G.C123.v128().iUY9();
            // nObk stays null, so the background is transparent until a colour key is set.
            YOba = "36";
            JOb7 = "36";
            jObz = new VVJB.cVJj<object, object>();
            Anchor = Quaratia.Platform.Position.TopLeft;
            eOsH(Quaratia.Platform.BorderStyle.None);
            jFry(false);
        }

        public virtual bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        public virtual string Text
        {
            get { return text; }
            set { text = value; }
        }

        public virtual string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }

        /// <summary>
        /// Shows the hint of the hovered control, or of its nearest ancestor that has one, at the
        /// mouse point WOjC; null, or no hint above it, hides the hint shown before. Moving within
        /// the control whose hint is shown changes nothing. Twins: GnV.JnP.ShowToolTip (C),
        /// Qw3.UiElement.ShowToolTipFor (B), which also wait a delay before showing.
        /// </summary>
        public static void sOFA(YOFg control)
        {
            while (control != null && string.IsNullOrEmpty(control.ToolTip))
            {
                control = control.vO9I();
            }
            if (control == toolTipControl)
            {
                return;
            }
            if (toolTipControl != null)
            {
                toolTipControl.Host.HideToolTip();
            }
            toolTipControl = control;
            if (control != null)
            {
                control.Host.ShowToolTip(control, control.UOFw(WOjC), control.ToolTip);
            }
        }

        /// <summary>
        /// Hides the shown hint and shows it again for the same control, so a changed ToolTip text
        /// appears. Twins: Qw3.UiElement.RefreshToolTip (B), GnV.JnP.Reshow (C).
        /// </summary>
        public static void tOFM()
        {
            if (toolTipControl == null)
            {
                return;
            }
            toolTipControl.Host.HideToolTip();
            toolTipControl.Host.ShowToolTip(toolTipControl, toolTipControl.UOFw(WOjC), toolTipControl.ToolTip);
        }

        public Quaratia.Platform.Position Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }

        /// <summary>
        /// Takes input only while the flag set by jFry holds and the element is visible and
        /// effectively enabled.
        /// </summary>
        public virtual bool ALai()
        {
            return acceptsInput && Visible && CO95();
        }

        public virtual void jFry(bool value)
        {
            acceptsInput = value;
        }

        /// <summary>Focusable and editable: effectively enabled and not read-only.</summary>
        public bool jOsr()
        {
            return focusable && CO95() && !ReadOnly;
        }

        /// <summary>Editable: effectively enabled and not read-only (C twin: GnV.JnP.OCUj).</summary>
        public virtual bool nLad()
        {
            return CO95() && !ReadOnly;
        }

        /// <summary>Sets its own flag, not the one zOsc sets and jOsr reads (C twin: GnV.JnP.hs7b).</summary>
        public void yOsO(bool value)
        {
            focused = value;
        }

        /// <summary>The dotted path of this element through its parents, for messages.</summary>
        public string OOsw()
        {
            if (vO9I() == null)
            {
                return ToString();
            }
            return vO9I().OOsw() + "/" + ToString();
        }

        /// <summary>A focus scope: tab navigation restarts inside it.</summary>
        public bool IOs3()
        {
            return locked;
        }

        public void OOsG(bool value)
        {
            locked = value;
        }

        /// <summary>Whether painting is clipped to the element's bounds.</summary>
        public bool iOsM()
        {
            return clipsChildren;
        }

        public void rOsq(bool value)
        {
            clipsChildren = value;
        }

        public virtual IEnumerable<YOFg> NLKQ()
        {
            return mOsB();
        }

        public virtual void rLSC()
        {
            Focus();
            Host.ScrollControlIntoView(this);
        }

        /// <summary>Adds an object to dispose together with this element; null is stored and skipped.</summary>
        public void pOFV(IDisposable obj)
        {
            // The shared empty array is not a List, so the first add swaps in a private list.
            List<IDisposable> list = disposables as List<IDisposable>;
            if (list == null)
            {
                list = new List<IDisposable>();
                disposables = list;
            }
            list.Add(obj);
        }

        public void POFI(IDisposable obj)
        {
            List<IDisposable> list = disposables as List<IDisposable>;
            if (list != null)
            {
                list.Remove(obj);
            }
        }

        public bool xOsn()
        {
            return disposed;
        }

        /// <summary>
        /// Marked disposed first, so xOsn already holds while the children are torn down; each
        /// child is detached through ALWB before its own Dispose.
        /// </summary>
        public virtual void Dispose()
        {
            disposed = true;
            cOFv(true);
            foreach (IDisposable item in disposables)
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
            // Reset rather than cleared, so each object is disposed once and a later pOFV starts
            // a fresh list.
            disposables = EmptyDisposables;
            foreach (YOFg child in eVaz.mVap.lVD1<YOFg>(mOsB()))
            {
                ALWB(child);
                child.Dispose();
            }
            MIyr.MemoryCollector.SuppressFinalize(this);
        }

        public event EventHandler<P1J1> MouseDown
        {
            add
            {
                if (mouseDown == null)
                {
                    mouseDown = new WeakEvent<P1J1>();
                }
                mouseDown.Add(value, true);
            }
            remove
            {
                mouseDown?.Remove(value);
            }
        }

        public virtual void DL04(P1J1 e)
        {
            mouseDown?.Raise(this, e);
        }

        protected virtual void OnLocationChanged(EventArgs e)
        {
            locationChanged?.Raise(this, e);
        }

        protected virtual void OnResize(X12q e)
        {
            resized?.Raise(this, e);
        }

        protected virtual void UFxZ(EventArgs e)
        {
            requestedSizeChanged?.Raise(this, e);
        }

        protected virtual void uLax(EventArgs e)
        {
        }

        protected internal virtual void vLpl(EventArgs e)
        {
        }

        protected virtual void SLpZ(r144 e)
        {
        }

        protected virtual void rLpS(r144 e)
        {
        }

        private static void Add<T>(ref WeakEvent<T> list, Delegate handler) where T : EventArgs
        {
            if (list == null)
            {
                list = new WeakEvent<T>();
            }
            list.Add(handler, true);
        }

        private static void Add(ref SimpleWeakEvent list, Delegate handler)
        {
            if (list == null)
            {
                list = new SimpleWeakEvent();
            }
            list.Add(handler, true);
        }

        // Subscribe (and a few unsubscribe) methods for the lists above. Which list each one feeds
        // is read from what the callers' handlers do (e.g. grNJ.ToolBoxPanel: hOHz = move, BOHJ =
        // up, NOTg = double click, FOTV = wheel: Mc1u.23.fcLP; gLX1 raises HObI on a double click and
        // RFxR raises oOby on the wheel, as the first-commit ControlHost dispatches them).
        public void hOHz(EventHandler<P1J1> handler) { Add(ref gObV, handler); }
        public void AOTx(EventHandler<P1J1> handler) { gObV?.Remove(handler); }
        public void FOTV(EventHandler<P1J1> handler) { Add(ref oOby, handler); }
        public void BOHJ(EventHandler<P1J1> handler) { Add(ref mObc, handler); }
        public void NOTg(EventHandler<P1J1> handler) { Add(ref HObI, handler); }
        public void XOT1(EventHandler<P1J1> handler) { Add(ref SOb1, handler); }
        public void pOTA(EventHandler<P1J1> handler) { Add(ref rObU, handler); }
        public void SOTL(EventHandler handler) { Add(ref tObO, handler); }
        public void OOH6(EventHandler<i1Ju> handler) { Add(ref hObg, handler); }
        public void oOHP(EventHandler<i1Ju> handler) { hObg?.Remove(handler); }
        public void QOHh(EventHandler<X12q> handler) { Add(ref resized, handler); }
        public void jOHo(EventHandler<X12q> handler) { resized?.Remove(handler); }
        public void hOHt(EventHandler handler) { Add(ref locationChanged, handler); }
        public void FOHd(EventHandler handler) { locationChanged?.Remove(handler); }
        public void rOHf(EventHandler handler) { Add(ref requestedSizeChanged, handler); }
        public void zOHv(EventHandler handler) { requestedSizeChanged?.Remove(handler); }
        public void XOHX(EventHandler handler) { Add(ref lOjp, handler); }
        public void jOHZ(EventHandler handler) { lOjp?.Remove(handler); }
        public void hOHe(EventHandler handler) { Add(ref tOj2, handler); }
        public void BOH0(EventHandler handler) { tOj2?.Remove(handler); }
    }
}
