/*
 * Watches the application's key-down and key-up messages before they are dispatched. When a key
 * arrives as VK_PROCESSKEY (an input-method editor took it), it asks IMM32 for the key actually
 * pressed and stores it in the shared static dBLV.
 */
using System.Windows.Forms;
using Quaratia.Win32Wrapper;
using static Quaratia.Win32Wrapper.User32;

namespace Axi3;

public class WxiV : IMessageFilter
{
  private const int WmKeyDown = 256;
  private const int WmKeyUp = 257;
  private const int VkProcessKey = 229;

  public static VirtualKey? dBLV;

  private static WxiV s_instance;

  public WxiV()
  {
    VxDz.txDm.oWct5B();
  }

  public bool PreFilterMessage(ref Message m)
  {
    // Only WM_KEYDOWN and WM_KEYUP are looked at; every other message goes through unchanged.
    if (m.Msg != WmKeyDown && m.Msg != WmKeyUp)
    {
      return false;
    }

    var keyCode = m.WParam;
    if (keyCode.ToInt32() == VkProcessKey)
    {
      // The recovered key stays here until the next processed key overwrites it.
      dBLV = (VirtualKey)Imm32.ImmGetVirtualKey(m.HWnd);
    }

    // Returning false in every case means this filter only observes and never consumes a message.
    return false;
  }

  internal static bool HasNoInstance()
  {
    return s_instance == null;
  }

  internal static WxiV GetInstance()
  {
    return s_instance;
  }
}
