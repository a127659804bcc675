/*
 * Holds one child element, the child at index 0, and places it inside the container by a
 * horizontal and a vertical LayoutAlignment plus a padding box. A child gets its resize and change
 * handlers attached when SLpZ adds it, and detached when rLpS removes it or when the container is
 * disposed. hL0V runs Relayout. Relayout first fits the child to its PO9q size, then sizes the
 * container from the child for d16N or H16c alignments, stretches the child over the padded area
 * on fill-like axes, and finally sets its position on each axis. Padding changes, child additions
 * and resizes call bOFW.
 */
using System;
using Size2D = global::Geometry.Size2D;
using Quaratia.Platform;

namespace dUED {
    /// <summary>
    /// An container for single element whose layout controlled by alignment and padding.
    /// </summary>
    public class iUEk<TContent> : YOL6.TOLR where TContent : XOFN.YOFg {
        /// <summary>
        /// Backing field of <see cref="Padding"/>.
        /// </summary>
        protected BAW8.BoundingBox KUwA;
        /// <summary>
        /// How elements layouted horizontally.
        /// </summary>
        LayoutAlignment horizontalAlignment;
        /// <summary>
        /// How elements layouted vertically.
        /// </summary>
        LayoutAlignment verticalAlignment;
        /// <summary>
        /// Padding between children elements and two sides of the container.
        /// </summary>
        public BAW8.BoundingBox Padding {
            get { return KUwA; }
            // The value is stored before bOFW is called, so that call already sees the new
            // padding.
            set { KUwA = value; bOFW(); }
        }

        /// <summary>
        /// How to layout horizontally when elements areas smaller than the container.
        /// </summary>
        public LayoutAlignment HorizontalAlignment {
            // Unlike Padding, neither alignment setter calls anything, so a new alignment takes
            // effect only the next time Relayout runs.
            protected get {return horizontalAlignment;}
            set {horizontalAlignment = value; }
        }

        /// <summary>
        /// How to layout vertically when elements smaller than the container.
        /// </summary>
        public LayoutAlignment VerticalAlignment {
            private get { return verticalAlignment; }
            set { verticalAlignment = value; }
        }


        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="horizontal">How to align children horizontally.</param>
        /// <param name="vertical">How to align children vertically.</param>
        /// <param name="padding">How to padding children.</param>
        public iUEk(LayoutAlignment horizontal = LayoutAlignment.Fill, LayoutAlignment vertical = LayoutAlignment.Fill,
            BAW8.BoundingBox padding = default) {
            // Padding is assigned through its property, so bOFW runs here once, before the two
            // alignments are stored.
            Padding = padding;
            HorizontalAlignment = horizontal;
            VerticalAlignment = vertical;
        }

        /// <summary>
        /// Contain element.
        /// </summary>
        public TContent Content {
            get {
                // Only the child at index 0 counts as content. With no children the result is
                // default, which is null because TContent is a class type.
                if (SOFl() == 0) return default;
                return (TContent)mOFa(0);
            }
            set {
                // This is a reference comparison, so assigning the current instance does nothing.
                // Otherwise jLpp runs first and a non-null value is then added through vOFS, so
                // assigning null runs only jLpp.
                if (Content != value) {
                    jLpp();
                    if (value != null) vOFS(value, true);
                }
            }
        }

        /// <inheritdoc/>
        protected override void SLpZ(B148.r144 child) {
            // The child's o147 value is cast to TContent, so a child of another type throws
            // InvalidCastException. The handlers are attached before bOFW and the base call run.
            Attach((TContent)child.o147());
            bOFW();
            base.SLpZ(child);
        }

        /// <summary>
        /// Attach and Detach must stay in step: each handler added here by QOHh or rOHf is removed
        /// in Detach by jOHo or zOHv respectively.
        /// </summary>
        void Attach(TContent content) {
            content.QOHh(OnContentResized);
            content.rOHf(OnContentChanged);
        }

        void Detach(TContent content) {
            content.jOHo(OnContentResized);
            content.zOHv(OnContentChanged);
        }

        /// <inheritdoc/>
        protected override void rLpS(B148.r144 child) {
            // The handlers are removed before the base removal runs, using the same cast as SLpZ.
            Detach((TContent)child.o147());
            base.rLpS(child);
        }

        /// <inheritdoc/>
        public override void Dispose() {
            base.Dispose();
            // The base is disposed first. Then every child still listed by mOsB has its handlers
            // removed, with each one cast to TContent as in SLpZ.
            foreach (var child in mOsB()) Detach((TContent)child);
        }

        void OnContentResized(object sender, EventArgs e) {
            // Nothing happens while zOHg is true or the container is hidden. Otherwise a forced
            // Relayout runs only when either alignment passes a16V, so with other alignments a
            // child resize is ignored here.
            if (zOHg()) return;
            if (!Visible) return;
            if (global::Quaratia.Platform.PlatformEnumExtensions.a16V(VerticalAlignment) || global::Quaratia.Platform.PlatformEnumExtensions.a16V(HorizontalAlignment)) Relayout(true);
        }

        void OnContentChanged(object sender, EventArgs e) {
            // A content change only refits the child's size through FitContentSize; the position
            // is not recalculated here.
            FitContentSize();
        }

        void FitContentSize() {
            // The child at index 0 is read with no null check; Relayout checks Content before it
            // calls this method.
            var content = mOFa(0);
            var size = content.PO9q();
            var height = size.Height;
            var width = size.Width;
            // An axis is fixed when the PO9q size is positive on it and that axis is not Fill; if
            // neither axis is fixed, nothing changes. Example: PO9q of 80 by 0 with a Center
            // horizontal alignment fixes only the width, so just content.Width becomes 80. When
            // both axes are fixed, the whole Size is set.
            var fixHeight = height > 0 && !global::Quaratia.Platform.PlatformEnumExtensions.Fill(VerticalAlignment);
            var fixWidth = width > 0 && !global::Quaratia.Platform.PlatformEnumExtensions.Fill(HorizontalAlignment);
            if (!(fixHeight | fixWidth)) return;

            if (!fixHeight) content.Width = width;
            else if (fixWidth) content.Size = size;
            else content.Height = height;
        }

        /// <inheritdoc/>
        protected override void OnResize(m12L.X12q e) { bOFW(); base.OnResize(e); }

        /// <inheritdoc/>
        protected override void hL0V() {
            // Layout passes always relayout unforced, so on H16c axes they can only grow the
            // container.
            Relayout(false);
        }

        /// <summary>
        /// Layout children.
        /// </summary>
        /// <param name="force">Forces re-layout.</param>
        void Relayout(bool force = false) {
            var content = Content;
            // Without content the container keeps its size and nothing is placed.
            if (content == null) return;
            // Fitting runs first so that the widths and heights read below already reflect the
            // child's preferred size.
            FitContentSize();

            if (global::Quaratia.Platform.PlatformEnumExtensions.d16N(HorizontalAlignment) || global::Quaratia.Platform.PlatformEnumExtensions.H16c(HorizontalAlignment)) {
                // The container width is the child's AO9o when that is positive, else its current
                // Width, plus the padding width and the WO9s width. Example: AO9o 0, Width 100,
                // padding 10 and WO9s 4 give 114.
                var contentWidth = content.AO9o() > 0 ? content.AO9o() : content.Width;
                var width = contentWidth + Padding.Width + content.WO9s().Width;
                // An unforced H16c pass only grows the container: Width and RO9Q each keep the
                // larger of 114 and their current value. A d16N or forced pass sets both to
                // exactly 114.
                if (!force && global::Quaratia.Platform.PlatformEnumExtensions.H16c(HorizontalAlignment)) {
                    Width = global::Utilities.Numerics.NumericExtensions.Max(width, Width);
                    RO9Q(global::Utilities.Numerics.NumericExtensions.Max(width, AO9o()));
                } else {
                    Width = width;
                    RO9Q(width);
                }
            }

            if (global::Quaratia.Platform.PlatformEnumExtensions.d16N(VerticalAlignment) || global::Quaratia.Platform.PlatformEnumExtensions.H16c(VerticalAlignment)) {
                // The vertical pass mirrors the horizontal one, using yO9v, Height and EO9n.
                var contentHeight = content.yO9v() > 0 ? content.yO9v() : content.Height;
                var height = contentHeight + Padding.Height + content.WO9s().Height;
                if (!force && global::Quaratia.Platform.PlatformEnumExtensions.H16c(VerticalAlignment)) {
                    Height = global::Utilities.Numerics.NumericExtensions.Max(height, Height);
                    EO9n(global::Utilities.Numerics.NumericExtensions.Max(height, yO9v()));
                } else {
                    Height = height;
                    EO9n(height);
                }
            }

            // area is the container's wO9U rectangle reduced by Padding and by the child's WO9s.
            // It is taken only after the container may have been resized above.
            var area = wO9U() - Padding - content.WO9s();
            // Fill and d16N stretch the child over the area on that axis; when both axes stretch,
            // Size is set in a single assignment.
            var fillWidth = global::Quaratia.Platform.PlatformEnumExtensions.Fill(HorizontalAlignment) || global::Quaratia.Platform.PlatformEnumExtensions.d16N(HorizontalAlignment);
            var fillHeight = global::Quaratia.Platform.PlatformEnumExtensions.Fill(VerticalAlignment) || global::Quaratia.Platform.PlatformEnumExtensions.d16N(VerticalAlignment);
            if (fillWidth && fillHeight) content.Size = new Size2D(area.Width, area.Height);
            else if (fillWidth) content.Width = area.Width;
            else if (fillHeight) content.Height = area.Height;

            // current supplies the child's width and height for the offsets, while bounds receives
            // the new X and Y and is applied by JO9W at the end.
            var current = content.GO90();
            var bounds = content.GO90();
            // Near, Fill and Fit start at the area's top, Center and FitCenter are centered, and
            // Far ends at the bottom. For example, with area.Bottom 200 and a height of 50, Y
            // becomes 150. Any other value throws ArgumentOutOfRangeException.
            switch (VerticalAlignment) {
                case LayoutAlignment.Near:
                    bounds.Y = area.Y;
                    break;
                case LayoutAlignment.Center:
                    bounds.Y = CenterStart(area.Top, area.Bottom, current.Height);
                    break;
                case LayoutAlignment.Far:
                    bounds.Y = area.Bottom - current.Height;
                    break;
                case LayoutAlignment.Fill:
                    bounds.Y = area.Y;
                    break;
                case LayoutAlignment.Fit:
                    bounds.Y = area.Y;
                    break;
                case LayoutAlignment.FitCenter:
                    bounds.Y = CenterStart(area.Top, area.Bottom, current.Height);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // The same rules apply horizontally, using Left, Right and Width.
            switch (HorizontalAlignment) {
                case LayoutAlignment.Near:
                    bounds.X = area.X;
                    break;
                case LayoutAlignment.Center:
                    bounds.X = CenterStart(area.Left, area.Right, current.Width);
                    break;
                case LayoutAlignment.Far:
                    bounds.X = area.Right - current.Width;
                    break;
                case LayoutAlignment.Fill:
                    bounds.X = area.X;
                    break;
                case LayoutAlignment.Fit:
                    bounds.X = area.X;
                    break;
                case LayoutAlignment.FitCenter:
                    bounds.X = CenterStart(area.Left, area.Right, current.Width);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            content.JO9W(bounds);
        }

        static double CenterStart(double x, double y, double w) {
            // Returns the midpoint minus half the size, truncated toward zero by the int cast: x
            // 0, y 101 and w 50 give 50.5 − 25 = 25.5, so 25.
            return (int)((x + y) / 2.0 - w / 2.0);
        }
    }
}
