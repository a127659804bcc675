/*
 * Records a change of a target's pyc8 map from an old value to a new one, together with a Guid id
 * mapping, as an R1w1.D1wy operation. Commit installs the new map and passes registered keys and
 * their mapped values to the registry. vLCy installs the old map and makes the reverse calls. The
 * target's runtime type decides which setter receives the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using BIpd;
using cOam;
using cywb;
using eI6b;
using eVaz;
using oyUQ;
using TycJ;

namespace Q1wJ
{
    public class C1w8 : R1w1.D1wy
    {
        private readonly pyc8 newMap;
        private readonly pyc8 oldMap;
        private readonly aywj idRegistry;
        /// <summary>
        /// When true, Commit and vLCy write the map to the target's Screenshot.PreviewMap instead
        /// of testing for FI6j or gyUo.
        /// </summary>
        private readonly bool targetsScreenshot;
        private readonly yIpt target;
        private readonly Dictionary<Guid, Guid> idMap;
        /// <summary>
        /// Value-to-key inverse of idMap, filled once in the constructor, so it does not follow
        /// later edits to idMap.
        /// </summary>
        private readonly Dictionary<Guid, Guid> reverseIdMap;
        private readonly Guid contextId;
        /// <summary>
        /// Passed as the third argument of NI5Y when the target is an FI6j, and settable after
        /// construction through O1t1.
        /// </summary>
        private bool applyFlag;
        public bool U1w2()
        {
            return targetsScreenshot;
        }
        public yIpt K1wz()
        {
            return target;
        }
        public Dictionary<Guid, Guid> n1tr()
        {
            return idMap;
        }
        public Dictionary<Guid, Guid> b1tN()
        {
            return reverseIdMap;
        }
        public Guid w1tV()
        {
            return contextId;
        }
        public bool P1ty()
        {
            return applyFlag;
        }
        public void O1t1(bool value)
        {
            applyFlag = value;
        }
        public C1w8(yIpt owner, pyc8 previousMap, pyc8 nextMap, Dictionary<Guid, Guid> ids, aywj registry, bool isScreenshot, Guid context = default(Guid), bool flag = false) : base(true)
        {
            targetsScreenshot = isScreenshot;
            target = owner;
            oldMap = previousMap;
            newMap = nextMap;
            // A null id dictionary becomes an empty one, so Commit and vLCy then make no registry
            // calls; otherwise the caller's dictionary instance itself is kept.
            Dictionary<Guid, Guid> map = ids;
            if (ids == null)
            {
                map = new Dictionary<Guid, Guid>();
            }
            idMap = map;
            reverseIdMap = new Dictionary<Guid, Guid>();
            using (Dictionary<Guid, Guid>.Enumerator enumerator = n1tr().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<Guid, Guid> pair = enumerator.Current;
                    // If two keys share a value, the key enumerated last is the one kept here.
                    b1tN()[pair.Value] = pair.Key;
                }
            }
            idRegistry = registry;
            contextId = context;
            O1t1(flag);
        }
        public override void Commit()
        {
            foreach (Guid key in n1tr().Keys)
            {
                // Only keys that the registry's Uytn collection holds at that moment are
                // processed; with idMap {A→B} and A present, hyw7(A) then QywD(B) are called, and
                // vLCy later finds B and calls QywD(A), hyw7(B).
                if (mVap.lVD1<Guid>(idRegistry.Uytn()).Contains(key))
                {
                    idRegistry.hyw7(key);
                    idRegistry.QywD(n1tr()[key]);
                }
            }
            if (U1w2())
            {
                (K1wz() as Screenshot).PreviewMap = newMap;
            }
            else
            {
                // The checks run in this order, so a target that is both FI6j and gyUo gets only
                // NI5Y, and a target matching neither keeps its map.
                if (K1wz() is FI6j)
                {
                    ((FI6j)K1wz()).NI5Y(newMap, true, P1ty());
                }
                else
                {
                    if (K1wz() is gyUo)
                    {
                        ((gyUo)K1wz()).KyAU(newMap);
                    }
                }
            }
            base.Commit();
        }
        public override void vLCy()
        {
            foreach (Guid key in n1tr().Keys)
            {
                Guid value = n1tr()[key];
                // Mirrors Commit: the test is on the mapped value rather than the key, and the two
                // registry calls swap their arguments.
                if (mVap.lVD1<Guid>(idRegistry.Uytn()).Contains(value))
                {
                    idRegistry.QywD(key);
                    idRegistry.hyw7(value);
                }
            }
            if (U1w2())
            {
                (K1wz() as Screenshot).PreviewMap = oldMap;
            }
            else
            {
                if (K1wz() is FI6j)
                {
                    ((FI6j)K1wz()).NI5Y(oldMap, true, P1ty());
                }
                else
                {
                    if (K1wz() is gyUo)
                    {
                        ((gyUo)K1wz()).KyAU(oldMap);
                    }
                }
            }
            base.vLCy();
        }
        public override IEnumerable<FI6j> ELC1(bool includeAll = false)
        {
            // Yields the target only when it is an FI6j, otherwise nothing; includeAll is not
            // consulted.
            FI6j item = K1wz() as FI6j;
            if (item != null)
            {
                yield return item;
            }
        }
        public override IEnumerable<GOad> EditedOuterObjects
        {
            get
            {
                yield return K1wz().dLRx();
            }
        }
    }
}
