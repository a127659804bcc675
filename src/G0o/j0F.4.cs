/*
 * Applies selection styles to a grid whose rows live in the list control from Hsyk(), with column
 * header controls in Gs0U (and Bs0Y when fC43() holds) and row header controls in ls0A. It also
 * reads and writes cell text and attaches side items to cells. The current selection is ys0n, and
 * UsvG keeps a clone of the last painted selection. HsMH first repaints UsvG with empty styles,
 * then paints ys0n, then stores a fresh clone. While ksTF() is true, HsMH only records YsT9(true),
 * and lsM9 returns null instead of a new handle.
 */
using System;
using System.Collections.Generic;
using GnV;
using Jr9;
using Lg5;
using tvx;

namespace G0o
{
	public abstract partial class j0F<j0Y> : global::MelsaVan.Models.Grid.GridTrackSizeList where j0Y : Gnl.Unr, Q0N.D03
	{
		/// <summary>
		/// Returns null when ksTF() already holds; otherwise it sets zsTV(true), clears YsT9 and
		/// returns a handle whose action is Ysya.
		/// </summary>
		public System.IDisposable lsM9()
		{
			if (ksTF())
			{
				return null;
			}
			zsTV(true);
			YsT9(false);
			return new Disposables.DisposableAction(new Ogg(Ysya), null);
		}

		private static string zsTf()
		{
			return "";
		}

		/// <summary>
		/// The order matters: clearing UsvG before painting ys0n leaves cells that are in both
		/// selections with the new style, not an empty one.
		/// </summary>
		protected void HsMH()
		{
			if (ksTF())
			{
				YsT9(true);
				return;
			}
			asMF(UsvG, zsTf(), zsTf(), zsTf());
			asMF(ys0n, GC4h(), vC4y(), GC4x());
			UsvG = ys0n.Clone();
		}

		protected virtual bool aC4E()
		{
			return false;
		}

		/// <summary>
		/// Row -1 in the mask is the header row. brh1 holds column offsets with any selected cell,
		/// brh2 offsets with any unselected cell, and brh3 offsets whose header cell is selected
		/// when aC4E() holds.
		/// </summary>
		private void asMF(UxCo selection, string cellStyle, string partStyle, string fullStyle)
		{
			// When Vsy2() holds, the last column is left out of the width used for the mask
			// comparison.
			int n = Wgh.zgc.Count((object)Columns) - ((!Vsy2()) ? 0 : 1);
			brh<int> brh1 = new brh<int>(n);
			brh<int> brh2 = new brh<int>(n);
			brh<int> brh3 = new brh<int>(n);

			int startRow;
			int startColumn;
			int rowCount;
			int columnCount;

			bool[,] array = selection.GetMask(out startRow, out startColumn, out rowCount, out columnCount);
			bool wholeWidth = startColumn == 0 && columnCount == n;
			// allRows needs the mask to start at the header (-1) and span it plus every item. For
			// example, 5 items give rowCount 6.
			bool allRows = startRow == -1 && rowCount == Hsyk().GetItemCount() + 1;
			for (int i = 0; i < rowCount; i++)
			{
				// flag stays true only if every cell of the row is selected; flag2 records any
				// selected body cell.
				bool flag = true;
				bool flag2 = false;
				int row = i + startRow;
				bool isHeader = row == -1;
				JnP jnP = (!isHeader) ? Hsyk().InternalListBox.GetControl(row).GetControl(0) : null;
				for (int j = 0; j < columnCount; j++)
				{
					int col = j + startColumn;
					if (array[i, j])
					{
						brh1.Add(j);
						if (isHeader)
						{
							if (!aC4E())
							{
								ksM2(col, cellStyle, true);
							}
							else
							{
								brh3.Add(j);
							}
						}
						else
						{
							flag2 = true;
							JnP jnP2 = jnP.GetControl(col);
							jnP2.tCsB(cellStyle);
							jnP2.Invalidate(false, false);
						}
					}
					else
					{
						brh2.Add(j);
						flag = false;
					}
				}
				if (aC4E())
				{
					// For the header row, qsMV returns at once because the row is negative, so no
					// row header is styled there.
					if (flag & wholeWidth)
					{
						qsMV(row, fullStyle);
					}
					else if (flag2)
					{
						qsMV(row, partStyle);
					}
				}
			}
			if (!aC4E())
			{
				return;
			}
			// Precedence per column: the column is fully selected over all rows, then its header
			// cell is selected, then any cell is selected. The part style is not applied to the
			// Bs0Y twin.
			for (int j = 0; j < columnCount; j++)
			{
				int col2 = j + startColumn;
				if (allRows && !brh2.Contains(j))
				{
					ksM2(col2, fullStyle, true);
				}
				else if (brh3.Contains(j))
				{
					ksM2(col2, cellStyle, true);
				}
				else if (brh1.Contains(j))
				{
					ksM2(col2, partStyle, false);
				}
			}
		}

		private void qsMV(int number, string style)
		{
			if (number < 0)
			{
				return;
			}
			if (number < ls0A.GetControlCount())
			{
				JnP jnP = ls0A.GetControl(number);
				jnP.tCsB(style);
				jnP.Invalidate(false, false);
			}
		}

		private void ksM2(int number, string style, bool forColumn)
		{
			JnP jnP = Gs0U.GetControl(number);
			jnP.tCsB(style);
			jnP.Invalidate(false, false);
			if (fC43() && forColumn)
			{
				JnP jnP2 = Bs0Y.GetControl(number);
				jnP2.tCsB(style);
				jnP2.Invalidate(false, false);
			}
		}

		/// <summary>
		/// Returns null for any index out of range instead of throwing.
		/// </summary>
		public JnP msMf(int number, int index)
		{
			if (number == -1)
			{
				if (index >= 0 && index < Gs0U.GetControlCount())
				{
					return Gs0U.GetControl(index);
				}
				return null;
			}
			if (number < 0 || number >= Hsyk().GetItemCount())
			{
				return null;
			}
			JnP jnP = Wgh.zgc.uT4I<JnP>(Hsyk(), number);
			if (index >= 0 && index < jnP.GetControlCount())
			{
				return jnP.GetControl(index);
			}
			return null;
		}

		/// <summary>
		/// Returns an empty string when no control is found, when no label is found, or when isyH()
		/// holds and the text is italic. A cell that is not a j0Y must be a JnPProvider, otherwise
		/// the cast throws.
		/// </summary>
		public string UsM5(int number, int index)
		{
			JnP jnP = msMf(number, index);
			if (jnP == null)
			{
				return "";
			}
			j0Y textCell = jnP as j0Y;
			if (textCell != null)
			{
				if (isyH() && ((JnP)textCell).Font.Italic)
				{
					return "";
				}
				return ((JnP)textCell).Text;
			}
			Tto.JnPProvider container = (Tto.JnPProvider)(object)jnP;
			V0H.TextLabel textBox = container.GetControl(0) as V0H.TextLabel;
			if (textBox == null)
			{
				VnM.jni stack = container.GetControl(0) as VnM.jni;
				if (stack == null)
				{
					return "";
				}
				textBox = stack.GetControl(0) as V0H.TextLabel;
				if (textBox == null)
				{
					return "";
				}
			}
			if (isyH() && textBox.Font.Italic)
			{
				return "";
			}
			return textBox.Text;
		}

		public void vsMe(int number, int index, string value)
		{
			JnP jnP = msMf(number, index);
			if (jnP == null)
			{
				return;
			}
			j0Y textCell = jnP as j0Y;
			if (textCell != null)
			{
				((JnP)textCell).Text = value;
				return;
			}
			Tto.JnPProvider container = (Tto.JnPProvider)(object)jnP;
			// A leading GOm.vOw child moves the text holder to position 1.
			int position = (container.GetControl(0) is GOm.vOw) ? 1 : 0;
			V0H.TextLabel textBox = container.GetControl(position) as V0H.TextLabel;
			if (textBox == null)
			{
				VnM.jni stack = container.GetControl(position) as VnM.jni;
				if (stack != null)
				{
					textBox = stack.GetControl(0) as V0H.TextLabel;
				}
			}
			if (textBox != null)
			{
				textBox.Text = value;
			}
		}

		/// <summary>
		/// Valid rows are 0 to item count − 1. Valid columns exclude the trailing one when Vsy2()
		/// holds. An item is added only if the cell's last child is a stack holding exactly one
		/// control, or if it is not a stack, in which case it is wrapped in one.
		/// </summary>
		public void UsMc(int i1, int i2, JnP item)
		{
			int columnCount = Gs0U.GetControlCount();
			if (Vsy2())
			{
				columnCount--;
			}
			if (i1 < 0 || i2 < 0 || i1 >= Hsyk().GetItemCount() || i2 >= columnCount)
			{
				return;
			}
			JnP jnP = Wgh.zgc.uT4I<JnP>(Hsyk(), i1).GetControl(i2);
			JnP last = jnP.GetControl(jnP.GetControlCount() - 1);
			if (last is VnM.jni)
			{
				if (last.GetControlCount() != 1)
				{
					return;
				}
			}
			else
			{
				JnP content = last;
				VnM.jni stack = new VnM.jni(true, 0.0, true, (IEnumerable<JnP>)null);
				stack.Vertical = false;
				last = stack;
				// The content gives up the item's width so the pair keeps its size. For example,
				// 80 − 30 gives 50, and the result is clamped at 0.
				content.MinimumWidth = Math.Max(content.MinimumWidth - item.MinimumWidth, 0.0);
				last.AddControl(content, true);
				jnP.cC2p(content);
				jnP.AddControl(last, true);
			}
			item.MinimumHeight = last.MinimumHeight;
			last.AddControl(item, true);
		}

		/// <summary>
		/// Undoes UsMc for a cell whose first child is a stack. It returns the attached item, or
		/// null, and puts the content back with width equal to the cell width minus nsvT.Width when
		/// FsyE() holds.
		/// </summary>
		public JnP OsMN(int number, int index)
		{
			int columnCount = Gs0U.GetControlCount();
			if (Vsy2())
			{
				columnCount--;
			}
			if (number < 0 || index < 0 || number >= Hsyk().GetItemCount() || index >= columnCount)
			{
				return null;
			}
			JnP jnP = Wgh.zgc.uT4I<JnP>(Hsyk(), number).GetControl(index);
			VnM.jni stack = jnP.GetControl(0) as VnM.jni;
			if (stack == null)
			{
				return null;
			}
			JnP result = (stack.GetControlCount() > 1) ? stack.GetControl(1) : null;
			JnP content = stack.GetControl(0);
			jnP.cC2p(stack);
			double num = jnP.MinimumWidth;
			double num2 = (FsyE() ? nsvT.Width : 0.0);
			content.MinimumWidth = num - num2;
			jnP.AddControl(content, true);
			return result;
		}

		/// <summary>
		/// Same lookup as OsMN, but it leaves the cell unchanged.
		/// </summary>
		public JnP EsMS(int number, int index)
		{
			int num = Gs0U.GetControlCount();
			if (Vsy2())
			{
				num--;
			}
			if (number < 0 || index < 0 || number >= Hsyk().GetItemCount() || index >= num)
			{
				return null;
			}
			VnM.jni jni = Wgh.zgc.uT4I<JnP>(Hsyk(), number).GetControl(index).GetControl(0) as VnM.jni;
			if (jni == null || jni.GetControlCount() <= 1)
			{
				return null;
			}
			return jni.GetControl(1);
		}

		public bool[,] wsMn(out int startRow, out int startColumn, out int rowsCount, out int columnsCount)
		{
			return ys0n.GetMask(out startRow, out startColumn, out rowsCount, out columnsCount);
		}

		public List<int> JsMU()
		{
			return ys0n.SelectedColumns();
		}

		public List<int> CsMY()
		{
			return ys0n.SelectedRows();
		}

		/// <summary>
		/// Converts grid coordinates to mask offsets. For example, startRow −1 and number −1 read
		/// mask row 0.
		/// </summary>
		public bool XsM6(int number, int index)
		{
			int startRow;
			int startColumn;
			int rowsCount;
			int columnsCount;
			bool[,] selected = ys0n.GetMask(out startRow, out startColumn, out rowsCount, out columnsCount);
			if (number < startRow || number >= startRow + rowsCount)
			{
				return false;
			}
			if (index < startColumn || index >= startColumn + columnsCount)
			{
				return false;
			}
			return selected[number - startRow, index - startColumn];
		}

		public event EventHandler Bs0I
		{
			add { asvE.Add(value, true); }
			remove { asvE.Remove(value); }
		}

		public event EventHandler<k2n.VariableEventArgs<JnP>> js0C
		{
			add { osvI.Add(value, true); }
			remove { osvI.Remove(value); }
		}

		private void jsMr(EventArgs args)
		{
			asvE.Raise(this, args);
		}

		private void wsMp(k2n.VariableEventArgs<JnP> args)
		{
			osvI.Raise(this, args);
		}

		private void nsMX(object sender, EventArgs e)
		{
			jsMr(e);
		}

		/// <summary>
		/// Only acts when FsyE() holds.
		/// </summary>
		private void SsMA(object sender, evs e)
		{
			if (FsyE())
			{
				dsMm();
			}
		}

		private void nsMj(object sender, k2n.VariableEventArgs<JnP> e)
		{
			wsMp(e);
		}

		/// <summary>
		/// Must be paired with YsMz so the list and the grid both leave update mode.
		/// </summary>
		public void isML()
		{
			Hsyk().BeginUpdate();
			BeginUpdate(true);
		}

		public void YsMz()
		{
			Hsyk().EndUpdate();
			EndUpdate();
		}

		/// <summary>
		/// Reports true during an update even if the list is not focused.
		/// </summary>
		public bool WsTe()
		{
			if (IsUpdating())
			{
				return true;
			}
			return Hsyk().IsFocused;
		}

		public IEnumerable<VnM.jni> Items
		{
			get { return new bgo(-2) { min = this }; }
		}

		/// <summary>
		/// UsvG is replaced by an empty selection, so the next HsMH has no old styles to clear. The
		/// list, the row headers and xsMg are touched only when there are rows.
		/// </summary>
		public void esyw()
		{
			UsvG = new UxCo();
			ys0n.Clear();
			if (Hsyk().GetItemCount() != 0)
			{
				Hsyk().Clear();
				ls0A.ClearControls();
				xsMg();
			}
		}

		public int Tsyt()
		{
			return Hsyk().GetItemCount();
		}

		/// <summary>
		/// The cast assumes each row control is a VnM.jni.
		/// </summary>
		public VnM.jni msyh(int i)
		{
			return (VnM.jni)(object)Wgh.zgc.uT4I<JnP>(Hsyk(), i);
		}

		public int asyM(JnP b)
		{
			return Hsyk().InternalListBox.usBy(b);
		}

		public VnM.jni usTS()
		{
			return (VnM.jni)(object)Hsyk().SelectedItem;
		}

		public void osTn(VnM.jni b)
		{
			Hsyk().SelectedItem = b;
		}
	}
}
