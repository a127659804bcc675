/*
 * Abstract base for fill kinds, which subclasses implement: color, visibility, transparency,
 * solidity and gradient checks, and building a GxAR from a shape or a geometry. Static fields hold
 * shared caches with fixed sizes, all built once in the static constructor. The equality operators
 * and ICloneable.Clone both route to the abstract Equals and CloneFill. As a result, each subclass
 * defines value equality and copying in one place.
 */
using System;
using alF;
using hrn;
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
        public static Rlk<NxQk> FillCache;

        public static Rlk<NxQk> AlternateFillCache;

        public static frO<Dxup> FirstPartCache;

        public static frO<LinearGradient> SecondPartCache;

        public static frO<ThreePointGradient> ThirdPartCache;

        /// <summary>
        /// Fills every static cache before any member of NxQk is first used, so the caches are
        /// non-null unless a caller reassigns these public fields.
        /// </summary>
        static NxQk()
        {
            NxQk.FillCache = new Rlk<NxQk>(20, null);
            NxQk.AlternateFillCache = new Rlk<NxQk>(18, null);
            NxQk.FirstPartCache = new frO<Dxup>(100);
            NxQk.SecondPartCache = new frO<LinearGradient>(100);
            NxQk.ThirdPartCache = new frO<ThreePointGradient>(100);
        }

        protected NxQk()
        {
        }

        public abstract NxAU Color { get; set; }

        public abstract bool IsVisible();

        public abstract bool IsTransparent { get; }

        public abstract bool IsSolid();

        public abstract bool HasGradient();

        public abstract GxAR CreateFill(SxqR shape, bool flag = false);

        public abstract GxAR CreateFillFor(Qxqy geometry);

        public abstract NxQk CloneFill();

        public abstract override bool Equals(object obj);

        public abstract override int GetHashCode();

        public abstract double Evaluate(out NxQk result);

        /// <summary>
        /// Subclasses that do not override this property report false.
        /// </summary>
        public virtual bool Indeterminate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The casts to object keep the null checks from calling this operator again. Two nulls are
        /// equal, a null left side against a fill is unequal, and otherwise the left operand's
        /// Equals decides.
        /// </summary>
        public static bool operator ==(NxQk a, NxQk b)
        {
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
        /// Returns whatever CloneFill yields, typed as object for the ICloneable interface.
        /// </summary>
        public object Clone()
        {
            return this.CloneFill();
        }

        /// <summary>
        /// GetType reports the runtime type, so a subclass instance prints the subclass name rather
        /// than NxQk.
        /// </summary>
        public override string ToString()
        {
            return base.GetType().Name;
        }
    }
}
