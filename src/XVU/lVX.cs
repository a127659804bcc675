using System;

namespace XVU
{
    /// <summary>
    /// Per-file record held in a store's group tree: its key, its place in the paged file and its
    /// checksum. Readable copy: PackageEntries.PackageEntry; build B holds it as Storage.FileEntry.
    /// </summary>
    public class lVX
    {
        private VV5.HVg key;
        private long id;
        private DateTime lastWriteTime;
        private VNQ.sNA[] pageRanges;
        private long? startPage;
        private long length;

        /// <summary>
        /// Id and Length start at -1 so an entry not yet filled in can be told apart from a real
        /// zero.
        /// </summary>
        public lVX()
        {
            id = -1;
            length = -1;
        }

        public VV5.HVg Key
        {
            get { return key; }
            set { key = value; }
        }

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public DateTime LastWriteTime
        {
            get { return lastWriteTime; }
            set { lastWriteTime = value; }
        }

        public VNQ.sNA[] PageRanges
        {
            get { return pageRanges; }
            set { pageRanges = value; }
        }

        public long? StartPage
        {
            get { return startPage; }
            set { startPage = value; }
        }

        public long Length
        {
            get { return length; }
            set { length = value; }
        }

        public uint Crc32 { get; internal set; }
    }
}
