namespace Px4a
{
    /// <summary>
    /// The drawing layer of one diagram on a panel (build C). The diagram draws itself into the
    /// layer's context through its label event, and its zoom events zoom the layer's bitmap.
    /// </summary>
    public class Qx4u : hx4G.Vx48
    {
        private readonly lxqj.DiagramBase diagram;

        public Qx4u(rxLf.IPanelRenderer owner, lxqj.DiagramBase diagram)
            : base(owner)
        {
            this.diagram = diagram;
            diagram.Zoomed += OnZoomed;
        }

        public lxqj.DiagramBase LBi8()
        {
            return diagram;
        }

        public override string Name => diagram.Name;

        public override void hCHo(mxL9.QxLE context)
        {
            diagram.RaiseLabelEvent(context);
        }

        /// <summary>
        /// While a zoom runs, the bitmap is only scaled about the anchor. When it finishes, the
        /// bitmap goes back to its own scale and the whole layer is drawn again.
        /// </summary>
        private void OnZoomed(object sender, QxqT.缩放事件数据 e)
        {
            if (e.IsFinish)
            {
                Zoom(1.0, global::Geometry.Vector2D.Zero);
                jBic(null);
                return;
            }

            Zoom(e.Scale, e.Anchor);
        }
    }
}
