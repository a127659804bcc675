using Quaratia.AxDM.StyleInternal;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using Xunit;

namespace Quaratia.Tests
{
    // Widget styles, interaction styles: a widget is offered a style of its own for an interaction state (mouse over,
    // mouse down, selected, disabled, focused, hint, error) only where its capabilities allow that state; the base
    // style is always there, a combined state is not offered on its own, and the state styles show at all only for
    // a widget that has one of them.
    public class InteractionStyleStatesTests
    {
        [Fact]
        public void AStateStyleIsOfferedOnlyWhereTheWidgetsCapabilitiesAllowIt()
        {
            Capabilities button = Capabilities.Fill | Capabilities.MouseOver | Capabilities.MouseDown | Capabilities.Disabled;
            Assert.True(IxStyleState.Normal.SupportsState(button));
            Assert.True(IxStyleState.MouseOver.SupportsState(button));
            Assert.True(IxStyleState.MouseDown.SupportsState(button));
            Assert.True(IxStyleState.Disabled.SupportsState(button));
            Assert.False(IxStyleState.Selected.SupportsState(button));
            Assert.False(IxStyleState.Focused.SupportsState(button));
            Assert.False(IxStyleState.Error.SupportsState(button));
            Assert.False(IxStyleState.MouseOverMouseDown.SupportsState(button));

            Capabilities field = Capabilities.Selected | Capabilities.Focused | Capabilities.Hint | Capabilities.Error;
            Assert.True(IxStyleState.Selected.SupportsState(field));
            Assert.True(IxStyleState.Focused.SupportsState(field));
            Assert.True(IxStyleState.Hint.SupportsState(field));
            Assert.True(IxStyleState.Error.SupportsState(field));
            Assert.False(IxStyleState.MouseOver.SupportsState(field));
            Assert.False(IxStyleState.Disabled.SupportsState(field));

            Assert.True(button.StateStyles());
            Assert.True((Capabilities.Fill | Capabilities.Error).StateStyles());
            Assert.False(Capabilities.Fill.StateStyles());
        }
    }
}
