namespace Quaratia.Platform
{
    /// <summary>Specifies constants defining which buttons to display on a message box. 
    /// </summary>
	/// <remarks>
	/// This corresponds with System.Windows.Forms.MessageBoxButtons.
	/// </remarks>
    public enum AxMessageBoxButtons
    {
		/// <summary>
		/// Values 0 to 5 match MessageBoxButtons, so casts hold; SaveDiscardCancel at 6 has no
		/// counterpart there.
		/// </summary>
		OK = 0,
		OKCancel = 1,
		AbortRetryIgnore = 2,
		YesNoCancel = 3,
		YesNo = 4,
		RetryCancel = 5,
		SaveDiscardCancel = 6
    }
}
