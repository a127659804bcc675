/*
 * Derives the Windows version and processor architecture from native queries on tLGm.gLGd. The
 * version checks take an optional Version and fetch the current one when it is null. The nested
 * class guards its exception-policy calls with the architecture and version checks.
 */
namespace aLGi
{
	using System;
	using System.Collections.Concurrent;
	using System.Runtime.InteropServices;
	using System.Text;
	using Wintellect.PowerCollections;
	using WLEd;
	
	public abstract class XLGb
	{
		/// <summary>
		/// The major version is the low byte of the low word and the minor version is the next
		/// byte. A low word of 0x0106 gives 6.1.
		/// </summary>
		public static Version GetWindowsVersion()
		{
			uint
				version = tLGm.gLGd.mLEU();
			int
				build = 0;
			// The build is read only when the high bit is clear; otherwise it stays 0.
			if (version < 2147483648U)
			{
				build = (int)tLmW.iLm0.ELmK(version);
			}
			return new Version
			(
				(int)(byte)tLmW.iLm0.Low(version),
				tLmW.iLm0.Low(version) >> 8 & 255,
				build
			);
		}
	
		public static bool IsWindows8OrLater(Version version = null)
		{
			if (version == null)
			{
				version = GetWindowsVersion();
			}
			// Any major of 5 or less is rejected and any major above 6 is accepted. Within major
			// 6, 6.2 passes and 6.1 fails.
			if (version.Major <= 5)
			{
				return false;
			}
			if (version.Major > 6)
			{
				return true;
			}
			return version.Minor > 1;
		}
	
		public static bool IsWindows81OrLater(Version version = null)
		{
			if (version == null)
			{
				version = GetWindowsVersion();
			}
			if (version.Major <= 5)
			{
				return false;
			}
			if (version.Major > 6)
			{
				return true;
			}
			// Within major 6, only minor 3 and above pass.
			return version.Minor > 2;
		}
	
		public static bool IsWindows10OrLater(Version version = null)
		{
			if (version == null)
			{
				version = GetWindowsVersion();
			}
			return version.Major > 6;
		}
	
		public static bool Is64BitSystem()
		{
			PLEt
				info;
			tLGm.gLGd.ULEA(out info);
			// True only when the architecture field equals 9.
			return info.ProcessorArchitecture == 9;
		}
	
		public static string ResolveName(object name)
		{
			// The output buffer holds at most 256 chars, and that capacity is passed to the native
			// call. A non-string name throws InvalidCastException at the cast.
			StringBuilder
				buffer = new StringBuilder(256);
			uint
				capacity = (uint)buffer.Capacity;
			tLGm.gLGd.TLEB((string)name, buffer, capacity);
			return buffer.ToString();
		}
	
		public static string ResolveNameAlternate(object name)
		{
			StringBuilder
				buffer = new StringBuilder(256);
			uint
				capacity = (uint)buffer.Capacity;
			tLGm.gLGd.bLEY((string)name, buffer, capacity);
			return buffer.ToString();
		}
	
		public abstract class mLQQ
		{
			[DllImport("kernel32", EntryPoint = "SetProcessUserModeExceptionPolicy")]
			public static extern bool SetPolicy(uint flags);
	
			[DllImport("kernel32", EntryPoint = "GetProcessUserModeExceptionPolicy")]
			public static extern bool GetPolicy(out uint flags);
	
			/// <summary>
			/// Requires a 64-bit system and exactly version 6.1 with build 7601 or later.
			/// </summary>
			private static bool IsSupported()
			{
				if (!Is64BitSystem())
				{
					return false;
				}
				Version
					version = GetWindowsVersion();
				if (version.Major != 6)
				{
					return false;
				}
				if (version.Minor != 1)
				{
					return false;
				}
				return version.Build >= 7601;
			}
	
			public static bool Disable()
			{
				uint
					flags;
				if (!IsSupported())
				{
					return false;
				}
				if (!GetPolicy(out flags))
				{
					return false;
				}
				// Read-modify-write clears only bit 0 and keeps every other flag. The method
				// returns false if the version is unsupported or the read fails.
				flags = flags & ~1U;
				return SetPolicy(flags);
			}
	
			public static bool Enable()
			{
				uint
					flags;
				if (!IsSupported())
				{
					return false;
				}
				if (!GetPolicy(out flags))
				{
					return false;
				}
				// Sets bit 0 and leaves the other flags as they were.
				flags = flags | 1U;
				return SetPolicy(flags);
			}
		}
	}
}
