/*
 * Flags at 1, 2, 4 and 16, with None at 0; no member has 8.
 */
using System;

namespace Quaratia.Platform
{
	[Flags]
	public enum LicenseExpirationState
	{
		None = 0,
		Valid = 1,
		IncorrectLicensee = 2,
		Expired = 4,
		Blocked = 16
	}
}
