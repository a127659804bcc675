using System;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The readable model's element base on build C's oJ2. Its members live in oJ2's halves under
    /// C's names (oJ2.3: RenderToBitmap = y0hA, GetRenderMargin = u0hj, ExportDrawing = U0hL,
    /// OwningDiagram = M0TD, GetLayer = X0TH, GetParent = R0Tc, SetParent = p0TN, TopParent = JCa9, ...).
    /// </summary>
    public abstract partial class DiagramObject : YJv.oJ2
    {
        protected DiagramObject(gzw.qzn document, Guid id) : base(document, id)
        {
        }

        /// <summary>
        /// Refits the object's rectangle to its content after a style or text change; only kinds
        /// that lay out text (text rectangles, connector labels) have anything to refit.
        /// </summary>
        public virtual void UpdateRect(bool remeasureLines = true)
        {
        }

        /// <summary>
        /// The font of the current style chain: its family and size, bold and italic as the style
        /// sets them (the typeface the style renders with).
        /// </summary>
        public pxAF.gxAJ Font
        {
            get
            {
                var style = r00O();
                var typeface = style.TypefaceForRender;
                return new pxAF.gxAJ(typeface.Family, ((yxda.Cxdq<double>)style[Quaratia.Constants.PName.FONT_SIZE]).Value)
                {
                    Bold = typeface.Bold,
                    Italic = typeface.Italic
                };
            }
        }

        /// <summary>The text padding of the current style chain.</summary>
        public double PaddingLeft => ((yxda.Cxdq<double>)r00O()[Quaratia.Constants.PName.PADDING_LEFT]).Value;
        public double PaddingTop => ((yxda.Cxdq<double>)r00O()[Quaratia.Constants.PName.PADDING_TOP]).Value;
        public double PaddingRight => ((yxda.Cxdq<double>)r00O()[Quaratia.Constants.PName.PADDING_RIGHT]).Value;
        public double PaddingBottom => ((yxda.Cxdq<double>)r00O()[Quaratia.Constants.PName.PADDING_BOTTOM]).Value;

        /// <summary>The arrow heads at the line's start (fWDR) and end (fWDx) in the current style chain.</summary>
        public VxT4.pxTL LineEnds => r00O().LineEnds;

        /// <summary>The text padding as insets (left, top, right, bottom).</summary>
        public global::Quaratia.RectD GetPadding()
        {
            return new global::Quaratia.RectD(PaddingLeft, PaddingTop, PaddingRight, PaddingBottom);
        }

        /// <summary>
        /// True when no border is drawn: no visible side, no width, no line or a transparent border
        /// fill (the test the readable Repeater makes for its own border).
        /// </summary>
        public bool IsBorderHidden()
        {
            return BorderVisibility == Quaratia.Platform.Position.None || BorderWidth <= 0d || LinePattern == Quaratia.Platform.LineStyle.None || BorderFill.IsTransparent;
        }
    }
}
