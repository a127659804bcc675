/*
 * Turns on the blur-behind accent for a native window by marshalling an accent policy into
 * unmanaged memory and passing it to SetWindowCompositionAttribute.
 */
namespace QL3m
{
	using aLGi;
	using Quaratia;
	using nIFf;
	using System;
	using System.Collections.Concurrent;
	using System.Runtime.InteropServices;
	using WLEd;
	using zLwV;
	
	public abstract class KL3d
	{
		public static void EnableBlurBehind(nint window)
		{
			int
				size;
			nint
				buffer;
			rxeQ.WindowCompositionAttributeData
				data,
				attribute;
			Quaratia.Abstractions.AccentPolicy
				policy;
			policy = default;
			// The same size drives both the allocation and SizeOfData, so the native side reads
			// exactly one policy.
			size = Marshal.SizeOf<Quaratia.Abstractions.AccentPolicy>();
			policy.AccentState = Quaratia.Win32Wrapper.User32.Experimental.AccentState.ACCENT_ENABLE_BLURBEHIND;
			buffer = Marshal.AllocHGlobal(size);
			try
			{
				// The buffer is freshly allocated, so there is no old content to destroy first.
				Marshal.StructureToPtr<Quaratia.Abstractions.AccentPolicy>(policy, buffer, false);
				data = default;
				data.Attribute = Quaratia.Win32Wrapper.User32.Experimental.WindowCompositionAttributeType.WCA_ACCENT_POLICY;
				data.SizeOfData = size;
				data.Data = buffer;
				attribute = data;
				Quaratia.Abstractions.CompositionNativeMethods.SetWindowCompositionAttribute(window, ref attribute);
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}
	}
}
