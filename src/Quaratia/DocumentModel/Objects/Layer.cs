/*
 * Layer is a diagram object that holds an ordered list of child objects and reports its location
 * and size from their bounding rect, or zero when it has none. Add and Remove keep that list and
 * each child's link (set through c0TF) in step, then call u0hF(true, true). Nested enumeration
 * walks the layer first and then each child's own RecurseLayers, and GetThisIndex maps an index
 * that counts nested layer contents onto this layer's own list. As an edit container it records
 * the last rendered bounds and an open child container whose fit rect is merged into its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Utils;
using Rect = gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Layer : DiagramObject, IPropagates, IEditContainer
    {
        public override IEnumerable<IxEventType> SupportedIxEventTypes
        {
            get { return _supportedIxEventTypes; }
        }

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes
        {
            get { return _primaryIxEventTypes; }
        }

        /// <summary>
        /// Shared by every layer; the getter hands out this same array.
        /// </summary>
        private static readonly IxEventType[] _supportedIxEventTypes =
            { IxEventType.OnClick, IxEventType.OnDoubleClick, IxEventType.OnContextMenu, IxEventType.OnMouseDown,
                IxEventType.OnMouseUp, IxEventType.OnMouseMove, IxEventType.OnMouseOver,
                IxEventType.OnMouseOut, IxEventType.OnMouseHover, IxEventType.OnLongClick, IxEventType.OnKeyDown, IxEventType.OnKeyUp,
                IxEventType.OnMove, IxEventType.OnRotate, IxEventType.OnResize, IxEventType.OnShow,
                IxEventType.OnHide, IxEventType.OnLoad, IxEventType.OnFocus, IxEventType.OnLostFocus };

        /// <summary>
        /// Only a click counts as the primary interaction.
        /// </summary>
        private static readonly IxEventType[] _primaryIxEventTypes = { IxEventType.OnClick };

        private bool _isTerminalParent;
        private bool _propagate;
        /// <summary>
        /// Child order matters: GetThisIndex counts through it and SortMembers rewrites it.
        /// </summary>
        private List<YJv.oJ2> _diagramObjects = new List<YJv.oJ2>();
        private Rect _simpleRectToRenderSaved;
        private IEditContainer _containerChildBeingEdited;

        public override Capabilities Capabilities
        {
            // Flags are OR-ed, so a layer reports all four capabilities at once.
            get { return Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.Visible; }
        }

        public override bool CanAlwaysEdit => true;
        public override bool CanAnnotate => false;

        public Layer(gzw.qzn page) : this(page, Guid.NewGuid())
        {
        }

        public Layer(gzw.qzn page, Guid id)
            : base(page, id)
        {
        }

        public override string TypeName
        {
            get { return "layer"; }
        }

        public override bool UnplacedOverride
        {
            get { return base.UnplacedOverride; }
            set
            {
                var valueAsTrueOrFalse = value;
                // Returning early when the value is unchanged means the children are only written
                // on a real change.
                if (base.UnplacedOverride == valueAsTrueOrFalse) return;
                base.UnplacedOverride = valueAsTrueOrFalse;

                // Only direct children are set here; whether a nested layer passes it further down
                // depends on its own override.
                foreach (var obj in DiagramObjects)
                    obj.UnplacedOverride = valueAsTrueOrFalse;
            }
        }

        public override Point Location
        {
            get
            {
                // An empty layer reports the origin instead of asking for the bounding rect of
                // nothing.
                if (IsEmpty()) return new Point(0, 0);

                return BoundingRect.Location;
            }
        }

        public override Size Size
        {
            get
            {
                if (IsEmpty()) return new Size(0, 0);

                return BoundingRect.Size;
            }
        }

        public IEnumerable<DiagramObject> CurrentPlacedObjects
        {
            // Children that Placed filters out are left out of this view and of
            // GetChildrenBoundingRect.
            get { return LJz.DiagramObjectExtensions.Placed(DiagramObjects).Cast<DiagramObject>(); }
        }

        public Rect GetChildrenBoundingRect()
        {
            return LJz.DiagramObjectExtensions.BoundingRect(CurrentPlacedObjects, false, false, false, false, false);
        }

        public bool IsTerminalParent
        {
            get { return _isTerminalParent; }
            private set { _isTerminalParent = value; }
        }

        public bool Propagate
        {
            get { return _propagate; }
            set { _propagate = value; }
        }

        public bool IsCurrentLayer
        {
            get
            {
                // Returns true only when M0TD gives an object whose o0ti is this layer; a null
                // from M0TD gives false.
                var currentLayer = M0TD();
                if (currentLayer != null)
                    return currentLayer.o0ti() == this;
                return false;
            }
        }


        public override IEnumerable<Gxd9.MxdE> SubObjects { get { return DiagramObjects; } }

        private List<YJv.oJ2> _DiagramObjects
        {
            get { return _diagramObjects; }
            set { _diagramObjects = value; }
        }

        public IEnumerable<DiagramObject> DiagramObjects
        {
            get { return _DiagramObjects.Cast<DiagramObject>(); }
        }

        /// <summary>
        /// Pre-order walk: this layer first (only when includeLayers is true), then each child's
        /// RecurseLayers output with the same flag, in child order.
        /// </summary>
        public IEnumerable<DiagramObject> GetNestedObjects(bool includeLayers = true)
        {
            if (includeLayers) yield return this;
            foreach (var obj in DiagramObjects.SelectMany(child => child.RecurseLayers(includeLayers)))
                yield return (DiagramObject)obj;
        }

        public override IEnumerable<YJv.oJ2> RecurseLayers(bool deep = true)
        {
            // The deep flag is passed on as includeLayers, so it decides whether layers appear in
            // the result.
            return GetNestedObjects(deep);
        }

        /// <summary>
        /// The running count adds one per child plus the placeable-object count of a child layer,
        /// and the first position where it has reached index is returned. With children [A, L
        /// holding 2, B]: index 1 gives 1; index 2 gives 2, since the count jumps from 1 to 4
        /// across L; index 5 gives 3, the end; index 6 gives -1.
        /// </summary>
        private int GetThisIndex(int index)
        {
            var childrenCount = 0;
            for (var i = 0; i < _DiagramObjects.Count; i++)
            {
                if (childrenCount >= index) return i;
                if (_DiagramObjects[i] is Layer childLayer)
                    childrenCount += childLayer.GetPlaceableObjects().Count();
                childrenCount++;
            }

            return childrenCount == index ? _DiagramObjects.Count : -1;
        }

        /// <summary>
        /// index -1 appends. Any other index must map to a valid position, because a -1 from
        /// GetThisIndex makes List.Insert throw. A child already present is not inserted again, but
        /// it is still relinked and u0hF still runs.
        /// </summary>
        public void Add(YJv.oJ2 obj, int index = -1)
        {
            if (!_DiagramObjects.Contains(obj))
            {
                if (index == -1)
                    _DiagramObjects.Add(obj);
                else
                    _DiagramObjects.Insert(GetThisIndex(index), obj);
            }
            obj.c0TF(this);
            u0hF(true, true);
        }

        public void Add(IEnumerable<YJv.oJ2> objs)
        {
            // Except drops items already held and duplicates within objs. ToList fixes the set
            // before AddRange, so the loop below still sees the added items instead of re-running
            // Except against the grown list.
            objs = objs.Except(_DiagramObjects).ToList();
            _DiagramObjects.AddRange(objs);
            foreach (var obj in objs)
                obj.c0TF(this);
            u0hF(true, true);
        }


        public void Remove(YJv.oJ2 obj)
        {
            // The link is cleared even if obj was not a child of this layer.
            obj.c0TF(null);
            _DiagramObjects.Remove(obj);
            u0hF(true, true);
        }

        public void Remove(IEnumerable<YJv.oJ2> objs)
        {
            foreach (var obj in objs)
                obj.c0TF(null);
            // objs is enumerated again here, once per Contains call, so it should yield the same
            // items on each pass.
            _DiagramObjects.RemoveAll(objs.Contains);
            u0hF(true, true);
        }

        public bool Contains(YJv.oJ2 child)
        {
            return _DiagramObjects.Contains(child);
        }

        public Rect LastBoundsRendered
        {
            get { return _simpleRectToRenderSaved; }
            set { _simpleRectToRenderSaved = value; }
        }

        public Rect FitBoundingRectInEditor()
        {
            var rect = BoundingRectInEditorDiagram();
            // Recursion down the chain of open child containers makes the result cover each open
            // level, merged through Em6r.
            if (OpenChildContainer != null) rect = exQj.dxQC.Em6r(rect, OpenChildContainer.FitBoundingRectInEditor(), true);
            return rect;
        }

        public IEditContainer OpenChildContainer
        {
            get { return _containerChildBeingEdited; }
            set { _containerChildBeingEdited = value; }
        }

        public bool ShouldInvalidateFullBounds
        {
            get { return false; }
        }

        public bool HasBackgroundToRender
        {
            get { return false; }
        }

        /// <summary>A layer has no background to paint; only the rect is recorded.</summary>
        public void RenderBackgroundToRect(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext context, Rect bounds)
        {
            LastBoundsRendered = bounds;
        }

        public bool IsEmpty()
        {
            return _DiagramObjects.Count == 0;
        }

        public Layer GetLayerIfCurrent(DiagramObject obj)
        {
            // Returns null when obj has no V0Td entries, this layer if it is among them, otherwise
            // the first of this layer's own V0Td entries that obj also has, or null.
            var layers = obj.V0Td().ToList();
            if (layers.Count == 0) return null;
            if (layers.Contains(this)) return this;
            return V0Td().FirstOrDefault(layers.Contains);
        }

        public int GetLastIndexIn(IEnumerable<DiagramObject> objects)
        {
            // Adds the nested count, including this layer, to its position, minus one. For
            // example, a layer at 3 with two nested objects gives 3 + 3 - 1 = 5.
            return objects.ToList().IndexOf(this) + GetNestedObjects(true).Count() - 1;
        }

        public int GetNextIndexIn(IEnumerable<DiagramObject> objects)
        {
            // A layer missing from objects gives -1 + 1, which is 0.
            return objects.ToList().IndexOf(this) + 1;
        }

        /// <summary>
        /// Puts the members in the order they have in the given list (the diagram's objects);
        /// members missing from it keep their relative order after the others.
        /// </summary>
        public void SortMembers(IEnumerable<DiagramObject> order)
        {
            // OrderBy is stable, so members not in order (key int.MaxValue) keep their relative
            // order at the end. For example, order [B, X, A] with members [A, C, B] gives [B, A,
            // C].
            var positions = order.ToList<YJv.oJ2>();
            var sorted = _DiagramObjects.OrderBy(obj => positions.IndexOf(obj) < 0 ? int.MaxValue : positions.IndexOf(obj)).ToList();
            // sorted holds every member, so this empties the list before the sorted sequence is
            // put back.
            _DiagramObjects.RemoveAll(sorted.Contains);
            _DiagramObjects.AddRange(sorted);
        }

        public Rect ResizingRect { get; set; }
    }
}
