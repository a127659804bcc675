/*
 * Holds the editor state for a mobile document: device list, selected object ids, per-object
 * editor offsets, a diagram with its objects, the adaptive views derived from it, a style cache,
 * and a LocalState. The centered device, visible device, selected adaptive view and focus all live
 * in that LocalState. Only the first constructor creates the diagram, adaptive view list, style
 * cache and client state, and the id constructor assigns none of them. The TestOnly methods edit
 * the diagram's object collection directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

using Quaratia.DocumentModel;
using Quaratia.Rp10.RolesAndFeatures;
using Quaratia.Rp10.CoreGlue.Windows;
using Quaratia.DocumentModel.FragmentConversion;
using Quaratia.Rp10.Core.Packages.Models;
using Quaratia.Rp10.Core.DataTransferObjectModel;
using Quaratia.Rp10.Core.Packages.ModelInteractions;
using Quaratia.Rp10.RolesAndFeatures.Documents;
using Quaratia.DocumentModel.RenderingModel.StyleRendering.Switches;
using Quaratia.Rp10.Core.RenderModel.Switches;
using Quaratia.Rp10.UxUi.Annotations;
using System.Collections.Immutable;
using Saveable;
using Quaratia.Rp10.Common;
using Quaratia.UxUi;
using BaseDiagram = global::pJE.tJh;
using DiagramObjectCollection = global::nF8.qFa;
using Quaratia.Rp10.Core.Base;
using Quaratia.Rp10.RolesAndFeatures.Favorites.StyleAgregation;
using Quaratia.Rp10.RolesAndFeatures.Canvas;
using Quaratia.Rp10.UxUi.Buttons;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Exceptions;
using Quaratia.Rp10.RolesAndFeatures.RemoteData;
using Quaratia.Rp10.Core.RenderModel.Documents;
using Quaratia.Rp10.RolesAndFeatures.Documents.GenerateHtml;
using Quaratia.Rp10.RolesAndFeatures.Documents.RenderModel;
using Quaratia.DocumentModel.Health.HealthChecks;
using Quaratia.Rp5.RolesAndFeatures.Outline;
using Newtonsoft.Json;
using System.Collections;
using Quaratia.DocumentModel.JsonConverters;
using AdaptiveView = global::dln.ulx;
using DocumentObject = global::pxsC.gxsT;

namespace Quaratia.Rp10
{
    public class MobileWires : DocumentObject
    {
        private List<Device> devices = new List<Device>();
        private List<Guid> selectedObjectIds = new List<Guid>();
        private Dictionary<Guid, Quaratia.UxUi.EditorOffset> objectIdToEditorOffset = new Dictionary<Guid, Quaratia.UxUi.EditorOffset>();

        public MobileWires(IObjectParent parent, LocalState clientState) : base(parent)
        {
            // Each instance gets a fresh, random annotations list id.
            AnnotationsListId = Guid.NewGuid();
            AnnTreeFrag = new FragmentTree(Array.Empty<FragmentNode>());
            Diagram = new BaseDiagram(parent);
            // Computed once from the new diagram and copied by ToList, so later diagram changes do
            // not update this list.
            AdaptiveViews = AdaptiveViewQueries.AdaptiveViews(Diagram).ToList();
            StyleCache = new StyleCache(true);
            ClientState = clientState;
        }

        public MobileWires(IObjectParent parent, Guid id) : base(parent, id)
        {
        }

        /// <summary>
        /// The setter copies the sequence into a new list, so later changes to the caller's
        /// collection are not seen here. A null value makes ToList throw ArgumentNullException.
        /// </summary>
        public IEnumerable<Device> Devices { get => devices; set => devices = value.ToList(); }
        public Guid AnnotationsListId { get; private set; }
        public BaseDiagram Diagram { get; private set; }
        public List<AdaptiveView> AdaptiveViews { get; private set; }
        public DiagramObjectCollection DiagramObjects { get => Diagram.DiagramObjects; }
        public FragmentTree AnnTreeFrag { get; set; }
        public StyleCache StyleCache { get; private set; }
        public IEnumerable<StylePropertyAndDescription> StyleProps { get; set; }
        public Guid CopiedSinglePanelId { get; set; }
        public int ColumnWidth { get; set; }
        /// <summary>
        /// Stored in ClientState rather than here, so assigning a different LocalState changes what
        /// this returns.
        /// </summary>
        public Guid CenteredDeviceId { get => ClientState.CenteredDeviceId; set => ClientState.CenteredDeviceId = value; }
        public Guid VisibleDeviceId { get => ClientState.VisibleDeviceId; set => ClientState.VisibleDeviceId = value; }
        public Guid SelectedAdaptiveViewId { get => ClientState.SelectedAdaptiveViewId; }
        /// <summary>
        /// Resolved on each read by id from the AdaptiveViews snapshot.
        /// </summary>
        public AdaptiveView SelectedAdaptiveView { get => AdaptiveViewLookup.FindById(AdaptiveViews, ClientState.SelectedAdaptiveViewId, true); }

        public LocalState ClientState { get; set; }

        /// <summary>
        /// Any non-empty focused id counts as focus. Guid.Empty means nothing is focused.
        /// </summary>
        public bool HasFocusedObject { get { return ClientState.FocusedObjectId != Guid.Empty; } }

        /// <summary>
        /// Unlike Devices, this setter keeps the caller's list instance, so outside changes to it
        /// show up here.
        /// </summary>
        public List<Guid> SelectedObjectIds { get => selectedObjectIds; set => selectedObjectIds = value; }
        public Dictionary<Guid, Quaratia.UxUi.EditorOffset> ObjectIdToEditorOffset { get => objectIdToEditorOffset; set => objectIdToEditorOffset = value; }

        public void TestOnlyAdd(DiagramObject d)
        {
            Diagram.DiagramObjects.Add(d);
        }
        public void TestOnlyAdd(IEnumerable<DiagramObject> d)
        {
            Diagram.DiagramObjects.f0WM(d);
        }
        public void TestOnlyRemove(DiagramObject d)
        {
            // Captures the current TrackChanges value together with its setter in a scope that is
            // disposed when the method returns, after the removal below.
            using var trackingScope = ValueRestorer.Create(SetDiagramTracking, Diagram.TrackChanges);

            Diagram.DiagramObjects.Remove(d);
        }

        /// <summary>
        /// Only scale reaches the diagram's line manager.
        /// </summary>
        public LineManager TestOnlySupplyLineManager(bool flag, double scale)
        {
            return Diagram.SupplyLineManager(scale);
        }
        public override string TypeName { get => typeof(MobileWires).Name; }

        /// <summary>
        /// Passed as a callback to ValueRestorer in TestOnlyRemove.
        /// </summary>
        private void SetDiagramTracking(bool value)
        {
            Diagram.TrackChanges = value;
        }
    }
}
