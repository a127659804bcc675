using Quaratia.Platform;

namespace C20
{
    /// <summary>
    /// The arguments of a click on a build C control: where the mouse went down, where it was
    /// released, which button, and whether a handler has dealt with the click.
    /// </summary>
    public class a2t : System.EventArgs
    {
        private readonly global::Geometry.Vector2D mouseDownLocation;
        private readonly global::Geometry.Vector2D location;
        private readonly AxMouseButtons button;

        public a2t(global::Geometry.Vector2D mouseDownLocation, global::Geometry.Vector2D location, AxMouseButtons button)
        {
            this.mouseDownLocation = mouseDownLocation;
            this.location = location;
            this.button = button;
        }

        /// <summary>Where the click happened (the release point).</summary>
        public global::Geometry.Vector2D Position => location;

        public AxMouseButtons MouseButton => button;

        /// <summary>Set by a handler that has dealt with the click, so later handlers skip it.</summary>
        public bool Handled { get; set; }

        /// <summary>Where the click happened (the release point).</summary>
        public global::Geometry.Vector2D yvgG()
        {
            return location;
        }

        /// <summary>Where the mouse button went down.</summary>
        public global::Geometry.Vector2D LvgK()
        {
            return mouseDownLocation;
        }

        /// <summary>The button that clicked.</summary>
        public AxMouseButtons lvgI()
        {
            return button;
        }

        public void BvgC(bool handled)
        {
            Handled = handled;
        }

        public bool gvgZ()
        {
            return Handled;
        }
    }
}
