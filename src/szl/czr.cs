using System;
using gzw;
using lzI;

namespace szl
{
    public static class czr
    {
        /// <summary>
        /// The package under the key and sub-key: the one the cache holds, else the one it loads
        /// (with parent as the loading package's parent); null when neither gives one.
        /// </summary>
        public static qzn bmtW(xz1 cache, Guid key, Guid subKey, qzn parent)
        {
            return cache[key, subKey] ?? cache.zCY7(key, subKey, parent);
        }
    }
}
