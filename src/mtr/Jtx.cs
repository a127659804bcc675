/*
 * A collapsible section control: a header child (At2) sits on top, and optional content and
 * accessory children appear beneath or beside it. Header clicks and the Space key flip the
 * collapsed flag through GtP, which shows or hides the children, sets Height to either the header
 * bottom or the content bottom plus its margin, raises collapsedChanged and, when a settings key
 * was given, stores the new state in ClientSettings. The isLayingOutContent flag stops
 * OnContentResized from reacting while the control itself resizes the content. The accessory can
 * be moved between the section and an accessory host as the collapsed state changes.
 */
namespace mtr {
    public class Jtx : XOFN.YOFg {
        public readonly YOL6.TOLR At2;
        private XOFN.YOFg accessory;
        private Quaratia.Platform.HeaderControlIndicatorType indicatorType;
        private readonly string settingsKey;
        private readonly bool sizeToText;
        private readonly bool hasHeader;
        private readonly double headerHeight;
        private FontServices.FontSpec headerFont;
        private uABq.BrushBase headerColor;
        private XOFN.YOFg content;
        private bool moveAccessoryToContent;
        private XOFN.YOFg movableAccessory;
        private XOFN.YOFg accessoryHost;
        private bool isLayingOutContent;
        private bool showTopBorder;
        private bool showBottomAccent;
        private string number;
        private string text;
        private double indent;
        private double contentIndent;
        private bool collapsed;
        private readonly pIyO.SimpleWeakEvent collapsedChanged;
        private bool alwaysExpanded;
        [System.Runtime.CompilerServices.SpecialName] 
        public Quaratia.Platform.HeaderControlIndicatorType GtM() {
            return indicatorType;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void ctq(Quaratia.Platform.HeaderControlIndicatorType value) {
            indicatorType = value;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public static bool xtF() {
            return false;
        }
        /// <summary>
        /// The call order matters. GtP runs before any content or accessory exists, so on its first
        /// call it only sets collapsed. Because collapsed starts false, a true initial value still
        /// raises collapsedChanged and writes the value back to settings. A negative height takes
        /// the theme's header height. A height of exactly 0 gives a zero header with hasHeader
        /// false, so OnHeaderPaint draws nothing.
        /// </summary>
        public Jtx(string text, string collapsedSettingKey = null, bool defaultCollapsed = false, bool sizeHeaderToText = false, double height = -1d, bool headerFlag = false) {
            dLvA.DLvO.MTTr();
            collapsedChanged = new pIyO.SimpleWeakEvent();
            YOL6.TOLR header = new YOL6.TOLR();
            header.jFry(headerFlag);
            At2 = header;
            this.text = text;
            ite(true);
            sizeToText = sizeHeaderToText;
            settingsKey = collapsedSettingKey;
            bool initiallyCollapsed;
            if (EVXj.StringExtensions.IsNotNullOrEmpty(settingsKey)) {
                initiallyCollapsed = Quaratia.Client.ClientSettings.kAG(collapsedSettingKey, defaultCollapsed);
            }
            else {
                initiallyCollapsed = defaultCollapsed;
            }
            GtP(initiallyCollapsed);
            if (!(height < 0d)) {
                headerHeight = height;
            }
            else {
                headerHeight = gUig.yUir.Current.OUGV();
            }
            hasHeader = !(height == 0d);
            headerFont = gUig.yUir.Current.PUYh();
            UpdateHeaderSize();
            // The section starts as tall as the header. Later content or accessory assignments
            // grow it from here.
            Height = At2.Bottom;
            vOFS(At2, true);
            At2.GOLJ(new System.EventHandler<b14t.c14w>(OnHeaderClick));
            At2.NOTg(new System.EventHandler<q1JU.P1J1>(OnHeaderMouseEvent));
            At2.MouseDown += new System.EventHandler<q1JU.P1J1>(OnHeaderMouseDown);
            At2.BOHJ(new System.EventHandler<q1JU.P1J1>(OnHeaderMouseUp));
            At2.OOH6(new System.EventHandler<f1JK.i1Ju>(OnHeaderPaint));
            At2.jOTf(new System.EventHandler(OnHeaderChanged));
            ytC(gUig.yUir.Current.sU35());
            Indent = gUig.yUir.Current.UU38();
            ctq(gUig.yUir.Current.rU32());
        }
        [System.Runtime.CompilerServices.SpecialName] 
        private double GetHeaderHeight() {
            return headerHeight;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public FontServices.FontSpec TtT() {
            return headerFont;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void stj(FontServices.FontSpec value) {
            headerFont = value;
            if (sizeToText) {
                UpdateHeaderSize();
                bOFW();
            }
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public uABq.BrushBase Oti() {
            return headerColor;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void atB(uABq.BrushBase value) {
            headerColor = value;
        }
        /// <summary>
        /// Drawing order is: the optional top border line, then the theme-drawn header, then the
        /// optional bottom accent. The top border runs along the header's top edge, inset by qUGA
        /// on both ends. The accent is a 2-unit-high bar placed 3 units above the section's own
        /// bottom.
        /// </summary>
        private void OnHeaderPaint(object sender, f1JK.i1Ju args) {
            if (!hasHeader) {
                return;
            }
            KABK.fABu color;
            if (Ctn()) {
                xAkU.PAk1 borderGraphics = args.a1Jl();
                color = gUig.yUir.zUBD().PrimaryBorderColor;
                borderGraphics.GFgX(color.VABz(1d), At2.X + gUig.yUir.qUGA(), At2.Y, Right - gUig.yUir.qUGA(), At2.Y);
            }
            Quaratia.Platform.HeaderControlIndicatorType indicator;
            // A section that is always expanded shows no indicator, because it can't be toggled.
            if (ltS()) {
                indicator = Quaratia.Platform.HeaderControlIndicatorType.None;
            }
            else {
                indicator = GtM();
            }
            Quaratia.Platform.ControlState state = global::Prototype.Library.Core.ControlExtensions.GetState(At2);
            gUig.yUir theme = gUig.yUir.Current;
            xAkU.PAk1 graphics = args.a1Jl();
            string headerText = Text;
            if (headerText == null) {
                headerText = "";
            }
            global::Geometry.Rect headerBounds = At2.GO90();
            uABq.BrushBase textColor = Oti();
            // If no colour was set through atB, the text falls back to the theme's
            // SoftContrastUiColor.
            if (textColor == null) {
                color = gUig.yUir.zUBD().SoftContrastUiColor;
                textColor = color.pABp();
            }
            theme.JUBY(graphics, headerText, headerBounds, collapsed, indicator, Indent, headerFont, textColor, Number, state, null);
            if (ftW()) {
                xAkU.PAk1 accentGraphics = args.a1Jl();
                color = KABK.fABu.OAtR();
                uABq.BrushBase accentColor = color.pABp();
                accentGraphics.aFg7(accentColor, GO90().X, GO90().Bottom - 3d, GO90().Width, 2d);
            }
        }
        private void OnHeaderChanged(object sender, System.EventArgs args) {
            At2.COF6(false, false);
        }
        private void OnHeaderMouseUp(object sender, q1JU.P1J1 args) {
            At2.iOs5(false);
            At2.COF6(false, false);
        }
        /// <summary>
        /// The header's iOs5 flag is set true on press and cleared on release. Each change is
        /// followed by COF6 on the header, so the pressed look follows the mouse.
        /// </summary>
        private void OnHeaderMouseDown(object sender, q1JU.P1J1 args) {
            At2.iOs5(true);
            At2.COF6(false, false);
        }
        private void OnHeaderClick(object sender, b14t.c14w args) {
            GtP(!tt6());
        }
        /// <summary>
        /// The text is measured with a 10000-unit width limit. The header width is the two theme
        /// values TUGy and nUGU plus the text width. The height is the measured text height when
        /// sizeToText is set, otherwise the fixed headerHeight.
        /// </summary>
        private void UpdateHeaderSize() {
            global::Geometry.Size2D textSize = XOFN.YOFg.bOFb(Text, headerFont, 10000d, true);
            double height;
            if (sizeToText) {
                height = textSize.Height;
            }
            else {
                height = GetHeaderHeight();
            }
            At2.Size = new global::Geometry.Size2D(gUig.yUir.Current.TUGy() + gUig.yUir.Current.nUGU() + textSize.Width, height);
        }
        private void OnHeaderMouseEvent(object sender, q1JU.P1J1 args) {
        }
        /// <summary>
        /// Space toggles the section only when the header's tOHB check passes. The key is then
        /// marked with J18n(true), but the base handler still runs afterwards.
        /// </summary>
        protected internal override void OL0r(S18i.p18b a) {
            if (At2.tOHB() && a.Q18m() == Quaratia.Constants.AxKeys.Space) {
                GtP(!tt6());
                a.J18n(true);
            }
            base.OL0r(a);
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public XOFN.YOFg zt3() {
            return accessory;
        }
        /// <summary>
        /// Assigning the same instance does nothing, and the old accessory is removed first. With
        /// no content, the height becomes the larger of the header bottom and the accessory bottom
        /// plus its bottom margin. For example, with a header bottom of 24, an accessory bottom of
        /// 30 and a margin of 4, the height is 34.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void atG(XOFN.YOFg value) {
            if ((object)accessory == (object)value) {
                return;
            }
            if (accessory != null) {
                ALWB(accessory);
            }
            accessory = value;
            if (accessory == null) {
                return;
            }
            // In move-to-content mode, UpdateAccessoryPlacement decides which parent gets the
            // accessory. Otherwise it becomes a direct child.
            if (MovesAccessoryToContent()) {
                movableAccessory = accessory;
                UpdateAccessoryPlacement();
            }
            else {
                movableAccessory = null;
                bOFW();
                vOFS(accessory, true);
            }
            if (collapsed) {
                accessory.Visible = false;
                return;
            }
            if (content == null) {
                Height = System.Math.Max(At2.Bottom, accessory.Bottom + accessory.WO9s().Bottom);
            }
        }
        /// <summary>
        /// While collapsed, the movable accessory is taken back from the host and becomes a child
        /// of this section. While expanded, it is handed to the host from GetAccessoryHost. Either
        /// way, OnResize runs afterwards with the size from before the move.
        /// </summary>
        private void UpdateAccessoryPlacement() {
            if (!MovesAccessoryToContent()) {
                return;
            }
            if (movableAccessory == null) {
                return;
            }
            global::Geometry.Size2D oldSize = Size;
            if (tt6()) {
                GetAccessoryHost().ALWB(movableAccessory);
                accessory = movableAccessory;
                vOFS(accessory, true);
            }
            else {
                accessory = null;
                ALWB(accessory);
                GetAccessoryHost().vOFS(movableAccessory, true);
            }
            OnResize(new m12L.X12q(oldSize, Size));
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public XOFN.YOFg Utw() {
            return content;
        }
        /// <summary>
        /// The old content is detached: the height shrinks to the header, the resize handler is
        /// unsubscribed and the child is removed. New content is placed under the header at x =
        /// HtD, with width Width - HtD - right margin. For example, 300 - 20 - 5 gives 275.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void Xtt(XOFN.YOFg value) {
            if ((object)content == (object)value) {
                return;
            }
            if (content != null) {
                Height = At2.Bottom;
                content.jOHo(new System.EventHandler<m12L.X12q>(OnContentResized));
                ALWB(content);
            }
            content = value;
            if (content == null) {
                return;
            }
            content.Width = Width - HtD() - content.WO9s().Right;
            content.Location = new global::Quaratia.Geometry.Vector2D(HtD(), At2.Bottom + content.WO9s().Top);
            if (!collapsed) {
                Height = content.Bottom + content.WO9s().Bottom;
            }
            content.Visible = !collapsed;
            content.QOHh(new System.EventHandler<m12L.X12q>(OnContentResized));
            vOFS(content, true);
        }
        [System.Runtime.CompilerServices.SpecialName] 
        private bool MovesAccessoryToContent() {
            return moveAccessoryToContent;
        }
        /// <summary>
        /// This only records which accessory may move. Nothing is relocated until the next GtP or
        /// atG call reaches UpdateAccessoryPlacement.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void Fth(bool value) {
            if (moveAccessoryToContent == value) {
                return;
            }
            moveAccessoryToContent = value;
            Jtx section = this;
            XOFN.YOFg movable;
            if (moveAccessoryToContent) {
                movable = accessory;
            }
            else {
                movable = null;
            }
            section.movableAccessory = movable;
        }
        /// <summary>
        /// A host set through Dtf takes precedence. Without one, the content control is used, which
        /// may itself be null.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        private XOFN.YOFg GetAccessoryHost() {
            XOFN.YOFg host = accessoryHost;
            if (host == null) {
                host = Utw();
            }
            return host;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void Dtf(XOFN.YOFg value) {
            accessoryHost = value;
        }
        /// <summary>
        /// Changes in content size follow through to the section height only while expanded.
        /// Resizes caused by the section's own width updates are ignored.
        /// </summary>
        private void OnContentResized(object sender, System.EventArgs args) {
            if (isLayingOutContent) {
                return;
            }
            if (collapsed) {
                return;
            }
            Height = content.Bottom + content.WO9s().Bottom;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public bool Ctn() {
            return showTopBorder;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void ite(bool value) {
            showTopBorder = value;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public bool ftW() {
            return showBottomAccent;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void OtX(bool value) {
            showBottomAccent = value;
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public bool ltS() {
            return alwaysExpanded;
        }
        /// <summary>
        /// Any assignment, true or false, also calls GtP(false), so the section ends up expanded.
        /// While the flag is true, GtP ignores requests to collapse.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void gtu(bool value) {
            alwaysExpanded = value;
            GtP(false);
        }
        public string Number {
            get {
                return number;
            }
            set {
                number = value;
            }
        }
        /// <summary>
        /// The stored text changes the header's measured width, so the header is resized and
        /// refreshed. At2 is checked for null before the refresh.
        /// </summary>
        public override string Text {
            get {
                return text;
            }
            set {
                text = value;
                UpdateHeaderSize();
                YOL6.TOLR header = At2;
                if (header != null) {
                    header.COF6(false, false);
                }
            }
        }
        public double Indent {
            get {
                return indent;
            }
            set {
                indent = value;
            }
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public double HtD() {
            return contentIndent;
        }
        /// <summary>
        /// The content width is recalculated right away. isLayingOutContent is raised around that
        /// change so OnContentResized doesn't react to it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void ytC(double value) {
            contentIndent = value;
            if (content != null) {
                isLayingOutContent = true;
                content.Width = Width - HtD() - content.WO9s().Right;
                isLayingOutContent = false;
            }
            COF6(false, false);
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public bool tt6() {
            return collapsed;
        }
        /// <summary>
        /// The content is handled first. The accessory affects the height only when there is no
        /// content. The event and the settings write happen only on a real change, but
        /// UpdateAccessoryPlacement runs on every call.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void GtP(bool value) {
            if (ltS()) {
                value = false;
            }
            if (collapsed != value) {
                collapsed = value;
                if (Utw() != null) {
                    content.Visible = !value;
                    double contentHeight;
                    if (collapsed) {
                        contentHeight = At2.Bottom;
                    }
                    else {
                        contentHeight = content.Bottom + content.WO9s().Bottom;
                    }
                    Height = contentHeight;
                }
                if (zt3() != null) {
                    accessory.Visible = !value;
                    if (Utw() == null) {
                        double accessoryHeight;
                        if (!collapsed) {
                            accessoryHeight = System.Math.Max(At2.Bottom, accessory.Bottom + accessory.WO9s().Bottom);
                        }
                        else {
                            accessoryHeight = At2.Bottom;
                        }
                        Height = accessoryHeight;
                    }
                }
                collapsedChanged.Raise(this, System.EventArgs.Empty);
                if (EVXj.StringExtensions.IsNotNullOrEmpty(settingsKey)) {
                    Quaratia.Client.ClientSettings.VAE(settingsKey, collapsed);
                }
            }
            UpdateAccessoryPlacement();
        }
        /// <summary>
        /// Handlers are kept in a SimpleWeakEvent, which GtP raises after each change of the
        /// collapsed state.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        public void nt4(System.EventHandler value) {
            collapsedChanged.Add(value, true);
        }
        [System.Runtime.CompilerServices.SpecialName] 
        public void yt8(System.EventHandler value) {
            collapsedChanged.Remove(value);
        }
        /// <summary>
        /// bOFW is called before the content is widened. A wOMe content gets IOqV(true) before its
        /// width change and IOqV(false) after it. The base resize and the COF6 refresh come last.
        /// </summary>
        protected override void OnResize(m12L.X12q a) {
            bOFW();
            if (content != null) {
                isLayingOutContent = true;
                hOM0.wOMe layoutContent = (object)content as hOM0.wOMe;
                if (layoutContent != null) {
                    layoutContent.IOqV(true);
                }
                content.Width = Width - HtD() - content.WO9s().Right;
                if (layoutContent != null) {
                    layoutContent.IOqV(false);
                }
                isLayingOutContent = false;
            }
            base.OnResize(a);
            COF6(false, false);
        }
        /// <summary>
        /// The accessory is right-aligned, with a gap of uL0I() from the right edge. When expanded
        /// with content, it is centred on the header height, otherwise on the whole Height, and it
        /// is never placed above y = 0. For example, with the header top at 0, a header height of
        /// 24 and an accessory height of 16, y is 4.
        /// </summary>
        protected override void hL0V() {
            if (accessory == null) {
                return;
            }
            if (xtF()) {
                accessory.Location = new global::Quaratia.Geometry.Vector2D(34d, At2.Top + (Height - accessory.Height / 2d) / 2d);
                return;
            }
            double left = Right - accessory.Width - uL0I();
            double areaHeight;
            if (!tt6() && content != null) {
                areaHeight = At2.Height;
            }
            else {
                areaHeight = Height;
            }
            accessory.Location = new global::Quaratia.Geometry.Vector2D(left, System.Math.Max(0d, At2.Top + (areaHeight - accessory.Height) / 2d));
        }
        /// <summary>
        /// Subclasses can override this to change the accessory's right gap.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] 
        protected virtual double uL0I() {
            return 16d;
        }
        /// <summary>
        /// Trailing '*' characters are removed before whitespace is trimmed. "Name *" becomes
        /// "Name", but "Name* " keeps its '*' because the space comes last. The suffix from ULf1 is
        /// appended only when a is true.
        /// </summary>
        public void ttA(bool a) {
            Jtx section = this;
            string baseText = Text.TrimEnd('*').Trim();
            string suffix;
            if (!a) {
                suffix = "";
            }
            else {
                suffix = lLQ0.ELQe.ULf1(27104);
            }
            section.Text = baseText + suffix;
        }
        /// <summary>
        /// The output combines the base text, the header Text and the current collapsed flag.
        /// </summary>
        public override string ToString() {
            return string.Format(lLQ0.ELQe.ULf1(27112), (object) base.ToString(), (object) Text, (object) tt6());
        }
    }
}
