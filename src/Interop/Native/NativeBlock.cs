/*
 * Struct laid out in declared order as a pointer, an int, two pointers and three ints.
 */
using System;

namespace Interop.Native
{
	public struct NativeBlock
	{
		public IntPtr Pointer1;

		public int Value1;

		public IntPtr Pointer2;

		public IntPtr Pointer3;

		public int Value2;

		public int Value3;

		public int Value4;
	}
}
