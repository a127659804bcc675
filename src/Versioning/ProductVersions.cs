#pragma warning disable 618

using System;
using System.Reflection;

namespace Versioning
{
	public static class ProductVersions
	{
		/// <summary>
		/// Each VersionNumber field is readonly and assigned only in the static constructor, so it
		/// is set before any member of the class is used.
		/// </summary>
		public static readonly Platform.Versioning.VersionNumber Version3_2;

		public static readonly Platform.Versioning.VersionNumber Version4_2;

		public static readonly Platform.Versioning.VersionNumber Version4_2_0_566;

		public static readonly Platform.Versioning.VersionNumber Version4_3;

		public static readonly Platform.Versioning.VersionNumber Version4_4;

		public static readonly Platform.Versioning.VersionNumber Version4_4_0_706;

		public static readonly Platform.Versioning.VersionNumber Version4_5;

		public static readonly Platform.Versioning.VersionNumber Version4_6;

		public static readonly Platform.Versioning.VersionNumber Version4_7;

		public static readonly Platform.Versioning.VersionNumber Version4_8;

		public static readonly Platform.Versioning.VersionNumber Version5_2;

		public static readonly Platform.Versioning.VersionNumber Version5_5;

		public static readonly Platform.Versioning.VersionNumber Version6_0;

		public static readonly Platform.Versioning.VersionNumber Version6_0_1;

		public static readonly Platform.Versioning.VersionNumber Version6_0_2;

		public static readonly Platform.Versioning.VersionNumber Version6_0_3;

		public static readonly Platform.Versioning.VersionNumber Version6_5;

		public static readonly Platform.Versioning.VersionNumber Version6_5_1;

		public static readonly Platform.Versioning.VersionNumber Version6_5_2;

		public static readonly Platform.Versioning.VersionNumber Version7_0;

		public static readonly Platform.Versioning.VersionNumber Version7_0_1;

		public static readonly Platform.Versioning.VersionNumber Version7_0_2;

		public static readonly Platform.Versioning.VersionNumber Version7_0_3;

		public static readonly Platform.Versioning.VersionNumber Version8Placeholder;

		public static readonly Platform.Versioning.VersionNumber Version8_0;

		public static readonly Platform.Versioning.VersionNumber Version8_0_1;

		public static readonly Platform.Versioning.VersionNumber Version8_0_2;

		public static readonly Platform.Versioning.VersionNumber Version8_0_3;

		public static readonly Platform.Versioning.VersionNumber Version8_0_4;

		public static readonly Platform.Versioning.VersionNumber Version8_0_5;

		public static readonly Platform.Versioning.VersionNumber Version8_0_0_3289;

		public static readonly Platform.Versioning.VersionNumber Version9Placeholder;

		public static readonly Platform.Versioning.VersionNumber Version9_0;

		public static readonly Platform.Versioning.VersionNumber Version9_0_1;

		public static readonly Platform.Versioning.VersionNumber Version10Placeholder;

		public static readonly Platform.Versioning.VersionNumber Version10_0;

		public static readonly Platform.Versioning.VersionNumber Version10_0_1;

		/// <summary>
		/// Read from the executing assembly's own version at type initialization, so it follows the
		/// build rather than a literal.
		/// </summary>
		public static readonly Platform.Versioning.VersionNumber BuildVersion;

		public static readonly Platform.Versioning.VersionNumber Version0_0_3;

		/// <summary>
		/// Today's year as text, limited by MathExtensions.Min against a constant bound; it is
		/// computed once, so a process running across a year change keeps the old value.
		/// </summary>
		public static readonly string CurrentYear;

		/// <summary>
		/// Parsed with Guid.Parse, which throws FormatException for a malformed string, surfacing
		/// as TypeInitializationException on first use of the class.
		/// </summary>
		public static readonly Guid ProductId;

		public static readonly string ReleaseText;

		public static readonly Platform.Versioning.VersionNumber Version8_1_0_3350;

		public static readonly string Version8Text;

		public static Platform.Versioning.VersionNumber NormalizeVersion(this object a)
		{
			// Throws InvalidCastException unless the argument really is Platform.Versioning.VersionNumber.
			Platform.Versioning.VersionNumber version = (Platform.Versioning.VersionNumber)a;
			if (version.Revision == 0)
			{
				return version;
			}
			version = new Platform.Versioning.VersionNumber(version.Major, version.Minor, version.Build, 0);
			if (version.Major == 8 && version.Minor == 1)
			{
				return Version8_0_5;
			}
			return version;
		}

		public static Platform.Versioning.VersionNumber ReleaseVersion => Version10_0_1;

		public static Platform.Versioning.VersionNumber Version8Build => Version8_0_0_3289;

		/// <summary>
		/// Rebuilds a VersionNumber from BuildVersion's four parts, so the result has the same
		/// major, minor, build and revision.
		/// </summary>
		public static Platform.Versioning.VersionNumber AssemblyVersion
		{
			get
			{
				Platform.Versioning.VersionNumber version = BuildVersion;
				return new Platform.Versioning.VersionNumber(version.Major, version.Minor, version.Build, version.Revision);
			}
		}

		public static Platform.Versioning.VersionNumber InitialVersion => Version0_0_3;

		public static Platform.Versioning.VersionNumber LastVersion8 => Version8_0_5;

		static ProductVersions()
		{
			Lraj.eraw.uYtZJ6();
			Version3_2 = new Platform.Versioning.VersionNumber(3, 2, 0, 0);
			Version4_2 = new Platform.Versioning.VersionNumber(4, 2, 0, 0);
			// This entry, Version4_4_0_706, Version8_0_0_3289 and Version8_1_0_3350 carry a
			// nonzero revision, so NormalizeVersion would not return them unchanged.
			Version4_2_0_566 = new Platform.Versioning.VersionNumber(4, 2, 0, 566);
			Version4_3 = new Platform.Versioning.VersionNumber(4, 3, 0, 0);
			Version4_4 = new Platform.Versioning.VersionNumber(4, 4, 0, 0);
			Version4_4_0_706 = new Platform.Versioning.VersionNumber(4, 4, 0, 706);
			Version4_5 = new Platform.Versioning.VersionNumber(4, 5, 0, 0);
			Version4_6 = new Platform.Versioning.VersionNumber(4, 6, 0, 0);
			Version4_7 = new Platform.Versioning.VersionNumber(4, 7, 0, 0);
			Version4_8 = new Platform.Versioning.VersionNumber(4, 8, 0, 0);
			Version5_2 = new Platform.Versioning.VersionNumber(5, 2, 0, 0);
			Version5_5 = new Platform.Versioning.VersionNumber(5, 5, 0, 0);
			Version6_0 = new Platform.Versioning.VersionNumber(6, 0, 0, 0);
			Version6_0_1 = new Platform.Versioning.VersionNumber(6, 0, 1, 0);
			Version6_0_2 = new Platform.Versioning.VersionNumber(6, 0, 2, 0);
			Version6_0_3 = new Platform.Versioning.VersionNumber(6, 0, 3, 0);
			Version6_5 = new Platform.Versioning.VersionNumber(6, 5, 0, 0);
			Version6_5_1 = new Platform.Versioning.VersionNumber(6, 5, 1, 0);
			Version6_5_2 = new Platform.Versioning.VersionNumber(6, 5, 2, 0);
			Version7_0 = new Platform.Versioning.VersionNumber(7, 0, 0, 0);
			Version7_0_1 = new Platform.Versioning.VersionNumber(7, 0, 1, 0);
			Version7_0_2 = new Platform.Versioning.VersionNumber(7, 0, 2, 0);
			Version7_0_3 = new Platform.Versioning.VersionNumber(7, 0, 3, 0);
			Version8Placeholder = new Platform.Versioning.VersionNumber(50, 0, 0, 0);
			Version8_0 = new Platform.Versioning.VersionNumber(8, 0, 0, 0);
			Version8_0_1 = new Platform.Versioning.VersionNumber(8, 0, 1, 0);
			Version8_0_2 = new Platform.Versioning.VersionNumber(8, 0, 2, 0);
			Version8_0_3 = new Platform.Versioning.VersionNumber(8, 0, 3, 0);
			Version8_0_4 = new Platform.Versioning.VersionNumber(8, 0, 4, 0);
			Version8_0_5 = new Platform.Versioning.VersionNumber(8, 0, 5, 0);
			Version8_0_0_3289 = new Platform.Versioning.VersionNumber(8, 0, 0, 3289);
			Version9Placeholder = new Platform.Versioning.VersionNumber(50, 0, 0, 0);
			Version9_0 = new Platform.Versioning.VersionNumber(9, 0, 0, 0);
			Version9_0_1 = new Platform.Versioning.VersionNumber(9, 0, 1, 0);
			Version10Placeholder = new Platform.Versioning.VersionNumber(50, 0, 0, 0);
			Version10_0 = new Platform.Versioning.VersionNumber(10, 0, 0, 0);
			Version10_0_1 = new Platform.Versioning.VersionNumber(10, 0, 1, 0);
			// ToVersionNumber converts the System.Version from the assembly name; this is the only
			// version entry not built from literal numbers.
			BuildVersion = Platform.Extensions.VersionExtensions.ToVersionNumber(Assembly.GetExecutingAssembly().GetName().Version);
			Version0_0_3 = new Platform.Versioning.VersionNumber(0, 0, 3, 0);
			DateTime today = DateTime.Today;
			int year = global::MathUtilities.MathExtensions.Min(today.Year, 2035);
			CurrentYear = year.ToString();
			ProductId = Guid.Parse(fraD.xraI.qESJ(256456));
			// ReleaseVersion reads Version10_0_1, assigned above, so this line must stay after it;
			// the format arguments are the full version, its Major and its Minor, in that order.
			ReleaseText = string.Format(fraD.xraI.qESJ(256532), ReleaseVersion, ReleaseVersion.Major, ReleaseVersion.Minor);
			Version8_1_0_3350 = new Platform.Versioning.VersionNumber(8, 1, 0, 3350);
			// LastVersion8 reads Version8_0_5, which is already set; Version8_1_0_3350 just above
			// has no bearing on this string.
			Version8Text = string.Format(fraD.xraI.qESJ(258084), LastVersion8, LastVersion8.Major, LastVersion8.Minor);
		}
	}
}
