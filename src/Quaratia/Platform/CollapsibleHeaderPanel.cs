/*
 * Implements a panel with a clickable header strip that collapses and expands an optional content
 * control placed beneath it, and that can host an accessory control next to the header. The
 * constructor builds the header control, routes its mouse, key and state events back into this
 * panel, and sizes the panel to the header's bottom edge. Toggling Collapsed, by a header click or
 * by Space, hides or shows the content and the accessory and recomputes Height from either the
 * header or the content's bottom plus margin. It then raises CollapsedChanged and, when a setting
 * key is present, stores the new state through pdN.Yd3.CsE. The resizingContent flag links the
 * width changes made in OnResize and ContentIndent to OnContentResized, so that those widths do
 * not feed back into the panel height.
 */
using System;
using System.Linq;
using Quaratia.Constants;
using GnV;
using Gnl;
using Ix7j;
using pxAF;
using SxQx = global::Quaratia.RectD;
using Uvp;

namespace Quaratia.Platform {
    public class CollapsibleHeaderPanel : JnP {
        private readonly Unr headerControl;

        private JnP accessory;

        private pxAF.gxAJ headerFont;

        private yxAb.GxAR headerBackColor;

        private JnP content;

        private bool moveAccessoryToContent;

        /// <summary>
        /// Holds the accessory only while MoveAccessoryToContent is on; RelocateAccessory moves it
        /// onto this panel when collapsed and onto AccessoryHost when expanded.
        /// </summary>
        private JnP movableAccessory;

        private JnP accessoryHost;

        /// <summary>
        /// True only while OnResize or the ContentIndent setter rewrites the content width, so
        /// OnContentResized ignores the Resize event this causes.
        /// </summary>
        private bool resizingContent;

        private bool showSeparator;

        private bool showHighlightBar;

        private string number;

        private string text;

        private double indent;

        private double contentIndent;

        private bool collapsed;

        private readonly rVz.qVm collapsedChanged = new rVz.qVm();

        private bool alwaysExpanded;

        private Quaratia.Platform.HeaderControlIndicatorType indicatorType;

        /// <summary>
        /// When non-empty, this names the stored value that pdN.Yd3.GsG reads in the constructor
        /// and that each later change of Collapsed is written to.
        /// </summary>
        private readonly string settingKey;

        private readonly bool fitHeightToText;

        /// <summary>
        /// False only when the constructor received a headerHeight of exactly 0; OnHeaderPaint then
        /// returns before drawing anything.
        /// </summary>
        private readonly bool drawHeader;

        /// <summary>
        /// A negative constructor argument is replaced by norratra.HtN.Current.Ivn0();
        /// UpdateHeaderSize uses this value unless fitHeightToText is set.
        /// </summary>
        private readonly double headerHeight;

        public Quaratia.Platform.HeaderControlIndicatorType IndicatorType {
            get { return this.indicatorType; }
            set { this.indicatorType = value; }
        }

        /// <summary>
        /// Constant false, so iCQb always takes its right-aligned branch.
        /// </summary>
        public static bool PlaceAccessoryOnLeft {
            get { return false; }
        }

        public CollapsibleHeaderPanel(string text, string settingKey = null, bool collapsed = false, bool fitHeightToText = false, double headerHeight = -1, bool headerFlag = false) {
            VxDz.txDm.oWct5B();
            Unr header = new Unr();
            header.rCEj(headerFlag);
            this.headerControl = header;
            this.text = text;
            this.ShowSeparator = true;
            this.fitHeightToText = fitHeightToText;
            this.settingKey = settingKey;
            // This goes through the Collapsed setter while AlwaysExpanded is still false. A true
            // value therefore raises CollapsedChanged and writes back to the setting key, and
            // RelocateAccessory returns at once because there is no movable accessory yet.
            this.Collapsed = global::MelsaVan.StringExtensions.IsNotEmpty(this.settingKey) ? pdN.Yd3.GsG(settingKey, collapsed) : collapsed;
            this.headerHeight = ((headerHeight < 0) ? norratra.HtN.Current.Ivn0() : headerHeight);
            // This tests the argument, not the field, so a negative argument still draws the
            // header and only 0 suppresses it.
            this.drawHeader = (headerHeight != 0);
            this.headerFont = norratra.HtN.Current.xvNC();
            // UpdateHeaderSize must run before the next line, because Height is taken from the
            // header's bottom edge, which depends on the size set here.
            this.UpdateHeaderSize();
            this.Height = this.headerControl.Bottom;
            this.AddControl(this.headerControl, true);
            this.headerControl.osDP(new System.EventHandler<C20.a2t>(this.OnHeaderClick));
            this.headerControl.MouseDoubleClick += new System.EventHandler<QvZ.Sv4>(this.OnHeaderMouseAction);
            this.headerControl.MouseDown += this.OnHeaderMouseDown;
            this.headerControl.MouseUp += new System.EventHandler<QvZ.Sv4>(this.OnHeaderMouseUp);
            this.headerControl.KeyPress += new System.EventHandler<rvy.pvb>(this.OnHeaderPaint);
            this.headerControl.vsdj(new System.EventHandler(this.OnHeaderStateChanged));
            this.ContentIndent = norratra.HtN.Current.jvSp();
            this.Indent = norratra.HtN.Current.WvSA();
            this.IndicatorType = norratra.HtN.Current.kvSL();
        }

        private double HeaderHeight {
            get { return this.headerHeight; }
        }

        public pxAF.gxAJ HeaderFont {
            get { return this.headerFont; }
            set {
                this.headerFont = value;
                // Remeasuring on a font change happens only when the header height follows the
                // text; otherwise the header keeps its current size.
                if (this.fitHeightToText) {
                    this.UpdateHeaderSize();
                    this.ys7h();
                }
            }
        }

        public yxAb.GxAR HeaderBackColor {
            get { return this.headerBackColor; }
            set { this.headerBackColor = value; }
        }

        private void OnHeaderPaint(object sender, rvy.pvb e) {
            if (!this.drawHeader) {
                return;
            }

            // The separator runs along the header's top edge, from the header's X plus JvnJ() to
            // the panel's Right minus JvnJ().
            if (this.ShowSeparator) {
                Ix7j.jx7C graphics = e.uvkq();
                nxAg.NxAU borderColor = norratra.HtN.avcn().PrimaryBorderColor;
                graphics.oCyy(borderColor.lm7n(1), this.headerControl.X + norratra.HtN.JvnJ(), this.headerControl.Y, this.Right - norratra.HtN.JvnJ(), this.headerControl.Y);
            }

            // An always-expanded panel cannot toggle, so it is drawn with no indicator.
            Quaratia.Platform.HeaderControlIndicatorType indicator = this.AlwaysExpanded ? Quaratia.Platform.HeaderControlIndicatorType.None : this.IndicatorType;
            Quaratia.Platform.ControlState state = fnN.xn3.VsF7(this.headerControl);
            // A null Text is drawn as an empty string, and a null HeaderBackColor falls back to
            // the theme's SoftContrastUiColor.
            norratra.HtN.Current.nvc1(e.uvkq(), this.Text ?? "", this.headerControl.Bounds, this.collapsed, indicator, this.Indent, this.headerFont, this.HeaderBackColor ?? norratra.HtN.avcn().SoftContrastUiColor.Pm7S(), this.Number, state, null);

            // The bar is 2 units high, starts 3 units above the panel's bottom edge and spans its
            // full width; for example, with a bottom of 50 it covers 47 to 49.
            if (this.ShowHighlightBar) {
                gxqi.Qxqy bounds = this.Bounds;
                e.uvkq().tCym(nxAg.NxAU.mmF9().Pm7S(), bounds.X, bounds.Bottom - 3, bounds.Width, 2);
            }
        }

        private void OnHeaderStateChanged(object sender, System.EventArgs e) {
            this.headerControl.Invalidate(false, false);
        }

        private void OnHeaderMouseUp(object sender, QvZ.Sv4 e) {
            this.headerControl.SetFocused(false);
            this.headerControl.Invalidate(false, false);
        }

        /// <summary>
        /// Mouse down sets the header's focused flag and mouse up clears it, and each change is
        /// followed by a repaint of the header only.
        /// </summary>
        private void OnHeaderMouseDown(object sender, QvZ.Sv4 e) {
            this.headerControl.SetFocused(true);
            this.headerControl.Invalidate(false, false);
        }

        private void OnHeaderClick(object sender, C20.a2t e) {
            this.Collapsed = !this.Collapsed;
        }

        private void UpdateHeaderSize() {
            // Text is measured against a 10000-unit width limit. The header width is the theme
            // offsets ivns() and ivnW() plus the text width, so offsets of 20 and 8 with text 100
            // wide give 128.
            global::Quaratia.SizeD textSize = JnP.AsDf(this.Text, this.headerFont, 10000.0, true);
            double height = this.fitHeightToText ? textSize.Height : this.HeaderHeight;
            this.headerControl.Size = new global::Quaratia.SizeD(norratra.HtN.Current.ivns() + norratra.HtN.Current.ivnW() + textSize.Width, height);
        }

        private void OnHeaderMouseAction(object sender, QvZ.Sv4 e) {
        }

        protected internal override void OnKeyStroke(Cvq.gv7 e) {
            // Space toggles only when the header reports gs8e(); the event is then marked through
            // RvPa(true) and still passed on to the base handler.
            if (this.headerControl.gs8e() && e.ivPu() == AxKeys.Space) {
                this.Collapsed = !this.Collapsed;
                e.RvPa(true);
            }

            base.OnKeyStroke(e);
        }

        public JnP Accessory {
            get { return this.accessory; }
            set {
                // Assigning the current accessory again does nothing; otherwise the old accessory
                // is passed to cC2p before the new one is stored.
                if (this.accessory == value) {
                    return;
                }

                if (this.accessory != null) {
                    this.cC2p(this.accessory);
                }

                this.accessory = value;
                if (this.accessory == null) {
                    return;
                }

                // With MoveAccessoryToContent on, placement is left to RelocateAccessory instead
                // of adding the accessory to this panel directly.
                if (this.MoveAccessoryToContent) {
                    this.movableAccessory = this.accessory;
                    this.RelocateAccessory();
                }
                else {
                    this.movableAccessory = null;
                    this.ys7h();
                    this.AddControl(this.accessory, true);
                }

                // Without content, an expanded panel grows to cover the accessory but never drops
                // below the header; a header bottom of 30 and an accessory bottom of 40 with a
                // margin of 4 give 44.
                if (this.collapsed) {
                    this.accessory.Visible = false;
                }
                else if (this.content == null) {
                    this.Height = System.Math.Max(this.headerControl.Bottom, this.accessory.Bottom + this.accessory.Margin.Bottom);
                }
            }
        }

        private void RelocateAccessory() {
            if (!this.MoveAccessoryToContent || this.movableAccessory == null) {
                return;
            }

            // The size before the move is captured so that OnResize receives the old and new
            // sizes. OnResize is called directly here to rerun ys7h and re-fit the content width.
            global::Quaratia.SizeD oldSize = this.Size;
            if (this.Collapsed) {
                this.AccessoryHost.cC2p(this.movableAccessory);
                this.accessory = this.movableAccessory;
                this.AddControl(this.accessory, true);
            }
            else {
                this.accessory = null;
                this.cC2p(this.accessory);
                this.AccessoryHost.AddControl(this.movableAccessory, true);
            }

            this.OnResize(new DvW(oldSize, this.Size));
        }

        public JnP Content {
            get { return this.content; }
            set {
                if (this.content == value) {
                    return;
                }

                if (this.content != null) {
                    // The panel first shrinks to the header and stops listening to the old content
                    // before that content is passed to cC2p.
                    this.Height = this.headerControl.Bottom;
                    this.content.Resize -= new System.EventHandler<DvW>(this.OnContentResized);
                    this.cC2p(this.content);
                }

                this.content = value;
                if (this.content == null) {
                    return;
                }

                // The content spans from ContentIndent to Width minus its right margin; a width of
                // 300, an indent of 20 and a right margin of 5 give 275. It sits just below the
                // header, offset by its top margin.
                this.content.Width = this.Width - this.ContentIndent - this.content.Margin.Right;
                this.content.Location = new global::Geometry.Vector2D(this.ContentIndent, this.headerControl.Bottom + this.content.Margin.Top);
                if (!this.collapsed) {
                    this.Height = this.content.Bottom + this.content.Margin.Bottom;
                }

                this.content.Visible = !this.collapsed;
                // Resize is subscribed only after the initial width and location are set, so that
                // setup does not reach OnContentResized.
                this.content.Resize += new System.EventHandler<DvW>(this.OnContentResized);
                this.AddControl(this.content, true);
            }
        }

        public bool MoveAccessoryToContent {
            private get { return this.moveAccessoryToContent; }
            set {
                if (this.moveAccessoryToContent != value) {
                    this.moveAccessoryToContent = value;
                    // Turning this on adopts the current accessory as movable; turning it off
                    // drops only the movable reference and leaves the accessory where it is.
                    this.movableAccessory = (this.moveAccessoryToContent ? this.accessory : null);
                }
            }
        }

        public JnP AccessoryHost {
            // Falls back to Content when no host is set, so an expanded panel moves the accessory
            // into its own content.
            private get { return this.accessoryHost ?? this.Content; }
            set { this.accessoryHost = value; }
        }

        private void OnContentResized(object sender, System.EventArgs e) {
            if (!this.resizingContent && !this.collapsed) {
                // The panel height follows the content's bottom plus margin only for resizes the
                // panel did not cause itself, and never while collapsed.
                this.Height = this.content.Bottom + this.content.Margin.Bottom;
            }
        }

        public bool ShowSeparator {
            get { return this.showSeparator; }
            set { this.showSeparator = value; }
        }

        public bool ShowHighlightBar {
            get { return this.showHighlightBar; }
            set { this.showHighlightBar = value; }
        }

        public bool AlwaysExpanded {
            get { return this.alwaysExpanded; }
            set {
                this.alwaysExpanded = value;
                // Either value forces Collapsed to false, so turning this on expands a collapsed
                // panel and clears its stored setting.
                this.Collapsed = false;
            }
        }

        public string Number {
            get { return this.number; }
            set { this.number = value; }
        }

        public override string Text {
            get { return this.text; }
            set {
                this.text = value;
                this.UpdateHeaderSize();
                // The repaint is skipped while headerControl has not been assigned.
                if (this.headerControl != null) {
                    this.headerControl.Invalidate(false, false);
                }
            }
        }

        public double Indent {
            get { return this.indent; }
            set { this.indent = value; }
        }

        public double ContentIndent {
            get { return this.contentIndent; }
            set {
                this.contentIndent = value;
                if (this.content != null) {
                    // The flag keeps the resulting content Resize event from changing the panel
                    // height.
                    this.resizingContent = true;
                    this.content.Width = this.Width - this.ContentIndent - this.content.Margin.Right;
                    this.resizingContent = false;
                }

                this.Invalidate(false, false);
            }
        }

        public bool Collapsed {
            get { return this.collapsed; }
            set {
                // AlwaysExpanded overrides any request to collapse.
                if (this.AlwaysExpanded) {
                    value = false;
                }

                if (this.collapsed != value) {
                    this.collapsed = value;
                    if (this.Content != null) {
                        this.content.Visible = !value;
                        // Collapsed, the panel shrinks to the header's bottom; expanded, it
                        // extends to the content's bottom plus its bottom margin.
                        this.Height = this.collapsed ? this.headerControl.Bottom : (this.content.Bottom + this.content.Margin.Bottom);
                    }

                    if (this.Accessory != null) {
                        this.accessory.Visible = !value;
                        // When content exists, its height rule applies and the accessory only
                        // changes visibility.
                        if (this.Content == null) {
                            this.Height = this.collapsed ? this.headerControl.Bottom : System.Math.Max(this.headerControl.Bottom, this.accessory.Bottom + this.accessory.Margin.Bottom);
                        }
                    }

                    // The event is raised only on a real change, after visibility and height are
                    // settled, and before the setting is stored.
                    this.collapsedChanged.Raise(this, System.EventArgs.Empty);
                    if (global::MelsaVan.StringExtensions.IsNotEmpty(this.settingKey)) {
                        pdN.Yd3.CsE(this.settingKey, this.collapsed);
                    }
                }

                // RelocateAccessory runs even when the value did not change.
                this.RelocateAccessory();
            }
        }

        public event System.EventHandler CollapsedChanged {
            add { this.collapsedChanged.Add(value, true); }
            remove { this.collapsedChanged.Remove(value); }
        }

        protected override void OnResize(DvW e) {
            this.ys7h();
            if (this.content != null) {
                this.resizingContent = true;
                // When the content is a VnM.jni, the width change is wrapped between BsCV(true)
                // and BsCV(false).
                VnM.jni list = this.content as VnM.jni;
                if (list != null) {
                    list.BsCV(true);
                }

                this.content.Width = this.Width - this.ContentIndent - this.content.Margin.Right;
                if (list != null) {
                    list.BsCV(false);
                }

                this.resizingContent = false;
            }

            // The base handler runs only after the content width is updated, and the whole panel
            // is repainted afterwards.
            base.OnResize(e);
            this.Invalidate(false, false);
        }

        protected override void iCQb() {
            if (this.accessory == null) {
                return;
            }

            if (PlaceAccessoryOnLeft) {
                this.accessory.Location = new global::Geometry.Vector2D(34.0, this.headerControl.Top + (this.Height - this.accessory.Height / 2.0) / 2.0);
            }
            else {
                // The accessory is vertically centred over the full height when collapsed or
                // without content, and otherwise over the header alone, with its Y clamped at 0.
                // With Right 300, accessory width 40 and padding 16, X is 244; with a header top
                // of 0, a height of 30 and an accessory height of 20, Y is 5.
                double availableHeight = (this.Collapsed || this.content == null) ? this.Height : this.headerControl.Height;
                this.accessory.Location = new global::Geometry.Vector2D(this.Right - this.accessory.Width - this.AccessoryRightPadding, System.Math.Max(0.0, this.headerControl.Top + (availableHeight - this.accessory.Height) / 2.0));
            }
        }

        /// <summary>
        /// Subclasses can override the 16-unit gap between the accessory and the panel's right
        /// edge.
        /// </summary>
        protected virtual double AccessoryRightPadding {
            get { return 16; }
        }

        public void SetModified(bool modified) {
            // Trailing asterisks and surrounding whitespace are removed first, and then the marker
            // from bJku(28268) is appended only when modified is true.
            this.Text = this.Text.TrimEnd('*').Trim() + (modified ? wxDc.FxDB.bJku(28268) : "");
        }

        // Build C's names for the accessors above, as its callers (NHq.eH7) use them.

        /// <summary>The Content setter.</summary>
        public void PEC(JnP value) {
            this.Content = value;
        }

        /// <summary>The Content getter.</summary>
        public JnP GEZ() {
            return this.Content;
        }

        /// <summary>The Accessory setter.</summary>
        public void nEI(JnP value) {
            this.Accessory = value;
        }

        /// <summary>The Accessory getter.</summary>
        public JnP nEE() {
            return this.Accessory;
        }

        /// <summary>The ShowSeparator setter.</summary>
        public void kEc(bool value) {
            this.ShowSeparator = value;
        }

        /// <summary>The AlwaysExpanded setter.</summary>
        public void PEF(bool value) {
            this.AlwaysExpanded = value;
        }

        /// <summary>The Collapsed getter.</summary>
        public bool oEX() {
            return this.Collapsed;
        }

        /// <summary>Adds a CollapsedChanged handler.</summary>
        public void TEL(System.EventHandler handler) {
            // This goes through the event's add accessor, so it is registered the same way as a
            // direct subscription.
            this.CollapsedChanged += handler;
        }

        /// <summary>The ContentIndent setter.</summary>
        public void aEr(double value) {
            this.ContentIndent = value;
        }

        /// <summary>The ContentIndent getter.</summary>
        public double HE6() {
            return this.ContentIndent;
        }

        public override string ToString() {
            // Combines the base string, Text and Collapsed using the format string returned by
            // bJku(28276).
            return string.Format(wxDc.FxDB.bJku(28276), base.ToString(), this.Text, this.Collapsed);
        }
    }
}
