/*
 * Declares the contract for a document client form hosted in an MDI window. Events announce
 * lifecycle and document changes such as closing, loading, autosave, dirty and clean state, and
 * browser preview completion. Properties expose the open document, its views, diagrams,
 * components, libraries, settings and host. Methods run editing commands, open documents, elements
 * and pages, manage selection and browser preview, and check or hold file locks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using AxPoint = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.Platform.Client
{
    public interface IMdiClientForm
    {
        /// <summary>
        /// Only BeforeClose and PreviewInBrowserComplete carry typed event arguments; every other
        /// event here uses the plain EventHandler signature.
        /// </summary>
        event EventHandler<BeforeCloseEventArgs> BeforeClose;
        event EventHandler Closed;

        event EventHandler ActivatedProcessingComplete;
        event EventHandler AutosaveFileComplete;
        event EventHandler AutosaveFileCompleteProcessingComplete;
        event EventHandler DocumentClean;
        event EventHandler DocumentDirty;
        event EventHandler CommitOuterObjectComplete;
        event EventHandler FocusExplicitlySet;
        event EventHandler<PreviewInBrowserEventArgs> PreviewInBrowserComplete;
        event EventHandler FindPrototypeComponent;
        event EventHandler Load;
        event EventHandler LoadDocumentComplete;
        event EventHandler MaximizeButtonClickHandler;
        event EventHandler MaximizedHandler;

        DesignDocOpenType DesignDocumentOpenType { get; }
        void RefreshDesignArea(bool invalidate);
        DesignDocument Document { get; }
        ViewMode ViewMode { get; }
        DocumentSettings DocumentSettings { get; }
        double DocumentBaseDpi { get; }
        IDiagram Diagram { get; }
        bool HasViewSwitched { get; set; }

        string LastActivatedViewForElements { get; }
        string LastActivatedViewForWidgets { get; }

        LibraryTypeEnum LibraryType { get; set; }
        bool ShowWhatsHidden { get; }
        bool SummaryNotesVisible { get; }

        bool IsSiteMapInEditMode { get; }
        bool IsLoaded { get; }

        void SetViewMode(ViewMode viewMode);
        /// <summary>
        /// partToBeSaved picks a value of the DesignDocumentType enum nested in
        /// ObjectPersistanceContext; toBeMarkClean is optional and defaults to false.
        /// </summary>
        void MarkContent(ObjectPersistanceContext.DesignDocumentType partToBeSaved, bool toBeMarkClean = false);
        IWindowManager WindowManager { get; }

        ReadOnlySet<IElement> Components { get; }

        ReadOnlySet<IDiagram> Diagrams { get; }

        /// <summary>
        /// Typed as object, so callers must cast it before using any editor members.
        /// </summary>
        object DiagramEditor { get; }

        ReadOnlySet<IElementContained> Libraries { get; }

        void CloseAllEditors();

        Languages Language { get; }

        ViewsCollection Views { get; set; }

        Page Page { get; }

        Page Master { get; }

        INavigationController Controller { get; }

        Capabilities Capabilities { get; set; }

        WidgetLibrary Library { get; }

        void OpenDocument(string filename, bool skipUpgradeWarning = false);

        /// <summary>
        /// Only elementId is required; masterId defaults to Guid.Empty and forcePreview to false.
        /// </summary>
        void OpenElement(Guid elementId, Guid masterId = new Guid(), bool forcePreview = false);

        void OpenPage(Page page);

        void ShowContextMenu(AxMenu menu, AxPoint pt);

        bool DesignAreaRedrawnAfterPreview { get; set; }

        ISelection GetSelection();

        /// <summary>
        /// AddSelected takes SelectionOptions, while RemoveSelected takes only the element;
        /// GetSelection returns the current selection as an ISelection.
        /// </summary>
        void AddSelected(IElement vc, SelectionOptions options);

        void RemoveSelected(IElement selected);

        void SelectViewsOf(IEnumerable<Guid> ids);

        bool UseDesktopContextMenu { get; set; }

        bool DocumentWasModified { get; }

        void Undo();

        void Redo();

        /// <summary>
        /// Cut, Copy and Paste return bool, whereas Undo, Redo, SelectAll and Delete return void,
        /// so only the clipboard commands report an outcome.
        /// </summary>
        bool Cut();

        bool Copy();

        bool Paste();

        void SelectAll();

        void Delete();

        /// <summary>
        /// brVC has the same PreviewInBrowserEventArgs type as the PreviewInBrowserComplete event
        /// and may be omitted; CloseBrowser likewise accepts a null view.
        /// </summary>
        void ShowBrowser(IDesignDocView viewInfo, PreviewInBrowserEventArgs brVC = null);

        void CloseBrowser(IDesignDocView viewInfo = null);

        void SetFocusOnMasterPanel();

        void ActivateViewPanel();

        /// <summary>
        /// clearAllEditors defaults to true; CommitOuterObjectComplete is the event whose name
        /// matches this call.
        /// </summary>
        void CommitOuterObject(bool clearAllEditors = true);

        DisplayScreen Screen { get; }

        IClientHost Host { get; }

        bool IsMasterSelected(ElementView view);

        IDesignDocView CurrentView { get; }

        bool IsClosed { get; }

        void CloseClient();

        /// <summary>
        /// Both lock methods take a file name and return bool.
        /// </summary>
        bool IsFileLocked(string fileName);

        bool MaintainLockOnFile(string fileName);

        /// <summary>
        /// The nullable bool lets callers pass true, false or null, which gives three distinct
        /// inputs.
        /// </summary>
        void BringToFront(bool? equal400Percent);

        string DocumentTitle { get; set; }

        /// <summary>
        /// This is the only member that returns a Task, so it is the only one callers can await.
        /// </summary>
        Task StartWhatsNewProcess();

        void MaximizeIfOthersAreMaximized();

        /// <summary>
        /// The plural form takes no arguments, while the singular form names one property by
        /// string.
        /// </summary>
        void ResetOpenElementProperties();
        void ResetOpenElementProperty(string propName);
    }
}
