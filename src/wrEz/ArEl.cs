namespace wrEz
{
    /// <summary>
    /// Clipboard or drag data by format name (xrTo.frT8 wraps a Windows Forms data object as one).
    /// </summary>
    public interface ArEl
    {
        /// <summary>The data stored under format.</summary>
        object SFRl(string format);

        /// <summary>Whether data is stored under format.</summary>
        bool UFR9(string format);

        /// <summary>The formats that hold data.</summary>
        string[] EFRL();

        /// <summary>Stores data under format.</summary>
        void JFRD(string format, object data);
    }
}
