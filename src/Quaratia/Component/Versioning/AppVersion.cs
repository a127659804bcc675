/*
 * Immutable four-part version number that is parsed from text or file names, formatted at several
 * precisions, and compared part by part from major down to revision. The static op_ methods take
 * object arguments and cast them, and IsBetween builds range checks from them.
 */
namespace Quaratia.Component.Versioning {
	using System;
	using System.Diagnostics;
	using System.IO;

	/// <summary>App version class.</summary>
	[DebuggerDisplay("{GetType().Name}: {ToString()}")]
	public class AppVersion: IComparable<AppVersion> {
		public int Major => major;
		public int Minor => minor;
		public int Build => build;
		public int Revision => revision;
		private readonly int major, minor, build, revision;

		public AppVersion(int major, int minor=0, int build=0, int revision=0) {
			this.major = major;
			this.minor = minor;
			this.build = build;
			this.revision = revision;
		}

		/// <summary>
		/// System.Version reports missing parts as -1, so they are clamped to 0: "1.2" gives
		/// 1.2.0.0. Malformed text throws from the Version constructor.
		/// </summary>
		public AppVersion(string text) {
			var version = new Version(text);
			major = version.Major;
			minor = Math.Max(version.Minor, 0);
			build = Math.Max(version.Build, 0);
			revision = Math.Max(version.Revision, 0);
		}

		/// <summary>
		/// Only the extension is stripped: "3.1.0.zip" gives 3.1.0.0.
		/// </summary>
		public static AppVersion FromFileName(object fileName) => new AppVersion(Path.GetFileNameWithoutExtension((string)fileName));
		public override string ToString() => $"{Major}.{Minor}.{Build}.{Revision}";
		/// <summary>
		/// Levels follow GetDifferenceLevel's numbering; any other level returns all four parts.
		/// </summary>
		public string ToString(int level) {
			switch (level) {
				case 2: return $"{Major}.{Minor}.{Build}";
				case 3: return $"{Major}.{Minor}";
				case 4: return $"{Major}";
			}
			return ToString();
		}
		public string ToDisplayString() => ToString(Minor > 0? 3: 4);

		/// <summary>Finds the most significant part in which the current version differs from the version specified.</summary>
		/// <returns>4: major; 3: minor; 2: build; 1: revision; 0: all parts the same.</returns>
		public int GetDifferenceLevel(AppVersion that) {
			if (Major != that.Major) return 4;
			if (Minor != that.Minor) return 3;
			if (Build != that.Build) return 2;
			if (Revision != that.Revision) return 1;
			return 0;
		}

		public static AppVersion Zero() => new AppVersion(0, 0, 0, 0);

		/// <summary>
		/// Two nulls are equal; a null left with a non-null right is not.
		/// </summary>
		public static bool op_Equality(object left, object right) {
			if (left != null) return ((AppVersion)left).Equals((AppVersion)right);
			return right == null;
		}

		public static bool op_Inequality(object left, object right) => !op_Equality(left, right);

		/// <summary>
		/// A null right throws from CompareTo instead.
		/// </summary>
		public static bool op_LessThan(object left, object right) {
			if (left != null) return ((AppVersion)left).CompareTo((AppVersion)right) < 0;
			throw new System.ArgumentNullException(nameof(left));
		}

		public static bool op_LessThanOrEqual(object left, object right) {
			if (left != null) return ((AppVersion)left).CompareTo((AppVersion)right) <= 0;
			throw new System.ArgumentNullException(nameof(left));
		}

		public static bool op_GreaterThan(object left, object right) => op_LessThan(right, left);

		public static bool op_GreaterThanOrEqual(object left, object right) => op_LessThanOrEqual(right, left);

		public bool Equals(AppVersion that) {
			if (that == null) return false;
			if (that.Major != Major) return false;
			if (that.Minor != Minor) return false;
			if (that.Build != Build) return false;
			return that.Revision == Revision;
		}

		/// <summary>
		/// Returns the difference of the first unequal part, so only the sign is meaningful: 1.4
		/// against 1.2 gives 2.
		/// </summary>
		public int CompareTo(AppVersion that) {
			if (that == null) throw new ArgumentNullException(nameof(that));
			if (Major != that.Major) return Major - that.Major;
			if (Minor != that.Minor) return Minor - that.Minor;
			if (Build != that.Build) return Build - that.Build;
			return Revision - that.Revision;
		}

		/// <summary>
		/// A non-AppVersion argument becomes null and compares unequal.
		/// </summary>
		public override bool Equals(object that) => Equals(that as AppVersion);

		public override int GetHashCode() => Major & unchecked((int)0xF0000000) | Minor & 0xFF | Build & 0xFF000 | Revision & 0xFFF;

		/// <summary>
		/// Inclusive tests version ≤ this ≤ within; otherwise both bounds are strict, so 1.0 is not
		/// between 1.0 and 2.0.
		/// </summary>
		public bool IsBetween(AppVersion version, AppVersion within, bool inclusive=true) {
			if (inclusive) {
				if (!op_GreaterThanOrEqual(this, version)) return false;
				return op_LessThanOrEqual(this, within);
			}
			if (!op_GreaterThan(this, version)) return false;
			return op_LessThan(this, within);
		}
	}
}
