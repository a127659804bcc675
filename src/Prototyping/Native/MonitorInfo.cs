/*
 * Sequential record for native marshaling; Size must be set to the struct's own byte size before
 * the struct is passed to native code.
 */
using System.Drawing;
using System.Runtime.InteropServices;

using Quaratia.Win32Wrapper.Core;
using static Quaratia.Win32Wrapper.User32;

using NxDD;

namespace Prototyping.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct MonitorInfo
	{
		public uint Size;

		public OxDe Monitor;

		public OxDe WorkArea;

		public MonitorInfoFlag Flags;
	}
}
