using Xunit;

namespace Quaratia.Tests
{
    // URL helpers: build C's URI (C30.I3t) equals another URI or URI text naming the same resource, as System.Uri
    // does; UriUtilities.UriBuilder.Equals hands it the comparand's text.
    public class UriTextEqualityTests
    {
        [Fact]
        public void AUriEqualsTheTextOfTheSameAddress()
        {
            var uri = new C30.I3t("http://h.example/a/b?q=1");

            Assert.True(uri.Equals("http://H.example/a/b?q=1"));
            Assert.True(uri.Equals(new C30.I3t("http://h.example/a/b?q=1")));
            Assert.False(uri.Equals("http://h.example/a/c?q=1"));
            Assert.False(uri.Equals(null));
        }
    }
}
