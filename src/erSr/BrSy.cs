/*
 * Converts an XML vector document read from a TextReader into an lrV7.TrV5 graphic whose element
 * lists are filled with converted shape objects. The constructor loads the document and calls
 * Load. Load first indexes the descendants that carry a qESJ(53298) attribute, then lets yclx
 * derive the output size and a root transform chain, and then walks the root's children through
 * AddElement. AddElement recurses through containers and references and builds each element's
 * style from its own attributes, matching class rules and the inherited style; the static parsers
 * lower down turn path data, point lists, transforms and length strings into numbers. Gradients,
 * clips, filters and class rules go into per-instance dictionaries that fill up as the walk
 * reaches them, so lookups in them find only definitions already visited in document order, while
 * elementsById is complete before the walk starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace erSr
{
    /// <summary>
    /// Each instance converts one document, all inside its constructor; afterwards Graphic is the
    /// only public result, and the internal static helpers are usable without an instance.
    /// </summary>
    public class BrSy
    {
        /// <summary>
        /// Applied by pclH to each semicolon-separated declaration: group 1 becomes the key and
        /// group 2 the value; a declaration it does not match is dropped.
        /// </summary>
        private static readonly Regex StyleDeclarationRegex;
        /// <summary>
        /// Applied by ParseCss to each rule: group 1 holds the selector list and group 2 the
        /// declaration text; rules it does not match are skipped.
        /// </summary>
        public static readonly Regex ucRx;
        /// <summary>
        /// Splits a whole style sheet text into the separate rules that ParseCss then matches one
        /// by one.
        /// </summary>
        private static readonly Regex CssRuleSeparatorRegex;
        /// <summary>
        /// Matched against an image href; the named groups looked up with qESJ(214688) and
        /// qESJ(265678) supply the media-type text and the payload that is decoded into image
        /// bytes.
        /// </summary>
        private static readonly Regex DataUriRegex;
        /// <summary>
        /// Group 1 of a match is the referenced id; paint, filter and clip resolution all depend on
        /// it, and a value it does not match throws in ResolvePaintReference and GetFilter but only
        /// yields null in Rclb.
        /// </summary>
        private static readonly Regex UrlReferenceRegex;
        /// <summary>
        /// A text node produces a run in AddTextRuns only when this regex matches its value, so
        /// text it does not match adds nothing.
        /// </summary>
        private static readonly Regex TextContentRegex;

        /// <summary>
        /// Characters that end the current token in jcl0 and are themselves discarded.
        /// </summary>
        private static readonly char[] TokenSeparators;
        /// <summary>
        /// Pixel factor per unit; wcRI multiplies by the factor of the value's suffix and divides
        /// by the factor of the requested target unit.
        /// </summary>
        private static readonly Dictionary<Unit, double> PixelsPerUnit;
        /// <summary>
        /// Maps the two-character suffixes recognised by wcRI to a Unit, which is then looked up in
        /// PixelsPerUnit; a recognised suffix missing from either dictionary throws
        /// KeyNotFoundException there.
        /// </summary>
        private static readonly Dictionary<string, Unit> UnitsBySuffix;

        /// <summary>
        /// The root-level graphic object converted from the file.
        /// </summary>
        private lrV7.TrV5 graphic;

        /// <summary>
        /// Assigned once in Load from yclx, before any element is converted; AddElement writes the
        /// text of two element kinds into it and Load adds the background rectangle to its On0q
        /// list.
        /// </summary>
        public lrV7.TrV5 Graphic
        {
            get => graphic;
            private set => graphic = value;
        }

        /// <summary>
        /// A dictionary that maps from id's to SVG XML nodes.
        /// </summary>
        private readonly Dictionary<string, XElement> elementsById;

        /// <summary>
        /// A dictionary that maps from style-dictionary ids to style dictionaries
        /// </summary>
        private readonly Dictionary<string, string> classStyles;

        /// <summary>
        /// A dictionary that maps from SVG ids to RP brush objects
        /// </summary>
        private readonly Dictionary<string, MrSQ.brSm> brushesById;

        /// <summary>
        /// A dictionary that maps from SVG ids to RP filter objects
        /// </summary>
        private readonly Dictionary<string, NrSo.FilterDefinition> filtersById;

        /// <summary>
        /// A dictionary that maps from SVG ids to RP clip objects
        /// </summary>
        private readonly Dictionary<string, erSt.FrSD> clipsById;

        /// <summary>
        /// The SVG nodes currently being expanded through use elements
        /// </summary>
        private readonly HashSet<XElement> referencesInProgress = new HashSet<XElement>();

        /// <summary>
        /// The requested size of the converted graphic
        /// </summary>
        private readonly xrnm.wrnp requestedSize;

        /// <summary>
        /// Answer to the large-image prompt, shared by all images of this document: 0 until the
        /// first oversized image is met, then 1 when Pq5o returned true and -1 otherwise; every
        /// image built after that receives the same value, including small ones.
        /// </summary>
        private int largeImageChoice;

        /// <summary>
        /// The whole conversion runs here, so a document that fails to parse or holds an
        /// unsupported element throws from the constructor and no instance is returned.
        /// </summary>
        public BrSy(TextReader textReader, xrnm.wrnp size)
        {
            // Create stuff
            elementsById = new Dictionary<string, XElement>();
            classStyles = new Dictionary<string, string>();
            brushesById = new Dictionary<string, MrSQ.brSm>();
            filtersById = new Dictionary<string, NrSo.FilterDefinition>();
            clipsById = new Dictionary<string, erSt.FrSD>();

            // Bc16 supplies both the reader settings and the parser context that XmlReader.Create
            // needs; the context comes back through the out parameter.
            var settings = brnc.HrnL.Bc16(true, out var context);

            // Load XML
            using (var reader = XmlReader.Create(textReader, settings, context))
            {
                // requestedSize has to be set before Load, because Load passes it straight to
                // yclx.
                requestedSize = size;
                Load(XDocument.Load(reader));
            }
        }

        /// <summary>
        /// The id index must be complete before any conversion, since use references, gradient
        /// chains and paint references all resolve through elementsById, possibly to elements later
        /// in the document.
        /// </summary>
        private void Load(XDocument document)
        {
            var root = document.Root;
            // Get all the id-labeled nodes
            foreach (var element in root.Descendants())
            {
                // Descendants() skips the root itself; keys are trimmed, and when two elements
                // share a key the later one in document order overwrites the earlier.
                var idAttribute = element.Attribute(fraD.xraI.qESJ(53298));
                if (idAttribute != null)
                    elementsById[bcRq(idAttribute, "").Trim()] = element;
            }

            // Convert known structures to graphic and also get the root transform
            Graphic = yclx(root, requestedSize, out var rootTransform);

            // Read after yclx so the background rectangle covers the rectangle the freshly built
            // graphic exposes through wn0n.
            var outerRect = Graphic.wn0n;

            // Style of the root with no inherited parent; it becomes the inherited style of every
            // top-level child passed to AddElements below.
            var baseStyle = CreateStyle(root, null);
            var css = baseStyle.GetValue(fraD.xraI.qESJ(265562));
            if (!string.IsNullOrWhiteSpace(css))
            {
                // The value is split into key/value declarations by pclH; only one key in it is
                // looked for, and its paint becomes a background brush.
                var dictionary = pclH(css);
                if (dictionary.ContainsKey(fraD.xraI.qESJ(316302)))
                {
                    var colorStr = dictionary[fraD.xraI.qESJ(316302)];
                    var value = 1.0;
                    MrSQ.brSm brush = null;
                    ParsePaint(colorStr, ref brush, ref value);

                    // Added before any child shape, so the background sits first in On0q; it has
                    // no stroke, no dash array and zero corner radii, and ParsePaint yields black
                    // when the colour text is empty.
                    Graphic.On0q.Add(new prVQ.srVm(outerRect.Location, outerRect.Size, 0d, null, null, brush, 0d, 0d));
                }
            }

            // Add all other defined-in-root-svg elements
            AddElements(Graphic.On0q, root.Elements(), baseStyle, rootTransform);
        }

        /// <summary>
        /// Derives the output size and the transform that maps view-box coordinates onto it,
        /// uniformly scaled and centred. Example: size 200×100 with view box 0 0 100 100 gives
        /// scaleX 2 and scaleY 1, so scale 1, offsetX (2−1)·100·0.5 = 50 and offsetY 0, which
        /// centres the content horizontally.
        /// </summary>
        internal static lrV7.TrV5 yclx(object rootr, xrnm.wrnp defaultSize, out SvgImport.Translations.TranslateTransform rootTransform)
        {
            var root = (XElement)rootr;
            var widthAttribute = root.Attribute(fraD.xraI.qESJ(80452));
            var heightAttribute = root.Attribute(fraD.xraI.qESJ(80466));

            var width = pcRc(widthAttribute);
            var height = pcRc(heightAttribute);
            var widthInvalid = IsInvalidSize(width);
            var heightInvalid = IsInvalidSize(height);
            // When only one dimension is usable it is copied into the other, e.g. width 100 with a
            // missing height (pcRc gives 0) becomes 100×100.
            if (heightInvalid && !widthInvalid)
                height = width;
            if (!heightInvalid && widthInvalid)
                width = height;

            var size = new xrnm.wrnp(width, height);
            // Default view box at the origin with the attribute size; it is replaced when any of
            // the four view-box attribute names below is present, the first found winning.
            var viewBox = new DrxM.prxs(irxv.srxh.BcjK, size);

            var viewBoxAttribute = root.Attribute(fraD.xraI.qESJ(529100))
                                   ?? root.Attribute(fraD.xraI.qESJ(530464))
                                   ?? root.Attribute(fraD.xraI.qESJ(530482))
                                   ?? root.Attribute(fraD.xraI.qESJ(530502));
            if (viewBoxAttribute != null)
                viewBox = wcRR(viewBoxAttribute.Value);

            // Only in this branch are the attributes used; otherwise the caller's defaultSize
            // overrides them entirely.
            if (defaultSize.XcIQ())
            {
                // The tested text is the one-character suffix that wcRI converts with a factor of
                // 0.01, so the attribute acts as a fraction of the view box, e.g. 50 plus that
                // suffix over a 200-wide view box gives 0.5·200 = 100.
                if (widthAttribute != null && widthAttribute.Value.Contains(fraD.xraI.qESJ(19288)))
                    size.Width = size.Width * viewBox.Width;
                else if (viewBoxAttribute != null)
                    size.Width = viewBox.Width;

                if (heightAttribute != null && heightAttribute.Value.Contains(fraD.xraI.qESJ(19288)))
                    size.Height = size.Height * viewBox.Height;
                else if (viewBoxAttribute != null)
                    size.Height = viewBox.Height;
            }
            else
            {
                size = defaultSize;
            }

            // A view-box side that is NaN, zero or negative gives a scale of 1 on that axis
            // instead of a division by it.
            var scaleX = IsInvalidSize(viewBox.Width) ? 1d : size.Width / viewBox.Width;
            var scaleY = IsInvalidSize(viewBox.Height) ? 1d : size.Height / viewBox.Height;

            double scale;
            double offsetX;
            double offsetY;
            // The smaller factor wins so the whole view box fits; the spare length on the other
            // axis is split in half. Equal factors take the else branch with both offsets 0.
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

            // Built as a chain: the returned translation by the negated view-box origin has the
            // scaling as parent, and the scaling has the centering translation as parent.
            var centering = new SvgImport.Translations.TranslateTransform(offsetX, offsetY, null);
            var scaling = new SvgImport.Scaling.ScaleTransform(scale, centering);
            rootTransform = new SvgImport.Translations.TranslateTransform(-viewBox.Location.X, -viewBox.Location.Y, scaling);
            return new lrV7.TrV5(size, viewBox);
        }

        /// <summary>
        /// Converts each element in order into shapes; ignoreUnsupported is passed through so a
        /// tolerant container stays tolerant for all of its direct children.
        /// </summary>
        private void AddElements(IList<Quaratia.View.Core.VectorElement> shapes, IEnumerable<XElement> elements, SvgImport.Attributes.SvgAttributeSet style, SvgImport.Transforms.Transform transform, bool ignoreUnsupported = false)
        {
            foreach (var element in elements)
                AddElement(shapes, element, style, transform, ignoreUnsupported);
        }

        /// <summary>
        /// Registers definitions only; unlike AddElement it converts no shapes and silently skips
        /// names it does not handle. This is also the only path that fills filtersById, so a filter
        /// element anywhere else is ignored.
        /// </summary>
        private void ReadDefinitions(IEnumerable<XElement> elements, SvgImport.Transforms.Transform transform, SvgImport.Attributes.SvgAttributeSet style)
        {
            foreach (var element in elements)
            {
                var id = bcRq(element.Attribute(fraD.xraI.qESJ(53298)), "");
                var name = element.Name.LocalName;
                if (name == fraD.xraI.qESJ(285304))
                    AddLinearGradient(element, id);
                else if (name == fraD.xraI.qESJ(285380))
                    AddRadialGradient(element, id);
                else if (name == fraD.xraI.qESJ(265562))
                    ReadStyleSheet(element);
                else if (name == fraD.xraI.qESJ(530392) || name == fraD.xraI.qESJ(530444))
                    AddClip(element, transform, style, id);
                else if (name == fraD.xraI.qESJ(287336))
                    filtersById[id] = ParseFilter(element);
            }
        }

        /// <summary>
        /// The gradient's own element comes first in the chain, followed by the gradients it
        /// references; the built brush replaces any earlier one stored under the same id, and an
        /// element without an id is stored under "".
        /// </summary>
        private void AddLinearGradient(XElement element, string id)
        {
            var chain = GetGradientChain(element);
            brushesById[id] = (MrSQ.brSm)OrSp.lrSM.acil(chain);
        }

        /// <summary>
        /// Same pattern as AddLinearGradient, but the chain is handed to ycic.
        /// </summary>
        private void AddRadialGradient(XElement element, string id)
        {
            var chain = GetGradientChain(element);
            brushesById[id] = (MrSQ.brSm)erSs.MrSP.ycic(chain);
        }

        /// <summary>
        /// The clip's children are converted with the clip element's own style and combined
        /// transform, without tolerance for unsupported names, so an unknown child throws here.
        /// </summary>
        private void AddClip(XElement element, SvgImport.Transforms.Transform transform, SvgImport.Attributes.SvgAttributeSet inherited, string id)
        {
            var clip = new erSt.FrSD();
            var children = new List<Quaratia.View.Core.VectorElement>();
            var style = CreateStyle(element, inherited);
            AddElements(children, element.Elements(), style, GetTransform(element, transform));
            clip.Qc3e(children);
            clipsById[id] = clip;
        }

        /// <summary>
        /// Only direct text children are parsed, each on its own; CDATA sections count because
        /// XCData derives from XText.
        /// </summary>
        private void ReadStyleSheet(XElement element)
        {
            for (var node = element.FirstNode; node != null; node = node.NextNode)
            {
                if (node is XText text)
                    ParseCss(text.Value);
            }
        }

        /// <summary>
        /// Each selector in a rule's list becomes its own key, splitting on both ',' and '.', so a
        /// selector such as ".a.b" yields keys "a" and "b" and the empty leading piece is skipped.
        /// </summary>
        private void ParseCss(string css)
        {
            var rules = CssRuleSeparatorRegex.Split(css);
            var selectorSeparators = new[] { ',', '.' };
            foreach (var rule in rules)
            {
                var match = ucRx.Match(rule);
                if (!match.Success)
                    continue;

                // Because '.' splits too, compound selectors are not kept whole; every piece
                // receives the whole rule's declarations.
                var selectors = match.Groups[1].Value.Split(selectorSeparators);
                foreach (var selector in selectors)
                {
                    var key = selector.Trim();
                    if (string.IsNullOrEmpty(key))
                        continue;

                    var declarations = match.Groups[2].Value;
                    // Two fixed substrings are stripped from the declaration text before storing
                    // it.
                    if (declarations.Contains(fraD.xraI.qESJ(92696)))
                        declarations = declarations.Replace(fraD.xraI.qESJ(92696), "");
                    if (declarations.Contains(fraD.xraI.qESJ(37912)))
                        declarations = declarations.Replace(fraD.xraI.qESJ(37912), "");

                    // A key that appears in several rules or style sheets accumulates all of their
                    // declarations, joined by qESJ(304692); pclH later lets later duplicates win.
                    if (classStyles.ContainsKey(key))
                        classStyles[key] = classStyles[key] + fraD.xraI.qESJ(304692) + declarations;
                    else
                        classStyles[key] = declarations;
                }
            }
        }

        /// <summary>
        /// Converts one element into at most one shape appended to shapes; definition-like elements
        /// only update the dictionaries or Graphic and add nothing, and an unknown name throws
        /// NotSupportedException unless ignoreUnsupported is set or IsIgnoredElement lists it.
        /// </summary>
        private void AddElement(IList<Quaratia.View.Core.VectorElement> shapes, XElement element, SvgImport.Attributes.SvgAttributeSet inherited, SvgImport.Transforms.Transform transform, bool ignoreUnsupported = false)
        {
            Quaratia.View.Core.VectorElement shape = null;
            var style = CreateStyle(element, inherited);
            // A dash value containing the same keyword that CreateStroke treats as no stroke gives
            // an empty dash array, as does a missing value.
            var dashArrayValue = style.GetValue(fraD.xraI.qESJ(442342));
            double[] dashArray;
            if (dashArrayValue != null && !dashArrayValue.Contains(fraD.xraI.qESJ(271030)))
                dashArray = RcRe(dashArrayValue);
            else
                dashArray = new double[0];

            var stroke = CreateStroke(style, out var strokeWidth);
            var fill = CreateFill(style);
            var isGroup = element.Name.LocalName.Equals(fraD.xraI.qESJ(285278));
            // Non-container elements with neither stroke nor fill still get a black fill, so they
            // stay visible.
            if (!isGroup && stroke == null && fill == null)
                fill = new ArSa.PrSZ(XrKJ.WrKo.Black);
            var fillRule = GetFillRule(style);
            // All opacity values are multiplied together starting from 1, e.g. 0.5 and 0.4 give
            // 0.2; with none present the factor stays 1.
            var opacities = style.GetAllValues(fraD.xraI.qESJ(80582));
            double svgElementOpacity = 1;
            if (opacities.Any())
                svgElementOpacity = opacities.Aggregate(1d, (current, opacity) => current * UcRE(opacity, true));

            var isReference = false;
            var id = bcRq(element.Attribute(fraD.xraI.qESJ(53298)), "");
            var name = element.Name.LocalName;

            if (name == fraD.xraI.qESJ(80518))
            {
                var text = CreateText(element, fill, style);
                // A text element without any run produces no shape.
                if (text.WnbD.Any())
                    shape = text;
            }
            else if (name == fraD.xraI.qESJ(271468))
            {
                var rxAttribute = element.Attribute(fraD.xraI.qESJ(532098));
                var ryAttribute = element.Attribute(fraD.xraI.qESJ(532106));
                // Missing radii become NaN rather than 0, so srVm can tell an absent radius from
                // an explicit zero.
                double rx;
                if (rxAttribute != null)
                    rx = pcRc(rxAttribute);
                else
                    rx = double.NaN;
                double ry;
                if (ryAttribute != null)
                    ry = pcRc(ryAttribute);
                else
                    ry = double.NaN;
                var width = pcRc(element.Attribute(fraD.xraI.qESJ(80452)));
                var height = pcRc(element.Attribute(fraD.xraI.qESJ(80466)));
                var x = pcRc(element.Attribute(fraD.xraI.qESJ(80440)));
                var y = pcRc(element.Attribute(fraD.xraI.qESJ(80446)));
                shape = new prVQ.srVm(tcRu(x, y), CreateSize(width, height), strokeWidth, stroke, dashArray, fill, rx, ry);
            }
            else if (name == fraD.xraI.qESJ(530522))
            {
                var cx = pcRc(element.Attribute(fraD.xraI.qESJ(271502)));
                var cy = pcRc(element.Attribute(fraD.xraI.qESJ(271510)));
                var rx = pcRc(element.Attribute(fraD.xraI.qESJ(532098)));
                var ry = pcRc(element.Attribute(fraD.xraI.qESJ(532106)));
                // Centre and radii become a bounding box, e.g. cx 10 and rx 4 give left 6 and
                // width 8; CreateSize turns a negative or NaN extent into 0.
                shape = new GrVq.yrVu(tcRu(cx - rx, cy - ry), CreateSize(2d * rx, 2d * ry), strokeWidth, stroke, dashArray, fill);
            }
            else if (name == fraD.xraI.qESJ(530540))
            {
                var cx = pcRc(element.Attribute(fraD.xraI.qESJ(271502)));
                var cy = pcRc(element.Attribute(fraD.xraI.qESJ(271510)));
                var r = pcRc(element.Attribute(fraD.xraI.qESJ(270480)));
                shape = new GrVq.yrVu(tcRu(cx - r, cy - r), CreateSize(2d * r, 2d * r), strokeWidth, stroke, dashArray, fill);
            }
            else if (name == fraD.xraI.qESJ(265348))
            {
                var dataAttribute = element.Attribute(fraD.xraI.qESJ(442634));
                var data = dataAttribute?.Value;
                // Blank path data produces no shape; Hnbd is called only after all path data has
                // been added.
                if (!string.IsNullOrWhiteSpace(data))
                {
                    var path = new prVB.NrV0(strokeWidth, stroke, dashArray, fill, fillRule);
                    ParsePathData(path, dataAttribute.Value);
                    path.Hnbd();
                    shape = path;
                }
            }
            else if (name == fraD.xraI.qESJ(530556) || name == fraD.xraI.qESJ(530574))
            {
                var pointsAttribute = element.Attribute(fraD.xraI.qESJ(532114));
                var points = pointsAttribute?.Value;
                if (!string.IsNullOrWhiteSpace(points))
                {
                    var polygon = new prVB.NrV0(strokeWidth, stroke, dashArray, fill, fillRule);
                    // The same point list yields a closed outline only for the qESJ(530556) name.
                    ParsePoints(polygon, pointsAttribute.Value, element.Name.LocalName.Equals(fraD.xraI.qESJ(530556)));
                    polygon.Hnbd();
                    shape = polygon;
                }
            }
            else if (name == fraD.xraI.qESJ(285278) || name == fraD.xraI.qESJ(222362) || name == fraD.xraI.qESJ(33154) || name == fraD.xraI.qESJ(528982))
            {
                var group = new crV3.crVG();
                // The container itself gets no shape properties here; its combined transform is
                // passed to the children, and only the qESJ(222362) container tolerates
                // unsupported child names.
                AddElements(group.JnNe, element.Elements(), style, GetTransform(element, transform), element.Name.LocalName.Equals(fraD.xraI.qESJ(222362)));
                shape = group;
            }
            else if (name == fraD.xraI.qESJ(530072))
            {
                var referenceId = GetHref(element);
                // The in-progress check stops cycles: a reference that is being expanded, directly
                // or through nested references, is skipped and produces no shape.
                if (elementsById.TryGetValue(referenceId, out var referenced) && !referencesInProgress.Contains(referenced))
                {
                    var referencedShapes = new List<Quaratia.View.Core.VectorElement>();
                    var offsetX = pcRc(element.Attribute(fraD.xraI.qESJ(80440)));
                    var offsetY = pcRc(element.Attribute(fraD.xraI.qESJ(80446)));
                    // The reference's x/y offset is folded into the current transform: a new
                    // translation when there is none, otherwise a matrix transform with the same
                    // parent whose local matrix is multiplied by the offset matrix.
                    if (transform == null)
                    {
                        transform = new SvgImport.Translations.TranslateTransform(new xrnm.wrnp(offsetX, offsetY), null);
                    }
                    else
                    {
                        var offsetTransform = new SvgImport.MatrixTransforms.MatrixTransform(transform.Parent);
                        offsetTransform.LocalMatrix = transform.LocalMatrix * NU7.LU5.b2c0(offsetX, offsetY);
                        transform = offsetTransform;
                    }

                    // The finally block unmarks the element even if conversion throws, so a failed
                    // expansion does not block later references to it.
                    referencesInProgress.Add(referenced);
                    try
                    {
                        AddElement(referencedShapes, referenced, style, GetTransform(element, transform));
                    }
                    finally
                    {
                        referencesInProgress.Remove(referenced);
                    }

                    // Only the first converted shape is used; the referenced element is converted
                    // with this reference's style as its inherited style.
                    shape = referencedShapes.FirstOrDefault();
                    if (shape is Quaratia.View.Core.VectorShape clipped)
                    {
                        // The clip is read from this reference's own attributes under either of
                        // two local names, in any namespace.
                        var clipReference = bcRq(element.Attributes().FirstOrDefault(attribute =>
                            attribute.Name.LocalName == fraD.xraI.qESJ(530392) ||
                            attribute.Name.LocalName == fraD.xraI.qESJ(530332)), "");
                        var clipMatch = UrlReferenceRegex.Match(clipReference);
                        if (clipMatch.Success)
                        {
                            var clipId = clipMatch.Groups[1].Value.Trim();
                            // TryGetValue writes null to the out field when the id is unknown, so
                            // an unresolved clip clears any earlier StyleSheet value.
                            clipsById.TryGetValue(clipId, out clipped.StyleSheet);
                        }
                    }

                    // Marks the shape so the transform, filter and opacity step below is skipped;
                    // the nested AddElement call has already applied the transform.
                    isReference = true;
                }
            }
            else if (name == fraD.xraI.qESJ(318828))
            {
                // XElement.Value concatenates all descendant text; a later element of this kind
                // overwrites the earlier one.
                Graphic.cn0c = GetText(element, "");
            }
            else if (name == fraD.xraI.qESJ(530594))
            {
                Graphic.nn0I = GetText(element, "");
            }
            else if (name == fraD.xraI.qESJ(530046))
            {
                // Definitions are read with the current transform and style, so clips defined
                // inside inherit them.
                ReadDefinitions(element.Elements(), transform, style);
            }
            else if (name == fraD.xraI.qESJ(198548))
            {
                XNamespace linkNamespace = fraD.xraI.qESJ(442136);
                // Only an href in the qESJ(442136) namespace is read here; images without it, or
                // whose href does not match DataUriRegex or neither media type, produce no shape.
                var hrefAttribute = element.Attribute(linkNamespace + fraD.xraI.qESJ(319446));
                if (hrefAttribute != null)
                {
                    var href = hrefAttribute.Value;
                    var match = DataUriRegex.Match(href);
                    if (match.Success)
                    {
                        // The media type is lower-cased before the substring tests; the base64
                        // flag decides how the payload is decoded.
                        var mediaType = match.Groups[fraD.xraI.qESJ(214688)].Value.ToLower();
                        var matchesFirstType = mediaType.Contains(fraD.xraI.qESJ(269516));
                        var matchesSecondType = mediaType.Contains(fraD.xraI.qESJ(269480));
                        var isBase64 = mediaType.Contains(fraD.xraI.qESJ(532130));
                        if (matchesFirstType | matchesSecondType)
                        {
                            var x = pcRc(element.Attribute(fraD.xraI.qESJ(80440)));
                            var y = pcRc(element.Attribute(fraD.xraI.qESJ(80446)));
                            var width = pcRc(element.Attribute(fraD.xraI.qESJ(80452)));
                            var height = pcRc(element.Attribute(fraD.xraI.qESJ(80466)));
                            BrbP.Jrb4 image;
                            var format = "";
                            try
                            {
                                var data = match.Groups[fraD.xraI.qESJ(265678)].Value;
                                byte[] bytes;
                                // Non-base64 payloads are taken as ASCII bytes; decode and
                                // image-load failures are both wrapped into one Exception carrying
                                // the original as inner exception.
                                if (!isBase64)
                                    bytes = Encoding.ASCII.GetBytes(data);
                                else
                                    bytes = Convert.FromBase64String(data);
                                var stream = new VfK.yfN();
                                stream.Write(bytes, 0, bytes.Length);
                                image = B7o.O78.oqyr().FFW1(stream, false, true);
                            }
                            catch (Exception ex)
                            {
                                // The message text comes from DfF.nf1.i2JE; the cause stays
                                // available as InnerException.
                                throw new Exception(DfF.nf1.i2JE(fraD.xraI.qESJ(532146)), ex);
                            }

                            // When both media-type tests match, the second assignment wins.
                            if (matchesFirstType)
                                format = fraD.xraI.qESJ(2594);
                            if (matchesSecondType)
                                format = fraD.xraI.qESJ(72222);

                            // Oversized means OFQm() above 500000, width above 2000 or height
                            // above 4000; Pq5o is called at most once per document because the
                            // answer is kept in largeImageChoice.
                            if (image.OFQm() > 500000L || image.Width > 2000L || image.Height > 4000L)
                            {
                                if (largeImageChoice == 0)
                                    largeImageChoice = B7o.O78.Pq5o(DfF.nf1.i2JE(fraD.xraI.qESJ(532200)), null) ? 1 : -1;
                            }

                            var picture = new JrVo.grV8
                            {
                                Geometry = new DrxM.prxs(tcRu(x, y), CreateSize(width, height)),
                                anb0 = image,
                                cnbC = largeImageChoice,
                                znbN = format
                            };
                            // The clip comes from the first style value when present, otherwise
                            // from the second; Rclb returns null when the text is not a reference
                            // or the clip has not been registered yet.
                            picture.inbb(style.GetValue(fraD.xraI.qESJ(315966)));
                            var clipPath = style.GetValue(fraD.xraI.qESJ(530392));
                            if (!string.IsNullOrWhiteSpace(clipPath))
                            {
                                picture.xnb8 = Rclb(clipPath);
                            }
                            else
                            {
                                var mask = style.GetValue(fraD.xraI.qESJ(530332));
                                if (!string.IsNullOrWhiteSpace(mask))
                                    picture.xnb8 = Rclb(mask);
                            }

                            shape = picture;
                        }
                    }
                }
            }
            else if (name == fraD.xraI.qESJ(442722))
            {
                var x1 = pcRc(element.Attribute(fraD.xraI.qESJ(442734)));
                var x2 = pcRc(element.Attribute(fraD.xraI.qESJ(442750)));
                var y1 = pcRc(element.Attribute(fraD.xraI.qESJ(442742)));
                var y2 = pcRc(element.Attribute(fraD.xraI.qESJ(442758)));
                shape = new prVf.wrVd(tcRu(x1, y1), tcRu(x2, y2), strokeWidth, stroke, dashArray);
            }
            else if (name == fraD.xraI.qESJ(285304))
            {
                AddLinearGradient(element, id);
            }
            else if (name == fraD.xraI.qESJ(285380))
            {
                AddRadialGradient(element, id);
            }
            else if (name == fraD.xraI.qESJ(265562))
            {
                ReadStyleSheet(element);
            }
            else if (name == fraD.xraI.qESJ(530392) || name == fraD.xraI.qESJ(530444))
            {
                AddClip(element, transform, style, id);
            }
            else if (!ignoreUnsupported && !IsIgnoredElement(name))
            {
                // The thrown message joins a prefix, the element's local name and a suffix, then
                // passes through DfF.nf1.i2JE.
                throw new NotSupportedException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532430), element.Name.LocalName, fraD.xraI.qESJ(532460))));
            }

            // Elements that produced no shape stop here, so they get no id and nothing is added.
            if (shape == null)
                return;
            // isGroup is true only for the qESJ(285278) name, so the other container names of the
            // group branch do receive Effects, filter and opacity here.
            if (!isGroup && !isReference)
            {
                shape.Effects = GetTransform(element, transform);
                if (shape is Quaratia.View.Core.VectorShape filtered)
                {
                    filtered.Filter = GetFilter(style);
                    filtered.Extent = svgElementOpacity;
                }
            }

            // An element without an id gets a fresh GUID string, so the added shape's Id is never
            // empty; for a reference this replaces the id taken from the referenced element.
            shape.Id = !id.Equals("") ? id : Guid.NewGuid().ToString();
            // Read from the same attribute as id, so StyleClass falls back to the element's raw id
            // when no class was set before.
            var label = bcRq(element.Attribute(fraD.xraI.qESJ(53298)), "");
            if (!string.IsNullOrWhiteSpace(label) && string.IsNullOrWhiteSpace(shape.StyleClass))
                shape.StyleClass = label;
            shapes.Add(shape);
        }

        /// <summary>
        /// Names listed here are skipped without error; the match is exact and case-sensitive, and
        /// the array is rebuilt on each call.
        /// </summary>
        private static bool IsIgnoredElement(string name)
        {
            var ignoredNames = new[]
            {
                fraD.xraI.qESJ(287336), fraD.xraI.qESJ(530606), fraD.xraI.qESJ(530620), fraD.xraI.qESJ(530640),
                fraD.xraI.qESJ(530666), fraD.xraI.qESJ(530694), fraD.xraI.qESJ(530712), fraD.xraI.qESJ(530740),
                fraD.xraI.qESJ(530770), fraD.xraI.qESJ(530806), fraD.xraI.qESJ(530822), fraD.xraI.qESJ(89616),
                fraD.xraI.qESJ(530852), fraD.xraI.qESJ(530870), fraD.xraI.qESJ(530888), fraD.xraI.qESJ(530918),
                fraD.xraI.qESJ(530960), fraD.xraI.qESJ(530986), fraD.xraI.qESJ(531022), fraD.xraI.qESJ(531060),
                fraD.xraI.qESJ(531098), fraD.xraI.qESJ(531130), fraD.xraI.qESJ(531158), fraD.xraI.qESJ(531176),
                fraD.xraI.qESJ(531194), fraD.xraI.qESJ(531212), fraD.xraI.qESJ(531230), fraD.xraI.qESJ(531262),
                fraD.xraI.qESJ(531280), fraD.xraI.qESJ(531298), fraD.xraI.qESJ(531324), fraD.xraI.qESJ(531352),
                fraD.xraI.qESJ(531372), fraD.xraI.qESJ(531400), fraD.xraI.qESJ(531440), fraD.xraI.qESJ(531466),
                fraD.xraI.qESJ(531482), fraD.xraI.qESJ(531510), fraD.xraI.qESJ(531522), fraD.xraI.qESJ(531544),
                fraD.xraI.qESJ(531580), fraD.xraI.qESJ(531612), fraD.xraI.qESJ(531642), fraD.xraI.qESJ(530142),
                fraD.xraI.qESJ(531672), fraD.xraI.qESJ(531686), fraD.xraI.qESJ(531706), fraD.xraI.qESJ(531720),
                fraD.xraI.qESJ(531742), fraD.xraI.qESJ(318988), fraD.xraI.qESJ(531756), fraD.xraI.qESJ(531772),
                fraD.xraI.qESJ(531784), fraD.xraI.qESJ(531812), fraD.xraI.qESJ(531834), fraD.xraI.qESJ(531852),
                fraD.xraI.qESJ(531872), fraD.xraI.qESJ(531886), fraD.xraI.qESJ(531916), fraD.xraI.qESJ(254236),
                fraD.xraI.qESJ(531938), fraD.xraI.qESJ(351074), fraD.xraI.qESJ(531964), fraD.xraI.qESJ(531988),
                fraD.xraI.qESJ(532000), fraD.xraI.qESJ(319566), fraD.xraI.qESJ(532016), fraD.xraI.qESJ(532036),
                fraD.xraI.qESJ(401750), fraD.xraI.qESJ(532048), fraD.xraI.qESJ(532060), fraD.xraI.qESJ(532074),
                fraD.xraI.qESJ(532088)
            };
            return ignoredNames.Contains(name);
        }

        /// <summary>
        /// The element's own attributes are set up first, then the matching class declarations and
        /// then the inherited style are appended as parents in that order; a class rule read after
        /// this element was converted has no effect on it.
        /// </summary>
        private SvgImport.Attributes.SvgAttributeSet CreateStyle(XElement element, SvgImport.Attributes.SvgAttributeSet inheritance)
        {
            var baseStyle = new SvgImport.Attributes.SvgAttributeSet(element);
            baseStyle.ApplyStyle();
            // ccla returns null when the element has no class attribute, in which case no class
            // layer is appended.
            var classStyle = ccla(element, classStyles);
            if (classStyle != null)
            {
                var classDefinition = new SvgImport.Attributes.SvgAttributeSet();
                classDefinition.Values = classStyle;
                baseStyle.AppendParent(classDefinition);
            }

            if (inheritance != null)
                baseStyle.AppendParent(inheritance);
            return baseStyle;
        }

        /// <summary>
        /// The fill is handed to the text object; runs start with a null style so the outer
        /// element's own style comes from the constructor argument.
        /// </summary>
        private frVa.krVZ CreateText(XElement element, MrSQ.brSm fill, SvgImport.Attributes.SvgAttributeSet style)
        {
            var text = new frVa.krVZ(style, fill);
            AddTextRuns(element, text, null);
            return text;
        }

        /// <summary>
        /// Walks the node tree in order: matching text nodes become runs with the current style,
        /// and child elements are recursed into with their own style, not inheriting the parent's,
        /// but carrying the vertical position tracked in y.
        /// </summary>
        private void AddTextRuns(XElement element, frVa.krVZ text, SvgImport.Attributes.SvgAttributeSet style)
        {
            var y = double.NaN;
            ApplyTextY(ref style, ref y);
            for (var node = element.FirstNode; node != null; node = node.NextNode)
            {
                if (node is XText textNode)
                {
                    // BnbH creates a run for the style and j2qx converts the raw text stored in
                    // it.
                    if (TextContentRegex.Match(textNode.Value).Success)
                        text.BnbH(style).BnNO = hUM.aUs.j2qx(textNode.Value);
                }
                else if (node is XElement child)
                {
                    // y is updated across siblings, so a child without its own vertical value
                    // takes the last value set by an earlier sibling or the parent.
                    var childStyle = CreateStyle(child, null);
                    ApplyTextY(ref childStyle, ref y);
                    AddTextRuns(child, text, childStyle);
                }
            }
        }

        /// <summary>
        /// Keeps the vertical position consistent: with no style but a known y, a style holding
        /// only that y is created; when the style has its own value, Dnba receives the style, the
        /// key and y by reference; otherwise a known y is written into the style. NaN means
        /// unknown.
        /// </summary>
        private static void ApplyTextY(ref SvgImport.Attributes.SvgAttributeSet style, ref double y)
        {
            if (style == null)
            {
                if (!global::MathUtilities.MathExtensions.IsNaN(y))
                {
                    style = new SvgImport.Attributes.SvgAttributeSet
                    {
                        Values = new Dictionary<string, string>
                        {
                            [fraD.xraI.qESJ(80446)] = hUM.aUs.f2Y2(y)
                        }
                    };
                }
            }
            else if (style.Values.ContainsKey(fraD.xraI.qESJ(80446)))
            {
                frVa.krVZ.Dnba(style, fraD.xraI.qESJ(80446), ref y);
            }
            else if (!global::MathUtilities.MathExtensions.IsNaN(y))
            {
                style.SetValue(fraD.xraI.qESJ(80446), hUM.aUs.f2Y2(y));
            }
        }

        /// <summary>
        /// Follows href links from the element through gradients only, stopping at a missing id, an
        /// element already in the chain (which prevents loops) or a non-gradient element; the
        /// element itself always comes first.
        /// </summary>
        private List<XElement> GetGradientChain(XElement element)
        {
            var chain = new List<XElement> { element };
            var reference = GetHref(element);
            while (reference != null && elementsById.TryGetValue(reference, out var referenced) && !chain.Contains(referenced) &&
                   (referenced.Name.LocalName.Equals(fraD.xraI.qESJ(285304)) || referenced.Name.LocalName.Equals(fraD.xraI.qESJ(285380))))
            {
                chain.Add(referenced);
                reference = GetHref(referenced);
            }

            return chain;
        }

        /// <summary>
        /// Parses the element's transform text and attaches a clone of the parent beneath it; with
        /// no transform text the parent instance itself is returned, and with no parent the
        /// element's own transform is returned.
        /// </summary>
        private static SvgImport.Transforms.Transform GetTransform(XElement element, SvgImport.Transforms.Transform parent)
        {
            var transform = GclN(bcRq(element.Attribute(fraD.xraI.qESJ(317784)), ""));
            if (transform == null)
                return parent;
            if (parent == null)
                return transform;
            // The clone is attached rather than the parent itself, so siblings sharing one parent
            // each get their own copy of it in their chain.
            transform.AppendParent(parent.Clone());
            return transform;
        }

        /// <summary>
        /// Takes the first attribute with the qESJ(319446) local name in any namespace; a blank
        /// value gives "".
        /// </summary>
        private string GetHref(XElement element)
        {
            var href = bcRq(element.Attributes().FirstOrDefault(attribute => attribute.Name.LocalName == fraD.xraI.qESJ(319446)), "");
            if (string.IsNullOrWhiteSpace(href))
                return "";
            // Every occurrence of qESJ(34416) is removed after trimming, so the result can be
            // looked up directly in elementsById.
            return href.Trim().Replace(fraD.xraI.qESJ(34416), "");
        }

        /// <summary>
        /// Merges the declarations of every listed class that has a rule; a later class overrides
        /// earlier ones for the same key. Returns null without a class attribute and an empty
        /// dictionary when none of the classes is defined.
        /// </summary>
        internal static Dictionary<string, string> ccla(object element, Dictionary<string, string> cssDefinition)
        {
            var classNames = bcRq(((XElement)element).Attribute(fraD.xraI.qESJ(222670)), "");
            if (string.IsNullOrWhiteSpace(classNames))
                return null;

            var result = new Dictionary<string, string>();
            // Class names are split on single spaces only, so tab-separated names stay joined into
            // one name.
            var definedClasses = classNames.Split(' ').Where(id => !string.IsNullOrEmpty(id) && cssDefinition.ContainsKey(id));
            foreach (var id in definedClasses)
            {
                var items = pclH(cssDefinition[id]);
                foreach (var key in items.Keys)
                    result[key] = items[key];
            }

            return result;
        }

        /// <summary>
        /// Splits declaration text on ';' and keeps the regex groups as key and value; for
        /// duplicate keys the last one wins, and text with no matching declaration gives an empty
        /// dictionary.
        /// </summary>
        internal static Dictionary<string, string> pclH(object styles)
        {
            var result = new Dictionary<string, string>();
            var declarations = ((string)styles).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var declaration in declarations)
            {
                var match = StyleDeclarationRegex.Match(declaration);
                if (match.Success)
                    result[match.Groups[1].Value] = match.Groups[2].Value;
            }

            return result;
        }

        /// <summary>
        /// Returns the stroke brush or null and reports the width through strokeWidth. Example: a
        /// colour with no width value gives width 1 and opacity 1; no stroke value but a width of 3
        /// returns null with strokeWidth 3.
        /// </summary>
        private MrSQ.brSm CreateStroke(SvgImport.Attributes.SvgAttributeSet style, out double strokeWidth)
        {
            MrSQ.brSm pen = null;
            var width = double.NaN;
            var opacity = double.NaN;
            var strokeValue = style.ResolveValue(fraD.xraI.qESJ(532500));
            var noStroke = false;
            if (!string.IsNullOrEmpty(strokeValue))
            {
                var value = strokeValue.Trim();
                // The keyword comparison ignores case; noStroke also suppresses any width and
                // opacity values.
                if (value.Equals(fraD.xraI.qESJ(271030), StringComparison.OrdinalIgnoreCase))
                {
                    noStroke = true;
                }
                else if (erS4.grSE.mciG(value, out XrKJ.WrKo color))
                {
                    // A plain colour sets width and opacity defaults of 1, which explicit values
                    // below then replace.
                    pen = new ArSa.PrSZ(color);
                    opacity = 1d;
                    width = 1d;
                }
                else
                {
                    // An unresolved reference is treated like no stroke; a value that is not a
                    // reference at all throws inside ResolvePaintReference.
                    ResolvePaintReference(value, ref pen);
                    if (pen == null)
                        noStroke = true;
                }
            }

            // The width is read with GetValue but the paint with ResolveValue, so the two may take
            // their values by different rules of the attribute set.
            var widthValue = style.GetValue(fraD.xraI.qESJ(442314));
            if (!noStroke)
            {
                if (!string.IsNullOrWhiteSpace(widthValue))
                {
                    width = wcRI(widthValue, Unit.px, 1d);
                    opacity = 1d;
                }

                var opacityValue = style.GetValue(fraD.xraI.qESJ(532516));
                if (!string.IsNullOrWhiteSpace(opacityValue))
                    opacity = UcRE(opacityValue, true);
            }

            // A width that stayed NaN reports as 0.
            var widthMissing = global::MathUtilities.MathExtensions.IsNaN(width);
            strokeWidth = widthMissing ? 0d : width;
            // Without a brush and without a width there is no stroke; with a width but no brush,
            // null is still returned while strokeWidth carries the width.
            if (pen == null && widthMissing)
                return null;

            // Opacity is applied only when it is set and differs from 1 by more than 1e-05.
            if (pen != null && !global::MathUtilities.MathExtensions.IsNaN(opacity) && !global::MathUtilities.MathExtensions.IsOne(opacity, 1e-05))
                pen.vFWQ(opacity);

            // A solid pen is returned as a new PrSZ built from its dcim value; any other brush is
            // returned as it is.
            if (pen is ArSa.PrSZ solid)
                return new ArSa.PrSZ(solid.dcim);
            return pen;
        }

        /// <summary>
        /// A given opacity value replaces whatever ParsePaint set, including the 0 it sets for its
        /// transparent keyword; a missing brush becomes black unless the opacity is zero, in which
        /// case null is returned.
        /// </summary>
        private MrSQ.brSm CreateFill(SvgImport.Attributes.SvgAttributeSet style)
        {
            MrSQ.brSm fill = null;
            var opacity = 1d;
            ParsePaint(style.ResolveValue(fraD.xraI.qESJ(270808)), ref fill, ref opacity);
            var opacityValue = style.GetValue(fraD.xraI.qESJ(403960));
            if (!string.IsNullOrWhiteSpace(opacityValue))
                opacity = UcRE(opacityValue, true);

            if (fill == null)
            {
                if (global::MathUtilities.MathExtensions.IsZero(opacity, 1e-05))
                    return null;
                fill = new ArSa.PrSZ(XrKJ.WrKo.Black);
            }

            // The opacity is applied to every fill returned, including brushes taken from
            // brushesById.
            fill.vFWQ(opacity);
            return fill;
        }

        /// <summary>
        /// Leaves brush unchanged only when a reference cannot be resolved; opacity is changed only
        /// by the transparent keyword, which sets it to 0.
        /// </summary>
        private void ParsePaint(string value, ref MrSQ.brSm brush, ref double opacity)
        {
            // Empty text and one keyword, compared untrimmed and case-insensitively, yield black
            // without touching opacity.
            if (string.IsNullOrEmpty(value) || value.Equals(fraD.xraI.qESJ(316326), StringComparison.OrdinalIgnoreCase))
            {
                brush = new ArSa.PrSZ(XrKJ.WrKo.Black);
                return;
            }

            var paint = value.Trim();
            // The remaining keyword tests use the trimmed text, case-insensitively.
            if (paint.Equals(fraD.xraI.qESJ(271030), StringComparison.OrdinalIgnoreCase))
            {
                brush = new ArSa.PrSZ(XrKJ.WrKo.znLg());
                opacity = 0d;
            }
            else if (paint.Equals(fraD.xraI.qESJ(532548), StringComparison.OrdinalIgnoreCase))
            {
                brush = new ArSa.PrSZ(XrKJ.WrKo.Black);
            }
            else if (erS4.grSE.mciG(paint, out XrKJ.WrKo color))
            {
                brush = new ArSa.PrSZ(color);
            }
            else
            {
                ResolvePaintReference(paint, ref brush);
            }
        }

        /// <summary>
        /// Resolves a reference paint: non-reference text throws, an unknown id yields null, a
        /// gradient yields its registered brush, one further element name leaves the brush
        /// unchanged, and any other element kind throws.
        /// </summary>
        private void ResolvePaintReference(string value, ref MrSQ.brSm brush)
        {
            var match = UrlReferenceRegex.Match(value);
            if (!match.Success)
                throw new NotSupportedException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532576), value)));

            var id = match.Groups[1].Value.Trim();
            // elementsById is complete after Load's first pass, so this finds elements anywhere in
            // the document.
            if (!elementsById.TryGetValue(id, out var referenced))
            {
                brush = null;
                return;
            }

            var name = referenced.Name.LocalName;
            if (name == fraD.xraI.qESJ(285304) || name == fraD.xraI.qESJ(285380))
            {
                // brushesById fills as gradient elements are visited, so a gradient placed later
                // in the document than its user leaves the brush unchanged; this lookup uses the
                // untrimmed group text.
                var key = match.Groups[1].Value;
                if (brushesById.ContainsKey(key))
                    brush = brushesById[key];
            }
            else if (name != fraD.xraI.qESJ(254236))
            {
                // The message names the referenced element's XML name.
                throw new NotSupportedException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532618), referenced.Name?.ToString())));
            }
        }

        /// <summary>
        /// A missing value gives Unspecified, one keyword gives NonZero, and any other text,
        /// including unknown words, gives EvenOdd.
        /// </summary>
        private Quaratia.Platform.Drawing.FillRuleSvg GetFillRule(SvgImport.Attributes.SvgAttributeSet style)
        {
            var value = style.GetValue(fraD.xraI.qESJ(442292));
            if (string.IsNullOrEmpty(value))
                return Quaratia.Platform.Drawing.FillRuleSvg.Unspecified;
            if (value.Trim().Equals(fraD.xraI.qESJ(442274), StringComparison.OrdinalIgnoreCase))
                return Quaratia.Platform.Drawing.FillRuleSvg.NonZero;
            return Quaratia.Platform.Drawing.FillRuleSvg.EvenOdd;
        }

        /// <summary>
        /// Returns null when there is no filter value, when the id is unknown, when the referenced
        /// element is not a filter, or when the filter was not registered through ReadDefinitions;
        /// a value that is not a reference throws.
        /// </summary>
        private NrSo.FilterDefinition GetFilter(SvgImport.Attributes.SvgAttributeSet style)
        {
            var value = style.GetValue(fraD.xraI.qESJ(287336));
            if (string.IsNullOrEmpty(value))
                return null;
            var reference = value.Trim();
            var match = UrlReferenceRegex.Match(reference);
            if (!match.Success)
                throw new NotSupportedException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532670), reference)));
            var id = match.Groups[1].Value.Trim();
            if (!elementsById.TryGetValue(id, out var element))
                return null;
            if (!element.Name.LocalName.Equals(fraD.xraI.qESJ(287336)))
                return null;
            // Looked up with the untrimmed group text, whereas elementsById above was searched
            // with the trimmed id.
            var key = match.Groups[1].Value;
            if (filtersById.ContainsKey(key))
                return filtersById[key];
            return null;
        }

        /// <summary>
        /// Unlike GetFilter, text that is not a reference yields null instead of throwing; clips
        /// registered after this call are not found.
        /// </summary>
        internal erSt.FrSD Rclb(string reference)
        {
            var match = UrlReferenceRegex.Match(reference);
            if (!match.Success)
                return null;
            var key = match.Groups[1].Value.Trim();
            return clipsById.TryGetValue(key, out var clip) ? clip : null;
        }

        /// <summary>
        /// Parses a list of transform functions left to right; each new transform takes the
        /// previous one as parent, so the last function is the head of the returned chain. Blank
        /// text returns null, and an unknown function or a wrong argument count throws
        /// ArgumentException.
        /// </summary>
        internal static SvgImport.Transforms.Transform GclN(object text)
        {
            if (string.IsNullOrWhiteSpace((string)text))
                return null;

            // Splitting on ')' gives one piece per function, e.g. "f(10,20) g(2)" gives "f(10,20"
            // and " g(2".
            var parts = ((string)text).Trim().Split(new[] { ')' }, StringSplitOptions.RemoveEmptyEntries);
            SvgImport.Transforms.Transform transform = null;
            for (var index = 0; index < parts.Length; index++)
            {
                var part = parts[index];
                // The first entry is the function name and the rest are its numbers, e.g. "f(10,
                // 20" becomes ["f","10","20"].
                var arguments = part.Split(new[] { '(', ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                var function = arguments[0];
                SvgImport.Transforms.Transform next;
                if (function == fraD.xraI.qESJ(532716))
                {
                    // The matrix form needs exactly six numbers; more or fewer throw.
                    if (arguments.Length != 7)
                        throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532796), part)));
                    next = new SvgImport.MatrixTransforms.MatrixTransform(new[]
                    {
                        UcRE(arguments[1], true), UcRE(arguments[2], true), UcRE(arguments[3], true),
                        UcRE(arguments[4], true), UcRE(arguments[5], true), UcRE(arguments[6], true)
                    }, transform);
                }
                else if (function == fraD.xraI.qESJ(532732))
                {
                    // With a single number the second component is 0.
                    if (arguments.Length >= 3)
                        next = new SvgImport.Translations.TranslateTransform(new xrnm.wrnp(UcRE(arguments[1], true), UcRE(arguments[2], true)), transform);
                    else if (arguments.Length >= 2)
                        next = new SvgImport.Translations.TranslateTransform(new xrnm.wrnp(UcRE(arguments[1], true), 0d), transform);
                    else
                        throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532884), part)));
                }
                else if (function == fraD.xraI.qESJ(532754))
                {
                    if (arguments.Length >= 3)
                    {
                        next = new SvgImport.Scaling.ScaleTransform(new xrnm.wrnp(UcRE(arguments[1], true), UcRE(arguments[2], true)), transform);
                    }
                    else if (arguments.Length >= 2)
                    {
                        var scale = UcRE(arguments[1], true);
                        next = new SvgImport.Scaling.ScaleTransform(new xrnm.wrnp(scale, scale), transform);
                    }
                    else
                    {
                        throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(532956), part)));
                    }
                }
                else if (function == fraD.xraI.qESJ(378550))
                {
                    // With a centre the rotation is wrapped between two opposite translations, the
                    // standard way of rotating about a point; with fewer than four entries it
                    // rotates about the origin.
                    if (arguments.Length < 2)
                        throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533020), part)));
                    var angle = UcRE(arguments[1], true);
                    if (arguments.Length < 4)
                    {
                        next = new SvgImport.Rotations.RotateTransform(angle, transform);
                    }
                    else
                    {
                        var centerX = UcRE(arguments[2], true);
                        var centerY = UcRE(arguments[3], true);
                        var toCenter = new SvgImport.Translations.TranslateTransform(new xrnm.wrnp(centerX, centerY), transform);
                        var rotation = new SvgImport.Rotations.RotateTransform(angle, toCenter);
                        next = new SvgImport.Translations.TranslateTransform(new xrnm.wrnp(-centerX, -centerY), rotation);
                    }
                }
                else if (function == fraD.xraI.qESJ(532768))
                {
                    if (arguments.Length < 2)
                        throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533086), part)));
                    next = new SvgImport.Skewing.SkewTransform(UcRE(arguments[1], true), false, null);
                }
                else if (function == fraD.xraI.qESJ(532782))
                {
                    if (arguments.Length < 2)
                        throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533150), part)));
                    next = new SvgImport.Skewing.SkewTransform(UcRE(arguments[1], true), true, null);
                }
                else
                {
                    throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533214), arguments[0])));
                }

                // The transform just built becomes the parent of the next function's transform.
                transform = next;
            }

            return transform;
        }

        /// <summary>
        /// Splits number lists such as path data into tokens: separators end a token, a second '.'
        /// starts a new number, digits and letters split apart, '-' starts a new number except
        /// right after an exponent letter, and unlisted characters are dropped. Example:
        /// "1.5.5-2e-3" gives "1.5", ".5" and "-2e-3".
        /// </summary>
        internal static string[] jcl0(object text)
        {
            var token = new StringBuilder();
            var chars = ((string)text).ToCharArray();
            var tokens = new List<string>();
            var previous = PrevToken.White;
            var hasDecimalPoint = false;
            for (var index = 0; index < chars.Length; index++)
            {
                var character = chars[index];
                // Separator characters are never part of a token; they only flush the one being
                // built.
                if (TokenSeparators.Contains(character))
                {
                    FlushToken(tokens, ref token, out hasDecimalPoint);
                    previous = PrevToken.White;
                }
                else if (character == '.')
                {
                    // A second decimal point starts a new number, so "1.5.5" becomes "1.5" and
                    // ".5".
                    if (hasDecimalPoint || previous == PrevToken.Letter)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Digit;
                    hasDecimalPoint = true;
                }
                else if (char.IsDigit(character) || (character == '%' && previous == PrevToken.Digit))
                {
                    // '%' is accepted only right after a digit, so it stays attached to the number
                    // it follows.
                    if (previous == PrevToken.Letter)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Digit;
                }
                else if (char.ToLower(character) == 'e' && previous == PrevToken.Digit)
                {
                    // 'e' directly after a digit is taken as an exponent marker and stays in the
                    // number, which lets a following '-' join it as well.
                    token.Append(character);
                    previous = PrevToken.E;
                }
                else if (char.IsLetter(character))
                {
                    // Consecutive letters stay together in one token, e.g. two command letters in
                    // a row; ParsePathData splits them again.
                    if (previous == PrevToken.Digit)
                        FlushToken(tokens, ref token, out hasDecimalPoint);
                    token.Append(character);
                    previous = PrevToken.Letter;
                }
                else if (character == '-')
                {
                    // Outside an exponent a minus sign begins a new number, so "10-5" becomes "10"
                    // and "-5".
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

        /// <summary>
        /// Adds the token only when it is not blank, then starts a fresh builder and clears the
        /// decimal-point flag for the next number.
        /// </summary>
        private static void FlushToken(ICollection<string> tokens, ref StringBuilder token, out bool hasDecimalPoint)
        {
            hasDecimalPoint = false;
            var value = token.ToString();
            if (!string.IsNullOrWhiteSpace(value))
                tokens.Add(value);
            token = new StringBuilder();
        }

        /// <summary>
        /// Feeds path data into the path object command by command, keeping the current point in
        /// x,y and the start of the current subpath for the closing command. An upper-case command
        /// reads absolute coordinates and a lower-case one relative coordinates; too few remaining
        /// tokens throw ArgumentException.
        /// </summary>
        private void ParsePathData(prVB.NrV0 path, string data)
        {
            var tokens = jcl0(data);
            // Number of tokens each command consumes, keyed by the upper-case command; it is used
            // both to check the remaining tokens and to decide whether numbers continue the
            // previous command.
            var argumentCounts = new Dictionary<string, int>
            {
                [fraD.xraI.qESJ(533278)] = 2,
                [fraD.xraI.qESJ(158750)] = 2,
                [fraD.xraI.qESJ(57196)] = 1,
                [fraD.xraI.qESJ(533284)] = 1,
                [fraD.xraI.qESJ(533290)] = 6,
                [fraD.xraI.qESJ(533296)] = 4,
                [fraD.xraI.qESJ(533302)] = 4,
                [fraD.xraI.qESJ(158738)] = 2,
                [fraD.xraI.qESJ(281348)] = 7,
                [fraD.xraI.qESJ(533308)] = 0
            };
            var index = 0;
            var count = tokens.Length;
            var x = 0d;
            var y = 0d;
            string previousCommand = null;
            // Updated only by the qESJ(533278) command and restored into x,y by the zero-argument
            // command.
            var subpathStart = irxv.srxh.BcjK;
            while (index < count)
            {
                var token = tokens[index];
                string command;
                if (!hUM.aUs.v2Ye(token, out double _))
                {
                    // A multi-letter token holds several commands: the first letter is taken and
                    // the rest is written back at the same index without advancing, so the next
                    // pass reads it.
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
                    // A number where a command is expected repeats the previous command.
                    var previousKey = previousCommand.ToUpper();
                    // After the qESJ(533278) command, further pairs are not read as that command
                    // again; they fall through to the two branches below.
                    if (previousKey != fraD.xraI.qESJ(533278) && index + argumentCounts[previousKey] <= count)
                        command = previousCommand;
                    else if (index + 2 > count)
                        command = fraD.xraI.qESJ(533314);
                    else
                        command = previousCommand.Equals(previousKey) ? fraD.xraI.qESJ(158750) : fraD.xraI.qESJ(271850);
                }

                // The upper-case form chooses the branch, while comparing the original command
                // with that form tells absolute from relative.
                var key = command.ToUpper();
                if (key == fraD.xraI.qESJ(533278))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        // After the point is read the subpath start is recorded and passed to
                        // Knb1.
                        ReadPoint(command == fraD.xraI.qESJ(533278), tokens, ref x, ref y, ref index);
                        subpathStart = new irxv.srxh(x, y);
                        path.Knb1(subpathStart);
                    }
                }
                else if (key == fraD.xraI.qESJ(158750))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        ReadPoint(command == fraD.xraI.qESJ(158750), tokens, ref x, ref y, ref index);
                        path.ynbl(new irxv.srxh(x, y));
                    }
                }
                else if (key == fraD.xraI.qESJ(57196))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        // Only the x coordinate changes; y is kept from the current point.
                        if (command == fraD.xraI.qESJ(57196))
                            x = wcRI(tokens[index], Unit.px, 1d);
                        else
                            x = x + wcRI(tokens[index], Unit.px, 1d);
                        path.ynbl(new irxv.srxh(x, y));
                        index++;
                    }
                }
                else if (key == fraD.xraI.qESJ(533284))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        if (command == fraD.xraI.qESJ(533284))
                            y = wcRI(tokens[index], Unit.px, 1d);
                        else
                            y = y + wcRI(tokens[index], Unit.px, 1d);
                        path.ynbl(new irxv.srxh(x, y));
                        index++;
                    }
                }
                else if (key == fraD.xraI.qESJ(533290))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        irxv.srxh firstControl;
                        irxv.srxh secondControl;
                        // Relative control points are offset from the point before the segment,
                        // e.g. current (10,10) with arguments 1 2 3 4 5 6 gives controls (11,12)
                        // and (13,14) and end point (15,16).
                        if (command == fraD.xraI.qESJ(533290))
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

                        path.Mnb3(firstControl, secondControl, new irxv.srxh(x, y));
                    }
                }
                else if (key == fraD.xraI.qESJ(533296))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        // One control point plus the end point; both branches of ReadControlPoint
                        // consume four tokens.
                        var control = ReadControlPoint(command == fraD.xraI.qESJ(533296), tokens, ref index, ref x, ref y);
                        path.enbS(control, new irxv.srxh(x, y));
                    }
                }
                else if (key == fraD.xraI.qESJ(533302))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        var control = ReadControlPoint(command == fraD.xraI.qESJ(533302), tokens, ref index, ref x, ref y);
                        path.xnby(control, new irxv.srxh(x, y));
                    }
                }
                else if (key == fraD.xraI.qESJ(158738))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        ReadPoint(command == fraD.xraI.qESJ(158738), tokens, ref x, ref y, ref index);
                        path.LnbJ(new irxv.srxh(x, y));
                    }
                }
                else if (key == fraD.xraI.qESJ(281348))
                {
                    if (index + argumentCounts[key] > count)
                    {
                        ThrowInvalidArguments(command, data);
                    }
                    else
                    {
                        // Arc arguments are both radii, the rotation, two flags and the end point;
                        // the flags are true whenever nonzero beyond 1e-05, e.g. "0 1" gives
                        // largeArc false and sweep true.
                        var radii = new xrnm.wrnp(wcRI(tokens[index], Unit.px, 1d), wcRI(tokens[index + 1], Unit.px, 1d));
                        var rotation = wcRI(tokens[index + 2], Unit.px, 1d);
                        var largeArc = !global::MathUtilities.MathExtensions.IsZero(wcRI(tokens[index + 3], Unit.px, 1d), 1e-05);
                        var sweep = !global::MathUtilities.MathExtensions.IsZero(wcRI(tokens[index + 4], Unit.px, 1d), 1e-05);
                        index += 5;
                        ReadPoint(command == fraD.xraI.qESJ(281348), tokens, ref x, ref y, ref index);
                        path.Rnbi(radii, largeArc, sweep, new irxv.srxh(x, y), rotation);
                    }
                }
                else if (key == fraD.xraI.qESJ(533308))
                {
                    // Closing consumes no tokens and moves the current point back to the subpath
                    // start, so relative commands after it start from there.
                    path.Close();
                    x = subpathStart.X;
                    y = subpathStart.Y;
                }
                else
                {
                    throw new NotSupportedException(string.Concat(fraD.xraI.qESJ(533320), command, fraD.xraI.qESJ(532460)));
                }

                previousCommand = command;
            }
        }

        /// <summary>
        /// Always throws; the message names the command and the whole path data.
        /// </summary>
        private void ThrowInvalidArguments(string command, string data)
        {
            throw new ArgumentException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533356), command, fraD.xraI.qESJ(35694), data)));
        }

        /// <summary>
        /// The control point must be computed from the current point before AddOffset moves it,
        /// otherwise a relative control would be offset from the new end point.
        /// </summary>
        private static irxv.srxh ReadControlPoint(bool absolute, string[] tokens, ref int index, ref double x, ref double y)
        {
            irxv.srxh control;
            if (absolute)
            {
                control = ReadAbsolutePoint(tokens, ref index);
                ReadCoordinates(tokens, out x, out y, ref index);
            }
            else
            {
                // Both the control point and the end point are relative to the point before this
                // segment.
                control = ReadRelativePoint(tokens, x, y, ref index);
                AddOffset(tokens, ref x, ref y, ref index);
            }

            return control;
        }

        /// <summary>
        /// Absolute replaces x,y with the next pair; relative adds the pair to them; either way two
        /// tokens are consumed.
        /// </summary>
        private static void ReadPoint(bool absolute, string[] tokens, ref double x, ref double y, ref int index)
        {
            if (absolute)
                ReadCoordinates(tokens, out x, out y, ref index);
            else
                AddOffset(tokens, ref x, ref y, ref index);
        }

        /// <summary>
        /// Consumes two tokens and leaves x,y untouched.
        /// </summary>
        private static irxv.srxh ReadAbsolutePoint(string[] tokens, ref int index)
        {
            var point = new irxv.srxh(wcRI(tokens[index], Unit.px, 1d), wcRI(tokens[index + 1], Unit.px, 1d));
            index += 2;
            return point;
        }

        /// <summary>
        /// Consumes two tokens and offsets them by the given x,y without changing the caller's
        /// current point.
        /// </summary>
        private static irxv.srxh ReadRelativePoint(string[] tokens, double x, double y, ref int index)
        {
            var point = new irxv.srxh(x + wcRI(tokens[index], Unit.px, 1d), y + wcRI(tokens[index + 1], Unit.px, 1d));
            index += 2;
            return point;
        }

        /// <summary>
        /// Consumes two tokens and moves the current point by them.
        /// </summary>
        private static void AddOffset(string[] tokens, ref double x, ref double y, ref int index)
        {
            var dx = wcRI(tokens[index], Unit.px, 1d);
            var dy = wcRI(tokens[index + 1], Unit.px, 1d);
            index += 2;
            x = x + dx;
            y = y + dy;
        }

        /// <summary>
        /// Consumes two tokens and replaces the current point with them.
        /// </summary>
        private static void ReadCoordinates(string[] tokens, out double x, out double y, ref int index)
        {
            var newX = wcRI(tokens[index], Unit.px, 1d);
            var newY = wcRI(tokens[index + 1], Unit.px, 1d);
            index += 2;
            x = newX;
            y = newY;
        }

        /// <summary>
        /// Builds an outline from a flat coordinate list: the first pair starts it and each later
        /// pair adds a segment. Example: "0,0 10,0 10,10" gives six tokens, a start at (0,0),
        /// segments to (10,0) and (10,10), and, when closed, one more back to (0,0).
        /// </summary>
        private void ParsePoints(prVB.NrV0 polygon, string data, bool closed)
        {
            var coordinates = jcl0(data);
            var index = 2;
            var count = coordinates.Length;
            // An odd or zero token count throws, so a list with a dangling coordinate is rejected
            // instead of being truncated.
            if (count % 2 == 1 || count == 0)
                throw new NotSupportedException(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533430), data)));

            var startX = wcRI(coordinates[0], Unit.px, 1d);
            var startY = wcRI(coordinates[1], Unit.px, 1d);
            polygon.Knb1(new irxv.srxh(startX, startY));

            for (; index < count; index += 2)
                polygon.ynbl(new irxv.srxh(wcRI(coordinates[index], Unit.px, 1d), wcRI(coordinates[index + 1], Unit.px, 1d)));

            // Closing repeats the starting point as an explicit last segment.
            if (closed)
                polygon.ynbl(new irxv.srxh(startX, startY));
        }

        /// <summary>
        /// XElement.Value joins all descendant text; a null element gives the fallback.
        /// </summary>
        private static string GetText(XElement element, string fallback = "")
        {
            return element?.Value ?? fallback;
        }

        /// <summary>
        /// Returns the attribute's value, or def when the attribute is null; any non-null argument
        /// must be an XAttribute or the cast throws.
        /// </summary>
        internal static string bcRq(object attribute, string def = "")
        {
            return (attribute == null ? null : ((XAttribute)attribute).Value) ?? def;
        }

        /// <summary>
        /// The name is converted to an XName; a missing attribute, like an unparsable colour, gives
        /// black.
        /// </summary>
        internal static XrKJ.WrKo xcRY(object element, object name)
        {
            var attribute = ((XElement)element).Attribute((string)name);
            if (attribute != null)
                return ScRn(attribute.Value);
            return XrKJ.WrKo.Black;
        }

        /// <summary>
        /// Falls back to black whenever mciG cannot parse the text.
        /// </summary>
        internal static XrKJ.WrKo ScRn(object name)
        {
            return erS4.grSE.mciG(name, out XrKJ.WrKo color) ? color : XrKJ.WrKo.Black;
        }

        /// <summary>
        /// A missing attribute counts as 0, so absent coordinates and sizes default to zero.
        /// </summary>
        internal static double pcRc(object attribute)
        {
            if (attribute == null)
                return 0d;
            return wcRI(((XAttribute)attribute).Value, Unit.px, 1d);
        }

        /// <summary>
        /// Converts length text to a number in the target unit, 0 for blank text. Two-character
        /// unit suffixes are stripped and turn into a factor; otherwise a trailing qESJ(19288)
        /// gives 0.01; text that v2Ye cannot parse throws.
        /// </summary>
        internal static double wcRI(object text, Unit unit = Unit.px, double emSize = 1d)
        {
            if (string.IsNullOrWhiteSpace((string)text))
                return 0d;

            var value = ((string)text).Trim();
            var factor = 1d;
            var length = value.Length;
            // Text of a single character has no two-character suffix, so it goes straight to the
            // one-character and number checks.
            var suffix = length > 1 ? value.Substring(length - 2, 2) : "";
            if (suffix == fraD.xraI.qESJ(533536))
            {
                value = value.Substring(0, length - 2);
                factor = emSize;
            }
            else if (suffix == fraD.xraI.qESJ(533544))
            {
                value = value.Substring(0, length - 2);
                factor = emSize * 0.6;
            }
            else if (suffix == fraD.xraI.qESJ(158568) || suffix == fraD.xraI.qESJ(533520) ||
                     suffix == fraD.xraI.qESJ(100310) || suffix == fraD.xraI.qESJ(533528) ||
                     suffix == fraD.xraI.qESJ(158576) || suffix == fraD.xraI.qESJ(367668))
            {
                // The suffix's own pixel factor, e.g. a factor f turns a value of 3 into 3·f
                // pixels.
                factor = PixelsPerUnit[UnitsBySuffix[suffix]];
                value = value.Substring(0, length - 2);
            }
            else if (value.EndsWith(fraD.xraI.qESJ(19288)))
            {
                // Reached only when no two-character suffix matched; the last character is removed
                // and the number is scaled by 0.01.
                value = value.Substring(0, length - 1);
                factor = 0.01;
            }

            if (!hUM.aUs.v2Ye(value, out double number))
                throw new Exception(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533552), (string)text)));

            // For a target unit other than px the pixel value is divided by that unit's factor; a
            // unit absent from PixelsPerUnit leaves the pixel value as is.
            if (unit != Unit.px && PixelsPerUnit.ContainsKey(unit))
                factor = factor / PixelsPerUnit[unit];
            return factor * number;
        }

        /// <summary>
        /// Plain number parse that only understands the 0.01 suffix, not units; blank text gives 0,
        /// and the second parameter is not read.
        /// </summary>
        internal static double UcRE(object text, bool unused = true)
        {
            if (string.IsNullOrWhiteSpace((string)text))
                return 0d;

            var value = ((string)text).Trim();
            var factor = 1d;
            if (value.EndsWith(fraD.xraI.qESJ(19288)))
            {
                value = value.Substring(0, value.Length - 1);
                factor = 0.01;
            }

            if (!hUM.aUs.v2Ye(value, out double number))
                throw new Exception(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533552), (string)text)));

            return factor * number;
        }

        /// <summary>
        /// Each token from jcl0 is converted to pixels; blank text gives an empty array.
        /// </summary>
        internal static double[] RcRe(object text)
        {
            return jcl0(text).Select(entry => wcRI(entry, Unit.px, 1d)).ToArray();
        }

        /// <summary>
        /// NaN, anything within 1e-05 of zero, and negatives all count as unusable sizes.
        /// </summary>
        private static bool IsInvalidSize(double value)
        {
            return global::MathUtilities.MathExtensions.IsNaN(value) || global::MathUtilities.MathExtensions.IsZero(value, 1e-05) || value < 0d;
        }

        /// <summary>
        /// NaN coordinates become 0 so a point is always finite in the NaN sense.
        /// </summary>
        public static irxv.srxh tcRu(double x, double y)
        {
            if (global::MathUtilities.MathExtensions.IsNaN(x))
                x = 0d;
            if (global::MathUtilities.MathExtensions.IsNaN(y))
                y = 0d;
            return new irxv.srxh(x, y);
        }

        /// <summary>
        /// An unusable width or height becomes 0 instead of being passed on as negative or NaN.
        /// </summary>
        private xrnm.wrnp CreateSize(double width, double height)
        {
            if (IsInvalidSize(width))
                width = 0d;
            if (IsInvalidSize(height))
                height = 0d;
            return new xrnm.wrnp(width, height);
        }

        /// <summary>
        /// Fills X, Y, Width and Height from up to four space- or comma-separated numbers; missing
        /// parts stay 0 and extra parts are ignored, e.g. "0 0 100 50" gives a 100×50 box at the
        /// origin.
        /// </summary>
        internal static DrxM.prxs wcRR(object text)
        {
            var viewBox = default(DrxM.prxs);
            var parts = ((string)text).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 0)
                viewBox.X = wcRI(parts[0], Unit.px, 1d);
            if (parts.Length > 1)
                viewBox.Y = wcRI(parts[1], Unit.px, 1d);
            if (parts.Length > 2)
                viewBox.Width = wcRI(parts[2], Unit.px, 1d);
            if (parts.Length > 3)
                viewBox.Height = wcRI(parts[3], Unit.px, 1d);
            return viewBox;
        }

        /// <summary>
        /// Adds one entry to primitives for each child node; the entry stays null for nodes that
        /// are not elements and for names no branch handles. Inputs and results are connected
        /// through ConnectEffect before the element's own attributes are read.
        /// </summary>
        private NrSo.FilterDefinition ParseFilter(XElement element)
        {
            var filter = new NrSo.FilterDefinition();
            for (var node = element.FirstNode; node != null; node = node.NextNode)
            {
                var child = node as XElement;
                WrSU.FilterPrimitive effect = null;
                if (child != null)
                {
                    var input = child.Attribute(fraD.xraI.qESJ(158568));
                    var result = child.Attribute(fraD.xraI.qESJ(533610));
                    var name = child.Name.LocalName;
                    if (name == fraD.xraI.qESJ(530888))
                    {
                        var matrixEffect = new frSq.IrSu();
                        ConnectEffect(filter, matrixEffect, input, result);
                        var valuesAttribute = child.Attribute(fraD.xraI.qESJ(533626));
                        if (valuesAttribute != null)
                        {
                            var values = jcl0(bcRq(valuesAttribute, ""));
                            // Exactly twenty values are required; they fill four rows of five in
                            // row-major order, so value 7 lands in row 1, column 2.
                            if (values.Length != 20)
                                throw new Exception(DfF.nf1.i2JE(string.Concat(fraD.xraI.qESJ(533642), valuesAttribute.ToString())));

                            var valueIndex = 0;
                            matrixEffect.ec37 = new double[4][];
                            for (var row = 0; row < 4; row++)
                            {
                                var rowValues = new double[5];
                                for (var column = 0; column < 5; column++)
                                    rowValues[column] = UcRE(values[valueIndex++], true);
                                matrixEffect.ec37[row] = rowValues;
                            }
                        }

                        effect = matrixEffect;
                    }
                    else if (name == fraD.xraI.qESJ(531324))
                    {
                        var valueEffect = new lrS3.HrSG();
                        ConnectEffect(filter, valueEffect, input, result);
                        var flagAttribute = child.Attribute(fraD.xraI.qESJ(533690));
                        if (flagAttribute != null)
                            valueEffect.cc3G = bcRq(flagAttribute, "").Equals(fraD.xraI.qESJ(533710));
                        var amountAttribute = child.Attribute(fraD.xraI.qESJ(378438));
                        if (amountAttribute != null)
                            valueEffect.Vc3O = UcRE(amountAttribute.Value, true);
                        effect = valueEffect;
                    }
                    else if (name == fraD.xraI.qESJ(531352))
                    {
                        var pointEffect = new MrSf.DrSd();
                        ConnectEffect(filter, pointEffect, input, result);
                        var dx = pcRc(child.Attribute(fraD.xraI.qESJ(403908)));
                        var dy = pcRc(child.Attribute(fraD.xraI.qESJ(533726)));
                        pointEffect.dc32 = tcRu(dx, dy);
                        effect = pointEffect;
                    }
                    else if (name == fraD.xraI.qESJ(531230))
                    {
                        var scalarEffect = new JrSi.DrSX();
                        ConnectEffect(filter, scalarEffect, input, result);
                        var amountAttribute = child.Attribute(fraD.xraI.qESJ(533734));
                        if (amountAttribute != null)
                            scalarEffect.Oc3g = UcRE(amountAttribute.Value, true);
                        effect = scalarEffect;
                    }
                    else if (name == fraD.xraI.qESJ(531280))
                    {
                        var merge = new GrSI.LrS9();
                        for (var mergeNode = child.FirstNode; mergeNode != null; mergeNode = mergeNode.NextNode)
                        {
                            var mergeChild = mergeNode as XElement;
                            if (mergeChild.Name.LocalName.Equals(fraD.xraI.qESJ(531298)))
                            {
                                var mergeInput = mergeChild.Attribute(fraD.xraI.qESJ(158568));
                                if (mergeInput != null)
                                    merge.Jc3E.Add(filter.ResolveNode(bcRq(mergeInput, ""), true));
                            }
                        }
                    }
                    else if (name == fraD.xraI.qESJ(530960))
                    {
                        var linkedEffect = new IrSR.urSY();
                        ConnectEffect(filter, linkedEffect, input, result);
                        var modeAttribute = child.Attribute(fraD.xraI.qESJ(533690));
                        if (modeAttribute != null)
                            linkedEffect.Hc3q(bcRq(modeAttribute, ""));
                        var linkAttribute = child.Attribute(fraD.xraI.qESJ(533762));
                        if (linkAttribute != null)
                        {
                            // The link is recorded in both directions: this effect points to the
                            // resolved node, and the node's Consumer points back to this effect.
                            var linked = filter.ResolveNode(bcRq(linkAttribute, ""), true);
                            linkedEffect.yc3n = linked;
                            linked.Consumer = linkedEffect;
                        }

                        effect = linkedEffect;
                    }
                }

                filter.primitives.Add(effect);
            }

            return filter;
        }

        /// <summary>
        /// Input and result nodes are resolved through the same filter, with true passed for inputs
        /// and false for results; a missing attribute leaves that side unconnected.
        /// </summary>
        private static void ConnectEffect(NrSo.FilterDefinition filter, WrSU.FilterPrimitive effect, XAttribute input, XAttribute result)
        {
            if (input != null)
                effect.SetInput(filter.ResolveNode(bcRq(input, ""), true));
            if (result != null)
                effect.SetResult(filter.ResolveNode(bcRq(result, ""), false));
        }

        /// <summary>
        /// Class of the last character handled by jcl0; it decides whether the next character
        /// continues the token or starts a new one.
        /// </summary>
        private enum PrevToken
        {
            Letter = 0,
            Digit = 1,
            White = 2,
            E = 3
        }

        /// <summary>
        /// Target units for wcRI and keys of PixelsPerUnit and UnitsBySuffix; px is the default.
        /// </summary>
        public enum Unit
        {
            none = 0,
            em = 1,
            ex = 2,
            px = 3,
            pt = 4,
            pc = 5,
            cm = 6,
            mm = 7,
            @in = 8,
            percentage = 9
        }
    }
}
