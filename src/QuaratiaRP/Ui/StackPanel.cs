using System.Collections.Generic;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The stack panel under the name the readable callers use: build C's stack of controls
    /// (VnM.jni), with its members under readable names.
    /// </summary>
    public class StackPanel : VnM.jni
    {
        public StackPanel(bool vertical = true, double spacing = 0.0, bool stretch = true, IEnumerable<GnV.JnP> controls = null) : base(vertical, spacing, stretch, controls)
        {
        }

        /// <summary>The space between two neighbouring children.</summary>
        public void SetSpacing(double value)
        {
            zsCZ(value);
        }

        /// <summary>Adds one control at the end of the stack.</summary>
        public void Add(GnV.JnP control, bool refresh = true)
        {
            AddControl(control, refresh);
        }

        /// <summary>Adds the controls in order at the end of the stack.</summary>
        public void AddRange(GnV.JnP[] controls)
        {
            AddControls(controls);
        }
    }
}
