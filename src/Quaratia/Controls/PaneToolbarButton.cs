/*
 * Sets fixed flag choices and the regular control size on each new toolbar button.
 */
using System.Windows.Forms;
using Quaratia.Platform;

namespace Quaratia.Controls
{
    public class PaneToolbarButton : oOIL.zOIq
    {
		public PaneToolbarButton()
		{
			dLvA.DLvO.MTTr();
			JOyk(false);
			rOyC(true);
			AO1V(true);
            UO9S(false);
			nOIp(ControlSize.Regular);
		}
    }
}
