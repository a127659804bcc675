/*
 * ClipboardPackage holds copied content. It keeps a list of ClipboardItem entries and a private
 * diagram whose object collection receives copied diagram objects. It also keeps the adaptive
 * views of that diagram, an annotation fragment, style data, and a ClientState that holds the
 * page, selection, adaptive-view and split-panel ids. The constructor that takes a ClientState
 * builds a complete package. The constructor that takes an id creates only the three collections,
 * so Diagram, AdaptiveViews, StyleCache and ClientState stay null there. Members that read them,
 * such as Add, DiagramObjects, AdaptiveView, PageId or HasSplitPanel, need those values assigned
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using AdaptiveView = global::dln.ulx;
using BaseDiagram = global::pJE.tJh;
using DiagramObjectCollection = global::nF8.qFa;
using DocumentObject = global::pxsC.gxsT;

namespace Quaratia
{
    public class ClipboardPackage : DocumentObject
    {
        /// <summary>
        /// The Items setter copies any incoming sequence into a new list with ToList, so later
        /// changes to the caller's sequence do not reach it. A null value throws from ToList.
        /// </summary>
        private List<ClipboardItem> _items;
        private Guid _clipboardId;
        private BaseDiagram _diagram;
        private List<AdaptiveView> _adaptiveViews;
        private AnnotationTreeFragment _annTreeFrag;
        private StyleLookup _styleCache;
        private IEnumerable<StyleProperty> _styleProps;
        private Guid _copiedSinglePanelId;
        private int _stateIndex;
        private ClientState _clientState;
        private List<Guid> _selectedIds;
        private Dictionary<Guid, EditorPoint> _objectIdToEditorOffset;

        public ClipboardPackage(IDocumentOwner owner, ClientState clientState) : base(owner)
        {
            _items = new List<ClipboardItem>();
            _selectedIds = new List<Guid>();
            _objectIdToEditorOffset = new Dictionary<Guid, EditorPoint>();
            // Each package built this way gets a fresh random clipboard id.
            ClipboardId = Guid.NewGuid();
            AnnTreeFrag = new AnnotationTreeFragment(Array.Empty<AnnotationNode>());
            Diagram = new BaseDiagram(owner);
            // The views are read from the diagram created just above and kept as a list, so
            // AdaptiveViews holds the views that the new diagram reported at this point.
            AdaptiveViews = DiagramUtil.AdaptiveViews(Diagram).ToList();
            StyleCache = new StyleLookup(true);
            ClientState = clientState;
        }

        /// <summary>
        /// This constructor does not create a diagram, views, style lookup or client state.
        /// </summary>
        public ClipboardPackage(IDocumentOwner owner, Guid id) : base(owner, id)
        {
            _items = new List<ClipboardItem>();
            _selectedIds = new List<Guid>();
            _objectIdToEditorOffset = new Dictionary<Guid, EditorPoint>();
        }

        public override string TypeName { get { return StringTable.Get(299372); } }

        public Guid ClipboardId
        {
            get { return _clipboardId; }
            private set { _clipboardId = value; }
        }

        public IEnumerable<ClipboardItem> Items
        {
            get { return _items; }
            set { _items = value.ToList(); }
        }

        public BaseDiagram Diagram
        {
            get { return _diagram; }
            private set { _diagram = value; }
        }

        public List<AdaptiveView> AdaptiveViews
        {
            get { return _adaptiveViews; }
            private set { _adaptiveViews = value; }
        }

        public DiagramObjectCollection DiagramObjects { get { return Diagram.DiagramObjects; } }

        public AnnotationTreeFragment AnnTreeFrag
        {
            get { return _annTreeFrag; }
            set { _annTreeFrag = value; }
        }

        public StyleLookup StyleCache
        {
            get { return _styleCache; }
            private set { _styleCache = value; }
        }

        public IEnumerable<StyleProperty> StyleProps
        {
            get { return _styleProps; }
            set { _styleProps = value; }
        }

        public Guid CopiedSinglePanelId
        {
            get { return _copiedSinglePanelId; }
            set { _copiedSinglePanelId = value; }
        }

        public int StateIndex
        {
            get { return _stateIndex; }
            set { _stateIndex = value; }
        }

        /// <summary>
        /// PageId and SelectedObjectId read and write straight through to ClientState and throw if
        /// ClientState is null.
        /// </summary>
        public Guid PageId
        {
            get { return ClientState.PageId; }
            set { ClientState.PageId = value; }
        }

        public Guid SelectedObjectId
        {
            get { return ClientState.SelectedObjectId; }
            set { ClientState.SelectedObjectId = value; }
        }

        public Guid AdaptiveViewId { get { return ClientState.AdaptiveViewId; } }

        /// <summary>
        /// The current view is looked up in AdaptiveViews by the id held in ClientState, with true
        /// passed as FindView's third argument.
        /// </summary>
        public AdaptiveView AdaptiveView { get { return AdaptiveViewUtil.FindView(AdaptiveViews, ClientState.AdaptiveViewId, true); } }

        public ClientState ClientState
        {
            get { return _clientState; }
            set { _clientState = value; }
        }

        /// <summary>
        /// This is true only when ClientState carries a non-empty SplitPanelId.
        /// </summary>
        public bool HasSplitPanel { get { return ClientState.SplitPanelId != Guid.Empty; } }

        public List<Guid> SelectedIds
        {
            get { return _selectedIds; }
            set { _selectedIds = value; }
        }

        /// <summary>
        /// The setter replaces the dictionary reference rather than merging entries.
        /// </summary>
        public Dictionary<Guid, EditorPoint> ObjectIdToEditorOffset
        {
            get { return _objectIdToEditorOffset; }
            set { _objectIdToEditorOffset = value; }
        }

        public void Add(DiagramObject diagramObject)
        {
            Diagram.DiagramObjects.Add(diagramObject);
        }

        public void AddRange(IEnumerable<DiagramObject> diagramObjects)
        {
            // The whole sequence goes to the collection's f0WM call, unlike Add, which inserts one
            // object.
            Diagram.DiagramObjects.f0WM(diagramObjects);
        }

        public void Remove(DiagramObject diagramObject)
        {
            // The removal runs inside a RestoreScope built from SetSuppressNotifications and the
            // diagram's current SuppressNotifications value. The using block disposes that scope
            // even if Remove throws.
            using (RestoreScope.Create(SetSuppressNotifications, Diagram.SuppressNotifications))
            {
                Diagram.DiagramObjects.Remove(diagramObject);
            }
        }

        public DiagramImage CreateImage(bool includeBackground, double scale)
        {
            // Only the scale is passed to z0w4; includeBackground takes no part in the call.
            return Diagram.z0w4(scale);
        }

        /// <summary>
        /// This is the callback that RestoreScope receives in Remove.
        /// </summary>
        private void SetSuppressNotifications(bool suppress)
        {
            Diagram.SuppressNotifications = suppress;
        }
    }
}
