using System;
using System.IO;
using System.Linq;

namespace jVp
{
    /// <summary>
    /// Build C's helpers over store keys (build A holds the same class as
    /// PackageStore.Extensions.KeyHelper). The object parameters are cast to GVD.dVe, so any other
    /// type throws InvalidCastException.
    /// </summary>
    public static class hVW
    {
        /// <summary>
        /// Copies one entry from source to target. The source entry's LastWriteTime is read first
        /// and handed to the target writer, so the copy keeps the source's write time rather than
        /// the time of the copy.
        /// </summary>
        public static void FTPI(object source, VV5.HVg sourceKey, object target, VV5.HVg targetKey)
        {
            var entry = ((GVD.dVe)source).LTgI(sourceKey);
            using (Stream input = ((GVD.dVe)source).NC5e(sourceKey))
            {
                using (Stream output = ((GVD.dVe)target).qTgK(targetKey, entry.LastWriteTime))
                {
                    input.CopyTo(output);
                }
            }
        }

        /// <summary>
        /// Copies within one store; the source and target keys should differ, because both streams
        /// stay open during the copy.
        /// </summary>
        public static void pTPl(object store, VV5.HVg sourceKey, VV5.HVg targetKey)
        {
            FTPI(store, sourceKey, store, targetKey);
        }

        /// <summary>
        /// True for [..., parentId, subId, marker], where both segments before the marker parse as
        /// Guids.
        /// </summary>
        private static bool IsSubPackage(string[] path)
        {
            if (path != null && path.Length >= 3 && path.Last() == wxDc.FxDB.bJku(215234))
            {
                if (!Guid.TryParse(path[path.Length - 3], out _))
                {
                    return false;
                }
                return Guid.TryParse(path[path.Length - 2], out _);
            }
            return false;
        }

        /// <summary>
        /// Two different final segments both count as package metadata (the two parts dFt.oFv
        /// reads through rwa.Rs58).
        /// </summary>
        public static bool IsPackageMetadata(object path)
        {
            string[] parts = (string[])path;
            if (parts == null)
            {
                return false;
            }
            return parts.Last() == wxDc.FxDB.bJku(223802) || parts.Last() == wxDc.FxDB.bJku(42134);
        }

        /// <summary>
        /// Sub-package keys and package metadata keys are both treated as dependency entries (as
        /// cw3.twV.IsPackageDependency).
        /// </summary>
        public static bool IsPackageDependency(object path)
        {
            return IsSubPackage((string[])path) || IsPackageMetadata(path);
        }

        /// <summary>
        /// Searches the root, or the named child group under the root. If name is a child group,
        /// all its entries are returned; otherwise the single item of that name (a missing group or
        /// item throws KeyNotFoundException from the dictionary indexer).
        /// </summary>
        public static System.Collections.Generic.List<XVU.lVX> TTPd(object store, object name, string groupName = null)
        {
            cVI.aV1 group = groupName != null ? ((GVD.dVe)store).Header.Root.ChildGroups[groupName] : ((GVD.dVe)store).Header.Root;
            if (group.ChildGroups.TryGetValue((string)name, out cVI.aV1 childGroup))
            {
                return childGroup.pTku(true);
            }
            return new System.Collections.Generic.List<XVU.lVX> { group.Items[(string)name] };
        }

        /// <summary>The design document's key: its final segment is the reserved entry name.</summary>
        public static bool IsDesignDocument(object path)
        {
            string[] parts = (string[])path;
            return parts != null && parts.Last() == wxDc.FxDB.bJku(223824);
        }
    }
}
