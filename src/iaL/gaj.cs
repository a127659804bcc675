namespace iaL
{
    // The outline node of a repeater; its children are the objects of the repeater's base diagram.
    public class gaj : kaa.Pau
    {
        private Quaratia.DocumentModel.Objects.Repeater Repeater
        {
            get { return this.nC6p() as Quaratia.DocumentModel.Objects.Repeater; }
        }

        public pJE.tJh Diagram
        {
            get { return this.Repeater?.BaseDiagram; }
        }

        public override void wC6C(YJv.oJ2 a)
        {
            if (this.Repeater != null)
            {
                this.Diagram.DiagramObjects.Y0WX(new System.EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                this.Diagram.DiagramObjects.a0WL(new System.EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                this.Diagram.DiagramObjects.h0Bt(new System.EventHandler<uv8.Tvu<YJv.oJ2>>(this.OnDiagramObjectsChanged));
            }
            base.wC6C(a);
            if (this.Repeater != null)
            {
                this.Diagram.DiagramObjects.w0Wp(new System.EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                this.Diagram.DiagramObjects.m0Wj(new System.EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                this.Diagram.DiagramObjects.J0Bw(new System.EventHandler<uv8.Tvu<YJv.oJ2>>(this.OnDiagramObjectsChanged));
            }
        }

        private void OnDiagramObjectsChanged(object sender, uv8.Tvu<YJv.oJ2> e)
        {
            this.GetController().QCRL();
        }

        private void OnDiagramObjectChanged(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            this.GetController().QCRL();
        }
    }
}
