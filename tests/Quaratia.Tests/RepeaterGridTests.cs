using System.Linq;
using YJa;
using Xunit;

namespace Quaratia.Tests
{
    // Repeaters and data sets: the data set's grid inserts, removes and moves rows and columns.
    public class RepeaterGridTests
    {
        private static Grid<string> Column(params string[] rows)
        {
            var grid = new Grid<string>(rows.Length, 1);
            for (int i = 0; i < rows.Length; i++)
            {
                grid[i, 0] = rows[i];
            }
            return grid;
        }

        [Fact]
        public void InsertedRowIsEmptyAndRemovedColumnTakesItsCells()
        {
            var grid = Column("a", "b");
            grid.InsertColumn(1);
            grid[1, 1] = "x";
            grid.InsertRow(1);

            Assert.Equal(new[] { "a", null, null, null, "b", "x" }, grid.ToArray());
            grid.RemoveColumn(0);
            Assert.Equal(new[] { null, null, "x" }, grid.ToArray());
        }

        [Fact]
        public void MovedRowsEndBeforeTheTargetInBothDirections()
        {
            var forward = Column("0", "1", "2", "3", "4");
            forward.MoveRows(1, 2, 4);
            Assert.Equal(new[] { "0", "3", "1", "2", "4" }, forward.ToArray());

            var back = Column("0", "1", "2", "3", "4");
            back.MoveRows(3, 1, 1);
            Assert.Equal(new[] { "0", "3", "1", "2", "4" }, back.ToArray());
        }
    }
}
