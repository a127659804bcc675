using Quaratia.Platform;

namespace b14t
{
    /// <summary>
    /// The arguments of a click on a build A control: where the mouse went down, where it was
    /// released, which button, and whether a handler has dealt with the click (build C's twin is
    /// C20.a2t).
    /// </summary>
    public class c14w : System.EventArgs
    {
        private readonly global::Quaratia.Geometry.Vector2D mouseDownLocation;
        private readonly global::Quaratia.Geometry.Vector2D location;
        private readonly AxMouseButtons button;
        private bool handled;

        public c14w(global::Quaratia.Geometry.Vector2D mouseDownLocation, global::Quaratia.Geometry.Vector2D location, AxMouseButtons button)
        {
            this.mouseDownLocation = mouseDownLocation;
            this.location = location;
            this.button = button;
        }

        /// <summary>Where the mouse button went down.</summary>
        public global::Quaratia.Geometry.Vector2D H14d()
        {
            return mouseDownLocation;
        }

        /// <summary>Where the mouse button was released.</summary>
        public global::Quaratia.Geometry.Vector2D g14h()
        {
            return location;
        }

        /// <summary>The button that clicked.</summary>
        public AxMouseButtons r14Q()
        {
            return button;
        }

        /// <summary>Set by a handler that has dealt with the click, so later handlers skip it.</summary>
        public void U14n(bool value)
        {
            handled = value;
        }

        /// <summary>Whether a handler has dealt with the click.</summary>
        public bool C14v()
        {
            return handled;
        }
    }
}
