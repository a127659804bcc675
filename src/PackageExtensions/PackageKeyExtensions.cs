/*
 * Classifies package store paths by their trailing segments and extracts package and sub-package
 * GUIDs from them, and adds copy and lookup helpers on `dVe` stores. Every `string[]` overload
 * wraps the path in a `PackageKey` and defers to the key version. `IsPackageDependency` combines
 * the sub-package and metadata checks. `PackageId` and `SubPackageId` depend on `IsSubPackage` to
 * decide which segments hold the GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GVD;
using Wgh;
using wxDc;
using PackageKeys;

namespace PackageExtensions
{
    public static class PackageKeyExtensions
    {
        public static void CopyFile(this dVe source, PackageKey sourceKey, dVe target, PackageKey targetKey)
        {
            // The entry read here supplies the `LastWriteTime` passed to the target, so the copy
            // keeps the source's timestamp.
            var key = source.LTgI(sourceKey.Path);

            using var input = source.NC5e(sourceKey.Path);
            using var output = target.sC5h(targetKey.Path, key.LastWriteTime);

            input.CopyTo(output);
        }

        /// <summary>
        /// Copies within a single store by passing it as both source and target.
        /// </summary>
        public static void CopyFile(this dVe store, PackageKey sourceKey, PackageKey targetKey)
        {
            store.CopyFile(sourceKey, store, targetKey);
        }

        /// <summary>
        /// True only when the path has at least three segments, ends with a fixed marker, and its
        /// two preceding segments both parse as GUIDs. For example, [..., A, B, marker] with A and
        /// B valid GUIDs qualifies.
        /// </summary>
        public static bool IsSubPackage( this PackageKey key )
        {
            if ( ( key.Path != null ) && ( key.Path.Length >= 3 ) && ( key.Path.Last() == FxDB.bJku( 215234 ) ) )
            {
                return Guid.TryParse( key.Path[ key.Path.Length - 3 ], out Guid packageId ) && Guid.TryParse( key.Path[ key.Path.Length - 2 ], out Guid subPackageId );
            }

            return false;
        }

        public static bool IsSubPackage( this string[] path ) => IsSubPackage( new PackageKey( path ) );

        public static bool IsPackageMetadata( this PackageKey key )
        {
            // Matches when the last segment equals either of two fixed names.
            return ( ( key.Path != null ) && ( key.Path.Last() == FxDB.bJku( 223802 ) ) ) || ( ( key.Path != null ) && ( key.Path.Last() == FxDB.bJku( 42134 ) ) );
        }

        public static bool IsPackageMetadata( this string[] path ) => IsPackageMetadata( new PackageKey( path ) );

        public static bool IsPackageDependency( this PackageKey key ) => IsSubPackage( key ) || IsPackageMetadata( key );

        public static bool IsPackageDependency( this string[] path ) => IsPackageDependency( new PackageKey( path ) );

        public static bool IsDesignDocument( this string[] path ) => IsDesignDocument( new PackageKey( path ) );

        public static bool IsDesignDocument( this PackageKey key ) => ( key.Path != null ) && ( key.Path.Last() == FxDB.bJku( 223824 ) );

        public static bool IsFileMetadataDocument( this string[] path ) => IsFileMetadataDocument( new PackageKey( path ) );

        public static bool IsFileMetadataDocument( this PackageKey key ) => ( key.Path != null ) && ( key.Path.Last() == FxDB.bJku( 223856 ) );

        public static bool HasMetadataExtension( this string[] path ) => HasMetadataExtension( new PackageKey( path ) );

        /// <summary>
        /// Compares the text after the final '.' of the last segment; a name with no dot is
        /// compared whole.
        /// </summary>
        public static bool HasMetadataExtension( this PackageKey key ) => ( key.Path != null ) && ( key.Path.Last().Split('.').Last() == FxDB.bJku( 116042 ) );

        public static bool IsSecondaryMetadataDocument( this string[] path ) => IsSecondaryMetadataDocument( new PackageKey( path ) );

        public static bool IsSecondaryMetadataDocument( this PackageKey key ) => ( key.Path != null ) && ( key.Path.Last() == FxDB.bJku( 223892 ) );

        /// <summary>
        /// For a sub-package the GUID is the third-from-last segment, otherwise the
        /// second-from-last. For example, [x, A, file] yields A, while a null or one-segment path,
        /// or a non-GUID segment, yields `Guid.Empty`.
        /// </summary>
        public static Guid PackageId( this PackageKey key )
        {
            if ( ( key.Path != null ) && ( key.Path.Length >= 2 ) )
            {
                if ( IsSubPackage( key ) )
                {
                    // `Parse` is used because `IsSubPackage` has already confirmed this segment
                    // parses.
                    return Guid.Parse( key.Path[ key.Path.Length - 3 ] );
                }

                if ( Guid.TryParse( key.Path[ key.Path.Length - 2 ], out Guid id ) )
                {
                    return id;
                }

                return Guid.Empty;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Returns `Guid.Empty` for any key that is not a sub-package.
        /// </summary>
        public static Guid SubPackageId( this PackageKey key )
        {
            if ( IsSubPackage( key ) )
            {
                return Guid.Parse( key.Path[ key.Path.Length - 2 ] );
            }

            return Guid.Empty;
        }

        public static List<XVU.lVX> GetPackageEntries(this dVe store, Guid packageId, String options = null) {
			// The GUID is formatted with a fixed format string so it matches the group or item
			// names in the store.
			return store.GetEntries (packageId.ToString (FxDB.bJku(74758)), options);
		}
		
		/// <summary>
		/// `options` selects a child group of the root to search; null searches the root itself. A
		/// matching child group yields its `pTku(true)` result, otherwise the single item with that
		/// name is returned in a one-element list.
		/// </summary>
		public static List<XVU.lVX> GetEntries(this dVe store, Object name, String options = null) {
			cVI.aV1 groupData;
			
			if (options != null) {
				groupData = store.Header.Root.ChildGroups [options];
			} else {
				groupData = store.Header.Root;
			}
			
			if (groupData.ChildGroups.TryGetValue((String)name, out cVI.aV1 result)) {
				return result.pTku (true);
			} else {
				List<XVU.lVX> temp = new List<XVU.lVX>();
				temp.Add(groupData.Items [(String)name]);
				return temp;
			}
		}
    }
}
