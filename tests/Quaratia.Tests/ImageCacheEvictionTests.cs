using System.Collections.Generic;
using Caching.Lru;
using Xunit;

namespace Quaratia.Tests
{
    // Image and package caches: when full, the least recently used entry is dropped and reported.
    public class ImageCacheEvictionTests
    {
        [Fact]
        public void AReadKeepsAnEntryAndTheLeastRecentlyUsedOneIsEvicted()
        {
            var evicted = new List<string>();
            var cache = new LruCache<string, int>(2, (key, value) => evicted.Add(key), false);
            cache["a"] = 1;
            cache["b"] = 2;
            Assert.Equal(1, cache["a"]);
            cache["c"] = 3;

            Assert.Equal(new[] { "b" }, evicted);
            Assert.False(cache.ContainsKey("b"));
            Assert.Equal(2, cache.Count);
            Assert.Equal(1, cache["a"]);
            Assert.Equal(3, cache["c"]);
        }
    }
}
