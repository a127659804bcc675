/*
 * Builds the numbering part of a Word document: either a new numbering XML file or a merged copy
 * of an existing one. Merged output gets extra abstract numbering definitions and one numbering
 * instance per list formatter. Read scans an existing file for its highest num and abstractNum ids
 * so new ids can follow them. Generate chooses the path: Write creates a fresh part and records a
 * DocxParts entry for it, while Merge copies the existing file node by node into the temp file and
 * then replaces the original. Both paths share the same string-building helpers, which in turn use
 * the nested NumberingLevel class.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Quaratia.Generators.FormattedDocument.Formatters;

namespace Quaratia.Generators.FormattedDocument.Generators.DocxGenerator
{
    internal class NumberingBuilder
    {
        /// <summary>
        /// Both start at -1, meaning Read has not run yet. Read replaces them with the next free
        /// num id and the next free abstractNum id, and Write sets the base to 0.
        /// </summary>
        private int _numberingId = -1, _numIdBase = -1;

        #region Numbering Types

        /// <summary>
        /// Only TrailingDecimalParens produces levels in CreateAbstractNumberingFormat; Bullet
        /// matches no branch there, so it would write no level overrides.
        /// </summary>
        private enum NumberingType
        {
            TrailingDecimalParens,
            Bullet
        }

        #endregion Numbering Types

        /// <summary>
        /// Stays null until SetListFormatters is called, and CreateNumbering enumerates it, so that
        /// call must come before Generate.
        /// </summary>
        private List<IListFormatter> _listFormatters;

        /// <summary>
        /// _file is the existing numbering part to merge into, or null when a new part is built;
        /// _tempFilename is where the output is first written.
        /// </summary>
        private readonly string _file, _tempFilename;

        /// <summary>
        /// Assigned only by Write, so it stays null after a merge.
        /// </summary>
        private DocxParts part;

        /// <summary>
        /// Merge mode: the output goes to the temp file and then replaces filename.
        /// </summary>
        public NumberingBuilder(string filename, string tempFilename)
        {
            _file = filename;
            _tempFilename = tempFilename;
        }

        /// <summary>
        /// Fresh mode: _file stays null, so Generate writes a new part directly to this file.
        /// </summary>
        public NumberingBuilder(string filename)
        {
            _tempFilename = filename;
        }

        public string GetFilename()
        {
            return _file;
        }

        public string GetTempFilename()
        {
            return _tempFilename;
        }

        /// <summary>
        /// Without an existing file, the first numbering id is 1. Otherwise Read supplies the
        /// highest w:numId plus one and caches it, so repeated calls rescan nothing.
        /// </summary>
        public int GetNumberingId()
        {
            if (GetFilename() == null)
            {
                return 1;
            }

            Read();
            return _numberingId;
        }

        public DocxParts GetPart() => part;

        #region Public Methods

        public void SetListFormatters(IEnumerable<IListFormatter> listFormatters)
        {
            // A null argument becomes an empty list, so CreateNumbering then emits no instances.
            // The list is copied, so later changes to the caller's sequence are not seen.
            _listFormatters = listFormatters == null ? new List<IListFormatter>() : new List<IListFormatter>(listFormatters);
        }

        public void Generate()
        {
            // The temp file is created and truncated up front in both modes; in merge mode it is
            // then moved over the original.
            FileStream outFile = File.Create(GetTempFilename());

            if (GetFilename() == null)
            {
                Write(outFile);
                outFile.Close();
            }
            else
            {
                Merge(outFile);
                outFile.Close();
                // The original must be deleted first because File.Move does not overwrite an
                // existing target.
                File.Delete(GetFilename());
                File.Move(GetTempFilename(), GetFilename());
            }
        }

        #endregion Public Methods

        private void Read()
        {
            // Already read, so the file is not scanned again.
            if (_numberingId != -1)
            {
                return;
            }

            var numberingIds = new List<int>();
            var numIdBases = new List<int>();

            var rSettings = new XmlReaderSettings { CloseInput = true };

            using (var outXml = XmlReader.Create(File.Open(_file, FileMode.Open), rSettings))
            {
                while (outXml.Read())
                {
                    // Only elements that carry attributes are checked, because the ids are
                    // attributes; closing tags and text nodes are skipped.
                    if (outXml.HasAttributes)
                    {
                        if (outXml.LocalName.Equals("num"))
                        {
                            // int.Parse throws if a num element lacks w:numId or holds a
                            // non-number, which stops the scan.
                            numberingIds.Add(int.Parse(outXml.GetAttribute("w:numId")));
                        }
                        else if (outXml.LocalName.Equals("abstractNum"))
                        {
                            numIdBases.Add(int.Parse(outXml.GetAttribute("w:abstractNumId")));
                        }
                    }
                }
            }

            if (numberingIds.Count > 0)
            {
                numberingIds.Sort();
                // Next id is one past the largest found. For example, ids 1, 3 and 2 sort to 1, 2,
                // 3, giving 4.
                _numberingId = numberingIds[^1] + 1;
            }
            else
            {
                _numberingId = 1;
            }

            if (numIdBases.Count > 0)
            {
                numIdBases.Sort();
                _numIdBase = numIdBases[^1] + 1;
            }
            else
            {
                _numIdBase = 1;
            }
        }

        /// <summary>
        /// Merge reads _numIdBase but does not call Read itself, so the new abstract ids follow the
        /// existing ones only when GetNumberingId has run first.
        /// </summary>
        private void Merge(FileStream file)
        {
            var rSettings = new XmlReaderSettings { CloseInput = true };

            var writer = new DocxXmlWriter(file);

            using (var inXml = XmlReader.Create(File.Open(_file, FileMode.Open), rSettings))
            {
                while (inXml.Read())
                {
                    // On the opening numbering tag the new abstractNum elements are inserted right
                    // after it, ahead of every existing child.
                    if (inXml.IsStartElement() && inXml.LocalName == "numbering")
                    {
                        writer.WriteShallowNode(inXml);
                        writer.WriteRaw(AddAbstractNumbering());
                    }
                    else if (inXml.LocalName == "numbering")
                    {
                        writer.WriteRaw(CreateNumbering());
                        writer.WriteShallowNode(inXml);
                    }
                    else
                    {
                        writer.WriteShallowNode(inXml);
                    }
                }

                writer.Close();
            }
        }

        private void Write(FileStream file)
        {
            XmlWriterSettings wSettings =
                new()
                {
                    ConformanceLevel = ConformanceLevel.Auto
                };

            using var outXml = XmlWriter.Create(file, wSettings);

            // A new part has no existing definitions, so abstract ids start at 0 and the two
            // definitions get 0 and 1.
            _numIdBase = 0;

            outXml.WriteStartDocument();
            outXml.WriteStartElement("w", "numbering", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            outXml.WriteAttributeString(
                "xmlns",
                "mc",
                null,
                "http://schemas.openxmlformats.org/markup-compatibility/2006");
            outXml.WriteAttributeString(
                "xmlns",
                "r",
                null,
                "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            // abstractNum elements come before num elements, matching the order Merge produces.
            outXml.WriteRaw(AddAbstractNumbering());
            outXml.WriteRaw(CreateNumbering());
            outXml.WriteEndElement();
            outXml.WriteEndDocument();
            outXml.Flush();

            // Only the file name of the temp path is recorded, not its directory.
            part = new DocxParts
            {
                Path = Path.GetFileName(GetTempFilename()),
                Relationship = DocxGenerator.RelationType.Numbering,
                ID = ID.CreateId()
            };
        }

        /// <summary>
        /// Always emits exactly two definitions, numbered from the base; for base 5 they are 5 and
        /// 6. Each is an empty element with only its id.
        /// </summary>
        private string AddAbstractNumbering()
        {
            StringBuilder xml = new StringBuilder();

            xml.Append(CreateAbstractNumbering(_numIdBase));
            xml.Append(CreateAbstractNumbering(_numIdBase + 1));

            return xml.ToString();
        }

        private string CreateNumbering()
        {
            StringBuilder xml = new StringBuilder();

            foreach (var formatter in _listFormatters)
            {
                // Formatters that are neither bulleted nor numbered get no instance. Each instance
                // points at the base abstract id, never at base + 1.
                if (formatter.Bulleted || formatter.Numbered)
                {
                    xml.Append(NumberingInstance(formatter.GetNumberingID(), _numIdBase));
                }
            }

            return xml.ToString();
        }

        private string CreateAbstractNumbering(int id)
        {
            StringBuilder tempxml = new();

            var xml = new DocxXmlWriter(tempxml);

            xml.WriteStartElement("w:abstractNum");
            xml.WriteAttributeString("w:abstractNumId", id.ToString());
            xml.WriteEndElement();
            xml.Close();

            return tempxml.ToString();
        }

        /// <summary>
        /// Produces a w:num holding a w:abstractNumId reference followed by nine w:lvlOverride
        /// entries that define the levels inline.
        /// </summary>
        private string NumberingInstance(int numberingid, int abstractnumberingid)
        {
            StringBuilder xml = new StringBuilder();
            DocxXmlWriter writer = new DocxXmlWriter(xml);

            writer.WriteStartElement("w:num");
            writer.WriteAttributeString("w:numId", numberingid.ToString());
            writer.WriteStartElement("w:abstractNumId");
            writer.WriteAttributeString("w:val", abstractnumberingid.ToString());
            writer.WriteEndElement();
            CreateAbstractNumberingFormat(writer, NumberingType.TrailingDecimalParens);
            writer.WriteEndElement();
            writer.Close();

            return xml.ToString();
        }

        #region Numbering Format

        /// <summary>
        /// Holds the settings for one level and writes them through the shared writer.
        /// CreateAbstractNumberingFormat reuses one instance for all nine levels, changing its
        /// properties between calls.
        /// </summary>
        private class NumberingLevel
        {
            private readonly DocxXmlWriter Writer;

            internal enum NumberingText
            {
                TrailingPeriod,
                TrailingParen,
                SurroundingParens
            }

            internal enum NumberingJustification
            {
                Left,
                Center
            }

            internal enum NumberingFormat
            {
                LowerRoman,
                LowerLetter,
                Decimal
            }

            public NumberingText Text { get; set; }

            public NumberingJustification Justification { get; set; }

            public NumberingFormat Format { get; set; }

            public int Indent { get; set; }

            public NumberingLevel(DocxXmlWriter xmlwriter)
            {
                Writer = xmlwriter;
            }

            /// <summary>
            /// Writes an override for the given zero-based level. It starts counting at 1 and has,
            /// in order, number format, level text, justification and paragraph indent, which is
            /// the element order the level XML expects.
            /// </summary>
            public void WriteNumberingFormat(int level)
            {
                var writer = Writer;
                writer.WriteStartElement("w:lvlOverride");
                writer.WriteAttributeString("w:ilvl", level.ToString());
                writer.WriteStartElement("w:lvl");
                writer.WriteAttributeString("w:ilvl", level.ToString());
                writer.WriteStartElement("w:start");
                writer.WriteAttributeString("w:val", "1");
                writer.WriteEndElement();
                WriteNumberingFormat_Type(writer, Format);
                WriteNumberFormatText(writer, level, Text);
                WriteNumberFormatJustification(writer, Justification);
                writer.WriteStartElement("w:pPr");
                WriteIndent(writer, Indent);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            #region Add XML

            private static void WriteNumberFormatText(object xmlwriter, int level, NumberingText text)
            {
                DocxXmlWriter writer = (DocxXmlWriter)xmlwriter;
                writer.WriteStartElement("w:lvlText");
                switch (text)
                {
                    case NumberingText.TrailingPeriod:
                        // The level is zero-based, but the placeholder is one-based. Level 0 with
                        // TrailingParen gives "%1)", and level 2 with SurroundingParens gives
                        // "(%3)".
                        writer.WriteAttributeString("w:val", "%" + (level + 1) + ".");
                        break;
                    case NumberingText.TrailingParen:
                        writer.WriteAttributeString("w:val", "%" + (level + 1) + ")");
                        break;
                    case NumberingText.SurroundingParens:
                        writer.WriteAttributeString("w:val", "(%" + (level + 1) + ")");
                        break;
                }

                writer.WriteEndElement();
            }

            private static void WriteNumberingFormat_Type(object xmlwriter, NumberingFormat format)
            {
                DocxXmlWriter writer = (DocxXmlWriter)xmlwriter;
                writer.WriteStartElement("w:numFmt");
                switch (format)
                {
                    case NumberingFormat.LowerRoman:
                        writer.WriteAttributeString("w:val", "lowerRoman");
                        break;
                    case NumberingFormat.LowerLetter:
                        writer.WriteAttributeString("w:val", "lowerLetter");
                        break;
                    case NumberingFormat.Decimal:
                        writer.WriteAttributeString("w:val", "decimal");
                        break;
                }

                writer.WriteEndElement();
            }

            private static void WriteNumberFormatJustification(object xmlwriter, NumberingJustification justification)
            {
                DocxXmlWriter writer = (DocxXmlWriter)xmlwriter;
                writer.WriteStartElement("w:lvlJc");
                // Any value other than Center, Left included, writes "left".
                if (justification == NumberingJustification.Center)
                {
                    writer.WriteAttributeString("w:val", "center");
                }
                else
                {
                    writer.WriteAttributeString("w:val", "left");
                }

                writer.WriteEndElement();
            }

            private static void WriteIndent(object xmlwriter, int indent)
            {
                DocxXmlWriter writer = (DocxXmlWriter)xmlwriter;
                writer.WriteStartElement("w:ind");
                writer.WriteAttributeString("w:left", indent.ToString());
                // The hanging indent is fixed at 360 twentieths of a point (a quarter inch), so
                // the number sits in the space the left indent opens.
                writer.WriteAttributeString("w:hanging", "360");
                writer.WriteEndElement();
            }

            #endregion XML Writing
        }

        #endregion Numbering Format

        /// <summary>
        /// Only Justification is set once; Format, Text and Indent are set inside the loop.
        /// </summary>
        private static void CreateAbstractNumberingFormat(object xml, NumberingType type)
        {
            var numberingFormat =
                new NumberingLevel((DocxXmlWriter)xml)
                {
                    Justification = NumberingLevel.NumberingJustification.Left
                };

            // WordprocessingML allows nine list levels, indexed 0 through 8.
            for (int level = 0; level < 9; level++)
            {
                if (type == NumberingType.TrailingDecimalParens)
                {
                    numberingFormat.Format = NumberingLevel.NumberingFormat.Decimal;
                    numberingFormat.Text = NumberingLevel.NumberingText.TrailingParen;
                    // Each level indents 360 more than the one above it: level 0 gets 360, level 1
                    // gets 720, and level 8 gets 3240.
                    numberingFormat.Indent = 360 * (level + 1);
                    numberingFormat.WriteNumberingFormat(level);
                }
            }
        }
    }
}
