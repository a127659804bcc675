/*
 * Holds one background operation model for a view and lets subclasses react when it changes.
 * Setting Model calls OnModelDetaching while the old model is still stored, then stores the new
 * one and calls OnModelAttached.
 */
namespace mjF
{
    public abstract class ModelBoundView<TModel> : g0X.r0p
       where TModel : H85.BackgroundOperation
    {
        private TModel model;

        public TModel Model
        {
            get { return model; }
            set
            {
                // Neither hook runs for null, and assigning the same model again still detaches
                // and re-attaches it.
                if (model != null)
                    OnModelDetaching();

                model = value;

                if (model != null)
                    OnModelAttached();
            }
        }

        // The model under the names build C's views call it by (MZ6.oZZ).
        public TModel FhZi() { return Model; }

        public void ihZg(TModel value) { Model = value; }

        protected virtual void OnModelAttached()
        { }

        protected virtual void OnModelDetaching()
        { }
    }
}
