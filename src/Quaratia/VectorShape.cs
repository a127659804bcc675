/*
 * Wraps a document-model vector shape as an editor widget. It keeps a shape adorner and one point
 * adorner per smart point on the editor overlay, and coordinates path editing with the active
 * vector edit tool. The shape's change, points-edited and property events set flags such as
 * pointsEdited and shouldUpdate, then call Update. AfterUpdate consumes those flags in priority
 * order and resyncs the point adorners. Point drags build a PointSnapper from the current vertex
 * locations, and EndPointDrag discards it. Click timing for double-click detection is kept in
 * lastClickTime and clickInvalidated.
 */
namespace Quaratia {
    using System;


    public partial class VectorShape : Widgets.WidgetControl {

        /// <summary>
        /// Model object this widget mirrors; the constructor subscribes to its events and Clear
        /// unsubscribes them.
        /// </summary>
        internal readonly Quaratia.DocumentModel.Objects.VectorShape vectorShape1;

        /// <summary>
        /// Every adorner this widget has placed on the overlay; AddAdorner and RemoveAdorner keep
        /// this list and the overlay in step.
        /// </summary>
        public readonly System.Collections.Generic.List<Widgets.Adorner> adornerList;

        private readonly ShapeAdorner shapeAdorner;

        /// <summary>
        /// Set by OnPointsEdited outside an interaction; AfterUpdate then rebuilds the vertex
        /// adorners, starts a drag on the first vertex and resets it.
        /// </summary>
        private bool pointsEdited;

        /// <summary>
        /// Set by a non-immediate ExitEditing so that the next AfterUpdate calls
        /// Editor.ExitPathEditing and clears it.
        /// </summary>
        private bool shouldUpdate;

        /// <summary>
        /// Compared with the model's SizingRect during interaction to decide whether a property
        /// change needs an Update.
        /// </summary>
        private Geometry.RotatedRect rectangle;

        /// <summary>
        /// Built by StartSnapping or BeginPointDrag and nulled by EndPointDrag; SnapPoint does
        /// nothing while it is null.
        /// </summary>
        internal Snapping.PointSnapper snapper;

        private Geometry.Vector2D dragStart;

        private Geometry.PathPoint editingPoint;

        /// <summary>
        /// While true, IsDoubleClick returns false; OnPointsEdited sets it, and RecordClick or
        /// assigning a defined EditingPoint clears it.
        /// </summary>
        private bool clickInvalidated;

        /// <summary>
        /// NaN until the first RecordClick, so the very first click can never count as a double
        /// click.
        /// </summary>
        private double lastClickTime;

        internal Geometry.PathPoint editingPointClone;

        /// <summary>
        /// Gate for CanClosePath; ResetClosePath turns it off.
        /// </summary>
        private bool enableMouseUpAction;

        /// <summary>
        /// When true, ExitEditing leaves without committing the edit.
        /// </summary>
        private bool suppressCommit;

        public bool enableUpdate;

        private VectorEditing.EditOperation operation;

        private bool isInitialState;

        private readonly System.Collections.Generic.List<VertexAdorner> vertexList;

        private VertexAdorner activeVertex;

        private Quaratia.DocumentModel.Objects.VectorShapeEdit undoRedoOriginalPath;

        private void AddAdorner(Widgets.Adorner adorner) {
            adornerList.Add(adorner);
            GetOverlay().AddAdorner(adorner);
        }

        private void RemoveAdorner(Widgets.Adorner adorner) {
            adornerList.Remove(adorner);
            GetOverlay().RemoveAdorner(adorner);
        }

        /// <summary>
        /// shapeAdorner must exist before LoadControls runs, because LoadControls adds it to the
        /// overlay.
        /// </summary>
        public VectorShape(Quaratia.DocumentModel.Objects.VectorShape vectorShape, Widgets.ControlHost parentManager)
          : base(vectorShape, parentManager) {
            adornerList = new System.Collections.Generic.List<Widgets.Adorner>();
            editingPoint = Geometry.PathPoint.None;
            lastClickTime = double.NaN;
            editingPointClone = Geometry.PathPoint.None;
            isInitialState = true;
            vertexList = new System.Collections.Generic.List<VertexAdorner>();
            vectorShape1 = vectorShape;
            vectorShape1.ShapeChanged += new System.EventHandler(OnShapeChanged);
            vectorShape1.PointsEdited += new System.EventHandler(OnPointsEdited);
            vectorShape1.AddPropertyChangedHandler(new System.EventHandler<Events.ValueEventArgs<object>>(OnShapePropertyChanged));
            shapeAdorner = new ShapeAdorner(this);
            LoadControls();
        }

        /// <summary>
        /// The -= calls build new delegates, but these compare equal to the subscribed ones since
        /// they bind the same method on this instance.
        /// </summary>
        public override void Clear() {
            vectorShape1.ShapeChanged -= new System.EventHandler(OnShapeChanged);
            vectorShape1.PointsEdited -= new System.EventHandler(OnPointsEdited);
            vectorShape1.RemovePropertyChangedHandler(new System.EventHandler<Events.ValueEventArgs<object>>(OnShapePropertyChanged));
            if (shapeAdorner != null) {
                RemoveAdorner(shapeAdorner);
            }
        }

        /// <summary>
        /// Only the local lists are emptied; the shape adorner is then re-added so it comes first
        /// in adornerList.
        /// </summary>
        public void LoadControls() {
            adornerList.Clear();
            vertexList.Clear();
            AddAdorner(shapeAdorner);
            Update();
        }

        /// <summary>
        /// Editing is exited only when a vector tool is active, the selection is not exactly this
        /// one shape, and the tool is editing this widget.
        /// </summary>
        public void CheckSelection() {
            if (!VectorEditing.EditorTools.IsVectorTool(Editor.GetCurrentTool())) {
                return;
            }
            Selections.SelectionSet selection = Editor.Selection;
            if (selection.Count == 1 && selection.Contains(vectorShape1)) {
                return;
            }
            if (((VectorEditing.VectorEditTool)Editor.GetCurrentTool()).GetEditingControl() == this) {
                ExitEditing(false);
            }
        }

        /// <summary>
        /// During an interaction only the display is refreshed; otherwise the flag defers vertex
        /// rebuilding to AfterUpdate, and the next click cannot pair into a double click.
        /// </summary>
        private void OnPointsEdited(object sender, System.EventArgs e) {
            if (IsNotEditing(sender)) {
                return;
            }
            if (!IsInteracting()) {
                pointsEdited = true;
                clickInvalidated = true;
            }
            Update();
        }

        /// <summary>
        /// True means "ignore this event": no vector tool is active, the tool edits another widget,
        /// or the sender is a different shape. In the last two cases the tool's editing is also
        /// switched off. A sender that is not a VectorShape counts as editing.
        /// </summary>
        private bool IsNotEditing(object sender) {
            if (!VectorEditing.EditorTools.IsVectorTool(Editor.GetCurrentTool())) {
                return true;
            }
            VectorEditing.VectorEditTool tool = (VectorEditing.VectorEditTool)Editor.GetCurrentTool();
            if (tool.GetEditingControl() != null && tool.GetEditingControl() != this) {
                tool.SetEditing(false);
                return true;
            }
            Quaratia.DocumentModel.Objects.VectorShape shape = sender as Quaratia.DocumentModel.Objects.VectorShape;
            if (shape == null) {
                return false;
            }
            if (Equality.ObjectComparer.AreNotEqual(shape, vectorShape1)) {
                tool.SetEditing(false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Even when the event is ignored for editing, the point adorners are still resynced with
        /// the model.
        /// </summary>
        private void OnShapeChanged(object sender, System.EventArgs e) {
            if (!IsNotEditing(sender)) {
                Update();
                return;
            }
            UpdatePointAdorners();
        }

        /// <summary>
        /// After committing, a path whose points at parameter 0 reduce to a single distinct point
        /// is undone. An immediate exit leaves path editing now; otherwise it is deferred to
        /// AfterUpdate.
        /// </summary>
        internal void ExitEditing(bool immediate = false) {
            if (IsEditing()) {
                if (!suppressCommit) {
                    CommitEdit(false);
                }
                if (Equality.ObjectComparer.AreNotEqual(vectorShape1, null)
                  && Utilities.Seq.Count(Utilities.Seq.Distinct<Geometry.PathPoint>(vectorShape1.GetPathPoints(0d))) == 1) {
                    Editor.Client.Undo();
                }
            }
            if (immediate) {
                Editor.ExitPathEditing();
                return;
            }
            shouldUpdate = true;
            Update();
        }

        /// <summary>
        /// The event value is either a PropertySet or a List of property names. Outside an
        /// interaction, a geometry change in a PropertySet rebuilds from the shape. A list needs
        /// both a geometry change and OPACITY to trigger a redraw. During an interaction, an Update
        /// happens only when SizingRect has changed.
        /// </summary>
        private void OnShapePropertyChanged(object sender, System.EventArgs e) {
            if (IsNotEditing(sender)) {
                return;
            }
            Events.ValueEventArgs<object> args = e as Events.ValueEventArgs<object>;
            if (args != null) {
                if (!IsInteracting()) {
                    Utilities.PropertySet<Quaratia.Constants.PName> propertySet = args.Value as Utilities.PropertySet<Quaratia.Constants.PName>;
                    if (propertySet != null && AffectsGeometry(propertySet)) {
                        RebuildFromShape(false);
                        return;
                    }
                }
                System.Collections.Generic.List<Quaratia.Constants.PName> propertyList = args.Value as System.Collections.Generic.List<Quaratia.Constants.PName>;
                if (propertyList != null && AffectsGeometry(propertyList) && !IsInteracting()
                  && propertyList.Contains(Quaratia.Constants.PName.OPACITY)) {
                    RedrawAdorners(true);
                    return;
                }
            }
            if (!vectorShape1.SizingRect.Equals(rectangle) && IsInteracting()) {
                Update();
            }
        }

        /// <summary>
        /// True if ROTATION, SIZE or LOCATION is present; for example {OPACITY} gives false and
        /// {SIZE, OPACITY} gives true.
        /// </summary>
        private static bool AffectsGeometry(System.Collections.Generic.ICollection<Quaratia.Constants.PName> propertyNames) {
            if (!propertyNames.Contains(Quaratia.Constants.PName.ROTATION) && !propertyNames.Contains(Quaratia.Constants.PName.SIZE)) {
                return propertyNames.Contains(Quaratia.Constants.PName.LOCATION);
            }
            return true;
        }

        /// <summary>
        /// Branches run in priority order: a pending exit, then a points edit, then stale vertex
        /// adorners. The points-edit branch expects at least one vertex after the rebuild, since it
        /// selects vertex 0 and starts a drag from it.
        /// </summary>
        public override void AfterUpdate() {
            if (shouldUpdate) {
                Editor.ExitPathEditing();
                shouldUpdate = false;
            }
            else if (pointsEdited) {
                RebuildVertexAdorners(true);
                VertexAdorner firstVertex = GetVertexAdorner(0);
                ClearVertexSelection();
                firstVertex.Selected = true;
                SetActiveLocation(firstVertex.GetLocation());
                BeginPointDrag(firstVertex.GetLocation());
                pointsEdited = false;
                RedrawAdorners(true);
            }
            else if (!VertexAdornersCurrent()) {
                RebuildVertexAdorners(false);
            }
            UpdatePointAdorners();
        }

        /// <summary>
        /// Fixed shape kinds cannot be path-edited; for others, a vector copy of the shape becomes
        /// the overlay's edit preview.
        /// </summary>
        internal bool BeginPathEdit() {
            if (Shapes.ShapeKinds.IsFixed(vectorShape1.Shape)) {
                return false;
            }
            GetOverlay().EditPreview = Quaratia.DocumentModel.Objects.VectorShapeEdit.CreateCopy(vectorShape1, Quaratia.Platform.Shape.Vector, true);
            return true;
        }

        private System.Collections.Generic.IEnumerable<PointAdorner> PointAdorners {
            get {
                return Utilities.Seq.OfType<PointAdorner>(adornerList);
            }
        }

        /// <summary>
        /// Adorners are matched to smart points by position, and the removal loop reads a snapshot
        /// so indices do not shift. Example: 3 points and 5 adorners updates the first 3 and
        /// removes indices 3 and 4; 5 points and 3 adorners updates 3 and adds 2.
        /// </summary>
        private void UpdatePointAdorners() {
            System.Collections.Generic.List<PointAdorner> pointAdorners = Utilities.Seq.ToList<PointAdorner>(PointAdorners);
            System.Collections.Generic.List<Quaratia.Platform.Drawing.SmartPoint> points = Utilities.Seq.ToList<Quaratia.Platform.Drawing.SmartPoint>(vectorShape1.SmartPoints);
            foreach (Quaratia.Platform.Drawing.SmartPoint point in points) {
                int index = points.IndexOf(point);
                if (index >= pointAdorners.Count) {
                    AddAdorner(new PointAdorner(this, point));
                }
                else {
                    PointAdorner pointAdorner = pointAdorners[index];
                    pointAdorner.Point = point;
                    pointAdorner.Update();
                }
            }
            for (int i = points.Count; i < pointAdorners.Count; i++) {
                RemoveAdorner(pointAdorners[i]);
            }
        }

        /// <summary>
        /// The initial zero-offset snap primes the snapper against the shape's current location.
        /// </summary>
        internal void StartSnapping(Rendering.DrawContext context) {
            System.Collections.Generic.List<int> selectedIndices;
            System.Collections.Generic.List<Geometry.Vector2D> locations = CollectVertexLocations(out selectedIndices);
            snapper = new Snapping.PointSnapper(vectorShape1.SizingRect, locations, selectedIndices);
            snapper.Snap(Geometry.Vector2D.Zero, vectorShape1.Location, context, false);
        }

        /// <summary>
        /// The dragged point is appended after all vertices, and its index, equal to the vertex
        /// count, is the only selected one. With 4 vertices, the locations are 0 to 3 plus the
        /// point at 4, and selectedIndices is [4].
        /// </summary>
        internal void BeginPointDrag(Geometry.Vector2D point) {
            System.Collections.Generic.List<Geometry.Vector2D> locations = CollectVertexLocations(out _);
            System.Collections.Generic.List<int> selectedIndices = new System.Collections.Generic.List<int>();
            selectedIndices.Add(Utilities.Seq.Count(GetVertexAdorners()));
            locations.Add(point);
            dragStart = point;
            snapper = new Snapping.PointSnapper(vectorShape1.SizingRect, locations, selectedIndices);
        }

        /// <summary>
        /// Indices follow the order of GetVertexAdorners, matching the order of the returned
        /// locations.
        /// </summary>
        private System.Collections.Generic.List<Geometry.Vector2D> CollectVertexLocations(out System.Collections.Generic.List<int> selectedIndices) {
            int index = 0;
            System.Collections.Generic.List<Geometry.Vector2D> locations = new System.Collections.Generic.List<Geometry.Vector2D>();
            selectedIndices = new System.Collections.Generic.List<int>();
            foreach (VertexAdorner vertex in GetVertexAdorners()) {
                locations.Add(vertex.PathPoint.Location);
                if (vertex.Selected) {
                    selectedIndices.Add(index);
                }
                index = index + 1;
            }
            return locations;
        }

        internal void EndPointDrag() {
            snapper = null;
            dragStart = Geometry.Vector2D.Empty;
        }

        /// <summary>
        /// The offset from origin is snapped, and the correction returned by the snapper is added
        /// to point in place.
        /// </summary>
        private void SnapPoint(ref Geometry.Vector2D point, Geometry.Vector2D origin, Rendering.DrawContext context) {
            if (snapper == null) {
                return;
            }
            Geometry.Vector2D offset = point - origin;
            point = point + snapper.Snap(offset, vectorShape1.Location, context, false);
        }

        /// <summary>
        /// Has no null check, so StartSnapping or BeginPointDrag must come first.
        /// </summary>
        internal Snapping.SnapOffset Snap(Rendering.DrawContext context, Geometry.Vector2D offset) {
            return snapper.Snap(offset, vectorShape1.Location, context, false);
        }

        public void DrawSnapLines(Rendering.DrawContext context) {
            // Drawn under the overlay transform; the using block restores the graphics state
            // afterwards.
            using (Rendering.GraphicsState.Push(context, GetOverlay().GetTransform(), double.NaN, double.NaN)) {
                // The field is read once into a local, so a concurrent EndPointDrag cannot null it
                // between the check and the draw.
                Snapping.PointSnapper currentSnapper = snapper;
                if (currentSnapper != null) {
                    currentSnapper.DrawGuides(context, vectorShape1.SizingRect, Quaratia.Client.ClientSettings.ObjectSnapLineColor, false, Editor.GetZoom());
                }
            }
        }

        private Utilities.Pair<Geometry.PathPoint, bool> MakePointEntry(Geometry.PathPoint point, bool selected) {
            return new Utilities.Pair<Geometry.PathPoint, bool>(point, selected);
        }

        /// <summary>
        /// Assigning a defined point re-enables double-click detection; assigning None leaves the
        /// flag as it is.
        /// </summary>
        internal Geometry.PathPoint EditingPoint {
            get {
                return editingPoint;
            }
            set {
                editingPoint = value;
                if (value.IsDefined()) {
                    clickInvalidated = false;
                }
            }
        }

        private void RecordClick(double time) {
            clickInvalidated = false;
            lastClickTime = time;
        }

        /// <summary>
        /// Example: last click at 1000, now 1300, system threshold 500 gives true; an invalidated
        /// click or no recorded click gives false.
        /// </summary>
        internal bool IsDoubleClick(double time) {
            if (clickInvalidated) {
                return false;
            }
            if (Numerics.DoubleUtil.IsNaN(lastClickTime)) {
                return false;
            }
            return time - lastClickTime < Metrics.SystemInfo.Information.DoubleClickTime();
        }

        /// <summary>
        /// Needs the mouse-up action enabled, an open path and more than two points in segment 0; 3
        /// points allows closing, 2 do not.
        /// </summary>
        internal bool CanClosePath {
            get {
                if (!enableMouseUpAction) {
                    return false;
                }
                if (IsPathClosed()) {
                    return false;
                }
                return GetSegmentPoints(0).Count > 2;
            }
        }

        internal void ResetClosePath() {
            enableMouseUpAction = false;
        }
    }
}
