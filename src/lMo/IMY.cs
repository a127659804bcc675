/*
 * Diagram-editing mode that keeps per-object hot zones, several kinds of adorners and the
 * connector-point editing state, and rebuilds them when the editor signals a change. Hot zones are
 * grouped by the Guid read from each zone in RegisterHotZone, while connector-point zones live in
 * the base HotZones collection and are rebuilt by UpdateConnectorPointHotZones whenever the
 * drawing or edited connector changes. Refresh events first update vector-shape and connector
 * adorners and then run UpdateHotZones, which updates image-box adorners, every hot zone and the
 * menu adorners whose yfcu flag is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;

namespace lMo{
	public partial class IMY : cSr.DiagramMode{
		/// <summary>
		/// Lists keyed by the Guid read through SyvF().EmsJ() on each zone; a key stays only while
		/// the list-check in UnregisterHotZone does not pass.
		/// </summary>
		private readonly Dictionary<Guid, List<tMk.YMN>> hotZonesByObject;
		private readonly rVz.qVm changedHandlers;
		private IMY.eWW interaction;
		private YJv.oJ2 editedConnector;
		internal YJv.oJ2 drawingConnector;
		public IMY.NW5 connectorHotZone;
		/// <summary>Snapper of a connector point drag; set on its first step, dropped in Moved.</summary>
		private Resizing.ResizePrep snapper;
		private readonly Jr9.brh<IMY.PW1> pendingSelection;
		private readonly Dictionary<VectorShape, OSb.VSR> vectorShapeAdorners;
		private readonly Dictionary<Table, dS4.SSL> tableAdorners;
		private readonly Dictionary<MenuObject, vMr.WMI> menuAdorners;
		private readonly Dictionary<TreeNodeObject, ES6.FSZ> treeNodeAdorners;
		private readonly Dictionary<ImageBox, IMY.dWp> imageBoxAdorners;
		private readonly Dictionary<Connector, IMY.MWI> connectorAdorners;
		private OSb.VSR activeVectorShapeAdorner;
		internal static IMY current;

		/// <summary>The editor this mode was built for; callers use its full surface.</summary>
		public new PM6.RMZ Editor => (PM6.RMZ)base.Editor;

		/// <summary>
		/// Every collection is created before any handler is attached, so an event raised during
		/// attachment finds no null field.
		/// </summary>
		public IMY(PM6.RMZ view) : base(view, true){
			hotZonesByObject = new Dictionary<Guid, List<tMk.YMN>>();
			changedHandlers = new rVz.qVm();
			pendingSelection = new Jr9.brh<IMY.PW1>();
			vectorShapeAdorners = new Dictionary<VectorShape, OSb.VSR>();
			tableAdorners = new Dictionary<Table, dS4.SSL>();
			menuAdorners = new Dictionary<MenuObject, vMr.WMI>();
			treeNodeAdorners = new Dictionary<TreeNodeObject, ES6.FSZ>();
			imageBoxAdorners = new Dictionary<ImageBox, IMY.dWp>();
			connectorAdorners = new Dictionary<Connector, IMY.MWI>();
			Editor.AddHandlerThree(new EventHandler(UpdateHotZones));
			Editor.hMzf(new EventHandler(OnEditorRefresh));
			Client.DCA6().UpdateEditors.Info.uW9Q(new EventHandler(UpdateHotZones));
			Editor.CMz7(new EventHandler(UpdateHotZones));
			Editor.rMzL(new EventHandler(UpdateHotZones));
		}

		public void RegisterHotZone(tMk.YMN hotZone){
			// The same key as in UnregisterHotZone, so a zone must still yield the same Guid when
			// it is removed.
			Guid objectId=hotZone.SyvF().EmsJ();
			List<tMk.YMN> hotZones;
			if (hotZonesByObject.TryGetValue(objectId,out hotZones)){
				hotZones.Add(hotZone);
			}
			else{
				hotZonesByObject[objectId]=new List<tMk.YMN>(){hotZone};
			}
		}
		
		public void UnregisterHotZone(tMk.YMN hotZone){
			Guid objectId=hotZone.SyvF().EmsJ();
			List<tMk.YMN> hotZones;
			if (hotZonesByObject.TryGetValue(objectId,out hotZones)){
				hotZones.Remove(hotZone);
				// The key is dropped when Wgh.zgc.prs passes for the list left after removal.
				if (Wgh.zgc.prs(hotZones)){
					hotZonesByObject.Remove(objectId);
				}
			}
		}
		
		public IEnumerable<tMk.YMN> GetHotZones(Guid objectId){
			List<tMk.YMN> hotZones;
			if (hotZonesByObject.TryGetValue(objectId,out hotZones)){
				// Returns the stored list itself, not a copy, so later registrations show through
				// to callers still holding it.
				return hotZones;
			}
			return Enumerable.Empty<tMk.YMN>();
		}
		
		private void OnEditorRefresh(object sender, EventArgs e) {
			// Vector-shape and connector adorners update only on this refresh path, not on the
			// other events wired to UpdateHotZones.
			foreach(KeyValuePair<VectorShape,OSb.VSR> vectorShape in vectorShapeAdorners){
				vectorShape.Value.Update();
			}
			foreach(KeyValuePair<Connector,IMY.MWI> connector in connectorAdorners){
				connector.Value.CP5J();
			}
			UpdateHotZones(sender, e);
		}
		
		public void UpdateHotZones(object sender, EventArgs e){
			foreach(KeyValuePair<ImageBox,IMY.dWp> imageBox in imageBoxAdorners){
				imageBox.Value.eyYf();
			}
			foreach(tMk.YMN hotZone in AllHotZones){
				hotZone.Update();
			}
			// Only menu adorners whose yfcu flag is set are updated.
			foreach(KeyValuePair<MenuObject,vMr.WMI> menu in menuAdorners.Where(entry => entry.Value.yfcu)){
				menu.Value.Update();
			}
		}

		public event EventHandler HotZonesChanged {
			add{
				// Handlers are held in changedHandlers, and RaiseHotZonesChanged is the only place
				// shown that invokes them.
				changedHandlers.Add(value,true);
			}
			remove{
				changedHandlers.Remove(value);
			}
		}
		
		internal void RaiseHotZonesChanged(){
			changedHandlers.Raise(this,EventArgs.Empty);
		}
		
		public void ShowScreenshotHotZone(Screenshot screenshot){
			// Filters the screenshot's zones to the IMY.yWU type and passes them to RTqu; nothing
			// happens when it returns null.
			IMY.yWU hotZone=Wgh.zgc.RTqu<IMY.yWU>(Wgh.zgc.ATu5<IMY.yWU>(GetHotZones(screenshot.EmsJ())));
			if (hotZone!=null){
				hotZone.vy60(true);
			}
		}

		internal void SetEditedConnector (YJv.oJ2 connector){
			// Skipping an unchanged connector avoids rebuilding every connector-point zone.
			if (editedConnector!=connector){
				editedConnector=connector;
				UpdateConnectorPointHotZones();
			}
		}

		internal bool IsConnectorMode{
			get{
				// The connector tool wins here, so ActiveConnector returns drawingConnector even
				// while point editing would also apply.
				if (jSk.DiagramModeExtMethods.Connector(ActiveTool)){
					return true;
				}
				return Editor.nMLj();
			}
		}
		
		internal YJv.oJ2 ActiveConnector{
			get{
				if (IsConnectorMode){
					return drawingConnector;
				}
				else if (jSk.DiagramModeExtMethods.EditConnectorPoints(ActiveTool)){
					return editedConnector;
				} else{
					return null;
				}
			}
		}
		
		internal void SetDrawingConnector (YJv.oJ2 connector){
			if (drawingConnector!=connector){
				drawingConnector=connector;
				UpdateConnectorPointHotZones();
			}
		}
		
		public IEnumerable<IMY.PW1> ConnectorPointHotZones{
			get{
				return Wgh.zgc.ATu5<IMY.PW1>(HotZones);
			}
		}
		
		public IEnumerable<IMY.PW1> VisibleConnectorPointHotZones{
			get{
				return GS2.ZoneExtensions.Visible<IMY.PW1>(Wgh.zgc.ATu5<IMY.PW1>(HotZones));
			}
		}
		
		private IEnumerable<IMY.PW1> SelectedConnectorPointHotZones{
			get{
				return Wgh.zgc.bTuF<IMY.PW1>(VisibleConnectorPointHotZones, hotZone => hotZone.Selected);
			}
		}
		
		public IEnumerable<Guid> SelectedConnectorPointIds{
			get{
				return Wgh.zgc.Select<IMY.PW1, Guid>(SelectedConnectorPointHotZones, hotZone => hotZone.Id);
			}
		}
		
		private void UpdateConnectorPointHotZones(){
			List<IMY.PW1> hotZones = Wgh.zgc.ITqD<IMY.PW1>(ConnectorPointHotZones);
			// Outside both connector modes, existing zones are kept but reset with a null
			// connector and an empty point pair, not removed.
			if(!IsConnectorMode && !jSk.DiagramModeExtMethods.EditConnectorPoints(ActiveTool)){
				foreach(IMY.PW1 hotZone in hotZones){
					hotZone.Update(null, default(KeyValuePair<Guid, ConnectorPoint>));
				}
				return;
			}
			YJv.oJ2 connector = ActiveConnector;
			Dictionary<Guid, ConnectorPoint> connectorPoints;
			if(connector != null){
				connectorPoints = connector.ConnectorPoints;
			}else{
				connectorPoints = null;
			}
			List<KeyValuePair<Guid, ConnectorPoint>> points = Wgh.zgc.mTq7<KeyValuePair<Guid, ConnectorPoint>>(connectorPoints);
			// Zones are reused by position and never removed. For example, 3 zones and 5 points
			// give count 5, so two new zones are added, while 5 zones and 2 points still update
			// all five, the last three with whatever OT4l yields past the end of the point list.
			int count = global::Shared.Numerics.NumberExtensions.Max(hotZones.Count, points.Count);
			
			int index=0;
			while(index<count){
				IMY.PW1 hotZone = Wgh.zgc.OT4l<IMY.PW1>(hotZones, index);
				if(hotZone == null){
					hotZone = new IMY.PW1(ActiveConnector,this);
					AddHotZone(hotZone);
				}
				hotZone.Update(ActiveConnector, Wgh.zgc.OT4l<KeyValuePair<Guid, ConnectorPoint>>(points, index));
				index+=1;
			}
			
			if(!jSk.DiagramModeExtMethods.EditConnectorPoints(ActiveTool)){
				return;
			}
			// The whole-connector zone is created once and then re-added whenever zT4Q does not
			// report it in HotZones, then updated on each call.
			if(this.connectorHotZone==null){
				IMY owner = this;
				IMY.NW5 newHotZone = new IMY.NW5(this);
				this.connectorHotZone=newHotZone;
				owner.AddHotZone(newHotZone);
			}else if(!Wgh.zgc.zT4Q<LSO.Zone>(HotZones, this.connectorHotZone)){
				AddHotZone(this.connectorHotZone);
			}
			this.connectorHotZone.Update(ActiveConnector);
		}

		internal void ClearConnectorPointSelection(){
			foreach(IMY.PW1 hotZone in VisibleConnectorPointHotZones){
				hotZone.Selected = false;
			}
		}

		/// <summary>
		/// Press selects the point (adding to the selection when extend is set) unless it is
		/// already selected, and records it as pending. Release acts only on points not pending
		/// from that press. For example, with two points selected, pressing one without extend
		/// changes nothing, so both can be dragged, and the release then leaves it as the sole
		/// selection.
		/// </summary>
		private void SelectConnectorPoint(IMY.PW1 hotZone, bool extend, bool exclusive, bool mouseUp){
			if(mouseUp){
				if(!pendingSelection.Contains(hotZone)){
					if(hotZone.Selected && extend){
						if(exclusive) {
							ClearConnectorPointSelection();
							hotZone.Selected = true;
						} else
							hotZone.Selected = false;
					}else{
						ClearConnectorPointSelection();
						hotZone.Selected = true;
					}
				}
				// Pending entries are cleared only on release, so a press without a release leaves
				// them in place.
				pendingSelection.Clear();
			}else{
				if (hotZone.Selected){
					return;
				}
				pendingSelection.Add(hotZone);
				if (!extend){
					ClearConnectorPointSelection();
				}
				hotZone.Selected = true;
			}
		}

		public IEnumerable<tMk.YMN> AllHotZones{
			get{
				return Wgh.zgc.ATu5<tMk.YMN>(HotZones);
			}
		}
	}
}
