/*
 * Opens a document file into the main document and switches the editor between the package
 * projects inside it. OpenDocument rejects unusable paths, then either opens a local package
 * through the team-project sequence or loads the file directly. Each path shows any error text and
 * can fall back to a new standard document. OpenPackageProject detaches the change handler from
 * the current node, may release or save the projects it leaves, and creates or registers the
 * target project. It then refreshes diagrams, activates the node and attaches the handler to the
 * new node. Shared fields hold the current node, the projects awaiting release and the
 * version-warning suppression flag.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Quaratia.LicenseModuleFramework;
using Quaratia.Platform.Utilities;
using Quaratia.Platform.Configuration;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using StringHelper = global::MelsaVan.StringExtensions;

namespace Quaratia.RP.Desktop
{
    public abstract partial class Application : ApplicationBase
    {
        public virtual void OpenDocument(string filename, bool skipUpgradeWarning = false)
        {
            // A filename beginning with this fixed prefix returns at once, with no message.
            if (filename.StartsWith("7fbcbdac-")) return;
            if (!File.Exists(filename)) { OS.MessageBox("msgFileNotFound".TranslateFormat(filename), null); return; }
            // RP library files get their own message; other unsupported files get a message
            // formatted with the current major version and five fixed resource keys.
            if (!DocumentManager.IsExtensionSupported(filename))
            {
                if (DocumentManager.IsRPLibExtension(filename)) { OS.ShowMessage("msgOpenRPLib".Translate()); }
                else { OS.MessageBox("msgOpenUnsupportedFormat".TranslateFormat(Quaratia.Platform.Versions.Current.Major, filename, "rpBestRp", "rpRpProj", "rpRpPkg", "rpRpTeam", "rpRpOther"), null); }
                return;
            }
            // The access time is touched only on Windows and only when the file time options allow
            // updates; any failure is swallowed so opening goes on.
            if (PlatformInfo.IsWindows)
            {
                try { if (FileTimeOptions.IsUpdateEnabled(OS.Information.GetFileTimeOptions())) { File.SetLastAccessTime(filename, DateTime.Now); } }
                catch (Exception) { }
            }
            ActivationMonitor.ObtainActivationDate();
            if (DocumentManager.IsLocalPackage(filename))
            {
                // Opening the file that is already the main document does nothing.
                if (filename == GetMainDocument().FileName) { return; }
                if (!Quaratia.Platform.Configuration.Configurations.Active.AllowTeamProjects) { OS.ShowMessage("msgOpenNotSupportTPFile".Translate()); return; }
                // Initialize reports through the progress handler, and a non-empty BlockedMessage
                // stops the open after it is shown.
                ProgressHandler progress = new ProgressHandler(filename);
                GetMainDocument().Initialize(progress);
                if (!string.IsNullOrEmpty(progress.BlockedMessage)) { OS.MessageBox(progress.BlockedMessage, null); return; }
                if (!TeamProjectHelper.CheckPackage(filename, out var info, out var remind))
                {
                    if (!StringHelper.IsNullOrBlank(info)) { if (info.Contains("https://")) new OpenLinkDialog(this, info, false).ShowDialog(); else OS.MessageBox(info, null); }
                    GetMainDocument().Uninitialize();
                    return;
                }
                else
                {
                    // Packages whose remind version is older than TPBasedV1 need the upgrade
                    // prompt to succeed, otherwise the main document is uninitialized and the open
                    // stops.
                    if (remind < Quaratia.Platform.Versions.TPBasedV1)
                    {
                        if (!TeamProjectHelper.ShowUpgradeMsg(filename, this, remind, out info))
                        {
                            if (!StringHelper.IsNullOrBlank(info)) { OS.MessageBox(info, null); }
                            GetMainDocument().Uninitialize();
                            return;
                        }
                    }
                    // Any info from Team.Open is shown whether or not it succeeded; on failure a
                    // new standard document takes its place.
                    var ret = GetMainDocument().Team.Open(filename, out info);
                    if (!StringHelper.IsNullOrBlank(info)) { OS.MessageBox(info, null); }
                    if (ret) return;
                    CreateNewDocument(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false);
                    return;
                }
            }
            try
            {
                // Whether the file is TP-based decides four later steps: the upgrade warning, the
                // temp-file substitution, SetTPBased and the editor view reset.
                var isTPOpen = OS.Platform.ProjectsManager.IsBasedOnTP(filename);
                var fileInfo = new FileInfo(filename);
                // Only non-TP files get the upgrade warning, and declining it returns before
                // anything is loaded.
                if (!isTPOpen && DocumentUpgradeHelper.IsWarningUpgrade(fileInfo)) { if (!OS.Confirm("{0} NOT_USE_TP".Translate(), null)) { return; } }
                string tmpfilename = filename;
                // For TP-based files the last open temp file, when one exists, is loaded in place
                // of the given path.
                if (isTPOpen && OS.Platform.ProjectsManager.TryGetLastOpenTempFile(filename, out var temptp)) { tmpfilename = temptp; }
                var openAndLoad = GetMainDocument().Load(tmpfilename, out var error, false, Quaratia.IO.AccessMode.ReadWrite);
                // Error text is shown even when the load itself succeeded.
                if (!string.IsNullOrEmpty(error))
                {
                    if (error.Contains("https://")) new OpenLinkDialog(this, error, false).ShowDialog();
                    else OS.MessageBox(error, null);
                }
                // A failed load creates a new standard document only outside command-line mode; in
                // both modes the method returns.
                if (!openAndLoad) { if (!OS.Information.IsCommandLine) { CreateNewDocument(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false); } return; }
                // Documents older than TPBasedV2 go through the upgrade dialog instead of
                // OpenValidate. Cancel replaces the document in the UI, or closes the client on
                // the command line.
                if (GetMainDocument().Version < Quaratia.Platform.Versions.TPBasedV2)
                {
                    if (MasterUpgradeHelper.ShowUpgradeMsg(GetMainDocument(), this) == Quaratia.Platform.AxDialogResult.Cancel)
                    {
                        if (!OS.Information.IsCommandLine) { CreateNewDocument(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard, false); }
                        else { CloseClient(); }
                    }
                }
                else { OpenValidate(); }
                GetMainDocument().SetTPBased(isTPOpen);
                if (!isTPOpen) return;
                // On PC the view is reset now; on other systems the reset is only flagged as
                // pending.
                if (OS.CurrentOS == Quaratia.Platform.OS.PC) ResetEditorView();
                else IsEditorViewResetPending = true;
            }
            catch (ICSharpCode.SharpZipLib.Zip.ZipException)
            {
                // A zip read failure is reported with the JSON-format message under the critical
                // error title.
                var msg = "msgJsonFormatDocumentDoNotSupportOpen".TranslateFormat(filename);
                OS.Platform.ShowMessageBox(msg, "msgCriticalErrorTitle".Translate(), Quaratia.Platform.AxMessageBoxButtons.OK, Quaratia.Platform.AxMessageBoxIcon.Error);
            }
            catch (Exception error)
            {
                OnLoadException(error, filename);
            }
        }

        /// <summary>
        /// Set when a view reset is deferred; ResetEditorView clears it.
        /// </summary>
        private bool IsEditorViewResetPending
        {
            get { return tTp; }
            set { tTp = value; }
        }

        private void ResetEditorView()
        {
            // The flag is cleared first, so a deferred reset runs once. The origin is placed right
            // of the package bounds: a width of 800 gives (840, -20).
            IsEditorViewResetPending = false;
            var editor = GetMainWindow().Editor;
            var bounds = CurrentPackage.GetBounds();
            editor.SetViewOrigin(bounds.Width + 40d, -20);
        }

        protected void OnLoadException(Exception e, string filename)
        {
            // Nothing is logged unless error logging is enabled. The filename is appended to the
            // event name with no separator.
            if (!PlatformInfo.IsErrorLoggingEnabled) return;
            AppLog.LogEvent("NonFatalErrorSwitchingToNewDocument" + filename);
            AppLog.SendReport(null, null);
        }

        /// <summary>
        /// Sets the shared suppression flag and returns a disposable that calls
        /// EndVersionWarningSuppression when disposed, so it fits a using block around
        /// OpenDocument.
        /// </summary>
        public static IDisposable SuppressVersionWarning()
        {
            GTz = true;
            return new DisposableAction(EndVersionWarningSuppression, null);
        }

        private void OpenValidate()
        {
            // Only documents older than the application version are checked. Fewer than 3
            // significant fields means no message; otherwise both versions are formatted to that
            // many fields.
            if (!(GetMainDocument().Version < Quaratia.Platform.Versions.GetApplicationVersion())) return;
            int fieldCount = GetMainDocument().Version.GetSignificantFieldCount(Quaratia.Platform.Versions.GetApplicationVersion());
            if (fieldCount < 3) return;
            string message = "msgDocumentVersionDiffers".TranslateFormat(GetMainDocument().Version.ToString(fieldCount), Quaratia.Platform.Versions.GetApplicationVersion().ToString(fieldCount));
            // The suppression flag only stops the message from being shown; it is still built.
            if (GTz) return;
            OS.ShowMessage(message);
        }

        private void ActivateNode(ProjectNode node)
        {
            NodeViewState viewState = null;
            // The saved view state is looked up by node type name before CurrentNode changes, and
            // restored only when one is found.
            if (node != null) { viewState = zTj[node.TypeName]; }
            CurrentNode = node;
            if (node != null && viewState != null) { RestoreViewState(viewState); }
            // The event and the sync flag are set inside one update batch.
            using (BeginUpdate(true, null))
            {
                bT3.Raise(this, EventArgs.Empty);
                GetEditorState().SyncOuterObject.Info.Value = true;
            }
        }

        private void OnDocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            // Only changes that affect this object's scope mark the editor for sync.
            if (!e.Affects(ScopeHelper.GetScope(this))) return;
            GetEditorState().SyncOuterObject.Info.Value = true;
        }

        private PackageProject CreatePackageProject(Guid id, string typeName)
        {
            PackageProject project;
            // Exactly two type names are known; any other throws with a translated message, and
            // the id is set only on a created project.
            if (typeName == "packageType1") { project = new ExternalPackageProject((DesignDocument)GetDocument(), GetServiceProvider()); }
            else if (typeName == "packageType2") { project = new EmbeddedPackageProject((DesignDocument)GetDocument(), GetServiceProvider()); }
            else { throw new Exception("msgUnknownPackageType".Translate()); }
            project.SetId(id);
            return project;
        }

        public Guid CurrentPackageProjectId
        {
            get
            {
                // No active node gives Guid.Empty; a PackageProject node gives its root id.
                if (CurrentNode == null) { return Guid.Empty; }
                var project = CurrentNode as PackageProject;
                if (project != null) { return project.GetRootId(); }
                return project.PackageId;
            }
        }

        public ProjectNode CurrentNode
        {
            get { return ejx; }
            private set { ejx = value; }
        }

        public ProjectNode PreviousNode
        {
            get { return Fjr; }
            private set { Fjr = value; }
        }

        public DiagramPackage CurrentPackage
        {
            get
            {
                // A DiagramPackage node is returned itself; any other node gives the package it
                // belongs to.
                var package = CurrentNode as DiagramPackage;
                if (!(package is null)) { return package; }
                return (DiagramPackage)CurrentNode.GetPackage();
            }
        }

        public DiagramElement CurrentDiagram
        {
            get
            {
                var package = CurrentNode as DiagramPackage;
                if (package != null) { return package.Diagram; }
                return (DiagramElement)CurrentNode;
            }
        }

        public void OpenPackageProject(Guid projectId, Guid objectId = default(Guid), bool keepOpenProjects = false)
        {
            if (CurrentNode != null)
            {
                // Reopening the active project of this document only selects the object; nothing
                // is reloaded.
                if (CurrentPackageProjectId == projectId && CurrentNode.GetOwnerDocument() == GetDocument())
                {
                    SelectObject(objectId);
                    return;
                }
                // The handler is removed from the same place it is added at the end of this
                // method: the source node for packages, the node itself otherwise.
                var package = CurrentNode as DiagramPackage;
                if (package is null) { ((ObservableNode)CurrentNode).RemoveChangedHandler(new EventHandler(OnCurrentNodeChanged)); }
                else if (package.GetSourceNode() != null) { package.GetSourceNode().RemoveModifiedHandler(new EventHandler(OnCurrentNodeChanged)); }
            }
            EndEdit(GetMainWindow(), null);
            using (SuspendRefresh())
            {
                OnBeforeOpen(EventArgs.Empty);
                // Projects are released only when switching to a different project in this
                // document and keepOpenProjects is false.
                if (!keepOpenProjects && CurrentNode != null && CurrentNode.GetOwnerDocument() == GetDocument() && CurrentPackageProjectId != projectId)
                {
                    ReleasePackageProjects();
                }
                // An empty id clears the active node.
                if (projectId == Guid.Empty)
                {
                    ActivateNode(null);
                    return;
                }
                var node = GetDocument().FindNode(projectId);
                if (node == null) return;
                // A package project is created and registered only when CreateProject returns null
                // and the node names a project type.
                var project = CreateProject(node, null);
                var projectType = node.GetProjectType();
                if (project == null && !string.IsNullOrEmpty(projectType))
                {
                    project = CreatePackageProject(projectId, projectType);
                    RegisterProject(project);
                }
                // CurrentDiagram still reflects the node active before ActivateNode below.
                // Distinct keeps a diagram shared by several screenshots from being refreshed
                // twice.
                if (CurrentDiagram != null)
                {
                    RepeaterFunctions.Refresh(CurrentDiagram, false);
                    foreach (var diagram in CurrentDiagram.FindObjects<Screenshot>(true, true, true).Select(GetScreenshotDiagram).Distinct())
                    {
                        RepeaterFunctions.Refresh(diagram, false);
                    }
                }
                ActivateNode(project);
                SelectObject(objectId);
                // The change handler is attached only when a node ended up active.
                if (CurrentNode == null) return;
                if (CurrentNode is DiagramPackage) { node.AddModifiedHandler(new EventHandler(OnCurrentNodeChanged)); }
                else { ((ObservableNode)CurrentNode).AddChangedHandler(new EventHandler(OnCurrentNodeChanged)); }
            }
        }

        public void SelectObject(Guid objectId)
        {
            // Selection needs a non-empty id and an active DiagramPackage; the object is looked up
            // by id among its diagram objects.
            if (objectId == Guid.Empty) return;
            var package = CurrentNode as DiagramPackage;
            if (package is null) return;
            var target = package.Diagram.DiagramObjects.FindById(objectId) as ProjectNode;
            Editor.ShowObject(target as DiagramElement, null);
        }

        private void ReleasePackageProjects()
        {
            CollectReleasedProjects();
            // Releasable pending projects are grouped by owner project.
            foreach (var group in QjI.Where(IsReleasable).GroupByKey(GetOwnerProject))
            {
                var owner = group.Key;
                var toSave = group.Group;
                // Groups whose owner references projects still open in the main document, or whose
                // owner is embedded, are saved instead of released.
                if (owner.GetReferencedProjects(false).Any(GetMainDocument().IsOpenedProject) || owner is EmbeddedPackageProject)
                {
                    SaveProjects(toSave);
                    continue;
                }
                foreach (var project in toSave)
                {
                    // Each release appends a thread marker to the project's entry: a first release
                    // on thread 5 gives "threadMarker5", and a second gives
                    // "threadMarker5threadMarker5".
                    aTs[project] = string.Concat(aTs.GetValueOrDefault(project, null), string.Format("threadMarker{0}", Thread.CurrentThread.ManagedThreadId));
                }
                ((IUiDispatcher)GetDispatcher()).Invoke(new Action(() => ReleaseProjects(toSave)));
            }
            // The pending list is emptied after every group is handled, so the next switch starts
            // from a fresh collection.
            QjI.Clear();
        }

        private void CollectReleasedProjects()
        {
            // Collects the current package project's projects together with all their descendants,
            // found recursively through GetChildProjects.
            QjI.Add(zTF.GetProjects(CurrentPackageProjectId).SelectRecursive(GetChildProjects, false));
        }

        private Stream OpenProjectStream(PackageProject project)
        {
            // Content that is not a DiagramPackage yields null instead of a stream.
            var package = project.GetContent() as DiagramPackage;
            if (package is null) return null;
            return package.OpenStream();
        }
    }
}
