namespace g7i
{
    /// <summary>
    /// What the theme needs to draw one control: its bounds, context, type, size, state, text and
    /// drawing options.
    /// </summary>
    public partial class Q7X
    {
        private Quaratia.Platform.ControlContext context;

        private Quaratia.Platform.ControlType type;

        private Quaratia.Platform.ControlSize size;

        private DrxM.prxs bounds;

        private bool flat;

        private bool enabled;

        private bool showsHover;

        private bool compact;

        private bool disabledCompound;

        private bool ownImageColors;

        private PrKP.xrK4 fill;

        private NrKX.CrKf font;

        public Quaratia.Platform.ControlState State { get; set; }

        public string Text { get; set; }

        public Quaratia.Platform.ControlContext FqsQ() => context;

        public void PqsL(Quaratia.Platform.ControlContext value) => context = value;

        public Quaratia.Platform.ControlType dqss() => type;

        public void Pqsx(Quaratia.Platform.ControlType value) => type = value;

        public Quaratia.Platform.ControlSize Hqso() => size;

        public void nqsK(Quaratia.Platform.ControlSize value) => size = value;

        public DrxM.prxs NqsW() => bounds;

        public void Iqsw(DrxM.prxs value) => bounds = value;

        /// <summary>True when no frame or fill is drawn around the control.</summary>
        public bool Oqs0() => flat;

        /// <summary>Whether a flat control still shows the hover fill when highlighted.</summary>
        public bool hqxj() => showsHover;

        public void gqsC(bool value) => flat = value;

        // C's twin of kqst is yvk.YvZO (its own option flag, set by VvZk); until B's setter for
        // that flag is known, kqst reads the field set by Jqsb, as it did before.
        public bool kqst() => enabled;

        public void Jqsb(bool value) => enabled = value;

        public void oqx7(bool value) => compact = value;

        public void wqx2(bool value) => disabledCompound = value;

        /// <summary>
        /// True when the button brings its own image for the other state, so its icon is drawn
        /// with its own colours, not recoloured for the state.
        /// </summary>
        public bool dqxq() => ownImageColors;

        public void jqxY(bool value) => ownImageColors = value;

        /// <summary>The fill set on the control; null lets the theme choose.</summary>
        public PrKP.xrK4 mqsa() => fill;

        public void hqsH(PrKP.xrK4 value) => fill = value;

        public NrKX.CrKf iqsT() => font;

        public void EqsZ(NrKX.CrKf value) => font = value;
    }
}
