using System.Runtime.InteropServices;

namespace KxKv
{
    /// <summary>
    /// A monitor's bounds, laid out as Win32's MONITORINFO (build C): dJql is the structure size,
    /// which must be set before the call, HJqZ the whole monitor and IJqC its work area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MxK2
    {
        public uint dJql;
        public NxDD.OxDe HJqZ;
        public NxDD.OxDe IJqC;
        public uint Flags;
    }
}
