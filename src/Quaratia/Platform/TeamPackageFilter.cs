/*
 * Five filters numbered 0 to 4; All, at 0, is the default.
 */
namespace Quaratia.Platform
{
	public enum TeamPackageFilter
	{
		All,
		AvaibleForCheckOut,
		CheckedOutByMe,
		ExternalCheckedOut,
		Conflicted
	}
}
