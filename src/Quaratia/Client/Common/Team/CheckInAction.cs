namespace Quaratia.Client.Common.Team
{
	/// <summary>
	/// The team project actions a check-in button can run.
	/// </summary>
	public enum CheckInAction
	{
		CheckIn,
		CheckOut,
		UndoCheckOut,
		SendChanges,
		GetChanges
	}
}
