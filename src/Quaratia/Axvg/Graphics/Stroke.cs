namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Specifies how to draw the outline of a shape.
    /// </summary>
    public class Stroke
    {
        /// <summary>
        /// Fill to use when painting the outline of a shape.
        /// </summary>
        private Fill _Fill;

        /// <summary>
        /// How to align the outline relative to the shape geometry.
        /// </summary>
        private StrokeAlignment _Alignment;

        /// <summary>
        /// Gets or sets the fill to use when painting the outline of a shape.
        /// </summary>
        public Fill Fill
        {
            // This getter returns null until a Fill is assigned to the stroke.
            get { return _Fill; }
            set { _Fill = value; }
        }

        /// <summary>
        /// Gets or sets how to align the outline relative to the shape.
        /// </summary>
        public StrokeAlignment Alignment
        {
            // Alignment defaults to the first member of StrokeAlignment until it is set.
            get { return _Alignment; }
            set { _Alignment = value; }
        }
    }
}
