/*
 * Abstract shape style built from a size, a sequence of colour stops and an array of border
 * vectors. Color comes from the first stop. Center and mm7P scale the first two border vectors by
 * a value derived from the size via RChr. Equals and GetHashCode both take all three pieces of
 * state into account.
 */
using System;
using System.Collections.Generic;
using QxQ9;
using nxAg;
using Wgh;
using vxqL = global::Geometry.Vector2D;
using SxqS;
using Shared.Numerics;

using yxAb;

namespace CxAe
{
    /// <summary>
    /// Shape base type.
    /// </summary>
    public abstract class sxAK : GxAR
    {
        #region Fields

        [System.Runtime.CompilerServices.SpecialName]
        public SxqS.SxqM km7k()
        {
            return size;
        }

        /// <summary>
        /// The size 
        /// </summary>

        [System.Runtime.CompilerServices.SpecialName]
        public void Vm73(SxqS.SxqM value)
        {
            size = value;
        }

        private SxqS.SxqM size;
        /// <summary>
        /// The stops 
        /// </summary>


        [System.Runtime.CompilerServices.SpecialName]
        public IEnumerable<QxQ9.WxQE> cm7K()
        {
            return stops;
        }


        [System.Runtime.CompilerServices.SpecialName]
        public void om7Q(IEnumerable<QxQ9.WxQE> value)
        {
            stops = value;
        }

        private IEnumerable<QxQ9.WxQE> stops;
        /// <summary>
        /// The borders 
        /// </summary>
        public global::Geometry.Vector2D[] jm7l;

        #endregion

        #region Properties

        /// <summary>
        /// Color.
        /// </summary>
        /// <value>The color.</value>
        public override NxAU Color
        {
            // Only the first stop counts, so later stops never change Color.
            get { return Wgh.zgc.First<QxQ9.WxQE>(cm7K()).Color; }
        }

        #endregion

        #region Methods

        public vxqL Center()
        {
            // Indexing needs jm7l to hold at least one element.
            return km7k().RChr() * jm7l[0];
        }
        public vxqL mm7P()
        {
            // Uses the second border vector, so jm7l needs at least two elements.
            return km7k().RChr() * jm7l[1];
        }


        #endregion
        #region Object override

        public override bool Equals(object obj)
        {
            var shapeBase = obj as sxAK;
            if (shapeBase == null) return false;

            // A null border array on either side makes the shapes unequal.
            if (jm7l == null || shapeBase.jm7l == null) return false;
            if (jm7l.Length != shapeBase.jm7l.Length) return false;
            for (int i = 0; i < jm7l.Length; i++)
                if (jm7l[i] != shapeBase.jm7l[i])
                    return false;

            if (this.cm7K() == null || shapeBase.cm7K() == null) return false;
            // Both stop sequences become indexable collections with a Length, so they can be
            // compared pairwise by position using DmA1.
            var stops = Wgh.zgc.vTqL<QxQ9.WxQE>(this.cm7K());
            var thatStops = Wgh.zgc.vTqL<QxQ9.WxQE>(shapeBase.cm7K());
            if (stops.Length != thatStops.Length) return false;
            for (int i = 0; i < stops.Length; i++)
                if (!stops[i].DmA1(thatStops[i]))
                    return false;

            // Width and height match within a tolerance of 1e-05, so 2.0 and 2.000001 count as
            // equal.
            if (!NumberExtensions.IsNear(this.km7k().Width, shapeBase.km7k().Width, 1e-05))
                return false;
            return NumberExtensions.IsNear(this.km7k().Height, shapeBase.km7k().Height, 1e-05);
        }

        public override int GetHashCode()
        {
            int hash = 0;
            // Border vectors, then stops, are folded with multiply-by-397 and XOR, and the size
            // hash is mixed in last; with no borders and no stops the result is 0*397 ^ size hash,
            // which is just the size hash.
            if (jm7l != null)
                hash = Wgh.zgc.OT4v<global::Geometry.Vector2D, int>(jm7l, hash, (hash2, stop) => (hash2 * 397) ^ stop.GetHashCode());
            if (cm7K() != null)
                hash = Wgh.zgc.OT4v<QxQ9.WxQE, int>(cm7K(), hash, (hash2, stop) => (hash2 * 397) ^ stop.GetHashCode());
            return (hash * 397) ^ km7k().GetHashCode();
        }

        #endregion
    }
}
