namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Defines solid color fill.
    /// </summary>
    public class SolidFill : Fill
    {
        private Color _Color;
        /// <summary>
        /// Gets or sets the color of the solid fill.
        /// </summary>
        public Color Color
        {
            // The color is stored as given, so any Color value, including a transparent one, is
            // accepted.
            get { return _Color; }
            set { _Color = value; }
        }
    }
}
