/*
 * A label control that draws either a plain string, with one font, alignment and trimming, or an
 * attributed string whose link ranges react to hover and click. Changes to text, font, attributed
 * string or fixed maximum width all go through updateSize, which sizes the control to its measured
 * text or clamps it to the fixed width, and then repaint it. The control size picks a font from
 * AppHost.Assets, and an explicit font then overrides it. In attributed mode each paint stores the
 * link rectangles in LinkBounds, and the mouse handlers hit-test them through findLinkAt, so links
 * respond only after the first paint.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using UxuM = global::Quaratia.SizeD;
using gxqi;
using bxAt;
using bxT8;
using norratra;
using YwE;
using Ix7j;
using Wgh;
using VNQ;
using vxqL = global::Geometry.Vector2D;
using rvy;
using C20;
using Y2a;
using rxTa = bxT8.rxTa;
using PxxW;
using pxAF;
using nxAg;
using hxuX;
using QvZ;
using Uvp;
using GnV;
using GOm;
using x0K;
using fnN;
using Qf6;
using AppRuntime;
using wxDc;

namespace V0H
{
    public class TextLabel : Gnl.Unr, env.Un2
    {
        /// <summary>
        /// The order matters: the size font is applied first so a passed font can replace it, and
        /// alignment is set before Text so the first resize sees it. The selectable argument goes
        /// to Qs8T, the call that the AutoSize setter also makes.
        /// </summary>
        public TextLabel(string text = "", gxAJ font = null, AxStringAlignment halign = AxStringAlignment.Near, 
            AxStringAlignment valign = AxStringAlignment.Center, ControlSize size = ControlSize.Regular, bool selectable = true) : base()
        {
            this.controlSize = size;
            applyControlSizeFont();
            if (font != null)
                this.Font = font;
            this.HorizontalAlignment = halign;
            this.VerticalAlignment = valign;
            this.Text = text;
            Qs8T(selectable); 
        }

        /// <summary>
        /// Setting this switches the label into attributed mode for good, because no shown path
        /// sets isAttributed back to false.
        /// </summary>
        public I2u AttributedString { get { return attributedString; } set { isAttributed = true; attributedString = value; updateSize(); Invalidate(false, false); } }

        public override string Text
        {
            // In attributed mode plainText is kept but ignored.
            get => isAttributed ? attributedString.Text : plainText;
            set
            {
                // Resize and repaint run only when the text actually changes, so setting the same
                // string is cheap.
                if (isAttributed)
                {
                    if (attributedString.Text != value)
                    {
                        attributedString.Text = value;
                        updateSize();
                        Invalidate(false, false);
                    }
                }
                else if (this.plainText != value)
                {
                    this.plainText = value;
                    updateSize();
                    Invalidate(false, false);
                }
            }
        }
        public override gxAJ Font
        {
            get => base.Font;
            set
            {
                if (base.Font != value)
                {
                    base.Font = value;
                    updateSize();
                    Invalidate(false, false);
                }
            }
        }

        /// <summary>
        /// Attributed mode changes every range that cCYH returns. Plain mode changes the Font
        /// object itself, without updateSize or Invalidate.
        /// </summary>
        public void toggleUnderline(bool value)
        {
            if (isAttributed)
            {
                foreach(var range in attributedString.cCYH())
                {
                    range.Underline = value;
                }
            } else {
                this.Font.Underline = value;
            }
            
        }

        /// <summary>
        /// Alignment and trimming changes only repaint; they never resize the control.
        /// </summary>
        public AxStringAlignment HorizontalAlignment { get { return horizontalAlignment; } set { if (HorizontalAlignment != value) { horizontalAlignment = value; Invalidate(false, false); } } }
        public AxStringAlignment VerticalAlignment { get { return verticalAlignment; } set { if (VerticalAlignment != value) { verticalAlignment = value; Invalidate(false, false); } } }
        public AxStringTrimming Trimming { get { return trimming; } set { if (trimming != value) { trimming = value; Invalidate(false, false); } } }

        /// <summary>
        /// The font is reapplied only on a real change. The constructor calls applyControlSizeFont
        /// directly so the initial size always gets its font.
        /// </summary>
        public void applyControlSize(ControlSize value)
        {
            if (controlSize != value)
            {
                controlSize = value;
                applyControlSizeFont();
            }
        }

        /// <summary>
        /// The size setting that picks the label's font; setting it works as applyControlSize.
        /// </summary>
        public ControlSize ControlSize
        {
            get => controlSize;
            set => applyControlSize(value);
        }

        /// <summary>
        /// The name the obfuscated callers use for applyControlSize.
        /// </summary>
        public void JvrU(ControlSize value) => applyControlSize(value);

        /// <summary>
        /// The name the readable callers use for applyControlSize.
        /// </summary>
        public void SetControlSize(ControlSize value) => applyControlSize(value);

        /// <summary>
        /// Another name the readable callers use for applyControlSize.
        /// </summary>
        public void SetSize(ControlSize value) => applyControlSize(value);

        /// <summary>
        /// The name the obfuscated callers use for toggleUnderline; they repaint afterwards.
        /// </summary>
        public void jvrC(bool value) => toggleUnderline(value);

        /// <summary>
        /// The name the readable callers use for toggleUnderline (set in initializers only; the
        /// label keeps no flag of its own to read back).
        /// </summary>
        public bool Underline { set => toggleUnderline(value); }

        /// <summary>
        /// The name the readable callers use for sizing to the text: vs8y and Qs8T of the base.
        /// </summary>
        public bool AutoSize
        {
            get => vs8y();
            set => Qs8T(value);
        }

        /// <summary>
        /// The name the obfuscated callers use for getFixedMaxWidth.
        /// </summary>
        public double gvr6() => getFixedMaxWidth();

        /// <summary>
        /// The name the obfuscated callers use for setFixedMaxWidth.
        /// </summary>
        public void Vvrr(double value) => setFixedMaxWidth(value);

        /// <summary>
        /// The name the obfuscated callers use for sizeToText.
        /// </summary>
        public void uvr7() => sizeToText();

        /// <summary>
        /// The name the obfuscated callers use for getWrappedTextSize.
        /// </summary>
        public UxuM LvrX() => getWrappedTextSize();

        /// <summary>
        /// The name the obfuscated callers use for setHoverFillColor.
        /// </summary>
        public void tvpw(NxAU? val) => setHoverFillColor(val);

        /// <summary>
        /// The name the obfuscated callers use for setString(string).
        /// </summary>
        public void Xvrd(string val) => setString(val);

        /// <summary>
        /// The name the obfuscated callers use for setString with attributes.
        /// </summary>
        public void evr9(string text, gxxD attributes = null, gxxD defaultAttributes = null) => setString(text, attributes, defaultAttributes);

        /// <summary>
        /// Small and Mini share one font, and every other value, Regular included, gets BvNx.
        /// Assigning through Font runs updateSize and Invalidate.
        /// </summary>
        private void applyControlSizeFont()
        {
            switch(controlSize)
            {
                case ControlSize.Small:
                case ControlSize.Mini:
                    Font = AppHost.Assets.yvN3();
                    break;
                case ControlSize.Micro: Font = AppHost.Assets.ovNQ(); break;
                case ControlSize.RegularDoubleTall: Font = AppHost.Assets.OvNJ(); break;
                default: Font = AppHost.Assets.BvNx(); break;
            }
        }

        /// <summary>
        /// In attributed mode a range with the style's color is applied to the string. Plain mode
        /// picks up the style color through GetStyle at paint time.
        /// </summary>
        public override void SetStyleName(string val)
        {
            base.SetStyleName(val);

            if (isAttributed) {
                var range = new gxxD(FxDB.bJku(392666), false)
                {
                    ForeGroundFill = new Dxup(HtN.avcn().CvQn(val))
                };
                AttributedString.fv4M(range);

            }

            Invalidate(false, false);
        }

        public double getFixedMaxWidth() => fixedMaxWidth;
        /// <summary>
        /// Any value above -1 turns sizing to the text off and switches plain None trimming to
        /// ellipsis. Setting -1 again does not turn sizing to the text back on.
        /// </summary>
        public void setFixedMaxWidth(double value)
        {
            fixedMaxWidth = value;
            if (value > -1)
            {
                Qs8T(false);
                // default to ellipsis trimming so that the cut text is marked
                if (Trimming == AxStringTrimming.None)
                    Trimming = AxStringTrimming.EllipsisCharacter;
            }
            updateSize();
        }

        /// <summary>
        /// Sizing to the text wins over a fixed width. With a fixed width of 120 and text measuring
        /// 200 by 16, both Size and MinimumSize become 120 by 16. With neither option set, the size
        /// stays as it is.
        /// </summary>
        private void updateSize()
        {
            if (vs8y())
            {
                sizeToText();
                return;
            }
            if (getFixedMaxWidth() > -1)
            {
                var height = TextRectangle.Height;
                var newwidth = Math.Min(getFixedMaxWidth(), TextRectangle.Width);
                var newsize = new UxuM(newwidth, height);
                MinimumSize = newsize;
                Size = newsize;
            }
        }

        /// <summary>
        /// Making MinimumSize equal to Size stops layout from shrinking the label below its text.
        /// </summary>
        public void sizeToText()
        {
            UxuM textrect = TextRectangle;
            MinimumSize = textrect;
            Size = textrect;
        }

        /// <summary>
        /// When sizing to the text, a resize recomputes the minimum as the text wrapped at the new
        /// width.
        /// </summary>
        protected override void OnResize(DvW e)
        {
            if (vs8y())
                updateMinSize();
            base.OnResize(e);
        }

        /// <summary>
        /// A zero width is skipped, since measuring wrapped text at zero width yields no usable
        /// minimum.
        /// </summary>
        private void updateMinSize()
        {
            if (Width > 0)
                MinimumSize = getWrappedTextSize();
        }

        /// <summary>
        /// refreshAutoSize runs before the base handler so the base sees the updated size.
        /// </summary>
        protected override void LCle(EventArgs e)
        {
            refreshAutoSize();
            base.LCle(e);
        }

        NxAU? hoverFillColor;
        public NxAU? getHoverFillColor() => hoverFillColor;
        public void setHoverFillColor(NxAU? val)
        {
            hoverFillColor = val;
        }

        /// <summary>
        /// A repaint is needed only when a hover color exists, because otherwise the drawn color
        /// does not depend on hover.
        /// </summary>
        protected override void mC2Q(EventArgs e)
        {
            base.mC2Q(e);
            if (getHoverFillColor().HasValue)
                Invalidate(false, false);
        }

        /// <summary>
        /// Without sizing to the text, the minimum is reset to zero so the label can shrink freely.
        /// </summary>
        void refreshAutoSize()
        {
            if (vs8y())
            {
                updateSize();
                Invalidate(false, false);
                return;
            }
            MinimumSize = UxuM.Zero;
        }

        public UxuM TextRectangle
        {
            // Plain text is measured against a 10000-unit width, so the width limit rarely takes
            // effect.
            get => isAttributed ? AttributedString.tv49(LineHeightOptions.Default) : JnP.AsDf(Text, Font, 10000d, true);
        }

        /// <summary>
        /// The width is the control's current width, and only the height comes from measurement.
        /// </summary>
        public UxuM getWrappedTextSize()
        {   
            if (isAttributed)
                return AttributedString.Uv4d(Width, LineHeightOptions.Default);
            double width = Width;
            return new UxuM(width, JnP.AsDf(Text, Font, Width, true).Height);
        }

        public override void OnPaint(pvb e)
        {
            base.OnPaint(e);
            // Nothing past the base paint is drawn when zgc.WTqi matches a vOw in rs7e().
            if (zgc.WTqi<JnP>(rs7e(), control => control is vOw))
                return;

            jx7C bounds = e.uvkq();
            // When P0S.xswg holds, the bounds are filled instead of drawing text. The flag
            // QfZ.Ds15 chooses between the background color and the popup border color.
            if (P0S.xswg(this))
            {
                NxAU fillColor = xn3.AsF1<bool>(this, QfZ.Ds15) ? BackgroundColor : HtN.avcn().PopupBorderColor;
                HtN.Current.vve3(bounds, this, fillColor, false, 0, null);
                return;
            }

            if (isAttributed)
            {
                // Attributed text always draws with Near alignment and Word trimming, whatever the
                // label's alignment and trimming properties are. The link rectangles are rebuilt
                // from this layout at the current width.
                hwh textLayout = AppHost.MeasureRichText(AttributedString, LineHeightOptions.Default);
                textLayout.TCSv(bounds, ClientRectangle, AxStringAlignment.Near, false, AxStringTrimming.Word);
                LinkBounds = textLayout.Vs6r(Width);
                return;
            }

            VxAv parms = VxAv.Default;
            parms.HorizontalAlignment = this.HorizontalAlignment;
            parms.VerticalAlignment = this.VerticalAlignment;
            parms.Trimming = this.Trimming;

            NxAU color;
            // Color priority: the disabled color first, then the hover color while gs8e or RsoB
            // holds, and otherwise the style color.
            if (!IsEffectivelyActive())
                color = HtN.avcn().DisabledTextColor;
            else
            {
                var hoverColor = getHoverFillColor();
                if (hoverColor.HasValue && (gs8e() || RsoB()))
                    color = hoverColor.Value;
                else
                    color = GetStyle();
            }
            // A null Text draws as an empty string.
            bounds.fCxL(Text ?? "", Font, color.Pm7S(), ClientRectangle, parms);
        }

        public override string ToString()
        {
            return base.ToString() + "  " + this.Text;
        }
        
        /// <summary>
        /// Null until the first attributed paint, and findLinkAt treats null as no link.
        /// </summary>
        private Dictionary<sNA, List<Qxqy>> LinkBounds { get; set; }

        public void setString(string val)
        {
            // links is cleared before the new string is built, so entries from an earlier string
            // are dropped.
            isAttributed = true;
            links.Clear();
            attributedString = I2u.cv4W(val, links, getPlainStringAttributes(), getUnderlineStringAttributes());
            updateSize();
            Invalidate(false, false);
        }

        public void setString(string text, gxxD attributes = null, gxxD defaultAttributes = null)
        {
            isAttributed = true;
            links.Clear();
            // Null arguments fall back to the plain and link attribute sets built from the label's
            // current font and alignment.
            attributedString = I2u.vv4B(text, links, attributes ?? getPlainStringAttributes(), defaultAttributes ?? getUnderlineStringAttributes());
            updateSize();
            Invalidate(false, false);
        }
        
        gxxD getPlainStringAttributes()
        {
            // The plain attributes copy the label's font family, size and horizontal alignment,
            // with DrawingForeColor as the fill.
            return new gxxD(FxDB.bJku(392696), false)
            {
                FontName = Font.Family,
                FontSize = Font.nm5U(),
                HorizontalAlignment = this.HorizontalAlignment,
                ForeGroundFill = DrawingForeColor
            };
        }

        public gxxD getUnderlineStringAttributes()
        {
            // The same as the plain attributes, except the fill is the theme's link mouseover
            // color.
            gxxD range = new gxxD(FxDB.bJku(392696), false)
            {
                FontName = Font.Family,
                FontSize = Font.nm5U(),
                HorizontalAlignment = this.HorizontalAlignment,
                ForeGroundFill = new Dxup(HtN.avcn().LinkMouseoverColor)
            };
            
            return range;
        }

        public override void QCMc(Sv4 e)
        {
            if (isAttributed)
            {
                var range = findLinkAt(e.Location);
                // default(sNA) means no link was hit, so the pointer stays default; over a link it
                // switches to OWCp.
                Cursor = range == default(sNA) ? rxTa.Default : rxTa.OWCp();
            }
            base.QCMc(e);
        }

        protected override void UCMD(a2t e)
        {
            if (isAttributed)
            {
                // A click on a link passes the string stored for that range to
                // AppHost.Services.dClV before the base handler runs.
                var range = findLinkAt(e.yvgG());
                if (range != default(sNA))
                {
                    AppHost.Services.dClV(links[range]);
                }
            }
            base.UCMD(e);
        }

        sNA findLinkAt(vxqL point)
        {
            var bounds = LinkBounds;
            if (bounds == null)
                return default(sNA);

            // Returns the first range that has any rectangle containing the point, or default(sNA)
            // when none does.
            return zgc.dTqq<sNA>(bounds.Keys, range =>
            {
                List<Qxqy> linkBounds = bounds[range];
                return zgc.WTqi<Qxqy>(linkBounds, rect =>
                {
                    return rect.Contains(point);
                });
            });
        }
        #region Member Variables

        string plainText = "";
        I2u attributedString;
        AxStringAlignment horizontalAlignment;
        /// <summary>
        /// The constructor always assigns both alignments, so these initial values are replaced at
        /// once.
        /// </summary>
        AxStringAlignment verticalAlignment = AxStringAlignment.Far;
        AxStringTrimming trimming = AxStringTrimming.Word;
        bool isAttributed;
        /// <summary>
        /// A value of -1 means no fixed maximum width; see setFixedMaxWidth.
        /// </summary>
        double fixedMaxWidth = -1;
        /// <summary>
        /// Maps each link range to its string. It is filled when setString builds the attributed
        /// string, and the click handler reads it.
        /// </summary>
        readonly Dictionary<sNA, string> links = new Dictionary<sNA, string>();

        ControlSize controlSize;
        #endregion
    }
}
