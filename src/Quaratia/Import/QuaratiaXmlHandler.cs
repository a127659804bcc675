/*
 * Reads an SVG-style XML document from a TextReader and converts it into a qAa1.nAay graphic whose
 * element list follows the document tree. The constructor parses the XML and calls Load. Load
 * indexes every element that has an id, sizes the graphic and derives a root transform, then
 * passes the root's children through AddElement, with the definitions container going first.
 * AddElement works recursively: for each element it resolves attributes, paints, transforms and
 * geometry. Definition elements fill shared dictionaries of paint servers, filters, markers and
 * CSS rules, which later elements look up by id or class. Static helpers tokenize text and parse
 * lengths, numbers, transforms, path data and view boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Quaratia.Import
{
    /// <summary>
    /// One instance handles one document. Its dictionaries and largeImageChoice build up state
    /// during the constructor and are never reset, so each import needs a new handler.
    /// </summary>
    public class QuaratiaXmlHandler
    {
        /// <summary>
        /// ParseStyleSheet uses group 1 as the selector text and group 2 as the declaration text,
        /// and skips any rule that does not match.
        /// </summary>
        public static readonly Regex
            CssRuleRegex = new Regex(@"^((?:.+)\([^)]+\))\s*((?:.+)\([^)]+\))?$", RegexOptions.Compiled);

        /// <summary>
        /// Captures the id inside url(#...). The lazy quantifier stops the capture at the first
        /// closing parenthesis, so for "url(#g1) red" group 1 is "g1". Matching ignores case, and
        /// callers trim the capture before looking it up.
        /// </summary>
        private static readonly Regex
            UrlReferenceRegex = new Regex(@"url\(#(.+?)\)",
                RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// CssDeclarationRegex splits one declaration into a name made of word characters or
        /// hyphens and a value that runs to the next semicolon: " stroke-width : 2" gives
        /// "stroke-width" and "2". DataUriRegex is matched against image hrefs, and
        /// TextContentRegex decides which text nodes AddTextContent keeps.
        /// </summary>
        private static readonly Regex
            CssDeclarationRegex = new Regex(@"([\w\-]+)\s*:\s*([^;]+)", RegexOptions.Compiled),
            CssRuleSeparatorRegex = new Regex(@"\s*,?\s*", RegexOptions.Compiled),
            DataUriRegex = new Regex(@"data\:($|.*;)data\:([^,]*),(.*)", RegexOptions.Compiled | RegexOptions.IgnoreCase),
            TextContentRegex = new Regex(@"^define_ns.*", RegexOptions.Compiled);

        /// <summary>
        /// Tokenize treats these lower-case characters as hard token breaks: each one ends the
        /// current token and is itself dropped. Every other letter stays in the token stream.
        /// </summary>
        private static readonly char[] PathSeparators = {'m', 'l', 'h', 'v', 'c', 't', 'q', 's', 'z'};

        /// <summary>
        /// Multiplier from each unit to the px base. For in, cm, mm and pt the values follow the
        /// CSS ratio of 96 px per inch: 1 cm is 96/2.54, about 37.8, and 1 pt is 4/3. ParseLength
        /// multiplies by the unit found on the text and divides by the target unit it was asked
        /// for.
        /// </summary>
        private static readonly Dictionary<Unit, double> UnitFactors = new Dictionary<Unit, double>()
        {
            {Unit.none, 1d},
            {Unit.em, 16d},
            {Unit.ex, 7.15625},
            {Unit.px, 1d},
            {Unit.pt, 4d / 3},
            {Unit.pc, 16d},
            {Unit.cm, 96d / 2.54},
            {Unit.mm, 96d / (10 * 2.54)},
            {Unit.@in, 96d},
            {Unit.percentage, 0.0166666675f}
        };

        /// <summary>
        /// Maps the suffix strings returned by FSo3.cbsi to units. Only the six-suffix branch of
        /// ParseLength reads this table, and it passes the result on to UnitFactors.
        /// </summary>
        private static readonly Dictionary<string, Unit> UnitSuffixes = new Dictionary<string, Unit>()
        {
            {FSo3.cbsi(99899), Unit.none},
            {FSo3.cbsi(67597), Unit.em},
            {FSo3.cbsi(67601), Unit.ex},
            {FSo3.cbsi(67605), Unit.px},
            {FSo3.cbsi(67609), Unit.pt},
            {FSo3.cbsi(67613), Unit.pc},
            {FSo3.cbsi(67441), Unit.cm},
            {FSo3.cbsi(67445), Unit.mm},
            {FSo3.cbsi(99875), Unit.@in},
            {FSo3.cbsi(67617), Unit.percentage}
        };

        /// <summary>
        /// Backing field for Graphic. Load sets it once, and elements are then added to it.
        /// </summary>
        private qAa1.nAay graphic;

        /// <summary>
        /// Every descendant of the root that has an id, keyed by the trimmed id; a later duplicate
        /// replaces an earlier one. The table is filled before any element is converted, so a
        /// reference may point forward in the document.
        /// </summary>
        private readonly Dictionary<string, XElement> elementsById;
        /// <summary>
        /// Maps a selector name to its declaration text, built from stylesheet elements. A repeated
        /// selector is joined with ";". Only elements converted after a stylesheet has been read
        /// can see its rules.
        /// </summary>
        private readonly Dictionary<string, string> cssRules;
        /// <summary>
        /// Gradient paint servers keyed by element id. AddLinearGradient and AddRadialGradient fill
        /// it; ResolvePaintReference reads it.
        /// </summary>
        private readonly Dictionary<string, oMML.kMMq> paintServers;
        /// <summary>
        /// Filters keyed by id. ParseFilter builds them when the definitions dispatch meets a
        /// filter element, and GetFilter returns them.
        /// </summary>
        private readonly Dictionary<string, xMMo.uMMh> filters;
        /// <summary>
        /// Marker containers keyed by id, each holding child elements that have already been
        /// converted. GetMarker and the use branch of AddElement read them.
        /// </summary>
        private readonly Dictionary<string, yMqd.kMqt> markers;
        /// <summary>
        /// The use elements whose targets are being expanded right now. If an expansion reaches the
        /// same use element again, that inner expansion is skipped, which stops endless recursion
        /// through self-referencing content.
        /// </summary>
        private readonly HashSet<XElement> referencesInProgress;

        /// <summary>
        /// Target size from the caller. When it is not IsUnset, it replaces the size derived from
        /// the root's width, height and view box.
        /// </summary>
        private readonly global::Geometry.Size2D pageSize;

        /// <summary>
        /// Cached decision for oversized embedded images. 0 means S12e has not been called yet; 1
        /// or -1 record the boolean it returned, so S12e is called at most once per handler.
        /// </summary>
        private int largeImageChoice;

        public qAa1.nAay Graphic
        {
            get => graphic;
            private set => graphic = value;
        }

        /// <summary>
        /// Builds the whole graphic eagerly, so Graphic is complete when the constructor returns.
        /// Exceptions from XML parsing or from unsupported content propagate out of the
        /// constructor.
        /// </summary>
        public QuaratiaXmlHandler(TextReader reader, global::Geometry.Size2D pageSize)
        {
            // TMy7 supplies both the reader settings and the parser context. The XmlReader is
            // disposed when the constructor returns, after Load has finished with it.
            var xmlSettings = QMyS.hMyZ.TMy7(true, out var xmlParserContext);
            using var xmlReader = XmlReader.Create(reader, xmlSettings, xmlParserContext);

            // The dictionaries must exist before Load runs, because Load and everything it calls
            // read and write them.
            elementsById = new Dictionary<string, XElement>();
            cssRules = new Dictionary<string, string>();
            paintServers = new Dictionary<string, oMML.kMMq>();
            filters = new Dictionary<string, xMMo.uMMh>();
            markers = new Dictionary<string, yMqd.kMqt>();
            referencesInProgress = new HashSet<XElement>();

            this.pageSize = pageSize;
            Load(XDocument.Load(xmlReader));
        }

        private void Load(XDocument xml)
        {
            XElement root = xml.Root;
            // Descendants excludes the root itself, so an id on the root is never indexed. An
            // element without an id attribute is simply skipped.
            foreach (XElement def in root.Descendants())
            {
                XAttribute id = def.Attribute("id");
                if (id != null)
                    elementsById[GetAttributeValue(id, "").Trim()] = def;
            }

            // rootTransform holds the view-box translation and the fit scaling computed by
            // CreateGraphic. It becomes the inherited transform of every top-level element.
            Graphic = CreateGraphic(root, pageSize, out var rootTransform);
            global::Geometry.Rect sizeRect = Graphic.dAat;
            // The root's attributes, merged with no parent. They become the inherited attributes
            // of every top-level child.
            OMAM.jMAA attr = GetAttributes(root, null);

            string styleText = attr.YMAL("style");
            // A background-color entry in the root's inline style becomes a rectangle at the
            // location and size of Graphic.dAat. It is added to HAaE before any converted child.
            if (!string.IsNullOrWhiteSpace(styleText))
            {
                var styleDefinition = ParseStyle(styleText);
                if (styleDefinition.ContainsKey("background-color"))
                {
                    string backgroundText = styleDefinition["background-color"];
                    double zoomRate = 1d;
                    oMML.kMMq fill = null;
                    // ParsePaint turns the color text into a paint. An unresolvable url reference
                    // throws NotSupportedException from ResolvePaintReference.
                    ParsePaint(backgroundText, ref fill, ref zoomRate);
                    Graphic.HAaE.Add(new qAup.XAu2(sizeRect.Location, sizeRect.Size, 0d, (oMML.kMMq)null, (double[])null, fill, 0d, 0d));
                }
            }

            // Children named definitionsName go through AddElement's definitions branch in a first
            // pass. This registers their gradients, markers, filters and stylesheets before the
            // remaining children, which refer to them, are converted. Each pass keeps document
            // order.
            string definitionsName = lLQ0.ELQe.ULf1(517926);
            AddElements(Graphic.HAaE, root.Elements().Where(e => e.Name.LocalName == definitionsName), attr, rootTransform);
            AddElements(Graphic.HAaE, root.Elements().Where(e => e.Name.LocalName != definitionsName), attr, rootTransform);
        }

        /// <summary>
        /// Computes the size and view box from the element's width, height and view-box attributes.
        /// Through c it returns the transform that maps view-box coordinates into that size.
        /// </summary>
        internal static qAa1.nAay CreateGraphic(object a, global::Geometry.Size2D b, out nMAe.lMAn c)
        {
            var element = (XElement)a;
            XAttribute widthAttribute = element.Attribute("width");
            XAttribute heightAttribute = element.Attribute("height");
            // A missing attribute reads as 0, which IsEmptyLength treats as empty. If only one
            // dimension is given, the other copies it, so width="50" alone gives 50 by 50 before
            // any view box or b applies.
            double width = GetLength(widthAttribute);
            double height = GetLength(heightAttribute);
            bool widthEmpty = IsEmptyLength(width);
            bool heightEmpty = IsEmptyLength(height);
            if (heightEmpty && !widthEmpty)
                height = width;
            if (!heightEmpty && widthEmpty)
                width = height;

            var size = new global::Geometry.Size2D(width, height);
            var viewBox = new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, size);

            // The view box can come from any of four attribute names, checked in this order. The
            // first one present wins and replaces the default view box, which has origin zero and
            // the computed size.
            XAttribute viewBoxAttribute = element.Attribute(lLQ0.ELQe.ULf1(516980))
                                          ?? element.Attribute(lLQ0.ELQe.ULf1(518344))
                                          ?? element.Attribute(lLQ0.ELQe.ULf1(518362))
                                          ?? element.Attribute(lLQ0.ELQe.ULf1(518382));
            if (viewBoxAttribute != null)
                viewBox = ParseViewBox(viewBoxAttribute.Value);

            // A set b wins outright. Otherwise a percentage width or height is applied as a
            // fraction of the view box: a width that parses to 0.5 with a view box 400 wide gives
            // 200. Without a percentage, a present view box replaces the attribute size.
            if (!b.IsUnset)
            {
                size = b;
            }
            else
            {
                if (widthAttribute != null && widthAttribute.Value.Contains("%"))
                    size.Width = size.Width * viewBox.Width;
                else if (viewBoxAttribute != null)
                    size.Width = viewBox.Width;

                if (heightAttribute != null && heightAttribute.Value.Contains("%"))
                    size.Height = size.Height * viewBox.Height;
                else if (viewBoxAttribute != null)
                    size.Height = viewBox.Height;
            }

            // Ratio of target size to view box on each axis. An empty view-box dimension falls
            // back to 1, which avoids dividing by zero or by a negative value.
            double widthRatio = IsEmptyLength(viewBox.Width) ? 1d : size.Width / viewBox.Width;
            double heightRatio = IsEmptyLength(viewBox.Height) ? 1d : size.Height / viewBox.Height;

            double scale, offsetX, offsetY;
            // The smaller ratio becomes a uniform scale, and the spare room on the other axis is
            // split evenly. Example: b of 200 by 100 with view box 0 0 100 100 gives ratios 2 and
            // 1, so scale is 1 and offsetX is (2 - 1) * 100 * 0.5 = 50.
            if (widthRatio < heightRatio)
            {
                scale = widthRatio;
                offsetY = (heightRatio - widthRatio) * viewBox.Height * 0.5;
                offsetX = 0d;
            }
            else
            {
                scale = heightRatio;
                offsetY = 0d;
                offsetX = (widthRatio - heightRatio) * viewBox.Width * 0.5;
            }

            // Three transforms are nested through constructor arguments: the view-box origin
            // translation holds the scaling, and the scaling holds the centering offset.
            var centering = new nMAe.lMAn(offsetX, offsetY, (SvgImport.Transforms.SvgTransform)null);
            var scaling = new CMAZ.SMAX(scale, centering);
            c = new nMAe.lMAn(-viewBox.Location.X, -viewBox.Location.Y, scaling);

            return new qAa1.nAay(size, viewBox);
        }

        /// <summary>
        /// Loops over the elements and forwards e unchanged; e lets unknown element names pass
        /// silently instead of throwing.
        /// </summary>
        private void AddElements(IList<SvgElements.SvgElement> a, IEnumerable<XElement> b, OMAM.jMAA c, SvgImport.Transforms.SvgTransform d, bool e = false)
        {
            foreach (var element in b) AddElement(a, element, c, d, e);
        }

        /// <summary>
        /// Registers definition children by local name and produces no drawable elements. Names not
        /// matched here are ignored, unlike in AddElement. A gradient, marker or filter without an
        /// id is stored under the empty string.
        /// </summary>
        private void ReadDefinitions(IEnumerable<XElement> a, SvgImport.Transforms.SvgTransform b, OMAM.jMAA c)
        {
            foreach (var definition in a)
            {
                var id = GetAttributeValue(definition.Attribute("id"), "");
                var name = definition.Name.LocalName;
                if (name == "linearGradient")
                    AddLinearGradient(definition, id);
                else if (name == "radialGradient")
                    AddRadialGradient(definition, id);
                else if (name == "style")
                    ReadStyleSheet(definition);
                else if (name == lLQ0.ELQe.ULf1(518272) || name == lLQ0.ELQe.ULf1(518324))
                    AddMarker(definition, b, c, id);
                else if (name == "filter")
                    filters[id] = ParseFilter(definition);
            }
        }

        /// <summary>
        /// The list handed to uMMy.pMMI.tMM1 starts with the element itself, followed by the
        /// gradients it links to through href, in link order.
        /// </summary>
        private void AddLinearGradient(XElement a, string b)
        {
            List<XElement> c;
            c = GetGradientChain(a);
            paintServers[b] = uMMy.pMMI.tMM1(c);
        }

        /// <summary>
        /// Uses the same href chain as the linear case; vMAp.tMA2.EMMx builds the paint server.
        /// </summary>
        private void AddRadialGradient(XElement a, string b)
        {
            List<XElement> d;
            d = GetGradientChain(a);
            paintServers[b] = vMAp.tMA2.EMMx(d);
        }

        /// <summary>
        /// Converts the marker's children with the marker's merged attributes and with its own
        /// transform chained onto b. The result is stored in a new yMqd.kMqt under id d and
        /// replaces any earlier marker with that id.
        /// </summary>
        private void AddMarker(XElement a, SvgImport.Transforms.SvgTransform b, OMAM.jMAA c, string d)
        {
            List<SvgElements.SvgElement> f;
            OMAM.jMAA g;
            yMqd.kMqt i;
            i = new yMqd.kMqt();
            f = new List<SvgElements.SvgElement>();
            g = GetAttributes(a, c);
            AddElements(f, a.Elements(), g, GetTransform(a, b));
            i.EMqm(f);
            markers[d] = i;
        }

        /// <summary>
        /// Parses each text or CDATA child separately. Rules from all stylesheet elements in the
        /// document accumulate in cssRules.
        /// </summary>
        private void ReadStyleSheet(XElement a)
        {
            for (XNode node = a.FirstNode; node != null; node = node.NextNode)
            {
                if (node is XCData cData)
                    ParseStyleSheet(cData.Value);
                else if (node is XText text)
                    ParseStyleSheet(text.Value);
            }
        }

        /// <summary>
        /// Splits the text into rules, then splits each rule's selector text into names at commas
        /// and dots. For selector text ".a,.b" the split gives "", "a", "", "b"; the empty parts
        /// are skipped, so a and b both receive the rule's declarations.
        /// </summary>
        private void ParseStyleSheet(string a)
        {
            var rules = CssRuleSeparatorRegex.Split(a);
            var separators = new char[] {',', '.'};
            for (var index = 0; index < rules.Length; index++)
            {
                var rule = rules[index];
                var match = CssRuleRegex.Match(rule);
                if (!match.Success) continue;
                var selectors = match.Groups[1].Value.Split(separators);
                for (var selectorIndex = 0; selectorIndex < selectors.Length; selectorIndex++)
                {
                    var selector = selectors[selectorIndex].Trim();
                    if (string.IsNullOrEmpty(selector)) continue;

                    // Two ULf1 strings are removed from the declaration text before it is stored.
                    // The Contains checks only avoid calling Replace when there is nothing to
                    // remove.
                    var declarations = match.Groups[2].Value;
                    if (declarations.Contains(lLQ0.ELQe.ULf1(92130)))
                        declarations = declarations.Replace(lLQ0.ELQe.ULf1(92130), "");
                    if (declarations.Contains(lLQ0.ELQe.ULf1(37130)))
                        declarations = declarations.Replace(lLQ0.ELQe.ULf1(37130), "");

                    // A repeated selector is appended with ";", so ParseStyle later sees both
                    // sets. When a property is declared twice, the later value wins because
                    // ParseStyle overwrites keys.
                    if (!cssRules.ContainsKey(selector))
                        cssRules[selector] = declarations;
                    else
                        cssRules[selector] = cssRules[selector] + ";" + declarations;
                }
            }
        }

        /// <summary>
        /// Converts one element and its subtree into at most one element, which is appended to a. c
        /// is the parent's merged attributes, d the inherited transform, and e suppresses the
        /// NotSupportedException for unknown names. Definition-like elements only register into the
        /// shared dictionaries and add nothing.
        /// </summary>
        private void AddElement(IList<SvgElements.SvgElement> a, XElement b, OMAM.jMAA c, SvgImport.Transforms.SvgTransform d, bool e = false)
        {
            SvgElements.SvgElement f = null;
            // g merges this element's own attributes, its class rules and the inherited c. Every
            // style lookup below uses g, and g is passed on to children.
            OMAM.jMAA g = GetAttributes(b, c);
            string dashText = g.YMAL(lLQ0.ELQe.ULf1(428942));
            double[] dashes;
            // A dash value containing "none" gives an empty array, not null.
            if (dashText != null && !dashText.Contains("none"))
                dashes = ParseNumberList(dashText);
            else
                dashes = new double[0];

            // fillOpacity comes back as 0 when no fill opacity was resolved.
            var fill = GetFill(g, out var fillOpacity);
            var stroke = GetStroke(g);
            var isGroup = b.Name.LocalName.Equals("g");
            // A non-group element that ends up with neither fill nor stroke gets a black stroke,
            // so no shape is left without any paint.
            if (!isGroup && fill == null && stroke == null)
                stroke = new gMMd.fMMt(KABK.fABu.Black);
            Quaratia.Platform.Drawing.FillRuleSvg fillRule = GetFillRule(g);
            List<string> opacities = g.nMAs("opacity");
            double opacity = 1d;
            // All opacity values returned by nMAs are multiplied together, starting from 1. The
            // values "0.5" and "50%" both parse to 0.5, so together they give 0.25.
            if (opacities.Any())
                opacity = opacities.Aggregate(1d, (current, value) => current * ParseNumber(value));
            var isReference = false;
            var id = GetAttributeValue(b.Attribute("id"), "");

            string name = b.Name.LocalName;
            // The element from the CreateText branch is kept only when text.HAKS has at least one
            // entry.
            if (name == lLQ0.ELQe.ULf1(79990))
            {
                var text = CreateText(b, stroke, g);
                if (text.HAKS.Any())
                    f = text;
            }
            else if (name == "rect")
            {
                // An absent rx or ry becomes NaN rather than 0, so the rectangle gets a distinct
                // value for a missing radius. An absent x, y, width or height reads as 0.
                var rx = b.Attribute("rx");
                var ry = b.Attribute("ry");
                var rrx = rx != null ? GetLength(rx) : double.NaN;
                var rry = ry != null ? GetLength(ry) : double.NaN;

                var width = GetLength(b.Attribute("width"));
                var height = GetLength(b.Attribute("height"));
                var xx = GetLength(b.Attribute("x"));
                var yy = GetLength(b.Attribute("y"));

                f = new qAup.XAu2(CreatePoint(xx, yy), CreateSize(width, height), fillOpacity, fill, dashes, stroke, rrx, rry);
            }
            else if (name == "ellipse")
            {
                // Ellipses and circles are stored as their bounding box: cx 10, cy 20 and r 5 give
                // a top-left of (5, 15) and a size of 10 by 10. CreateSize turns a negative radius
                // into a zero size.
                var cx = GetLength(b.Attribute("cx"));
                var cy = GetLength(b.Attribute("cy"));
                var x = GetLength(b.Attribute("rx"));
                var y = GetLength(b.Attribute("ry"));
                f = new VAlq.LAlM(CreatePoint(cx - x, cy - y), CreateSize(2d * x, 2d * y), fillOpacity, fill, dashes, stroke);
            }
            else if (name == "circle")
            {
                var cx = GetLength(b.Attribute("cx"));
                var cy = GetLength(b.Attribute("cy"));
                var r = GetLength(b.Attribute("r"));
                f = new VAlq.LAlM(CreatePoint(cx - r, cy - r), CreateSize(2d * r, 2d * r), fillOpacity, fill, dashes, stroke);
            }
            else if (name == lLQ0.ELQe.ULf1(272158))
            {
                // Missing or whitespace-only data produces nothing. vAK9 is called only after
                // every segment has been added.
                var pathData = b.Attribute(lLQ0.ELQe.ULf1(429234));
                if (!string.IsNullOrWhiteSpace(pathData?.Value))
                {
                    var path = new KAKc.HAKN(fillOpacity, fill, dashes, stroke, fillRule);
                    ParsePathData(path, pathData.Value);
                    path.vAK9();
                    f = path;
                }
            }
            else if (name == lLQ0.ELQe.ULf1(518436) || name == lLQ0.ELQe.ULf1(518454))
            {
                // Both names sharing this branch read a point list. Only the ULf1(518436) name
                // passes true, which makes ParsePoints end with a line back to the first point.
                var points = b.Attribute(lLQ0.ELQe.ULf1(519994));
                if (!string.IsNullOrWhiteSpace(points?.Value))
                {
                    var path = new KAKc.HAKN(fillOpacity, fill, dashes, stroke, fillRule);
                    ParsePoints(path, points.Value, b.Name.LocalName.Equals(lLQ0.ELQe.ULf1(518436)));
                    path.vAK9();
                    f = path;
                }
            }
            else if (name == "g" || name == lLQ0.ELQe.ULf1(228014) || name == lLQ0.ELQe.ULf1(32292) ||
                     name == lLQ0.ELQe.ULf1(516862))
            {
                // Children see this element's merged attributes and its own transform chained onto
                // d. The ULf1(228014) name passes true, so unknown children are skipped instead of
                // throwing.
                var group = new aAlF.mAlL();
                AddElements(group.XAls, b.Elements(), g, GetTransform(b, d),
                    b.Name.LocalName.Equals(lLQ0.ELQe.ULf1(228014)));
                f = group;
            }
            else if (name == "use")
            {
                // Expands a reference. The target found by the href id is converted as if it were
                // a child of this element, with the use element's x and y folded into the
                // inherited transform.
                var href = GetReferenceId(b);
                if (!referencesInProgress.Contains(b) && elementsById.TryGetValue(href, out var element))
                {
                    var elements = new List<SvgElements.SvgElement>();
                    var x = GetLength(b.Attribute("x"));
                    var y = GetLength(b.Attribute("y"));
                    // Without an inherited transform, x and y become a plain translation.
                    // Otherwise a MatrixTransform with d's parent takes d's matrix multiplied by
                    // Matrix.eVKd(x, y), and this replaces d for this expansion only.
                    if (d == null)
                        d = new nMAe.lMAn(new global::Geometry.Size2D(x, y), (SvgImport.Transforms.SvgTransform)null);
                    else
                    {
                        var z = new SvgImport.Transforms.MatrixTransform(d.Parent);
                        z.Matrix = d.Matrix * global::Geometry.Matrix.eVKd(x, y);
                        d = z;
                    }

                    // The use element is marked while its target is converted and unmarked in
                    // finally, so an exception does not leave it blocked. AddElement adds at most
                    // one element, so FirstOrDefault picks up that element or null.
                    referencesInProgress.Add(b);
                    try
                    {
                        AddElement(elements, element, g, GetTransform(b, d));
                    }
                    finally
                    {
                        referencesInProgress.Remove(b);
                    }

                    f = elements.FirstOrDefault();
                    // For a shape result, a url reference in the first attribute on the use
                    // element named by either of two ULf1 strings selects a marker. TryGetValue
                    // leaves StrokeAlignmentResolver null when the id is unknown.
                    if (f is SvgShapes.SvgShape styled)
                    {
                        string filter = GetAttributeValue(b.Attributes().FirstOrDefault(attribute =>
                            attribute.Name.LocalName == lLQ0.ELQe.ULf1(518272) ||
                            attribute.Name.LocalName == lLQ0.ELQe.ULf1(518212)), "");
                        var match = UrlReferenceRegex.Match(filter);
                        if (match.Success)
                        {
                            var markerId = match.Groups[1].Value.Trim();
                            markers.TryGetValue(markerId, out styled.StrokeAlignmentResolver);
                        }
                    }

                    // Marking the result as a reference stops the block below from overwriting the
                    // transform, filter and opacity of the element produced for the target.
                    isReference = true;
                }
            }
            else if (name == lLQ0.ELQe.ULf1(326764))
            {
                // This branch and the next store the element's full text content on Graphic.RAad
                // and Graphic.VAam. A repeated element overwrites the earlier value.
                Graphic.RAad = GetElementValue(b, "");
            }
            else if (name == lLQ0.ELQe.ULf1(518474))
            {
                Graphic.VAam = GetElementValue(b, "");
            }
            else if (name == lLQ0.ELQe.ULf1(517926))
            {
                // A definitions container nested anywhere is registered with the current transform
                // and attributes and produces no element.
                ReadDefinitions(b.Elements(), d, g);
            }
            else if (name == lLQ0.ELQe.ULf1(204774))
            {
                // Only an href in the namespace built from ULf1(428736) is read, and only when it
                // matches DataUriRegex. Any other href produces nothing.
                XNamespace xlinkNamespace = lLQ0.ELQe.ULf1(428736);
                var xlink = b.Attribute(xlinkNamespace + "href");
                if (xlink != null)
                {
                    var match = DataUriRegex.Match(xlink.Value);
                    if (match.Success)
                    {
                        // Three flags come from the lower-cased group named by ULf1(220278). An
                        // image is built only when one of the two kind flags is set. base64Encoded
                        // chooses between base64 decoding and the ASCII bytes of the text.
                        var encoding = match.Groups[lLQ0.ELQe.ULf1(220278)].Value.ToLower();
                        var firstKind = encoding.Contains(lLQ0.ELQe.ULf1(276326));
                        var secondKind = encoding.Contains(lLQ0.ELQe.ULf1(276290));
                        var base64Encoded = encoding.Contains(lLQ0.ELQe.ULf1(520010));

                        if (firstKind || secondKind)
                        {
                            var x = GetLength(b.Attribute("x"));
                            var y = GetLength(b.Attribute("y"));
                            var width = GetLength(b.Attribute("width"));
                            var height = GetLength(b.Attribute("height"));
                            EAkj.xAkT image;
                            string imageKind = "";
                            // Any failure while decoding or loading the bytes is rethrown as a
                            // general Exception with a localized message, with the original as
                            // InnerException.
                            try
                            {
                                var dataString = match.Groups[lLQ0.ELQe.ULf1(272488)].Value;
                                byte[] data = !base64Encoded
                                    ? Encoding.ASCII.GetBytes(dataString)
                                    : Convert.FromBase64String(dataString);
                                var dataStream = new VVJv.HVJf();
                                dataStream.Write(data, 0, data.Length);
                                image = B12G.C123.D1px().zFNC(dataStream, false, true);
                            }
                            catch (Exception exception)
                            {
                                throw new Exception(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520026)), exception);
                            }

                            // If both kind flags are set, the second assignment wins.
                            if (firstKind) imageKind = lLQ0.ELQe.ULf1(2594);
                            if (secondKind) imageKind = lLQ0.ELQe.ULf1(71526);

                            // An image with bFNM over 500000, wider than 2000 or taller than 4000
                            // triggers S12e, but only while largeImageChoice is still 0. Every
                            // image gets the current value through kAK6, so images converted
                            // before the first large one get 0.
                            if (image.bFNM() > 500000L || image.Width > 2000L || image.Height > 4000L)
                                if (largeImageChoice == 0)
                                    largeImageChoice = B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520080)), null) ? 1 : -1;

                            var ximage = new UAK7.nAKk();
                            ximage.Bounds = new global::Geometry.Rect(CreatePoint(x, y), CreateSize(width, height));
                            ximage.xAKR = image;
                            ximage.kAK6 = largeImageChoice;
                            ximage.gAKC = imageKind;

                            // GAKD receives whatever YMAL returns for one attribute name. The
                            // marker comes from the first marker attribute, and the second is
                            // tried only when the first is blank.
                            ximage.GAKD(g.YMAL(lLQ0.ELQe.ULf1(323902)));
                            var markerText = g.YMAL(lLQ0.ELQe.ULf1(518272));
                            if (!string.IsNullOrWhiteSpace(markerText))
                                ximage.nAKP = GetMarker(markerText);
                            else
                            {
                                var markerEndText = g.YMAL(lLQ0.ELQe.ULf1(518212));
                                if (!string.IsNullOrWhiteSpace(markerEndText))
                                    ximage.nAKP = GetMarker(markerEndText);
                            }

                            f = ximage;
                        }
                    }
                }
            }
            else if (name == lLQ0.ELQe.ULf1(429322))
            {
                // Missing coordinates read as 0. The element is built from two points,
                // fillOpacity, fill and dashes, with no stroke argument.
                double x1 = GetLength(b.Attribute(lLQ0.ELQe.ULf1(429334)));
                double x2 = GetLength(b.Attribute(lLQ0.ELQe.ULf1(429350)));
                double y1 = GetLength(b.Attribute(lLQ0.ELQe.ULf1(429342)));
                double y2 = GetLength(b.Attribute(lLQ0.ELQe.ULf1(429358)));

                f = new AAlH.jAl9(CreatePoint(x1, y1), CreatePoint(x2, y2), fillOpacity, fill, dashes);
            }
            else if (name == "linearGradient")
            {
                // This branch and the next three handle gradients, stylesheets and markers outside
                // a definitions container. They register the same way as inside one and yield no
                // element.
                AddLinearGradient(b, id);
            }
            else if (name == "radialGradient")
            {
                AddRadialGradient(b, id);
            }
            else if (name == "style")
            {
                ReadStyleSheet(b);
            }
            else if (name == lLQ0.ELQe.ULf1(518272) || name == lLQ0.ELQe.ULf1(518324))
            {
                AddMarker(b, d, g, id);
            }
            else if (!e)
            {
                // Names in this list are accepted and dropped without output. Any other unknown
                // name throws NotSupportedException carrying the element's local name, unless e is
                // set.
                string[] skippedNames =
                {
                    "filter", lLQ0.ELQe.ULf1(518486), lLQ0.ELQe.ULf1(518500), lLQ0.ELQe.ULf1(518520),
                    lLQ0.ELQe.ULf1(518546), lLQ0.ELQe.ULf1(518574), lLQ0.ELQe.ULf1(518592), lLQ0.ELQe.ULf1(518620),
                    lLQ0.ELQe.ULf1(518650), lLQ0.ELQe.ULf1(518686), lLQ0.ELQe.ULf1(518702), lLQ0.ELQe.ULf1(89088),
                    lLQ0.ELQe.ULf1(518732), lLQ0.ELQe.ULf1(518750), lLQ0.ELQe.ULf1(518768), lLQ0.ELQe.ULf1(518798),
                    lLQ0.ELQe.ULf1(518840), lLQ0.ELQe.ULf1(518866), lLQ0.ELQe.ULf1(518902), lLQ0.ELQe.ULf1(518940),
                    lLQ0.ELQe.ULf1(518978), lLQ0.ELQe.ULf1(519010), lLQ0.ELQe.ULf1(519038), lLQ0.ELQe.ULf1(519056),
                    lLQ0.ELQe.ULf1(519074), lLQ0.ELQe.ULf1(519092), lLQ0.ELQe.ULf1(519110), lLQ0.ELQe.ULf1(519142),
                    lLQ0.ELQe.ULf1(519160), lLQ0.ELQe.ULf1(519178), lLQ0.ELQe.ULf1(519204), lLQ0.ELQe.ULf1(519232),
                    lLQ0.ELQe.ULf1(519252), lLQ0.ELQe.ULf1(519280), lLQ0.ELQe.ULf1(519320), lLQ0.ELQe.ULf1(519346),
                    lLQ0.ELQe.ULf1(519362), lLQ0.ELQe.ULf1(519390), lLQ0.ELQe.ULf1(519402), lLQ0.ELQe.ULf1(519424),
                    lLQ0.ELQe.ULf1(519460), lLQ0.ELQe.ULf1(519492), lLQ0.ELQe.ULf1(519522), lLQ0.ELQe.ULf1(518022),
                    lLQ0.ELQe.ULf1(519552), lLQ0.ELQe.ULf1(519566), lLQ0.ELQe.ULf1(519586), lLQ0.ELQe.ULf1(519600),
                    lLQ0.ELQe.ULf1(519622), lLQ0.ELQe.ULf1(326924), lLQ0.ELQe.ULf1(519636), lLQ0.ELQe.ULf1(519652),
                    lLQ0.ELQe.ULf1(519664), lLQ0.ELQe.ULf1(519692), lLQ0.ELQe.ULf1(519714), lLQ0.ELQe.ULf1(519732),
                    lLQ0.ELQe.ULf1(519752), lLQ0.ELQe.ULf1(519766), lLQ0.ELQe.ULf1(519796), lLQ0.ELQe.ULf1(261066),
                    lLQ0.ELQe.ULf1(519818), lLQ0.ELQe.ULf1(359070), lLQ0.ELQe.ULf1(519844), lLQ0.ELQe.ULf1(519868),
                    lLQ0.ELQe.ULf1(519880), lLQ0.ELQe.ULf1(327502), lLQ0.ELQe.ULf1(519896), lLQ0.ELQe.ULf1(519916),
                    lLQ0.ELQe.ULf1(412914), lLQ0.ELQe.ULf1(519928), lLQ0.ELQe.ULf1(519940), lLQ0.ELQe.ULf1(519954),
                    lLQ0.ELQe.ULf1(519968)
                };
                if (!skippedNames.Contains(name))
                    throw new NotSupportedException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520310) + b.Name.LocalName +
                                                                   lLQ0.ELQe.ULf1(520340)));
            }

            // Post-processing for any produced element. Elements named "g" and references skip the
            // transform, filter and opacity step.
            if (f != null)
            {
                if (!isGroup && !isReference)
                {
                    f.Transform = GetTransform(b, d);
                    if (f is SvgShapes.SvgShape styled)
                    {
                        styled.Filter = GetFilter(g);
                        styled.Opacity = opacity;
                    }
                }

                // Every produced element gets a non-empty Id: the id attribute when present,
                // otherwise a fresh Guid string.
                if (!id.Equals(""))
                    f.Id = id;
                else
                    f.Id = Guid.NewGuid().ToString();
                // The id attribute is also copied into Data when Data is still blank; a generated
                // Guid is not.
                var clip = GetAttributeValue(b.Attribute("id"), "");
                if (!string.IsNullOrWhiteSpace(clip) && string.IsNullOrWhiteSpace(f.Data)) f.Data = clip;
                a.Add(f);
            }
        }

        /// <summary>
        /// Builds the merged attribute set for an element. It takes the element's own attributes,
        /// then merges its class rules from cssRules, then the parent set b, each through lMA9 in
        /// that order. Passing null for b starts a fresh inheritance chain.
        /// </summary>
        private OMAM.jMAA GetAttributes(XElement a, OMAM.jMAA b)
        {
            var attr = new OMAM.jMAA(a);
            attr.UMAH();
            var cssText = GetClassStyles(a, cssRules);
            if (cssText != null)
            {
                var attr2 = new OMAM.jMAA();
                attr2.IMAT = cssText;
                attr.lMA9(attr2);
            }

            if (b != null)
                attr.lMA9(b);

            return attr;
        }

        /// <summary>
        /// Creates the text builder from the merged attributes and the stroke, then fills it
        /// recursively. The root text element starts without position attributes.
        /// </summary>
        private sAKn.dAKv CreateText(XElement a, oMML.kMMq b, OMAM.jMAA c)
        {
            var drr = new sAKn.dAKv(c, b);
            AddTextContent(a, drr, null);
            return drr;
        }

        /// <summary>
        /// Walks text and child-element nodes in order. A text node is stored, after SanitizeText,
        /// only if it matches TextContentRegex. Child elements take their own attributes without
        /// the parent's, and inherit the running y position.
        /// </summary>
        private void AddTextContent(XElement a, sAKn.dAKv b, OMAM.jMAA c)
        {
            double position = double.NaN;
            InheritTextPosition(ref c, ref position);
            for (XNode node = a.FirstNode; node != null; node = node.NextNode)
            {
                if (node is XText textNode)
                {
                    if (TextContentRegex.Match(textNode.Value).Success)
                        b.XAKX(c).TAlr = EVXj.StringExtensions.SanitizeText(textNode.Value);
                }
                else if (node is XElement childNode)
                {
                    OMAM.jMAA childAttributes = GetAttributes(childNode, null);
                    InheritTextPosition(ref childAttributes, ref position);
                    AddTextContent(childNode, b, childAttributes);
                }
            }
        }

        /// <summary>
        /// Carries a y position from one text run to the next. Null attributes get a new set
        /// holding y when a position is known. Attributes that already hold y pass b by ref to
        /// sAKn.dAKv.xAKW. Otherwise a known position is added as y through wMAq, converted by
        /// ToInvariantString.
        /// </summary>
        private static void InheritTextPosition(ref OMAM.jMAA a, ref double b)
        {
            if (a == null)
            {
                if (!global::Utilities.Numerics.NumericExtensions.IsNaN(b))
                {
                    var attributes = new OMAM.jMAA();
                    attributes.IMAT = new Dictionary<string, string> {["y"] = EVXj.StringExtensions.ToInvariantString(b)};
                    a = attributes;
                }

                return;
            }

            if (a.IMAT.ContainsKey("y"))
            {
                sAKn.dAKv.xAKW(a, "y", ref b);
                return;
            }

            if (global::Utilities.Numerics.NumericExtensions.IsNaN(b)) return;
            a.wMAq("y", EVXj.StringExtensions.ToInvariantString(b));
        }

        /// <summary>
        /// Follows href links from a gradient, appending each target while it exists, is a linear
        /// or radial gradient, and is not already in the list. A chain from A to B and back to A
        /// stops at [A, B], so cycles end.
        /// </summary>
        private List<XElement> GetGradientChain(XElement a)
        {
            var list = new List<XElement>();
            list.Add(a);
            var id = GetReferenceId(a);
            while (id != null && elementsById.TryGetValue(id, out var element) && !list.Contains(element) &&
                   (element.Name.LocalName.Equals("linearGradient") || element.Name.LocalName.Equals("radialGradient")))
            {
                list.Add(element);
                id = GetReferenceId(element);
            }

            return list;
        }

        /// <summary>
        /// Parses the element's transform attribute and chains it onto a clone of the inherited b.
        /// With no own transform, b is returned as it is; with no inherited transform, the parsed
        /// one stands alone. b itself is never linked, so siblings keep receiving it unchanged.
        /// </summary>
        private static SvgImport.Transforms.SvgTransform GetTransform(object a, object b)
        {
            SvgImport.Transforms.SvgTransform c = ParseTransform(GetAttributeValue(((XElement)a).Attribute("transform"), ""));
            if (c == null) return (SvgImport.Transforms.SvgTransform)b;
            if (b == null) return c;
            c.ChainTo(((SvgImport.Transforms.SvgTransform)b).Clone());
            return c;
        }

        /// <summary>
        /// Reads the first attribute whose local name is href, in any namespace, trims it and
        /// strips every "#": "#grad1" gives "grad1". A missing or blank href gives "", not null.
        /// </summary>
        private string GetReferenceId(XElement a)
        {
            var href = GetAttributeValue(a.Attributes().FirstOrDefault(x => x.Name.LocalName == "href"), "");
            if (string.IsNullOrWhiteSpace(href)) return "";
            return href.Trim().Replace("#", "");
        }

        /// <summary>
        /// Returns null when there is no class attribute. Otherwise it combines the declarations of
        /// each class name found in b, in order, and a property set by several classes takes the
        /// last value. Unknown names are skipped, so the result can be empty but not null.
        /// </summary>
        internal static Dictionary<string, string> GetClassStyles(object a, Dictionary<string, string> b)
        {
            var cssText = GetAttributeValue(((XElement)a).Attribute("class"), "");
            if (string.IsNullOrWhiteSpace(cssText)) return null;

            var cssDefinition = new Dictionary<string, string>();
            foreach (var cssId in cssText.Split(' ').Where(id => !string.IsNullOrEmpty(id) && b.ContainsKey(id)))
            {
                var cssEntryCollection = ParseStyle(b[cssId]);
                foreach (var cssEntry in cssEntryCollection.Keys) cssDefinition[cssEntry] = cssEntryCollection[cssEntry];
            }

            return cssDefinition;
        }

        /// <summary>
        /// Splits inline style text at semicolons and keeps each part that matches
        /// CssDeclarationRegex. "fill: red; stroke:blue" maps fill to red and stroke to blue. For a
        /// repeated property, the last value wins.
        /// </summary>
        internal static Dictionary<string, string> ParseStyle(object a)
        {
            var dictionary = new Dictionary<string, string>();
            var array = ((string)a).Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < array.Length; i++)
            {
                var input = array[i];
                var match = CssDeclarationRegex.Match(input);
                if (!match.Success) continue;
                var key = match.Groups[1].Value;
                var value = match.Groups[2].Value;
                dictionary[key] = value;
            }

            return dictionary;
        }

        /// <summary>
        /// Resolves the fill paint and, through b, the fill opacity. A plain color starts both
        /// opacities at 1. Fill-opacity text is parsed with ParseLength. A general opacity that is
        /// set and not about 1 is passed to the paint's EFco.
        /// </summary>
        private oMML.kMMq GetFill(OMAM.jMAA a, out double b)
        {
            oMML.kMMq fill = null;
            double fillOpacity = double.NaN;
            double opacity = double.NaN;
            bool noFill = false;

            var fillText = a.UMAF(lLQ0.ELQe.ULf1(520380));
            if (!string.IsNullOrEmpty(fillText))
            {
                var text = fillText.Trim();
                if (text.Equals("none", StringComparison.OrdinalIgnoreCase))
                {
                    noFill = true;
                }
                else if (NMAR.hMAC.VMA6(text, out var color))
                {
                    fill = new gMMd.fMMt(color);
                    opacity = 1d;
                    fillOpacity = 1d;
                }
                else
                {
                    ResolvePaintReference(text, ref fill);
                    if (fill == null) noFill = true;
                }
            }

            var fillOpacityText = a.YMAL(lLQ0.ELQe.ULf1(428914));
            // The opacity values are read only when the fill was not "none" and its reference did
            // not resolve to nothing.
            if (!noFill)
            {
                if (!string.IsNullOrWhiteSpace(fillOpacityText))
                {
                    fillOpacity = ParseLength(fillOpacityText);
                    opacity = 1d;
                }

                var opacityText = a.YMAL(lLQ0.ELQe.ULf1(520396));
                if (!string.IsNullOrWhiteSpace(opacityText))
                    opacity = ParseNumber(opacityText);
            }

            var noFillPaint = fill == null;
            var noFillOpacity = global::Utilities.Numerics.NumericExtensions.IsNaN(fillOpacity);
            // b reports 0 instead of NaN when no fill opacity was found. The paint returned is
            // null whenever no fill paint exists.
            b = noFillOpacity ? 0d : fillOpacity;

            if (noFillPaint && noFillOpacity) return null;
            if (fill == null) return null;

            if (!global::Utilities.Numerics.NumericExtensions.IsNaN(opacity) && !global::Utilities.Numerics.NumericExtensions.IsOne(opacity, 1e-05))
                fill.EFco(opacity);

            // A solid fill is returned as a new gMMd.fMMt built from its HMMm value.
            if (fill is gMMd.fMMt solidFill)
                return new gMMd.fMMt(solidFill.HMMm);
            return fill;
        }

        /// <summary>
        /// Builds the stroke paint. ParsePaint gives black for missing or empty text, and
        /// stroke-opacity replaces the opacity when present. The final opacity is passed to EFco. A
        /// null result happens only when no paint resolved and the opacity is about 0.
        /// </summary>
        private oMML.kMMq GetStroke(OMAM.jMAA a)
        {
            oMML.kMMq stroke = null;
            double opacity = 1d;
            string text = a.UMAF("stroke");
            ParsePaint(text, ref stroke, ref opacity);
            string text2 = a.YMAL("stroke-opacity");
            if (!string.IsNullOrWhiteSpace(text2)) opacity = ParseNumber(text2);

            if (stroke == null)
            {
                if (global::Utilities.Numerics.NumericExtensions.IsZero(opacity, 1e-05)) return null;
                stroke = new gMMd.fMMt(KABK.fABu.Black);
            }

            stroke.EFco(opacity);
            return stroke;
        }

        /// <summary>
        /// Maps paint text to a paint, and sets c to 0 only for "none". Empty text and two strings
        /// compared without case give black. "none" gives the color from fABu.QAY8, and a
        /// recognized color gives a solid paint. Anything else must be a url reference.
        /// </summary>
        private void ParsePaint(string data, ref oMML.kMMq b, ref double c)
        {
            if (string.IsNullOrEmpty(data) || data.Equals(lLQ0.ELQe.ULf1(324262), StringComparison.OrdinalIgnoreCase))
            {
                b = new gMMd.fMMt(KABK.fABu.Black);
                return;
            }

            string text = data.Trim();

            if (text.Equals("none", StringComparison.OrdinalIgnoreCase))
            {
                b = new gMMd.fMMt(KABK.fABu.QAY8());
                c = 0d;
                return;
            }

            if (text.Equals(lLQ0.ELQe.ULf1(520428), StringComparison.OrdinalIgnoreCase))
            {
                b = new gMMd.fMMt(KABK.fABu.Black);
                return;
            }

            if (NMAR.hMAC.VMA6(text, out var j))
            {
                b = new gMMd.fMMt(j);
                return;
            }

            ResolvePaintReference(text, ref b);
        }

        /// <summary>
        /// Resolves a url(#id) paint. Text not in that form throws NotSupportedException, and an
        /// unknown id sets b to null. A gradient sets b from paintServers when registered and
        /// otherwise leaves b unchanged. One further element name also leaves b unchanged, and any
        /// other target throws.
        /// </summary>
        private void ResolvePaintReference(string a, ref oMML.kMMq b)
        {
            var match = UrlReferenceRegex.Match(a);
            if (!match.Success)
                throw new NotSupportedException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520456) + a));

            var id = match.Groups[1].Value.Trim();
            if (!elementsById.TryGetValue(id, out var xElement))
            {
                b = null;
                return;
            }

            var name = xElement.Name.LocalName;
            if (name == "linearGradient" || name == "radialGradient")
            {
                var key = match.Groups[1].Value;
                if (paintServers.ContainsKey(key))
                    b = paintServers[key];
                return;
            }

            if (name == lLQ0.ELQe.ULf1(261066)) return;

            throw new NotSupportedException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520498) + xElement.Name?.ToString()));
        }

        /// <summary>
        /// A blank fill-rule gives Unspecified. The one keyword from ULf1(428874), compared without
        /// case, gives NonZero, and every other value gives EvenOdd.
        /// </summary>
        private Quaratia.Platform.Drawing.FillRuleSvg GetFillRule(OMAM.jMAA a)
        {
            var c = a.YMAL("fill-rule");
            if (string.IsNullOrEmpty(c))
            {
                return Quaratia.Platform.Drawing.FillRuleSvg.Unspecified;
            }

            if (c.Trim().Equals(lLQ0.ELQe.ULf1(428874), StringComparison.OrdinalIgnoreCase))
            {
                return Quaratia.Platform.Drawing.FillRuleSvg.NonZero;
            }

            return Quaratia.Platform.Drawing.FillRuleSvg.EvenOdd;
        }

        /// <summary>
        /// A filter value must be a url reference, or NotSupportedException is thrown. An unknown
        /// id, a target that is not a filter element, or a filter not yet registered all give null.
        /// </summary>
        private xMMo.uMMh GetFilter(OMAM.jMAA a)
        {
            var filterText = a.YMAL("filter");
            if (string.IsNullOrEmpty(filterText)) return null;

            var trimmed = filterText.Trim();
            var match = UrlReferenceRegex.Match(trimmed);
            if (!match.Success)
                throw new NotSupportedException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520550) + trimmed));
            var id = match.Groups[1].Value.Trim();
            if (!elementsById.TryGetValue(id, out var xElement)) return null;

            if (!xElement.Name.LocalName.Equals("filter")) return null;
            var key = match.Groups[1].Value;
            if (filters.ContainsKey(key)) return filters[key];

            return null;
        }

        /// <summary>
        /// Unlike the paint and filter lookups, a value without a url reference returns null
        /// instead of throwing.
        /// </summary>
        internal yMqd.kMqt GetMarker(string a)
        {
            var match = UrlReferenceRegex.Match(a);
            if (!match.Success)
            {
                return null;
            }

            var text = match.Groups[1].Value.Trim();
            if (markers.TryGetValue(text, out var marker))
            {
                return marker;
            }

            return null;
        }

        /// <summary>
        /// Parses a transform list into nested transforms. The text is split at ')', and each part
        /// at '(', commas and whitespace. Each new transform receives the previous one as a
        /// constructor argument. "name(1,0,0,1,5,5)" yields seven tokens, the exact count the
        /// six-value matrix branch requires.
        /// </summary>
        internal static SvgImport.Transforms.SvgTransform ParseTransform(object a)
        {
            if (string.IsNullOrWhiteSpace((string)a)) return null;

            var parts = ((string)a).Trim().Split(new char[] {')'}, StringSplitOptions.RemoveEmptyEntries);
            SvgImport.Transforms.SvgTransform transform = null;
            for (var i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                var values = part.Split(new char[] {'(', ',', ' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
                var type = values[0];

                if (type == lLQ0.ELQe.ULf1(520596))
                {
                    if (values.Length != 7)
                        throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520676) + part));

                    transform = new SvgImport.Transforms.MatrixTransform(new double[]
                    {
                        ParseNumber(values[1]), ParseNumber(values[2]), ParseNumber(values[3]),
                        ParseNumber(values[4]), ParseNumber(values[5]), ParseNumber(values[6])
                    }, transform);
                }
                else if (type == lLQ0.ELQe.ULf1(520612))
                {
                    // With only one value, the second coordinate is 0. With no value,
                    // ArgumentException is thrown.
                    if (values.Length >= 3)
                        transform = new nMAe.lMAn(new global::Geometry.Size2D(ParseNumber(values[1]), ParseNumber(values[2])), transform);
                    else if (values.Length >= 2)
                        transform = new nMAe.lMAn(new global::Geometry.Size2D(ParseNumber(values[1]), 0d), transform);
                    else
                        throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520764) + part));
                }
                else if (type == lLQ0.ELQe.ULf1(520634))
                {
                    // A single value scales both axes equally, so 2 alone gives 2 by 2.
                    if (values.Length >= 3)
                    {
                        transform = new CMAZ.SMAX(new global::Geometry.Size2D(ParseNumber(values[1]), ParseNumber(values[2])), transform);
                    }
                    else if (values.Length >= 2)
                    {
                        var scale = ParseNumber(values[1]);
                        transform = new CMAZ.SMAX(new global::Geometry.Size2D(scale, scale), transform);
                    }
                    else
                    {
                        throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520836) + part));
                    }
                }
                else if (type == lLQ0.ELQe.ULf1(386952))
                {
                    if (values.Length < 2)
                        throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520900) + part));

                    var angle = ParseNumber(values[1]);
                    // Fewer than four tokens, such as an angle with only one coordinate, give a
                    // plain rotation. With a center, three transforms are built: a translation to
                    // the center wrapping the previous transform, the rotation wrapping that, and
                    // a translation by the negated center wrapping the rotation.
                    if (values.Length < 4)
                    {
                        transform = new cMAK.eMAu(angle, transform);
                    }
                    else
                    {
                        var centerX = ParseNumber(values[2]);
                        var centerY = ParseNumber(values[3]);
                        var toCenter = new nMAe.lMAn(new global::Geometry.Size2D(centerX, centerY), transform);
                        var rotation = new cMAK.eMAu(angle, toCenter);
                        transform = new nMAe.lMAn(new global::Geometry.Size2D(-centerX, -centerY), rotation);
                    }
                }
                else if (type == lLQ0.ELQe.ULf1(520648))
                {
                    // This branch and the next build uMAk.nMAa from a single value and differ only
                    // in the boolean. A type name matching no branch throws ArgumentException.
                    if (values.Length < 2)
                        throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(520966) + part));

                    transform = new uMAk.nMAa(ParseNumber(values[1]), false, null);
                }
                else if (type == lLQ0.ELQe.ULf1(520662))
                {
                    if (values.Length < 2)
                        throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521030) + part));

                    transform = new uMAk.nMAa(ParseNumber(values[1]), true, null);
                }
                else
                {
                    throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521094) + values[0]));
                }
            }

            return transform;
        }

        /// <summary>
        /// Splits text into number and letter tokens, tracking state in PrevToken. A second dot
        /// starts a new number, a minus starts a new token except right after an exponent letter,
        /// and digits after letters split off. "M10-5.5.5" gives "M", "10", "-5.5" and ".5", while
        /// "1e-3" stays one token. Characters matching no branch add nothing.
        /// </summary>
        internal static string[] Tokenize(object a)
        {
            var stringBuilder = new StringBuilder();
            var list = new List<string>();
            var prevToken = PrevToken.White;
            var hasDot = false;
            var array = ((string)a).ToCharArray();

            for (var i = 0; i < array.Length; i++)
            {
                char c = array[i];

                if (PathSeparators.Contains(c))
                {
                    FlushToken(list, ref stringBuilder, out hasDot);
                    prevToken = PrevToken.White;
                }
                else if (c == '.')
                {
                    if (hasDot || prevToken == PrevToken.Letter)
                        FlushToken(list, ref stringBuilder, out hasDot);

                    stringBuilder.Append(c);
                    prevToken = PrevToken.Digit;
                    hasDot = true;
                }
                else if (char.IsDigit(c))
                {
                    if (prevToken == PrevToken.Letter)
                        FlushToken(list, ref stringBuilder, out hasDot);

                    stringBuilder.Append(c);
                    prevToken = PrevToken.Digit;
                }
                else if (c == '%' && prevToken == PrevToken.Digit)
                {
                    stringBuilder.Append(c);
                    prevToken = PrevToken.Digit;
                }
                else if (char.ToLower(c) == 'e' && prevToken == PrevToken.Digit)
                {
                    stringBuilder.Append(c);
                    prevToken = PrevToken.E;
                }
                else if (char.IsLetter(c))
                {
                    if (prevToken == PrevToken.Digit)
                        FlushToken(list, ref stringBuilder, out hasDot);

                    stringBuilder.Append(c);
                    prevToken = PrevToken.Letter;
                }
                else if (c == '-')
                {
                    if (prevToken != PrevToken.E)
                        FlushToken(list, ref stringBuilder, out hasDot);

                    stringBuilder.Append(c);
                    prevToken = PrevToken.Digit;
                }
            }

            var text = stringBuilder.ToString();
            if (!string.IsNullOrWhiteSpace(text))
            {
                list.Add(text);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Adds the current text when it is not blank, replaces the builder and clears the dot
        /// flag. b is passed by ref so the caller continues with the new builder.
        /// </summary>
        private static void FlushToken(ICollection<string> a, ref StringBuilder b, out bool c)
        {
            c = false;
            var text = b.ToString();
            if (!string.IsNullOrWhiteSpace(text)) a.Add(text);
            b = new StringBuilder();
        }

        /// <summary>
        /// Consumes the tokens command by command and calls the path builder for each segment. It
        /// tracks the current point and the start of the current subpath. A command is absolute
        /// when it equals its constant exactly, and relative when only its ToUpper form does.
        /// </summary>
        private void ParsePathData(KAKc.HAKN a, string b)
        {
            string moveTo = lLQ0.ELQe.ULf1(521158);
            string lineTo = lLQ0.ELQe.ULf1(157128);
            string horizontalLineTo = lLQ0.ELQe.ULf1(56602);
            string verticalLineTo = lLQ0.ELQe.ULf1(521164);
            string curveTo = lLQ0.ELQe.ULf1(521170);
            string smoothCurveTo = lLQ0.ELQe.ULf1(521176);
            string quadraticCurveTo = lLQ0.ELQe.ULf1(521182);
            string smoothQuadraticCurveTo = lLQ0.ELQe.ULf1(157116);
            string arcTo = lLQ0.ELQe.ULf1(288158);
            string closePath = lLQ0.ELQe.ULf1(521188);

            string[] data = Tokenize(b);
            // Argument count for each command, keyed by the constant strings and looked up with
            // the upper-cased command. These counts drive both the implicit-repeat rule and the
            // bounds checks that throw through ThrowInvalidPathData.
            var argumentCounts = new Dictionary<string, int>
            {
                [moveTo] = 2,
                [lineTo] = 2,
                [horizontalLineTo] = 1,
                [verticalLineTo] = 1,
                [curveTo] = 6,
                [smoothCurveTo] = 4,
                [quadraticCurveTo] = 4,
                [smoothQuadraticCurveTo] = 2,
                [arcTo] = 7,
                [closePath] = 0
            };
            int index = 0;
            int count = data.Length;
            double x = 0d;
            double y = 0d;
            string lastCommand = null;
            global::Quaratia.Geometry.Vector2D subpathStart = global::Quaratia.Geometry.Vector2D.Zero;

            while (index < count)
            {
                string token = data[index];
                string command;
                // A bare number continues the previous command. It repeats lastCommand when that
                // is not moveTo and enough tokens remain. Otherwise, fewer than two remaining
                // tokens select the ULf1(521194) command. Two or more select lineTo when
                // lastCommand equals its upper-case form, and the ULf1(278660) command when it
                // does not.
                if (EVXj.StringExtensions.TryParseDouble(token, out double _))
                {
                    string lastUpper = lastCommand.ToUpper();
                    if (lastUpper != moveTo && index + argumentCounts[lastUpper] <= count)
                        command = lastCommand;
                    else if (index + 2 > count)
                        command = lLQ0.ELQe.ULf1(521194);
                    else
                        command = lastCommand.Equals(lastUpper) ? lineTo : lLQ0.ELQe.ULf1(278660);
                }
                else if (token.Length != 1)
                {
                    // A multi-character token that is not a number is split: its first character
                    // becomes the command, and the rest stays at the same index to be read as the
                    // first argument.
                    command = token.Substring(0, 1);
                    data[index] = token.Substring(1);
                }
                else
                {
                    // A single-character token is the command itself and is consumed.
                    command = token;
                    index++;
                }

                string upperCommand = command.ToUpper();
                if (upperCommand == moveTo)
                {
                    // Each branch checks that enough tokens remain before reading. At index 4 of 9
                    // tokens, a command needing 6 fails, since 4 + 6 > 9.
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    ReadPoint(command == moveTo, data, ref x, ref y, ref index);
                    // The end point of the move is remembered so the close branch can return the
                    // current point to it.
                    subpathStart = new global::Quaratia.Geometry.Vector2D(x, y);
                    a.MAKV(subpathStart);
                }
                else if (upperCommand == lineTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    ReadPoint(command == lineTo, data, ref x, ref y, ref index);
                    a.eAKy(new global::Quaratia.Geometry.Vector2D(x, y));
                }
                else if (upperCommand == horizontalLineTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    // Horizontal and vertical segments change one coordinate and keep the other.
                    // The relative form adds to the current value.
                    x = command == horizontalLineTo
                        ? ParseLength(data[index])
                        : x + ParseLength(data[index]);
                    a.eAKy(new global::Quaratia.Geometry.Vector2D(x, y));
                    index++;
                }
                else if (upperCommand == verticalLineTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    y = command == verticalLineTo
                        ? ParseLength(data[index])
                        : y + ParseLength(data[index]);
                    a.eAKy(new global::Quaratia.Geometry.Vector2D(x, y));
                    index++;
                }
                else if (upperCommand == curveTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    // Relative control points are measured from the current point before the end
                    // point moves it. That is why both controls are read before MoveRelative.
                    global::Quaratia.Geometry.Vector2D firstControl, secondControl;
                    if (command == curveTo)
                    {
                        firstControl = ReadAbsolutePoint(data, ref index);
                        secondControl = ReadAbsolutePoint(data, ref index);
                        MoveAbsolute(data, out x, out y, ref index);
                    }
                    else
                    {
                        firstControl = ReadRelativePoint(data, x, y, ref index);
                        secondControl = ReadRelativePoint(data, x, y, ref index);
                        MoveRelative(data, ref x, ref y, ref index);
                    }

                    a.oAKO(firstControl, secondControl, new global::Quaratia.Geometry.Vector2D(x, y));
                }
                else if (upperCommand == smoothCurveTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    // ReadControlPoint reads one control point and then the end point, which
                    // updates x and y.
                    var control = ReadControlPoint(command == smoothCurveTo, data, ref index, ref x, ref y);
                    a.HAKM(control, new global::Quaratia.Geometry.Vector2D(x, y));
                }
                else if (upperCommand == quadraticCurveTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    var control = ReadControlPoint(command == quadraticCurveTo, data, ref index, ref x, ref y);
                    a.MAKL(control, new global::Quaratia.Geometry.Vector2D(x, y));
                }
                else if (upperCommand == smoothQuadraticCurveTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    ReadPoint(command == smoothQuadraticCurveTo, data, ref x, ref y, ref index);
                    a.hAKF(new global::Quaratia.Geometry.Vector2D(x, y));
                }
                else if (upperCommand == arcTo)
                {
                    if (index + argumentCounts[upperCommand] > count) ThrowInvalidPathData(command, b);
                    // Five arc parameters come before the end point: two radii, a rotation and two
                    // flags. A flag is true when its value is not zero within 1e-5. Tokens 10, 20,
                    // 0, 1, 0, 30, 40 give radii 10 by 20, rotation 0, largeArc true, sweep false
                    // and end (30, 40) in the absolute form.
                    var radii = new global::Geometry.Size2D(ParseLength(data[index]), ParseLength(data[index + 1]));
                    var rotation = ParseLength(data[index + 2]);
                    var largeArc = !global::Utilities.Numerics.NumericExtensions.IsZero(ParseLength(data[index + 3]), 1e-05);
                    var sweep = !global::Utilities.Numerics.NumericExtensions.IsZero(ParseLength(data[index + 4]), 1e-05);
                    index += 5;
                    ReadPoint(command == arcTo, data, ref x, ref y, ref index);
                    a.OAKU(radii, largeArc, sweep, new global::Quaratia.Geometry.Vector2D(x, y), rotation);
                }
                else if (upperCommand == closePath)
                {
                    // Closing resets the current point to the subpath start, so a following
                    // relative command is measured from there.
                    a.Close();
                    x = subpathStart.X;
                    y = subpathStart.Y;
                }
                else
                {
                    // Any other command throws NotSupportedException naming it.
                    throw new NotSupportedException(string.Concat(lLQ0.ELQe.ULf1(521200), command, lLQ0.ELQe.ULf1(520340)));
                }

                lastCommand = command;
            }
        }

        /// <summary>
        /// Throws ArgumentException carrying the offending command and the full path text. The
        /// callers' bounds checks depend on it never returning.
        /// </summary>
        private void ThrowInvalidPathData(string a, string b)
        {
            throw new ArgumentException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521236) + a + lLQ0.ELQe.ULf1(34912) + b));
        }

        /// <summary>
        /// a selects absolute reading. In both forms the control point is read first, then the end
        /// point replaces or advances d and e, and c moves forward four tokens.
        /// </summary>
        private static global::Quaratia.Geometry.Vector2D ReadControlPoint(bool a, object b, ref int c, ref double d, ref double e)
        {
            global::Quaratia.Geometry.Vector2D control;
            if (a)
            {
                control = ReadAbsolutePoint(b, ref c);
                MoveAbsolute(b, out d, out e, ref c);
                return control;
            }

            control = ReadRelativePoint(b, d, e, ref c);
            MoveRelative(b, ref d, ref e, ref c);
            return control;
        }

        /// <summary>
        /// Reads one coordinate pair into c and d, replacing them when a is true and adding to them
        /// otherwise, then advances e by two.
        /// </summary>
        private static void ReadPoint(bool a, object b, ref double c, ref double d, ref int e)
        {
            if (a)
            {
                MoveAbsolute(b, out c, out d, ref e);
                return;
            }

            MoveRelative(b, ref c, ref d, ref e);
        }

        /// <summary>
        /// The token array arrives as object and is cast to object[], which works for the string[]
        /// from Tokenize through array covariance. The point is read at b and b + 1, and b moves
        /// past both.
        /// </summary>
        private static global::Quaratia.Geometry.Vector2D ReadAbsolutePoint(object a, ref int b)
        {
            global::Quaratia.Geometry.Vector2D dAPE = new global::Quaratia.Geometry.Vector2D(ParseLength(((object[])a)[b], Unit.px, 1d),
                ParseLength(((object[])a)[b + 1], Unit.px, 1d));
            b += 2;
            return dAPE;
        }

        /// <summary>
        /// Adds the pair at d to the base point (b, c) without changing the base, so several
        /// control points can share the same origin.
        /// </summary>
        private static global::Quaratia.Geometry.Vector2D ReadRelativePoint(object a, double b, double c, ref int d)
        {
            global::Quaratia.Geometry.Vector2D dAPE = new global::Quaratia.Geometry.Vector2D(b + ParseLength(((object[])a)[d], Unit.px, 1d),
                c + ParseLength(((object[])a)[d + 1], Unit.px, 1d));
            d += 2;
            return dAPE;
        }

        /// <summary>
        /// Advances the current point by the pair at d and moves d past the pair.
        /// </summary>
        private static void MoveRelative(object a, ref double b, ref double c, ref int d)
        {
            double e = ParseLength(((object[])a)[d], Unit.px, 1d);
            double f = ParseLength(((object[])a)[d + 1], Unit.px, 1d);
            d += 2;
            b += e;
            c += f;
        }

        /// <summary>
        /// Replaces the current point with the pair at d and moves d past the pair.
        /// </summary>
        private static void MoveAbsolute(object a, out double b, out double c, ref int d)
        {
            double e = ParseLength(((object[])a)[d], Unit.px, 1d);
            double f = ParseLength(((object[])a)[d + 1], Unit.px, 1d);
            d += 2;
            b = e;
            c = f;
        }

        /// <summary>
        /// Needs a non-zero, even token count, or NotSupportedException is thrown. The first pair
        /// starts the figure and each later pair adds a line. Six tokens give a start and two
        /// lines, plus a final line back to the start when c is true.
        /// </summary>
        private void ParsePoints(KAKc.HAKN a, string b, bool c)
        {
            string[] data = Tokenize(b);
            int index = 2;
            int count = data.Length;
            if (count % 2 == 1 || count == 0)
                throw new NotSupportedException(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521310) + b));

            double x = ParseLength(data[0], Unit.px, 1d);
            double y = ParseLength(data[1], Unit.px, 1d);
            a.MAKV(new global::Quaratia.Geometry.Vector2D(x, y));
            for (; index < count; index += 2)
                a.eAKy(new global::Quaratia.Geometry.Vector2D(ParseLength(data[index], Unit.px, 1d), ParseLength(data[index + 1], Unit.px, 1d)));

            if (c)
                a.eAKy(new global::Quaratia.Geometry.Vector2D(x, y));
        }

        /// <summary>
        /// XElement.Value concatenates all descendant text. A null element yields b.
        /// </summary>
        private static string GetElementValue(object a, string b = "")
        {
            return ((XElement)a)?.Value ?? b;
        }

        /// <summary>
        /// Returns b when the attribute is missing.
        /// </summary>
        internal static string GetAttributeValue(object a, string b = "")
        {
            return ((XAttribute)a)?.Value ?? b;
        }

        /// <summary>
        /// A missing attribute or an unrecognized color gives Black, so callers never see a
        /// failure.
        /// </summary>
        internal static KABK.fABu GetColorAttribute(object a, object b)
        {
            XAttribute attribute = ((XElement)a).Attribute((string)b);
            if (attribute != null)
                return ParseColor(attribute.Value);
            return KABK.fABu.Black;
        }

        internal static KABK.fABu ParseColor(object a)
        {
            if (NMAR.hMAC.VMA6(a, out var color))
                return color;
            return KABK.fABu.Black;
        }

        /// <summary>
        /// A missing attribute gives 0. A present one is parsed in px with scale 1.
        /// </summary>
        internal static double GetLength(object a)
        {
            if (a != null)
                return ParseLength(((XAttribute)a).Value, Unit.px, 1d);
            return 0d;
        }

        /// <summary>
        /// Parses a number with an optional two-character unit suffix or "%", then converts it to
        /// unit b. Blank text gives 0. Two suffixes scale by c and c * 0.6, six others go through
        /// UnitSuffixes and UnitFactors, and "%" scales by 0.01. Text that still fails to parse
        /// throws. Example: "3" gives 3 px, or 3 / (4/3) = 2.25 when asked in Unit.pt.
        /// </summary>
        internal static double ParseLength(object a, Unit b = Unit.px, double c = 1d)
        {
            if (string.IsNullOrWhiteSpace((string)a)) return 0d;

            string text = ((string)a).Trim();
            double factor = 1d;
            int length = text.Length;
            // Single-character text has no suffix. For longer text, the last two characters are
            // compared even when they are digits.
            string suffix = length > 1 ? text.Substring(length - 2, 2) : "";

            if (suffix == lLQ0.ELQe.ULf1(521416))
            {
                text = text.Substring(0, length - 2);
                factor = c;
            }
            else if (suffix == lLQ0.ELQe.ULf1(521424))
            {
                text = text.Substring(0, length - 2);
                factor = c * 0.6;
            }
            else if (suffix == lLQ0.ELQe.ULf1(99744) || suffix == lLQ0.ELQe.ULf1(156954) ||
                     suffix == lLQ0.ELQe.ULf1(521408) || suffix == lLQ0.ELQe.ULf1(156946) ||
                     suffix == lLQ0.ELQe.ULf1(521400) || suffix == lLQ0.ELQe.ULf1(375954))
            {
                factor = UnitFactors[UnitSuffixes[suffix]];
                text = text.Substring(0, length - 2);
            }
            else if (text.EndsWith("%"))
            {
                text = text.Substring(0, length - 1);
                factor = 0.01;
            }

            if (!EVXj.StringExtensions.TryParseDouble(text, out double value))
                throw new Exception(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521432) + (string)a));

            // A target unit other than px divides by its factor, converting the px amount into
            // that unit.
            if (b != Unit.px && UnitFactors.ContainsKey(b))
                factor = factor / UnitFactors[b];

            return factor * value;
        }

        /// <summary>
        /// Parses a plain number with an optional "%", so "40%" gives 0.4. Blank text gives 0, and
        /// anything else that does not parse throws.
        /// </summary>
        internal static double ParseNumber(object a, bool b = true)
        {
            if (string.IsNullOrWhiteSpace((string)a)) return 0d;

            string text = ((string)a).Trim();
            double factor = 1d;
            if (text.EndsWith("%"))
            {
                text = text.Substring(0, text.Length - 1);
                factor = 0.01;
            }

            if (EVXj.StringExtensions.TryParseDouble(text, out double value))
                return factor * value;

            throw new Exception(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521432) + (string)a));
        }

        /// <summary>
        /// Tokenizes the text and parses each token as a px length.
        /// </summary>
        internal static double[] ParseNumberList(object a)
        {
            return Tokenize(a).Select(entry => ParseLength(entry, Unit.px, 1d)).ToArray();
        }

        /// <summary>
        /// NaN, values within 1e-5 of zero and negative values all count as empty.
        /// </summary>
        private static bool IsEmptyLength(double a)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsNaN(a)) return true;
            if (global::Utilities.Numerics.NumericExtensions.IsZero(a, 1e-05)) return true;
            return a < 0d;
        }

        /// <summary>
        /// NaN coordinates are replaced by 0.
        /// </summary>
        public static global::Quaratia.Geometry.Vector2D CreatePoint(double a, double b)
        {
            if (global::Utilities.Numerics.NumericExtensions.IsNaN(a)) a = 0d;
            if (global::Utilities.Numerics.NumericExtensions.IsNaN(b)) b = 0d;
            return new global::Quaratia.Geometry.Vector2D(a, b);
        }

        /// <summary>
        /// Empty or negative dimensions become 0, so a negative width or radius produces a
        /// zero-sized shape.
        /// </summary>
        private global::Geometry.Size2D CreateSize(double a, double b)
        {
            if (IsEmptyLength(a)) a = 0d;
            if (IsEmptyLength(b)) b = 0d;
            return new global::Geometry.Size2D(a, b);
        }

        /// <summary>
        /// Splits at spaces and commas and fills x, y, width and height in that order. Missing
        /// fields keep their default(Rect) values, and fields beyond four are ignored.
        /// </summary>
        internal static global::Geometry.Rect ParseViewBox(object a)
        {
            var rect = default(global::Geometry.Rect);
            string[] values = ((string)a).Split(new char[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length != 0) rect.X = ParseLength(values[0], Unit.px, 1d);
            if (values.Length > 1) rect.Y = ParseLength(values[1], Unit.px, 1d);
            if (values.Length > 2) rect.Width = ParseLength(values[2], Unit.px, 1d);
            if (values.Length > 3) rect.Height = ParseLength(values[3], Unit.px, 1d);
            return rect;
        }

        /// <summary>
        /// Builds a filter from its child primitives in document order. Each child node adds one
        /// entry to QMMk, which stays null when the node is not an element or its name matches no
        /// branch. Inputs and results are named slots from filter.RMMf, so a later primitive can
        /// refer to an earlier one's result.
        /// </summary>
        private xMMo.uMMh ParseFilter(XElement a)
        {
            var filter = new xMMo.uMMh();
            for (XNode node = a.FirstNode; node != null; node = node.NextNode)
            {
                var element = node as XElement;
                dMMP.AMM6 primitive = null;
                if (element != null)
                {
                    XAttribute input = element.Attribute(lLQ0.ELQe.ULf1(156946));
                    XAttribute secondInput = element.Attribute(lLQ0.ELQe.ULf1(521490));
                    string name = element.Name.LocalName;

                    if (name == lLQ0.ELQe.ULf1(518768))
                    {
                        var colorMatrix = new OMqV.bMqc();
                        SetFilterInputs(filter, colorMatrix, input, secondInput);
                        XAttribute valuesAttribute = element.Attribute(lLQ0.ELQe.ULf1(521506));
                        if (valuesAttribute != null)
                        {
                            string[] values = Tokenize(GetAttributeValue(valuesAttribute, ""));
                            // The values must be exactly 20 tokens, read row by row into 4 rows of
                            // 5. Token 7 lands in row 1, column 2.
                            if (values.Length != 20)
                                throw new Exception(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(521522) + valuesAttribute.ToString()));

                            int position = 0;
                            colorMatrix.qMq1 = new double[4][];
                            for (int row = 0; row < 4; row++)
                            {
                                var rowValues = new double[5];
                                for (int column = 0; column < 5; column++)
                                    rowValues[column] = ParseNumber(values[position++]);
                                colorMatrix.qMq1[row] = rowValues;
                            }
                        }

                        primitive = colorMatrix;
                    }
                    else if (name == lLQ0.ELQe.ULf1(519204))
                    {
                        var composite = new rMqO.NMqU();
                        SetFilterInputs(filter, composite, input, secondInput);
                        XAttribute modeAttribute = element.Attribute(lLQ0.ELQe.ULf1(521570));
                        if (modeAttribute != null)
                            composite.kMqA = GetAttributeValue(modeAttribute, "").Equals(lLQ0.ELQe.ULf1(521590));
                        XAttribute amountAttribute = element.Attribute(lLQ0.ELQe.ULf1(386840));
                        if (amountAttribute != null)
                            composite.zMqM = ParseNumber(amountAttribute.Value);
                        primitive = composite;
                    }
                    else if (name == lLQ0.ELQe.ULf1(519232))
                    {
                        var offset = new BMqL.RMqq();
                        SetFilterInputs(filter, offset, input, secondInput);
                        double dx = GetLength(element.Attribute(lLQ0.ELQe.ULf1(415012)));
                        double dy = GetLength(element.Attribute(lLQ0.ELQe.ULf1(521606)));
                        offset.nMqF = CreatePoint(dx, dy);
                        primitive = offset;
                    }
                    else if (name == lLQ0.ELQe.ULf1(519110))
                    {
                        var blur = new MMq9.WMqs();
                        SetFilterInputs(filter, blur, input, secondInput);
                        XAttribute deviationAttribute = element.Attribute(lLQ0.ELQe.ULf1(521614));
                        if (deviationAttribute != null)
                            blur.NMqH = ParseNumber(deviationAttribute.Value);
                        primitive = blur;
                    }
                    else if (name == lLQ0.ELQe.ULf1(519160))
                    {
                        var merge = new AMqE.GMqG();
                        for (XNode child = element.FirstNode; child != null; child = child.NextNode)
                        {
                            var mergeNode = child as XElement;
                            // Only child elements with the expected name and an input attribute
                            // contribute. Each one adds the slot returned by RMMf with true.
                            if (mergeNode == null || !mergeNode.Name.LocalName.Equals(lLQ0.ELQe.ULf1(519178)))
                                continue;

                            XAttribute mergeInput = mergeNode.Attribute(lLQ0.ELQe.ULf1(156946));
                            if (mergeInput == null)
                                continue;

                            merge.PMqw.Add(filter.RMMf(GetAttributeValue(mergeInput, ""), true));
                        }

                        primitive = merge;
                    }
                    else if (name == lLQ0.ELQe.ULf1(518840))
                    {
                        var primitiveWithResult = new IMqj.iMqT();
                        SetFilterInputs(filter, primitiveWithResult, input, secondInput);
                        XAttribute modeAttribute = element.Attribute(lLQ0.ELQe.ULf1(521570));
                        if (modeAttribute != null)
                            primitiveWithResult.mMqb(GetAttributeValue(modeAttribute, ""));
                        XAttribute resultAttribute = element.Attribute(lLQ0.ELQe.ULf1(521642));
                        if (resultAttribute != null)
                        {
                            // The result slot and the primitive point at each other, so the slot
                            // records which primitive produces it.
                            var result = filter.RMMf(GetAttributeValue(resultAttribute, ""), true);
                            primitiveWithResult.bMqB = result;
                            result.uMqg = primitiveWithResult;
                        }

                        primitive = primitiveWithResult;
                    }
                }

                filter.QMMk.Add(primitive);
            }

            return filter;
        }

        /// <summary>
        /// Attaches the first input through MMM5, using RMMf with true, and the second through
        /// cMM4, using RMMf with false. Either is skipped when its attribute is missing.
        /// </summary>
        private static void SetFilterInputs(object a, object b, object c, object d)
        {
            if (c != null)
            {
                var input = ((xMMo.uMMh)a).RMMf(GetAttributeValue(c, ""), true);
                ((dMMP.AMM6)b).MMM5(input);
            }

            if (d != null)
            {
                var secondInput = ((xMMo.uMMh)a).RMMf(GetAttributeValue(d, ""), false);
                ((dMMP.AMM6)b).cMM4(secondInput);
            }
        }

        /// <summary>
        /// Tokenizer states. Letter and Digit describe the last character kept, and White follows a
        /// separator or the start of the text. E follows an exponent letter, so a minus right after
        /// it stays in the same number.
        /// </summary>
        private enum PrevToken : int
        {
            Letter = 0,
            Digit = 1,
            White = 2,
            E = 3,
        }

        /// <summary>
        /// Units known to UnitFactors. ParseLength takes one of them as the unit to convert into.
        /// </summary>
        public enum Unit : int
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
            percentage = 9,
        }
    }
}
