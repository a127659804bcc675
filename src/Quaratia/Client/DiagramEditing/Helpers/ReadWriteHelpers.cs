/*
 * Converts imported vector data into editable diagram objects, and loads, optimizes, flips and
 * crops images for the diagram editor. On the vector side, image data is parsed with
 * QuaratiaXmlHandler, and the resulting tree is handled in one of two ways: Layers and
 * CreatePathListLayer walk it into nested layers, or CollectGraphics and GroupByStyle gather it
 * flat and merge consecutive same-style graphics. In both cases CreateObject, SetPaths and
 * PlaceObject build each object, and SplitText with AddLine first turn every text into blocks of
 * lines. Edits are appended to a command list owned by the caller, and ConvertToSvg submits its
 * list as one CompositeEdit. On the image side, files are read into memory, checked against limits
 * of 500000 bytes, 2000 wide or 4000 high, and applied through per-object commands or per-state
 * style images.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Client.DiagramEditing.ObjectEditors;

namespace Quaratia.Client.DiagramEditing.Helpers
{
    public abstract partial class ReadWriteHelpers
    {

        #region Svg

        /// <summary>
        /// Replaces each selected ImageBox whose Image passes qOXN() with objects built from its
        /// vector data. For each box, the data is parsed at the box's size, a delete action for the
        /// box is queued, and AddLayeredObjects then queues the new objects and layers. The
        /// commands gathered for all boxes are submitted together as a single CompositeEdit.
        /// </summary>
        internal static void ConvertToSvg(object editor, IEnumerable<eI6b.FI6j> selection)
        {
            var imageBoxes = selection.OfType<ImageBox>().Where(x => x.Image.qOXN());
            List<R1w1.D1wy> commands = new List<R1w1.D1wy>();
            foreach (var box in imageBoxes)
            {
                var boxRect = box.SizingRect;
                // Rotation matrix about the box's center; GetLocation uses it to map objects
                // created inside a rotated box onto the page.
                global::Geometry.Matrix sizing = global::Quaratia.Geometry.Vector2D.CreateRotation(boxRect.Center, boxRect.DFcU(), boxRect.jFcO());

                try
                {
                    StreamReader reader;
                    try
                    {
                        var stream = box.Image.lOXU();
                        // The position is set to 0 so that parsing starts at the first byte,
                        // whatever the stream's current position.
                        stream.Position = 0;
                        reader = new StreamReader(stream);
                    }
                    catch (Exception ex)
                    {
                        // The wrapping message becomes ex.Message in the outer catch, so the user
                        // sees it after the extraction text; the original error stays as the inner
                        // exception.
                        throw new Exception(AIVB.sIVi.UIVh("Error reading image data"), ex);
                    }

                    var decoder = new Quaratia.Import.QuaratiaXmlHandler(reader, box.Size);
                    // The delete action is queued before the replacement objects, so in the
                    // composite edit the box is removed first.
                    commands.Add(s1G4.ObjectsEditAction.CreateDeleteAction(new List<ImageBox> { box }, Quaratia.DocumentModel.RetainAnn.All));

                    AddLayeredObjects(decoder.Graphic, box, boxRect, sizing, commands);
                }
                catch (Exception ex)
                {
                    // A failure is reported to the user at the box's location, converted through
                    // uOFt; the loop then goes on with the remaining boxes.
                    KUeR.rUeC.RUe4(AIVB.sIVi.UIVh("Vector Conversion Error"), AIVB.sIVi.UIVh("The vector data could not be extracted: " + ex.Message), ((XOFN.YOFg)editor).uOFt(boxRect.Location), true);
                }
            }
            ((Lc1K.Mc1u)editor).ycM1(new v1Gq.CompositeEdit(commands), true);
        }

        /// <summary>
        /// Creates one object for each run of graphics that share a style and adds a single create command for them.
        /// </summary>
        public static void AddFlattenedObjects(object tree, object imageBox, object imageBoxSizing, global::Geometry.Matrix rotationMatrix, List<R1w1.D1wy> commands)
        {
            // FORD() of the image box supplies the value used as the page for splitting texts and
            // creating every object.
            var imageBox2 = (eI6b.FI6j)imageBox;
            var imageBoxSizing2 = (NA5v.GA5f)imageBoxSizing;
            var rotationMatrix3 = rotationMatrix;

            var textBoxes = new List<SvgElements.SvgElement>();
            CollectGraphics(tree, imageBox2.FORD(), ref textBoxes);

            // Each style group becomes one object: CreateObject takes the object type and style
            // from the group's first graphic and merges the paths of all the group's graphics.
            var objects = GroupByStyle(textBoxes)
                .Select(sameStyleGroup => CreateObject(imageBox2.FORD(), sameStyleGroup, imageBoxSizing2, rotationMatrix3))
                .ToList();

            // All objects go into one add action at the box's OI4z() and yI8y(). The layered path
            // instead queues one add action per object.
            commands.Add(s1G4.ObjectsEditAction.CreateAddAction(objects, imageBox2.OI4z(), imageBox2.yI8y(), default(global::Quaratia.Geometry.Vector2D), null));
        }

        /// <summary>
        /// Builds the converted objects with their layer structure. Layers appends creation and
        /// layer edits to commands as it goes. It returns the top-level result, which is a layer or
        /// a single object. It returns null when nothing is left to handle, for example an empty
        /// list or a one-line text.
        /// </summary>
        public static void AddLayeredObjects(object tree, object imageBox, object imageBoxSizing, global::Geometry.Matrix rotationMatrix, List<R1w1.D1wy> commands)
        {
            var result = Layers(tree, imageBox, imageBoxSizing, rotationMatrix, ref commands);

            if (result == null)
                return;

            // Only the top-level result goes through QL6A().AyVw and cL6O(). The final c1vt
            // command is queued after every edit Layers added, so in the composite edit it comes
            // after their creation.
            result.QL6A().AyVw(((eI6b.FI6j)imageBox).QL6A());
            result.cL6O();
            commands.Add(I1vw.K1vE.c1vt(((eI6b.FI6j)imageBox).OI4z(), result, ((eI6b.FI6j)imageBox).eI4e()));
        }

        /// <summary>
        /// Parses a vector file and returns objects for the page, one per run of same-style
        /// graphics as in AddFlattenedObjects, but queues no edits. The file is parsed with an
        /// unset size. group.dAat takes the place of the image box sizing, and the matrix from
        /// BVK6() takes the place of the rotation matrix.
        /// </summary>
        public static List<TextRectObject> ReadTextObjects(object filePath, object page)
        {
            var targetPage = (qyUr.IyUx)page;
            qAa1.nAay group;
            using (var reader = File.OpenText((string)filePath))
            {
                var decoder = new Quaratia.Import.QuaratiaXmlHandler(reader, global::Geometry.Size2D.Unset);
                group = decoder.Graphic;
            }
            var textBoxes = new List<SvgElements.SvgElement>();
            CollectGraphics(group, targetPage, ref textBoxes);

            return GroupByStyle(textBoxes)
                .Select(sameStyleGroup => CreateObject(targetPage, sameStyleGroup, group.dAat, global::Geometry.Matrix.BVK6()))
                .ToList();
        }

        /// <summary>
        /// Turns lists and groups into layers, single graphics into objects and texts into one object per line.
        /// </summary>
        private static eI6b.FI6j Layers(object tree, object imageBox, object imageBoxSizing, global::Geometry.Matrix rotationMatrix, ref List<R1w1.D1wy> edits)
        {
            // A list becomes a layer named after its Id, while a group becomes a layer with an
            // empty name.
            if (tree is aAlF.mAlL list)
                return CreatePathListLayer(imageBox, imageBoxSizing, rotationMatrix, ref edits, list.XAls, list.Id);

            if (tree is qAa1.nAay group)
                return CreatePathListLayer(imageBox, imageBoxSizing, rotationMatrix, ref edits, group.HAaE, "");

            // A node that is neither a list, a group nor an SvgElement yields nothing.
            if (!(tree is SvgElements.SvgElement graphic))
                return null;

            // A non-text graphic becomes one object, which is returned so that an enclosing layer
            // collects it.
            if (!(graphic is sAKn.dAKv text))
                return CreateGraphicObject(imageBox, imageBoxSizing, rotationMatrix, edits, graphic);

            var lines = SplitText(((wORE.RORG)imageBox).FORD(), text);
            var name = GetName(text);
            // A one-line text becomes a single named object directly. Returning null means an
            // enclosing CreatePathListLayer does not add it to its layer, and AddLayeredObjects
            // stops there.
            if (lines.Count == 1)
            {
                CreateGraphicObject(imageBox, imageBoxSizing, rotationMatrix, edits, lines[0]).Name = name;
                return null;
            }

            // Several lines become separate objects that are moved into a new layer carrying the
            // text's name.
            var children = new List<eI6b.FI6j>();
            foreach (var line in lines)
                children.Add(CreateGraphicObject(imageBox, imageBoxSizing, rotationMatrix, edits, line));

            var layer = CreateLayer(imageBox, edits, children);
            layer.Name = name;
            return layer;
        }

        /// <summary>
        /// Prepares the graphic, builds its object through CreateObject and queues an add action
        /// for that one object at the image box's OI4z() and yI8y(). The object is returned so that
        /// callers can name it or put it into a layer.
        /// </summary>
        private static TextRectObject CreateGraphicObject(object imageBox, object imageBoxSizing, global::Geometry.Matrix rotationMatrix, List<R1w1.D1wy> edits, object graphic)
        {
            ((SvgElements.SvgElement)graphic).Prepare(true);
            var result = CreateObject(((wORE.RORG)imageBox).FORD(), new List<SvgElements.SvgElement>() { (SvgElements.SvgElement)graphic }, imageBoxSizing, rotationMatrix);

            edits.Add(s1G4.ObjectsEditAction.CreateAddAction(new List<TextRectObject> { result }, ((eI6b.FI6j)imageBox).OI4z(), ((eI6b.FI6j)imageBox).yI8y(), default(global::Quaratia.Geometry.Vector2D), null));
            return result;
        }

        /// <summary>
        /// Turns a list of children into a layer, collapsing the trivial cases. With no children it
        /// returns null. With one child it converts the first flattened element, and the list's
        /// name is not applied. With several children it flattens them and converts each item, and
        /// every non-null result goes into a new layer.
        /// </summary>
        private static eI6b.FI6j CreatePathListLayer(object imageBox, object imageBoxSizing, global::Geometry.Matrix rotationMatrix, ref List<R1w1.D1wy> edits, List<SvgElements.SvgElement> children, object name)
        {
            if (children.Count == 0)
                return null;
            else if (children.Count == 1)
                return Layers(Flatten(children).First(), imageBox, imageBoxSizing, rotationMatrix, ref edits);

            var listLayers = new List<eI6b.FI6j>();
            var items = Flatten(children).ToList();
            // The name is most important here, so pass it along.
            if (items.Count() == 1)
            {
                var item = items.First();
                // Setting Id lets GetName later name the object after the list, unless the name
                // parses as a Guid.
                item.Id = (string)name;
                var child = Layers(item, imageBox, imageBoxSizing, rotationMatrix, ref edits);
                return child;
            }
            else
            {
                foreach (var child in items)
                {
                    var result = Layers(child, imageBox, imageBoxSizing, rotationMatrix, ref edits);
                    if (result != null)
                        listLayers.Add(result);
                }
            }

            // If every item came back null, for example because all were one-line texts, no layer
            // is made.
            if (!listLayers.Any())
                return null;

            var newLayer = CreateLayer(imageBox, edits, listLayers);
            // Hyphens become spaces, so a list named "top-row" gives a layer named "top row".
            newLayer.Name = ((string)name).Replace('-', ' ');
            return newLayer;
        }

        /// <summary>
        /// Create a layer and move the given objects into it.
        /// </summary>
        private static Quaratia.DocumentModel.Objects.Layer CreateLayer(object imageBox, List<R1w1.D1wy> edits, List<eI6b.FI6j> listLayers)
        {
            // The layer's add action is not put into edits directly. It is handed to the A1nN edit
            // together with the children and the new layer, so one entry in edits carries both.
            // The children's own add actions are already in edits, because Layers creates them
            // before calling here.
            var result = new Quaratia.DocumentModel.Objects.Layer(((wORE.RORG)imageBox).FORD());
            var createLayer = s1G4.ObjectsEditAction.CreateAddAction(new List<Quaratia.DocumentModel.Objects.Layer> { result }, ((eI6b.FI6j)imageBox).OI4z(), ((eI6b.FI6j)imageBox).yI8y(), default(global::Quaratia.Geometry.Vector2D), null);
            edits.Add(new R1nc.A1nN(((eI6b.FI6j)imageBox).OI4z(), listLayers, result, ((eI6b.FI6j)imageBox).yI8y(), createLayer, false, false));

            return result;
        }

        /// <summary>
        /// Create the vector, text or image object for the first graphic of the group.
        /// </summary>
        private static TextRectObject CreateObject(object page, List<SvgElements.SvgElement> graphics, object imageBoxSizing, global::Geometry.Matrix rotationMatrix)
        {
            // Only the first graphic decides the object type and supplies fill, stroke, width,
            // dashes, markers and opacity. The other graphics of the group contribute paths only,
            // through SetPaths.
            var graphic = graphics.First();

            if (graphic is SvgShapes.SvgShape yGraphic)
            {
                var borderFill = yGraphic.Stroke;
                double borderWidth = yGraphic.StrokeWidth;
                var fill = yGraphic.Fill;

                VectorShape shapePath;
                // Texts are shape graphics too, so they are told apart here. A text becomes a
                // Paragraph shape without any of the stroke, fill or shadow settings below.
                if (!(yGraphic is sAKn.dAKv))
                {
                    shapePath = new VectorShape((cOam.GOad)page, Quaratia.Platform.Shape.Vector, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
                    // A NaN stroke width becomes a border width of 0.
                    shapePath.BorderWidth = global::Utilities.Numerics.NumericExtensions.IsNaN(borderWidth) ? 0 : borderWidth;
                    SetPaths(graphics, shapePath);

                    // Paths are set before fill and stroke, so wFct converts them against
                    // shapePath.SizingRect as it stands after SetPaths. A missing fill or stroke
                    // is replaced by a QMc4 built from KABK.fABu.QAY8().
                    shapePath.Fill = fill == null ? new global::QuaratiaRP.QMc4(KABK.fABu.QAY8()) : fill.wFct(shapePath.SizingRect);
                    shapePath.BorderFill = borderFill == null ? new global::QuaratiaRP.QMc4(KABK.fABu.QAY8()) : borderFill.wFct(shapePath.SizingRect);

                    double[] dashes = null;
                    // Dash lengths are divided by the border width: a width of 2 with dashes [4,
                    // 2] gives [2, 1]. With a border width within 0.00001 of zero, or with no dash
                    // array, dashes stays null and no division happens.
                    if (!global::Utilities.Numerics.NumericExtensions.IsZero(shapePath.BorderWidth, 0.00001) && yGraphic.StrokeDashArray != null)
                        dashes = yGraphic.StrokeDashArray.Select(dashLength => dashLength / shapePath.BorderWidth).ToArray();
                    shapePath.LinePattern = AxShape.AxLinePen.vAn1(dashes);

                    // StartMarker and EndMarker fill OuterShadow and InnerShadow. When either is
                    // null, a Shadow built from false and the numbers shown takes its place.
                    shapePath.OuterShadow = yGraphic.StartMarker ?? new Dast.Effects.Shadow(false, 0, 0, 10, 0, null);
                    shapePath.InnerShadow = yGraphic.EndMarker ?? new Dast.Effects.Shadow(false, 0, 0, 10, 0, null);
                    // Line ends and corner and border visibility are fixed values; only opacity
                    // comes from the graphic.
                    shapePath.LineEnds = new LinkStyles.ArrowPair(Quaratia.Platform.ArrowStyle.None, Quaratia.Platform.ArrowStyle.None);
                    shapePath.wI8D().CornerVisibility = Quaratia.Platform.Position.All;
                    shapePath.wI8D().BorderVisibility = Quaratia.Platform.Position.All;
                    shapePath.wI8D().Opacity = yGraphic.Opacity;
                }
                else
                {
                    shapePath = new VectorShape((cOam.GOad)page, Quaratia.Platform.Shape.Paragraph, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
                    SetPaths(graphics, shapePath);
                }

                // Both shape branches share placement and naming through PlaceObject.
                PlaceObject(imageBoxSizing, rotationMatrix, shapePath, graphic);
                return shapePath;
            }
            else if (graphic is UAK7.nAKk image)
            {
                // The image's transformed bounds give its rectangle and rotation, which later
                // steps may change.
                NA5v.GA5f rect = image.TransformedBounds.qAuX();
                var maskGraphics = image.nAKP?.VMqe;

                // With mask graphics present, a temporary vector shape built from them supplies
                // the sizing rect that FitImage fits the image and rect to. That shape is never
                // returned or added.
                if (maskGraphics != null && image.nAKP.VMqe.Any())
                {
                    var vector = new VectorShape((cOam.GOad)page, Quaratia.Platform.Shape.Vector, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
                    vector.hI6p(rect.Rotation, rect.Rotation);
                    var relativeGraphics = image.nAKP.VMqe.Select(x => (SvgElements.SvgElement)x).ToList();
                    foreach (var g in relativeGraphics)
                        g.Prepare(true);
                    SetPaths(relativeGraphics, vector);
                    var sizingRect = vector.SizingRect;
                    FitImage(ref rect, sizingRect, image);
                }

                var result = new ImageBox((cOam.GOad)page);
                // PrepareImage receives xAKR as the image, gAKC as the name and kAK6 as
                // forceOptimize, with limits ignored.
                result.Image = PrepareImage(image.xAKR, image.gAKC, image.kAK6, true);
                var obj = result;
                // Size and rotation come from rect, possibly changed by FitImage, before
                // PlaceObject moves the object onto the page.
                obj.xI6J(rect.mFcV(), false);
                obj.hI6p(rect.Rotation, rect.Rotation);
                PlaceObject(imageBoxSizing, rotationMatrix, obj, graphic);
                return obj;
            }

            // Any other graphic type yields an empty ImageBox on the page.
            return new ImageBox((cOam.GOad)page);
        }

        /// <summary>
        /// Moves an object from box-relative to page coordinates and names it. The object's
        /// rotation is added to the box's: a box at 30 degrees holding an object at 15 gives 45.
        /// </summary>
        private static void PlaceObject(object imageBoxSizing, global::Geometry.Matrix rotationMatrix, object shapePath, object graphic)
        {
            var obj = (eI6b.FI6j)shapePath;
            obj.BI6D(GetLocation(obj.Rect, imageBoxSizing, rotationMatrix), false, true);

            var rotation = ((NA5v.GA5f)imageBoxSizing).Rotation + obj.Rotation;
            obj.hI6p(rotation, rotation);

            obj.Name = GetName(graphic);
        }

        /// <summary>
        /// Generated ids are not useful as names, so use the graphic's own name for those.
        /// </summary>
        private static string GetName(object graphic)
        {
            // An Id that parses as a Guid is replaced by Data; otherwise the Id is kept. Hyphens
            // become spaces, so "logo-dark" gives "logo dark", and a null name becomes an empty
            // string.
            var source = (SvgElements.SvgElement)graphic;
            var name = Guid.TryParse(source.Id, out _) ? source.Data : source.Id;

            return name?.Replace('-', ' ') ?? "";
        }

        /// <summary>
        /// Crops the embedded image and adjusts imageBoxSizing so that the picture matches the
        /// mask's sizing rect. EA81 derives a scale and an offset from the two rects, and these
        /// steer one of three outcomes. Each time xAKR is replaced, the previous bitmap is disposed
        /// in a finally block, even when encoding or cropping throws.
        /// </summary>
        private static void FitImage(ref NA5v.GA5f imageBoxSizing, object vectorSizing, object graphic)
        {
            var image = (UAK7.nAKk)graphic;
            var rotation = imageBoxSizing.Rotation;
            // For an unrotated box, both rects are first converted with mFcV() before they are
            // compared.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(rotation, 0.00001))
            {
                imageBoxSizing = (NA5v.GA5f)imageBoxSizing.mFcV();
                vectorSizing = ((NA5v.GA5f)vectorSizing).mFcV();
            }

            FA45.EA4P.EA81(imageBoxSizing, vectorSizing, out global::Quaratia.Geometry.Vector2D scale, out global::Quaratia.Geometry.Vector2D offset);

            // When dAK5 holds its default value, the image is only re-encoded, cropped to its own
            // full size, and imageBoxSizing keeps its value.
            if (image.dAK5 == default)
            {
                var original = image.xAKR;
                try
                {
                    image.xAKR = B12G.C123.D1px().uFNP(VUyP.qUy6.YUyp(original, "", -1, true), new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, original.Size));
                }
                finally
                {
                    if (original != null)
                        original.Dispose();
                }
                return;
            }

            var scaled = scale.Clamp(global::Geometry.Rect.Unit);
            var negated = -offset;
            var shifted = -negated.Clamp(global::Geometry.Rect.Unit);
            double maxScale = Math.Max(scaled.X, scaled.Y);
            double minShift = Math.Min(shifted.X, shifted.Y);

            // A scale of 1 or more on either axis, or a shift of -1 or less (both within 0.00001),
            // crops the image to Rect.Unit. The box is then given a size of 1 at its old location.
            if (maxScale > 1 || global::Utilities.Numerics.NumericExtensions.IsOne(maxScale, 0.00001) || minShift < -1 || global::Utilities.Numerics.NumericExtensions.IsNear(minShift, -1, 0.00001))
            {
                var current = image.xAKR;
                try
                {
                    image.xAKR = B12G.C123.D1px().uFNP(VUyP.qUy6.YUyp(current, "", -1, true), global::Geometry.Rect.Unit);
                }
                finally
                {
                    if (current != null)
                        current.Dispose();
                }
                imageBoxSizing = (NA5v.GA5f)new global::Geometry.Rect(imageBoxSizing.Location, global::Geometry.Size2D.One);
                return;
            }

            // Otherwise the same VFcF(scaled, shifted) cut is applied to the image's pixel rect
            // and to the box rect, so picture and box shrink together. JA8x then rebuilds the box
            // rect with the saved rotation.
            var imageRect = new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, image.xAKR.Size);
            var crop = imageRect.VFcF(scaled, shifted);
            var bounds = imageBoxSizing.VFcF(scaled, shifted);
            var cropped = image.xAKR;
            try
            {
                image.xAKR = B12G.C123.D1px().uFNP(VUyP.qUy6.YUyp(cropped, "", -1, true), crop);
            }
            finally
            {
                if (cropped != null)
                    cropped.Dispose();
            }
            imageBoxSizing = FA45.EA4P.JA8x(bounds, rotation);
        }

        /// <summary>
        /// For an unrotated box the two locations are added: an object at (10, 5) in a box at (100,
        /// 200) lands at (110, 205). For a rotated box, the object's center is offset by the box
        /// location and transformed by the matrix. Half the size is then subtracted, so the result
        /// is the top-left of a same-sized rect around the moved center.
        /// </summary>
        private static global::Quaratia.Geometry.Vector2D GetLocation(object rect, object imageBoxSizing, global::Geometry.Matrix sizing)
        {
            var vector = (NA5v.GA5f)rect;
            var boxSizing = (NA5v.GA5f)imageBoxSizing;
            if (global::Utilities.Numerics.NumericExtensions.Is0Degrees(boxSizing.Rotation))
                return vector.Location + boxSizing.Location;

            var center = vector.Center + boxSizing.Location;
            return sizing * center - new global::Quaratia.Geometry.Vector2D(vector.Width * 0.5, vector.Height * 0.5);
        }

        /// <summary>
        /// A single graphic is passed whole to qyzK; the as-cast gives null if it is not an
        /// SvgShape. Several graphics are merged into one list of point lists for Vyps. A lAlU adds
        /// the list from MAlA(true), a HAKN adds each list in iAKQ, and a jAl9 adds a two-point
        /// list of its corners. These are separate ifs, so a graphic matching several types
        /// contributes for each, and other types add nothing.
        /// </summary>
        private static void SetPaths(List<SvgElements.SvgElement> graphics, object shapePath)
        {
            if (graphics.Count == 1)
            {
                ((VectorShape)shapePath).qyzK(graphics.First() as SvgShapes.SvgShape);
                return;
            }

            var points2 = new List<List<zAia.PathAdjuster>>();
            foreach (var graphic in graphics)
            {
                if (graphic is xAlO.lAlU path)
                {
                    points2.Add(path.MAlA(true).ToList());
                }

                if (graphic is KAKc.HAKN pathList)
                {
                    points2.AddRange(pathList.iAKQ);
                }

                if (graphic is AAlH.jAl9 rectVector)
                {
                    rectVector.OAlT(out var TopLeft, out var BottomRight);
                    points2.Add(new List<zAia.PathAdjuster>() { new zAia.PathAdjuster(TopLeft, true), new zAia.PathAdjuster(BottomRight, false) });
                }
            }

            ((VectorShape)shapePath).Vyps(points2, false);
        }

        /// <summary>
        /// Splits graphics, in order, into runs that can share one object. A graphic joins the
        /// current run only when it meets three conditions. It and the graphic just before it must
        /// both be SvgShapes. Its style must match that previous graphic. Its transformed bounds
        /// must not satisfy jAuW with any member already in the run. So red A, red B, blue C with
        /// no jAuW hits gives [A, B] and [C]. A non-shape stands alone and forces the next graphic
        /// into a new run. Empty input gives no runs.
        /// </summary>
        private static IEnumerable<List<SvgElements.SvgElement>> GroupByStyle(List<SvgElements.SvgElement> graphics)
        {
            var sameStyleGroups = new List<List<SvgElements.SvgElement>>();
            if (!graphics.Any())
                return sameStyleGroups;

            var remainingGraphics = graphics.First();
            var currentSameStyleGroup = new List<SvgElements.SvgElement>() { remainingGraphics };

            // nextVectorish always holds the graphic just before the current one. Style is
            // compared with it, not with the run's first member.
            SvgShapes.SvgShape nextVectorish = remainingGraphics as SvgShapes.SvgShape;
            bool hasNext = nextVectorish != null;
            foreach (var graphic in graphics.Skip(1))
            {
                SvgShapes.SvgShape vectorish = graphic as SvgShapes.SvgShape;
                bool hasCurrent = vectorish != null;

                if (hasNext && hasCurrent && HaveSameStyle(nextVectorish, vectorish) && !currentSameStyleGroup.Any(other => vectorish.TransformedBounds.jAuW(other.TransformedBounds)))
                {
                    currentSameStyleGroup.Add(graphic);
                }
                else
                {
                    sameStyleGroups.Add(currentSameStyleGroup);
                    currentSameStyleGroup = new List<SvgElements.SvgElement>() { graphic };
                }
                nextVectorish = vectorish;
                hasNext = hasCurrent;
            }
            sameStyleGroups.Add(currentSameStyleGroup);
            return sameStyleGroups;
        }

        /// <summary>
        /// Fill and stroke are compared through KMMF. Stroke width and opacity match within
        /// 0.00001, so widths 1.0 and 1.000005 count as equal.
        /// </summary>
        private static bool HaveSameStyle(SvgShapes.SvgShape graphica, SvgShapes.SvgShape graphicb)
        {
            return oMML.kMMq.KMMF(graphica.Fill, graphicb.Fill)
                && oMML.kMMq.KMMF(graphica.Stroke, graphicb.Stroke)
                && global::Utilities.Numerics.NumericExtensions.IsNear(graphica.StrokeWidth, graphicb.StrokeWidth, 0.00001)
                && global::Utilities.Numerics.NumericExtensions.IsNear(graphica.Opacity, graphicb.Opacity, 0.00001);
        }

        /// <summary>
        /// Recursively collect all graphics, splitting texts into one graphic per line.
        /// </summary>
        private static void CollectGraphics(object tree, object page, ref List<SvgElements.SvgElement> graphics)
        {
            // Lists are walked through Flatten, while groups are walked child by child as they
            // are; nodes of any other type are ignored. Every collected graphic, including each
            // line split from a text, is prepared before it is added. Depth-first order is kept,
            // which GroupByStyle relies on for its runs of consecutive graphics.
            switch (tree)
            {
                case aAlF.mAlL list:
                    foreach (var child in Flatten(list.XAls))
                        CollectGraphics(child, page, ref graphics);
                    break;
                case qAa1.nAay group:
                    foreach (var child in group.HAaE)
                        CollectGraphics(child, page, ref graphics);
                    break;
                case SvgElements.SvgElement graphic:
                    if (graphic is sAKn.dAKv text)
                    {
                        var lines = SplitText(page, text);
                        foreach (var line in lines)
                            line.Prepare(true);
                        graphics.AddRange(lines);
                    }
                    else
                    {
                        graphic.Prepare(true);
                        graphics.Add(graphic);
                    }

                    break;
            }
        }

        /// <summary>
        /// Split a text into one or more texts, one for each block of consecutive lines.
        /// </summary>
        public static List<sAKn.dAKv> SplitText(object page, object text)
        {
            // A text without runs (HAKS null or empty) comes back unchanged as a one-element list.
            // Otherwise the runs are completed, measured and grouped into blocks, and AddLine
            // turns each block into one new text. The runs are changed in place: missing
            // coordinates are filled in and newlines appended. The returned texts all get the
            // original's Transform.
            var css = (sAKn.dAKv)text;
            if (!(css.HAKS?.Count() > 0))
            {
                return new List<sAKn.dAKv> { css };
            }

            // currLocation starts at the bounds location and advances only on explicit coordinates
            // of the second and later runs. A NaN coordinate is filled from the latest such value,
            // or from the bounds if there is none yet. With a bounds x of 0 and runs at x 5, NaN,
            // 9, NaN, the runs become 5, 0, 9, 9.
            var currLocation = global::Quaratia.Import.QuaratiaXmlHandler.CreatePoint(css.Bounds.Location.X, css.Bounds.Location.Y);
            if (css.HAKS?.Count() > 0)
            {
                var run = css.HAKS[0];
                if (global::Utilities.Numerics.NumericExtensions.IsNaN(run.oAlI))
                {
                    run.oAlI = currLocation.X;
                }

                if (global::Utilities.Numerics.NumericExtensions.IsNaN(run.pAly))
                {
                    run.pAly = currLocation.Y;
                }
            }
            foreach (var segment in css.HAKS.Skip(1))
            {
                if (!global::Utilities.Numerics.NumericExtensions.IsNaN(segment.oAlI))
                {
                    currLocation.X = segment.oAlI;
                }
                else
                {
                    segment.oAlI = currLocation.X;
                }

                if (!global::Utilities.Numerics.NumericExtensions.IsNaN(segment.pAly))
                {
                    currLocation.Y = segment.pAly;
                }
                else
                {
                    segment.pAly = currLocation.Y;
                }
            }
            var firstRun = css.HAKS.First();

            var textRecOrigLocation = new LineRuns();

            var runs = new List<LineRuns>() { textRecOrigLocation };

            // A Paragraph shape is used only for measuring. Its Width after uyza with the run's
            // wAKJ(1) is the run's width, and the font's oAQs() is its height.
            var measureShape = new VectorShape((cOam.GOad)page, Quaratia.Platform.Shape.Paragraph, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
            measureShape.uyza(firstRun.wAKJ(1));
            var runSize = new global::Geometry.Size2D(measureShape.Width, firstRun.Font.oAQs());
            var newTextRenderer = new List<sAKn.dAKv>();
            var runBounds = LineRuns.GetBounds(firstRun, runSize.Width);
            textRecOrigLocation.Add(firstRun, runBounds);

            // lineSpacing starts from the text's EAKa and may be NaN; it is reset to EAKa whenever
            // a block ends.
            var lineSpacing = css.EAKa;
            foreach (var currRun in css.HAKS.Skip(1))
            {
                var continuesBlock = false;
                measureShape.uyza(currRun.wAKJ(1));
                runSize = new global::Geometry.Size2D(measureShape.Width, currRun.Font.oAQs());
                runBounds = LineRuns.GetBounds(currRun, runSize.Width);

                // Only consecutive runs whose fonts have matching PAQq() values (within 0.00001)
                // can join a block. firstRun always holds the previous run, not the first run of
                // the block.
                if (global::Utilities.Numerics.NumericExtensions.IsNear(firstRun.Font.PAQq(), currRun.Font.PAQq(), 0.00001))
                {
                    double lineDiff;
                    // With no known spacing, an equal y means the same line, with lineDiff 0. Any
                    // other gap counts as one line, and its size becomes the spacing for the rest
                    // of the block. Otherwise lineDiff counts the gap in spacings: spacing 14 with
                    // y 100 and then 115 gives about 1.07.
                    if (global::Utilities.Numerics.NumericExtensions.IsNaN(lineSpacing))
                    {
                        if (global::Utilities.Numerics.NumericExtensions.IsZero(currRun.pAly - firstRun.pAly, 0.00001))
                        {
                            lineDiff = 0;
                        }
                        else
                        {
                            lineDiff = 1;
                            lineSpacing = currRun.pAly - firstRun.pAly;
                        }
                    }
                    else
                    {
                        lineDiff = (currRun.pAly - firstRun.pAly) / lineSpacing;
                    }
                    // A gap of 1 to 1.1 spacings starts a new line in the same block. The previous
                    // run's text gets Environment.NewLine appended, unless it already ends with
                    // one, and a new LineRuns begins.
                    if (lineDiff >= 1 && lineDiff <= 1.1)
                    {
                        var fistStrLenght = firstRun.TAlr.Length;
                        var newLineLength = Environment.NewLine.Length;

                        if (fistStrLenght < newLineLength || !firstRun.TAlr.Substring(fistStrLenght - newLineLength, newLineLength).Equals(Environment.NewLine))
                        {
                            firstRun.TAlr += Environment.NewLine;
                        }

                        textRecOrigLocation = new LineRuns();
                        runs.Add(textRecOrigLocation);
                        continuesBlock = true;
                    }
                    // A gap of 0 to 0.1 spacings continues the current line if the line's right
                    // edge is at most half of oAQs() past the run's left edge. With oAQs() at 12,
                    // a right edge of 50 and a run starting at 45, 50 <= 51 holds.
                    if (lineDiff >= 0 && lineDiff <= 0.1
                        && textRecOrigLocation.Bounds.Right <= runBounds.Left + currRun.Font.oAQs() * 0.5)
                    {
                        continuesBlock = true;
                    }
                }

                // Any other run closes the block through AddLine and starts a fresh block with the
                // spacing reset.
                if (!continuesBlock)
                {
                    AddLine(runs, newTextRenderer, lineSpacing);

                    textRecOrigLocation = new LineRuns();
                    runs = new List<LineRuns>() { textRecOrigLocation };

                    lineSpacing = css.EAKa;
                }
                textRecOrigLocation.Add(currRun, runBounds);
                firstRun = currRun;
            }

            // The last block is written after the loop, so every run ends up in exactly one new
            // text.
            AddLine(runs, newTextRenderer, lineSpacing);
            foreach (var line in newTextRenderer)
            {
                line.Transform = css.Transform;
            }
            return newTextRenderer;
        }

        /// <summary>
        /// Create one text from the given lines, aligned on the edge that deviates least.
        /// </summary>
        private static void AddLine(List<LineRuns> runs, List<sAKn.dAKv> newTextRenderer, double lineSpacing)
        {
            // For each line, AddLine records the left edge of the first run, the right edge of the
            // last run and their midpoint. Each list's variance is its mean of squares minus its
            // squared mean, and the lowest variance picks the alignment and x position; ties keep
            // left, then right. Example: lefts 20 and 40 with rights 100 and 100 give variance
            // 1000 - 900 = 100 against 0, so the text is far-aligned at 100. Centers 60 and 70
            // give 25, which does not beat 0.
            var leftEdges = new List<double>();
            var centerEdges = new List<double>();
            var rightEdges = new List<double>();
            var linePerRuns = new List<vAK8.WAK4>();

            foreach (var line in runs)
            {
                linePerRuns.AddRange(line.Runs);
                leftEdges.Add(line.Left);
                var right = line.Bounds.Right;
                rightEdges.Add(right);
                centerEdges.Add((line.Left + right) * 0.5);
            }

            var firstRun = linePerRuns.First();
            var left = Mean(leftEdges, out var leftSd);
            var sd = leftSd - left * left;
            var textAlignment = Quaratia.Platform.AxStringAlignment.Near;

            var right2 = Mean(rightEdges, out var rightSd);
            var sd2 = rightSd - right2 * right2;
            if (sd2 < sd)
            {
                left = right2;
                sd = sd2;
                textAlignment = Quaratia.Platform.AxStringAlignment.Far;
            }
            var center = Mean(centerEdges, out var centerSd);
            var sd3 = centerSd - center * center;
            if (sd3 < sd)
            {
                left = center;
                textAlignment = Quaratia.Platform.AxStringAlignment.Center;
            }

            // When no spacing was given or learned for the block, the first run's oAQs() is used.
            if (global::Utilities.Numerics.NumericExtensions.IsNaN(lineSpacing))
            {
                lineSpacing = firstRun.Font.oAQs();
            }

            // The new text is a 1 by 1 rect at the chosen x and the first run's y, and it carries
            // all runs of the block in order.
            newTextRenderer.Add(new sAKn.dAKv(new global::Geometry.Rect(left, firstRun.pAly, 1, 1), firstRun.Font, textAlignment, double.NaN, null, null, null, Quaratia.Platform.Drawing.FillRuleSvg.Unspecified)
            {
                HAKS = linePerRuns,
                EAKa = lineSpacing,
            });
        }

        /// <summary>
        /// Return the mean of the positions and, as <paramref name="meanOfSquares"/>, the mean of their squares.
        /// </summary>
        private static double Mean(List<double> positions, out double meanOfSquares)
        {
            // Both sums are divided by the same count, and AddLine turns the pair into a variance.
            // Positions 2 and 4 return 3, with meanOfSquares 10.
            var sum = positions.Sum();
            var sumOfSquares = positions.Select(position => position * position).Sum();
            var count = positions.Count;

            meanOfSquares = sumOfSquares / count;
            return sum / count;
        }

        /// <summary>
        /// All list flattening goes through xAaH with true, so CreatePathListLayer and
        /// CollectGraphics treat lists alike.
        /// </summary>
        private static IEnumerable<SvgElements.SvgElement> Flatten(IEnumerable<SvgElements.SvgElement> graphics)
            => qAa1.nAay.xAaH(graphics, true);
        #endregion

        #region Image paste

        /// <summary>
        /// Opens the file dialog and loads the chosen image, asking before optimizing a large one
        /// (forceOptimize 0) and showing errors.
        /// </summary>
        public static SOWk.CacheableImageSource? PickImage(bool onlyVector = false)
        {
            return LoadImage(null, onlyVector, false, 0, true);
        }

        /// <summary>
        /// Loads from source, or from a file chosen in the dialog when source is null or empty; a
        /// cancelled dialog returns null. forceOptimize goes to PrepareImage, where 0 asks the user
        /// about a large image, 1 optimizes without asking and -1 skips optimizing. Any exception
        /// gives null, with a message unless silent is set.
        /// </summary>
        public static SOWk.CacheableImageSource? LoadImage(object source, bool onlyVector, bool silent = false, int forceOptimize = 0, bool ignoreLimits = true)
        {
            if (EVXj.StringExtensions.IsNullOrEmpty(source))
                source = ShowImageFileDialog(onlyVector);
            if (EVXj.StringExtensions.IsNullOrEmpty(source))
                return null;

            try
            {
                var extension = FileHelpers.FileUtils.Extension(source);

                // When the extension matches MatchesRegex8 and onlyVector is set, the file bytes
                // are copied to memory and wrapped without decoding or optimizing. A missing file
                // returns null.
                if (FileHelpers.FileUtils.MatchesRegex8(extension) & onlyVector)
                {
                    if (File.Exists((string)source))
                    {
                        var file = File.OpenRead((string)source);
                        var stream = CopyToMemory(file);
                        QMyS.hMyZ.UMya(stream, out System.Xml.XmlReader xameXmlList);
                        file.Close();
                        file.Dispose();
                        return new SOWk.CacheableImageSource(stream, extension, null, ignoreLimits);
                    }
                    else
                        return null;
                }

                // A missing file makes ReadImageFile return null, and the failure that follows in
                // PrepareImage is caught below.
                var image = ReadImageFile(source, out extension);
                return PrepareImage(image, extension, forceOptimize, ignoreLimits);
            }
            catch (Exception)
            {
                if (!silent)
                    B12G.C123.X12Z(AIVB.sIVi.CIVm("Unable to paste: \"{0}\"", new object[] { source }), AIVB.sIVi.UIVh("Unsupported image type."));

                return null;
            }
        }

        /// <summary>
        /// Only 48 and 64 bits per pixel count as high bit depth.
        /// </summary>
        private static bool IsHighBitDepth(object image)
        {
            long bitsPerPixel = ((EAkj.xAkT)image).aFN1();
            return bitsPerPixel == 48 || bitsPerPixel == 64;
        }

        /// <summary>
        /// Draws the image at the origin onto a new surface of the same size from QFND. The drawing
        /// context is disposed by the using block, and the caller owns the returned image.
        /// </summary>
        private static EAkj.xAkT RedrawImage(object image)
        {
            var finalImage = B12G.C123.D1px().QFND(((EAkj.xAkT)image).Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out xAkU.PAk1 context, false, true);
            using (var c = context)
            {
                c.bFg8((EAkj.xAkT)image, global::Quaratia.Geometry.Vector2D.Zero);
            }

            return finalImage;
        }

        /// <summary>
        /// Mirrors the image onto a new surface of the same size. A horizontal flip scales x by -1
        /// and translates by minus the width. A vertical flip scales y by -1 and translates by
        /// minus the height. The caller owns the returned image.
        /// </summary>
        private static EAkj.xAkT FlipImage(object image, bool flipHorizontal)
        {
            var source = (EAkj.xAkT)image;
            var result = B12G.C123.D1px().QFND(source.Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Browser, out xAkU.PAk1 context, false, true);
            var x = flipHorizontal ? -1 : 1;
            var y = flipHorizontal ? 1 : -1;
            context.DFg6(x, y);
            if (flipHorizontal)
            {
                context.jFgP(-source.Width, 0);
            }
            else
            {
                context.jFgP(0, -source.Height);
            }
            context.bFg8(source, global::Quaratia.Geometry.Vector2D.Zero);
            context.Dispose();
            return result;
        }

        /// <summary>
        /// Flip the image of each selected <see cref="ImageBox"/>.
        /// </summary>
        public static void FlipImages(object editor, bool flipHorizontal = false)
        {
            // Flips vertically unless flipHorizontal is set. Each flipped bitmap is encoded with
            // the image's NOXL() value and disposed in a finally block. The image commands for all
            // boxes are submitted together as one CompositeEdit.
            var imageBoxes = ((Lc1K.Mc1u)editor).Selection.OfType<ImageBox>().ToList();
            var edits = new List<K1oZ.c1oX>();
            foreach (var box in imageBoxes)
            {
                var image = box.Image;
                var flipped = FlipImage(image.VOXO(), flipHorizontal);
                try
                {
                    var flippedData = VUyP.qUy6.YUyp(flipped, image.NOXL(), -1, true);
                    edits.Add(CreateImageCommand(box, flippedData));
                }
                finally
                {
                    if (flipped != null)
                        flipped.Dispose();
                }
            }
            ((Lc1K.Mc1u)editor).ycM1(new v1Gq.CompositeEdit(edits), true);
        }

        /// <summary>
        /// Prompt the user for an image file and set it on each selected object.
        /// </summary>
        public static void ReplaceImage(object editor, bool vectorAllowed)
        {
            // The dialog always offers vector formats here. vectorAllowed only decides whether the
            // image goes to the selected VectorShapes or to the selected ImageBoxes. A cancel or a
            // load failure leaves everything unchanged.
            var image = LoadImage(null, true, false, 0, true);
            if (!image.HasValue)
                return;

            var imageEditor = (Lc1K.Mc1u)editor;
            if (vectorAllowed)
                imageEditor.ycM1(SetImage(imageEditor.Selection.OfType<VectorShape>(), image.Value, editor), true);
            else
                imageEditor.ycM1(SetImage(imageEditor.Selection.OfType<ImageBox>(), image.Value, editor), true);
        }

        public static R1w1.D1wy SetImage<T>(IEnumerable<T> objects, SOWk.CacheableImageSource image, object editor) where T : eI6b.FI6j
        {
            // The sequence is materialized once because Any, First and Select all enumerate it. A
            // conversion warning is shown once, near the first object and offset by Vector2D.Ten.
            // The returned CompositeEdit holds one image command per object and is not submitted
            // here.
            objects = objects.ToList();
            if (objects.Any())
            {
                var message = image.GetConversionWarning();
                if (message != null)
                    KUeR.rUeC.RUe4(message.Item1, message.Item2, ((XOFN.YOFg)editor).uOFt(objects.First().Location + global::Quaratia.Geometry.Vector2D.Ten), true);
            }

            return new v1Gq.CompositeEdit(objects.Select(obj => CreateImageCommand(obj, image)));
        }

        public static K1oZ.c1oX CreateImageCommand<T>(T imageBox, SOWk.CacheableImageSource image) where T : eI6b.FI6j
        {
            // The command is created over the object before the IMAGE property is written; the
            // caller submits it. An image without a stream is stored as
            // CacheableImageSource.Missing.
            var command = new K1oZ.c1oX(new List<eI6b.FI6j> { imageBox }, false);
            ((eI6b.FI6j)imageBox).wIPe(Quaratia.Constants.PName.IMAGE, image.HasNoStream() ? SOWk.CacheableImageSource.Missing : image, true, true);
            return command;
        }

        /// <summary>
        /// Returns the chosen file name, or null unless the dialog ends with OK. The value from
        /// yUsD.YUs7.NUHU() is given to the dialog first, and MM51() is written back through AUHO
        /// only after OK.
        /// </summary>
        public static string ShowImageFileDialog(bool forVectorUse = false)
        {
            string fileName = null;
            var dialog = new oM5h.rM5m();
            dialog.fM5U(yUsD.YUs7.NUHU());

            string extension;
            if (forVectorUse)
            {
                extension = "*.eps;*.ai;*.dxf;*.wmf;*.svg;*.svgz;*.emf;*.swf";
            }
            else
            {
                extension = "*.gif;*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.bmp;*.dib;*.webp";
            }

            // Entries alternate a label and its patterns. The first pair covers every format
            // offered, vector or raster, depending on forVectorUse.
            var extensions = new List<string>
            {
                AIVB.sIVi.UIVh("Any Image"),
                extension,
                AIVB.sIVi.UIVh("GIF Image (.gif)"),
                "*.gif",
                AIVB.sIVi.UIVh("JPEG Image (.jpg,.jpeg,.jpe,.jfif)"),
                "*.jpg;*.jpeg;*.jpe;*.jfif",
                AIVB.sIVi.UIVh("PNG Image (.png)"),
                "*.png",
                AIVB.sIVi.UIVh("BMP Image (.bmp,.dib)"),
                "*.bmp;*.dib",
                AIVB.sIVi.UIVh("WebP Image (.webp)"),
                "*.webp",
            };

            if (forVectorUse)
            {
                // With 12 entries, index Count - 6 = 6 places the SVG pair right after the JPEG
                // pair and before PNG.
                extensions.InsertRange(extensions.Count - 6, new List<string>
                {
                    AIVB.sIVi.UIVh("Vector SVG File (.svg,.svgz)"),
                    "*.svg;*.svgz",
                });
            }

            dialog.mM5x(extensions.ToArray());
            if (B12G.C123.O127().KL2P(dialog) != Quaratia.Platform.AxDialogResult.OK)
                return fileName;

            yUsD.YUs7.AUHO(dialog.MM51());
            fileName = dialog.FileName;
            return fileName;
        }

        /// <summary>
        /// Same as ReadImageFile, but the image is named after its path and the extension is
        /// discarded.
        /// </summary>
        public static EAkj.xAkT ReadImage(object path)
        {
            var image = ReadImageFile(path, out string extension);
            image.Name = (string)path;

            return image;
        }

        /// <summary>
        /// Copies the whole file into memory and closes it before decoding with zFNC, so the file
        /// handle is released before decoding. When the file does not exist, it returns null with
        /// an empty extension.
        /// </summary>
        private static EAkj.xAkT ReadImageFile(object path, out string extension)
        {
            EAkj.xAkT image = null;
            extension = "";
            if (!File.Exists((string)path))
                return image;

            var file = File.OpenRead((string)path);
            var stream = CopyToMemory(file);
            file.Close();
            file.Dispose();
            extension = FileHelpers.FileUtils.Extension(path);
            image = B12G.C123.D1px().zFNC(stream, false, true);

            return image;
        }

        private static Stream CopyToMemory(Stream source)
        {
            // Copies in chunks of up to 4000 bytes into the stream from fLpT(), then rewinds it so
            // that readers start at byte 0. The source stays open, and callers close it.
            var stream = B12G.C123.O127().fLpT();
            int read;
            var buffer = new byte[4000];
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                stream.Write(buffer, 0, read);
            }
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// For each selected object, IMAGE and IX_STYLES are copied into a temporary property set,
        /// and acR3 runs for all five style states. The single | operators make every state run
        /// even after one returns true, and message is passed along through each call. If any call
        /// returns true, the object is recorded in the command before the changed properties are
        /// written back. The one command is submitted after the loop.
        /// </summary>
        public static void OptimizeImageFromCommand(object editor)
        {
            string message = "";
            var selection = ((Lc1K.Mc1u)editor).Selection;
            var command = new K1oZ.c1oX(false, eIpl.DiagramObjectExtensions.Connectors(selection));
            foreach (var obj in selection)
            {
                var props = new UO8i.zO8b((cOam.GOad)null, "Image", false);
                props.hO4m(obj.wI8D().GetProps(new[] { Quaratia.Constants.PName.IMAGE, Quaratia.Constants.PName.IX_STYLES }), true, true);

                if (acR3(props, IxStyleState.Normal, ref message) |
                    acR3(props, IxStyleState.MouseOver, ref message) |
                    acR3(props, IxStyleState.MouseDown, ref message) |
                    acR3(props, IxStyleState.Selected, ref message) |
                    acR3(props, IxStyleState.Disabled, ref message))
                {
                    command.q1tZ(obj);
                    obj.PLR2(props.Props.ToList(), false);
                }
            }

            ((Lc1K.Mc1u)editor).ycM1(command, true);
            ReportOptimization(message);
        }

        /// <summary>
        /// Converts an image to image data, optimizing it when it exceeds the size limits
        /// and redrawing images with 48 or 64 bits per pixel.
        /// </summary>
        public static SOWk.CacheableImageSource PrepareImage(object image, string imageName = "", int forceOptimize = 0, bool ignoreLimits = true)
        {
            // Resolution is read before the image may be converted or replaced, and it is used
            // only when a high-bit-depth image is redrawn.
            var resolution = ((EAkj.xAkT)image).lFNA();
            // An image with no format or a MemoryBmp format is converted through NUy5, the
            // original is disposed, and the name becomes "image".
            if (((EAkj.xAkT)image).RFNy() == default(Quaratia.Platform.AxImageFormat)
                || ((EAkj.xAkT)image).RFNy() == Quaratia.Platform.AxImageFormat.MemoryBmp)
            {
                var converted = VUyP.qUy6.NUy5(image);
                ((IDisposable)image).Dispose();
                image = converted;
                imageName = "image";
            }

            var finalImage = SOWk.CacheableImageSource.Empty;
            // forceOptimize -1 skips the size check. Otherwise a fresh encoding goes to
            // OptimizeIfTooLarge, and an optimized result replaces image, so the bit-depth check
            // below sees the optimized picture.
            if (forceOptimize != -1)
            {
                finalImage = OptimizeIfTooLarge(VUyP.qUy6.YUyp(image, "", -1, true), forceOptimize);
                if (finalImage.HasValue())
                    image = finalImage.GetImage();
            }

            // A high-bit-depth image is redrawn, encoded with imageName and the saved resolution,
            // and the redrawn copy is then disposed. Otherwise the optimized data is returned if
            // there is any, or else a fresh encoding with an empty name and -1.
            if (IsHighBitDepth(image))
            {
                var redrawn = RedrawImage(image);
                try
                {
                    return VUyP.qUy6.YUyp(redrawn, imageName, resolution, ignoreLimits);
                }
                finally
                {
                    if (redrawn != null)
                        redrawn.Dispose();
                }
            }

            if (finalImage.HasValue())
                return finalImage;

            return VUyP.qUy6.YUyp(image, "", -1, true);
        }

        /// <summary>
        /// An image within all limits (at most 500000 bytes, 2000 wide and 4000 high) gives Empty,
        /// so the caller keeps the original; an image 2500 pixels wide is over the limit.
        /// forceOptimize 0 asks the user and becomes 1 or -1 from the answer. Any value other than
        /// 1 then gives Empty.
        /// </summary>
        private static SOWk.CacheableImageSource OptimizeIfTooLarge(SOWk.CacheableImageSource image, int forceOptimize = 0)
        {
            if (!(image.Length > 500000 || image.Width > 2000 || image.Height > 4000))
                return SOWk.CacheableImageSource.Empty;

            if (forceOptimize == 0)
                forceOptimize = B12G.C123.S12e(AIVB.sIVi.UIVh("The image is too large. Do you wish to optimize it? This may degrade the quality of the image."), null) ? 1 : -1;

            if (forceOptimize != 1)
                return SOWk.CacheableImageSource.Empty;

            // The optimization message is passed to ReportOptimization.
            var result = OptimizeImage(image, AIVB.sIVi.UIVh("image"), out string message);
            ReportOptimization(message);
            return result;
        }

        /// <summary>
        /// Collect the images on the page that exceed the size limits, after asking the user once.
        /// </summary>
        public static Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> FindLargeImages(object page)
        {
            // Only VectorShape back images and ImageBox images are checked; other objects are
            // skipped. The user is asked once, just before the first oversized image would be
            // added. Declining returns the empty dictionary, and later oversized images are added
            // without asking.
            var sendImageBoxes = new Dictionary<eI6b.FI6j, SOWk.CacheableImageSource>();
            foreach (var obj in ((SIDp.xID2)page).DiagramObjects)
            {
                var image = SOWk.CacheableImageSource.Empty;
                if (obj is VectorShape vectorShape)
                    image = vectorShape.wI8D().BackImage;
                else if (obj is ImageBox imageBox)
                    image = imageBox.Image;
                if (!image.IsEmpty())
                {
                    if (image.Length > 500000 || image.Width > 2000 || image.Height > 4000)
                    {
                        if (sendImageBoxes.Count == 0
                            && !B12G.C123.S12e(AIVB.sIVi.UIVh("At least one image is too large. Do you wish to continue optimizing? This may degrade the quality of images."), null))
                            return sendImageBoxes;

                        sendImageBoxes.Add(obj, image);

                    }
                }
            }
            return sendImageBoxes;
        }

        /// <summary>
        /// Keeps only the entries of an existing map that are still over the size limits, with the
        /// same single confirmation before the first one is kept.
        /// </summary>
        public static Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> FilterLargeImages(Dictionary<eI6b.FI6j, SOWk.CacheableImageSource> oldMap)
        {
            var sendImageBoxes = new Dictionary<eI6b.FI6j, SOWk.CacheableImageSource>();
            foreach (var kvp in oldMap)
            {
                var image = kvp.Value;
                if (image.Length > 500000 || image.Width > 2000 || image.Height > 4000)
                {
                    if (sendImageBoxes.Count == 0
                        && !B12G.C123.S12e(AIVB.sIVi.UIVh("At least one image is too large. Do you wish to continue optimizing? This may degrade the quality of images."), null))
                        return sendImageBoxes;

                    sendImageBoxes.Add(kvp.Key, image);

                }
            }

            return sendImageBoxes;
        }

        private static void ReportOptimization(object message)
        {
        }

        /// <returns>
        /// The optimized image, with a message describing the result.
        /// </returns>
        public static SOWk.CacheableImageSource OptimizeImage(SOWk.CacheableImageSource image, object imageName, out string message)
        {
            // When the platform's OptimizeImage yields no value, that empty result is returned
            // with a still-too-large message. Otherwise the message reports the old and new
            // Length, for example 900000 to 300000.
            var optimizedImage = B12G.C123.O127().OptimizeImage(image);
            if (!optimizedImage.HasValue())
            {
                message = AIVB.sIVi.CIVm("The image {0} could not be optimized any more but is still too large.", new object[] { imageName });
                return optimizedImage;
            }

            message = AIVB.sIVi.CIVm("The image {0} has been optimized from {1} to {2}. This may degrade image quality.", new object[] { imageName, image.Length, optimizedImage.Length });
            return optimizedImage;
        }

        /// <summary>
        /// Builds a string for the objects in the Normal state through ImageBox.KyCG and sends a
        /// dictionary through uL2e().OLJ5. The "InspectorImages" entry is added only for a
        /// non-empty string, but the dictionary is sent either way. Any exception ends in a message
        /// to the user and does not propagate.
        /// </summary>
        public static void SendInspectorImages(IEnumerable<eI6b.FI6j> objects, object editorViewModel, bool wrappedEvent)
        {
            try
            {
                string param1 = ImageBox.KyCG(objects, editorViewModel, wrappedEvent, IxStyleState.Normal, out global::Geometry.Rect _);
                var dictionary = new G1Ch.m1Cm(false);
                if (!string.IsNullOrEmpty(param1))
                    dictionary.Q1CZ("InspectorImages", param1);

                B12G.C123.O127().uL2e().OLJ5(dictionary);

            }
            catch
            {
                B12G.C123.X12Z(AIVB.sIVi.UIVh("Unable to read images when pasting objects."), null);
            }
        }

        #endregion

        #region Image editing

        /// <summary>
        /// Applies the same crop, in diagram coordinates, to the image of each of the five style
        /// states. States for which YIP4 is false are skipped.
        /// </summary>
        public static void CropImage(object imageBox, global::Geometry.Rect sizingRect, global::Geometry.Rect crop)
        {
            CropImageForState(imageBox, sizingRect, crop, IxStyleState.Normal);
            CropImageForState(imageBox, sizingRect, crop, IxStyleState.MouseOver);
            CropImageForState(imageBox, sizingRect, crop, IxStyleState.MouseDown);
            CropImageForState(imageBox, sizingRect, crop, IxStyleState.Selected);
            CropImageForState(imageBox, sizingRect, crop, IxStyleState.Disabled);
        }

        /// <summary>
        /// Converts the crop from diagram coordinates to pixels of the state's image. It then
        /// replaces the style's image with the cropped copy, encoded in the old image's raw format.
        /// </summary>
        public static void CropImageForState(object imageBox, global::Geometry.Rect sizingRect, global::Geometry.Rect crop, IxStyleState state)
        {
            if (!((eI6b.FI6j)imageBox).YIP4(state))
                return;

            var style = ((eI6b.FI6j)imageBox).GetStyleForState(state, true);
            var oldImage = style.IO2r().Value;
            var originalSize = oldImage.VOXO().Size;

            // The crop is first clipped to the sizing rect, then scaled to pixels and rounded,
            // with width and height at least 1. With a sizing rect at x 100 and 200 wide, an image
            // 400 pixels wide and a crop at x 150 and 100 wide, left is 50 / 200 * 400 = 100 and
            // width is 200.
            crop = crop.Intersection(sizingRect);
            double left = global::Utilities.Numerics.NumericExtensions.RoundToDigits((crop.X - sizingRect.X) / sizingRect.Width * originalSize.Width, 0);
            double top = global::Utilities.Numerics.NumericExtensions.RoundToDigits((crop.Y - sizingRect.Y) / sizingRect.Height * originalSize.Height, 0);
            double width = global::Utilities.Numerics.NumericExtensions.Max(global::Utilities.Numerics.NumericExtensions.RoundToDigits(crop.Width / sizingRect.Width * originalSize.Width, 0), 1);
            double height = global::Utilities.Numerics.NumericExtensions.Max(global::Utilities.Numerics.NumericExtensions.RoundToDigits(crop.Height / sizingRect.Height * originalSize.Height, 0), 1);

            var cropBounds = new global::Geometry.Rect(left, top, width, height);
            using (var image = B12G.C123.D1px().uFNP(oldImage, cropBounds))
            {
                var imageProperty = style.IO2r();
                // A null crop result stores Empty. The cropped bitmap is disposed by the using
                // block after it has been encoded.
                imageProperty.Value = image == null ? SOWk.CacheableImageSource.Empty : VUyP.qUy6.uUyz(image, oldImage.GetRawFormat());
            }
        }

        /// <summary>
        /// Trims one edge of every style state's image. The states run in a different order than in
        /// CropImage, but each is handled on its own.
        /// </summary>
        public static void CropImageEdge(object imageBox, global::Geometry.Rect sizingRect, double amount, CropDirection direction)
        {
            CropImageEdgeForState(imageBox, sizingRect, amount, direction, IxStyleState.Selected);
            CropImageEdgeForState(imageBox, sizingRect, amount, direction, IxStyleState.Disabled);
            CropImageEdgeForState(imageBox, sizingRect, amount, direction, IxStyleState.MouseDown);
            CropImageEdgeForState(imageBox, sizingRect, amount, direction, IxStyleState.MouseOver);
            CropImageEdgeForState(imageBox, sizingRect, amount, direction, IxStyleState.Normal);
        }

        public static void CropImageEdgeForState(object iBox, global::Geometry.Rect sizingRect, double amount, CropDirection direction, IxStyleState state)
        {
            if (!((eI6b.FI6j)iBox).YIP4(state))
                return;

            var style = ((eI6b.FI6j)iBox).GetStyleForState(state, true);
            // The image comes from the style when eA1T holds for its image property, and otherwise
            // from the object's own Image.
            var imageData = XA19.eA1s.eA1T(style.IO2r()) ? style.Image : ((TextRectObject)iBox).Image;

            EAkj.xAkT crop;
            switch (direction)
            {
                case CropDirection.Left:
                    crop = CropLeft(imageData, sizingRect, amount);
                    break;

                case CropDirection.Top:
                    crop = CropTop(imageData, sizingRect, amount);
                    break;

                case CropDirection.Right:
                    crop = CropRight(imageData, sizingRect, amount);
                    break;

                // Any direction other than Left, Top or Right crops as Bottom.
                default:
                    crop = CropBottom(imageData, sizingRect, amount);
                    break;
            }

            // The result is encoded in the source's raw format, and the cropped bitmap is disposed
            // afterwards.
            style.Image = VUyP.qUy6.uUyz(crop, imageData.GetRawFormat());
            crop.Dispose();
        }

        /// <summary>
        /// Keeps the right-hand part of the image, with width (1 - amount / sizing width) of the
        /// original. A sizing width of 200, an amount of 50 and an image 400 wide keep 300 pixels
        /// from x 100. The width is at least 1, and rounding goes away from zero, so 2.5 becomes 3.
        /// </summary>
        private static EAkj.xAkT CropRight(SOWk.CacheableImageSource imageData, global::Geometry.Rect sizingRect, double amount)
        {
            var original = imageData.GetImage().Size;
            double width = Math.Max(1, global::Utilities.Numerics.NumericExtensions.Round((1 - amount / sizingRect.Width) * original.Width, 0, MidpointRounding.AwayFromZero));
            var crop = new global::Geometry.Rect(original.Width - width, 0, width, original.Height);
            return B12G.C123.D1px().uFNP(imageData, crop);
        }

        /// <summary>
        /// Keeps a strip at the left edge of amount / sizing width of the image's width. An amount
        /// of 50 against a width of 200 on a 400-pixel image keeps the leftmost 100 pixels, and a
        /// width that rounds to 0 becomes 1.
        /// </summary>
        public static EAkj.xAkT CropLeft(SOWk.CacheableImageSource imageData, global::Geometry.Rect sizingRect, double amount)
        {
            var original = imageData.GetImage().Size;
            double width = global::Utilities.Numerics.NumericExtensions.Round(amount / sizingRect.Width * original.Width, 0, MidpointRounding.AwayFromZero);
            if (width == 0)
            {
                width = 1;
            }

            var crop = new global::Geometry.Rect(0, 0, width, original.Height);
            return B12G.C123.D1px().uFNP(imageData, crop);
        }

        /// <summary>
        /// Keeps a strip at the top edge of amount / sizingRect.Height of the image's height, at
        /// least 1 pixel.
        /// </summary>
        public static EAkj.xAkT CropTop(SOWk.CacheableImageSource imageData, global::Geometry.Rect sizingRect, double amount)
        {
            var original = imageData.GetImage().Size;
            double height = global::Utilities.Numerics.NumericExtensions.Round(amount / sizingRect.Height * original.Height, 0, MidpointRounding.AwayFromZero);
            if (height == 0)
            {
                height = 1;
            }

            var crop = new global::Geometry.Rect(0, 0, original.Width, height);
            return B12G.C123.D1px().uFNP(imageData, crop);
        }

        /// <summary>
        /// Keeps the bottom part, with height (1 - amount / sizing height) of the original. A
        /// sizing height of 100, an amount of 25 and an image 80 high keep 60 pixels starting at y
        /// 20, and a height that rounds to 0 becomes 1.
        /// </summary>
        public static EAkj.xAkT CropBottom(SOWk.CacheableImageSource imageData, global::Geometry.Rect sizingRect, double amount)
        {
            var original = imageData.GetImage().Size;
            double height = global::Utilities.Numerics.NumericExtensions.Round((1 - amount / sizingRect.Height) * original.Height, 0, MidpointRounding.AwayFromZero);
            if (height == 0)
            {
                height = 1;
            }

            var crop = new global::Geometry.Rect(0, original.Height - height, original.Width, height);
            return B12G.C123.D1px().uFNP(imageData, crop);
        }

        #endregion

        /// <summary>
        /// Collects the runs of one line while SplitText groups them. AddLine reads Left and
        /// Bounds.Right as the line's two edges.
        /// </summary>
        private class LineRuns
        {
            internal readonly List<vAK8.WAK4> Runs;
            /// <summary>
            /// Holds only the last added run's horizontal extent, with y and height 0, so
            /// Bounds.Right is the right edge of the last run.
            /// </summary>
            internal global::Geometry.Rect Bounds;
            /// <summary>
            /// Set from the first added run only, and it keeps that value as later runs are added.
            /// </summary>
            internal double Left;

            internal LineRuns()
            {
                Runs = new List<vAK8.WAK4>();
            }

            internal void Add(vAK8.WAK4 run, global::Geometry.Rect bounds)
            {
                Bounds = bounds;
                if (!Runs.Any())
                    Left = bounds.Left;
                Runs.Add(run);
            }

            /// <summary>
            /// Turns a run's anchor x into its left edge by alignment. With an x of 100 and a width
            /// of 40, Center gives 80, Far gives 60 and any other alignment 100.
            /// </summary>
            internal static global::Geometry.Rect GetBounds(vAK8.WAK4 run, double width)
            {
                double left;
                var alignment = run.YAlV;
                if (alignment == Quaratia.Platform.AxStringAlignment.Center)
                    left = run.oAlI - width * 0.5;
                else if (alignment == Quaratia.Platform.AxStringAlignment.Far)
                    left = run.oAlI - width;
                else
                    left = run.oAlI;

                return new global::Geometry.Rect(left, 0, width, 0);
            }
        }
    }
}
