/*
 * A two-dimensional color area painted from the hue of its owning B4o, with a child H8h marker
 * whose position holds the rest of the color. X is taken as a fraction of Width, and Value is 1 at
 * the top and 0 at the bottom. P8U and z8O convert between a marker position and a color, and G81
 * moves the marker to a given color. Tracking of the marker raises ResultChanged, which B4o
 * re-raises as its text-changed event. That event comes back to Widget_TextChanged, where the
 * isTracking flag decides whether COF6 runs again.
 */
namespace d8c
{
    using System;
    using bVak;
    using EAkj;
    using KABK;
    using AxShape;
    using Size2D = global::Geometry.Size2D;
    using pIyO;
    using T8o;
    using xAkU;
    using dAPE = global::Quaratia.Geometry.Vector2D;
    using XOFN;
    using y4Q;
    using YVS5;
    
    public class e8N : YOFg
    {
        private readonly B4o Widget;
        
        public readonly H8h l8w;
        
        /// <summary>
        /// Owned here: assigning through the ImageContext property disposes the old image, and
        /// Dispose sets it to null.
        /// </summary>
        private xAkT imageContext;
        
        /// <summary>
        /// Checked by Widget_TextChanged and changed only through SetTracking, which
        /// slider_Tracking passes to the dVSP scope.
        /// </summary>
        private bool isTracking;
        
        /// <summary>
        /// Subscriber list filled by I8Y and E83 and raised from OnControlValueChanged when the
        /// marker tracks.
        /// </summary>
        private readonly SimpleWeakEvent ResultChanged;
        
        #region Constructors
        public e8N(B4o widget, Size2D size)
        {
            this.ResultChanged = new SimpleWeakEvent();
            this.Widget = widget;
            this.l8w = new H8h(this);
            this.vOFS(this.l8w, true);
            this.Size = size;
            this.l8w.hOHt(new System.EventHandler(this.slider_Tracking));
            // Through this subscription, hue changes made in B4o (Hue_ValueChanged, then
            // OnTextChanged) reach Widget_TextChanged here.
            this.Widget.v4K(new System.EventHandler(this.Widget_TextChanged));
        }
        
        #endregion
        #region Methods
        private xAkT ImageContext
        {
            get
            {
                return this.imageContext;
            }
            set
            {
                // Assigning the same reference does nothing, so the image in use is never disposed
                // by a repeated assignment.
                if (!object.ReferenceEquals(this.imageContext, value))
                {
                    xAkT previous = this.imageContext;
                    if (previous != null)
                    {
                        previous.Dispose();
                    }
                    this.imageContext = value;
                }
            }
        }
        
        private double HueValue
        {
            get
            {
                return this.Widget.h4W();
            }
        }
        
        private void Widget_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.isTracking)
            {
                this.COF6(true, false);
            }
        }
        
        private void slider_Tracking(object sender, System.EventArgs e)
        {
            // The scope built around SetTracking is disposed in finally, so it is released even
            // when a ResultChanged handler throws. isTracking is what Widget_TextChanged checks
            // when B4o echoes this event back.
            YVS5.dVSP dVsp = dVSP.QVS4(new bVak.tVal<bool>(this.SetTracking), false);
            try
            {
                this.OnControlValueChanged(e);
            }
            finally
            {
                if (dVsp != null)
                {
                    ((System.IDisposable)dVsp).Dispose();
                }
            }
        }
        
        protected override void OnResize(m12L.X12q e)
        {
            // The color under the marker is read before base.OnResize changes Width and Height.
            // After the image is rebuilt, z8O places the marker at that color's position in the
            // new size, so a resize keeps the selected color.
            fABu value = this.P8U(this.l8w.x8f());
            base.OnResize(e);
            this.createHueImage();
            this.l8w.U8v(this.z8O(value));
        }
        
        public override void DL04(q1JU.P1J1 e)
        {
            base.DL04(e);
            // When CO95() is false only the base handling runs; when the marker's YOs7() is true
            // the control takes focus but the marker stays where it is.
            if (!this.CO95())
            {
                return;
            }
            this.Focus();
            if (this.l8w.YOs7())
            {
                return;
            }
            // Otherwise the marker jumps to the event location, COF6 is called and focus moves to
            // the marker.
            this.l8w.U8v(e.Location);
            this.COF6(true, false);
            this.l8w.Focus();
        }
        
        private void createHueImage()
        {
            Size2D graphic = this.Size;
            // A zero width or height returns before a new image is made, so ImageContext keeps
            // what it held before, which is null on the first call.
            if (graphic.Width == 0.0 || graphic.Height == 0.0)
            {
                return;
            }
            PAk1 rendererAlgorithm;
            this.ImageContext = B12G.C123.D1px().QFND(this.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out rendererAlgorithm, false, true);
            // One vertical line per column, whose first MAB7 component is 1.0 minus setIndex /
            // Width.
            for (int setIndex = 0; setIndex < this.Width; setIndex++)
            {
                fABu saturation = fABu.MAB7(1.0 - setIndex / this.Width, 255.0, 255.0, 255.0);
                rendererAlgorithm.GFgX(new AxShape.AxLinePen(saturation), setIndex, 0.0, setIndex, this.Height);
            }
            // Then one horizontal line per row, whose first MAB7 component is row / Height and
            // whose other three components are 0.0.
            for (int row = 0; row < this.Height; row++)
            {
                fABu value = fABu.MAB7(row / this.Height, 0.0, 0.0, 0.0);
                rendererAlgorithm.GFgX(new AxShape.AxLinePen(value), 0.0, row, this.Width, row);
            }
            // Only the renderer is disposed here; the image stays in ImageContext for OnPaint and
            // i8M.
            rendererAlgorithm.Dispose();
        }
        
        public void G81(fABu color)
        {
            // Only the marker's X and Y change here; the hue comes from the owner, and B4o.XLZP
            // sets it before calling this.
            this.SetSaturation(color.qAYD());
            this.Value = color.Value;
            this.COF6(true, false);
        }
        
        public double l8T()
        {
            dAPE nLocation = this.l8w.x8f();
            // Example: with Width 178 and the marker at X 89, this returns 0.5.
            return nLocation.X / this.Width;
        }
        
        private void SetSaturation(double hValue)
        {
            H8h hSlider = this.l8w;
            double num = hValue * this.Width;
            dAPE nLocation = this.l8w.x8f();
            hSlider.U8v(new dAPE(num, nLocation.Y));
        }
        
        public double Value
        {
            get
            {
                double nbance = 1.0;
                dAPE value = this.l8w.x8f();
                // Example: with Height 122, Y 0 gives 1.0 and Y 122 gives 0.0. The private setter
                // applies the inverse, Y = (1 - value) * Height.
                return nbance - value.Y / this.Height;
            }
            private set
            {
                H8h hueSlider = this.l8w;
                dAPE nLocation = this.l8w.x8f();
                hueSlider.U8v(new dAPE(nLocation.X, (1.0 - value) * this.Height));
            }
        }
        
        public fABu P8U(dAPE pointInHueSelector)
        {
            // For a 178 by 122 area, the point (89, 61) gives 0.5 and 0.5. z8O maps such a color
            // back to the same point, so the two methods are inverses at a fixed size.
            double num = pointInHueSelector.X / this.Width;
            double nVal = 1.0 - pointInHueSelector.Y / this.Height;
            return fABu.qAY3(this.HueValue, num, nVal, 1.0);
        }
        
        public dAPE z8O(fABu c)
        {
            double num = c.qAYD() * this.Width;
            double num2 = (1.0 - c.Value) * this.Height;
            return new dAPE(num, num2);
        }
        
        public void I8Y(System.EventHandler el)
        {
            this.ResultChanged.Add(el, true);
        }
        
        public void E83(System.EventHandler el)
        {
            this.ResultChanged.Remove(el);
        }
        
        private void OnControlValueChanged(System.EventArgs e)
        {
            this.ResultChanged.Raise(this, e);
        }
        
        public override void OnPaint(f1JK.i1Ju e)
        {
            PAk1 graphics = e.a1Jl();
            AAfl.ShapePath pointer = new AAfl.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
            // Drawing is clipped to the bounds rounded with radius 4, and the solid full hue is
            // laid under the pre-rendered image. All of this happens inside a using scope that
            // ends before base.OnPaint.
            pointer.AddRoundedRectangle((NA5v.GA5f)this.wO9U(), 4.0, Quaratia.Platform.Position.All);
            using (eAZd.PAZt.iAZm(graphics, default(dAPE), double.NaN, double.NaN))
            {
                graphics.YFNV(pointer, Quaratia.Platform.Drawing.CombineMode.Replace);
                graphics.aFg7((uABq.BrushBase)new oABs.ColorBrush(fABu.qAY3(this.HueValue, 1.0, 1.0, 1.0)), this.wO9U());
                graphics.bFg8(this.ImageContext, this.wO9U().Location);
            }
            base.OnPaint(e);
        }
        
        /// <summary>
        /// Draws the same picture into a caller's graphics and rectangle, with the top-left 0.6 of
        /// the image scaled into clipRect. Unlike OnPaint, it opens no scope around the clip it
        /// sets.
        /// </summary>
        public void i8M(PAk1 graphics, global::Geometry.Rect clipRect)
        {
            AAfl.ShapePath pointer = new AAfl.ShapePath(0.0, Quaratia.Platform.BoxModel.BorderBox);
            pointer.AddRoundedRectangle((NA5v.GA5f)clipRect, 4.0, Quaratia.Platform.Position.All);
            graphics.YFNV(pointer, Quaratia.Platform.Drawing.CombineMode.Replace);
            graphics.aFg7((uABq.BrushBase)new oABs.ColorBrush(fABu.qAY3(this.HueValue, 1.0, 1.0, 1.0)), clipRect);
            graphics.bFg8(this.ImageContext, clipRect, new global::Geometry.Rect(dAPE.Zero, this.ImageContext.Size * 0.6), (double[][])null);
        }
        
        public override void Dispose()
        {
            // Setting null through the property disposes the current image.
            this.ImageContext = null;
            base.Dispose();
        }
        
        private void SetTracking(bool value)
        {
            this.isTracking = value;
        }
        
        #endregion
    }
}
