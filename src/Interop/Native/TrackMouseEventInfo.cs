/*
 * Sequential mouse-tracking request; Size must equal the struct's byte size, and HoverTime is in
 * milliseconds.
 */
using System.Runtime.InteropServices;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct TrackMouseEventInfo
	{
		public uint Size;

		public uint Flags;

		public nint TrackWindow;

		public uint HoverTime;
	}
}
