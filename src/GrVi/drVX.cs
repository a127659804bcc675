/*
 * Abstract base for a colored, cloneable value. Subclasses must supply value equality, a copy
 * through mFQ4, a transparency test, and builders that return an xrK4 from either an Erx4 context
 * or a prxs geometry. Clone forwards to mFQ4, and the static equality helpers defer to the left
 * operand's Equals, so the subclass equality is what gets used. Five static recent-item lists are
 * created once in the static constructor and shared by every instance and subclass.
 */
using DrxM;
using Irba;
using Mrn8;
using Quaratia.Collections;
using PrKP;
using System;
using System.Runtime.CompilerServices;
using Common.Collections;
using UrbB;
using XrKJ;
using zrxP;

namespace GrVi
{
    public abstract class drVX : ICloneable
    {
        public abstract WrKo Color { get; set; }

        [SpecialName]
        public abstract bool rFQH();

        public abstract bool IsTransparent { get; }

        [SpecialName]
        public abstract bool TFQX();

        [SpecialName]
        public abstract bool XFQy();

        public abstract xrK4 CFQa(Erx4 context, bool thinStroke = false);

        public abstract xrK4 YFQf(prxs geometry);

        public abstract drVX mFQ4();

        public abstract override bool Equals(object obj);

        public abstract override int GetHashCode();

        public abstract double gFQt(out drVX scaled);

        /// <summary>
        /// False unless a subclass overrides it.
        /// </summary>
        public virtual bool Indeterminate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Takes object operands. Two nulls compare equal, and a null left operand is unequal to
        /// any non-null right one. Otherwise the result is whatever the left operand's Equals
        /// returns.
        /// </summary>
        [SpecialName]
        public static bool op_Equality(object a, object b)
        {
            bool result;
            if (a != null)
            {
                result = a.Equals(b);
            }
            else
            {
                result = (b == null);
            }
            return result;
        }

        [SpecialName]
        public static bool op_Inequality(object a, object b)
        {
            return !drVX.op_Equality(a, b);
        }

        /// <summary>
        /// The copy comes from the subclass's mFQ4 and is returned typed as object for ICloneable
        /// callers.
        /// </summary>
        public object Clone()
        {
            return this.mFQ4();
        }

        /// <summary>
        /// Reports the runtime subclass name rather than drVX.
        /// </summary>
        public override string ToString()
        {
            return base.GetType().Name;
        }

        /// <summary>
        /// Subclasses that support IFQ2 must override it, since the base throws.
        /// </summary>
        public virtual void IFQ2(double percent)
        {
            throw new NotImplementedException();
        }

        protected drVX()
        {
        }

        /// <summary>
        /// The capacities are fixed here: 20 and 18 for the two drVX lists, and 100 for each item
        /// list.
        /// </summary>
        static drVX()
        {
            drVX.xnNi = new RecentList<drVX>(20, null);
            drVX.unNF = new RecentItemsList<Xrna>(100);
            drVX.DnN3 = new RecentList<drVX>(18, null);
            drVX.RnNS = new RecentItemsList<lrb0>(100);
            drVX.VnN5 = new RecentItemsList<RadialGradient>(100);
        }

        public static RecentList<drVX> xnNi;

        public static RecentList<drVX> DnN3;

        public static RecentItemsList<Xrna> unNF;

        public static RecentItemsList<lrb0> RnNS;

        public static RecentItemsList<RadialGradient> VnN5;
    }
}
