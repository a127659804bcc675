using System.Runtime.InteropServices;

namespace Erap
{
    /// <summary>
    /// A point in 16-bit coordinates, laid out as Win32's POINTS (the gesture location of
    /// GestureInput.GestureInfo): eEiV is x, cEiD is y.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TraM
    {
        public short eEiV;
        public short cEiD;
    }
}
