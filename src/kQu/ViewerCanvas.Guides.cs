/*
 * Shows ruler guides on the canvas as draggable hot zones (u8Q), one per RulerGuide, plus a
 * placeholder zone for guides dragged out of a ruler and a floating j80 label that shows a guide's
 * axis and position. Guides come from the current diagram's guide collection and the page's
 * DocumentReference. AttachGuides builds zones and subscribes to add/remove events, and
 * DetachGuides reverses that. User actions such as drag, drop, delete, lock, cut, copy and paste
 * do not edit guides here; they call Editor methods, and zones follow the model back through the
 * value and change handlers. The selectedGuides list is shared with every zone, and each selection
 * change recolors the affected zones through tOpk and raises selectionChanged.
 */
namespace kQu
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;

    public partial class YQ6 : E0G.Q0q
    {
        /// <summary>
        /// Page whose DocumentReference holds the page-size guides. MO2p swaps it and detaches the
        /// old page's guides first. Null means no page, but View, AdaptiveViewSet and gO2i
        /// dereference it without a check.
        /// </summary>
        private CRD.DesignDocument page;
        /// <summary>
        /// Placeholder zone for a guide being dragged out of a ruler. It has no RulerGuide, so lOpb
        /// is true for it. It stays hidden outside that drag, and IsNotNewGuide keeps it out of
        /// GetGuideZones.
        /// </summary>
        public readonly u8Q aOg2;
        /// <summary>
        /// Maps each bound model guide to its zone. AddGuide fills it and RemoveGuide/RemoveZone
        /// empty it. The handlers use the indexer, so an event for an unmapped guide throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<RulerGuides.RulerGuide, u8Q> guideZones;
        /// <summary>
        /// Built once with isPageSizeGuide true and reused across pages. AddGuide binds it when an
        /// incoming guide's id equals pageHeightGuideId.
        /// </summary>
        private readonly u8Q pageHeightGuide;
        /// <summary>
        /// Same as the height zone, but vertical, and bound when the guide id equals
        /// pageWidthGuideId.
        /// </summary>
        private readonly u8Q pageWidthGuide;
        /// <summary>
        /// Context menu attached to every regular zone in AddGuide. It holds the delete and lock
        /// items, a separator and menuSource's entries.
        /// </summary>
        private readonly Vrk8.mrka guideMenu;
        private readonly DrkD.irkI deleteItem;
        private readonly DrkD.irkI lockItem;
        /// <summary>
        /// Current selection, in insertion order. AddToSelection does not check for duplicates, so
        /// callers clear the list first or skip zones that are already selected.
        /// </summary>
        private readonly List<u8Q> selectedGuides;
        /// <summary>
        /// Static copy of isRemovingGuide, written only by SetRemovingGuide and shared by all
        /// instances. u8Q.TOvG reads it.
        /// </summary>
        public static bool YOge;
        /// <summary>
        /// The four guide colors start from the Gei.deX settings. Their setters recolor only the
        /// zones of that kind.
        /// </summary>
        private XrKJ.WrKo pageGuideColor;
        private XrKJ.WrKo globalGuideColor;
        private XrKJ.WrKo adaptiveGuideColor;
        private XrKJ.WrKo printGuideColor;
        /// <summary>
        /// Weak event for selection changes. Handlers are added through pOgj and removed through
        /// KOg7.
        /// </summary>
        private readonly EventHelpers.WeakEvent selectionChanged;
        /// <summary>
        /// Id of the RulerGuide created for the page width; Guid.Empty while none exists.
        /// UpdatePageSizeGuide updates it by ref.
        /// </summary>
        private Guid pageWidthGuideId;
        private Guid pageHeightGuideId;
        /// <summary>
        /// Diagram whose guide collection is attached, swapped by MO2S. GetOriginOffset reads its
        /// origin for global, adaptive and print guides.
        /// </summary>
        private mRL.NRt currentDiagram;
        /// <summary>
        /// True while a guide is dragged from a ruler onto the canvas. fO2N sets it and also
        /// informs the Editor.
        /// </summary>
        private bool isDraggingFromRuler;
        private readonly j80 guideLabel;
        /// <summary>
        /// True while a dragged guide is outside the canvas area, so that releasing it deletes the
        /// selected guides instead of moving them.
        /// </summary>
        private bool isRemovingGuide;

        /// <summary>
        /// Hot zone for one guide line. A zone with no RulerGuide is the ruler-drag placeholder.
        /// Zones with isPageSizeGuide set are fixed page-size lines. All other zones are regular
        /// guides that can be selected, dragged, locked and deleted. Value is in canvas units and
        /// includes any origin offset.
        /// </summary>
        public class u8Q : y0d.k03
        {
            private readonly YQ6 owner;
            private bool isDragging;
            /// <summary>
            /// Static, so it holds the drag state most recently set by any zone's MOvj, not by this
            /// zone alone.
            /// </summary>
            private static bool wasDragging;
            private readonly bool isPageSizeGuide;
            private bool showLocation;
            private XrKJ.WrKo color;
            private RulerGuides.RulerGuide guide;
            private Quaratia.Platform.Orientation orientation;
            private double position;
            public bool BOpm() { return isPageSizeGuide; }
            /// <summary>
            /// The global ShowGuideLocations setting wins: while it is on, POpL(false) cannot hide
            /// this zone's location.
            /// </summary>
            public bool qOpQ() { return showLocation || Gei.deX.ShowGuideLocations; }
            public void POpL(bool show)
            {
                // Skipping an unchanged value avoids a ruler repaint. Rulers repaint only for
                // visible zones.
                if (show == showLocation)
                {
                    return;
                }
                showLocation = show;
                if (Visible)
                {
                    InvalidateRulers();
                }
            }
            /// <summary>
            /// The setter ignores unchanged values; otherwise it calls gF8K, which also repaints
            /// the ruler for this orientation.
            /// </summary>
            internal XrKJ.WrKo Color
            {
                get
                {
                    return color;
                }
                private set
                {
                    if (color == value)
                    {
                        return;
                    }
                    color = value;
                    gF8K();
                }
            }
            public RulerGuides.RulerGuide AOpf()
            {
                return guide;
            }
            /// <summary>
            /// Binding recolors at once, so a newly added zone shows its kind's color before it is
            /// ever selected.
            /// </summary>
            public void bOpT(RulerGuides.RulerGuide newGuide)
            {
                guide = newGuide;
                UpdateColor();
            }
            /// <summary>
            /// Picks the color in a fixed priority: print, then adaptive, then global, then page. A
            /// guide that is both print and global gets the print color. It reads AOpf() without a
            /// null check, so it assumes a bound guide.
            /// </summary>
            private void UpdateColor()
            {
                if (AOpf().Dg5N())
                {
                    vOSX(20481);
                    Color = owner.PrintGuideColor;
                }
                else if (AOpf().ag5C())
                {
                    vOSX(20482);
                    Color = owner.AdaptiveGuideColor;
                }
                else if (AOpf().Ug5D())
                {
                    vOSX(20483);
                    Color = owner.GlobalGuideColor;
                }
                else
                {
                    vOSX(20484);
                    Color = owner.PageGuideColor;
                }
            }
            /// <summary>
            /// Starts with the selected color and the global location setting. bOpT or tOpk later
            /// sets the color for the guide's kind.
            /// </summary>
            public u8Q(YQ6 owner, bool isPageSizeGuide = false)
                : base(owner)
            {
                showLocation = Gei.deX.ShowGuideLocations;
                this.owner = owner;
                this.isPageSizeGuide = isPageSizeGuide;
                vOSX(20485);
                Color = Gei.deX.SelectedGuideColor;
            }
            /// <summary>
            /// For the placeholder, "global" is decided live: it is true only while dragging with
            /// Control held. This matches the Control check in Moved that passes the global flag to
            /// CreateGuide.
            /// </summary>
            private bool IsGlobal()
            {
                if (lOpb())
                {
                    return GOvr() && Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2());
                }
                return AOpf().Ug5D();
            }
            private bool IsAdaptive() { return AOpf() != null && AOpf().ag5C(); }
            private bool IsPrint() { return AOpf() != null && AOpf().Dg5N(); }
            /// <summary>
            /// A zone without a guide counts as in view. Otherwise the guide's ag5T decides, using
            /// the owner's adaptive view set and view.
            /// </summary>
            private bool IsInCurrentView() { return AOpf() == null || AOpf().ag5T(owner.AdaptiveViewSet, owner.View); }
            public override bool Visible
            {
                // Page-size zones ignore base visibility. They follow the print-guide setting when
                // gO2i accepts their guide, and the adaptive setting otherwise. Other zones need
                // base Visible and the current view, then follow the global or page setting.
                get
                {
                    if (BOpm())
                    {
                        if (owner.gO2i(AOpf()))
                        {
                            return owner.Editor.ShowPrintGuides;
                        }
                        return owner.Editor.ShowAdaptiveGuides;
                    }
                    if (base.Visible)
                    {
                        if (IsInCurrentView())
                        {
                            if (IsGlobal())
                            {
                                return owner.Editor.ShowGlobalGuides;
                            }
                            return owner.Editor.ShowPageGuides;
                        }
                    }
                    return false;
                }
                set
                {
                    base.Visible = value;
                }
            }
            protected override Quaratia.Platform.ScalingMode qFj3()
            {
                return Quaratia.Platform.ScalingMode.FixedUpperLeft;
            }
            /// <summary>
            /// Called after every selection change. Selected zones get SelectedGuideColor; all
            /// others return to their kind's color.
            /// </summary>
            public void tOpk()
            {
                if (GOpt())
                {
                    vOSX(20485);
                    Color = Gei.deX.SelectedGuideColor;
                }
                else
                {
                    UpdateColor();
                }
            }
            /// <summary>
            /// Scales the base result by JOSv() minus 20480. For example, if JOSv() returned 20483,
            /// the result would be three times the base value.
            /// </summary>
            public override int qFjB()
            {
                return (JOSv() - 20480) * base.qFjB();
            }
            public override void Render(lrbk.FrbA graphics)
            {
                // Vertical adaptive guides are not drawn at all. Horizontal adaptive guides are
                // drawn with a medium dash.
                if (IsAdaptive() && l50.i5Q.Vertical(Orientation))
                {
                    return;
                }
                DrxM.prxs bounds = oOSw(graphics);
                using (lrVk.hrVA.vnvN(graphics, default(irxv.srxh)))
                {
                    var pen = new Rendering.Stroke(Color, 1);
                    if (IsAdaptive())
                    {
                        l50.i5Q.NqRS(pen, Quaratia.Platform.LineStyle.MediumDash);
                    }
                    // A vertical line runs down the left edge of the bounds; a horizontal line
                    // runs along the top edge. Both use a 1-unit stroke.
                    if (l50.i5Q.Vertical(Orientation))
                    {
                        graphics.dF52(pen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
                    }
                    else
                    {
                        graphics.dF52(pen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
                    }
                }
            }
            public Quaratia.Platform.Orientation Orientation
            {
                get
                {
                    return orientation;
                }
                set
                {
                    orientation = value;
                }
            }
            public double Value
            {
                get
                {
                    return position;
                }
                // Setting Value always recomputes the bounds, which also repaints the rulers.
                set
                {
                    position = value;
                    UpdateBounds();
                }
            }
            /// <summary>
            /// Also repaints the ruler, so its marker for this guide follows color and drag-state
            /// changes.
            /// </summary>
            public override void gF8K()
            {
                base.gF8K();
                InvalidateRulers();
            }
            private void InvalidateRulers()
            {
                // Vertical guides repaint the ruler held in jGzB, and horizontal guides the one in
                // PGzb.
                if (l50.i5Q.Vertical(Orientation))
                {
                    Editor.jGzB.WYUT(false, false);
                }
                else
                {
                    Editor.PGzb.WYUT(false, false);
                }
            }
            public bool lOpb()
            {
                return AOpf() == null;
            }
            /// <summary>
            /// Unlike IsLocked, this ignores the guide's own Locked flag. A per-guide locked zone
            /// is therefore not fixed: it can still be pressed and selected, and it shows the Lock
            /// cursor.
            /// </summary>
            private bool IsFixed()
            {
                if (BOpm())
                {
                    return true;
                }
                if (lOpb())
                {
                    return false;
                }
                return owner.Editor.LockGuides;
            }
            public bool IsLocked
            {
                get
                {
                    if (BOpm())
                    {
                        return true;
                    }
                    if (lOpb())
                    {
                        return false;
                    }
                    if (owner.Editor.LockGuides)
                    {
                        return true;
                    }
                    return AOpf().Locked;
                }
            }
            /// <summary>
            /// Fixed zones keep the base cursor and locked zones show Lock. Movable zones get a
            /// per-orientation cursor from frkx.
            /// </summary>
            public override srkn.frkx RFjd()
            {
                if (IsFixed())
                {
                    return base.RFjd();
                }
                if (IsLocked)
                {
                    return srkn.frkx.Lock;
                }
                if (l50.i5Q.Horizontal(Orientation))
                {
                    return srkn.frkx.Pc9y();
                }
                return srkn.frkx.dc94();
            }
            public override void qFj5(srkn.frkx cursor)
            {
                base.qFj5(cursor);
            }
            public override Quaratia.Platform.MovementFreedom MF8J()
            {
                if (IsFixed() || IsLocked)
                {
                    return Quaratia.Platform.MovementFreedom.None;
                }
                return base.MF8J();
            }
            public bool GOpt()
            {
                return owner.selectedGuides.Contains(this);
            }
            public bool GOvr()
            {
                return isDragging;
            }
            /// <summary>
            /// Records the state both per zone and in the static flag, then repaints so color and
            /// ruler reflect the drag.
            /// </summary>
            public void MOvj(bool dragging)
            {
                isDragging = dragging;
                wasDragging = isDragging;
                gF8K();
            }
            /// <summary>
            /// True when the last drag state set by any zone was dragging and the owner is not in
            /// the remove state.
            /// </summary>
            public static bool TOvG()
            {
                return wasDragging && !YOge;
            }
            /// <summary>
            /// Builds a 3-unit strip across the editor's extent at the drawn location. For a
            /// horizontal guide drawn at 100, the strip is (sGb1().X, 100, cGbd().Width, 3).
            /// </summary>
            internal void UpdateBounds()
            {
                double location = wOv2();
                DrxM.prxs bounds;
                if (!l50.i5Q.Vertical(Orientation))
                {
                    bounds = new DrxM.prxs(sQP.HQ4.sGb1().X, location, sQP.HQ4.cGbd().Width, 3);
                }
                else
                {
                    bounds = new DrxM.prxs(location, sQP.HQ4.sGb1().Y, 3, sQP.HQ4.cGbd().Height);
                }
                LOSZ(bounds);
                InvalidateRulers();
            }
            /// <summary>
            /// Drawn position is Value minus the origin offset. For example, a global horizontal
            /// guide with Value 250 and diagram origin Y 50 is drawn at 200.
            /// </summary>
            public double wOv2()
            {
                return Value - GetOriginOffset();
            }
            private double GetOriginOffset()
            {
                // Plain page guides are never offset, and neither is any guide while no diagram is
                // attached. Vertical guides use the origin's X, horizontal ones its Y.
                if (!IsGlobal() && !IsAdaptive() && !IsPrint())
                {
                    return 0;
                }
                mRL.NRt diagram = owner.currentDiagram;
                if (diagram == null)
                {
                    return 0;
                }
                irxv.srxh origin = diagram.LFbL();
                if (l50.i5Q.Vertical(Orientation))
                {
                    return origin.X;
                }
                return origin.Y;
            }
            /// <summary>
            /// Fixed zones refuse. Locked zones are still selected but get no label. Clearing the
            /// remove state makes a fresh press start as a normal move.
            /// </summary>
            public override bool qFjv(irxv.srxh location)
            {
                if (IsFixed())
                {
                    return false;
                }
                if (!IsLocked)
                {
                    hOpx();
                    owner.GetGuideLabel().iOvi(location);
                    owner.GetGuideLabel().Visible = true;
                }
                SelectOnClick();
                owner.SetRemovingGuide(false);
                return true;
            }
            public override bool MFjQ(Quaratia.Platform.AxMouseButtons buttons = Quaratia.Platform.AxMouseButtons.Left)
            {
                // A right click selects the zone first, so the context menu applies to it. Fixed
                // zones refuse a right click.
                if (l50.i5Q.Right(buttons))
                {
                    if (IsFixed())
                    {
                        return false;
                    }
                    SelectOnClick();
                }
                return base.MFjQ(buttons);
            }
            private void SelectOnClick()
            {
                // Pressing an already selected zone keeps the whole multi-selection, so the group
                // can be dragged together. Page-size zones are never selected this way.
                if (GOpt() || BOpm())
                {
                    return;
                }
                // Control or Shift adds this zone to the selection; otherwise it replaces the
                // selection.
                if (Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()) || Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2()))
                {
                    owner.AddToSelection(new List<u8Q>
                    {
                        this
                    });
                }
                else
                {
                    owner.SelectOnly(new List<u8Q>
                    {
                        this
                    });
                }
            }
            /// <summary>
            /// Movable zones hide the label when this is called and return true; fixed zones return
            /// false.
            /// </summary>
            public override bool EFjN()
            {
                if (IsFixed())
                {
                    return false;
                }
                owner.GetGuideLabel().Visible = false;
                return true;
            }
            public override void EFjY(double dx, double dy, irxv.srxh location)
            {
                if (IsLocked)
                {
                    return;
                }
                MOvj(true);
                if (lOpb())
                {
                    // The placeholder follows the pointer, truncated to an integer. For example, a
                    // vertical placeholder at X 123.7 with zero offset gets Value 123. The offset
                    // is added back so the drawn position stays at the pointer.
                    double coordinate = l50.i5Q.Vertical(Orientation) ? location.X : location.Y;
                    Value = (int)coordinate + GetOriginOffset();
                }
                else
                {
                    // Every selected, unlocked zone with the same orientation moves. Each one is
                    // positioned from its guide's stored Value, which stays unchanged until Moved
                    // commits, so the delta is applied to that stored value rather than added to
                    // the zone's current Value.
                    foreach (u8Q zone in FHt.jHD.G2Em<u8Q>(owner.selectedGuides, CanMoveWith))
                    {
                        zone.Value = zone.AOpf().Value + (l50.i5Q.Vertical(zone.Orientation) ? (int)dx : (int)dy);
                    }
                }
                base.EFjY(dx, dy, location);
                hOpx();
                owner.GetGuideLabel().iOvi(location);
            }
            /// <summary>
            /// Release. The placeholder creates a new guide (global if Control is held). In the
            /// remove state, the selection is deleted; otherwise the new positions are committed.
            /// The model changes come back through OnGuideValueChanged.
            /// </summary>
            public override void Moved(double dx, double dy)
            {
                if (IsLocked)
                {
                    return;
                }
                MOvj(false);
                owner.GetGuideLabel().Visible = false;
                if (lOpb())
                {
                    owner.CreateGuide(Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()), Orientation, Value);
                }
                else if (owner.IsRemovingGuide())
                {
                    owner.DeleteSelectedGuides();
                }
                else
                {
                    owner.CommitGuideMoves();
                }
                base.Moved(dx, dy);
            }
            public void hOpx()
            {
                // The label text is built from one of two axis strings, picked by orientation, and
                // the current Value.
                string axis = l50.i5Q.Horizontal(Orientation) ? fraD.xraI.qESJ(80446) : fraD.xraI.qESJ(80440);
                owner.GetGuideLabel().Text = string.Format(fraD.xraI.qESJ(31526), axis, Value);
            }
            /// <summary>
            /// Fixed zones get no menu. The lock item is checked, and delete disabled, when every
            /// selected guide is locked. This reads AOpf() on each selected zone.
            /// </summary>
            public override Vrk8.mrka eFjW()
            {
                if (IsFixed())
                {
                    return null;
                }
                bool allLocked = FHt.jHD.All<u8Q>(owner.selectedGuides, zone => zone.AOpf().Locked);
                owner.lockItem.Info.jcoi(allLocked);
                owner.deleteItem.fchP(!allLocked);
                return base.eFjW();
            }
            public override void kFjH(Vrk8.mrka menu)
            {
                base.kFjH(menu);
            }
            /// <summary>
            /// Used while dragging, so zones with a different orientation, or locked zones, stay in
            /// place.
            /// </summary>
            private bool CanMoveWith(u8Q zone)
            {
                return !zone.IsLocked && zone.Orientation == Orientation;
            }
        }
        /// <summary>
        /// Floating box that shows the dragged guide's axis and position near the pointer. It
        /// starts hidden with empty text.
        /// </summary>
        public class j80 : x0X.p0f
        {
            private readonly YQ6 owner;
            private string text;
            public j80(YQ6 owner)
                : base(owner)
            {
                this.owner = owner;
                Text = "";
                vOSX(12288);
                Visible = false;
            }
            public override int qFjB()
            {
                return 1;
            }
            public string Text
            {
                get
                {
                    return text;
                }
                set
                {
                    text = value;
                }
            }
            public void iOvi(irxv.srxh location)
            {
                // A 50x20 size and a 15,5 offset both pass through Editor.hGp5. The box is placed
                // at the pointer plus the converted offset.
                var size = owner.Editor.hGp5(new DrxM.prxs(0, 0, 50, 20));
                var offset = owner.Editor.hGp5(new DrxM.prxs(0, 0, 15, 5));
                var bounds = new DrxM.prxs(location.X + offset.Width, location.Y + offset.Height, size.Width, size.Height);
                LOSZ(bounds);
            }
            /// <summary>
            /// Fills the box with the tooltip background (through fnUz with 230) and strokes an
            /// emphasis border. It then centers the text, size 9, in a rectangle inset 2 from the
            /// left, 3 from the top and 4 smaller in each dimension.
            /// </summary>
            protected override void Render(lrbk.FrbA graphics, DrxM.prxs bounds)
            {
                var box = new ShapeGeometry.ShapePath(new NrVy.prKz(1), Quaratia.Platform.BoxModel.BorderBox);
                box.PlainRectangle((zrxP.Erx4)bounds);
                graphics.kFQ9(new FrKM.ErKs(XrKJ.WrKo.fnUz(230, hOX.TOf.Uqam().TooltipBackgroundColor)), box);
                graphics.yF5q(hOX.TOf.Uqam().CanvasEmphasisColor.cnQc(1), box);
                var textBounds = new DrxM.prxs(bounds.X + 2, bounds.Y + 3, bounds.Width - 4, bounds.Height - 4);
                var format = TextFormatting.TextFormat.Default;
                format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                graphics.FFQe(Text, new orKY.DrKi(B7o.O78.cq50().kqah(), 9), hOX.TOf.Uqam().TooltipTextColor.mnQn(), textBounds, format);
            }
        }
        private IEnumerable<u8Q> GetGuideZones()
        {
            // Hot zones of type u8Q, without the placeholder. Page-size zones appear only after
            // AddGuide has registered them.
            return FHt.jHD.G2Em<u8Q>(FHt.jHD.S2Eh<u8Q>(HotZones), IsNotNewGuide);
        }
        public XrKJ.WrKo PageGuideColor
        {
            get
            {
                return pageGuideColor;
            }
            set
            {
                pageGuideColor = value;
                // Recolors, through tOpk, only the regular guides that n2EQ selects by Ug5D.
                // Selected zones keep the selected color.
                IEnumerable<RulerGuides.RulerGuide> guides = AIP.HorizontalVerticalGuidesCollectionExtension.Regular(GetGuides(GetGuideZones()));
                foreach (RulerGuides.RulerGuide guide in FHt.jHD.n2EQ<RulerGuides.RulerGuide>(guides, g => g.Ug5D()))
                {
                    guideZones[guide].tOpk();
                }
            }
        }
        public XrKJ.WrKo GlobalGuideColor
        {
            get
            {
                return globalGuideColor;
            }
            set
            {
                globalGuideColor = value;
                // Same as the page setter, but for the regular guides that G2Em keeps by Ug5D.
                IEnumerable<RulerGuides.RulerGuide> guides = AIP.HorizontalVerticalGuidesCollectionExtension.Regular(GetGuides(GetGuideZones()));
                foreach (RulerGuides.RulerGuide guide in FHt.jHD.G2Em<RulerGuides.RulerGuide>(guides, g => g.Ug5D()))
                {
                    guideZones[guide].tOpk();
                }
            }
        }
        public XrKJ.WrKo AdaptiveGuideColor
        {
            get
            {
                return adaptiveGuideColor;
            }
            set
            {
                adaptiveGuideColor = value;
                foreach (RulerGuides.RulerGuide guide in AIP.HorizontalVerticalGuidesCollectionExtension.Adaptive(GetGuides(GetGuideZones())))
                {
                    guideZones[guide].tOpk();
                }
            }
        }
        public XrKJ.WrKo PrintGuideColor
        {
            get
            {
                return printGuideColor;
            }
            set
            {
                printGuideColor = value;
                foreach (RulerGuides.RulerGuide guide in AIP.HorizontalVerticalGuidesCollectionExtension.Print(GetGuides(GetGuideZones())))
                {
                    guideZones[guide].tOpk();
                }
            }
        }
        [SpecialName]
        public void pOgj(EventHandler handler)
        {
            selectionChanged.Add(handler, true);
        }
        [SpecialName]
        public void KOg7(EventHandler handler)
        {
            selectionChanged.Remove(handler);
        }
        /// <summary>
        /// Refreshes location display before listeners run, so they see the updated zones.
        /// </summary>
        private void OnSelectionChanged(EventArgs e)
        {
            UpdateGuideLocations(false);
            selectionChanged.Raise(this, e);
        }
        /// <summary>
        /// Builds the guide menu and wires the delete and lock items. Creates the hidden
        /// placeholder and the label, and registers with both rulers. The two page-size zones are
        /// created immovable but not registered; AddGuide registers them when their guides appear.
        /// </summary>
        public YQ6(sQP.HQ4 editor, Wrkl.irkj menuSource)
          : base(editor, true)
        {
            guideMenu = new Vrk8.mrka(null);
            deleteItem = new DrkD.irkI(fraD.xraI.qESJ(189580), new urk9.EditCommand(null, null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            lockItem = new DrkD.irkI(fraD.xraI.qESJ(189606), new Prk1.Srkc(false, (Quaratia.Commands.Shortcuts.CommandShortcut)null, (Quaratia.Commands.Shortcuts.CommandShortcut)null, Array.Empty<Quaratia.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            selectedGuides = new List<u8Q>();
            pageGuideColor = Gei.deX.PageGuideColor;
            globalGuideColor = Gei.deX.GlobalGuideColor;
            adaptiveGuideColor = Gei.deX.AdaptiveGuideColor;
            printGuideColor = Gei.deX.PrintGuideColor;
            selectionChanged = new EventHelpers.WeakEvent();
            pageWidthGuideId = Guid.Empty;
            pageHeightGuideId = Guid.Empty;
            deleteItem.Info.ncof(new EventHandler(OnDeleteClicked));
            lockItem.Info.ncof(new EventHandler(OnLockClicked));
            guideMenu.lcQQ(new urkG.hrkq(deleteItem, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), null));
            guideMenu.lcQQ(new urkG.hrkq(lockItem, DfF.nf1.i2JE(fraD.xraI.qESJ(189628)), null));
            guideMenu.lcQQ(urkG.hrkq.ycLs);
            guideMenu.lcQQ(menuSource.Icwr());
            guideZones = new Dictionary<RulerGuides.RulerGuide, u8Q>();
            u8Q newGuide = new u8Q(this, false);
            newGuide.Visible = false;
            aOg2 = newGuide;
            dO3m(newGuide);
            j80 label = new j80(this);
            guideLabel = label;
            dO3m(label);
            editor.jGzB.COy2(this);
            editor.PGzb.COy2(this);
            u8Q widthGuide = new u8Q(this, true);
            widthGuide.SF8B(Quaratia.Platform.MovementFreedom.None);
            widthGuide.Orientation = Quaratia.Platform.Orientation.Vertical;
            pageWidthGuide = widthGuide;
            u8Q heightGuide = new u8Q(this, true);
            heightGuide.SF8B(Quaratia.Platform.MovementFreedom.None);
            pageHeightGuide = heightGuide;
        }
        [SpecialName]
        public IEnumerable<u8Q> rO2a()
        {
            // Horizontal regular and page-size zones; the next member returns the vertical ones.
            return FHt.jHD.G2Em<u8Q>(GetGuideZones(), zone => l50.i5Q.Horizontal(zone.Orientation));
        }
        [SpecialName]
        public IEnumerable<u8Q> xO2V()
        {
            return FHt.jHD.G2Em<u8Q>(GetGuideZones(), zone => l50.i5Q.Vertical(zone.Orientation));
        }
        [SpecialName]
        public override bool fFjb() { return FHt.jHD.F2en<u8Q>(selectedGuides); }
        [SpecialName]
        public override bool sFji() { return FHt.jHD.F2en<u8Q>(selectedGuides); }
        /// <summary>
        /// Returns true once F2en accepts the selection, even if DeleteSelectedGuides stops early
        /// because LockGuides is on.
        /// </summary>
        public override bool Delete()
        {
            if (!FHt.jHD.F2en<u8Q>(selectedGuides))
                return false;

            DeleteSelectedGuides();
            return true;
        }
        /// <summary>
        /// Only visible, unlocked selected guides are passed to wO2G. They are deleted only when
        /// Editor.SGNW() agrees. Returns true even when no guide qualified.
        /// </summary>
        public override bool Cut()
        {
            if (FHt.jHD.pqo(selectedGuides))
            {
                return false;
            }
            var guides = new List<RulerGuides.RulerGuide>();
            foreach (u8Q zone in selectedGuides)
            {
                RulerGuides.RulerGuide guide = zone.AOpf();
                if (zone.Visible)
                {
                    if (guide.Locked)
                    {
                        continue;
                    }
                    guides.Add(guide);
                }
            }
            wO2G(guides);
            if (Editor.SGNW())
            {
                Editor.MGv2(guides);
            }
            return true;
        }
        /// <summary>
        /// Unlike Cut, this includes locked guides. It skips wO2G when no selected guide is visible
        /// but still returns true.
        /// </summary>
        public override bool Copy()
        {
            if (FHt.jHD.pqo(selectedGuides))
            {
                return false;
            }
            var guides = new List<RulerGuides.RulerGuide>();
            foreach (u8Q zone in selectedGuides)
            {
                RulerGuides.RulerGuide guide = zone.AOpf();
                if (zone.Visible)
                {
                    guides.Add(guide);
                }
            }
            if (guides.Count == 0)
            {
                return true;
            }
            wO2G(guides);
            return true;
        }
        /// <summary>
        /// Each entry gets Guid.Empty and the current view set and view, so the original ids are
        /// not carried and Paste must assign new ones.
        /// </summary>
        private B9m.k9p CreateClipboardData(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            var data = new B9m.k9p(Editor.Diagram.TngZ());
            var items = new List<RulerGuides.RulerGuideInfo>();
            foreach (RulerGuides.RulerGuide guide in guides)
            {
                items.Add(new RulerGuides.RulerGuideInfo(Guid.Empty, AdaptiveViewSet, View, guide.Orientation, guide.Value, guide.Locked, guide.Ug5D()));
            }

            data.ngey(items);
            return data;
        }
        public override bool Paste()
        {
            // Returns false when the stored item under the format key is missing or is not a byte
            // array.
            var bytes = B7o.O78.jq5V().LFRS().gFIG().OquX(fraD.xraI.qESJ(189640)) as byte[];
            if (bytes == null)
            {
                return false;
            }
            var stream = new MemoryStream(bytes, false);
            var data = (B9m.k9p)Editor.Client.MF3x().LoadDocument(stream, Editor.Diagram.TngZ(), true, null);
            if (data.MgeJ().Count > 0)
            {
                var items = new List<RulerGuides.RulerGuideInfo>();
                foreach (RulerGuides.RulerGuideInfo item in data.MgeJ())
                {
                    // Each pasted guide gets a fresh id and the current view set and view. It
                    // keeps the copied orientation, value, lock state and global flag.
                    items.Add(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), AdaptiveViewSet, View, item.Orientation, item.Value, item.Locked, item.IsGlobal()));
                }
                if (items.Count > 0)
                {
                    Editor.PGvG(items);
                }
            }
            return true;
        }
        private void Deselect(u8Q zone)
        {
            selectedGuides.Remove(zone);
            zone.tOpk();
            OnSelectionChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Calls Editor.PGv3 first when pqo accepts the current selection. It then recolors each
        /// added zone and raises one notification for the whole batch.
        /// </summary>
        private void AddToSelection(IEnumerable<u8Q> zones)
        {
            if (FHt.jHD.pqo(selectedGuides))
            {
                Editor.PGv3(null, false, true);
            }
            foreach (u8Q zone in zones)
            {
                selectedGuides.Add(zone);
                zone.tOpk();
            }
            OnSelectionChanged(EventArgs.Empty);
        }
        public void LO2q(IEnumerable<RulerGuides.RulerGuide> guides)
        {
            SelectOnly(FHt.jHD.p21P<RulerGuides.RulerGuide, u8Q>(guideZones, guides));
        }
        /// <summary>
        /// Clears without notifying, so listeners see a single notification for the replaced
        /// selection.
        /// </summary>
        private void SelectOnly(IEnumerable<u8Q> zones)
        {
            qO2n(false);
            AddToSelection(zones);
        }
        public void qO2n(bool notify = true)
        {
            if (selectedGuides.Count == 0)
            {
                return;
            }
            // The list is copied and cleared before recoloring, so each former zone's tOpk sees
            // GOpt false and returns to its kind's color. An empty selection raises nothing.
            var previous = new List<u8Q>(selectedGuides);
            selectedGuides.Clear();
            foreach (u8Q zone in previous)
            {
                zone.tOpk();
            }
            if (notify)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }
        public void AO2c()
        {
            foreach (u8Q zone in GetGuideZones())
            {
                zone.gF8K();
            }
        }
        /// <summary>
        /// Recomputes every zone's strip, for example after the origin or the editor extent
        /// changes.
        /// </summary>
        public void CO2I()
        {
            foreach (u8Q zone in GetGuideZones())
            {
                zone.UpdateBounds();
            }
        }
        private IEnumerable<RulerGuides.RulerGuide> GetGuides(IEnumerable<u8Q> zones)
        {
            return FHt.jHD.Select<u8Q, RulerGuides.RulerGuide>(zones, zone => zone.AOpf());
        }
        private void OnDeleteClicked(object sender, EventArgs e)
        {
            if (FHt.jHD.F2en<u8Q>(selectedGuides))
            {
                DeleteSelectedGuides();
            }
        }
        private void OnLockClicked(object sender, EventArgs e)
        {
            if (!FHt.jHD.F2en<u8Q>(selectedGuides))
            {
                return;
            }
            // The command's boolean Value decides between aGvq and JGvg for the selected guides'
            // models.
            if (!(bool)((Quaratia.Commands.Command)sender).Value)
            {
                Editor.aGvq(GetGuides(selectedGuides));
                return;
            }
            Editor.JGvg(GetGuides(selectedGuides));
        }
        [SpecialName]
        public void MO2p(CRD.DesignDocument newPage)
        {
            // Old page teardown order: detach its guides, reset its page guides through Ngyw, then
            // drop the adaptive-view subscription.
            if (page != null)
            {
                DetachGuides(page.DocumentReference);
                ResetPageGuides();
                page.sn2H(new EventHandler<EventArgs>(OnAdaptiveViewChanged));
            }
            page = newPage;
            if (page == null)
            {
                return;
            }
            // Attaching subscribes to guide additions, so the page-size guides that BO23 may add
            // arrive through AddGuide.
            AttachGuides(page.DocumentReference);
            page.Gn2a(new EventHandler<EventArgs>(OnAdaptiveViewChanged));
            BO23();
        }
        public void yO2u()
        {
            double width = 0;
            double height = 0;
            // Size comes from the current adaptive view when the page has a view set and view, and
            // from the diagram's size otherwise. Without a page, a diagram or a K95.f9F client,
            // both stay 0, which removes the page-size guides.
            if (page != null && Diagram != null && Client.sFYo() is K95.f9F)
            {
                if (page.Cn2r() != null && page.CurrentAdaptiveView != null)
                {
                    width = page.CurrentAdaptiveView.Width;
                    height = page.CurrentAdaptiveView.Height;
                }
                else
                {
                    xrnm.wrnp size = N9O.N97.hgRl(Diagram).Size;
                    width = size.Width;
                    height = size.Height;
                }
            }
            UpdatePageSizeGuide(pageWidthGuide, width, ref pageWidthGuideId);
            UpdatePageSizeGuide(pageHeightGuide, height, ref pageHeightGuideId);
            if (pageWidthGuide != null)
            {
                pageWidthGuide.gF8K();
            }
            if (pageHeightGuide != null)
            {
                pageHeightGuide.gF8K();
            }
        }
        private void OnAdaptiveViewChanged(object sender, EventArgs e)
        {
            yO2u();
            Editor.lGD5();
        }
        /// <summary>
        /// Keeps one page-size guide in step with a size. A size within 1e-05 of zero counts as
        /// none. isShown tells whether the zone is already a hot zone, that is, already bound.
        /// </summary>
        private void UpdatePageSizeGuide(u8Q zone, double size, ref Guid guideId)
        {
            bool hasSize = !global::MathUtilities.MathExtensions.IsZero(size, 1.0E-05);
            bool isShown = FHt.jHD.D21i<s02.u0C>(HotZones, zone);
            if (hasSize)
            {
                // The zone keeps the exact size, and the model guide gets it truncated. A width of
                // 1024.6 gives zone Value 1024.6 and guide Value 1024.
                zone.Value = size;
                int value = (int)size;
                if (isShown)
                {
                    page.DocumentReference.JgyX(guideId).Value = value;
                }
                else
                {
                    var guide = new RulerGuides.RulerGuide(page.TngZ(), zone.Orientation, value, true);
                    // The id is stored before hgya adds the guide, because the resulting add event
                    // reaches AddGuide, which matches on this id to bind the prebuilt zone.
                    guideId = guide.RulerGuideId;
                    page.DocumentReference.hgya(guide);
                }
            }
            else if (isShown)
            {
                // With zero size, the bound guide is zeroed, removed through QgyD, and its id
                // cleared. If none is bound, nothing happens.
                page.DocumentReference.JgyX(guideId).Value = 0;
                page.DocumentReference.QgyD(page.DocumentReference.JgyX(guideId));
                guideId = Guid.Empty;
            }
        }
        public bool gO2i(RulerGuides.RulerGuide guide)
        {
            return page.DocumentReference.DgyP(guide);
        }
        private void ResetPageGuides()
        {
            page.DocumentReference.Ngyw();
        }
        private dln.ulx View { get { return page.CurrentAdaptiveView; } }
        private olb.ElV AdaptiveViewSet { get { return page.Cn2r(); } }
        /// <summary>
        /// Detaches the old diagram's guides and switches to the new diagram. It refreshes the
        /// remaining zones, whose origin offset depends on the diagram, then attaches the new
        /// guides. A null diagram leaves nothing attached.
        /// </summary>
        public void MO2S()
        {
            if (currentDiagram != null)
            {
                DetachGuides(currentDiagram.Xgrr());
            }
            currentDiagram = Diagram;
            if (currentDiagram == null)
            {
                return;
            }
            foreach (u8Q zone in GetGuideZones())
            {
                zone.UpdateBounds();
            }
            AttachGuides(currentDiagram.Xgrr());
        }
        private void AttachGuides(FIZ.BIB guides)
        {
            // Existing guides are added before subscribing, so each one is bound once and later
            // additions arrive through events.
            foreach (RulerGuides.RulerGuide guide in guides.vgyC())
            {
                AddGuide(guide);
            }
            AO2c();
            guides.Bgyt(new EventHandler<RulerGuides.RulerGuidesEventArgs>(OnGuidesAdded));
            guides.QgJj(new EventHandler<RulerGuides.RulerGuidesEventArgs>(OnGuidesRemoved));
        }
        private void DetachGuides(FIZ.BIB guides)
        {
            // Unsubscribes first, so the removals below are not handled a second time. Both lists
            // are materialized with c2ed before zones are removed.
            guides.sgyz(new EventHandler<RulerGuides.RulerGuidesEventArgs>(OnGuidesAdded));
            guides.dgJ7(new EventHandler<RulerGuides.RulerGuidesEventArgs>(OnGuidesRemoved));
            var removed = new List<u8Q>();
            var guideList = FHt.jHD.c2ed<RulerGuides.RulerGuide>(guides.vgyC());
            var zones = FHt.jHD.c2ed<u8Q>(GetGuideZones());
            foreach (var zone in zones)
            {
                if (!guideList.Contains(zone.AOpf()))
                {
                    continue;
                }
                RemoveZone(zone);
                removed.Add(zone);
            }
            foreach (u8Q zone in removed)
            {
                zone.gF8K();
            }
        }
        /// <summary>
        /// Unlike RemoveGuide, this leaves the zone's visibility as it is. Delegate.Remove finds
        /// the handler by matching target and method, so a new delegate instance works.
        /// </summary>
        private void RemoveZone(u8Q zone)
        {
            MO3U(zone);
            guideZones.Remove(zone.AOpf());
            zone.AOpf().LgyF = (EventHandler)Delegate.Remove(zone.AOpf().LgyF, new EventHandler(OnGuideValueChanged));
            zone.AOpf().fgy3 = (EventHandler)Delegate.Remove(zone.AOpf().fgy3, new EventHandler(OnGuideChanged));
        }
        private void AddGuide(RulerGuides.RulerGuide guide)
        {
            u8Q zone;
            // Page-size guides reuse the prebuilt zones. Other guides get a new zone that moves
            // only across its line (a vertical guide moves horizontally) and carries the guide
            // menu.
            if (guide.RulerGuideId == pageWidthGuideId)
            {
                zone = pageWidthGuide;
            }
            else if (guide.RulerGuideId == pageHeightGuideId)
            {
                zone = pageHeightGuide;
            }
            else
            {
                zone = new u8Q(this, guide.Kg5B());
                zone.Orientation = guide.Orientation;
                zone.SF8B(l50.i5Q.Vertical(guide.Orientation) ? Quaratia.Platform.MovementFreedom.Horizontal : Quaratia.Platform.MovementFreedom.Vertical);
                zone.kFjH(guideMenu);
            }
            zone.bOpT(guide);
            zone.Value = guide.Value;
            dO3m(zone);
            guideZones[guide] = zone;
            // These are delegate fields, not events, so handlers are combined and removed by hand.
            guide.LgyF = (EventHandler)Delegate.Combine(guide.LgyF, new EventHandler(OnGuideValueChanged));
            guide.fgy3 = (EventHandler)Delegate.Combine(guide.fgy3, new EventHandler(OnGuideChanged));
        }
        private void OnGuidesAdded(object sender, RulerGuides.RulerGuidesEventArgs e)
        {
            foreach (RulerGuides.RulerGuide guide in e.Guides)
            {
                AddGuide(guide);
            }
        }
        private void OnGuidesRemoved(object sender, RulerGuides.RulerGuidesEventArgs e)
        {
            foreach (RulerGuides.RulerGuide guide in e.Guides)
            {
                RemoveGuide(guide);
            }
        }
        /// <summary>
        /// Unhooks the handlers, hides the zone, passes it to MO3U and unmaps it. The guide must be
        /// mapped, or the indexer throws.
        /// </summary>
        private void RemoveGuide(RulerGuides.RulerGuide guide)
        {
            guide.LgyF = (EventHandler)Delegate.Remove(guide.LgyF, new EventHandler(OnGuideValueChanged));
            guide.fgy3 = (EventHandler)Delegate.Remove(guide.fgy3, new EventHandler(OnGuideChanged));
            u8Q zone = guideZones[guide];
            zone.Visible = false;
            MO3U(zone);
            guideZones.Remove(guide);
        }
        /// <summary>
        /// Follows a model value change: the new Value recomputes the zone's bounds and repaints
        /// the ruler.
        /// </summary>
        private void OnGuideValueChanged(object sender, EventArgs e)
        {
            RulerGuides.RulerGuide guide = (RulerGuides.RulerGuide)sender;
            u8Q zone = guideZones[guide];
            zone.Value = guide.Value;
        }
        private void OnGuideChanged(object sender, EventArgs e)
        {
            RulerGuides.RulerGuide guide = (RulerGuides.RulerGuide)sender;
            u8Q zone = guideZones[guide];
            zone.gF8K();
        }
        [SpecialName]
        public bool HO2b()
        {
            return isDraggingFromRuler;
        }
        [SpecialName]
        public void fO2N(bool dragging)
        {
            if (Editor != null)
            {
                Editor.sG0B(dragging);
            }
            isDraggingFromRuler = dragging;
        }
        [SpecialName]
        private j80 GetGuideLabel()
        {
            return guideLabel;
        }
        public override sQP.HQ4 Editor
        {
            get
            {
                return base.Editor;
            }
            // Moves the OnEditorChanged subscription from the old editor to the new one, so that
            // event clears the selection.
            set
            {
                if (Editor != null)
                {
                    Editor.KGzO(new EventHandler(OnEditorChanged));
                }
                base.Editor = value;
                if (Editor == null)
                {
                    return;
                }
                Editor.fGzG(new EventHandler(OnEditorChanged));
            }
        }
        private void OnEditorChanged(object sender, EventArgs e)
        {
            qO2n(true);
        }
        public override void SFjU(G7N.I7e e)
        {
            // Starts a drag out of a ruler. It clears the selection, takes the orientation from
            // QGC8, shows the placeholder and label, and runs EFjY with zero delta so Value jumps
            // to the pointer.
            if (Editor.QGC8() != null)
            {
                qO2n(true);
                aOg2.Orientation = Editor.QGC8().Orientation;
                aOg2.Visible = true;
                aOg2.hOpx();
                GetGuideLabel().iOvi(e.Location);
                GetGuideLabel().Visible = true;
                fO2N(true);
                aOg2.EFjY(0, 0, Editor.WG8c());
            }
            base.SFjU(e);
        }
        public override void hFjA(G7N.I7e e)
        {
            if (HO2b())
            {
                // While dragging from a ruler, offers a Copy effect. It re-runs EFjY only when
                // YG8E differs from WG8c.
                e.aqFQ(true);
                e.UqFf(Quaratia.Platform.AxDragDropEffects.Copy);
                if (Editor.YG8E() != Editor.WG8c())
                {
                    aOg2.EFjY(0, 0, Editor.WG8c());
                }
            }
            base.hFjA(e);
        }
        public override void yFjR(G7N.I7e e)
        {
            if (HO2b())
            {
                // Drop: Moved creates the guide, then the placeholder and label hide and the drag
                // flag clears.
                aOg2.Moved(0, 0);
                aOg2.Visible = false;
                GetGuideLabel().Visible = false;
                fO2N(false);
            }
            base.yFjR(e);
        }
        public override void nFj7()
        {
            // Cancel path: hides everything and resets the drag state without creating a guide.
            if (HO2b())
            {
                aOg2.Visible = false;
                aOg2.MOvj(false);
                GetGuideLabel().Visible = false;
                fO2N(false);
            }
            base.nFj7();
        }
        [SpecialName]
        private bool IsRemovingGuide()
        {
            return isRemovingGuide;
        }
        [SpecialName]
        private void SetRemovingGuide(bool removing)
        {
            // Keeps the static copy in step, for u8Q.TOvG.
            isRemovingGuide = removing;
            YOge = removing;
        }
        public override bool LFjJ(K7T.C7v e, lrbk.FrbA graphics)
        {
            // Returns true at once during a ruler drag, and false when EGb0 holds. Otherwise only
            // the first visible zone under eGtk has its remove state updated. Locations for all
            // zones are refreshed when the global setting is off.
            if (HO2b())
            {
                return true;
            }
            if (Editor.EGb0())
            {
                return false;
            }
            bool found = false;
            foreach (u8Q zone in GetGuideZones())
            {
                if (!found)
                {
                    if (zone.Visible)
                    {
                        if (zone.lOSW(Editor.eGtk()))
                        {
                            if (zone.GOvr())
                            {
                                UpdateRemoveState(zone, e.Location);
                            }
                            found = true;
                        }
                    }
                }
                if (!Editor.ShowGuideLocations)
                {
                    UpdateGuideLocation(zone, false);
                }
            }
            return base.LFjJ(e, graphics);
        }
        /// <summary>
        /// Hides the locations of unselected zones before the base call.
        /// </summary>
        public override void pFjZ()
        {
            UpdateGuideLocations(true);
            base.pFjZ();
        }
        private void UpdateGuideLocations(bool hide)
        {
            foreach (var zone in GetGuideZones())
            {
                UpdateGuideLocation(zone, hide);
            }
        }
        private void UpdateRemoveState(u8Q zone, irxv.srxh location)
        {
            // "Outside" is measured across the guide: a horizontal guide compares pointer Y with
            // the KGCZ area's top and bottom. For example, with top 0 and bottom 600, Y -10 is
            // outside.
            bool outside = false;
            Editor.xGB2();
            Quaratia.Platform.Orientation orientation = zone.AOpf().Orientation;
            if (orientation == Quaratia.Platform.Orientation.Horizontal)
            {
                DrxM.prxs area = Editor.KGCZ();
                outside = location.Y < area.Top || location.Y > area.Bottom;
            }
            if (orientation == Quaratia.Platform.Orientation.Vertical)
            {
                DrxM.prxs area = Editor.KGCZ();
                outside = location.X < area.Left || location.X > area.Right;
            }
            // Acts only on transitions between label visibility and position, so repeated calls
            // don't reset the cursor or the flag. Leaving shows the Remove cursor; returning calls
            // FGX0.
            if (GetGuideLabel().Visible & outside)
            {
                Editor.MGXN(srkn.frkx.Remove);
                GetGuideLabel().Visible = false;
                SetRemovingGuide(true);
            }
            if (!GetGuideLabel().Visible && !outside)
            {
                Editor.FGX0();
                GetGuideLabel().Visible = true;
                SetRemovingGuide(false);
            }
        }
        public override bool KFjn(K7T.C7v e, lrbk.FrbA graphics)
        {
            // Returns true during a ruler drag and otherwise defers to the base.
            if (HO2b())
            {
                return true;
            }
            return base.KFjn(e, graphics);
        }

        private void CommitGuideMoves()
        {
            if (!FHt.jHD.F2en<u8Q>(selectedGuides))
            {
                return;
            }
            // Sends one batch of the unlocked selected guides with truncated values through EGvO;
            // a Value of 150.9 is committed as 150.
            var moves = new List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>>();
            foreach (u8Q zone in selectedGuides)
            {
                if (!zone.IsLocked)
                {
                    var guide = zone.AOpf();
                    moves.Add(new ValueTypes.ValuePair<RulerGuides.RulerGuide, int>(guide, (int)zone.Value));
                }
            }
            Editor.EGvO(moves);
        }
        private void CreateGuide(bool global, Quaratia.Platform.Orientation orientation, double value)
        {
            // The new guide gets a fresh id, the current view set and view, the truncated value,
            // an unlocked state and the given global flag.
            Editor.PGvG(FHt.jHD.B2eT<RulerGuides.RulerGuideInfo>(new RulerGuides.RulerGuideInfo(Guid.NewGuid(), AdaptiveViewSet, View, orientation, (int)value, false, global)));
        }
        private void DeleteSelectedGuides()
        {
            // Nothing is deleted while LockGuides is on. Otherwise only visible, unlocked guides
            // go to MGv2, followed by FGX0 and uGXC.
            if (Editor.LockGuides)
            {
                return;
            }
            var guides = new List<RulerGuides.RulerGuide>();
            foreach (u8Q zone in selectedGuides)
            {
                RulerGuides.RulerGuide guide = zone.AOpf();
                if (zone.Visible)
                {
                    if (guide.Locked)
                    {
                        continue;
                    }
                    guides.Add(guide);
                }
            }
            Editor.MGv2(guides);
            Editor.FGX0();
            Editor.uGXC();
        }
        public override void jFjS(DrxM.prxs rect)
        {
            if (Editor.LockGuides)
            {
                return;
            }
            // Marquee selection ignores hidden and page-size zones and replaces the selection only
            // when F2en accepts the hits. Nothing happens while guides are locked.
            var zones = FHt.jHD.c2ed<u8Q>(FHt.jHD.G2Em<u8Q>(GetGuideZones(), zone => zone.Visible && zone.fOSb().EFWK(rect) && !zone.BOpm()));
            if (FHt.jHD.F2en<u8Q>(zones))
            {
                SelectOnly(zones);
            }
            base.jFjS(rect);
        }
        private void UpdateGuideLocation(u8Q zone, bool hide)
        {
            // Selected zones always show their location. Others are hidden when hide is set, or
            // shown under the pointer unless b2eI finds a zone with GOvr.
            if (zone.GOpt())
            {
                zone.POpL(true);
            }
            else
            {
                if (hide)
                {
                    zone.POpL(false);
                }
                else
                {
                    if (zone.lOSW(Editor.eGtk()))
                    {
                        zone.POpL(!FHt.jHD.b2eI<u8Q>(GetGuideZones(), z => z.GOvr()));
                        return;
                    }
                    zone.POpL(false);
                }
            }
        }
        /// <summary>
        /// Reference comparison keeps the placeholder out of every guide enumeration.
        /// </summary>
        private bool IsNotNewGuide(u8Q zone) { return (object)zone != (object)aOg2; }
    }
}
