namespace VnI
{
    /// <summary>
    /// A one-unit grey line (#a0a0a0) along the top edge of its bounds, or along the left edge
    /// when Vertical is set; used to separate the rows of a panel (build A's twin is oOL0.rOLe).
    /// </summary>
    public class zn1 : GnV.JnP
    {
        private bool vertical;

        public zn1()
            : this(new global::Quaratia.RectD(0d))
        {
        }

        public zn1(global::Quaratia.RectD margin)
        {
            VxDz.txDm.oWct5B();
            Margin = margin;
        }

        public bool Vertical
        {
            get { return vertical; }
            set { vertical = value; }
        }

        public override void OnPaint(rvy.pvb args)
        {
            base.OnPaint(args);
            // A new pen on every paint, as the twin builds one from its colour and thickness.
            global::Strokes.StrokePen pen = new global::Strokes.StrokePen(nxAg.NxAU.Um7F(0xA0, 0xA0, 0xA0), 1d);
            if (!Vertical)
            {
                args.uvkq().oCyy(pen, 0d, 0d, Width, 0d);
            }
            else
            {
                args.uvkq().oCyy(pen, 0d, 0d, 0d, Height);
            }
        }
    }
}
