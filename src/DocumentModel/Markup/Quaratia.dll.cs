/*
 * Writes XML markup as raw text through a System.Xml.XmlWriter, copies one reader node at a time
 * to a writer, and loads AXVG JSON into a diagram. RawXmlWriter builds tags itself. It leaves a
 * start tag open so attributes and namespace declarations can be appended, and the next child,
 * content or end call closes that tag first. A stack of element names lets WriteEndElement write
 * the matching closing tag. IntermediateFormat deserializes JSON with shared settings and hands
 * the root and options to a converter that fills the diagram.
 */
namespace DocumentModel.Markup
{
	public class RawXmlWriter : System.IDisposable
	{
		private readonly System.Xml.XmlWriter writer;
		/// <summary>
		/// True after a start tag is written and before anything else follows it; while true, the
		/// start tag's closing text has not yet been written.
		/// </summary>
		private bool startTagOpen;
		/// <summary>
		/// Holds one entry per WriteStartElement call, and WriteEndElement pops one, so end calls
		/// must match starts in last-in, first-out order.
		/// </summary>
		private readonly System.Collections.Generic.Stack<ElementName> openElements;

		public RawXmlWriter(System.IO.Stream stream)
		{
			dLvA.DLvO.MTTr();
			openElements = new System.Collections.Generic.Stack<ElementName>();
			// Auto conformance lets the writer accept fragments or several top-level elements, and
			// omitting the declaration makes output begin with the first markup written.
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings
			{
				OmitXmlDeclaration = true,
				ConformanceLevel = System.Xml.ConformanceLevel.Auto
			};
			writer = System.Xml.XmlWriter.Create(stream, settings);
		}

		/// <summary>
		/// Uses the same settings as the stream constructor, but the markup is appended to the
		/// given builder.
		/// </summary>
		public RawXmlWriter(System.Text.StringBuilder output)
		{
			dLvA.DLvO.MTTr();
			openElements = new System.Collections.Generic.Stack<ElementName>();
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings
			{
				ConformanceLevel = System.Xml.ConformanceLevel.Auto,
				OmitXmlDeclaration = true
			};
			writer = System.Xml.XmlWriter.Create(output, settings);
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
			// A nested start first closes the parent's still-open tag; startTagOpen then stays
			// true because the new tag is open.
			if (startTagOpen)
			{
				writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
			}
			writer.WriteRaw(lLQ0.ELQe.ULf1(287864));
			writer.WriteRaw(localName);
			startTagOpen = true;
			// The stored prefix is a fixed fetched string, and WriteEndElement later writes it
			// with a separator before the local name.
			openElements.Push(new ElementName(lLQ0.ELQe.ULf1(187014), localName));
		}

		public void WriteStartElement(string prefix, string localName)
		{
			if (startTagOpen)
			{
				writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
			}
			writer.WriteRaw(lLQ0.ELQe.ULf1(82650));
			writer.WriteRaw(prefix);
			writer.WriteRaw(lLQ0.ELQe.ULf1(162));
			writer.WriteRaw(localName);
			startTagOpen = true;
			openElements.Push(new ElementName(prefix, localName));
		}

		/// <summary>
		/// Writes a whole element in one call: open tag, value as given with no escaping, then
		/// close tag. Nothing is pushed, so no WriteEndElement is needed, and startTagOpen is left
		/// false.
		/// </summary>
		public void WriteElementString(string localName, string value)
		{
			if (startTagOpen)
			{
				writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
				startTagOpen = false;
			}
			writer.WriteRaw(lLQ0.ELQe.ULf1(287864));
			writer.WriteRaw(localName);
			writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
			writer.WriteRaw(value);
			writer.WriteRaw(lLQ0.ELQe.ULf1(287874));
			writer.WriteRaw(localName);
			writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
		}

		/// <summary>
		/// Appends to whatever was written last, so it belongs only between WriteStartElement and
		/// the first content; the value is written without escaping.
		/// </summary>
		public void WriteAttribute(string name, string value)
		{
			writer.WriteRaw(lLQ0.ELQe.ULf1(3272));
			writer.WriteRaw(name);
			writer.WriteRaw(lLQ0.ELQe.ULf1(287886));
			writer.WriteRaw(value);
			writer.WriteRaw(lLQ0.ELQe.ULf1(37130));
		}

		public void WriteAttribute(string prefix, string localName, string value)
		{
			writer.WriteRaw(lLQ0.ELQe.ULf1(3272));
			writer.WriteRaw(prefix);
			writer.WriteRaw(lLQ0.ELQe.ULf1(162));
			writer.WriteRaw(localName);
			writer.WriteRaw(lLQ0.ELQe.ULf1(287886));
			writer.WriteRaw(value);
			writer.WriteRaw(lLQ0.ELQe.ULf1(37130));
		}

		/// <summary>
		/// Like WriteAttribute, this must follow a start tag while it is still open.
		/// </summary>
		public void WriteNamespaceDeclaration(string prefix, string uri)
		{
			writer.WriteRaw(lLQ0.ELQe.ULf1(287894));
			writer.WriteRaw(prefix);
			writer.WriteRaw(lLQ0.ELQe.ULf1(287886));
			writer.WriteRaw(uri);
			writer.WriteRaw(lLQ0.ELQe.ULf1(37130));
		}

		/// <summary>
		/// Pops the most recent start, and Stack.Pop throws InvalidOperationException if none is
		/// open. A separate closing tag is always written, even for an element with no content.
		/// </summary>
		public void WriteEndElement()
		{
			if (startTagOpen)
			{
				writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
				startTagOpen = false;
			}
			ElementName element = openElements.Pop();
			writer.WriteRaw(lLQ0.ELQe.ULf1(287904));
			writer.WriteRaw(element.Prefix);
			writer.WriteRaw(lLQ0.ELQe.ULf1(162));
			writer.WriteRaw(element.LocalName);
			writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
		}

		/// <summary>
		/// Text passes through unescaped; WriteText is the escaping path.
		/// </summary>
		public void WriteRaw(string text)
		{
			if (startTagOpen)
			{
				writer.WriteRaw(lLQ0.ELQe.ULf1(82664));
				startTagOpen = false;
			}
			writer.WriteRaw(text);
		}

		/// <summary>
		/// Each of six character codes is replaced by a fetched prefix, the decimal code and a
		/// fetched suffix; for example, the character with code 38 becomes prefix + "38" + suffix.
		/// </summary>
		private string EscapeText(string text)
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder(text);
			int[] codes = new int[6] { 38, 60, 62, 34, 61, 39 };
			for (int i = 0; i < codes.Length; i++)
			{
				int code = codes[i];
				char character = (char)code;
				builder = builder.Replace(character.ToString(), lLQ0.ELQe.ULf1(287912) + code.ToString() + lLQ0.ELQe.ULf1(215902));
			}
			return builder.ToString();
		}

		/// <summary>
		/// Uses the underlying writer's structured methods, which escape values themselves and do
		/// not update startTagOpen or openElements. The reader must already sit on the node, and it
		/// is not advanced. Empty elements are closed at once, and attributes are copied including
		/// defaults.
		/// </summary>
		public void WriteNode(System.Xml.XmlReader reader)
		{
			switch (reader.NodeType)
			{
			case System.Xml.XmlNodeType.Element:
				writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
				writer.WriteAttributes(reader, true);
				if (reader.IsEmptyElement)
				{
					writer.WriteEndElement();
				}
				break;
			case System.Xml.XmlNodeType.Text:
				writer.WriteString(reader.Value);
				break;
			case System.Xml.XmlNodeType.CDATA:
				writer.WriteCData(reader.Value);
				break;
			case System.Xml.XmlNodeType.EntityReference:
				writer.WriteEntityRef(reader.Name);
				break;
			case System.Xml.XmlNodeType.ProcessingInstruction:
			case System.Xml.XmlNodeType.XmlDeclaration:
				writer.WriteProcessingInstruction(reader.Name, reader.Value);
				break;
			case System.Xml.XmlNodeType.Comment:
				writer.WriteComment(reader.Value);
				break;
			case System.Xml.XmlNodeType.DocumentType:
				writer.WriteDocType(reader.Name, reader.GetAttribute(lLQ0.ELQe.ULf1(287920)), reader.GetAttribute(lLQ0.ELQe.ULf1(287936)), reader.Value);
				break;
			case System.Xml.XmlNodeType.Whitespace:
			case System.Xml.XmlNodeType.SignificantWhitespace:
				writer.WriteWhitespace(reader.Value);
				break;
			case System.Xml.XmlNodeType.EndElement:
				writer.WriteEndElement();
				break;
			}
		}

		/// <summary>
		/// Escaping runs first, then newline normalization, then one more string replacement;
		/// writing through WriteRaw closes any open start tag.
		/// </summary>
		public void WriteText(string text)
		{
			text = EscapeText(text);
			string converted = EVXj.StringExtensions.NormalizeNewLines(text);
			converted = converted.Replace(lLQ0.ELQe.ULf1(2700), lLQ0.ELQe.ULf1(287952));
			WriteRaw(converted);
		}

		public void Flush()
		{
			writer.Flush();
		}

		/// <summary>
		/// Dispose and Close both close the underlying writer, which flushes pending output.
		/// </summary>
		public void Dispose()
		{
			writer.Close();
		}

		public void Close()
		{
			writer.Close();
		}

		/// <summary>
		/// The prefix and local name recorded for each open element.
		/// </summary>
		private struct ElementName
		{
			public readonly string Prefix;
			public readonly string LocalName;

			public ElementName(string prefix, string localName)
			{
				dLvA.DLvO.MTTr();
				Prefix = prefix;
				LocalName = localName;
			}
		}
	}
} // namespace DocumentModel.Markup
namespace DocumentModel.Xml
{
	/// <summary>
	/// Identity transform Xml copy.
	/// </summary>
	public class XmlCopy
	{
		/// <summary>
		/// Copies single Xml node from reader to writer.
		/// </summary>
		/// <param name="from">Xml reader. Should be not null.</param>
		/// <param name="to">Xml writer. Should be not null.</param>
		public static void CopyNode(object from, object to)
		{
			// Both using blocks dispose the reader and writer after a single node, so the caller
			// cannot keep using either afterwards.
			using (System.Xml.XmlReader reader = (System.Xml.XmlReader)from)
			using (System.Xml.XmlWriter writer = (System.Xml.XmlWriter)to)
			{
				// Casting null succeeds and using accepts null, so a null argument reaches these
				// checks; a non-null argument of the wrong type throws InvalidCastException at the
				// cast instead.
				if (from == null)
				{
					throw new System.ArgumentNullException(lLQ0.ELQe.ULf1(288034));
				}
				if (to == null)
				{
					throw new System.ArgumentNullException(lLQ0.ELQe.ULf1(288050));
				}
				switch (reader.NodeType)
				{
				case System.Xml.XmlNodeType.Element:
					writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
					writer.WriteAttributes(reader, true);
					if (reader.IsEmptyElement)
					{
						writer.WriteEndElement();
					}
					break;
				case System.Xml.XmlNodeType.Text:
					writer.WriteString(reader.Value);
					break;
				case System.Xml.XmlNodeType.CDATA:
					writer.WriteCData(reader.Value);
					break;
				case System.Xml.XmlNodeType.EntityReference:
					writer.WriteEntityRef(reader.Name);
					break;
				case System.Xml.XmlNodeType.ProcessingInstruction:
				case System.Xml.XmlNodeType.XmlDeclaration:
					writer.WriteProcessingInstruction(reader.Name, reader.Value);
					break;
				case System.Xml.XmlNodeType.Comment:
					writer.WriteComment(reader.Value);
					break;
				case System.Xml.XmlNodeType.DocumentType:
					writer.WriteDocType(reader.Name, reader.GetAttribute(lLQ0.ELQe.ULf1(287920)), reader.GetAttribute(lLQ0.ELQe.ULf1(287936)), reader.Value);
					break;
				case System.Xml.XmlNodeType.Whitespace:
				case System.Xml.XmlNodeType.SignificantWhitespace:
					writer.WriteWhitespace(reader.Value);
					break;
				case System.Xml.XmlNodeType.EndElement:
					// WriteFullEndElement always writes a separate closing tag, unlike the
					// WriteEndElement in RawXmlWriter.WriteNode.
					writer.WriteFullEndElement();
					break;
				}
			}
		}

		public XmlCopy()
		{
			dLvA.DLvO.MTTr();
		}
	}
} // namespace DocumentModel.Xml
namespace Quaratia.Axvg
{
	public abstract class Exports
	{
		/// <summary>
		/// Loads the JSON into the diagram with artboards imported as layers, ignores the third
		/// argument, and returns the same diagram object cast to SIDp.xID2.
		/// </summary>
		public static SIDp.xID2 Import(object jsonString, object diagram, object unused)
		{
			IntermediateFormat.ExportToDiagram(jsonString, diagram, new IntermediateFormatConverterOptions
			{
				ImportArtboardsAsLayers = true
			});
			return (SIDp.xID2)diagram;
		}
	}

	/// <summary>
	/// Provides methods exporting  AXVG to <see cref="T:SIDp.xID2" />.
	/// </summary>
	public class IntermediateFormat
	{
		/// <summary>
		/// Exports the AXVG <paramref name="jsonString" /> to <paramref name="page" />.
		/// </summary>
		/// <param name="jsonString">A string containing AXVG.</param>
		/// <param name="page">The diagram page to which the AXVG should be exported.</param>
		public static void ExportToPage(object jsonString, object page, IntermediateFormatConverterOptions options = null)
		{
			// The page must be an oyUQ.gyUo, and its Diagram property becomes the target.
			ExportToDiagram(jsonString, ((oyUQ.gyUo)page).Diagram, options);
		}

		/// <summary>
		/// Exports the AXVG <paramref name="jsonString" /> to <paramref name="page" />.
		/// </summary>
		/// <param name="jsonString">A string containing AXVG.</param>
		/// <param name="page">The diagram page to which the AXVG should be exported.</param>
		/// <remarks>
		/// Must be:
		/// SIDp.xID2
		/// </remarks>
		public static void ExportToDiagram(object jsonString, object page, IntermediateFormatConverterOptions options = null)
		{
			// jsonString must be a string; the shared settings map camel-case property names and
			// route typed items through the registered converters.
			Export(global::Newtonsoft.Json.JsonConvert.DeserializeObject<global::Quaratia.Axvg.Graphics.Root>((string)jsonString, SerializerSettings), page, options);
		}

		public static void Export(object root, object diagram, IntermediateFormatConverterOptions options = null)
		{
			// A null root leaves the diagram unchanged, and null options are replaced by defaults.
			if (root == null)
			{
				return;
			}
			new IntermediateFormatConverter((global::Quaratia.Axvg.Graphics.Root)root, options ?? new IntermediateFormatConverterOptions()).qIn9((SIDp.xID2)diagram);
		}

		public IntermediateFormat()
		{
			dLvA.DLvO.MTTr();
		}

		static IntermediateFormat()
		{
			dLvA.DLvO.MTTr();
			// System.Version throws on text it cannot parse, which would make type initialization
			// fail.
			FormatVersion = new System.Version(lLQ0.ELQe.ULf1(288392));
			global::Newtonsoft.Json.JsonSerializerSettings val = new global::Newtonsoft.Json.JsonSerializerSettings();
			// Every member of IntermediateFormat uses these settings, so a change here alters how
			// all AXVG input is read.
			val.ContractResolver = new global::Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver();
			val.Converters = new global::System.Collections.Generic.List<global::Newtonsoft.Json.JsonConverter>
			{
				new Quaratia.Axvg.Serialization.SceneItemTypeJsonConverter(),
				new Quaratia.Axvg.Serialization.EffectTypeJsonConverter(),
				new Quaratia.Axvg.Serialization.InlineTypeJsonConverter(),
				new Quaratia.Axvg.Serialization.PathDataJsonConverter(),
				new Quaratia.Axvg.Serialization.FillTypeJsonConverter()
			};
			SerializerSettings = val;
		}

		public static global::System.Version FormatVersion;

		private static readonly global::Newtonsoft.Json.JsonSerializerSettings SerializerSettings;
	}
} // namespace Quaratia.Axvg
