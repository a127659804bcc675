/*
 * Creates KCI items for the ACY<KCI> base, setting the given text, offset and owner, a fixed 20.0,
 * 3 or 11 by the compact flag, and the current font; IFE9 yields null.
 */
using System.Runtime.CompilerServices;
using iCD;
using NC9;
using Qw3;

namespace rCi
{
  public class QCX : ACY<KCI>
  {
    /// <summary>
    /// Never assigned in this class; the two accessors below only read it.
    /// </summary>
    internal static QCX instance;

    [SpecialName]
    protected override bool TFED()
    {
      return false;
    }

    protected override KCI WFw5(string text, double offset, int index, ACY<KCI> owner, bool compact)
    {
      KCI item = new KCI();
      item.uYkm(false);
      item.bYLx(false);
      item.Text = text;
      item.eYL5(offset);
      item.aYgy(owner);
      item.lYgA(20.0);
      item.DYgx(compact ? 3 : 11);
      item.Font = hOX.TOf.Current.BqaN();
      return item;
    }

    protected override kwG IFE9(double a, int b) => null;

    internal static bool HasNoInstance() => QCX.instance == null;

    internal static QCX GetInstance() => QCX.instance;
  }
}
