/*
 * Runs a loop through sFyr and, in uFI7, optionally brackets it with an idle action handed to a
 * window's oEOB before the run and to LEOb after it. Lrm6 supplies a loop that fetches one message
 * per pass and calls the hooks MFyd, rFym and aFyN that ormU declares with permissive defaults.
 */
using System;

using wrmQ = crm0.wrmQ;
using brmB = trmZ.brmB;

namespace trmZ
{
  public abstract class brmB : wrmQ
  {
    protected object AICX;

    protected brmB(object a)
    {
      AICX = a;
    }

    public int uFI7(kr0b.mr0V window = null)
    {
      // The same delegate instance is passed to both oEOB and LEOb.
      Action idle = () => Xr03.Rr0G.gE2t(0);

      if (window != null)
      {
        window.oEOB(idle);
      }

      var result = sFyr();

      if (window != null)
      {
        window.LEOb(idle);
      }

      return result;
    }

    public abstract int sFyr();
  }
}

namespace srmH
{
  public abstract class ormU : brmB
  {
    protected ormU(object a) : base(a)
    {
    }

    protected virtual bool MFyd(ref lrB4.TrBE message)
    { return true; }

    protected virtual bool rFym(ref lrB4.TrBE message)
    { return true; }

    protected virtual void aFyN(ref lrB4.TrBE message)
    { }
  }
}

namespace Qrmu
{
  using mrmO = srmH.ormU;

  public abstract class Lrm6 : mrmO
  {
    protected Lrm6(object a) : base(a)
    {
    }

    public override int sFyr()
    {
      var result = 0;

      for (; ; )
      {
        lrB4.TrBE message;

        var status = XrBV.erBK.eEcm(out message, IntPtr.Zero, 0u, 0u);

        result = status;

        // A status of zero or less ends the loop and becomes the return value, so 0 returns 0 and
        // -1 returns -1.
        if (status <= 0)
        {
          break;
        }

        // A false result skips QEc9, oEcx and aFyN for this message.
        if (!MFyd(ref message))
        {
          continue;
        }

        XrBV.erBK.QEc9(ref message);

        if (rFym(ref message))
        {
          XrBV.erBK.oEcx(ref message);
        }

        aFyN(ref message);
      }

      return result;
    }
  }
}
