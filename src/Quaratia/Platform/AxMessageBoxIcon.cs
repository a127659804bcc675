namespace Quaratia.Platform
{
    /// <summary>Specifies constants defining which information to display. 
    /// </summary>
	/// <remarks>
	/// This corresponds with System.Windows.Forms.MessageBoxIcon.
	/// </remarks>
    public enum AxMessageBoxIcon
    {
		/// <summary>
		/// Several names share a value, as in the Windows Forms enum, so ToString on 16 can return
		/// Error, Hand or Stop.
		/// </summary>
		Asterisk = 64,
		Error = 16,
		Exclamation = 48,
		Hand = 16,
		Information = 64,
		None = 0,
		Question = 32,
		Stop = 16,
		Warning = 48
    }
}
