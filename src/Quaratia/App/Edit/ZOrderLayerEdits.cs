/*
 * Extends the index-based z-order edit so the moved objects can also change layer. When
 * should_edit is true, the constructor records the current layer of each object, as returned by
 * X0TH(). Commit then removes each object from that layer and adds all of them to TargetLayer
 * before the base reorder runs. Undo reverses the layer move and then lets the base restore the
 * original order.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Objects;
using Quaratia.Utilities;

namespace Quaratia.App.Edit
{
    public class ZOrderLayerEdits : ZOrderEdits
    {
        private readonly bool Edit;
        /// <summary>
        /// Filled only when Edit is true. Because it is keyed by object, a duplicate in objs keeps
        /// a single entry.
        /// </summary>
        private readonly Dictionary<DiagramObject, Layer> SrcLayers;
        private readonly Layer TargetLayer;

        public ZOrderLayerEdits(global::pJE.tJh diagram, IEnumerable<DiagramObject> objs, int index, bool should_edit = false,
            Layer target_layer = null) : base(diagram, ZOrderEditAction.Index, objs, index)
        {
            SrcLayers = new Dictionary<DiagramObject, Layer>();
            Edit = should_edit;
            if (Edit)
            {
                TargetLayer = target_layer;
                CollectionUtil.ForEach<DiagramObject>(objs, CaptureSourceLayer);
            }
        }

        public override void Commit()
        {
            // Computes the reordered list here when no upper bound is set, so the base Commit
            // finds EditedList already set and skips its own computation.
            if (EditedList == null && UpperBound == null)
            {
                EditedList = Diagram.DiagramObjects.AdjustedIndex(Objects, EditedIndex);
            }

            if (Edit)
            {
                // Objects whose X0TH() is null are skipped.
                Objects.ForEach(obj => obj.X0TH()?.Remove(obj));
                TargetLayer?.Add(Objects);
            }

            base.Commit();
        }

        public override void Undo()
        {
            if (Edit)
            {
                TargetLayer?.Remove(Objects);
                Objects.ForEach(RestoreSourceLayer);
            }

            base.Undo();
        }

        private void CaptureSourceLayer(DiagramObject a)
        {
            SrcLayers[a] = a.X0TH();
        }

        private void RestoreSourceLayer(DiagramObject a)
        {
            // An object that had no layer gets null here and is not added back to any layer.
            Layer see = SrcLayers[a];
            see?.Add(a, -1);
        }
    }
}
