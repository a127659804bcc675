/*
 * Reads and writes one stored item as a chain of pages inside the container's single base stream,
 * and adds the container's path-based open, lookup, delete and modified-time helpers. Each page
 * starts with the 4-byte item id and holds up to fileBlockSize - 12 data bytes. It ends with an
 * 8-byte epilogue whose first word packs an EpilogueTag in the top byte and a 24-bit value: the
 * next page number, or the data byte count of the last page. Readers follow the links through
 * LoadPage. Writers fill a page, allocate and link the next, and Close writes the final epilogue
 * and commits the item's ItemInfo into the header.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quaratia.IO;

namespace Quaratia.RP.PlatformSpecific.Windows
{
    public partial class StructuredContainer
    {
        [DebuggerDisplay("{GetType().Name} - {Info.Key}")]
        private partial class ContainerStream : Stream
        {
            /// <summary>
            /// The mode this stream was opened in. It alone decides CanSeek and whether Close
            /// commits, while CanRead and CanWrite follow the container's mode.
            /// </summary>
            private readonly AccessMode accessMode;
            private readonly long startPage;
            /// <summary>
            /// Pages allocated while writing. Close stores them in Info in reversed order.
            /// </summary>
            private readonly RangeHeap pageRanges;
            private readonly ItemInfo info;
            private readonly StructuredContainer container;

            // Keep track of where we really are
            private long currentLogicalPage;

            // The absolute position in the container stream, not the logical position in the item
            private long currentEOP;
            /// <summary>
            /// Zero-based index of the current page within the item's chain, not a byte offset.
            /// Position and Close multiply it by the per-page capacity of fileBlockSize - 12 bytes.
            /// </summary>
            private long logicalPositionInStream;
            /// <summary>
            /// Data bytes in the loaded page. This is the full fileBlockSize - 12 when another page
            /// follows, otherwise the byte count from the EndLocation epilogue.
            /// </summary>
            private long logicalLength;
            /// <summary>
            /// Copy of the whole loaded page, id and epilogue included, so offsets into it are page
            /// offsets taken from currentEOP % fileBlockSize.
            /// </summary>
            private readonly byte[] internalBlock;
            /// <summary>
            /// Page number linked from the loaded page, or -1 once the last page of the chain has
            /// been loaded.
            /// </summary>
            private int nextAbsBlock;
            /// <summary>
            /// Every page loaded since the last Seek, in order. LoadHeader uses it to learn which
            /// pages the stored header occupies.
            /// </summary>
            private readonly List<long> seekEntries;
            /// <summary>
            /// Pages loaded since the last Seek, used to reject a link that points back into the
            /// chain and would loop forever.
            /// </summary>
            private readonly HashSet<long> visitedPages = new HashSet<long>();
            private readonly bool expectCompressed;
            private static readonly string[] fileCacheMinBlocks = { "app.js", "edit.js", "index.html", "preview.js" };
            /// <summary>
            /// Set after the first commit so that a repeated Close in write mode does nothing.
            /// </summary>
            private bool committed;

            private AccessMode AccessMode => accessMode;

            private long StartPage => startPage;

            private RangeHeap PageRanges => pageRanges;

            public ItemInfo Info => info;

            public List<long> SeekEntries => seekEntries;

            /// <summary>
            /// Writes headerSignature at the base stream's current position without seeking, and
            /// advances currentEOP by its length.
            /// </summary>
            private void WriteSignature()
            {
                container.Write(headerSignature, 0, headerSignature.Length);
                currentEOP += headerSignature.Length;
            }

            /// <summary>
            /// The page comes from currentLogicalPage and only the remainder of currentEOP is used.
            /// That is why StartNewPage can switch pages without resetting currentEOP: after a page
            /// link the remainder is 0, so the cursor lands at the start of the new page.
            /// </summary>
            private void SeekToCurrent()
            {
                int blockOffset = (int)(currentEOP % fileBlockSize);
                long position = currentLogicalPage * fileBlockSize + blockOffset;
                if (container.StreamPosition != position)
                {
                    container.SeekStream(position, SeekOrigin.Begin);
                }
            }

            /// <summary>
            /// Callers must first check that nextAbsBlock is not -1.
            /// </summary>
            private void ReadNextPage()
            {
                logicalPositionInStream++;
                LoadPage(nextAbsBlock);
            }

            /// <summary>
            /// Reads one whole page into internalBlock and decodes its epilogue. Example with
            /// 4096-byte pages: an epilogue word whose top byte is 2 and whose low 24 bits are 100
            /// sets logicalLength to 100 and nextAbsBlock to -1, ending the chain.
            /// </summary>
            private void LoadPage(long absBlock)
            {
                using (container.AcquireMutex())
                {
                    long pos = absBlock * fileBlockSize;
                    if (container.StreamPosition != pos)
                    {
                        container.SeekStream(pos, SeekOrigin.Begin);
                    }

                    // A short read, such as a page past the end of the file, fails the whole read
                    // instead of returning partial data.
                    if (container.Read(internalBlock, 0, (int)fileBlockSize) < fileBlockSize)
                    {
                        throw new Exception($"Couldn't read block {absBlock} successfully");
                    }

                    // With debug checks on, the first page of an item expected to be compressed
                    // must carry two fixed marker bytes right after the 4-byte id.
                    if (DebugChecks.IsEnabled())
                    {
                        if (expectCompressed)
                        {
                            if (absBlock == StartPage)
                            {
                                if (internalBlock[4] != 0x1f ||
                                    internalBlock[5] != 0x8b)
                                {
                                    throw new Exception("Expected an LZ4 Stream, this file is corrupt.");
                                }
                            }
                        }
                    }

                    currentLogicalPage = absBlock;

                    // Jump past the ID
                    currentEOP = absBlock * fileBlockSize + 4;

                    // The next subblock address tag and byte count are stored in the last 8 bytes of the sector
                    uint tag = BitConverter.ToUInt32(internalBlock, (int)(fileBlockSize - 8));

                    // The top byte selects the tag and the low 24 bits hold its value, so page
                    // numbers and byte counts above 16,777,215 cannot be stored.
                    EpilogueTag tagId = (EpilogueTag)(byte)(tag >> 24);
                    int value = (int)tag & 0x00ffffff;

                    // Recording this page before the link check also catches a page that links to
                    // itself.
                    visitedPages.Add(absBlock);

                    if (tagId == EpilogueTag.NextPage)
                    {
                        // A link must name a page that lies wholly inside the base stream and has
                        // not been loaded since the last Seek.
                        if ((value + 1L) * fileBlockSize > container.StreamLength || visitedPages.Contains(value))
                        {
                            throw new InvalidDataException($"Invalid page link {value} in block {absBlock}");
                        }

                        logicalLength = fileBlockSize - 4 - 8;
                        nextAbsBlock = value;
                    }
                    else if (tagId == EpilogueTag.EndLocation)
                    {
                        // The last page's byte count cannot exceed the page capacity of
                        // fileBlockSize - 12.
                        if (value > fileBlockSize - 4 - 8)
                        {
                            throw new InvalidDataException($"Invalid data length {value} in block {absBlock}");
                        }

                        logicalLength = value;
                        nextAbsBlock = -1;
                    }
                    else
                    {
                        throw new Exception("Missing data type at " + PathHelper.ToPathString(Info.Key.Path, '/'));
                    }

                    // Recorded on every load, including the reload after Seek clears the list.
                    SeekEntries.Add(currentLogicalPage);
                }
            }

            /// <summary>
            /// Follows the container's access mode, not this stream's own mode.
            /// </summary>
            public override bool CanRead
            {
                get
                {
                    if (container.Access == AccessMode.Read)
                    {
                        return true;
                    }

                    return container.Access == AccessMode.ReadWrite;
                }
            }

            /// <summary>
            /// Only read-mode streams can seek, because seeking replays the page chain from the
            /// start page.
            /// </summary>
            public override bool CanSeek => accessMode == AccessMode.Read;

            public override bool CanWrite
            {
                get
                {
                    if (container.Access == AccessMode.Write)
                    {
                        return true;
                    }

                    return container.Access == AccessMode.ReadWrite;
                }
            }

            public override void Flush()
            {
                container.FlushStream();
            }

            /// <summary>
            /// Throws when the container is write-only. Otherwise it uses the length stored in Info
            /// when that is set.
            /// </summary>
            public override long Length
            {
                get
                {
                    using (container.AcquireMutex())
                    {
                        if (container.Access == AccessMode.Write)
                        {
                            throw new Exception("SetLength is not supported on this stream");
                        }

                        if (Info.Length >= 0)
                        {
                            return Info.Length;
                        }

                        // Without a stored length, only the loaded page is known: a page with a
                        // successor reports one page's capacity, and a last page reports its own
                        // byte count.
                        return nextAbsBlock != -1 ? fileBlockSize - 4 - 8 : logicalLength;
                    }
                }
            }

            public override long Position
            {
                get
                {
                    using (container.AcquireMutex())
                    {
                        if (container.Access == AccessMode.Write)
                        {
                            throw new Exception("SetLength is not supported on this stream");
                        }

                        // Example with 4096-byte pages: on the third page (logicalPositionInStream
                        // 2), with currentEOP % 4096 equal to 104, the result is 2 * 4084 + 100 =
                        // 8268.
                        int blockOffset = (int)(currentEOP % fileBlockSize - 4);
                        return logicalPositionInStream * (fileBlockSize - 4 - 8) + blockOffset;
                    }
                }
                set
                {
                    Seek(value, SeekOrigin.Begin);
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                return InternalRead(buffer, offset, count);
            }

            /// <summary>
            /// Copies from the loaded page. When the request runs past it, the method moves to the
            /// next page and recurses for the rest, so each page crossed adds one call level. A
            /// null buffer skips the copies but still advances the cursor, which Seek relies on. It
            /// returns fewer bytes than asked only when the last page runs out, and 0 once at its
            /// end.
            /// </summary>
            private int InternalRead(byte[] buffer, int offset, int count)
            {
                using (container.AcquireMutex())
                {
                    int blockOffset = (int)(currentEOP % fileBlockSize);
                    // The + 4 cancels the id bytes counted in blockOffset. Example: on a fresh
                    // page blockOffset is 4, so remaining equals logicalLength; after reading 1000
                    // bytes of a 4084-byte page, blockOffset is 1004 and remaining is 3084.
                    int remaining = (int)(logicalLength - blockOffset + 4);

                    // if wanting to read more than what still remains...
                    if (count >= remaining)
                    {
                        // read what still remains
                        if (buffer != null)
                        {
                            Array.Copy(internalBlock, blockOffset, buffer, offset, remaining);
                        }

                        // currentEOP now sits at the end of this page's data.
                        currentEOP += remaining;
                        if (nextAbsBlock < 0)
                        {
                            return remaining;
                        }

                        // Loads the linked page, then reads the rest into the buffer just past
                        // what was already copied.
                        ReadNextPage();
                        return remaining + InternalRead(buffer, offset + remaining, count - remaining);
                    }
                    else
                    {
                        currentEOP += count;

                        if (buffer != null)
                        {
                            Array.Copy(internalBlock, blockOffset, buffer, offset, count);
                        }

                        return count;
                    }
                }
            }

            /// <summary>
            /// Supports only SeekOrigin.Begin. It reloads the start page with fresh bookkeeping and
            /// reads forward offset bytes without copying them, so its cost grows with offset.
            /// </summary>
            public override long Seek(long offset, SeekOrigin origin)
            {
                if (!CanSeek)
                {
                    throw new NotSupportedException("Seek is not supported on this stream");
                }

                if (origin == SeekOrigin.Begin)
                {
                    using (container.AcquireMutex())
                    {
                        currentLogicalPage = StartPage;
                        logicalPositionInStream = 0;
                        // Clearing both lists lets the chain be walked again without the loop
                        // check tripping on pages already seen.
                        SeekEntries.Clear();
                        visitedPages.Clear();
                        LoadPage(currentLogicalPage);
                        InternalRead(null, 0, (int)offset);
                        return offset;
                    }
                }

                throw new Exception($"Cannot seek offset {offset} relative to {origin}");
            }

            public override void SetLength(long value)
            {
                throw new Exception("SetLength is not supported on this stream");
            }

            /// <summary>
            /// Fills the current page up to its epilogue. Whenever bytes are left, it allocates a
            /// page, links it from the full page and starts it with the item id. Example: writing
            /// 5000 bytes from offset 4 of a fresh 4096-byte page puts 4084 bytes on the first page
            /// and 916 on a newly allocated second one. The final page's epilogue is left for
            /// Close.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int length)
            {
                using (container.AcquireMutex())
                {
                    // With debug checks on and currentEOP at 4, the buffer must begin with the
                    // same two marker bytes that LoadPage checks on an item's first page.
                    if (DebugChecks.IsEnabled())
                    {
                        if (expectCompressed && currentEOP == 4)
                        {
                            if (buffer[offset] != 0x1f || buffer[offset + 1] != 0x8b)
                            {
                                throw new Exception("SHOULD SHOULD!");
                            }
                        }
                    }

                    while (length > 0)
                    {
                        // A page that is exactly full yields 0 here, and the loop then only moves
                        // on to a new page.
                        int amountToWrite = Math.Min(BlockRemaining(), length);
                        // Re-seeks on every pass, because all open streams share the base stream's
                        // position.
                        SeekToCurrent();
                        container.Write(buffer, offset, amountToWrite);
                        currentEOP += amountToWrite;
                        length -= amountToWrite;
                        // A link is written only when more bytes follow, so the last page keeps
                        // its epilogue free for Close.
                        if (length > 0)
                        {
                            long page = container.AllocatePage();
                            PageRanges.Add(page);
                            // The link goes in before StartNewPage because it is written at the
                            // cursor, which still sits at the old page's epilogue.
                            WriteNextPageLink(page);
                            StartNewPage(page);
                            offset += amountToWrite;
                        }
                    }
                }
            }

            /// <summary>
            /// Bytes left before the 8-byte epilogue. Example: with currentEOP % 4096 at 1004, this
            /// is 4096 - 1004 - 8 = 3084.
            /// </summary>
            private int BlockRemaining()
            {
                int blockOffset = (int)(currentEOP % fileBlockSize);
                return (int)(fileBlockSize - blockOffset - 8);
            }

            /// <summary>
            /// Writes the item id as the first 4 bytes of the new page. It relies on currentEOP's
            /// remainder already being 0 after the link was written.
            /// </summary>
            private void StartNewPage(long page)
            {
                using (container.AcquireMutex())
                {
                    logicalPositionInStream++;
                    currentLogicalPage = page;
                    SeekToCurrent();
                    container.Write(BitConverter.GetBytes(Info.Id), 0, 4);
                    currentEOP += 4;
                }
            }

            /// <summary>
            /// Writes the NextPage tag and the page number into the epilogue's first word and zeros
            /// the second word, leaving currentEOP's remainder at 0.
            /// </summary>
            private void WriteNextPageLink(long page)
            {
                using (container.AcquireMutex())
                {
                    SeekToCurrent();
                    byte[] buffer = BitConverter.GetBytes(((uint)EpilogueTag.NextPage << 24) | (uint)page);
                    container.Write(buffer, 0, 4);
                    container.Write(BitConverter.GetBytes(0), 0, 4);
                    currentEOP += 8;
                }
            }

            /// <summary>
            /// In write mode, the first Close writes the last page's EndLocation epilogue, sets
            /// Info's length, time and page ranges, and commits Info into the container header.
            /// Later calls return at once. Streams in other modes just run Stream.Close.
            /// </summary>
            public override void Close()
            {
                using (container.AcquireMutex())
                {
                    if (accessMode == AccessMode.Write)
                    {
                        if (committed)
                        {
                            return;
                        }

                        // The data byte count on the last page. With 916 bytes there, currentEOP %
                        // 4096 is 920 and offset is 916.
                        int offset = (int)(currentEOP % fileBlockSize - 4);
                        long position = (currentLogicalPage + 1) * fileBlockSize;
                        // If the base stream ends before this page does, its length is set to just
                        // before the epilogue, so the 8 bytes written next extend it to a whole
                        // page.
                        if (container.StreamLength < position)
                        {
                            container.StreamLength = position - 8;
                            container.SeekStream(position - 8, SeekOrigin.Begin);
                        }
                        else
                        {
                            container.SeekStream(position - 8, SeekOrigin.Begin);
                        }

                        byte[] epilogueLocation =
                            BitConverter.GetBytes((uint)((int)EpilogueTag.EndLocation << 24 | offset));
                        container.Write(epilogueLocation, 0, 4);

                        // Write an empty offset
                        container.Write(BitConverter.GetBytes(0), 0, 4);

                        // Example: the 5000-byte write above ends on the second page with offset
                        // 916, giving 1 * 4084 + 916 = 5000.
                        Info.Length = (int)(logicalPositionInStream * (fileBlockSize - 8 - 4) + offset);

                        // A time the caller set is kept; only an unset time is replaced by the
                        // local current time.
                        if (Info.LastWriteTime == default(DateTime))
                        {
                            Info.LastWriteTime = DateTime.Now;
                        }

                        // Refreshes the cached modified time of every folder above this item, but
                        // not of the item itself.
                        container.UpdateDateTimeCacheFromKey(Info.Key, Info.LastWriteTime);
                        var ranges = PageRanges.RangesArray;
                        Array.Reverse(ranges);
                        Info.SetPageRanges(ranges);
                        Info.StartPage = StartPage;

                        // Commit replaces any header entry with the same key and marks the
                        // container dirty. The header reaches the file only at a later save.
                        container.Commit(this);

                        committed = true;
                    }

                    base.Close();
                }
            }
        }

        /// <summary>
        /// Values for the top byte of a page's epilogue word.
        /// </summary>
        private enum EpilogueTag : byte
        {
            NextPage = 1,
            EndLocation = 2,
        }

        /// <summary>
        /// Splits the name on the container's DirectorySeparatorChar, while OpenRead(string) always
        /// splits on '/'.
        /// </summary>
        public Stream OpenWrite(string fileName, DateTime? lastWriteTime = null)
        {
            return OpenWrite(Key.FromFilePathString(fileName, DirectorySeparatorChar), lastWriteTime);
        }

        public Stream OpenWrite(string[] path, DateTime? lastWriteTime = null)
        {
            return OpenWrite(new Key(path), lastWriteTime);
        }

        public Stream OpenRead(string fileName)
        {
            return OpenRead(Key.FromFilePathString(fileName, '/'));
        }

        public Stream OpenRead(params string[] paths)
        {
            return OpenRead(new Key(paths));
        }

        /// <summary>
        /// Returns null when the header has no item for the key, instead of throwing.
        /// </summary>
        public Stream OpenRead(Key key)
        {
            using (AcquireMutex())
            {
                var info = Header.GetItem(key);
                return info != null ? new ContainerStream(this, info, AccessMode.Read) : null;
            }
        }

        /// <summary>
        /// Finds the root child group named by the id in "N" format (32 hex digits, no hyphens) and
        /// returns the keys of every item beneath it. Nested groups are listed before a group's own
        /// items. An unknown id gives an empty list.
        /// </summary>
        public List<Key> LookupDirectories(Guid id)
        {
            List<Key> keys = new List<Key>();
            using (AcquireMutex())
            {
                var foundDirectoryChildGroups = Header.Root.ChildGroups;
                IDirectoryInfo directory = null;
                if (foundDirectoryChildGroups != null)
                {
                    foundDirectoryChildGroups.TryGetValue(id.ToString("N"), out directory);
                }

                if (directory != null)
                {
                    AddToKeys(directory, keys);
                }
            }

            return keys;
        }

        private static void AddToKeys(IDirectoryInfo item, List<Key> keysList)
        {
            if (item.ChildGroups != null)
            {
                foreach (var group in item.ChildGroups)
                {
                    AddToKeys(group.Value, keysList);
                }
            }

            if (item.Items != null)
            {
                foreach (var itemInItems in item.Items)
                {
                    keysList.Add(itemInItems.Value.Key);
                }
            }
        }

        /// <summary>
        /// Names of root-level items containing "clone-of-". The result is an empty list when the
        /// root has no items.
        /// </summary>
        public List<string> LookupPages()
        {
            using (AcquireMutex())
            {
                return Header.Root.Items?.Keys.Where(x => x.Contains("clone-of-")).ToList() ?? new List<string>();
            }
        }

        public ItemInfo GetItemInfo(Key key)
        {
            using (AcquireMutex())
            {
                return Header.GetItem(key);
            }
        }

        /// <summary>
        /// Only changes the in-memory header and marks it dirty; nothing reaches the file until the
        /// header is saved.
        /// </summary>
        public void Delete(string[] path, bool recurse = false)
        {
            using (AcquireMutex())
            {
                if (recurse)
                {
                    Header.DeleteRecursive(path);
                }
                else
                {
                    Header.Delete(new Key(path));
                }

                dirty = true;
            }
        }

        public bool Exists(string[] path)
        {
            return Exists(new Key(path));
        }

        public bool Exists(string path)
        {
            return Exists(Key.FromFilePathString(path, '/'));
        }

        private void Commit(ContainerStream part)
        {
            using (AcquireMutex())
            {
                var info = part.Info;
                Header[info.Key] = info;
                dirty = true;
            }
        }

        /// <summary>
        /// Uses depth Length - 1 so only ancestor folders are cached. For a/b/c.txt, the keys "a"
        /// and "a/b" get the time.
        /// </summary>
        private void UpdateDateTimeCacheFromKey(Key key, DateTime individualFileLastWriteTime)
        {
            UpdateDateTimeCache(key.Path, individualFileLastWriteTime, key.Path.Length - 1);
        }

        /// <summary>
        /// Stores the time for each path prefix up to depth, joined with '/'. A negative depth
        /// covers the full path, the item included.
        /// </summary>
        private void UpdateDateTimeCache(string[] path, DateTime individualFileLastWriteTime, int depth = -1)
        {
            depth = depth >= 0 ? depth : path.Length;
            for (int i = 0; i < depth; i++)
            {
                var key = string.Join("/", path.Take(i + 1));
                DateTimeCache[key] = individualFileLastWriteTime;
            }
        }

        /// <summary>
        /// Gets the last write time of a given path, preferring the cached value
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public DateTime GetLastWriteTime(string[] path)
        {
            // Falls back to the default DateTime when the path is neither cached nor an item.
            // Unlike LookupModified, it does not look at items beneath a folder.
            DateTime result;
            var key = string.Join("/", path);

            if (this.DateTimeCache.TryGetValue(key, out result))
            {
                return result;
            }

            var info = Header.GetItem((Key)path);
            if (info != null)
            {
                return info.LastWriteTime;
            }
            else
            {
                return default(DateTime);
            }
        }

        /**
         * Get the effective modified date of a particular relative path, either the cached value, the item's
         * own date or the newest date of the items beneath it
         */
        public DateTime LookupModified(string[] path)
        {
            var key = string.Join("/", path);

            if (DateTimeCache.TryGetValue(key, out var result))
            {
                return result;
            }

            var info = Header.GetItem((Key)path);
            if (info != null)
            {
                return info.LastWriteTime;
            }

            // A path with no item of its own gets the newest time among the items FindItems
            // returns beneath it. With none, the result stays DateTime.MinValue.
            DateTime lastWriteTime = DateTime.MinValue;
            Header.FindItems(path, false, -1).ForEach(item =>
            {
                if (item.LastWriteTime > lastWriteTime)
                {
                    lastWriteTime = item.LastWriteTime;
                }
            });

            // Only this folder fallback is cached here. It is returned until something overwrites
            // the key, such as UpdateDateTimeCacheFromKey when an item below is written.
            DateTimeCache[key] = lastWriteTime;
            return lastWriteTime;
        }
    }
}
