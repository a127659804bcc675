/*
 * Sets one K value on a copied list of items through a setter delegate and can write each item's
 * earlier value back. The constructor reads every current value with propId before any change.
 * Commit writes TargetId to all items, and vLCy restores the saved values and calls the
 * UpdateObject hook for each item, both before their base call.
 */
using cOam;
using eI6b;
using g1Qa;
using JVaR;
using LVaf;
using System.Collections.Generic;
using eVaz;
using wORE;

namespace F1Q5
{
    public class s1QR<K, T> : n1Ql where T : FI6j
    {
        private readonly List<T> items;

        protected List<T> Objects
        {
            get { return items; }
        }

        protected readonly K TargetId;

        /// <summary>
        /// Keyed by item, so a duplicate item has one entry, and both reads match because all reads
        /// happen before any write.
        /// </summary>
        private readonly Dictionary<T, K> originalValues = new Dictionary<T, K>();
        private readonly kVa7<T, K> setter;

        public s1QR(IEnumerable<T> objects, K targetId, gVah<T, K> propId, kVa7<T, K> setId)
        {
            items = mVap.lVD1(objects);
            TargetId = targetId;
            setter = setId;
            foreach (var o in Objects)
                originalValues[o] = propId(o);
        }

        public override void Commit()
        {
            foreach (var o in Objects)
                setter(o, TargetId);

            base.Commit();
        }

        public override void vLCy()
        {
            foreach (var o in Objects)
            {
                setter(o, originalValues[o]);
                UpdateObject(o);
            }

            base.vLCy();
        }

        protected virtual void UpdateObject(T obj)
        {
        }

        public override IEnumerable<FI6j> ELC1(bool granular = false)
        {
            // Gives null instead of the items when X1Qk() is false and iL5i() is true.
            if (!X1Qk() && iL5i()) return null;
            return Objects;
        }

        public override IEnumerable<GOad> EditedOuterObjects => mVap.VVCV(mVap.Select(Objects, obj => obj.FORD()));
    }
}
