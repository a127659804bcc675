/*
 * License error codes with explicit values 0 to 5; None is 0 and the default.
 */
namespace Quaratia.International
{
	public enum LicenseErrorType
	{
		None = 0,
		IncorrectLicensee = 1,
		InvalidKeyForProduct = 2,
		LicenseKeyExpired = 3,
		InvalidCombination = 4,
		NoSubscription = 5
	}
}
