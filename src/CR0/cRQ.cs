namespace CR0
{
    using System;
    using System.Collections.Generic;
    using AnnotationModel;

    /// <summary>
    /// A fragment of a diagram's annotation tree: top-level annotations and the replies of each,
    /// with the id of the note it hangs under (Root). Build A holds it as KIK0.AnnotationCollection;
    /// the walk into panel and repeater objects is in cRQ.2.cs.
    /// </summary>
    public partial class cRQ
    {
        private Guid root;

        private readonly List<Annotation> annotations;

        private readonly Dictionary<Annotation, List<Annotation>> children;

        /// <summary>The given annotations become top-level ones with no replies.</summary>
        public cRQ(params Annotation[] anns)
        {
            annotations = new List<Annotation>();
            children = new Dictionary<Annotation, List<Annotation>>();
            annotations.AddRange(anns);
        }

        public Guid Root
        {
            get { return root; }
            set { root = value; }
        }

        /// <summary>The top-level annotations.</summary>
        public IEnumerable<Annotation> t2bV()
        {
            return annotations;
        }

        /// <summary>True when there is any top-level annotation.</summary>
        public bool J2bp()
        {
            return annotations.Count > 0;
        }

        /// <summary>Adds an annotation under the parent, or at the top when the parent is null.</summary>
        private void Add(Annotation annotation, Annotation parent)
        {
            if (parent == null)
            {
                annotations.Add(annotation);
                return;
            }

            // A reply list is made only when the first reply is added.
            if (!children.ContainsKey(parent)) children[parent] = new List<Annotation>();
            children[parent].Add(annotation);
        }

        /// <summary>The replies of an annotation; a new empty array when it has none.</summary>
        public IEnumerable<Annotation> R2bo(Annotation annotation)
        {
            return children.ContainsKey(annotation)
                ? children[annotation]
                : new Annotation[0];
        }

        /// <summary>
        /// A copy whose annotations are copied to the owner and re-pointed from each original
        /// object to its clone; the copy's Root is left unset.
        /// </summary>
        public cRQ Copy(Dictionary<FRF.sR1, FRF.sR1> oldToNew, SzW.rz2 owner)
        {
            var copy = new cRQ();
            CopyAnnotations(copy, r2bf(oldToNew), owner, null, t2bV());
            return copy;
        }

        private void CopyAnnotations(cRQ target, Dictionary<Guid, Guid> guidMap, SzW.rz2 owner, Annotation parent, IEnumerable<Annotation> source)
        {
            foreach (var ann in source)
            {
                var d2 = (Annotation)ann.Copy(owner);
                // The map must cover every annotated object; the indexer throws otherwise.
                d2.OwnerId = guidMap[ann.OwnerId];
                target.Add(d2, parent);
                // Replies are copied under the new copy, so each thread keeps its shape.
                CopyAnnotations(target, guidMap, owner, d2, R2bo(ann));
            }
        }

        /// <summary>The ids of the originals mapped to their clones' ids, nested objects included.</summary>
        public static Dictionary<Guid, Guid> r2bf(IDictionary<FRF.sR1, FRF.sR1> oldToNew)
        {
            var map = new Dictionary<Guid, Guid>();
            foreach (var dkey in oldToNew.Keys)
            {
                MapGuidsRecursive(map, dkey, oldToNew[dkey]);
            }
            return map;
        }

        private static void MapGuidsRecursive(Dictionary<Guid, Guid> map, object original, object clone)
        {
            map[((MryA.pryg)original).GetId()] = ((MryA.pryg)clone).GetId();
            MapNestedGuids(map, original, clone);
        }

        /// <summary>Maps the objects inside a panel, repeater or container (cRQ.2.cs).</summary>
        static partial void MapNestedGuids(Dictionary<Guid, Guid> map, object original, object clone);

        /// <summary>
        /// The originals mapped to their clones, the objects inside panels included (those inside
        /// repeaters are not).
        /// </summary>
        public static Dictionary<FRF.sR1, FRF.sR1> V2bP(IDictionary<FRF.sR1, FRF.sR1> oldToNew)
        {
            var map = new Dictionary<FRF.sR1, FRF.sR1>();
            foreach (var dkey in oldToNew.Keys)
            {
                MapObjectsRecursive(map, dkey, oldToNew[dkey]);
            }
            return map;
        }

        private static void MapObjectsRecursive(Dictionary<FRF.sR1, FRF.sR1> map, object original, object clone)
        {
            map[(FRF.sR1)original] = (FRF.sR1)clone;
            MapNestedObjects(map, original, clone);
        }

        /// <summary>Maps the objects inside a panel (cRQ.2.cs).</summary>
        static partial void MapNestedObjects(Dictionary<FRF.sR1, FRF.sR1> map, object original, object clone);
    }
}
