/*
 * Draws a callout row as a grid with one fixed 60-unit size, holding a container whose content is
 * a text label. The painted frame adds a 13-unit strip and divider at the left inside a rounded
 * clip. AttributedString reads and writes the label's text directly. Select and Replace have empty
 * bodies, so calls that reach this view through the text-editor interface change nothing.
 */
using HUt6;
using iU02;

namespace AnnotationEditor.Callouts
{
    public class CalloutTextView : WUWq.GridDefinition, EUQn.kUQv
    {
        public CalloutTextView(bool isAlternate)
        {
            this.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.Fixed(60.0, double.MinValue)
            });
            this.iUWR(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });
            this.KO99(new BAW8.BoundingBox(14.0, 0.0, 14.0, 0.0));
            this.isAlternate = isAlternate;
            this.container = new YUp2.JUpJ(lLQ0.ELQe.ULf1(57248), false, false, (AppUI.IAppWindow) null);
            // The container's first inset, 13.0, equals the width of the strip OnPaint draws, so
            // the content starts to the right of the divider line.
            this.container.KO99(new BAW8.BoundingBox(13.0, 6.0, 0.0, 6.0));
            // This 60.0 and the container height below repeat the fixed 60.0 grid size, so the
            // row, the control and its content share one height.
            this.EO9n(60.0);
            this.container.Height = 60.0;
            this.container.SUzs(new BAW8.BoundingBox(6.0, 0.0, 3.0, 0.0));
            this.container.eUzG(true);
            this.textLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            this.container.Content = this.textLabel;
            this.vOFS(this.container, true);
        }
        private readonly bool isAlternate;
        private readonly YUp2.JUpJ container;
        private readonly nUd5.yUdP textLabel;
        public c17M.P17A AttributedString
        {
            get
            {
                return this.textLabel.AttributedString;
            }
            set
            {
                this.textLabel.AttributedString = value;
            }
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            xAkU.PAk1 graphics = e.a1Jl();
            global::Geometry.Rect bounds = this.GO90();
            global::Geometry.Rect innerBounds = bounds.mA4m();
            // The rounded path (radius 5.0) is applied first as an Intersect clip, so the strip
            // and the line at x = 13 cannot spill past the corners. It is then passed to nFgu
            // last, with the same 1.0-wide stroke as the line.
            AAfl.ShapePath clip = AAfl.ShapePath.CreateRoundedCornersRectangle(innerBounds, 5.0, new BAW8.BoundingBox?(new BAW8.BoundingBox(1.0)), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            graphics.YFNV(clip, Quaratia.Platform.Drawing.CombineMode.Intersect);
            graphics.aFg7(gUig.yUir.zUBD().eL8V().pABp(), new global::Geometry.Rect(innerBounds.Location, new global::Geometry.Size2D(13.0, innerBounds.Height)));
            graphics.GFgX(gUig.yUir.zUBD().PL8U().VABz(1.0), 13.0, 0.0, 13.0, innerBounds.Height);
            graphics.nFgu(gUig.yUir.zUBD().PL8U().VABz(1.0), clip);
            base.OnPaint(e);
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void Select(long start, long length = 0) { }
        /// <summary>
        /// Not implemented
        /// </summary>
        public void Replace(long start, long length, string text) { }
    }
}
