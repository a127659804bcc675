using System;
using System.Collections.Generic;

namespace rlw {
    public static partial class UlW {
        
        /// <summary>
        /// Each Guid value is wrapped as a dryh.Vryk before it goes into the ElI.Xl9 built by PYtO.
        /// </summary>
        public static ElI.PersistMap jYt2(this IEnumerable<KeyValuePair<Guid,Guid>> pairs) 
            => PYtO<Guid>(pairs, id => (dryh.Vryk)id);
        
        /// <summary>
        /// The reverse of MYtq: each Guid key goes in as a key of the map and each value through f.
        /// A repeated key overwrites the earlier value, and a null from f leaves the key out.
        /// </summary>
        public static ElI.PersistMap PYtO<TValue>( this IEnumerable<KeyValuePair<Guid,TValue>> pairs
                                              , kHp.VHP<TValue,dryh.Vryk> f) {
            var r = new ElI.PersistMap();
            foreach (var kvp in pairs)
                r.Add((Yry4.WryE)kvp.Key, f (kvp.Value));
            return r;
        }
        
        public static Dictionary<Guid,TValue> MYtq<TValue>( this object dic
                                                   , kHp.VHP<dryh.Vryk,TValue> f) {
            var r = new Dictionary<Guid,TValue>();
            // The argument must be an ElI.Xl9 or the cast throws; a repeated key overwrites the
            // earlier value, so the last one wins.
            foreach (var kvp in (ElI.PersistMap)dic)
                r[(Guid)(dryh.Vryk)kvp.Key] = f (kvp.Value);
            return r;
        }
        
        public static Dictionary<Guid,Guid> vYtY(this object dic) 
            => dic.MYtq<Guid> (id => (Guid)id);
        
        public static void gYtc<TValue>( this object dic
                                   , IDictionary<string,TValue> target
                                   , kHp.VHP<dryh.Vryk,TValue> f) {
            // Keys are written into the caller's target with the indexer, so entries already there
            // under the same string are overwritten.
            foreach (var kvp in (ElI.PersistMap)dic)
                target[(string)(dryh.Vryk) kvp.Key] = f (kvp.Value);
        }
    }
}
