using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace bYO
{

    /// <summary>
    /// Writes XML as raw text and keeps a stack of the tags that are still open.
    /// </summary>
    public class iY7 : IDisposable
    {
        /// <summary>
        /// Start tags are written without their closing '&gt;' so attributes can still follow.
        /// Every method that writes content or a new tag closes the pending tag first.
        /// </summary>
        private readonly XmlWriter _writer;
        private bool _tagOpen;
        /// <summary>
        /// Holds the tags opened by OpenTag and OpenTagWithPrefix that CloseTag has not yet closed.
        /// The last one opened is closed first.
        /// </summary>
        private readonly Stack<tagStruct> _stack;

        public iY7(System.IO.Stream stream)
        {
            _stack = new Stack<tagStruct>();
            // Auto conformance lets the writer take fragments as well as whole documents. The XML
            // declaration is left out unless StartDocument writes it.
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Auto
            };
            _writer = XmlWriter.Create(stream, settings);
        }

        public iY7(StringBuilder stringBuilder)
        {
            _stack = new Stack<tagStruct>();
            var settings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Auto
            };
            _writer = XmlWriter.Create(stringBuilder, settings);
        }


        /// <summary>
        /// Write XML header.
        /// </summary>
        public void StartDocument()
        {
            _writer.WriteStartDocument();
        }

        /// <summary>
        /// Write document end.
        /// </summary>
        public void EndDocument()
        {
            _writer.WriteEndDocument();
        }


        /// <summary>
        /// Leaves the tag open so that Attribute calls can follow. Every call must be matched by
        /// one CloseTag.
        /// </summary>
        public void OpenTag(string tag)
        {
            // Closes a start tag left pending by an earlier open, so that the new tag becomes its
            // child.
            if (_tagOpen)
            {
                _writer.WriteRaw(">");
                _tagOpen = false;
            }
            _stack.Push(new tagStruct(fraD.xraI.qESJ(182556), tag));
            _writer.WriteRaw("<");
            _writer.WriteRaw(tag);
            _tagOpen = true;
        }

        public void OpenTagWithPrefix(string prefix, string tag)
        {
            if (_tagOpen)
            {
                _writer.WriteRaw(">");
                _tagOpen = false;
            }
            _writer.WriteRaw(fraD.xraI.qESJ(83178));
            _writer.WriteRaw(prefix);
            _writer.WriteRaw(fraD.xraI.qESJ(162));
            _writer.WriteRaw(tag);
            _tagOpen = true;
            _stack.Push(new tagStruct(prefix, tag));
        }

        /// <summary>
        /// Write tag with its inner text or another tag.
        /// </summary>
        /// <param name="tag">tag name</param>
        /// <param name="innerTag">inner text or tag</param>
        public void Tag(string tag, string innerTag)
        {
            // Writes a complete element in one step and does not touch the tag stack. A pending
            // start tag is closed first, so this element becomes a child of it.
            if (_tagOpen)
            {
                _writer.WriteRaw(">");
                _tagOpen = false;
            }
            _writer.WriteRaw("<");
            _writer.WriteRaw(tag);
            _writer.WriteRaw(">");
            // The inner value is written raw. Markup in it is emitted as markup, not escaped.
            _writer.WriteRaw(innerTag);
            _writer.WriteRaw("</");
            _writer.WriteRaw(tag);
            _writer.WriteRaw(">");
        }

        /// <summary>
        /// Write an attribute of the open tag.
        /// </summary>
        /// <param name="attribute">attribute name</param>
        /// <param name="val">attribute value</param>
        public void Attribute(string attribute, string val)
        {
            // Valid only while a start tag is still pending, that is, after an open call and
            // before any content, child tag or close. The value is written raw, so it must not
            // contain an unescaped quote.
            _writer.WriteRaw(" ");
            _writer.WriteRaw(attribute);
            _writer.WriteRaw("=\"");
            _writer.WriteRaw(val);
            _writer.WriteRaw("\"");
        }

        /// <summary>
        /// Write a prefixed attribute of the open tag.
        /// </summary>
        /// <param name="prefix">attribute prefix</param>
        /// <param name="attribute">attribute name</param>
        /// <param name="val">attribute value</param>
        public void AttributeWithPrefix(string prefix, string attribute, string val)
        {
            // The same rule applies as for Attribute. It must follow an open call directly, and
            // the value is written raw.
            _writer.WriteRaw(" ");
            _writer.WriteRaw(prefix);
            _writer.WriteRaw(fraD.xraI.qESJ(162));
            _writer.WriteRaw(attribute);
            _writer.WriteRaw("=\"");
            _writer.WriteRaw(val);
            _writer.WriteRaw("\"");
        }

        public void DeclarationAttribute(string name, string val)
        {
            _writer.WriteRaw(fraD.xraI.qESJ(281084));
            _writer.WriteRaw(name);
            _writer.WriteRaw("=\"");
            _writer.WriteRaw(val);
            _writer.WriteRaw("\"");
        }

        /// <summary>
        /// Closes the most recently opened tag. Stack.Pop throws InvalidOperationException when no
        /// tag is open.
        /// </summary>
        public void CloseTag()
        {
            if (_tagOpen)
            {
                _writer.WriteRaw(">");
                _tagOpen = false;
            }
            // Pops the tag so that closes happen in reverse order of opens.
            var t = _stack.Pop();

            _writer.WriteRaw(fraD.xraI.qESJ(281094));
            _writer.WriteRaw(t.prefix);
            _writer.WriteRaw(fraD.xraI.qESJ(162));
            _writer.WriteRaw(t.name);
            _writer.WriteRaw(">");

        }

        /// <summary>
        /// Text is written raw. Callers that need reserved characters replaced should use CopyText.
        /// </summary>
        public void AddContent(string text)
        {
            if (_tagOpen)
            {
                _writer.WriteRaw(">");
                _tagOpen = false;
            }
            _writer.WriteRaw(text);
        }

        /// <summary>
        /// replace each reserved char (&amp; &lt; &gt; &quot; = ') with a code
        /// built from its decimal value
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string ConvertReserved(string name)
        {
            // Each reserved character becomes "_x", then its decimal value, then a fixed suffix.
            // For example, '<' (0x3C) becomes "_x60" plus the suffix, and '&' (0x26) becomes
            // "_x38" plus the suffix.
            var sb = new StringBuilder(name);
            var replaceChars = new int[] { 0x26, 0x3C, 0x3E, 0x22, 0x3D, 0x27 };
            for (var i = 0; i < replaceChars.Length; i++)
            {
                var rc = replaceChars[i];
                sb = sb.Replace(((char)rc).ToString(), "_x" + rc.ToString() + fraD.xraI.qESJ(210470));
            }
            return sb.ToString();
        }

        /// <summary>
        /// copy the current XmlReader node to the current XmlWriter
        /// </summary>
        /// <param name="reader"></param>
        public void CopyNode(System.Xml.XmlReader reader)
        {
            // Only the current node is copied and the reader is not advanced. Node types not
            // listed here, such as attributes or end-entity nodes, produce no output.
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    _writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    // Passing true also copies attributes that come from defaults.
                    _writer.WriteAttributes(reader, true);
                    // An empty element has no matching EndElement node, so it is closed here.
                    // Other elements stay open until the EndElement case is reached.
                    if (reader.IsEmptyElement) _writer.WriteEndElement();
                    break;
                case XmlNodeType.Text:
                    _writer.WriteString(reader.Value);
                    break;
                case XmlNodeType.Whitespace:
                case XmlNodeType.SignificantWhitespace:
                    _writer.WriteWhitespace(reader.Value);
                    break;
                case XmlNodeType.CDATA:
                    _writer.WriteCData(reader.Value);
                    break;
                case XmlNodeType.EntityReference:
                    _writer.WriteEntityRef(reader.Name);
                    break;
                // The declaration is written as a processing instruction that has the reader's
                // name and value.
                case XmlNodeType.XmlDeclaration:
                case XmlNodeType.ProcessingInstruction:
                    _writer.WriteProcessingInstruction(reader.Name, reader.Value);
                    break;
                case XmlNodeType.DocumentType:
                    _writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
                    break;
                case XmlNodeType.Comment:
                    _writer.WriteComment(reader.Value);
                    break;
                case XmlNodeType.EndElement:
                    _writer.WriteEndElement();
                    break;
            }
        }

        /// <summary>
        /// convert the reserved chars of the text and write it as content.
        /// </summary>
        /// <param name="xmltext"></param>
        public void CopyText(string xmltext)
        {
            // Reserved characters are replaced before the hUM.aUs.v2q6 call. Any '&' in its result
            // is escaped afterwards, so it is written as "&amp;".
            xmltext = ConvertReserved(xmltext);
            string text = hUM.aUs.v2q6(xmltext);
            text = text.Replace("&", "&amp;");
            AddContent(text);
        }

        /// <summary>
        /// flush the writer buffer
        /// </summary>
        public void FlushText()
        {
            _writer.Flush();
        }

        #region IDisposable Members

        /// <summary>
        /// Closes the writer.
        /// </summary>
        public void Dispose()
        {
            // Dispose and Close both close the underlying writer. Tags still left on the stack are
            // not closed.
            _writer.Close();
        }

        public void Close()
        {
            _writer.Close();
        }

        /// <summary>
        /// Holds open tags which are required to be closed somewhere
        /// in the future.
        /// </summary>
        private struct tagStruct
        {
            public readonly string prefix;
            public readonly string name;

            public tagStruct(string prefix, string name)
            {
                this.prefix = prefix;
                this.name = name;
            }
        }

        #endregion IDisposable Members
    }
}
