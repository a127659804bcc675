/*
 * Describes one stored package entry: its key, id, last write time, page ranges, optional start
 * page, length and checksum. Every Is… property and both GUID properties delegate to the
 * PackageKey extension methods, so classification depends only on the key's path segments.
 */
using PackageExtensions;
using System;
using VNQ;
using PackageKeys;

namespace PackageEntries
{
    public class PackageEntry
    {
        PackageKey _Key;

        long _Id;
        DateTime _LastWriteTime;
        sNA[] _PageRanges;
        long? _StartPage;
        long _Length;
        uint _Crc32;

        /// <summary>
        /// A new entry reports Id and Length as -1 until a caller assigns them; Key stays default,
        /// so its Path is null.
        /// </summary>
        public PackageEntry()
        {
            Id = -1;

            Length = -1;
        }

        public PackageKey Key { get => _Key; set => _Key = value; }

        public long Id { get => _Id; set => _Id = value; }

        public DateTime LastWriteTime { get => _LastWriteTime; set => _LastWriteTime = value; }

        public sNA[] PageRanges { get => _PageRanges; set => _PageRanges = value; }

        public long? StartPage { get => _StartPage; set => _StartPage = value; }

        public void SetPageRanges(sNA[] ranges) => PageRanges = ranges;

        public long Length { get => _Length; set => _Length = value; }

        public uint Crc32 { get => _Crc32; internal set => _Crc32 = value; }

        public bool IsSubPackage => Key.IsSubPackage();

        public bool IsPackageMetadata => Key.IsPackageMetadata();

        public bool IsPackageDependency => Key.IsPackageDependency();

        public bool IsDesignDocument => Key.IsDesignDocument();

        /// <summary>
        /// Design documents also count as file metadata, since IsDesignDocument is one of the four
        /// tests; with a default Key every test sees a null Path and returns false.
        /// </summary>
        public bool IsFileMetadata
        {
            get
            {
                if ( Key.IsDesignDocument() ||
                     Key.IsFileMetadataDocument() ||
                     Key.HasMetadataExtension() ||
                     Key.IsSecondaryMetadataDocument() )
                {
                    return true;
                }

                return false;
            }
        }

        public Guid PackageId => Key.PackageId();

        public Guid SubPackageId => Key.SubPackageId();
    }
}
