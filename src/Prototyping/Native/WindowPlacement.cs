/*
 * Sequential layout for native window placement calls; Length must hold the struct's byte size
 * before the struct is passed to them.
 */
using System.Runtime.InteropServices;

using static Quaratia.Win32Wrapper.User32;

using cxDy;
using NxDD;

namespace Prototyping.Native
{
	[StructLayout(LayoutKind.Sequential)]
	public struct WindowPlacement
	{
		public uint Length;

		public WindowPlacementFlags Flags;

		public ShowWindowCommands ShowCommand;

		public rxDb MinPosition;

		public rxDb MaxPosition;

		public OxDe NormalPosition;
	}
}
