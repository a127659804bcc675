using System;
using System.Collections.Generic;
using jO6I;
using eO6M;
using qOZB;
using LVaf;

namespace tOS1
{
    public static partial class ReferenceMapExtensions
    {
        public static iOZi ToReferenceMap(this IEnumerable<KeyValuePair<System.Guid, System.Guid>> pkgIdToLocalIdMap)
        {
            // Each Guid value is wrapped as an xO6V through its explicit conversion.
            return uOSU<Guid>(pkgIdToLocalIdMap, (Guid id) => (xO6V)id);
        }

        /// <summary>
        /// The reverse of ToDictionary: each entry goes into a new stored dictionary under its id,
        /// with valueCreator making the stored value.
        /// </summary>
        private static iOZi uOSU<T>(IEnumerable<KeyValuePair<Guid, T>> map, gVah<T, xO6V> valueCreator)
        {
            iOZi result = new iOZi();
            foreach (var pair in map)
            {
                result.Add(pair.Key, valueCreator(pair.Value));
            }
            return result;
        }

        //creates a dictionary where...the keys are the ids of the items in the initial collection, and the values are based on executing "valueCreator" on every item in the initial collection.
        public static Dictionary<Guid, TValue> ToDictionary<TValue>(this object enumerable, gVah<xO6V, TValue> valueCreator)
        {
            // Later entries with the same key overwrite earlier ones instead of throwing, so
            // duplicate ids keep the last value.
            Dictionary<Guid, TValue> d = new Dictionary<Guid, TValue>();
            // The argument is typed object but must be an iOZi; any other type throws
            // InvalidCastException here.
            foreach (var value in (iOZi)enumerable)
            {
                d[(Guid)value.Key] = valueCreator(value.Value);
            }
            return d;
        }

        public static Dictionary<Guid, Guid> ToDictionaryOfIdToPkgId(this object enumerable)
        {
            return enumerable.ToDictionary((id) => (Guid)id);
        }

        /// <summary>
        /// Fills the caller's dictionary in place, keyed by string instead of Guid; existing keys
        /// are overwritten.
        /// </summary>
        public static void ToDictionary<TValue>(this object enumerable, IDictionary<string, TValue> dict, gVah<xO6V, TValue> valueCreator)
        {
            foreach (var value in (iOZi)enumerable)
            {
                dict[(string)value.Key] = valueCreator(value.Value);
            }
        }
    }
}
