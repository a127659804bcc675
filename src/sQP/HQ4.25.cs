/*
 * Routes one key press on this grid to an action and reports through keyArgs whether it was used.
 * gGB9 turns the raw key into an AxKeys value kept in an HQ4.ul state object. It first gives
 * registered handlers and a shortcut check the chance to take the key, then runs a switch of
 * actions that apply in every state, then a second switch that runs only while SGNW() holds. Every
 * step stops as soon as the key is marked handled, so earlier steps take priority over later ones.
 * The two event handlers pass their sender on to XGBQ with a false or true flag.
 */
namespace sQP
{
	using System;
	using Quaratia.Constants;

	public partial class HQ4 : GridDefinitions.GridDefinition
	{
		public void gGB9(P7V.y7K keyArgs)
		{
			// These combined flag values are used only as case labels in the second switch, each
			// with Shift and Control variants, mapping to sGv5 with the direction named in the
			// constant.
			const AxKeys arrowLeft = AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.ImeAccept;
			const AxKeys arrowUp = AxKeys.Capital | AxKeys.ImeAccept;
			const AxKeys arrowRight = AxKeys.Cancel | AxKeys.Capital | AxKeys.ImeAccept;
			const AxKeys arrowDown = AxKeys.Back | AxKeys.Capital | AxKeys.ImeAccept;

			// The key is stored on an HQ4.ul object rather than a local because state.fgu is later
			// handed out as a delegate and works on this same object.
			HQ4.ul state = new HQ4.ul();
			state.key = DfF.nf1.N2Je(keyArgs.sqFb());

			// When this check holds, only UGBs() or MG8J() can handle the key; MG8J() runs only if
			// UGBs() returns false, and every later step is skipped.
			if (B7o.O78.jq5V().CFRt())
			{
				keyArgs.CqFz(UGBs() || MG8J());
				return;
			}

			oGX8();

			if (SGNW())
			{
				foreach (E0G.Q0q handler in FHt.jHD.c2ed<E0G.Q0q>(TGzz))
				{
					// Uses the non-short-circuit | so that every handler's YFj6 is called, even
					// after an earlier handler has already taken the key; the results are OR-ed
					// together.
					keyArgs.CqFz(keyArgs.sqFt() | handler.YFj6(state.key));
				}
				if (keyArgs.sqFt())
				{
					return;
				}
				// Runs only when no registered handler took the key, so these handlers always have
				// priority over dGCA().
				keyArgs.CqFz(dGCA().YFj6(this, state.key));
				if (keyArgs.sqFt())
				{
					return;
				}
			}

			// Reached only when nothing above took the key; jOj1 may be null, hence the
			// null-conditional call.
			jOj1?.Hide();

			// b2eI receives the shortcut info and state.fgu as a predicate over CommandShortcut.
			// When both conditions hold, InsertLink's value is set, the key is marked handled, and
			// neither switch runs.
			if (Client.KF3R().InsertLink.echZ()
				&& FHt.jHD.b2eI<Quaratia.Commands.Shortcuts.CommandShortcut>(Client.KF3R().InsertLink.Info.xcoA(), new kHp.VHP<Quaratia.Commands.Shortcuts.CommandShortcut, bool>(state.fgu)))
			{
				Client.KF3R().InsertLink.Info.Value = true;
				keyArgs.CqFz(true);
				return;
			}

			// Cases in this switch apply whether or not SGNW() holds.
			switch (state.key)
			{
				case AxKeys.Tab:
					keyArgs.CqFz(nGvJ(1, false));
					break;
				case AxKeys.Escape:
					keyArgs.CqFz(cGB5());
					break;
				case AxKeys.PageUp:
					keyArgs.CqFz(BGBc());
					break;
				case AxKeys.Next:
					keyArgs.CqFz(NGBI());
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.Shift:
					keyArgs.CqFz(nGvJ(-1, false));
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Shift:
					keyArgs.CqFz(TGBE());
					break;
				case AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Shift:
					keyArgs.CqFz(iGBe());
					break;
				case AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
					keyArgs.CqFz(SelectAll());
					break;
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
					keyArgs.CqFz(Copy(false));
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.Control:
					keyArgs.CqFz(Cut());
					break;
				// Three key combinations share ZoomInStep; here, and in other cases that call a
				// void action, the key is marked handled unconditionally.
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.U | AxKeys.Control:
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control:
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Shift | AxKeys.Control:
					ZoomInStep();
					keyArgs.CqFz(true);
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.U | AxKeys.Control:
				case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control:
				case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Shift | AxKeys.Control:
					ZoomOutStep();
					keyArgs.CqFz(true);
					break;
			}

			// SGNW() is called again here rather than reused, so its result reflects any changes
			// made by the steps above.
			if (keyArgs.sqFt() || !SGNW())
			{
				return;
			}

			// On entry nothing has handled the key yet, so a case that leaves CqFz uncalled leaves
			// the key unhandled.
			switch (state.key)
			{
				// Shares the Delete(false, null) action with the case below; the Control variants
				// further down call Delete(true, null) instead.
				case AxKeys.Back:
				case AxKeys.Delete:
					keyArgs.CqFz(Delete(false, null));
					break;
				case AxKeys.Enter:
					keyArgs.CqFz(TGBy());
					break;
				case AxKeys.F2:
					keyArgs.CqFz(UGXl(false, false));
					break;
				case arrowLeft:
				case arrowLeft | AxKeys.Shift:
				case arrowLeft | AxKeys.Control:
				case arrowLeft | AxKeys.Shift | AxKeys.Control:
					keyArgs.CqFz(sGv5(Quaratia.Platform.Direction.Left));
					break;
				case arrowUp:
				case arrowUp | AxKeys.Shift:
				case arrowUp | AxKeys.Control:
				case arrowUp | AxKeys.Shift | AxKeys.Control:
					keyArgs.CqFz(sGv5(Quaratia.Platform.Direction.Up));
					break;
				case arrowRight:
				case arrowRight | AxKeys.Shift:
				case arrowRight | AxKeys.Control:
				case arrowRight | AxKeys.Shift | AxKeys.Control:
					keyArgs.CqFz(sGv5(Quaratia.Platform.Direction.Right));
					break;
				case arrowDown:
				case arrowDown | AxKeys.Shift:
				case arrowDown | AxKeys.Control:
				case arrowDown | AxKeys.Shift | AxKeys.Control:
					keyArgs.CqFz(sGv5(Quaratia.Platform.Direction.Down));
					break;
				case AxKeys.Back | AxKeys.Control:
				case AxKeys.Delete | AxKeys.Control:
					keyArgs.CqFz(Delete(true, null));
					break;
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
					Controller.RcmW();
					keyArgs.CqFz(true);
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control:
					keyArgs.CqFz(pGvo());
					break;
				case AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control:
					Controller.YcmM();
					keyArgs.CqFz(true);
					break;
				case AxKeys.U | AxKeys.Control:
					Controller.rcmH();
					keyArgs.CqFz(true);
					break;
				case AxKeys.Cancel | AxKeys.U | AxKeys.Control:
					keyArgs.CqFz(Paste(false));
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.U | AxKeys.Control:
					keyArgs.CqFz(UGXl(true, false));
					break;
				case AxKeys.Back | AxKeys.Shift | AxKeys.Control:
				case AxKeys.Delete | AxKeys.Shift | AxKeys.Control:
					keyArgs.CqFz(Limbo());
					break;
				case AxKeys.Cancel | AxKeys.U | AxKeys.Shift | AxKeys.Control:
					PasteAsPlainText(false);
					keyArgs.CqFz(true);
					break;
				case AxKeys.Cancel | AxKeys.U | AxKeys.Control | AxKeys.Alt:
					PasteStyle();
					keyArgs.CqFz(true);
					break;
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control | AxKeys.Alt:
					keyArgs.CqFz(FGDF(true));
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.BrowserHome | AxKeys.Control | AxKeys.Alt:
					keyArgs.CqFz(FGDF(false));
					break;
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
					// CreateDynamicPanel, CreateMaster and CreateRepeater follow this same
					// pattern: the key counts as handled only when the call returns true.
					if (YGpf(new Action(bGpX)))
					{
						keyArgs.CqFz(true);
					}
					break;
				case AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
					if (CreateDynamicPanel())
					{
						keyArgs.CqFz(true);
					}
					break;
				case AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
					if (CreateMaster())
					{
						keyArgs.CqFz(true);
					}
					break;
				case AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
					if (CreateRepeater(true))
					{
						keyArgs.CqFz(true);
					}
					break;
				case AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
					// DGp1 returns nothing usable here, so the key is marked handled no matter
					// what it does.
					DGp1(Selection, false);
					keyArgs.CqFz(true);
					break;
				case AxKeys.Cancel | AxKeys.U | AxKeys.Shift | AxKeys.Control | AxKeys.Alt:
					PasteIncludingLocked(false);
					keyArgs.CqFz(true);
					break;
			}
		}

		/// <summary>
		/// Casts sender directly, so an event raised by anything other than a CL3.EditBase throws
		/// InvalidCastException; it differs from wGBU only in passing false to XGBQ.
		/// </summary>
		private void NGBm(object sender, EventArgs e)
		{
			XGBQ((CL3.EditBase)sender, false);
		}

		/// <summary>
		/// Same cast as NGBm, but passes true to XGBQ.
		/// </summary>
		private void wGBU(object sender, EventArgs e)
		{
			XGBQ((CL3.EditBase)sender, true);
		}
	}
}
