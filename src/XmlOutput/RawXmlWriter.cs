/*
 * Builds XML markup by writing names, values and fixed tokens straight into an XmlWriter with
 * WriteRaw, with no checking of names and no escaping except in WriteText. A stack records each
 * element opened by WriteStartElement so that WriteEndElement can write the matching prefix and
 * local name. A flag marks a start tag that is still open. Element, end, raw and text writes emit
 * a fixed token first while the flag is set. Attribute and namespace writes append to whatever was
 * written last, so they belong between WriteStartElement and the next content write. CopyNode
 * instead uses the XmlWriter's own node methods.
 */
namespace XmlOutput
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using uUy = global::MelsaVan.StringExtensions;
    using System.Xml;
    using wxDc;
    
    public class RawXmlWriter : IDisposable
    {
        /// <summary>
        /// Every method except CopyNode, Flush and the two closing methods writes through this
        /// writer's WriteRaw, so the writer sees text rather than nodes.
        /// </summary>
        private readonly XmlWriter writer;
        
        /// <summary>
        /// Set by WriteStartElement and cleared by WriteElementString, WriteEndElement and WriteRaw
        /// (and so WriteText). While it is set, those calls emit a fixed token before their own
        /// output.
        /// </summary>
        private bool startTagOpen;
        
        /// <summary>
        /// Holds one entry per element opened by WriteStartElement. WriteElementString and CopyNode
        /// leave it untouched, so their elements need no WriteEndElement here.
        /// </summary>
        private readonly Stack<ElementName> elementStack;
        
        private struct ElementName
        {
            public readonly string Prefix;
            
            public readonly string LocalName;
            
            public ElementName(string prefix, string localName)
            {
                Prefix = prefix;
                LocalName = localName;
            }
        }

        public RawXmlWriter(System.IO.Stream stream)
        {
            elementStack = new Stack<ElementName>();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Auto conformance lets the writer take fragments, and WriteStartDocument writes no
            // declaration while OmitXmlDeclaration is set.
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Auto;
            writer = XmlWriter.Create(stream, settings);
        }
        
        public RawXmlWriter(StringBuilder output)
        {
            elementStack = new Stack<ElementName>();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Auto;
            settings.OmitXmlDeclaration = true;
            writer = XmlWriter.Create(output, settings);
        }

        public void WriteStartDocument()
        {
            writer.WriteStartDocument();
        }
        
        public void WriteEndDocument()
        {
            writer.WriteEndDocument();
        }
        
        public void WriteStartElement(string localName)
        {
            // A directly nested start tag first emits the token, and the flag stays set because
            // the new tag is now the open one.
            if (startTagOpen)
            {
                writer.WriteRaw(FxDB.bJku(83580));
            }

            writer.WriteRaw(FxDB.bJku(281404));
            writer.WriteRaw(localName);
            startTagOpen = true;
            // Records the same fixed prefix that WriteAttributeString uses, so WriteEndElement
            // writes that prefix and a separator before the local name.
            elementStack.Push(new ElementName(FxDB.bJku(182906), localName));
        }
        
        public void WriteStartElement(string prefix, string localName)
        {
            if (startTagOpen)
            {
                writer.WriteRaw(FxDB.bJku(83580));
            }

            writer.WriteRaw(FxDB.bJku(83566));
            writer.WriteRaw(prefix);
            writer.WriteRaw(FxDB.bJku(162));
            writer.WriteRaw(localName);
            startTagOpen = true;
            elementStack.Push(new ElementName(prefix, localName));
        }
        
        /// <summary>
        /// Writes a whole element from the given name and value, unescaped. It is not pushed on the
        /// stack, and afterwards the flag is cleared.
        /// </summary>
        public void WriteElementString(string name, string value)
        {
            if (startTagOpen)
            {
                writer.WriteRaw(FxDB.bJku(83580));
                startTagOpen = false;
            }

            writer.WriteRaw(FxDB.bJku(281404));
            writer.WriteRaw(name);
            writer.WriteRaw(FxDB.bJku(83580));
            writer.WriteRaw(value);
            writer.WriteRaw(FxDB.bJku(281414));
            writer.WriteRaw(name);
            writer.WriteRaw(FxDB.bJku(83580));
        }
        
        public void WriteAttribute(string name, string value)
        {
            // startTagOpen is not checked, so the attribute lands after whatever was written last.
            writer.WriteRaw(FxDB.bJku(3272));
            writer.WriteRaw(name);
            writer.WriteRaw(FxDB.bJku(281426));
            writer.WriteRaw(value);
            writer.WriteRaw(FxDB.bJku(38276));
        }
        
        public void WriteAttribute(string prefix, string name, string value)
        {
            writer.WriteRaw(FxDB.bJku(3272));
            writer.WriteRaw(prefix);
            writer.WriteRaw(FxDB.bJku(162));
            writer.WriteRaw(name);
            writer.WriteRaw(FxDB.bJku(281426));
            writer.WriteRaw(value);
            writer.WriteRaw(FxDB.bJku(38276));
        }
        
        /// <summary>
        /// An attribute in the prefix that WriteStartElement(localName) gives its elements (w:val on
        /// a w:jc); WriteAttribute(name, value) writes the name bare, as DrawingML's a:/pic: elements
        /// take them. The readable DocxGeneratorContext calls the two WriteAttributeString and
        /// WriteLocalAttribute.
        /// </summary>
        public void WriteAttributeString(string name, string value)
        {
            WriteAttribute(FxDB.bJku(182906), name, value);
        }
        
        public void WriteNamespace(string prefix, string uri)
        {
            // Like the attributes, this writes after the last output without checking
            // startTagOpen, so call it while the start tag is open.
            writer.WriteRaw(FxDB.bJku(281434));
            writer.WriteRaw(prefix);
            writer.WriteRaw(FxDB.bJku(281426));
            writer.WriteRaw(uri);
            writer.WriteRaw(FxDB.bJku(38276));
        }
        
        public void WriteEndElement()
        {
            if (startTagOpen)
            {
                writer.WriteRaw(FxDB.bJku(83580));
                startTagOpen = false;
            }
            
            // Pop throws InvalidOperationException when there are more end writes than start
            // writes.
            ElementName element = elementStack.Pop();
            writer.WriteRaw(FxDB.bJku(281444));
            writer.WriteRaw(element.Prefix);
            writer.WriteRaw(FxDB.bJku(162));
            writer.WriteRaw(element.LocalName);
            writer.WriteRaw(FxDB.bJku(83580));
        }
        
        public void WriteRaw(string text)
        {
            if (startTagOpen)
            {
                writer.WriteRaw(FxDB.bJku(83580));
                startTagOpen = false;
            }
            
            writer.WriteRaw(text);
        }
        
        /// <summary>
        /// Each listed code is replaced in turn by a fixed prefix, the decimal code and a fixed
        /// suffix. For example, a character with code 60 becomes the prefix, then "60", then the
        /// suffix.
        /// </summary>
        private string EscapeCharacters(string text)
        {
            StringBuilder builder = new StringBuilder(text);
            int[] codes = new int[] {
                    38, 60, 62, 34, 61, 39};
            for (int i = 0; i < codes.Length; i++)
            {
                int code = codes[i];
                builder = builder.Replace(((char)code).ToString(), FxDB.bJku(281452) + code.ToString() + FxDB.bJku(210826));
            }

            return builder.ToString();
        }
        
        /// <summary>
        /// Copies the reader's current node only, and the caller advances the reader. The XmlWriter
        /// checks names and escapes text here, but elementStack and startTagOpen are untouched, so
        /// finish any tag opened by WriteStartElement before calling it.
        /// </summary>
        public void CopyNode(System.Xml.XmlReader reader)
        {
            XmlNodeType nodeType = reader.NodeType;
            switch (nodeType)
            {
                case XmlNodeType.Element:
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    // An empty element produces no later EndElement node from the reader, so its
                    // end is written at once.
                    writer.WriteAttributes(reader, true);
                    if (reader.IsEmptyElement)
                    {
                        writer.WriteEndElement();
                    }

                    break;
                case XmlNodeType.Text:
                    writer.WriteString(reader.Value);
                    break;
                case XmlNodeType.CDATA:
                    writer.WriteCData(reader.Value);
                    break;
                case XmlNodeType.EntityReference:
                    writer.WriteEntityRef(reader.Name);
                    break;
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.XmlDeclaration:
                    // An XML declaration node is written as a processing instruction, using the
                    // reader's name and value.
                    writer.WriteProcessingInstruction(reader.Name, reader.Value);
                    break;
                case XmlNodeType.Comment:
                    writer.WriteComment(reader.Value);
                    break;
                case XmlNodeType.DocumentType:
                    // The two looked-up attributes fill WriteDocType's public and system id
                    // arguments, and the reader's Value becomes the internal subset.
                    writer.WriteDocType(reader.Name, reader.GetAttribute(FxDB.bJku(281460)), reader.GetAttribute(FxDB.bJku(281476)), reader.Value);
                    break;
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    writer.WriteWhitespace(reader.Value);
                    break;
                case XmlNodeType.EndElement:
                    writer.WriteEndElement();
                    break;
            }
        }
        
        public void WriteText(string text)
        {
            // Escaping comes first, then line-break handling, then the fixed replacement, so text
            // added by that replacement is not escaped. The result goes through WriteRaw, so an
            // open start tag gets its token first.
            text = this.EscapeCharacters(text);
            string encoded = uUy.NormalizeLineBreaks(text);
            encoded = encoded.Replace(FxDB.bJku(2700), FxDB.bJku(281492));
            this.WriteRaw(encoded);
        }
        
        public void Flush()
        {
            // XmlWriter buffers its output, so call Flush or Close before reading the stream or
            // StringBuilder.
            writer.Flush();
        }
        
        public void Dispose()
        {
            // Dispose and Close both just close the writer.
            writer.Close();
        }
        
        public void Close()
        {
            writer.Close();
        }
    }
}
