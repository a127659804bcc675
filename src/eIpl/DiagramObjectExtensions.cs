/*
 * Extension methods over sequences of FI6j diagram objects that filter, flatten, order, bound and
 * group them for style building, hit testing, region selection and traversal. Most filters pass a
 * single per-object predicate to eVaz.mVap.CVkx. Layer nesting is followed through yI8y and JI8N,
 * and container contents through DiagramObjects, with Descendants also entering dynamic panels,
 * master pages, repeaters and layers. The membership helpers test against a vyxV.tyxc object set,
 * and ToObjectSet reuses a set that is passed in rather than building a new one. Methods that read
 * their input more than once first turn it into a List with lVD1.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using eI6b;
using LVaf;
using UO8i;
using zVPW;

namespace eIpl
{
    public static partial class DiagramObjectExtensions
    {
        /// <summary>
        /// The object is cast to IEnumerable&lt;FI6j&gt;, so any other runtime type throws
        /// InvalidCastException here.
        /// </summary>
        public static Myxg.ReadOnlyObjectList Wrap(this object objects)
        {
            return new Myxg.ReadOnlyObjectList((IEnumerable<FI6j>)objects);
        }

        public static IEnumerable<FI6j> MatchCapability(
          this IEnumerable<FI6j> objects,
          PName pname)
        {
            // The optional third argument of SupportsProperty is passed as null, so only the
            // object's Capabilities and the property name take part in the test.
            return eVaz.mVap.CVkx<FI6j>(objects, obj => StyleSupport.CapabilityExtensions.SupportsProperty(obj.Capabilities, pname, null));
        }

        public static Quaratia.Platform.Controls.Capabilities Capabilities(this IEnumerable<FI6j> objects)
        {
            // Layers are flattened together with their own entries, so the result also covers
            // objects nested in layers and the layers themselves.
            IEnumerable<FI6j> flattened = FlattenLayers(objects, true);
            // The seed is default(Capabilities), and the lambda ORs each object's flags into the
            // running value. For example, one object with flag X and another with flag Y give X |
            // Y.
            return eVaz.mVap.NVCd<FI6j, Quaratia.Platform.Controls.Capabilities>(flattened, default(Quaratia.Platform.Controls.Capabilities), (current, obj) => current | obj.Capabilities);
        }

        public static zO8b MakeStyle(this IEnumerable<FI6j> objects, object label, IEnumerable<PName> excludeProperties = null)
        {
            // The input is copied into a List because it is tested for emptiness, read for its
            // first item and then looped over.
            objects = eVaz.mVap.lVD1<FI6j>(objects);
            if (eVaz.mVap.IsEmpty(objects))
                return zO8b.UOzq;
            // The label is cast to string, so a non-string label throws. The first object's FORD()
            // value seeds the style. Capabilities start at None and are left for the zLRp calls to
            // fill in.
            zO8b style = new zO8b(eVaz.mVap.First<FI6j>(objects).FORD(), (string)label, false)
            {
                Capabilities = Quaratia.Platform.Controls.Capabilities.None
            };
            // The objects are applied in sequence order, with excludeProperties passed through
            // unchanged to each call.
            foreach (FI6j obj in objects)
                obj.zLRp(style, false, excludeProperties);
            return style;
        }

        public static zO8b GetNormalOrInstanceStyle(
          this IEnumerable<FI6j> objects,
          object type,
          IxStyleState state = IxStyleState.Normal)
        {
            objects = eVaz.mVap.lVD1<FI6j>(objects);
            // Each object's style for the given state goes through DVkI, and the resulting styles
            // are combined by NO5m together with the type argument.
            zO8b style = VOPp.oOP2.NO5m<zO8b>(eVaz.mVap.DVkI<zO8b>(eVaz.mVap.Select<FI6j, zO8b>(objects, obj => obj.GetStyleForState(state, false))), type);
            style.hORm(eVaz.mVap.First<FI6j>(objects).FORD());
            // Capabilities is recomputed with the flattening overload above, so objects inside
            // layers also contribute.
            style.Capabilities = Capabilities(objects);
            return style;
        }

        public static bool StyleStateOverridesNormal(this IEnumerable<FI6j> objects, IxStyleState state)
        {
            objects = eVaz.mVap.lVD1<FI6j>(objects);
            // A single object has nothing to compare against, so it is reported as not overriding.
            if (eVaz.mVap.Count(objects) == 1)
            {
                return false;
            }

            // The first object's properties are the baseline, and each later object is checked
            // against it with that object's own Capabilities.
            fAUl.tAUK normalProperties = eVaz.mVap.First<FI6j>(objects).wI8D().lAcN();
            foreach (FI6j obj in eVaz.mVap.qVCM<FI6j>(objects, 1))
            {
                fAUl.tAUK stateProperties = obj.wI8D().lAcN();
                // Returns true as soon as any one comparison reports an override. The remaining
                // objects are not checked.
                if (normalProperties.JAUa(stateProperties, state, obj.Capabilities))
                    return true;
            }
            return false;
        }

        public static IEnumerable<FI6j> Visible(
          this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.GI4U());
        }

        public static IEnumerable<FI6j> Placed(
          this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.nI4b());
        }

        public static IEnumerable<FI6j> PlacedInStyle(
          this IEnumerable<FI6j> objects)
        {
            // The result of wI8D().Placed goes through nI9b.oI9j.Ignore, not through the object's
            // own nI4b() check that Placed uses.
            return eVaz.mVap.CVkx<FI6j>(objects, obj => nI9b.oI9j.Ignore(obj.wI8D().Placed));
        }

        public static IEnumerable<FI6j> Selected(
          this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.FI8O());
        }

        public static IEnumerable<FI6j> Hovered(
          this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.CI8M());
        }

        public static IEnumerable<FI6j> Highlighted(
          this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.kI8L());
        }

        public static global::Geometry.Rect OutlineBounds(this IEnumerable<FI6j> objects)
        {
            // An empty input returns pA5n.Default, while VisualBounds and ContentBounds return
            // pA5n.Empty. Callers relying on the empty value must keep these apart.
            if (!eVaz.mVap.IsEmpty(objects))
                return eAZd.PAZt.VAZ7(eVaz.mVap.mVkR<FI6j, NA5v.GA5f>(objects, obj => obj.tIPV(), false));
            return global::Geometry.Rect.Default;
        }

        /// <summary>
        /// Every flag defaults to true, so a call with no arguments includes shadow, border,
        /// footnote, hidden and fixed parts in each object's UIPc rectangle.
        /// </summary>
        public static global::Geometry.Rect VisualBounds(this IEnumerable<FI6j> objects, bool shadow = true, bool border = true, bool footnote = true, bool hidden = true, bool @fixed = true)
        {
            if (!eVaz.mVap.IsEmpty(objects))
                return eAZd.PAZt.BAZD(eVaz.mVap.Select<FI6j, global::Geometry.Rect>(objects, obj => obj.UIPc(shadow, border, footnote, hidden, @fixed)), true);
            return global::Geometry.Rect.Empty;
        }

        /// <summary>
        /// Gives the same result as VisualBounds(false, false, false, false, fixed). Only the fixed
        /// flag is passed through, and it defaults to false here.
        /// </summary>
        public static global::Geometry.Rect ContentBounds(this IEnumerable<FI6j> objects, bool @fixed = false)
        {
            if (!eVaz.mVap.IsEmpty(objects))
                return eAZd.PAZt.BAZD(eVaz.mVap.Select<FI6j, global::Geometry.Rect>(objects, obj => obj.UIPc(false, false, false, false, @fixed)), true);
            return global::Geometry.Rect.Empty;
        }

        public static NA5v.GA5f BoundingBox(
          this IEnumerable<FI6j> objects)
        {
            // Only visible objects count, and they are copied into a List because they are counted
            // and enumerated again.
            objects = eVaz.mVap.lVD1<FI6j>(Visible(objects));
            if (eVaz.mVap.IsEmpty(objects))
                return (NA5v.GA5f)global::Geometry.Rect.Default;
            // A single object returns its SizingRect directly, without going through VAZ7.
            if (eVaz.mVap.Count(objects) == 1)
                return eVaz.mVap.First<FI6j>(objects).SizingRect;
            return (NA5v.GA5f)eAZd.PAZt.VAZ7(eVaz.mVap.Select<FI6j, NA5v.GA5f>(objects, obj => obj.SizingRect));
        }

        public static NA5v.GA5f WidgetRect(
          this IEnumerable<FI6j> objects)
        {
            // Same shape as BoundingBox, except that it reads SizingRectInEditorDiagram.
            objects = eVaz.mVap.lVD1<FI6j>(Visible(objects));
            if (eVaz.mVap.IsEmpty(objects))
                return (NA5v.GA5f)global::Geometry.Rect.Default;
            if (eVaz.mVap.Count(objects) == 1)
                return eVaz.mVap.First<FI6j>(objects).SizingRectInEditorDiagram;
            return (NA5v.GA5f)eAZd.PAZt.VAZ7(eVaz.mVap.Select<FI6j, NA5v.GA5f>(objects, obj => obj.SizingRectInEditorDiagram));
        }

        public static IEnumerable<FI6j> OnRegion(
          this IEnumerable<FI6j> objects,
          global::Geometry.Rect rect,
          bool active,
          object layer)
        {
            // When not active, objects are first projected onto the given layer (a null layer is
            // allowed), and rect.WA52 is tested against each projected object's OI4D(). When
            // active, each unprojected object tests the rect itself through zIPM.
            if (!active)
                return eVaz.mVap.CVkx<FI6j>(ProjectToLayer(objects, (Layer)layer, false), obj => rect.WA52(obj.OI4D()));
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.zIPM(rect));
        }

        public static IEnumerable<FI6j> ModalPopupContaining(this IEnumerable<FI6j> objects, global::Geometry.Rect rect, object ctx)
        {
            // ctx must be a cyNs.RenderContext, otherwise the cast throws.
            cyNs.RenderContext context = (cyNs.RenderContext)ctx;
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.QIPL(rect, context));
        }

        public static PVPe<FI6j> ObjectsIntersecting(
          this IEnumerable<FI6j> objects,
          PVPe<global::Geometry.Rect> rects,
          IEnumerable<IEditContainer> activeContainers = null,
          IEditContainer rootContainer = null)
        {
            // The filter instance holds the rects and containers, so its MatchesVisible method can
            // be passed to PopulateIntersecting as a delegate.
            var filter = new IntersectionFilter();
            filter.rects = rects;
            filter.activeContainers = activeContainers;
            // rects is replaced by the result of hVCN applied to it before any matching happens.
            filter.rects = eVaz.mVap.hVCN<global::Geometry.Rect>(filter.rects);
            var results = new PVPe<FI6j>();
            // WV67 on activeContainers decides which predicate is used: MatchesVisible when it
            // holds, icv otherwise.
            if (eVaz.mVap.WV67(filter.activeContainers))
                PopulateIntersecting(results, objects, filter.MatchesVisible, filter.activeContainers, rootContainer);
            else
                PopulateIntersecting(results, objects, filter.icv, filter.activeContainers, rootContainer);
            return results;
        }

        public static void PopulateIntersecting(ICollection<FI6j> results, IEnumerable<FI6j> objects, gVah<FI6j, bool> filter, IEnumerable<IEditContainer> activeContainers = null, IEditContainer rootContainer = null)
        {
            // At most one active container is captured at each recursion level. Once it is set,
            // the check below is skipped for the remaining objects.
            IEditContainer activeContainer = null;
            foreach (FI6j obj in FlattenLayers(objects, true))
            {
                if (activeContainer == null && eVaz.mVap.jV7v<IEditContainer>(activeContainers))
                {
                    // The container must be in activeContainers and must not be a Layer. A
                    // matching object is left out of the filter test here and added after the
                    // loop.
                    if (obj is IEditContainer container && eVaz.mVap.IVRU<IEditContainer>(activeContainers, container) && !(obj is Layer))
                    {
                        activeContainer = container;
                        continue;
                    }
                }

                if (filter(obj))
                    results.Add(obj);
            }
            // The captured container is added whether or not it passes the filter. Its contents
            // are then searched one level deeper.
            if (activeContainer != null)
            {
                if (activeContainer is FI6j containerObject)
                    results.Add(containerObject);
                // Recursion stops at rootContainer, or at a level where no active container is
                // found. Results from every level go into the same collection.
                if (activeContainer != rootContainer)
                    PopulateIntersecting(results, ProjectToLayer(activeContainer.DiagramObjects, null, false), filter, activeContainers, rootContainer);
            }
        }

        public static FI6j GetAt(
          this IEnumerable<FI6j> objects,
          global::Quaratia.Geometry.Vector2D point,
          IEditContainer container = null)
        {
            return GetAtIncludingHidden(Visible(objects), point, container);
        }

        public static FI6j GetAtIncludingHidden(
          this IEnumerable<FI6j> objects,
          global::Quaratia.Geometry.Vector2D point,
          IEditContainer container = null)
        {
            // Objects are tested with cLRQ in InHitTestOrder order, so that order decides which of
            // several overlapping objects is returned.
            return eVaz.mVap.vV7G<FI6j>(InHitTestOrder(objects, container), obj => obj.cLRQ(point, false));
        }

        public static FI6j OutsideMouseDownWithSameParent(this IEnumerable<FI6j> objects, global::Quaratia.Geometry.Vector2D point, object current)
        {
            // current is cast to FI6j. Candidates exclude current itself and must share its OI4z()
            // value as well as contain the point.
            FI6j currentObject = (FI6j)current;
            return eVaz.mVap.vV7G<FI6j>(
                eVaz.mVap.qVCM<FI6j>(eVaz.mVap.OVCs<FI6j>(InHitTestOrder(objects, null), obj => obj != currentObject), 1),
                obj => obj.OI4z() == currentObject.OI4z() && obj.cLRQ(point, false));
        }

        public static IEnumerable<FI6j> InHitTestOrder(
          this IEnumerable<FI6j> objects,
          IEditContainer container = null)
        {
            // JVRQ is the same call ProjectToLayer uses when reversed is true. The result is
            // copied to a List so entries can be removed.
            List<FI6j> ordered = eVaz.mVap.lVD1<FI6j>(eVaz.mVap.JVRQ<FI6j>(objects));
            if (container != null)
            {
                // The container's own layer chain is removed: a Layer container starts with
                // itself, any other container starts with its yI8y(). Each step then walks up
                // through yI8y(). List.Remove drops only the first occurrence of each.
                Layer layer = container as Layer;
                if (layer is null)
                    layer = (container as FI6j)?.yI8y();
                while (layer != null)
                {
                    ordered.Remove(layer);
                    layer = layer.yI8y();
                }
            }

            // The set ensures each object is yielded at most once, even if it appears twice in the
            // input.
            var remaining = new HashSet<FI6j>(ordered);
            foreach (FI6j obj in ordered)
            {
                // An object's JI8N() layers are yielded before the object itself, but only if they
                // were in the input and not yet yielded. For example, the input [A, B, L] with A
                // inside L yields L, A, B.
                foreach (Layer parent in eVaz.mVap.JVRQ<Layer>(obj.JI8N()))
                {
                    if (remaining.Remove(parent))
                        yield return parent;
                }
                if (remaining.Remove(obj))
                    yield return obj;
            }
        }

        public static IEnumerable<FI6j> IntersectFrom(this IEnumerable<FI6j> objects, IEnumerable<FI6j> others)
        {
            // The set is built from objects but others is enumerated, so results follow the order
            // of others. IntersectObjects keeps the order of objects instead.
            var set = new vyxV.tyxc(objects);
            return WhereIn(others, set);
        }

        public static IEnumerable<FI6j> IntersectObjects(this IEnumerable<FI6j> objects, IEnumerable<FI6j> others)
        {
            return WhereIn(objects, ToObjectSet(others));
        }

        public static IEnumerable<FI6j> WhereIn(this IEnumerable<FI6j> source, object set)
        {
            // set must be a vyxV.tyxc, otherwise the cast throws. Membership is checked with Yyxq.
            var objectSet = (vyxV.tyxc)set;
            foreach (FI6j obj in source)
            {
                if (objectSet.Yyxq(obj))
                    yield return obj;
            }
        }

        public static IEnumerable<T> ExceptObjects<T>(this IEnumerable<T> objects, IEnumerable<FI6j> others) where T : FI6j
        {
            return WhereNotIn<T>(objects, ToObjectSet(others));
        }

        public static IEnumerable<T> WhereNotIn<T>(this IEnumerable<T> source, object set) where T : FI6j
        {
            var objectSet = (vyxV.tyxc)set;
            foreach (T obj in source)
            {
                if (!objectSet.Yyxq(obj))
                    yield return obj;
            }
        }

        public static IEnumerable<T> ExceptIn<T>(this IEnumerable<T> source, PVPe<FI6j> others) where T : FI6j
        {
            foreach (T obj in source)
            {
                // Tests membership with PVPe.Contains directly, without building a tyxc set.
                if (!others.Contains(obj))
                    yield return obj;
            }
        }

        public static IEnumerable<FI6j> NotBackground(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => !obj.IsBackground);
        }

        public static IEnumerable<FI6j> Unlocked(this IEnumerable<FI6j> objects, bool backgroundOverridesLayer = true)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => !obj.Locked(backgroundOverridesLayer, false));
        }

        public static IEnumerable<FI6j> Locked(
          this IEnumerable<FI6j> objects,
          bool backgroundOverridesLayer = true)
        {
            // Unlike Unlocked, the matches are gathered into a new tyxc object set. That set can
            // be passed straight to WhereIn or WhereNotIn without ToObjectSet building another
            // one.
            return new vyxV.tyxc(eVaz.mVap.CVkx<FI6j>(objects, obj => obj.Locked(backgroundOverridesLayer, false)));
        }

        public static bool AllLocked(this IEnumerable<FI6j> objects, bool backgroundOverridesLayer = true)
        {
            return eVaz.mVap.All<FI6j>(objects, obj => obj.Locked(backgroundOverridesLayer, false));
        }

        public static bool AllUnlocked(this IEnumerable<FI6j> objects, bool backgroundOverridesLayer = true)
        {
            return eVaz.mVap.All<FI6j>(objects, obj => !obj.Locked(backgroundOverridesLayer, false));
        }

        public static IEnumerable<FI6j> SelectionFilter(
          this IEnumerable<FI6j> objects,
          ICollection<string> types)
        {
            // A null types collection disables filtering and returns the input sequence itself.
            // Otherwise ActualTypeName must be contained in types, using that collection's own
            // Contains.
            if (types != null)
                return eVaz.mVap.CVkx<FI6j>(objects, obj => types.Contains(obj.ActualTypeName));
            else
                return objects;
        }

        public static IEnumerable<T> SelectionFilter<T>(
          this IEnumerable<FI6j> objects,
          ICollection<string> types) where T : FI6j => eVaz.mVap.qVkl<T>(SelectionFilter(objects, types));

        public static IEnumerable<FI6j> SelectionTypeFilter<T>(this IEnumerable<FI6j> objects) where T : FI6j => eVaz.mVap.NVkO<FI6j>(objects, typeof(T));

        public static IEnumerable<FI6j> NotContained(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => !obj.IsContained);
        }

        public static IEnumerable<FI6j> Contained(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.CVkx<FI6j>(objects, obj => obj.IsContained);
        }

        private static void AddFlattened(IEnumerable<FI6j> objects, PVPe<FI6j> results, bool includeLayers = true)
        {
            foreach (FI6j obj in objects)
            {
                // Only Layers are expanded, depth first, with the layer placed before its contents
                // when includeLayers is set. Other containers are added as single objects.
                if (obj is Layer layer)
                {
                    if (includeLayers)
                        results.Add(obj);
                    AddFlattened(layer.DiagramObjects, results, includeLayers);
                }
                else
                    results.Add(obj);
            }
        }

        public static IEnumerable<FI6j> FlattenContainers(this IEnumerable<FI6j> objects, bool includeContainers = true, Predicate<FI6j> filter = null)
        {
            var results = new PVPe<FI6j>();
            // The filter is applied at every level before expansion, so a container that fails it
            // drops its whole subtree.
            foreach (FI6j obj in eVaz.mVap.CVkx<FI6j>(objects, o => filter == null || filter(o)))
            {
                if (obj is IEditContainer container)
                {
                    if (includeContainers)
                        results.Add(obj);
                    // The recursive result for the container's DiagramObjects is added to the same
                    // results, after the container itself when includeContainers is set.
                    results.Add(FlattenContainers(container.DiagramObjects, includeContainers, filter));
                }
                else
                    results.Add(obj);
            }
            return results;
        }

        public static IEnumerable<FI6j> FlattenLayers(this IEnumerable<FI6j> objects, bool includeLayers = true)
        {
            var results = new PVPe<FI6j>();
            AddFlattened(objects, results, includeLayers);
            return results;
        }

        public static IEnumerable<FI6j> NotInLayers(this IEnumerable<FI6j> objects)
        {
            return ProjectToLayer(objects, null, false);
        }

        public static IEnumerable<FI6j> ProjectToLayer(this IEnumerable<FI6j> objects, Layer layer = null, bool reversed = false)
        {
            // Each object is mapped through iIPm(layer, false), and the mapped sequence then goes
            // through VVCV.
            IEnumerable<FI6j> projected = eVaz.mVap.VVCV<FI6j>(eVaz.mVap.Select<FI6j, FI6j>(objects, obj => obj.iIPm(layer, false)));
            if (!reversed)
                return projected;
            return eVaz.mVap.JVRQ<FI6j>(projected);
        }

        public static Layer CommonLayer(this IEnumerable<FI6j> objects)
        {
            objects = eVaz.mVap.lVD1<FI6j>(objects);
            // The seed is the first object's layer. Each object, including the first, is then
            // merged into it with QyRH. A null value at any point returns null without reading
            // further.
            Layer layer = eVaz.mVap.First<FI6j>(objects).yI8y();
            foreach (FI6j obj in objects)
            {
                if (layer == null)
                    return null;
                layer = layer.QyRH(obj);
            }
            return layer;
        }

        public static bool SpansMultipleLayers(this IEnumerable<FI6j> objects)
        {
            // Counts layer groups through EV6Z with 2 as its second argument. HasMultipleLayers
            // runs the same comparison with a full Count.
            return eVaz.mVap.EV6Z(GroupByLayer(objects), 2) > 1;
        }

        public static bool SpansMultipleDiagrams(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.EV6Z(GroupByDiagram(objects), 2) > 1;
        }

        public static SIDp.xID2 CommonDiagram(this IEnumerable<FI6j> objects)
        {
            objects = eVaz.mVap.lVD1<FI6j>(objects);
            // Same fold as CommonLayer, using OI4z() as the seed and DIDz to merge each object.
            SIDp.xID2 diagram = eVaz.mVap.First<FI6j>(objects).OI4z();
            foreach (FI6j obj in objects)
            {
                if (diagram == null)
                    return null;
                diagram = diagram.DIDz(obj);
            }
            return diagram;
        }

        public static IEnumerable<global::Geometry.Rect> LayerOutlineRects(this IEnumerable<FI6j> objects)
        {
            var visited = new HashSet<Layer>();
            foreach (FI6j obj in objects)
            {
                // The walk over JI8N() stops at the first layer already seen, so a layer shared by
                // several objects produces its rectangles only once.
                foreach (Layer layer in obj.JI8N())
                {
                    if (!visited.Add(layer))
                        break;
                    global::Geometry.Rect bounds = layer.BoundingRect;
                    // The layer's BoundingRect is traced as a ShapePath rectangle. Its first four
                    // segments must exist, otherwise the indexing below throws.
                    var box = new AAfl.ShapePath(new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox);
                    box.AddRectangle((NA5v.GA5f)bounds);
                    List<AAfl.ShapePath.LineSegment> edges = eVaz.mVap.lVD1<AAfl.ShapePath.LineSegment>(eVaz.mVap.qVkl<AAfl.ShapePath.LineSegment>(box.tAvu()));
                    // Four rectangles are yielded per layer: one of bounds.Width by 10 and one of
                    // bounds.Width by 1, plus two of 1 by bounds.Height.
                    yield return new global::Geometry.Rect(edges[0].Start, bounds.Width, 10d);
                    yield return new global::Geometry.Rect(edges[1].Start, 1d, bounds.Height);
                    yield return new global::Geometry.Rect(edges[2].End, bounds.Width, 1d);
                    yield return new global::Geometry.Rect(edges[3].End, 1d, bounds.Height);
                }
            }
        }

        public static IEnumerable<global::Geometry.Rect> ParentLayerOutlineRects(this IEnumerable<FI6j> objects, IEnumerable<FI6j> others)
        {
            var layers = new HashSet<Layer>();
            // Layers are collected only from others, stopping an object's JI8N() walk at the first
            // layer already in the set. Unlike LayerOutlineRects, the rectangles are built eagerly
            // into a list.
            foreach (FI6j obj in others)
            {
                foreach (Layer layer in obj.JI8N())
                {
                    if (!layers.Add(layer))
                        break;
                }
            }

            var rects = new List<global::Geometry.Rect>();
            // The set is passed through JVRQ before its rectangles are built, so the output
            // follows that reordering of the HashSet's enumeration order.
            foreach (Layer layer in eVaz.mVap.JVRQ<Layer>(layers))
            {
                global::Geometry.Rect bounds = layer.BoundingRect;
                var box = new AAfl.ShapePath(new BAW8.BoundingBox(1d), Quaratia.Platform.BoxModel.BorderBox);
                box.AddRectangle((NA5v.GA5f)bounds);
                List<AAfl.ShapePath.LineSegment> edges = eVaz.mVap.lVD1<AAfl.ShapePath.LineSegment>(eVaz.mVap.qVkl<AAfl.ShapePath.LineSegment>(box.tAvu()));
                rects.Add(new global::Geometry.Rect(edges[0].Start, bounds.Width, 10d));
                rects.Add(new global::Geometry.Rect(edges[1].Start, 1d, bounds.Height));
                rects.Add(new global::Geometry.Rect(edges[2].End, bounds.Width, 1d));
                rects.Add(new global::Geometry.Rect(edges[3].End, 1d, bounds.Height));
            }
            return rects;
        }

        public static IEnumerable<sVPy.lVPc<SIDp.xID2, FI6j>> GroupByDiagram(this IEnumerable<FI6j> objects)
        {
            // Groups objects by their OI4z() value. SpansMultipleDiagrams and SortedByDiagram use
            // the same key.
            return eVaz.mVap.RV7y<FI6j, SIDp.xID2>(objects, obj => obj.OI4z());
        }

        public static IEnumerable<sVPy.lVPc<Layer, FI6j>> GroupByLayer(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.RV7y<FI6j, Layer>(objects, obj => obj.yI8y());
        }

        public static bool HasMultipleLayers(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.Count(GroupByLayer(objects)) > 1;
        }

        public static IEnumerable<SIDp.xID2> Diagrams(this IEnumerable<FI6j> objects)
        {
            return eVaz.mVap.VVCV<SIDp.xID2>(eVaz.mVap.DVkI<SIDp.xID2>(eVaz.mVap.Select<FI6j, SIDp.xID2>(objects, obj => obj.OI4z())));
        }

        public static PVPe<Connector> Connectors(this IEnumerable<FI6j> objects)
        {
            // Connectors are gathered from the full DiagramObjects of every diagram the objects
            // belong to, not just from the objects passed in. hVCN then turns them into the
            // returned PVPe.
            return eVaz.mVap.hVCN<Connector>(eVaz.mVap.mVkR<SIDp.xID2, Connector>(Diagrams(objects), diagram => eVaz.mVap.qVk1<Connector>(diagram.DiagramObjects), false));
        }

        public static SIDp.xID2 FirstDiagram(this IEnumerable<FI6j> objects)
        {
            // An empty sequence gives null from WV7Y, so null is returned instead of calling
            // OI4z().
            FI6j first = eVaz.mVap.WV7Y<FI6j>(objects);
            if (first is null)
                return null;
            return first.OI4z();
        }

        public static IEnumerable<ReferenceDiagramObject> MasterInstances(this IEnumerable<FI6j> objects)
        {
            // A flat walk (recurse false) that enters panels, masters and repeaters but not
            // layers. The result is then narrowed to ReferenceDiagramObject.
            return eVaz.mVap.qVk1<ReferenceDiagramObject>(Descendants(objects, false, true, true, true, false, false, null));
        }

        public static IEnumerable<FI6j> Descendants(this IEnumerable<FI6j> objects, bool recurse, bool recursePanels, bool recurseMasters, bool recurseRepeaters, bool recurseLayers, bool recurseVisStates = false, List<oyUQ.gyUo> seenMasterInstances = null)
        {
            // The list is shared by every nested call in one traversal, and a caller may pass its
            // own list to share it across traversals. It fills up only while the sequence is being
            // enumerated.
            if (seenMasterInstances == null)
                seenMasterInstances = new List<oyUQ.gyUo>();

            foreach (FI6j obj in objects)
            {
                // With recurse set, each object is followed by its container descendants from
                // SelfAndDescendants. Otherwise only the object itself is yielded.
                if (recurse)
                {
                    foreach (FI6j item in SelfAndDescendants(obj))
                        yield return item;
                }
                else
                    yield return obj;

                if (recurseVisStates | recursePanels)
                {
                    // Panels are checked for a null PanelDiagrams list, a null diagram and null
                    // DiagramObjects before descending. These exceptions are raised during
                    // enumeration, after earlier items have already been yielded.
                    if (obj is DynamicPanel panel)
                    {
                        if (panel.PanelDiagrams == null)
                            throw new Exception(lLQ0.ELQe.ULf1(302764));
                        if (eVaz.mVap.AV7e<SyMy.ByMI>(panel.PanelDiagrams, diagram => diagram == null))
                            throw new Exception(lLQ0.ELQe.ULf1(302810));
                        if (eVaz.mVap.AV7e<SyMy.ByMI>(panel.PanelDiagrams, diagram => diagram.DiagramObjects == null))
                            throw new Exception(lLQ0.ELQe.ULf1(302858));

                        // Visual-state mode enters only CurrentPanelDiagram and turns
                        // recursePanels off below it. Otherwise every panel diagram is entered
                        // with recursePanels on and recurseVisStates off.
                        if (recurseVisStates)
                        {
                            foreach (FI6j item in Descendants(panel.CurrentPanelDiagram.DiagramObjects, recurse, false, recurseMasters, recurseRepeaters, recurseLayers, true, seenMasterInstances))
                                yield return item;
                        }
                        else
                        {
                            foreach (FI6j item in eVaz.mVap.mVkR<SyMy.ByMI, FI6j>(panel.PanelDiagrams, diagram => Descendants(diagram.DiagramObjects, recurse, true, recurseMasters, recurseRepeaters, recurseLayers, false, seenMasterInstances), false))
                                yield return item;
                        }
                        // A panel is not checked afterwards as a master instance, repeater or
                        // layer.
                        continue;
                    }
                }

                if (recurseMasters && obj is ReferenceDiagramObject instance)
                {
                    // The instance itself has already been yielded above. Only its referred page's
                    // contents are skipped when BadMaster is set or the page has been expanded
                    // before.
                    if (instance.BadMaster)
                        continue;
                    if (eVaz.mVap.AV7e<oyUQ.gyUo>(seenMasterInstances, page => ReferenceEquals(page, instance.ReferredPage)))
                        continue;
                    if (instance.ReferredPage == null)
                        throw new Exception(lLQ0.ELQe.ULf1(300934));
                    if (instance.ReferredPage.Diagram == null)
                        throw new Exception(lLQ0.ELQe.ULf1(300964) + instance.ReferredPage.ByAY);
                    if (instance.ReferredPage.Diagram.DiagramObjects == null)
                        throw new Exception(lLQ0.ELQe.ULf1(302918));

                    foreach (FI6j item in Descendants(instance.ReferredPage.Diagram.DiagramObjects, recurse, recursePanels, true, recurseRepeaters, recurseLayers, recurseVisStates, seenMasterInstances))
                        yield return item;
                    // The page is recorded only after its contents have been yielded, so a later
                    // instance of the same page in the traversal is skipped.
                    seenMasterInstances.Add(instance.ReferredPage);
                    continue;
                }

                // Inner repeaters are not expanded. For other repeaters, the contents of
                // BaseDiagram are walked with the same flags.
                if (recurseRepeaters && obj is Repeater repeater && !repeater.IsInnerRepeater)
                {
                    if (repeater.BaseDiagram == null)
                        throw new Exception(lLQ0.ELQe.ULf1(300884));
                    if (repeater.BaseDiagram.DiagramObjects == null)
                        throw new Exception(lLQ0.ELQe.ULf1(302980));

                    foreach (FI6j item in Descendants(repeater.BaseDiagram.DiagramObjects, recurse, recursePanels, recurseMasters, true, recurseLayers, recurseVisStates, seenMasterInstances))
                        yield return item;
                }

                if (recurseLayers && obj is Layer layer)
                {
                    foreach (FI6j item in Descendants(layer.DiagramObjects, recurse, recursePanels, recurseMasters, recurseRepeaters, true, recurseVisStates, seenMasterInstances))
                        yield return item;
                }
            }
        }

        public static IEnumerable<FI6j> DescendantsOf(this object obj, bool recurse, bool recursePanels, bool recurseMasters, bool recurseRepeaters, List<oyUQ.gyUo> seenMasterInstances = null)
        {
            // Wraps the single object with yVDZ and walks it with layers and visual states turned
            // off.
            return Descendants(eVaz.mVap.yVDZ<FI6j>((FI6j)obj), recurse, recursePanels, recurseMasters, recurseRepeaters, false, false, seenMasterInstances);
        }

        public static IEnumerable<FI6j> WithDescendants(this IEnumerable<FI6j> objects)
        {
            // WithDescendants and SelfAndDescendants call each other, which gives a pre-order
            // walk. For example, a container G holding A and B gives G, A, B.
            return eVaz.mVap.mVkR<FI6j, FI6j>(objects, SelfAndDescendants, false);
        }

        public static IEnumerable<FI6j> SelfAndDescendants(this object obj)
        {
            FI6j item = (FI6j)obj;
            yield return item;
            // Only IDiagramObjectContainer contents are entered here. FlattenContainers uses
            // IEditContainer instead.
            if (item is IDiagramObjectContainer container)
            {
                foreach (FI6j descendant in WithDescendants(container.DiagramObjects))
                    yield return descendant;
            }
        }

        public static vyxV.tyxc ToObjectSet(this IEnumerable<FI6j> objects)
        {
            // A tyxc input is returned as the same instance, not copied, so the caller shares it.
            return objects as vyxV.tyxc ?? new vyxV.tyxc(objects);
        }

        public static Dictionary<SIDp.xID2, List<FI6j>> SortedByDiagram(this IEnumerable<FI6j> objects, object diagram)
        {
            Dictionary<SIDp.xID2, List<FI6j>> sorted_by_diagram = new Dictionary<SIDp.xID2, List<FI6j>>();
            // Walks the given diagram's objects without recurse, entering panels and repeaters,
            // and keeps those also in objects. Lists therefore follow that walk's order, and only
            // diagrams with at least one match get a key.
            foreach (FI6j obj in IntersectObjects(Descendants(((SIDp.xID2)diagram).DiagramObjects, false, true, false, true, false, false, null), objects))
            {
                SIDp.xID2 key = obj.OI4z();
                if (!sorted_by_diagram.ContainsKey(key))
                    sorted_by_diagram[key] = new List<FI6j>();
                sorted_by_diagram[key].Add(obj);
            }
            return sorted_by_diagram;
        }

        private sealed partial class IntersectionFilter
        {
            /// <summary>
            /// Set by ObjectsIntersecting, then replaced by the result of hVCN before any matching.
            /// </summary>
            public PVPe<global::Geometry.Rect> rects;
            /// <summary>
            /// Stored by ObjectsIntersecting, which decides with WV67 on this value whether
            /// MatchesVisible is used.
            /// </summary>
            public IEnumerable<IEditContainer> activeContainers;

            internal bool MatchesVisible(FI6j obj)
            {
                // Invisible objects never match. A visible object is checked against rects with
                // its own mIPq method.
                if (obj.GI4U())
                    return eVaz.mVap.AV7e<global::Geometry.Rect>(rects, obj.mIPq);
                return false;
            }
        }
    }
}
