using System;
using Quaratia.Platform;

namespace Gui
{
    /// <summary>
    /// The check box under the name the readable callers use: the build's check box (LOj.XOw).
    /// </summary>
    public class CheckBox : LOj.XOw
    {
        public CheckBox(string text = "", ControlSize size = ControlSize.Regular, bool autoSize = true, bool selected = false, bool contentOverBox = false, bool toggleOnSpace = true) : base(text, size, autoSize, selected, contentOverBox, toggleOnSpace)
        {
        }

        /// <summary>Called after each change of Selected.</summary>
        public void AddCheckedChanged(EventHandler handler)
        {
            eqvX(handler);
        }
    }
}
