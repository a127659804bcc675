/*
 * Maps each CheckInAction value to its localized display string from the shared Strings resources.
 */
namespace Quaratia.Client.Common
{
	using Quaratia.Client.Common.Team;

	public static class Extensions
	{
		public static string GetDisplayName(this CheckInAction action)
		{
			switch (action)
			{
				case CheckInAction.CheckIn: return Strings.COMMON_TEAM_CheckIn;
				case CheckInAction.CheckOut: return Strings.COMMON_TEAM_CheckOut;
				case CheckInAction.UndoCheckOut: return Strings.COMMON_TEAM_UndoCheckOut;
				case CheckInAction.SendChanges: return Strings.COMMON_TEAM_SendChanges;
				case CheckInAction.GetChanges: return Strings.COMMON_TEAM_GetChanges;
			}

			// Any action not listed above yields an empty string rather than an exception.
			return "";
		}
	}
}
