namespace Quaratia.Platform {

    /// <summary>
    /// The members of PlatformEnumExtensions under the names build A's callers use (they know the
    /// class as c1Rc.l1RN). Each one is the readable member named in its summary.
    /// </summary>
    public static partial class PlatformEnumExtensions {

        /// <summary>CommonShapes.</summary>
        public static System.Collections.Generic.List<Quaratia.Platform.Shape> g15E {
            get { return CommonShapes; }
        }

        /// <summary>ShapeNames: the display name of each shape.</summary>
        public static global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.Shape, string> x15w {
            get { return ShapeNames; }
        }

        /// <summary>LineDashPatterns: the dash style or dash and gap lengths of each line style.</summary>
        public static System.Collections.Generic.Dictionary<Quaratia.Platform.LineStyle, object> O15B {
            get { return LineDashPatterns; }
        }

        /// <summary>HasLeft: the position holds the left bit, corners included.</summary>
        public static bool M163(this Quaratia.Platform.Position position) {
            return position.HasLeft();
        }

        /// <summary>HasTop: the position holds the top bit, corners included.</summary>
        public static bool A16E(this Quaratia.Platform.Position position) {
            return position.HasTop();
        }

        /// <summary>HasRight: the position holds the right bit, corners included.</summary>
        public static bool w16t(this Quaratia.Platform.Position position) {
            return position.HasRight();
        }

        /// <summary>HasBottom: the position holds the bottom bit, corners included.</summary>
        public static bool K16m(this Quaratia.Platform.Position position) {
            return position.HasBottom();
        }

        /// <summary>IsOnLeft.</summary>
        public static bool n1Rf(this Quaratia.Platform.Position position) {
            return position.IsOnLeft();
        }

        /// <summary>IsOnTop.</summary>
        public static bool o1Rv(this Quaratia.Platform.Position position) {
            return position.IsOnTop();
        }

        /// <summary>IsOnRight.</summary>
        public static bool q1Rn(this Quaratia.Platform.Position position) {
            return position.IsOnRight();
        }

        /// <summary>IsOnBottom.</summary>
        public static bool q1Re(this Quaratia.Platform.Position position) {
            return position.IsOnBottom();
        }

        /// <summary>HasFillHorizontal.</summary>
        public static bool c16o(this Quaratia.Platform.Position position) {
            return position.HasFillHorizontal();
        }

        /// <summary>HasFillVertical.</summary>
        public static bool i16Q(this Quaratia.Platform.Position position) {
            return position.HasFillVertical();
        }

        /// <summary>HasCenterHorizontal.</summary>
        public static bool k16v(this Quaratia.Platform.Position position) {
            return position.HasCenterHorizontal();
        }

        /// <summary>HasCenterVertical.</summary>
        public static bool h16n(this Quaratia.Platform.Position position) {
            return position.HasCenterVertical();
        }

        /// <summary>Opposite: the position across the center, as the anchor of a resize by a drag handle.</summary>
        public static Quaratia.Platform.Position m160(this Quaratia.Platform.Position position) {
            return position.Opposite();
        }

        /// <summary>ToOrientation.</summary>
        public static Quaratia.Platform.Orientation q16a(this Quaratia.Platform.Position position) {
            return position.ToOrientation();
        }

        /// <summary>AnchorPosition: the point a scaling mode keeps in place.</summary>
        public static Quaratia.Platform.Position t16J(this Quaratia.Platform.ScalingMode mode) {
            return mode.AnchorPosition();
        }

        /// <summary>IsLargeArrow.</summary>
        public static bool t1Rq(this Quaratia.Platform.ArrowStyle style) {
            return style.IsLargeArrow();
        }

        /// <summary>HasArrow.</summary>
        public static bool F1RV(this Quaratia.Platform.ArrowStyle style) {
            return style.HasArrow();
        }

        /// <summary>ToDisplayString of a browser.</summary>
        public static string V1R9(this Quaratia.Platform.Browser browser) {
            return browser.ToDisplayString();
        }

        /// <summary>ToDisplayString of the prototype view options.</summary>
        public static string k167(this Quaratia.Platform.PrototypeViewOptions options) {
            return options.ToDisplayString();
        }

        /// <summary>ToDisplayString of a paper size.</summary>
        public static string p16B(this Quaratia.Platform.PaperSize size) {
            return size.ToDisplayString();
        }

        /// <summary>IsMetric.</summary>
        public static bool b16Y(this Quaratia.Platform.PaperSize size) {
            return size.IsMetric();
        }

        /// <summary>ToDisplayString of a font style.</summary>
        public static string g1RD(this Quaratia.Platform.AxFontStyle style) {
            return style.ToDisplayString();
        }

        /// <summary>ScriptOffset.</summary>
        public static float S16I(this Quaratia.Platform.Baseline baseline) {
            return baseline.ScriptOffset();
        }

        /// <summary>IsMaximized.</summary>
        public static bool f1RR(this Quaratia.Platform.AxFormWindowState state) {
            return state.IsMaximized();
        }

        /// <summary>IsSimpleCurve: a connector drawn as one curve.</summary>
        public static bool p1Rb(this Quaratia.Platform.ConnectorType type) {
            return type.IsSimpleCurve();
        }

        /// <summary>DisplayName of a shape.</summary>
        public static string A162(this Quaratia.Platform.Shape shape) {
            return shape.DisplayName();
        }

        /// <summary>IsHorizontalLine.</summary>
        public static bool O1PF(this Quaratia.Platform.Shape shape) {
            return shape.IsHorizontalLine();
        }

        /// <summary>IsVerticalLine.</summary>
        public static bool a1Ps(this Quaratia.Platform.Shape shape) {
            return shape.IsVerticalLine();
        }

        /// <summary>ToControlState.</summary>
        public static Quaratia.Platform.ControlState L15r(this Quaratia.Platform.ButtonRenderState state) {
            return state.ToControlState();
        }

        /// <summary>ApplyLineStyle: the dash pattern of the line style set on the pen.</summary>
        public static void e16L(this object pen, Quaratia.Platform.LineStyle lineStyle) {
            pen.ApplyLineStyle(lineStyle);
        }
        /// <summary>IsDisabled.</summary>
        public static bool n1P5(this Quaratia.Platform.ControlState state) {
            return state.IsDisabled();
        }

        /// <summary>IsMouseOver.</summary>
        public static bool O1P6(this Quaratia.Platform.ControlState state) {
            return state.IsMouseOver();
        }

        /// <summary>IsCaptured: the control is held down.</summary>
        public static bool w1P8(this Quaratia.Platform.ControlState state) {
            return state.IsCaptured();
        }

        /// <summary>IsSelected: the control is checked or marked.</summary>
        public static bool a1PP(this Quaratia.Platform.ControlState state) {
            return state.IsSelected();
        }

        /// <summary>IsFocused.</summary>
        public static bool Y1PJ(this Quaratia.Platform.ControlState state) {
            return state.IsFocused();
        }

        /// <summary>IsBorderBox: the border lies inside the bounds.</summary>
        public static bool y1RF(this Quaratia.Platform.BoxModel model) {
            return model.IsBorderBox();
        }

        /// <summary>IsSlanted: italic or oblique.</summary>
        public static bool i1Ra(this Quaratia.Platform.AxFontStyle style) {
            return style.IsSlanted();
        }

        /// <summary>InMaster.</summary>
        public static bool i15V(this Quaratia.Platform.Containers containers) {
            return containers.InMaster();
        }

        /// <summary>InDynamicPanel.</summary>
        public static bool H15I(this Quaratia.Platform.Containers containers) {
            return containers.InDynamicPanel();
        }

        /// <summary>InLayer.</summary>
        public static bool z15y(this Quaratia.Platform.Containers containers) {
            return containers.InLayer();
        }

        /// <summary>WithMaster: the master bit set or cleared.</summary>
        public static Quaratia.Platform.Containers V151(this Quaratia.Platform.Containers containers, bool value) {
            return containers.WithMaster(value);
        }

        /// <summary>WithDynamicPanel: the dynamic panel bit set or cleared.</summary>
        public static Quaratia.Platform.Containers g15U(this Quaratia.Platform.Containers containers, bool value) {
            return containers.WithDynamicPanel(value);
        }

        /// <summary>WithRepeater: the repeater bit set or cleared.</summary>
        public static Quaratia.Platform.Containers D15O(this Quaratia.Platform.Containers containers, bool value) {
            return containers.WithRepeater(value);
        }

        /// <summary>WithLayer: the layer bit set or cleared.</summary>
        public static Quaratia.Platform.Containers f15A(this Quaratia.Platform.Containers containers, bool value) {
            return containers.WithLayer(value);
        }

        /// <summary>IsStretched: the image is scaled to the bounds rather than tiled.</summary>
        public static bool G16g(this Quaratia.Platform.ImageRepeat repeat) {
            return repeat.IsStretched();
        }

        /// <summary>IsFixedSize: the size stays the same on screen whatever the zoom.</summary>
        public static bool U16C(this Quaratia.Platform.ScalingMode mode) {
            return mode.IsFixedSize();
        }

        /// <summary>IsFixedHeight: only the height stays the same on screen.</summary>
        public static bool x16R(this Quaratia.Platform.ScalingMode mode) {
            return mode.IsFixedHeight();
        }

        /// <summary>IsFixedOverallPosition: the location keeps its screen offset too.</summary>
        public static bool u168(this Quaratia.Platform.ScalingMode mode) {
            return mode.IsFixedOverallPosition();
        }

        /// <summary>IsFit: the container fits its content, which fills it on that axis.</summary>
        public static bool d16N(this Quaratia.Platform.LayoutAlignment alignment) {
            return alignment.IsFit();
        }

        /// <summary>IsFitCenter: the container fits its content, which is centred.</summary>
        public static bool H16c(this Quaratia.Platform.LayoutAlignment alignment) {
            return alignment.IsFitCenter();
        }

        /// <summary>IsOffsetAlignment: the content is placed by an offset that a resize changes.</summary>
        public static bool a16V(this Quaratia.Platform.LayoutAlignment alignment) {
            return alignment.IsOffsetAlignment();
        }

        /// <summary>ToSimpleArrowStyle: the head of a compound arrow style.</summary>
        public static Quaratia.Platform.ArrowStyle l1RA(this Quaratia.Platform.ArrowStyle style) {
            return style.ToSimpleArrowStyle();
        }

        /// <summary>ToBasicArrowStyle: the extra mark of a compound arrow style, or None.</summary>
        public static Quaratia.Platform.ArrowStyle P1RM(this Quaratia.Platform.ArrowStyle style) {
            return style.ToBasicArrowStyle();
        }

        /// <summary>ToFillBrush: the disabled, mouse-over or normal colour as a brush.</summary>
        public static uABq.BrushBase t1Pp(this Quaratia.Platform.ButtonRenderState state, KABK.fABu normalColor, KABK.fABu mouseOverColor, KABK.fABu disabledColor) {
            return state.ToFillBrush(normalColor, mouseOverColor, disabledColor);
        }

        /// <summary>Offset: the point moved by the distance in the direction.</summary>
        public static global::Geometry.Vector2D d1RX(this global::Geometry.Vector2D point, double distance, Quaratia.Platform.Direction direction) {
            return point.Offset(distance, direction);
        }

        /// <summary>Opposite: the reverse direction.</summary>
        public static Quaratia.Platform.Direction g1R0(this Quaratia.Platform.Direction direction) {
            return direction.Opposite();
        }

        /// <summary>IsTurn: a connector of rounded or sharp turns.</summary>
        public static bool r1Rj(this Quaratia.Platform.ConnectorType type) {
            return type.IsTurn();
        }

        /// <summary>IsTextShape: a shape drawn as a text box.</summary>
        public static bool i1Ph(this Quaratia.Platform.Shape shape) {
            return shape.IsTextShape();
        }

        /// <summary>IsVector: a shape drawn from its own path.</summary>
        public static bool d1PB(this Quaratia.Platform.Shape shape) {
            return shape.IsVector();
        }

        /// <summary>IsRectangleBased: a rectangle-like shape, which can take a corner radius.</summary>
        public static bool i1P3(this Quaratia.Platform.Shape shape) {
            return shape.IsRectangleBased();
        }

        /// <summary>IsMinimized.</summary>
        public static bool z1RC(this Quaratia.Platform.AxFormWindowState state) {
            return state.IsMinimized();
        }

        /// <summary>IsFullScreen.</summary>
        public static bool k1R6(this Quaratia.Platform.AxFormWindowState state) {
            return state.IsFullScreen();
        }

        /// <summary>IsTrim: text cut to the available width.</summary>
        public static bool s15q(this Quaratia.Platform.TreeNodeFit fit) {
            return fit.IsTrim();
        }

        /// <summary>Perpendicular: the other orientation.</summary>
        public static Quaratia.Platform.Orientation Y16j(this Quaratia.Platform.Orientation orientation) {
            return orientation.Perpendicular();
        }

        /// <summary>IsPre7: the box model of files from before version 7, under which corner radii grow with the border.</summary>
        public static bool u1RL(this Quaratia.Platform.BoxModel model) {
            return model.IsPre7();
        }

        /// <summary>
        /// Whether a corner set holds the top-left corner. Corner sets keep each corner in one side bit,
        /// clockwise from the top-left corner in the left bit, so this is HasLeft.
        /// </summary>
        public static bool s16X(this Quaratia.Platform.Position corners) {
            return corners.HasLeft();
        }

        /// <summary>
        /// Whether a corner set holds the top-right corner. Corner sets keep each corner in one side bit,
        /// clockwise from the top-left corner in the left bit, so this is HasTop.
        /// </summary>
        public static bool q16Z(this Quaratia.Platform.Position corners) {
            return corners.HasTop();
        }

        /// <summary>
        /// Whether a corner set holds the bottom-right corner. Corner sets keep each corner in one side bit,
        /// clockwise from the top-left corner in the left bit, so this is HasRight.
        /// </summary>
        public static bool m16S(this Quaratia.Platform.Position corners) {
            return corners.HasRight();
        }

        /// <summary>
        /// Whether a corner set holds the bottom-left corner. Corner sets keep each corner in one side bit,
        /// clockwise from the top-left corner in the left bit, so this is HasBottom.
        /// </summary>
        public static bool r16u(this Quaratia.Platform.Position corners) {
            return corners.HasBottom();
        }

        /// <summary>The top-left corner as a corner set bit (LeftPosition).</summary>
        public static Quaratia.Platform.Position n15L() {
            return LeftPosition;
        }

        /// <summary>The top-right corner as a corner set bit (TopPosition).</summary>
        public static Quaratia.Platform.Position M15s() {
            return TopPosition;
        }

        /// <summary>The bottom-right corner as a corner set bit (RightPosition).</summary>
        public static Quaratia.Platform.Position i15j() {
            return RightPosition;
        }

        /// <summary>The bottom-left corner as a corner set bit (BottomPosition).</summary>
        public static Quaratia.Platform.Position z15H() {
            return BottomPosition;
        }

        /// <summary>IsUnsupported: an image format that is stored as PNG instead.</summary>
        public static bool t1Rp(this Quaratia.Platform.AxImageFormat format) {
            return format.IsUnsupported();
        }

        /// <summary>IsMemoryBmp: an in-memory bitmap, which is stored as PNG.</summary>
        public static bool V1RP(this Quaratia.Platform.AxImageFormat format) {
            return format.IsMemoryBmp();
        }

        /// <summary>ToDisplayString of a document data type.</summary>
        public static string U1RS(this Quaratia.Platform.DocumentDataType type) {
            return type.ToDisplayString();
        }

        /// <summary>IsMac: the Mac platform, which hides the canvas scroll bars and some menu items.</summary>
        public static bool U16i(this Quaratia.Platform.OS os) {
            return os.IsMac();
        }

        /// <summary>IsPC.</summary>
        public static bool X16b(this Quaratia.Platform.OS os) {
            return os.IsPC();
        }

        /// <summary>IsOutside.</summary>
        public static bool c1Rs(this Quaratia.Platform.BoxModel model) {
            return model.IsOutside();
        }

    }
}
