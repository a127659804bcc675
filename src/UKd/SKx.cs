namespace UKd
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Platform;
    using cSr;
    using gxqi;
    using Ix7j;
    using ISP;
    using MS3;
    using nxqb;
    using PM6;
    using YJv;
    using vxqL = global::Geometry.Vector2D;

    /// <summary>
    /// Selection editor of build C (the readable twin is SelectionEditor): eight resizing handles
    /// round the selection and the location/size tooltip shown while it is resized.
    /// </summary>
    public class SKx : DiagramMode
    {
        private bool allLocked;
        /// <summary>
        /// The objects taking part in the current resize.
        /// </summary>
        public readonly List<Quaratia.DocumentModel.Objects.DiagramObject> OykG;
        private readonly dWw resizeTooltip;

        public SKx(RMZ editor)
            : base(editor, true)
        {
            allLocked = true;
            OykG = new List<Quaratia.DocumentModel.Objects.DiagramObject>();
            AddHotZone(new PWn(this, Position.TopLeft));
            AddHotZone(new PWn(this, Position.Top));
            AddHotZone(new PWn(this, Position.TopRight));
            AddHotZone(new PWn(this, Position.Left));
            AddHotZone(new PWn(this, Position.Right));
            AddHotZone(new PWn(this, Position.BottomLeft));
            AddHotZone(new PWn(this, Position.Bottom));
            AddHotZone(new PWn(this, Position.BottomRight));
            resizeTooltip = new dWw(this) { Visible = false };
            AddHotZone(resizeTooltip);
            // Selection changes and view changes both rebuild the handles.
            editor.hMzf(new EventHandler(OnRefreshNeeded));
            editor.AddHandlerFour(new EventHandler(OnRefreshNeeded));
        }

        /// <summary>
        /// Whether a component (dynamic panel) instance is being edited in place.
        /// </summary>
        internal bool Aykg()
        {
            return ((RMZ)Editor).UMzg();
        }

        private IEnumerable<PWn> ResizingZones => HotZones.OfType<PWn>();

        private void OnRefreshNeeded(object sender, EventArgs e)
        {
            resizeTooltip.Visible = false;
            XykR();
        }

        private void PositionZones(IPointQuad rect)
        {
            foreach (PWn zone in ResizingZones)
            {
                zone.UpdateLocation(rect);
            }
        }

        private void SetZonesVisible(bool visible)
        {
            foreach (PWn zone in ResizingZones)
            {
                zone.Visible = visible;
            }
        }

        /// <summary>
        /// One object gives its own turned box; several give the rectangle round all of them.
        /// </summary>
        private static IPointQuad GetSelectionBounds(nF8.qFa selection)
        {
            if (selection.Count == 1)
            {
                return selection[0].SizingRect;
            }
            return selection.g0W5();
        }

        public void XykR()
        {
            nF8.qFa selection;
            if (!Aykg())
            {
                selection = Editor.Selection;
            }
            else
            {
                selection = new nF8.qFa(Editor.zMzx());
            }
            // With no selection, or a selection not directly on a page, every handle is hidden and
            // the selection counts as locked, so the handles give the default cursor.
            if (selection == null || selection.Count == 0 || !(selection[0].R0Tc() is pJE.tJh))
            {
                SetZonesVisible(false);
                allLocked = true;
                return;
            }
            PositionZones(GetSelectionBounds(selection));
            allLocked = selection.All(obj => obj.IsLocked);
            // Handles are hidden for connectors but are still positioned, and allLocked is still
            // set.
            if (selection.OfType<Quaratia.DocumentModel.Objects.Connector>().Any())
            {
                SetZonesVisible(false);
                return;
            }
            MovementFreedom freedom = allLocked ? MovementFreedom.None : MovementFreedom.All;
            if (selection.Count == 1)
            {
                oJ2 obj = selection[0];
                freedom = obj.IsLocked ? MovementFreedom.None : obj.SizingFreedoms;
            }
            bool hasDynamicPanel = selection.OfType<Quaratia.DocumentModel.Objects.DynamicPanel>().Any();
            foreach (PWn zone in ResizingZones)
            {
                // A handle is shown when its freedom overlaps what the selection allows. It is
                // drawn as autofit when the selection's axis carries the autofit (Semi) bit.
                MovementFreedom zoneFreedom = zone.GetMovementFreedom();
                zone.Visible = (freedom & zoneFreedom & MovementFreedom.All) != MovementFreedom.None;
                zone.IsAutoFit = (G2e.a2K.Horizontal(zoneFreedom) && (freedom & MovementFreedom.SemiHorizontal) != MovementFreedom.None)
                    || (G2e.a2K.Vertical(zoneFreedom) && (freedom & MovementFreedom.SemiVertical) != MovementFreedom.None);
                zone.HasDynamicPanel = hasDynamicPanel;
            }
        }

        /// <summary>
        /// Draws the location/size tooltip box: a 230-alpha panel with a one-unit border, the
        /// location text indented 10 and the size text 5 units after it.
        /// </summary>
        internal static void zykx(jx7C renderer, Qxqy bounds, TooltipLabel locationLabel, TooltipLabel sizeLabel)
        {
            Themes.ColorTheme colors = norratra.HtN.avcn();
            renderer.tCym(new bxAi.MxAy(colors.StrongContrastUiColor.WithAlpha(230)), bounds);
            renderer.JCyH(new global::Strokes.StrokePen(colors.PrimaryBorderColor, 1d), bounds);
            pxAF.gxAJ font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 9d);
            yxAb.GxAR textBrush = new bxAi.MxAy(colors.PrimaryTextColor);
            renderer.fCxL(locationLabel.Text, font, textBrush, new Qxqy(bounds.X + 10d, bounds.Y + 3d, locationLabel.yyjV, bounds.Height - 4d), bxAt.VxAv.Default);
            renderer.fCxL(sizeLabel.Text, font, textBrush, new Qxqy(bounds.X + locationLabel.yyjV + 15d, bounds.Y + 3d, sizeLabel.yyjV, bounds.Height - 4d), bxAt.VxAv.Default);
        }

        /// <summary>
        /// One resizing handle at a corner or edge midpoint of the selection.
        /// </summary>
        public class PWn : ModeHotZone
        {
            private readonly SKx owner;
            private readonly Position position;
            private bool isAutoFit;
            private bool hasDynamicPanel;

            public PWn(SKx owner, Position position)
                : base(owner)
            {
                this.owner = owner;
                this.position = position;
                // A corner sets both directions, because each side adds its own axis.
                MovementFreedom freedom = MovementFreedom.None;
                if (position.HasFlag(Position.Left) || position.HasFlag(Position.Right))
                {
                    freedom |= MovementFreedom.Horizontal;
                }
                if (position.HasFlag(Position.Top) || position.HasFlag(Position.Bottom))
                {
                    freedom |= MovementFreedom.Vertical;
                }
                SetMovementFreedom(freedom);
            }

            public Position Position => position;

            internal bool IsAutoFit
            {
                get { return isAutoFit; }
                set { isAutoFit = value; }
            }

            internal bool HasDynamicPanel
            {
                get { return hasDynamicPanel; }
                set { hasDynamicPanel = value; }
            }

            protected override ScalingMode GetScalingMode() => ScalingMode.FixedCenter;

            /// <summary>
            /// A locked selection keeps the default cursor; otherwise the resize cursor of the
            /// handle's position turned by the selection's rotation.
            /// </summary>
            public override bxT8.rxTa GetStyle()
            {
                if (owner.allLocked)
                {
                    return base.GetStyle();
                }
                return G2e.a2K.Cursor(G2e.a2K.Rotate(Position, Rotation));
            }

            public override void Render(jx7C context)
            {
                Qxqy bounds = GetDeviceRect(context);
                // The handle is snapped to whole pixels and drawn at 7x7, one pixel inside its
                // 8-pixel zone.
                using (IDisposable disposable = exQj.dxQC.fm6d(context, default(vxqL)))
                {
                    exQj.dxQC.hmrG(context, new Qxqy(bounds.Location.Round(0, MidpointRounding.AwayFromZero) + 1d, 7d, 7d), owner.allLocked, IsAutoFit, HasDynamicPanel);
                }
            }

            /// <summary>
            /// The handle sits on the rectangle shrunk by one screen pixel in document units
            /// (1/zoom), so it lines up with the pixels drawn for the border; edge-midpoint
            /// handles are rounded up along the edge so they do not straddle half a unit.
            /// </summary>
            internal void UpdateLocation(IPointQuad rect)
            {
                double pixel = 1d / Editor.BMAA();
                vxqL location = rect.gChX(rect.Size - new global::Quaratia.SizeD(pixel, pixel), Position.TopLeft)[Position];
                if (Position == Position.Left || Position == Position.Right)
                {
                    location.Y = Math.Ceiling(location.Y);
                }
                if (Position == Position.Top || Position == Position.Bottom)
                {
                    location.X = Math.Ceiling(location.X);
                }
                double handleSize = 8d / Editor.BMAA();
                SetRectangle(new Qxqy(location.X - handleSize / 2d, location.Y - handleSize / 2d, handleSize, handleSize));
            }

            /// <summary>
            /// Hovering a visible handle shows the tooltip with the selection's bounds.
            /// </summary>
            public override bool jCSB()
            {
                if (!Visible)
                {
                    return true;
                }
                if (!owner.Aykg())
                {
                    owner.resizeTooltip.Qyj8(Editor.Selection.g0W5());
                    owner.resizeTooltip.Visible = true;
                }
                return true;
            }

            public override bool OCST()
            {
                owner.resizeTooltip.Visible = false;
                return true;
            }

            /// <summary>
            /// Abandons a resize: the handles go back to the selection's bounds, and the tooltip
            /// is hidden.
            /// </summary>
            public void gyjT()
            {
                owner.XykR();
                owner.resizeTooltip.Visible = false;
            }
        }

        /// <summary>
        /// The location/size tooltip, placed near the rectangle it describes.
        /// </summary>
        public class dWw : DrawingHotZone
        {
            public dWw(DiagramMode owner)
                : base(owner)
            {
            }

            public override bool Visible
            {
                get
                {
                    if (!base.Visible)
                    {
                        return false;
                    }
                    return Mode.Editor.ShowLocSizeTooltip;
                }
            }

            protected override ScalingMode GetScalingMode() => ScalingMode.FixedSize;

            /// <summary>
            /// Shows the rectangle's location and size and places the box near it.
            /// </summary>
            public void Qyj8(Qxqy bounds)
            {
                DisplayedBounds = bounds;
                PlaceNear(bounds);
            }

            /// <summary>
            /// The box goes 15 px right and 37 px above the bottom-right corner, measured on
            /// screen, but never above the rectangle's top.
            /// </summary>
            private void PlaceNear(Qxqy bounds)
            {
                vxqL location = bounds[Position.BottomRight] + new vxqL(15d, -37d) / Editor.BMAA();
                location.Y = Math.Max(bounds.Top, location.Y);
                SetRectangle(new Qxqy(location, JyiL.yyjV + ryiz.yyjV + 20d, 37d));
            }

            protected override void Render(jx7C renderer, Qxqy bounds)
            {
                zykx(renderer, bounds, JyiL, ryiz);
            }
        }

        /// <summary>
        /// One line of tooltip text and its estimated width.
        /// </summary>
        public class TooltipLabel
        {
            public string Text;
            public double yyjV;

            public TooltipLabel()
            {
                Set("");
            }

            /// <summary>
            /// The width is estimated at 8 units per character of the longest line, minus one
            /// character; for the empty initial text this is -8.
            /// </summary>
            public void Set(string label)
            {
                Text = label;
                string[] lines = Text.Split(new[] { '\n' }, StringSplitOptions.None);
                yyjV = (lines.Max(line => line.Length) - 1) * 8;
            }
        }
    }
}
