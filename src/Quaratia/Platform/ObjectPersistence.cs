/*
 * Reads and writes a tagged binary object format in which every item starts with a 4-byte
 * ObjectStreamIds value. Load rewinds the stream and passes it to ObjectQueryProcessorX. That
 * class reads a header (schema version, data version, then either an indexed string table or a
 * string list plus a GUID list), and then either a package context of savables or a single value
 * tree. The Save overloads use ObjectPersistanceWriter, which first serialises the body into a
 * buffer, assigning string and GUID indices as it goes. Only then does it write the header, with
 * the finished lists, to the output so the body can follow. The reader's string and GUID lookups
 * depend on the data version, so the header must be read before any body value.
 */
namespace Quaratia.Platform
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using IO = System.IO;

    using Quaratia.Platform.ObjectPersistanceContext;

    public abstract partial class ObjectPersistence
    {
        /// <summary>
        /// Copies up to length bytes in chunks of at most 4096. Each Read asks for no more than is
        /// still owed, so nothing past the requested length is taken from source. A zero-byte read
        /// means the source ended early, and the copy stops with fewer bytes written instead of
        /// looping forever.
        /// </summary>
        private static void CopyStream(Stream source, Stream target, int length) {
            int remaining = length;
            byte[] buffer = new byte[4096];
            while (remaining > 0) {
                int read = source.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                target.Write(buffer, 0, read);
                remaining -= read;
                if (read == 0) {
                    return;
                }
            }
        }

        /// <summary>
        /// Expects data to be a Stream; any other type fails the cast. A seekable stream is read
        /// from its start whatever its current position, and a non-seekable one is read from where
        /// it stands. legacyDpi and lazy are copied onto the processor before Load runs. A
        /// GZipException raised while reading is rethrown as a PackageException that carries it as
        /// the inner exception.
        /// </summary>
        public static object Load(object data, double legacyDpi = 96.0, bool lazy = false) {
            try {
                System.IO.Stream stream = (System.IO.Stream) data;
                long posp = stream.Position;
                if (stream.CanSeek) {
                    stream.Seek(0, System.IO.SeekOrigin.Begin);
                }
                ObjectQueryProcessorX bandx = new ((System.IO.Stream) data);
                bandx.LegacyDpi = legacyDpi;
                bandx.Lazy = lazy;
                return bandx.Load();
            } catch (ICSharpCode.SharpZipLib.GZip.GZipException pex) {
                throw new MelsaVan.Packages.PackageException(wxDc.FxDB.bJku(404874), pex);
            }
        }

        /// <summary>
        /// Writes a whole package context, using the schema version that the context itself reports
        /// through JmyK() for the header.
        /// </summary>
        public static void Save(object packageContext, object data) {
            new ObjectPersistanceWriter(((zzz.yzm) packageContext).JmyK()).WritePackageContext((zzz.yzm) packageContext, (System.IO.Stream) data);
        }

        /// <summary>
        /// Writes one value tree with an explicit schema version. The result has no PackageContext
        /// id after the header, so Load returns it through ReadValue.
        /// </summary>
        public static void Save(object saveable, object data, object version) {
            new ObjectPersistanceWriter((fXY.SXF) version).WriteSavable((QxsL.kxsj) saveable, (System.IO.Stream) data);
        }

        public partial class ObjectQueryProcessorX
        {
            /// <summary>
            /// Every read goes through this one reader in strict stream order, so each Read method
            /// must consume exactly the bytes its writer counterpart produced.
            /// </summary>
            private readonly System.IO.BinaryReader reader;
            private fXY.SXF schemaVersion;
            /// <summary>
            /// Holds the data version from the header. Values below 50001 select the indexed string
            /// table and inline 16-byte GUIDs; 50001 and above select the string and GUID lists.
            /// The legacy path never sets it, so it stays at the enum default of 0 and takes the
            /// older branch.
            /// </summary>
            private ObjectStreamIds dataVersion;
            private Dictionary<int, string> stringTable;
            /// <summary>
            /// Position-indexed lists used from data version 50001 on. Each begins with a
            /// placeholder in slot 0 (null and Guid.Empty), so the writer's indices, which start at
            /// 1, map straight to list positions.
            /// </summary>
            private List<string> stringList;
            private List<Guid> guidList;
            private double legacyDpi;
            private bool lazy;
            /// <summary>
            /// Optional predicate over each savable's text. When it is set, savables it rejects are
            /// skipped instead of built.
            /// </summary>
            private HgT.ag8<string> filter;

            public fXY.SXF mSchemaVersion
            {
                get {
                    return schemaVersion;
                }
                private set
                {
                    schemaVersion = value;
                }
            }

            private ObjectStreamIds mefLastObjectStreamId
            {
                get
                {
                    return dataVersion;
                }
                set
                {
                    dataVersion = value;
                }
            }

            private Dictionary<int, string> mlstEncodedKey
            {
                get {
                    return stringTable;
                }
                set
                {
                    stringTable = value;
                }
            }

            private List<string> lstEncodedKey
            {
                get
                {
                    return stringList;
                }
                set
                {
                    stringList = value;
                }
            }

            private List<Guid> btGuidList
            {
                get {
                    return guidList;
                }
                set {
                    guidList = value;
                }
            }

            public double LegacyDpi
            {
                get {
                    return legacyDpi;
                }
                set
                {
                    legacyDpi = value;
                }
            }

            public bool Lazy
            {
                get {
                    return lazy;
                }
                set
                {
                    lazy = value;
                }
            }

            public HgT.ag8<string> mdoFilter
            {
                get {
                    return filter;
                }
                set {
                    filter = value;
                }
            }

            /// <summary>
            /// The defaults match Load's parameter defaults. The reader wraps the stream as given,
            /// so the caller is responsible for its position.
            /// </summary>
            public ObjectQueryProcessorX(IO.Stream data) {
                LegacyDpi = 96.0;
                Lazy = false;
                reader = new IO.BinaryReader(data);
            }

            /// <summary>
            /// Dispatches on the first 4-byte id: 13 takes the legacy path, 27 the current one, and
            /// anything else throws.
            /// </summary>
            public object Load()
            {
                ObjectStreamIds streamIds = (ObjectStreamIds) reader.ReadInt32();
                if (streamIds == ObjectStreamIds.LegacyPackageContextBegin)
                {
                    return ReadLegacyPackageContext();
                }

                if (streamIds != ObjectStreamIds.FileStart)
                {
                    ThrowInvalidFormat();
                }

                mSchemaVersion = ReadSchemaVersion();
                streamIds = (ObjectStreamIds) reader.ReadInt32();
                // ReadDataVersion either infers the version and leaves streamIds alone, or returns
                // the id just read as the version and replaces streamIds with the next id.
                // Example: a writer header continues 50001, 31, so this returns 50001 and
                // streamIds becomes 31, which passes the StringList check below.
                mefLastObjectStreamId = ReadDataVersion(ref streamIds);

                // The version must be set here before any ReadString or ReadGuid call, since both
                // branch on it. The list markers that follow must agree with it or the read fails.
                if ((int) mefLastObjectStreamId < 50001)
                {
                    if (streamIds != ObjectStreamIds.StringTable)
                    {
                        ThrowInvalidFormat();
                    }

                    ReadStringTable();
                }
                else
                {
                    if (streamIds != ObjectStreamIds.StringList)
                    {
                        ThrowInvalidFormat();
                    }

                    ReadStringList();
                    streamIds = (ObjectStreamIds) reader.ReadInt32();

                    if (streamIds != ObjectStreamIds.GuidList)
                    {
                        ThrowInvalidFormat();
                    }

                    ReadGuidList();
                }

                // A PackageContext id starts a package. Any other id is taken as the first value
                // of a single tree written by WriteSavable, and the FileEnd after that value is
                // left unread.
                streamIds = (ObjectStreamIds) reader.ReadInt32();
                if (streamIds == ObjectStreamIds.PackageContext)
                {
                    return ReadPackageContext();
                }

                return ReadValue(streamIds);
            }

            /// <summary>
            /// Builds the context with this reader's schema version. The root object and root
            /// package GUIDs are read only when the context's JmyK() is at least iNq.lN7.mTbO;
            /// otherwise the root id stays Guid.Empty. The savables are handed over as a deferred
            /// iterator, so nothing after the header is read until BmMU enumerates it. The
            /// underlying stream must stay open and unmoved until then.
            /// </summary>
            private zzz.yzm ReadPackageContext() {
                zzz.yzm packageContext = new zzz.yzm(null, mSchemaVersion);
                Guid targetId = Guid.Empty;
                if (packageContext.JmyK() >= iNq.lN7.mTbO)
                {
                    if (reader.ReadInt32() != (int) ObjectStreamIds.RootObjectId)
                    {
                        ThrowInvalidFormat();
                    }

                    targetId = ReadGuid();
                    packageContext.XmyZ(targetId);

                    if (reader.ReadInt32() != (int) ObjectStreamIds.RootObjectPackageId)
                    {
                        ThrowInvalidFormat();
                    }

                    packageContext.zmyE(ReadGuid());
                }

                var savables = GetSavables(packageContext, targetId);
                packageContext.BmMU(savables, Lazy);
                return packageContext;
            }

            /// <summary>
            /// Yields savables until LegacyPackageContextEnd or FileEnd. After a built savable, the
            /// next id is read here. A skipped savable has already returned the id it stopped on
            /// through streamId. Only ObjectRoot, LegacyPackageContextEnd or FileEnd may follow a
            /// savable. Being an iterator, each enumeration runs from the reader's current position
            /// and does not restart the stream.
            /// </summary>
            private IEnumerable<Wzu.ezq> GetSavables(zzz.yzm packageContext, Guid rootObjectId)
            {
                ObjectStreamIds streamId = (ObjectStreamIds) reader.ReadInt32();
                while (streamId != ObjectStreamIds.LegacyPackageContextEnd && streamId != ObjectStreamIds.FileEnd)
                {
                    Wzu.ezq savable = ReadSavable(packageContext, rootObjectId, out streamId);
                    if (savable != null)
                    {
                        yield return savable;
                        streamId = (ObjectStreamIds) reader.ReadInt32();
                    }

                    if (streamId != ObjectStreamIds.LegacyPackageContextEnd && streamId != ObjectStreamIds.ObjectRoot && streamId != ObjectStreamIds.FileEnd)
                    {
                        ThrowInvalidFormat();
                    }
                }
            }

            /// <summary>
            /// Legacy files carry no data version, so the version field keeps its default below
            /// 50001. All later string and GUID reads therefore use the table form and inline
            /// GUIDs.
            /// </summary>
            private zzz.yzm ReadLegacyPackageContext()
            {
                mSchemaVersion = ReadSchemaVersion();
                if (reader.ReadInt32() != (int) ObjectStreamIds.StringTable)
                {
                    ThrowInvalidFormat();
                }

                ReadStringTable();
                return ReadPackageContext();
            }

            /// <summary>
            /// Reads one int first. A value in -100..100 is taken as Major of the four-int layout
            /// the writer uses, and three more ints follow. Any other value means the four bytes
            /// are Major, Minor, Build and Revision packed one byte each. On a little-endian
            /// machine, bytes 2,0,0,0 give 2 and three ints are read, while bytes 2,1,0,0 give 258
            /// and decode as 2.1.0.0.
            /// </summary>
            private fXY.SXF ReadSchemaVersion() {
                byte[] bytes = reader.ReadBytes(4);
                int major = BitConverter.ToInt32(bytes, 0);
                int minor;
                int build;
                int revision;
                if (major < -100 || major > 100)
                {
                    major = bytes[0];
                    minor = bytes[1];
                    build = bytes[2];
                    revision = bytes[3];
                }
                else
                {
                    minor = reader.ReadInt32();
                    build = reader.ReadInt32();
                    revision = reader.ReadInt32();
                }

                return new fXY.SXF(major, minor, build, revision);
            }

            /// <summary>
            /// When a is already StringTable or StringList, the stream has no data version. One is
            /// inferred by comparing the schema version with iNq.lN7.yTbE, and a is left for the
            /// caller to check. Otherwise a is the data version itself, and the next id is read
            /// into a. An inferred 50001 paired with a StringTable marker then fails the caller's
            /// StringList check.
            /// </summary>
            private ObjectStreamIds ReadDataVersion(ref ObjectStreamIds a)
            {
                if (a == ObjectStreamIds.StringTable || a == ObjectStreamIds.StringList)
                {
                    if (mSchemaVersion < iNq.lN7.yTbE)
                    {
                        return ObjectStreamIds.DataVersionPre6_0_1;
                    }

                    return ObjectStreamIds.DataVersion6_0_1;
                }

                ObjectStreamIds oldmefLastObjectStreamId = a;
                a = (ObjectStreamIds) reader.ReadInt32();
                return oldmefLastObjectStreamId;
            }

            /// <summary>
            /// Each entry is four ints (StringTableId marker, index, StringTableString marker, byte
            /// length) followed by that many UTF-8 bytes. The markers are checked only after all
            /// four ints are read. Indices need not be dense or ordered, and a repeated index
            /// overwrites the earlier string. A count of zero leaves an empty table.
            /// </summary>
            private void ReadStringTable()
            {
                int mcEntryCount = reader.ReadInt32();
                if (mcEntryCount < 0)
                {
                    ThrowInvalidFormat();
                }

                this.mlstEncodedKey = new Dictionary<int, string>();

                int i;
                ObjectStreamIds entryType;
                for (i = 0; i < mcEntryCount; ++i)
                {
                    var num1 = reader.ReadInt32();
                    var mcCurrentIndex = reader.ReadInt32();
                    entryType = (ObjectStreamIds) reader.ReadInt32();
                    var num2 = reader.ReadInt32();
                    if (num1 != (int) ObjectStreamIds.StringTableId || entryType != ObjectStreamIds.StringTableString)
                    {
                        ThrowInvalidFormat();
                    }

                    this.mlstEncodedKey[mcCurrentIndex] = Encoding.UTF8.GetString(reader.ReadBytes(num2), 0, num2);
                }
            }

            /// <summary>
            /// Reads count length-prefixed UTF-8 strings after a null placeholder, so the n-th
            /// string stored sits at position n. This matches the writer's keys, which start at 1,
            /// and makes index 0 read back as null.
            /// </summary>
            private void ReadStringList()
            {
                var count = reader.ReadInt32();
                if (count < 0)
                {
                    ThrowInvalidFormat();
                }

                this.lstEncodedKey = new List<string> {null};
                int index = 0;

                while(index < count)
                {
                    var length = reader.ReadInt32();
                    lstEncodedKey.Add(Encoding.UTF8.GetString(reader.ReadBytes(length), 0, length));
                    ++index;
                }
            }

            /// <summary>
            /// Uses the same layout as the string list, but with fixed 16-byte GUIDs and Guid.Empty
            /// in slot 0. The bytes are in the order Guid.ToByteArray produces and the Guid(byte[])
            /// constructor accepts.
            /// </summary>
            private void ReadGuidList()
            {
                int count = reader.ReadInt32();
                if (count < 0)
                {
                    ThrowInvalidFormat();
                }

                this.btGuidList = new List<Guid> {Guid.Empty};
                int index = 0;
                while(index < count)
                {
                    btGuidList.Add(new Guid(reader.ReadBytes(16)));
                    ++index;
                }
            }

            /// <summary>
            /// Used for every structural mismatch. Callers that need a return value after it still
            /// write one only to satisfy the compiler.
            /// </summary>
            private static void ThrowInvalidFormat()
            {
                throw new Exception(hVv.VV2.DT1g(wxDc.FxDB.bJku(558394)));
            }

            /// <summary>
            /// Newer data versions store a 4-byte index into the GUID list, and an index outside
            /// the list throws ArgumentOutOfRangeException. Older versions store the 16 GUID bytes
            /// inline.
            /// </summary>
            private Guid ReadGuid()
            {
                if ((int) mefLastObjectStreamId < 50001)
                {
                    return new Guid(reader.ReadBytes(16));
                }

                return this.btGuidList[reader.ReadInt32()];
            }

            /// <summary>
            /// Always consumes one 4-byte index. Newer data versions look it up in the list, where
            /// 0 yields null. Older versions return null for any negative index and use the table
            /// otherwise. Any lookup failure, such as a missing key or an out-of-range index, is
            /// rethrown with the index and data version in the message.
            /// </summary>
            private string ReadString()
            {
                int num = reader.ReadInt32();
                try
                {
                    if ((int) mefLastObjectStreamId >= 50001)
                    {
                        return this.lstEncodedKey[num];
                    }

                    return num >= 0 ? this.mlstEncodedKey[num] : null;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(wxDc.FxDB.bJku(558522), num, mefLastObjectStreamId), ex);
                }
            }

            /// <summary>
            /// Reads the savable's GUID and text, then either skips it or builds it. Skipping reads
            /// 4-byte words until one equals ObjectRoot, LegacyPackageContextEnd or FileEnd and
            /// reports that id through c, so the skipped body is never parsed. A built savable must
            /// start with KeyedDictionary, and its entries are read straight into the object that
            /// nmMn returns.
            /// </summary>
            private Wzu.ezq ReadSavable(zzz.yzm a, Guid b, out ObjectStreamIds c)
            {
                Guid guid = ReadGuid();
                string text = ReadString();

                if (this.mdoFilter != null && !this.mdoFilter.Invoke(text))
                {
                    do
                    {
                        c = (ObjectStreamIds) reader.ReadInt32();
                    } while (c != ObjectStreamIds.LegacyPackageContextEnd && c != ObjectStreamIds.ObjectRoot && c != ObjectStreamIds.FileEnd);

                    return null;
                }

                c = (ObjectStreamIds) reader.ReadInt32();
                if (c != ObjectStreamIds.KeyedDictionary)
                {
                    ThrowInvalidFormat();
                }

                // Newer schemas decide whether the savable is local by comparing its GUID with the
                // root id. Older schemas compare the text with a fixed string instead.
                bool local;
                if (mSchemaVersion >= iNq.lN7.mTbO)
                {
                    local = (guid == b);
                }
                else
                {
                    local = text.Equals(wxDc.FxDB.bJku(292044));
                }

                Wzu.ezq cSavable = a.nmMn(guid, text, local);
                ReadDictionaryEntries(cSavable);
                return cSavable;
            }

            private QxsL.kxsj ReadValue() {
                return ReadValue((ObjectStreamIds) reader.ReadInt32());
            }

            /// <summary>
            /// Maps each id to its reader. An id not listed is masked with Any (31) and retried, so
            /// bits above the low five are ignored: 37 becomes 5 and reads an integer. If masking
            /// changes nothing, as for 9 or 0, the id is invalid and the read throws.
            /// </summary>
            private QxsL.kxsj ReadValue(ObjectStreamIds a) {
                switch (a) {
                    case ObjectStreamIds.KeyedDictionary:
                        return ReadDictionary();
                    case ObjectStreamIds.OrderedList:
                        return ReadList();
                    case ObjectStreamIds.InternalObjectReference:
                        return ReadInternalReference();
                    case ObjectStreamIds.BinaryData:
                        return ReadBinaryData();
                    case ObjectStreamIds.ScalarInteger:
                        return ReadScalar(ScalarType.Integer);
                    case ObjectStreamIds.ScalarDouble:
                        return ReadScalar(ScalarType.Double);
                    case ObjectStreamIds.ScalarSingle:
                        return ReadScalar(ScalarType.Single);
                    case ObjectStreamIds.ScalarString:
                        return ReadScalar(ScalarType.String);
                    case ObjectStreamIds.PackageReference:
                        return ReadPackageReference();
                    case ObjectStreamIds.ScalarGuid:
                        return ReadScalar(ScalarType.Guid);
                    case ObjectStreamIds.PackageId:
                        return ReadPackageId();
                    case ObjectStreamIds.WeakObjectReference:
                        return ReadWeakReference();
                    case ObjectStreamIds.ExternalObjectReference:
                        return ReadExternalReference();
                    case ObjectStreamIds.ObjectId:
                        return ReadObjectId();
                    case ObjectStreamIds.LegacyTextBlock:
                        return ReadLegacyTextBlock();
                    case ObjectStreamIds.LegacyRichTextBlock:
                        return ReadLegacyRichTextBlock();
                    case ObjectStreamIds.ScalarBoolean:
                        return ReadScalar(ScalarType.Boolean);
                    case ObjectStreamIds.ScalarLong:
                        return ReadScalar(ScalarType.Long);
                    default:
                        ObjectStreamIds masked = a & ObjectStreamIds.Any;
                        if (masked == a) {
                            ThrowInvalidFormat();
                            return null;
                        }
                        return ReadValue(masked);
                }
            }

            /// <summary>
            /// Masks the id to its low five bits before deciding. A ScalarString is returned as the
            /// raw string and also through scalarValue. Any other kind goes through ReadValue and
            /// leaves scalarValue null. The loop body always exits on its first pass.
            /// </summary>
            private object ReadValueOrString(out string scalarValue)
            {
                object local;
                while (true)
                {
                    var streamId = (ObjectStreamIds) (reader.ReadInt32() & 31);
                    if (streamId == ObjectStreamIds.ScalarString)
                    {
                        string local2 = ReadString();
                        local = local2;
                        scalarValue = local2;
                        break;
                    }

                    scalarValue = null;
                    local = ReadValue(streamId);
                    break;
                }

                return local;
            }

            /// <summary>
            /// Reads the block's text first, then a value that must be a dictionary or the cast
            /// throws, and then converts the block through YmKk.
            /// </summary>
            private CmB.kmo ReadLegacyTextBlock() {
                yxdN.yxd3 save = new (ReadString());
                save.Properties = (CmB.kmo) ReadValue();
                return save.YmKk();
            }

            private UxsM.lxsi ReadObjectId() {
                return new UxsM.lxsi(ReadGuid());
            }

            private tzj.izC ReadExternalReference() {
                return new tzj.izC(ReadGuid());
            }

            private Uz4.TzL ReadInternalReference() {
                return new hzT.FzG(ReadGuid());
            }

            private Uz4.TzL ReadWeakReference() {
                return new sz8.Pza(ReadGuid());
            }

            /// <summary>
            /// The name goes into a local first because the constructor takes the GUID first;
            /// reading both inline would consume them in the wrong order. The writer puts the name
            /// index before the GUID.
            /// </summary>
            private xxsx.axss ReadPackageReference() {
                string name = ReadString();
                return new xxsx.axss(ReadGuid(), name);
            }

            /// <summary>
            /// Uses the same name-then-GUID order that WritePackageId writes.
            /// </summary>
            private txsy.Sxsb ReadPackageId() {
                string name = ReadString();
                return new txsy.Sxsb(ReadGuid(), name);
            }

            /// <summary>
            /// Strings and GUIDs arrive as indices and are resolved through ReadString and
            /// ReadGuid. The numeric kinds and Boolean (one byte) are read inline at the widths
            /// WriteScalar emits.
            /// </summary>
            private global::Scalars.ScalarValue ReadScalar(ScalarType boxType) {
                switch (boxType) {
                    case ScalarType.String:
                        return (global::Scalars.ScalarValue) ReadString();
                    case ScalarType.Integer:
                        return (global::Scalars.ScalarValue) reader.ReadInt32();
                    case ScalarType.Single:
                        return (global::Scalars.ScalarValue) reader.ReadSingle();
                    case ScalarType.Double:
                        return (global::Scalars.ScalarValue) reader.ReadDouble();
                    case ScalarType.Guid:
                        return (global::Scalars.ScalarValue) ReadGuid();
                    case ScalarType.Boolean:
                        return (global::Scalars.ScalarValue) reader.ReadBoolean();
                    case ScalarType.Long:
                        return (global::Scalars.ScalarValue) reader.ReadInt64();
                    default:
                        throw new Exception(wxDc.FxDB.bJku(558634));
                }
            }

            /// <summary>
            /// Payloads over 16000 bytes are copied into a separate stream instead of read as one
            /// array. That stream is a MemoryStream or one from the host services, depending on
            /// a3j.f3C.yTEP. Smaller payloads are wrapped in a MemoryStream over the bytes read.
            /// Either way the result holds length bytes unless the stream ends early. A negative
            /// length makes ReadBytes throw.
            /// </summary>
            private umj.PmC ReadBinaryData() {
                Stream memoryStream;
                int length = reader.ReadInt32();
                if (length > 16000) {
                    if (a3j.f3C.yTEP) {
                        memoryStream = new MemoryStream();
                    } else {
                        memoryStream = AppRuntime.AppHost.Services.WClT();
                    }
                    CopyStream(reader.BaseStream, memoryStream, length);
                } else {
                    memoryStream = new MemoryStream(reader.ReadBytes(length));
                }
                return new umj.PmC(memoryStream);
            }

            private CmB.kmo ReadDictionary() {
                CmB.kmo hashtable = new ();
                ReadDictionaryEntries(hashtable);
                return hashtable;
            }

            /// <summary>
            /// Reads a count and then that many key-value pairs, each as a tagged value. A key that
            /// is not a uxsR.yxs6 stops the read. A zero or negative count adds nothing.
            /// </summary>
            private void ReadDictionaryEntries(CmB.kmo dictionary) {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++) {
                    uxsR.yxs6 key = ReadValue() as uxsR.yxs6;
                    if (key == null) {
                        ThrowInvalidFormat();
                    }
                    // String keys are stored under the string itself, as the dictionary keeps
                    // string keys apart from key values.
                    global::Scalars.ScalarValue scalar = key as global::Scalars.ScalarValue;
                    if (scalar != null && scalar.Type == ScalarType.String) {
                        dictionary.Add((string) scalar, ReadValue());
                    } else {
                        dictionary.Add(key, ReadValue());
                    }
                }
            }

            /// <summary>
            /// Reads a count followed by that many tagged values, appended in stream order. A zero
            /// or negative count gives an empty list.
            /// </summary>
            private yz5.Azg ReadList() {
                var arrayList = new yz5.Azg();
                int i = 0;
                int num1 = reader.ReadInt32();
                while (i < num1) {
                    arrayList.kmt0(ReadValue());
                    ++i;
                }
                return arrayList;
            }
        }

        /// <summary>
        /// Serialises into its own buffer Data first, collecting strings and GUIDs into index
        /// tables as the body refers to them. Only when the body is complete can the header with
        /// both lists be written to the output, after which the buffer is passed with the output to
        /// KVB.pVo.dT37. The tables and buffer are not cleared between calls.
        /// </summary>
        class ObjectPersistanceWriter
        {
            readonly Stream Data;
            readonly fXY.SXF mSchemaVersion;
            readonly Dictionary<string, int> mdicStringTable;
            readonly Dictionary<Guid, int> mdicGuidTable;
            /// <summary>
            /// The counters start at 1 because the reader puts a placeholder in slot 0. The reader
            /// assigns positions in the order list entries are written, so the keys must come out
            /// in the order these numbers were issued.
            /// </summary>
            int mNextStringTableKey = 1;
            int nextGuidTableKey = 1;

            /// <summary>
            /// Chooses the body buffer by a3j.f3C.yTEP: a plain MemoryStream when it is set,
            /// otherwise a stream from the host services.
            /// </summary>
            public ObjectPersistanceWriter(fXY.SXF schemaVersion)
            {
                if (!a3j.f3C.yTEP) {
                    Data = AppRuntime.AppHost.Services.WClT();
                } else {
                    Data = new MemoryStream();
                }
                mSchemaVersion = schemaVersion;
                mdicStringTable = new Dictionary<string, int>();
                mdicGuidTable = new Dictionary<Guid, int>();
            }

            void CopyTo(Stream isource)
            {
                KVB.pVo.dT37(Data, isource);
            }

            void WriteStreamId(ObjectStreamIds istreamId) {
                Data.Write(BitConverter.GetBytes((int)istreamId), 0, 4);
            }

            /// <summary>
            /// Writes the string's 4-byte index, adding the string on first use so each distinct
            /// string is stored once in the list. For example, writing "a", "b", "a" emits 1, 2, 1.
            /// A null string throws ArgumentNullException from the dictionary.
            /// </summary>
            void WriteString(string istr)
            {
                if (!mdicStringTable.ContainsKey(istr))
                {
                    mdicStringTable[istr] = mNextStringTableKey++;
                }

                Data.Write(BitConverter.GetBytes(mdicStringTable[istr]), 0, 4);
            }

            /// <summary>
            /// Works like WriteString for GUIDs: repeated GUIDs share one index, and their 16 bytes
            /// appear only once in the GUID list.
            /// </summary>
            void WriteGuid(Guid a) {
                if (!mdicGuidTable.ContainsKey(a)) {
                    mdicGuidTable[a] = nextGuidTableKey++;
                }
                Data.Write(BitConverter.GetBytes(mdicGuidTable[a]), 0, 4);
            }

            /// <summary>
            /// Writes FileStart (27), the four version ints, data version 50001, then the string
            /// list (31) and the GUID list (30), in the order Load expects. The reader takes this
            /// four-int layout only while Major lies between -100 and 100. This must run after the
            /// body is written, since the lists are incomplete before then.
            /// </summary>
            void WriteHeader(Stream data)
            {
                data.Write(BitConverter.GetBytes(27), 0, 4);
                data.Write(BitConverter.GetBytes(mSchemaVersion.Major), 0, 4);
                data.Write(BitConverter.GetBytes(mSchemaVersion.Minor), 0, 4);
                data.Write(BitConverter.GetBytes(mSchemaVersion.Build), 0, 4);
                data.Write(BitConverter.GetBytes(mSchemaVersion.Revision), 0, 4);
                data.Write(BitConverter.GetBytes(50001), 0, 4);
                WriteStringList(data);
                WriteGuidList(data);
            }

            /// <summary>
            /// Writes the StringList id and the count, then each string as a byte length followed
            /// by its UTF-8 bytes.
            /// </summary>
            void WriteStringList(Stream data)
            {
                data.Write(BitConverter.GetBytes(31), 0, 4);
                data.Write(BitConverter.GetBytes(mdicStringTable.Count), 0, 4);
                foreach (string text in mdicStringTable.Keys)
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    data.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
                    data.Write(bytes, 0, bytes.Length);
                }
            }

            /// <summary>
            /// Writes the GuidList id and the count, then 16 bytes per GUID.
            /// </summary>
            void WriteGuidList(Stream data)
            {
                data.Write(BitConverter.GetBytes(30), 0, 4);
                data.Write(BitConverter.GetBytes(mdicGuidTable.Count), 0, 4);

                foreach (var guid in mdicGuidTable.Keys)
                {
                    data.Write(guid.ToByteArray(), 0, 16);
                }
            }

            /// <summary>
            /// Each savable is an ObjectRoot id, its GUID and text as indices, and then its
            /// contents as a keyed dictionary, which is the shape ReadSavable and GetSavables
            /// expect.
            /// </summary>
            void WriteSavableObject(Wzu.ezq savable)
            {
                WriteStreamId(ObjectStreamIds.ObjectRoot);
                WriteGuid(savable.xmw4());
                WriteString(savable.hmwi());
                WriteDictionary(savable);
            }

            /// <summary>
            /// Writes KeyedDictionary and the entry count, then each key and value as tagged
            /// values. The count comes from Count, so the enumeration must yield exactly that many
            /// entries for the reader to stay aligned.
            /// </summary>
            void WriteDictionary(CmB.kmo bpkmo)
            {
                WriteStreamId(ObjectStreamIds.KeyedDictionary);
                Data.Write(BitConverter.GetBytes(bpkmo.Count), 0, 4);
                using (var enumerator = bpkmo.GetEnumerator()) {
                    while (enumerator.MoveNext()) {
                        var current = enumerator.Current;
                        WriteValue(current.Key);
                        WriteValue(current.Value);
                    }
                }
            }

            /// <summary>
            /// Picks the encoding by runtime type in a fixed order. Any other kind, including null,
            /// throws InvalidOperationException.
            /// </summary>
            void WriteValue(QxsL.kxsj apnL6to) {
                if (apnL6to is CmB.kmo dictionary) {
                    WriteDictionary(dictionary);
                } else if (apnL6to is yz5.Azg list) {
                    WriteList(list);
                } else if (apnL6to is global::Scalars.ScalarValue scalar) {
                    WriteScalar(scalar);
                } else if (apnL6to is hzT.FzG internalReference) {
                    WriteInternalReference(internalReference);
                } else if (apnL6to is sz8.Pza weakReference) {
                    WriteWeakReference(weakReference);
                } else if (apnL6to is xxsx.axss packageReference) {
                    WritePackageReference(packageReference);
                } else if (apnL6to is tzj.izC externalReference) {
                    WriteExternalReference(externalReference);
                } else if (apnL6to is txsy.Sxsb packageId) {
                    WritePackageId(packageId);
                } else if (apnL6to is umj.PmC binaryData) {
                    WriteBinaryData(binaryData);
                } else if (apnL6to is UxsM.lxsi objectId) {
                    WriteObjectId(objectId);
                } else {
                    throw new InvalidOperationException(wxDc.FxDB.bJku(558686));
                }
            }

            /// <summary>
            /// String and GUID scalars write an index and return at once. The other kinds fill
            /// bytes, which are written after the switch. Boolean takes one byte, matching
            /// BinaryReader.ReadBoolean.
            /// </summary>
            void WriteScalar(global::Scalars.ScalarValue a) {
                byte[] bytes;
                switch (a.Type) {
                    case ScalarType.String:
                        WriteStreamId(ObjectStreamIds.ScalarString);
                        WriteString((string) a);
                        return;
                    case ScalarType.Integer:
                        WriteStreamId(ObjectStreamIds.ScalarInteger);
                        bytes = BitConverter.GetBytes((int) a);
                        break;
                    case ScalarType.Single:
                        WriteStreamId(ObjectStreamIds.ScalarSingle);
                        bytes = BitConverter.GetBytes((float) a);
                        break;
                    case ScalarType.Double:
                        WriteStreamId(ObjectStreamIds.ScalarDouble);
                        bytes = BitConverter.GetBytes((double) a);
                        break;
                    case ScalarType.Guid:
                        WriteStreamId(ObjectStreamIds.ScalarGuid);
                        WriteGuid((Guid) a);
                        return;
                    case ScalarType.Boolean:
                        WriteStreamId(ObjectStreamIds.ScalarBoolean);
                        bytes = BitConverter.GetBytes((bool) a);
                        break;
                    case ScalarType.Long:
                        WriteStreamId(ObjectStreamIds.ScalarLong);
                        bytes = BitConverter.GetBytes((long) a);
                        break;
                    default:
                        throw new Exception(wxDc.FxDB.bJku(558742));
                }
                Data.Write(bytes, 0, bytes.Length);
            }

            void WriteList(yz5.Azg cIdCollection)
            {
                WriteStreamId(ObjectStreamIds.OrderedList);
                Data.Write(BitConverter.GetBytes(cIdCollection.Count), 0, 4);
                using (var enumerator = cIdCollection.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                        WriteValue(enumerator.Current);
                }
            }

            void WriteInternalReference(Uz4.TzL s87Field)
            {
                WriteStreamId(ObjectStreamIds.InternalObjectReference);
                WriteGuid(s87Field.pmw5());
            }

            void WriteWeakReference(Uz4.TzL znkdEY)
            {
                WriteStreamId(ObjectStreamIds.WeakObjectReference);
                WriteGuid(znkdEY.pmw5());
            }

            void WriteExternalReference(tzj.izC dyt8YU)
            {
                WriteStreamId(ObjectStreamIds.ExternalObjectReference);
                WriteGuid(dyt8YU.WmwZ());
            }

            /// <summary>
            /// When FCEG() is true, a raw 0 replaces the name index and the string table is not
            /// touched. The reader's slot 0 turns that 0 back into null.
            /// </summary>
            void WritePackageReference(xxsx.axss qSL1vF)
            {
                WriteStreamId(ObjectStreamIds.PackageReference);
                if (qSL1vF.FCEG())
                    Data.Write(BitConverter.GetBytes(0), 0, 4);
                else
                    WriteString(qSL1vF.YmTW());
                WriteGuid(qSL1vF.pmw5());
            }

            void WritePackageId(txsy.Sxsb ftLwPO)
            {
                WriteStreamId(ObjectStreamIds.PackageId);
                WriteString(ftLwPO.LmsV());
                WriteGuid(ftLwPO.Value);
            }

            /// <summary>
            /// Writes 22, the ObjectId value, directly; these are the same bytes WriteStreamId
            /// would produce.
            /// </summary>
            void WriteObjectId(UxsM.lxsi vxSLkY)
            {
                Data.Write(BitConverter.GetBytes(22), 0, 4);
                WriteGuid(vxSLkY.Value);
            }

            /// <summary>
            /// The length is written from Data.Length cast to int. The source is rewound so the
            /// whole stream is written whatever its position. ReadBinaryData then reads exactly
            /// that many bytes, so the source must not change size during the copy.
            /// </summary>
            void WriteBinaryData(umj.PmC XJYL4R)
            {
                WriteStreamId(ObjectStreamIds.BinaryData);
                Data.Write(BitConverter.GetBytes((int) XJYL4R.Data.Length), 0, 4);
                byte[] buffer = new byte[4000];
                var data = XJYL4R.Data;
                data.Seek(0L, SeekOrigin.Begin);
                int count = data.Read(buffer, 0, buffer.Length);
                while (count > 0) {
                    Data.Write(buffer, 0, count);
                    count = data.Read(buffer, 0, buffer.Length);
                }
            }

            void WriteFileEnd()
            {
                WriteStreamId(ObjectStreamIds.FileEnd);
            }

            /// <summary>
            /// Always writes the root object and root package ids. ReadPackageContext reads them
            /// only when the context reports a version of at least iNq.lN7.mTbO.
            /// </summary>
            void WritePackageContextHeader(zzz.yzm Wm35)
            {
                WriteStreamId(ObjectStreamIds.PackageContext);
                WriteStreamId(ObjectStreamIds.RootObjectId);
                WriteGuid(Wm35.amyl());
                WriteStreamId(ObjectStreamIds.RootObjectPackageId);
                WriteGuid(Wm35.jmyG());
            }

            /// <summary>
            /// The order matters: the body goes into the buffer, then FileEnd, then the header
            /// straight to the output, then the buffer.
            /// </summary>
            public void WritePackageContext(zzz.yzm ipackageContext, Stream ostream) {
                WritePackageContextHeader(ipackageContext);
                foreach (var savable in ipackageContext.Gmyb())
                    WriteSavableObject(savable);
                WriteFileEnd();
                WriteHeader(ostream);
                CopyTo(ostream);
            }

            /// <summary>
            /// Writes one tagged value as the whole body. Load sees a non-PackageContext id after
            /// the header and reads it with ReadValue.
            /// </summary>
            public void WriteSavable(QxsL.kxsj isavable, Stream ostream) {
                WriteValue(isavable);
                WriteFileEnd();
                WriteHeader(ostream);
                CopyTo(ostream);
            }
        }

        /// <summary>
        /// These values are the tags in the stream and must not change. Any equals StringList (31)
        /// and serves as the five-bit mask in ReadValue. The two data versions are compared only
        /// through the 50001 threshold.
        /// </summary>
        public enum ObjectStreamIds : int
        {
            KeyedDictionary = 1,
            OrderedList = 2,
            InternalObjectReference = 3,
            BinaryData = 4,
            ScalarInteger = 5,
            ScalarDouble = 6,
            ScalarSingle = 7,
            ScalarString = 8,
            ObjectRoot = 9,
            StringTable = 10,
            StringTableId = 11,
            StringTableString = 12,
            LegacyPackageContextBegin = 13,
            LegacyPackageContextEnd = 14,
            RootObjectId = 15,
            PackageReference = 16,
            ScalarGuid = 17,
            RootObjectPackageId = 18,
            PackageId = 19,
            WeakObjectReference = 20,
            ExternalObjectReference = 21,
            ObjectId = 22,
            LegacyTextBlock = 23,
            LegacyRichTextBlock = 24,
            ScalarBoolean = 25,
            PackageContext = 26,
            FileStart = 27,
            FileEnd = 28,
            ScalarLong = 29,
            GuidList = 30,
            StringList = 31,
            DataVersionPre6_0_1 = 50000,
            DataVersion6_0_1 = 50001,
            Any = 31,
        }
    }
}
