/*
 * Serves as the k04 text surface for a row. It is a grid with one fixed 60-unit track and one
 * proportional track, holding a box whose content is a TextLabel. AttributedString reads and
 * writes that label. OnPaint clips to a rounded outline, draws in a 13-unit strip at the left
 * edge, draws a segment at x = 13 and then the outline, all before base painting.
 */
using System.Linq;
using Quaratia.Platform;
using global::MelsaVan.Models.Grid;
using G0Z;
using SxQx = global::Quaratia.RectD;
using Y2a;

namespace QuS
{
    public class YuM : GridTrackSizeList, k04
    {
        private readonly bool flag;
        private readonly wfu.Ofq container;
        private readonly V0H.TextLabel textLabel;

        public YuM(bool flag) : base()
        {
            VxDz.txDm.oWct5B();
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fixed(60.0, double.MinValue)});
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
            Margin = new SxQx(14, 0, 14, 0);
            this.flag = flag;
            // The 13 in the box's first margin component equals the strip width used in OnPaint,
            // so the box begins where the strip ends.
            wfu.Ofq box = new wfu.Ofq(wxDc.FxDB.bJku(58230), false, false, null);
            box.Margin = new SxQx(13, 6, 0, 6);
            MinimumHeight = 60.0;
            box.Height = 60.0;
            box.hsgv(new SxQx(6, 0, 3, 0));
            box.MsgR(true);
            this.container = box;
            this.textLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            container.Content = textLabel;
            AddControl(container, true);
        }
        
        public I2u AttributedString
        {
            get
            {
                return textLabel.AttributedString;
            }
            set
            {
                textLabel.AttributedString = value;
            }
        }

        public override void OnPaint(rvy.pvb args)
        {
            Ix7j.jx7C graphics = args.uvkq();
            gxqi.Qxqy bounds = Bounds.WWyQ();
            // The rounded path uses radius 5 and inset 1. Intersecting it in the next step keeps
            // every later drawing call inside this shape.
            rxAc.PathData clip = rxAc.PathData.FromRoundedCorners(bounds, 5, new SxQx(1), Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
            graphics.UCx7(clip, Quaratia.Platform.Drawing.CombineMode.Intersect);
            graphics.tCym(norratra.HtN.avcn().ACeL().Pm7S(), new gxqi.Qxqy(bounds.Location, new global::Quaratia.SizeD(13, bounds.Height)));
            // The segment runs from (13, 0) to (13, Height) along the strip's right edge. For a
            // row at its 60-unit minimum height, that is (13, 0) to (13, 60).
            graphics.oCyy(norratra.HtN.avcn().wCep().lm7n(1), 13, 0, 13, bounds.Height);
            graphics.tCyd(norratra.HtN.avcn().wCep().lm7n(1), clip);
            base.OnPaint(args);
        }

        public void Select(long start, long length = 0)
        {
        }

        public void Replace(long start, long length, string text)
        {
        }
    }
}
