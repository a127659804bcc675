/*
 * Copies the one node the reader is positioned on to the writer, picking the matching writer call
 * from the node type, and then disposes both objects. Both arguments arrive as object and are
 * cast, so anything other than an XmlReader or XmlWriter fails with InvalidCastException. Because
 * both are disposed on return, each reader and writer pair can serve only one call.
 */
using System;
using System.Xml.XPath;
using System.Xml;

namespace iY2
{
    public class OYC
    {
        #region CopyNode method

        /// <summary>
        /// Copies the current node of the reader to the writer. This method does not move the reader.
        /// Writes the start tag if necessary, copies all the attributes on the node, and writes
        /// the end element tag if necessary. Both the reader and the writer are disposed afterwards.
        /// </summary>
        /// <param name="xmlReader">
        /// The reader.
        /// </param>
        /// <param name="xmlWriter">
        /// The writer.
        /// </param>
        public static void CopyNode(object xmlReader, object xmlWriter)
        {
            // Casting null succeeds and a using block skips disposing a null, so a null argument
            // still reaches the checks below.
            using (var reader = (XmlReader)xmlReader)
            {
                using (var writer = (XmlWriter)xmlWriter)
                {
                    if (xmlReader == null)
                    {
                        throw (new ArgumentNullException("reader"));
                    }
                    if (xmlWriter == null)
                    {
                        throw (new ArgumentNullException("writer"));
                    }
                    // Node types without a case, such as None or EndEntity, write nothing.
                    switch (((XmlReader)xmlReader).NodeType)
                    {
                        // Passing true to WriteAttributes also copies default attributes that the
                        // reader reports from a DTD or schema.
                        case XmlNodeType.Element:
                            ((XmlWriter)xmlWriter).WriteStartElement(((XmlReader)xmlReader).Prefix, ((XmlReader)xmlReader).LocalName, ((XmlReader)xmlReader).NamespaceURI);
                            ((XmlWriter)xmlWriter).WriteAttributes((XmlReader)xmlReader, true);
                            // A self-closing element has no EndElement node to follow, so it is
                            // closed here; with no content written, the writer can emit the short
                            // form, e.g. <a x="1"/>.
                            if (((XmlReader)xmlReader).IsEmptyElement)
                            {
                                ((XmlWriter)xmlWriter).WriteEndElement();
                            }
                            break;
                        case XmlNodeType.Text:
                            ((XmlWriter)xmlWriter).WriteString(((XmlReader)xmlReader).Value);
                            break;
                        case XmlNodeType.CDATA:
                            ((XmlWriter)xmlWriter).WriteCData(((XmlReader)xmlReader).Value);
                            break;
                        case XmlNodeType.EntityReference:
                            ((XmlWriter)xmlWriter).WriteEntityRef(((XmlReader)xmlReader).Name);
                            break;
                        case XmlNodeType.ProcessingInstruction:
                        case XmlNodeType.XmlDeclaration:
                            ((XmlWriter)xmlWriter).WriteProcessingInstruction(((XmlReader)xmlReader).Name, ((XmlReader)xmlReader).Value);
                            break;
                        case XmlNodeType.Comment:
                            ((XmlWriter)xmlWriter).WriteComment(((XmlReader)xmlReader).Value);
                            break;
                        // GetAttribute returns null when there is no PUBLIC or SYSTEM id, and
                        // Value carries the internal subset.
                        case XmlNodeType.DocumentType:
                            ((XmlWriter)xmlWriter).WriteDocType(((XmlReader)xmlReader).Name, ((XmlReader)xmlReader).GetAttribute("PUBLIC"), ((XmlReader)xmlReader).GetAttribute("SYSTEM"), ((XmlReader)xmlReader).Value);
                            break;
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.SignificantWhitespace:
                            ((XmlWriter)xmlWriter).WriteWhitespace(((XmlReader)xmlReader).Value);
                            break;
                        // WriteFullEndElement always emits a separate end tag, so an element
                        // opened without content becomes <a></a> rather than <a/>.
                        case XmlNodeType.EndElement:
                            ((XmlWriter)xmlWriter).WriteFullEndElement();
                            break;
                    }
                }
            }
        }

        #endregion CopyNode method
    }
}
