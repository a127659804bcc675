namespace Ui.ViewModels
{
    /// <summary>
    /// Component that holds a model and is notified when it is attached or detached
    /// </summary>
    public abstract class ModelComponent<TModel> : KUeR.rUeC where TModel : srJp.VrJ2
    {
        private TModel model;

        public TModel Model
        {
            get => model;
            set
            {
                // The old model is notified before the field changes, so OnModelDetaching still
                // sees it through Model.
                if (model is not null)
                {
                    OnModelDetaching();
                }
                model = value;
                // Assigning null only detaches, and assigning the same instance again detaches and
                // then reattaches it.
                if (model is not null)
                {
                    OnModelAttached();
                }
            }
        }

        protected virtual void OnModelAttached()
        {
        }

        protected virtual void OnModelDetaching()
        {
        }

        protected ModelComponent()
        {
        }
    }
}
