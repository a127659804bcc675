/*
 * Stores named items inside one seekable stream divided into 4096-byte pages. A JSON header,
 * LZ4-compressed and read through the info from Y2FD, maps each key to its item info, keeps a heap
 * of free page ranges and groups items into folders. Each page holds a 4-byte prefix, 4084 content
 * bytes and an 8-byte epilogue whose high byte says whether the low 24 bits name the next page or
 * the content end of the last page. PageStream reads or writes one item along that chain; a write
 * stream takes pages from the heap and commits its info into the header on Close. The header is
 * loaded in the constructor and rewritten by Save or Close, and batches defer those saves. Static
 * helpers import items from another indexed stream and export items as a compressed JSON offset
 * index followed by each item's CRC, length and data.
 */
namespace UfB
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Quaratia.IO;
    using K4os.Compression.LZ4.Legacy;
    using Newtonsoft.Json;

    public partial class If0 : IDisposable, EfQ.ifm, Qfp.BfM
    {
        /// <summary>
        /// Builds the signature e2Sq from two fixed bytes followed by the major and minor numbers
        /// returned by xiV.HiK.V29b(), each cast to a byte. SkipSignature compares only the first
        /// two bytes, so the version bytes may differ. Locking is switched on here and is not
        /// changed anywhere in the shown code.
        /// </summary>
        static If0()
        {
            e2Sq = new byte[]{221, 169, (byte)xiV.HiK.V29b().Major, (byte)xiV.HiK.V29b().Minor};

            lockingEnabled = true;
        }

        /// <summary>
        /// Converts the key with p2Sz, using the separator from E2Fo, so the listed paths change if
        /// c2FK sets another separator.
        /// </summary>
        private string ToPathString(global::Storage.FileKey key) { return key.p2Sz(E2Fo()); }

        /// <summary>
        /// Ends a batch begun by c2F2. The flag is cleared before Save because Save returns at once
        /// while a batch is active; in the other order the deferred header write would be skipped.
        /// </summary>
        private void EndBatch()
        {
            SetBatchActive(false);
            Header.x25J();
            Save();
        }

        [DebuggerDisplay("{GetType().Name} - {Info.Key}")]
        private partial class PageStream : Stream
        {
            private static readonly string[] specialKeys = new[] { fraD.xraI.qESJ(214878), fraD.xraI.qESJ(261374), fraD.xraI.qESJ(261406), fraD.xraI.qESJ(115692) };

            /// <summary>
            /// The mode this stream was opened in. It decides CanSeek and whether Close writes an
            /// epilogue, while CanRead, CanWrite, Length and Position check the store's mode
            /// instead.
            /// </summary>
            private readonly AccessMode accessMode;
            private readonly long startPage;
            /// <summary>
            /// Pages handed out by AllocatePage during writing; Close stores their ranges,
            /// reversed, in the item info.
            /// </summary>
            private readonly NfR.PfY allocatedPages;
            private readonly Kfo.Rf8 info;
            private readonly If0 store;
            private long currentPage;
            private long position;
            /// <summary>
            /// Zero-based number of the current page within the item's chain. Position and the
            /// final Length both compute pageIndex * 4084 plus the content offset in the current
            /// page.
            /// </summary>
            private long pageIndex;
            /// <summary>
            /// Content byte count of the loaded page: 4084 when a next page follows, otherwise the
            /// end offset taken from the epilogue.
            /// </summary>
            private long pageEnd;
            /// <summary>
            /// Holds the whole loaded page, including prefix and epilogue, so copies use the raw
            /// offset within the page.
            /// </summary>
            private readonly byte[] pageBuffer;
            /// <summary>
            /// Page number from the loaded page's epilogue, or -1 on the last page, which is where
            /// ReadInternal stops.
            /// </summary>
            private int nextPage;
            /// <summary>
            /// Every page loaded since the last seek to the beginning; LoadHeader uses this list to
            /// learn which pages the header occupies.
            /// </summary>
            private readonly List<long> readPages;
            private readonly bool verifyGzipHeader;
            /// <summary>
            /// Guards Close so the epilogue and the commit happen only once.
            /// </summary>
            private bool closed;

            private AccessMode GetAccessMode() { return this.accessMode; }

            private long StartPage { get { return this.startPage; } }

            private NfR.PfY GetAllocatedPages() { return this.allocatedPages; }

            public Kfo.Rf8 Info { get { return this.info; } }

            public List<long> GetReadPages() { return this.readPages; }

            /// <summary>
            /// Follows the store's access mode, not the stream's own: true for Read and ReadWrite
            /// stores.
            /// </summary>
            public override bool CanRead 
            { 
                get 
                {
                    if (this.store.h2Sr() == AccessMode.Read) return true;
                    else if (this.store.h2Sr() == AccessMode.ReadWrite) return true;
                    else return false;
                } 
            }

            /// <summary>
            /// Unlike CanRead and CanWrite, this uses the stream's own mode, so a write stream on a
            /// ReadWrite store cannot seek.
            /// </summary>
            public override bool CanSeek { get { return GetAccessMode() == AccessMode.Read; } } // only allowed in Read mode
            
            public override bool CanWrite 
            { 
                get 
                { 
                    if (this.store.h2Sr() == AccessMode.Write) return true;
                    else if (this.store.h2Sr() == AccessMode.ReadWrite) return true;
                    else return false;
                } 
            }

            /// <summary>
            /// Flushes the whole underlying store stream, not only this item.
            /// </summary>
            public override void Flush()
            {
                store.FlushStream();
            }

            /// <summary>
            /// Returns the committed Info.Length when it is not negative. Otherwise only the loaded
            /// page is known, so it reports pageEnd on the last page and 4084 on any other. Throws
            /// when the store is in Write mode.
            /// </summary>
            public override long Length
            {
                get 
                {
                    using (store.AcquireLock())
                    {
                        if (store.h2Sr() == AccessMode.Write) throw new Exception(fraD.xraI.qESJ(260874));
                        if (Info.Length >= 0) return Info.Length;
                        return nextPage == -1 ? pageEnd : 4084; // if this is not the last page, then there are 4084 bytes
                    }
                }
            }

            /// <summary>
            /// Maps the raw page offset back to a content offset. Example: pageIndex 1 with raw
            /// offset 920 gives 1 * 4084 + (920 - 4) = 5000. Throws in a Write-mode store.
            /// </summary>
            public override long Position
            {
                get 
                {
                    using (store.AcquireLock())
                    {
                        if (store.h2Sr() == AccessMode.Write) throw new Exception(fraD.xraI.qESJ(260874));
                        int internalPos = (int)((int)(position % 4096) - 4);
                        return pageIndex * 4084 + internalPos;
                    }
                }
                // Setting the position is a Seek from the beginning, which reloads the chain from
                // the start page and so needs a Read-mode stream.
                set 
                {
                    Seek(value, SeekOrigin.Begin);
                }
            }

            public override int Read(byte[] b, int offset, int count)
            {
                return ReadInternal(b, offset, count);
            }

            /// <summary>
            /// Copies from the loaded page and follows the chain recursively. _count is what
            /// remains of the page's content. When the request reaches past that, the rest of the
            /// page is copied, the next page is loaded and the remainder is read there. On the last
            /// page it returns only the bytes left, so a result of 0 signals the end. A null buffer
            /// only advances position, which Seek uses to skip bytes.
            /// </summary>
            private int ReadInternal(byte[] b, int offset, int count)
            {
                using (store.AcquireLock())
                {
                    int _position = (int)(position % 4096);
                    // The +4 is needed because pageEnd counts content bytes after the 4-byte
                    // prefix, while _position is the raw offset in the page. Example: right after
                    // LoadPage, 4084 - 4 + 4 = 4084 bytes remain.
                    int _count = (int)(this.pageEnd - _position + 4);

                    if (count >= _count)
                    {
                        if (b != null)
                            Array.Copy(this.pageBuffer, _position, b, offset, _count);

                        this.position += _count;

                        // the last page returns only the rest of the page
                        if (nextPage < 0)
                            return _count;

                        // Loads the next page even when the request ends exactly at this page's
                        // end; the recursive call then asks for 0 bytes and returns 0.
                        LoadNextPage();

                        int secondRead = ReadInternal(b, offset + _count, count - _count);

                        return _count + secondRead;
                    }

                    this.position += count;

                    if (b != null)
                        Array.Copy(this.pageBuffer, _position, b, offset, count);

                    return count;
                }
            }

            /// <summary>
            /// Supports only SeekOrigin.Begin on a Read-mode stream. It reloads the start page,
            /// resets pageIndex and the read-page list, then reads offset bytes into no buffer to
            /// walk the chain, so its cost grows with the offset. Example: offset 5000 consumes the
            /// first page's 4084 bytes, loads the second page and stops at raw offset 920.
            /// </summary>
            public override long Seek(long offset, SeekOrigin origin)
            {
                if (!CanSeek)
                    throw new NotSupportedException(fraD.xraI.qESJ(260964));
                switch (origin)
                {
                    case SeekOrigin.Begin:
                    {
                        using (store.AcquireLock())
                        {
                            // load the first page
                            this.currentPage = StartPage;
                            this.pageIndex = 0;
                            // Clearing the list keeps only the pages of this pass.
                            this.GetReadPages().Clear();
                            LoadPage(this.currentPage);

                            // calc the next position
                            this.ReadInternal(null, 0, (int)offset);
                        }

                        return offset;
                    }
                    default:
                        throw new Exception(string.Format(fraD.xraI.qESJ(261062), offset, origin));
                }
            }

            /// <summary>
            /// An item's length is fixed by Close, so setting it always throws.
            /// </summary>
            public override void SetLength(long value)
            {
                throw new Exception(fraD.xraI.qESJ(260874));
            }

            /// <summary>
            /// Copies in chunks no larger than the free content space of the current page. When
            /// data remains after a page fills, it takes a page from the store, links it from the
            /// current page's epilogue, writes the new page's prefix and continues there. Nothing
            /// enters the header until Close.
            /// </summary>
            public override void Write(byte[] b, int offset, int count)
            {
                using (store.AcquireLock())
                {
                    // Debug-only check: a write at position 4 must begin with the bytes 31 and
                    // 139, which open a gzip stream.
                    if (OXk.DebugSettings.Q2kC() && verifyGzipHeader)
                    {
                        if (this.position == 4 && (b[offset] != 31 || b[offset + 1] != (byte)139))
                        {
                            throw new Exception(fraD.xraI.qESJ(261214));
                        }
                    }

                    while (count > 0)
                    {
                        // A full page gives a chunk of 0; nothing is written, and the loop goes on
                        // to link a new page.
                        int chunk = Math.Min(GetFreeSpace(), count);

                        // make sure that the current page is loaded
                        EnsureStreamPosition();
                        store.WriteToStream(b, offset, chunk);
                        this.position += chunk;

                        count -= chunk;
                        if (count <= 0)
                            break;

                        // the content size or more is written, so write the header of the next page
                        var nextPageNumber = store.AllocatePage();

                        this.GetAllocatedPages().Add(nextPageNumber);
                        // After a chunk that filled the page, the raw offset is 4088, where the
                        // epilogue belongs, so the link is written there.
                        WritePageLink(nextPageNumber);

                        StartNewPage(nextPageNumber);

                        offset += chunk;
                    }
                }
            }

            /// <summary>
            /// Free content bytes left before the 8-byte epilogue: 4096 - 4 - 8 = 4084 right after
            /// the prefix, and 0 once offset 4088 is reached.
            /// </summary>
            private int GetFreeSpace()
            {
                int pos = (int)(position % 4096);
                int free = (int)(4096 - pos - 8);

                return free;
            }

            /// <summary>
            /// Switches to the new page and writes the item Id as its 4-byte prefix. After
            /// WritePageLink, position % 4096 is 0, so the prefix lands at the page start and the
            /// offset becomes 4.
            /// </summary>
            private void StartNewPage(long nextPage)
            {
                using (store.AcquireLock()) // lock it
                {
                    pageIndex++;
                    currentPage = nextPage;

                    EnsureStreamPosition();
                    store.WriteToStream(BitConverter.GetBytes(Info.Id), 0, 4);
                    this.position += 4;
                }
            }

            /// <summary>
            /// Writes the epilogue of a page that continues: a uint with 1 in the high byte and the
            /// next page number in the low 24 bits, then 4 zero bytes. Example: page 300 gives
            /// 0x0100012C. Adding 8 to position brings the offset to 0 for the new page.
            /// </summary>
            private void WritePageLink(long nextPageNumber)
            {
                using (store.AcquireLock())
                {
                    // store where to seek for a new page
                    EnsureStreamPosition();
                    var npNumber = BitConverter.GetBytes(0x01000000u | (uint)nextPageNumber);
                    store.WriteToStream(npNumber, 0, 4);
                    byte[] cs = BitConverter.GetBytes((int)0);
                    store.WriteToStream(cs, 0, 4);
                    this.position += 8;
                }
            }

            /// <summary>
            /// Seeks the shared store stream to this stream's spot only when the stream is
            /// elsewhere, since header code and other page streams seek the same stream.
            /// </summary>
            private void EnsureStreamPosition()
            {
                long target = currentPage * 4096 + (int)(position % 4096);
                if (store.GetStreamPosition() != target)
                {
                    store.SeekStream(target, SeekOrigin.Begin);
                }
            }

            /// <summary>
            /// nextPage comes from the last loaded epilogue; pageIndex is raised together with it
            /// so that Position stays correct.
            /// </summary>
            private void LoadNextPage()
            {
                pageIndex++;
                LoadPage(nextPage);
            }

            /// <summary>
            /// Reads the full page into pageBuffer and throws when fewer than 4096 bytes come back.
            /// It then puts position on the first content byte and decodes the epilogue at offset
            /// 4088. Tag 1 means a full page linked to the page in the low 24 bits. Tag 2 marks the
            /// last page, with its content end in those bits. Any other tag throws with the item's
            /// path. Example: 0x02000394 is tag 2 with 916 content bytes.
            /// </summary>
            private void LoadPage(long page)
            {
                using (store.AcquireLock()) // lock it
                {
                    long pagePosition = page * 4096;
                    if (store.GetStreamPosition() != pagePosition)
                    {
                        store.SeekStream(pagePosition, SeekOrigin.Begin);
                    }
                    if (store.ReadFromStream(pageBuffer, 0, 4096) != 4096)
                        throw new Exception(string.Format(fraD.xraI.qESJ(260640), page));
                    // Debug-only check that the item's first content bytes are 31 and 139 when
                    // verifyGzipHeader is set.
                    if (OXk.DebugSettings.Q2kC())
                    {
                        if (verifyGzipHeader)
                        {
                            if (page == StartPage)
                            {
                                if (pageBuffer[4] != 31 || pageBuffer[5] != (byte)139)
                                    throw new Exception(fraD.xraI.qESJ(260678));
                            }
                        }
                    }

                    currentPage = page;
                    this.position = (page * 4096) + 4;  // skip the page signature prefix

                    uint a = BitConverter.ToUInt32(pageBuffer, 4088);
                    var tag = (EpilogueTag)(byte)(a >> 24);
                    var refOrEnd = (int)a & 0x00ffffff;

                    if (tag == EpilogueTag.NextPage)
                    {
                        this.pageEnd = 4084; // not the last page
                        this.nextPage = refOrEnd;
                    }
                    else if (tag == EpilogueTag.EndLocation)
                    {
                        this.pageEnd = refOrEnd; // this is the last page
                        this.nextPage = -1;
                    }
                    else throw new Exception(fraD.xraI.qESJ(260830) + hUM.aUs.r2Yj(Info.Key.Path, '/'));

                    // Each loaded page is recorded; only Seek clears the list.
                    GetReadPages().Add(currentPage);
                }
            }

            /// <summary>
            /// Writes the epilogue of the last page, commits the item and closes.
            /// </summary>
            public override void Close()
            {
                // For a Write-mode stream this finishes the item once. lastPageAdress is the
                // number of content bytes on the current page; the page's last 8 bytes get tag 2
                // with that count, the length becomes pageIndex * 4084 plus that count, and the
                // info is committed. Example: 5000 bytes fill page one with 4084 and leave 916 on
                // page two, so pageIndex 1 gives 5000. Read streams only close the base Stream.
                using (store.AcquireLock()) // lock it
                {
                    if (GetAccessMode() == AccessMode.Write)
                    {
                        if (closed)
                            return;

                        var lastPageAdress = (int)((int)(position % 4096) - 4);
                        long page = (currentPage + 1) * 4096;

                        // When the last page lies past the stream's end, the stream is extended to
                        // just before the epilogue; the two 4-byte writes then bring it to the
                        // full page.
                        if (store.GetStreamLength() < page)
                        {
                            store.SetStreamLength(page - 8);
                        }

                        // go back in position
                        store.SeekStream(page - 8, SeekOrigin.Begin);

                        byte[] epilogue = BitConverter.GetBytes((uint)(0x02000000 | lastPageAdress));

                        store.WriteToStream(epilogue, 0, 4);
                        store.WriteToStream(BitConverter.GetBytes(0), 0, 4);

                        Info.Length = (int)(pageIndex * 4084 + lastPageAdress);

                        // An item created without a write time gets the current local time.
                        if (Info.LastWriteTime == new DateTime())
                            Info.LastWriteTime = DateTime.Now;

                        // Records the write time for each folder above the item.
                        store.UpdateFolderWriteTimes(Info.Key, Info.LastWriteTime);

                        // The allocated ranges are stored reversed, together with the start page,
                        // in the item info before Commit puts it into the header.
                        var ranges = GetAllocatedPages().RangesArray;
                        Array.Reverse(ranges);
                        Info.Y2Sx(ranges);
                        Info.StartPage = StartPage;

                        // Commit replaces any existing item under the same key.
                        store.Commit(this);

                        closed = true;
                    }

                    base.Close();
                }
            }

            /// <summary>
            /// Writes e2Sq at the current store position and moves position past it; SkipSignature
            /// is its counterpart when the header is read.
            /// </summary>
            private void WriteSignature()
            {
                this.store.WriteToStream(e2Sq, 0, e2Sq.Length);
                this.position += e2Sq.Length;
            }
        }

        /// <summary>
        /// Json.NET converter that writes a CiN.Kie range, or its nullable form, as a two-element
        /// array [B29v, l29X].
        /// </summary>
        public class Via : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                if (objectType == typeof(CiN.Kie)) return true;
                else if (objectType == typeof(CiN.Kie?)) return true;
                return false;
            }

            /// <summary>
            /// Expects the reader on the array start: the three Reads move to the first number,
            /// then to the second, then to the closing bracket. Json.NET reads integers as long, so
            /// the values are unboxed as long and narrowed to int. Example: [12,3] gives new
            /// CiN.Kie(12, 3).
            /// </summary>
            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                reader.Read();
                long start = (long)reader.Value;
                reader.Read();
                long count = (long)reader.Value;
                reader.Read();
                return new CiN.Kie((int)start, (int)count);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var range = (CiN.Kie)value;
                writer.WriteStartArray();
                writer.WriteValue(range.B29v);
                writer.WriteValue(range.l29X);
                writer.WriteEndArray();
            }
        }

        /// <summary>
        /// Hands out data offsets for the export index. Each item advances the offset by 8 bytes
        /// (the CRC and length that K2FU writes) plus its length. Example: items of 100 and 50
        /// bytes get offsets 0 and 108.
        /// </summary>
        private class OffsetWriter
        {
            private long offset;

            public void WriteOffset(Kfo.Rf8 item, JsonWriter writer)
            {
                writer.WriteValue(this.offset);
                this.offset += 8 + item.Length;
            }
        }

        /// <summary>
        /// Values of the high byte of a page's epilogue, as decoded in LoadPage.
        /// </summary>
        private enum EpilogueTag : byte
        { 
            NextPage = 1, 
            EndLocation = 2 
        }

        /// <summary>
        /// Separator used by ToPathString and X2Fl; b2Fi and m2FJ always use '/'.
        /// </summary>
        private char pathSeparator = '/';
        public char E2Fo() { return this.pathSeparator; }
        public void c2FK(char a) { this.pathSeparator = a; }

        /// <summary>
        /// While true, Save does nothing; c2F2 sets it and EndBatch clears it.
        /// </summary>
        private bool batchActive = false;
        public bool E2FT() { return this.batchActive; }
        private void SetBatchActive(bool a) { this.batchActive = a; }

        public static readonly byte[] e2Sq;

        public Kf3.vfG Header { get; private set; }

        private string fileName;
        private readonly bool saveOnClose;

        private bool closed = false;
        /// <summary>
        /// Pages the stored header occupies. LoadHeader fills it from the pages it read, and
        /// SaveHeader fills it from the new header's ranges; UseHeaderPages frees these pages
        /// before the next header write.
        /// </summary>
        private readonly NfR.PfY headerPages = new NfR.PfY();
        private readonly object syncRoot = new object();
        private static readonly bool lockingEnabled;

        private readonly Stream stream;
        /// <summary>
        /// Starts true, but the constructor clears it at the end, so loading does not count as a
        /// change; Delete and Commit set it.
        /// </summary>
        private bool isDirty = true;
        

        /// <summary>
        /// Loads the header first, then prepares the stream for the mode. Write mode truncates the
        /// stream to one page, dropping earlier content, and starts with an empty header. ReadWrite
        /// keeps the content but pads a stream shorter than one page to 4096 bytes. The store ends
        /// clean, so Save writes nothing until something changes.
        /// </summary>
        public If0(Stream stream, AccessMode mode, bool saveOnClose = false)
        {
            if (stream is FileStream fs)
                this.fileName = fs.Name;

            this.accessMode = mode;
            this.stream = stream;
            this.saveOnClose = saveOnClose;

            this.LoadHeader();

            switch (mode)
            {
                case AccessMode.Read:
                    break;
                case AccessMode.Write:
                    if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
                    stream.SetLength(4096);
                    break;
                case AccessMode.ReadWrite:
                    stream.Seek(0, SeekOrigin.Begin);
                    if (stream.Length < 4096)
                        stream.SetLength(4096);
                    break;
            }

            this.isDirty = false;
        }

        /// <summary>
        /// Write mode always writes the header. ReadWrite writes it only when saveOnClose was set
        /// and something changed. A second call does nothing, and retainStream leaves the
        /// underlying stream open for the caller.
        /// </summary>
        public void Close(bool retainStream = false)
        {
            if (this.closed == true)
                return;

            if (this.h2Sr() == AccessMode.Write || (this.saveOnClose && this.h2Sr() != AccessMode.Read && this.isDirty))
            {
                this.SaveHeader();
            }

            if (!retainStream)
                this.GetStream().Close();

            this.closed = true;
        }

        public void Dispose()
        {
            this.Close();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Maps each key to a path string using the current separator.
        /// </summary>
        public IEnumerable<string> r2FM()
        {
            using (this.AcquireLock())
            {
                return this.Header.ItemKeys.Select(this.ToPathString);
            }
        }

        public IEnumerable<global::Storage.FileKey> X2FH()
        {
            using (this.AcquireLock())
            {
                return this.Header.ItemKeys;
            }
        }

        /// <summary>
        /// Describes the header itself: Id 0, one page range starting at page 0, under the key
        /// a25X. LoadHeader and CreateHeaderStream both open the header through it, and
        /// AddFreeRanges keeps page 0 out of the heap.
        /// </summary>
        public static Kfo.Rf8 Y2FD()
        {
            var info = new Kfo.Rf8();
            info.Id = 0;
            info.PageRanges = new CiN.Kie[] { new CiN.Kie(0, 1) };
            info.Key = new global::Storage.FileKey(Kf3.vfG.a25X);
            return info;
        }

        /// <summary>
        /// Uses a fresh empty header in Write mode and for a ReadWrite stream shorter than one
        /// page. Otherwise it reads the header through a page stream, LZ4 decoding and JSON. In
        /// modes that can write, the pages read are kept in headerPages so the next SaveHeader can
        /// reuse them.
        /// </summary>
        private void LoadHeader()
        {
            using (this.AcquireLock())
            {
                if (this.h2Sr() == AccessMode.Write || (this.h2Sr() == AccessMode.ReadWrite && this.GetStream().Length < 4096))
                {
                    this.Header = new Kf3.vfG();
                    return;
                }

                using (var store = new PageStream(this, If0.Y2FD(), AccessMode.Read))
                {
                    using (var lz4Stream = LZ4Legacy.Decode(store))
                    using (var reader = new StreamReader(lz4Stream))
                    using (var headreader = new JsonTextReader(reader))
                    {
                        SkipSignature(store);
                        
                        this.Header = Afi.yfX.Y25z(headreader);

                        if (this.h2Sr() != AccessMode.Read)
                        {
                            var tempHeap = new NfR.PfY();

                            // If SkipSignature seeks back, the read-page list is cleared, so the
                            // list holds the pages of the final pass through the header.
                            store.GetReadPages().ForEach(page => tempHeap.Add(page));

                            this.headerPages.c2y3(tempHeap);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads as many bytes as e2Sq holds. When the first two bytes differ from e2Sq, it seeks
        /// back to the start of content so they are read again as data. When they match, the
        /// version bytes are skipped without being compared.
        /// </summary>
        private void SkipSignature(PageStream store)
        {
            var buffer = new byte[e2Sq.Length];
            store.Read(buffer, 0, If0.e2Sq.Length);

            if (buffer[0] != e2Sq[0] || buffer[1] != e2Sq[1])
                store.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Serializes the header as JSON into an LZ4-compressed memory buffer, then copies the
        /// buffer into a header page stream. The heap is serialized before UseHeaderPages changes
        /// it, so the stored free list leaves out the header's own pages; those are tracked in
        /// headerPages instead. After the copy, the new header's page ranges become headerPages.
        /// </summary>
        private void SaveHeader()
        {
            using (tXp.aXM.Time(fraD.xraI.qESJ(223096)))
            {
                using (AcquireLock())
                {
                    using (var bufferStream = new MemoryStream())
                    {
                        using (var lz4Out = LZ4Legacy.Encode(bufferStream, leaveOpen: false))
                        {
                            using (var writer = new StreamWriter(lz4Out))
                            {
                                var serializer = new rft.MfD(writer);
                                Cfq.afu.g25F(this.Header, serializer);
                                writer.Flush();

                                bufferStream.Seek(0L, SeekOrigin.Begin);
                                Kfo.Rf8 info;
                                using (this.UseHeaderPages())
                                {
                                    using (var outStream = this.CreateHeaderStream())
                                    {
                                        bufferStream.CopyTo(outStream);

                                        info = outStream.Info;
                                    }
                                }

                                this.FlushStream();
                                this.headerPages.c2y3(info.PageRanges);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While the header is written, the heap holds only the previous header's pages, minus page
        /// 0. The new header therefore uses those pages first, and AllocatePage grows the file only
        /// if more are needed. Disposing the result passes the saved ranges back through c2y3.
        /// </summary>
        private IDisposable UseHeaderPages()
        {
            var oldRanges = FHt.jHD.c2ed(this.Header.Heap.Ranges);
            this.Header.Heap.Clear();

            this.AddFreeRanges(this.headerPages);
            this.headerPages.Clear();

            return new Disposal.DisposableAction(() => this.Header.Heap.c2y3(oldRanges), null);
        }

        /// <summary>
        /// Starts a batch and returns null if one is already active, so only the outer scope ends
        /// it. Until the returned object is disposed, Save does nothing; disposal runs EndBatch,
        /// which saves once.
        /// </summary>
        public IDisposable c2F2()
        {
            if (this.E2FT()) return null;

            this.Header.U25y();
            this.SetBatchActive(true);

            return new Disposal.DisposableAction(this.EndBatch, null); 
        }

        /// <summary>
        /// Rounds the stream length up to a whole number of pages before the header is written.
        /// Example: 10000 bytes gives 10000 / 4096 + 1 = 3 pages, so the length becomes 12288.
        /// </summary>
        private PageStream CreateHeaderStream()
        {
            if (GetStreamLength() % 4096 != 0)
            {
                long page = GetStreamLength() / 4096 + 1;
                this.SetStreamLength(page * 4096);
            }

            return new PageStream(this, If0.Y2FD(), AccessMode.Write);
        }

        /// <summary>
        /// Logs the current object's type, the member's type, the path and the error from a JSON
        /// error event.
        /// </summary>
        private void OnJsonError(object sender, Newtonsoft.Json.Serialization.ErrorEventArgs args)
        {
            Rf4.Logger.Write(fraD.xraI.qESJ(223120) + string.Format(fraD.xraI.qESJ(223208), args.CurrentObject?.GetType()) + string.Format(fraD.xraI.qESJ(223252), args.ErrorContext?.Member?.GetType()) + fraD.xraI.qESJ(223292) + args.ErrorContext?.Path + fraD.xraI.qESJ(13720) + args.ErrorContext?.Error);
        }

        /// <summary>
        /// Adds ranges to the heap but never page 0: a range starting at page 0 loses its first
        /// page, so (0, 3) becomes (1, 2) and (0, 1) adds nothing.
        /// </summary>
        private void AddFreeRanges(IEnumerable<CiN.Kie> a)
        {
            foreach (CiN.Kie range in a)
            {
                if (range.B29v == 0)
                {
                    if (range.l29X != 1)
                    this.Header.Heap.Add(new CiN.Kie(range.B29v + 1, range.l29X - 1));
                }
                else
                {
                    this.Header.Heap.Add(range);
                }
            }
        }

        /// <summary>
        /// Skipped during a batch or when nothing changed since the last save; a Read-mode store
        /// only clears the flag.
        /// </summary>
        public void Save()
        {
            if (this.E2FT()) return;

            if (!this.isDirty) return;

            if (this.h2Sr() != AccessMode.Read)
            {
                this.SaveHeader();
            }
            this.isDirty = false;
        }

        /// <summary>
        /// Takes a free page from the heap through n2yi. When that yields none, the file grows by
        /// 256 pages and the heap is asked again, now holding the new pages.
        /// </summary>
        private long AllocatePage()
        {
            using (this.AcquireLock())
            {
                var cut = this.Header.Heap.n2yi();
                if (cut.HasValue)
                    return cut.Value;

                GrowFile();

                // after growing the file, fetch the free entry again
                return this.Header.Heap.n2yi().Value;
            }
        }

        /// <summary>
        /// Counts whole pages, rounding a partial last page up, then extends the stream by 256
        /// pages and adds them as one free range. Example: length 8192 gives 2 pages, a new length
        /// of 258 * 4096 and the range (2, 256).
        /// </summary>
        private void GrowFile()
        {
            long pages = GetStreamLength() / 4096 + (GetStreamLength() % 4096 == 0 ? 0 : 1);

            this.SetStreamLength((pages + 256) * 4096);
            Header.Heap.Add(new CiN.Kie((int)pages, 256));
        }

        /// <summary>
        /// With locking off it returns null, which a using statement accepts. Monitor is reentrant
        /// on the same thread, which the nested AcquireLock calls need, for example Write calling
        /// EnsureStreamPosition calling GetStreamPosition. The lock is released when the returned
        /// object is disposed.
        /// </summary>
        private IDisposable EnterLock(object a)
        {
            if (!lockingEnabled)
                return null;

            object o = a;

            Monitor.Enter(o);

            void Exit()
            {
                Monitor.Exit(o);
            }

            return new Disposal.DisposableAction(Exit, null);
        }

        private IDisposable AcquireLock() { return this.EnterLock(this.syncRoot); }

        private Stream GetStream() { return this.stream; }

        /// <summary>
        /// Returns the file name of the stream; any stream that is not a FileStream throws
        /// InvalidOperationException.
        /// </summary>
        public string v2FB()
        {
            if (!(this.GetStream() is FileStream fs))
                throw new InvalidOperationException(fraD.xraI.qESJ(223308));

            return fs.Name;
        }

        /// <summary>
        /// This wrapper and the ones after it, down to SetStreamLength, each take the store lock
        /// around a single call on the shared stream.
        /// </summary>
        private void WriteToStream(byte[] a, int b, int c)
        {
            using (this.AcquireLock())
            {
                this.GetStream().Write(a, b, c);
            }
        }

        private int ReadFromStream(byte[] a, int b, int c)
        {
            int x;
            using (this.AcquireLock())
            {
                x = this.GetStream().Read(a, b, c);
            }

            return x;
        }

        private long SeekStream(long a, SeekOrigin b)
        {
            using (this.AcquireLock())
            {
                var res = this.GetStream().Seek(a, b);
                return res;
            }
        }

        private void FlushStream()
        {
            using (this.AcquireLock())
            {
                this.GetStream().Flush();
            }
        }

        private long GetStreamPosition()
        {
            using (this.AcquireLock())
            {
                return this.GetStream().Position;
            }
        }

        private void SetStreamPosition(long a)
        {
            using (this.AcquireLock())
            {
                this.GetStream().Position = a;
            }
        }

        private long GetStreamLength()
        {
            using (this.AcquireLock())
            {
                return this.GetStream().Length;
            }
        }

        private void SetStreamLength(long a)
        {
            using (this.AcquireLock())
            {
                this.GetStream().SetLength(a);
            }
        }

        public AccessMode h2Sr() { return this.accessMode; }
        private readonly AccessMode accessMode;

        /// <summary>
        /// Cache of folder write times, keyed by path segments joined with one fixed separator
        /// string; B2SG replaces the whole dictionary.
        /// </summary>
        public Dictionary<string, DateTime> j2S7(){ return this.folderWriteTimes; }
        public void B2SG(Dictionary<string, DateTime> a) { this.folderWriteTimes = a; }

        private Dictionary<string, DateTime> folderWriteTimes = new Dictionary<string, DateTime>();

        /// <summary>
        /// Opens a write stream for a path parsed with the store's separator. The item appears in
        /// the header only after the stream is closed.
        /// </summary>
        public Stream X2Fl(string path, DateTime? lastWriteTime = default(DateTime?))
        {
            return this.MF6q(global::Storage.FileKey.z25r(path, this.E2Fo()), lastWriteTime);
        }

        public Stream U2FR(string[] path, DateTime? lastWriteTime = default(DateTime?))
        {
            return this.MF6q(new global::Storage.FileKey(path), lastWriteTime);
        }

        /// <summary>
        /// Parses the path with '/' whatever separator is configured, and returns null when no item
        /// has that key.
        /// </summary>
        public Stream b2Fi(string path)
        {
            return this.BF6H(global::Storage.FileKey.z25r(path, '/'));
        }

        public Stream BF6H(params string[] paths) { return this.BF6H(new global::Storage.FileKey(paths)); }

        /// <summary>
        /// Finds the root child group whose name is the id in a fixed format, then returns the keys
        /// of the items in that group and its subgroups. An unknown id, or a root without child
        /// groups, gives an empty list.
        /// </summary>
        public List<global::Storage.FileKey> LF6X(Guid id)
        {
            var result = new List<global::Storage.FileKey>();
            using (this.AcquireLock())
            {
                var groups = this.Header.Root.ChildGroups;
                var g = groups == null ? null : FHt.jHD.G21f<string, hf6.TfH>(groups, id.ToString(fraD.xraI.qESJ(49976)), null);
                if (g != null)
                    If0.CollectKeys(g, result);
            }

            return result;
        }

        /// <summary>
        /// Visits each child group fully, depth first, before adding the group's own items.
        /// </summary>
        private static void CollectKeys(object a, List<global::Storage.FileKey> b)
        {
            // go through the child groups
            if (((hf6.TfH)a).ChildGroups != null)
            {
                foreach (var pair in ((hf6.TfH)a).ChildGroups)
                {
                    CollectKeys(pair.Value, b);
                }
            }

            // go through the group items
            if (((hf6.TfH)a).Items != null)
            {
                foreach (var pair in ((hf6.TfH)a).Items)
                {
                    b.Add(pair.Value.Key);
                }
            }
        }

        /// <summary>
        /// Returns the keys of root-level items whose name contains one fixed substring, or an
        /// empty list when the root has no items.
        /// </summary>
        public List<string> W2FF()
        {
            using (this.AcquireLock())
            {
                var items = this.Header.Root.Items;
                List<string> keys = items == null
                    ? null
                    : FHt.jHD.c2ed(items.Keys.Where(x => x.Contains(fraD.xraI.qESJ(202044))));
                return keys ?? new List<string>();
            }
        }

        public Kfo.Rf8 S2FS(global::Storage.FileKey a)
        {
            using (this.AcquireLock())
            {
                return this.Header.u25m(a);
            }
        }

        /// <summary>
        /// All items from Root.C25O(true), the same set MF6q scans to find the highest Id.
        /// </summary>
        public IEnumerable<Kfo.Rf8> Items
        {
            get
            {
                using (this.AcquireLock())
                {
                    return this.Header.Root.C25O(true);
                }
            }
        }

        public Dictionary<string, hf6.TfH> Groups
        {
            get
            {
                using (this.AcquireLock())
                {
                    return this.Header.Root.ChildGroups;
                }
            }
        }

        public bool C2F5(global::Storage.FileKey a)
        {
            using (this.AcquireLock())
            {
                return this.Header.I25A(a);
            }
        }

        /// <summary>
        /// Returns a read stream over an existing item, or null when the key is not in the header.
        /// </summary>
        public Stream BF6H(global::Storage.FileKey a)
        {
            using (this.AcquireLock())
            {
                var part = this.Header.u25m(a);
                return part != null ? new PageStream(this, part, AccessMode.Read) : null;
            }
        }

        /// <summary>
        /// A write stream for a new item under the key; the item replaces the old one in the header
        /// when the stream is closed.
        /// </summary>
        public Stream MF6q(global::Storage.FileKey a, DateTime? lastWriteTime = default(DateTime?))
        {
            using (this.AcquireLock())
            {
                var info = new Kfo.Rf8();
                info.Key = a;
                // Id 0 is the header's, so a new item takes one more than the highest in use.
                var id = 0;
                foreach (var item in this.Header.Root.C25O(true))
                    id = Math.Max(id, item.Id);
                // Example: with Ids 1, 4 and 2 in use, the new item gets 5; an empty store gives
                // 1.
                info.Id = id + 1;
                // Without a time, the info keeps default(DateTime), which Close replaces with the
                // current time.
                if (lastWriteTime.HasValue)
                    info.LastWriteTime = lastWriteTime.Value;
                return new PageStream(this, info, AccessMode.Write);
            }
        }

        /// <summary>
        /// With recurse, S259 removes whatever lies under the path; otherwise R25s removes only the
        /// item with that exact key. Either way the header is marked changed and is written by the
        /// next Save.
        /// </summary>
        public void Delete(string[] path, bool recurse = false)
        {
            using (this.AcquireLock())
            {
                if (recurse)
                {
                    this.Header.S259(path);
                }
                else
                {
                    this.Header.R25s(new global::Storage.FileKey(path));
                }
                this.isDirty = true;
            }
        }

        public bool N2Fy(string[] path){ return this.H2F4(new global::Storage.FileKey(path)); }
        public bool m2FJ(string path){ return this.H2F4(global::Storage.FileKey.z25r(path, '/')); }


        /// <summary>
        /// Puts the closed stream's info under its key, replacing any earlier item there, and marks
        /// the header changed.
        /// </summary>
        private void Commit(PageStream part)
        {
            using (this.AcquireLock())
            {
                var info = part.Info;

                this.Header[info.Key] = info;
                this.isDirty = true;
            }
        }

        /// <summary>
        /// Passes Path.Length - 1, so the item's own full path is left out and only its parent
        /// folders get the time. Example: a three-segment key writes two folder entries.
        /// </summary>
        private void UpdateFolderWriteTimes(global::Storage.FileKey a, DateTime b)
        {
            this.SetFolderWriteTimes(a.Path, b, a.Path.Length - 1);
        }

        /// <summary>
        /// Writes the time under one key per prefix length, from 1 to f, joining the segments with
        /// a fixed separator string; a negative c covers the whole path.
        /// </summary>
        private void SetFolderWriteTimes(string[] a, DateTime b, int c = -1)
        {
            var f = c >= 0 ? c : a.Length;

            for (int d = 0; d < f; ++d)
            {
                var e = string.Join(fraD.xraI.qESJ(29808), FHt.jHD.Y2eX<string>(a, d + 1));
                this.j2S7()[e] = b;
            }
        }

        /// <summary>
        /// Returns the folder time from the cache, otherwise the write time of an item at that
        /// path, otherwise default(DateTime). Unlike V2F6, it computes nothing for folders.
        /// </summary>
        public DateTime b2FA(string[] path)
        {
            var s = string.Join(fraD.xraI.qESJ(29808), path);
            if (this.j2S7().TryGetValue(s, out var t))
                return t;

            var e = this.Header.u25m((global::Storage.FileKey)path);
            if (e != null)
                return e.LastWriteTime;
            else
                return default;
        }

        /// <summary>
        /// Uses the same lookups as b2FA, but for a folder that is not cached it takes the latest
        /// LastWriteTime over the entries M25k returns and caches it. With no entries,
        /// DateTime.MinValue is cached.
        /// </summary>
        public DateTime V2F6(string[] path)
        {
            var c = string.Join(fraD.xraI.qESJ(29808), path);
            if (this.j2S7().TryGetValue(c, out var t))
                return t;

            var e = this.Header.u25m((global::Storage.FileKey)path);
            if (e != null)
                return e.LastWriteTime;

            var lastWriteTime = DateTime.MinValue;

            this.Header.M25k(path, false, -1).X252(x =>
            {
                if (x.LastWriteTime > lastWriteTime)
                {
                    lastWriteTime = x.LastWriteTime;
                }
            });

            this.j2S7()[c] = lastWriteTime;
            return lastWriteTime;
        }

        /// <summary>
        /// Imports every part of another indexed stream into target. z2lH parses the source index
        /// and reports where it ends; when no root comes back, the method returns false with the
        /// message from z2lH. Part offsets are taken relative to endOfHeader + 8.
        /// </summary>
        public static bool k2Fs(object source, object target, bool readAllAddressableParts, out string errorMessage)
        {
            Ofb.tfV.eim root = null;

            var info = Ofb.tfV.z2lH(source, out uint endOfHeader, out errorMessage);
            if (info != null)
                root = info.root;

            if (root == null)
                return false;

            ImportGroup(source, endOfHeader + 8u, root, target, new List<string>(), readAllAddressableParts);

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Walks the source tree depth first, child groups before parts, keeping the current folder
        /// path as a stack pushed before and popped after each child. Each part is written into the
        /// target under its full path. A part with one particular name is skipped unless blockwise
        /// is set.
        /// </summary>
        private static void ImportGroup(object sourceStream, long sourceOffset, object parentGroup, object targetStream, List<string> path, bool blockwise)
        {
            if (((Ofb.tfV.eim)parentGroup).children != null)
            {
                foreach (var group in ((Ofb.tfV.eim)parentGroup).children)
                {
                    path.Add(group.Key);

                    ImportGroup(sourceStream, sourceOffset, group.Value, targetStream, path, blockwise);

                    path.RemoveAt(path.Count - 1);
                }
            }

            if (((Ofb.tfV.eim)parentGroup).parts != null)
            {
                foreach (var part in ((Ofb.tfV.eim)parentGroup).parts)
                {
                    if (part.Key == fraD.xraI.qESJ(41770) && blockwise == false)
                        continue;


                    string[] p = new string[path.Count + 1];
                    for (int i = 0; i < path.Count; ++i)
                    { p[i] = path[i]; }
                    p[path.Count] = part.Key;

                    ((System.IO.Stream)sourceStream).Seek(part.Value + sourceOffset, SeekOrigin.Begin);

                    // Each part starts with 8 bytes, and the second uint32 is the data length that
                    // S2lV copies. This matches the CRC and length that K2FU writes before each
                    // item's data.
                    byte[] temp = new byte[8];
                    ((System.IO.Stream)sourceStream).Read(temp, 0, temp.Length);
                    var secondLength = BitConverter.ToUInt32(temp, 4);

                    // Disposing the write stream closes it, which commits the new item into the
                    // target's header.
                    using (var target = ((If0)targetStream).MF6q(new global::Storage.FileKey(p), null))
                    {
                        Ofb.tfV.S2lV(sourceStream, target, secondLength);
                    }
                }
            }
        }

        /// <summary>
        /// Exports items to a stream in this order: 4 bytes from Ofb.tfV.A2Rn, the uint32 length of
        /// an LZ4-compressed JSON index, the index itself, then the data that K2FU writes. The
        /// index gives each item its offset within that data section. initialFilter selects
        /// top-level groups only. The index pass and the data pass must visit groups and items in
        /// the same order for the offsets to match.
        /// </summary>
        public static void d2F9(object targetStream, object source, Func<string, bool> initialFilter)
        {
            ((Stream)targetStream).Write(Ofb.tfV.A2Rn, 0, 4);

            using (var memoryStream = new MemoryStream())
            {
                using (var g = LZ4Legacy.Encode(memoryStream, leaveOpen: false))
                {
                    using (Newtonsoft.Json.JsonWriter fileWriter = new JsonTextWriter(new StreamWriter(g)))
                    {
                        var offsets = new OffsetWriter();
                        using (RU0.QUQ.s2YD(fileWriter))
                        {
                            fileWriter.WritePropertyName(fraD.xraI.qESJ(223420));
                            WriteGroupIndex(((If0)source).Header.Root, fileWriter, offsets.WriteOffset, initialFilter);
                        }

                        fileWriter.Flush();

                        memoryStream.Seek(0, SeekOrigin.Begin);
                        WriteUInt32(targetStream, (uint)memoryStream.Length);
                        memoryStream.CopyTo((Stream)targetStream);
                    }
                }
            }

            // Uses the same root and filter as the index, so the data follows the index order.
            K2FU(((If0)source).Header.Root, source, targetStream, initialFilter);
        }

        /// <summary>
        /// Writes a group as nested scopes: a section naming the child groups, present only when
        /// any pass the filter, then a section of items whose values come from writeItem. Child
        /// groups come before items, the same order K2FU and OffsetWriter rely on.
        /// </summary>
        private static void WriteGroupIndex(object source, object writer, PHd.dHq<Kfo.Rf8, JsonWriter> writeItem, Func<string, bool> initialFilter)
        {
            var jsonWriter = (JsonWriter)writer;
            using (RU0.QUQ.s2YD(writer))
            {
                if (((hf6.TfH)source).ChildGroups != null)
                {
                    IEnumerable<KeyValuePair<string, hf6.TfH>> children;
                    if (initialFilter == null)
                        children = ((hf6.TfH)source).ChildGroups;
                    else
                        children = ((hf6.TfH)source).ChildGroups.Where(pair => initialFilter(pair.Key));

                    if (FHt.jHD.F2en(children))
                    {
                        jsonWriter.WritePropertyName(fraD.xraI.qESJ(53278));
                        using (RU0.QUQ.s2YD(writer))
                        {
                            foreach (var child in children)
                            {
                                jsonWriter.WritePropertyName(child.Key, true);
                                WriteGroupIndex(child.Value, writer, writeItem, null);
                            }
                        }
                    }
                }

                if (((hf6.TfH)source).Items != null)
                {
                    jsonWriter.WritePropertyName(fraD.xraI.qESJ(223432));
                    using (RU0.QUQ.s2YD(writer))
                    {
                        foreach (var item in ((hf6.TfH)source).Items)
                        {
                            jsonWriter.WritePropertyName(item.Key, true);
                            writeItem(item.Value, jsonWriter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each item as its Crc32, its length and its content, read back through BF6H,
        /// recursing into child groups before the group's own items. Only the top level applies
        /// initialFilter. Each item takes 8 + Length bytes, which matches the count in
        /// OffsetWriter.
        /// </summary>
        public static void K2FU(object source, object store, object target, Func<string, bool> initialFilter)
        {
            var partStore = (If0)store;
            var output = (Stream)target;

            IEnumerable<KeyValuePair<string, hf6.TfH>> children;
            if (initialFilter == null)
                children = ((hf6.TfH)source).ChildGroups;
            else
                children = ((hf6.TfH)source).ChildGroups?.Where(group => initialFilter(group.Key));

            if (children != null)
                foreach (var group in children)
                {
                    K2FU(group.Value, partStore, output, null);
                }

            if (((hf6.TfH)source).Items != null)
                foreach (var part in ((hf6.TfH)source).Items)
                {
                    WriteUInt32(output, part.Value.Crc32);
                    WriteUInt32(output, (uint)part.Value.Length);
                    using (var st = partStore.BF6H(part.Value.Key))
                        st.CopyTo(output);
                }
        }

        /// <summary>
        /// Writes the value's 4 bytes in BitConverter order, which is the machine's byte order.
        /// </summary>
        private static void WriteUInt32(object target, uint value)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            ((Stream)target).Write(bytes, 0, 4);
        }
    }
}
