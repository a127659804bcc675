using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using K4os.Compression.LZ4.Legacy;
using Newtonsoft.Json;

namespace aVu
{
    /// <summary>
    /// Build C's archive store (build A knows it as NVJl.EVJK, the readable files as
    /// LegacyStorage): a read-only store of parts packed one after another. The file starts with a
    /// 4-byte signature and the 4-byte length of the index, then the index (JSON under LZ4 legacy
    /// framing: the root group, each group with its child groups and its parts' data offsets), then
    /// the data. Each part's data starts with 8 bytes, the CRC and the length, at its offset
    /// counted from the end of the index. GVD.dVe.lTgd imports such a file into a paged store.
    /// </summary>
    public class hVq : PVM.MVi
    {
        /// <summary>The index as it is stored: the root group.</summary>
        public class Directory
        {
            public Node root;
        }

        /// <summary>A group of the index: its child groups and its parts' data offsets, by name.</summary>
        public class Node
        {
            public Dictionary<string, Node> children;

            public Dictionary<string, long> parts;
        }

        private Stream stream;
        private uint headerLength;

        public Node Root { get; private set; }

        private hVq(Stream stream, uint headerLength, Node root)
        {
            this.stream = stream;
            this.headerLength = headerLength;
            Root = root;
        }

        /// <summary>
        /// Opens the archive file for reading (others may keep writing it). On failure the file is
        /// closed again, store is null and error says why.
        /// </summary>
        public static bool Load(string path, out hVq store, out string error)
        {
            store = null;
            FileStream file;
            try
            {
                file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }

            if (!prt(file, out store, out error))
            {
                file.Dispose();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the index of an archive held in the stream, which the store then reads its parts
        /// from and keeps (Close or MTRL release it). An unreadable index gives false, a null store
        /// and the reason.
        /// </summary>
        public static bool prt(Stream stream, out hVq store, out string error)
        {
            store = null;
            Directory directory = ReadDirectory(stream, out uint length, out error);
            if (directory?.root == null)
            {
                return false;
            }

            store = new hVq(stream, length, directory.root);
            error = null;
            return true;
        }

        /// <summary>
        /// Reads the signature, the index length and the index from the start of the stream; null
        /// with the reason when the stream is too short or the index cannot be read. The
        /// signature is skipped, not checked.
        /// </summary>
        public static Directory ReadDirectory(object stream, out uint headerLength, out string error)
        {
            headerLength = 0;
            error = null;
            try
            {
                Stream source = (Stream)stream;
                source.Seek(0L, SeekOrigin.Begin);
                byte[] prefix = new byte[8];
                if (ReadFully(source, prefix, prefix.Length) < prefix.Length)
                {
                    throw new EndOfStreamException();
                }

                headerLength = BitConverter.ToUInt32(prefix, 4);
                byte[] index = new byte[headerLength];
                if (ReadFully(source, index, index.Length) < index.Length)
                {
                    throw new EndOfStreamException();
                }

                using (var lz4 = LZ4Legacy.Decode(new MemoryStream(index)))
                using (var reader = new JsonTextReader(new StreamReader(lz4)))
                {
                    // The index is one object whose only property holds the root group.
                    Directory directory = new Directory();
                    if (reader.Read() && reader.TokenType == JsonToken.StartObject
                        && reader.Read() && reader.TokenType == JsonToken.PropertyName
                        && reader.Read() && reader.TokenType == JsonToken.StartObject)
                    {
                        directory.root = ReadNode(reader);
                    }
                    return directory;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Reads a group, the reader standing on its opening brace. A group holds up to two
        /// objects, its child groups and its parts; they are told apart by their entries: a child
        /// group is an object, a part is its data offset.
        /// </summary>
        private static Node ReadNode(JsonReader reader)
        {
            Node node = new Node();
            while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
            {
                reader.Read();
                while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
                {
                    string name = (string)reader.Value;
                    reader.Read();
                    if (reader.TokenType == JsonToken.StartObject)
                    {
                        if (node.children == null)
                        {
                            node.children = new Dictionary<string, Node>();
                        }
                        node.children[name] = ReadNode(reader);
                    }
                    else
                    {
                        if (node.parts == null)
                        {
                            node.parts = new Dictionary<string, long>();
                        }
                        node.parts[name] = Convert.ToInt64(reader.Value);
                    }
                }
            }
            return node;
        }

        private static int ReadFully(Stream source, byte[] buffer, int count)
        {
            int total = 0;
            int read;
            while (total < count && (read = source.Read(buffer, total, count - total)) > 0)
            {
                total += read;
            }
            return total;
        }

        /// <summary>
        /// Copies length bytes from the source's current position to the target (the data of one
        /// part, after its 8-byte prefix).
        /// </summary>
        public static void WriteFile(object source, object target, uint length)
        {
            byte[] buffer = new byte[81920];
            long left = length;
            while (left > 0)
            {
                int read = ((Stream)source).Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                if (read <= 0)
                {
                    break;
                }
                ((Stream)target).Write(buffer, 0, read);
                left -= read;
            }
        }

        /// <summary>
        /// The part under key, read into memory so it can be rewound; null when the archive has no
        /// such part.
        /// </summary>
        public Stream NC5e(VV5.HVg key)
        {
            Node group = Root;
            string[] path = key.Path;
            for (int i = 0; i < path.Length - 1 && group != null; i++)
            {
                Node child = null;
                group.children?.TryGetValue(path[i], out child);
                group = child;
            }

            long offset = 0;
            if (group?.parts == null || path.Length == 0 || !group.parts.TryGetValue(path[path.Length - 1], out offset))
            {
                return null;
            }

            stream.Seek(offset + headerLength + 8L, SeekOrigin.Begin);
            byte[] prefix = new byte[8];
            ReadFully(stream, prefix, prefix.Length);
            MemoryStream data = new MemoryStream();
            WriteFile(stream, data, BitConverter.ToUInt32(prefix, 4));
            data.Seek(0L, SeekOrigin.Begin);
            return data;
        }

        /// <summary>The keys of the parts stored for the package with this id; none without its group.</summary>
        public IEnumerable<VV5.HVg> HC5n(Guid packageId)
        {
            List<VV5.HVg> keys = new List<VV5.HVg>();
            Node group = null;
            string name = packageId.ToString(wxDc.FxDB.bJku(50340));
            if (Root.children != null && Root.children.TryGetValue(name, out group))
            {
                CollectKeys(group, new List<string> { name }, keys);
            }
            return keys;
        }

        /// <summary>The keys of every part, child groups first.</summary>
        public IEnumerable<VV5.HVg> PTxW()
        {
            List<VV5.HVg> keys = new List<VV5.HVg>();
            CollectKeys(Root, new List<string>(), keys);
            return keys;
        }

        private static void CollectKeys(Node group, List<string> path, List<VV5.HVg> keys)
        {
            if (group.children != null)
            {
                foreach (var child in group.children)
                {
                    path.Add(child.Key);
                    CollectKeys(child.Value, path, keys);
                    path.RemoveAt(path.Count - 1);
                }
            }

            if (group.parts != null)
            {
                foreach (string part in group.parts.Keys)
                {
                    keys.Add(new VV5.HVg(path.Concat(new[] { part }).ToArray()));
                }
            }
        }

        /// <summary>
        /// The names of the version parts at the root (those holding the version marker, as
        /// GVD.dVe.hTgE lists them for a paged store); empty when there are none.
        /// </summary>
        public List<string> STRz()
        {
            return Root.parts == null
                ? new List<string>()
                : Root.parts.Keys.Where(x => x.Contains(wxDc.FxDB.bJku(202394))).ToList();
        }

        /// <summary>Closes the archive's stream, unless it is to be kept open.</summary>
        public void Close(bool retainStream = false)
        {
            if (stream != null && !retainStream)
            {
                stream.Dispose();
            }
            stream = null;
        }

        /// <summary>Releases the archive and its stream.</summary>
        public void MTRL()
        {
            Close(false);
        }

        /// <summary>
        /// Whether the file is a paged store (GVD.dVe) of the current layout, and the product major
        /// and minor version it was written with. Such a store starts with page 0, whose 4-byte item
        /// id is followed by the 4-byte signature: 221, 169, major, minor (as the readable
        /// StructuredContainer writes it). A missing or shorter file, or one without the two marker
        /// bytes, gives false and 0.0; P7f then converts it rather than copying it.
        /// </summary>
        public static bool eTRp(object path, out int major, out int minor)
        {
            major = 0;
            minor = 0;
            if (!File.Exists((string)path))
            {
                return false;
            }

            byte[] buffer = new byte[8];
            int count;
            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                count = stream.Read(buffer, 0, buffer.Length);
            }

            if (count < buffer.Length || buffer[4] != 221 || buffer[5] != 169)
            {
                return false;
            }

            major = buffer[6];
            minor = buffer[7];
            return true;
        }
    }
}
