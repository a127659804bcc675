using System;
using Quaratia.Platform.ObjectPersistanceContext;

namespace wxsG
{
    /// <summary>
    /// Build C's document model: the root package that every package of a project points to
    /// through uCEn() (build A holds it as uODH.DOD9). VJc.ProjectDocument is the concrete
    /// document.
    /// </summary>
    public abstract partial class ixs8 : gzw.qzn
    {
        private readonly DesignDocumentType documentType;

        /// <summary>A stored document being loaded; its parts are attached as they load.</summary>
        protected ixs8(Guid id, Guid packageId) : base(id, packageId)
        {
            SmMg(this);
        }

        /// <summary>The kind of document: a project or a widget library.</summary>
        public DesignDocumentType sm03() => documentType;

        /// <summary>Documents measure their objects' sizes on the border box.</summary>
        public Quaratia.Platform.BoxModel BoxModel => Quaratia.Platform.BoxModel.BorderBox;

        /// <summary>The note fields of the document's widgets.</summary>
        public wxHE.VxHh DiagramObjectAnnotationFieldSet { get; set; }

        /// <summary>The note fields of the document's pages.</summary>
        public wxHE.VxHh PageFragmentAnnotationFieldSet { get; set; }

        public dml.smr GlobalVariableSet { get; set; }

        /// <summary>Whether the document holds a package with that id.</summary>
        public bool Jm0O(Guid packageId) => Wm04(packageId) != null;

        private bool? editAllAdaptiveOverride;

        /// <summary>
        /// Makes edits apply to every adaptive view until the returned scope is disposed, which
        /// restores the previous override (build A's DOD9.GOD3(true)).
        /// </summary>
        public IDisposable ImTj() => Disposables.DisposableAction.Swap<bool?>(value => editAllAdaptiveOverride = value, editAllAdaptiveOverride, true);

        private readonly global::Events.WeakEvent<u2I.d25<int>> adaptiveViewsChangedHandlers = new global::Events.WeakEvent<u2I.d25<int>>();
        private readonly global::Events.WeakEvent<u2I.d25<int>> adaptiveViewSetChangedHandlers = new global::Events.WeakEvent<u2I.d25<int>>();
        private pxsC.gxsT rootObject;

        /// <summary>Points (pixels) per document unit, the base DPI of text sizes.</summary>
        public double Sm0E() => 72.0;

        /// <summary>The object the document is edited in now (the open page or master), or null.</summary>
        public pxsC.gxsT zm0D() => rootObject;

        public void Pm07(pxsC.gxsT value)
        {
            rootObject = value;
        }

        /// <summary>Adds a handler for a change of the views of the current view set.</summary>
        public void XmvP(EventHandler<u2I.d25<int>> handler) => adaptiveViewsChangedHandlers.Add(handler, true);

        /// <summary>Removes a handler that XmvP added.</summary>
        public void hmvk(EventHandler<u2I.d25<int>> handler) => adaptiveViewsChangedHandlers.Remove(handler);

        /// <summary>
        /// Adds a handler for a change of the current view set; it gets the old and new view
        /// counts, -1 meaning no set.
        /// </summary>
        public void LmvO(EventHandler<u2I.d25<int>> handler) => adaptiveViewSetChangedHandlers.Add(handler, true);

        /// <summary>Removes a handler that LmvO added.</summary>
        public void EmvR(EventHandler<u2I.d25<int>> handler) => adaptiveViewSetChangedHandlers.Remove(handler);

        /// <summary>
        /// Views changing inside the current set are told both as a views change and as a set
        /// change.
        /// </summary>
        private void OnAdaptiveViewSetViewsChanged(object sender, u2I.d25<int> e)
        {
            adaptiveViewsChangedHandlers.Raise(this, e);
            adaptiveViewSetChangedHandlers.Raise(this, e);
        }
    }
}
