namespace Quaratia.Platform
{
    /// <summary>
    /// These are the possible messages that can come back with a license retrieval status
    /// The message should include line breaks, as they can't be added later. Custom should start with \n
    /// and these are *after* the main status message
    /// </summary>
    public enum LicenseRetrievalMessage
    {
        /// <summary>
        /// None is the default and adds no message.
        /// </summary>
        None,
        ErrorConnecting,
        UnableToLogIn,
        NoLicensesAssigned,
        /// <summary>
        /// Custom text must start with a line break because it follows the main status message.
        /// </summary>
        Custom
    }
}
