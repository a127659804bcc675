/*
 * Draws and places the on-canvas controls for an image box's corner-radius and preserved-corner
 * settings. CornerRadiusHandle turns a pointer position into a whole-number radius and shows the
 * shared Circle label while it is hovered or pressed. Circle draws that value in a small box kept
 * at a fixed on-screen size above the object. PreserveCornersHandles creates four guide lines and
 * four grips and registers them with the owning ResizePreserveCorners. It repositions them from
 * the image's PreserveCornersRect on construction, on Refresh and on every PropertiesChanged
 * event.
 */
using System;
using Quaratia.DocumentModel.Geometry;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Drawing;
using geom = Quaratia.DocumentModel.Geometry;
using Rect = global::Geometry.Rect;
using AxCursor = global::srkn.frkx;
using Theme = global::Quaratia.RP.Core.Theme;

namespace Quaratia.Platform.Handles {
    public partial class ResizePreserveCorners : Handle {

        public partial class CornerRadiusHandle : BaseHandle {

            /// <summary>
            /// Subtracts P, then rotates by -Rotation about half the object size to undo the
            /// object's rotation. It then clamps one axis to between zero and half the object size
            /// and rounds away from zero. For example, with size 100x60 and horizontal orientation,
            /// a local X of 62.5 gives 50, 12.5 gives 13, and any negative X gives 0.
            /// </summary>
            private double GetCornerRadius(Vector o) {
                Vector location = o - P;
                var rect = Object.Size * 0.5;
                Vector local = location.RotateAround(rect.ToVector(), -Rotation);
                if (Orientations.Horizontal(DrawOrientation)) {
                    return MathEx.Round(MathEx.Clamp(local.X, 0, rect.Width), 0, MidpointRounding.AwayFromZero);
                } else {
                    return MathEx.Round(MathEx.Clamp(local.Y, 0, rect.Height), 0, MidpointRounding.AwayFromZero);
                }
            }

            /// <summary>
            /// Returns true for every mouse button.
            /// </summary>
            public override bool AllowCursor(Quaratia.Platform.AxMouseButtons button = Quaratia.Platform.AxMouseButtons.Left) {
                return true;
            }

            /// <summary>
            /// Uses the Circle on Owner, so it must already exist. The label is shown while hovered
            /// or pressed, and its text and placement are rebuilt from the object's current
            /// CornerRadius on each call.
            /// </summary>
            private void ButtonOver() {
                Circle circle = Owner.circle;
                circle.Visible = IsOver || IsMousePressed;
                circle.SetCornerRadius(Rect, Object.CornerRadius);
            }

            private bool IsOver {
                get { return NyY7; }
                set {
                    NyY7 = value;
                }
            }

            /// <summary>
            /// IsOver is set before ButtonOver so that the label's visibility reads the new hover
            /// state.
            /// </summary>
            public override bool MouseEnter() {
                IsOver = true;
                ButtonOver();
                return base.MouseEnter();
            }

            public override bool MouseLeave() {
                IsOver = false;
                ButtonOver();
                return base.MouseLeave();
            }
        }

        /// <summary>
        /// Label box for the corner-radius value. It starts hidden and is shown only through
        /// ButtonOver.
        /// </summary>
        public class Circle : ControlObject {
            /// <summary>
            /// Measured width of circleText, recomputed whenever CircleValueText is set.
            /// </summary>
            private double circleWidth;
            private string circleText = "";
            private string circleValueText = "";

            public Circle(Editor e)
                : base(e) {
                Visible = false;
            }

            /// <summary>
            /// The setter rebuilds the label text from a localized prefix and the value. It then
            /// remeasures it with the default font at size 9 and a 10000 limit, so SetCornerRadius
            /// and Render always use the width of the last text set.
            /// </summary>
            private string CircleValueText {
                get { return circleValueText; }
                set {
                    circleValueText = value;
                    circleText = String.Concat(global::Quaratia.Localization.Localizer.GetString("TabStudio10CornerRadiusFormat"), ": ", circleValueText);
                    circleWidth = TextMeasurementService.MeasureString(circleText, new TextProperties(TextMeasurementService.GetDefaultFont().FamilyName, 9), Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, 10000, true).Width;
                }
            }

            /// <summary>
            /// Fixed stacking order of 100 for the label.
            /// </summary>
            public override int ZIndex {
                get { return 100; }
            }

            /// <summary>
            /// scale is the inverse of the zoom, so the label keeps the same screen size at any
            /// zoom. With zoom 2 and a measured width of 80, scale is 0.5 and the box is 47 wide
            /// and 10 high. Its left edge sits 23.5 left of t.TopCenter and its top 12.5 above it.
            /// </summary>
            public void SetCornerRadius(PositionAndSize t, double CornerRadius) {
                double scale = 1 / Editor.GetZoom();

                double cornerRadius = CornerRadius;

                // The radius is formatted with the current culture, so the decimal separator
                // follows the user's settings.
                CircleValueText = cornerRadius.ToString(System.Globalization.CultureInfo.CurrentCulture);

                // 14 adds 7 units of padding on each side of the measured text.
                double width = (circleWidth + 14) * scale;

                Vector topMiddle = t.TopCenter - new Vector(0, 25 * scale);
                SetHandleBoundingRect(new Rect(topMiddle - new Vector((circleWidth / 2 + 7) * scale, 0), new geom.Size(width, 20 * scale)));
            }

            public override void Render(IGraphicsContext g) {
                // The label rectangle starts 7 right and 3 below the rounded handle box, matching
                // the padding added in SetCornerRadius.
                var handleRect = HandleBoundingRect(g).Round(0);
                var labelRect = new Rect(handleRect.Location.X + 7, handleRect.Location.Y + 3, circleWidth, handleRect.Height - 4);

                // The fill, outline and text are all drawn inside the difference-drawing scope, in
                // that order, so the text lands on top of the filled box.
                using (g.BeginDrawingInDifference()) {

                    ShapePath path = ShapePath.FromRectangle(handleRect, null, Quaratia.Platform.BoxModel.BorderBox, 0);
                    g.Fill(Theme.Current.BackgroundColor.ToBrush(), path);
                    g.Stroke(Theme.Current.OutlineColor.ToPen(1), path);

                    TextProperties fakeTextProperties = new TextProperties(TextMeasurementService.GetDefaultFont().FamilyName, 9);
                    g.DrawText(circleText, fakeTextProperties, Theme.Current.ForegroundColor.ToBrush(), labelRect);

                }
            }
        }

        private partial class PreserveCornersHandles {
            private readonly ImageBox image;
            private readonly ResizePreserveCorners owner;
            private readonly LineHandle topLine;
            private readonly LineHandle leftLine;
            private readonly LineHandle bottomLine;
            private readonly LineHandle rightLine;
            private readonly CornerHandle topGrip;
            private readonly CornerHandle leftGrip;
            private readonly CornerHandle bottomGrip;
            private readonly CornerHandle rightGrip;

            /// <summary>
            /// Every line and grip is registered with the owning handle rather than kept only in
            /// this class.
            /// </summary>
            private void Add(BaseHandle handle) {
                owner.AddHandle(handle);
            }

            public PreserveCornersHandles(ImageBox imageBox, ResizePreserveCorners parent) {
                owner = parent;
                image = imageBox;
                // Subscribing here means any property change on the image re-runs SetupOrEnable
                // and moves the handles.
                image.PropertiesChanged += Redraw;

                topLine = new LineHandle(image, Quaratia.Platform.Orientation.Horizontal, parent);
                Add(topLine);
                bottomLine = new LineHandle(image, Quaratia.Platform.Orientation.Horizontal, parent);
                Add(bottomLine);
                leftLine = new LineHandle(image, Quaratia.Platform.Orientation.Vertical, parent);
                Add(leftLine);
                rightLine = new LineHandle(image, Quaratia.Platform.Orientation.Vertical, parent);
                Add(rightLine);

                // The index 0 or 1 tells apart the two grips that share an orientation: top and
                // left use 0, bottom and right use 1.
                topGrip = new CornerHandle(this, Quaratia.Platform.Orientation.Horizontal, 0, parent);
                Add(topGrip);
                bottomGrip = new CornerHandle(this, Quaratia.Platform.Orientation.Horizontal, 1, parent);
                Add(bottomGrip);
                leftGrip = new CornerHandle(this, Quaratia.Platform.Orientation.Vertical, 0, parent);
                Add(leftGrip);
                rightGrip = new CornerHandle(this, Quaratia.Platform.Orientation.Vertical, 1, parent);
                Add(rightGrip);

                // The constructor, Refresh and Redraw all pass false, so after each of them the
                // lines do not accept hit-tests.
                SetupOrEnable(false);
            }

            internal void Refresh() {
                SetupOrEnable(false);
            }

            private void Redraw(object sender, EventArgs e) {
                SetupOrEnable(false);
            }

            /// <summary>
            /// PreserveCornersRect is read as fractions of the displayed image size, while
            /// positions are measured within the box. With a box width of 300, an image width of
            /// 200, corners.X 0.1 and Right 0.8, the left line sits at 20 and the right line at 300
            /// - 0.2*200 = 260.
            /// </summary>
            private void SetupOrEnable(bool showControls = false) {
                // With the feature off or no displayed image, the placement is skipped and only
                // the grips are hidden.
                if (image.PreserveCornersEnabled && image.DisplayImage != null) {
                    leftGrip.SetCornerVisibility(true);
                    rightGrip.SetCornerVisibility(true);
                    topGrip.SetCornerVisibility(true);
                    bottomGrip.SetCornerVisibility(true);

                    geom.Size size = image.Size;
                    geom.Size imageSize = image.DisplayImage.Size;
                    Rect bounds = image.Rect + owner.GetOffset();
                    Vector offset = bounds.Location;
                    Vector center = bounds.Center;
                    Rect corners = image.PreserveCornersRect;

                    // Each line is 1 unit thick and overhangs the box by 5 at both ends. It is
                    // built relative to the box, shifted by the box location, and then rotated
                    // with the image about the box center.
                    Rect rect = new Rect(corners.X * imageSize.Width, -5, 1, image.Size.Height + 10);
                    rect.Location = rect.Location + offset;
                    double rotation = image.Rotation;
                    leftLine.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    // Grips are 6x6 and centered on their line, 3 either side, placed from -11 to
                    // -5 just outside the box edge.
                    rect = new Rect(corners.X * imageSize.Width - 3, -11, 6, 6);
                    rect.Location = rect.Location + offset;
                    leftGrip.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    rect = new Rect(size.Width - (1 - corners.Right) * imageSize.Width, -5, 1, image.Size.Height + 10);
                    rect.Location = rect.Location + offset;
                    rightLine.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    rect = new Rect(size.Width - (1 - corners.Right) * imageSize.Width - 3, -11, 6, 6);
                    rect.Location = rect.Location + offset;
                    rightGrip.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    double radians = MathEx.ToRadians(image.Rotation);
                    double sin = Math.Sin(radians);
                    double cos = Math.Cos(radians);

                    // The grip positions are mapped through a matrix built at size with the
                    // negated sine of the image rotation. This lets them be compared along the
                    // image's own axes.
                    Matrix unrotate = Vector.RotationAt(size.ToVector(), -sin, cos);
                    Vector rightPosition = unrotate * rightGrip.Rect.Position;
                    Vector leftPosition = unrotate * leftGrip.Rect.Position;
                    // When the right grip has crossed to the left of the left grip, both grips are
                    // hidden. The lines stay where they were placed.
                    if (rightPosition.X < leftPosition.X) {
                        leftGrip.SetCornerVisibility(false);
                        rightGrip.SetCornerVisibility(false);
                    }

                    rect = new Rect(-5, corners.Y * imageSize.Height, image.Size.Width + 10, 1);
                    rect.Location = rect.Location + offset;
                    topLine.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    rect = new Rect(-11, corners.Y * imageSize.Height - 3, 6, 6);
                    rect.Location = rect.Location + offset;
                    topGrip.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    rect = new Rect(-5, size.Height - (1 - corners.Bottom) * imageSize.Height, image.Size.Width + 10, 1);
                    rect.Location = rect.Location + offset;
                    bottomLine.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    rect = new Rect(-11, size.Height - (1 - corners.Bottom) * imageSize.Height - 3, 6, 6);
                    rect.Location = rect.Location + offset;
                    bottomGrip.SetPositionAndSize(new PositionAndSize(rect, center, rotation));

                    Vector bottomPosition = unrotate * bottomGrip.Rect.Position;
                    Vector topPosition = unrotate * topGrip.Rect.Position;
                    // The same crossing test on the vertical axis hides the top and bottom grips.
                    if (bottomPosition.Y < topPosition.Y) {
                        topGrip.SetCornerVisibility(false);
                        bottomGrip.SetCornerVisibility(false);
                    }
                } else {
                    leftGrip.SetCornerVisibility(false);
                    rightGrip.SetCornerVisibility(false);
                    topGrip.SetCornerVisibility(false);
                    bottomGrip.SetCornerVisibility(false);
                }

                // Lines get their visibility from showControls and are refreshed at once through
                // Update. The grips' flags are set without a refresh.
                leftLine.SetCornerVisibility(showControls, true);
                rightLine.SetCornerVisibility(showControls, true);
                topLine.SetCornerVisibility(showControls, true);
                bottomLine.SetCornerVisibility(showControls, true);
            }

            /// <summary>
            /// Shared base for lines and grips. It stores the orientation and lets a handle be
            /// hit-tested only while its CornerVisible flag is set.
            /// </summary>
            private abstract class LowerHandle : BaseHandle {

                protected Quaratia.Platform.Orientation Orientation { get; private set; }

                public override bool AllowHitTest {
                    get {
                        return base.AllowHitTest && CornerVisible;
                    }
                }

                bool CornerVisible { get; set; }

                /// <summary>
                /// Update runs only when refresh is true, so callers can change several flags
                /// before redrawing.
                /// </summary>
                internal void SetCornerVisibility(bool visible, bool refresh = false) {
                    CornerVisible = visible;
                    if (refresh) {
                        Update();
                    }
                }

                protected LowerHandle(Widget obj, ResizePreserveCorners parent, Quaratia.Platform.Orientation orientation)
                    : base(obj, parent) {
                    Orientation = orientation;
                    // Handles start unhittable until SetupOrEnable turns them on.
                    CornerVisible = false;
                }
            }

            private partial class CornerHandle : LowerHandle {
                private readonly PreserveCornersHandles handles;
                private readonly ImageBox o;
                private readonly int index;
                private Vector startCenter;
                private Rect originalRect;

                /// <summary>
                /// Picks one of two cursors from the orientation combined with the current
                /// rotation. Any other movement freedom value throws ArgumentOutOfRangeException.
                /// </summary>
                public override AxCursor Cursor {
                    get {
                        Quaratia.Platform.MovementFreedom freedom = Orientations.Rotated(DrawOrientation, Rotation);
                        if (freedom == Quaratia.Platform.MovementFreedom.Horizontal) {
                            return AxCursor.jc93();
                        }
                        if (freedom == Quaratia.Platform.MovementFreedom.Vertical) {
                            return AxCursor.hc9u();
                        }
                        throw new ArgumentOutOfRangeException();
                    }
                }

                private int Index {
                    get { return index; }
                }

                protected override void Setup() {
                }

                /// <summary>
                /// The rectangle is inflated about its center by its size times (1/zoom - 1), which
                /// keeps the grip's screen size steady. At zoom 2 a 6x6 grip is inflated by -3 on
                /// each axis. It is then recentered on its rotated bounding box.
                /// </summary>
                public override void Render(IGraphicsContext g) {
                    double handleScale = 1 / Editor.GetZoom();

                    PositionAndSize shape = Rect.Inflate(Rect.Size * (handleScale - 1), global::Quaratia.Platform.Position.Center, default(geom.Size));
                    PositionAndSize centered = new PositionAndSize(shape.ToRect() + (shape.BoundingRect.Center - shape.ToRect().Center), shape.Rotation);

                    // Vertical grips are turned a further 180 degrees. Horizontal grips have width
                    // and height swapped and 90 degrees added to their rotation.
                    if (Orientations.Vertical(Orientation)) {
                        shape = new PositionAndSize(centered.ToRect(), centered.Rotation + 180);
                    } else {
                        double rotation = centered.Rotation;
                        shape = new PositionAndSize(centered.ToRect(), 90);
                        shape = new PositionAndSize(new Rect(shape.TopLeft, new geom.Size(shape.Height, shape.Width)), rotation + 90);
                    }

                    ShapePath path = new ShapePath(null, Quaratia.Platform.BoxModel.BorderBox);
                    // The border width is also scaled by 1/zoom, so the black outline keeps a
                    // constant screen thickness.
                    path.SetBorderWidth(new QuadSpan(handleScale));
                    path.AddRectangle(shape, 0, Quaratia.Platform.Drawing.TurnDirection.None);
                    path.Close();

                    g.Fill(new SolidBrushStyle(Color.FromRgb(255, 102, 0)), path);
                    g.Stroke(Color.Black.ToPen(1), path);
                }

                /// <summary>
                /// Saves the grip's center and the image's current PreserveCornersRect before
                /// passing the press to the base handler.
                /// </summary>
                public override bool MouseDown(Vector position) {
                    startCenter = Rect.Center;
                    originalRect = o.PreserveCornersRect;
                    return base.MouseDown(position);
                }
            }
        }
    }
}
