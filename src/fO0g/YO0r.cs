using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ScalarType = Quaratia.Platform.ObjectPersistanceContext.ScalarType;

namespace fO0g
{
    /// <summary>
    /// Build A's object serializer: writes a package context (every package of it with its stored
    /// values) or a single stored value to a stream in the binary object format, and reads it back.
    /// Build C holds the same class as Quaratia.Platform.ObjectPersistence, the readable sources as
    /// Quaratia.ObjectPersistence; the format is theirs, stream id for stream id.
    /// </summary>
    public abstract class YO0r
    {
        /// <summary>Files from this version on name their root object by id (build C: iNq.lN7.mTbO).</summary>
        private static readonly tV0a.TV0l RootObjectIdVersion = new tV0a.TV0l(3, 2, 0, 0);

        /// <summary>Files from this version on keep string and id lists (build C: iNq.lN7.yTbE).</summary>
        private static readonly tV0a.TV0l Version6_0_1 = new tV0a.TV0l(6, 0, 1, 0);

        /// <summary>
        /// Reads a package context (OOa2.PackageContext) or a single stored value (jO6I.xO6V) from
        /// the start of a seekable stream. With lazy set, the packages are read only when the
        /// context's Packages are walked, so the stream must stay open until then.
        /// </summary>
        public static object Load(object data, double legacyDpi = 96.0, bool lazy = false)
        {
            Stream stream = (Stream)data;
            if (stream.CanSeek)
            {
                stream.Seek(0L, SeekOrigin.Begin);
            }
            // legacyDpi only matters for the legacy text blocks of old files, which build A has
            // no class for (they are refused as invalid data).
            return new Reader(stream) { Lazy = lazy }.Load();
        }

        /// <summary>Writes a package context with all of its packages, in the context's version.</summary>
        public static void Save(object packageContext, object data)
        {
            OOa2.PackageContext context = (OOa2.PackageContext)packageContext;
            new Writer(context.Services).WritePackageContext(context, (Stream)data);
        }

        /// <summary>Writes a single stored value in the given version (a tV0a.TV0l).</summary>
        public static void Save(object saveable, object data, object version)
        {
            new Writer((tV0a.TV0l)version).WriteValue((jO6I.xO6V)saveable, (Stream)data);
        }

        private static void CopyStream(Stream source, Stream target, int length)
        {
            byte[] buffer = new byte[4096];
            while (length > 0)
            {
                int read = source.Read(buffer, 0, Math.Min(buffer.Length, length));
                if (read == 0)
                {
                    return;
                }
                target.Write(buffer, 0, read);
                length -= read;
            }
        }

        private static void ThrowInvalidFormat()
        {
            throw new InvalidDataException();
        }

        private enum ObjectStreamIds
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
            Any = 31,
            DataVersionPre6_0_1 = 50000,
            DataVersion6_0_1 = 50001,
        }

        private class Reader
        {
            private readonly BinaryReader reader;
            private tV0a.TV0l version;
            private ObjectStreamIds dataVersion;
            private Dictionary<int, string> stringTable;
            private List<string> stringList;
            private List<Guid> guidList;

            public Reader(Stream data)
            {
                reader = new BinaryReader(data);
            }

            public bool Lazy { get; set; }

            public object Load()
            {
                ObjectStreamIds id = (ObjectStreamIds)reader.ReadInt32();
                if (id == ObjectStreamIds.LegacyPackageContextBegin)
                {
                    return ReadLegacyPackageContext();
                }
                if (id != ObjectStreamIds.FileStart)
                {
                    ThrowInvalidFormat();
                }
                version = ReadVersion();
                id = (ObjectStreamIds)reader.ReadInt32();
                dataVersion = ReadDataVersion(ref id);
                if (dataVersion < ObjectStreamIds.DataVersion6_0_1)
                {
                    if (id != ObjectStreamIds.StringTable)
                    {
                        ThrowInvalidFormat();
                    }
                    ReadStringTable();
                }
                else
                {
                    if (id != ObjectStreamIds.StringList)
                    {
                        ThrowInvalidFormat();
                    }
                    ReadStringList();
                    if ((ObjectStreamIds)reader.ReadInt32() != ObjectStreamIds.GuidList)
                    {
                        ThrowInvalidFormat();
                    }
                    ReadGuidList();
                }
                id = (ObjectStreamIds)reader.ReadInt32();
                if (id == ObjectStreamIds.PackageContext)
                {
                    return ReadPackageContext();
                }
                return ReadValue(id);
            }

            private OOa2.PackageContext ReadLegacyPackageContext()
            {
                version = ReadVersion();
                if ((ObjectStreamIds)reader.ReadInt32() != ObjectStreamIds.StringTable)
                {
                    ThrowInvalidFormat();
                }
                ReadStringTable();
                return ReadPackageContext();
            }

            private OOa2.PackageContext ReadPackageContext()
            {
                OOa2.PackageContext context = new OOa2.PackageContext(null, version);
                Guid rootObjectId = Guid.Empty;
                if (version >= RootObjectIdVersion)
                {
                    if ((ObjectStreamIds)reader.ReadInt32() != ObjectStreamIds.RootObjectId)
                    {
                        ThrowInvalidFormat();
                    }
                    rootObjectId = ReadGuid();
                    if ((ObjectStreamIds)reader.ReadInt32() != ObjectStreamIds.RootObjectPackageId)
                    {
                        ThrowInvalidFormat();
                    }
                    context.RootObjectPackageId = ReadGuid();
                }
                context.SetPackages(ReadPackages(context, rootObjectId), Lazy);
                return context;
            }

            private IEnumerable<hOS0.ProjectObjectReference> ReadPackages(OOa2.PackageContext context, Guid rootObjectId)
            {
                ObjectStreamIds id = (ObjectStreamIds)reader.ReadInt32();
                while (id != ObjectStreamIds.LegacyPackageContextEnd && id != ObjectStreamIds.FileEnd)
                {
                    yield return ReadPackage(context, rootObjectId);
                    id = (ObjectStreamIds)reader.ReadInt32();
                    if (id != ObjectStreamIds.LegacyPackageContextEnd && id != ObjectStreamIds.ObjectRoot && id != ObjectStreamIds.FileEnd)
                    {
                        ThrowInvalidFormat();
                    }
                }
            }

            private hOS0.ProjectObjectReference ReadPackage(OOa2.PackageContext context, Guid rootObjectId)
            {
                Guid id = ReadGuid();
                string typeName = ReadString();
                if ((ObjectStreamIds)reader.ReadInt32() != ObjectStreamIds.KeyedDictionary)
                {
                    ThrowInvalidFormat();
                }
                bool isRoot = version >= RootObjectIdVersion ? id == rootObjectId : lLQ0.ELQe.ULf1(299776).Equals(typeName);
                hOS0.ProjectObjectReference package = context.CreatePackage(id, typeName, isRoot);
                ReadEntries(package);
                return package;
            }

            private tV0a.TV0l ReadVersion()
            {
                // Old files keep the version as four bytes, newer ones as four ints; a first int
                // far outside the range of a major version shows the byte form.
                byte[] bytes = reader.ReadBytes(4);
                int major = BitConverter.ToInt32(bytes, 0);
                if (major < -100 || major > 100)
                {
                    return new tV0a.TV0l(bytes[0], bytes[1], bytes[2], bytes[3]);
                }
                int minor = reader.ReadInt32();
                int build = reader.ReadInt32();
                int revision = reader.ReadInt32();
                return new tV0a.TV0l(major, minor, build, revision);
            }

            private ObjectStreamIds ReadDataVersion(ref ObjectStreamIds next)
            {
                // Files without a data version go straight on to their string table; the file
                // version then tells which form it has.
                if (next == ObjectStreamIds.StringTable || next == ObjectStreamIds.StringList)
                {
                    return version < Version6_0_1 ? ObjectStreamIds.DataVersionPre6_0_1 : ObjectStreamIds.DataVersion6_0_1;
                }
                ObjectStreamIds result = next;
                next = (ObjectStreamIds)reader.ReadInt32();
                return result;
            }

            private int ReadCount()
            {
                int count = reader.ReadInt32();
                if (count < 0)
                {
                    ThrowInvalidFormat();
                }
                return count;
            }

            private void ReadStringTable()
            {
                int count = ReadCount();
                stringTable = new Dictionary<int, string>();
                for (int i = 0; i < count; i++)
                {
                    // Each entry: entry id, string id, string tag, length, UTF-8 bytes.
                    int entry = reader.ReadInt32();
                    int id = reader.ReadInt32();
                    ObjectStreamIds tag = (ObjectStreamIds)reader.ReadInt32();
                    int length = ReadCount();
                    if (entry != (int)ObjectStreamIds.StringTableId || tag != ObjectStreamIds.StringTableString)
                    {
                        ThrowInvalidFormat();
                    }
                    stringTable[id] = Encoding.UTF8.GetString(reader.ReadBytes(length), 0, length);
                }
            }

            private void ReadStringList()
            {
                int count = ReadCount();
                // Index 0 stands for null; the writer numbers its strings from 1.
                stringList = new List<string> { null };
                for (int i = 0; i < count; i++)
                {
                    int length = ReadCount();
                    stringList.Add(Encoding.UTF8.GetString(reader.ReadBytes(length), 0, length));
                }
            }

            private void ReadGuidList()
            {
                int count = ReadCount();
                guidList = new List<Guid> { Guid.Empty };
                for (int i = 0; i < count; i++)
                {
                    guidList.Add(new Guid(reader.ReadBytes(16)));
                }
            }

            private Guid ReadGuid()
            {
                if (dataVersion < ObjectStreamIds.DataVersion6_0_1)
                {
                    return new Guid(reader.ReadBytes(16));
                }
                return guidList[reader.ReadInt32()];
            }

            private string ReadString()
            {
                int id = reader.ReadInt32();
                if (dataVersion >= ObjectStreamIds.DataVersion6_0_1)
                {
                    if (id < 0 || id >= stringList.Count)
                    {
                        ThrowInvalidFormat();
                    }
                    return stringList[id];
                }
                if (id < 0)
                {
                    return null;
                }
                string text;
                if (!stringTable.TryGetValue(id, out text))
                {
                    ThrowInvalidFormat();
                }
                return text;
            }

            private jO6I.xO6V ReadValue()
            {
                return ReadValue((ObjectStreamIds)reader.ReadInt32());
            }

            private jO6I.xO6V ReadValue(ObjectStreamIds id)
            {
                switch (id)
                {
                    case ObjectStreamIds.KeyedDictionary:
                        qOZB.iOZi dictionary = new qOZB.iOZi();
                        ReadEntries(dictionary);
                        return dictionary;
                    case ObjectStreamIds.OrderedList:
                        ValueModel.ValueList list = new ValueModel.ValueList();
                        int count = ReadCount();
                        for (int i = 0; i < count; i++)
                        {
                            list.Append(ReadValue());
                        }
                        return list;
                    case ObjectStreamIds.InternalObjectReference:
                        return new QOuy.InternalObjectReference(ReadGuid());
                    case ObjectStreamIds.WeakObjectReference:
                        return new fOuV.WeakObjectReference(ReadGuid());
                    case ObjectStreamIds.ExternalObjectReference:
                        return new nOuU.ShapeReference(ReadGuid());
                    case ObjectStreamIds.PackageReference:
                        {
                            string name = ReadString();
                            return new MO7T.DO7H(ReadGuid(), name);
                        }
                    case ObjectStreamIds.PackageId:
                        {
                            string name = ReadString();
                            return new UO6F.pO6L(ReadGuid(), name);
                        }
                    case ObjectStreamIds.ObjectId:
                        return new DO63.TO6Y(ReadGuid());
                    case ObjectStreamIds.BinaryData:
                        return ReadBinaryData();
                    case ObjectStreamIds.ScalarString:
                        return (YOPF.mOPL)ReadString();
                    case ObjectStreamIds.ScalarInteger:
                        return (YOPF.mOPL)reader.ReadInt32();
                    case ObjectStreamIds.ScalarLong:
                        return (YOPF.mOPL)reader.ReadInt64();
                    case ObjectStreamIds.ScalarSingle:
                        return (YOPF.mOPL)reader.ReadSingle();
                    case ObjectStreamIds.ScalarDouble:
                        return (YOPF.mOPL)reader.ReadDouble();
                    case ObjectStreamIds.ScalarGuid:
                        return (YOPF.mOPL)ReadGuid();
                    case ObjectStreamIds.ScalarBoolean:
                        return (YOPF.mOPL)reader.ReadBoolean();
                }
                // Ids with flag bits above the type bits are read as their type; anything else
                // (the legacy text blocks included) is not a value this build can read.
                ObjectStreamIds masked = id & ObjectStreamIds.Any;
                if (masked == id)
                {
                    ThrowInvalidFormat();
                }
                return ReadValue(masked);
            }

            private void ReadEntries(qOZB.iOZi dictionary)
            {
                int count = ReadCount();
                for (int i = 0; i < count; i++)
                {
                    eO6M.RO6A key = ReadValue() as eO6M.RO6A;
                    if (key == null)
                    {
                        ThrowInvalidFormat();
                    }
                    dictionary.Add(key, ReadValue());
                }
            }

            private vOe8.LOe4 ReadBinaryData()
            {
                int length = ReadCount();
                Stream stream;
                if (length <= 16000)
                {
                    stream = new MemoryStream(reader.ReadBytes(length));
                }
                else
                {
                    stream = new MemoryStream();
                    CopyStream(reader.BaseStream, stream, length);
                }
                return new vOe8.LOe4(stream);
            }
        }

        private class Writer
        {
            // The body is written first, into this buffer, because the header carries the string
            // and id lists that the body fills.
            private readonly MemoryStream data = new MemoryStream();
            private readonly tV0a.TV0l version;
            private readonly Dictionary<string, int> stringTable = new Dictionary<string, int>();
            private readonly Dictionary<Guid, int> guidTable = new Dictionary<Guid, int>();

            public Writer(tV0a.TV0l version)
            {
                this.version = version;
            }

            public void WritePackageContext(OOa2.PackageContext context, Stream target)
            {
                WriteStreamId(ObjectStreamIds.PackageContext);
                WriteStreamId(ObjectStreamIds.RootObjectId);
                WriteGuid(context.RootObjectId);
                WriteStreamId(ObjectStreamIds.RootObjectPackageId);
                WriteGuid(context.RootObjectPackageId);
                foreach (hOS0.ProjectObjectReference package in context.Packages)
                {
                    WriteStreamId(ObjectStreamIds.ObjectRoot);
                    WriteGuid(package.GetId());
                    WriteString(package.GetTypeName());
                    WriteDictionary(package);
                }
                Finish(target);
            }

            public void WriteValue(jO6I.xO6V value, Stream target)
            {
                WriteValue(value);
                Finish(target);
            }

            private void Finish(Stream target)
            {
                WriteStreamId(ObjectStreamIds.FileEnd);
                WriteInt(target, (int)ObjectStreamIds.FileStart);
                WriteInt(target, version.Major);
                WriteInt(target, version.Minor);
                WriteInt(target, version.Build);
                WriteInt(target, version.Revision);
                WriteInt(target, (int)ObjectStreamIds.DataVersion6_0_1);
                // Both tables list their entries in the order the ids were handed out (from 1).
                WriteInt(target, (int)ObjectStreamIds.StringList);
                WriteInt(target, stringTable.Count);
                foreach (string text in stringTable.Keys)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    WriteInt(target, bytes.Length);
                    target.Write(bytes, 0, bytes.Length);
                }
                WriteInt(target, (int)ObjectStreamIds.GuidList);
                WriteInt(target, guidTable.Count);
                foreach (Guid id in guidTable.Keys)
                {
                    target.Write(id.ToByteArray(), 0, 16);
                }
                data.WriteTo(target);
            }

            private static void WriteInt(Stream target, int value)
            {
                target.Write(BitConverter.GetBytes(value), 0, 4);
            }

            private void WriteStreamId(ObjectStreamIds id)
            {
                WriteInt(data, (int)id);
            }

            private void WriteString(string text)
            {
                int id;
                if (!stringTable.TryGetValue(text, out id))
                {
                    id = stringTable.Count + 1;
                    stringTable[text] = id;
                }
                WriteInt(data, id);
            }

            private void WriteGuid(Guid guid)
            {
                int id;
                if (!guidTable.TryGetValue(guid, out id))
                {
                    id = guidTable.Count + 1;
                    guidTable[guid] = id;
                }
                WriteInt(data, id);
            }

            private void WriteDictionary(qOZB.iOZi dictionary)
            {
                WriteStreamId(ObjectStreamIds.KeyedDictionary);
                WriteInt(data, dictionary.Count);
                foreach (KeyValuePair<eO6M.RO6A, jO6I.xO6V> entry in dictionary)
                {
                    WriteValue(entry.Key);
                    WriteValue(entry.Value);
                }
            }

            private void WriteValue(jO6I.xO6V value)
            {
                if (value is qOZB.iOZi)
                {
                    WriteDictionary((qOZB.iOZi)value);
                }
                else if (value is ValueModel.ValueList)
                {
                    ValueModel.ValueList list = (ValueModel.ValueList)value;
                    WriteStreamId(ObjectStreamIds.OrderedList);
                    WriteInt(data, list.Count);
                    foreach (jO6I.xO6V item in list)
                    {
                        WriteValue(item);
                    }
                }
                else if (value is YOPF.mOPL)
                {
                    WriteScalar((YOPF.mOPL)value);
                }
                else if (value is QOuy.InternalObjectReference)
                {
                    WriteStreamId(ObjectStreamIds.InternalObjectReference);
                    WriteGuid(((zOuB.ObjectReference)value).GetBlobId_Internal());
                }
                else if (value is fOuV.WeakObjectReference)
                {
                    WriteStreamId(ObjectStreamIds.WeakObjectReference);
                    WriteGuid(((zOuB.ObjectReference)value).GetBlobId_Internal());
                }
                else if (value is MO7T.DO7H)
                {
                    MO7T.DO7H reference = (MO7T.DO7H)value;
                    WriteStreamId(ObjectStreamIds.PackageReference);
                    // String id 0 reads back as null.
                    if (string.IsNullOrEmpty(reference.PO7w()))
                    {
                        WriteInt(data, 0);
                    }
                    else
                    {
                        WriteString(reference.PO7w());
                    }
                    WriteGuid(reference.hO73());
                }
                else if (value is nOuU.ShapeReference)
                {
                    WriteStreamId(ObjectStreamIds.ExternalObjectReference);
                    WriteGuid(((nOuU.ShapeReference)value).GetId());
                }
                else if (value is UO6F.pO6L)
                {
                    UO6F.pO6L packageId = (UO6F.pO6L)value;
                    WriteStreamId(ObjectStreamIds.PackageId);
                    WriteString(packageId.TO6T());
                    WriteGuid(packageId.Value);
                }
                else if (value is vOe8.LOe4)
                {
                    WriteBinaryData(((vOe8.LOe4)value).Data);
                }
                else if (value is DO63.TO6Y)
                {
                    WriteStreamId(ObjectStreamIds.ObjectId);
                    WriteGuid(((DO63.TO6Y)value).Value);
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }

            private void WriteScalar(YOPF.mOPL scalar)
            {
                byte[] bytes;
                switch (scalar.Type)
                {
                    case ScalarType.String:
                        WriteStreamId(ObjectStreamIds.ScalarString);
                        WriteString((string)scalar);
                        return;
                    case ScalarType.Guid:
                        WriteStreamId(ObjectStreamIds.ScalarGuid);
                        WriteGuid((Guid)scalar);
                        return;
                    case ScalarType.Integer:
                        WriteStreamId(ObjectStreamIds.ScalarInteger);
                        bytes = BitConverter.GetBytes((int)scalar);
                        break;
                    case ScalarType.Long:
                        WriteStreamId(ObjectStreamIds.ScalarLong);
                        bytes = BitConverter.GetBytes((long)scalar);
                        break;
                    case ScalarType.Single:
                        WriteStreamId(ObjectStreamIds.ScalarSingle);
                        bytes = BitConverter.GetBytes((float)scalar);
                        break;
                    case ScalarType.Double:
                        WriteStreamId(ObjectStreamIds.ScalarDouble);
                        bytes = BitConverter.GetBytes((double)scalar);
                        break;
                    case ScalarType.Boolean:
                        WriteStreamId(ObjectStreamIds.ScalarBoolean);
                        bytes = BitConverter.GetBytes((bool)scalar);
                        break;
                    default:
                        throw new InvalidOperationException();
                }
                data.Write(bytes, 0, bytes.Length);
            }

            private void WriteBinaryData(Stream source)
            {
                WriteStreamId(ObjectStreamIds.BinaryData);
                WriteInt(data, (int)source.Length);
                source.Seek(0L, SeekOrigin.Begin);
                source.CopyTo(data);
            }
        }
    }
}
