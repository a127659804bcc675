/*
 * Reads page metadata XML to size and anchor a page, and rewrites page XML streams before they are
 * rendered. UMya scans a reader for the first quaratia element and fills a hMyZ with width,
 * height, a viewbox rectangle from the style attribute and an anchor. It then calls cMyu to fix
 * the effective size. rMyl and vMyK load XML into an XmlDocument, edit attributes and nodes, and
 * save the result to a new MemoryStream. UMya and rMyl share one loading path through
 * CreateReader, StripDocType, ReadEntities and TMy7: the raw stream is rewound, read as text, its
 * DOCTYPE handled, sanitized and reparsed with a reader that has no XmlResolver.
 */
using Size2D = global::Geometry.Size2D;
using Quaratia.Import;
using pA5n = global::Geometry.Rect;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace QMyS
{
    /// <summary>
    /// Instances come from UMya; Width and Height hold raw page lengths in px and may be zero.
    /// </summary>
    public class hMyZ
    {
        private double height;

        private double width;

        /// <summary>
        /// Rectangle parsed from the style attribute by UMya; cMyu takes its size only when both
        /// Width and Height are zero.
        /// </summary>
        private pA5n? marker;

        /// <summary>
        /// Set by cMyu: false only when it falls back to DefaultSize, true otherwise, including
        /// when the size comes from the marker.
        /// </summary>
        private bool hasSize;

        /// <summary>
        /// Anchor decoded by ParseAnchor from the scrollAnchor attribute; holds default(Position)
        /// until jM1V sets it.
        /// </summary>
        private Position anchor;

        private static readonly Size2D DefaultSize = new Size2D(200.0, 200.0);

        /// <summary>
        /// Filled once by cMyu and never cleared, so later changes to Width, Height or the marker
        /// do not change the size it returns.
        /// </summary>
        private Size2D? cachedSize;

        /// <summary>
        /// Matches a whole DOCTYPE declaration, including an optional bracketed internal subset, so
        /// StripDocType can cut it out.
        /// </summary>
        private static readonly Regex DocTypeRegex = new Regex("<!DOCTYPE[^>\\[]*(\\[[^\\]]*\\])?\\s*>");

        private static readonly Regex DocTypePresentRegex = new Regex("<!DOCTYPE");

        /// <summary>
        /// Detects a DOCTYPE that names an external DTD through SYSTEM or PUBLIC.
        /// </summary>
        private static readonly Regex ExternalDocTypeRegex = new Regex("<!DOCTYPE[^>]*\\b(SYSTEM|PUBLIC)\\b");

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

        [SpecialName]
        public pA5n? SMyJ()
        {
            return marker;
        }

        [SpecialName]
        public void SMy2(pA5n? value)
        {
            marker = value;
        }

        /// <summary>
        /// True unless PlatformEnumExtensions.None reports the anchor as none; ParseAnchor yields
        /// Position.None for scrollAnchor="userdefined", the value rMyl inserts.
        /// </summary>
        [SpecialName]
        public bool AMyz()
        {
            return !l1RN.None(AM1c());
        }

        /// <summary>
        /// Meaningful only after cMyu has run; before that it is false.
        /// </summary>
        [SpecialName]
        public bool qM1r()
        {
            return hasSize;
        }

        [SpecialName]
        private void SetHasSize(bool value)
        {
            hasSize = value;
        }

        [SpecialName]
        public Position AM1c()
        {
            return anchor;
        }

        [SpecialName]
        public void jM1V(Position value)
        {
            anchor = value;
        }

        [SpecialName]
        public static Size2D hM1y()
        {
            return DefaultSize;
        }

        /// <summary>
        /// Works out the page size once and caches it. Zero is judged with a tolerance of 1E-05, so
        /// 0.000001 counts as zero. A missing side copies the other: Width 0 and Height 300 give
        /// 300 x 300. When both are zero, the marker's size is used; without a marker, the 200 x
        /// 200 default is used and hasSize is cleared.
        /// </summary>
        public Size2D cMyu()
        {
            if (cachedSize.HasValue)
            {
                return cachedSize.Value;
            }
            // Assume a real size; only the default fallback below resets this.
            SetHasSize(value: true);
            bool widthIsZero = global::Utilities.Numerics.NumericExtensions.IsZero(Width, 1E-05);
            bool heightIsZero = global::Utilities.Numerics.NumericExtensions.IsZero(Height, 1E-05);
            if (widthIsZero && heightIsZero)
            {
                pA5n? currentMarker = SMyJ();
                if (currentMarker.HasValue)
                {
                    pA5n value = currentMarker.Value;
                    cachedSize = value.Size;
                }
                else
                {
                    SetHasSize(value: false);
                    cachedSize = hM1y();
                }
            }
            else if (widthIsZero)
            {
                cachedSize = new Size2D(Height, Height);
            }
            else if (heightIsZero)
            {
                cachedSize = new Size2D(Width, Width);
            }
            else
            {
                cachedSize = new Size2D(Width, Height);
            }
            return cachedSize.Value;
        }

        /// <summary>
        /// Rewrites a page document read from the given XmlReader and returns it as a new
        /// MemoryStream whose position is left after the written XML. hasRenderingNodes reports
        /// whether any element carries a c attribute, whether or not that attribute was rewritten.
        /// </summary>
        public static Stream vMyK(object stream, Size2D destSize, out bool hasRenderingNodes)
        {
            hasRenderingNodes = false;
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load((XmlReader)stream);
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlNamespaceManager.AddNamespace("quaratia", "http://www.quaratia.com/");
            System.Xml.XmlNode documentElement = xmlDocument.DocumentElement;
            if (documentElement == null)
            {
                return null;
            }
            foreach (System.Xml.XmlNode child in xmlDocument.ChildNodes)
            {
                XmlDeclaration declaration = child as XmlDeclaration;
                if (declaration != null)
                {
                    xmlDocument.RemoveChild(declaration);
                }
            }
            // Elements of type image with a direct text child are flagged with sizeSource="true";
            // elements that already carry sizeSource are skipped, so running this twice adds no
            // duplicate.
            XmlNodeList textNodes = documentElement.SelectNodes("//*[@type='image']", xmlNamespaceManager);
            if (textNodes != null)
            {
                foreach (System.Xml.XmlNode item in textNodes)
                {
                    if (item == null || item.Attributes["sizeSource"] != null)
                    {
                        continue;
                    }
                    bool hasText = false;
                    for (int i = 0; i < item.ChildNodes.Count; i++)
                    {
                        if (item.ChildNodes[i] is XmlText)
                        {
                            hasText = true;
                            break;
                        }
                    }
                    if (hasText)
                    {
                        XmlAttribute sizeSource = xmlDocument.CreateAttribute("sizeSource");
                        sizeSource.Value = "true";
                        item.Attributes.Append(sizeSource);
                    }
                }
            }
            // Any globalVariables elements in the quaratia namespace are removed from the output.
            XmlNodeList removedNodes = documentElement.SelectNodes("//quaratia:globalVariables", xmlNamespaceManager);
            if (removedNodes != null)
            {
                foreach (System.Xml.XmlNode item in removedNodes)
                {
                    if (item != null)
                    {
                        item.ParentNode.RemoveChild(item);
                    }
                }
            }
            // A set destination size is written as an inline style on the root, replacing any
            // style attribute it already had. For example, 640 x 480 gives
            // width:640px;height:480px;overflow:hidden;.
            if (!destSize.IsUnset)
            {
                XmlAttribute styleAttribute = xmlDocument.CreateAttribute("style");
                styleAttribute.Value = string.Format("width:{0}px;height:{1}px;overflow:hidden;", destSize.Width, destSize.Height);
                documentElement.Attributes.Append(styleAttribute);
            }
            // hasRenderingNodes is set from the count of all elements with a c attribute, before
            // the prefix filter below.
            XmlNodeList linkNodes = documentElement.SelectNodes("//*[@c]", xmlNamespaceManager);
            if (linkNodes != null)
            {
                hasRenderingNodes = linkNodes.Count > 0;
                foreach (System.Xml.XmlNode item in linkNodes)
                {
                    // Only values starting with "linking," are rewritten: the 8-character prefix
                    // is cut and the rest appended, so "linking,fade" becomes
                    // "linking/Effects/simple,fade". The attribute is removed and recreated with
                    // the same prefix, local name and namespace, so it ends up last in the
                    // attribute list.
                    XmlAttribute oldAttribute = item?.Attributes["c"];
                    if (oldAttribute == null || !oldAttribute.Value.StartsWith("linking,"))
                    {
                        continue;
                    }
                    item.Attributes.Remove(oldAttribute);
                    XmlAttribute newAttribute = xmlDocument.CreateAttribute(oldAttribute.Prefix, oldAttribute.LocalName, oldAttribute.NamespaceURI);
                    newAttribute.Value = "linking/Effects/simple," + oldAttribute.Value.Substring(8);
                    item.Attributes.Append(newAttribute);
                }
            }
            // The absolute path matches only objects under a quaratia:page root. Each gets an
            // xmlns declaration for the rh1623429894600 prefix unless it already has one; looking
            // up "xmlns" supplies the reserved namespace that xmlns attributes must use.
            XmlNodeList objectNodes = documentElement.SelectNodes("/quaratia:page/quaratia:objects/quaratia:object", xmlNamespaceManager);
            if (objectNodes != null)
            {
                foreach (System.Xml.XmlNode item in objectNodes)
                {
                    XmlAttribute existing = item?.Attributes["xmlns:rh1623429894600"];
                    if (existing != null)
                    {
                        continue;
                    }
                    XmlAttribute namespaceAttribute = xmlDocument.CreateAttribute("xmlns", "rh1623429894600", xmlNamespaceManager.LookupNamespace("xmlns"));
                    namespaceAttribute.Value = "rh1623429894600";
                    item.Attributes.Append(namespaceAttribute);
                }
            }
            Stream obj = new MemoryStream();
            xmlDocument.Save(obj);
            return obj;
        }

        /// <summary>
        /// Adds scrollAnchor="userdefined" only when the root is named quaratia and has no
        /// scrollAnchor yet. In every other case the original stream is returned as it is,
        /// positioned at 0 by CreateReader.
        /// </summary>
        public static Stream rMyl(object metaData)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(CreateReader(metaData));
            new XmlNamespaceManager(xmlDocument.NameTable).AddNamespace("quaratia", "http://www.quaratia.com/");
            System.Xml.XmlNode documentElement = xmlDocument.DocumentElement;
            // The root name check is case-sensitive and uses the qualified name, unlike the
            // case-insensitive search in UMya.
            if (documentElement == null || !documentElement.Name.Equals("quaratia"))
            {
                return (Stream)metaData;
            }
            XmlAttribute xmlAttribute = documentElement.Attributes["scrollAnchor"];
            if (xmlAttribute != null)
            {
                return (Stream)metaData;
            }
            xmlAttribute = xmlDocument.CreateAttribute("scrollAnchor");
            xmlAttribute.Value = "userdefined";
            documentElement.Attributes.Append(xmlAttribute);
            // The edited copy goes into a new MemoryStream positioned after the XML, while
            // metaData itself is left at 0.
            MemoryStream memoryStream = new MemoryStream();
            xmlDocument.Save(memoryStream);
            return memoryStream;
        }

        /// <summary>
        /// Moves the reader forward to the first quaratia element, ignoring case, and reads the
        /// page size in px from it. It throws if the element is never found. The reader is handed
        /// back positioned on that element.
        /// </summary>
        public static hMyZ UMya(object metaDataStream, out System.Xml.XmlReader metaDataReader)
        {
            metaDataReader = CreateReader(metaDataStream);
            while (true)
            {
                if (!metaDataReader.Read())
                {
                    throw new Exception("The page element was not found in the page data.");
                }
                if (metaDataReader.NodeType == XmlNodeType.Element && metaDataReader.Name.Equals("quaratia", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
            }
            // Both sizes are parsed as lengths with px as the unit and 1.0 as the last argument; a
            // missing attribute is passed on to ParseLength as null.
            hMyZ pageInfo = new hMyZ
            {
                Width = global::Quaratia.Import.QuaratiaXmlHandler.ParseLength(metaDataReader.GetAttribute("pageWidth"), global::Quaratia.Import.QuaratiaXmlHandler.Unit.px, 1.0),
                Height = global::Quaratia.Import.QuaratiaXmlHandler.ParseLength(metaDataReader.GetAttribute("pageHeight"), global::Quaratia.Import.QuaratiaXmlHandler.Unit.px, 1.0)
            };
            string attribute = metaDataReader.GetAttribute("style");
            if (!string.IsNullOrEmpty(attribute))
            {
                // The style attribute, when present, becomes the marker rectangle that cMyu falls
                // back on when both sizes are zero.
                pageInfo.SMy2(global::Quaratia.Import.QuaratiaXmlHandler.ParseViewBox(attribute));
            }
            pageInfo.jM1V(ParseAnchor(metaDataReader.GetAttribute("scrollAnchor")));
            // Called here so the cached size and hasSize are fixed from the values just read; the
            // returned size itself is discarded.
            pageInfo.cMyu();
            return pageInfo;
        }

        /// <summary>
        /// Reads the whole stream as text, handles its DOCTYPE, sanitizes it, and builds a fresh
        /// reader over a UTF-8 copy. The stream is rewound before reading and again afterwards, so
        /// the caller's stream is back at 0 when this returns.
        /// </summary>
        private static XmlReader CreateReader(object metaData)
        {
            ((Stream)metaData).Position = 0L;
            string input = EVXj.StringExtensions.SanitizeText(StripDocType(new StreamReader((Stream)metaData).ReadToEnd(), out var ignoreDtd));
            Dictionary<string, string> dictionary = ReadEntities(input, ignoreDtd);
            ((Stream)metaData).Position = 0L;
            foreach (string current in dictionary.Keys)
            {
                // Only escaped references such as "&amp;name;" are replaced, using the entity text
                // read from the internal subset; the key is inserted into the pattern unescaped.
                input = new Regex("&amp;(" + current + ");").Replace(input, dictionary[current]);
            }
            // ignoreDtd from StripDocType chooses Ignore over Parse in the reader settings, the
            // same choice ReadEntities was given.
            System.Xml.XmlReaderSettings settings = TMy7(ignoreDtd, out var parserContext);
            return XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(input)), settings, parserContext);
        }

        /// <summary>
        /// Builds reader settings with no XmlResolver and a new name table. The name table is
        /// shared by a namespace manager that predeclares a fixed set of prefixes, quaratia among
        /// them, and is passed back through parserContext so that documents can use those prefixes
        /// without declaring them. A true argument means DTDs are ignored; false means they are
        /// parsed.
        /// </summary>
        internal static System.Xml.XmlReaderSettings TMy7(bool dtdProcessing, out XmlParserContext parserContext)
        {
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings
            {
                DtdProcessing = (dtdProcessing ? DtdProcessing.Ignore : DtdProcessing.Parse),
                XmlResolver = null,
                NameTable = new System.Xml.NameTable()
            };
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlReaderSettings.NameTable);
            xmlNamespaceManager.AddNamespace("x", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            xmlNamespaceManager.AddNamespace("ns", "http://schemas.microsoft.com/office/infopath/2003/ADOSchema");
            xmlNamespaceManager.AddNamespace("signature", "http://schemas.openxmlformats.org/package/2006/digital-signature");
            xmlNamespaceManager.AddNamespace("quaratia", "http://www.quaratia.com/");
            xmlNamespaceManager.AddNamespace("cust", "http://schemas.microsoft.com/office/2006/metadata/customXsn");
            xmlNamespaceManager.AddNamespace("mapinfo", "http://schemas.microsoft.com/office/2006/metadata/contentType");
            xmlNamespaceManager.AddNamespace("odc", "urn:schemas-microsoft-com:office:odc");
            parserContext = new XmlParserContext(null, xmlNamespaceManager, "", XmlSpace.Default);
            return xmlReaderSettings;
        }

        /// <summary>
        /// Handles three cases. With no DOCTYPE, the text is returned unchanged and ignoreDtd stays
        /// false. A DOCTYPE naming SYSTEM or PUBLIC is cut out everywhere DocTypeRegex matches,
        /// still with ignoreDtd false. A DOCTYPE with only an internal subset is kept, and
        /// ignoreDtd becomes true.
        /// </summary>
        private static string StripDocType(string xml, out bool ignoreDtd)
        {
            ignoreDtd = false;
            if (!DocTypePresentRegex.Match(xml).Success)
            {
                return xml;
            }
            if (ExternalDocTypeRegex.Match(xml).Success)
            {
                return DocTypeRegex.Replace(xml, "");
            }
            ignoreDtd = true;
            return xml;
        }

        /// <summary>
        /// Parses the text once with TMy7's settings. When the result has a document type, that
        /// type is copied into a scratch document whose temp root holds one element per declared
        /// entity, each containing a reference to it. The reference's InnerXml is taken as the
        /// entity text, and entities whose text is empty are left out of the map. Without a
        /// document type, the map is empty.
        /// </summary>
        private static Dictionary<string, string> ReadEntities(string xml, bool dtdProcessing)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlReaderSettings settings = TMy7(dtdProcessing, out var parserContext);
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
            memoryStream.Position = 0L;
            XmlReader reader = XmlReader.Create(memoryStream, settings, parserContext);
            xmlDocument.Load(reader);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            if (xmlDocument.DocumentType == null)
            {
                return dictionary;
            }
            xmlDocument.XmlResolver = null;
            XmlDocument xmlDocument2 = new XmlDocument();
            xmlDocument2.XmlResolver = null;
            global::System.Xml.XmlDeclaration newChild = xmlDocument2.CreateXmlDeclaration("1.0", null, null);
            xmlDocument2.AppendChild(newChild);
            XmlDocumentType newChild2 = xmlDocument2.CreateDocumentType(xmlDocument.DocumentType.Name, xmlDocument.DocumentType.PublicId, xmlDocument.DocumentType.SystemId, xmlDocument.DocumentType.InternalSubset);
            xmlDocument2.AppendChild(newChild2);
            System.Xml.XmlElement xmlElement = xmlDocument2.CreateElement("temp");
            xmlDocument2.AppendChild(xmlElement);
            XmlNamedNodeMap entities = xmlDocument2.DocumentType.Entities;
            for (int i = 0; i < entities.Count; i++)
            {
                System.Xml.XmlElement xmlElement2 = xmlDocument2.CreateElement(entities.Item(i).Name);
                XmlEntityReference xmlEntityReference = xmlDocument2.CreateEntityReference(entities.Item(i).Name);
                xmlElement2.AppendChild(xmlEntityReference);
                xmlElement.AppendChild(xmlElement2);
                if (!string.IsNullOrEmpty(xmlElement2.ChildNodes[0].InnerXml))
                {
                    dictionary.Add(entities.Item(i).Name, xmlElement2.ChildNodes[0].InnerXml);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Returns false when sizeSource is already "true". Otherwise it reads the element's text
        /// with ReadElementString, which moves the reader past the element, and tests that text
        /// against CssRuleRegex.
        /// </summary>
        private static bool IsSizeSource(object reader)
        {
            string attribute = ((XmlReader)reader).GetAttribute("sizeSource");
            if (!(attribute == "true"))
            {
                return global::Quaratia.Import.QuaratiaXmlHandler.CssRuleRegex.Match(((XmlReader)reader).ReadElementString()).Success;
            }
            return false;
        }

        /// <summary>
        /// Turns a scrollAnchor string into Position flags. Empty text gives Center and
        /// "userdefined" gives None; any other text that does not contain scope=Ancestors, Children
        /// or Siblings also gives Center.
        /// </summary>
        private static Position ParseAnchor(string anchorText)
        {
            Position result = Position.Center;
            if (string.IsNullOrEmpty(anchorText))
            {
                return result;
            }
            if (anchorText.Equals("userdefined"))
            {
                return Position.None;
            }
            if (!Regex.Match(anchorText, "scope=(Ancestors|Children|Siblings).*").Success)
            {
                return result;
            }
            // The horizontal part is chosen first and the vertical flag is ORed in after, all by
            // substring tests. For example, "scope=Children;coefficient=1.0;relativeValue=bottom"
            // gives Right | Bottom, while text with neither relativeValue key keeps only the
            // horizontal value.
            if (anchorText.Contains("constantValue=center.vertical"))
            {
                result = Position.Left;
            }
            else if (anchorText.Contains("coefficient=1.0"))
            {
                result = Position.Right;
            }
            else
            {
                result = Position.CenterHorizontal;
            }
            if (anchorText.Contains("relativeValue=center"))
            {
                result |= Position.Top;
            }
            else if (anchorText.Contains("relativeValue=bottom"))
            {
                result |= Position.Bottom;
            }
            return result;
        }
    }
}
