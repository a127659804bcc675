namespace Gui
{
    /// <summary>
    /// Readable names for members of the build's controls (Qw3.kwG) that the readable callers use.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>Whether the control sizes itself to fill the width it is given.</summary>
        public static void SetFillWidth(this Qw3.kwG control, bool value)
        {
            control.bYLx(value);
        }

        /// <summary>Adds one child control at the end.</summary>
        public static void AddChild(this Qw3.kwG parent, Qw3.kwG control, bool refresh = true)
        {
            parent.lYUx(control, refresh);
        }

        /// <summary>Adds the child controls in order at the end.</summary>
        public static void AddChildren(this Qw3.kwG parent, Qw3.kwG[] controls)
        {
            parent.LYU6(controls);
        }

        /// <summary>The child at this place, counted from 0.</summary>
        public static Qw3.kwG GetChild(this Qw3.kwG parent, int index)
        {
            return parent.YYUQ(index);
        }
    }
}
