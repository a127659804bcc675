namespace AppUI {
    /// <summary>
    /// Defines an interface used by components of the Diagram View to Manage interaction with Popups, context menus and outer objects
    /// </summary>
    public interface IPopupInteractionManager
    {
        /// <summary>
        /// Called to release the state associated with a popup or context when it is no longer relevant.  For instance, 
        /// this event will fire when the user moves the mouse away from the diagram object being used in a given interactive 
        /// state, or when a user moves the mouse away from an outerObject that causes a popup or context menu to be closed.
        /// </summary>
        void Deactivate();
    }
}
