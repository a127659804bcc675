using System;
using System.IO;
using Quaratia.Errors;
namespace Quaratia.IO {
    /// <summary>
    /// Represents temporary directory used by Quaratia.
    /// </summary>
    public class TempDirectory {
        /// <summary>
        /// Gets directory path.
        /// </summary>
        public static string RootPath {
            // Throws until Create has run, and throws again after Delete has reset the path to
            // null.
            get {
                // The message text comes from a lookup table, and the same key is used for both
                // properties.
                if (mTempDir == null) throw new QuaratiaException(lLQ0.ELQe.ULf1(268320));
                return mTempDir;
            }
        }
        /// <summary>
        /// Gets sub directory path.
        /// </summary>
        public static string SubDirectoryPath {
            // Holds the unique per-session folder inside the shared root. Like RootPath, it is
            // null before Create and after Delete.
            get {
                if (dir == null) throw new QuaratiaException(lLQ0.ELQe.ULf1(268320));
                return dir;
            }
        }
        /// <summary>
        /// Creates temporary directory if temp generator not created.
        /// </summary>
        public static void Create() {
            // The shared root sits under the user's temp path. A direct string append is used
            // here, so the looked-up suffix must supply its own separator.
            var root = new DirectoryInfo(Path.GetTempPath() + lLQ0.ELQe.ULf1(268292));

            // Other sessions may share this root, so it is created only when it is missing and is
            // never wiped here.
            if (!root.Exists) {
                root.Create();
            }
            mTempDir = root.FullName;

            // A new GUID folder is made on every call. Calling Create twice leaves the first
            // folder behind, and only the newest one is tracked for Delete.
            dir = root.CreateSubdirectory(Guid.NewGuid().ToString()).FullName;
        }
        /// <summary>
        /// Deletes temp directories.
        /// </summary>
        public static void Delete() {
            // This removes the session folder and everything in it recursively, but leaves the
            // shared root. If Create was never called, dir is null and Directory.Delete throws.
            System.IO.Directory.Delete(dir, true);
            // Clearing both paths makes later reads of RootPath and SubDirectoryPath throw until
            // Create runs again.
            mTempDir = null;
            dir = null;
        }
        private TempDirectory() {
        }
        private static string mTempDir;
        private static string dir;
    }
}
