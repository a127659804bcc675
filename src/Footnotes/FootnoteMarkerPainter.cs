/*
 * Draws one footnote marker: a filled, outlined box sized from the text and the scale, with the
 * text centred inside it. The box size is the text size reported by graphics plus 2, combined
 * through Max with an 18 by 18 base times scale. A marker's index shifts its box left, so several
 * markers sit side by side. The font and the base size both grow with Scale.
 */
using UxuM = global::Quaratia.SizeD;
using gxqi;
using hVv;
using nxAg;
using wxDc;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Generators.FormattedDocument.Generators;

namespace Footnotes {
    public class FootnoteMarkerPainter
    {
        private readonly Ix7j.jx7C graphics;
        private readonly Qxqy offset;
        private double scale;
        private static readonly string FontName = VV2.DT1g(FxDB.bJku(80116));
        private static readonly yxAb.GxAR TextBrush = new bxAi.MxAy(NxAU.AmF8());
        private static readonly UxuM MarkerSize = new UxuM(18, 18);

        public double Scale
        {
            set
            {
                // Rejects zero, negative and NaN values (NaN > 0 is false), so the previous scale
                // stays in place.
                if (!(value > 0.0)) return;

                scale = value;
            }
        }

        public void DrawFootnoteMarker(double x, double y, string text,
            FootnotePlacement placement = FootnotePlacement.AtCorner, int index = 0)
        {
            // The font size is 8 times scale; for example, scale 1.5 gives 12.
            pxAF.gxAJ font = new pxAF.gxAJ(FontName, 8.0 * scale);
            double spacing = 2;
            UxuM textSize = graphics.XCxp(text, font, 65000.0, true) + 2.0;
            UxuM size = textSize.Max(MarkerSize * scale);
            // AtCorner lifts the frame 5 units above y; any other placement starts the frame at y.
            Qxqy frame = placement == FootnotePlacement.AtCorner
                ? new Qxqy(x, y - 5.0, size.Width, size.Height)
                : new Qxqy(x, y, size.Width, size.Height);
            // Each index step moves the frame left by one box width plus spacing; for example,
            // width 18 at index 2 shifts it by 40.
            frame = frame - new global::Geometry.Vector2D((size.Width + spacing) * index, 0.0);
            frame = frame.UWMd(offset);
            frame = frame.MWMV(0);
            rxAc.PathData background = rxAc.PathData.FromRectangle(frame, 1.0, Quaratia.Platform.BoxModel.BorderBox);
            graphics.gCy3(norratra.HtN.avcn().NvIz().Pm7S(), background);
            graphics.tCyd(new global::Strokes.StrokePen(NxAU.smFS()), background);
            bxAt.VxAv format = new bxAt.VxAv(AxStringAlignment.Near, AxStringAlignment.Near,
                AxStringTrimming.None, AxStringFormatFlags.None) {
                HorizontalAlignment = AxStringAlignment.Center, VerticalAlignment = AxStringAlignment.Center,
                Trimming = AxStringTrimming.Word
            };
            // The text rectangle extends one box width past each side of the frame, so centred
            // text is not limited to the frame's width; for example, frame X 100 and width 18 give
            // X 82 and width 54.
            Qxqy location = frame;
            location.X = location.X - size.Width;
            location.Width = location.Width + 2.0 * size.Width;
            graphics.fCxL(text, font, TextBrush, location, format);
        }
    }
}
