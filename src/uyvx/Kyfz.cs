/*
 * Copies property values from a source gO41 to a target. It skips names already in
 * handledProperties and prefers values held in propertyValues.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using CO4U;
using eVaz;
using pAF6;
using UAsG;
using VALe;

namespace uyvx
{
    public class Kyfz
    {
        private readonly Dictionary<PName, object> handledProperties;
        private Dictionary<PName, object> propertyValues;
        private readonly string text;
        private gAFR firstEntry;
        private gAFR secondEntry;
        private gAFR thirdEntry;
        private readonly gAs3 firstGroup;
        private readonly gAs3 secondGroup;
        private readonly gAs3 thirdGroup;
        private readonly gAs3 fourthGroup;
        private readonly XALn context;
        private static Kyfz instance;

        private void NyvN(PName name, gO41 target, gO41 source)
        {
            // Names already in handledProperties are left untouched on the target.
            if (!handledProperties.ContainsKey(name))
            {
                // A null result from the propertyValues lookup, or a missing entry, falls back to
                // the value read from the source object, e.g. an absent name takes
                // source[name].QFgN().
                object value = mVap.bV6M(propertyValues, name, null) ?? source[name].QFgN();
                target.dO4j(name, value, false);
            }
        }

        internal static bool ksPH()
        {
            return instance == null;
        }

        internal static Kyfz CsPT()
        {
            return instance;
        }
    }
}
