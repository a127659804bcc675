/*
 * Undoable edit that moves a set of objects between a starting layer and that layer's parent,
 * wrapped around an inner edit. In artboard mode, Commit pulls the objects out of startParent into
 * its parent before committing the inner edit. Otherwise it commits the inner edit first and then
 * gathers the objects into startParent. In both modes the diagram order is snapshotted first and
 * rearranged at layerOrder when one was computed. RollBack undoes the steps in reverse sequence
 * and restores the snapshot.
 */
namespace oEk
{
    public class iEN : global::MelsaVanLib.Edits.CommandEditBase
    {
        private readonly System.Collections.Generic.List<YJv.oJ2> objects;
        private readonly Quaratia.DocumentModel.Objects.Layer startParent;
        private readonly int layerOrder;
        private readonly global::MelsaVanLib.Edits.CommandEditBase innerNodes;
        private readonly bool isMoveArtboard;
        private System.Collections.Generic.List<YJv.oJ2> previousOrder;
        private readonly pJE.tJh diagram;

        private nF8.qFa DiagramObjects
        {
            get
            {
                return this.diagram.DiagramObjects;
            }
        }

        public iEN(pJE.tJh diagram, System.Collections.Generic.IEnumerable<YJv.oJ2> objects, Quaratia.DocumentModel.Objects.Layer startParent, global::MelsaVanLib.Edits.CommandEditBase innerNodes, bool isMoveArtboard = false, bool isInitLayerOrders = true)
          : base(true)
        {
            // -1 means no layer order. It stays -1 when isInitLayerOrders is false, so Commit
            // skips the reorder.
            this.layerOrder = -1;
            this.diagram = diagram;
            this.objects = Wgh.zgc.ITqD<YJv.oJ2>(objects);
            this.startParent = startParent;
            this.innerNodes = innerNodes;
            this.isMoveArtboard = isMoveArtboard;
            if (!isInitLayerOrders)
                return;
            // In artboard mode the index comes from startParent itself. Otherwise it comes from
            // the first object, and the object list is then narrowed by IntersectFrom against the
            // diagram's objects.
            this.layerOrder = this.isMoveArtboard ? this.startParent.U0TJ() : Wgh.zgc.First<YJv.oJ2>((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.objects).U0TJ();
            if (!this.isMoveArtboard)
                this.objects = Wgh.zgc.ITqD<YJv.oJ2>(LJz.DiagramObjectExtensions.IntersectFrom(this.objects, this.DiagramObjects));
        }

        public override void Commit()
        {
            // Taken before any move so that RollBack can reapply the exact prior ordering through
            // tv06.
            this.previousOrder = Wgh.zgc.ITqD<YJv.oJ2>(this.DiagramObjects);
            if (this.isMoveArtboard)
            {
                this.MoveOutOfStartParent();
                this.innerNodes.Commit();
                if (this.layerOrder != -1)
                    wEP.uEl.tv06(this.diagram, this.DiagramObjects.j0WE(this.objects, this.layerOrder));
            }
            else
            {
                this.innerNodes.Commit();
                this.MoveIntoStartParent();
                // Here only startParent is placed at layerOrder, passed alone, rather than the
                // moved objects.
                if (this.layerOrder != -1)
                    wEP.uEl.tv06(this.diagram, this.DiagramObjects.j0WE(Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.Layer>(this.startParent), this.layerOrder));
            }
            this.diagram.V0wV();
            base.Commit();
        }

        public override void RollBack()
        {
            if (this.isMoveArtboard)
            {
                this.innerNodes.RollBack();
                this.MoveIntoStartParent();
            }
            else
            {
                this.MoveOutOfStartParent();
                this.innerNodes.RollBack();
            }
            wEP.uEl.tv06(this.diagram, this.previousOrder);
            this.diagram.V0wV();
            base.RollBack();
        }

        public override void HCYg()
        {
            this.innerNodes.HCYg();
            base.HCYg();
        }

        private void MoveIntoStartParent()
        {
            // Each object is detached from the layer that currently holds it, then all are added
            // to startParent. Objects whose X0TH is null are not detached but are still added.
            using (System.Collections.Generic.IEnumerator<YJv.oJ2> enumerator = Wgh.zgc.bTuF<YJv.oJ2>(this.objects, obj => obj.X0TH() != null).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    YJv.oJ2 current = enumerator.Current;
                    current.X0TH().Remove(current);
                }
            }
            this.startParent.Add((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.objects);
        }

        private void MoveOutOfStartParent()
        {
            this.startParent.Remove((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.objects);
            // If startParent has no parent layer, the objects are only removed and end up in no
            // layer.
            if (this.startParent.X0TH() != null)
                this.startParent.X0TH().Add((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.objects);
        }

        public override System.Collections.Generic.IEnumerable<YJv.oJ2> GetObjectsToSelect(bool alternate = false)
        {
            // XOR: with alternate false, artboard moves select the objects and other moves select
            // startParent. Passing alternate true swaps the two.
            return alternate ^ this.isMoveArtboard ? (System.Collections.Generic.IEnumerable<YJv.oJ2>)this.objects : Wgh.zgc.WTqS<YJv.oJ2>(this.startParent);
        }
    }
}
