/*
 * Subclass of LUWj.GridLayoutPanel<YOFg> that can start empty or take column sizes first, then row
 * sizes.
 */
using System.Collections.Generic;
using iU02;
using XOFN;

namespace WUWq {
    public class GridDefinition: LUWj.GridLayoutPanel<YOFg> {
        public GridDefinition() {}

        public GridDefinition(IEnumerable<iU02.GridSize> columns, IEnumerable<iU02.GridSize> rows) {
            bUWD(columns);
            iUWR(rows);
        }
    }
}
