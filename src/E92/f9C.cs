using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace E92
{
    public abstract partial class f9C : SzW.rz2
    {
        protected f9C(Guid id, Guid packageId) : base(id, packageId)
        {
        }

        private readonly mryS.bryn document;
        private readonly Tz6.xzH cache;

        /// <summary>
        /// A new page of the document, with fresh ids (Jnjw binds it to a stored package), that
        /// reads the packages it refers to through the cache.
        /// </summary>
        protected f9C(mryS.bryn document, Tz6.xzH cache) : base(Guid.NewGuid(), Guid.NewGuid())
        {
            this.document = document;
            this.cache = cache;
        }

        /// <summary>The document the page was made for, else the one its owner belongs to.</summary>
        public override mryS.bryn pFVH() => document ?? base.pFVH();

        public override Tz6.xzH HF3S() => cache;

        private Guid adaptiveViewSetId;

        /// <summary>The adaptive view set the page is laid out for.</summary>
        public Guid AdaptiveViewSetId => adaptiveViewSetId;

        /// <summary>Switches the page to another adaptive view set (VLs.ULP commits and undoes this).</summary>
        public void IgRz(Guid id)
        {
            adaptiveViewSetId = id;
        }

        private static readonly IxEventType[] supportedEvents =
        {
            IxEventType.OnLoad, IxEventType.OnResize, IxEventType.OnScroll, IxEventType.OnScrollUp,
            IxEventType.OnScrollDown, IxEventType.OnClick, IxEventType.OnDoubleClick, IxEventType.OnContextMenu,
            IxEventType.OnMouseMove, IxEventType.OnKeyDown, IxEventType.OnKeyUp, IxEventType.OnAdaptiveViewChange
        };

        private EventHandler<u7n.R7b<PName>> styleChanged;
        private EventHandler<V56.i5U<int>> viewSetChanged;

        public bool? ng3m;

        /// <summary>The interaction events a page offers.</summary>
        public IEnumerable<IxEventType> jg3g() => supportedEvents;

        public void jg3n(EventHandler<u7n.R7b<PName>> handler) => styleChanged -= handler;

        public void fg3Y(EventHandler<u7n.R7b<PName>> handler) => styleChanged += handler;

        public void Wg3E(EventHandler<V56.i5U<int>> handler) => viewSetChanged -= handler;

        /// <summary>Handlers get the old and new view counts of the view set, -1 meaning no set.</summary>
        public void ng3I(EventHandler<V56.i5U<int>> handler) => viewSetChanged += handler;
    }
}
