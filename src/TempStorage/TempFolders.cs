/*
 * Sets up a temp folder named by bJku and a fresh GUID-named session subfolder, whose paths the
 * getters return. Cleanup deletes the session folder and clears both paths, after which the
 * getters throw until Initialize runs again.
 */
using System;
using System.IO;
using Errors;

namespace TempStorage {
  public class TempFolders {
    private static string rootPath;
    private static string sessionPath;

    private TempFolders() {}

    public static void Initialize() {
      var root = new DirectoryInfo(Path.GetTempPath() + wxDc.FxDB.bJku(261832));
      if (!root.Exists) {
        root.Create();
      }
      rootPath = root.FullName;
      sessionPath = root.CreateSubdirectory(Guid.NewGuid().ToString()).FullName;
    }

    /// <summary>
    /// Only the session folder is deleted, recursively; the root stays.
    /// </summary>
    public static void Cleanup() {
      Directory.Delete(sessionPath, true);
      rootPath = null;
      sessionPath = null;
    }

    public static string RootPath {
      get {
        if (rootPath == null) {
          throw new ApplicationStateException(wxDc.FxDB.bJku(261860));
        }
        return rootPath;
      }
    }

    public static string SessionPath {
      get {
        if (sessionPath == null) {
          throw new ApplicationStateException(wxDc.FxDB.bJku(261860));
        }
        return sessionPath;
      }
    }
  }
}
