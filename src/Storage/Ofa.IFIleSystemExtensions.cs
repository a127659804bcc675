/*
 * Extension helpers for file systems cast to If0 and for FileKey paths. CopyFile streams the
 * content of one key into another key, passing the source entry's LastWriteTime to the target
 * stream, and DuplicateFile reuses it inside one file system. The path predicates classify a key
 * by its final segment and, for sub-packages, by the two GUID segments before it; PackageId and
 * SubPackageId read those GUIDs back out. GetPackageFiles formats a package id as a group name for
 * GetGroupFiles, which returns either a child group's items or a single named item.
 */
namespace Storage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FHt;
    using fraD;
    using UfB;

    public static class FileSystemExtensions
    {
        public static void CopyFile(this object source, FileKey sourceKey, object target, FileKey targetKey)
        {
            // The entry is read before either stream opens, and its LastWriteTime is passed to
            // MF6q along with the target key.
            var entry = (source as If0).S2FS(sourceKey);
            using (var input = (source as If0).BF6H(sourceKey))
            using (var output = (target as If0).MF6q(targetKey, entry.LastWriteTime))
                input.CopyTo(output);
        }

        public static void DuplicateFile(this object fileSystem, FileKey sourceKey, FileKey targetKey)
        {
            // The same file system serves as both source and target, so only the keys differ.
            fileSystem.CopyFile(sourceKey, fileSystem, targetKey);
        }

        public static bool IsSubPackage(this FileKey key)
        {
            // A sub-package path needs at least three segments. For example, [x, g1, g2, m] is
            // true when m equals the qESJ(214878) string and both g1 and g2 parse as GUIDs.
            if (key.Path == null || key.Path.Length < 3)
                return false;

            if (key.Path.Last() != xraI.qESJ(214878))
                return false;

            if (!Guid.TryParse(key.Path[key.Path.Length - 3], out _))
                return false;

            return Guid.TryParse(key.Path[key.Path.Length - 2], out _);
        }

        public static bool IsSubPackage(this object path)
        {
            // The cast throws InvalidCastException when path is not a string array, and every
            // object overload below wraps its path the same way.
            return IsSubPackage(new FileKey((string[]) path));
        }

        public static bool IsPackageMetadata(this FileKey key)
        {
            if (key.Path == null)
                return false;

            if (key.Path.Last() == xraI.qESJ(41770))
                return true;

            return key.Path.Last() == xraI.qESJ(223446);
        }

        public static bool IsPackageMetadata(this object path)
        {
            return IsPackageMetadata(new FileKey((string[]) path));
        }

        public static bool IsPackageDependency(this FileKey key)
        {
            // The result is true for a sub-package path or a package-metadata name.
            if (IsSubPackage(key))
                return true;
            return IsPackageMetadata(key);
        }

        public static bool IsPackageDependency(this object path)
        {
            return IsPackageDependency(new FileKey((string[]) path));
        }

        public static bool IsDesignDocument(this object path)
        {
            return IsDesignDocument(new FileKey((string[]) path));
        }

        public static bool IsDesignDocument(this FileKey key)
        {
            if (key.Path == null)
                return false;
            return key.Path.Last() == xraI.qESJ(223468);
        }

        public static bool IsDesignData(this object path)
        {
            return IsDesignData(new FileKey((string[]) path));
        }

        public static bool IsDesignData(this FileKey key)
        {
            if (key.Path == null)
                return false;
            return key.Path.Last() == xraI.qESJ(223500);
        }
        
        public static bool HasMetadataExtension(this object path)
        {
            return HasMetadataExtension(new FileKey((string[]) path));
        }
        
        public static bool HasMetadataExtension(this FileKey key)
        {
            if (key.Path == null)
                return false;
            // Only the text after the last dot is compared. For "a.b.c" that text is "c", and a
            // name with no dot is compared whole.
            return key.Path.Last().Split('.').Last() == xraI.qESJ(115692);
        }

        public static bool IsImageMetadata(this object path)
        {
            return IsImageMetadata(new FileKey((string[]) path));
        }

        public static bool IsImageMetadata(this FileKey key)
        {
            if (key.Path == null)
                return false;
            else
                return key.Path.Last() == xraI.qESJ(223536);
        }

        public static Guid PackageId(this FileKey key)
        {
            if (key.Path == null)
                return Guid.Empty;
            if (key.Path.Length < 2)
                return Guid.Empty;
            // Sub-package paths hold the package GUID one segment earlier, so that case is checked
            // first. For [g1, g2, m] the result is g1. Guid.Parse cannot fail here because
            // IsSubPackage has already validated that segment.
            if (key.IsSubPackage())
                return Guid.Parse(key.Path[key.Path.Length - 3]);

            // Otherwise the segment before the last one is tried. [g, file] yields g, and a parent
            // segment that is not a GUID gives Guid.Empty.
            if (Guid.TryParse(key.Path[key.Path.Length - 2], out Guid packageId))
                return packageId;

            return Guid.Empty;
        }

        public static Guid SubPackageId(this FileKey key)
        {
            if (key.IsSubPackage())
                return Guid.Parse(key.Path[key.Path.Length - 2]);
            return Guid.Empty;
        }
        
        public static List<FileEntry> GetPackageFiles(this object fileSystem, Guid packageId, string parentGroup = null)
        {
            // The id is formatted with the qESJ(74370) format string and then used as the group
            // name.
            return GetGroupFiles(fileSystem, packageId.ToString(xraI.qESJ(74370)), parentGroup);
        }

        public static List<FileEntry> GetGroupFiles(this object fileSystem, object name, string parentGroup = null)
        {
            FileGroup group;

            // When parentGroup is set, the lookup starts one level below Root, so only a direct
            // child of Root can act as the parent.
            if (parentGroup != null)
                group = (fileSystem as If0).Header.Root.ChildGroups[parentGroup];
            else
                group = (fileSystem as If0).Header.Root;

            // A matching child group takes priority and its items come from GetItems(true). If
            // there is none, name is looked up as a single item of the group and wrapped in a
            // one-element list.
            if (group.ChildGroups.TryGetValue((string) name, out FileGroup child))
                return child.GetItems(true);

            return new List<FileEntry>
                {group.Items[(string) name]};
        }
    }
}
