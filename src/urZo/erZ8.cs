using System.Runtime.InteropServices;
using System.Text;

namespace urZo
{
    /// <summary>
    /// Build B's imports from kernel32 (Windows version, system information and path names).
    /// </summary>
    public static class erZ8
    {
        /// <summary>GetVersion: the major version in the low byte and the minor version in the
        /// high byte of the low word; the build number in the high word.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVersion")]
        public static extern uint ME1Z();

        /// <summary>GetNativeSystemInfo: the system information as a 64-bit process would see it.</summary>
        [DllImport("kernel32.dll", EntryPoint = "GetNativeSystemInfo")]
        public static extern void tE1W(out HardwareInfo.SystemInfo info);

        [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint nE1N(string path, StringBuilder buffer, uint size);

        [DllImport("kernel32.dll", EntryPoint = "GetLongPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern uint LE10(string path, StringBuilder buffer, uint size);
    }
}
