/*
 * Defines what a diagram document client offers to the rest of the program. Listeners subscribe
 * through paired Add and Remove handler methods, and three members are declared as ordinary
 * events. Through the client a caller reaches the document, view, pages, selection, history,
 * toolboxes and view state. The client carries editing commands, outer-object editing, saving and
 * exporting, and grid and preview toggles. Several members share types with IApplication, such as
 * the host context checked by ContainsContext. A caller can fetch a value from one interface and
 * pass it to the other.
 */
using System;
using System.Collections.Generic;

namespace Diagrams {
    public interface IDiagramClient
    {
        /// <summary>
        /// Each Add method has a Remove partner taking the same delegate type. Unsubscribing needs
        /// the same delegate instance that was added, as with event accessors.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] void AddDocumentChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveDocumentChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddSelectionChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveSelectionChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddZoomChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveZoomChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddModifiedChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveModifiedChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddSavedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveSavedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddActivatedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveActivatedHandler(EventHandler handler);
        /// <summary>
        /// BeforeClose, Closed and Load are declared directly as events rather than through
        /// Add/Remove pairs. BeforeClose passes O155.J15P arguments.
        /// </summary>
        public event EventHandler<O155.J15P> BeforeClose;
        public event EventHandler Closed;
        [System.Runtime.CompilerServices.SpecialName] void AddPageChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemovePageChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddOuterObjectChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveOuterObjectChangedHandler(EventHandler handler);
        /// <summary>
        /// The status handlers take EventHandler&lt;I14L.g14q&gt;, the same argument type that
        /// OpenOuterObject accepts.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName] void AddStatusHandler(EventHandler<I14L.g14q> handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveStatusHandler(EventHandler<I14L.g14q> handler);
        [System.Runtime.CompilerServices.SpecialName] void AddUndoStackChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveUndoStackChangedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void AddLoadingHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveLoadingHandler(EventHandler handler);
        public event System.EventHandler Load;
        [System.Runtime.CompilerServices.SpecialName] void AddRenderedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] void RemoveRenderedHandler(EventHandler handler);
        [System.Runtime.CompilerServices.SpecialName] OMn7.VMnk GetDocument();
        void SetActive(bool active);
        [System.Runtime.CompilerServices.SpecialName] eOKA.DOKO GetLibrary();
        [System.Runtime.CompilerServices.SpecialName] Jymw.IymE GetView();
        cywb.aywj DocumentSettings { get; }
        [System.Runtime.CompilerServices.SpecialName] dIDy.DesignDocument GetStyleManager();
        /// <summary>
        /// DocumentBaseDpi is a read-only value, separate from the display scale IApplication
        /// reports.
        /// </summary>
        double DocumentBaseDpi { get; }
        [System.Runtime.CompilerServices.SpecialName] IDiagramPage GetCurrentPage();
        [System.Runtime.CompilerServices.SpecialName] cVnn.aVnv GetViewState();
        [System.Runtime.CompilerServices.SpecialName] void SetViewState(cVnn.aVnv value);
        [System.Runtime.CompilerServices.SpecialName] string GetFileName();
        [System.Runtime.CompilerServices.SpecialName] string GetTitle();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsModified();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsReadOnly();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsLoaded();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsTeamProject();
        void ApplyView(Jymw.IymE view);
        /// <summary>
        /// The force flag defaults to false.
        /// </summary>
        void SetDocumentType(Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType documentType, bool force = false);
        /// <summary>
        /// Components and GetPages return the same generic collection type, with different element
        /// types.
        /// </summary>
        public SVWj.yVWH<aVnB.TVni> Components { get; }
        [System.Runtime.CompilerServices.SpecialName] SVWj.yVWH<IDiagramPage> GetPages();
        object DiagramEditor { get; }
        [System.Runtime.CompilerServices.SpecialName] SVWj.yVWH<HVnm.dVnd> GetToolBoxes();
        void RefreshToolBoxes();
        [System.Runtime.CompilerServices.SpecialName] SIDp.xID2 GetSelection();
        [System.Runtime.CompilerServices.SpecialName] wORE.RORG GetCurrentState();
        [System.Runtime.CompilerServices.SpecialName] wORE.RORG GetDefaultState();
        [System.Runtime.CompilerServices.SpecialName] tA9I.jA9V GetAdaptiveView();
        [System.Runtime.CompilerServices.SpecialName] void SetAdaptiveView(tA9I.jA9V value);
        TextFormatting.TextFormatController Controller { get; }
        Quaratia.Platform.Controls.Capabilities Capabilities { get; set; }
        [System.Runtime.CompilerServices.SpecialName] BVe4.EVe5 GetHistory();
        /// <summary>
        /// The upgrade warning is shown unless skipUpgradeWarning is passed as true.
        /// </summary>
        void OpenDocument(string filename, bool skipUpgradeWarning = false);
        /// <summary>
        /// objectId defaults to Guid.Empty and select defaults to false, so a call with only a
        /// pageId navigates to the page alone.
        /// </summary>
        void NavigateTo(Guid pageId, Guid objectId = default, bool select = false);
        void SetCurrentState(wORE.RORG state);
        void ShowContextMenu(global::Menus.MenuItem menu, global::Quaratia.Geometry.Vector2D location);
        q1wx.C1Ez CreateSnapshot();
        void AttachAnnotation(aVnB.TVni component, R1w1.D1wy annotation);
        void ScrollIntoView(aVnB.TVni component);
        void SelectObjects(IEnumerable<Guid> ids);
        [System.Runtime.CompilerServices.SpecialName] bool GetShowGrid();
        [System.Runtime.CompilerServices.SpecialName] void SetShowGrid(bool value);
        [System.Runtime.CompilerServices.SpecialName] bool GetCanEdit();
        void Undo();
        void Redo();
        /// <summary>
        /// Cut, Copy and Paste return a bool result. Undo, Redo, SelectAll and Delete return
        /// nothing.
        /// </summary>
        bool Cut();
        bool Copy();
        bool Paste();
        void SelectAll();
        void Delete();
        /// <summary>
        /// OpenOuterObject takes an IOuterObjectOwner and optional status-type arguments.
        /// CloseOuterObject may omit the owner. CommitOuterObject clears all editors by default.
        /// GetActiveOuterObjectOwner reports which owner is current.
        /// </summary>
        void OpenOuterObject(IOuterObjectOwner owner, I14L.g14q args = null);
        void CloseOuterObject(IOuterObjectOwner owner = null);
        void CancelOuterObject();
        void RefreshOuterObjects();
        void CommitOuterObject(bool clearAllEditors = true);
        [System.Runtime.CompilerServices.SpecialName] global::Geometry.Rect GetVisibleBounds();
        [System.Runtime.CompilerServices.SpecialName] yVnf.pVnQ GetViewport();
        /// <summary>
        /// The context argument has the type IApplication.GetHostContext returns for a ControlHost.
        /// A context obtained from a host can be tested against this client.
        /// </summary>
        bool ContainsContext(XOFN.YOFg context);
        [System.Runtime.CompilerServices.SpecialName] IOuterObjectOwner GetActiveOuterObjectOwner();
        /// <summary>
        /// IsClosed is a read-only property; CloseClient is the method that closes.
        /// </summary>
        public bool IsClosed { get; }
        void CloseClient();
        /// <summary>
        /// SaveAs and Export report success as a bool, while SaveAsync returns a Task to await.
        /// </summary>
        bool SaveAs(string path);
        bool Export(string path);
        /// <summary>
        /// SetPreviewMode takes a nullable bool, so null is a third accepted value besides true and
        /// false. GetIsPreviewing and SetIsPreviewing form a separate pair.
        /// </summary>
        void SetPreviewMode(bool? enabled);
        [System.Runtime.CompilerServices.SpecialName] string GetStatusText();
        [System.Runtime.CompilerServices.SpecialName] void SetStatusText(string value);
        System.Threading.Tasks.Task SaveAsync();
        void Reload();
        void Detach();
        [System.Runtime.CompilerServices.SpecialName] bool GetIsPreviewing();
        [System.Runtime.CompilerServices.SpecialName] void SetIsPreviewing(bool value);
        [System.Runtime.CompilerServices.SpecialName] bool GetSnapToGrid();
        [System.Runtime.CompilerServices.SpecialName] void SetSnapToGrid(bool value);
        void ShowMessage(string text);
    }
}
