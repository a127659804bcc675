namespace DrT7
{
    /// <summary>
    /// Build B's focusable part of a window's control tree: SFXg tells whether it lets the
    /// focus go, TFXC is called when it receives the focus.
    /// </summary>
    public interface xrT5
    {
        bool SFXg();

        void TFXC();
    }
}
