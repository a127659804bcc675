/*
 * Sequential layout keeps the four fields in declared order, so the struct can be marshaled to
 * native code.
 */
using System.Runtime.InteropServices;

using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	[StructLayout(LayoutKind.Sequential)]
	public struct BlendFunction
	{
		public byte BlendOp;

		public byte BlendFlags;

		public byte SourceConstantAlpha;

		public AlphaFormat AlphaFormat;
	}
}
