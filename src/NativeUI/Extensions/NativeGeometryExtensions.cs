/*
 * Packs a size or point into one int, with height or Y in the high 16 bits and width or X in the
 * low 16 bits.
 */
namespace NativeUI.Extensions
{
    using NativeUI.Geometry;

    public static class NativeGeometryExtensions
    {
        public static int ToLParam(this NativeSize size) => size.Height << 0x10 | size.Width;

        public static int ToLParam(this NativePoint point) => point.Y << 0x10 | (point.X & 0xFFFF);
    }
}
