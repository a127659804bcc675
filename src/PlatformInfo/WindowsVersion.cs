/*
 * Builds a Version from a packed native value and answers threshold checks, each of which calls
 * GetVersion only when no version is passed. It also tests the processor architecture code and
 * converts paths into a 256-character buffer. A nested class toggles bit 0 of the process
 * user-mode exception policy.
 */
using System;
using System.Runtime.InteropServices;

namespace PlatformInfo;

public abstract class WindowsVersion
{
    public static Version GetVersion()
    {
        var packedVersion = urZo.erZ8.ME1Z();
        uint build;
        // The build is read only when the top bit is clear; otherwise it is 0.
        if (packedVersion < 2147483648u) {
            build = (uint) Mrah.crak.sEi9(packedVersion);
        }
        else {
            build = 0;
        }

        // Major is the low byte of Low's result and minor is the byte above it, so 262 gives 6.1.
        Version result = new((byte) Mrah.crak.Low(packedVersion), Mrah.crak.Low(packedVersion) >> 8 & 0xFF, (int) build);
        return result;
    }

    public static bool IsWindows8OrGreater(Version str = null)
    {
        if (str == null) {
            str = GetVersion();
        }

        if (str.Major <= 5) {
            return false;
        }

        if (str.Major > 6) {
            return true;
        }

        // At major 6 the minor decides: 6.1 gives false and 6.2 gives true.
        return str.Minor > 1;
    }

    public static bool IsWindows81OrGreater(Version str = null)
    {
        if (str == null) {
            str = GetVersion();
        }

        if (str.Major <= 5) {
            return false;
        }

        if (str.Major > 6) {
            return true;
        }

        // Same scheme with a higher bar: 6.2 gives false and 6.3 gives true.
        return str.Minor > 2;
    }

    public static bool IsWindows10OrGreater(Version str = null)
    {
        if (str == null) {
            str = GetVersion();
        }

        return str.Major > 6;
    }

    public static bool Is64BitSystem()
    {
        HardwareInfo.SystemInfo systemInfo = default;
        urZo.erZ8.tE1W(out systemInfo);
        // True only when the architecture code is exactly 9.
        return systemInfo.ProcessorArchitecture == 9;
    }

    public static string GetShortPath(object obj)
    {
        var stringBuilder = new global::System.Text.StringBuilder(256);
        var size = (uint) stringBuilder.Capacity;
        // The argument is cast to string, so any other type throws InvalidCastException; the
        // builder's capacity is passed as the size, and its contents are returned.
        urZo.erZ8.nE1N((string) obj, stringBuilder, size);
        return stringBuilder.ToString();
    }

    public static string GetLongPath(object obj)
    {
        var stringBuilder = new global::System.Text.StringBuilder(256);
        var size = (uint) stringBuilder.Capacity;
        urZo.erZ8.LE10((string) obj, stringBuilder, size);
        return stringBuilder.ToString();
    }

    public abstract class UserModeExceptionPolicy
    {
        [DllImport("kernel32")]
        public static extern bool SetProcessUserModeExceptionPolicy(uint Policy);

        [DllImport("kernel32")]
        public static extern bool GetProcessUserModeExceptionPolicy(out uint Policy);

        /// <summary>
        /// Supported only on a 64-bit system at version 6.1 with build 7601 or later.
        /// </summary>
        private static bool IsSupported()
        {
            Version version;
            if (!Is64BitSystem()) {
                return false;
            }

            version = GetVersion();
            if (version.Major == 6) {
                if (version.Minor == 1) {
                    return version.Build >= 7601;
                }

                return false;
            }

            return false;
        }

        public static bool Disable()
        {
            if (IsSupported()) {
                if (!GetProcessUserModeExceptionPolicy(out var Policy)) {
                    return false;
                }

                // Reading first keeps every other bit; clearing bit 0 turns 3 into 2. An
                // unsupported system or a failed read returns false.
                Policy &= 4294967294u;
                return SetProcessUserModeExceptionPolicy(Policy);
            }

            return false;
        }

        public static bool Enable()
        {
            if (IsSupported()) {
                if (!GetProcessUserModeExceptionPolicy(out var Policy)) {
                    return false;
                }

                // Sets only bit 0, so 2 becomes 3.
                Policy |= 1u;
                return SetProcessUserModeExceptionPolicy(Policy);
            }

            return false;
        }
    }
}
