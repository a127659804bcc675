/*
 * Groups a native handle with three unsigned 32-bit values in a single value type.
 */
using System;

using Quaratia.Win32Wrapper.Core;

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
