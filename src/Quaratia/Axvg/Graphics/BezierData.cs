namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// A curved segment ending at To. Each null handle means that end has no control point.
    /// </summary>
    public class BezierData : PathData
    {

        /// <summary>
        /// Gets or sets a value which represents the end point of the curved segment.
        /// </summary>
        public Point To { get; set; }

        /// <summary>
        /// Gets or sets a value which represents the bezier control point on segment beginning point.
        /// </summary>
        public Point? LowerHandle { get; set; }

        /// <summary>
        /// Gets or sets a value which represents the bezier control point on segment end point.
        /// </summary>
        public Point? HigherHandle { get; set; }
    }
}
