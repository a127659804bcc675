namespace kXC
{
    /// <summary>
    /// The desktop client's main shell (build C; tHQ.iHA): it guards the open document, so a
    /// document is closed, replaced or created only after the user has had the chance to save it.
    /// </summary>
    public interface dXT
    {
        /// <summary>
        /// Asks to save the open document when it has changes; false when the user cancels.
        /// </summary>
        bool fCQ1();

        /// <summary>
        /// Opens the file once the open document may be closed; false when it may not.
        /// </summary>
        bool TCQG(string fileName);

        /// <summary>
        /// Creates a new document of the type once the open document may be closed; false when it
        /// may not.
        /// </summary>
        bool ICQE(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType);
    }
}
