namespace CR0
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.DocumentModel.Objects;

    /// <summary>
    /// The walk into the objects of panels, repeaters and containers, for the maps of cRQ.cs. Needs
    /// DynamicPanel and Repeater.
    /// </summary>
    public partial class cRQ
    {
        static partial void MapNestedGuids(Dictionary<System.Guid, System.Guid> map, object original, object clone)
        {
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

        private static void MapGuidLists(Dictionary<System.Guid, System.Guid> map, List<object> originals, List<object> clones)
        {
            for (var i = 0; i < originals.Count; i++)
                MapGuidsRecursive(map, originals[i], clones[i]);
        }

        static partial void MapNestedObjects(Dictionary<FRF.sR1, FRF.sR1> map, object original, object clone)
        {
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
