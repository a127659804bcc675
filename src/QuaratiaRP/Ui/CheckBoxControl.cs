using System;
using Quaratia.Platform;

namespace QuaratiaRP.Ui
{
    /// <summary>
    /// The check box under the name the readable callers use: build C's Htz.utm.
    /// </summary>
    public class CheckBoxControl : Htz.utm
    {
        public CheckBoxControl(string text, ControlSize size, bool autoSize, bool selected, bool contentOverBox, bool toggleOnSpace) : base(text, size, autoSize, selected, contentOverBox, toggleOnSpace)
        {
        }

        /// <summary>Called after each change of Selected.</summary>
        public void AddSelectedChangedHandler(EventHandler handler)
        {
            Av6m(handler);
        }
    }
}
