/*
 * Packs red, green and blue bytes plus one private padding byte into four sequential bytes.
 */
using System.Runtime.InteropServices;

namespace NativeInterop {

    [StructLayout(LayoutKind.Sequential)]
    public struct RgbColor
    {
        public byte Red;
        public byte Green;
        public byte Blue;
        private byte reserved;
    }
}
