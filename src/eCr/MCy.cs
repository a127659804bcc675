/*
 * A text control that shows either plain text or an attributed string. It stays in attributed mode
 * once AttributedString, YqBS or JqB5 is used, because nothing here sets isRichText back to false.
 * Text, font, alignment and trimming setters call WYUT, and the text and font setters also call
 * UpdateSize, which resizes through KqBK, LYL7 and Size, capping the width at mqBL when one is
 * set. OnPaint either draws the plain text in a colour picked from the control's state, or lays
 * out the attributed string and records each hyperlink's rectangles. PFvW and JFvA hit-test those
 * rectangles, so no link is found before the first attributed paint.
 */
namespace eCr
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Platform;
    using Quaratia.Platform.RichTextServices;

    public class MCy : Ywq.Gwu, mwF.lw1
    {
        private string plainText = "";
        private P5x.t5b attributedString;
        private AxStringAlignment horizontalAlignment;
        /// <summary>
        /// The constructor's Center default overwrites this Far value through the VerticalAlignment
        /// setter.
        /// </summary>
        private AxStringAlignment verticalAlignment = AxStringAlignment.Far;
        private AxStringTrimming trimming = AxStringTrimming.Word;
        private bool isRichText;
        private ControlSize controlSize;
        /// <summary>
        /// Any value above -1.0 is a width cap applied by UpdateSize; -1.0 and below mean no cap.
        /// </summary>
        private double maxWidth = -1.0;
        private System.Nullable<XrKJ.WrKo> textColorOverride;
        /// <summary>
        /// Cleared before each YqBS or JqB5 rebuild and passed to the attributed-string factory;
        /// JFvA looks a clicked link's string up here by key.
        /// </summary>
        private readonly Dictionary<CiN.Kie, string> hyperlinks = new Dictionary<CiN.Kie, string>();
        private Dictionary<CiN.Kie, List<DrxM.prxs>> hyperlinkBounds;

        public MCy(string text = "", orKY.DrKi font = null, AxStringAlignment horizontalAlignment = AxStringAlignment.Near, AxStringAlignment verticalAlignment = AxStringAlignment.Center, ControlSize controlSize = ControlSize.Regular, bool keyboardNavigation = true)
        {
            // controlSize must be stored before ApplyControlSizeFont, which picks the size font;
            // an explicit font then replaces it.
            this.controlSize = controlSize;
            this.ApplyControlSizeFont();
            if (font != null)
            {
                this.Font = font;
            }

            this.HorizontalAlignment = horizontalAlignment;
            this.VerticalAlignment = verticalAlignment;
            // Set after the font so any measurement uses the final font; an empty text equals the
            // initial plainText, so no resize happens then.
            this.Text = text;
            this.bYLx(keyboardNavigation);
        }

        public P5x.t5b AttributedString
        {
            get
            {
                return this.attributedString;
            }

            // Switches to attributed mode with no equality check, so every assignment resizes and
            // calls WYUT.
            set
            {
                this.isRichText = true;
                this.attributedString = value;
                this.UpdateSize();
                this.WYUT(false, false);
            }
        }

        public override string Text
        {
            get
            {
                // In attributed mode the text lives in the attributed string, and plainText keeps
                // its old value unused.
                return this.isRichText ? this.attributedString.Text : this.plainText;
            }

            set
            {
                if (this.isRichText)
                {
                    if (this.attributedString.Text != value)
                    {
                        this.attributedString.Text = value;
                        this.UpdateSize();
                        this.WYUT(false, false);
                    }

                    return;
                }

                if (this.plainText != value)
                {
                    this.plainText = value;
                    this.UpdateSize();
                    this.WYUT(false, false);
                }
            }
        }

        public override orKY.DrKi Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                // Compares by reference, so an equal but distinct font object still triggers a
                // resize.
                if ((object)base.Font != (object)value)
                {
                    base.Font = value;
                    this.UpdateSize();
                    this.WYUT(false, false);
                }
            }
        }

        /// <summary>
        /// In attributed mode it sets Underline on each item OFkl yields; otherwise it changes the
        /// current Font object in place, without the UpdateSize or WYUT calls the Font setter
        /// makes.
        /// </summary>
        public void iqBu(bool underline)
        {
            if (this.isRichText)
            {
                using (var enumerator = this.attributedString.OFkl().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        enumerator.Current.Underline = underline;
                    }
                }

                return;
            }

            this.Font.Underline = underline;
        }

        public AxStringAlignment HorizontalAlignment
        {
            get
            {
                return this.horizontalAlignment;
            }

            set
            {
                if (this.HorizontalAlignment != value)
                {
                    this.horizontalAlignment = value;
                    this.WYUT(false, false);
                }
            }
        }

        public AxStringAlignment VerticalAlignment
        {
            get
            {
                return this.verticalAlignment;
            }

            set
            {
                if (this.VerticalAlignment != value)
                {
                    this.verticalAlignment = value;
                    this.WYUT(false, false);
                }
            }
        }

        public AxStringTrimming Trimming
        {
            get
            {
                return this.trimming;
            }

            set
            {
                if (this.trimming != value)
                {
                    this.trimming = value;
                    this.WYUT(false, false);
                }
            }
        }

        /// <summary>
        /// Only a real change reapplies the size font, and that replaces any font set through Font.
        /// </summary>
        public void fqBU(ControlSize value)
        {
            if (this.controlSize != value)
            {
                this.controlSize = value;
                this.ApplyControlSizeFont();
            }
        }

        private void ApplyControlSizeFont()
        {
            // Small and Mini share one font; Regular and any unlisted size use the default branch.
            switch (this.controlSize)
            {
                case ControlSize.Small:
                case ControlSize.Mini:
                    this.Font = B7o.O78.cq50().EqHg();
                    break;
                case ControlSize.Micro:
                    this.Font = B7o.O78.cq50().VqHn();
                    break;
                case ControlSize.RegularDoubleTall:
                    this.Font = B7o.O78.cq50().BqaN();
                    break;
                default:
                    this.Font = B7o.O78.cq50().uqHr();
                    break;
            }
        }

        /// <summary>
        /// The base handler runs first; in attributed mode the whole string then gets a foreground
        /// fill of the theme colour for this key, and WYUT is called in both modes.
        /// </summary>
        public override void FF7y(string key)
        {
            base.FF7y(key);
            if (this.isRichText)
            {
                var text = this.AttributedString;
                var attributes = new frrZ.JrrB(fraD.xraI.qESJ(392588), false)
                {
                    ForeGroundFill = new Mrn8.Xrna(hOX.TOf.Uqam().GetThemeColor(key))
                };
                text.Lqew(attributes);
            }

            this.WYUT(false, false);
        }

        public double mqBL()
        {
            return this.maxWidth;
        }

        /// <summary>
        /// A cap above -1.0 turns keyboard navigation off through bYLx(false) and replaces trimming
        /// None with EllipsisCharacter; clearing the cap back to -1.0 restores neither. Example:
        /// fqBh(200) with Trimming None gives EllipsisCharacter, then UpdateSize.
        /// </summary>
        public void fqBh(double value)
        {
            this.maxWidth = value;
            if (value > -1.0)
            {
                this.bYLx(false);
                if (this.Trimming == AxStringTrimming.None)
                {
                    this.Trimming = AxStringTrimming.EllipsisCharacter;
                }
            }

            this.UpdateSize();
        }

        private void UpdateSize()
        {
            // With FYLs true the full measured size wins and any cap is ignored.
            if (this.FYLs())
            {
                this.DqBi();
                return;
            }

            // Example: measured 350 by 20 with a cap of 200 gives 200 by 20; the height comes from
            // the unwrapped measurement. With no cap and FYLs false, the size is left unchanged.
            if (this.mqBL() > -1.0)
            {
                var height = this.KqBK().Height;
                var width = Math.Min(this.mqBL(), this.KqBK().Width);
                var size = new xrnm.wrnp(width, height);
                this.LYL7(size);
                this.Size = size;
            }
        }

        public void DqBi()
        {
            var size = this.KqBK();
            this.LYL7(size);
            this.Size = size;
        }

        public xrnm.wrnp KqBK()
        {
            if (!this.isRichText)
            {
                // The 10000 width is the most the plain-text measurement may wrap to.
                return Qw3.kwG.cYUn(this.Text, this.Font, 10000.0, true);
            }

            return this.AttributedString.Oq1F(LineHeightOptions.Default);
        }

        /// <summary>
        /// Measures at the current Width: the plain branch keeps that width and takes only the
        /// wrapped height, while the attributed branch returns vq13's result as is.
        /// </summary>
        public xrnm.wrnp LqBT()
        {
            if (this.isRichText)
            {
                return this.AttributedString.vq13(this.Width, LineHeightOptions.Default);
            }

            var width = this.Width;
            var size = Qw3.kwG.cYUn(this.Text, this.Font, this.Width, true);
            return new xrnm.wrnp(width, size.Height);
        }

        protected override void OnResize(e7a.X7Z e)
        {
            // The height is refitted to the new width before the base handler runs.
            if (this.FYLs())
            {
                this.FitHeightToWidth();
            }

            base.OnResize(e);
        }

        private void FitHeightToWidth()
        {
            // A zero or negative width is skipped, so no wrapped measurement is taken at that
            // width.
            if (this.Width > 0.0)
            {
                this.LYL7(this.LqBT());
            }
        }

        protected override void OF7H(EventArgs e)
        {
            this.RefreshAutoSize();
            base.OF7H(e);
        }

        public System.Nullable<XrKJ.WrKo> SqBP()
        {
            return this.textColorOverride;
        }

        /// <summary>
        /// Only stores the colour; NFd4 and OnPaint read it later, and nothing here calls WYUT.
        /// </summary>
        public void pqBW(System.Nullable<XrKJ.WrKo> value)
        {
            this.textColorOverride = value;
        }

        protected override void NFd4(EventArgs e)
        {
            base.NFd4(e);
            var colorOverride = this.SqBP();
            // WYUT is called only when an override colour exists.
            if (colorOverride.HasValue)
            {
                this.WYUT(false, false);
            }
        }

        private void RefreshAutoSize()
        {
            if (this.FYLs())
            {
                this.UpdateSize();
                this.WYUT(false, false);
                return;
            }

            // With FYLs false, LYL7 receives xrnm.wrnp.ncIT rather than a measured size.
            this.LYL7(xrnm.wrnp.ncIT);
        }

        public override void OnPaint(N7s.v7P e)
        {
            base.OnPaint(e);
            var children = this.FYQI();
            // Nothing is drawn when b2eI's predicate, an is-T2W test over the children, is
            // satisfied.
            if (FHt.jHD.b2eI<Qw3.kwG>(children, new kHp.VHP<Qw3.kwG, bool>(control => control is k2w.T2W)))
            {
                return;
            }

            var graphics = e.OqSN();
            // A marked control draws only a border through vqMq: BackgroundColor when the SYJA
            // property is true, otherwise PopupBorderColor. The text is skipped.
            if (sCQ.KCm.HasMarker(this))
            {
                var borderColor = Quaratia.Platform.Controls.ControlExtensions.GetProperty<bool>(this, wWE.mWT.SYJA) ? this.BackgroundColor : hOX.TOf.Uqam().PopupBorderColor;
                hOX.TOf.Current.vqMq(graphics, this, borderColor, false, 0, default(System.Nullable<double>));
                return;
            }

            if (!this.isRichText)
            {
                var format = TextFormatting.TextFormat.Default;
                format.HorizontalAlignment = this.HorizontalAlignment;
                format.VerticalAlignment = this.VerticalAlignment;
                format.Trimming = this.Trimming;
                XrKJ.WrKo textColor;
                // Colour priority: disabled text colour first, then the override, used only when
                // CYhI or FYQh is true, then CYLN.
                if (!this.yYLP())
                {
                    textColor = hOX.TOf.Uqam().DisabledTextColor;
                }
                else if (this.SqBP().HasValue && (this.CYhI() || this.FYQh()))
                {
                    textColor = this.SqBP().Value;
                }
                else
                {
                    textColor = this.CYLN();
                }

                graphics.FFQe(this.Text ?? "", this.Font, textColor.mnQn(), this.CYQ8(), format);
                return;
            }

            var layout = B7o.O78.wq5m(this.AttributedString, LineHeightOptions.Default);
            // Attributed text is always drawn with Near alignment and Word trimming, whatever
            // HorizontalAlignment, VerticalAlignment and Trimming hold.
            layout.eF8E(graphics, this.CYQ8(), AxStringAlignment.Near, false, AxStringTrimming.Word);
            // The link rectangles are rebuilt on every attributed paint for the current Width, so
            // they follow resizes only after a repaint.
            this.HyperlinkBounds = layout.EYXu(this.Width);
        }

        public override string ToString()
        {
            // Appends a separator string looked up through qESJ, then the current text.
            return base.ToString() + fraD.xraI.qESJ(35694) + this.Text;
        }

        private Dictionary<CiN.Kie, List<DrxM.prxs>> HyperlinkBounds
        {
            get
            {
                return this.hyperlinkBounds;
            }

            set
            {
                this.hyperlinkBounds = value;
            }
        }

        public void YqBS(string textNoHyperlinks)
        {
            this.isRichText = true;
            this.hyperlinks.Clear();
            // Uses dqev with the default attributes and the link attributes from kqBJ, while JqB5
            // uses eqeX and lets the caller replace either set.
            this.attributedString = P5x.t5b.dqev(textNoHyperlinks, this.hyperlinks, this.CreateDefaultTextAttributes(), this.kqBJ());
            this.UpdateSize();
            this.WYUT(false, false);
        }

        public void JqB5(string textNoHyperlinks, frrZ.JrrB defaultTextAttribs = null, frrZ.JrrB hyperlinkAttribs = null)
        {
            this.isRichText = true;
            this.hyperlinks.Clear();
            this.attributedString = P5x.t5b.eqeX(textNoHyperlinks, this.hyperlinks, defaultTextAttribs ?? this.CreateDefaultTextAttributes(), hyperlinkAttribs ?? this.kqBJ());
            this.UpdateSize();
            this.WYUT(false, false);
        }

        /// <summary>
        /// Takes the font, alignment and state fill at call time; a later Font or alignment change
        /// does not rebuild attributedString.
        /// </summary>
        private frrZ.JrrB CreateDefaultTextAttributes()
        {
            var attributes = new frrZ.JrrB(fraD.xraI.qESJ(392618), false)
            {
                FontName = this.Font.Family,
                FontSize = this.Font.onwq(),
                HorizontalAlignment = this.HorizontalAlignment,
                ForeGroundFill = this.GetStateFill()
            };
            return attributes;
        }

        /// <summary>
        /// Same keys as the default attributes except that the fill is the theme's
        /// LinkMouseoverColor.
        /// </summary>
        public frrZ.JrrB kqBJ()
        {
            var attributes = new frrZ.JrrB(fraD.xraI.qESJ(392618), false)
            {
                FontName = this.Font.Family,
                FontSize = this.Font.onwq(),
                HorizontalAlignment = this.HorizontalAlignment,
                ForeGroundFill = new Mrn8.Xrna(hOX.TOf.Uqam().LinkMouseoverColor)
            };
            return attributes;
        }

        public override void PFvW(K7T.C7v e)
        {
            if (this.isRichText)
            {
                var link = this.HitTestHyperlink(e.Location);
                // default(CiN.Kie) means no link. The pointer shows Oc9I over a link and Default
                // elsewhere, and plain mode leaves the cursor alone.
                this.Cursor = (link != default(CiN.Kie)) ? srkn.frkx.Oc9I() : srkn.frkx.Default;
            }

            base.PFvW(e);
        }

        protected override void JFvA(P57.H55 e)
        {
            if (this.isRichText)
            {
                var link = this.HitTestHyperlink(e.GqFY());
                if (link != default(CiN.Kie))
                {
                    // Passes the clicked link's stored string to HF7B before the base handler
                    // runs.
                    B7o.O78.jq5V().HF7B(this.hyperlinks[link]);
                }
            }

            base.JFvA(e);
        }

        private CiN.Kie HitTestHyperlink(irxv.srxh point)
        {
            // Null until the first attributed paint, so every hit test before then reports no
            // link.
            if ((object)this.HyperlinkBounds == null)
            {
                return default(CiN.Kie);
            }

            var linkBounds = this.HyperlinkBounds;
            // i2e2 walks the keys with a predicate that b2eI makes true when one of that key's
            // rectangles contains the point.
            return FHt.jHD.i2e2<CiN.Kie>(
                this.HyperlinkBounds.Keys,
                new rHg.wHn<CiN.Kie>(range => FHt.jHD.b2eI<DrxM.prxs>(linkBounds[range], new kHp.VHP<DrxM.prxs, bool>(rect => rect.Contains(point)))));
        }
    }
}
