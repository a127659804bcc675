/*
 * A horizontal container that pairs the e8N area (178 by 122) with a QPL hue control and exposes
 * their combined color. WLZ6 builds that color from the QPL's hue, the area's X fraction and its
 * Value. A change in either child is re-raised through TextControlManager unless
 * ignoreValueChanged is set, and e8N subscribes to that event. XLZP pushes a color into both
 * children.
 */
namespace y4Q
{
    using System;
    using bVak;
    using d8c;
    using hOM0;
    using KABK;
    using Size2D = global::Geometry.Size2D;
    using LPF;
    using oJ0;
    using pIyO;
    using uJX;
    using xAkU;
    using XOFN;
    using YVS5;
    
    public class B4o : wOMe, HJe
    {
        private readonly MJW file;
        
        public readonly e8N S47;
        
        private readonly QPL Hue;
        
        /// <summary>
        /// Checked by both child handlers and changed only through SetIgnoreValueChanged, which
        /// XLZP passes to its scope.
        /// </summary>
        private bool ignoreValueChanged;
        
        private readonly SimpleWeakEvent TextControlManager;
        
        #region Constructors
        public B4o(MJW file) : base(true, 0f, true, (System.Collections.Generic.IEnumerable<YOFg>)null)
        {
            this.TextControlManager = new SimpleWeakEvent();
            this.Vertical = false;
            this.IOM4(9.0);
            this.UO9S(true);
            this.file = file;
            this.Hue = new QPL();
            this.S47 = new e8N(this, new Size2D(178, 122));
            this.WOFX(new YOFg[2]
            {
                this.S47,
                this.Hue
            });
            // The initial color is applied before the two handlers below are attached, so it
            // raises no text-changed event through them.
            this.XLZP(fABu.jAt1());
            this.Hue.bOAI(new System.EventHandler(this.Hue_ValueChanged));
            this.S47.I8Y(new System.EventHandler(this.slider_ValueChanged));
        }
        
        #endregion
        #region Methods
        private void slider_ValueChanged(object sender, System.EventArgs e)
        {
            if (!this.ignoreValueChanged)
            {
                this.OnTextChanged(e);
            }
        }
        
        private void Hue_ValueChanged(object sender, System.EventArgs e)
        {
            if (!this.ignoreValueChanged)
            {
                this.OnTextChanged(e);
            }
        }
        
        public double h4W()
        {
            return this.Hue.fPs();
        }
        
        public double n4Z()
        {
            return this.S47.l8T();
        }
        
        public double Value
        {
            get
            {
                return this.S47.Value;
            }
        }
        
        public fABu WLZ6()
        {
            // Example: with hue h and the marker at half width and at the top, this gives qAY3(h,
            // 0.5, 1.0, 1.0).
            return fABu.qAY3(this.h4W(), this.n4Z(), this.Value, 1.0);
        }
        
        public void XLZP(fABu value)
        {
            // The scope is built from the current flag value and disposed only after both children
            // are set.
            using (dVSP.QVS4(new tVal<bool>(this.SetIgnoreValueChanged), this.ignoreValueChanged))
            {
                // The hue is set first because G81 ends in COF6 on the area, and the area's
                // HueValue and painting read h4W from here.
                this.Hue.cP9(value.TAYk());
                this.S47.G81(value);
            }
        }
        
        public void v4K(System.EventHandler value)
        {
            this.TextControlManager.Add(value, true);
        }
        
        public void t4l(System.EventHandler value)
        {
            this.TextControlManager.Remove(value);
        }
        
        private void OnTextChanged(System.EventArgs e)
        {
            this.TextControlManager.Raise(this, e);
        }
        
        public void s4e(PAk1 g, global::Geometry.Rect clipRect)
        {
            this.S47.i8M(g, clipRect);
        }
        
        private void SetIgnoreValueChanged(bool value)
        {
            this.ignoreValueChanged = value;
        }
        #endregion
    }
}
