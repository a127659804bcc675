namespace GVD
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Quaratia.IO;

    /// <summary>
    /// Build C's paged file store: items kept as chains of 4096-byte pages in one stream, found
    /// through a header (AVV.qVP) that is itself an item starting at page 0. Build B holds it as
    /// UfB.If0; readable copy: Quaratia.RP.PlatformSpecific.Windows.StructuredContainer. The header
    /// is read and written in dVe.2.cs.
    /// </summary>
    public partial class dVe : IDisposable, PVM.MVi
    {
        private readonly Stream stream;
        private readonly AccessMode accessMode;
        private readonly bool saveOnClose;
        private readonly object syncRoot = new object();
        private readonly List<long> headerPages = new List<long>();
        private Dictionary<string, DateTime> folderWriteTimes = new Dictionary<string, DateTime>();
        private bool batchActive;
        private readonly List<VNQ.sNA> pendingFree = new List<VNQ.sNA>();
        private bool closed;
        private bool isDirty = true;

        public AVV.qVP Header { get; private set; }

        public dVe(Stream stream, AccessMode mode, bool saveOnClose = false)
        {
            this.accessMode = mode;
            this.stream = stream;
            this.saveOnClose = saveOnClose;

            // The header is read before the switch below truncates or resizes the stream. Write
            // mode, and a ReadWrite stream shorter than a page, start from an empty header.
            this.Header = new AVV.qVP();
            if (mode == AccessMode.Read || (mode == AccessMode.ReadWrite && stream.Length >= 4096))
                this.LoadHeader();

            switch (mode)
            {
                case AccessMode.Write:
                    if (stream.CanSeek) stream.Seek(0, SeekOrigin.Begin);
                    // Page 0 is kept for the header.
                    stream.SetLength(4096);
                    break;
                case AccessMode.ReadWrite:
                    stream.Seek(0, SeekOrigin.Begin);
                    if (stream.Length < 4096)
                        stream.SetLength(4096);
                    break;
            }

            // Opening by itself never counts as a change.
            this.isDirty = false;
        }

        partial void LoadHeader();

        partial void SaveHeader();

        public void Close(bool retainStream = false)
        {
            if (this.closed)
                return;

            // Write mode always saves the header, because items written without one would be
            // unreachable. Other writable modes save only when asked to and changed.
            if (this.accessMode == AccessMode.Write || (this.saveOnClose && this.accessMode != AccessMode.Read && this.isDirty))
                this.SaveHeader();

            if (!retainStream)
                this.stream.Close();

            this.closed = true;
        }

        public void Dispose()
        {
            this.Close();
            GC.SuppressFinalize(this);
        }

        public void Save()
        {
            // While a batch is active, saving waits until the batch ends.
            if (this.batchActive || !this.isDirty)
                return;

            if (this.accessMode != AccessMode.Read)
                this.SaveHeader();
            this.isDirty = false;
        }

        /// <summary>Starts a batch that saves once when disposed; nested calls return null.</summary>
        public IDisposable ATgq()
        {
            if (this.batchActive) return null;

            this.batchActive = true;
            return new Scope(() =>
            {
                this.batchActive = false;
                this.FreeRanges(this.pendingFree);
                this.pendingFree.Clear();
                this.Save();
            });
        }

        /// <summary>The name of the file behind the store.</summary>
        public string ITPt()
        {
            if (!(this.stream is FileStream fs))
                throw new InvalidOperationException();

            return fs.Name;
        }

        public IEnumerable<XVU.lVX> Items
        {
            get
            {
                using (this.AcquireLock())
                    return CollectItems(this.Header.Root);
            }
        }

        public Dictionary<string, cVI.aV1> Groups
        {
            get
            {
                using (this.AcquireLock())
                    return this.Header.Root.ChildGroups;
            }
        }

        /// <summary>The keys of every item.</summary>
        public IEnumerable<VV5.HVg> pTgX()
        {
            using (this.AcquireLock())
                return CollectItems(this.Header.Root).Select(x => x.Key).ToList();
        }

        /// <summary>The keys of the items stored for the package with this id; none without its group.</summary>
        public IEnumerable<VV5.HVg> HC5n(Guid packageId)
        {
            using (this.AcquireLock())
            {
                var groups = this.Header.Root.ChildGroups;
                cVI.aV1 group = null;
                if (groups == null || !groups.TryGetValue(packageId.ToString(wxDc.FxDB.bJku(50340)), out group))
                    return new List<VV5.HVg>();
                return CollectItems(group).Select(x => x.Key).ToList();
            }
        }

        public XVU.lVX LTgI(VV5.HVg key)
        {
            using (this.AcquireLock())
                return this.GetItem(key);
        }

        /// <summary>True when an item is stored under the key.</summary>
        public bool BTgb(VV5.HVg key)
        {
            using (this.AcquireLock())
                return this.GetItem(key) != null;
        }

        public bool tTgZ(string[] path) { return this.BTgb(new VV5.HVg(path)); }

        /// <summary>True when the key names an item or a group.</summary>
        public bool sTgl(VV5.HVg key)
        {
            using (this.AcquireLock())
                return this.GetItem(key) != null || this.FindGroup(key.Path, key.Path.Length, false) != null;
        }

        public void Delete(string[] path, bool recurse = false)
        {
            using (this.AcquireLock())
            {
                var parent = this.FindGroup(path, path.Length - 1, false);
                if (parent != null)
                {
                    var name = path[path.Length - 1];
                    // The item of that name goes; without one, the group of that name with all below
                    // it, whichever recurse is (build A's rINE.fING.qINn, B's Kf3.vfG.S259).
                    if (parent.Items != null && parent.Items.TryGetValue(name, out var item))
                    {
                        parent.Items.Remove(name);
                        this.ReleaseItem(item);
                    }
                    else if (parent.ChildGroups != null && parent.ChildGroups.TryGetValue(name, out var group))
                    {
                        CollectItems(group).ForEach(this.ReleaseItem);
                        parent.ChildGroups.Remove(name);
                    }
                    // Groups left empty are dropped upward; the root stays.
                    for (int depth = path.Length - 1; depth > 0 && IsEmpty(this.FindGroup(path, depth, false)); depth--)
                        this.FindGroup(path, depth - 1, false).ChildGroups.Remove(path[depth - 1]);
                }
                this.isDirty = true;
            }
        }

        public Stream NC5e(params string[] path) { return this.NC5e(new VV5.HVg(path)); }

        /// <summary>Opens an item by a path split at '/'; null when absent.</summary>
        public Stream ITgQ(string path) { return this.NC5e(VV5.HVg.ETkm(path, '/')); }

        public Stream NC5e(VV5.HVg key)
        {
            using (this.AcquireLock())
            {
                var info = this.GetItem(key);
                return info != null ? new PageStream(this, info, AccessMode.Read) : null;
            }
        }

        public Stream jTg1(string path, DateTime? lastWriteTime = default(DateTime?))
        {
            return this.qTgK(VV5.HVg.ETkm(path, '/'), lastWriteTime);
        }

        public Stream sC5h(string[] path, DateTime? lastWriteTime = default(DateTime?))
        {
            return this.qTgK(new VV5.HVg(path), lastWriteTime);
        }

        /// <summary>
        /// A write stream for a new item under the key; the item replaces the old one in the header
        /// when the stream is closed.
        /// </summary>
        public Stream qTgK(VV5.HVg key, DateTime? lastWriteTime = default(DateTime?))
        {
            using (this.AcquireLock())
            {
                var info = new XVU.lVX();
                info.Key = key;
                info.Id = this.NextId();
                if (lastWriteTime.HasValue)
                    info.LastWriteTime = lastWriteTime.Value;
                return new PageStream(this, info, AccessMode.Write);
            }
        }

        /// <summary>The cached write time of a path, else its item's; default when neither.</summary>
        public DateTime yTgo(string[] path)
        {
            if (this.folderWriteTimes.TryGetValue(new VV5.HVg(path).ToString(), out var t))
                return t;

            var e = this.GetItem(new VV5.HVg(path));
            return e != null ? e.LastWriteTime : default(DateTime);
        }

        /// <summary>
        /// The cached write time of a path, else its item's, else the newest of the items below it
        /// (MinValue when none), which is then cached.
        /// </summary>
        public DateTime eTg8(string[] path)
        {
            var c = new VV5.HVg(path).ToString();
            if (this.folderWriteTimes.TryGetValue(c, out var t))
                return t;

            var e = this.GetItem(new VV5.HVg(path));
            if (e != null)
                return e.LastWriteTime;

            var lastWriteTime = DateTime.MinValue;
            var group = this.FindGroup(path, path.Length, false);
            if (group != null)
                foreach (var x in CollectItems(group))
                    if (x.LastWriteTime > lastWriteTime)
                        lastWriteTime = x.LastWriteTime;

            this.folderWriteTimes[c] = lastWriteTime;
            return lastWriteTime;
        }

        /// <summary>
        /// The names of the version parts at the root (the items whose names hold the version
        /// marker); empty when there are none. Build B's twin is UfB.If0.W2FF.
        /// </summary>
        public List<string> hTgE()
        {
            using (this.AcquireLock())
            {
                var items = this.Header.Root.Items;
                List<string> keys = items == null
                    ? null
                    : items.Keys.Where(x => x.Contains(wxDc.FxDB.bJku(202394))).ToList();
                return keys ?? new List<string>();
            }
        }

        /// <summary>
        /// Imports an archive (aVu.hVq's format) read from source into the target store, each part
        /// under its path. The team-storage part is imported only when extractTeam is set. An
        /// unreadable index gives false and the reason. Build B's twin is UfB.If0.k2Fs.
        /// </summary>
        public static bool lTgd(object source, object target, bool extractTeam, out string error, List<string> path = null)
        {
            var root = aVu.hVq.ReadDirectory(source, out uint headerLength, out error)?.root;
            if (root == null)
                return false;

            // Part offsets count from the end of the index, which starts after the 4-byte
            // signature and the 4-byte index length.
            ImportGroup((Stream)source, headerLength + 8L, root, (dVe)target, path ?? new List<string>(), extractTeam);
            error = null;
            return true;
        }

        private static void ImportGroup(Stream source, long dataStart, aVu.hVq.Node group, dVe target, List<string> path, bool extractTeam)
        {
            if (group.children != null)
            {
                foreach (var child in group.children)
                {
                    // One path list serves every level; each level pops its own name again.
                    path.Add(child.Key);
                    ImportGroup(source, dataStart, child.Value, target, path, extractTeam);
                    path.RemoveAt(path.Count - 1);
                }
            }

            if (group.parts != null)
            {
                foreach (var part in group.parts)
                {
                    if (part.Key == wxDc.FxDB.bJku(42134) && !extractTeam)
                        continue;

                    string[] key = new string[path.Count + 1];
                    path.CopyTo(key);
                    key[path.Count] = part.Key;

                    source.Seek(part.Value + dataStart, SeekOrigin.Begin);
                    byte[] prefix = new byte[8];
                    source.Read(prefix, 0, prefix.Length);
                    // The first word is the CRC; only the second, the data length, is used.
                    uint length = BitConverter.ToUInt32(prefix, 4);

                    using (var stream = target.sC5h(key, null))
                        aVu.hVq.WriteFile(source, stream, length);
                }
            }
        }

        private static bool IsEmpty(cVI.aV1 group)
        {
            return (group.ChildGroups == null || group.ChildGroups.Count == 0) && (group.Items == null || group.Items.Count == 0);
        }

        private static List<XVU.lVX> CollectItems(cVI.aV1 group)
        {
            var result = new List<XVU.lVX>();
            if (group.ChildGroups != null)
                foreach (var child in group.ChildGroups.Values)
                    result.AddRange(CollectItems(child));
            if (group.Items != null)
                result.AddRange(group.Items.Values);
            return result;
        }

        /// <summary>The group at the first count path segments; made on the way when create is set.</summary>
        private cVI.aV1 FindGroup(string[] path, int count, bool create)
        {
            var group = this.Header.Root;
            for (int i = 0; i < count && group != null; i++)
            {
                cVI.aV1 child = null;
                if (group.ChildGroups != null)
                    group.ChildGroups.TryGetValue(path[i], out child);
                if (child == null && create)
                {
                    if (group.ChildGroups == null)
                        group.ChildGroups = new Dictionary<string, cVI.aV1>();
                    child = new cVI.aV1 { Name = path[i] };
                    group.ChildGroups[path[i]] = child;
                }
                group = child;
            }
            return group;
        }

        private XVU.lVX GetItem(VV5.HVg key)
        {
            var group = this.FindGroup(key.Path, key.Path.Length - 1, false);
            XVU.lVX item = null;
            group?.Items?.TryGetValue(key.Path[key.Path.Length - 1], out item);
            return item;
        }

        private long NextId()
        {
            // Id 0 is the header's.
            long id = 0;
            foreach (var item in CollectItems(this.Header.Root))
                id = Math.Max(id, item.Id);
            return id + 1;
        }

        private void Commit(PageStream part)
        {
            using (this.AcquireLock())
            {
                var info = part.Info;
                var group = this.FindGroup(info.Key.Path, info.Key.Path.Length - 1, true);
                if (group.Items == null)
                    group.Items = new Dictionary<string, XVU.lVX>();
                else if (group.Items.TryGetValue(info.Key.Path[info.Key.Path.Length - 1], out var replaced))
                    this.ReleaseItem(replaced);
                group.Items[info.Key.Path[info.Key.Path.Length - 1]] = info;

                // Only the folders above the item get its time.
                for (int d = 0; d < info.Key.Path.Length - 1; ++d)
                    this.folderWriteTimes[new VV5.HVg(info.Key.Path.Take(d + 1).ToArray()).ToString()] = info.LastWriteTime;

                this.isDirty = true;
            }
        }

        /// <summary>
        /// A replaced or deleted item's pages go back to the free heap (build B's Kf3.vfG
        /// ReleaseItem); during a batch they wait until the batch ends.
        /// </summary>
        private void ReleaseItem(XVU.lVX item)
        {
            if (this.batchActive)
                this.pendingFree.AddRange(item.PageRanges);
            else
                this.FreeRanges(item.PageRanges);
        }

        /// <summary>Adds ranges to the free heap, keeping its order by descending start page.</summary>
        private void FreeRanges(IEnumerable<VNQ.sNA> ranges)
        {
            this.Header.Heap.SetRanges(this.Header.Heap.Ranges.Concat(ranges).OrderByDescending(r => r.OTbM).ToList());
        }

        /// <summary>Takes the lowest free page, growing the file by 256 pages when none is free.</summary>
        private long AllocatePage()
        {
            using (this.AcquireLock())
            {
                var ranges = this.Header.Heap.Ranges.ToList();
                if (ranges.Count == 0)
                {
                    long pages = this.stream.Length / 4096 + (this.stream.Length % 4096 == 0 ? 0 : 1);
                    this.stream.SetLength((pages + 256) * 4096);
                    ranges.Add(new VNQ.sNA((int)pages, 256));
                }

                // Ranges are kept by descending start page, so the lowest is last.
                var last = ranges[ranges.Count - 1];
                ranges.RemoveAt(ranges.Count - 1);
                if (last.gTby > 1)
                    ranges.Add(new VNQ.sNA(last.OTbM + 1, last.gTby - 1));
                this.Header.Heap.SetRanges(ranges);
                this.isDirty = true;
                return last.OTbM;
            }
        }

        /// <summary>Runs of consecutive pages, in the order the pages come.</summary>
        private static List<VNQ.sNA> ToRanges(IEnumerable<long> pages)
        {
            var result = new List<VNQ.sNA>();
            foreach (var p in pages)
            {
                if (result.Count > 0 && result[result.Count - 1].OTbM + result[result.Count - 1].gTby == p)
                {
                    var r = result[result.Count - 1];
                    result[result.Count - 1] = new VNQ.sNA(r.OTbM, r.gTby + 1);
                }
                else
                    result.Add(new VNQ.sNA((int)p, 1));
            }
            return result;
        }

        private IDisposable AcquireLock()
        {
            // Monitor is re-entrant, so store methods can take the lock again while a page stream
            // holds it.
            var o = this.syncRoot;
            Monitor.Enter(o);
            return new Scope(() => Monitor.Exit(o));
        }

        private sealed class Scope : IDisposable
        {
            private Action onDispose;

            public Scope(Action onDispose) { this.onDispose = onDispose; }

            public void Dispose()
            {
                var a = this.onDispose;
                this.onDispose = null;
                a?.Invoke();
            }
        }

        private enum EpilogueTag : byte
        {
            NextPage = 1,
            EndLocation = 2
        }

        /// <summary>
        /// One item's chain of pages. Each page holds the item id (4 bytes), up to 4084 content
        /// bytes, and an 8-byte epilogue: a word with the tag in its top byte and a next page number
        /// or the used byte count in its low 24 bits, then a zero word.
        /// </summary>
        private class PageStream : Stream
        {
            private readonly dVe store;
            private readonly AccessMode accessMode;
            private readonly long startPage;
            private readonly List<long> pages = new List<long>();
            private readonly byte[] pageBuffer = new byte[4096];
            private long currentPage;
            private long position;
            private long pageIndex;
            private long pageEnd;
            private long nextPage;
            private bool closed;

            public XVU.lVX Info { get; }

            /// <summary>The pages read or written so far, in chain order.</summary>
            public List<long> Pages { get { return this.pages; } }

            public PageStream(dVe store, XVU.lVX info, AccessMode mode)
            {
                this.store = store;
                this.Info = info;
                this.accessMode = mode;
                if (mode == AccessMode.Read)
                {
                    this.startPage = info.StartPage ?? (info.PageRanges != null && info.PageRanges.Length > 0 ? info.PageRanges[info.PageRanges.Length - 1].OTbM : 0);
                    this.LoadPage(this.startPage);
                }
                else
                {
                    // The header always starts at page 0; other items take a free page.
                    this.startPage = info.Id == 0 ? 0 : store.AllocatePage();
                    this.pages.Add(this.startPage);
                    this.currentPage = this.startPage;
                    this.position = this.startPage * 4096;
                    this.WriteId();
                }
            }

            public override bool CanRead { get { return this.store.accessMode != AccessMode.Write; } }

            public override bool CanSeek { get { return this.accessMode == AccessMode.Read; } }

            public override bool CanWrite { get { return this.store.accessMode != AccessMode.Read; } }

            public override void Flush() { this.store.stream.Flush(); }

            public override long Length
            {
                get
                {
                    if (this.Info.Length >= 0) return this.Info.Length;
                    return this.nextPage == -1 ? this.pageEnd : 4084;
                }
            }

            public override long Position
            {
                // Each page passed counts 4084 content bytes, plus the offset on this page past
                // the 4-byte id.
                get { return this.pageIndex * 4084 + (int)(this.position % 4096) - 4; }
                set { this.Seek(value, SeekOrigin.Begin); }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                using (this.store.AcquireLock())
                {
                    int total = 0;
                    while (true)
                    {
                        int pos = (int)(this.position % 4096);
                        int left = (int)(this.pageEnd - pos + 4);
                        if (count < left)
                        {
                            // A null buffer only moves the position, as Seek does.
                            if (buffer != null)
                                Array.Copy(this.pageBuffer, pos, buffer, offset, count);
                            this.position += count;
                            return total + count;
                        }

                        if (buffer != null)
                            Array.Copy(this.pageBuffer, pos, buffer, offset, left);
                        this.position += left;
                        total += left;
                        if (this.nextPage < 0)
                            return total;

                        offset += left;
                        count -= left;
                        this.pageIndex++;
                        this.LoadPage(this.nextPage);
                    }
                }
            }

            public override long Seek(long offset, SeekOrigin origin)
            {
                if (!this.CanSeek || origin != SeekOrigin.Begin)
                    throw new NotSupportedException();

                using (this.store.AcquireLock())
                {
                    this.pageIndex = 0;
                    this.pages.Clear();
                    this.LoadPage(this.startPage);
                    this.Read(null, 0, (int)offset);
                }
                return offset;
            }

            public override void SetLength(long value) { throw new NotSupportedException(); }

            public override void Write(byte[] buffer, int offset, int count)
            {
                using (this.store.AcquireLock())
                {
                    while (count > 0)
                    {
                        // Content never runs into the last 8 bytes of the page.
                        int chunk = Math.Min((int)(4096 - this.position % 4096 - 8), count);
                        this.WriteAt(buffer, offset, chunk);
                        count -= chunk;
                        offset += chunk;
                        if (count <= 0)
                            break;

                        // The page is full: link it to a fresh one.
                        long next = this.store.AllocatePage();
                        this.pages.Add(next);
                        this.WriteAt(BitConverter.GetBytes(0x01000000u | (uint)next), 0, 4);
                        this.WriteAt(BitConverter.GetBytes(0), 0, 4);
                        this.pageIndex++;
                        this.currentPage = next;
                        this.position = next * 4096;
                        this.WriteId();
                    }
                }
            }

            private void WriteId()
            {
                this.WriteAt(BitConverter.GetBytes((int)this.Info.Id), 0, 4);
            }

            private void WriteAt(byte[] buffer, int offset, int count)
            {
                var target = this.currentPage * 4096 + this.position % 4096;
                if (this.store.stream.Position != target)
                    this.store.stream.Seek(target, SeekOrigin.Begin);
                this.store.stream.Write(buffer, offset, count);
                this.position += count;
            }

            private void LoadPage(long page)
            {
                var s = this.store.stream;
                if (s.Position != page * 4096)
                    s.Seek(page * 4096, SeekOrigin.Begin);
                // Pages are whole 4096-byte blocks; a short read means the file was cut off.
                if (s.Read(this.pageBuffer, 0, 4096) != 4096)
                    throw new EndOfStreamException();

                this.currentPage = page;
                this.position = page * 4096 + 4;

                uint a = BitConverter.ToUInt32(this.pageBuffer, 4088);
                var tag = (EpilogueTag)(byte)(a >> 24);
                var refOrEnd = (int)a & 0x00ffffff;
                if (tag == EpilogueTag.NextPage)
                {
                    this.pageEnd = 4084;
                    this.nextPage = refOrEnd;
                }
                else if (tag == EpilogueTag.EndLocation)
                {
                    this.pageEnd = refOrEnd;
                    this.nextPage = -1;
                }
                else throw new InvalidDataException();

                this.pages.Add(page);
            }

            /// <summary>Writes the last page's epilogue and commits the item, once.</summary>
            public override void Close()
            {
                using (this.store.AcquireLock())
                {
                    if (this.accessMode == AccessMode.Write && !this.closed)
                    {
                        var used = (int)(this.position % 4096) - 4;
                        long end = (this.currentPage + 1) * 4096;
                        if (this.store.stream.Length < end)
                            this.store.stream.SetLength(end - 8);

                        this.store.stream.Seek(end - 8, SeekOrigin.Begin);
                        this.store.stream.Write(BitConverter.GetBytes(0x02000000u | (uint)used), 0, 4);
                        this.store.stream.Write(BitConverter.GetBytes(0), 0, 4);

                        this.Info.Length = this.pageIndex * 4084 + used;
                        if (this.Info.LastWriteTime == new DateTime())
                            this.Info.LastWriteTime = DateTime.Now;

                        // The ranges are stored in reverse order.
                        var ranges = ToRanges(this.pages).ToArray();
                        Array.Reverse(ranges);
                        this.Info.PageRanges = ranges;
                        this.Info.StartPage = this.startPage;

                        // The header is not one of the items. Commit replaces an earlier entry
                        // under the same key and frees the old entry's pages.
                        if (this.Info.Id != 0)
                            this.store.Commit(this);
                        this.closed = true;
                    }

                    base.Close();
                }
            }
        }
    }
}
