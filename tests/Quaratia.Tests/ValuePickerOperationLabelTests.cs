using Quaratia.Client.Interaction;
using XTx;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's value picker (WidgetStyleComboBox.GetOperationName) labels each value source it offers through YTs.lhMw,
    // which switches on the kind counted from one over 23 kinds: every source the picker offers needs a label.
    public class ValuePickerOperationLabelTests
    {
        [Fact]
        public void EveryValueSourceThePickerOffersHasALabel()
        {
            var offered = new[]
            {
                ReadValueOperation.TextLiteral, ReadValueOperation.RichTextLiteral, ReadValueOperation.ValueOfVariable,
                ReadValueOperation.LengthOfVariable, ReadValueOperation.WidgetText, ReadValueOperation.SelectedOption,
                ReadValueOperation.CheckState, ReadValueOperation.ErrorState, ReadValueOperation.LengthOfObject,
                ReadValueOperation.PanelState, ReadValueOperation.WidgetVisibility, ReadValueOperation.Widget,
                ReadValueOperation.CheckDisabled, ReadValueOperation.BooleanLiteral, ReadValueOperation.OptionLiteral,
                ReadValueOperation.PanelDiagramLiteral, ReadValueOperation.DragCursor, ReadValueOperation.WidgetRectangle,
                ReadValueOperation.FocusedWidgetText, ReadValueOperation.KeyPressCombo, ReadValueOperation.AdaptiveViewList,
                ReadValueOperation.KeyPressed, ReadValueOperation.AdaptiveView
            };
            foreach (var operation in offered)
            {
                Assert.NotEqual("", operation.lhMw(false));
            }
            Assert.Equal("", ReadValueOperation.None.lhMw(false));
        }
    }
}
