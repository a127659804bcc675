using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;

namespace E92
{
    /// <summary>
    /// The page's canvas, notes, style chain and adaptive views (build A holds the same class as
    /// oyUQ.gyUo). The chain holds the styles of the current view and its base views, then the
    /// page's own style.
    /// </summary>
    public abstract partial class f9C
    {
        private mRL.NRt diagram;
        private AnnotationModel.Annotation annotation;
        private errH.zrrU myStyle;
        private KrrO.Orr7 styleChain;
        private olb.ElV ownViewSet;
        private Guid currentViewId;

        /// <summary>One override style per adaptive view, keyed by view id.</summary>
        public readonly Dictionary<Guid, errH.zrrU> Jg34 = new Dictionary<Guid, errH.zrrU>();

        public mRL.NRt Diagram => diagram;

        /// <summary>
        /// Drops the diagram without disposing it (a master loaded only to copy its objects from;
        /// build C: SFf.d0xY). Build A also stamps a trace with the time and the caller's stack;
        /// that trace's separator is a hidden string, so that part is left out.
        /// </summary>
        public void OgRT()
        {
            diagram = null;
        }

        public AnnotationModel.Annotation Annotation => annotation;

        public virtual bool CanAnnotate => true;

        public KrrO.Orr7 bgif() => styleChain;

        public errH.zrrU MyStyle
        {
            get { return myStyle; }
            set
            {
                myStyle = value;
                SetChain(ChainFor(CurrentAdaptiveView));
            }
        }

        /// <summary>
        /// Rebuilds the chain for the current view and tells the listeners. Build A also puts a
        /// named style based on baseStyle at the end; its name is a hidden string, so that part
        /// is left out.
        /// </summary>
        public void YgRP(errH.zrrU baseStyle)
        {
            SetChain(ChainFor(CurrentAdaptiveView));
            RaiseStyleChanged(null);
        }

        /// <summary>The base style of the first style in the chain that overrides the base style setting; null when none does.</summary>
        public errH.zrrU EgiM() => (errH.zrrU)bgif().FirstOrDefault(style => style.jn17()?.Overridden == true)?.BaseStyle;

        /// <summary>
        /// Applies the settings to the page style, a base style first. In edit-all mode they go to
        /// the page's own style and leave every view style; else to the current view's chain.
        /// (Build A with b set also clears what the new base style sets, read from the document's
        /// page style sheet; build B's document holds no such sheet yet, so b is not used.)
        /// </summary>
        public void CgR8(List<qreK.PropertyValue> props, bool b)
        {
            props = props.OrderBy(prop => prop.Name != PName.BASE_STYLE).ToList();
            if (pFVH().EditAllAdaptive)
            {
                List<PName> names = props.Where(prop => prop.Overridden).Select(prop => prop.Name).ToList();
                foreach (errH.zrrU style in Jg34.Values)
                {
                    style.Clear(names);
                }
                new KrrO.Orr7(MyStyle).WnlS(props, null, this);
                RaiseStyleChanged(null);
                return;
            }
            bgif().WnlS(props, null, this);
        }

        public xrnm.wrnp Size => bgif().Size;

        public void Ggir(xrnm.wrnp size) => bgif().Size = size;

        /// <summary>The size of the current adaptive view, else the page's own.</summary>
        public xrnm.wrnp Mgiz() => CurrentAdaptiveView?.Size ?? Size;

        /// <summary>A master's own view set, else the document's set the page is laid out for.</summary>
        public olb.ElV AdaptiveViewSet => ownViewSet ?? pFVH()?.CnOS(AdaptiveViewSetId);

        public bool egiC() => AdaptiveViewSet != null;

        public dln.ulx CurrentAdaptiveView => egiC() ? N9O.N97.IgR5(this, currentViewId) : null;

        /// <summary>
        /// Gives the page a view set of its own; only masters (P9J.f9o) own one, on other pages
        /// this does nothing. Handlers get the old and new view counts, -1 meaning no set, before
        /// the set changes.
        /// </summary>
        public void agRt(olb.ElV viewSet)
        {
            if (!(this is P9J.f9o))
            {
                return;
            }
            viewSetChanged?.Invoke(this, new V56.i5U<int>(ownViewSet != null ? ownViewSet.Count() : -1, viewSet != null ? viewSet.Count() : -1));
            ownViewSet = viewSet;
        }

        /// <summary>
        /// Shows the document in view (its default view for null) until the result is disposed;
        /// null when the page already shows that view.
        /// </summary>
        public IDisposable IgRB(dln.ulx view = null)
        {
            dln.ulx current = CurrentAdaptiveView;
            if (MryA.pryg.op_Equality(view, current) || ((view == null || view.Default) && (current == null || current.Default)))
            {
                return null;
            }
            mryS.bryn doc = pFVH();
            dln.ulx oldView = doc.an2l();
            doc.nn2R(view ?? doc.DefaultAdaptiveView);
            ShowDocumentView();
            return new Disposal.DisposableAction(() =>
            {
                doc.nn2R(oldView);
                ShowDocumentView();
            });
        }

        /// <summary>
        /// A copy of the view set source for owner, with a new set id and new view ids; idMap maps
        /// old view ids to new. Base view ids follow the map, and a base outside the set falls
        /// back to the default view.
        /// </summary>
        public static olb.ElV cgic(object source, object owner, out Dictionary<Guid, Guid> idMap)
        {
            olb.ElV copy = (olb.ElV)((MryA.pryg)source).Copy((SzW.rz2)owner);
            copy.Id = Guid.NewGuid();
            idMap = new Dictionary<Guid, Guid>();
            foreach (dln.ulx view in copy.AdaptiveViews)
            {
                Guid newId = Guid.NewGuid();
                idMap[view.Id] = newId;
                view.Id = newId;
            }
            foreach (dln.ulx view in copy.AdaptiveViews)
            {
                view.BaseViewId = idMap.TryGetValue(view.BaseViewId, out Guid baseViewId) ? baseViewId : dln.ulx.JYNA;
            }
            return copy;
        }

        private void ShowDocumentView()
        {
            dln.ulx view = egiC() ? pFVH().CurrentAdaptiveView : null;
            currentViewId = view != null ? view.Id : dln.ulx.JYNA;
            SetChain(ChainFor(CurrentAdaptiveView));
            RaiseStyleChanged(null);
        }

        private KrrO.Orr7 ChainFor(dln.ulx view)
        {
            List<errH.zrrU> styles = new List<errH.zrrU>();
            // From the view up through its base views; the default view has no style of its own.
            for (dln.ulx current = view; current != null && !current.Default; current = current.gYNn())
            {
                if (Jg34.TryGetValue(current.Id, out errH.zrrU style))
                {
                    styles.Add(style);
                }
            }
            styles.Add(MyStyle);
            return new KrrO.Orr7(styles);
        }

        private void SetChain(KrrO.Orr7 chain)
        {
            styleChain = chain;
            chain.YnlM((sender, args) => RaiseStyleChanged(args));
        }

        private void RaiseStyleChanged(u7n.R7b<PName> args)
        {
            styleChain.CnlR();
            styleChanged?.Invoke(this, args ?? new u7n.R7b<PName>());
        }
    }
}
