/*
 * Paints a control's background image and border, raises its paint handlers and then paints its
 * children. It moves focus through Host, raising lost and got focus on the controls involved and
 * asking for repaints through WYUT. Host.EYZp() is the shared record of which control has focus.
 * Focus, key, preview and change events keep their handlers in WeakEvent holders that are created
 * only when a handler is first added. JFSh opens a T2W editor holding a T2V text box over a
 * target; its placement comes from overridable offsets, and sFSe and FFSO attach and detach its
 * handlers.
 */
using System;
using B5z;
using c7p;
using EventHelpers;
using WeakEvents;
using k2w;
using N7s;
using nWe;
using P7V;
using Vrk8;

namespace Qw3
{
    public partial class kwG : IDisposable
    {
        public virtual void OnPaint(v7P e)
        {
            // When NFNU() is false, the background and border are skipped, but paint handlers and
            // children still run below.
            if (NFNU()) {

                lrbk.FrbA graphics = e.OqSN();
                PrKP.xrK4 backgroundImage = NYhj();
                ShapeGeometry.ShapePath borderModel;

                // The shape uses 1d for a FixedSingle border and 0d otherwise. The same shape then
                // serves for both the background image and the stroke.
                if (zYQ2() == Quaratia.Platform.BorderStyle.FixedSingle) {

                    borderModel = ShapeGeometry.ShapePath.Rectangle(CYQ8(), new NrVy.prKz(1d), Quaratia.Platform.BoxModel.BorderBox, CornerRadius);

                }
                else {

                    borderModel = ShapeGeometry.ShapePath.Rectangle(CYQ8(), new NrVy.prKz(0d), Quaratia.Platform.BoxModel.BorderBox, CornerRadius);

                }

                if (backgroundImage != null) {

                    graphics.kFQ9(backgroundImage, borderModel);

                }

                if (zYQ2() == Quaratia.Platform.BorderStyle.FixedSingle) {

                    graphics.yF5q(new Rendering.Stroke(BorderFill.YFQf(CYQ8())), borderModel);

                }
                else if (xYhY()) {

                    XrKJ.WrKo borderColor = hOX.TOf.Uqam().PopupBorderColor;
                    graphics.rF5z(borderColor.cnQc(1d), CYQ8());

                }
            }

            // Handlers run after this control's own drawing, and children are painted last so they
            // cover it.
            KYKv?.Raise(this, e);
            Quaratia.Platform.Controls.ControlExtensions.PaintChildren(FYQI(), e.OqSN(), e.SqSC());
        }

        public void WYUT(bool recursive = false, bool immediate = false)
        {
            // A null Host skips only this control; recursion still reaches every child, and
            // children are always passed immediate false.
            Host?.FYTc(this, immediate);

            if (recursive) {
                foreach (kwG kwg in FYQI())
                    kwg.WYUT(true, false);
            }
        }

        public void BYUZ(DrxM.prxs bounds)
        {
            Host?.QYTI(bounds, this);
        }

        public event EventHandler GotFocus
        {
            add
            {
                // The holder is created on the first add. Removing a handler when no holder exists
                // does nothing.
                if (rYfK == null)
                    rYfK = new WeakEvent();
                rYfK.Add(value, true);
            }
            remove { rYfK?.Remove(value); }
        }

        public virtual void OnGotFocus(EventArgs e)
        {
            rYfK?.Raise(this, e);
        }

        public event EventHandler LostFocus
        {
            add
            {
                if (hYff == null)
                    hYff = new WeakEvent();
                hYff.Add(value, true);
            }
            remove { hYff?.Remove(value); }
        }

        public virtual void cFNk(EventArgs e)
        {
            hYff?.Raise(this, e);
        }

        protected virtual bool hFdA()
        {
            return true;
        }

        /// <summary>
        /// Every focus comparison goes through LFYZ, so an override can pass focus on to another
        /// control.
        /// </summary>
        public virtual kwG LFYZ() => this;

        public void Focus()
        {
            if (Host is null)
                return;

            // The previous focus owner is read before Host.Focus, because Focus changes what EYZp
            // returns.
            kwG previous = Host.EYZp();
            Host.Focus(LFYZ());

            // The previous control is told it lost focus only if focus really moved and it is not
            // a T2W editor.
            if (!(previous is null) && !(previous is T2W) && Host.EYZp() != previous)
            {
                previous.cFNk(EventArgs.Empty);
                if (previous.hFdA())
                    previous.WYUT(false, false);
            }

            // If the host did not accept the focus target, no got-focus event is raised.
            if (Host.EYZp() != LFYZ())
                return;

            LFYZ().OnGotFocus(EventArgs.Empty);

            // No repaint happens when focus lands on the control that already had it.
            if (hFdA() && previous != LFYZ())
                WYUT(false, false);
        }

        /// <summary>
        /// Searches depth first: it returns this control if its LFYZ has focus, otherwise the first
        /// descendant that does, otherwise null. Host must not be null here.
        /// </summary>
        public virtual kwG PFxy()
        {
            if (Host.EYZp() == LFYZ()) return this;

            foreach (kwG item in FYQI())
            {
                if (item.PFxy() is kwG v) return v;
            }

            return null;
        }

        public void OYUP()
        {
            if (Host is null)
                return;
            kwG focused = PFxy();
            if (focused is null)
                return;
            // Focus is cleared through the focused control's Host. The repaint below depends on
            // this control's hFdA, not the focused control's, and uses immediate true.
            focused.Host.DYTb();
            if (!(focused.LFYZ() is T2W))
                focused.LFYZ().cFNk(EventArgs.Empty);
            if (hFdA())
                focused.WYUT(false, true);
        }

        public bool CYhI()
        {
            if (Host is null)
                return false;
            return Host.EYZp() == LFYZ();
        }

        public virtual srkn.frkx Cursor
        {
            // A null stored cursor reads as Default. The setter ignores a value equal to the
            // current one.
            get { return rYfT ?? srkn.frkx.Default; }
            set
            {
                if (rYfT == value)
                    return;
                rYfT = value;
                if (gYQf())
                    B7o.O78.jq5V().AFRi(rYfT);
            }
        }

        /// <summary>
        /// The base version only passes the call on to each child.
        /// </summary>
        public virtual void KFI9()
        {
            foreach (kwG kwg in FYQI())
                kwg.KFI9();
        }

        public event EventHandler<y7K> KeyDown
        {
            add
            {
                if (tYfZ == null)
                    tYfZ = new WeakEvent<y7K>();
                tYfZ.Add(value, true);
            }
            remove { tYfZ?.Remove(value); }
        }

        protected internal virtual void YFvo(y7K e)
        {
            tYfZ?.Raise(this, e);
        }

        public event EventHandler<y7K> KeyUp
        {
            add
            {
                if (xYfP == null)
                    xYfP = new WeakEvent<y7K>();
                xYfP.Add(value, true);
            }
            remove { xYfP?.Remove(value); }
        }

        protected internal virtual void hFw7(y7K e)
        {
            xYfP?.Raise(this, e);
        }

        public event EventHandler<z7M> KeyPress
        {
            add
            {
                if (lYfW == null)
                    lYfW = new WeakEvent<z7M>();
                lYfW.Add(value, true);
            }
            remove { lYfW?.Remove(value); }
        }

        protected internal virtual void lFje(z7M e)
        {
            lYfW?.Raise(this, e);
        }

        public event EventHandler<y7K> PreviewKeyDown
        {
            add
            {
                if (JYfw == null)
                    JYfw = new WeakEvent<y7K>();
                JYfw.Add(value, true);
            }
            remove { JYfw?.Remove(value); }
        }

        protected internal virtual void eFVY(y7K e)
        {
            JYfw?.Raise(this, e);
        }

        /// <summary>
        /// target.cYRs(this) runs before Host.vYTY(target). Unlike WYUT, Host is not checked for
        /// null here.
        /// </summary>
        public void eYUW(TWr target)
        {
            target.cYRs(this);
            Host.vYTY(target);
        }

        public void GYUw(irxv.srxh location, mrka options)
        {
            Host.tYTF(this, location, options);
        }

        public void RYUM(mrka options)
        {
            Host.MYTS(this, CYQ8(), options);
        }

        public void sYUa()
        {
            Host?.CYTn();
        }

        /// <summary>
        /// These four offsets place the inline editor. With the base values, CYQ8() of the target
        /// is combined with wrnp(-3, 0) and then with srxh(0, 0).
        /// </summary>
        protected virtual int iFwW()
        {
            return -3;
        }
        protected virtual int eFwQ()
        {
            return 0;
        }
        protected virtual int aFwH()
        {
            return 0;
        }
        protected virtual int TFwX()
        {
            return 0;
        }

        public virtual bool HFdY()
        {
            return FYfa;
        }

        void bYhe(bool value)
        {
            FYfa = value;
        }

        public virtual void JFSh(kwG target, string text)
        {
            // The text box shows text and takes its setting from target.CYLN().
            b2b.T2V textBox = B7o.O78.jq5V().lF7e<b2b.T2V>(false, null, false);
            textBox.gFSG(false, true, false, true);
            textBox.Text = text;
            textBox.pFxl(target.CYLN());
            // The font is copied only when the target is an mwF.lw1; otherwise the text box keeps
            // its own.
            mwF.lw1 fontSource = target as mwF.lw1;
            if (fontSource != null)
            {
                textBox.Font = fontSource.Font;
            }

            DrxM.prxs bounds = target.CYQ8() + new xrnm.wrnp(iFwW(), eFwQ());
            bounds = bounds + new irxv.srxh(aFwH(), TFwX());
            T2W editor = new T2W();
            editor.UYuR(textBox);
            editor.BYLA(bounds);
            editor.xFEv(fraD.xraI.qESJ(394668));
            // The editor is handed to the target before Focus, because Focus returns at once when
            // Host is null.
            target.lYUx(editor, true);

            editor.Focus();
            // Once the editor has focus, FYfa becomes true and HFdY reports it. Text is selected
            // and handlers are attached after that.
            bYhe(true);
            textBox.SelectAll();
            sFSe(editor);
        }

        /// <summary>
        /// Each handler attached here must also be removed in FFSO, so overrides of one need to
        /// match the other.
        /// </summary>
        protected virtual void sFSe(T2W editor)
        {
            editor.XYu4(RFVv);
            editor.LostFocus += fYUV;
            editor.KeyDown += bFEo;
        }

        protected virtual void FFSO(T2W editor)
        {
            editor.VYud(RFVv);
            editor.LostFocus -= fYUV;
            editor.KeyDown -= bFEo;
        }

        public event EventHandler<g5l> Changed
        {
            add
            {
                // Same lazy holder pattern as the focus and key events.
                if (CYfH == null)
                    CYfH = new WeakEvent<g5l>();
                CYfH.Add(value, true);
            }
            remove { CYfH?.Remove(value); }
        }
    }
}
