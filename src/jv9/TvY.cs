/*
 * Holds an optional options object of type TListOptions for a dC8.FCa subclass. It calls the VFwV
 * and dFwx hooks whenever that object is detached or attached.
 */
using Quaratia;
using Quaratia.Platform;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;

namespace jv9
{
    public abstract class TvY<TListOptions> : dC8.FCa
        where TListOptions : ag6.sgH
    {
        private TListOptions attachedOptions;

        public TListOptions r7xz() => attachedOptions;

        /// <summary>
        /// Any previous options are detached (VFwV) before the field changes, and the new ones are
        /// attached (dFwx) only when non-null, so passing null only detaches.
        /// </summary>
        public void R79r(TListOptions options)
        {
            if (attachedOptions != null)
                VFwV();

            attachedOptions = options;

            if (attachedOptions != null)
                dFwx();
        }

        protected virtual void dFwx() { }
        protected virtual void VFwV() { }
    }
}
