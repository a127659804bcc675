/*
 * Holds the stored record for one entry (its key, id, write time, page ranges, optional start
 * page, length and checksum) as plain fields behind properties. The Is*, PackageId and
 * SubPackageId properties are computed on each read by passing Key to the KeyHelper extension
 * methods, so they change as soon as Key is reassigned. Only Crc32 limits writers, to code in the
 * same assembly.
 */
using PackageStore.Extensions;
using PackageStore.Keys;
using System;
using nIFf;

namespace PackageStore.Entries
{
    public class EntryInfo
    {
        private KeyData key;
        private long id;
        private DateTime lastWriteTime;
        private KIFQ[] pageRanges;
        /// <summary>
        /// Nullable, so an entry can exist with no start page recorded.
        /// </summary>
        private long? startPage;
        private long length;
        private uint crc32;

        public KeyData Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public long Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public DateTime LastWriteTime
        {
            get
            {
                return lastWriteTime;
            }
            set
            {
                lastWriteTime = value;
            }
        }

        public KIFQ[] PageRanges
        {
            get
            {
                return pageRanges;
            }
            set
            {
                pageRanges = value;
            }
        }

        public long? StartPage
        {
            get
            {
                return startPage;
            }
            set
            {
                startPage = value;
            }
        }

        /// <summary>
        /// Same effect as assigning PageRanges; the array is stored by reference, not copied.
        /// </summary>
        public void SetPageRanges(KIFQ[] ranges)
        {
            PageRanges = ranges;
        }

        public long Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }

        public uint Crc32
        {
            get
            {
                return crc32;
            }
            internal set
            {
                crc32 = value;
            }
        }

        /// <summary>
        /// Each classification below inspects only Key.Path, and each helper returns false for a
        /// null path, so a default Key reads as no kind at all.
        /// </summary>
        public bool IsPackageRoot => Key.IsPackageRoot();

        public bool IsPackage => Key.IsPackage();

        public bool IsSubPackage => Key.IsSubPackage();

        public bool IsPackageMetadata => Key.IsPackageMetadata();

        public bool IsPackageDependency => Key.IsPackageDependency();

        public bool IsDesignDocument => Key.IsDesignDocument();

        /// <summary>
        /// True for file info keys, design documents, any key whose last segment ends in the
        /// metadata extension, or file properties keys; the file info check short-circuits the
        /// rest.
        /// </summary>
        public bool IsFileMetadata
        {
            get
            {
                if (!Key.IsFileInfo())
                {
                    if (Key.IsDesignDocument())
                        return true;
                    if (Key.HasMetadataExtension())
                        return true;
                    return Key.IsFileProperties();
                }
                return true;
            }
        }

        public bool IsFileInfo => Key.IsFileInfo();

        /// <summary>
        /// Guid.Empty when the path has fewer than two segments or no GUID in the expected place.
        /// </summary>
        public Guid PackageId => Key.PackageId();

        public Guid SubPackageId => Key.SubPackageId();
    }
}
