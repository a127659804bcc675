using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Quaratia.Platform.Drawing;
using Shared.Numerics;
using FxDB = wxDc.FxDB;

namespace uxaH
{
    // The SVG reader (see pxad.cs): on C's SVG element model (NxQ0, SxaK, yxah, vxQD ...), not in the build yet.
    public partial class pxad
    {
        // The rule, url and text patterns are the reader's own syntax; the data-URI group names
        // are taken from the same strings the lookups below use, so both always agree.
        private static readonly Regex CssRuleSeparatorRegex = new Regex(@"\}");
        private static readonly Regex CssRuleRegex = new Regex(@"([^{]+)\{([^}]*)");
        private static readonly Regex UrlReferenceRegex = new Regex(@"url\(\s*#([^)]+)\)");
        private static readonly Regex TextContentRegex = new Regex(@"\S");
        private static readonly Regex DataUriRegex = new Regex(@"^\s*data:(?<" + nameof(pxad) + @">[^,]*),(?<" + FxDB.bJku(266028) + @">.*)$", RegexOptions.Singleline);
        private static readonly char[] TokenSeparators = new char[] { ' ', ',', '\t', '\r', '\n' };

        // Stands for a hidden string whose build C id is not known (ids taken from build B's BrSy by
        // offset were guesses): the element, attribute, keyword or message text it names is left out.
        private const string Unknown = null;

        /// <summary>
        /// The root-level graphic converted from the file: its size (NmAY), its viewBox (AmA6) and
        /// its elements (OmAU).
        /// </summary>
        private NxQ0.DxQt graphic;

        public NxQ0.DxQt Graphic
        {
            get { return graphic; }
            private set { graphic = value; }
        }

        /// <summary>
        /// Maps ids to SVG XML nodes.
        /// </summary>
        private readonly Dictionary<string, XElement> elementsById;

        /// <summary>
        /// Maps CSS class names to their declarations.
        /// </summary>
        private readonly Dictionary<string, string> classStyles;

        /// <summary>
        /// Maps SVG ids to paints. Build C has no gradient reader yet, so nothing fills it and a
        /// gradient reference resolves to no paint.
        /// </summary>
        private readonly Dictionary<string, SxaK.txaS> brushesById;

        /// <summary>
        /// Maps SVG ids to clips.
        /// </summary>
        private readonly Dictionary<string, yxah.Bxac> clipsById;

        /// <summary>
        /// The SVG nodes currently being expanded through use elements.
        /// </summary>
        private readonly HashSet<XElement> referencesInProgress = new HashSet<XElement>();

        /// <summary>
        /// The requested size of the converted graphic.
        /// </summary>
        private readonly global::Quaratia.SizeD requestedSize;

        /// <summary>
        /// The answer to the large-image question: 0 not asked yet, 1 yes, -1 no.
        /// </summary>
        private int largeImageChoice;

        public pxad(TextReader textReader, global::Quaratia.SizeD size)
        {
            elementsById = new Dictionary<string, XElement>();
            classStyles = new Dictionary<string, string>();
            brushesById = new Dictionary<string, SxaK.txaS>();
            clipsById = new Dictionary<string, yxah.Bxac>();

            // The DTD is skipped, and with no resolver nothing outside the file is fetched.
            var settings = SvgImport.SvgImage.CreateReaderSettings(true, out var context);
            using (var reader = XmlReader.Create(textReader, settings, context))
            {
                requestedSize = size;
                Load(XDocument.Load(reader));
            }
        }

        /// <summary>
        /// Every id in the document is indexed before anything is converted, so references to
        /// elements defined later in the file still resolve. A repeated id keeps the last element.
        /// </summary>
        private void Load(XDocument document)
        {
            var root = document.Root;
            foreach (var element in root.Descendants())
            {
                var idAttribute = element.Attribute(FxDB.bJku(53662));
                if (idAttribute != null)
                    elementsById[AttributeText(idAttribute, "").Trim()] = element;
            }

            // Convert known structures to graphic and also get the root transform
            Kxaq.nxa7 rootTransform;
            Graphic = CreateGraphic(root, requestedSize, out rootTransform);

            var outerRect = Graphic.AmA6;

            // When the root's CSS text names a background paint, a rectangle the size of the
            // whole graphic is added first, so it sits behind every later shape.
            var baseStyle = CreateStyle(root, null);
            var css = baseStyle.aWak(FxDB.bJku(265912));
            if (!string.IsNullOrWhiteSpace(css))
            {
                var dictionary = cWxl(css);
                if (dictionary.ContainsKey(FxDB.bJku(316466)))
                {
                    var colorText = dictionary[FxDB.bJku(316466)];
                    var value = 1d;
                    SxaK.txaS brush = null;
                    ParsePaint(colorText, ref brush, ref value);
                    Graphic.OmAU.Add(new RxQK.XxQS(outerRect.Location, outerRect.Size, 0d, null, null, brush, 0d, 0d));
                }
            }

            AddElements(Graphic.OmAU, root.Elements(), baseStyle, rootTransform);
        }

        /// <summary>
        /// Works out the output size and the transform that maps viewBox coordinates into it. A
        /// missing or non-positive width takes the height, and the reverse. Without a requested
        /// size a viewBox dictates the size; the scale is uniform and centres the spare space.
        /// </summary>
        private static NxQ0.DxQt CreateGraphic(XElement root, global::Quaratia.SizeD defaultSize, out Kxaq.nxa7 rootTransform)
        {
            var widthAttribute = root.Attribute(FxDB.bJku(80840));
            var heightAttribute = root.Attribute(FxDB.bJku(80854));

            var width = AttributeLength(widthAttribute);
            var height = AttributeLength(heightAttribute);
            var widthInvalid = IsInvalidSize(width);
            var heightInvalid = IsInvalidSize(height);
            if (heightInvalid && !widthInvalid)
                height = width;
            if (!heightInvalid && widthInvalid)
                width = height;

            var size = new global::Quaratia.SizeD(width, height);
            var viewBox = new gxqi.Qxqy(global::Geometry.Vector2D.Zero, size);

            // Build B's twin tries other attribute spellings after this one; they are left out (see Unknown).
            var viewBoxAttribute = root.Attribute(FxDB.bJku(529178));
            if (viewBoxAttribute != null)
                viewBox = YWaw(viewBoxAttribute.Value);

            // With no requested size, a width or height given in percent was already read as a
            // fraction, and is taken of the viewBox ("50%" on a viewBox 400 wide gives 200);
            // otherwise a viewBox dictates the size.
            if (defaultSize.IsEmpty() || defaultSize.Width == 0d || defaultSize.Height == 0d || double.IsNaN(defaultSize.Width) || double.IsNaN(defaultSize.Height))
            {
                var newWidth = size.Width;
                var newHeight = size.Height;
                if (widthAttribute != null && widthAttribute.Value.Contains(FxDB.bJku(19288)))
                    newWidth = size.Width * viewBox.Width;
                else if (viewBoxAttribute != null)
                    newWidth = viewBox.Width;

                if (heightAttribute != null && heightAttribute.Value.Contains(FxDB.bJku(19288)))
                    newHeight = size.Height * viewBox.Height;
                else if (viewBoxAttribute != null)
                    newHeight = viewBox.Height;
                size = new global::Quaratia.SizeD(newWidth, newHeight);
            }
            else
            {
                size = defaultSize;
            }

            // Example: size 200x100 with viewBox 100x100 gives scaleX 2 and scaleY 1, so scale 1
            // and offsetX (2-1) x 100 x 0.5 = 50.
            var scaleX = IsInvalidSize(viewBox.Width) ? 1d : size.Width / viewBox.Width;
            var scaleY = IsInvalidSize(viewBox.Height) ? 1d : size.Height / viewBox.Height;

            double scale;
            double offsetX;
            double offsetY;
            if (scaleX < scaleY)
            {
                scale = scaleX;
                offsetY = (scaleY - scaleX) * viewBox.Height * 0.5;
                offsetX = 0d;
            }
            else
            {
                scale = scaleY;
                offsetY = 0d;
                offsetX = (scaleX - scaleY) * viewBox.Width * 0.5;
            }

            // The innermost step moves the viewBox origin to zero, then the scaling applies, then
            // the centering offset; each step takes the outer one as its parent.
            var centering = new bxaG.Qxa8(new global::Geometry.Vector2D(offsetX, offsetY), null);
            var scaling = new hxaC.uxaT(new global::Quaratia.SizeD(scale, scale), centering);
            rootTransform = new bxaG.Qxa8(new global::Geometry.Vector2D(-viewBox.X, -viewBox.Y), scaling);
            return new NxQ0.DxQt(size, viewBox);
        }

        private void AddElements(IList<sxQR.CWidgetBase> shapes, IEnumerable<XElement> elements, dxaQ.uxaA style, Kxaq.nxa7 transform, bool ignoreUnsupported = false)
        {
            foreach (var element in elements)
                AddElement(shapes, element, style, transform, ignoreUnsupported);
        }

        private void ReadDefinitions(IEnumerable<XElement> elements, Kxaq.nxa7 transform, dxaQ.uxaA style)
        {
            foreach (var element in elements)
            {
                var id = AttributeText(element.Attribute(FxDB.bJku(53662)), "");
                var name = element.Name.LocalName;
                if (name == FxDB.bJku(265912))
                    ReadStyleSheet(element);
                else if (name == Unknown)
                    AddClip(element, transform, style, id);
            }
        }

        private void AddClip(XElement element, Kxaq.nxa7 transform, dxaQ.uxaA inherited, string id)
        {
            var clip = new yxah.Bxac();
            var children = new List<sxQR.CWidgetBase>();
            var style = CreateStyle(element, inherited);
            AddElements(children, element.Elements(), style, GetTransform(element, transform));
            clip.pWiA(children);
            clipsById[id] = clip;
        }

        private void ReadStyleSheet(XElement element)
        {
            for (var node = element.FirstNode; node != null; node = node.NextNode)
            {
                var text = node as XText;
                if (text != null)
                    ParseCss(text.Value);
            }
        }

        /// <summary>
        /// Collects class rules. Selectors are split on ',' and '.', so both lists and dotted class
        /// names map to bare keys. Rules for a selector seen before are appended, so later
        /// declarations win when parsed by cWxl.
        /// </summary>
        private void ParseCss(string css)
        {
            var rules = CssRuleSeparatorRegex.Split(css);
            var selectorSeparators = new[] { ',', '.' };
            foreach (var rule in rules)
            {
                var match = CssRuleRegex.Match(rule);
                if (!match.Success)
                    continue;

                var selectors = match.Groups[1].Value.Split(selectorSeparators);
                foreach (var selector in selectors)
                {
                    var key = selector.Trim();
                    if (string.IsNullOrEmpty(key))
                        continue;

                    var declarations = match.Groups[2].Value;
                    if (declarations.Contains(FxDB.bJku(93046)))
                        declarations = declarations.Replace(FxDB.bJku(93046), "");
                    if (declarations.Contains(FxDB.bJku(38276)))
                        declarations = declarations.Replace(FxDB.bJku(38276), "");

                    if (classStyles.ContainsKey(key))
                        classStyles[key] = classStyles[key] + Unknown + declarations;
                    else
                        classStyles[key] = declarations;
                }
            }
        }

        /// <summary>
        /// Converts one element and appends the result, if any, to shapes. Style, stroke, fill,
        /// dashes and opacity are worked out before the element type is known, so every branch
        /// shares them. Unknown names throw unless they are on the ignore list or this subtree was
        /// opened with ignoreUnsupported.
        /// </summary>
        private void AddElement(IList<sxQR.CWidgetBase> shapes, XElement element, dxaQ.uxaA inherited, Kxaq.nxa7 transform, bool ignoreUnsupported = false)
        {
            sxQR.CWidgetBase shape = null;
            var style = CreateStyle(element, inherited);
            var dashArrayValue = style.aWak(FxDB.bJku(442420));
            double[] dashArray;
            // A dash value holding the no-paint keyword turns dashes off; the empty array means a
            // solid line.
            if (dashArrayValue != null && !dashArrayValue.Contains(FxDB.bJku(271380)))
                dashArray = Lengths(dashArrayValue);
            else
                dashArray = new double[0];

            double strokeWidth;
            var stroke = CreateStroke(style, out strokeWidth);
            var fill = CreateFill(style);
            var isGroup = element.Name.LocalName.Equals(FxDB.bJku(285628));
            // A non-group element with neither stroke nor fill is painted solid black. Groups are
            // left without one so children do not inherit a fill through the group shape.
            if (!isGroup && stroke == null && fill == null)
                fill = new Hxap.WxaW(nxAg.NxAU.Black);
            var fillRule = GetFillRule(style);
            var opacities = style.sWa1(FxDB.bJku(80970));
            double svgElementOpacity = 1;
            // Every opacity in the chain is multiplied: 0.5 on a parent and 0.5 on the child give
            // 0.25.
            if (opacities.Any())
                svgElementOpacity = opacities.Aggregate(1d, (current, opacity) => current * UnitlessNumber(opacity));

            var isReference = false;
            var id = AttributeText(element.Attribute(FxDB.bJku(53662)), "");
            var name = element.Name.LocalName;

            if (name == FxDB.bJku(80906))
            {
                var text = CreateText(element, fill, style);
                if (text.YmXC.Any())
                    shape = text;
            }
            else if (name == FxDB.bJku(271818))
            {
                var rxAttribute = element.Attribute(Unknown);
                var ryAttribute = element.Attribute(Unknown);
                // A missing corner radius stays NaN instead of 0, so the rectangle can tell "not
                // given" apart from "zero".
                var rx = rxAttribute != null ? AttributeLength(rxAttribute) : double.NaN;
                var ry = ryAttribute != null ? AttributeLength(ryAttribute) : double.NaN;
                var width = AttributeLength(element.Attribute(FxDB.bJku(80840)));
                var height = AttributeLength(element.Attribute(FxDB.bJku(80854)));
                var x = AttributeLength(element.Attribute(FxDB.bJku(80828)));
                var y = AttributeLength(element.Attribute(FxDB.bJku(80834)));
                shape = new RxQK.XxQS(CreatePoint(x, y), CreateSize(width, height), strokeWidth, stroke, dashArray, fill, rx, ry);
            }
            else if (name == Unknown)
            {
                var cx = AttributeLength(element.Attribute(Unknown));
                var cy = AttributeLength(element.Attribute(Unknown));
                var rx = AttributeLength(element.Attribute(Unknown));
                var ry = AttributeLength(element.Attribute(Unknown));
                // Ellipses and circles become a bounding box: the centre minus the radius, with
                // twice the radius as the size.
                shape = new UxQl.uxQr(CreatePoint(cx - rx, cy - ry), CreateSize(2d * rx, 2d * ry), strokeWidth, stroke, dashArray, fill);
            }
            else if (name == Unknown)
            {
                var cx = AttributeLength(element.Attribute(Unknown));
                var cy = AttributeLength(element.Attribute(Unknown));
                var r = AttributeLength(element.Attribute(FxDB.bJku(270830)));
                shape = new UxQl.uxQr(CreatePoint(cx - r, cy - r), CreateSize(2d * r, 2d * r), strokeWidth, stroke, dashArray, fill);
            }
            else if (name == FxDB.bJku(265698))
            {
                var dataAttribute = element.Attribute(FxDB.bJku(442712));
                var data = dataAttribute == null ? null : dataAttribute.Value;
                if (!string.IsNullOrWhiteSpace(data))
                {
                    var path = new vxQD.Path(strokeWidth, stroke, dashArray, fill, fillRule);
                    ParsePathData(path, data);
                    path.UpdateCurves();
                    shape = path;
                }
            }
            else if (name == Unknown)
            {
                var pointsAttribute = element.Attribute(Unknown);
                var points = pointsAttribute == null ? null : pointsAttribute.Value;
                if (!string.IsNullOrWhiteSpace(points))
                {
                    var polygon = new vxQD.Path(strokeWidth, stroke, dashArray, fill, fillRule);
                    // The element named first closes its outline by repeating the first point;
                    // the other is left open.
                    ParsePoints(polygon, points, element.Name.LocalName.Equals(Unknown));
                    polygon.UpdateCurves();
                    shape = polygon;
                }
            }
            else if (name == FxDB.bJku(285628) || name == FxDB.bJku(222718) || name == FxDB.bJku(33518) || name == FxDB.bJku(529060))
            {
                var group = new hxQV.bxQP();
                // Only the second name in this list switches on ignoreUnsupported for its
                // children, so unsupported content inside it is skipped instead of throwing.
                AddElements(group.KmXA, element.Elements(), style, GetTransform(element, transform), element.Name.LocalName.Equals(FxDB.bJku(222718)));
                shape = group;
            }
            else if (name == Unknown)
            {
                var referenceId = GetHref(element);
                XElement referenced;
                // The reference is expanded only when the target exists and is not already being
                // expanded, which breaks self- and mutual references.
                if (elementsById.TryGetValue(referenceId, out referenced) && !referencesInProgress.Contains(referenced))
                {
                    var referencedShapes = new List<sxQR.CWidgetBase>();
                    var offsetX = AttributeLength(element.Attribute(FxDB.bJku(80828)));
                    var offsetY = AttributeLength(element.Attribute(FxDB.bJku(80834)));
                    // The x and y offsets are combined with the incoming transform. A copy is
                    // built so the parent's transform object is not changed.
                    if (transform == null)
                        transform = new bxaG.Qxa8(new global::Quaratia.SizeD(offsetX, offsetY), null);
                    else
                        transform = new Txaa.Txau(transform.TWa8 * global::Geometry.AffineTransform.Translation(offsetX, offsetY), transform.nWad);

                    // The target is unmarked in finally, so a later sibling can still reference it
                    // when conversion throws.
                    referencesInProgress.Add(referenced);
                    try
                    {
                        AddElement(referencedShapes, referenced, style, GetTransform(element, transform));
                    }
                    finally
                    {
                        referencesInProgress.Remove(referenced);
                    }

                    // Only the first converted shape is kept; a clip on the referencing element is
                    // applied to it by the id in the url.
                    shape = referencedShapes.FirstOrDefault();
                    var clipped = shape as FxQy.CPathDataCommon;
                    if (clipped != null)
                    {
                        var clipReference = AttributeText(element.Attributes().FirstOrDefault(attribute =>
                            attribute.Name.LocalName == Unknown), "");
                        var clipMatch = UrlReferenceRegex.Match(clipReference);
                        if (clipMatch.Success)
                            clipsById.TryGetValue(clipMatch.Groups[1].Value.Trim(), out clipped.StrokeAlignmentSource);
                    }

                    // Referenced shapes already received their transform and opacity in the
                    // recursive call, so they are not applied a second time below.
                    isReference = true;
                }
            }
            else if (name == Unknown)
            {
                Graphic.XmAr = ElementText(element, "");
            }
            else if (name == Unknown)
            {
                Graphic.cmAp = ElementText(element, "");
            }
            else if (name == Unknown)
            {
                ReadDefinitions(element.Elements(), transform, style);
            }
            else if (name == FxDB.bJku(198898))
            {
                shape = CreateImage(element, style);
            }
            else if (name == Unknown)
            {
                var x1 = AttributeLength(element.Attribute(Unknown));
                var x2 = AttributeLength(element.Attribute(Unknown));
                var y1 = AttributeLength(element.Attribute(Unknown));
                var y2 = AttributeLength(element.Attribute(Unknown));
                shape = new CxQN.cxQ3(CreatePoint(x1, y1), CreatePoint(x2, y2), strokeWidth, stroke, dashArray);
            }
            else if (name == FxDB.bJku(265912))
            {
                ReadStyleSheet(element);
            }
            else if (name == Unknown)
            {
                AddClip(element, transform, style, id);
            }
            else if (!ignoreUnsupported && !IsIgnoredElement(name))
            {
                throw new NotSupportedException(hVv.VV2.DT1g(string.Concat(Unknown, element.Name.LocalName, Unknown)));
            }

            // Elements that only define things, such as clips, styles and metadata, produce no
            // shape and stop here.
            if (shape == null)
                return;
            if (!isGroup && !isReference)
            {
                shape.Transform = GetTransform(element, transform);
                var filtered = shape as FxQy.CPathDataCommon;
                if (filtered != null)
                    filtered.Opacity = svgElementOpacity;
            }

            // Shapes without an id get a new GUID, so every shape has a non-empty id.
            shape.Id = !id.Equals("") ? id : Guid.NewGuid().ToString();
            var label = AttributeText(element.Attribute(FxDB.bJku(53662)), "");
            if (!string.IsNullOrWhiteSpace(label) && string.IsNullOrWhiteSpace(shape.ReferenceName))
                shape.ReferenceName = label;
            shapes.Add(shape);
        }

        /// <summary>
        /// Only data URIs are decoded. The media type decides whether the bytes are base64 or
        /// taken as ASCII text, and which of the two image formats is recorded. Images over the
        /// size limits prompt the user once per import, and the answer is stored on every later
        /// picture.
        /// </summary>
        private fxQU.exQX CreateImage(XElement element, dxaQ.uxaA style)
        {
            XNamespace linkNamespace = FxDB.bJku(442214);
            var hrefAttribute = element.Attribute(Unknown);
            if (hrefAttribute == null)
                return null;
            var match = DataUriRegex.Match(hrefAttribute.Value);
            if (!match.Success)
                return null;
            var mediaType = match.Groups[nameof(pxad)].Value.ToLower();
            var matchesFirstType = false;
            var matchesSecondType = false;
            var isBase64 = false;
            if (!(matchesFirstType | matchesSecondType))
                return null;

            var x = AttributeLength(element.Attribute(FxDB.bJku(80828)));
            var y = AttributeLength(element.Attribute(FxDB.bJku(80834)));
            var width = AttributeLength(element.Attribute(FxDB.bJku(80840)));
            var height = AttributeLength(element.Attribute(FxDB.bJku(80854)));
            ox7b.IImage image;
            try
            {
                var data = match.Groups[FxDB.bJku(266028)].Value;
                var bytes = isBase64 ? Convert.FromBase64String(data) : Encoding.ASCII.GetBytes(data);
                var stream = new MemoryStream();
                stream.Write(bytes, 0, bytes.Length);
                image = AppRuntime.AppHost.DebugConsole.rCxk(stream, false, true);
            }
            catch (Exception ex)
            {
                throw new Exception(Unknown, ex);
            }

            var format = "";
            if (matchesFirstType)
                format = FxDB.bJku(2594);
            if (matchesSecondType)
                format = FxDB.bJku(72610);

            if (image.GetDataLength() > 500000L || image.Width > 2000L || image.Height > 4000L)
            {
                if (largeImageChoice == 0)
                    largeImageChoice = AppRuntime.AppHost.AskYesQuestion(string.Empty, null) ? 1 : -1;
            }

            var picture = new fxQU.exQX
            {
                Geometry = new gxqi.Qxqy(CreatePoint(x, y), CreateSize(width, height)),
                dmX9 = image,
                xmXH = largeImageChoice,
                pmXd = format
            };
            picture.kmX8(style.aWak(FxDB.bJku(316130)));
            // A clip-path style takes precedence; the mask style is only looked at without one.
            var clipPath = Unknown;
            if (!string.IsNullOrWhiteSpace(clipPath))
            {
                picture.RmXF = FindClip(clipPath);
            }
            else
            {
                var mask = Unknown;
                if (!string.IsNullOrWhiteSpace(mask))
                    picture.RmXF = FindClip(mask);
            }
            return picture;
        }

        private static bool IsIgnoredElement(string name)
        {
            var ignoredNames = new[]
            {
                FxDB.bJku(287686)
            };
            return ignoredNames.Contains(name);
        }

        /// <summary>
        /// Builds an element's style from its own attributes, then its class rules, then the
        /// inherited style. Keep this order when changing the cascade.
        /// </summary>
        private dxaQ.uxaA CreateStyle(XElement element, dxaQ.uxaA inheritance)
        {
            var baseStyle = new dxaQ.uxaA(element);
            baseStyle.AWaQ();
            var classStyle = ClassStyle(element, classStyles);
            if (classStyle != null)
            {
                var classDefinition = new dxaQ.uxaA();
                classDefinition.cWaG = classStyle;
                baseStyle.HWaK(classDefinition);
            }

            if (inheritance != null)
                baseStyle.HWaK(inheritance);
            return baseStyle;
        }

        private UxQp.AxQW CreateText(XElement element, SxaK.txaS fill, dxaQ.uxaA style)
        {
            var text = new UxQp.AxQW(style, fill);
            AddTextRuns(element, text, null);
            return text;
        }

        /// <summary>
        /// Walks the text content recursively, adding one line per text node. The y position is
        /// passed along, so a y set on one span carries to the following lines until another span
        /// sets it.
        /// </summary>
        private void AddTextRuns(XElement element, UxQp.AxQW text, dxaQ.uxaA style)
        {
            var y = double.NaN;
            ApplyTextY(ref style, ref y);
            for (var node = element.FirstNode; node != null; node = node.NextNode)
            {
                var textNode = node as XText;
                if (textNode != null)
                {
                    if (TextContentRegex.Match(textNode.Value).Success)
                        text.TmXl(style).dmXN = global::MelsaVan.StringExtensions.CleanText(textNode.Value);
                }
                else
                {
                    var child = node as XElement;
                    if (child != null)
                    {
                        var childStyle = CreateStyle(child, null);
                        ApplyTextY(ref childStyle, ref y);
                        AddTextRuns(child, text, childStyle);
                    }
                }
            }
        }

        /// <summary>
        /// A null style with a known y gets a new style carrying that y. A style that sets y
        /// updates the running value. A style without one receives the running value.
        /// </summary>
        private static void ApplyTextY(ref dxaQ.uxaA style, ref double y)
        {
            if (style == null)
            {
                if (!NumberExtensions.IsNaN(y))
                {
                    style = new dxaQ.uxaA();
                    style.cWaG = new Dictionary<string, string>
                    {
                        [FxDB.bJku(80834)] = global::MelsaVan.StringExtensions.ToCultureString(y)
                    };
                }
            }
            else if (style.cWaG.ContainsKey(FxDB.bJku(80834)))
            {
                UxQp.AxQW.DmXI(style, FxDB.bJku(80834), ref y);
            }
            else if (!NumberExtensions.IsNaN(y))
            {
                style.tWaP(FxDB.bJku(80834), global::MelsaVan.StringExtensions.ToCultureString(y));
            }
        }

        /// <summary>
        /// Combines the element's own transform with the parent's. A clone of the parent is
        /// attached so the shared parent is not changed. With no own transform, the parent object
        /// itself is returned.
        /// </summary>
        private static Kxaq.nxa7 GetTransform(XElement element, Kxaq.nxa7 parent)
        {
            var transform = ParseTransform(AttributeText(element.Attribute(FxDB.bJku(317948)), ""));
            if (transform == null)
                return parent;
            if (parent == null)
                return transform;
            transform.CWal(parent.Clone());
            return transform;
        }

        /// <summary>
        /// Reads the href by local name, so it works with and without a namespace prefix. The
        /// stripped character is removed everywhere in the value, not only at the start.
        /// </summary>
        private static string GetHref(XElement element)
        {
            var href = AttributeText(element.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName == Unknown), "");
            if (string.IsNullOrWhiteSpace(href))
                return "";
            return href.Trim().Replace(FxDB.bJku(34780), "");
        }

        /// <summary>
        /// Merges the CSS rules of every class named in the element's class attribute. Later class
        /// names overwrite the same property from earlier ones. Returns null when the attribute is
        /// blank, and an empty dictionary when no named class is defined.
        /// </summary>
        private static Dictionary<string, string> ClassStyle(XElement element, Dictionary<string, string> cssDefinition)
        {
            var classNames = AttributeText(element.Attribute(FxDB.bJku(223026)), "");
            if (string.IsNullOrWhiteSpace(classNames))
                return null;

            var result = new Dictionary<string, string>();
            var definedClasses = classNames.Split(' ').Where(name => !string.IsNullOrEmpty(name) && cssDefinition.ContainsKey(name));
            foreach (var name in definedClasses)
            {
                var items = cWxl(cssDefinition[name]);
                foreach (var key in items.Keys)
                    result[key] = items[key];
            }

            return result;
        }

        /// <summary>
        /// Returns the stroke paint and its width. A plain colour implies width 1 and full
        /// opacity. An explicit width also resets opacity to 1 before any stroke opacity is
        /// applied. Null is returned only when there is no paint and no width.
        /// </summary>
        private SxaK.txaS CreateStroke(dxaQ.uxaA style, out double strokeWidth)
        {
            SxaK.txaS pen = null;
            var width = double.NaN;
            var opacity = double.NaN;
            var strokeValue = style.nWa3(FxDB.bJku(532578));
            var noStroke = false;
            if (!string.IsNullOrEmpty(strokeValue))
            {
                var value = strokeValue.Trim();
                nxAg.NxAU color;
                if (value.Equals(FxDB.bJku(271380), StringComparison.OrdinalIgnoreCase))
                {
                    noStroke = true;
                }
                else if (AxaR.nxa6.hWac(value, out color))
                {
                    pen = new Hxap.WxaW(color);
                    opacity = 1d;
                    width = 1d;
                }
                else
                {
                    ResolvePaintReference(value, ref pen);
                    if (pen == null)
                        noStroke = true;
                }
            }

            var widthValue = style.aWak(FxDB.bJku(442392));
            if (!noStroke)
            {
                if (!string.IsNullOrWhiteSpace(widthValue))
                {
                    width = sWxp(widthValue, Unit.px, 1d);
                    opacity = 1d;
                }

                var opacityValue = style.aWak(FxDB.bJku(532594));
                if (!string.IsNullOrWhiteSpace(opacityValue))
                    opacity = UnitlessNumber(opacityValue);
            }

            var widthMissing = NumberExtensions.IsNaN(width);
            strokeWidth = widthMissing ? 0d : width;
            if (pen == null && widthMissing)
                return null;

            // Opacity within 1e-05 of 1 leaves the paint unchanged.
            if (pen != null && !NumberExtensions.IsNaN(opacity) && !NumberExtensions.IsOne(opacity, 1e-05))
                pen.mChi(opacity);

            // Solid paints are returned as a new instance of the same colour.
            var solid = pen as Hxap.WxaW;
            if (solid != null)
                return new Hxap.WxaW(solid.DWiO);
            return pen;
        }

        /// <summary>
        /// A missing fill falls back to black unless the fill opacity is within 1e-05 of zero, in
        /// which case no fill is returned.
        /// </summary>
        private SxaK.txaS CreateFill(dxaQ.uxaA style)
        {
            SxaK.txaS fill = null;
            var opacity = 1d;
            ParsePaint(style.nWa3(FxDB.bJku(271158)), ref fill, ref opacity);
            var opacityValue = style.aWak(FxDB.bJku(404038));
            if (!string.IsNullOrWhiteSpace(opacityValue))
                opacity = UnitlessNumber(opacityValue);

            if (fill == null)
            {
                if (NumberExtensions.IsZero(opacity, 1e-05))
                    return null;
                fill = new Hxap.WxaW(nxAg.NxAU.Black);
            }

            fill.mChi(opacity);
            return fill;
        }

        /// <summary>
        /// An empty value or the first keyword gives black. The no-paint keyword gives a
        /// transparent paint and opacity 0. Anything else that is not a colour must be a url
        /// reference, or ResolvePaintReference throws.
        /// </summary>
        private void ParsePaint(string value, ref SxaK.txaS brush, ref double opacity)
        {
            if (string.IsNullOrEmpty(value) || value.Equals(FxDB.bJku(316490), StringComparison.OrdinalIgnoreCase))
            {
                brush = new Hxap.WxaW(nxAg.NxAU.Black);
                return;
            }

            var paint = value.Trim();
            nxAg.NxAU color;
            if (paint.Equals(FxDB.bJku(271380), StringComparison.OrdinalIgnoreCase))
            {
                brush = new Hxap.WxaW(Transparent());
                opacity = 0d;
            }
            else if (paint.Equals(Unknown, StringComparison.OrdinalIgnoreCase))
            {
                brush = new Hxap.WxaW(nxAg.NxAU.Black);
            }
            else if (AxaR.nxa6.hWac(paint, out color))
            {
                brush = new Hxap.WxaW(color);
            }
            else
            {
                ResolvePaintReference(paint, ref brush);
            }
        }

        /// <summary>
        /// A missing target id leaves the paint null, which the stroke code treats as no stroke.
        /// A gradient target uses the paint stored for that id. Targets of the one other allowed
        /// name leave the paint unchanged, and any other target throws.
        /// </summary>
        private void ResolvePaintReference(string value, ref SxaK.txaS brush)
        {
            var match = UrlReferenceRegex.Match(value);
            if (!match.Success)
                throw new NotSupportedException(hVv.VV2.DT1g(string.Concat(Unknown, value)));

            var id = match.Groups[1].Value.Trim();
            XElement referenced;
            if (!elementsById.TryGetValue(id, out referenced))
            {
                brush = null;
                return;
            }

            var name = referenced.Name.LocalName;
            if (name == Unknown)
            {
                var key = match.Groups[1].Value;
                if (brushesById.ContainsKey(key))
                    brush = brushesById[key];
            }
            else if (name != Unknown)
            {
                throw new NotSupportedException(hVv.VV2.DT1g(string.Concat(Unknown, referenced.Name == null ? null : referenced.Name.ToString())));
            }
        }

        /// <summary>
        /// Only the matched keyword gives Nonzero. Any other non-empty value is treated as EvenOdd.
        /// </summary>
        private static FillRuleSvg GetFillRule(dxaQ.uxaA style)
        {
            var value = style.aWak(FxDB.bJku(442370));
            if (string.IsNullOrEmpty(value))
                return FillRuleSvg.Unspecified;
            if (value.Trim().Equals(FxDB.bJku(442352), StringComparison.OrdinalIgnoreCase))
                return FillRuleSvg.Nonzero;
            return FillRuleSvg.EvenOdd;
        }

        private yxah.Bxac FindClip(string reference)
        {
            var match = UrlReferenceRegex.Match(reference);
            if (!match.Success)
                return null;
            yxah.Bxac clip;
            return clipsById.TryGetValue(match.Groups[1].Value.Trim(), out clip) ? clip : null;
        }

        /// <summary>
        /// Parses a transform list. Each function takes the transform built so far as its parent,
        /// so they chain in text order. The matrix function needs exactly six numbers. A single
        /// translate argument leaves y at 0, and a single scale argument scales both axes. The
        /// skew functions start a new chain, as build B's reader does.
        /// </summary>
        private static Kxaq.nxa7 ParseTransform(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            var parts = text.Trim().Split(new[] { ')' }, StringSplitOptions.RemoveEmptyEntries);
            Kxaq.nxa7 transform = null;
            foreach (var part in parts)
            {
                var arguments = part.Split(new[] { '(', ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                var function = arguments[0];
                Kxaq.nxa7 next;
                if (function == Unknown)
                {
                    if (arguments.Length != 7)
                        throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, part)));
                    next = new Txaa.Txau(new[]
                    {
                        UnitlessNumber(arguments[1]), UnitlessNumber(arguments[2]), UnitlessNumber(arguments[3]),
                        UnitlessNumber(arguments[4]), UnitlessNumber(arguments[5]), UnitlessNumber(arguments[6])
                    }, transform);
                }
                else if (function == Unknown)
                {
                    if (arguments.Length >= 3)
                        next = new bxaG.Qxa8(new global::Quaratia.SizeD(UnitlessNumber(arguments[1]), UnitlessNumber(arguments[2])), transform);
                    else if (arguments.Length >= 2)
                        next = new bxaG.Qxa8(new global::Quaratia.SizeD(UnitlessNumber(arguments[1]), 0d), transform);
                    else
                        throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, part)));
                }
                else if (function == Unknown)
                {
                    if (arguments.Length >= 3)
                    {
                        next = new hxaC.uxaT(new global::Quaratia.SizeD(UnitlessNumber(arguments[1]), UnitlessNumber(arguments[2])), transform);
                    }
                    else if (arguments.Length >= 2)
                    {
                        var scale = UnitlessNumber(arguments[1]);
                        next = new hxaC.uxaT(new global::Quaratia.SizeD(scale, scale), transform);
                    }
                    else
                    {
                        throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, part)));
                    }
                }
                else if (function == Unknown)
                {
                    if (arguments.Length < 2)
                        throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, part)));
                    next = Skew(UnitlessNumber(arguments[1]), false);
                }
                else if (function == Unknown)
                {
                    if (arguments.Length < 2)
                        throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, part)));
                    next = Skew(UnitlessNumber(arguments[1]), true);
                }
                else
                {
                    throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, arguments[0])));
                }

                transform = next;
            }

            return transform;
        }

        /// <summary>
        /// A skew along x (or y) by an angle in degrees, as a matrix step with no parent.
        /// </summary>
        private static Kxaq.nxa7 Skew(double angle, bool alongY)
        {
            var tangent = Math.Tan(NumberExtensions.ToRadians(angle));
            return alongY
                ? new Txaa.Txau(new[] { 1d, tangent, 0d, 1d, 0d, 0d }, null)
                : new Txaa.Txau(new[] { 1d, 0d, tangent, 1d, 0d, 0d }, null);
        }

        private enum PrevToken
        {
            Letter = 0,
            Digit = 1,
            White = 2,
            E = 3
        }

        /// <summary>
        /// Splits path, points or number-list text into tokens without needing separators between
        /// numbers. A minus sign starts a new number unless it follows an exponent marker. A second
        /// decimal point starts a new number. Letters and digits are split apart, and '%' stays
        /// attached to a number before it. Example: "M10-5.5.5" gives "M", "10", "-5.5", ".5",
        /// while "1e-3" stays one token.
        /// </summary>
        private static string[] Tokenize(string text)
        {
            var token = new StringBuilder();
            var tokens = new List<string>();
            var previous = PrevToken.White;
            var hasDecimalPoint = false;
            foreach (var character in text)
            {
                if (TokenSeparators.Contains(character))
                {
                    FlushToken(tokens, ref token, out hasDecimalPoint);
                    previous = PrevToken.White;
                }
                else if (character == '.')
                {
                    if (hasDecimalPoint || previous == PrevToken.Letter)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Digit;
                    hasDecimalPoint = true;
                }
                else if (char.IsDigit(character) || (character == '%' && previous == PrevToken.Digit))
                {
                    if (previous == PrevToken.Letter)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Digit;
                }
                else if (char.ToLower(character) == 'e' && previous == PrevToken.Digit)
                {
                    token.Append(character);
                    previous = PrevToken.E;
                }
                else if (char.IsLetter(character))
                {
                    if (previous == PrevToken.Digit)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Letter;
                }
                else if (character == '-')
                {
                    if (previous != PrevToken.E)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Digit;
                }
            }

            var last = token.ToString();
            if (!string.IsNullOrWhiteSpace(last))
                tokens.Add(last);
            return tokens.ToArray();
        }

        private static void FlushToken(ICollection<string> tokens, ref StringBuilder token, out bool hasDecimalPoint)
        {
            hasDecimalPoint = false;
            var value = token.ToString();
            if (!string.IsNullOrWhiteSpace(value))
                tokens.Add(value);
            token = new StringBuilder();
        }

        /// <summary>
        /// Turns path data into move, line, curve, arc and close calls on the path, tracking the
        /// current point. The uppercase command reads absolute coordinates and the lowercase one
        /// adds offsets to the current point. The argument table says how many tokens each
        /// command needs, so a short tail throws before any token is read past the end.
        /// </summary>
        private static void ParsePathData(vxQD.Path path, string data)
        {
            var tokens = Tokenize(data);
            var argumentCounts = new Dictionary<string, int>
            {
                [FxDB.bJku(159100)] = 2,
                [FxDB.bJku(159088)] = 2,
            };
            var index = 0;
            var count = tokens.Length;
            var x = 0d;
            var y = 0d;
            string previousCommand = null;
            var subpathStart = global::Geometry.Vector2D.Zero;
            while (index < count)
            {
                var token = tokens[index];
                string command;
                double unused;
                // A token that is not a number is a command; a bare number repeats the previous
                // command, as path syntax allows.
                if (!global::MelsaVan.StringExtensions.TryParseDouble(token, out unused))
                {
                    // Letters glued together: the first is the command and the rest is read next.
                    if (token.Length != 1)
                    {
                        command = token.Substring(0, 1);
                        tokens[index] = token.Substring(1);
                    }
                    else
                    {
                        command = token;
                        index++;
                    }
                }
                else
                {
                    // Extra pairs after a move become lines, keeping the letter case; with fewer
                    // than two tokens left a command outside the table is chosen, which throws.
                    var previousKey = previousCommand.ToUpper();
                    if (previousKey != Unknown && index + argumentCounts[previousKey] <= count)
                        command = previousCommand;
                    else if (index + 2 > count)
                        command = string.Empty;
                    else
                        command = previousCommand.Equals(previousKey) ? FxDB.bJku(159100) : FxDB.bJku(272200);
                }

                var key = command.ToUpper();
                if (argumentCounts.ContainsKey(key) && index + argumentCounts[key] > count)
                {
                    ThrowInvalidArguments(command, data);
                }
                else if (key == Unknown)
                {
                    ReadPoint(command == Unknown, tokens, ref x, ref y, ref index);
                    // The subpath start is kept so a later close moves the current point back.
                    subpathStart = new global::Geometry.Vector2D(x, y);
                    path.MoveTo(subpathStart);
                }
                else if (key == FxDB.bJku(159100))
                {
                    ReadPoint(command == FxDB.bJku(159100), tokens, ref x, ref y, ref index);
                    path.LineTo(new global::Geometry.Vector2D(x, y));
                }
                else if (key == Unknown)
                {
                    if (command == Unknown)
                        x = sWxp(tokens[index], Unit.px, 1d);
                    else
                        x = x + sWxp(tokens[index], Unit.px, 1d);
                    path.LineTo(new global::Geometry.Vector2D(x, y));
                    index++;
                }
                else if (key == Unknown)
                {
                    if (command == Unknown)
                        y = sWxp(tokens[index], Unit.px, 1d);
                    else
                        y = y + sWxp(tokens[index], Unit.px, 1d);
                    path.LineTo(new global::Geometry.Vector2D(x, y));
                    index++;
                }
                else if (key == Unknown)
                {
                    global::Geometry.Vector2D firstControl;
                    global::Geometry.Vector2D secondControl;
                    // For a relative cubic, both controls and the end are offsets from the same
                    // start point.
                    if (command == Unknown)
                    {
                        firstControl = ReadAbsolutePoint(tokens, ref index);
                        secondControl = ReadAbsolutePoint(tokens, ref index);
                        ReadCoordinates(tokens, out x, out y, ref index);
                    }
                    else
                    {
                        firstControl = ReadRelativePoint(tokens, x, y, ref index);
                        secondControl = ReadRelativePoint(tokens, x, y, ref index);
                        AddOffset(tokens, ref x, ref y, ref index);
                    }

                    path.CubicTo(firstControl, secondControl, new global::Geometry.Vector2D(x, y));
                }
                else if (key == Unknown)
                {
                    var control = ReadControlPoint(command == Unknown, tokens, ref index, ref x, ref y);
                    path.SmoothCubicTo(control, new global::Geometry.Vector2D(x, y));
                }
                else if (key == Unknown)
                {
                    var control = ReadControlPoint(command == Unknown, tokens, ref index, ref x, ref y);
                    path.QuadraticTo(control, new global::Geometry.Vector2D(x, y));
                }
                else if (key == FxDB.bJku(159088))
                {
                    ReadPoint(command == FxDB.bJku(159088), tokens, ref x, ref y, ref index);
                    path.SmoothQuadraticTo(new global::Geometry.Vector2D(x, y));
                }
                else if (key == Unknown)
                {
                    // Radii, rotation, large-arc flag and sweep flag, then the end point. A flag
                    // counts as set when it is not within 1e-05 of zero.
                    var radii = new global::Quaratia.SizeD(sWxp(tokens[index], Unit.px, 1d), sWxp(tokens[index + 1], Unit.px, 1d));
                    var rotation = sWxp(tokens[index + 2], Unit.px, 1d);
                    var largeArc = !NumberExtensions.IsZero(sWxp(tokens[index + 3], Unit.px, 1d), 1e-05);
                    var sweep = !NumberExtensions.IsZero(sWxp(tokens[index + 4], Unit.px, 1d), 1e-05);
                    index += 5;
                    ReadPoint(command == Unknown, tokens, ref x, ref y, ref index);
                    path.ArcTo(radii, largeArc, sweep, new global::Geometry.Vector2D(x, y), rotation);
                }
                else if (key == Unknown)
                {
                    // Relative commands after a close are measured from the subpath start.
                    path.Close();
                    x = subpathStart.X;
                    y = subpathStart.Y;
                }
                else
                {
                    throw new NotSupportedException(string.Concat(Unknown, command, Unknown));
                }

                previousCommand = command;
            }
        }

        private static void ThrowInvalidArguments(string command, string data)
        {
            throw new ArgumentException(hVv.VV2.DT1g(string.Concat(Unknown, command, FxDB.bJku(36058), data)));
        }

        /// <summary>
        /// Reads one control point and then the end point. In the relative form the control is
        /// measured from the point before the segment: at (10,10), "5 0 10 0" gives the control
        /// (15,10) and the end (20,10).
        /// </summary>
        private static global::Geometry.Vector2D ReadControlPoint(bool absolute, string[] tokens, ref int index, ref double x, ref double y)
        {
            global::Geometry.Vector2D control;
            if (absolute)
            {
                control = ReadAbsolutePoint(tokens, ref index);
                ReadCoordinates(tokens, out x, out y, ref index);
            }
            else
            {
                control = ReadRelativePoint(tokens, x, y, ref index);
                AddOffset(tokens, ref x, ref y, ref index);
            }

            return control;
        }

        private static void ReadPoint(bool absolute, string[] tokens, ref double x, ref double y, ref int index)
        {
            if (absolute)
                ReadCoordinates(tokens, out x, out y, ref index);
            else
                AddOffset(tokens, ref x, ref y, ref index);
        }

        private static global::Geometry.Vector2D ReadAbsolutePoint(string[] tokens, ref int index)
        {
            var point = new global::Geometry.Vector2D(sWxp(tokens[index], Unit.px, 1d), sWxp(tokens[index + 1], Unit.px, 1d));
            index += 2;
            return point;
        }

        private static global::Geometry.Vector2D ReadRelativePoint(string[] tokens, double x, double y, ref int index)
        {
            var point = new global::Geometry.Vector2D(x + sWxp(tokens[index], Unit.px, 1d), y + sWxp(tokens[index + 1], Unit.px, 1d));
            index += 2;
            return point;
        }

        private static void AddOffset(string[] tokens, ref double x, ref double y, ref int index)
        {
            var dx = sWxp(tokens[index], Unit.px, 1d);
            var dy = sWxp(tokens[index + 1], Unit.px, 1d);
            index += 2;
            x = x + dx;
            y = y + dy;
        }

        private static void ReadCoordinates(string[] tokens, out double x, out double y, ref int index)
        {
            var newX = sWxp(tokens[index], Unit.px, 1d);
            var newY = sWxp(tokens[index + 1], Unit.px, 1d);
            index += 2;
            x = newX;
            y = newY;
        }

        /// <summary>
        /// Points must come in x/y pairs. An odd or zero token count throws before the path is
        /// started.
        /// </summary>
        private static void ParsePoints(vxQD.Path polygon, string data, bool closed)
        {
            var coordinates = Tokenize(data);
            var count = coordinates.Length;
            if (count % 2 == 1 || count == 0)
                throw new NotSupportedException(hVv.VV2.DT1g(string.Concat(Unknown, data)));

            var startX = sWxp(coordinates[0], Unit.px, 1d);
            var startY = sWxp(coordinates[1], Unit.px, 1d);
            polygon.MoveTo(new global::Geometry.Vector2D(startX, startY));

            for (var index = 2; index < count; index += 2)
                polygon.LineTo(new global::Geometry.Vector2D(sWxp(coordinates[index], Unit.px, 1d), sWxp(coordinates[index + 1], Unit.px, 1d)));

            if (closed)
                polygon.LineTo(new global::Geometry.Vector2D(startX, startY));
        }

        private static string ElementText(XElement element, string fallback = "")
        {
            return element == null || element.Value == null ? fallback : element.Value;
        }

        private static string AttributeText(XAttribute attribute, string fallback = "")
        {
            return (attribute == null ? null : attribute.Value) ?? fallback;
        }

        private static double AttributeLength(XAttribute attribute)
        {
            if (attribute == null)
                return 0d;
            return sWxp(attribute.Value, Unit.px, 1d);
        }

        /// <summary>
        /// Unitless numbers, with only the percent marker handled as a fraction. Blank text is 0,
        /// and text that is not a number throws.
        /// </summary>
        private static double UnitlessNumber(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return 0d;

            var value = text.Trim();
            var factor = 1d;
            if (value.EndsWith(FxDB.bJku(19288)))
            {
                value = value.Substring(0, value.Length - 1);
                factor = 0.01;
            }

            double number;
            if (!global::MelsaVan.StringExtensions.TryParseDouble(value, out number))
                throw new Exception(hVv.VV2.DT1g(string.Concat(Unknown, text)));

            return factor * number;
        }

        private static double[] Lengths(string text)
        {
            return Tokenize(text).Select(entry => sWxp(entry, Unit.px, 1d)).ToArray();
        }

        /// <summary>
        /// NaN, values within 1e-05 of zero, and negative values all count as invalid sizes.
        /// </summary>
        private static bool IsInvalidSize(double value)
        {
            return NumberExtensions.IsNaN(value) || NumberExtensions.IsZero(value, 1e-05) || value < 0d;
        }

        private static global::Quaratia.SizeD CreateSize(double width, double height)
        {
            if (IsInvalidSize(width))
                width = 0d;
            if (IsInvalidSize(height))
                height = 0d;
            return new global::Quaratia.SizeD(width, height);
        }

        /// <summary>
        /// Transparent white, the colour of the no-paint keyword.
        /// </summary>
        private static nxAg.NxAU Transparent()
        {
            return nxAg.NxAU.Um7f(16777215);
        }
    }
}
