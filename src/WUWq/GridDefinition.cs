using System.Collections.Generic;
using iU02;
using XOFN;

namespace WUWq {
    public class GridDefinition: LUWj.GridLayoutPanel<YOFg> {
        public GridDefinition() {}

        /// <summary>
        /// Columns are passed to bUWD before rows are passed to iUWR.
        /// </summary>
        public GridDefinition(IEnumerable<GridSize> columns, IEnumerable<GridSize> rows) {
            bUWD(columns);
            iUWR(rows);
        }
    }
}
