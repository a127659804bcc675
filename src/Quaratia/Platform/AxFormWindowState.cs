namespace Quaratia.Platform
{
	/// <summary>
	/// Specifies how a form window is displayed.
	/// </summary>
	public enum AxFormWindowState
	{
		/// <summary>
		/// FullScreen has no counterpart in the Windows Forms window states.
		/// </summary>
		Normal,
		Minimized,
		Maximized,
		FullScreen
	}
}
