/*
 * Reads and writes a tagged binary object format in which every element starts with a 4-byte
 * ObjectStreamIds token. The data is either a whole package of object stores or a single
 * persistent value. ObjectPersistenceContext wraps the input in a BinaryReader, checks the header
 * and loads the string and GUID tables into its own fields. It then recursively decodes values
 * whose strings and GUIDs are stored as indexes into those tables, or, in older data, as inline
 * GUIDs and an id-keyed string table. ObjectWriteContext writes the body into its Data stream
 * first, handing out table ids as strings and GUIDs are met, and only then emits the header, the
 * finished tables and a copy of the body, because the reader needs the tables before the body.
 */
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Quaratia
{
    public abstract partial class ObjectPersistence
    {
        /// <summary>
        /// Token values written as 4-byte integers ahead of each element; the reader casts any
        /// integer it reads to this type, so values with no named member can appear and are
        /// rejected by the checks that follow.
        /// </summary>
        public enum ObjectStreamIds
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
            /// <summary>
            /// Any equals StringList (31, binary 11111) and is used as a bit mask that keeps the
            /// low five bits of a token, so for example 37 masks down to 5, ScalarInteger.
            /// </summary>
            Any = StringList,
            /// <summary>
            /// Data-version markers are compared by order, so anything below DataVersion6_0_1,
            /// including the default 0, selects the older inline-GUID and id-keyed string table
            /// layout.
            /// </summary>
            DataVersionPre6_0_1 = 50000,
            DataVersion6_0_1 = 50001,
        }

        /// <summary>
        /// Copies up to size bytes in 4096-byte chunks; for size 10000 the reads ask for 4096, 4096
        /// and 1808 bytes, and a read that returns 0 ends the loop early, so a truncated source
        /// yields fewer bytes instead of looping forever.
        /// </summary>
        private static void ObjectReadStreamToWriteStream(Stream source, Stream destination, int size)
        {
            byte[] buffer = new byte[4096];
            int remaining = size;

            while (remaining > 0)
            {
                int count = source.Read(buffer, 0, Math.Min(buffer.Length, remaining));
                destination.Write(buffer, 0, count);
                remaining -= count;
                // Checked after the write and subtraction, so a zero-length read adds nothing and
                // just stops the copy.
                if (count == 0)
                    break;
            }
        }

        /// <summary>
        /// Loads either a package or a single value from a stream passed as object; a non-Stream
        /// argument fails the cast with InvalidCastException.
        /// </summary>
        static public object Load(object data, double legacyDpi = 96, bool lazy = false)
        {
            try
            {
                // The reader expects to start at the first token, so a seekable stream left at
                // another position is rewound before parsing.
                if (((Stream)data).Position != 0 && ((Stream)data).CanSeek)
                    ((Stream)data).Seek(0, SeekOrigin.Begin);
                ObjectPersistenceContext Ocntext = new ObjectPersistenceContext((Stream)data);
                Ocntext.LegacyDpi = legacyDpi;
                Ocntext.LoadLazyDocuments = lazy;
                return Ocntext.Load();
            }
            catch (GZipException gzipException)
            {
                // A GZipException thrown anywhere during the load is reported as a package version
                // mismatch, with the original kept as the inner exception.
                throw new PackageVersionMismatchException(LocalizedStrings.Resources.UnknownPackageVersion, gzipException);
            }
        }

        /// <summary>
        /// Saves a whole package using the version stored in the package itself, so the header
        /// written carries that version.
        /// </summary>
        static public void Save(object packageContext, object data)
        {
            ObjectWriteContext Ocntext = new ObjectWriteContext(((PackageContext)packageContext).Version);
            Ocntext.Save((PackageContext)packageContext, (Stream)data);
        }

        /// <summary>
        /// Saves one value with a caller-chosen version; the value is written as the body, so Load
        /// on the result returns it through LoadObject rather than as a PackageContext.
        /// </summary>
        static public void Save(object saveable, object data, object version)
        {
            ObjectWriteContext Ocntext = new ObjectWriteContext((PackageVersion)version);
            Ocntext.SaveObject((PersistentValue)saveable, (Stream)data);
        }

        public partial class ObjectPersistenceContext
        {
            /// <summary>
            /// In packages older than RootObjectIdVersion there is no root GUID, so the root store
            /// is the one whose storage path equals this constant.
            /// </summary>
            private const string LegacyRootStoragePath = "<root storage path>";

            private readonly BinaryReader ObjectReader;

            public PackageVersion ObjectPersistenceVersion { get; private set; }

            /// <summary>
            /// Stays at its default of 0 on the legacy path because only Load sets it, which makes
            /// LoadGuid and LoadStringReference use the older layout there.
            /// </summary>
            private ObjectStreamIds DataVersion { get; set; }

            /// <summary>
            /// Filled only for pre-6.0.1 data and keyed by the ids stored in the file, which need
            /// not be contiguous.
            /// </summary>
            private Dictionary<int, string> StringTable { get; set; }

            /// <summary>
            /// Filled for 6.0.1 data; slot 0 holds null, so file index n maps to the nth string
            /// read, and an index of 0 reads back as null.
            /// </summary>
            private List<string> StringList { get; set; }

            /// <summary>
            /// Slot 0 holds Guid.Empty, so GUID indexes in 6.0.1 data count from 1.
            /// </summary>
            private List<Guid> GuidTable { get; set; }

            public double LegacyDpi { get; set; }

            public bool LoadLazyDocuments { get; set; }

            /// <summary>
            /// When set, object stores whose storage path the filter rejects are skipped and never
            /// added to the package.
            /// </summary>
            public Filter<string> ObjectStoreFilter { get; set; }

            /// <summary>
            /// Defaults set here are overwritten by the static Load, which assigns LegacyDpi and
            /// LoadLazyDocuments before calling Load.
            /// </summary>
            public ObjectPersistenceContext(Stream data)
            {
                LoadLazyDocuments = false;
                ObjectReader = new BinaryReader(data);
                LegacyDpi = 96;
            }

            /// <summary>
            /// Parses the header and the tables, then returns a PackageContext when the next token
            /// is PackageContext, or the single decoded value otherwise; the string and GUID tables
            /// must be loaded first because every later string and GUID read indexes into them.
            /// </summary>
            public object Load()
            {
                ObjectStreamIds Ositr = (ObjectStreamIds)ObjectReader.ReadInt32();

                // Legacy packages start with their own marker and a different header, so they
                // leave the main path here.
                if (Ositr == ObjectStreamIds.LegacyPackageContextBegin)
                    return LoadLegacyPackage();

                if (Ositr != ObjectStreamIds.FileStart)
                    ThrowInvalidOperation();

                // The version is read before the data version because LoadDataVersion infers the
                // data version from it when none is written.
                ObjectPersistenceVersion = LoadPackageVersion();

                ObjectStreamIds Osritr = (ObjectStreamIds)ObjectReader.ReadInt32();
                // LoadDataVersion may read one more token, so Osritr is passed by ref and comes
                // back as the token that should name the table.
                DataVersion = LoadDataVersion(ref Osritr);

                // Newer data carries a string list and then a GUID list, in that order; older data
                // carries only an id-keyed string table.
                if (DataVersion >= ObjectStreamIds.DataVersion6_0_1)
                {
                    if (Osritr != ObjectStreamIds.StringList)
                        ThrowInvalidOperation();

                    LoadStringList();

                    Osritr = (ObjectStreamIds)ObjectReader.ReadInt32();
                    if (Osritr != ObjectStreamIds.GuidList)
                        ThrowInvalidOperation();

                    LoadGuidList();
                }
                else
                {
                    if (Osritr != ObjectStreamIds.StringTable)
                        ThrowInvalidOperation();

                    LoadStringTable();
                }

                // After the tables come either the package marker or the first token of a
                // standalone value.
                Osritr = (ObjectStreamIds)ObjectReader.ReadInt32();

                if (Osritr == ObjectStreamIds.PackageContext)
                    return LoadPackageContext();

                // The token already read is handed over so the value's tag is not read twice.
                return LoadObject(Osritr);
            }

            /// <summary>
            /// Builds the package, reading the root object id and the root's package id only for
            /// versions at or above RootObjectIdVersion, then adds the stores found in the object
            /// stream.
            /// </summary>
            private PackageContext LoadPackageContext()
            {
                PackageContext Pkgcontext = new PackageContext(null, ObjectPersistenceVersion);
                Guid Rootid = Guid.Empty;

                // Older packages store no root id, so Rootid stays Guid.Empty and the root store
                // is later found by LegacyRootStoragePath.
                if (Pkgcontext.Version >= PackageVersions.RootObjectIdVersion)
                {
                    if (ObjectReader.ReadInt32() != (int)ObjectStreamIds.RootObjectId)
                        ThrowInvalidOperation();

                    Rootid = LoadGuid();
                    Pkgcontext.RootObjectId = Rootid;

                    if (ObjectReader.ReadInt32() != (int)ObjectStreamIds.RootObjectPackageId)
                        ThrowInvalidOperation();

                    Pkgcontext.RootObjectPackageId = LoadGuid();
                }

                // LoadObjectStream is an iterator, so no stores are read until AppendObjectPackage
                // enumerates it, and all reading happens inside that call.
                IEnumerable<ObjectStore> objectStream = LoadObjectStream(Pkgcontext, Rootid);
                Pkgcontext.AppendObjectPackage(objectStream, LoadLazyDocuments);

                return Pkgcontext;
            }

            /// <summary>
            /// Yields each object store as the stream is read, stopping at LegacyPackageContextEnd
            /// or FileEnd; because it reads from the shared reader, walking it a second time would
            /// carry on from wherever the reader stands.
            /// </summary>
            private IEnumerable<ObjectStore> LoadObjectStream(PackageContext packageContext, Guid rootObjectId)
            {
                ObjectStreamIds osIds = (ObjectStreamIds)ObjectReader.ReadInt32();

                // The token first read here, and each later one, stands for the ObjectRoot that
                // LoadObjectStreamObject expects to have just been consumed.
                while (osIds != ObjectStreamIds.LegacyPackageContextEnd && osIds != ObjectStreamIds.FileEnd)
                {
                    // osIds comes back holding the token that ended a skipped store, so the loop
                    // can go on without reading another token.
                    ObjectStore store = LoadObjectStreamObject(packageContext, rootObjectId, out osIds);
                    if (store != null)
                    {
                        yield return store;
                        // Reading resumes only when the consumer asks for the next store, after
                        // PopulateDictionary has consumed the yielded store's dictionary.
                        osIds = (ObjectStreamIds)ObjectReader.ReadInt32();
                    }

                    // Between stores only ObjectRoot or one of the two end markers is allowed;
                    // anything else means the previous store's data did not end where expected.
                    if (osIds != ObjectStreamIds.LegacyPackageContextEnd
                        && osIds != ObjectStreamIds.ObjectRoot
                        && osIds != ObjectStreamIds.FileEnd)
                        ThrowInvalidOperation();
                }
            }

            /// <summary>
            /// Reads one store's GUID and path, then either skips it when the filter rejects the
            /// path (returning null) or registers it with the package and fills it from the
            /// following KeyedDictionary body.
            /// </summary>
            private ObjectStore LoadObjectStreamObject(PackageContext packageContext, Guid rootObjectId, out ObjectStreamIds osIds)
            {
                Guid storageId = LoadGuid();
                string storagePath = LoadStringReference();

                // The filter sees the path before the store's body is read, so a rejected store
                // never reaches the package.
                if (ObjectStoreFilter != null && !ObjectStoreFilter.Invoke(storagePath))
                {
                    // A skipped store is passed over by reading 4-byte words until one equals
                    // ObjectRoot, LegacyPackageContextEnd or FileEnd, and that word is handed back
                    // through osIds.
                    osIds = (ObjectStreamIds)ObjectReader.ReadInt32();
                    while (osIds != ObjectStreamIds.LegacyPackageContextEnd
                        && osIds != ObjectStreamIds.ObjectRoot
                        && osIds != ObjectStreamIds.FileEnd)
                    {
                        osIds = (ObjectStreamIds)ObjectReader.ReadInt32();
                    }

                    return null;
                }

                osIds = (ObjectStreamIds)ObjectReader.ReadInt32();
                if (osIds != ObjectStreamIds.KeyedDictionary)
                    ThrowInvalidOperation();

                // With root ids present the root is matched by GUID; older packages match by the
                // fixed legacy path instead.
                bool isRoot = ObjectPersistenceVersion >= PackageVersions.RootObjectIdVersion
                    ? storageId == rootObjectId
                    : storagePath.Equals(LegacyRootStoragePath);

                // The store is registered before it is populated, so it is already in the package
                // when PopulateDictionary reads its contents.
                ObjectStore store = packageContext.AddObjectStore(storageId, storagePath, isRoot);
                PopulateDictionary(store);
                return store;
            }

            /// <summary>
            /// Legacy layout: the version follows the begin marker directly and only an id-keyed
            /// string table comes before the package data; DataVersion stays 0 here, so GUIDs are
            /// read inline.
            /// </summary>
            private PackageContext LoadLegacyPackage()
            {
                ObjectPersistenceVersion = LoadPackageVersion();

                if (ObjectReader.ReadInt32() != (int)ObjectStreamIds.StringTable)
                    ThrowInvalidOperation();

                LoadStringTable();

                return LoadPackageContext();
            }

            /// <summary>
            /// Reads a version in one of two encodings: four separate 4-byte ints, or four
            /// components packed one per byte into a single int.
            /// </summary>
            private PackageVersion LoadPackageVersion()
            {
                byte[] bytes = ObjectReader.ReadBytes(4);
                int major = BitConverter.ToInt32(bytes, 0);
                int minor;
                int build;
                int revision;

                // A first int outside -100..100 is taken as the packed form; on a little-endian
                // machine the bytes 06 00 01 00 give 65542, so major 6, minor 0, build 1, revision
                // 0, while 06 00 00 00 gives 6 and three more ints are read.
                if (major < -100 || major > 100)
                {
                    major = bytes[0];
                    minor = bytes[1];
                    build = bytes[2];
                    revision = bytes[3];
                }
                else
                {
                    minor = ObjectReader.ReadInt32();
                    build = ObjectReader.ReadInt32();
                    revision = ObjectReader.ReadInt32();
                }

                return new PackageVersion(major, minor, build, revision);
            }

            /// <summary>
            /// Reads the data version, which newer files write as its own token and older ones
            /// leave out.
            /// </summary>
            private ObjectStreamIds LoadDataVersion(ref ObjectStreamIds nextId)
            {
                // If the next token already names a table, no data version was written, so it is
                // inferred from the package version compared with Version6_0_1 and nextId is left
                // untouched.
                if (nextId == ObjectStreamIds.StringTable || nextId == ObjectStreamIds.StringList)
                {
                    return ObjectPersistenceVersion < PackageVersions.Version6_0_1
                        ? ObjectStreamIds.DataVersionPre6_0_1
                        : ObjectStreamIds.DataVersion6_0_1;
                }

                // Otherwise the token just read is the data version itself, and the following
                // token is read so nextId again names the table.
                ObjectStreamIds dataVersion = nextId;
                nextId = (ObjectStreamIds)ObjectReader.ReadInt32();
                return dataVersion;
            }

            /// <summary>
            /// Reads a count and then that many id-keyed entries; an entry whose id repeats
            /// replaces the earlier string.
            /// </summary>
            private void LoadStringTable() // don't call publicly, must be called from inside a load somewhere
            {
                int count = ReadCount();
                StringTable = new Dictionary<int, string>();

                for (int i = 0; i < count; ++i)
                {
                    LoadStringTableId();
                }
            }

            /// <summary>
            /// Strings are UTF-8 with a 4-byte length prefix, and each length is bounds-checked by
            /// ReadCount.
            /// </summary>
            private void LoadStringList() // don't call publicly, must be called from inside a load somewhere
            {
                int count = ReadCount();
                StringList = new List<string>();
                // Reserving slot 0 for null makes the first string index 1 and lets index 0 stand
                // for no string.
                StringList.Add(null);

                for (int i = 0; i < count; ++i)
                {
                    // The length is checked against the bytes left, so a corrupt length fails here
                    // rather than leaving ReadBytes short.
                    int stringLength = ReadCount();
                    StringList.Add(Encoding.UTF8.GetString(ObjectReader.ReadBytes(stringLength), 0, stringLength));
                }
            }

            /// <summary>
            /// GUIDs are stored as 16 raw bytes each, in the order their indexes refer to.
            /// </summary>
            private void LoadGuidList() // don't call publicly, must be called from inside a load somewhere
            {
                int count = ReadCount();
                GuidTable = new List<Guid>();
                // Reserving slot 0 for Guid.Empty makes the first stored GUID index 1.
                GuidTable.Add(Guid.Empty);

                for (int i = 0; i < count; ++i)
                {
                    // If the stream ends early, ReadBytes returns fewer than 16 bytes and the Guid
                    // constructor throws ArgumentException.
                    GuidTable.Add(new Guid(ObjectReader.ReadBytes(16)));
                }
            }

            /// <summary>
            /// Reads one entry laid out as size, id, type and length followed by the UTF-8 bytes;
            /// all four header fields are read before any of them is checked.
            /// </summary>
            private void LoadStringTableId()// don't call publicly, must be called from inside a load somewhere
            {
                int size;
                int id;
                ObjectStreamIds osids;
                int stringLength;

                // format: size id type length string

                size = ObjectReader.ReadInt32();
                id = ObjectReader.ReadInt32();
                osids = (ObjectStreamIds)ObjectReader.ReadInt32();
                stringLength = ReadCount();

                // The size field must be exactly 11, otherwise the entry is rejected.
                if (size != 11)
                    throw new Exception(LocalizedStrings.Resources.InvalidOperationMessage);

                if (osids != ObjectStreamIds.StringTableString)
                    throw new Exception(LocalizedStrings.Resources.InvalidOperationMessage);

                // The string bytes are read only once the size and type have passed their checks.
                StringTable[id] = Encoding.UTF8.GetString(ObjectReader.ReadBytes(stringLength), 0, stringLength);
            }

            private static void ThrowInvalidOperation()
            {
                throw new Exception(LocalizedStrings.Resources.InvalidOperationMessage);
            }

            /// <summary>
            /// Reads a 4-byte count and rejects a negative one, or, on seekable streams, one larger
            /// than the bytes left; on non-seekable streams only negative counts are caught.
            /// </summary>
            private int ReadCount()
            {
                int count = ObjectReader.ReadInt32();
                Stream stream = ObjectReader.BaseStream;

                // For example, with 20 bytes left a count of 50 fails here instead of leading to a
                // short read or a large allocation later.
                if (count < 0 || (stream.CanSeek && count > stream.Length - stream.Position))
                    ThrowInvalidOperation();

                return count;
            }

            /// <summary>
            /// Older data stores GUIDs inline as 16 bytes; newer data stores a 4-byte index into
            /// GuidTable, where 0 gives Guid.Empty and an out-of-range index throws.
            /// </summary>
            private Guid LoadGuid()
            {
                if (DataVersion < ObjectStreamIds.DataVersion6_0_1)
                    return new Guid(ObjectReader.ReadBytes(16));

                // A negative or too large index makes the List indexer throw
                // ArgumentOutOfRangeException.
                return GuidTable[ObjectReader.ReadInt32()];
            }

            /// <summary>
            /// Resolves a 4-byte string reference; any lookup failure is rethrown with the id and
            /// the data version in the message so corrupt references can be located.
            /// </summary>
            private string LoadStringReference()
            {
                int id = ObjectReader.ReadInt32();

                try
                {
                    // In newer data index 0 gives null; in older data a negative id gives null and
                    // an id missing from StringTable throws KeyNotFoundException, which the catch
                    // wraps.
                    if (DataVersion >= ObjectStreamIds.DataVersion6_0_1)
                    {
                        string s = StringList[id];
                        return s;
                    }
                    else
                        return id >= 0 ? StringTable[id] : null;
                }
                catch (Exception ex)
                {
                    throw new Exception($"{LocalizedStrings.Resources.InvalidOperationMessage} stringId = {id}, desiredPackageVersion: {DataVersion}", ex);
                }
            }

            /// <summary>
            /// Reads the next tag and decodes the value it introduces.
            /// </summary>
            private PersistentValue LoadObject()
            {
                return LoadObject((ObjectStreamIds)ObjectReader.ReadInt32());
            }

            /// <summary>
            /// Decodes a value for a given tag; tags not handled in the switch are masked to their
            /// low five bits and tried again.
            /// </summary>
            private PersistentValue LoadObject(ObjectStreamIds osids)
            {
                switch (osids)
                {
                    case ObjectStreamIds.KeyedDictionary:
                        return LoadKeyedDictionary();

                    case ObjectStreamIds.OrderedList:
                        return LoadOrderedList();

                    case ObjectStreamIds.InternalObjectReference:
                        return LoadInternalObjectReference();

                    case ObjectStreamIds.BinaryData:
                        return LoadBinaryData();

                    case ObjectStreamIds.ScalarInteger:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer);

                    case ObjectStreamIds.ScalarDouble:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double);

                    case ObjectStreamIds.ScalarSingle:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single);

                    case ObjectStreamIds.ScalarString:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.String);

                    case ObjectStreamIds.PackageReference:
                        return LoadPackageReference();

                    case ObjectStreamIds.ScalarGuid:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid);

                    case ObjectStreamIds.PackageId:
                        return LoadPackageId();

                    case ObjectStreamIds.WeakObjectReference:
                        return LoadWeakObjectReference();

                    case ObjectStreamIds.ExternalObjectReference:
                        return LoadExternalObjectReference();

                    case ObjectStreamIds.ObjectId:
                        return LoadObjectId();

                    case ObjectStreamIds.LegacyTextBlock:
                        return LoadLegacyTextBlock();

                    case ObjectStreamIds.LegacyRichTextBlock:
                        return LoadLegacyRichTextBlock();

                    case ObjectStreamIds.ScalarBoolean:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean);

                    case ObjectStreamIds.ScalarLong:
                        return LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long);
                }

                // Masking drops any bits above the low five, so 37 becomes 5 and is decoded as
                // ScalarInteger on the next call.
                ObjectStreamIds masked = osids & ObjectStreamIds.Any;
                // If masking changes nothing, the tag is already in 0..31 and unhandled (for
                // example 9, ObjectRoot), so the data is rejected; this also bounds the recursion
                // to one extra call.
                if (masked == osids)
                {
                    ThrowInvalidOperation();
                    return null;
                }

                // The masked tag is always in 0..31, so this call either decodes it or throws.
                return LoadObject(masked);
            }

            /// <summary>
            /// Like LoadObject, but a string scalar comes back as a plain string with valueAsString
            /// set to it, while every other value comes back as its PersistentValue with
            /// valueAsString null.
            /// </summary>
            object LoadObject(out string valueAsString)
            {
                // The tag is masked up front, so a string tag with high bits set is still caught
                // by the ScalarString case.
                ObjectStreamIds osids = (ObjectStreamIds)ObjectReader.ReadInt32() & ObjectStreamIds.Any;

                switch (osids)
                {
                    // The string is returned without wrapping it in a ScalarValue.
                    case ObjectStreamIds.ScalarString:
                        {
                            string stringValue = LoadStringReference();
                            valueAsString = stringValue;
                            return stringValue;
                        }
                    default:
                        {
                            valueAsString = null;
                            return LoadObject(osids);
                        }
                }
            }

            /// <summary>
            /// A legacy text block is a string reference followed by a property dictionary,
            /// converted into a KeyValueCollection.
            /// </summary>
            KeyValueCollection LoadLegacyTextBlock()
            {
                LegacyTextStore textStore = new LegacyTextStore(LoadStringReference());
                // The value read next must be a KeyValueCollection; any other value makes the cast
                // throw InvalidCastException.
                textStore.Properties = (KeyValueCollection)LoadObject();
                return textStore.ToKeyValueCollection();
            }

            ObjectId LoadObjectId()
            {
                return new ObjectId(LoadGuid());
            }

            ExternalObjectReference LoadExternalObjectReference()
            {
                return new ExternalObjectReference(LoadGuid());
            }

            ObjectReference LoadInternalObjectReference()
            {
                return new InternalObjectReference(LoadGuid());
            }

            ObjectReference LoadWeakObjectReference()
            {
                return new WeakObjectReference(LoadGuid());
            }

            /// <summary>
            /// Reads the local id string first and the GUID second, the same order
            /// WritePackageReference writes them.
            /// </summary>
            PackageReference LoadPackageReference()
            {
                // A local id written as 0 in newer data reads back as null from StringList slot 0.
                string id = LoadStringReference();

                return new PackageReference(LoadGuid(), id);
            }

            PackageId LoadPackageId()
            {
                string itemId = LoadStringReference();

                return new PackageId(LoadGuid(), itemId);
            }

            /// <summary>
            /// Reads a scalar in the fixed width of its type: 4 bytes for int and float, 8 for long
            /// and double, 1 for bool, and a table reference for strings and GUIDs.
            /// </summary>
            ScalarValue LoadScalarValue(Quaratia.Platform.ObjectPersistanceContext.ScalarType Traeget)
            {
                switch (Traeget)
                {
                    default:
                        throw new Exception(LocalizedStrings.Resources.InvalidOperationMessage);

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.String:
                        return (ScalarValue)LoadStringReference();

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer:
                        return (ScalarValue)ObjectReader.ReadInt32();

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long:
                        return (ScalarValue)ObjectReader.ReadInt64();

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single:
                        return (ScalarValue)ObjectReader.ReadSingle();

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double:
                        return (ScalarValue)ObjectReader.ReadDouble();

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid:
                        return (ScalarValue)LoadGuid();

                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean:
                        // BinaryReader.ReadBoolean takes one byte, which matches the single byte
                        // BitConverter writes for a bool in WriteScalar.
                        return (ScalarValue)ObjectReader.ReadBoolean();
                }
            }

            // load routines
            BinaryData LoadBinaryData()
            {
                Stream s;
                // The size is a 4-byte length followed directly by that many raw bytes.
                int size = ObjectReader.ReadInt32();

                // Blocks up to 16000 bytes are read in one call into memory; larger ones go
                // through a chunked copy.
                if (size <= 16000)
                {
                    s = new MemoryStream(ObjectReader.ReadBytes(size));
                }
                else
                {
                    // RuntimeSettings decides whether large blocks stay in memory or go to a
                    // temporary file from the IO manager.
                    if (RuntimeSettings.KeepHugeDataInMemory)
                        s = new MemoryStream();
                    else
                        s = IO.IOManager.GetIO().GetHugeDataTempFileStream();

                    // The copy reads from the underlying stream and stops early if it runs out,
                    // leaving the destination with fewer bytes than size.
                    ObjectReadStreamToWriteStream(ObjectReader.BaseStream, s, size);
                }

                return new BinaryData(s);
            }

            /// <summary>
            /// Creates an empty collection and fills it from the stream with the same routine that
            /// fills object stores.
            /// </summary>
            KeyValueCollection LoadKeyedDictionary()
            {
                KeyValueCollection dictionary = new KeyValueCollection();
                PopulateDictionary(dictionary);
                return dictionary;
            }

            OrderedList LoadOrderedList()
            {
                OrderedList list = new OrderedList();
                PopulateList(list);
                return list;
            }

            /// <summary>
            /// Reads a 4-byte element count and then that many tagged values; a negative count
            /// leaves the list empty.
            /// </summary>
            void PopulateList(OrderedList list)
            {
                int length = ObjectReader.ReadInt32();

                for (int i = 0; i < length; ++i)
                    list.Add(LoadObject());
            }
        }

        partial class ObjectWriteContext
        {
            /// <summary>
            /// Holds the body while it is written, because the tables it builds must be written
            /// before it.
            /// </summary>
            private readonly Stream Data;
            private readonly PackageVersion PackageVersion;
            /// <summary>
            /// Maps each string to the id it was given; the reader numbers strings by their
            /// position in the written list, with slot 0 reserved, so the Keys order must match the
            /// assigned ids and the first key must have id 1.
            /// </summary>
            private readonly Dictionary<string, int> StringTable;
            private readonly Dictionary<Guid, int> GuidTable;
            /// <summary>
            /// The next id to hand out; incremented each time a new string or GUID is first met.
            /// </summary>
            private int StringIdLocation;
            private int GuidIdLocation;

            /// <summary>
            /// Writes FileStart, the version as four ints, an explicit DataVersion6_0_1 token and
            /// then both tables; the reader parses the four-int form only while Major is within
            /// -100..100.
            /// </summary>
            private void HeaderForceWrite(Stream destinationStream)
            {
                destinationStream.Write(BitConverter.GetBytes((int)ObjectStreamIds.FileStart), 0, 4);
                destinationStream.Write(BitConverter.GetBytes(PackageVersion.Major), 0, 4);
                destinationStream.Write(BitConverter.GetBytes(PackageVersion.Minor), 0, 4);
                destinationStream.Write(BitConverter.GetBytes(PackageVersion.Build), 0, 4);
                destinationStream.Write(BitConverter.GetBytes(PackageVersion.Revision), 0, 4);
                // Writing the data version explicitly makes the reader's LoadDataVersion take the
                // branch that reads it as a token.
                destinationStream.Write(BitConverter.GetBytes((int)ObjectStreamIds.DataVersion6_0_1), 0, 4);

                // The string list must come before the GUID list because the reader requires that
                // order for 6.0.1 data.
                WriteStringTable(destinationStream);
                WriteGuidTable(destinationStream);
            }

            /// <summary>
            /// Appends the buffered body after the header and tables already written to the
            /// destination.
            /// </summary>
            private void StreamForceWrite(Stream destinationStream)
            {
                StreamUtils.CopyStream(Data, destinationStream);
            }

            private PackageVersion Version => PackageVersion;
            private Dictionary<string, int> StringLocation => StringTable;
            private Dictionary<Guid, int> GuidLocation => GuidTable;

            void WriteObjectStreamId(ObjectStreamIds ids)
            {
                Data.Write(BitConverter.GetBytes((int)ids), 0, 4);
            }

            /// <summary>
            /// Writes a string as its table id, adding the string the first time it is seen so
            /// repeated strings share one entry.
            /// </summary>
            void WriteStringTableId(string s)
            {
                if (!StringTable.ContainsKey(s))
                {
                    StringTable[s] = StringIdLocation++;
                }

                Data.Write(BitConverter.GetBytes(StringTable[s]), 0, 4);
            }

            void WriteGuidTableId(Guid guid)
            {
                if (!GuidTable.ContainsKey(guid))
                {
                    GuidTable[guid] = GuidIdLocation++;
                }

                Data.Write(BitConverter.GetBytes(GuidTable[guid]), 0, 4);
            }

            /// <summary>
            /// Writes the StringList token, the count and each string as a UTF-8 length prefix and
            /// bytes, matching LoadStringList.
            /// </summary>
            void WriteStringTable(Stream s)
            {
                s.Write(BitConverter.GetBytes((int)ObjectStreamIds.StringList), 0, 4);
                s.Write(BitConverter.GetBytes(StringTable.Count), 0, 4);

                // Each string's position in this loop becomes its index on reading, so enumeration
                // order has to follow the ids handed out.
                foreach (string str in StringTable.Keys)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(str);
                    s.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
                    s.Write(bytes, 0, bytes.Length);
                }
            }

            void WriteGuidTable(Stream s)
            {
                s.Write(BitConverter.GetBytes((int)ObjectStreamIds.GuidList), 0, 4);
                s.Write(BitConverter.GetBytes(GuidTable.Count), 0, 4);

                // Each GUID is written as 16 raw bytes; its position in this loop becomes its
                // index on reading, as with strings.
                foreach (Guid guid in GuidTable.Keys)
                {
                    s.Write(guid.ToByteArray(), 0, 16);
                }
            }

            /// <summary>
            /// Writes one store as ObjectRoot, its GUID index, its path index and its contents as a
            /// dictionary, the order LoadObjectStreamObject expects.
            /// </summary>
            void WriteObjectStreamObject(ObjectStore ose)
            {
                WriteObjectStreamId(ObjectStreamIds.ObjectRoot);

                WriteGuidTableId(ose.StorageId);
                WriteStringTableId(ose.StoragePath);
                WriteDirectory(ose);
            }

            /// <summary>
            /// Dispatches on the runtime type and writes the matching tagged form; a value of any
            /// other type, or null, throws InvalidOperationException.
            /// </summary>
            void WriteObject(object o)
            {
                KeyValueCollection kvc = null;
                OrderedList ol = null;
                ScalarValue scalar = null;
                InternalObjectReference ir = null;
                WeakObjectReference wr = null;
                PackageReference pr = null;
                ExternalObjectReference er = null;
                PackageId pid = null;
                BinaryData bd = null;
                ObjectId oid = null;

                // The type checks run in this order, so an object matching more than one type is
                // written as the first one it matches.
                if ((kvc = o as KeyValueCollection) != null)
                {
                    WriteDirectory(kvc);
                }
                else if((ol = o as OrderedList) != null)
                {
                    WriteList(ol);
                }
                else if((scalar = o as ScalarValue) != null)
                {
                    WriteScalar(scalar);
                }
                else if ((ir = o as InternalObjectReference) != null)
                {
                    WriteReference(ir);
                }
                else if ((wr = o as WeakObjectReference) != null)
                {
                    WriteReference(wr);
                }
                else if ((pr = o as PackageReference) != null)
                {
                    WritePackageReference(pr);
                }
                else if ((er = o as ExternalObjectReference) != null)
                {
                    WriteExternalReference(er);
                }
                else if ((pid = o as PackageId) != null)
                {
                    WritePackageId(pid);
                }
                else if ((bd = o as BinaryData) != null)
                {
                    WriteBinaryData(bd);
                }
                else if ((oid = o as ObjectId) != null)
                {
                    WriteArray(oid);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            /// <summary>
            /// Writes the scalar's tag followed by its value; strings and GUIDs go through the
            /// tables, numbers and booleans are written inline at their natural width.
            /// </summary>
            private void WriteScalar(ScalarValue scalar)
            {
                var s = scalar.Type;

                switch (s)
                {
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.String:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarString);
                            WriteStringTableId((string)scalar);
                            break;
                        }
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarInteger);
                            var array = BitConverter.GetBytes((int)scalar);
                            Data.Write(array, 0, array.Length);
                            break;
                        }
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarSingle);
                            var array = BitConverter.GetBytes((float)scalar);
                            Data.Write(array, 0, array.Length);
                            break;
                        }
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarDouble);
                            var array = BitConverter.GetBytes((double)scalar);
                            Data.Write(array, 0, array.Length);
                            break;
                        }
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarGuid);
                            WriteGuidTableId((Guid)scalar);
                            break;
                        }
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarBoolean);
                            // BitConverter.GetBytes on a bool yields one byte, which is what
                            // ReadBoolean expects.
                            var array = BitConverter.GetBytes((bool)scalar);
                            Data.Write(array, 0, array.Length);
                            break;
                        }
                    case Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long:
                        {
                            WriteObjectStreamId(ObjectStreamIds.ScalarLong);
                            var array = BitConverter.GetBytes((long)scalar);
                            Data.Write(array, 0, array.Length);
                            break;
                        }
                    default:
                        {
                            throw new Exception(LocalizedStrings.Resources.InvalidOperationMessage);
                        }
                }
            }

            /// <summary>
            /// Writes the OrderedList tag, the element count and each element in turn, the layout
            /// PopulateList reads back.
            /// </summary>
            void WriteList(OrderedList list)
            {
                WriteObjectStreamId(ObjectStreamIds.OrderedList);
                Data.Write(BitConverter.GetBytes(list.Count), 0, 4);
                foreach (PersistentValue t2 in list)
                {
                    WriteObject(t2);
                }
            }

            /// <summary>
            /// Writes the KeyedDictionary tag and count, then alternates key and value; each key
            /// goes through WriteObject, so key types must be among those it handles.
            /// </summary>
            void WriteDirectory(KeyValueCollection dictionary)
            {
                WriteObjectStreamId(ObjectStreamIds.KeyedDictionary);
                Data.Write(BitConverter.GetBytes(dictionary.Count), 0, 4);

                foreach (KeyValuePair<PropertyKey, PersistentValue> pair in dictionary)
                {
                    WriteObject(pair.Key);
                    WriteObject(pair.Value);
                }
            }

            /// <summary>
            /// Chooses the internal or weak tag by runtime type and writes the target GUID index; a
            /// reference of neither type writes nothing.
            /// </summary>
            void WriteReference(ObjectReference r)
            {
                var wr = r as InternalObjectReference;
                var sr = r as WeakObjectReference;

                if (wr != null)
                {
                    WriteObjectStreamId(ObjectStreamIds.InternalObjectReference);
                    WriteGuidTableId(wr.TargetId);
                }
                else if (sr != null)
                {
                    WriteObjectStreamId(ObjectStreamIds.WeakObjectReference);
                    WriteGuidTableId(sr.TargetId);
                }
            }

            void WriteExternalReference(ExternalObjectReference r)
            {
                {
                    WriteObjectStreamId(ObjectStreamIds.ExternalObjectReference);
                    WriteGuidTableId(r.ExternalId);
                }
            }

            /// <summary>
            /// Writes the local id first and the remote GUID second, matching LoadPackageReference.
            /// </summary>
            void WritePackageReference(PackageReference r)
            {
                WriteObjectStreamId(ObjectStreamIds.PackageReference);

                // An empty local id is written as index 0, which the reader resolves to null
                // through StringList slot 0.
                if (r.IsLocalIdEmpty())
                    Data.Write(BitConverter.GetBytes(0), 0, 4);
                else
                    WriteStringTableId(r.LocalId);

                WriteGuidTableId(r.RemoteId);
            }

            /// <summary>
            /// Writes the item id string and then the GUID, the order LoadPackageId reads.
            /// </summary>
            void WritePackageId(PackageId pid)
            {
                {
                    WriteObjectStreamId(ObjectStreamIds.PackageId);
                    WriteStringTableId(pid.ItemId);
                    WriteGuidTableId(pid.Value);
                }
            }

            /// <summary>
            /// Writes an ObjectId as its tag and GUID index.
            /// </summary>
            void WriteArray(ObjectId a)
            {
                WriteObjectStreamId(ObjectStreamIds.ObjectId);
                WriteGuidTableId(a.Value);
            }

            /// <summary>
            /// Writes the tag, the length as a 4-byte int and the stream's bytes in 4000-byte
            /// chunks.
            /// </summary>
            void WriteBinaryData(BinaryData h)
            {
                byte[] buffer = new byte[4000];
                WriteObjectStreamId(ObjectStreamIds.BinaryData);
                // The length is cast to int, so the length prefix only matches the bytes copied
                // for streams shorter than 2 GB.
                Data.Write(BitConverter.GetBytes((int)h.Data.Length), 0, 4);

                int count;
                Stream stream = h.Data;
                // The stream is rewound so all of it is copied even if its position was left
                // elsewhere.
                stream.Seek(0, SeekOrigin.Begin);
                for (count = stream.Read(buffer, 0, buffer.Length); count > 0; count = stream.Read(buffer, 0, buffer.Length))
                    Data.Write(buffer, 0, count);
            }

            void WriteFileEnd() => WriteObjectStreamId(ObjectStreamIds.FileEnd);

            /// <summary>
            /// Writes the package marker and the root object and root package ids, which the reader
            /// expects only for versions at or above RootObjectIdVersion.
            /// </summary>
            void WritePackageFollowup(PackageContext pkgContext)
            {
                WriteObjectStreamId(ObjectStreamIds.PackageContext);
                WriteObjectStreamId(ObjectStreamIds.RootObjectId);
                WriteGuidTableId(pkgContext.RootObjectId);
                WriteObjectStreamId(ObjectStreamIds.RootObjectPackageId);
                WriteGuidTableId(pkgContext.RootObjectPackageId);
            }


            /// <summary>
            /// Writes the package header, every object store and FileEnd into the buffer, then the
            /// file header and tables, then the buffered body.
            /// </summary>
            public void Save(PackageContext pkgContext, Stream destinationStream)
            {
                // The root ids are written before the stores, so their GUIDs take the first table
                // ids.
                WritePackageFollowup(pkgContext);

                foreach (var ose in pkgContext.GetObjectStream())
                {
                    WriteObjectStreamObject(ose);
                }

                // FileEnd marks where LoadObjectStream stops reading stores.
                WriteFileEnd();
                // The header goes out only after the body is complete, because only then do the
                // string and GUID tables hold every entry the body refers to.
                HeaderForceWrite(destinationStream);
                StreamForceWrite(destinationStream);
            }

            /// <summary>
            /// Writes a single value as the body; Load reads it back through LoadObject and does
            /// not read the trailing FileEnd.
            /// </summary>
            public void SaveObject(PersistentValue saveable, Stream destinationStream)
            {
                WriteObject(saveable);
                WriteFileEnd();
                HeaderForceWrite(destinationStream);
                StreamForceWrite(destinationStream);
            }
        }
    }
}
