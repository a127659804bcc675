/*
 * Rewrites an XML file in place by copying it node by node to a temporary file and splicing
 * generated output in at the first node whose text value is an insertion marker. Generate first
 * runs ScanSource, a full read that finds the highest id attribute to set nextId and, once a
 * marker has been seen, captures a header element's XML, page size and margins into the header
 * object. A second read copies nodes up to the marker, writes the captured header, and runs the
 * generator with the stored settings. It then copies the remaining nodes, adding extra output
 * inside header regions. Finally the source file is replaced by the temporary file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace WebGenerator {
    public class DocumentPartInserter {
        /// <summary>
        /// Result of the last Generate call; it stays at the default OK unless no insertion marker
        /// is found.
        /// </summary>
        public enum DocumentPartStatus {
            OK = 0,
            DidNotFindInsertionId = 1
        }

        private string fileName;
        private PIEQ.RIEo originalPart;
        private readonly string identifier;
        /// <summary>
        /// Set once in the static constructor from the same literal that IsInsertionMarker tests
        /// first, so a marker can match either form.
        /// </summary>
        private static readonly string encodedIdentifier;
        /// <summary>
        /// One more than the highest id found by ScanSource, or 0 when there are none; passed to
        /// the generator in ConfigureGenerator.
        /// </summary>
        private int nextId;
        private List<LIhk.EIha> comparableBodyParts;
        private string headerXml;
        private readonly uItY.JItB headerObject;
        private readonly string temporaryFileName;
        private lIiW.pIi0 packageType;
        private IEnumerable<SIow.eIoE> documentParts;
        private int insertionId;
        private string sharedStringOriginal;
        private string sharedStringChange;
        private ayEt.GyEw insertedXLink;
        private Dictionary<string, RIo5.eIoP> idMappingDictionary;
        private DocumentPartStatus documentPartInsertionStatus;

        static DocumentPartInserter() {
            dLvA.DLvO.MTTr();
            encodedIdentifier = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(276896));
        }

        public uItY.JItB HeaderObject {
            get { return headerObject; }
        }

        public string OutputFileName {
            set { fileName = value; }
        }

        public string FileSharedStringIdentifier {
            get { return TemporaryFileName; }
        }

        public string TemporaryFileName {
            get { return temporaryFileName; }
        }

        public lIiW.pIi0 PackageType {
            get { return packageType; }
            set { packageType = value; }
        }

        public IEnumerable<SIow.eIoE> DocumentParts {
            get { return documentParts; }
            private set { documentParts = value; }
        }

        /// <summary>
        /// The first assignment stores the object. Later assignments keep it and OR each of five
        /// flags of the new value into it, so a flag that is ever true stays true, and the new
        /// value must not be null.
        /// </summary>
        public PIEQ.RIEo OriginalPart {
            get { return originalPart; }
            set {
                if (originalPart == null) {
                    originalPart = value;
                    return;
                }
                originalPart.XIEv(value.hIEf() || originalPart.hIEf());
                originalPart.IIEZ(value.CIEX() || originalPart.CIEX());
                originalPart.IIE0(value.RIEe() || originalPart.RIEe());
                originalPart.TIEK(value.XIEu() || originalPart.XIEu());
                originalPart.KIEC(value.qIED() || originalPart.qIED());
            }
        }

        public int InsertionID {
            get { return insertionId; }
            set { insertionId = value; }
        }

        public string SharedStringOriginal {
            get { return sharedStringOriginal; }
            set { sharedStringOriginal = value; }
        }

        public string SharedStringChange {
            get { return sharedStringChange; }
            set { sharedStringChange = value; }
        }

        public ayEt.GyEw InsertedXLink {
            get { return insertedXLink; }
            set { insertedXLink = value; }
        }

        public Dictionary<string, RIo5.eIoP> IdMappingDictionary {
            get { return idMappingDictionary; }
            set { idMappingDictionary = value; }
        }

        public IEnumerable<LIhk.EIha> ComparableBodyParts {
            get { return comparableBodyParts; }
        }

        public DocumentPartStatus DocumentPartInsertionStatus {
            get { return documentPartInsertionStatus; }
            private set { documentPartInsertionStatus = value; }
        }

        /// <summary>
        /// ScanSource must run first, because WriteHeader needs headerXml and ConfigureGenerator
        /// needs nextId. The copy, the header and the generator all write through one shared
        /// writer, so their order sets the output order.
        /// </summary>
        public void Generate() {
            ScanSource();
            using (XmlReader reader = XmlReader.Create(fileName)) {
                using (Stream stream = File.Create(TemporaryFileName))
                using (sIQe.zIQn writer = new sIQe.zIQn(stream))
                using (RIdx.zItz generator = new RIdx.zItz(writer)) {
                    // The generator is configured before it runs, and its results are read only
                    // after it has run. Without a marker the generator is skipped, but the copy
                    // still finishes.
                    if (CopyUntilInsertionPoint(writer, reader)) {
                        ConfigureGenerator(generator);
                        generator.jIdr();
                        generator.tIdg();
                        ReadDocumentParts(generator);
                    } else {
                        DocumentPartInsertionStatus = DocumentPartStatus.DidNotFindInsertionId;
                    }
                    CopyRemainder(writer, reader);
                    writer.DIQR();
                }
            }
            // The temporary file takes the source's name, so a later Generate reads the output of
            // this one.
            File.Delete(fileName);
            File.Move(TemporaryFileName, fileName);
        }

        /// <summary>
        /// Assigning through the OriginalPart setter merges flags on repeat calls instead of
        /// replacing the part; the body parts are copied into a new list.
        /// </summary>
        private void ReadDocumentParts(RIdx.zItz generator) {
            OriginalPart = generator.dIms();
            DocumentParts = generator.yTalreLia();
            comparableBodyParts = new List<LIhk.EIha>(generator.gImQ());
        }

        private void ConfigureGenerator(RIdx.zItz generator) {
            generator.HImv(HeaderObject);
            generator.oImb(SharedStringOriginal);
            generator.EImM(PackageType);
            generator.dImh(InsertionID);
            generator.HImY(SharedStringChange);
            generator.HImH(nextId);
            generator.RImE(InsertedXLink);
            generator.nImd(IdMappingDictionary);
        }

        /// <summary>
        /// True only when the current node is a start element with the header name; ReadHeader then
        /// reads through to the node that closes it.
        /// </summary>
        private bool TryReadHeader(XmlReader reader) {
            if (!reader.IsStartElement()) {
                return false;
            }
            if (reader.LocalName == lLQ0.ELQe.ULf1(276650)) {
                ReadHeader(reader);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The do-while reads before each test, so the loop does not exit on the opening element it
        /// starts on. Every node up to and including the next node with the header name is written
        /// to the string, and page size and margin elements met on the way update the header
        /// object.
        /// </summary>
        private void ReadHeader(XmlReader reader) {
            StringBuilder builder = new StringBuilder();
            using (sIQe.zIQn writer = new sIQe.zIQn(builder)) {
                writer.TIQD(reader);
                do {
                    reader.Read();
                    writer.TIQD(reader);
                    string name = reader.LocalName;
                    if (name == lLQ0.ELQe.ULf1(276666)) {
                        ReadPageSize(reader);
                    } else if (name == lLQ0.ELQe.ULf1(276678)) {
                        ReadPageMargins(reader);
                    }
                } while (reader.LocalName != lLQ0.ELQe.ULf1(276650));
                writer.DIQR();
                headerXml = builder.ToString();
            }
        }

        private void ReadPageMargins(XmlReader reader) {
            uItY.JItB header = HeaderObject;
            // Each attribute is optional: a missing one falls back to the current value, formatted
            // and parsed back, so it stays unchanged. Text that is not an integer makes int.Parse
            // throw.
            header.PItv(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276692)) ?? header.jItf().ToString()));
            header.RItd(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276706)) ?? header.HItt().ToString()));
            header.WIt0(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276724)) ?? header.dIte().ToString()));
            header.uIto(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276744)) ?? header.kIth().ToString()));
            header.aIta(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276760)) ?? header.HItl().ToString()));
            header.cItu(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276780)) ?? header.UItS().ToString()));
            header.Header = int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276800)) ?? header.Header.ToString());
        }

        private void ReadPageSize(XmlReader reader) {
            uItY.JItB header = HeaderObject;
            header.Width = int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276820)) ?? header.Width.ToString());
            header.Height = int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(276830)) ?? header.Height.ToString());
            // Landscape is only ever set to true here; another orientation value leaves it as it
            // was.
            string orientation = reader.GetAttribute(lLQ0.ELQe.ULf1(276840));
            if (orientation != null && orientation == lLQ0.ELQe.ULf1(276860)) {
                header.Landscape = true;
            }
        }

        private void ScanSource() {
            List<int> ids = new List<int>();
            using (XmlReader reader = XmlReader.Create(fileName)) {
                bool markerFound = false;
                bool headerRead = false;
                while (reader.Read()) {
                    if (reader.HasValue && IsInsertionMarker(reader.Value)) {
                        markerFound = true;
                    }
                    if (reader.LocalName.Equals(lLQ0.ELQe.ULf1(276882)) && reader.HasAttributes) {
                        // Any matching element that has attributes must carry this attribute as an
                        // integer, or int.Parse throws.
                        ids.Add(int.Parse(reader.GetAttribute(lLQ0.ELQe.ULf1(52506))));
                    }
                    // The header is read only after a marker has been seen, and only the first
                    // time TryReadHeader succeeds.
                    if (markerFound && !headerRead) {
                        headerRead = TryReadHeader(reader);
                    }
                }
            }
            nextId = NextId(ids);
        }

        /// <summary>
        /// Sorting and taking the last item gives the maximum; for example, ids 3, 7, 5 give 8,
        /// duplicates change nothing, and an empty list gives 0.
        /// </summary>
        private static int NextId(IEnumerable<int> ids) {
            List<int> sorted = new List<int>(ids);
            sorted.Sort();
            if (sorted.Count > 0) {
                return sorted[sorted.Count - 1] + 1;
            }
            return 0;
        }

        /// <summary>
        /// Nodes before the marker are copied, but the marker node itself is not written. The
        /// reader is then left on the node where CopyUntilStartElement stopped, which CopyRemainder
        /// writes first.
        /// </summary>
        private bool CopyUntilInsertionPoint(sIQe.zIQn writer, XmlReader reader) {
            while (reader.Read()) {
                if (reader.HasValue && IsInsertionMarker(reader.Value)) {
                    reader.Read();
                    CopyUntilStartElement(writer, reader);
                    WriteHeader(writer);
                    writer.DIQR();
                    return true;
                }
                writer.TIQD(reader);
            }
            writer.DIQR();
            return false;
        }

        /// <summary>
        /// Three forms count as a marker: the literal, its encoded form and this instance's
        /// identifier.
        /// </summary>
        private bool IsInsertionMarker(string value) {
            if (value == lLQ0.ELQe.ULf1(276896)) {
                return true;
            }
            if (value == encodedIdentifier) {
                return true;
            }
            return value == identifier;
        }

        /// <summary>
        /// Stops at the first start element or at a node with the given name, without writing that
        /// node.
        /// </summary>
        private static void CopyUntilStartElement(sIQe.zIQn writer, XmlReader reader) {
            while (!reader.IsStartElement() && reader.LocalName != lLQ0.ELQe.ULf1(276934)) {
                writer.TIQD(reader);
                reader.Read();
            }
        }

        public void WriteHeader(sIQe.zIQn writer) {
            writer.IIQX(lLQ0.ELQe.ULf1(276946));
            writer.IIQX(lLQ0.ELQe.ULf1(276952));
            // headerXml holds whatever ScanSource captured, written raw between the calls before
            // and after it.
            writer.OIQk(headerXml);
            writer.IIQX(lLQ0.ELQe.ULf1(220278));
            writer.iIQl(lLQ0.ELQe.ULf1(276962), lLQ0.ELQe.ULf1(276972));
            writer.PIQa();
            writer.PIQa();
            writer.PIQa();
        }

        private void CopyRemainder(sIQe.zIQn writer, XmlReader reader) {
            // The reader is already on a node that has not been written, so it is copied before
            // the loop, and insideHeader starts from that node's name.
            bool outsideSection = true;
            bool insideHeader = reader.LocalName == lLQ0.ELQe.ULf1(276650);
            writer.TIQD(reader);
            while (reader.Read()) {
                WriteSectionMarkerIfNeeded(writer, reader, ref outsideSection, ref insideHeader);
                writer.TIQD(reader);
            }
        }

        /// <summary>
        /// Runs before the current node is copied, so any extra output comes before that node.
        /// insideHeader follows the start and end of the header element, and outsideSection turns
        /// false between the start and end of the other named element. The extra output is written
        /// for every node where both flags are true, not just once.
        /// </summary>
        private static void WriteSectionMarkerIfNeeded(sIQe.zIQn writer, XmlReader reader, ref bool outsideSection, ref bool insideHeader) {
            if (reader.LocalName == lLQ0.ELQe.ULf1(276650)) {
                insideHeader = reader.IsStartElement();
            }
            if (reader.LocalName == lLQ0.ELQe.ULf1(276946)) {
                outsideSection = !reader.IsStartElement();
            }
            if (insideHeader && outsideSection) {
                writer.IIQX(lLQ0.ELQe.ULf1(220278));
                writer.iIQl(lLQ0.ELQe.ULf1(276962), lLQ0.ELQe.ULf1(276972));
                writer.PIQa();
            }
        }
    }
}
