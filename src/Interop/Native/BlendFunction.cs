/*
 * Sequential four-byte blend descriptor that GdiAlphaBlend takes by value; a SourceConstantAlpha
 * of 255 applies only per-pixel alpha.
 */
using System.Runtime.InteropServices;
using static Quaratia.Win32Wrapper.User32;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct BlendFunction
	{
		public byte BlendOp;

		public byte BlendFlags;

		public byte SourceConstantAlpha;

		public AlphaFormat AlphaFormat;
	}
}
