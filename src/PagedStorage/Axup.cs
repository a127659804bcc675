/*
 * Stores several named files inside one seekable stream that is cut into 4096-byte pages. Page 0
 * holds the serialized entry index, and each file is a chain of pages that starts at the page
 * recorded in its entry. Every page begins with the owning file's 4-byte id, carries up to 4084
 * data bytes, and ends with an 8-byte epilogue: a tag and a value that either link to the next
 * page or give the byte count used on the last page. Files are written one after another through
 * PageStream, which takes new pages from the archive's shared nextFreePage counter, and the index
 * is only written to page 0 when the archive is closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.IO;
using CmB;
using PagedStorage.Entries;
using PagedStorage.Indexing;

namespace PagedStorage
{
    public partial class PagedArchive : IDisposable, lVK.IStreamCreator
    {
        private EntryIndex index;
        /// <summary>
        /// Next unallocated page number. CreateFile and every PageStream writing a new page take
        /// from it, so pages are handed out in increasing order across all files.
        /// </summary>
        private int nextFreePage;
        private readonly Stream baseStream;
        private readonly AccessMode accessMode;

        /// <summary>
        /// Read mode loads the index from page 0 and returns at once. Write mode starts an empty
        /// index and reserves page 0. ReadWrite throws, and any other mode returns with no index at
        /// all.
        /// </summary>
        public PagedArchive(Stream stream, AccessMode mode)
        {
            baseStream = stream;
            accessMode = mode;

            switch (mode)
            {
                case AccessMode.Read:
                    baseStream = stream;
                    LoadHeader();
                    return;

                case AccessMode.Write:
                    baseStream = stream;
                    index = new EntryIndex();
                    break;

                case AccessMode.ReadWrite:
                    throw new Exception("Not supported");

                default:
                    return;
            }

            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }

            // Truncates whatever the stream held to a single empty header page, so writing always
            // starts a fresh archive.
            stream.SetLength(4096);
            nextFreePage = 1;
        }

        /// <summary>
        /// The index exists only in memory until SaveHeader runs here, so an archive written but
        /// never closed has no readable page 0. Dispose calls this with the default, which also
        /// closes the underlying stream.
        /// </summary>
        public void Close(bool retainStream = false)
        {
            if (this.Mode == AccessMode.Write)
            {
                this.SaveHeader();
            }

            if (!retainStream)
            {
                this.Data.Close();
            }
        }

        public void Dispose()
        {
            Close();
            GC.SuppressFinalize(this);
        }

        public IEnumerable<string> FileNames
        {
            get { return index.Names; }
        }

        private void LoadHeader()
        {
            var header = (kmo)global::Quaratia.Platform.ObjectPersistence.Load(new PageStream(0, this, 0), 96d, false);
            index = new EntryIndex();
            // The loaded header object is handed to a new index rather than assigned, so the
            // index's own method decides how entries are rebuilt from it.
            index.lmEk(header);
        }

        private void SaveHeader()
        {
            kmo header = index.cmEP();
            // The header is written as file id 0 starting at page 0. If it outgrows 4084 bytes, it
            // chains on to pages taken after every file already written.
            var stream = new PageStream(0, this, 0);
            global::Quaratia.Platform.ObjectPersistence.Save(header, stream, iNq.lN7.WTbJ());
            stream.Close();
        }

        public Stream Data
        {
            get { return baseStream; }
        }

        public AccessMode Mode
        {
            get { return accessMode; }
        }

        public pxHW.oxHD CreateFile(string name, DateTime? lastModified = null)
        {
            // Byte offset of the page this file will start on, for example nextFreePage 3 gives
            // 12288. The stream is lengthened first so that the seek in PageStream's constructor
            // lands inside it.
            var location = nextFreePage * 4096L;
            
            if (Data.Length < location)
            {
                Data.SetLength(location);
            }

            // Takes the lowest unused id and claims the current free page. An existing entry with
            // the same name is replaced in the name map by this one.
            var fileInfo = new ArchiveEntry()
            {
                Id = index.NextFreeId(),
                Name = name,
                Page = nextFreePage++
            };

            index.Add(fileInfo);

            return new PageStream(fileInfo.Id, this, fileInfo.Page);
        }

        public Stream CreateStream(VV5.HVg path, DateTime? lastModified = null)
        {
            // Only the last path segment is used, so paths that differ only in their directories
            // map to the same entry.
            return this.CreateFile(path.Path.Last(), lastModified);
        }

        public pxHW.oxHD OpenFile(string name)
        {
            // A missing name gives a null stream rather than an exception.
            var fileInfo = index.Find(name);

            if (fileInfo == null)
            {
                return null;
            }

            return new PageStream(fileInfo.Id, this, fileInfo.Page);
        }

        public Stream OpenPath(params string[] path)
        {
            return this.OpenFile(path.Last());
        }

        public Stream OpenPath(VV5.HVg path)
        {
            return this.OpenPath(path.Path);
        }

        private enum EpilogueTag : int
        {
            /// <summary>
            /// The value that follows is the number of the file's next page. LoadPage requires it
            /// to be greater than the current page.
            /// </summary>
            NextPage = 1,
            /// <summary>
            /// The value that follows is the count of data bytes on this last page, from 0 to 4084.
            /// </summary>
            EndLocation = 2
        }

        private partial class PageStream : pxHW.oxHD
        {
            private readonly int fileId;
            private readonly PagedArchive owner;
            private readonly int firstPage;
            /// <summary>
            /// In read mode this is the loaded page. In write mode it is the page the next bytes go
            /// to.
            /// </summary>
            private long currentPage;
            /// <summary>
            /// Only position % 4096 is relied on, as the byte offset inside currentPage. After
            /// StartNewPage the higher part still counts from the earlier page.
            /// </summary>
            private long position;
            /// <summary>
            /// Number of pages left behind, so that Position can add 4084 for each whole page.
            /// </summary>
            private long pagesPassed;
            private long pageDataEnd;
            private readonly byte[] pageBuffer = new byte[4096];
            /// <summary>
            /// Set to -1 when the loaded page carries EndLocation, which marks the end of the
            /// chain.
            /// </summary>
            private int nextPage;

            public PageStream(int fileId, PagedArchive owner, int firstPage)
            {
                this.fileId = fileId;
                this.owner = owner;
                this.firstPage = firstPage;

                if (owner.Mode == AccessMode.Read)
                {
                    LoadPage(firstPage);
                    return;
                }

                // A new file's first page starts with its id, as StartNewPage does for the pages
                // that follow.
                currentPage = firstPage;
                position = firstPage * 4096L;
                SeekToPosition();
                owner.Data.Write(BitConverter.GetBytes(fileId), 0, 4);
                position += 4;
            }

            public override long Length
            {
                get
                {
                    if (owner.Mode == AccessMode.Write)
                    {
                        throw new Exception("");
                    }

                    // Entries keep no length, so this is the data of the loaded page: 4084 bytes
                    // for a page that links on, else the end location from its epilogue.
                    return nextPage != -1 ? 4084L : pageDataEnd;
                }
            }

            public override void Close()
            {
                if (owner.Mode == AccessMode.Write)
                {
                    // The last page is closed with the end location, the count of data bytes after
                    // the 4-byte id, in its final 8 bytes; LoadPage reads it back as pageDataEnd.
                    int used = (int)(position % 4096) - 4;
                    owner.Data.Seek(currentPage * 4096 + 4088, SeekOrigin.Begin);
                    owner.Data.Write(BitConverter.GetBytes((int)EpilogueTag.EndLocation), 0, 4);
                    owner.Data.Write(BitConverter.GetBytes(used), 0, 4);
                }

                base.Close();
            }

            /// <summary>
            /// Rebuilds the absolute offset from currentPage and the in-page offset. It skips the
            /// Seek when the base stream is already there.
            /// </summary>
            private void SeekToPosition()
            {
                var newPosition = currentPage * 4096 + (int)(position % 4096);

                if (owner.Data.Position != newPosition)
                {
                    owner.Data.Seek(newPosition, SeekOrigin.Begin);
                }
            }

            private void MoveToNextPage()
            {
                pagesPassed++;

                this.LoadPage(this.nextPage);
            }

            private void LoadPage(int page)
            {
                // Reads the whole page, so the id, the data and the epilogue are all in
                // pageBuffer. The position is then set just past the 4-byte id.
                long pageStart = page * 4096L;
                if (this.owner.Data.Position != pageStart)
                {
                    this.owner.Data.Seek(pageStart, SeekOrigin.Begin);
                }
                if (this.owner.Data.Read(this.pageBuffer, 0, 4096) < 4096L)
                {
                    throw new Exception(string.Format("", page));
                }
                this.currentPage = page;
                this.position = page * 4096L + 4L;
                EpilogueTag epilogueTag = (EpilogueTag)BitConverter.ToInt32(this.pageBuffer, 4088);
                int epilogueValue = BitConverter.ToInt32(this.pageBuffer, 4092);
                if (epilogueTag == EpilogueTag.NextPage)
                {
                    // Requiring a strictly larger next page means a chain can never loop back on
                    // itself.
                    if (epilogueValue <= page)
                    {
                        throw new Exception("");
                    }
                    this.pageDataEnd = 4084L;
                    this.nextPage = epilogueValue;
                }
                else if (epilogueTag == EpilogueTag.EndLocation)
                {
                    if (epilogueValue < 0 || epilogueValue > 4084)
                    {
                        throw new Exception("");
                    }
                    this.pageDataEnd = epilogueValue;
                    this.nextPage = -1;
                }
                else
                {
                    throw new Exception("");
                }
            }

            public override bool CanRead
            {
                get { return owner.Mode == AccessMode.Read || owner.Mode == AccessMode.ReadWrite; }
            }

            public override bool CanSeek
            {
                // The header stream, id 0, is never seekable, even when reading.
                get { return fileId != 0 && owner.Mode == AccessMode.Read; }
            }

            public override bool CanWrite
            {
                get { return owner.Mode == AccessMode.ReadWrite || owner.Mode == AccessMode.Write; }
            }

            public override void Flush()
            {
                owner.Data.Flush();
            }

            public override long Position
            {
                get
                {
                    if (owner.Mode != AccessMode.Write)
                    {
                        // Example: with pagesPassed 1 and an in-page offset of 104, this gives
                        // 4084 + 100 = 4184.
                        return this.pagesPassed * 4084L + (int)((int)(position % 4096L) - 4L);
                    }
                    else
                    {
                        throw new Exception("");
                    }
                }

                set
                {
                    throw new Exception("");
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return ReadCore(buffer, offset, count);
            }

            private int ReadCore(byte[] buffer, int offset, int count)
            {
                int pageOffset = (int)(position % 4096L);
                // Data bytes left on this page. With pageDataEnd 10 and an in-page offset of 4, 10
                // are left.
                int length = (int)(pageDataEnd - pageOffset + 4L);

                if (count < length)
                {
                    position += count;

                    // A null buffer makes this a skip, advancing without copying. Seek relies on
                    // this.
                    if (buffer == null)
                    {
                        return count;
                    }

                    Array.Copy(pageBuffer, pageOffset, buffer, offset, count);
                    base.Read(buffer, offset, count);
                    return count;
                }

                if (buffer != null)
                {
                    Array.Copy(pageBuffer, pageOffset, buffer, offset, length);
                }

                position += length;

                // On the last page the read returns short. Once the data is used up, it returns 0.
                if (nextPage < 0)
                {
                    return length;
                }

                // This branch also runs when count equals the bytes left. It then moves to the
                // next page and the recursive call reads 0 more.
                MoveToNextPage();

                var total = length + this.ReadCore(buffer, offset + length, count - length);

                if (buffer != null)
                {
                    base.Read(buffer, offset, total);
                }

                return total;
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                if (origin == SeekOrigin.Begin)
                {
                    // Seeking is done by reloading the first page and reading forward, discarding
                    // the bytes. Its cost grows with the offset.
                    currentPage = firstPage;
                    pagesPassed = 0L;
                    LoadPage(firstPage);
                }
                else
                {
                    throw new Exception("");
                }

                ReadCore(null, 0, (int)offset);

                return offset;
            }

            public override void SetLength(long value)
            {
                throw new Exception("");
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                int localOffset = (int)(position % 4096);
                // Room left before the 8-byte epilogue. On a fresh page, at offset 4, this is
                // 4084.
                int length = (int)(4096 - localOffset - 8);

                int required = Math.Min(length, count);

                SeekToPosition();
                owner.Data.Write(buffer, offset, required);
                base.Write(buffer, offset, required);
                position += required;

                // Example: 5000 bytes written to a fresh page put 4084 here, link to a new page,
                // and write the remaining 916 after that page's id.
                if (count > length)
                {
                    // EndPage records owner.nextFreePage as the link without claiming it, and
                    // StartNewPage then claims that same number. The two must run back to back, or
                    // the link points at the wrong page.
                    EndPage();
                    StartNewPage();
                    Write(buffer, offset + required, count - required);
                }
            }

            private void StartNewPage()
            {
                pagesPassed++;

                currentPage = owner.nextFreePage++;

                SeekToPosition();

                owner.Data.Write(BitConverter.GetBytes(fileId), 0, 4);

                // The epilogue left the in-page offset at 4096, which is 0 on the new page. Adding
                // the id makes it 4.
                position += 4;
            }

            private void EndPage()
            {
                int followingPage = owner.nextFreePage;

                SeekToPosition();

                owner.Data.Write(BitConverter.GetBytes((int)EpilogueTag.NextPage), 0, 4);

                owner.Data.Write(BitConverter.GetBytes(followingPage), 0, 4);

                position += 8;
            }
        }
    }
}

namespace PagedStorage.Indexing
{
    public partial class EntryIndex
    {
        /// <summary>
        /// Both maps hold the same entries, keyed by name and by id. Add and the setter update both
        /// together.
        /// </summary>
        private readonly Dictionary<string, ArchiveEntry> entriesByName;
        private readonly SortedDictionary<int, ArchiveEntry> entriesById;

        public EntryIndex()
        {
            entriesByName = new Dictionary<string, ArchiveEntry>();
            entriesById = new SortedDictionary<int, ArchiveEntry>();
        }

        public IEnumerable<string> Names
        {
            get { return entriesByName.Keys; }
        }

        public void Add(ArchiveEntry fileInfo)
        {
            entriesByName[fileInfo.Name] = fileInfo;
            entriesById[fileInfo.Id] = fileInfo;
        }

        public void Remove(ArchiveEntry fileInfo)
        {
            entriesByName.Remove(fileInfo.Name);
            entriesById.Remove(fileInfo.Id);
        }

        public void RemoveByName(string name)
        {
            // A name that is not present throws from the dictionary indexer, unlike Find, which
            // gives null.
            var element = entriesByName[name];
            entriesByName.Remove(name);
            entriesById.Remove(element.Id);
        }

        public ArchiveEntry Find(string name)
        {
            return Wgh.zgc.jT4N<string, ArchiveEntry>(entriesByName, name, null);
        }

        public ArchiveEntry this[string name]
        {
            get => Find(name);
            set
            {
                entriesByName[name] = value;
                entriesById[value.Id] = value;
            }
        }

        public ArchiveEntry this[int id]
        {
            get => Wgh.zgc.jT4N<int, ArchiveEntry>(entriesById, id, null);
        }

        /// <summary>
        /// Returns the smallest id from 1 upward that is not in use, so 0 stays free for the header
        /// stream. Example: ids {1, 2, 4} give 3, and removed ids are reused.
        /// </summary>
        public int NextFreeId()
        {
            int i = 1;

            while (true)
            {
                if (!entriesById.ContainsKey(i))
                {
                    return i;
                }

                i++;
            }
        }
    }
}

namespace PagedStorage.Entries
{
    public class ArchiveEntry
    {
        private string name;
        private int id;
        private int page;
        private int length;

        /// <summary>
        /// -1 marks an id and length that have not been assigned. CreateFile sets Id and Page but
        /// leaves Length at -1.
        /// </summary>
        public ArchiveEntry()
        {
            Id = -1;
            Name = "";
            Length = -1;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Page is the first page of the file's chain, where its id and first data bytes are
        /// stored.
        /// </summary>
        public int Page
        {
            get { return page; }
            set { page = value; }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }
    }
}
