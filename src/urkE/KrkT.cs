namespace urkE
{
    /// <summary>
    /// Build B's focusable editing element (a text editor, an annotation field): what a panel
    /// keeps as its active element and gives the keyboard focus back to.
    /// </summary>
    public interface KrkT
    {
        void Focus();
    }
}
