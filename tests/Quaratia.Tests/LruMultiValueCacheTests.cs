using System.Collections.Generic;
using Caching.MultiValue;
using PHd;
using Xunit;

namespace Quaratia.Tests
{
    // Multi-value cache: each value under a key counts on its own; a found value is kept, the least recently used goes.
    public class LruMultiValueCacheTests
    {
        [Fact]
        public void EachValueCountsAndAFoundValueOutlivesTheOthers()
        {
            var evicted = new List<string>();
            var cache = new LruMultiCache<string, int>(3, new dHq<string, int>((key, value) => evicted.Add(key + value)));
            cache.Add("k", 1);
            cache.Add("k", 2);
            cache.Add("m", 5);
            cache.Add("k", 1);
            Assert.Equal(3, cache.Count);

            Assert.Equal(2, cache.Find("k", value => value == 2));
            cache.Add("m", 6);
            Assert.Equal(new[] { "m5" }, evicted);
            cache.Add("n", 7);
            Assert.Equal(new[] { "m5", "k1" }, evicted);
            Assert.Equal(0, cache.Find("k", value => value == 1));

            cache.Remove("k");
            Assert.Equal(new[] { "m5", "k1", "k2" }, evicted);
            Assert.Equal(2, cache.Count);
        }
    }
}
