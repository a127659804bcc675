/*
 * Reads a frame description stored as XML, works out its frame size, and rewrites parts of such
 * documents into new streams. Stream input goes through CreateXmlReader, which normalizes the
 * text, expands the DTD's internal entities by text substitution under a character budget, and
 * builds a reader with a preset namespace context. FixPlaceholderMasterElement and ParseFrameType
 * use that reader, while GenerateOWL takes an already-built XmlReader. ParseFrameType builds an
 * HrnL from the first element whose name matches the owl prefix and fixes its cached frame size at
 * once. GenerateOWL and FixPlaceholderMasterElement load the whole document, edit nodes and
 * attributes, and save the result to a new MemoryStream.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using xrnm;
using DrxM;
using erSr;
using hUM;
using l50;
using MathUtilities;
using Quaratia.Platform;
using Ooxml;
using Size = global::Geometry.Size2D;


namespace brnc
{
    /// <summary>
    /// Holds one frame's raw width and height plus its auto-fit data. ParseFrameType fills these in
    /// and then calls GetFrameSize, so the cached size reflects the parsed values.
    /// </summary>
    public class HrnL
    {

        /// <summary>
        /// Raw value from UnitConverter.ParseLength. GetFrameSize treats any value within 1e-05 of
        /// zero as missing.
        /// </summary>
        private double height;

        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        private double width;

        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Set by ParseFrameType only when the pre-auto-fit attribute is non-empty. GetFrameSize
        /// reads it only when both Width and Height are zero.
        /// </summary>
        private UnitSize? sizeBeforeAutoFit = null;
        public UnitSize? SizeBeforeAutoFit { get => sizeBeforeAutoFit; set => sizeBeforeAutoFit = value; }


        /// <summary>
        /// True unless PositionExtensions.None reports the position as none. CalcPosition returns
        /// Position.None only for the XmlManager.strValue attribute value.
        /// </summary>
        public bool HasAutoFit => !PositionExtensions.None(PositionWhichAutoFit);

        private bool autoFit = false;
        /// <summary>
        /// Only GetFrameSize sets this. It is true for every computed size except the DefaultSize
        /// fallback.
        /// </summary>
        public bool AutoFit { get => autoFit; private set => autoFit = value; }

        private Position positionWhichAutoFit;
        public Position PositionWhichAutoFit { get => positionWhichAutoFit; set => positionWhichAutoFit = value; }

        /// <summary>
        /// The 200 by 200 fallback, used when width, height and the pre-auto-fit size are all
        /// missing.
        /// </summary>
        private static readonly Size defaultSize = new Size(200d, 200d);
        public static Size DefaultSize => defaultSize;

        /// <summary>
        /// Null until the first GetFrameSize call. After that, later changes to Width, Height or
        /// SizeBeforeAutoFit no longer affect the returned size.
        /// </summary>
        private Size? frameSize = null;
        /// <summary>
        /// Computes the size once and caches it. A missing side copies the other one: Width 0 and
        /// Height 150 give 150 by 150, while Width 300 and Height 0 give 300 by 300. Two non-zero
        /// sides are used as they are. When both sides are zero, the size comes from
        /// SizeBeforeAutoFit if set, and otherwise from DefaultSize with AutoFit cleared.
        /// </summary>
        public Size GetFrameSize()
        {
            if (!frameSize.HasValue)
            {
                AutoFit = true;
                bool widthIsZero = MathUtil.IsZero(Width, 1e-05);
                bool heightIsZero = MathUtil.IsZero(Height, 1e-05);

                if (widthIsZero && heightIsZero)
                {
                    UnitSize? before = SizeBeforeAutoFit;
                    if (before.HasValue)
                    {
                        frameSize = before.Value.Size;
                    }
                    else
                    {
                        AutoFit = false;
                        frameSize = DefaultSize;
                    }
                }
                else if (widthIsZero)
                {
                    frameSize = new Size(Height, Height);
                }
                else if (heightIsZero)
                {
                    frameSize = new Size(Width, Width);
                }
                else
                {
                    frameSize = new Size(Width, Height);
                }
            }

            return frameSize.Value;
        }

        /// <summary>
        /// The cast requires _reader to be an XmlReader. The out flag reports whether any ImagePath
        /// matched the picture query, whether or not any of them was rewritten.
        /// </summary>
        public static Stream GenerateOWL(object _reader, Size _frameSize, out bool exist)
        {
            exist = false;

            XmlDocument owl = new XmlDocument();
            owl.Load((XmlReader)_reader);
            XmlNamespaceManager ns = new XmlNamespaceManager(owl.NameTable);
            ns.AddNamespace(XmlManager.PrefixOwl, XmlManager.NamespaceOWL);

            XmlNode docElem = owl.DocumentElement;
            if (docElem == null)
                return null;

            foreach (XmlNode node in owl.ChildNodes)
            {
                if (node is XmlDeclaration)
                {
                    owl.RemoveChild(node);
                }
            }
            // The // axis searches the whole document. An element gets the fallback marker only if
            // it has at least one direct text child, so elements holding only child elements are
            // skipped. An existing marker is never overwritten.
            XmlNodeList nodeListPairs = docElem.SelectNodes("//*[self::owl:Text or self::owl:Paragraph]", ns);
            if (nodeListPairs != null)
            {
                foreach (XmlNode node in nodeListPairs)
                {
                    if (node != null && node.Attributes[XmlManager.LabelOwlFontFallback] == null)
                    {
                        bool haveChild = false;
                        for (int i = 0; i < node.ChildNodes.Count; i++)
                        {
                            if (node.ChildNodes[i] is XmlText)
                            {
                                haveChild = true;
                                break;
                            }
                        }

                        if (haveChild)
                        {
                            XmlAttribute attr = owl.CreateAttribute(XmlManager.LabelOwlFontFallback);
                            attr.Value = "useFontFallback";
                            node.Attributes.Append(attr);
                        }
                    }
                }
            }
            // Removes every owl:Settings element that sits directly under an owl:Document element.
            XmlNodeList SettingList = docElem.SelectNodes("//owl:Document/owl:Settings", ns);
            if (SettingList != null)
            {
                foreach (XmlNode node in SettingList)
                {
                    XmlNode parent = node as XmlNode;
                    if (parent == null)
                        continue;

                    parent.ParentNode.RemoveChild(parent);
                }
            }
            // Records the size in inches as "width in height in". For example, 300 by 150 becomes
            // "300in 150in". A zero size adds no attribute.
            if (!_frameSize.IsZero)
            {
                XmlAttribute width = owl.CreateAttribute("widthBeforeAutoFit");
                width.Value = string.Format("{0}in {1}in", _frameSize.Width, _frameSize.Height);
                docElem.Attributes.Append(width);
            }
            // Selects ImagePath elements found under Style//Images of an owl:Group that has an
            // owl:Picture child, where the group's immediate element siblings on both sides are
            // not owl:Picture elements.
            XmlNodeList pictureList = docElem.SelectNodes("//owl:Group[owl:Picture and not(following-sibling::*[1][self::owl:Picture]) and not(preceding-sibling::*[1][self::owl:Picture])]/owl:Style//owl:Images/owl:ImagePath", ns);
            if (pictureList != null)
            {
                exist = pictureList.Count > 0;

                foreach (XmlNode node in pictureList)
                {

                    XmlNode tmp = node as XmlNode;
                    XmlAttribute value = tmp == null ? null : tmp.Attributes["base64"];

                    if (value != null)
                    {
                        // Only base64 values that start with XmlManager.stringBase64 are
                        // rewritten. All other values are left untouched.
                        if (!value.Value.StartsWith(XmlManager.stringBase64))
                            continue;

                        _ = node.Attributes.Remove(value);

                        // The attribute is recreated with the same prefix, local name and
                        // namespace. Its new value is XmlManager.proType followed by the old value
                        // minus its first eight characters. Appending moves it to the end of the
                        // attribute list.
                        XmlAttribute Attribute = owl.CreateAttribute(value.Prefix, value.LocalName, value.NamespaceURI);
                        Attribute.Value = (XmlManager.proType + value.Value.Substring(8));

                        _ = node.Attributes.Append(Attribute);
                    }
                }
            }
            XmlNodeList colorListIndex = docElem.SelectNodes("//owl:Gradient/owl:Color", ns);

            if (colorListIndex != null)
            {
                foreach (XmlNode node in colorListIndex)
                {
                    // Color elements that already have an index attribute are skipped. Each of the
                    // others gets an attribute named by Ooxml.Configuration constants, whose
                    // namespace is looked up in ns by prefix.
                    XmlAttribute value = node == null ? null : node.Attributes["index"];
                    if (value == null)
                    {
                        XmlAttribute attrColorIndex = owl.CreateAttribute(Ooxml.Configuration.PrefixColorAlpha, Ooxml.Configuration.AttributeColor, ns.LookupNamespace(Ooxml.Configuration.PrefixColorAlpha));
                        attrColorIndex.Value = Ooxml.Configuration.AttributeAlpha1;
                        _ = node.Attributes.Append(attrColorIndex);
                    }
                }
            }
            // Save leaves the stream positioned at the end of the written data, so a reader must
            // rewind it first.
            MemoryStream result = new MemoryStream();
            owl.Save(result);

            return result;
        }

        /// <summary>
        /// _reader must be a Stream. The root gets the horizontal-sizing attribute set to
        /// XmlManager.strValue, which CalcPosition maps to Position.None when the document is
        /// parsed again. If nothing changes, the original stream comes back, left at position 0 by
        /// CreateXmlReader. Otherwise a new stream of the normalized, entity-expanded text is
        /// returned.
        /// </summary>
        public static Stream FixPlaceholderMasterElement(object _reader)
        {
            XmlDocument owl = new XmlDocument();
            XmlReader reader = CreateXmlReader(_reader);

            owl.Load(reader);

            XmlNamespaceManager ns = new XmlNamespaceManager(owl.NameTable);
            ns.AddNamespace(XmlManager.PrefixOwl, XmlManager.NamespaceOWL);

            XmlNode docElem = owl.DocumentElement;

            // The root's qualified name is compared with the prefix string itself.
            if (docElem == null || !docElem.Name.Equals(XmlManager.PrefixOwl))
                return (Stream)_reader;

            XmlAttribute attrCanResize = docElem.Attributes[XmlManager.AttrHorizontalSizing];

            if (attrCanResize != null)
                return (Stream)_reader;

            attrCanResize = owl.CreateAttribute(XmlManager.AttrHorizontalSizing);
            attrCanResize.Value = XmlManager.strValue;
            _ = docElem.Attributes.Append(attrCanResize);

            MemoryStream result = new MemoryStream();
            owl.Save(result);
            return result;
        }



        /// <summary>
        /// Scans forward and returns on the first element whose name equals the owl prefix,
        /// ignoring case. The out reader stays positioned on that element. The method throws if the
        /// document has no such element.
        /// </summary>
        public static HrnL ParseFrameType(object _reader, out XmlReader reader)
        {
            reader = CreateXmlReader(_reader);
            HrnL frameType = null;
            string strWidth = null;

            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                if (!reader.Name.Equals(brnc.XmlManager.PrefixOwl, StringComparison.InvariantCultureIgnoreCase))
                    continue;

                frameType = new HrnL();
                frameType.Width = UnitConverter.ParseLength(reader.GetAttribute(XmlManager.AttrWidth), UnitConverter.Unit.px, 1d);
                frameType.Height = UnitConverter.ParseLength(reader.GetAttribute(XmlManager.AttrHeight), UnitConverter.Unit.px, 1d);

                strWidth = reader.GetAttribute(brnc.XmlManager.AttrWidthBeforeAutoFit);
                if (!string.IsNullOrEmpty(strWidth))
                {
                    var size = UnitConverter.ParseSize(strWidth);
                    frameType.SizeBeforeAutoFit = size;
                }

                // GetFrameSize is called here so that AutoFit and the cached size are settled
                // before the caller sees the object.
                frameType.PositionWhichAutoFit = CalcPosition(reader.GetAttribute(XmlManager.AttrHorizontalSizing));
                frameType.GetFrameSize();

                return frameType;
            }

            throw new Exception("The document has no frame element.");
        }

        /// <summary>
        /// Requires a seekable Stream, since it rewinds the input twice. The text is read and
        /// decoded, then its entity expansions are gathered. Each entity reference is then replaced
        /// in the text before a reader is built over the result.
        /// </summary>
        private static XmlReader CreateXmlReader(object _reader)
        {
            Stream input = (Stream)_reader;
            input.Position = 0;

            bool useFontFallback;
            string content = TextUtil.Normalize(DecodeEntities(new StreamReader(input).ReadToEnd(), out useFontFallback));

            Dictionary<string, string> entities = ParseAllEntitiesFromContent(content, useFontFallback);
            input.Position = 0;

            XmlParserContext context;
            XmlReaderSettings setting = GetReaderSettingFromUseFontFallback(useFontFallback, out context);

            // A running total shared by all substitutions. A limit of 0 disables the check. For
            // example, three references to a 1000-character entity add 3000 to the total.
            long expandedCharacters = 0;
            foreach (string key in entities.Keys)
            {
                string replacement = entities[key];
                content = new Regex(XmlManager.EntityStart + key + XmlManager.EntityEnd).Replace(content, match =>
                {
                    expandedCharacters += replacement.Length;
                    if (setting.MaxCharactersFromEntities > 0 && expandedCharacters > setting.MaxCharactersFromEntities)
                    {
                        throw new XmlException("The document expands entities to more characters than allowed.");
                    }
                    return match.Result(replacement);
                });
            }

            // The shared parser context predeclares the namespace prefixes, so elements such as
            // owl ones resolve even without declarations in the text.
            return XmlReader.Create(new MemoryStream(UTF8Encoding.UTF8.GetBytes(content)), setting, context);
        }

        /// <summary>
        /// With no DOCTYPE matching the padding pattern, the text comes back unchanged and the flag
        /// stays false. If the void-element pattern also matches, every DecodeEntitiesVoidElement
        /// match is stripped and the flag still stays false. Only the remaining case sets the flag,
        /// which switches later parsing to DtdProcessing.Ignore.
        /// </summary>
        private static string DecodeEntities(object _content, out bool _useFontFallback)
        {
            string Content = (string)_content;

            _useFontFallback = false;
            if (!DecodeEntitiesPadding.Match(Content).Success)
            {
                return Content;
            }
            if (DecodeEntitiesVoidElementPattern.Match(Content).Success)
            {
                Content = DecodeEntitiesVoidElement.Replace(Content, "");
                return Content;
            }

            _useFontFallback = true;
            return Content;
        }


        /// <summary>
        /// A true flag ignores the DTD, and a false flag parses it. With the resolver null, no
        /// external resources are fetched. Each call builds a fresh NameTable, which the namespace
        /// manager shares, with seven prefixes predeclared and an empty xml:lang.
        /// </summary>
        internal static XmlReaderSettings GetReaderSettingFromUseFontFallback(bool _use, out XmlParserContext context)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = _use ? DtdProcessing.Ignore : DtdProcessing.Parse;
            settings.XmlResolver = null;
            settings.NameTable = new NameTable();

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(settings.NameTable);
            nsmgr.AddNamespace(XmlManager.Prefixdc, XmlManager.NamespaceDC);
            nsmgr.AddNamespace(XmlManager.PrefixRdf, XmlManager.NamespaceRdf);
            nsmgr.AddNamespace(XmlManager.PrefixCc, XmlManager.NamespaceCC);
            nsmgr.AddNamespace(XmlManager.PrefixOwl, XmlManager.NamespaceOWL);
            nsmgr.AddNamespace(XmlManager.PrefixX, XmlManager.NamespaceX);
            nsmgr.AddNamespace(XmlManager.PrefixXlink, XmlManager.NamespaceXlink);
            nsmgr.AddNamespace(XmlManager.PrefixXsi, XmlManager.NamespaceXsi);

            context = new XmlParserContext(null, nsmgr, "", XmlSpace.Default);

            return settings;
        }

        private static readonly Regex DecodeEntitiesVoidElement = new Regex("&#x2\\);");
        private static readonly Regex DecodeEntitiesPadding = new Regex("<!DOCTYPE[^<>]*\\'[^<>]*/\\'[^<>]*/\\'[^<>]*>");
        private static readonly Regex DecodeEntitiesVoidElementPattern = new Regex("&#x2[^;]");
        /// <summary>
        /// Parses the text once only to obtain its DOCTYPE and returns an empty map if there is
        /// none. It then builds a probe document holding the same DOCTYPE and one element per
        /// parsed entity, each containing a reference to that entity. The parser expands each
        /// reference, so an element's InnerXml gives the full expansion. For example, with a as
        /// "x&amp;b;" and b as "y", the probe element a holds "xy".
        /// </summary>
        private static Dictionary<string, string> ParseAllEntitiesFromContent(object _content, bool _useFontFallback)
        {
            XmlDocument doc = new XmlDocument();

            XmlReaderSettings settings;
            XmlParserContext context;
            settings = GetReaderSettingFromUseFontFallback(_useFontFallback, out context);

            MemoryStream stream = new MemoryStream(UTF8Encoding.UTF8.GetBytes((string)_content));
            stream.Position = 0;
            XmlReader readerFontFallback = XmlReader.Create(stream, settings, context);
            doc.Load(readerFontFallback);

            Dictionary<string, string> entitiesDic = new Dictionary<string, string>();
            if (doc.DocumentType == null)
            {
                return entitiesDic;
            }
            doc.XmlResolver = null;

            XmlNamedNodeMap entities = doc.DocumentType.Entities;
            List<string> entityNames = new List<string>();
            StringBuilder probe = new StringBuilder();
            probe.Append(doc.DocumentType.OuterXml);
            probe.Append("<RootNode>");
            for (int i = 0; i < entities.Count; i++)
            {
                XmlEntity entity = entities.Item(i) as XmlEntity;
                // Entities with a notation are unparsed, so they get no probe element.
                if (entity == null || entity.NotationName != null)
                    continue;

                entityNames.Add(entity.Name);
                probe.Append('<').Append(entity.Name).Append(">&").Append(entity.Name).Append(";</").Append(entity.Name).Append('>');
            }
            probe.Append("</RootNode>");

            XmlDocument doc1 = new XmlDocument();
            doc1.XmlResolver = null;
            doc1.Load(XmlReader.Create(new StringReader(probe.ToString()), settings, context));

            XmlNode rootNode = doc1.DocumentElement;
            // Child i pairs with entityNames[i] because both were appended in the same order.
            // Empty expansions are left out, so their references stay in the text.
            for (int i = 0; i < entityNames.Count && i < rootNode.ChildNodes.Count; i++)
            {
                string expanded = rootNode.ChildNodes[i].InnerXml;
                if (!string.IsNullOrEmpty(expanded))
                {
                    entitiesDic.Add(entityNames[i], expanded);
                }
            }
            return entitiesDic;
        }

        /// <summary>
        /// Returns false when the fallback marker is present. Otherwise it reads the element's text
        /// content, which moves the reader past the element, and tests that text against
        /// UnitConverter.ResizePattern.
        /// </summary>
        private static bool CanResize(XmlReader reader)
        {
            string sizingBehaviorValue = reader.GetAttribute(brnc.XmlManager.LabelOwlFontFallback);

            if (sizingBehaviorValue != null && sizingBehaviorValue.Equals("useFontFallback"))
            {
                return false;
            }
            else
            {
                return UnitConverter.ResizePattern.Match(reader.ReadElementString()).Success;
            }
        }


        /// <summary>
        /// An empty value gives Center, and XmlManager.strValue gives None. A value that does not
        /// end in "ic" followed by one to three digits without a leading zero also gives Center.
        /// Otherwise the value is combined from horizontal and vertical flags. For example, "liti
        /// ic50" gives Left|Top, and "ic50" gives CenterHorizontal|CenterVertical.
        /// </summary>
        private static Position CalcPosition(string _position)
        {
            Position result = Position.Center;
            if (string.IsNullOrEmpty(_position))
            {
                return result;
            }
            if (_position.Equals(XmlManager.strValue))
            {
                return Position.None;
            }
            if (!System.Text.RegularExpressions.Regex.Match(_position, "ic([1-9][0-9]?[0-9]?|100)$").Success)
            {
                return result;
            }

            // "li" is checked before "ri", so a value containing both gives Left. In the same way,
            // "ti" wins over "bi" below.
            if (_position.Contains("li"))
            {
                result = Position.Left;
            }
            else if (_position.Contains("ri"))
            {
                result = Position.Right;
            }
            else
            {
                result = Position.CenterHorizontal;
            }

            if (_position.Contains("ti"))
            {
                result = (result | Position.Top);
            }
            else if (_position.Contains("bi"))
            {
                result = (result | Position.Bottom);
            }
            else
            {
                result = (result | Position.CenterVertical);
            }

            return result;
        }
    }
}
