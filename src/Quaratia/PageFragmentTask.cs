/*
 * Resolves the page fragment for one element id in one of three ways: it reuses a stored fragment,
 * asks the document to create one, or builds one when both give nothing. DoWork does the lookup or
 * the creation. OnFinished fills in a missing fragment, adds it to the document and the store, and
 * registers the result in the registry before the base completion runs.
 */
namespace Quaratia
{
    using System;

    public class PageFragmentTask : FragmentTask
    {
        private readonly Guid _elementId;

        private readonly string _type;

        private readonly FragmentSource _source;

        private Fragment _frameSavedState;

        private readonly ResultRegistry _registry;

        private readonly PageDocument _document;

        public Fragment PageFragment
        {
            get
            {
                return this._frameSavedState;
            }

            private set
            {
                this._frameSavedState = value;
            }
        }

        public ResultRegistry Registry
        {
            get
            {
                return this._registry;
            }
        }

        public PageDocument Document
        {
            get
            {
                return this._document;
            }
        }

        public PageFragmentTask(PageDocument document, ResultRegistry registry, Guid elementId, string type)
        {
            this._document = document;
            this._registry = registry;
            this._elementId = elementId;
            this._type = type;
        }

        protected override void DoWork()
        {
            // The store is keyed by the element id paired with Guid.Empty. The fragment is read
            // from the store only when that key is present; otherwise the document creates one of
            // the task's type.
            if (this._source != null && this._source.GetStore().ContainsKey(this._elementId, Guid.Empty, false))
            {
                this.PageFragment = (Fragment)this._source.GetStore()[this._elementId, Guid.Empty];
            }
            else
            {
                this.PageFragment = (Fragment)this.Document.CreateFragment(this._elementId, this._type);
            }
        }

        protected override void OnFinished(EventArgs e)
        {
            if (this.PageFragment == null)
            {
                FragmentStore store = this._source != null ? this._source.GetStore() : null;
                // Only a type equal to resource 13500 gets a TypedPageFragment. Every other type,
                // including one differing only in case, falls back to DefaultPageFragment.
                if (this._type.Equals(StringResources.Get(13500)))
                {
                    this.PageFragment = new TypedPageFragment((IDiagramModel)this.Document.Model, store);
                }
                else
                {
                    this.PageFragment = new DefaultPageFragment((IDiagramModel)this.Document.Model, store);
                }

                // A read-only model keeps the new fragment out of the document and leaves its
                // element id unset, but the fragment is still cached and registered.
                if (!this.Document.Model.IsReadOnly)
                {
                    this.PageFragment.SetElementId(this._elementId);
                    this.Document.AddFragment(this.PageFragment, null);
                }

                if (this._source != null)
                {
                    this._source.GetStore()[this._elementId, Guid.Empty] = this.PageFragment;
                }
            }

            ResultRegistry registry = this.Registry;
            if (registry != null)
            {
                registry.Register(typeof(Fragment), this.PageFragment);
            }

            base.OnFinished(e);
        }
    }
}
