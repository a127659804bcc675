/*
 * Writes an XML part that defines numbered lists, either as a new file or by merging entries into
 * an existing file at ExistingPath. Generate picks the path. BuildAbstractNums emits two entries
 * whose ids start at nextAbstractNumId, and BuildNums emits one entry per qualifying list, each
 * referencing the first of those ids. Each of these entries carries nine level overrides written
 * through NumberingLevel. ReadExistingIds scans an existing file once to find the next free ids,
 * and caches them in nextNumId and nextAbstractNumId.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;

using Quaratia.Generators.FormattedDocument.Generators;

namespace Dko
{	
	internal partial class NumberingPart
	{
		private readonly string existingPath;
		private readonly string outputPath;
		
		private DocumentRelations.DocumentRelationship relationship;
		/// <summary>
		/// -1 means the existing file has not been scanned yet, and ReadExistingIds uses it as its
		/// cache check.
		/// </summary>
		private int nextNumId;
		private int nextAbstractNumId;
		/// <summary>
		/// Stays null until the Lists setter runs, and BuildNums enumerates it without a null
		/// check, so Lists must be assigned before Generate.
		/// </summary>
		private List<pkF.BkJ> lists;
		
		enum NumberingType
		{
			/// <summary>
			/// WriteLevelOverrides only acts on this value; with Bullet it writes no levels.
			/// </summary>
			TrailingDecimalParens = 0,
            Bullet
		};
		
		private partial class NumberingLevel
		{			
			public enum NumberingFormat
			{
				LowerRoman = 0,
				LowerLetter = 1,
				Decimal = 2
			};
			public enum NumberingText
			{
				TrailingPeriod = 0,
				TrailingParen = 1,
				SurroundingParens = 2
			}
			public enum NumberingJustification
			{
				Left = 0,
    			Center = 1
			}
			
			private readonly XmlOutput.RawXmlWriter writer;

			public NumberingLevel(XmlOutput.RawXmlWriter writer)
			{
				this.writer = writer;
			}
			
            public int Indent { get { return indent; } set { indent = value; } }
            public NumberingText Text { get { return this.text; } set { text = value; } }
            public NumberingJustification Justification { get { return this.justification; } set { justification = value; } }
            public NumberingFormat Format { get { return format; } set { format = value; } }
			
			private int indent;
			private NumberingText text;
			private NumberingJustification justification;
			private NumberingFormat format;
			
			/// <summary>
			/// Opens two nested elements that both carry the zero-based level. It adds a fixed
			/// child and then the format, text and justification elements, with the indentation
			/// wrapped in one more element. It ends with three closes, one for the wrapper and one
			/// for each of the two outer elements, which leaves the writer at the depth it started
			/// from.
			/// </summary>
			public void Write(int level)
			{
				writer.WriteStartElement(wxDc.FxDB.bJku(281704));
				writer.WriteAttributeString(wxDc.FxDB.bJku(270732), level.ToString());
				writer.WriteStartElement(wxDc.FxDB.bJku(281730));
				writer.WriteAttributeString(wxDc.FxDB.bJku(270732), level.ToString());
				writer.WriteStartElement(wxDc.FxDB.bJku(281740));
				writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(119118));
				writer.WriteEndElement();
				WriteNumberFormat(writer, Format);
				WriteLevelText(writer, level, Text);
				WriteJustification(writer, Justification);
				writer.WriteStartElement(wxDc.FxDB.bJku(270492));
				WriteIndentation(writer, Indent);
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			
			/// <summary>
			/// The attribute value is a fixed prefix, the one-based level, then a fixed suffix. For
			/// example, level 2 puts 3 between them. TrailingPeriod and TrailingParen share a
			/// prefix, and TrailingParen and SurroundingParens share a suffix. A value outside the
			/// three cases writes the element with no attribute.
			/// </summary>
			private static void WriteLevelText(XmlOutput.RawXmlWriter writer, int level, NumberingText text)
			{
				writer.WriteStartElement(wxDc.FxDB.bJku(281770));
				switch (text)
				{
					case NumberingText.TrailingPeriod:
						writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(19288) + (level +1) + wxDc.FxDB.bJku(1512));
						break;
					case NumberingText.TrailingParen:
						writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(19288) + (level +1) + wxDc.FxDB.bJku(22070));
						break;
					case NumberingText.SurroundingParens:
						writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(281788) + (level +1) + wxDc.FxDB.bJku(22070));
						break;
				}
				writer.WriteEndElement();
			}
			
			/// <summary>
			/// As in WriteLevelText, an unmatched format still writes an empty element.
			/// </summary>
			private static void WriteNumberFormat(XmlOutput.RawXmlWriter writer, NumberingFormat value)
			{
				writer.WriteStartElement(wxDc.FxDB.bJku(281796));
                switch (value)
				{
					case NumberingFormat.Decimal:
						writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(281812));
						break;
					case NumberingFormat.LowerLetter:
						writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(281830));
						break;
					case NumberingFormat.LowerRoman:
						writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(281856));
						break;
				}
				writer.WriteEndElement();
			}
			
			/// <summary>
			/// Only Left and Center add an attribute; any other value leaves the element bare.
			/// </summary>
			private static void WriteJustification(XmlOutput.RawXmlWriter writer, NumberingJustification value)
			{
				writer.WriteStartElement(wxDc.FxDB.bJku(281880));
                if (value == NumberingJustification.Left)
				{
					writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(80928));
				}
				else if (value == NumberingJustification.Center)
				{
					writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(180778));
				}
				writer.WriteEndElement();
			}
			
			/// <summary>
			/// The indent value goes into the first attribute, and the second attribute is always
			/// the same fixed value.
			/// </summary>
			private static void WriteIndentation(XmlOutput.RawXmlWriter writer, int value)
			{
				writer.WriteStartElement(wxDc.FxDB.bJku(281894));
				writer.WriteAttributeString(wxDc.FxDB.bJku(80928), value.ToString());
                writer.WriteAttributeString(wxDc.FxDB.bJku(281904), wxDc.FxDB.bJku(281922));
				writer.WriteEndElement();
			}
		}
		
		/// <summary>
		/// Both ids start at -1, so nothing is known about existing ids until ReadExistingIds runs.
		/// </summary>
		public NumberingPart(string path)
		{
			nextNumId = -1;
			nextAbstractNumId = -1;
			outputPath = path;
		}
		
		public string ExistingPath { get { return existingPath; } }
        public string OutputPath { get { return outputPath; } }
        
        /// <summary>
        /// With an existing file, the first call scans it and returns one past the highest id
        /// found. Later calls return the cached value. Without an existing file it always returns
        /// 1.
        /// </summary>
        public int NextNumId
        {
            get
            {
                if (ExistingPath != null) {
                    ReadExistingIds();
                    return nextNumId;
                }
                return 1;
            }
        }
        
        public DocumentRelations.DocumentRelationship Relationship
        {
            get { return relationship; }
            private set { relationship = value; }
        }
        
        /// <summary>
        /// The setter copies the input, and a null input becomes an empty list.
        /// </summary>
        public IEnumerable<pkF.BkJ> Lists
        {
            set { lists = (value == null) ? new List<pkF.BkJ>() : new List<pkF.BkJ>(value); }
        }

        /// <summary>
        /// The output file is always created first. In the merge case, the stream must be closed
        /// before the existing file is deleted and the output is moved onto its path, so that the
        /// merged file ends up under the existing path.
        /// </summary>
        public void Generate()
        {
            FileStream fileStream = File.Create(OutputPath);

            if (ExistingPath != null)
            {
                MergeIntoExistingPart(fileStream);
                fileStream.Close();
                File.Delete(ExistingPath);
                File.Move(OutputPath, ExistingPath);
            }
            else
            {
                WriteNewPart(fileStream);
                fileStream.Close();
            }
        }

        private void ReadExistingIds()
        {
            // Returns early if a previous call already filled the cache.
            if (nextNumId != -1)
            {
                return;
            }
            List<int> list = new List<int>();
            List<int> list2 = new List<int>();
            using (FileStream fileStream = File.Open(ExistingPath, FileMode.Open))
            {
                XmlReader xmlReader = XmlReader.Create(fileStream);
                while (xmlReader.Read())
                {
                    // End tags have no attributes, so only start elements with attributes are
                    // counted. If an element lacks the id attribute, int.Parse receives null and
                    // throws.
                    if (xmlReader.LocalName.Equals(wxDc.FxDB.bJku(273048)) && xmlReader.HasAttributes)
                    {
                        list.Add(int.Parse(xmlReader.GetAttribute(wxDc.FxDB.bJku(273074))));
                    }
					
                    if (xmlReader.LocalName.Equals(wxDc.FxDB.bJku(270548)) && xmlReader.HasAttributes)
                    {
                        list2.Add(int.Parse(xmlReader.GetAttribute(wxDc.FxDB.bJku(273108))));
                    }
                }
            }
			
			// After sorting, the last entry is the maximum. For example, ids 3, 7 and 5 give a
			// next id of 8, and an empty list gives 1.
			list.Sort();
            list2.Sort();
            if (list.Count <= 0) {
                nextAbstractNumId = 1;
            } else {
                nextAbstractNumId = list[list.Count-1] + 1;
            }
			if (list2.Count <= 0) {
                nextNumId = 1;
            } else {
                nextNumId = list2[list2.Count - 1] + 1;
            }
        }

        private void WriteNewPart(FileStream fileStream)
        {
            // A new part numbers its abstract entries from 0, so BuildAbstractNums produces ids 0
            // and 1.
            nextAbstractNumId = 0;
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Auto;
            XmlWriter xmlWriter = XmlWriter.Create(fileStream, xmlWriterSettings);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(wxDc.FxDB.bJku(182906), wxDc.FxDB.bJku(273126), wxDc.FxDB.bJku(273148));
            xmlWriter.WriteAttributeString(wxDc.FxDB.bJku(271498), wxDc.FxDB.bJku(270830), null, wxDc.FxDB.bJku(273272));
            xmlWriter.WriteAttributeString(wxDc.FxDB.bJku(271498), wxDc.FxDB.bJku(273410), null, wxDc.FxDB.bJku(273416));
            // The abstract entries are written before the list entries, the same order the merge
            // path uses.
            xmlWriter.WriteRaw(BuildAbstractNums());
            xmlWriter.WriteRaw(BuildNums());
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            // Only the new-part path sets Relationship, so it stays null after a merge.
            DocumentRelations.DocumentRelationship value = new DocumentRelations.DocumentRelationship
            {
                Path = Path.GetFileName(OutputPath)
            };
            value.Type = Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.RelationType.Numbering;
            value.ID = zkk.GkN.NTcH();
            Relationship = value;
        }

        private void MergeIntoExistingPart(FileStream fileStream)
        {
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings
            {
                CloseInput = true
            };
            XmlOutput.RawXmlWriter scope = new XmlOutput.RawXmlWriter(fileStream);
            // CloseInput makes disposing the reader also close the stream opened inline for
            // ExistingPath.
            using (XmlReader xmlReader = XmlReader.Create(File.Open(ExistingPath, FileMode.Open), xmlReaderSettings))
            {
                while (xmlReader.Read())
                {
                    // The abstract entries are inserted right after the matching element's start
                    // tag is copied, so they come before its existing children.
                    if (xmlReader.IsStartElement() && xmlReader.LocalName == wxDc.FxDB.bJku(273126))
                    {
                        scope.CopyNode(xmlReader);
                        scope.WriteRaw(BuildAbstractNums());
                    }
                    else if (xmlReader.LocalName == wxDc.FxDB.bJku(273126))
                    {
                        scope.WriteRaw(BuildNums());
                        scope.CopyNode(xmlReader);
                    }
                    else
                    {
                        scope.CopyNode(xmlReader);
                    }
                }
                scope.Flush();
            }
        }

        /// <summary>
        /// Always emits exactly two entries with consecutive ids. For example, nextAbstractNumId 4
        /// gives ids 4 and 5.
        /// </summary>
        private string BuildAbstractNums()
        {
            StringBuilder stringBuilder = new StringBuilder();
            int num = nextAbstractNumId;
            stringBuilder.Append(BuildAbstractNum(num++));
            stringBuilder.Append(BuildAbstractNum(num++));
            return stringBuilder.ToString();
        }

        private string BuildNums()
        {
            StringBuilder stringBuilder = new StringBuilder();
            // The variable named indent holds nextAbstractNumId, so every entry references the
            // first id produced by BuildAbstractNums.
            int indent = nextAbstractNumId;
            using (List<pkF.BkJ>.Enumerator enumerator = lists.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    pkF.BkJ current = enumerator.Current;
                    // Lists for which UTND returns true are written even when Numbered is false,
                    // and the continue keeps them from being written twice.
                    if (current.UTND())
                    {
                        stringBuilder.Append(BuildNum(current.eTNC(), indent));
                        continue;
                    }
						
                    if (current.Numbered)
                    {
                        stringBuilder.Append(BuildNum(current.eTNC(), indent));
                    }
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Produces one empty element whose only attribute is the given id.
        /// </summary>
        private string BuildAbstractNum(int id)
        {
            StringBuilder stringBuilder = new StringBuilder();
            XmlOutput.RawXmlWriter qk= new XmlOutput.RawXmlWriter(stringBuilder);
			
            qk.WriteStartElement(wxDc.FxDB.bJku(273048));
            qk.WriteAttributeString(wxDc.FxDB.bJku(273478), id.ToString());
            qk.WriteEndElement();
            qk.Flush();
			
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The first argument becomes the entry's own id. The second is written into a child
        /// element as the id of the abstract entry it uses.
        /// </summary>
        private string BuildNum(int id, int indent)
        {
            StringBuilder stringBuilder = new StringBuilder();
            XmlOutput.RawXmlWriter a = new XmlOutput.RawXmlWriter(stringBuilder);
			
            a.WriteStartElement(wxDc.FxDB.bJku(270548));
            a.WriteAttributeString(wxDc.FxDB.bJku(270744), id.ToString());
            a.WriteStartElement(wxDc.FxDB.bJku(273478));
            a.WriteAttributeString(wxDc.FxDB.bJku(270502), indent.ToString());
            a.WriteEndElement();
            WriteLevelOverrides(a, NumberingType.TrailingDecimalParens);
            a.WriteEndElement();
            a.Flush();
			
            return stringBuilder.ToString();
        }

        private static void WriteLevelOverrides(XmlOutput.RawXmlWriter writer, NumberingType type)
        {
            NumberingLevel level = new NumberingLevel(writer);
            level.Justification = NumberingLevel.NumberingJustification.Left;
            // Nine levels, 0 through 8, are written. Indents grow by 360 per level, from 360 at
            // level 0 to 3240 at level 8. Justification is set once before the loop because it is
            // the same for every level.
            for (int num = 0; num < 9; num++)
            {
                switch (type)
                {
                    case NumberingType.TrailingDecimalParens:
                        level.Format = NumberingLevel.NumberingFormat.Decimal;
                        level.Text = NumberingLevel.NumberingText.TrailingParen;
                        level.Indent = 360 * (num + 1);
                        level.Write(num);
                        break;
                }
            }
        }
    }
}
