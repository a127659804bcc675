/*
 * A native 64-bit time split into two halves; Value rejoins them.
 */
namespace FileTiming;

public struct NativeFileTime
{
    public uint LowDateTime;
    public uint HighDateTime;

    public ulong Value => (ulong) HighDateTime << 32 | LowDateTime;
}
