/*
 * Decides stroke alignment for a named path from the paths found in a tree of items. pWiA flattens
 * the tree into IWgM, and iWiL then tests that list with two small matcher objects whose methods
 * serve as predicates for Wgh.zgc.WTqi. Paths are matched by ReferenceName and by the colour of a
 * solid fill, and the outer test also checks containment in a frame geometry. pWiA has to run
 * before iWiL, since the tests read IWgM.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using gxqi;
using nxAg;

namespace yxah
{

    public class Bxac : sxQR.CWidgetBase
    {
        public List<FxQy.CPathDataCommon> IWgM;
        internal static Bxac ydfY;

        /// <summary>
        /// Replaces any earlier list, so each call reflects only the items passed in.
        /// </summary>
        internal void pWiA(IEnumerable<PxQv.NxQ2> a)
        {
            IWgM = new List<FxQy.CPathDataCommon>();
            CollectPaths(a, IWgM);
        }

        /// <summary>
        /// Depth-first: a path is added before the children of a group are visited, and an item
        /// that is both a path and a group contributes itself and its descendants.
        /// </summary>
        private static void CollectPaths(IEnumerable<PxQv.NxQ2> a, ICollection<FxQy.CPathDataCommon> b)
        {
            foreach (var current in a)
            {
                if (current is FxQy.CPathDataCommon item)
                {
                    b.Add(item);
                }

                if (current is hxQV.bxQP w)
                {
                    CollectPaths(w.KmXA, b);
                }
            }
        }

        /// <summary>
        /// The inner test runs first, so a name that passes both tests yields Inwards; a name that
        /// passes neither yields Centered.
        /// </summary>
        public StrokeAlignment iWiL(string a, Qxqy b)
        {
            if (IsInner(a))
            {
                return StrokeAlignment.Inwards;
            }

            if (IsOuter(a, b))
            {
                return StrokeAlignment.Outwards;
            }

            return StrokeAlignment.Centered;
        }

        private bool IsInner(string a)
        {
            var a2 = new InnerMatcher
            {
                name = a
            };
            return Wgh.zgc.WTqi<FxQy.CPathDataCommon>(IWgM, new YgM.igb<FxQy.CPathDataCommon, bool>(a2.Matches));
        }

        /// <summary>
        /// The named-black predicate is evaluated only when the frame predicate gives true; each is
        /// passed separately to WTqi over the whole list.
        /// </summary>
        private bool IsOuter(string a, Qxqy b)
        {
            var a3 = new OuterMatcher
            {
                name = a,
                sordaOuterFrame = b
            };
            if (Wgh.zgc.WTqi<FxQy.CPathDataCommon>(IWgM, new YgM.igb<FxQy.CPathDataCommon, bool>(a3.IsInsideFrame)))
            {
                return Wgh.zgc.WTqi<FxQy.CPathDataCommon>(IWgM, new YgM.igb<FxQy.CPathDataCommon, bool>(a3.IsNamedBlack));
            }
            return false;
        }

        private static bool HasName(object a, object b)
        {
            return ((string)a).Equals(((sxQR.CWidgetBase)b).ReferenceName);
        }

        /// <summary>
        /// A null path, or a fill that is not a Hxap.WxaW, never matches; otherwise the fill's DWiO
        /// colour is compared with b using ==.
        /// </summary>
        private static bool HasSolidFill(object a, NxAU b)
        {
            var w = (a == null ? (SxaK.txaS)null : ((FxQy.CPathDataCommon)a).Fill) as Hxap.WxaW;
            if (w == null)
            {
                return false;
            }

            return w.DWiO == b;
        }

        internal static bool QdfX()
        {
            return ydfY == null;
        }

        internal static Bxac fdfN()
        {
            return ydfY;
        }

        /// <summary>
        /// Captures the name so Matches can be passed as a single-argument predicate.
        /// </summary>
        private sealed class InnerMatcher
        {
            public string name;

            private static InnerMatcher instance;

            internal bool Matches(FxQy.CPathDataCommon elt)
            {
                if (HasName(name, elt))
                {
                    return HasSolidFill(elt, NxAU.gmHA());
                }
                return false;
            }

            internal static bool IsInstanceMissing()
            {
                return instance == null;
            }

            internal static InnerMatcher GetInstance()
            {
                return instance;
            }
        }

        private sealed class OuterMatcher
        {
            public Qxqy sordaOuterFrame;

            public string name;

            internal static OuterMatcher instance;

            internal bool IsInsideFrame(FxQy.CPathDataCommon elt)
            {
                if (!elt.Geometry.qWMp(sordaOuterFrame))
                {
                    return false;
                }

                return HasSolidFill(elt, NxAU.gmHA());
            }

            internal bool IsNamedBlack(FxQy.CPathDataCommon elt)
            {
                if (!HasName(name, elt))
                {
                    return false;
                }

                return HasSolidFill(elt, NxAU.Black);
            }

            internal static bool IsInstanceMissing()
            {
                return instance == null;
            }

            internal static OuterMatcher GetInstance()
            {
                return instance;
            }
        }
    }
}
