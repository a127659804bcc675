/*
 * Sequential layout for native marshaling; Size must hold the struct's byte size, 8, before the
 * native call.
 */
using System.Drawing;
using System.Runtime.InteropServices;

using Quaratia.Win32Wrapper.Core;
using static Quaratia.Win32Wrapper.User32;

namespace Prototyping.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct LastInputInfo
	{
		public uint Size;

		public uint Time;
	}
}
