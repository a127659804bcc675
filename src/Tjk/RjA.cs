/*
 * Holds a project's parts, which are streams addressed by a package id, a sub-package id and a
 * tag, and loads and saves them as one file. By default the parts live in an If0 package backed by
 * a working file in a working directory. While the static saveTo8 switch is on, parts go instead
 * into the current libraryStore archive, and saving zips the whole project directory with FastZip.
 * Opening runs through VYwm: OpenFile either imports a zip, loads a read-only tfV view in Read
 * mode, or parses the file into a new package, and then ReadFormat reads the version from the
 * format parts. Access to Location is released with aYwM and claimed with kYww around every
 * overwrite.
 */
using Quaratia.IO;
using B7o;
using DfF;
using FHt;
using fraD;
using gHU;
using Gfg;
using hf6;
using HfI;
using ICSharpCode.SharpZipLib.Zip;
using kHp;
using Kfo;
using llg;
using Ofb;
using OUX;
using Qfp;
using qrN8;
using Qzj;
using RrNZ;
using Sf7;
using sHu;
using SzW;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UfB;
using Platform.Versioning;
using Storage;
using xiV;

#nullable disable

namespace Tjk
{
  public class RjA
  {
    /// <summary>
    /// Public static field, shared by every instance.
    /// </summary>
    public static Guid BYMk;
    private bool useFileLock;
    /// <summary>
    /// Static, so it is shared by all instances: while it is true, Create writes to libraryStore
    /// and saving produces a zip of the project directory instead of a package.
    /// </summary>
    private static bool saveTo8;
    private string location;
    /// <summary>
    /// Working directory from O78.wq5Q; Close deletes it, and TYwZ temporarily swaps it.
    /// </summary>
    private string projectDir;
    /// <summary>
    /// Backing file of the writable package; the constructor and OpenFile place it in the project
    /// directory.
    /// </summary>
    private string tempFilePath;
    private readonly AccessMode accessMode;
    /// <summary>
    /// Writable store used outside Read mode; it is null in Read mode until a zip or a package file
    /// is opened.
    /// </summary>
    private If0 package;
    /// <summary>
    /// Read-only view, set only by tfV.Load when a non-zip file is opened in Read mode.
    /// </summary>
    public tfV aYMQ;
    private Dictionary<Guid, string> idNames;
    /// <summary>
    /// Target of Create while saveTo8 is on; it is set only inside an mYwP or HYwW scope and is
    /// null otherwise.
    /// </summary>
    private DataArchive libraryStore;
    private static readonly string ResourcesTag = "Resources";
    private static readonly string ExportFolderName = "Export";
    private static readonly string ExportFileName = "Export.xml";
    /// <summary>
    /// Tags that BYw4 returns even when they lack the suffix filter it applies.
    /// </summary>
    private static readonly string[] RootPartNames = new string[2]
    {
      ExportFolderName,
      ExportFileName
    };
    /// <summary>
    /// Re-entry guard for UpgradeIfNeeded.
    /// </summary>
    private bool upgrading;

    public bool jYMj() => this.useFileLock;

    public void EYM7(bool value) => this.useFileLock = value;

    public static bool hYMO() => RjA.saveTo8;

    private static void SetSaveTo8(bool value) => RjA.saveTo8 = value;

    public string Location
    {
      get => this.location;
      private set => this.location = value;
    }

    private string GetProjectDir() => this.projectDir;

    private void SetProjectDir(string value) => this.projectDir = value;

    public string DYME() => this.tempFilePath;

    public void vYMe(string value) => this.tempFilePath = value;

    public If0 lYMu() => this.package;

    /// <summary>
    /// Replacing the package closes the previous one with false; assigning the instance already
    /// held does nothing, so the current package is not closed by mistake.
    /// </summary>
    private void SetPackage(If0 value)
    {
      if (this.package == value)
        return;
      If0 oldPackage = this.package;
      if (oldPackage != null)
        oldPackage.Close(false);
      this.package = value;
    }

    /// <summary>
    /// True only in Read mode after a read-only view has loaded; every reader that switches between
    /// the view and the package uses this test.
    /// </summary>
    public bool gYMi()
    {
      if (this.accessMode != AccessMode.Read)
        return false;
      return this.aYMQ != null;
    }

    /// <summary>
    /// Read source: the read-only view when present, otherwise the package.
    /// </summary>
    public BfM uYMF() => this.aYMQ ?? (BfM) this.lYMu();

    private Dictionary<Guid, string> GetIdNames() => this.idNames;

    private void SetIdNames(Dictionary<Guid, string> value) => this.idNames = value;

    public string YYM4() => this.GetProjectDir();

    /// <summary>
    /// Outside Read mode a fresh package file is created at once in a new working directory. In
    /// Read mode no package exists, so package-based calls need OpenFile first.
    /// </summary>
    public RjA(AccessMode mode = AccessMode.ReadWrite)
    {
      this.idNames = new Dictionary<Guid, string>();
      this.accessMode = mode;
      this.SetProjectDir(O78.wq5Q(null));
      this.vYMe(Path.Combine(this.GetProjectDir(), Guid.NewGuid().ToString(xraI.qESJ(49976)) + xraI.qESJ(8480)));
      if (this.accessMode == AccessMode.Read)
        return;
      this.SetPackage(new If0(System.IO.File.Create(this.DYME()), AccessMode.ReadWrite, false));
    }

    /// <summary>
    /// Moves the project to path. A file that already exists there must be claimable; if not, the
    /// old location is restored and re-claimed and error is set, with one message for a read-only
    /// file and another otherwise. A path that fails both FileHelper checks keeps the new Location
    /// but writes nothing.
    /// </summary>
    public void LYw3(string path, out string error)
    {
      error = (string) null;
      string oldLocation = this.Location;
      this.aYwM();
      this.Location = path;
      if (!FileHelper.n2R5(path) && !FileHelper.X2Ry(path))
        return;
      System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.Location);
      if (fileInfo.Exists && !this.kYww())
      {
        this.Location = oldLocation;
        this.kYww();
        if (fileInfo.IsReadOnly)
          error = nf1.i2JE(xraI.qESJ(23890));
        else
          error = nf1.i2JE(xraI.qESJ(168464));
        return;
      }
      this.Save((Func<string, bool>) null);
    }

    public Stream Create(rz2 pkg) => this.Create(mjn.ProjectFileQueryRequest.FromProject(pkg));

    public Stream Create(
      Guid pkgId = default (Guid),
      Guid subPkgId = default (Guid),
      string tag = null)
    {
      return this.Create(mjn.ProjectFileQueryRequest.Create(pkgId, subPkgId, tag));
    }

    /// <summary>
    /// With saveTo8 on, the part goes into libraryStore under its extension alone, so package and
    /// sub-package ids are dropped. The caller needs an open mYwP or HYwW scope, because otherwise
    /// libraryStore is null.
    /// </summary>
    public Stream Create(mjn.ProjectFileQueryRequest key)
    {
      if (!RjA.hYMO())
        return this.lYMu().MF6q(key.ToPath(), null);
      return this.libraryStore.Create(key.ProjectFileExtension, null);
    }

    /// <summary>
    /// Removes a whole package group, or only one sub-package group when subPkgId is given, by
    /// passing a one- or two-segment path with true. The key overload passes the full part path
    /// with false.
    /// </summary>
    public void Delete(Guid pkgId, Guid? subPkgId = null)
    {
      string[] paths = new string[subPkgId.HasValue ? 2 : 1];
      paths[0] = pkgId.ToString(xraI.qESJ(49976));
      if (subPkgId.HasValue)
        paths[1] = subPkgId.Value.ToString(xraI.qESJ(49976));
      this.lYMu().Delete(paths, true);
    }

    public void Delete(mjn.ProjectFileQueryRequest key) => this.lYMu().Delete(key.ToPath().Path, false);

    /// <summary>
    /// In Read mode only the read-only view is closed. Otherwise the package is disposed before its
    /// backing file and the working directory are deleted.
    /// </summary>
    public void Close()
    {
      if (this.accessMode == AccessMode.Read)
      {
        this.aYMQ?.Close(false);
        return;
      }
      this.lYMu().Dispose();
      if (System.IO.File.Exists(this.DYME()))
        System.IO.File.Delete(this.DYME());
      FileHelper.DeleteDirectory(this.GetProjectDir());
    }

    /// <summary>
    /// Checks for the part with the fixed tag under the given package and sub-package.
    /// </summary>
    public bool kYwF(Guid pkgId, Guid subPkgId = default (Guid)) => this.lYMu().H2F4(mjn.ProjectFileQueryRequest.Create(pkgId, subPkgId, xraI.qESJ(214878)).ToPath());

    public static FileKey UYwS(object key) => ((mjn.ProjectFileQueryRequest) key).ToPath();

    public static FileKey FYw5(Guid pkgId = default (Guid), Guid subPkgId = default (Guid), string tag = null) => RjA.UYwS((object) mjn.ProjectFileQueryRequest.Create(pkgId, subPkgId, tag));

    public Stream pYwy(mjn.ProjectFileQueryRequest key) => this.uYMF().BF6H(RjA.UYwS((object) key));

    public IEnumerable<mjn.ProjectFileQueryRequest> jYwJ(Guid pkgId) => jHD.Select<FileKey, mjn.ProjectFileQueryRequest>((IEnumerable<FileKey>) this.uYMF().LF6X(pkgId), new VHP<FileKey, mjn.ProjectFileQueryRequest>(x => (mjn.ProjectFileQueryRequest) x));

    /// <summary>
    /// Reads the package's keys, not the read-only view's, and yields those whose extension is one
    /// of RootPartNames or ends with the suffix used for format parts.
    /// </summary>
    public IEnumerable<mjn.ProjectFileQueryRequest> BYw4()
    {
      IEnumerable<mjn.ProjectFileQueryRequest> keys = jHD.Select<FileKey, mjn.ProjectFileQueryRequest>(this.lYMu().X2FH(), new VHP<FileKey, mjn.ProjectFileQueryRequest>(x => (mjn.ProjectFileQueryRequest) x));
      VHP<mjn.ProjectFileQueryRequest, bool> filter = new VHP<mjn.ProjectFileQueryRequest, bool>(key => jHD.D21i<string>(RjA.RootPartNames, key.ProjectFileExtension) || key.ProjectFileExtension.EndsWith(xraI.qESJ(202044)));
      foreach (mjn.ProjectFileQueryRequest key in jHD.G2Em<mjn.ProjectFileQueryRequest>(keys, filter))
        yield return key;
    }

    /// <summary>
    /// Top-level names count as package ids only when they are exactly 32 characters long and parse
    /// as a Guid.
    /// </summary>
    public IEnumerable<Guid> DYwd()
    {
      foreach (string key in this.tYwx())
      {
        Guid result;
        if (key.Length == 32 && Guid.TryParse(key, out result))
          yield return result;
      }
    }

    /// <summary>
    /// The three criteria are OR-ed: a key matches if any criterion that was supplied matches. With
    /// all arguments left at their defaults nothing is yielded. Example: pkgId=A and tag="x" yields
    /// every key under A plus every key whose last segment is "x".
    /// </summary>
    public IEnumerable<mjn.ProjectFileQueryRequest> vYwk(
      Guid pkgId = default (Guid),
      Guid subPkgId = default (Guid),
      string tag = null)
    {
      string pkgKey = pkgId.ToString(xraI.qESJ(49976));
      string subPkgKey = subPkgId.ToString(xraI.qESJ(49976));
      foreach (FileKey jfJ in this.GetAllKeys())
      {
        if (pkgId != Guid.Empty && jfJ.Path[0] == pkgKey
          || subPkgId != Guid.Empty && jfJ.Path.Length > 1 && jfJ.Path[1] == subPkgKey
          || tag != null && jfJ.Path[jfJ.Path.Length - 1] == tag)
          yield return (mjn.ProjectFileQueryRequest) jfJ.Path;
      }
    }

    /// <summary>
    /// Yields the child group names under the package group that parse as Guids. There are no
    /// results when there is no package, no such group, or no child groups.
    /// </summary>
    public IEnumerable<Guid> OYwA(Guid pkgId)
    {
      if (this.lYMu() == null)
        yield break;
      TfH group = jHD.G21f<string, TfH>(this.lYMu().Groups, pkgId.ToString(xraI.qESJ(49976)), null);
      if (group == null || group.ChildGroups == null)
        yield break;
      foreach (string key in group.ChildGroups.Keys)
      {
        Guid result;
        if (Guid.TryParse(key, out result))
          yield return result;
      }
    }

    private IEnumerable<FileKey> GetAllKeys() => !this.gYMi() ? (IEnumerable<FileKey>) this.lYMu().X2FH() : (IEnumerable<FileKey>) this.aYMQ.A2Rj();

    public IEnumerable<mjn.ProjectFileQueryRequest> MYws() => jHD.Select<FileKey, mjn.ProjectFileQueryRequest>(this.GetAllKeys(), new VHP<FileKey, mjn.ProjectFileQueryRequest>(x => (mjn.ProjectFileQueryRequest) x));

    public IEnumerable<string> tYwx() => this.gYMi() ? (IEnumerable<string>) this.aYMQ.Root.children.Keys : (IEnumerable<string>) this.lYMu().Groups.Keys;

    /// <summary>
    /// Returns null when the package has no group; otherwise it reduces the LastWriteTime of the
    /// entries from group.C25O(true) with jHD.J211.
    /// </summary>
    public DateTime? iYw9(Guid pkgId)
    {
      TfH group = jHD.G21f<string, TfH>(this.lYMu().Groups, pkgId.ToString(xraI.qESJ(49976)), null);
      return group == null ? new DateTime?() : new DateTime?(jHD.J211<DateTime>(jHD.Select<Rf8, DateTime>((IEnumerable<Rf8>) group.C25O(true), new VHP<Rf8, DateTime>(x => x.LastWriteTime))));
    }

    /// <summary>
    /// A path that is not an existing directory and passes either FileHelper check is opened as a
    /// file; anything else is imported as a folder. On a null version the claim is released and the
    /// previous Location is restored.
    /// </summary>
    public VersionNumber VYwm(string path, out string error)
    {
      string oldLocation = this.Location;
      this.Location = path;
      VersionNumber fjy;
      if (!new DirectoryInfo(path).Exists && (FileHelper.n2R5(path) || FileHelper.X2Ry(path)))
        fjy = this.OpenFile(path, out error);
      else
        fjy = this.ImportFolder(path, out error);
      if (fjy == (VersionNumber) null)
      {
        this.aYwM();
        this.Location = oldLocation;
      }
      return fjy;
    }

    private VersionNumber ImportFolder(string path, out string error)
    {
      this.ImportDirectory(new DirectoryInfo(path));
      VersionNumber fjy;
      this.HYwb(out fjy, out error);
      return fjy;
    }

    /// <summary>
    /// Each directory's name is parsed as a Guid, with Empty if it does not parse, and passed down
    /// as the parent id. Example: root/A/B/f becomes the part (A, B, "f"), while root/A/g becomes
    /// (A, Empty, "g"), because ImportFile shifts the folder id into the package slot when there is
    /// no parent.
    /// </summary>
    private void ImportDirectory(DirectoryInfo directory, Guid parentId = default (Guid))
    {
      Guid guid;
      Guid.TryParse(((FileSystemInfo) directory).Name, out guid);
      FileSystemInfo[] fileSystemInfos = directory.GetFileSystemInfos();
      for (int index = 0; index < fileSystemInfos.Length; ++index)
      {
        FileSystemInfo fileSystemInfo = fileSystemInfos[index];
        if (fileSystemInfo is DirectoryInfo)
          this.ImportDirectory((DirectoryInfo) fileSystemInfo, guid);
        else if (fileSystemInfo is System.IO.FileInfo fileInfo)
          this.ImportFile(fileInfo, guid, parentId);
      }
    }

    /// <summary>
    /// Goes through Create, so with saveTo8 on the file lands in libraryStore rather than in the
    /// package.
    /// </summary>
    private void ImportFile(System.IO.FileInfo file, Guid folderId = default (Guid), Guid parentId = default (Guid))
    {
      using (FileStream fileStream = file.Open(FileMode.Open))
      {
        using (Stream stream = this.Create(mjn.ProjectFileQueryRequest.Create(parentId != Guid.Empty ? parentId : folderId, parentId != Guid.Empty ? folderId : Guid.Empty, ((FileSystemInfo) file).Name)))
          ((Stream) fileStream).CopyTo(stream);
      }
    }

    public void Save(Func<string, bool> saveFilter) => this.SaveTo(this.Location, saveFilter);

    /// <summary>
    /// Leaves only the current format part. In zip mode it deletes every matching file in the
    /// project directory except the marker, resetting attributes to Normal first so that read-only
    /// files can be deleted, then rewrites the marker and creates any missing standard folders. In
    /// package mode it deletes the other format parts and writes the current one only if it is
    /// absent.
    /// </summary>
    private void PrepareSave()
    {
      if (RjA.hYMO())
      {
        DirectoryInfo projectDirInfo = new DirectoryInfo(this.GetProjectDir());
        string markerFile = Path.Combine(this.GetProjectDir(), string.Format(xraI.qESJ(364010), (object) HiK.n2mw));
        foreach (System.IO.FileInfo file in jHD.c2ed<System.IO.FileInfo>(FileHelper.GetFileInfos(projectDirInfo, xraI.qESJ(202044), false)))
        {
          if (((FileSystemInfo) file).FullName != markerFile)
          {
            ((FileSystemInfo) file).Attributes = FileAttributes.Normal;
            ((FileSystemInfo) file).Delete();
          }
        }
        StreamWriter streamWriter = new StreamWriter(markerFile);
        streamWriter.Write(HiK.N2mM);
        streamWriter.Close();
        string[] folders = ezw.ynGn;
        for (int index = 0; index < folders.Length; ++index)
        {
          DirectoryInfo folder = new DirectoryInfo(Path.Combine(this.GetProjectDir(), folders[index].Replace(xraI.qESJ(364264), "")));
          if (!((FileSystemInfo) folder).Exists)
            folder.Create();
        }
      }
      else
      {
        string partName = string.Format(xraI.qESJ(364010), (object) HiK.c2mf);
        List<string> partNames = this.lYMu().W2FF();
        if (partNames != null)
        {
          foreach (string name in jHD.G2Em<string>(partNames, new VHP<string, bool>(x => x != partName)))
            this.lYMu().Delete(new string[1] { name }, false);
        }
        if (partNames != null && partNames.Contains(partName))
          return;
        using (StreamWriter streamWriter = new StreamWriter(sf9.b2ys(this.lYMu().X2Fl(partName, null))))
          streamWriter.Write(HiK.T2mW);
      }
    }

    public void kYwo(string path, bool b, Func<string, bool> saveFilter) => this.SaveTo(path, saveFilter);

    /// <summary>
    /// PrepareSave runs first so the saved output carries the current format part. When the target
    /// is the current Location, the claim is released before writing so the file can be replaced,
    /// and it is claimed again afterwards.
    /// </summary>
    private void SaveTo(string path, Func<string, bool> saveFilter)
    {
      this.PrepareSave();
      bool flag = this.Location == path;
      if (flag)
        this.aYwM();
      this.WriteFile(path, saveFilter);
      if (!flag)
        return;
      this.kYww();
    }

    /// <summary>
    /// Writes to a Guid-named file in the project directory's parent, then copies it over path with
    /// overwrite. A failure to delete the intermediate file is ignored, so it can remain on disk.
    /// </summary>
    private void WriteFile(string path, Func<string, bool> saveFilter)
    {
      string fullName = ((FileSystemInfo) new DirectoryInfo(this.GetProjectDir()).Parent).FullName;
      string tempPath = Path.Combine(fullName, Guid.NewGuid().ToString(xraI.qESJ(49976)) + xraI.qESJ(8480));
      if (System.IO.File.Exists(tempPath))
        System.IO.File.Delete(tempPath);
      if (RjA.hYMO())
      {
        this.WriteZip(tempPath);
      }
      else
      {
        using (FileStream fileStream = System.IO.File.Create(tempPath))
          If0.d2F9(fileStream, this.lYMu(), saveFilter);
      }
      System.IO.File.Copy(tempPath, path, true);
      try
      {
        System.IO.File.Delete(tempPath);
      }
      catch (IOException)
      {
      }
    }

    private void WriteZip(string path)
    {
      // Zips the whole project directory recursively with an empty filter, then opens the result,
      // reads its first entry and closes it.
      new FastZip().CreateZip(path, this.GetProjectDir(), true, "");
      ZipInputStream zipInputStream = new ZipInputStream((Stream) System.IO.File.OpenRead(path));
      zipInputStream.GetNextEntry();
      ((Stream) zipInputStream).Close();
    }

    /// <summary>
    /// Switches every instance to zip mode with a fresh project directory. Disposing the result
    /// restores both the prior directory and the prior switch value, so scopes must be disposed in
    /// reverse order.
    /// </summary>
    public IDisposable TYwZ()
    {
      bool oldSaveTo8 = RjA.hYMO();
      string oldProjDir = this.GetProjectDir();
      RjA.SetSaveTo8(true);
      this.SetProjectDir(O78.wq5Q(null));
      return (IDisposable) new Disposal.DisposableAction(new FHJ(() =>
      {
        this.SetProjectDir(oldProjDir);
        RjA.SetSaveTo8(oldSaveTo8);
      }), null);
    }

    /// <summary>
    /// The archive path is projectDir/folder/xx/id/id plus a suffix, where xx is the two characters
    /// at index 30 of the id string and folder has one substring removed. This replaces
    /// libraryStore without keeping the previous one, and disposing the result closes it and sets
    /// it to null.
    /// </summary>
    public IDisposable mYwP(Guid libraryId, string folder)
    {
      string id = libraryId.ToString(xraI.qESJ(49976));
      string path = this.GetProjectDir() + xraI.qESJ(29814) + folder.Replace(xraI.qESJ(364264), "") + xraI.qESJ(29814) + id.Substring(30, 2) + xraI.qESJ(29814) + id + xraI.qESJ(29814) + id + xraI.qESJ(313426);
      DirectoryInfo directory = new System.IO.FileInfo(path).Directory;
      if (!((FileSystemInfo) directory).Exists)
        directory.Create();
      this.libraryStore = new DataArchive(System.IO.File.Create(path), AccessMode.Write);
      return (IDisposable) new Disposal.DisposableAction(new FHJ(this.CloseLibraryStore), null);
    }

    /// <summary>
    /// Redirects Create into a new archive over a stream from O78 until disposal. On disposal that
    /// archive is closed, the previous store is restored, and the stream is rewound and copied into
    /// an entry named after partId. The code reads the stream after Close(true), and it needs an
    /// outer store, because oldStore.Create is called.
    /// </summary>
    public IDisposable HYwW(Guid partId)
    {
      DataArchive oldStore = this.libraryStore;
      string partName = partId.ToString(xraI.qESJ(49976));
      Stream temp = O78.jq5V().uF7r();
      this.libraryStore = new DataArchive(temp, AccessMode.Write);
      return (IDisposable) new Disposal.DisposableAction(new FHJ(() =>
      {
        this.libraryStore.Close(true);
        this.libraryStore = oldStore;
        TrNB target = oldStore.Create(partName, null);
        temp.Seek(0L, SeekOrigin.Begin);
        temp.CopyTo((Stream) target);
        target.Close();
        temp.Close();
      }), null);
    }

    /// <summary>
    /// Always releases the current claim first. When useFileLock is off it reports success without
    /// claiming; when it is on, the result of hF7D decides, and any exception counts as failure.
    /// </summary>
    protected bool kYww()
    {
      this.aYwM();
      if (this.jYMj())
      {
        try
        {
          return O78.jq5V().hF7D(this.Location);
        }
        catch
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Does nothing before a Location has been set.
    /// </summary>
    protected void aYwM()
    {
      if (this.Location == null)
        return;
      O78.jq5V().BF7L(this.Location);
    }

    /// <summary>
    /// A writable file that cannot be claimed fails with O78.fqyo. The source is opened with
    /// FileShare.ReadWrite, so other writers are not blocked. Zip input always gets a new package
    /// and ImportZip; non-zip input gets a tfV view in Read mode or a parsed package otherwise. On
    /// failure the new directory is deleted; on success the project directory and backing path
    /// switch to the new values before the format is read.
    /// </summary>
    private VersionNumber OpenFile(string path, out string error)
    {
      this.aYwM();
      if (!new System.IO.FileInfo(path).IsReadOnly && !this.kYww())
      {
        error = O78.fqyo;
        return (VersionNumber) null;
      }
      string projDir = O78.wq5Q(null);
      string packagePath = Path.Combine(this.GetProjectDir(), Guid.NewGuid().ToString(xraI.qESJ(49976)) + xraI.qESJ(8480));
      this.aYwM();
      bool flag;
      using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
      {
        // A previous read-only view gets S2lp and is dropped before anything new is loaded.
        if (this.aYMQ != null)
          this.aYMQ.S2lp();
        this.aYMQ = (tfV) null;
        if (RjA.IsZip((object) fileStream))
        {
          this.SetPackage(new If0(System.IO.File.Open(packagePath, FileMode.CreateNew, FileAccess.ReadWrite), AccessMode.ReadWrite, false));
          this.ImportZip(fileStream, this.lYMu());
          error = (string) null;
          flag = true;
        }
        else if (this.accessMode == AccessMode.Read)
        {
          flag = tfV.Load((object) path, out this.aYMQ, out error);
        }
        else
        {
          this.SetPackage(new If0(System.IO.File.Open(packagePath, FileMode.CreateNew, FileAccess.ReadWrite), AccessMode.ReadWrite, false));
          flag = If0.k2Fs(fileStream, this.lYMu(), FileHelper.X2Ry(path), out error);
        }
      }
      if (!flag)
      {
        FileHelper.DeleteDirectory(projDir);
        return (VersionNumber) null;
      }
      this.kYww();
      this.SetProjectDir(projDir);
      this.vYMe(packagePath);
      return this.ReadFormat(out error);
    }

    /// <summary>
    /// Reads four bytes, converts them with BitConverter and compares them with a fixed constant.
    /// It then rewinds, so the stream must be seekable and the caller can read from the start.
    /// </summary>
    private static bool IsZip(object stream)
    {
      byte[] buffer = new byte[4];
      ((Stream) stream).Read(buffer, 0, 4);
      ((Stream) stream).Seek(0L, SeekOrigin.Begin);
      return BitConverter.ToUInt32(buffer, 0) == 67324752U;
    }

    /// <summary>
    /// Returns false for paths that fail both FileHelper checks or do not exist, and otherwise
    /// inspects the file's first bytes.
    /// </summary>
    public static bool vYwV(object path)
    {
      if (!FileHelper.n2R5(path) && !FileHelper.X2Ry(path) || !((FileSystemInfo) new System.IO.FileInfo((string) path)).Exists)
        return false;
      using (FileStream stream = new System.IO.FileInfo((string) path).OpenRead())
        return RjA.IsZip((object) stream);
    }

    /// <summary>
    /// Only file entries that match one of three name patterns are imported. The first
    /// '/'-separated segment picks the handling, and the last segment, with its suffix removed,
    /// must parse as a Guid or Guid.Parse throws. Segments that carry the format suffix, or that
    /// equal a special name, are copied raw; any other entry is buffered and, when it holds at
    /// least 1000 bytes, is read as a nested archive.
    /// </summary>
    private void ImportZip(System.IO.FileStream zipStream, If0 target)
    {
      using (ZipFile zipFile = new ZipFile((Stream) zipStream))
      {
        foreach (ZipEntry current in (IEnumerable) zipFile)
        {
          if (current.IsFile && (current.Name.EndsWith(xraI.qESJ(313426)) || current.Name.Contains(xraI.qESJ(202044)) || current.Name.Contains(xraI.qESJ(399544))))
          {
            string[] strArray = current.Name.Split('/');
            string source1 = strArray[0];
            string source2 = strArray.Length <= 1 ? (string) null : jHD.Last<string>((IList<string>) strArray);
            Guid guid = source2 != null ? Guid.Parse(source2.Replace(xraI.qESJ(313426), "")) : Guid.Empty;
            using (Stream stream1 = zipFile.GetInputStream(current))
            {
              if (source1.Contains(xraI.qESJ(202044)))
              {
                mjn.ProjectFileQueryRequest key = new mjn.ProjectFileQueryRequest();
                key.ProjectFileExtension = source1;
                using (Stream destination = sf9.b2ys(target.MF6q(key.ToPath(), null)))
                  stream1.CopyTo(destination);
              }
              else if (source1 == xraI.qESJ(399566))
              {
                mjn.ProjectFileQueryRequest key = new mjn.ProjectFileQueryRequest();
                key.ProjectFileExtension = xraI.qESJ(223500);
                using (Stream destination = sf9.b2ys(target.MF6q(key.ToPath(), null)))
                  stream1.CopyTo(destination);
              }
              else
              {
                MemoryStream ms = sf9.d2y9(stream1);
                if (((Stream) ms).Length >= 1000L)
                {
                  using (DataArchive store = new DataArchive(ms, AccessMode.Read))
                  {
                    // An archive containing the fixed-tag entry holds one package's parts
                    // directly. Otherwise each entry name is a sub-package Guid wrapping its own
                    // archive, and the one equal to the package id maps to the Empty sub-package.
                    if (jHD.D21i<string>(store.GetFileNames(), xraI.qESJ(214878)))
                    {
                      RjA.CopyStoreEntries((object) target, (object) store, (object) source1, guid, Guid.Empty);
                    }
                    else
                    {
                      foreach (string name in store.GetFileNames())
                      {
                        Guid subPkgId = Guid.Parse(name);
                        if (subPkgId == guid)
                          subPkgId = Guid.Empty;
                        using (DataArchive subStore = new DataArchive(store.Open(name), AccessMode.Read))
                          RjA.CopyStoreEntries((object) target, (object) subStore, (object) source1, guid, subPkgId);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// The fixed-tag entry takes its folder's name as its tag when the folder is listed in
    /// GlS.AYNh.
    /// </summary>
    private static string GetPartTag(object name, object folder)
    {
      if ((string) name == xraI.qESJ(214878) && GlS.AYNh.Contains((string) folder))
        return (string) folder;
      return (string) name;
    }

    /// <summary>
    /// Resources entries lose their package id but keep the sub-package id. An entry that throws
    /// anywhere in opening, keying or copying is skipped, and the rest are still copied.
    /// </summary>
    private static void CopyStoreEntries(object target, object store, object folder, Guid pkgId, Guid subPkgId)
    {
      foreach (string current in ((DataArchive) store).GetFileNames())
      {
        try
        {
          using (TrNB entry = ((DataArchive) store).Open(current))
          {
            mjn.ProjectFileQueryRequest key = new mjn.ProjectFileQueryRequest();
            key.PackageId = pkgId;
            key.SubPackageId = subPkgId;
            if ((string) folder == RjA.ResourcesTag)
            {
              key.PackageId = Guid.Empty;
              key.ProjectFileExtension = RjA.ResourcesTag;
            }
            else
              key.ProjectFileExtension = RjA.GetPartTag((object) current, folder);
            Stream destination = ((If0) target).MF6q(key.ToPath(), null);
            if (current == xraI.qESJ(214878))
              destination = sf9.b2ys(destination);
            using (destination)
              entry.CopyTo(destination);
          }
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Stops with null when no version can be read; otherwise the read version goes through
    /// UpgradeIfNeeded before it is returned.
    /// </summary>
    private VersionNumber ReadFormat(out string error)
    {
      VersionNumber version;
      if (!this.HYwb(out version, out error))
        return (VersionNumber) null;
      this.UpgradeIfNeeded(ref version, ref error);
      System.GC.Collect();
      return version;
    }

    /// <summary>
    /// Expects at least three '/' characters: the text before the first one is the tag, and the
    /// next two segments must parse as Guids. Example: "t/G1/G2/x" yields (G1, G2, "t").
    /// </summary>
    private (Guid PackageId, Guid SubPackageId, string Tag) ParsePartPath(string path)
    {
      int num = path.IndexOf('/');
      int index = path.IndexOf('/', num + 1);
      int startIndex = path.IndexOf('/', index + 1);
      string str = path.Substring(0, num);
      Guid guid = Guid.Parse(path.Substring(num + 1, index - num - 1));
      Guid result = Guid.Parse(path.Substring(index + 1, startIndex - index - 1));
      return (guid, result, str);
    }

    public bool HYwb(out VersionNumber version, out string message)
    {
      List<string> partNames = this.gYMi() ? this.aYMQ.w2lv() : this.lYMu().W2FF();
      if (jHD.pqo((object) partNames))
      {
        version = new VersionNumber(1, 0, 0, 0);
        message = (string) null;
        return true;
      }
      VersionNumber latest = VersionNumber.B2gK();
      string latestPart = partNames[0];
      foreach (string partName in partNames)
      {
        VersionNumber fjy = VersionNumber.B2g6(partName);
        if (fjy > latest)
        {
          latest = fjy;
          latestPart = partName;
        }
      }
      using (Stream stream = sf9.F2yx(this.uYMF().BF6H(new string[1] { latestPart })))
        return RjA.aYwN((object) stream, false, out message, out version);
    }

    /// <summary>
    /// Scans elements in order, and resolving external resources is disabled. A header attribute
    /// that parses as true makes the result false, while other attributes choose between inline
    /// message text and a generated message. The first message element of the requested kind
    /// returns at once. A version no newer than HiK.V29b() makes the reader skip to the end of the
    /// header element, so message elements inside it are not reached; if nothing returns, the
    /// message is empty and the result is true.
    /// </summary>
    public static bool aYwN(object stream, bool full, out string message, out VersionNumber version)
    {
      XmlTextReader reader = new XmlTextReader((Stream) stream);
      reader.XmlResolver = (XmlResolver) null;
      reader.NameTable.Add(xraI.qESJ(399032));
      reader.NameTable.Add(xraI.qESJ(399066));
      reader.NameTable.Add(xraI.qESJ(4998));
      reader.NameTable.Add(xraI.qESJ(399082));
      reader.NameTable.Add(xraI.qESJ(73762));
      reader.NameTable.Add(xraI.qESJ(399106));
      bool result = true;
      bool hasText = false;
      bool flag = false;
      version = VersionNumber.B2gK();
      while (reader.Read())
      {
        if (reader.NodeType != XmlNodeType.Element)
          continue;
        string name = reader.Name;
        if (name == xraI.qESJ(399032))
          continue;
        if (name == xraI.qESJ(399066))
        {
          bool disabled;
          if (bool.TryParse(reader.GetAttribute(xraI.qESJ(214676)), out disabled))
            result = !disabled;
          else
            result = true;
          bool.TryParse(reader.GetAttribute(xraI.qESJ(399082)), out hasText);
          bool.TryParse(reader.GetAttribute(xraI.qESJ(399132)), out flag);
          continue;
        }
        if (name == xraI.qESJ(4998))
        {
          reader.Read();
          version = new VersionNumber(reader.ReadContentAsString());
          if (version <= HiK.V29b())
          {
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != xraI.qESJ(399066))
              reader.Read();
          }
          continue;
        }
        if (name == xraI.qESJ(73762))
        {
          if (full)
            continue;
          if (hasText)
          {
            reader.Read();
            message = reader.ReadContentAsString();
          }
          else
            message = global::Quaratia.International.MessageText.GetVersionMismatchMessage(version, flag);
          return result;
        }
        if (name == xraI.qESJ(399106))
        {
          if (!full)
            continue;
          if (hasText)
          {
            reader.Read();
            message = reader.ReadContentAsString();
          }
          else
          {
            // The comparison level from q2g9 sets how many version components both numbers show in
            // the formatted message.
            int level = version.q2g9(HiK.V29b());
            message = nf1.K2JI(xraI.qESJ(399604), new object[3]
            {
              version.S2gs(level),
              HiK.V29b().S2gs(level),
              flag ? Kf5.X2JM : Kf5.v2Jw
            });
          }
          return result;
        }
      }
      message = "";
      return true;
    }

    private void UpgradeIfNeeded(ref VersionNumber version, ref string message)
    {
      if (this.upgrading)
        return;
      // The upgrading flag blocks re-entry. The guard from Disposal.DisposableAction.Set wraps
      // SetUpgrading with the current value, and Upgrade runs only for versions below HiK.p2mQ.
      using (Disposal.DisposableAction guard = Disposal.DisposableAction.Set(new JHH<bool>(this.SetUpgrading), this.upgrading))
      {
        if (version < HiK.p2mQ)
          this.Upgrade(ref version, ref message);
      }
    }

    private void Upgrade(ref VersionNumber version, ref string message)
    {
    }

    /// <summary>
    /// Walks exactly two directory levels below rootPath. Each matching file gets a folder named
    /// after its file name minus the last six characters, and is moved into that folder as that
    /// name plus the suffix.
    /// </summary>
    private static void MovePartsIntoFolders(object rootPath)
    {
      DirectoryInfo[] directories = new DirectoryInfo((string) rootPath).GetDirectories();
      for (int index1 = 0; index1 < directories.Length; ++index1)
      {
        DirectoryInfo[] subDirectories = directories[index1].GetDirectories();
        for (int index2 = 0; index2 < subDirectories.Length; ++index2)
        {
          DirectoryInfo directory = subDirectories[index2];
          foreach (System.IO.FileInfo file in jHD.c2ed<System.IO.FileInfo>(FileHelper.GetFileInfos(directory, xraI.qESJ(313426), false)))
          {
            string str = ((FileSystemInfo) file).Name.Substring(0, ((FileSystemInfo) file).Name.Length - 6);
            string destDirName = ((FileSystemInfo) directory).FullName + xraI.qESJ(29814) + str;
            Directory.CreateDirectory(destDirName);
            file.MoveTo(destDirName + xraI.qESJ(29814) + str + xraI.qESJ(313426));
          }
        }
      }
    }

    /// <summary>
    /// Setting the store to null after closing keeps Create from writing to a closed archive.
    /// </summary>
    private void CloseLibraryStore()
    {
      this.libraryStore.Close(false);
      this.libraryStore = (DataArchive) null;
    }

    private void SetUpgrading(bool value) => this.upgrading = value;
  }
}
