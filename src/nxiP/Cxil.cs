/*
 * Abstract base whose uCbq runs a polling message loop. Each removed message passes xCb0, then
 * hJJg, an optional OJJi gated by iCbW, and then eCbg, until WM_QUIT returns 0.
 */
using System;

namespace nxiP;

public abstract class Cxil : fxi1.bxi5
{
  private const uint WmQuit = 18u;

  private static Cxil s_instance;

  protected Cxil(object context) : base(context)
  {
    VxDz.txDm.oWct5B();
  }

  public override int uCbq()
  {
    UxKR.qxK6 message = default;
    while (true)
    {
      if (bxSh.JxSc.EJsR(out message, IntPtr.Zero, 0u, 0u,
            Quaratia.Win32Wrapper.User32.PeekMessageFlags.PM_REMOVE))
      {
        if (xCb0(ref message))
        {
          oxKq.CxK7.hJJg(ref message);
          if (iCbW(ref message))
          {
            oxKq.CxK7.OJJi(ref message);
          }

          eCbg(ref message);
        }
      }

      // This check runs every pass, even when no message was removed or xCb0 rejected it.
      if (message.RJJU == WmQuit)
      {
        return 0;
      }
    }
  }

  internal static bool HasNoInstance()
  {
    return s_instance == null;
  }

  internal static Cxil GetInstance()
  {
    return s_instance;
  }
}
