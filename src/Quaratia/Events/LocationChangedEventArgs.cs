/*
 * Carries the previous and new positions of a move event as public, mutable fields.
 */
using Quaratia.Platform;
using AxPoint = global::Geometry.Vector2D;

namespace Quaratia.Events
{
    public class LocationChangedEventArgs : System.EventArgs
    {
        public AxPoint From;
        public AxPoint To;

        public LocationChangedEventArgs(AxPoint from, AxPoint to)
        {
            From = from;
            To = to;
        }
    }
}
