/*
 * Routes each incoming window message first to attached observers and then, if none claims it, to
 * a per-message handler on drm1.Hrmc, passing this window along. Observers live in a private list
 * that tICw, UICM and mICa edit and pICV exposes, while bICp is a single extra observer asked
 * before the list. KICW runs the query and tFXz stops at the first true answer, so an observer
 * that returns true hides the message from the switch and from every observer not yet asked.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Jrm4
{
  using Quaratia.Win32Wrapper;

  public abstract class HrmE : kr0b.mr0V
  {
    /// <summary>
    /// Asked before every observer in the list; when null, only the list is consulted.
    /// </summary>
    public JrmX.Urmf bICp;
    protected override void tFXz(ref Gr0k.jr0A message)
    {
      // A true result returns here, so neither a Hrmc handler nor aFyb runs for that message.
      if (KICW(message, (observer, packet) => observer.tFXz(this, ref packet)))
      {
        return;
      }

      // Related messages share a handler: key messages, character messages and mouse button
      // presses and releases each go to one method, with double-clicks kept apart from single
      // presses.
      switch (message.hE2l)
      {
        case User32.WM.CREATE: drm1.Hrmc.YI80(ref message, this); break;
        case User32.WM.DESTROY: drm1.Hrmc.yItS(ref message, this); break;
        case User32.WM.MOVE: drm1.Hrmc.TI8D(ref message, this); break;
        case User32.WM.SIZE: drm1.Hrmc.rI8V(ref message, this); break;
        case User32.WM.ACTIVATE: drm1.Hrmc.cI8C(ref message, this); break;
        case User32.WM.SETFOCUS: drm1.Hrmc.VIte(ref message, this); break;
        case User32.WM.KILLFOCUS: drm1.Hrmc.IIt1(ref message, this); break;
        case User32.WM.PAINT: drm1.Hrmc.hI8p(ref message, this); break;
        case User32.WM.CLOSE: drm1.Hrmc.KIti(ref message, this); break;
        case User32.WM.QUIT: drm1.Hrmc.fI8N(ref message, this); break;
        case User32.WM.ERASEBKGND: drm1.Hrmc.eI8v(ref message, this); break;
        case User32.WM.SHOWWINDOW: drm1.Hrmc.CI8b(ref message, this); break;
        case User32.WM.ACTIVATEAPP: drm1.Hrmc.YItg(ref message, this); break;
        case User32.WM.TIMECHANGE: drm1.Hrmc.nIt3(ref message, this); break;
        case User32.WM.MOUSEACTIVATE: drm1.Hrmc.xItG(ref message, this); break;
        case User32.WM.GETMINMAXINFO: drm1.Hrmc.fI8H(ref message, this); break;
        case User32.WM.WINDOWPOSCHANGING: drm1.Hrmc.XI8B(ref message, this); break;
        case User32.WM.WINDOWPOSCHANGED: drm1.Hrmc.qI8X(ref message, this); break;
        case User32.WM.INPUTLANGCHANGE: drm1.Hrmc.UIty(ref message, this); break;
        case User32.WM.DISPLAYCHANGE: drm1.Hrmc.xItq(ref message, this); break;
        case User32.WM.NCDESTROY: drm1.Hrmc.iItR(ref message, this); break;
        case User32.WM.NCCALCSIZE: drm1.Hrmc.fI8a(ref message, this); break;
        case User32.WM.NCHITTEST: drm1.Hrmc.GItl(ref message, this); break;
        case User32.WM.NCPAINT: drm1.Hrmc.uI8w(ref message, this); break;
        case User32.WM.NCACTIVATE: drm1.Hrmc.SI8M(ref message, this); break;
        case User32.WM.KEYDOWN: case User32.WM.KEYUP: case User32.WM.SYSKEYDOWN: case User32.WM.SYSKEYUP: drm1.Hrmc.iI88(ref message, this); break;
        case User32.WM.CHAR: case User32.WM.DEADCHAR: case User32.WM.SYSCHAR: case User32.WM.SYSDEADCHAR: drm1.Hrmc.iI8t(ref message, this); break;
        // IME composition messages go to the same handler as INPUTLANGCHANGE and IME_SETCONTEXT.
        case User32.WM.IME_STARTCOMPOSITION: case User32.WM.IME_ENDCOMPOSITION: case User32.WM.IME_COMPOSITION: drm1.Hrmc.UIty(ref message, this); break;
        case User32.WM.COMMAND: drm1.Hrmc.RItY(ref message, this); break;
        case User32.WM.SYSCOMMAND: drm1.Hrmc.yItn(ref message, this); break;
        case User32.WM.GESTURE: drm1.Hrmc.LIt2(ref message, this); break;
        case User32.WM.MENUCOMMAND: drm1.Hrmc.nItc(ref message, this); break;
        case User32.WM.MOUSEMOVE: drm1.Hrmc.SItr(ref message, this); break;
        case User32.WM.LBUTTONDOWN: case User32.WM.LBUTTONUP:
        case User32.WM.RBUTTONDOWN: case User32.WM.RBUTTONUP:
        case User32.WM.MBUTTONDOWN: case User32.WM.MBUTTONUP:
        case User32.WM.XBUTTONDOWN: case User32.WM.XBUTTONUP:
          drm1.Hrmc.qIt7(ref message, this); break;
        case User32.WM.LBUTTONDBLCLK: case User32.WM.RBUTTONDBLCLK: case User32.WM.MBUTTONDBLCLK: case User32.WM.XBUTTONDBLCLK:
          drm1.Hrmc.vI8z(ref message, this); break;
        case User32.WM.MOUSEWHEEL: case User32.WM.MOUSEHWHEEL: drm1.Hrmc.nItO(ref message, this); break;
        case User32.WM.CAPTURECHANGED: drm1.Hrmc.hItu(ref message, this); break;
        case User32.WM.IME_SETCONTEXT: drm1.Hrmc.UIty(ref message, this); break;
        case User32.WM.MOUSEHOVER: drm1.Hrmc.WItj(ref message, this); break;
        case User32.WM.MOUSELEAVE: drm1.Hrmc.bItF(ref message, this); break;
        case User32.WM.DPICHANGED: drm1.Hrmc.BIt5(ref message, this); break;
        case User32.WM.HOTKEY: drm1.Hrmc.rItE(ref message, this); break;
        case User32.WM.APPCOMMAND: drm1.Hrmc.HItI(ref message, this); break;

        // Any message not listed above goes to aFyb.
        default:
          aFyb(ref message);
          break;
      }
    }

    /// <summary>
    /// Returns the list object itself rather than a copy, so what callers see changes as observers
    /// are added or removed.
    /// </summary>
    public IEnumerable<JrmX.Urmf> pICV() { return observers; }

    internal bool KICW<TPacket>(TPacket packet, Func<JrmX.Urmf, TPacket, Boolean> action)
    {
      // With bICp set and observers [A, B, C], action runs on bICp, then C, B, A, stopping at the
      // first true; with bICp null it starts at C. The result is false only when every call
      // returned false or there was nothing to call.
      return
        (bICp != null && action(bICp, packet)) ||
        pICV().Reverse().Any(observer => action(observer, packet));
    }

    /// <summary>
    /// Later entries are asked earlier by KICW; duplicates are allowed because nothing checks
    /// before adding.
    /// </summary>
    private readonly List<JrmX.Urmf> observers;

    public void tICw(JrmX.Urmf observer, int? index = null)
    {
      // A null index appends, making the observer the first one KICW asks; an index from 0 to
      // Count inserts there, and List.Insert throws ArgumentOutOfRangeException outside that
      // range.
      if (index is int N)
      {
        observers.Insert(N, observer);
      }
      else
      {
        observers.Add(observer);
      }
    }

    public void UICM(JrmX.Urmf observer)
    {
      // Removes only the first matching entry and does nothing when the observer is absent.
      observers.Remove(observer);
    }

    public void mICa(int index)
    {
      // Throws ArgumentOutOfRangeException unless 0 <= index < Count.
      observers.RemoveAt(index);
    }

    protected HrmE()
    {
      // Created here so the list is never null for derived classes; the field is readonly, so
      // later changes go through the list methods.
      observers = new List<JrmX.Urmf>();
    }
  }
}
