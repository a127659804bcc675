namespace hXx
{
    /// <summary>
    /// A control with an undo history of its own, such as a text box being edited (build C; build
    /// A's GVn3.aVnY): while it is the desktop client's selection, Undo and Redo go to it instead
    /// of the client's document history.
    /// </summary>
    public interface xXs
    {
        /// <summary>True when there is an edit to undo.</summary>
        bool wCQi();

        /// <summary>True when there is an edit to redo.</summary>
        bool HCQe();

        bool EC5g();

        void Undo();

        void Redo();
    }
}
