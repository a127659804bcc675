/*
 * Handles dragging columns and rows to reorder them, and paints edge shadows plus the drag
 * feedback. Mouse-move (phbf) turns a pending drag into an active one after more than 2 units of
 * travel, and records the pointer delta and target index. Mouse-up (Khbe) ends the drag. Both
 * paint paths read that shared drag state: OnPaint draws on this control, clipped to x ≥ 30 or y ≥
 * EsyL(), and ShbX draws in the coordinates of Hsyk().Content. Column and row drags are handled in
 * separate branches, and column drags are checked first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Platform;

using UxuM = global::Quaratia.SizeD;
using E0c;
using G0o;
using G2e;
using gxAW;
using gxqi;
using Ix7j;
using nxqb;
using QvZ;
using rvy;
using rxAc;
using UJo;
using vxqL = global::Geometry.Vector2D;

namespace KLs
{
    public partial class Ojz : j0F<G0B>
    {
        private void phbf(object sender, Sv4 e)
        {
            // With the left button released, any drag still only pending is ended with false, so a
            // click that never moved past the threshold does not commit.
            if (!a2K.Left(e.HvP5()))
            {
                if (this.IsColumnDragPending())
                    this.EndColumnDrag(false);
                if (this.IsRowDragPending())
                    this.EndRowDrag(false);
                return;
            }
            if (this.IsColumnDragPending() || this.IsColumnDragging())
            {
                vxqL location = e.Location;
                // Adding osyp() turns the control-relative pointer into a scrolled position, so
                // ph8k is the distance moved since Ch8P.
                double x = location.X + this.osyp().X;
                this.ph8k = x - this.Ch8P;
                // The 2-unit dead zone keeps small jitter during a click from starting a drag;
                // once dragging, the target index is updated on every move.
                if (this.IsColumnDragPending() && Math.Abs(this.ph8k) > 2.0)
                    this.StartColumnDrag();
                if (this.IsColumnDragging())
                {
                    this.Th8i = this.ColumnIndexAt(x);
                    this.jhb5();
                }
            }
            else if (this.IsRowDragPending() || this.IsRowDragging())
            {
                vxqL location = e.Location;
                // The row path also subtracts EsyL(), so y is measured below that band before it
                // is compared with Kh8E.
                double y = location.Y + this.osyp().Y - this.EsyL();
                this.bh8I = y - this.Kh8E;
                if (this.IsRowDragPending() && Math.Abs(this.bh8I) > 2.0)
                    this.StartRowDrag();
                if (this.IsRowDragging())
                {
                    this.Jh8Q = this.RowIndexAt(y);
                    this.jhb5();
                }
            }
        }

        private void jhb5()
        {
            // Both surfaces repaint, because ShbX draws on the content and OnPaint draws on this
            // control.
            this.Hsyk().Content.Invalidate(false, false);
            this.Invalidate(false, false);
        }

        private void Khbe(object sender, Sv4 e)
        {
            // The commit flag is true only for an active drag, so releasing a pending drag ends it
            // without committing.
            this.esTW(false);
            if (this.IsColumnDragPending() || this.IsColumnDragging())
                this.EndColumnDrag(this.IsColumnDragging());
            if (this.IsRowDragPending() || this.IsRowDragging())
                this.EndRowDrag(this.IsRowDragging());
        }

        /// <summary>
        /// The right and left shadow tests require this to be true, and then depend on YsgE().Right
        /// and Isg3().X.
        /// </summary>
        private bool KhoG() => this.ps0q() != this.Width;

        private bool whoI() => this.KhoG() && this.Hsyk().YsgE().Right != this.Hsyk().Tsgl().Width;

        private bool BhoZ() => this.KhoG() && this.Hsyk().Isg3().X != 0.0;

        private bool Ehob() => this.As0O() != this.Height;

        private bool bho7() => this.Ehob() && this.Hsyk().YsgE().Bottom != this.Hsyk().Tsgl().Height;

        private bool zho8() => this.Ehob() && this.Hsyk().Isg3().Y != 0.0;

        /// <summary>
        /// Builds a 4-unit strip along one edge of bounds. The Right and Down strips are pulled 4
        /// units back from the dCh9() and LChf() corners so they stay inside bounds.
        /// </summary>
        private static Qxqy uhbc(Direction direction, Qxqy bounds)
        {
            switch (direction)
            {
                case Direction.Left:
                    return new Qxqy(bounds.wChI(), (UxuM)new ValueTuple<double, double>(4.0, bounds.Height));
                case Direction.Up:
                    return new Qxqy(bounds.wChI(), (UxuM)new ValueTuple<double, double>(bounds.Width, 4.0));
                case Direction.Right:
                {
                    vxqL corner = bounds.dCh9();
                    return new Qxqy(corner.Offset(-4.0, 0.0), (UxuM)new ValueTuple<double, double>(4.0, bounds.Height));
                }
                case Direction.Down:
                {
                    vxqL corner = bounds.LChf();
                    return new Qxqy(corner.Offset(0.0, -4.0), (UxuM)new ValueTuple<double, double>(bounds.Width, 4.0));
                }
                default:
                    // Any other Direction value throws.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// The angle for each side: Left 0, Up 90, Right 180, Down 270. It is passed to VxAD with
        /// the strip.
        /// </summary>
        private static double vhbN(Direction direction)
        {
            switch (direction)
            {
                case Direction.Left:
                    return 0.0;
                case Direction.Up:
                    return 90.0;
                case Direction.Right:
                    return 180.0;
                case Direction.Down:
                    return 270.0;
                default:
                    throw new ArgumentException();
            }
        }

        private static void WhbS(object graphics, Qxqy bounds, Direction direction)
        {
            Qxqy shadow = Ojz.uhbc(direction, bounds);
            ((jx7C)graphics).gCy3(new VxAD((IPointQuad)shadow, norratra.HtN.avcn().PCei(), norratra.HtN.avcn().hCee(), Ojz.vhbN(direction)), PathData.FromRectangle((object)shadow, 0.0, BoxModel.BorderBox));
        }

        /// <summary>
        /// Draws a shadow on each content edge whose test passes; several can appear at once.
        /// </summary>
        private void Yhbn(jx7C graphics, Qxqy bounds)
        {
            if (this.whoI())
                Ojz.WhbS(graphics, bounds, Direction.Right);
            if (this.BhoZ())
                Ojz.WhbS(graphics, bounds, Direction.Left);
            if (this.zho8())
                Ojz.WhbS(graphics, bounds, Direction.Up);
            if (!this.bho7())
                return;
            Ojz.WhbS(graphics, bounds, Direction.Down);
        }

        /// <summary>
        /// The dragged column's left edge is lh83 moved by ph8k. A leftward drag is floored at 0,
        /// and a rightward drag is capped so the column ends within Tsgl().Width. For example, lh83
        /// 100 and ph8k -150 gives 0.
        /// </summary>
        private double sho9() => this.ph8k < 0.0 ? Math.Max(this.lh83 + this.ph8k, 0.0) : Math.Min(this.lh83 + this.ph8k, this.Hsyk().Tsgl().Width - this.Fh8g);

        private double MhoF() => this.bh8I < 0.0 ? Math.Max(this.Vh8l + this.bh8I, 0.0) : Math.Min(this.Vh8l + this.bh8I, this.Hsyk().Tsgl().Height - this.bh8G);

        /// <summary>
        /// When the target lies after the source, the index is shifted by one so the line falls
        /// after the target column. For example, lh8a 2 and Th8i 5 gives 6.
        /// </summary>
        private int Tho2() => this.Th8i + (this.Th8i > this.lh8a ? 1 : 0);

        /// <summary>
        /// Sums the first count widths plus the gaps between them. Widths 50, 60 and 70 with XC4G()
        /// = 1 give 182, and count 0 gives 0.
        /// </summary>
        private double qhbU(int count)
        {
            return ((IEnumerable<double>)this.zsy6().Take<double>(count)).Sum() + (double)(Math.Max(0, count - 1) * this.XC4G());
        }

        /// <summary>
        /// Rows share one height, bh8G. For example, bh8G 20, Vh8K 1 and Jh8Q 3 gives 20 × 4 = 80.
        /// </summary>
        private double hho5() => this.bh8G * ((double)this.Jh8Q + (this.Jh8Q > this.Vh8K ? 1.0 : 0.0));

        private bool fhoc() => this.Th8i != this.lh8a;

        private bool DhoS() => this.Jh8Q != this.Vh8K;

        private void EhbY(jx7C graphics)
        {
            // Converts content x to this control's x. The part left of 30 is cut away. For
            // example, sho9 10 and Isg3().X 20 give x 20, which is clipped by 10 to x 30, width
            // Fh8g − 10.
            double offset = 30.0 - this.Hsyk().Isg3().X;
            double x = this.sho9() + offset;
            double width = this.Fh8g;
            if (x < 30.0)
            {
                double clipped = 30.0 - x;
                x += clipped;
                width -= clipped;
            }
            if (width > 0.0)
                graphics.tCym(norratra.HtN.avcn().SCeS().Pm7S(), x, 0.0, width, this.Height);
            // The insertion line is drawn only when the target differs from the source, and not
            // when it scrolls left of 30.
            if (!this.fhoc())
                return;
            double lineX = this.qhbU(this.Tho2()) + offset;
            if (lineX < 30.0)
                return;
            norratra.HtN.LveP(graphics, new vxqL(lineX, Ojz.Nh8C), this.Height, true, true);
        }

        private void Phb6(jx7C graphics)
        {
            // Same clipping as the column case, with EsyL() as the top limit instead of 30.
            double offset = this.EsyL() - this.Hsyk().Isg3().Y;
            double y = this.MhoF() + offset;
            double height = this.bh8G;
            if (y < this.EsyL())
            {
                double clipped = this.EsyL() - y;
                y += clipped;
                height -= clipped;
            }
            if (height > 0.0)
                graphics.tCym(norratra.HtN.avcn().SCeS().Pm7S(), 0.0, y, this.Width, height);
            if (!this.DhoS())
                return;
            double lineY = this.hho5() + offset;
            if (lineY < this.EsyL())
                return;
            norratra.HtN.fveg(graphics, new vxqL(Ojz.Vh8b, lineY), this.Width, true, true);
        }

        /// <summary>
        /// Draws in content coordinates, with no scroll offset or clipping, over the full Tsgl()
        /// width.
        /// </summary>
        private void ohbr(jx7C graphics)
        {
            double width = this.Hsyk().Tsgl().Width;
            graphics.tCym(norratra.HtN.avcn().SCeS().Pm7S(), 0.0, this.MhoF(), width, this.bh8G);
            if (!this.DhoS())
                return;
            norratra.HtN.fveg(graphics, new vxqL(0.0, this.hho5()), width, true, false);
        }

        /// <summary>
        /// Column counterpart of ohbr, spanning the full Tsgl() height.
        /// </summary>
        private void Lhbp(jx7C graphics)
        {
            double height = this.Hsyk().Tsgl().Height;
            graphics.tCym(norratra.HtN.avcn().SCeS().Pm7S(), this.sho9(), 0.0, this.Fh8g, height);
            if (!this.fhoc())
                return;
            double lineX = this.qhbU(this.Tho2());
            norratra.HtN.LveP(graphics, new vxqL(lineX, 0.0), height, true, false);
        }

        public override void OnPaint(pvb e)
        {
            base.OnPaint(e);
            // When mh7U() is true, neither the shadows nor the drag feedback are painted on this
            // control.
            if (this.mh7U())
                return;
            jx7C graphics = e.uvkq();
            if (this.whoI())
                Ojz.WhbS(graphics, this.ClientRectangle, Direction.Right);
            // The left shadow starts at x 30, which is the same boundary the column ghost clips
            // to.
            if (this.BhoZ())
                Ojz.WhbS(graphics, new Qxqy(30.0, 0.0, this.Size), Direction.Left);
            if (this.zho8())
                Ojz.WhbS(graphics, Ds0X.Bounds, Direction.Up);
            if (this.bho7())
                Ojz.WhbS(graphics, this.ClientRectangle, Direction.Down);
            if (this.IsColumnDragging())
            {
                this.EhbY(graphics);
            }
            else
            {
                if (!this.IsRowDragging())
                    return;
                this.Phb6(graphics);
            }
        }

        private void ShbX(object sender, pvb e)
        {
            jx7C graphics = e.uvkq();
            // Unlike OnPaint, mh7U() here skips only the shadows; the drag feedback is still
            // drawn.
            if (!this.mh7U())
                this.Yhbn(graphics, this.Hsyk().YsgE());
            if (this.IsColumnDragging())
            {
                this.Lhbp(graphics);
            }
            else
            {
                if (!this.IsRowDragging())
                    return;
                this.ohbr(graphics);
            }
        }

        public bool vhoU() => this.Sh8D;

        public void PhoY(bool a) => this.Sh8D = a;

        public void VhbA(int a) => this.fh8T.Add(a);

        /// <summary>
        /// Returns Vhoh() only for values added through VhbA, and null otherwise; jhbL does the
        /// same with Jh7z().
        /// </summary>
        private BJY Jhbj(int a) => !this.fh8T.Contains(a) ? (BJY)null : this.Vhoh();

        private BJY jhbL(int a) => !this.fh8T.Contains(a) ? (BJY)null : this.Jh7z();
    }
}
