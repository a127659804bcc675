/*
 * Turns pointer and keyboard input on one tree row into expand and collapse, selection, per-slot
 * actions, tooltips and edit requests. Tree operations go through Qa2(), the tree returned by
 * JM0().GetTree(), and row state is read from JM0(). Hit tests use rectangles held in fields: tad,
 * uak, toggleArea, fa9 and the indexed yas slots. A press stores ActivatedOnPress, which the next
 * release reads, so press and release must come in that order. Hover state carries over from one
 * move to the next and is cleared on leave.
 */
using DrxM;
using FHt;
using K7T;
using lrbk;
using B5z;
using Quaratia.Constants;
using P7V;
using jVJ;
using bV0;
using irxv;
using hOX;
using System;
using Quaratia.Platform;
using ykV;
using eVe;
using System.Collections.Generic;

namespace RVZ
{
    public abstract class eVB: OwnedItem
    {
        
        /// <summary>
        /// Hit area tested first on press, release and the second handler; a press inside it, when
        /// its width is positive, runs vaj().
        /// </summary>
        protected DrxM.prxs tad;
        
        /// <summary>
        /// Area where a release, or the second handler, flips Expanded, but only when faY() is
        /// true.
        /// </summary>
        protected DrxM.prxs uak;
        
        /// <summary>
        /// Set on press and read on the following release. When true, that release does not call
        /// WfV, so the click that makes a row current does not also start WfV.
        /// </summary>
        private bool activatedOnPress;
        
        private bool mouseOver;
        
        protected System.Collections.Generic.List<DrxM.prxs> yas;
        
        private DrxM.prxs toggleArea;
        
        /// <summary>
        /// Icon area; entering or leaving it shows or hides the QFmK() tooltip in UFdz.
        /// </summary>
        internal DrxM.prxs fa9;
        
        /// <summary>
        /// Index of the yas slot under the pointer, or -1 for none; lastHoverSlot holds the value
        /// the tooltip was last shown for.
        /// </summary>
        private int hoverSlot;
        
        private int lastHoverSlot;
        
        /// <summary>
        /// Previous pastSlot value, so WFdN runs again when the pointer crosses the first enabled
        /// slot's left edge.
        /// </summary>
        private bool lastPastSlot;
        
        private bool wasOverIcon;
        
        internal static eVB cqm;
        
        public eVB(jVJ.OVo a)
            : base(a)
        {
            Lraj.eraw.uYtZJ6();
            this.yas = new System.Collections.Generic.List<DrxM.prxs>();
            // -1 means no slot is hovered; mFmo and UFdz restore the same value.
            this.hoverSlot = -1;
            this.lastHoverSlot = -1;
        }
        
        protected eVe.AVr Qa2()
        {
            return this.JM0().GetTree();
        }
        
        protected bool Current
        {
            get
            {
                return this.JM0().Current;
            }
        }
        
        protected bool faY()
        {
            return this.JM0().HHh();
        }
        
        private bool ActivatedOnPress
        {
            get
            {
                return this.activatedOnPress;
            }
            set
            {
                this.activatedOnPress = value;
            }
        }
        
        protected bool MouseOver
        {
            get
            {
                return this.mouseOver;
            }
            private set
            {
                this.mouseOver = value;
            }
        }
        
        private bool IsRenamable
        {
            get
            {
                return this.JM0().CanEdit();
            }
        }
        
        /// <summary>
        /// Maps to the IsSelected/SetSelected state of JM0(), not a separate field.
        /// </summary>
        private bool Expanded
        {
            get
            {
                return this.JM0().IsSelected();
            }
            set
            {
                this.JM0().SetSelected(value);
            }
        }
        
        public DrxM.prxs QaF()
        {
            return this.toggleArea;
        }
        
        protected void haS(DrxM.prxs a)
        {
            this.toggleArea = a;
        }
        
        protected int Lay()
        {
            return this.hoverSlot;
        }
        
        private void SetHoverSlot(int a)
        {
            this.hoverSlot = a;
        }

        /// <summary>
        /// Press handler. The toggle hit is checked before the selection logic, so vaj() may
        /// already have changed the tree when Current and the selection are read. DFrX is raised on
        /// every press, carrying whether the press hit tad.
        /// </summary>
        internal override void PFdq(irxv.srxh a)
        {
            eVe.AVr.hfH();
            bool onToggle = false;
            if (this.tad.Width > 0.0 && this.tad.Contains(a))
            {
                this.vaj();
                onToggle = true;
            }
            // A press on an enabled slot leaves the selection alone; the slot acts on release
            // instead.
            if (!this.HitsEnabledSlot(a))
            {
                bool wasCurrent = this.Current;
                System.Collections.Generic.IEnumerable<jVJ.OVo> selection = this.Qa2().bZc();
                if (FHt.jHD.Count((object)selection) <= 1)
                {
                    // Computed before jZY moves the tree's focus, so it reflects whether this
                    // press is what activated the row, for example when fZq() was some other item.
                    this.ActivatedOnPress = (!wasCurrent && this.Current) || !object.ReferenceEquals(this.Qa2().fZq(), this.JM0());
                    this.Qa2().jZY(this.JM0());
                }
                else
                {
                    // With a multi-selection, the release decides whether to narrow it, so WfV is
                    // blocked here; the row is made current only when D21i fails for it.
                    this.ActivatedOnPress = true;
                    if (!FHt.jHD.D21i<jVJ.OVo>(selection, this.JM0()))
                    {
                        this.Qa2().jZY(this.JM0());
                    }
                }
            }
            this.Qa2().DFrX(new NkK(this.JM0(), onToggle));
        }

        /// <summary>
        /// Uses the first matching slot in list order; a slot whose Pa7(i) is true counts as a
        /// miss.
        /// </summary>
        private bool HitsEnabledSlot(irxv.srxh a)
        {
            for (int i = 0; i < this.yas.Count; i++)
            {
                if (this.yas[i].Contains(a) && !this.Pa7(i))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Flips collapse and expand according to BM8(), then calls jZY for the row when yYLP()
        /// holds.
        /// </summary>
        public void vaj()
        {
            if (this.BM8())
            {
                this.Qa2().Collapse(this.JM0(), true, true);
            }
            else
            {
                this.Qa2().Expand(this.JM0(), true, true, true);
            }
            if (this.yYLP())
            {
                this.Qa2().jZY(this.JM0());
            }
        }
        
        protected bool Pa7(int a)
        {
            return this.JM0().kHr(a);
        }
        
        protected void saG(lrbk.FrbA a, DrxM.prxs b)
        {
            hOX.TOf.Current.Hqai(a, b, !this.BM8(), this.yYLP());
        }

        /// <summary>
        /// Release handler. handled records whether the uak toggle or a slot consumed the click; it
        /// decides the fallback path and is passed on in the uFrH arguments.
        /// </summary>
        internal override void bFd2(irxv.srxh a)
        {
            bool handled = false;
            if (this.faY() && this.uak.Contains(a) && this.MouseOver && this.yYLP())
            {
                this.Expanded = !this.Expanded;
                this.Qa2().hfC(this.JM0(), -1);
                handled = true;
            }
            // Only the first enabled slot containing the point gets rFmm, because of the break.
            for (int i = 0; i < this.yas.Count; i++)
            {
                DrxM.prxs slot = this.yas[i];
                if (slot.Contains(a) && !this.Pa7(i))
                {
                    this.JM0().rFmm(i, slot);
                    handled = true;
                    break;
                }
            }
            if (!handled)
            {
                System.Collections.Generic.IEnumerable<jVJ.OVo> selection = this.Qa2().bZc();
                // Releasing on a row that is part of a multi-selection calls jZY for that row
                // alone.
                if (FHt.jHD.Count((object)selection) > 1 && FHt.jHD.D21i<jVJ.OVo>(selection, this.JM0()))
                {
                    this.Qa2().jZY(this.JM0());
                }
                else if (!this.ActivatedOnPress && this.Current && this.IsRenamable && !this.Qa2().ReadOnly && this.yYLP())
                {
                    DrxM.prxs textArea = this.TFmD();
                    if (textArea.Contains(a) && this.MouseOver)
                    {
                        this.Qa2().WfV(this.JM0());
                    }
                }
            }
            // A release on tad raises no uFrH event.
            if (!this.tad.Contains(a))
            {
                B5z.g5l args = new B5z.g5l(this);
                args.IqF5(handled);
                this.Qa2().uFrH(args);
            }
        }
        
        /// <summary>
        /// Early returns give priority in this order: tad, uak, then an enabled slot, then the PFmp
        /// hook. A hit on toggleArea flips Expanded but does not return, so YfF and qFmr still
        /// follow.
        /// </summary>
        internal override void sFdt(irxv.srxh a)
        {
            eVe.AVr.hfH();
            if (this.tad.Contains(a))
            {
                return;
            }
            if (this.faY() && this.uak.Contains(a))
            {
                return;
            }
            if (this.faY() && this.QaF().Contains(a) && this.yYLP())
            {
                this.Expanded = !this.Expanded;
            }
            if (FHt.jHD.z2eE<DrxM.prxs>(this.yas, new Func<DrxM.prxs, int, bool>((slot, index) => slot.Contains(a) && !this.Pa7(index))))
            {
                return;
            }
            if (this.PFmp(a))
            {
                return;
            }
            this.Qa2().YfF(new B5z.g5l(this));
            this.JM0().qFmr();
        }
        
        /// <summary>
        /// Hook for derived classes; returning true stops sFdt before YfF and qFmr.
        /// </summary>
        protected virtual bool PFmp(irxv.srxh a)
        {
            return false;
        }
        
        public override void jFdG(irxv.srxh a)
        {
            this.VMN(a);
        }
        
        /// <summary>
        /// Move handler. The slot search here accepts disabled slots as well, unlike the press and
        /// release checks, so disabled slots still get hover tooltips.
        /// </summary>
        internal override void UFdz(irxv.srxh a)
        {
            this.SetHoverSlot(-1);
            for (int i = 0; i < this.yas.Count; i++)
            {
                if (this.yas[i].Contains(a))
                {
                    this.SetHoverSlot(i);
                    break;
                }
            }
            bool overIcon = this.fa9.Contains(a);
            // Icon tooltip calls run only on an edge: entering fa9 shows it, leaving hides it, and
            // staying inside repeats nothing.
            if (FHt.jHD.L2ec<char>(this.JM0().QFmK()))
            {
                if (overIcon)
                {
                    if (!this.wasOverIcon)
                    {
                        this.Qa2().TTl(this.JM0(), this.JM0().QFmK(), true);
                    }
                }
                else if (this.wasOverIcon)
                {
                    this.Qa2().zTR();
                }
            }
            this.wasOverIcon = overIcon;
            System.Nullable<DrxM.prxs> enabledSlot = this.JaO();
            // Example: if the first enabled slot starts at Left 120, a pointer at X 130 gives
            // pastSlot true, so WFdN receives null instead of the row.
            bool pastSlot = enabledSlot.HasValue && enabledSlot.Value.Left <= a.X;
            // Refreshes and swaps the tooltip only when the hovered slot index changes. A slot
            // whose LFmb text is null or empty shows no new tooltip.
            if (this.Lay() != this.lastHoverSlot)
            {
                this.Qa2().hfC(this.JM0(), -1);
                if (this.Lay() == -1)
                {
                    this.Qa2().zTR();
                }
                else
                {
                    string text = this.JM0().LFmb(this.Lay());
                    if (!string.IsNullOrEmpty(text))
                    {
                        this.Qa2().TTl(this.JM0(), text, false);
                    }
                }
                this.lastHoverSlot = this.Lay();
            }
            DrxM.prxs bounds = this.xYLk().Jc7W();
            // Runs on first entry into the row bounds, or when pastSlot changes while the pointer
            // is already inside.
            if (bounds.Contains(a) && (!this.MouseOver || pastSlot != this.lastPastSlot))
            {
                if (!this.MouseOver)
                {
                    this.MouseOver = true;
                    this.OnMouseEnter(new C7v(AxMouseButtons.None, 0L, a, 0.0, 0.0, 0.0, 0.0, false));
                }
                this.Qa2().WFdN(!pastSlot ? this.JM0() : null);
                this.Qa2().hfC(this.JM0(), -1);
            }
            this.lastPastSlot = pastSlot;
        }
        
        /// <summary>
        /// Returns the first slot, in list order, that is enabled and for which VFmO(i, MouseOver)
        /// is true, or null when none is.
        /// </summary>
        protected System.Nullable<DrxM.prxs> JaO()
        {
            int num = -1;
            for (int i = 0; i < this.yas.Count; i++)
            {
                if (!this.Pa7(i) && this.JM0().VFmO(i, this.MouseOver))
                {
                    num = i;
                    break;
                }
            }
            System.Nullable<DrxM.prxs> result;
            if (num != -1)
            {
                result = new System.Nullable<DrxM.prxs>(this.yas[num]);
            }
            else
            {
                result = null;
            }
            return result;
        }
        
        /// <summary>
        /// Leave handler. The slot reset and refresh happen only if a slot was hovered. The leave
        /// event, WFdN(null) and the refresh run only if MouseOver was set, so repeated leaves do
        /// nothing.
        /// </summary>
        internal override void mFmo()
        {
            if (this.lastHoverSlot != -1 || this.Lay() != -1)
            {
                this.Qa2().hfC(this.JM0(), -1);
                this.SetHoverSlot(-1);
                this.lastHoverSlot = -1;
            }
            if (this.MouseOver)
            {
                this.MouseOver = false;
                this.zFvX(new EventArgs());
                this.Qa2().WFdN(null);
                this.Qa2().hfC(this.JM0(), -1);
            }
        }
        
        /// <summary>
        /// Space flips Expanded only under faY() and yYLP(), and marks the key handled only in that
        /// case. F2 always calls cTn and is always marked handled.
        /// </summary>
        public override void oFmL(P7V.y7K a)
        {
            Quaratia.Constants.AxKeys axKeys = a.sqFb();
            if (axKeys == AxKeys.Space)
            {
                if (this.faY() && this.yYLP())
                {
                    this.Expanded = !this.Expanded;
                    a.CqFz(true);
                }
            }
            else if (axKeys == AxKeys.F2)
            {
                this.Qa2().cTn(this.JM0());
                a.CqFz(true);
            }
        }
        
        /// <summary>
        /// Reports whether the static cqm is unset; nqr returns it as it stands, possibly null.
        /// </summary>
        internal static bool Oql()
        {
            return eVB.cqm == null;
        }
        
        internal static eVB nqr()
        {
            return eVB.cqm;
        }
    }
}
