/*
 * Sequential message record: target window, message id, two parameters, time, and an oLmp point.
 */
using System;
using System.Runtime.InteropServices;
using dLmz;

namespace Interop.Native
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct NativeMessage
	{
		public IntPtr Window;

		public uint Message;

		public IntPtr WParam;

		public IntPtr LParam;

		public uint Time;

		public oLmp Point;
	}
}
