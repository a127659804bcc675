/*
 * Routes a key press on a grid to the first stage that claims it, and passes item notifications on
 * to subscribers. tcF9 converts the event's key once. It then tries, in order: an early path gated
 * by a global check, the registered handlers and McTM, the insert-link shortcut, a switch of keys
 * that is always checked, and a second switch that is checked only when Jc9d() is true. Each stage
 * records through J18n whether it consumed the event and returns once L18v reports it handled.
 * hcFT and ycFj call NcFb with false or true and then raise zc39, which subscribers join with mci9
 * and leave with eciH.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using eVaz;
using CommandModel.Shortcuts;
using KUeR;
using LVaf;
using R1w1;
using S18i;
using V15o;
using WUWq;
using xcSS;

namespace Lc1K
{
    public partial class Mc1u : GridDefinition
    {
        /// <summary>
        /// The method returns nothing; its only result is the event's handled flag, written by J18n
        /// and read back with L18v, which callers use to learn whether the grid consumed the key.
        /// </summary>
        public void tcF9(p18b keyEvent)
        {
            // The key is converted once and kept in matcher so that the same value feeds the
            // handler lookups, the fgp test and both switches.
            ue matcher = new ue();
            matcher.key = AIVB.sIVi.PIVo(keyEvent.Q18m());
            // When this check is true, only lcFF and rcjM are tried and every later stage is
            // skipped; because of ||, rcjM runs only if lcFF returns false.
            if (B12G.C123.O127().bL2C())
            {
                keyEvent.J18n(lcFF() || rcjM());
                return;
            }

            // FcLZ runs on every path that gets past the early return, before any handler sees the
            // key.
            FcLZ();
            if (Jc9d())
            {
                // Each handler's result is OR-ed into the flag. Once one returns true the flag
                // stays true, yet every remaining handler is still called with the key.
                foreach (tcSZ handler in eVaz.mVap.lVD1<tcSZ>(Eci8))
                {
                    keyEvent.J18n(keyEvent.L18v() | handler.nLak(matcher.key));
                }
                if (keyEvent.L18v())
                    return;

                // This is reached only when no registered handler claimed the key, so overwriting
                // the flag with McTM's result loses nothing.
                keyEvent.J18n(McTM().nLak(this, matcher.key));
                if (keyEvent.L18v())
                    return;
            }

            // The field is read into a local before the null check and Hide call. The popup is
            // hidden for every key that reaches this point, whether or not a later stage handles
            // it.
            rUeC popup = ScY1;
            if (popup != null)
                popup.Hide();

            // The shortcut test runs before both switches, so a key accepted by fgp against the
            // shortcut list from KMn1 is taken here and never reaches a switch case with the same
            // value.
            if (Client.qLnu().InsertLink.VMvM() && eVaz.mVap.AV7e<CommandShortcut>(Client.qLnu().InsertLink.Info.KMn1(), new gVah<CommandShortcut, bool>(matcher.fgp)))
            {
                // Info.Value is set to true, and the key is marked consumed whatever that
                // assignment does.
                Client.qLnu().InsertLink.Info.Value = true;
                keyEvent.J18n(true);
                return;
            }

            // These cases are checked whether or not Jc9d() holds. Cases that call a bool method
            // pass its result through, while those calling void methods (ocFg, DcFN) always mark
            // the key consumed.
            switch (matcher.key)
            {
                case AxKeys.Tab:
                    {
                        // tcqg gets 1 here and -1 in the next case, so the two key values step in
                        // opposite directions through the same method.
                        keyEvent.J18n(tcqg(1, false));
                        break;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
                    {
                        keyEvent.J18n(tcqg(-1, false));
                        break;
                    }
                case AxKeys.Escape:
                    {
                        keyEvent.J18n(RcFV());
                        break;
                    }
                case AxKeys.PageUp:
                    {
                        keyEvent.J18n(YcL5());
                        break;
                    }
                case AxKeys.Next:
                    {
                        keyEvent.J18n(ScL4());
                        break;
                    }
                case AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Shift:
                    {
                        keyEvent.J18n(dcLJ());
                        break;
                    }
                case AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
                    {
                        keyEvent.J18n(SelectAll());
                        break;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Shift:
                    {
                        keyEvent.J18n(TcL8());
                        break;
                    }
                // Three distinct key values share ocFg, and the group below shares DcFN in the
                // same pattern.
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control:
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Shift | AxKeys.Control:
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.U | AxKeys.Control:
                    {
                        ocFg();
                        keyEvent.J18n(true);
                        break;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control:
                case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Shift | AxKeys.Control:
                case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.U | AxKeys.Control:
                    {
                        DcFN();
                        keyEvent.J18n(true);
                        break;
                    }
                case AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
                    {
                        keyEvent.J18n(Copy(false));
                        break;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.Control:
                    {
                        keyEvent.J18n(Cut());
                        break;
                    }
            }

            // A first-switch case whose method returned false leaves the flag false, so the key
            // still falls through to the second switch if Jc9d() allows it.
            if (keyEvent.L18v())
                return;
            if (!Jc9d())
                return;

            // Every case in this switch returns, so a key that matches no case leaves the flag
            // false and ends the method.
            switch (matcher.key)
            {
                case AxKeys.Back:
                case AxKeys.Delete:
                    {
                        // Here Delete gets false; the Control variants below pass true to the same
                        // method.
                        keyEvent.J18n(Delete(false, null));
                        return;
                    }
                case AxKeys.Enter:
                    {
                        keyEvent.J18n(ccFI());
                        return;
                    }
                case AxKeys.F2:
                    {
                        // Tcqp is called with (false, false) here and with (true, false) for a
                        // different key value further down.
                        keyEvent.J18n(Tcqp(false, false));
                        return;
                    }
                // All four modifier variants of each arrow share one call that passes only the
                // direction, so ucqx receives no modifier state from this switch.
                case AxKeys.Left:
                case AxKeys.Left | AxKeys.Shift:
                case AxKeys.Left | AxKeys.Control:
                case AxKeys.Left | AxKeys.Shift | AxKeys.Control:
                    {
                        keyEvent.J18n(ucqx(Direction.Left));
                        return;
                    }
                case AxKeys.Up:
                case AxKeys.Up | AxKeys.Shift:
                case AxKeys.Up | AxKeys.Control:
                case AxKeys.Up | AxKeys.Shift | AxKeys.Control:
                    {
                        keyEvent.J18n(ucqx(Direction.Up));
                        return;
                    }
                case AxKeys.Right:
                case AxKeys.Right | AxKeys.Shift:
                case AxKeys.Right | AxKeys.Control:
                case AxKeys.Right | AxKeys.Shift | AxKeys.Control:
                    {
                        keyEvent.J18n(ucqx(Direction.Right));
                        return;
                    }
                case AxKeys.Down:
                case AxKeys.Down | AxKeys.Shift:
                case AxKeys.Down | AxKeys.Control:
                case AxKeys.Down | AxKeys.Shift | AxKeys.Control:
                    {
                        keyEvent.J18n(ucqx(Direction.Down));
                        return;
                    }
                case AxKeys.Back | AxKeys.Control:
                case AxKeys.Delete | AxKeys.Control:
                    {
                        keyEvent.J18n(Delete(true, null));
                        return;
                    }
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
                    {
                        // Controller methods return nothing, so these cases mark the key consumed
                        // unconditionally.
                        Controller.nMd0();
                        keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
                    {
                        keyEvent.J18n(pcqH());
                        return;
                    }
                case AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control:
                    {
                        Controller.dMdX();
                        keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.U | AxKeys.Control:
                    {
                        Controller.bMdS();
                        keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Back | AxKeys.Shift | AxKeys.Control:
                case AxKeys.Delete | AxKeys.Shift | AxKeys.Control:
                    {
                        // Both Shift+Control variants of these two keys call Limbo, which decides
                        // the flag.
                        keyEvent.J18n(Limbo());
                        return;
                    }
                case AxKeys.Cancel | AxKeys.U | AxKeys.Control:
                    {
                        keyEvent.J18n(Paste(false));
                        return;
                    }
                case AxKeys.Cancel | AxKeys.U | AxKeys.Shift | AxKeys.Control:
                    {
                        PasteAsPlainText(false);
                        keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.U | AxKeys.Control:
                    {
                        keyEvent.J18n(Tcqp(true, false));
                        return;
                    }
                case AxKeys.Cancel | AxKeys.U | AxKeys.Control | AxKeys.Alt:
                    {
                        PasteStyle();
                        keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control | AxKeys.Alt:
                    {
                        // OcO8 is called with true here and with false for the neighbouring key
                        // value.
                        keyEvent.J18n(OcO8(true));
                        return;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control | AxKeys.Alt:
                    {
                        keyEvent.J18n(OcO8(false));
                        return;
                    }
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
                    {
                        // For these creation calls the flag is set only on success. On false it
                        // stays false from earlier, so the key counts as unhandled.
                        if (wcMj(new Action(UcMo), true))
                            keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
                    {
                        if (CreateDynamicPanel())
                            keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
                    {
                        if (CreateMaster())
                            keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
                    {
                        if (CreateRepeater(true))
                            keyEvent.J18n(true);
                        return;
                    }
                case AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
                    {
                        // dcA4 receives the current Selection and false, and its result becomes
                        // the flag.
                        keyEvent.J18n(dcA4(Selection, false));
                        return;
                    }
                case AxKeys.Cancel | AxKeys.U | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
                    {
                        PasteIncludingLocked(false);
                        keyEvent.J18n(true);
                        return;
                    }
            }
        }

        /// <summary>
        /// Wraps the item in an N15m and raises zc39 with this grid as sender, so subscribers
        /// receive both the grid and the item.
        /// </summary>
        private void ucFH(D1wy item)
        {
            zc39.Raise(this, new V15o.N15m<D1wy>(item));
        }
        /// <summary>
        /// The sender is cast directly, so a sender that is not a D1wy throws InvalidCastException
        /// before NcFb runs.
        /// </summary>
        private void hcFT(object sender, EventArgs e)
        {
            D1wy item = (D1wy)sender;
            NcFb(item, false);
            ucFH(item);
        }
        /// <summary>
        /// Same sequence as hcFT, but NcFb gets true, and subscribers are notified only after NcFb
        /// returns.
        /// </summary>
        private void ycFj(object sender, EventArgs e)
        {
            D1wy item = (D1wy)sender;
            NcFb(item, true);
            ucFH(item);
        }
        /// <summary>
        /// The handler is added to zc39 with true as the second argument. That same event is raised
        /// by ucFH.
        /// </summary>
        public void mci9(System.EventHandler<V15o.N15m<D1wy>> handler)
        {
            zc39.Add(handler, true);
        }
        /// <summary>
        /// Removes a handler previously added through mci9.
        /// </summary>
        public void eciH(System.EventHandler<V15o.N15m<D1wy>> handler)
        {
            zc39.Remove(handler);
        }
    }
}
