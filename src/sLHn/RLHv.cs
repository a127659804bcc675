using System.Runtime.InteropServices;

namespace sLHn
{
    /// <summary>
    /// Build A's state of one key as GetKeyState (hLHR.dLHC.OLjw) returns it: the high bit is set
    /// while the key is down.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RLHv
    {
        private readonly short state;

        /// <summary>Whether the key is down.</summary>
        public bool ULHe()
        {
            return (state & 0x8000) != 0;
        }
    }
}
