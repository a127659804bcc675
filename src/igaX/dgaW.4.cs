/*
 * Builds the table edits for inserting, deleting, duplicating and moving rows and columns,
 * replacing a column's values, linking a cell to a page or an image, and clearing the selection
 * with Back or Delete. Most edit methods create an operation, pass it to tg7S, attach two
 * callbacks through A1wG and h1wt, and then hand it to GgaS. Multi-step edits are gathered in an
 * M1mu composite built from VUKo, so their child operations reach GgaS as one unit. Insert and
 * remove operations register the same callback pair in swapped order, so the two kinds mirror each
 * other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using a1mv;
using B1dh;
using C18p;
using e1m3;
using Quaratia.Client.DiagramEditing.Helpers;
using G1mV;
using GNek;
using H1ms;
using hUXG;
using iygO;
using L1d7;
using M1dF;
using m1mQ;
using MV8j;
using R1me;
using RIkh;
using Prototype.Library.Core;
using s1mU;
using S18i;
using SOWk;
using u1my;
using v1Gq;
using v1mK;
using wgRC;
using XOFN;
using YUlT;

namespace igaX
{
	public partial class dgaW : TUXY<KUlH>
	{
		private M1mu Vg7I(int count, int index)
		{
			M1mu operation = new M1mu(VUKo);
			tg7S(operation);
			// Every X1mo gets the same index, and the composite is returned without going to GgaS,
			// so the caller decides when it runs.
			while (count-- > 0)
			{
				X1mo insertRow = new X1mo(tgDt(), index, tUu1(), false);
				insertRow.A1wG(gg7K);
				insertRow.h1wt(kg7k);
				operation.Add(insertRow);
			}
			return operation;
		}

		public void kg7y(bool openEditor)
		{
			if (!CO95())
			{
				return;
			}
			if (!TgDv())
			{
				return;
			}
			// pI7c is the bound of the row loops below, so the new row is placed at the index just
			// past the last row.
			wg7r(tgDt().pI7c());
			if (!openEditor)
			{
				return;
			}
			YOFg editor = HUuA();
			if (editor == null)
			{
				return;
			}
			// The editor value is set only when tUZL returns false for tUu1.
			if (tUZL(tUu1()))
			{
				return;
			}
			ControlExtensions.SetValue<string>(editor, YOFg.XObJ, AUuL());
			MUZD();
		}

		public void sg71()
		{
			if (CO95())
			{
				// GIk7 is the bound of the column loops, so the new column goes at the index just
				// past the last column.
				ag7O(tgDt().GIk7());
			}
		}

		private void DeleteRows(List<int> indices)
		{
			M1mu operation = new M1mu(VUKo);
			tg7S(operation);
			// Rows are removed from the highest index down, so lower indices still point at the
			// same rows. For example, with [2, 5], row 5 is removed first and row 2 is unaffected.
			foreach (int row in indices.OrderByDescending((int n) => n))
			{
				for (int column = 0; column < tgDt().GIk7(); column++)
				{
					// Each non-empty cell gets its own clearing child before the removal, so its
					// value change is recorded inside the composite.
					if (!string.IsNullOrEmpty(sUZt(row, column)))
					{
						E1dk clearCell = new E1dk(tgDt(), row, column, new RepeaterValues.CellValue(""), agkF(column), Egks(column), false);
						operation.Add(clearCell);
					}
				}
				b1mf removeRow = new b1mf(tgDt(), row, tUu1(), false);
				// These are the insert-row callbacks from Vg7I in swapped order.
				removeRow.A1wG(kg7k);
				removeRow.h1wt(gg7K);
				operation.Add(removeRow);
			}
			operation.A1wG(Vg7a);
			operation.h1wt(Vg7a);
			GgaS(operation);
			// The event is raised once for the whole list, after the composite has been passed to
			// GgaS.
			WgRf.Raise(this, new QuaratiaRP.Shapes.TooltipEventArgs<int>(indices));
		}

		private void Rg7U(int sourceIndex, int targetIndex, bool withSelection)
		{
			// A move without selection passes null instead of VUKo and sets W1dY to true. With
			// selection, W1dY is false.
			U1mn operation = new U1mn(tgDt(), withSelection ? VUKo : null, sourceIndex, targetIndex, tUu1());
			operation.W1dY(!withSelection);
			tg7S(operation);
			operation.A1wG(pg7P);
			operation.h1wt(zg75);
			GgaS(operation);
		}

		private void ag7O(int index)
		{
			R1mc operation = new R1mc(tgDt(), index, true);
			operation.W1dY(true);
			tg7S(operation);
			operation.A1wG(fg74);
			operation.h1wt(lg78);
			GgaS(operation);
		}

		private void tg7A(int count, int index)
		{
			Cg7q(count, index, Vg7a);
		}

		private void Xg7M(int count, int index)
		{
			Cg7q(count, index, Bg7L);
		}

		private void Cg7q(int count, int index, EventHandler onDone)
		{
			// A single column skips the composite and uses ag7O, which builds its R1mc with true
			// and sets W1dY. In that path the onDone callback is not attached.
			if (count == 1)
			{
				ag7O(index);
				return;
			}
			M1mu operation = Dg7F(count, index);
			operation.A1wG(onDone);
			operation.h1wt(Vg7a);
			GgaS(operation);
		}

		private void Bg7L(object sender, EventArgs e)
		{
			M1dL grid = sender as M1dL;
			if (!grid.GL5m())
			{
				return;
			}
			// This uses the Value of sL5t and xL5d without checking them, so it relies on GL5m
			// returning true first.
			ValueTypes.ValuePair<int, int> start = grid.sL5t().Value;
			int startColumn = start.Second;
			ValueTypes.ValuePair<int, int> end = grid.xL5d().Value;
			// The count spans both end columns inclusively. For example, columns 3 and 1 give |3 -
			// 1| + 1 = 3.
			int count = Math.Abs(startColumn - end.Second) + 1;
			og7D(grid, Quaratia.Platform.Direction.Right, count);
		}

		private M1mu Dg7F(int count, int index)
		{
			M1mu operation = new M1mu(VUKo);
			tg7S(operation);
			while (count-- > 0)
			{
				// Unlike Vg7I, the index increases, so the new columns are laid out one after
				// another starting at index.
				R1mc insertColumn = new R1mc(tgDt(), index++, false);
				insertColumn.A1wG(fg74);
				insertColumn.h1wt(lg78);
				operation.Add(insertColumn);
			}
			return operation;
		}

		private void DeleteColumns(List<int> indices)
		{
			// Removal children set W1dY only when a single column is deleted. With several
			// columns, the composite gets Vg7a as both callbacks instead.
			bool multiple = indices.Count > 1;
			M1mu operation = new M1mu(VUKo);
			tg7S(operation);
			foreach (int column in indices.OrderByDescending((int n) => n))
			{
				if (tgDt().AIkC(column).pIa3())
				{
					h1mY visibility = new h1mY(tgDt(), column, false);
					visibility.h1wt(yg7H);
					operation.Add(visibility);
				}
				// The loop starts at row -1, so the cell at row index -1 is also cleared when it
				// is non-empty.
				for (int row = -1; row < tgDt().pI7c(); row++)
				{
					if (!string.IsNullOrEmpty(sUZt(row, column)))
					{
						E1dk clearCell = new E1dk(tgDt(), row, column, new RepeaterValues.CellValue(""), agkF(column), Egks(column), false);
						operation.Add(clearCell);
					}
				}
				q1mI removeColumn = new q1mI(tgDt(), column, false);
				removeColumn.W1dY(!multiple);
				removeColumn.A1wG(lg78);
				removeColumn.h1wt(fg74);
				operation.Add(removeColumn);
			}
			if (multiple)
			{
				operation.A1wG(Vg7a);
				operation.h1wt(Vg7a);
			}
			GgaS(operation);
		}

		private void DuplicateColumns(List<int> indices, int insertAtIndex)
		{
			M1mu operation = new M1mu(VUKo);
			tg7S(operation);
			// Columns are visited in ascending order while insertAtIndex advances. For example,
			// [1, 3] at 5 puts the copy of column 1 at 5 and the copy of column 3 at 6.
			foreach (int column in indices.OrderBy((int n) => n))
			{
				R1mc insertColumn = new R1mc(tgDt(), insertAtIndex, false);
				insertColumn.A1wG(fg74);
				insertColumn.h1wt(lg78);
				operation.Add(insertColumn);
				for (int row = 0; row < tgDt().pI7c(); row++)
				{
					if (!string.IsNullOrEmpty(sUZt(row, column)))
					{
						// Cell values are copied with Copy(), and only the non-empty ones, so
						// empty cells in the new column get no child.
						E1dk copyCell = new E1dk(tgDt(), row, insertAtIndex, tgDt().II7T(row, column).Copy(), agkF(column), Egks(column), false);
						operation.Add(copyCell);
					}
				}
				insertAtIndex++;
			}
			operation.A1wG(Bg7L);
			operation.h1wt(Vg7a);
			GgaS(operation);
		}

		private void DuplicateRows(List<int> indices, int insertAtIndex)
		{
			M1mu operation = new M1mu(VUKo);
			tg7S(operation);
			// Rows are visited from the highest index down, and every copy targets the same
			// insertAtIndex.
			foreach (int row in indices.OrderByDescending((int n) => n))
			{
				X1mo insertRow = new X1mo(tgDt(), insertAtIndex, tUu1(), false);
				insertRow.A1wG(gg7K);
				insertRow.h1wt(kg7k);
				operation.Add(insertRow);
				for (int column = 0; column < tgDt().GIk7(); column++)
				{
					if (!string.IsNullOrEmpty(sUZt(row, column)))
					{
						E1dk copyCell = new E1dk(tgDt(), insertAtIndex, column, tgDt().II7T(row, column).Copy(), agkF(column), Egks(column), false);
						operation.Add(copyCell);
					}
				}
			}
			operation.A1wG(Ig7V);
			operation.h1wt(Vg7a);
			GgaS(operation);
		}

		private void lg7s(int sourceIndex, int targetIndex, bool withSelection)
		{
			x1m1 operation = new x1m1(tgDt(), withSelection ? VUKo : null, sourceIndex, targetIndex);
			operation.W1dY(!withSelection);
			tg7S(operation);
			operation.A1wG(zg7z);
			operation.h1wt(qgDx);
			GgaS(operation);
		}

		public void cg79(int column, AygU columnValues)
		{
			L1mF operation = new L1mF(tgDt(), column, columnValues, true);
			tg7S(operation);
			operation.A1wG(lg7T);
			operation.h1wt(yg7H);
			GgaS(operation);
		}

		private void yg7H(object sender, EventArgs e)
		{
			// The column object at the operation's column gets R1mH here, while lg7T applies V1mj,
			// so the two callbacks carry opposite values.
			L1mF operation = sender as L1mF;
			(qUKf.mOFa(operation.Column) as lgRD).RgR6(operation.R1mH());
		}

		private void lg7T(object sender, EventArgs e)
		{
			L1mF operation = sender as L1mF;
			(qUKf.mOFa(operation.Column) as lgRD).RgR6(operation.V1mj());
		}

		private void LinkToPage(int row, int column)
		{
			Guid currentPage = tgDt().II7T(row, column).GetPageId();
			TargetPicker dialog = new TargetPicker(Client.hLn7(), currentPage, false);
			if (dialog.cNUw() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			Guid selectedPage = dialog.SelectedId;
			// Picking Guid.Empty clears the cell through jgDr with an empty string instead of
			// creating a link.
			if (selectedPage != Guid.Empty)
			{
				CompositeEdit link = VgDg(selectedPage, row, column);
				GgaS(link);
			}
			else
			{
				CompositeEdit clear = jgDr("", row, column);
				GgaS(clear);
			}
		}

		private void Mg7j(int row, int column)
		{
			string fullPath = ReadWriteHelpers.ShowImageFileDialog(true);
			// A null path ends the method, and so does an image that fails to load. No edit is
			// created in either case.
			if (fullPath == null)
			{
				return;
			}
			CacheableImageSource? fileType = ReadWriteHelpers.LoadImage(fullPath, true, false, 0, true);
			if (!fileType.HasValue)
			{
				return;
			}
			// The stored name is the last segment after splitting the path on
			// DirectorySeparatorChar.
			string fileName = fullPath.Split(Path.DirectorySeparatorChar).Last();
			ValueTypes.ValuePair<CacheableImageSource, string> file = tgDt().SIkf(fileType.Value, fileName);
			CompositeEdit link = sgDc(WIkm.zI7q(file.First, file.Second), row, column, false, false, true);
			GgaS(link);
		}

		private void Ug7b(object sender, EventArgs e)
		{
			E1dk operation = sender as E1dk;
			IUuM(eUZw(operation.Row, operation.Column));
		}

		protected internal override void OL0r(p18b keyArgs)
		{
			if (!CO95())
			{
				return;
			}
			Quaratia.Constants.AxKeys key = keyArgs.l18X();
			// Only Back and Delete are handled here. Every other key goes to the base handler.
			if (key != Quaratia.Constants.AxKeys.Back && key != Quaratia.Constants.AxKeys.Delete)
			{
				base.OL0r(keyArgs);
				return;
			}
			// When zLXd returns true, the key is left unhandled, because J18n is never reached.
			if (zLXd())
			{
				return;
			}
			IEnumerable<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>> selection = VUKo.lMJX();
			bool flag = selection.Any(pi.epi.eps);
			// An operation is created only for a non-empty selection where no entry matches the
			// predicate. Even so, the key is marked handled whenever this point is reached.
			if (selection.Any() && !flag)
			{
				J1dm operation = new J1dm(tgDt(), VUKo, cUSV().ScrollLocation, true);
				tg7S(operation);
				operation.A1wG(yg7i);
				operation.h1wt(yg7i);
				GgaS(operation);
			}
			keyArgs.J18n(true);
		}

		private void yg7i(object sender, EventArgs e)
		{
			J1dm operation = sender as J1dm;
			// Nothing is restored when iL5i returns true.
			if (operation.iL5i())
			{
				return;
			}
			// QUXf is detached from the old VUKo before the operation's K1dS replaces it, and then
			// attached to the new one. This keeps the handler from staying on the old object.
			VUKo.BMJl(QUXf);
			VUKo = operation.K1dS();
			VUKo.fMJK(QUXf);
			cUSV().ScrollLocation = operation.ScrollLocation;
			UUZY();
			zLKp();
		}
	}
}
