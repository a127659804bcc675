/*
 * Extension methods that filter, measure, hit-test, order and flatten sequences of diagram
 * objects. Many filters pass a per-object predicate to Seq helpers. Geometry methods combine
 * per-object rectangles through RectMath. Hit testing expands layers and, through CollectHits
 * recursion, descends into one matching active container per level. Flattened is the main tree
 * walk: it yields each object, or the object and its descendants, and then, depending on flags,
 * the contents of dynamic panels, referenced master pages, repeaters and layers. One
 * seenMasterInstances list is shared across that recursion, so a master page expanded earlier in
 * the walk is skipped later.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Rect = global::gxqi.Qxqy;
using Seq = global::Wgh.zgc;
using PanelDiagram = global::yYd.cYx;
using PageObject = global::Quaratia.DocumentModel.Objects.DiagramObject;

namespace CRj
{
	public static partial class LogicExtensions
	{
		/// <summary>
		/// The receiver is typed object but must be an IEnumerable of diagram objects, or the cast
		/// throws InvalidCastException.
		/// </summary>
		public static DynamicWrapper DynWrap(this object a)
		{
			return new DynamicWrapper((IEnumerable<PageObject>)a);
		}

		public static IEnumerable<PageObject> WhereCanSet(this IEnumerable<PageObject> objects, PName pname)
		{
			// Each object is tested with its own capabilities: PropertyAccess.CanSet is asked
			// whether pname can be set, and its third argument is passed as null.
			return Seq.bTuF(objects, obj => PropertyAccess.CanSet(obj.Capabilities, pname, null));
		}

		public static Quaratia.Platform.Controls.Capabilities Capabilities(this IEnumerable<PageObject> objects)
		{
			// Starts from zero and ORs in each object's capability flags. Layers are expanded
			// first with includeLayers true, so both a layer and its nested objects contribute.
			// For example, flags 0b01 on a layer and 0b10 on an object inside it give 0b11.
			return Seq.OT4v<PageObject, Quaratia.Platform.Controls.Capabilities>(ExpandLayers(objects, true), (Quaratia.Platform.Controls.Capabilities)0L, (current, obj) => current | obj.Capabilities);
		}

		public static ObjectStyle CombinedStyle(this IEnumerable<PageObject> objects, object name, IEnumerable<PName> properties = null)
		{
			// Seq.ITqD produces a List, so the input is enumerated once before the emptiness
			// check, First and the loop.
			objects = Seq.ITqD(objects);
			if (Seq.IsEmpty(objects))
			{
				return ObjectStyle.Empty;
			}
			// The target is seeded with the first object's base style and the given name, and its
			// capabilities are cleared. Each object then merges its own style into this shared
			// target.
			ObjectStyle target = new ObjectStyle(Seq.First(objects).BaseStyle(), (string)name, false)
			{
				Capabilities = Quaratia.Platform.Controls.Capabilities.None
			};
			foreach (PageObject obj in objects)
			{
				obj.CombineStyle(target, false, properties);
			}
			return target;
		}

		/// <summary>
		/// Needs at least one object, because the base style of the merged result is taken from the
		/// first object.
		/// </summary>
		public static ObjectStyle StyleForState(this IEnumerable<PageObject> objects, object name, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state = Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal)
		{
			objects = Seq.ITqD(objects);
			// Each object's style for the requested state is collected and merged under name. Only
			// after merging are the first object's base style and the OR of all capabilities set
			// on the result.
			ObjectStyle style = StyleMerger.Merge<ObjectStyle>(Seq.vTqL<ObjectStyle>(Seq.Select<PageObject, ObjectStyle>(objects, obj => obj.GetStyleForState(state, false))), name);
			style.SetBase(Seq.First(objects).BaseStyle());
			style.Capabilities = Capabilities(objects);
			return style;
		}

		public static bool StylesDiffer(this IEnumerable<PageObject> objects, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
		{
			objects = Seq.ITqD(objects);
			// A single object cannot differ from itself. The input is expected to be non-empty,
			// because the first object's persisted values are read next.
			if (Seq.Count(objects) == 1)
			{
				return false;
			}
			StyleValues first = Seq.First(objects).PersistedState().StyleValues();
			// Every object returned by Seq.fTqz(objects, 1) is compared with the first, using that
			// object's own capabilities. The method returns true as soon as AnyF reports a
			// difference for the state.
			foreach (PageObject obj in Seq.fTqz(objects, 1))
			{
				StyleValues other = obj.PersistedState().StyleValues();
				if (first.AnyF(other, state, obj.Capabilities))
				{
					return true;
				}
			}
			return false;
		}

		public static IEnumerable<PageObject> Included(this IEnumerable<PageObject> objects)
		{
			return Seq.bTuF(objects, obj => obj.IsIncluded());
		}

		public static IEnumerable<PageObject> Placed(this IEnumerable<PageObject> objects)
		{
			return Seq.bTuF(objects, obj => obj.IsPlaced());
		}

		public static IEnumerable<PageObject> WherePlacementIgnored(this IEnumerable<PageObject> objects)
		{
			// Reads the persisted placement value through Placement.Ignore rather than calling
			// IsPlaced.
			return Seq.bTuF(objects, obj => Placement.Ignore(obj.PersistedState().Placed));
		}

		public static Rect CombinedSizingRect(this IEnumerable<PageObject> objects)
		{
			if (!Seq.IsEmpty(objects))
			{
				// A single object can supply several sizing rects; all of them from all objects
				// are bounded together. Empty input returns Rect.rWyH instead.
				return RectMath.Bounds(Seq.ATqM<PageObject, SizingBox>(objects, obj => obj.SizingRects(), false));
			}
			return Rect.rWyH;
		}

		public static Rect VisualBounds(this IEnumerable<PageObject> objects, bool shadow = true, bool border = true, bool footnote = true, bool hidden = true, bool @fixed = true)
		{
			if (!Seq.IsEmpty(objects))
			{
				// The five flags are forwarded unchanged to each object's VisualBounds, and the
				// rects are combined with RectMath.Union. Empty input returns Rect.BWy2, a
				// different field from the one CombinedSizingRect uses.
				return RectMath.Union(Seq.Select<PageObject, Rect>(objects, obj => obj.VisualBounds(shadow, border, footnote, hidden, @fixed)), true);
			}
			return Rect.BWy2;
		}

		public static Rect PlainBounds(this IEnumerable<PageObject> objects, bool @fixed = false)
		{
			if (!Seq.IsEmpty(objects))
			{
				// Same as VisualBounds with shadow, border, footnote and hidden all off. Only
				// fixed is forwarded, and here it defaults to false.
				return RectMath.Union(Seq.Select<PageObject, Rect>(objects, obj => obj.VisualBounds(false, false, false, false, @fixed)), true);
			}
			return Rect.BWy2;
		}

		public static SizingBox ContentRect(this IEnumerable<PageObject> objects)
		{
			// Only included objects count. A single object returns its SizingRect directly without
			// going through RectMath.Bounds; two or more are bounded together.
			objects = Seq.ITqD(Included(objects));
			if (Seq.IsEmpty(objects))
			{
				return (SizingBox)Rect.rWyH;
			}
			if (Seq.Count(objects) == 1)
			{
				return Seq.First(objects).SizingRect;
			}
			return (SizingBox)RectMath.Bounds(Seq.Select<PageObject, SizingBox>(objects, obj => obj.SizingRect));
		}

		public static SizingBox ControlRect(this IEnumerable<PageObject> objects)
		{
			// Same shape as ContentRect, but uses each object's control rect.
			objects = Seq.ITqD(Included(objects));
			if (Seq.IsEmpty(objects))
			{
				return (SizingBox)Rect.rWyH;
			}
			if (Seq.Count(objects) == 1)
			{
				return Seq.First(objects).GetControlRect();
			}
			return (SizingBox)RectMath.Bounds(Seq.Select<PageObject, SizingBox>(objects, obj => obj.GetControlRect()));
		}

		public static IEnumerable<PageObject> WithinRect(this IEnumerable<PageObject> objects, Rect rect, bool hit, object layer)
		{
			// There are two modes. Without hit, objects are first mapped through InLayer for the
			// given layer and kept when their Location lies inside rect. With hit, every object
			// that intersects rect is kept and layer is not used.
			if (!hit)
			{
				return Seq.bTuF(InLayer(objects, (Layer)layer, false), obj => rect.Contains(obj.Location()));
			}
			return Seq.bTuF(objects, obj => obj.Intersects(rect));
		}

		public static IEnumerable<PageObject> WhereHit(this IEnumerable<PageObject> objects, Rect rect, object ctx)
		{
			// ctx must be a HitContext. It is cast once, outside the filter lambda.
			HitContext context = (HitContext)ctx;
			return Seq.bTuF(objects, obj => obj.HitTest(rect, context));
		}

		public static Bag<PageObject> HitTest(this IEnumerable<PageObject> objects, Bag<Rect> rects, IEnumerable<IEditContainer> activeContainers = null, IEditContainer boundingContainer = null)
		{
			// A null rect bag is replaced by Seq.OrEmpty before the lambdas capture it. Which hit
			// test is used depends on Seq.qTOt(activeContainers).
			rects = Seq.OrEmpty<Rect>(rects);
			Bag<PageObject> hits = new Bag<PageObject>();
			if (Seq.qTOt(activeContainers))
			{
				CollectHits(hits, objects, obj => obj.IsIncluded() && Seq.WTqi<Rect>(rects, obj.Overlaps), activeContainers, boundingContainer);
			}
			else
			{
				CollectHits(hits, objects, obj => HitsInActiveContainers(obj, rects, activeContainers), activeContainers, boundingContainer);
			}
			return hits;
		}

		/// <summary>
		/// Walks objects with layers expanded. The first object that is an IEditContainer listed in
		/// activeContainers, and is not a Layer, is held back instead of being tested; every other
		/// object is added when predicate accepts it. Afterwards the held container is added and
		/// its own top-level children are searched recursively with the same predicate.
		/// </summary>
		public static void CollectHits(ICollection<PageObject> hits, IEnumerable<PageObject> objects, Fn<PageObject, bool> predicate, IEnumerable<IEditContainer> activeContainers = null, IEditContainer boundingContainer = null)
		{
			IEditContainer found = null;
			foreach (PageObject obj in ExpandLayers(objects, true))
			{
				// Once a container has been found, later containers on this level are tested with
				// predicate like ordinary objects.
				if (found == null && Seq.tTqa<IEditContainer>(activeContainers))
				{
					IEditContainer container = obj as IEditContainer;
					if (container != null && Seq.zT4Q<IEditContainer>(activeContainers, container) && !(obj is Layer))
					{
						found = container;
						continue;
					}
				}
				if (predicate(obj))
				{
					hits.Add(obj);
				}
			}
			if (found != null)
			{
				PageObject foundObject = found as PageObject;
				if (foundObject != null)
				{
					hits.Add(foundObject);
				}
				// Compared by reference. Recursion stops at boundingContainer, so its children are
				// not searched. A found container that is not a PageObject is not added, but its
				// children are still searched.
				if ((object)found != (object)boundingContainer)
				{
					CollectHits(hits, InLayer(found.DiagramObjects, null, false), predicate, activeContainers, boundingContainer);
				}
			}
		}

		public static PageObject IncludedAtPoint(this IEnumerable<PageObject> objects, Point point, IEditContainer container = null)
		{
			return AtPoint(Included(objects), point, container);
		}

		public static PageObject AtPoint(this IEnumerable<PageObject> objects, Point point, IEditContainer container = null)
		{
			// The search runs in hit order, so a layer is tested before the objects inside it.
			return Seq.dTqq<PageObject>(InHitOrder(objects, container), obj => obj.IsAtPoint(point, false));
		}

		public static PageObject CandidateAtPoint(this IEnumerable<PageObject> objects, Point point, object dragging)
		{
			PageObject current = (PageObject)dragging;
			// The search starts at dragging in hit order, and Seq.fTqz(..., 1) is applied to what
			// SkipWhile leaves. If dragging is not in the sequence, SkipWhile leaves nothing, and
			// nothing can match.
			return Seq.dTqq<PageObject>(Seq.fTqz(Seq.SkipWhile<PageObject>(InHitOrder(objects, null), obj => obj != current), 1), obj => obj.IsAtPoint(point, false));
		}

		/// <summary>
		/// This is an iterator, so all the list building and removal below runs only when the
		/// result is enumerated.
		/// </summary>
		public static IEnumerable<PageObject> InHitOrder(this IEnumerable<PageObject> objects, IEditContainer container = null)
		{
			// Works on Seq.JT4o of the input. When a container is given, the chain of layers from
			// it (or from its parent layer, if it is not a Layer) up to the root is removed first,
			// so those layers are never yielded.
			List<PageObject> list = Seq.ITqD(Seq.JT4o(objects));
			if (container != null)
			{
				Layer layer;
				if (!(container is Layer))
				{
					layer = ((PageObject)container).ParentLayer();
				}
				else
				{
					layer = (Layer)container;
				}
				for (Layer current = layer; current != null; current = current.ParentLayer())
				{
					list.Remove((PageObject)current);
				}
			}
			// pending holds what may still be yielded. HashSet.Remove returns true only the first
			// time, so a layer shared by many objects is yielded once, just before the first
			// object that has it as an ancestor. Layers that are not in the list are never
			// yielded. Example: list [A in L, L, B] yields L, A, B.
			HashSet<PageObject> pending = new HashSet<PageObject>(list);
			foreach (PageObject obj in list)
			{
				foreach (Layer ancestor in Seq.JT4o(obj.AncestorLayers()))
				{
					if (pending.Remove((PageObject)ancestor))
					{
						yield return ancestor;
					}
				}
				if (pending.Remove(obj))
				{
					yield return obj;
				}
			}
		}

		public static IEnumerable<PageObject> PickFrom(this IEnumerable<PageObject> objects, IEnumerable<PageObject> candidates)
		{
			// The roles are reversed from the name: candidates are filtered and keep their order,
			// and objects only form the lookup set.
			PageObjectSet set = new PageObjectSet(objects);
			return WhereIn(candidates, set);
		}

		public static IEnumerable<PageObject> Among(this IEnumerable<PageObject> objects, IEnumerable<PageObject> other)
		{
			// objects keep their order, and other becomes the lookup set. AsSet reuses other as it
			// is when it is already a PageObjectSet.
			return WhereIn(objects, AsSet(other));
		}

		public static IEnumerable<PageObject> WhereIn(this IEnumerable<PageObject> source, object set)
		{
			// set is typed object but must be a PageObjectSet. Since this is an iterator, the cast
			// fails only on first enumeration.
			PageObjectSet other = (PageObjectSet)set;
			foreach (PageObject obj in source)
			{
				if (other.Contains(obj))
				{
					yield return obj;
				}
			}
		}

		public static IEnumerable<T> ExceptObjects<T>(this IEnumerable<T> source, IEnumerable<PageObject> other) where T : PageObject
		{
			return WhereNotIn<T>(source, AsSet(other));
		}

		public static IEnumerable<T> WhereNotIn<T>(this IEnumerable<T> source, object set) where T : PageObject
		{
			// Same deferred cast as WhereIn; objects are kept when the set does not contain them.
			PageObjectSet other = (PageObjectSet)set;
			foreach (T obj in source)
			{
				if (!other.Contains((PageObject)obj))
				{
					yield return obj;
				}
			}
		}

		/// <summary>
		/// Takes a Bag directly and relies on Bag.Contains rather than on a PageObjectSet.
		/// </summary>
		public static IEnumerable<T> Without<T>(this IEnumerable<T> source, Bag<PageObject> other) where T : PageObject
		{
			foreach (T obj in source)
			{
				if (!other.Contains((PageObject)obj))
				{
					yield return obj;
				}
			}
		}

		public static IEnumerable<PageObject> Foreground(this IEnumerable<PageObject> objects)
		{
			return Seq.bTuF(objects, obj => !obj.IsBackground);
		}

		public static IEnumerable<PageObject> WhereNotLocked(this IEnumerable<PageObject> objects, bool backgroundOverridesLayer = true)
		{
			// backgroundOverridesLayer is forwarded to each object's Locked check, as in Locked,
			// AllLocked and NoneLocked.
			return Seq.bTuF(objects, obj => !obj.Locked(backgroundOverridesLayer));
		}

		public static IEnumerable<PageObject> Locked(this IEnumerable<PageObject> objects, bool backgroundOverridesLayer = true)
		{
			// Unlike the neighbouring filters, the filtered sequence is wrapped in a new
			// PageObjectSet.
			return new PageObjectSet(Seq.bTuF(objects, obj => obj.Locked(backgroundOverridesLayer)));
		}

		public static bool AllLocked(this IEnumerable<PageObject> objects, bool backgroundOverridesLayer = true)
		{
			return Seq.All(objects, obj => obj.Locked(backgroundOverridesLayer));
		}

		public static bool NoneLocked(this IEnumerable<PageObject> objects, bool backgroundOverridesLayer = true)
		{
			return Seq.All(objects, obj => !obj.Locked(backgroundOverridesLayer));
		}

		public static IEnumerable<PageObject> OfTypeNames(this IEnumerable<PageObject> objects, ICollection<string> types)
		{
			// A null types collection means no filtering, and the input is returned as it is.
			// Otherwise each object's ActualTypeName is looked up with the collection's Contains.
			if (types != null)
			{
				return Seq.bTuF(objects, obj => types.Contains(obj.ActualTypeName));
			}
			return objects;
		}

		public static IEnumerable<T> OfTypeNames<T>(this IEnumerable<PageObject> objects, ICollection<string> types) where T : PageObject
		{
			// Applies the name filter first, then hands the result to Seq.dTqw<T>.
			return Seq.dTqw<T>(OfTypeNames(objects, types));
		}

		public static IEnumerable<PageObject> OfKind<T>(this IEnumerable<PageObject> objects) where T : PageObject
		{
			// Passes typeof(T) to Seq.STue, and the result stays typed as PageObject.
			return Seq.STue(objects, typeof(T));
		}

		public static IEnumerable<PageObject> Uncontained(this IEnumerable<PageObject> objects)
		{
			return Seq.bTuF(objects, obj => !obj.IsContained);
		}

		public static IEnumerable<PageObject> Contained(this IEnumerable<PageObject> objects)
		{
			return Seq.bTuF(objects, obj => obj.IsContained);
		}

		/// <summary>
		/// Recursive over nested layers. A layer is added before its contents only when
		/// includeLayers is true, while non-layer objects are added at every depth. Example: [A,
		/// L{B, M{C}}] adds A, L, B, M and C, or only A, B and C without layers.
		/// </summary>
		private static void AddExpanded(IEnumerable<PageObject> objects, Bag<PageObject> result, bool includeLayers = true)
		{
			foreach (PageObject obj in objects)
			{
				Layer layer = obj as Layer;
				if (layer != null)
				{
					if (includeLayers)
					{
						result.Add(obj);
					}
					AddExpanded(layer.DiagramObjects, result, includeLayers);
				}
				else
				{
					result.Add(obj);
				}
			}
		}

		/// <summary>
		/// Like ExpandLayers, but for any IEditContainer. filter is applied at every level before
		/// an object is looked at, so a rejected container hides its whole subtree. Each level
		/// builds its own Bag, which is added to the parent bag in one Add call.
		/// </summary>
		public static IEnumerable<PageObject> ExpandContainers(this IEnumerable<PageObject> objects, bool includeContainers = true, Predicate<PageObject> filter = null)
		{
			Bag<PageObject> result = new Bag<PageObject>();
			foreach (PageObject obj in Seq.bTuF(objects, o => filter == null || filter(o)))
			{
				IEditContainer container = obj as IEditContainer;
				if (container != null)
				{
					if (includeContainers)
					{
						result.Add(obj);
					}
					result.Add(ExpandContainers(container.DiagramObjects, includeContainers, filter));
				}
				else
				{
					result.Add(obj);
				}
			}
			return result;
		}

		public static IEnumerable<PageObject> ExpandLayers(this IEnumerable<PageObject> objects, bool includeLayers = true)
		{
			Bag<PageObject> result = new Bag<PageObject>();
			AddExpanded(objects, result, includeLayers);
			return result;
		}

		public static IEnumerable<PageObject> TopLevel(this IEnumerable<PageObject> objects)
		{
			// Same as InLayer with no layer and no reversal.
			return InLayer(objects, null, false);
		}

		public static IEnumerable<PageObject> InLayer(this IEnumerable<PageObject> objects, Layer layer = null, bool reverse = false)
		{
			// Each object is mapped through TopmostIn(layer, false), and the mapped sequence is
			// passed to Seq.KTqA. reverse applies Seq.JT4o afterwards.
			IEnumerable<PageObject> result = Seq.KTqA(Seq.Select<PageObject, PageObject>(objects, obj => obj.TopmostIn(layer, false)));
			if (!reverse)
			{
				return result;
			}
			return Seq.JT4o(result);
		}

		/// <summary>
		/// Needs at least one object. Starts from the first object's parent layer and narrows it
		/// with Layer.CommonLayer against every object, the first included. Returns null as soon as
		/// the running layer is null.
		/// </summary>
		public static Layer CommonLayer(this IEnumerable<PageObject> objects)
		{
			objects = Seq.ITqD(objects);
			Layer layer = Seq.First(objects).ParentLayer();
			foreach (PageObject obj in objects)
			{
				if (layer == null)
				{
					return null;
				}
				layer = layer.CommonLayer(obj);
			}
			return layer;
		}

		public static DiagramModel CommonDiagram(this IEnumerable<PageObject> objects)
		{
			objects = Seq.ITqD(objects);
			// The candidate is the owner diagram of the object picked by Diagram. It is returned
			// only if every object reports that same owner, and null is returned otherwise, or
			// when the candidate is null.
			DiagramModel diagram = Diagram(objects);
			foreach (PageObject obj in objects)
			{
				if (diagram == null || diagram != obj.OwnerDiagram())
				{
					return null;
				}
			}
			return diagram;
		}

		public static IEnumerable<Rect> LayerOutlines(this IEnumerable<PageObject> objects)
		{
			// Shared across all objects. An object's ancestor walk stops at the first layer
			// already handled, so each layer gives outlines once.
			HashSet<Layer> seen = new HashSet<Layer>();
			foreach (PageObject obj in objects)
			{
				foreach (Layer layer in obj.AncestorLayers())
				{
					if (!seen.Add(layer))
					{
						break;
					}
					Rect bounds = layer.BoundingRect;
					// A border-box outline one unit thick is built around the layer bounds, and at
					// least four edges are read from it. For a 200×80 layer the strips are 200×10
					// from edges[0].Start, 1×80 from edges[1].Start, 200×1 from edges[2].End and
					// 1×80 from edges[3].End.
					BoxOutline outline = new BoxOutline(new Thickness?(new Thickness(1d)), Quaratia.Platform.BoxModel.BorderBox);
					outline.Add((SizingBox)bounds);
					List<BoxOutline.Edge> edges = Seq.ITqD(Seq.dTqw<BoxOutline.Edge>(outline.Edges()));
					yield return new Rect(edges[0].Start, bounds.Width, 10d);
					yield return new Rect(edges[1].Start, 1d, bounds.Height);
					yield return new Rect(edges[2].End, bounds.Width, 1d);
					yield return new Rect(edges[3].End, 1d, bounds.Height);
				}
			}
		}

		/// <summary>
		/// Builds the same four strips per layer as LayerOutlines, but takes the layers from
		/// selection, removes duplicates with a HashSet and collects the strips into a list.
		/// </summary>
		public static IEnumerable<Rect> LineRects(this IEnumerable<PageObject> objects, IEnumerable<PageObject> selection)
		{
			HashSet<Layer> hashSet = new HashSet<Layer>();
			foreach (PageObject obj in selection)
			{
				foreach (Layer layer in obj.AncestorLayers())
				{
					if (!hashSet.Add(layer))
					{
						break;
					}
				}
			}
			List<Rect> list = new List<Rect>();
			foreach (Layer layer in Seq.JT4o(hashSet))
			{
				Rect bounds = layer.BoundingRect;
				BoxOutline outline = new BoxOutline(new Thickness?(new Thickness(1d)), Quaratia.Platform.BoxModel.BorderBox);
				outline.Add((SizingBox)bounds);
				List<BoxOutline.Edge> edges = Seq.ITqD(Seq.dTqw<BoxOutline.Edge>(outline.Edges()));
				list.Add(new Rect(edges[0].Start, bounds.Width, 10d));
				list.Add(new Rect(edges[1].Start, 1d, bounds.Height));
				list.Add(new Rect(edges[2].End, bounds.Width, 1d));
				list.Add(new Rect(edges[3].End, 1d, bounds.Height));
			}
			return list;
		}

		public static DiagramModel Diagram(this IEnumerable<PageObject> objects)
		{
			// Uses the object picked by Seq.RTqu and returns null when that is null.
			PageObject pageObject = Seq.RTqu(objects);
			if (pageObject == null)
			{
				return null;
			}
			return pageObject.OwnerDiagram();
		}

		public static IEnumerable<ReferenceDiagramObject> ReferencedPages(this IEnumerable<PageObject> objects)
		{
			// Flattens without descendant recursion, but through panels, masters and repeaters.
			// Reference objects are themselves yielded before their masters are expanded, and the
			// flattened result is passed to Seq.ATu5<ReferenceDiagramObject>.
			return Seq.ATu5<ReferenceDiagramObject>(Flattened(objects, false, true, true, true, false, false, null));
		}

		public static IEnumerable<PageObject> Flattened(this IEnumerable<PageObject> objects, bool recurse, bool recursePanels, bool recurseMasters, bool recurseRepeaters, bool recurseLayers, bool recurseVisStates = false, List<PageRef> seenMasterInstances = null)
		{
			// One list is created per outer call and passed to every nested call, so master pages
			// expanded in one branch are skipped in later branches.
			if (seenMasterInstances == null)
			{
				seenMasterInstances = new List<PageRef>();
			}
			foreach (PageObject pageObject in objects)
			{
				// The object itself, or with recurse the object and its container descendants, is
				// yielded before any flag-driven expansion.
				if (recurse)
				{
					foreach (PageObject child in SelfAndDescendants(pageObject))
					{
						yield return child;
					}
				}
				else
				{
					yield return pageObject;
				}
				// The non-short-circuit | means either flag enters this branch. Validation throws
				// when PanelDiagrams is null, when any entry is null, or when any entry's
				// DiagramObjects is null.
				if (recurseVisStates | recursePanels)
				{
					DynamicPanel panel = pageObject as DynamicPanel;
					if (panel != null)
					{
						if (panel.PanelDiagrams == null)
						{
							throw new Exception("Flattened: panel.PanelDiagrams was null");
						}
						if (Seq.WTqi<PanelDiagram>(panel.PanelDiagrams, p => p == null))
						{
							throw new Exception("Flattened: panel.PanelDiagrams has a null");
						}
						if (Seq.WTqi<PanelDiagram>(panel.PanelDiagrams, p => p.DiagramObjects == null))
						{
							throw new Exception("Flattened: panel.PanelDiagrams has a diagram with DiagramObjects null");
						}
						// With recurseVisStates, only the current panel diagram is walked, and the
						// nested call turns recursePanels off and keeps recurseVisStates on.
						// Otherwise every panel diagram is walked with recursePanels on and
						// recurseVisStates off.
						if (recurseVisStates)
						{
							foreach (PageObject child in Flattened(panel.CurrentPanelDiagram.DiagramObjects, recurse, false, recurseMasters, recurseRepeaters, recurseLayers, true, seenMasterInstances))
							{
								yield return child;
							}
						}
						else
						{
							foreach (PageObject child in Seq.ATqM<PanelDiagram, PageObject>(panel.PanelDiagrams, diagram => Flattened(diagram.DiagramObjects, recurse, true, recurseMasters, recurseRepeaters, recurseLayers, false, seenMasterInstances), false))
							{
								yield return child;
							}
						}
						// A panel skips the master, repeater and layer checks below.
						continue;
					}
				}
				if (recurseMasters)
				{
					ReferenceDiagramObject rdo = pageObject as ReferenceDiagramObject;
					if (rdo != null)
					{
						// Bad masters and pages already recorded are skipped without an error. A
						// missing page, diagram or object list throws instead.
						if (rdo.BadMaster)
						{
							continue;
						}
						if (Seq.WTqi<PageRef>(seenMasterInstances, seen => (object)seen == (object)rdo.ReferredPage))
						{
							continue;
						}
						if (rdo.ReferredPage == null)
						{
							throw new Exception("Flattened: master was neither declared missing, nor found in resolved map");
						}
						if (rdo.ReferredPage.Diagram == null)
						{
							throw new Exception("Flattened: master found, but diagram was null " + rdo.ReferredPage.DisplayName);
						}
						if (rdo.ReferredPage.Diagram.DiagramObjects == null)
						{
							throw new Exception("Flattened: master found, but its diagram has no objects");
						}
						foreach (PageObject child in Flattened(rdo.ReferredPage.Diagram.DiagramObjects, recurse, recursePanels, true, recurseRepeaters, recurseLayers, recurseVisStates, seenMasterInstances))
						{
							yield return child;
						}
						// The page is recorded only after its contents have been yielded, so the
						// record happens only if the consumer enumerates that far.
						seenMasterInstances.Add(rdo.ReferredPage);
						continue;
					}
				}
				if (recurseRepeaters)
				{
					Repeater repeater = pageObject as Repeater;
					// Inner repeaters are not expanded. An outer repeater's base diagram is
					// walked, and with no continue here the layer check still runs for the same
					// object.
					if (repeater != null && !repeater.IsInnerRepeater)
					{
						if (repeater.BaseDiagram == null)
						{
							throw new Exception("Flattened: repeater has no base diagram");
						}
						if (repeater.BaseDiagram.DiagramObjects == null)
						{
							throw new Exception("Flattened: repeater base diagram has no objects");
						}
						foreach (PageObject child in Flattened(repeater.BaseDiagram.DiagramObjects, recurse, recursePanels, recurseMasters, true, recurseLayers, recurseVisStates, seenMasterInstances))
						{
							yield return child;
						}
					}
				}
				if (recurseLayers)
				{
					Layer layer = pageObject as Layer;
					if (layer != null)
					{
						// Nested calls keep recurseLayers on, so layers inside layers are walked
						// to any depth.
						foreach (PageObject child in Flattened(layer.DiagramObjects, recurse, recursePanels, recurseMasters, recurseRepeaters, true, recurseVisStates, seenMasterInstances))
						{
							yield return child;
						}
					}
				}
			}
		}

		public static IEnumerable<PageObject> FlattenedFrom(this object a, bool recurse, bool recursePanels, bool recurseMasters, bool recurseRepeaters, List<PageRef> seenMasterInstances = null)
		{
			// The receiver must be a single diagram object. It is wrapped with Seq.OTqY, and
			// flattened with layers and visual states off.
			return Flattened(Seq.OTqY<PageObject>((PageObject)a), recurse, recursePanels, recurseMasters, recurseRepeaters, false, false, seenMasterInstances);
		}

		public static IEnumerable<PageObject> WithDescendants(this IEnumerable<PageObject> objects)
		{
			// Each object is expanded through SelfAndDescendants; the two methods recurse into
			// each other.
			return Seq.ATqM<PageObject, PageObject>(objects, SelfAndDescendants, false);
		}

		public static IEnumerable<PageObject> SelfAndDescendants(this object a)
		{
			PageObject obj = (PageObject)a;
			// The object comes first. Then, if it is an IDiagramObjectContainer, each child is
			// yielded along with its own descendants.
			yield return obj;
			IDiagramObjectContainer container = obj as IDiagramObjectContainer;
			if (container != null)
			{
				foreach (PageObject child in WithDescendants(container.DiagramObjects))
				{
					yield return child;
				}
			}
		}

		public static PageObjectSet AsSet(this IEnumerable<PageObject> objects)
		{
			// Returns the same instance when objects is already a PageObjectSet, so callers get a
			// copy only when a new set is built.
			PageObjectSet set = objects as PageObjectSet;
			if (!(objects is PageObjectSet))
			{
				set = new PageObjectSet(objects);
			}
			return set;
		}

		public static Dictionary<DiagramModel, List<PageObject>> PerDiagram(this IEnumerable<PageObject> objects, object diagram)
		{
			Dictionary<DiagramModel, List<PageObject>> dictionary = new Dictionary<DiagramModel, List<PageObject>>();
			// Flattens the given diagram through panels and repeaters, but not masters or layers.
			// It keeps only objects found in the objects argument and groups them by owner
			// diagram. Within each list the order follows the flattened diagram, and diagrams with
			// no match get no key.
			foreach (PageObject pageObject in Among(Flattened(((DiagramModel)diagram).DiagramObjects, false, true, false, true, false, false, null), objects))
			{
				DiagramModel diagramModel = pageObject.OwnerDiagram();
				if (!dictionary.ContainsKey(diagramModel))
				{
					dictionary[diagramModel] = new List<PageObject>();
				}
				dictionary[diagramModel].Add(pageObject);
			}
			return dictionary;
		}
	}
}
