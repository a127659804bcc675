namespace NJe
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.DocumentModel.Objects;

    /// <summary>
    /// Copying a fragment onto cloned objects, and the maps from original to cloned objects
    /// (nested panel, repeater and container objects included). Needs DynamicPanel and Repeater.
    /// </summary>
    public partial class DJK
    {
        /// <summary>
        /// A copy whose annotations are copied to the owner and re-pointed from each original
        /// object to its clone; the copy's Root is left unset.
        /// </summary>
        public DJK Copy(Dictionary<YJv.oJ2, YJv.oJ2> oldToNew, gzw.qzn owner)
        {
            var copy = new DJK();
            CopyAnnotations(copy, TTpY(oldToNew), owner, null, yTXw());
            return copy;
        }

        private void CopyAnnotations(DJK target, Dictionary<Guid, Guid> guidMap, gzw.qzn owner, YJW.mJD parent, IEnumerable<YJW.mJD> source)
        {
            foreach (var ann in source)
            {
                var d2 = (YJW.mJD)ann.Copy(owner);
                // The map must cover every annotated object; the indexer throws otherwise.
                d2.OwnerId = guidMap[ann.OwnerId];
                target.yTpS(d2, parent);
                // Replies are copied under the new copy, so each thread keeps its shape.
                CopyAnnotations(target, guidMap, owner, d2, mTpn(ann));
            }
        }

        /// <summary>The ids of the originals mapped to their clones' ids, nested objects included.</summary>
        public static Dictionary<Guid, Guid> TTpY(IDictionary<YJv.oJ2, YJv.oJ2> oldToNew)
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
            map[((pxsC.gxsT)original).EmsJ()] = ((pxsC.gxsT)clone).EmsJ();

            // A panel's objects are flattened across its diagrams, in order, on both sides, so the
            // original at index i matches the clone at index i.
            if (original is DynamicPanel dp)
            {
                MapGuidLists(map, PanelObjects(dp), PanelObjects((DynamicPanel)clone));
            }

            if (original is Repeater rp)
            {
                MapGuidLists(map, rp.DiagramObjects.Cast<object>().ToList(), ((Repeater)clone).DiagramObjects.Cast<object>().ToList());
            }

            if (original is IDiagramObjectContainer odc)
            {
                MapGuidLists(map, odc.DiagramObjects.Cast<object>().ToList(), ((IDiagramObjectContainer)clone).DiagramObjects.Cast<object>().ToList());
            }
        }

        private static List<object> PanelObjects(DynamicPanel panel)
        {
            return panel.PanelDiagrams.SelectMany(d => ((IEnumerable)d.DiagramObjects).Cast<object>()).ToList();
        }

        private static void MapGuidLists(Dictionary<Guid, Guid> map, List<object> originals, List<object> clones)
        {
            for (var i = 0; i < originals.Count; i++)
                MapGuidsRecursive(map, originals[i], clones[i]);
        }

        /// <summary>
        /// The originals mapped to their clones, the objects inside panels included (those inside
        /// repeaters are not).
        /// </summary>
        public static Dictionary<YJv.oJ2, YJv.oJ2> NTpp(IDictionary<YJv.oJ2, YJv.oJ2> oldToNew)
        {
            var map = new Dictionary<YJv.oJ2, YJv.oJ2>();
            foreach (var dkey in oldToNew.Keys)
            {
                MapObjectsRecursive(map, dkey, oldToNew[dkey]);
            }
            return map;
        }

        private static void MapObjectsRecursive(Dictionary<YJv.oJ2, YJv.oJ2> map, object original, object clone)
        {
            map[(YJv.oJ2)original] = (YJv.oJ2)clone;

            if (original is DynamicPanel dp)
            {
                var originals = PanelObjects(dp);
                var clones = PanelObjects((DynamicPanel)clone);
                for (var i = 0; i < originals.Count; i++)
                    MapObjectsRecursive(map, originals[i], clones[i]);
            }
        }
    }
}
