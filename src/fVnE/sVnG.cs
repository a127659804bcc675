namespace fVnE
{
    /// <summary>
    /// A target of the edit commands (a text editor, a panel, a page): whether it can cut, copy,
    /// paste and delete now, and the commands themselves. The window enables its edit commands from
    /// the four checks and forwards the commands to the current target.
    /// </summary>
    public interface sVnG
    {
        /// <summary>
        /// Whether Cut is possible now.
        /// </summary>
        bool sLeD();

        /// <summary>
        /// Whether Copy is possible now.
        /// </summary>
        bool GLeC();

        /// <summary>
        /// Whether Paste is possible now.
        /// </summary>
        bool iLeR();

        /// <summary>
        /// Whether Delete is possible now.
        /// </summary>
        bool HLe6();

        void Cut();

        void Copy();

        void Paste();

        void Delete();

        void SelectAll();
    }
}
