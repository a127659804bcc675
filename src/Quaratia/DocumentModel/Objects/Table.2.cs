using System.Collections.Generic;
using System.Linq;

namespace Quaratia.DocumentModel.Objects {
	public partial class Table : DiagramObjectContainer {
		/// <summary>
		/// The row heights and column widths of a table, captured on creation (build C's callers
		/// hand it to edits as an OcY.acF and apply it on undo).
		/// </summary>
		public partial class TableState : MelsaVanLib.Edits.TargetState<Table> {
			private readonly List<double> rowHeights;
			private readonly List<double> columnWidths;

			public TableState(Table table) : base(table) {
				// Copies, so that later changes to the table do not alter this saved state.
				this.rowHeights = table.RowHeights.ToList();
				this.columnWidths = table.ColumnWidths.ToList();
			}

			public override void Apply() {
				for(int row = 0; row < this.rowHeights.Count; row++)
					this.Target.SetRowHeight(row, this.rowHeights[row]);
				for(int column = 0; column < this.columnWidths.Count; column++)
					this.Target.SetColumnWidth(column, this.columnWidths[column], true);
			}
		}
	}
}
