namespace qJV
{
    /// <summary>
    /// A tool box as the tool box manager and the view menu see it: its key, the context it
    /// belongs to, its name and the text of its menu item. yb0.pbQ implements it.
    /// </summary>
    public interface qJK
    {
        /// <summary>The key the tool box layouts store it under.</summary>
        string FFvi();

        Quaratia.Platform.ToolBoxContext GFvb();

        /// <summary>The tool box's name, which its show command carries.</summary>
        string LFm2();

        /// <summary>The text of its item in the view menu.</summary>
        string IFN0();
    }
}
