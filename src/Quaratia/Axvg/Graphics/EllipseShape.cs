namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Ellipse or circle whether it is shaded or striked.
    /// </summary>
    public class EllipseShape : VectorShape
    {

        /// <summary>
        /// A single radius, with no separate x and y radii.
        /// </summary>
        public Point Center { get; set; }

        public double Radius { get; set; }
    }
}
