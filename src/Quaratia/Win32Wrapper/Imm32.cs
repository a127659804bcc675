using System;
using System.Runtime.InteropServices;

namespace Quaratia.Win32Wrapper
{
    /// <summary>
    /// The program's wrapper over imm32.dll (input method editor).
    /// </summary>
    public static class Imm32
    {
        /// <summary>
        /// Which composition string ImmGetCompositionString reads (GCS_*).
        /// </summary>
        [Flags]
        public enum CompositionValues : uint
        {
            GCS_COMPSTR = 0x0008,
            GCS_RESULTSTR = 0x0800
        }

        /// <summary>
        /// The virtual key that was pressed before the input method turned it into VK_PROCESSKEY.
        /// </summary>
        [DllImport("imm32.dll")]
        public static extern uint ImmGetVirtualKey(IntPtr hWnd);
    }
}
