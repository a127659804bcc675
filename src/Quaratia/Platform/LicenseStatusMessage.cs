/*
 * Flags 1 to 64 come in sequence, then GracePeriod and Warning take bits 26 and 27.
 */
using System;

namespace Quaratia.Platform
{
	[Flags]
	public enum LicenseStatusMessage
	{
		None = 0,
		NeedsServerRefresh = 1,
		Expired = 2,
		Removed = 4,
		Beta = 8,
		BetaExpired = 16,
		Trial = 32,
		TrialExpired = 64,
		GracePeriod = 1 << 26,
		Warning = 1 << 27
	}
}
