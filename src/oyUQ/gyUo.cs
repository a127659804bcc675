/*
 * Abstract base for document roots that own a diagram, a layered style chain and an interaction,
 * with extra handling when the instance is an IyUx or a MasterRootObject. Style resolution runs
 * through TyAG: zyU2 builds a chain from the current adaptive view's styles, MyStyle and
 * DefaultStyle, ayOK installs it and subscribes to its changes, and GyUa clears resolved values
 * before notifying style listeners. Update keeps currentViewId in step with the chosen view and
 * then updates the diagram. After loading, yLCi upgrades older data, remaps view and container
 * ids, rebuilds the style cache, attaches diagram events and ends the loading state. Dispose tears
 * down in stages recorded in lifecycleState, after which nyOu throws.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;

using aAHd;
using B12G;
using BIpd;
using byyy;
using C18p;
using Quaratia.DataModel.Properties;
using cOam;
using cOf5;
using COnD;
using cOvH;
using CO4U;
using cyM2;
using dArd;
using DArE;
using dLvA;
using EAkj;
using eI6b;
using eIpl;
using eOKA;
using eVaz;
using fAA5;
using gAlY;
using GO01;
using ValueModel;
using hOS0;
using iA1F;
using iOnT;
using iygO;
using KABK;
using KVZ4;
using lIy9;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using lOnM;
using LVaf;
using LVWU;
using mIKp;
using MasterEvents;
using OOzw;
using pIyO;
using q15X;
using qyUr;
using SIDp;
using SVST;
using tA1v;
using tV0a;
using TycJ;
using UO7f;
using UO8i;
using uODH;
using uOlY;
using VOPp;
using vyxV;
using wORE;
using XA19;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xIFu;
using zVPW;

namespace oyUQ
{
    public abstract class gyUo : GOad, OOXz.nOXp, TOf6.sOfR, yIpt, VIph.eIpm, KAAP
    {
        /// <summary>
        /// Fixed list that QyAO returns for every instance, filled once by the static constructor
        /// in the order shown there.
        /// </summary>
        private static readonly IxEventType[] supportedEvents;
        /// <summary>
        /// Created on the first subscription to Pya4, so RaiseChanged has nothing to raise until
        /// then.
        /// </summary>
        private SimpleWeakEvent changeHandlers;
        /// <summary>
        /// Zero while live; Dispose sets it to 1000 before the diagram teardown, 2000 before the
        /// annotation, 3000 before style references are dropped and 4000 before base.Dispose, and
        /// IsDisposed treats 4000 or more as disposed.
        /// </summary>
        private int lifecycleState;
        /// <summary>
        /// True from construction until yLCi finishes; while set, diagram add and remove
        /// notifications are not forwarded to OnDiagramObjectChanged.
        /// </summary>
        private bool isLoading;
        public string ByAY;
        private xID2 diagram;
        /// <summary>
        /// Holds the active style chain that nyOu returns; its Overridden flag changes how ayOK,
        /// Update and syOc behave, and Dispose sets it to null.
        /// </summary>
        protected kVS9<HA1L> TyAG;
        private WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>> styleChangedHandlers;
        private gOzE myStyle;
        /// <summary>
        /// Styles for each adaptive view, keyed by view id; AdaptiveStyle adds entries on demand,
        /// hyO1 moves entries when view ids change and yLCi drops entries whose value is null.
        /// </summary>
        internal readonly Dictionary<Guid, gOzE> QyAt;
        /// <summary>
        /// Id of the view the style chain was last built for; Update compares the requested view
        /// with it to detect a view change.
        /// </summary>
        private Guid currentViewId;
        private nArt styleCache;
        /// <summary>
        /// Read by the AdaptiveViewSet getter only for MasterRootObject instances and written only
        /// by AyOg and yLCi on such instances.
        /// </summary>
        private AdaptiveViewSet ownViewSet;
        /// <summary>
        /// View set id used by IyUx instances: the AdaptiveViewSet getter resolves it through
        /// rFrX().FODE, and ayON and yLCi assign it.
        /// </summary>
        internal Guid qyAo;
        private readonly WeakEvent<M150<int>> viewSetChangedHandlers;
        private SimpleWeakEvent resizedHandlers;
        /// <summary>
        /// Filled by ayON when the view set changes; AyOy walks these mappings to move view styles
        /// onto the ids of the views they now match.
        /// </summary>
        private List<AOnA> viewMappings;
        public bool? vyAn;
        /// <summary>
        /// Gates EyOM and the call to RemapReferences in yLCi.
        /// </summary>
        private bool trackContainment;
        /// <summary>
        /// Maps an object's bORZ id to the bORZ id of its outermost container, filled lazily by
        /// EyOM.
        /// </summary>
        private Dictionary<Guid, Guid> containerIds;
        /// <summary>
        /// References handed up by nested roots during their RemapReferences so that the owner
        /// resolves them against its merged id map.
        /// </summary>
        private List<AygU> pendingReferences;
        public VALe.XALn yyAX;
        /// <summary>
        /// Scratch set that UyOb fills through CollectColor; it is cleared at the start and at the
        /// end of each UyOb run.
        /// </summary>
        private readonly PVPe<qAlB> usedColors;
        private QIK2 annotation;
        private SimpleWeakEvent interactionHandlers;
        private pyc8 interaction;
        /// <summary>
        /// Event types taken from the interaction by KyAU and cL6O, waiting to be handed to the
        /// interaction's YyVT by AyOG.
        /// </summary>
        private readonly PVPe<IxEventType> pendingEventTypes;
        private DOKO typeInfo;

        static gyUo()
        {
            DLvO.MTTr();
            supportedEvents = new IxEventType[]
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
        }

        /// <summary>
        /// Starts in the loading state through tyOn(true), so diagram events are ignored until yLCi
        /// ends it.
        /// </summary>
        protected gyUo(Guid id, Guid packageId) : base(id, packageId)
        {
            DLvO.MTTr();
            ByAY = ELQe.ULf1(310220);
            TyAG = new kVS9<HA1L>(null, true);
            QyAt = new Dictionary<Guid, gOzE>();
            currentViewId = eOn7.bOeu;
            qyAo = Guid.Empty;
            viewSetChangedHandlers = new WeakEvent<M150<int>>();
            viewMappings = new List<AOnA>();
            usedColors = new PVPe<qAlB>();
            pendingEventTypes = new PVPe<IxEventType>();
            tyOn(true);
        }

        /// <summary>
        /// The weak handler list is created on the first add; a remove before any add returns
        /// without doing anything.
        /// </summary>
        public event EventHandler Pya4
        {
            add
            {
                if (changeHandlers == null)
                {
                    changeHandlers = new SimpleWeakEvent();
                }
                changeHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = changeHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// Raises Pya4 with the given args; when nothing ever subscribed the list is null and the
        /// call returns at once.
        /// </summary>
        private void RaiseChanged(EventArgs args)
        {
            SimpleWeakEvent handlers = changeHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, args);
        }

        /// <summary>
        /// Evaluates true when XOaW() is true or lifecycleState has been raised above zero, which
        /// in the shown code happens only once Dispose starts.
        /// </summary>
        private bool IsInitialized
        {
            get
            {
                return XOaW() || lifecycleState > 0;
            }
        }

        /// <summary>
        /// Becomes true when XOaW() is true or Dispose reaches its last stage; nyOu checks it
        /// before returning the chain.
        /// </summary>
        private bool IsDisposed
        {
            get
            {
                return XOaW() || lifecycleState >= 4000;
            }
        }

        public bool wyOv()
        {
            return isLoading;
        }

        public void tyOn(bool value)
        {
            isLoading = value;
        }

        /// <summary>
        /// Virtual factory for the diagram, built with this object as its owner; subclasses can
        /// override it to supply a different xID2.
        /// </summary>
        protected virtual xID2 uL6f()
        {
            return new xID2((GOad)this);
        }

        /// <summary>
        /// The diagram's collection events are detached before it is disposed so it stops calling
        /// back into this object; ByAY is then overwritten with the current time and tick count,
        /// and Diagram is cleared only when one existed.
        /// </summary>
        public override void Dispose()
        {
            lifecycleState = 1000;
            if (Diagram != null)
            {
                DetachDiagramEvents();
                Diagram.Dispose();
                ByAY = DateTime.Now.ToString() + ELQe.ULf1(227446) + Environment.TickCount.ToString();
                Diagram = null;
            }
            lifecycleState = 2000;
            if (Annotation != null)
            {
                Annotation.Dispose();
            }
            lifecycleState = 3000;
            TyAG = null;
            myStyle = null;
            lifecycleState = 4000;
            base.Dispose();
        }

        /// <summary>
        /// Disposes nested content reachable from the diagram: each repeater as a whole, every
        /// state of each dynamic panel, and the master held by each reference object.
        /// </summary>
        public void jyUv()
        {
            if (Diagram == null)
            {
                return;
            }
            IEnumerable<FI6j> objects = DiagramObjectExtensions.Descendants(Diagram.DiagramObjects, true, true, true, true, false, false, null);
            // The matching objects are copied into a list before any disposal runs, so disposing
            // nested content does not change the sequence being walked.
            List<FI6j> owners = mVap.lVD1<FI6j>(mVap.CVkx<FI6j>(objects, new gVah<FI6j, bool>(x => x is ReferenceDiagramObject || x is DynamicPanel || x is Repeater)));
            foreach (FI6j obj in owners)
            {
                Repeater repeater = obj as Repeater;
                DynamicPanel panel = obj as DynamicPanel;
                if (repeater != null)
                {
                    repeater.Dispose();
                }
                else if (panel != null)
                {
                    foreach (syMJ state in panel.PanelStates)
                    {
                        state.Dispose();
                    }
                }
                else
                {
                    ReferenceDiagramObject rdo = obj as ReferenceDiagramObject;
                    if (rdo != null)
                    {
                        rdo.DisposeMaster();
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the entry for kFra() in rFrX() and refreshes it with the value from
        /// lyUF.QyUL.XyUH(this); nothing happens when rFrX() is null or no entry is found.
        /// </summary>
        private void RefreshHeadEntry()
        {
            if (rFrX() == null)
            {
                return;
            }
            uOlo.mOlh entry = rFrX().gODS(kFra());
            if (entry != null)
            {
                entry.HOlZ(lyUF.QyUL.XyUH(this));
            }
        }

        /// <summary>
        /// Reads Diagram without a null check, so it needs a live diagram; the thumbnail size comes
        /// from YASM applied to the diagram bounds, and the rendered image is disposed once it has
        /// been encoded as JPEG into the returned stream.
        /// </summary>
        public Stream kyUe()
        {
            global::Geometry.Rect bounds = Diagram.IICi(false);
            using (xAkT image = zyU0(eAZd.PAZt.YASM(bounds.Size, 256d, 16d), true))
            {
                return image.bFNq(Quaratia.Platform.AxImageFormat.Jpg, false);
            }
        }

        /// <summary>
        /// Renders the diagram at the given size inside a RepeaterFunctions.WyPt scope that ends
        /// after rendering; with no diagram or no objects it returns a blank image instead.
        /// </summary>
        public xAkT zyU0(Size2D size, bool flag = true)
        {
            if (Diagram == null || DiagramObjects.IsEmpty())
            {
                xAkU.PAk1 renderer;
                xAkT image = C123.D1px().QFND(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out renderer, false, flag);
                // Blank result: the jAt1 fill is painted over the rectangle made from size + 1d,
                // and the renderer is disposed before the image is returned.
                fABu background = fABu.jAt1();
                Size2D area = size + 1d;
                renderer.aFg7(background.pABp(), area.ToRect());
                renderer.Dispose();
                return image;
            }
            using (RepeaterFunctions.WyPt(Diagram))
            {
                return Diagram.WICn(size, true);
            }
        }

        /// <summary>
        /// Called at the end of yLCi, so objects added or removed while loading never reach these
        /// handlers.
        /// </summary>
        private void AttachDiagramEvents()
        {
            Diagram.DiagramObjects.Tyxp(new EventHandler<GVWy<FI6j>>(OnDiagramObjectAdded));
            Diagram.DiagramObjects.syrr(new EventHandler<GVWy<FI6j>>(OnDiagramObjectRemoved));
        }

        /// <summary>
        /// Passes new delegates for the same two methods, which compare equal to the ones added in
        /// AttachDiagramEvents.
        /// </summary>
        private void DetachDiagramEvents()
        {
            Diagram.DiagramObjects.uyxz(new EventHandler<GVWy<FI6j>>(OnDiagramObjectAdded));
            Diagram.DiagramObjects.xyrg(new EventHandler<GVWy<FI6j>>(OnDiagramObjectRemoved));
        }

        /// <summary>
        /// Adds and removals are handled alike, and only once loading has ended.
        /// </summary>
        private void OnDiagramObjectAdded(object sender, GVWy<FI6j> value)
        {
            if (!wyOv())
            {
                OnDiagramObjectChanged(value.Value);
            }
        }

        private void OnDiagramObjectRemoved(object sender, GVWy<FI6j> value)
        {
            if (!wyOv())
            {
                OnDiagramObjectChanged(value.Value);
            }
        }

        /// <summary>
        /// Only HOlB objects trigger a refresh of the zOal() entry; other object types are ignored.
        /// </summary>
        private void OnDiagramObjectChanged(FI6j obj)
        {
            if (obj is HOlB)
            {
                zOal().HOlZ(lyUF.QyUL.XyUH(this));
            }
        }

        public xID2 Diagram
        {
            get
            {
                return diagram;
            }
            private set
            {
                diagram = value;
            }
        }

        /// <summary>
        /// Explicit KAAP implementation that exposes the same diagram instance.
        /// </summary>
        HAA8.XAA4 KAAP.Diagram
        {
            get
            {
                return Diagram;
            }
        }

        /// <summary>
        /// Reads through Diagram, so it throws once wyUK or Dispose has cleared the diagram.
        /// </summary>
        public tyxc DiagramObjects
        {
            get
            {
                return Diagram.DiagramObjects;
            }
        }

        /// <summary>
        /// Drops the diagram reference without disposing it or detaching its events, recording the
        /// time, tick count and current stack trace in ByAY.
        /// </summary>
        public void wyUK()
        {
            ByAY = DateTime.Now.ToString() + ELQe.ULf1(227446) + Environment.TickCount + Environment.NewLine + Environment.StackTrace;
            Diagram = null;
        }

        /// <summary>
        /// Base of every chain: MyStyle first, then the page style sheet's default style; zyU2 puts
        /// the adaptive view styles ahead of these two.
        /// </summary>
        private HA1L BaseStyleChain()
        {
            return new HA1L(new gOzE[] { MyStyle, DefaultStyle });
        }

        /// <summary>
        /// Guards every reader of the active chain, so Size, GyUa and the style methods throw once
        /// Dispose has reached its last stage.
        /// </summary>
        public HA1L nyOu()
        {
            if (IsDisposed)
            {
                throw new Exception(ELQe.ULf1(310298));
            }
            return TyAG.Value;
        }

        /// <summary>
        /// When TyAG is overridden, the incoming chain is collapsed by CreateStyle into one style
        /// and installed with ResolveInheritance off, without any subscription. Otherwise the old
        /// chain is unsubscribed before being replaced and the new one, if not null, is subscribed
        /// so its property changes reach GyUa.
        /// </summary>
        public void ayOK(HA1L chain)
        {
            if (TyAG.Overridden)
            {
                kVS9<HA1L> holder = TyAG;
                HA1L overrideChain = new HA1L(new gOzE[] { chain.CreateStyle(ELQe.ULf1(310374)) });
                overrideChain.ResolveInheritance = false;
                holder.Value = overrideChain;
                return;
            }
            if (TyAG.Value != null)
            {
                TyAG.Value.PropertiesChanged -= new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>>(OnStyleChainChanged);
            }
            TyAG.Value = chain;
            if (TyAG.Value == null || TyAG.Overridden)
            {
                return;
            }
            TyAG.Value.PropertiesChanged += new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>>(OnStyleChainChanged);
        }

        /// <summary>
        /// Forwards the chain's property-change args so listeners receive the same property names.
        /// </summary>
        private void OnStyleChainChanged(object sender, QuaratiaRP.Shapes.TooltipEventArgs<PName> args)
        {
            GyUa(args);
        }

        /// <summary>
        /// Adds a weak listener for style changes; the list is created on first use.
        /// </summary>
        public void myAM(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>> handler)
        {
            if (styleChangedHandlers == null)
            {
                styleChangedHandlers = new WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>>();
            }
            styleChangedHandlers.Add(handler, true);
        }

        /// <summary>
        /// Returns without doing anything when no listener was ever added.
        /// </summary>
        public void syAq(EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<PName>> handler)
        {
            WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>> handlers = styleChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        public void GyUa(QuaratiaRP.Shapes.TooltipEventArgs<PName> args = null)
        {
            // ClearResolved is called on the active chain before handlers are notified, so listeners read
            // the updated chain; a null args value becomes an empty TooltipEventArgs.
            nyOu().ClearResolved();
            WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<PName>> handlers = styleChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, ((args != null) ? args : new QuaratiaRP.Shapes.TooltipEventArgs<PName>()));
        }

        /// <summary>
        /// Every branch ends up with zyU2 of CurrentAdaptiveView, because CurrentStyleChain itself
        /// is zyU2(CurrentAdaptiveView); the chain is then installed through ayOK.
        /// </summary>
        private void RefreshStyleChain()
        {
            if (lyUF.QyUL.jyU9(this) == null)
            {
                ayOK(CurrentStyleChain());
                return;
            }
            eOn7 view = CurrentAdaptiveView;
            HA1L chain;
            if (view == null)
            {
                chain = CurrentStyleChain();
            }
            else
            {
                chain = zyU2(view);
            }
            ayOK(chain);
        }

        /// <summary>
        /// Setting it rebuilds and reinstalls the chain at once, so the new own style takes effect
        /// right away.
        /// </summary>
        internal gOzE MyStyle
        {
            get
            {
                return myStyle;
            }
            set
            {
                myStyle = value;
                RefreshStyleChain();
            }
        }

        private QO7Q StyleSheet
        {
            get
            {
                return rFrX().PageStyleSheet;
            }
        }

        /// <summary>
        /// Virtual so that subclasses can supply a different fallback than the page style sheet's
        /// default style.
        /// </summary>
        protected virtual gOzE DefaultStyle
        {
            get
            {
                return StyleSheet.DefaultStyle;
            }
        }

        /// <summary>
        /// Calls KFgr(null) on MyStyle and, when a view set exists, on each view style whose id
        /// from TyUb has an entry in QyAt. It compares the chain's SAyn value before and after, and
        /// only when it differs raises GyUa and returns true.
        /// </summary>
        public bool zyU7()
        {
            Guid before = nyOu().SAyn().Value;
            MyStyle.KFgr(null);
            if (syAx())
            {
                IEnumerable<gOzE> styles = mVap.Select<Guid, gOzE>(mVap.CVkx<Guid>(lyUF.QyUL.TyUb(this), new gVah<Guid, bool>(zyUz)), new gVah<Guid, gOzE>(syOx));
                foreach (gOzE style in styles)
                {
                    style.KFgr(null);
                }
            }
            if (nyOu().SAyn().Value != before)
            {
                GyUa(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs lFr2 on MyStyle and, when a view set exists, on the view styles chosen by the same
        /// TyUb and QyAt filter as zyU7.
        /// </summary>
        public void zyUD()
        {
            MyStyle.lFr2();
            if (!syAx())
            {
                return;
            }
            IEnumerable<gOzE> styles = mVap.Select<Guid, gOzE>(mVap.CVkx<Guid>(lyUF.QyUL.TyUb(this), new gVah<Guid, bool>(zyUz)), new gVah<Guid, gOzE>(syOx));
            foreach (gOzE style in styles)
            {
                style.lFr2();
            }
        }

        /// <summary>
        /// Returns the BaseStyle of the first style in the active chain whose UOzm property is
        /// overridden, cast to gOzE.
        /// </summary>
        public gOzE jyOD()
        {
            IEnumerable<gOzE> chain = nyOu();
            return (gOzE)mVap.First<gOzE>(chain, new gVah<gOzE, bool>(style => eA1s.Overridden(style.UOzm()))).BaseStyle;
        }

        public bool EditAllAdaptive
        {
            get
            {
                return rFrX().EditAllAdaptive;
            }
        }

        /// <summary>
        /// Null when there is no view set; otherwise the view looked up by currentViewId through
        /// lyUF.QyUL.yyUY.
        /// </summary>
        public eOn7 CurrentAdaptiveView
        {
            get
            {
                if (syAx())
                {
                    return lyUF.QyUL.yyUY(this, currentViewId);
                }
                return null;
            }
        }

        /// <summary>
        /// Pairs each adaptive view's id with its style; because AdaptiveStyle is used, enumerating
        /// this adds empty styles for views that had none.
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, gOzE>> PyOP()
        {
            return mVap.Select<eOn7, KeyValuePair<Guid, gOzE>>(lyUF.QyUL.AdaptiveViews(this), new gVah<eOn7, KeyValuePair<Guid, gOzE>>(view => new KeyValuePair<Guid, gOzE>(view.Id, AdaptiveStyle(view.Id))));
        }

        /// <summary>
        /// Uses the document's current adaptive view only when a view set exists and hands the
        /// Normal info to base.Update, not to the Update declared below with new.
        /// </summary>
        public void JyUC(bool a = true, bool b = false, bool c = false, bool d = true)
        {
            eOn7 view = (syAx() ? rFrX().CurrentAdaptiveView : null);
            base.Update(oOfP.Normal(view, a, b, c, d));
        }

        /// <summary>
        /// Falls back to CurrentAdaptiveView when the info names no view. For example, with no view
        /// named, the same view id and only hOv1 set, the chain is rebuilt but GyUa is not raised.
        /// </summary>
        public new void Update(oOfP info)
        {
            eOn7 view = info.xOvI;
            if (view == null)
            {
                view = CurrentAdaptiveView;
            }
            Guid viewId = nOv9.jOvj(view);
            bool viewChanged = viewId != currentViewId;
            // On a forced or actual view change, the new id is stored first so that
            // CurrentAdaptiveView and CurrentStyleChain already see it when the chain is rebuilt.
            if (info.zOvU | viewChanged)
            {
                currentViewId = viewId;
                if (TyAG.Overridden)
                {
                    // An overridden chain keeps its head; only the nOzl properties of the freshly
                    // built chain are copied into it.
                    nyOu().Head.hO4m(CurrentStyleChain().GetProps(gOzE.nOzl), true, true);
                }
                else
                {
                    RefreshStyleChain();
                }
                // hOv1 decides whether listeners are notified through GyUa or the chain's resolved
                // values are only cleared.
                if (info.hOv1)
                {
                    GyUa(null);
                }
                else
                {
                    nyOu().ClearResolved();
                }
            }
            else if (info.hOv1)
            {
                RefreshStyleChain();
            }
            // The diagram is updated only when BOvO is set or the view changed.
            if (info.BOvO | viewChanged)
            {
                Diagram.Update(info);
            }
        }

        /// <summary>
        /// With no base style, the plain current chain is installed; otherwise a new style based on
        /// baseStyle is merged into the current chain by MO5I. Listeners are notified in both
        /// cases.
        /// </summary>
        public void eyUR(gO41 baseStyle)
        {
            HA1L chain;
            if (baseStyle == null)
            {
                chain = CurrentStyleChain();
            }
            else
            {
                HA1L current = CurrentStyleChain();
                gOzE style = new gOzE(FORD(), ELQe.ULf1(301538), false);
                style.BaseStyle = baseStyle;
                chain = oOP2.MO5I<HA1L, gOzE>(current, style, false);
            }
            ayOK(chain);
            GyUa(null);
        }

        /// <summary>
        /// When b is given, only the diagram's VICs result is returned and the cache is left as it
        /// is.
        /// </summary>
        public bool yyU6(bool a = true, VArG b = null)
        {
            if (b != null)
            {
                return Diagram.VICs(b);
            }
            // The non-short-circuit | makes all three steps run even when an earlier one already
            // reports a change.
            bool changed = zyU7() | StyleCache.VArm(rFrX().StyleSheet, true) | Diagram.VICs(StyleCache);
            if (a)
            {
                ReferenceDiagramObject.MyPq.Clear();
            }
            // The key set is copied before the rebuild, so a cache that gains or loses keys also
            // counts as changed; RL6h(true) runs only when something changed.
            List<Guid> keys = mVap.lVD1<Guid>(StyleCache.Props.Keys);
            RebuildStyleCache();
            bool result = changed | !mVap.QVDI<Guid>(keys, StyleCache.Props.Keys, false);
            if (result)
            {
                RL6h(true);
            }
            return result;
        }

        /// <summary>
        /// Refills StyleCache from the diagram's objects, with the document style sheet's default
        /// style passed as the base.
        /// </summary>
        private void RebuildStyleCache()
        {
            lyUF.QyUL.SyUG(StyleCache, DiagramObjects, rFrX().StyleSheet.DefaultStyle, false);
        }

        public nArt StyleCache
        {
            get
            {
                return styleCache;
            }
            private set
            {
                styleCache = value;
            }
        }

        /// <summary>
        /// Asks StyleCache about the object's wI8D() value.
        /// </summary>
        public bool lyU5(FI6j obj)
        {
            return StyleCache.zFgg(obj.wI8D());
        }

        /// <summary>
        /// A view with an entry in QyAt for which oOP2.BO5H is false answers true directly; a null
        /// view or any other case is decided by the diagram's YICT.
        /// </summary>
        public bool cyU4(eOn7 view)
        {
            if (view != null && !oOP2.BO5H(mVap.bV6M<Guid, gOzE>(QyAt, view.Id, null)))
            {
                return true;
            }
            return Diagram.YICT(view);
        }

        /// <summary>
        /// Sends an Override action at once and returns a disposable that sends Disable with the
        /// same key, so callers should dispose it to end the override. Without rootKey, a new key
        /// comes from AVSI.pVSV.cVSy().
        /// </summary>
        public IDisposable TrapOverrides(int? rootKey = null)
        {
            int key = rootKey.HasValue ? rootKey.GetValueOrDefault() : AVSI.pVSV.cVSy();
            SyU8(new bVZ5(Quaratia.Utils.OverridableAction.Override, key, true, true));
            return new YVS5.dVSP(new rVaK.dVau(delegate ()
            {
                SyU8(new bVZ5(Quaratia.Utils.OverridableAction.Disable, key, true, true));
            }), null);
        }

        /// <summary>
        /// Does nothing when XOaW() is true. TyAG.TVSQ receives a factory that merges a new style
        /// into the chain through MO5I; on Reset, the nOzl properties of the current chain are
        /// copied into the head, and the diagram receives the same action last.
        /// </summary>
        public void SyU8(bVZ5 action)
        {
            if (XOaW())
            {
                return;
            }
            TyAG.TVSQ(action, new gVah<HA1L, HA1L>(chain => oOP2.MO5I<HA1L, gOzE>(chain, new gOzE(FORD(), ELQe.ULf1(302536), false), true)));
            if (action.Reset)
            {
                TyAG.RVSo(action.aVSg, new bVak.tVal<HA1L>(chain => chain.Head.hO4m(CurrentStyleChain().GetProps(gOzE.nOzl), true, true)));
            }
            Diagram.WICr(action);
        }

        /// <summary>
        /// Switches the document's current view for a scope: null is returned when the view is
        /// already current or both views satisfy nOv9.fOvT. Otherwise the old view is remembered,
        /// the requested one (or the default view when null) is set and JyUC runs; disposing
        /// restores the old view and runs JyUC again.
        /// </summary>
        public IDisposable ByUJ(eOn7 view = null)
        {
            if (view == CurrentAdaptiveView)
            {
                return null;
            }
            if (nOv9.fOvT(view) && nOv9.fOvT(CurrentAdaptiveView))
            {
                return null;
            }
            DOD9 doc = rFrX();
            eOn7 oldView = doc.dOCi();
            doc.fOCB(view ?? doc.DefaultAdaptiveView);
            JyUC(true, false, false, true);
            return new YVS5.dVSP(new rVaK.dVau(delegate ()
            {
                doc.fOCB(oldView);
                JyUC(true, false, false, true);
            }), null);
        }

        private HA1L CurrentStyleChain()
        {
            return zyU2(CurrentAdaptiveView);
        }

        /// <summary>
        /// Order of the chain: the view's own style, then those of the views reached through HOe3,
        /// then MyStyle and the default style.
        /// </summary>
        internal HA1L zyU2(eOn7 view)
        {
            return new HA1L(mVap.IV74<gOzE>(ayUp(view), BaseStyleChain()));
        }

        /// <summary>
        /// Walks through HOe3 until it reaches null or a default view, which contributes nothing.
        /// For example, if view C leads to B and B leads to a default view, the styles of C and
        /// then B are yielded, and each is created on demand.
        /// </summary>
        internal IEnumerable<gOzE> ayUp(eOn7 view)
        {
            eOn7 current = view;
            while (current != null && !current.Default)
            {
                yield return AdaptiveStyle(current.Id);
                current = current.HOe3();
            }
        }

        public bool zyUz(Guid id)
        {
            return QyAt.ContainsKey(id);
        }

        /// <summary>
        /// Uses the dictionary indexer, so an id with no entry throws KeyNotFoundException; callers
        /// check zyUz first.
        /// </summary>
        public gOzE syOx(Guid id)
        {
            return QyAt[id];
        }

        /// <summary>
        /// Creates and stores a new style for an unknown view id, so the same instance is returned
        /// on later calls.
        /// </summary>
        public gOzE AdaptiveStyle(Guid id)
        {
            var ReferenceTable = QyAt;
            if (!ReferenceTable.ContainsKey(id))
            {
                ReferenceTable[id] = new gOzE(FORD(), ELQe.ULf1(310416), false);
            }
            return ReferenceTable[id];
        }

        /// <summary>
        /// When the Guid property picked by TO50 is overridden, it is moved to the front of props.
        /// With b set, the names d come from the style sheet style it points to, or QO7Q.pO7X when
        /// none is found.
        /// </summary>
        public void dyOr(List<lA1f> props, bool b = false)
        {
            DataProperty<Guid> m = oOP2.TO50(props);
            IEnumerable<PName> d = null;

            if (eA1s.Overridden(m))
            {
                if (b)
                {
                    gOzE value = StyleSheet.GAO5(m.Value, true);
                    if (value != null)
                    {
                        d = oOP2.HO5Y(oOP2.qO5t(value.Props));
                    }
                    else
                    {
                        d = QO7Q.pO7X;
                    }
                }

                props.Remove((lA1f)m);
                props.Insert(0, (lA1f)m);
            }
            // With EditAllAdaptive, the overridden names are first removed from every view style
            // so the base chain values show in all views, and listeners are notified; otherwise
            // the props go to the active chain only.
            if (EditAllAdaptive)
            {
                RemoveProps(mVap.Select<lA1f, PName>(oOP2.Overridden(props), new gVah<lA1f, PName>(prop => prop.Name)));

                BaseStyleChain().ApplyProps(props, d, null);
                GyUa(null);
                return;
            }
            nyOu().ApplyProps(props, d, null);
        }

        public Guid AdaptiveViewSetId
        {
            get
            {
                return lyUF.QyUL.AdaptiveViewSetId(this);
            }
        }

        /// <summary>
        /// The owner returned by PFrl() decides: an IyUx resolves its qyAo through the document, a
        /// MasterRootObject supplies its own ownViewSet, and anything else has none.
        /// </summary>
        public AdaptiveViewSet AdaptiveViewSet
        {
            get
            {
                IyUx page = PFrl() as IyUx;
                if (page != null)
                {
                    return rFrX().FODE(page.qyAo);
                }
                MasterRootObject master = PFrl() as MasterRootObject;
                if (master != null)
                {
                    return master.ownViewSet;
                }
                return null;
            }
        }

        /// <summary>
        /// Most of the adaptive handling is skipped when this is false.
        /// </summary>
        public bool syAx()
        {
            return AdaptiveViewSet != null;
        }

        /// <summary>
        /// Listeners receive the old and new view counts, with -1 for no set, from both AyOg and
        /// ayON.
        /// </summary>
        public void HyAF(EventHandler<M150<int>> handler)
        {
            viewSetChangedHandlers.Add(handler, true);
        }

        public void UyAs(EventHandler<M150<int>> handler)
        {
            viewSetChangedHandlers.Remove(handler);
        }

        public void AyOg(AdaptiveViewSet viewSet)
        {
            // Only masters (MasterRootObject) own a view set. Handlers get the old and new view counts, with
            // -1 meaning no set, and are raised before the field changes.
            if (!(this is MasterRootObject))
            {
                return;
            }
            AdaptiveViewSet current = ownViewSet;
            int oldCount;
            if (current != null)
            {
                oldCount = current.Count();
            }
            else
            {
                oldCount = -1;
            }
            int newCount;
            if (viewSet != null)
            {
                newCount = viewSet.Count();
            }
            else
            {
                newCount = -1;
            }
            viewSetChangedHandlers.Raise(this, new M150<int>(oldCount, newCount));
            ownViewSet = viewSet;
        }

        /// <summary>
        /// Only acts on IyUx instances. The old set's count and view mapping are captured before
        /// qyAo changes; when COnG reports for the old and new sets, the mapping is stored in
        /// viewMappings and AyOy moves the view styles. For example, moving from a set of 3 views
        /// to no set raises (3, -1).
        /// </summary>
        public void ayON(Guid viewSetId)
        {
            if (!(this is IyUx))
            {
                return;
            }
            int oldCount = -1;
            int newCount = -1;
            ValueList mapping = new ValueList();
            AdaptiveViewSet oldSet = null;
            if (syAx())
            {
                oldSet = rFrX().FODE(AdaptiveViewSetId);
                if (oldSet != null)
                {
                    oldCount = oldSet.Count();
                }
                else
                {
                    oldCount = -1;
                }
                mapping = AOnA.GOnq(oldSet.AdaptiveViews);
            }
            qyAo = viewSetId;
            if (syAx())
            {
                AdaptiveViewSet newSet = rFrX().FODE(AdaptiveViewSetId);
                if (newSet != null)
                {
                    newCount = newSet.Count();
                }
                else
                {
                    newCount = -1;
                }
                if (AdaptiveViewSet.COnG(oldSet, newSet))
                {
                    viewMappings = mVap.lVD1<AOnA>(AOnA.iOnL(mapping));
                    AyOy();
                }
            }
            viewSetChangedHandlers.Raise(this, new M150<int>(oldCount, newCount));
        }

        /// <summary>
        /// The weak handler list is created on the first add, and a remove before that is a no-op.
        /// </summary>
        public event EventHandler Resized
        {
            add
            {
                if (resizedHandlers == null)
                {
                    resizedHandlers = new SimpleWeakEvent();
                }
                resizedHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = resizedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// Virtual so that subclasses can change how Resized is raised; with no subscribers it
        /// returns at once.
        /// </summary>
        protected virtual void GLRL(EventArgs args)
        {
            SimpleWeakEvent handlers = resizedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, args);
        }

        public Size2D Size
        {
            get
            {
                return nyOu().Size;
            }
        }

        /// <summary>
        /// Writes the size into the active chain only when it differs; Resized is not raised while
        /// TyAG is overridden.
        /// </summary>
        public void syOc(Size2D size)
        {
            if (nyOu().Size != size)
            {
                nyOu().Size = size;
                if (TyAG.Overridden)
                {
                    return;
                }
                GLRL(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Prefers the current adaptive view's own size and falls back to the chain size when no
        /// view is current.
        /// </summary>
        public Size2D CyAN()
        {
            eOn7 view = CurrentAdaptiveView;
            if (view != null)
            {
                return view.Size;
            }
            return Size;
        }

        /// <summary>
        /// The names are listed once, so the same list is handed to NO4H for every view style.
        /// </summary>
        private void RemoveProps(IEnumerable<PName> names)
        {
            List<PName> list = mVap.lVD1<PName>(names);
            foreach (gOzE style in QyAt.Values)
            {
                style.NO4H(list);
            }
        }

        private void ClearOverrides()
        {
            foreach (gOzE style in QyAt.Values)
            {
                style.Overrides = false;
            }
        }

        /// <summary>
        /// For each stored mapping, the view the set now applies is looked up, and the styles are
        /// moved when its id differs from the mapped ROnF id. Returns false when there is no view
        /// set or nothing moved.
        /// </summary>
        public bool AyOy()
        {
            bool changed = false;
            AdaptiveViewSet viewSet = lyUF.QyUL.AdaptiveViewSet(this);
            if (viewSet == null)
            {
                return changed;
            }
            foreach (AOnA mapping in viewMappings)
            {
                eOn7 view = viewSet.GetAppliedView(mapping);
                if (view != null && mapping.ROnF != view.Id)
                {
                    changed = true;
                    hyO1(mapping.ROnF, view.Id);
                }
            }
            return changed;
        }

        /// <summary>
        /// Moves the style stored under oldViewId to newViewId. When the target already has a
        /// non-empty style, its DO46 items are written onto the moved style, so the target's values
        /// win on conflicts. The old key is then removed, and every diagram object is told of the
        /// id change even when QyAt had no old entry.
        /// </summary>
        public void hyO1(Guid oldViewId, Guid newViewId)
        {
            if (QyAt.ContainsKey(oldViewId) && oldViewId != newViewId)
            {
                if (QyAt.ContainsKey(newViewId) && !QyAt[newViewId].IsEmpty())
                {
                    List<lA1f> existing = mVap.lVD1<lA1f>(QyAt[newViewId].DO46());
                    QyAt[newViewId] = AdaptiveStyle(oldViewId);
                    foreach (lA1f item in existing)
                    {
                        QyAt[newViewId][item.Name] = item;
                    }
                }
                else
                {
                    QyAt[newViewId] = AdaptiveStyle(oldViewId);
                }
                QyAt.Remove(oldViewId);
            }
            foreach (FI6j obj in DiagramObjects)
            {
                obj.RLRP(oldViewId, newViewId);
            }
        }

        /// <summary>
        /// Flattens the view's style layers through FO5D into the base chain, clears the Overrides
        /// flag on every view style, and then calls FLR5 on each diagram object for that view.
        /// </summary>
        public void oyOU(eOn7 view)
        {
            BaseStyleChain().ApplyProps(oOP2.FO5D(ayUp(view)), null, null);
            ClearOverrides();
            foreach (FI6j obj in DiagramObjects)
            {
                obj.FLR5(view, false);
            }
        }

        /// <summary>
        /// Base items first, then every state of every dynamic panel in the diagram.
        /// </summary>
        public override IEnumerable<GOad> UL6n(bool a = false)
        {
            foreach (GOad item in base.UL6n(a))
            {
                yield return item;
            }
            IEnumerable<syMJ> states = mVap.mVkR<DynamicPanel, syMJ>(Diagram.XICY<DynamicPanel>(true, false, true), new gVah<DynamicPanel, IEnumerable<syMJ>>(panel => panel.PanelStates), false);
            foreach (syMJ state in states)
            {
                yield return state;
            }
        }

        /// <summary>
        /// Adds the items of each referenced master, recursively, so masters nested inside masters
        /// are reached as well.
        /// </summary>
        public IEnumerable<GOad> WyOO(bool a)
        {
            foreach (GOad item in UL6n(a))
            {
                yield return item;
            }
            IEnumerable<GOad> masters = mVap.mVkR<ReferenceDiagramObject, GOad>(Diagram.XICY<ReferenceDiagramObject>(true, true, true), new gVah<ReferenceDiagramObject, IEnumerable<GOad>>(rdo => rdo.ReferredMaster.WyOO(true)), false);
            foreach (GOad item in masters)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Rebuilds the cache first so the saved props match the diagram. For a text object whose
        /// family value is indeterminate, the family of each run of its attributed string is
        /// collected instead of a single value.
        /// </summary>
        private qOZB.iOZi SaveStyles()
        {
            RebuildStyleCache();
            PVPe<string> families = new PVPe<string>();
            IEnumerable<FI6j> textObjects = mVap.qVkl<FI6j>(mVap.qVk1<IHasText>(DiagramObjectExtensions.Descendants(DiagramObjects, true, false, false, true, false, false, null)));
            foreach (FI6j obj in textObjects)
            {
                DataProperty<string> family = obj.wI8D().QAg7();
                if (family.Indeterminate)
                {
                    families.Add(mVap.Select<Y1ko.g1kh, string>(obj.AttributedString.YL5R(), new gVah<Y1ko.g1kh, string>(run => run.Family)));
                }
                else
                {
                    families.Add(family.Value);
                }
            }
            return StyleCache.Save(families, qOR6());
        }

        /// <summary>
        /// Records the outermost container of obj: starting from obj.iLRZ(), it keeps stepping out
        /// while IsContained is true. For example, obj in group G, with G inside H and H not
        /// contained, maps obj's id to H's id.
        /// </summary>
        public void EyOM(FI6j obj)
        {
            if (!trackContainment)
            {
                return;
            }
            if (containerIds == null)
            {
                containerIds = new Dictionary<Guid, Guid>();
            }
            FI6j container = obj.iLRZ();
            while (container.IsContained)
            {
                container = container.iLRZ();
            }
            containerIds[obj.bORZ()] = container.bORZ();
        }

        /// <summary>
        /// Post-load pass; the order matters because the style fixes, remapping and cache rebuild
        /// finish before diagram events are attached and loading ends.
        /// </summary>
        protected override void yLCi()
        {
            // yyAX is released with uAL0 and cleared so it is processed only once.
            if (yyAX != null)
            {
                yyAX.uAL0();
                yyAX = null;
            }
            if (trackContainment)
            {
                RemapReferences();
            }
            if (LORJ() < xIFS.EIsL)
            {
                // The keys are copied into a list because removing entries while enumerating the
                // dictionary itself would throw.
                foreach (Guid key in mVap.lVD1<Guid>(QyAt.Keys))
                {
                    if (QyAt[key] == null)
                    {
                        QyAt.Remove(key);
                    }
                }
                UpgradeLegacyInteractions();
            }
            // Connectors flagged with Pya5 are handed to Connector.JyaT together, and the flag is
            // cleared afterwards so they are not handled again.
            List<Connector> connectors = mVap.lVD1<Connector>(mVap.CVkx<Connector>(Diagram.XICY<Connector>(true, false, true), new gVah<Connector, bool>(con => con.Pya5)));
            Connector.JyaT(connectors, false);
            foreach (Connector connector in connectors)
            {
                connector.Pya5 = false;
            }
            RefreshDiagrams();
            Diagram.oIRr();
            if (LORJ() < xIFS.gIsG)
            {
                UpgradeButtons();
                QO7Q.BO7W(MyStyle, nyOu().ImageAlignment);
            }
            // The view whose style is the head of the active chain is found by reference; if none
            // matches, headViewId stays eOn7.bOeu.
            bool remapped = AyOy();
            gOzE head = nyOu().Head;
            Guid headViewId = eOn7.bOeu;
            foreach (KeyValuePair<Guid, gOzE> entry in QyAt)
            {
                if (entry.Value == head)
                {
                    headViewId = entry.Key;
                    break;
                }
            }
            // currentViewId adopts that view only when AyOy moved nothing and it matches the
            // document's current view; otherwise it keeps its value.
            if (!remapped && nOv9.jOvj(rFrX().CurrentAdaptiveView) == headViewId)
            {
                currentViewId = headViewId;
            }
            MyStyle.rO4T();
            // Null styles are dropped again here and rO4T runs on each remaining style, again over
            // a copied key list.
            foreach (Guid key in mVap.lVD1<Guid>(QyAt.Keys))
            {
                gOzE style = QyAt[key];
                if (style == null)
                {
                    QyAt.Remove(key);
                    continue;
                }
                style.rO4T();
            }
            AttachDiagramEvents();
            Diagram.oIC9(StyleCache);
            RebuildStyleCache();
            base.yLCi();
            if (LORJ() < xIFS.rIFl())
            {
                RL6h(true);
            }
            tyOn(false);
            // When vyAn is true, an IyUx adopts the document's first view set, while a master gets
            // its own copy of that set with fresh ids from JyOL and then remaps its styles.
            if (vyAn.HasValue && vyAn.Value)
            {
                if (this is IyUx)
                {
                    qyAo = mVap.First<AdaptiveViewSet>(rFrX().AdaptiveViewSets).Id;
                }
                else if (this is MasterRootObject)
                {
                    Dictionary<Guid, Guid> idMap;
                    ownViewSet = JyOL(mVap.First<AdaptiveViewSet>(rFrX().AdaptiveViewSets), this, out idMap);
                    AyOy();
                }
                // The image alignment upgrade is applied to each existing view style and to the
                // view styles of every dynamic panel state.
                if (LORJ() < xIFS.gIsG && AdaptiveViewSet != null)
                {
                    foreach (eOn7 view in AdaptiveViewSet)
                    {
                        gOzE style = mVap.bV6M<Guid, gOzE>(QyAt, view.Id, null);
                        if (oOP2.dO5j(style))
                        {
                            QO7Q.BO7W(style, zyU2(view).ImageAlignment);
                        }
                    }
                    foreach (DynamicPanel panel in Diagram.XICY<DynamicPanel>(true, false, true))
                    {
                        foreach (syMJ state in panel.PanelStates)
                        {
                            foreach (eOn7 view in AdaptiveViewSet)
                            {
                                gOzE style = mVap.bV6M<Guid, gOzE>(state.QyAt, view.Id, null);
                                if (oOP2.dO5j(style))
                                {
                                    QO7Q.BO7W(style, state.zyU2(view).ImageAlignment);
                                }
                            }
                        }
                    }
                }
                foreach (ReferenceDiagramObject rdo in Diagram.XICY<ReferenceDiagramObject>(true, false, true))
                {
                    MasterRootObject referredMaster = rdo.ReferredMaster;
                    if (referredMaster == null || !referredMaster.syAx())
                    {
                        continue;
                    }
                    // Stays null when no location shift is needed; ApplyMasterView reads it only
                    // under the same mode mismatch condition, so it is never read while null.
                    Dictionary<eOn7, dAPE> viewToOriginalLocation = null;
                    // Original locations are captured only when the master's background mode and the
                    // reference's background flag disagree; ApplyMasterView then shifts by the
                    // master's offset.
                    if ((referredMaster.GetMaster().MasterModeIsBackground() && !rdo.IsBackground) || (!referredMaster.GetMaster().MasterModeIsBackground() && rdo.IsBackground))
                    {
                        viewToOriginalLocation = new Dictionary<eOn7, dAPE>();
                        lyUF.QyUL.PyUj(this, new bVak.tVal<eOn7>(view => viewToOriginalLocation[view] = rdo.dI66(view)), true);
                    }
                    // Captured before any view is handled, because ApplyMasterView can clear
                    // IsBackground and every view must see the original value.
                    bool wasRdoBackground = rdo.IsBackground;
                    lyUF.QyUL.PyUj(this, new bVak.tVal<eOn7>(view => ApplyMasterView(rdo, wasRdoBackground, referredMaster, view, viewToOriginalLocation)), true);
                }
            }
            if (LORJ() < xIFS.rIst)
            {
                UpgradeRepeaterActions();
            }
        }

        /// <summary>
        /// Actions from every diagram object whose OI5E() is true plus those of this object, taken
        /// from each host's interaction through yyVI.
        /// </summary>
        private IEnumerable<IxAction> AllActions()
        {
            IEnumerable<FI6j> withInteractions = mVap.CVkx<FI6j>(Diagram.XICY<FI6j>(true, true, true), new gVah<FI6j, bool>(obj => obj.OI5E()));
            IEnumerable<yIpt> hosts = mVap.gV7p<yIpt>(mVap.Select<FI6j, yIpt>(withInteractions, new gVah<FI6j, yIpt>(obj => obj)), new yIpt[] { this });
            return mVap.mVkR<yIpt, IxAction>(hosts, new gVah<yIpt, IEnumerable<IxAction>>(host => host.QL6A().yyVI()), false);
        }

        /// <summary>
        /// Skipped for syMJ instances. Two passes share one registry: every add-filter and add-sort
        /// action registers first, so each remove action finds registrations no matter where its
        /// add action appears.
        /// </summary>
        private void UpgradeRepeaterActions()
        {
            if (this is syMJ)
            {
                return;
            }
            JO0c<Guid, Guid, string> registry = new JO0c<Guid, Guid, string>();
            mVap.OVRL<IxAction>(AllActions(), new Action<IxAction>(action =>
            {
                IxAddFilterToRepeaterAction addFilter = action as IxAddFilterToRepeaterAction;
                if (addFilter != null)
                {
                    addFilter.f1rL(registry);
                    return;
                }
                IxAddSortToRepeaterAction addSort = action as IxAddSortToRepeaterAction;
                if (addSort != null)
                {
                    addSort.E1rD(registry);
                }
            }));
            mVap.OVRL<IxAction>(AllActions(), new Action<IxAction>(action =>
            {
                IxRemoveFilterFromRepeaterAction removeFilter = action as IxRemoveFilterFromRepeaterAction;
                if (removeFilter != null)
                {
                    removeFilter.N1Oy(registry);
                    return;
                }
                IxRemoveSortFromRepeaterAction removeSort = action as IxRemoveSortFromRepeaterAction;
                if (removeSort != null)
                {
                    removeSort.o1OL(registry);
                }
            }));
        }

        /// <summary>
        /// Copies the set for owner and gives the copy and each of its views a new id. A second
        /// pass is needed because a view's base may come later in the list; for example, a view
        /// whose base had id A now points to idMap[A], and a base id outside the copy becomes
        /// eOn7.bOeu.
        /// </summary>
        public static AdaptiveViewSet JyOL(object source, object owner, out Dictionary<Guid, Guid> idMap)
        {
            AdaptiveViewSet copy = (AdaptiveViewSet)((RORG)source).Copy((GOad)owner);
            copy.Id = Guid.NewGuid();
            idMap = new Dictionary<Guid, Guid>();
            foreach (eOn7 view in copy.AdaptiveViews)
            {
                Guid newId = Guid.NewGuid();
                idMap[view.Id] = newId;
                view.Id = newId;
            }
            foreach (eOn7 view in copy.AdaptiveViews)
            {
                Guid baseViewId;
                if (!idMap.TryGetValue(view.BaseViewId, out baseViewId))
                {
                    baseViewId = eOn7.bOeu;
                }
                view.BaseViewId = baseViewId;
            }
            return copy;
        }

        /// <summary>
        /// The master view is matched by id or name through oOnY, and non-default views store its
        /// id as MASTER_VIEW on the reference. When the master's background mode and the
        /// reference's flag disagree and the master offset for view.aOeq() is not zero, the
        /// location becomes the original plus the offset, negated when the reference was not a
        /// background object.
        /// </summary>
        private void ApplyMasterView(ReferenceDiagramObject rdo, bool wasBackground, MasterRootObject master, eOn7 view, Dictionary<eOn7, dAPE> originalLocations)
        {
            eOn7 masterView = master.AdaptiveViewSet.oOnY(view.Id, view.Name);
            if (masterView != null)
            {
                if (!view.Default)
                {
                    rdo.NIP0(PName.MASTER_VIEW, masterView.Id, view);
                }
                if ((master.GetMaster().MasterModeIsBackground() && !wasBackground) || (!master.GetMaster().MasterModeIsBackground() & wasBackground))
                {
                    dAPE offset;
                    if (master.DiagramOffsets.TryGetValue(view.aOeq(), out offset) && !offset.IsZero)
                    {
                        if (!wasBackground)
                        {
                            offset = -offset;
                        }
                        // A background reference is turned into a locked non-background object
                        // when it is moved.
                        if (wasBackground)
                        {
                            rdo.IsBackground = false;
                            rdo.IsLocked = true;
                        }
                        rdo.cI6R(originalLocations[view] + offset, view);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one id map from this root's containerIds and those of nested diagrams (reference
        /// objects, panel states and screenshots), then retargets each AygU reference whose lygv()
        /// id is a key in it.
        /// </summary>
        private void RemapReferences()
        {
            foreach (FI6j obj in DiagramObjectExtensions.WithDescendants(DiagramObjectExtensions.Descendants(DiagramObjects, true, true, true, true, false, false, null)))
            {
                EyOM(obj);
            }
            Dictionary<Guid, Guid> idMap = new Dictionary<Guid, Guid>();
            mVap.GV6c<Guid, Guid>(idMap, containerIds);
            foreach (FI6j obj in DiagramObjectExtensions.Descendants(DiagramObjects, false, true, true, true, false, false, null))
            {
                ReferenceDiagramObject rdo = obj as ReferenceDiagramObject;
                if (rdo != null)
                {
                    mVap.GV6c<Guid, Guid>(idMap, lyUF.QyUL.jyU9(rdo.Diagram).containerIds);
                    continue;
                }
                DynamicPanel panel = obj as DynamicPanel;
                if (panel != null)
                {
                    foreach (syMJ state in panel.PanelStates)
                    {
                        mVap.GV6c<Guid, Guid>(idMap, state.containerIds);
                    }
                    continue;
                }
                Screenshot screenshot = obj as Screenshot;
                if (screenshot != null)
                {
                    xID2 shotDiagram = screenshot.Diagram;
                    Dictionary<Guid, Guid> shotIds;
                    if (shotDiagram == null)
                    {
                        shotIds = null;
                    }
                    else
                    {
                        shotIds = lyUF.QyUL.jyU9(shotDiagram).containerIds;
                    }
                    mVap.GV6c<Guid, Guid>(idMap, shotIds);
                }
            }
            // References come from each package blob that is an AygU; when this root is not its
            // own jyU9 owner, they are also queued on the owner so the owner can resolve them
            // against its merged map.
            List<AygU> references = mVap.lVD1<AygU>(mVap.qVk1<AygU>(mVap.Select<ProjectObjectReference, RORG>(lOR4().Packages, new gVah<ProjectObjectReference, RORG>(context => context.GetBlob()))));
            gyUo owner = lyUF.QyUL.jyU9(this);
            if (owner != this)
            {
                if (owner.pendingReferences == null)
                {
                    owner.pendingReferences = new List<AygU>();
                }
                owner.pendingReferences.AddRange(references);
            }
            // RL6h(true) runs once for every reference visited, whether or not its target id was
            // remapped; the pending list is emptied afterwards.
            foreach (AygU reference in mVap.IV74<AygU>(references, pendingReferences))
            {
                if (idMap.ContainsKey(reference.lygv()))
                {
                    reference.Wygn(idMap[reference.lygv()]);
                }
                RL6h(true);
            }
            List<AygU> pending = pendingReferences;
            if (pending != null)
            {
                pending.Clear();
            }
        }

        /// <summary>
        /// Returns early when LORJ() is at or above xIFS.aIsq. Each object, together with table
        /// cells, tree descendants or menu items, has EyV7 run on its inline links' interactions
        /// and its own; this object's interaction is handled last.
        /// </summary>
        private void UpgradeLegacyInteractions()
        {
            if (LORJ() >= xIFS.aIsq)
            {
                return;
            }
            foreach (FI6j obj in Diagram.XICY<FI6j>(true, false, true))
            {
                List<FI6j> list = mVap.yVDZ<FI6j>(obj);
                Table table = obj as Table;
                if (table != null)
                {
                    list.AddRange(table.AllTableCells);
                }
                else
                {
                    TreeNodeObject treeNodeObject = obj as TreeNodeObject;
                    if (treeNodeObject != null)
                    {
                        list.AddRange(treeNodeObject.Descendants);
                    }
                    else
                    {
                        MenuObject menuObject = obj as MenuObject;
                        if (menuObject != null)
                        {
                            list.AddRange(menuObject.ItemsRecursive);
                        }
                    }
                }
                foreach (FI6j item in list)
                {
                    foreach (InlineLink link in item.InlineLinks)
                    {
                        link.QL6A().EyV7();
                    }
                    item.QL6A().EyV7();
                }
            }
            // The panels are listed up front, so changes gICK makes to the diagram do not alter
            // which panels are visited.
            foreach (LegacyRichTextPanel legacyRichTextPanel in mVap.lVD1<LegacyRichTextPanel>(Diagram.XICY<LegacyRichTextPanel>(true, false, false)))
            {
                legacyRichTextPanel.OI4z().gICK(legacyRichTextPanel);
            }
            QL6A().EyV7();
        }

        /// <summary>
        /// Skipped for syMJ instances; buttons are listed first and each is handed to its OI4z()
        /// BICl.
        /// </summary>
        private void UpgradeButtons()
        {
            if (this is syMJ)
            {
                return;
            }
            foreach (Button button in mVap.lVD1<Button>(Diagram.XICY<Button>(true, false, true)))
            {
                button.OI4z().BICl(button);
            }
        }

        /// <summary>
        /// Runs hICa on this diagram, then on each repeater's base diagram and on every diagram of
        /// each dynamic panel.
        /// </summary>
        private void RefreshDiagrams()
        {
            Diagram.hICa();
            foreach (FI6j obj in DiagramObjectExtensions.Descendants(DiagramObjects, false, true, false, true, false, false, null))
            {
                Repeater repeater = obj as Repeater;
                if (repeater != null)
                {
                    repeater.BaseDiagram.hICa();
                }
                DynamicPanel dynamicPanel = obj as DynamicPanel;
                if (dynamicPanel != null)
                {
                    foreach (SyMy.ByMI panelDiagram in dynamicPanel.PanelDiagrams)
                    {
                        panelDiagram.hICa();
                    }
                }
            }
        }

        /// <summary>
        /// Gathers colors from the chain's sAyK value and from each object's fills, enabled shadows
        /// and styles that pass dO5j, along with panel state and repeater colors. It stops once 18
        /// colors are held or after the 1001st object, since count is tested before it grows.
        /// </summary>
        public void UyOb()
        {
            if (Diagram == null)
            {
                return;
            }
            usedColors.Clear();
            int count = 0;
            CollectColor(nyOu().sAyK().Value);
            foreach (FI6j obj in DiagramObjectExtensions.Descendants(DiagramObjects, false, true, true, true, false, false, null))
            {
                CollectColor(obj.ForeGroundFill);
                if (!obj.LI45())
                {
                    CollectColor(obj.BorderFill);
                }
                CollectColor(obj.Fill);
                if (obj.OuterShadow.On)
                {
                    fABu color = obj.OuterShadow.Color;
                    CollectColor(color.PAB2());
                }
                if (obj.InnerShadow.On)
                {
                    fABu color = obj.InnerShadow.Color;
                    CollectColor(color.PAB2());
                }
                if (obj.TextShadow.On)
                {
                    fABu color = obj.TextShadow.Color;
                    CollectColor(color.PAB2());
                }
                IEnumerable<zO8b> styles = mVap.CVkx<zO8b>(obj.wI8D().OAVR(), new gVah<zO8b, bool>(style => oOP2.dO5j(style)));
                foreach (zO8b style in styles)
                {
                    if (eA1s.eA1T(style.XOJm()))
                    {
                        CollectColor(style.ForeGroundFill);
                    }
                    if (eA1s.eA1T(style.rOJf()))
                    {
                        CollectColor(style.BorderFill);
                    }
                    if (eA1s.eA1T(style.SOJo()))
                    {
                        CollectColor(style.Fill);
                    }
                    if (eA1s.eA1T(style.KO2F()) && style.OuterShadow.On)
                    {
                        fABu color = style.OuterShadow.Color;
                        CollectColor(color.PAB2());
                    }
                    if (eA1s.eA1T(style.OO29()) && style.InnerShadow.On)
                    {
                        fABu color = style.InnerShadow.Color;
                        CollectColor(color.PAB2());
                    }
                    if (eA1s.eA1T(style.oO2T()) && style.TextShadow.On)
                    {
                        fABu color = style.TextShadow.Color;
                        CollectColor(color.PAB2());
                    }
                }
                DynamicPanel dynamicPanel = obj as DynamicPanel;
                if (dynamicPanel != null)
                {
                    foreach (syMJ panelState in dynamicPanel.PanelStates)
                    {
                        CollectColor(panelState.nyOu().sAyK().Value);
                    }
                }
                Repeater repeater = obj as Repeater;
                if (repeater != null)
                {
                    CollectColor(repeater.RepeaterChain.QAys());
                    if (repeater.HasAltColor)
                    {
                        CollectColor(repeater.RepeaterChain.cAyi());
                    }
                }
                if (usedColors.Count >= 18)
                {
                    break;
                }
                int current = count;
                count = current + 1;
                if (current >= 1000)
                {
                    break;
                }
            }
            usedColors.Clear();
        }

        /// <summary>
        /// Null colors and those for which fFNn() is true are skipped; a color is kept only when
        /// the shared qAlB.eAlG set accepts it as new, so a color already recorded there is not
        /// collected again.
        /// </summary>
        private void CollectColor(qAlB color)
        {
            if (color == null)
            {
                return;
            }
            if (color.fFNn())
            {
                return;
            }
            if (qAlB.eAlG.Add(color))
            {
                usedColors.Add(color);
            }
        }

        /// <summary>
        /// False without an interaction or when the tree's MyyE() is zero or less; otherwise AV7e
        /// is applied to the children with the test that Myyj() is false.
        /// </summary>
        public bool wyOB()
        {
            if (QL6A() == null)
            {
                return false;
            }
            if (QL6A().Tree.MyyE() <= 0)
            {
                return false;
            }
            return mVap.AV7e<NyyI>(QL6A().Tree.Children, new gVah<NyyI, bool>(node => !node.Myyj()));
        }

        /// <summary>
        /// True when an interaction exists and RyVN returns a non-empty result for OnLoad.
        /// </summary>
        public bool ByOY()
        {
            return QL6A() != null && !mVap.IsEmpty(QL6A().RyVN(IxEventType.OnLoad));
        }

        public virtual bool CanAnnotate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// False without an annotation; otherwise AV7e is applied to the hA9p() properties with the
        /// test that GIKz is false for the property's name id.
        /// </summary>
        public bool CL6H()
        {
            if (Annotation != null)
            {
                return mVap.AV7e<DAHt>(Annotation.fIl3().hA9p(), new gVah<DAHt, bool>(prop => !Annotation.GIKz(prop.PropertyNameId)));
            }
            return false;
        }

        public QIK2 cL6j()
        {
            return null;
        }

        public QIK2 Annotation
        {
            get
            {
                return annotation;
            }
            // vIlO is called on each non-null annotation as it is assigned.
            set
            {
                annotation = value;
                if (annotation != null)
                {
                    annotation.vIlO(ELQe.ULf1(34374));
                }
            }
        }

        /// <summary>
        /// Reads Annotation without a null check, so an annotation must be set first.
        /// </summary>
        public object GyO3(string name)
        {
            return Annotation.AIlN(name);
        }

        public event EventHandler Pyae
        {
            add
            {
                if (interactionHandlers == null)
                {
                    interactionHandlers = new SimpleWeakEvent();
                }
                interactionHandlers.Add(value, true);
            }
            remove
            {
                SimpleWeakEvent handlers = interactionHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public pyc8 QL6A()
        {
            return interaction;
        }

        /// <summary>
        /// Binds the new interaction to this object, queues the types of its events for AyOG and
        /// then notifies Pyae subscribers.
        /// </summary>
        public void KyAU(pyc8 value)
        {
            interaction = value;
            interaction.myV8(this);
            pendingEventTypes.Add(mVap.Select<IxEvent, IxEventType>(QL6A().GyVx(), new gVah<IxEvent, IxEventType>(ev => ev.EventType)));
            SimpleWeakEvent handlers = interactionHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, EventArgs.Empty);
        }

        public IEnumerable<IxEventType> QyAO()
        {
            return supportedEvents;
        }

        /// <summary>
        /// The pending types are copied first because AyOG removes each one from the set while the
        /// loop runs.
        /// </summary>
        public void yL6U()
        {
            foreach (IxEventType eventType in mVap.lVD1<IxEventType>(pendingEventTypes))
            {
                AyOG(eventType);
            }
        }

        /// <summary>
        /// Only a queued type is forwarded, so each queued type reaches YyVT once until KyAU or
        /// cL6O queue it again.
        /// </summary>
        public void AyOG(IxEventType eventType)
        {
            if (!pendingEventTypes.Remove(eventType))
            {
                return;
            }
            pyc8 current = QL6A();
            if (current != null)
            {
                current.YyVT(eventType);
            }
        }

        /// <summary>
        /// Queues the interaction's event types again, so a later yL6U forwards them once more.
        /// </summary>
        public void cL6O()
        {
            pendingEventTypes.Add(mVap.Select<IxEvent, IxEventType>(QL6A().GyVx(), new gVah<IxEvent, IxEventType>(ev => ev.EventType)));
        }

        public override DOKO GLnl()
        {
            return typeInfo;
        }

        /// <summary>
        /// Both explicit dLRx implementations return the same FORD() result.
        /// </summary>
        GOad yIpt.dLRx()
        {
            return FORD();
        }

        GOad VIph.eIpm.dLRx()
        {
            return FORD();
        }

        Guid KAAP.PackageId
        {
            get
            {
                return PackageId;
            }
        }
    }
}
