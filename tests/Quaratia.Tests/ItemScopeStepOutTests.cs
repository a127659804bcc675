using KeyScopes;
using Overrides;
using Quaratia.Utils;
using Xunit;

namespace Quaratia.Tests
{
    // Masters and repeaters, interactions run inside a repeater item (the interaction evaluator's step out of the item's
    // key scope): a case in an item reads and sets the values of the master instance around the repeater, may visit
    // another item from there, and afterwards is back in its own item with that item's own value.
    // Key scopes are static, so the tests that enter them run one at a time.
    [Collection("Key scopes")]
    public class ItemScopeStepOutTests
    {
        [Fact]
        public void ACaseInAnItemActsOnTheOuterInstanceAndComesBackToItsItem()
        {
            var caption = new OverridableValue<string>("master");
            caption.Apply(new global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest(OverridableAction.Override, 3));
            using (KeyScope.Enter("instance"))
            {
                caption.Value = "outer";
                using (KeyScope.Enter("/item 1"))
                {
                    caption.Value = "item 1";
                    using (KeyScope.ReturnTo("instance"))
                    {
                        Assert.Equal("outer", caption.Value);
                        caption.Value = "set from item 1";
                        using (KeyScope.Enter("/item 2"))
                        {
                            caption.Value = "item 2";
                        }
                    }
                    Assert.Equal("instance/item 1", KeyScope.CurrentKey);
                    Assert.Equal("item 1", caption.Value);
                }
                Assert.Equal("set from item 1", caption.Value);
                using (KeyScope.Enter("/item 2"))
                {
                    Assert.Equal("item 2", caption.Value);
                }
            }
            Assert.Equal("", KeyScope.CurrentKey);
        }
    }
}
