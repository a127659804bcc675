using System;

namespace YvD
{
    /// <summary>
    /// Event data of a host's Scrolled event (build C): the scroll position before and after.
    /// Build B's twin is X7B.M70.
    /// </summary>
    public class Ave : EventArgs
    {
        public Ave(global::Geometry.Vector2D oldLocation, global::Geometry.Vector2D location)
        {
            OldLocation = oldLocation;
            Location = location;
        }

        public global::Geometry.Vector2D OldLocation { get; }

        public global::Geometry.Vector2D Location { get; }
    }
}
