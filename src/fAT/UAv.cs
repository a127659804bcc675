/*
 * Abstract base for tree rows that store an integer index set by their owner. It supplies a
 * default screen location and a default text that subclasses override. When NFd4 is raised, it
 * calls WYUT(false, false).
 */
using DrxM;
using Ywq;

namespace fAT
{
    public abstract class UAv : Gwu
    {
        private int index;

        [System.Runtime.CompilerServices.SpecialName]
        public int XjB9() => index;

        [System.Runtime.CompilerServices.SpecialName]
        public void djBm(int value)
        {
            index = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public virtual irxv.srxh tFIq()
        {
            // Adds the owner's location to this row's location, or uses BcjK when there is no
            // owner, then shifts the result up by 2. For example, Location (0,20) with the owner
            // at (5,100) gives (5,118).
            Qw3.kwG owner = xYQN();
            System.Nullable<irxv.srxh> ownerLocation = owner != null ? new System.Nullable<irxv.srxh>(owner.Location) : null;

            irxv.srxh location = Location;
            System.Nullable<irxv.srxh> combined = ownerLocation.HasValue ? new System.Nullable<irxv.srxh>(location + ownerLocation.GetValueOrDefault()) : null;

            irxv.srxh result = combined.HasValue ? combined.GetValueOrDefault() : irxv.srxh.BcjK;
            return result + new irxv.srxh(0.0, -2.0);
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected virtual string iFIz() => "없";

        /// <summary>
        /// The index is set before any subclass constructor body runs. The subclasses shown here
        /// pass -1.
        /// </summary>
        protected UAv(int value)
        {
            djBm(value);
        }

        protected override void NFd4(System.EventArgs args)
        {
            WYUT(false, false);
        }
    }
}
