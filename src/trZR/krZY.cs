using System;
using System.Runtime.InteropServices;

namespace trZR
{
    /// <summary>
    /// imm32.dll calls on an input context (the composition string and the open status).
    /// </summary>
    public static class krZY
    {
        /// <summary>Whether the input method of the context is open (ImmGetOpenStatus).</summary>
        [DllImport("imm32", EntryPoint = "ImmGetOpenStatus")]
        public static extern bool GElr(IntPtr hImc);

        /// <summary>Opens or closes the input method of the context (ImmSetOpenStatus).</summary>
        [DllImport("imm32", EntryPoint = "ImmSetOpenStatus")]
        public static extern bool yElj(IntPtr hImc, bool open);

        /// <summary>Gives the window's input context back (ImmReleaseContext).</summary>
        [DllImport("imm32", EntryPoint = "ImmReleaseContext")]
        public static extern bool mEub(IntPtr hwnd, IntPtr hImc);

        /// <summary>A property of the input method of a keyboard layout (ImmGetProperty; 4 is IGP_PROPERTY).</summary>
        [DllImport("imm32", EntryPoint = "ImmGetProperty")]
        public static extern uint lEut(IntPtr hkl, uint index);

        /// <summary>
        /// ImmGetCompositionStringW into a byte buffer (attributes); with a null buffer it returns the size in bytes.
        /// </summary>
        [DllImport("imm32", EntryPoint = "ImmGetCompositionStringW")]
        public static extern int QEu0(IntPtr hImc, int index, byte[] buffer, uint length);

        /// <summary>ImmGetCompositionStringW into a uint buffer (clause offsets).</summary>
        [DllImport("imm32", EntryPoint = "ImmGetCompositionStringW")]
        public static extern int QEuC(IntPtr hImc, int index, uint[] buffer, uint length);

        /// <summary>ImmGetCompositionStringW into a char buffer (the string itself).</summary>
        [DllImport("imm32", EntryPoint = "ImmGetCompositionStringW", CharSet = CharSet.Unicode)]
        public static extern int vEuN(IntPtr hImc, int index, char[] buffer, uint length);
    }
}
