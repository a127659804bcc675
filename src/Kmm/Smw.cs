/*
 * Extension methods that turn Guid-keyed pairs into a kmo collection and turn a kmo back into
 * dictionaries. Keys are converted with casts, and values are converted by a caller-supplied
 * producer. Dszf and Hszc are shortcuts that pass a plain cast as the producer.
 */
using CmB;
using QxsL;
using System;
using System.Collections.Generic;
using uxsR;

namespace Kmm
{
    public static partial class Smw
    {
        public static kmo Dszf(
          this IEnumerable<KeyValuePair<Guid, Guid>> toConvert)
        {
            // The producer only casts each Guid value to kxsj, so keys and values both stay Guids.
            return Tsz2<Guid>(toConvert, (YgM.igb<Guid, kxsj>)(id => (kxsj)id));
        }

        /// <summary>
        /// Maps each Guid key to the value that valueProducer makes from the pair's value; a later
        /// pair with the same key overwrites an earlier one.
        /// </summary>
        public static kmo Tsz2<T>(
          this IEnumerable<KeyValuePair<Guid, T>> toConvert,
          YgM.igb<T, kxsj> valueProducer)
        {
            kmo result = new kmo();
            foreach (KeyValuePair<Guid, T> keyValuePair in toConvert)
                result.Add((Scalars.ScalarValue)keyValuePair.Key, valueProducer(keyValuePair.Value));
            return result;
        }

        public static Dictionary<Guid, czs> psze<czs>(
          this object toConvert,
          YgM.igb<kxsj, czs> valueProducer)
        {
            Dictionary<Guid, czs> dictionary = new Dictionary<Guid, czs>();
            // toConvert must really be a kmo: the cast throws for any other type, and a null
            // reference fails when the loop starts.
            foreach (KeyValuePair<yxs6, kxsj> keyValuePair in (kmo)toConvert)
                dictionary[(Guid)keyValuePair.Key] = valueProducer(keyValuePair.Value);
            return dictionary;
        }

        public static Dictionary<Guid, Guid> Hszc(this object toConvert)
        {
            object toConvert1 = toConvert;
            YgM.igb<kxsj, Guid> valueProducer = (YgM.igb<kxsj, Guid>)(id => (Guid)id);
            return toConvert1.psze<Guid>(valueProducer);
        }

        public static void yszS<szd>(
          this object toConvert,
          IDictionary<string, szd> result,
          YgM.igb<kxsj, szd> valueProducer)
        {
            // Writes into the caller's dictionary without clearing it. Keys already present are
            // overwritten, and other entries are left as they were.
            foreach (KeyValuePair<yxs6, kxsj> keyValuePair in (kmo)toConvert)
                result[(string)keyValuePair.Key] = valueProducer(keyValuePair.Value);
        }
    }
}
