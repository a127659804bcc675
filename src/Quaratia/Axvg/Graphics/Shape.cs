namespace Quaratia.Axvg.Graphics
{
    /// <summary>
    /// Scene node that represents a shape.
    /// </summary>
    public class Shape : SceneItem
    {
        /// <summary>
        /// The location and size of the shape in the scene.
        /// </summary>
        private Rect _Rect;

        /// <summary>
        /// The geometry of the shape path.
        /// </summary>
        private ShapeType _Type;

        /// <summary>
        /// The opacity of the path geometry.
        /// </summary>
        private double _Opacity;

        /// <summary>
        /// The fill of the closed path interior.
        /// </summary>
        private Fill[] _BackgroundFills;

        /// <summary>
        /// The stroke of the path outline.
        /// </summary>
        private Stroke[] _Strokes;

        /// <summary>
        /// Alternate dash and gap length.
        /// </summary>
        private double[] _StrokePattern;

        /// <summary>
        /// The thickness of the path outline.
        /// </summary>
        private double _StrokeThickness;

        /// <summary>
        /// The rich-text content of the shape label.
        /// </summary>
        private AttributedString _Text;

        /// <summary>
        /// The vertical alignment of the shape text.
        /// </summary>
        private VerticalAlignment _TextAlignment;

        /// <summary>
        /// The padding around the text in top, right, bottom, left order.
        /// </summary>
        private double[] _TextPadding;

        /// <summary>
        /// Effects applied to the shape
        /// </summary>
        private Effect[] _Effects;

        /// <summary>
        /// shadow applied to the text
        /// </summary>
        private Shadow[] _TextShadows;

        /// <summary>
        /// The rotation, in degrees, of the shape.
        /// </summary>
        private double _Rotation;

        /// <summary>
        /// The rotation, in degrees, of the shape text.
        /// </summary>
        private double _TextRotation;

        /// <summary>
        /// True is the shape is flipped horizontally.
        /// </summary>
        private bool _FlippedHorizontal;

        /// <summary>
        /// True is the shape is flipped vertically.
        /// </summary>
        private bool _FlippedVertical;

        /// <summary>
        /// True is the shape is visible.
        /// </summary>
        private bool _Visible;

        /// <summary>
        /// True if the shape is a mask.
        /// </summary>
        private bool _IsMask;

        /// <summary>
        /// The masked subtree of this mask.
        /// </summary>
        private Scene _MaskedScene;

        /// <summary>
        /// Shape meta information
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _Meta;

        /// <summary>
        /// True if the shape is not interactive.
        /// </summary>
        private bool _IsLocked;

        /// <summary>
        /// The location and size of the shape in the scene.
        /// </summary>
        public Rect Rect
        {
            // Rect is copied in and out as a whole, so a change to the returned value's members
            // does not reach the shape until it is assigned back.
            get { return _Rect; }
            set { _Rect = value; }
        }

        /// <summary>
        /// The geometry of the shape path.
        /// </summary>
        public ShapeType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// The opacity of the path geometry.
        /// </summary>
        public double Opacity
        {
            get { return _Opacity; }
            // Opacity is not clamped, so values outside the usual zero to one range are kept as
            // given.
            set { _Opacity = value; }
        }

        /// <summary>
        /// The fill of the closed path interior.
        /// </summary>
        public Fill[] BackgroundFills
        {
            // The array is returned by reference, so changes to its elements change the shape
            // without passing through this setter.
            get { return _BackgroundFills; }
            set { _BackgroundFills = value; }
        }

        /// <summary>
        /// The stroke of the path outline.
        /// </summary>
        public Stroke[] Strokes
        {
            // This getter can return null, since no field in this class is initialized.
            get { return _Strokes; }
            set { _Strokes = value; }
        }

        /// <summary>
        /// Alternate dash and gap length.
        /// </summary>
        public double[] StrokePattern
        {
            // Dash and gap lengths alternate, so an odd count or a zero length is kept unchanged.
            get { return _StrokePattern; }
            set { _StrokePattern = value; }
        }

        /// <summary>
        /// The thickness of the path outline.
        /// </summary>
        public double StrokeThickness
        {
            // Thickness is independent of Strokes, so one value applies to every stroke in the
            // array.
            get { return _StrokeThickness; }
            set { _StrokeThickness = value; }
        }

        /// <summary>
        /// The rich-text content of the shape label.
        /// </summary>
        public AttributedString Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// The vertical alignment of the shape text.
        /// </summary>
        public VerticalAlignment TextAlignment
        {
            get { return _TextAlignment; }
            set { _TextAlignment = value; }
        }

        /// <summary>
        /// The padding around the text in top, right, bottom, left order.
        /// </summary>
        public double[] TextPadding
        {
            // The four values are read as top, right, bottom and left, but the length of the array
            // is never checked.
            get { return _TextPadding; }
            set { _TextPadding = value; }
        }

        /// <summary>
        /// Effects applied to the shape
        /// </summary>
        public Effect[] Effects
        {
            // TextShadows is kept apart from Effects, so a Shadow placed in Effects applies to the
            // shape, not to its text.
            get { return _Effects; }
            set { _Effects = value; }
        }

        /// <summary>
        /// shadow applied to the text
        /// </summary>
        public Shadow[] TextShadows
        {
            get { return _TextShadows; }
            set { _TextShadows = value; }
        }

        /// <summary>
        /// The rotation, in degrees, of the shape.
        /// </summary>
        public double Rotation
        {
            get { return _Rotation; }
            // Rotation is in degrees and is not wrapped, so 370 is kept as 370 rather than stored
            // as 10.
            set { _Rotation = value; }
        }

        /// <summary>
        /// The rotation, in degrees, of the shape text.
        /// </summary>
        public double TextRotation
        {
            get { return _TextRotation; }
            // Text rotation, also in degrees, is held separately from Rotation; the two are not
            // combined here.
            set { _TextRotation = value; }
        }

        /// <summary>
        /// True is the shape is flipped horizontally.
        /// </summary>
        public bool FlippedHorizontal
        {
            get { return _FlippedHorizontal; }
            set { _FlippedHorizontal = value; }
        }

        /// <summary>
        /// True is the shape is flipped vertically.
        /// </summary>
        public bool FlippedVertical
        {
            get { return _FlippedVertical; }
            set { _FlippedVertical = value; }
        }

        /// <summary>
        /// True is the shape is visible.
        /// </summary>
        public bool Visible
        {
            get { return _Visible; }
            // A new Shape starts with Visible false, the default for bool, until it is set.
            set { _Visible = value; }
        }

        /// <summary>
        /// True if the shape is a mask.
        /// </summary>
        public bool IsMask
        {
            get { return _IsMask; }
            // IsMask and MaskedScene are set independently, so either can be set without the
            // other.
            set { _IsMask = value; }
        }

        /// <summary>
        /// The masked subtree of this mask.
        /// </summary>
        public Scene MaskedScene
        {
            get { return _MaskedScene; }
            set { _MaskedScene = value; }
        }

        /// <summary>
        /// Shape meta information
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Meta
        {
            // The dictionary is returned by reference, so callers that share it see each other's
            // changes.
            get { return _Meta; }
            set { _Meta = value; }
        }

        /// <summary>
        /// True if the shape is not interactive.
        /// </summary>
        public bool IsLocked
        {
            get { return _IsLocked; }
            set { _IsLocked = value; }
        }
    }
}
