/*
 * Routes one key press to an editing action, and passes on value events from CommandEditBase
 * senders. mMr0 turns the key in a into a combined key-and-modifier value and offers it to a
 * series of stages in a fixed order: the cCty early exit, the diagram modes, cMjt().FCU2, the
 * InsertLink shortcut, a group of keys that works even when the grid is not editable, and then a
 * group that needs IsEditable. Each stage writes its result through a.RvPa, and later stages read
 * it back through a.rvPx to stop once the key is taken. dywy and qywT manage the subscribers kept
 * in xyM0, and the two value handlers call AMrW before raising to them.
 */
using System;

namespace PM6
{
  using global::MelsaVan.Models.Grid;

  public partial class RMZ : GridTrackSizeList
  {
    /// <summary>
    /// The result goes back only through a.RvPa, not a return value. A branch that writes false
    /// lets the later stages still try the key, while any stage that writes true ends the call at
    /// the next rvPx check.
    /// </summary>
    public void mMr0(Cvq.gv7 a)
    {
      // The key is stored on f, not in a local, so that f.fhs, passed as a delegate at the
      // InsertLink check, is bound to the same instance that holds it.
      ue f = new ue();
      f.key = hVv.VV2.RT1P(a.ivPu());
      // When cCty returns true, only EMry and OMLw see the key. Because || short-circuits, OMLw
      // runs only if EMry returns false, and NM6C, the modes and every key branch are skipped.
      if (AppRuntime.AppHost.Services.cCty())
      {
        a.RvPa(EMry() || OMLw());
        return;
      }
      // NM6C runs before the IsEditable check, so it runs for every key that gets past the early exit
      // above.
      NM6C();
      if (IsEditable())
      {
        // Because | does not short-circuit, KeyDown is called on every mode that ITqD returns,
        // even after an earlier mode returned true. The ORed value is written back after each
        // mode.
        foreach (cSr.DiagramMode d in Wgh.zgc.ITqD<cSr.DiagramMode>(oyw2))
        {
          a.RvPa(a.rvPx() | d.KeyDown(f.key));
        }
        if (a.rvPx())
        {
          return;
        }
        // This runs only when no mode took the key. FCU2 receives this grid and the converted key.
        a.RvPa(cMjt().FCU2(this, f.key));
        if (a.rvPx())
        {
          return;
        }
      }
      // Mytj is read once into j, so the null check and Hide use the same reference. The hide
      // happens for every key that no earlier stage took, before any key branch is tried.
      g0X.r0p j = Mytj;
      if (j != null)
      {
        j.Hide();
      }
      // When gWdE and the WTqi call over InsertLink.Info.wW94() with predicate f.fhs both return
      // true, the key sets Info.Value to a boxed true and ends handling. It then never reaches the
      // Tab or Escape branches.
      if (Client.DCA6().InsertLink.gWdE())
      {
        if (Wgh.zgc.WTqi<MelsaVan.Commands.Shortcuts.CommandShortcut>(Client.DCA6().InsertLink.Info.wW94(), new YgM.igb<MelsaVan.Commands.Shortcuts.CommandShortcut, bool>(f.fhs)))
        {
          Client.DCA6().InsertLink.Info.Value = (object) true;
          a.RvPa(true);
          return;
        }
      }

      // This first group of keys is checked whether or not IsEditable is true. The key values are whole
      // combinations of key and modifier bits, and the match is exact, so adding a modifier
      // changes which branch is taken.
      if (f.key == Quaratia.Constants.AxKeys.Tab)
      {
        // AMUL is called with 1 here and with -1 in the branch matched by Cancel | Back | Shift.
        // The two branches share one method and differ only in the sign of the first argument.
        a.RvPa(AMUL(1, false));
      }
      else if (f.key == Quaratia.Constants.AxKeys.Escape)
      {
        a.RvPa(MM6A());
      }
      else if (f.key == Quaratia.Constants.AxKeys.PageUp)
      {
        a.RvPa(SM65());
      }
      else if (f.key == Quaratia.Constants.AxKeys.Next)
      {
        a.RvPa(NM6e());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift))
      {
        a.RvPa(AMUL(-1, false));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Shift))
      {
        a.RvPa(OM6c());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Shift))
      {
        a.RvPa(gM6N());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(SelectAll());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(Copy(false));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(Cut());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        // tM6r returns nothing, so each of these three combinations always counts as handled,
        // unlike the branches that pass on a method's bool.
        tM6r();
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        // kM6p also returns nothing, and its three combinations differ from the tM6r ones only by
        // the added Back bit.
        kM6p();
        a.RvPa(true);
      }

      // The second group runs only when IsEditable is true and nothing above has taken the key.
      if (a.rvPx() || !IsEditable())
      {
        return;
      }

      // Back and Delete with no modifier call Delete(false, null). With Control they go to
      // Delete(true, null) further down, and with Shift and Control to Limbo. Because matching is
      // exact, adding any other modifier matches none of these.
      if (f.key == Quaratia.Constants.AxKeys.Back || f.key == Quaratia.Constants.AxKeys.Delete)
      {
        a.RvPa(Delete(false, null));
      }
      else if (f.key == Quaratia.Constants.AxKeys.Enter)
      {
        a.RvPa(QM6j());
      }
      else if (f.key == Quaratia.Constants.AxKeys.Left
        || f.key == (Quaratia.Constants.AxKeys.Left | Quaratia.Constants.AxKeys.Shift)
        || f.key == (Quaratia.Constants.AxKeys.Left | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Left | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        // IMUA receives only the direction, not f.key, so plain, Shift, Control and Shift+Control
        // reach it with the same argument. The same holds for the Up, Right and Down branches.
        a.RvPa(IMUA(Quaratia.Platform.Direction.Left));
      }
      else if (f.key == Quaratia.Constants.AxKeys.Up
        || f.key == (Quaratia.Constants.AxKeys.Up | Quaratia.Constants.AxKeys.Shift)
        || f.key == (Quaratia.Constants.AxKeys.Up | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Up | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(IMUA(Quaratia.Platform.Direction.Up));
      }
      else if (f.key == Quaratia.Constants.AxKeys.Right
        || f.key == (Quaratia.Constants.AxKeys.Right | Quaratia.Constants.AxKeys.Shift)
        || f.key == (Quaratia.Constants.AxKeys.Right | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Right | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(IMUA(Quaratia.Platform.Direction.Right));
      }
      else if (f.key == Quaratia.Constants.AxKeys.Down
        || f.key == (Quaratia.Constants.AxKeys.Down | Quaratia.Constants.AxKeys.Shift)
        || f.key == (Quaratia.Constants.AxKeys.Down | Quaratia.Constants.AxKeys.Control)
        || f.key == (Quaratia.Constants.AxKeys.Down | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(IMUA(Quaratia.Platform.Direction.Down));
      }
      else if (f.key == Quaratia.Constants.AxKeys.F2)
      {
        // F2 and the combination further down both call pMYU, and they differ only in the first
        // argument, false here and true there.
        a.RvPa(pMYU(false, false));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Control) || f.key == (Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(Delete(true, null));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
      {
        // Controller.cWDl, VWDC and DWDD return nothing, so their keys count as handled whatever
        // those calls do.
        Controller.cWDl();
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(EMYJ());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
      {
        Controller.VWDC();
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
      {
        Controller.DWDD();
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(Paste(false));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
      {
        a.RvPa(pMYU(true, false));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control) || f.key == (Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        // Limbo's bool is passed on, so this key can still end up not handled.
        a.RvPa(Limbo());
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control))
      {
        // The return value of PasteAsPlainText, if any, is ignored, and the key always counts as
        // handled. The same is true for PasteStyle below.
        PasteAsPlainText(false);
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt))
      {
        PasteStyle();
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt))
      {
        // tMSp(true) and tMSp(false) are matched by combinations that differ only in the Back bit.
        a.RvPa(tMSp(true));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.BrowserHome | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt))
      {
        a.RvPa(tMSp(false));
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt))
      {
        // Unlike the void calls above, this branch and the next three write true only when the
        // call returns true. Otherwise they leave the flag untouched rather than writing false.
        // BMUq receives xMUQ wrapped as an Action.
        if (BMUq(new Action(xMUQ)))
        {
          a.RvPa(true);
        }
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt))
      {
        if (CreateDynamicPanel())
        {
          a.RvPa(true);
        }
      }
      else if (f.key == (Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Shift | Quaratia.Constants.AxKeys.Control | Quaratia.Constants.AxKeys.Alt))
      {
        if (CreateMaster())
        {
          a.RvPa(true);
        }
      }
      else if (f.key == (Quaratia.Constants.AxKeys) 458813)
      {
        if (CreateRepeater(true))
        {
          a.RvPa(true);
        }
      }
      else if (f.key == (Quaratia.Constants.AxKeys) 458814)
      {
        // fMnS receives the current Selection and false, and the key always counts as handled.
        fMnS(Selection, false);
        a.RvPa(true);
      }
      else if (f.key == (Quaratia.Constants.AxKeys) 458817)
      {
        // A key that matches no branch in either group leaves the flag as the earlier stages left
        // it.
        PasteIncludingLocked(false);
        a.RvPa(true);
      }
    }

    /// <summary>
    /// Adds a to xyM0, passing true with it. qywT removes it again, and handlers receive the
    /// CommandEditBase given to RaiseValueChosen.
    /// </summary>
    public void dywy(EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> a) => xyM0.Add(a, true);

    public void qywT(EventHandler<S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>> a) => xyM0.Remove(a);

    /// <summary>
    /// Raises with this grid as sender and wraps a in ValueEventArgs. Both value handlers call it
    /// only after AMrW.
    /// </summary>
    void RaiseValueChosen(global::MelsaVanLib.Edits.CommandEditBase a) => xyM0.Raise(this, new S2p.ValueEventArgs<global::MelsaVanLib.Edits.CommandEditBase>(a));

    /// <summary>
    /// The sender must be an global::MelsaVanLib.Edits.CommandEditBase. Any other object makes the cast throw InvalidCastException
    /// before anything is stored or raised.
    /// </summary>
    void OnValuePicked(object a, EventArgs b)
    {
      global::MelsaVanLib.Edits.CommandEditBase c = (global::MelsaVanLib.Edits.CommandEditBase)a;
      // AMrW runs before RaiseValueChosen, so subscribers see its effects. This handler and
      // OnValueApplied differ only in passing false here and true there.
      AMrW(c, false);
      RaiseValueChosen(c);
    }

    void OnValueApplied(object a, EventArgs b)
    {
      // This is the same cast as in OnValuePicked. A sender that is not a CommandEditBase throws
      // before AMrW or the event runs.
      global::MelsaVanLib.Edits.CommandEditBase c = (global::MelsaVanLib.Edits.CommandEditBase)a;
      AMrW(c, true);
      RaiseValueChosen(c);
    }
  }
}
