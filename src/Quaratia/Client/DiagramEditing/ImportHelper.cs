/*
 * Turns SVG content into editable diagram objects, and imports, prepares, optimizes, flips and
 * crops bitmaps for diagram objects. For SVG, a parsed SvgDocument tree is walked in one of two
 * ways: CollectLeaves gathers leaf elements that GroupBySameStyle merges into combined vector
 * shapes, or Layers rebuilds the tree as nested layer groups. Along the way every insert and group
 * step is appended to a shared command list that the caller runs as one macro. Text elements are
 * first regrouped by MergeTextSpans into paragraph blocks, using vertical steps between spans and
 * horizontal gaps. Bitmaps go through ImportBitmap, ReadBitmap and PrepareBitmap, and the crop
 * methods map diagram-space rectangles onto pixel rectangles of each interaction state's image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Quaratia.Client.DiagramEditing.ObjectEditors;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using Quaratia.Localization;
using PointD = global::Quaratia.Geometry.Vector2D;
using ObjectPersistanceContext = Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.Client.DiagramEditing
{
    using RectD = global::Geometry.Rect;
    using SizeD = global::Geometry.Size2D;
    public static partial class ImportHelper
    {

        #region SVG

        /// <summary>
        /// For each selected ImageBox whose image is SVG, parses its stream, queues deletion of the
        /// box and commands that rebuild its elements as shapes and layers. It then runs every
        /// queued command as a single macro, so the whole conversion is one editing step. A failure
        /// on one box shows a balloon at that box and the loop continues, so commands already
        /// queued for other boxes still run.
        /// </summary>
        internal static void ConvertToSvg(object editor, IEnumerable<DiagramObject> selection)
        {
            var imageBoxes = selection.OfType<ImageBox>().Where(imageBox => imageBox.Image.IsSvg());

            var layers = new List<IDiagramEditingCommand>();
            foreach (var imageBox in imageBoxes)
            {
                var imageBoxSizing = imageBox.SizingRect;
                // The matrix rotates about the box centre by its angle, honouring a flip;
                // GetLocation uses it to place child shapes when the box is rotated.
                var rotationMatrix = PointD.RotationMatrix(imageBoxSizing.Center, imageBoxSizing.RotationAngle(), imageBoxSizing.IsFlipped());
                try
                {
                    StreamReader streamReader;
                    try
                    {
                        var stream = imageBox.Image.GetStream();
                        // Rewinds the image stream so the parser reads from the beginning even if
                        // the stream was read before.
                        stream.Position = 0;
                        streamReader = new StreamReader(stream);
                    }
                    catch (Exception ex)
                    {
                        // Stream access errors are rethrown with a localized message and the
                        // original as inner exception; the outer catch turns them into a balloon.
                        throw new Exception(Localizer.Translate(EncodedStrings.Get(197736)), ex);
                    }

                    // The parser is given the box size as its page size.
                    var svgParser = new SvgDocument(streamReader, imageBox.Size);

                    // Deletion is queued before the inserts from AddSvgAsLayers, so within the
                    // macro the box is removed before its replacement objects are added.
                    layers.Add(ObjectListCommand.Delete(new List<ImageBox> { imageBox }, imageBox.GetPage(), imageBox.GetLayer(), RetainAnn.All));

                    AddSvgAsLayers(svgParser.Graphic, imageBox, imageBoxSizing, rotationMatrix, layers);
                }
                catch (Exception e)
                {
                    // The balloon is positioned at the box location converted to client
                    // coordinates and shows the exception message.
                    Notifier.Current.ShowBalloon(Localizer.Translate("Invalid SVG"), Localizer.Translate("Invalid SVG element: " + e.Message), ((IEditorView)editor).ToClient(imageBoxSizing.Location), true);
                }
            }

            ((IDiagramEditor)editor).ExecuteCommand(new MacroCommand(layers), true);
        }


        /// <summary>
        /// Flat alternative to AddSvgAsLayers: collects every leaf under the graphic, merges runs
        /// of same-style, non-overlapping neighbours into one shape each, and queues a single
        /// insert of all shapes on the box's page. No layer groups are created.
        /// </summary>
        public static void AddSvgAsShapes(object graphic, object imageBox, object imageBoxSizing, Matrix2D rotationMatrix, List<IDiagramEditingCommand> edits)
        {
            var box = (DiagramObject)imageBox;
            var sizing = (RotatedRect)imageBoxSizing;

            var leaves = new List<SvgElement>();
            CollectLeaves(graphic, box.Vmsi(), ref leaves);
            // Despite its name, textRects holds every shape built here, vector, paragraph or
            // image.
            var textRects = GroupBySameStyle(leaves).Select(sameStyleGroup => CreateShape(box.Vmsi(), sameStyleGroup, sizing, rotationMatrix)).ToList();
            edits.Add(ObjectListCommand.Insert(textRects, box.GetPage(), box.X0TH(), default(PointD), null));
        }


        /// <summary>
        /// Builds the nested structure through Layers. A null result means nothing is left to
        /// insert at this level, for example an empty container or a text element that yielded one
        /// block already inserted and named. Otherwise the result copies jCaS from the image box,
        /// updates its map and is inserted at the box's z-index, taking its place in the stacking
        /// order.
        /// </summary>
        public static void AddSvgAsLayers(object graphic, object imageBox, object imageBoxSizing, Matrix2D rotationMatrix, List<IDiagramEditingCommand> edits)
        {
            var layer = Layers(graphic, imageBox, imageBoxSizing, rotationMatrix, ref edits);
            if (layer == null) return;
            layer.jCaS().CopyFrom(((DiagramObject)imageBox).jCaS());
            layer.UpdateIxMap();
            edits.Add(InsertObjectCommand.Create(((DiagramObject)imageBox).GetPage(), layer, ((DiagramObject)imageBox).GetZIndex()));
        }

        /// <summary>
        /// Reads an SVG file into shapes without inserting them; the caller decides where they go.
        /// The file is parsed against the default page size and the reader is closed before the
        /// tree is walked, which only uses the parsed objects.
        /// </summary>
        public static List<TextRectObject> ImportSvgFile(object path, object document)
        {
            var page = (ProjectDocument)document;
            SvgGroup group;
            using (TextReader textReader = File.OpenText((string)path))
            {
                var svgParser = new SvgDocument(textReader, SizeD.DefaultPageSize);
                group = svgParser.Graphic;
            }

            var leaves = new List<SvgElement>();
            CollectLeaves(group, page, ref leaves);

            // Shapes are positioned relative to the group's bounds with the identity matrix, so no
            // extra rotation is applied beyond what GetLocation derives from the bounds.
            return GroupBySameStyle(leaves).Select(sameStyleGroup => CreateShape(page, sameStyleGroup, group.Bounds, Matrix2D.Identity()))
                .ToList();
        }

        /// <summary>
        /// Recursive dispatch over an SVG node. Containers and groups become layer groups, text
        /// becomes one or more paragraph shapes, and any other element becomes a single shape. The
        /// specific kinds are tested before the general SvgElement case, which must stay last.
        /// Nodes of no listed kind return null.
        /// </summary>
        private static DiagramObject Layers(object tree, object imageBox, object imageBoxSizing, Matrix2D rotationMatrix, ref List<IDiagramEditingCommand> edits)
        {
            switch (tree)
            {
                case SvgContainer container:
                    // A container passes its Id as the layer name; a plain group passes an empty
                    // name.
                    return CreateLayerFromLeaves(imageBox, imageBoxSizing, rotationMatrix, ref edits, container.Elements, container.Id);

                case SvgGroup group:
                    return CreateLayerFromLeaves(imageBox, imageBoxSizing, rotationMatrix, ref edits, group.Children, "");

                case SvgText text:
                {
                    var allLeaves = MergeTextSpans(((DiagramObject)imageBox).Vmsi(), text);
                    var id = GetLeafName(text);
                    // A text element that merges into a single block is inserted directly and
                    // named after the element; returning null keeps the caller from wrapping it in
                    // a layer or inserting it again.
                    if (allLeaves.Count == 1)
                    {
                        CreateLeafShape(imageBox, imageBoxSizing, rotationMatrix, edits, allLeaves[0]).Name = id;
                        return null;
                    }

                    var layerGroups = new List<DiagramObject>();
                    foreach (var leaf in allLeaves)
                        layerGroups.Add(CreateLeafShape(imageBox, imageBoxSizing, rotationMatrix, edits, leaf));

                    // Several blocks from one text element are grouped into one layer carrying the
                    // element's name.
                    var containerLayer = CreateLayerGroup(imageBox, edits, layerGroups);
                    containerLayer.Name = id;
                    return containerLayer;
                }

                case SvgElement leaf:
                    return CreateLeafShape(imageBox, imageBoxSizing, rotationMatrix, edits, leaf);
            }
            return null;
        }

        /// <summary>
        /// Marks the leaf imported, builds one shape from it alone and queues its insert on the
        /// box's page. The shape is returned so callers can name it or group it; its insert is
        /// queued before any grouping command that references it.
        /// </summary>
        private static TextRectObject CreateLeafShape(object imageBox, object imageBoxSizing, Matrix2D rotationMatrix, List<IDiagramEditingCommand> edits, object leaf)
        {
            ((SvgElement)leaf).MarkImported(true);
            var shape = CreateShape(((DiagramObject)imageBox).Vmsi(), new List<SvgElement> { (SvgElement)leaf }, imageBoxSizing, rotationMatrix);
            edits.Add(ObjectListCommand.Insert(new List<TextRectObject> { shape }, ((DiagramObject)imageBox).GetPage(), ((DiagramObject)imageBox).X0TH(), default(PointD), null));
            return shape;
        }

        /// <summary>
        /// Empty lists give null. A single element is handed straight to Layers without a wrapping
        /// layer. Otherwise the list is flattened; if flattening leaves one element, that element
        /// takes the container name as its Id and is handled alone. Only with two or more flattened
        /// elements is a named layer group created.
        /// </summary>
        private static DiagramObject CreateLayerFromLeaves(object imageBox, object imageBoxSizing, Matrix2D rotationMatrix, ref List<IDiagramEditingCommand> edits, List<SvgElement> leaves, object name)
        {
            if (leaves.Count == 0) return null;
            if (leaves.Count == 1) return Layers(Flatten(leaves).First(), imageBox, imageBoxSizing, rotationMatrix, ref edits);

            var layers = new List<DiagramObject>();
            var flattened = Flatten(leaves).ToList();
            if (flattened.Count == 1)
            {
                var leaf = flattened.First();
                // Putting the container name into the leaf's Id makes GetLeafName name the
                // resulting shape after the container, unless that name parses as a Guid.
                leaf.Id = (string)name;
                return Layers(leaf, imageBox, imageBoxSizing, rotationMatrix, ref edits);
            }

            foreach (var leaf in flattened)
            {
                var layer = Layers(leaf, imageBox, imageBoxSizing, rotationMatrix, ref edits);
                // Null results, such as empty containers or single text blocks inserted directly,
                // are left out of the group.
                if (layer != null) layers.Add(layer);
            }
            // If every child yielded null, no empty layer group is created.
            if (!layers.Any()) return null;
            var layerGroup = CreateLayerGroup(imageBox, edits, layers);
            // Dashes in the name become spaces, so "top-bar" becomes "top bar".
            layerGroup.Name = ((string)name).Replace('-', ' ');
            return layerGroup;
        }

        /// <summary>
        /// Creates a Layer and queues a GroupObjectsCommand that inserts it and groups the given
        /// children under it. Because it is queued after the children's inserts, the children
        /// already exist when the macro reaches it. The layer is returned so the caller can name or
        /// nest it.
        /// </summary>
        private static Layer CreateLayerGroup(object imageBox, List<IDiagramEditingCommand> edits, List<DiagramObject> children)
        {
            var box = (DiagramObject)imageBox;
            var layerGroup = new Layer(box.Vmsi());
            var layerGroups = new List<Layer> { layerGroup };
            var structure = ObjectListCommand.Insert(layerGroups, box.GetPage(), box.X0TH(), default(PointD), null);
            edits.Add(new GroupObjectsCommand(box.GetPage(), children, layerGroup, structure, false, false));
            return layerGroup;
        }

        /// <summary>
        /// Builds one diagram object from a list of leaves; the first leaf decides the kind and
        /// supplies the style. Non-text SvgShapes become vector shapes with fill, stroke, dash
        /// pattern, shadows and opacity copied; SvgText becomes a paragraph vector shape with
        /// geometry only; SvgImage becomes an ImageBox with a possibly clipped bitmap. Anything
        /// else yields an empty ImageBox that is neither placed nor named.
        /// </summary>
        private static TextRectObject CreateShape(object document, List<SvgElement> leaves, object parentSizing, Matrix2D rotationMatrix)
        {
            var source = leaves.First();
            var lineOuts = source as SvgShape;
            var imageCrops = source as SvgImage;
            if (lineOuts != null)
            {
                VectorShape vector;
                var borderFillV = lineOuts.GetStroke();
                var borderWidth = lineOuts.StrokeWidth;
                var fillV = lineOuts.Fill;
                if (!(lineOuts is SvgText))
                {
                    vector = new VectorShape((DocumentBase)document, Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true)
                    {
                        BorderWidth = MathUtil.IsNaN(borderWidth) ? 0 : borderWidth
                    };

                    // Points are set before fills because ToFill reads the vector's SizingRect,
                    // which the points determine.
                    SetVectorPoints(leaves, vector);

                    // Missing fill or stroke paint is replaced by a transparent solid fill rather
                    // than left unset.
                    vector.Fill = fillV != null ? fillV.ToFill(vector.SizingRect) : new SolidFill(ColorValue.Transparent());
                    vector.BorderFill = borderFillV != null ? borderFillV.ToFill(vector.SizingRect) : new SolidFill(ColorValue.Transparent());

                    double[] dashes = null;
                    // SVG dash lengths are absolute; dividing by the border width turns them into
                    // multiples of the line width, so a dash array of 6,3 with width 3 becomes
                    // 2,1. A near-zero width skips the division and null dashes are passed
                    // instead.
                    if (!MathUtil.IsZero(vector.BorderWidth, 1e-5) && lineOuts.DashArray != null)
                        dashes = lineOuts.DashArray.Select(dashLength => dashLength / vector.BorderWidth).ToArray();
                    vector.LinePattern = LinePatterns.FromDashes(dashes);

                    // Without a shadow from the SVG, a disabled shadow is set explicitly.
                    vector.OuterShadow = lineOuts.OuterShadow ?? new ShadowInfo(false, 0, 0, 10, 0, null);
                    vector.InnerShadow = lineOuts.InnerShadow ?? new ShadowInfo(false, 0, 0, 10, 0, null);

                    //Arrows
                    vector.LineEnds = new ArrowStyles(ArrowStyle.None, ArrowStyle.None);

                    vector.GetStyle().SetProp(PName.CORNER_VISIBILITY, Quaratia.Platform.Position.All);
                    vector.GetStyle().SetProp(PName.BORDER_VISIBILITY, Quaratia.Platform.Position.All);

                    // Element opacity is stored as a style property of the vector.
                    vector.GetStyle().SetProp(PName.OPACITY, lineOuts.Opacity);
                }
                else
                {
                    vector = new VectorShape((DocumentBase)document, Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
                    SetVectorPoints(leaves, vector);
                }
                // Placement runs last because GetLocation reads the shape's finished Rect.
                PlaceShape(parentSizing, rotationMatrix, vector, source);
                return vector;
            }

            if (imageCrops != null)
            {
                // The image frame as a rotated rect; ApplyClip may shrink it and the final
                // ImageBox is sized from it.
                var leafSizing = imageCrops.Frame.ToRotatedRect();
                var clips = imageCrops.ClipPath?.Shapes;
                // Clipping only applies when the clip path exists and holds at least one shape.
                if (clips != null && imageCrops.ClipPath.Shapes.Any())
                {
                    var clipPath = new VectorShape((DocumentBase)document, Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);
                    // The clip shape gets the image's rotation before its points are set, so its
                    // SizingRect can be compared with leafSizing in ApplyClip.
                    clipPath.SetRotation(leafSizing.Rotation, leafSizing.Rotation);
                    var toMerge = imageCrops.ClipPath.Shapes.Cast<SvgElement>().ToList();
                    foreach (var leaf in toMerge)
                        leaf.MarkImported(true);
                    // All clip shapes are merged into one vector so a single sizing rect describes
                    // the clip.
                    SetVectorPoints(toMerge, clipPath);

                    var leafMattingSizing = clipPath.SizingRect;
                    // ApplyClip may replace imageCrops.Bitmap and shrink leafSizing, so it must
                    // run before the bitmap is prepared and the box is sized below.
                    ApplyClip(ref leafSizing, leafMattingSizing, imageCrops);
                }
                var imageBox = new ImageBox((DocumentBase)document)
                {
                    Image = PrepareBitmap(imageCrops.Bitmap, imageCrops.Extension, imageCrops.OptimizeMode, true)
                };

                // Size is set from the unrotated rect first, then the rotation is applied
                // separately.
                imageBox.SetRect(leafSizing.ToRect(), false);
                imageBox.SetRotation(leafSizing.Rotation, leafSizing.Rotation);

                PlaceShape(parentSizing, rotationMatrix, imageBox, source);
                return imageBox;
            }
            // Fallback for leaves that are neither shapes nor images.
            return new ImageBox((DocumentBase)document);
        }

        /// <summary>
        /// Moves the shape from SVG coordinates into diagram coordinates via GetLocation, then adds
        /// the parent's rotation to the shape's own: a box rotated by 30 holding an element rotated
        /// by 15 gives 45. The shape is named from its leaf.
        /// </summary>
        private static void PlaceShape(object parentSizing, Matrix2D rotationMatrix, object shape, object leaf)
        {
            var diagramObject = (DiagramObject)shape;
            diagramObject.q0h3(GetLocation(diagramObject.Rect, parentSizing, rotationMatrix), false, true);
            var rotation = ((RotatedRect)parentSizing).Rotation + diagramObject.Rotation;
            diagramObject.SetRotation(rotation, rotation);
            diagramObject.Name = GetLeafName(leaf);
        }

        /// <summary>
        /// Uses the element's Id as the name, but when the Id parses as a Guid the element's Title
        /// is used instead. Dashes become spaces and a null result becomes an empty string, so
        /// "logo-main" gives "logo main".
        /// </summary>
        private static string GetLeafName(object leaf)
        {
            var element = (SvgElement)leaf;
            var name = Guid.TryParse(element.Id, out _) ? element.Title : element.Id;
            return name?.Replace('-', ' ') ?? "";
        }

        /// <summary>
        /// Cuts an image to its clip rect, updating both the bitmap and the sizing passed by ref.
        /// Unrotated rects are first normalized with ToRect. There are three outcomes: with the
        /// default Fit the bitmap is replaced by a crop of its full size and sizing is unchanged; a
        /// clip that leaves nothing shrinks the bitmap to a unit crop and the sizing to 1 by 1;
        /// otherwise the matching fraction of the bitmap is kept and the sizing shrunk to it.
        /// </summary>
        private static void ApplyClip(ref RotatedRect sizing, object clipSizing, object image)
        {
            var svgImage = (SvgImage)image;
            var rotationAngle = sizing.Rotation;
            if (MathUtil.IsZero(rotationAngle, 1e-5))
            {
                sizing = (RotatedRect)sizing.ToRect();
                clipSizing = ((RotatedRect)clipSizing).ToRect();
            }

            Geometry.GetClipOffsets(sizing, clipSizing, out var start, out var end);

            if (svgImage.Fit == default(ImageFit))
            {
                // The using block disposes the old bitmap after the cropped copy has been made
                // from it.
                using (var bitmap = svgImage.Bitmap)
                    svgImage.Bitmap = PlatformServices.Current.Graphics().Crop(BitmapFactory.Create(bitmap, "", -1, true), new RectD(PointD.Zero, bitmap.Size));
                return;
            }

            // The offsets become fractions relative to the unit rect; the end offset is negated
            // before and after, so its fraction reaches -1 when the clip has cut the whole side,
            // matching the test below.
            var startFraction = start.RelativeTo(RectD.Unit);
            var endFraction = -(-end).RelativeTo(RectD.Unit);
            // Only the deepest cut from the start and the deepest from the end matter for deciding
            // whether anything remains.
            var maxStart = Math.Max(startFraction.X, startFraction.Y);
            var minEnd = Math.Min(endFraction.X, endFraction.Y);

            // A start fraction at or past 1, or an end fraction at or past -1, means the clip
            // covers a whole side of the image; for example start fractions of 0.2 and 1.0 give
            // maxStart 1 and the image collapses.
            if (maxStart > 1 || MathUtil.IsOne(maxStart, 1e-5) || minEnd < -1 || MathUtil.AreClose(minEnd, -1, 1e-5))
            {
                //The clip leaves nothing of the image
                using (var bitmap = svgImage.Bitmap)
                    svgImage.Bitmap = PlatformServices.Current.Graphics().Crop(BitmapFactory.Create(bitmap, "", -1, true), RectD.Unit);
                // The sizing keeps its location but becomes 1 by 1.
                sizing = (RotatedRect)new RectD(sizing.Location, SizeD.Unit);
                return;
            }

            var bitmapRect = new RectD(PointD.Zero, svgImage.Bitmap.Size);
            // The same fractions map the pixel crop and the displayed sub-rect, so the cropped
            // bitmap and its new frame cover the same part of the image.
            var cropRect = bitmapRect.MapUnitRect(startFraction, endFraction);
            var clippedSizing = sizing.SubRect(startFraction, endFraction);
            using (var bitmap = svgImage.Bitmap)
                svgImage.Bitmap = PlatformServices.Current.Graphics().Crop(BitmapFactory.Create(bitmap, "", -1, true), cropRect);
            // The clipped sub-rect is rotated by the original angle so the clipped image keeps the
            // element's rotation.
            sizing = Geometry.Rotate(clippedSizing, rotationAngle);
        }
        #endregion

        /// <summary>
        /// Converts a shape rect given relative to its SVG parent into diagram coordinates. With a
        /// parent rotation near zero the two locations are added, so a shape at 10,20 in a parent
        /// at 100,50 lands at 110,70. Otherwise the shape's centre, offset by the parent location,
        /// goes through the rotation matrix, and half the shape size is subtracted to get back to
        /// the top-left corner.
        /// </summary>
        private static PointD GetLocation(object rect, object parentSizing, Matrix2D rotationMatrix)
        {
            var shapeRect = (RotatedRect)rect;
            var parentRect = (RotatedRect)parentSizing;

            if (MathUtil.IsNearZero(parentRect.Rotation))
                return shapeRect.Location + parentRect.Location;

            var imageTransform = shapeRect.Center + parentRect.Location;
            return rotationMatrix * imageTransform - new PointD(shapeRect.Width * 0.5, shapeRect.Height * 0.5);
        }

        /// <summary>
        /// A single leaf is converted directly by FromVectorishElement. Several leaves are combined
        /// into one list of point groups: paths contribute their control points as one group,
        /// polylines add each of their groups, and lines add a two-point group whose first point is
        /// flagged true and second false. Leaves of other kinds add nothing. All groups are then
        /// set on the shape in one call.
        /// </summary>
        private static void SetVectorPoints(List<SvgElement> leaves, object shape)
        {
            if (leaves.Count == 1)
            {
                ((VectorShape)shape).FromVectorishElement(leaves.First() as SvgShape);
                return;
            }

            var locAndPointsCollection = new List<List<LocAndControlPoints>>();
            foreach (var leaf in leaves)
            {
                switch (leaf)
                {
                    case SvgPath bezier:
                        locAndPointsCollection.Add(bezier.GetControlPoints(true).ToList());
                        break;
                    case SvgPolyline polyline:
                        locAndPointsCollection.AddRange(polyline.PointGroups);
                        break;
                    case SvgLine line:
                    {
                        line.GetEndpoints(out var p1, out var p2);
                        locAndPointsCollection.Add(new List<LocAndControlPoints>
                        {
                            new LocAndControlPoints(p1, true),
                            new LocAndControlPoints(p2, false)
                        });
                        break;
                    }
                }
            }

            ((VectorShape)shape).SetLocSizeAndControlPoints(locAndPointsCollection, false);
        }


        /// <summary>
        /// Walks the leaves in order and starts a new group whenever the current or previous leaf
        /// is not an SvgShape, their styles differ, or the current leaf's frame overlaps any leaf
        /// already in the group. Only neighbours are merged and order is kept: A and B of one style
        /// followed by C of another give [A,B],[C]; A, B, C where only A and C match give three
        /// groups. An empty list gives an empty result.
        /// </summary>
        private static IEnumerable<List<SvgElement>> GroupBySameStyle(List<SvgElement> leaves)
        {
            var result = new List<List<SvgElement>>();
            if (!leaves.Any()) return result;

            var previous = leaves.First();
            var sameStyleGroup = new List<SvgElement> { previous };
            var vectorishPrevious = previous as SvgShape;

            foreach (var leaf in leaves.Skip(1))
            {
                var vectorish = leaf as SvgShape;
                // The overlap test runs against every member, so no two leaves inside one group
                // have overlapping frames.
                if (vectorishPrevious != null && vectorish != null && HaveSameStyle(vectorishPrevious, vectorish) && !sameStyleGroup.Any(other => vectorish.Frame.Overlaps(other.Frame)))
                {
                    // Same style group
                    sameStyleGroup.Add(leaf);
                }
                else
                {
                    result.Add(sameStyleGroup);
                    sameStyleGroup = new List<SvgElement> { leaf };
                }
                // The predecessor advances even when a new group starts, so each leaf is always
                // compared with the one just before it.
                vectorishPrevious = vectorish;
            }

            // The last open group is added after the loop; at least one group exists for non-empty
            // input.
            result.Add(sameStyleGroup);
            return result;
        }

        /// <summary>
        /// Two shapes match when fill and stroke paints are equal and stroke width and opacity
        /// differ by at most 1e-5.
        /// </summary>
        private static bool HaveSameStyle(object first, object second)
        {
            return SvgPaint.AreEqual(((SvgShape)first).Fill, ((SvgShape)second).Fill) &&
                   SvgPaint.AreEqual(((SvgShape)first).GetStroke(), ((SvgShape)second).GetStroke()) &&
                   MathUtil.AreClose(((SvgShape)first).StrokeWidth, ((SvgShape)second).StrokeWidth, 1e-5) &&
                   MathUtil.AreClose(((SvgShape)first).Opacity, ((SvgShape)second).Opacity, 1e-5);
        }

        /// <summary>
        /// Depth-first walk that appends leaves in document order to the shared list. Containers
        /// are flattened before their children are visited, groups visit their children as they
        /// are, text elements are replaced by their merged blocks, and any other element is added
        /// as is. Every appended leaf is marked imported; nodes of unlisted kinds add nothing.
        /// </summary>
        private static void CollectLeaves(object tree, object document, ref List<SvgElement> leaves)
        {
            switch (tree)
            {
                case SvgContainer container:
                {
                    foreach (var child in Flatten(container.Elements))
                    {
                        CollectLeaves(child, document, ref leaves);
                    }

                    return;
                }

                case SvgGroup group:
                {
                    foreach (var child in group.Children)
                    {
                        CollectLeaves(child, document, ref leaves);
                    }

                    return;
                }

                case SvgText text:
                {
                    var mergedTexts = MergeTextSpans(document, text);
                    foreach (var mergedText in mergedTexts)
                        mergedText.MarkImported(true);
                    leaves.AddRange(mergedTexts);
                    return;
                }

                case SvgElement leaf:
                {
                    leaf.MarkImported(true);
                    leaves.Add(leaf);
                    return;
                }
            }
        }

        /// <summary>
        /// Regroups a text element's spans into blocks, each returned as one SvgText. Missing span
        /// positions are filled first, then spans are walked in order and each one either continues
        /// the current line, starts a new line in the same block, or closes the block and starts
        /// another. An element without spans is returned unchanged as the only item.
        /// </summary>
        public static List<SvgText> MergeTextSpans(object document, object text)
        {
            var textElement = (SvgText)text;
            if (!textElement.Spans.Any())
                return new List<SvgText> { textElement };

            var location = ((SvgElement)text).BoundingBox.Location;
            // The running offset starts at the element's bounding box location, converted through
            // SvgDocument.ToPoint.
            var offset = SvgDocument.ToPoint(location.X, ((SvgElement)text).BoundingBox.Location.Y);

            var firstSubT = textElement.Spans.FirstOrDefault();
            // The first span falls back to the bounding box position for any coordinate it lacks.
            if (firstSubT != null)
            {
                if (MathUtil.IsNaN(firstSubT.X))
                    firstSubT.X = offset.X;
                if (MathUtil.IsNaN(firstSubT.Y))
                    firstSubT.Y = offset.Y;
            }

            // Later spans inherit the last known coordinate: an explicit value updates the running
            // offset, a missing one copies it. X values 10, NaN, 40 become 10, 10, 40.
            foreach (var subTLoc in textElement.Spans.Skip(1))
            {
                if (!MathUtil.IsNaN(subTLoc.X))
                    offset.X = subTLoc.X;
                else
                    subTLoc.X = offset.X;
                if (!MathUtil.IsNaN(subTLoc.Y))
                    offset.Y = subTLoc.Y;
                else
                    subTLoc.Y = offset.Y;
            }

            var firstSubText = textElement.Spans.First();
            var currentLine = new TextLine();
            var flushedSubtextGroup = new List<TextLine> { currentLine };

            // A paragraph shape serves only as a measuring tool: each span is fitted into it and
            // its Width read back. It is never inserted.
            var textRectObject = new VectorShape((DocumentBase)document, Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
            textRectObject.FitTextSpanToSize(firstSubText.ToTextSpan(1));

            // Holds the measured width and the font size; only the width is read afterwards.
            var currentFont = new SizeD(textRectObject.Width, firstSubText.Font.GetSize());
            var finalSubtexts = new List<SvgText>();

            // Span bounds are horizontal only; their left edge depends on the span's alignment.
            var finalPosition = TextLine.GetSpanBounds(firstSubText, currentFont.Width);
            currentLine.Add(firstSubText, finalPosition);

            // The element's line spacing, or NaN when unknown; in that case it is learned from the
            // first vertical step inside a block.
            var startingBaseline = textElement.LineSpacing;

            // From here on firstSubText holds the span before the current one, updated at the end
            // of each pass.
            foreach (var span in textElement.Spans.Skip(1))
            {
                var textEncounted = false;

                textRectObject.FitTextSpanToSize(span.ToTextSpan(1));
                currentFont = new SizeD(textRectObject.Width, span.Font.GetSize());

                finalPosition = TextLine.GetSpanBounds(span, currentFont.Width);

                // Only spans whose font line height matches the previous span can join its block;
                // otherwise the block is closed.
                if (MathUtil.AreClose(firstSubText.Font.GetLineHeight(), span.Font.GetLineHeight(), 1e-5))
                {
                    double deltaY;
                    // With spacing unknown, a zero vertical step counts as the same line and any
                    // other step is taken as the spacing and counted as one line. With spacing
                    // known, deltaY is the step in lines: spacing 20, previous Y 100 and span Y
                    // 121 give 1.05.
                    if (MathUtil.IsNaN(startingBaseline))
                    {
                        if (MathUtil.IsZero(span.Y - firstSubText.Y, 1e-5))
                        {
                            deltaY = 0;
                        }
                        else
                        {
                            deltaY = 1;
                            startingBaseline = span.Y - firstSubText.Y;
                        }
                    }
                    else
                        deltaY = (span.Y - firstSubText.Y) / startingBaseline;

                    // A step between 1 and 1.1 lines starts a new line in the same block; a step
                    // of 1.5 fits neither test, so the block is closed.
                    if (deltaY >= 1 && deltaY <= 1.1)
                    {
                        // Add a new line of text if one is not already present
                        var textLength = firstSubText.Text.Length;
                        var newLine = Environment.NewLine;
                        var newLineLength = Environment.NewLine.Length;
                        // The length test keeps Substring from failing on text shorter than the
                        // newline; the newline is only appended if the text does not already end
                        // with one.
                        if (textLength < newLineLength || !firstSubText.Text.Substring(textLength - newLineLength, newLineLength).Equals(newLine))
                            firstSubText.Text = firstSubText.Text + Environment.NewLine;

                        currentLine = new TextLine();
                        flushedSubtextGroup.Add(currentLine);

                        textEncounted = true;
                    }

                    // A span on the same baseline, within 0.1 lines, joins the current line when
                    // it starts no more than half a font size left of where the line ends: line
                    // end 80, span left 75, size 12 gives 80 <= 81 and joins; span left 60 does
                    // not.
                    if (deltaY >= 0 && deltaY <= 0.1 && currentLine.LastBounds.Right <= finalPosition.Left + span.Font.GetSize() * 0.5)
                    {
                        textEncounted = true;
                    }
                }

                // A span that continues nothing flushes the current block and opens a new one. The
                // spacing is reset to the element's value so the new block learns its own.
                if (!textEncounted)
                {
                    AddMergedText(flushedSubtextGroup, finalSubtexts, startingBaseline);

                    currentLine = new TextLine();
                    flushedSubtextGroup = new List<TextLine> { currentLine };

                    startingBaseline = textElement.LineSpacing;
                }

                // Each span ends up in exactly one line, so every line handed to AddMergedText
                // holds at least one span.
                currentLine.Add(span, finalPosition);
                firstSubText = span;
            }

            // The last open block is flushed, then every result takes the original element's
            // inherited style.
            AddMergedText(flushedSubtextGroup, finalSubtexts, startingBaseline);
            foreach (var polyline in finalSubtexts)
                polyline.SetInheritedStyle(((SvgElement)text).GetInheritedStyle());

            return finalSubtexts;
        }

        /// <summary>
        /// Builds one SvgText from a block and picks its alignment by testing which of the lines'
        /// left edges, right edges or midpoints vary least. Variance is the mean square minus the
        /// square of the mean. Left wins ties, right must be strictly smaller, and centre must beat
        /// the best so far. With lefts 10 and 30 and rights 100 and 100, left variance is 500 - 400
        /// = 100, right variance 0 and midpoint variance 25, so the text is right-aligned at 100.
        /// </summary>
        private static void AddMergedText(List<TextLine> lines, List<SvgText> result, double lineSpacing)
        {
            var lx = new List<double>();
            var ly = new List<double>();
            var right = new List<double>();
            var spans = new List<SvgTextSpan>();
            foreach (var subT in lines)
            {
                spans.AddRange(subT.Spans);
                lx.Add(subT.Left);
                var subR = subT.LastBounds.Right;
                right.Add(subR);
                // ly holds each line's midpoint between its left edge and the right edge of its
                // last span.
                ly.Add((subT.Left + subR) * 0.5);
            }

            var firstSpan = spans.First();

            var line = MeanAndMeanSquare(lx, out var variance);
            variance -= line * line;
            var location = AxStringAlignment.Near;

            var line2 = MeanAndMeanSquare(right, out var variance2);
            variance2 -= line2 * line2;
            if (variance2 < variance)
            {
                line = line2;
                variance = variance2;
                location = AxStringAlignment.Far;
            }

            var line3 = MeanAndMeanSquare(ly, out var variance3);
            variance3 -= line3 * line3;
            if (variance3 < variance)
            {
                line = line3;
                location = AxStringAlignment.Center;
            }

            // Without a learned or given line spacing, the first span's font size is used.
            if (MathUtil.IsNaN(lineSpacing))
            {
                lineSpacing = firstSpan.Font.GetSize();
            }

            // The block is anchored at the chosen x and the first span's Y and carries all the
            // block's spans.
            result.Add(new SvgText(new RectD(line, firstSpan.Y, 1, 1), firstSpan.Font, location, double.NaN, null, null, null, FillRuleSvg.Unspecified)
            {
                Spans = spans,
                LineSpacing = lineSpacing
            });
        }

        /// <summary>
        /// Returns the mean and, through meanSquare, the mean of the squares. AddMergedText never
        /// passes an empty list, since each block starts with one line.
        /// </summary>
        private static double MeanAndMeanSquare(List<double> values, out double meanSquare)
        {
            var sum = values.Sum();
            var sumOfSquares = values.Select(position => position * position).Sum();
            var count = values.Count;
            meanSquare = sumOfSquares / count;
            return sum / count;
        }

        /// <summary>
        /// Delegates to SvgGroup.Flatten with true, shared by both tree walks.
        /// </summary>
        private static IEnumerable<SvgElement> Flatten(IEnumerable<SvgElement> elements)
        {
            return SvgGroup.Flatten(elements, true);
        }

        #region Import Bitmaps

        /// <summary>
        /// Imports an image from a path, or from a file dialog when the path is null or empty; a
        /// cancelled dialog returns null. Vector files, when allowed, are copied to memory,
        /// validated and wrapped raw in BitmapData without rasterizing; a missing vector file gives
        /// null. Other files go through ReadBitmap and PrepareBitmap. Any exception returns null,
        /// with an error dialog unless quiet is set.
        /// </summary>
        public static BitmapData? ImportBitmap(object path, bool allowVector, bool quiet = false, int optimizeMode = 0, bool usePngMask = true)
        {
            if (ObjectUtil.IsNullOrEmpty(path)) path = ChooseImageFile(allowVector);
            if (ObjectUtil.IsNullOrEmpty(path)) return null;
            try
            {
                var extension = FileMethods.Extension(path);
                if (FileMethods.IsVectorFormat(extension) && allowVector)
                {
                    if (File.Exists((string)path))
                    {
                        using (var fileStream = File.OpenRead((string)path))
                        {
                            var memoryStream = CopyToMemoryStream(fileStream);
                            // An exception raised by validation lands in the catch below.
                            SvgValidator.Validate(memoryStream, out XmlReader _);

                            fileStream.Close();
                            fileStream.Dispose();
                            // The in-memory copy is handed to BitmapData, so it stays usable after
                            // the file stream is closed.
                            return new BitmapData(memoryStream, extension, null, usePngMask);
                        }
                    }
                    return null;
                }
                return PrepareBitmap(ReadBitmap(path, out extension), extension, optimizeMode, usePngMask);
            }
            catch (Exception)
            {
                if (!quiet)
                    PlatformServices.Current.ShowError(Localizer.Format("Import of picture {0} failed.", new object[] { path }), Localizer.Translate("You must install Microsoft .NET Framework 4.7.2 to import bitmaps from this format."));
            }
            return null;
        }

        /// <summary>
        /// True for 48 or 64 bits per pixel; PrepareBitmap redraws such images onto a standard
        /// bitmap.
        /// </summary>
        private static bool IsHighBitDepth(object image)
        {
            var bitsPerPixel = ((RasterImage)image).BitsPerPixel();
            return bitsPerPixel == 48L || bitsPerPixel == 64L;
        }

        /// <summary>
        /// Draws the source onto a fresh bitmap of the same size, producing an image in the
        /// platform's standard pixel format.
        /// </summary>
        private static RasterImage CopyToStandardBitmap(object image)
        {
            var source = (RasterImage)image;
            var copy = PlatformServices.Current.Graphics().CreateBitmap(source.Size, LineHeightOptions.Browser, out var graphics, false, true);
            using (graphics)
                graphics.DrawImage(source, PointD.Zero);
            return copy;
        }

        /// <summary>
        /// Mirrors the image by scaling one axis by -1 and translating by the image's width or
        /// height, so the mirrored drawing lands back inside the new bitmap's bounds.
        /// </summary>
        private static RasterImage Flip(object image, bool flipHorizontal)
        {
            var source = (RasterImage)image;
            var flipped = PlatformServices.Current.Graphics().CreateBitmap(source.Size, LineHeightOptions.Browser, out var graphics, false, true);
            graphics.ScaleTransform(flipHorizontal ? -1 : 1, flipHorizontal ? 1 : -1);
            if (flipHorizontal)
                graphics.TranslateTransform(-source.Width, 0);
            else
                graphics.TranslateTransform(0, -source.Height);
            graphics.DrawImage(source, PointD.Zero);
            graphics.Dispose();
            return flipped;
        }

        /// <summary>
        /// Flips the image of each selected ImageBox, re-encodes it with the image's original
        /// extension and collects one SetImage command per box. All are executed as one macro.
        /// Without an argument the flip is vertical.
        /// </summary>
        public static void FlipImages(object editor, bool flipHorizontal = false)
        {
            var imageBoxes = ((IDiagramEditor)editor).Selection.OfType<ImageBox>().ToList();
            var commands = new List<PropertyChangeCommand>();
            foreach (var box in imageBoxes)
            {
                var image = box.Image;
                using (var flipped = Flip(image.ToBitmap(), flipHorizontal))
                {
                    var imageData = BitmapFactory.Create(flipped, box.Image.GetExtension(), -1, true);
                    commands.Add(SetImage(box, imageData));
                }
            }
            ((IDiagramEditor)editor).ExecuteCommand(new MacroCommand(commands), true);
        }

        public static BitmapData? ImportBitmapFromDialog(bool allowVector = false)
        {
            // A null path makes ImportBitmap open the file dialog.
            return ImportBitmap(null, allowVector, false, 0, true);
        }

        /// <summary>
        /// Normalizes an image for storage. Images with no known format or a memory-bitmap format
        /// are converted to RGB; the original is disposed, so callers must not reuse it. Unless
        /// optimizeMode is -1, CheckImageSize may produce a downsized copy. Images of 48 or 64 bits
        /// per pixel are redrawn onto a standard bitmap and encoded with the original resolution
        /// and extension. Otherwise the optimized copy is returned if valid, else the image is
        /// encoded as is.
        /// </summary>
        public static BitmapData PrepareBitmap(object image, string extension = "", int optimizeMode = 0, bool usePngMask = true)
        {
            var resolution = ((RasterImage)image).GetResolution();
            var format = ((RasterImage)image).GetFormat();

            if (format == default(AxImageFormat) || format == AxImageFormat.MemoryBmp)
            {
                var converted = BitmapFactory.ConvertToRgb(image);
                ((IDisposable)image).Dispose();
                image = converted;
                extension = EncodedStrings.Get(2594);
            }

            var optimized = BitmapData.Empty;
            if (optimizeMode != -1)
            {
                // Mode 0 lets CheckImageSize ask the user and mode 1 optimizes without asking; an
                // invalid result means no optimized copy.
                optimized = CheckImageSize(BitmapFactory.Create(image, "", -1, true), optimizeMode);
                if (optimized.IsValid())
                    image = optimized.ToBitmap();
            }

            if (IsHighBitDepth(image))
            {
                using (var standardBitmap = CopyToStandardBitmap(image))
                    return BitmapFactory.Create(standardBitmap, extension, resolution, usePngMask);
            }

            if (!optimized.IsValid())
                return BitmapFactory.Create(image, "", -1, true);
            return optimized;
        }

        /// <summary>
        /// Asks for an image, vectors allowed, and does nothing if none is chosen. The image is
        /// applied either to the selected VectorShapes or to the selected ImageBoxes, depending on
        /// the flag, as one command.
        /// </summary>
        public static void ReplaceImages(object editor, bool replaceInVectors)
        {
            var image = ImportBitmap(null, true, false, 0, true);
            if (!image.HasValue) return;

            var diagramEditor = (IDiagramEditor)editor;
            if (replaceInVectors)
                diagramEditor.ExecuteCommand(CreateImageChangeCommand(diagramEditor.Selection.OfType<VectorShape>(), image.Value, editor), true);
            else
                diagramEditor.ExecuteCommand(CreateImageChangeCommand(diagramEditor.Selection.OfType<ImageBox>(), image.Value, editor), true);
        }

        /// <summary>
        /// Copies the objects to a list so it can be enumerated for Any, First and Select. When the
        /// image carries a warning, a balloon appears near the first object, offset by
        /// DefaultOffset. An empty list gives a macro with no commands.
        /// </summary>
        public static IDiagramEditingCommand CreateImageChangeCommand<T>(IEnumerable<T> objects, BitmapData image, object editor) where T : DiagramObject
        {
            objects = objects.ToList();
            if (objects.Any())
            {
                var messages = image.GetWarning();
                if (messages != null) Notifier.Current.ShowBalloon(messages.Item1, messages.Item2, ((IEditorView)editor).ToClient(objects.First().Location + PointD.DefaultOffset), true);
            }
            return new MacroCommand(objects.Select(obj => SetImage(obj, image)));
        }

        public static PropertyChangeCommand SetImage<T>(T diagramObject, BitmapData image) where T : DiagramObject
        {
            // The change command is constructed before the new image is assigned to the object.
            var bitmapChangeCommand = new PropertyChangeCommand(new List<T> { diagramObject }, false, null);
            // Blank images are stored as BitmapData.Blank rather than as the passed instance.
            diagramObject.SetProperty(PName.IMAGE, image.IsBlank() ? BitmapData.Blank : image, true, true);
            return bitmapChangeCommand;
        }

        /// <summary>
        /// Shows an open-file dialog for images and returns the chosen path, or null on cancel; on
        /// OK the chosen directory is remembered for next time. Filters are label and pattern
        /// pairs, with only the labels translated.
        /// </summary>
        public static string ChooseImageFile(bool allowVector = false)
        {
            string fileName = null;

            var openFileDialog = new OpenFileDialogInfo();
            openFileDialog.SetInitialDirectory(RecentFolders.GetImageFolder());

            var allImages = allowVector ? EncodedStrings.Get(198230) : EncodedStrings.Get(198142);
            var extensions = new List<string>
            {
                Localizer.Translate(EncodedStrings.Get(198330)),
                allImages,
                Localizer.Translate(EncodedStrings.Get(198364)),
                EncodedStrings.Get(198392),
                Localizer.Translate(EncodedStrings.Get(198432)),
                EncodedStrings.Get(18626),
                Localizer.Translate(EncodedStrings.Get(18688)),
                EncodedStrings.Get(18704),
                Localizer.Translate(EncodedStrings.Get(198484)),
                EncodedStrings.Get(198494),
                Localizer.Translate(EncodedStrings.Get(198508)),
                EncodedStrings.Get(198518),
                Localizer.Translate(EncodedStrings.Get(198532)),
                EncodedStrings.Get(2584)
            };
            // The extra vector entry pair is inserted six entries before the end; with 14 entries
            // it lands at index 8, before the last three pairs.
            if (allowVector)
                extensions.InsertRange(extensions.Count - 6, new List<string>
                {
                    Localizer.Translate(EncodedStrings.Get(198554)),
                    EncodedStrings.Get(198606)
                });
            openFileDialog.SetFilters(extensions.ToArray());

            if (PlatformServices.Current.System().ShowDialog(openFileDialog) == AxDialogResult.OK)
            {
                RecentFolders.SetImageFolder(openFileDialog.GetDirectory());
                fileName = openFileDialog.FileName;
            }
            return fileName;
        }

        /// <summary>
        /// Reads a bitmap and sets its Name to the path.
        /// </summary>
        public static RasterImage LoadBitmap(object imagePath)
        {
            var bitmap = ReadBitmap(imagePath, out _);
            bitmap.Name = (string)imagePath;
            return bitmap;
        }

        /// <summary>
        /// Returns the decoded bitmap and the file's extension, or null and an empty extension when
        /// the file does not exist. The whole file is copied into memory and the file stream closed
        /// before decoding, so the decoder works from memory rather than from the open file.
        /// </summary>
        private static RasterImage ReadBitmap(object path, out string extension)
        {
            RasterImage bitmap = null;
            extension = "";
            if (File.Exists((string)path))
            {
                Stream memoryStream;
                using (var fileStream = File.OpenRead((string)path))
                {
                    memoryStream = CopyToMemoryStream(fileStream);
                    fileStream.Close();
                    fileStream.Dispose();
                }
                extension = FileMethods.Extension(path);
                bitmap = PlatformServices.Current.Graphics().LoadBitmap(memoryStream, false, true);
            }
            return bitmap;
        }

        /// <summary>
        /// Copies the stream in 4000-byte chunks until Read returns 0, then rewinds to position 0
        /// so the next reader starts at the beginning. The source stream is not closed here.
        /// </summary>
        private static Stream CopyToMemoryStream(object source)
        {
            var memoryStream = PlatformServices.Current.System().CreateMemoryStream();
            var buffer = new byte[4000];
            int byteCount;
            while ((byteCount = ((Stream)source).Read(buffer, 0, buffer.Length)) > 0)
            {
                memoryStream.Write(buffer, 0, byteCount);
            }
            memoryStream.Seek(0L, SeekOrigin.Begin);
            return memoryStream;
        }

        /// <summary>
        /// For each selected object, copies its IMAGE and IX_STYLES properties into a scratch style
        /// and tries to optimize the image of each of five interaction states. The
        /// non-short-circuit | makes all five calls run even after one succeeds. Objects with any
        /// change are added to the command and get the scratch properties written back. The command
        /// runs once after the loop.
        /// </summary>
        public static void OptimizeImageFromCommand(object editor)
        {
            var imageName = "";
            var command = new PropertyChangeCommand(null, false, null);
            foreach (var diagramObj in ((IDiagramEditor)editor).Selection)
            {
                var ixStyle = new IxStyle(null, "", false);
                ixStyle.SetProperties(diagramObj.GetStyle().SelectProperties(new[] { PName.IMAGE, PName.IX_STYLES }), true, true);
                if (OptimizeStyleImage(ixStyle, ObjectPersistanceContext.IxStyleState.Normal, ref imageName) |
                    OptimizeStyleImage(ixStyle, ObjectPersistanceContext.IxStyleState.MouseOver, ref imageName) |
                    OptimizeStyleImage(ixStyle, ObjectPersistanceContext.IxStyleState.MouseDown, ref imageName) |
                    OptimizeStyleImage(ixStyle, ObjectPersistanceContext.IxStyleState.Selected, ref imageName) |
                    OptimizeStyleImage(ixStyle, ObjectPersistanceContext.IxStyleState.Disabled, ref imageName))
                {
                    command.Add(diagramObj);
                    diagramObj.SetStyle(ixStyle.Props.ToList(), false);
                }
            }
            ((IDiagramEditor)editor).ExecuteCommand(command, true);
            Log(imageName);
        }

        private static BitmapData CheckImageSize(BitmapData image, int optimizeMode = 0)
        {
            // An image is oversized above 500000 bytes, 2000 wide or 4000 high; a 2500 by 1000
            // image qualifies by width alone.
            if (image.Length > 500000L || image.Width > 2000.0 || image.Height > 4000.0)
            {
                // Mode 0 asks the user: yes becomes 1, no becomes -1.
                if (optimizeMode == 0)
                    optimizeMode = PlatformServices.Current.Confirm(Localizer.Translate("Some bitmaps exceed the recommended maximum height or width and have been automatically resized to decrease prototype size.\r\n\r\nLearn more at https://help.example/optimization_tips."), null) ? 1 : -1;

                if (optimizeMode == 1)
                {
                    var bitmap = OptimizeImage(image, Localizer.Translate("Import"), out var message);
                    Log(message);
                    return bitmap;
                }
            }
            // Empty tells PrepareBitmap that no optimized copy exists; it is returned for small
            // images and for any mode other than 1.
            return BitmapData.Empty;
        }

        /// <summary>
        /// Collects oversized images on a page, taking each VectorShape's back image or each
        /// ImageBox's image and skipping empty ones. The first oversized image triggers a
        /// confirmation: declining returns an empty dictionary, and accepting collects every later
        /// oversized image without asking again.
        /// </summary>
        public static Dictionary<DiagramObject, BitmapData> FindOversizedImages(object page)
        {
            var selection = new Dictionary<DiagramObject, BitmapData>();
            foreach (var diagramObject in ((Page)page).DiagramObjects)
            {
                var image = BitmapData.Empty;
                if (diagramObject is VectorShape vectorShape)
                    image = vectorShape.GetStyle().BackImage;
                else if (diagramObject is ImageBox imageBox)
                    image = imageBox.Image;

                if (image.IsEmpty()) continue;

                if (image.Length > 500000L || image.Width > 2000.0 || image.Height > 4000.0)
                {
                    if (selection.Count == 0 && !PlatformServices.Current.Confirm(Localizer.Translate("Some bitmaps exceed the recommended maximum height or width and have been automatically resized to decrease prototype size.\r\n\r\nLearn more at https://help.example/optimization_tips."), null)) return selection;

                    selection.Add(diagramObject, image);
                }
            }
            return selection;
        }

        /// <summary>
        /// Applies the same size thresholds and one-time confirmation to an existing map, keeping
        /// only the oversized entries.
        /// </summary>
        public static Dictionary<DiagramObject, BitmapData> FilterOversizedImages(Dictionary<DiagramObject, BitmapData> images)
        {
            var selection = new Dictionary<DiagramObject, BitmapData>();
            foreach (var valuePair in images)
            {
                var image = valuePair.Value;
                if (image.Length > 500000L || image.Width > 2000.0 || image.Height > 4000.0)
                {
                    if (selection.Count == 0 && !PlatformServices.Current.Confirm(Localizer.Translate("Some bitmaps exceed the recommended maximum height or width and have been automatically resized to decrease prototype size.\r\n\r\nLearn more at https://help.example/optimization_tips."), null))
                        return selection;
                    selection.Add(valuePair.Key, image);
                }
            }
            return selection;
        }

        private static void Log(object message)
        {
        }

        /// <summary>
        /// Asks the platform to optimize the image and builds a message reporting the byte size
        /// before and after, or that nothing was re-encoded. The result is returned either way, so
        /// callers must check its validity.
        /// </summary>
        public static BitmapData OptimizeImage(BitmapData image, object imageName, out string message)
        {
            var newImage = PlatformServices.Current.System().OptimizeImage(image);
            if (newImage.IsValid())
                message = Localizer.Format("{0} was re-encoded. It's size dropped from {1} to {2}", new object[] { imageName, image.Length, newImage.Length });
            else
                message = Localizer.Format("{0} was not re-encoded.", new object[] { imageName });
            return newImage;
        }

        #endregion

        /// <summary>
        /// Exports the selection as an SVG string and places it on the clipboard under the encoded
        /// format name. An empty export still sets a ClipboardData without an SVG entry. Any
        /// exception shows an error dialog instead.
        /// </summary>
        public static void CopySvgToClipboard(IEnumerable<DiagramObject> selection, object options, bool exportFlag)
        {
            try
            {
                var svg = ImageBox.SvgExportString(selection, (ExportOptions)options, exportFlag, ObjectPersistanceContext.IxStyleState.Normal, out RectD _);
                var clipboardData = new ClipboardData(false);
                if (!string.IsNullOrEmpty(svg))
                    clipboardData.SetData(EncodedStrings.Get(80194), svg);
                PlatformServices.Current.System().Clipboard().SetData(clipboardData);
            }
            catch
            {
                PlatformServices.Current.ShowError(Localizer.Translate("Unable to export SVG to file."), null);
            }
        }

        #region Borders and Lines

        /// <summary>
        /// Applies the same crop to the image of all five interaction states.
        /// </summary>
        public static void CropImageStates(object shape, RectD bounds, RectD crop)
        {
            CropImageState(shape, bounds, crop, ObjectPersistanceContext.IxStyleState.Normal);
            CropImageState(shape, bounds, crop, ObjectPersistanceContext.IxStyleState.MouseOver);
            CropImageState(shape, bounds, crop, ObjectPersistanceContext.IxStyleState.MouseDown);
            CropImageState(shape, bounds, crop, ObjectPersistanceContext.IxStyleState.Selected);
            CropImageState(shape, bounds, crop, ObjectPersistanceContext.IxStyleState.Disabled);
        }

        /// <summary>
        /// Crops one state's image, skipped when V0Ml is false for that state. The crop is
        /// intersected with bounds, then mapped proportionally onto pixels, with width and height
        /// at least 1. Bounds 0,0,200,100 on a 400 by 200 image with crop 50,25,100,50 give pixel
        /// rect 100,50,200,100. A null crop result stores an empty image.
        /// </summary>
        public static void CropImageState(object shape, RectD bounds, RectD crop, ObjectPersistanceContext.IxStyleState state)
        {
            if (!((DiagramObject)shape).V0Ml(state, null)) return;
            var styleForState = ((DiagramObject)shape).GetStyleForState(state, true);
            var oldImage = styleForState.ImageProperty().Value;
            var size = oldImage.ToBitmap().Size;
            crop = crop.Intersection(bounds);
            var x = MathUtil.RoundDigits((crop.X - bounds.X) / bounds.Width * size.Width, 0);
            var y = MathUtil.RoundDigits((crop.Y - bounds.Y) / bounds.Height * size.Height, 0);
            var width = MathUtil.AtLeast(MathUtil.RoundDigits(crop.Width / bounds.Width * size.Width, 0), 1);
            var height = MathUtil.AtLeast(MathUtil.RoundDigits(crop.Height / bounds.Height * size.Height, 0), 1);
            using (var cropped = PlatformServices.Current.Graphics().Crop(oldImage, new RectD(x, y, width, height)))
                styleForState.ImageProperty().Value = cropped == null ? BitmapData.Empty : BitmapFactory.FromImage(cropped, oldImage.GetFormat());
        }
        #endregion

        /// <summary>
        /// Crops one edge of every state's image; each state is handled independently, so the order
        /// does not matter.
        /// </summary>
        public static void CropImageEdge(object shape, RectD bounds, double offset, CropDirection direction)
        {
            CropImageEdgeState(shape, bounds, offset, direction, ObjectPersistanceContext.IxStyleState.Selected);
            CropImageEdgeState(shape, bounds, offset, direction, ObjectPersistanceContext.IxStyleState.Disabled);
            CropImageEdgeState(shape, bounds, offset, direction, ObjectPersistanceContext.IxStyleState.MouseDown);
            CropImageEdgeState(shape, bounds, offset, direction, ObjectPersistanceContext.IxStyleState.MouseOver);
            CropImageEdgeState(shape, bounds, offset, direction, ObjectPersistanceContext.IxStyleState.Normal);
        }

        /// <summary>
        /// Uses the state's own image when set, otherwise the shape's base image. Any direction
        /// other than Left, Top or Right is treated as Bottom. The cropped bitmap is disposed after
        /// being encoded with the source image's format.
        /// </summary>
        public static void CropImageEdgeState(object shape, RectD bounds, double offset, CropDirection direction, ObjectPersistanceContext.IxStyleState state)
        {
            if (!((DiagramObject)shape).V0Ml(state, null))
                return;
            var styleForState = ((DiagramObject)shape).GetStyleForState(state, true);
            var image = PropertyValues.IsSet(styleForState.ImageProperty()) ? styleForState.Image : ((TextRectObject)shape).Image;
            RasterImage cropped;
            switch (direction)
            {
                case CropDirection.Left:
                    cropped = CropLeft(image, bounds, offset);
                    break;
                case CropDirection.Top:
                    cropped = CropTop(image, bounds, offset);
                    break;
                case CropDirection.Right:
                    cropped = CropRight(image, bounds, offset);
                    break;
                default:
                    cropped = CropBottom(image, bounds, offset);
                    break;
            }
            styleForState.Image = BitmapFactory.FromImage(cropped, image.GetFormat());
            cropped.Dispose();
        }

        /// <summary>
        /// Keeps a strip anchored at the right edge, (1 - offset/bounds.Width) of the pixel width
        /// and at least 1: bounds width 200, offset 50 and a 400-pixel image keep 300 pixels
        /// starting at x 100.
        /// </summary>
        private static RasterImage CropRight(BitmapData image, RectD bounds, double offset)
        {
            var size = image.ToBitmap().Size;
            var width = Math.Max(1, MathUtil.Round((1.0 - offset / bounds.Width) * size.Width, 0, MidpointRounding.AwayFromZero));
            var layer2Rect = new RectD(size.Width - width, 0, width, size.Height);
            return PlatformServices.Current.Graphics().Crop(image, layer2Rect);
        }
        /// <summary>
        /// Keeps a strip from the left edge, offset/bounds.Width of the pixel width, rounded away
        /// from zero: offset 50 of 200 on a 400-pixel image keeps 100 pixels. A zero result becomes
        /// 1.
        /// </summary>
        public static RasterImage CropLeft(BitmapData image, RectD bounds, double offset)
        {
            var size = image.ToBitmap().Size;
            var num = MathUtil.Round(offset / bounds.Width * size.Width, 0, MidpointRounding.AwayFromZero);
            if (num == 0.0)
                num = 1.0;
            var layer2Rect = new RectD(0, 0, num, size.Height);
            return PlatformServices.Current.Graphics().Crop(image, layer2Rect);
        }
        /// <summary>
        /// Keeps a strip from the top edge, offset/bounds.Height of the pixel height, at least 1.
        /// </summary>
        public static RasterImage CropTop(BitmapData image, RectD bounds, double offset)
        {
            var size = image.ToBitmap().Size;
            var height = MathUtil.Round(offset / bounds.Height * size.Height, 0, MidpointRounding.AwayFromZero);
            if (height == 0.0)
                height = 1.0;
            var layer2Rect = new RectD(0, 0, size.Width, height);
            return PlatformServices.Current.Graphics().Crop(image, layer2Rect);
        }
        /// <summary>
        /// Keeps a strip anchored at the bottom edge, (1 - offset/bounds.Height) of the pixel
        /// height, at least 1.
        /// </summary>
        public static RasterImage CropBottom(BitmapData image, RectD bounds, double offset)
        {
            var size = image.ToBitmap().Size;
            var height = MathUtil.Round((1.0 - offset / bounds.Height) * size.Height, 0, MidpointRounding.AwayFromZero);
            if (height == 0.0)
                height = 1.0;
            var layer2Rect = new RectD(0, size.Height - height, size.Width, height);
            return PlatformServices.Current.Graphics().Crop(image, layer2Rect);
        }

        /// <summary>
        /// One line of a text block during merging: its spans in order, the left edge of its first
        /// span and the bounds of its last span. MergeTextSpans reads the last bounds to decide
        /// whether a span continues the line, and AddMergedText reads both edges to choose an
        /// alignment.
        /// </summary>
        private class TextLine
        {
            internal readonly List<SvgTextSpan> Spans = new List<SvgTextSpan>();
            internal RectD LastBounds;
            internal double Left;

            internal void Add(SvgTextSpan span, RectD bounds)
            {
                LastBounds = bounds;
                if (!Spans.Any())
                    Left = bounds.Left;
                Spans.Add(span);
            }

            /// <summary>
            /// Computes a span's horizontal extent from its anchor X and measured width: centred
            /// spans subtract half the width, far-aligned ones the whole width, others start at X.
            /// With X 100 and width 40 the left edge is 80, 60 or 100. Top and height are 0 because
            /// only the horizontal extent is used.
            /// </summary>
            internal static RectD GetSpanBounds(object span, double width)
            {
                var textSpan = (SvgTextSpan)span;
                var alignment = textSpan.Alignment;
                double left;
                if (alignment == AxStringAlignment.Center)
                    left = textSpan.X - width * 0.5;
                else if (alignment == AxStringAlignment.Far)
                    left = textSpan.X - width;
                else
                    left = textSpan.X;
                return new RectD(left, 0, width, 0);
            }
        }
    }
}
