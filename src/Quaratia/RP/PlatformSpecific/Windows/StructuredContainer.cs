/*
 * Manages one seekable base stream divided into 4096-byte pages, with page 0 starting an
 * LZ4-compressed JSON FileHeader that maps keys to items and keeps the free-page heap. The
 * constructor loads the header, or starts an empty one in write mode. Items are written through
 * ContainerStream, and Save or Close write the header back through a heap swap that reuses the old
 * header's pages. Base-stream access goes through small wrappers that take one re-entrant Monitor
 * lock. Static helpers copy between a container and a legacy single-stream layout: signature,
 * compressed directory, then item records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Quaratia.IO;
using K4os.Compression.LZ4.Legacy;
using Newtonsoft.Json;

namespace Quaratia.RP.PlatformSpecific.Windows
{
    public partial class StructuredContainer : IDisposable, IStructuredContainer, IItemStore
    {
        /// <summary>
        /// Two fixed bytes followed by the running product's major and minor version.
        /// VerifySignature compares only the first two bytes.
        /// </summary>
        public static readonly byte[] headerSignature;
        private string filePath;
        private readonly bool commitOnClose;
        private bool closed;
        /// <summary>
        /// Pages the stored header occupied when it was loaded or last saved. SaveHeader offers
        /// them as free space for the new header, then replaces them with the new header's pages.
        /// </summary>
        private readonly RangeHeap rangeHeap;
        private readonly object mutex = new object();
        /// <summary>
        /// Set true in the static constructor. When false, AcquireLock returns null, and
        /// using(null) does nothing.
        /// </summary>
        private static readonly bool useLocking;
        private Stream stream;
        /// <summary>
        /// Starts true, but the constructor clears it at the end. It is set by Delete and Commit
        /// and cleared by Save.
        /// </summary>
        private bool dirty = true;
        private readonly AccessMode access;
        private Dictionary<string, DateTime> dateTimeCache = new Dictionary<string, DateTime>();

        /// <summary>
        /// Page size. Each page gives fileBlockSize - 12 bytes to data after its 4-byte id and
        /// 8-byte epilogue.
        /// </summary>
        private const long fileBlockSize = 4096;
        private const string teamStorageFileName = "team-storage";

        static StructuredContainer()
        {
            headerSignature = new byte[] { 221, 169, (byte)ProductVersion.Get().Major, (byte)ProductVersion.Get().Minor };
            useLocking = true;
        }

        /// <summary>
        /// Maps '/'-joined paths to modified times. It is filled when items are written and by
        /// LookupModified.
        /// </summary>
        public Dictionary<string, DateTime> DateTimeCache
        {
            get => dateTimeCache;
            set => dateTimeCache = value;
        }

        public char DirectorySeparatorChar { get; set; } = '/';

        public bool InBatch { get; private set; }

        public FileHeader Header { get; private set; }

        public AccessMode Access => access;

        private Stream BaseStream => stream;

        /// <summary>
        /// Reads the name from the current base stream and throws when that stream is not a
        /// FileStream.
        /// </summary>
        public string FilePath
        {
            get
            {
                var fileStream = BaseStream as FileStream;
                if (fileStream == null)
                {
                    throw new InvalidOperationException("The container is not backed by a file");
                }

                return fileStream.Name;
            }
        }

        /**
         * Align the length of the stream to the nearest block
         */
        private void AlignStreamLength()
        {
            // Extend this up to the nearest multiple
            long blockCount = StreamLength / fileBlockSize + (StreamLength % fileBlockSize == 0 ? 0 : 1);
            // Example: a length of 10000 gives blockCount 3. The stream grows to 259 pages, and
            // pages 3 to 258 are added to the heap as one free range.
            StreamLength = (blockCount + 256) * fileBlockSize;
            Header.Heap.Add(new PageRange((int)blockCount, 256));
        }

        /// <summary>
        /// The header is loaded before the stream is resized. Write mode therefore starts from an
        /// empty header and then truncates to the single page the header will occupy, while
        /// ReadWrite only grows a stream shorter than one page. Clearing dirty last means opening
        /// never counts as a change.
        /// </summary>
        public StructuredContainer(Stream stream, AccessMode access, bool commitOnClose = false)
        {
            if (stream is FileStream fs)
            {
                filePath = fs.Name;
            }

            this.access = access;
            this.stream = stream;
            this.commitOnClose = commitOnClose;

            rangeHeap = new RangeHeap();

            LoadHeader();

            switch (access)
            {
                case AccessMode.Read:
                    break;
                case AccessMode.Write:
                    if (stream.CanSeek)
                    {
                        stream.Seek(0, SeekOrigin.Begin);
                    }

                    // Any existing content past page 0 is discarded in write mode.
                    stream.SetLength(fileBlockSize);
                    break;
                case AccessMode.ReadWrite:
                    stream.Seek(0, SeekOrigin.Begin);
                    if (stream.Length < fileBlockSize)
                    {
                        stream.SetLength(fileBlockSize);
                    }

                    break;
            }

            this.dirty = false;
        }

        /// <summary>
        /// Write mode always saves the header; other writable modes save only with commitOnClose
        /// and unsaved changes. retainStream leaves the base stream open for the caller. Calls
        /// after the first do nothing.
        /// </summary>
        public void Close(bool retainStream = false)
        {
            if (closed)
            {
                return;
            }

            // Commit the directory to file
            if (access == AccessMode.Write || (commitOnClose && access != AccessMode.Read && dirty))
            {
                SaveHeader();
            }

            if (!retainStream)
            {
                BaseStream.Close();
            }

            closed = true;
        }

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reads the header item through the page chain that starts at HeaderInfo's page 0. The
        /// ContainerStream feeds an LZ4 decoder, then text and JSON readers, and VerifySignature
        /// works on the page stream itself before the JSON is parsed.
        /// </summary>
        private void LoadHeader()
        {
            using (AcquireMutex())
            {
                // && binds tighter than ||, so ReadWrite starts empty only when the stream is
                // shorter than one page, while write mode always starts empty.
                if (access == AccessMode.Write || access == AccessMode.ReadWrite && BaseStream.Length < fileBlockSize)
                {
                    Header = new FileHeader();
                    return;
                }

                using (var prs = new ContainerStream(this, HeaderInfo, AccessMode.Read))
                using (LZ4Stream lz4Stream = LZ4Legacy.Decode(prs, false))
                using (var sr = new StreamReader(lz4Stream))
                using (JsonTextReader jsonTextReader = new JsonTextReader(sr))
                {
                    VerifySignature(prs);
                    Header = FileHeaderReader.Read(jsonTextReader);

                    // Mark used heap
                    if (access != AccessMode.Read)
                    {
                        var usedPages = new RangeHeap();
                        prs.SeekEntries.ForEach(page => usedPages.Add(page));
                        rangeHeap.AddRange(usedPages);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the signature from the header stream; files without it are read from the start
        /// </summary>
        /// <param name="prs"></param>
        private void VerifySignature(ContainerStream prs)
        {
            var buffer = new byte[headerSignature.Length];
            prs.Read(buffer, 0, headerSignature.Length);

            // The version bytes are not compared, so a file written by another product version
            // still passes.
            if (buffer[0] != headerSignature[0] || buffer[1] != headerSignature[1])
            {
                prs.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Serializes the header into an in-memory LZ4 JSON buffer first, then copies it into a
        /// fresh header item chain starting at page 0. While that chain is written, the heap holds
        /// only the old header's pages plus any growth, so the new header reuses them. Afterwards
        /// the normal heap comes back, and rangeHeap records the new header's pages for the next
        /// save.
        /// </summary>
        private void SaveHeader()
        {
            using (Profiler.Time("StructuredContainer.SaveHeader"))
            using (AcquireMutex())
            using (var ms = new MemoryStream())
            using (LZ4Stream lz4 = LZ4Legacy.Encode(ms, false, 1048576, false))
            using (var streamWriter = new StreamWriter(lz4))
            {
                var writer = new HeaderJsonWriter(streamWriter);
                FileHeaderWriter.Write(Header, writer);
                // Pushes the text through the writer into the LZ4 stream before the buffer is
                // rewound and copied.
                streamWriter.Flush();
                ms.Seek(0, SeekOrigin.Begin);

                ItemInfo headerInfo;
                // Usings dispose in reverse order, so the header stream is closed, and its Info
                // committed, before the heap swap is undone.
                using (SwapHeap())
                using (var headerStream = CreateHeaderStream())
                {
                    ms.CopyTo(headerStream);
                    headerInfo = headerStream.Info;
                }

                FlushStream();
                // The new header's pages become the reusable set for the next save.
                rangeHeap.AddRange(headerInfo.PageRanges);
            }
        }

        /// <summary>
        /// Moves the old header's pages, minus page 0, into an emptied Header.Heap. It returns an
        /// action that adds the saved ranges back, and leaves rangeHeap empty until SaveHeader
        /// refills it.
        /// </summary>
        private IDisposable SwapHeap()
        {
            var oldRanges = Header.Heap.Ranges.ToList();
            Header.Heap.Clear();
            AddToHeap(rangeHeap);
            rangeHeap.Clear();
            return new DisposableAction(() => Header.Heap.AddRange(oldRanges), null);
        }

        /// <summary>
        /// Returns null when a batch is already open, so only the outermost disposal ends it;
        /// using(null) is allowed. Ending the batch calls Save, which Save itself skips while
        /// InBatch is set.
        /// </summary>
        public IDisposable BeginBatch()
        {
            if (InBatch)
            {
                return null;
            }

            Header.BeginBatch();
            InBatch = true;
            return new DisposableAction(EndBatch, null);
        }

        private void EndBatch()
        {
            InBatch = false;
            Header.EndBatch();
            Save();
        }

        /// <summary>
        /// Rounds the base stream up to a whole number of pages first; for example, 10000 bytes
        /// become 12288.
        /// </summary>
        private ContainerStream CreateHeaderStream()
        {
            if (StreamLength % fileBlockSize != 0)
            {
                StreamLength = (StreamLength / fileBlockSize + 1) * fileBlockSize;
            }

            return new ContainerStream(this, HeaderInfo, AccessMode.Write);
        }

        private void OnHeaderSerializationError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs e)
        {
            var parts = new string[7];
            parts[0] = "Header serialization error.";
            parts[1] = string.Format(" Object: {0}", e.CurrentObject?.GetType());
            parts[2] = string.Format(" Member: {0}", e.ErrorContext?.Member?.GetType());
            parts[3] = " Path: ";
            parts[4] = e.ErrorContext?.Path?.ToString();
            parts[5] = " ";
            parts[6] = e.ErrorContext?.Error?.ToString();
            Log.Warning(string.Concat(parts));
        }

        /// <summary>
        /// Page 0 is held back from every range: a range (0, 5) is added as (1, 4), and (0, 1) is
        /// dropped.
        /// </summary>
        private void AddToHeap(IEnumerable<PageRange> ranges)
        {
            foreach (var range in ranges)
            {
                if (range.Start == 0)
                {
                    // Page 0 always holds the header
                    if (range.Count != 1)
                    {
                        Header.Heap.Add(new PageRange(range.Start + 1, range.Count - 1));
                    }
                }
                else
                {
                    Header.Heap.Add(range);
                }
            }
        }

        /// <summary>
        /// Does nothing inside a batch or when nothing has changed. In read mode it only clears the
        /// flag.
        /// </summary>
        public void Save()
        {
            if (InBatch)
            {
                return;
            }

            if (!dirty)
            {
                return;
            }

            if (access != AccessMode.Read)
            {
                SaveHeader();
            }

            dirty = false;
        }

        /// <summary>
        /// Takes a free page from the header heap. When the heap is empty, it grows the file by 256
        /// pages and allocates again from the grown range.
        /// </summary>
        private long AllocatePage()
        {
            using (AcquireMutex())
            {
                int? page = Header.Heap.Allocate();
                if (page.HasValue)
                {
                    return page.Value;
                }

                AlignStreamLength();
                int? grownPage = Header.Heap.Allocate();
                return grownPage.Value;
            }
        }

        /// <summary>
        /// Monitor is re-entrant, so a ContainerStream method holding the lock can call the
        /// container's locked wrappers on the same thread without deadlock. Disposing the result
        /// releases the lock.
        /// </summary>
        private IDisposable AcquireLock(object lockObject)
        {
            if (!useLocking)
            {
                return null;
            }

            Monitor.Enter(lockObject);
            return new DisposableAction(() => Monitor.Exit(lockObject), null);
        }

        private IDisposable AcquireMutex()
        {
            return AcquireLock(mutex);
        }

        /// <summary>
        /// These wrappers serialize access to the one base stream whose position all open
        /// ContainerStreams share, which is why callers seek before each read or write.
        /// </summary>
        private void Write(byte[] buffer, int offset, int count)
        {
            using (AcquireMutex())
            {
                BaseStream.Write(buffer, offset, count);
            }
        }

        private int Read(byte[] buffer, int offset, int count)
        {
            using (AcquireMutex())
            {
                return BaseStream.Read(buffer, offset, count);
            }
        }

        private long SeekStream(long offset, SeekOrigin origin)
        {
            using (AcquireMutex())
            {
                return BaseStream.Seek(offset, origin);
            }
        }

        private void FlushStream()
        {
            using (AcquireMutex())
            {
                BaseStream.Flush();
            }
        }

        private long StreamPosition
        {
            get
            {
                using (AcquireMutex())
                {
                    return BaseStream.Position;
                }
            }
            set
            {
                using (AcquireMutex())
                {
                    BaseStream.Position = value;
                }
            }
        }

        private long StreamLength
        {
            get
            {
                using (AcquireMutex())
                {
                    return BaseStream.Length;
                }
            }
            set
            {
                using (AcquireMutex())
                {
                    BaseStream.SetLength(value);
                }
            }
        }

        /// <summary>
        /// Select is deferred, so KeyToPathString runs when the caller enumerates, after the lock
        /// has been released.
        /// </summary>
        public IEnumerable<string> ItemKeys
        {
            get
            {
                using (AcquireMutex())
                {
                    return Header.ItemKeys.Select(KeyToPathString);
                }
            }
        }

        public IEnumerable<Key> Keys
        {
            get
            {
                using (AcquireMutex())
                {
                    return Header.ItemKeys;
                }
            }
        }

        private string KeyToPathString(Key key)
        {
            return key.PathToString(DirectorySeparatorChar);
        }

        /// <summary>
        /// Builds a new ItemInfo on each call, with id 0 and page 0 as its only range, so writing
        /// the header never alters a shared instance.
        /// </summary>
        public static ItemInfo HeaderInfo
        {
            get
            {
                ItemInfo info = new ItemInfo();
                info.Id = 0;
                info.PageRanges = new PageRange[] { new PageRange(0, 1) };
                info.Key = new Key(FileHeader.HeaderName);
                return info;
            }
        }

        /// <summary>
        /// Reads the legacy directory and copies every stored part into the target container under
        /// its folder path. It returns false when there is no root. On success, name is set to
        /// null. The object arguments are cast to Stream and StructuredContainer.
        /// </summary>
        public static bool ExtractFromStorage(object currentFile, object rootFileName, bool extractTeam, out string name)
        {
            var directory = LegacyStorage.ReadDirectory(currentFile, out uint headerLength, out name);
            var root = directory?.root;
            if (root == null)
            {
                return false;
            }

            // Part offsets are counted from headerLength + 8 bytes into the stream. In
            // WriteToStorage's layout, that point is just past the signature, the length word and
            // the compressed directory.
            ExtractFromStorage((Stream)currentFile, headerLength + 8u, root, (StructuredContainer)rootFileName,
                new List<string>(), extractTeam);
            name = null;
            return true;
        }

        /// <summary>
        /// Walks the directory depth first, pushing each child's name onto currentPath and popping
        /// it after the recursive call, so the list always holds the path of the node being
        /// visited.
        /// </summary>
        private static void ExtractFromStorage(Stream currentFile, long rootHeaderPosition, LegacyStorage.Node root,
            StructuredContainer targetFile, List<string> currentPath, bool extractTeam)
        {
            if (root.children != null)
            {
                foreach (var child in root.children)
                {
                    currentPath.Add(child.Key);
                    ExtractFromStorage(currentFile, rootHeaderPosition, child.Value,
                        targetFile, currentPath, extractTeam);
                    currentPath.RemoveAt(currentPath.Count - 1);
                }
            }

            if (root.parts != null)
            {
                foreach (var part in root.parts)
                {
                    // The team-storage part is copied only when extractTeam is set.
                    if (part.Key == teamStorageFileName && !extractTeam)
                        continue;
                    string[] path = new string[currentPath.Count + 1];
                    for (int cl = 0; cl < currentPath.Count; ++cl)
                    {
                        path[cl] = currentPath[cl];
                    }

                    path[currentPath.Count] = part.Key;

                    // Each part begins with an 8-byte record. Its second 32-bit word is handed to
                    // LegacyStorage.WriteFile, which reads on from the stream position just after
                    // the record.
                    byte[] data = new byte[8];

                    currentFile.Seek(part.Value + rootHeaderPosition, SeekOrigin.Begin);

                    currentFile.Read(data, 0, data.Length);
                    var crc32 = BitConverter.ToUInt32(data, 4);

                    using (var fileStream = targetFile.OpenWrite(new Key(path), null))
                    {
                        LegacyStorage.WriteFile(currentFile, fileStream, crc32);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the legacy layout: the 4-byte signature, a 4-byte length, and the LZ4-compressed
        /// JSON directory. Then comes one record per item: a CRC word, a length word, and the
        /// item's bytes. ItemOffsetCounter computes the directory's item offsets while the JSON is
        /// written, so the second pass must visit the same items in the same order.
        /// </summary>
        public static void WriteToStorage(object target, object store, Func<string, bool> initialFilter)
        {
            var targetStream = (Stream)target;
            var source = (StructuredContainer)store;

            // Signature
            targetStream.Write(LegacyStorage.Signature, 0, 4);

            using (MemoryStream ms = new MemoryStream())
            {
                using (LZ4Stream lz4 = LZ4Legacy.Encode(ms, false, 1048576, false))
                using (JsonTextWriter writer = new JsonTextWriter(new StreamWriter(lz4)))
                {
                    ItemOffsetCounter sum = new ItemOffsetCounter();
                    using (DisposableJsonToken.MakeObject(writer))
                    {
                        writer.WritePropertyName("root");
                        // The filter applies only to the root's child groups. Root items and
                        // everything deeper are always included, in both passes.
                        WriteDirectoryToJson(source.Header.Root, writer, sum.Write, initialFilter);
                    }

                    writer.Flush();

                    ms.Seek(0, SeekOrigin.Begin);
                    // The length word lets readers find where the item records start.
                    WriteFileSize(targetStream, (uint)ms.Length);
                    ms.CopyTo(targetStream);
                }
            }

            WriteDirectoryToFile(source.Header.Root, store, target, initialFilter);
        }

        /// <summary>
        /// Writes a group as an object with optional childGroups and items properties. For each
        /// item, fileHook writes the value, here the running data offset.
        /// </summary>
        private static void WriteDirectoryToJson(IDirectoryInfo directory, JsonWriter writer,
            Action<ItemInfo, JsonWriter> fileHook, Func<string, bool> initialFilter)
        {
            using (DisposableJsonToken.MakeObject(writer))
            {
                if (directory.ChildGroups != null)
                {
                    IEnumerable<KeyValuePair<string, IDirectoryInfo>> folders;
                    if (initialFilter == null)
                    {
                        folders = directory.ChildGroups;
                    }
                    else
                    {
                        folders = directory.ChildGroups.Where(pair => initialFilter(pair.Key));
                    }

                    // A childGroups property with no groups left after filtering is omitted.
                    if (folders.Any())
                    {
                        writer.WritePropertyName("childGroups");
                        using (DisposableJsonToken.MakeObject(writer))
                        {
                            foreach (var childFolder in folders)
                            {
                                writer.WritePropertyName(childFolder.Key, true);
                                WriteDirectoryToJson(childFolder.Value, writer, fileHook, null);
                            }
                        }
                    }
                }

                if (directory.Items != null)
                {
                    writer.WritePropertyName("items");
                    using (DisposableJsonToken.MakeObject(writer))
                    {
                        foreach (var file in directory.Items)
                        {
                            writer.WritePropertyName(file.Key, true);
                            fileHook(file.Value, writer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors WriteDirectoryToJson's traversal, child groups first and then items, so each
        /// record lands at the offset the directory recorded for it.
        /// </summary>
        public static void WriteDirectoryToFile(object directory, object store, object target, Func<string, bool> initialFilter)
        {
            var folder = (IDirectoryInfo)directory;
            var source = (StructuredContainer)store;
            var targetStream = (Stream)target;

            if (folder.ChildGroups != null)
            {
                IEnumerable<KeyValuePair<string, IDirectoryInfo>> folders;
                if (initialFilter == null)
                {
                    folders =
                        folder.ChildGroups;
                }
                else
                {
                    folders = folder.ChildGroups.Where(pair => initialFilter(pair.Key));
                }

                if (folders != null)
                {
                    foreach (var pair in folders)
                    {
                        WriteDirectoryToFile(pair.Value, source, targetStream, null);
                    }
                }
            }

            if (folder.Items != null)
            {
                foreach (var file in folder.Items)
                {
                    WriteFileSize(targetStream, file.Value.Crc32);
                    WriteFileSize(targetStream, (uint)file.Value.Length);

                    using (var from = source.OpenRead(file.Value.Key))
                    {
                        from.CopyTo(targetStream);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a 32-bit value in BitConverter's byte order; it is used for lengths and CRCs
        /// alike.
        /// </summary>
        private static void WriteFileSize(Stream target, uint size)
        {
            target.Write(BitConverter.GetBytes(size), 0, 4);
        }

        public IEnumerable<ItemInfo> Items
        {
            get
            {
                using (AcquireMutex())
                {
                    return Header.Root.GetItemsRecursively(true);
                }
            }
        }

        public Dictionary<string, IDirectoryInfo> Groups
        {
            get
            {
                using (AcquireMutex())
                {
                    return Header.Root.ChildGroups;
                }
            }
        }

        public bool ContainsPath(Key path)
        {
            using (AcquireMutex())
            {
                return Header.ContainsPath(path);
            }
        }

        /// <summary>
        /// Stores a PageRange as a two-element JSON array [start, count].
        /// </summary>
        public class PageRangeConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(PageRange) || objectType == typeof(PageRange?);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                // Entered with the reader on the array start. The three reads move to start, to
                // count and to the closing bracket, and Json.NET reports integers as long, hence
                // the casts.
                reader.Read();
                long start = (long)reader.Value;
                reader.Read();
                long count = (long)reader.Value;
                reader.Read();
                return new PageRange((int)start, (int)count);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var range = (PageRange)value;
                writer.WriteStartArray();
                writer.WriteValue(range.Start);
                writer.WriteValue(range.Count);
                writer.WriteEndArray();
            }
        }

        /// <summary>
        /// Each record takes 8 bytes of CRC and length plus the data, so items of 100 and 50 bytes
        /// get offsets 0 and 108.
        /// </summary>
        private class ItemOffsetCounter
        {
            private long offset;

            public void Write(ItemInfo info, JsonWriter writer)
            {
                writer.WriteValue(offset);
                offset += 8 + info.Length;
            }
        }
    }
}
