/*
 * Restores a table from a saved state. The saved row heights and column widths are placed on the
 * table as forced sizes. Then, while normal state and centred content are forced, the table
 * resizes and applies the saved merges before the saved unmerges.
 */
using Quaratia.DocumentModel.Properties.Collections;
using System.Collections.Generic;

namespace Quaratia.DocumentModel.Objects {
	public partial class Table : DiagramObjectContainer {
		public partial class TableState : State<Table>, IState, X1tj.t1tT {
			public override void Apply() {
				// New lists are built so that later edits to the table's forced sizes do not reach
				// the state's own lists.
				this.item.__forceRowHeights = new List<double>(this.RowHeights);
				this.item.__forceColumnWidths = new List<double>(this.ColumnWidths);
				using(this.item.ForceCenterContentInNormalState())
				using(this.item.ForceShowNormalState())
				{
					this.item.ForceResize();
					this.item.DoBatchCellMerge(this.MergeCells, false, true);
					this.item.DoBatchCellUnmerge(this.UnmergeCells, true, true);
				}
			}

			public IState Copy() {
				return new TableState(this.item);
			}
		}
	}
}
