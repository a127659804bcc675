/*
 * Holds a project's model state: view definitions, the ids of its library packages, an ordered
 * list of document folder package ids, a sitemap tree and a default configuration tree. The full
 * constructor builds a sitemap with a named root folder, the default configuration, the
 * ScriptNotes annotation fields and global variable, and flow view definitions. The static
 * AddLibrary method builds such a document, imports four packages into it and then announces it.
 * Page and master ids are gathered by walking the sitemap and configuration trees below their
 * roots. After loading, PreLoadComplete and OnLoadComplete apply pending upgrades and package
 * names, and CleanUpFolderPackages raises Changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace VJc
{
  public class ProjectDocument : wxsG.ixs8
  {
    #region Model fields
    BYW.RulerGuideSpecification _viewDefinitions;
    Guid _librarySourcePackageId;
    Guid _stickyIconLibraryFolderId;
    Guid _ribbonWidgetLibraryFolderId;
    /// <summary>
    /// Created in both constructors and never replaced; keeps insertion order and allows
    /// duplicates, since AddDocumentFolder does not check for them.
    /// </summary>
    readonly IList<Guid> _documentFolderIds;

    yYg.SiteTreeMap _sitemap;
    CFP.ProjectDocument _defaultConfiguration;
    #endregion

    #region Other fields
    /// <summary>
    /// Stores the handlers behind the Changed event; OnChanged raises through it.
    /// </summary>
    readonly rVz.qVm __events;
    public bool Flagged;
    bool _migrateAdaptiveViews;
    /// <summary>
    /// Package id to name pairs that OnLoadComplete applies; null means there is nothing to apply.
    /// </summary>
    Dictionary<Guid, string> _pendingPackageNames;
    #endregion

    #region Construction
    /// <summary>
    /// This constructor only creates the folder list and the event store, so Sitemap,
    /// DefaultConfiguration and DefaultViewDefinitions stay unassigned until something sets them.
    /// </summary>
    public ProjectDocument(Guid id, Guid fileBuildPackageId)
      : base(id, fileBuildPackageId)
    {
      _documentFolderIds = new List<Guid>();
      __events = new rVz.qVm();
    }

    public ProjectDocument(DesignDocumentType onlineMode, string id)
      : base(onlineMode, id)
    {
      _documentFolderIds = new List<Guid>();
      __events = new rVz.qVm();

      yYg.SiteTreeMap sitemap = new yYg.SiteTreeMap(this);
      // The root folder is created with a null parent, position 0 and a fresh Guid, and is named
      // before the sitemap is published through the Sitemap property.
      iFk.TreeMapNode rootFolder = sitemap.A01L(null, sitemap.Tree, 0, Guid.NewGuid());
      sitemap.QCFF(rootFolder, Strings.OrganizeSitemap_PrimaryFolderName);
      Sitemap = sitemap;

      DefaultConfiguration = new CFP.ProjectDocument(this);

      // The same "ScriptNotes" text field is registered on both the diagram object and page
      // fragment annotation sets, alongside a matching global variable.
      DiagramObjectAnnotationFieldSet.jmIH().Nml4("ScriptNotes", DocumentDataType.Text, "");
      PageFragmentAnnotationFieldSet.jmIH().Nml4("ScriptNotes", DocumentDataType.Text, "");
      GlobalVariableSet.AsjQ("GVScriptNotes", "");

      BYW.RulerGuideSpecification viewManager = new BYW.RulerGuideSpecification(this);
      // IsFlow is set on the view definitions before they are assigned, so DefaultViewDefinitions
      // is flow-enabled from the start.
      viewManager.IsFlow = true;
      DefaultViewDefinitions = viewManager;
    }
    #endregion

    #region Model properties
    public BYW.RulerGuideSpecification DefaultViewDefinitions
    {
      get { return _viewDefinitions; }
      private set { _viewDefinitions = value; }
    }

    public Guid LibrarySourcePackageId
    {
      get { return _librarySourcePackageId; }
      set { _librarySourcePackageId = value; }
    }

    public Guid StickyIconLibraryFolderId
    {
      get { return _stickyIconLibraryFolderId; }
      set { _stickyIconLibraryFolderId = value; }
    }

    public Guid RibbonWidgetLibraryFolderId
    {
      get { return _ribbonWidgetLibraryFolderId; }
      set { _ribbonWidgetLibraryFolderId = value; }
    }

    public IEnumerable<Guid> DocumentFolderIds
    {
      get { return _documentFolderIds; }
    }

    public IEnumerable<vzf.wzO> DocumentFolders
    {
      // The Select is deferred, so Wm04 runs again on every enumeration, in list order, and
      // reflects folders added or removed since the property was read.
      get { return _documentFolderIds.Select<Guid, vzf.wzO>(Wm04); }
    }
    
    public yYg.SiteTreeMap Sitemap
    {
      get { return _sitemap; }
      set { _sitemap = value; }
    }

    public CFP.ProjectDocument DefaultConfiguration
    {
      get { return _defaultConfiguration; }
      private set { _defaultConfiguration = value; }
    }

    /// <summary>
    /// True for a team project: it is saved as a team project file and edited through check-outs.
    /// </summary>
    public bool Wm0P()
    {
      return sm03() == DesignDocumentType.TeamProject;
    }

    /// <summary>
    /// True for a widget library document, which is saved with the library file extension.
    /// </summary>
    public bool IsLibrary()
    {
      return sm03() == DesignDocumentType.WidgetLibrary;
    }

    /// <summary>
    /// The DPI the legacy text blocks of old files are read at (build A's sOD2), handed to
    /// ObjectPersistence.Load: the screen's, read once for the process.
    /// </summary>
    public double Gm0l()
    {
      return zxjE.Axjh.yBsi;
    }

    /// <summary>
    /// Forces the given view (the default view for null) until the returned scope is disposed,
    /// which puts the previous forced view back.
    /// </summary>
    public IDisposable Mm0s(Jm8.Pma forcedView = null)
    {
      return Disposables.DisposableAction.Swap<Jm8.Pma>(sm0X, Im0p(), forcedView ?? DefaultAdaptiveView);
    }

    public Guid[] AllPageFolderIds
    {
      // Recomputed on every read and called with false, so only plain Guid entries are included
      // and folder entries are left out.
      get { return GetPageFolderIds(false); }
    }

    public Guid[] AllMasterFolderIds
    {
      get 
      { 
        ArrayList masterFolderIds = new ArrayList();
        iFk.TreeMapNode[] folders = DefaultConfiguration.Tree.GetAllNodesInSubTree();
        // The loop starts at index 1 and runs Length - 1 times, so the first node returned by
        // GetAllNodesInSubTree (the root itself) is skipped; an empty array yields no iterations
        // and an empty result.
        for (int i = 0; i < folders.Length - 1; i++)
        {
          iFk.TreeMapNode item = folders[i + 1];
          // A Guid value is taken as is and an xFg.gFU contributes its PackageId; any other value
          // is skipped. Example: nodes [root, A=g1, B=gFU with p2, C=other] give [g1, p2].
          object value = DefaultConfiguration.J01S(item);
          if (value is Guid)
          {
            masterFolderIds.Add((Guid) value);
          }
          else if (value is xFg.gFU)
          {
            masterFolderIds.Add(((xFg.gFU) value).PackageId);
          }
        }
        return (Guid[]) masterFolderIds.ToArray(typeof(Guid));
      }
    }
    #endregion

    #region Model events
    public event EventHandler Changed
    {
      add
      {
        __events.Add(value, true);
      }
      remove
      {
        __events.Remove(value);
      }
    }

    protected void OnChanged(EventArgs e)
    {
      __events.Raise(this, e);
    }
    #endregion

    #region Disposal

    public override void Dispose()
    {
      // The sitemap and the default configuration are disposed before the base document.
      Sitemap.Dispose();
      DefaultConfiguration.Dispose();
      base.Dispose();
    }

    #endregion

    #region Add Default Library to Document

    /// <summary>
    /// Builds a new project document and adds four packages in turn: library, sticky icons, ribbon
    /// widgets and files. Each package is disposed in a finally block after ImportPackage, and the document
    /// is announced once with FileLoad at the end.
    /// </summary>
    public static void AddLibrary(object obj, DesignDocumentType onlineMode, string id = null)
    {
      ((qoX.Dop)obj).S08U();
      // Each package follows the same order: Am0W registers it, its id is stored, it is added to
      // the folder list, and only then is it imported.
      ProjectDocument document = new ProjectDocument(onlineMode, id);
      qca.fcu libraryPackage = new qca.fcu(document);
      try
      {
        document.Am0W(libraryPackage.PackageId, libraryPackage.TypeName, Strings.Package_Library_Project);
        document.LibrarySourcePackageId = libraryPackage.PackageId;
        document.AddDocumentFolder(libraryPackage.PackageId);
        ((qoX.Dop)obj).ImportPackage(libraryPackage, null);
      }
      finally
      {
        if (libraryPackage != null)
        {
          ((IDisposable)libraryPackage).Dispose();
        }
      }
      icZ.dc4 stickyIcons = new icZ.dc4(document);
      try
      {
        document.Am0W(stickyIcons.PackageId, stickyIcons.TypeName, Strings.Package_StickyIcons_Project);
        document.StickyIconLibraryFolderId = stickyIcons.PackageId;
        document.AddDocumentFolder(stickyIcons.PackageId);
        ((qoX.Dop)obj).ImportPackage(stickyIcons, null);
      }
      finally
      {
        if (stickyIcons != null)
        {
          ((IDisposable)stickyIcons).Dispose();
        }
      }
      jcQ.vcA ribbonWidgets = new jcQ.vcA(document);
      try
      {
        document.Am0W(ribbonWidgets.PackageId, ribbonWidgets.TypeName, Strings.Package_RibbonWidgets_Project);
        document.AddDocumentFolder(ribbonWidgets.PackageId);
        ((qoX.Dop)obj).ImportPackage(ribbonWidgets, null);
      }
      finally
      {
        if (ribbonWidgets != null)
        {
          ((IDisposable)ribbonWidgets).Dispose();
        }
      }
      PrintSettingsModel.PrintSettings files = new PrintSettingsModel.PrintSettings(document);
      try
      {
        document.Am0W(files.PackageId, files.TypeName, Strings.Package_Files_Project);
        document.RibbonWidgetLibraryFolderId = files.PackageId;
        document.AddDocumentFolder(files.PackageId);
        ((qoX.Dop)obj).ImportPackage(files, null);
      }
      finally
      {
        if (files != null)
        {
          ((IDisposable)files).Dispose();
        }
      }
      ((qoX.Dop)obj).B0dT(document, DocumentChangeAction.FileLoad, false, true);
    }

    #endregion Add Library

    #region Model methods
    /// <summary>
    /// Appends without a duplicate check; adding the same id twice leaves two entries.
    /// </summary>
    public void AddDocumentFolder(Guid packageId)
    {
      _documentFolderIds.Add(packageId);
    }

    public void RemoveDocumentFolder(Guid packageId)
    {
      // List.Remove drops only the first matching entry, and im0x is called whether or not the id
      // was in the list.
      _documentFolderIds.Remove(packageId);
      im0x(packageId);
    }

    public void CleanUpFolderPackages()
    {
      // Iterating a copy means the loop walks a fixed snapshot, unaffected by changes that im0a or
      // the sitemap calls make inside it.
      foreach (vzf.wzO info in new List<vzf.wzO>(Dm0R()))
      {
        // Only packages whose gmh8() equals the folder or the sticky icon file type are cleaned
        // up; each has im0x, wmhO and im0a applied, and its node is passed to the sitemap's WCa1
        // together with the id.
        if (info.gmh8().Equals(Strings.FileType_Folder) || info.gmh8().Equals(Strings.FileType_StickyIcon))
        {
          Guid packageId = info.PackageId;
          im0x(packageId);
          info.wmhO();
          im0a(info);
          iFk.TreeMapNode node = Sitemap.H01Y(packageId);
          Sitemap.WCa1(node, info.PackageId);
        }
      }
      // Raised once after the loop, even when no package matched.
      OnChanged(EventArgs.Empty);
    }

    public bool IsPageFolder(Guid pageId)
    {
      // Linear search over a freshly rebuilt page id array on each call.
      return (Array.IndexOf<Guid>(AllPageFolderIds, pageId) > -1);
    }

    public Guid[] GetPageFolderIds(bool includeFolders = false)
    {
      ArrayList list = new ArrayList();
      iFk.TreeMapNode[] children = Sitemap.Tree.GetAllNodesInSubTree();
      // As with AllMasterFolderIds, the first node (the root) is skipped; with includeFolders set,
      // CF1.MF5 entries add their FolderId.
      for (int i = 0; i < children.Length - 1; i++)
      {
        iFk.TreeMapNode item = children[i + 1];
        object value = Sitemap.J01S(item);
        if (value is Guid)
        {
          list.Add((Guid) value);
        }
        else if (includeFolders && value is CF1.MF5)
        {
          list.Add(((CF1.MF5) value).FolderId);
        }
      }
      return (Guid[]) list.ToArray(typeof(Guid));
    }

    public bool IsMasterFolder(Guid pageId)
    {
      return (Array.IndexOf<Guid>(AllMasterFolderIds, pageId) > -1);
    }

    public Dictionary<string, Guid> GetPagesInFolder(Guid folderId)
    {
      // Keyed by rmhH() of each page; the indexer overwrites, so if two pages share that key the
      // later one in AllPageFolderIds wins.
      Dictionary<string, Guid> dictionary = new Dictionary<string, Guid>();
      foreach (Guid id in AllPageFolderIds)
      {
        vzf.wzO info = Wm04(id);
        // SmhR(folderId) alone decides whether the page belongs to the folder.
        if (info.SmhR(folderId))
        {
          dictionary[info.rmhH()] = id;
        }
      }
      return dictionary;
    }

    public Dictionary<string, Guid> GetMastersInFolder(Guid folderId)
    {
      // Built the same way as GetPagesInFolder, over master ids from the default configuration
      // instead.
      Dictionary<string, Guid> dictionary = new Dictionary<string, Guid>();
      foreach (Guid id in AllMasterFolderIds)
      {
        vzf.wzO info = Wm04(id);
        if (info.SmhR(folderId))
        {
          dictionary[info.rmhH()] = id;
        }
      }
      return dictionary;
    }
    #endregion

    #region Required Document type overrides
    public override string TypeName
    {
      get { return Strings.FileType_Project; }
    }
    #endregion

    #region Automatic upgrades

    public override void PreLoadComplete()
    {
      base.PreLoadComplete();

      // The migration runs only when _migrateAdaptiveViews is set and at least one adaptive view
      // set exists.
      if (!_migrateAdaptiveViews)
      {
        return;
      }
      if (!AdaptiveViewSets.Any())
      {
        return;
      }
      // Only the first view set receives the copied guides; any others are left unchanged.
      gmu.Cmq viewSet = AdaptiveViewSets.First<gmu.Cmq>();
      List<TYi.RulerGuide> list = new List<TYi.RulerGuide>();
      foreach (TYi.RulerGuide current in DefaultViewDefinitions.RulerGuides)
      {
        // Only definitions whose ViewId equals Jm8.Pma.BaseId are copied, and each copy is rebound
        // to the chosen view set's Id.
        if (current.ViewId == Jm8.Pma.BaseId)
        {
          // Orientation, value and global flag are kept from the source guide.
          list.Add(new TYi.RulerGuide(this, current.Orientation, current.Value, viewSet.Id, Jm8.Pma.BaseId, current.IsGlobal()));
        }
      }
      // InsertRulerGuides is not called when nothing matched.
      if (!list.Any())
      {
        return;
      }
      DefaultViewDefinitions.InsertRulerGuides(list);
    }
    #endregion

    #region Document Loading Methods
    protected override void OnLoadComplete()
    {
      base.OnLoadComplete();
      if (_pendingPackageNames == null)
      {
        return;
      }
      // Each name is applied through Wm04 for its package id, then the dictionary is set to null
      // so the names are applied only once.
      foreach (KeyValuePair<Guid, string> current in _pendingPackageNames)
      {
        Wm04(current.Key).Mmhd(current.Value);
      }
      _pendingPackageNames = null;
    }
    #endregion

    #region Default Library Creation

    public void EnsureDefaultLibraries(ugr.Callback<gzw.qzn> addPackage)
    {
      // A document with no folder ids at all gets no default libraries.
      if (DocumentFolderIds.Any())
      {
        // A sticky icon library is added only when no folder has the sticky icon library type; it
        // is registered, listed, passed to addPackage, and then its id is stored.
        if (!DocumentFolders.Any(info => info.gmh8() == Strings.FileType_StickyIconLibrary))
        {
          UVR.EV6.nTiJ(Strings.LocalFileProvider_UseDefaultRibbonIconLibrary);
          icZ.dc4 stickyIcons = new icZ.dc4(this);
          Am0W(stickyIcons.PackageId, stickyIcons.TypeName, Strings.Package_StickyIcons_Project);
          AddDocumentFolder(stickyIcons.PackageId);
          addPackage(stickyIcons);
          StickyIconLibraryFolderId = stickyIcons.PackageId;
        }
        // The first files library found is also used below when the stored
        // RibbonWidgetLibraryFolderId needs repointing.
        vzf.wzO filesLibrary = DocumentFolders.FirstOrDefault(info => info.gmh8() == Strings.FileType_FilesLibrary);
        if (filesLibrary == null)
        {
          UVR.EV6.nTiJ(Strings.LocalFileProvider_UseDefaultRibbonWidgetLibrary);
          PrintSettingsModel.PrintSettings files = new PrintSettingsModel.PrintSettings(this);
          Am0W(files.PackageId, files.TypeName, Strings.Package_Files_Project);
          AddDocumentFolder(files.PackageId);
          addPackage(files);
          RibbonWidgetLibraryFolderId = files.PackageId;
          // Returning here skips the check below, as RibbonWidgetLibraryFolderId was just set to
          // the new package.
          return;
        }
        // An empty id or one for which Wm04 returns null is repointed to the existing files
        // library.
        if (RibbonWidgetLibraryFolderId == Guid.Empty || Wm04(RibbonWidgetLibraryFolderId) == null)
        {
          UVR.EV6.nTiJ(Strings.LocalFileProvider_UseDefaultFilesLibrary);
          RibbonWidgetLibraryFolderId = filesLibrary.PackageId;
        }
      }
    }

    #endregion Default Library

    #region Help Methods

    private string GetPackageName(Guid id)
    {
      // Returns the rmhH() value of the package that Wm04 finds for the id.
      return Wm04(id).rmhH();
    }

    #endregion

  }
}
