/*
 * Turns on the blur-behind accent for a native window. An accent policy is copied into freshly
 * allocated unmanaged memory. A window composition attribute is then pointed at that buffer with
 * its byte size and passed to TL3Q.mL3o.pL3f. The buffer is released once the call returns.
 */
namespace QL3m
{
	using aLGi;
	using Quaratia;
	using IL3n;
	using nIFf;
	using System;
	using System.Collections.Concurrent;
	using System.Runtime.InteropServices;
	using TL3Q;
	using WLEd;
	using xL3Z;
	using zLwV;
	
	public abstract class KL3d
	{
		public static void EnableBlurBehind(nint window)
		{
			int
				size;
			nint
				buffer;
			UL3v
				data,
				attribute;
			mL3X
				policy;
			policy = default;
			size = Marshal.SizeOf<mL3X>();
			policy.YL3S = Quaratia.Win32Wrapper.User32.Experimental.AccentState.ACCENT_ENABLE_BLURBEHIND;
			buffer = Marshal.AllocHGlobal(size);
			try
			{
				// Passing false means no earlier structure in the new buffer is released first,
				// since nothing was written there before.
				Marshal.StructureToPtr<mL3X>(policy, buffer, false);
				data = default;
				data.SL3e = Quaratia.Win32Wrapper.User32.Experimental.WindowCompositionAttributeType.WCA_ACCENT_POLICY;
				data.EL3W = size;
				data.WL30 = buffer;
				attribute = data;
				TL3Q.mL3o.pL3f(window, ref attribute);
			}
			finally
			{
				// The free sits in finally, so the unmanaged block is released even when
				// marshaling or the native call throws.
				Marshal.FreeHGlobal(buffer);
			}
		}
	}
}
