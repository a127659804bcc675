namespace Rp.Core.Elements
{
    /// <summary>
    /// Base for one path segment kind; each subclass reports the point the segment ends at and
    /// writes itself as a text token.
    /// </summary>
    public abstract class ArcParameters
    {
        protected ArcParameters()
        {
        }

        public abstract global::Geometry.Vector2D GetEndPoint();

        public abstract string Serialize();
    }
}
