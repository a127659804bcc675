namespace WvJ
{
    /// <summary>
    /// What the theme needs to draw one control: its bounds, context, type, size, state, text and
    /// drawing options (build A holds it as AUV7.yUVk, build B as g7i.Q7X).
    /// </summary>
    public class yvk
    {
        private Quaratia.Platform.ControlContext context;

        private Quaratia.Platform.ControlType type;

        private Quaratia.Platform.ControlSize size;

        private gxqi.Qxqy bounds;

        private bool enabled;

        private bool flat;

        private bool showsHover;

        private bool paintBorderFirst;

        private bool segmented;

        private bool option;

        private bool pressed;

        private yxAb.GxAR fill;

        private xxAk.dxAN font;

        public Quaratia.Platform.ControlState State { get; set; }

        public string Text { get; set; }

        /// <summary>Rich text to draw instead of Text, where the control has any.</summary>
        public y2G.f28 RenderString { get; set; }

        public Quaratia.Platform.ControlContext qvlY() { return context; }

        public void pvl6(Quaratia.Platform.ControlContext value) { context = value; }

        public Quaratia.Platform.ControlType Cvlc() { return type; }

        public void MvlN(Quaratia.Platform.ControlType value) { type = value; }

        public Quaratia.Platform.ControlSize mvlp() { return size; }

        public void evlX(Quaratia.Platform.ControlSize value) { size = value; }

        public gxqi.Qxqy tvZw() { return bounds; }

        public void KvZt(gxqi.Qxqy value) { bounds = value; }

        /// <summary>True when no frame or fill is drawn around the control.</summary>
        public bool vvZu() { return flat; }

        public void MvZB(bool value) { enabled = value; }

        /// <summary>Whether a flat control still shows the hover fill when highlighted.</summary>
        public bool NvZa() { return showsHover; }

        public void IvZq(bool value) { flat = value; }

        public void cvZR(bool value) { paintBorderFirst = value; }

        /// <summary>Set for the segments of a segmented control.</summary>
        public void svZi(bool value) { segmented = value; }

        /// <summary>The extra option flag of the button, drawn in its highlighted look.</summary>
        public bool YvZO() { return option; }

        public void VvZk(bool value) { option = value; }

        /// <summary>
        /// True when the control is drawn in its pressed (active) look; its icon then keeps its own
        /// colours.
        /// </summary>
        public bool cvZ1() { return pressed; }

        public void HvZK(bool value) { pressed = value; }

        /// <summary>The fill set on the control; null lets the theme choose.</summary>
        public yxAb.GxAR wvZM() { return fill; }

        public void vvZy(yxAb.GxAR value) { fill = value; }

        public xxAk.dxAN Gvlj() { return font; }

        public void WvlL(xxAk.dxAN value) { font = value; }
    }
}
