namespace s02
{
    /// <summary>
    /// Base of the editor's hot zones: areas drawn over the canvas that react to the mouse.
    /// Build C's twin is LSO.Zone; the members below keep its order and behaviour under the
    /// names build B's callers use.
    /// </summary>
    public abstract class u0C
    {
        private bool isActive;

        private int order;

        private bool visible;

        private Quaratia.Platform.MovementFreedom movementFreedom;

        private srkn.frkx style;

        private Vrk8.mrka contextMenu;

        private qrxm.Irxp bounds;

        protected u0C(sQP.HQ4 editor)
        {
            Lraj.eraw.uYtZJ6();
            // Zones start visible, with empty bounds at the origin.
            visible = true;
            bounds = new qrxm.Irxp(DrxM.prxs.Pc7C, 0d);
            Editor = editor;
            qFj5(srkn.frkx.ac9G());
        }

        public sQP.HQ4 Editor { get; }

        /// <summary>
        /// How the zone follows the zoom (build C: Zone.GetScalingMode); by default it scales
        /// with the page.
        /// </summary>
        protected virtual Quaratia.Platform.ScalingMode qFj3()
        {
            return Quaratia.Platform.ScalingMode.Scalable;
        }

        /// <summary>Build C: Zone.SetActive.</summary>
        protected void COSD(bool active)
        {
            isActive = active;
        }

        internal int JOSv()
        {
            return order;
        }

        internal void vOSX(int value)
        {
            order = value;
        }

        /// <summary>
        /// The drawing layer (build C: Zone.GetPriority). Zones at layer 1 or below are drawn in
        /// the first pass, higher ones later in layer order; an active zone ranks above an
        /// inactive one: 1 versus 0.
        /// </summary>
        public virtual int qFjB()
        {
            if (!isActive)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// The point the editor records when the zone is pressed (build C: Zone.GetCenter).
        /// </summary>
        public virtual irxv.srxh gF8P()
        {
            return fOSb().Center;
        }

        public virtual bool Visible
        {
            get { return visible; }
            set
            {
                // Only an actual change is reported, so setting the same value again does nothing.
                if (visible == value)
                {
                    return;
                }
                visible = value;
                gF8K();
            }
        }

        /// <summary>
        /// The axis a drag of this zone follows; None means the zone is not dragged (build C:
        /// Zone.GetMovementFreedom).
        /// </summary>
        public virtual Quaratia.Platform.MovementFreedom MF8J()
        {
            return movementFreedom;
        }

        public virtual void SF8B(Quaratia.Platform.MovementFreedom value)
        {
            movementFreedom = value;
        }

        /// <summary>
        /// The cursor over the zone (build C: Zone.GetStyle); the arrow by default.
        /// </summary>
        public virtual srkn.frkx RFjd()
        {
            return style;
        }

        public virtual void qFj5(srkn.frkx cursor)
        {
            style = cursor;
        }

        /// <summary>The menu the zone shows on a right click; none by default.</summary>
        public virtual Vrk8.mrka eFjW()
        {
            return contextMenu;
        }

        public virtual void kFjH(Vrk8.mrka menu)
        {
            contextMenu = menu;
        }

        /// <summary>
        /// Called after the zone changed: its bounds or its visibility (build C: Zone.OnChanged).
        /// </summary>
        public virtual void gF8K()
        {
        }

        /// <summary>
        /// Stored bounds are in page units. This returns them after any zoom compensation
        /// (build C: Zone.GetBounds).
        /// </summary>
        public qrxm.Irxp fOSb()
        {
            return ApplyScaling(bounds);
        }

        private qrxm.Irxp ApplyScaling(qrxm.Irxp shape)
        {
            Quaratia.Platform.ScalingMode mode = qFj3();
            if (!l50.i5Q.fqR0(mode) || Editor == null)
            {
                return shape;
            }
            // With no diagram the zoom reads as 1, so the shape comes back unscaled.
            double zoom = Editor.xGCy();
            if (System.Math.Abs(zoom - 1d) < 1E-05)
            {
                return shape;
            }
            // The size changes by size * (1/zoom - 1), which cancels the zoom: at zoom 2 a
            // 10-unit shape becomes 5 units and still draws 10 pixels wide. The anchor the mode
            // names keeps its place.
            double factor = 1d / zoom - 1d;
            DrxM.prxs rect = shape.pcG6();
            DrxM.prxs resized = new DrxM.prxs(rect.Location, rect.Width + rect.Width * factor, rect.Height + rect.Height * factor);
            // The pivot keeps the same offset from the centre as before the resize.
            qrxm.Irxp scaled = new qrxm.Irxp(resized, resized.Center + (shape.MFWJ() - shape.Center), shape.Rotation);
            Quaratia.Platform.Position anchor = l50.i5Q.pqij(mode);
            scaled = scaled + (Corner(shape, anchor) - Corner(scaled, anchor));
            if (l50.i5Q.Sqir(mode))
            {
                // In this mode the location moves by the same factor, so the position also stays
                // put on screen.
                return scaled + scaled.Location * factor;
            }
            return scaled;
        }

        private static irxv.srxh Corner(qrxm.Irxp shape, Quaratia.Platform.Position anchor)
        {
            switch (anchor)
            {
                case Quaratia.Platform.Position.Center:
                    return shape.Center;
                case Quaratia.Platform.Position.BottomRight:
                    return shape.YFWe();
                case Quaratia.Platform.Position.BottomLeft:
                    return shape.GFWh();
                default:
                    return shape.OFWM();
            }
        }

        /// <summary>
        /// Replaces the bounds (build C: Zone.SetBounds).
        /// </summary>
        public void nOST(qrxm.Irxp shape)
        {
            bounds = shape;
            gF8K();
        }

        /// <summary>
        /// Replaces the bounds by an unturned rect (build C: Zone.SetRectangle).
        /// </summary>
        public void LOSZ(DrxM.prxs rectangle)
        {
            nOST(new qrxm.Irxp(rectangle, 0d));
        }

        /// <summary>
        /// Replaces the bounds by the shape: a plain rect as such, any other shape must be a
        /// rotated rect, otherwise the cast throws (build C: Zone.SetGeometry).
        /// </summary>
        public void mOSP(zrxP.Erx4 geometry)
        {
            if (geometry is DrxM.prxs rectangle)
            {
                LOSZ(rectangle);
                return;
            }
            nOST((qrxm.Irxp)geometry);
        }

        /// <summary>The editor's current interaction context (build C: Zone.GetContext).</summary>
        protected P09.T0R HOSa()
        {
            return Editor.dGCA();
        }

        /// <summary>Whether the point lies in the zone (build C: Zone.Contains).</summary>
        public bool lOSW(irxv.srxh point)
        {
            return fOSb().Contains(point);
        }

        /// <summary>
        /// The zone dragged by (dx, dy) from where the press started (build C: Zone.Scaled).
        /// </summary>
        public virtual void EFjY(double dx, double dy, irxv.srxh origin)
        {
        }

        /// <summary>
        /// By default the graphics argument is ignored and the call goes to the three-argument
        /// overload.
        /// </summary>
        public virtual void EFjY(double dx, double dy, irxv.srxh origin, lrbk.FrbA graphics)
        {
            EFjY(dx, dy, origin);
        }

        /// <summary>The drag of the zone ended after moving it by (dx, dy) (build C: Zone.Moved).</summary>
        public virtual void Moved(double dx, double dy)
        {
        }

        /// <summary>Build C: Zone.HandlesButton.</summary>
        public virtual bool MFjQ(Quaratia.Platform.AxMouseButtons buttons = Quaratia.Platform.AxMouseButtons.Left)
        {
            return false;
        }

        /// <summary>
        /// Whether a drag of this zone snaps to the grid, guides and objects (build C: Zone.WCUw).
        /// </summary>
        public virtual bool bFjK()
        {
            return false;
        }

        /// <summary>
        /// The unturned bounds taken into device units through graphics and rounded (build C:
        /// Zone.GetDeviceRect).
        /// </summary>
        internal DrxM.prxs oOSw(lrbk.FrbA graphics)
        {
            return lrVk.hrVA.bnXJ(fOSb().pcG6(), graphics);
        }

        /// <summary>
        /// Mouse wheel turned over the zone; true when the zone took the turn (build C:
        /// Zone.HCSq).
        /// </summary>
        public virtual bool TF8r(K7T.C7v e)
        {
            return false;
        }

        /// <summary>
        /// True when the zone acts only while the editor allows editing; such a zone ignores
        /// presses in a read-only editor (build C: Zone.lCSo).
        /// </summary>
        public virtual bool xF80()
        {
            return true;
        }

        /// <summary>
        /// The pointer entered the zone (build C: Zone.jCSB).
        /// </summary>
        public virtual bool fF8Y()
        {
            return false;
        }

        /// <summary>
        /// The pointer left the zone (build C: Zone.OCST).
        /// </summary>
        public virtual bool qF8v()
        {
            return false;
        }

        /// <summary>
        /// Left button pressed on the zone at the point; true when the zone took the press
        /// (build C: Zone.xCUT).
        /// </summary>
        public virtual bool qFjv(irxv.srxh p)
        {
            return false;
        }

        /// <summary>
        /// Right button pressed on the zone at the point; true when the zone took the press
        /// (build C: Zone.fCUq).
        /// </summary>
        public virtual bool BFjr(irxv.srxh p)
        {
            return false;
        }

        /// <summary>
        /// The pointer moved to the point while the zone holds the press (build C: Zone.KCUW).
        /// </summary>
        public virtual bool oFjm(irxv.srxh p)
        {
            return false;
        }

        /// <summary>Left button released over the zone (build C: Zone.vCUg).</summary>
        public virtual bool EFjN()
        {
            return false;
        }

        /// <summary>Right button released over the zone (build C: Zone.CCUr).</summary>
        public virtual bool kFjI()
        {
            return false;
        }

        /// <summary>
        /// Second press on the zone pressed last (double click); true when the zone acted on it
        /// (build C: Zone.BCSX).
        /// </summary>
        public virtual bool CF83()
        {
            return false;
        }

        public abstract void Render(lrbk.FrbA graphics);
    }
}
