using KeyScopes;
using Overrides;
using Quaratia.Utils;
using Xunit;

namespace Quaratia.Tests
{
    // Masters and overrides: while a value is overridden, each master instance (its key scope) holds its
    // own value, starting from the master's; a preview laid over the instances hides their values until
    // it is turned off, and turning the override off gives the master's value back.
    // Key scopes are static, so the tests that enter them run one at a time.
    [Collection("Key scopes")]
    public class MasterInstanceOverrideTests
    {
        [Fact]
        public void EachInstanceKeepsItsOwnValueUntilTheOverrideIsTurnedOff()
        {
            var text = new OverridableValue<string>("master");
            text.Apply(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, 1));
            using (KeyScope.Enter("instance A"))
            {
                Assert.Equal("master", text.Value);
                text.Value = "A";
            }
            using (KeyScope.Enter("instance B"))
            {
                text.Value = "B";
            }

            text.Apply(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, 2));
            using (KeyScope.Enter("instance A"))
            {
                Assert.Equal("master", text.Value);
                text.Value = "preview";
            }
            text.Apply(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, 2));
            using (KeyScope.Enter("instance A"))
            {
                Assert.Equal("A", text.Value);
            }
            using (KeyScope.Enter("instance B"))
            {
                Assert.Equal("B", text.Value);
            }

            text.Apply(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Disable, 1));
            Assert.False(text.Overridden);
            using (KeyScope.Enter("instance A"))
            {
                Assert.Equal("master", text.Value);
            }
        }
    }
}
