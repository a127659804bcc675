/*
 * Serializes a file tree through a PrimitiveWriter: WriteTree writes the root group and then the
 * heap's page ranges, WriteGroup recurses through child groups and passes each item to WriteFile,
 * and WriteFile writes its key through WriteFileKey before its other fields. Every object or array
 * scope comes from zTa9 or aTaH and is disposed in a finally block, so it is disposed even if a
 * write inside throws. Parameters typed object are cast on entry, so an argument of the wrong type
 * throws InvalidCastException before anything is written.
 */
namespace FileTreeSerialization {
public static class FileTreeSummaryWriter {
public static void WriteFile(this object file, object writer) {
var output = (global::Quaratia.Writer.PrimitiveWriter)writer;
var node = (XVU.lVX)file;
global::Quaratia.Writer.PrimitiveWriter.ObjectScope summary = output.zTa9();
try {
output.oC5t(wxDc.FxDB.bJku(118346), true);
WriteFileKey(node.Key, writer);
output.uTaS(wxDc.FxDB.bJku(223974), node.Id, true);
// The timestamp is turned into a string with a format taken from bJku before it is written.
output.NTac(wxDc.FxDB.bJku(223982), node.LastWriteTime.ToString(wxDc.FxDB.bJku(224012)), true, true);
output.oC5t(wxDc.FxDB.bJku(224018), true);
global::Quaratia.Writer.PrimitiveWriter.ArrayScope ranges = output.aTaH();
try {
VNQ.sNA[] pageRanges = node.PageRanges;
for (int index = 0; index < pageRanges.Length; index++) {
VNQ.sNA range = pageRanges[index];
// Each range becomes its own nested array holding OTbM then gTby, so three ranges give three
// two-element arrays inside the outer array.
global::Quaratia.Writer.PrimitiveWriter.ArrayScope entry = output.aTaH();
try {
output.JC5l(range.OTbM, false);
output.JC5l(range.gTby, false);
}
finally { entry.Dispose(); }
}
}
finally { ranges.Dispose(); }
System.Nullable<long> startPage = node.StartPage;
// When StartPage has no value, its key is left out entirely rather than written with an empty
// value.
if (startPage.HasValue)
output.uTaS(wxDc.FxDB.bJku(224042), startPage.Value, true);
output.uTaS(wxDc.FxDB.bJku(224064), node.Length, true);
output.uTaS(wxDc.FxDB.bJku(224080), node.Crc32, true);
}
finally { summary.Dispose(); }
}
public static void WriteFileKey(this VV5.HVg key, object writer) {
var output = (global::Quaratia.Writer.PrimitiveWriter)writer;
global::Quaratia.Writer.PrimitiveWriter.ObjectScope summary = output.zTa9();
try {
output.oC5t(wxDc.FxDB.bJku(224094), true);
global::Quaratia.Writer.PrimitiveWriter.ArrayScope container = output.aTaH();
try {
string[] path = key.Path;
for (int index = 0; index < path.Length; index++)
output.JC5l(path[index], true);
}
finally { container.Dispose(); }
}
finally { summary.Dispose(); }
}
public static void WriteTree(this object tree, object writer) {
var output = (global::Quaratia.Writer.PrimitiveWriter)writer;
global::Quaratia.Writer.PrimitiveWriter.ObjectScope summary = output.zTa9();
try {
output.oC5t(wxDc.FxDB.bJku(224106), true);
// The root group is written before the heap.
WriteGroup(((AVV.qVP)tree).Root, writer);
output.oC5t(wxDc.FxDB.bJku(224118), true);
WriteHeap(((AVV.qVP)tree).Heap, writer);
}
finally { summary.Dispose(); }
}
public static void WriteHeap(this object heap, object writer) {
var output = (global::Quaratia.Writer.PrimitiveWriter)writer;
global::Quaratia.Writer.PrimitiveWriter.ObjectScope summary = output.zTa9();
try {
output.oC5t(wxDc.FxDB.bJku(224130), true);
global::Quaratia.Writer.PrimitiveWriter.ArrayScope container = output.aTaH();
try {
// Heap ranges use the same two-element layout as a file's PageRanges.
foreach (VNQ.sNA range in ((global::Quaratia.Collections.PageRangeList)heap).Ranges) {
global::Quaratia.Writer.PrimitiveWriter.ArrayScope entry = output.aTaH();
try {
output.JC5l(range.OTbM, false);
output.JC5l(range.gTby, false);
}
finally { entry.Dispose(); }
}
}
finally { container.Dispose(); }
}
finally { summary.Dispose(); }
}
public static void WriteGroup(this object group, object writer) {
var output = (global::Quaratia.Writer.PrimitiveWriter)writer;
var node = (cVI.aV1)group;
global::Quaratia.Writer.PrimitiveWriter.ObjectScope summary = output.zTa9();
try {
output.NTac(wxDc.FxDB.bJku(74476), node.Name, true, true);
output.oC5t(wxDc.FxDB.bJku(224146), true);
// A null ChildGroups is written with BC51, while an empty one gives an empty object scope, so null
// and empty stay distinct in the output.
if (node.ChildGroups != null) {
global::Quaratia.Writer.PrimitiveWriter.ObjectScope children = output.zTa9();
try {
foreach (var child in node.ChildGroups) {
// Each child's key is written with oC5t before the recursive call writes its group, so recursion
// depth equals the nesting depth of the groups.
output.oC5t(child.Key, true);
WriteGroup(child.Value, writer);
}
}
finally { children.Dispose(); }
}
else {
output.BC51();
}
output.oC5t(wxDc.FxDB.bJku(184766), true);
// Items gets the same null versus empty handling as ChildGroups.
if (node.Items != null) {
global::Quaratia.Writer.PrimitiveWriter.ObjectScope files = output.zTa9();
try {
foreach (var item in node.Items) {
output.oC5t(item.Key, true);
WriteFile(item.Value, writer);
}
}
finally { files.Dispose(); }
}
else {
output.BC51();
}
}
finally { summary.Dispose(); }
}
}
}
