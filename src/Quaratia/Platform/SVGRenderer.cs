/*
 * Builds an SVG document with LINQ to XML by turning graphics calls (images, lines, paths, fills,
 * text, clips, shadows, opacity) into elements. Each drawn element goes to the list on top of a
 * stack of element lists. The bottom of that stack holds the final content, and the layers above
 * it are later wrapped into group elements. Reusable pieces such as clip paths, filters, shared
 * images and shadow groups are gathered in a separate definitions list. Transforms, clips and
 * opacity layers are recorded as an ordered list of operations in a saveable state object.
 * GetSvgDocument finally writes the definitions, the content, any HTML text and the view box into
 * the document root.
 */
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AxColor = global::XrKJ.WrKo;
using AxFont = global::orKY.DrKi;
using AxBrush = global::PrKP.xrK4;
using AxImage = global::BrbP.Jrb4;
using AxPen = global::Rendering.Stroke;

namespace Quaratia.Platform
{
    /// <summary>
    /// Renders drawing operations into an SVG document.
    /// </summary>
    public partial class SVGRenderer : AxGraphicsBase, IAxGraphics, IDisposable
    {
        /// <summary>
        /// Content at the bottom of parentGNodeStack. It is moved into the root, or into the
        /// view-transform group, when the document is built.
        /// </summary>
        private readonly List<XElement> rootElements;
        /// <summary>
        /// Definition elements (clip paths, filters, shared images, shadow groups) written into one
        /// definitions element by AppendDefinitions.
        /// </summary>
        private readonly List<XElement> resourceList;
        /// <summary>
        /// Elements drawn while a shadow is on. AddElement sends them here, and EndShadow moves
        /// them into a group definition.
        /// </summary>
        private readonly List<XElement> shadowElements;
        /// <summary>
        /// Union of everything drawn, or the bounds given by SetBounds. It stays Empty until the
        /// first expansion, and while it is empty GetSvgDocument adds no size or view box
        /// attributes.
        /// </summary>
        private AxRectangleF renderBounds;
        /// <summary>
        /// Owned by this renderer, or shared with another renderer when built with the two-argument
        /// constructor.
        /// </summary>
        private readonly XDocument svgDoc;
        /// <summary>
        /// Stack of target lists. CurrentElements is always its top; PushStream and SetOpacity push
        /// new layers, and PopStream wraps the top layer into a group.
        /// </summary>
        private readonly Stack<List<XElement>> parentGNodeStack;
        /// <summary>
        /// Ordered transform, clip and opacity operations. Save copies it and Restore swaps it back
        /// in.
        /// </summary>
        private SvgGraphicsState state;
        /// <summary>
        /// Set to Stretchy by SetOrigin. In Stretchy mode images are embedded inline and SetViewBox
        /// writes only the size attributes.
        /// </summary>
        public ViewBoxMode BoxMode;
        private LineHeightOptions lineHeightOptions;
        /// <summary>
        /// Empty until SetOrigin runs. ViewTransformElement sets it to zero when only viewTransform
        /// needs applying.
        /// </summary>
        private AxPointF origin;
        /// <summary>
        /// Identity unless SetBounds sees a rotation. It is combined with the origin offset in
        /// ViewMatrix.
        /// </summary>
        private AxMatrix viewTransform;
        /// <summary>
        /// HTML text gathered by AppendHtml and Merge, and added as one element when the document
        /// is built.
        /// </summary>
        private StringBuilder currentHtml;
        private bool highQualityMode;
        private AxColorFilter colorFilter;
        /// <summary>
        /// Maps the hash of an encoded image to the id of its shared definition, so each distinct
        /// image is stored once outside Stretchy mode.
        /// </summary>
        private readonly Dictionary<string, string> resourceFileNameToIdMap;
        /// <summary>
        /// Remembers the clip path element for the current clip state and reuses identical ones
        /// across clip changes.
        /// </summary>
        private readonly ClipPathCache clipPathCache;
        private bool ignoreShadows;
        private AxShadow shadow;
        private AxRectangleF shadowBounds;
        /// <summary>
        /// Only stored and returned by ScaleOffset; nothing shown here reads it.
        /// </summary>
        private double scaleOffset;
        private bool letterBoxScalePage;
        private bool ignoreOpacity;

        public LineHeightOptions LineHeightOptions
        {
            get
            {
                return lineHeightOptions;
            }
            private set
            {
                lineHeightOptions = value;
            }
        }

        /// <summary>
        /// Creates a fresh document whose root element is in the SVG namespace and carries one
        /// string-table attribute.
        /// </summary>
        public SVGRenderer(LineHeightOptions qLineHeightOptions)
            : this()
        {
            svgDoc = new XDocument();
            XElement svgRoot = new XElement(SvgHelper.SvgNamespace + StringTable.Get(516862));
            AddAttribute(svgRoot, StringTable.Get(115150), StringTable.Get(517916));
            svgDoc.Add(svgRoot);
            LineHeightOptions = qLineHeightOptions;
        }

        /// <summary>
        /// Shares the target's document, so building this renderer's output writes into the
        /// target's root rather than into a new document.
        /// </summary>
        public SVGRenderer(LineHeightOptions qLineHeightOptions, SVGRenderer target)
            : this()
        {
            LineHeightOptions = qLineHeightOptions;
            svgDoc = target.svgDoc;
        }

        /// <summary>
        /// Sets up empty lists, an identity view transform, a default shadow and an empty state.
        /// The shadow is off, with zero offsets, blur 10 and no color. The root list is pushed as
        /// the only stack entry, so CurrentElements starts at the root.
        /// </summary>
        public SVGRenderer()
        {
            origin = AxPointF.Empty;
            viewTransform = AxMatrix.Identity();
            resourceFileNameToIdMap = new Dictionary<string, string>();
            shadow = new AxShadow(false, 0, 0, 10, 0, null);
            rootElements = new List<XElement>();
            parentGNodeStack = new Stack<List<XElement>>();
            parentGNodeStack.Push(rootElements);
            shadowElements = new List<XElement>();
            resourceList = new List<XElement>();
            state = new SvgGraphicsState { Operations = new List<SvgStateOperation>() };
            renderBounds = AxRectangleF.Empty;
            clipPathCache = new ClipPathCache();
        }

        private void AppendRootElements(XElement target)
        {
            foreach (XElement element in rootElements)
            {
                target.Add(element);
            }
        }

        /// <summary>
        /// Writes nothing when there are no definitions, so documents without resources get no
        /// empty definitions element.
        /// </summary>
        private void AppendDefinitions(XElement target)
        {
            if (!resourceList.Any())
            {
                return;
            }

            XElement defs = new XElement(SvgHelper.SvgNamespace + StringTable.Get(517926));
            foreach (XElement definition in resourceList)
            {
                defs.Add(definition);
            }
            target.Add(defs);
        }

        /// <summary>
        /// Null is ignored, because builders may return no definitions through their out parameter.
        /// </summary>
        private void AddDefinition(XElement definition)
        {
            if (definition != null)
            {
                resourceList.Add(definition);
            }
        }

        private List<XElement> CurrentElements
        {
            get
            {
                return parentGNodeStack.Peek();
            }
        }

        /// <summary>
        /// Serializes the whole document into a memory stream. This goes through GetSvgDocument, so
        /// it also appends content to the root.
        /// </summary>
        public AxResourceStream ToResourceStream()
        {
            MemoryStream stream = new MemoryStream();
            GetSvgDocument().Save(stream);
            return new AxResourceStream(stream, StringTable.Get(2606), null, true);
        }

        /// <summary>
        /// Builds a reference string from the element's id-style attribute (string-table key). The
        /// element must already carry that attribute, for example through SvgHelper.EnsureId.
        /// </summary>
        private static string UrlOf(XElement element)
        {
            return UrlReference(element.Attribute(StringTable.Get(52506)).Value);
        }

        /// <summary>
        /// Wraps an id between a fixed prefix and suffix to form the reference text used in filter
        /// and clip attributes.
        /// </summary>
        private static string UrlReference(string id)
        {
            return string.Concat(StringTable.Get(517938), id, StringTable.Get(21124));
        }

        /// <summary>
        /// Switching to Stretchy here also makes images embed inline and leaves out the view box
        /// attributes.
        /// </summary>
        public void SetOrigin(AxPointF point)
        {
            BoxMode = ViewBoxMode.Stretchy;
            origin = point;
        }

        /// <summary>
        /// Returns null when no origin was set and the view transform is identity, so content goes
        /// straight into the root. If only the view transform is set, the origin is set to zero so
        /// ViewMatrix has a value to translate by.
        /// </summary>
        private XElement ViewTransformElement
        {
            get
            {
                if (origin.IsEmpty())
                {
                    if (viewTransform.IsIdentity())
                    {
                        return null;
                    }
                    origin = AxPointF.Zero;
                }
                return CreateGroup(ViewMatrix);
            }
        }

        /// <summary>
        /// A group element with a transform attribute; an identity matrix produces a group with no
        /// transform attribute.
        /// </summary>
        private static XElement CreateGroup(AxMatrix transform)
        {
            XElement group = new XElement(SvgHelper.SvgNamespace + StringTable.Get(291470));
            ApplyTransform(transform, group);
            return group;
        }

        /// <summary>
        /// Moves the origin to (0,0) and then applies viewTransform. For example, origin (50,20)
        /// turns a point at (50,20) into (0,0) before the view transform.
        /// </summary>
        private AxMatrix ViewMatrix
        {
            get
            {
                return AxMatrix.Translation(-origin.X, -origin.Y) * viewTransform;
            }
        }

        /// <summary>
        /// The reference attribute lives in the XLink namespace, which AppendContent declares on
        /// the root.
        /// </summary>
        private static XElement CreateUse(string id)
        {
            XElement use = new XElement(SvgHelper.SvgNamespace + StringTable.Get(517952));
            use.Add(new XAttribute(SvgHelper.XLinkNamespace + StringTable.Get(327382), string.Concat(StringTable.Get(33200), id)));
            return use;
        }

        /// <summary>
        /// Each call adds the definitions, the drawn elements and any HTML to the root again, then
        /// sets size and view box attributes from renderBounds if any drawing or bounds were
        /// recorded.
        /// </summary>
        public XDocument GetSvgDocument()
        {
            XElement svgRoot = svgDoc.Root;
            AppendContent(svgRoot, ViewTransformElement);
            if (currentHtml != null)
            {
                XElement html = new XElement(SvgHelper.SvgNamespace + StringTable.Get(272372));
                html.Add(currentHtml.ToString());
                svgRoot.Add(html);
            }
            if (!renderBounds.IsEmpty())
            {
                SetViewBox(svgRoot);
            }
            return svgDoc;
        }

        /// <summary>
        /// Definitions are written before the content. When a view group exists, every root element
        /// goes inside it, so the origin and view transform apply to all of it. The XLink prefix is
        /// declared once, so use references serialize with that prefix.
        /// </summary>
        private void AppendContent(XElement svgRoot, XElement group)
        {
            AppendDefinitions(svgRoot);
            if (group != null)
            {
                AppendRootElements(group);
                svgRoot.Add(group);
            }
            else
            {
                AppendRootElements(svgRoot);
            }

            if (svgRoot.Attribute(XNamespace.Xmlns + StringTable.Get(517522)) == null)
            {
                svgRoot.Add(new XAttribute(XNamespace.Xmlns + StringTable.Get(517522), SvgHelper.XLinkNamespace));
            }
        }

        /// <summary>
        /// Writes the other renderer's definitions straight into this root rather than into
        /// resourceList. Its content goes through AddElement one by one when the transform is
        /// identity, or inside one transformed group otherwise, so a shadow that is on here also
        /// captures merged content.
        /// </summary>
        private void MergeInto(SVGRenderer other, AxMatrix transform)
        {
            XElement svgRoot = svgDoc.Root;
            other.AppendDefinitions(svgRoot);
            if (transform.IsIdentity())
            {
                foreach (XElement element in other.rootElements)
                {
                    AddElement(element);
                }
            }
            else
            {
                XElement group = CreateGroup(transform);
                other.AppendRootElements(group);
                AddElement(group);
            }

            if (svgRoot.Attribute(XNamespace.Xmlns + StringTable.Get(517522)) == null)
            {
                svgRoot.Add(new XAttribute(XNamespace.Xmlns + StringTable.Get(517522), SvgHelper.XLinkNamespace));
            }
        }

        /// <summary>
        /// The merged content is placed at bounds.Location after the given transform. The other
        /// renderer's HTML is adopted when this one has none, or appended after this one's.
        /// </summary>
        public void Merge(SVGRenderer other, AxSizeF size, AxRectangleF bounds, AxMatrix transform)
        {
            MergeInto(other, transform * AxMatrix.Translation(bounds.Location.X, bounds.Location.Y));
            if (currentHtml == null)
            {
                currentHtml = other.currentHtml;
            }
            else if (other.currentHtml != null)
            {
                currentHtml.Append(other.currentHtml);
            }
        }

        /// <summary>
        /// The first call adopts the rectangle as is. Later calls take a union that passes false as
        /// the third argument, unlike ExpandBounds.
        /// </summary>
        public void IncludeBounds(IAxBounds bounds)
        {
            AxRectangleF boundingRect = bounds.BoundingRect;
            renderBounds = renderBounds.IsEmpty() ? boundingRect : RectUtil.Union(renderBounds, boundingRect, false);
        }

        /// <summary>
        /// For rotations beyond 1e-05, the view transform maps the rotated box onto its unrotated
        /// rectangle. Either way the render bounds become the unrotated rectangle.
        /// </summary>
        public void SetBounds(IAxBounds bounds)
        {
            if (!MathUtil.IsZero(bounds.Rotation, 1e-05))
            {
                viewTransform = bounds.GetUnrotatedRect().GetTransform() * bounds.GetTransform().Invert();
            }
            renderBounds = bounds.GetUnrotatedRect();
        }

        /// <summary>
        /// The first two attributes always use the full width and height plus a suffix. In Stretchy
        /// mode nothing more is written.
        /// </summary>
        private void SetViewBox(XElement svgRoot)
        {
            string width = SvgNumber.Format(renderBounds.Width);
            string height = SvgNumber.Format(renderBounds.Height);
            AddAttribute(svgRoot, StringTable.Get(79924), width + StringTable.Get(99744));
            AddAttribute(svgRoot, StringTable.Get(79938), height + StringTable.Get(99744));
            AxPointF location = renderBounds.Location;
            ViewBoxMode mode = BoxMode;
            if (mode == ViewBoxMode.Stretchy)
            {
                return;
            }

            // In letter-box mode the smaller side is shrunk by 2 and its start moved by 1, and one
            // of two values is picked for an extra attribute. For bounds 0,0,100,200 the view box
            // uses x 1, width 98 and height 200, while the earlier width attribute keeps 100.
            if (mode == ViewBoxMode.LetterBox)
            {
                string aspectRatio;
                if (renderBounds.Width < renderBounds.Height)
                {
                    width = SvgNumber.Format(renderBounds.Width - 2);
                    location.X = location.X + 1;
                    aspectRatio = StringTable.Get(517962);
                }
                else
                {
                    height = SvgNumber.Format(renderBounds.Height - 2);
                    location.Y = location.Y + 1;
                    aspectRatio = StringTable.Get(517992);
                }
                AddAttribute(svgRoot, StringTable.Get(517204), aspectRatio);
            }

            // The view box text is the location, a separator, the width and height strings, with
            // the letter-box changes if any.
            AddAttribute(svgRoot, StringTable.Get(516980), string.Concat(location.ToSvgString(), StringTable.Get(3272), width, StringTable.Get(3272), height));
        }

        /// <summary>
        /// Places parsed markup in an element sized by four pixel attributes and the current
        /// transform. One substring is replaced first. XElement.Parse throws if the result is not
        /// one well-formed XML element.
        /// </summary>
        public void AddHtml(AxRectangleF bounds, string markup)
        {
            XElement foreignObject = new XElement(SvgHelper.SvgNamespace + StringTable.Get(518022));
            AddPixelAttribute(foreignObject, StringTable.Get(79912), bounds.X);
            AddPixelAttribute(foreignObject, StringTable.Get(79918), bounds.Y);
            AddPixelAttribute(foreignObject, StringTable.Get(79924), bounds.Width);
            AddPixelAttribute(foreignObject, StringTable.Get(79938), bounds.Height);
            ApplyTransform(GetTransform(), foreignObject);
            string html = markup.Replace(StringTable.Get(326858), StringTable.Get(518052));
            foreignObject.Add(XElement.Parse(html));
            AddElement(foreignObject);
        }

        /// <summary>
        /// Text is only gathered here and is emitted as a single element by GetSvgDocument.
        /// </summary>
        public void AppendHtml(StringBuilder html)
        {
            if (currentHtml == null)
            {
                currentHtml = new StringBuilder();
            }
            currentHtml.Append(html);
        }

        public void Dispose()
        {
        }

        public AxSmoothingMode SmoothingMode
        {
            get
            {
                return AxSmoothingMode.None;
            }
        }

        public bool HighQualityMode
        {
            get
            {
                return highQualityMode;
            }
            set
            {
                highQualityMode = value;
            }
        }

        public AxGraphicsBase Graphics
        {
            get
            {
                return this;
            }
        }

        private void ExpandBounds(AxRectangleF bounds)
        {
            renderBounds = !renderBounds.IsEmpty() ? RectUtil.Union(renderBounds, bounds, true) : bounds;
        }

        /// <summary>
        /// Before returning, each clip path in the state is normalized and marked as clipping. The
        /// result is always RectUtil.Unbounded, whatever clips are set.
        /// </summary>
        public AxRectangleF ClipBounds
        {
            get
            {
                IEnumerable<SvgPathBuilder> clipPaths = state.GetClipPaths();
                if (clipPaths != null)
                {
                    foreach (SvgPathBuilder clipPath in clipPaths)
                    {
                        clipPath.Normalize();
                        clipPath.SetClipping(true);
                    }
                }
                return UnboundedRect();
            }
        }

        private AxRectangleF UnboundedRect()
        {
            return RectUtil.Unbounded;
        }

        public IEnumerable<AxRectangleF> ClipRegions
        {
            get
            {
                // Always a single entry, the value of ClipBounds.
                return new List<AxRectangleF> { ClipBounds };
            }
        }

        public AxColorFilter ColorFilter
        {
            get
            {
                return colorFilter;
            }
            set
            {
                colorFilter = value;
            }
        }

        /// <summary>
        /// Images whose AFQ3 result is AxImageFormat.Svg produce no output and do not grow the
        /// bounds. Other images get the color filter when it is set and on, then the clip, and
        /// expand bounds by the untransformed rectangle.
        /// </summary>
        public void DrawImage(AxImage image, double x, double y, double width, double height)
        {
            if (image.AFQ3() == AxImageFormat.Svg)
            {
                return;
            }

            XElement element = CreateImageElement(image, x, y, width, height);
            if (ColorFilter != null && ColorFilter.On)
            {
                ApplyColorFilter(element);
            }
            AddElement(element);
            ApplyClip(element);
            ExpandBounds(new AxRectangleF(x, y, width, height));
        }

        /// <summary>
        /// PNG images are written lossless and JPEG images lossy. Any other format is rasterized
        /// first and written as PNG.
        /// </summary>
        private XElement CreateImageElement(AxImage image, double x, double y, double width, double height)
        {
            bool lossless;
            if (image.AFQ3() == AxImageFormat.Png)
            {
                lossless = true;
            }
            else if (image.AFQ3() == AxImageFormat.Jpg)
            {
                lossless = false;
            }
            else
            {
                lossless = true;
                image = AxImageConverter.ToRaster(image);
            }

            string mimeType = lossless ? StringTable.Get(518114) : StringTable.Get(518066);
            // The hash is read from the encoded stream, and the position is reset to 0 so
            // embedding reads the image from its start.
            Stream stream = image.IFQN(lossless ? AxImageFormat.Png : AxImageFormat.Jpg, false);
            string imageHash = AxResourceStream.ComputeHash(stream);
            stream.Position = 0;

            XElement element;
            // Stretchy mode embeds the image inline at every draw. Other modes store one
            // definition per distinct hash and draw a use reference. Drawing the same bitmap twice
            // therefore adds one definition and two use elements.
            if (BoxMode == ViewBoxMode.Stretchy)
            {
                element = EmbedImage(image, width, height, stream, mimeType);
            }
            else
            {
                if (!resourceFileNameToIdMap.ContainsKey(imageHash))
                {
                    XElement imageDefinition = EmbedImage(image, width, height, stream, mimeType);
                    resourceFileNameToIdMap[imageHash] = SvgHelper.EnsureId(imageDefinition, StringTable.Get(55010));
                    resourceList.Add(imageDefinition);
                }
                element = CreateUse(resourceFileNameToIdMap[imageHash]);
            }

            // Position and transform go on the drawn element, or on the use reference, so a shared
            // definition can appear at many places.
            AddPixelAttribute(element, StringTable.Get(79912), x);
            AddPixelAttribute(element, StringTable.Get(79918), y);
            ApplyTransform(GetTransform(), element);
            return element;
        }

        public static void AddNumberAttribute(object element, object name, double value)
        {
            ((XContainer)element).Add(new XAttribute((string)name, SvgNumber.Format(value)));
        }

        /// <summary>
        /// Formats the number and appends the same suffix used for the root size attributes.
        /// </summary>
        internal static void AddPixelAttribute(object element, object name, double value)
        {
            AddAttribute(element, name, SvgNumber.Format(value) + StringTable.Get(99744));
        }

        /// <summary>
        /// Uses the invariant culture so the decimal separator does not depend on the machine
        /// locale.
        /// </summary>
        internal static void AddFormattedAttribute(object element, object name, double value)
        {
            AddAttribute(element, name, value.ToString(StringTable.Get(518198), CultureInfo.InvariantCulture));
        }

        public static void AddAttribute(object element, object name, object value)
        {
            ((XContainer)element).Add(new XAttribute((string)name, value));
        }

        public void DrawImage(AxImage image, AxRectangleF bounds)
        {
            DrawImage(image, bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }

        /// <summary>
        /// Each call builds and stores a new filter definition, even for the same matrix, and
        /// points the element's filter attribute at it.
        /// </summary>
        private void ApplyColorFilter(XElement element)
        {
            XElement filter = SvgFilterBuilder.FromColorMatrix(ColorFilter.GetMatrix()).Build();
            resourceList.Add(filter);
            AddAttribute(element, StringTable.Get(295418), UrlOf(filter));
        }

        /// <summary>
        /// Loads the resource from position 0. An empty document draws nothing. The content is
        /// fitted into the bounds size and placed by the current transform, the bounds location and
        /// the fit translation, in that order.
        /// </summary>
        public void DrawSvg(AxResourceStream resource, AxRectangleF bounds, bool unused)
        {
            Stream stream = resource.GetStream();
            stream.Position = 0;
            XElement svgRoot = XDocument.Load(new StreamReader(stream)).Root;
            if (svgRoot == null)
            {
                return;
            }

            SvgFitResult fit = SvgFitter.Fit(svgRoot, bounds.Size, out SvgTranslate fitTranslation);
            XElement group = CreateGroup(GetTransform() * AxMatrix.Translation(bounds.Location.X, bounds.Location.Y) * fitTranslation.ToMatrix());
            // The clip rectangle is the fitted view box, so content outside it is hidden. It also
            // defines how far the render bounds grow.
            SvgPathBuilder clip = new SvgPathBuilder(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddRectangle(fit.ViewBox, AxMatrix.Identity());
            string clipId = CreateClipPath(clip, false);
            SetOrAddAttribute(group, StringTable.Get(518212), UrlReference(clipId));

            // Adding an element that already has a parent makes LINQ to XML clone it, so the
            // loaded document is left unchanged while its children are walked.
            foreach (XElement child in svgRoot.Elements())
            {
                if (child.Name.LocalName.Equals(StringTable.Get(517926)))
                {
                    foreach (XElement definition in svgRoot.Elements())
                    {
                        AddDefinition(definition);
                    }
                }
                else
                {
                    group.Add(child);
                }
            }

            // Unlike DrawImage, this checks only that a filter exists, not that it is on.
            if (ColorFilter != null)
            {
                ApplyColorFilter(group);
            }
            AddElement(group);
            ExpandBounds(clip.GetBounds());
        }

        /// <summary>
        /// Always applies the given matrix as a new filter, whatever ColorFilter is set to.
        /// </summary>
        public void DrawImage(AxImage image, AxRectangleF bounds, double[][] colorMatrix)
        {
            XElement element = CreateImageElement(image, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            XElement filter = SvgFilterBuilder.FromColorMatrix(colorMatrix).Build();
            resourceList.Add(filter);
            AddAttribute(element, StringTable.Get(295418), UrlOf(filter));
            AddElement(element);
            ApplyClip(element);
            ExpandBounds(new AxRectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height));
        }

        /// <summary>
        /// Coordinates are truncated toward zero (3.7 becomes 3), and the image's own width and
        /// height are used as the size.
        /// </summary>
        public void DrawImage(AxImage image, AxPointF point)
        {
            DrawImage(image, (int)point.X, (int)point.Y, image.Width, image.Height);
        }

        public void DrawLine(AxPen pen, double x1, double y1, double x2, double y2)
        {
            DrawLine(pen, new AxPointF(x1, y1), new AxPointF(x2, y2));
        }

        /// <summary>
        /// Line ends are first adjusted for the pen width. When a transform is set, it is attached
        /// to the line and applied to the end points, so the bounds use page coordinates.
        /// </summary>
        public void DrawLine(AxPen pen, AxPointF start, AxPointF end)
        {
            AxMatrix transform = GetTransform();
            AxFigure.AdjustLineEnds(start, end, pen.Width, out AxPointF lineStart, out AxPointF lineEnd);
            SvgLine line = new SvgLine(lineStart, lineEnd, pen);
            if (!transform.IsIdentity())
            {
                line.ApplyTransform(new SvgMatrixTransform(transform, null));
                lineStart = transform * lineStart;
                lineEnd = transform * lineEnd;
            }

            AxPointF[] points = new AxPointF[] { lineStart, lineEnd };
            // Bounds grow by half the pen width and are counted even for zero-width pens, which
            // then draw nothing.
            ExpandBounds(RectUtil.FromPoints(points) + pen.Width * 0.5);
            if (MathUtil.IsZero(pen.Width, 1e-05))
            {
                return;
            }

            XElement element = line.ToElement(out XElement definitions);
            AddStrokedElement(pen, definitions, element);
        }

        /// <summary>
        /// Transformed points serve only for the bounds. The path builder gets the raw points plus
        /// the transform, so the same transform is not applied twice.
        /// </summary>
        public void DrawLines(AxPen pen, AxPointF[] points)
        {
            AxMatrix transform = GetTransform();
            AxPointF[] transformedPoints = transform.IsIdentity() ? points : points.Select(point => transform * point).ToArray();
            ExpandBounds(RectUtil.FromPoints(transformedPoints) + pen.Width * 0.5);
            if (MathUtil.IsZero(pen.Width, 1e-05))
            {
                return;
            }

            SvgPathBuilder builder = new SvgPathBuilder(pen);
            AxCornerRadius? cornerRadius = null;
            // Uses no corner radius, so the points become a polyline figure.
            AxFigure figure = new AxFigure(cornerRadius, BoxModel.BorderBox);
            figure.AddLines(points);
            builder.AddFigures(new List<AxFigure> { figure }, transform);
            XElement path = builder.ToElement(true, out XElement definitions);
            AddStrokedElement(pen, definitions, path);
        }

        public void DrawPath(AxPen pen, AxFigure figure)
        {
            DrawPaths(pen, new List<AxFigure> { figure });
        }

        /// <summary>
        /// Builds one path from all figures. Bounds grow by half the pen width before the
        /// zero-width check, and the clip is attached after the element has been added.
        /// </summary>
        public void DrawPaths(AxPen pen, List<AxFigure> figures)
        {
            AxMatrix transform = GetTransform();
            SvgPathBuilder builder = new SvgPathBuilder(pen);
            builder.AddFigures(figures, transform);
            ExpandBounds(builder.GetBounds() + pen.Width * 0.5);
            if (MathUtil.IsZero(pen.Width, 1e-05))
            {
                return;
            }

            XElement path = builder.ToElement(true, out XElement definitions);
            AddStrokedElement(pen, definitions, path);
            ApplyClip(path);
        }

        /// <summary>
        /// Definitions such as gradients are stored first. The dash offset is added only when the
        /// element already carries a particular attribute and the offset is at least 1e-05.
        /// </summary>
        private void AddStrokedElement(AxPen pen, XElement definitions, XElement element)
        {
            AddDefinition(definitions);
            if (element.Attribute(StringTable.Get(428942)) != null && !MathUtil.IsZero(pen.DashOffset, 1e-05))
            {
                AddNumberAttribute(element, StringTable.Get(518234), pen.DashOffset);
            }
            AddElement(element);
        }

        /// <summary>
        /// Clip elements are rebuilt only when the cache was reset by a clip change or a Restore.
        /// With no clip paths nothing is attached and the cache stays empty, so the next draw
        /// checks again. An identical earlier clip is reused and its definition is not added twice.
        /// </summary>
        private void ApplyClip(XElement element)
        {
            if (clipPathCache.Current == null)
            {
                List<SvgPathBuilder> clipPaths = state.GetClipPaths().ToList();
                if (!clipPaths.Any())
                {
                    return;
                }

                XElement clipPath = CreateClipPathElement(clipPaths, true);
                clipPathCache.Register(clipPath, out bool isNew);
                if (isNew)
                {
                    AddDefinition(clipPath);
                }
            }
            AddAttribute(element, StringTable.Get(518272), UrlOf(clipPathCache.Current));
        }

        public void DrawRectangle(AxPen pen, int x, int y, int width, int height)
        {
            DrawRectangle(pen, (double)x, (double)y, (double)width, (double)height);
        }

        public void DrawRectangle(AxPen pen, double x, double y, double width, double height)
        {
        }

        public void DrawRectangle(AxPen pen, AxRectangleF rect)
        {
            DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// Wraps text using only the format's horizontal alignment, then renders it like any
        /// layout.
        /// </summary>
        public void DrawString(string str, AxFont font, AxBrush brush, AxRectangleF rect, AxStringFormat format)
        {
            AxTextSpec textSpec = new AxTextSpec(str, font, brush.Color, format.HorizontalAlignment, AxWordWrapping.Wrap, AxStringTrimming.None);
            AxTextLayout layout = TextEngine.Instance().CreateLayout(textSpec, LineHeightOptions);
            DrawTextLayout(layout, rect);
        }

        /// <summary>
        /// The text element goes straight into the current list, skipping AddElement, so it is
        /// never captured by an active shadow and gets no clip.
        /// </summary>
        public void DrawTextLayout(AxTextLayout layout, AxRectangleF rect)
        {
            XElement text = layout.Render(rect);
            if (text == null)
            {
                return;
            }
            ApplyTransform(GetTransform(), text);
            CurrentElements.Add(text);
        }

        /// <summary>
        /// An identity matrix adds no attribute, which keeps untransformed elements free of a
        /// transform string.
        /// </summary>
        private static void ApplyTransform(AxMatrix transform, object element)
        {
            if (!transform.IsIdentity())
            {
                AddAttribute(element, StringTable.Get(325720), SvgMatrixTransform.Format(transform));
            }
        }

        public void DrawString(string str, AxFont font, AxBrush brush, AxRectangleF rect)
        {
            DrawString(str, font, brush, rect, AxStringFormat.Default);
        }

        /// <summary>
        /// Both rectangles go into one even-odd path, recorded as an exclusive intersect operation.
        /// </summary>
        public void IntersectClip(IAxBounds first, IAxBounds second)
        {
            SvgPathBuilder clip = new SvgPathBuilder(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddRectangle(first, AxMatrix.Identity());
            clip.AddRectangle(second, AxMatrix.Identity());
            AddClipOperation(CombineMode.Intersect, true, clip);
        }

        /// <summary>
        /// Recording any clip clears the cached clip element, so the next ApplyClip builds one for
        /// the new state.
        /// </summary>
        private void AddClipOperation(CombineMode combineMode, bool exclusive, SvgPathBuilder path)
        {
            state.Operations.Add(new SvgClipOperation { CombineMode = combineMode, Exclusive = exclusive, Path = path });
            clipPathCache.Current = null;
        }

        /// <summary>
        /// Returns null for an empty list. Otherwise it adds the fill-rule value, one path child
        /// per builder and an id. The rule attribute is what ClipPathEntry.Matches compares.
        /// </summary>
        internal static XElement CreateClipPathElement(List<SvgPathBuilder> paths, bool evenOdd)
        {
            string clipRule = evenOdd ? StringTable.Get(518298) : StringTable.Get(518284);
            if (!paths.Any())
            {
                return null;
            }

            XElement clipPath = new XElement(SvgHelper.SvgNamespace + StringTable.Get(518272));
            AddAttribute(clipPath, StringTable.Get(277618), clipRule);
            foreach (SvgPathBuilder path in paths)
            {
                clipPath.Add(path.ToElement(false, out XElement _));
            }
            SvgHelper.EnsureId(clipPath, StringTable.Get(518312));
            return clipPath;
        }

        public void FillEllipse(AxBrush brush, AxRectangleF rect)
        {
        }

        public bool IgnoreShadows
        {
            get
            {
                return ignoreShadows;
            }
            set
            {
                ignoreShadows = value;
            }
        }

        /// <summary>
        /// Nothing happens while shadows are ignored. A shadow that is still on is closed first, so
        /// its captured elements are written before the new settings apply. The new shadow starts
        /// off, and base BeginShadow runs only when begin is true.
        /// </summary>
        public void SetShadow(double offsetX, double offsetY, double blur, AxColor color, bool begin = false)
        {
            if (IgnoreShadows)
            {
                return;
            }
            if (shadow.On)
            {
                EndShadow();
            }
            shadow = new AxShadow(false, offsetX, offsetY, blur, 0, color);
            if (begin)
            {
                base.BeginShadow(default);
            }
        }

        /// <summary>
        /// From here on, AddElement sends output to shadowElements. The bounds' corners are
        /// transformed and sorted, so a flip that maps left 10 to 50 and right 50 to 10 still gives
        /// left 10 and width 40. The shadow is scaled by the transform's scale factors.
        /// </summary>
        public void BeginShadow(AxRectangleF bounds = default)
        {
            shadow.On = true;
            shadowElements.Clear();
            AxMatrix transform = GetTransform();
            AxPointF topLeft = transform * bounds.TopLeft();
            AxPointF bottomRight = transform * bounds.BottomRight();
            MathUtil.MinMax(topLeft.X, bottomRight.X, out double left, out double right);
            MathUtil.MinMax(topLeft.Y, bottomRight.Y, out double top, out double bottom);
            shadowBounds = new AxRectangleF(left, top, right - left, bottom - top);
            shadow = shadow.Scale(transform.ScaleX(), transform.ScaleY());
        }

        /// <summary>
        /// The captured elements become one group definition that is drawn twice: first through the
        /// shadow filter, then unfiltered on top. SVG paints in document order, so the shadow sits
        /// underneath. The uses go directly to CurrentElements, because shadow.On is still true and
        /// AddElement would capture them again.
        /// </summary>
        public void EndShadow()
        {
            SvgFilterBuilder filterBuilder = SvgFilterBuilder.ForDropShadow(shadow);
            filterBuilder.SetRegion(shadowBounds);
            XElement filter = filterBuilder.Build();
            if (!resourceList.Contains(filter))
            {
                AddDefinition(filter);
            }

            XElement group = new XElement(SvgHelper.SvgNamespace + StringTable.Get(291470));
            string groupId = SvgHelper.EnsureId(group, StringTable.Get(55010));
            foreach (XElement element in shadowElements)
            {
                group.Add(element);
            }
            AddDefinition(group);

            XElement shadowUse = CreateUse(groupId);
            AddAttribute(shadowUse, StringTable.Get(295418), UrlOf(filter));
            CurrentElements.Add(shadowUse);
            CurrentElements.Add(CreateUse(groupId));
            shadowElements.Clear();
            // Resets to the same off state the constructor uses, so later draws go to the current
            // list again.
            shadow = new AxShadow(false, 0, 0, 10, 0, null);
            shadowBounds = AxRectangleF.Zero;
        }

        #region Heirarchical G Nodes
        /// <summary>
        /// Every push must be matched by a PopStream, which turns the collected elements into one
        /// group.
        /// </summary>
        public void PushStream()
        {
            parentGNodeStack.Push(new List<XElement>());
        }

        /// <summary>
        /// Pops the top list, wraps it in a group with the optional attributes in order, and adds
        /// that group to the new top. Popping the root list leaves the stack empty, and the
        /// following Peek throws InvalidOperationException.
        /// </summary>
        public void PopStream(List<MetadataValue<string, string>> gattrs = null)
        {
            List<XElement> children = this.parentGNodeStack.Pop();
            XElement gNode = new XElement(SvgHelper.SvgNamespace + StringTable.Get(291470));

            // stow any g attributes
            if (gattrs != null && gattrs.Any())
            {
                foreach (MetadataValue<string, string> gattr in gattrs)
                {
                    AddAttribute(gNode, gattr.First, gattr.Value());
                }
            }

            foreach (XElement child in children)
            {
                gNode.Add(child);
            }

            CurrentElements.Add(gNode);
        }

        #endregion

        /// <summary>
        /// This is the single routing point for drawn content: the shadow capture list while a
        /// shadow is on, otherwise the top of the stack.
        /// </summary>
        private void AddElement(XElement element)
        {
            if (!shadow.On)
            {
                CurrentElements.Add(element);
                return;
            }
            shadowElements.Add(element);
        }

        /// <summary>
        /// The figures serve both as the clip and as a stroked path in the shadow color. The path
        /// gets the stroke width, the inner-shadow filter and the clip reference. The filter is
        /// added unless that same element is already in the definitions list.
        /// </summary>
        public void DrawInnerShadow(AxRectangleF bounds, List<AxFigure> figures, double strokeWidth, AxShadow innerShadow)
        {
            XElement filter = SvgFilterBuilder.ForInnerShadow(innerShadow).Build();
            AxMatrix transform = GetTransform();
            SvgPathBuilder clip = new SvgPathBuilder(double.NaN, null, null, null, FillRuleSvg.Unspecified);
            clip.AddFigures(figures, transform);
            string clipId = CreateClipPath(clip, false);
            if (!resourceList.Contains(filter))
            {
                AddDefinition(filter);
            }

            SvgPathBuilder stroke = new SvgPathBuilder(strokeWidth, new SvgSolidPaint(innerShadow.Color), null, null, FillRuleSvg.Unspecified);
            stroke.AddFigures(figures, transform);
            XElement path = stroke.ToElement(true, out XElement definitions);
            SetOrAddAttribute(path, StringTable.Get(428914), strokeWidth.ToString(CultureInfo.InvariantCulture));
            SetOrAddAttribute(path, StringTable.Get(295418), UrlOf(filter));
            SetOrAddAttribute(path, StringTable.Get(518212), UrlReference(clipId));
            AddElement(path);
            AddDefinition(definitions);
        }

        /// <summary>
        /// The path becomes a definition of its own with a fill rule and id. A second clip element
        /// with its own id holds a use reference to it, and that id is returned for a clip
        /// reference attribute.
        /// </summary>
        private string CreateClipPath(SvgPathBuilder builder, bool evenOdd)
        {
            string clipRule = evenOdd ? StringTable.Get(518298) : StringTable.Get(518284);
            XElement path = builder.ToElement(false, out XElement _);
            AddAttribute(path, StringTable.Get(277618), clipRule);
            string pathId = SvgHelper.EnsureId(path, StringTable.Get(272158));
            AddDefinition(path);

            XElement clipPath = new XElement(SvgHelper.SvgNamespace + StringTable.Get(518324));
            string clipId = SvgHelper.EnsureId(clipPath, StringTable.Get(518312));
            clipPath.Add(CreateUse(pathId));
            AddDefinition(clipPath);
            return clipId;
        }

        /// <summary>
        /// Replaces the value when the attribute exists, otherwise adds it, so repeated calls never
        /// throw for a duplicate attribute.
        /// </summary>
        public void SetOrAddAttribute(XElement element, string name, string value)
        {
            if (element.Attribute(name) == null)
            {
                AddAttribute(element, name, value);
                return;
            }
            element.SetAttributeValue(name, value);
        }

        /// <summary>
        /// Appends to an existing attribute value with a separator in between, or creates the
        /// attribute when it is absent.
        /// </summary>
        private void AppendAttribute(XElement element, string name, string value)
        {
            XAttribute attribute = element.Attribute(name);
            if (attribute == null)
            {
                AddAttribute(element, name, value);
                return;
            }
            string existing = attribute.Value;
            element.SetAttributeValue(name, string.Concat(existing, StringTable.Get(3272), value));
        }

        public double ScaleOffset
        {
            get
            {
                return scaleOffset;
            }
            set
            {
                scaleOffset = value;
            }
        }

        public bool LetterBoxScalePage
        {
            get
            {
                return letterBoxScalePage;
            }
            set
            {
                letterBoxScalePage = value;
            }
        }

        public void FillPath(AxBrush brush, AxFigure figure)
        {
            FillPaths(brush, new List<AxFigure> { figure });
        }

        /// <summary>
        /// Uses the nonzero fill rule and no stroke. Bounds are not widened, since there is no pen.
        /// </summary>
        public void FillPaths(AxBrush brush, List<AxFigure> figures)
        {
            AxMatrix transform = GetTransform();
            SvgPathBuilder builder = new SvgPathBuilder(double.NaN, null, null, SvgPaint.FromBrush(brush), FillRuleSvg.NonZero);
            builder.AddFigures(figures, transform);
            XElement path = builder.ToElement(false, out XElement definitions);
            AddDefinition(definitions);
            ExpandBounds(builder.GetBounds());
            ApplyClip(path);
            AddElement(path);
        }

        public void FillRectangle(AxBrush brush, int x, int y, int width, int height)
        {
            FillRectangle(brush, new AxRectangleF(x, y, width, height));
        }

        public void FillRectangles(AxBrush brush, params AxRectangleF[] rects)
        {
            foreach (AxRectangleF rect in rects)
            {
                FillRectangle(brush, rect);
            }
        }

        public void FillRectangle(AxBrush brush, double x, double y, double width, double height)
        {
            FillRectangle(brush, new AxRectangleF(x, y, width, height));
        }

        /// <summary>
        /// Uses the even-odd rule. Under a transform, the shape carries it and the bounds are those
        /// of the transformed rectangle, not the raw one.
        /// </summary>
        public void FillRectangle(AxBrush brush, AxRectangleF rect)
        {
            AxMatrix transform = GetTransform();
            SvgRectShape shape = new SvgRectShape(rect, 0, null, null, SvgPaint.FromBrush(brush), FillRuleSvg.EvenOdd);
            AxRectangleF bounds = rect;
            if (!transform.IsIdentity())
            {
                shape.ApplyTransform(new SvgMatrixTransform(transform, null));
                bounds = new TransformedBounds(rect, shape.GetTransform()).GetBounds();
            }

            XElement element = shape.ToElement(out XElement definitions);
            AddDefinition(definitions);
            ExpandBounds(bounds);
            ApplyClip(element);
            AddElement(element);
        }

        public InterpolationMode InterpolationMode
        {
            get
            {
                return InterpolationMode.Invalid;
            }
            set
            {
            }
        }

        /// <summary>
        /// A maxWidth of zero or less is measured against 10000, and the size is rounded up to
        /// whole units.
        /// </summary>
        public AxSizeF MeasureString(string str, AxFont font, double maxWidth, bool wrap = true)
        {
            AxTextSpec textSpec = new AxTextSpec(str, font, AxColor.Black, AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None);
            AxTextLayout layout = TextEngine.Instance().CreateLayout(textSpec, LineHeightOptions);
            AxSizeF size = layout.Measure(maxWidth <= 0 ? 10000 : maxWidth, wrap).Size;
            return size.Ceiling();
        }

        public PixelOffsetMode PixelOffsetMode
        {
            get
            {
                return PixelOffsetMode.Invalid;
            }
            set
            {
            }
        }

        /// <summary>
        /// Keeps clip and opacity operations in their order and drops only transforms, so
        /// GetTransform returns identity afterwards.
        /// </summary>
        public void ResetTransform()
        {
            List<SvgStateOperation> operations = new List<SvgStateOperation>();
            foreach (SvgStateOperation operation in state.Operations)
            {
                if (!(operation is SvgTransformOperation))
                {
                    operations.Add(operation);
                }
            }
            state.Operations = operations;
        }

        /// <summary>
        /// Opacity layers must be closed while both the current and the saved operations are known,
        /// so that comes before the state swap. The clip cache is cleared because the clip set may
        /// differ.
        /// </summary>
        public void Restore(AxGraphicsState savedState)
        {
            SvgGraphicsState restored = (SvgGraphicsState)savedState;
            CloseOpacityLayers(restored);
            state = restored;
            clipPathCache.Current = null;
        }

        public void RotateTransform(double angle)
        {
            AddTransform(new SvgRotate(angle, null));
        }

        /// <summary>
        /// Returns a copy, so later operations do not change the saved value that Restore takes
        /// back.
        /// </summary>
        public AxGraphicsState Save()
        {
            return state.Copy();
        }

        public void ScaleTransform(double sx, double sy)
        {
            AddTransform(new SvgScale(sx, sy, null));
        }

        private void AddTransform(SvgTransform transform)
        {
            state.Operations.Add(new SvgTransformOperation { Transform = transform });
        }

        public void SetClip(AxRectangleF rect, CombineMode combineMode)
        {
            SvgPathBuilder clip = new SvgPathBuilder(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddRectangle(rect, AxMatrix.Identity());
            AddClipOperation(combineMode, false, clip);
        }

        public void SetClip(AxFigure figure, CombineMode combineMode)
        {
            SetClip(new List<AxFigure> { figure }, combineMode, false);
        }

        public void SetClip(IEnumerable<AxFigure> figures, CombineMode combineMode, bool unused)
        {
            SvgPathBuilder clip = new SvgPathBuilder(double.NaN, null, null, null, FillRuleSvg.EvenOdd);
            clip.AddFigures(figures, AxMatrix.Identity());
            AddClipOperation(combineMode, false, clip);
        }

        /// <summary>
        /// Restores an empty operation list through the base class Restore.
        /// </summary>
        public void ResetState()
        {
            SvgGraphicsState emptyState = new SvgGraphicsState { Operations = new List<SvgStateOperation>() };
            base.Restore(emptyState);
        }

        /// <summary>
        /// Values within 1e-05 of 1 need no layer. Any other value pushes a new element list, so
        /// later drawing lands in it until a Restore to an earlier state wraps it in a group with
        /// that opacity.
        /// </summary>
        public void SetOpacity(double opacity)
        {
            if (IgnoreOpacity)
            {
                return;
            }
            if (MathUtil.IsOne(opacity, 1e-05))
            {
                return;
            }

            List<XElement> layer = new List<XElement>();
            parentGNodeStack.Push(layer);
            state.Operations.Add(new SvgOpacityOperation { Opacity = opacity, Layer = layer });
        }

        /// <summary>
        /// Handles opacity operations present now but absent from the restored state, newest first.
        /// Layers already popped are skipped. Streams pushed above a layer are closed as plain
        /// groups first, then the layer itself becomes a group whose attribute holds the formatted
        /// opacity.
        /// </summary>
        private void CloseOpacityLayers(SvgGraphicsState restored)
        {
            List<SvgOpacityOperation> opacityOperations = state.Operations.Except(restored.Operations).OfType<SvgOpacityOperation>().ToList();
            for (int i = opacityOperations.Count - 1; i >= 0; i--)
            {
                List<XElement> layer = opacityOperations[i].Layer;
                if (!parentGNodeStack.Contains(layer))
                {
                    continue;
                }

                while (parentGNodeStack.Peek() != layer)
                {
                    PopStream(null);
                }

                if (parentGNodeStack.Peek() == layer)
                {
                    MetadataValue<string, string> opacityAttribute = new MetadataValue<string, string>(StringTable.Get(80054), SvgNumber.Format(opacityOperations[i].Opacity));
                    PopStream(new List<MetadataValue<string, string>> { opacityAttribute });
                }
            }
        }

        public bool IgnoreOpacity
        {
            get
            {
                return ignoreOpacity;
            }
            set
            {
                ignoreOpacity = value;
            }
        }

        /// <summary>
        /// Uses only the offset and scale of the current transform, so rotation and shear are left
        /// out. World destination gives (point + offset) / scale and Page gives (point + offset) *
        /// scale. Any other destination leaves points unchanged.
        /// </summary>
        public void TransformPoints(AxCoordinateSpace destination, AxCoordinateSpace source, AxPointF[] points)
        {
            if (destination == source)
            {
                return;
            }

            AxMatrix transform = GetTransform();
            AxPointF translation = new AxPointF(transform.OffsetX(), transform.OffsetY());
            AxSizeF scale = new AxSizeF(transform.ScaleX(), transform.ScaleY());
            for (int i = 0; i < points.Length; i++)
            {
                if (destination == AxCoordinateSpace.World)
                {
                    points[i] = (points[i] + translation) / scale;
                }
                else if (destination == AxCoordinateSpace.Page)
                {
                    points[i] = (points[i] + translation) * scale;
                }
            }
        }

        public void TranslateTransform(AxPointF offset)
        {
            AddTransform(new SvgTranslate(offset, null));
        }

        public void TranslateTransform(double dx, double dy)
        {
            AddTransform(new SvgTranslate(dx, dy, null));
        }

        /// <summary>
        /// Multiplies every transform operation in the order it was added, starting from identity.
        /// With no transforms the result is identity.
        /// </summary>
        public AxMatrix GetTransform()
        {
            return state.Operations
                .OfType<SvgTransformOperation>()
                .Aggregate(AxMatrix.Identity(), (current, operation) => current * operation.Transform.Matrix);
        }

        /// <summary>
        /// Current is the clip element for the active clip state, and null means it must be
        /// rebuilt. Entries keep every clip element created so far for reuse.
        /// </summary>
        private class ClipPathCache
        {
            internal XElement Current;
            private readonly List<ClipPathEntry> entries;

            internal ClipPathCache()
            {
                entries = new List<ClipPathEntry>();
            }

            /// <summary>
            /// A linear search through earlier entries. On a match, the earlier element becomes
            /// Current and the new one is dropped, so the caller adds no duplicate definition.
            /// </summary>
            internal void Register(XElement clipPath, out bool isNew)
            {
                ClipPathEntry entry = new ClipPathEntry(clipPath);
                foreach (ClipPathEntry existing in entries)
                {
                    if (entry.Matches(existing))
                    {
                        Current = existing.Element;
                        isNew = false;
                        return;
                    }
                }

                entries.Add(entry);
                Current = clipPath;
                isNew = true;
            }
        }

        /// <summary>
        /// Stores the serialized child nodes once, so later comparisons compare strings. The id
        /// lives on the element itself, not on its children, so two clips that differ only by id
        /// still match.
        /// </summary>
        private class ClipPathEntry
        {
            private readonly List<string> nodes;
            internal readonly XElement Element;

            internal ClipPathEntry(XElement element)
            {
                Element = element;
                nodes = element.Nodes().Select(node => node.ToString()).ToList();
            }

            /// <summary>
            /// Both elements must carry the fill-rule attribute, or reading its Value throws.
            /// Entries match when the rule values are equal and the serialized children are equal
            /// in count and order.
            /// </summary>
            internal bool Matches(ClipPathEntry other)
            {
                if (!Element.Attribute(StringTable.Get(277618)).Value.Equals(other.Element.Attribute(StringTable.Get(277618)).Value))
                {
                    return false;
                }
                if (nodes.Count != other.nodes.Count)
                {
                    return false;
                }
                return !nodes.Where((node, index) => !node.Equals(other.nodes[index])).Any();
            }
        }
    }
}
