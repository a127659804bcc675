/*
 * Keeps a grid's row and column commands in step with the current selection, and turns clicks on
 * those commands into insert, delete, move and duplicate calls. UpdateSelectionCommands reads the
 * selected rows and columns from VUKo, shows or hides each command group, enables each command
 * through oMvq by way of the Can* checks, and rebuilds the command captions. Each click handler
 * reads the selection from VUKo again and turns it into an index and a count. Row insertion runs
 * from InsertRowsAbove or InsertRowsBelow through InsertRows, which picks a single-row or
 * multi-row executor and hands it to GgaS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
namespace igaX
{
	public partial class dgaW : hUXG.TUXY<YUlT.KUlH>
	{
		private void UpdateSelectionCommands()
		{
			// Editing is allowed only when Client.BLeT() and CO95() both return true; every enable
			// flag below is combined with this value.
			bool canEdit;
			if (Client.BLeT())
			{
				canEdit = CO95();
			}
			else
			{
				canEdit = false;
			}
			bgR9.oMvq(canEdit);
			BgRH.oMvq(canEdit);
			// A selection made of more than one range hides both the row and the column commands,
			// because the Min/Max bounds below only describe a single block.
			bool isMultiRange = VUKo.lMJX().Count() > 1;
			List<int> rows = VUKo.DMJQ();
			int rowCount = rows.Count;
			int topRow = rows.Min();
			int bottomRow = rows.Max();
			// A top row of -1 also hides the row commands. Columns have no such check and are
			// hidden only for multi-range selections.
			if (topRow == -1 || isMultiRange)
			{
				SetRowCommandsVisible(false);
			}
			else
			{
				SetRowCommandsVisible(true);
				// The two insert-above commands share one flag. CanInsertRowsAbove also requires
				// TgDv(), which the insert-below check does not.
				bool enableInsertAbove = canEdit && CanInsertRowsAbove(rowCount, topRow, bottomRow);
				dgRj.oMvq(enableInsertAbove);
				BgRT.oMvq(enableInsertAbove);
				lgRb.oMvq(canEdit && CanInsertRowsBelow(rows, topRow, bottomRow));
				HgRi.oMvq(canEdit && CanMoveRowsUp(rows, topRow, bottomRow));
				ngRB.oMvq(canEdit && CanMoveRowsDown(rows, topRow, bottomRow));
				xgRY.oMvq(canEdit);
				string rowCountValue;
				// The count text gets a number prefix only for more than one row. For example,
				// three rows give 3 followed by the fetched suffix, while one row uses a separate
				// fetched string.
				if (rowCount > 1)
				{
					rowCountValue = rowCount + lLQ0.ELQe.ULf1(117168);
				}
				else
				{
					rowCountValue = lLQ0.ELQe.ULf1(117158);
				}
				// A null from ULf1 becomes an empty string so the caption concatenations below
				// always receive text.
				if (rowCountValue == null)
				{
					rowCountValue = "";
				}
				string rowString;
				if (rowCount > 1)
				{
					rowString = lLQ0.ELQe.ULf1(117182);
				}
				else
				{
					rowString = lLQ0.ELQe.ULf1(117158);
				}
				// Each caption is built from fetched pieces around the count text or the row word,
				// and the result passes through AIVB.sIVi.UIVh before it is assigned.
				SgRc.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117194) + rowCountValue + lLQ0.ELQe.ULf1(117212));
				QgRV.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117194) + rowCountValue + lLQ0.ELQe.ULf1(117228));
				ogRy.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117244) + rowString + lLQ0.ELQe.ULf1(117258));
				wgR1.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117244) + rowString + lLQ0.ELQe.ULf1(117268));
				VgRI.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117282) + rowString);
				OgRU.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117300) + rowString);
			}
			List<int> columns = VUKo.fMJo();
			int columnCount = columns.Count;
			int leftColumn = columns.Min();
			int rightColumn = columns.Max();
			if (isMultiRange)
			{
				SetColumnCommandsVisible(false);
				return;
			}
			SetColumnCommandsVisible(true);
			// These three column commands depend only on canEdit. The commands after them also
			// need their bounds check to pass.
			BgRm.oMvq(canEdit);
			lgRG.oMvq(canEdit);
			YgR3.oMvq(canEdit);
			QgRE.oMvq(canEdit && CanInsertColumns(columns, leftColumn, rightColumn));
			xgRw.oMvq(canEdit && CanMoveColumnsLeft(columns, leftColumn, rightColumn));
			XgRt.oMvq(canEdit && CanMoveColumnsRight(columns, leftColumn, rightColumn));
			bgRd.oMvq(canEdit && CanApplyToSingleColumn(columns));
			string columnCountValue;
			if (columnCount > 1)
			{
				columnCountValue = columnCount + lLQ0.ELQe.ULf1(117340);
			}
			else
			{
				columnCountValue = lLQ0.ELQe.ULf1(117324);
			}
			if (columnCountValue == null)
			{
				columnCountValue = "";
			}
			string columnString;
			if (columnCount > 1)
			{
				columnString = lLQ0.ELQe.ULf1(117360);
			}
			else
			{
				columnString = lLQ0.ELQe.ULf1(117324);
			}
			wgRO.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117194) + columnCountValue + lLQ0.ELQe.ULf1(117378));
			mgRA.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117194) + columnCountValue + lLQ0.ELQe.ULf1(117392));
			ugRq.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117244) + columnString + lLQ0.ELQe.ULf1(117378));
			lgRL.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117244) + columnString + lLQ0.ELQe.ULf1(117392));
			HgRM.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117282) + columnString);
			bgRs.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(117300) + columnString);
		}
		/// <summary>
		/// Sets the same visibility on the seven column command controls whose enabled state
		/// UpdateSelectionCommands manages.
		/// </summary>
		private void SetColumnCommandsVisible(bool enabled)
		{
			BgRm.Visible = enabled;
			bgRd.Visible = enabled;
			XgRt.Visible = enabled;
			xgRw.Visible = enabled;
			QgRE.Visible = enabled;
			lgRG.Visible = enabled;
			YgR3.Visible = enabled;
		}
		/// <summary>
		/// Sets the same visibility on the six row command controls whose enabled state
		/// UpdateSelectionCommands manages.
		/// </summary>
		private void SetRowCommandsVisible(bool enabled)
		{
			xgRY.Visible = enabled;
			ngRB.Visible = enabled;
			HgRi.Visible = enabled;
			lgRb.Visible = enabled;
			dgRj.Visible = enabled;
			BgRT.Visible = enabled;
		}
		private void OnCellActionClick(object sender, EventArgs e)
		{
			ValueTypes.ValuePair<int, int> selection = GUZi(bgCH());
			Mg7j(selection.First, selection.Second);
		}
		private void OnLinkToPageClick(object sender, EventArgs e)
		{
			ValueTypes.ValuePair<int, int> selection = GUZi(bgCH());
			LinkToPage(selection.First, selection.Second);
		}
		private void OnInsertRowsAboveClick(object sender, EventArgs e)
		{
			List<int> rows = VUKo.DMJQ();
			InsertRowsAbove(rows.Count, rows.Min());
		}
		private void OnInsertRowsBelowClick(object sender, EventArgs e)
		{
			List<int> rows = VUKo.DMJQ();
			// Rows are inserted after the lowest selected row. For example, selected rows 2 to 4
			// give index 5 and a count of 3.
			InsertRowsBelow(rows.Count, rows.Max() + 1);
		}
		private void OnDeleteRowsClick(object sender, EventArgs e)
		{
			DeleteRows(VUKo.DMJQ());
		}
		private void OnMoveRowsUpClick(object sender, EventArgs e)
		{
			List<int> rows = VUKo.DMJQ();
			// A single row goes to Rg7U as its own index and the index above, with false. A block
			// goes as the row above the block and the block's bottom row, with true. For example,
			// rows 3 to 5 give Rg7U(2, 5, true).
			if (rows.Count <= 1)
			{
				int firstRow = rows[0];
				Rg7U(firstRow, firstRow - 1, false);
			}
			else
			{
				Rg7U(rows.Min() - 1, rows.Max(), true);
			}
		}
		private void OnMoveRowsDownClick(object sender, EventArgs e)
		{
			List<int> rows = VUKo.DMJQ();
			if (rows.Count <= 1)
			{
				int firstRow = rows[0];
				Rg7U(firstRow, firstRow + 1, false);
			}
			else
			{
				// Mirrors the upward case: rows 3 to 5 give Rg7U(6, 3, true).
				Rg7U(rows.Max() + 1, rows.Min(), true);
			}
		}
		private void OnInsertColumnsLeftClick(object sender, EventArgs e)
		{
			List<int> columns = VUKo.fMJo();
			tg7A(columns.Count, columns.Min());
		}
		private void OnInsertColumnsRightClick(object sender, EventArgs e)
		{
			List<int> columns = VUKo.fMJo();
			Xg7M(columns.Count, columns.Max() + 1);
		}
		private void OnDeleteColumnsClick(object sender, EventArgs e)
		{
			DeleteColumns(VUKo.fMJo());
		}
		private void OnMoveColumnsLeftClick(object sender, EventArgs e)
		{
			List<int> columns = VUKo.fMJo();
			// Uses the same single-or-block argument pattern as the row moves, passed to lg7s.
			if (columns.Count <= 1)
			{
				int firstColumn = columns[0];
				lg7s(firstColumn, firstColumn - 1, false);
			}
			else
			{
				lg7s(columns.Min() - 1, columns.Max(), true);
			}
		}
		private void OnMoveColumnsRightClick(object sender, EventArgs e)
		{
			List<int> columns = VUKo.fMJo();
			if (columns.Count <= 1)
			{
				int firstColumn = columns[0];
				lg7s(firstColumn, firstColumn + 1, false);
			}
			else
			{
				lg7s(columns.Max() + 1, columns.Min(), true);
			}
		}
		private void OnTableElementClick(object sender, EventArgs e)
		{
			// When HUuA() differs from bgCH(), the IUuM and RUZb calls run inside the mUZB batch,
			// which is disposed once both calls have been made.
			if (HUuA() != bgCH())
			{
				using (var elementsUpdateBatch = mUZB())
				{
					IUuM(bgCH());
					RUZb(new ValueTypes.ValuePair<int, int>(cUS2(), tUu1()));
				}
			}
			// SetValue and MUZD run on every click, whether or not the batch above ran.
			global::Prototype.Library.Core.ControlExtensions.SetValue(bgCH(), XOFN.YOFg.XObJ, bgCH().Text);
			MUZD();
		}
		private void OnDuplicateColumnsClick(object sender, EventArgs e)
		{
			List<int> selectedColumns = VUKo.fMJo();
			DuplicateColumns(selectedColumns, selectedColumns.Max() + 1);
		}
		private void OnDuplicateRowsClick(object sender, EventArgs e)
		{
			List<int> selectedRows = VUKo.DMJQ();
			DuplicateRows(selectedRows, selectedRows.Max() + 1);
		}
		private bool CanInsertRowsAbove(int rowCount, int topRow, int bottomRow)
		{
			bool notAllowed;
			if (TgDv())
			{
				notAllowed = rowCount <= 0;
			}
			else
			{
				notAllowed = true;
			}
			if (notAllowed)
			{
				return false;
			}
			if (topRow < 0)
			{
				return false;
			}
			// Insertion is refused when there are no rows, when TgDv() is false, when the top row
			// is negative, or when the bottom row is not below the pI7c() limit.
			return bottomRow < tgDt().pI7c();
		}
		private bool CanInsertRowsBelow(List<int> rows, int topRow, int bottomRow)
		{
			int maxRows = tgDt().pI7c();
			if (rows.Count > 0 && topRow >= 0)
			{
				return bottomRow < maxRows;
			}
			return false;
		}
		private bool CanMoveRowsUp(List<int> rows, int topRow, int bottomRow)
		{
			int maxRows = tgDt().pI7c();
			// Moving up needs a top row above 0 and fewer selected rows than the pI7c() limit.
			if (rows.Count > 0 && rows.Count < maxRows && topRow > 0)
			{
				return bottomRow < maxRows;
			}
			return false;
		}
		private bool CanMoveRowsDown(List<int> rows, int topRow, int bottomRow)
		{
			int maxRows = tgDt().pI7c();
			if (rows.Count > 0 && rows.Count < maxRows && topRow >= 0)
			{
				// The bottom row must sit below the last index. For example, with a limit of 10, a
				// block ending at row 9 cannot move down.
				return bottomRow < (maxRows - 1);
			}
			return false;
		}
		private bool CanInsertColumns(List<int> columns, int left, int right)
		{
			int maxColumns = tgDt().GIk7();
			// Column checks use GIk7() as the limit, in the same way the row checks use pI7c().
			if (columns.Count > 0 && columns.Count < maxColumns && left >= 0)
			{
				return right < maxColumns;
			}
			return false;
		}
		private bool CanMoveColumnsLeft(List<int> columns, int left, int right)
		{
			int maxColumns = tgDt().GIk7();
			if (columns.Count > 0 && columns.Count < maxColumns && left > 0)
			{
				return right < maxColumns;
			}
			return false;
		}
		private bool CanMoveColumnsRight(List<int> columns, int left, int right)
		{
			int maxColumns = tgDt().GIk7();
			if (columns.Count > 0 && columns.Count < maxColumns && left >= 0)
			{
				// For example, with 8 columns, a block ending at column 7 cannot move right.
				return right < (maxColumns - 1);
			}
			return false;
		}
		private bool CanApplyToSingleColumn(List<int> columns)
		{
			if (columns.Count != 1)
			{
				return false;
			}
			// Enabled only for exactly one selected column while bgCH() is an hga3.KgaY.
			return bgCH() is hga3.KgaY;
		}
		private void InsertSingleRow(int rowIndex)
		{
			if (!TgDv())
			{
				return;
			}
			// The executor is built from tgDt(), the target row, tUu1() and true, and gets
			// W1dY(true) and tg7S before the gg7K and kg7k handlers are attached and it is passed
			// to GgaS.
			m1mQ.X1mo executor = new m1mQ.X1mo(tgDt(), rowIndex, tUu1(), true);
			executor.W1dY(true);
			tg7S(executor);
			executor.A1wG(new EventHandler(gg7K));
			executor.h1wt(new EventHandler(kg7k));
			GgaS(executor);
		}
		private void InsertRowsAbove(int rowCount, int topRow)
		{
			InsertRows(rowCount, topRow, new EventHandler(Vg7a));
		}
		private void InsertRowsBelow(int rowCount, int bottomRow)
		{
			InsertRows(rowCount, bottomRow, new EventHandler(OnRowsInsertedBelow));
		}
		private void InsertRows(int countToAdd, int index, EventHandler appliedEventForUndo)
		{
			if (!TgDv())
			{
				return;
			}
			// A count of 1 goes through InsertSingleRow, which attaches its own handlers. The
			// handler passed in here is used only for multi-row inserts.
			if (countToAdd == 1)
			{
				InsertSingleRow(index);
				return;
			}
			v1mK.M1mu executor = Vg7I(countToAdd, index);
			// The handler passed in is attached through A1wG, and Vg7a through h1wt. For inserts
			// above, Vg7a is therefore attached through both calls.
			executor.A1wG(appliedEventForUndo);
			executor.h1wt(new EventHandler(Vg7a));
			GgaS(executor);
		}
		private void OnRowsInsertedBelow(object sender, EventArgs e)
		{
			M1dF.M1dL cellElement = sender as M1dF.M1dL;
			if (cellElement.GL5m())
			{
				int firstRow = cellElement.sL5t().Value.First;
				int lastRow = cellElement.xL5d().Value.First;
				// The number of rows added comes from the First values of the two positions the
				// element reports. For example, 4 and 6 give |4 - 6| + 1 = 3, which is passed to
				// og7D with Direction.Down.
				int numRowsAdded = Math.Abs(firstRow - lastRow) + 1;
				og7D(cellElement, Direction.Down, numRowsAdded);
			}
		}
	}
}
