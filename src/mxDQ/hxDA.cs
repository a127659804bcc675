using Quaratia.Win32Wrapper.Core;

namespace mxDQ
{
    /// <summary>
    /// Sets one integer-valued DWM window attribute, such as DWMWA_NCRENDERING_POLICY.
    /// </summary>
    public static class hxDA
    {
        public static unsafe HResult RJaS(nint hwnd, Quaratia.Win32Wrapper.DwmApi.DwmWindowAttributeType attribute, ref int value)
        {
            fixed (int* pointer = &value)
            {
                return Prototyping.Native.DwmNative.SetWindowAttribute(hwnd, attribute, (nint)pointer, sizeof(int));
            }
        }
    }
}
