/*
 * Keeps annotations as a forest: a list of roots plus, for each parent annotation, the ordered
 * list of its children. Copy duplicates the whole forest for a set of copied objects. It first
 * turns the old-to-new object map into an old-to-new id map with MapIds, then copies each
 * annotation with its owner id rewritten through that map, parents before their children. MapIds
 * and MapObjects also descend into panels and other containers, pairing their inner diagram
 * objects by position.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using AnnotationModel;
using EIy;
using FHt;
using FRF;
using MryA;
using SzW;

namespace AnnotationStore
{
    public class AnnotationTree
    {
        /// <summary>
        /// Annotations added with a null parent, kept in the order Add was called.
        /// </summary>
        private readonly List<Annotation> rootAnnotations;

        /// <summary>
        /// Keyed by the parent object itself. An entry is created only when the first child is
        /// added, so leaves have no entry.
        /// </summary>
        private readonly Dictionary<Annotation, List<Annotation>> children;

        /// <summary>
        /// Only stored and returned, and Copy does not carry it into the new tree.
        /// </summary>
        private Guid root;

        public AnnotationTree(params Annotation[] anns)
        {
            rootAnnotations = new List<Annotation>();
            children = new Dictionary<Annotation, List<Annotation>>();
            rootAnnotations.AddRange(anns);
        }

        public Guid Root
        {
            get
            {
                return root;
            }
            set
            {
                root = value;
            }
        }

        public IEnumerable<Annotation> GetRootAnnotations()
        {
            return rootAnnotations;
        }

        public bool HasAnnotations()
        {
            return jHD.F2en<Annotation>(rootAnnotations);
        }

        public void Add(Annotation annotation, Annotation parent)
        {
            // A null parent makes the annotation a root. A non-null parent need not itself be in
            // the tree, and the same annotation may be added more than once.
            if (parent == null)
            {
                rootAnnotations.Add(annotation);
                return;
            }

            if (!children.ContainsKey(parent))
            {
                children[parent] = new List<Annotation>();
            }

            children[parent].Add(annotation);
        }

        public IEnumerable<Annotation> GetChildren(Annotation parent)
        {
            if (children.ContainsKey(parent))
            {
                // Returns the stored list itself, not a copy. A parent without children gets a
                // fresh empty array.
                return children[parent];
            }

            return new Annotation[0];
        }

        public AnnotationTree Copy(Dictionary<sR1, sR1> oldToNew, rz2 owner)
        {
            AnnotationTree tree = new AnnotationTree();
            // The id map is built up front so every copied annotation can look up its new owner
            // during a single recursive pass.
            CopyInto(tree, MapIds(oldToNew), owner, null, GetRootAnnotations());
            return tree;
        }

        private void CopyInto(AnnotationTree target, Dictionary<Guid, Guid> idMap, rz2 owner, Annotation parent, IEnumerable<Annotation> annotations)
        {
            foreach (Annotation item in annotations)
            {
                Annotation copy = (Annotation)item.Copy(owner);
                // Throws KeyNotFoundException if the owner id is not among the mapped ids, and
                // that includes Guid.Empty. Each annotation's owner must therefore be one of the
                // copied objects or nested in one.
                copy.OwnerId = idMap[item.OwnerId];
                // The copy is added before recursing, so it already exists as the parent key when
                // its children's copies are added under it.
                target.Add(copy, parent);
                // Children are looked up by the original annotation, since only originals are keys
                // in this tree's children map.
                CopyInto(target, idMap, owner, copy, GetChildren(item));
            }
        }

        public static Dictionary<Guid, Guid> MapIds(IDictionary<sR1, sR1> oldToNew)
        {
            Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();
            foreach (sR1 key in oldToNew.Keys)
            {
                AddIdMapping(dictionary, key, oldToNew[key]);
            }

            return dictionary;
        }

        private static void AddIdMapping(Dictionary<Guid, Guid> idMap, object oldObject, object newObject)
        {
            // Maps the vngU() id of the old object to that of the new one, and the casts throw
            // unless both objects are pryg instances. A later mapping for the same old id
            // overwrites an earlier one.
            idMap[((pryg)oldObject).vngU()] = ((pryg)newObject).vngU();
            DynamicPanel panel = oldObject as DynamicPanel;
            if (panel != null)
            {
                // Collects, for both the old and the new panel, the DiagramObjects of each of its
                // PanelDiagrams, so the objects nested in the panel are mapped too.
                List<sR1> oldObjects = jHD.c2ed<sR1>(jHD.D2EN<G9z, sR1>(panel.PanelDiagrams, (G9z d) => d.DiagramObjects, false));
                List<sR1> newObjects = jHD.c2ed<sR1>(jHD.D2EN<G9z, sR1>(((DynamicPanel)newObject).PanelDiagrams, (G9z d) => d.DiagramObjects, false));
                AddIdMappings(idMap, oldObjects, newObjects);
            }

            Repeater repeater = oldObject as Repeater;
            if (repeater != null)
            {
                AddIdMappings(idMap, jHD.c2ed<sR1>(repeater.DiagramObjects), jHD.c2ed<sR1>(((Repeater)newObject).DiagramObjects));
            }

            // Checked independently of the two cases above, so an object that matches more than
            // one of them simply maps the same pairs again.
            if (oldObject is IDiagramObjectContainer container)
            {
                AddIdMappings(idMap, jHD.c2ed<sR1>(container.DiagramObjects), jHD.c2ed<sR1>(((IDiagramObjectContainer)newObject).DiagramObjects));
            }
        }

        private static void AddIdMappings(Dictionary<Guid, Guid> idMap, List<sR1> oldObjects, List<sR1> newObjects)
        {
            // Pairs objects by position, so oldObjects[0] maps to newObjects[0] and so on. With 3
            // old and 2 new objects, index 2 throws ArgumentOutOfRangeException, while extra new
            // objects are ignored. Recursion through AddIdMapping reaches nested objects at any
            // depth.
            for (int i = 0; i < oldObjects.Count; i++)
            {
                AddIdMapping(idMap, oldObjects[i], newObjects[i]);
            }
        }

        /// <summary>
        /// Walks the map like MapIds but maps objects rather than ids. It descends only into
        /// DynamicPanel contents, not into Repeater or IDiagramObjectContainer ones.
        /// </summary>
        public static Dictionary<sR1, sR1> MapObjects(IDictionary<sR1, sR1> oldToNew)
        {
            Dictionary<sR1, sR1> dictionary = new Dictionary<sR1, sR1>();
            foreach (sR1 key in oldToNew.Keys)
            {
                AddObjectMapping(dictionary, key, oldToNew[key]);
            }

            return dictionary;
        }

        private static void AddObjectMapping(Dictionary<sR1, sR1> objectMap, object oldObject, object newObject)
        {
            // Both casts throw if either object is not an sR1.
            objectMap[(sR1)oldObject] = (sR1)newObject;
            DynamicPanel panel = oldObject as DynamicPanel;
            if (panel != null)
            {
                List<sR1> oldObjects = jHD.c2ed<sR1>(jHD.D2EN<G9z, sR1>(panel.PanelDiagrams, (G9z d) => d.DiagramObjects, false));
                List<sR1> newObjects = jHD.c2ed<sR1>(jHD.D2EN<G9z, sR1>(((DynamicPanel)newObject).PanelDiagrams, (G9z d) => d.DiagramObjects, false));
                AddObjectMappings(objectMap, oldObjects, newObjects);
            }
        }

        private static void AddObjectMappings(Dictionary<sR1, sR1> objectMap, List<sR1> oldObjects, List<sR1> newObjects)
        {
            // Same positional pairing and count rule as AddIdMappings.
            for (int i = 0; i < oldObjects.Count; i++)
            {
                AddObjectMapping(objectMap, oldObjects[i], newObjects[i]);
            }
        }
    }
}
