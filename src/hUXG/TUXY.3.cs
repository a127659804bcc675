/*
 * Keyboard handling and small helpers for a generic grid definition. OnRowKeyDown first handles
 * Tab and the combined Cancel, Back and Shift key value, which move the current cell forward or
 * back after checking any open edit with YUK6. It then handles arrow keys, which move the current
 * cell, or the selection when multi-select is on and Shift is held. Last, it lets certain keys
 * start an edit and sets JUKP, so that nUXR passes the next typed text to the editor that
 * FindEditor locates. ULlU paints the header, and EUX5 removes a row and adjusts the stored
 * offset.
 */
using System;
using System.Collections.Generic;

namespace hUXG
{
	public abstract partial class TUXY<kUX3> : WUWq.GridDefinition where kUX3 : YOL6.TOLR, qUXb.EUXj {
		/// <summary>
		/// Event handler for row key presses
		/// </summary>
		private void OnRowKeyDown(S18i.p18b args)
		{
			if (args.L18v())
			{
				return;
			}
			if (HUuA() == null)
			{
				return;
			}
			if (args.Q18m() == Quaratia.Constants.AxKeys.Tab || args.Q18m() == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.Back | Quaratia.Constants.AxKeys.Shift))
			{
				XOFN.YOFg row = HUuA();
				// Captured before RUux and Focus run, so the move logic below still sees whether
				// an edit was open when the key arrived.
				bool editing = zLXd();
				if (zLXd())
				{
					if (!(row is nUd5.yUdP))
					{
						// If the row's first child is a yUdP, that child is searched instead;
						// otherwise row is unchanged.
						XOFN.YOFg cell = eVaz.mVap.yV7Q<XOFN.YOFg>(row.mOsB()) ? row.mOFa(0) as nUd5.yUdP : null;
						if (cell != null)
						{
							row = cell;
						}
					}
					xU7g.jU7r editor = (xU7g.jU7r)(object)((MU4H.IU49)(object)row.mOFa(row.SOFl() - 1)).vU4o();
					if (((oU7I.AU7V)editor).Text == global::Prototype.Library.Core.ControlExtensions.GetValue<string>(row, XOFN.YOFg.XObJ))
					{
						RUux(true);
					}
					// A false result from YUK6 leaves the cell and the event untouched.
					if (YUK6 != null && !YUK6.Invoke(((oU7I.AU7V)editor).Text))
					{
						return;
					}
					cUSV().Focus();
				}
				if (row.SOFl() != 0)
				{
					XOFN.YOFg first = row.mOFa(0);
					row.ALWB(first);
					row.vOFS(first, true);
				}
				bool moved = true;
				int columnCount = eVaz.mVap.Count((object)Columns);
				int rowCount = cUSV().gU6K();
				if (args.Q18m() == Quaratia.Constants.AxKeys.Tab)
				{
					// With 5 columns, lastColumn is 3, so Tab advances until column 4. It becomes
					// 2 when aUSG() holds and HUuV() is not -1, and 4 in the stated editing case
					// at HUuV() of -1.
					int lastColumn = columnCount - 2;
					if (aUSG() && HUuV() != -1)
					{
						lastColumn = lastColumn - 1;
					}
					else if (HUuV() == -1 && aUSG() && editing && !TUSz())
					{
						lastColumn = lastColumn + 1;
					}
					if (tUu1() <= lastColumn)
					{
						kUuU(tUu1() + 1);
					}
					else if (HUuV() < rowCount - 1)
					{
						kUuU(0);
						WUuI(HUuV() + 1);
					}
					else
					{
						moved = false;
					}
				}
				else if (tUu1() > 0)
				{
					kUuU(tUu1() - 1);
				}
				else if (HUuV() > -1)
				{
					WUuI(HUuV() - 1);
					// The backward key at column 0 goes to the previous row's last column, which
					// is one lower when aUSG() holds and the new row is not -1.
					kUuU(aUSG() && HUuV() != -1 ? columnCount - 2 : columnCount - 1);
				}
				else
				{
					moved = false;
				}
				// This runs after the move, so HUuA() is read again.
				if (editing && moved)
				{
					global::Prototype.Library.Core.ControlExtensions.SetValue<string>(HUuA(), XOFN.YOFg.XObJ, AUuL());
					MUZD();
				}
				// When not editing and no move happened, the event stays unhandled and passes on.
				args.J18n(editing || moved);
			}
			// While an edit is open, all other keys are left to the editor.
			if (zLXd())
			{
				return;
			}
			bool multiSelect = DUSj() && global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(B12G.C123.O127().UL2D());
			ValueTypes.ValuePair<int, int> selection = default(ValueTypes.ValuePair<int, int>);
			if (multiSelect)
			{
				// Below, First is used as the row and Second as the column.
				selection = VUKo.HMJn();
			}
			switch (args.l18X())
			{
				case Quaratia.Constants.AxKeys.Left:
				{
					int column = multiSelect ? selection.Second : tUu1();
					if (column <= 0)
					{
						return;
					}
					if (multiSelect)
					{
						uUuH(selection.Second - 1);
					}
					else
					{
						kUuU(tUu1() - 1);
					}
					args.J18n(true);
					return;
				}
				case Quaratia.Constants.AxKeys.Up:
				{
					int rowIndex = multiSelect ? selection.First : HUuV();
					// The lowest reachable row is -1 when LUS9() is true, else 0.
					if (rowIndex <= (LUS9() ? -1 : 0))
					{
						return;
					}
					if (multiSelect)
					{
						zUuj(selection.First - 1);
					}
					else
					{
						WUuI(HUuV() - 1);
					}
					args.J18n(true);
					return;
				}
				case Quaratia.Constants.AxKeys.Right:
				{
					int column = multiSelect ? selection.Second : tUu1();
					if (column >= eVaz.mVap.Count((object)Columns) - 1)
					{
						return;
					}
					if (multiSelect)
					{
						uUuH(selection.Second + 1);
					}
					else
					{
						kUuU(tUu1() + 1);
					}
					args.J18n(true);
					return;
				}
				case Quaratia.Constants.AxKeys.Down:
				{
					int rowIndex = multiSelect ? selection.First : HUuV();
					if (rowIndex >= cUSV().gU6K() - 1)
					{
						return;
					}
					if (multiSelect)
					{
						zUuj(selection.First + 1);
					}
					else
					{
						WUuI(HUuV() + 1);
					}
					args.J18n(true);
					return;
				}
			}
			int keyCode = (int)args.l18X();
			// An edit starts only if CO95() holds, the column is not in YUlN, and the modifier is
			// None or Shift alone.
			if (!CO95())
			{
				return;
			}
			if (YUlN.Contains(tUu1()))
			{
				return;
			}
			if (args.e180() != Quaratia.Constants.AxKeys.None && args.e180() != Quaratia.Constants.AxKeys.Shift)
			{
				return;
			}
			// Any key outside these code ranges and keys leaves the event unhandled.
			bool startsEdit = (keyCode >= 44 && keyCode <= 69)
				|| args.Q18m() == Quaratia.Constants.AxKeys.Space
				|| args.Q18m() == Quaratia.Constants.AxKeys.Enter
				|| args.Q18m() == Quaratia.Constants.AxKeys.F2
				|| (keyCode >= 34 && keyCode <= 43)
				|| (keyCode >= 74 && keyCode <= 83)
				|| (keyCode >= 140 && keyCode <= 146)
				|| (keyCode >= 149 && keyCode <= 152);
			if (!startsEdit)
			{
				return;
			}
			global::Prototype.Library.Core.ControlExtensions.SetValue<string>(HUuA(), XOFN.YOFg.XObJ, AUuL());
			RUux(false);
			jUlg = false;
			MUZD();
			// Enter only opens the editor and consumes the key. Other keys set JUKP so the
			// character they produce reaches the editor through nUXR.
			if (args.Q18m() == Quaratia.Constants.AxKeys.Enter)
			{
				args.J18n(true);
				return;
			}
			JUKP = true;
		}

		/// <summary>
		/// Passes typed text to the cell editor once an edit was started by a key press
		/// </summary>
		public void nUXR(j1J6.r1JR args)
		{
			// This acts once per started edit; the event is marked handled even when no editor is
			// found.
			if (!JUKP)
			{
				return;
			}
			xU7g.jU7r editor = FindEditor(HUuA());
			if (editor != null)
			{
				((oU7I.AU7V)editor).Text = args.Text;
			}
			JUKP = false;
			args.I1J4(true);
		}

		/// <summary>
		/// Recursive search for the cell editor
		/// </summary>
		private xU7g.jU7r FindEditor(XOFN.YOFg element)
		{
			// This is a depth-first search. The first IU49 found ends its branch, so its children
			// are never searched even when its vU4o() is not a jU7r.
			MU4H.IU49 host = (object)element as MU4H.IU49;
			if (host != null)
			{
				return (object)host.vU4o() as xU7g.jU7r;
			}
			foreach (XOFN.YOFg child in element.mOsB())
			{
				xU7g.jU7r editor = FindEditor(child);
				if (editor != null)
				{
					return editor;
				}
			}
			return null;
		}

		/// <summary>
		/// Passes the current jUlg flag to xUSC.
		/// </summary>
		private void RefreshEditState()
		{
			xUSC(jUlg);
		}

		/// <summary>
		/// Paints the header background
		/// </summary>
		protected virtual void ULlU(object sender, f1JK.i1Ju e)
		{
			xAkU.PAk1 a1Jl = e.a1Jl();
			global::Geometry.Rect bounds = wUKv.wO9U();
			// A zero or negative width becomes 1.0 before drawing.
			bounds.Width = System.Math.Max(1.0, bounds.Width);
			Quaratia.Platform.ControlState controlState = Quaratia.Platform.ControlState.Normal;
			if (!CO95())
			{
				controlState |= Quaratia.Platform.ControlState.Disabled;
			}
			AUV7.yUVk renderContext = new AUV7.yUVk();
			renderContext.CUIN(bounds.lA5l(0));
			renderContext.sUV4(Quaratia.Platform.ControlContext.Form);
			renderContext.UUV2(Quaratia.Platform.ControlSize.Regular);
			renderContext.oUVC(Quaratia.Platform.ControlType.GridHeader);
			renderContext.FUIq(false);
			renderContext.State = controlState;
			renderContext.Text = "";
			gUig.yUir.cUBF(a1Jl, renderContext, false, false, false, 3d);
		}

		/// <summary>
		/// Removes the row at the given index
		/// </summary>
		public void EUX5(int index)
		{
			XOFN.YOFg yOFg = eVaz.mVap.yVRs<XOFN.YOFg>(cUSV(), index);
			cUSV().RemoveItem(yOFg);
			// Example: yO9v() 500, row 120 and remaining height 300 give EO9n(80).
			double offset = yO9v() - yOFg.yO9v();
			BAW8.BoundingBox bounds = cUSV().qUPw();
			EO9n(offset - bounds.Height);
			yOFg.Dispose();
			// When tUKW is not empty, its last element is removed, COF6 is called and that element
			// is disposed.
			if (!eVaz.mVap.yV7Q<XOFN.YOFg>(tUKW))
			{
				return;
			}
			XOFN.YOFg yOFg2 = eVaz.mVap.Last<XOFN.YOFg>((IEnumerable<XOFN.YOFg>)tUKW);
			tUKW.ALWB(yOFg2);
			OUK0.COF6(false, false);
			yOFg2.Dispose();
		}
	}
}
