/*
 * Defines an abstract base for fills. Subclasses supply color, transparency, brush creation for a
 * target or a rectangle, copying and value equality. The base routes Clone to iFNW and the
 * equality operators to Equals. Static recent lists and ordered sets are built once and shared by
 * all instances.
 */
using qAkw;
using uABq;
using OrderedSets;
using NA5v;
using pA5n = global::Geometry.Rect;
using System;
using System.Runtime.CompilerServices;

namespace gAlY
{
    public abstract class qAlB : ICloneable
    {
        public static Common.Collections.RecentList<qAlB> cAl3;

        public static Common.Collections.RecentList<qAlB> eAlG;

        public static OrderedSet<global::QuaratiaRP.QMc4> rAlE;

        public static OrderedSet<qAkw.xAkE> bAlw;

        public static OrderedSet<iAkX.lAkW> JAlt;

        /// <summary>
        /// The caches are created once per process and are shared by every fill (as build C's
        /// GxQJ.NxQk does).
        /// </summary>
        static qAlB()
        {
            // The two recent lists differ only in capacity, 20 and 18; each ordered set starts at
            // 100.
            cAl3 = new Common.Collections.RecentList<qAlB>(20, null);
            eAlG = new Common.Collections.RecentList<qAlB>(18, null);
            rAlE = new OrderedSet<global::QuaratiaRP.QMc4>(100);
            bAlw = new OrderedSet<qAkw.xAkE>(100);
            JAlt = new OrderedSet<iAkX.lAkW>(100);
        }

        public abstract KABK.fABu Color { get; set; }

        public abstract bool IsTransparent { get; }

        /// <summary>
        /// Reports false unless a subclass overrides it.
        /// </summary>
        public virtual bool Indeterminate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A null left operand equals only a null right one. Otherwise the left object's Equals
        /// decides, so the result depends on the subclass.
        /// </summary>
        [SpecialName]
        public static bool op_Equality(object left, object right)
        {
            if (left != null)
            {
                return left.Equals(right);
            }
            return right == null;
        }

        [SpecialName]
        public static bool op_Inequality(object left, object right)
        {
            return !op_Equality(left, right);
        }

        /// <summary>
        /// Copy depth is whatever each subclass's iFNW implementation produces.
        /// </summary>
        public object Clone()
        {
            return iFNW();
        }

        public override string ToString()
        {
            // Reports the runtime type, so an instance of a subclass prints that subclass's name.
            return GetType().Name;
        }

        public virtual void EFNX(double value)
        {
            throw new NotImplementedException();
        }

        protected qAlB()
        {
            // Runs for every instance before any subclass constructor body.
            dLvA.DLvO.MTTr();
        }

        [SpecialName]
        public abstract bool tFNf();

        [SpecialName]
        public abstract bool vFNv();

        [SpecialName]
        public abstract bool fFNn();

        public abstract BrushBase AFNe(GA5f target, bool force = false);

        public abstract BrushBase gFN0(pA5n target);

        public abstract qAlB iFNW();

        /// <summary>
        /// Equals and GetHashCode must agree in each subclass, because the equality operators and
        /// any hashed use depend on them.
        /// </summary>
        public abstract override bool Equals(object obj);

        public abstract override int GetHashCode();

        public abstract double aFNZ(out qAlB result);
    }
}
