/*
 * Loads an XML image description from a stream and rewrites it for rendering. CreateReader is the
 * shared entry point: it rewinds the source stream, strips or flags a doctype, expands internal
 * entities found by ReadEntities through plain text substitution, and returns a reader over the
 * resulting UTF-8 text with a fixed namespace context. Load walks that reader to the first
 * matching element, fills an SvgImage from its attributes and calls GetSize, which derives and
 * caches the size. PrepareForRendering and EnsureAspectRatio load a whole document, edit its nodes
 * and attributes, and return a new MemoryStream, or in some cases null or the original stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Quaratia.Platform;

namespace SvgImport
{
    public class SvgImage
    {

        private double height;

        private double width;

        /// <summary>
        /// Optional box taken from the element's attribute in Load; GetSize uses it only when both
        /// Width and Height are effectively zero.
        /// </summary>
        private gxqi.Qxqy? viewBox;

        /// <summary>
        /// Set only by GetSize: false when neither width, height nor ViewBox gave a size and
        /// DefaultSize was used instead.
        /// </summary>
        private bool isSizeDefined;

        private Position alignment;

        private static readonly global::Quaratia.SizeD defaultSize;

        /// <summary>
        /// Cache filled by the first GetSize call; later changes to Width, Height or ViewBox do not
        /// alter the cached value.
        /// </summary>
        private global::Quaratia.SizeD? size;

        private static readonly Regex DoctypeRegex;

        private static readonly Regex DoctypePresentRegex;

        private static readonly Regex DeclarationsRegex;

        /// <summary>
        /// The three regular expressions are built once per type and shared by every StripDoctype
        /// call; the fallback size is 200 by 200.
        /// </summary>
        static SvgImage()
        {
            VxDz.txDm.oWct5B();
            DoctypeRegex = new Regex(wxDc.FxDB.bJku(528898));
            DoctypePresentRegex = new Regex(wxDc.FxDB.bJku(529026));
            DeclarationsRegex = new Regex(wxDc.FxDB.bJku(529044));
            defaultSize = new global::Quaratia.SizeD(200d, 200d);
        }

        public SvgImage()
        {
            VxDz.txDm.oWct5B();
        }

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

        public gxqi.Qxqy? ViewBox
        {
            get
            {
                return viewBox;
            }
            set
            {
                viewBox = value;
            }
        }

        /// <summary>
        /// Negates G2e.a2K.None for the current Alignment; ParseAlignment returns Position.None for
        /// exactly one attribute value, the same value EnsureAspectRatio writes.
        /// </summary>
        public bool HasAlignment
        {
            get
            {
                return !G2e.a2K.None(Alignment);
            }
        }

        public bool IsSizeDefined
        {
            get
            {
                return isSizeDefined;
            }
            private set
            {
                isSizeDefined = value;
            }
        }

        public Position Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }

        public static global::Quaratia.SizeD DefaultSize
        {
            get
            {
                return defaultSize;
            }
        }

        /// <summary>
        /// The first call picks a size and caches it; a dimension counts as missing when it is
        /// within 1E-05 of zero. For example, width 0 and height 50 gives 50 by 50, width 80 and
        /// height 0 gives 80 by 80, both zero with a ViewBox gives the box's size, and both zero
        /// without one gives 200 by 200 with IsSizeDefined false.
        /// </summary>
        public global::Quaratia.SizeD GetSize()
        {
            if (!size.HasValue)
            {
                // Assumed true and cleared only on the DefaultSize branch below.
                IsSizeDefined = true;
                bool noWidth = global::Shared.Numerics.NumberExtensions.IsZero(Width, 1E-05);
                bool noHeight = global::Shared.Numerics.NumberExtensions.IsZero(Height, 1E-05);
                if (noWidth && noHeight)
                {
                    gxqi.Qxqy? box = ViewBox;
                    if (box.HasValue)
                    {
                        size = box.Value.Size;
                    }
                    else
                    {
                        IsSizeDefined = false;
                        size = DefaultSize;
                    }
                }
                else if (noWidth)
                {
                    size = new global::Quaratia.SizeD(Height, Height);
                }
                else if (noHeight)
                {
                    size = new global::Quaratia.SizeD(Width, Width);
                }
                else
                {
                    size = new global::Quaratia.SizeD(Width, Height);
                }
            }
            return size.Value;
        }

        /// <summary>
        /// The caller must pass an XmlReader as source, for example the one Load returns through
        /// its out parameter. hasReferences reports whether the reference query matched any node at
        /// all, whether or not that node's value was rewritten. The returned MemoryStream is left
        /// at the end of the saved content, so a reader must rewind it.
        /// </summary>
        public static Stream PrepareForRendering(object source, global::Quaratia.SizeD targetSize, out bool hasReferences)
        {
            hasReferences = false;
            XmlDocument document = new XmlDocument();
            document.Load((XmlReader)source);
            XmlNamespaceManager namespaces = new XmlNamespaceManager(document.NameTable);
            // This prefix mapping exists only for the XPath queries below; it does not change the
            // document.
            namespaces.AddNamespace(wxDc.FxDB.bJku(529060), wxDc.FxDB.bJku(442158));
            XmlNode root = document.DocumentElement;
            if (root == null)
            {
                return null;
            }

            foreach (object child in document.ChildNodes)
            {
                XmlDeclaration declaration = child as XmlDeclaration;
                if (declaration != null)
                {
                    document.RemoveChild(declaration);
                }
            }

            // Elements matched here that lack the attribute but hold at least one direct text
            // child get that attribute with a fixed value; elements with only child elements are
            // left alone.
            XmlNodeList textElements = root.SelectNodes(wxDc.FxDB.bJku(529070), namespaces);
            if (textElements != null)
            {
                foreach (object item in textElements)
                {
                    XmlNode element = item as XmlNode;
                    if (element != null && element.Attributes[wxDc.FxDB.bJku(215044)] == null)
                    {
                        bool hasText = false;
                        for (int index = 0; index < element.ChildNodes.Count; index++)
                        {
                            if (element.ChildNodes[index] is XmlText)
                            {
                                hasText = true;
                                break;
                            }
                        }
                        if (hasText)
                        {
                            XmlAttribute spaceAttribute = document.CreateAttribute(wxDc.FxDB.bJku(215044));
                            spaceAttribute.Value = wxDc.FxDB.bJku(72534);
                            element.Attributes.Append(spaceAttribute);
                        }
                    }
                }
            }

            // Each matched node is detached from its parent, so it and its whole subtree disappear
            // from the saved output.
            XmlNodeList removedNodes = root.SelectNodes(wxDc.FxDB.bJku(529116), namespaces);
            if (removedNodes != null)
            {
                foreach (object item in removedNodes)
                {
                    XmlNode node = item as XmlNode;
                    if (node != null)
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            }

            // Only a fully defined target size is written. XmlAttributeCollection.Append replaces
            // an existing root attribute of the same name, so any box already in the source is
            // overwritten by the width and height formatted here.
            if (!targetSize.HasUndefined)
            {
                XmlAttribute viewBoxAttribute = document.CreateAttribute(wxDc.FxDB.bJku(529178));
                viewBoxAttribute.Value = string.Format(wxDc.FxDB.bJku(529196), targetSize.Width, targetSize.Height);
                root.Attributes.Append(viewBoxAttribute);
            }

            XmlNodeList referencingNodes = root.SelectNodes(wxDc.FxDB.bJku(529222), namespaces);
            if (referencingNodes != null)
            {
                hasReferences = referencingNodes.Count > 0;
                foreach (object item in referencingNodes)
                {
                    XmlNode node = item as XmlNode;
                    XmlAttribute reference = (node != null) ? node.Attributes[wxDc.FxDB.bJku(529268)] : null;
                    // Nodes without the attribute, or whose value lacks the expected prefix, are
                    // skipped.
                    if (reference == null || !reference.Value.StartsWith(wxDc.FxDB.bJku(529292)))
                    {
                        continue;
                    }
                    node.Attributes.Remove(reference);
                    // The attribute is rebuilt with the same prefix, local name and namespace, and
                    // only its value changes: the first eight characters are dropped and replaced
                    // by another fixed prefix.
                    XmlAttribute replacement = document.CreateAttribute(reference.Prefix, reference.LocalName, reference.NamespaceURI);
                    replacement.Value = wxDc.FxDB.bJku(529312) + reference.Value.Substring(8);
                    node.Attributes.Append(replacement);
                }
            }

            // Matched nodes missing the attribute get a namespaced attribute whose namespace URI
            // comes from the manager above; nodes that already have it are unchanged.
            XmlNodeList attributedNodes = root.SelectNodes(wxDc.FxDB.bJku(529336), namespaces);
            if (attributedNodes != null)
            {
                foreach (object item in attributedNodes)
                {
                    XmlNode node = item as XmlNode;
                    XmlAttribute existing = (node != null) ? node.Attributes[wxDc.FxDB.bJku(529380)] : null;
                    if (existing == null)
                    {
                        XmlAttribute added = document.CreateAttribute(wxDc.FxDB.bJku(271280), wxDc.FxDB.bJku(270592), namespaces.LookupNamespace(wxDc.FxDB.bJku(271280)));
                        added.Value = wxDc.FxDB.bJku(271290);
                        node.Attributes.Append(added);
                    }
                }
            }

            MemoryStream result = new MemoryStream();
            document.Save(result);
            return result;
        }

        /// <summary>
        /// The source stream is returned untouched when the root element has a different name or
        /// already carries the attribute. CreateReader rewinds it to position 0 after reading, so
        /// the caller receives it from the start. Otherwise a new stream is returned, holding the
        /// attribute with the same value that ParseAlignment maps to Position.None.
        /// </summary>
        public static Stream EnsureAspectRatio(object source)
        {
            XmlDocument document = new XmlDocument();
            XmlReader reader = CreateReader(source);
            document.Load(reader);
            XmlNode root = document.DocumentElement;
            if (root == null || !root.Name.Equals(wxDc.FxDB.bJku(529060)))
            {
                return (Stream)source;
            }
            if (root.Attributes[wxDc.FxDB.bJku(529402)] != null)
            {
                return (Stream)source;
            }
            XmlAttribute aspectAttribute = document.CreateAttribute(wxDc.FxDB.bJku(529402));
            aspectAttribute.Value = wxDc.FxDB.bJku(271380);
            root.Attributes.Append(aspectAttribute);
            MemoryStream result = new MemoryStream();
            document.Save(result);
            return result;
        }

        /// <summary>
        /// Only the first element whose name matches case-insensitively is read. The reader is
        /// handed back positioned on that element, so the caller can keep using it. If no such
        /// element exists, a plain Exception is thrown.
        /// </summary>
        public static SvgImage Load(object source, out XmlReader reader)
        {
            reader = CreateReader(source);
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element || !reader.Name.Equals(wxDc.FxDB.bJku(529060), StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                SvgImage image = new SvgImage();
                // Width and height go through uxaH.pxad.sWxp with unit px and factor 1; an absent
                // attribute reaches it as null.
                image.Width = uxaH.pxad.sWxp(reader.GetAttribute(wxDc.FxDB.bJku(80840)), uxaH.pxad.Unit.px, 1d);
                image.Height = uxaH.pxad.sWxp(reader.GetAttribute(wxDc.FxDB.bJku(80854)), uxaH.pxad.Unit.px, 1d);
                string viewBoxText = reader.GetAttribute(wxDc.FxDB.bJku(529178));
                // A missing or empty box attribute leaves ViewBox null, so GetSize falls back to
                // width, height or DefaultSize.
                if (!string.IsNullOrEmpty(viewBoxText))
                {
                    image.ViewBox = new gxqi.Qxqy?(uxaH.pxad.YWaw(viewBoxText));
                }
                image.Alignment = ParseAlignment(reader.GetAttribute(wxDc.FxDB.bJku(529402)));
                // Called here so that the size is cached and IsSizeDefined is set before the
                // caller reads either of them.
                image.GetSize();
                return image;
            }
            throw new Exception(wxDc.FxDB.bJku(529444));
        }

        /// <summary>
        /// Source must be a seekable Stream. The text passes through three steps in order:
        /// StripDoctype, then CleanText, then entity expansion. Each entity from ReadEntities is
        /// replaced through a regex built around its name, and the returned reader parses the
        /// rewritten UTF-8 bytes rather than the original stream.
        /// </summary>
        private static XmlReader CreateReader(object source)
        {
            Stream stream = (Stream)source;
            bool ignoreDtd;
            // Rewound before reading so that a stream already consumed by an earlier call is read
            // in full, then rewound again afterwards for callers that keep using it.
            stream.Position = 0L;
            string text = global::MelsaVan.StringExtensions.CleanText(StripDoctype(new StreamReader(stream).ReadToEnd(), out ignoreDtd));
            Dictionary<string, string> entities = ReadEntities(text, ignoreDtd);
            stream.Position = 0L;
            foreach (string name in entities.Keys)
            {
                Regex entityRegex = new Regex(wxDc.FxDB.bJku(32352) + name + wxDc.FxDB.bJku(210826));
                text = entityRegex.Replace(text, entities[name]);
            }
            XmlParserContext context;
            XmlReaderSettings settings = CreateReaderSettings(ignoreDtd, out context);
            return XmlReader.Create(new MemoryStream(Encoding.UTF8.GetBytes(text)), settings, context);
        }

        /// <summary>
        /// Shared by CreateReader and ReadEntities so that both parse with the same rules. With a
        /// null XmlResolver no external DTDs or entities are fetched. The seven prefix mappings in
        /// the parser context let prefixed names resolve even when the source does not declare
        /// them.
        /// </summary>
        internal static XmlReaderSettings CreateReaderSettings(bool ignoreDtd, out XmlParserContext context)
        {
            XmlNamespaceManager namespaces;

            var settings = new XmlReaderSettings
            {
                DtdProcessing = (ignoreDtd ? DtdProcessing.Ignore : DtdProcessing.Parse),
                NameTable = new NameTable(),
                XmlResolver = null
            };
            namespaces = new XmlNamespaceManager(settings.NameTable);
            namespaces.AddNamespace(wxDc.FxDB.bJku(529486), wxDc.FxDB.bJku(529506));
            namespaces.AddNamespace(wxDc.FxDB.bJku(529596), wxDc.FxDB.bJku(529616));
            namespaces.AddNamespace(wxDc.FxDB.bJku(529720), wxDc.FxDB.bJku(442214));
            namespaces.AddNamespace(wxDc.FxDB.bJku(529060), wxDc.FxDB.bJku(442158));
            namespaces.AddNamespace(wxDc.FxDB.bJku(529734), wxDc.FxDB.bJku(529744));
            namespaces.AddNamespace(wxDc.FxDB.bJku(282632), wxDc.FxDB.bJku(529834));
            namespaces.AddNamespace(wxDc.FxDB.bJku(529898), wxDc.FxDB.bJku(529906));
            // The context has no base name table of its own, an empty xml:lang and default
            // whitespace handling.
            context = new XmlParserContext(null, namespaces, "", XmlSpace.Default);
            return settings;
        }

        /// <summary>
        /// There are three outcomes: with no doctype the text is returned unchanged; with a doctype
        /// that DeclarationsRegex does not match, the text is unchanged but ignoreDtd tells the
        /// parser to skip the DTD; otherwise every DoctypeRegex match is removed and the DTD is
        /// parsed normally.
        /// </summary>
        private static string StripDoctype(string text, out bool ignoreDtd)
        {
            ignoreDtd = false;
            if (!DoctypePresentRegex.Match(text).Success)
            {
                return text;
            }
            if (!DeclarationsRegex.Match(text).Success)
            {
                ignoreDtd = true;
                return text;
            }
            return DoctypeRegex.Replace(text, "");
        }

        /// <summary>
        /// Returns an empty dictionary when the parsed text has no document type. Otherwise each
        /// entity's expanded markup is obtained by letting XmlDocument resolve a reference to it
        /// inside a scratch document.
        /// </summary>
        private static Dictionary<string, string> ReadEntities(string text, bool ignoreDtd)
        {
            XmlDocument document;
            XmlReaderSettings settings;
            XmlParserContext context;
            Dictionary<string, string> entities;
            XmlDocument expansion;
            XmlDeclaration declaration;
            XmlDocumentType documentType;
            XmlElement container, entityElement;
            XmlNamedNodeMap entityMap;
            XmlEntityReference entityReference;
            int index;

            document = new XmlDocument();
            settings = CreateReaderSettings(ignoreDtd, out context);
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(text))
            {
                Position = 0L
            };
            var reader = XmlReader.Create(stream, settings, context);
            document.Load(reader);
            entities = new Dictionary<string, string>();
            if (document.DocumentType == null)
            {
                return entities;
            }
            document.XmlResolver = null;
            expansion = new XmlDocument
            {
                XmlResolver = null
            };
            declaration = expansion.CreateXmlDeclaration(wxDc.FxDB.bJku(352734), null, null);
            expansion.AppendChild(declaration);
            // The copy keeps the original name, identifiers and internal subset, so the scratch
            // document declares the same entities.
            documentType = expansion.CreateDocumentType(document.DocumentType.Name, document.DocumentType.PublicId, document.DocumentType.SystemId, document.DocumentType.InternalSubset);
            expansion.AppendChild(documentType);
            container = expansion.CreateElement(wxDc.FxDB.bJku(529974));
            expansion.AppendChild(container);
            entityMap = expansion.DocumentType.Entities;
            // For each declared entity, an element named after it wraps an entity reference. The
            // InnerXml of that reference is the expanded text, and entities that expand to nothing
            // are left out of the dictionary.
            for (index = 0; index < entityMap.Count; index++)
            {
                entityElement = expansion.CreateElement(entityMap.Item(index).Name);
                entityReference = expansion.CreateEntityReference(entityMap.Item(index).Name);
                entityElement.AppendChild(entityReference);
                container.AppendChild(entityElement);
                if (!string.IsNullOrEmpty(entityElement.ChildNodes[0].InnerXml))
                {
                    entities.Add(entityMap.Item(index).Name, entityElement.ChildNodes[0].InnerXml);
                }
            }
            return entities;
        }

        /// <summary>
        /// Null or empty input gives Center, and the one fixed value gives None. Text that fails
        /// the pattern also gives Center. Otherwise the horizontal part is chosen first (Left takes
        /// precedence over Right, else CenterHorizontal), and the vertical part (Top, then Bottom,
        /// else CenterVertical) is OR-ed in. For example, a matching value containing neither
        /// horizontal nor vertical token yields CenterHorizontal | CenterVertical.
        /// </summary>
        private static Position ParseAlignment(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Position.Center;
            }
            if (value.Equals(wxDc.FxDB.bJku(271380)))
            {
                return Position.None;
            }
            if (!Regex.Match(value, wxDc.FxDB.bJku(530006)).Success)
            {
                return Position.Center;
            }

            Position result;
            if (value.Contains(wxDc.FxDB.bJku(530066)))
            {
                result = Position.Left;
            }
            else if (value.Contains(wxDc.FxDB.bJku(530078)))
            {
                result = Position.Right;
            }
            else
            {
                result = Position.CenterHorizontal;
            }

            if (value.Contains(wxDc.FxDB.bJku(530090)))
            {
                result = result | Position.Top;
            }
            else if (value.Contains(wxDc.FxDB.bJku(530102)))
            {
                result = result | Position.Bottom;
            }
            else
            {
                result = result | Position.CenterVertical;
            }
            return result;
        }
    }
}
