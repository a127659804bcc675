using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Utils;

namespace Quaratia.DocumentModel.Edit
{
    public class LayerChildrenOrderEditAction : ZOrderChangeEditAction
    {
        readonly bool _isCrossLayer;
        readonly Layer _oldLayer;
        readonly Layer _newLayer;

        public LayerChildrenOrderEditAction(DiagramDocument document, IEnumerable<DiagramObject> objs, int selectionAnchorIndex, bool isCrossLayer = false, Layer newLayer = null)
            : base(document, null, objs, selectionAnchorIndex, null)
        {
            _isCrossLayer = isCrossLayer;
            if (_isCrossLayer)
            {
                _newLayer = newLayer;
                // The source layer is taken from the first object, so all objects are assumed to
                // share one layer. An empty objs throws here when isCrossLayer is true.
                _oldLayer = objs.First().X0TH();
            }
        }

        /// <summary>
        /// Move the objects between layers and swap the new zorders into the diagram document
        /// </summary>
        public override void Commit()
        {
            // When SelectionAnchor is null, the order is computed here from the raw index. The
            // base Commit then sees NewObjects set and skips its own anchor resolution.
            if (NewObjects == null && SelectionAnchor == null)
            {
                NewObjects = Diagram.DiagramObjects.BringToFrontZOrders(Objects, SelectionAnchorIndex);
            }
            // Layer membership changes before the z-order swap; RollBack undoes the layers first
            // and then the order, so the two steps mirror each other.
            if (_oldLayer != null)
                _oldLayer.Remove(Objects);
            if (_newLayer != null)
                _newLayer.Add(Objects);
            base.Commit();
        }
        
        /// <summary>
        /// Move the objects back to their layer and swap the old zorders into the diagram document
        /// </summary>
        public override void RollBack()
        {
            // Only cross-layer actions set the layer fields, so a non-cross-layer action touches
            // only the z-order.
            if (_isCrossLayer)
            {
                if (_newLayer != null)
                    _newLayer.Remove(Objects);
                if (_oldLayer != null)
                    _oldLayer.Add(Objects);
            }

            base.RollBack();
        }
    }
}
