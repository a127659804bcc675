using Quaratia.Win32Wrapper.Core;
using Quaratia.Win32Wrapper.PrintTicket;

namespace sxeZ
{
    /// <summary>
    /// Progress report for a print document package job.
    /// </summary>
    public struct PrintDocumentPackageStatus
    {
        public uint JobId;
        public int CurrentDocument;
        public int CurrentPage;
        public int CurrentPageTotal;
        public PrintDocumentPackageCompletion Completion;
        /// <summary>
        /// <para>The HRESULT value that indicates the cause for the document package</para>
        /// <para>and document completion.</para>
        /// </summary>
        public HResult PackageStatus;
    }
}
