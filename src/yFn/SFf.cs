using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace yFn
{
    /// <summary>
    /// Build C's base for pages, masters and panel states: a package that owns one diagram.
    /// Build A holds the same class as oyUQ.gyUo, build B as DocumentObjectBase.
    /// </summary>
    public abstract class SFf : gzw.qzn
    {
        private static readonly IxEventType[] supportedEvents =
        {
            IxEventType.OnLoad,
            IxEventType.OnResize,
            IxEventType.OnScroll,
            IxEventType.OnScrollUp,
            IxEventType.OnScrollDown,
            IxEventType.OnClick,
            IxEventType.OnDoubleClick,
            IxEventType.OnContextMenu,
            IxEventType.OnMouseMove,
            IxEventType.OnKeyDown,
            IxEventType.OnKeyUp,
            IxEventType.OnAdaptiveViewChange
        };

        private pJE.tJh diagram;

        /// <summary>
        /// Set to true when this object has no adaptive view set of its own yet (read from older
        /// files); null when the file did not say.
        /// </summary>
        public bool? q0if;

        protected SFf(Guid id, Guid packageId) : base(id, packageId)
        {
            diagram = new pJE.tJh(this, new YJv.oJ2[0]);
        }

        public pJE.tJh Diagram
        {
            get { return diagram; }
        }

        public nF8.qFa DiagramObjects
        {
            get { return Diagram.DiagramObjects; }
        }

        /// <summary>The interaction events a page, master or panel state can handle.</summary>
        public IEnumerable<IxEventType> u0ix()
        {
            return supportedEvents;
        }

        public virtual bool CanAnnotate
        {
            get { return true; }
        }

        /// <summary>Disposes the diagram and drops it, then the package itself.</summary>
        public override void Dispose()
        {
            if (Diagram != null)
            {
                Diagram.Dispose();
                diagram = null;
            }
            base.Dispose();
        }
    }
}
