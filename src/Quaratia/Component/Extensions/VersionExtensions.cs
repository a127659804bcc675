/*
 * Converts a boxed System.Version into an AppVersion with the same four parts.
 */
namespace Quaratia.Component.Extensions {
	using Quaratia.Component.Versioning;
	
	public static class VersionExtensions {
		/// <summary>
		/// Any receiver that is not a System.Version makes the cast throw.
		/// </summary>
		public static AppVersion ToAppVersion(this object _) {
			return new AppVersion(((System.Version)_).Major, ((System.Version)_).Minor, ((System.Version)_).Build, ((System.Version)_).Revision);
		}
	}
}
