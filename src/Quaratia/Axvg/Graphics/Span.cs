namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Parent of Inline nodes.
    /// </summary>
    public class Span : Inline
    {
        /// <summary>
        /// Child inline nodes.
        /// </summary>
        private Inline[] _Inlines;

        /// <summary>
        /// Line height in pixels.
        /// </summary>
        private double _LineHeight;

        /// <summary>
        /// Gets or sets the child inline nodes.
        /// </summary>
        public Inline[] Inlines
        {
            // The child inlines are returned by reference and may be null; this node places no
            // limit on nesting depth.
            get { return _Inlines; }
            set { _Inlines = value; }
        }

        /// <summary>
        /// Gets or sets the line height in pixels.
        /// </summary>
        public double LineHeight
        {
            // LineHeight is in pixels and is never validated, so zero or negative values are kept
            // as given.
            get { return _LineHeight; }
            set { _LineHeight = value; }
        }
    }
}
