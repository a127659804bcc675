/*
 * Abstract base for paint objects whose subclasses supply colour, transparency, cloning, equality
 * and an Evaluate that yields a number plus a second paint. Value equality comes from the subclass
 * Equals and GetHashCode, and the == and != operators use it too. Clone forwards to yCxE. Static
 * lists shared by all instances are created once in the static constructor.
 */
using System;
using Common.Collections;
using Collections;
using hxuX;
using Gx7D;
using Jx7p;
using NxAU = nxAg.NxAU;
using GxAR = yxAb.GxAR;
using SxqR = nxqb.IPointQuad;
using Qxqy = gxqi.Qxqy;

namespace GxQJ
{
    public abstract class NxQk : ICloneable
    {
        public static RecentList<NxQk> JmAt;

        public static RecentList<NxQk> rmAh;

        public static UniqueList<Dxup> zmAM;

        public static UniqueList<LinearGradient> OmAy;

        public static UniqueList<ThreePointGradient> KmAT;

        /// <summary>
        /// Runs once before the type is first used, so the five shared lists exist before any code
        /// reads them.
        /// </summary>
        static NxQk()
        {
            NxQk.JmAt = new RecentList<NxQk>(20, null);
            NxQk.rmAh = new RecentList<NxQk>(18, null);
            NxQk.zmAM = new UniqueList<Dxup>(100);
            NxQk.OmAy = new UniqueList<LinearGradient>(100);
            NxQk.KmAT = new UniqueList<ThreePointGradient>(100);
        }

        protected NxQk()
        {
        }

        public abstract NxAU Color { get; set; }

        public abstract bool wCxn();

        public abstract bool IsTransparent { get; }

        public abstract bool pCxt();

        public abstract bool uCxl();

        public abstract GxAR MCx1(SxqR shape, bool flag = false);

        public abstract GxAR aCxG(Qxqy geometry);

        public abstract NxQk yCxE();

        public abstract override bool Equals(object obj);

        public abstract override int GetHashCode();

        public abstract double Evaluate(out NxQk result);

        /// <summary>
        /// The paint's opacity, 0 to 1, as Evaluate reports it: a solid colour's alpha, a
        /// gradient's most opaque stop.
        /// </summary>
        public double LCxx()
        {
            // The out paint from Evaluate is discarded, and only the returned number is kept.
            return Evaluate(out NxQk _);
        }

        /// <summary>
        /// Changes the paint's saturation in place; only paints that override this support it.
        /// </summary>
        public virtual void gCxy(double saturation)
        {
            throw new NotImplementedException();
        }

        public virtual bool Indeterminate
        {
            get
            {
                return false;
            }
        }

        public static bool operator ==(NxQk a, NxQk b)
        {
            // Casting to object compares references without re-entering this operator. Two nulls
            // are equal, and a null left side with a non-null right side is not.
            if ((object)a == null)
            {
                return (object)b == null;
            }
            return a.Equals(b);
        }

        public static bool operator !=(NxQk a, NxQk b)
        {
            return !(a == b);
        }

        /// <summary>
        /// How deep the copy goes is up to each subclass's yCxE.
        /// </summary>
        public object Clone()
        {
            return this.yCxE();
        }

        /// <summary>
        /// Reports the runtime subclass name, not NxQk.
        /// </summary>
        public override string ToString()
        {
            return base.GetType().Name;
        }
    }
}
