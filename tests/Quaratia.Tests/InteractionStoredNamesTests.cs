using System;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Xunit;

namespace Quaratia.Tests
{
    // Interactions (IxConstants): a move action's behaviour, a condition's comparison and a key press's key are
    // kept by name; each name reads back as the same choice, the old size names and "~" are still understood,
    // and a name that is not known falls back (Delta, no comparison) instead of failing.
    public class InteractionStoredNamesTests
    {
        [Fact]
        public void EveryChoiceReadsBackFromItsNameAndOldOrUnknownNamesFallBack()
        {
            foreach (MoveBehavior behavior in Enum.GetValues(typeof(MoveBehavior)))
            {
                Assert.Equal(behavior, IxConstants.DisplayStringToMoveBehavior(behavior.ToDisplayString()));
            }
            var named = new[] { MoveBehavior.Location, MoveBehavior.Drag, MoveBehavior.DragY, MoveBehavior.LocationBeforeDrag, MoveBehavior.WithThis, MoveBehavior.SizeDeltaX, MoveBehavior.SizeDeltaY };
            Assert.Equal(named, named.Select(b => b.ToIxString().ToMoveBehavior()).ToArray());
            Assert.Equal(MoveBehavior.SizeDeltaY, "Height".ToMoveBehavior());
            Assert.Equal(MoveBehavior.Delta, "onSomethingElse".ToMoveBehavior());

            var compared = new[] { LogicalComparison.Equals, LogicalComparison.NotEquals, LogicalComparison.LessThan, LogicalComparison.GreaterThanEqualTo };
            Assert.Equal(compared, compared.Select(c => IxConstants.LogicalComparisonFromPlatformCompareType(c.PlatformCompareTypeFromLogicalComparison())).ToArray());
            Assert.Equal(new[] { "==", "!=", "<", ">=" }, compared.Select(c => c.PlatformCompareOperatorFromLogicalComparison()).ToArray());
            Assert.Equal("LessThanComparison", LogicalComparison.LessThan.PlatformCompareTypeFromLogicalComparison());
            Assert.Equal(LogicalComparison.Null, IxConstants.LogicalComparisonFromPlatformCompareType("ContainsComparison"));

            Assert.Equal("squigglybrace", "~".KeyFromString());
            Assert.Equal("Backslash", IxConstants.KeyAsString("Backslash".KeyFromString()));
        }
    }
}
