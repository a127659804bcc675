using System;
using Quaratia.Platform;

namespace dXZ
{
    /// <summary>
    /// Hosts the tool box panes of a client window (cd9.ydE implements it; build A's twin is
    /// AppUI.IToolBoxHost).
    /// </summary>
    public interface QX4
    {
        event EventHandler<Cvq.gv7> CommandKeyPressed;

        ToolBoxLayoutState yCvr(AXq.IX7 toolbox);

        /// <summary>
        /// When activate is false the pane is shown without taking focus.
        /// </summary>
        void oCvv(AXq.IX7 toolbox, bool activate = false);

        void JCvA(AXq.IX7 toolbox);

        Ppf.opO Client { set; }

        void PCv0();

        void oCvv(string boxKey);
    }
}
