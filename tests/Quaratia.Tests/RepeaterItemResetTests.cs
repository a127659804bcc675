using KeyScopes;
using Overrides;
using Quaratia.Utils;
using Xunit;

namespace Quaratia.Tests
{
    // Repeaters and data sets: each repeater item (its key scope) holds its own widget values; when the
    // items are reset they take the template's values again, except values kept across resets (such as
    // an item's selected state), which only a hard reset clears.
    // Key scopes are static, so the tests that enter them run one at a time.
    [Collection("Key scopes")]
    public class RepeaterItemResetTests
    {
        [Fact]
        public void AResetRestoresTheTemplateValuesAndOnlyAHardResetClearsKeptState()
        {
            var text = new OverridableValue<string>("template");
            var selected = new OverridableValue<bool>(false, false);
            var items = new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, 5);
            text.Apply(items);
            selected.Apply(items);
            using (KeyScope.Enter("item 1"))
            {
                text.Value = "row 1";
                selected.Value = true;
            }
            using (KeyScope.Enter("item 2"))
            {
                text.Value = "row 2";
            }

            var reset = new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Reset, 5);
            text.Apply(reset);
            selected.Apply(reset);
            using (KeyScope.Enter("item 1"))
            {
                Assert.Equal(("template", true), (text.Value, selected.Value));
            }
            using (KeyScope.Enter("item 2"))
            {
                Assert.Equal("template", text.Value);
            }

            selected.Apply(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.HardReset, 5));
            using (KeyScope.Enter("item 1"))
            {
                Assert.False(selected.Value);
            }
        }
    }
}
