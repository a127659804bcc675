namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Shadow effect.
    /// </summary>
    public class Shadow : Effect
    {
        /// <summary>
        /// Tell if it's an outer ot inner shadow
        /// </summary>
        private ShadowType _ShadowType;

        /// <summary>
        /// X-, Y- location displacement.
        /// </summary>
        private Point _Offset;

        /// <summary>
        /// The value of blur.
        /// </summary>
        private double _Blur;

        /// <summary>
        /// Get or set type
        /// </summary>
        public ShadowType ShadowType
        {
            // No range check is made, so any ShadowType value, including one outside the declared
            // members, is stored as given.
            get { return _ShadowType; }
            set { _ShadowType = value; }
        }

        /// <summary>
        /// Get or set offset
        /// </summary>
        public Point Offset
        {
            // The offset is stored as given; a zero offset leaves the shadow directly under the
            // shape.
            get { return _Offset; }
            set { _Offset = value; }
        }

        /// <summary>
        /// Get or set blur
        /// </summary>
        public double Blur
        {
            // Blur and spread accept any double, including negative values and NaN, because
            // neither setter validates.
            get { return _Blur; }
            set { _Blur = value; }
        }

        /// <summary>
        /// Determin how far out or in the shadow goes
        /// </summary>
        private double _Spread;

        /// <summary>
        /// Get or set Spread
        /// </summary>
        public double Spread
        {
            get { return _Spread; }
            set { _Spread = value; }
        }

        /// <summary>
        /// Shadow color
        /// </summary>
        private Color _Color;

        /// <summary>
        /// Get or Set shadow color
        /// </summary>
        public Color Color
        {
            // The color is stored as given, with no check or conversion on set.
            get { return _Color; }
            set { _Color = value; }
        }
    }
}
