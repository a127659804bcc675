namespace xOS
{
    /// <summary>
    /// Build B's clipboard as the platform hands it out (OO6.OOH.LFRS); crTN.WindowsClipboard is
    /// the Windows one.
    /// </summary>
    public interface xOn
    {
        void setClipboardContent(b5T.p5v clipboardContent);

        b5T.p5v getClipboardContent();
    }
}
