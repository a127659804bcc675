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
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.RichTextServices;
using TextUtil = global::MelsaVan.StringExtensions;
using PointD = global::Geometry.Vector2D;
using ImageData = BmV.ImageAsset;
using DiagramObject = YJv.oJ2;
using BitmapImage = ox7b.IImage;
using RectD = gxqi.Qxqy;
using SizingRect = nxqb.IPointQuad;
using Transform2D = global::Geometry.AffineTransform;
using SizeD = global::Quaratia.SizeD;
using CompoundCommand = gcD.wce;
using CommandEditBase = MelsaVanLib.Edits.CommandEditBase;
using SetPropertiesCommand = eh0.dht;
using L10N = hVv.VV2;
using PlatformServices = AppRuntime.AppHost;
using IMutationPerformer = PM6.RMZ;
using IEditorView = PM6.RMZ;
using EditorDlgs = g0X.r0p;
using ImageDataFactory = lvt.gvv;
using ObjectContainer = gzw.qzn;
using DoubleUtil = global::Quaratia.Platform.MathUtil;
using SvgParser = uxaH.pxad;
using SvgDocument = NxQ0.DxQt;
using SvgElement = sxQR.CWidgetBase;
using SvgGroupElement = hxQV.bxQP;
using VectorishElement = FxQy.CPathDataCommon;
using SvgTextElement = UxQp.AxQW;
using SvgTextSpan = AxQ5.axQg;
using SvgImageElement = fxQU.exQX;
using SvgPathElement = kxQI.VxQ1;
using SvgLineElement = CxQN.cxQ3;
using SvgColoredPathList = vxQD.Path;
using SvgClipPath = yxah.Bxac;
using SvgPaint = SxaK.txaS;

namespace hKg
{
    public static partial class eKU
    {
        /// <summary>
        /// Converts an image to svg and replaces the original image.
        /// </summary>
        /// <param name="editor">The current editor</param>
        /// <param name="selection">The selected object to convert</param>
        internal static void ConvertToSvg(object editor, IEnumerable<DiagramObject> selection)
        {
            // filter to only selected svg images
            IEnumerable<ImageBox> imageBoxesFiltered = selection.OfType<ImageBox>().Where(image => image.Image.IsSvg());

            // go through each image and replace it with the converted objects
            var edits = new List<CommandEditBase>();
            foreach (ImageBox imageBox in imageBoxesFiltered)
            {
                SizingRect imageBoxSizing = imageBox.SizingRect;
                Transform2D rotationMatrix = PointD.CreateRotation(imageBoxSizing.Center, imageBoxSizing.kChT(), imageBoxSizing.aChq());

                try
                {
                    StreamReader mem;
                    try
                    {
                        // read input from the start
                        ImageData image = imageBox.Image;
                        // The stream is rewound because the image's stream may already have been
                        // read.
                        Stream svgStream = image.GetStream();
                        svgStream.Position = 0;
                        mem = new StreamReader(svgStream);
                    }
                    catch (Exception ex)
                    {
                        // Read failures are wrapped so the dialog below shows one message for
                        // them. The image is then skipped and the others still convert.
                        throw new Exception(L10N.DT1g("Failed to read Image"), ex);
                    }
                    // translate SVG into a tree of svg elements
                    var converter = new SvgParser(mem, imageBox.Size);

                    // remove the image being converted
                    edits.Add(Qc5.tcg.K0zl(new List<ImageBox> { imageBox }, imageBox.M0TD(), imageBox.X0TH(), RetainAnn.All));

                    // convert the tree recursively
                    ConvertTree(converter.Graphic, imageBox, imageBoxSizing, rotationMatrix, edits);
                }
                catch (Exception ex)
                {
                    // The message is placed at the image's screen location.
                    EditorDlgs.VswQ(L10N.DT1g("An Image cannot be converted."), L10N.DT1g("Failed to convert an Image to Svg\r\n" + ex.Message), ((IEditorView)editor).PointToScreen(imageBoxSizing.Location), true);
                }
            }

            // apply group of edits
            ((IMutationPerformer)editor).mMUh(new CompoundCommand(edits), true);
        }

        /// <summary>
        /// Converts the text of an svg tree into labels, one for each group of elements with the same style.
        /// </summary>
        /// <param name="tree">The svg tree</param>
        /// <param name="imageBox">The original image</param>
        /// <param name="imageBoxSizing">The sizing attributes of the original image</param>
        /// <param name="rotationMatrix">The rotation as a matrix</param>
        /// <param name="edits">The list of performed edits to append to</param>
        public static void ConvertTextToLabels(object tree, object imageBox, object imageBoxSizing, Transform2D rotationMatrix, List<CommandEditBase> edits)
        {
            DiagramObject image = (DiagramObject)imageBox;
            SizingRect sizing = (SizingRect)imageBoxSizing;
            List<SvgElement> elements = new List<SvgElement>();
            CollectElements(tree, image.Vmsi(), ref elements);
            // Elements are grouped by shared style, and each group becomes one object, added in a
            // single command.
            List<TextRectObject> labels = GetSimilarGroupList(elements).Select(sameStyleGroup => AlignedIntoLabel(image.Vmsi(), sameStyleGroup, sizing, rotationMatrix)).ToList();
            edits.Add(Qc5.tcg.U0zG(labels, image.M0TD(), image.X0TH(), default(PointD), null));
        }

        /// <summary>
        /// Applies conversion from svg elements to vector shapes/labels/images onto the diagram of the original image.
        /// </summary>
        /// <param name="tree">The parent of the svg elements</param>
        /// <param name="imageBox">The original image</param>
        /// <param name="imageBoxSizing">The sizing attributes of the original image</param>
        /// <param name="rotationMatrix">The rotation as a matrix</param>
        /// <param name="edits">The list of performed edits to append to</param>
        public static void ConvertTree(object tree, object imageBox, object imageBoxSizing, Transform2D rotationMatrix, List<CommandEditBase> edits)
        {
            // Layers returns null for empty groups and single-block text. No z-order step is added
            // then.
            DiagramObject result = Layers(tree, imageBox, imageBoxSizing, rotationMatrix, ref edits);
            if (result == null)
            {
                return;
            }
            // take over the interactions of the image and its place in the z order (as A's
            // AddLayeredObjects); a new object of build C has no map until UpdateIxMap makes one
            if (((DiagramObject)imageBox).IxMap != null)
            {
                result.UpdateIxMap();
                result.IxMap.O04s(((DiagramObject)imageBox).IxMap);
            }
            result.UpdateIxMap();
            // The result takes the image's z position, so the converted objects replace it in the
            // stacking order.
            edits.Add(wEP.uEl.fv0S(((DiagramObject)imageBox).M0TD(), result, ((DiagramObject)imageBox).U0TJ()));
        }

        /// <summary>
        /// Reads an svg file and turns its elements into labels for a page.
        /// </summary>
        /// <param name="path">The path of the svg file</param>
        /// <param name="page">The page the labels will be on</param>
        /// <returns>The labels, one for each group of elements with the same style</returns>
        public static List<TextRectObject> LoadLabelsFromSvgFile(object path, object page)
        {
            ObjectContainer targetPage = (ObjectContainer)page;
            SvgDocument graphic;
            using (TextReader reader = File.OpenText((string)path))
            {
                SvgParser converter = new SvgParser(reader, SizeD.Undefined);
                graphic = converter.Graphic;
            }
            List<SvgElement> elements = new List<SvgElement>();
            CollectElements(graphic, targetPage, ref elements);
            // A file load has no image to follow, so the svg viewport is used as the sizing and no
            // rotation is applied.
            return GetSimilarGroupList(elements).Select(sameStyleGroup => AlignedIntoLabel(targetPage, sameStyleGroup, graphic.AmA6, Transform2D.Identity())).ToList();
        }

        private static DiagramObject Layers(object tree, object imageBox, object imageBoxSizing, Transform2D rotationMatrix, ref List<CommandEditBase> edits)
        {
            // if we have a set of elements, they become a layer
            SvgGroupElement group = tree as SvgGroupElement;
            if (group != null)
            {
                // Groups and the document root become layers. The root's layer gets an empty
                // title.
                return GroupLayer(imageBox, imageBoxSizing, rotationMatrix, ref edits, group.KmXA, group.Id);
            }
            // the document root is handled like a group
            SvgDocument document = tree as SvgDocument;
            if (document != null)
            {
                return GroupLayer(imageBox, imageBoxSizing, rotationMatrix, ref edits, document.OmAU, "");
            }
            SvgElement element = tree as SvgElement;
            if (element == null)
            {
                return null;
            }
            SvgTextElement text = element as SvgTextElement;
            if (text == null)
            {
                // shapes and images become a single object
                return StringIntoLabel(imageBox, imageBoxSizing, rotationMatrix, edits, element);
            }
            // text is split into aligned blocks, each of them becoming a label
            List<SvgTextElement> blocks = SplitTextElement(((DiagramObject)imageBox).Vmsi(), text);
            string name = HumanReadableName(text);
            // A text that forms a single block becomes one named label. Null is returned, so the
            // caller adds no z-order or notes step for it.
            if (blocks.Count == 1)
            {
                StringIntoLabel(imageBox, imageBoxSizing, rotationMatrix, edits, blocks[0]).Name = name;
                return null;
            }
            List<DiagramObject> children = new List<DiagramObject>();
            foreach (SvgTextElement block in blocks)
            {
                children.Add(StringIntoLabel(imageBox, imageBoxSizing, rotationMatrix, edits, block));
            }
            Layer newLayer = StorageLayer(imageBox, edits, children);
            newLayer.Name = name;
            return newLayer;
        }

        private static TextRectObject StringIntoLabel(object imageBox, object imageBoxSizing, Transform2D rotationMatrix, List<CommandEditBase> edits, object element)
        {
            ((SvgElement)element).SetProcessed(true);
            TextRectObject label = AlignedIntoLabel(((DiagramObject)imageBox).Vmsi(), new List<SvgElement> { (SvgElement)element }, imageBoxSizing, rotationMatrix);
            edits.Add(Qc5.tcg.U0zG(new List<TextRectObject> { label }, ((DiagramObject)imageBox).M0TD(), ((DiagramObject)imageBox).X0TH(), default(PointD), null));
            return label;
        }

        private static DiagramObject GroupLayer(object imageBox, object imageBoxSizing, Transform2D rotationMatrix, ref List<CommandEditBase> edits, List<SvgElement> incoming, object title)
        {
            if (incoming.Count == 0) // nothing to convert
            {
                return null;
            }
            if (incoming.Count == 1) // a single child needs no layer
            {
                // A lone child gets no wrapping layer and is converted directly.
                return Layers(Flatten(incoming).First(), imageBox, imageBoxSizing, rotationMatrix, ref edits);
            }
            List<DiagramObject> children = new List<DiagramObject>();
            List<SvgElement> flattened = Flatten(incoming).ToList();
            // If flattening leaves a single element, that element takes over the group's id, so it
            // is named after the group.
            if (flattened.Count == 1) // a single child takes over the title
            {
                SvgElement single = flattened.First();
                single.Id = (string)title;
                return Layers(single, imageBox, imageBoxSizing, rotationMatrix, ref edits);
            }
            // recurse through each child
            foreach (SvgElement element in flattened)
            {
                DiagramObject newChild = Layers(element, imageBox, imageBoxSizing, rotationMatrix, ref edits);
                if (newChild != null)
                {
                    children.Add(newChild);
                }
            }
            // A group whose children produced nothing gives no layer.
            if (!children.Any())
            {
                return null;
            }
            Layer newLayer = StorageLayer(imageBox, edits, children);
            newLayer.Name = ((string)title).Replace('-', ' ');
            return newLayer;
        }

        private static Layer StorageLayer(object imageBox, List<CommandEditBase> edits, List<DiagramObject> vectorCandidates)
        {
            Layer newLayer = new Layer(((DiagramObject)imageBox).Vmsi());
            var addLayer = Qc5.tcg.U0zG(new List<Layer> { newLayer }, ((DiagramObject)imageBox).M0TD(), ((DiagramObject)imageBox).X0TH(), default(PointD), null);
            // The layer is added and the children are moved into it through a single command.
            edits.Add(new oEk.iEN(((DiagramObject)imageBox).M0TD(), vectorCandidates, newLayer, addLayer, false, false));
            return newLayer;
        }

        /// <summary>
        /// Builds a vector shape, label or image from svg elements with the same style
        /// </summary>
        /// <param name="page">The container in which the object will be</param>
        /// <param name="elements">The svg elements to be described in the object</param>
        /// <param name="userLocationAdjustment">The sizing of the original image</param>
        /// <param name="rotationMatrix">The original image's rotation</param>
        /// <returns>The new object</returns>
        private static TextRectObject AlignedIntoLabel(object page, List<SvgElement> elements, object userLocationAdjustment, Transform2D rotationMatrix)
        {
            SvgElement first = elements.First();
            VectorishElement vectorish = first as VectorishElement;
            SvgImageElement svgImage = first as SvgImageElement;
            if (vectorish != null)
            {
                SvgPaint stroke = vectorish.StrokeFill;
                double strokeWidth = vectorish.StrokeWidth;
                SvgPaint fill = vectorish.Fill;
                VectorShape shape;
                if (!(vectorish is SvgTextElement))
                {
                    // a vector with border, fill and shadows
                    shape = new VectorShape((ObjectContainer)page, Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);
                    // A NaN stroke width means no border.
                    shape.BorderWidth = DoubleUtil.IsNaN(strokeWidth) ? 0d : strokeWidth;
                    PromoteLabel(elements, shape);
                    shape.Fill = fill == null ? hxuX.Dxup.VWuF() : fill.YChF(shape.SizingRect);
                    shape.BorderFill = stroke == null ? hxuX.Dxup.VWuF() : stroke.YChF(shape.SizingRect);

                    // copy border dash pattern
                    double[] border = null;
                    // Dash lengths are stored as multiples of the border width. Example: a dash of
                    // 6 on a width of 2 becomes 3. A near-zero width skips this step and avoids
                    // dividing by zero.
                    if (!DoubleUtil.IsNearZero(shape.BorderWidth, 1e-05) && vectorish.StrokeDashArray != null)
                    {
                        border = vectorish.StrokeDashArray.Select(dashLength => dashLength / shape.BorderWidth).ToArray();
                    }
                    shape.LinePattern = Strokes.StrokePen.GuessLineStyle(border);

                    // copy shadows, default to none
                    shape.r00O().SetProp(PName.OUTER_SHADOW, vectorish.StrokeStyle ?? new Uxqk.uxqN(false, 0d, 0d, 10d, 0d, null));
                    shape.r00O().SetProp(PName.INNER_SHADOW, vectorish.FillStyle ?? new Uxqk.uxqN(false, 0d, 0d, 10d, 0d, null));

                    // default line end styles, copy opacity, set visibility
                    shape.r00O().LineEnds = new VxT4.pxTL(ArrowStyle.None, ArrowStyle.None);
                    shape.r00O().SetProp(PName.CORNER_VISIBILITY, Position.All);
                    shape.r00O().SetProp(PName.BORDER_VISIBILITY, Position.All);
                    shape.r00O().SetProp(PName.OPACITY, vectorish.Opacity);
                }
                else // text becomes a paragraph label
                {
                    shape = new VectorShape((ObjectContainer)page, Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
                    PromoteLabel(elements, shape);
                }
                AdjustLabelAndUser(userLocationAdjustment, rotationMatrix, shape, first); // apply location changes + rotation
                return shape;
            }
            if (svgImage != null)
            {
                SizingRect imageSizing = svgImage.TransformedGeometry.Cmpo();
                SvgClipPath clipPath = svgImage.RmXF;
                List<VectorishElement> clipShapes = clipPath == null ? null : clipPath.IWgM;
                // Clip shapes are marked processed so they are not converted again as separate
                // objects.
                if (clipShapes != null && svgImage.RmXF.IWgM.Any())
                {
                    // build the clip outline to cut the image down to
                    VectorShape clip = new VectorShape((ObjectContainer)page, Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);
                    clip.SetRotation(imageSizing.Rotation, imageSizing.Rotation);
                    List<SvgElement> clipElements = svgImage.RmXF.IWgM.Select(shape => (SvgElement)shape).ToList();
                    foreach (SvgElement clipElement in clipElements)
                    {
                        clipElement.SetProcessed(true);
                    }
                    PromoteLabel(clipElements, clip);
                    SizingRect clipSizing = clip.SizingRect;
                    // The image's sizing and bitmap are cut down to the clip outline before the
                    // image box is created.
                    FitImageToClip(ref imageSizing, clipSizing, svgImage);
                }
                ImageBox imageBox = new ImageBox((ObjectContainer)page);
                // Passing true keeps the original data alongside the converted image.
                imageBox.Image = IyKk(svgImage.dmX9, svgImage.pmXd, svgImage.xmXH, true);
                imageBox.j0hZ(imageSizing.RCh7(), false);
                imageBox.SetRotation(imageSizing.Rotation, imageSizing.Rotation);
                AdjustLabelAndUser(userLocationAdjustment, rotationMatrix, imageBox, first);
                return imageBox;
            }
            // Elements that are neither vectors nor images become an empty image box.
            return new ImageBox((ObjectContainer)page);
        }

        private static void AdjustLabelAndUser(object userLocationAdjustment, Transform2D rotationMatrix, object shape, object element)
        {
            DiagramObject label = (DiagramObject)shape;
            // set label location to original image location, following the image rotation
            label.q0h3(GetCombinedLabelSizingLocation(label.Rect, userLocationAdjustment, rotationMatrix), false, true);
            // set label rotation to combination of current rotation + original image rotation
            double angle = ((SizingRect)userLocationAdjustment).Rotation + label.Rotation;
            label.SetRotation(angle, angle);
            // name the label after the svg element
            label.Name = HumanReadableName(element);
        }

        /// <summary>
        /// Make a name human-readable from an svg element
        /// </summary>
        /// <param name="controlled">the svg element to check the id for</param>
        /// <returns>the element name in a human-readable format</returns>
        private static string HumanReadableName(object controlled)
        {
            SvgElement element = (SvgElement)controlled;
            // a guid id is no good as a name, use the element's name then
            string name = Guid.TryParse(element.Id, out _) ? element.ReferenceName : element.Id;
            return name?.Replace('-', ' ') ?? "";
        }

        /// <summary>
        /// Cuts an image down to its clip outline and adjusts its sizing accordingly
        /// </summary>
        /// <param name="imageSizing">The sizing of the image</param>
        /// <param name="clipSizing">The sizing of the clip outline</param>
        /// <param name="image">The svg image element</param>
        private static void FitImageToClip(ref SizingRect imageSizing, object clipSizing, object image)
        {
            SvgImageElement svgImage = (SvgImageElement)image;
            double rotation = imageSizing.Rotation;
            // An unrotated image and clip are both reduced to plain rectangles before the insets
            // are measured.
            if (DoubleUtil.IsNearZero(rotation, 1e-05))
            {
                // without rotation both are plain rectangles
                imageSizing = (SizingRect)imageSizing.RCh7();
                clipSizing = ((SizingRect)clipSizing).RCh7();
            }
            PointD leadingInset;
            PointD trailingInset;
            SxqS.SxqM.QWyL(imageSizing, clipSizing, out leadingInset, out trailingInset);
            // For this scale mode, the image is re-cropped to its full size, which keeps it whole
            // instead of clipping it.
            if (svgImage.XmXV == Overflow.Visible)
            {
                // keep the whole image
                BitmapImage bitmap = svgImage.dmX9;
                try
                {
                    svgImage.dmX9 = PlatformServices.DebugConsole.Crop(ImageDataFactory.LvCe(bitmap, "", -1d, true), new RectD(PointD.Zero, bitmap.Size));
                }
                finally
                {
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
                return;
            }
            // The insets are clamped into the unit rectangle as fractions of the image. The
            // trailing inset is negative, so it is clamped by negating it twice.
            PointD start = leadingInset.Clamp(RectD.LWyF);
            PointD end = -(-trailingInset).Clamp(RectD.LWyF);
            double maxStart = Math.Max(start.X, start.Y);
            double minEnd = Math.Min(end.X, end.Y);
            // A leading inset of at least 1, or a trailing inset of at most -1, means the clip
            // covers none of the image.
            if (maxStart > 1d || DoubleUtil.IsOne(maxStart, 1e-05) || minEnd < -1d || DoubleUtil.AreClose(minEnd, -1d, 1e-05))
            {
                // the clip hides the whole image
                BitmapImage hidden = svgImage.dmX9;
                try
                {
                    // A fully clipped image is reduced to a one-unit crop and a one-unit sizing.
                    svgImage.dmX9 = PlatformServices.DebugConsole.Crop(ImageDataFactory.LvCe(hidden, "", -1d, true), RectD.LWyF);
                }
                finally
                {
                    if (hidden != null)
                    {
                        hidden.Dispose();
                    }
                }
                imageSizing = (SizingRect)new RectD(imageSizing.Location, SizeD.One);
                return;
            }
            // The same fractional insets cut both the bitmap pixels and the image sizing, so the
            // two stay proportional.
            RectD imageRect = new RectD(PointD.Zero, svgImage.dmX9.Size);
            RectD cropRect = imageRect.ApplyInsets(start, end);
            RectD clippedRect = imageSizing.LChv(start, end);
            // The old bitmap is disposed only after its replacement has been assigned, so the
            // cropped copy is taken from it while it is still live.
            BitmapImage original = svgImage.dmX9;
            try
            {
                svgImage.dmX9 = PlatformServices.DebugConsole.Crop(ImageDataFactory.LvCe(original, "", -1d, true), cropRect);
            }
            finally
            {
                if (original != null)
                {
                    original.Dispose();
                }
            }
            // The clipped rectangle gets the original rotation back.
            imageSizing = new SxqS.SxqM(clippedRect, clippedRect.Center, rotation);
        }

        private static PointD GetCombinedLabelSizingLocation(object labelRect, object userLocationAdjustment, Transform2D rotationMatrix)
        {
            SizingRect rect = (SizingRect)labelRect;
            SizingRect userSizing = (SizingRect)userLocationAdjustment;
            // With no rotation, the label only needs shifting by the image location.
            if (DoubleUtil.IsZero(userSizing.Rotation))
            {
                // no rotation, just offset by the image location
                return rect.Location + userSizing.Location;
            }
            // rotate the label center around the image
            PointD center = rect.Center + userSizing.Location;
            // The shifted center is rotated around the image, then moved back by half the label
            // size, because the location is the top-left corner.
            return rotationMatrix * center - new PointD(rect.Width * 0.5, rect.Height * 0.5);
        }

        /// <summary>
        /// Applies elements to a vector shape
        /// </summary>
        /// <param name="content">The elements to be included in the vector shape</param>
        /// <param name="vector">The current vector shape</param>
        private static void PromoteLabel(List<SvgElement> content, object vector)
        {
            // if we have one element in the vector
            if (content.Count() == 1)
            {
                ((VectorShape)vector).FromVectorishElement((object)content.First() as VectorishElement);
                return;
            }
            // otherwise combine the outlines of all elements
            List<List<CxA6.lxAZ>> list = new List<List<CxA6.lxAZ>>();
            foreach (SvgElement item in content)
            {
                SvgPathElement path = (object)item as SvgPathElement;
                if (path != null)
                {
                    list.Add(path.tmXX(true).ToList());
                }
                SvgColoredPathList svgColoredPathList = (object)item as SvgColoredPathList;
                if (svgColoredPathList != null)
                {
                    list.AddRange(svgColoredPathList.Outlines);
                }
                // A line becomes a two-point path, where only the start point is flagged true.
                SvgLineElement line = (object)item as SvgLineElement;
                if (line != null)
                {
                    PointD start;
                    PointD end;
                    line.GetTransformedPoints(out start, out end);
                    List<CxA6.lxAZ> items = new List<CxA6.lxAZ>();
                    items.Add(new CxA6.lxAZ(start, true));
                    items.Add(new CxA6.lxAZ(end, false));
                    list.Add(items);
                }
            }
            ((VectorShape)vector).SetLocSizeAndControlPoints(list, false);
        }

        /// <summary>
        /// Get groups of neighbouring shapes with the same style that don't overlap
        /// </summary>
        /// <param name="content">The elements to be sorted into groups</param>
        /// <returns>An enumerable of lists containing shapes with the same style</returns>
        private static IEnumerable<List<SvgElement>> GetSimilarGroupList(List<SvgElement> content)
        {
            List<List<SvgElement>> groupList = new List<List<SvgElement>>();
            // Empty input yields no groups. Otherwise every element lands in exactly one group, in
            // input order.
            if (!content.Any())
            {
                return groupList;
            }
            SvgElement element = content.First();
            List<SvgElement> group = new List<SvgElement> { element };
            VectorishElement node = (object)element as VectorishElement;
            bool nodeIsVector = node != null;
            foreach (SvgElement item in content.Skip(1))
            {
                VectorishElement vectorish = (object)item as VectorishElement;
                bool itemIsVector = vectorish != null;
                // An item joins the current group only if both it and the preceding element are
                // vectors with the same style, and it intersects none of the group's bounds. Style
                // is compared with the immediately preceding element, not the group's first.
                if (nodeIsVector && itemIsVector && HasSameStyle(node, vectorish) && !group.Any(other => vectorish.Geometry.MChw(other.Geometry)))
                {
                    group.Add(item);
                }
                else
                {
                    groupList.Add(group);
                    group = new List<SvgElement> { item };
                }
                // The comparison element moves on with every item, whether or not it joined.
                node = vectorish;
                nodeIsVector = itemIsVector;
            }
            groupList.Add(group);
            return groupList;
        }

        /// <summary>
        /// Checks fill, stroke, stroke width and opacity of two elements
        /// </summary>
        /// <param name="current">the current element</param>
        /// <param name="incoming">the element to compare with</param>
        /// <returns>If the element is to be merged into the same group</returns>
        private static bool HasSameStyle(object current, object incoming)
        {
            VectorishElement a = (VectorishElement)current;
            VectorishElement b = (VectorishElement)incoming;
            // Widths and opacity are compared within 1e-05, so rounding noise from parsing does
            // not split groups.
            return SvgPaint.uWiy(a.Fill, b.Fill)
                && SvgPaint.uWiy(a.StrokeFill, b.StrokeFill)
                && DoubleUtil.AreClose(a.StrokeWidth, b.StrokeWidth, 1e-05)
                && DoubleUtil.AreClose(a.Opacity, b.Opacity, 1e-05);
        }

        private static void CollectElements(object tree, object container, ref List<SvgElement> result)
        {
            SvgGroupElement group = tree as SvgGroupElement;
            if (group != null)
            {
                foreach (SvgElement child in Flatten(group.KmXA))
                {
                    CollectElements(child, container, ref result);
                }
                return;
            }
            SvgDocument document = tree as SvgDocument;
            if (document != null)
            {
                foreach (SvgElement child in document.OmAU)
                {
                    CollectElements(child, container, ref result);
                }
                return;
            }
            SvgElement element = tree as SvgElement;
            if (element == null)
            {
                return;
            }
            SvgTextElement text = (object)element as SvgTextElement;
            if (text == null)
            {
                element.SetProcessed(true);
                result.Add(element);
                return;
            }
            // text is split into aligned blocks
            List<SvgTextElement> blocks = SplitTextElement(container, text);
            foreach (SvgTextElement block in blocks)
            {
                block.SetProcessed(true);
            }
            result.AddRange(blocks);
        }

        /// <summary>
        /// Splits a text element into blocks of spans that form aligned lines
        /// </summary>
        /// <param name="container">The container used to measure the spans</param>
        /// <param name="textElement">The text element to split</param>
        /// <returns>The text blocks</returns>
        public static List<SvgTextElement> SplitTextElement(object container, object textElement)
        {
            SvgTextElement text = (SvgTextElement)textElement;
            // Text with no spans is returned unchanged as a single block.
            if (!text.YmXC.Any())
            {
                return new List<SvgTextElement> { text };
            }
            // spans without a position continue at the previous position
            PointD location = text.Geometry.Location;
            double x = location.X;
            location = text.Geometry.Location;
            PointD position = SvgParser.CreatePoint(x, location.Y);
            SvgTextSpan firstSpan = text.YmXC[0];
            // The first span falls back to the text's bounding location when its coordinates are
            // NaN.
            if (DoubleUtil.IsNaN(firstSpan.MmX6))
            {
                firstSpan.MmX6 = position.X;
            }
            if (DoubleUtil.IsNaN(firstSpan.GmXr))
            {
                firstSpan.GmXr = position.Y;
            }
            // Spans with no X or Y inherit the last known position, so later bounds and line
            // offsets have real coordinates. A span's own value updates the running position.
            foreach (SvgTextSpan span in text.YmXC.Skip(1))
            {
                if (!DoubleUtil.IsNaN(span.MmX6))
                {
                    position.X = span.MmX6;
                }
                else
                {
                    span.MmX6 = position.X;
                }
                if (!DoubleUtil.IsNaN(span.GmXr))
                {
                    position.Y = span.GmXr;
                }
                else
                {
                    span.GmXr = position.Y;
                }
            }

            SvgTextSpan previous = text.YmXC.First();
            TextLine line = new TextLine();
            List<TextLine> lines = new List<TextLine> { line };
            // shape used to measure the span widths
            VectorShape measure = new VectorShape((ObjectContainer)container, Quaratia.Platform.Shape.Paragraph, "", VectorLegacyType.None, true);
            // The text is laid out in a scratch paragraph shape only to measure each span's width.
            // Height comes from the font's line height.
            measure.FitTextSpanToSize(previous.ImX2(1d));
            SizeD spanSize = new SizeD(measure.Width, previous.Font.nm5U());
            List<SvgTextElement> result = new List<SvgTextElement>();
            RectD spanBounds = TextLine.GetSpanBounds(previous, spanSize.Width);
            line.Add(previous, spanBounds);
            double lineHeight = text.bmXo;
            foreach (SvgTextSpan span in text.YmXC.Skip(1))
            {
                bool joined = false;
                measure.FitTextSpanToSize(span.ImX2(1d));
                spanSize = new SizeD(measure.Width, span.Font.nm5U());
                spanBounds = TextLine.GetSpanBounds(span, spanSize.Width);
                // Only spans of equal font size can join a block. A size change always starts a
                // new block.
                if (DoubleUtil.AreClose(previous.Font.nm5U(), span.Font.nm5U(), 1e-05))
                {
                    // how many lines the span is below the previous one
                    double lineOffset;
                    // Without a line height, the first vertical step between same-size spans
                    // defines it. Equal Y means the same line.
                    if (DoubleUtil.IsNaN(lineHeight))
                    {
                        if (DoubleUtil.IsNearZero(span.GmXr - previous.GmXr, 1e-05))
                        {
                            lineOffset = 0d;
                        }
                        else
                        {
                            lineOffset = 1d;
                            lineHeight = span.GmXr - previous.GmXr;
                        }
                    }
                    else
                    {
                        // With a known line height, the vertical distance is expressed in lines.
                        // Example: spans 24 apart with height 20 give 1.2, which falls outside
                        // both windows and so starts a new block.
                        lineOffset = (span.GmXr - previous.GmXr) / lineHeight;
                    }
                    // An offset of 1 to 1.1 lines counts as the next line of the same block. A
                    // newline is appended to the previous span only if it does not already end
                    // with one.
                    if (lineOffset >= 1d && lineOffset <= 1.1)
                    {
                        // the next line of the same block
                        int length = previous.dmXN.Length;
                        int newLineLength = Environment.NewLine.Length;
                        if (length < newLineLength || !previous.dmXN.Substring(length - newLineLength, newLineLength).Equals(Environment.NewLine))
                        {
                            previous.dmXN = previous.dmXN + Environment.NewLine;
                        }
                        line = new TextLine();
                        lines.Add(line);
                        joined = true;
                    }
                    // The span continues the current line only when it sits within a tenth of a
                    // line vertically and starts no more than half a line height before the
                    // previous span's right edge. Overlapping spans start a new block.
                    if (lineOffset >= 0d && lineOffset <= 0.1 && line.LastBounds.Right <= spanBounds.Left + span.Font.nm5U() * 0.5)
                    {
                        // continues the same line
                        joined = true;
                    }
                }
                if (!joined)
                {
                    // start a new block
                    AddTextElement(lines, result, lineHeight);
                    line = new TextLine();
                    lines = new List<TextLine> { line };
                    // Each block learns its own line height, so the height is reset to the
                    // element's value for the next block.
                    lineHeight = text.bmXo;
                }
                line.Add(span, spanBounds);
                previous = span;
            }
            AddTextElement(lines, result, lineHeight);
            // Every block inherits the transform of the source text element.
            foreach (SvgTextElement block in result)
            {
                block.Transform = text.Transform;
            }
            return result;
        }

        private static void AddTextElement(List<TextLine> lines, List<SvgTextElement> result, double lineHeight)
        {
            List<double> lefts = new List<double>();
            List<double> centers = new List<double>();
            List<double> rights = new List<double>();
            List<SvgTextSpan> spans = new List<SvgTextSpan>();
            foreach (TextLine line in lines)
            {
                spans.AddRange(line.Spans);
                lefts.Add(line.Left);
                double lineRight = line.LastBounds.Right;
                rights.Add(lineRight);
                centers.Add((line.Left + lineRight) * 0.5);
            }
            SvgTextSpan first = spans.First();
            // the alignment with the least varying edge wins
            double meanOfSquares;
            double x = Mean(lefts, out meanOfSquares);
            // The variance is computed as E[x²] - E[x]².
            double variance = meanOfSquares - x * x;
            AxStringAlignment alignment = AxStringAlignment.Near;
            double rightX = Mean(rights, out meanOfSquares);
            double rightVariance = meanOfSquares - rightX * rightX;
            if (rightVariance < variance)
            {
                x = rightX;
                variance = rightVariance;
                alignment = AxStringAlignment.Far;
            }
            double centerX = Mean(centers, out meanOfSquares);
            double centerVariance = meanOfSquares - centerX * centerX;
            if (centerVariance < variance)
            {
                x = centerX;
                alignment = AxStringAlignment.Center;
            }
            // A block that never measured a line height falls back to the font's line height.
            if (DoubleUtil.IsNaN(lineHeight))
            {
                lineHeight = first.Font.nm5U();
            }
            SvgTextElement text = new SvgTextElement(new RectD(x, first.GmXr, 1d, 1d), first.Font, alignment, double.NaN, (SvgPaint)null, (double[])null, (SvgPaint)null, FillRuleSvg.Unspecified);
            text.YmXC = spans;
            text.bmXo = lineHeight;
            result.Add(text);
        }

        private static double Mean(List<double> values, out double meanOfSquares)
        {
            double sum = values.Sum();
            double sumOfSquares = values.Select(position => position * position).Sum();
            int count = values.Count;
            // An empty list divides by zero here. The callers always pass at least one line.
            meanOfSquares = sumOfSquares / count;
            return sum / count;
        }

        private static IEnumerable<SvgElement> Flatten(IEnumerable<SvgElement> elements)
        {
            return SvgDocument.FmAV(elements, true);
        }

        /// <summary>
        /// A line of text spans, remembering where it starts and where its last span ends
        /// </summary>
        private class TextLine
        {
            internal readonly List<SvgTextSpan> Spans;
            internal RectD LastBounds;
            internal double Left;

            internal TextLine()
            {
                Spans = new List<SvgTextSpan>();
            }

            internal void Add(SvgTextSpan span, RectD bounds)
            {
                LastBounds = bounds;
                if (!Spans.Any())
                {
                    Left = bounds.Left;
                }
                Spans.Add(span);
            }

            internal static RectD GetSpanBounds(object span, double width)
            {
                SvgTextSpan textSpan = (SvgTextSpan)span;
                double left;
                AxStringAlignment alignment = textSpan.XmXY;
                if (alignment == AxStringAlignment.Center)
                {
                    left = textSpan.MmX6 - width * 0.5;
                }
                else if (alignment == AxStringAlignment.Far)
                {
                    left = textSpan.MmX6 - width;
                }
                else
                {
                    left = textSpan.MmX6;
                }
                return new RectD(left, 0d, width, 0d);
            }
        }
    }
}
