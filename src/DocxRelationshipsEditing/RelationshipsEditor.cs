/*
 * Appends Relationship elements to an existing relationships XML file. Callers queue Relationship
 * objects through Add or the Relationships setter, then call Generate. Generate loads the file at
 * the load path, writes one element per queued relationship under the root element, saves the
 * result to the save path, and then replaces the load-path file with that saved copy. Generate
 * does not clear the queue, so a second call appends the same elements again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;

namespace DocxRelationshipsEditing
{
    /// <summary>
    /// This class acts like an editor for a document.xml.rels
    /// Given all the relationships defined by the DocxRelationships.Relationship class 
    /// it can create adjust an existing document.xml.rels file to add the actual 
    /// relationships
    /// </summary>
    public class RelationshipsEditor
    {
        private List<DocxRelationships.Relationship> relationships;
        private readonly string loadPath;
        private readonly string savePath;

        public RelationshipsEditor(string loadPath, string savePath)
        {
            relationships      = new List<DocxRelationships.Relationship>();
            this.loadPath = loadPath;
            this.savePath = savePath;
        }

        /// <summary>
        /// The setter copies the given sequence into a new list, so later changes to the caller's
        /// collection are not seen here; null yields an empty list.
        /// </summary>
        public IEnumerable<DocxRelationships.Relationship> Relationships { get => relationships; set => relationships = value==null?new List<DocxRelationships.Relationship>() : new List< DocxRelationships.Relationship>(value); }
        public string PathLoad { get => loadPath; }
        public string PathSave { get => savePath; }

        public void Add(DocxRelationships.Relationship rel)
        {
            // Null entries are dropped here, so generateXML never sees a null relationship from
            // Add.
            if (rel != null)
                relationships.Add(rel);
        }

        public void Generate()
        {

            XmlDocument doc = new XmlDocument();
            using (Stream stream = File.Open(PathLoad, FileMode.Open))
            {
                doc.Load(stream);
                var navi = doc.CreateNavigator();
                generateXML(navi);
                doc.Save(PathSave);
            }
            // The delete and move run only after the using block has closed the read stream, which
            // leaves the original path holding the edited content.
            File.Delete(PathLoad);
            File.Move(PathSave, PathLoad);
        }

        private void generateXML(XPathNavigator doc) {
            // formatting settings for the new xml code trees
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.ConformanceLevel = ConformanceLevel.Auto;
            xmlSettings.OmitXmlDeclaration = true;

            // Moves from the document node to its first element child, the root, so each
            // AppendChild below adds the new element as that root's last child.
            doc.MoveToChild(XPathNodeType.Element);
            foreach (var rel in relationships)
            {
                StringBuilder sb = new StringBuilder();
                using (XmlWriter xml = XmlWriter.Create(sb, xmlSettings)) {
                    xml.WriteStartElement("Relationship");


                    xml.WriteAttributeString("Id", rel.ID);
                    xml.WriteAttributeString("Type", rel.getRelationTypeStringRepresentation());




                    xml.WriteAttributeString("Target", rel.Path);
                    // Hyperlinks are marked External and RTF chunks Internal; any other type gets
                    // no TargetMode attribute.
                    if (rel.RelationType.Equals(RelationType.Hyperlink)) {
                        xml.WriteAttributeString("TargetMode", "External");
                    }
                    else if (rel.RelationType.Equals(RelationType.RTF)) {
                        xml.WriteAttributeString("TargetMode", "Internal");
                    }


                    xml.WriteEndElement();
                    xml.Flush();
                    xml.Close();
                    // The built string is parsed and inserted as a node, and OmitXmlDeclaration
                    // keeps an XML declaration out of that fragment.
                    doc.AppendChild(sb.ToString());


                }


            }


        }

    }
}
