/*
 * Shared Direct2D pixel settings: 32-bit BGRA with premultiplied alpha, used alike for bitmaps and
 * drawing surfaces.
 */
using System.CodeDom.Compiler;

namespace txLv
{
    public static partial class FxL2
    {
        /// <summary>
        /// The Target option lets a bitmap created with these properties be drawn into.
        /// </summary>
        public static SharpDX.Direct2D1.BitmapProperties1 cBx6 = new SharpDX.Direct2D1.BitmapProperties1
        {
            BitmapOptions = SharpDX.Direct2D1.BitmapOptions.Target,
            PixelFormat = new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied)
        };
        public static SharpDX.Direct2D1.PixelFormat GBxr = new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied);
    }
}
