/*
 * Packs sizes and points into one int, with height or Y in the high 16 bits.
 */
using NativeUI.Geometry;

namespace MelsaVan.Windowing
{
	public static class LParamExtensions
	{
		public static int ToLParam( this NativeSize size )
		{
			return size.Height << 16 | size.Width;
		}

		public static int ToLParam( this NativePoint point )
		{
			// Masking stops a negative X, such as -1 becoming 0xFFFF, from overwriting Y's bits.
			return point.Y << 16 | ( point.X & 0xFFFF );
		}
	}
}
