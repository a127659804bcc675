using System.Collections.Generic;
using Eff;
using Quaratia.Platform;

namespace Sns
{
    public class mfz : e0V.k0l<wfO>
    {
        public bool ExclusiveSelection;

        public mfz(ControlSize size, bool autoSizeButtons, params wfO[] buttons)
        {
        }

        public mfz(bool autoSizeButtons, params wfO[] buttons)
        {
        }

        public mfz(double minButtonWidth, bool autoSizeButtons, params wfO[] buttons)
        {
        }
    }
}
