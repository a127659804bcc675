/*
 * Order edit that, for artboards, also moves the objects from the first object's layer into a
 * given parent layer on Commit and reverses that move on RollBack. When neither a target order nor
 * an insert point was set, Commit computes the order from the stored layer z-order before the base
 * class applies it.
 */
namespace nE3
{
    public class eEV : wEP.uEl
    {
        private readonly bool isArtboard;
        private readonly Quaratia.DocumentModel.Objects.Layer sourceLayer;
        private readonly Quaratia.DocumentModel.Objects.Layer artboardParentLayer;

        public eEV(pJE.tJh diagram, System.Collections.Generic.IEnumerable<YJv.oJ2> objects, int layerZOrder, bool isArtboard = false, Quaratia.DocumentModel.Objects.Layer artboardParentLayer = null)
          : base(diagram, (System.Collections.Generic.List<YJv.oJ2>)null, objects, layerZOrder, (YJv.oJ2)null)
        {
            this.isArtboard = isArtboard;
            if (!this.isArtboard)
                return;
            // For non-artboard edits both layer fields stay null, so Commit and RollBack skip
            // every layer move.
            this.artboardParentLayer = artboardParentLayer;
            this.sourceLayer = Wgh.zgc.First<YJv.oJ2>(objects).X0TH();
        }

        public override void Commit()
        {
            // Filling the target order here, before the layer moves, means base Commit finds it
            // already set and skips its own computation. The order is therefore derived from the
            // diagram as it stood before the objects changed layer.
            if (this.Lv0X() == null && this.hvvy() == null)
                this.Dv0A(this.Diagram.DiagramObjects.j0WE(this.Objects, this.pvvt()));
            if (this.sourceLayer != null)
                this.sourceLayer.Remove((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.Objects);
            if (this.artboardParentLayer != null)
                this.artboardParentLayer.Add((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.Objects);
            base.Commit();
        }

        public override void RollBack()
        {
            // Undoes Commit in reverse: leave the parent layer, return to the source layer, then
            // let the base restore the previous diagram order.
            if (this.isArtboard)
            {
                if (this.artboardParentLayer != null)
                    this.artboardParentLayer.Remove((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.Objects);
                if (this.sourceLayer != null)
                    this.sourceLayer.Add((System.Collections.Generic.IEnumerable<YJv.oJ2>)this.Objects);
            }
            base.RollBack();
        }
    }
}
