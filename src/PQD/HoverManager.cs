/*
 * Creates hot-zone objects for editor objects and keeps them current. AddHotZonesFor builds a hot
 * zone per target type, either storing it in a per-type dictionary or adding it to the base
 * HotZones collection via dO3m. Drawables are also indexed by a Guid anchor for lookup. Editor and
 * client events drive UpdateHotZones. Changes to the mouse-over or selected target rebuild the d8H
 * connection-point hot zones through UpdateConnectionPoints, which picks its target from the
 * current mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.DocumentModel.Objects;

namespace PQD
{
    public partial class HoverManager : E0G.Q0q
    {
        /// <summary>
        /// Groups drawables by the Guid from drawable.NOgC().vngU(); an anchor key exists only
        /// while its list is non-empty by the pqo check.
        /// </summary>
        private readonly Dictionary<Guid, List<BQY.HQi>> _anchorToDrawable;
        private readonly EventHelpers.WeakEvent _changedHandlers;
        private n8Z _state;
        private FRF.sR1 _mouseOver;
        internal FRF.sR1 SelectedTarget;
        public U8U ConnectorPointHotZone;
        private tIn.DIx _context;
        /// <summary>
        /// Holds a hot zone selected on mouse press, so the matching release can tell that the
        /// press already handled it.
        /// </summary>
        private readonly BGc.IGt<d8H> _pendingSelection;
        private readonly Dictionary<VectorShape, Q0M.v0s> _vectorShapeHotZones;
        private readonly Dictionary<Table, H0E.Q0T> _tableHotZones;
        private readonly Dictionary<MenuObject, sQG.wQq> _menuHotZones;
        private readonly Dictionary<TreeNodeObject, L0P.P04> _treeNodeHotZones;
        private readonly Dictionary<ImageBox, R8a> _imageHotZones;
        private readonly Dictionary<Connector, a86> _connectorHotZones;
        private Q0M.v0s _activeVectorShapeHotZone;
        internal static HoverManager Instance;

        #region Constructor

        public HoverManager(sQP.HQ4 owner) : base(owner, true)
        {
            _anchorToDrawable = new Dictionary<Guid, List<BQY.HQi>>();
            _changedHandlers = new EventHelpers.WeakEvent();
            _pendingSelection = new BGc.IGt<d8H>();
            _vectorShapeHotZones = new Dictionary<VectorShape, Q0M.v0s>();
            _tableHotZones = new Dictionary<Table, H0E.Q0T>();
            _menuHotZones = new Dictionary<MenuObject, sQG.wQq>();
            _treeNodeHotZones = new Dictionary<TreeNodeObject, L0P.P04>();
            _imageHotZones = new Dictionary<ImageBox, R8a>();
            _connectorHotZones = new Dictionary<Connector, a86>();

            // These need to be monitored in case the hotzone status changes without mouse movement.
            Editor.cGzE(new EventHandler(UpdateHotZones));
            Editor.fGzG(new EventHandler(OnShapesChanged));
            Client.KF3R().UpdateEditors.Info.ncof(new EventHandler(UpdateHotZones));
            Editor.OGtN(new EventHandler(UpdateHotZones));
            Editor.rGzi(new EventHandler(UpdateHotZones));
        }

        #endregion

        /// <summary>
        /// The first drawable for an anchor creates that anchor's list; adding the same drawable
        /// twice stores it twice.
        /// </summary>
        public void AddAnchoredDrawable(BQY.HQi drawable)
        {
            List<BQY.HQi> drawables;
            var anchor = drawable.NOgC().vngU();

            if (!_anchorToDrawable.TryGetValue(anchor, out drawables))
                _anchorToDrawable[anchor] = new List<BQY.HQi> { drawable };
            else
                drawables.Add(drawable);
        }

        /// <summary>
        /// Does nothing for an unknown anchor, and drops the anchor key once pqo reports the
        /// remaining list.
        /// </summary>
        public void RemoveAnchoredDrawable(BQY.HQi drawable)
        {
            List<BQY.HQi> drawables;
            var anchor = drawable.NOgC().vngU();
            if (!_anchorToDrawable.TryGetValue(anchor, out drawables)) return;
            drawables.Remove(drawable);
            if (FHt.jHD.pqo(drawables))
                _anchorToDrawable.Remove(anchor);
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so enumerating it while
        /// Add/RemoveAnchoredDrawable change the same anchor makes the List enumerator throw.
        /// </summary>
        public IEnumerable<BQY.HQi> GetAnchoredDrawables(Guid anchor)
        {
            List<BQY.HQi> drawable;
            if (!_anchorToDrawable.TryGetValue(anchor, out drawable)) return Enumerable.Empty<BQY.HQi>();
            return drawable;
        }

        /// <summary>
        /// Hot zones are refreshed before the y21F calls run over the vector-shape and connector
        /// dictionaries.
        /// </summary>
        private void OnShapesChanged(object sender, EventArgs e)
        {
            UpdateHotZones(sender, e);
            FHt.jHD.y21F<KeyValuePair<VectorShape, Q0M.v0s>>(_vectorShapeHotZones, vd.fjd.fjj);
            FHt.jHD.y21F<KeyValuePair<Connector, a86>>(_connectorHotZones, vd.fjd.fjk);
        }

        /// <summary>
        /// Refreshes menu hot zones filtered by vd.fjd.fjl, then anchored hot zones, then image hot
        /// zones; table, tree-node, vector-shape and connector hot zones are not touched here.
        /// </summary>
        public void UpdateHotZones(object sender, EventArgs e)
        {
            foreach (var menuHotZone in FHt.jHD.R21a<MenuObject, sQG.wQq>(FHt.jHD.G2Em<KeyValuePair<MenuObject, sQG.wQq>>(_menuHotZones, vd.fjd.fjl)))
            {
                menuHotZone.Update();
            }

            foreach (var drawable in AnchoredHotZones)
            {
                drawable.Update();
            }

            foreach (var entry in _imageHotZones)
            {
                entry.Value.UOvK();
            }
        }

        public event EventHandler Changed
        {
            // The WeakEvent stores the handler with the extra true flag; removal passes only the
            // handler.
            add { _changedHandlers.Add(value, true); }
            remove { _changedHandlers.Remove(value); }
        }

        internal void OnChanged()
        {
            _changedHandlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Calls WOXr(true) only when the S2Eh/Q2eO chain over the screenshot's anchored drawables
        /// yields an r8o; a null result does nothing.
        /// </summary>
        public void UpdateScreenshot(Screenshot screenshot)
        {
            var hotZone = FHt.jHD.Q2eO<r8o>(FHt.jHD.S2Eh<r8o>(GetAnchoredDrawables(screenshot.vngU())));
            if (hotZone != null)
            {
                hotZone.WOXr(true);
            }
        }

        /// <summary>
        /// Connection points are rebuilt only when the target actually changes per op_Inequality,
        /// so repeated calls with the same target cost nothing.
        /// </summary>
        internal void SetMouseOver(FRF.sR1 target)
        {
            if (MryA.pryg.op_Inequality(_mouseOver, target))
            {
                _mouseOver = target;
                UpdateConnectionPoints();
            }
        }

        internal bool ShowsConnectionPoints
        {
            get { return q0Y.U0i.Connector(CO3a()) || Editor.VGt3(); }
        }

        /// <summary>
        /// Showing connection points takes priority and returns SelectedTarget even if null;
        /// otherwise edit-connector-points mode uses the mouse-over target, and any other mode
        /// yields null.
        /// </summary>
        internal FRF.sR1 CurrentTarget
        {
            get
            {
                if (ShowsConnectionPoints)
                    return SelectedTarget;
                if (!q0Y.U0i.EditConnectorPoints(CO3a()))
                    return null;
                return _mouseOver;
            }
        }

        internal void SetSelectedTarget(FRF.sR1 target)
        {
            if (MryA.pryg.op_Inequality(SelectedTarget, target))
            {
                SelectedTarget = target;
                UpdateConnectionPoints();
            }
        }

        public IEnumerable<d8H> ConnectionPointHotZones
        {
            get { return FHt.jHD.S2Eh<d8H>(HotZones); }
        }

        public IEnumerable<d8H> VisibleConnectionPointHotZones
        {
            get { return u05.c0F.Visible<d8H>(FHt.jHD.S2Eh<d8H>(HotZones)); }
        }

        private IEnumerable<d8H> SelectedConnectionPointHotZones
        {
            get { return FHt.jHD.G2Em<d8H>(VisibleConnectionPointHotZones, vd.fjd.fjm); }
        }

        public IEnumerable<Guid> SelectedConnectionPointIds
        {
            get { return FHt.jHD.Select<d8H, Guid>(SelectedConnectionPointHotZones, vd.fjd.fjn); }
        }

        /// <summary>
        /// Reuses d8H hot zones by index and creates new ones only when there are more points than
        /// hot zones.
        /// </summary>
        private void UpdateConnectionPoints()
        {
            var hotZones = FHt.jHD.c2ed<d8H>(ConnectionPointHotZones);

            // Outside both modes every existing d8H is cleared with a null target, but none is
            // removed from HotZones.
            if (!ShowsConnectionPoints && !q0Y.U0i.EditConnectorPoints(CO3a()))
            {
                foreach (var hotZone in hotZones)
                {
                    hotZone.Update(null, default(KeyValuePair<Guid, ConnectorPoint>));
                }
                return;
            }

            var target = CurrentTarget;
            var points = FHt.jHD.j2ek<KeyValuePair<Guid, ConnectorPoint>>(target?.ConnectorPoints);
            // The loop covers the longer of the two sequences; with 2 hot zones and 5 points,
            // three new d8H are created and all five updated; with 4 hot zones and 1 point, none
            // are created and all four get Update with whatever R215 returns past the end of
            // points.
            var count = global::MathUtilities.MathExtensions.Max(hotZones.Count, points.Count);
            for (var i = 0; i < count; i++)
            {
                var hotZone = FHt.jHD.R215<d8H>(hotZones, i);
                if (hotZone == null)
                {
                    hotZone = new d8H(CurrentTarget, this);
                    dO3m(hotZone);
                }
                hotZone.Update(CurrentTarget, FHt.jHD.R215<KeyValuePair<Guid, ConnectorPoint>>(points, i));
            }

            // ConnectorPointHotZone is created once and re-added via dO3m when the D21i check
            // against HotZones fails, then updated with the current target.
            if (q0Y.U0i.EditConnectorPoints(CO3a()))
            {
                if (ConnectorPointHotZone == null)
                {
                    ConnectorPointHotZone = new U8U(this);
                    dO3m(ConnectorPointHotZone);
                }
                else if (!FHt.jHD.D21i<s02.u0C>(HotZones, ConnectorPointHotZone))
                {
                    dO3m(ConnectorPointHotZone);
                }
                ConnectorPointHotZone.Update(CurrentTarget);
            }
        }

        internal void DeselectAllConnectionPoints()
        {
            foreach (var hotZone in VisibleConnectionPointHotZones)
            {
                hotZone.Selected = false;
            }
        }

        /// <summary>
        /// A press selects the point and records it as pending; the release then decides the final
        /// state. Clicking unselected A non-additively selects only A on press, and the release
        /// sees A pending and just clears the set. Clicking an already-selected B additively does
        /// nothing on press, and the release deselects B unless keepSelection is set. A
        /// non-additive click on an already-selected point leaves the selection alone on press, so
        /// a drag can start on the whole group, and the release then narrows the selection to that
        /// point.
        /// </summary>
        private void SelectConnectionPoint(d8H hotZone, bool additive, bool keepSelection, bool released)
        {
            if (released)
            {
                if (_pendingSelection.Contains(hotZone))
                {
                    _pendingSelection.Clear();
                    return;
                }
                if (hotZone.Selected && additive && !keepSelection)
                {
                    hotZone.Selected = false;
                    _pendingSelection.Clear();
                    return;
                }
                DeselectAllConnectionPoints();
                hotZone.Selected = true;
                _pendingSelection.Clear();
                return;
            }

            // Returning here keeps a multi-point selection intact when pressing on one of its
            // points.
            if (hotZone.Selected)
                return;

            _pendingSelection.Add(hotZone);
            if (!additive)
                DeselectAllConnectionPoints();
            hotZone.Selected = true;
        }

        public IEnumerable<BQY.HQi> AnchoredHotZones
        {
            get { return FHt.jHD.S2Eh<BQY.HQi>(HotZones); }
        }

        /// <summary>
        /// The first matching type wins, so the check order matters for objects matching more than
        /// one type; a null or unhandled target adds nothing.
        /// </summary>
        public void AddHotZonesFor(FRF.sR1 target)
        {
            var vectorShape = target as VectorShape;
            if (vectorShape != null)
            {
                // tOqs runs before a new hot zone is created, and the dictionary indexer replaces
                // any earlier hot zone for the same object.
                tOqs(vectorShape);
                _vectorShapeHotZones[vectorShape] = new Q0M.v0s(vectorShape, this);
                return;
            }

            var imageBox = target as ImageBox;
            if (imageBox != null)
            {
                tOqs(imageBox);
                _imageHotZones[imageBox] = new R8a(imageBox, this);
                return;
            }

            var dynamicPanel = target as DynamicPanel;
            if (dynamicPanel != null)
            {
                // DynamicPanel, Screenshot and SelectionButton hot zones go only into HotZones via
                // dO3m, with no per-type dictionary entry.
                dO3m(new G88(dynamicPanel, this));
                return;
            }

            var screenshot = target as Screenshot;
            if (screenshot != null)
            {
                dO3m(new r8o(screenshot, this));
                return;
            }

            var selectionButton = target as SelectionButton;
            if (selectionButton != null)
            {
                dO3m(new u8J(selectionButton, this));
                return;
            }

            var connector = target as Connector;
            if (connector != null)
            {
                // Segments are initialized first so the a86 hot zone is built on an initialized
                // connector.
                if (!connector.Initialized)
                    connector.InitializeSegments();
                _connectorHotZones[connector] = new a86(connector, this);
                return;
            }

            var table = target as Table;
            if (table != null)
            {
                _tableHotZones[table] = new H0E.Q0T(table, this, false);
                return;
            }

            var menu = target as MenuObject;
            if (menu != null)
            {
                _menuHotZones[menu] = new sQG.wQq(menu, this);
                return;
            }

            var treeNode = target as TreeNodeObject;
            if (treeNode != null)
            {
                _treeNodeHotZones[treeNode] = new L0P.P04(treeNode, this);
            }
        }
    }
}
