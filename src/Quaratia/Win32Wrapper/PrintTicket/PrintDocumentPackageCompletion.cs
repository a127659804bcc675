namespace Quaratia.Win32Wrapper.PrintTicket
{
    /// <summary>
    /// How a print document package job ended (PrintDocumentPackageCompletion_*).
    /// </summary>
    public enum PrintDocumentPackageCompletion
    {
    }
}
