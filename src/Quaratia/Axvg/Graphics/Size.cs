namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Represents width or height.
    /// </summary>
    public struct Size
    {
        /// <summary>
        /// Instantiates a Size struct.
        /// </summary>
        public Size(double width, double height) : this()
        {
            // The call to this() zeroes both fields before the setters run, which the struct
            // constructor requires.
            Width = width;
            Height = height;
        }

        private double _Width;
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public double Width
        {
            // Marking the getter readonly lets it be read from a readonly Size without making a
            // defensive copy.
            readonly get { return _Width; }
            set { _Width = value; }
        }

        private double _Height;
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public double Height
        {
            readonly get { return _Height; }
            set { _Height = value; }
        }
    }
}
