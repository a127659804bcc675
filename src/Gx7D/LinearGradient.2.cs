namespace Gx7D
{
    public partial class LinearGradient
    {
        /// <summary>A ramp over the default points, with no stops yet.</summary>
        public LinearGradient() : this(DefaultPoints)
        {
        }

        /// <summary>A ramp from points[0] (the center) to points[1]; points needs two entries.</summary>
        public LinearGradient(params global::Geometry.Vector2D[] points)
        {
            pCxd(points);
            Length = double.NaN;
        }
    }
}
