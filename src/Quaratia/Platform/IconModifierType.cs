namespace Quaratia.Platform
{
	/// <summary>
	/// Unknown is 0, so a default value means the state is not known.
	/// </summary>
	public enum IconModifierType
	{
		// For history and unknown
		Unknown,
		CheckedIn,
		CheckedOut,
		NewLocal,
		ExternalCheckedOut,
		UnsafeCheckOut,
		Conflict,
		// For image manager
		NewAction

	}
}
