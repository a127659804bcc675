/*
 * Extension methods that turn key-value pair sequences into dictionaries. Dszf casts each Guid
 * value to kxsj and hands the pairs to Tsz2. psze casts its argument to kmo and maps every value
 * through a caller-supplied producer into a new Guid-keyed dictionary. Hszc uses psze with a Guid
 * cast as the producer, and yszS writes string-keyed results into a dictionary the caller
 * supplies.
 */
using CmB;
using pxsC.Forms;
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
            return Tsz2<Guid>(toConvert, (YgM.igb<Guid, kxsj>)(id => (kxsj)id));
        }

        public static Dictionary<Guid, czs> psze<czs>(
          this object toConvert,
          YgM.igb<kxsj, czs> valueProducer)
        {
            Dictionary<Guid, czs> dictionary = new Dictionary<Guid, czs>();
            // A non-kmo argument fails this cast with InvalidCastException, and keys that cast to
            // the same Guid overwrite each other, so the last one wins.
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
            // Existing entries in result stay unless a converted key replaces them.
            foreach (KeyValuePair<yxs6, kxsj> keyValuePair in (kmo)toConvert)
                result[(string)keyValuePair.Key] = valueProducer(keyValuePair.Value);
        }
    }
}
