using System.Collections.Generic;
using Quaratia.Platform.Component.Commands;
using Xunit;
using CommandList = Quaratia.Platform.Component.Commands.List;

namespace Quaratia.Tests
{
    // Toolbar commands, drop-down value lists (line widths, sizes): the list shows labels and is selected by value,
    // a refilled list keeps each label with its value, and a list the user may type into offers its labels sorted
    // while a fixed list keeps its order.
    public class ToolbarValueListTests
    {
        [Fact]
        public void TheSelectionFollowsTheValueAndRefilledLabelsStayWithTheirValues()
        {
            var widths = new ListWithValuesCommandArgument(ListStyle.Combo, new[] { "thin", "medium", "bold" }, new object[] { 1, 3, 5 }, 0);
            Assert.Equal(new[] { "thin", "medium", "bold" }, widths.Items);
            Assert.Equal(new[] { "bold", "medium", "thin" }, widths.SortedItems);

            widths.SelectedIndex = 2;
            Assert.Equal(5, widths.Value);
            widths.Value = 3;
            Assert.Equal(1, widths.SelectedIndex);
            widths.Value = 4;
            Assert.Equal(-1, widths.SelectedIndex);

            widths.ItemInformation = new[] { new KeyValuePair<object, string>(8, "heavy"), new KeyValuePair<object, string>(2, "fine") };
            Assert.Equal(new[] { "heavy", "fine" }, widths.Items);
            widths.SelectedIndex = 1;
            Assert.Equal(2, widths.Value);

            var fixedOrder = new CommandList(ListStyle.List, new[] { "b", "a" }, 0, freeform: false);
            Assert.Equal(new[] { "b", "a" }, fixedOrder.SortedItems);
            fixedOrder.SelectedIndex = 1;
            Assert.Equal("a", fixedOrder.Value);
        }
    }
}
