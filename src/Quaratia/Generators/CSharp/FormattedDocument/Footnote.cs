/*
 * Draws a footnote marker onto an image: a filled, black-outlined ellipse in the theme's accent
 * colour with centred text. The constructor captures the drawing context and the image bounds.
 * Render measures the text, sizes and places the marker, clamps it to those bounds, and then draws
 * the shape and the text. Scale enlarges both the font and the minimum marker size.
 */
using Quaratia.Generators.FormattedDocument;
using Quaratia.Generators.FormattedDocument.Generators;
using Quaratia.Generators.FormattedDocument.Styles;
using Quaratia.Platform.Drawing;
using Quaratia.Types.Boundary.AxRect;
using Quaratia.Types.Shape.AxSize;
using AxRect = global::Geometry.Rect;
using AxColor = global::XrKJ.WrKo;
using AxFont = global::orKY.DrKi;
using AxSize = global::Geometry.Size2D;
using AxBrush = global::PrKP.xrK4;
using AxPen = global::Rendering.Stroke;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Generators.CSharp.FormattedDocument
{
    public class Footnote
    {
        static readonly string FontName;

        static readonly AxBrush TextBrush;

        static readonly AxSize MinimumSize;

        /// <summary>
        /// Values of zero or less are ignored and the previous factor stays in place; the default
        /// is 1.
        /// </summary>
        public double Scale
        {
            set
            {
                if (value > 0)
                {
                    this.ScaleFactor = value;
                }
            }
        }
        
        readonly DrawingContext Context;
        readonly AxRect BBox;
        double ScaleFactor = 1;
        public Footnote (DrawingContext context, ImageSurface image)
        {
            this.Context = context;
            var size = image.Size;
            this.BBox = size.ToRect();
        }
        /// <summary>
        /// The font is 8 points times the scale, so a scale of 2 gives 16. The measured text gets 2
        /// units of padding and is grown to at least the scaled minimum size. AtCorner raises the
        /// marker by 5.
        /// </summary>
        public void Render (double x, double y, string text, FootnotePlacement placement = FootnotePlacement.AtCorner, int count = 0)
        {
            var renderFont = new AxFont(FontName, 8d * this.ScaleFactor);
            var spacing = 2d;
            var textSize = this.Context.MeasureString(text, renderFont, 65000d, true) + 2d;
            var size = textSize.Max(MinimumSize * this.ScaleFactor);
            AxRect x1;
            if (placement == FootnotePlacement.AtCorner) {
                x1 = new AxRect(x, y - 5d, size.Width, size.Height);
            } else {
                x1 = new AxRect(x, y, size.Width, size.Height);
            }
            // Each earlier footnote moves this one left by its width plus 2; for example, width 12
            // and count 2 move it 28 to the left. The shift is applied before clamping, so the
            // bounds still hold.
            x1 = x1 - new AxVector((size.Width + spacing) * count, 0d);
            x1 = x1.Within(this.BBox);
            x1 = x1.Round(0);
            var circleFormat = AxEllipse.FromBounds(x1, 1d, Quaratia.Platform.BoxModel.BorderBox);
            var circleBackground = Theme.Current.AccentColor;
            this.Context.FillShape(circleBackground.ToBrush(), circleFormat);
            this.Context.DrawShape(new AxPen(AxColor.Black()), circleFormat);
            var alignment = new AxStringFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None) {
                HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                Trimming = Quaratia.Platform.AxStringTrimming.Word
            };
            // The text box extends one marker width past each side; for example, X 100 and width
            // 12 become X 88 and width 36, so centred text may run wider than the ellipse.
            var textBounds = x1;
            textBounds.X -= size.Width;
            textBounds.Width = textBounds.Width + 2d * size.Width;
            this.Context.DrawString(text, renderFont, TextBrush, textBounds, alignment);
        }
    }
}
