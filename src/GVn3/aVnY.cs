namespace GVn3
{
    /// <summary>
    /// A control with an undo history of its own, such as a text box being edited: while it is the
    /// client's selection, Undo and Redo go to it instead of the document history, and the undo
    /// and redo commands are enabled from its two checks. Build C's twin is hXx.xXs.
    /// </summary>
    public interface aVnY
    {
        /// <summary>
        /// True when there is an edit to undo.
        /// </summary>
        bool zLeP();

        /// <summary>
        /// True when there is an undone edit to redo.
        /// </summary>
        bool nLe5();

        void Undo();

        void Redo();
    }
}
