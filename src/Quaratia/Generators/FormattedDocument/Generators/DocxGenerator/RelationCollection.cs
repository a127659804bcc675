/*
 * Collects Relation entries and adds them to an existing relationships XML file. Entries come in
 * through Add or the Rels setter. Generate then loads the file at XmlPath, appends one
 * Relationship element per entry under its root element, saves to TmpXmlPath and replaces the
 * original with that file. The list is not cleared, so a second Generate appends the same entries
 * again.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
namespace Quaratia.Generators.FormattedDocument.Generators.DocxGenerator
{

    public class RelationCollection
    {
        private readonly string xmlPath;
        private readonly string tmpXmlPath;
        private List<Relation> rels_list = new List<Relation>();
        public RelationCollection(string xmlPath, string tmpXmlPath)
        {
            this.xmlPath = xmlPath;
            this.tmpXmlPath = tmpXmlPath;

        }

        public IEnumerable<Relation> Rels
        {
            get
            {
                return rels_list;
            }
            set
            {
                // Copies the given sequence into a new list, so later changes to the caller's
                // collection do not reach it; null yields an empty list.
                this.rels_list = value == null ? new List<Relation>() : new List<Relation>(value);
            }
        }
        public string XmlPath
        {
            get { return xmlPath; }
        }
        public string TmpXmlPath
        {
            get { return tmpXmlPath; }
        }

        public void Add(Relation rel)
        {
            // Null arguments are dropped rather than stored.
            if (rel != null && rel != null)
            {
                rels_list.Add(rel);
            }
        }
        // will update the .rels file with the collected relations.

        public void Generate()
        {
            XmlDocument doc = new XmlDocument();
            using (Stream fs = File.Open(XmlPath, FileMode.Open))
            {
                doc.Load(fs);
                XPathNavigator newNav = doc.CreateNavigator();
                FillUpdate(newNav);
                // Saved to the temporary path because fs still holds the original open inside this
                // block.
                doc.Save(this.TmpXmlPath);
            }
            // Runs only after the stream is closed. The original is deleted first because
            // File.Move fails when the destination already exists.
            File.Delete(this.XmlPath);
            File.Move(this.TmpXmlPath, this.XmlPath);
        }
        private void FillUpdate(XPathNavigator nav)
        {

            // Moves from the document node to its first element child, the root, so each appended
            // Relationship becomes a child of that root.
            nav.MoveToChild(XPathNodeType.Element);

            foreach (Relation rel in rels_list)
            {
                StringBuilder sb = new StringBuilder();
                XmlWriterSettings xws = new XmlWriterSettings();
                // Leaving out the declaration keeps the output a bare element string that
                // AppendChild can take.
                xws.OmitXmlDeclaration = true;
                xws.ConformanceLevel = ConformanceLevel.Auto;

                using (XmlWriter xw = XmlWriter.Create(sb, xws))
                {
                    xw.WriteStartElement("Relationship");
                    xw.WriteAttributeString("Id", rel.ID);
                    xw.WriteAttributeString("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + rel.GetTypeName());
                    xw.WriteAttributeString("Target", rel.Path);
                    if (rel.Type.Equals(RelationType.Hyperlink))
                    {

                        // Hyperlink targets are marked External, so Path is written as given
                        // rather than as a part inside the package; RTF chunks are parts inside it.
                        xw.WriteAttributeString("TargetMode", "External");
                    }
                    else if (rel.Type.Equals(RelationType.RTF))
                    {
                        xw.WriteAttributeString("TargetMode", "Internal");
                    }
                    xw.WriteEndElement();
                    xw.Flush();
                    xw.Close();
                }
                nav.AppendChild(sb.ToString());

            }

        }
    }
}
