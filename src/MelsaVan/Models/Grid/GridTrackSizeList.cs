/*
 * Holds grid track sizes; the second constructor passes the columns to nshJ, then the rows to
 * Oshq.
 */
namespace MelsaVan.Models.Grid;

using System.Collections.Generic;

public class GridTrackSizeList : e0V.k0l<GnV.JnP>
{
    public GridTrackSizeList()
    {
    }

    public GridTrackSizeList(IEnumerable<GridTrackSize> columns, IEnumerable<GridTrackSize> rows)
    {
        nshJ(columns);
        Oshq(rows);
    }
}
