/*
 * Keeps a project document together with the package file that stores it, and tells listeners
 * through weak event lists when the document changes. The package file is opened in the
 * constructor and can be reopened with S08U. S0dM copies package entries out to files in a
 * temporary folder, and E0dy writes them back. B0dT swaps in a new document. While a reader from
 * Y0ds is out, B0dT holds back its change events and RaisePendingRefresh later sends one Refresh
 * in their place. Most state changes happen under syncRoot.
 */
using Quaratia.DocumentModel.Saving;
using Quaratia.IO;
using Quaratia.Platform;
using ICSharpCode.SharpZipLib.Zip;
using doj;
using ewT;
using fXY;
using GVD;
using gzw;
using Hwj;
using IVT;
using Jr9;
using KVB;
using Lg5;
using global::Events;
using AppRuntime;
using pxsa;
using Qoi;
using rVz;
using S2p;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ugr;
using VJc;
using vzf;
using Wgh;
using wxDc;
using XVU;
using YgM;

namespace qoX
{
  public partial class Dop : ixsu, IDisposable
  {
    /// <summary>
    /// Lock shared by reopening, disposing, copying entries out and in, swapping the document,
    /// sending a held-back refresh and clearing changedIds.
    /// </summary>
    private readonly object syncRoot = new object();
    /// <summary>
    /// Set on the first call to GetTempFolderPath and reused after that.
    /// </summary>
    private string tempFolderPath;
    private string textValue = "";
    private readonly brh<Guid> changedIds = new brh<Guid>();
    private EwC packageFile;
    private readonly global::Events.WeakEvent<ValueEventArgs<DocumentChangeAction>> documentChangedHandlers = new global::Events.WeakEvent<ValueEventArgs<DocumentChangeAction>>();
    private readonly global::Events.WeakEvent<ValueEventArgs<DocumentChangeAction>> documentChangingHandlers = new global::Events.WeakEvent<ValueEventArgs<DocumentChangeAction>>();
    private readonly qVm firstEventHandlers = new qVm();
    private readonly global::Events.WeakEvent<coy> itemEventHandlers = new global::Events.WeakEvent<coy>();
    private readonly qVm secondEventHandlers = new qVm();
    private readonly qVm thirdEventHandlers = new qVm();
    private UoC documentSettings;
    private ProjectDocument document;
    private bool readerCreated;
    /// <summary>
    /// True when B0dT skipped its events and RaisePendingRefresh still owes a Refresh.
    /// </summary>
    private bool refreshPending;
    private SXF fileVersion;
    /// <summary>
    /// Passed to FseF whenever the package file is reopened, so changing it affects only later
    /// reopenings.
    /// </summary>
    private bool storageFlag = true;
    private bool otherFlag;
    private readonly Dop.Y9a helper;
    private List<MelsaVan.Packages.PackageException> entryList;
    private IEnumerable<Guid> selectedIds;
    internal static Dop instance;

    private string GetTempFolderPath()
    {
      // Once cached, the folder is not checked again, so a folder deleted later is not recreated
      // here.
      if (this.tempFolderPath != null)
        return this.tempFolderPath;
      this.tempFolderPath = Path.Combine(AppHost.Storage.AppTemporaryPath, FxDB.bJku(313500));
      if (!Directory.Exists(this.tempFolderPath))
        Directory.CreateDirectory(this.tempFolderPath);
      return this.tempFolderPath;
    }

    private string GetPackageName() => this.g09R().cscM();

    public void S08U()
    {
      lock (this.syncRoot)
      {
        this.ReopenPackageFile();
      }
    }

    private void ReopenPackageFile()
    {
      // Closing the old file is best effort: any exception is swallowed so that a new file is
      // always opened.
      try
      {
        EwC currentFile = this.g09R();
        if (currentFile != null)
          currentFile.Close();
      }
      catch (Exception)
      {
      }
      // The new file is opened read-write and configured from storageFlag before it replaces the
      // current one.
      EwC newFile = new EwC(AccessMode.ReadWrite);
      newFile.FseF(this.I09I());
      this.O09x(newFile);
    }

    public EwC g09R() => this.packageFile;

    public void O09x(EwC value)
    {
      this.packageFile = value;
    }

    private static SXF GetHighestVersion(List<string> versions)
    {
      if (zgc.prs((object) versions))
        return new SXF(1, 0, 0, 0);
      SXF highest = SXF.kTvc();
      foreach (string text in versions)
      {
        SXF version = SXF.HTv8(text);
        // Uses a strict comparison, so when the same version appears twice the first one is kept;
        // with "2.0" before "1.5", 2.0 is kept.
        if (version > highest)
          highest = version;
      }
      return highest;
    }

    public void X09V(EventHandler<ValueEventArgs<DocumentChangeAction>> handler) => this.documentChangedHandlers.Add(handler, true);

    public void V092(EventHandler<ValueEventArgs<DocumentChangeAction>> handler) => this.documentChangedHandlers.Remove(handler);

    public void y08X(DocumentChangeAction action)
    {
      this.documentChangedHandlers.Raise((object) this, new ValueEventArgs<DocumentChangeAction>(action));
    }

    public void o095(EventHandler<ValueEventArgs<DocumentChangeAction>> handler) => this.documentChangingHandlers.Add(handler, true);

    public void l09e(EventHandler<ValueEventArgs<DocumentChangeAction>> handler) => this.documentChangingHandlers.Remove(handler);

    public void F09N(EventHandler handler)
    {
      this.firstEventHandlers.Add(handler, true);
    }

    public void k09S(EventHandler handler)
    {
      this.firstEventHandlers.Remove(handler);
    }

    private void RaiseFirstEvent(EventArgs e)
    {
      this.firstEventHandlers.Raise((object) this, e);
    }

    public void V09U(poR handler)
    {
      this.itemEventHandlers.Add(handler, true);
    }

    public void i09Y(poR handler)
    {
      this.itemEventHandlers.Remove(handler);
    }

    public void G08j(coy e)
    {
      this.itemEventHandlers.Raise((object) this, e);
    }

    public void U09r(EventHandler handler)
    {
      this.secondEventHandlers.Add(handler, true);
    }

    public void y09p(EventHandler handler)
    {
      this.secondEventHandlers.Remove(handler);
    }

    private void RaiseSecondEvent(EventArgs e)
    {
      this.secondEventHandlers.Raise((object) this, e);
    }

    public void C09A(EventHandler handler)
    {
      this.thirdEventHandlers.Add(handler, true);
    }

    public void X09j(EventHandler handler)
    {
      this.thirdEventHandlers.Remove(handler);
    }

    private void RaiseThirdEvent(EventArgs e)
    {
      this.thirdEventHandlers.Raise((object) this, e);
    }

    public Dop()
    {
      // The package file is opened before helper is built, so helper's constructor can already see
      // it.
      this.S08U();
      this.helper = new Dop.Y9a(this);
    }

    public UoC DocumentSettings
    {
      get => this.documentSettings;
      private set => this.documentSettings = value;
    }

    public void Dispose()
    {
      lock (this.syncRoot)
      {
        try
        {
          // The package file is closed only when a document is loaded and that document's type is
          // not WidgetLibrary; otherwise it stays open.
          if (this.g09R() != null && this.Q09P() != null && this.Q09P().sm03() != Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary)
            this.g09R().Close();
        }
        catch (Exception)
        {
        }
        GC.SuppressFinalize((object) this);
      }
    }

    private Stream OpenSharedStream() => AppHost.Services.WClT();

    public void S0dM(ICollection packages)
    {
      // An empty collection returns without taking the lock; a null collection throws here.
      if (packages.Count <= 0)
        return;
      lock (this.syncRoot)
      {
        // Each element is cast to wzO, so any other element type throws InvalidCastException.
        foreach (wzO package in packages)
        {
          foreach (ItemReference entry in zgc.ITqD<ItemReference>(this.g09R().FseT(package.PackageId, default(Guid), null)))
          {
            using (Stream source = this.g09R().Dset(entry))
            {
              if (source != null)
              {
                // The file name is built from the entry's package id, sub-package id and name, so
                // each entry gets its own file in the temporary folder.
                string fileName = entry.PackageId.ToString(FxDB.bJku(50340)) + FxDB.bJku(105956) + entry.SubPackageId.ToString(FxDB.bJku(50340)) + FxDB.bJku(105956) + entry.Name + FxDB.bJku(313590);
                // File.Create overwrites a file with the same name left from an earlier copy.
                using (FileStream target = System.IO.File.Create(Path.Combine(this.GetTempFolderPath(), fileName)))
                {
                  source.CopyTo((Stream) target);
                }
              }
            }
          }
        }
      }
    }

    public void E0dy(Guid packageId)
    {
      lock (this.syncRoot)
      {
        // Only files whose names start with this package id are picked up, and only from the top
        // of the temporary folder.
        foreach (string file in Directory.GetFiles(this.GetTempFolderPath(), packageId.ToString(FxDB.bJku(50340)) + FxDB.bJku(313606), SearchOption.TopDirectoryOnly))
        {
          using (FileStream source = System.IO.File.OpenRead(file))
          {
            FileInfo fileInfo = new FileInfo(file);
            if (source != null)
            {
              // The fixed suffix is removed and the rest is split on '~'. The array converts to an
              // ItemReference through its conversion operator.
              string[] parts = fileInfo.Name.Replace(FxDB.bJku(313590), "").Split('~');
              ItemReference entry = parts;
              // The files stay in the temporary folder after their contents are written back to
              // the package.
              using (Stream target = this.g09R().Create(entry))
              {
                source.CopyTo(target);
              }
            }
          }
        }
      }
    }

    public ProjectDocument Q09P() => this.document;

    private void SetDocument(ProjectDocument value)
    {
      this.document = value;
    }

    public void B0dT(ProjectDocument newDocument, DocumentChangeAction action, bool value, bool apply = false)
    {
      lock (this.syncRoot)
      {
        // FileLoad always raises events. Any other action while a reader is out is held back and
        // marked in refreshPending.
        bool notify = this.ShouldNotify(action);
        // Each call overwrites the flag. If a FileLoad arrives while a reader is out after a
        // held-back change, the flag is cleared and that change's Refresh is dropped.
        this.refreshPending = !notify;
        // Changing is raised before the document is replaced and Changed after it, so handlers see
        // the old document first and the new one second.
        if (notify)
          this.documentChangingHandlers.Raise((object) this, new ValueEventArgs<DocumentChangeAction>(action));
        this.SetDocument(newDocument);
        if (apply)
          this.LoadDocumentSettings(value);
        // Default libraries are ensured only for a non-null document, so passing null just clears
        // the document.
        if (newDocument != null)
          newDocument.EnsureDefaultLibraries(new Callback<qzn>(this.H09m));
        if (notify)
          this.y08X(action);
      }
    }

    private bool ShouldNotify(DocumentChangeAction action)
    {
      if (action == DocumentChangeAction.FileLoad)
        return true;
      return !this.readerCreated;
    }

    private void RaisePendingRefresh()
    {
      lock (this.syncRoot)
      {
        if (!this.refreshPending)
          return;
        // Several held-back changes produce a single Changing and Changed pair with Refresh.
        this.documentChangingHandlers.Raise((object) this, new ValueEventArgs<DocumentChangeAction>(DocumentChangeAction.Refresh));
        this.y08X(DocumentChangeAction.Refresh);
        this.refreshPending = false;
      }
    }

    /// <summary>
    /// Only one reader is handed out at a time; later calls return null until it is disposed, which
    /// clears readerCreated and sends any held-back refresh (v09W).
    /// </summary>
    public Disposables.DisposableAction Y0ds()
    {
      if (this.readerCreated)
        return (Disposables.DisposableAction) null;
      this.readerCreated = true;
      return new Disposables.DisposableAction(new Ogg(this.v09W), (IDisposable) null);
    }

    public void A0dm()
    {
      // Throws NullReferenceException if no document is loaded.
      IEnumerable<wzO> packages = this.Q09P().Dm0R();
      igb<wzO, Guid> selector = new igb<wzO, Guid>(Dop.apq.jfs.jgh);
      this.CreateMissingMarkers(zgc.Select<wzO, Guid>(packages, selector));
    }

    private void CreateMissingMarkers(IEnumerable<Guid> packageIds)
    {
      foreach (Guid packageId in packageIds)
      {
        // Only packages whose empty sub-package id has no entry get a marker, so calling A0dm
        // again adds nothing.
        if (!this.g09R().Fs5L(packageId, default(Guid)))
          this.WriteMarker(packageId);
      }
    }

    private void WriteMarker(Guid packageId)
    {
      // The marker entry holds a single zero byte.
      using (Stream stream = pVo.pT3d(this.g09R().Create(packageId, default(Guid), FxDB.bJku(215234))))
      {
        stream.WriteByte((byte) 0);
      }
    }

    /// <summary>
    /// Returns the field itself, so callers see later additions and the clearing done by O0dJ.
    /// </summary>
    public IEnumerable<Guid> M091() => (IEnumerable<Guid>) this.changedIds;

    public void O0dJ()
    {
      lock (this.syncRoot)
      {
        // W0dY runs before the ids are cleared, so it can still read them.
        this.W0dY();
        this.changedIds.Clear();
      }
    }

    public SXF Q09Q() => this.fileVersion;

    public void s09G(SXF value)
    {
      this.fileVersion = value;
    }

    public bool I09I() => this.storageFlag;

    public void v09l(bool value)
    {
      this.storageFlag = value;
    }

    /// <summary>
    /// The title is built from FileName each time it is asked for.
    /// </summary>
    public string f09C() => GetFileTitle(this.FileName);

    /// <summary>
    /// Records whether the loaded file is one of the built-in files (the readable twin's
    /// SetTPBased, which the client sets after every load).
    /// </summary>
    public void o098(bool value)
    {
      this.otherFlag = value;
    }
  }
}
