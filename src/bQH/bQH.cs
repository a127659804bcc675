/*
 * Keeps one overlay for each diagram object that should show on the editor's current design, and
 * keeps that set in step with the design. Change events from a bound design document or from the
 * bound diagram call dOOp. It works out the wanted object ids, drops overlays that no longer
 * match, adds overlays for new ids, and then refreshes them all. Each overlay draws its diagram
 * object scaled by the editor factor and follows that object's data and size changes. The document
 * is bound with rOOC and the diagram with LOOH, and each unhooks the old source before hooking the
 * new one.
 */
namespace bQH{
using System;
using Quaratia;
using Quaratia.Framework;
using XRB = AnnotationModel.Annotation;
using FRF;
using y0d;
using mRL;
using DrxM;
using PDFSharpRenderEngine;
using lrbk;
using CRD;
using irxv;
using LDE;
using NNc;
using XFq;
using Quaratia.Widgets.Aggregated;
using Quaratia.IO.Dock.State;
using Quaratia.Framework.Specs;
using LTT0;
using Quaratia.Widgets.Thin;
using Quaratia.Forms;
using System.Linq;
using System.Collections.Generic;
using Img.ScribblingPart;
using Img.ShapesPart;
using Quaratia.Widgets.Helpers;
using Img.Interface;
using Quaratia.Framework.AdaptiveViews;
using Quaratia.SupportDialogs;
using Quaratia.Model;
using Quaratia.Framework.DefaultToolbar;
using FQm;
using HAp;
using lLb;
using Quaratia.Platform;
using Quaratia.DataAdapters;
using Quaratia.SiteIO.GetReportsForReview;
using System.ComponentModel;
using irA;
using Quaratia.Collaboration.App;
using Quaratia.SiteIO;
using ICSharpCode.SharpZipLib.Zip;
using Quaratia.Framework.Localization;
using Img.Library;
using System.Xml.Linq;
using Quaratia.Framework.Library;
using Quaratia.FileTransformers;
using Quaratia.IO.Proxy;
using T6QS;
using hc_0K;
using Quaratia.DataAdapters.DataTables;
using DNp;
using fHT;
using mQV;
using FHt;
using x62;
using PYQ;
using j7A;
using Quaratia.Framework.AggOrCollab;
using DQh;
public class RQU: E0G.Q0q{
private CRD.DesignDocument changeSource;
/// <summary>
/// Keyed by diagram object; AddOverlay returns early for keys already present, so each object has
/// at most one overlay.
/// </summary>
private readonly System.Collections.Generic.Dictionary<FRF.sR1, RQU.e8m> overlays;
private mRL.NRt subscribedDiagram;
private System.Collections.Generic.IEnumerable<RQU.e8m> GetOverlays(){
return FHt.jHD.S2Eh<RQU.e8m>(HotZones);
}
public RQU (sQP.HQ4 host): base(host, true){
overlays=new System.Collections.Generic.Dictionary<FRF.sR1, RQU.e8m>();}
/// <summary>
/// The previous document loses its handler before the new one gains it, so no stale subscription
/// remains; passing null just clears the binding.
/// </summary>
public void rOOC(CRD.DesignDocument source){
if (SzW.rz2.op_Inequality(changeSource, null)){
changeSource.sn2H(OnSourceChanged);
}
changeSource=source;
if (SzW.rz2.op_Inequality(changeSource, null)){
changeSource.Gn2a(OnSourceChanged);
}
}
/// <summary>
/// After the set is rebuilt, gF8K is also called on every overlay, including those dOOp has just
/// refreshed.
/// </summary>
private void OnSourceChanged(object sender, System.EventArgs args){
dOOp();
foreach(var overlay in GetOverlays()){
overlay.gF8K();
}
}
/// <summary>
/// Rebinds to the current Diagram. Every overlay from the old diagram is detached before its
/// handlers are removed, and dOOp runs on the new diagram before its handlers are added.
/// </summary>
public void LOOH(){
if (MryA.pryg.op_Inequality(subscribedDiagram, null)){
foreach(var overlay in FHt.jHD.c2ed<RQU.e8m>(GetOverlays())){
DetachOverlay(overlay);
}
subscribedDiagram.dgrF(OnDiagramChanged);
subscribedDiagram.ygrR(OnDiagramChanged);
}
subscribedDiagram=Diagram;
if (MryA.pryg.op_Inequality(subscribedDiagram, null)){
dOOp();
subscribedDiagram.Bgr3(OnDiagramChanged);
subscribedDiagram.dgrl(OnDiagramChanged);
}
}
private void AddOverlay(FRF.sR1 diagramObject){
RQU.e8m overlay;
if (overlays.ContainsKey(diagramObject)){
return;
}
overlay=new RQU.e8m(this, diagramObject);
// Registers the overlay with the host before positioning it; LOpS(false) sets bounds without
// refreshing, because dOOp refreshes every overlay at its end.
dO3m(overlay);
overlay.LOpS(false);
overlays[diagramObject]=overlay;
}
private void OnDiagramChanged(object sender, System.EventArgs args){
dOOp();
}
public void dOOp(){
mRL.NRt current=Editor.BG8H();
if (!MryA.pryg.op_Inequality(current, null)){
return;
}
// When oG0O is false no overlay is kept, which agrees with e8m.Visible returning false in that
// state.
if (!Editor.oG0O()){
foreach(var overlay in FHt.jHD.c2ed<RQU.e8m>(GetOverlays())){
DetachOverlay(overlay);
}
return;
}
// The wanted ids are the annotation owner ids combined with the ids of top-level objects that pass
// Bg7V.
var ownerIds=FHt.jHD.Select<AnnotationModel.Annotation, System.Guid>(Diagram.OFbe(), ann => ann.OwnerId);
var visibleObjects=FHt.jHD.f2eV<FRF.sR1>(FHt.jHD.G2Em<FRF.sR1>(CRj.LogicExtensions.TopLevel(current.DiagramObjects), obj => obj.Bg7V()));
var ids=FHt.jHD.I2eH<System.Guid>(FHt.jHD.b2e3<System.Guid>(ownerIds, FHt.jHD.Select<FRF.sR1, System.Guid>(visibleObjects, obj => obj.vngU())));
foreach(var shown in FHt.jHD.c2ed<FRF.sR1>(overlays.Keys)){
// An overlay stays only if its id is still wanted and its object still belongs to the current
// design.
if (ids.Contains(shown.vngU()) && !MryA.pryg.op_Inequality(shown.GetContainingDesign(), current)){
continue;
}
RemoveOverlay(shown);
}
var shownIds=FHt.jHD.Select<FRF.sR1, System.Guid>(overlays.Keys, obj => obj.vngU());
foreach(var id in ids){
if (FHt.jHD.D21i<System.Guid>(shownIds, id)){
continue;
}
// An id, such as an annotation owner, may not resolve to an object in the current design; such ids
// are skipped.
var found=current.DiagramObjects.pgnS(id, true, false, true);
if (!MryA.pryg.op_Inequality(found, null)){
continue;
}
if (!MryA.pryg.op_Equality(found.GetContainingDesign(), current)){
continue;
}
AddOverlay(found);
}
foreach(var overlay in FHt.jHD.c2ed<RQU.e8m>(GetOverlays())){
overlay.LOpS(true);
}
}
public void DOOv(FRF.sR1 diagramObject){
RQU.e8m overlay;
if (overlays.TryGetValue(diagramObject, out overlay)){
overlay.LOpS(true);
}
}
private void RemoveOverlay(FRF.sR1 diagramObject){
// The dictionary indexer throws if the key is absent; dOOp only passes keys taken from the
// dictionary itself.
DetachOverlay(overlays[diagramObject]);
}
private void DetachOverlay(RQU.e8m overlay){
overlay.Visible=false;
MO3U(overlay);
// Removal is keyed by the overlay's own object, so DiagramObject must not be reassigned after the
// overlay is added.
overlays.Remove(overlay.DiagramObject);
}
/// <summary>
/// Returns null when the object has no overlay.
/// </summary>
public RQU.e8m QOOb(FRF.sR1 diagramObject){
RQU.e8m overlay;
overlay=null;
overlays.TryGetValue(diagramObject, out overlay);
return overlay;
}
public class e8m: y0d.k03{
private readonly RQU owner;
private FRF.sR1 diagramObject;
public FRF.sR1 DiagramObject{
get{
return diagramObject;
}
set{
diagramObject=value;
}
}
public e8m (RQU parent, FRF.sR1 target): base(parent){
owner=parent;
DiagramObject=target;
// Any data or size change re-runs LOpS without a refresh, so the bounds keep tracking the object.
DiagramObject.DataChanged += OnDiagramObjectChanged;
DiagramObject.MovedOrSized += OnDiagramObjectChanged;
// Only objects whose GetParent is an NRt can be dragged. All others are fixed.
SF8B(DiagramObject.GetParent() is mRL.NRt? Quaratia.Platform.MovementFreedom.Both: Quaratia.Platform.MovementFreedom.None);
vOSX(16);
}
public override int qFjB(){
return 0;
}
private void OnDiagramObjectChanged(object sender, System.EventArgs args){
LOpS();
}
public override bool Visible{
get{
if (Editor.oG0O()){
return DiagramObject.rgGm();
}
return false;
}
}
protected override Quaratia.Platform.ScalingMode qFj3(){
return Quaratia.Platform.ScalingMode.FixedUpperLeft;
}
public override void Render(lrbk.FrbA graphics){
owner.Diagram.b2zc(DiagramObject, graphics, false, false, true, 1d / Editor.xGCy());
}
internal void LOpS(bool refresh = false){
if (refresh){
gF8K();
}
DrxM.prxs bounds=DiagramObject.SgjQ();
// Bounds are divided by the editor factor. If xGCy returns 2, a 100-wide object gets a 50-wide
// overlay, matching the 1/xGCy scale used in Render.
LOSZ(bounds.Scale(1d / Editor.xGCy()));
}
public override void EFjY(double x, double y, irxv.srxh info){
// Locked objects are not passed to NGXV, but the base handling still runs for them.
if (!DiagramObject.IsLocked){
Editor.NGXV(DiagramObject);
}
base.EFjY(x, y, info);
}
};
}
}
