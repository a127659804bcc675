namespace KIK0
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.DocumentModel.Objects;
    using cOam;
    using eI6b;
    using mIKp;
    using wORE;

    /// <summary>
    /// Holds annotations and their reply threads.
    /// </summary>
    public class AnnotationCollection
    {
        /// <summary>
        /// The root
        /// </summary>
        private Guid root;

        /// <summary>
        /// The top level annotations
        /// </summary>
        private readonly List<QIK2> annotations;

        /// <summary>
        /// The replies of each annotation
        /// </summary>
        private readonly Dictionary<QIK2, List<QIK2>> children;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnnotationCollection" /> class.
        /// </summary>
        /// <param name="anns">The anns.</param>
        public AnnotationCollection(params QIK2[] anns)
        {
            annotations = new List<QIK2>();
            children = new Dictionary<QIK2, List<QIK2>>();
            
            // Any annotations passed in become top level annotations with no replies. Passing none
            // gives an empty collection.
            annotations.AddRange(anns);
        }

        /// <summary>
        /// Gets or sets the root.
        /// </summary>
        /// <value>The root.</value>
        public Guid Root
        {
            get => root;
            set => root = value;
        }

        /// <summary>
        /// Gets the anns.
        /// </summary>
        /// <returns>IEnumerable&lt;QIK2&gt;.</returns>
        public IEnumerable<QIK2> GetAnns()
        {
            return annotations;
        }

        /// <summary>
        /// Determines whether this instance has root.
        /// </summary>
        /// <returns><c>true</c> if this instance has root; otherwise, <c>false</c>.</returns>
        public bool HasRoot()
        {
            return eVaz.mVap.yV7Q(annotations);
        }

        /// <summary>
        /// Adds the specified annotation.
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        /// <param name="parent">The parent annotation, or null for a top level one.</param>
        public void Add(QIK2 annotation, QIK2 parent)
        {
            // A null parent makes the annotation top level. No check is made that a non-null
            // parent is itself in the collection.
            if (parent == null)
            {
                annotations.Add(annotation);
                return;
            }

            // A reply list is created only when the first reply is added, so a parent with no
            // replies has no entry.
            if (!children.ContainsKey(parent)) children[parent] = new List<QIK2>();
            children[parent].Add(annotation);
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <param name="annotation">The annotation.</param>
        /// <returns>IEnumerable&lt;QIK2&gt;.</returns>
        public IEnumerable<QIK2> GetChildren(QIK2 annotation)
        {
            // A parent with no replies gets a new empty array, and nothing is added to the map.
            return children.ContainsKey(annotation)
                ? children[annotation]
                : new QIK2[0];
        }

        /// <summary>
        /// Copies this instance.
        /// </summary>
        /// <param name="oldToNew">To new.</param>
        /// <param name="owner">The owner.</param>
        /// <returns>AnnotationCollection.</returns>
        public AnnotationCollection Copy(Dictionary<FI6j, FI6j> oldToNew, GOad owner)
        {
            // The copy's Root is left at its default and is not taken from this instance.
            var copy = new AnnotationCollection();
            CopyAnnotations(copy, MapGuids(oldToNew), owner, null, GetAnns());
            return copy;
        }

        /// <summary>
        /// Copies the specified annotations and their replies into the target.
        /// </summary>
        /// <param name="target">The target collection.</param>
        /// <param name="guidMap">The map from original to cloned object ids.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="parent">The parent of the copies.</param>
        /// <param name="source">The annotations to copy.</param>
        private void CopyAnnotations(
            AnnotationCollection target,
            Dictionary<Guid, Guid> guidMap,
            GOad owner,
            QIK2 parent,
            IEnumerable<QIK2> source)
        {
            foreach (var ann in source)
            {
                var d2 = (QIK2) ann.Copy(owner);
                // Each copy is re-pointed from the original object's id to its clone's id. The
                // indexer throws KeyNotFoundException when the owner was not among the cloned
                // objects or their nested objects, so the map must cover every annotated object.
                d2.OwnerId = guidMap[ann.OwnerId];
                target.Add(d2, parent); // include the new ann in obj coll alongside the new obj
                // The replies are copied with the new copy as their parent, so each thread keeps
                // its shape. They are still looked up on this instance, because the source
                // annotations are keys in this collection's children map.
                CopyAnnotations(target, guidMap, owner, d2, GetChildren(ann)); // copy all the replies and add with derivative of comment thread
            }
        }

        /// <summary>
        /// template mapped to elements.
        /// </summary>
        /// <param name="oldToNew">The original to clone map.</param>
        /// <returns>Dictionary&lt;Guid, Guid&gt;.</returns>
        public static Dictionary<Guid, Guid> MapGuids(
            IDictionary<FI6j, FI6j> oldToNew
        )
        {
            var map = new Dictionary<Guid, Guid>();
            foreach (var dkey in oldToNew.Keys)
            {
                MapGuidsRecursive(map, dkey, oldToNew[dkey]);
            }
            return map;
        }

        /// <summary>
        /// Maps the ids of the specified object and its nested objects.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <param name="original">The original.</param>
        /// <param name="clone">The clone.</param>
        private static void MapGuidsRecursive(Dictionary<Guid, Guid> map, object original, object clone)
        {
            // Every original id is recorded before descending, so the top level objects and all
            // nested objects share one flat id map.
            map[((RORG) original).bORZ()] = ((RORG) clone).bORZ();
            
            if (original is DynamicPanel dp)
            {
                // A panel's objects are flattened across all of its diagrams, in diagram order,
                // for both sides. This keeps the original at index i matched with the clone at
                // index i.
                MapGuidLists(map, 
                    eVaz.mVap.lVD1(eVaz.mVap.mVkR(
                        dp.PanelDiagrams, d => d.DiagramObjects, false)),
                    eVaz.mVap.lVD1(eVaz.mVap.mVkR(
                        ((DynamicPanel) clone).PanelDiagrams, d => d.DiagramObjects, false)));
            }

            if (original is Repeater rp)
            {
                MapGuidLists(map, 
                    eVaz.mVap.lVD1(rp.DiagramObjects),
                    eVaz.mVap.lVD1(((Repeater) clone).DiagramObjects));
            }

            // These checks are not exclusive. An object that is a panel or repeater and also a
            // container is walked once for each matching check. Repeat visits overwrite the same
            // keys with the same values.
            if (original is IDiagramObjectContainer odc)
            {
                MapGuidLists(map, 
                    eVaz.mVap.lVD1(odc.DiagramObjects),
                    eVaz.mVap.lVD1(((IDiagramObjectContainer) clone).DiagramObjects));
            }
        }

        /// <summary>
        /// Iterates the specified originals and clones.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <param name="originals">The originals.</param>
        /// <param name="clones">The clones.</param>
        private static void MapGuidLists(Dictionary<Guid, Guid> map, List<FI6j> originals, List<FI6j> clones)
        {
            // Originals and clones are paired by position, so both lists must keep the same order.
            // A clone list shorter than the original list throws ArgumentOutOfRangeException, and
            // extra clones are ignored.
            for (var i = 0; i < originals.Count; i++)
                MapGuidsRecursive(map, originals[i], clones[i]);
        }

        /// <summary>
        /// template mapped to elements.
        /// </summary>
        /// <param name="oldToNew">The original to clone map.</param>
        /// <returns>Dictionary&lt;FI6j, FI6j&gt;.</returns>
        public static Dictionary<FI6j, FI6j> MapObjects(
            IDictionary<FI6j, FI6j> oldToNew
        )
        {
            var map = new Dictionary<FI6j, FI6j>();
            foreach (var dkey in oldToNew.Keys)
            {
                MapObjectsRecursive(map, dkey, oldToNew[dkey]);
            }
            return map;
        }

        /// <summary>
        /// recurs the specified new dictionary.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <param name="original">The original.</param>
        /// <param name="clone">The clone.</param>
        private static void MapObjectsRecursive(Dictionary<FI6j, FI6j> map, object original, object clone)
        {
            // Keys are compared with FI6j's own equality, so two originals that compare equal
            // share one entry, and the later one wins.
            map[(FI6j) original] = (FI6j) clone; // store mapping of original fdo to clone
            
            // Only panels are walked here. Objects nested in repeaters or containers get ids in
            // MapGuids but no entry in this object map.
            if (original is DynamicPanel dp)
            {
                MapObjectLists(map, 
                    eVaz.mVap.lVD1(eVaz.mVap.mVkR(
                        dp.PanelDiagrams, d => d.DiagramObjects, false)),
                    eVaz.mVap.lVD1(eVaz.mVap.mVkR(
                        ((DynamicPanel) clone).PanelDiagrams, d => d.DiagramObjects, false)));
            }
        }

        
        /// <summary>
        /// Iterates the specified originals and clones.
        /// </summary>
        /// <param name="map">The map.</param>
        /// <param name="originals">The originals.</param>
        /// <param name="clones">The clones.</param>
        private static void MapObjectLists(Dictionary<FI6j, FI6j> map, List<FI6j> originals, List<FI6j> clones)
        {
            for (var i = 0; i < originals.Count; i++)
                MapObjectsRecursive(map, originals[i], clones[i]);
        }
    }
}
