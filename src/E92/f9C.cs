using System;

namespace E92
{
    public abstract class f9C : SzW.rz2
    {
        protected f9C(Guid id, Guid packageId) : base(id, packageId)
        {
        }

        private Guid adaptiveViewSetId;

        /// <summary>The adaptive view set the page is laid out for.</summary>
        public Guid AdaptiveViewSetId => adaptiveViewSetId;

        /// <summary>Switches the page to another adaptive view set (VLs.ULP commits and undoes this).</summary>
        public void IgRz(Guid id)
        {
            adaptiveViewSetId = id;
        }
    }
}
