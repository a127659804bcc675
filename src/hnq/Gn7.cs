/*
 * Abstract base for a track control with a movable thumb (SsZW), a vertical-or-horizontal flag, a
 * minimum, a maximum and a Value. Moving the thumb fires LocationChanged, and OnThumbMoved maps
 * the thumb's fraction into the minimum–maximum range, stores it in Value and raises the
 * user-change handlers. Setting Value from code runs the opposite mapping through
 * UpdateThumbPosition and JCEL. Three handler lists are kept apart so callers can tell user
 * changes from the internally raised ones.
 */
using System;
using GnG;
using GnV;
using QvZ;
using rVz;
using vxqL = global::Geometry.Vector2D;
using Quaratia.Platform.WindowlessControls;

namespace hnq
{
    public abstract class Gn7 : JnP
    {
        private readonly qVm userValueChangedHandlers = new qVm();
        private readonly qVm secondaryEventHandlers = new qVm();
        private readonly qVm internalValueChangedHandlers = new qVm();
        private AxTickStyle tickStyle;
        protected readonly yn8 SsZW;
        protected readonly bool IsZB;
        private double currentValue;
        private bool suppressThumbUpdate;

        private double maximum;
        private double minimum;
        private vxqL firstLocation;
        private vxqL secondLocation;
        private double auxiliaryValue;
        protected Gn7(bool isVertical, yn8 thumb)
        {
            IsZB = isVertical;
            SsZW = thumb;
            AddControl(SsZW, true);
            // Every change of thumb position, whether dragged, clicked or set by code, passes
            // through OnThumbMoved.
            SsZW.LocationChanged += new System.EventHandler(OnThumbMoved);
        }
        private void OnThumbMoved(object sender, System.EventArgs args)
        {
            // The guard drives suppressThumbUpdate through SetThumbUpdateSuppressed for this
            // block. While it is set, the Value setter only stores the number and does not move
            // the thumb that has just moved.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetThumbUpdateSuppressed), false))
            {
                // Example: minimum 0, maximum 200 and a thumb fraction of 0.25 give Value 50.
                Value = SsZW.xCFm() * (Fsl5() - FslN()) + FslN();
                RaiseUserValueChanged(args);
                Invalidate(true, false);
            }
        }
        public void LsZt(System.EventHandler handler)
        {
            userValueChangedHandlers.Add(handler , true);
        }
        public void EsZh(System.EventHandler handler)
        {
            userValueChangedHandlers.Remove(handler);
        }
        public void JsZy(System.EventHandler handler)
        {
            secondaryEventHandlers.Add(handler , true);
        }
        public void csZT(System.EventHandler handler)
        {
            secondaryEventHandlers.Remove(handler);
        }
        public void esZv(System.EventHandler handler)
        {
            internalValueChangedHandlers.Add(handler , true);
        }
        public void esZs(System.EventHandler handler)
        {
            internalValueChangedHandlers.Remove(handler);
        }
        private void RaiseUserValueChanged(System.EventArgs args)
        {
            userValueChangedHandlers.Raise(this, args);
        }
        internal void hslo(System.EventArgs args)
        {
            internalValueChangedHandlers.Raise(this, args);
        }
        internal void Hsl8(System.EventArgs args)
        {
            secondaryEventHandlers.Raise(this, args);
        }
        public override void lCMn(Sv4 mouseArgs)
        {
            base.lCMn(mouseArgs);
            // Inactive controls ignore the press entirely and do not even take focus.
            if(!IsEffectivelyActive())
            {
                return;
            }
            Focus();
            // When RsoB() is true the thumb handles the press itself, so the track does not move
            // it.
            if (SsZW.RsoB())
            {
                return;
            }
            // Only the coordinate along the track axis follows the mouse. The move fires
            // LocationChanged, which updates Value.
            SsZW.Location = IsZB ?
                new vxqL(SsZW.Location.X, mouseArgs.Location.Y) :
                new vxqL(mouseArgs.Location.X, SsZW.Location.Y);
            Invalidate(true, false);
            SsZW.Focus();
        }
        public AxTickStyle MslH()
        {
            return tickStyle;
        }
        public void CslF(AxTickStyle style)
        {
            tickStyle = style;
        }
        public double Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                currentValue = value;
                if (suppressThumbUpdate)
                {
                    return;
                }
                UpdateThumbPosition();
            }
        }
        private void UpdateThumbPosition()
        {
            // Inverse of the mapping in OnThumbMoved: Value 50 with range 0–200 gives a fraction
            // of 0.25.
            SsZW.JCEL((Value - FslN()) / (Fsl5() - FslN()));
        }
        public double Fsl5()
        {
            return maximum;
        }
        public void Qsle(double value)
        {
            // Changing the bounds does not reposition the thumb; that happens only when Value is
            // assigned again.
            maximum = value;
        }
        public double FslN()
        {
            return minimum;
        }
        public void MslS(double value)
        {
            minimum = value;
        }

        public vxqL sslU()
        {
            return firstLocation;
        }
        protected void islY(vxqL location)
        {
            firstLocation = location;
        }
        public vxqL Islr()
        {
            return secondLocation;
        }
        protected void Aslp(vxqL location)
        {
            secondLocation = location;
        }

        public double mslA()
        {
            return auxiliaryValue;
        }
        public void qslj(double value)
        {
            auxiliaryValue = value;
        }
        // the width or height depending on orientation
        public double Pslz()
        {
            if (IsZB)
            {
                return Height;
            }
            else
            {
                return Width;
            }
        }
        protected override void OnResize(Uvp.DvW args)
        {
            if(SsZW != null)
            {
                // Centres the thumb vertically, rounding halves away from zero. Example: Height 25
                // and thumb height 10 give 7.5, rounded to 8.
                SsZW.Y = global::Shared.Numerics.NumberExtensions.Round((Height - SsZW.Height) / 2.0, 0, System.MidpointRounding.AwayFromZero);
            }
            base.OnResize(args);
        }
        private void SetThumbUpdateSuppressed(bool suppressed)
        {
            suppressThumbUpdate = suppressed;
        }
    }
}
