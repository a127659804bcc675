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

        [DllImport("imm32.dll")]
        public static extern bool ImmGetOpenStatus(IntPtr hImc);

        [DllImport("imm32.dll")]
        public static extern bool ImmSetOpenStatus(IntPtr hImc, bool open);

        [DllImport("imm32.dll")]
        public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hImc);

        /// <summary>
        /// Reads into a byte buffer (attributes); with a null buffer it returns the size in bytes.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringW")]
        public static extern int ImmGetCompositionBytes(IntPtr hImc, int index, byte[] buffer, uint length);

        /// <summary>
        /// Reads into a uint buffer (clause offsets).
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringW")]
        public static extern int ImmGetCompositionOffsets(IntPtr hImc, int index, uint[] buffer, uint length);

        /// <summary>
        /// Reads the string itself.
        /// </summary>
        [DllImport("imm32.dll", EntryPoint = "ImmGetCompositionStringW", CharSet = CharSet.Unicode)]
        public static extern int ImmGetCompositionString(IntPtr hImc, int index, char[] buffer, uint length);
    }
}
