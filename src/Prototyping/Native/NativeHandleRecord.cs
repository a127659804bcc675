/*
 * Holds three unsigned values and a pointer-sized handle, in declared field order.
 */
using System;

using Quaratia.Win32Wrapper.Core;
using Quaratia.Win32Wrapper.WinEvents;

namespace Prototyping.Native
{
	public struct NativeHandleRecord
	{
		public uint First;

		public uint Second;

		public IntPtr Handle;

		public uint Third;
	}
}
