/*
 * The abstract base for document objects keeps lazily created handler lists for its change events
 * (connector points, rotation, data, invalidation, resize) and funnels property changes into
 * data-change, rotation and visibility notifications. BeginPropChangeBatch opens a batch by
 * creating W0vX. While W0vX is non-null, d0tL only gathers changed property names; otherwise it
 * applies them at once through b0tz and PropChangedInternal. A contained object forwards batches,
 * data changes and link visibility to the object JCa9() returns. OnDataChanged ends by asking for
 * repaint through RaiseInvalidate, which either raises InvalidateRequested or merges the
 * rectangles into a stored one while CollectInvalidation is set. Connector points are kept in N0sM
 * in unit coordinates of SizingRect and turned into absolute positions through ToAbsolute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace YJv
{
    [DebuggerDisplay("{ToString()}")]
    /// <summary>
    /// A base class for a particular instance of an Quaratia object.
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>
        /// Created on the first subscription, so null means nobody has ever subscribed and raising
        /// can be skipped.
        /// </summary>
        private rVz.qVm connectorPointsChangedHandlers;

        /// <summary>
        /// Raised through OnConnectorPointsChanged by SetConnectorPoints, OffsetConnectorPoints,
        /// RemoveConnectorPoints and r0hW.
        /// </summary>
        public event System.EventHandler ConnectorPointsChanged
        {
            add
            {
                if (connectorPointsChangedHandlers == null)
                {
                    connectorPointsChangedHandlers = new rVz.qVm();
                }
                connectorPointsChangedHandlers.Add(value, true);
            }
            remove
            {
                // Read once into a local, so the null check and the Remove call work on the same
                // list.
                rVz.qVm handlers = connectorPointsChangedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        private rVz.qVm rotationChangedHandlers;

        /// <summary>
        /// Names of properties gathered while a batch is open; a non-null value is what marks a
        /// batch as open, both for d0tL and for a nested BeginPropChangeBatch.
        /// </summary>
        private Jr9.brh<Quaratia.Constants.PName> W0vX;

        /// <summary>
        /// Set by d0tL when a change arrives during a batch; BeginPropChangeBatch resets it to
        /// false when it opens a new batch.
        /// </summary>
        private bool Q0vA;

        /// <summary>
        /// Does nothing when nobody has subscribed, because the list is only created in the add
        /// accessor.
        /// </summary>
        public void OnConnectorPointsChanged(System.EventArgs e)
        {
            rVz.qVm handlers = connectorPointsChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, e);
        }

        /// <summary>
        /// Raised by PropChangedInternal only when the changed set holds ROTATION, always with
        /// EventArgs.Empty.
        /// </summary>
        public event System.EventHandler RotationChanged
        {
            add
            {
                if (rotationChangedHandlers == null)
                {
                    rotationChangedHandlers = new rVz.qVm();
                }
                rotationChangedHandlers.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = rotationChangedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// The contained check comes first, so a contained object never opens its own batch and
        /// joins its container's batch instead. If a batch is already open the result is null; a C#
        /// using statement accepts null, so nested callers can still wrap their work in using.
        /// </summary>
        internal System.IDisposable BeginPropChangeBatch()
        {
            oJ2.ajv closure = new oJ2.ajv();
            closure.ieb = this;
            if (IsContained)
            {
                return JCa9().BeginPropChangeBatch();
            }
            if (W0vX != null)
            {
                return null;
            }
            // A new empty set both opens the batch and drops names from any earlier batch.
            W0vX = new Jr9.brh<Quaratia.Constants.PName>();
            Q0vA = false;
            System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.InlineLink> links = InlineLinks;
            // The delegate that maps a link to its disposable is cached in the static oJ2.ajx.iee
            // on first use and reused on later calls.
            YgM.igb<Quaratia.DocumentModel.Objects.InlineLink, System.IDisposable> trapLink = oJ2.ajx.iee;
            if (trapLink == null)
            {
                trapLink = new YgM.igb<Quaratia.DocumentModel.Objects.InlineLink, System.IDisposable>(oJ2.ajx.ied.ifi);
                oJ2.ajx.iee = trapLink;
            }
            // Every InlineLink is mapped through trapLink to an IDisposable, and the result of the
            // Wgh.zgc helpers is kept on the closure beside this object.
            closure.linkTrappers = Wgh.zgc.ITqD<System.IDisposable>(Wgh.zgc.ATuf<System.IDisposable>(Wgh.zgc.Select<Quaratia.DocumentModel.Objects.InlineLink, System.IDisposable>(links, trapLink)));
            // The returned disposable wraps closure.iec, which can reach both this object and the
            // link disposables stored above.
            return new Disposables.DisposableAction(new Lg5.Ogg(closure.iec), null);
        }

        /// <summary>
        /// While a batch is open, changes are only recorded and Q0vA is set.
        /// Outside a batch they are applied at once.
        /// </summary>
        private void d0tL(uv8.Tvu<Quaratia.Constants.PName> changedProps, bool raiseDataChanged = true)
        {
            if (W0vX != null)
            {
                Q0vA = true;
                // Only the names are kept; the raiseDataChanged argument of a batched call is not
                // stored anywhere.
                W0vX.UnionWith(changedProps.TvPH());
                return;
            }
            // Outside a batch the change is applied straight away.
            b0tz(changedProps, raiseDataChanged);
        }

        /// <summary>
        /// Applies one set of changes in a fixed order. An IX_STYLES entry clears the interaction
        /// style cache first. Then u0hF is called with whether BASE_STYLE is in the set.
        /// PropChangedInternal runs last.
        /// </summary>
        private void b0tz(uv8.Tvu<Quaratia.Constants.PName> changedProps, bool raiseDataChanged = true)
        {
            if (changedProps.FvP9(Quaratia.Constants.PName.IX_STYLES))
            {
                InteractionStyles.ResetStyleCache(true);
            }
            u0hF(changedProps.FvP9(Quaratia.Constants.PName.BASE_STYLE), true);
            PropChangedInternal(changedProps, raiseDataChanged);
        }

        /// <summary>
        /// With raiseDataChanged, the changed names become the value of the DataChanged arguments.
        /// A set holding both ROTATION and PLACED raises RotationChanged before OnVisibleChanged is
        /// called. Overrides that skip the base call lose all three steps.
        /// </summary>
        protected virtual void PropChangedInternal(uv8.Tvu<Quaratia.Constants.PName> changedProps, bool raiseDataChanged = true)
        {
            if (raiseDataChanged)
            {
                S2p.ValueEventArgs<object> change;
                if (!changedProps.IsEmpty())
                {
                    change = new S2p.ValueEventArgs<object>(changedProps.TvPH());
                }
                else
                {
                    // An empty set gives a null change, so DataChanged handlers get null
                    // arguments, and OnDataChanged then invalidates with an empty rectangle list.
                    change = null;
                }
                k0hw(false, change);
            }
            if (changedProps.FvP9(Quaratia.Constants.PName.ROTATION))
            {
                rVz.qVm handlers = rotationChangedHandlers;
                if (handlers != null)
                {
                    handlers.Raise(this, System.EventArgs.Empty);
                }
            }
            if (changedProps.FvP9(Quaratia.Constants.PName.PLACED))
            {
                OnVisibleChanged();
            }
        }

        /// <summary>
        /// Handler list for DataChanged, created on the first subscription like the others.
        /// </summary>
        private global::Events.WeakEvent<S2p.ValueEventArgs<object>> dataChangedHandlers;

        public event System.EventHandler<S2p.ValueEventArgs<object>> DataChanged
        {
            add
            {
                if (dataChangedHandlers == null)
                {
                    dataChangedHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<object>>();
                }
                dataChangedHandlers.Add(value, true);
            }
            remove
            {
                global::Events.WeakEvent<S2p.ValueEventArgs<object>> handlers = dataChangedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        public virtual void UpdateForPreview()
        {
        }

        /// <summary>
        /// Swaps the argument order into OnDataChanged; with no arguments it is a plain, non-full
        /// update with a null change.
        /// </summary>
        public void k0hw(bool fullUpdate = false, S2p.ValueEventArgs<object> change = null)
        {
            OnDataChanged(change, fullUpdate);
        }

        /// <summary>
        /// OnDataChanged() raises the DataChanged event.  Something actually changed in the data model.
        /// </summary>
        public virtual void OnDataChanged(S2p.ValueEventArgs<object> change, bool fullUpdate = false)
        {
            // A contained object hands the change to its container with fullUpdate forced to
            // false, and neither calls u0hF nor raises its own DataChanged.
            if (IsContained)
            {
                JCa9().OnDataChanged(change, false);
                return;
            }
            // u0hF runs before DataChanged handlers are called.
            u0hF(fullUpdate, true);
            global::Events.WeakEvent<S2p.ValueEventArgs<object>> handlers = dataChangedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, change);
            }
            // No repaint is requested when there is no host, or when the host's E0th returns true.
            pJE.tJh host = M0TD();
            bool shouldInvalidate;
            if (host is null)
            {
                shouldInvalidate = false;
            }
            else
            {
                shouldInvalidate = !host.E0th();
            }
            if (shouldInvalidate)
            {
                object value;
                if (change is null)
                {
                    value = null;
                }
                else
                {
                    value = change.Value;
                }
                // The change value is used as rectangles only when it is a List<Qxqy>. Null or any
                // other value gives an empty list, and an invalidation with no rectangles is still
                // raised.
                System.Collections.Generic.List<gxqi.Qxqy> rects = value as System.Collections.Generic.List<gxqi.Qxqy>;
                if (rects is null)
                {
                    rects = new System.Collections.Generic.List<gxqi.Qxqy>();
                }
                RaiseInvalidate(new uv8.Tvu<gxqi.Qxqy>((System.Collections.Generic.IEnumerable<gxqi.Qxqy>)rects));
            }
        }

        /// <summary>
        /// Invalidate the space occupied by the specified rectangles
        /// </summary>
        public void D0ht(params gxqi.Qxqy[] rects)
        {
            // Called with no arguments, rects is an empty array, and RaiseInvalidate still runs.
            RaiseInvalidate(new uv8.Tvu<gxqi.Qxqy>((System.Collections.Generic.IEnumerable<gxqi.Qxqy>)rects));
        }

        private global::Events.WeakEvent<uv8.Tvu<gxqi.Qxqy>> invalidateRequestedHandlers;

        /// <summary>
        /// Raised by RaiseInvalidate unless CollectInvalidation is true at that moment.
        /// </summary>
        public event System.EventHandler<uv8.Tvu<gxqi.Qxqy>> InvalidateRequested
        {
            add
            {
                if (invalidateRequestedHandlers == null)
                {
                    invalidateRequestedHandlers = new global::Events.WeakEvent<uv8.Tvu<gxqi.Qxqy>>();
                }
                invalidateRequestedHandlers.Add(value, true);
            }
            remove
            {
                global::Events.WeakEvent<uv8.Tvu<gxqi.Qxqy>> handlers = invalidateRequestedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// While true, RaiseInvalidate raises no event and merges the rectangles into
        /// collectedInvalidRect instead.
        /// </summary>
        public bool CollectInvalidation;

        /// <summary>
        /// Nothing in this part clears or reads it back, so rectangles keep adding up across calls
        /// while CollectInvalidation is set.
        /// </summary>
        private gxqi.Qxqy collectedInvalidRect;

        private void RaiseInvalidate(uv8.Tvu<gxqi.Qxqy> rects)
        {
            if (CollectInvalidation)
            {
                // The new rectangles are combined through exQj.dxQC helpers and merged into the
                // stored rectangle; InvalidateRequested handlers are not called on this path.
                collectedInvalidRect = exQj.dxQC.Em6r(collectedInvalidRect, exQj.dxQC.sm6X(rects.TvPH(), true), true);
                return;
            }
            global::Events.WeakEvent<uv8.Tvu<gxqi.Qxqy>> handlers = invalidateRequestedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, rects);
        }

        /// <summary>
        /// Data set actions are refreshed only when R0Tc() returns an object; the style cache is
        /// reset only when YmsR() is false.
        /// </summary>
        protected virtual void OnParentChanged()
        {
            if (R0Tc() != null)
            {
                UpdateDataSetActions();
            }
            if (!YmsR())
            {
                InteractionStyles.ResetStyleCache(true);
            }
        }

        private System.Collections.Generic.Dictionary<System.Guid, gxqi.Qxqy> Q0sa;

        private readonly System.Collections.Generic.Dictionary<oJ2.BEm, gxqi.Qxqy> l0sg;

        private readonly System.Collections.Generic.Dictionary<oJ2.BEm, System.Collections.Generic.List<nxqb.IPointQuad>> M0sP;

        /// <summary>
        /// The base returns a fresh empty list on every read, so batching and LinksVisible touch no
        /// links unless a subclass overrides this.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.InlineLink> InlineLinks
        {
            get
            {
                return new System.Collections.Generic.List<Quaratia.DocumentModel.Objects.InlineLink>();
            }
        }

        /// <summary>
        /// Setter only. A contained object passes the value to its container; otherwise every link
        /// from InlineLinks is set.
        /// </summary>
        public virtual bool LinksVisible
        {
            set
            {
                if (IsContained)
                {
                    JCa9().LinksVisible = value;
                    return;
                }
                foreach (Quaratia.DocumentModel.Objects.InlineLink link in InlineLinks)
                {
                    link.Visible = value;
                }
            }
        }

        protected double a0sx;

        private readonly global::Overrides.OverridableValue<bool> S0sy;

        private readonly global::Overrides.OverridableValue<bool> e0sT;

        private readonly global::Overrides.OverridableValue<bool> d0s0;

        private rVz.qVm v0sD;

        private readonly global::Overrides.OverridableValue<bool> u0ss;

        private System.Nullable<bool> K0sm;

        /// <summary>Set from outside; while set, an update that asks for a reset keeps the properties (see T0yv).</summary>
        public bool w0s2;

        private bool P0s8;

        private bool K0so;

        private readonly global::Overrides.OverridableValue<bool> s0sJ;

        private rVz.qVm l0sj;

        public bool MarkerFlag;

        private readonly global::Overrides.OverridableValue<global::Geometry.Vector2D> cachedPoint;

        private rVz.qVm resizedHandlers;

        /// <summary>
        /// Raised by OnResized after a change that needs the layout to pick up a new size.
        /// </summary>
        public event System.EventHandler Resized
        {
            add
            {
                if (resizedHandlers == null)
                {
                    resizedHandlers = new rVz.qVm();
                }
                resizedHandlers.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = resizedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// Does nothing when no handler was ever added, as the list is created in the add accessor.
        /// </summary>
        protected internal virtual void OnResized(System.EventArgs e)
        {
            rVz.qVm handlers = resizedHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, e);
            }
        }

        private rVz.qVm eventHandlersD;

        private readonly global::Overrides.OverridableValue<global::Quaratia.SizeD> cachedGeometry;

        public static readonly global::Quaratia.SizeD a0sk;

        private static readonly nxAg.NxAU A0s3;

        public static readonly bxAi.MxAy J0s1;

        public static readonly global::Strokes.StrokePen H0sK;

        public static readonly bxAi.MxAy c0sQ;

        public static readonly bxAi.MxAy c0sG;

        public static readonly bxAi.MxAy V0sE;

        public static readonly bxAi.MxAy i0sI;

        public static readonly bxAi.MxAy X0sl;

        private Quaratia.DocumentModel.Objects.Layer q0sC;

        private Quaratia.DocumentModel.Objects.IDiagramObjectContainer j0sb;

        private rVz.qVm eventHandlersE;

        private string G0s7;

        protected static bool N0sZ;

        private bool V0sn;

        /// <summary>Set from outside (build A's TIpb); z0vR reports it for this object and its owners.</summary>
        public bool X0sU;

        private bool f0sf;

        private readonly global::Overrides.OverridableValue<Sxxh.ixxc> e0sd;

        private HxxX.lxxp r0s9;

        private Jm8.Pma W0sH;

        internal readonly System.Collections.Generic.Dictionary<System.Guid, HxxX.lxxp> G0sF;

        private System.Guid renderId;

        private bool flagE;

        private bool flagF;

        protected readonly global::Overrides.OverridableValue<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> n0se;

        /// <summary>The preview style SetState lays over the state styles, and the one behind it.</summary>
        private HxxX.lxxp renderingB;

        private HxxX.lxxp renderingC;

        public readonly fFj.WidgetStateStyleManager InteractionStyles;

        protected bool suppressFlag;

        public bool ExtraFlag;

        private YJW.mJD a0sY;

        internal bBg.PropertyTransfer serializedState;

        private static readonly Quaratia.Constants.IxEventType[] N0sr;

        private static readonly Quaratia.Constants.IxEventType[] G0sp;

        private readonly Jr9.brh<Quaratia.Constants.IxEventType> u0sX;

        private IFe.lFK R0sA;

        private rVz.qVm eventHandlersF;

        /// <summary>
        /// The overridable values get their defaults here. InteractionStyles is created last, so
        /// the manager gets an object whose other fields are already set.
        /// </summary>
        protected oJ2(gzw.qzn document, System.Guid id) : base(document, id)
        {
            S0sy = new global::Overrides.OverridableValue<bool>(false, false);
            e0sT = new global::Overrides.OverridableValue<bool>(false, false);
            d0s0 = new global::Overrides.OverridableValue<bool>(false, false);
            u0ss = new global::Overrides.OverridableValue<bool>(true, true);
            s0sJ = new global::Overrides.OverridableValue<bool>(true, true);
            cachedPoint = new global::Overrides.OverridableValue<global::Geometry.Vector2D>(global::Geometry.Vector2D.Zero, true);
            cachedGeometry = new global::Overrides.OverridableValue<global::Quaratia.SizeD>(global::Quaratia.SizeD.Zero, true);
            a0sx = -3.702276e+07;
            Q0sa = new System.Collections.Generic.Dictionary<System.Guid, gxqi.Qxqy>();
            l0sg = new System.Collections.Generic.Dictionary<oJ2.BEm, gxqi.Qxqy>();
            M0sP = new System.Collections.Generic.Dictionary<oJ2.BEm, System.Collections.Generic.List<nxqb.IPointQuad>>();
            e0sd = new global::Overrides.OverridableValue<Sxxh.ixxc>(null, true);
            G0sF = new System.Collections.Generic.Dictionary<System.Guid, HxxX.lxxp>();
            renderId = Jm8.Pma.BaseId;
            n0se = new global::Overrides.OverridableValue<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, false);
            u0sX = new Jr9.brh<Quaratia.Constants.IxEventType>();
            InteractionStyles = new fFj.WidgetStateStyleManager(this);
            // Sets s0sJ again after its construction above, through the Value setter.
            s0sJ.Value = true;
        }

        /// <summary>
        /// jCaS() is called twice, once for the null check and once for Dispose; R0sA is cleared
        /// only when the first call returned non-null. base.Dispose always runs.
        /// </summary>
        public override void Dispose()
        {
            if (jCaS() != null)
            {
                jCaS().Dispose();
                R0sA = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// True is the default.
        /// </summary>
        public virtual bool SnapToThis
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// False unless this object says otherwise.
        /// </summary>
        public virtual bool CanAlwaysEdit
        {
            get
            {
                return false;
            }
        }

        public virtual Quaratia.Platform.MovementFreedom SizingFreedoms
        {
            get
            {
                return Quaratia.Platform.MovementFreedom.All;
            }
        }

        public virtual bool CanAnnotate
        {
            get
            {
                return true;
            }
        }

        public virtual Quaratia.Platform.FootnoteOrientation FootnoteOrientation
        {
            get
            {
                return Quaratia.Platform.FootnoteOrientation.OnCorner;
            }
        }

        public virtual Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return Quaratia.Platform.Controls.Capabilities.None;
            }
        }

        private string selectedStyleGroup;

        private CF6.oFZ submitButton;

        public Quaratia.Platform.BoxModel BoxModel
        {
            get
            {
                return uCEn().BoxModel;
            }
        }

        public string SelectedStyleGroup
        {
            get
            {
                return selectedStyleGroup;
            }
            set
            {
                selectedStyleGroup = value;
            }
        }

        public CF6.oFZ SubmitButton
        {
            get
            {
                return submitButton;
            }
            set
            {
                submitButton = value;
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
            }
        }

        private string toolTip;

        /// <summary>
        /// Returns null whenever AllowConnectorPoints is false, which is what the base returns.
        /// Otherwise the first read creates the four default points in N0sM. The helpers below read
        /// this property without a null check, so they need AllowConnectorPoints to be true.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> ConnectorPoints
        {
            get
            {
                if (!AllowConnectorPoints())
                {
                    return null;
                }
                if (N0sM == null)
                {
                    N0sM = CreateDefaultConnectorPoints();
                }
                return N0sM;
            }
        }

        private System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> N0sM;

        /// <summary>
        /// Each copy gets a new ConnectorPoint built from the stored UnitRelativeLocation, so the
        /// copy shares no point instances with N0sM.
        /// </summary>
        public System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> CopyConnectorPoints()
        {
            System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> copy = new System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint>();
            foreach (System.Guid id in ConnectorPoints.Keys)
            {
                copy.Add(id, new Quaratia.DocumentModel.Objects.ConnectorPoint(GetConnectorPoint(id).UnitRelativeLocation));
            }
            return copy;
        }

        /// <summary>
        /// Returns null for an id that is not present, unlike the indexer reads in
        /// MoveConnectorPoints and v0hu.
        /// </summary>
        public Quaratia.DocumentModel.Objects.ConnectorPoint GetConnectorPoint(System.Guid id)
        {
            System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> points = ConnectorPoints;
            if (points.ContainsKey(id))
            {
                return points[id];
            }
            return null;
        }

        /// <summary>
        /// Replaces the whole point set with a dictionary built by Wgh.zgc.HT4V and then raises
        /// ConnectorPointsChanged.
        /// </summary>
        public void SetConnectorPoints(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint>> points)
        {
            N0sM = Wgh.zgc.HT4V<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint>(points, false);
            OnConnectorPointsChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Override this to say if object has connector points that can be edited directly.
        /// </summary>
        /// <returns>True if the coordinates in the ConnectorPoints collection can be edited directly.</returns>
        public virtual bool AllowConnectorPoints()
        {
            // Base answer, so ConnectorPoints is null for any type that does not override this.
            return false;
        }

        /// <summary>
        /// The four defaults are the midpoints of the unit square's edges: North (0.5, 0), West (0,
        /// 0.5), East (1, 0.5) and South (0.5, 1).
        /// </summary>
        private System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> CreateDefaultConnectorPoints()
        {
            System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint> points = new System.Collections.Generic.Dictionary<System.Guid, Quaratia.DocumentModel.Objects.ConnectorPoint>();
            points.Add(Quaratia.DocumentModel.Objects.ConnectorPoint.North, new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(0.5, 0d)));
            points.Add(Quaratia.DocumentModel.Objects.ConnectorPoint.West, new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(0d, 0.5)));
            points.Add(Quaratia.DocumentModel.Objects.ConnectorPoint.East, new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(1d, 0.5)));
            points.Add(Quaratia.DocumentModel.Objects.ConnectorPoint.South, new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(0.5, 1d)));
            return points;
        }

        /// <summary>
        /// The offset moves the anchor onto the target, and every listed point is shifted by the
        /// same amount. An anchor at (10, 20) and a target of (15, 20) give an offset of (5, 0). An
        /// unknown anchorId throws KeyNotFoundException from the indexer. Clamping in
        /// OffsetConnectorPoints can stop the anchor short of the target. A DataChanged with a null
        /// change follows.
        /// </summary>
        public void MoveConnectorPoints(System.Collections.Generic.IEnumerable<System.Guid> ids, global::Geometry.Vector2D target, System.Guid anchorId)
        {
            Quaratia.DocumentModel.Objects.ConnectorPoint anchor = ConnectorPoints[anchorId];
            global::Geometry.Vector2D offset = target - ToAbsolute(anchor.UnitRelativeLocation);
            OffsetConnectorPoints(ids, offset);
            k0hw(false, null);
        }

        /// <summary>
        /// Turns the absolute offset into unit space once through SizingRect.PChB, adds it to each
        /// point and clamps the result to bounds. Each moved point is replaced with a new
        /// ConnectorPoint, and one ConnectorPointsChanged is raised after the loop. An id that is
        /// missing throws from the indexer.
        /// </summary>
        public void OffsetConnectorPoints(System.Collections.Generic.IEnumerable<System.Guid> ids, global::Geometry.Vector2D offset)
        {
            nxqb.IPointQuad rect = SizingRect;
            global::Geometry.Vector2D unitOffset = rect.PChB(offset);
            foreach (System.Guid id in ids)
            {
                Quaratia.DocumentModel.Objects.ConnectorPoint point = ConnectorPoints[id];
                gxqi.Qxqy bounds;
                if (!G2e.a2K.TvRF(BoxModel))
                {
                    bounds = gxqi.Qxqy.LWyF;
                }
                else
                {
                    // The upper limits are 1 - 1/Width and 1 - 1/Height. A width of 100 gives
                    // 0.99. A zero Width or Height makes 1d / x infinite in double arithmetic.
                    bounds = new gxqi.Qxqy(0d, 0d, 1d - 1d / rect.Width, 1d - 1d / rect.Height);
                }
                global::Geometry.Vector2D moved = (point.UnitRelativeLocation.X, point.UnitRelativeLocation.Y) + unitOffset;
                // Writes through N0sM. The field is already created by the
                // ConnectorPoints read just above.
                moved = moved.Clamp(bounds);
                N0sM[id] = new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(moved.X, moved.Y));
            }
            OnConnectorPointsChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Ids that are not present are skipped. ConnectorPointsChanged is raised even when nothing
        /// was removed or ids is empty.
        /// </summary>
        public void RemoveConnectorPoints(System.Collections.Generic.IEnumerable<System.Guid> ids)
        {
            foreach (System.Guid id in ids)
            {
                if (ConnectorPoints.ContainsKey(id))
                {
                    // N0sM is non-null here, because the ConnectorPoints read just above created
                    // it.
                    N0sM.Remove(id);
                }
            }
            OnConnectorPointsChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Makes a fresh Guid and returns it through the out parameter. The location is made
        /// relative to SizingRect's wChI() point and then scaled to unit space by PChB.
        /// </summary>
        public void r0hW(global::Geometry.Vector2D location, out System.Guid id)
        {
            id = System.Guid.NewGuid();
            nxqb.IPointQuad rect = SizingRect;
            global::Geometry.Vector2D unitLocation = rect.PChB(location - rect.wChI());
            ConnectorPoints.Add(id, new Quaratia.DocumentModel.Objects.ConnectorPoint(new Quaratia.DocumentModel.Objects.UnitPoint(unitLocation.X, unitLocation.Y)));
            OnConnectorPointsChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// Converts a stored unit location into an absolute point using the current SizingRect, so
        /// the result follows resizing.
        /// </summary>
        public global::Geometry.Vector2D ToAbsolute(Quaratia.DocumentModel.Objects.UnitPoint unitLocation)
        {
            return ToAbsolute((unitLocation.X, unitLocation.Y), SizingRect);
        }

        /// <summary>
        /// Reused by the instance overload with SizingRect; the mapping itself is done by
        /// exQj.dxQC.Jmrh.
        /// </summary>
        protected static global::Geometry.Vector2D ToAbsolute(global::Geometry.Vector2D unitLocation, nxqb.IPointQuad rect)
        {
            return exQj.dxQC.Jmrh(rect, unitLocation);
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException, unlike GetConnectorPoint.
        /// </summary>
        public global::Geometry.Vector2D v0hu(System.Guid id)
        {
            return GetPointLocation(ConnectorPoints[id]);
        }

        public global::Geometry.Vector2D GetPointLocation(Quaratia.DocumentModel.Objects.ConnectorPoint point)
        {
            return ToAbsolute(point.UnitRelativeLocation);
        }

        /// <summary>
        /// Every connector point is mapped to its absolute location. The result is what
        /// Wgh.zgc.WTqi gives for those locations with closure.igk, whose closure holds the queried
        /// location.
        /// </summary>
        public bool HasConnectorPointAt(global::Geometry.Vector2D location)
        {
            oJ2.ajy closure = new oJ2.ajy();
            closure.point = location;
            return Wgh.zgc.WTqi<global::Geometry.Vector2D>(Wgh.zgc.Select<Quaratia.DocumentModel.Objects.ConnectorPoint, global::Geometry.Vector2D>(ConnectorPoints.Values, new YgM.igb<Quaratia.DocumentModel.Objects.ConnectorPoint, global::Geometry.Vector2D>(GetPointLocation)), new YgM.igb<global::Geometry.Vector2D, bool>(closure.igk));
        }
    }
}
