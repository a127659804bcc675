using System;
using Errors;
using Xunit;

namespace Quaratia.Tests
{
    // Error log and report: an exception is written out with every inner exception and every exception an aggregate holds.
    public class ExceptionDetailsTests
    {
        [Fact]
        public void InnerExceptionsAndTheExceptionsOfAnAggregateAreAllListed()
        {
            var saveFailed = new Exception("save failed", new InvalidOperationException("disk full"));

            // The name Quaratia.Diagnostics.Logger calls it by.
            string details = ExceptionExtensions.Describe(saveFailed);
            Assert.Contains("save failed", details);
            Assert.Contains("disk full", details);
            Assert.Contains(typeof(InvalidOperationException).FullName, details);

            // An aggregate's own message names only its direct members, so the inner "disk full"
            // and the members' types come from the listing itself.
            string all = ExceptionExtensions.Describe(new AggregateException(saveFailed, new TimeoutException("no network")));
            Assert.Contains("disk full", all);
            Assert.Contains(typeof(InvalidOperationException).FullName, all);
            Assert.Contains(typeof(TimeoutException).FullName, all);
        }
    }
}
