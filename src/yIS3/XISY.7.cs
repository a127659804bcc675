/*
 * Serializes interaction actions, mostly repeater ones, through a writer cast to UVpG.nVp3, with
 * property keys taken from lLQ0.ELQe.ULf1. Most methods share one shape: write a key, open an
 * array scope with tVpX, and walk the action's diagram object paths. For each path they resolve a
 * target with r1xa, skip it when fygi(null) gives nothing, open an object scope with aVpW, write
 * the target's jygQ identifiers, then write the action's own fields. The nested using blocks close
 * the object scope before the array scope. Nested expressions go to hIKx and nIuD, and two helpers
 * turn enums into strings.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Constants;
using Quaratia.Platform;
namespace yIS3 {
public static partial class XISY {
/// <summary>
/// The array scope opens before any path is checked, so an action whose paths are all skipped still
/// writes a key and an empty array.
/// </summary>
private static void WriteAddFilterToRepeater(this object action, object writer, object context) {
(((UVpG.nVp3)writer)).vLDT(((lLQ0.ELQe.ULf1(295266))), false);
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var path in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
// The "as" cast skips targets that exist but are not a Repeater, not just missing ones; the column
// lookup below needs repeater.Data.
var repeater = ((object)(target.fygi(null))) as Quaratia.DocumentModel.Objects.Repeater;
if (repeater == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(272158))), false);
((UVpG.nVp3)writer).YVpa(target.jygQ());
var flag = ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).U1r1(path);
// When U1r1 is true the combo type is forced to Any, whatever U1rc holds for that path.
var comboType = flag ? Quaratia.DocumentModel.Interaction.FilterComboType.Any : ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).U1rc(path);
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(295310))), flag, false);
((UVpG.nVp3)writer).BVpD(((lLQ0.ELQe.ULf1(295350))), (int)comboType, false);
((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(220412))), ((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).k1rU(path), false, false);
// A continue inside the using still disposes the object scope. Here it ends the entry after the
// hIKx expression, so the column branch below is never written for it.
if (!((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).L1rg(path)) {
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295418))), false);
hIKx(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).y1rA(path), writer, context);
continue;
}
// hIkD can return null. In that case the name stored on the action (Q1xz) is written instead, and
// both forms are lowercased, so a column named "Price" is written as "price".
var column = repeater.Data.hIkD(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).D1rx(path));
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295372))), false);
nIuD(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).m1ry(path), writer, context);
((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(295394))), (((column == null)?(((Quaratia.DocumentModel.Interaction.IxAddFilterToRepeaterAction)action).Q1xz(path)):(column.Name))).ToLower(), false, false);
}
}
}
}
/// <summary>
/// Unlike adding a filter, this only needs fygi(null) to be non-null. The target does not have to
/// be a Repeater, because no repeater data is read.
/// </summary>
private static void WriteRemoveFilterFromRepeater(this object action, object writer, object context) {
(((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295434))), false));
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var path in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
if (target.fygi(null) == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
var removeAll = ((Quaratia.DocumentModel.Interaction.IxRemoveFilterFromRepeaterAction)action).C1OV(path);
var filterName = ((Quaratia.DocumentModel.Interaction.IxRemoveFilterFromRepeaterAction)action).v1OI(path);
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(272158))), false);
((UVpG.nVp3)writer).YVpa(target.jygQ());
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(295484))), removeAll, false);
// The filter name is written only for a targeted removal. When removeAll is true, the boolean
// alone describes the entry and the name is left out.
if (!removeAll) {((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(295506))), filterName, false, false);}
}
}
}
}
/// <summary>
/// This follows the filter writer's column rule. When hIkD finds no column for N1ru, the stored
/// name from M1rK is used, and the chosen name is lowercased.
/// </summary>
private static void WriteAddSortToRepeater(this object action, object writer, object context) {
(((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295530))), false));
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var path in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
var repeater = ((object)(target.fygi(null))) as Quaratia.DocumentModel.Objects.Repeater;
if (repeater == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
var column = repeater.Data.hIkD(((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).N1ru(path));
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(272158))), false);
((UVpG.nVp3)writer).YVpa(target.jygQ());
((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(220412))), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).c1rS(path), false, false);
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(295570))), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).q1rl(path), false);
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(1690))), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).E1ra(path), false);
((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(295394))), (((column == null)?(((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).M1rK(path)):(column.Name))).ToLower(), false, false);
((UVpG.nVp3)writer).BVpD(((lLQ0.ELQe.ULf1(295592))), (int)((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).D1rk(path), false);
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(295612))), ((Quaratia.DocumentModel.Interaction.IxAddSortToRepeaterAction)action).L1r7(path), false);
}
}
}
}
/// <summary>
/// This has the same shape as filter removal, with the sort name in place of the filter name and
/// written only when removeAll is false.
/// </summary>
private static void WriteRemoveSortFromRepeater(this object action, object writer, object context) {
(((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295644))), false));
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var path in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
if (target.fygi(null) == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
bool removeAll = ((Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction)action).b1OM(path);
string sortName = ((Quaratia.DocumentModel.Interaction.IxRemoveSortFromRepeaterAction)action).O1Oq(path);
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(272158))), false);
((UVpG.nVp3)writer).YVpa(target.jygQ());
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(295484))), removeAll, false);
if (!removeAll) {((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(295690))), sortName, false, false);}
}
}
}
}
/// <summary>
/// The page type is always written as the name from SetPageTypeFunctions.r1qI. The q1qL expression
/// follows only for SetPageType.CurrentPage.
/// </summary>
private static void WriteSetRepeaterToPage(this object action, object writer, object context) {
(((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295710))), false));
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var path in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
if (target.fygi(null) == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
var pageType = ((Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction)action).L1qM(path);
var pageTypeName = Quaratia.DocumentModel.Interaction.SetPageTypeFunctions.r1qI(pageType);
var pageValue = ((Quaratia.DocumentModel.Interaction.IxSetRepeaterToPageAction)action).q1qL(path);
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(272158))), false);
((UVpG.nVp3)writer).YVpa(target.jygQ());
((UVpG.nVp3)writer).DVp7(((lLQ0.ELQe.ULf1(295750))), pageTypeName, false, false);
// Any other page type ends the entry here, after the type name, and its q1qL value is read but not
// written.
if (pageType != Quaratia.DocumentModel.Interaction.SetPageType.CurrentPage) {continue;}
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295770))), false);
hIKx(pageValue, writer, context);
}
}
}
}
/// <summary>
/// The continue on showAll means the items-per-page expression is written only when showAll is
/// false; otherwise the boolean alone stands.
/// </summary>
private static void WriteSetItemsPerRepeaterPage(this object action, object writer, object context) {
(((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295792))), false));
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var path in ((Quaratia.DocumentModel.Interaction.IxDiagramObjectPathsAction)action).DiagramObjectPaths) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
if (target.fygi(null) == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
var showAll = ((Quaratia.DocumentModel.Interaction.IxSetItemsPerRepeaterPageAction)action).r1AH(path);
var itemsPerPage = ((Quaratia.DocumentModel.Interaction.IxSetItemsPerRepeaterPageAction)action).e1Aj(path);
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(272158))), false);
((UVpG.nVp3)writer).YVpa(target.jygQ());
((UVpG.nVp3)writer).BVp6(((lLQ0.ELQe.ULf1(295842))), showAll, false);
if (showAll) {continue;}
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295860))), false);
hIKx(itemsPerPage, writer, context);
}
}
}
}
/// <summary>
/// Writes nothing at all: no key, array or scope.
/// </summary>
private static void WriteEmptyAction(this object action, object writer, object context) {
}
/// <summary>
/// Writes one value from WaitTime, with no per-path array, unlike the repeater writers.
/// </summary>
private static void WriteWait(this object action, object writer, object context) {
((UVpG.nVp3)writer).BVpD(((lLQ0.ELQe.ULf1(295892))), ((Quaratia.DocumentModel.Interaction.IxWaitAction)action).WaitTime, false);
}

private static void WriteDescriptionAction(this object action, object writer, object context) {
var jsonWriter = (UVpG.nVp3)writer;
// The description passes through TextMarkup.Qyus before writing. A second key follows, whose
// content is handed to nVp0 as a dVau wrapping a lambda rather than written inline. The lambda
// captures jsonWriter, so WriteDescriptionContent writes to this same writer whenever it is
// invoked.
jsonWriter.DVp7(lLQ0.ELQe.ULf1(295912), fyuM.TextMarkup.Qyus(((Quaratia.DocumentModel.Interaction.IxAction)action).Description, true), false, false);
jsonWriter.vLDT(lLQ0.ELQe.ULf1(294130), false);
jsonWriter.nVp0(new rVaK.dVau(() => WriteDescriptionContent(jsonWriter)));
}
private static void WriteFireEvents(this object action, object writer, object context) {
((Quaratia.DocumentModel.Interaction.IxFireEventsAction)action).y11s();
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295948))), false);
using (var arrayScope = ((UVpG.nVp3)writer).tVpX()) {
foreach (var (path, info) in ((Quaratia.DocumentModel.Interaction.IxPathInfoMapAction<Quaratia.DocumentModel.Interaction.FireEventsActionInfo>)action).X1UK) {
var target = ((Quaratia.DocumentModel.Interaction.IxAction)action).r1xa(path);
bool isPage;
// The assignment inside the condition records isPage for use below. An entry is skipped only when
// it is not a page and fygi(null) is null, so page entries are kept even without a resolved
// object.
if (!(isPage = ((Quaratia.DocumentModel.Interaction.FireEventsActionInfo)info).IsPage(target)) && target.fygi(null) == null) {continue;}
using (var objectScope = ((UVpG.nVp3)writer).aVpW()) {
((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(294308))), false);
((UVpG.nVp3)writer).YVpa(isPage?Array.Empty<Guid>():target.jygQ());
// The raised and fired event lists are written separately, each only when u11B or E11Y holds for
// the target, so an entry may carry either, both or neither.
if (((Quaratia.DocumentModel.Interaction.FireEventsActionInfo)info).u11B(target)) {((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(295974))), false);
((UVpG.nVp3)writer).YVpa((info).RaisedEvents);
}
if (((Quaratia.DocumentModel.Interaction.FireEventsActionInfo)info).E11Y(target)) {((UVpG.nVp3)writer).vLDT(((lLQ0.ELQe.ULf1(296006))), false);
((UVpG.nVp3)writer).sVpu((info).FiredEvents.Select(eventType => AVpN.LDT9(eventType))); }
}
}
}
}
/// <summary>
/// Enum.ToString gives the member name, or a comma-separated list for combined flags, or the number
/// when the value matches no member, and SIK1 is applied to that text.
/// </summary>
public static string pIuk(this Enum value) => SIK1(value.ToString());
public static string qIu7(this Quaratia.Platform.LogicalComparison comparison) {
// Each of the eight listed comparisons maps to a fixed string. Any other value, such as an
// undefined cast number, throws ArgumentOutOfRangeException.
switch (comparison) { case Quaratia.Platform.LogicalComparison.Equals: return lLQ0.ELQe.ULf1(79312); case Quaratia.Platform.LogicalComparison.NotEquals: return lLQ0.ELQe.ULf1(82678); case Quaratia.Platform.LogicalComparison.LessThan: return lLQ0.ELQe.ULf1(82634); case Quaratia.Platform.LogicalComparison.LessThanOrEqualTo: return lLQ0.ELQe.ULf1(82642); case Quaratia.Platform.LogicalComparison.GreaterThan: return lLQ0.ELQe.ULf1(82664); case Quaratia.Platform.LogicalComparison.GreaterThanOrEqualTo: return lLQ0.ELQe.ULf1(82650); case Quaratia.Platform.LogicalComparison.Contains: return lLQ0.ELQe.ULf1(82670); case Quaratia.Platform.LogicalComparison.Matches: return lLQ0.ELQe.ULf1(82656);  default: throw new ArgumentOutOfRangeException(lLQ0.ELQe.ULf1(296040)); } }
}
}
