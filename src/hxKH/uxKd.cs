using System.Runtime.InteropServices;

namespace hxKH
{
    /// <summary>
    /// The state of one key as GetKeyState returns it (build C): the high bit is set while the key
    /// is down.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct uxKd
    {
        private readonly short state;

        /// <summary>Whether the key is down.</summary>
        public bool UJmK()
        {
            return (state & 0x8000) != 0;
        }
    }
}
