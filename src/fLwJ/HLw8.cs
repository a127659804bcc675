/*
 * Owns a pointer from the global heap and frees it with FreeHGlobal when released; zero counts as
 * no handle.
 */
namespace fLwJ
{
	using System;
	using System.Runtime.InteropServices;
	
	public partial class HLw8 : CriticalHandle
	{
		public HLw8() : base(IntPtr.Zero)
		{
		}

		public override bool IsInvalid
		{
			get
			{
				return handle == IntPtr.Zero;
			}
		}
	
		protected override bool ReleaseHandle()
		{
			Marshal.FreeHGlobal(handle);
			return true;
		}
	
		public nint GetPointer()
		{
			return handle;
		}
	}
}
