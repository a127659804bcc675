/*
 * Text widget over a table cell, handed to the base as a text rectangle, that also stores a row
 * and column.
 */
using Quaratia.DocumentModel.Objects;

namespace bIc
{
	public class TableCellWidget : DIY.TextWidget
	{
		private int row;

		private int column;
		internal TableCellWidget(Quaratia.DocumentModel.Objects.TableCell cell) : base((Quaratia.DocumentModel.Objects.TextRectObject)cell)
		{
		}

		/// <summary>
		/// Position is not read from the cell; both values stay 0 until SetPosition is called.
		/// </summary>
		internal void SetPosition(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public int Row
		{
			get
			{
				return row;
			}
			private  set
			{
				row = value;
			}
		}

		public int Column
		{
			get
			{
				return column;
			}
			private  set
			{
				column = value;
			}
		}

	}
}
