using jO3Q;
using Xunit;

namespace Quaratia.Tests
{
    // Sign in to the cloud: a failed reply may leave out its optional fields, which then read as null.
    public class CloudReplyMissingFieldTests
    {
        [Fact]
        public void AFieldTheServerLeftOutReadsAsNull()
        {
            var reply = OO3o.sO3f("{\"reason\": \"locked\", \"code\": 7}");

            Assert.Null(reply["message"]);
            Assert.Null((int?)reply["errorType"]);
            Assert.Equal("locked", reply["reason"]);
        }
    }
}
