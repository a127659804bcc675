namespace y0d
{
    /// <summary>
    /// A hot zone that belongs to an editor extension (its mode) and works on the editor's
    /// selection. Build C's twin is the readable ISP.ModeHotZone.
    /// </summary>
    public abstract class k03 : s02.u0C
    {
        private readonly E0G.Q0q mode;

        protected k03(E0G.Q0q mode)
            : base(mode.Editor)
        {
            this.mode = mode;
        }

        /// <summary>The extension the zone belongs to.</summary>
        protected E0G.Q0q nOFO()
        {
            return mode;
        }

        public p9K.U9N Selection
        {
            get { return mode.Selection; }
        }

        /// <summary>
        /// Rotation is taken only when exactly one object is selected; an empty or multiple
        /// selection reports 0.
        /// </summary>
        public double Rotation
        {
            get
            {
                if (Selection.Count == 1)
                {
                    return Selection[0].Rotation;
                }
                return 0.0;
            }
        }
    }
}
