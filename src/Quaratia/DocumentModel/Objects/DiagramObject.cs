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

        /// <summary>The style chain the object renders with and writes its style edits to (C's r00O).</summary>
        public Sxxh.ixxc GetStyle() => r00O();

        /// <summary>The style chain, under the property name some callers use (C's r00O).</summary>
        public Sxxh.ixxc Style => r00O();

        /// <summary>The side the object is pinned to horizontally in its layer, in the current style chain.</summary>
        public Quaratia.Platform.Position PinHorizontal => ((yxda.Cxdq<Quaratia.Platform.Position>)r00O()[Quaratia.Constants.PName.PIN_HORIZONTAL]).Value;

        /// <summary>The side the object is pinned to vertically in its layer, in the current style chain.</summary>
        public Quaratia.Platform.Position PinVertical => ((yxda.Cxdq<Quaratia.Platform.Position>)r00O()[Quaratia.Constants.PName.PIN_VERTICAL]).Value;

        /// <summary>Whether the width stays fixed when the layer resizes (the horizontal link of the pinning).</summary>
        public bool FixedWidth => ((yxda.Cxdq<bool>)r00O()[Quaratia.Constants.PName.FIXED_WIDTH]).Value;

        /// <summary>Whether the height stays fixed when the layer resizes (the vertical link of the pinning).</summary>
        public bool FixedHeight => ((yxda.Cxdq<bool>)r00O()[Quaratia.Constants.PName.FIXED_HEIGHT]).Value;

        /// <summary>The container that holds this one (C's R0Tc).</summary>
        public IDiagramObjectContainer GetParent() => R0Tc();

        /// <summary>The parent object of a contained object (C's JCa9).</summary>
        public DiagramObject TopParent => JCa9() as DiagramObject;

        /// <summary>The diagram that holds the object (C's M0TD).</summary>
        public pJE.tJh OwningDiagram => M0TD();

        /// <summary>The diagram (page content) the object lies on (C's M0TD).</summary>
        public pJE.tJh GetPage() => M0TD();

        /// <summary>The object's place in its diagram's object tree, -1 outside it (C's U0TJ).</summary>
        public int GetZIndex() => U0TJ();

        /// <summary>The object's id, kept across save and load (C's EmsJ).</summary>
        public Guid GetPersistentId() => EmsJ();

        /// <summary>The name shown for the object (its DisplayName).</summary>
        public string GetDisplayName() => DisplayName;

        /// <summary>
        /// The object's path through its containers, as error messages name it (C's K00w; build C's
        /// hbB joins ActualTypeName and K00w with the same text the readable callers put between
        /// ActualTypeName and GetDescription).
        /// </summary>
        public string GetDescription() => K00w();

        /// <summary>The smallest size the object may be resized to (C's c0Tl).</summary>
        public global::Quaratia.SizeD GetMinimumSize() => c0Tl();

        /// <summary>Sets the location (C's q0h3).</summary>
        public void MoveTo(global::Geometry.Vector2D location, bool editAllAdaptive = false, bool updateInvalidate = true) => q0h3(location, editAllAdaptive, updateInvalidate);

        /// <summary>Sets location and size from the rectangle (C's j0hZ).</summary>
        public void SetRect(gxqi.Qxqy rect, bool editAllAdaptive = false) => j0hZ(rect, editAllAdaptive);

        /// <summary>The object's interaction map (C's IxMap).</summary>
        public IFe.lFK interactionMap => IxMap;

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
