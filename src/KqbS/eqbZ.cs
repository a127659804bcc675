/*
 * Models a scrollbar thumb that slides along a track rectangle, with a value clamped to 0..1 that
 * sets the thumb's position. The orientation is whichever side of the track is longer. Dqig must
 * be given the track bounds first, because every size and position is derived from them. Pointer
 * input runs MouseDown, then Dqba on each move, then nqbk on release, and each step turns a point
 * into a value through pqiU. Value changes, hover changes and visibility changes call Vqb7, which
 * passes the current thumb bounds to the target's root through MLkv.
 */
namespace KqbS
{
    using hqiW;
    using pA5n = global::Geometry.Rect;
    using dLvA;
    using gUig;
    using Size2D = global::Geometry.Size2D;
    using pIyO;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using YqMn;
    using System;
    using Utilities.Numerics;
    using xAkU;

    internal class eqbZ
    {
        private yqi0 target;

        private bool isActive;

        private bool visible;

        private double thumbRatio;

        private pA5n trackBounds;

        private pA5n expandedTrackBounds;

        /// <summary>
        /// A re-entrancy guard, so a handler that sets the value during a change notification is
        /// ignored.
        /// </summary>
        private bool isUpdatingValue;

        private double currentValue;

        private readonly SimpleWeakEvent valueChangedHandlers;

        private bool isDragging;

        /// <summary>
        /// The pointer's offset from the thumb origin at press time. It is subtracted while
        /// dragging so the thumb does not jump to put its corner under the pointer.
        /// </summary>
        private dAPE dragOffset;

        private bool isMouseOver;

        /// <summary>
        /// The pointer position recorded while dragging, so hover can be re-tested on release.
        /// </summary>
        private dAPE lastMousePoint;
        
        public eqbZ(yqi0 target)
        {
            DLvO.MTTr();
            this.valueChangedHandlers = new SimpleWeakEvent();
            
            Target = target;
        }
        
        public yqi0 Target
        {
            get
            {
                return this.target;
            }
            set
            {
                this.target = value;
            }
        }
        
        public bool vqb5()
        {
            return this.isActive;
        }
        
        public void fqb4(bool active)
        {
            this.isActive = active;
            
            Vqb7();
        }
        
        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
                
                Vqb7();
            }
        }
        
        public double cqbp()
        {
            return this.thumbRatio;
        }
        
        public void Hqbz(double ratio)
        {
            this.thumbRatio = ratio;
        }
        
        public pA5n cqir()
        {
            return this.expandedTrackBounds;
        }
        
        public void Dqig(pA5n bounds)
        {
            this.trackBounds = bounds;
            
            // Widens the track across its axis to the scaled PLpW thickness, the same thickness
            // GetHitBounds uses for the thumb.
            this.expandedTrackBounds = SetThickness(this.trackBounds, B12G.C123.v128().PLpW() * Fqiv.nqif.Scale(Target));
        }
        
        private bool IsHorizontal()
        {
            // A square track counts as vertical.
            return this.trackBounds.Width > this.trackBounds.Height;
        }
        
        /// <summary>
        /// This is the distance the thumb can travel, not the track length: a 300-wide horizontal
        /// track with an 80-wide thumb gives 220.
        /// </summary>
        private double GetTrackLength()
        {
            if (!IsHorizontal())
            {
                return this.trackBounds.Height - GetThumbSize().Height;
            }
            
            return this.trackBounds.Width - GetThumbSize().Width;
        }
        
        public double lqi1()
        {
            return this.currentValue;
        }
        
        public void pqiU(double newValue)
        {
            if (!this.isUpdatingValue)
            {
                this.isUpdatingValue = true;
                
                double previous = this.currentValue;
                
                // The stored value is clamped. Changes of 0.0001 or less are stored but raise no
                // redraw or event.
                this.currentValue = NumericExtensions.Clamp(newValue, 0.0, 1.0);
                
                if (Math.Abs(previous - newValue) > 0.0001)
                {
                    Vqb7();
                    
                    OnValueChanged(EventArgs.Empty);
                }
                
                this.isUpdatingValue = false;
            }
        }
        
        public void MqiT(EventHandler handler)
        {
            this.valueChangedHandlers.Add(handler, true);
        }
        
        public void Yqij(EventHandler handler)
        {
            this.valueChangedHandlers.Remove(handler);
        }
        
        private void OnValueChanged(EventArgs e)
        {
            this.valueChangedHandlers.Raise(this, e);
        }
        
        /// <summary>
        /// While hovered, the thumb is drawn thickened across the axis to the scaled CLp0
        /// thickness.
        /// </summary>
        private pA5n GetThumbBounds()
        {
            pA5n bounds = new pA5n(GetThumbLocation(), GetThumbSize());
            
            if (!this.isMouseOver)
            {
                return bounds;
            }
            
            return SetThickness(bounds, B12G.C123.v128().CLp0() * Fqiv.nqif.Scale(Target));
        }
        
        private dAPE GetThumbLocation()
        {
            // Value 0 puts the thumb at the track start and value 1 at the end of its travel; for
            // example, 0.5 with travel 220 gives an offset of 110.
            double offset = NumericExtensions.Clamp(lqi1(), 0.0, 1.0) * GetTrackLength();
            
            if (IsHorizontal())
            {
                return new dAPE(this.trackBounds.X + offset, this.trackBounds.Y);
            }
            
            return new dAPE(this.trackBounds.X, this.trackBounds.Y + offset);
        }
        
        private Size2D GetThumbSize()
        {
            Size2D size = this.trackBounds.Size;
            
            double length;
            
            if (!IsHorizontal())
            {
                length = size.Height;
            }
            else
            {
                length = size.Width;
            }
            
            // Ratio times track length, with the ratio capped at 1. When the track is longer than
            // 80, the thumb is at least 80: a 400 track with ratio 0.1 gives 40, which is raised
            // to 80. A 60 track keeps 6.
            double thumbLength = Math.Min(cqbp(), 1.0) * length;
            
            if (length > 80.0)
            {
                thumbLength = Math.Max(thumbLength, 80.0);
            }
            
            if (IsHorizontal())
            {
                return new Size2D(thumbLength, size.Height);
            }
            
            return new Size2D(size.Width, thumbLength);
        }
        
        private dAPE ToLocal(dAPE point)
        {
            return point - this.trackBounds.Location;
        }
        
        private double GetRelativePosition(dAPE point)
        {
            point = ToLocal(point);
            
            // The point is divided by the full track size, not by the travel, so a click maps to
            // its proportion of the whole track.
            dAPE relative = point / this.trackBounds.Size;
            
            if (!IsHorizontal())
            {
                return relative.Y;
            }
            
            return relative.X;
        }
        
        public void MouseDown(dAPE mousePoint)
        {
            pA5n thumbBounds = GetThumbBounds();
            
            // A press outside the thumb first jumps the value to the clicked proportion. The drag
            // offset is then measured from the moved thumb.
            if (!thumbBounds.Contains(mousePoint))
            {
                pqiU(GetRelativePosition(mousePoint));
            }
            
            this.isDragging = true;
            
            this.dragOffset = mousePoint - GetThumbLocation();
        }
        
        public void Dqba(dAPE mousePoint)
        {
            if (!this.isDragging)
            {
                return;
            }
            
            // Local pointer minus the press offset equals the new thumb offset along the track.
            // For example, with a press at thumb offset 50, a 40 move and travel 200, this gives
            // (50+40)/200 = 0.45. pqiU then clamps it.
            dAPE relative = (ToLocal(mousePoint) - this.dragOffset) / GetTrackLength();
            
            if (IsHorizontal())
            {
                pqiU(relative.X);
                
                return;
            }
            
            pqiU(relative.Y);
        }
        
        public void nqbk()
        {
            this.isDragging = false;
            
            // fqbR skipped hover tests during the drag, so the last recorded point is re-tested
            // now that dragging is off.
            fqbR(this.lastMousePoint);
        }
        
        public void Vqb7()
        {
            bqMv root = Target.Root;
            
            if (root == null)
            {
                return;
            }
            
            root.MLkv(GetThumbBounds());
        }
        
        public void uqbD(PAk1 pen)
        {
            // While dragging, the thumb is drawn even when inactive or hidden.
            if ((vqb5() && Visible) || this.isDragging)
            {
                // The hovered flag selects the ALpX setting or 0 as the last-but-one argument.
                gUig.yUir.Current.qUBE(pen, GetThumbBounds(), this.isMouseOver ? B12G.C123.v128().ALpX() : 0, false);
            }
        }
        
        private pA5n SetThickness(pA5n bounds, double thickness)
        {
            double current;
            
            if (!IsHorizontal())
            {
                current = bounds.Width;
            }
            else
            {
                current = bounds.Height;
            }
            
            // Sets the cross-axis size to the given thickness and shifts the location back by the
            // same growth, which keeps the right or bottom edge fixed. For example, horizontal
            // bounds with Y 100 and height 6, widened to 10, give growth 4, Y 96 and height 10, so
            // the bottom stays at 106.
            double growth = thickness - current;
            
            dAPE location = bounds.Location;
            
            dAPE shift;
            
            if (!IsHorizontal())
            {
                shift = new dAPE(growth, 0.0);
            }
            else
            {
                shift = new dAPE(0.0, growth);
            }
            
            Size2D size = bounds.Size;
            
            Size2D extra;
            
            if (!IsHorizontal())
            {
                extra = new Size2D(growth, 0.0);
            }
            else
            {
                extra = new Size2D(0.0, growth);
            }
            
            return new pA5n(location - shift, size + extra);
        }
        
        private pA5n GetHitBounds()
        {
            // Hit testing always uses the widened thumb, whether or not it is hovered, so it is
            // easier to point at than the drawn thumb.
            return SetThickness(new pA5n(GetThumbLocation(), GetThumbSize()), B12G.C123.v128().PLpW() * Fqiv.nqif.Scale(Target));
        }
        
        internal void fqbR(dAPE mousePoint)
        {
            // During a drag the hover state is frozen and only the point is kept for nqbk.
            if (this.isDragging)
            {
                this.lastMousePoint = mousePoint;
                
                return;
            }
            
            bool isOver = GetHitBounds().Contains(mousePoint);
            
            // A redraw is requested only when hover actually flips.
            if (this.isMouseOver != isOver)
            {
                this.isMouseOver = isOver;
                
                Vqb7();
            }
        }
    }
}
