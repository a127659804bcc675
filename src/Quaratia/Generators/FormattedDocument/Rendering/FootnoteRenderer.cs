/*
 * Draws a small boxed footnote label at a page point. The text is measured at 8 units times the
 * scale, padded by 2 and raised to at least the scaled minimum size. The box is moved left by
 * index times (width + 2): width 20 and index 2 move it 44. It is then kept inside the page
 * bounds, rounded, filled with the theme's note background, outlined, and given the text centred
 * and trimmed at word boundaries.
 */
using Quaratia.Generators.FormattedDocument.Generators;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using TextFormat = global::TextFormatting.TextFormat;

namespace Quaratia.Generators.FormattedDocument.Rendering
{
    public class FootnoteRenderer
    {
        private static readonly string FontFamily;
        private static readonly DrawBrush TextBrush;
        private readonly Renderer _renderer;
        private readonly DrawRect _bounds;
        private double _scale;
        private static readonly DrawSize MinimumSize;

        /// <summary>
        /// Ignores zero and negative values, so the scale stays positive.
        /// </summary>
        public double Scale
        {
            set
            {
                if (value > 0d)
                    _scale = value;
            }
        }

        public FootnoteRenderer(Renderer renderer, PageLayout page)
        {
            _scale = 1d;
            _renderer = renderer;
            _bounds = page.Size.ToRect();
        }

        public void DrawFootnote(double x, double y, string text, FootnotePlacement placement = FootnotePlacement.AtCorner, int index = 0)
        {
            var font = new DrawFont(FontFamily, 8d * _scale);
            var spacing = 2d;
            var measured = _renderer.MeasureString(text, font, 65000d, true) + 2d;
            var size = measured.Max(MinimumSize * _scale);

            // AtCorner places the box 5 units above y.
            var bounds = placement == FootnotePlacement.AtCorner
                ? new DrawRect(x, y - 5d, size.Width, size.Height)
                : new DrawRect(x, y, size.Width, size.Height);
            bounds = bounds - new DrawVector((size.Width + spacing) * index, 0d);
            bounds = bounds.ConstrainTo(_bounds);
            bounds = bounds.Round(0);

            var outline = ShapeOutline.Create(bounds, 1d, BoxModel.BorderBox);
            _renderer.FillShape(ThemeService.Current().NoteBackground().ToBrush(), outline);
            _renderer.DrawShape(new DrawPen(DrawColor.DefaultOutline()), outline);

            var format = new TextFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, AxStringFormatFlags.None)
            {
                HorizontalAlignment = AxStringAlignment.Center,
                VerticalAlignment = AxStringAlignment.Center,
                Trimming = AxStringTrimming.Word
            };

            // The text area is one box width wider on each side: a box at x 100 with width 20
            // gives x 80 and width 60. Because the text is centred, it stays over the box but can
            // extend past its edges.
            var textBounds = bounds;
            textBounds.X = textBounds.X - size.Width;
            textBounds.Width = textBounds.Width + 2d * size.Width;
            _renderer.DrawString(text, font, TextBrush, textBounds, format);
        }
    }
}
