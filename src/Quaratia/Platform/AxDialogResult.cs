namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies identifiers to indicate the return value of a dialog box.
    /// </summary>
	/// <remarks>
	/// this corresponds to winforms.DialogResult.
	/// </remarks>
    public enum AxDialogResult
	{
		/// <summary>
		/// Member order gives None 0 through No 7, matching the DialogResult numbers, so casts
		/// between them hold.
		/// </summary>
		None,
		OK,
		Cancel,
		Abort,
		Retry,
		Ignore,
		Yes,
		No

	}
}
