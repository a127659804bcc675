/*
 * Implements part of a control tree: adding, inserting, replacing and removing child controls, a
 * nestable suspension count that holds back deferred work until it and every ancestor's count
 * reach zero, and a weak event raised when a control's effective flag changes. Adding a control
 * first detaches it from its old parent, then re-parents it, copies this control's host,
 * optionally grows this control's size, and syncs the child with this control's visibility and
 * effective flag. VOFf/cOFv and rOFn bracket batch work; when the last count is released, gOF0
 * runs pending work on children before the control itself. A text key and a background key are
 * each resolved through yUir into a color value, and the background color yields a brush or null.
 */
using System;
using System.Collections.Generic;
using B148;
using eAZd;
using eVaz;
using f1JK;
using gAlY;
using gUig;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using m12L;
using pIyO;
using pA5n = global::Geometry.Rect;
using FontServices;
using rVaK;
using uABq;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using YVS5;

namespace XOFN
{
    public partial class YOFg : IDisposable
    {
        /// <summary>
        /// Raises HLlh, calls COF6, then repeats this down the tree for every child that the
        /// aAP2.cAPJ.bAPG filter does not exclude.
        /// </summary>
        internal void bOFo()
        {
            this.HLlh(EventArgs.Empty);
            this.COF6(false, false);
            foreach (YOFg child in mVap.CVkx<YOFg>(this.EOjW, c => !aAP2.cAPJ.bAPG(c)))
            {
                child.bOFo();
            }
        }

        /// <summary>
        /// The weak event is created lazily on the first subscription, so WLXH and yOjy must handle
        /// a null rObe.
        /// </summary>
        public void MOjI(EventHandler handler)
        {
            if (this.rObe == null)
            {
                this.rObe = new SimpleWeakEvent();
            }
            this.rObe.Add(handler, true);
        }

        public void yOjy(EventHandler handler)
        {
            SimpleWeakEvent handlers = this.rObe;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        protected virtual void WLXH(EventArgs e)
        {
            SimpleWeakEvent handlers = this.rObe;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, e);
        }

        public bool OO9R()
        {
            return this.hOb0;
        }

        public void tO96(bool value)
        {
            this.hOb0 = value;
        }

        /// <summary>
        /// Effective flag: the own flag UObW must be set, and the parent must be effective unless
        /// there is no parent or hOb0 lets this control ignore it.
        /// </summary>
        public bool CO95()
        {
            return this.UObW && (this.vO9I() == null || this.vO9I().CO95() || this.OO9R());
        }

        /// <summary>
        /// Notification only happens on a real change and only when the parent chain lets the new
        /// value take effect; otherwise the change stays silent until something calls QOFQ.
        /// </summary>
        public void nO94(bool value)
        {
            if (this.UObW != value)
            {
                this.UObW = value;
                if (this.vO9I() == null || this.vO9I().CO95())
                {
                    this.QOFQ();
                }
            }
        }

        /// <summary>
        /// Raises the weak event, calls COF6, then recurses only into children whose hOb0 flag is
        /// set.
        /// </summary>
        private void QOFQ()
        {
            this.WLXH(EventArgs.Empty);
            this.COF6(false, false);
            using (IEnumerator<YOFg> enumerator = mVap.CVkx<YOFg>(this.EOjW, o => o.OO9R()).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.QOFQ();
                }
            }
        }

        /// <summary>
        /// Increments the suspension count and returns a disposable built from rOFn; jOFZ disposes
        /// it in a finally block to pair the two.
        /// </summary>
        public IDisposable VOFf(bool value = true)
        {
            this.cOFv(value);
            return new dVSP(new dVau(this.rOFn), null);
        }

        private bool hO9J()
        {
            return this.wObX;
        }

        private void XO92(bool value)
        {
            this.wObX = value;
        }

        public bool MO9z()
        {
            return this.VObZ;
        }

        public void rOHx(bool value)
        {
            this.VObZ = value;
        }

        public void cOFv(bool value = true)
        {
            this.XObS++;
        }

        /// <summary>
        /// Releasing never drops the count below zero; each release, even one that leaves the count
        /// above zero, tries gOF0, which returns early while anything is still suspended.
        /// </summary>
        public void rOFn()
        {
            if (this.XObS == 0)
            {
                return;
            }
            this.XObS--;
            this.gOF0();
        }

        public void cOFe()
        {
            this.gOF0();
        }

        /// <summary>
        /// Suspension is inherited, so a control is held back while any ancestor has a nonzero
        /// count.
        /// </summary>
        public bool zOHg()
        {
            return this.XObS > 0 || (this.vO9I() != null && this.vO9I().zOHg());
        }

        /// <summary>
        /// Children are processed before this control. After bOFW, a set MO9z flag triggers one
        /// more COF6 and is cleared.
        /// </summary>
        private void gOF0()
        {
            if (this.zOHg())
            {
                return;
            }
            using (IEnumerator<YOFg> enumerator = this.mOsB().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.gOF0();
                }
            }
            this.bOFW();
            if (this.MO9z())
            {
                this.COF6(false, false);
                this.rOHx(false);
            }
        }

        /// <summary>
        /// Returns early while xOsn() is true or the control is suspended. A pending hO9J flag is
        /// cleared before OnResize runs, with the current size passed as both sizes. A hidden
        /// control only records GObu and skips the hL0V hook.
        /// </summary>
        public void bOFW()
        {
            if (this.xOsn())
            {
                return;
            }
            if (this.zOHg())
            {
                return;
            }
            if (this.hO9J())
            {
                this.XO92(false);
                this.OnResize(new X12q(this.Size, this.Size));
            }
            if (!this.Visible)
            {
                this.GObu = true;
                return;
            }
            this.hL0V();
        }

        protected virtual void hL0V()
        {
        }

        public void WOFX(params YOFg[] controls)
        {
            this.jOFZ(controls);
        }

        /// <summary>
        /// Children are added inside one suspension so that deferred work runs once at the end; the
        /// finally block releases it even if an add throws. Each add still passes notify as true.
        /// </summary>
        public void jOFZ(IEnumerable<YOFg> controls)
        {
            if (controls != null)
            {
                IDisposable disposable = this.VOFf(true);
                try
                {
                    foreach (YOFg child in controls)
                    {
                        this.vOFS(child, true);
                    }
                    return;
                }
                finally
                {
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Detaching from the old parent before reading Count matters when the control is already a
        /// child here: the count then reflects the shortened list, so the append index stays valid.
        /// </summary>
        public void vOFS(YOFg control, bool notify = true)
        {
            if (control == this)
            {
                throw new ArgumentException(ELQe.ULf1(405666));
            }
            if (control.vO9I() != null)
            {
                control.vO9I().ALWB(control);
            }
            this.jOFu(this.EOjW.Count, control, notify);
        }

        /// <summary>
        /// When called directly with a control already in this list, the removal shifts later
        /// indices before the insert uses index.
        /// </summary>
        public void jOFu(int index, YOFg control, bool notify = true)
        {
            if (control == this)
            {
                throw new ArgumentException(ELQe.ULf1(405666));
            }
            YOFg parent = control.vO9I();
            if (parent != null)
            {
                parent.ALWB(control);
            }
            control.LO9y(this);
            control.Host = this.sObE;
            this.EOjW.Insert(index, control);
            // When EO9Z() is true, the size is updated only if the Max of the current size and the
            // child's bounds size differs from the current size.
            if (this.EO9Z())
            {
                Size2D size = this.Size.Max(control.GO90().WFNp().ToSize());
                if (this.Size != size)
                {
                    this.Size = size;
                }
            }
            control.COF6(false, false);
            // The new child is brought in line with this control's state: hidden parents run bOFo
            // on a child where lO9a() holds, and a parent that is not effective runs QOFQ on a
            // child whose own flag is set.
            if (!this.Visible && control.lO9a())
            {
                control.bOFo();
            }
            if (!this.CO95() && control.UObW)
            {
                control.QOFQ();
            }
            this.SLpZ(new r144(control));
            if (this.Host != null && notify)
            {
                this.Host.PerformLayout();
            }
        }

        public int vOFK(YOFg control)
        {
            return this.EOjW.IndexOf(control);
        }

        public int SOFl()
        {
            return this.EOjW.Count;
        }

        public YOFg mOFa(int index)
        {
            return this.EOjW[index];
        }

        /// <summary>
        /// Only a control that was actually in the list is torn down. Its bounds are read before it
        /// is detached and are then passed to uOFP.
        /// </summary>
        public virtual void ALWB(YOFg control)
        {
            if (this.EOjW.Remove(control))
            {
                pA5n bounds = control.GO90();
                control.COF5();
                control.iOs5(false);
                control.Host = null;
                control.LO9y(null);
                this.rLpS(new r144(control));
                this.uOFP(bounds);
            }
        }

        public bool bOFk(YOFg control)
        {
            return this.EOjW.Remove(control) || mVap.AV7e<YOFg>(this.EOjW, s => s == control);
        }

        /// <summary>
        /// Both indices are taken before any removal. For children [A,B,C], replacing B with D
        /// gives num=1 and num2=-1, so B is removed and D is inserted at 1, giving [A,D,C]. If the
        /// new control is already a child, the old one is only removed.
        /// </summary>
        public void nOF7(YOFg oldControl, YOFg newControl)
        {
            int num = this.EOjW.IndexOf(oldControl);
            int num2 = this.EOjW.IndexOf(newControl);
            if (num > -1)
            {
                this.ALWB(oldControl);
                if (num2 == -1)
                {
                    this.jOFu(num, newControl, true);
                }
                return;
            }
            if (num2 == -1)
            {
                this.vOFS(newControl, true);
            }
        }

        /// <summary>
        /// Each child is removed and its parent and host are cleared, with rLpS raised, but unlike
        /// ALWB it skips COF5, iOs5 and uOFP; COF6 runs once after the loop.
        /// </summary>
        public virtual void jLpp()
        {
            foreach (YOFg child in mVap.lVD1<YOFg>(this.EOjW))
            {
                this.EOjW.Remove(child);
                child.LO9y(null);
                child.Host = null;
                this.rLpS(new r144(child));
            }
            this.COF6(false, false);
        }

        /// <summary>
        /// Paints into the target with a clip rectangle at the origin, 32767 units wide and high.
        /// </summary>
        public void vOFD(PAk1 target)
        {
            this.bOFC(new i1Ju(target, new pA5n(dAPE.Zero, 32767.0, 32767.0)));
        }

        /// <summary>
        /// OnPaint runs inside the scope returned by PAZt.eAZQ, which is disposed even if painting
        /// throws.
        /// </summary>
        internal void bOFC(i1Ju args)
        {
            using (IDisposable disposable = PAZt.eAZQ(args.a1Jl(), this))
            {
                this.OnPaint(args);
            }
        }

        public double CornerRadius
        {
            get
            {
                return this.kObK;
            }
            // Storing a new radius calls COF6 so the change takes effect.
            set
            {
                this.kObK = value;
                this.COF6(false, false);
            }
        }

        public virtual FontSpec Font
        {
            get
            {
                return this.CObl;
            }
            set
            {
                this.CObl = value;
            }
        }

        public virtual string ILZ2()
        {
            return this.YOba;
        }

        /// <summary>
        /// The key is pushed down the whole subtree, so each descendant's own value is overwritten.
        /// </summary>
        public virtual void jLZp(string value)
        {
            this.YOba = value;
            using (IEnumerator<YOFg> enumerator = this.mOsB().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.jLZp(value);
                }
            }
        }

        /// <summary>
        /// Resolves the stored key through yUir.zUBD() on each call; oOH1 converts the result with
        /// PAB2.
        /// </summary>
        public KABK.fABu pOHI()
        {
            return yUir.zUBD().zUru(this.ILZ2());
        }

        public qAlB oOH1()
        {
            return this.pOHI().PAB2();
        }

        public virtual string qLW9()
        {
            return this.nObk;
        }

        public virtual void DLlo(string value)
        {
            this.nObk = value;
        }

        /// <summary>
        /// Resolved again through yUir from qLW9() on every read.
        /// </summary>
        public KABK.fABu BackgroundColor
        {
            get
            {
                return yUir.zUBD().zUru(this.qLW9());
            }
        }

        public qAlB XOHA()
        {
            return this.BackgroundColor.PAB2();
        }

        /// <summary>
        /// A transparent background yields null instead of a brush; otherwise AFNe builds one using
        /// wO9U(). The color is resolved twice, once for the check and once for the brush.
        /// </summary>
        public BrushBase pOHq()
        {
            if (!this.XOHA().IsTransparent)
            {
                return this.XOHA().AFNe(this.wO9U(), false);
            }
            return null;
        }

        public virtual string nLp5()
        {
            return this.JOb7;
        }
    }
}
