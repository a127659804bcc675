/*
 * Declares a host that shows and hides toolboxes, by object or by name, and reports their layout
 * state. It takes a write-only diagram client, can reset the layout and raises CommandKeyPressed.
 */
using Quaratia.Platform;

using Diagrams;

namespace AppUI {
    public interface IToolBoxHost
    {
        event System.EventHandler<S18i.p18b> CommandKeyPressed;
        ToolBoxLayoutState GetLayoutState(HVnm.dVnd toolBox);
        void ShowToolBox(HVnm.dVnd toolBox, bool activate = false);
        void HideToolBox(HVnm.dVnd toolBox);
        IDiagramClient Client { set; }
        void ResetLayout();
        void ShowToolBox(string name);
    }
}
