/*
 * Builds a grid definition, either empty or from GridSize sequences for rows and columns.
 */
#nullable disable
using MC3;
using System.Collections.Generic;

namespace GridDefinitions
{
    public class GridDefinition : WCq<Qw3.kwG>
    {
        public GridDefinition()
        {

        }
        /// <summary>
        /// Runs the empty constructor first, then passes rows and then columns to inherited
        /// methods.
        /// </summary>
        public GridDefinition(IEnumerable<GridSizing.GridSize> rows, IEnumerable<GridSizing.GridSize> columns) : this()
        {
            qYrN(rows);
            CYrC(columns);
        }
    }
}
