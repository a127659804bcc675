/*
 * Copies the single node the XmlReader is positioned on to the XmlWriter, choosing a writer call
 * by node type, then disposes both in a finally block even when a call throws. The reader is never
 * advanced, so one call copies one node: an element with content yields only its start tag, and
 * its end tag comes from a later EndElement node. Because both objects are disposed, neither can
 * be used for a further call.
 */
using System;
using System.Xml;


namespace XmlTools
{
    /// <summary>
    /// Xml节点复制
    /// </summary>
    public class XmlNodeCopier
    {
        /// <summary>
        /// 将当前节点从XmlReader复制到XmlWriter,然后关闭两者
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public static void CopyNode(object source, object destination)
        {
            var reader = (XmlReader)source;
            XmlWriter writer = null;
            try
            {
                // A destination that is not an XmlWriter throws InvalidCastException here, inside
                // try, so the reader is still disposed.
                writer = (XmlWriter)destination;
                if (source == null)
                {
                    // 如果 Source 为空则抛出异常
                    throw new ArgumentNullException("Source XmlReader is empty");
                }
                if (destination == null)
                {
                    // 如果 Destination 为空则抛出异常
                    throw new ArgumentNullException("Destination XmlWriter is empty");
                }
                // XmlDeclaration goes through WriteProcessingInstruction under the name xml; node
                // types with no branch, such as Attribute or EndEntity, write nothing but still
                // lead to disposal.
                XmlNodeType nType = reader.NodeType;
                if (nType == XmlNodeType.Element)
                {
                    //写入元素开始标记
                    writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
                    //将所有属性作为持久性信息写入XmWriter
                    writer.WriteAttributes(reader, true);
                    // An empty element such as <a/> is never followed by an EndElement node, so it
                    // is closed here.
                    if (reader.IsEmptyElement)
                    {
                        //如果元素为空(即它以/>结束)
                        writer.WriteEndElement();
                    }
                }
                else if (nType == XmlNodeType.Text)
                {
                    //写入元素内容
                    writer.WriteString(reader.Value);
                }
                else if (nType == XmlNodeType.Whitespace || nType == XmlNodeType.SignificantWhitespace)
                {
                    //写入节点之间的空行
                    writer.WriteWhitespace(reader.Value);
                }
                else if (nType == XmlNodeType.CDATA)
                {
                    //写入CData段
                    writer.WriteCData(reader.Value);
                }
                else if (nType == XmlNodeType.EntityReference)
                {
                    //写入实体引用名称
                    writer.WriteEntityRef(reader.Name);
                }
                else if (nType == XmlNodeType.XmlDeclaration || nType == XmlNodeType.ProcessingInstruction)
                {
                    //写入处理指令
                    writer.WriteProcessingInstruction(reader.Name, reader.Value);
                }
                else if (nType == XmlNodeType.DocumentType)
                {
                    //写入文档类型描述
                    writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
                }
                else if (nType == XmlNodeType.Comment)
                {
                    //写入添加注释
                    writer.WriteComment(reader.Value);
                }
                else if (nType == XmlNodeType.EndElement)
                {
                    //写入元素闭合
                    writer.WriteFullEndElement();
                }
            }
            finally
            {
                // 关闭writer和reader
                if (writer != null)
                {
                    writer.Dispose();
                }
                // With a null source, reader is null and disposal is skipped, and the
                // ArgumentNullException still propagates after this block.
                if (reader != null)
                {
                    reader.Dispose();
                }
            }
        }
    }
}
