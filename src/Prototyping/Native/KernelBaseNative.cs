/*
 * P/Invoke for kernelbase CompareObjectHandles, which reports whether two handles refer to the
 * same kernel object; the result is marshaled as a 4-byte BOOL.
 */
using System;

namespace Prototyping.Native
{
	public static class KernelBaseNative
	{
		[System.Runtime.InteropServices.DllImport("kernelbase", EntryPoint = "CompareObjectHandles", ExactSpelling = true)]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
		public static extern bool CompareObjectHandles(nint hFirstObjectHandle, nint hSecondObjectHandle);
	}
}
