/*
 * Writes the numbering part of a WordprocessingML package, either as a new file or by splicing new
 * entries into an existing one. Generate always writes into the file named by
 * sem_Numbering_Filename. When no output file name was given, CreateNumbering builds a fresh
 * numbering root and records a relationship object in SemFile. Otherwise MergeNumbering copies the
 * existing output file node by node, inserts extra num and abstractNum entries into it, and the
 * result then replaces the original file. The ids for those entries come from
 * nextAvailableNumIDValue, which only the scan behind NextAvailableAbstractNumberingID fills from
 * the existing file, so that property should be read before Generate on the merge path.
 */
using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using Quaratia.Generators.FormattedDocument.Generators.DocxGenerator;
using NumberingItem = pkF.BkJ;
using OxmlWriter = XmlOutput.RawXmlWriter;
using SemFileObject = DocumentRelations.DocumentRelationship;

namespace Quaratia.QuaratiaNetExtensions
{
    /// <summary>
    /// Holds the numbering items to emit and the next free ids; Numberings must be assigned before
    /// Generate, since both write paths enumerate that list.
    /// </summary>
    class Numbering
    {
        /// <summary>
        /// -1 marks that the existing file has not been scanned yet;
        /// GetNextAvailableNumberingValues uses it as its run-once guard.
        /// </summary>
        int nextAvailableAbstractNumberingIDValue = -1;
        /// <summary>
        /// Starts at -1 and keeps that value on the merge path unless the scan has run;
        /// CreateNumbering resets it to 0.
        /// </summary>
        int nextAvailableNumIDValue = -1;

        List<NumberingItem> numberings;
        /// <summary>
        /// Existing numbering file to merge into; null selects the create path in Generate and
        /// NextAvailableAbstractNumberingID.
        /// </summary>
        readonly string outputFilename;
        readonly string sem_Numbering_FilenameMarker;

        /// <summary>
        /// Assigned only by CreateNumbering, so after a merge it keeps whatever value it had
        /// before.
        /// </summary>
        SemFileObject semFile;

        /// <summary>
        /// Use this constructor to merge into an existing file that Generate will later overwrite.
        /// </summary>
        public Numbering(string outputFilename, string sem_Numbering_FilenameMarker)
        {
            this.outputFilename = outputFilename;
            this.sem_Numbering_FilenameMarker = sem_Numbering_FilenameMarker;
        }

        /// <summary>
        /// Leaves outputFilename null, so Generate writes a new numbering part and fills SemFile.
        /// </summary>
        public Numbering(string sem_Numbering_FilenameMarker)
        {
            this.sem_Numbering_FilenameMarker = sem_Numbering_FilenameMarker;
        }

        public string OutputFilename
        {
            get
            {
                return outputFilename;
            }
        }

        public string sem_Numbering_Filename
        {
            get
            {
                return sem_Numbering_FilenameMarker;
            }
        }

        public int NextAvailableAbstractNumberingID
        {
            get
            {
                // With no existing file there is nothing to scan, so numbering starts at id 1.
                if (OutputFilename == null)
                {
                    return 1;
                }
                // Also sets nextAvailableNumIDValue as a side effect, which MergeNumbering later
                // relies on.
                GetNextAvailableNumberingValues();
                return nextAvailableAbstractNumberingIDValue;
            }
        }

        public SemFileObject SemFile
        {
            get
            {
                return semFile;
            }
            private set
            {
                semFile = value;
            }
        }

        public IEnumerable<NumberingItem> Numberings
        {
            set
            {
                // Copies the sequence into a new list, so later changes to the caller's collection
                // are not seen; null becomes an empty list.
                numberings = value == null ? new List<NumberingItem>() : new List<NumberingItem>(value);
            }
        }

        public void Generate()
        {
            // The temporary target is created before either branch, so on the merge path it is
            // written first and then moved over the original.
            FileStream f = File.Create(sem_Numbering_Filename);

            if (OutputFilename == null)
            {
                CreateNumbering(f);
                // The stream is closed before returning so the new file is complete on disk.
                f.Close();
                return;
            }

            // The merge reads OutputFilename while writing f, so both files are open at once and
            // must be different paths.
            MergeNumbering(f);
            f.Close();
            // Delete then Move is needed because File.Move does not overwrite an existing
            // destination.
            File.Delete(OutputFilename);
            File.Move(sem_Numbering_Filename, OutputFilename);
        }

        /// <summary>
        /// Scans the existing file once and sets both next ids to one past the largest id found, or
        /// to 1 when none is found.
        /// </summary>
        void GetNextAvailableNumberingValues()
        {
            // Guard on the sentinel, so repeated property reads reuse the first result instead of
            // reopening the file.
            if (nextAvailableAbstractNumberingIDValue == -1)
            {
                List<int> nums = new List<int>();
                List<int> abstractNums = new List<int>();
                using (FileStream f = File.Open(outputFilename, FileMode.Open))
                {
                    XmlReader reader = XmlReader.Create(f);

                    while (reader.Read())
                    {
                        // End tags share the local name but carry no attributes, so the
                        // HasAttributes test counts each num element once; an absent or
                        // non-numeric w:numId makes Int32.Parse throw.
                        if (reader.LocalName.Equals("num") && reader.HasAttributes)
                        {
                            // just adding all id's in the stream
                            nums.Add(Int32.Parse(reader.GetAttribute("w:numId")));
                        }
                        // Same rule as for num: attribute-less nodes such as end tags are skipped.
                        if (reader.LocalName.Equals("abstractNum"))
                        {
                            if (!reader.HasAttributes)
                                continue;
                            // just adding all id's in the stream
                            abstractNums.Add(Int32.Parse(reader.GetAttribute("w:abstractNumId")));
                        }
                    }
                }
                // Sorting puts the largest id last; for ids 3, 1, 7 the list becomes 1, 3, 7 and
                // the next id is 8.
                nums.Sort();
                abstractNums.Sort();
                if (nums.Count > 0)
                {
                    nextAvailableNumIDValue = nums[nums.Count - 1] + 1;
                }
                else
                {
                    nextAvailableNumIDValue = 1;
                }
                if (abstractNums.Count > 0)
                {
                    nextAvailableAbstractNumberingIDValue = abstractNums[abstractNums.Count - 1] + 1;
                }
                else
                {
                    nextAvailableAbstractNumberingIDValue = 1;
                }
            }

        }

        /// <summary>
        /// Builds a complete numbering document with num entries from id 0 and then describes the
        /// part for the package relationships.
        /// </summary>
        void CreateNumbering(FileStream f)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Auto;

            SemFileObject semObj;

            {
                XmlWriter writer = XmlWriter.Create(f, settings);
                // A new part has no existing ids, so num ids start at 0 here rather than at the 1
                // used for abstract ids.
                nextAvailableNumIDValue = 0;
                writer.WriteStartDocument();
                writer.WriteStartElement("w", "numbering", "http://schemas.microsoft.com/office/word/2007/wordml");

                writer.WriteAttributeString("xmlns", "w", null, "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                writer.WriteAttributeString("xmlns", "mc", null, "http://schemas.openxmlformats.org/markup-compatibility/2006");
                // Raw strings are written inside the root element, with num entries before
                // abstractNum entries.
                writer.WriteRaw(GetNumberingElements());
                writer.WriteRaw(GetAbstractNumberingElements());
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
            }

            {
                semObj = new SemFileObject();

                // Only the file name is kept, without the directory part of
                // sem_Numbering_Filename.
                semObj.Path = System.IO.Path.GetFileName(sem_Numbering_Filename);

                semObj.Type = RelationType.Numbering;

                // Each generated part gets a fresh id from zkk.GkN, taken once per
                // CreateNumbering call.
                semObj.ID = zkk.GkN.NTcH();
            }

            SemFile = semObj;
        }

        /// <summary>
        /// Copies the existing file into f, adding num entries right after the opening numbering
        /// tag and abstractNum entries just before its closing tag.
        /// </summary>
        void MergeNumbering(FileStream f)
        {
            XmlReaderSettings rSettings = new XmlReaderSettings();
            // CloseInput makes disposing the reader also close the stream opened inline below,
            // which otherwise has no owner.
            rSettings.CloseInput = true;
            OxmlWriter writer = new OxmlWriter(f);
            XmlReader reader = XmlReader.Create(File.Open(outputFilename, FileMode.Open), rSettings);
            try
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement())
                    {
                        if (reader.LocalName == "numbering")
                        {
                            writer.CopyNode(reader);
                            // The opening tag is copied first, so the new num entries become the
                            // first children of the root.
                            writer.WriteRaw(GetNumberingElements());
                        }
                        else
                        {
                            writer.CopyNode(reader);
                        }
                    }
                    else if (reader.LocalName == "numbering")
                    {
                        // Written before copying the end tag so the new abstract entries become
                        // the last children of the root.
                        writer.WriteRaw(GetAbstractNumberingElements());
                        writer.CopyNode(reader);
                    }
                    else
                    {
                        writer.CopyNode(reader);
                    }
                }
                writer.Close();
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }
        }

        /// <summary>
        /// Always produces exactly two num elements with consecutive ids; with a next id of 8 they
        /// get ids 8 and 9, and the field itself is not advanced.
        /// </summary>
        string GetNumberingElements()
        {
            StringBuilder res = new StringBuilder();
            int curNum = nextAvailableNumIDValue;

            res.Append(GetNumElement(curNum++));
            res.Append(GetNumElement(curNum++));
            return res.ToString();
        } 

        /// <summary>
        /// Emits one abstractNum for each item where UTND() or Numbered is true, using the item's
        /// eTNC() as its id; an empty list yields an empty string.
        /// </summary>
        string GetAbstractNumberingElements()
        {
            StringBuilder res = new StringBuilder();

            // Every abstractNum written in one call gets this same numId value.
            int numId = nextAvailableNumIDValue;

            foreach (NumberingItem numbering in numberings)
            {
                if (numbering.UTND() || numbering.Numbered)
                {
                    res.Append(GetAbstractNumElement(numbering.eTNC(), numId));
                }
            }
            return res.ToString();
        }

        /// <summary>
        /// Renders a single num element into a string so it can be inserted raw into either output
        /// path.
        /// </summary>
        string GetNumElement(int numId)
        {
            StringBuilder res = new StringBuilder();
            OxmlWriter writer = new OxmlWriter(res);
            writer.WriteStartElement("num");
            writer.WriteAttribute("numId", numId.ToString());
            writer.WriteEndElement();
            writer.Close();

            return res.ToString();
        }

        /// <summary>
        /// Renders an abstractNum with its id, a numId child linking it to the given num id, and
        /// nine level definitions.
        /// </summary>
        string GetAbstractNumElement(int abstractNumID, int numId)
        {
            StringBuilder res = new StringBuilder();
            OxmlWriter writer = new OxmlWriter(res);
            writer.WriteStartElement("abstractNum");
            writer.WriteAttribute("abstractNumId", abstractNumID.ToString());
            writer.WriteStartElement("numId");
            writer.WriteAttribute("val", numId.ToString());
            writer.WriteEndElement();
            // The level style is fixed here, so every abstract entry gets decimal numbers followed
            // by a parenthesis.
            WriteLevels(writer, NumberingType.TrailingDecimalParens);
            writer.WriteEndElement();
            writer.Close();
            return res.ToString();
        }

        /// <summary>
        /// One NumberingLevel is reused for all nine levels; its settings are reassigned before
        /// each WriteTo, and justification is set once since it never changes.
        /// </summary>
        static void WriteLevels(OxmlWriter writer, NumberingType numberingType)
        {
            NumberingLevel level = new NumberingLevel(writer);
            level.Justification = NumberingLevel.NumberingJustification.Left;
            // Levels 0 to 8 are written; NumberingType.Bullet matches no branch, so for it nothing
            // is written.
            for (int i = 0; i < 9; ++i)
            {
                if (numberingType == NumberingType.TrailingDecimalParens)
                {
                    level.Format = NumberingLevel.NumberingFormat.Decimal;
                    level.Text = NumberingLevel.NumberingText.TrailingParen;
                    // Indent grows by 360 per level: level 0 gets 360 and level 8 gets 3240.
                    level.Indent = 360 * (i + 1);
                    level.WriteTo(i);
                }
            }
        }

        /// <summary>
        /// Holds the settings of one list level and writes them as a lvl element through the shared
        /// writer.
        /// </summary>
        class NumberingLevel
        {
            readonly OxmlWriter writer;
            int indent;

            NumberingText numText;
            NumberingJustification numJustification;
            NumberingFormat numFormat;

            public NumberingLevel(OxmlWriter writer)
            {
                this.writer = writer;
            }

            public int Indent
            {
                get
                {
                    return indent;
                }
                set
                {
                    indent = value;
                }
            }

            public NumberingText Text
            {
                get
                {
                    return numText;
                }
                set
                {
                    numText = value;
                }
            }

            public NumberingJustification Justification
            {
                get
                {
                    return numJustification;
                }
                set
                {
                    numJustification = value;
                }
            }

            public NumberingFormat Format
            {
                get
                {
                    return numFormat;
                }
                set
                {
                    numFormat = value;
                }
            }

            /// <summary>
            /// Opens lvl and a second element with the same ilvl, then nests start, numFmt,
            /// lvlText, lvlJc and pPr inside that second element.
            /// </summary>
            public void WriteTo(int level)
            {
                writer.WriteStartElement("lvl");
                writer.WriteAttribute("ilvl", level.ToString());
                writer.WriteStartElement(StringTable.Get(288190));
                writer.WriteAttribute("ilvl", level.ToString());
                writer.WriteStartElement("start");
                writer.WriteAttribute("val", "1");
                writer.WriteEndElement();

                WriteFormat(writer, Format);
                WriteText(writer, level, Text);
                WriteJustification(writer, Justification);

                writer.WriteStartElement("pPr");
                WriteIndent(writer, Indent);
                writer.WriteEndElement();
                // Closes the element opened from the string table; the next call closes lvl.
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            /// <summary>
            /// The placeholder number is one-based: level 0 with TrailingParen gives "%1)", level 2
            /// with SurroundingParens gives "(%3)".
            /// </summary>
            static void WriteText(OxmlWriter writer, int level, NumberingText text)
            {
                writer.WriteStartElement("lvlText");
                // A value matching no case still writes an empty lvlText element with no val
                // attribute.
                switch (text)
                {
                    case NumberingText.TrailingPeriod:
                        writer.WriteAttribute("val", "%" + (level + 1) + ".");
                        break;
                    case NumberingText.TrailingParen:
                        writer.WriteAttribute("val", "%" + (level + 1) + ")");
                        break;
                    case NumberingText.SurroundingParens:
                        writer.WriteAttribute("val", "(%" + (level + 1) + ")");
                        break;
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// As in WriteText, an unmatched format writes numFmt without a val attribute.
            /// </summary>
            static void WriteFormat(OxmlWriter writer, NumberingFormat format)
            {
                writer.WriteStartElement("numFmt");
                switch (format)
                {
                    case NumberingFormat.LowerRoman:
                        writer.WriteAttribute("val", "lowerRoman");
                        break;
                    case NumberingFormat.LowerLetter:
                        writer.WriteAttribute("val", "lowerLetter");
                        break;
                    case NumberingFormat.Decimal:
                        writer.WriteAttribute("val", "decimal");
                        break;
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// Only Left and Center are mapped; any other value leaves lvlJc without a val.
            /// </summary>
            static void WriteJustification(OxmlWriter writer, NumberingJustification justification)
            {
                writer.WriteStartElement("lvlJc");
                switch (justification)
                {
                    case NumberingJustification.Left:
                        writer.WriteAttribute("val", "left");
                        break;
                    case NumberingJustification.Center:
                        writer.WriteAttribute("val", "center");
                        break;
                }
                writer.WriteEndElement();
            }

            /// <summary>
            /// Writes the left indent given plus a fixed hanging indent of 360.
            /// </summary>
            static void WriteIndent(OxmlWriter writer, int indent)
            {
                writer.WriteStartElement("ind");
                writer.WriteAttribute("left", indent.ToString());
                // Since level 0 also has a left indent of 360, the hanging number at that level
                // starts at the margin, 360 - 360 = 0.
                writer.WriteAttribute("hanging", "360");
                writer.WriteEndElement();
            }

            public enum NumberingFormat
            {
                LowerRoman,
                LowerLetter,
                Decimal
            }

            public enum NumberingJustification
            {
                Left,
                Center
            }

            public enum NumberingText
            {
                TrailingPeriod,
                TrailingParen,
                SurroundingParens
            }
        }

        /// <summary>
        /// Chooses the level style in WriteLevels; only TrailingDecimalParens produces output
        /// there.
        /// </summary>
        enum NumberingType
        {
            TrailingDecimalParens,
            Bullet
        }
    }
}
