#pragma warning disable 618

using System;
using System.Reflection;

namespace Versioning
{
	public static class ProductVersions
	{
		public static readonly wJR.FJY Version3_2;

		public static readonly wJR.FJY Version4_2;

		public static readonly wJR.FJY Version4_2_0_566;

		public static readonly wJR.FJY Version4_3;

		public static readonly wJR.FJY Version4_4;

		public static readonly wJR.FJY Version4_4_0_706;

		public static readonly wJR.FJY Version4_5;

		public static readonly wJR.FJY Version4_6;

		public static readonly wJR.FJY Version4_7;

		public static readonly wJR.FJY Version4_8;

		public static readonly wJR.FJY Version5_2;

		public static readonly wJR.FJY Version5_5;

		public static readonly wJR.FJY Version6_0;

		public static readonly wJR.FJY Version6_0_1;

		public static readonly wJR.FJY Version6_0_2;

		public static readonly wJR.FJY Version6_0_3;

		public static readonly wJR.FJY Version6_5;

		public static readonly wJR.FJY Version6_5_1;

		public static readonly wJR.FJY Version6_5_2;

		public static readonly wJR.FJY Version7_0;

		public static readonly wJR.FJY Version7_0_1;

		public static readonly wJR.FJY Version7_0_2;

		public static readonly wJR.FJY Version7_0_3;

		public static readonly wJR.FJY Version8Placeholder;

		public static readonly wJR.FJY Version8_0;

		public static readonly wJR.FJY Version8_0_1;

		public static readonly wJR.FJY Version8_0_2;

		public static readonly wJR.FJY Version8_0_3;

		public static readonly wJR.FJY Version8_0_4;

		public static readonly wJR.FJY Version8_0_5;

		public static readonly wJR.FJY Version8_0_0_3289;

		public static readonly wJR.FJY Version9Placeholder;

		public static readonly wJR.FJY Version9_0;

		public static readonly wJR.FJY Version9_0_1;

		public static readonly wJR.FJY Version10Placeholder;

		public static readonly wJR.FJY Version10_0;

		public static readonly wJR.FJY Version10_0_1;

		public static readonly wJR.FJY BuildVersion;

		public static readonly wJR.FJY Version0_0_3;

		public static readonly string CurrentYear;

		public static readonly Guid ProductId;

		public static readonly string ReleaseText;

		public static readonly wJR.FJY Version8_1_0_3350;

		public static readonly string Version8Text;

		public static wJR.FJY NormalizeVersion(this object a)
		{
			// Throws InvalidCastException unless the argument really is wJR.FJY.
			wJR.FJY version = (wJR.FJY)a;
			if (version.Revision == 0)
			{
				return version;
			}
			version = new wJR.FJY(version.Major, version.Minor, version.Build, 0);
			// Any 8.1 build with a nonzero revision maps to the last 8.0 release, 8.0.5;
			// 8.1.0.3350 normalizes to 8.0.5.0.
			if (version.Major == 8 && version.Minor == 1)
			{
				return Version8_0_5;
			}
			return version;
		}

		/// <summary>
		/// ReleaseText is formatted from this in the static constructor, so changing it also
		/// changes that text.
		/// </summary>
		public static wJR.FJY ReleaseVersion => Version10_0_1;

		public static wJR.FJY Version8Build => Version8_0_0_3289;

		/// <summary>
		/// Returns a fresh copy of BuildVersion with all four parts kept.
		/// </summary>
		public static wJR.FJY AssemblyVersion
		{
			get
			{
				wJR.FJY version = BuildVersion;
				return new wJR.FJY(version.Major, version.Minor, version.Build, version.Revision);
			}
		}

		public static wJR.FJY InitialVersion => Version0_0_3;

		public static wJR.FJY LastVersion8 => Version8_0_5;

		/// <summary>
		/// Order matters: ReleaseText and Version8Text read Version10_0_1 and Version8_0_5 through
		/// properties, so those fields must be set before the two string.Format calls.
		/// </summary>
		static ProductVersions()
		{
			Lraj.eraw.uYtZJ6();
			Version3_2 = new wJR.FJY(3, 2, 0, 0);
			Version4_2 = new wJR.FJY(4, 2, 0, 0);
			Version4_2_0_566 = new wJR.FJY(4, 2, 0, 566);
			Version4_3 = new wJR.FJY(4, 3, 0, 0);
			Version4_4 = new wJR.FJY(4, 4, 0, 0);
			Version4_4_0_706 = new wJR.FJY(4, 4, 0, 706);
			Version4_5 = new wJR.FJY(4, 5, 0, 0);
			Version4_6 = new wJR.FJY(4, 6, 0, 0);
			Version4_7 = new wJR.FJY(4, 7, 0, 0);
			Version4_8 = new wJR.FJY(4, 8, 0, 0);
			Version5_2 = new wJR.FJY(5, 2, 0, 0);
			Version5_5 = new wJR.FJY(5, 5, 0, 0);
			Version6_0 = new wJR.FJY(6, 0, 0, 0);
			Version6_0_1 = new wJR.FJY(6, 0, 1, 0);
			Version6_0_2 = new wJR.FJY(6, 0, 2, 0);
			Version6_0_3 = new wJR.FJY(6, 0, 3, 0);
			Version6_5 = new wJR.FJY(6, 5, 0, 0);
			Version6_5_1 = new wJR.FJY(6, 5, 1, 0);
			Version6_5_2 = new wJR.FJY(6, 5, 2, 0);
			Version7_0 = new wJR.FJY(7, 0, 0, 0);
			Version7_0_1 = new wJR.FJY(7, 0, 1, 0);
			Version7_0_2 = new wJR.FJY(7, 0, 2, 0);
			Version7_0_3 = new wJR.FJY(7, 0, 3, 0);
			Version8Placeholder = new wJR.FJY(50, 0, 0, 0);
			Version8_0 = new wJR.FJY(8, 0, 0, 0);
			Version8_0_1 = new wJR.FJY(8, 0, 1, 0);
			Version8_0_2 = new wJR.FJY(8, 0, 2, 0);
			Version8_0_3 = new wJR.FJY(8, 0, 3, 0);
			Version8_0_4 = new wJR.FJY(8, 0, 4, 0);
			Version8_0_5 = new wJR.FJY(8, 0, 5, 0);
			Version8_0_0_3289 = new wJR.FJY(8, 0, 0, 3289);
			Version9Placeholder = new wJR.FJY(50, 0, 0, 0);
			Version9_0 = new wJR.FJY(9, 0, 0, 0);
			Version9_0_1 = new wJR.FJY(9, 0, 1, 0);
			Version10Placeholder = new wJR.FJY(50, 0, 0, 0);
			Version10_0 = new wJR.FJY(10, 0, 0, 0);
			Version10_0_1 = new wJR.FJY(10, 0, 1, 0);
			// Read from the running assembly's own version, so it changes with every build.
			BuildVersion = WJi.WJX.w2gA(Assembly.GetExecutingAssembly().GetName().Version);
			Version0_0_3 = new wJR.FJY(0, 0, 3, 0);
			DateTime today = DateTime.Today;
			// Clamps today's year with 2035 through z2c4 before turning it into text.
			int year = global::MathUtilities.MathExtensions.Min(today.Year, 2035);
			CurrentYear = year.ToString();
			ProductId = Guid.Parse(fraD.xraI.qESJ(256456));
			ReleaseText = string.Format(fraD.xraI.qESJ(256532), ReleaseVersion, ReleaseVersion.Major, ReleaseVersion.Minor);
			Version8_1_0_3350 = new wJR.FJY(8, 1, 0, 3350);
			Version8Text = string.Format(fraD.xraI.qESJ(258084), LastVersion8, LastVersion8.Major, LastVersion8.Minor);
		}
	}
}
