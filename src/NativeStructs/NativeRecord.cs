/*
 * Unsafe record of a handle, a flag, data and a fixed 32-byte buffer; HasFlag reads a positive
 * Flag as true and writes 1 or 0.
 */
namespace NativeStructs;

public unsafe struct NativeRecord
{
    public nint Handle;
    public int Flag;
    public XraB.ura0 Data;
    private int reserved1;
    private int reserved2;
    private fixed byte buffer[32];

    public bool HasFlag { get => Flag > 0; set => Flag = value ? 1 : 0; }
}
