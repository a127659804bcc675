/*
 * Builds a one-row header strip of child controls and keeps it in step with a slice type. The
 * constructor creates a text label, a placeholder, three slice buttons, three other buttons and a
 * right-aligned button, then installs them as the columns of a grid. Update stores the slice type
 * and, only while visible, resizes the strip to the scroll view width. It then shows either the
 * slice buttons or the other three, and re-lays out the grid. OnPaint adds a vertical separator
 * line just left of the right-aligned button.
 */
using AIVB;
using BAW8;
using dAPE = global::Quaratia.Geometry.Vector2D;
using iU02;
using KABK;
using lLQ0;
using oOIL;
using nUd5;
using Lc1K;
using pA5n = global::Geometry.Rect;
using WUWq;
using gUig;
using dLvA;
using pU1q;
using Size2D = global::Geometry.Size2D;
using fclS;
using f1JK;
using XOFN;
using Quaratia.Client.DiagramEditing;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
namespace LcXC
{
  public class GcXD : YOFg
  {
    internal readonly hclZ ScX6;

    internal readonly yUdP McXP;

    internal readonly zOIq ocX5;

    internal readonly zOIq wcX4;

    internal readonly zOIq YcX8;

    internal readonly zOIq ycXJ;

    internal readonly zOIq icX2;

    internal readonly zOIq McXp;

    internal readonly zOIq TcXz;

    private GridDefinition layout;

    private SliceType sliceType;
    public static readonly Size2D EcZg = new Size2D(18, 18);

    private static readonly Size2D WideButtonSize = new Size2D(55, 18);

    public GcXD(Mc1u host) : base()
    {
      DLvO.MTTr();
      // ScX6 receives both the host and this control; Update later hands it the strip's bounds.
      this.ScX6 = new hclZ(host, this);
      this.DLlo(ELQe.ULf1(202872));
      this.ocX5 = new zOIq();
      this.ocX5.nOIp(ControlSize.Micro);
      this.ocX5.DOyw(true);
      this.ocX5.hOIP(CustomDrawType.SliceBoth);
      this.ocX5.JOyk(false);
      this.ocX5.NOyQ(true);
      this.ocX5.rOyC(true);
      this.ocX5.KO99(new BoundingBox(0, 0, 5, 0));
      this.ocX5.ToolTip = this.GetToolTip(ELQe.ULf1(202910), SliceType.BothSlices);
      this.wcX4 = new zOIq();
      this.wcX4.nOIp(ControlSize.Micro);
      this.wcX4.DOyw(true);
      this.wcX4.hOIP(CustomDrawType.SliceHorizontal);
      this.wcX4.JOyk(false);
      this.wcX4.NOyQ(true);
      this.wcX4.rOyC(true);
      this.wcX4.KO99(new BoundingBox(0, 0, 5, 0));
      this.wcX4.ToolTip = this.GetToolTip(ELQe.ULf1(202972), SliceType.Horizontal);
      this.YcX8 = new zOIq();
      this.YcX8.nOIp(ControlSize.Micro);
      this.YcX8.DOyw(true);
      this.YcX8.hOIP(CustomDrawType.SliceVertical);
      this.YcX8.JOyk(false);
      this.YcX8.NOyQ(true);
      this.YcX8.rOyC(true);
      // Of the three slice buttons, only this last one takes 10 instead of 5 as the third
      // BoundingBox value; McXp does the same in the other group.
      this.YcX8.KO99(new BoundingBox(0, 0, 10, 0));
      this.YcX8.ToolTip = this.GetToolTip(ELQe.ULf1(203008), SliceType.Vertical);
      this.ycXJ = new zOIq(sIVi.UIVh(ELQe.ULf1(203040)), ControlSize.Regular, false, true, ControlContext.Panel);
      this.ycXJ.nOIp(ControlSize.Small);
      this.ycXJ.JOyk(true);
      this.ycXJ.KO99(new BoundingBox(0, 0, 5, 0));
      this.ycXJ.TOIt(ControlContext.PanelExt);
      this.icX2 = new zOIq(sIVi.UIVh(ELQe.ULf1(20036)), ControlSize.Regular, false, true, ControlContext.Panel);
      this.icX2.nOIp(ControlSize.Small);
      this.icX2.JOyk(true);
      this.icX2.KO99(new BoundingBox(0, 0, 5, 0));
      this.icX2.TOIt(ControlContext.PanelExt);
      this.McXp = new zOIq(sIVi.UIVh(ELQe.ULf1(20026)), ControlSize.Regular, false, true, ControlContext.Panel);
      this.McXp.nOIp(ControlSize.Small);
      this.McXp.JOyk(true);
      this.McXp.KO99(new BoundingBox(0, 0, 10, 0));
      this.McXp.TOIt(ControlContext.PanelExt);
      this.TcXz = new zOIq(sIVi.UIVh(ELQe.ULf1(56218)), ControlSize.Regular, false, true, ControlContext.Panel);
      this.TcXz.nOIp(ControlSize.Small);
      this.TcXz.JOyk(false);
      this.TcXz.Image = HU1M.close_panel;
      this.TcXz.rOyi(Position.Right);
      this.TcXz.mOIh(new dAPE(-7, 0));
      this.TcXz.XOy3(15);
      this.TcXz.gOyc(new Size2D(7, 0));
      this.TcXz.TOIt(ControlContext.PanelExt);
      this.McXP = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
      this.McXP.KO99(new BoundingBox(5, 0, 0, 0));
      this.McXP.jLZp(ELQe.ULf1(203052));
      this.McXP.Font = yUir.Current.TUYB();
      this.layout = new GridDefinition();
      // A single row, fixed at 20, which is shorter than the 24-high strip that Update hands to
      // the grid.
      this.layout.bUWD(new iU02.GridSize[] { iU02.GridSize.Fixed(20, double.MinValue) });
      // There are nine column entries, one per child at the next line, matched in order. The
      // second column is the only PUWI entry, and it holds the bare YOFg placeholder.
      this.layout.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
      this.layout.WOFX(new YOFg[] { this.McXP, new YOFg(), this.ocX5, this.wcX4, this.YcX8, this.ycXJ, this.icX2, this.McXp, this.TcXz });
      this.vOFS(this.layout, true);
    }

    private string GetToolTip(string text, SliceType type)
    {
      // The type argument is not read, and a null text becomes an empty string.
      return text ?? "";
    }

    internal void Update(SliceType type, pA5n scrollViewRect)
    {
      this.COF6(false, false);
      // The type is stored before the visibility check, so a hidden strip still keeps the latest
      // value but lays nothing out.
      this.sliceType = type;
      if (!this.Visible)
      {
        return;
      }
      // For example, a scroll view 600 wide gives a 600x24 strip placed at the scroll view's own
      // location.
      var size = new Size2D(scrollViewRect.Width, 24);
      this.ScX6.tclK(new pA5n(scrollViewRect.Location, size));
      var isSliced = SliceTypeExtensions.Slice(this.sliceType);
      // The chained assignment gives all three slice buttons the same visibility. The next line
      // gives the other group the opposite value, so only one group shows at a time.
      this.ocX5.Visible = this.wcX4.Visible = this.YcX8.Visible = isSliced;
      this.ycXJ.Visible = this.McXp.Visible = this.icX2.Visible = !isSliced;
      if (isSliced)
      {
        this.ocX5.NO1x(SliceTypeExtensions.SliceBoth(this.sliceType));
        // At most one of wcX4 and YcX8 gets true, since the type cannot equal both values. ocX5
        // follows SliceBoth instead.
        this.wcX4.NO1x(this.sliceType == SliceType.Horizontal);
        this.YcX8.NO1x(this.sliceType == SliceType.Vertical);
      }
      this.McXP.Text = isSliced ? sIVi.UIVh(ELQe.ULf1(203112)) : sIVi.UIVh(ELQe.ULf1(203080));
      // The grid is laid out in local coordinates two units down, for example at (0,2) with size
      // 600x24.
      this.layout.JO9W(new pA5n(new dAPE(0, 2), size));
      this.COF6(false, false);
    }

    public override void OnPaint(i1Ju e)
    {
      base.OnPaint(e);
      var location = this.TcXz.Location;
      // The separator sits three units left of TcXz and spans the full control height. For
      // example, if TcXz is at X 500, the line runs at X 497.
      var lineX = location.X - 3;
      var graphics = e.a1Jl();
      var color = yUir.zUBD().ExtTextColor;
      graphics.GFgX(color.VABz(1), new dAPE(lineX, 0), new dAPE(lineX, this.Height));
    }
  }
}
