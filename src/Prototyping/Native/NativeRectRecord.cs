/*
 * Sequential record of four unsigned values followed by a bounds value, laid out in declared order
 * for native marshaling.
 */
using System.Runtime.InteropServices;

using Quaratia.Win32Wrapper.Core;
using static Quaratia.Win32Wrapper.User32;

using NxDD;

namespace Prototyping.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct NativeRectRecord
	{
		public uint First;

		public uint Second;

		public uint Third;

		public uint Fourth;

		public OxDe Bounds;
	}
}
