namespace AUV7
{
    /// <summary>
    /// What the theme needs to draw one control: its bounds, context, type, size, state, text and
    /// drawing options (the B twin is g7i.Q7X).
    /// </summary>
    public class yUVk
    {
        private Quaratia.Platform.ControlContext context;

        private Quaratia.Platform.ControlType type;

        private Quaratia.Platform.ControlSize size;

        private global::Geometry.Rect bounds;

        private bool showsHover;

        private bool flat;

        private bool enabled;

        private bool paintBorderFirst;

        private bool pressed;

        private uABq.BrushBase fill;

        private eAhI.tAhV font;

        public yUVk()
        {
            dLvA.DLvO.MTTr();
        }

        public Quaratia.Platform.ControlState State { get; set; }

        public string Text { get; set; }

        /// <summary>Rich text to draw instead of Text, where the control has any.</summary>
        public T1Db.CompositeTextSpan RenderString { get; set; }

        public Quaratia.Platform.ControlContext sUV5() { return context; }

        public void sUV4(Quaratia.Platform.ControlContext value) { context = value; }

        public Quaratia.Platform.ControlType WUVD() { return type; }

        public void oUVC(Quaratia.Platform.ControlType value) { type = value; }

        public Quaratia.Platform.ControlSize TUVJ() { return size; }

        public void UUV2(Quaratia.Platform.ControlSize value) { size = value; }

        public global::Geometry.Rect AUIg() { return bounds; }

        public void CUIN(global::Geometry.Rect value) { bounds = value; }

        /// <summary>True when no frame or fill is drawn around the control.</summary>
        public bool SUIF() { return flat; }

        public void FUIq(bool value) { enabled = value; }

        /// <summary>Whether a flat control still shows the hover fill when highlighted.</summary>
        public bool aUIb() { return showsHover; }

        public void hUIs(bool value) { flat = value; }

        public void cUIT(bool value) { paintBorderFirst = value; }

        /// <summary>True when the control is drawn in its pressed (checked) look.</summary>
        public bool sUIH() { return pressed; }

        public void mUIw(bool value) { pressed = value; }

        /// <summary>The fill set on the control; null lets the theme choose.</summary>
        public uABq.BrushBase XUIV() { return fill; }

        public void kUII(uABq.BrushBase value) { fill = value; }

        public eAhI.tAhV SUVz() { return font; }

        public void UUIx(eAhI.tAhV value) { font = value; }
    }
}
