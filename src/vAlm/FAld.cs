/*
 * Wraps another qAlB instance and forwards almost every member to it: color, transparency, the
 * three boolean queries, brush creation, cloning and hashing. It differs from the wrapped object
 * in only two ways. Indeterminate is always true, and Equals treats any two FAld instances as
 * equal, whatever each one wraps. Because the wrapped object is held by reference, setting Color
 * here changes the shared source object.
 */
using gAlY;
using uABq;
using pA5n = global::Geometry.Rect;
using NA5v;
using System;

namespace vAlm
{
    public class FAld : qAlB
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced; when source is null, every
        /// forwarded member throws NullReferenceException.
        /// </summary>
        private readonly qAlB inner;

        [System.Runtime.CompilerServices.SpecialName]
        public qAlB NAlh()
        {
            return inner;
        }

        public FAld(qAlB source)
        {
            dLvA.DLvO.MTTr();
            inner = source;
        }

        public override KABK.fABu Color
        {
            get
            {
                return NAlh().Color;
            }
            set
            {
                // Changes the wrapped instance itself, so every other holder of that object sees
                // the new color too.
                NAlh().Color = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool tFNf()
        {
            return NAlh().tFNf();
        }

        public override bool IsTransparent
        {
            get
            {
                return NAlh().IsTransparent;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool vFNv()
        {
            return NAlh().vFNv();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool fFNn()
        {
            return NAlh().fFNn();
        }

        public override BrushBase AFNe(GA5f target, bool force = false)
        {
            return NAlh().AFNe(target, force);
        }

        public override BrushBase gFN0(pA5n target)
        {
            return NAlh().gFN0(target);
        }

        public override bool Indeterminate
        {
            get
            {
                // Always true, which overrides the base default of false.
                return true;
            }
        }

        public override qAlB iFNW()
        {
            // Returns a clone of the wrapped object rather than a new wrapper, so the copy is not
            // a FAld and its Indeterminate comes from the wrapped type.
            return NAlh().iFNW();
        }

        public override bool Equals(object obj)
        {
            // Type alone decides equality: any two FAld instances are equal, and a FAld is never
            // equal to the object it wraps.
            return obj is FAld;
        }

        public override int GetHashCode()
        {
            return NAlh().GetHashCode();
        }

        public override double aFNZ(out qAlB result)
        {
            throw new NotImplementedException();
        }
    }
}
