/*
 * Extension helpers that classify and rewrite store keys, which are string-array paths wrapped in
 * KeyData, by checking the final segment and which neighbouring segments parse as GUIDs. Each
 * overload taking object casts it to string[] and wraps it in KeyData, so both forms share one
 * rule set. PackageId, PackageRootPath, RelativePath and PrependPackageId take paths apart or
 * build them around package GUID segments. CopyEntry and GetEntries cast the store argument to
 * HIxT to stream an entry's bytes or to list entries from its header's group tree.
 */
using PackageStore.Entries;
using PackageStore.Keys;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WIxj;
using DINx;

namespace PackageStore.Extensions
{
    public static class KeyHelper
    {
        public static void CopyEntry(this object source, KeyData sourceKey, object target, KeyData targetKey)
        {
            // The entry is read first so that its LastWriteTime can be passed to lLDG when the
            // output stream is opened.
            var entry = ((HIxT)source).cIxX(sourceKey);
            using (Stream input = ((HIxT)source).gLD9(sourceKey))
            {
                using (Stream output = ((HIxT)target).lLDG(targetKey, entry.LastWriteTime))
                {
                    // The nested using blocks dispose the output stream before the input stream;
                    // CopyTo moves the input from its current position to its end.
                    input.CopyTo(output);
                }
            }
        }

        public static void CopyEntry(this object store, KeyData sourceKey, KeyData targetKey)
        {
            // Source and target are the same store object, so this copies an entry to another key
            // within one store.
            CopyEntry(store, sourceKey, store, targetKey);
        }

        public static bool IsPackageRoot(this KeyData key)
        {
            if (key.Path != null)
            {
                // Only the final segment is compared; a null path gives false.
                return key.Path.Last<string>() == lLQ0.ELQe.ULf1(229098);
            }

            return false;
        }

        public static bool IsPackageRoot(this object path)
        {
            return new KeyData((string[])path).IsPackageRoot();
        }

        public static bool IsPackage(this KeyData key)
        {
            // A package key ends with the marker segment and has a GUID just before it. It also
            // needs either exactly two segments or a non-GUID third-to-last segment. So [G1, m]
            // and [x, G1, m] match, but [G1, G2, m] does not, because that shape is a sub-package.
            if (key.Path != null && key.Path.Length >= 2 && key.Path.Last<string>() == lLQ0.ELQe.ULf1(220468))
            {
                if (!Guid.TryParse(key.Path[key.Path.Length - 2], out _))
                {
                    return false;
                }

                if (key.Path.Length == 2)
                {
                    return true;
                }

                return !Guid.TryParse(key.Path[key.Path.Length - 3], out _);
            }

            return false;
        }

        public static bool IsSubPackage(this KeyData key)
        {
            // Both the third-to-last and second-to-last segments must parse as GUIDs, so [G1, G2,
            // m] matches. For a given path, this and IsPackage never both return true.
            if (key.Path != null && key.Path.Length >= 3 && key.Path.Last<string>() == lLQ0.ELQe.ULf1(220468))
            {
                if (!Guid.TryParse(key.Path[key.Path.Length - 3], out _))
                {
                    return false;
                }

                return Guid.TryParse(key.Path[key.Path.Length - 2], out _);
            }

            return false;
        }

        public static bool IsPackage(this object path)
        {
            return new KeyData((string[]) path).IsPackage();
        }

        public static bool IsSubPackage(this object path)
        {
            return new KeyData((string[]) path).IsSubPackage();
        }

        public static bool IsPackageMetadata(this KeyData key)
        {
            if (key.Path == null)
            {
                return false;
            }

            // Either of two final segment names counts as metadata; no GUID segments are checked.
            if (key.Path.Last<string>() == lLQ0.ELQe.ULf1(40948))
            {
                return true;
            }

            return key.Path.Last<string>() == lLQ0.ELQe.ULf1(229114);
        }

        public static bool IsPackageMetadata(this object path)
        {
            return new KeyData((string[]) path).IsPackageMetadata();
        }

        public static bool IsPackageDependency(this KeyData key)
        {
            // A dependency key is either a sub-package key or a metadata key.
            if (key.IsSubPackage())
            {
                return true;
            }

            return key.IsPackageMetadata();
        }

        public static bool IsDesignDocument(this object path)
        {
            return new KeyData((string[]) path).IsDesignDocument();
        }

        public static bool IsDesignDocument(this KeyData key)
        {
            if (key.Path != null)
            {
                return key.Path.Last<string>() == lLQ0.ELQe.ULf1(229136);
            }

            return false;
        }

        public static bool IsFileInfo(this object path)
        {
            return new KeyData((string[])path).IsFileInfo();
        }

        public static bool IsFileInfo(this KeyData key)
        {
            if (key.Path != null)
            {
                return key.Path.Last<string>() == lLQ0.ELQe.ULf1(229168);
            }

            return false;
        }

        public static bool HasMetadataExtension(this object path)
        {
            return new KeyData((string[])path).HasMetadataExtension();
        }

        public static bool HasMetadataExtension(this KeyData key)
        {
            if (key.Path != null)
            {
                // Only the text after the last dot of the final segment is compared: "a.b.c"
                // compares "c", and a name without a dot compares the whole name.
                return key.Path.Last<string>().Split(new[] { '.' }, StringSplitOptions.None).Last<string>() == lLQ0.ELQe.ULf1(115150);
            }

            return false;
        }

        public static bool IsFileProperties(this object path)
        {
            return new KeyData((string[]) path).IsFileProperties();
        }

        public static bool IsFileProperties(this KeyData key)
        {
            if (key.Path != null)
            {
                return key.Path.Last<string>() == lLQ0.ELQe.ULf1(229204);
            }

            return false;
        }

        public static Guid PackageId(this KeyData key)
        {
            return ((object)key.Path).PackageId();
        }

        public static Guid PackageId(this object path)
        {
            // A null path or a path with fewer than two segments has no package id and yields
            // Guid.Empty.
            if (path == null || ((string[]) path).Length < 2)
            {
                return Guid.Empty;
            }

            // For a sub-package the outer GUID (third-to-last) is returned, not the inner one.
            // Parse succeeds here because IsSubPackage already checked that this segment parses as
            // a GUID.
            if (IsSubPackage(path))
            {
                return Guid.Parse(((string[]) path)[((string[]) path).Length - 3]);
            }

            // Otherwise the segment before the last is used when it parses: [G1, m] gives G1,
            // while [a, b] gives Guid.Empty.
            if (Guid.TryParse(((string[]) path)[((string[]) path).Length - 2], out Guid result))
            {
                return result;
            }

            return Guid.Empty;
        }

        public static KeyData PackageRootKey(this KeyData key)
        {
            return new KeyData(key.Path.PackageRootPath());
        }

        public static KeyData PackageRootKey(this object path)
        {
            return new KeyData(path.PackageRootPath());
        }

        public static string[] PackageRootPath(this object path)
        {
            // Segments are copied up to and including the first GUID, then the root segment is
            // appended, so [a, G1, b, c] becomes [a, G1, root]. A path with no GUID segment
            // reaches the throw.
            List<string> result = new List<string>();
            string[] parts = (string[]) path;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                result.Add(part);
                if (!Guid.TryParse(part, out _))
                    continue;

                result.Add(lLQ0.ELQe.ULf1(229098));
                return result.ToArray();
            }

            throw new Exception(lLQ0.ELQe.ULf1(229232));
        }

        public static string[] PackageRootPath(this Guid packageId)
        {
            // A one-segment path makes the loop stop at once, giving [id, root]. The same format
            // call is used wherever a GUID is written, which keeps those segments matching the
            // exact-string IndexOf in RelativePath.
            return new string[1]
            {
                packageId.ToString(lLQ0.ELQe.ULf1(48948))
            }.PackageRootPath();
        }

        public static string[] RelativePath(this object path)
        {
            Guid packageId = path.PackageId();
            if (packageId == Guid.Empty)
                throw new Exception(lLQ0.ELQe.ULf1(229338));

            // IndexOf finds the first segment equal to the formatted package id, and everything
            // after it is kept. For [G1, G2, m] the package id is the outer G1, so the result is
            // [G2, m]. If no segment equals that text, IndexOf returns -1, startIndex becomes 0
            // and the whole path is returned.
            int startIndex = Array.IndexOf((string[]) path, packageId.ToString(lLQ0.ELQe.ULf1(48948))) + 1;
            return ((string[]) path).Skip(startIndex).Take(((string[]) path).Length - startIndex).ToArray();
        }

        public static KeyData RelativeKey(this KeyData key)
        {
            return new KeyData(key.Path.RelativePath());
        }

        public static KeyData PrependPackageId(this KeyData key, Guid packageId)
        {
            return new KeyData(key.Path.PrependPackageId(packageId));
        }

        public static string[] PrependPackageId(this object path, Guid packageId)
        {
            // The new array is one longer, with the id at index 0 and the original path shifted by
            // one: [a, b] becomes [G, a, b].
            string[] array = new string[((string[]) path).Length + 1];
            array[0] = packageId.ToString(lLQ0.ELQe.ULf1(48948));
            ((string[]) path).CopyTo(array, 1);
            return array;
        }

        public static Guid SubPackageId(this KeyData key)
        {
            // The inner GUID sits just before the final segment; any non-sub-package key yields
            // Guid.Empty.
            if (key.IsSubPackage())
                return Guid.Parse(key.Path[key.Path.Length - 2]);

            return Guid.Empty;
        }

        public static List<EntryInfo> GetEntries(this object store, Guid packageId, string groupName = null)
        {
            // The GUID is formatted the same way as path segments, then passed to the name-based
            // overload.
            return store.GetEntries(packageId.ToString(lLQ0.ELQe.ULf1(48948)), groupName);
        }

        public static List<EntryInfo> GetEntries(this object store, object name, string groupName = null)
        {
            ItemGroup root;
            // With a group name, the search starts in that child of the header root instead of the
            // root itself.
            if (groupName != null)
            {
                root = ((HIxT)store).Header.Root.ChildGroups[groupName];
            }
            else
            {
                root = ((HIxT)store).Header.Root;
            }

            ItemGroup group = root;
            // A name matching a child group returns that group's items from GetItems(true).
            // Otherwise the name is looked up as a single item and returned in a one-element list.
            if (group.ChildGroups.TryGetValue((string)name, out var childGroup))
            {
                return childGroup.GetItems(true);
            }

            List<EntryInfo> list = new List<EntryInfo>();
            list.Add(group.Items[(string)name]);
            return list;
        }

        public static KeyData ToKey(this object path)
        {
            // The argument is cast to string[] and wrapped without any check.
            return new KeyData((string[])path);
        }
    }
}
