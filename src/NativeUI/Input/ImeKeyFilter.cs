/*
 * Intercepts key-down and key-up messages before dispatch. When the key code is the IME marker
 * 229, it asks the input method for the real virtual key and stores it in a static field.
 */
namespace NativeUI.Input
{
    using static Quaratia.Win32Wrapper.User32;
    using Quaratia.Win32Wrapper;
    using NativeUI.Runtime;
    using System;
    using System.Windows.Forms;

    public class ImeKeyFilter : IMessageFilter
    {
        /// <summary>
        /// Static, so every filter instance shares it; this filter only overwrites it and never
        /// clears it.
        /// </summary>
        public static VirtualKey? LastImeVirtualKey;

        public ImeKeyFilter()
        {
            RuntimeSetup.Current.Initialize();
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x100 || m.Msg == 0x101) // WM_KEYDOWN, WM_KEYUP
            {
                IntPtr msgSource = m.WParam;
                
                if (msgSource.ToInt32() == 229 /*VK_PROCESSKEY*/)
                {
                    LastImeVirtualKey = (VirtualKey) Imm32.ImmGetVirtualKey(m.HWnd);
                }
            }

            // Returning false lets each message continue to normal dispatch.
            return false;
        }
    }
}
