/*
 * Holds what is known about one stored file: its key, id, write time, page layout, length and
 * checksum. It derives its package and metadata flags from the key through FileSystemExtensions.
 * Every derived property is recomputed from Key on each read, so changing Key changes them at
 * once.
 */
namespace Storage
{
    using sHu;

    public class FileEntry
    {
        private FileKey key;

        private long id;

        private System.DateTime lastWriteTime;

        private CiN.Kie[] pageRanges;

        private long? startPage;

        private long length;

        /// <summary>
        /// Id and Length start at -1 while the rest keep their defaults. Key stays a default
        /// FileKey with a null path, so every classification reads false and PackageId and
        /// SubPackageId are Guid.Empty until Key is set.
        /// </summary>
        public FileEntry()
        {
            Id = -1L;
            Length = -1L;
        }

        public FileKey Key
        {
            get => key;

            set
            {
                key = value;
            }
        }

        public long Id
        {
            get => id;
            set => id = value;
        }

        public System.DateTime LastWriteTime
        {
            get => lastWriteTime;
            set => lastWriteTime = value;
        }

        public CiN.Kie[] PageRanges
        {
            get => pageRanges;
            set => pageRanges = value;
        }

        public long? StartPage
        {
            get => startPage;
            set => startPage = value;
        }

        public void SetPageRanges(CiN.Kie[] ranges)
        {
            PageRanges = ranges;
        }

        public long Length
        {
            get => length;
            set => length = value;
        }

        public uint Crc32
        {
            get; internal set;
        }

        public bool IsSubPackage => FileSystemExtensions.IsSubPackage(Key);

        public bool IsPackageMetadata => FileSystemExtensions.IsPackageMetadata(Key);

        public bool IsPackageDependency => FileSystemExtensions.IsPackageDependency(Key);

        public bool IsDesignDocument => FileSystemExtensions.IsDesignDocument(Key);

        /// <summary>
        /// True if any of the four key tests holds; the order of the tests only decides which one
        /// ends the evaluation, not the result.
        /// </summary>
        public bool IsFileMetadata
        {
            get
            {
                if (FileSystemExtensions.IsDesignDocument(Key))
                    return true;

                if (FileSystemExtensions.HasMetadataExtension(Key))
                    return true;

                if (FileSystemExtensions.IsDesignData(Key))
                    return true;

                if (FileSystemExtensions.IsImageMetadata(Key))
                    return true;

                return false;
            }
        }

        public System.Guid PackageId => FileSystemExtensions.PackageId(Key);

        public System.Guid SubPackageId => FileSystemExtensions.SubPackageId(Key);
    }
}
