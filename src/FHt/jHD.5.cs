/*
 * Extension helpers that join elements into one string through a converter, and lazily yield the
 * values of key-value pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FHt
{
    public static partial class jHD
    {
        public static string Join<T>(this IEnumerable<T> enumerable, string seperator, kHp.VHP<T, string> @delegate = null)
        {
            // With no converter given, each element goes through string.Format using the format
            // string returned by qESJ.
            @delegate = @delegate ?? (val => string.Format(fraD.xraI.qESJ(260614), val));
            return String.Join(seperator, Select(enumerable, @delegate));
        }

        public static IEnumerable<TValue> Values<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> keyValuePairs)
        {
            // Runs deferred, reading pairs only during enumeration.
            foreach (var keyValuePair in keyValuePairs)
                yield return keyValuePair.Value;
        }
    }
}
