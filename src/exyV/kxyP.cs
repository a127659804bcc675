using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace exyV
{
    /// <summary>
    /// Windows' application activation manager (build C), through which the platform services
    /// start a Store app such as Edge with arguments.
    /// </summary>
    public static class kxyP
    {
        [Flags]
        public enum ActivateOptions
        {
            None = 0x00000000,
            DesignMode = 0x00000001,
            NoErrorUI = 0x00000002,
            NoSplashScreen = 0x00000004
        }

        [ComImport]
        [Guid("2e941141-7f97-4756-ba1d-9decde894a3d")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IApplicationActivationManager
        {
            IntPtr ActivateApplication([In] string appUserModelId, [In] string arguments, [In] ActivateOptions options, [Out] out uint processId);
        }

        /// <summary>
        /// The activation manager's COM class; ActivateApplication starts the app with the
        /// user model id and passes it the arguments.
        /// </summary>
        [ComImport]
        [Guid("45BA127D-10A8-46EA-8AB7-56EA9078943C")]
        public class TxDJ : IApplicationActivationManager
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            public extern IntPtr ActivateApplication([In] string appUserModelId, [In] string arguments, [In] ActivateOptions options, [Out] out uint processId);
        }
    }
}
