/*
 * Declares P/Invoke entry points into dwmapi for window attributes, composition state, frame
 * extension, default message handling and the colorization colour. ExactSpelling binds each one to
 * the exact export name, with no A or W suffix.
 */
using System.Runtime.InteropServices;

using Quaratia.Win32Wrapper.Core;

using exDa;

namespace Prototyping.Native
{
	public static class DwmNative
	{
		/// <summary>
		/// attributeValue points to a buffer of attributeSize bytes, which is read on set and
		/// filled on get.
		/// </summary>
		[DllImport("dwmapi", EntryPoint = "DwmSetWindowAttribute", ExactSpelling = true)]
		public static extern HResult SetWindowAttribute(nint hwnd, Quaratia.Win32Wrapper.DwmApi.DwmWindowAttributeType attribute, nint attributeValue, uint attributeSize);

		[DllImport("dwmapi", EntryPoint = "DwmGetWindowAttribute", ExactSpelling = true)]
		public static extern HResult GetWindowAttribute(nint hwnd, Quaratia.Win32Wrapper.DwmApi.DwmWindowAttributeType attribute, nint attributeValue, uint attributeSize);

		[DllImport("dwmapi", EntryPoint = "DwmIsCompositionEnabled", ExactSpelling = true)]
		public static extern HResult IsCompositionEnabled(out bool enabled);

		[DllImport("dwmapi", EntryPoint = "DwmExtendFrameIntoClientArea", ExactSpelling = true)]
		public static extern HResult ExtendFrameIntoClientArea(nint hwnd, [In] ref txDu margins);

		/// <summary>
		/// Returns true when DWM handled the message, and result then holds its return value.
		/// </summary>
		[DllImport("dwmapi", EntryPoint = "DwmDefWindowProc", ExactSpelling = true)]
		public static extern bool DefWindowProc(nint hwnd, uint msg, nint wParam, nint lParam, out nint result);

		[DllImport("dwmapi", EntryPoint = "DwmGetColorizationColor", ExactSpelling = true)]
		public static extern HResult GetColorizationColor(out int colorization, out bool opaqueBlend);
	}
}
