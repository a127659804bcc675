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

        private Rxx1.cxx5 ownStyle;
        private gmu.Cmq adaptiveViewSet;
        private readonly Dictionary<Guid, Rxx1.cxx5> adaptiveStyles = new Dictionary<Guid, Rxx1.cxx5>();
        private IFe.lFK ixMap;

        /// <summary>
        /// The id of the adaptive view set a page uses, found in its document; a master holds its
        /// own set instead (i0aW).
        /// </summary>
        internal Guid StoredAdaptiveViewSetId;

        public YJW.mJD Annotation { get; set; }

        /// <summary>The object's own style; an object that has none yet gets an empty one.</summary>
        public Rxx1.cxx5 f0aU()
        {
            return ownStyle ?? (ownStyle = new Rxx1.cxx5(this, Guid.NewGuid()));
        }

        protected virtual Rxx1.cxx5 DefaultStyle
        {
            get { return uCEn().PageStyleSheet.DefaultStyle; }
        }

        /// <summary>
        /// The style of each view of the object's set, by view id; a view without one gets an empty
        /// style as it is enumerated.
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, Rxx1.cxx5>> F0iw()
        {
            foreach (Jm8.Pma view in RFO.SF0.AdaptiveViews(this))
            {
                Rxx1.cxx5 style;
                if (!adaptiveStyles.TryGetValue(view.Id, out style))
                {
                    style = new Rxx1.cxx5(this, Guid.NewGuid());
                    adaptiveStyles[view.Id] = style;
                }
                yield return new KeyValuePair<Guid, Rxx1.cxx5>(view.Id, style);
            }
        }

        /// <summary>The object's interaction map; an object that has none yet gets an empty one.</summary>
        public IFe.lFK jCaS()
        {
            return ixMap ?? (ixMap = new IFe.lFK(this, Guid.NewGuid()));
        }

        /// <summary>Adds a handler for changes to the settings of the object's own style.</summary>
        public void Q0ii(EventHandler<uv8.Tvu<PName>> handler)
        {
            f0aU().smBx(handler);
        }

        /// <summary>Removes a handler that Q0ii added.</summary>
        public void J0ig(EventHandler<uv8.Tvu<PName>> handler)
        {
            f0aU().ImBa(handler);
        }

        /// <summary>
        /// A master's own view set when one was given, else the set of the document with the
        /// stored id; null when there is none.
        /// </summary>
        public gmu.Cmq AdaptiveViewSet
        {
            get
            {
                if (adaptiveViewSet != null)
                {
                    return adaptiveViewSet;
                }
                wxsG.ixs8 document = uCEn();
                return document != null ? document.KmTz(StoredAdaptiveViewSetId) : null;
            }
        }

        /// <summary>Gives a master its own view set (a page's comes from its document).</summary>
        public void i0aW(gmu.Cmq set)
        {
            adaptiveViewSet = set;
        }

        /// <summary>True when the object has an adaptive view set.</summary>
        public bool W0is()
        {
            return AdaptiveViewSet != null;
        }

        public Guid AdaptiveViewSetId
        {
            get { return W0is() ? AdaptiveViewSet.Id : Guid.Empty; }
        }

        /// <summary>
        /// The view of this object's set that the document edits now (its forced view, else its
        /// current one); an id the set lacks gives the set's default view. Null without a set.
        /// </summary>
        public Jm8.Pma CurrentAdaptiveView
        {
            get
            {
                if (!W0is())
                {
                    return null;
                }
                wxsG.ixs8 document = uCEn();
                Jm8.Pma view = document.Im0p() ?? document.CurrentAdaptiveView;
                return RFO.SF0.P0xb(this, view != null ? view.Id : Guid.Empty);
            }
        }

        /// <summary>The size set in the object's own style, else in its default style.</summary>
        public global::Quaratia.SizeD Size
        {
            get
            {
                dxd7.PropertyValue size = f0aU()[PName.SIZE] ?? DefaultStyle[PName.SIZE];
                return size != null ? (global::Quaratia.SizeD)size.LCyV() : default(global::Quaratia.SizeD);
            }
        }

        /// <summary>Sets the size in the object's own style when it differs from Size.</summary>
        public void b0aJ(global::Quaratia.SizeD value)
        {
            if (Size != value)
            {
                f0aU().JmWf(PName.SIZE, value);
            }
        }

        /// <summary>The current adaptive view's size when there is one, else Size.</summary>
        public global::Quaratia.SizeD m0iB()
        {
            Jm8.Pma view = CurrentAdaptiveView;
            return view != null ? new global::Quaratia.SizeD(view.Width, view.Height) : Size;
        }

        /// <summary>
        /// Makes view the document's editing view until the returned scope is disposed, which puts
        /// the previous one back. Returns null when view is already current, so callers must allow
        /// for a null scope.
        /// </summary>
        public IDisposable M0ay(Jm8.Pma view)
        {
            if (view == CurrentAdaptiveView)
            {
                return null;
            }
            wxsG.ixs8 document = uCEn();
            return RUk.lUN.HTWS<Jm8.Pma>(document.sm0X, document.Im0p(), view);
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
