/*
 * Defines the handler delegate for drag-enter events, taking a sender and CLgV.qLgc arguments.
 */
namespace AppUI {
    public delegate void DragEnterEventHandler(object sender, CLgV.qLgc e);

}
