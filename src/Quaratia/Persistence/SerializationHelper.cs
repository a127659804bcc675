/*
 * Serializes persisted values and package contexts into a tagged binary object stream and reads
 * them back, including older layouts. On save, ObjectStreamWriter first writes the body into its
 * own memory stream, which assigns every string and guid a numbered table id. It then writes a
 * header with the version and both tables to the output, and finally hands the body to
 * StreamCompression.Compress. On load, ObjectStreamReader checks the start tag, reads the version,
 * loads either the 6.0.1 string and guid lists or the older offset-keyed string table, and then
 * reads either a whole package context or one value. Every tag, count, length and table id is a
 * 4-byte integer, and values refer to strings and guids through tables the reader loads from the
 * header before any value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Quaratia.Platform;
using Quaratia.ViennaUI;
using ICSharpCode.SharpZipLib.GZip;
using Quaratia.Localization;

namespace Quaratia.Persistence {
    public abstract partial class SerializationHelper {
        /// <summary>
        /// Reads an object stream holding either a package context or a single value.
        /// </summary>
        public static object Load(object data, double legacyDpi = 96, bool lazy = false) {
            try {
                var initialPosition = ((Stream) data).Position;
                // Rewinds a seekable stream so reading starts at the first tag whatever position
                // the caller left it at.
                if (((Stream) data).CanSeek)
                    ((Stream) data).Seek(0, SeekOrigin.Begin);
                // LegacyDpi and Lazy are set on the reader before Load runs; Lazy is later passed
                // to PackageContext.Load when a package context is read.
                var reader = new ObjectStreamReader((Stream) data) {
                    LegacyDpi = legacyDpi,
                    Lazy = lazy
                };
                // Returns either a PackageContext or a single PersistedValue, depending on the tag
                // that follows the header tables.
                return reader.Load();
            } catch (GZipException ex) {
                throw new CorruptFileException("Corrupt compressed input", ex);
            }
        }
        
        /// <summary>
        /// Writes a package context with all of its objects.
        /// </summary>
        public static void Save(object packageContext, object data) {
            // The writer takes its data version from the context itself, so the header records the
            // context's own version.
            new ObjectStreamWriter(((PackageContext) packageContext).Version).Save((PackageContext) packageContext, (Stream) data);
        }

        /// <summary>
        /// Writes a single value using the given data version.
        /// </summary>
        public static void Save(object saveable, object data, object version) {
            // Writes one value tree with no package context record; the caller chooses the version
            // written to the header.
            new ObjectStreamWriter((FileVersion) version).Save((PersistedValue) saveable, (Stream) data);
        }

        /// <summary>
        /// Copies up to length bytes in chunks of at most 4096 and stops early if the source runs
        /// out, so callers must check how much arrived. For length 10000 it reads 4096, 4096 and
        /// then 1808 bytes; for a length of zero or less it copies nothing.
        /// </summary>
        private static void CopySomeBytes(Stream src, Stream dest, int length) {
            var buffer = new byte[4096];
            int read;
            while (length > 0 && (read = src.Read(buffer, 0, Math.Min(buffer.Length, length))) > 0)
            {
                dest.Write(buffer, 0, read);
                length -= read;
            }
        }

        /// <summary>
        /// Builds one save as an in-memory body plus string and guid tables; every Save call on an
        /// instance writes into the same body stream and tables.
        /// </summary>
        private class ObjectStreamWriter {
            private readonly Stream Data;
            private readonly FileVersion DataVersion;
            /// <summary>
            /// Maps each distinct string to the id written in its place; ids start at 1, leaving 0
            /// for the reader's null slot.
            /// </summary>
            private readonly Dictionary<string, int> StringTable;
            /// <summary>
            /// Maps each distinct guid to its id; ids start at 1, because the reader keeps
            /// Guid.Empty at position 0.
            /// </summary>
            private readonly Dictionary<Guid, int> GuidTable;
            private int nextStringId = 1;
            private int nextGuidId = 1;

            /// <summary>
            /// Passes the collected body to StreamCompression.Compress, which writes it to output
            /// after the header that Save has already written there.
            /// </summary>
            private void WriteFinalCRC(Stream output) {
                StreamCompression.Compress(Data, output);
            }

            public ObjectStreamWriter(FileVersion dataVersion) {
                // StreamSettings.UsePlainMemoryStreams chooses a plain MemoryStream over a pooled
                // stream from RecycleMemoryStreamManager for the body.
                if (StreamSettings.UsePlainMemoryStreams)
                    Data = new MemoryStream();
                else
                    Data = RecycleMemoryStreamManager.Default.GetStream();
                DataVersion = dataVersion;
                StringTable = new Dictionary<string, int>();
                GuidTable = new Dictionary<Guid, int>();
            }

            private void WriteTag(ObjectStreamIds tag) {
                // Tags are written as 4-byte integers in the machine's byte order, which is what
                // ReadInt32 on the reading side expects.
                Data.Write(BitConverter.GetBytes((int) tag), 0, 4);
            }

            private void WriteString(string str) {
                // The first use of a string assigns the next id and later uses write the same id.
                // Writing "a", "b", "a" emits ids 1, 2, 1 and a table with two strings.
                if (!StringTable.ContainsKey(str))
                {
                    StringTable[str] = nextStringId++;
                }
                Data.Write(BitConverter.GetBytes(StringTable[str]), 0, 4);
            }

            private void WriteGuid(Guid guid) {
                // A guid written several times is stored once in the table and referenced each
                // time by the same 4-byte id.
                if (!GuidTable.ContainsKey(guid))
                {
                    GuidTable[guid] = nextGuidId++;
                }
                Data.Write(BitConverter.GetBytes(GuidTable[guid]), 0, 4);
            }

            /// <summary>
            /// Writes the start tag, the four version parts and the 6.0.1 format tag, which the
            /// reader takes as the version tag and which makes it expect the string list and then
            /// the guid list. It must run after the body has been written, since the body's writes
            /// are what fill both tables.
            /// </summary>
            private void WriteHeader(Stream output) {
                output.Write(BitConverter.GetBytes((int) ObjectStreamIds.FileStart), 0, 4);
                output.Write(BitConverter.GetBytes(DataVersion.Major), 0, 4);
                output.Write(BitConverter.GetBytes(DataVersion.Minor), 0, 4);
                output.Write(BitConverter.GetBytes(DataVersion.Build), 0, 4);
                output.Write(BitConverter.GetBytes(DataVersion.Revision), 0, 4);
                output.Write(BitConverter.GetBytes((int) ObjectStreamIds.DataVersion6_0_1), 0, 4);
                WriteStringTable(output);
                WriteGuidTable(output);
            }

            private void WriteStringTable(Stream output) {
                output.Write(BitConverter.GetBytes((int) ObjectStreamIds.StringList), 0, 4);
                output.Write(BitConverter.GetBytes(StringTable.Count), 0, 4);
                // The reader gives the n-th string here the id n, so the keys must come out in the
                // order their ids were handed out; nothing is ever removed from this table.
                foreach (var idUsagePair in StringTable.Keys)
                {
                    // Each string is written as its UTF-8 byte length followed by the bytes, with
                    // no terminator.
                    var rawBytes = Encoding.UTF8.GetBytes(idUsagePair);
                    output.Write(BitConverter.GetBytes(rawBytes.Length), 0, 4);
                    output.Write(rawBytes, 0, rawBytes.Length);
                }
            }

            private void WriteGuidTable(Stream output) {
                output.Write(BitConverter.GetBytes((int) ObjectStreamIds.GuidList), 0, 4);
                output.Write(BitConverter.GetBytes(GuidTable.Count), 0, 4);
                foreach (var id in GuidTable.Keys)
                {
                    // Each guid is its 16 bytes from ToByteArray, which the reader turns back with
                    // new Guid(byte[]).
                    output.Write(id.ToByteArray(), 0, 16);
                }
            }

            /// <summary>
            /// An object record is the ObjectRoot tag, the object's guid id, its type name id and
            /// then its attributes as a keyed dictionary, the layout ReadObjectBinding expects.
            /// </summary>
            private void WriteClassContainer(PersistedObject persistedObject) {
                WriteTag(ObjectStreamIds.ObjectRoot);
                WriteGuid(persistedObject.Id);
                WriteString(persistedObject.TypeName);
                WriteScalarAttributes(persistedObject);
            }

            /// <summary>
            /// A dictionary is its tag, an entry count, then each key and value through WriteValue,
            /// so keys may be any persisted value and nested containers recurse.
            /// </summary>
            private void WriteScalarAttributes(PersistedDictionary dictionary) {
                WriteTag(ObjectStreamIds.KeyedDictionary);
                Data.Write(BitConverter.GetBytes(dictionary.Count), 0, 4);
                foreach (var kvp in dictionary)
                {
                    WriteValue(kvp.Key);
                    WriteValue(kvp.Value);
                }
            }

            private void WriteValue(PersistedValue value) {
                // The value's runtime type picks the record; the first matching case wins, and any
                // type not listed throws InvalidOperationException.
                switch (value)
                {
                    case PersistedDictionary dictionary:
                        WriteScalarAttributes(dictionary);
                        break;
                    case PersistedList list:
                        WriteObjectArray(list);
                        break;
                    case ScalarValue scalarValue:
                        WriteScalarValue(scalarValue);
                        break;
                    case InternalObjectReference objectReference:
                        WriteInternalObjectReference(objectReference);
                        break;
                    case WeakObjectReference weakReference:
                        WriteWeakObjectReference(weakReference);
                        break;
                    case PackageReference packageReference:
                        WritePackageReference(packageReference);
                        break;
                    case ExternalObjectReference externalObject:
                        WriteExternalObjectReference(externalObject);
                        break;
                    case PackageIdentity packageId:
                        WritePackageId(packageId);
                        break;
                    case BinaryValue binaryData:
                        WriteBinaryData(binaryData);
                        break;
                    case ObjectIdValue objectId:
                        WriteObjectId(objectId);
                        break;
                    default:
                        throw new InvalidOperationException("");
                }
            }

            private void WriteScalarValue(ScalarValue scalarValue) {
                byte[] data;
                // String and Guid scalars write a table id and return at once; the other kinds
                // fall through to the shared write of their raw bytes below. A Boolean is one
                // byte, Integer and Single four, Double and Long eight, matching the BinaryReader
                // calls in ReadScalar.
                switch (scalarValue.Type)
                {
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.String:
                        WriteTag(ObjectStreamIds.ScalarString);
                        WriteString((string) scalarValue);
                        return;
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer:
                        WriteTag(ObjectStreamIds.ScalarInteger);
                        data = BitConverter.GetBytes((int) scalarValue);
                        break;
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single:
                        WriteTag(ObjectStreamIds.ScalarSingle);
                        data = BitConverter.GetBytes((float) scalarValue);
                        break;
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double:
                        WriteTag(ObjectStreamIds.ScalarDouble);
                        data = BitConverter.GetBytes((double) scalarValue);
                        break;
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid:
                        WriteTag(ObjectStreamIds.ScalarGuid);
                        WriteGuid((Guid) scalarValue);
                        return;
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean:
                        WriteTag(ObjectStreamIds.ScalarBoolean);
                        data = BitConverter.GetBytes((bool) scalarValue);
                        break;
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long:
                        WriteTag(ObjectStreamIds.ScalarLong);
                        data = BitConverter.GetBytes((long) scalarValue);
                        break;
                    default:
                        throw new Exception("Unknown scalar type");
                }
                Data.Write(data, 0, data.Length);
            }

            private void WriteObjectArray(PersistedList naryProperty) {
                // A list is its tag, an element count and each element in order; the reader
                // rebuilds it by reading exactly that many values.
                WriteTag(ObjectStreamIds.OrderedList);
                Data.Write(BitConverter.GetBytes(naryProperty.Count), 0, 4);
                foreach (var item in naryProperty)
                {
                    WriteValue(item);
                }
            }

            private void WriteInternalObjectReference(ObjectReference objectReference) {
                // Only the Target guid is stored, through the guid table like any other id.
                WriteTag(ObjectStreamIds.InternalObjectReference);
                WriteGuid(objectReference.Target);
            }

            private void WriteWeakObjectReference(ObjectReference weakObjectReference) {
                WriteTag(ObjectStreamIds.WeakObjectReference);
                WriteGuid(weakObjectReference.Target);
            }

            private void WritePackageReference(PackageReference packageReference) {
                WriteTag(ObjectStreamIds.PackageReference);
                // An empty path writes string id 0 instead of adding a string; in the 6.0.1 format
                // the reader maps id 0 to its null slot, so the path comes back null.
                if (!packageReference.HasEmptyPath)
                {
                    WriteString(packageReference.PackagePath);
                }
                else
                {
                    Data.Write(BitConverter.GetBytes(0), 0, 4);
                }
                WriteGuid(packageReference.PackageId);
            }

            private void WritePackageId(PackageIdentity packageId) {
                WriteTag(ObjectStreamIds.PackageId);
                WriteString(packageId.Path);
                WriteGuid(packageId.Value);
            }

            private void WriteExternalObjectReference(ExternalObjectReference externalObjectReference) {
                WriteTag(ObjectStreamIds.ExternalObjectReference);
                WriteGuid(externalObjectReference.Target);
            }

            private void WriteObjectId(ObjectIdValue objectId) {
                WriteTag(ObjectStreamIds.ObjectId);
                WriteGuid(objectId.Value);
            }

            private void WriteBinaryData(BinaryValue binaryData) {
                const int bufferSize = 4000;
                byte[] buffer = null;

                WriteTag(ObjectStreamIds.BinaryData);
                // The length is the whole stream's length cast to int, and the copy below starts
                // from position zero, so the record always holds the full stream regardless of its
                // current position.
                Data.Write(BitConverter.GetBytes((int) binaryData.Data.Length), 0, 4);

                var binaryStream = binaryData.Data;
                binaryStream.Seek(0, SeekOrigin.Begin);
                // Copies in 4000-byte chunks until Read returns zero.
                while (true)
                {
                    if (buffer == null) buffer = new byte[bufferSize];
                    var read = binaryStream.Read(buffer, 0, buffer.Length);
                    if (read <= 0) break;
                    Data.Write(buffer, 0, read);
                }
            }

            private void WriteFooter() {
                WriteTag(ObjectStreamIds.FileEnd);
            }

            /// <summary>
            /// Writes the PackageContext tag, then the root object guid and the package guid, each
            /// behind its own tag, in the order ReadPackageContext checks them.
            /// </summary>
            private void WritePackageContextHeader(PackageContext packageContext) {
                WriteTag(ObjectStreamIds.PackageContext);
                WriteTag(ObjectStreamIds.RootObjectId);
                WriteGuid(packageContext.RootObjectId);
                WriteTag(ObjectStreamIds.RootObjectPackageId);
                WriteGuid(packageContext.PackageId);
            }

            /// <summary>
            /// The body goes first because WriteHeader emits the string and guid tables the body
            /// fills; the FileEnd footer closes the object sequence that ReadObjectChildren walks.
            /// </summary>
            public void Save(PackageContext packageContext, Stream output) {
                WritePackageContextHeader(packageContext);
                foreach (PersistedObject persistedObject in packageContext.Objects)
                {
                    WriteClassContainer(persistedObject);
                }
                WriteFooter();

                WriteHeader(output);
                WriteFinalCRC(output);
            }

            /// <summary>
            /// Same order as the package save, but the body holds one value tree, which Load reads
            /// back through ReadValueObject.
            /// </summary>
            public void Save(PersistedValue saveable, Stream output) {
                WriteValue(saveable);
                WriteFooter();
                WriteHeader(output);
                WriteFinalCRC(output);
            }
        }

        /// <summary>
        /// Tags are stored as 4-byte integers. Any has the same value as StringList and serves as
        /// the five-bit mask in ReadValueObject; the two 5000x values are format tags placed after
        /// the version in the header.
        /// </summary>
        public enum ObjectStreamIds {
            KeyedDictionary = 0x1,
            OrderedList = 0x2,
            InternalObjectReference = 0x3,
            BinaryData = 0x4,
            ScalarInteger = 0x5,
            ScalarDouble = 0x6,
            ScalarSingle = 0x7,
            ScalarString = 0x8,
            ObjectRoot = 0x9,
            StringTable = 0xa,
            StringTableId = 0xb,
            StringTableString = 0xc,
            LegacyPackageContextBegin = 0xd,
            LegacyPackageContextEnd = 0xe,
            RootObjectId = 0xf,
            PackageReference = 0x10,
            ScalarGuid = 0x11,
            RootObjectPackageId = 0x12,
            PackageId = 0x13,
            WeakObjectReference = 0x14,
            ExternalObjectReference = 0x15,
            ObjectId = 0x16,
            LegacyTextBlock = 0x17,
            LegacyRichTextBlock = 0x18,
            ScalarBoolean = 0x19,
            PackageContext = 0x1a,
            FileStart = 0x1b,
            FileEnd = 0x1c,
            ScalarLong = 0x1d,
            GuidList = 0x1e,
            StringList = 0x1f,
            Any = 0x1f, // Last object type
            DataVersionPre6_0_1 = 50000,
            DataVersion6_0_1 = 50001
        }

        public partial class ObjectStreamReader {

            private readonly BinaryReader Data;
            /// <summary>
            /// Format tag from the header; values at or above DataVersion6_0_1 make ReadString and
            /// ReadObjectId use the list tables, lower ones the legacy layout.
            /// </summary>
            private ObjectStreamIds Type;
            /// <summary>
            /// Legacy string table, keyed by the offset stored with each entry rather than by its
            /// position in the file.
            /// </summary>
            private Dictionary<int, string> StringTable;
            /// <summary>
            /// Strings indexed by id, with null at position 0.
            /// </summary>
            private List<string> StringTable6_0_1;
            /// <summary>
            /// Guids indexed by id, with Guid.Empty at position 0.
            /// </summary>
            private List<Guid> GuidTable6_0_1;

            public FileVersion DataVersion { get; private set; }
            public double LegacyDpi { get; set; }
            public bool Lazy { get; set; }
            /// <summary>
            /// When set, objects whose type name the filter rejects are skipped while reading.
            /// </summary>
            public Filter<string> TypeFilter { get; set; }

            public object Load() {
                // A stream beginning with LegacyPackageContextBegin has no FileStart tag and is
                // read as an old package context; any first tag other than these two is corrupt.
                var firstTag = (ObjectStreamIds) Data.ReadInt32();
                if (firstTag == ObjectStreamIds.LegacyPackageContextBegin)
                {
                    return LoadFromLegacyPackageContext();
                }
                if (firstTag != ObjectStreamIds.FileStart)
                    ThrowCorruptData();

                DataVersion = ReadVersion();
                // The int after the version is either a format tag or already a table tag;
                // ReadVersionTag sorts this out and leaves type holding the table tag.
                var type = (ObjectStreamIds) Data.ReadInt32();
                Type = ReadVersionTag(ref type);
                // The newer format has a string list followed by a guid list, each behind its tag;
                // the older one has a single legacy string table, and its guids are stored inline.
                if (Type >= ObjectStreamIds.DataVersion6_0_1)
                {
                    if (type != ObjectStreamIds.StringList)
                        ThrowCorruptData();
                    ReadStringList();
                    type = (ObjectStreamIds) Data.ReadInt32();
                    if (type != ObjectStreamIds.GuidList)
                        ThrowCorruptData();
                    ReadGuidList();
                }
                else
                {
                    if (type != ObjectStreamIds.StringTable)
                        ThrowCorruptData();
                    ReadStringTable();
                }

                // After the tables comes either a package context or a bare value as produced by
                // Save(PersistedValue, Stream).
                type = (ObjectStreamIds) Data.ReadInt32();
                if (type == ObjectStreamIds.PackageContext)
                    return ReadPackageContext();
                return ReadValueObject(type);
            }

            /// <summary>
            /// Old package contexts hold a version and a legacy string table, followed directly by
            /// the package context body with no PackageContext tag.
            /// </summary>
            private PackageContext LoadFromLegacyPackageContext() {
                DataVersion = ReadVersion();
                if (Data.ReadInt32() != (int) ObjectStreamIds.StringTable)
                    ThrowCorruptData();
                ReadStringTable();
                return ReadPackageContext();
            }

            private PackageContext ReadPackageContext() {
                var packageContext = new PackageContext(null, DataVersion);
                var rootObjectId = Guid.Empty;

                // Files older than RootObjectIdVersion carry no root or package ids, so
                // rootObjectId stays Guid.Empty and ReadObjectBinding finds the root by type name
                // instead.
                if (packageContext.Version >= FileVersions.RootObjectIdVersion)
                {
                    if (Data.ReadInt32() != (int) ObjectStreamIds.RootObjectId)
                        ThrowCorruptData();
                    rootObjectId = ReadObjectId();
                    packageContext.RootObjectId = rootObjectId;

                    if (Data.ReadInt32() != (int) ObjectStreamIds.RootObjectPackageId)
                        ThrowCorruptData();
                    packageContext.PackageId = ReadObjectId();
                }

                // ReadObjectChildren is a lazy iterator, so objects are read from the stream only
                // while PackageContext.Load enumerates them.
                packageContext.Load(ReadObjectChildren(packageContext, rootObjectId), Lazy);
                return packageContext;
            }

            /// <summary>
            /// Loops over object records until LegacyPackageContextEnd or FileEnd. After a kept
            /// object it reads the next tag itself; after a filtered one, ReadObjectBinding has
            /// already scanned ahead and returned the tag in type. Any other tag than ObjectRoot or
            /// an end tag at that point is corrupt.
            /// </summary>
            private IEnumerable<PersistedObject> ReadObjectChildren(PackageContext packageContext, Guid rootObjectId) {
                var type = (ObjectStreamIds) Data.ReadInt32();
                while (type != ObjectStreamIds.LegacyPackageContextEnd && type != ObjectStreamIds.FileEnd)
                {
                    var binding = ReadObjectBinding(packageContext, rootObjectId, out type);
                    if (binding != null)
                    {
                        yield return binding;
                        type = (ObjectStreamIds) Data.ReadInt32();
                    }
                    if (type != ObjectStreamIds.LegacyPackageContextEnd && type != ObjectStreamIds.ObjectRoot &&
                        type != ObjectStreamIds.FileEnd)
                        ThrowCorruptData();
                }
            }

            /// <summary>
            /// Accepts two layouts: if the first 4 bytes read as an int from -100 to 100 they are
            /// the major part and three more ints follow, otherwise the four bytes are the four
            /// parts. On a little-endian machine bytes 6, 0, 1, 0 read as 65542, out of range, so
            /// the version becomes 6.0.1.0.
            /// </summary>
            private FileVersion ReadVersion() {
                var data = Data.ReadBytes(4);

                var major = BitConverter.ToInt32(data, 0);
                int minor;
                int build;
                int revision;

                if (major >= -100 && major <= 100)
                {
                    minor = Data.ReadInt32();
                    build = Data.ReadInt32();
                    revision = Data.ReadInt32();
                }
                else
                {
                    major = data[0];
                    minor = data[1];
                    build = data[2];
                    revision = data[3];
                }

                return new FileVersion(major, minor, build, revision);
            }

            /// <summary>
            /// A tag that is neither table tag is taken as the format tag, and the real table tag
            /// is read into type. If a table tag came straight after the version, the format is
            /// inferred by comparing DataVersion with Version6_0_1.
            /// </summary>
            private ObjectStreamIds ReadVersionTag(ref ObjectStreamIds type) {
                if (type != ObjectStreamIds.StringTable && type != ObjectStreamIds.StringList)
                {
                    var versionTag = type;
                    type = (ObjectStreamIds) Data.ReadInt32();
                    return versionTag;
                }
                return DataVersion < FileVersions.Version6_0_1
                    ? ObjectStreamIds.DataVersionPre6_0_1
                    : ObjectStreamIds.DataVersion6_0_1;
            }

            /// <summary>
            /// Each entry is an id tag, an offset, a string tag, a byte length and UTF-8 bytes; the
            /// offset is the key ReadString later looks up. A negative count is rejected.
            /// </summary>
            private void ReadStringTable() {
                var count = Data.ReadInt32();
                if (count < 0)
                    ThrowCorruptData();
                StringTable = new Dictionary<int, string>();
                for (var countProcessed = 0; countProcessed < count; countProcessed++)
                {
                    var idTag = Data.ReadInt32();
                    var offset = Data.ReadInt32();
                    var type = (ObjectStreamIds) Data.ReadInt32();
                    var length = Data.ReadInt32();
                    if (idTag != (int) ObjectStreamIds.StringTableId || type != ObjectStreamIds.StringTableString)
                        ThrowCorruptData();
                    StringTable[offset] = Encoding.UTF8.GetString(ReadBlock(length), 0, length);
                }
            }

            private void ReadStringList() {
                var count = Data.ReadInt32();
                if (count < 0)
                    ThrowCorruptData();
                // The first position stays empty, string ids start at one
                StringTable6_0_1 = new List<string> {null};
                for (var countProcessed = 0; countProcessed < count; countProcessed++)
                {
                    // Each string is a byte length followed by UTF-8 bytes, as WriteStringTable
                    // writes them.
                    var length = Data.ReadInt32();
                    StringTable6_0_1.Add(Encoding.UTF8.GetString(ReadBlock(length), 0, length));
                }
            }

            /// <summary>
            /// Starts the buffer at no more than 4096 bytes so a large declared length does not
            /// allocate up front, then rejects the block if the stream ended before length bytes
            /// were copied.
            /// </summary>
            private byte[] ReadBlock(int length) {
                if (length < 0)
                    ThrowCorruptData();
                using (var block = new MemoryStream(Math.Min(length, 4096)))
                {
                    CopySomeBytes(Data.BaseStream, block, length);
                    if (block.Length != length)
                        ThrowCorruptData();
                    return block.ToArray();
                }
            }

            private void ReadGuidList() {
                var count = Data.ReadInt32();
                if (count < 0)
                    ThrowCorruptData();
                // Guid.Empty at position 0 makes id 0 read back as the empty guid and lines up
                // writer ids 1 to n with list positions.
                GuidTable6_0_1 = new List<Guid> {Guid.Empty};
                for (var countProcessed = 0; countProcessed < count; countProcessed++)
                {
                    GuidTable6_0_1.Add(new Guid(Data.ReadBytes(16)));
                }
            }

            private static void ThrowCorruptData()
            {
                throw new Exception(Localizer.Translate("Malicious Payload Detected\n\nWho Can You Trust and Why"));
            }

            /// <summary>
            /// In the 6.0.1 format an id is a 4-byte index into the guid list, and an index outside
            /// it throws from the list indexer; older files store the 16 guid bytes inline.
            /// </summary>
            private Guid ReadObjectId() {
                if (Type >= ObjectStreamIds.DataVersion6_0_1)
                    return GuidTable6_0_1[Data.ReadInt32()];
                return new Guid(Data.ReadBytes(16));
            }

            private string ReadString() {
                // Legacy lookups map a negative index to null; a missing key or an index outside
                // the list is rethrown with the index and format tag in the message.
                var index = Data.ReadInt32();
                try
                {
                    if (Type >= ObjectStreamIds.DataVersion6_0_1)
                        return StringTable6_0_1[index];
                    return index >= 0 ? StringTable[index] : null;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("Problem with reading string {0}, type {1}", index, Type), ex);
                }
            }

            private PersistedObject ReadObjectBinding(PackageContext packageContext, Guid rootObjectId, out ObjectStreamIds type) {
                // The guid and type name are read before filtering, and the filter sees only the
                // type name.
                var objectId = ReadObjectId();
                var typeName = ReadString();

                if (TypeFilter != null && !TypeFilter.Invoke(typeName))
                {
                    // A rejected object is skipped by reading 4-byte words until one equals
                    // ObjectRoot or an end tag; that word is handed back through type and null is
                    // returned.
                    do
                    {
                        type = (ObjectStreamIds) Data.ReadInt32();
                    } while (type != ObjectStreamIds.LegacyPackageContextEnd && type != ObjectStreamIds.ObjectRoot &&
                             type != ObjectStreamIds.FileEnd);
                    return null;
                }

                // A kept object must continue with its attribute dictionary.
                type = (ObjectStreamIds) Data.ReadInt32();
                if (type != ObjectStreamIds.KeyedDictionary)
                    ThrowCorruptData();

                // From RootObjectIdVersion on, the root is the object whose id matches the
                // header's root id; older files mark the root by the type name "id".
                var isRoot = DataVersion >= FileVersions.RootObjectIdVersion
                    ? objectId == rootObjectId
                    : typeName.Equals("id");

                var binding = packageContext.CreateInstance(objectId, typeName, isRoot);
                ReadAttributes(binding);
                return binding;
            }

            private PersistedValue ReadValue() {
                return ReadValueObject((ObjectStreamIds) Data.ReadInt32());
            }

            private PersistedValue ReadValueObject(ObjectStreamIds type) {
                switch (type)
                {
                    case ObjectStreamIds.KeyedDictionary:
                        return ReadKeyedDictionary();
                    case ObjectStreamIds.OrderedList:
                        return ReadOrderedList();
                    case ObjectStreamIds.InternalObjectReference:
                        return ReadObjectReference();
                    case ObjectStreamIds.BinaryData:
                        return ReadBinaryData();

                    case ObjectStreamIds.ScalarInteger:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer);
                    case ObjectStreamIds.ScalarDouble:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double);
                    case ObjectStreamIds.ScalarSingle:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single);
                    case ObjectStreamIds.ScalarString:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.String);

                    case ObjectStreamIds.PackageReference:
                        return ReadPackageReference();
                    case ObjectStreamIds.ScalarGuid:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid);
                    case ObjectStreamIds.PackageId:
                        return ReadPackageId();
                    case ObjectStreamIds.WeakObjectReference:
                        return ReadWeakReference();
                    case ObjectStreamIds.ExternalObjectReference:
                        return ReadExternalReference();
                    case ObjectStreamIds.ObjectId:
                        return ReadObjectIdValue();

                    case ObjectStreamIds.LegacyTextBlock:
                        return ReadLegacyTextBlock();
                    case ObjectStreamIds.LegacyRichTextBlock:
                        return ReadLegacyRichTextBlock();

                    case ObjectStreamIds.ScalarBoolean:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean);
                    case ObjectStreamIds.ScalarLong:
                        return ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long);
                    default:
                    {
                        // Unknown tags are retried with only their low five bits, so 0x25 & 0x1F
                        // gives 0x05 and is read as ScalarInteger. A tag that already fits in five
                        // bits and matched no case is corrupt.
                        var objectType = type & ObjectStreamIds.Any;
                        if (objectType == type)
                        {
                            ThrowCorruptData();
                            return null;
                        }
                        return ReadValueObject(objectType);
                    }
                }
            }

            private object RawReadObject(out string typeName) {
                typeName = null;
                // The tag is masked to its low five bits up front; a string scalar is returned as
                // a plain string and also reported through typeName, any other tag is read as a
                // persisted value with typeName left null.
                var type = (ObjectStreamIds) (Data.ReadInt32() & 0x1F);
                if (type == ObjectStreamIds.ScalarString)
                {
                    var typeName1 = ReadString();
                    typeName = typeName1;
                    return typeName1;
                }
                return ReadValueObject(type);
            }

            private PersistedDictionary ReadLegacyTextBlock() {
                // The block's string is read first, then the dictionary that follows it, and the
                // block is returned converted to a dictionary.
                var textBlock = new LegacyTextBlock(ReadString());
                textBlock.Properties = (PersistedDictionary) ReadValue();
                return textBlock.ToDictionary();
            }

            private ObjectIdValue ReadObjectIdValue() {
                return new ObjectIdValue(ReadObjectId());
            }

            private ExternalObjectReference ReadExternalReference() {
                return new ExternalObjectReference(ReadObjectId());
            }

            private ObjectReference ReadObjectReference() {
                return new InternalObjectReference(ReadObjectId());
            }

            private ObjectReference ReadWeakReference() {
                return new WeakObjectReference(ReadObjectId());
            }

            private PackageReference ReadPackageReference() {
                // The path id comes before the guid, mirroring the order in WritePackageReference
                // and WritePackageId.
                var packagePath = ReadString();
                return new PackageReference(ReadObjectId(), packagePath);
            }

            private PackageIdentity ReadPackageId() {
                var path = ReadString();
                return new PackageIdentity(ReadObjectId(), path);
            }

            private ScalarValue ReadScalar(Quaratia.Platform.ObjectPersistanceContext.ScalarType scalarType) {
                // Each scalar kind reads the byte width its writer emitted; String and Guid go
                // through the tables by way of ReadString and ReadObjectId.
                switch (scalarType)
                {
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.String:
                        return (ScalarValue) ReadString();
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer:
                        return (ScalarValue) Data.ReadInt32();
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single:
                        return (ScalarValue) Data.ReadSingle();
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double:
                        return (ScalarValue) Data.ReadDouble();
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid:
                        return (ScalarValue) ReadObjectId();
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean:
                        return (ScalarValue) Data.ReadBoolean();
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long:
                        return (ScalarValue) Data.ReadInt64();
                    default:
                        throw new Exception("Unknown scalar type");
                }
            }

            private BinaryValue ReadBinaryData() {
                const int maxInlineLength = 16000;
                var length = Data.ReadInt32();
                if (length < 0)
                    ThrowCorruptData();
                Stream outputStream;
                // Lengths up to 16000 are read straight into a MemoryStream; larger ones are
                // copied in 4096-byte chunks into a plain or pooled stream, chosen by the same
                // setting the writer uses.
                if (length <= maxInlineLength)
                {
                    outputStream = new MemoryStream(Data.ReadBytes(length));
                } else
                {
                    if (StreamSettings.UsePlainMemoryStreams)
                        outputStream = new MemoryStream();
                    else
                        outputStream = RecycleMemoryStreamManager.Default.GetStream();
                    CopySomeBytes(Data.BaseStream, outputStream, length);
                }

                return new BinaryValue(outputStream);
            }

            private PersistedDictionary ReadKeyedDictionary() {
                var keyedDictionary = new PersistedDictionary();
                // The entries are filled by ReadAttributes, the same routine that reads an
                // object's attributes.
                ReadAttributes(keyedDictionary);
                return keyedDictionary;
            }

            private PersistedList ReadOrderedList()
            {
                var fList = new PersistedList();
                var count = Data.ReadInt32();
                // Reads count values in order, so a count of zero or less yields an empty list.
                for (var index = 0; index < count; index++)
                {
                    fList.Add(ReadValue());
                }
                return fList;
            }
        }
    }
}
