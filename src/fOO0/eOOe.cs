/*
 * Abstract slider that owns one thumb, HOAF, and registers OnThumbValueChanged with it through
 * hOHt. Value and thumb stay in step in both directions. Setting Value maps (Value −
 * minimum)/(maximum − minimum) into the thumb's DFrc. A thumb change maps CLCo() back into the
 * range and raises ValueChanged. The isSyncingFromThumb flag stops these two paths from feeding
 * each other. A press on the track away from the thumb moves the thumb to the pointer.
 */
namespace fOO0
{
    using System;
    using EOAm;
    using JOAu;
    using GOAZ;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using bVak;
    using Size2D = global::Geometry.Size2D;
    using NA5v;
    using Quaratia.Platform;
    using pIyO;
    using YVS5;
    using q1JU;
    using Quaratia.Platform.WindowlessControls;
    using Utilities.Numerics;
    using m12L;
    using XOFN;

    public abstract class eOOe : YOFg
    {
        protected readonly MOAd HOAF;
        /// <summary>
        /// True for a vertical slider. It decides which axis DL04 moves and which size JOAc
        /// returns.
        /// </summary>
        protected readonly Boolean IOAs;
        /// <summary>
        /// Checked by the Value setter so that a value coming from the thumb is not written back
        /// into the thumb.
        /// </summary>
        private Boolean isSyncingFromThumb;
        private readonly SimpleWeakEvent valueChangedHandlers = new SimpleWeakEvent();
        private readonly SimpleWeakEvent thumbPressedHandlers = new SimpleWeakEvent();
        private readonly SimpleWeakEvent thumbReleasedHandlers = new SimpleWeakEvent();
        private AxTickStyle tickStyle;
        private Double currentValue;
        private Double maximum;
        private Double minimum;
        private dAPE startPoint;
        private dAPE endPoint;
        private Double stepValue;

        protected eOOe(Boolean isVertical, MOAd thumb)
        {
            this.HOAF = thumb;
            this.IOAs = isVertical;
            this.vOFS(this.HOAF, true);
            this.HOAF.hOHt(new EventHandler(this.OnThumbValueChanged));
        }

        private void OnThumbValueChanged(Object sender, EventArgs e)
        {
            // The scope from dVSP.QVS4 drives isSyncingFromThumb through SetSyncingFromThumb, and
            // the Value setter tests that flag to skip SyncThumbToValue.
            using (dVSP.QVS4(new tVal<Boolean>(this.SetSyncingFromThumb), false))
            {
                // Maps the thumb fraction into the range. With minimum 10, maximum 50 and fraction
                // 0.25, this gives 0.25 × 40 + 10 = 20.
                this.Value = (this.HOAF.CLCo() * (this.lOOC() - this.VOOP())) + this.VOOP();
                this.RaiseValueChanged(e);
                this.COF6(true, false);
            }
        }

        public event EventHandler ValueChanged
        {
            add
            {
                valueChangedHandlers.Add(value, true);
            }
            remove
            {
                valueChangedHandlers.Remove(value);
            }
        }

        public event EventHandler ThumbPressed
        {
            add
            {
                thumbPressedHandlers.Add(value, true);
            }
            remove
            {
                thumbPressedHandlers.Remove(value);
            }
        }

        public event EventHandler ThumbReleased
        {
            add
            {
                thumbReleasedHandlers.Add(value, true);
            }
            remove
            {
                thumbReleasedHandlers.Remove(value);
            }
        }

        private void RaiseValueChanged(EventArgs e)
        {
            valueChangedHandlers.Raise(this, e);
        }

        internal void RaiseThumbReleased(EventArgs e)
        {
            thumbReleasedHandlers.Raise(this, e);
        }

        internal void RaiseThumbPressed(EventArgs e)
        {
            thumbPressedHandlers.Raise(this, e);
        }

        public override void DL04(P1J1 e)
        {
            base.DL04(e);

            if (!this.CO95())
            {
                return;
            }

            this.Focus();

            // When YOs7() on the thumb is true, the press is left to the thumb itself and nothing
            // moves.
            if (this.HOAF.YOs7())
            {
                return;
            }

            // Only the coordinate along the travel axis follows the pointer; the other coordinate
            // is kept.
            this.HOAF.Location = (this.IOAs) ? new dAPE(this.HOAF.Location.X, e.Location.Y) : new dAPE(e.Location.X, this.HOAF.Location.Y);
            this.COF6(true, false);
            this.HOAF.Focus();
        }

        public AxTickStyle TickStyle
        {
            get
            {
                return this.tickStyle;
            }

            set
            {
                this.tickStyle = value;
            }
        }

        public Double Value
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                this.currentValue = value;
                // The field is stored before the check, so Value reads the new number even while a
                // sync from the thumb is in progress.
                if (isSyncingFromThumb) return;
                this.SyncThumbToValue();
            }
        }

        private void SyncThumbToValue()
        {
            // The inverse of the mapping in OnThumbValueChanged. Value 20 with minimum 10 and
            // maximum 50 gives a fraction of 0.25.
            this.HOAF.DFrc((this.Value - this.VOOP()) / (this.lOOC() - this.VOOP()));
        }

        public Double lOOC()
        {
            return this.maximum;
        }

        /// <summary>
        /// Changing the maximum, and likewise the minimum, does not move the thumb; only assigning
        /// Value does.
        /// </summary>
        public void lOOR(Double value)
        {
            this.maximum = value;
        }

        public Double VOOP()
        {
            return this.minimum;
        }

        public void bOO5(Double value)
        {
            this.minimum = value;
        }

        public dAPE dOO8()
        {
            return this.startPoint;
        }

        protected void kOOJ(dAPE value)
        {
            this.startPoint = value;
        }

        public dAPE rOOp()
        {
            return this.endPoint;
        }

        protected void mOOz(dAPE value)
        {
            this.endPoint = value;
        }

        public Double dOAr()
        {
            return this.stepValue;
        }

        public void nOAg(Double value)
        {
            this.stepValue = value;
        }

        /// <summary>
        /// Length of the travel axis, used by JOAw to turn the thumb fraction into a paint
        /// position.
        /// </summary>
        public Double JOAc()
        {
            return (this.IOAs) ? this.Height : this.Width;
        }

        protected override void OnResize(X12q e)
        {
            if (this.HOAF != null)
            {
                // Centres the thumb vertically, rounding half away from zero. For example, height
                // 30 and thumb height 15 give 7.5, which rounds to 8.
                this.HOAF.Y = NumericExtensions.Round((this.Height - this.HOAF.Height) / 2d, 0, MidpointRounding.AwayFromZero);
            }

            base.OnResize(e);
        }

        private void SetSyncingFromThumb(Boolean value)
        {
            this.isSyncingFromThumb = value;
        }
    }
}
