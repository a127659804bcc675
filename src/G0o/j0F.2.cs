/*
 * Handles keyboard and text input for an editable grid and paints its header background. psM0 is
 * the key handler: Tab and its reverse combination move between cells and commit edits, arrow keys
 * move the current cell or the cell-mode selection, and printable keys start an edit. ssMv then
 * places the text of the key that started the edit into the editor, using AsvW as a one-shot flag
 * that psM0 sets. csMs finds that editor inside a cell's control tree. SsMW removes a row and
 * shrinks the grid's minimum height to match.
 */
using System;
using System.Collections.Generic;

namespace G0o
{
	public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
	{
		private void psM0(Cvq.gv7 a)
		{
			if (a.rvPx())
			{
				return;
			}
			if (rsTK() == null)
			{
				return;
			}
			// Tab moves forward; the combined key value moves backward. Both handle wrapping
			// between rows and committing an open edit.
			if (a.ivPu() == Quaratia.Constants.AxKeys.Tab || a.ivPu() == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift))
			{
				GnV.JnP cell = rsTK();
				bool editing = IsActive;
				bool moved = false;
				// Cells other than V0H.TextLabel commit the typed text and stop without moving to
				// another cell.
				if (editing && !(cell is V0H.TextLabel))
				{
					fnN.xn3.TsF3<string>(rsTK(), GnV.JnP.ksFi, GsTE());
					usyT();
				}
				else
				{
					if (editing)
					{
						tOu.ICachedVectorSource editor = (tOu.ICachedVectorSource)((GOm.vOw)cell.GetControl(cell.GetControlCount() - 1)).FsOb();
						if (((JOT.cOG)editor).Text == fnN.xn3.AsF1<string>(cell, GnV.JnP.ksFi))
						{
							PsT4(true);
						}
						// A rejected value returns without marking the event handled, so the edit
						// stays open.
						if (Csvm != null && !Csvm.Invoke(((JOT.cOG)editor).Text))
						{
							return;
						}
						Hsyk().Focus();
					}
					// Removes the first child control and adds it back.
					if (cell.GetControlCount() != 0)
					{
						GnV.JnP child = cell.GetControl(0);
						cell.cC2p(child);
						cell.AddControl(child, true);
					}
					moved = true;
					int columnCount = Wgh.zgc.Count(Columns);
					int rowCount = Hsyk().GetItemCount();
					if (a.ivPu() == Quaratia.Constants.AxKeys.Tab)
					{
						// Example with 5 columns: lastColumn is 3. From column 3, Tab goes to
						// column 4. From column 4, it wraps to column 0 of the next row, or stops
						// on the last row.
						int lastColumn = columnCount - 2;
						if (Vsy2() && YsTi() != -1)
						{
							lastColumn--;
						}
						else if ((YsTi() == -1 && Vsy2()) & editing)
						{
							if (!KsTq())
							{
								lastColumn++;
							}
						}
						if (csTk() > lastColumn)
						{
							if (YsTi() >= rowCount - 1)
							{
								moved = false;
							}
							else
							{
								usT3(0);
								LsTg(YsTi() + 1);
							}
						}
						else
						{
							usT3(csTk() + 1);
						}
					}
					else if (csTk() > 0)
					{
						usT3(csTk() - 1);
					}
					else if (YsTi() > -1)
					{
						LsTg(YsTi() - 1);
						usT3((Vsy2() && YsTi() != -1) ? (columnCount - 2) : (columnCount - 1));
					}
					else
					{
						moved = false;
					}
					if (editing & moved)
					{
						fnN.xn3.TsF3<string>(rsTK(), GnV.JnP.ksFi, GsTE());
						usyT();
					}
				}
				// The event counts as handled if an edit was open or the cell changed.
				a.RvPa(editing | moved);
			}
			// The remaining keys apply only when no edit is open.
			if (IsActive)
			{
				return;
			}
			bool cellMode = Jsy8() && DNa.wNu.aTbz(AppRuntime.AppHost.Services.yCtE());
			ValueTypes.ValuePair<int, int> selection = default(ValueTypes.ValuePair<int, int>);
			if (cellMode)
			{
				selection = ys0n.Extent;
			}
			switch (a.evPk())
			{
			case Quaratia.Constants.AxKeys.Left:
			{
				int column = cellMode ? selection.Second : csTk();
				if (column <= 0)
				{
					return;
				}
				if (cellMode)
				{
					EsTC(selection.Second - 1);
				}
				else
				{
					usT3(csTk() - 1);
				}
				a.RvPa(true);
				return;
			}
			case Quaratia.Constants.AxKeys.Up:
			{
				int row = cellMode ? selection.First : YsTi();
				// Row -1 can be reached only when msyD() is true.
				if (row <= (msyD() ? -1 : 0))
				{
					return;
				}
				if (cellMode)
				{
					JsTD(selection.First - 1);
				}
				else
				{
					LsTg(YsTi() - 1);
				}
				a.RvPa(true);
				return;
			}
			case Quaratia.Constants.AxKeys.Right:
			{
				int column = cellMode ? selection.Second : csTk();
				if (column >= Wgh.zgc.Count(Columns) - 1)
				{
					return;
				}
				if (cellMode)
				{
					EsTC(selection.Second + 1);
				}
				else
				{
					usT3(csTk() + 1);
				}
				a.RvPa(true);
				return;
			}
			case Quaratia.Constants.AxKeys.Down:
			{
				int row = cellMode ? selection.First : YsTi();
				if (row >= Hsyk().GetItemCount() - 1)
				{
					return;
				}
				if (cellMode)
				{
					JsTD(selection.First + 1);
				}
				else
				{
					LsTg(YsTi() + 1);
				}
				a.RvPa(true);
				return;
			}
			default:
			{
				Quaratia.Constants.AxKeys keyCode = a.evPk();
				if (!IsEffectivelyActive())
				{
					return;
				}
				if (Lsvi.Contains(csTk()))
				{
					return;
				}
				// No modifiers, or Shift alone, are allowed.
				if (a.SvPg() != 0 && a.SvPg() != Quaratia.Constants.AxKeys.Shift)
				{
					return;
				}
				bool beginsEdit = (keyCode >= Quaratia.Constants.AxKeys.A && keyCode <= Quaratia.Constants.AxKeys.Z)
					|| a.ivPu() == Quaratia.Constants.AxKeys.Space
					|| a.ivPu() == Quaratia.Constants.AxKeys.Enter
					|| a.ivPu() == Quaratia.Constants.AxKeys.F2
					|| (keyCode >= Quaratia.Constants.AxKeys.D0 && keyCode <= Quaratia.Constants.AxKeys.D9)
					|| (keyCode >= Quaratia.Constants.AxKeys.NumPad0 && keyCode <= Quaratia.Constants.AxKeys.NumPad9)
					|| (keyCode >= Quaratia.Constants.AxKeys.OemSemicolon && keyCode <= Quaratia.Constants.AxKeys.Oemtilde)
					|| (keyCode >= Quaratia.Constants.AxKeys.OemOpenBrackets && keyCode <= Quaratia.Constants.AxKeys.OemQuotes);
				if (!beginsEdit)
				{
					return;
				}
				// For Enter the edit starts empty and the key is consumed. For other keys AsvW
				// stays set so that ssMv puts the typed character into the editor.
				fnN.xn3.TsF3<string>(rsTK(), GnV.JnP.ksFi, GsTE());
				PsT4(false);
				nsva = false;
				usyT();
				if (a.ivPu() == Quaratia.Constants.AxKeys.Enter)
				{
					a.RvPa(true);
				}
				else
				{
					AsvW = true;
				}
				return;
			}
			}
		}

		public void ssMv(UvM.vvi a)
		{
			if (!AsvW)
			{
				return;
			}
			// If no editor is found, the text is dropped but the flag is still cleared.
			tOu.ICachedVectorSource editor = csMs(rsTK());
			if (editor != null)
			{
				((JOT.cOG)editor).Text = a.Text;
			}
			AsvW = false;
			a.EvkP(true);
		}

		/// <summary>
		/// Searches depth first and returns the first GOm.vOw's FsOb() result. A GOm.vOw whose
		/// result is not an editor ends the search with null, and its children are not searched.
		/// </summary>
		private tOu.ICachedVectorSource csMs(GnV.JnP a)
		{
			GOm.vOw node = a as GOm.vOw;
			if (node != null)
			{
				return node.FsOb() as tOu.ICachedVectorSource;
			}
			foreach (GnV.JnP child in a.rs7e())
			{
				tOu.ICachedVectorSource found = csMs(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private void dsMm()
		{
			FsTv(nsva);
		}

		protected virtual void gC4b(object a, rvy.pvb b)
		{
			Ix7j.jx7C graphics = b.uvkq();
			gxqi.Qxqy bounds = Cs06.ClientRectangle;
			// Keeps the drawn width at least 1.0, even when the client area is zero or negative.
			bounds.Width = Math.Max(1.0, bounds.Width);
			Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
			if (!IsEffectivelyActive())
			{
				controlState |= Quaratia.Platform.ControlState.Disabled;
			}
			WvJ.yvk yvk = new WvJ.yvk();
			yvk.KvZt(bounds.MWMV(0));
			yvk.pvl6(Quaratia.Platform.ControlContext.Form);
			yvk.evlX(Quaratia.Platform.ControlSize.Regular);
			yvk.MvlN(Quaratia.Platform.ControlType.GridHeader);
			yvk.MvZB(false);
			yvk.State = controlState;
			yvk.Text = "";
			WvJ.yvk style = yvk;
			norratra.HtN.SvcO(graphics, style, false, false, false, 3.0);
		}

		public void SsMW(int a)
		{
			GnV.JnP row = Wgh.zgc.uT4I<GnV.JnP>(Hsyk(), a);
			Hsyk().RemoveItem(row);
			// The grid's minimum height shrinks by the removed row's minimum height plus the list
			// padding height.
			double value = MinimumHeight - row.MinimumHeight;
			global::Quaratia.RectD size = Hsyk().ListPadding;
			MinimumHeight = value - size.Height;
			row.Dispose();
			// When Wgh.zgc.PTqx reports true for ls0A, its last entry is removed, the view is
			// invalidated, and the entry is disposed.
			if (Wgh.zgc.PTqx<GnV.JnP>(ls0A))
			{
				GnV.JnP last = Wgh.zgc.Last<GnV.JnP>((IEnumerable<GnV.JnP>)ls0A);
				ls0A.cC2p(last);
				Ds0X.Invalidate(false, false);
				last.Dispose();
			}
		}
	}
}
