/*
 * Abstract holder for two shared static collections: a string-to-string dictionary and a string
 * list.
 */
using System.Collections.Generic;

namespace QrVI
{
    public abstract class FrV9
    {
        public static readonly Dictionary<string, string> InNd;

        public static readonly List<string> knNk;
    }
}
