/*
 * Last-input record whose constructor fills Size with the struct's own marshalled size.
 */
using System.Runtime.InteropServices;

namespace InputState;

public struct LastInputInfo
{
    public uint Size;
    public int Time;

    public LastInputInfo(int time) : this()
    {
        this.Size = (uint) Marshal.SizeOf(typeof(LastInputInfo));
        this.Time = time;
    }
}
