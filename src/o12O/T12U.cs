using System;

namespace o12O
{
    /// <summary>
    /// A host scrolled from one scroll location to another.
    /// </summary>
    public class T12U : EventArgs
    {
        public global::Quaratia.Geometry.Vector2D OldLocation { get; }

        public global::Quaratia.Geometry.Vector2D Location { get; }

        public T12U(global::Quaratia.Geometry.Vector2D oldLocation, global::Quaratia.Geometry.Vector2D location)
        {
            OldLocation = oldLocation;
            Location = location;
        }
    }
}
