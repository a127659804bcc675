/*
 * Keeps a page's top-level annotations in a list and each parent's child annotations in a
 * dictionary, and can copy that tree onto another page. Copy first turns a map of old-to-new
 * document references into a map of old-to-new ids. To do so it walks dynamic-panel states,
 * repeater items and container children, so nested widgets get entries too. It then clones each
 * annotation depth-first, points the clone's OwnerId at the new widget through that id map, and
 * files the clone under the cloned parent. GetReferenceMap builds the same kind of map over
 * references, but descends only into dynamic-panel states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Serialization;
using Quaratia.MouseRepository.Classes;
using Quaratia.Platform;
using Quaratia.Platform.Annotations;

namespace Quaratia.Addons.Mapper
{
    public class AnnotationMap
    {
        /// <summary>
        /// Root annotations only; Annotations and IsEmpty see just these, while children are
        /// reached through GetChilds.
        /// </summary>
        private readonly List<DocumentAnnotation> anns;

        /// <summary>
        /// Key - Annotation, Value - Child Annotations
        /// </summary>
        private readonly Dictionary<DocumentAnnotation, List<DocumentAnnotation>> owners;

        /// <summary>
        /// The given annotations become roots, and the child dictionary starts empty.
        /// </summary>
        public AnnotationMap(params DocumentAnnotation[] anns)
        {
            this.anns = new List<DocumentAnnotation>();
            owners = new Dictionary<DocumentAnnotation, List<DocumentAnnotation>>();

            this.anns.AddRange(anns);
        }

        public Guid Root { get; set; }

        public IEnumerable<DocumentAnnotation> Annotations => anns;

        public bool IsEmpty => !anns.Any();

        /// <summary>
        /// A null parent makes ann a root; otherwise ann is appended to the parent's child list,
        /// which is created on first use.
        /// </summary>
        public void Add(DocumentAnnotation ann, DocumentAnnotation parent)
        {
            if (parent == null)
            {
                //no parent
                anns.Add(ann);
                return;
            }

            if (!owners.ContainsKey(parent))
            {
                owners[parent] = new List<DocumentAnnotation>();
            }
            
             owners[parent].Add(ann);

        }

        public IEnumerable<DocumentAnnotation> GetChilds(DocumentAnnotation ann)
        {
            // An annotation without children gets an empty array, so callers can enumerate without
            // a null check; otherwise the stored list itself is returned.
            if (!owners.ContainsKey(ann))
                return new DocumentAnnotation[0];

            return owners[ann];
        }

        public AnnotationMap Copy(Dictionary<BaseDocumentReference, BaseDocumentReference> oldToNew,
            Page owner)
        {
            var am = new AnnotationMap();

            // Starts from the roots with a null parent, so copies of roots land in the new map's
            // root list.
            CopyInternal(am, GetIdMap(oldToNew), owner, null, Annotations);

            return am;
        }

        private void CopyInternal(AnnotationMap am, Dictionary<Guid, Guid> idMap, Page owner,
            DocumentAnnotation parent, IEnumerable<DocumentAnnotation> anns)
        {
            foreach (var ann in anns)
            {
                var newAnn = (DocumentAnnotation) ann.Copy(owner);
                // The idMap indexer throws KeyNotFoundException when the old owner id has no
                // entry, so the reference map must cover every owner.
                newAnn.OwnerId = idMap[ann.OwnerId];
                am.Add(newAnn, parent);

                // Recurses with the clone as parent; for example, root A with child B yields root
                // A' holding B'.
                CopyInternal(am, idMap, owner, newAnn, GetChilds(ann));
            }
        }

        public static Dictionary<Guid, Guid> GetIdMap(IDictionary<BaseDocumentReference, BaseDocumentReference> baseMap)
        {
            var results = new Dictionary<Guid, Guid>();

            foreach (var key in baseMap.Keys)
            {
                MapId(results, key, baseMap[key]);
            }

            return results;
        }

        private static void MapId(IDictionary<Guid, Guid> ids, object oldV, object newV)
        {
            // Both sides are cast to PlatformObject, so every key and value in the map must be
            // one.
            ids[((PlatformObject) oldV).Id] = ((PlatformObject) newV).Id;

            //hardcode to add the ids of the states
            var dp = oldV as DynamicPanel;
            // Objects of all panel diagrams are flattened in the same order on both sides, so old
            // and new lists line up by position.
            if (dp != null)
            {
                //add panel states
                MapChildrenId(ids, dp.PanelDiagrams.SelectMany(d => d.DiagramObjects).ToList(),
                    ((DynamicPanel) newV).PanelDiagrams.SelectMany(d => d.DiagramObjects).ToList());
            }

            var rep = oldV as Repeater;
            if (rep != null)
            {
                //add items ids
                MapChildrenId(ids, rep.DiagramObjects.ToList(), ((Repeater)newV).DiagramObjects.ToList());
            }

            // MapId calls itself through MapChildrenId, so children nested at any depth get
            // mapped.
            var obj = oldV as IDiagramObjectContainer;
            if (obj != null)
            {
                //add container children
                MapChildrenId(ids, obj.DiagramObjects.ToList(), ((IDiagramObjectContainer)newV).DiagramObjects.ToList());
            }
        }

        private static void MapChildrenId(IDictionary<Guid, Guid> ids, List<BaseDocumentReference> oldSet, List<BaseDocumentReference> newSet)
        {
            // Pairs by index: old [a, b] with new [a', b'] maps a to a' and b to b', so both lists
            // must share order and the new list must be at least as long.
            for (int i = 0; i < oldSet.Count; i++)
            {
                MapId(ids, oldSet[i], newSet[i]);
            }
        }
        
        public static Dictionary<BaseDocumentReference, BaseDocumentReference> GetReferenceMap(IDictionary<BaseDocumentReference, BaseDocumentReference> baseMap)
        {
            var results = new Dictionary<BaseDocumentReference, BaseDocumentReference>();

            foreach (var key in baseMap.Keys)
            {
                MapReferenceId(results, key, baseMap[key]);
            }

            return results;
        }

        private static void MapReferenceId(IDictionary<BaseDocumentReference, BaseDocumentReference> ids, object oldV, object newV)
        {
            ids[(BaseDocumentReference) oldV] = (BaseDocumentReference) newV;

            //hardcode to add the ids of the states
            var dp = oldV as DynamicPanel;
            // Unlike MapId, only dynamic-panel states are descended into here, not repeaters or
            // other containers.
            if (dp != null)
            {
                //add panel states
                MapChildReferenceId(ids, dp.PanelDiagrams.SelectMany(d => d.DiagramObjects).ToList(),
                    ((DynamicPanel)newV).PanelDiagrams.SelectMany(d => d.DiagramObjects).ToList());
            }
        }

        private static void MapChildReferenceId(IDictionary<BaseDocumentReference, BaseDocumentReference> ids, List<BaseDocumentReference> oldSet, List<BaseDocumentReference> newSet)
        {
            for (int i = 0; i < oldSet.Count; i++)
            {
                MapReferenceId(ids, oldSet[i], newSet[i]);
            }
        }
    }
}
