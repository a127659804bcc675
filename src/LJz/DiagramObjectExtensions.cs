/*
 * Extension methods over sequences of oJ2 diagram objects. They filter objects by state
 * (visibility, placement, locking, type name, containment), combine capabilities and rectangles,
 * hit-test points and rects, and flatten nested layers, containers, dynamic panels, masters and
 * repeaters. Many filters pass a per-object predicate to zgc and return its result. The iterator
 * methods (Objects, IntersectWithSet, ExceptSet, ExceptList, FlattenObjects, SelfAndDescendants,
 * AncestorLayerEdges) run only when enumerated, and they run again on each enumeration. Point hit
 * tests order objects through Objects, and the flatteners feed the capability and active-container
 * helpers.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.DocumentModel.Objects;
using SxQx = global::Quaratia.RectD;
using nxqb;
using Wgh;
using exQj;
using gxqi;
using vxqL = global::Geometry.Vector2D;
using Quaratia.TypeDictionaryAutogen.Wrappers;
using KNC;
using nF8;
using Jr9;
using gFu;
using pJE;
using rxAc;
using yFn;
using HxxX;
using YJv;
using Xxsz;
using Rect = gxqi.Qxqy;

namespace LJz
{
    public static partial class DiagramObjectExtensions
    {
        /// <summary>
        /// Casts the argument to IEnumerable&lt;oJ2&gt;, so an argument of any other non-null type
        /// throws InvalidCastException before a ReadOnlyObjectList is built.
        /// </summary>
        public static ReadOnlyObjectList Q(this object objects) {
            return new ReadOnlyObjectList((IEnumerable<oJ2>) objects);
        }

        /// <summary>
        /// Passes each object's Capabilities and pname to CapabilitiesHelper.SupportsProperty, with
        /// null as the third argument, as the per-object test.
        /// </summary>
        public static IEnumerable<oJ2> WithCapability(this IEnumerable<oJ2> objects, PName pname) {
            return zgc.bTuF(objects, obj => CapabilitiesHelper.SupportsProperty(obj.Capabilities, pname, null));
        }

        /// <summary>
        /// Gets the capabilities for the specified diagram objects.
        /// </summary>
        /// <param name="objects">A collection of <see cref="DiagramObject"/> objects.</param>
        /// <returns>The combined capabilities of all the diagram objects, layers flattened.</returns>
        public static Capabilities Capabilities(this IEnumerable<oJ2> objects) {
            // Layers are kept in the flattened input, so a layer adds its own flags as well as the
            // flags of every object nested in it.
            IEnumerable<oJ2> input = FlattenLayers(objects, true);
            // Flags are OR-ed starting from default(Capabilities). For example, two objects with
            // flags A and B inside a layer with flag C give A|B|C.
            return zgc.OT4v(input, default(Capabilities), (current, obj) => current | obj.Capabilities);
        }

        /// <summary>
        /// Compares each later object against the first object's style only, not pairwise. The
        /// first object for which firstStyle.zm3z returns true, given state and that object's
        /// Capabilities, ends the scan with true.
        /// </summary>
        public static bool HasMixedStyles(this IEnumerable<oJ2> objects, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state) {
            objects = zgc.ITqD(objects);
            // A lone object cannot have mixed styles, so it returns before any style data is read.
            if (zgc.Count(objects) == 1) {
                return false;
            }

            var firstStyle = zgc.First(objects).r00O().GetStyleData();
            foreach (var obj in zgc.fTqz(objects, 1)) {
                var otherStyle = obj.r00O().GetStyleData();
                if (firstStyle.zm3z(otherStyle, state, obj.Capabilities)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Visibility is decided per object by m0yf. SizingRect, SizingRectInEditorDiagram and
        /// GetSingleObjectAtPoint all start from this filter.
        /// </summary>
        public static IEnumerable<oJ2> Visible(this IEnumerable<oJ2> objects) {
            return zgc.bTuF(objects, obj => obj.m0yf());
        }

        /// <summary>
        /// Selects from the collection only the placed diagram objects.
        /// </summary>
        /// <param name="objects">A collection of <see cref="DiagramObject"/> objects.</param>
        /// <returns>The placed objects.</returns>
        public static IEnumerable<oJ2> Placed(this IEnumerable<oJ2> objects) {
            return zgc.bTuF(objects, obj => obj.Placed);
        }

        /// <summary>
        /// Reads the raw override from r00O() instead of the Placed property used by Placed, and
        /// matches only BoolOverride.IGNORE.
        /// </summary>
        public static IEnumerable<oJ2> PlacementIgnored(this IEnumerable<oJ2> objects) {
            return zgc.bTuF(objects, obj => obj.r00O().Placed == BoolOverride.IGNORE);
        }

        /// <summary>
        /// Combines the hit rects of every object, joined into one sequence by zgc.ATqM, rather
        /// than their drawn bounds.
        /// </summary>
        public static Rect SizingBounds(this IEnumerable<oJ2> objects) {
            if (!zgc.IsEmpty(objects)) {
                // An empty input gives the empty rect (rWyH). BoundingRect and PlainBoundingRect return
                // the NaN rect (BWy2), so callers must check for the matching sentinel.
                return dxQC.em6p(zgc.ATqM(objects, obj => obj.GetHitRects(), false));
            }
            return Rect.rWyH;
        }

        /// <summary>
        /// Each flag is passed straight to every object's w0h9 before dxQC.sm6X combines the rects.
        /// For example, shadow: false leaves the shadow out of every object's rect.
        /// </summary>
        public static Rect BoundingRect(this IEnumerable<oJ2> objects, bool shadow = true, bool border = true, bool footnote = true, bool hidden = true, bool @fixed = true) {
            if (!zgc.IsEmpty(objects)) {
                return dxQC.sm6X(zgc.Select(objects, obj => obj.w0h9(shadow, border, footnote, hidden, @fixed)), true);
            }
            // An empty input gives the NaN rect (BWy2).
            return Rect.BWy2;
        }

        public static Rect PlainBoundingRect(this IEnumerable<oJ2> objects, bool @fixed = false) {
            if (!zgc.IsEmpty(objects)) {
                return dxQC.sm6X(zgc.Select(objects, obj => obj.w0h9(false, false, false, false, @fixed)), true);
            }
            return Rect.BWy2;
        }

        /// <summary>
        /// A single visible object returns its own SizingRect quad unchanged. Two or more are
        /// reduced to each quad's BoundingRect and merged into one rect.
        /// </summary>
        public static IPointQuad SizingRect(this IEnumerable<oJ2> objects) {
            objects = zgc.ITqD(Visible(objects));
            // Empty after filtering, including when every object is hidden, gives Rect.rWyH cast
            // to IPointQuad.
            if (zgc.IsEmpty(objects)) {
                return (IPointQuad) Rect.rWyH;
            }
            if (zgc.Count(objects) == 1) {
                return zgc.First(objects).SizingRect;
            }
            return (IPointQuad) dxQC.sm6X(zgc.Select(objects, obj => obj.SizingRect.BoundingRect));
        }

        /// <summary>
        /// Follows the same steps as SizingRect, but on the SizingRectInEditorDiagram quads.
        /// </summary>
        public static IPointQuad SizingRectInEditorDiagram(this IEnumerable<oJ2> objects) {
            objects = zgc.ITqD(Visible(objects));
            if (zgc.IsEmpty(objects)) {
                return (IPointQuad) Rect.rWyH;
            }
            if (zgc.Count(objects) == 1) {
                return zgc.First(objects).SizingRectInEditorDiagram;
            }
            return (IPointQuad) dxQC.sm6X(zgc.Select(objects, obj => obj.SizingRectInEditorDiagram.BoundingRect));
        }

        /// <summary>
        /// With intersect false, layer is cast to Layer and objects are mapped through
        /// TopLevelObjects. Each result must lie wholly inside rect by its editor-diagram bounding
        /// rect. With intersect true, the objects are tested as given, and an overlap of their hit
        /// rects is enough. For example, with rect (0,0,100,100), an object spanning x 90 to 110 is
        /// rejected in the first mode but can be kept in the second.
        /// </summary>
        public static IEnumerable<oJ2> FilterInRect(this IEnumerable<oJ2> objects, Rect rect, bool intersect, object layer) {
            if (!intersect) {
                return zgc.bTuF(TopLevelObjects(objects, (Layer) layer, false), obj => rect.Contains(obj.BoundingRectInEditorDiagram()));
            }
            return zgc.bTuF(objects, obj => obj.IntersectsHitRects(rect));
        }

        /// <summary>
        /// ctx is cast to RenderContext once and shared by every object's IntersectsInvalidRect
        /// test.
        /// </summary>
        public static IEnumerable<oJ2> FilterInRectClipToObject(this IEnumerable<oJ2> objects, Rect rect, object ctx) {
            var renderContext = (RenderContext) ctx;
            return zgc.bTuF(objects, obj => obj.IntersectsInvalidRect(rect, renderContext));
        }

        /// <summary>
        /// The filters capture the result of zgc.jTqX(rects), not the original argument. Matches
        /// collect in a new brh in the order ActiveContainerFilterHelper visits them.
        /// </summary>
        public static brh<oJ2> FilterRectsActiveContainer(this IEnumerable<oJ2> objects, brh<Rect> rects, IEnumerable<IEditContainer> activeContainers = null, IEditContainer hitContainer = null) {
            rects = zgc.jTqX(rects);
            var temp = new brh<oJ2>();
            if (zgc.qTOt(activeContainers)) {
                // Without active containers, only visible objects count. With them, hidden objects
                // can match a rect too.
                ActiveContainerFilterHelper(temp, objects, obj => obj.m0yf() && zgc.WTqi(rects, obj.IntersectsInvalidRect), activeContainers, hitContainer);
            }
            else {
                ActiveContainerFilterHelper(temp, objects, obj => zgc.WTqi(rects, obj.IntersectsInvalidRect), activeContainers, hitContainer);
            }

            return temp;
        }

        /// <summary>
        /// Walks objects with layers flattened. The first non-layer IEditContainer that zgc.zT4Q
        /// finds in activeContainers is held back from filter and remembered, and only one is taken
        /// per call. After the loop, that container is added itself without filtering. Unless it is
        /// hitContainer, the method then recurses into its top-level children with the same filter
        /// and container arguments, so an active container nested inside is handled the same way.
        /// Results are only appended, never cleared.
        /// </summary>
        public static void ActiveContainerFilterHelper(ICollection<oJ2> results, IEnumerable<oJ2> objects, Func<oJ2, bool> filter, IEnumerable<IEditContainer> activeContainers = null, IEditContainer hitContainer = null) {
            IEditContainer containerToInclude = null;
            foreach (var o in FlattenLayers(objects, true)) {
                // Once a container has been chosen, this check is skipped, and later containers
                // face only filter.
                if (containerToInclude == null && zgc.tTqa(activeContainers)) {
                    if (o is IEditContainer container &&
                        zgc.zT4Q(activeContainers, container) &&
                        !(o is Layer)) {
                        containerToInclude = container;
                        continue;
                    }
                }

                if (filter(o)) {
                    results.Add(o);
                }
            }

            if (containerToInclude != null) {
                if (containerToInclude is oJ2 containerObject) {
                    results.Add(containerObject);
                }

                // Stopping at hitContainer keeps its contents out of the search, although the
                // container itself was added above.
                if (containerToInclude != hitContainer) {
                    ActiveContainerFilterHelper(results, TopLevelObjects(containerToInclude.DiagramObjects, null, false), filter, activeContainers, hitContainer);
                }
            }
        }

        /// <summary>
        /// Hidden objects are dropped before ObjectAtPoint runs its ordered hit test.
        /// </summary>
        public static oJ2 GetSingleObjectAtPoint(this IEnumerable<oJ2> objects, vxqL point, IEditContainer container = null) {
            return ObjectAtPoint(Visible(objects), point, container);
        }

        /// <summary>
        /// Objects supplies the order and removes container's layer chain. zgc.dTqq is given
        /// IsAtPoint(point, false) as the test.
        /// </summary>
        public static oJ2 ObjectAtPoint(this IEnumerable<oJ2> objects, vxqL point, IEditContainer container = null) {
            return zgc.dTqq(Objects(objects, container), obj => obj.IsAtPoint(point, false));
        }

        /// <summary>
        /// currentObject arrives as object and is cast to oJ2. The search order comes from Objects
        /// with no container.
        /// </summary>
        public static oJ2 NextObjectAtPoint(this IEnumerable<oJ2> objects, vxqL point, object currentObject) {
            var current = (oJ2) currentObject;
            // The objects up to the current one are skipped, then the current one too, before the
            // hit test runs on the topmost-first order.
            return zgc.dTqq(
                zgc.fTqz(zgc.SkipWhile(Objects(objects, null), obj => obj != current), 1),
                obj => obj.IsAtPoint(point, false));
        }

        /// <summary>
        /// Reverses the input. When container is given, it also removes that container's Layer (the
        /// container itself if it is a layer, otherwise its X0TH) and each X0TH above it, so those
        /// layers never come back. Each object is preceded by its not-yet-returned V0Td ancestors,
        /// in JT4o order. The remaining set makes every object yield at most once and keeps out
        /// ancestors absent from the input. For example, input [L, A, B] with B inside L gives L,
        /// B, A.
        /// </summary>
        public static IEnumerable<oJ2> Objects(this IEnumerable<oJ2> objects, IEditContainer container = null) {
            var reversed = zgc.ITqD(zgc.JT4o(objects));
            if (container != null) {
                var layer = container as Layer;
                if (layer == null) {
                    layer = container is oJ2 containerObject ? containerObject.X0TH() : null;
                }

                while (layer != null) {
                    reversed.Remove(layer);
                    layer = layer.X0TH();
                }
            }

            var remaining = new HashSet<oJ2>(reversed);
            foreach (var obj in reversed) {
                foreach (var ancestor in zgc.JT4o(obj.V0Td())) {
                    if (remaining.Remove(ancestor)) {
                        yield return ancestor;
                    }
                }

                if (remaining.Remove(obj)) {
                    yield return obj;
                }
            }
        }

        /// <summary>
        /// The set is built from objects, but results come from others in others' order.
        /// IntersectObjects does the reverse and keeps objects' order.
        /// </summary>
        public static IEnumerable<oJ2> IntersectFrom(this IEnumerable<oJ2> objects, IEnumerable<oJ2> others) {
            var set = new qFa(objects);
            return IntersectWithSet(others, set);
        }

        /// <summary>
        /// ToObjectSet reuses others when it is already a qFa rather than building a new set.
        /// </summary>
        public static IEnumerable<oJ2> IntersectObjects(this IEnumerable<oJ2> objects, IEnumerable<oJ2> others) {
            return IntersectWithSet(objects, ToObjectSet(others));
        }

        /// <summary>
        /// Because this is an iterator, the cast of other to qFa and each j0Wm lookup run only
        /// during enumeration, so a wrong argument type fails there rather than at the call.
        /// </summary>
        public static IEnumerable<oJ2> IntersectWithSet(this IEnumerable<oJ2> source, object other) {
            var set = (qFa) other;
            foreach (var obj in source) {
                if (set.j0Wm(obj)) {
                    yield return obj;
                }
            }
        }

        /// <summary>
        /// The element type T is kept through the filter. The set comes from ToObjectSet, so other
        /// is not copied when it is already a qFa.
        /// </summary>
        public static IEnumerable<T> ExceptObjects<T>(this IEnumerable<T> source, IEnumerable<oJ2> other) where T : oJ2 {
            return ExceptSet<T>(source, ToObjectSet(other));
        }

        /// <summary>
        /// Runs lazily like IntersectWithSet, but yields only the elements for which j0Wm is false.
        /// </summary>
        public static IEnumerable<T> ExceptSet<T>(this IEnumerable<T> source, object other) where T : oJ2 {
            var set = (qFa) other;
            foreach (var obj in source) {
                if (!set.j0Wm(obj)) {
                    yield return obj;
                }
            }
        }

        /// <summary>
        /// Checks each element with brh.Contains as it is enumerated, without building a set.
        /// </summary>
        public static IEnumerable<T> ExceptList<T>(this IEnumerable<T> source, brh<oJ2> other) where T : oJ2 {
            foreach (var obj in source) {
                if (!other.Contains(obj)) {
                    yield return obj;
                }
            }
        }

        public static IEnumerable<oJ2> NotBackground(this IEnumerable<oJ2> objects) {
            return zgc.bTuF(objects, obj => !obj.IsBackground);
        }

        /// <summary>
        /// backgroundOverridesLayer is forwarded to every object's Locked check.
        /// </summary>
        public static IEnumerable<oJ2> Unlocked(this IEnumerable<oJ2> objects, bool backgroundOverridesLayer = true) {
            return zgc.bTuF(objects, obj => !obj.Locked(backgroundOverridesLayer));
        }

        /// <summary>
        /// Unlike Unlocked, the matches are collected into a qFa. That result can be passed to
        /// IntersectWithSet or ExceptSet, which cast their argument to qFa.
        /// </summary>
        public static IEnumerable<oJ2> Locked(this IEnumerable<oJ2> objects, bool backgroundOverridesLayer = true) {
            return new qFa(zgc.bTuF(objects, obj => obj.Locked(backgroundOverridesLayer)));
        }

        public static bool AllLocked(this IEnumerable<oJ2> objects, bool backgroundOverridesLayer = true) {
            return zgc.All(objects, obj => obj.Locked(backgroundOverridesLayer));
        }

        /// <summary>
        /// Tests the opposite per object rather than negating AllLocked, so a mix of locked and
        /// unlocked objects makes both methods false.
        /// </summary>
        public static bool NoneLocked(this IEnumerable<oJ2> objects, bool backgroundOverridesLayer = true) {
            return zgc.All(objects, obj => !obj.Locked(backgroundOverridesLayer));
        }

        /// <summary>
        /// A null types collection returns the input unchanged. Otherwise, ActualTypeName must be
        /// found by the collection's own Contains.
        /// </summary>
        public static IEnumerable<oJ2> OfTypeName(this IEnumerable<oJ2> objects, ICollection<string> types) {
            if (types != null) {
                return zgc.bTuF(objects, obj => types.Contains(obj.ActualTypeName));
            }
            return objects;
        }

        /// <summary>
        /// Applies the name filter, then zgc.dTqw&lt;T&gt; to produce a sequence typed as T.
        /// </summary>
        public static IEnumerable<T> OfTypeName<T>(this IEnumerable<oJ2> objects, ICollection<string> types) where T : oJ2 {
            return zgc.dTqw<T>(OfTypeName(objects, types));
        }

        /// <summary>
        /// The type test is handed to zgc.STue with typeof(T). Unlike OfTypeName&lt;T&gt;, the
        /// result stays typed as oJ2.
        /// </summary>
        public static IEnumerable<oJ2> WhereType<T>(this IEnumerable<oJ2> objects) where T : oJ2 {
            return zgc.STue(objects, typeof(T));
        }

        public static IEnumerable<oJ2> NotContained(this IEnumerable<oJ2> objects) {
            return zgc.bTuF(objects, obj => !obj.IsContained);
        }

        public static IEnumerable<oJ2> Contained(this IEnumerable<oJ2> objects) {
            return zgc.bTuF(objects, obj => obj.IsContained);
        }

        /// <summary>
        /// Depth-first, with each layer written before its contents. includeLayers false drops the
        /// layers but still descends into them. For example, [A, L1[B, L2[C]]] gives A, L1, B, L2,
        /// C, or A, B, C without layers.
        /// </summary>
        private static void FlattenLayersInto(IEnumerable<oJ2> objects, List<oJ2> list, bool includeLayers = true) {
            foreach (var o in objects) {
                if (o is Layer layer) {
                    if (includeLayers) {
                        list.Add(o);
                    }
                    FlattenLayersInto(layer.DiagramObjects, list, includeLayers);
                }
                else {
                    list.Add(o);
                }
            }
        }

        /// <summary>
        /// Flattens the collection into a list, recursing into edit containers.
        /// </summary>
        /// <param name="objects">The diagram objects to flatten.</param>
        /// <param name="includeContainers">Whether or not to include containers in the returned list as well as their children</param>
        /// <param name="filter">An optional filter that selects the objects to include and recurse into.</param>
        /// <returns>A list of the flattened diagram objects</returns>
        public static IEnumerable<oJ2> FlattenContainers(this IEnumerable<oJ2> objects, bool includeContainers = true,
            Predicate<oJ2> filter = null) {
            var list = new List<oJ2>();
            // The filter runs before recursion, so a rejected container is dropped together with
            // all its children. A kept container is listed ahead of its children, and recursion
            // enters every IEditContainer, not only layers.
            foreach (var diagramObject in zgc.bTuF(objects, o => filter == null || filter(o))) {
                if (diagramObject is IEditContainer container) {
                    if (includeContainers) {
                        list.Add(diagramObject);
                    }
                    list.AddRange(FlattenContainers(container.DiagramObjects, includeContainers, filter));
                }
                else {
                    list.Add(diagramObject);
                }
            }
            return list;
        }

        /// <summary>
        /// The returned List is filled before the method returns, so later changes to the layers do
        /// not show in it.
        /// </summary>
        public static IEnumerable<oJ2> FlattenLayers(this IEnumerable<oJ2> objects, bool includeLayers = true) {
            var list = new List<oJ2>();
            FlattenLayersInto(objects, list, includeLayers);
            return list;
        }

        public static IEnumerable<oJ2> TopLevel(this IEnumerable<oJ2> objects) {
            return TopLevelObjects(objects, null, false);
        }

        /// <summary>
        /// Each object is replaced by obj.Y0MT(layer, false), and the mapped sequence goes to
        /// zgc.KTqA. reverse only flips that result through zgc.JT4o.
        /// </summary>
        public static IEnumerable<oJ2> TopLevelObjects(this IEnumerable<oJ2> objects, Layer layer = null, bool reverse = false) {
            var topLevel = zgc.KTqA(zgc.Select(objects, obj => obj.Y0MT(layer, false)));
            if (!reverse) {
                return topLevel;
            }
            return zgc.JT4o(topLevel);
        }

        /// <summary>
        /// Starts from the first object's X0TH and narrows it with GetLayerIfCurrent for every
        /// object, the first included. A null running result returns null at once. Each object is
        /// cast to DiagramObject.
        /// </summary>
        public static Layer CommonLayer(this IEnumerable<oJ2> objects) {
            objects = zgc.ITqD(objects);
            var result = zgc.First(objects).X0TH();
            foreach (var obj in objects) {
                if (result == null) {
                    return null;
                }

                result = result.GetLayerIfCurrent((DiagramObject) obj);
            }

            return result;
        }

        /// <summary>
        /// Takes the first object's diagram via Diagram, then requires every object, the first
        /// included, to share that M0TD. A mismatch, or no starting diagram, returns null.
        /// </summary>
        public static tJh CommonDiagram(this IEnumerable<oJ2> objects) {
            objects = zgc.ITqD(objects);
            var result = Diagram(objects);
            foreach (var obj in objects) {
                if (result == null || result != obj.M0TD()) {
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the edge rectangles of the ancestor layers of the supplied objects.
        /// </summary>
        public static IEnumerable<Rect> AncestorLayerEdges(this IEnumerable<oJ2> objects) {
            // seenLayers is shared across all objects, so each layer yields its four edge rects
            // only once. Meeting an already-seen layer stops the walk up that object's V0Td chain.
            var seenLayers = new HashSet<Layer>();
            foreach (var obj in objects) {
                foreach (var layer in obj.V0Td()) {
                    if (!seenLayers.Add(layer)) {
                        break;
                    }

                    var layerRect = layer.BoundingRect;
                    // A rectangle path over the layer's bounds, built with a 1-unit SxQx and
                    // BoxModel.BorderBox, supplies the corner points. The edge rects rely on qmNR
                    // yielding at least four LineData segments.
                    var borderBox = new PathData(new SxQx?(new SxQx(1d)), BoxModel.BorderBox);
                    borderBox.AddRectangle((IPointQuad) layerRect);
                    var segments = zgc.ITqD(zgc.dTqw<PathData.LineData>(borderBox.qmNR()));
                    yield return new Rect(segments[0].Start, layerRect.Width, 10d);
                    yield return new Rect(segments[1].Start, 1d, layerRect.Height);
                    yield return new Rect(segments[2].End, layerRect.Width, 1d);
                    yield return new Rect(segments[3].End, 1d, layerRect.Height);
                }
            }
        }

        /// <summary>
        /// Layers are gathered only from others, with the same stop at an already-seen layer. Each
        /// layer then adds four edge rects, built as in AncestorLayerEdges, to an eagerly filled
        /// list.
        /// </summary>
        public static IEnumerable<Rect> LayerEdges(this IEnumerable<oJ2> objects, IEnumerable<oJ2> others) {
            var layers = new HashSet<Layer>();
            foreach (var obj in others) {
                foreach (var layer in obj.V0Td()) {
                    if (!layers.Add(layer)) {
                        break;
                    }
                }
            }

            var edges = new List<Rect>();
            foreach (var layer in zgc.JT4o(layers)) {
                var layerRect = layer.BoundingRect;
                var borderBox = new PathData(new SxQx?(new SxQx(1d)), BoxModel.BorderBox);
                borderBox.AddRectangle((IPointQuad) layerRect);
                var segments = zgc.ITqD(zgc.dTqw<PathData.LineData>(borderBox.qmNR()));
                edges.Add(new Rect(segments[0].Start, layerRect.Width, 10d));
                edges.Add(new Rect(segments[1].Start, 1d, layerRect.Height));
                edges.Add(new Rect(segments[2].End, layerRect.Width, 1d));
                edges.Add(new Rect(segments[3].End, 1d, layerRect.Height));
            }

            return edges;
        }

        /// <summary>
        /// Uses only the object returned by zgc.RTqu. A null there gives null, otherwise its M0TD,
        /// and the other objects are not checked.
        /// </summary>
        public static tJh Diagram(this IEnumerable<oJ2> objects) {
            var first = zgc.RTqu(objects);
            if (first == null) {
                return null;
            }
            return first.M0TD();
        }

        /// <summary>
        /// Walks through every panel state, master and repeater without recursing into children,
        /// then keeps the ReferenceDiagramObjects via zgc.ATu5. Each call starts with a fresh
        /// seen-master list.
        /// </summary>
        public static IEnumerable<ReferenceDiagramObject> Refs(this IEnumerable<oJ2> objects) {
            return zgc.ATu5<ReferenceDiagramObject>(FlattenObjects(objects, false, true, true, true, false, false, null));
        }

        /// <summary>
        /// Gets the objects in the collection, with several flags that control the recursion.
        /// </summary>
        /// <param name="objects">The objects to flatten.</param>
        /// <param name="recurse">Whether or not to recurse into objects that have sub-objects.</param>
        /// <param name="recursePanels">Whether or not to recurse into all panel states of dynamic panels.</param>
        /// <param name="recurseMasters">Whether or not to recurse into referenced masters.</param>
        /// <param name="recurseRepeaters">Whether or not to recurse into object repeaters.</param>
        /// <param name="recurseLayers">Whether or not to recurse into layers.</param>
        /// <param name="recurseVisStates">Whether or not to recurse only into the current panel state.</param>
        /// <param name="seenMasterInstances">The masters already recursed into.</param>
        /// <returns>A collection of diagram objects.</returns>
        public static IEnumerable<oJ2> FlattenObjects(this IEnumerable<oJ2> objects, bool recurse, bool recursePanels, bool recurseMasters, bool recurseRepeaters, bool recurseLayers, bool recurseVisStates = false, List<SFf> seenMasterInstances = null) {
            // The list is created once here and threaded through every recursive call, so a page
            // recorded anywhere in the walk is not expanded again later in it.
            if (seenMasterInstances == null) {
                seenMasterInstances = new List<SFf>();
            }

            foreach (var diagramObject in objects) {
                // The object, or with recurse the object and all its descendants, is yielded
                // before any expansion below. A panel, reference or repeater therefore always
                // precedes its expanded contents.
                if (recurse) {
                    foreach (var child in SelfAndDescendants(diagramObject)) {
                        yield return child;
                    }
                }
                else {
                    yield return diagramObject;
                }

                // Either flag expands a panel. The continue at the end means a panel is never also
                // treated as a master, repeater or layer.
                if ((recurseVisStates | recursePanels) && diagramObject is DynamicPanel panel) {
                    if (panel.PanelDiagrams == null) {
                        throw new Exception("Encountered null panel diagrams in dynamic panel");
                    }
                    if (zgc.WTqi(panel.PanelDiagrams, p => p == null)) {
                        throw new Exception("Encountered a null panel diagram in callout");
                    }
                    if (zgc.WTqi(panel.PanelDiagrams, p => p.DiagramObjects == null)) {
                        throw new Exception("Encountered null diagram objects in panel diagram");
                    }

                    // Only the current state is walked. The nested call passes recursePanels false
                    // and recurseVisStates true, so deeper panels also give only their current
                    // states.
                    if (recurseVisStates) {
                        foreach (var panelObject in FlattenObjects(panel.CurrentPanelDiagram.DiagramObjects,
                                     recurse, false, recurseMasters, recurseRepeaters,
                                     recurseLayers, true, seenMasterInstances)) {
                            yield return panelObject;
                        }
                    }
                    else {
                        // Every panel state is walked in order, and nested panels keep
                        // recursePanels true.
                        foreach (var panelObject in zgc.ATqM(panel.PanelDiagrams,
                                     diagram => FlattenObjects(diagram.DiagramObjects, recurse, true, recurseMasters,
                                         recurseRepeaters, recurseLayers, false, seenMasterInstances), false)) {
                            yield return panelObject;
                        }
                    }

                    continue;
                }

                // A bad master, or a page already in seenMasterInstances, is skipped, but the
                // reference itself was already yielded above.
                if (recurseMasters && diagramObject is ReferenceDiagramObject referenceDiagramObject) {
                    if (referenceDiagramObject.BadMaster) {
                        continue;
                    }

                    if (zgc.WTqi(seenMasterInstances, page => ReferenceEquals(page, referenceDiagramObject.ReferredPage))) {
                        continue;
                    }

                    if (referenceDiagramObject.ReferredPage == null) {
                        throw new Exception("Encountered a null referred page for ref diagram obj");
                    }

                    if (referenceDiagramObject.ReferredPage.Diagram == null) {
                        throw new Exception("Encountered a null diagram in instance: " + referenceDiagramObject.ReferredPage.Name);
                    }

                    if (referenceDiagramObject.ReferredPage.Diagram.DiagramObjects == null) {
                        throw new Exception("Encountered null diagram objects in master");
                    }

                    foreach (var masterObject in FlattenObjects(referenceDiagramObject.ReferredPage.Diagram.DiagramObjects,
                                 recurse, recursePanels, true, recurseRepeaters, recurseLayers,
                                 recurseVisStates, seenMasterInstances)) {
                        yield return masterObject;
                    }

                    // The page is recorded only after its objects have been yielded. A later
                    // reference to the same page in this walk is then skipped.
                    seenMasterInstances.Add(referenceDiagramObject.ReferredPage);
                    continue;
                }

                // Inner repeaters are not expanded. A repeater does not hit a continue, so it
                // still reaches the layer check below.
                if (recurseRepeaters && diagramObject is Repeater repeater && !repeater.IsInnerRepeater) {
                    if (repeater.BaseDiagram == null) {
                        throw new Exception("Encountered a null diagram in repeater");
                    }

                    if (repeater.BaseDiagram.DiagramObjects == null) {
                        throw new Exception("Encountered null diagram objects in repeater");
                    }

                    foreach (var repeaterObject in FlattenObjects(repeater.BaseDiagram.DiagramObjects,
                                 recurse, recursePanels, recurseMasters, true, recurseLayers,
                                 recurseVisStates, seenMasterInstances)) {
                        yield return repeaterObject;
                    }
                }

                if (recurseLayers && diagramObject is Layer layer) {
                    foreach (var layerObject in FlattenObjects(layer.DiagramObjects,
                                 recurse, recursePanels, recurseMasters, recurseRepeaters, true,
                                 recurseVisStates, seenMasterInstances)) {
                        yield return layerObject;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the single object with zgc.WTqS and flattens it with layer recursion and
        /// current-state-only panel walking both off.
        /// </summary>
        public static IEnumerable<oJ2> FlattenObject(this object diagramObject, bool recurse, bool recursePanels, bool recurseMasters, bool recurseRepeaters, List<SFf> seenMasterInstances = null) {
            return FlattenObjects(zgc.WTqS((oJ2) diagramObject), recurse, recursePanels, recurseMasters, recurseRepeaters, false, false, seenMasterInstances);
        }

        /// <summary>
        /// Each object is followed by its own descendants, and the per-object sequences are joined
        /// by zgc.ATqM.
        /// </summary>
        public static IEnumerable<oJ2> AllWithDescendants(this IEnumerable<oJ2> objects) {
            return zgc.ATqM(objects, obj => SelfAndDescendants(obj), false);
        }

        /// <summary>
        /// Runs lazily and recursively. The object comes first, then each child of an
        /// IDiagramObjectContainer followed by that child's descendants.
        /// </summary>
        public static IEnumerable<oJ2> SelfAndDescendants(this object diagramObject) {
            var obj = (oJ2) diagramObject;
            yield return obj;

            if (obj is IDiagramObjectContainer container) {
                foreach (var child in AllWithDescendants(container.DiagramObjects)) {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// An input that is already a qFa is returned as is, so the caller shares that instance
        /// rather than getting a copy.
        /// </summary>
        public static qFa ToObjectSet(this IEnumerable<oJ2> objects) {
            return objects as qFa ?? new qFa(objects);
        }

        /// <summary>
        /// diagram is cast to tJh and walked through panels and repeaters, but not masters, layers
        /// or plain children. Input objects outside that walk are dropped. Each kept object is
        /// grouped under its own M0TD rather than under diagram, and each group keeps the walk's
        /// order.
        /// </summary>
        public static Dictionary<tJh, List<oJ2>> GroupByDiagram(this IEnumerable<oJ2> objects, object diagram) {
            var groups = new Dictionary<tJh, List<oJ2>>();
            foreach (var obj in IntersectObjects(FlattenObjects(((tJh) diagram).DiagramObjects, false, true, false, true, false, false, null), objects)) {
                var objectDiagram = obj.M0TD();
                if (!groups.ContainsKey(objectDiagram)) {
                    groups[objectDiagram] = new List<oJ2>();
                }
                groups[objectDiagram].Add(obj);
            }

            return groups;
        }
    }
}
