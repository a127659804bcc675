namespace CBn
{
    
    /// <summary>
    /// Floating hint panel drawn as a rounded box with a one-pixel border; its own cursor getter
    /// ignores any value assigned through the setter.
    /// </summary>
    public class XBx : Ywq.Gwu
    {
        internal readonly d0w.o0W layoutPanel;
        
        internal readonly eCr.MCy messageLabel;
        
        internal readonly eCr.MCy actionLabel;
        
        internal readonly sWC.MWO dismissButton;
        
        private static readonly xrnm.wrnp DefaultPanelSize;
        
        private static readonly xrnm.wrnp FallbackSize;
        
        public override srkn.frkx Cursor
        {
            get
            {
                return srkn.frkx.Oc9I();
            }
            set
            {
                base.Cursor = value;
            }
        }
        
        protected override void NFd4(System.EventArgs args)
        {
            this.WYUT(false, false);
            base.NFd4(args);
        }
        
        public override void OnPaint(N7s.v7P args)
        {
            lrbk.FrbA graphics = args.OqSN();
            ShapeGeometry.ShapePath pen = new ShapeGeometry.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
            pen.RoundedRectangle(this.xYLk().Jc7W(), 2d, Quaratia.Platform.Position.All);
            // The fill colour depends on FYQh, so the panel switches between the toolbox header
            // colour and the publish popup background.
            graphics.kFQ9(new FrKM.ErKs(this.FYQh() ? hOX.TOf.Uqam().FloatingToolboxHeaderColor : hOX.TOf.Uqam().PublishPopupBackgroundColor), pen);
            // The border is stroked after the fill so that it stays visible on top of the
            // background.
            graphics.yF5q(new Rendering.Stroke(hOX.TOf.Uqam().CoachMarkBackgroundColor, 1d), pen);
            base.OnPaint(args);
        }
        
        static XBx()
        {
            Lraj.eraw.uYtZJ6();
            // Default panel size is 150 by 65.
            XBx.DefaultPanelSize = new xrnm.wrnp(150d, 65d);
            XBx.FallbackSize = W0Z.h0B.POir;
        }
    }
}
