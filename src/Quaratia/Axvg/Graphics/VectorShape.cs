namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Represents a compound shape where the shape outline and fill are a
    /// combination of other shapes.
    /// </summary>
    public class VectorShape : Shape
    {
        /// <summary>
        /// Dictates how to combine the geometry of this shape with others'
        /// geometry.
        /// </summary>
        private BooleanOperation _BooleanOperation;

        /// <summary>
        /// Gets or sets how to combine the shape geometry with others'.
        /// </summary>
        public BooleanOperation BooleanOperation
        {
            // The operation only has meaning alongside other shapes; this class stores it and does
            // not apply it.
            get { return _BooleanOperation; }
            set { _BooleanOperation = value; }
        }
    }
}
