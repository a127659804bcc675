/*
 * Splices generated content into an XML document file at a marker node and rewrites the file in
 * place. Generate first runs ScanDocument, which finds the largest numeric id on elements of one
 * name and, after the marker, captures one element as raw XML while reading page size and margins
 * from it into the page settings. A second pass copies the file to the temp path up to the marker,
 * writes a wrapper holding the captured XML, and lets the builder write content configured from
 * the setters. It then copies the rest and moves the temp file over the original. All setters must
 * be called before Generate, because ConfigureBuilder reads them only then.
 */
namespace vkr
{
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using System.Xml;

	public class DocumentInsertion
	{
		private readonly VkP.skl pageSettings;
		private string documentPath;
		/// <summary>
		/// Raw XML captured by CaptureSectionProperties and written verbatim by WriteSectionBreak.
		/// </summary>
		private string sectionProperties;
		private Quaratia.Generators.FormattedDocument.Document content;
		private readonly string tempPath;
		/// <summary>
		/// Null until the first MergeFlags call, which adopts the passed instance; later calls OR
		/// into it.
		/// </summary>
		private Dkg.xkU flags;
		private IEnumerable<DocumentRelations.DocumentRelationship> results;
		private readonly string insertionId;
		/// <summary>
		/// Stays -1 until ScanDocument replaces it with the value from NextId.
		/// </summary>
		private int nextElementId;
		private static readonly string AlternateInsertionMarker;
		private int startIndex;

		private string primaryText;

		private string secondaryText;

		private goT.RoG renderOptions;

		private Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem> entries;

		/// <summary>
		/// Left at its default OK unless Generate fails to find the marker.
		/// </summary>
		private DocumentInsertion.DocumentPartStatus status;

		private List<pkF.BkJ> outputItems;

		public DocumentInsertion(
			string documentPath,
			string tempPath,
			string insertionId)
		{
			VxDz.txDm.oWct5B();
			this.nextElementId = -1;
			this.pageSettings = new VkP.skl();
			this.SetDocumentPath(documentPath);
			this.tempPath = tempPath;
			this.insertionId = insertionId;
		}

		public VkP.skl GetPageSettings() => this.pageSettings;

		public void SetDocumentPath(
			string value)
		{
			this.documentPath = value;
		}

		/// <summary>
		/// Same path as GetTempPath; after Generate, the file there has been moved over
		/// documentPath.
		/// </summary>
		public string GetOutputPath() => this.GetTempPath();

		public string GetTempPath() => this.tempPath;

		public void SetContent(
			Quaratia.Generators.FormattedDocument.Document value)
		{
			this.content = value;
		}

		public Quaratia.Generators.FormattedDocument.Document GetContent() => this.content;

		public IEnumerable<DocumentRelations.DocumentRelationship> GetResults() => this.results;

		private void SetResults(
			IEnumerable<DocumentRelations.DocumentRelationship> value)
		{
			this.results = value;
		}

		/// <summary>
		/// Each of the five boolean pairs is combined with OR, so a flag that is set once stays set
		/// across merges.
		/// </summary>
		public void MergeFlags(
			Dkg.xkU value)
		{
			if (this.flags == null)
			{
				this.flags = value;
				return;
			}
			this.flags.sT2G(value.AT2Q() || this.flags.AT2Q());
			this.flags.ET2b(value.fT2C() || this.flags.fT2C());
			this.flags.QT2l(value.gT2I() || this.flags.gT2I());
			this.flags.VT2o(value.GT27() || this.flags.GT27());
			this.flags.CT2V(value.IT2F() || this.flags.IT2F());
		}

		public Dkg.xkU GetFlags() => this.flags;

		public void SetStartIndex(
			int value)
		{
			this.startIndex = value;
		}

		public int GetStartIndex() => this.startIndex;

		public void SetPrimaryText(
			string value)
		{
			this.primaryText = value;
		}

		public string GetPrimaryText() => this.primaryText;

		public void SetSecondaryText(
			string value)
		{
			this.secondaryText = value;
		}

		public string GetSecondaryText() => this.secondaryText;

		public void SetRenderOptions(
			goT.RoG value)
		{
			this.renderOptions = value;
		}

		public goT.RoG GetRenderOptions() => this.renderOptions;

		public void SetEntries(
			Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem> value)
		{
			this.entries = value;
		}

		public Dictionary<string, Quaratia.Generators.FormattedDocument.Generators.DocxGenerator.NamedItem> GetEntries() => this.entries;

		public IEnumerable<pkF.BkJ> GetOutputItems() => this.outputItems;

		public DocumentInsertion.DocumentPartStatus GetStatus() => this.status;

		private void SetStatus(
			DocumentInsertion.DocumentPartStatus value)
		{
			this.status = value;
		}

		public void Generate()
		{
			this.ScanDocument();
			// A fresh reader is needed because ScanDocument consumed its own reader to the end.
			using (XmlReader reader = XmlReader.Create(this.documentPath))
			{
				using (Stream stream = File.Create(this.GetTempPath()))
				{
					using (XmlOutput.RawXmlWriter writer = new XmlOutput.RawXmlWriter(stream))
					{
						// The builder wraps the same writer, so its output lands between the
						// section break and the copied remainder.
						using (Nk3.WkV builder = new Nk3.WkV(writer))
						{
							// On success the reader sits on the first start element, or on the
							// named node, after the marker. The builder writes before that node is
							// copied.
							if (this.CopyUntilInsertionPoint(writer, reader))
							{
								this.ConfigureBuilder(builder);
								builder.WT5e();
								builder.FT5c();
								this.CollectResults(builder);
							}
							else
							{
								// The results and output items stay unset in this case, so their
								// getters return null.
								this.SetStatus(DocumentInsertion.DocumentPartStatus.DidNotFindInsertionId);
							}
							// Runs in both branches. The node the reader is on has not been
							// written yet.
							this.CopyRemainder(writer, reader);
							writer.Flush();
						}
					}
				}
			}
			// The original is deleted only after every writer is disposed, so the temp file is
			// complete when it is moved.
			File.Delete(this.documentPath);
			File.Move(this.GetTempPath(), this.documentPath);
		}

		private void CollectResults(
			Nk3.WkV builder)
		{
			// Flags are merged rather than replaced, so earlier MergeFlags calls survive.
			this.MergeFlags(builder.cTcw());
			this.SetResults(builder.VTeL());
			this.outputItems = new List<pkF.BkJ>(builder.XTcx());
		}

		private void ConfigureBuilder(
			Nk3.WkV builder)
		{
			builder.DTci(this.GetPageSettings());
			builder.eTcT(this.GetPrimaryText());
			builder.JTeA(this.GetContent());
			builder.oTcO(this.GetStartIndex());
			builder.BTcs(this.GetSecondaryText());
			// Passes the scanned value, one past the largest existing id, so the builder can
			// number new elements without clashing.
			builder.BTch(this.nextElementId);
			builder.TTcB(this.GetRenderOptions());
			builder.BTcq(this.GetEntries());
		}

		private bool TryCaptureSectionProperties(
			XmlReader reader)
		{
			// Captures only when the reader is on a start element with the expected name;
			// otherwise the reader is not moved.
			if (reader.IsStartElement() && reader.LocalName == wxDc.FxDB.bJku(270190))
			{
				this.CaptureSectionProperties(reader);
				return true;
			}
			return false;
		}

		private void CaptureSectionProperties(
			XmlReader reader)
		{
			StringBuilder builder = new StringBuilder();
			using (XmlOutput.RawXmlWriter writer = new XmlOutput.RawXmlWriter(builder))
			{
				// The reader is on the start tag here. It is copied first, and the loop then
				// copies each following node in read order.
				writer.CopyNode(reader);
				string localName;
				do
				{
					reader.Read();
					writer.CopyNode(reader);
					localName = reader.LocalName;
					if (!(localName == wxDc.FxDB.bJku(270206)))
					{
						if (localName == wxDc.FxDB.bJku(270218))
						{
							this.ReadPageMargins(reader);
						}
					}
					else
					{
						this.ReadPageSize(reader);
					}
				}
				while (reader.LocalName != wxDc.FxDB.bJku(270190));
				writer.Flush();
				this.sectionProperties = builder.ToString();
			}
		}

		private void ReadPageMargins(
			XmlReader reader)
		{
			VkP.skl settings = this.GetPageSettings();
			string text = reader.GetAttribute(wxDc.FxDB.bJku(270232));
			// A missing attribute keeps the current setting by round-tripping it through text.
			// Present text that is not an integer makes int.Parse throw.
			if (text == null)
			{
				text = this.GetPageSettings().mT5g().ToString();
			}
			settings.cT5P(int.Parse(text));

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270246));
			if (text == null)
			{
				text = this.GetPageSettings().TT54().ToString();
			}
			settings.NT5O(int.Parse(text));

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270264));
			if (text == null)
			{
				text = this.GetPageSettings().jT53().ToString();
			}
			settings.oT51(int.Parse(text));

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270284));
			if (text == null)
			{
				text = this.GetPageSettings().CT5x().ToString();
			}
			settings.kT5a(int.Parse(text));

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270300));
			if (text == null)
			{
				text = this.GetPageSettings().gT5Z().ToString();
			}
			settings.XT5C(int.Parse(text));

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270320));
			if (text == null)
			{
				text = this.GetPageSettings().qT5E().ToString();
			}
			settings.rT5I(int.Parse(text));

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270340));
			if (text == null)
			{
				text = this.GetPageSettings().Header.ToString();
			}
			settings.Header = int.Parse(text);
		}

		private void ReadPageSize(
			XmlReader reader)
		{
			VkP.skl settings = this.GetPageSettings();
			string text = reader.GetAttribute(wxDc.FxDB.bJku(270360));
			if (text == null)
			{
				text = this.GetPageSettings().Width.ToString();
			}
			settings.Width = int.Parse(text);

			settings = this.GetPageSettings();
			text = reader.GetAttribute(wxDc.FxDB.bJku(270370));
			if (text == null)
			{
				text = this.GetPageSettings().Height.ToString();
			}
			settings.Height = int.Parse(text);

			// Landscape is only ever set to true here, never reset, so it stays true once any
			// scanned element sets it.
			if (reader.GetAttribute(wxDc.FxDB.bJku(270380)) == wxDc.FxDB.bJku(270400))
			{
				this.GetPageSettings().Landscape = true;
			}
		}

		private void ScanDocument()
		{
			List<int> ids = new List<int>();
			bool markerFound = false;
			bool captured = false;
			using (XmlReader reader = XmlReader.Create(this.documentPath))
			{
				while (reader.Read())
				{
					if (reader.HasValue)
					{
						if (this.IsInsertionMarker(reader.Value))
						{
							markerFound = true;
						}
					}
					// Each element of this name that has attributes must carry a parsable integer
					// in the second attribute, or int.Parse throws.
					if (reader.LocalName.Equals(wxDc.FxDB.bJku(270422)) && reader.HasAttributes)
					{
						ids.Add(int.Parse(reader.GetAttribute(wxDc.FxDB.bJku(53662))));
					}
					// Capture is attempted only at or after the marker node.
					if (!markerFound)
					{
						continue;
					}
					if (captured)
					{
						continue;
					}
					// Once a capture succeeds, later matching elements are ignored, so only the
					// first one after the marker is used.
					captured = this.TryCaptureSectionProperties(reader);
				}
			}
			this.nextElementId = DocumentInsertion.NextId(ids);
		}

		/// <summary>
		/// Returns the largest id plus one. For example, ids 3, 7, 5 sort to 3, 5, 7 and give 8; an
		/// empty list gives 0.
		/// </summary>
		private static int NextId(
			IEnumerable<int> ids)
		{
			List<int> sorted = new List<int>(ids);
			sorted.Sort();
			if (sorted.Count > 0)
			{
				return sorted[sorted.Count - 1] + 1;
			}
			return 0;
		}

		private bool CopyUntilInsertionPoint(
			XmlOutput.RawXmlWriter writer,
			XmlReader reader)
		{
			while (reader.Read())
			{
				// The marker node itself is never copied: the reader moves past it before copying
				// resumes.
				if (reader.HasValue && this.IsInsertionMarker(reader.Value))
				{
					reader.Read();
					DocumentInsertion.CopyUntilStartElement(writer, reader);
					// The section break goes after any non-element nodes that follow the marker
					// and before the next start element.
					this.WriteSectionBreak(writer);
					writer.Flush();
					return true;
				}
				writer.CopyNode(reader);
			}
			writer.Flush();
			return false;
		}

		/// <summary>
		/// Matches by exact string equality against a fixed value, the static alternate marker, or
		/// this instance's insertion id.
		/// </summary>
		private bool IsInsertionMarker(
			string value)
		{
			return value == wxDc.FxDB.bJku(270436)
				|| value == DocumentInsertion.AlternateInsertionMarker
				|| value == this.insertionId;
		}

		private static void CopyUntilStartElement(
			XmlOutput.RawXmlWriter writer,
			XmlReader reader)
		{
			// Stops without copying the node it stops on; CopyRemainder writes that node later.
			while (!reader.IsStartElement() && reader.LocalName != wxDc.FxDB.bJku(270474))
			{
				writer.CopyNode(reader);
				reader.Read();
			}
		}

		public void WriteSectionBreak(
			XmlOutput.RawXmlWriter writer)
		{
			writer.WriteStartElement(wxDc.FxDB.bJku(270486));
			writer.WriteStartElement(wxDc.FxDB.bJku(270492));
			writer.WriteRaw(this.sectionProperties);
			writer.WriteStartElement(wxDc.FxDB.bJku(215044));
			writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(270512));
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		private void CopyRemainder(
			XmlOutput.RawXmlWriter writer,
			XmlReader reader)
		{
			// Starts true so that a captured-name element opened before any paragraph-like element
			// triggers the extra output.
			bool atParagraphEnd = true;
			// The current node may already be the start of that element, so the state is taken
			// before copying it.
			bool inSectionProperties = reader.LocalName == wxDc.FxDB.bJku(270190);
			writer.CopyNode(reader);
			while (reader.Read())
			{
				DocumentInsertion.ProcessTrailingNode(writer, reader, ref atParagraphEnd, ref inSectionProperties);
				writer.CopyNode(reader);
			}
		}

		private static void ProcessTrailingNode(
			XmlOutput.RawXmlWriter writer,
			XmlReader reader,
			ref bool atParagraphEnd,
			ref bool inSectionProperties)
		{
			// A start tag turns the flag on and the matching end tag turns it off.
			if (reader.LocalName == wxDc.FxDB.bJku(270190))
			{
				inSectionProperties = reader.IsStartElement();
			}
			if (reader.LocalName == wxDc.FxDB.bJku(270486))
			{
				atParagraphEnd = !reader.IsStartElement();
			}
			// While both flags hold, the same element and attribute that WriteSectionBreak appends
			// are written ahead of each node copied.
			if (inSectionProperties && atParagraphEnd)
			{
				writer.WriteStartElement(wxDc.FxDB.bJku(215044));
				writer.WriteAttributeString(wxDc.FxDB.bJku(270502), wxDc.FxDB.bJku(270512));
				writer.WriteEndElement();
			}
		}

		public enum DocumentPartStatus
		{
			OK = 0,
			DidNotFindInsertionId = 1,
		}
	}
}
