/*
 * Places one child inside the container's area, less padding, and positions it horizontally and
 * vertically by two LayoutAlignment values. Attaching a child subscribes handlers to its resize
 * and preferred-size events, and removing it or disposing the container unsubscribes them.
 * OnLayoutUpdated runs ArrangeContent, and so does a child resize when the container is visible,
 * not updating and either alignment passes the LqRE check. ArrangeContent applies the child's
 * preferred size, may size the container to the child plus padding, stretches the child on the
 * stretched sides, then sets its X and Y by alignment.
 */
using System;
using Quaratia.Platform;
using B5z;
using e7a;
using NrVy;
using MathUtilities;
using Qw3;
using xrnm;

namespace KOt {
    /// <summary>
    /// 単一のコンテンツを余白と整列方法に従って配置するコンテナです。
    /// </summary>
    public class GOI<TContent> : Ywq.Gwu where TContent : kwG {
        /// <summary>
        /// Backing field for Padding; ArrangeContent adds its size to the container's size and
        /// subtracts it from CYQ8() to get the child's area.
        /// </summary>
        protected prKz RqpZ;

        /// <summary>
        /// コンテンツの周囲の空白を取得し、設定します。
        /// </summary>
        public prKz Padding {
            get => RqpZ;
            set {
                RqpZ = value;
                JYUA();
            }
        }

        private LayoutAlignment horizontalAlignment;
        private LayoutAlignment verticalAlignment;

        /// <summary>
        /// コンテンツの水平方向の整列方法を取得、設定をします。
        /// </summary>
        public LayoutAlignment HorizontalAlignment {
            // Unlike the Padding setter, this setter calls nothing else, so a new alignment is
            // only read at the next ArrangeContent.
            protected get => horizontalAlignment;
            set {
                horizontalAlignment = value;
            }
        }

        /// <summary>
        /// コンテンツの垂直方向の整列方法を取得、設定をします。
        /// </summary>
        public LayoutAlignment VerticalAlignment {
            private get => verticalAlignment;
            set {
                verticalAlignment = value;
            }
        }

        /// <summary>
        /// コンテンツの方向の整列方法を設定します。
        /// </summary>
        public GOI(LayoutAlignment HorizontalAlignment = LayoutAlignment.Fill, LayoutAlignment VerticalAlignment = LayoutAlignment.Fill, prKz Padding = default) {
            // Assigning through the property means JYUA already runs during construction.
            this.Padding = Padding;
            this.HorizontalAlignment = HorizontalAlignment;
            this.VerticalAlignment = VerticalAlignment;
        }

        /// <summary>
        /// このコンテナが持つ唯一のコンテンツを取得・設定をします。
        /// </summary>
        public TContent Content {
            // The content is the child at index 0, or default when SYUU() is zero.
            get => SYUU() != 0 ? (TContent) YYUQ(0) : default;
            set {
                // Assigning the current content does nothing; otherwise oFSc() is called first,
                // and only a non-null value is then passed to lYUx.
                if (Content != value) {
                    oFSc();
                    if (value != null)
                        lYUx(value, true);
                }
            }
        }

        protected override void HF75(g5l e) {
            // The cast throws InvalidCastException if the added child is not a TContent.
            AttachContent((TContent) e.GqF3());
            JYUA();
            base.HF75(e);
        }

        private void AttachContent(TContent content) {
            content.iYhF(OnContentResized);
            content.tYhy(OnContentPreferredSizeChanged);
        }

        private void DetachContent(TContent content) {
            content.GYhS(OnContentResized);
            content.lYhJ(OnContentPreferredSizeChanged);
        }

        protected override void wF7Q(g5l e) {
            DetachContent((TContent) e.GqF3());
            base.wF7Q(e);
        }

        public override void Dispose() {
            base.Dispose();
            // Handlers are detached from each child in FYQI() after base.Dispose has run.
            foreach (kwG child in FYQI())
                DetachContent((TContent) child);
        }

        private void OnContentResized(object sender, EventArgs e) {
            // Events are ignored while IsUpdating() is true or the container is hidden.
            if (IsUpdating() || !Visible)
                return;
            if (l50.i5Q.LqRE(HorizontalAlignment) || l50.i5Q.LqRE(VerticalAlignment))
                ArrangeContent(true);
        }

        private void OnContentPreferredSizeChanged(object sender, EventArgs e) => ApplyContentPreferredSize();

        private void ApplyContentPreferredSize() {
            var content = YYUQ(0);
            var preferredSize = content.tYLj();
            var height = preferredSize.Height;
            var width = preferredSize.Width;
            // A side counts as fixed only when its preferred length is positive and its alignment
            // is not Fill.
            var fixedHeight = height > 0 && !l50.i5Q.Fill(VerticalAlignment);
            var fixedWidth = width > 0 && !l50.i5Q.Fill(HorizontalAlignment);
            if (!(fixedHeight || fixedWidth))
                return;
            // With only the width fixed, just Width is set; for example, a preferred size of 80x30
            // with both alignments Near is applied as the whole Size.
            if (!fixedHeight) {
                content.Width = width;
            } else if (fixedWidth) {
                content.Size = preferredSize;
            } else {
                content.Height = height;
            }
        }

        protected override void OnResize(X7Z e) {
            JYUA();
            base.OnResize(e);
        }

        protected override void OnLayoutUpdated() {
            ArrangeContent();
        }

        /// <summary>
        /// 整列状態をセットします。
        /// </summary>
        /// <param name="fitToContent">true: 自身のサイズをコンテンツに合わせて設定します。</param>
        private void ArrangeContent(bool fitToContent = false) {
            var content = Content;
            if (content == null)
                return;
            // The preferred size is applied first so the widths and heights read below reflect it.
            ApplyContentPreferredSize();
            if (l50.i5Q.nqRc(HorizontalAlignment) || l50.i5Q.lqRI(HorizontalAlignment)) {
                // The child's OYLS() is used when positive, else its Width; with width 100,
                // padding width 10 and a dYLO() width of 4, the result is 114.
                var contentWidth = content.OYLS() > 0 ? content.OYLS() : content.Width;
                var width = contentWidth + Padding.Width + content.dYLO().Width;
                // When fitToContent is set or lqRI fails, the container takes exactly this width;
                // otherwise it only grows, via Max against the current values.
                if (fitToContent || !l50.i5Q.lqRI(HorizontalAlignment)) {
                    Width = width;
                    eYL5(width);
                } else {
                    Width = global::MathUtilities.MathExtensions.Max(width, Width);
                    eYL5(global::MathUtilities.MathExtensions.Max(width, OYLS()));
                }
            }
            if (l50.i5Q.nqRc(VerticalAlignment) || l50.i5Q.lqRI(VerticalAlignment)) {
                var contentHeight = content.fYLJ() > 0 ? content.fYLJ() : content.Height;
                var height = contentHeight + Padding.Height + content.dYLO().Height;
                if (fitToContent || !l50.i5Q.lqRI(VerticalAlignment)) {
                    Height = height;
                    uYL4(height);
                } else {
                    Height = global::MathUtilities.MathExtensions.Max(height, Height);
                    uYL4(global::MathUtilities.MathExtensions.Max(height, fYLJ()));
                }
            }
            // The child's area is the CYQ8() rectangle less the padding and the child's dYLO().
            var area = CYQ8() - Padding - content.dYLO();
            // A side is stretched when its alignment is Fill or passes nqRc, and only stretched
            // sides are resized to the area.
            var stretchHorizontal = l50.i5Q.Fill(HorizontalAlignment) || l50.i5Q.nqRc(HorizontalAlignment);
            var stretchVertical = l50.i5Q.Fill(VerticalAlignment) || l50.i5Q.nqRc(VerticalAlignment);
            if (stretchHorizontal || stretchVertical) {
                if (!stretchVertical) {
                    content.Width = area.Width;
                } else if (stretchHorizontal) {
                    content.Size = new wrnp(area.Width, area.Height);
                } else {
                    content.Height = area.Height;
                }
            }
            var bounds = content.xYLk();
            {
                // Far puts the right edge on the area's right, Center and FitCenter center the
                // child, and Near, Fill and Fit use the area's left; any other value throws.
                switch (HorizontalAlignment) {
                case LayoutAlignment.Far:
                    bounds.X = area.Right - bounds.Width;
                    break;
                case LayoutAlignment.Center:
                case LayoutAlignment.FitCenter:
                    bounds.X = CenterOf(area.Left, area.Right, bounds.Width);
                    break;
                case LayoutAlignment.Near:
                case LayoutAlignment.Fill:
                case LayoutAlignment.Fit:
                    bounds.X = area.X;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                }
            }
            {
                switch (VerticalAlignment) {
                case LayoutAlignment.Far:
                    bounds.Y = area.Bottom - bounds.Height;
                    break;
                case LayoutAlignment.Center:
                case LayoutAlignment.FitCenter:
                    bounds.Y = CenterOf(area.Top, area.Bottom, bounds.Height);
                    break;
                case LayoutAlignment.Near:
                case LayoutAlignment.Fill:
                case LayoutAlignment.Fit:
                    bounds.Y = area.Y;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                }
            }
            // The bounds with the new X and Y are written back to the child.
            content.BYLA(bounds);
        }

        /// <summary>
        /// The midpoint minus half the length is truncated toward zero by the int cast; start 0,
        /// end 101 and length 50 give 25.5, which becomes 25.
        /// </summary>
        private static double CenterOf(double start, double end, double length) => (int) ((start + end) / 2 - length / 2);
    }
}
