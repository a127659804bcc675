using Eff;
using Quaratia.Platform;

namespace Sns
{
    /// <summary>
    /// Button group of plain wfO buttons. Build A holds it as POUh.SimpleButtonGroup.
    /// </summary>
    public class mfz : fnH.qnx<wfO>
    {
        /// <summary>
        /// Exclusive selection stays off; the minimum button width is left at double.MinValue.
        /// </summary>
        public mfz(ControlSize size, bool autoSizeButtons = true, params wfO[] buttons) : base(buttons, size, false, autoSizeButtons, double.MinValue)
        {
        }

        public mfz(bool autoSizeButtons = true, params wfO[] buttons) : base(buttons, ControlSize.Regular, false, autoSizeButtons, double.MinValue)
        {
        }

        /// <summary>
        /// Unlike the other constructors, this one turns exclusive selection on.
        /// </summary>
        public mfz(double minButtonWidth, bool autoSizeButtons = true, params wfO[] buttons) : base(buttons, ControlSize.Regular, true, autoSizeButtons, minButtonWidth)
        {
        }
    }
}
