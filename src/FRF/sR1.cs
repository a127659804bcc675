/*
 * Base class for diagram widgets: it notifies listeners of moves, resizes, rotation, data changes
 * and data rects through weak events, and it can batch property changes so they are applied later
 * in one step. A widget flagged as contained passes several operations to the widget returned by
 * GetParentObject(): batching, data-change notification, link visibility. It also skips setting
 * capabilities entirely. Connector points are kept as unit-relative locations against SizingRect
 * and are turned back into absolute points on demand. Every connector-point edit ends by raising
 * MovedOrSized, so listeners can re-read positions after any add, move, remove or replace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.DocumentModel.Objects;

namespace FRF
{
    [DebuggerDisplay("{ToString()}")]
    public abstract partial class sR1 : MryA.pryg, gR7.TR5, uRC.iRO, Nrec.ereL
    {
        private EventHelpers.WeakEvent moveOrSizeHandlers;
        private EventHelpers.WeakEvent rotationHandlers;
        /// <summary>
        /// Non-null only while a batch opened by DeferPropChanged is active. QueuePropChanged
        /// checks it to choose between queuing and applying at once.
        /// </summary>
        private BGc.IGt<PName> pendingPropChanges;
        /// <summary>
        /// Cleared when a batch opens and set by the first change queued into it, so an empty batch
        /// can be told apart from one with changes.
        /// </summary>
        private bool hasPendingPropChanges;
        private WeakEvents.WeakEvent<C5a.j5B<object>> dataChangedHandlers;
        private WeakEvents.WeakEvent<u7n.R7b<DrxM.prxs>> dataRectsChangedHandlers;
        public bool cggV;
        private string toolTip;
        private string selectedStyleGroup;
        private J9E.k9T submitButton;

        // This is lazily initialized
        private Dictionary<Guid, ConnectorPoint> connectorPoints;

        private readonly OverrideValues.OverridableValue<bool> RggB = new OverrideValues.OverridableValue<bool>(false, false);
        private readonly OverrideValues.OverridableValue<bool> aggb = new OverrideValues.OverridableValue<bool>(false, false);
        private readonly OverrideValues.OverridableValue<bool> pggN = new OverrideValues.OverridableValue<bool>(false, false);
        private EventHelpers.WeakEvent Igg0;
        private readonly OverrideValues.OverridableValue<bool> pggC = new OverrideValues.OverridableValue<bool>(true, true);
        private bool? Dgg8;
        private bool Pggt;
        private bool aggz;
        private readonly OverrideValues.OverridableValue<bool> ngqr = new OverrideValues.OverridableValue<bool>(true, true);
        private EventHelpers.WeakEvent Tgqj;
        private readonly OverrideValues.OverridableValue<irxv.srxh> Egq7 = new OverrideValues.OverridableValue<irxv.srxh>(irxv.srxh.BcjK, true);
        private EventHelpers.WeakEvent sgqG;
        private EventHelpers.WeakEvent vgqO;
        private readonly OverrideValues.OverridableValue<xrnm.wrnp> Ygq2 = new OverrideValues.OverridableValue<xrnm.wrnp>(xrnm.wrnp.ncIT, true);
        protected double Ygqg = -3.702276e+07;
        private Dictionary<Guid, DrxM.prxs> Mgqq = new Dictionary<Guid, DrxM.prxs>();
        private DrxM.prxs zgqY;
        private readonly Dictionary<p1w, DrxM.prxs> lgqn = new Dictionary<p1w, DrxM.prxs>();
        private readonly Dictionary<p1w, List<zrxP.Erx4>> fgqc = new Dictionary<p1w, List<zrxP.Erx4>>();
        public static readonly xrnm.wrnp vgqI;
        private static readonly XrKJ.WrKo zgqE;
        public static readonly FrKM.ErKs ggqe;
        public static readonly Rendering.Stroke Bgq1;
        public static readonly FrKM.ErKs agqu;
        public static readonly FrKM.ErKs dgql;
        public static readonly FrKM.ErKs mgqR;
        public static readonly FrKM.ErKs Dgqi;
        public static readonly FrKM.ErKs jgq3;
        protected static bool ugqF;
        private Quaratia.DocumentModel.Objects.Layer GgqS;
        private Quaratia.DocumentModel.Objects.IDiagramObjectContainer igq5;
        private EventHelpers.WeakEvent fgqy;
        private string jgqJ;
        private bool fgq4;
        private bool zgqd;
        private readonly OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> Agqk = new OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle>(null, true);
        private Err8.rrra hgqA;
        private dln.ulx ugq6;
        internal readonly Dictionary<Guid, Err8.rrra> vgqs = new Dictionary<Guid, Err8.rrra>();
        private Guid Qgqx = dln.ulx.JYNA;
        public bool egq9;
        private bool Jgqm;
        private bool GgqU;
        protected readonly OverrideValues.OverridableValue<IxStyleState> rgqQ = new OverrideValues.OverridableValue<IxStyleState>(IxStyleState.Normal, false);
        private Err8.rrra IgqL;
        private Err8.rrra Ggqh;
        public readonly O9k.s9A ggqo;
        protected bool mgqK;
        public bool ugqf;
        private AnnotationModel.Annotation VgqT;
        internal StJ.Gto wgqZ;
        private static readonly IxEventType[] JgqP;
        private static readonly IxEventType[] GgqW;
        private readonly BGc.IGt<IxEventType> egqw = new BGc.IGt<IxEventType>();
        private y90.h9Q GgqM;
        private EventHelpers.WeakEvent Igqa;
        internal static sR1 mtrr;

        #region events for model

        public event EventHandler MovedOrSized
        {
            add
            {
                // The handler list is created on the first subscription only. The remove accessor
                // below therefore has to allow the field to still be null.
                if (moveOrSizeHandlers == null)
                {
                    moveOrSizeHandlers = new EventHelpers.WeakEvent();
                }

                moveOrSizeHandlers.Add(value, true);
            }
            remove
            {
                // The field is read once into a local, so the null check and the Remove call act
                // on the same instance.
                EventHelpers.WeakEvent handlers = moveOrSizeHandlers;
                if (handlers == null)
                {
                    return;
                }

                handlers.Remove(value);
            }
        }

        public void OnMoveOrSize(EventArgs e)
        {
            // With no subscriber ever added the list is null, and raising is skipped.
            EventHelpers.WeakEvent handlers = moveOrSizeHandlers;

            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, e);
        }

        public event EventHandler Rotated
        {
            add
            {
                if (rotationHandlers == null)
                {
                    rotationHandlers = new EventHelpers.WeakEvent();
                }

                rotationHandlers.Add(value, true);
            }
            remove
            {
                EventHelpers.WeakEvent handlers = rotationHandlers;
                if (handlers == null)
                {
                    return;
                }

                handlers.Remove(value);
            }
        }

        #endregion

        #region Properties

        public virtual bool SnapToThis
        {
            get { return true; }
        }

        public virtual bool CanAlwaysEdit
        {
            get { return false; }
        }

        public virtual global::Quaratia.Platform.MovementFreedom SizingFreedoms
        {
            get { return global::Quaratia.Platform.MovementFreedom.All; }
        }

        #endregion

        #region PropChanged, Data, and Rects

        /// <summary>
        /// Returns a token whose disposal flushes batched property changes. A contained widget
        /// defers on the widget returned by GetParentObject(), so nested batches gather in one place. Returns
        /// null when a batch is already open on this widget, so only the outermost caller holds the
        /// real token.
        /// </summary>
        internal IDisposable DeferPropChanged()
        {
            // The closure is filled in before the contained check but is only used further down,
            // on the non-contained path.
            var closure = new aka();
            closure.idc = this;

            if (IsContained)
            {
                return GetParentObject().DeferPropChanged();
            }

            // A nested call while a batch is open gets null. Callers using the result in a using
            // statement are unaffected, because disposing null there does nothing.
            if (pendingPropChanges != null)
            {
                return null;
            }

            // Opening the batch: from here until the token is disposed, QueuePropChanged collects
            // change names instead of applying them.
            pendingPropChanges = new BGc.IGt<PName>();
            hasPendingPropChanges = false;

            // Each inline link is mapped through akb.ide.iel into an IDisposable, and the result
            // is stored on the closure next to this widget for the disposal callback idd.
            closure.linkTrappers = FHt.jHD.c2ed<IDisposable>(
                FHt.jHD.O2EL<IDisposable>(
                    FHt.jHD.Select<InlineLink, IDisposable>(InlineLinks, new kHp.VHP<InlineLink, IDisposable>(akb.ide.iel))));

            return new Disposal.DisposableAction(new gHU.FHJ(closure.idd), null);
        }

        private void QueuePropChanged(u7n.R7b<PName> changes, bool notifyData = true)
        {
            // Inside a batch, only the change names are stored in the set. Outside a batch, the
            // changes take effect immediately through ApplyPropChanged.
            if (pendingPropChanges != null)
            {
                hasPendingPropChanges = true;
                pendingPropChanges.Add(changes.sqSS());
            }
            else
            {
                ApplyPropChanged(changes, notifyData);
            }
        }

        private void ApplyPropChanged(u7n.R7b<PName> changes, bool notifyData = true)
        {
            // A change to IX_STYLES makes ggqo.bgc1(true) run before anything else is processed.
            if (changes.FqSF(PName.IX_STYLES))
                ggqo.bgc1(true);

            // Pgjs always runs, with true only when BASE_STYLE is among the changes. After that
            // the cached values are refreshed through the virtual PropChangedInternal.
            Pgjs(changes.FqSF(PName.BASE_STYLE), true);
            PropChangedInternal(changes, notifyData);
        }

        // this updates cached values (e.g. of text, markup) in the widget
        protected virtual void PropChangedInternal(u7n.R7b<PName> a, bool b = true)
        {
            // An empty change set sends null as the event data. A non-empty one sends the changed
            // names wrapped in a C5a.j5B.
            if (b)
            {
                RaiseDataChanged(false, a.IsEmpty() ? null : new C5a.j5B<object>(a.sqSS()));
            }

            // Only a ROTATION change raises Rotated. Moves and resizes are reported through
            // OnMoveOrSize instead.
            if (a.FqSF(PName.ROTATION))
            {
                rotationHandlers?.Raise(this, EventArgs.Empty);
            }

            // A PLACED change means visibility may differ, so OnVisibleChanged runs.
            if (a.FqSF(PName.PLACED))
            {
                OnVisibleChanged();
            }
        }

        // Other data listeners can also register for when data changes
        public event EventHandler<C5a.j5B<object>> DataChanged
        {
            add
            {
                // Created on first subscription, like the other weak event lists in this class.
                if (dataChangedHandlers == null)
                    dataChangedHandlers = new WeakEvents.WeakEvent<C5a.j5B<object>>();

                dataChangedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvents.WeakEvent<C5a.j5B<object>> handlers = dataChangedHandlers;
                if (handlers == null)
                {
                    return;
                }

                handlers.Remove(value);
            }
        }

        #region Updated

        public virtual void UpdateForPreview()
        {
        }

        #region Data

        /// <summary>
        /// Same as OnDataChanged, but the parameters come in the opposite order, and both have
        /// defaults.
        /// </summary>
        public void RaiseDataChanged(bool styleChanged = false, C5a.j5B<object> data = null)
        {
            OnDataChanged(data, styleChanged);
        }

        public virtual void OnDataChanged(C5a.j5B<object> data, bool styleChanged = false)
        {
            // A contained widget forwards to the widget from GetParentObject() and never raises its own
            // DataChanged. The style flag is always passed on as false.
            if (IsContained)
            {
                GetParentObject().OnDataChanged(data, false);
                return;
            }

            // Pgjs receives the caller's style flag here. For a contained widget the call above
            // forwards false instead.
            Pgjs(styleChanged, true);

            dataChangedHandlers?.Raise(this, data);

            // Data rects are pushed only when GetContainingDesign() returns a sizing object for which t2zp() is
            // false. Data that is not a List of rects yields an empty rect set rather than null.
            mRL.NRt sizing = GetContainingDesign();
            if (sizing != null && !sizing.t2zp())
            {
                OnDataRectsChanged(new u7n.R7b<DrxM.prxs>(data?.Value as List<DrxM.prxs> ?? new List<DrxM.prxs>()));
            }
        }

        /// <summary>
        /// Wraps the given rects and sends them through the same path as data-driven rects. When
        /// cggV is set, that path keeps them on the widget instead of raising the event.
        /// </summary>
        public void SetDataRects(params DrxM.prxs[] rects) { OnDataRectsChanged(new u7n.R7b<DrxM.prxs>(rects)); }

        public event EventHandler<u7n.R7b<DrxM.prxs>> DataRectsChanged
        {
            add
            {
                if (dataRectsChangedHandlers == null)
                    dataRectsChangedHandlers = new WeakEvents.WeakEvent<u7n.R7b<DrxM.prxs>>();

                dataRectsChangedHandlers.Add(value, true);
            }
            remove
            {
                WeakEvents.WeakEvent<u7n.R7b<DrxM.prxs>> handlers = dataRectsChangedHandlers;
                if (handlers == null)
                {
                    return;
                }

                handlers.Remove(value);
            }
        }

        #region data rects

        // This feeds 'data rects'
        private void OnDataRectsChanged(u7n.R7b<DrxM.prxs> a)
        {
            // When cggV is set, the incoming rects are combined with the stored zgqY through
            // lrVk.hrVA, and DataRectsChanged is not raised.
            if (cggV)
            {
                zgqY = lrVk.hrVA.YnXc(zgqY, lrVk.hrVA.vnXE(a.sqSS(), true), true);
                return;
            }

            dataRectsChangedHandlers?.Raise(this, a);
        }

        #endregion

        #endregion
        #endregion
        #endregion

        #region Container management

        protected virtual void OnParentChanged()
        {
            // Data-set actions are refreshed only when a parent is present, so detaching a widget
            // does not trigger an update.
            if (GetParent() != null)
                UpdateDataSetActions();

            // ggqo.bgc1(true) runs whenever XngK() returns false, whether or not a parent is
            // present.
            if (!XngK())
            {
                ggqo.bgc1(true);
            }
        }

        public global::Quaratia.Platform.BoxModel BoxModel
        {
            get
            {
                // Read through pFVH() on every access, so the value is never stored on this
                // widget.
                return pFVH().BoxModel;
            }
        }

        #endregion

        #region Inline Links

        public virtual IEnumerable<InlineLink> InlineLinks
        {
            get
            {
                // The base widget has no links, and each access returns a new empty list.
                // Subclasses that own links override this.
                return new List<InlineLink>();
            }
        }

        public virtual bool LinksVisible
        {
            set
            {
                // A contained widget hands link visibility to the widget from GetParentObject(). Otherwise
                // each inline link is set directly.
                if (IsContained)
                    GetParentObject().LinksVisible = value;
                else
                {
                    // The enumerator is disposed by the using block even if setting Visible
                    // throws.
                    using (var intIterator = InlineLinks.GetEnumerator())
                        while (intIterator.MoveNext())
                            intIterator.Current.Visible = value;
                }

            }
        }
        #endregion

        #region Constructor & Destructor

        protected sR1(SzW.rz2 mnew, string string_id = null, bool contained = false)
            : base(mnew)
        {
            // ggqo is created first, before any other setup runs, because it is a readonly field
            // and OnParentChanged and ApplyPropChanged call into it.
            ggqo = new O9k.s9A(this);

            // IsContained is assigned before bg7G and UpdateIxMap run, so those calls see the
            // final value.
            IsContained = contained;

            bg7G(string_id);

            UpdateIxMap();

            //Init with empty string.
            SelectedStyleGroup = "";
            ToolTip = "";

            ngqr.Value = true;
        }

        public override void Dispose()
        {
            // OFi7() is called twice here, once for the check and once to dispose. Afterwards GgqM
            // is cleared before the base dispose runs.
            if (OFi7() != null)
            {
                OFi7().Dispose();
                GgqM = null;
            }

            base.Dispose();
        }
        #endregion
        #region Changed Events

        public string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                this.toolTip = value;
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
        public J9E.k9T SubmitButton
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

        #region Connector Points

        public Dictionary<Guid, ConnectorPoint> ConnectorPoints
        {
            get
            {
                // The base AllowConnectorPoints returns false, so this yields null unless a
                // subclass enables connector points. Every connector-point member below reads this
                // property and relies on it not being null.
                if (!AllowConnectorPoints())
                {
                    return null;
                }

                // On first access the four default points are created and kept. Later accesses
                // return the same dictionary, including any edits.
                return connectorPoints ?? (connectorPoints = CreateDefaultConnectorPoints());
            }
        }

        public Dictionary<Guid, ConnectorPoint> CloneConnectorPoints()
        {
            var copy = new Dictionary<Guid, ConnectorPoint>();
            foreach (var id in ConnectorPoints.Keys)
            {
                // Each copy is a new ConnectorPoint built from UnitRelativeLocation alone, so
                // changes made to the copies do not reach this widget.
                copy.Add(id, new ConnectorPoint(GetConnectorPoint(id).UnitRelativeLocation));
            }
            return copy;
        }

        public ConnectorPoint GetConnectorPoint(Guid id)
        {
            Dictionary<Guid, ConnectorPoint> points = ConnectorPoints;
            // An unknown id returns null here, while GetConnectorPointLocation and the move
            // methods use the indexer and throw KeyNotFoundException.
            if (!points.ContainsKey(id))
            {
                return null;
            }
            return points[id];
        }

        public void SetConnectorPoints(IEnumerable<KeyValuePair<Guid, ConnectorPoint>> a)
        {
            // The stored dictionary is replaced with one built from the given pairs by l21U, and
            // listeners are told through MovedOrSized.
            connectorPoints = FHt.jHD.l21U<Guid, ConnectorPoint>(a, false);
            OnMoveOrSize(EventArgs.Empty);
        }

        // Base implementations
        public virtual bool AllowConnectorPoints()
        {
            return false;
        }

        private Dictionary<Guid, ConnectorPoint> CreateDefaultConnectorPoints()
        {
            var points = new Dictionary<Guid, ConnectorPoint>();
            // The defaults are unit-relative: (0.5, 0) is the middle of the top edge, (0, 0.5) the
            // middle of the left edge, (1, 0.5) the middle of the right edge, and (0.5, 1) the
            // middle of the bottom edge.
            points.Add(ConnectorPoint.TOPGUID, new ConnectorPoint(new irxv.srxh(0.5, 0)));
            points.Add(ConnectorPoint.LEFTGUID, new ConnectorPoint(new irxv.srxh(0, 0.5)));
            points.Add(ConnectorPoint.RIGHTGUID, new ConnectorPoint(new irxv.srxh(1, 0.5)));
            points.Add(ConnectorPoint.BOTTOMGUID, new ConnectorPoint(new irxv.srxh(0.5, 1)));
            return points;
        }

        public void MoveConnectorPointsTo(IEnumerable<Guid> ids, irxv.srxh target, Guid anchorId)
        {
            // The offset is measured from the anchor's current absolute position. For example, an
            // anchor at (10, 20) with a target of (15, 20) gives an offset of (5, 0), and every
            // listed id moves by that amount.
            var anchor = ConnectorPoints[anchorId];
            var offset = target - GetAbsoluteLocation(anchor.UnitRelativeLocation);
            MoveConnectorPoints(ids, offset);

            // MoveConnectorPoints has already raised MovedOrSized. DataChanged is raised in
            // addition, with no data attached.
            RaiseDataChanged(false, null);
        }

        public void MoveConnectorPoints(IEnumerable<Guid> ids, irxv.srxh offset)
        {
            var rect = SizingRect;

            // The absolute offset is converted to unit terms once, using the current SizingRect,
            // and then applied to every listed point.
            var unitOffset = rect.NFWY(offset);

            foreach (var id in ids)
            {
                var point = ConnectorPoints[id];
                // Sets the clamping bounds. When l50.i5Q.Cql5 accepts the BoxModel, the upper
                // limit stops one unit short of the edge: a width of 200 gives a maximum x of 1 -
                // 1/200 = 0.995. Otherwise DrxM.prxs.rc78 is used.
                var bounds = l50.i5Q.Cql5(BoxModel) ? new DrxM.prxs(0, 0, 1 - 1.0 / rect.Width, 1 - 1.0 / rect.Height) : DrxM.prxs.rc78;
                var location = (point.UnitRelativeLocation + unitOffset).Ccr8(bounds);
                // The write goes to the field directly. That is safe only because reading
                // ConnectorPoints above has already created the dictionary.
                connectorPoints[id] = new ConnectorPoint(location);
            }

            OnMoveOrSize(EventArgs.Empty);
        }

        public void RemoveConnectorPoints(IEnumerable<Guid> ids)
        {
            foreach (var id in ids)
            {
                // Ids that are not present are skipped. The check goes through the property, so
                // the field exists before Remove is called on it.
                if (ConnectorPoints.ContainsKey(id))
                {
                    connectorPoints.Remove(id);
                }
            }

            // MovedOrSized is raised even when none of the ids were found.
            OnMoveOrSize(EventArgs.Empty);
        }

        public void AddConnectorPoint(irxv.srxh location, out Guid id)
        {
            // A fresh Guid is returned through the out parameter, so the caller can refer to the
            // new point later.
            id = Guid.NewGuid();

            var rect = SizingRect;
            // The absolute location is offset by rect.OFWM() and converted with NFWY. The result
            // is the unit-relative form that GetAbsoluteLocation converts back.
            var unitLocation = rect.NFWY(location - rect.OFWM());
            ConnectorPoints.Add(id, new ConnectorPoint(unitLocation));

            OnMoveOrSize(EventArgs.Empty);
        }

        public irxv.srxh GetAbsoluteLocation(irxv.srxh unitLocation)
        {
            // Conversion always uses the current SizingRect, so a point's absolute position
            // follows the widget when it is moved or resized.
            return sR1.UnitToAbsolute(unitLocation, SizingRect);
        }

        protected static irxv.srxh UnitToAbsolute(irxv.srxh unitLocation, object rect)
        {
            return lrVk.hrVA.HnX3(rect, unitLocation);
        }

        public irxv.srxh GetConnectorPointLocation(Guid id)
        {
            // Throws for an unknown id. GetConnectorPoint returns null instead.
            var point = ConnectorPoints[id];
            return GetLocation(point);
        }

        public irxv.srxh GetLocation(ConnectorPoint point)
        {
            var location = GetAbsoluteLocation(point.UnitRelativeLocation);
            return location;
        }

        public bool IsOnConnectorPoint(irxv.srxh point)
        {
            var closure = new akc();
            closure.point = point;

            // Each connector point is mapped to its absolute location, and FHt.jHD.b2eI applies
            // closure.ifo to those locations; the queried point is stored in that closure.
            return FHt.jHD.b2eI<irxv.srxh>(
                FHt.jHD.Select<ConnectorPoint, irxv.srxh>(ConnectorPoints.Values, new kHp.VHP<ConnectorPoint, irxv.srxh>(GetLocation)),
                new kHp.VHP<irxv.srxh, bool>(closure.ifo));
        }

        #endregion

        #region Annotations

        public virtual bool CanAnnotate
        {
            get { return true; }
        }

        public virtual FootnoteOrientation FootnoteOrientation
        {
            get
            {
                return FootnoteOrientation.OnCorner;
            }
        }

        #endregion

        #region widget capabilities

        public virtual Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get { return Quaratia.Platform.Controls.Capabilities.None; }
        }

        protected void SetCapabilities(Quaratia.Platform.Controls.Capabilities capabilities)
        {
            // A contained widget leaves its styles untouched.
            if (IsContained)
                return;

            // MyStyle is updated first, then every style kept in vgqs receives the same
            // capabilities.
            if (MyStyle != null)
                MyStyle.Capabilities = capabilities;

            foreach (var item in vgqs)
            {
                item.Value.Capabilities = capabilities;
            }
        }

        #endregion
        #endregion

    }
}
