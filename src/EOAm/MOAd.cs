/*
 * Abstract base for a thumb whose parent, reached through uOAQ as an eOOe, receives its events. A
 * press raises thumb-pressed on that parent and a release raises thumb-released. A pointer move is
 * converted to local coordinates and handed to the subclass through hFrV, but only when kOsP
 * holds. Selection changes and focus gains both end by calling COF6(false, false).
 */
namespace EOAm
{
    using System;
    using YOL6;
    using fOO0;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using q1JU;

    public abstract class MOAd : TOLR
    {
        /// <summary>
        /// Backing field for Selected; only the property setter changes it.
        /// </summary>
        private Boolean isSelected;

        public abstract Double CLCo();

        public abstract void DFrc(Double fraction);

        protected abstract void hFrV(dAPE location);

        public override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.iOs5(true);
            this.COF6(false, false);
        }

        public Boolean Selected
        {
            private get
            {
                return this.isSelected;
            }

            set
            {
                // Assigning the current value does nothing, so repeated sets neither refocus nor
                // call COF6 again.
                if (this.isSelected != value)
                {
                    this.isSelected = value;

                    if (this.isSelected)
                    {
                        this.Focus();
                    }

                    this.COF6(false, false);
                }
            }
        }

        public fOO0.eOOe uOAQ()
        {
            // The as-cast yields null when the object returned by vO9I is not an eOOe.
            return (this.vO9I() as fOO0.eOOe);
        }

        public override void DL04(P1J1 e)
        {
            // When CO95 is false the press is ignored entirely: no focus change and no pressed
            // event.
            if (!this.CO95())
            {
                return;
            }

            this.Focus();
            this.iOs5(true);
            this.uOAQ().RaiseThumbPressed(e);
        }

        public override void zLWM(P1J1 e)
        {
            this.Host.ResetCursor();
            this.COF6(false, false);
            base.zLWM(e);
            this.uOAQ().RaiseThumbReleased(e);
        }

        protected Double jOAv()
        {
            // Half the thumb's width is subtracted from the parent's width: a parent 200 wide and
            // a thumb 10 wide give 195.
            return this.uOAQ().Width - (this.Width / 2d);
        }

        protected Double BOAe()
        {
            return this.uOAQ().Height - (this.Height / 2d);
        }

        public override void TL0C(P1J1 e)
        {
            if (!this.CO95())
            {
                return;
            }

            if (this.kOsP())
            {
                dAPE location = this.uOFt(e.Location);
                this.hFrV(location);
            }
            else
            {
                // When kOsP is false the move only resets the host cursor, and hFrV is not called.
                this.Host.ResetCursor();
            }
        }
    }
}
