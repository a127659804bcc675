/*
 * Builds edits that restructure the current selection and applies them through ycM1. The
 * restructurings are: replacing master references with copies of their master's objects, turning
 * dynamic panel states into loose objects, combining vector shape paths with a supplied function,
 * splitting vector shapes into one shape per path, and converting shapes to the vector shape type.
 * Each restructuring is gathered into a list of edits that is combined and applied once. scMm and
 * BreakAwayState can return their edit unapplied, which lets UcMo merge both into a single
 * composite edit.
 */
using System;
using System.Collections.Generic;

namespace Lc1K {

public partial class Mc1u : WUWq.GridDefinition {
/// <summary>
/// Replaces each reference with pasted copies of its master page's objects. The caller's list is
/// used when given; otherwise the selected references are used. Text and image overrides stored on
/// the reference are written onto the copies. The reference is removed and the annotations are
/// re-parented. Returns the combined edit, which is applied only when applyEdit is true.
/// </summary>
public R1w1.D1wy scMm(System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = null, bool applyEdit = true) {
lcOT ();
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> targets;
if (references == null) {
targets = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> (Selection));
} else {
targets = references;
}
System.Collections.Generic.List<U1dy.r1dI> steps = new System.Collections.Generic.List<U1dy.r1dI> ();
foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference in targets) {
Mc1u.tl state = new Mc1u.tl ();
state.rdo = reference;
// References that are null or have a bad master, or whose DiagramObjects is empty, add no step, so
// an all-invalid input yields a combined edit with no steps.
if (!state.rdo.IsNullOrBadMaster && !state.rdo.DiagramObjects.IsEmpty ()) {
SIDp.xID2 parent = state.rdo.OI4z ();
// The master page is looked up by the reference's package id and the type name of its referred
// page; its diagram is the source of the copies.
oyUQ.gyUo masterPage = ((oyUQ.gyUo) (Client.QLna ().jyh9 (state.rdo.ReferredPackageId, state.rdo.ReferredPage.TypeName)));
state.diagram = masterPage.Diagram;
// Per-view style maps keyed by the master's original objects, built with the JVTG comparer; yyUT
// fills them through the ffk callback.
state.viewToObjectsToStyles = new System.Collections.Generic.Dictionary<COnD.eOn7, System.Collections.Generic.IDictionary<eI6b.FI6j, UO8i.zO8b>> (new Mc1u.JVTG ());
lyUF.QyUL.yyUT (state.diagram, new bVak.tVal<COnD.eOn7> (state.ffk), true, false);
System.Guid[] guids;
// Copies every object of the master diagram; the guids output is not used afterwards.
ayq1.iyqy copy = this.KcO5 (state.diagram, state.diagram.DiagramObjects, false, out guids, true, true);
System.Collections.Generic.Dictionary<eI6b.FI6j, eI6b.FI6j> oldToNew = new System.Collections.Generic.Dictionary<eI6b.FI6j, eI6b.FI6j> ();
// Pasting into the reference's parent records each original-to-copy pair in oldToNew; oldToNewDeep
// extends that mapping through MapObjects.
System.Collections.Generic.List<eI6b.FI6j> pasted = eVaz.mVap.lVD1<eI6b.FI6j> (copy.Diagram.DiagramObjects.dyxi (parent.FORD (), oldToNew, false));
state.oldToNewDeep = KIK0.AnnotationCollection.MapObjects (oldToNew);
oyUQ.gyUo currentPage = ((oyUQ.gyUo) (Client.fLer ().PFrl ()));
state.parentToMasterView = new System.Collections.Generic.Dictionary<COnD.eOn7, COnD.eOn7> ();
// Pairs every view of the current page with the master view the reference assigns to it, so styles
// captured per master view can be applied to the parent's views.
foreach (COnD.eOn7 view in lyUF.QyUL.WyUi (currentPage)) {
state.parentToMasterView[view] = state.rdo.GetMasterViewForParentView (view);
}
KIK0.AnnotationCollection annotations = copy.AnnTreeFrag.Copy (oldToNew, parent.FORD ());
global::Quaratia.Geometry.Vector2D location = state.rdo.nI4W ();
// Each override entry is keyed by a sub path and carries the text and image to put onto the
// matching copies.
foreach (System.Collections.Generic.KeyValuePair<iygO.AygU, Quaratia.DocumentModel.Objects.MasterOverrides> entry in state.rdo.ObjectOverrides) {
Mc1u.tm overrideState = new Mc1u.tm ();
overrideState.subPath = entry.Key;
Quaratia.DocumentModel.Objects.MasterOverrides overrides = entry.Value;
// ffn runs on a state object that carries this entry's subPath and decides which originals in
// oldToNewDeep the overrides reach.
LVaf.gVah<eI6b.FI6j, bool> filter = overrideState.ffm;
if (filter == null) {
filter = new LVaf.gVah<eI6b.FI6j, bool> (overrideState.ffn);
overrideState.ffm = filter;
}
foreach (eI6b.FI6j original in eVaz.mVap.CVkx<eI6b.FI6j> (state.oldToNewDeep.Keys, filter)) {
eI6b.FI6j target = state.oldToNewDeep[original];
// Text is set directly on the copy, and only when the override text is non-empty, so an empty
// override keeps the master's text.
if (!EVXj.StringExtensions.IsNullOrEmpty (overrides.Text)) {
target.Text = overrides.Text;
}
SOWk.CacheableImageSource image = overrides.Image;
// A non-empty image override reaches only ImageBox and TextRectObject copies. It is written into
// the captured styles keyed by the original object, in each view where that original has a style
// entry, rather than onto the copy.
if (!image.IsEmpty ()) {
if (target is Quaratia.DocumentModel.Objects.ImageBox || target is Quaratia.DocumentModel.Objects.TextRectObject) {
foreach (System.Collections.Generic.KeyValuePair<COnD.eOn7, System.Collections.Generic.IDictionary<eI6b.FI6j, UO8i.zO8b>> viewStyles in state.viewToObjectsToStyles) {
System.Collections.Generic.IDictionary<eI6b.FI6j, UO8i.zO8b> styles = viewStyles.Value;
if (styles.ContainsKey (original)) {
styles[original].Image = overrides.Image;
}
}
}
}
}
}
// One step per reference, holding four edits in this order: remove the reference with no
// annotations retained, add the copies at the reference's layer and location, attach the copied
// annotations, and place the copies at the reference's index.
steps.Add (new U1dy.r1dI (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.DynamicPanel> (pasted), parent, new bVak.tVal<COnD.eOn7> (state.ffl), new R1w1.D1wy[]{tcMM (state.rdo, Quaratia.DocumentModel.RetainAnn.None), this.Pcq9 (pasted, parent, state.rdo.yI8y (), location, null), C1Gg.F1Gr.d1GV (parent, annotations, null), I1vw.K1vE.f1vd (parent, pasted, state.rdo.eI4e ())}));
masterPage.wyUK ();
}
}
// Steps are combined even when applyEdit is false, so the caller receives a ready edit to apply or
// merge.
R1w1.D1wy edit = O1GB.CompositeEditExtensions.Combine (steps);
if (applyEdit) {
this.ycM1 (edit, true);
}
return edit;
}
/// <summary>
/// Applies the styles captured for one master view to the copies of its objects. When
/// parentToMasterView is given, view is a parent view and each style goes onto the copy for that
/// view. Otherwise the styles of view itself are passed on to HcMB.
/// </summary>
private static void mcMh(System.Collections.Generic.IDictionary<COnD.eOn7, System.Collections.Generic.IDictionary<eI6b.FI6j, UO8i.zO8b>> stylesByView, System.Object view, System.Collections.Generic.Dictionary<eI6b.FI6j, eI6b.FI6j> oldToNew, System.Collections.Generic.Dictionary<COnD.eOn7, COnD.eOn7> parentToMasterView) {
Mc1u.tp state = new Mc1u.tp ();
state.oldToNew = oldToNew;
System.Object source;
if (parentToMasterView == null) {
source = view;
} else {
// The indexer throws when view has no entry in parentToMasterView, so every view passed in must
// have been mapped beforehand.
source = parentToMasterView[(COnD.eOn7) (view)];
}
COnD.eOn7 masterView = ((COnD.eOn7) (source));
// A view mapped to null falls back to uODH.DOD9.cOC4, whose styles must then exist in
// stylesByView.
if (masterView == null) {
masterView = uODH.DOD9.cOC4;
}
foreach (System.Collections.Generic.KeyValuePair<eI6b.FI6j, UO8i.zO8b> entry in stylesByView[masterView]) {
// Every styled original must have a copy in oldToNew, or the lookup throws.
eI6b.FI6j copy = state.oldToNew[entry.Key];
UO8i.zO8b style = entry.Value;
// A copy made from a background object stops being background; a copy of a non-background object
// keeps its current flag.
if (entry.Key.IsBackground) {
copy.IsBackground = false;
}
if (parentToMasterView != null) {
copy.sIPW (style, (COnD.eOn7) (view));
Quaratia.DocumentModel.Objects.TextRectObject text = copy as Quaratia.DocumentModel.Objects.TextRectObject;
// Text rectangles recompute their bounds after the style is applied, since the new style can
// change their size.
if (text != null) {
text.UpdateRect (true);
}
}
}
if (parentToMasterView == null) {
// Only the mapping-free case reaches HcMB, with a zero offset and state.ffo translating originals
// to copies through oldToNew.
HcMB (new System.Func<eI6b.FI6j, eI6b.FI6j> (state.ffo), stylesByView[masterView], view, global::Quaratia.Geometry.Vector2D.Zero);
}
}
/// <summary>
/// Breaks away the selected dynamic panels and references together. Both edits are built unapplied
/// and then applied as one composite, after which dcEp runs only when s1Ep accepts the panel edit.
/// </summary>
public void UcMo() {
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.DynamicPanel> panels = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.DynamicPanel> (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.DynamicPanel> (Selection));
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> (Selection));
R1w1.D1wy panelEdit = this.BreakAwayState (panels, false);
R1w1.D1wy referenceEdit = this.scMm (references, false);
this.ycM1 (new v1Gq.CompositeEdit (new R1w1.D1wy[]{panelEdit, referenceEdit}), true);
if (A1E2.e1EJ.s1Ep (panelEdit)) {
Scsf ().dcEp ();
}
}
/// <summary>
/// Spreads the objects of each panel's current state into the panel's parent. A panel with at most
/// one state is removed outright, keeping its children's annotations. A panel with more states is
/// kept with its remaining states. Applying the edit also calls Scsf().dcEp(), which happens only
/// when applyEdit is true.
/// </summary>
public R1w1.D1wy BreakAwayState(System.Collections.Generic.List<Quaratia.DocumentModel.Objects.DynamicPanel> panels = null, bool applyEdit = true) {
lcOT ();
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.DynamicPanel> targets;
if (panels == null) {
targets = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.DynamicPanel> (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.DynamicPanel> (Selection));
} else {
targets = panels;
}
System.Collections.Generic.List<U1dy.r1dI> steps = new System.Collections.Generic.List<U1dy.r1dI> (targets.Count);
foreach (Quaratia.DocumentModel.Objects.DynamicPanel target in targets) {
Mc1u.tq panelState = new Mc1u.tq ();
panelState.panel = target;
Mc1u.tr state = new Mc1u.tr ();
state.ffq = panelState;
SIDp.xID2 parent = state.ffq.panel.OI4z ();
state.diagram = state.ffq.panel.CurrentPanelDiagram;
// Unlike scMm, this map uses the default key comparer.
state.viewToObjectsToStyles = new System.Collections.Generic.Dictionary<COnD.eOn7, System.Collections.Generic.IDictionary<eI6b.FI6j, UO8i.zO8b>> ();
lyUF.QyUL.yyUT (state.diagram, new bVak.tVal<COnD.eOn7> (state.ffr), true, false);
System.Guid[] guids;
ayq1.iyqy copy = this.KcO5 (state.diagram, state.diagram.DiagramObjects, false, out guids, true, true);
state.oldToNew = new System.Collections.Generic.Dictionary<eI6b.FI6j, eI6b.FI6j> ();
System.Collections.Generic.List<eI6b.FI6j> pasted = eVaz.mVap.lVD1<eI6b.FI6j> (copy.Diagram.DiagramObjects.dyxi (parent.FORD (), state.oldToNew, true));
R1w1.D1wy panelEdit;
// With one state or fewer nothing remains once the objects are spread out, so the panel itself is
// removed.
if (state.ffq.panel.NumberOfPanelStates <= 1) {
panelEdit = tcMM (state.ffq.panel, Quaratia.DocumentModel.RetainAnn.Children);
} else {
Quaratia.DocumentModel.Objects.DynamicPanel panel = state.ffq.panel;
System.String name = state.ffq.panel.Name;
// The panel keeps only the states accepted by ffp, each turned into a name/state pair by fce for
// the states edit.
System.Collections.Generic.IEnumerable<cyM2.syMJ> otherStates = eVaz.mVap.gVkc<cyM2.syMJ> (state.ffq.panel.PanelStates, new LVaf.gVah<cyM2.syMJ, bool> (state.ffq.ffp));
// The converter delegate is cached in a static field on first use and reused by every later call.
LVaf.gVah<cyM2.syMJ, ValueTypes.ValuePair<System.String, cyM2.syMJ>> toEntry = Mc1u.sh.ezv;
if (toEntry == null) {
toEntry = new LVaf.gVah<cyM2.syMJ, ValueTypes.ValuePair<System.String, cyM2.syMJ>> (Mc1u.sh.eyr.fce);
Mc1u.sh.ezv = toEntry;
}
panelEdit = new Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit (panel, name, eVaz.mVap.lVD1<ValueTypes.ValuePair<System.String, cyM2.syMJ>> (eVaz.mVap.Select<cyM2.syMJ, ValueTypes.ValuePair<System.String, cyM2.syMJ>> (otherStates, toEntry)), true);
}
int insertIndex;
// A removed panel frees its own index, while a kept panel stays in front of the copies. For
// example, with the panel at index 4, a single-state panel yields 4 and a multi-state panel yields
// 5.
if (state.ffq.panel.NumberOfPanelStates <= 1) {
insertIndex = state.ffq.panel.eI4e ();
} else {
insertIndex = state.ffq.panel.eI4e () + 1;
}
// When nothing was pasted, the step holds only the panel edit, with ffs in place of fft, so no
// empty add or placement edits are produced.
if (eVaz.mVap.Count<eI6b.FI6j> (((System.Collections.Generic.ICollection<eI6b.FI6j>) (pasted))) == 0) {
steps.Add (new U1dy.r1dI (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.DynamicPanel> (pasted), parent, new bVak.tVal<COnD.eOn7> (state.ffs), new R1w1.D1wy[]{panelEdit}));
} else {
steps.Add (new U1dy.r1dI (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.DynamicPanel> (pasted), parent, new bVak.tVal<COnD.eOn7> (state.fft), new R1w1.D1wy[]{panelEdit, this.Pcq9 (pasted, parent, state.ffq.panel.yI8y (), state.ffq.panel.nI4W (), null), I1vw.K1vE.f1vd (parent, pasted, insertIndex)}));
}
}
R1w1.D1wy edit = O1GB.CompositeEditExtensions.Combine (steps);
if (applyEdit) {
this.ycM1 (edit, true);
this.Scsf ().dcEp ();
}
return edit;
}
/// <summary>
/// Combines the paths of the selected vector shapes, layers flattened, using combine. The shapes
/// are taken in fcf order, and the first is folded with the paths of each other shape in turn. The
/// first shape is rewritten with the result, or removed when the fold yields nothing.
/// </summary>
private void vcMQ(System.Func<System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>, System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>, System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>> combine) {
lcOT ();
System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> selected = eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.VectorShape> (eIpl.DiagramObjectExtensions.FlattenLayers (Selection, false));
LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Int32> orderKey = Mc1u.sh.ezw;
if (orderKey == null) {
orderKey = new LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Int32> (Mc1u.sh.eyr.fcf);
Mc1u.sh.ezw = orderKey;
}
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> shapes = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.VectorShape> (eVaz.mVap.vV7r<Quaratia.DocumentModel.Objects.VectorShape, System.Int32> (selected, orderKey));
// Nothing is done when the ordered selection fails the yV7Q check.
if (!eVaz.mVap.yV7Q<Quaratia.DocumentModel.Objects.VectorShape> (shapes)) {
return;
}
// first is the head of the ordered list; others, taken by qVCM(shapes, 1), supplies the operands
// folded into it.
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> others = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.VectorShape> (eVaz.mVap.qVCM<Quaratia.DocumentModel.Objects.VectorShape> (shapes, 1));
LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>> pathSelector = Mc1u.sh.ezx;
if (pathSelector == null) {
pathSelector = new LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>> (Mc1u.sh.eyr.fcg);
Mc1u.sh.ezx = pathSelector;
}
System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>> otherPaths = eVaz.mVap.lVD1<System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>> (eVaz.mVap.Select<Quaratia.DocumentModel.Objects.VectorShape, System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>>> (((System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.VectorShape>) (others)), pathSelector));
Quaratia.DocumentModel.Objects.VectorShape first = eVaz.mVap.First<Quaratia.DocumentModel.Objects.VectorShape> (((System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.VectorShape>) (shapes)));
System.Int32[] originalCounts = new System.Int32[]{};
// With no other operands and no open curves, the first shape's per-path counts are recorded,
// sorted by fci, for the unchanged test below.
if (!eVaz.mVap.yV7Q<Quaratia.DocumentModel.Objects.VectorShape> (others) && !first.CustomHasOpenCurves ()) {
System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> firstPaths = first.UypO (0d);
LVaf.gVah<System.Collections.Generic.List<zAia.PathAdjuster>, System.Int32> countSelector = Mc1u.sh.ezy;
if (countSelector == null) {
countSelector = new LVaf.gVah<System.Collections.Generic.List<zAia.PathAdjuster>, System.Int32> (Mc1u.sh.eyr.fch);
Mc1u.sh.ezy = countSelector;
}
System.Collections.Generic.IEnumerable<System.Int32> counts = eVaz.mVap.Select<System.Collections.Generic.List<zAia.PathAdjuster>, System.Int32> (((System.Collections.Generic.IEnumerable<System.Collections.Generic.List<zAia.PathAdjuster>>) (firstPaths)), countSelector);
LVaf.gVah<System.Int32, System.Int32> countKey = Mc1u.sh.ezz;
if (countKey == null) {
countKey = new LVaf.gVah<System.Int32, System.Int32> (Mc1u.sh.eyr.fci);
Mc1u.sh.ezz = countKey;
}
originalCounts = eVaz.mVap.eVCO<System.Int32> (eVaz.mVap.vV7r<System.Int32, System.Int32> (counts, countKey));
}
// The fold starts from the first shape's world-space Bezier curves passed through hA7w.
System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> result = fAkD.HAk7.hA7w (first.WorldBezierCurves (0d, false, false));
System.Boolean empty = !eVaz.mVap.yV7Q<System.Collections.Generic.List<zAia.PathAdjuster>> (result);
foreach (System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> paths in otherPaths) {
result = combine (result, paths);
// Once an intermediate result fails jV7v, the fold stops and the result is treated as empty.
if (!eVaz.mVap.jV7v<System.Collections.Generic.List<zAia.PathAdjuster>> (result)) {
empty = true;
break;
}
}
// A null result tells hcMn to remove the target instead of rewriting it.
if (empty) {
result = null;
}
System.Boolean changed = true;
// A lone vector shape is left alone when its sorted path counts are unchanged. For example, [3,5]
// before and [3,5] after skips the write, while [3,6] or a different number of paths counts as a
// change.
if (!eVaz.mVap.yV7Q<Quaratia.DocumentModel.Objects.VectorShape> (others) && first.Shape == Quaratia.Platform.Shape.Vector) {
LVaf.gVah<System.Collections.Generic.List<zAia.PathAdjuster>, System.Int32> resultCountSelector = Mc1u.sh.faa;
if (resultCountSelector == null) {
resultCountSelector = new LVaf.gVah<System.Collections.Generic.List<zAia.PathAdjuster>, System.Int32> (Mc1u.sh.eyr.fcj);
Mc1u.sh.faa = resultCountSelector;
}
System.Collections.Generic.IEnumerable<System.Int32> resultCounts = eVaz.mVap.Select<System.Collections.Generic.List<zAia.PathAdjuster>, System.Int32> (((System.Collections.Generic.IEnumerable<System.Collections.Generic.List<zAia.PathAdjuster>>) (result)), resultCountSelector);
LVaf.gVah<System.Int32, System.Int32> resultCountKey = Mc1u.sh.fab;
if (resultCountKey == null) {
resultCountKey = new LVaf.gVah<System.Int32, System.Int32> (Mc1u.sh.eyr.fck);
Mc1u.sh.fab = resultCountKey;
}
System.Int32[] newCounts = eVaz.mVap.eVCO<System.Int32> (eVaz.mVap.vV7r<System.Int32, System.Int32> (resultCounts, resultCountKey));
System.Int32 count = eVaz.mVap.Count<System.Int32> (((System.Collections.Generic.ICollection<System.Int32>) (newCounts)));
if (eVaz.mVap.Count<System.Int32> (((System.Collections.Generic.ICollection<System.Int32>) (originalCounts))) == count) {
changed = false;
for (System.Int32 index = 0; index < count; index++) {
if (originalCounts[index] != newCounts[index]) {
changed = true;
}
}
}
}
if (changed) {
this.hcMn (others, result, first);
}
}
/// <summary>
/// Splits every selected vector shape into one shape per path and applies all the resulting edits
/// as one composite. It returns early when no shape passes fcl or when no edits result.
/// </summary>
public void qcMf() {
lcOT ();
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> shapes = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.VectorShape> (eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.VectorShape> (Selection));
LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Boolean> filter = Mc1u.sh.fac;
if (filter == null) {
filter = new LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Boolean> (Mc1u.sh.eyr.fcl);
Mc1u.sh.fac = filter;
}
if (!eVaz.mVap.AV7e<Quaratia.DocumentModel.Objects.VectorShape> (shapes, filter)) {
return;
}
System.Collections.Generic.List<R1w1.D1wy> edits = new System.Collections.Generic.List<R1w1.D1wy> (eVaz.mVap.mVkR<Quaratia.DocumentModel.Objects.VectorShape, R1w1.D1wy> (shapes, new LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Collections.Generic.IEnumerable<R1w1.D1wy>> (this.FcMv), false));
if (!eVaz.mVap.yV7Q<R1w1.D1wy> (edits)) {
return;
}
ycM1 (new v1Gq.CompositeEdit (((System.Collections.Generic.IEnumerable<R1w1.D1wy>) (edits))), true);
}
/// <summary>
/// Reduces the shape to its first path and creates a new vector shape for each later path that
/// passes fcm. The new shapes are inserted just after the original. Returns no edits when CypE
/// yields no paths.
/// </summary>
private System.Collections.Generic.IEnumerable<R1w1.D1wy> FcMv(Quaratia.DocumentModel.Objects.VectorShape shape) {
SIDp.xID2 parent = shape.OI4z ();
System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> paths = eVaz.mVap.lVD1<System.Collections.Generic.List<zAia.PathAdjuster>> (shape.CypE ());
if (!eVaz.mVap.yV7Q<System.Collections.Generic.List<zAia.PathAdjuster>> (paths)) {
return new System.Collections.Generic.List<R1w1.D1wy> ();
}
System.Collections.Generic.List<R1w1.D1wy> edits = new System.Collections.Generic.List<R1w1.D1wy> ();
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> pieces = new System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> ();
// Shapes whose type fails d1PB are first converted to the vector type, so the path edit applies to
// a vector shape.
if (!global::Quaratia.Platform.PlatformEnumExtensions.d1PB (shape.Shape)) {
edits.Add (Quaratia.DocumentModel.Objects.VectorShapeEdit.hypV (shape, Quaratia.Platform.Shape.Vector, false));
}
// hI6p is called on the shape directly rather than through an edit, before the path edit is built.
shape.hI6p (0d, 0d);
System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> firstPath = new System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> ();
firstPath.Add (paths[0]);
// The original keeps only paths[0]; later paths survive only as new pieces, so a path failing fcm
// is in neither the original nor a piece.
edits.Add (Quaratia.DocumentModel.Objects.VectorShapeEdit.ryp1 (shape, firstPath));
foreach (System.Collections.Generic.List<zAia.PathAdjuster> path in eVaz.mVap.qVCM<System.Collections.Generic.List<zAia.PathAdjuster>> (paths, 1)) {
LVaf.gVah<zAia.PathAdjuster, System.Boolean> pointFilter = Mc1u.sh.fad;
if (pointFilter == null) {
pointFilter = new LVaf.gVah<zAia.PathAdjuster, System.Boolean> (Mc1u.sh.eyr.fcm);
Mc1u.sh.fad = pointFilter;
}
if (eVaz.mVap.AV7e<zAia.PathAdjuster> (path, pointFilter)) {
// Each piece is created under the same parent. It holds just its own path, is initialised from the
// source shape through aI5y, and gets the same hI6p call.
Quaratia.DocumentModel.Objects.VectorShape piece = new Quaratia.DocumentModel.Objects.VectorShape (shape.OI4z ().FORD (), Quaratia.Platform.Shape.Vector, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> piecePaths = new System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> ();
piecePaths.Add (path);
piece.Vyps (piecePaths, false);
piece.aI5y (shape, false);
pieces.Add (piece);
piece.hI6p (0d, 0d);
}
}
Quaratia.DocumentModel.Objects.Layer layer = shape.yI8y ();
global::Quaratia.Geometry.Vector2D location = default(global::Quaratia.Geometry.Vector2D);
edits.Add (this.Pcq9 (pieces, parent, layer, location, null));
// Pieces go directly after the source shape. For example, a shape at index 2 with three qualifying
// paths keeps index 2 and its two pieces are placed from index 3.
edits.Add (I1vw.K1vE.f1vd (parent, pieces, shape.eI4e () + 1));
return edits;
}
/// <summary>
/// Writes the outcome of vcMQ: the other shapes are removed through hcMq, and the target either
/// takes the new paths or, when paths is null, is removed as well. The edits are applied as one
/// composite, WcM4 runs afterwards, and a surviving target is added to the selection.
/// </summary>
private void hcMn(System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> others, System.Collections.Generic.List<System.Collections.Generic.List<zAia.PathAdjuster>> paths, Quaratia.DocumentModel.Objects.VectorShape target) {
System.Boolean removeTarget = paths == null;
Quaratia.DocumentModel.RetainAnn retain;
// When the target goes too, all annotations are retained; when it stays, only children are
// retained.
if (removeTarget) {
retain = Quaratia.DocumentModel.RetainAnn.All;
} else {
retain = Quaratia.DocumentModel.RetainAnn.Children;
}
System.Collections.Generic.List<R1w1.D1wy> edits = eVaz.mVap.yVDZ<R1w1.D1wy> (this.hcMq (others, false, retain));
if (removeTarget) {
edits.Add (tcMM (target, Quaratia.DocumentModel.RetainAnn.None));
} else {
// The target is converted to the vector type when needed before its paths are replaced, mirroring
// FcMv.
if (!global::Quaratia.Platform.PlatformEnumExtensions.d1PB (target.Shape)) {
edits.Add (Quaratia.DocumentModel.Objects.VectorShapeEdit.hypV (target, Quaratia.Platform.Shape.Vector, false));
}
edits.Add (Quaratia.DocumentModel.Objects.VectorShapeEdit.ryp1 (target, paths));
}
this.ycM1 (new v1Gq.CompositeEdit (((System.Collections.Generic.IEnumerable<R1w1.D1wy>) (edits))), true);
WcM4 (false, false);
if (paths != null) {
AddToSelection (target);
}
}
/// <summary>
/// Converts the selected vector shapes that pass fcn to the vector shape type in a single edit, and
/// does nothing when none pass.
/// </summary>
public void DcMe() {
lcOT ();
System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> selected = eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.VectorShape> (Selection);
LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Boolean> filter = Mc1u.sh.fae;
if (filter == null) {
filter = new LVaf.gVah<Quaratia.DocumentModel.Objects.VectorShape, System.Boolean> (Mc1u.sh.eyr.fcn);
Mc1u.sh.fae = filter;
}
System.Collections.Generic.List<Quaratia.DocumentModel.Objects.VectorShape> shapes = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.VectorShape> (eVaz.mVap.CVkx<Quaratia.DocumentModel.Objects.VectorShape> (selected, filter));
if (!eVaz.mVap.yV7Q<Quaratia.DocumentModel.Objects.VectorShape> (shapes)) {
return;
}
ycM1 (Quaratia.DocumentModel.Objects.VectorShapeEdit.mypI (shapes, Quaratia.Platform.Shape.Vector, false), true);
}
}
}
