using System.Runtime.InteropServices;
using System.Text;

namespace Rxep
{
    /// <summary>
    /// Path forms from kernel32 (build C; the readable PlatformInfo.WindowsVersion has the same
    /// pair as GetShortPath and GetLongPath): the 8.3 short form, used for the temporary folder
    /// and for folder attributes, and the long form, used to normalise recent-file paths.
    /// </summary>
    public abstract class exeW
    {
        [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint GetShortPathName(string path, StringBuilder buffer, uint size);

        [DllImport("kernel32.dll", EntryPoint = "GetLongPathNameW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern uint GetLongPathName(string path, StringBuilder buffer, uint size);

        /// <summary>
        /// The short form of the path. The result is capped by the 256-char buffer and the return
        /// value of the native call is not checked, so a path that does not exist gives "".
        /// </summary>
        public static string OJ4U(string path)
        {
            var stringBuilder = new StringBuilder(256);
            GetShortPathName(path, stringBuilder, (uint)stringBuilder.Capacity);
            return stringBuilder.ToString();
        }

        /// <summary>The long form of the path, with the same buffer and unchecked result as OJ4U.</summary>
        public static string wJ4Y(string path)
        {
            var stringBuilder = new StringBuilder(256);
            GetLongPathName(path, stringBuilder, (uint)stringBuilder.Capacity);
            return stringBuilder.ToString();
        }
    }
}
