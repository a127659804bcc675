/*
 * Implements a text control that holds either plain text or a rich attributed string, sizes itself
 * to that content, paints it, and turns marked-up links into clickable regions. Property setters
 * store the new value and then call UpdateSize and/or COF6, and UpdateSize measures through FUmH,
 * limited by the optional maximum width set in BUms. Markup loaded by uUmx or NUmr parses into
 * attributedString and fills linkTargets. Each rich-text paint stores every link's rectangles in
 * linkBounds, and mouse moves and clicks hit-test those rectangles through FindLinkAt, so no link
 * is found before the first rich paint.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace nUd5
{
    public class yUdP : YOL6.TOLR, Contracts.IFontSource
    {
        private string plainText;
        private c17M.P17A attributedString;
        private Quaratia.Platform.AxStringAlignment horizontalAlignment;
        private Quaratia.Platform.AxStringAlignment verticalAlignment;
        private Quaratia.Platform.AxStringTrimming trimming;
        /// <summary>
        /// Once any rich-text member sets this to true, no member of this class sets it back to
        /// false, so Text and painting use attributedString from then on.
        /// </summary>
        private bool isRichText;
        private Quaratia.Platform.ControlSize controlSize;
        /// <summary>
        /// -1 means no maximum width; BUms and UpdateSize treat any value above -1, including 0, as
        /// a limit.
        /// </summary>
        private double maxWidth;
        private KABK.fABu? highlightTextColor;
        /// <summary>
        /// Filled by the markup parsers in uUmx and NUmr and read on click to find the target for a
        /// link key; the dictionary itself is never replaced, only cleared and refilled.
        /// </summary>
        private readonly Dictionary<nIFf.KIFQ, string> linkTargets;
        /// <summary>
        /// Replaced on each rich-text paint with the fragments reported by the renderer; null until
        /// then.
        /// </summary>
        private Dictionary<nIFf.KIFQ, List<global::Geometry.Rect>> linkBounds;

        public yUdP(
          string text = "",
          FontServices.FontSpec font = null,
          Quaratia.Platform.AxStringAlignment horizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
          Quaratia.Platform.AxStringAlignment verticalAlignment = Quaratia.Platform.AxStringAlignment.Center,
          Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Regular,
          bool autoSize = true)
        {
            this.plainText = "";
            // The field starts at Far while the parameter defaults to Center, so the
            // VerticalAlignment setter below sees a change and calls COF6 unless Far is passed.
            this.verticalAlignment = Quaratia.Platform.AxStringAlignment.Far;
            this.trimming = Quaratia.Platform.AxStringTrimming.Word;
            this.maxWidth = -1.0;
            this.linkTargets = new Dictionary<nIFf.KIFQ, string>();
            this.controlSize = controlSize;
            // Runs before the font parameter so an explicit font overrides the size-based default;
            // the Font setter inside already triggers UpdateSize and COF6.
            this.ApplyControlSizeFont();
            if (font != null)
                this.Font = font;
            this.HorizontalAlignment = horizontalAlignment;
            this.VerticalAlignment = verticalAlignment;
            // With the default "" this returns early because plainText already equals "", so no
            // extra resize happens.
            this.Text = text;
            // Called last, after text and font are in place.
            this.UO9S(autoSize);
        }

        /// <summary>
        /// Get or sets the combinable RichText for this TextField.
        /// Set this property to make this TextField RichText enabled.
        /// </summary>
        public c17M.P17A AttributedString
        {
            get => this.attributedString;
            set
            {
                this.attributedString = value;
                this.isRichText = true;
                this.UpdateSize();
                this.COF6(false, false);
            }
        }

        public override string Text
        {
            // Reads through attributedString once rich text is on, so plainText no longer changes
            // what Text returns after that.
            get => this.isRichText ? this.attributedString.Text : this.plainText;
            set
            {
                // Writing Text in rich mode edits the existing attributed string in place and
                // keeps its styles; plainText is left unchanged.
                if (this.isRichText)
                {
                    if (this.attributedString.Text == value)
                        return;
                    this.attributedString.Text = value;
                }
                else
                {
                    if (!(this.plainText != value))
                        return;
                    this.plainText = value;
                }

                this.UpdateSize();
                this.COF6(false, false);
            }
        }

        public override FontServices.FontSpec Font
        {
            get => base.Font;
            set
            {
                // Compares references, so assigning a different but equal font object still
                // resizes and calls COF6.
                if ((object)base.Font == (object)value)
                    return;
                base.Font = value;
                this.UpdateSize();
                this.COF6(false, false);
            }
        }

        /// <summary>
        /// Rich text sets Underline on each item that YL5R returns; plain text changes the current
        /// font object in place, not through the Font setter, so no UpdateSize or COF6 call follows
        /// from here.
        /// </summary>
        public void zUd4(bool underline)
        {
            if (this.isRichText)
            {
                foreach (Y1ko.g1kh text in this.attributedString.YL5R())
                    text.Underline = underline;
            }
            else
                this.Font.Underline = underline;
        }

        public Quaratia.Platform.AxStringAlignment HorizontalAlignment
        {
            get => this.horizontalAlignment;
            set
            {
                if (this.HorizontalAlignment == value)
                    return;
                this.horizontalAlignment = value;
                // Alignment changes only call COF6 and do not call UpdateSize.
                this.COF6(false, false);
            }
        }

        public Quaratia.Platform.AxStringAlignment VerticalAlignment
        {
            get => this.verticalAlignment;
            set
            {
                if (this.VerticalAlignment == value)
                    return;
                this.verticalAlignment = value;
                this.COF6(false, false);
            }
        }

        public Quaratia.Platform.AxStringTrimming Trimming
        {
            get => this.trimming;
            set
            {
                if (this.trimming == value)
                    return;
                this.trimming = value;
                this.COF6(false, false);
            }
        }

        /// <summary>
        /// A new size replaces the current font with the size's default through the Font setter,
        /// discarding any font set earlier.
        /// </summary>
        public void BUmq(Quaratia.Platform.ControlSize size)
        {
            if (this.controlSize == size)
                return;
            this.controlSize = size;
            this.ApplyControlSizeFont();
        }

        private void ApplyControlSizeFont()
        {
            switch (this.controlSize)
            {
                // Mini and Small share one font; Regular and any size not listed fall to the
                // default branch.
                case Quaratia.Platform.ControlSize.Mini:
                case Quaratia.Platform.ControlSize.Small:
                    this.Font = B12G.C123.v128().TUYB();
                    break;
                case Quaratia.Platform.ControlSize.Micro:
                    this.Font = B12G.C123.v128().HUYG();
                    break;
                case Quaratia.Platform.ControlSize.RegularDoubleTall:
                    this.Font = B12G.C123.v128().wUYA();
                    break;
                default:
                    this.Font = B12G.C123.v128().iUY9();
                    break;
            }
        }

        public override void jLZp(string color)
        {
            base.jLZp(color);
            // In rich mode the colour is also written into the attributed string as a style whose
            // foreground fill is converted from the colour string.
            if (this.isRichText)
            {
                c17M.P17A text = this.AttributedString;
                iO8F.FilledTextStyle lo8L = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(401096), false);
                lo8L.ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().zUru(color));
                text.w17H(lo8L);
            }
            this.COF6(false, false);
        }

        public double eUmF() => this.maxWidth;

        /// <summary>
        /// Setting a limit turns UO9S off and changes Trimming from None to EllipsisCharacter while
        /// leaving other trimming modes alone; passing -1 or less removes the limit.
        /// </summary>
        public void BUms(double width)
        {
            this.maxWidth = width;
            if (width > -1.0)
            {
                this.UO9S(false);
                if (this.Trimming == Quaratia.Platform.AxStringTrimming.None)
                    this.Trimming = Quaratia.Platform.AxStringTrimming.EllipsisCharacter;
            }
            this.UpdateSize();
        }

        /// <summary>
        /// The EO9Z branch takes the full natural size; otherwise, with a limit, the width is
        /// clamped and the height kept, e.g. natural 300x20 with maxWidth 200 gives 200x20. With
        /// neither, the size is left as is.
        /// </summary>
        private void UpdateSize()
        {
            if (this.EO9Z())
            {
                this.vUd2();
            }
            else if (this.eUmF() > -1.0)
            {
                global::Geometry.Size2D lmnp1 = this.FUmH();
                double height = lmnp1.Height;
                double num = this.eUmF();
                global::Geometry.Size2D lmnp2 = this.FUmH();
                double width = Math.Min(num, lmnp2.Width);
                global::Geometry.Size2D size = new global::Geometry.Size2D(width, height);
                this.BO9L(size);
                this.Size = size;
            }
        }

        public void vUd2()
        {
            global::Geometry.Size2D size = this.FUmH();
            this.BO9L(size);
            this.Size = size;
        }

        /// <summary>
        /// Plain text is measured against an available width of 10000.0, while rich text reports
        /// its own size with default line-height options.
        /// </summary>
        public global::Geometry.Size2D FUmH()
        {
            if (!this.isRichText)
                return XOFN.YOFg.bOFb(this.Text, this.Font, 10000.0, true);
            return this.AttributedString.g175(Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
        }

        /// <summary>
        /// Keeps the current Width and measures only the height the content needs when laid out at
        /// that width.
        /// </summary>
        public global::Geometry.Size2D AUmj()
        {
            if (this.isRichText)
                return this.AttributedString.y17P(this.Width, Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
            double width = this.Width;
            global::Geometry.Size2D lmnp = XOFN.YOFg.bOFb(this.Text, this.Font, this.Width, true);
            double height = lmnp.Height;
            return new global::Geometry.Size2D(width, height);
        }

        protected override void OnResize(m12L.X12q e)
        {
            // When EO9Z holds and the width is positive, the height is recomputed for the new
            // width before the base resize runs.
            if (this.EO9Z())
            {
                if (this.Width > 0.0)
                    this.BO9L(this.AUmj());
            }
            base.OnResize(e);
        }

        protected override void mLpK(EventArgs e)
        {
            RefreshLayout();
            base.mLpK(e);
        }

        public KABK.fABu? CUmi() => this.highlightTextColor;

        public void uUmB(KABK.fABu? color) => this.highlightTextColor = color;

        /// <summary>
        /// Repaints only if a highlight colour is set.
        /// </summary>
        protected override void cLWe(EventArgs e)
        {
            base.cLWe(e);
            KABK.fABu? nullable = this.CUmi();
            if (nullable.HasValue)
                this.COF6(false, false);
        }

        private void RefreshLayout()
        {
            if (this.EO9Z())
            {
                this.UpdateSize();
                this.COF6(false, false);
            }
            else
            {
                // When EO9Z is false the BO9L size is reset to zero rather than measured.
                this.BO9L(global::Geometry.Size2D.Zero);
            }
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            base.OnPaint(e);
            // Nothing of this control's own is drawn when any control from mOsB is an MU4H.IU49.
            if (this.mOsB().Any(control => control is MU4H.IU49))
                return;
            xAkU.PAk1 pak1 = e.a1Jl();
            if (kUey.oUeI.OUe1(this))
            {
                // IsHeaderProperty true uses the control's background colour, otherwise the
                // theme's popup border colour.
                KABK.fABu fabu = !global::Prototype.Library.Core.ControlExtensions.GetValue<bool>(this, Quaratia.Components.ComboBox.IsHeaderProperty) ? gUig.yUir.zUBD().PopupBorderColor : this.BackgroundColor;
                gUig.yUir.Current.aUiB(pak1, this, fabu, false, 0, null);
            }
            else if (this.isRichText)
            {
                TextRendering.TextRendererBase layout = B12G.C123.g12o(this.AttributedString, Quaratia.Platform.RichTextServices.LineHeightOptions.Default);
                // Rich text is drawn with Near alignment and Word trimming fixed here, so the
                // HorizontalAlignment, VerticalAlignment and Trimming properties only apply to
                // plain text.
                layout.Draw(pak1, this.wO9U(), Quaratia.Platform.AxStringAlignment.Near, false, Quaratia.Platform.AxStringTrimming.Word);
                // Link rectangles are refreshed on every rich paint, so hit-testing always uses
                // the layout from the last paint.
                Dictionary<nIFf.KIFQ, List<global::Geometry.Rect>> bounds = layout.GetFragments(this.Width);
                this.SetLinkBounds(bounds);
            }
            else
            {
                EAnD.cAn7 c = EAnD.cAn7.Default;
                c.HorizontalAlignment = this.HorizontalAlignment;
                c.VerticalAlignment = this.VerticalAlignment;
                c.Trimming = this.Trimming;
                KABK.fABu fabu;
                if (!this.CO95())
                {
                    fabu = gUig.yUir.zUBD().DisabledTextColor;
                }
                else
                {
                    KABK.fABu? nullable = this.CUmi();
                    // A set highlight colour is used only when tOHB or YOs7 is true; otherwise
                    // pOHI supplies the colour.
                    if (!nullable.HasValue || !this.tOHB() && !this.YOs7())
                    {
                        fabu = this.pOHI();
                    }
                    else
                    {
                        nullable = this.CUmi();
                        fabu = nullable.Value;
                    }
                }
                KABK.fABu fabu1 = fabu;
                string text = this.Text ?? "";
                global::Geometry.Rect alignments = this.wO9U();
                pak1.PFgp(text, this.Font, fabu1.pABp(), alignments, c);
            }
        }

        public override string ToString() => base.ToString() + lLQ0.ELQe.ULf1(34912) + this.Text;

        private Dictionary<nIFf.KIFQ, List<global::Geometry.Rect>> GetLinkBounds() => this.linkBounds;

        private void SetLinkBounds(Dictionary<nIFf.KIFQ, List<global::Geometry.Rect>> bounds) => this.linkBounds = bounds;

        public void uUmx(string markup)
        {
            this.isRichText = true;
            // Old link targets are dropped before parsing so keys from earlier markup cannot
            // linger.
            this.linkTargets.Clear();
            this.attributedString = c17M.P17A.o173(markup, this.linkTargets, this.CreateTextStyle(), this.dUmN());
            this.UpdateSize();
            this.COF6(false, false);
        }

        public void NUmr(
          string markup,
          iO8F.FilledTextStyle textStyle = null,
          iO8F.FilledTextStyle linkStyle = null)
        {
            this.isRichText = true;
            this.linkTargets.Clear();
            // A null style argument falls back to the same defaults uUmx uses.
            this.attributedString = c17M.P17A.K17G(markup, this.linkTargets, textStyle ?? this.CreateTextStyle(), linkStyle ?? this.dUmN());
            this.UpdateSize();
            this.COF6(false, false);
        }

        private iO8F.FilledTextStyle CreateTextStyle()
        {
            iO8F.FilledTextStyle lo8L = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(401126), false);
            lo8L.FontName = this.Font.Family;
            lo8L.FontSize = this.Font.PAQq();
            lo8L.HorizontalAlignment = this.HorizontalAlignment;
            lo8L.ForeGroundFill = this.oOH1();
            return lo8L;
        }

        /// <summary>
        /// Matches CreateTextStyle except that the fill is the theme's link mouse-over colour
        /// instead of oOH1.
        /// </summary>
        public iO8F.FilledTextStyle dUmN()
        {
            iO8F.FilledTextStyle lo8L = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(401126), false);
            lo8L.FontName = this.Font.Family;
            lo8L.FontSize = this.Font.PAQq();
            lo8L.HorizontalAlignment = this.HorizontalAlignment;
            lo8L.ForeGroundFill = new global::QuaratiaRP.QMc4(gUig.yUir.zUBD().LinkMouseoverColor);
            return lo8L;
        }

        public override void TL0C(q1JU.P1J1 e)
        {
            // A default-constructed KIFQ means no link, so a different cursor from wMwR is shown
            // only while the pointer is over a link.
            if (this.isRichText)
                this.Cursor = this.FindLinkAt(e.Location) != new nIFf.KIFQ() ? BMwZ.mMwX.wMwR() : BMwZ.mMwX.Default;
            base.TL0C(e);
        }

        protected override void GL0S(b14t.c14w e)
        {
            if (this.isRichText)
            {
                nIFf.KIFQ key = this.FindLinkAt(e.g14h());
                if (key != new nIFf.KIFQ())
                    B12G.C123.O127().TLpL(this.linkTargets[key]);
            }
            base.GL0S(e);
        }

        private nIFf.KIFQ FindLinkAt(global::Quaratia.Geometry.Vector2D point)
        {
            if (this.GetLinkBounds() == null)
                return new nIFf.KIFQ();
            Dictionary<nIFf.KIFQ, List<global::Geometry.Rect>> bounds = this.GetLinkBounds();
            // Returns the first key, in dictionary order, with any rectangle containing the point,
            // or a default KIFQ when none does.
            return this.GetLinkBounds().Keys.FirstOrDefault(range => bounds[range].Any(rect => rect.Contains(point)));
        }
    }
}
