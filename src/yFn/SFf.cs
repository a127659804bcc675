using System;
using System.Collections.Generic;
using Quaratia.Constants;

namespace yFn
{
    /// <summary>
    /// Build C's base for pages, masters and panel states: a package that owns one diagram.
    /// Build A holds the same class as oyUQ.gyUo, build B as DocumentObjectBase.
    /// </summary>
    public abstract partial class SFf : gzw.qzn, uJ0.ILifeCycleItem, SJf.NJO, pxdB.IPackage, mw2.ITextRenderResult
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

        /// <summary>
        /// A trace for the "referred page has no diagram" errors: set to the time and tick count
        /// when the diagram is released (build A's gyUo.ByAY). The twin's starting text and the
        /// separator are hidden strings with no build C id here, so they are left out.
        /// </summary>
        public string A0iZ;

        protected SFf(Guid id, Guid packageId) : base(id, packageId)
        {
            diagram = CreateDiagram();
        }

        /// <summary>The empty diagram a new object starts with; a panel state makes its own kind.</summary>
        protected virtual pJE.tJh CreateDiagram()
        {
            return new pJE.tJh(this, new YJv.oJ2[0]);
        }

        public pJE.tJh Diagram
        {
            get { return diagram; }
        }

        dxdh.jxdc pxdB.IPackage.Diagram
        {
            get { return diagram; }
        }

        Guid pxdB.IPackage.GetId()
        {
            return EmsJ();
        }

        public nF8.qFa DiagramObjects
        {
            get { return Diagram.DiagramObjects; }
        }

        private Rxx1.cxx5 ownStyle;
        private gmu.Cmq adaptiveViewSet;
        private readonly Dictionary<Guid, Rxx1.cxx5> adaptiveStyles = new Dictionary<Guid, Rxx1.cxx5>();
        private IFe.lFK ixMap;
        private rVz.qVm ixMapChangedHandlers;
        private readonly Jr9.brh<IxEventType> trackedEvents = new Jr9.brh<IxEventType>();
        private readonly Jr9.brh<GxQJ.NxQk> recentFills = new Jr9.brh<GxQJ.NxQk>();
        private readonly global::Events.WeakEvent<u2I.d25<int>> viewSetChangedHandlers = new global::Events.WeakEvent<u2I.d25<int>>();

        /// <summary>
        /// The id of the adaptive view set a page uses, found in its document; a master holds its
        /// own set instead (i0aW).
        /// </summary>
        internal Guid StoredAdaptiveViewSetId;

        public YJW.mJD Annotation { get; set; }

        /// <summary>The object's own style; an object that has none yet gets an empty one.</summary>
        private Rxx1.cxx5 OwnStyle
        {
            get { return ownStyle ?? (ownStyle = new Rxx1.cxx5(this, Guid.NewGuid())); }
        }

        /// <summary>
        /// The object's own style as stored (null while it has none yet), read and put back whole by
        /// the state of a page style edit (IEx.I9l).
        /// </summary>
        internal Rxx1.cxx5 StoredOwnStyle
        {
            get { return ownStyle; }
            set { ownStyle = value; }
        }

        /// <summary>The style of each view that has one, by view id (see StoredOwnStyle).</summary>
        internal Dictionary<Guid, Rxx1.cxx5> StoredAdaptiveStyles
        {
            get { return adaptiveStyles; }
        }

        /// <summary>The styles in force in the current view (see x0aT).</summary>
        public IxxO.hxx0 f0aU()
        {
            return x0aT(CurrentAdaptiveView);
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
                yield return new KeyValuePair<Guid, Rxx1.cxx5>(view.Id, AdaptiveStyle(view.Id));
            }
        }

        /// <summary>The style of the view with the id; a view without one gets an empty style.</summary>
        private Rxx1.cxx5 AdaptiveStyle(Guid viewId)
        {
            Rxx1.cxx5 style;
            if (!adaptiveStyles.TryGetValue(viewId, out style))
            {
                style = new Rxx1.cxx5(this, Guid.NewGuid());
                adaptiveStyles[viewId] = style;
            }
            return style;
        }

        /// <summary>
        /// The styles in force in view: the view's own style and those of the views it is based
        /// on, most specific first and stopping at the default view (which has none of its own),
        /// then the object's own style and its default style.
        /// </summary>
        public IxxO.hxx0 x0aT(Jm8.Pma view)
        {
            List<Rxx1.cxx5> styles = new List<Rxx1.cxx5>();
            for (; view != null && !view.Default; view = view.GetParentView())
            {
                styles.Add(AdaptiveStyle(view.Id));
            }
            styles.Add(OwnStyle);
            styles.Add(DefaultStyle);
            return new IxxO.hxx0(styles);
        }

        /// <summary>
        /// The base style of the first style in force in the current view that overrides the base
        /// style setting (build A's gyUo.jyOD); null when none does.
        /// </summary>
        public Rxx1.cxx5 x0aA()
        {
            foreach (Rxx1.cxx5 style in x0aT(CurrentAdaptiveView))
            {
                if (Jxxn.nxxf.Overridden(style[PName.BASE_STYLE]))
                {
                    return (Rxx1.cxx5)style.BaseStyle;
                }
            }
            return null;
        }

        /// <summary>
        /// Lets the object's own style and each view style it has keep their base style's name
        /// (build A's gyUo.zyUD).
        /// </summary>
        public void s0xA()
        {
            OwnStyle.NCyu();
            if (!W0is())
            {
                return;
            }
            foreach (Guid viewId in RFO.SF0.D0xl(this))
            {
                Rxx1.cxx5 style;
                if (adaptiveStyles.TryGetValue(viewId, out style))
                {
                    style.NCyu();
                }
            }
        }

        /// <summary>
        /// Applies the settings to the object's style, a base style setting first. In edit-all
        /// mode the overridden names are cleared from every view style and the settings go to the
        /// object's own style; else to the styles in force in the current view. With merge set, a
        /// new base style also clears what it sets (every name when the sheet lacks it).
        /// </summary>
        public void p0am(List<dxd7.PropertyValue> props, bool merge = false)
        {
            yxda.Cxdq<Guid> baseStyle = Xxsz.fxsm.omWs(props);
            IEnumerable<PName> clearNames = null;
            if (Jxxn.nxxf.Overridden(baseStyle))
            {
                if (merge)
                {
                    Rxx1.cxx5 style = uCEn().PageStyleSheet.GetStyle(baseStyle.Value, true);
                    clearNames = style != null ? style.QmBB() : exsH.dxsd.cmTg;
                }
                props.Remove(baseStyle);
                props.Insert(0, baseStyle);
            }
            if (uCEn().EditAllAdaptive)
            {
                List<PName> names = new List<PName>(Xxsz.fxsm.hmmp(Xxsz.fxsm.Pmmz(props)));
                foreach (Rxx1.cxx5 style in adaptiveStyles.Values)
                {
                    new IxxO.hxx0(style).ClearProps(names);
                }
                new IxxO.hxx0(OwnStyle, DefaultStyle).ApplyProps(props, clearNames, null);
                return;
            }
            x0aT(CurrentAdaptiveView).ApplyProps(props, clearNames, null);
        }

        /// <summary>
        /// Moves the style of view fromId to view toId (a copied view set gives its views new
        /// ids). An empty or missing target is replaced outright; otherwise the moved style takes
        /// over and the target's own settings are written back on top. The objects of the diagram
        /// are always told to move theirs.
        /// </summary>
        public void V0aO(Guid fromId, Guid toId)
        {
            if (adaptiveStyles.ContainsKey(fromId) && fromId != toId)
            {
                Rxx1.cxx5 target;
                List<dxd7.PropertyValue> existing = adaptiveStyles.TryGetValue(toId, out target) && !target.IsEmpty()
                    ? new List<dxd7.PropertyValue>(target.Props)
                    : new List<dxd7.PropertyValue>();
                adaptiveStyles[toId] = adaptiveStyles[fromId];
                foreach (dxd7.PropertyValue prop in existing)
                {
                    adaptiveStyles[toId][prop.Name] = prop;
                }
                adaptiveStyles.Remove(fromId);
            }
            foreach (YJv.oJ2 obj in DiagramObjects)
            {
                obj.MoveAdaptiveStyle(fromId, toId);
            }
        }

        /// <summary>
        /// A copy of set for owner with a new set id and new view ids; idReallocations maps each
        /// old view id to its new one. Base view links are rewritten through the map, and a link
        /// to a view outside the set falls back to the default view.
        /// </summary>
        public static gmu.Cmq u0aP(gmu.Cmq set, SFf owner, out Dictionary<Guid, Guid> idReallocations)
        {
            gmu.Cmq copy = new gmu.Cmq(owner);
            copy.Aspz(set.bspL());
            // The default view keeps its fixed id (Pma.BaseId).
            copy.DefaultAdaptiveView = (Jm8.Pma)set.DefaultAdaptiveView.Copy(owner);
            idReallocations = new Dictionary<Guid, Guid>();
            List<Jm8.Pma> views = new List<Jm8.Pma>();
            foreach (Jm8.Pma view in set.AdaptiveViews)
            {
                Jm8.Pma viewCopy = (Jm8.Pma)view.Copy(owner);
                viewCopy.Id = Guid.NewGuid();
                idReallocations[view.Id] = viewCopy.Id;
                views.Add(viewCopy);
            }
            foreach (Jm8.Pma view in views)
            {
                Guid baseViewId;
                view.BaseViewId = idReallocations.TryGetValue(view.BaseViewId, out baseViewId) ? baseViewId : Jm8.Pma.BaseId;
            }
            copy.AdaptiveViews = views;
            return copy;
        }

        /// <summary>The object's interaction map; an object that has none yet gets an empty one.</summary>
        public IFe.lFK jCaS()
        {
            return ixMap ?? (ixMap = new IFe.lFK(this, Guid.NewGuid()));
        }

        /// <summary>
        /// Gives the object another interaction map. The map's event types are queued;
        /// RemoveTrackedEvents later hands each one to the map once.
        /// </summary>
        public void SetIxMap(IFe.lFK map)
        {
            ixMap = map;
            ixMap.N04o(this);
            trackedEvents.UnionWith(Wgh.zgc.Select<Quaratia.DocumentModel.Interaction.IxEvent, IxEventType>(ixMap.T0qF(), ev => ev.EventType));
            ixMapChangedHandlers?.Raise(this, EventArgs.Empty);
        }

        public event EventHandler IxMapChanged
        {
            add
            {
                if (ixMapChangedHandlers == null)
                {
                    ixMapChangedHandlers = new rVz.qVm();
                }
                ixMapChangedHandlers.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = ixMapChangedHandlers;
                if (handlers != null)
                {
                    handlers.Remove(value);
                }
            }
        }

        /// <summary>Queues the event types of the current map again (see RemoveTrackedEvents).</summary>
        public void UpdateIxMap()
        {
            trackedEvents.UnionWith(Wgh.zgc.Select<Quaratia.DocumentModel.Interaction.IxEvent, IxEventType>(jCaS().T0qF(), ev => ev.EventType));
        }

        /// <summary>Hands each queued event type to the map once.</summary>
        public void RemoveTrackedEvents()
        {
            // The queue is copied first because RemoveTrackedEvent removes from it.
            foreach (IxEventType eventType in new List<IxEventType>(trackedEvents))
            {
                RemoveTrackedEvent(eventType);
            }
        }

        private void RemoveTrackedEvent(IxEventType eventType)
        {
            if (!trackedEvents.Remove(eventType))
            {
                return;
            }
            if (ixMap != null)
            {
                ixMap.q0qz(eventType);
            }
        }

        gzw.qzn uJ0.ILifeCycleItem.KCcA()
        {
            return qCEh();
        }

        gzw.qzn SJf.NJO.KCcA()
        {
            return qCEh();
        }

        /// <summary>Adds a handler for changes to the settings of the object's own style.</summary>
        public void Q0ii(EventHandler<uv8.Tvu<PName>> handler)
        {
            OwnStyle.smBx(handler);
        }

        /// <summary>Removes a handler that Q0ii added.</summary>
        public void J0ig(EventHandler<uv8.Tvu<PName>> handler)
        {
            OwnStyle.ImBa(handler);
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

        /// <summary>
        /// Gives a master (xFg.gFU) its own view set; for any other object it does nothing (a page's
        /// set comes from its document). Handlers get the old and new view counts, with -1 meaning no
        /// set, and are raised before the field changes.
        /// </summary>
        public void i0aW(gmu.Cmq set)
        {
            if (!(this is xFg.gFU))
            {
                return;
            }
            viewSetChangedHandlers.Raise(this, new u2I.d25<int>(adaptiveViewSet != null ? adaptiveViewSet.Count() : -1, set != null ? set.Count() : -1));
            adaptiveViewSet = set;
        }

        /// <summary>Adds a handler for a change of the object's own view set (see i0aW).</summary>
        public void G0ik(EventHandler<u2I.d25<int>> handler) => viewSetChangedHandlers.Add(handler, true);

        /// <summary>Removes a handler that G0ik added.</summary>
        public void R0i3(EventHandler<u2I.d25<int>> handler) => viewSetChangedHandlers.Remove(handler);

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
                dxd7.PropertyValue size = OwnStyle[PName.SIZE] ?? DefaultStyle[PName.SIZE];
                return size != null ? (global::Quaratia.SizeD)size.LCyV() : default(global::Quaratia.SizeD);
            }
        }

        /// <summary>Sets the size in the object's own style when it differs from Size.</summary>
        public void b0aJ(global::Quaratia.SizeD value)
        {
            if (Size != value)
            {
                OwnStyle.JmWf(PName.SIZE, value);
            }
        }

        /// <summary>The current adaptive view's size when there is one, else Size.</summary>
        public global::Quaratia.SizeD m0iB()
        {
            Jm8.Pma view = CurrentAdaptiveView;
            return view != null ? new global::Quaratia.SizeD(view.Width, view.Height) : Size;
        }

        /// <summary>
        /// Makes view (the default view for null) the document's editing view and brings the
        /// diagram up to it until the returned scope is disposed, which puts the previous one back
        /// and updates again. Returns null when view is already current, or when both are the
        /// default view, so callers must allow for a null scope.
        /// </summary>
        public IDisposable M0ay(Jm8.Pma view)
        {
            if (view == CurrentAdaptiveView)
            {
                return null;
            }
            if ((view == null || view.Default) && (CurrentAdaptiveView == null || CurrentAdaptiveView.Default))
            {
                return null;
            }
            wxsG.ixs8 document = uCEn();
            Jm8.Pma oldView = document.Im0p();
            document.sm0X(view ?? document.DefaultAdaptiveView);
            s0xj();
            return new Disposables.DisposableAction(() =>
            {
                document.sm0X(oldView);
                s0xj();
            }, null);
        }

        /// <summary>The interaction events a page, master or panel state can handle.</summary>
        public IEnumerable<IxEventType> u0ix()
        {
            return supportedEvents;
        }

        /// <summary>
        /// Disposes the objects that own further packages: repeaters, the states of dynamic
        /// panels and the masters behind references. Does nothing without a diagram.
        /// </summary>
        public void g0x2()
        {
            if (Diagram == null)
            {
                return;
            }
            // The owners are copied into a list first, so disposing them cannot disturb the
            // enumeration.
            List<YJv.oJ2> owners = new List<YJv.oJ2>();
            foreach (YJv.oJ2 obj in LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, true, true, true, true, false, false, null))
            {
                if (obj is Quaratia.DocumentModel.Objects.ReferenceDiagramObject || obj is Quaratia.DocumentModel.Objects.DynamicPanel || obj is Quaratia.DocumentModel.Objects.Repeater)
                {
                    owners.Add(obj);
                }
            }
            foreach (YJv.oJ2 obj in owners)
            {
                Quaratia.DocumentModel.Objects.Repeater repeater = obj as Quaratia.DocumentModel.Objects.Repeater;
                Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = obj as Quaratia.DocumentModel.Objects.DynamicPanel;
                if (repeater != null)
                {
                    repeater.Dispose();
                }
                else if (dynamicPanel != null)
                {
                    foreach (global::Quaratia.Diagram.Interface.PanelState state in dynamicPanel.PanelStates)
                    {
                        state.Dispose();
                    }
                }
                else
                {
                    ((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)obj).DisposeMaster();
                }
            }
        }

        /// <summary>
        /// Adds the fills the diagram uses to the shared recent fills (NxQk.JmAt): the object's
        /// own fill, then each object's foreground, border (when it shows), fill and shadow
        /// colours, the same settings of its interaction styles where they are set, the fill of
        /// each panel state and a repeater's item colours (build A's gyUo.UyOb). Stops after 18
        /// new fills or about 1000 objects; only the shared list keeps the result.
        /// </summary>
        public void a0aE()
        {
            if (Diagram == null)
            {
                return;
            }
            recentFills.Clear();
            int count = 0;
            AddRecentFill(f0aU().omkZ().Value);
            foreach (YJv.oJ2 obj in LJz.DiagramObjectExtensions.FlattenObjects(DiagramObjects, false, true, true, true, false, false, null))
            {
                Sxxh.ixxc chain = obj.r00O();
                AddRecentFill(chain.ForeGroundFill);
                if (!chain.gmx7(false))
                {
                    AddRecentFill(obj.BorderFill);
                }
                AddRecentFill(obj.Fill);
                if (obj.OuterShadow.On)
                {
                    AddRecentFill(obj.OuterShadow.Color.Cm7N());
                }
                if (obj.InnerShadow.On)
                {
                    AddRecentFill(obj.InnerShadow.Color.Cm7N());
                }
                if (obj.TextShadow.On)
                {
                    AddRecentFill(obj.TextShadow.Color.Cm7N());
                }
                foreach (HxxX.lxxp style in chain.GetStyleData().Value)
                {
                    if (style == null || style.IsEmpty())
                    {
                        continue;
                    }
                    if (Jxxn.nxxf.Fm3h(style[PName.FORE_GROUND_FILL]))
                    {
                        AddRecentFill(style.ForeGroundFill);
                    }
                    if (Jxxn.nxxf.Fm3h(style[PName.BORDER_FILL]))
                    {
                        AddRecentFill(style.BorderFill);
                    }
                    if (Jxxn.nxxf.Fm3h(style[PName.FILL]))
                    {
                        AddRecentFill(style.Fill);
                    }
                    AddShadowFill(style[PName.OUTER_SHADOW]);
                    AddShadowFill(style[PName.INNER_SHADOW]);
                    AddShadowFill(style[PName.TEXT_SHADOW]);
                }
                Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel = obj as Quaratia.DocumentModel.Objects.DynamicPanel;
                if (dynamicPanel != null)
                {
                    foreach (global::Quaratia.Diagram.Interface.PanelState state in dynamicPanel.PanelStates)
                    {
                        AddRecentFill(state.f0aU().omkZ().Value);
                    }
                }
                Quaratia.DocumentModel.Objects.Repeater repeater = obj as Quaratia.DocumentModel.Objects.Repeater;
                if (repeater != null)
                {
                    AddRecentFill(repeater.BackColor);
                    if (repeater.HasAltColor)
                    {
                        AddRecentFill(repeater.AltColor);
                    }
                }
                if (recentFills.Count >= 18 || count++ >= 1000)
                {
                    break;
                }
            }
            recentFills.Clear();
        }

        /// <summary>The colour of a shadow setting that is set and on.</summary>
        private void AddShadowFill(dxd7.PropertyValue shadow)
        {
            if (Jxxn.nxxf.Fm3h(shadow) && ((Uxqk.uxqN)shadow.LCyV()).On)
            {
                AddRecentFill(((Uxqk.uxqN)shadow.LCyV()).Color.Cm7N());
            }
        }

        /// <summary>Only fills new to the shared list count towards the 18.</summary>
        private void AddRecentFill(GxQJ.NxQk fill)
        {
            if (fill == null || fill.IsTransparent)
            {
                return;
            }
            if (GxQJ.NxQk.JmAt.Add(fill))
            {
                recentFills.Add(fill);
            }
        }

        /// <summary>A JPEG thumbnail of the diagram, fitted within 256 with a floor of 16.</summary>
        public System.IO.Stream e0x5()
        {
            gxqi.Qxqy bounds = Diagram.b0wT(false);
            using (ox7b.IImage image = g0xe(exQj.dxQC.Xmra(bounds.Size, 256d, 16d), true))
            {
                return image.GetStream(Quaratia.Platform.AxImageFormat.Jpg, false);
            }
        }

        /// <summary>
        /// The diagram drawn into maxSize. An empty or missing diagram still gives a white image
        /// of that size, so callers always get one.
        /// </summary>
        public ox7b.IImage g0xe(global::Quaratia.SizeD maxSize, bool wholeDiagram = true)
        {
            if (Diagram != null && !DiagramObjects.IsEmpty())
            {
                // Repeater caching is guarded for the render call only.
                using (Quaratia.DocumentModel.Objects.RepeaterFunctions.WithTemporaryCachePermission(Diagram))
                {
                    return Diagram.F0wa(maxSize, true);
                }
            }
            Ix7j.jx7C canvas;
            ox7b.IImage result = AppRuntime.AppHost.DebugConsole.iCx8(maxSize, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out canvas, false, wholeDiagram);
            canvas.Clear(nxAg.NxAU.Um7F(255, 255, 255));
            // Only the canvas is disposed here; the image belongs to the caller.
            canvas.Dispose();
            return result;
        }

        /// <summary>
        /// Brings the diagram up to the document's current adaptive view, the forced one when set
        /// (none without a view set).
        /// </summary>
        public void s0xj(bool recurseIntoPanels = true, bool bubbleToContainingFeatures = false, bool bubbleUpOnly = false, bool suppressUpdate = true)
        {
            Jm8.Pma view = W0is() ? uCEn().Im0p() ?? uCEn().CurrentAdaptiveView : null;
            Diagram.Update(Qwt.awv.Normal(view, recurseIntoPanels, bubbleToContainingFeatures, bubbleUpOnly, suppressUpdate));
        }

        /// <summary>
        /// The update pass of RFO.SF0.V0xE when it is handed a page (Ecx.Rcs.ProcessPage): the
        /// diagram is brought up to the pass's view (build A's gyUo.Update). C's page styles are
        /// made per call by x0aT, so there is no chain to rebuild here.
        /// </summary>
        void mw2.ITextRenderResult.Update(Qwt.awv info)
        {
            Diagram.Update(info);
        }

        /// <summary>
        /// Drops the diagram without disposing it (a master page loaded only to copy from). Build
        /// A also stamps its unique id with the time and the caller's stack; that id's separator
        /// is a hidden string, so that part is left out.
        /// </summary>
        public void d0xY()
        {
            diagram = null;
        }

        /// <summary>
        /// The name the page, master or panel state is shown under: its name, as a master
        /// reference shows its page (ReferenceDiagramObject.FriendlyTypeName).
        /// </summary>
        public string DisplayName
        {
            get { return Name; }
        }

        public virtual bool CanAnnotate
        {
            get { return true; }
        }

        /// <summary>
        /// Disposes the diagram and drops it, then the annotation, then the package itself.
        /// </summary>
        public override void Dispose()
        {
            if (Diagram != null)
            {
                Diagram.Dispose();
                A0iZ = DateTime.Now.ToString() + Environment.TickCount.ToString();
                diagram = null;
            }
            if (Annotation != null)
            {
                Annotation.Dispose();
            }
            ownStyle = null;
            base.Dispose();
        }
    }
}
