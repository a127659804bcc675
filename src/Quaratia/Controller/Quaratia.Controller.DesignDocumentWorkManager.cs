/*
 * Handles document-level work for a design workspace: selecting and activating objects, showing
 * context menus, loading and caching package documents, saving pending documents, and creating new
 * projects or widget libraries. Saving starts in CollectDependents, which adds modified documents
 * and their dependents to TiK. SaveSoulmate then groups the save candidates by owner and calls
 * SaveAffectDocument, either directly or on the UI thread through MainForm.Invoke. LoadDocument
 * reads from iaD first, and AttachCacheService hands iaD to each reference object. ha7 maps
 * documents to accumulated text notes: SavePendingDocuments reports and saves its keys, and
 * OnPackageLoaded keeps the loaded documents in Uao when the source package is among those keys.
 * NewDocument resets undo, prepares Project, then updates the window title and opens the first
 * sitemap page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Quaratia.Diagram;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Diagram;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Pages;
using Quaratia.DocumentModel.Shapes;
using Quaratia.DocumentModel.Widgets;
using Quaratia.Environment.Common;
using Quaratia.Framework;
using Quaratia.Framework.Configuration;
using Quaratia.Framework.Instrumentation;
using Quaratia.Image.Util;
using Quaratia.IO;
using Quaratia.Model.Versioning;
using Quaratia.Platform;
using Quaratia.Platform.Application.ReportingTools;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Events;
using Quaratia.Platform.Events.Presentation;
using Quaratia.Platform.ExtensionMethod;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.QProjectClient;
using Quaratia.Platform.ResourceLibrary;
using Quaratia.Platform.Services;
using Quaratia.Platform.Services.Discovery;
using Quaratia.Platform.Services.ResourceLibrary;
using Quaratia.Platform.Services.RPEReference;
using Quaratia.Platform.Services.WidgetLibrary;
using Quaratia.Platform.Settings;
using Quaratia.Platform.Utility;
using Quaratia.Platform.Vcs;
using Quaratia.Platform.Vcs.DataContract;
using Quaratia.Platform.Vcs.OAuth;
using Quaratia.Platform.Vcs.Publishing;
using Quaratia.Platform.Web;
using Quaratia.Remote;
using Quaratia.Safety;
using Quaratia.Send;
using Quaratia.UI;
using Quaratia.UI.PageLibrary;
using Quaratia.UI.Resources;
using Quaratia.Utility.Security;
using Image = System.Drawing.Image;
using System.Linq;
using Quaratia.Div2Html.Widgets;
using Quaratia.DocumentModel.Data;
using Quaratia.Environment.Common.Caching;
using System.IO.Compression;
using Quaratia.Localization;
using PointD = global::Quaratia.Geometry.Vector2D;
using StringHelper = global::MelsaVan.StringExtensions;
using ModelObject = global::eI6b.FI6j;

namespace Quaratia.Controller
{
    /// <summary>
    /// 文件管理器的抽象範本
    /// </summary>
    public abstract partial class DesignDocumentWorkManager : DocumentWorkspaceBase
    {
        #region methods
        /// <summary>
        /// Selects the shape with the given id in the editor when the active document is a diagram;
        /// an empty Guid or a non-diagram document does nothing.
        /// </summary>
        public void FoucsShape(Guid g)
        {
            if (g != Guid.Empty)
            {
                var doc = ActiveDocument as DiagramDocument;
                if (doc != null)
                {
                    // Both casts use "as", so an id that matches no object, or an object that is
                    // not an XURShape, reaches AfterSelect as null.
                    var s = doc.Diagram.DiagramObjects.GetItem(g) as ModelObject;
                    Editor.AfterSelect(s as XURShape, null);
                }
            }
        }

        /// <summary>
        /// Saves the documents collected in TiK as one batch per owner, then empties TiK so the
        /// next call starts from a fresh collection.
        /// </summary>
        private void SaveSoulmate()
        {
            // Collecting first puts documents that depend on modified ones into the same save
            // pass.
            CollectDependents();

            // Only candidates passing IsSaveCandidate are grouped; documents sharing an Owner go
            // to SaveAffectDocument in a single call.
            foreach (var p in TiK.Where(IsSaveCandidate).GroupBy(d => d.Owner))
            {
                var k = p.Key;
                IEnumerable<DesignDocumentDefinition> toSave = p;

                // A group whose owner chain includes a shared owner, or whose key is a Team, is
                // saved on the current thread and gets no note in ha7.
                if (k.GetAllOwner(false).Any(Project.IsSharedOwner) || k is Team)
                {
                    SaveAffectDocument(toSave);
                    continue;
                }

                // Appends a note with the current managed thread id to each document's ha7 entry;
                // the null default means the first note starts the string, because concatenating
                // null with a string yields that string.
                foreach (var a in toSave)
                    ha7[a] = ha7.GetValueOrDefault(a, null) + string.Format("[Qteam] SaveAffectDocument - determine as a default: {0}, ", Thread.CurrentThread.ManagedThreadId);

                // Every other group is saved through MainForm.Invoke, which runs the save on the
                // form's thread and waits for it to finish.
                MainForm.Invoke(new Action(() => SaveAffectDocument(toSave)));
            }

            // TiK is cleared only after every group is handled, so an exception thrown by a save
            // leaves it filled.
            TiK.Clear();
        }

        /// <summary>
        /// Flatten over DependentDocuments widens the modified set from iaD, limited by
        /// GetPendingScope, to the documents that depend on it.
        /// </summary>
        private void CollectDependents()
        {
            TiK.Add(iaD.GetModified(GetPendingScope()).Flatten(d => d.DependentDocuments, false));
        }

        /// <summary>
        /// Returns null for content that is not a DiagramDocument; callers must check before
        /// reading from the stream.
        /// </summary>
        private Stream GetDocumentStream(DesignDocumentDefinition document)
        {
            var diagramDoc = document.GetContent() as DiagramDocument;
            if (diagramDoc == null)
                return null;

            return diagramDoc.OpenStream();
        }

        /// <summary>
        /// Saves every document that has an entry in ha7, grouped by owner, after optionally
        /// showing the collected notes.
        /// </summary>
        public void SavePendingDocuments()
        {
            // The report is built only when information-level logging is enabled and ha7 has at
            // least one entry; otherwise saving goes ahead without a message.
            if (LogSettings.IsEnabled(LogSeverity.Information.ToLevel()) && ha7.Count > 0)
            {
                string details = "";
                // Each report line pairs the document name and its package name with the
                // accumulated note, for example "[Page1 / Pkg] note".
                foreach (var p in ha7)
                    details = details + "[" + p.Key.Name + " / " + p.Key.GetPackageInfo().GetName() + "] " + p.Value + System.Environment.NewLine;

                // The count, thread id, project file and current stack trace are passed as format
                // arguments to a localized message.
                MessageBoxPolymorph.ShowError(string.Format(
                    MultilingualService.Instance.QError_ManagerSaveDoc,
                    ha7.Count,
                    Thread.CurrentThread.ManagedThreadId,
                    Project.FileName,
                    System.Environment.StackTrace,
                    details));
            }

            // ToList fixes the groups before the first SaveAffectDocument call runs.
            foreach (var group in ha7.Keys.GroupBy(d => d.Owner).ToList())
                SaveAffectDocument(group);
        }

        /// <summary>
        /// Stores the document in iaD under its root package id and its sub-package id.
        /// </summary>
        private void CacheDocument(DesignDocumentDefinition document)
        {
            iaD.Put(document.GetRootPackageId(), document.SubPackageId, document);
        }

        /// <summary>
        /// Takes the document from iaD when present, otherwise loads it through Project, and
        /// attaches iaD to its reference objects unless it is the active document's root.
        /// </summary>
        private DesignDocumentDefinition LoadDocument(PackageInfo info, LoadContext context)
        {
            var document = iaD.Get(info.PackageId, default(Guid), true);
            if (document == null)
            {
                // The one-element array is passed to BeginLoad and filled afterwards with the
                // result of Project.LoadDocument.
                var loaded = new DesignDocumentDefinition[1];
                var loading = iaD.BeginLoad(info.PackageId, Guid.Empty, loaded);
                try
                {
                    loaded[0] = Project.LoadDocument(info.PackageId, true, iaD, Guid.Empty, null);
                    document = loaded[0];
                }
                finally
                {
                    // The handle from BeginLoad is disposed even when loading throws; a null
                    // handle is skipped.
                    loading?.Dispose();
                }

                // A failed load returns null without attaching the cache.
                if (document == null)
                    return null;
            }

            // The active document's root is returned as it is, without calling AttachCacheService.
            if (ActiveDocument != null && document.PackageId == ActiveDocument.GetRootDocument().PackageId)
                return document;

            // The cast requires every other loaded document to be a DiagramDocument; any other
            // type throws InvalidCastException here.
            AttachCacheService((DiagramDocument)document);
            return document;
        }

        /// <summary>
        /// Sets iaD on each ReferenceDiagramObject that the diagram search returns.
        /// </summary>
        private void AttachCacheService(DiagramDocument document)
        {
            foreach (var reference in document.Diagram.FindObjects<ReferenceDiagramObject>(true, false, true))
                reference.SetCacheService(iaD);
        }

        /// <summary>
        /// Releases the loaded package, then either keeps the loaded documents in Uao or disposes
        /// them.
        /// </summary>
        private void OnPackageLoaded(object sender, PackageLoadedEventArgs args)
        {
            var pkgObj = args.GetSource().ToDocument();
            // A source that does not convert to a document is ignored.
            if (pkgObj == null)
                return;

            ReleasePackage(pkgObj.PackageId);
            // The list holds each loaded package's document plus the source document, so the
            // source is kept or disposed together with them.
            var dependents = args.GetLoadedPackages().Values.Select(p => p.Document).ToList();
            dependents.Add(args.GetSource().ToDocument());

            // The documents are kept only when some ha7 key has the same PackageId, that is, when
            // SavePendingDocuments would still save it; Uao maps the source document to the list.
            if (ha7.Keys.ToList().Any(d => d.PackageId == pkgObj.PackageId))
                Uao[pkgObj] = dependents;
            else
                DisposeAll(dependents);
        }

        /// <summary>
        /// Disposes the documents in order; an exception stops the remaining disposals.
        /// </summary>
        private static void DisposeAll(IEnumerable<DesignDocumentDefinition> documents)
        {
            foreach (var document in documents)
                document.Dispose();
        }

        /// <summary>
        /// Loads the document for the key with parent passed on to Project.LoadDocument; unlike
        /// LoadDocument it does not look in iaD first.
        /// </summary>
        private DesignDocumentDefinition LoadReferencedDocument(PackageKey key, DesignDocumentDefinition parent)
        {
            var document = (DiagramDocument)Project.LoadDocument(key.Key, true, iaD, key.GetSubPackageId(), parent);
            if (document == null)
                return null;

            // A document without a diagram raises an exception instead of being returned.
            if (document.Diagram == null)
                throw new Exception("The loaded document has no diagram.");

            AttachCacheService(document);
            return document;
        }

        /// <summary>
        /// Opens a reader for the key's package and sub-package using ReaderOptions.
        /// </summary>
        private IDocumentReader OpenDocumentReader(PackageKey key)
        {
            return Project.OpenReader(key.Key, key.GetSubPackageId(), ReaderOptions);
        }

        /// <summary>
        /// The changing event fires before SetActiveObject and the changed event after it, so their
        /// handlers see the old and the new object respectively.
        /// </summary>
        public void ActivateObject(ModelObject target)
        {
            OnActiveObjectChanging(EventArgs.Empty);
            SetActiveObject(target);
            OnActiveObjectChanged(EventArgs.Empty);
        }

        public void ShowContextMenu(IContextMenuOwner owner, PointD location)
        {
            // Rounds to whole numbers away from zero, so 10.5 becomes 11 and -10.5 becomes -11,
            // and passes the point on in pixels.
            ShowContextMenuAt(owner, new ScreenPoint(location.Round(0, MidpointRounding.AwayFromZero), PointUnit.Pixel));
        }

        public void ShowContextMenuAt(IContextMenuOwner owner, ScreenPoint location)
        {
            paH.ShowContextMenu(owner, location);
        }

        public bool IsContextMenuOpen => paH.IsContextMenuOpen;

        /// <summary>
        /// Creates a widget library at FilePath only when no file exists there.
        /// </summary>
        private void CreateWidgetLibraryIfMissing()
        {
            if (File.Exists(FilePath))
                return;

            var library = new ProjectFile();
            ProjectDocument.Initialize(library, DesignDocumentType.WidgetLibrary, null);
            var document = library.GetDocument();
            var firstNode = document.Sitemap.Tree.Children.FirstOrDefault();
            // With no sitemap children, firstPageId stays Guid.Empty, so no package matches it and
            // every "DefaultPage" package is removed.
            Guid firstPageId = firstNode == null ? Guid.Empty : document.Sitemap.GetPackageId(firstNode);

            // ToList copies the packages, so the removals made inside the loop do not change the
            // sequence being enumerated.
            foreach (var package in document.GetPackages().ToList())
            {
                if (package.GetName() != "DefaultPage")
                    continue;

                // Only the package that is the first sitemap page is kept, and it is renamed;
                // other packages named "DefaultPage" are removed along with their sitemap nodes.
                if (package.PackageId != firstPageId)
                {
                    document.RemovePackage(package.PackageId);
                    var node = document.Sitemap.FindNode(package.PackageId);
                    document.Sitemap.Remove(node);
                }
                else
                {
                    package.SetName(Localizer.GetString("DefaultPageName"));
                }
            }

            // The file is saved, then closed and disposed, before NewDocument opens it through
            // Project.Load.
            library.Save(FilePath, out _);
            library.Close();
            library.Dispose();
        }

        /// <summary>
        /// The widget library type is opened from FilePath; every other type gets a fresh project
        /// initialized as Standard.
        /// </summary>
        public virtual void NewDocument(DesignDocumentType type, bool notify = false)
        {
            // Undo history is cleared first, so no undo step refers to the previous document.
            UndoService.Reset();

            if (type == DesignDocumentType.WidgetLibrary)
            {
                CreateWidgetLibraryIfMissing();
                Project.Load(FilePath, out _, true, AccessMode.ReadWrite);
            }
            else
            {
                // Any team connection is dropped before the project is closed.
                Project.Team?.Disconnect(false);
                Project.Close();
                ProjectDocument.Initialize(Project, DesignDocumentType.Standard, null);
                Project.FileName = GetNewFileName();
                Project.GetDocument().Name = Localizer.GetString("UntitledDocument");
            }

            // Both branches then rebuild the index, set the loaded flag, update the title and
            // raise Opened, in that order.
            Project.GetDocument().RebuildIndex();
            Project.SetLoaded(true);
            UpdateTitle();
            Project.RaiseOpened();

            if (type == DesignDocumentType.Standard || type == DesignDocumentType.WidgetLibrary)
            {
                // Reads the first sitemap child by index, so an empty sitemap throws here.
                var firstNode = Project.GetDocument().Sitemap.Tree.Children[0];
                var pageId = (Guid)Project.GetDocument().Sitemap.GetNodeId(firstNode);
                base.OpenPage(pageId, default(Guid), false);
            }

            // Listeners get DocumentCreated only when notify is true.
            if (notify)
                WorkspaceEvents.RaiseDocumentCreated(this);
        }

        /// <summary>
        /// Sets the document name and the window title from the project file; without a project, a
        /// document or a file name, nothing changes.
        /// </summary>
        private void UpdateTitle()
        {
            if (Project == null || Project.GetDocument() == null)
                return;

            if (StringHelper.IsNullOrEmpty(Project.FileName))
                return;

            string name = Project.GetDisplayName();
            Project.GetDocument().Name = name;

            string product = Configurations.AppendVersion(true, true);
            if (StringHelper.IsPrerelease(null))
                product = product + " (Preview)";

            var file = new FileInfo(Project.FileName);
            string title = Localizer.Format("WindowTitleFormat", new object[]
            {
                file.Exists && FileHelper.IsReadOnly(file) ? name + Localizer.GetString("ReadOnlySuffix") : name,
                product,
                VersionInfo.GetVersionText()
            });

            // When debug settings are on, the process id is appended, for example " [PID 4321]".
            if (DebugSettings.IsEnabled())
                title = title + string.Format(" [PID {0}]", System.Diagnostics.Process.GetCurrentProcess().Id);

            MainForm.Text = title;
        }
        #endregion
    }
}
