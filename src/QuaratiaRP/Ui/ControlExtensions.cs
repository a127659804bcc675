namespace QuaratiaRP.Ui
{
    /// <summary>
    /// Readable names for members of build C's controls that the readable callers use on controls
    /// they do not create themselves.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>Whether the control sizes itself to its content.</summary>
        public static void SetAutoSize(this GnV.JnP control, bool value)
        {
            control.Qs8T(value);
        }

        /// <summary>The child at this place in the stack, counted from 0.</summary>
        public static GnV.JnP GetChild(this VnM.jni stack, int index)
        {
            return stack.GetControl(index);
        }
    }
}
